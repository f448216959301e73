/*
 * Defines the contract a scan engine meets: identity, status, item counting, running and
 * cancelling a scan, returning a result and reporting each found item.
 */
using System;

namespace RSEngine
{    
    public interface IScanEngine
    {          
        System.Version Version { get; }
        string Name { get; }
        ScanStatus Status { get; }

        int Count();
        int Count(bool MustBeAccurate);
        void Scan();
        void Cancel();        
        ScanResult GetResult();

        event RSEngine.ScanEngineGotItemDelegate ScanEngineGotItem;
        
    }
}
