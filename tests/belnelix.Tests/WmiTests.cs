/*
 * Tests WmiHelper and SysSetCommonDataEntity against canned data instead of live WMI. The
 * constructor sets BELNELIX_WMI_DIR to a temp folder, and each WMI class is then a JSON array of
 * instances in a file named after the class. xUnit creates a new instance for every test, so each
 * test gets its own folder, and Dispose clears the variable and removes the folder. The second
 * test traces how the entity derives its facts from that data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using belnelix;
using belnelix.Entity;
using belnelix.Helper;
using Newtonsoft.Json.Linq;
using Xunit;

namespace belnelix.Tests
{
    public class WmiTests : IDisposable
    {
        private readonly TempDir dir = new TempDir();

        public WmiTests()
        {
            Environment.SetEnvironmentVariable("BELNELIX_WMI_DIR", dir.Path);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BELNELIX_WMI_DIR", null);
            dir.Dispose();
        }

        private void Write(string wmiClass, string json)
        {
            File.WriteAllText(dir.File(wmiClass + ".json"), json);
        }

        [Fact]
        public void WmiHelperReadsFirstValueLastValueAndEachInstance()
        {
            // Three instances in order; the first has a null Model.
            Write("Win32_DiskDrive", "[{\"Model\":null,\"Size\":1},{\"Model\":\"disk A\",\"Size\":2},{\"Model\":\"disk B\",\"Size\":3}]");

            // WmiIdentifier skips the null and returns the first non-null value, "disk A". An
            // unknown class gives an empty string.
            Assert.Equal("disk A", WmiHelper.WmiIdentifier("Win32_DiskDrive", "Model"));
            Assert.Equal("", WmiHelper.WmiIdentifier("Win32_NoSuchClass", "Model"));
            // QueryInfo with a property name returns the last instance's value, here "3".
            Assert.Equal("3", WmiHelper.QueryInfo("Win32_DiskDrive", "Size"));

            var sizes = new List<string>();
            // The callback overload runs once per instance, in file order.
            WmiHelper.QueryInfo("Win32_DiskDrive", sizes, (mo, list) => list.Add(mo["Size"].ToString()));
            Assert.Equal(new[] { "1", "2", "3" }, sizes);

            var scoped = new List<string>();
            // The overload that takes a namespace reads the same three instances.
            WmiHelper.QueryInfo(@"root\cimv2", "Win32_DiskDrive", scoped, (mo, list) => list.Add(mo["Size"].ToString()));
            Assert.Equal(3, scoped.Count);
        }

        [Fact]
        public void SystemFactsAreComputedFromTheDeviceData()
        {
            Write("Win32_BIOS", "[{\"SMBIOSBIOSVersion\":\"N1ET50W\",\"EmbeddedControllerMajorVersion\":1,\"EmbeddedControllerMinorVersion\":12}]");
            Write("Win32_PhysicalMemory", "[{\"Capacity\":8589934592,\"Speed\":3200},{\"Capacity\":8589934592,\"Speed\":2933}]");
            Write("Win32_Battery", "[{\"EstimatedChargeRemaining\":50,\"BatteryStatus\":1}]");
            Write("BatteryStaticData", "[{\"DesignedCapacity\":50000}]");
            Write("BatteryFullChargedCapacity", "[{\"FullChargedCapacity\":40000}]");
            Write("Win32_PowerPlan", "[{\"ElementName\":\"Power saver\",\"IsActive\":false},{\"ElementName\":\"Balanced\",\"IsActive\":true}]");
            Write("UnitModeData", "[{\"YogaMode\":2,\"FnqMode\":3,\"DDSMode\":9,\"GraphicsMode\":3,\"ItsMode\":1,\"PowerSilder\":4}]");
            // The preload file sits in the application folder as "* Key = value" lines, outside
            // the temp folder, so it is deleted in finally.
            string aod = AppHelper.Path() + "aod.txt";
            File.WriteAllLines(aod, new[] { "* Preload = 21H2.1", "* Language = en-US" });
            try
            {
                // The facts are read back through the entity's JSON form, so the assertions use
                // its JSON key names.
                var facts = JObject.Parse(new SysSetCommonDataEntity().JsonAsString());

                Assert.Equal("N1ET50W", (string)facts["bios_version"]);
                // The EC version is "major.minor": 1 and 12 give "1.12".
                Assert.Equal("1.12", (string)facts["ec_version"]);
                Assert.Equal("21H2.1", (string)facts["preload_version"]);
                Assert.Equal("en-US", (string)facts["preload_language"]);
                Assert.Equal((int)YogaModeKeyEnum.TABLET_MODE, (int)facts["yoga_mode"]);
                Assert.Equal((int)FnqModeKeyEnum.PERFORMANCE_MODE, (int)facts["fnq_mode"]);
                Assert.Equal((int)DDSModeKeyEnum.NOT_DEDFINDED, (int)facts["dds_mode"]);
                Assert.Equal((int)GraphicsModeKeyEnum.HYBIRD_MODE, (int)facts["graphics_mode"]);
                Assert.Equal((int)ItsModeKeyEnum.EXTREME_PERFORMANCE_MODE, (int)facts["its_sence_mode"]);
                Assert.Equal((int)PowerSilderKeyEnum.EFFECTIVE_POWER_MODE_HIGH_PERFORMANCE, (int)facts["power_sider_mode"]);
                Assert.Equal((int)PowerStatusKeyEnum.Battery, (int)facts["power_status_key"]);
                // Remaining capacity is full charge times charge percent: 40000 × 50% = 20000. The
                // ratio is 0.5, and loss is 1 − 40000/50000 = 0.2.
                Assert.Equal(20000, (long)facts["battery_remaining_capacity"]);
                Assert.Equal(0.5m, (decimal)facts["battery_remaining_capacity_ratio"]);
                Assert.Equal(0.2m, (decimal)facts["battery_loss"]);
                // The plan with IsActive true is reported.
                Assert.Equal("Balanced", (string)facts["power_plan"]);
                // Two modules give DUAL channel mode. Total size is 2 × 8589934592 bytes = 16 in
                // GiB. The minimum of speeds 3200 and 2933 is 2933.
                Assert.Equal((int)RamChannelModeKeyEnum.DUAL, (int)facts["ram_channel_mode"]);
                Assert.Equal(16, (int)facts["ram_total_size"]);
                Assert.Equal(2933, (int)facts["ram_minimum_frequency"]);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Width, (int)facts["virtual_resolution_width"]);
                Assert.Equal(1m, (decimal)facts["dpi_vaule"]);

                // BatteryStatus 1 gave Battery above, while 6 gives AC.
                Write("Win32_Battery", "[{\"EstimatedChargeRemaining\":50,\"BatteryStatus\":6}]");
                Assert.Equal((int)PowerStatusKeyEnum.AC, (int)JObject.Parse(new SysSetCommonDataEntity().JsonAsString())["power_status_key"]);
            }
            finally
            {
                File.Delete(aod);
            }
        }
    }
}
