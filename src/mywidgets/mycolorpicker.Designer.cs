namespace mywidgets {
	partial class mycolorpicker {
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
			this.cdMain = new System.Windows.Forms.ColorDialog();
			this.btnShowColour = new System.Windows.Forms.Button();
			this.nudR = new System.Windows.Forms.NumericUpDown();
			this.nudB = new System.Windows.Forms.NumericUpDown();
			this.nudG = new System.Windows.Forms.NumericUpDown();
			this.tbRed = new mywidgets.NoFocusTrackBar();
			this.tbBlue = new mywidgets.NoFocusTrackBar();
			this.tbGreen = new mywidgets.NoFocusTrackBar();
			this.lbl = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBlue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbGreen)).BeginInit();
			this.SuspendLayout();
			// 
			// cdMain
			// 
			this.cdMain.AnyColor = true;
			this.cdMain.FullOpen = true;
			// 
			// btnShowColour
			// 
			this.btnShowColour.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnShowColour.Location = new System.Drawing.Point(322, 36);
			this.btnShowColour.Name = "btnShowColour";
			this.btnShowColour.Size = new System.Drawing.Size(68, 35);
			this.btnShowColour.TabIndex = 0;
			this.btnShowColour.TabStop = false;
			this.btnShowColour.UseVisualStyleBackColor = true;
			this.btnShowColour.Click += new System.EventHandler(this.btnShowColour_Click);
			// 
			// nudR
			// 
			this.nudR.Location = new System.Drawing.Point(238, 12);
			this.nudR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.nudR.Name = "nudR";
			this.nudR.Size = new System.Drawing.Size(78, 20);
			this.nudR.TabIndex = 1;
			this.nudR.ValueChanged += new System.EventHandler(this.nudR_ValueChanged);
			this.nudR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudR_KeyUp);
			this.nudR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nudR_MouseUp);
			// 
			// nudB
			// 
			this.nudB.Location = new System.Drawing.Point(238, 60);
			this.nudB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.nudB.Name = "nudB";
			this.nudB.Size = new System.Drawing.Size(78, 20);
			this.nudB.TabIndex = 3;
			this.nudB.ValueChanged += new System.EventHandler(this.nudBlue_ValueChanged);
			this.nudB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudB_KeyUp);
			this.nudB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nudB_MouseUp);
			// 
			// nudG
			// 
			this.nudG.Location = new System.Drawing.Point(238, 36);
			this.nudG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.nudG.Name = "nudG";
			this.nudG.Size = new System.Drawing.Size(78, 20);
			this.nudG.TabIndex = 2;
			this.nudG.ValueChanged += new System.EventHandler(this.nudGreen_ValueChanged);
			this.nudG.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudG_KeyUp);
			this.nudG.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nudG_MouseUp);
			// 
			// tbRed
			// 
			this.tbRed.Location = new System.Drawing.Point(4, 12);
			this.tbRed.Maximum = 255;
			this.tbRed.Name = "tbRed";
			this.tbRed.Size = new System.Drawing.Size(228, 45);
			this.tbRed.TabIndex = 5;
			this.tbRed.TabStop = false;
			this.tbRed.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbRed.Scroll += new System.EventHandler(this.tbRed_Scroll);
			this.tbRed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRed_KeyUp);
			this.tbRed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbRed_MouseUp);
			// 
			// tbBlue
			// 
			this.tbBlue.Location = new System.Drawing.Point(4, 60);
			this.tbBlue.Maximum = 255;
			this.tbBlue.Name = "tbBlue";
			this.tbBlue.Size = new System.Drawing.Size(228, 45);
			this.tbBlue.TabIndex = 6;
			this.tbBlue.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbBlue.Scroll += new System.EventHandler(this.tbBlue_Scroll);
			this.tbBlue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbBlue_KeyUp);
			this.tbBlue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbBlue_MouseUp);
			// 
			// tbGreen
			// 
			this.tbGreen.Location = new System.Drawing.Point(4, 36);
			this.tbGreen.Maximum = 255;
			this.tbGreen.Name = "tbGreen";
			this.tbGreen.Size = new System.Drawing.Size(228, 45);
			this.tbGreen.TabIndex = 7;
			this.tbGreen.TabStop = false;
			this.tbGreen.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbGreen.Scroll += new System.EventHandler(this.tbGreen_Scroll);
			this.tbGreen.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbGreen_KeyUp);
			this.tbGreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbGreen_MouseUp);
			// 
			// lbl
			// 
			this.lbl.AutoSize = true;
			this.lbl.Location = new System.Drawing.Point(322, 12);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(35, 13);
			this.lbl.TabIndex = 8;
			this.lbl.Text = "label1";
			// 
			// mycolorpicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.btnShowColour);
			this.Controls.Add(this.tbBlue);
			this.Controls.Add(this.tbGreen);
			this.Controls.Add(this.tbRed);
			this.Controls.Add(this.nudG);
			this.Controls.Add(this.nudB);
			this.Controls.Add(this.nudR);
			this.Name = "mycolorpicker";
			this.Size = new System.Drawing.Size(415, 108);
			this.Load += new System.EventHandler(this.ColorPicker_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBlue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbGreen)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ColorDialog cdMain;
		private System.Windows.Forms.Button btnShowColour;
		private System.Windows.Forms.NumericUpDown nudR;
		private System.Windows.Forms.NumericUpDown nudB;
		private System.Windows.Forms.NumericUpDown nudG;
		private NoFocusTrackBar tbRed;
		private NoFocusTrackBar tbBlue;
		private NoFocusTrackBar tbGreen;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.ToolTip ToolTips;
	}
}
