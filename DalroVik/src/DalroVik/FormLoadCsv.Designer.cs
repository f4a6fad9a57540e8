namespace DalroVik
{
    partial class FormLoadCsv
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLoadCsv));
            this.GridUser = new System.Windows.Forms.DataGridView();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.labelStatus = new System.Windows.Forms.Label();
            this.checkBoxPass = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnKana = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAuth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSetion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnNewDocRegistMail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevicePC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceMobile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAvailableTimeLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDocMailType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.GridUser)).BeginInit();
            this.SuspendLayout();
            // 
            // GridUser
            // 
            this.GridUser.AllowUserToAddRows = false;
            this.GridUser.AllowUserToDeleteRows = false;
            this.GridUser.AllowUserToResizeRows = false;
            this.GridUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridUser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridUser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnPass,
            this.ColumnName,
            this.ColumnKana,
            this.ColumnMail,
            this.ColumnPost,
            this.ColumnAuth,
            this.ColumnSetion,
            this.ColumnNewDocRegistMail,
            this.ColumnDevicePC,
            this.ColumnDeviceMobile,
            this.ColumnAvailableTimeLimit,
            this.ColumnDocMailType,
            this.ColumnStatus});
            this.GridUser.Location = new System.Drawing.Point(1, 1);
            this.GridUser.MultiSelect = false;
            this.GridUser.Name = "GridUser";
            this.GridUser.ReadOnly = true;
            this.GridUser.RowHeadersVisible = false;
            this.GridUser.RowTemplate.Height = 21;
            this.GridUser.Size = new System.Drawing.Size(1024, 356);
            this.GridUser.TabIndex = 0;
            this.GridUser.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridUser_CellValueChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(943, 363);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(69, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(792, 363);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(145, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "登録";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLoad.Location = new System.Drawing.Point(11, 363);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(130, 23);
            this.buttonLoad.TabIndex = 5;
            this.buttonLoad.Text = "CSV読込みのやり直し";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(263, 368);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(35, 12);
            this.labelStatus.TabIndex = 6;
            this.labelStatus.Text = "label1";
            // 
            // checkBoxPass
            // 
            this.checkBoxPass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxPass.AutoSize = true;
            this.checkBoxPass.Location = new System.Drawing.Point(153, 367);
            this.checkBoxPass.Name = "checkBoxPass";
            this.checkBoxPass.Size = new System.Drawing.Size(104, 16);
            this.checkBoxPass.TabIndex = 7;
            this.checkBoxPass.Text = "パスワードを表示";
            this.checkBoxPass.UseVisualStyleBackColor = true;
            this.checkBoxPass.CheckedChanged += new System.EventHandler(this.checkBoxPass_CheckedChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(709, 363);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "アカウントID";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // ColumnPass
            // 
            this.ColumnPass.HeaderText = "パスワード";
            this.ColumnPass.Name = "ColumnPass";
            this.ColumnPass.ReadOnly = true;
            this.ColumnPass.Width = 80;
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "氏名";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnKana
            // 
            this.ColumnKana.HeaderText = "氏名カナ";
            this.ColumnKana.Name = "ColumnKana";
            this.ColumnKana.ReadOnly = true;
            this.ColumnKana.Width = 80;
            // 
            // ColumnMail
            // 
            this.ColumnMail.HeaderText = "電子メールアドレス";
            this.ColumnMail.Name = "ColumnMail";
            this.ColumnMail.ReadOnly = true;
            this.ColumnMail.Width = 120;
            // 
            // ColumnPost
            // 
            this.ColumnPost.HeaderText = "役職";
            this.ColumnPost.Name = "ColumnPost";
            this.ColumnPost.ReadOnly = true;
            this.ColumnPost.Width = 60;
            // 
            // ColumnAuth
            // 
            this.ColumnAuth.HeaderText = "利用者権限";
            this.ColumnAuth.Name = "ColumnAuth";
            this.ColumnAuth.ReadOnly = true;
            // 
            // ColumnSetion
            // 
            this.ColumnSetion.HeaderText = "ユーザーグループ";
            this.ColumnSetion.Name = "ColumnSetion";
            this.ColumnSetion.ReadOnly = true;
            this.ColumnSetion.Width = 120;
            // 
            // ColumnNewDocRegistMail
            // 
            this.ColumnNewDocRegistMail.HeaderText = "新規図書登録メール";
            this.ColumnNewDocRegistMail.Name = "ColumnNewDocRegistMail";
            this.ColumnNewDocRegistMail.ReadOnly = true;
            this.ColumnNewDocRegistMail.Width = 140;
            // 
            // ColumnDevicePC
            // 
            this.ColumnDevicePC.HeaderText = "端末数PC";
            this.ColumnDevicePC.Name = "ColumnDevicePC";
            this.ColumnDevicePC.ReadOnly = true;
            // 
            // ColumnDeviceMobile
            // 
            this.ColumnDeviceMobile.HeaderText = "端末数モバイル";
            this.ColumnDeviceMobile.Name = "ColumnDeviceMobile";
            this.ColumnDeviceMobile.ReadOnly = true;
            // 
            // ColumnAvailableTimeLimit
            // 
            this.ColumnAvailableTimeLimit.HeaderText = "利用可能期限";
            this.ColumnAvailableTimeLimit.Name = "ColumnAvailableTimeLimit";
            this.ColumnAvailableTimeLimit.ReadOnly = true;
            // 
            // ColumnDocMailType
            // 
            this.ColumnDocMailType.HeaderText = "図書登録メール内容";
            this.ColumnDocMailType.Name = "ColumnDocMailType";
            this.ColumnDocMailType.ReadOnly = true;
            this.ColumnDocMailType.Visible = false;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.HeaderText = "ステータス";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 200;
            // 
            // FormLoadCsv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 389);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.checkBoxPass);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.GridUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLoadCsv";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ユーザリストCSVの読み込み";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLoadCsv_FormClosing);
            this.Load += new System.EventHandler(this.FormLoadCsv_Load);
            this.Shown += new System.EventHandler(this.FormLoadCsv_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.GridUser)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView GridUser;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.CheckBox checkBoxPass;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPass;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKana;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMail;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPost;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAuth;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSetion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNewDocRegistMail;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevicePC;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceMobile;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAvailableTimeLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDocMailType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;

    }
}
