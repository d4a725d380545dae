/*
 * Point or vector widget made of three child sliders. The loader sets XValue, YValue and ZValue,
 * and PrepareControl copies them onto the sliders before it subscribes to them, so loading does
 * not echo back. After that, each slider move converts the slider's decimal to float and stores it
 * in the matching component. Storing it marks this control changed and raises its own
 * ValueChanged. X, Y and Z expose the sliders themselves.
 */
using System;
using System.Windows.Forms;

namespace mywidgets
{
    /// <summary>
    /// Three sliders for the X, Y and Z parts of a point or vector. Moving one of them sets the
    /// matching XValue, YValue or ZValue, which marks this control changed.
    /// </summary>
    public class myxyz : basecontrol
    {
        public myxyz()
        {
            InitializeComponent();
            this.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        }

        public myslider X
        {
            get { return sliderX; }
        }

        public myslider Y
        {
            get { return sliderY; }
        }

        public myslider Z
        {
            get { return sliderZ; }
        }

        public String Label
        {
            set { lblName.Text = value; }
        }

        /// <summary>
        /// Shows XValue, YValue and ZValue on the sliders, which must lie within Min and Max, then
        /// clears the changed flag so the loaded values are not sent back.
        /// </summary>
        public void PrepareControl()
        {
            // Each float is converted to decimal for the slider; for example, 0.5f becomes 0.5m.
            sliderX.Decimalvalue = (decimal)XValue;
            sliderY.Decimalvalue = (decimal)YValue;
            sliderZ.Decimalvalue = (decimal)ZValue;
            sliderX.PrepareControl();
            sliderY.PrepareControl();
            sliderZ.PrepareControl();
            // The handlers are attached only after the sliders are prepared, so the loaded values
            // never reach slider_ValueChanged.
            sliderX.ValueChanged += new EventHandler(slider_ValueChanged);
            sliderY.ValueChanged += new EventHandler(slider_ValueChanged);
            sliderZ.ValueChanged += new EventHandler(slider_ValueChanged);
            // This clears the flag left by the loader's XValue, YValue and ZValue sets.
            HasChanged(false);
        }

        private void slider_ValueChanged(object sender, EventArgs e)
        {
            // Only the three sliders subscribe, so any sender other than X or Y is Z. For example,
            // Z set to -3 stores ZValue = -3f, and X and Y keep their values.
            if (sender == sliderX)
                XValue = (float)sliderX.Decimalvalue;
            else if (sender == sliderY)
                YValue = (float)sliderY.Decimalvalue;
            else
                ZValue = (float)sliderZ.Decimalvalue;
        }

        #region Component Designer generated code
        private System.Windows.Forms.Label lblName;
        private myslider sliderX;
        private myslider sliderY;
        private myslider sliderZ;

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.sliderX = new myslider();
            this.sliderY = new myslider();
            this.sliderZ = new myslider();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(322, 4);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(33, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Label";
            // 
            // sliderX
            // 
            this.sliderX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.sliderX.Label = "X";
            this.sliderX.Location = new System.Drawing.Point(0, 20);
            this.sliderX.Name = "sliderX";
            this.sliderX.TabIndex = 1;
            // 
            // sliderY
            // 
            this.sliderY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.sliderY.Label = "Y";
            this.sliderY.Location = new System.Drawing.Point(0, 68);
            this.sliderY.Name = "sliderY";
            this.sliderY.TabIndex = 2;
            // 
            // sliderZ
            // 
            this.sliderZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.sliderZ.Label = "Z";
            this.sliderZ.Location = new System.Drawing.Point(0, 116);
            this.sliderZ.Name = "sliderZ";
            this.sliderZ.TabIndex = 3;
            // 
            // myxyz
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.sliderX);
            this.Controls.Add(this.sliderY);
            this.Controls.Add(this.sliderZ);
            this.Name = "myxyz";
            this.Size = new System.Drawing.Size(415, 164);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
