/*
 * Reads appSettings values from Common.config through the base XML helper. GetKey() returns the
 * value attribute of the add entry keyed EncryptConfigSecKey, and GetKey(keyName) does the same
 * for any other key.
 */
using System;

using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 获取运行平台的文档
    /// </summary>
    class CommonFileReader : AbstractXMLFile
    {
        public override string XMLFileName
        {
            get
            {
                return "Common.config";
            }
        }


        /// <summary>
        /// 获取 加密public key
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            return this.GetValue("/configuration/appSettings/add[@key='EncryptConfigSecKey']", "value");
        }

        /// <summary>
        /// Builds the same XPath as GetKey() with keyName in place of the fixed key; XPath string
        /// equality is case-sensitive, so the key must match exactly.
        /// </summary>
        public string GetKey(string keyName)
        {
            string keyPath = String.Format("/configuration/appSettings/add[@key='{0}']", keyName);
            return this.GetValue(keyPath, "value");
        }



    }




}
