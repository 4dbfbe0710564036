/*
 * Holds one test task as a YAML mapping for YamlDotNet. Each member has an explicit snake_case
 * alias with ApplyNamingConventions off, so a serializer or deserializer built with a naming
 * convention still reads and writes exactly these keys. Tools, Configs, Operations and Model are
 * public fields rather than properties, but they map to keys the same way.
 */
using YamlDotNet.Serialization;
using System.Collections.Generic;

namespace SharedGarveraEntity.Entity
{
    /// <summary>
    /// Tools, Configs, Operations and Model start as empty instances, so a document that omits
    /// their keys leaves them empty rather than null. IsOnline stays false when is_online is
    /// absent.
    /// </summary>
    public class TestTaskEntity
    {
        /// <summary>试验任务编号</summary>
        [YamlMember(Alias = "test_task_no", ApplyNamingConventions = false)]
        public string TestTaskNo { get; set; }

        /// <summary>实例化设备数据</summary>
        [YamlMember(Alias = "top_test_model_operation_uuid", ApplyNamingConventions = false)]
        public string TopTestModelOperationUuid { get; set; }

        /// <summary>上线标识</summary>
        [YamlMember(Alias = "is_online", ApplyNamingConventions = false)]
        public bool IsOnline { get; set; } = false;

        /// <summary>实例化设备集合</summary>
        [YamlMember(Alias = "tools", ApplyNamingConventions = false)]
        public Dictionary<string, ToolEntity> Tools = new Dictionary<string, ToolEntity>();

        /// <summary>工装设备配置集合</summary>
        [YamlMember(Alias = "configs", ApplyNamingConventions = false)]
        public Dictionary<string, YAMLConfig> Configs = new Dictionary<string, YAMLConfig>();

        /// <summary>试验任务试验集合</summary>
        [YamlMember(Alias = "operations", ApplyNamingConventions = false)]
        public List<OperationStatusActEntity> Operations = new List<OperationStatusActEntity>();

        /// <summary>试验任务加载模型</summary>
        [YamlMember(Alias = "model", ApplyNamingConventions = false)]
        public ModelStatusEntity Model = new ModelStatusEntity();

    }
}
