/*
 * Shows the two halves of the ciphertext of StrKey in read-only boxes. StrKey must be set before
 * the form loads, and if it is empty both boxes stay blank.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    public partial class SecretForm : Form
    {
        public string StrKey = "";
        public SecretForm()
        {
            InitializeComponent();
        }
        protected void InitView()
        {
            if (!string.IsNullOrEmpty(StrKey))
            {
                var model = SerceKeyModel.GetModel(StrKey);
                txtKey1.Text = model.Key1Part;
                txtKey2.Text = model.Key2Part;
            }

        }

        private void SecretForm_Load(object sender, EventArgs e)
        {
            InitView();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
