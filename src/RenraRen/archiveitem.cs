using System.Windows.Forms;

namespace RenraRen
{
    /// <summary>
    /// Pairs an archive file path with the handle the native helper returned for it. Both values
    /// can be replaced after construction.
    /// </summary>
    public class archiveitem
    {
        string p;
        int h;

        public archiveitem(string path, int handle)
        {
            p = path;
            h = handle;
        }

        public string Path
        {
            get { return p; }
            set { p = value;}
        }

        public int Handle
        {
            get { return h; }
            set { h = value; }
        }
    }
}
