namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 配置加密项 基础平台配置文档 加密节点的 加密项的内部结构
    /// </summary>
    public class EncryptItemElementInfo
    {
        /// <summary>
        /// 加密项名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 加密项的值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 加密类别：Wasp 或 RC4 
        /// 指定值 SecureShell 之外的任何类型将恢复为使用wasp算法。
        /// </summary>
        public string EncryptType { get; set; }

        /// <summary>
        /// 终端类型
        /// 谨慎选用，默认为空值，则解密时将完全匹配 加密项名称。
        /// </summary>
        public string TerminalType { get; set; }

        /// <summary>
        /// Copies all four properties into a new object; the strings themselves are shared.
        /// </summary>
        public EncryptItemElementInfo Clone()
        {
            return new EncryptItemElementInfo() { EncryptType= this.EncryptType, Name = this.Name,TerminalType =this.TerminalType,Value=this.Value };
        }
    }




}
