/*
 * Defines the start, end and depth markers, module kinds, send outcomes, message and tip levels
 * and tool actions of the module model. Values are explicit. Most of these enums start at 0;
 * EnumModelType starts at 1 and EnumModelDeep starts at -1.
 */
namespace SharedGarveraEntity.Enum
{
    /// <summary>
    /// 结束标记
    /// </summary>
    public enum EnumEndFlag
    {
        Normal = 0,
        NextIsDevice = 1,
        LastNode = 2,
    }

    /// <summary>
    /// 开始标记
    /// </summary>
    public enum EnumStartFlag
    {
        None = 0,
        StartNode = 1,
    }

    /// <summary>
    /// 模块深度
    /// </summary>
    public enum EnumModelDeep
    {
        /// <summary>
        /// NodeStart is -1, which puts NodeMid at 0; an unset EnumModelDeep therefore reads as
        /// NodeMid, not NodeStart.
        /// </summary>
        NodeStart = -1,
        NodeMid = 0,
        NodeEnd = 1,
        NextDevice = 2,
    }

    /// <summary>
    /// 模块类型
    /// </summary>
    public enum EnumModelType
    {
        ModelType_Tool = 1,
        ModelType_Section = 2,
        ModelType_Case = 3,
        ModelType_Function = 4,
    }

    /// <summary>
    /// 发送标记
    /// </summary>
    public enum EnumSendFlag
    {
        Unknow = 0,
        Finish = 1,
        Fail = 2,
        NotFindHandleFile = 3,
        ZipOKWaitUpload = 4,
        NotFindSourceFile = 5,
        ServerNoAck = 6,
    }

    /// <summary>
    /// 消息级别
    /// </summary>
    public enum EnumMessageLevel
    {
        NONE = 0,
        INFO = 1,
        ERROR = 2,
        WARN = 3,
        ACTION = 4,
        DETECT = 5,
        SETS = 6,
        DEBUG = 7,
        TOOL = 8,
        /// <summary>
        /// Success is 9 here but 1 in EnumTipLevel, so an integer cast between the two enums does
        /// not carry this member across.
        /// </summary>
        Success = 9,
    }

    /// <summary>
    /// 提示级别
    /// </summary>
    public enum EnumTipLevel
    {
        Info = 0,
        Success = 1,
        Error = 2,
        Warning = 3,
    }

    /// <summary>
    /// 工具动作
    /// </summary>
    public enum EnumToolAction
    {
        None = 0,
        ExitApplication = 1,
        Terminate_ExitApplication = 2,
    }
}
