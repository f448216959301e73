/*
 * Autoscan modes; the scheduler thread picks when to scan and whether to download.
 */
namespace talnenor
{
    public enum AutoScanBehaviors : int
    {
        disabled = 0,
        autodownload = 1,
        scheduleddownload = 2,
        notifyonly = 3
    }
}
