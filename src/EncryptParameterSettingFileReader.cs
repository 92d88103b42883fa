/*
 * Reads the encryption parameter file, named EncryptParameterSetting.config, or a path passed to
 * the constructor. GetKey and GetPerKey fetch the value attributes of named entries under
 * encryptSetting/parameters through the base GetValue. GetEncryptItems turns the children of
 * encryptSetting/items into EncryptItemElementInfo objects. All reads go through the base class's
 * _xmlDocument, so GetEncryptItems returns an empty list when no document is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;


namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 基础平台，加密配置参数文件读取类
    /// 可从 加密节点获取 加密的key，加密项等信息
    /// </summary>
    class EncryptParameterSettingFileReader : AbstractXMLFile
    {
        public const string FILE_NAME= "EncryptParameterSetting.config";
        public override string XMLFileName
        {
            get
            {
                return EncryptParameterSettingFileReader.FILE_NAME;
            }
        }

        private string _xmlfile { get; set; }

        public EncryptParameterSettingFileReader()
            : base()
        {
        }
        public EncryptParameterSettingFileReader(string xmlfile)
          : base()
        {
            _xmlfile = xmlfile;
        }

        /// <summary>
        /// 设定配置文件
        /// </summary>
        protected override string GetXmlFile()
        {
            // A non-empty path from the constructor takes precedence; a null or empty one falls
            // back to base.GetXmlFile.
            if (!string.IsNullOrEmpty(_xmlfile))
                return _xmlfile;
            return base.GetXmlFile();
        }

        /// <summary>
        /// 获取 密钥
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            return this.GetValue("/configuration/encryptSetting/parameters/add[@name='secretkey']", "value");
        }
        /// <summary>
        /// 获取 LS密钥
        /// </summary>
        /// <returns></returns>
        public string GetPerKey()
        {
            return this.GetValue("/configuration/encryptSetting/parameters/add[@name='perSecretkey']", "value");
        }


        /// <summary>
        /// 获取项
        /// </summary>
        /// <returns></returns>
        public List<EncryptItemElementInfo> GetEncryptItems()
        {

            List<EncryptItemElementInfo> items = new List<EncryptItemElementInfo>();
            if (this._xmlDocument == null)
                return items;
            XmlNodeList nodeItemList = this._xmlDocument.SelectNodes("/configuration/encryptSetting/items");
            if (nodeItemList == null || nodeItemList.Count < 1)
            {
                return items;
            }
            // Only the first items node is read, and any further items nodes are ignored.
            XmlNodeList childNodeList = nodeItemList[0].ChildNodes;
            foreach (XmlNode childNode in childNodeList)
            {
                // Non-element children such as comments or text have a null Attributes collection
                // and are skipped.
                XmlAttributeCollection xmlAttrbs = childNode.Attributes;
                if (xmlAttrbs != null)
                {
                    EncryptItemElementInfo encryItem = new EncryptItemElementInfo();
                    foreach (XmlAttribute item in xmlAttrbs)
                    {
                        // Attribute names are compared ignoring case, so Name= and name= both fill
                        // Name. Attributes other than the four listed are ignored.
                        if (string.Equals(item.Name, "name", StringComparison.InvariantCultureIgnoreCase))
                        {
                            encryItem.Name = item.Value;
                        }
                        else if (string.Equals(item.Name, "value", StringComparison.InvariantCultureIgnoreCase))
                        {
                            encryItem.Value = item.Value;
                        }
                        else if (string.Equals(item.Name, "encryptType", StringComparison.InvariantCultureIgnoreCase))
                        {
                            encryItem.EncryptType = item.Value;
                        }
                        else if (string.Equals(item.Name, "terminalType", StringComparison.InvariantCultureIgnoreCase))
                        {
                            encryItem.TerminalType = item.Value;
                        }
                    }
                    // Entries without a name or a value are dropped. EncryptType and TerminalType
                    // may stay null when their attributes are absent.
                    if (!string.IsNullOrEmpty(encryItem.Name) && !string.IsNullOrEmpty(encryItem.Value))
                    {
                        items.Add(encryItem);
                    }
                }
            }
            return items;
        }




    }




}
