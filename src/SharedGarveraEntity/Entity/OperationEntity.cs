/*
 * Describes one operation in a task run. It holds YAML-aliased configuration (cycle count, failure
 * action, retry trigger, sequencing, timeout, tool and model details, child Tasks) along with the
 * runtime result, status, counters and timestamps. Every property that has a backing field raises
 * PropertyChanged with its own name when its setter receives a different value, so a listener can
 * follow progress. Auto-properties and public fields raise nothing. Most members carry JsonIgnore,
 * which leaves only Result, Status, GmtStart, GmtEnd, ErrorCode, Comments and the model, mapping,
 * operation and parent operation ids for JSON output.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using YamlDotNet.Serialization;
using belnelix.Helper;
using System.ComponentModel;
using SharedGarveraEntity.Enum;

namespace SharedGarveraEntity.Entity
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and visible only inside its
    /// own assembly.
    /// </summary>
    class OperationEntity
    {
        /// <summary>
        /// The configuration members from here through Timeout are plain public fields, so
        /// assigning them raises no PropertyChanged, unlike the properties further down.
        /// </summary>
        [YamlMember(Alias = "cycle", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int Cycle = 1;

        /// <summary>
        /// Defaults to STOPANDFREEZE when nothing assigns failure_action.
        /// </summary>
        [YamlMember(Alias = "failure_action", ApplyNamingConventions = false)]
        [JsonIgnore]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public FailureActionEnum FailureAction = FailureActionEnum.STOPANDFREEZE;

        /// <summary>
        /// TriggerRetryTimes starts at 0 and TriggerRetryOnePass at false.
        /// </summary>
        [YamlMember(Alias = "trigger_retry_times", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int TriggerRetryTimes = 0;

        [YamlMember(Alias = "trigger_retry_one_pass", ApplyNamingConventions = false)]
        [JsonIgnore]
        public bool TriggerRetryOnePass = false;

        [YamlMember(Alias = "ignore", ApplyNamingConventions = false)]
        [JsonIgnore]
        public bool Ignore = false;

        /// <summary>
        /// Backing fields for ModelInRetryMode, ModelInRetryTime and OperationMsgUpload. Writing
        /// these fields directly skips the notification, so any change that listeners must see has
        /// to go through the properties.
        /// </summary>
        private bool modelInRetryMode = false;

        private int modelInRetryTime = 0;

        private bool operationMsgUpload = false;

        [YamlMember(Alias = "task_sequence_type", ApplyNamingConventions = false)]
        [JsonIgnore]
        public TaskSequenceTypeEnum TaskSequenceType = TaskSequenceTypeEnum.Serial;

        [YamlMember(Alias = "timeout", ApplyNamingConventions = false)]
        [JsonIgnore]
        public decimal Timeout = 0;

        /// <summary>
        /// Raised synchronously by the notifying setters below, so handlers run on whichever thread
        /// makes the assignment.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // 创建事件的代码
        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // With no subscribers the event is null and nothing is invoked.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Result starts as UNKNOWN and Status as Ready until something assigns them.
        /// </summary>
        GarveraTaskResultEnum result = GarveraTaskResultEnum.UNKNOWN;

        [YamlMember(Alias = "result", ApplyNamingConventions = false)]
        public GarveraTaskResultEnum Result
        {
            get
            {
                return result;
            }
            set
            {
                // The early return means that assigning the current value raises no event. Every
                // notifying setter below follows the same pattern.
                if (result == value) return;
                result = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Result"));
            }
        }

        GarveraTaskStatusEnum status = GarveraTaskStatusEnum.Ready;

        [YamlMember(Alias = "status", ApplyNamingConventions = false)]
        public GarveraTaskStatusEnum Status
        {
            get
            {
                return this.status;
            }
            set
            {
                if (status == value) return;
                status = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Status"));
            }
        }


        /// <summary>
        /// FailureNum and PassNum start at 0, notify on change and are excluded from JSON.
        /// </summary>
        int failureNum = 0;

        [YamlMember(Alias = "failure_num", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int FailureNum
        {
            get
            {
                return failureNum;
            }
            set
            {
                if (failureNum == value) return;
                failureNum = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("FailureNum"));
            }
        }
        int passNum = 0;

        [YamlMember(Alias = "pass_num", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int PassNum
        {
            get
            {
                return passNum;
            }
            set
            {
                if (passNum == value) return;
                passNum = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("PassNum"));
            }
        }


        /// <summary>
        /// Times are stored as strings, so the class imposes no format. String equality compares by
        /// value, so setting the same text again raises nothing.
        /// </summary>
        string gmtStart;

        [YamlMember(Alias = "gmt_start", ApplyNamingConventions = false)]
        public string GmtStart
        {
            get { return gmtStart; }
            set
            {
                if (gmtStart == value) return;
                gmtStart = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("GmtStart"));
            }
        }
        string gmtEnd;

        [YamlMember(Alias = "gmt_end", ApplyNamingConventions = false)]
        public string GmtEnd
        {
            get { return gmtEnd; }
            set
            {
                if (gmtEnd == value) return;
                gmtEnd = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("GmtEnd"));
            }
        }

        /// <summary>
        /// The auto-properties from here through Output raise no PropertyChanged when they are set.
        /// </summary>
        [YamlMember(Alias = "model_mapping_uuid", ApplyNamingConventions = false)]
        public string ModelMappingUuid { get; set; }

        [YamlMember(Alias = "model_uuid", ApplyNamingConventions = false)]
        public string ModelUuid { get; set; }

        [YamlMember(Alias = "model_description", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string ModelDescription { get; set; }

        [YamlMember(Alias = "section_description", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string SectionDescription { get; set; }

        [YamlMember(Alias = "model_version", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string ModelVersion { get; set; }

        [YamlMember(Alias = "tool_uuid", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string ToolUuid { get; set; }

        [YamlMember(Alias = "tool_executable", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string ToolExecutable { get; set; }

        [YamlMember(Alias = "tool_param", ApplyNamingConventions = false)]
        [JsonIgnore]

        public string ToolParam { get; set; }

        [YamlMember(Alias = "input", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string Input { get; set; }

        [YamlMember(Alias = "output", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string Output { get; set; }


        /// <summary>
        /// Nullable, with null meaning no error code has been recorded. Lifted equality treats null
        /// == null as true, so assigning null while it is already null raises nothing, while going
        /// from null to 0, or from 0 to null, does raise the event.
        /// </summary>
        int? errorCode = null;

        [YamlMember(Alias = "error_code", ApplyNamingConventions = false)]
        public int? ErrorCode
        {
            get { return errorCode; }
            set
            {
                if (errorCode == value) return;
                errorCode = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ErrorCode"));
            }
        }

        string comments;

        [YamlMember(Alias = "comments", ApplyNamingConventions = false)]
        public string Comments
        {
            get { return comments; }
            set
            {
                if (comments == value) return;
                comments = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Comments"));
            }
        }


        string toolPath;

        [YamlMember(Alias = "tool_path", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string ToolPath
        {
            get { return toolPath; }
            set
            {
                if (toolPath == value) return;
                toolPath = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ToolPath"));
            }
        }

        string toolOutputPath;

        [YamlMember(Alias = "tool_output_path", ApplyNamingConventions = false)]
        [JsonIgnore]
        public string ToolOutputPath
        {
            get { return toolOutputPath; }
            set
            {
                if (toolOutputPath == value) return;
                toolOutputPath = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ToolOutputPath"));
            }
        }


        /// <summary>
        /// Retry-mode flag and retry counter for the model. Both notify on change and stay out of
        /// JSON.
        /// </summary>
        [YamlMember(Alias = "model_in_retry_mode", ApplyNamingConventions = false)]
        [JsonIgnore]
        public bool ModelInRetryMode
        {
            get { return modelInRetryMode; }
            set
            {
                if (modelInRetryMode == value) return;
                modelInRetryMode = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ModelInRetryMode"));
            }
        }

        [YamlMember(Alias = "model_in_retry_time", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int ModelInRetryTime
        {
            get { return modelInRetryTime; }
            set
            {
                if (modelInRetryTime == value) return;
                modelInRetryTime = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ModelInRetryTime"));
            }
        }

        /// <summary>
        /// ModelOperationUuid and ParentModelOperationUuid identify this operation and its parent,
        /// and both are written to JSON.
        /// </summary>
        string modelOperationUuid;

        [YamlMember(Alias = "model_operation_uuid", ApplyNamingConventions = false)]
        public string ModelOperationUuid
        {
            get { return modelOperationUuid; }
            set
            {
                if (modelOperationUuid == value) return;
                modelOperationUuid = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ModelOperationUuid"));
            }
        }

        string parentModelOperationUuid;

        [YamlMember(Alias = "parent_model_operation_uuid", ApplyNamingConventions = false)]
        public string ParentModelOperationUuid
        {
            get { return parentModelOperationUuid; }
            set
            {
                if (parentModelOperationUuid == value) return;
                parentModelOperationUuid = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("ParentModelOperationUuid"));
            }
        }

        /// <summary>
        /// Child tasks as base ModelEntity items. This is a plain auto-property, so replacing the
        /// list or changing its contents raises nothing.
        /// </summary>
        [YamlMember(Alias = "tasks", ApplyNamingConventions = false)]
        [JsonIgnore]
        public List<ModelEntity> Tasks { get; set; }


        /// <summary>
        /// Starts as null, whereas ModelStatusEntity.StructuredDatas starts as an empty list.
        /// </summary>
        List<StructuredDataEntity> structuredDatas = null;
        [YamlMember(Alias = "structured_datas", ApplyNamingConventions = false)]
        [JsonIgnore]
        public List<StructuredDataEntity> StructuredDatas
        {
            get { return structuredDatas; }
            set
            {
                // Compares references, so assigning a different list with the same items raises
                // the event, while adding to the current list in place raises nothing.
                if (structuredDatas == value) return;
                structuredDatas = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("StructuredDatas"));
            }
        }

        /// <summary>
        /// Starts false through its backing field. It notifies on change and is written only to
        /// YAML.
        /// </summary>
        [YamlMember(Alias = "operation_msg_upload", ApplyNamingConventions = false)]
        [JsonIgnore]
        public bool OperationMsgUpload {
            get { return operationMsgUpload; }
            set
            {
                if (operationMsgUpload == value) return;
                operationMsgUpload = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("OperationMsgUpload"));
            }
        }
    }
}
