/*
 * Splits the CipherText result for a key into two halves at length / 2. For a 9-character
 * ciphertext, the first part gets 4 characters and the second part gets 5.
 */
using Kingdee.BOS.Util;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    public class SerceKeyModel
    {
        public string Key1Part { get; set; }
        public string Key2Part { get; set; }
        public static SerceKeyModel GetModel(string strKey)
        {
            var doEncryptKey = ConfidentialDataSecurityUtil.CipherText(strKey);

            var key1 = doEncryptKey.Substring(0, doEncryptKey.Length / 2);
            var key2 = doEncryptKey.Substring(doEncryptKey.Length / 2);
            return new SerceKeyModel
            {
                Key1Part = key1,
                Key2Part = key2
            };
        }
    }
}
