/*
 * Edits a material through template-driven controls. LoadEditor first opens m_controls on a path
 * with the preview box's window handle. It then parses the template text as an XML fragment,
 * requires a material element with version 1.0.0, and has m_controls build input controls into
 * pnlControls and choose the form size. Preview clicks and repaints push the current control
 * values into m_controls and render again. OK pushes the values, saves, and closes with
 * DialogResult.OK. Any close runs m_controls.Close.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace RenraRen
{
    public class SimpleMaterialEditor : Form {

        /// <summary>
        /// Holds the open editing session from LoadEditor until the form closes.
        /// </summary>
        readxmlcontrols m_controls = new readxmlcontrols();

        public SimpleMaterialEditor()
        {
            InitializeComponent();
            // The designed size becomes the smallest size allowed. Because LoadEditor sets Size
            // later, any chosen size smaller than this is clamped up to it.
            this.MinimumSize = this.Size;
            Resize += new EventHandler(SimpleMaterialEditor_Resize);
        }

        private void MaterialEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_controls.Close();            
        }

        /// <summary>
        /// Pins the maximum size in each direction where pnlControls shows no scrollbar, since
        /// everything already fits that way. Where a scrollbar is showing, the limit becomes the
        /// current size plus 10000. For example, a width of 380 with no horizontal scrollbar gives
        /// a maximum width of 380, and with one gives 10380.
        /// </summary>
        private void SimpleMaterialEditor_Resize(object sender, EventArgs e)
        {
            int sizex=0;
            int sizey=0;
            if (this.pnlControls.HorizontalScroll.Visible == false)
                sizex = this.Size.Width;

            if (this.pnlControls.VerticalScroll.Visible == false)
                sizey = this.Size.Height;

            if (sizex == 0)
                sizex = this.Size.Width + 10000;

            if (sizey == 0)
                sizey = this.Size.Height + 10000;

            this.MaximumSize = new System.Drawing.Size(sizex, sizey);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore (x, y, width, height, specified);
        }
   
        /// <summary>
        /// Returns false at the first failing step, showing a message box for template and control
        /// failures.
        /// </summary>
        public bool LoadEditor(string templateid, string name, string file,string path)
        {
            txtName.Text = name;
            boxPreview.Name = "renderview";
            if (!m_controls.Open(path, boxPreview.Handle)) return false;

            // Starting size passed by ref. PopulateControls may replace it, and it is applied only
            // if every step succeeds.
            Size size = new Size(650, 800);

            Size minimum = new Size(100, 100);

            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance accepts several top-level elements. ReadToFollowing then finds
            // the first material element anywhere in the text.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            XmlReader reader = XmlReader.Create(new StringReader(templateid), settings);
            
            if (reader == null || !reader.ReadToFollowing("material"))
            {
                MessageBox.Show("This material does not have an associated template. Please use Edit Full to edit this material.", "Edit Material", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            string version = reader.GetAttribute("version");
            // Exact string comparison. A missing attribute gives null, so the message shows no
            // version number.
            if (version != "1.0.0")
            {
                MessageBox.Show("Wrong version of material template: " + version, "Edit Material", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (!m_controls.PopulateControls(reader, pnlControls, minimum, ref size))
            {
                 MessageBox.Show("Could not read material template controls", "Edit Material", MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
            }

            this.Size = size;
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Control values are pushed into m_controls before Save, so the saved material
            // reflects the panel as it stands.
            m_controls.Update(pnlControls);
            m_controls.Save();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void boxPreview_Click(object sender, EventArgs e)
        {
            m_controls.Update(pnlControls);

            m_controls.Paint();
        }

        private void boxPreview_Paint(object sender, PaintEventArgs e)
        {
            // Every repaint of the preview box pushes the current values and renders again.
            m_controls.Update(pnlControls);

            m_controls.Paint();
        }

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

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.PictureBox boxPreview;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.FlowLayoutPanel pnlControls;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleMaterialEditor));
            this.btnSave = new System.Windows.Forms.Button();
            this.boxPreview = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.pnlControls = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.boxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(212, 356);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 16;
            this.btnSave.Text = "OK";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // boxPreview
            // 
            this.boxPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.boxPreview.InitialImage = null;
            this.boxPreview.Location = new System.Drawing.Point(12, 12);
            this.boxPreview.Name = "boxPreview";
            this.boxPreview.Size = new System.Drawing.Size(260, 200);
            this.boxPreview.TabIndex = 10;
            this.boxPreview.TabStop = false;
            this.boxPreview.Click += new System.EventHandler(this.boxPreview_Click);
            this.boxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.boxPreview_Paint);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(293, 356);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(12, 218);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(356, 20);
            this.txtName.TabIndex = 21;
            // 
            // pnlControls
            // 
            this.pnlControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlControls.AutoScroll = true;
            this.pnlControls.Location = new System.Drawing.Point(12, 244);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(356, 106);
            this.pnlControls.TabIndex = 22;
            // 
            // SimpleMaterialEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 391);
            this.Controls.Add(this.pnlControls);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.boxPreview);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleMaterialEditor";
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
