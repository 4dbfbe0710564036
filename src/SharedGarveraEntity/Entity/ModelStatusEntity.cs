/*
 * Tracks the run state of one node in a tree of models: each ModelStatusEntity holds its children
 * in Nodes, its ids, timestamps, result and status, and the pass, failure and retry counters, most
 * of them written to YAML under snake_case aliases. A runner finishes a node with SetFinish, which
 * stamps the end time, records the result and moves the counters. It then calls FireOnFinished to
 * notify subscribers, since SetFinish does not raise the event itself. CheckId and the two Cancle
 * overloads walk Nodes recursively, either to fill in missing node ids or to set the inherited
 * Ignore flag on a subtree. CopyFrom copies state from another entity field by field.
 */
using Newtonsoft.Json;
using SharedGarveraEntity.Enum;
using System;
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace SharedGarveraEntity.Entity
{
    [Serializable]
    public class ModelStatusEntity : ModelEntity
    {
        /// <summary>
        /// Raised only through FireOnFinished, with the finishing entity as the argument.
        /// </summary>
        public event Delegate_OnFinished OnFinished;

        /// <summary>
        /// In-memory link to the enclosing node. It is excluded from both YAML and JSON, so after
        /// deserialization it stays null until code sets it again.
        /// </summary>
        [YamlIgnore]
        [JsonIgnore]
        public ModelStatusEntity ParentModel = null;

        /// <summary>
        /// In-memory link to a following node. Like ParentModel, it is kept out of YAML and JSON,
        /// and CopyFrom does not carry it.
        /// </summary>
        [YamlIgnore]
        [JsonIgnore]
        public ModelStatusEntity NextModel = null;

        /// <summary>
        /// StartFlag and EndFlag are skipped by YAML but still written to JSON, and CopyFrom copies
        /// both.
        /// </summary>
        [YamlIgnore]
        public EnumStartFlag StartFlag;

        [YamlIgnore]
        public EnumEndFlag EndFlag;

        /// <summary>
        /// Handlers run synchronously on the calling thread, and the call does nothing when no one
        /// has subscribed. Calling it after SetFinish lets handlers read the final GmtEnd,
        /// OperationResult and counters.
        /// </summary>
        public void FireOnFinished() {
            if (OnFinished != null) OnFinished(this);
        }
        /// <summary>
        /// Marks the node Finished and books the result into the counters. A PASS clears
        /// TaskInRetry and adds one to PassTimes. Any other result sets HasFail and then draws on
        /// the retry budget set by the inherited RetryTimes: the failure counts as a retry while
        /// budget remains, and only as a failure once the budget is used up.
        /// </summary>
        public void SetFinish(GarveraTaskResultEnum resultStatus, int errorcode, string errorcodeDesc = "", string comment = "", List<StructuredDataEntity> structuredDatas=null,List<FileDataEntity> fileDatas=null)
        {
            // Uses the local clock rather than UTC, formatted as 24-hour "yyyy-MM-dd HH:mm:ss".
            GmtEnd = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            ErrorCode = errorcode;
            ErrorCodeDesc = errorcodeDesc;
            Comments = comment;
            // A null list keeps the existing StructuredDatas instead of clearing them.
            if(structuredDatas != null) this.StructuredDatas = structuredDatas;
            OperationResult = resultStatus;
            OperationStatus = GarveraTaskStatusEnum.Finished;
            // TaskInRetryTimes is not reset on a pass, so retries already spent still count
            // against RetryTimes on later failures.
            if (resultStatus == GarveraTaskResultEnum.PASS)
            {
                this.TaskInRetry = false;
                this.PassTimes += 1;
            }
            else
            {
                this.HasFail = true;
                // Example with RetryTimes = 2 and three failures in a row: TaskInRetryTimes goes
                // from 0 to 1, then from 1 to 2, both with TaskInRetry true. On the third call 2
                // is not below 2, so FailureTimes rises by one and TaskInRetry turns false. With
                // RetryTimes = 0, the first failure counts straight away.
                if (this.TaskInRetryTimes < RetryTimes)
                {
                    this.TaskInRetryTimes += 1;
                    this.TaskInRetry = true;
                }
                else
                {
                    this.FailureTimes += 1;
                    this.TaskInRetry = false;
                }
            }
        }

        

        [YamlMember(Alias = "config_version_uuid", ApplyNamingConventions = false)]
        public string Config_version_uuid { get; set; }
        /// <summary>
        /// Each backing-field property in this class assigns only when the new value differs. The
        /// check has no other effect, so these properties behave like plain ones.
        /// </summary>
        private string _TestTaskNo;
        [YamlMember(Alias = "testTaskCode", ApplyNamingConventions = false)]
        public string TestTaskNo
        {
            get
            {
                return _TestTaskNo;
            }
            set
            {
                if (_TestTaskNo != value)
                {
                    _TestTaskNo = value;
                }
            }
        }


        private string _MachineUuid;
        [YamlMember(Alias = "testUnitUuid", ApplyNamingConventions = false)]
        public string MachineUuid
        {
            get
            {
                return _MachineUuid;
            }
            set
            {
                if (_MachineUuid != value)
                {
                    _MachineUuid = value;
                }
            }
        }


        private GarveraTaskResultEnum _OperationResult;
        [YamlMember(Alias = "operation_result", ApplyNamingConventions = false)]
        public GarveraTaskResultEnum OperationResult
        {
            get
            {
                return _OperationResult;
            }
            set
            {
                if (_OperationResult != value)
                {
                    _OperationResult = value;
                }
            }
        }

        private GarveraTaskStatusEnum _OperationStatus;
        [YamlMember(Alias = "operation_status", ApplyNamingConventions = false)]
        public GarveraTaskStatusEnum OperationStatus
        {
            get
            {
                return _OperationStatus;
            }
            set
            {
                if (_OperationStatus != value)
                {
                    _OperationStatus = value;
                }
            }
        }



        /// <summary>
        /// FailureTimes, PassTimes, TaskInRetry and TaskInRetryTimes are written to YAML but left
        /// out of JSON.
        /// </summary>
        int _FailureTimes;
        [YamlMember(Alias = "failure_times", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int FailureTimes
        {
            get
            {
                return _FailureTimes;
            }
            set
            {
                if (_FailureTimes != value)
                {
                    _FailureTimes = value;
                }
            }
        }


        int _PassTimes;
        [YamlMember(Alias = "pass_times", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int PassTimes
        {
            get
            {
                return _PassTimes;
            }
            set
            {
                if (_PassTimes != value)
                {
                    _PassTimes = value;
                }
            }
        }

        string _GmtStart;
        [YamlMember(Alias = "gmt_start", ApplyNamingConventions = false)]
        public string GmtStart
        {
            get
            {
                return _GmtStart;
            }
            set
            {
                if (_GmtStart != value)
                {
                    _GmtStart = value;
                }
            }
        }

        /// <summary>
        /// Excluded from YAML. Nothing in this class sets it, and CopyFrom does not carry it.
        /// </summary>
        string _GmtDuration;
        [YamlIgnore]
        public string GmtDuration
        {
            get { return _GmtDuration; }
            set
            {
                if (_GmtDuration != value)
                {
                    _GmtDuration = value;
                }
            }
        }

        string _GmtEnd;
        [YamlMember(Alias = "gmt_end", ApplyNamingConventions = false)]
        public string GmtEnd
        {
            get
            {
                return _GmtEnd;
            }
            set
            {
                if (_GmtEnd != value)
                {
                    _GmtEnd = value;
                }
            }
        }

        [YamlMember(Alias = "error_code", ApplyNamingConventions = false)]
        public int ErrorCode { get; set; }


        [YamlMember(Alias = "comments", ApplyNamingConventions = false)]
        public string Comments { get; set; }

        [YamlMember(Alias = "error_code_desc", ApplyNamingConventions = false)]
        public string ErrorCodeDesc { get; set; }
        [YamlMember(Alias = "tool_output_path", ApplyNamingConventions = false)]
        public string ToolOutputPath { get; set; }

        bool _TaskInRetry;
        [YamlMember(Alias = "task_in_retry", ApplyNamingConventions = false)]
        [JsonIgnore]
        public bool TaskInRetry
        {
            get
            {
                return _TaskInRetry;
            }
            set
            {
                if (_TaskInRetry != value)
                {
                    _TaskInRetry = value;
                }
            }
        }
        int _TaskInRetryTimes;
        [YamlMember(Alias = "task_in_retry_times", ApplyNamingConventions = false)]
        [JsonIgnore]
        public int TaskInRetryTimes
        {
            get
            {
                return _TaskInRetryTimes;
            }
            set
            {
                if (_TaskInRetryTimes != value)
                {
                    _TaskInRetryTimes = value;
                }
            }
        }
        private string _TestModelOperationUuid;
        [YamlMember(Alias = "test_model_operation_uuid", ApplyNamingConventions = false)]
        public string TestModelOperationUuid
        {
            get
            {
                return _TestModelOperationUuid;
            }
            set
            {
                if (_TestModelOperationUuid != value)
                {
                    _TestModelOperationUuid = value;
                }
            }
        }

        public Int32 ? model_type { get; set; }
        public Int32 RTDataCount { get; set; }

        /// <summary>
        /// 用来记录重试几次了
        /// </summary>
        [YamlMember(Alias = "times", ApplyNamingConventions = false)]
        public int Times { get; set; } = 0;

        /// <summary>
        /// 用来标示当前任务有失败过： asyn工位用。
        /// </summary>
        public bool HasFail { get; set; } = false;
        private string _ParentTestModelOperationUuid;
        [YamlMember(Alias = "parent_test_model_operation_uuid", ApplyNamingConventions = false)]
        public string ParentTestModelOperationUuid
        {
            get
            {
                return _ParentTestModelOperationUuid;
            }
            set
            {
                if (_ParentTestModelOperationUuid != value)
                {
                    _ParentTestModelOperationUuid = value;
                }
            }
        }

        /// <summary>
        /// IsReTest, ReTestData and ReTestPolicy are left alone by both SetFinish and CopyFrom.
        /// </summary>
        public bool IsReTest { get; set; } = false;
        public ReTestData ReTestData { get; set; } = null;

        public RetestPolicy ReTestPolicy { get; set; } = null;

        /// <summary>
        /// Starts as an empty list, so reads need no null check unless a caller assigns null
        /// through the setter. SetFinish never assigns a null list here.
        /// </summary>
        private List<StructuredDataEntity> _StructuredDatas = new List<StructuredDataEntity>();
        [YamlMember(Alias = "structured_datas", ApplyNamingConventions = false)]
        public List<StructuredDataEntity> StructuredDatas
        {
            get
            {
                return _StructuredDatas;
            }
            set
            {
                if (_StructuredDatas != value)
                {
                    _StructuredDatas = value;

                }
            }
        }

        /// <summary>
        /// Child nodes of this node. A null list marks a leaf, and CheckId and both Cancle
        /// overloads treat null as having no children.
        /// </summary>
        private List<ModelStatusEntity> _Nodes;
        [YamlMember(Alias = "nodes", ApplyNamingConventions = false)]
        public List<ModelStatusEntity> Nodes
        {
            get
            {
                return _Nodes;
            }
            set
            {
                if (_Nodes != value)
                {
                    _Nodes = value;

                }
            }
        }

        /// <summary>
        /// Copies identity, tool, timing, result and pass and failure counter fields from model. A
        /// null model throws NullReferenceException. Nodes, HasFail, TaskInRetry, TaskInRetryTimes,
        /// GmtDuration, Config_version_uuid, the retest members, the parent and next links and
        /// taskDepartmentType keep their current values.
        /// </summary>
        public void CopyFrom(ModelStatusEntity model)
        {
            this.model_type = model.model_type;
            this.RTDataCount = model.RTDataCount;
            this.StartFlag = model.StartFlag;
            this.EndFlag = model.EndFlag;
            this.MachineUuid = model.MachineUuid;
            this.TestTaskNo = model.TestTaskNo;
            this.TestModelOperationUuid = model.TestModelOperationUuid;
            this.ParentTestModelOperationUuid = model.ParentTestModelOperationUuid;
            this.ModelNodeUuid = model.ModelNodeUuid;
            this.Times = model.Times;
            this.PassTimes = model.PassTimes;
            this.FailureTimes = model.FailureTimes;
            this.ModelName = model.ModelName;
            this.ModelDescription = model.ModelDescription;
            this.ModelVersion = model.ModelVersion;
            this.ToolExecutable = model.ToolExecutable;
            this.ToolParam = model.ToolParam;
            this.ToolOutputPath = model.ToolOutputPath;
            this.ToolVersionUuid = model.ToolVersionUuid;
            this.OperationResult = model.OperationResult;
            this.OperationStatus = model.OperationStatus;
            this.GmtStart = model.GmtStart;
            this.GmtEnd = model.GmtEnd;
            this.ErrorCode = model.ErrorCode;
            this.ErrorCodeDesc = model.ErrorCodeDesc;
            this.Comments = model.Comments;
            // Assigns the same list instance, so both entities then share it, and adding to one
            // shows up in the other.
            this.StructuredDatas = model.StructuredDatas;
        }

        /// <summary>
        /// Works depth-first. A node whose ModelNodeUuid is null or empty gets a fresh id from
        /// AppHelper.GUID, and then every descendant is checked the same way. Ids that are already
        /// set are kept, so a second call changes nothing.
        /// </summary>
        public void CheckId()
        {
            if (string.IsNullOrEmpty(this.ModelNodeUuid))
            {
                this.ModelNodeUuid = belnelix.Helper.AppHelper.GUID("");
            }
            if (this.Nodes != null)
            {
                foreach (ModelStatusEntity model in this.Nodes)
                {
                    model.CheckId();
                }
            }
        }

        /// <summary>
        /// Searches the tree for nodes whose ModelNodeUuid equals nodeUUid, and sets Ignore on each
        /// match and its whole subtree; other nodes are left alone. An empty string matches the
        /// node the call starts on, so everything from there down is ignored. Example: for root A
        /// with children B and C, Cancle("C") finds no match at A, walks B's subtree without
        /// changing it, and marks C and all of C's descendants.
        /// </summary>
        public void Cancle(string nodeUUid)
        {
            // A null nodeUUid matches nodes whose ModelNodeUuid is also null. If several nodes
            // share the id, all of them are cancelled, because the search keeps going through
            // sibling subtrees.
            if (this.ModelNodeUuid == nodeUUid || nodeUUid == "")
            {
                this.Ignore = true;
                if (this.Nodes != null)
                {
                    foreach (ModelStatusEntity model in this.Nodes)
                    {
                        model.Cancle();
                    }
                }
            }
            else
            {
                if (this.Nodes != null)
                {
                    foreach (ModelStatusEntity model in this.Nodes)
                    {
                        model.Cancle(nodeUUid);
                    }
                }
            }
        }
        /// <summary>
        /// Sets Ignore on this node and on every descendant, with no id check.
        /// </summary>
        public void Cancle()
        {
            this.Ignore = true;
            if (this.Nodes != null)
            {
                foreach (ModelStatusEntity model in this.Nodes)
                {
                    model.Cancle();
                }
            }
        }

        public string taskDepartmentType;
    }
}
