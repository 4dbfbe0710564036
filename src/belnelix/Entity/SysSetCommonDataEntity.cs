/*
 * Collects a snapshot of the machine's settings and hardware state into read-only properties with
 * JSON names, for serialization with Json.NET. Most getters query WMI, the culture, the power
 * manager, the screen or helper methods each time they are read. Display mode, battery information
 * and RAM information are read once into static fields when the type is first used, and several
 * properties are derived from those cached values. The preload version and language come from
 * key/value lines in report files in the application folder. Every setter is private and empty, so
 * assigning or deserializing a value has no effect.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.ApplicationServices;

using Newtonsoft.Json;

namespace belnelix.Entity
{
    /// <summary>
    /// 系统设置信息
    /// </summary>
    public class SysSetCommonDataEntity
    {
        #region 基础属性
        /// <summary>
        /// Ordered list of report files to search. The first matching line found in any file
        /// decides the result, so later files are consulted only when earlier ones are missing or
        /// have no match.
        /// </summary>
        private List<string> _aodCheckList;
        private string _mfgstatzipPath;
        private string _mfgstatPath;
        private string _aodDefaultPath;
        /// <summary>
        /// Captured once per process, so later resolution changes are not seen. DpiVaule divides
        /// this snapshot's dmPelsWidth by the live primary screen width, for example 3840 / 2560 =
        /// 1.5, and returns 0 when the screen width is 0. MonitorRefreshRate returns its
        /// dmDisplayFrequency.
        /// </summary>
        private static Helper.UnitInfoHelper.DEVMODE _currentDisplaySettings = Helper.UnitInfoHelper.GetCurrentDisplaySettingss();
        /// <summary>
        /// Battery snapshot taken once per process. Remaining capacity is BatteryLifePercent ×
        /// FullChargedCapacity / 100, for example 80 and 50000 give 40000. Loss is 1 −
        /// FullChargedCapacity / DesignedCapacity rounded to 5 places, for example 45000 / 50000
        /// gives 0.1, and a zero design capacity gives 0. All three battery properties return 0
        /// when no battery is present.
        /// </summary>
        private static Helper.kernel32dll.BATTERY_INFORMATION _batteryInfo = Helper.UnitInfoHelper.GetBatteryInfo();
        /// <summary>
        /// RAM snapshot taken once per process. Channel mode is DUAL when IsDualChannel is set and
        /// SINGLE otherwise. Total size and minimum frequency are returned as stored.
        /// </summary>
        private static Helper.UnitInfoHelper.RamInfoEntity _ramTotalInfo = Helper.UnitInfoHelper.GetRamTotalInfo();
        public string Version { get; private set; }

        /// <summary>
        /// The preload report files are read from the application's folder, in this order.
        /// </summary>
        public SysSetCommonDataEntity()
        {
            // The folder path is joined by plain concatenation, so Path() must already end with a
            // directory separator for the file to resolve inside that folder.
            _aodDefaultPath = Helper.AppHelper.Path() + "aod.txt";
            _mfgstatPath = Helper.AppHelper.Path() + "mfgstat.txt";
            // The order matters: aod.txt is searched before mfgstat.txt.
            _aodCheckList = new List<string> { _aodDefaultPath, _mfgstatPath };
        }
        #endregion

        #region 设置项

        /// <summary>
        /// Bios版本
        /// </summary>
        [JsonProperty("bios_version")]
        public string BiosVersion { get { return Helper.WmiHelper.WmiIdentifier("Win32_BIOS", "SMBIOSBIOSVersion"); } private set { } }

        /// <summary>
        /// 固件版本
        /// </summary>
        [JsonProperty("ec_version")]
        public string EcVersion { get { return Helper.WmiHelper.WmiIdentifier("Win32_BIOS", "EmbeddedControllerMajorVersion") + "." + Helper.WmiHelper.WmiIdentifier("Win32_BIOS", "EmbeddedControllerMinorVersion"); } private set { } }

        /// <summary>
        /// 运行语言id
        /// </summary>
        [JsonProperty("system_language")]
        public int SystemLanguage { get { return CultureInfo.InstalledUICulture.LCID; } private set { } }

        /// <summary>
        /// AOD预装版本
        /// </summary>
        [JsonProperty("preload_version")]
        public string PreloadVersion
        {
            get
            {
                try
                {
                    // Returns from inside the loop on the first matching line, so one match ends
                    // the search across all files.
                    foreach (var item in _aodCheckList)
                    {
                        if (File.Exists(item))
                        {
                            var strLines = File.ReadAllLines(item);
                            foreach (string line in strLines)
                            {
                                // Matching is a case-insensitive substring test, so a line such as
                                // "* Preload = ABC" or "** REPORT=X" qualifies.
                                if (line.ToLower().Contains("* report") || line.ToLower().Contains("* preload"))
                                {
                                    // Only the text between the first and second '=' is kept. For
                                    // example, "* Preload = A=B" yields "A".
                                    var tempArr = line.Split('=');
                                    // A matching line without '=' returns "N/A" at once; the
                                    // search does not go on to the next file.
                                    return tempArr.Length > 1 ? tempArr[1].Trim() : "N/A";
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // I/O errors are written to the console and swallowed, then the getter falls
                    // through to "N/A".
                    Console.WriteLine("Exception:" + ExceptionExtend.Info(ex));
                }
                // Also the result when no listed file exists or no line matches.
                return "N/A";
            }

            // Empty setter, so the value is always recomputed from the files.
            private set { }
        }

        /// <summary>
        /// 预装系统语言
        /// </summary>
        [JsonProperty("preload_language")]
        public string PreloadLanguage
        {
            get
            {
                try
                {
                    // Same file order and early-return rule as PreloadVersion, but keyed on "*
                    // language".
                    foreach (var item in _aodCheckList)
                    {
                        if (File.Exists(item))
                        {
                            var strLines = File.ReadAllLines(item);
                            foreach (string line in strLines)
                            {
                                if (line.ToLower().Contains("* language"))
                                {
                                    var tempArr = line.Split('=');
                                    // Same split rule: the second '=' segment, trimmed, or "N/A"
                                    // when the line has no '='.
                                    return tempArr.Length > 1 ? tempArr[1].Trim() : "N/A";
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception:" + ExceptionExtend.Info(ex));
                }
                return "N/A";
            }
            private set { }
        }

        /// <summary>
        /// Yoga模式
        /// </summary>
        [JsonProperty("yoga_mode")]
        public Helper.YogaModeKeyEnum YogaMode { get { return Helper.UnitInfoHelper.GetYogaMode(); } private set { } }

        /// <summary>
        /// Fn Q键模式
        /// </summary>
        [JsonProperty("fnq_mode")]
        public Helper.FnqModeKeyEnum FnqMode { get { return Helper.UnitInfoHelper.GetFnqMode(); } private set { } }

        /// <summary>
        /// DDS模式
        /// </summary>
        [JsonProperty("dds_mode")]
        public Helper.DDSModeKeyEnum DdsMode { get { return Helper.UnitInfoHelper.GetDDSMode(); } private set { } }

        /// <summary>
        /// 图形模式
        /// </summary>
        [JsonProperty("graphics_mode")]
        public Helper.GraphicsModeKeyEnum GraphicsMode { get { return Helper.UnitInfoHelper.GetGraphicsMode(); } private set { } }

        /// <summary>
        /// ITS SENCE模式
        /// </summary>
        [JsonProperty("its_sence_mode")]
        public Helper.ItsModeKeyEnum ItsSenceMode { get { return Helper.UnitInfoHelper.GetItsMode(); } private set { } }

        /// <summary>
        /// 电源连接状态
        /// </summary>
        [JsonProperty("power_status_key")]
        public Helper.PowerStatusKeyEnum PowerStatus
        {
            get
            {
                Helper.PowerStatusKeyEnum powerStatusKeyEnum;
                // The power source's underlying value is shifted up by one, turned into a numeric
                // string and parsed into PowerStatusKeyEnum. For example, value 0 becomes "1" and
                // maps to the member whose value is 1. The default member is used only if parsing
                // fails.
                return Enum.TryParse<Helper.PowerStatusKeyEnum>((((int)PowerManager.PowerSource) + 1).ToString(), out powerStatusKeyEnum) ? powerStatusKeyEnum : default(Helper.PowerStatusKeyEnum);
            }
            private set { }
        }

        /// <summary>
        /// 当前电量值
        /// </summary>
        [JsonProperty("battery_remaining_capacity")]
        public long BatteryRemainingCapacity { get { return PowerManager.IsBatteryPresent ? ((PowerManager.BatteryLifePercent) * _batteryInfo.FullChargedCapacity / 100) : 0; } private set { } }

        /// <summary>
        /// 当前电量值占比
        /// </summary>
        [JsonProperty("battery_remaining_capacity_ratio")]
        public decimal BatteryRemainingCapacityRatio { get { return PowerManager.IsBatteryPresent ? Math.Round(((decimal)(PowerManager.BatteryLifePercent) / 100), 5) : 0; } private set { } }

        /// <summary>
        /// 电池设计损耗
        /// </summary>
        [JsonProperty("battery_loss")]
        public decimal BatteryLoss { get { return PowerManager.IsBatteryPresent ? _batteryInfo.DesignedCapacity == 0 ? 0 : Math.Round((1 - (decimal)_batteryInfo.FullChargedCapacity / _batteryInfo.DesignedCapacity), 5) : 0; } private set { } }


        /// <summary>
        /// 电源计划
        /// </summary>
        [JsonProperty("power_plan")]
        public string PowerPlan { get { return Helper.UnitInfoHelper.GetPowerPlan(); } private set { } }

        [JsonProperty("power_sider_mode")]
        public Helper.PowerSilderKeyEnum PowerSilderMode
        {
            get
            {
                // Queried from the helper on every read, not cached.
                return Helper.UnitInfoHelper.GetPowerSilder();
            }
            private set { }
        }


        /// <summary>
        /// 虚拟分辨率宽度
        /// </summary>
        [JsonProperty("virtual_resolution_width")]
        public int VirtualResolutionWidth { get { return Screen.PrimaryScreen.Bounds.Width; } private set { } }
        /// <summary>
        /// 虚拟分辨率高度
        /// </summary>
        [JsonProperty("virtual_resolution_height")]
        public int VirtualResolutionHeight { get { return Screen.PrimaryScreen.Bounds.Height; } private set { } }

        /// <summary>
        /// DPI数值(使用设置中的DPI数值来计算)
        /// </summary>
        [JsonProperty("dpi_vaule")]
        public decimal DpiVaule { get { return Screen.PrimaryScreen.Bounds.Width == 0 ? 0 : Math.Round(((decimal)_currentDisplaySettings.dmPelsWidth / Screen.PrimaryScreen.Bounds.Width), 5); } private set { } }

        /// <summary>
        /// 屏幕刷新率
        /// </summary>
        [JsonProperty("monitor_refresh_rate")]
        public int MonitorRefreshRate { get { return _currentDisplaySettings.dmDisplayFrequency; } private set { } }

        /// <summary>
        /// 内存通道数
        /// </summary>
        [JsonProperty("ram_channel_mode")]
        public Helper.RamChannelModeKeyEnum RamChannelMode { get { return _ramTotalInfo.IsDualChannel ? Helper.RamChannelModeKeyEnum.DUAL : Helper.RamChannelModeKeyEnum.SINGLE; } private set { } }

        /// <summary>
        /// 内存大小
        /// </summary>
        [JsonProperty("ram_total_size")]
        public int RamTotalSize { get { return _ramTotalInfo.TotalSize; } private set { } }

        /// <summary>
        /// 最低配置频率
        /// </summary>
        [JsonProperty("ram_minimum_frequency")]
        public int RamMinimumFrequency { get { return _ramTotalInfo.RamLowHz; } private set { } }

        #endregion
    }
}
