/*
 * Pairs a path string with an integer handle; the constructor sets both, and both properties stay
 * writable afterward.
 */
using System.Windows.Forms;

namespace RenraRen
{
    public class archiveitem
    {
        string m_path;
        int m_handle;

        public archiveitem(string path, int handle)
        {
            m_path = path;
            m_handle = handle;
        }

        public string Path
        {
            get { return m_path; }
            set { m_path = value;}
        }

        public int Handle
        {
            get { return m_handle; }
            set { m_handle = value; }
        }
    }
}
