/*
 * Reads an XML file from a path given to the constructor. An empty path falls back to the base
 * resolution of XMLFileName, which is that same empty value.
 */
namespace Kingdee.BOS.EncryptConfiguration.Tools.XMLFile
{
    /// <summary>
    /// 文件读取
    /// </summary>
    internal class XMLFileReader : AbstractXMLFile
    {



        /// <summary>
        /// xml章节
        /// </summary>
        public override string XMLFileName
        {
            get { return this._xmlfile; }
        }

        private string _xmlfile { get; set; }

        public XMLFileReader(string xmlfile)
        {
            this._xmlfile = xmlfile;
        }

        protected override string GetXmlFile()
        {
            // A non-empty path is used exactly as given, without PathUtils.
            if(!string.IsNullOrEmpty(_xmlfile))
            {
                return _xmlfile;
            }
            return base.GetXmlFile();
        }


    }
}
