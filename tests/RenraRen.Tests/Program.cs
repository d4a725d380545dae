using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RenraRen.Tests
{
    /// <summary>
    /// A copy of stubs/content, made the working directory, with the native helper started in it
    /// as Program.Main starts it; and the main window opened on it.
    /// </summary>
    class Program : IDisposable
    {
        public readonly string Dir;
        public readonly Form1 Window;
        readonly string previous;

        public Program(bool open = true, string pipe = null)
        {
            Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "content");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Dir + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Dir);
            Assert.True(LWHelper.InitLW(Dir));
            if (!open)
                return;
            // panel2 reads the colour swatches beside the running executable, here the test host.
            if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "COLORS_255")))
                Dialogs.Answer(Dialogs.Result(DialogResult.OK));
            Window = new Form1(pipe);
            Window.Show();
            Pump();
        }

        public void Dispose()
        {
            if (Window != null && !Window.IsDisposed)
                Window.Close();
            LWHelper.UninitLW();
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Dir, true);
            Assert.False(Dialogs.Unanswered(), "a dialog that the test answers did not open");
        }

        /// <summary>
        /// The file of a material, by its path inside the archive folder.
        /// </summary>
        public string Material(string path)
        {
            return Path.Combine(Dir, Globals.LWA, path);
        }

        public panel1 Library
        {
            get { return Window.Controls.OfType<panel1>().First(); }
        }

        public TreeView LibraryTree
        {
            get { return Library.getCurrentTreeView(); }
        }

        public panel2 Session
        {
            get { return Window.Controls.OfType<panel2>().First(); }
        }

        /// <summary>
        /// The session tree that the current mode shows.
        /// </summary>
        public TreeView SessionTree
        {
            get { return Session.Controls.OfType<TreeView>().Single(t => t.Visible); }
        }

        public ListView Thumbnails
        {
            get { return Window.Controls.OfType<PanelThumbnails>().First().Controls.OfType<ListView>().First(); }
        }

        public ToolStripButton ModeButton(string text)
        {
            return Window.Controls.OfType<ToolStrip>().First().Items.OfType<ToolStripButton>().Single(b => b.Text == text);
        }

        /// <summary>
        /// Drops a node on a node of a tree, as the tree raises DragDrop at the end of a drag.
        /// </summary>
        public static void Drop(TreeView tree, string handler, TreeNode dragged, TreeNode target, DragDropEffects effect)
        {
            target.EnsureVisible();
            System.Drawing.Point at = tree.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            DragEventArgs e = new DragEventArgs(new DataObject(dragged), 0, at.X, at.Y, effect, effect);
            Call(tree.Parent, handler, tree, e);
            Pump();
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs a private handler, such as a menu item's Click, as the control runs it.
        /// </summary>
        public static void Call(object target, string handler, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            if (args.Length == 0)
                args = new object[] { null, EventArgs.Empty };
            method.Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// The node reached from the roots through the given texts.
        /// </summary>
        public static TreeNode Node(TreeView tree, params string[] texts)
        {
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string text in texts)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                nodes = node.Nodes;
            }
            return node;
        }

        public static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }
    }
}
