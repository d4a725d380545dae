/*
 * Image-path widget. PrepareControl shows the Stringvalue set by the loader in a read-only text
 * box and clears the changed flag. Browse opens a file dialog seeded with the current path. A
 * picked file is stored in Stringvalue, which marks the control changed and raises ValueChanged,
 * and the preview box is then repainted.
 */
using System;
using System.Windows.Forms;

namespace mywidgets
{
    /// <summary>
    /// Shows the path of an image file in Stringvalue and lets the user pick another one.
    /// </summary>
    public class myimageselector : basecontrol
    {
        const string BrowseToolTip = "Select Image";

        public myimageselector()
        {
            InitializeComponent();
            // The tooltip belongs to components, so Dispose releases it with the container.
            ToolTips = new ToolTip(components = new System.ComponentModel.Container());
            ToolTips.SetToolTip(this.btnBrowse, BrowseToolTip);
            this.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        }

        public String Label
        {
            set { lblName.Text = value; }
        }

        /// <summary>
        /// Shows the loaded path, then clears the changed flag so it is not sent back.
        /// </summary>
        public void PrepareControl()
        {
            // Call this only after Stringvalue holds the loaded path, or the box shows the old
            // value.
            txtPath.Text = Stringvalue;
            HasChanged(false);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Seeding FileName opens the dialog on the current image.
            ofdImage.FileName = Stringvalue;
            if (ofdImage.ShowDialog() != DialogResult.OK)
                return;
            // A new pick is sent with the next preview refresh.
            Stringvalue = ofdImage.FileName;
            // The text box is read-only, so only this line and PrepareControl update it.
            txtPath.Text = Stringvalue;
            // This does nothing while the control sits on no form, and it also does nothing when
            // the form has no "renderview" control.
            RefreshRender();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private ToolTip ToolTips;
        private System.Windows.Forms.OpenFileDialog ofdImage;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblName;

        private void InitializeComponent()
        {
            this.ofdImage = new System.Windows.Forms.OpenFileDialog();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ofdImage
            // 
            this.ofdImage.Filter = "Images|*.bmp;*.jpg;*.jpeg;*.png;*.tga;*.tif;*.tiff|All files|*.*";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(6, 3);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(275, 20);
            this.txtPath.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(287, 2);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(29, 22);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(322, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(33, 13);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Label";
            // 
            // myimageselector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtPath);
            this.Name = "myimageselector";
            this.Size = new System.Drawing.Size(415, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
