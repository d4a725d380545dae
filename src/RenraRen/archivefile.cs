namespace RenraRen
{
    /// <summary>
    /// Wraps one archive path. ToString returns only the file name, so list controls show "lib.arc"
    /// instead of the full path.
    /// </summary>
    public class archivefile
    {
        string p;

        public archivefile(string path)
        {
            p = path;
        }

        override public string ToString()
        {
            return System.IO.Path.GetFileName(p);
        }

        public string Path
        {
            get { return p; }
        }
    }
}
