/*
 * Shows the materials of one session, opened through LWHelper, in three tree views (color, layer
 * and model), with only one visible at a time. Load builds the trees, the style selector and the
 * shared color image list, then opens the session. ChangeMode picks the visible tree and fills it
 * the first time it is shown. Drag-and-drop copies a material from one tree into another, and
 * right-click menus edit, delete or duplicate it. Every session call goes through m_sessionhandle,
 * so Load must run before ChangeMode, and Reload reopens the handle and rebuilds the current tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using mywidgets;

namespace RenraRen
{
	public partial class panel2 : UserControl
	{
		#region Data Members
		/// <summary>
		/// Used while dragging: it expands the node the cursor has rested on, so a drop can reach
		/// its children.
		/// </summary>
		private Timer NodeExpandTimer = new Timer();
		private Timer ItemDragTimer = new Timer();
		/// <summary>
		/// In milliseconds; the hovered node expands only after the cursor stays on it this long.
		/// </summary>
		private const int NodeExpandDelay = 300;
		/// <summary>
		/// Remembered so that Reload can rebuild the same view after reopening the session.
		/// </summary>
		private mode CurrentMode;
		/// <summary>
		/// Each menu is emptied and refilled by the matching Load method, so its items exist only
		/// after that tree has been loaded once.
		/// </summary>
		private ContextMenuStrip m_ctxModel = new ContextMenuStrip();
		private ContextMenuStrip m_ctxColor = new ContextMenuStrip();
		private ContextMenuStrip m_ctxLayer = new ContextMenuStrip();
		private TreeView colortree;
		private TreeView layertree;
		private TreeView modeltree;
		/// <summary>
		/// Last node hovered during a drag; the expand timer acts on it when it ticks.
		/// </summary>
		private TreeNode CurrentlyFocusedNode;
		private mystyleselector styleSelector;
		/// <summary>
		/// A value of 0 means no session is open; Unload and Reload depend on this.
		/// </summary>
		private int m_sessionhandle;
		/// <summary>
		/// Pixel offsets used by setTreeViewDimensions to place the trees below the tool strip and,
		/// when shown, the style selector.
		/// </summary>
		private int toolStripHeight = 29;
		private int styleSelectorHeight = 23;
		/// <summary>
		/// Read by Load and Reload when opening the session, and used to build every tree's base
		/// path, so a new value takes effect on the next Reload.
		/// </summary>
		private string _sessionName = Globals.LWA + "\\session.lwa";
		#endregion
		/// <summary>
		/// The trees and the selector are not created here but in panel2_Load, so nothing that
		/// touches them may run before Load.
		/// </summary>
		public panel2()
		{
			InitializeComponent();
			m_sessionhandle = 0;
			// When a search is requested, the search box gets the tree to search from
			// TSS_SearchRequested.
			toolStripSearch ts=new toolStripSearch();
			ts.SearchRequested += new toolStripSearch.SearchRequestDelegate(TSS_SearchRequested);
			toolStripTree.Items.Add(ts);
			// Set up the delays for the Timers.
			NodeExpandTimer.Interval = NodeExpandDelay;
		
			// Connect the Tick event of the Timer to its event handler.
			NodeExpandTimer.Tick += new EventHandler(NodeExpandTimer_Tick);
		}
		/// <summary>
		/// Every tree already loaded is rebuilt; a tree not loaded yet picks up the new style when
		/// LoadColor or LoadLayer first populates it.
		/// </summary>
		void styleSelector_StyleSelected(mywidgets.Style selectedStyle)
		{
			if (colortree.Nodes.Count > 0)
				PopulateColorTree();
			if (layertree.Nodes.Count > 0)
				PopulateLayerTree();
		}
		/// <summary>
		/// Uses the control's current Size. For 448x357, hiding the selector gives location (0,29)
		/// and size 448x328; showing it gives (0,52) and size 448x305.
		/// </summary>
		void setTreeViewDimensions(bool HideStyleSelector)
		{
			Point newLocation;
			Size newSize;
			if (HideStyleSelector)
			{
				newLocation = new Point(0, toolStripHeight);
				newSize = new Size(Size.Width, Size.Height - toolStripHeight);
			}
			else
			{
				newLocation = new Point(0, toolStripHeight + styleSelectorHeight);
				newSize = new Size(Size.Width, Size.Height - toolStripHeight - styleSelectorHeight);
			}
			colortree.Size = newSize;
			colortree.Location = newLocation;
			layertree.Size = newSize;
			layertree.Location = newLocation;
			modeltree.Size = newSize;
			modeltree.Location = newLocation;
		}
		/// <summary>
		/// All three trees start hidden with no nodes; ChangeMode later shows one of them and fills
		/// it.
		/// </summary>
		private void panel2_Load(object sender, EventArgs e)
		{
			colortree = new TreeView();
			colortree.AllowDrop = true;
			colortree.Visible = false;
			colortree.Scrollable = true;
			colortree.DragEnter += new DragEventHandler(colortree_DragEnter);
			colortree.DragDrop += new DragEventHandler(colortree_DragDrop);
			colortree.MouseUp += new MouseEventHandler(colortree_MouseUp);
			colortree.ItemDrag += new ItemDragEventHandler(colortree_ItemDrag);
			colortree.DragOver += new DragEventHandler(TreeView_DragOver);

			layertree = new TreeView();
			layertree.AllowDrop = true;
			layertree.Visible = false;
			layertree.Scrollable = true;
			layertree.DragEnter += new DragEventHandler(layertree_DragEnter);
			layertree.DragDrop += new DragEventHandler(layertree_DragDrop);
			layertree.MouseUp += new MouseEventHandler(layertree_MouseUp);
			layertree.ItemDrag += new ItemDragEventHandler(layertree_ItemDrag);
			layertree.DragOver += new DragEventHandler(TreeView_DragOver);

			modeltree = new TreeView();
			modeltree.AllowDrop = true;
			modeltree.Visible = false;
			modeltree.Scrollable = true;
			modeltree.DragEnter += new DragEventHandler(modeltree_DragEnter);
			modeltree.DragDrop += new DragEventHandler(modeltree_DragDrop);
			modeltree.MouseUp += new MouseEventHandler(modeltree_MouseUp);
			modeltree.ItemDrag += new ItemDragEventHandler(modeltree_ItemDrag);
			modeltree.DragOver += new DragEventHandler(TreeView_DragOver);
			// Called before the trees are added to Controls; it only sets their bounds.
			setTreeViewDimensions(true);
			styleSelector = new mystyleselector();
			styleSelector.StyleSelected += new mystyleselector.StyleSelectedHandler(styleSelector_StyleSelected);
			styleSelector.Location = new Point(0, toolStripHeight);
			styleSelector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// If this raises StyleSelected, the handler does nothing, because both trees are still
			// empty.
			styleSelector.selectDefaultStyle();
			Controls.Add(styleSelector);
			try
			{
				// The bitmaps 1.bmp to 255.bmp go to indices 0 to 254, so color slot n uses image
				// n-1. If any file fails to load, the message is shown and neither tree gets an
				// image list.
				Image[] colors = new Image[255];
				string executablefolder = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
				executablefolder = System.IO.Path.Combine(executablefolder, "COLORS_255") + System.IO.Path.DirectorySeparatorChar;
				for (int i = 1; i < 256; i++)
				{
					colors[i - 1] = Image.FromFile(executablefolder + i + ".bmp");
				}
				ImageList imagelist = new ImageList();
				imagelist.Images.AddRange(colors);
				colortree.ImageList = imagelist;
				layertree.ImageList = imagelist;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to load color bitmaps. " + ex.Message);
			}
			// The trees are added whether or not the bitmaps loaded.
			Controls.Add(colortree);
			Controls.Add(layertree);
			Controls.Add(modeltree);
			m_sessionhandle = LWHelper.LAOpen(SessionName, null);
		}
		/// <summary>
		/// Shared by all three trees. The timer restarts only when the hovered node changes, so
		/// moving across nodes never expands them along the way.
		/// </summary>
		private void TreeView_DragOver(object sender, DragEventArgs e)
		{
			// Obtain the cursor's location.
			Point cursorLocation = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

			// Call the GetNodeAt method to obtain the node under the cursor.
			TreeNode TargetNode = ((TreeView)sender).GetNodeAt(cursorLocation);

			// Nothing to do if there is no node under the cursor.
			if (TargetNode == null)
				return;

			// If the node where the cursor is hovering is not the one
			// that is currently focused, select the new node.
			if (CurrentlyFocusedNode != TargetNode)
			{
				// Stopping before restarting begins a fresh 300 ms wait for the new node.
				NodeExpandTimer.Stop();
				CurrentlyFocusedNode = TargetNode;
				NodeExpandTimer.Start();
				// Since the timer is enabled, the target node will
				// automatically expand.
			}

			// Give visual feedback indicating that the current 
			// position is a valid position for the draggeditem.
			TargetNode.TreeView.Focus();
			TargetNode.TreeView.SelectedNode = TargetNode;
		}
		/// <summary>
		/// The timer stops after one expansion, so a node that stays hovered is expanded only once.
		/// </summary>
		private void NodeExpandTimer_Tick(object sender, EventArgs e)
		{
			CurrentlyFocusedNode.Expand();
			NodeExpandTimer.Stop();
		}
		/// <summary>
		/// Every entering drag gets Copy. The DragDrop handlers then check that the data is a
		/// TreeNode and ignore anything else.
		/// </summary>
		void modeltree_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
		void layertree_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
		void colortree_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
		/// <summary>
		/// Only material nodes at level 1 (below the root) get a menu. The pinned "default" and "no
		/// material" entries cannot be deleted; the name match ignores case.
		/// </summary>
		void modeltree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			Point ClickPoint = new Point(e.X, e.Y);
			TreeNode n = modeltree.GetNodeAt(ClickPoint);
			if (n == null) return;
			if (n.Level != 1) return;
			modeltree.SelectedNode = n;
			if (string.Compare(modeltree.SelectedNode.Name, "default", true) == 0)
				m_ctxModel.Items["delete"].Enabled = false;
			else if (string.Compare(modeltree.SelectedNode.Name, "no material", true) == 0)
				m_ctxModel.Items["delete"].Enabled = false;
			else
				m_ctxModel.Items["delete"].Enabled = true;
			m_ctxModel.Show(modeltree, ClickPoint);
		}
		/// <summary>
		/// In the color and layer trees, materials sit at level 3: root, then style, then color
		/// slot, then material.
		/// </summary>
		void colortree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			Point ClickPoint = new Point(e.X, e.Y);
			TreeNode n = colortree.GetNodeAt(ClickPoint);
			if (n == null) return;
			if (n.Level != 3) return;
			colortree.SelectedNode = n;
			m_ctxColor.Show(colortree, ClickPoint);
		}
		void layertree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			Point ClickPoint = new Point(e.X, e.Y);
			TreeNode n = layertree.GetNodeAt(ClickPoint);
			if (n == null) return;
			if (n.Level != 3) return;
			layertree.SelectedNode = n;
			m_ctxLayer.Show(layertree, ClickPoint);
		}
		/// <summary>
		/// Only material nodes can be dragged. DoDragDrop is started on the panel, with the node
		/// itself as the data.
		/// </summary>
		void modeltree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (((TreeNode)e.Item).Level != 1) return;

			DoDragDrop(e.Item, DragDropEffects.Copy);
		}
		void layertree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (((TreeNode)e.Item).Level != 3) return;
			DoDragDrop(e.Item, DragDropEffects.Copy);
		}
		void colortree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (((TreeNode)e.Item).Level != 3) return;
			DoDragDrop(e.Item, DragDropEffects.Copy);
		}
		/// <summary>
		/// After closing, the handle goes back to 0, so a second call does nothing.
		/// </summary>
		public void Unload()
		{
			if (m_sessionhandle != 0)
			{
				LWHelper.LAClose(m_sessionhandle);
				m_sessionhandle = 0;
			}
		}
		/// <summary>
		/// The trees are cleared so that the Load guards (return if nodes exist) let them refill.
		/// Only the current mode's tree is rebuilt now; the others rebuild when ChangeMode next
		/// shows them.
		/// </summary>
		public void Reload()
		{
			Unload();
			m_sessionhandle = LWHelper.LAOpen(SessionName, null);
			colortree.Nodes.Clear();
			layertree.Nodes.Clear();
			modeltree.Nodes.Clear();
			ChangeMode(CurrentMode);
		}
		/// <summary>
		/// The copy starts with the source's path; each clash with an existing material asks for a
		/// new name, and Cancel aborts.
		/// </summary>
		private void optDuplicateModel_Click(object sender, EventArgs e)
		{
			materialitem mi = (materialitem)modeltree.SelectedNode.Tag;
			materialitem newitem = new materialitem(mi.Handle, mi.Path, mi.Templateid);
			IntPtr outpathsp;
			bool asked = false;
			while (LWHelper.LAFindMaterial(newitem.Handle, newitem.Path, out outpathsp))
			{
				// The stop message appears only from the second clash on, that is, when a renamed
				// copy still clashes.
				if (asked)
					MessageBox.Show(strings.MATEXIST, strings.CLONEMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				asked = true;
				System.Runtime.InteropServices.Marshal.PtrToStringAnsi(outpathsp);
				System.Runtime.InteropServices.Marshal.FreeBSTR(outpathsp);
				rename dlg = new rename();
				dlg.newname = newitem.GetName();
				DialogResult dr = dlg.ShowDialog();
				if (dr != DialogResult.OK)
					return;
				else
					newitem.SetName(dlg.newname);
			}
			// If the copy fails, no node is added.
			if (!LWHelper.LACopy(mi.Handle, mi.Path,
				newitem.GetFolderPath(), newitem.GetName(), newitem.Handle))
			{
				MessageBox.Show(strings.ERRCLONE, strings.CLONEMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			TreeNode n = new TreeNode(newitem.GetName());
			n.Name = newitem.GetName();
			n.Tag = newitem;
			// Indices 0 and 1 hold "default" and "no material", so a copy is never placed above
			// them. Duplicating "default" at index 0 gives 1, which is raised to 2.
			int insertnum = modeltree.SelectedNode.Index + 1;
			if (insertnum < 2) insertnum = 2;
			modeltree.SelectedNode.Parent.Nodes.Insert(insertnum, n);
		}
		/// <summary>
		/// The node is removed only after the session delete succeeds; if the delete fails, the
		/// tree is left unchanged.
		/// </summary>
		private void optDeleteModel_Click(object sender, EventArgs e)
		{
			DialogResult r = MessageBox.Show(strings.SUREDEL, strings.DELMAT,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			if (r == DialogResult.Yes)
			{
				materialitem mi = (materialitem)modeltree.SelectedNode.Tag;
				if (!LWHelper.LADelete(m_sessionhandle, mi.Path))
				{
					MessageBox.Show(strings.ERRDEL, strings.DELMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				modeltree.SelectedNode.Remove();
			}
		}
		private void optDeleteLayer_Click(object sender, EventArgs e)
		{
			DialogResult r = MessageBox.Show(strings.SUREDEL, strings.DELMAT,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			if (r != DialogResult.Yes) return;
			materialitem mi = (materialitem)layertree.SelectedNode.Tag;
			if (!LWHelper.LADelete(m_sessionhandle, mi.Path))
			{
				MessageBox.Show(strings.ERRDEL, strings.DELMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			layertree.SelectedNode.Remove();
		}
		private void optDeleteColor_Click(object sender, EventArgs e)
		{
			DialogResult r = MessageBox.Show(strings.SUREDEL, strings.DELMAT,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			if (r != DialogResult.Yes) return;

			materialitem mi = (materialitem)colortree.SelectedNode.Tag;
			if (!LWHelper.LADelete(m_sessionhandle, mi.Path))
			{
				MessageBox.Show(strings.ERRDEL, strings.DELMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			colortree.SelectedNode.Remove();
		}
		private void optEditModel_Click(object sender, EventArgs e)
		{
			materialitem mi = (materialitem)modeltree.SelectedNode.Tag;
			MaterialEditor frm = new MaterialEditor();
			// All three edit handlers open the editor read-only and dispose the form after the
			// modal dialog closes.
			frm.setreadonly = true;
			if (!frm.LoadEditor(mi.GetName(), mi.Path))
			{
				MessageBox.Show(strings.LOADFAIL, strings.EDITMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			frm.ShowDialog();
			frm.Dispose();
		}
		private void optEditLayer_Click(object sender, EventArgs e)
		{
			materialitem mi = (materialitem)layertree.SelectedNode.Tag;
			MaterialEditor frm = new MaterialEditor();
			frm.setreadonly = true;
			if (!frm.LoadEditor(mi.GetName(), mi.Path))
			{
				MessageBox.Show(strings.LOADFAIL, strings.EDITMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			frm.ShowDialog();
			frm.Dispose();
		}
		private void optEditColor_Click(object sender, EventArgs e)
		{
			materialitem mi = (materialitem)colortree.SelectedNode.Tag;
			MaterialEditor frm = new MaterialEditor();
			frm.setreadonly = true;
			if (!frm.LoadEditor(mi.GetName(), mi.Path))
			{
				MessageBox.Show(strings.LOADFAIL, strings.EDITMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			frm.ShowDialog();
			frm.Dispose();
		}
		/// <summary>
		/// Runs only once per session load, because the guard returns when the tree already has
		/// nodes. The menu is cleared first, so a reload does not add its items twice.
		/// </summary>
		private void LoadModel()
		{
			if (modeltree.Nodes.Count > 0) return;
			ToolStripMenuItem mnuEdit = new ToolStripMenuItem();
			ToolStripMenuItem mnuDelete = new ToolStripMenuItem();
			ToolStripMenuItem mnuDuplicate = new ToolStripMenuItem();
			mnuDelete.Name = "delete";
			m_ctxModel.Items.Clear();
			m_ctxModel.Items.AddRange(new ToolStripItem[] { 
			mnuEdit, 
			mnuDuplicate, 
			mnuDelete });
			m_ctxModel.Size = new Size(153, 92);
			mnuEdit.Size = new Size(152, 22);
			mnuEdit.Text = strings.EDITMAT;
			mnuEdit.Click += new EventHandler(optEditModel_Click);
			mnuDelete.Size = new Size(152, 22);
			mnuDelete.Text = strings.DELMAT;
			mnuDelete.Click += new EventHandler(optDeleteModel_Click);
			mnuDuplicate.Text = strings.DUPLICATE;
			mnuDuplicate.Click += new EventHandler(optDuplicateModel_Click);
			modeltree.Nodes.Clear();
			// The root and the tree both carry this folder path as a string tag;
			// modeltree_DragDrop reads it from the root.
			string basepath = "//" + SessionName + "/Model materials/";
			TreeNode root = modeltree.Nodes.Add(strings.MODELMAT);
			root.Tag = basepath;
			modeltree.Tag = basepath;
			// A first/next enumeration: each call to LAGetNextMaterial returns one material until
			// it returns false. Each returned string is converted, then freed.
			LWHelper.LAGetFirstMaterial(m_sessionhandle, basepath);
			IntPtr name, path, templateid;
			while (LWHelper.LAGetNextMaterial(m_sessionhandle, out name, out path, out templateid))
			{
				string namest = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(name);
				string pathst = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(path);
				string templateidst = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(templateid);
				System.Runtime.InteropServices.Marshal.FreeBSTR(name);
				System.Runtime.InteropServices.Marshal.FreeBSTR(path);
				System.Runtime.InteropServices.Marshal.FreeBSTR(templateid);
				materialitem newitem = new materialitem(m_sessionhandle, pathst, templateidst);
				TreeNode tnode;
				// "default" is pinned at index 0 and "no material" at index 1, each under a
				// lower-case key and localized text; all other materials are appended under their
				// own names.
				if (String.Compare(namest, "default", true) == 0)
					tnode = root.Nodes.Insert(0, namest.ToLower(), strings.DEFAULTMATERIAL);
				else if (String.Compare(namest, "no material", true) == 0)
					tnode = root.Nodes.Insert(1, namest.ToLower(), strings.NOMATERIAL);
				else
					tnode = root.Nodes.Add(namest, namest);
				tnode.Tag = newitem;
			}
			modeltree.ExpandAll();
		}
		private void LoadColor()
		{
			if (colortree.Nodes.Count > 0) return;
			ToolStripMenuItem mnuEdit = new ToolStripMenuItem();
			ToolStripMenuItem mnuDelete = new ToolStripMenuItem();
			m_ctxColor.Items.Clear();
			m_ctxColor.Items.AddRange(new ToolStripItem[] { mnuEdit, mnuDelete });
			m_ctxColor.Size = new Size(153, 92);
			mnuEdit.Size = new Size(152, 22);
			mnuEdit.Text = strings.EDITMAT;
			mnuEdit.Click += new EventHandler(optEditColor_Click);
			mnuDelete.Size = new Size(152, 22);
			mnuDelete.Text = strings.DELMAT;
			mnuDelete.Click += new EventHandler(optDeleteColor_Click);
			PopulateColorTree();
		}
		/// <summary>
		/// Rebuilt on each style change. Levels are root, "Style N", the slots 1 to 255, and at
		/// most one material per slot. For style 2 and slot 17, the material path is
		/// //SessionName/Color materials/Style 2/17/name.
		/// </summary>
		private void PopulateColorTree()
		{
			// Returns without change if called before Load has created the selector.
			if (styleSelector == null) return;
			colortree.Nodes.Clear();
			string basepath = "//" + SessionName + "/Color materials/";
			// Index 255 lies outside the 0 to 254 range that the color bitmaps occupy.
			TreeNode ctree = colortree.Nodes.Add(basepath, strings.COLORMAT, 255, 255);
			int currentstyleindex = styleSelector.getCurrentStyleIndex();
			string stylename = String.Format("Style {0}", currentstyleindex);
			TreeNode styletree = ctree.Nodes.Add(stylename, stylename, 255, 255);
			for (int n = 1; n < 256; n++)
			{
				string nstring = String.Format("{0}", n);
				// The slot's tag is its folder path with a trailing slash; drop handlers add the
				// material name to it.
				TreeNode colortreenode = styletree.Nodes.Add(nstring, nstring, n - 1, n - 1);
				string path = basepath + stylename + "/" + nstring;
				colortreenode.Tag = path + "/";
				// A zero pointer means the slot is empty, and the slot then gets no child.
				IntPtr name = LWHelper.LAGetMaterialNameFromPath(m_sessionhandle, path);
				if (!(IntPtr.Zero.Equals(name)))
				{
					string namest = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(name);
					System.Runtime.InteropServices.Marshal.FreeBSTR(name);
					TreeNode tnode = colortreenode.Nodes.Add(namest, namest, 255, 255);
					tnode.Tag = new materialitem(m_sessionhandle, path + "/" + namest, "");
				}
			}
		}
		/// <summary>
		/// Same one-time guard and menu rebuild as LoadModel, with only edit and delete.
		/// </summary>
		private void LoadLayer()
		{
			if (layertree.Nodes.Count > 0) return;
			ToolStripMenuItem mnuEdit = new ToolStripMenuItem();
			ToolStripMenuItem mnuDelete = new ToolStripMenuItem();
			m_ctxLayer.Items.Clear();
			m_ctxLayer.Items.AddRange(new ToolStripItem[] { mnuEdit, mnuDelete });
			m_ctxLayer.Size = new Size(153, 92);
			mnuEdit.Size = new Size(152, 22);
			mnuEdit.Text = strings.EDITMAT;
			mnuEdit.Click += new EventHandler(optEditLayer_Click);
			mnuDelete.Size = new Size(152, 22);
			mnuDelete.Text = strings.DELMAT;
			mnuDelete.Click += new EventHandler(optDeleteLayer_Click);
			PopulateLayerTree();
		}
		/// <summary>
		/// Same layout as the color tree, under "Layer materials".
		/// </summary>
		private void PopulateLayerTree()
		{
			if (styleSelector == null) return;
			layertree.Nodes.Clear();
			string basepath = "//" + SessionName + "/Layer materials/";
			TreeNode ltree = layertree.Nodes.Add(basepath, strings.LAYERMAT, 255, 255);
			int currentstyleindex = styleSelector.getCurrentStyleIndex();
			string stylename = String.Format("Style {0}", currentstyleindex);
			TreeNode styletree = ltree.Nodes.Add(stylename, stylename, 255, 255);
			for (int n = 1; n < 256; n++)
			{
				string nstring = String.Format("{0}", n);
				TreeNode layertreenode = styletree.Nodes.Add(nstring, nstring, n - 1, n - 1);
				string path = basepath + stylename + "/" + nstring;
				layertreenode.Tag = path + "/";
				IntPtr name = LWHelper.LAGetMaterialNameFromPath(m_sessionhandle, path);
				if (!(IntPtr.Zero.Equals(name)))
				{
					string namest = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(name);
					System.Runtime.InteropServices.Marshal.FreeBSTR(name);
					TreeNode tnode = layertreenode.Nodes.Add(namest, namest, 255, 255);
					tnode.Tag = new materialitem(m_sessionhandle, path + "/" + namest, "");
				}
			}
		}
		/// <summary>
		/// A drop on the root (level 0) copies the material in, asking about name clashes. A drop
		/// on a material (level 1) replaces that material after the user confirms.
		/// </summary>
		private void modeltree_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) return;
			TreeNode n = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
			Point cursorLocation = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
			TreeNode TargetNode = ((TreeView)sender).GetNodeAt(cursorLocation);
			// Drops that start in this same tree are ignored.
			if (n.TreeView == modeltree) return;
			if (TargetNode == null) return;
			if (TargetNode.Level != 0 && TargetNode.Level != 1) return;
			materialitem mi = (materialitem)n.Tag;
			if (TargetNode.Level == 1)
			{
				DialogResult dr = MessageBox.Show("Would you like to replace this material?",
					"Drop Material", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dr != DialogResult.Yes) return;

				// The replacement keeps the target's name. The old material is deleted before the
				// copy, so if the copy fails the target is gone from the session but its node
				// stays in the tree.
				string dest = (string)TargetNode.Parent.Tag;
				materialitem minfo = (materialitem)TargetNode.Tag;
				if (!LWHelper.LADelete(minfo.Handle, minfo.Path))
				{
					MessageBox.Show(strings.ERRDEL, strings.REPLACEMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				if (!LWHelper.LACopy(mi.Handle, mi.Path, dest, minfo.GetName(), m_sessionhandle))
				{
					MessageBox.Show(strings.ERRCOPY, strings.DROPMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				modeltree.SelectedNode = TargetNode; //refresh material
				return;
			}
			// The root's tag ends with a slash, so adding the name gives the full new path.
			string newpath = (string)TargetNode.Tag;
			newpath = newpath + mi.GetName();
			materialitem newitem = new materialitem(m_sessionhandle, newpath, mi.Templateid);
			IntPtr outpathsp;
			// Repeats until the name is free. Choosing Replace deletes the clashing material and
			// its node, then leaves the loop.
			while (LWHelper.LAFindMaterial(m_sessionhandle, newitem.Path, out outpathsp))
			{
				string outpath = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(outpathsp);
				System.Runtime.InteropServices.Marshal.FreeBSTR(outpathsp);
				renamereplacecancel dlg = new renamereplacecancel();
				dlg.name = newitem.GetName();
				DialogResult dr = dlg.ShowDialog();
				if (dr != DialogResult.OK)
					return;
				else
				{
					newitem.SetName(dlg.name);
					if (dlg.Replace)
					{
						if (!LWHelper.LADelete(m_sessionhandle, outpath))
						{
							MessageBox.Show(strings.ERRDEL, strings.REPLACEMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return;
						}
						TargetNode.Nodes.RemoveByKey(dlg.name);
						break;
					}
				}
			}
			if (!LWHelper.LACopy(mi.Handle, mi.Path,
				newitem.GetFolderPath(), newitem.GetName(), m_sessionhandle))
			{
				MessageBox.Show(strings.ERRCOPY, strings.DROPMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			TreeNode insertedNode = new TreeNode(newitem.GetName());
			insertedNode.Name = newitem.GetName();
			insertedNode.Tag = newitem;
			// New nodes go just after "no material". If that key is missing, IndexOfKey returns -1
			// and the node goes to index 0.
			int insertnum = TargetNode.Nodes.IndexOfKey("no material");
			TargetNode.Nodes.Insert(insertnum + 1, insertedNode);
			modeltree.SelectedNode = insertedNode;
		}
		/// <summary>
		/// A drop on a material (level 3) is redirected to its slot (level 2). Since a slot holds
		/// one material, an occupied slot is emptied after confirmation before the copy.
		/// </summary>
		private void layertree_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) return;
			TreeNode n = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
			Point cursorLocation = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
			TreeNode TargetNode = ((TreeView)sender).GetNodeAt(cursorLocation);
			if (n.TreeView == layertree) return;
			if (TargetNode == null) return;
			if (TargetNode.Level == 3) TargetNode = TargetNode.Parent;
			if (TargetNode.Level != 2) return;
			materialitem mi = (materialitem)n.Tag;
			string newpath = (string)TargetNode.Tag;
			newpath = newpath + mi.GetName();
			materialitem newitem = new materialitem(m_sessionhandle, newpath, mi.Templateid);
			if (TargetNode.Nodes.Count > 0)
			{
				DialogResult r = MessageBox.Show(strings.SUREREPLACE, strings.REPLACEMAT,
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				if (r != DialogResult.Yes) return;
				materialitem oldmi = (materialitem)TargetNode.Nodes[0].Tag;
				if (!LWHelper.LADelete(m_sessionhandle, oldmi.Path))
				{
					MessageBox.Show(strings.ERRDEL, strings.REPLACEMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				TargetNode.Nodes.Clear();
			}
			if (!LWHelper.LACopy(mi.Handle, mi.Path,
				newitem.GetFolderPath(), newitem.GetName(), m_sessionhandle))
			{
				MessageBox.Show(strings.ERRCOPY, strings.DROPMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			TreeNode insertedNode = new TreeNode(newitem.GetName());
			// Same index as the nodes PopulateLayerTree creates, so a dropped material looks like
			// a loaded one.
			insertedNode.ImageIndex = 255;
			insertedNode.SelectedImageIndex = 255;
			insertedNode.Name = newitem.GetName();
			insertedNode.Tag = newitem;
			TargetNode.Nodes.Add(insertedNode);
		}
		/// <summary>
		/// The color tree's version of layertree_DragDrop, with the same slot and replace rules.
		/// </summary>
		private void colortree_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) return;
			TreeNode n = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
			Point cursorLocation = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
			TreeNode TargetNode = ((TreeView)sender).GetNodeAt(cursorLocation);
			if (n.TreeView == colortree) return;
			if (TargetNode == null) return;
			if (TargetNode.Level == 3) TargetNode = TargetNode.Parent;
			if (TargetNode.Level != 2) return;
			{
				materialitem mi = (materialitem)n.Tag;
				string newpath = (string)TargetNode.Tag;
				newpath = newpath + mi.GetName();
				materialitem newitem = new materialitem(m_sessionhandle, newpath, mi.Templateid);
				if (TargetNode.Nodes.Count > 0)
				{
					DialogResult r = MessageBox.Show(strings.SUREREPLACE, strings.REPLACEMAT,
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					if (r != DialogResult.Yes) return;
					materialitem oldmi = (materialitem)TargetNode.Nodes[0].Tag;
					if (!LWHelper.LADelete(m_sessionhandle, oldmi.Path))
					{
						MessageBox.Show(strings.ERRDEL, strings.REPLACEMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					TargetNode.Nodes.Clear();
				}
				if (!LWHelper.LACopy(mi.Handle, mi.Path,
					newitem.GetFolderPath(), newitem.GetName(), m_sessionhandle))
				{
					MessageBox.Show(strings.ERRCOPY, strings.DROPMAT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				TreeNode insertedNode = new TreeNode(newitem.GetName());
				insertedNode.ImageIndex = 255;
				insertedNode.SelectedImageIndex = 255;
				insertedNode.Name = newitem.GetName();
				insertedNode.Tag = newitem;
				TargetNode.Nodes.Add(insertedNode);
			}
		}
		/// <summary>
		/// Only the chosen tree is visible after this call. The selector shows only for color and
		/// layer modes, and the trees are resized to match.
		/// </summary>
		public void ChangeMode(mode newMode)
		{
			CurrentMode = newMode;
			switch (newMode)
			{
				case mode.Color:
					colortree.Visible = true;
					layertree.Visible = false;
					modeltree.Visible = false;
					styleSelector.Visible = true;
					// The wait cursor covers the first-time load, which can make up to 255 session
					// lookups for color or layer.
					Cursor.Current = Cursors.WaitCursor;
					setTreeViewDimensions(false);
					LoadColor();
					Cursor.Current = Cursors.Default;
					break;
				case mode.Layer:
					layertree.Visible = true;
					colortree.Visible = false;
					modeltree.Visible = false;
					styleSelector.Visible = true;
					Cursor.Current = Cursors.WaitCursor;
					setTreeViewDimensions(false);
					LoadLayer();
					Cursor.Current = Cursors.Default;
					break;
				case mode.Model:
					modeltree.Visible = true;
					layertree.Visible = false;
					colortree.Visible = false;
					styleSelector.Visible = false;
					Cursor.Current = Cursors.WaitCursor;
					setTreeViewDimensions(true);
					LoadModel();
					Cursor.Current = Cursors.Default;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Given the tree the search box last used, returns true and swaps in the visible tree if
		/// it is a different one; returns false if it is already that tree or no tree is visible.
		/// </summary>
		bool TSS_SearchRequested(ref TreeView TreeViewIn)
		{
			if (colortree.Visible)
			{
				if (TreeViewIn != colortree)
				{
					TreeViewIn = colortree;
					return true;
				}
				else
					return false;
			}
			if (layertree.Visible)
			{
				if (TreeViewIn != layertree)
				{
					TreeViewIn = layertree;
					return true;
				}
				else
					return false;
			}
			if (modeltree.Visible)
			{
				if (TreeViewIn != modeltree)
				{
					TreeViewIn = modeltree;
					return true;
				}
				else
					return false;
			}
			return false;
		}

		/// <summary>
		/// Acts only on the visible tree, expanding it fully and selecting its root.
		/// </summary>
		private void btnExpandAll_Click(object sender, EventArgs e)
		{
			foreach (Control ctrl in Controls)
			{
				if (ctrl is TreeView && ((TreeView)ctrl).Visible)
				{
					((TreeView)ctrl).ExpandAll();
					if (((TreeView)ctrl).Nodes[0] != null)
					{
						((TreeView)ctrl).SelectedNode = ((TreeView)ctrl).Nodes[0];
					}
				}
			}
		}

		/// <summary>
		/// Collapses whichever tree is visible; the hidden trees keep their state.
		/// </summary>
		private void btnCollapseAll_Click(object sender, EventArgs e)
		{
			foreach (Control ctrl in Controls)
			{
				if (ctrl is TreeView && ((TreeView)ctrl).Visible)
				{
					((TreeView)ctrl).CollapseAll();
				}
			}
		}
		#region Properties
		/// <summary>
		/// The getter and setter only read and write the field; nothing reopens the session or
		/// rebuilds the trees until Reload.
		/// </summary>
		public string SessionName
		{
			get { return _sessionName; }
			set { _sessionName = value; }
		}
		#endregion
	}
}
