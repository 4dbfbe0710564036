/*
 * Small process-level utilities: new GUID strings, a check for another process with the same name,
 * opening Explorer at a file or folder, and the executing assembly's folder, which is cached in
 * mPath after the first call.
 */
using System;

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace belnelix.Helper
{
    public static class AppHelper
    {
        static string mPath;
        /// <summary>
        /// 获取guid
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GUID(string format="")
        {
            // With the default argument the standard hyphenated form is returned; otherwise format
            // goes to Guid.ToString, so "N" gives 32 digits with no hyphens.
            if (format.Null())
            {
                return Guid.NewGuid().ToString();
            }
            return Guid.NewGuid().ToString(format);
        }
        /// <summary>
        /// 单应用
        /// </summary>
        /// <returns></returns>
        public static bool SingleApp()
        {
            var processes = Process.GetProcesses();
            // The count includes this process, so a value above one means another process has the
            // same name; the match is by name only, not by executable path.
            var sameCount = processes.Where(p => p.ProcessName.Equals(Process.GetCurrentProcess().ProcessName)).Count();

            if (sameCount > 1)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 资源管理器中打开
        /// </summary>
        /// <param name="filePath"></param>
        public static void ExploreFile(string filePath)
        {
            var pro = new Process();
            pro.StartInfo.FileName = "explorer";
            // The "/select," switch makes Explorer open the containing folder with the file
            // highlighted.
            pro.StartInfo.Arguments = "/select," + filePath;
            pro.Start();
            pro.Dispose();
        }

        public static void ExplorePath(string path)
        {
            System.Diagnostics.Process.Start("explorer.exe", path)?.Dispose();
        }

        /// <summary>
        /// 目录
        /// </summary>
        /// <returns></returns>
        public static string Path()
        {
            if (string.IsNullOrEmpty(mPath))
            {
                // The trailing backslash lets callers append a file name directly.
                mPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            }
            return mPath;
        }
    }

}
