/*
 * Reads, writes and deletes whole text files as raw strings, YAML or JSON, and appends timestamped
 * log lines. TxtLock maps each resolved full path to one lock object. Each helper's constructor
 * registers its path under the global lockObj, and each file operation then locks that path's
 * object. So within one process, helpers of any of these classes, and YAMLBaseHelper, that point
 * at the same file take turns. Each file operation catches exceptions and reports failure as
 * false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace belnelix
{
    public static class TxtLock
    {
        /// <summary>
        /// Keys are FileInfo.FullName, so relative and absolute spellings of one path share a key,
        /// but keys compare case-sensitively; the values serve only as lock targets.
        /// </summary>
        internal static ConcurrentDictionary<string, object> dicObj = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Guards the check and add of new paths in the constructors.
        /// </summary>
        internal static object lockObj = new object();
    }

    /// <summary>
    /// (数据仓库模式) 文本数据库操作类,对象模式读写
    /// 仅带有文件锁
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class TXTBaseHelper<T> where T : new()
    {
        public string FilePath { get; private set; }

        private readonly string tag = typeof(T).Name;
        public TXTBaseHelper(object _filePath, bool isFileName = true)
        {
            string filePath = "";
            // true resolves _filePath through AsFullName; false takes its text as the path, and
            // FileInfo then resolves a relative path against the current directory.
            if (isFileName)
            {
                filePath = _filePath.ToString().AsFullName();
            }
            else
            {
                filePath = $"{_filePath}";
            }
            // Under the global lock, ContainsKey and TryAdd act as one step, so constructors
            // racing on the same path end up sharing one lock object.
            lock (TxtLock.lockObj)
            {
                var file = new FileInfo(filePath);
                FilePath = file.FullName ?? "";
                if (!TxtLock.dicObj.ContainsKey(FilePath))
                {
                    TxtLock.dicObj.TryAdd(FilePath, new object());
                }
            }
        }

        public bool Get(out string data)
        {
            try
            {
                // The lookup relies on the constructor having registered FilePath; a missing file
                // makes FileStream throw, and the method returns false with empty data.
                lock (TxtLock.dicObj[FilePath])
                {
                    // FileShare.Read lets others read during this read but refuses any opener that
                    // wants to write.
                    using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (TextReader tr = new StreamReader(fs))
                        {
                            data = tr.ReadToEnd();
                            return true;
                        }
                    }
                }
            }
            catch
            {
                data = "";
                return false;
            }
        }

        public bool GetByYaml(out T t)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    string yaml = File.ReadAllText(FilePath);
                    // YamlToModel throws on bad content, so it gives false.
                    t = yaml.YamlToModel<T>();
                    return true;
                }
            }
            catch
            {
                t = default(T);
                return false;
            }
        }
        public bool GetByJson(out T t)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    string json = File.ReadAllText(FilePath);
                    // JsonAsModel logs bad JSON and returns default instead of throwing, so this
                    // gives true with a default object; only read failures give false.
                    t = json.JsonAsModel<T>();
                    return true;
                }
            }
            catch
            {
                t = default(T);
                return false;
            }
        }

        public bool Delete()
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    // File.Delete does not throw for an absent file, so that case also returns
                    // true.
                    File.Delete(FilePath);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool Save(T t)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    // FileMode.Create truncates any existing file, and FileShare.None keeps other
                    // openers out while writing; closing the writer also closes this stream.
                    FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.None);
                    using (TextWriter tw = new StreamWriter(fs))
                    {
                        // A string T is written as is; any other value goes through
                        // JsonAsYamlString, which GetByYaml reads back.
                        tw.Write(t is string ? t.ToString() : t.JsonAsYamlString());
                        tw.Close();
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }

    public class TXTJsonHelper<T> where T : new()
    {
        public string FilePath { get; private set; }

        private readonly string tag = typeof(T).Name;
        public TXTJsonHelper(object _filePath, bool isFileName = true)
        {
            string filePath = "";
            if (isFileName)
            {
                filePath = _filePath.ToString().AsFullName();
            }
            else
            {
                filePath = $"{_filePath}";
            }
            lock (TxtLock.lockObj)
            {
                var file = new FileInfo(filePath);
                FilePath = file.FullName ?? "";
                if (!TxtLock.dicObj.ContainsKey(FilePath))
                {
                    TxtLock.dicObj.TryAdd(FilePath, new object());
                }
            }
        }

        public bool Get(out string data)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    // FileShare.ReadWrite lets other processes hold the file open for writing at
                    // the same time; the per-path lock only orders threads in this process.
                    using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (TextReader tr = new StreamReader(fs))
                        {
                            data = tr.ReadToEnd();
                            return true;
                        }
                    }
                }
            }
            catch
            {
                data = "";
                return false;
            }
        }
        public bool Get(out T t)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (TextReader tr = new StreamReader(fs))
                        {
                            string json = tr.ReadToEnd();
                            // AsModel returns default without throwing on empty or bad JSON, so
                            // such a file still gives true with default(T).
                            t = json.AsModel<T>();
                            return true;
                        }
                    }
                }
            }
            catch
            {
                t = default(T);
                return false;
            }
        }

        public bool Delete()
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    File.Delete(FilePath);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool Save(T t)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    // Overwrites the file, with ReadWrite sharing so readers in other processes
                    // are not locked out.
                    FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    using (TextWriter tw = new StreamWriter(fs))
                    {
                        // JsonAsString output is the form that Get(out T) parses back through
                        // AsModel.
                        tw.Write(t.JsonAsString());
                        tw.Close();
                    }
                    return true;
                }
            }
            catch
            {
                t = default(T);
                return false;
            }
        }
    }

    public class JsonHelper
    {
        public static bool SaveJsonToFile<T>(string filePath, T t)
        {
            try
            {
                // Writes without taking TxtLock, so it is not ordered with the helpers' per-path
                // locks; WriteAllText creates or overwrites the file.
                File.WriteAllText(filePath, t.JsonAsString());
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
    public class TXTLogHelper
    {
        public string FilePath { get; private set; }

        public TXTLogHelper(object _filePath, bool isFileName = true)
        {
            string filePath = "";
            if (isFileName)
            {
                filePath = _filePath.ToString().AsFullName();
            }
            else
            {
                filePath = $"{_filePath}";
            }
            lock (TxtLock.lockObj)
            {
                var file = new FileInfo(filePath);
                FilePath = file.FullName ?? "";
                if (!TxtLock.dicObj.ContainsKey(FilePath))
                {
                    TxtLock.dicObj.TryAdd(FilePath, new object());
                }
            }
        }

        public bool Info(string t)
        {
            try
            {
                // The timestamp is taken before waiting for the lock, so lines from several
                // threads can land slightly out of time order; each line is local time, then
                // |INFO|, then the text.
                var str_info = $"{DateTime.Now.AsString()}|INFO|{t}";
                lock (TxtLock.dicObj[FilePath])
                {
                    // AppendText creates the file if it is missing, and each call adds one line.
                    using (StreamWriter sw = File.AppendText(FilePath))
                    {
                        sw.WriteLine(str_info);
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        public bool Error(string t)
        {
            try
            {
                var str_info = $"{DateTime.Now.AsString()}|ERROR|{t}";
                lock (TxtLock.dicObj[FilePath])
                {
                    using (StreamWriter sw = File.AppendText(FilePath))
                    {
                        sw.WriteLine(str_info);
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        public bool Error(string t, Exception ex)
        {
            try
            {
                // Same layout as Error(string), with |error: and ex.Info() appended.
                var str_info = $"{DateTime.Now.AsString()}|ERROR|{t}|error:{ex.Info()}";
                lock (TxtLock.dicObj[FilePath])
                {
                    using (StreamWriter sw = File.AppendText(FilePath))
                    {
                        sw.WriteLine(str_info);
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
