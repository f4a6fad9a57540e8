namespace DalroVik
{
    partial class SearchUser
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.labelId = new System.Windows.Forms.Label();
            this.textBoxId = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelKana = new System.Windows.Forms.Label();
            this.textBoxKana = new System.Windows.Forms.TextBox();
            this.labelMail = new System.Windows.Forms.Label();
            this.textBoxMail = new System.Windows.Forms.TextBox();
            this.labelPost = new System.Windows.Forms.Label();
            this.textBoxPost = new System.Windows.Forms.TextBox();
            this.labelProject = new System.Windows.Forms.Label();
            this.comboBoxProject = new System.Windows.Forms.ComboBox();
            this.labelAuth = new System.Windows.Forms.Label();
            this.checkedListBoxAuth = new System.Windows.Forms.CheckedListBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelId
            // 
            this.labelId.AutoSize = true;
            this.labelId.Location = new System.Drawing.Point(12, 15);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(72, 12);
            this.labelId.TabIndex = 0;
            this.labelId.Text = "ユーザーID";
            // 
            // textBoxId
            // 
            this.textBoxId.Location = new System.Drawing.Point(110, 12);
            this.textBoxId.Name = "textBoxId";
            this.textBoxId.Size = new System.Drawing.Size(220, 19);
            this.textBoxId.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 41);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(24, 12);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "氏名";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(110, 38);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(220, 19);
            this.textBoxName.TabIndex = 0;
            // 
            // labelKana
            // 
            this.labelKana.AutoSize = true;
            this.labelKana.Location = new System.Drawing.Point(12, 67);
            this.labelKana.Name = "labelKana";
            this.labelKana.Size = new System.Drawing.Size(48, 12);
            this.labelKana.TabIndex = 0;
            this.labelKana.Text = "よみがな";
            // 
            // textBoxKana
            // 
            this.textBoxKana.Location = new System.Drawing.Point(110, 64);
            this.textBoxKana.Name = "textBoxKana";
            this.textBoxKana.Size = new System.Drawing.Size(220, 19);
            this.textBoxKana.TabIndex = 0;
            // 
            // labelMail
            // 
            this.labelMail.AutoSize = true;
            this.labelMail.Location = new System.Drawing.Point(12, 93);
            this.labelMail.Name = "labelMail";
            this.labelMail.Size = new System.Drawing.Size(84, 12);
            this.labelMail.TabIndex = 0;
            this.labelMail.Text = "メールアドレス";
            // 
            // textBoxMail
            // 
            this.textBoxMail.Location = new System.Drawing.Point(110, 90);
            this.textBoxMail.Name = "textBoxMail";
            this.textBoxMail.Size = new System.Drawing.Size(220, 19);
            this.textBoxMail.TabIndex = 0;
            // 
            // labelPost
            // 
            this.labelPost.AutoSize = true;
            this.labelPost.Location = new System.Drawing.Point(12, 119);
            this.labelPost.Name = "labelPost";
            this.labelPost.Size = new System.Drawing.Size(24, 12);
            this.labelPost.TabIndex = 0;
            this.labelPost.Text = "部署";
            // 
            // textBoxPost
            // 
            this.textBoxPost.Location = new System.Drawing.Point(110, 116);
            this.textBoxPost.Name = "textBoxPost";
            this.textBoxPost.Size = new System.Drawing.Size(220, 19);
            this.textBoxPost.TabIndex = 0;
            // 
            // labelProject
            // 
            this.labelProject.AutoSize = true;
            this.labelProject.Location = new System.Drawing.Point(12, 145);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(72, 12);
            this.labelProject.TabIndex = 0;
            this.labelProject.Text = "プロジェクト";
            // 
            // comboBoxProject
            // 
            this.comboBoxProject.Location = new System.Drawing.Point(110, 142);
            this.comboBoxProject.Name = "comboBoxProject";
            this.comboBoxProject.Size = new System.Drawing.Size(220, 20);
            this.comboBoxProject.TabIndex = 0;
            this.comboBoxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProject.FormattingEnabled = true;
            // 
            // labelAuth
            // 
            this.labelAuth.AutoSize = true;
            this.labelAuth.Location = new System.Drawing.Point(12, 172);
            this.labelAuth.Name = "labelAuth";
            this.labelAuth.Size = new System.Drawing.Size(24, 12);
            this.labelAuth.TabIndex = 0;
            this.labelAuth.Text = "権限";
            // 
            // checkedListBoxAuth
            // 
            this.checkedListBoxAuth.Location = new System.Drawing.Point(110, 172);
            this.checkedListBoxAuth.Name = "checkedListBoxAuth";
            this.checkedListBoxAuth.Size = new System.Drawing.Size(220, 116);
            this.checkedListBoxAuth.TabIndex = 0;
            this.checkedListBoxAuth.CheckOnClick = true;
            this.checkedListBoxAuth.FormattingEnabled = true;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(164, 300);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(80, 23);
            this.buttonSearch.TabIndex = 0;
            this.buttonSearch.Text = "検索";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(250, 300);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // SearchUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 335);
            this.AcceptButton = this.buttonSearch;
            this.CancelButton = this.buttonCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ユーザー検索";
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.checkedListBoxAuth);
            this.Controls.Add(this.labelAuth);
            this.Controls.Add(this.comboBoxProject);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.textBoxPost);
            this.Controls.Add(this.labelPost);
            this.Controls.Add(this.textBoxMail);
            this.Controls.Add(this.labelMail);
            this.Controls.Add(this.textBoxKana);
            this.Controls.Add(this.labelKana);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxId);
            this.Controls.Add(this.labelId);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelId;
        public System.Windows.Forms.TextBox textBoxId;
        private System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelKana;
        public System.Windows.Forms.TextBox textBoxKana;
        private System.Windows.Forms.Label labelMail;
        public System.Windows.Forms.TextBox textBoxMail;
        private System.Windows.Forms.Label labelPost;
        public System.Windows.Forms.TextBox textBoxPost;
        private System.Windows.Forms.Label labelProject;
        public System.Windows.Forms.ComboBox comboBoxProject;
        private System.Windows.Forms.Label labelAuth;
        public System.Windows.Forms.CheckedListBox checkedListBoxAuth;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Button buttonCancel;
    }
}
