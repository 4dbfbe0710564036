/*
 * Reads machine facts from two places: user32's EnumDisplaySettings for the display, and WMI for
 * memory, battery, power plan and device modes. Every WMI read goes through Read, which turns each
 * instance into one value with a selector. On any exception Read prints it and returns the list as
 * it stands, and callers then take the first value or aggregate over all. ToLong makes 0 of
 * anything missing or not an integer, and GetMode narrows that number to a defined enum member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;

namespace belnelix.Helper
{
    /// <summary>
    /// Facts about the unit under test: display, memory, battery, power plan and device modes.
    /// None of these throws; a fact that cannot be read gives its empty or default value.
    /// </summary>
    public class UnitInfoHelper
    {
        /// <summary>
        /// WMI scope and class that hold the unit's current modes, one integer property a mode.
        /// </summary>
        private const string ModeWmiScope = @"root\WMI";
        private const string ModeWmiClass = "UnitModeData";

        /// <summary>
        /// -1 asks EnumDisplaySettings for the mode now in use instead of an entry in the display's
        /// mode list.
        /// </summary>
        private const int ENUM_CURRENT_SETTINGS = -1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            /// <summary>
            /// In the native DEVMODE these four display fields share a union with printer fields of
            /// the same total size.
            /// </summary>
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        public class RamInfoEntity
        {
            /// <summary>
            /// Set from the module count alone: two or more modules read true.
            /// </summary>
            public bool IsDualChannel { get; set; }
            /// <summary>
            /// GB
            /// </summary>
            public int TotalSize { get; set; }
            /// <summary>
            /// The lowest speed of the modules, MHz.
            /// </summary>
            public int RamLowHz { get; set; }
        }

        [DllImport("user32", CharSet = CharSet.Ansi)]
        private static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        public static DEVMODE GetCurrentDisplaySettingss()
        {
            var devMode = new DEVMODE();
            // dmSize must hold the struct's size before the call, because EnumDisplaySettings
            // reads it to know which layout it was given.
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            try
            {
                if (!EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref devMode))
                {
                    // A false return yields a zeroed DEVMODE, so every field, dmSize included,
                    // reads 0.
                    devMode = new DEVMODE();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception:" + ExceptionExtend.Info(ex));
            }
            return devMode;
        }

        public static RamInfoEntity GetRamTotalInfo()
        {
            var info = new RamInfoEntity();
            var modules = Read(@"root\cimv2", "Win32_PhysicalMemory", mo => new { Capacity = ToLong(mo["Capacity"]), Speed = ToLong(mo["Speed"]) });
            if (modules.Count > 0)
            {
                info.IsDualChannel = modules.Count > 1;
                // Capacity is in bytes and the division truncates. 8 GiB plus 4 GiB gives
                // 12884901888 / 1073741824 = 12, while 4 GiB plus 2.5 GiB gives 6.
                info.TotalSize = (int)(modules.Sum(m => m.Capacity) / (1024L * 1024 * 1024));
                // A module whose Speed is missing or not numeric counts as 0 and pulls the minimum
                // down to 0.
                info.RamLowHz = (int)modules.Min(m => m.Speed);
            }
            return info;
        }

        public static kernel32dll.BATTERY_INFORMATION GetBatteryInfo()
        {
            // Only the two capacities are filled, each from the first instance of its class, or 0
            // when there is none. The other fields keep their defaults, with the byte arrays null.
            return new kernel32dll.BATTERY_INFORMATION
            {
                DesignedCapacity = (uint)Read(@"root\WMI", "BatteryStaticData", mo => ToLong(mo["DesignedCapacity"])).FirstOrDefault(),
                FullChargedCapacity = (uint)Read(@"root\WMI", "BatteryFullChargedCapacity", mo => ToLong(mo["FullChargedCapacity"])).FirstOrDefault(),
            };
        }

        /// <summary>
        /// The active power plan's name, or empty when none is active.
        /// </summary>
        public static string GetPowerPlan()
        {
            // An active plan with no ElementName gives null, which FirstOrDefault skips as if the
            // plan were inactive.
            return Read(@"root\cimv2\power", "Win32_PowerPlan", mo => Convert.ToBoolean(mo["IsActive"] ?? false) ? mo["ElementName"]?.ToString() : null)
                .FirstOrDefault(name => name != null) ?? string.Empty;
        }

        public static YogaModeKeyEnum GetYogaMode() { return GetMode<YogaModeKeyEnum>("YogaMode"); }
        public static FnqModeKeyEnum GetFnqMode() { return GetMode<FnqModeKeyEnum>("FnqMode"); }
        public static DDSModeKeyEnum GetDDSMode() { return GetMode<DDSModeKeyEnum>("DDSMode"); }
        public static GraphicsModeKeyEnum GetGraphicsMode() { return GetMode<GraphicsModeKeyEnum>("GraphicsMode"); }
        public static ItsModeKeyEnum GetItsMode() { return GetMode<ItsModeKeyEnum>("ItsMode"); }
        public static PowerSilderKeyEnum GetPowerSilder() { return GetMode<PowerSilderKeyEnum>("PowerSilder"); }

        private static T GetMode<T>(string property) where T : struct
        {
            // Only the first UnitModeData instance is read; with none, or with the property
            // missing, the number is 0.
            int mode = (int)Read(ModeWmiScope, ModeWmiClass, mo => ToLong(mo[property])).FirstOrDefault();
            // A number outside T falls back to default(T). If T defines 0, 1 and 2, a reading of 5
            // returns the member for 0, or plain 0 when no member is defined for it.
            return System.Enum.IsDefined(typeof(T), mode) ? (T)System.Enum.ToObject(typeof(T), mode) : default(T);
        }

        private static long ToLong(object value)
        {
            // TryParse sets the out value to 0 when it fails, which covers null, booleans, text
            // and decimals such as "3.5".
            long.TryParse(value?.ToString(), out long number);
            return number;
        }

        private static List<T> Read<T>(string scope, string wmiClass, Func<ManagementObject, T> select)
        {
            var values = new List<T>();
            try
            {
                WmiHelper.QueryInfo(scope, wmiClass, values, (mo, list) => list.Add(select(mo)));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception:" + ExceptionExtend.Info(ex));
            }
            return values;
        }
    }

    public class kernel32dll
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct BATTERY_INFORMATION
        {
            public uint Capabilities;
            public byte Technology;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Chemistry;
            public uint DesignedCapacity;
            public uint FullChargedCapacity;
            public uint DefaultAlert1;
            public uint DefaultAlert2;
            public uint CriticalBias;
            public uint CycleCount;
        }
    }
}
