/*
 * Stores an object of type T as a YAML file and reads it back, using the same per-path locks in
 * TxtLock as the text helpers. The constructor registers the resolved path, and Get, Delete and
 * Save then lock that path's object. Each failure is logged through LoggerHandle and raised as
 * OnYAMLError, with a prefix that names the operation, and the method returns false instead of
 * throwing.
 */
using belnelix.Common;
using System;
using System.IO;

namespace belnelix
{
    public class YAMLBaseHelper<T> where T : new()
    {
        public event DelegateOnYAMLError OnYAMLError;
        private void FireError(string error)
        {
            LoggerHandle.Error(error, "[GARVERA.Client.Connect]");
            // Handlers run on the failing call's thread after the lock is released, since each
            // catch lies outside its lock block; with no subscribers, only the log entry is made.
            OnYAMLError?.Invoke(error);
        }
        public string FilePath { get; private set; }

        private readonly string tag = typeof(T).Name;
        public YAMLBaseHelper(object _filePath, bool isFileName = true)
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
                    // A missing or unreadable file throws here, which fires get error and returns
                    // false with empty data.
                    data = System.IO.File.ReadAllText(FilePath);
                    return true;
                }
            }
            catch (Exception ex)
            {
                FireError("get error :" + ex.Info());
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
                            string yaml = tr.ReadToEnd();
                            // YamlToModel throws on bad content, so it is reported and gives false.
                            t = yaml.YamlToModel<T>();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FireError("get error :" + ex.Info());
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
                    // Deleting an absent file does not throw, so it returns true.
                    return true;
                }
            }
            catch (Exception ex)
            {
                FireError("delete error :" + ex.Info());
                return false;
            }
        }

        public bool Save(T t)
        {
            try
            {
                lock (TxtLock.dicObj[FilePath])
                {
                    // Truncates any existing file; the JsonAsYamlString output written below is
                    // what Get(out T) reads back through YamlToModel.
                    FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    using (TextWriter tw = new StreamWriter(fs))
                    {
                        tw.Write(t.JsonAsYamlString());
                        tw.Close();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                FireError("save error :" + ex.Info());
                t = default(T);
                return false;
            }
        }
    }
}
