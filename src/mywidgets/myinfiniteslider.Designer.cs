namespace mywidgets {
	partial class myinfiniteslider {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lblName = new System.Windows.Forms.Label();
			this.tbar = new mywidgets.NoFocusTrackBar();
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
			this.tbar.Maximum = 1000;
			this.tbar.Minimum = -1000;
			this.tbar.Name = "tbar";
			this.tbar.Size = new System.Drawing.Size(228, 45);
			this.tbar.TabIndex = 1;
			this.tbar.TabStop = false;
			this.tbar.TickFrequency = 1000;
			this.tbar.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbar_KeyUp);
			this.tbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbar_MouseUp_1);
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
			// myinfiniteslider
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.Controls.Add(this.nud);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.tbar);
			this.Name = "myinfiniteslider";
			this.Size = new System.Drawing.Size(415, 48);
			((System.ComponentModel.ISupportInitialize)(this.tbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblName;
		private NoFocusTrackBar tbar;
		private System.Windows.Forms.NumericUpDown nud;
		private System.Windows.Forms.ToolTip ToolTips;
	}
}
