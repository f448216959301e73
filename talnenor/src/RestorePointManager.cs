using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace talnenor
{
    class RestorePointManager
    {
        //system restore point API calls
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct RESTOREPOINTINFO
        {
            internal TypeOfEvent dwEventType;
            internal RestorePtType dwRestorePtType;
            internal UInt64 llSequenceNumber;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string szDescription;
        }

        internal enum TypeOfEvent : int
        {
            BEGIN_SYSTEM_CHANGE = 100,   // Beginning of a system change.
            END_SYSTEM_CHANGE = 101,  // Ending of a system change.
            BEGIN_NESTED_SYSTEM_CHANGE = 102,   // Beginning of a nested system change.
            END_NESTED_SYSTEM_CHANGE = 103   // Ending of a nested system change.
        }

        // System restore types
        internal enum RestorePtType : int
        {
            APPLICATION_INSTALL = 0,   // An application has been newly installed.
            APPLICATION_UNINSTALL = 1,   // An application has been uninstalled.
            RESTORE = 6,   // A system restore.
            CHECKPOINT = 7,   // A checkpoint.
            DEVICE_DRIVER_INSTALL = 10,  // A device driver has been installed.
            FIRSTRUN = 11,  // First run on an operating system.
            MODIFY_SETTINGS = 12,  // A restore point has been created due to changes in the system settings .
            CANCELLED_OPERATION = 13,  // A restore point has been created due to the status of a cancelled application.
            BACKUP_RECOVERY = 14,  // This is an automatically created backup that can be used for recovery.
            MAX_DESC = 64,   // Maximum number of bytes in description.
            MIN_EVENT = 100     // Minimum event code.
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        internal struct SMGRSTATUS
        {
            internal uint nStatus;
            internal UInt64 llSequenceNumber;
        }
        [System.Runtime.InteropServices.DllImport("srclient.dll")]
        static extern bool SRSetRestorePoint(ref RESTOREPOINTINFO pInfo, ref SMGRSTATUS pStatus);

        [System.Runtime.InteropServices.DllImport("srclient.dll")]
        static extern bool SRRemoveRestorePoint(UInt32 nStatus);
        
        static public void DoRestorePoint()
        {
            while (true)
            {
                Cursor.Current = Cursors.WaitCursor;
                CreatingRestorePoint crp = new CreatingRestorePoint ();

                DialogResult r = crp.ShowDialog();

                Cursor.Current = Cursors.Default;
                if (r == DialogResult.OK)
                {
                    MessageBox.Show("System restore point created", "System restore", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Environment.Exit(0);
                    break;
                }
                else
                {
                    DialogResult ret = MessageBox.Show("System restore point could NOT be created, please make sure the system restore feature is activated in your system", "System restore",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    if (ret == DialogResult.Abort) Environment.Exit(-1);
                    if (ret == DialogResult.Ignore) { Environment.Exit(0); break; }
                    if (ret != DialogResult.Retry) break;
                }
            }
        }
        static public bool CreateRestorePoint()
        {
            RESTOREPOINTINFO resPointInfo;
            resPointInfo = new RESTOREPOINTINFO();

            SMGRSTATUS smgrStatus;
            smgrStatus = new SMGRSTATUS();
           
            // initializing the RESTOREPOINTINFO structure for the restore point to be created
            resPointInfo.dwEventType = TypeOfEvent.BEGIN_SYSTEM_CHANGE;
            resPointInfo.dwRestorePtType = RestorePtType.APPLICATION_INSTALL;
            resPointInfo.szDescription = "GalnoTra Restore Point";
            
            bool bStatus = SRSetRestorePoint(ref resPointInfo, ref smgrStatus);
            if (!bStatus)
                return false;

            // for ending a system change
            resPointInfo.dwEventType = TypeOfEvent.END_SYSTEM_CHANGE;

            resPointInfo.llSequenceNumber = smgrStatus.llSequenceNumber;
            //calling api to create a sys restore point
            bStatus = SRSetRestorePoint(ref resPointInfo, ref smgrStatus);
            if (!bStatus)
            {
                SRRemoveRestorePoint((UInt32)smgrStatus.llSequenceNumber);
                return false;
            }
            return true;
        }
    }
}
