namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    partial class MainForm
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
            this.lblOldKey = new System.Windows.Forms.Label();
            this.txtOldKey = new System.Windows.Forms.TextBox();
            this.lblNewKey = new System.Windows.Forms.Label();
            this.txtNewKey = new System.Windows.Forms.TextBox();
            this.btnSelectFiles = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.dgvItems = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTerminalType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            this.SuspendLayout();
            // 
            // lblOldKey
            // 
            this.lblOldKey.AutoSize = true;
            this.lblOldKey.Location = new System.Drawing.Point(25, 23);
            this.lblOldKey.Name = "lblOldKey";
            this.lblOldKey.Size = new System.Drawing.Size(47, 12);
            this.lblOldKey.TabIndex = 0;
            this.lblOldKey.Text = "旧秘钥:";
            // 
            // txtOldKey
            // 
            this.txtOldKey.Location = new System.Drawing.Point(90, 20);
            this.txtOldKey.Name = "txtOldKey";
            this.txtOldKey.ReadOnly = true;
            this.txtOldKey.Size = new System.Drawing.Size(418, 21);
            this.txtOldKey.TabIndex = 1;
            // 
            // lblNewKey
            // 
            this.lblNewKey.AutoSize = true;
            this.lblNewKey.Location = new System.Drawing.Point(25, 53);
            this.lblNewKey.Name = "lblNewKey";
            this.lblNewKey.Size = new System.Drawing.Size(47, 12);
            this.lblNewKey.TabIndex = 2;
            this.lblNewKey.Text = "新秘钥:";
            // 
            // txtNewKey
            // 
            this.txtNewKey.Location = new System.Drawing.Point(90, 50);
            this.txtNewKey.Name = "txtNewKey";
            this.txtNewKey.Size = new System.Drawing.Size(418, 21);
            this.txtNewKey.TabIndex = 3;
            // 
            // btnSelectFiles
            // 
            this.btnSelectFiles.Location = new System.Drawing.Point(530, 18);
            this.btnSelectFiles.Name = "btnSelectFiles";
            this.btnSelectFiles.Size = new System.Drawing.Size(100, 23);
            this.btnSelectFiles.TabIndex = 4;
            this.btnSelectFiles.Text = "选择配置文件";
            this.btnSelectFiles.UseVisualStyleBackColor = true;
            this.btnSelectFiles.Click += new System.EventHandler(this.btnSelectFiles_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(530, 48);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dgvItems
            // 
            this.dgvItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colValue,
            this.colTerminalType});
            this.dgvItems.Location = new System.Drawing.Point(25, 85);
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.RowTemplate.Height = 23;
            this.dgvItems.Size = new System.Drawing.Size(700, 320);
            this.dgvItems.TabIndex = 6;
            // 
            // colName
            // 
            this.colName.HeaderText = "名称";
            this.colName.Name = "Name";
            this.colName.Width = 180;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "值";
            this.colValue.Name = "Value";
            this.colValue.Width = 340;
            // 
            // colTerminalType
            // 
            this.colTerminalType.HeaderText = "终端类型";
            this.colTerminalType.Name = "TerminalType";
            this.colTerminalType.Width = 120;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 430);
            this.Controls.Add(this.dgvItems);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSelectFiles);
            this.Controls.Add(this.txtNewKey);
            this.Controls.Add(this.lblNewKey);
            this.Controls.Add(this.txtOldKey);
            this.Controls.Add(this.lblOldKey);
            this.Name = "MainForm";
            this.Text = "配置加密工具";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblOldKey;
        internal System.Windows.Forms.TextBox txtOldKey;
        private System.Windows.Forms.Label lblNewKey;
        internal System.Windows.Forms.TextBox txtNewKey;
        private System.Windows.Forms.Button btnSelectFiles;
        private System.Windows.Forms.Button btnSave;
        internal System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTerminalType;
    }
}
