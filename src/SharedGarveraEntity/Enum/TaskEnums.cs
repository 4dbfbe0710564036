/*
 * Defines task-level codes: data handling stage, failure action, file data kind, control command,
 * result, status, message format, result check mode, scenario, system error kind, task mode,
 * sequence type and test mode. All values are explicit. Several of these enums have no 0 member,
 * so an unset field of such a type holds an unnamed value.
 */
namespace SharedGarveraEntity.Enum
{
    /// <summary>
    /// 数据处理状态
    /// </summary>
    public enum DataHandleStatusEnum
    {
        UNDISPOSED = 0,
        LOCAL_DISPOSED = 1,
        REMOTE_DISPOSED = 2,
        UPLOADED = 3,
        DISPOSED = 4,
    }

    /// <summary>
    /// 失败后动作
    /// </summary>
    public enum FailureActionEnum
    {
        STOPANDFREEZE = 1,
        STOPANDDEBUG = 2,
        CONTINUE = 3,
    }

    /// <summary>
    /// 文件数据类型
    /// </summary>
    public enum FileDataTypeEnum
    {
        TOOL_OUTPUT_LOGS = 1,
        VLAB_REPORT = 2,
        BSOD_REPORT = 3,
        AutoLog = 4,
        HARDWARE_DIAGNOSE_LOGS = 5,
        BSOD_DUMP = 6,
    }

    /// <summary>
    /// 任务控制码
    /// </summary>
    public enum GarveraControlCodeEnum
    {
        /// <summary>
        /// EXECUTE is 0, so an unset control code reads as EXECUTE rather than as no command.
        /// </summary>
        EXECUTE = 0,
        TERMINATE = 1,
        PAUSE = 2,
        RESUME = 3,
        RESET = 4,
    }

    /// <summary>
    /// 任务结果
    /// </summary>
    public enum GarveraTaskResultEnum
    {
        UNKNOWN = 0,
        PASS = 1,
        FAIL = 2,
        PASSWITHFAIL = 3,
        CANCEL = 4,
        TREMINATE = 5,
    }

    /// <summary>
    /// 任务状态
    /// </summary>
    public enum GarveraTaskStatusEnum
    {
        /// <summary>
        /// Error is -1 and the value 1 is skipped, so Ready is 2; casting 1 to
        /// GarveraTaskStatusEnum gives an unnamed value.
        /// </summary>
        Error = -1,
        UnKnow = 0,
        Ready = 2,
        Working = 3,
        Finished = 4,
        Pause = 5,
    }

    /// <summary>
    /// 消息格式
    /// </summary>
    public enum MessageEnum
    {
        String = 1,
        Json = 2,
    }

    /// <summary>
    /// 结果检查方式
    /// </summary>
    public enum ResultCheckModeEnum
    {
        /// <summary>
        /// YAML is 0, so an unset ResultCheckModeEnum reads as YAML.
        /// </summary>
        YAML = 0,
        ERRORLEVEL = 1,
    }

    /// <summary>
    /// 场景模式
    /// </summary>
    public enum ScenarioModeEnum
    {
        RD = 1,
        PA = 2,
        MFG = 3,
    }

    /// <summary>
    /// 系统错误类型
    /// </summary>
    public enum SystemErrorTypeEnum
    {
        /// <summary>
        /// Nothing is 1, not 0, so an unset SystemErrorTypeEnum is not Nothing.
        /// </summary>
        Nothing = 1,
        AbnormalRestart = 2,
        DirtyShutdown = 3,
        BSOD = 4,
        Hang = 5,
    }

    /// <summary>
    /// 任务模式
    /// </summary>
    public enum TaskModeEnum
    {
        Standard = 1,
        Custom = 2,
    }

    /// <summary>
    /// 任务执行顺序类型
    /// </summary>
    public enum TaskSequenceTypeEnum
    {
        Serial = 1,
        Parallel = 2,
    }

    /// <summary>
    /// 测试模式
    /// </summary>
    public enum TestModeEnum
    {
        Online = 1,
        Offline = 2,
    }
}
