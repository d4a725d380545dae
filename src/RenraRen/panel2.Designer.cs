namespace RenraRen
{
	partial class panel2
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStripTree;
		private System.Windows.Forms.ToolStripButton btnExpandAll;
		private System.Windows.Forms.ToolStripButton btnCollapseAll;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.toolStripTree = new System.Windows.Forms.ToolStrip();
			this.btnExpandAll = new System.Windows.Forms.ToolStripButton();
			this.btnCollapseAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripTree
			// 
			this.toolStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnExpandAll,
			this.btnCollapseAll});
			this.toolStripTree.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStripTree.Location = new System.Drawing.Point(0, 0);
			this.toolStripTree.Name = "toolStripTree";
			this.toolStripTree.Size = new System.Drawing.Size(448, 23);
			this.toolStripTree.TabIndex = 2;
			this.toolStripTree.Text = "toolStrip1";
			// 
			// btnExpandAll
			// 
			this.btnExpandAll.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.btnExpandAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnExpandAll.Image = global::RenraRen.Properties.Resources.expandall;
			this.btnExpandAll.ImageTransparentColor = System.Drawing.Color.White;
			this.btnExpandAll.Name = "btnExpandAll";
			this.btnExpandAll.Size = new System.Drawing.Size(23, 20);
			this.btnExpandAll.Text = "Expand All";
			this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
			// 
			// btnCollapseAll
			// 
			this.btnCollapseAll.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.btnCollapseAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCollapseAll.Image = global::RenraRen.Properties.Resources.collapseall;
			this.btnCollapseAll.ImageTransparentColor = System.Drawing.Color.White;
			this.btnCollapseAll.Name = "btnCollapseAll";
			this.btnCollapseAll.Size = new System.Drawing.Size(23, 20);
			this.btnCollapseAll.Text = "Collapse All";
			this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
			// 
			// panel2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripTree);
			this.Name = "panel2";
			this.Size = new System.Drawing.Size(448, 357);
			this.Load += new System.EventHandler(this.panel2_Load);
			this.toolStripTree.ResumeLayout(false);
			this.toolStripTree.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
