/*
 * Loads an XML file from one path and saves the edited document to another, written as UTF-8 and
 * indented with tabs. EncryptKeyHelper passes the same path twice, so Save overwrites the file
 * that was loaded.
 */
using System.Text;
using System.Xml;

namespace Kingdee.BOS.EncryptConfiguration.Tools.XMLFile
{
    /// <summary>
    /// 文件写入
    /// </summary>
    internal class XMLFileWriter : AbstractXMLFile
    {



        /// <summary>
        /// xml章节
        /// </summary>
        public override string XMLFileName
        {
            get { return this._xmlfile; }
        }

        private string _xmlfile { get; set; }
        private string _saveXMLFile { get; set; }

        public XMLFileWriter(string xmlfile, string saveXMLFile)
        {
            this._xmlfile = xmlfile;
            this._saveXMLFile = saveXMLFile;
        }

        protected override string GetXmlFile()
        {
            // Unlike XMLFileReader, there is no fallback here. An empty path leads Load to find no
            // file, and the document stays unloaded.
            return this._xmlfile;

        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // Returns false without writing when nothing is loaded or when no save path was given.
            if (this._xmlDocument != null && !string.IsNullOrEmpty(_saveXMLFile))
            {
                // Creates or overwrites the target file, so a failure partway through the save can
                // leave it incomplete.
                using (XmlTextWriter xmlWriter = new XmlTextWriter(_saveXMLFile, Encoding.UTF8))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.Indentation = 1;
                    xmlWriter.IndentChar = '\t';
                    _xmlDocument.Save(xmlWriter);
                    return true;
                }

            }
            return false;
        }


    }
}
