/*
 * A generic store over a LiteDB file for one entity type. The constructor resolves the file path,
 * upgrades the file the first time that path is seen in this process, and registers a per-file
 * lock object in LiteComm.dicObj. Every operation then locks that object, opens a LiteDatabase on
 * the path, works on T's collection and disposes the database. Errors are reported through onError
 * and turned into false, -1 or null results. Only the constructor lets an exception escape.
 * Helpers for the same file share one lock, so their calls run one at a time within this process.
 */
using LiteDB;
using LiteDB.Engine;
using belnelix.Helper;
using SharedGarveraEntity.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace belnelix
{
    /// <summary>
    /// T must derive from LiteDB_BaseEntity, which supplies the Id that Insert(T) resets.
    /// </summary>
    public class LiteDB_BaseHelper<T> where T : LiteDB_BaseEntity
    {


        /// <summary>
        /// The raised message carries the caller's error text, plus the exception. BeginInvoke
        /// runs the handler asynchronously, so it may fire after the failing call has already
        /// returned.
        /// </summary>
        private void InvokeError(string error, Exception ex) {
              // Example message for entity type Order: "db:Order-path:<full path>,error:insert
              // 失败", with the exception passed as the second argument.
              onError?.BeginInvoke("db:"+tag+"-path:"+FilePath+",error:"+error, ex, null, null);
        }
        /// <summary>
        /// Subscribers receive the composed message and the caught exception.
        /// </summary>
        public event DelegateOnError onError;
        /// <summary>
        /// 文件完整路径
        /// </summary>
        public string FilePath { get; private set; } = null;

        /// <summary>
        /// The entity type's name, used only to label error messages.
        /// </summary>
        private readonly string tag = typeof(T).Name;
        /// <summary>
        /// 新建数据文件通用类
        /// </summary>
        /// <param name="_filePath">完整的文件路径</param>
        /// <param name="enumLiteDBFileType"></param>
        public LiteDB_BaseHelper(object _filePath, EnumLiteDBFileType enumLiteDBFileType = EnumLiteDBFileType.OnlyFileName)
        {
            string str = "";
            // OnlyFileName sends the value through LiteDBHelper.GetFileFullPath; every other mode
            // uses the value's text as the path itself.
            if (enumLiteDBFileType == EnumLiteDBFileType.OnlyFileName)
            {
                str = LiteDBHelper.GetFileFullPath(_filePath);
            }
            else
            {
                str = $"{_filePath}";
            }
            // A global lock, so two helpers built at the same time cannot both upgrade the same
            // file or race while registering it.
            lock (LiteComm.lockObj)
            {
                try
                {
                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(str);
                    // FullName turns a relative path into an absolute one, so different relative
                    // spellings of one file share a single dictionary key.
                    this.FilePath = fileinfo.FullName ?? "";
                    if (!LiteComm.dicObj.ContainsKey(this.FilePath))
                    {
                        // Upgrade brings an older-format file to the current engine format. It
                        // runs only for a path not yet registered, so later helpers for the same
                        // file skip it.
                        LiteEngine.Upgrade(this.FilePath);
                        LiteComm.dicObj.TryAdd(this.FilePath, new object());
                    }
                }
                catch
                {
                    // The exception is rethrown with its original stack, and the lock statement
                    // still releases LiteComm.lockObj.
                    throw;
                }
            }
        }

        /// <summary>
        /// 增加索引
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <param name="keySelector"></param>
        public void EnsureIndex<K>(Expression<Func<T, K>> keySelector)
        {
            try
            {
                // The dictionary lookup throws if the path was never registered; because it sits
                // inside the try, that becomes an onError report. No database connection is kept
                // between calls.
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var tb = db.GetCollection<T>();
                        tb.EnsureIndex(keySelector);
                    }
                }
            }
            catch (Exception ex)
            {
                InvokeError("EnsureIndex 失败", ex);
            }
        }
        /// <summary>
        /// 更新单个数据记录
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public bool Update(T ret)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using(var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // A true result means no exception occurred, not that a record with ret's
                        // Id existed; col.Update's own result is not used.
                        col.Update(ret);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                InvokeError("UpdateById 失败", ex);
                return false;
            }
        }
        /// <summary>
        /// 获取全部
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool GetList(out List<T> data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // The results are copied into a list before the using block disposes the
                        // database.
                        data = col.FindAll().ToList();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                InvokeError("get 失败", ex);
                data = null;
                return false;
            }
        }

        /// <summary>
        /// 获取记录
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool GetListOrderDes<K>(Expression<Func<T, bool>> predicate, out List<T> data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // Skip 0 with a limit of int.MaxValue returns every matching record; an
                        // empty list means none matched.
                        data = col.Find(predicate, 0, int.MaxValue).ToList();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                InvokeError("get 失败", ex);
                data = null;
                return false;
            }
        }

        /// <summary>
        /// 获取记录
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <param name="keySelector"></param>
        /// <returns></returns>
        public bool Get<K>(Expression<Func<T, K>> keySelector, out List<T> data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        data = col.FindAll().ToList();
                    }
                }
                // ToList never returns null, so this is true whenever no exception occurred,
                // including for an empty collection.
                return data != null;
            }
            catch (Exception ex)
            {
                InvokeError("get 失败", ex);
                data = null;
                return false;
            }
        }
        /// <summary>
        /// 获记录数量
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // A failure returns -1, which callers can tell apart from an empty
                        // collection's 0.
                        return col.Count();
                    }
                }
            }
            catch (Exception ex)
            {
                InvokeError("get Count", ex);
                return -1;
            }
        }
        /// <summary>
        /// 获记录数量
        /// </summary>
        /// <returns></returns>
        public int Count(Expression<Func<T, bool>> predicate)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        return col.Count(predicate);
                    }
                }
            }
            catch (Exception ex)
            {
                InvokeError("get Count", ex);
                return -1;
            }
        }

        /// <summary>
        /// 插入一批数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Insert(IEnumerable<T> data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // The whole batch goes in a single Insert call.
                        col.Insert(data);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                InvokeError("insert 失败", ex);
                return false;
            }
        }
        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Insert(T data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // Setting Id to 0 makes LiteDB assign a new automatic id. This changes the
                        // caller's object, and inserting the same object twice creates two
                        // records.
                        data.Id = 0;
                        col.Insert(data);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                InvokeError("insert 失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 存在检查
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool Exist(Expression<Func<T, bool>> predicate)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        return col.Exists(predicate);
                    }

                }
            }
            catch (Exception ex)
            {
                // The expression's text is included in the error message.
                InvokeError($"Exist Expression:{predicate}", ex);
                return false;
            }
        }

        /// <summary>
        /// 根据id进行删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // A true result means no exception occurred, also when no record had this
                        // id; col.Delete's own result is not used.
                        col.Delete(id);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                InvokeError($"Delete id:{id}失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取单个记录
        /// </summary>
        /// <param name="predicate"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Get(Expression<Func<T, bool>> predicate, out T data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // FindOne gives null when nothing matches, and this still returns true, so
                        // callers must check data for null.
                        data = col.FindOne(predicate);
                        return true;
                    }

                }
            }
            catch (Exception ex)
            {
                InvokeError($"Get {predicate}失败", ex);
                data = null;
                return false;
            }
        }
        /// <summary>
        /// 获取单个记录
        /// </summary>
        /// <param name="predicate"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool GetList(Expression<Func<T, bool>> predicate, out List<T> data)
        {
            try
            {
                lock (LiteComm.dicObj[FilePath])
                {
                    using (var db = new LiteDatabase(FilePath))
                    {
                        var col = db.GetCollection<T>();
                        // All matching records are returned; an empty list with true means none
                        // matched.
                        data = col.Find(predicate, 0, int.MaxValue).ToList();
                        return true;
                    }

                }
            }
            catch (Exception ex)
            {
                InvokeError($"Get {predicate}失败", ex);
                data = null;
                return false;
            }
        }
    }
}
