/*
 * Dialog that opens one material through readxmlcontrols into the preview box. LoadEditor opens
 * it, and each Paint of the box asks for a redraw. OK saves and closes with DialogResult.OK. Every
 * close, Cancel included, closes the material again in FormClosed.
 */
using System;
using System.Windows.Forms;

namespace RenraRen
{
    /// <summary>
    /// Edit Full: the native helper draws the whole material editor into the preview box. With
    /// setreadonly, nothing is saved.
    /// </summary>
    public class MaterialEditor : Form
    {
        readxmlcontrols m_controls = new readxmlcontrols();

        /// <summary>
        /// Set this before LoadEditor, because LoadEditor reads it only once, to enable or disable
        /// OK.
        /// </summary>
        public bool setreadonly;

        public MaterialEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the material into the preview box. Returns false when it can't be opened.
        /// </summary>
        public bool LoadEditor(string name, string path)
        {
            txtName.Text = name;
            // The box gets this name so that basecontrol.RefreshRender, which searches the form
            // for "renderview", repaints it.
            boxPreview.Name = "renderview";
            btnSave.Enabled = !setreadonly;
            // The box's window handle is where the opened material is drawn.
            return m_controls.Open(path, boxPreview.Handle);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            m_controls.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void boxPreview_Paint(object sender, PaintEventArgs e)
        {
            m_controls.Paint();
        }

        private void MaterialEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_controls.Close();
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox boxPreview;
        private System.Windows.Forms.TextBox txtName;

        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.boxPreview = new System.Windows.Forms.PictureBox();
            this.txtName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.boxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(412, 506);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "OK";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(493, 506);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // boxPreview
            // 
            this.boxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.boxPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.boxPreview.Location = new System.Drawing.Point(12, 38);
            this.boxPreview.Name = "boxPreview";
            this.boxPreview.Size = new System.Drawing.Size(556, 462);
            this.boxPreview.TabIndex = 3;
            this.boxPreview.TabStop = false;
            this.boxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.boxPreview_Paint);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(12, 12);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(556, 20);
            this.txtName.TabIndex = 4;
            // 
            // MaterialEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(580, 541);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.boxPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.MinimizeBox = false;
            this.Name = "MaterialEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Material Editor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MaterialEditor_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.boxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
