using System;

namespace Kingdee.BOS.EncryptConfiguration.Tools.Model
{
    /// <summary>
    /// 用于展示的model 包含加密key和各种加密项等
    /// </summary>
    [Serializable]
    public class MainFormModel
    {
        /// <summary>
        /// 旧的密钥
        /// </summary>
        public string OldKey { get; set; }

        /// <summary>
        /// 新的密钥
        /// </summary>
        public string NewKey { get; set; }

        /// <summary>
        /// 数据格
        /// </summary>
        public DataGridModel DataGridSource { get; set; }

        /// <summary>
        /// 待加解密文件1
        /// </summary>
        public string ConfigFile { get; set; }
        /// <summary>
        /// 待加解密文件2
        /// </summary>
        public string ConfigFile2 { get; set; }
    }
}
