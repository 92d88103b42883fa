/*
 * Saves encryption settings into two XML config files, splitting each item's value into two pieces
 * so that each file holds only one piece. Load opens both files and builds any file that did not
 * load from an embedded template. ResetItems splits the items, diffs them by name against the
 * entries each file already has, rewrites that file's eitems element with updates, deletions and
 * additions, and then adjusts MergeItemInfor comments before the configuration element. SetKey
 * writes the key into the E file only, and Save writes both files.
 */
using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    internal class EncryptParameterFileWriter
    {
        protected XMLFileWriter EAppParameterFileWriter { get; private set; }
        protected XMLFileWriter FAppParameterFileWriter { get; private set; }
        public readonly string FILE_NAME = ConstEncryptParameter.FILE_NAME;
        public readonly string FILE_NAME2 = ConstEncryptParameter.FILE_NAME2;
        /// <summary>
        /// Each writer gets the same path for both arguments, and the other constructor does the
        /// same with the two paths it is given.
        /// </summary>
        public EncryptParameterFileWriter()
        {
            var file = PathUtils.LoadLocalAppConfigFile(FILE_NAME);
            var file2 = PathUtils.LoadLocalAppConfigFile(FILE_NAME2);
            EAppParameterFileWriter = new XMLFileWriter(file, file);
            FAppParameterFileWriter = new XMLFileWriter(file2, file2);
        }
        public EncryptParameterFileWriter(string file, string file2)
        {
            EAppParameterFileWriter = new XMLFileWriter(file, file);
            FAppParameterFileWriter = new XMLFileWriter(file2, file2);
        }
        public void Load()
        {
            // The template text is fetched at most once and shared by both files.
            string tmp = string.Empty;

            if (EAppParameterFileWriter != null)
            {
                EAppParameterFileWriter.Load();
                // A file that did not load is built from the embedded template, so the later steps
                // have a document to work on.
                if (!EAppParameterFileWriter.IsLaodXmlDocument())
                {
                    if (string.IsNullOrEmpty(tmp))
                    {
                        tmp = EmbeddedResourceUtils.GetFileResoucre("Kingdee.BOS.EncryptConfiguration.Tools.ParameterFileTemplate.xml");
                    }
                    EAppParameterFileWriter.Create(tmp);
                }
            }

            if (FAppParameterFileWriter != null)
            {
                FAppParameterFileWriter.Load();
                if (!FAppParameterFileWriter.IsLaodXmlDocument())
                {
                    if (string.IsNullOrEmpty(tmp))
                    {
                        tmp = EmbeddedResourceUtils.GetFileResoucre("Kingdee.BOS.EncryptConfiguration.Tools.ParameterFileTemplate.xml");
                    }
                    FAppParameterFileWriter.Create(tmp);
                }
            }
        }
        /// <summary>
        /// Writes the key into the jmmy add element under parameters, in the E file only. If that
        /// element exists, its value attribute is set; otherwise a new add element with name and
        /// value is appended. If the parameters element itself is absent, nothing is written and no
        /// error is raised.
        /// </summary>
        public void SetKey(string key)
        {
            var fKeyNodePath = $"/configuration/appParameterSetting/parameters/add[@name='jmmy']";
            var keyNode = EAppParameterFileWriter.GetXmlNode(fKeyNodePath);
            if (keyNode == null)
            {
                var paretnNode = EAppParameterFileWriter.GetXmlNode("/configuration/appParameterSetting/parameters");
                if (paretnNode != null)
                {
                    var node = EAppParameterFileWriter.CreateElementNode("add");

                    var nameAttribute = EAppParameterFileWriter.CreateAttribute("name");
                    nameAttribute.Value = "jmmy";
                    node.Attributes.Append(nameAttribute);

                    var valueAttribute = EAppParameterFileWriter.CreateAttribute("value");
                    valueAttribute.Value = key;
                    node.Attributes.Append(valueAttribute);
                    paretnNode.AppendChild(node);
                }
            }
            else
            {
                EAppParameterFileWriter.SetXmlNodeAttributeValue(fKeyNodePath, "value", key);
            }
        }
        /// <summary>
        /// Piece 0 of every value goes to the E file and piece 1 to the F file. The reader joins
        /// them in that same order, so the two must stay aligned.
        /// </summary>
        public void ResetItems(List<EncryptItemElementInfo> items)
        {
            var splitItems = Split(items);
            ResetItems(splitItems[0], EAppParameterFileWriter);
            ResetItems(splitItems[1], FAppParameterFileWriter);
        }
        /// <summary>
        /// Writes both documents, E first and then F.
        /// </summary>
        public bool Save()
        {
            EAppParameterFileWriter.Save();
            FAppParameterFileWriter.Save();
            return false;
        }
        /// <summary>
        /// Old entries come from the reader's parser, so entries without a non-empty name and value
        /// are not seen, and they are neither updated nor removed. SetModelToFile must run before
        /// SetItemsComment, because SetItemsComment appends the deleted items onto the model's
        /// AddItems list.
        /// </summary>
        protected void ResetItems(List<EncryptItemElementInfo> items, XMLFileWriter appParameterFileWriter)
        {
            var olds = EncryptParameterFileReader.GetEncryptItems(appParameterFileWriter);
            var res = GetUpdateEncryptItemModel(items, olds);
            SetModelToFile(appParameterFileWriter, res);
            SetItemsComment(res, appParameterFileWriter);
        }
        /// <summary>
        /// Puts a MergeItemInfor comment before the configuration element for each added or deleted
        /// item. It skips an item whose identical comment text already exists, so the comparison is
        /// on the exact string. For deleted items, it then removes that same Add comment again, so
        /// a later merge does not add them back.
        /// </summary>
        private void SetItemsComment(UpdateEncryptItemModel updateEncryptItemModel, XMLFileWriter appParameterFileWriter)
        {
            // When configuration is missing, no comment is inserted, but matching Add comments for
            // deleted items are still removed.
            var configuration = appParameterFileWriter.SelectSingleNode("/configuration");

            var docNode = appParameterFileWriter.SelectSingleNode("/");
            if (docNode == null)
            {
                return;
            }

            var commentItems = updateEncryptItemModel.AddItems;
            if (commentItems == null)
            {
                commentItems = new List<EncryptItemElementInfo> { };
            }
            if (updateEncryptItemModel.DelItems != null && updateEncryptItemModel.DelItems.Count > 0)
            {
                // AddRange extends the model's own AddItems list rather than a copy, so the model
                // itself changes here.
                commentItems.AddRange(updateEncryptItemModel.DelItems);
            }

            if (commentItems.Count > 0)
            {
                foreach (var item in commentItems)
                {
                    var itemName = item.Name;
                    // For an item named Foo, this gives a comment whose Condition is
                    // /configuration/appParameterSetting/eitems/add[@name='Foo']. OpeType is Add
                    // even for deleted items.
                    var condition = $"MergeItemInfor Condition=\"/configuration/appParameterSetting/eitems/add[@name='{itemName}']\" ParentNode=\"/configuration/appParameterSetting/eitems\" OpeType=\"Add\"";
                    var commentNode = appParameterFileWriter.FindXmlCommentEqualsIntext(docNode, condition);
                    if (commentNode != null) //已经存在合并说明
                    {
                        continue;
                    }

                    if (configuration == null)
                    {
                        continue;
                    }
                    var newComment = appParameterFileWriter.CreateComment(condition);
                    // Each new comment is inserted directly before configuration, so several
                    // comments keep the order in which the items were listed.
                    docNode.InsertBefore(newComment, configuration);
                }
            }

            var removeItems = updateEncryptItemModel.DelItems;

            if (removeItems != null && removeItems.Count > 0)
            {
                //移除的配置项
                foreach (var item in removeItems)
                {
                    var itemName = item.Name;
                    var condition = $"MergeItemInfor Condition=\"/configuration/appParameterSetting/eitems/add[@name='{itemName}']\" ParentNode=\"/configuration/appParameterSetting/eitems\" OpeType=\"Add\"";
                    var commentNode = appParameterFileWriter.FindXmlCommentEqualsIntext(docNode, condition);
                    if (commentNode != null) //已经存在合并说明
                    {
                        docNode.RemoveChild(commentNode);
                        continue;
                    }
                }
            }

        }
        /// <summary>
        /// Applies the diff only inside the first eitems element, so if the file has none, nothing
        /// is updated, removed or added. Updates run first, then removals, then additions.
        /// </summary>
        protected void SetModelToFile(XMLFileWriter appParameterFileWriter, UpdateEncryptItemModel updateEncryptItemModel)
        {
            if (updateEncryptItemModel == null)
            {
                return;
            }

            var itemsNodeList = appParameterFileWriter.SelectNodes($@"/configuration/appParameterSetting/eitems");
            if (itemsNodeList == null||itemsNodeList.Count<1)
            {
                return;
            }
            var itemsNode = itemsNodeList[0];

            var updates = updateEncryptItemModel.UpdateItems;
            if (updates != null && updates.Count > 0)
            {
                foreach (var item in updates)
                {
                    var itemNode = FindItemNodeInChildNode(itemsNode, item);
                    // Only the value and terminalType attributes already on the node are
                    // rewritten. A missing terminalType is not added, name and encryptType are
                    // left as they are, and an item with no matching node is skipped.
                    if (itemNode != null && itemNode.Attributes != null)
                    {
                        foreach (XmlAttribute attr in itemNode.Attributes) {
                            if (string.Equals(attr.Name, "value", StringComparison.InvariantCultureIgnoreCase))
                            {
                                attr.Value = item.Value;
                            }
                            else if (string.Equals(attr.Name, "terminalType", StringComparison.InvariantCultureIgnoreCase))
                            {
                                attr.Value = item.TerminalType;
                            }
                        }
                    }
                }
            }

            var dels = updateEncryptItemModel.DelItems;
            if (dels != null && dels.Count > 0)
            {
                // Nodes are gathered first and removed afterwards. The Contains check stops two
                // deleted names that match the same node, such as Foo and FOO, from removing it
                // twice, which RemoveChild would reject.
                var needRemoveNodes = new List<XmlNode>();
                foreach (var item in dels)
                {
                    var itemNode = FindItemNodeInChildNode(itemsNode, item);
                    if (itemNode != null && !needRemoveNodes.Contains(itemNode))
                    {
                        needRemoveNodes.Add(itemNode);
                    }
                }
                foreach (var rn in needRemoveNodes)
                {
                    itemsNode.RemoveChild(rn);
                }
            }

            var adds = updateEncryptItemModel.AddItems;
            if (adds != null && adds.Count > 0)
            {
                foreach (var item in adds)
                {
                    // New nodes are appended after the existing children with name, value and,
                    // when set, terminalType. encryptType is not written.
                    var newNode = appParameterFileWriter.CreateElementNode("add");
                    var nameAttr = appParameterFileWriter.CreateAttribute("name");
                    nameAttr.Value = item.Name;
                    newNode.Attributes.Append(nameAttr);
                    var valueAttr = appParameterFileWriter.CreateAttribute("value");
                    valueAttr.Value = item.Value;
                    newNode.Attributes.Append(valueAttr);
                    if (!string.IsNullOrEmpty(item.TerminalType))
                    {
                        var terminalTypeAttr = appParameterFileWriter.CreateAttribute("terminalType");
                        terminalTypeAttr.Value = item.TerminalType;
                        newNode.Attributes.Append(terminalTypeAttr);
                    }
                    itemsNode.AppendChild(newNode);
                }
            }
        }

        /// <summary>
        /// A child matches when its name attribute equals item.Name, ignoring case. The first
        /// matching child is returned, the one the reader joins. Null means none matched.
        /// </summary>
        private XmlNode FindItemNodeInChildNode(XmlNode itemsNode, EncryptItemElementInfo item)
        {
            var childNodes = itemsNode.ChildNodes;
            foreach (XmlNode childNode in childNodes)
            {
                var attrs = childNode.Attributes;
                // Text and comment children have null Attributes, so they are passed over.
                if (attrs != null)
                {
                    foreach (XmlAttribute attr in attrs)
                    {
                        if (string.Equals(attr.Name, "name", StringComparison.InvariantCultureIgnoreCase) && string.Equals(attr.Value, item.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return childNode;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts the new items against the old ones by name, ignoring case. A new item whose name
        /// occurs among the old goes to updates, one that does not goes to adds, and an old item
        /// missing from the new list goes to deletes. For example, new A and b against old B and C
        /// gives add A, update b and delete C, and the update carries the new item's value.
        /// </summary>
        private UpdateEncryptItemModel GetUpdateEncryptItemModel(List<EncryptItemElementInfo> items, List<EncryptItemElementInfo> oldItems)
        {
            var result = new UpdateEncryptItemModel();

            var addItems = new List<EncryptItemElementInfo>();
            var delItems = new List<EncryptItemElementInfo>();
            var updateItems = new List<EncryptItemElementInfo>();
            // Duplicate names in items are not merged, so two new items named X both land in adds
            // and two nodes are appended.
            foreach (var item in items)
            {
                var exists = false;
                foreach (var old in oldItems)
                {
                    if (string.Equals(old.Name, item.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    addItems.Add(item);
                }
                else
                {
                    updateItems.Add(item);
                }
            }

            foreach (var old in oldItems)
            {
                var exists = false;
                foreach (var item in items)
                {
                    if (string.Equals(old.Name, item.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    delItems.Add(old);
                }
            }
            result.AddItems = addItems;
            result.DelItems = delItems;
            result.UpdateItems = updateItems;
            return result;
        }

        /// <summary>
        /// Always returns iCount lists, all empty when items is null. Each item is cloned once per
        /// piece, and list n keeps the input order. ConstEncryptParameter.Offset is shared with the
        /// StringOffsetMeger used when reading, or joined values come out wrong.
        /// </summary>
        private List<List<EncryptItemElementInfo>> Split(List<EncryptItemElementInfo> items, int iCount = 2)
        {
            var results = new List<List<EncryptItemElementInfo>>();
            for (var n = 0; n < iCount; n++)
            {
                results.Add(new List<EncryptItemElementInfo>());
            }

            if (items == null)
            {
                return results;
            }
            var spliter = new StringOffsetSpliter()
            {
                Offset = ConstEncryptParameter.Offset,
                SplitMinLength = 10
            };
            foreach (var item in items)
            {
                var v = item.Value;
                // arrs is indexed from 0 to iCount - 1 below, so the splitter must return at least
                // iCount pieces.
                var arrs = spliter.Split(v, iCount);
                for (var n = 0; n < iCount; n++)
                {
                    // Each piece gets its own copy because the E and F lists must hold different
                    // Value strings for the same item.
                    var newItem = item.Clone();
                    newItem.Value = arrs[n];
                    var newItems = results[n];
                    newItems.Add(newItem);
                }
            }

            return results;
        }
    }
}
