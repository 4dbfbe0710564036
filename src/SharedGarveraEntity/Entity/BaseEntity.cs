/*
 * Declares command codes, download result, status and type codes, and a callback delegate that
 * takes a ModelStatusEntity; every enum member carries an explicit number.
 */
using LiteDB;
using Newtonsoft.Json;

namespace SharedGarveraEntity.Entity
{
    /// <summary>
    /// 命令类型
    /// </summary>
    public enum CmdTypeEnum
    {
        /// <summary>
        /// Values start at 1, so an unset CmdTypeEnum holds 0 and names no command.
        /// </summary>
        CmdTypeTest = 1,
        CmdTypeTeminate = 2,
        CmdTypeDeviceControlStatus = 3,
        CmdTypeMachineInfo = 4,
    }

    /// <summary>
    /// Handlers take one ModelStatusEntity and return nothing.
    /// </summary>
    public delegate void Delegate_OnFinished(ModelStatusEntity model);

    /// <summary>
    /// 下载结果
    /// </summary>
    public enum EnumDownloadResult
    {
        /// <summary>
        /// None is 0, the value an unset EnumDownloadResult holds.
        /// </summary>
        None = 0,
        FileExist = 1,
        Offline = 2,
        URLNull = 3,
        NotFindExe = 4,
        UnZipFail = 5,
        GetUrlFail = 6,
        MD5Error = 7,
        FileNotExist = 8,
        DownloadFail = 9,
        NoEnoughSpace = 10,
    }

    /// <summary>
    /// 下载状态
    /// </summary>
    public enum EnumDownloadStatus
    {
        NoStart = 0,
        Downloading = 1,
        Sucess = 2,
    }

    /// <summary>
    /// 下载类型
    /// </summary>
    public enum EnumDownloadType
    {
        Unknown = 0,
        Tool = 1,
        Config = 2,
        Client = 3,
        YML = 4,
    }
}
