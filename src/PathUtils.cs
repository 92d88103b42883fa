/*
 * Builds the path of a file inside the App_Data folder that sits beside the folder holding the
 * calling assembly. Example: for an assembly loaded from site\bin, configFile x.config gives
 * site\App_Data\x.config. The method does not check whether the file exists.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 路径工具
    /// </summary>
    public class PathUtils
    {
        /// <summary>
        /// 加载应用程序对应的配置加密文件 - 某些文件需要加载文件应用程序App_Data目录下
        /// </summary>
        /// <param name="configFile"></param>
        public static string LoadLocalAppConfigFile(string configFile)
        {
            // GetCallingAssembly is the assembly whose code called this method, which decides the
            // base folder.
            Assembly currentAssembly = Assembly.GetCallingAssembly();
            var uri = new Uri(currentAssembly.CodeBase);
            string executableFolder = Path.GetDirectoryName(uri.LocalPath);

            string parentForPath = Directory.GetParent(executableFolder).FullName;
            string DataDirPath = Path.Combine(parentForPath, "App_Data");
            string fileConfigPath = Path.Combine(DataDirPath, configFile);
            return fileConfigPath;
        }
    }
}
