/*
 * Reads property values from the instances of a WMI class, on the default scope or on a given one.
 * WmiIdentifier returns the first instance value that converts to a non-empty string, and returns
 * an empty string when none does or when WMI fails. The QueryInfo overloads either return one
 * value or pass each instance to a callback. All of them get their instances through
 * GetWMIInstances.
 */
using System;
using System.Management;

namespace belnelix.Helper
{
    public class WmiHelper
    {
        public static string WmiIdentifier(string wmiClass, string wmiProperty)
        {
            string result = string.Empty;
            try
            {
                ManagementClass mc = new ManagementClass(wmiClass);
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (string.IsNullOrEmpty(result))
                    {
                        try
                        {
                            // A null property value makes ToString throw, and the empty catch
                            // skips that instance so the next one is tried.
                            result = mo[wmiProperty].ToString();
                            break;
                        }
                        catch { }
                    }
                }
            }
            catch (Exception)
            {
                // Failures while creating the class or enumerating its instances end here, and the
                // method still returns an empty string.
                Console.WriteLine("identifier: WMI Exception when getting " + wmiClass + ":" + wmiProperty);
            }

            return result;
        }

        /// <summary>
        /// The same info object is passed to every call, so the callback can collect results into
        /// it.
        /// </summary>
        public delegate void WMICallBack<T>(ManagementObject mo, T info);

        public static ManagementObjectCollection GetWMIInstances(string wmiclass)
        {
            ManagementClass mc = new ManagementClass(wmiclass);
            return mc.GetInstances();
        }

        public static ManagementObjectCollection GetWMIInstances(string scop, string wmiclass)
        {
            // scop is given as the scope argument, and null keeps the default get options.
            ManagementClass mc = new ManagementClass(scop, wmiclass, null);
            return mc.GetInstances();
        }

        public static string QueryInfo(string wclass, string key)
        {
            string result = null;
            foreach (ManagementObject share in WmiHelper.GetWMIInstances(wclass))
            {
                // Each pass overwrites result, so the last instance's value wins. No instances
                // gives null, and a null property value throws here.
                result = share[key].ToString();
            }
            return result;
        }

        public static void QueryInfo<T>(string wclass, T info, WMICallBack<T> callback)
        {
            foreach (ManagementObject share in WmiHelper.GetWMIInstances(wclass))
            {
                if(share != null) callback(share, info);
            }
        }

        public static void QueryInfo<T>(string scop, string wclass, T info, WMICallBack<T> callback)
        {
            foreach (ManagementObject share in WmiHelper.GetWMIInstances(scop, wclass))
            {
                if (share != null) callback(share, info);
            }
        }
    }
}
