using System;
using System.IO;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kingdee.BOS.EncryptConfiguration.Tools.Tests
{
    /// <summary>
    /// Writes and reads the files that the tool's code looks up in App_Data beside its assembly.
    /// </summary>
    internal static class AppDataFiles
    {
        public static string Write(string name, string xml)
        {
            string file = PathUtils.LoadLocalAppConfigFile(name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, xml);
            return file;
        }

        public static string WriteCommon(string key, string value)
        {
            return Write("Common.config", string.Format("<configuration><appSettings><add key=\"{0}\" value=\"{1}\" /></appSettings></configuration>", key, value));
        }

        public static string WriteSetting(string secretKey, string items)
        {
            return Write(EncryptParameterSettingFileReader.FILE_NAME, string.Format("<configuration><encryptSetting><parameters><add name=\"secretkey\" value=\"{0}\" /></parameters><items>{1}</items></encryptSetting></configuration>", secretKey, items));
        }

        /// <summary>
        /// A path in the temp folder for a file that does not exist yet.
        /// </summary>
        public static string NewTempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        }

        public static string Value(string file, string xpath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(file);
            return document.SelectSingleNode(xpath)?.Value;
        }
    }
}
