/*
 * Drives the My Downloads flow end to end against a local HTTP service. Items are queued or
 * recorded through Downloader, and the screen opens on the shared window thread. Its private
 * handlers are invoked by reflection with synthetic mouse events and clicks. WaitFor then pumps
 * messages until the list's status text or the files in the downloads directory reach the expected
 * state. Rows are found by the name in column 1 and read by the status in column 2. Other tests
 * check which links AddDownloader refuses and that saved settings come back after a reload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using talnenor;
using Xunit;

namespace GalnoTra.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with fresh settings, an
        /// empty queue and no recorded errors, in a downloads directory of its own.
        /// </summary>
        public DownloadTests()
        {
            TestEnv.ResetSettings();
        }

        /// <summary>
        /// Read on each use, because ResetSettings and ReloadSettings replace the current settings
        /// object.
        /// </summary>
        private static string Dir
        {
            get { return RSSettings.Current.DownloadsDirectory; }
        }

        /// <summary>
        /// Returns the status text of the row with that name, or null when no row has it; a null
        /// status is how the tests check that a row has left the list.
        /// </summary>
        private static string Status(ListView list, string name)
        {
            ListViewItem item = Item(list, name);
            return item == null ? null : item.SubItems[2].Text;
        }

        /// <summary>
        /// Searches linearly for an exact, case-sensitive match on column 1 and returns the first
        /// match.
        /// </summary>
        private static ListViewItem Item(ListView list, string name)
        {
            foreach (ListViewItem item in list.Items)
                if (item.SubItems[1].Text == name)
                    return item;
            return null;
        }

        [Fact]
        public void DownloadBecomesReadyAndAClickInstallsAndArchivesIt()
        {
            TestEnv.OnUiThread(delegate
            {
                string url;
                ListView list;
                ScrMyDownloads screen;
                using (HttpListener service = TestEnv.StartService(out url, new string[0], "setup.exe", "#!/bin/sh\necho installed > \"$0.ran\"\n"))
                {
                    // The final false leaves this item queued without fetching, so its status
                    // holds at Downloading (0%) until Start below. The second item is added
                    // without that argument, and the wait below expects it to fail, since the
                    // service serves no missing.zip.
                    Downloader player = Downloader.AddDownloader("player32", url + "setup.exe", "Sample Player", "software", 7, false);
                    // Writes the item's rsinfo record, which must end up under archive after the
                    // install.
                    player.CreateRSInfoFile();
                    Downloader.AddDownloader("gone", url + "missing.zip", "Sample Gone", "hardware", 8);
                    screen = TestEnv.OpenMyDownloads(out list);
                    Assert.True(TestEnv.WaitFor(() => Status(list, "Sample Player") == "Downloading (0%)"));
                    Assert.True(TestEnv.WaitFor(() => Status(list, "Sample Gone") == "Download Failed"));

                    player.Start();
                    Assert.True(TestEnv.WaitFor(() => Status(list, "Sample Player") == "Ready for install"));
                }

                // Marked executable, as Windows' shell would run an .exe.
                string installer = Path.Combine(Dir, "player32.exe");
                Process.Start("chmod", "+x " + installer).WaitForExit();
                // The click point is 4 pixels inside the status cell, so it lands on column 2 of
                // the player's row.
                Rectangle status = Item(list, "Sample Player").SubItems[2].Bounds;
                // The handler is invoked directly by reflection with a single left click instead
                // of a real mouse event.
                TestEnv.Call(screen, "lstResults_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, status.X + 4, status.Y + 4, 0));
                // The served script writes a .ran file next to itself, so the file's presence
                // shows the shell ran the installer.
                Assert.True(TestEnv.WaitFor(() => File.Exists(installer + ".ran")));
                // After the install the row leaves the list, and the rsinfo record sits under
                // archive, where GetItemsFromArchive reads it back.
                Assert.Null(Status(list, "Sample Player"));
                Assert.True(File.Exists(Path.Combine(Dir, "archive", "player32.rsinfo")));
                Assert.Equal("player32", RSInfoFiles.GetItemsFromArchive()[0].DocumentElement.GetAttribute("id"));
            });
        }

        [Fact]
        public void LinksThatAreNotFilesAreRefused()
        {
            // Each link is refused: empty, not absolute, no extension, a page extension (matched
            // after lower-casing, so .ASPX counts, and the query is not part of the path), or a
            // file scheme.
            foreach (string link in new[] { "", "setup.exe", "http://127.0.0.1/download", "http://127.0.0.1/index.php",
                                             "http://127.0.0.1/get.ASPX?file=setup.exe", "http://127.0.0.1/page.htm", "file:///tmp/setup.exe" })
                Assert.Null(Downloader.AddDownloader("id", link, "n", "software", 1, false));
            // An .exe path and a .zip path are accepted; the query after .zip leaves the extension
            // unchanged.
            foreach (string link in new[] { "http://127.0.0.1/files/setup.exe", "https://127.0.0.1/driver.zip?v=2" })
                Assert.NotNull(Downloader.AddDownloader("id", link, "n", "software", 1, false));
            // A link that would pass is still refused when the id contains a slash.
            Assert.Null(Downloader.AddDownloader("a/b", "http://127.0.0.1/setup.exe", "n", "software", 1, false));
        }

        [Fact]
        public void DeleteAndReDownloadActOnTheChosenItem()
        {
            TestEnv.OnUiThread(delegate
            {
                string url;
                using (HttpListener service = TestEnv.StartService(out url, new string[0], "a.zip", "new a", "b.zip", "new b"))
                {
                    foreach (string id in new[] { "a", "b" })
                    {
                        // Each item gets an rsinfo record and a file holding old, so a re-download
                        // must replace that text with the served new a or new b.
                        new Downloader(id, url + id + ".zip", "Item " + id, "software", 1).CreateRSInfoFile();
                        File.WriteAllText(Path.Combine(Dir, id + ".zip"), "old");
                    }
                    ListView list;
                    ScrMyDownloads screen = TestEnv.OpenMyDownloads(out list);
                    ContextMenuStrip menu = (ContextMenuStrip)TestEnv.Get(screen, "MenuItem");

                    // A right-click on a name, first thing on the screen, opens the menu for that item.
                    Rectangle name = Item(list, "Item b").SubItems[1].Bounds;
                    // This right-click on column 1 of Item b comes before any other click, so
                    // nothing chosen earlier can carry over.
                    TestEnv.Call(screen, "lstResults_MouseDown", list, new MouseEventArgs(MouseButtons.Right, 1, name.X + 4, name.Y + 4, 0));
                    // The third menu entry re-downloads; the checks below show that it queued b
                    // and replaced b.zip.
                    menu.Items[2].PerformClick();
                    menu.Close();
                    Assert.True(Downloader.ActiveDownloaders.ContainsKey("b"));
                    Assert.True(TestEnv.WaitFor(() => File.Exists(Path.Combine(Dir, "b.zip")) && File.ReadAllText(Path.Combine(Dir, "b.zip")) == "new b"));

                    // Setting the menu's Tag to row a's Tag picks a as the item for the delete
                    // handler, which is called without a right-click.
                    menu.Tag = Item(list, "Item a").Tag;
                    TestEnv.Call(screen, "deleteUpdateToolStripMenuItem_Click", null, EventArgs.Empty);
                    // Delete removes a's file, its rsinfo record and its row.
                    Assert.False(File.Exists(Path.Combine(Dir, "a.zip")) || File.Exists(Path.Combine(Dir, "a.rsinfo")));
                    Assert.Null(Status(list, "Item a"));
                }
            });
        }

        [Fact]
        public void DeleteAllKeepsOnlyWhatTheArchiveNamesAndCancelAllEmptiesTheQueue()
        {
            TestEnv.OnUiThread(delegate
            {
                // b is recorded in the downloads directory and c in the archive; Delete All should
                // keep only c.
                new Downloader("b", "http://127.0.0.1/b.zip", "Item b", "software", 1).CreateRSInfoFile();
                new Downloader("c", "http://127.0.0.1/c.zip", "Item c", "software", 1).CreateRSInfoFileInArchive();
                foreach (string file in new[] { "b.zip", "c.zip", "stray.exe", "stray.dld" })
                    File.WriteAllText(Path.Combine(Dir, file), "x");
                // q is queued without starting, so Cancel All has something to remove.
                Downloader.AddDownloader("q", "http://127.0.0.1/q.zip", "Item q", "software", 1, false);
                ListView list;
                ScrMyDownloads screen = TestEnv.OpenMyDownloads(out list);

                // The answers come in order: Cancel for the first Cancel All confirmation, OK for
                // the second, and OK for Delete All. The count of 3 checks that no other box
                // appeared.
                List<string> asked = TestEnv.AnswerMessageBoxes(DialogResult.Cancel, DialogResult.OK, DialogResult.OK);
                TestEnv.Call(screen, "btnCancelAll_Click", null, EventArgs.Empty);
                Assert.True(Downloader.ActiveDownloaders.ContainsKey("q"));
                TestEnv.Call(screen, "btnCancelAll_Click", null, EventArgs.Empty);
                Assert.Empty(Downloader.ActiveDownloaders);
                TestEnv.Call(screen, "btnDeleteAll_Click", null, EventArgs.Empty);
                Assert.Equal(3, asked.Count);
                // Only c.zip remains: b.zip and both stray files go even though b has an rsinfo
                // record.
                Assert.Equal(new[] { "archive", Path.Combine(Dir, "c.zip") }, Names(Dir));
                Assert.Empty(list.Items);
            });
        }

        /// <summary>
        /// Returns the full paths of the files directly in dir, after a literal archive entry.
        /// Directory.GetFiles lists no subdirectories, so the archive folder never appears on its
        /// own.
        /// </summary>
        private static string[] Names(string dir)
        {
            List<string> names = new List<string> { "archive" };
            names.AddRange(Directory.GetFiles(dir));
            return names.ToArray();
        }

        [Fact]
        public void SettingsSurviveARestart()
        {
            // These are the defaults of a fresh settings file: tray on and automatic download.
            Assert.True(RSSettings.Current.ShouldTray);
            Assert.Equal(AutoScanBehaviors.autodownload, RSSettings.Current.AutoscanBehavior);
            RSSettings.Current.AutoscanBehavior = AutoScanBehaviors.scheduleddownload;
            // Only the hour and minute are checked after the reload, so the date part does not
            // matter.
            RSSettings.Current.AutoscanTime = new DateTime(2000, 1, 1, 7, 45, 0);
            RSSettings.Current.ShouldTray = false;
            RSSettings.Current.ServiceUrl = "http://127.0.0.1:1/svc";
            RSSettings.Save();

            // Drops the cached settings, so the checks below read the values back from the saved
            // file.
            TestEnv.ReloadSettings();
            Assert.Equal(AutoScanBehaviors.scheduleddownload, RSSettings.Current.AutoscanBehavior);
            Assert.Equal(7, RSSettings.Current.AutoscanTime.Hour);
            Assert.Equal(45, RSSettings.Current.AutoscanTime.Minute);
            Assert.False(RSSettings.Current.ShouldTray);
            Assert.Equal("http://127.0.0.1:1/svc", RSSettings.Current.ServiceUrl);
            // The downloads directory set by ResetSettings was saved too.
            Assert.Equal(Dir, RSSettings.Current.DownloadsDirectory);
        }
    }
}
