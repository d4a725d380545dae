namespace RenraRen
{
    /// <summary>
    /// Asks for another material name. newname holds the proposed name before ShowDialog and the
    /// chosen one after it.
    /// </summary>
    public class rename : TextRequest
    {
        public rename()
            : base(strings.RENAMEMAT, strings.MATEXIST, true)
        {
        }

        public string newname
        {
            get { return GetText(); }
            set { Controls["textIN"].Text = value; }
        }
    }
}
