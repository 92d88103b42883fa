/*
 * Reads encryption settings that are split across two XML config files, E and F. The key is read
 * only from the E file. GetEncryptItems pulls the eitems entries from each file and joins the two
 * value pieces of each same-named item with StringOffsetMeger, which reverses the split
 * EncryptParameterFileWriter makes when saving. The writer also uses the static GetEncryptItems to
 * learn which items a file already holds.
 */
using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    internal class EncryptParameterFileReader
    {
        protected XMLFileReader EAppParameterFileReader { get; private set; }
        protected XMLFileReader FAppParameterFileReader { get; private set; }
        public readonly string FILE_NAME = ConstEncryptParameter.FILE_NAME;
        public readonly string FILE_NAME2 = ConstEncryptParameter.FILE_NAME2;
        /// <summary>
        /// Resolves both file names through PathUtils. The other constructor takes the two paths
        /// directly: the first path goes to the E reader and the second to the F reader.
        /// </summary>
        public EncryptParameterFileReader()
        {
            var file = PathUtils.LoadLocalAppConfigFile(FILE_NAME);
            var file2 = PathUtils.LoadLocalAppConfigFile(FILE_NAME2);
            EAppParameterFileReader = new XMLFileReader(file);
            FAppParameterFileReader = new XMLFileReader(file2);
        }
        public EncryptParameterFileReader(string xmlfile, string xmlFile2)
        {
            EAppParameterFileReader = new XMLFileReader(xmlfile);
            FAppParameterFileReader = new XMLFileReader(xmlFile2);
        }
        public void Load()
        {
            if (EAppParameterFileReader != null)
            {
                EAppParameterFileReader.Load();
            }
            if (FAppParameterFileReader != null)
            {
                FAppParameterFileReader.Load();
            }
        }
        /// <summary>
        /// Returns the value attribute of the add element named jmmy under parameters, looked up
        /// only in the E file. The writer's SetKey writes this same element.
        /// </summary>
        public string GetKey()
        {
            var fKeyNodePath = $"/configuration/appParameterSetting/parameters/add[@name='jmmy']";
            var key = EAppParameterFileReader.GetValue(fKeyNodePath, "value");
            return key;
        }
        /// <summary>
        /// Does the same lookup as GetKey, but for the appparameterjmmy element, and again only in
        /// the E file. The writer shown here has no matching setter.
        /// </summary>
        public string GetPerKey()
        {
            var fKeyNodePath = $"/configuration/appParameterSetting/parameters/add[@name='appparameterjmmy']";
            var key = EAppParameterFileReader.GetValue(fKeyNodePath, "value");
            return key;
        }
        public List<EncryptItemElementInfo> GetEncryptItems()
        {
            // E pieces go first and F pieces second because the writer's Split puts piece 0 in the
            // E file and piece 1 in the F file. Swapping them would join the halves in the wrong
            // order.
            var eListItems = GetEncryptItems(EAppParameterFileReader);
            var fListItems = GetEncryptItems(FAppParameterFileReader);
            var merges = Merge(eListItems, fListItems);
            return merges;
        }
        internal static List<EncryptItemElementInfo> GetEncryptItems(AbstractXMLFile appParameterFileReader)
        {
            var results = new List<EncryptItemElementInfo>();
            // Only the first eitems element is read, and with none the result is empty.
            var itemsList = appParameterFileReader.SelectNodes($@"/configuration/appParameterSetting/eitems");
            if (itemsList==null||itemsList.Count<1)
            {
                return results;
            }
            var items = itemsList[0].ChildNodes;
            foreach (XmlNode itemNode in items)
            {
                // Comment and whitespace text nodes have no attributes, so this check skips them.
                var attrs = itemNode.Attributes;
                if (attrs == null)
                {
                    continue;
                }
                var info = new EncryptItemElementInfo();
                // Attribute names match ignoring case, so name, Name and NAME all fill Name. If
                // several spellings occur, the last one read wins, and other attributes are
                // ignored.
                foreach (XmlAttribute attr in attrs)
                {
                    if (string.Equals(attr.Name, "name", StringComparison.InvariantCultureIgnoreCase))
                    {
                        info.Name = attr.Value;
                    }
                    else if (string.Equals(attr.Name, "value", StringComparison.InvariantCultureIgnoreCase))
                    {
                        info.Value = attr.Value;
                    }
                    else if (string.Equals(attr.Name, "encryptType", StringComparison.InvariantCultureIgnoreCase))
                    {
                        info.EncryptType = attr.Value;
                    }
                    else if (string.Equals(attr.Name, "terminalType", StringComparison.InvariantCultureIgnoreCase))
                    {
                        info.TerminalType = attr.Value;
                    }
                }
                // An entry without a non-empty name and value is dropped, so no caller ever sees
                // it. encryptType and terminalType may stay null.
                if (!string.IsNullOrEmpty(info.Name) && !string.IsNullOrEmpty(info.Value))
                {
                    results.Add(info);
                }
            }
            return results;
        }
        /// <summary>
        /// Keeps the order of items1 and drops any item with no partner in items2. Names are
        /// compared with exact case here, unlike the writer's diff. Name, type and terminal come
        /// from the first file. ConstEncryptParameter.Offset is shared with the writer's split.
        /// </summary>
        protected List<EncryptItemElementInfo> Merge(List<EncryptItemElementInfo> items1, List<EncryptItemElementInfo> items2)
        {
            var results = new List<EncryptItemElementInfo>();
            var meger = new StringOffsetMeger()
            {
                Offset = ConstEncryptParameter.Offset
            };
            foreach (var item in items1)
            {
                var itemB = items2.FirstOrDefault(c => c.Name == item.Name);
                if (itemB == null)
                {
                    continue;
                }
                var v = meger.Meger(item.Value, itemB.Value);
                results.Add(new EncryptItemElementInfo
                {
                    Name = item.Name,
                    EncryptType = item.EncryptType,
                    TerminalType = item.TerminalType,
                    Value = v,
                });
            }
            return results;
        }
    }
}
