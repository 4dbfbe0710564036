namespace belnelix.Helper
{
    /// <summary>
    /// 电源状态
    /// </summary>
    public enum RestartOptions
    {

        /// <summary>
        /// 切换用户(切换用户适合noPassword=false的情况) 
        /// </summary>
        LogOff = 0,//0x00000000,

        /// <summary>
        /// 关机并切断电源
        /// </summary>
        PowerOff = 8,//0x00000008,

        /// <summary>
        /// 重新启动
        /// </summary>
        Reboot = 2,//0x00000002,

        /// <summary>
        /// 关机
        /// </summary>
        ShutDown = 1,// 0x00000001,

        /// <summary>
        /// 睡眠
        /// </summary>
        Suspend = -1,
        /// <summary>
        /// 休眠
        /// </summary>
        Hibernate = -2

    }
}
