/*
 * Stores a log entry as a LiteDB_BaseEntity: time T, message M and level L.
 */
using Newtonsoft.Json.Converters;
using System;
using Newtonsoft.Json;
using SharedGarveraEntity.Enum;
using belnelix;

namespace SharedGarveraEntity.Entity
{
    public class Entity_Log : LiteDB_BaseEntity
    {
        public DateTime T { get; set; }
        public string M { get; set; }

        /// <summary>
        /// Level L is written as the enum name instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public EnumMessageLevel L { get; set; }
    }
}
