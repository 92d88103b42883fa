using System;

namespace Kingdee.BOS.EncryptConfiguration.Tools.Model
{
    /// <summary>
    /// 数据格的一行：加密项
    /// </summary>
    [Serializable]
    public class GridDataItem
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        public string TerminalType { get; set; }
    }
}
