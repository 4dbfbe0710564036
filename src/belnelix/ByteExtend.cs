/*
 * Joins byte arrays and decodes them as UTF-8 text, treating null input as absent rather than
 * failing.
 */
using System;
using System.Text;

namespace belnelix
{
    public static class ByteExtend
    {
        /// <summary>
        /// 数组追加值
        /// </summary>
        public static byte[] Append(this byte[] byteRead, byte[] data)
        {
            // When one side is null the other array is returned itself, not copied, so the result
            // can be the caller's own array.
            if (data == null)
                return byteRead;
            else if (byteRead == null)
            {
                return data;
            }
            byte[] temp = new byte[byteRead.Length + data.Length];
            Array.Copy(byteRead, temp, byteRead.Length);
            Array.Copy(data, 0, temp, byteRead.Length, data.Length);
            return temp;
        }

        public static string AsString(this byte[] byteRead)
        {
            if (byteRead == null || byteRead.Length == 0)
                return "";
            return Encoding.UTF8.GetString(byteRead);
        }
    }
}
