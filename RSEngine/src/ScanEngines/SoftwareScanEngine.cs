using System;
using System.Collections.Generic;

namespace RSEngine.ScanEngines
{
    /// <summary>
    /// The installed programs: each subkey of SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall,
    /// named by DisplayName, versioned by DisplayVersion.
    /// </summary>
    public class SoftwareScanEngine : RegistryScanEngine
    {
        public SoftwareScanEngine()
            : base("software", "DisplayName", "DisplayVersion")
        {
        }

        protected override List<string> GetKeyPaths()
        {
            return GetSubKeyPaths(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
        }
    }
}
