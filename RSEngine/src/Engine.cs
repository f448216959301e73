using System;
using RSEngine.ScanEngines;

namespace RSEngine
{
    /// <summary>
    /// Entry point of the library: hands out scan instances set up with the standard engines.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// A new instance with the hardware and software engines registered, ready to Start.
        /// </summary>
        public static ScanInstance GetStandardInstance()
        {
            ScanInstance instance = new ScanInstance();
            instance.RegisterEngine(new HardwareScanEngine());
            instance.RegisterEngine(new SoftwareScanEngine());
            return instance;
        }
    }
}
