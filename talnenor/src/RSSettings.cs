/*
 * Keeps one settings object per process. Current deserializes settings.xml once and then returns
 * that same instance, which callers change in place and Save writes back whole. The field
 * initializers are the defaults for a fresh instance and, because XmlSerializer constructs the
 * object before filling it, also for any field an older file lacks.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace talnenor
{
    /// <summary>
    /// The user's settings, kept with XmlSerializer in GalnoTra\settings.xml in the user's
    /// application-data folder.
    /// </summary>
    public class RSSettings
    {
        private static RSSettings m_Current;

        public string CurrentLanguage = "";
        public AutoScanBehaviors AutoscanBehavior = AutoScanBehaviors.autodownload;
        public DateTime AutoscanTime = new DateTime(2000, 1, 1, 12, 0, 0);
        public bool ShouldTray = true;
        public bool ShouldDisplayMessages = true;
        public bool ShouldDeleteDownloads = false;
        /// <summary>
        /// Uses the static SettingsFolder, so by default downloads sit inside the settings folder.
        /// </summary>
        public string DownloadsDirectory = Path.Combine(SettingsFolder, "Downloads");
        public string ServiceUrl = "http://203.0.113.10/services/rs/RSService.php";

        private static string SettingsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalnoTra"); }
        }

        private static string SettingsFile
        {
            get { return Path.Combine(SettingsFolder, "settings.xml"); }
        }

        /// <summary>
        /// Loaded from the settings file on first use; the defaults where there is none.
        /// </summary>
        public static RSSettings Current
        {
            get
            {
                if (m_Current == null)
                {
                    // A malformed file makes Deserialize throw; m_Current stays null, so the next
                    // access tries again.
                    if (File.Exists(SettingsFile))
                    {
                        using (FileStream stream = File.OpenRead(SettingsFile))
                            m_Current = (RSSettings)new XmlSerializer(typeof(RSSettings)).Deserialize(stream);
                    }
                    else
                        m_Current = new RSSettings();
                }
                return m_Current;
            }
        }

        public static void Save()
        {
            // Does nothing when the folder exists; needed before File.Create on a first save.
            Directory.CreateDirectory(SettingsFolder);
            // File.Create truncates an existing file; with no file yet, Current supplies the
            // defaults to write.
            using (FileStream stream = File.Create(SettingsFile))
                new XmlSerializer(typeof(RSSettings)).Serialize(stream, Current);
        }
    }
}
