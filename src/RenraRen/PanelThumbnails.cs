/*
 * Shows the materials of one tree-view folder as a list of thumbnails and keeps that list and the
 * tree in step. PopulateItemList turns the tree's selected node into a folder and reloads the list
 * only when that folder differs from m_folder. The menu handlers and the selection handler then
 * work against m_folder. AddSingleItem renders each thumbnail into the shared image list and
 * inserts the item at the top. Selection handling is unhooked while items are added or selected
 * from code, so those changes do not move the tree selection. Edit, duplicate and delete act on
 * the list's selected item and update both the list and m_folder's child nodes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace RenraRen
{
    
    public class PanelThumbnails : UserControl
    {

        /// <summary>
        /// The tree whose selected node decides which folder is listed. Its SelectedNode must be
        /// set whenever PopulateItemList or AddSingleItem runs, because both read its Level
        /// directly.
        /// </summary>
        TreeView CurrentTreeView;

	/// <summary>
	/// A single menu, built once in CreateContextMenu and shown for every item.
	/// </summary>
	private ContextMenuStrip m_ctxmnu;
        public PanelThumbnails(TreeView treeViewIn)
        {
            InitializeComponent();

            // The placeholder takes image index 0, so material thumbnails are stored from index 1
            // upward.
            imageList1.Images.Add(Properties.Resources.ThumbnailPlaceholder);

            CurrentTreeView = treeViewIn;
            CreateContextMenu();
            this.listViewNodes.MouseUp += new System.Windows.Forms.MouseEventHandler(listViewNodes_MouseUp);
        }

        void listViewNodes_MouseUp(object sender, MouseEventArgs e)
        {
            // The menu opens only on a right-button release over an item. Its handlers act on
            // SelectedItems[0], not on the item under the cursor.
            if (e.Button != MouseButtons.Right) return;
            
            var p = new Point(e.X, e.Y);
            var l = this.listViewNodes.GetItemAt(e.X, e.Y);
            if (l == null) return;
            m_ctxmnu.Show(this.listViewNodes, p);
        }
   
      
        /// <summary>
        /// Selects the item whose text matches the material name without raising
        /// listViewNodes_SelectedIndexChanged, so the tree selection is left alone. If the list is
        /// empty, the method returns before unhooking, so there is nothing to re-add.
        /// </summary>
        public void SelectSingleItem(materialitem material)
        {
            if (this.listViewNodes.Items.Count == 0) return;
            // A fresh delegate instance still unsubscribes here, because delegates compare equal
            // by target and method.
            this.listViewNodes.SelectedIndexChanged -= new EventHandler(listViewNodes_SelectedIndexChanged);
            ListViewItem li = this.listViewNodes.FindItemWithText(material.GetName(), false, 0, false);
            if (li == null)
            {
                // This early exit must re-attach the handler just as the normal path below does.
                // Otherwise list clicks would stop reaching the tree.
                this.listViewNodes.SelectedIndexChanged += new EventHandler(listViewNodes_SelectedIndexChanged);
                return;
            }
            li.Selected = true;
            li.EnsureVisible();
             this.listViewNodes.SelectedIndexChanged += new EventHandler(listViewNodes_SelectedIndexChanged);
        }

        /// <summary>
        /// Appends the material's current Thumbnail and points the item at it. The earlier image
        /// stays in the list, so every edit adds one entry to imageList1.
        /// </summary>
        public void UpdateSingleItem(materialitem material)
        {
            if (this.listViewNodes.Items.Count == 0) return;
            ListViewItem li = this.listViewNodes.FindItemWithText(material.GetName(), false, 0, false);
            if (li == null) return;
            this.listViewNodes.LargeImageList.Images.Add(material.Thumbnail);
            li.ImageIndex = this.listViewNodes.LargeImageList.Images.Count - 1;
        }
        /// <summary>
        /// Add an item to the view 
        /// </summary>
        /// <param name="material">the material object reference</param>
        public void AddSingleItem(materialitem material)
        {
            // Detached so that setting li.Selected below does not select a node in the tree.
            this.listViewNodes.SelectedIndexChanged -= new EventHandler(listViewNodes_SelectedIndexChanged);
            // The thumbnail is rendered at the image list size, which is 83x65 as set in
            // InitializeComponent.
            material.GenerateThumbnail(listViewNodes.LargeImageList.ImageSize.Width,
                                  listViewNodes.LargeImageList.ImageSize.Height);
             this.listViewNodes.LargeImageList.Images.Add( material.Thumbnail);
            ListViewItem li = new ListViewItem();
       
            li.Tag = material;
            li.Text = material.GetName();
            // The new thumbnail is the last image. For example, the placeholder plus three
            // thumbnails gives Count 4, so the item gets index 3.
            li.ImageIndex = this.listViewNodes.LargeImageList.Images.Count - 1;
            // select if the selected item is a derivative item or it is a first item
            if (this.CurrentTreeView.SelectedNode.Level == 2 || this.listViewNodes.Items.Count == 0)
            {
                li.Selected = true;
                li.EnsureVisible();

            }
                   
            // Inserting at 0 puts the newest item first. When PopulateItemList adds the children
            // in tree order, the list therefore shows them in reverse.
            this.listViewNodes.Items.Insert(0,li);

               this.listViewNodes.SelectedIndexChanged += new EventHandler(listViewNodes_SelectedIndexChanged);
        }
        /// <summary>
        /// Remove an item from the view
        /// </summary>
        /// <param name="material">the item to be removed</param>
        public void RemoveSingleItem(materialitem material)
        {
            // Only the first item whose text matches the name is removed. Its thumbnail stays in
            // the image list.
            ListViewItem li = this.listViewNodes.FindItemWithText(material.GetName(), false, 0, false);
            if (li == null) return;
            this.listViewNodes.Items.Remove(li);
        }


        public void PopulateItemList()
        {
 
            // A null result keeps the current list and m_folder unchanged.
            TreeNode node = GetFolder();
            if (node == null) return;

            // Reloads only when the folder node changes. Clear drops items and columns, and the
            // image list is emptied back to the placeholder.
            if (!object.ReferenceEquals(node, m_folder))
            {
                // Reloading renders one thumbnail per child, so the wait cursor covers the whole
                // loop.
                Cursor.Current = Cursors.WaitCursor;
                m_folder = node;
                listViewNodes.Clear();
                imageList1.Images.Clear();
                // The placeholder has to be re-added after Clear so that it is index 0 again
                // before any thumbnails are added.
                imageList1.Images.Add(Properties.Resources.ThumbnailPlaceholder);


                // Every child's Tag must be a materialitem. Any other tag makes the cast throw
                // InvalidCastException.
                foreach (TreeNode n in node.Nodes)
                {
                    AddSingleItem((materialitem)n.Tag);
                }
                Cursor.Current = Cursors.Default;
            }
           

        }

        /// <summary>
        /// Folder node whose materials are currently listed. The item menus and selection work in
        /// this folder, which stays listed while an archive node is selected.
        /// </summary>
        TreeNode m_folder;

        /// <summary>
        /// Builds the four-entry item menu. Each handler reads the selected list item's Tag as a
        /// materialitem.
        /// </summary>
        void CreateContextMenu()
        {
            m_ctxmnu  = new System.Windows.Forms.ContextMenuStrip();
            ToolStripMenuItem editSimpleItem = new ToolStripMenuItem();
            ToolStripMenuItem editFullItem = new ToolStripMenuItem();
            ToolStripMenuItem duplicateItem = new ToolStripMenuItem();
            ToolStripMenuItem deleteItem = new ToolStripMenuItem();
            this.m_ctxmnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            editSimpleItem,
            editFullItem,
            duplicateItem,
            deleteItem});
            this.m_ctxmnu.Name = "contextMenuStrip1";
            this.m_ctxmnu.Size = new System.Drawing.Size(153, 92);

            // 
            // editSimple
            // 
            editSimpleItem.Name = "editSimple";
            editSimpleItem.Size = new System.Drawing.Size(152, 22);
            editSimpleItem.Text = strings.EDITMAT;
            editSimpleItem.Click += new System.EventHandler(this.editsimple_Click);
            // 
            // editToolStripMenuItem
            // 
            editFullItem.Name = "editToolStripMenuItem";
            editFullItem.Size = new System.Drawing.Size(152, 22);
            editFullItem.Text = strings.EDITFULL;
            editFullItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // duplicateToolStripMenuItem
            // 
            duplicateItem.Name = "duplicateToolStripMenuItem";
            duplicateItem.Size = new System.Drawing.Size(152, 22);
            duplicateItem.Text = strings.DUPLICATE;
            duplicateItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            deleteItem.Name = "deleteToolStripMenuItem";
            deleteItem.Size = new System.Drawing.Size(152, 22);
            deleteItem.Text = strings.DELETE;
            deleteItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
        }

        private void editsimple_Click(object sender, EventArgs e)
        {
            // This requires a selected item. If none is selected, SelectedItems[0] throws
            // ArgumentOutOfRangeException.
            materialitem material = (materialitem)(listViewNodes.SelectedItems[0].Tag);
            material.EditSimple();
            // Refreshes the item's image after the edit, looking the item up by name.
            UpdateSingleItem(material);   
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {

            materialitem material = (materialitem)(listViewNodes.SelectedItems[0].Tag);
            material.EditFull();
            UpdateSingleItem(material);

        }


        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
 
            materialitem material = (materialitem)(listViewNodes.SelectedItems[0].Tag);
    
            materialitem newmaterial = material.Duplicate();


            // A null result leaves both the tree and the list untouched.
            if (newmaterial == null) return;
  
            TreeNode node = new TreeNode(newmaterial.GetName());
            // The node's Name is set to the material name because RemoveByKey and Nodes.Find look
            // nodes up by that key.
            node.Name = newmaterial.GetName();
            node.Tag = newmaterial;
            // Inserted at the top of the folder, matching AddSingleItem, which inserts the list
            // item at index 0.
            m_folder.Nodes.Insert(0, node);
            this.AddSingleItem(newmaterial);


        }

        /// <summary>
        /// Level 1 is a folder and is returned itself. Level 2 is a material, whose parent folder
        /// is returned. Any other level gives null, and PopulateItemList then keeps the current
        /// list.
        /// </summary>
        TreeNode GetFolder()
        {
          
 	        // If SelectedNode is null, reading Level throws. Levels 0 and 3 or deeper fall through
 	        // to null.
 	        if (this.CurrentTreeView.SelectedNode.Level == 2)
                return this.CurrentTreeView.SelectedNode.Parent;
            else if (this.CurrentTreeView.SelectedNode.Level == 1)
                return this.CurrentTreeView.SelectedNode;
            else return null;
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {

            materialitem material = (materialitem)(listViewNodes.SelectedItems[0].Tag);

            // If Delete returns false, the item and its tree node both stay.
            if (!material.Delete())
                return;

            listViewNodes.SelectedItems[0].Remove();

            // Removes the first child of m_folder whose Name key equals the material name.
            m_folder.Nodes.RemoveByKey(material.GetName());

        }
        /// <summary>
        /// Matches the selected item to the selected node on the tree view
        /// </summary>
        void listViewNodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewNodes.SelectedItems.Count == 0) return;
            materialitem material = (materialitem)(listViewNodes.SelectedItems[0].Tag);

            // The search covers only the direct children of m_folder. If no child matches, the
            // tree selection stays as it is.
            TreeNode[] nodes = m_folder.Nodes.Find(material.GetName(), false);
            if (nodes.Count() == 0) return;
            // Selecting a level-2 child makes GetFolder return its parent, which is m_folder. A
            // later PopulateItemList triggered by this selection therefore does not reload the
            // list.
            nodes[0].TreeView.SelectedNode = nodes[0];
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

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ListView listViewNodes;
        /// <summary>
        /// Serves as both the large and the small image list: 83x65 pixels at 32-bit colour depth,
        /// with the placeholder kept at index 0.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewNodes = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listViewNodes
            // 
            this.listViewNodes.HideSelection = false;
            this.listViewNodes.LargeImageList = this.imageList1;
            this.listViewNodes.Location = new System.Drawing.Point(0, 0);
            this.listViewNodes.MultiSelect = false;
            this.listViewNodes.Name = "listViewNodes";
            this.listViewNodes.Size = new System.Drawing.Size(287, 519);
            this.listViewNodes.SmallImageList = this.imageList1;
            this.listViewNodes.TabIndex = 0;
            this.listViewNodes.UseCompatibleStateImageBehavior = false;
            this.listViewNodes.SelectedIndexChanged += new System.EventHandler(this.listViewNodes_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(83, 65);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PanelThumbnails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewNodes);
            this.Name = "PanelThumbnails";
            this.Size = new System.Drawing.Size(287, 519);
            this.ResumeLayout(false);
        }
        #endregion

	}
}
