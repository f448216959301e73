/*
 * Checks the registry scanners against keys written into a cleared test registry. The standard
 * instance, started the way scheduled scans start it, must report every driver and installed
 * program under its engine. Cancelling must stop an engine between entries, store no partial
 * result and skip the engines after it. Handlers count the events, and ManualResetEvents with
 * 20-second limits wait for the started instance to finish.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using RSEngine;
using RSEngine.ScanEngines;
using Xunit;

namespace GalnoTra.Tests
{
    public class ScanTests
    {
        public ScanTests()
        {
            // Each test starts with no SOFTWARE or SYSTEM keys, so the scans see only the keys it
            // adds.
            TestEnv.ClearRegistry();
        }

        [Fact]
        public void StandardScanReportsEachDriverAndProgramUnderItsEngine()
        {
            string net = TestEnv.DriverClass + "{4d36e972-e325-11ce-bfc1-08002be10318}";
            TestEnv.AddKey(net + @"\0000", "DriverDesc", "Sample NIC", "DriverVersion", "2.1.0.0");
            // This Properties key has no DriverDesc, and the KB1 entry below has only
            // ParentDisplayName; neither appears in the report.
            TestEnv.AddKey(net + @"\Properties", "Security", "x");
            TestEnv.AddKey(TestEnv.DriverClass + @"{4d36e968-e325-11ce-bfc1-08002be10318}\0001", "DriverDesc", "Sample Display", "DriverVersion", "10.0");
            TestEnv.AddKey(TestEnv.Uninstall + "Player", "DisplayName", "Sample Player", "DisplayVersion", "3.0");
            TestEnv.AddKey(TestEnv.Uninstall + "Editor", "DisplayName", "Sample Editor", "DisplayVersion", "1.5");
            TestEnv.AddKey(TestEnv.Uninstall + "KB1", "ParentDisplayName", "Sample Player");

            // The way scheduled.DoAutoScan starts it.
            ScanInstance ins = Engine.GetStandardInstance();
            int forwarded = 0;
            ManualResetEvent done = new ManualResetEvent(false);
            ins.GotItem += delegate { forwarded++; };
            ins.ScanInstanceComplete += delegate { done.Set(); };
            Assert.True(ins.Start());
            Assert.True(done.WaitOne(20000));

            // Five entries are counted, but only four items are forwarded and reported, so one
            // counted key yields no item.
            Assert.Equal(5, ins.TotalNumberOfItems);
            Assert.Equal(4, forwarded);
            Assert.Equal(100, ins.ScanProgress);
            XmlDocument report = new XmlDocument();
            report.LoadXml(ins.SerializeToXML());
            // Items sorts the name-version pairs, so the order of scanning is not tested.
            Assert.Equal(new[] { "Sample Display 10.0", "Sample NIC 2.1.0.0" }, Items(report, "hardware"));
            Assert.Equal(new[] { "Sample Editor 1.5", "Sample Player 3.0" }, Items(report, "software"));
        }

        [Fact]
        public void CancelStopsTheEngineBeforeItsNextEntry()
        {
            foreach (string name in new[] { "A", "B", "C" })
                TestEnv.AddKey(TestEnv.Uninstall + name, "DisplayName", name, "DisplayVersion", "1");
            SoftwareScanEngine engine = new SoftwareScanEngine();
            // Count sees all three uninstall entries before any scan runs.
            Assert.Equal(3, engine.Count());

            int seen = 0;
            // Cancel is called inside the first item's handler, so the scan must return with no
            // second item.
            engine.ScanEngineGotItem += delegate { if (++seen == 1) engine.Cancel(); };
            // Scan returns only when it has ended, so the count and status are final here.
            engine.Scan();
            Assert.Equal(1, seen);
            Assert.Equal(ScanStatus.Cancelled, engine.Status);

            // A later scan starts afresh.
            engine = new SoftwareScanEngine();
            engine.Scan();
            Assert.Equal(ScanStatus.Done, engine.Status);
            XmlDocument doc = new XmlDocument();
            // The result serialises into the given document and is appended as its root.
            doc.AppendChild(engine.GetResult().SerializeToXML(doc));
            Assert.Equal(new[] { "A 1", "B 1", "C 1" }, Items(doc, "software"));
        }

        [Fact]
        public void CancelDuringAnEngineStoresNoPartResultAndScansNoLaterEngine()
        {
            for (int i = 0; i < 3; i++)
                TestEnv.AddKey(TestEnv.DriverClass + @"{4d36e972-e325-11ce-bfc1-08002be10318}\000" + i, "DriverDesc", "NIC " + i, "DriverVersion", "1");
            TestEnv.AddKey(TestEnv.Uninstall + "Player", "DisplayName", "Sample Player", "DisplayVersion", "3.0");
            ScanInstance ins = Engine.GetStandardInstance();
            int items = 0;
            ManualResetEvent first = new ManualResetEvent(false), ended = new ManualResetEvent(false);
            List<ScanEngineCompleteEventArgs> completed = new List<ScanEngineCompleteEventArgs>();
            // The hardware engine goes first; the instance is cancelled while it is on its first driver.
            ins.GotItem += delegate { if (++items == 1) { first.Set(); Thread.Sleep(500); } };
            // The ended event is set by whichever comes first: a cancelled engine's completion or
            // the instance's completion.
            ins.ScanEngineComplete += delegate(object source, ScanEngineCompleteEventArgs e) { completed.Add(e); if (e.Cancelled) ended.Set(); };
            ins.ScanInstanceComplete += delegate { ended.Set(); };
            Assert.True(ins.Start());
            Assert.True(first.WaitOne(20000));
            // Cancel runs while the first item's handler is still sleeping for 500 ms.
            ins.Cancel();
            Assert.True(ended.WaitOne(20000));

            // Only one of the three drivers was reported, no completion came for the software
            // engine, and the hardware engine's completion carries no result.
            Assert.Equal(1, items);
            Assert.Single(completed);
            Assert.IsType<HardwareScanEngine>(completed[0].Engine);
            Assert.Null(completed[0].Result);
            // The status is polled because it may turn Cancelled only after the completion event
            // has fired.
            Assert.True(TestEnv.Poll(() => ins.ScanStatus == ScanStatus.Cancelled));
        }

        private static string[] Items(XmlDocument doc, string engine)
        {
            List<string> items = new List<string>();
            foreach (XmlElement item in doc.SelectNodes("//" + engine + "/item"))
                items.Add(item.GetAttribute("name") + " " + item.GetAttribute("version"));
            items.Sort(StringComparer.Ordinal);
            return items.ToArray();
        }
    }
}
