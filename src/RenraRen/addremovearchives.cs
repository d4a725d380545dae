using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace RenraRen
{
    /// <summary>
    /// The archive list, archives.xml in the LWA folder:
    /// &lt;archives&gt;&lt;archive file="lib.lwa" /&gt;&lt;/archives&gt;.
    /// </summary>
    static class addremovearchives
    {
        /// <summary>
        /// Adds one archivefile per listed archive. Returns false when the list can't be read.
        /// </summary>
        public static bool LoadXML(ArrayList archives)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(Path.Combine(Globals.LWA, "archives.xml"));
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is UnauthorizedAccessException)
            {
                return false;
            }

            foreach (XmlElement archive in doc.SelectNodes("/archives/archive"))
                archives.Add(new archivefile(archive.GetAttribute("file")));
            return true;
        }
    }
}
