/*
 * Hosts a small search bar on a ToolStrip: a text box between First/Previous and Next/Last buttons
 * that steps through the nodes of a TreeView whose text contains the typed string, ignoring case.
 * Each button click first settles which tree to search, either the one fixed by setTreeView or
 * whatever a SearchRequested handler supplies, then calls performSearch with a direction code.
 * performSearch rebuilds the match list only when the text changed or the handler asked for it,
 * and otherwise moves an index through the cached list with wrap-around. The matches, the last
 * search text and the current index persist between clicks.
 */
using System.Collections;
using System.Windows.Forms;

namespace RenraRen
{
    internal class toolStripSearch : ToolStripControlHost
    {
        /// <summary>
        /// The hosted control itself, cast back from Control in the constructor so the buttons and
        /// text box can be added to it.
        /// </summary>
        private FlowLayoutPanel flowPanel;

        public TreeView TreeViewToSearch;

        /// <summary>
        /// A handler may assign a different tree through the ref parameter; returning true makes
        /// the next performSearch throw away the cached matches and search again even if the text
        /// is unchanged.
        /// </summary>
        public delegate bool SearchRequestDelegate(ref TreeView TreeViewIn);

        private Button btnFirst = new Button();
        private Button btnPrevious = new Button();
        private Button btnNext = new Button();
        private Button btnLast = new Button();
        private TextBox txtSearch = new TextBox();
        private ToolTip toolTips = new ToolTip();

        /// <summary>
        /// TreeNodes found by the last search, in depth-first pre-order; currentlySelectedItem
        /// indexes into it and stays within 0..Count-1 whenever the list is not empty.
        /// </summary>
        private ArrayList EntityMatchList = new ArrayList();
        /// <summary>
        /// Compared with the box text to decide whether the cached matches can be reused.
        /// </summary>
        private string previousSearchString;
        private int currentlySelectedItem;
        private bool searchOverride;
        /// <summary>
        /// Set by setTreeView; once true, clicks stop raising SearchRequested.
        /// </summary>
        private bool TreeViewSetManually;

        public event SearchRequestDelegate SearchRequested;

        // Constructor. It will call the FlowLayoutPanel constructor and pass it to base.
        public toolStripSearch()
            : base(new FlowLayoutPanel())
        {
            flowPanel = (FlowLayoutPanel)Control;

            flowPanel.BackColor = System.Drawing.Color.Transparent;
            flowPanel.Size = new System.Drawing.Size(170, 22);
            // FlowLayoutPanel places children in the order they are added, so this order, not the
            // Location values set below, decides the left-to-right layout.
            flowPanel.Controls.Add(btnFirst);
            flowPanel.Controls.Add(btnPrevious);
            flowPanel.Controls.Add(txtSearch);
            flowPanel.Controls.Add(btnNext);
            flowPanel.Controls.Add(btnLast);

            btnFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnFirst.Image = global::RenraRen.Properties.Resources.First;
            btnFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnFirst.Location = new System.Drawing.Point(0, 1);
            btnFirst.Name = "btnFirst";
            btnFirst.Size = new System.Drawing.Size(18, 18);
            btnFirst.TabIndex = 2;
            btnFirst.UseVisualStyleBackColor = false;
            btnFirst.Click += new System.EventHandler(btnFirst_Click);
            toolTips.SetToolTip(btnFirst, "First");

            btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnPrevious.Image = global::RenraRen.Properties.Resources.Previous;
            btnPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnPrevious.Location = new System.Drawing.Point(50, 1);
            btnPrevious.Name = "btnPrevious";
            btnPrevious.Size = new System.Drawing.Size(18, 18);
            btnPrevious.TabIndex = 3;
            btnPrevious.UseVisualStyleBackColor = false;
            btnPrevious.Click += new System.EventHandler(btnPrevious_Click);
            toolTips.SetToolTip(btnPrevious, "Previous");

            txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtSearch.Location = new System.Drawing.Point(42, 1);
            txtSearch.Size = new System.Drawing.Size(60, 5);

            btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnNext.Image = global::RenraRen.Properties.Resources.next;
            btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnNext.Location = new System.Drawing.Point(105, 1);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(18, 18);
            btnNext.TabIndex = 3;
            btnNext.UseVisualStyleBackColor = false;
            btnNext.Click += new System.EventHandler(btnNext_Click);
            toolTips.SetToolTip(btnNext, "Next");

            btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnLast.Image = global::RenraRen.Properties.Resources.last;
            btnLast.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnLast.Location = new System.Drawing.Point(126, 1);
            btnLast.Name = "btnLast";
            btnLast.Size = new System.Drawing.Size(18, 18);
            btnLast.TabIndex = 3;
            btnLast.UseVisualStyleBackColor = false;
            btnLast.Click += new System.EventHandler(btnLast_Click);
            toolTips.SetToolTip(btnLast, "Last");

            flowPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
        }

