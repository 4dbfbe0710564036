namespace belnelix.Helper
{
    /// <summary>
    /// Fn+Q模式
    /// </summary>
    public enum FnqModeKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        UNKNOWN_MODE = 0,
        /// <summary>
        /// 安静模式
        /// </summary>
        QUITE_MODE = 1,
        /// <summary>
        /// 平衡模式
        /// </summary>
        BALANCE_MODE = 2,
        /// <summary>
        /// 性能模式
        /// </summary>
        PERFORMANCE_MODE = 3,
    }

    /// <summary>
    /// ITS模式
    /// </summary>
    public enum ItsModeKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        UNKNOWN_MODE = 0,
        /// <summary>
        /// 极致性能模式
        /// </summary>
        EXTREME_PERFORMANCE_MODE = 1,
        /// <summary>
        /// 智能散热模式
        /// </summary>
        INTELLIGENT_COOLING_MODE = 2,
        /// <summary>
        /// 省电模式
        /// </summary>
        BATTERY_SAVING_MODE = 3,
    }
}
