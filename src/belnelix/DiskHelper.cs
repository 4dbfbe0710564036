/*
 * Looks up the free bytes on a drive by its root name, or on the drive that holds the entry
 * assembly; -1 means no ready drive had that name.
 */
using System.IO;

namespace belnelix
{
    public class DiskHelper
    {
        public static long GetFreeSpace(string driveName)
        {
            DriveInfo[] dirs = DriveInfo.GetDrives();

            foreach (DriveInfo info in dirs)
            {
                if (info.IsReady)
                {
                    // The match is exact and case-sensitive, so the name must look like C:\ with
                    // its backslash; C: on its own gives -1.
                    if (info.Name == driveName)
                    {
                        return info.TotalFreeSpace;
                    }
                }
            }
            return -1;
        }

        public static long GetCurrentDiskFreeSpace()
        {
            var location = System.Reflection.Assembly.GetEntryAssembly().Location;
            // GetPathRoot gives a root such as C:\, which has the same form as DriveInfo.Name; a
            // UNC root matches no drive and yields -1.
            var driveName = System.IO.Path.GetPathRoot(location);
            return GetFreeSpace(driveName);
        }
    }
}
