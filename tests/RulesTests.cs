/*
 * Pins the rules beneath the main form, one class at a time: how item values are split across and
 * joined from the parameter file pair, how the convertor encrypts rows with a name prefix and
 * decrypts them, where EncryptKeyHelper puts and finds the two parts of a key, how the setting
 * file writer matches items, and how repeated names are reported. Most tests write temp files and
 * read them back through the readers or XPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Kingdee.BOS.Configuation.EncryptConfiguration;
using Kingdee.BOS.EncryptConfiguration.Tools.Model;
using Xunit;

namespace Kingdee.BOS.EncryptConfiguration.Tools.Tests
{
    public class TwoFileTests
    {
        /// <summary>
        /// Minimal pair file: an empty parameters list and an empty eitems list, to which the
        /// writer adds its entries.
        /// </summary>
        private const string Template = "<configuration><appParameterSetting><parameters /><eitems /></appParameterSetting></configuration>";

        [Fact]
        public void ValuesSplitAcrossTwoFilesJoinBackAndAnItemMissingFromTheSecondIsDropped()
        {
            string file1 = AppDataFiles.NewTempFile();
            string file2 = AppDataFiles.NewTempFile();
            File.WriteAllText(file1, Template);
            File.WriteAllText(file2, Template);
            EncryptParameterFileWriter writer = new EncryptParameterFileWriter(file1, file2);
            writer.Load();
            // A's 25 characters and B's 15 show the split at two lengths; B has no terminal type.
            writer.ResetItems(new List<EncryptItemElementInfo>
            {
                new EncryptItemElementInfo { Name = "A", Value = "0123456789abcdefghijklmno", TerminalType = "web" },
                new EncryptItemElementInfo { Name = "B", Value = "0123456789abcde" }
            });
            writer.Save();
            // B's 15 characters are stored as cde3456789 in the first file and ab012 in the
            // second; the test pins these exact pieces.
            Assert.Equal(new[] { "cde3456789", "ab012" }, new[] { file1, file2 }.Select(f => AppDataFiles.Value(f, "//eitems/add[@name='B']/@value")));

            EncryptParameterFileReader reader = new EncryptParameterFileReader(file1, file2);
            reader.Load();
            // Reading the pair rebuilds both values exactly; B's missing terminal type comes back
            // null or empty.
            Assert.Equal(new[] { "A=0123456789abcdefghijklmno=web", "B=0123456789abcde=" }, reader.GetEncryptItems().Select(i => i.Name + "=" + i.Value + "=" + i.TerminalType));

            // A deleted item loses its merge note too, or a merge adds it back.
            writer.ResetItems(new List<EncryptItemElementInfo> { new EncryptItemElementInfo { Name = "B", Value = "0123456789abcde" } });
            writer.Save();
            Assert.All(new[] { file1, file2 }, f => Assert.DoesNotContain("name='A'", File.ReadAllText(f)));

            XmlDocument document = new XmlDocument();
            document.Load(file2);
            XmlNode itemB = document.SelectSingleNode("//eitems/add[@name='B']");
            itemB.ParentNode.RemoveChild(itemB);
            document.Save(file2);
            reader.Load();
            // An item with no entry in the second file is not returned at all, rather than as half
            // a value.
            Assert.Empty(reader.GetEncryptItems());
        }

        [Fact]
        public void LoadCreatesMissingFilesFromTheEmbeddedTemplate()
        {
            string file1 = AppDataFiles.NewTempFile();
            string file2 = AppDataFiles.NewTempFile();
            EncryptParameterFileWriter writer = new EncryptParameterFileWriter(file1, file2);
            // Load on paths with no files still gives a writer that can save.
            writer.Load();
            writer.SetKey("half");
            writer.ResetItems(new List<EncryptItemElementInfo> { new EncryptItemElementInfo { Name = "A", Value = "0123456789abcdefghijklmno" } });
            writer.Save();
            // The key half goes under jmmy in the first file, while the items go to the second
            // file's eitems.
            Assert.Equal("half", AppDataFiles.Value(file1, "/configuration/appParameterSetting/parameters/add[@name='jmmy']/@value"));
            Assert.NotNull(AppDataFiles.Value(file2, "/configuration/appParameterSetting/eitems/add[@name='A']/@value"));
        }
    }

    public class EncryptItemElementConvertorTests
    {
        [Fact]
        public void GridRowsEncryptIntoElementsAndDecryptBackWithoutTheNamePrefix()
        {
            EncryptItemElementConvertor convertor = new EncryptItemElementConvertor();
            ConfigEncryptor encryptor = new ConfigEncryptor(Encoding.UTF8.GetBytes("key"));
            List<EncryptItemElementInfo> elements = convertor.Convert(new List<GridDataItem> { new GridDataItem { Name = "db", Value = "pw", TerminalType = "web" } }, encryptor);
            Assert.Equal("DB", elements[0].Name);
            // The encrypted text is the upper-cased name, then '||', then the value, in Base64.
            Assert.Equal("DB||pw", Encoding.UTF8.GetString(encryptor.Decrypt(Convert.FromBase64String(elements[0].Value))));

            // Converting back strips that prefix and keeps the terminal type.
            GridDataItem row = convertor.Convert(elements, encryptor)[0];
            Assert.Equal(new[] { "DB", "pw", "web" }, new[] { row.Name, row.Value, row.TerminalType });
            // A null encryptor leaves the stored value as it is, which LoadModel relies on when no
            // key is found.
            Assert.Equal(elements[0].Value, convertor.Convert(elements, null)[0].Value);

            // Only the name and the first "||" are dropped, also for an empty value.
            List<GridDataItem> rows = new List<GridDataItem> { new GridDataItem { Name = "E", Value = "" }, new GridDataItem { Name = "P", Value = "a||b" } };
            // P is stored as P||a||b and decrypts back to a||b; E is stored as E|| and decrypts
            // back to empty.
            Assert.Equal(new[] { "", "a||b" }, convertor.Convert(convertor.Convert(rows, encryptor), encryptor).Select(r => r.Value));
        }
    }

    public class EncryptKeyHelperTests
    {
        [Fact]
        public void SetkeyPutsTheFirstHalfInCommonConfigAndLoadkeyJoinsItWithTheParameterFiles()
        {
            string common = AppDataFiles.WriteCommon("EncryptConfigSecKey", "");
            string file1 = AppDataFiles.NewTempFile();
            string file2 = AppDataFiles.NewTempFile();
            EncryptKeyHelper.Setkey(file1, file2, "key-1");
            // Two-file mode uses AppParameterjmmy in Common.config, not EncryptConfigSecKey.
            Assert.Equal(SerceKeyModel.GetModel("key-1").Key1Part, AppDataFiles.Value(common, "/configuration/appSettings/add[@key='AppParameterjmmy']/@value"));
            Assert.Equal("key-1", EncryptKeyHelper.Loadkey(file1, file2, null));
        }

        [Fact]
        public void LoadkeyOfOneFileJoinsCommonConfigHalfAndSecretkey()
        {
            SerceKeyModel model = SerceKeyModel.GetModel("key-2");
            AppDataFiles.WriteCommon("EncryptConfigSecKey", model.Key1Part);
            string file = AppDataFiles.WriteSetting(model.Key2Part, "");
            // Single-file mode joins EncryptConfigSecKey's part with the secretkey value.
            Assert.Equal("key-2", EncryptKeyHelper.Loadkey(file, null));
        }

        [Fact]
        public void LoadkeyWithAHalfMissingFallsBackToTheSecretKeySettingOrEmpty()
        {
            AppDataFiles.WriteCommon("EncryptConfigSecKey", SerceKeyModel.GetModel("key-3").Key1Part);
            string file = AppDataFiles.WriteSetting("", "");
            // An empty secretkey gives an empty key even though Common.config holds part 1.
            Assert.Equal(string.Empty, EncryptKeyHelper.Loadkey(file, null));

            SerceKeyModel appKey = SerceKeyModel.GetModel("app-key");
            // The SecretKey setting holds both parts joined, part 1 first.
            Assert.Equal("app-key", LoadkeyWithSecretKeySetting(file, appKey.Key1Part + appKey.Key2Part));
        }

        /// <summary>
        /// The app settings are read once per domain, so the setting is given to a new domain.
        /// </summary>
        private static string LoadkeyWithSecretKeySetting(string file, string secretKey)
        {
            string config = AppDataFiles.NewTempFile();
            File.WriteAllText(config, string.Format("<configuration><appSettings><add key=\"SecretKey\" value=\"{0}\" /></appSettings></configuration>", secretKey));
            // The new domain loads the same assemblies but reads its app settings from the temp
            // config.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("SecretKey", null, setup);
            try
            {
                // The callback runs in the other domain, so the file path goes in and the key
                // comes out through domain data.
                domain.SetData("file", file);
                domain.DoCallBack(LoadkeyInDomain);
                return (string)domain.GetData("key");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Takes its input through domain data rather than captured variables, since DoCallBack
        /// runs it in another domain.
        /// </summary>
        private static void LoadkeyInDomain()
        {
            AppDomain.CurrentDomain.SetData("key", EncryptKeyHelper.Loadkey((string)AppDomain.CurrentDomain.GetData("file"), null));
        }
    }

    public class EncryptParameterSettingFileWriterTests
    {
        [Fact]
        public void ResetItemsAddsUpdatesAndDeletesByNameIgnoringCaseAndSaveWritesTheKey()
        {
            string file = AppDataFiles.NewTempFile();
            // A and B exist; the rows below update A through lower-case a, drop B and add C.
            File.WriteAllText(file, "<configuration><encryptSetting><parameters><add name=\"secretkey\" value=\"\" /></parameters><items><add name=\"A\" value=\"1\" /><add name=\"B\" value=\"2\" /></items></encryptSetting></configuration>");
            EncryptParameterSettingFileWriter writer = new EncryptParameterSettingFileWriter(file, file);
            writer.Load();
            writer.SetKey("half");
            writer.ResetItems(new List<EncryptItemElementInfo>
            {
                new EncryptItemElementInfo { Name = "a", Value = "1x" },
                new EncryptItemElementInfo { Name = "C", Value = "3" }
            });
            writer.Save();

            EncryptParameterSettingFileReader reader = new EncryptParameterSettingFileReader(file);
            reader.Load();
            // SetKey's value is written to secretkey and read back by GetKey.
            Assert.Equal("half", reader.GetKey());
            // A keeps its stored upper-case name; only its value changes.
            Assert.Equal(new[] { "A=1x", "C=3" }, reader.GetEncryptItems().Select(i => i.Name + "=" + i.Value));
        }
    }

    public class GridDataItemUtilsTests
    {
        [Fact]
        public void IsRepeatedNamesTheRepeatedName()
        {
            List<GridDataItem> rows = new List<GridDataItem> { new GridDataItem { Name = "A" }, new GridDataItem { Name = "B" }, new GridDataItem { Name = "B" } };
            // Reports true with the repeated name.
            Assert.Equal(Tuple.Create(true, "B"), GridDataItemUtils.IsRepeated(rows));
            rows.RemoveAt(2);
            // No repeat gives false with an empty name, not null.
            Assert.Equal(Tuple.Create(false, string.Empty), GridDataItemUtils.IsRepeated(rows));
        }
    }
}
