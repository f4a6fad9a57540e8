using DalroVik.Properties;

namespace DalroVik.fol_main
{
    partial class Authentication
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label AuthenticationCode_label;
        private System.Windows.Forms.LinkLabel AuthenticationManage_linkLabel;
        private System.Windows.Forms.TextBox AuthenticationCode_textBox;
        private System.Windows.Forms.Button AuthenticationAuthentication_button;
        private System.Windows.Forms.Button AuthenticationAuthentication_cancel;
        private System.Windows.Forms.Label AuthenticationExpiry_Label;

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

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.AuthenticationCode_label = new System.Windows.Forms.Label();
            this.AuthenticationManage_linkLabel = new System.Windows.Forms.LinkLabel();
            this.AuthenticationCode_textBox = new System.Windows.Forms.TextBox();
            this.AuthenticationAuthentication_button = new System.Windows.Forms.Button();
            this.AuthenticationAuthentication_cancel = new System.Windows.Forms.Button();
            this.AuthenticationExpiry_Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // AuthenticationCode_label
            //
            this.AuthenticationCode_label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.AuthenticationCode_label.AutoSize = true;
            this.AuthenticationCode_label.Location = new System.Drawing.Point(104, 31);
            this.AuthenticationCode_label.Name = "AuthenticationCode_label";
            this.AuthenticationCode_label.Size = new System.Drawing.Size(109, 12);
            this.AuthenticationCode_label.TabIndex = 0;
            this.AuthenticationCode_label.Text = "Authentication Code";
            this.AuthenticationCode_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // AuthenticationManage_linkLabel
            //
            this.AuthenticationManage_linkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.AuthenticationManage_linkLabel.AutoSize = true;
            this.AuthenticationManage_linkLabel.Location = new System.Drawing.Point(209, 146);
            this.AuthenticationManage_linkLabel.Name = "AuthenticationManage_linkLabel";
            this.AuthenticationManage_linkLabel.Size = new System.Drawing.Size(23, 12);
            this.AuthenticationManage_linkLabel.TabIndex = 4;
            this.AuthenticationManage_linkLabel.TabStop = true;
            this.AuthenticationManage_linkLabel.Text = "link";
            this.AuthenticationManage_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AuthenticationManage_link_LinkClicked);
            //
            // AuthenticationCode_textBox
            //
            this.AuthenticationCode_textBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.AuthenticationCode_textBox.Location = new System.Drawing.Point(106, 55);
            this.AuthenticationCode_textBox.Name = "AuthenticationCode_textBox";
            this.AuthenticationCode_textBox.Size = new System.Drawing.Size(229, 19);
            this.AuthenticationCode_textBox.TabIndex = 1;
            //
            // AuthenticationAuthentication_button
            //
            this.AuthenticationAuthentication_button.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.AuthenticationAuthentication_button.Location = new System.Drawing.Point(106, 99);
            this.AuthenticationAuthentication_button.Name = "AuthenticationAuthentication_button";
            this.AuthenticationAuthentication_button.Size = new System.Drawing.Size(104, 23);
            this.AuthenticationAuthentication_button.TabIndex = 2;
            this.AuthenticationAuthentication_button.Text = "認証";
            this.AuthenticationAuthentication_button.UseVisualStyleBackColor = true;
            this.AuthenticationAuthentication_button.Click += new System.EventHandler(this.Authentication_button_Click);
            //
            // AuthenticationAuthentication_cancel
            //
            this.AuthenticationAuthentication_cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.AuthenticationAuthentication_cancel.Location = new System.Drawing.Point(231, 99);
            this.AuthenticationAuthentication_cancel.Name = "AuthenticationAuthentication_cancel";
            this.AuthenticationAuthentication_cancel.Size = new System.Drawing.Size(104, 23);
            this.AuthenticationAuthentication_cancel.TabIndex = 3;
            this.AuthenticationAuthentication_cancel.Text = "キャンセル";
            this.AuthenticationAuthentication_cancel.UseVisualStyleBackColor = true;
            this.AuthenticationAuthentication_cancel.Click += new System.EventHandler(this.Cancel_button_Click);
            //
            // AuthenticationExpiry_Label
            //
            this.AuthenticationExpiry_Label.AutoSize = true;
            this.AuthenticationExpiry_Label.ForeColor = System.Drawing.Color.Red;
            this.AuthenticationExpiry_Label.Location = new System.Drawing.Point(12, 192);
            this.AuthenticationExpiry_Label.Name = "AuthenticationExpiry_Label";
            this.AuthenticationExpiry_Label.Size = new System.Drawing.Size(413, 36);
            this.AuthenticationExpiry_Label.TabIndex = 5;
            this.AuthenticationExpiry_Label.Text = "{expiryday}までは、認証コードなしでサインイン可能です。\r\n期限までに認証情報を設定してください。\r\n※認証情報未設定にもかかわらず、認証コードを入力した場合はサインインできません。";
            this.AuthenticationExpiry_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Authentication
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 249);
            this.ControlBox = false;
            this.Controls.Add(this.AuthenticationExpiry_Label);
            this.Controls.Add(this.AuthenticationAuthentication_cancel);
            this.Controls.Add(this.AuthenticationAuthentication_button);
            this.Controls.Add(this.AuthenticationCode_textBox);
            this.Controls.Add(this.AuthenticationManage_linkLabel);
            this.Controls.Add(this.AuthenticationCode_label);
            this.Name = "Authentication";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "認証";
            this.Load += new System.EventHandler(this.Authentication_Load);
            this.Shown += new System.EventHandler(this.Authentication_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
