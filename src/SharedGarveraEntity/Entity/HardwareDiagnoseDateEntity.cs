/*
 * Maps one hardware diagnosis to JSON: which hardware, its UUID, the result and a remark.
 */
using SharedGarveraEntity.Enum;
using System;

namespace SharedGarveraEntity.Entity
{
	public class HardwareDiagnoseDateEntity
	{
		public static Version Version { get; private set; } = new Version(1, 0, 0, 0);
		[Newtonsoft.Json.JsonProperty("hardware_mark")]

        public HardwareMarkEnum HardwareMark { get; set; }
		[Newtonsoft.Json.JsonProperty("hardware_uuid")]

		public string HardwareUuid { get; set; }
		[Newtonsoft.Json.JsonProperty("hardware_diagnose_result")]

        public HardwareDiagnoseResultEnum HardwareDiagnoseResult { get; set; }
		/// <summary>
		/// The remark uses the key hardware_diagnose_info.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("hardware_diagnose_info")]

		public string HardwareDiagnoseRemark { get; set; }
	}
}
