// Stand-in for the Windows API Code Pack's PowerManager, which NuGet does not serve. It answers
// from the battery in the WMI stand-in's instance data (Win32_Battery): no instance means no
// battery; EstimatedChargeRemaining is the percent; BatteryStatus 2 (on AC), 6 to 9 (charging)
// or none means AC.
using System;
using System.Management;

namespace Microsoft.WindowsAPICodePack.ApplicationServices
{
    public enum PowerSource
    {
        AC = 0,
        Battery = 1,
        Ups = 2,
    }

    public static class PowerManager
    {
        public static bool IsBatteryPresent
        {
            get { return Battery() != null; }
        }

        public static int BatteryLifePercent
        {
            get { return Convert.ToInt32(Battery()?["EstimatedChargeRemaining"] ?? 0); }
        }

        public static PowerSource PowerSource
        {
            get
            {
                var status = Battery()?["BatteryStatus"];
                int code = Convert.ToInt32(status ?? 2);
                return code == 2 || (code >= 6 && code <= 9) ? PowerSource.AC : PowerSource.Battery;
            }
        }

        private static ManagementObject Battery()
        {
            foreach (ManagementObject battery in new ManagementClass("Win32_Battery").GetInstances())
            {
                return battery;
            }
            return null;
        }
    }
}
