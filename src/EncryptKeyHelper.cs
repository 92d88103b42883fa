/*
 * Stores and recovers a key by splitting its encrypted form across two places. Setkey encrypts the
 * value, writes the first half into Common.config appSettings under a per-file key name (default
 * AppParameterjmmy), and writes the second half into the parameter files. Both Loadkey overloads
 * read the two halves back, join them in the same order and decrypt. If either half is missing,
 * they fall back to the SecretKey app setting, or to an empty string when that is missing too.
 */
using System;
using System.Linq;
using Kingdee.BOS.EncryptConfiguration.Tools.XMLFile;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// key帮助类 
    /// </summary>
    public class EncryptKeyHelper
    {
        /// <summary>
        /// 设置key
        /// </summary>
        /// <param name="configFile"></param>
        /// <param name="configFile2"></param>
        /// <param name="keyValue"></param>
        public static void Setkey(string configFile,string configFile2, string keyValue)
        {
            // Example: a ciphertext of 9 characters splits into file1key = first 4 characters and
            // file2key = last 5. Loadkey concatenates them in that order before decrypting.
            string val = ConfigEncryptorUtills.Encrypt(keyValue);
            EncryptParameterFileReader fileReader = new EncryptParameterFileReader(configFile,configFile2);
            fileReader.Load();
            string perKey = fileReader.GetPerKey();
            string file1key = val.Substring(0, val.Length / 2);
            string file2key = val.Substring(val.Length / 2);

            string commonXmlFile = GetCommonXmlFile();
            XMLFileWriter xmlWriter = new XMLFileWriter(commonXmlFile, commonXmlFile);
            xmlWriter.Load();

            //替换默认key
            string xpath = "/configuration/appSettings/add[@key='AppParameterjmmy']";
            // The key name comes from the parameter files. If it is empty, the default name is
            // used, which is the same name Loadkey reads when no name is found.
            if (!string.IsNullOrEmpty(perKey))
            {
                xpath = string.Format("/configuration/appSettings/add[@key='{0}']",perKey);
            }
            else
            {
                perKey = "AppParameterjmmy";
            }
            string commonKey = xmlWriter.GetValue(xpath,"value");
            // Common.config is rewritten only when its stored half differs from the new one.
            if (!string.Equals(commonKey, file1key))
            {
                var xmlNode = xmlWriter.GetXmlNode(xpath);
                // When the add element is missing it is created under appSettings. If appSettings
                // itself is missing, nothing is added, but Save still runs.
                if (xmlNode == null)
                {
                    //创建节点
                    var configNode = xmlWriter.GetXmlNode("/configuration/appSettings");
                    if (configNode != null)
                    {
                        var addNode = xmlWriter.CreateElementNode("add", null);
                        var addKey = xmlWriter.CreateAttribute("key");
                        addKey.Value = perKey;
                        addNode.Attributes.Append(addKey);

                        var addValue = xmlWriter.CreateAttribute("value");
                        addValue.Value = file1key;
                        addNode.Attributes.Append(addValue);

                        configNode.AppendChild(addNode);
                    }

                }
                else
                {
                    xmlWriter.SetXmlNodeAttributeValue(xpath, "value", file1key);
                }

                xmlWriter.Save();
            }

            // The second half is written only after Common.config, through a separate writer over
            // the same two files.
            EncryptParameterFileWriter fileWriter = new EncryptParameterFileWriter(configFile,configFile2);
            fileWriter.Load();
            fileWriter.SetKey(file2key);
            fileWriter.Save();
        }

        /// <summary>
        /// 加载key
        /// </summary>
        /// <param name="configFile"></param>
        /// <param name="configFile2"></param>
        /// <returns></returns>
        public static string Loadkey(string configFile,string configFile2,string strCommonSecretKey)
        {
            EncryptParameterFileReader fileReader = new EncryptParameterFileReader(configFile,configFile2);
            fileReader.Load();
            string commonXmlFile = GetCommonXmlFile();
            XMLFileReader xmlReader = new XMLFileReader(commonXmlFile);
            xmlReader.Load();
            string perKey = fileReader.GetPerKey();
            // A non-empty strCommonSecretKey overrides the key name read from the files.
            if(!string.IsNullOrEmpty(strCommonSecretKey))
            {
                perKey = strCommonSecretKey;
            }
           
          

            // The default-name lookup is replaced whenever a key name is known. If the named entry
            // is missing, commonKey becomes null and the SecretKey fallback applies.
            string commonKey = xmlReader.GetValue("/configuration/appSettings/add[@key='AppParameterjmmy']", "value");
            if (!string.IsNullOrEmpty(perKey))
            {
                commonKey = xmlReader.GetValue(string.Format("/configuration/appSettings/add[@key='{0}']", perKey),"value");
            }

            string key = fileReader.GetKey();
            if(string.IsNullOrEmpty(commonKey)|| string.IsNullOrEmpty(key))
            {
                string secretKey = System.Configuration.ConfigurationManager.AppSettings.Get("SecretKey");
                if (!string.IsNullOrEmpty(secretKey))
                {
                    return ConfigEncryptorUtills.Decrypt(secretKey);
                }
                else
                {
                    return string.Empty;
                }
                
               
            }
            // Both halves are present here, so the joined ciphertext is decrypted.
            return ConfigEncryptorUtills.Decrypt(commonKey + key);


        }


        /// <summary>
        /// 加载key
        /// </summary>
        /// <param name="configFile"></param>
        /// <returns></returns>
        public static string Loadkey(string configFile, string strCommonSecretKey)
        {
            // Same flow as the two-file overload, but the halves come from a single settings file
            // and from CommonFileReader instead of reading Common.config through XPath.
            EncryptParameterSettingFileReader fileReader = new EncryptParameterSettingFileReader(configFile);
            fileReader.Load();
            CommonFileReader commonReader = new CommonFileReader();
            commonReader.Load();
            string perKey = fileReader.GetPerKey();
            if (!string.IsNullOrEmpty(strCommonSecretKey))
            {
                perKey = strCommonSecretKey;
            }
            string commonKey = commonReader.GetKey();
            if (!string.IsNullOrEmpty(perKey))
            {
                commonKey = commonReader.GetKey(perKey);
            }

            string key = fileReader.GetKey();
            if (string.IsNullOrEmpty(commonKey) || string.IsNullOrEmpty(key))
            {
                string secretKey = System.Configuration.ConfigurationManager.AppSettings.Get("SecretKey");
                if (!string.IsNullOrEmpty(secretKey))
                {
                    return ConfigEncryptorUtills.Decrypt(secretKey);
                }
                else
                {
                    return string.Empty;
                }


            }
            return ConfigEncryptorUtills.Decrypt(commonKey + key);


        }


        /// <summary>
        /// Resolves Common.config through PathUtils. Both Setkey and the two-file Loadkey use this
        /// same file.
        /// </summary>
        static string GetCommonXmlFile()
        {
            string commonFileName = "Common.config";
            string commonXmlFile = PathUtils.LoadLocalAppConfigFile(commonFileName);
            return commonXmlFile;
        }
    }
}
