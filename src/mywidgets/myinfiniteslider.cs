using System;
using System.Windows.Forms;

namespace mywidgets
	{
	public partial class myinfiniteslider : basecontrol
		{
		const string ToolTipValue = "Min: {0}\nMax: {1}";
		const decimal maxStep = (-5);
		const int timerUpdate = 200;
		/// <summary>
		/// The trackbar spans -trackerPrecision to trackerPrecision, so dividing its value by this
		/// gives a factor from -1 to 1.
		/// </summary>
		const int trackerPrecision = 1000;

		public myinfiniteslider()
			{
			InitializeComponent();
			this.tbar.Minimum = -trackerPrecision;
			this.tbar.Maximum = trackerPrecision;
			
			this.tbar.Value = 0;
			this.tbar.TickFrequency = trackerPrecision;

			this.ToolTips = new ToolTip(components = new System.ComponentModel.Container());
			components.Add(timer);
			this.ToolTips.UseAnimation = true;
			this.ToolTips.UseFading = true;

			this.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

			this.tbar.ValueChanged += new EventHandler(tbar_ValueChanged);
			this.tbar.MouseUp += new MouseEventHandler(tbar_MouseUp);
			this.timer.Tick += new EventHandler(timer_Tick);
			}
		private Timer timer = new Timer();

		private void timer_Tick(object sender, EventArgs e)
			{
			// Both sides are cast to decimal so the division keeps its fraction; as ints, 500 /
			// 1000 would be 0.
			decimal factor = (decimal)this.tbar.Value / (decimal)trackerPrecision;

			// Each tick moves the value by factor times maxStep. With the thumb at 500, the factor
			// is 0.5 and the value moves by -2.5.
			decimal eval = this.nud.Value + factor * maxStep;
			// The value is clamped here because the NumericUpDown Value setter throws outside
			// Minimum..Maximum.
			if (eval > this.nud.Maximum)
				{ this.nud.Value = this.nud.Maximum; }
			else if (eval < this.nud.Minimum)
				{
				this.nud.Value = this.nud.Minimum;
				}
			else
				{
				this.nud.Value = eval;
				}
			}

		private void tbar_ValueChanged(object sender, EventArgs e)
			{
			// The timer runs only while the thumb is off centre.
			if (this.tbar.Value == 0)
				{ this.timer.Enabled = true; this.timer.Stop(); }
			else
				{
				this.timer.Enabled = true;
				this.timer.Start();
				}
			}

		private void tbar_MouseUp(object sender, MouseEventArgs e)
			{
			// Snapping back to 0 raises ValueChanged, which stops the timer.
			this.tbar.Value = 0;
			}
		/// <summary>
		/// Set the value of the nud increment to the value if you set this.
		/// </summary>
		public decimal Step
			{
			set { this.nud.Increment = value; }
			}
		/// <summary>
		/// Set max value on the nud value property.
		/// </summary>
		public decimal Max
			{
			set { this.nud.Maximum = value; 
				this.maxValue = value;
				this.maxValueSet = true;
				setToolTips();
			}
			
			}
		/// <summary>
		/// Set min value on the nud value property.
		/// </summary>
		public decimal Min
			{
			set { 
				this.nud.Minimum = value;
			this.minValue = value;  
			this.minValueSet = true;
			setToolTips();
			}
			}
		/// <summary>
		/// Set the decimal places on the nud value.
		/// </summary>
		public int DecimalPlaces
			{
			set { this.nud.DecimalPlaces = value; }
			}
		/// <summary>
		/// Set text label.
		/// </summary>
		public string Label
			{
			set { this.lblName.Text = value; }
			}

		decimal maxValue, minValue;
		bool maxValueSet = false, minValueSet = false;
		void setToolTips()
			{
			ToolTips.SetToolTip(this.tbar, String.Format(ToolTipValue, this.nud.Minimum, this.nud.Maximum));
			ToolTips.SetToolTip(this.nud, String.Format(ToolTipValue, this.nud.Minimum, this.nud.Maximum));

			}

		/// <summary>
		/// Get the value of the control.
		/// </summary>
		public Decimal Value
			{
			get { return this.nud.Value; }
			}

		/// <summary>
		/// Prepare the control so that it will work after the initial compile phase the first time some information is encoded.
		/// </summary>
		public void PrepareControl()
			{
			nud.ValueChanged += new EventHandler(nud_ValueChanged);
			if (!minValueSet)
				{
				// Bounds not set through Min or Max are widened before the value is assigned, so a
				// stored value outside the default 0..100 does not throw.
				nud.Minimum = -decimal.MaxValue;
				}
			if (!maxValueSet)
				{
				nud.Maximum = decimal.MaxValue;
				}
			nud.Value = Decimalvalue;

			HasChanged(false);
			}

		private void nud_ValueChanged(object sender, EventArgs e)
			{
			Decimalvalue = nud.Value;
			}
		private void tbar_MouseUp_1(object sender, MouseEventArgs e)
			{
			RefreshRender();
			}

		private void tbar_KeyUp(object sender, KeyEventArgs e)
			{
			RefreshRender();
			}

		private void nud_MouseUp(object sender, MouseEventArgs e)
			{
			RefreshRender();
			}

		private void nud_KeyUp(object sender, KeyEventArgs e)
			{
			RefreshRender();
			}

		}
	}
