/*
 * Manages per-update file downloads into the downloads directory, keeping a static registry of
 * active downloads and a static map of error text, both keyed by item id. AddDownloader checks the
 * id and link, registers a Downloader and usually starts it. Start either reports the file as
 * already present or writes an .rsinfo XML record and fetches the link asynchronously into a .dld
 * temporary file. The WebClient completion handler renames the .dld to the final name on success,
 * or records the error and deletes it, then raises DownloadComplete and drops the instance from
 * the registry. Every path is the downloads directory joined with the id and a suffix, so the id
 * must be a plain file name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;

namespace talnenor
{
    public class Downloader
    {
        /// <summary>
        /// Percent complete, 0 to 100; Start sets it to 100 with no transfer when the final file
        /// already exists.
        /// </summary>
        public int progress;
        public string extension;
        public string m_type;

        /// <summary>
        /// Active downloads keyed by id; an entry lives from AddDownloader until completion or
        /// CancelDownload removes it.
        /// </summary>
        private static Dictionary<string, Downloader> m_Downloaders = new Dictionary<string, Downloader>();
        /// <summary>
        /// Last error per id: Start stores an exception message, a failed transfer stores the full
        /// exception text, and Start clears the entry on retry.
        /// </summary>
        private static Dictionary<string, string>     m_Errors      = new Dictionary<string, string>();

        public static Dictionary<string, string> Errors
        {
            get { return Downloader.m_Errors; }
            set { Downloader.m_Errors = value; }
        }
        public static Dictionary<string, Downloader> ActiveDownloaders
        {
            get { return Downloader.m_Downloaders; } 
        }

        /// <summary>
        /// Final path of a download: the id plus the extension of the URL-decoded link, e.g. id 42
        /// with a link ending in setup%201.exe gives &lt;dir&gt;\42.exe. It matches the LocalFile
        /// property because both decode the link the same way, so CheckFileExists and Start agree.
        /// </summary>
        public static string GetLocalFile(string id, string link)
        {
            try
            {
                return GetDownloadsDirectory() + @"\" + id + Path.GetExtension(HttpUtility.UrlDecode(link));
            }
            catch {
                return GetDownloadsDirectory() + @"\" + id;
            }
        }
        public static string GetRSInfoFile(string id, string link)
        {
            return GetDownloadsDirectory() + @"\" + id + @".rsinfo";
        }
        public static string GetRSInfoFileFromArchive(string id, string link)
        {
            return GetDownloadsDirectory() + @"\archive\" + id + @".rsinfo";
        }
        public static string GetDLDFile(string id, string link)
        {
            return GetDownloadsDirectory() + @"\" + id + @".dld";
        }

        public static bool CheckFileExists(string id, string link)
        {
            return File.Exists(GetLocalFile(id, link));
        }

        private static void RemoveDownloader(string t)
        {
            m_Downloaders.Remove(t);
        }
        private static void RemoveDownloader(Downloader t)
        {
            m_Downloaders.Remove(t.m_id);
        }

        public static Downloader AddDownloader(string id, string link, string name, string type, int itemid)
        {
            return AddDownloader(id, link, name, type, itemid, true);
        }

        public static string GetDownloadsDirectory()
        {
            return RSSettings.Current.DownloadsDirectory;
        }
        
        public static Downloader AddDownloader(string id, string link, string name, string type, int itemid, bool start)
        {
            // If the id is not a plain file name or Utils.IsDownloadFile rejects the link, nothing
            // is registered and the caller gets null.
            if (IsPlainFileName(id) && Utils.IsDownloadFile(link))
            {
                Downloader newDL = new Downloader(id, link, name, type, itemid);

                // Overwrites any entry with the same id without cancelling it, so callers check
                // ActiveDownloaders first when a duplicate matters.
                m_Downloaders[id ] = newDL;

                // DownloadNotNeeded is raised synchronously inside Start, so it reaches only
                // handlers attached before this call; pass false, subscribe, then call Start to
                // observe it.
                if (start)
                    newDL.Start();

                return newDL;
            }

            return null;
        }

        /// <summary>
        /// Rejects empty ids, any invalid file-name character (both path separators among them) and
        /// the names . and .., so the joined path stays a single entry in the downloads directory.
        /// </summary>
        private static bool IsPlainFileName(string id)
        {
            return !String.IsNullOrEmpty(id)
                && id.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && id != "." && id != "..";
        }

        public event DownloadProgressChangedEventHandler DownloadProgress;
        public event AsyncCompletedEventHandler DownloadComplete;
        public event EventHandler DownloadNotNeeded; 
            
        private long numberbytes = 0;
        private long totalsize = 0;

        private string m_id;
        private string m_link;
        private string filename;
        private string m_name;
        private int    m_ItemID;
        private WebClient m_client;

        /// <summary>
        /// The link is decoded once; the decoded form is what gets downloaded, written to the
        /// .rsinfo record and used for the extension.
        /// </summary>
        public Downloader(string id, string link, string name, string type, int ItemID)
        {
            progress = 0;
            m_link = HttpUtility.UrlDecode(link);
            m_type = type;
            m_name = name;
            m_id = id;
            m_ItemID = ItemID;

            filename = id  ;

            // Path.GetExtension can throw on characters it rejects; the file then simply gets no
            // extension.
            try
            {
                extension = Path.GetExtension(m_link);
            }
            catch
            {
                extension = "";
            }

            // Each Downloader owns its own WebClient, so its progress and completion events belong
            // to this download alone.
            m_client = new WebClient();
            m_client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(m_client_DownloadProgressChanged);
            m_client.DownloadFileCompleted += new AsyncCompletedEventHandler(m_client_DownloadFileCompleted);
        }

        public string rsinfofile
        {
            get
            {
                return GetDownloadsDirectory() + @"\" + filename + @".rsinfo";
            }
        }

        public string dldfile
        {
            get
            {
                return GetDownloadsDirectory() + @"\" + filename + @".dld";
            }
        }

        /// <summary>
        /// Start treats the existence of this path as "already downloaded".
        /// </summary>
        public string LocalFile
        {
            get
            {
                return GetDownloadsDirectory() + @"\" + filename + extension;
            }
        }
        
        public void CreateRSInfoFile()
        {
            CreateRSInfoFile(rsinfofile);
        }

        /// <summary>
        /// Writes the record under the archive subfolder first, then removes the top-level copy so
        /// only the archived one remains.
        /// </summary>
        public void CreateRSInfoFileInArchive()
        {
            CreateRSInfoFile(GetDownloadsDirectory() + @"\archive\" + filename + @".rsinfo");
            DeleteNormalRSInfoFile();
        }

        /// <summary>
        /// Same as the archive variant, using the hidden subfolder.
        /// </summary>
        public void CreateRSInfoFileInHidden()
        {
            CreateRSInfoFile(GetDownloadsDirectory() + @"\hidden\" + filename + @".rsinfo");
            DeleteNormalRSInfoFile();
        }

        private void DeleteNormalRSInfoFile()
        {
            if (File.Exists(rsinfofile ))
            {
                try
                {
                    File.Delete(rsinfofile);
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Rewrites the record from scratch: creates the folder if needed, deletes any old file,
        /// then saves one RSInfoFile element with id, name, decoded link, type and item id as
        /// attributes. Every exception is swallowed, so callers are not told when the write fails.
        /// </summary>
        private void CreateRSInfoFile(string filename)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                }

                if (File.Exists(filename))
                {
                    try
                    {
                        File.Delete(filename); 
                    }
                    catch { }
                }

                XmlDocument rsinfo = new XmlDocument();
                rsinfo.LoadXml("<RSInfoFile></RSInfoFile>");

                XmlAttribute id = rsinfo.CreateAttribute("id");
                id.Value = this.m_id;
                rsinfo.DocumentElement.Attributes.Append(id);
                
                XmlAttribute name = rsinfo.CreateAttribute("name");
                name.Value = this.m_name;
                rsinfo.DocumentElement.Attributes.Append(name);
                
                XmlAttribute link = rsinfo.CreateAttribute("link");
                link.Value = this.m_link;
                rsinfo.DocumentElement.Attributes.Append(link);

                XmlAttribute type = rsinfo.CreateAttribute("type");
                type.Value = this.m_type;
                rsinfo.DocumentElement.Attributes.Append(type);

                XmlAttribute itemid = rsinfo.CreateAttribute("itemid");
                itemid.Value = this.m_ItemID.ToString();
                rsinfo.DocumentElement.Attributes.Append(itemid);

                rsinfo.Save(filename);
            }
            catch { }
        }

        public void Start()
        {
            // Clears the error from an earlier attempt so a retry starts without it.
            if (Errors.ContainsKey(m_id)) Errors.Remove(m_id);

            progress = 0;

            // An existing final file ends the call here: progress jumps to 100, DownloadNotNeeded
            // fires with null sender and args, and no record is written.
            if (File.Exists(LocalFile))
            {
                progress = 100;

                if (DownloadNotNeeded != null)
                    DownloadNotNeeded(null, null);
            }
            else
            {
                CreateRSInfoFile();

                // With an empty link the record is written but no transfer starts, so progress
                // stays 0 and no completion event follows.
                if (!String.IsNullOrEmpty(this.m_link))
                {
                    try
                    {
                        // The transfer targets the .dld file, so a partial download never carries
                        // the final name that Start checks for.
                        m_client.DownloadFileAsync(new Uri(m_link), dldfile);
                    }
                    catch (Exception e)
                    {
                        // Only synchronous failures, such as a malformed URI, land here; failures
                        // during the transfer arrive in the completion handler.
                        Errors[m_id] = e.Message;
                    }
                }
            }
        }

        public void CancelDownload()
        {
            CancelDownload(true);
        }

        /// <summary>
        /// The completion handler returns early for cancelled transfers, so the registry entry is
        /// removed here instead; pass false to keep it registered.
        /// </summary>
        public void CancelDownload(bool RemoveDownloader)
        {
            try
            {
                m_client.CancelAsync();
            }
            catch { }

            File.Delete(rsinfofile);

            if (RemoveDownloader)
                Downloader.RemoveDownloader(this);
        }

        /// <summary>
        /// A cancelled transfer exits at once, with no DownloadComplete and no removal from the
        /// registry; success and failure both raise DownloadComplete and then remove this instance.
        /// </summary>
        void m_client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled) return;

            if (e.Error == null)
            {
                try
                {
                    // A failing move is swallowed and leaves the .dld in place.
                    File.Move(dldfile, LocalFile);

                    if (RSSettings.Current.ShouldTray && RSSettings.Current.ShouldDisplayMessages)
                    {
                        Program.ni.ShowBalloonTip(300, "Download complete", "The update for " + m_name + " is ready for installation\r\n\r\nclick here to install it", ToolTipIcon.Info);
                        // Stores the finished file's path on the tray icon; the autoscan balloon
                        // sets this back to null.
                        Program.ni.Tag = LocalFile;
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    // Keeps the full exception text, where Start keeps only the message, and
                    // discards the partial file.
                    Downloader.Errors[m_id] = e.Error.ToString();
                    File.Delete(dldfile);
                }
                catch { }
            }

            if (DownloadComplete != null)
                DownloadComplete(sender, e);

            RemoveDownloader(this);
        }

        /// <summary>
        /// TotalBytesToReceive is -1 when the server sends no length.
        /// </summary>
        void m_client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progress = e.ProgressPercentage;
            numberbytes = e.BytesReceived;
            totalsize = e.TotalBytesToReceive;

            if (DownloadProgress != null)
                DownloadProgress(sender, e);
        }

    }
}
