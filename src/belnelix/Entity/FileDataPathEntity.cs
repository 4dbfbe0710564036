/*
 * Builds the program's on-disk layout from the directory the executable runs from: logs, report
 * and raw-data folders under it, a real-time-data folder and a system error flag file inside
 * raw-data, and result.yml at the root. FileDataPathEntity keeps the names in mutable static
 * fields, so one change affects every caller. FileDataPathEntityEx keeps them as instance fields,
 * so each object can be pointed elsewhere. Every path property combines the current field values
 * on each read, so nothing is cached.
 */
using System;
using System.IO;


/// <summary>
/// 数据文件路经实体类
/// </summary>
namespace belnelix.Entity
{
    public class FileDataPathEntity
    {
        /// <summary>
        /// 当前程序(exe)所在路径
        /// </summary>
        public static String RootDir = System.AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// 实时数据文件夹路径
        /// </summary>
        public static String Name_real_time_data = "real-time-data";

 
        public static String LogsDir
        {
            get
            {
                // Path.Combine inserts a separator only when RootDir does not already end with
                // one.
                return Path.Combine(RootDir, "logs");
            }
        }
        public static String RawDataDir
        {
            get
            {
                return Path.Combine(RootDir, Name_raw_data);
            }
        }
        public static String RealTimeDataDir
        {
            get
            {
                // Nested under RawDataDir, so changing Name_raw_data also moves this folder and
                // the flag file.
                return Path.Combine(RawDataDir, Name_real_time_data);
            }
        }

        /// <summary>
        /// Declared after the properties that use it, which is harmless because they read it at
        /// call time, not at type initialization.
        /// </summary>
        public static String Name_raw_data = "raw-data";
        public static String ReportDir { get { return Path.Combine(RootDir, "report"); } }
        public static String Name_result_yml = "result.yml";
        /// <summary>
        /// The result file sits directly in RootDir, not under report or raw-data.
        /// </summary>
        public static String ResultFilePath { get { return Path.Combine(RootDir, Name_result_yml); } }
        /// <summary>
        /// 系统错误检测标志文件名 .flag
        /// </summary>
        public static String Name_system_error_detect_flag = "system-error-detect.flag";
        /// <summary>
        /// 系统错误检测标志文件路径 .flag
        /// </summary>
        public static String SystemErrorDetectFlagFilePath { get { return Path.Combine(RawDataDir, Name_system_error_detect_flag); } }

        
       
    }

    /// <summary>
    /// Same layout as FileDataPathEntity but with instance fields, so two objects can resolve paths
    /// under different roots at once without touching the static copy.
    /// </summary>
    public class FileDataPathEntityEx
    {
        /// <summary>
        /// 当前程序(exe)所在路径
        /// </summary>
        public String RootDir = System.AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// 实时数据文件夹路径
        /// </summary>
        public String Name_real_time_data = "real-time-data";

        public  String LogsDir
        {
            get
            {
                return Path.Combine(RootDir, "logs");
            }
        }
        public String RawDataDir
        {
            get
            {
                return Path.Combine(RootDir, Name_raw_data);
            }
        }
        public String RealTimeDataDir
        {
            get
            {
                return Path.Combine(RawDataDir,Name_real_time_data);
            }
        }

        public String Name_raw_data = "raw-data";
        public String ReportDir { get { return Path.Combine(RootDir, "report"); } }
        public String Name_result_yml = "result.yml";
        public String ResultFilePath { get { return Path.Combine(RootDir, Name_result_yml); } }
        /// <summary>
        /// 系统错误检测标志文件名 .flag
        /// </summary>
        public String Name_system_error_detect_flag = "system-error-detect.flag";
        /// <summary>
        /// 系统错误检测标志文件路径 .flag
        /// </summary>
        public String SystemErrorDetectFlagFilePath { get { return Path.Combine(RawDataDir, Name_system_error_detect_flag); } }

    }
}
