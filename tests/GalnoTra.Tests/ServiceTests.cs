/*
 * Exercises the scheduled service path against a local HTTP service. An automatic scan compares
 * installed versions from the test registry with a served catalog and must fetch only the outdated
 * program. The program's start must pass the connectivity check while the service answers, and
 * must quit with a message once the service is gone.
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
    public class ServiceTests
    {
        public ServiceTests()
        {
            // Fresh settings and an empty registry mean the scan finds only the keys added below.
            TestEnv.ResetSettings();
            TestEnv.ClearRegistry();
        }

        [Fact]
        public void AutoScanDownloadsOnlyTheOutdatedProgram()
        {
            TestEnv.AddKey(TestEnv.Uninstall + "Player", "DisplayName", "Sample Player", "DisplayVersion", "3.0");
            TestEnv.AddKey(TestEnv.Uninstall + "Editor", "DisplayName", "Sample Editor", "DisplayVersion", "1.5");
            TestEnv.AddKey(TestEnv.DriverClass + @"{4d36e972-e325-11ce-bfc1-08002be10318}\0000", "DriverDesc", "Sample NIC", "DriverVersion", "2.10");
            string url;
            // Player 3.0 against 3.2 is outdated, and Editor is current. The NIC at 2.10 against
            // 2.9 must count as current, as a part-by-part number comparison gives (10 > 9). The
            // hardware entry named like the program must not match the software one. Only
            // player.exe is served.
            using (HttpListener service = TestEnv.StartService(out url, new[] {
                "software|Sample Player|3.2|player32|player.exe|7",
                "software|Sample Editor|1.5|editor15|editor.exe|8",
                "hardware|Sample NIC|2.9|nic29|nic.zip|9",
                "hardware|Sample Player|4.0|wrongengine|player4.exe|10" }, "player.exe", "new player"))
            {
                RSSettings.Current.ServiceUrl = url + "services/rs/RSService.php";
                // The tray icon and the main window stand on the UI thread, as after the start; the
                // scan's handler and the downloads it starts run there, so none starts while that
                // thread sleeps.
                TestEnv.OnUiThread(delegate
                {
                    Program.CreateNotifyIcon();
                    Program.LastForm = new Main();
                    Program.LastForm.Show();
                    // DoAutoScan is private and static, so it and its scan instance field are
                    // reached by reflection.
                    TestEnv.Call(typeof(scheduled), "DoAutoScan");
                    RSEngine.ScanInstance scan = (RSEngine.ScanInstance)TestEnv.Get(typeof(scheduled), "ins");
                    // Poll and Sleep pump no messages, so work posted to this thread cannot run
                    // yet; the check below shows that no download has started.
                    Assert.True(TestEnv.Poll(() => scan.ScanStatus == RSEngine.ScanStatus.Done));
                    Thread.Sleep(1000);
                    string player = Path.Combine(RSSettings.Current.DownloadsDirectory, "player32.exe");
                    Assert.False(Downloader.ActiveDownloaders.ContainsKey("player32") || File.Exists(player));
                    // WaitFor pumps messages, which lets the posted download run and write the
                    // served content.
                    Assert.True(TestEnv.WaitFor(() => File.Exists(player)));
                    Assert.Equal("new player", File.ReadAllText(player));
                    // Disposes the tray icon so it does not outlast the test.
                    Program.ni.Dispose();
                });
            }
            List<string> ids = new List<string>();
            // Only the player gets an rsinfo record, typed as software.
            foreach (var info in RSInfoFiles.GetItems())
                ids.Add(info.DocumentElement.GetAttribute("id") + " " + info.DocumentElement.GetAttribute("type"));
            Assert.Equal(new[] { "player32 software" }, ids.ToArray());
        }

        [Fact]
        public void StartPassesTheConnectivityCheckOnlyWhileTheServiceAnswers()
        {
            string url;
            HttpListener service = TestEnv.StartService(out url, new string[0]);
            RSSettings.Current.ServiceUrl = url + "services/rs/RSService.php";
            // With the service answering, the check passes.
            Assert.True(scheduled.CheckConnectivity());
            service.Close();

            // The program's start, with the service gone: it tells the user and ends.
            Program.LastForm = null;
            TestEnv.OnUiThread(delegate
            {
                List<string> shown = TestEnv.AnswerMessageBoxes(DialogResult.OK);
                // Main runs as it does at start, with the service closed. The single message box
                // is answered OK and recorded as caption: text, so the expected string begins with
                // the caption.
                TestEnv.Call(typeof(Program), "Main");
                Assert.Single(shown);
                Assert.StartsWith("Can't connect to server: GalnoTra cannot connect to the internet.", shown[0]);
                // No main form was created, so the start ended after the message.
                Assert.Null(Program.LastForm);
            });
        }
    }
}
