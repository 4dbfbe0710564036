/*
 * Static helpers for the local file system: hashing files, reading and writing text, copying,
 * moving and deleting files and directory trees, measuring sizes, and rendering directory trees as
 * HTML strings. Hashes come out as lowercase hex. MD5Checker_ETag builds on CalculateMD5 and
 * ByteArrayToString to give a chunked value for large files. Each ListTreeShow overload recurses
 * over subdirectories and threads one growing string through every call, which GetFoldAll starts
 * and returns. Error handling differs per method: some return false, some return empty values, and
 * some throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Text;

namespace belnelix.Helper
{
    /// <summary>
    /// 操作本地文件类
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Get MD5 hash from a file.
        /// </summary>
        /// <param name="filePath">The path of the file.</param>
        /// <returns>The MD5 hash of the file.</returns>
        public static string GetMD5HashFromFile(string filePath)
        {
            // FileShare.ReadWrite lets the file be hashed while another process has it open for
            // writing. The result is 32 lowercase hex characters. Any exception, including a
            // missing file, is rethrown as a plain Exception whose message carries the original
            // message and stack trace.
            try
            {
                //Calculate the file's hash based on MD5
                using (System.IO.FileStream file = new System.IO.FileStream(
                    filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite
                ))
                {
                    System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    byte[] retVal = md5.ComputeHash(file);
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    for (int i = 0; i < retVal.Length; i++)
                    {
                        sb.Append(retVal[i].ToString("x2"));
                    }
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Get MD5 hash from file fail, error:" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gives the same lowercase hex digest as GetMD5HashFromFile, but opens the file with
        /// File.OpenRead and lets exceptions pass unwrapped.
        /// </summary>
        private static string CalculateMD5(FileInfo file)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                using (var stream = File.OpenRead(file.FullName))
                {
                    var hash = md5.ComputeHash(stream);
                    return ByteArrayToString(hash);
                }
            }
        }
        /// <summary>
        /// Writes two lowercase hex digits per byte, so a 16-byte MD5 becomes 32 characters; the
        /// capacity is reserved up front.
        /// </summary>
        private static string ByteArrayToString(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);

            foreach (var b in ba)
                hex.AppendFormat("{0:x2}", b);

            return hex.ToString();
        }

        /// <summary>
        /// 根据文件完整路径获取该文件的大小
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long GetFileSize(string filePath)
        {
            // Length throws FileNotFoundException when the file does not exist.
            FileInfo f = new FileInfo(filePath);
            return (f.Length);
        }

        /// <summary>
        /// 计算文件的ETag格式MD5值，超过10MB时按分块计算
        /// 文件不存在时返回空字符串
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string MD5Checker_ETag(string filePath)
        {
            // A missing file gives an empty string.
            if (!File.Exists(filePath)) return "";
            FileInfo file = new FileInfo(filePath);
            int chunkSize = 10 * 1024 * 1024;
            // Files up to 10 MiB (10,485,760 bytes) get a plain MD5 with no suffix. Larger files
            // are read in 10 MiB chunks, and each chunk's MD5 is kept. The 16-byte digests are
            // concatenated and hashed again, then "-" and the chunk count are appended. A 25 MiB
            // file gives chunks of 10, 10 and 5 MiB, 48 bytes of digests, and a result of the form
            // hex-3.
            if (file.Length <= chunkSize)
            {
                return CalculateMD5(file);
            }
            FileStream stream = File.OpenRead(file.FullName);
            var bytes = new byte[chunkSize];
            long totalFileLength = 0;
            var binaryMd5Array = new List<byte[]>();
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                while (totalFileLength < file.Length)
                {
                    int currentChunkSize = chunkSize;
                    // The last chunk is shortened to what remains, so the loop ends exactly at
                    // file.Length.
                    if (totalFileLength + chunkSize > file.Length)
                    {
                        currentChunkSize = (int)(file.Length - totalFileLength);
                    }
                    stream.Read(bytes, 0, currentChunkSize);
                    // Only the first currentChunkSize bytes of the reused buffer are hashed, so
                    // leftovers from the previous chunk are ignored.
                    byte[] hash = md5.ComputeHash(bytes, 0, currentChunkSize);
                    binaryMd5Array.Add(hash);
                    totalFileLength += currentChunkSize;
                }
                stream.Close();
                var md5Bye = binaryMd5Array.SelectMany(b => b).ToArray();
                var finalMd5Bytes = md5.ComputeHash(md5Bye);
                var resultMD5 = string.Format("{0}-{1}", ByteArrayToString(finalMd5Bytes), binaryMd5Array.Count);
                return resultMD5;
            }
        }

        /// <summary>
        /// 取扩展名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetPostfixStr(string filename)
        {
            //从文件名最后一个小数点的位置开始截取扩展名
            int pos = filename.LastIndexOf(".");
            // Takes everything from the last dot to the end, dot included: a.tar.gz gives .gz, and
            // a name with no dot gives an empty string.
            if (pos < 0) return string.Empty;
            int length = filename.Length;
            string extension = filename.Substring(pos, length - pos);
            return extension;
        }

        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="ContentStr"></param>
        public static void WriteFile(string Path, string ContentStr)
        {
            // FileMode.Create truncates an existing file, and the text is written as UTF-8 without
            // a byte order mark. WriteThrough asks the OS to pass writes straight to disk.
            // FileShare.ReadWrite lets others keep the file open meanwhile.
            using (var fileStream = new FileStream(Path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 4096, FileOptions.WriteThrough))
            {
                using (StreamWriter sw = new StreamWriter(fileStream, new UTF8Encoding(false)))
                {
                    sw.Write(ContentStr);
                    sw.Flush();
                    sw.Close();
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 读取文本文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string ReadFile(string filePath)
        {
            string ContentStr = string.Empty;
            // A missing file yields an empty string rather than an exception. An existing file is
            // read into one buffer sized to its length and decoded as UTF-8.
            if (File.Exists(filePath))
            {
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] bytes = new byte[(int)fileStream.Length];
                    fileStream.Read(bytes, 0, bytes.Length);
                    ContentStr = Encoding.UTF8.GetString(bytes);
                }
            }
            return ContentStr;
        }
        /// <summary>
        /// 文件内加进数据
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="strings"></param>
        public static void FileAdd(string Path, string strings)
        {
            // AppendText creates the file if it is missing and appends UTF-8 text at its end.
            StreamWriter sw = File.AppendText(Path);
            sw.Write(strings);
            sw.Flush();
            sw.Close();
            sw.Dispose();
        }
        /// <summary>
        ///  拷贝文件
        /// </summary>
        /// <param name="OrignFile"></param>
        /// <param name="NewFile"></param>
        public static bool CopyFile(string OrignFile, string NewFile)
        {
            try
            {
                // Overwrites NewFile if it exists; any failure gives false.
                File.Copy(OrignFile, NewFile, true);
                return true;
            }
            catch (Exception)
            { 
                return false;
            }
        }

        /// <summary>
        /// 复制文件到指定目录
        /// </summary>
        /// <param name="sourceFile">源文件的完整路径</param>
        /// <param name="dir">目标目录</param>
        /// <returns></returns>
        public static bool CopyToDir(string sourceFile, string dir)
        {
            // A missing source gives false.
            if (!File.Exists(sourceFile))
            {
                return false;
            }
            if (string.IsNullOrEmpty(sourceFile))
                return false;
            FileInfo finfo = new FileInfo(sourceFile);
            try
            {
                if (!finfo.Exists)
                    return false;
                string targetFile = dir + "//" + finfo.Name;
                // Does not overwrite, so an existing file of the same name in dir throws and gives
                // false.
                File.Copy(sourceFile, targetFile);
                return true;
            }
            catch
            {
                return false;
            } 
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="Path"></param>
        public static bool FileDel(string Path)
        {
            try
            {
                // Returns true both when the file was deleted and when it did not exist. It
                // returns false only if deletion throws.
                if (File.Exists(Path))
                {
                    File.Delete(Path);
                }
                else
                {
                    return true;
                }
                return true;
            }
            catch (Exception)
            {
                return false; 
            }
        }

        /// <summary>
        /// 移动文件
        /// </summary>
        /// <param name="OrignFile"></param>
        /// <param name="NewFile"></param>
        public static bool FileMove(string OrignFile, string NewFile)
        {
            try
            {
                // Any failure gives false, including an existing NewFile or a missing source.
                File.Move(OrignFile, NewFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="Path"></param>
        public static void CreateFolder(string Path)
        {
            // CreateDirectory also creates any missing parent directories.
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
        }
        /// <summary>
        /// 根据文件路径动态创建文件
        /// </summary>
        /// <param name="Path"></param>
        public static void CreateFile(string Path)
        {
            FileInfo finfo = new FileInfo(Path);
            // Creates an empty file only if none exists. The parent directory must already exist,
            // or Create throws; the stream is closed at once so the file is not left locked.
            if (!finfo.Exists)
            {
                FileStream filestream = finfo.Create();
                filestream.Close();
            }
        }

        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="_deleteDir"></param>
        public static void DeleteFolder(string dir, bool _deleteDir = true)
        {
            // A missing dir is ignored. Files are deleted one by one, and each subdirectory is
            // handled recursively with _deleteDir at its default true. With _deleteDir false only
            // the top directory survives, emptied.
            if (Directory.Exists(dir))
            {
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (File.Exists(d))
                        File.Delete(d);
                    else
                        DeleteFolder(d);
                }
                if (_deleteDir)
                {
                    Directory.Delete(dir, true);
                }
            }
        }
        /// <summary>
        /// 拷贝整个目录
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="aimPath"></param>
        public static void CopyDir(string srcPath, string aimPath)
        {
            try
            {
                // 检查目标目录是否以目录分割字符结束，如果不是则添加之
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                    aimPath += Path.DirectorySeparatorChar;
                // 判断目标目录是否存在，如果不存在则新建之
                if (!Directory.Exists(aimPath))
                    Directory.CreateDirectory(aimPath);
                // 得到源目录的文件列表，该里面是包含文件以及目录路径的一个数组
                string[] fileList = Directory.GetFileSystemEntries(srcPath);
                // 遍历文件列表
                foreach (string file in fileList)
                {
                    // 先当作目录处理如果存在这个目录就递归Copy该目录下面的文件
                    if (Directory.Exists(file))
                        CopyDir(file, aimPath + Path.GetFileName(file));
                    // 否则直接Copy文件
                    else
                        File.Copy(file, aimPath + Path.GetFileName(file), true);
                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message is the full text of the original
                // exception, stack trace included.
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// 返回指定目录下的目录树型结构字符串
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static string GetFoldAll(string Path)
        {
            // Lists the subdirectories below Path and their files, but not files that sit directly
            // in Path.
            string Rn = "";
            System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(Path);
            Rn = ListTreeShow(theDir, 0, Rn);
            return Rn;
        }
        /// <summary>
        /// 递归列表目录树
        /// </summary>
        /// <param name="theDir"></param>
        /// <param name="nLevel"></param>
        /// <param name="Rn"></param>
        /// <returns></returns>
        public static string ListTreeShow(DirectoryInfo theDir, int nLevel, string Rn)
        {
            System.IO.DirectoryInfo[] subDirectories = theDir.GetDirectories();
            foreach (DirectoryInfo subdir in subDirectories)
            {
                // Each level adds one │&nbsp; before the marker, and files get one more so they
                // sit under their directory. A top-level folder a holding x.txt gives ├<b>a</b><br
                // />│&nbsp;├x.txt <br />, and a folder b inside a then adds │&nbsp;├<b>b</b><br
                // />.
                if (nLevel == 0)
                {
                    Rn += "├";
                }
                else
                {
                    string tmpstr = "";
                    for (int i = 1; i <= nLevel; i++)
                    {
                        tmpstr += "│&nbsp;";
                    }
                    Rn = Rn + tmpstr + "├";
                }
                Rn = Rn + "<b>" + subdir.Name.ToString() + "</b><br />";
                System.IO.FileInfo[] fileInfo = subdir.GetFiles();
                foreach (System.IO.FileInfo NextFile in fileInfo)  //遍历文件
                {
                    if (nLevel == 0)
                    {
                        Rn += "│&nbsp;├";
                    }
                    else
                    {
                        string tmpstr = "";
                        for (int i = 1; i <= nLevel; i++)
                        {
                            tmpstr += "│&nbsp;";
                        }
                        Rn = Rn + tmpstr + "│&nbsp;├";
                    }
                    Rn = Rn + NextFile.Name.ToString() + " <br />";
                }
                // Recurses after the directory's files, so each subtree follows its parent's
                // entries. Rn is passed in and returned, so the string grows in pre-order.
                Rn = ListTreeShow(subdir, nLevel + 1, Rn);
            }
            return Rn;//返回树型结构
        }


        /// <summary>
        /// 获取模板存放的目录树型下拉菜单
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="DropName"></param>
        /// <param name="tplPath"></param>
        /// <returns></returns>
        public static string GetFoldAll(string Path, string DropName, string tplPath)
        {
            // Opens a select element with an empty placeholder option, fills it through the
            // recursive overload, and closes it. DropName serves as both the name and the id.
            string Rn = "<select name=\"" + DropName + "\" id=\"" + DropName + "\"><option value=\"\">--请选择详细模板--</option>";
            string Rnstr = "";
            System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(Path);
            Rnstr = ListTreeShow(theDir, 0, Rnstr, tplPath);
            return Rn + Rnstr + "</select>";
        }
        /// <summary>
        /// 递归指定目录树型下拉框菜单
        /// </summary>
        /// <param name="theDir"></param>
        /// <param name="nLevel"></param>
        /// <param name="Rn"></param>
        /// <param name="tplPath"></param>
        /// <returns></returns>
        public static string ListTreeShow(DirectoryInfo theDir, int nLevel, string Rn, string tplPath)
        {
            System.IO.DirectoryInfo[] subDirectories = theDir.GetDirectories();
            foreach (DirectoryInfo subdir in subDirectories)
            {
                // Option values use only the immediate directory name, and files use
                // dirname/filename, at every nesting depth.
                Rn = Rn + "<option value=\"" + subdir.Name.ToString() + "\"";
                // Compared case-insensitively with tplPath; a match marks the option as selected.
                if (tplPath.ToLower() == subdir.Name.ToString().ToLower())
                {
                    Rn += " selected ";
                }
                Rn += ">";

                if (nLevel == 0)
                {
                    Rn += "┣";
                }
                else
                {
                    string tmpstr = "";
                    for (int i = 1; i <= nLevel; i++)
                    {
                        tmpstr += "│&nbsp;";
                    }
                    Rn = Rn + tmpstr + "┣";
                }
                Rn = Rn + subdir.Name.ToString() + "</option>";
                System.IO.FileInfo[] fileInfo = subdir.GetFiles();
                foreach (System.IO.FileInfo NextFile in fileInfo)  //遍历文件
                {
                    Rn = Rn + "<option value=\"" + subdir.Name.ToString() + "/" + NextFile.Name.ToString() + "\"";
                    if (tplPath.ToLower() == (subdir.Name.ToString() + "/" + NextFile.Name.ToString()).ToLower())
                    {
                        Rn += " selected ";
                    }
                    Rn += ">";

                    if (nLevel == 0)
                    {
                        Rn += "│&nbsp;├";
                    }
                    else
                    {
                        string tmpstr = "";
                        for (int i = 1; i <= nLevel; i++)
                        {
                            tmpstr += "│&nbsp;";
                        }
                        Rn = Rn + tmpstr + "│&nbsp;├";
                    }
                    Rn = Rn + NextFile.Name.ToString() + "</option>";
                }
                Rn = ListTreeShow(subdir, nLevel + 1, Rn, tplPath);
            }
            return Rn;//返回树型结构
        }

        /// <summary>
        /// 计算目录的大小
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public static long GetDirectoryLength(string dirPath)
        {
            // A missing directory counts as 0. File lengths in bytes are summed over the whole
            // tree by recursing into each subdirectory.
            if (!Directory.Exists(dirPath)) return 0;
            long dirSize = 0;
            DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
            //计算文件大小
            FileInfo[] fileArr = dirInfo.GetFiles(); 
            foreach (FileInfo fileInfo in fileArr)
            {
                dirSize = dirSize + fileInfo.Length;
            }
            //计算子文件夹大小
            DirectoryInfo[] childDirArr = dirInfo.GetDirectories();
            if (childDirArr.Length > 0)
            {
                for (int i = 0; i < childDirArr.Length; i++)
                {
                    dirSize = dirSize + GetDirectoryLength(childDirArr[i].FullName);
                }
            }
            return dirSize;
        }

        /// <summary>
        /// 获取文件属性
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileAttibe(string filePath)
        {
            string str = "";
            System.IO.FileInfo objFI = new FileInfo(filePath);
            // Builds HTML with <br> separators. Length throws if the file does not exist.
            str += "详细路径:" + objFI.FullName + "<br>文件名称:" + objFI.Name + "<br>文件长度:" + objFI.Length.ToString() +
                "字节<br>创建时间" + objFI.CreationTime.ToString() + "<br>最后访问时间:" + objFI.LastAccessTime.ToString() + "<br>修改时间:" + objFI.LastWriteTime.ToString() + "<br>所在目录:" +
                objFI.DirectoryName + "<br>扩展名:" + objFI.Extension;
            return str;
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetFileList(string path)
        {
            List<string> lstFile = new List<string>();
            // A missing path gives an empty list. Each directory's files come before those of its
            // subdirectories, recursively, and directories themselves are not included.
            if (Directory.Exists(path))
            {
                // 获取path目录下所有文件，并且添加到集合中  
                foreach (string file in Directory.GetFiles(path))
                {
                    lstFile.Add(file);
                }
                // 获取path目录下一层所有文件夹，并且添加到集合中  
                foreach (string childPath in Directory.GetDirectories(path))
                {
                    lstFile.AddRange(GetFileList(childPath));
                }
            }
            return lstFile;
        }
        /// <summary>
        /// 是否存在 
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool Exist(string filePath)
        {
            try
            {
                return File.Exists(filePath);
            }
            catch (Exception)
            {
                return false;
            }
        }

    }

}
