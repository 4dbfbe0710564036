/*
 * Maps a JSON message with machine UUIDs, a string payload and an integer type, using Newtonsoft
 * key names.
 */
using Newtonsoft.Json;
using System;

namespace SharedGarveraEntity.Entity
{
    public class DtoDataCommonEntity
    {
        [JsonProperty("machineUuids")]
        public string MachineUuids { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }
    }
}
