/*
 * Loads an XmlDocument from a file path or from an XML string, with DTD processing prohibited and
 * no XmlResolver. Any input that carries a DOCTYPE declaration therefore throws XmlException
 * instead of loading, and no external resource is resolved.
 */
using System.IO;
using System.Xml;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// Xml工具类
    /// </summary>
    public static class XmlUtils
    {
        /// <summary>
        /// 加载xml文件(可以防xxe)
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static XmlDocument LoadSecureXmlDocByFile(string fileName)
        {
            XmlDocument xmlDocument = null;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver= null }; // 禁止分析脚本
            // Disposing the reader after Load releases the file handle; a missing file makes
            // XmlReader.Create throw.
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                xmlDocument = new XmlDocument();
                xmlDocument.Load(reader);
            }
            return xmlDocument;
        }

        /// <summary>
        /// 加载xml 字符串
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static XmlDocument CreateXmlDocument(string xml)
        {
            XmlDocument xmlDocument = null;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }; // 禁止分析脚本
            // A null xml makes the StringReader constructor throw ArgumentNullException.
            using (StringReader input = new StringReader(xml))
            {
                using (XmlTextReader reader = new XmlTextReader(input))
                {
                    //为防护XXE漏洞，构造reader时setting参数XmlResolver为null
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;

                    // The XmlTextReader restricted above is wrapped again by XmlReader.Create with
                    // the same settings. The nested usings dispose the outermost reader first and
                    // the StringReader last.
                    using (XmlReader reader2 = XmlReader.Create(reader, settings))
                    {
                        xmlDocument = new XmlDocument();
                        xmlDocument.Load(reader2);
                    }
                }
            }
            return xmlDocument;
        }
    }
}
