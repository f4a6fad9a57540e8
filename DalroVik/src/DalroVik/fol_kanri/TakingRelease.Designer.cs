namespace DalroVik.fol_kanri
{
    partial class TakingRelease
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
            this.labelProjectTitle = new System.Windows.Forms.Label();
            this.labelProjectName = new System.Windows.Forms.Label();
            this.listViewLock = new System.Windows.Forms.ListView();
            this.columnGroup = new System.Windows.Forms.ColumnHeader();
            this.columnUser = new System.Windows.Forms.ColumnHeader();
            this.buttonRelease = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProjectTitle
            // 
            this.labelProjectTitle.AutoSize = true;
            this.labelProjectTitle.Location = new System.Drawing.Point(12, 12);
            this.labelProjectTitle.Name = "labelProjectTitle";
            this.labelProjectTitle.Size = new System.Drawing.Size(72, 12);
            this.labelProjectTitle.TabIndex = 0;
            this.labelProjectTitle.Text = "プロジェクト";
            // 
            // labelProjectName
            // 
            this.labelProjectName.AutoSize = true;
            this.labelProjectName.Location = new System.Drawing.Point(100, 12);
            this.labelProjectName.Name = "labelProjectName";
            this.labelProjectName.Size = new System.Drawing.Size(12, 12);
            this.labelProjectName.TabIndex = 0;
            this.labelProjectName.Text = "";
            // 
            // listViewLock
            // 
            this.listViewLock.Location = new System.Drawing.Point(12, 34);
            this.listViewLock.Name = "listViewLock";
            this.listViewLock.Size = new System.Drawing.Size(410, 220);
            this.listViewLock.TabIndex = 0;
            this.listViewLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewLock.CheckBoxes = true;
            this.listViewLock.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnGroup,
            this.columnUser});
            this.listViewLock.FullRowSelect = true;
            this.listViewLock.HideSelection = false;
            this.listViewLock.UseCompatibleStateImageBehavior = false;
            this.listViewLock.View = System.Windows.Forms.View.Details;
            // 
            // columnGroup
            // 
            this.columnGroup.Name = "columnGroup";
            this.columnGroup.Text = "フォルダ";
            this.columnGroup.Width = 220;
            // 
            // columnUser
            // 
            this.columnUser.Name = "columnUser";
            this.columnUser.Text = "ロックしたユーザー";
            this.columnUser.Width = 160;
            // 
            // buttonRelease
            // 
            this.buttonRelease.Location = new System.Drawing.Point(12, 264);
            this.buttonRelease.Name = "buttonRelease";
            this.buttonRelease.Size = new System.Drawing.Size(120, 23);
            this.buttonRelease.TabIndex = 0;
            this.buttonRelease.Text = "ロック解除";
            this.buttonRelease.UseVisualStyleBackColor = true;
            this.buttonRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRelease.Click += new System.EventHandler(this.buttonRelease_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(342, 264);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // TakingRelease
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 299);
            this.CancelButton = this.buttonClose;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TakingRelease";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "持ち出しロック解除";
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRelease);
            this.Controls.Add(this.listViewLock);
            this.Controls.Add(this.labelProjectName);
            this.Controls.Add(this.labelProjectTitle);
            this.Load += new System.EventHandler(this.TakingRelease_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelProjectTitle;
        private System.Windows.Forms.Label labelProjectName;
        private System.Windows.Forms.ListView listViewLock;
        private System.Windows.Forms.ColumnHeader columnGroup;
        private System.Windows.Forms.ColumnHeader columnUser;
        private System.Windows.Forms.Button buttonRelease;
        private System.Windows.Forms.Button buttonClose;
    }
}
