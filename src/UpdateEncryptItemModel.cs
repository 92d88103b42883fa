/*
 * Holds the add, delete and update lists of one diff. The constructor starts all three lists
 * empty, so they are never null before being replaced.
 */
using System.Collections.Generic;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    internal class UpdateEncryptItemModel
    {
        public List<EncryptItemElementInfo> AddItems { get; set; }
        public List<EncryptItemElementInfo> DelItems { get; set; }
        public List<EncryptItemElementInfo> UpdateItems { get; set; }
        public UpdateEncryptItemModel()
        {
            AddItems = new List<EncryptItemElementInfo>();
            DelItems = new List<EncryptItemElementInfo>();
            UpdateItems = new List<EncryptItemElementInfo>();
        }
    }
}
