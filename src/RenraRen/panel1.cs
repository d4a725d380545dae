/*
 * Shows material archives as a tree, and lets the user edit, create, duplicate, delete, copy and
 * move materials through native LWHelper calls. LoadArchives opens each listed archive and builds
 * archive, folder and material nodes. Right-clicking a node opens the context menu for its level,
 * and the menu handlers keep the tree and the thumbnail panel in step. Dragging a material onto a
 * folder copies it when Control is held and moves it otherwise; several fields carry that state
 * between the drag events, and a short timer blocks drag handling just after a drop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

namespace RenraRen
{
	/// <summary>
	/// Each node's depth fixes the type of its Tag, and handlers cast by depth: level 0 is an
	/// archive (archiveitem), level 1 is a folder (string path ending in "/"), and level 2 is a
	/// material (materialitem).
	/// </summary>
	public class panel1 : UserControl
	{
		/// <summary>
		/// Milliseconds a drag must hover over one node before NodeExpandTimer expands it, so a
		/// folder opens after about 0.3 s of hovering.
		/// </summary>
		const int NodeExpandDelay = 300;
		
		private IContainer components;
		private TreeView lwatree;
		private ToolStripButton btnExpandAll;
		private ToolStripButton btnCollapseAll;
		/// <summary>
		/// Restarted whenever the hovered node changes, so only a node that is hovered long enough
		/// is expanded.
		/// </summary>
		private Timer NodeExpandTimer = new Timer();
		/// <summary>
		/// Its first tick clears ItemDragDisallowed and stops the timer.
		/// </summary>
		private Timer ItemDragTimer = new Timer();
		private ToolStrip toolStripTree;

		private ContextMenuStrip m_ctxmnu;
		private ContextMenuStrip m_directorymnu;
		private ContextMenuStrip m_archivemnu;

		/// <summary>
		/// Set by panel1_KeyDown and cleared by panel1_KeyUp; lwatree_ItemDrag reads it to choose
		/// Copy while Control is held.
		/// </summary>
		private KeyEventArgs CurrentKeyEventArgs;
		/// <summary>
		/// Effect chosen when the drag starts: Copy with Control held, Move otherwise.
		/// </summary>
		private DragDropEffects CurrentDragDropEffect;
		/// <summary>
		/// Copy after the drag has left the tree, None while it is over the tree; lwatree_DragDrop
		/// ignores a drop unless it is None.
		/// </summary>
		private DragDropEffects ExternalDragDropEffect;
		/// <summary>
		/// Node being dragged from this tree, or null; DragEnter uses it to tell drags from this
		/// tree apart from outside data.
		/// </summary>
		private Object DraggedItem;
		/// <summary>
		/// Node under the drag that NodeExpandTimer will expand.
		/// </summary>
		private TreeNode CurrentlyFocusedNode;
		/// <summary>
		/// True for one ItemDragTimer interval after a drop, making DragEnter, DragLeave and
		/// DragDrop return at once.
		/// </summary>
		private bool ItemDragDisallowed;

		private PanelThumbnails m_thumbnails;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the tree below the toolbar and wires its select, mouse and drag-start events; the
		/// constructor adds the remaining handlers and the search box.
		/// </summary>
		private void InitializeComponent()
		{
			this.lwatree = new System.Windows.Forms.TreeView();
			this.btnExpandAll = new System.Windows.Forms.ToolStripButton();
			this.btnCollapseAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripTree = new System.Windows.Forms.ToolStrip();
			this.toolStripTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// lwatree
			// 
			this.lwatree.AllowDrop = true;
			this.lwatree.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right);
			this.lwatree.HideSelection = false;
			this.lwatree.Location = new System.Drawing.Point(0, 29);
			this.lwatree.Name = "lwatree";
			this.lwatree.Size = new System.Drawing.Size(285, 292);
			this.lwatree.TabIndex = 0;
			this.lwatree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lwatree_ItemDrag);
			this.lwatree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lwatree_AfterSelect);
			this.lwatree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lwatree_MouseUp);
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
			// toolStripTree
			// 
			this.toolStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnExpandAll,
			this.btnCollapseAll});
			this.toolStripTree.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStripTree.Location = new System.Drawing.Point(0, 0);
			this.toolStripTree.Name = "toolStripTree";
			this.toolStripTree.Size = new System.Drawing.Size(285, 23);
			this.toolStripTree.TabIndex = 1;
			this.toolStripTree.Text = "toolStrip1";
			// 
			// panel1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.toolStripTree);
			this.Controls.Add(this.lwatree);
			this.Name = "panel1";
			this.Size = new System.Drawing.Size(285, 321);
			this.Load += new System.EventHandler(this.panel1_Load);
			this.toolStripTree.ResumeLayout(false);
			this.toolStripTree.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// Write-only. Selection, creation, editing, duplication and deletion all call into this
		/// panel, so it is set before the user works with the tree.
		/// </summary>
		public PanelThumbnails Thumbnails
		{
			set { m_thumbnails = value; }
		}
		
		public panel1()
		{
			InitializeComponent();

			this.AllowDrop = true;

			//
			//	Global drag/drop
			//

			lwatree.DragEnter += new System.Windows.Forms.DragEventHandler(this.lwatree_DragEnter);
			lwatree.DragDrop += new System.Windows.Forms.DragEventHandler(this.lwatree_DragDrop);
			lwatree.DragLeave += new System.EventHandler(this.lwatree_DragLeave);

			lwatree.DragOver += new System.Windows.Forms.DragEventHandler(this.lwatree_DragOver);

			// Drag handling comes back 30 ms after a drop.
			ItemDragTimer.Interval = 30;
			ItemDragTimer.Tick += new System.EventHandler(this.ItemDragTimer_Tick);

			NodeExpandTimer.Interval = NodeExpandDelay;
			NodeExpandTimer.Tick += new System.EventHandler(this.NodeExpandTimer_Tick);
			
			//
			// Search toolbar
			//
			toolStripSearch search = new toolStripSearch();
			search.setTreeView(ref lwatree);
			toolStripTree.Items.Add(search);
			
			// Key events from the tree are raised again on the control through OnKeyDown and
			// OnKeyUp, where panel1_KeyDown and panel1_KeyUp record them, so Control is seen while
			// the tree has focus.
			lwatree.KeyDown += this.lwatree_KeyDown;
			lwatree.KeyUp += this.lwatree_KeyUp;
			
			this.KeyDown += this.panel1_KeyDown;
			this.KeyUp += this.panel1_KeyUp;
        }
		
		//
		// Public tree viewer
		//

		public TreeView getCurrentTreeView()
		{
		   return lwatree;
		}

		//
		// Key down tracker
		//

		void lwatree_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}
		
		void lwatree_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}
		
		void panel1_KeyUp(object sender, KeyEventArgs e)
		{
			CurrentKeyEventArgs = null;
		}

		void panel1_KeyDown(object sender, KeyEventArgs e)
		{
			CurrentKeyEventArgs = e;
		}

		/// <summary>
		/// Closes the native handle held in each root node's archiveitem. It leaves the nodes in
		/// place, so LoadArchives clears the tree after calling it.
		/// </summary>
		public void Unload()
		{
			foreach (TreeNode node in lwatree.Nodes)
			{
				archiveitem archive = (archiveitem)node.Tag;
				LWHelper.LAClose(archive.Handle);
			}
		}

		/// <summary>
		/// If the archive list cannot be read, the method returns and the tree stays empty. Each
		/// archive is opened together with the shared geometry file; a handle of 0 means failure,
		/// which is reported, and that archive is skipped.
		/// </summary>
		public void LoadArchives()
		{
			Unload();
			lwatree.Nodes.Clear();

			ArrayList archives = new ArrayList();
			if (!addremovearchives.LoadXML(archives))
				return;

			foreach (archivefile archive in archives)
			{
				string archivepath = Globals.LWA + "\\" + archive.Path;
				int ArchiveHandle = LWHelper.LAOpen(archivepath, Globals.LGA + "\\geometry.lga");
				if (ArchiveHandle == 0)
				{
					MessageBox.Show("Failed to load " + archive.Path);
				}
				else
				{
					TreeNode archivenode = lwatree.Nodes.Add(Path.GetFileNameWithoutExtension(archive.Path));
					// The root path is "//" plus the full archive path plus "/";
					// newFolderMenuItem_Click builds folder tags by appending a name to it.
					archivenode.Tag = new archiveitem("//" + archivepath + "/", ArchiveHandle);

					// Maps a folder path with its trailing slash to its node so each material can
					// be placed under its folder.
					Dictionary<string, TreeNode> folderlist = new Dictionary<string, TreeNode>();

					if (LWHelper.LAGetFirstFolder(ArchiveHandle))
					{
						IntPtr name;
						IntPtr path;
						while (LWHelper.LAGetNextFolder(ArchiveHandle, out name, out path))
						{
							// Native strings are copied into managed strings and then freed with
							// FreeBSTR at once.
							string cname = Marshal.PtrToStringAnsi(name);
							string cpath = Marshal.PtrToStringAnsi(path);
							Marshal.FreeBSTR(name);
							Marshal.FreeBSTR(path);
							// The trailing slash makes the key match GetFolderPath and lets
							// material paths be built by appending a name.
							cpath += "/";

							TreeNode foldernode = new TreeNode(cname);
							foldernode.Tag = cpath;
							folderlist[ cpath ] = foldernode;

							archivenode.Nodes.Add(foldernode);
						}
					}

					IntPtr surfacename;
					IntPtr materialpath;
					IntPtr templateid;

					// A material whose folder was not listed gets a folder node made on the spot;
					// when GetFolderName returns null the material is skipped and gets no node.
					if (LWHelper.LAGetFirstMaterial(ArchiveHandle, ""))
					{
						while (LWHelper.LAGetNextMaterial(ArchiveHandle, out surfacename, out materialpath, out templateid))
						{
							Marshal.PtrToStringAnsi(surfacename);
							string cpath = Marshal.PtrToStringAnsi(materialpath);
							string ctempid = Marshal.PtrToStringAnsi(templateid);
							Marshal.FreeBSTR(surfacename);
							Marshal.FreeBSTR(materialpath);
							Marshal.FreeBSTR(templateid);

							materialitem element = new materialitem(ArchiveHandle, cpath, ctempid);

							string targetpath = element.GetFolderPath();

							if (!folderlist.ContainsKey(targetpath))
							{
								string folderName = element.GetFolderName();
								if (folderName == null) { continue; }

								TreeNode foldernode = new TreeNode(folderName);
								foldernode.Tag = targetpath;
								folderlist[targetpath] = foldernode;

								archivenode.Nodes.Add(foldernode);
							}

							TreeNode node = new TreeNode( element.GetName() );
							// Node Name is the material name so RemoveByKey in lwatree_DragDrop
							// can find it on replace.
							node.Name = element.GetName();
							node.Tag = element;
							folderlist[targetpath].Nodes.Add(node);
						}
					}
				}
			}
			lwatree.ExpandAll();
		}

		/// <summary>
		/// Builds one menu per tree level: m_ctxmnu for materials, m_directorymnu for folders and
		/// m_archivemnu for archives; lwatree_MouseUp picks one by node level. It runs from
		/// panel1_Load, so the menus exist only after the control has loaded.
		/// </summary>
		void CreateContextMenu()
		{
			m_ctxmnu = new ContextMenuStrip();
			ToolStripMenuItem editToolStripMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem duplicateToolStripMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem deleteToolStripMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem editSimple = new ToolStripMenuItem();
			m_archivemnu = new ContextMenuStrip();

			//
			// contextMenuStrip1
			//
			this.m_ctxmnu.Items.AddRange(new ToolStripItem[] { editSimple, editToolStripMenuItem, duplicateToolStripMenuItem, deleteToolStripMenuItem } );
			this.m_ctxmnu.Name = "contextMenuStrip1";
			this.m_ctxmnu.Size = new Size(153, 92);

			//
			// editSimple
			//
			editSimple.Name = "editSimple";
			editSimple.Size = new Size(152, 22);
			editSimple.Text = strings.EDITMAT;
			editSimple.Click +=
				new System.EventHandler(this.editsimple_Click);
			//
			// editToolStripMenuItem
			//
			editToolStripMenuItem.Name = "editToolStripMenuItem";
			editToolStripMenuItem.Size = new Size(152, 22);
			editToolStripMenuItem.Text = strings.EDITFULL;
			editToolStripMenuItem.Click +=
				new System.EventHandler(this.editToolStripMenuItem_Click);

			//
			// duplicateToolStripMenuItem
			//
			duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
			duplicateToolStripMenuItem.Size = new Size(152, 22);
			duplicateToolStripMenuItem.Text = strings.DUPLICATE;
			duplicateToolStripMenuItem.Click +=
				new System.EventHandler(this.duplicateToolStripMenuItem_Click);
			//
			// deleteToolStripMenuItem
			//
			deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			deleteToolStripMenuItem.Size = new Size(152, 22);
			deleteToolStripMenuItem.Text = strings.DELETE;
			deleteToolStripMenuItem.Click +=
				new System.EventHandler(this.deleteToolStripMenuItem_Click);

			m_directorymnu = new ContextMenuStrip();
			ToolStripMenuItem newmaterial = new ToolStripMenuItem();
			this.m_directorymnu.Items.AddRange(new ToolStripItem[] {
			newmaterial});

			this.m_directorymnu.Name = "contextMenuStrip2";
			this.m_directorymnu.Size = new Size(153, 92);

			//
			// newmaterial
			//
			newmaterial.Name = "newmaterial";
			newmaterial.Size = new Size(152, 22);
			newmaterial.Text = strings.NEWMAT;
			newmaterial.Click +=
				new System.EventHandler(this.newmaterial_Click);

			ToolStripMenuItem newFolderMenuItem = new ToolStripMenuItem();
			this.m_archivemnu.Items.AddRange(new ToolStripItem[] {
			newFolderMenuItem});

			this.m_archivemnu.Name = "contextMenuStrip3";
			this.m_archivemnu.Size = new Size(153, 92);

			//
			// newfolder
			//
			newFolderMenuItem.Name = "newfolder";
			newFolderMenuItem.Size = new Size(152, 22);
			newFolderMenuItem.Text = strings.NEWFOLDER;
			newFolderMenuItem.Click +=
				new System.EventHandler(this.newFolderMenuItem_Click);
		}

		//
		// Contextual menu operator
		//

		private void newmaterial_Click(object sender, EventArgs e)
		{
			// Runs from the folder menu, so the selected node is a folder and its parent is the
			// archive node.
			TreeNode node = lwatree.SelectedNode;
			archiveitem archive = (archiveitem)node.Parent.Tag;

			string newpath = (string)node.Tag;
			newpath += strings.NEWMAT;

			materialitem newmat = new materialitem(archive.Handle, newpath, "");

			// Nothing is added to the tree or the thumbnails unless NewFromTemplate returns OK.
			DialogResult res = newmat.NewFromTemplate();
			if (res != DialogResult.OK)
				return;

			TreeNode newnode = node.Nodes.Add(newmat.GetName(), newmat.GetName());
			newnode.Tag = newmat;
			lwatree.SelectedNode = newnode;

			m_thumbnails.AddSingleItem(newmat);
		}

		private void newFolderMenuItem_Click(object sender, EventArgs e)
		{
			bool FolderExists = false;
			// Runs from the archive menu, so the selected node's Tag is an archiveitem.
			archiveitem archive = (archiveitem)lwatree.SelectedNode.Tag;
			string name;
			TextRequest req;
			DialogResult res;

			// Prompts again until the user gives a name LAFindFolder does not find, or cancels.
			do
			{
				req = new TextRequest(strings.NEWFOLDER, strings.FOLDERNAME, true);
				res = req.ShowDialog(this);
				if (res != DialogResult.OK)
					return;

				name = req.GetText();
				FolderExists = LWHelper.LAFindFolder(archive.Handle, archive.Path + "\\" + name);
				if (FolderExists)
					MessageBox.Show("The folder already exists, please chose a new name");
				
			} while (FolderExists);
			
			if (!LWHelper.LACreateFolder(archive.Handle, name))
			{
				MessageBox.Show("Error: failed to create folder");
				return;
			}

			TreeNode newNode = new TreeNode(name);
			newNode.Name = name;
			// Inserted at index 0 so it appears first; its Tag is the archive path plus name plus
			// "/", the same form newmaterial_Click appends a material name to.
			lwatree.SelectedNode.Nodes.Insert(0, newNode);
			newNode.Tag = archive.Path + name + "/";
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			materialitem item = (materialitem)lwatree.SelectedNode.Tag;
			item.EditFull();
			// The thumbnail is refreshed after the editor returns.
			m_thumbnails.UpdateSingleItem(item);
		}

		private void editsimple_Click(object sender, EventArgs e)
		{
			materialitem item = (materialitem)lwatree.SelectedNode.Tag;
			item.EditSimple();
			m_thumbnails.UpdateSingleItem(item);
		}

		private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			materialitem item = (materialitem)lwatree.SelectedNode.Tag;
			materialitem newitem = item.Duplicate();
			// A null result means no copy was made; otherwise the copy's node goes right below the
			// original in the same folder.
			if (newitem == null)
				return;
			TreeNode newnode = new TreeNode(newitem.GetName());
			newnode.Name = newitem.GetName();
			newnode.Tag = newitem;
			lwatree.SelectedNode.Parent.Nodes.Insert(lwatree.SelectedNode.Index + 1, newnode);

			m_thumbnails.AddSingleItem(newitem);
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			materialitem item = (materialitem)lwatree.SelectedNode.Tag;
			// The node and its thumbnail are removed only when Delete reports success.
			if (!item.Delete())
				return;
			lwatree.SelectedNode.Remove();

			m_thumbnails.RemoveSingleItem(item);
		}
		
		private void panel1_Load(object sender, EventArgs e)
		{
			CreateContextMenu();
		}

		//
		// Drag/drop methods
		//

		private void lwatree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Only material nodes can be dragged.
			if (((TreeNode)e.Item).Level != 2)
				return;

			if (CurrentKeyEventArgs == null)
				CurrentDragDropEffect = DragDropEffects.Move;
			else if (CurrentKeyEventArgs.KeyCode == Keys.ControlKey)
				CurrentDragDropEffect = DragDropEffects.Copy;
			else
				CurrentDragDropEffect = DragDropEffects.Move;

			ExternalDragDropEffect = DragDropEffects.None;
			DraggedItem = e.Item;

			// DoDragDrop returns only when the drag ends, so the next two lines reset state for
			// the next drag.
			DoDragDrop(DraggedItem, CurrentDragDropEffect);
			ExternalDragDropEffect = DragDropEffects.None;
			CurrentKeyEventArgs = null;
		}

		/// <summary>
		/// When the drag leaves the tree, a drag with the Copy effect is started once and recorded
		/// in ExternalDragDropEffect; a drop on this tree is then refused until DragEnter resets
		/// it.
		/// </summary>
		private void lwatree_DragLeave(object sender, EventArgs e)
		{
			// Ignore the whole drag and drop if it's disallowed
			if (ItemDragDisallowed)
				return;

			// Set the drag and drop effect to copy
			// to avoid the annoying animation when copying an item
			// between libraries
			if (ExternalDragDropEffect != DragDropEffects.Copy)
			{
				ExternalDragDropEffect = DragDropEffects.Copy;
				DoDragDrop(DraggedItem, ExternalDragDropEffect);
			}
		}

		private void lwatree_DragEnter(object sender, DragEventArgs e)
		{
			// Ignore the whole drag and drop if it's disallowed
			if (ItemDragDisallowed)
				return;
			
			// For a drag from this tree whose allowed effect differs from the chosen one, the drag
			// is started again with the chosen effect.
			if ((e.AllowedEffect != CurrentDragDropEffect) & (DraggedItem != null))
				DoDragDrop(DraggedItem, CurrentDragDropEffect);
			
			if (DraggedItem != null)
			{
				e.Effect = CurrentDragDropEffect;
				// Back over the tree, so a drop here is accepted again.
				ExternalDragDropEffect = DragDropEffects.None;
			}
			else
				e.Effect = e.AllowedEffect;
		}

		private void lwatree_DragDrop(object sender, DragEventArgs e)
		{
			// Check that we temporarly allowed a drop
			if (!e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
				return;
			
			// Ignore it if the drag drop is
			// disabled
			if (ItemDragDisallowed)
				return;
				
			TreeNode nToMove = (TreeNode)e.Data.GetData(typeof(TreeNode));

			if (ExternalDragDropEffect != DragDropEffects.None)
				return;

			Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
			TreeNode n = ((TreeView)sender).GetNodeAt(pt);
			if (n == null) return;
			// Drops land only on folder nodes.
			if (n.Level != 1) return;

			if (e.Effect == DragDropEffects.Copy)
			{
				// Target archive and folder come from SelectedNode, which lwatree_DragOver keeps
				// on the hovered node.
				archiveitem archive = (archiveitem)lwatree.SelectedNode.Parent.Tag;
				int archdst = archive.Handle;

				string newpath = (string)lwatree.SelectedNode.Tag;
				materialitem srcmtl = (materialitem)nToMove.Tag;
				newpath += srcmtl.GetName();
				materialitem dstmat = new materialitem(archdst, newpath, srcmtl.Templateid);

				//
				// Check that the material path doesn't already exist
				//
				IntPtr currentpath;
				// While the destination path exists, the user renames or replaces, and cancel
				// stops the drop. Rename loops to check the new name; replace deletes the existing
				// material and its node and leaves the loop. For example, dropping Red into a
				// folder holding Red shows the dialog, and renaming to Red2 ends the loop if Red2
				// is free.
				while (LWHelper.LAFindMaterial(archdst, dstmat.Path, out currentpath))
				{
					string validpath = Marshal.PtrToStringAnsi(currentpath);
					Marshal.FreeBSTR(currentpath);

					// Ask the user if he wants to rename or overwrite the file
					renamereplacecancel rd = new renamereplacecancel();
					rd.name = dstmat.GetName();
					DialogResult res = rd.ShowDialog();
					if (res != DialogResult.OK)
						return; // Cancel

					dstmat.SetName(rd.name);

					// The user checked the replace checkbox: to overwrite the file
					// so we delete it before copying
					if (rd.Replace)
					{
						if (!LWHelper.LADelete(archdst, validpath))
						{
							MessageBox.Show(strings.ERRDEL, strings.REPLACEMAT, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}

						// The user wants to replace the material
						// prepare displaying
						n.Nodes.RemoveByKey(rd.name);

						break;	// from while (LWHelper.LAFindMaterial
					}
				}

				// On a failed copy nothing is added to the tree.
				if (!LWHelper.LACopy(srcmtl.Handle, srcmtl.Path, dstmat.GetFolderPath(), dstmat.GetName(), dstmat.Handle))
				{
					MessageBox.Show(strings.ERRCOPY, strings.DROPMAT, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				TreeNode nNewNode = new TreeNode( dstmat.GetName() );
				nNewNode.Name = dstmat.GetName();
				nNewNode.Tag = dstmat;
				// The copied node goes first in the target folder.
				n.Nodes.Insert(0, nNewNode);
			}
			else if (e.Effect == DragDropEffects.Move && nToMove.Parent != n)
			{
				// The material is copied into the target folder's archive, then deleted from its
				// old folder, and the node takes the new path.
				materialitem srcmtl = (materialitem)nToMove.Tag;
				materialitem dstmat = new materialitem(((archiveitem)n.Parent.Tag).Handle, (string)n.Tag + srcmtl.GetName(), srcmtl.Templateid);
				if (!LWHelper.LACopy(srcmtl.Handle, srcmtl.Path, dstmat.GetFolderPath(), dstmat.GetName(), dstmat.Handle) || !LWHelper.LADelete(srcmtl.Handle, srcmtl.Path))
				{
					MessageBox.Show(strings.ERRCOPY, strings.DROPMAT, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				nToMove.Tag = dstmat;
				// The same node object is moved, so it is taken out of lwatree before being added
				// under the new folder.
				if (nToMove.TreeView == lwatree)
					nToMove.Remove();
				n.Nodes.Add(nToMove);
			}

			// Disable the drag and drop until the item
			// has been moved
			ItemDragDisallowed = true;
			// DraggedItem is cleared so a later DragEnter treats incoming data as not from this
			// tree.
			DraggedItem = null;
			ItemDragTimer.Start();
		}

		private void ItemDragTimer_Tick(object sender, EventArgs e)
		{
			ItemDragDisallowed = false;
			ItemDragTimer.Stop();
		}

		/// <summary>
		/// A right-click selects the node under the pointer and shows its level's menu; the levels
		/// exclude each other, so at most one menu opens, and clicks on empty space do nothing.
		/// </summary>
		private void lwatree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right )
				return;

			Point pt = new Point(e.X, e.Y);
			TreeNode node = lwatree.GetNodeAt(pt);
			if (node == null) return;
			
			if ( node.Level == 2 )
			{
				lwatree.SelectedNode = node;
				m_ctxmnu.Show(lwatree, pt);
			}

			if ( node.Level == 1 )
			{
				lwatree.SelectedNode = node;
				m_directorymnu.Show(lwatree, pt);
			}
			
			if ( node.Level == 0 )
			{
				lwatree.SelectedNode = node;
				m_archivemnu.Show(lwatree, pt);
			}
		}

		/// <summary>
		/// Empty space and material nodes leave the selection unchanged; an archive or folder under
		/// the drag becomes selected, and e.Effect keeps the value set by lwatree_DragEnter.
		/// </summary>
		private void lwatree_DragOver(object sender, DragEventArgs e)
		{
			// Get the tree view
			TreeView treeView = (TreeView)sender;

			// Get the node that is being dragged over
			Point pt = treeView.PointToClient(new Point(e.X, e.Y));
			TreeNode targetNode = treeView.GetNodeAt(pt);
			// Ignore forbidden drop zones (such as on items)
			if (targetNode == null) return;
			if (targetNode.Level == 2) return;


			// Focus on the selected node when the user dragged it
			// over it
			if (CurrentlyFocusedNode != targetNode)
			{
				// Restarting the timer on each new node means a node expands only after
				// NodeExpandDelay of steady hovering.
				NodeExpandTimer.Stop();
				CurrentlyFocusedNode = targetNode;
				NodeExpandTimer.Start();
			}

			targetNode.TreeView.Focus();
			targetNode.TreeView.SelectedNode = targetNode;
		}

		private void NodeExpandTimer_Tick(object sender, EventArgs e)
		{
			CurrentlyFocusedNode.Expand();
			// Stopping here makes each hover expand the node once.
			NodeExpandTimer.Stop();
		}

		private void btnExpandAll_Click(object sender, EventArgs e)
		{
			lwatree.ExpandAll();
			if (lwatree.Nodes.Count > 0)
			{
				// Selecting the first archive triggers lwatree_AfterSelect, which returns at once
				// for level 0.
				lwatree.SelectedNode = lwatree.Nodes[0];
			}
		}

		private void btnCollapseAll_Click(object sender, EventArgs e)
		{
			lwatree.CollapseAll();
		}

		/// <summary>
		/// Archive nodes are ignored; a folder or material refreshes the thumbnail list, and a
		/// material is then selected in it.
		/// </summary>
		private void lwatree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Root node has been selected
			if (lwatree.SelectedNode.Level == 0)
				return;

			// Populate the thumb viewer
			m_thumbnails.PopulateItemList();

			// Item has been selected
			if (lwatree.SelectedNode.Level != 2)
				return;

			materialitem item = (materialitem)lwatree.SelectedNode.Tag;
			m_thumbnails.SelectSingleItem(item);
		}
	}
}
