/*
 * Builds the main window from the library panel, a thumbnail panel and the session panel under a
 * mode tool strip, and runs them through the form's events. Archives load in Load. In Shown the
 * session gets its first mode and the pipe starts. Closing stops the pipe, unloads both panels and
 * then releases the native helper. SetCurrentModel renames the session and reloads it.
 */
using System;
using System.Windows.Forms;

namespace RenraRen
{
    /// <summary>
    /// The main window: the library (panel1), the thumbnails of its selected folder and the
    /// session of the current model (panel2), whose mode the tool strip switches.
    /// </summary>
    public class Form1 : Form
    {
        public delegate void SetCurrentModelDelegate(string model);

        private PipeManager m_pipe;

        /// <summary>
        /// With a pipe name, the host program sends the current model over that pipe.
        /// </summary>
        public Form1(string pipename)
        {
            InitializeComponent();
            // This has to come after InitializeComponent, because the thumbnails are built on the
            // library's tree view, which must already exist.
            thumbnails = new PanelThumbnails(library.getCurrentTreeView());
            thumbnails.Dock = DockStyle.Fill;
            Controls.Add(thumbnails);
            // Docking lays out the front-most control last, so the Fill panel gets only the space
            // left between the library on the left and the session on the right.
            thumbnails.BringToFront();
            library.Thumbnails = thumbnails;
            // Without a pipe name m_pipe stays null, and Shown and FormClosed skip it.
            if (pipename != null)
                m_pipe = new PipeManager(pipename, this);
        }

        /// <summary>
        /// The model is the session archive to show.
        /// </summary>
        public void SetCurrentModel(string model)
        {
            session.SessionName = model;
            session.Reload();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            library.LoadArchives();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            // panel2 builds its trees in its own Load, so the mode is set once all are shown.
            session.ChangeMode(mode.Model);
            if (m_pipe != null)
                m_pipe.Run();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_pipe != null)
                m_pipe.Stop();
            library.Unload();
            session.Unload();
            // This pairs with InitLW in Program.Main and runs only after both panels have
            // unloaded.
            LWHelper.UninitLW();
        }

        private void btnMode_Click(object sender, EventArgs e)
        {
            // Only the clicked button ends up checked; clicking Color, for example, unchecks Model
            // and Layer.
            btnModel.Checked = sender == btnModel;
            btnColor.Checked = sender == btnColor;
            btnLayer.Checked = sender == btnLayer;
            session.ChangeMode((mode)((ToolStripButton)sender).Tag);
        }

        #region Windows Form Designer generated code
        private panel1 library;
        private PanelThumbnails thumbnails;
        private panel2 session;
        private System.Windows.Forms.ToolStrip toolStripMode;
        private System.Windows.Forms.ToolStripButton btnModel;
        private System.Windows.Forms.ToolStripButton btnColor;
        private System.Windows.Forms.ToolStripButton btnLayer;

        private void InitializeComponent()
        {
            this.library = new panel1();
            this.session = new panel2();
            this.toolStripMode = new System.Windows.Forms.ToolStrip();
            this.btnModel = new System.Windows.Forms.ToolStripButton();
            this.btnColor = new System.Windows.Forms.ToolStripButton();
            this.btnLayer = new System.Windows.Forms.ToolStripButton();
            this.toolStripMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // library
            // 
            this.library.Dock = System.Windows.Forms.DockStyle.Left;
            this.library.Name = "library";
            this.library.Size = new System.Drawing.Size(285, 519);
            this.library.TabIndex = 0;
            // 
            // session
            // 
            this.session.Dock = System.Windows.Forms.DockStyle.Right;
            this.session.Name = "session";
            this.session.Size = new System.Drawing.Size(448, 519);
            this.session.TabIndex = 2;
            // 
            // toolStripMode
            // 
            this.toolStripMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnModel,
            this.btnColor,
            this.btnLayer});
            this.toolStripMode.Name = "toolStripMode";
            this.toolStripMode.TabIndex = 3;
            // 
            // btnModel
            // 
            this.btnModel.Checked = true;
            this.btnModel.Name = "btnModel";
            this.btnModel.Tag = mode.Model;
            this.btnModel.Text = "Model";
            this.btnModel.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // btnColor
            // 
            this.btnColor.Name = "btnColor";
            this.btnColor.Tag = mode.Color;
            this.btnColor.Text = "Color";
            this.btnColor.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // btnLayer
            // 
            this.btnLayer.Name = "btnLayer";
            this.btnLayer.Tag = mode.Layer;
            this.btnLayer.Text = "Layer";
            this.btnLayer.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 544);
            this.Controls.Add(this.library);
            this.Controls.Add(this.session);
            this.Controls.Add(this.toolStripMode);
            this.Name = "Form1";
            this.Text = "Material Library";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.toolStripMode.ResumeLayout(false);
            this.toolStripMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
