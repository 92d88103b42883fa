using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    partial class ConfigFilesSelectForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtFile1 = new System.Windows.Forms.TextBox();
            this.lblFile1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnFile1Brows = new System.Windows.Forms.Button();
            this.txtFile2 = new System.Windows.Forms.TextBox();
            this.lblFile2 = new System.Windows.Forms.Label();
            this.btnFile2Brows = new System.Windows.Forms.Button();
            this.btnConfim = new System.Windows.Forms.Button();
            this.btnCancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtFile1
            // 
            this.txtFile1.Enabled = false;
            this.txtFile1.Location = new System.Drawing.Point(124, 41);
            this.txtFile1.Name = "txtFile1";
            this.txtFile1.Size = new System.Drawing.Size(470, 21);
            this.txtFile1.TabIndex = 0;
            this.txtFile1.Text = "示例：EAppParameter.config";
            // 
            // lblFile1
            // 
            this.lblFile1.AutoSize = true;
            this.lblFile1.Location = new System.Drawing.Point(41, 41);
            this.lblFile1.Name = "lblFile1";
            this.lblFile1.Size = new System.Drawing.Size(59, 12);
            this.lblFile1.TabIndex = 1;
            this.lblFile1.Text = "配置文件1";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "*.config|*.config";
            // 
            // btnFile1Brows
            // 
            this.btnFile1Brows.Location = new System.Drawing.Point(613, 39);
            this.btnFile1Brows.Name = "btnFile1Brows";
            this.btnFile1Brows.Size = new System.Drawing.Size(75, 23);
            this.btnFile1Brows.TabIndex = 2;
            this.btnFile1Brows.Text = "浏览";
            this.btnFile1Brows.UseVisualStyleBackColor = true;
            this.btnFile1Brows.Click += new System.EventHandler(this.btnFile1Brows_Click);
            // 
            // txtFile2
            // 
            this.txtFile2.Enabled = false;
            this.txtFile2.Location = new System.Drawing.Point(124, 84);
            this.txtFile2.Name = "txtFile2";
            this.txtFile2.Size = new System.Drawing.Size(470, 21);
            this.txtFile2.TabIndex = 0;
            this.txtFile2.Text = "示例：FAppParameter.config";
            // 
            // lblFile2
            // 
            this.lblFile2.AutoSize = true;
            this.lblFile2.Location = new System.Drawing.Point(41, 84);
            this.lblFile2.Name = "lblFile2";
            this.lblFile2.Size = new System.Drawing.Size(59, 12);
            this.lblFile2.TabIndex = 1;
            this.lblFile2.Text = "配置文件2";
            // 
            // btnFile2Brows
            // 
            this.btnFile2Brows.Location = new System.Drawing.Point(613, 82);
            this.btnFile2Brows.Name = "btnFile2Brows";
            this.btnFile2Brows.Size = new System.Drawing.Size(75, 23);
            this.btnFile2Brows.TabIndex = 2;
            this.btnFile2Brows.Text = "浏览";
            this.btnFile2Brows.UseVisualStyleBackColor = true;
            this.btnFile2Brows.Click += new System.EventHandler(this.btnFile2Brows_Click);
            // 
            // btnConfim
            // 
            this.btnConfim.Location = new System.Drawing.Point(247, 129);
            this.btnConfim.Name = "btnConfim";
            this.btnConfim.Size = new System.Drawing.Size(75, 23);
            this.btnConfim.TabIndex = 3;
            this.btnConfim.Text = "确认";
            this.btnConfim.UseVisualStyleBackColor = true;
            this.btnConfim.Click += new System.EventHandler(this.btnConfim_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.Location = new System.Drawing.Point(393, 129);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 3;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // ConfigFilesSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 176);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnConfim);
            this.Controls.Add(this.btnFile2Brows);
            this.Controls.Add(this.btnFile1Brows);
            this.Controls.Add(this.lblFile2);
            this.Controls.Add(this.lblFile1);
            this.Controls.Add(this.txtFile2);
            this.Controls.Add(this.txtFile1);
            this.Name = "ConfigFilesSelectForm";
            this.Text = "配置文件选择";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConfigFilesSelectForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox txtFile1;
        private System.Windows.Forms.Label lblFile1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnFile1Brows;
        private System.Windows.Forms.TextBox txtFile2;
        private System.Windows.Forms.Label lblFile2;
        private System.Windows.Forms.Button btnFile2Brows;
        private System.Windows.Forms.Button btnConfim;
        private System.Windows.Forms.Button btnCancle;
    }
}
