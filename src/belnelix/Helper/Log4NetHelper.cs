/*
 * Sends program messages to log4net with the current process name as a prefix. The static
 * constructor runs before the first use of any member. It loads a configuration embedded in the
 * assembly unless that repository is already configured. ChangeLog4NetOutputPath lets callers
 * point two named file appenders at a given directory. WriteLog picks the log4net level from a
 * LogTypeEnum value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;

namespace belnelix.Helper
{
    public class Log4NetHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Read once, when the class is first used.
        /// </summary>
        private static readonly string moduleName = Process.GetCurrentProcess().ProcessName;

        /// <summary>
        /// Applies the configuration embedded in the library, unless the caller configured log4net.
        /// </summary>
        static Log4NetHelper()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var repository = LogManager.GetRepository(assembly);
            // Skipping when already configured leaves a host's own log4net setup as it is. The
            // resource name must match the embedded file's manifest name.
            if (!repository.Configured)
            {
                using (var config = assembly.GetManifestResourceStream("belnelix.log4net.config"))
                {
                    XmlConfigurator.Configure(repository, config);
                }
            }
        }
        public static void ChangeLog4NetOutputPath(string logsDir)
        {
            // Only appenders named infoAppender and exceptionAppender are affected. With logsDir
            // set to logs, they write to logs\garvera-tool-info.log and
            // logs\garvera-tool-exception.log.
            ChangeLogPath(new Dictionary<string, string>()
            {
                 {"infoAppender",Path.Combine(logsDir, "garvera-tool-info.log") },
                 {"exceptionAppender",Path.Combine(logsDir, "garvera-tool-exception.log") }
            });
        }
        private static void ChangeLogPath(Dictionary<string, string> logFilePairs)
        {
            if (logFilePairs == null || logFilePairs.Count == 0) return;
            // Appenders that are not FileAppender, or whose names are not in the map, are left as
            // they are. A null or empty map returns at once.
            foreach (var appender in LogManager.GetRepository().GetAppenders())
            {
                if (appender != null && appender is FileAppender && logFilePairs.ContainsKey(appender.Name))
                {
                    var fileAppender = appender as FileAppender;
                    fileAppender.File = logFilePairs[appender.Name];
                    // ActivateOptions makes the new File path take effect; setting the property
                    // alone does not reopen the file.
                    fileAppender.ActivateOptions();
                }
            }
        }

        /// <summary>
        /// 写日志文件
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="msg"></param>
        public static void WriteLog(LogTypeEnum logType, string msg)
        {
            // In a process named tool, msg hello becomes "[tool] | hello". A LogTypeEnum value
            // with no case here is dropped without logging.
            msg = "[" + moduleName + "] | " + msg;
            switch (logType)
            {
                case LogTypeEnum.DEBUG:
                    _logger.Debug(msg);
                    break;
                case LogTypeEnum.ERROR:
                    _logger.Error(msg);
                    break;
                case LogTypeEnum.FATAL:
                    _logger.Fatal(msg);
                    break;
                case LogTypeEnum.INFO:
                    _logger.Info(msg);
                    break;
                case LogTypeEnum.WARN:
                    _logger.Warn(msg);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 写日志文件（含异常信息）
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="msg"></param>
        /// <param name="exception"></param>
        public static void WriteLog(LogTypeEnum logType, string msg, Exception exception)
        {
            // Uses the same level mapping as the two-argument overload and passes the exception to
            // log4net.
            msg = "[" + moduleName + "] | " + msg;
            switch (logType)
            {
                case LogTypeEnum.DEBUG:
                    _logger.Debug(msg, exception);
                    break;
                case LogTypeEnum.ERROR:
                    _logger.Error(msg, exception);
                    break;
                case LogTypeEnum.FATAL:
                    _logger.Fatal(msg, exception);
                    break;
                case LogTypeEnum.INFO:
                    _logger.Info(msg, exception);
                    break;
                case LogTypeEnum.WARN:
                    _logger.Warn(msg, exception);
                    break;
                default:
                    break;
            }
        }
    }
}
