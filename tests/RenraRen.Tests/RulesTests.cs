/*
 * Unit tests of rules that work without the main window: name validation, splitting of material
 * paths, reading the archive list, stepping through search matches and the keys of the text
 * request dialog. Protected members are reached by reflection on Control, and the archive test
 * runs in its own temporary working directory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RenraRen.Tests
{
    public class RulesTests
    {
        [Fact]
        public void MaterialNamesMustBeAlphanumericAndNotReserved()
        {
            // A space is allowed in a name, and a slash is not.
            Assert.True(Validations.isAlphanumeric("Oak 2"));
            Assert.False(Validations.isAlphanumeric("Oak/2"));
            Assert.True(Validations.validateMaterialName("Walnut"));

            // Each refused name shows a message, so one OK is queued for each. "No Material" is
            // refused as reserved, and "a.b" for its dot.
            Dialogs.Answer(Dialogs.Result(DialogResult.OK), Dialogs.Result(DialogResult.OK));
            Assert.False(Validations.validateMaterialName("No Material"));
            Assert.False(Validations.validateMaterialName("a.b"));
        }

        [Fact]
        public void MaterialPathsSplitIntoArchiveFolderAndName()
        {
            // A path is "//", then the archive file, then folders and the name joined by "/". The
            // file part drops the leading "//", while the folder path keeps it and the trailing
            // "/". SetName swaps only the last part, and a material directly in the archive has no
            // folder name.
            materialitem inFolder = new materialitem(1, "//Archives\\lib.lwa/Wood/Oak", "");
            Assert.Equal("Archives\\lib.lwa", inFolder.GetFile());
            Assert.Equal("//Archives\\lib.lwa/Wood/", inFolder.GetFolderPath());
            Assert.Equal("Wood", inFolder.GetFolderName());
            Assert.Equal("Oak", inFolder.GetName());

            inFolder.SetName("Ash");
            Assert.Equal("//Archives\\lib.lwa/Wood/Ash", inFolder.Path);

            Assert.Null(new materialitem(1, "//Archives\\lib.lwa/Oak", "").GetFolderName());
        }

        [Fact]
        public void ArchiveListIsReadFromTheArchiveFolder()
        {
            string previous = Directory.GetCurrentDirectory();
            // Globals.LWA is a relative path, so the list is read from the working directory. The
            // test moves that directory to a temporary folder, and the finally block restores it
            // and deletes the folder.
            string content = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(content, Globals.LWA));
            Directory.SetCurrentDirectory(content);
            try
            {
                ArrayList archives = new ArrayList();
                // A missing list gives false, a valid one gives true and fills the list in file
                // order, and a truncated one gives false.
                Assert.False(addremovearchives.LoadXML(archives));

                string list = Path.Combine(Globals.LWA, "archives.xml");
                File.WriteAllText(list, "<archives><archive file=\"lib.lwa\" /><archive file=\"metal.lwa\" /></archives>");
                Assert.True(addremovearchives.LoadXML(archives));
                Assert.Equal(new[] { "lib.lwa", "metal.lwa" }, new[] { ((archivefile)archives[0]).Path, ((archivefile)archives[1]).Path });

                File.WriteAllText(list, "<archives><archive file=");
                Assert.False(addremovearchives.LoadXML(new ArrayList()));
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
                Directory.Delete(content, true);
            }
        }

        static void Click(toolStripSearch search, string button)
        {
            Control b = search.Control.Controls[button];
            // OnClick is looked up on Control itself, so the protected method is found whatever
            // the button's own type.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void SearchStepsThroughTheMatchesBelowTheRoots()
        {
            TreeView tree = new TreeView();
            // The root also contains "oak" but is never selected, and matching ignores case, so
            // the matches are Oak and Dark oak.
            TreeNode root = tree.Nodes.Add("oak archive");
            TreeNode folder = root.Nodes.Add("Wood");
            TreeNode oak = folder.Nodes.Add("Oak");
            folder.Nodes.Add("Ash");
            TreeNode darkOak = folder.Nodes.Add("Dark oak");
            toolStripSearch search = new toolStripSearch();
            search.setTreeView(ref tree);
            search.Control.Controls[2].Text = "OAK";

            // The first Last selects Oak and the second Dark oak. Next from the last match wraps
            // to Oak, and Previous from the first wraps back to Dark oak.
            Click(search, "btnLast");
            Assert.Same(oak, tree.SelectedNode);
            Click(search, "btnLast");
            Assert.Same(darkOak, tree.SelectedNode);
            Click(search, "btnNext");
            Assert.Same(oak, tree.SelectedNode);
            Click(search, "btnPrevious");
            Assert.Same(darkOak, tree.SelectedNode);
            Click(search, "btnFirst");
            Assert.Same(oak, tree.SelectedNode);

            // With no match, the selection stays where it was.
            search.Control.Controls[2].Text = "birch";
            Click(search, "btnNext");
            Assert.Same(oak, tree.SelectedNode);
        }

        static void Key(TextRequest request, char key)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(request, new object[] { new KeyPressEventArgs(key) });
        }

        [Fact]
        public void TextRequestAcceptsOnlyText()
        {
            TextRequest request = new TextRequest(strings.NEWFOLDER, strings.FOLDERNAME, true);
            // Enter with an empty box leaves the dialog open, a name with "/" fails validation, a
            // valid name with Enter gives OK and is returned by GetText, and Escape gives Cancel.
            Key(request, '\r');
            Assert.Equal(DialogResult.None, request.DialogResult);

            Control text = request.Controls["textIN"];
            text.Text = "Metal/2";
            CancelEventArgs validating = new CancelEventArgs();
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { validating });
            Assert.True(validating.Cancel);

            text.Text = "Metal";
            Key(request, '\r');
            Assert.Equal(DialogResult.OK, request.DialogResult);
            Assert.Equal("Metal", request.GetText());

            Key(request, (char)Keys.Escape);
            Assert.Equal(DialogResult.Cancel, request.DialogResult);
        }
    }
}
