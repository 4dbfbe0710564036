/*
 * Encrypts and decrypts strings with DES in the CBC mode and PKCS7 padding that
 * DESCryptoServiceProvider uses by default, producing and accepting Base64 text. Both methods
 * derive the same 8-byte key from a key string through MD5Helper.Md5Hash and use the fixed byte
 * array below as the initialization vector. A value encrypted with a given key string therefore
 * decrypts only with that same key string. On any exception either method returns its input
 * unchanged instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace belnelix.Helper
{
	/// <summary>
	/// DES加密/解密
	/// </summary>
	public class DES
    {
        /// <summary>
        /// DES分割向量
        /// </summary>
        private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        #region DES加密
        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="encryptString">加密字符</param>
        /// <param name="encryptKey">加密key</param>
        /// <returns>加密结果</returns>
        public static string EncryptDES(string encryptString, string encryptKey = "YOUR_DES_KEY")
        {
            try
            {
                // The first 8 characters of the lowercase hex MD5 digest, UTF-8 encoded, give the
                // 8-byte DES key. An empty key string makes Md5Hash return null, Substring then
                // throws, and the catch returns the plaintext unchanged.
                byte[] rgbKey = Encoding.UTF8.GetBytes(MD5Helper.Md5Hash(encryptKey).Substring(0, 8));
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block; without it the output would lack
                // its final bytes.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                // Failure returns the original text, so callers cannot assume the result is
                // Base64.
                return encryptString;
            }
        }
        #endregion

        #region DES解密
        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="decryptString">解密字符</param>
        /// <param name="decryptKey">解密key</param>
        /// <returns>解密结果</returns>
        public static string DecryptDES(string decryptString, string decryptKey = "YOUR_DES_KEY")
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(MD5Helper.Md5Hash(decryptKey).Substring(0, 8));
                byte[] rgbIV = Keys;
                // Input that is not valid Base64 throws here. Ciphertext made with another key
                // typically fails the padding check at FlushFinalBlock. In both cases the catch
                // returns decryptString as given.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return decryptString;
            }
        }
        #endregion
    }
}
