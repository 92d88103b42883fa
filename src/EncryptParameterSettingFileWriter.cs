/*
 * Loads the parameter file from the source path given to the constructor and edits it in memory.
 * ResetItems reads the current items under encryptSetting/items and diffs them by case-insensitive
 * name against the wanted list. It then updates, removes and appends add elements to match. SetKey
 * rewrites the secretkey entry. Nothing reaches disk until Save, which writes to the separate save
 * path, so the source file is left as it was unless both paths are the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 基础平台，加密配置参数文件写入类
    /// 可写入 加密的key，加密项等信息
    /// </summary>
    class EncryptParameterSettingFileWriter : AbstractXMLFile
    {
        public const string FILE_NAME = "EncryptParameterSetting.config";
        public override string XMLFileName
        {
            get
            {
                return FILE_NAME;
            }
        }
        
        private string _xmlfile { get;set; }
        /// <summary>
        /// _xmlfile is the path the document is loaded from, and _saveXMLFile is where Save writes;
        /// a null or empty save path makes Save return false.
        /// </summary>
        private string _saveXMLFile { get; set; } = null;

        public EncryptParameterSettingFileWriter(string xmlfile,string saveXMLFile)
            : base()
        {
            _xmlfile = xmlfile;
            _saveXMLFile = saveXMLFile;
        }

        /// <summary>
        /// 设定配置文件
        /// </summary>
        protected override string GetXmlFile()
        {
            // Unlike the reader, there is no fallback to base.GetXmlFile: the constructor's path
            // is returned even when null or empty.
            return _xmlfile;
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
        /// 设置 密钥
        /// </summary>
        public void SetKey(string key)
        {
            // Only the in-memory document changes; call Save afterwards to persist the new key.
            this.SetXmlNodeAttributeValue("/configuration/encryptSetting/parameters/add[@name='secretkey']", "value", key);
        }

        /// <summary>
        /// 重置项 
        /// </summary>
        /// <param name="items"></param>
        public void ResetItems(List<EncryptItemElementInfo> items)
        {
            // With no loaded document there is nothing to diff, so the call does nothing.
            if (this._xmlDocument == null)
                return;
            //获取旧的项
            List<EncryptItemElementInfo> oldItems = this.GetEncryptItems();
            //获取项配置节点
            XmlNodeList nodeItemList = this._xmlDocument.SelectNodes("/configuration/encryptSetting/items");
            // Without an items node the method returns before diffing, so the passed items are not
            // written anywhere.
            if (nodeItemList == null || nodeItemList.Count < 1)
            {
                return ;
            }

            //处理需要增删改的项
            var needChangedItems =GetUpdateEncryptItemModel(items, oldItems);
            //将项写入xml
            SetModelToXml(needChangedItems, this._xmlDocument, nodeItemList[0]);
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
            // Parses the same way as the reader, so ResetItems sees exactly what GetEncryptItems
            // reports as the old items. Only the first items node counts, and attribute names
            // match ignoring case.
            XmlNodeList childNodeList = nodeItemList[0].ChildNodes;
            foreach (XmlNode childNode in childNodeList)
            {
                XmlAttributeCollection xmlAttrbs = childNode.Attributes;
                if (xmlAttrbs != null)
                {
                    EncryptItemElementInfo encryItem = new EncryptItemElementInfo();
                    foreach (XmlAttribute item in xmlAttrbs)
                    {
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
                    // Nodes lacking a name or value are not counted as existing. Example: with
                    // <add name="A"/> present, a wanted item A is classed as new and appended as a
                    // second node.
                    if (!string.IsNullOrEmpty(encryItem.Name) && !string.IsNullOrEmpty(encryItem.Value))
                    {
                        items.Add(encryItem);
                    }
                }
            }
            return items;
        }


        public bool Save()
        {
            if (_xmlDocument == null)
                return false;
            // Without a save path there is nowhere to write, so false is returned and nothing is
            // written.
            if( string.IsNullOrEmpty( _saveXMLFile))
            {
                return false;
            }
            // XmlTextWriter creates or overwrites the file at the save path and writes UTF-8.
            // Disposing the writer closes the file; any I/O failure throws rather than returning
            // false.
            using (XmlTextWriter writer = new XmlTextWriter(_saveXMLFile,Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                // One tab per nesting level.
                writer.Indentation = 1;
                writer.IndentChar = '\t';
                _xmlDocument.Save(writer);
            }
            return true;
        }

        /// <summary>
        /// Applies the diff in three passes: updates, then deletes, then adds. Updates and deletes
        /// look each node up by name under itemsNode and skip names that have no node. Added nodes
        /// are appended after the surviving children.
        /// </summary>
        private void SetModelToXml(UpdateEncryptItemModel updateEncryptItemModel, XmlDocument _xmlDocument,XmlNode itemsNode)
        {
            if (updateEncryptItemModel == null)
                return;
            
            //处理更新的项                
            List<EncryptItemElementInfo> updateItems = updateEncryptItemModel.UpdateItems;
            if (updateItems != null && updateItems.Count > 0)
            {
                foreach (EncryptItemElementInfo item in updateItems)
                {
                    XmlNode element = this.FindItemNodeInChildNode(itemsNode, item);
                    if (element == null)
                        continue;
                    if(element.Attributes == null)
                        continue;
                    // Only attributes already on the node are rewritten. A node with no
                    // terminalType attribute gets none, even if the item has a TerminalType, and
                    // name and encryptType stay as they were.
                    foreach (XmlAttribute xmlattr in element.Attributes)
                    {
                        if (string.Equals(xmlattr.Name, "value", StringComparison.InvariantCultureIgnoreCase))
                        {
                            xmlattr.Value = item.Value;
                        }
                        else if (string.Equals(xmlattr.Name, "terminalType", StringComparison.InvariantCultureIgnoreCase))
                        {
                            xmlattr.Value = item.TerminalType;
                        }

                    }
                }                
            }
            //处理删除的项
            List<EncryptItemElementInfo> delItems = updateEncryptItemModel.DelItems;
            if (delItems != null && delItems.Count > 0)
            {
                // Nodes are gathered and deduplicated first because several delete entries can
                // match one node by case-insensitive name. RemoveChild on a node that is no longer
                // a child throws ArgumentException.
                List<XmlNode> needRmoveElements = new List<XmlNode>();
                foreach (EncryptItemElementInfo item in delItems)
                {
                    XmlNode element = this.FindItemNodeInChildNode(itemsNode, item);
                    if (element == null)
                        continue;
                    if (!needRmoveElements.Contains(element))
                    {
                        needRmoveElements.Add(element);
                    }

                }
                foreach (XmlNode element in needRmoveElements)
                {
                    itemsNode.RemoveChild(element);
                }

            }
            //处理新增的项
            List<EncryptItemElementInfo> addItems = updateEncryptItemModel.AddItems;
            if (addItems != null && addItems.Count > 0)
            {
                foreach (EncryptItemElementInfo item in addItems)
                {
                    // Each new entry becomes an add element carrying name and value. EncryptType
                    // is never written here.
                    XmlNode element = _xmlDocument.CreateNode(XmlNodeType.Element, "add", null);

                    XmlAttribute nameAttribute = _xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = item.Name;
                    element.Attributes.Append(nameAttribute);

                    XmlAttribute valueAttribute = _xmlDocument.CreateAttribute("value");
                    valueAttribute.Value = item.Value;
                    element.Attributes.Append(valueAttribute);

                    // terminalType is written only when non-empty, so items without one produce no
                    // attribute at all.
                    if (!string.IsNullOrEmpty(item.TerminalType))
                    {
                        XmlAttribute terminalTypeAttribute = _xmlDocument.CreateAttribute("terminalType");
                        terminalTypeAttribute.Value = item.TerminalType;
                        element.Attributes.Append(terminalTypeAttribute);
                    }
                    itemsNode.AppendChild(element);
                }
            }

        }

        /// <summary>
        /// 从子项集中找到制定项节点
        /// </summary>
        /// <param name="itemsNode"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private XmlNode FindItemNodeInChildNode(XmlNode itemsNode, EncryptItemElementInfo item)
        {
            // Returns the first child whose name attribute equals item.Name ignoring case, so
            // later children with the same name are never reached. Returns null when nothing
            // matches.
            XmlNodeList configItemList = itemsNode.ChildNodes;
            foreach (XmlNode configItemNode in configItemList)
            {
                XmlAttributeCollection xmlAttributes = configItemNode.Attributes;
                if (xmlAttributes != null)
                {
                    foreach (XmlAttribute xmlAttribute in xmlAttributes)
                    {
                        if (string.Equals(xmlAttribute.Name, "name", StringComparison.InvariantCultureIgnoreCase) && string.Equals(xmlAttribute.Value, item.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return configItemNode;
                        }

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取更新项目
        /// </summary>
        /// <param name="items"></param>
        /// <param name="oldItems"></param>
        /// <returns></returns>
        private UpdateEncryptItemModel GetUpdateEncryptItemModel(List<EncryptItemElementInfo> items, List<EncryptItemElementInfo> oldItems)
        {
            // Example: old {A, B} and new {a, C} give Update {a}, Add {C} and Del {B}. Duplicate
            // wanted names are kept, so two entries may update the same node, with the last one
            // winning, or both be appended.
            UpdateEncryptItemModel updateEncryptItemModel = new UpdateEncryptItemModel();
            List<EncryptItemElementInfo> delItems = new List<EncryptItemElementInfo>();
            List<EncryptItemElementInfo> addItems = new List<EncryptItemElementInfo>();
            List<EncryptItemElementInfo> updateItems = new List<EncryptItemElementInfo>();
            // items must not be null. An empty list leaves nothing to add or update and marks
            // every old item for deletion.
            foreach (var newItem in items)
            {
                bool exists = false;
                foreach (var oldItem in oldItems)
                {
                    if (string.Equals(oldItem.Name, newItem.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    addItems.Add(newItem);
                }
                else
                {
                    updateItems.Add(newItem);
                }
            }


            foreach (var oldItem in oldItems)
            {
                bool exists = false;
                foreach (var newItem in items)
                {
                    if (string.Equals(oldItem.Name, newItem.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    delItems.Add(oldItem);
                }
            }
            updateEncryptItemModel.AddItems = addItems;
            updateEncryptItemModel.DelItems = delItems;
            updateEncryptItemModel.UpdateItems = updateItems;

            return updateEncryptItemModel;
        }



    }




}
