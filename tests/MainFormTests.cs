/*
 * Drives MainForm's load and save steps directly, without showing the form, against files the
 * tests write: the single-file cases seed App_Data's Common.config and setting file, and the
 * two-file case uses fresh temp files. Rows are compared as NAME=value text through Shown, and
 * each save is checked by loading a new form, so a test covers both the write and the read back.
 * Tests share the App_Data files and run one at a time, as the assembly sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Kingdee.BOS.Configuation.EncryptConfiguration;
using Kingdee.BOS.EncryptConfiguration.Tools.Model;
using Xunit;

namespace Kingdee.BOS.EncryptConfiguration.Tools.Tests
{
    /// <summary>
    /// The main window's steps, on files that the tests write; each "NAME=value" is a grid row.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void StartShowsTheDecryptedItemsOfTheSingleFile()
        {
            SeedSingleFile("k1", "DB=pass1", "MAIL=pass2");
            using (MainForm form = Loaded(null, null))
            {
                // k1 is joined back from its Common.config part and the setting file's secretkey.
                Assert.Equal("k1", form.txtOldKey.Text);
                Assert.Equal(new[] { "DB=pass1", "MAIL=pass2" }, Shown(form));
            }
        }

        [Fact]
        public void SaveWritesAddedChangedAndDeletedRowsThatANewLoadShows()
        {
            SeedSingleFile("k1", "A=1", "B=2");
            using (MainForm form = Loaded(null, null))
            {
                form.dgvItems.Rows[0].Cells["Value"].Value = "1x";
                form.dgvItems.Rows.RemoveAt(1);
                form.dgvItems.Rows.Add("C", "3", null);
                // No new key, so SaveModel returns empty and saves with k1.
                Assert.Equal(string.Empty, form.SaveModel());
            }
            using (MainForm form = Loaded(null, null))
            {
                // The edited value, the removed row and the added row all carry into a fresh load.
                Assert.Equal(new[] { "A=1x", "C=3" }, Shown(form));
            }
        }

        [Fact]
        public void ARepeatedNameIsRefusedAndNothingIsWritten()
        {
            string file = SeedSingleFile("k1", "A=1");
            string before = File.ReadAllText(file);
            using (MainForm form = Loaded(null, null))
            {
                form.dgvItems.Rows.Add("A", "2", null);
                Assert.Contains("A", Assert.Throws<InvalidOperationException>(() => form.SaveModel()).Message);
            }
            // An unchanged file shows the name check came before any write.
            Assert.Equal(before, File.ReadAllText(file));
        }

        [Fact]
        public void ANewKeyInSingleFileModeReencryptsTheItemsAndWritesSecretkey()
        {
            string file = SeedSingleFile("k1", "A=1");
            using (MainForm form = Loaded(null, null))
            {
                form.txtNewKey.Text = "k2";
                Assert.Equal("k2", form.SaveModel());
            }
            SerceKeyModel model = SerceKeyModel.GetModel("k2");
            // The save writes only segment 2 into secretkey.
            Assert.Equal(model.Key2Part, AppDataFiles.Value(file, "/configuration/encryptSetting/parameters/add[@name='secretkey']/@value"));

            // The admin puts segment 1 into Common.config, as the success message asks.
            AppDataFiles.WriteCommon("EncryptConfigSecKey", model.Key1Part);
            // Only once segment 1 is in Common.config does the load join the key back to k2 and
            // decrypt the items.
            using (MainForm form = Loaded(null, null))
            {
                Assert.Equal("k2", form.txtOldKey.Text);
                Assert.Equal(new[] { "A=1" }, Shown(form));
            }
        }

        [Fact]
        public void ChosenFilesShowTheirMergedItemsAndANewKeyIsWrittenToBothFilesAndCommonConfig()
        {
            // Starts with an empty first part, which Setkey then fills for the pair's key.
            AppDataFiles.WriteCommon("EncryptConfigSecKey", "");
            string file1 = AppDataFiles.NewTempFile();
            string file2 = AppDataFiles.NewTempFile();
            EncryptKeyHelper.Setkey(file1, file2, "k1");
            EncryptParameterFileWriter writer = new EncryptParameterFileWriter(file1, file2);
            writer.Load();
            writer.ResetItems(Encrypt("k1", "A=1", "B=2"));
            writer.Save();

            // Cancel after browsing chooses nothing; only a confirmed pair is handed on.
            Assert.Null(Selected(file1, file2, false));
            ConfigFileInfo selected = (ConfigFileInfo)Selected(file1, file2, true);
            using (MainForm form = Loaded(selected.File1, selected.File2))
            {
                Assert.Equal(new[] { "A=1", "B=2" }, Shown(form));
                form.txtNewKey.Text = "k2";
                // Writes k2 for the pair and re-encrypts A and B with it.
                form.SaveModel();
            }
            using (MainForm form = Loaded(file1, file2))
            {
                Assert.Equal("k2", form.txtOldKey.Text);
                Assert.Equal(new[] { "A=1", "B=2" }, Shown(form));
            }
        }

        private static MainForm Loaded(string configFile, string configFile2)
        {
            MainForm form = new MainForm();
            form.LoadModel(configFile, configFile2);
            return form;
        }

        private static object Selected(string file1, string file2, bool confirm)
        {
            // Starts as an empty string, not null, so Assert.Null can only pass if the callback
            // ran and reported null.
            object reported = string.Empty;
            using (ConfigFilesSelectForm selectForm = new ConfigFilesSelectForm { ClosedCallBack = r => reported = r })
            {
                // Shown non-modally so its buttons can be clicked from the test; the click is
                // expected to report through ClosedCallBack, which sets reported.
                selectForm.Show();
                selectForm.Controls["txtFile1"].Text = file1;
                selectForm.Controls["txtFile2"].Text = file2;
                ((Button)selectForm.Controls[confirm ? "btnConfim" : "btnCancle"]).PerformClick();
            }
            return reported;
        }

        private static string[] Shown(MainForm form)
        {
            // Skips the placeholder row and joins Name and Value; a null cell becomes empty text.
            return form.dgvItems.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["Name"].Value + "=" + r.Cells["Value"].Value).ToArray();
        }

        private static List<EncryptItemElementInfo> Encrypt(string key, params string[] rows)
        {
            // Name is the text before the first '=', Value the text after it up to any next '=';
            // TerminalType stays null.
            List<GridDataItem> items = rows.Select(r => new GridDataItem { Name = r.Split('=')[0], Value = r.Split('=')[1] }).ToList();
            return new EncryptItemElementConvertor().Convert(items, new ConfigEncryptor(Encoding.UTF8.GetBytes(key)));
        }

        private static string SeedSingleFile(string key, params string[] rows)
        {
            // Part 1 of the key goes into Common.config and part 2 into the setting file's
            // secretkey, where LoadModel looks for them.
            SerceKeyModel model = SerceKeyModel.GetModel(key);
            AppDataFiles.WriteCommon("EncryptConfigSecKey", model.Key1Part);
            string file = AppDataFiles.WriteSetting(model.Key2Part, "");
            // The same file is source and target, and starts with no items.
            EncryptParameterSettingFileWriter writer = new EncryptParameterSettingFileWriter(file, file);
            writer.Load();
            writer.ResetItems(Encrypt(key, rows));
            writer.Save();
            return file;
        }
    }
}
