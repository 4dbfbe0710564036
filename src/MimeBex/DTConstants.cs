using System;

namespace MimeBex
{
    /// <summary>
    /// Post 文件类型
    /// </summary>  	
    public enum PostDataType
    {
        /// <summary>
        /// String类型，Item1=Key,Item2=Value
        /// </summary> 
        String,
        /// <summary>
        /// Byte类型，Item1=Key,Item2=Value
        /// </summary> 
        Byte,
        /// <summary>
        /// 文件路径，Item1=Key,Item2=Value
        /// </summary> 
        FilePath
    }

    /// <summary>
    /// Http返回参数类型
    /// </summary>
    public enum HttpResultType
    {
        /// <summary>
        /// 字符串
        /// </summary> 			
        String,
        /// <summary>
        /// 字节流
        /// </summary> 	
        Byte
    }

    /// <summary>
    /// 返回Cookie类型
    /// </summary>
    public enum ResultCookieType
    {
        /// <summary>
        /// String类型的Cookie
        /// </summary> 			
        String,
        /// <summary>
        /// CookieCollection格式的Cookie集合
        /// </summary> 			
        CookieCollection
    }
}
