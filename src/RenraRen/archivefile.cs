/*
 * Holds one file path, fixed at construction, and converts to text as only its file name, with the
 * directory dropped.
 */
namespace RenraRen
{
    public class archivefile
    {
        string m_path;

        public archivefile(string path)
        {
            m_path = path;
        }

        override public string ToString()
        {
            return System.IO.Path.GetFileName(m_path);
        }

        public string Path
        {
            get { return m_path; }
        }
    }
}
