namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    partial class SecretForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtKey2 = new System.Windows.Forms.TextBox();
            this.lblKey2 = new System.Windows.Forms.Label();
            this.txtKey1 = new System.Windows.Forms.TextBox();
            this.lblKey1 = new System.Windows.Forms.Label();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtKey2
            // 
            this.txtKey2.Location = new System.Drawing.Point(90, 52);
            this.txtKey2.Name = "txtKey2";
            this.txtKey2.ReadOnly = true;
            this.txtKey2.Size = new System.Drawing.Size(418, 21);
            this.txtKey2.TabIndex = 7;
            // 
            // lblKey2
            // 
            this.lblKey2.AutoSize = true;
            this.lblKey2.Location = new System.Drawing.Point(25, 61);
            this.lblKey2.Name = "lblKey2";
            this.lblKey2.Size = new System.Drawing.Size(53, 12);
            this.lblKey2.TabIndex = 4;
            this.lblKey2.Text = "秘钥段2:";
            // 
            // txtKey1
            // 
            this.txtKey1.Location = new System.Drawing.Point(90, 25);
            this.txtKey1.Name = "txtKey1";
            this.txtKey1.ReadOnly = true;
            this.txtKey1.Size = new System.Drawing.Size(418, 21);
            this.txtKey1.TabIndex = 8;
            // 
            // lblKey1
            // 
            this.lblKey1.AutoSize = true;
            this.lblKey1.Location = new System.Drawing.Point(25, 34);
            this.lblKey1.Name = "lblKey1";
            this.lblKey1.Size = new System.Drawing.Size(53, 12);
            this.lblKey1.TabIndex = 5;
            this.lblKey1.Text = "秘钥段1:";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(432, 83);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 9;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // SecretForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 115);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.txtKey2);
            this.Controls.Add(this.lblKey2);
            this.Controls.Add(this.txtKey1);
            this.Controls.Add(this.lblKey1);
            this.Name = "SecretForm";
            this.Text = "秘钥";
            this.Load += new System.EventHandler(this.SecretForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtKey2;
        private System.Windows.Forms.Label lblKey2;
        private System.Windows.Forms.TextBox txtKey1;
        private System.Windows.Forms.Label lblKey1;
        private System.Windows.Forms.Button btnConfirm;
    }
}
