/*
 * Flat record of one node's operation status, derived from LiteDB_BaseEntity and written to JSON
 * under the camelCase names given by JsonProperty. Members without JsonProperty, such as
 * has_extend_data, send_flag, send_time and the tool fields, are named after their C# identifiers
 * by default. Some keys match those ModelStatusEntity uses in YAML, such as testTaskCode and
 * testUnitUuid.
 */
using belnelix;
using Newtonsoft.Json;
using System;

namespace SharedGarveraEntity.Entity
{
    public class OperationStatusActEntity : LiteDB_BaseEntity
    {
        [JsonProperty("data_id")]
        public string DataId { get; set; }

        [JsonProperty("testTaskCode")]
        public string TestTaskNo { get; set; } = null;

        [JsonProperty("testUnitUuid")]
        public string MachineUuid { get; set; }

        /// <summary>
        /// Defaults to UNKNOWN, and OperationStatus defaults to UnKnow, so a record built without a
        /// result does not fall back to value 0 of either enum.
        /// </summary>
        [JsonProperty("resultKey")]
        public SharedGarveraEntity.Enum.GarveraTaskResultEnum OperationResult { get; set; } = SharedGarveraEntity.Enum.GarveraTaskResultEnum.UNKNOWN;

        [JsonProperty("gmtStart")]
        public string GmtStart { get; set; }
        [JsonProperty("gmtEnd")]
        public string GmtEnd { get; set; }
        
        [JsonProperty("errorCode")]
        public int ErrorCode { get; set; } 

        [JsonProperty("comments")]
        public string Comments { get; set; }

        [JsonProperty("testModelOperationStatusKey")]
        public SharedGarveraEntity.Enum.GarveraTaskStatusEnum OperationStatus { get; set; } = SharedGarveraEntity.Enum.GarveraTaskStatusEnum.UnKnow;

        [JsonProperty("testModelOperationUuid")]
        public string TestModelOperationUuid { get; set; }
        [JsonProperty("parentTestModelOperationUuid")]
        public string ParentTestModelOperationUuid { get; set; }

        [JsonProperty("testModelNodeUuid")]
        public string ModelNodeUuid { get; set; }

        /// <summary>
        /// Times, PassTimes and FailureTimes all start at 0.
        /// </summary>
        [JsonProperty("times")]
        public int Times { get; set; } = 0;

        [JsonProperty("deviceUuid")]
        public string DeviceUuid { get; set; }

        [JsonProperty("passTimes")]
        public int PassTimes { get; set; } = 0;

        [JsonProperty("failureTimes")]
        public int FailureTimes { get; set; } = 0;

        [JsonProperty("clientDeepLevel")]
        public SharedGarveraEntity.Enum.EnumModelDeep ClientDeepLevel { get; set; }

        [JsonProperty("messageUuid")]
        public string messageUuid { get; set; }

        public int has_extend_data { get; set; } = 0;

        /// <summary>
        /// Starts as Unknow.
        /// </summary>
        public SharedGarveraEntity.Enum.EnumSendFlag send_flag { get; set; } = SharedGarveraEntity.Enum.EnumSendFlag.Unknow;


        [JsonProperty("deviceTerminationFlag")]
        public bool deviceTerminationFlag { get; set; } = false;

        [JsonProperty("model_name")]
        public string ModelName { get; set; } = null;

        public string case_model_node_uuid { get; set; }
        public string case_model_operation_uuid { get; set; }


        /// <summary>
        /// 节点的任务部门类型
        /// </summary>
        public string task_department_type { get; set; }


        public string tool_version_uuid { get; set; }


        public string tool_output_path { get; set; }

        public string errorCode_desc { get; set; }

        public string model_description { get; set; }

        public bool is_reTest { get; set; }

        /// <summary>
        /// A send_time that is never set holds default(DateTime), the minimum value, not the
        /// current time.
        /// </summary>
        public DateTime send_time { get; set; }

        public string tool_executable { get; set; }

        public string model_version { get; set; }


        public string tool_param { get; set; }
    }
}
