namespace belnelix.Helper
{
    /// <summary>
    /// 显卡模式
    /// </summary>
    public enum GraphicsModeKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        UNKNOWN_MODE = 0,
        /// <summary>
        /// 仅集成显卡
        /// </summary>
        IGPU_ONLY_MODE = 1,
        /// <summary>
        /// 仅独立显卡
        /// </summary>
        DGPU_ONLY_MODE = 2,
        /// <summary>
        /// 混合模式
        /// </summary>
        HYBIRD_MODE = 3,
    }
}
