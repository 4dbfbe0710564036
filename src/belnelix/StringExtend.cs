/*
 * Extension methods that turn strings into numbers, dates, byte arrays and objects from JSON or
 * YAML, test or cut strings, and rewrite the host and port in URLs. Most conversions treat null
 * and empty alike through Null and return a fallback from the caller instead of throwing. Number
 * and date parsing follows the current culture. The JSON and YAML readers log failures through
 * LoggerHandle and return default(T). YamlToModel lets parse errors escape, so a caller can tell
 * failure from an empty result.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using belnelix.Common;
using Newtonsoft.Json;
using YamlDotNet.Serialization;

namespace belnelix
{
    /// <summary>
    /// 字符串扩展类
    /// </summary>
    public static class StringExtend
    {
        /// <summary>
        /// 将字符串转成整形
        /// </summary>
        /// <param name="str"></param>
        /// <param name="ret">转换失败返回值,默认为0</param>
        /// <returns></returns>
        public static int AsInt(this string str, int ret = 0)
        {
            if (str.Null()) return ret;

            // A 0x or 0X prefix switches to hex; AllowHexSpecifier takes no sign, and eight digits
            // wrap into the sign bit, so 0x1F gives 31 and 0xFFFFFFFF gives -1.
            if (str.StartsWith("0x") || str.StartsWith("0X"))
            {
                if (int.TryParse(str.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out int v))
                {
                    return v;
                }
                return ret;

            }

            // Plain decimal in the current culture, with surrounding whitespace and a sign
            // allowed; 1.5 or 99999999999 give ret.
            if (int.TryParse(str, out int vv))
            {
                return vv;
            }
            return ret;
        }

        /// <summary>
        /// 将字符串转成小写
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string AsLower(this string str)
        {
            if (str.Null())
                return "";
            // ToLower uses the casing rules of the current culture.
            return str.ToLower();
        }

        /// <summary>
        /// 将字符串string型转换成long型
        /// </summary>
        /// <param name="str">要转换的字符串</param>
        /// <param name="ret">转换失败后系统返回指</param>
        /// <returns></returns>
        public static long AsLong(this string str, long ret = 0)
        {
            if (str.Null()) return ret;
            // Values outside the long range fail TryParse and return ret.
            if (long.TryParse(str, out long result))
            {
                return result;
            }
            return ret;
        }

        /// <summary>
        /// 将毫秒时间戳转成日期
        /// </summary>
        /// <param name="timestamp">timestamp:1697289119843</param>
        /// <returns></returns>
        public static DateTime? AsDateTime(this long timestamp)
        {
            if (timestamp == 0)
                return null;
            // The milliseconds are added to the UTC epoch and the sum is converted to local time,
            // so the offset in force at that instant applies; e.g. 1697289119843 is
            // 2023-10-14 13:11:59.843 UTC.
            DateTime dateTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return dateTimeStart.AddMilliseconds(timestamp).ToLocalTime();
        }

        /// <summary>
        /// 将字符串string型转换成double型
        /// </summary>
        /// <param name="str">要转换的字符串</param>
        /// <param name="ret">转换失败后系统返回指</param>
        /// <returns></returns>
        public static double AsDouble(this string str, double ret = 0)
        {
            if (str.Null()) return ret;
            // Read with the current culture's decimal and group separators, so the same text can
            // give different numbers under different cultures.
            if (double.TryParse(str, out double result))
            {
                return result;
            }
            return ret;
        }

        /// <summary>
        /// 判断字符串是否为空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Null(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// 判断字符串不为空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool NotNull(this string str)
        {
            return !str.Null();
        }

        /// <summary>
        /// 判断字符串不为空
        /// </summary>
        /// <param name="str"></param>
        /// <param name="NoString"></param>
        /// <returns></returns>
        public static bool NotNull(this string str, string NoString)
        {
            // Also false when the string equals NoString ignoring case, e.g. NotNull("none",
            // "NONE") is false.
            return !str.Null() && str.ToUpper() != NoString.ToUpper();
        }

        /// <summary>
        /// 将字符串转成byte
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] AsBytes(this string str)
        {
            // UTF-8 without a byte order mark; null is not mapped to a default here, and GetBytes
            // throws ArgumentNullException.
            return Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// 将字符串转成byte
        /// </summary>
        /// <param name="str"></param>
        /// <param name="encoding">传入编码方式,参照Encoding.UTF8</param>
        /// <returns></returns>
        public static byte[] AsBytes(this string str, Encoding encoding)
        {
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// 将字符串转化为日期
        /// </summary>
        /// <param name="dateString"></param>
        /// <param name="dtDefault"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static System.DateTime AsTime(this string dateString, System.DateTime dtDefault, string format = "yyyy-MM-dd HH:mm:ss")
        {
            try
            {
                if (dateString.Null()) return dtDefault;
                // The whole string must match format exactly; with the default pattern, a
                // single-digit month or missing seconds throws, and dtDefault is returned.
                return System.DateTime.ParseExact(dateString, format, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch
            {
                return dtDefault;
            }
        }

        /// <summary>
        /// 将字符串JSONbase转换成Object对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str">要转换的json字符串</param>
        /// <returns></returns>
        public static T AsModel<T>(this string str)
        {
            try
            {
                // Null or empty input returns default(T) without logging.
                if (str.Null())
                    return default(T);
                return JsonConvert.DeserializeObject<T>(str);
            }
            catch (Exception ex)
            {
                // The whole input string is written into the log message.
                LoggerHandle.Error("JsonToModel  error " + str, ex, "[GARVERA.Client.Connect]");
                return default(T);
            }
        }

        /// <summary>
        /// 将字符串转换成Object对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str">要转换的字符串</param>
        /// <returns></returns>
        public static T YamlAsModel<T>(this string str)
        {
            try
            {
                return str.YamlToModel<T>();
            }
            catch (Exception ex)
            {
                LoggerHandle.Error("YamlToModel  error " + str, ex, "[GARVERA.Client.Connect]");
                return default(T);
            }
        }

        /// <summary>
        /// YamlAsModel without its catch: content that does not parse throws.
        /// </summary>
        internal static T YamlToModel<T>(this string str)
        {
            // Keys with no matching property are skipped instead of failing; a new deserializer is
            // built on each call.
            var deserializer = new DeserializerBuilder().IgnoreUnmatchedProperties().Build();
            return deserializer.Deserialize<T>(str);
        }

        public static T JsonAsModel<T>(this string str)
        {
            try
            {
                // There is no empty check here: a null input throws inside DeserializeObject, and
                // it is caught, logged and returned as default(T).
                return JsonConvert.DeserializeObject<T>(str);
            }
            catch (Exception ex)
            {
                LoggerHandle.Error("JsonToModel  error " + str, ex, "[GARVERA.Client.Connect]");
                return default(T);
            }
        }
        /// <summary>
        /// 判断字符串相同
        /// </summary>
        /// <param name="str"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static bool IsSame(this string str, string str2)
        {
            // Ordinal comparison that ignores case; two nulls count as equal, and null never
            // equals a non-null string.
            return string.Equals(str, str2, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 判断是不是Ip
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsIP(this string str)
        {
            // Accepts IPv4 and IPv6 text; IPAddress.TryParse also accepts short numeric forms such
            // as a single number.
            if (IPAddress.TryParse(str, out IPAddress address))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 查看是不是时间
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strformat"></param>
        /// <returns></returns>
        public static bool IsTime(this string str, string strformat = "yyyy-MM-dd HH:mm:ss")
        {
            // DateTime.MinValue marks failure, so a string that parses to exactly MinValue also
            // reports false.
            return str.AsTime(DateTime.MinValue, strformat) != DateTime.MinValue;
        }

        /// <summary>
        /// 从左截取字符串
        /// </summary>
        /// <param name="str">要截取的字符串</param>
        /// <param name="leftCount">截取长度</param>
        /// <returns>返回截取的字符串</returns>
        public static string Left(this string str, int leftCount)
        {
            if (str.Null())
            {
                return string.Empty;
            }
            // A count at or above the length returns the whole string; the count must not be
            // negative, or Substring throws.
            if (str.Length <= leftCount)
            {
                return str;
            }
            return str.Substring(0, leftCount);
        }


        /// <summary>
        /// 从右截取字符串
        /// </summary>
        /// <param name="str">要截取的字符串</param>
        /// <param name="leftCount">截取长度</param>
        /// <returns>返回截取的字符串</returns>
        public static string Right(this string str, int leftCount)
        {
            if (str.Null())
            {
                return string.Empty;
            }
            if (str.Length <= leftCount)
            {
                return str;
            }
            // Takes the last leftCount characters, e.g. abcdef with 2 starts at index 4 and gives
            // ef.
            return str.Substring(str.Length - leftCount, leftCount);
        }

        /// <summary>
        /// 分割字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="splitChar"></param>
        /// <returns></returns>
        public static string[] Split(this string str, string splitChar = "\r\n")
        {
            string[] split = new string[1] { splitChar };
            // StringSplitOptions.None keeps empty entries, so two separators in a row leave an
            // empty string between them; text without splitChar comes back as a one-element array.
            string[] arySplit = str.Split(split, StringSplitOptions.None);
            return arySplit;
        }

        /// <summary>
        /// 如果是空,替换成别的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static string Null_To(this string str, string str2)
        {
            // Empty strings are replaced as well, not only null.
            if (str.Null()) return str2;
            return str;
        }

        public static string AsString(this bool val, string true_str, string false_str)
        {
            return val ? true_str : false_str;
        }
        /// <summary>
        /// 替换ip和端口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static string ReplaceIPAndPort(this string url, string ip, string port)
        {
            if (url.Null()) return "";
            string new_str = ip + ":" + port;
            // Matches any four dot-separated groups of one to three digits followed by :port; the
            // groups are not range-checked, and every match is replaced.
            string regexStr = @"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}:\d{1,5}";
            var reg = new System.Text.RegularExpressions.Regex(regexStr);

            // A URL with no match comes back unchanged.
            var replace = reg.Replace(url, new_str);
            return replace;
        }
        public static string ReplaceDomainNameAndPort(this string url, string ip, string port)
        {
            if (url.Null()) return "";
            string new_str = ip + ":" + port;
            // Labels of letters, digits and inner hyphens, a last label of 2 to 6 letters, then
            // :port; an all-numeric host never matches because the last label must be letters.
            string regexStr = @"([a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,6}:\d{1,5}";
            var reg = new System.Text.RegularExpressions.Regex(regexStr);
            if (reg.IsMatch(url))
            {
                return reg.Replace(url, new_str);
            }
            else
            {
                // With no domain:port found, the IPv4 pattern is tried; a host without a dot, such
                // as localhost:8080, matches neither, and the URL is returned as is.
                return url.ReplaceIPAndPort(ip, port);
            }
        }

        /// <summary>
        /// 将指定字符前的所有内容替换为replaceUrl
        /// </summary>
        /// <param name="url"></param>
        /// <param name="replaceUrl"></param>
        /// <param name="_char"></param>
        /// <returns></returns>
        public static string ReplaceStrBeforeChar(this string url, string replaceUrl, char _char = '?')
        {
            if (url.Null()) return "";
            // IndexOf finds the first occurrence and the character itself is kept, e.g. a?x=1 with
            // replaceUrl b gives b?x=1; a URL without the character is returned unchanged.
            Int32 last_index = url.IndexOf(_char);
            if (last_index < 0)
            {
                return url;
            }
            return replaceUrl + url.Substring(last_index);
        }
        /// <summary>
        /// 16进制转化为int
        /// </summary>        
        public static int HexStringAsInt(this string hexStr, int defaultVal = 0)
        {
            try
            {
                // Base-16 parse that accepts an optional 0x prefix, and eight digits wrap, e.g.
                // FFFFFFFF gives -1; null yields 0 from Convert, and bad digits or overflow return
                // defaultVal.
                return Convert.ToInt32(hexStr, 16);
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }
        /// <summary>
        /// 路径合并
        /// </summary>
        /// <param name="path"></param>
        /// <param name="appendPath"></param>
        /// <returns></returns>
        public static string PathAppend(this string path, string appendPath)
        {
            if (path.Null()) return "";
            if (appendPath.Null()) return path;
            // Path.Combine drops path when appendPath is rooted, so an absolute appendPath comes
            // back on its own.
            return System.IO.Path.Combine(path, appendPath);
        }

        /// <summary>
        /// 将int转化成 0x0001 的格式
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string AsHexStr(this int val)
        {
            // X4 pads to at least four uppercase digits, e.g. 26 gives 0x001A and 70000 gives
            // 0x11170; a negative value prints its two's complement, so -1 gives 0xFFFFFFFF.
            return "0x" + val.ToString("X4");
        }
    }
}
