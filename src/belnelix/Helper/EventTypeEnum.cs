namespace belnelix.Helper
{
    /// <summary>
    /// 输入钩子事件
    /// </summary>
    /// <param name="isLocked">是否锁定</param>
    public delegate void Delegate_OnIputHookEvent(bool isLocked);

    /// <summary>
    /// 事件日志类型
    /// </summary>
    public enum EventLogTypeEnum
    {
        /// <summary>
        /// Zero selects System, so an unset log type reads as System.
        /// </summary>
        System = 0,
        Application = 1,
        Security = 2,
        Setup = 3,
        ForwardedEvents = 4,
    }

    /// <summary>
    /// 事件来源类型
    /// </summary>
    public enum EventTypeEnum
    {
        EventLog = 1,
        WndProcNotify = 2,
    }
}
