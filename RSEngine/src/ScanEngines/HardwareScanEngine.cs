using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RSEngine.ScanEngines
{
    /// <summary>
    /// The installed device drivers: each numbered subkey of a device class under
    /// SYSTEM\CurrentControlSet\Control\Class, named by DriverDesc, versioned by DriverVersion.
    /// </summary>
    public class HardwareScanEngine : RegistryScanEngine
    {
        private const string ClassKey = @"SYSTEM\CurrentControlSet\Control\Class";

        public HardwareScanEngine()
            : base("hardware", "DriverDesc", "DriverVersion")
        {
        }

        protected override List<string> GetKeyPaths()
        {
            List<string> drivers = new List<string>();
            foreach (string deviceClass in GetSubKeyPaths(ClassKey))
            {
                // A class key also holds keys such as Properties; drivers are the NNNN ones.
                foreach (string path in GetSubKeyPaths(deviceClass))
                {
                    if (Regex.IsMatch(path.Substring(deviceClass.Length + 1), @"^\d{4}$"))
                        drivers.Add(path);
                }
            }
            return drivers;
        }
    }
}
