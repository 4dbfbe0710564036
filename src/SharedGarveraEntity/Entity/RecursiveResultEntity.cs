/*
 * Holds a result, a continue flag, comments and an error code, with no behaviour and no serializer
 * attributes.
 */
using belnelix.Helper;
using Newtonsoft.Json;
using SharedGarveraEntity.Enum;

namespace SharedGarveraEntity.Entity
{
    public class RecursiveResultEntity
    {
        public GarveraTaskResultEnum Result { get; set; }

        public bool Continue { get; set; }

        public string Comments { get; set; }

        public int ErrorCode { get; set; }

    }
}
