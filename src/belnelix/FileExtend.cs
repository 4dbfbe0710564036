/*
 * String helpers for file names: prefixing an application path, and checking for or stripping
 * characters the platform forbids in file names.
 */
using belnelix.Helper;
using System;
using System.IO;

namespace belnelix
{
    public static class FileExtend
    {
        public static string AsFullName(this string fileName)
        {
            // This is plain concatenation, so no separator is inserted between the path and the
            // name.
            return AppHelper.Path() + fileName;
        }

        public static bool IsFileNameValid(this string fileName)
        {
            return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// 去除无效的文件名
        /// </summary>
        public static string RemoveInValidCharInFileName(this string fileName, string spaceReplaceChar = "_")
        {
            if (fileName.Null())
                return "";
            var fileNameTmp = fileName;
            foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
            {
                fileNameTmp = fileNameTmp.Replace(invalidChar.ToString(), "");
            }
            // Spaces are replaced after the invalid characters are removed, so "a:b c.txt" becomes
            // "ab_c.txt" where ':' is invalid.
            return fileNameTmp.Replace(" ", spaceReplaceChar);
        }
    }
}
