using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using talnenor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalnoTra.Tests
{
    /// <summary>
    /// Puts the settings, Mono's registry and the downloads in a folder of this run's own, and
    /// runs the stand-in service and window code the way the tests need.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "galnotra-tests-" + Guid.NewGuid().ToString("N"));

        private static Control Ui;

        static TestEnv()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));

            // The thread touches no field of this class: it would wait for this constructor.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control ui = null;
            Thread thread = new Thread(delegate()
            {
                new WindowsFormsSynchronizationContext().Dispose();
                ui = new Control();
                ui.CreateControl();
                ready.Set();
                // Application.Exit, which the program calls on its way out, ends this loop too.
                while (true)
                    Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            Ui = ui;
        }

        /// <summary>
        /// Fresh settings (no file yet) with a downloads directory of the test's own.
        /// </summary>
        public static void ResetSettings()
        {
            string file = Path.Combine(Root, "config", "GalnoTra", "settings.xml");
            if (File.Exists(file))
                File.Delete(file);
            ReloadSettings();
            RSSettings.Current.DownloadsDirectory = NewDir("downloads");
            RSSettings.Current.ShouldDisplayMessages = false;
            Downloader.ActiveDownloaders.Clear();
            Downloader.Errors.Clear();
        }

        /// <summary>
        /// Makes RSSettings.Current load again from the settings file, as a new start does.
        /// </summary>
        public static void ReloadSettings()
        {
            typeof(RSSettings).GetField("m_Current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// My Downloads in a window of its own, and its list.
        /// </summary>
        public static ScrMyDownloads OpenMyDownloads(out ListView list)
        {
            Form form = new Form();
            ScrMyDownloads screen = new ScrMyDownloads();
            form.Controls.Add(screen);
            form.Show();
            list = (ListView)Get(screen, "lstResults");
            return screen;
        }

        public static string NewDir(string name)
        {
            string dir = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void ClearRegistry()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
            Registry.LocalMachine.DeleteSubKeyTree("SYSTEM", false);
        }

        /// <summary>
        /// A key below HKEY_LOCAL_MACHINE with the given name/value pairs.
        /// </summary>
        public static void AddKey(string path, params string[] values)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                for (int i = 0; i < values.Length; i += 2)
                    key.SetValue(values[i], values[i + 1]);
            }
        }

        public const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        public const string DriverClass = @"SYSTEM\CurrentControlSet\Control\Class\";

        /// <summary>
        /// Starts the stand-in service with a catalog of entries "engine|name|version|locationid|file|itemid",
        /// serving files (name, content) beside it; baseUrl ends in "/".
        /// </summary>
        public static HttpListener StartService(out string baseUrl, string[] entries, params string[] files)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";

            string dir = NewDir("service");
            Directory.CreateDirectory(Path.Combine(dir, "files"));
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, "files", files[i]), files[i + 1]);
            string catalog = "<catalog>";
            foreach (string entry in entries)
            {
                string[] f = entry.Split('|');
                catalog += string.Format("<entry engine=\"{0}\" name=\"{1}\" version=\"{2}\" locationid=\"{3}\" downloadlink=\"{4}{5}\" itemid=\"{6}\" />", f[0], f[1], f[2], f[3], baseUrl, f[4], f[5]);
            }
            File.WriteAllText(Path.Combine(dir, "catalog.xml"), catalog + "</catalog>");
            return GalnoTraService.StandInServer.Start(baseUrl, Path.Combine(dir, "catalog.xml"));
        }

        /// <summary>
        /// Waits, pumping this thread's window messages, until condition holds; false after 20 s.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Waits without pumping window messages until condition holds; false after 20 s.
        /// </summary>
        public static bool Poll(Func<bool> condition)
        {
            for (int i = 0; i < 1000 && !condition(); i++)
                Thread.Sleep(20);
            return condition();
        }

        /// <summary>
        /// Runs body on the one thread that runs this process's windows, as a program's UI thread
        /// does, closes the windows it left open, and rethrows what it threw. Mono posts the
        /// window code's asynchronous completions to the first thread that made a window, so every
        /// test's windows live on that thread.
        /// </summary>
        public static void OnUiThread(Action body, bool closeWindows = true)
        {
            Exception failure = null;
            Ui.Invoke((MethodInvoker)delegate
            {
                try { body(); }
                catch (Exception e) { failure = e; }
                if (!closeWindows)
                    return;
                List<Form> open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    open.Add(form);
                foreach (Form form in open)
                    form.Dispose();
            });
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        /// <summary>
        /// Starts body on the windows' thread and returns at once; done is set when it ends.
        /// </summary>
        public static void StartOnUiThread(Action body, ManualResetEvent done)
        {
            Ui.BeginInvoke((MethodInvoker)delegate
            {
                try { body(); }
                finally { done.Set(); }
            });
        }

        /// <summary>
        /// Answers each message box that this thread shows from now on with the next of answers,
        /// and records "caption: text" of each.
        /// </summary>
        public static List<string> AnswerMessageBoxes(params DialogResult[] answers)
        {
            List<string> shown = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                List<Form> forms = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    forms.Add(form);
                foreach (Form form in forms)
                {
                    if (form.GetType().Name != "MessageBoxForm" || !form.Visible || shown.Count == answers.Length)
                        continue;
                    shown.Add(form.Text + ": " + MessageText(form));
                    form.DialogResult = answers[shown.Count - 1];
                    if (shown.Count == answers.Length)
                        timer.Dispose();
                }
            };
            timer.Start();
            return shown;
        }

        private static string MessageText(Form box)
        {
            return (string)Get(box, "msgbox_text");
        }

        public static object Get(object target, string field)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(target is Type ? null : target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(target is Type ? null : target, args);
        }
    }
}
