// Stand-in for the platform library's config encryptor, written for this tool from its callers:
// AES with the caller's key, not the platform's own algorithm.
using System.IO;
using System.Security.Cryptography;

namespace Kingdee.BOS.Configuation.EncryptConfiguration
{
    /// <summary>
    /// 配置加解密
    /// </summary>
    public interface IConfigEncryptor
    {
        byte[] Encrypt(byte[] bytes);

        byte[] Decrypt(byte[] bytes);
    }

    /// <summary>
    /// AES-256 with the SHA-256 of the key; a random IV is put before the cipher text.
    /// </summary>
    public class ConfigEncryptor : IConfigEncryptor
    {
        private readonly byte[] _key;

        public ConfigEncryptor(byte[] key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                _key = sha.ComputeHash(key);
            }
        }

        public byte[] Encrypt(byte[] bytes)
        {
            using (Aes aes = Aes.Create())
            using (MemoryStream output = new MemoryStream())
            {
                aes.Key = _key;
                output.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        public byte[] Decrypt(byte[] bytes)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                byte[] iv = new byte[aes.BlockSize / 8];
                System.Array.Copy(bytes, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(bytes, iv.Length, bytes.Length - iv.Length);
                }
            }
        }
    }
}
