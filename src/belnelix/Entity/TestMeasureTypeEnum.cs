using LiteDB;

namespace belnelix.Entity
{
    /// <summary>
    /// 测量方式
    /// </summary>
    public enum TestMeasureTypeEnum
    {
        /// <summary>
        /// 测试次数
        /// </summary> 
        BY_TIMES = 1,

        /// <summary>
        /// 测试时间 （分钟）
        /// </summary>
        BY_MINUTES = 2,

        /// <summary>
        /// 只运行一次
        /// </summary>
        BY_ONCE = 3,



    }
}
