/*
 * Wraps one XmlDocument kept in _xmlDocument. Load fills it from the path returned by the
 * overridable GetXmlFile, and Create fills it from an XML string. The lookup methods return null
 * when no document is loaded or when nothing matches. They use only the first node an XPath
 * selects and compare attribute names case-insensitively. The Create* helpers need a loaded
 * document, and the nodes they build stay detached until the caller appends them. Dispose only
 * drops the document reference.
 */
using System;
using System.IO;
using System.Xml;

namespace Kingdee.BOS.EncryptConfiguration.Tools.XMLFile
{
    /// <summary>
    /// 文件存储
    /// </summary>
    public abstract class AbstractXMLFile : IDisposable
    {


        /// <summary>
        /// XMLDocument
        /// </summary>
        protected XmlDocument _xmlDocument = null;

        /// <summary>
        /// 文件名
        /// </summary>
        public abstract string XMLFileName { get; }

        public AbstractXMLFile()
        {
        }

        public void Load()
        {
            string file = GetXmlFile();
            // A missing file leaves _xmlDocument as it was. It stays null on a first load, so
            // callers must check IsLoaded before relying on it.
            if(File.Exists(file))
            {
                this._xmlDocument = LoadXmlDocument(file);
            }
        }

        /// <summary>
        /// 判断是否加载
        /// </summary>
        /// <returns></returns>
        public bool IsLaodXmlDocument()
        {
            return this._xmlDocument != null;
        }

        /// <summary>
        /// 创建模型
        /// </summary>
        /// <param name="xml"></param>
        public void Create(string xml)
        {
            // Replaces any document loaded earlier.
            this._xmlDocument = XmlUtils.CreateXmlDocument(xml);
        }
        /// <summary>
        /// 获取绝对路径
        /// </summary>
        /// <returns></returns>
        protected virtual string GetXmlFile()
        {

            // By default, XMLFileName is resolved through PathUtils. Subclasses override this to
            // use a path as given.
            string xmlFile = PathUtils.LoadLocalAppConfigFile(this.XMLFileName);
            return xmlFile;
        }



        /// <summary>
        /// 载入文档
        /// </summary>
        /// <param name="file">文件绝对路径</param>
        /// <returns></returns>
        protected virtual XmlDocument LoadXmlDocument(string file)
        {


            return XmlUtils.LoadSecureXmlDocByFile(file);
        }

        /// <summary>
        /// 判断文档是否已经载入
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded()
        {
            return this._xmlDocument != null;
        }


        /// <summary>
        /// 设置节点值
        /// </summary>
        /// <param name="xPath"></param>
        /// <param name="val"></param>
        public void SetXmlNodeAttributeValue(string xPath, string attributeName, string val)
        {
            // Changes only attributes that already exist. A missing node or attribute is silently
            // ignored, and no attribute is added.
            XmlNode xmlNode = GetXmlNode(xPath);
            if (xmlNode != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (string.Equals(attr.Name, attributeName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        attr.Value = val;
                    }
                }
            }
        }



        /// <summary>
        /// 获取结点
        /// </summary>
        /// <param name="xpath"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public XmlNode GetXmlNode(string xpath, string attributeName)
        {
            if (this._xmlDocument != null)
            {
                XmlNodeList xmlNodeList = this._xmlDocument.SelectNodes(xpath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    // Only the first matching node is checked. If it lacks the attribute, the
                    // result is null even when a later match has it.
                    XmlNode xmlNode = xmlNodeList[0];
                    foreach (XmlAttribute attribut in xmlNode.Attributes)
                    {
                        if (string.Equals(attribut.Name, attributeName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return xmlNode;
                        }
                    }

                    return null;
                }

            }
            return null;
        }
        /// <summary>
        /// 获取结点
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public XmlNode GetXmlNode(string xpath)
        {
            if (this._xmlDocument != null)
            {
                XmlNodeList xmlNodeList = this._xmlDocument.SelectNodes(xpath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    return xmlNodeList[0];
                }

            }
            return null;
        }

        /// <summary>
        /// 选择元素
        /// </summary>
        /// <param name="xpath">路径</param>
        /// <returns></returns>
        public XmlNodeList SelectNodes(string xpath)
        {
            // Returns null instead of an empty list when nothing matches, so callers must check
            // for null before iterating.
            if (this._xmlDocument != null)
            {
                XmlNodeList xmlNodeList = this._xmlDocument.SelectNodes(xpath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    return xmlNodeList;
                }

            }
            return null;
        }
        /// <summary>
        /// 选择元素
        /// </summary>
        /// <param name="xpath">路径</param>
        /// <returns></returns>
        public XmlNode SelectSingleNode(string xpath)
        {
            if (this._xmlDocument != null)
            {
                XmlNodeList xmlNodeList = this._xmlDocument.SelectNodes(xpath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    return xmlNodeList[0];
                }

            }
            return null;
        }
        /// <summary>
        /// 创建结点
        /// </summary>
        /// <param name="name"></param>
        /// <param name="namespaceURI"></param>
        /// <returns></returns>
        public XmlNode CreateElementNode(string name,string namespaceURI = null)
        {
            // The new element is not attached to the tree, and this throws if no document is
            // loaded.
            XmlNode xmlNode = _xmlDocument.CreateNode(XmlNodeType.Element, name, namespaceURI);
            return xmlNode;
        }

        /// <summary>
        /// 创建属性
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public XmlAttribute CreateAttribute(string name)
        {
            // Like CreateElementNode, the attribute is detached until the caller appends it to a
            // node.
            XmlAttribute attribute = this._xmlDocument.CreateAttribute(name);
            return attribute;
        }

        /// <summary>
        /// 创建注释
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public XmlComment CreateComment(string data)
        {
            XmlComment xmlComment =this._xmlDocument.CreateComment(data);
            return xmlComment;
        }

        /// <summary>
        /// 获取结点属性值
        /// </summary>
        /// <param name="xpath"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public string GetValue(string xpath, string attributeName)
        {
            // A null result can mean no document, no matching node, or no such attribute on the
            // first match. Callers cannot tell these cases apart.
            if (this._xmlDocument != null)
            {
                XmlNodeList xmlNodeList = this._xmlDocument.SelectNodes(xpath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    XmlNode xmlNode = xmlNodeList[0];
                    foreach (XmlAttribute attribut in xmlNode.Attributes)
                    {
                        if (string.Equals(attribut.Name, attributeName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return attribut.Value;
                        }
                    }

                    return null;
                }

            }
            return null;
        }

        /// <summary>
        /// 通过xpath直接获取结点对应的值
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public string GetValue(string xpath)
        {
            if (this._xmlDocument != null)
            {
                XmlNodeList xmlNodeList = this._xmlDocument.SelectNodes(xpath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    // InnerText joins the text of all descendants of the first matching node.
                    return xmlNodeList[0].InnerText;

                }

            }
            return null;
        }

        /// <summary>
        /// 查找结点
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        public XmlNode FindXmlCommentEqualsIntext(XmlNode xmlNode,string innerText)
        {
            XmlNode xmlSetNode = null;
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;

            // Only direct children of xmlNode are searched. The first comment whose text matches
            // exactly, case-sensitively, is returned, or null if none matches.
            foreach (XmlNode item in xmlNodeList)
            {
                if (item is XmlComment)
                {
                    if (item.InnerText == innerText)
                    {
                        xmlSetNode = item;
                        break;
                    }
                }
            }

            return xmlSetNode;

        }


        public void Dispose()
        {
            // Only the reference is cleared. Lookups afterwards return null, and a later Load can
            // fill the document again.
            this._xmlDocument = null;
        }
    }
}
