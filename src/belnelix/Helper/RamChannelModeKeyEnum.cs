namespace belnelix.Helper
{
    /// <summary>
    /// Ram通道模式 
    /// </summary>
    public enum RamChannelModeKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary> 
        NOT_DEDFINDED = 0,
        /// <summary>
        /// 单通道
        /// </summary> 
        SINGLE,
        /// <summary>
        /// 双通道
        /// </summary>
        DUAL
    }
}
