/*
 * Formats DateTime, nullable DateTime and TimeSpan values as text; a null DateTime gives an empty
 * string.
 */
namespace belnelix
{
    public static class TimeExtend
    {

        public static string AsString(this System.DateTime dt, string format = "yyyy-MM-dd HH:mm:ss")
        {
            return dt.ToString(format);
        }
        public static string AsString(this System.DateTime? dt, string format = "yyyy-MM-dd HH:mm:ss")
        {
            if (!dt.HasValue) return "";
            return dt.Value.ToString(format);
        }

        public static string AsFileNameString(this System.DateTime dt, string format = "yyyy_MM_dd_HH_mm_ss")
        {
            return dt.ToString(format);
        }

        public static string TimeSpanAsStr(this System.TimeSpan timeSpan)
        {
            if (timeSpan.Days > 0)
            {
                // The largest nonzero unit picks the pattern, e.g. 1 day 2 h 30 min gives
                // 1d-2h:30m and 45 s gives 0m:45s; seconds drop out once hours appear, and
                // negative spans fall through to minutes and seconds.
                return string.Format("{0}d-{1}h:{2}m", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
            }
            else if (timeSpan.Hours > 0)
            {
                return string.Format("{0}h:{1}m", timeSpan.Hours, timeSpan.Minutes);
            }
            return string.Format("{0}m:{1}s", timeSpan.Minutes, timeSpan.Seconds);
        }
    }
}
