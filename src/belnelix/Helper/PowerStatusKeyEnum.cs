namespace belnelix.Helper
{
    /// <summary>
    /// 电池属性模式 
    /// </summary>
    public enum PowerStatusKeyEnum
    {
        /// <summary>
        /// 未定义
        /// </summary>
        NOT_DEDFINDED = 0,

        /// <summary>
        /// AC
        /// </summary> 
        AC,

        /// <summary>
        /// 电池
        /// </summary>
        Battery,

        /// <summary>
        /// 大容量电池
        /// </summary>
        Ups,

    }
}
