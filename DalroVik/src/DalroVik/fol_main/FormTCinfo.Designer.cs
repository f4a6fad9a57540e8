namespace DalroVik.fol_main
{
    partial class FormTCinfo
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
            this.richTextBoxTcInfo = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBoxNextCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // richTextBoxTcInfo
            // 
            this.richTextBoxTcInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxTcInfo.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxTcInfo.Location = new System.Drawing.Point(12, 12);
            this.richTextBoxTcInfo.Name = "richTextBoxTcInfo";
            this.richTextBoxTcInfo.ReadOnly = true;
            this.richTextBoxTcInfo.Size = new System.Drawing.Size(545, 333);
            this.richTextBoxTcInfo.TabIndex = 0;
            this.richTextBoxTcInfo.Text = "バージョンアップ\n           新バージョンがリリースされました。\n           https://service.example\nメンタンス情報\n           6/14(土)にメンテナンスを行います。\n";
            this.richTextBoxTcInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBoxTcInfo_LinkClicked);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(477, 351);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "閉じる";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxNextCheck
            // 
            this.checkBoxNextCheck.AutoSize = true;
            this.checkBoxNextCheck.Location = new System.Drawing.Point(12, 353);
            this.checkBoxNextCheck.Name = "checkBoxNextCheck";
            this.checkBoxNextCheck.Size = new System.Drawing.Size(129, 16);
            this.checkBoxNextCheck.TabIndex = 6;
            this.checkBoxNextCheck.Text = "次回からは表示しない";
            this.checkBoxNextCheck.UseVisualStyleBackColor = true;
            // 
            // FormTCinfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 386);
            this.Controls.Add(this.checkBoxNextCheck);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.richTextBoxTcInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTCinfo";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AlravioCloud通信";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTCinfo_FormClosing);
            this.Load += new System.EventHandler(this.FormTCinfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RichTextBox richTextBoxTcInfo;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBoxNextCheck;
    }
}
