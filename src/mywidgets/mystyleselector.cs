/*
 * Lets the user pick one of three Style values with radio buttons and reports each pick to
 * subscribers. Each CheckedChanged handler acts only when its own button becomes checked, and
 * setStyle stores the matching Style in CurrentStyle before raising StyleSelected, so a handler
 * that calls getCurrentStyle already sees the new value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace mywidgets
{
    /// <summary>
    /// Three radio buttons in one container, so checking one unchecks the others. Each new choice
    /// raises StyleSelected.
    /// </summary>
    public class mystyleselector : UserControl
    {
        private IContainer components;
        private RadioButton rBStyle1;
        private RadioButton rBStyle2;
        private RadioButton rBStyle3;

        public delegate void StyleSelectedHandler(Style selectedStyle);
        public event StyleSelectedHandler StyleSelected;
        /// <summary>
        /// Holds the last style chosen through the buttons; it is only written by setStyle.
        /// </summary>
        private Style CurrentStyle;

        public mystyleselector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This raises StyleSelected with Style1 only if rBStyle1 was not already checked, because
        /// CheckedChanged fires only on a change.
        /// </summary>
        public void selectDefaultStyle()
        {
            rBStyle1.Checked = true;
        }

        /// <summary>
        /// Checking one button also unchecks another, which raises that button's CheckedChanged
        /// too; the Checked test keeps that second event from reporting a style.
        /// </summary>
        private void rBStyle1_CheckedChanged(object sender, EventArgs e)
        {
            if (rBStyle1.Checked == true)
            {
                setStyle(1);
            }
        }

        private void rBStyle2_CheckedChanged(object sender, EventArgs e)
        {
            if (rBStyle2.Checked == true)
            {
                setStyle(2);
            }
        }

        private void rBStyle3_CheckedChanged(object sender, EventArgs e)
        {
            if (rBStyle3.Checked == true)
            {
                setStyle(3);
            }
        }

        /// <summary>
        /// Numbers outside 1 to 3 change nothing and raise no event.
        /// </summary>
        private void setStyle(int Choice)
        {
            switch (Choice)
            {
                case 1:
                    CurrentStyle = Style.Style1;
                    StyleSelected?.Invoke(CurrentStyle);
                    break;
                case 2:
                    CurrentStyle = Style.Style2;
                    StyleSelected?.Invoke(CurrentStyle);
                    break;
                case 3:
                    CurrentStyle = Style.Style3;
                    StyleSelected?.Invoke(CurrentStyle);
                    break;
                default:
                    break;
            }
        }

        public Style getCurrentStyle()
        {
            return CurrentStyle;
        }

        /// <summary>
        /// Maps CurrentStyle back to the same numbers setStyle takes, and returns 0 for any other
        /// Style value.
        /// </summary>
        public int getCurrentStyleIndex()
        {
            if (CurrentStyle == Style.Style1)
            {
                return 1;
            }
            else if (CurrentStyle == Style.Style2)
            {
                return 2;
            }
            else if (CurrentStyle == Style.Style3)
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, not during
        /// finalization; base.Dispose then releases the child radio buttons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// None of the buttons is set Checked here, so construction raises no StyleSelected;
        /// selectDefaultStyle is what makes the first choice.
        /// </summary>
        private void InitializeComponent()
        {
            this.rBStyle1 = new System.Windows.Forms.RadioButton();
            this.rBStyle2 = new System.Windows.Forms.RadioButton();
            this.rBStyle3 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // rBStyle1
            this.rBStyle1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.rBStyle1.AutoSize = true;
            this.rBStyle1.Location = new System.Drawing.Point(3, 3);
            this.rBStyle1.Name = "rBStyle1";
            this.rBStyle1.Size = new System.Drawing.Size(57, 17);
            this.rBStyle1.TabIndex = 0;
            this.rBStyle1.TabStop = true;
            this.rBStyle1.Text = "Style 1";
            this.rBStyle1.UseVisualStyleBackColor = true;
            this.rBStyle1.CheckedChanged += new System.EventHandler(this.rBStyle1_CheckedChanged);
            // rBStyle2
            this.rBStyle2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rBStyle2.AutoSize = true;
            this.rBStyle2.Location = new System.Drawing.Point(66, 3);
            this.rBStyle2.Name = "rBStyle2";
            this.rBStyle2.Size = new System.Drawing.Size(57, 17);
            this.rBStyle2.TabIndex = 1;
            this.rBStyle2.TabStop = true;
            this.rBStyle2.Text = "Style 2";
            this.rBStyle2.UseVisualStyleBackColor = true;
            this.rBStyle2.CheckedChanged += new System.EventHandler(this.rBStyle2_CheckedChanged);
            // rBStyle3
            this.rBStyle3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rBStyle3.AutoSize = true;
            this.rBStyle3.Location = new System.Drawing.Point(129, 3);
            this.rBStyle3.Name = "rBStyle3";
            this.rBStyle3.Size = new System.Drawing.Size(57, 17);
            this.rBStyle3.TabIndex = 2;
            this.rBStyle3.TabStop = true;
            this.rBStyle3.Text = "Style 3";
            this.rBStyle3.UseVisualStyleBackColor = true;
            this.rBStyle3.CheckedChanged += new System.EventHandler(this.rBStyle3_CheckedChanged);
            // mystyleselector
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rBStyle3);
            this.Controls.Add(this.rBStyle2);
            this.Controls.Add(this.rBStyle1);
            this.Name = "mystyleselector";
            this.Size = new System.Drawing.Size(193, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
