using System.Runtime.InteropServices;

namespace belnelix.Helper
{
    #region LUID、LUID_AND_ATTRIBUTES、TOKEN_PRIVILEGES

    /// <summary>
    /// 结构_LARGE_INTEGER(LUID) 
    /// (mingw/include/BaseTsd.h)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LUID
    {
        /// <summary>
        /// DWORD类型的前32位
        /// </summary>
        public int LowPart;

        /// <summary>
        /// LONG类型的后32位
        /// </summary>
        public int HighPart;
    }

    /// <summary>
    /// 结构_LUID_AND_ATTRIBUTES  
    /// (mingw/include/winnt.h)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LUID_AND_ATTRIBUTES
    {
        /// <summary>
        /// LUID
        /// </summary>
        public LUID pLuid;

        /// <summary>
        /// DWORD
        /// </summary>
        public int Attributes;
    }

    /// <summary>
    /// 结构_TOKEN_PRIVILEGES  
    /// (mingw/include/winnt.h)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TOKEN_PRIVILEGES
    {
        /// <summary>
        /// DWORD
        /// </summary>
        public int PrivilegeCount;

        /// <summary>
        /// LUID_AND_ATTRIBUTES
        /// </summary>
        public LUID_AND_ATTRIBUTES Privileges;
    }

    #endregion
}
