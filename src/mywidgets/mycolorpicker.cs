/*
 * A three-channel RGB colour picker control: each channel has a track bar and a numeric box kept
 * in step, plus a button whose background shows the current colour and opens a colour dialog.
 * Every change flows through the numeric boxes' ValueChanged handlers, which move the matching
 * track bar, store the channel as a 0–1 float in RValue, GValue or BValue, and repaint the button.
 * On load, the boxes are seeded from those stored floats. Releasing a key or mouse button on any
 * input calls RefreshRender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mywidgets {
	public partial class mycolorpicker : basecontrol {

		// Tooltip texts.
		const string RedToolTip = "Red\nMin: 0\nMax: 255";
		const string GreenToolTip = "Green\nMin: 0\nMax: 255";
		const string BlueToolTip = "Blue\nMin: 0\nMax: 255";
		const string ColorSelectionText = "Select Color";

		public mycolorpicker() {
			InitializeComponent();
			// The tooltip is registered in the components container, so the designer's Dispose
			// releases it with the control.
			ToolTips = new ToolTip(components = new System.ComponentModel.Container());

			// unless the parent window is big, this control will not be
			// expanded to the right.
			this.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

			ToolTips.UseAnimation = true;
			ToolTips.UseFading = true;
			ToolTips.SetToolTip(this.tbRed, RedToolTip);
			ToolTips.SetToolTip(this.nudR, RedToolTip);
			ToolTips.SetToolTip(this.tbGreen, GreenToolTip);
			ToolTips.SetToolTip(this.nudG, GreenToolTip);
			ToolTips.SetToolTip(this.tbBlue, BlueToolTip);
			ToolTips.SetToolTip(this.nudB, BlueToolTip);
			ToolTips.SetToolTip(this.btnShowColour, ColorSelectionText);
			this.btnShowColour.Text = ColorSelectionText;
			// ChangeColour clears the button caption set on the line above, so the button shows
			// only the colour swatch and the text survives only as its tooltip.
			ChangeColour();
		}

		/// <summary>
		/// Scroll writes only the numeric box; that box's ValueChanged handler then does the rest
		/// of the update, giving sliders and boxes one shared path.
		/// </summary>
		private void tbRed_Scroll(object sender, EventArgs e) {
			nudR.Value = tbRed.Value;
		}

		private void tbGreen_Scroll(object sender, EventArgs e) {
			nudG.Value = tbGreen.Value;
		}

		private void tbBlue_Scroll(object sender, EventArgs e) {
			nudB.Value = tbBlue.Value;
		}

		private void nudR_ValueChanged(object sender, EventArgs e) {
			tbRed.Value = (int)Math.Round(nudR.Value, 0);
			// This scales 0–255 down to 0–1; for example, 128 gives RValue ≈ 0.502.
			RValue = (float)nudR.Value / 255f;
			ChangeColour();
		}

		private void nudGreen_ValueChanged(object sender, EventArgs e) {
			tbGreen.Value = (int)Math.Round(nudG.Value, 0);
			GValue = (float)nudG.Value / 255f;
			ChangeColour();
		}

		private void nudBlue_ValueChanged(object sender, EventArgs e) {
			tbBlue.Value = (int)Math.Round(nudB.Value, 0);
			BValue = (float)nudB.Value / 255f;
			ChangeColour();
		}

		private void ChangeColour() {
			btnShowColour.BackColor = Color.FromArgb(tbRed.Value, tbGreen.Value, tbBlue.Value);
			btnShowColour.Text = "";
		}

		

		private void btnShowColour_Click(object sender, EventArgs e) {
			// The dialog opens on the colour currently shown.
			Color newColor = Color.FromArgb(tbRed.Value, tbGreen.Value, tbBlue.Value);
			cdMain.Color = newColor;

			if (cdMain.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// Each assignment raises ValueChanged only if the value actually differs, which
				// resyncs the slider, the stored float and the swatch.
				nudR.Value = cdMain.Color.R;
				nudG.Value = cdMain.Color.G;
				nudB.Value = cdMain.Color.B;
				if (this.ParentForm != null)
					this.ParentForm.Refresh();
			}
		}

		private void ColorPicker_Load(object sender, EventArgs e) {
			// This turns the stored fractions back into 0–255; for example, RValue 0.502 gives
			// about 128.01. A product outside 0–255 makes NumericUpDown throw
			// ArgumentOutOfRangeException.
			nudR.Value = (decimal)(255f * RValue);
			nudG.Value = (decimal)(255f * GValue);
			nudB.Value = (decimal)(255f * BValue);
		}

		/// <summary>
		/// Prepare the control so that it will work after the initial compile phase the first time some information is encoded.
		/// </summary>
		public void PrepareControl() {
			HasChanged(false);

		}

		/// <summary>
		/// Set the Label Text.
		/// </summary>
		public string Label {
			set { this.lbl.Text = value; }
		}
		/// <summary>
		/// Red Value of the color.
		/// </summary>
		public decimal Red { get { return this.nudR.Value;} }
		/// <summary>
		/// Green Value of the color.
		/// </summary>
		public decimal Green { get { return this.nudG.Value; } }
		/// <summary>
		/// Blue Value of the color.
		/// </summary>
		public decimal Blue { get { return this.nudB.Value; } }

		/// <summary>
		/// Rendering refreshes only when an interaction ends, not on every intermediate value
		/// change.
		/// </summary>
		private void tbRed_MouseUp(object sender, MouseEventArgs e) {
			this.RefreshRender();
		}
		private void tbGreen_MouseUp(object sender, MouseEventArgs e) {
			this.RefreshRender();
		}
		private void tbBlue_MouseUp(object sender, MouseEventArgs e) {
			this.RefreshRender();
		}

		private void nudR_MouseUp(object sender, MouseEventArgs e) {
			this.RefreshRender();
		}

		private void nudR_KeyUp(object sender, KeyEventArgs e) {
			this.RefreshRender();
		}

		private void nudG_MouseUp(object sender, MouseEventArgs e) {
			this.RefreshRender();
		}

		private void nudG_KeyUp(object sender, KeyEventArgs e) {
			this.RefreshRender();
		}

		private void nudB_KeyUp(object sender, KeyEventArgs e) {
			this.RefreshRender();
		}

		private void nudB_MouseUp(object sender, MouseEventArgs e) {
			this.RefreshRender();
		}

		private void tbBlue_KeyUp(object sender, KeyEventArgs e) {
			this.RefreshRender();
		}

		private void tbGreen_KeyUp(object sender, KeyEventArgs e) {
			this.RefreshRender();
		}

		private void tbRed_KeyUp(object sender, KeyEventArgs e) {
			this.RefreshRender();
		}

	}

}
