using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RenraRen.Tests
{
    public class JobsTests
    {
        [Fact]
        public void StartShowsLibraryAndSessionAndClosesEveryHandle()
        {
            using (Program program = new Program())
            {
                TreeNode lib = Program.Node(program.LibraryTree, "lib");
                Assert.Equal(new[] { "Glass", "Metals", "Plastics", "Textures" }, Program.Texts(lib.Nodes));
                Assert.Equal(new[] { "default", "no material", "Body" }, Program.Texts(program.SessionTree.Nodes[0].Nodes));

                int handle = ((archiveitem)lib.Tag).Handle;
                program.Window.Close();
                Assert.False(LWHelper.LAFindFolder(handle, "Metals"));
            }
        }
    }
}
