using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace talnenor
{
    /// <summary>
    /// The .rsinfo files that Downloader writes, one for each download, in the downloads
    /// directory and in its archive folder.
    /// </summary>
    public static class RSInfoFiles
    {
        public static List<XmlDocument> GetItems()
        {
            return Load(Downloader.GetDownloadsDirectory());
        }

        public static List<XmlDocument> GetItemsFromArchive()
        {
            return Load(Downloader.GetDownloadsDirectory() + @"\archive");
        }

        private static List<XmlDocument> Load(string directory)
        {
            List<XmlDocument> items = new List<XmlDocument>();
            if (!Directory.Exists(directory))
                return items;

            foreach (string file in Directory.GetFiles(directory, "*.rsinfo"))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(file);
                }
                catch (XmlException)
                {
                    // A file being written right now is read again on the next refill.
                    continue;
                }
                items.Add(doc);
            }
            return items;
        }

        /// <summary>
        /// Deletes the downloaded and partial files that no .rsinfo file, current or archived,
        /// names by its id.
        /// </summary>
        public static void DeleteOrphans()
        {
            string directory = Downloader.GetDownloadsDirectory();
            if (!Directory.Exists(directory))
                return;

            List<string> ids = new List<string>();
            List<XmlDocument> infos = GetItems();
            infos.AddRange(GetItemsFromArchive());
            foreach (XmlDocument info in infos)
                ids.Add(info.DocumentElement.GetAttribute("id"));

            foreach (string file in Directory.GetFiles(directory))
            {
                if (Path.GetExtension(file) != ".rsinfo" && !ids.Contains(Path.GetFileNameWithoutExtension(file)))
                    File.Delete(file);
            }
        }
    }
}
