/*
 * Shows the encrypted items of a configuration decrypted in an editable grid and writes them back
 * re-encrypted. LoadModel picks the mode, App_Data's setting file when no files are given or else
 * the given pair of parameter files, and records that choice and the loaded key in Model.
 * SaveModel reads the grid back, refuses repeated names, encrypts with the new key or else the
 * loaded one, and writes to the files the last load recorded. Event handlers run their work
 * through RunStep, so failures become messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.BOS.Configuation.EncryptConfiguration;
using Kingdee.BOS.EncryptConfiguration.Tools.Model;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 主界面：显示解密后的加密项，可编辑、更换秘钥、选择配置文件并加密保存
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// 界面数据
        /// </summary>
        internal MainFormModel Model { get; } = new MainFormModel();

        public MainForm()
        {
            // Builds the controls that LoadModel and SaveModel use, so both work on a form that is
            // built but not yet shown.
            InitializeComponent();
        }

        /// <summary>
        /// Without files, App_Data's EncryptParameterSetting.config is read; with both, the pair
        /// of parameter files. An empty key shows the values as stored. The model takes the files
        /// only when loading them succeeds.
        /// </summary>
        internal void LoadModel(string configFile, string configFile2)
        {
            string key;
            List<EncryptItemElementInfo> items;
            if (string.IsNullOrEmpty(configFile))
            {
                string file = PathUtils.LoadLocalAppConfigFile(EncryptParameterSettingFileReader.FILE_NAME);
                // Can be empty, as when one part of the key is missing and no SecretKey setting
                // gives it.
                key = EncryptKeyHelper.Loadkey(file, null);
                EncryptParameterSettingFileReader reader = new EncryptParameterSettingFileReader(file);
                reader.Load();
                items = reader.GetEncryptItems();
            }
            else
            {
                key = EncryptKeyHelper.Loadkey(configFile, configFile2, null);
                EncryptParameterFileReader reader = new EncryptParameterFileReader(configFile, configFile2);
                reader.Load();
                items = reader.GetEncryptItems();
            }
            // Without a key the convertor passes values through as stored, so the grid shows
            // cipher text instead of failing.
            IConfigEncryptor encryptor = string.IsNullOrEmpty(key) ? null : ConfigEncryptorUtills.CreateConfigEncryptor(key);
            Model.DataGridSource = new EncryptItemElementConvertor().Convert(items, encryptor);
            // Null in single-file mode, which tells SaveModel to write App_Data's setting file.
            Model.ConfigFile = configFile;
            Model.ConfigFile2 = configFile2;
            Model.OldKey = key;
            // A new key typed for earlier files must not be saved against these.
            Model.NewKey = string.Empty;
            txtOldKey.Text = key;
            txtNewKey.Text = string.Empty;
            // Rows of the previous load must go, or SaveModel would write them into these files.
            dgvItems.Rows.Clear();
            foreach (GridDataItem item in Model.DataGridSource)
            {
                dgvItems.Rows.Add(item.Name, item.Value, item.TerminalType);
            }
        }

        /// <summary>
        /// Writes the grid's rows encrypted with the new key, or with the old one when none is
        /// given, and returns the new key (empty when none). A repeated name or no key at all
        /// throws before anything is written.
        /// </summary>
        internal string SaveModel()
        {
            // Commits a cell still being edited, whose text would otherwise be missing from its
            // Value.
            dgvItems.EndEdit();
            Model.NewKey = txtNewKey.Text;
            Model.DataGridSource = new DataGridModel();
            foreach (DataGridViewRow row in dgvItems.Rows)
            {
                if (!row.IsNewRow)
                {
                    Model.DataGridSource.Add(new GridDataItem
                    {
                        Name = row.Cells["Name"].Value as string,
                        Value = row.Cells["Value"].Value as string,
                        TerminalType = row.Cells["TerminalType"].Value as string
                    });
                }
            }
            // Checked before any file is touched, so a refused save leaves the files as they were.
            Tuple<bool, string> repeated = GridDataItemUtils.IsRepeated(Model.DataGridSource);
            if (repeated.Item1)
            {
                throw new InvalidOperationException(string.Format("名称重复:{0}", repeated.Item2));
            }
            string newKey = Model.NewKey;
            // With OldKey k1, an empty new key saves with k1; a new key k2 saves with k2.
            string key = string.IsNullOrEmpty(newKey) ? Model.OldKey : newKey;
            if (string.IsNullOrEmpty(key))
            {
                throw new InvalidOperationException("秘钥不能为空!");
            }
            ConfigEncryptor encryptor = (ConfigEncryptor)ConfigEncryptorUtills.CreateConfigEncryptor(key);
            List<EncryptItemElementInfo> items = new EncryptItemElementConvertor().Convert(Model.DataGridSource, encryptor);
            if (string.IsNullOrEmpty(Model.ConfigFile))
            {
                string file = PathUtils.LoadLocalAppConfigFile(EncryptParameterSettingFileWriter.FILE_NAME);
                EncryptParameterSettingFileWriter writer = new EncryptParameterSettingFileWriter(file, file);
                writer.Load();
                // Only segment 2 of a new key goes into secretkey; segment 1 is left to the admin.
                if (!string.IsNullOrEmpty(newKey))
                {
                    writer.SetKey(SerceKeyModel.GetModel(newKey).Key2Part);
                }
                writer.ResetItems(items);
                writer.Save();
            }
            else
            {
                // Runs before the writer loads the pair, so the writer's Save starts from the
                // files as Setkey left them.
                if (!string.IsNullOrEmpty(newKey))
                {
                    EncryptKeyHelper.Setkey(Model.ConfigFile, Model.ConfigFile2, newKey);
                }
                EncryptParameterFileWriter writer = new EncryptParameterFileWriter(Model.ConfigFile, Model.ConfigFile2);
                writer.Load();
                writer.ResetItems(items);
                writer.Save();
            }
            // The key just used becomes the old key for a later save without a new key.
            Model.OldKey = key;
            Model.NewKey = string.Empty;
            txtOldKey.Text = key;
            txtNewKey.Text = string.Empty;
            // Empty when no new key was given; btnSave_Click then skips the key display.
            return newKey;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            RunStep(() => LoadModel(null, null));
        }

        private void btnSelectFiles_Click(object sender, EventArgs e)
        {
            using (ConfigFilesSelectForm selectForm = new ConfigFilesSelectForm())
            {
                // Runs as the dialog closes; a cancel gives no ConfigFileInfo, so only a confirmed
                // pair is loaded.
                selectForm.ClosedCallBack = result =>
                {
                    ConfigFileInfo fileInfo = result as ConfigFileInfo;
                    if (fileInfo != null)
                    {
                        RunStep(() => LoadModel(fileInfo.File1, fileInfo.File2));
                    }
                };
                selectForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// After a new key the segments are shown; in single-file mode only secretkey is written,
        /// so the admin puts segment 1 into Common.config.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            RunStep(() =>
            {
                string newKey = SaveModel();
                if (string.IsNullOrEmpty(newKey))
                {
                    this.ShowSuccesMessage("保存成功!");
                    return;
                }
                this.ShowSuccesMessage(string.IsNullOrEmpty(Model.ConfigFile) ? "保存成功!请将秘钥段1填入Common.config的EncryptConfigSecKey项(或perSecretkey指定的项)。" : "保存成功!");
                using (SecretForm secretForm = new SecretForm { StrKey = newKey })
                {
                    secretForm.ShowDialog(this);
                }
            });
        }

        /// <summary>
        /// An exception from the step is shown as a fail message; the window stays open.
        /// </summary>
        private void RunStep(Action step)
        {
            try
            {
                step();
            }
            catch (Exception ex)
            {
                this.ShowFailMessage(ex.Message);
            }
        }
    }
}
