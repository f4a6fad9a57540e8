namespace DalroVik
{
    partial class ProjectInfo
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
            this.listViewProject = new System.Windows.Forms.ListView();
            this.columnProjectId = new System.Windows.Forms.ColumnHeader();
            this.columnProjectName = new System.Windows.Forms.ColumnHeader();
            this.columnMemberCount = new System.Windows.Forms.ColumnHeader();
            this.columnUserUpperLimit = new System.Windows.Forms.ColumnHeader();
            this.columnUseCapacity = new System.Windows.Forms.ColumnHeader();
            this.columnCapacityLimit = new System.Windows.Forms.ColumnHeader();
            this.labelTotal = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewProject
            // 
            this.listViewProject.Location = new System.Drawing.Point(12, 12);
            this.listViewProject.Name = "listViewProject";
            this.listViewProject.Size = new System.Drawing.Size(660, 300);
            this.listViewProject.TabIndex = 0;
            this.listViewProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewProject.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnProjectId,
            this.columnProjectName,
            this.columnMemberCount,
            this.columnUserUpperLimit,
            this.columnUseCapacity,
            this.columnCapacityLimit});
            this.listViewProject.FullRowSelect = true;
            this.listViewProject.GridLines = true;
            this.listViewProject.HideSelection = false;
            this.listViewProject.UseCompatibleStateImageBehavior = false;
            this.listViewProject.View = System.Windows.Forms.View.Details;
            // 
            // columnProjectId
            // 
            this.columnProjectId.Name = "columnProjectId";
            this.columnProjectId.Text = "プロジェクトID";
            this.columnProjectId.Width = 100;
            // 
            // columnProjectName
            // 
            this.columnProjectName.Name = "columnProjectName";
            this.columnProjectName.Text = "プロジェクト名";
            this.columnProjectName.Width = 180;
            // 
            // columnMemberCount
            // 
            this.columnMemberCount.Name = "columnMemberCount";
            this.columnMemberCount.Text = "メンバー数";
            this.columnMemberCount.Width = 80;
            // 
            // columnUserUpperLimit
            // 
            this.columnUserUpperLimit.Name = "columnUserUpperLimit";
            this.columnUserUpperLimit.Text = "人数上限";
            this.columnUserUpperLimit.Width = 80;
            // 
            // columnUseCapacity
            // 
            this.columnUseCapacity.Name = "columnUseCapacity";
            this.columnUseCapacity.Text = "使用容量(MB)";
            this.columnUseCapacity.Width = 100;
            // 
            // columnCapacityLimit
            // 
            this.columnCapacityLimit.Name = "columnCapacityLimit";
            this.columnCapacityLimit.Text = "容量上限(MB)";
            this.columnCapacityLimit.Width = 100;
            // 
            // labelTotal
            // 
            this.labelTotal.AutoSize = true;
            this.labelTotal.Location = new System.Drawing.Point(12, 322);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(12, 12);
            this.labelTotal.TabIndex = 0;
            this.labelTotal.Text = "";
            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(12, 346);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(160, 23);
            this.buttonUpdate.TabIndex = 0;
            this.buttonUpdate.Text = "利用状況の更新";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(592, 346);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // ProjectInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(684, 381);
            this.MinimizeBox = false;
            this.Name = "ProjectInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "プロジェクト利用状況";
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.listViewProject);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listViewProject;
        private System.Windows.Forms.ColumnHeader columnProjectId;
        private System.Windows.Forms.ColumnHeader columnProjectName;
        private System.Windows.Forms.ColumnHeader columnMemberCount;
        private System.Windows.Forms.ColumnHeader columnUserUpperLimit;
        private System.Windows.Forms.ColumnHeader columnUseCapacity;
        private System.Windows.Forms.ColumnHeader columnCapacityLimit;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonClose;
    }
}
