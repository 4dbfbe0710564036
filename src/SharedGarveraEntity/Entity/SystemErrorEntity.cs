/*
 * Holds an error type that defaults to Nothing, along with an error code, a file path and
 * comments.
 */
using belnelix.Helper;
using SharedGarveraEntity.Enum;

namespace SharedGarveraEntity.Entity
{
    public class SystemErrorEntity
    {
        public SystemErrorTypeEnum SystemErrorType = SystemErrorTypeEnum.Nothing;
        public int ErrorCode;
        public string FilePath;
        public string Comments;
    }
}
