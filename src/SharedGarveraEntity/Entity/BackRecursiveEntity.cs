/*
 * Holds a back flag, an error code and comments, plus file and structured data lists that start
 * empty rather than null.
 */
using System.Collections.Generic;

namespace SharedGarveraEntity.Entity
{
    public class BackRecursiveEntity
    {
        public bool Back { get; set; }
        public int BackErrorCode { get; set; }
        public string Comments { get; set; }

        public List<FileDataEntity> FileDatas = new List<FileDataEntity>();
        public List<StructuredDataEntity> StructuredDatas = new List<StructuredDataEntity>();
    }
}
