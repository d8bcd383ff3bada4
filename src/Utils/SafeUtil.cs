/*
 * Provides AES encryption to and from Base64, and an MD5 hex digest as a string extension. Both
 * AES methods build their cipher through CreateAes. CreateAes hashes the key string, or
 * Global.AesKey when that string is null or empty, with MD5 to get a 16-byte key. It uses ECB mode
 * with PKCS7 padding, so no IV is involved and decrypting needs only the same key string that
 * encrypted.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Infrastructure.Models.Common;

namespace Infrastructure.Utils
{
    /// <summary>
    /// 加密工具类
    /// </summary>
    public static class SafeUtil
    {
        /// <summary>
        /// AES加密，返回Base64；key为空时使用Global.AesKey
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AesEncrypt(string text, string key)
        {
            using (var aes = CreateAes(key))
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                // PKCS7 padding rounds the data up to the next 16-byte block. For example, a
                // 5-byte text becomes 16 bytes of ciphertext, which is 24 Base64 characters.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// AES解密Base64文本；key为空时使用Global.AesKey
        /// </summary>
        /// <param name="base64"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AesDecrypt(string base64, string key)
        {
            using (var aes = CreateAes(key))
            using (var decryptor = aes.CreateDecryptor())
            {
                // Text that is not valid Base64 throws a FormatException here. A wrong key usually
                // fails the padding check in TransformFinalBlock with a CryptographicException.
                byte[] bytes = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// MD5摘要（大写十六进制），32位为完整摘要，16位取中间16个字符
        /// </summary>
        /// <param name="text"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string Md5(this string text, int length)
        {
            using (var md5 = MD5.Create())
            {
                string hex = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
                // The digest is always 32 hex characters. A length of 16 takes the characters at
                // positions 8 through 23. Any other length returns all 32.
                return length == 16 ? hex.Substring(8, 16) : hex;
            }
        }

        // The key string is not an AES key size, so its MD5 digest is the 128-bit key.
        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            using (var md5 = MD5.Create())
            {
                aes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? Global.AesKey : key));
            }
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
