/*
 * Lets the user pick two .config files into read-only text boxes and reports the pair through
 * ClosedCallBack when the form closes. Confirm checks that both paths are filled in and exist,
 * sets DialogResult to OK and closes. FormClosed then rebuilds the selection with
 * GetSelectFileInfo and passes it, or null, to the callback. ClosedCallBack must be assigned
 * before the form closes for anything to be reported.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    public partial class ConfigFilesSelectForm : Form
    {
        /// <summary>
        /// FormClosed calls this once, with a ConfigFileInfo or with null. If it is left unset,
        /// closing the form reports nothing.
        /// </summary>
        public Action<object> ClosedCallBack;
        public ConfigFilesSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取到选择的文件信息
        /// </summary>
        /// <returns></returns>
        public ConfigFileInfo GetSelectFileInfo()
        {
             string file1 = this.txtFile1.Text;
            string file2 = this.txtFile2.Text;
            // Each box starts with the designer's example text, so that text is mapped to an empty
            // string, meaning no file was picked yet.
            if(file1== "示例：EAppParameter.config")
            {
                file1 = string.Empty;
            }
            if (file2 == "示例：FAppParameter.config")
            {
                file2 = string.Empty;
            }
            return new ConfigFileInfo() { File1=file1,File2=file2};
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Validation blocks closing; only a close from here reports the selection from FormClosed.
        /// </summary>
        private void btnConfim_Click(object sender, EventArgs e)
        {
            ConfigFileInfo fileInfo = GetSelectFileInfo();
            if (string.IsNullOrEmpty(fileInfo.File1))
            {
                MessageShowUtils.ShowFailMessage(this, "文件1不能为空!");
                return;
            }
            if (string.IsNullOrEmpty(fileInfo.File2))
            {
                MessageShowUtils.ShowFailMessage(this, "文件2不能为空!");
                return;
            }
            // Existence is tested only after both paths are non-empty, so a file that was never
            // picked gets the empty-path message instead.
            if (!File.Exists(fileInfo.File1))
            {
                MessageShowUtils.ShowFailMessage(this, "文件1不存在!{0}", fileInfo.File1);
                return;
            }
            if (!File.Exists(fileInfo.File2))
            {
                MessageShowUtils.ShowFailMessage(this, "文件2不存在!{0}", fileInfo.File2);
                return;
            }
            // Setting OK before Close is what lets FormClosed pass the selection to the callback
            // instead of null.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnFile1Brows_Click(object sender, EventArgs e)
        {
            // Both Browse buttons share one dialog instance. Cancelling it leaves the text box
            // unchanged.
            DialogResult result= this.openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                string fileName = this.openFileDialog1.FileName;
                this.txtFile1.Text = fileName;
            }
        }

        private void btnFile2Brows_Click(object sender, EventArgs e)
        {
            DialogResult result = this.openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                string fileName = this.openFileDialog1.FileName;
                this.txtFile2.Text = fileName;
            }
        }

        /// <summary>
        /// Runs on every close path; the callback gets null unless the close came from a confirmed,
        /// checked selection, so Cancel and the window close box report null.
        /// </summary>
        private void ConfigFilesSelectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ConfigFileInfo fileInfo = GetSelectFileInfo();
            // Only emptiness is checked again here. File existence was checked in btnConfim_Click,
            // which is where this form sets OK.
            if (this.DialogResult != DialogResult.OK || string.IsNullOrEmpty(fileInfo.File1)||string.IsNullOrEmpty(fileInfo.File2))
            {
                fileInfo = null;
            }
            //回调
            if (ClosedCallBack != null)
            {
                ClosedCallBack(fileInfo);
            }
        }
    }


    public class ConfigFileInfo
    {
        /// <summary>
        /// 加密文件1
        /// </summary>
        public string File1 { get; set; }
        /// <summary>
        /// 加密文件2
        /// </summary>
        public string File2 { get; set; }
    }
}
