/*
 * Carries the keys that pick out one node's status (test unit, device, task number, model node id
 * and Times) under the JSON names given by JsonProperty. Times defaults to 0.
 */
using Newtonsoft.Json;

namespace SharedGarveraEntity.Entity
{
    public class OperationStatusRequestEntity
    {
        [JsonProperty("testUnitUuid")]
        public string MachineUuid { get; set; }
        [JsonProperty("deviceUuid")]
        public string deviceUuid { get; set; }
        /// <summary>
        /// Serialized as testTaskNo, not the testTaskCode key used by OperationStatusActEntity.
        /// </summary>
        [JsonProperty("testTaskNo")]
        public string TestTaskNo { get; set; }
        [JsonProperty("modelNodeUuid")]
        public string ModelNodeUuid { get; set; }

        [JsonProperty("times")]
        public int Times { get; set; } = 0;
    }
}
