/*
 * Holds a base entity with an integer Id, a static dictionary and lock object in LiteComm, and a
 * helper that turns a database name into a full file path.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace belnelix
{
    public class LiteDB_BaseEntity
    {
        public int Id { get; set; }
    }
    public static class LiteComm
    {
        internal static ConcurrentDictionary<string, object> dicObj = new ConcurrentDictionary<string, object>();
        internal static object lockObj = new object();
    }
    /// <summary>
    /// LiteDB 数据库辅助类
    /// </summary>
    public class LiteDBHelper
    {
        /// <summary>
        /// 获取数据库文件完整路径
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <returns></returns>
        public static string GetFileFullPath(object dbName)
        {
            // Formatting with {0} turns a null name into an empty string before AsFullName runs.
            return string.Format("{0}", dbName).AsFullName();
        }
    }
}
