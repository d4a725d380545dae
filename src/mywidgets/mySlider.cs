/*
 * Edits one decimal value with a track bar and a numeric box that stay in step. The track bar
 * works in integers scaled by GlobalMultiplier, so 0.25 maps to 250. Setting Min or Max updates
 * both controls, the tooltips and the step sizes. PrepareControl attaches the sync handlers, loads
 * Decimalvalue into the box and calls HasChanged(false). A mouse or key release on either control
 * asks for a new render.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace mywidgets
{

    public class myslider : basecontrol
    {
#region members
        const string ToolTipValue = "Min: {0}\nMax: {1}";
        /// <summary>
        /// A scale of 1000 keeps three decimal places on the track bar. Decimal values whose scaled
        /// result lies outside the int range make the explicit (int) casts throw OverflowException.
        /// </summary>
        static int GlobalMultiplier = 1000;
        static int SmallChangePercentage = 5;
        static int LargeChangePercentage = 20;
#endregion

#region constructor
        public myslider()
        {
            InitializeComponent();
            // components is created here because InitializeComponent does not assign it. The
            // ToolTip joins that container, so Dispose releases it.
            ToolTips = new ToolTip(components = new Container());
            ToolTips.UseAnimation = true;
            ToolTips.UseFading = true;
            this.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        }
#endregion

#region properties
        
        public decimal Step
        {
            set
            {
                nud.Increment = value;
                // For example, a step of 0.1 gives a tick every 100 track-bar units.
                tbar.TickFrequency = (int)(value * GlobalMultiplier);
            }
        }

        public int DecimalPlaces
        {
            set{nud.DecimalPlaces = value;}
        }

        public String Label
        {
             set{lblName.Text= value;}
        }

        public decimal Max
        {
            set
            {
                nud.Maximum = value;
                tbar.Maximum = (int)(value * GlobalMultiplier);
                setToolTips();
                setSteps();

            }
        }

        public decimal Min
        {
            set
            {
                nud.Minimum = value;
                tbar.Minimum = (int)(value * GlobalMultiplier);
                setToolTips();
                setSteps();
            }
        }

        /// <summary>
        /// Sets the track-bar steps to 5% and 20% of its scaled range. For example, Min 0 and Max 1
        /// give a spread of 1000, SmallChange 50 and LargeChange 200. If Max is not above Min, the
        /// previous steps stay.
        /// </summary>
        void setSteps()
        {
            if (tbar.Maximum > tbar.Minimum)
            {
                int spread = tbar.Maximum - tbar.Minimum;
                decimal smallstepval = (decimal)SmallChangePercentage / 100;
                decimal largestepval = (decimal)LargeChangePercentage / 100;
                int smallstep = (int)(spread * smallstepval);
                int largestep = (int)(spread * largestepval);
                tbar.SmallChange = smallstep;
                tbar.LargeChange = largestep;

            }

        }
        void setToolTips()
        {
            ToolTips.SetToolTip(this.tbar, String.Format(ToolTipValue, nud.Minimum, nud.Maximum));
            ToolTips.SetToolTip(this.nud, String.Format(ToolTipValue, nud.Minimum, nud.Maximum));
        }
#endregion

        #region events
        private void tbar_Scroll(object sender, EventArgs e)
        {
            // Divides by the scale, so 250 becomes 0.25. Setting nud.Value then runs
            // nud_ValueChanged, which writes Decimalvalue.
            nud.Value = (decimal)tbar.Value / (decimal)GlobalMultiplier;
        }
        private void nud_ValueChanged(object sender, EventArgs e)
        {
            // The cast truncates, so 0.12345 becomes 123 on the track bar.
            tbar.Value = (int)(nud.Value * GlobalMultiplier);
            Decimalvalue = nud.Value;
        }
        #endregion

        #region public methods
        /// <summary>
        /// The handlers are attached here rather than in the designer, so setting Min, Max and Step
        /// beforehand causes no syncing. Each call attaches them again.
        /// </summary>
        public void PrepareControl()
        {
            this.tbar.Scroll += new EventHandler(tbar_Scroll);
            this.nud.ValueChanged += new EventHandler(nud_ValueChanged);
            // Decimalvalue must lie within Min..Max, or NumericUpDown throws
            // ArgumentOutOfRangeException. The resulting ValueChanged moves the track bar to
            // match.
            this.nud.Value = Decimalvalue;
            HasChanged(false);
        }



        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion



        

        #region Code généré par le Concepteur de composants
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ToolTip ToolTips;
        private System.Windows.Forms.Label lblName;
        private NoFocusTrackBar tbar;
        private System.Windows.Forms.NumericUpDown nud;

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.tbar = new NoFocusTrackBar();
            this.nud = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.tbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(322, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(33, 13);
            this.lblName.TabIndex = 13;
            this.lblName.Text = "Label";
            // 
            // tbar
            // 
            this.tbar.Location = new System.Drawing.Point(1, 0);
            this.tbar.Maximum = 100;
            this.tbar.Name = "tbar";
            this.tbar.Size = new System.Drawing.Size(228, 45);
            this.tbar.TabIndex = 1;
            this.tbar.TabStop = false;
            this.tbar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbar_KeyUp);
            this.tbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbar_MouseUp);
            // 
            // nud
            // 
            this.nud.Location = new System.Drawing.Point(235, 10);
            this.nud.Name = "nud";
            this.nud.Size = new System.Drawing.Size(81, 20);
            this.nud.TabIndex = 2;
            this.nud.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nud_KeyUp);
            this.nud.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nud_MouseUp);
            // 
            // mySlider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.nud);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbar);
            this.Name = "myslider";
            this.Size = new System.Drawing.Size(415, 48);
            ((System.ComponentModel.ISupportInitialize)(this.tbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Rendering is requested on release rather than on every Scroll, so dragging updates the
        /// box without a render per step.
        /// </summary>
        private void tbar_MouseUp(object sender, MouseEventArgs e)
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
