/*
 * Directory utilities: ensuring a directory exists, collecting every directory beneath a path, and
 * emptying a directory. Only CheckDirectory logs failures, through LoggerHandle. DelALL reports
 * failure as false, and GetAllDir lets exceptions reach the caller.
 */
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
                // When the Null() check holds, false is returned without trying to create anything
                // or logging.
                if (saveFileDirectory.Null())
                    return false;
                if (Directory.Exists(saveFileDirectory))
                {
                    return true;
                }
                else
                {
                    // CreateDirectory also creates missing parent directories. The Exists check
                    // afterwards confirms the directory is really there.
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
                // Any exception, such as an invalid path or denied access, is logged with the path
                // and turned into false.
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
            // Throws if the path does not exist. The result holds only directories in pre-order,
            // the root first and then each subtree; file entries recurse once and add nothing.
            var attributes = File.GetAttributes(toolDir);
            var isDirectory = attributes.HasFlag(FileAttributes.Directory);
            if (!isDirectory) return mList;
            mList.Add(toolDir);
            var entries = Directory.GetFileSystemEntries(toolDir);
            if (entries.Length > 0)
            {
                foreach (var s in entries) mList.AddRange(GetAllDir(s));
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
                // Deletes the contents but keeps dirPath itself: files first, then each
                // subdirectory recursively. A missing dirPath throws and gives false. A failure
                // midway returns false, and whatever was already deleted stays deleted.
                DirectoryInfo info = new DirectoryInfo(dirPath);
                // 删除文件
                FileInfo[] groupFiles = info.GetFiles();
                foreach (FileInfo file in groupFiles)
                {
                    file.Delete();
                }

                // 删除文件夹
                DirectoryInfo[] directories = info.GetDirectories();
                foreach (DirectoryInfo directory in directories)
                {
                    directory.Delete(true);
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
