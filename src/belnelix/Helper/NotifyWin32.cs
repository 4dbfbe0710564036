/*
 * Gathers the Win32 codes, layouts and user32 imports that a window procedure needs to register
 * for and decode power and device broadcasts. Every DEV_BROADCAST_* layout starts with the same
 * three ints as DEV_BROADCAST_HDR. So lParam can be read as the header first, and its device type,
 * one of the DBT_DEVTYP_* values, tells which layout to read next.
 */
using System;
using System.Runtime.InteropServices;

namespace belnelix.Helper
{
    /// <summary>
    /// Win32 messages, structures and user32 imports for power and device notifications.
    /// </summary>
    public class NotifyWin32
    {
        public const int WM_POWERBROADCAST = 0x0218;
        public const int PBT_APMSUSPEND = 0x0004;
        public const int PBT_APMRESUMEAUTOMATIC = 0x0012;
        public const int PBT_POWERSETTINGCHANGE = 0x8013;

        public const int WM_DEVICECHANGE = 0x0219;
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVTYP_OEM = 0x00000000;
        public const int DBT_DEVTYP_VOLUME = 0x00000002;
        public const int DBT_DEVTYP_PORT = 0x00000003;
        public const int DBT_DEVTYP_DEVICEINTERFACE = 0x00000005;
        public const int DBT_DEVTYP_HANDLE = 0x00000006;

        public const int WM_DISPLAYCHANGE = 0x007E;
        public const int WM_TIMECHANGE = 0x001E;
        public const int WM_QUERYENDSESSION = 0x0011;

        /// <summary>
        /// A Guid cannot be a constant, so these are static fields;
        /// RegisterPowerSettingNotification takes its GUID by ref.
        /// </summary>
        public static Guid GUID_LID_ACTION = new Guid("BA3E0F4D-B817-4094-A2D1-D56379E6A0F3");
        public static Guid GUID_ACDC_POWER_SOURCE = new Guid("5D3E9A59-E9D5-4B00-A6BD-FF34FF516548");
        public static Guid GUID_BATTERY_PERCENTAGE_REMAINING = new Guid("A7AD8041-B45A-4CAE-87A3-EECBB468A9E1");

        /// <summary>
        /// Data is the first byte of a payload DataLength bytes long. With Pack = 4 it sits at
        /// offset 20, after the 16-byte Guid and the 4-byte length, so longer payloads must be read
        /// from there.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct POWERBROADCAST_SETTING
        {
            public Guid PowerSetting;
            public uint DataLength;
            public byte Data;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_HDR
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            /// <summary>
            /// Bit n of the mask stands for drive letter A plus n, so 0x4 is C:.
            /// </summary>
            public int dbch_Unitmask;
            public short dbcv_flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_OEM
        {
            public int dbco_size;
            public int dbco_devicetype;
            public int dbco_reserved;
            public int dbco_identifier;
            public int dbco_suppfunc;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_PORT
        {
            public int dbcp_size;
            public int dbcp_devicetype;
            public int dbcp_reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public byte[] dbcp_name;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_HANDLE
        {
            public int dbch_size;
            public int dbch_devicetype;
            public int dbch_reserved;
            public IntPtr dbch_handle;
            public IntPtr dbch_hdevnotify;
            public Guid dbch_eventguid;
            public int dbch_nameoffset;
            /// <summary>
            /// Like Data in POWERBROADCAST_SETTING, this byte marks where variable-length data
            /// begins rather than holding all of it.
            /// </summary>
            public byte dbch_data;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public byte[] dbcc_name;
        }

        /// <summary>
        /// Returns IntPtr.Zero on failure; SetLastError = true keeps the Win32 error readable
        /// through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid PowerSettingGuid, int Flags);

        /// <summary>
        /// NotificationFilter must point to unmanaged memory holding a filled DEV_BROADCAST_*
        /// layout whose size field is set.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, uint Flags);
    }
}
