/*
 * Records one data file for upload: its local and handled paths, its type, its handling and send
 * state, a retry count, the file service reply and the test task it belongs to. Keys come from
 * JsonProperty attributes, and members without one use their own names.
 */
using Newtonsoft.Json;
using System;
using belnelix;
using SharedGarveraEntity.Enum;

namespace SharedGarveraEntity.Entity
{
	public class FileDataEntity:LiteDB_BaseEntity
	{
		/// <summary>
		/// Starts as Unknow until the send step sets it; this member has no JsonProperty, so its
		/// key is send_flag.
		/// </summary>
		public EnumSendFlag send_flag { get; set; } = EnumSendFlag.Unknow;
		[JsonProperty("data_id")]
		public string DataId { get; set; }
		[JsonProperty("operationUUid")]
		public string OperationUuid { get; set; }	//Test Task OPERATION UUID
		[JsonProperty("type")]
		public FileDataTypeEnum Type { get; set; }
		[JsonProperty("source_path")]
		public string SourcePath { get; set; }		//Local file path
		[JsonProperty("handled_path")]				
		public string HandledPath { get; set; }
		[JsonProperty("data_handle_status")]
		public DataHandleStatusEnum DataHandleStatus { get; set; }
		/// <summary>
		/// Has no JsonProperty, so its JSON key is retryTime.
		/// </summary>
		public int retryTime { get; set; }				//Number of retries
		[JsonProperty("file_data")]
		public FileServiceReturnEntity ReturnFileData { get; set; }	//Data Server Response Data
		/// <summary>
		/// The JSON key is spelled tesk_taskNo; payloads must use that exact key.
		/// </summary>
		[JsonProperty("tesk_taskNo")]
		public string TestTaskNo { get; set; }
		[JsonProperty("description")]
		public string ModelDescription { get; set; }
		[JsonProperty("send_time")]
		public DateTime SentTime { get; set; }
		[JsonProperty("model_name")]
		public string ModelName { get; set; }
		[JsonProperty("error_code_str")]
		public string ErrorCodeStr { get; set; }
		[JsonProperty("error_code")]
		public string ErrorCode { get; set; }
		/// <summary>
		/// Has no JsonProperty, so its JSON key is FileMark.
		/// </summary>
		public string FileMark { get; set; }
	}
}