        private void btnFirst_Click(object sender, System.EventArgs e)
        {
            if (TreeViewSetManually == true)
            {
                searchOverride = false;
            }
            else
            {
                // The handler may replace TreeViewToSearch before the search runs; its result
                // decides whether the cached matches are discarded.
                searchOverride = SearchRequested(ref TreeViewToSearch);
            }
            performSearch(1);
        }

        private void btnPrevious_Click(object sender, System.EventArgs e)
        {
            if (TreeViewSetManually == true)
            {
                searchOverride = false;
            }
            else
            {
                searchOverride = SearchRequested(ref TreeViewToSearch);
            }
            performSearch(2);
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (TreeViewSetManually == true)
            {
                searchOverride = false;
            }
            else
            {
                searchOverride = SearchRequested(ref TreeViewToSearch);
            }
            performSearch(3);
        }

        private void btnLast_Click(object sender, System.EventArgs e)
        {
            if (TreeViewSetManually == true)
            {
                searchOverride = false;
            }
            else
            {
                searchOverride = SearchRequested(ref TreeViewToSearch);
            }
            performSearch(4);
        }

        /// <summary>
        /// Fixes the tree for all later clicks. Because searchOverride is then always false, a tree
        /// passed in here while the search text stays the same is not searched until the text
        /// changes.
        /// </summary>
        public void setTreeView(ref TreeView TreeViewIn)
        {
            TreeViewToSearch = TreeViewIn;
            TreeViewSetManually = true;
        }

        private bool performSearch(int Direction)
        {
            // 1 = First 2 = Prev 3 = Next 4 = Last
            if (txtSearch.Text == "")
            {
                // An empty box does nothing and leaves the previous matches, index and selection
                // as they were.
                return false;
            }

            bool searchTriggered = false;
            // A fresh search always lands on the first match, whichever button was pressed,
            // because searchTriggered makes the direction switch below be skipped.
            if (txtSearch.Text != previousSearchString || searchOverride)
            {
                EntityMatchList.Clear();
                searchTreeView(TreeViewToSearch, txtSearch.Text);
                previousSearchString = txtSearch.Text;
                currentlySelectedItem = 0;
                searchTriggered = true;
            }

            // Go to entity
            if (EntityMatchList.Count > 0)
            {
                if (searchTriggered == false)
                {
                    switch (Direction)
                    {
                        case 1:
                            currentlySelectedItem = 0;
                            break;
                        case 2:
                            // Example with three matches: at index 0, Previous wraps around to
                            // index 2.
                            if (currentlySelectedItem - 1 >= 0)
                            {
                                currentlySelectedItem--;
                            }
                            else
                            {
                                currentlySelectedItem = EntityMatchList.Count - 1;
                            }
                            break;
                        case 3:
                            // Example with three matches: at index 2, Next wraps around to index
                            // 0.
                            if (currentlySelectedItem + 1 <= EntityMatchList.Count - 1)
                            {
                                currentlySelectedItem++;
                            }
                            else
                            {
                                currentlySelectedItem = 0;
                            }
                            break;
                        case 4:
                            currentlySelectedItem = EntityMatchList.Count - 1;
                            break;
                        // Any other code leaves the index where it is.
                        default:
                            break;
                    }
                }
                // Focus goes to the tree first so the selected match is shown highlighted even
                // when the tree hides its selection while unfocused.
                TreeViewToSearch.Focus();
                TreeViewToSearch.SelectedNode = ((TreeNode)EntityMatchList[currentlySelectedItem]);
                return true;
            }
            // No child node matched; a root that searchTreeView selected stays selected, but false
            // is still returned.
            return false;
        }

        /// <summary>
        /// Only nodes below the root level are added to EntityMatchList, in depth-first pre-order.
        /// A root whose text matches is selected, not listed.
        /// </summary>
        private void searchTreeView(TreeView TreeViewIn, string TextToSearch)
        {
            foreach (TreeNode node in TreeViewIn.Nodes)
            {
                // Both sides are upper-cased so matching ignores case; for example, "net" matches
                // a node whose text is "Network".
                if (node.Text.ToUpper().Contains(TextToSearch.ToUpper()))
                {
                    // If several roots match, the last one stays selected; when child matches
                    // exist, performSearch later replaces this selection with the first of them.
                    TreeViewIn.SelectedNode = node;
                }

                searchNodes(node, ref TreeViewIn, TextToSearch);
            }
        }

        /// <summary>
        /// Recurses through every level, visiting each node before its children, so matches are
        /// listed in the order the tree shows them when fully expanded.
        /// </summary>
        private void searchNodes(TreeNode NodeIn, ref TreeView TreeViewIn, string TextToSearch)
        {
            foreach (TreeNode node in NodeIn.Nodes)
            {
                if (node.Text.ToUpper().Contains(TextToSearch.ToUpper()))
                {
                    EntityMatchList.Add(node);
                }

                searchNodes(node, ref TreeViewIn, TextToSearch);
            }
        }
    }
}
