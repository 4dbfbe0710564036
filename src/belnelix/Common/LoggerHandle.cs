using System;
using belnelix.Helper;

namespace belnelix.Common
{
    /// <summary>
    /// Writes errors to the log files through Log4NetHelper, prefixed with the caller's tag.
    /// </summary>
    public class LoggerHandle
    {
        public static void Error(string msg, Exception ex, string tag)
        {
            Log4NetHelper.WriteLog(LogTypeEnum.ERROR, $"{tag} {msg}", ex);
        }

        public static void Error(string msg, string tag)
        {
            Log4NetHelper.WriteLog(LogTypeEnum.ERROR, $"{tag} {msg}");
        }

        public static void Error(Exception ex, string msg, string tag)
        {
            Error(msg, ex, tag);
        }
    }
}
