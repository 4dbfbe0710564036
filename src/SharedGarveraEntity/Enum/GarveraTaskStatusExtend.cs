using System;

namespace SharedGarveraEntity.Enum
{
	/// <summary>
	/// Extend GarveraTaskStatusEnum,add serval method
	/// </summary>
	public static class GarveraTaskStatusExtend
	{
		/// <summary>
		/// check task status is a valid status
		/// </summary>
		public static bool IsValid(this GarveraTaskStatusEnum taskStatus)
		{
			// Enum.IsDefined matches only declared values, so a combination of flags is reported
			// invalid even when each flag is defined.
			return System.Enum.IsDefined(typeof(GarveraTaskStatusEnum), taskStatus);
		}

		/// <summary>
		/// check device type is a defined device type
		/// </summary>
		public static bool IsValid(this DeviceTypeEnum deviceType)
		{
			// A value cast from an out-of-range integer is caught here, because C# allows it at
			// the cast.
			return System.Enum.IsDefined(typeof(DeviceTypeEnum), deviceType);
		}
	}
}
