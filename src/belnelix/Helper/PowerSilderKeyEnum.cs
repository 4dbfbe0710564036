namespace belnelix.Helper
{
    /// <summary>
    /// 电池电量模式
    /// </summary>
    public enum PowerSilderKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        NOT_DEDFINDED = 0,

        /// <summary>
        /// 最省电模式
        /// </summary> 
        EFFECTIVE_POWER_MODE_BATTERY_SAVER,

        /// <summary>
        /// 省电模式 
        /// </summary>
        EFFECTIVE_POWER_MODE_BETTER_BATTERY,

        /// <summary>
        /// 平衡模式
        /// </summary>
        EFFECTIVE_POWER_MODE_BALANCED,
        /// <summary>
        /// 高性能模式
        /// </summary>
        EFFECTIVE_POWER_MODE_HIGH_PERFORMANCE,
        /// <summary>
        /// 补偿模式
        /// </summary>
        EFFECTIVE_POWER_MODE_MAX_PERFORMANCE,
        /// <summary>
        /// 游戏模式
        /// </summary>
        EFFECTIVE_POWER_MODE_GAME_MODE,
        /// <summary>
        /// 混合现实模式
        /// </summary>
        EFFECTIVE_POWER_MODE_MIXED_REALITY,
    }
}
