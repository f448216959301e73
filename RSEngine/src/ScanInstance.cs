/*
 * Runs a set of named scan engines one after another on a background thread and gathers their
 * results by engine name. While the status is Setup, engines are registered. Start totals their
 * item counts and launches ScanFunc. Each item an engine reports raises a shared counter that
 * drives percentage progress events and is passed on through GotItem. After each engine, ScanFunc
 * stores its result and raises per-engine events, then at the end marks the instance Done or
 * Cancelled. Cancel, Reset and the getters run on the caller's thread and share the status, cancel
 * flag and current-engine fields with the scan thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography;
using System.Xml;
using Microsoft.Win32;

namespace RSEngine
{
    public delegate void ScanEngineGotItemDelegate(object source, ScanEngineGotItemEventArgs e);
    
    public enum ScanStatus
    {
        Setup,
        Scanning,
        Done,
        Cancelled
    }

    public sealed class ScanInstance : IDisposable
    {
        /// <summary>
        /// Codes returned by GetOsVersion and written to the operatingsystem attribute by
        /// SerializeToXML.
        /// </summary>
        public const string RS_OS_WINME = "1";
        public const string RS_OS_WIN2K = "2";
        public const string RS_OS_WINNT = "3";
        public const string RS_OS_WINXP = "4";
        public const string RS_OS_WINVISTA = "6";
        public const string RS_OS_WIN98 = "8";
        public const string RS_OS_WINXP64 = "5";
        public const string RS_OS_WINVISTA64 = "9";

        /// <summary>
        /// Set by GetOsVersion at the start of every ScanFunc run, and empty until a scan has run.
        /// </summary>
        private string m_OsVersion = "";

        public delegate void ScanEngineCompleteDelegate(object source, ScanEngineCompleteEventArgs e);
        /// <summary>
        /// Represents a handler for ScanEngineCompleteDelegate
        /// </summary>
        public event ScanEngineCompleteDelegate ScanEngineComplete;

        /// <summary>
        /// Represents a handler for the InstanceComplete event
        /// </summary>
        public event System.EventHandler ScanInstanceComplete;

        public delegate void ScanProgressDelegate(object source, ScanProgressEventArgs e);
        /// <summary>
        /// Represents a handler for the ScanProgressUpdated event
        /// </summary>
        public event ScanProgressDelegate ScanProgressUpdated;

        /// <summary>
        /// Raised once for each engine item whose Item is non-null, with this instance as the
        /// source.
        /// </summary>
        public event ScanEngineGotItemDelegate GotItem;

        /// <summary>
        /// Set by Cancel and checked by ScanFunc before and after each engine; once set, the engine
        /// loop stops.
        /// </summary>
        private bool m_CancelThread;        
        private Thread m_ActiveThread;
        private ScanStatus m_ScanStatus;
        /// <summary>
        /// Sum of Count() over all engines; 0 means not yet counted, which makes Start count.
        /// </summary>
        private int m_TotalNumberOfItems;
        /// <summary>
        /// Items reported so far across all engines, not reset between engines.
        /// </summary>
        private int m_ScanProgress;
        private Dictionary<string, IScanEngine> m_engines;        
        private Dictionary<string, ScanResult> m_Results;
        /// <summary>
        /// Holds the engine whose Scan is running and is cleared when it returns; Cancel polls it
        /// to learn whether the engine stopped.
        /// </summary>
        private IScanEngine m_CurrentlyScanning;                

        /// <summary>
        /// Returns the current process of the active scan
        /// </summary>
        public ScanStatus ScanStatus
        {
            get
            {
                return m_ScanStatus;
            }
        }

        public int TotalNumberOfItems
        {
            get
            {
                return m_TotalNumberOfItems;
            }
        }

        public int ScanProgress
        {
            get
            {
                // Whole percentage of reported items, truncated; e.g. 7 of 30 items gives 23. It
                // depends on TotalNumberOfItems having been counted by GetNumberOfItems or Start, and
                // is 0 until then.
                if (m_TotalNumberOfItems == 0)
                    return 0;
                return (int)((float)m_ScanProgress / m_TotalNumberOfItems * 100.0f);
            }
        }

        /// <summary>
        /// Init creates the engine dictionary only here, so registered engines survive Reset; Reset
        /// then puts the instance in Setup.
        /// </summary>
        internal ScanInstance()
        {
            Init();
            Reset();
        }

        /// <summary>
        /// A Wow6432Node key under HKLM is taken as a 64-bit system, and platform plus version then
        /// pick a code. For example, Win32NT 5.1 with the key gives RS_OS_WINXP64, and Win32NT 6.x
        /// without it gives RS_OS_WINVISTA. Any other combination, such as major version 10,
        /// returns "".
        /// </summary>
        private string GetOsVersion()
        {
            RegistryKey regWOW64;

            regWOW64 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node");

            bool b64 = false;

            if (regWOW64 != null)
            {
                b64 = true;
                regWOW64.Close();
            }

            OperatingSystem os = System.Environment.OSVersion;

            switch (os.Platform)
            {
                 
                case PlatformID.Win32Windows:  // windows 95, 98, ME                    
                    // Win32Windows minor versions 0–89 map to WIN98 and 90 maps to WINME; any
                    // other minor falls through to "".
                    if (os.Version.Major == 4 && (os.Version.Minor >= 0 && os.Version.Minor <= 9))
                        return RS_OS_WIN98;

                    if (os.Version.Major == 4 && (os.Version.Minor >= 10 && os.Version.Minor <= 89))
                        return RS_OS_WIN98;

                    if (os.Version.Major == 4 && (os.Version.Minor >= 90 && os.Version.Minor <= 90))
                        return RS_OS_WINME;

                    break;                    

                case PlatformID.Win32NT:  // NT, 2000, XP, Vista
                    if (os.Version.Major == 4)
                        return RS_OS_WINNT;

                    if (os.Version.Major == 5 && os.Version.Minor == 0)
                        return RS_OS_WIN2K;

                    if (os.Version.Major == 5 && os.Version.Minor > 0)
                        return (b64) ? RS_OS_WINXP64 : RS_OS_WINXP;

                    if (os.Version.Major == 6)
                        return (b64) ? RS_OS_WINVISTA64 : RS_OS_WINVISTA;

                    break;
            }
            
            return "";
        }

        /// <summary>
        /// Must be called before a scan starts on all engines to get them ready
        /// </summary>        
        public void RegisterEngine(IScanEngine engine)
        {
            // Engines are keyed by Name, so registering another with the same name replaces the
            // earlier one in the dictionary and stops counting its items.
            if (m_ScanStatus != ScanStatus.Setup)
                throw new ApplicationException("RegisterEngine can only be called during the instance setup phase");

            if (m_engines.ContainsKey(engine.Name))
            {
                // Unhooks the replaced engine so its items no longer count toward progress.
                m_engines[engine.Name].ScanEngineGotItem -= new ScanEngineGotItemDelegate(engine_ScanEngineGotItem);
                m_engines.Remove(engine.Name);
            }

            m_engines.Add(engine.Name, engine);

            engine.ScanEngineGotItem += new ScanEngineGotItemDelegate(engine_ScanEngineGotItem);
        }

        /// <summary>
        /// Computes the whole percentage before and after counting the item and raises
        /// ScanProgressUpdated only when it changes. With 200 items, the first item goes from 0 to
        /// 0 and raises nothing, while the second goes from 0 to 1 and raises an event.
        /// </summary>
        private void engine_ScanEngineGotItem(object source, ScanEngineGotItemEventArgs e)
        {
            int old_progress = (int)((float)m_ScanProgress / m_TotalNumberOfItems * 100.0f);
            m_ScanProgress += 1;
            int new_progress = (int)((float)m_ScanProgress / m_TotalNumberOfItems * 100.0f);

            // Engines can report more items than Count returned, so the reported value is capped
            // at 100.
            if (new_progress > 100)
                new_progress = 100;

            if (ScanProgressUpdated != null && old_progress != new_progress)
            {
                ScanProgressEventArgs ev = new ScanProgressEventArgs();
                ev.progress = new_progress;
                
                ScanProgressUpdated(this, ev);
            }            

            // Items with a null Item still advance progress but are not forwarded.
            if (GotItem != null && e.Item != null)
            {
                GotItem(this, e);
            }
        }

        private void Init()
        {
            m_engines = new Dictionary<string, IScanEngine>();
        }        

        /// <summary>
        /// Resets the status to Setup so the instance may be re-used
        /// </summary>
        public void Reset()
        {            
            if (m_ScanStatus == ScanStatus.Scanning)
            {
                throw new ApplicationException("Reset cannot be called during a scan, call cancel first");
            }

            // Registered engines are kept, while the count is cleared so the next Start recounts.
            m_ScanStatus = ScanStatus.Setup;
            m_TotalNumberOfItems = 0;
            m_ScanProgress = 0;
            m_CurrentlyScanning = null;

            m_Results = null;
            m_ActiveThread = null;
            m_CancelThread = false;                 
        }

        /// <summary>
        /// Uses the Count() overload without the accuracy argument and overwrites any earlier
        /// total.
        /// </summary>
        public void GetNumberOfItems()
        {
            m_TotalNumberOfItems = 0;

            foreach (IScanEngine engine in m_engines.Values)
                m_TotalNumberOfItems += engine.Count();
        }

        /// <summary>
        /// Starts the scan, returns immediately
        /// </summary>
        public bool Start()
        {            
            // A finished instance resets itself and can start again, but a cancelled one needs an
            // explicit Reset.
            if (m_ScanStatus == ScanStatus.Done)
            {
                Reset();
            }

            if (m_ScanStatus == ScanStatus.Scanning)
            {
                throw new ApplicationException("Scan already in progress");
            }

            if (m_ScanStatus == ScanStatus.Cancelled)
                throw new ApplicationException("Scan was already cancelled"); 

            // A total already obtained by calling GetNumberOfItems is reused rather than
            // recounted.
            if (m_TotalNumberOfItems == 0)
                GetNumberOfItems();

            // If every engine reports zero items, no thread starts, false is returned and the
            // status stays Setup. ScanFunc sets Scanning only once the thread runs, so the status
            // can still read Setup just after Start returns true.
            if (m_TotalNumberOfItems != 0)
            {
                m_ActiveThread = new Thread(delegate() { ScanFunc(); });
                m_ActiveThread.Start();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancel the scan
        /// </summary>
        public void Cancel()
        {
            if (m_ScanStatus == ScanStatus.Done)
                return;

            if (m_ScanStatus == ScanStatus.Setup)
                return;

            // Sets m_CancelThread, asks the running engine to stop and waits up to two seconds for
            // ScanFunc to clear m_CurrentlyScanning; if it does, ScanFunc sees m_CancelThread and
            // sets Cancelled itself, otherwise the thread is aborted here.
            if (m_ScanStatus == ScanStatus.Scanning)
            {
                if (m_CurrentlyScanning != null)
                {
                    m_CancelThread = true;
                    m_CurrentlyScanning.Cancel();

                    // The deadline is two seconds from now, and the loop spins without sleeping
                    // until it passes or the engine returns.
                    DateTime start = DateTime.Now.AddSeconds(2);

                    while (m_CurrentlyScanning != null && start > DateTime.Now)
                    { 
                    }                    

                    // The engine returned in time, so ScanFunc will set Cancelled itself after
                    // raising ScanEngineComplete.
                    if (m_CurrentlyScanning == null)
                    {
                        m_CurrentlyScanning = null;
                        m_CancelThread = true;
                        return;
                    }
                    else
                    {
                        // The engine did not return before the deadline; ScanFunc will not finish,
                        // so the status is set here.
                        m_ActiveThread.Abort();
                        m_CancelThread = true;
                        m_ScanStatus = ScanStatus.Cancelled;
                    }
                }
                else
                {
                    // No engine is running, so ScanFunc is between engines; it sees the flag in
                    // this or the next iteration and ends as Cancelled.
                    m_CancelThread = true;
                    return;
                }
            }

            // Reached when the status was already Cancelled, or after the abort branch above.
            m_ScanStatus = ScanStatus.Cancelled;
        }

        /// <summary>
        /// Returns the stored dictionary itself, keyed by engine name.
        /// </summary>
        public Dictionary<string, ScanResult> GetResults()
        {
            if (m_ScanStatus != ScanStatus.Done)
                throw new ApplicationException("GetResults is only accessible when scanstatus is done");

            return m_Results;
        }

        private void ScanFunc()
        {
            // Runs on the scan thread, and only here does the status become Scanning.
            m_CancelThread = false;            
            m_Results = new Dictionary<string, ScanResult>();
            m_ScanStatus = ScanStatus.Scanning;

            m_OsVersion = GetOsVersion();
            
            foreach (IScanEngine engine in m_engines.Values)
            {
                m_CurrentlyScanning = engine;
                
                // With the cancel flag set, the engine is not scanned and its result is not
                // collected.
                if (!m_CancelThread)
                    engine.Scan();
                
                m_CurrentlyScanning = null;

                ScanResult engineResult = null;
                if (!m_CancelThread)
                {
                    // Locked so the dictionary is not read elsewhere while this engine's result is
                    // being added.
                    lock (this)
                    {
                        engineResult = engine.GetResult();
                        m_Results.Add(engine.Name, engineResult);
                    }
                }

                // Raised after every engine, even without change and even after cancellation,
                // using the same uncapped formula.
                if (ScanProgressUpdated != null)
                {
                    ScanProgressEventArgs args = new ScanProgressEventArgs();
                    args.progress = (int)((float)m_ScanProgress / m_TotalNumberOfItems * 100.0f);
                    ScanProgressUpdated(this, args);
                }

                if (ScanEngineComplete != null)
                {
                    ScanEngineCompleteEventArgs args = new ScanEngineCompleteEventArgs();
                    args.Engine = engine;
                    args.Result = engineResult;
                    // Lets handlers tell that a null Result comes from cancellation.
                    args.Cancelled = m_CancelThread;
                    ScanEngineComplete(this, args);
                }

                // The remaining engines are skipped and ScanInstanceComplete is not raised.
                if (m_CancelThread)
                {
                    m_ScanStatus = ScanStatus.Cancelled;
                    return;
                }
            }

            m_ScanStatus = ScanStatus.Done;

            // Raised with null event arguments, and only when every engine ran without
            // cancellation.
            if (ScanInstanceComplete != null)
                ScanInstanceComplete(this, null);
        }

        /// <summary>
        /// Requires a scan to have run, because Reset leaves m_Results null. Every call produces a
        /// new GUID. The scannercount attribute counts registered engines, not stored results. Each
        /// non-null result adds one child element built from this document.
        /// </summary>
        public string SerializeToXML()
        {
            string xmlheader = "<ScanInstance></ScanInstance>";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlheader);

            XmlAttribute at = doc.CreateAttribute("guid");
            at.Value = Guid.NewGuid().ToString();
            doc.DocumentElement.Attributes.Append(at);

            at = doc.CreateAttribute("scannercount");                            
            at.Value = m_engines.Count.ToString();
            doc.DocumentElement.Attributes.Append(at);

            at = doc.CreateAttribute("protocol");
            at.Value = "2.0";
            doc.DocumentElement.Attributes.Append(at);

            at = doc.CreateAttribute("operatingsystem");
            at.Value = m_OsVersion;
            doc.DocumentElement.Attributes.Append(at);

            foreach (ScanResult result in m_Results.Values)
            {
                if (result != null)
                    doc.DocumentElement.AppendChild(result.SerializeToXML(doc));
            }
            
            return doc.OuterXml;
        }

        #region IDisposable Members

        /// <summary>
        /// Cancels only a running scan; in any other status disposing does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_ScanStatus == ScanStatus.Scanning)
                Cancel();
        }
        #endregion
    }
}
