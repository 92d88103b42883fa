/*
 * Converts between stored encryption items and the grid rows shown for editing. Reading turns
 * EncryptItemElementInfo into GridDataItem: with an encryptor the Base64 value is decrypted and
 * its name prefix stripped. Writing turns GridDataItem into EncryptItemElementInfo: the
 * upper-cased name and the value are joined as NAME||value, encrypted and Base64-encoded. Without
 * an encryptor, values pass through unchanged in both directions. ConfigEncryptorUtills wraps the
 * string-level encryption helpers and builds a ConfigEncryptor from a key string.
 */
using Kingdee.BOS.Configuation.EncryptConfiguration;
using Kingdee.BOS.EncryptConfiguration.Tools.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 加密项的转换器  EncryptItemElementInfo 与 GridDataItem 的相互转换
    /// </summary>
    class EncryptItemElementConvertor
    {
        /// <summary>
        /// A null or empty list gives an empty model. Otherwise rows keep the input order, and each
        /// item goes through the single-item overload with the same encryptor.
        /// </summary>
        public DataGridModel Convert(List<EncryptItemElementInfo> encryptItems, IConfigEncryptor configEncryptor)
        {
            DataGridModel dataGridModel = new DataGridModel();
            if (encryptItems == null || encryptItems.Count == 0)
                return dataGridModel;

            foreach (EncryptItemElementInfo encryptItemElementInfo in encryptItems)
            {
                var item = this.Convert(encryptItemElementInfo, configEncryptor);
                if (item != null)
                {
                    dataGridModel.Add(item);
                }
            }
            return dataGridModel;
        }

        /// <summary>
        /// Names are shown upper-cased. With an encryptor, the value must be Base64; bad Base64 or
        /// a failed decrypt throws. The plain text is stored as "NAME||value", so everything up to
        /// the first "||" is dropped: "DB||abc" shows "abc", "DB||" shows "" and "DB||a||b" shows
        /// "a||b". A single "|" form is also handled; when it splits into anything but exactly two
        /// parts, it is shown whole.
        /// </summary>
        public GridDataItem Convert(EncryptItemElementInfo encryptItemElementInfo, IConfigEncryptor configEncryptor)
        {
            GridDataItem item = new GridDataItem()
            {
                Name = encryptItemElementInfo.Name?.ToUpper(),
                Value = encryptItemElementInfo.Value,
                TerminalType = encryptItemElementInfo.TerminalType
            };
            if (configEncryptor != null)
            {
                byte[] encryptBytes = System.Convert.FromBase64String(item.Value);
                byte[] bytes = configEncryptor.Decrypt(encryptBytes);
                string orgSetting = Encoding.UTF8.GetString(bytes);
                if (orgSetting.Contains(@"||"))
                {
                    string[] ss = orgSetting.Split(new string[] { "||" }, 2, StringSplitOptions.None);
                    if (ss.Length == 2)
                    {
                        orgSetting = ss[1];
                    }
                }else if (orgSetting.Contains(@"|"))
                {
                    string[] ss = orgSetting.Split('|');
                    if (ss.Length == 2)
                    {
                        orgSetting = ss[1];
                    }
                }
                item.Value = orgSetting;
            }
            return item;
        }

        /// <summary>
        /// Writing counterpart of the list overload above, but it takes the concrete
        /// ConfigEncryptor. Null or empty input gives an empty list.
        /// </summary>
        public List<EncryptItemElementInfo> Convert(List<GridDataItem> dataGridModel, ConfigEncryptor configEncryptor)
        {
            List<EncryptItemElementInfo> encryptItems = new List<EncryptItemElementInfo>();
            if (dataGridModel == null || dataGridModel.Count == 0)
                return encryptItems;
            
            foreach (GridDataItem gridDataItem in dataGridModel)
            {
                var item = Convert(gridDataItem, configEncryptor);
                if (item != null)
                {
                    encryptItems.Add(item);
                }
            }        
            return  encryptItems;
        }

        public EncryptItemElementInfo Convert(GridDataItem gridDataItem, ConfigEncryptor configEncryptor)
        {
            // gridDataItem.Name must not be null, because ToUpper is called on it directly; the
            // reading direction uses ?. and tolerates a null name. EncryptType is not carried over
            // and stays null.
            var item =  new EncryptItemElementInfo()
            {
                Name = gridDataItem.Name.ToUpper(),
                Value = gridDataItem.Value,
                TerminalType = gridDataItem.TerminalType
            };
            if (configEncryptor !=null)
            {
                // Example: Name "db" with Value "pwd" encrypts the UTF-8 bytes of "DB||pwd", and
                // reading it back returns "pwd". A value that itself holds "||" survives, since
                // the reading split stops at two parts.
                string orgStr = string.Format("{0}||{1}", gridDataItem.Name.ToUpper(),gridDataItem.Value);
                byte[] orgBytes = Encoding.UTF8.GetBytes(orgStr);
                var encryoBytes =configEncryptor.Encrypt(orgBytes);
                string encryoStr = System.Convert.ToBase64String(encryoBytes);
                item.Value = encryoStr;
            }
            return item;
        }

       



    }



    class ConfigEncryptorUtills
    {
        /// <summary>
        /// These wrappers pass strings straight to Util.ConfidentialDataSecurityUtil and return its
        /// result. Unlike ConfigEncryptor, they work on strings rather than bytes.
        /// </summary>
        public static string Decrypt(string str)
        {
            return Util.ConfidentialDataSecurityUtil.DoProclaimText(str);
        }

        public static string Encrypt(string str )
        {
            return Util.ConfidentialDataSecurityUtil.CipherText(str); 
        }

        /// <summary>
        /// The key's UTF-8 bytes become the ConfigEncryptor key. A null key makes Encoding.GetBytes
        /// throw ArgumentNullException.
        /// </summary>
        public static IConfigEncryptor CreateConfigEncryptor(string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            if (keyBytes == null)
            {
                Log.Logger.Info("BAS", "EncryptParameterSettingService Initialize is error.can not get secret kye.");
            }
            ConfigEncryptor configEncryptor = new ConfigEncryptor(keyBytes);
            return configEncryptor;
        }
    }
}
