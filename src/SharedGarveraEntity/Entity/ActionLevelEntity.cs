using System;
using System.Collections.Generic;

namespace SharedGarveraEntity.Entity
{
    /// <summary>
    /// ReTestData uses Int32 and Boolean, which are the same types as int and bool; it holds
    /// counters rather than a policy.
    /// </summary>
    public class ReTestData
    {
        public Int32 RetryTimes { get; set; }
        public Int32 PassTimes { get; set; }
        public Int32 IdleTime { get; set; }
        public Boolean HasReboot { get; set; }
    }

    /// <summary>
    /// In RetestPolicy, zero values are what you get when the JSON omits a field, so RetryMaxTimes
    /// 0 means no retests unless the caller supplies a default.
    /// </summary>
    public class RetestPolicy
    {
        /// <summary>
        /// 设置某个case的最大复测次数，例如 RetryMaxTimes=3，复测上限是3次
        /// </summary>
        public int RetryMaxTimes { get; set; }
        /// <summary>
        /// 复測pass次数，例如设置 PassLimitTimes=3，那么就表示只要复测中有连续3次pass，就算pass
        /// 无需等到复测上限次数
        /// </summary>
        public int PassLimitTimes { get; set; }
        /// <summary>
        /// 每次复測的间隔时间，单位为 s
        /// </summary>
        public int IdleTime { get; set; }

        /// <summary>
        /// 在某轮复测过程是否允许重启机台，设置为 Y/N/D
        ///  Y 表示允许重启机台
        ///  N 表示不允许重启机台的
        ///  D 表示使用默认值
        /// </summary>
        public string EnableReboot { get; set; }
    }
    public class DefaultActionLevel
    {
        /// <summary>
        /// 默认值，遇到 failure error是否继续执行，true/false
        /// </summary>
        public bool EnableErrorContinus { get; set; }
        /// <summary>
        /// 复测策略，操作动作对象集合
        /// </summary>
        public RetestPolicy RetestPolicy { get; set; }
    }
    /// <summary>
    /// FailActionInfo holds NPI and MP settings side by side; either one may be null when missing
    /// from the input.
    /// </summary>
    public class FailActionInfo
    {
        /// <summary>
        /// notify性行为样式
        /// </summary>
        public NpiActionLevelSettings NpiActionLevelSettings { get; set; }
        /// <summary>
        /// fixture性行为设置
        /// </summary>
        public MpActionLevelSettings MpActionLevelSettings { get; set; }
    }
    /// <summary>
    /// NpiActionLevelSettings and MpActionLevelSettings have identical shapes; a change to one
    /// usually has to be repeated in the other to keep the JSON symmetric.
    /// </summary>
    public class NpiActionLevelSettings
    {
        /// <summary>
        /// 默认值
        /// </summary>
        public DefaultActionLevel DefaultActionLevel { get; set; }
        /// <summary>
        /// 某个 error level的行为设置
        /// </summary>
        public List<ActionLevelErrorLevelSettingsItem> ActionLevelErrorLevelSettings { get; set; }
        /// <summary>
        /// 某个 error class 的行为设置
        /// </summary>
        public List<ActionLevelErrorClassSettingsItem> ActionLevelErrorClassSettings { get; set; }
        /// <summary>
        /// 某个 error code 的行为设置
        /// </summary>
        public List<ActionLevelErrorCodeSettingsItem> ActionLevelErrorCodeSettings { get; set; }
    }

    public class MpActionLevelSettings
    {
        /// <summary>
        /// 默认值
        /// </summary>
        public DefaultActionLevel DefaultActionLevel { get; set; }
        /// <summary>
        /// 某个 error level的行为设置
        /// </summary>
        public List<ActionLevelErrorLevelSettingsItem> ActionLevelErrorLevelSettings { get; set; }
        /// <summary>
        /// 某个 error class 的行为设置
        /// </summary>
        public List<ActionLevelErrorClassSettingsItem> ActionLevelErrorClassSettings { get; set; }
        /// <summary>
        /// 某个 error code 的行为设置
        /// </summary>
        public List<ActionLevelErrorCodeSettingsItem> ActionLevelErrorCodeSettings { get; set; }
    }

    public class ActionLevelErrorLevelSettingsItem
    {
        /// <summary>
        /// error level值
        /// </summary>
        public string CorrelationTypes { get; set; }
        /// <summary>
        /// 该 error level 关联的失败行为集合
        /// </summary>
        public Actions Actions { get; set; }
    }

    public class ActionLevelErrorClassSettingsItem
    {
        /// <summary>
        /// error class 值
        /// </summary>
        public string CorrelationTypes { get; set; }
        /// <summary>
        /// 该 error class 关联的失败行为集合
        /// </summary>
        public Actions Actions { get; set; }
    }

    public class ActionLevelErrorCodeSettingsItem
    {
        /// <summary>
        /// error code 值
        /// </summary>
        public string CorrelationTypes { get; set; }
        /// <summary>
        /// 该 error code 关联的失败行为集合
        /// </summary>
        public Actions Actions { get; set; }
    }

    /// <summary>
    /// Actions has the same fields as DefaultActionLevel, so a per-item override replaces both the
    /// continue flag and the whole retest policy.
    /// </summary>
    public class Actions
    {
        /// <summary>
        /// 是否遇到failure error继续执行，true/false
        /// </summary>
        public bool EnableErrorContinus { get; set; }
        /// <summary>
        /// 复测策略，操作动作对象集合
        /// </summary>
        public RetestPolicy RetestPolicy { get; set; }
    }
}
