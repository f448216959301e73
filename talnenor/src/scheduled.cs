/*
 * Runs a background polling thread that starts system scans according to the autoscan setting,
 * either hourly or once a day at a set time. When a scan completes, its report goes to the web
 * service, whose XML reply lists hardware and software updates. The handler shows a tray balloon
 * with the count and, unless the mode is notify-only, queues a Downloader for each listed item
 * that has a download link. CheckConnectivity separately checks the service status and exits the
 * application when the service is unreachable or reports trouble.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using RSEngine;
using System.Net.NetworkInformation;
using System.Xml;

namespace talnenor
{
    public class scheduled
    {
        /// <summary>
        /// The most recent scan; the completion handler serializes whatever instance this field
        /// holds when it runs.
        /// </summary>
        static RSEngine.ScanInstance ins = null;

        public static Thread AutoScanThread;
        /// <summary>
        /// Checked once per polling pass, so after setting it the thread can take up to about ten
        /// seconds to stop.
        /// </summary>
        public static bool   AutoScanThreadEnding;

        /// <summary>
        /// Any status other than "ok" (case-insensitive), or any exception, including a null
        /// status, shows a message, calls Application.Exit and returns false.
        /// </summary>
        public static bool CheckConnectivity()
        {
            try
            {
                galnotra.GalnoTraServices rss = new talnenor.galnotra.GalnoTraServices();
                rss.Url = RSSettings.Current.ServiceUrl;

                if (rss.GetServiceStatus().ToLower() != "ok")
                {
                    MessageBox.Show("GalnoTra is currently experiencing technical difficulties.\r\n please try activating the program again in a few minutes", "Can't connect to server",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("GalnoTra cannot connect to the internet.\r\nPlease make sure an internet connection is available and try again.\r\nIf the problem persists, try again in a few minutes, or contact galnotra's support.", "Can't connect to server",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                Application.Exit();
                return false;
            }
            return true;
        }
        public static void RemoveOldFiles()
        {
            if (!RSSettings.Current.ShouldDeleteDownloads) 
            {
            }
        }

        public static void StartAutoscanThread()
        {
            AutoScanThread = new Thread(new ThreadStart(AutoScanThreadFunc));
            // Reset before Start so a stop flag left by an earlier thread cannot end the new one
            // at once.
            AutoScanThreadEnding = false;
            AutoScanThread.Start();
        }

        private static void AutoScanThreadFunc()
        {
            // dt holds the time of the previous pass; each trigger compares it with now to catch
            // the moment a clock field changes.
            DateTime dt = DateTime.Now;
            Thread.Sleep(1000);

            while (!AutoScanThreadEnding)
            {
                switch (RSSettings.Current.AutoscanBehavior)
                {
                    case AutoScanBehaviors.disabled:
                        break;

                    case AutoScanBehaviors.autodownload:
                    // Fires when the hour changed between passes, so at most once per clock hour
                    // and not at startup; e.g. passes at 09:59:55 and 10:00:05 trigger one scan.
                    case AutoScanBehaviors.notifyonly:
                       if (dt.Hour != DateTime.Now.Hour)
                            DoAutoScan();
                        break;

                    case AutoScanBehaviors.scheduleddownload:
                        // Only hour and minute of AutoscanTime count, so this fires once a day;
                        // the minute-change test stops the ~6 passes inside that minute from
                        // repeating it, e.g. 14:29:58 to 14:30:08 scans, 14:30:18 does not.
                        if (dt.Minute != DateTime.Now.Minute && DateTime.Now.Minute == RSSettings.Current.AutoscanTime.Minute && DateTime.Now.Hour == RSSettings.Current.AutoscanTime.Hour)
                            DoAutoScan();
                        break;
                }
                dt = DateTime.Now;
                Thread.Sleep(10 * 1000);
            }
        }

        private static void DoAutoScan()
        {
            ins = Engine.GetStandardInstance();
            // Subscribed before Start so a fast completion is not missed; each scan uses a fresh
            // instance.
            ins.ScanInstanceComplete += new EventHandler(ins_ScanInstanceComplete);
            ins.Start();
        }

        static void ins_ScanInstanceComplete(object sender, EventArgs e)
        {
            // The scan ends on its own thread; balloons and downloads belong on the UI thread.
            if (Program.LastForm != null && Program.LastForm.InvokeRequired)
            {
                Program.LastForm.BeginInvoke(new EventHandler(ins_ScanInstanceComplete), sender, e);
                return;
            }
            string reportxml = ins.SerializeToXML();

            galnotra.GalnoTraServices rss = new talnenor.galnotra.GalnoTraServices();
            rss.Url = RSSettings.Current.ServiceUrl;

            // The service call runs on the UI thread after marshalling and any error it throws
            // escapes this handler.
            string recommendedXml = rss.GetRecommended(reportxml, "internal", "YOUR_PASSWORD");

            // update recs for download screen

            XmlDocument xd = new XmlDocument();
            xd.LoadXml(recommendedXml);

            // Positional lookup: index 1 assumes a node before the root, such as an XML
            // declaration; under the root, child 0 holds hardware items and child 1 software
            // items, each one level down.
            XmlNode hw = xd.ChildNodes[1].ChildNodes[0].ChildNodes[0];
            XmlNode sw = xd.ChildNodes[1].ChildNodes[1].ChildNodes[0];

            // display number of updates
            int count = hw.ChildNodes.Count + sw.ChildNodes.Count;

            // The count includes items without a download link, so it can exceed what gets queued;
            // e.g. 2 hardware and 3 software items announce 5 updates.
            if (count > 0)
            {
                if (RSSettings.Current.ShouldTray && RSSettings.Current.ShouldDisplayMessages )
                {
                    string usrmsg = count.ToString() + " updates are available for your computer\r\n";
                     if (RSSettings.Current.AutoscanBehavior != AutoScanBehaviors.notifyonly)
                          usrmsg += "GalnoTra will download these updates automaticlly";

                     Program.ni.ShowBalloonTip(300, "GalnoTra AutoScan Complete", usrmsg, ToolTipIcon.Info);
                     // Clears the file path a finished download may have left in Tag, so this
                     // balloon does not carry it.
                     Program.ni.Tag = null;
                }
            }

            // Notify-only mode stops after the balloon and queues nothing.
            if (RSSettings.Current.AutoscanBehavior == AutoScanBehaviors.notifyonly)
                return;

            // add things to be downloaded

            // hw downloader
            foreach (XmlElement xmle in hw.ChildNodes)
            {
                // Items without a download link are announced but not downloaded.
                if (xmle == null || xmle.Attributes["downloadlink"] == null)
                    continue;

                // Hourly rescans skip ids still downloading; a completed item leaves the registry,
                // and re-adding it later ends in DownloadNotNeeded once its file exists.
                if (Downloader.ActiveDownloaders.ContainsKey(xmle.Attributes["locationid"].Value))
                    continue;

                // Each item needs locationid, name and a numeric itemid attribute; a null return
                // from a rejected id or link is ignored.
                Downloader.AddDownloader(xmle.Attributes["locationid"].Value, xmle.Attributes["downloadlink"].Value, xmle.Attributes["name"].Value, "hardware", Convert.ToInt32(xmle.Attributes ["itemid"].Value ));

            }
            
            // sw downloader
            foreach (XmlElement xmle in sw.ChildNodes)
            {
                if (xmle == null || xmle.Attributes["downloadlink"] == null)
                    continue;

                if (Downloader.ActiveDownloaders.ContainsKey(xmle.Attributes["locationid"].Value))
                    continue;

                // Same as the hardware loop, tagged as software.
                Downloader.AddDownloader(xmle.Attributes["locationid"].Value, xmle.Attributes["downloadlink"].Value, xmle.Attributes["name"].Value, "software", Convert.ToInt32(xmle.Attributes["itemid"].Value));
            }
        }

    }
}
