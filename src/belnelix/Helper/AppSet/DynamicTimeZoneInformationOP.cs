using System.Runtime.InteropServices;
using System.Security.Principal;

namespace belnelix.Helper.AppSet
{
    /// <summary>
    /// DynamicTimeZoneInformation
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DynamicTimeZoneInformation
    {
        /// <summary>
        /// Bias
        /// </summary>
        public int Bias;

        /// <summary>
        /// StandardName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string StandardName;

        /// <summary>
        /// StandardDate
        /// </summary>
        public SYSTEMTIME StandardDate;

        /// <summary>
        /// StandardBias
        /// </summary>
        public int StandardBias;

        /// <summary>
        /// DaylightName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DaylightName;

        /// <summary>
        /// DaylightDate
        /// </summary>
        public SYSTEMTIME DaylightDate;

        /// <summary>
        /// DaylightBias
        /// </summary>
        public int DaylightBias;

        /// <summary>
        /// TimeZoneKeyName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string TimeZoneKeyName;

        /// <summary>
        /// DynamicDaylightTimeDisabled
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool DynamicDaylightTimeDisabled;
    }

    /// <summary>
    /// LUID
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LUID
    {
        /// <summary>
        /// Both halves are unsigned here, unlike the int LUID in the belnelix.Helper namespace; the
        /// two types are distinct.
        /// </summary>
        internal uint LowPart;
        internal uint HighPart;
    }

    /// <summary>
    /// LUID_AND_ATTRIBUTES
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LUID_AND_ATTRIBUTES
    {
        /// <summary>
        /// Sequential layout must follow the native order: LUID first, then the attribute flags.
        /// </summary>
        internal LUID Luid;
        internal uint Attributes;
    }

    /// <summary>
    /// TOKEN_PRIVILEGE
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TOKEN_PRIVILEGE
    {
        /// <summary>
        /// Holds exactly one LUID_AND_ATTRIBUTES inline, so PrivilegeCount should be 1 when this is
        /// passed to native code.
        /// </summary>
        internal uint PrivilegeCount;
        internal LUID_AND_ATTRIBUTES Privilege;
    }

    /// <summary>
    /// TimeZoneInformation
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TimeZoneInformation
    {
        /// <summary>
        /// Bias
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Bias;

        /// <summary>
        /// StandardName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string StandardName;

        /// <summary>
        /// StandardDate
        /// </summary>
        public SYSTEMTIME StandardDate;

        /// <summary>
        /// StandardBias
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int StandardBias;

        /// <summary>
        /// DaylightName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DaylightName;

        /// <summary>
        /// DaylightDate
        /// </summary>
        public SYSTEMTIME DaylightDate;

        /// <summary>
        /// DaylightBias
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DaylightBias;
    }
}
