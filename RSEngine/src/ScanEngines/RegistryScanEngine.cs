/*
 * Visits, in order, the HKEY_LOCAL_MACHINE keys that a subclass's GetKeyPaths lists and makes one
 * ScanItem from each key that holds the name value, with the version value as its version. Scan
 * resets the item list and cancel flag, then raises ScanEngineGotItem once per visited path.
 * Status moves from Setup to Scanning and ends at Done or Cancelled. Cancel only sets a volatile
 * flag that the loop checks before each key, and GetResult wraps whatever list the latest Scan
 * built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace RSEngine.ScanEngines
{
    /// <summary>
    /// An engine that visits registry keys under HKEY_LOCAL_MACHINE, one item per key, named by
    /// one of the key's values and versioned by another.
    /// </summary>
    public abstract class RegistryScanEngine : IScanEngine
    {
        private readonly string m_Name;
        private readonly string m_NameValue;
        private readonly string m_VersionValue;
        /// <summary>
        /// Setup only until the first Scan; nothing sets it back.
        /// </summary>
        private ScanStatus m_Status = ScanStatus.Setup;
        private volatile bool m_Cancel;
        /// <summary>
        /// Scan replaces this list and GetResult passes this same list to ScanResult, so a result
        /// taken during a scan keeps growing with it.
        /// </summary>
        private List<ScanItem> m_Items = new List<ScanItem>();

        /// <summary>
        /// Raised once per path, with a null item when the key yields nothing.
        /// </summary>
        public event ScanEngineGotItemDelegate ScanEngineGotItem;

        protected RegistryScanEngine(string name, string nameValue, string versionValue)
        {
            m_Name = name;
            m_NameValue = nameValue;
            m_VersionValue = versionValue;
        }

        /// <summary>
        /// The paths, below HKEY_LOCAL_MACHINE, of the keys that a scan visits, in order.
        /// </summary>
        protected abstract List<string> GetKeyPaths();

        /// <summary>
        /// The paths of the subkeys of parentPath, none where it does not exist.
        /// </summary>
        protected static List<string> GetSubKeyPaths(string parentPath)
        {
            List<string> paths = new List<string>();
            // OpenSubKey gives null for a missing key; using skips Dispose on null, and the check
            // below leaves the list empty.
            using (RegistryKey parent = Registry.LocalMachine.OpenSubKey(parentPath))
            {
                if (parent != null)
                {
                    // Paths join with a backslash: parent SOFTWARE\X and subkey Y give
                    // SOFTWARE\X\Y, which HardwareScanEngine cuts after parentPath.Length + 1 to
                    // test the name.
                    foreach (string name in parent.GetSubKeyNames())
                        paths.Add(parentPath + "\\" + name);
                }
            }
            return paths;
        }

        public Version Version
        {
            // The same 1.0 for every engine.
            get { return new Version(1, 0); }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public ScanStatus Status
        {
            get { return m_Status; }
        }

        public int Count()
        {
            // Enumerates the registry again on each call, so the number can differ from what a
            // later Scan visits.
            return GetKeyPaths().Count;
        }

        public int Count(bool MustBeAccurate)
        {
            // MustBeAccurate is ignored; both overloads do the same full enumeration.
            return Count();
        }

        public void Scan()
        {
            // Resetting here discards a Cancel made before Scan began.
            m_Cancel = false;
            m_Items = new List<ScanItem>();
            m_Status = ScanStatus.Scanning;

            foreach (string path in GetKeyPaths())
            {
                if (m_Cancel)
                {
                    m_Status = ScanStatus.Cancelled;
                    return;
                }

                ScanItem item = null;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path))
                {
                    // The key can be gone between listing and opening; then there is no item, but
                    // the event still fires.
                    object name = key == null ? null : key.GetValue(m_NameValue);
                    if (name != null)
                    {
                        object version = key.GetValue(m_VersionValue);
                        // A missing version becomes "", so serialized items always carry a version
                        // string.
                        item = new ScanItem(name.ToString(), version == null ? "" : version.ToString());
                        m_Items.Add(item);
                    }
                }

                if (ScanEngineGotItem != null)
                    ScanEngineGotItem(this, new ScanEngineGotItemEventArgs(item));
            }

            // A Cancel arriving during the last key still ends as Cancelled, though every item was
            // collected.
            m_Status = m_Cancel ? ScanStatus.Cancelled : ScanStatus.Done;
        }

        public void Cancel()
        {
            m_Cancel = true;
        }

        public ScanResult GetResult()
        {
            // The engine's name becomes the element name in SerializeToXML.
            return new ScanResult(m_Name, m_Items);
        }
    }
}
