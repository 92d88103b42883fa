// Stand-in for the platform library's confidential data utility, written for this tool from its
// callers: AES with a key of this stand-in's own and a fixed IV, so the same text always gives
// the same cipher text, in Base64 to be safe in an XML attribute. Not the platform's algorithm.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Kingdee.BOS.Util
{
    /// <summary>
    /// 机密数据加解密
    /// </summary>
    public static class ConfidentialDataSecurityUtil
    {
        private static readonly byte[] Key = Hash("EncryptConfiguration stand-in key");

        /// <summary>
        /// 加密
        /// </summary>
        public static string CipherText(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(Transform(aes => aes.CreateEncryptor(), bytes));
        }

        /// <summary>
        /// 解密
        /// </summary>
        public static string DoProclaimText(string cipherText)
        {
            byte[] bytes = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(Transform(aes => aes.CreateDecryptor(), bytes));
        }

        private static byte[] Transform(Func<Aes, ICryptoTransform> create, byte[] bytes)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = new byte[aes.BlockSize / 8];
                using (ICryptoTransform transform = create(aes))
                {
                    return transform.TransformFinalBlock(bytes, 0, bytes.Length);
                }
            }
        }

        private static byte[] Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }
    }
}
