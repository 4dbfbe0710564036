/*
 * Maps one model's settings to and from YAML under fixed snake_case keys. ApplyNamingConventions =
 * false stops a serializer-wide naming convention from rewriting those aliases.
 */
using System;
using YamlDotNet.Serialization;

namespace SharedGarveraEntity.Entity
{
    /// <summary>
    /// A test model as configured: which tool runs it, with what parameters, and how often a
    /// failed run may be retried.
    /// </summary>
    [Serializable]
    public class ModelEntity
    {
        /// <summary>
        /// All values except RetryTimes and Ignore are strings, so a YAML number under such a key
        /// is kept as its text.
        /// </summary>
        [YamlMember(Alias = "model_node_uuid", ApplyNamingConventions = false)]
        public string ModelNodeUuid { get; set; }

        [YamlMember(Alias = "model_name", ApplyNamingConventions = false)]
        public string ModelName { get; set; }

        [YamlMember(Alias = "model_description", ApplyNamingConventions = false)]
        public string ModelDescription { get; set; }

        [YamlMember(Alias = "model_version", ApplyNamingConventions = false)]
        public string ModelVersion { get; set; }

        [YamlMember(Alias = "tool_executable", ApplyNamingConventions = false)]
        public string ToolExecutable { get; set; }

        [YamlMember(Alias = "tool_param", ApplyNamingConventions = false)]
        public string ToolParam { get; set; }

        [YamlMember(Alias = "tool_version_uuid", ApplyNamingConventions = false)]
        public string ToolVersionUuid { get; set; }

        /// <summary>
        /// A missing retry_times key leaves this at 0.
        /// </summary>
        [YamlMember(Alias = "retry_times", ApplyNamingConventions = false)]
        public int RetryTimes { get; set; }

        /// <summary>
        /// A missing ignore key leaves this false.
        /// </summary>
        [YamlMember(Alias = "ignore", ApplyNamingConventions = false)]
        public bool Ignore { get; set; }
    }
}
