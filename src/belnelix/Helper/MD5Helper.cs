/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as 32 lowercase hex characters,
 * reusing one MD5 provider that is created on first use.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace belnelix.Helper
{
    public class MD5Helper
    {
        /// <summary>
        /// Shared by all calls and created lazily by Md5Hash.
        /// </summary>
        private static MD5CryptoServiceProvider md5 = null;
        // 计算字符串的md5hash
        public static string Md5Hash(string source)
        {
            // Null or empty input returns null rather than a hash. DES key derivation then throws
            // on the null inside its own try.
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }
            if (md5 == null)
            {
                md5 = new MD5CryptoServiceProvider();
            }
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(source));

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                // x2 gives two zero-padded lowercase hex digits per byte, so 16 bytes become 32
                // characters.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
