/*
 * Log levels with explicit values, from FATAL at 1 to DEBUG at 5.
 */
namespace belnelix.Helper
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogTypeEnum
    {
        FATAL = 1,
        ERROR = 2,
        WARN = 3,
        INFO = 4,
        DEBUG = 5,
    }
}
