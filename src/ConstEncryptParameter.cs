using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 加密参数常量
    /// </summary>
    public class ConstEncryptParameter
    {
        /// <summary>
        /// 加密默认文件名
        /// </summary>
        public static readonly string FILE_NAME = "EAppParameter.config";

        /// <summary>
        /// 加密默认文件名2
        /// </summary>
        public static readonly string FILE_NAME2 = "FAppParameter.config";

        /// <summary>
        /// 偏移量
        /// </summary>
        public const int Offset = 3;
    }
}
