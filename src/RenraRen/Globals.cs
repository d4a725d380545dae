using System.IO;

namespace RenraRen
{
    /// <summary>
    /// Locations the program works with. LWA and LGA are folders relative to the content
    /// directory, the working directory the program starts in; they hold no '/', because material
    /// paths are split on it.
    /// </summary>
    static class Globals
    {
        /// <summary>
        /// Folder of the archives and of the archive list.
        /// </summary>
        public const string LWA = "Archives";

        /// <summary>
        /// Folder of geometry.lga, the preview geometry.
        /// </summary>
        public const string LGA = "Geometry";

        /// <summary>
        /// The material templates, beside the program.
        /// </summary>
        public static readonly string SIMPLECTRL = Path.Combine(Path.GetDirectoryName(typeof(Globals).Assembly.Location), "simplecontrols.xml");
    }
}
