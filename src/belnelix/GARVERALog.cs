using System;

using SharedGarveraEntity.Enum;

namespace belnelix
{
    /// <summary>
    /// Static log router. Each channel only raises its event, and messages are dropped silently
    /// when nothing is subscribed.
    /// </summary>
    public class GARVERALog
    {
        /// <summary>
        /// 记事本事件
        /// </summary>
        public static event Action<string, EnumMessageLevel> Event_Log;
        /// <summary>
        /// http 事件
        /// </summary>
        public static event Action<string, EnumMessageLevel> Event_Http;
        /// <summary>
        /// Rabbit Event
        /// </summary>
        public static event Action<string, EnumMessageLevel> Event_MQ;
        /// <summary>
        /// 临时事件
        /// </summary>
        public static event Action<string, EnumMessageLevel> Event_Tmp;
        /// <summary>
        /// 临时
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public static void Tmp(string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Event_Tmp?.Invoke(msg, msgLevel);
        }
        /// <summary>
        /// log消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public static void Log(string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Event_Log?.Invoke(msg, msgLevel);
        }
        /// <summary>
        /// ERROR格式化
        /// </summary>
        /// <param name="msg"></param>
        public static void Error(string msg, EnumErrorCode_Major errorCode, int subErrorCode)
        {
            // Example: errorCode with value 3 and subErrorCode 7 gives "ERROR ( 3-7)-msg".
            GARVERALog.Event_Log?.Invoke($"ERROR ( {(int)errorCode}-{subErrorCode})-{msg}", EnumMessageLevel.ERROR);
        }
        /// <summary>
        /// ERROR格式化
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="msg"></param>
        public static void Error(string tag, string msg, EnumErrorCode_Major errorCode, int subErrorCode)
        {
            GARVERALog.Event_Log?.Invoke($"ERROR ( {(int)errorCode}-{subErrorCode})-{tag}-{msg}", EnumMessageLevel.ERROR);
        }
        /// <summary>
        /// 带异常的错误报告
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="ex"></param>
        /// <param name="msgLevel"></param>
        public static void Log(string msg, Exception ex, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            // Appends the exception details; the level defaults to INFO even though an exception
            // is passed.
            GARVERALog.Event_Log?.Invoke(msg + "-ex:" + ExceptionExtend.Info(ex), msgLevel);
        }
        /// <summary>
        /// log消息
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public static void Log(string tag, string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Event_Log?.Invoke(tag + "-" + msg, msgLevel);
        }
        /// <summary>
        /// http消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public static void Http(string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Event_Http?.Invoke(msg, msgLevel);
        }
        /// <summary>
        /// http消息
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public static void Http(string tag, string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Event_Http?.Invoke(tag + "-" + msg, msgLevel);
        }

        /// <summary>
        /// MQ 消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public static void MQ(string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Event_MQ?.Invoke(msg, msgLevel);
        }
    }
}
