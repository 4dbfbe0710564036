/*
 * Maps a file service reply: the url, path, domain and scene, plus md5, size, mtime, return code
 * and message. The reply is tagged with an operation UUID, a file type, a task number and a
 * description. Lowercase members keep their own names as keys.
 */
using Newtonsoft.Json;
using SharedGarveraEntity.Enum;

namespace SharedGarveraEntity.Entity
{
	public class FileServiceReturnEntity
	{
		[JsonProperty("operationUUid")]
		public string OperationUuid { get; set; }
		[JsonProperty("type")]
		public FileDataTypeEnum Type { get; set; }
		public string url { get; set; }
		public string md5 { get; set; }
		public string path { get; set; }
		public string domain { get; set; }
		public string scene { get; set; }
		public int size { get; set; }
		public int mtime { get; set; }
		public string scenes { get; set; }
		public string retmsg { get; set; }
		public int retcode { get; set; }
		public string src { get; set; }
		public string testTaskNo { get; set; }
		public string description { get; set; }
	}
}
