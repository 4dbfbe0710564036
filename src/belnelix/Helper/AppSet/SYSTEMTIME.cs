/*
 * Mirrors the Win32 SYSTEMTIME layout as eight 16-bit fields so it can be marshalled to native
 * calls, and converts to and from DateTime.
 */
using System;
using System.Runtime.InteropServices;

namespace belnelix.Helper.AppSet
{
    public struct SYSTEMTIME
    {
        [MarshalAs(UnmanagedType.U2)]
        public ushort wYear;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wMonth;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wDayOfWeek;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wDay;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wHour;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wMinute;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wSecond;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wMilliseconds;

        /// <summary>
        /// Copies each DateTime component, with Sunday as 0 for the day of week. Example:
        /// 14:30:15.250 gives wHour 14, wMinute 30, wSecond 15 and wMilliseconds 250.
        /// </summary>
        public void FromDateTime(DateTime time)
        {
            wYear = (ushort)time.Year;
            wMonth = (ushort)time.Month;
            wDayOfWeek = (ushort)time.DayOfWeek;
            wDay = (ushort)time.Day;
            wHour = (ushort)time.Hour;
            wMinute = (ushort)time.Minute;
            wSecond = (ushort)time.Second;
            wMilliseconds = (ushort)time.Millisecond;
        }
        public DateTime ToDateTime()
        {
            // wDayOfWeek is ignored. The constructor throws ArgumentOutOfRangeException on invalid
            // fields, such as a default struct whose month and day are 0. The result has Kind
            // Unspecified.
            return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds);
        }
        public static DateTime ToDateTime(SYSTEMTIME time)
        {
            return time.ToDateTime();
        }
    }


}
