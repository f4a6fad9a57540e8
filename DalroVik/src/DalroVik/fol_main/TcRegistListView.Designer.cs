namespace DalroVik.fol_main
{
    partial class TcRegistListView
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

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TcRegistListViewUpPathButton = new System.Windows.Forms.Button();
            this.TcRegistListViewPathText = new System.Windows.Forms.TextBox();
            this.TcRegistListViewList = new System.Windows.Forms.ListView();
            this.ColumnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.TcRegistListViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.TcRegistListViewOKButton = new System.Windows.Forms.Button();
            this.TcRegistListViewCancelButton = new System.Windows.Forms.Button();
            this.TcRegistListViewLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TcRegistListViewUpPathButton
            // 
            this.TcRegistListViewUpPathButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TcRegistListViewUpPathButton.Location = new System.Drawing.Point(12, 42);
            this.TcRegistListViewUpPathButton.Name = "TcRegistListViewUpPathButton";
            this.TcRegistListViewUpPathButton.Size = new System.Drawing.Size(23, 19);
            this.TcRegistListViewUpPathButton.TabIndex = 0;
            this.TcRegistListViewUpPathButton.Text = "↑";
            this.TcRegistListViewUpPathButton.UseVisualStyleBackColor = true;
            this.TcRegistListViewUpPathButton.Click += new System.EventHandler(this.TcRegistListViewUpPathButton_Click);
            // 
            // TcRegistListViewPathText
            // 
            this.TcRegistListViewPathText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TcRegistListViewPathText.Enabled = false;
            this.TcRegistListViewPathText.Location = new System.Drawing.Point(41, 42);
            this.TcRegistListViewPathText.Name = "TcRegistListViewPathText";
            this.TcRegistListViewPathText.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.TcRegistListViewPathText.Size = new System.Drawing.Size(435, 19);
            this.TcRegistListViewPathText.TabIndex = 1;
            // 
            // TcRegistListViewList
            // 
            this.TcRegistListViewList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TcRegistListViewList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderName});
            this.TcRegistListViewList.FullRowSelect = true;
            this.TcRegistListViewList.GridLines = true;
            this.TcRegistListViewList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.TcRegistListViewList.HideSelection = false;
            this.TcRegistListViewList.Location = new System.Drawing.Point(13, 71);
            this.TcRegistListViewList.Name = "TcRegistListViewList";
            this.TcRegistListViewList.Size = new System.Drawing.Size(463, 370);
            this.TcRegistListViewList.SmallImageList = this.TcRegistListViewImageList;
            this.TcRegistListViewList.TabIndex = 2;
            this.TcRegistListViewList.UseCompatibleStateImageBehavior = false;
            this.TcRegistListViewList.View = System.Windows.Forms.View.Details;
            this.TcRegistListViewList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TcRegistListViewList_MouseDoubleClick);
            // 
            // ColumnHeaderName
            // 
            this.ColumnHeaderName.Text = "Name";
            this.ColumnHeaderName.Width = 459;
            // 
            // TcRegistListViewImageList
            // 
            this.TcRegistListViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.TcRegistListViewImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.TcRegistListViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TcRegistListViewOKButton
            // 
            this.TcRegistListViewOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TcRegistListViewOKButton.Location = new System.Drawing.Point(302, 450);
            this.TcRegistListViewOKButton.Name = "TcRegistListViewOKButton";
            this.TcRegistListViewOKButton.Size = new System.Drawing.Size(75, 23);
            this.TcRegistListViewOKButton.TabIndex = 3;
            this.TcRegistListViewOKButton.Text = "OK";
            this.TcRegistListViewOKButton.UseVisualStyleBackColor = true;
            this.TcRegistListViewOKButton.Click += new System.EventHandler(this.TcRegistListViewOKButton_Click);
            // 
            // TcRegistListViewCancelButton
            // 
            this.TcRegistListViewCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TcRegistListViewCancelButton.Location = new System.Drawing.Point(397, 450);
            this.TcRegistListViewCancelButton.Name = "TcRegistListViewCancelButton";
            this.TcRegistListViewCancelButton.Size = new System.Drawing.Size(75, 23);
            this.TcRegistListViewCancelButton.TabIndex = 4;
            this.TcRegistListViewCancelButton.Text = "キャンセル";
            this.TcRegistListViewCancelButton.UseVisualStyleBackColor = true;
            this.TcRegistListViewCancelButton.Click += new System.EventHandler(this.TcRegistListViewCancelButton_Click);
            // 
            // TcRegistListViewLabel
            // 
            this.TcRegistListViewLabel.AutoSize = true;
            this.TcRegistListViewLabel.Location = new System.Drawing.Point(12, 14);
            this.TcRegistListViewLabel.Name = "TcRegistListViewLabel";
            this.TcRegistListViewLabel.Size = new System.Drawing.Size(334, 12);
            this.TcRegistListViewLabel.TabIndex = 5;
            this.TcRegistListViewLabel.Text = "登録するTerioCloud形式のファイル、またはフォルダを選択してください。";
            // 
            // TcRegistListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 485);
            this.Controls.Add(this.TcRegistListViewLabel);
            this.Controls.Add(this.TcRegistListViewCancelButton);
            this.Controls.Add(this.TcRegistListViewOKButton);
            this.Controls.Add(this.TcRegistListViewList);
            this.Controls.Add(this.TcRegistListViewPathText);
            this.Controls.Add(this.TcRegistListViewUpPathButton);
            this.Name = "TcRegistListView";
            this.Text = "登録フォルダー、ファイル選択";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TcRegistListView_FormClosed);
            this.Load += new System.EventHandler(this.TcRegistListView_Load);
            this.Shown += new System.EventHandler(this.TcRegistListView_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button TcRegistListViewUpPathButton;
        private System.Windows.Forms.TextBox TcRegistListViewPathText;
        private System.Windows.Forms.ListView TcRegistListViewList;
        private System.Windows.Forms.Button TcRegistListViewOKButton;
        private System.Windows.Forms.Button TcRegistListViewCancelButton;
        private System.Windows.Forms.ImageList TcRegistListViewImageList;
        private System.Windows.Forms.ColumnHeader ColumnHeaderName;
        private System.Windows.Forms.Label TcRegistListViewLabel;
    }
}
