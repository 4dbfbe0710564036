/*
 * Defines a two-level error code: EnumErrorCode_Major holds the categories and each EnumErrorCode_
 * enum numbers its own errors. The per-category enums restart their numbering, so one integer
 * names different errors in each. For example, 4 is DownloadFail in
 * EnumErrorCode_ClientUpdateError but GetRealUrlFail in EnumErrorCode_DownloadToolConfig. A minor
 * number is therefore meaningless without knowing which enum it belongs to.
 */
namespace SharedGarveraEntity.Enum
{
    /// <summary>
    /// 错误码大类
    /// </summary>
    public enum EnumErrorCode_Major
    {
        /// <summary>
        /// Major values run from 1 through 11 with no 0, so an unset major code holds 0 and names
        /// no category.
        /// </summary>
        ServerFind = 1,
        TaskParaCheck = 2,
        NetWorkChange = 3,
        DownloadToolConfig = 4,
        ToolModel = 5,
        InitNewTask = 6,
        ClientUpdateError = 7,
        RegisteError = 8,
        UploadFileDataError = 9,
        TaskEnd = 10,
        TaskMonitor = 11,
    }

    /// <summary>
    /// 客户端更新错误
    /// </summary>
    public enum EnumErrorCode_ClientUpdateError
    {
        GetToolInfoAPiError = 1,
        NotFindUpdateTool = 2,
        GetRealFromServerError = 3,
        DownloadFail = 4,
        NotFindClientSetup = 5,
        UnZipFail = 6,
        FailMutilTime = 7,
    }

    /// <summary>
    /// 下载工具配置错误
    /// </summary>
    public enum EnumErrorCode_DownloadToolConfig
    {
        MD5NotEqual = 1,
        GetMD5Fail = 2,
        DownloadFail = 3,
        GetRealUrlFail = 4,
        NoUrl = 5,
        OfflineModel = 6,
        UnZipFail = 7,
        NotFindExe = 8,
        NoEnoughSpace = 9,
    }

    /// <summary>
    /// 初始化新任务错误
    /// </summary>
    public enum EnumErrorCode_InitNewTask
    {
        CreateDirFail = 1,
    }

    /// <summary>
    /// 网络变化错误
    /// </summary>
    public enum EnumErrorCode_NetWorkChange
    {
        UploadMacFail = 1,
    }

    /// <summary>
    /// 注册错误
    /// </summary>
    public enum EnumErrorCode_RegistError
    {
        ApiFail = 1,
        NoData = 2,
        CodeNotRight = 3,
        NotFindRegistTool = 4,
    }

    /// <summary>
    /// 查找服务器错误
    /// </summary>
    public enum EnumErrorCode_ServerFind
    {
        CheckDataFail = 1,
        WaitResultOutTime = 2,
    }

    /// <summary>
    /// 任务结束错误
    /// </summary>
    public enum EnumErrorCode_TaskEnd
    {
        ServerNotAvailable = 1,
    }

    /// <summary>
    /// 任务监控错误
    /// </summary>
    public enum EnumErrorCode_TaskMonitor
    {
        /// <summary>
        /// This enum starts at 0 while most others here start at 1, so a default-initialized value
        /// reads as TimesError rather than as an unnamed value.
        /// </summary>
        TimesError = 0,
        StatusError = 1,
    }

    /// <summary>
    /// 任务参数检查错误
    /// </summary>
    public enum EnumErrorCode_TaskParaCheck
    {
        TaskDataNull = 1,
        NodeUUIDNull = 2,
        NoTaskNo = 3,
        NoToolVersionUUID = 4,
        NotFindTool = 5,
        NoOperation = 6,
        NotFindConfig = 7,
        NoTestOperationUuid = 8,
    }

    /// <summary>
    /// 工具模块错误
    /// </summary>
    public enum EnumErrorCode_ToolModel
    {
        NotFindExeFile = 1,
        CreateOutputDirFail = 2,
        ConfigNotExist = 3,
        CopyConfigFail = 4,
        NotFindExe = 5,
        ReadToolRTDataError = 6,
    }

    /// <summary>
    /// 上传文件数据错误
    /// </summary>
    public enum EnumErrorCode_UploadFileDataError
    {
        /// <summary>
        /// Like EnumErrorCode_TaskMonitor this enum starts at 0, so an unset value reads as
        /// NoSourceFile.
        /// </summary>
        NoSourceFile = 0,
        NotFindTargetFile = 1,
        ZipFail = 2,
    }
}
