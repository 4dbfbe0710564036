/*
 * Maps a machine registration record from JSON: a registered flag, an id, project and SKU details,
 * owner and administrator, machine UUID and serial number. It also holds int-coded type, working,
 * online and source states, a creation time, and loosely typed extras. Every key is set through
 * JsonProperty.
 */
using Newtonsoft.Json;
using System;

namespace SharedGarveraEntity.Entity
{
    public class MachineRegisterData
    {
        [JsonProperty("machineRegister")]
        public bool MachineRegister { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("projectNo")]
        public string ProjectNo { get; set; }

        /// <summary>
        /// Typed as Object, so any JSON value fits. Newtonsoft gives a string, number or bool for
        /// simple values, and a JObject or JArray for structures.
        /// </summary>
        [JsonProperty("machineName")]
        public Object MachineName { get; set; }

        [JsonProperty("projectRalsazoName")]
        public Object ProjectRalsazoName { get; set; }

        [JsonProperty("projectName")]
        public string ProjectName { get; set; }

        [JsonProperty("projectStage")]
        public string ProjectStage { get; set; }

        [JsonProperty("skuNumber")]
        public string SkuNumber { get; set; }

        /// <summary>
        /// If the key is missing from the JSON, this int stays 0, like the other int codes.
        /// </summary>
        [JsonProperty("machineTypeKey")]
        public int MachineTypeKey { get; set; }

        [JsonProperty("matterDescription")]
        public Object MatterDescription { get; set; }

        [JsonProperty("machineAdministrator")]
        public string MachineAdministrator { get; set; }

        [JsonProperty("workingStatusKey")]
        public int WorkingStatusKey { get; set; }

        /// <summary>
        /// Kept as raw text, so no date parsing happens during deserialization.
        /// </summary>
        [JsonProperty("gmtCreate")]
        public string GmtCreate { get; set; }

        [JsonProperty("ownerNo")]
        public string OwnerNo { get; set; }

        [JsonProperty("shippingSerialNumber")]
        public string ShippingSerialNumber { get; set; }

        [JsonProperty("machineUuid")]
        public string MachineUuid { get; set; }

        [JsonProperty("onlineStatus")]
        public int OnlineStatus { get; set; }

        /// <summary>
        /// Like the other object-typed members below, this accepts null or any JSON shape without
        /// failing deserialization.
        /// </summary>
        [JsonProperty("comments")]
        public object Comments { get; set; }

        [JsonProperty("machineSource")]
        public int MachineSource { get; set; }

        [JsonProperty("machineGroup")]
        public object MachineGroup { get; set; }

        [JsonProperty("isStore")]
        public object IsStore { get; set; }

        [JsonProperty("nameType")]
        public object NameType { get; set; }

        [JsonProperty("sortType")]
        public object SortType { get; set; }

        [JsonProperty("isMine")]
        public object IsMine { get; set; }
    }
}
