using System;

namespace belnelix
{
    /// <summary>
    /// 返回错误
    /// </summary>
    /// <param name="error">错误代码字符串</param>
    /// <param name="ex">原始错误堆栈</param>
    public delegate void DelegateOnError(string error, Exception ex);

    /// <summary>
    /// YAML返回错误
    /// </summary>
    /// <param name="error">错误代码字符串</param>
    public delegate void DelegateOnYAMLError(string error);


    /// <summary>
    /// 设备在线状态
    /// </summary>
    public enum EnumOnlineStatus
    {
        /// <summary>
        /// 离线
        /// </summary>
        Offline = 1,
        /// <summary>
        /// 在线
        /// </summary>
        Online,
        /// <summary>
        /// 被挤下线
        /// </summary>
        Freeze


    }

    /// <summary>
    /// 设备工作状态
    /// </summary>
    public enum EnumWorkStatus
    {
        /// <summary>
        /// 空闲
        /// </summary>
        Idle = 1,
        /// <summary>
        /// 工作中
        /// </summary>
        Working,


    }
    /// <summary>
    /// 数据库文件名的类型
    /// </summary>
    public enum EnumLiteDBFileType
    {
        /// <summary>
        /// 小文件直接文字文字
        /// </summary> 
        OnlyFileName,
        /// <summary>
        /// 大文件文件ID UUID
        /// </summary>
        FullPath,

    }
}
