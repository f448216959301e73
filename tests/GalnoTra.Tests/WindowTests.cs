/*
 * Tests GalnoTra's windows by running them on a UI thread through TestEnv helpers and checking the
 * results back on the test thread. The constructor resets settings so each test starts from the
 * same state. The first test runs Main against a local HTTP service and walks through screen
 * switching, hiding to the tray and confirmed shutdown. The others check the item details dialog
 * and the restore point dialog result for two list paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using talnenor;
using Xunit;

namespace GalnoTra.Tests
{
    public class WindowTests
    {
        public WindowTests()
        {
            // Tests change RSSettings.Current, so it is reset before each one.
            TestEnv.ResetSettings();
        }

        [Fact]
        public void ProgramStartsToMainKeepsToTheTrayAndEndsWhenAgreed()
        {
            string url;
            using (HttpListener service = TestEnv.StartService(out url, new string[0]))
            {
                RSSettings.Current.ServiceUrl = url + "services/rs/RSService.php";
                RSSettings.Current.AutoscanBehavior = AutoScanBehaviors.disabled;
                // Cleared so the poll below waits for the form this run of Main creates.
                Program.LastForm = null;
                Exception failure = null;
                ManualResetEvent ended = new ManualResetEvent(false);
                // Main runs on its own UI thread, so its exception is captured and checked after
                // the ended signal.
                TestEnv.StartOnUiThread(delegate
                {
                    try { TestEnv.Call(typeof(Program), "Main"); }
                    catch (Exception e) { failure = e; }
                }, ended);
                Assert.True(TestEnv.Poll(() => Program.LastForm != null && Program.LastForm.Visible));
                Form main = Program.LastForm;
                Assert.True(scheduled.AutoScanThread.IsAlive);

                List<string> asked = null;
                TestEnv.OnUiThread(delegate
                {
                    ScrStart start = Assert.IsType<ScrStart>(main.Controls[0]);
                    TestEnv.Call(start, "lnkMyDownloads_LinkClicked", null, null);
                    ScrMyDownloads downloads = Assert.IsType<ScrMyDownloads>(main.Controls[0]);
                    Assert.Single(main.Controls);
                    TestEnv.Call(downloads, "btnClose_Click", null, EventArgs.Empty);
                    Assert.IsType<ScrStart>(main.Controls[0]);
                    Assert.True(downloads.IsDisposed);

                    // With tray enabled, closing only hides the form and shows the tray icon, and
                    // double-clicking the icon shows the form again.
                    main.Close();
                    Assert.False(main.Visible);
                    Assert.True(Program.ni.Visible);
                    TestEnv.Call(typeof(Program), "ni_DoubleClick", null, EventArgs.Empty);
                    Assert.True(main.Visible);

                    RSSettings.Current.ShouldTray = false;
                    // With ShouldTray off, closing asks first: Cancel keeps the form open and OK
                    // ends the program, so two message texts are recorded.
                    asked = TestEnv.AnswerMessageBoxes(DialogResult.Cancel, DialogResult.OK);
                    main.Close();
                    Assert.True(main.Visible);
                    main.Close();
                }, false);
                // Waits up to 20 seconds for Main to return.
                Assert.True(ended.WaitOne(20000));
                Assert.Null(failure);
                Assert.Equal(2, asked.Count);
                Assert.StartsWith("Shutdown GalnoTra: This will completly shutdown GalnoTra.", asked[1]);
                Assert.True(main.IsDisposed);
                // Polled because the autoscan thread may stop after Main returns.
                Assert.True(TestEnv.Poll(() => !scheduled.AutoScanThread.IsAlive));
            }
        }

        [Fact]
        public void GetMoreInfoShowsTheChosenItem()
        {
            TestEnv.OnUiThread(delegate
            {
                // Writes the info file that the My Downloads list is built from.
                new Downloader("player32", "http://127.0.0.1/setup.exe", "Sample Player", "software", 7).CreateRSInfoFile();
                ListView list;
                ScrMyDownloads screen = TestEnv.OpenMyDownloads(out list);
                ((ContextMenuStrip)TestEnv.Get(screen, "MenuItem")).Tag = list.Items[0].Tag;
                TestEnv.Call(screen, "detailsToolStripMenuItem_Click", null, EventArgs.Empty);

                ItemDetails details = null;
                // If several ItemDetails forms are open, the last one enumerated is used.
                foreach (Form open in Application.OpenForms)
                    details = open as ItemDetails ?? details;
                List<string> shown = new List<string>();
                foreach (Control label in ((Control)TestEnv.Get(details, "tblDetails")).Controls)
                    shown.Add(label.Text);
                // Labels alternate caption and value, and the current version stays empty.
                Assert.Equal(new[] { "Name:", "Sample Player", "Type:", "software", "Download link:", "http://127.0.0.1/setup.exe",
                                     "Location id:", "player32", "Item id:", "7", "Current version:", "" }, shown.ToArray());
            });
        }

        [Fact]
        public void RestorePointDialogIsOkOnlyWhenTheRestorePointIsListed()
        {
            string list = Path.Combine(TestEnv.NewDir("restore"), "points.txt");
            try
            {
                TestEnv.OnUiThread(delegate
                {
                    Environment.SetEnvironmentVariable("SRCLIENT_RESTORE_LIST", list);
                    Assert.Equal(DialogResult.OK, new CreatingRestorePoint().ShowDialog());
                    Assert.EndsWith("\t0\tGalnoTra Restore Point", File.ReadAllText(list).TrimEnd('\n'));

                    // This path sits beneath the list file, so its directory cannot exist and the
                    // dialog returns Abort.
                    Environment.SetEnvironmentVariable("SRCLIENT_RESTORE_LIST", Path.Combine(list, "missing", "points.txt"));
                    Assert.Equal(DialogResult.Abort, new CreatingRestorePoint().ShowDialog());
                });
            }
            finally
            {
                // Cleared in finally so later tests do not inherit the path.
                Environment.SetEnvironmentVariable("SRCLIENT_RESTORE_LIST", null);
            }
        }
    }
}
