/*
 * Bit flags whose distinct power-of-two values can be OR-ed together.
 */
using System;
using RSEngine;

namespace RSEngine.ScanEngines
{
    [Flags]
    public enum SLGP_FLAGS
    {
        SLGP_SHORTPATH = 1,
        SLGP_UNCPRIORITY = 2,
        SLGP_RAWPATH = 4
    } 
}
