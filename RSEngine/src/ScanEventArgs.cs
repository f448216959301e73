using System;

namespace RSEngine
{
    public class ScanEngineGotItemEventArgs : EventArgs
    {
        /// <summary>
        /// The item found, or null where the visited entry held none.
        /// </summary>
        public readonly ScanItem Item;

        public ScanEngineGotItemEventArgs(ScanItem item)
        {
            Item = item;
        }
    }

    public class ScanProgressEventArgs : EventArgs
    {
        public int progress;
    }

    public class ScanEngineCompleteEventArgs : EventArgs
    {
        public IScanEngine Engine;
        public ScanResult Result;
        public bool Cancelled;
    }
}
