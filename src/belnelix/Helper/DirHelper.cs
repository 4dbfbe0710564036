using belnelix.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace belnelix.Helper
{
    public static class DirHelper
    {
        /// <summary>
        /// 判断路径存在，不存在，创建
        /// </summary>
        /// <param name="saveFileDirectory"></param>
        /// <returns></returns>
        public static bool CheckDirectory(string saveFileDirectory)
        {
            try
            {
                if (saveFileDirectory.Null())
                    return false;
                if (Directory.Exists(saveFileDirectory))
                {
                    return true;
                }
                else
                {
                    Directory.CreateDirectory(saveFileDirectory);
                    if (Directory.Exists(saveFileDirectory))
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                belnelix.Common.LoggerHandle.Error(ex, $"CheckDirectory {saveFileDirectory}", "[GARVERA.Client.Connect]");
                return false;
            }
        }
        /// <summary>
        /// 递归获取目录下所有文件
        /// </summary>
        /// <param name="toolDir"></param>
        /// <returns></returns>
        public static List<string> GetAllDir(string toolDir)
        {
            List<String> mList = new List<string>();
            var csList = File.GetAttributes(toolDir);
            var b = (csList.HasFlag(FileAttributes.Directory));
            if (!b) return mList;
            mList.Add(toolDir);
            var csCandidateDirs = Directory.GetFileSystemEntries(toolDir);
            if (csCandidateDirs.Length > 0)
            {
                foreach (var s in csCandidateDirs) mList.AddRange(GetAllDir(s));
            }
            return mList;
        }

        /// <summary>
        ///  删除文件夹及其内容
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public static bool DelALL(string dirPath)
        {
            try
            {
                DirectoryInfo info = new DirectoryInfo(dirPath);
                // 删除文件
                FileInfo[] groupFiles = info.GetFiles();
                foreach (FileInfo file2 in groupFiles)
                {
                    file2.Delete();
                }

                // 删除文件夹
                DirectoryInfo[] directories = info.GetDirectories();
                foreach (DirectoryInfo info2 in directories)
                {
                    info2.Delete(true);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
