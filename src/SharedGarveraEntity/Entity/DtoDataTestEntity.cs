/*
 * Maps a JSON test request that holds machine UUIDs, a test task number, a top operation UUID, a
 * type code and a nested yamlFile object. Yamlfile reads the stored file's location, md5, size,
 * modification time, return code and message.
 */
using Newtonsoft.Json;
using System;

namespace SharedGarveraEntity.Entity
{
    public class DtoDataTestEntity
    {
        [JsonProperty("yamlFile")]
        public Yamlfile YamlFile { get; set; }

        /// <summary>
        /// All machine UUIDs arrive as one string, not a list.
        /// </summary>
        [JsonProperty("machineUuids")]
        public string MachineUuids { get; set; }

        [JsonProperty("testTaskNo")]
        public string TestTaskNo { get; set; }

        [JsonProperty("topTestModelOperationUuid")]
        public string TopTestModelOperationUuid { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }
    }

    /// <summary>
    /// Carries the same JSON keys as the file fields of FileServiceReturnEntity.
    /// </summary>
    public class Yamlfile
    {
        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("md5")]
        public string Md5 { get; set; }

        /// <summary>
        /// The property name stays lowercase, but the JSON key comes from the attribute.
        /// </summary>
        [JsonProperty("mtime")]
        public int mtime { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("retcode")]
        public int RetCode { get; set; }

        [JsonProperty("retmsg")]
        public string RetMsg { get; set; }

        [JsonProperty("scene")]
        public string Scene { get; set; }

        [JsonProperty("scenes")]
        public string Scenes { get; set; }

        [JsonProperty("size")]
        public int Size { get; set; }

        [JsonProperty("src")]
        public string Src { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
