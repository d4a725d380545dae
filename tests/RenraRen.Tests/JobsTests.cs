/*
 * End-to-end tests that drive the material library window through its private handlers, one user
 * job per test. Each test opens a fresh Program, which copies the content stub into a temporary
 * working directory, starts the native helper and shows Form1. Disposing the Program closes the
 * window, stops the helper and deletes the copy, and it fails the test if an answer queued with
 * Dialogs.Answer was never used. Handlers are reached by reflection through Program.Call and
 * Program.Drop, and modal dialogs take the queued answers in order. Results are checked in the
 * trees and thumbnails and also in the material files on disk, found through program.Material.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using mywidgets;
using Xunit;

namespace RenraRen.Tests
{
    /// <summary>
    /// One test a job, run on the main window as the program opens it.
    /// </summary>
    public class JobsTests
    {
        /// <summary>
        /// Types into the search box of the first toolStripSearch on the strip, then clicks one of
        /// its named buttons by raising OnClick directly, so no mouse input is needed.
        /// </summary>
        static void Search(ToolStrip strip, string text, string button)
        {
            toolStripSearch search = strip.Items.OfType<toolStripSearch>().First();
            // The box is found by position as the third child control, the same index the search
            // test in RulesTests writes to.
            search.Control.Controls[2].Text = text;
            Program.Call(search.Control.Controls[button], "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Samples the thumbnail of the single item with this text at pixel (40, 30). Single throws
        /// if the name is missing or listed twice, so each use also checks that the item is listed
        /// exactly once.
        /// </summary>
        static Color ThumbnailColor(Program program, string name)
        {
            ListViewItem item = program.Thumbnails.Items.Cast<ListViewItem>().Single(i => i.Text == name);
            return ((Bitmap)program.Thumbnails.LargeImageList.Images[item.ImageIndex]).GetPixel(40, 30);
        }

        [Fact]
        public void StartShowsLibraryAndSessionAndClosesEveryHandle()
        {
            using (Program program = new Program())
            {
                // The library shows the archive's four folders, and the model tree lists its two
                // built-in entries before the model's own Body.
                TreeNode lib = Program.Node(program.LibraryTree, "lib");
                Assert.Equal(new[] { "Glass", "Metals", "Plastics", "Textures" }, Program.Texts(lib.Nodes));
                Assert.Equal(new[] { "default", "no material", "Body" }, Program.Texts(program.SessionTree.Nodes[0].Nodes));

                // The archive handle is taken while the window is open. After Close, LAFindFolder
                // on it must fail, which shows that closing the window released the archive.
                int handle = ((archiveitem)lib.Tag).Handle;
                program.Window.Close();
                Assert.False(LWHelper.LAFindFolder(handle, "Metals"));
            }
        }

        [Fact]
        public void LibrarySkipsAnArchiveThatFailsAndExpandsAndCollapses()
        {
            using (Program program = new Program())
            {
                // The list names a missing archive before lib.lwa, so LoadArchives must report the
                // first, keep going and still load the second.
                File.WriteAllText(Path.Combine(Globals.LWA, "archives.xml"), "<archives><archive file=\"gone.lwa\" /><archive file=\"lib.lwa\" /></archives>");
                bool reported = false;
                // The error dialog is answered with OK and only records that it appeared. If it
                // never opens, reported stays false, and the Dispose check on unused answers fails
                // too.
                Dialogs.Answer(f => { reported = true; f.DialogResult = DialogResult.OK; });
                program.Library.LoadArchives();
                Assert.True(reported);
                Assert.Equal(new[] { "lib" }, Program.Texts(program.LibraryTree.Nodes));

                TreeNode lib = program.LibraryTree.Nodes[0];
                // Collapse runs first, so the expanded Metals node can only come from Expand All.
                // The selection must stay on lib through both.
                Program.Call(program.Library, "btnCollapseAll_Click");
                Assert.False(lib.IsExpanded);
                Program.Call(program.Library, "btnExpandAll_Click");
                Assert.True(Program.Node(program.LibraryTree, "lib", "Metals").IsExpanded);
                Assert.Same(lib, program.LibraryTree.SelectedNode);
            }
        }

        [Fact]
        public void SearchFindsInTheLibraryAndInTheVisibleSessionTree()
        {
            using (Program program = new Program())
            {
                // Last is clicked twice because, as RulesTests shows, the first Last on a fresh
                // search lands on the first match and the second on the last match, which here is
                // Red Plastic.
                Search(Program.Field<ToolStrip>(program.Library, "toolStripTree"), "plastic", "btnLast");
                Search(Program.Field<ToolStrip>(program.Library, "toolStripTree"), "plastic", "btnLast");
                Assert.Same(Program.Node(program.LibraryTree, "lib", "Plastics", "Red Plastic"), program.LibraryTree.SelectedNode);

                // The session panel keeps a single strip for all its trees. After ChangeMode, that
                // same strip must search the color tree, which is now the visible one.
                ToolStrip sessionStrip = Program.Field<ToolStrip>(program.Session, "toolStripTree");
                Search(sessionStrip, "body", "btnFirst");
                Assert.Equal("Body", program.SessionTree.SelectedNode.Text);
                program.Session.ChangeMode(mode.Color);
                Search(sessionStrip, "red", "btnNext");
                Assert.Equal("Red Plastic", program.SessionTree.SelectedNode.Text);
            }
        }

        [Fact]
        public void ThumbnailsFollowTheTreeAndLeadIt()
        {
            using (Program program = new Program())
            {
                TreeView tree = program.LibraryTree;
                // Selecting a folder lists its materials as thumbnails, Steel then Brass, and
                // Brass's image is checked by one sampled pixel.
                tree.SelectedNode = Program.Node(tree, "lib", "Metals");
                Assert.Equal(new[] { "Steel", "Brass" }, program.Thumbnails.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(Color.FromArgb(199, 153, 51), ThumbnailColor(program, "Brass"));

                // Tree to list: selecting a material node selects its thumbnail.
                tree.SelectedNode = Program.Node(tree, "lib", "Metals", "Steel");
                Assert.Equal("Steel", program.Thumbnails.SelectedItems[0].Text);

                // List to tree: selecting item 1, Brass, selects the Brass node.
                program.Thumbnails.Items[1].Selected = true;
                Assert.Same(Program.Node(tree, "lib", "Metals", "Brass"), tree.SelectedNode);

                // An archive selected keeps the folder listed, and its items still lead the tree.
                tree.SelectedNode = Program.Node(tree, "lib");
                program.Thumbnails.Items[0].Selected = true;
                Assert.Same(Program.Node(tree, "lib", "Metals", "Steel"), tree.SelectedNode);
            }
        }

        [Fact]
        public void NewFolderAsksAgainForATakenName()
        {
            using (Program program = new Program())
            {
                // The three answers are used in order. Metals is typed first and is already taken,
                // OK closes the message that follows, and then Stone is typed.
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib");
                Dialogs.Answer(Dialogs.Type("Metals"), Dialogs.Result(DialogResult.OK), Dialogs.Type("Stone"));
                Program.Call(program.Library, "newFolderMenuItem_Click");

                // The new folder exists on disk, and its node is listed first under lib.
                Assert.True(Directory.Exists(program.Material("lib.lwa/Stone")));
                Assert.Equal("Stone", program.LibraryTree.Nodes[0].Nodes[0].Text);

                // Cancel takes the focus, and closes, while the name is not alphanumeric.
                bool cancelFocused = false;
                // Focus on Cancel is tried while the box holding "a-b" has the focus, and its
                // return value is what the assertion checks.
                Dialogs.Answer(f =>
                {
                    f.Controls["textIN"].Text = "a-b";
                    f.Controls["textIN"].Focus();
                    cancelFocused = f.Controls["btnCancel"].Focus();
                    f.DialogResult = DialogResult.Cancel;
                });
                Program.Call(program.Library, "newFolderMenuItem_Click");
                Assert.True(cancelFocused);
            }
        }

        [Fact]
        public void NewMaterialIsMadeFromTheChosenTemplate()
        {
            using (Program program = new Program())
            {
                // Plastics is selected so the new material is created inside it.
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib", "Plastics");
                Dialogs.Answer(f =>
                {
                    // The dialog opens with strings.NEWMAT as the name. Template 1 is picked and
                    // the name is replaced with Gold before Save.
                    Assert.Equal(strings.NEWMAT, f.Controls["tbName"].Text);
                    ((ComboBox)f.Controls["cbMaterials"]).SelectedIndex = 1;
                    f.Controls["tbName"].Text = "Gold";
                    Program.Call(f, "btnSave_Click");
                });
                Program.Call(program.Library, "newmaterial_Click");

                // The template's content reaches the new file and is checked by its name
                // attribute. The new node is then selected and listed among the thumbnails.
                Assert.Contains("name=\"Metal\"", File.ReadAllText(program.Material("lib.lwa/Plastics/Gold")));
                Assert.Equal("Gold", program.LibraryTree.SelectedNode.Text);
                Assert.Contains("Gold", program.Thumbnails.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void SimpleEditSavesTheChangedControlsAndRefreshesTheThumbnail()
        {
            using (Program program = new Program())
            {
                // Brass is edited in the simple editor, whose controls are found in pnlControls by
                // type, and each Single requires exactly one such control.
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib", "Metals", "Brass");
                Dialogs.Answer(f =>
                {
                    Control controls = f.Controls["pnlControls"];
                    mycolorpicker color = controls.Controls.OfType<mycolorpicker>().Single();
                    ((NumericUpDown)color.Controls["nudR"]).Value = 0;
                    color.RefreshRender();
                    Assert.False(color.HasChanged(false));
                    ((NumericUpDown)controls.Controls.OfType<myxyz>().Single().Y.Controls["nud"]).Value = 0.5m;
                    Assert.Equal(1.5m, controls.Controls.OfType<myinfiniteslider>().Single().Value);
                    Program.Call(f, "btnSave_Click");
                });
                Program.Call(program.Library, "editsimple_Click");

                string[] saved = File.ReadAllLines(program.Material("lib.lwa/Metals/Brass"));
                Assert.Equal("1 rgb 0 0.6 0.2", saved[0]);
                Assert.Equal("6 xyzvector 1 0.5 0", saved[2]);
                Assert.Equal(Color.FromArgb(0, 153, 51), ThumbnailColor(program, "Brass"));
            }
        }

        [Fact]
        public void FullEditSavesFromTheLibraryAndIsReadOnlyFromTheSession()
        {
            using (Program program = new Program())
            {
                // Save's Enabled state is read while the dialog is open and checked after the
                // handler returns.
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib", "Metals", "Steel");
                bool saveAllowed = false;
                Dialogs.Answer(f =>
                {
                    saveAllowed = f.Controls["btnSave"].Enabled;
                    Assert.Equal("Steel", f.Controls["txtName"].Text);
                    Program.Call(f, "btnSave_Click");
                });
                Program.Call(program.Library, "editToolStripMenuItem_Click");
                Assert.True(saveAllowed);

                // The same editor opened on a session model material must have Save disabled, so
                // it is closed with Cancel.
                program.SessionTree.SelectedNode = Program.Node(program.SessionTree, strings.MODELMAT, "Body");
                Dialogs.Answer(f =>
                {
                    saveAllowed = f.Controls["btnSave"].Enabled;
                    f.DialogResult = DialogResult.Cancel;
                });
                Program.Call(program.Session, "optEditModel_Click");
                Assert.False(saveAllowed);
            }
        }

        [Fact]
        public void DuplicateAsksForAFreeName()
        {
            using (Program program = new Program())
            {
                // Steel is taken, so OK closes the message and Bronze is asked for next. Bronze
                // must hold the same text as Brass, and Metals then lists Brass, Bronze, Steel.
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib", "Metals", "Brass");
                Dialogs.Answer(Dialogs.Type("Steel"), Dialogs.Result(DialogResult.OK), Dialogs.Type("Bronze"));
                Program.Call(program.Library, "duplicateToolStripMenuItem_Click");

                Assert.Equal(File.ReadAllText(program.Material("lib.lwa/Metals/Brass")), File.ReadAllText(program.Material("lib.lwa/Metals/Bronze")));
                Assert.Equal(new[] { "Brass", "Bronze", "Steel" }, Program.Texts(Program.Node(program.LibraryTree, "lib", "Metals").Nodes));
            }
        }

        [Fact]
        public void DeleteAsksFirst()
        {
            using (Program program = new Program())
            {
                // No keeps both the file and the node. Yes removes the file and the node, leaving
                // Brass.
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib", "Metals", "Steel");
                Dialogs.Answer(Dialogs.Result(DialogResult.No));
                Program.Call(program.Library, "deleteToolStripMenuItem_Click");
                Assert.True(File.Exists(program.Material("lib.lwa/Metals/Steel")));

                Dialogs.Answer(Dialogs.Result(DialogResult.Yes));
                Program.Call(program.Library, "deleteToolStripMenuItem_Click");
                Assert.False(File.Exists(program.Material("lib.lwa/Metals/Steel")));
                Assert.Equal(new[] { "Brass" }, Program.Texts(Program.Node(program.LibraryTree, "lib", "Metals").Nodes));
            }
        }

        [Fact]
        public void ThumbnailMenuDuplicatesAndDeletes()
        {
            using (Program program = new Program())
            {
                // Duplicate runs from the thumbnail panel's own menu with Steel selected in the
                // tree and asks once for a name. Tin is free, so no message follows, and Tin
                // becomes the first thumbnail.
                PanelThumbnails thumbnails = program.Window.Controls.OfType<PanelThumbnails>().First();
                program.LibraryTree.SelectedNode = Program.Node(program.LibraryTree, "lib", "Metals", "Steel");
                Dialogs.Answer(Dialogs.Type("Tin"));
                Program.Call(thumbnails, "duplicateToolStripMenuItem_Click");
                Assert.True(File.Exists(program.Material("lib.lwa/Metals/Tin")));
                Assert.Equal("Tin", program.Thumbnails.Items[0].Text);

                // Tin is then selected in the list and deleted with Yes, leaving the folder as it
                // was.
                program.Thumbnails.Items[0].Selected = true;
                Dialogs.Answer(Dialogs.Result(DialogResult.Yes));
                Program.Call(thumbnails, "deleteToolStripMenuItem_Click");
                Assert.False(File.Exists(program.Material("lib.lwa/Metals/Tin")));
                Assert.Equal(new[] { "Brass", "Steel" }, Program.Texts(Program.Node(program.LibraryTree, "lib", "Metals").Nodes));
            }
        }

        [Fact]
        public void LibraryDropCopiesWithCtrlAndMovesWithout()
        {
            using (Program program = new Program())
            {
                // Steel is copied onto Plastics three times. The first drop needs no dialog, the
                // second finds the name taken and gets Iron, and the third is answered by ticking
                // cbReplace.
                TreeView tree = program.LibraryTree;
                TreeNode steel = Program.Node(tree, "lib", "Metals", "Steel");
                TreeNode plastics = Program.Node(tree, "lib", "Plastics");
                tree.SelectedNode = plastics;
                Program.Drop(tree, "lwatree_DragDrop", steel, plastics, DragDropEffects.Copy);
                Assert.True(File.Exists(program.Material("lib.lwa/Plastics/Steel")));

                Dialogs.Answer(Dialogs.Type("Iron"));
                Program.Drop(tree, "lwatree_DragDrop", steel, plastics, DragDropEffects.Copy);
                Assert.True(File.Exists(program.Material("lib.lwa/Plastics/Iron")));

                // The source Steel is rewritten before the third drop, so the Plastics copy
                // carrying the new text shows it was replaced.
                File.WriteAllText(program.Material("lib.lwa/Metals/Steel"), "1 rgb 1 1 1\ntemplate\n");
                Dialogs.Answer(f =>
                {
                    ((CheckBox)f.Controls["cbReplace"]).Checked = true;
                    f.DialogResult = DialogResult.OK;
                });
                Program.Drop(tree, "lwatree_DragDrop", steel, plastics, DragDropEffects.Copy);
                Assert.Equal("1 rgb 1 1 1\ntemplate\n", File.ReadAllText(program.Material("lib.lwa/Plastics/Steel")));
                // After the replace, Plastics holds a single Steel node, and the copies sit ahead
                // of the two plastics.
                Assert.Equal(new[] { "Steel", "Iron", "Blue Plastic", "Red Plastic" }, Program.Texts(plastics.Nodes));

                TreeNode glass = Program.Node(tree, "lib", "Glass");
                tree.SelectedNode = glass;
                // A Move drop takes Oak out of Textures, both in the tree and on disk.
                Program.Drop(tree, "lwatree_DragDrop", Program.Node(tree, "lib", "Textures", "Oak"), glass, DragDropEffects.Move);
                Assert.Equal(new[] { "Oak" }, Program.Texts(glass.Nodes));
                Assert.Empty(Program.Node(tree, "lib", "Textures").Nodes);
                Assert.True(File.Exists(program.Material("lib.lwa/Glass/Oak")));
                Assert.False(File.Exists(program.Material("lib.lwa/Textures/Oak")));

                // The moved material, never listed in the thumbnails, is edited there.
                tree.SelectedNode = Program.Node(tree, "lib", "Glass", "Oak");
                // No assertion follows. The test only needs the edit and Save to run without
                // throwing for the moved material.
                Dialogs.Answer(f => Program.Call(f, "btnSave_Click"));
                Program.Call(program.Library, "editToolStripMenuItem_Click");
            }
        }

        [Fact]
        public void ModelSessionTakesDropsDuplicatesAndDeletesButNotTheBuiltIns()
        {
            using (Program program = new Program())
            {
                TreeView session = program.SessionTree;
                TreeNode root = session.Nodes[0];
                TreeNode brass = Program.Node(program.LibraryTree, "lib", "Metals", "Brass");
                // Brass is dropped on the model root twice, and the second drop meets the taken
                // name and gets Brass 2. New entries go after the two built-ins and before Body,
                // newest first.
                Program.Drop(session, "modeltree_DragDrop", brass, root, DragDropEffects.Copy);
                Dialogs.Answer(Dialogs.Type("Brass 2"));
                Program.Drop(session, "modeltree_DragDrop", brass, root, DragDropEffects.Copy);
                Assert.Equal(new[] { "default", "no material", "Brass 2", "Brass", "Body" }, Program.Texts(root.Nodes));
                Assert.True(File.Exists(program.Material("session.lwa/Model materials/Brass 2")));

                // Dropping Steel on the existing Body and answering Yes overwrites Body's file
                // with Steel's text.
                Dialogs.Answer(Dialogs.Result(DialogResult.Yes));
                Program.Drop(session, "modeltree_DragDrop", Program.Node(program.LibraryTree, "lib", "Metals", "Steel"), Program.Node(session, strings.MODELMAT, "Body"), DragDropEffects.Copy);
                Assert.Equal(File.ReadAllText(program.Material("lib.lwa/Metals/Steel")), File.ReadAllText(program.Material("session.lwa/Model materials/Body")));

                // Duplicating Body asks for a name, and Hood is free.
                session.SelectedNode = Program.Node(session, strings.MODELMAT, "Body");
                Dialogs.Answer(Dialogs.Type("Hood"));
                Program.Call(program.Session, "optDuplicateModel_Click");
                Assert.True(File.Exists(program.Material("session.lwa/Model materials/Hood")));

                // The right-click menu is raised on each node through MouseUp at a point inside
                // its bounds, then closed. Delete must be disabled on the built-in no material and
                // enabled on Hood.
                ContextMenuStrip menu = Program.Field<ContextMenuStrip>(program.Session, "m_ctxModel");
                foreach (string name in new[] { "no material", "Hood" })
                {
                    Rectangle at = Program.Node(session, strings.MODELMAT, name).Bounds;
                    Program.Call(program.Session, "modeltree_MouseUp", session, new MouseEventArgs(MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0));
                    menu.Close();
                    Assert.Equal(name == "Hood", menu.Items["delete"].Enabled);
                }
                // The last right-click was on Hood, and the delete answered with Yes removes
                // Hood's file.
                Dialogs.Answer(Dialogs.Result(DialogResult.Yes));
                Program.Call(program.Session, "optDeleteModel_Click");
                Assert.False(File.Exists(program.Material("session.lwa/Model materials/Hood")));
            }
        }

        [Fact]
        public void ColorAndLayerSlotsTakeOneMaterialEach()
        {
            using (Program program = new Program())
            {
                program.Session.ChangeMode(mode.Layer);
                program.Session.ChangeMode(mode.Color);
                TreeView colors = program.SessionTree;
                // Style 1 has 255 slots, and the first is drawn with image 0 and holds Red
                // Plastic.
                TreeNode style = Program.Node(colors, strings.COLORMAT, "Style 1");
                Assert.Equal(255, style.Nodes.Count);
                Assert.Equal(0, style.Nodes[0].ImageIndex);
                Assert.Equal(new[] { "Red Plastic" }, Program.Texts(style.Nodes[0].Nodes));

                // Steel dropped on the material in slot 0 replaces it after Yes. The slot then
                // lists only Steel, and Red Plastic's file under folder 1 is gone.
                Dialogs.Answer(Dialogs.Result(DialogResult.Yes));
                Program.Drop(colors, "colortree_DragDrop", Program.Node(program.LibraryTree, "lib", "Metals", "Steel"), style.Nodes[0].Nodes[0], DragDropEffects.Copy);
                Assert.Equal(new[] { "Steel" }, Program.Texts(style.Nodes[0].Nodes));
                Assert.False(File.Exists(program.Material("session.lwa/Color materials/Style 1/1/Red Plastic")));

                // Deleting the selected slot material with Yes leaves the slot empty.
                colors.SelectedNode = style.Nodes[0].Nodes[0];
                Dialogs.Answer(Dialogs.Result(DialogResult.Yes));
                Program.Call(program.Session, "optDeleteColor_Click");
                Assert.Empty(style.Nodes[0].Nodes);

                ((RadioButton)Program.Field<mystyleselector>(program.Session, "styleSelector").Controls["rBStyle2"]).Checked = true;
                // Ticking Style 2 in the style selector makes the color tree show Style 2.
                Assert.Equal("Style 2", colors.Nodes[0].Nodes[0].Text);

                // The layer tree shows Style 2 as well, and Brass dropped on its slot 7 is written
                // under Style 2/7.
                program.Session.ChangeMode(mode.Layer);
                TreeView layers = program.SessionTree;
                Program.Drop(layers, "layertree_DragDrop", Program.Node(program.LibraryTree, "lib", "Metals", "Brass"), Program.Node(layers, strings.LAYERMAT, "Style 2", "7"), DragDropEffects.Copy);
                Assert.True(File.Exists(program.Material("session.lwa/Layer materials/Style 2/7/Brass")));
            }
        }

        [Fact]
        public void ModeButtonsSwitchTheSessionTree()
        {
            using (Program program = new Program())
            {
                // Each mode button shows the tree of its mode, checked by the root's text, and the
                // last click leaves Model checked.
                program.ModeButton("Layer").PerformClick();
                Assert.Equal(strings.LAYERMAT, program.SessionTree.Nodes[0].Text);
                program.ModeButton("Color").PerformClick();
                Assert.Equal(strings.COLORMAT, program.SessionTree.Nodes[0].Text);
                program.ModeButton("Model").PerformClick();
                Assert.Equal(strings.MODELMAT, program.SessionTree.Nodes[0].Text);
                Assert.True(program.ModeButton("Model").Checked);
            }
        }

        [Fact]
        public void HostMessageShowsItsSessionArchive()
        {
            // A unique name keeps runs apart, because the pipe and both events are named
            // system-wide objects.
            string name = "renraren" + Guid.NewGuid().ToString("N");
            using (NamedPipeServerStream pipe = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            using (EventWaitHandle message = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Main"))
            using (EventWaitHandle written = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Child"))
            {
                // The server starts waiting before Program is created. EndWaitForConnection then
                // blocks until the window has connected as the client with this name.
                IAsyncResult connecting = pipe.BeginWaitForConnection(null, null);
                using (Program program = new Program(true, name))
                {
                    pipe.EndWaitForConnection(connecting);
                    // The session archive path is written as ASCII bytes, and the Main event is
                    // set after the write.
                    byte[] text = Encoding.ASCII.GetBytes("Archives\\car.lwa");
                    pipe.Write(text, 0, text.Length);
                    message.Set();
                    // Pumping runs the window's messages so it can handle the message. There are
                    // at most 50 pumps of ten 10 ms sleeps each, roughly 5 seconds, and the
                    // assertions run either way.
                    for (int i = 0; i < 50 && program.Session.SessionName != "Archives\\car.lwa"; i++)
                        Program.Pump();
                    // The session tree then shows car.lwa's model materials after the built-ins,
                    // and the model menu has 3 items.
                    Assert.Equal(new[] { "default", "no material", "Chrome", "Paint" }, Program.Texts(program.SessionTree.Nodes[0].Nodes));
                    Assert.Equal(3, Program.Field<ContextMenuStrip>(program.Session, "m_ctxModel").Items.Count);
                }
            }
        }
    }
}
