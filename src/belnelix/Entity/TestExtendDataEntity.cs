/*
 * Holds one failure record from a test run: the order and time of the failure, the thresholds it
 * reached, an error code, debug text, an analysis result and how the measurement was taken.
 * Properties carry snake_case JSON names. The two decimal properties round whatever is assigned to
 * two places before storing it, so readers never see more precision.
 */
using System;


using Newtonsoft.Json;

namespace belnelix.Entity
{
    public class TestExtendDataEntity
    {
        public static Version Version { get; private set; } = new Version(1, 0, 0, 0);

        /// <summary>
        /// 故障次序
        /// </summary>
        [JsonProperty("failure_order")]
        public int FailureOrder { get; set; }

        /// <summary>
        /// 故障用时
        /// </summary>
        private decimal _FailureTime { get; set; }
        /// <summary>
        /// Stored value is already rounded, so the getter returns it unchanged.
        /// </summary>
        [JsonProperty("failure_time")]
        public decimal FailureTime
        {
            get
            {
                return this._FailureTime;
            }
            set
            {
                // Math.Round on a decimal uses banker's rounding, so 1.245 becomes 1.24 while
                // 1.255 becomes 1.26.
                this._FailureTime = Math.Round(value, 2);
            }
        }

        /// <summary>
        /// 触及时间阈值
        /// </summary>
        private decimal _TimeThreshold { get; set; }
        [JsonProperty("time_threshold")]
        public decimal TimeThreshold
        {
            get
            {
                return this._TimeThreshold;
            }
            set
            {
                // Same two-place banker's rounding as FailureTime, for example 3.125 is stored as
                // 3.12.
                this._TimeThreshold = Math.Round(value, 2);
            }
        }

        /// <summary>
        /// 触及次序阈值
        /// </summary>
        [JsonProperty("order_threshold")]
        public int OrderThreshold { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// 调试信息类型
        /// </summary>
        [JsonProperty("debug_info_type")]
        public string DebugInfoType { get; set; }

        /// <summary>
        /// 调试信息
        /// </summary>
        [JsonProperty("debug_info")]
        public string DebugInfo { get; set; }

        /// <summary>
        /// 解析结果
        /// </summary>
        [JsonProperty("analysis_result")]
        public string AnalysisResult { get; set; }

        /// <summary>
        /// 测试数据记录次序
        /// </summary>
        [JsonProperty("test_data_record_order")]
        public int TestDataRecordOrder { get; set; } = 0;

        /// <summary>
        /// 测试数据计算类型
        /// </summary>
        [JsonProperty("test_measure_type")]
        public TestMeasureTypeEnum TestMeasureType { get; set; } = TestMeasureTypeEnum.BY_ONCE;
    }
}
