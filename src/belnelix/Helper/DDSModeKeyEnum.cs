namespace belnelix.Helper
{
    /// <summary>
    /// DDS模式
    /// </summary>
    public enum DDSModeKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        NOT_DEDFINDED = 0,
        /// <summary>
        /// 集成显卡
        /// </summary>
        IGPU = 1,
        /// <summary>
        /// 独立显卡
        /// </summary>
        DGPU = 2,
    }
}
