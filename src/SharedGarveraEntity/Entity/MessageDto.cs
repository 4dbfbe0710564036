/*
 * Maps a command message through public fields, which Newtonsoft serializes like properties. It
 * carries a command type, an operation UUID, a source and destination, a string payload, a
 * description, a user id and a device UUID.
 */
using Newtonsoft.Json;

namespace SharedGarveraEntity.Entity
{
	public class MessageDto
	{
		[JsonProperty("msgCmdType")]
		public CmdTypeEnum MsgCmdType;
		[JsonProperty("operationUUid")]
		public string OperationUUid;
		[JsonProperty("source")]
		public string Source;
		[JsonProperty("destination")]
		public string Destination;
		[JsonProperty("data")]
		public string Data;
		[JsonProperty("desc")]
		public string Description;
		[JsonProperty("operatUserId")]
		public string OperatUserId;
		[JsonProperty("deviceUuid")]
		public string DeviceUuid;	//uuid
	}
}
