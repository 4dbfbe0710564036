/*
 * Groups device type, hardware diagnosis, hardware mark, health, work, network and power codes.
 * Every member has an explicit value, so an integer maps to the same member whatever the
 * declaration order. Most of these enums give 0 to an unknown or undefined state, which is also
 * what an unset field of that type holds.
 */
namespace SharedGarveraEntity.Enum
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceTypeEnum
    {
        /// <summary>
        /// NOT_DEFINED is 0, so it is what an unset DeviceTypeEnum holds.
        /// </summary>
        NOT_DEFINED = 0,
        TEST_MACHINE = 1,
        HOST_MACHINE = 2,
        SIMULATION_DOCK = 3,
        PRESS_FIXTURE = 4,
        iATS = 5,
        PDU = 6,
        WAKE_ON_LAN = 7,
        IMAGE_OCR = 8,
        LAN_WAKE_UNIT = 9,
        WIFI_AP = 10,
        /// <summary>
        /// Values jump from 10 to 34, so an integer from 11 through 33 cast to DeviceTypeEnum gives
        /// an unnamed value that Enum.IsDefined rejects.
        /// </summary>
        BT_SERVICE_DEVICE = 34,
        Others = 35,
    }

    /// <summary>
    /// 硬件诊断结果
    /// </summary>
    public enum HardwareDiagnoseResultEnum
    {
        UNKNOWN = 0,
        NORMAL = 1,
        EXCEPTION = 2,
    }

    /// <summary>
    /// 硬件标识
    /// </summary>
    public enum HardwareMarkEnum
    {
        Unknown = 0,
        MB_CPU = 1,
        MB_dGPU = 2,
        MB_iGPU = 3,
        MB_VRAM = 4,
        MB_LAN = 5,
        Memory = 6,
        Disk = 7,
        Thermal = 8,
        WLAN = 9,
        WWAN = 10,
        BT = 11,
        Camera = 12,
        CardReader = 13,
        TouchPad = 14,
        FingerPrinter = 15,
        MB_Audio = 16,
        SmartCard = 17,
        MB_USB = 18,
        MB_TPM = 19,
        MB_UCSI = 20,
        MB_I2C = 21,
        MB_HDAudio = 22,
        MB_ISST = 23,
        MB_DPTF = 24,
        RTC = 25,
        MB_ThermalSensor = 26,
        MB_PD = 27,
        MB_TOF = 28,
        Battery = 29,
        MB_GPU = 30,
    }

    /// <summary>
    /// 健康状态
    /// </summary>
    public enum HealthStatusEnum
    {
        Unknown = 0,
        Excellent = 1,
        Weak = 2,
        Sick = 3,
    }

    /// <summary>
    /// 机台工作状态
    /// </summary>
    public enum MachineWorkStatusEnum
    {
        /// <summary>
        /// No member is 0, so a default-initialized MachineWorkStatusEnum holds 0, which is neither
        /// IDLE nor IN_USE.
        /// </summary>
        IDLE = 1,
        IN_USE = 2,
    }

    /// <summary>
    /// 网络状态
    /// </summary>
    public enum NetStatusEnum
    {
        Unknown = 0,
        EthernetConnected = 1,
        WifiConnected = 2,
        Disconnected = 3,
    }

    /// <summary>
    /// 电源状态
    /// </summary>
    public enum PowerStatusEnum
    {
        UNKNOWN = 0,
        BatteryCharging = 1,
        BatteryFull = 2,
        BatteryHigh = 3,
        BatteryMid = 4,
        BatteryLow = 5,
    }
}
