namespace belnelix.Helper
{
    /// <summary>
    /// Yoga模式 
    /// </summary>
    public enum YogaModeKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        UNKNOWN_MODE = 0,

        /// <summary>
        /// 笔记本模式
        /// </summary> 
        LAPTOP_MODE,

        /// <summary>
        /// 平板模式
        /// </summary>
        TABLET_MODE,
        /// <summary>
        /// 站立模式
        /// </summary>
        STAND_MODE,
        /// <summary>
        /// 帐篷模式
        /// </summary>
        TENT_MODE,
        /// <summary>
        /// 平放模式
        /// </summary>
        LAY_FLAT_MODE,
        /// <summary>
        /// 书本模式
        /// </summary>
        BOOK_MODE
    }
}
