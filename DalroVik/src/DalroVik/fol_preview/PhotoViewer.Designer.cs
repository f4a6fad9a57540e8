namespace DalroVik.fol_preview
{
    partial class PhotoViewer
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント１", "１２３" }, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント２", "４５６" }, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント３", "７８９" }, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント４", "ａｂｃ" }, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント５", "ｄｅｆ" }, -1);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント６", "ｇｈｉ" }, -1);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント７", "ｊｋｌ" }, -1);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem(new string[] { "", "コメント８", "ｍｎｏ" }, -1);
            this.splitContainerPhoto = new System.Windows.Forms.SplitContainer();
            this.pictureBoxPhoto = new System.Windows.Forms.PictureBox();
            this.listViewDetail = new System.Windows.Forms.ListView();
            this.columnHeaderSelect = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderItem = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderContent = new System.Windows.Forms.ColumnHeader();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrevPhoto = new System.Windows.Forms.Button();
            this.buttonNextPhoto = new System.Windows.Forms.Button();
            this.labelCommentFolderMsg = new System.Windows.Forms.Label();
            this.pictureBoxPhotoOnly = new System.Windows.Forms.PictureBox();
            this.labelPreviewMsg = new System.Windows.Forms.Label();
            this.buttonCommentFolder = new System.Windows.Forms.Button();
            this.buttonPhotoPreview = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPhoto)).BeginInit();
            this.splitContainerPhoto.Panel1.SuspendLayout();
            this.splitContainerPhoto.Panel2.SuspendLayout();
            this.splitContainerPhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhotoOnly)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerPhoto
            // 
            this.splitContainerPhoto.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainerPhoto.Location = new System.Drawing.Point(0, 53);
            this.splitContainerPhoto.Name = "splitContainerPhoto";
            // 
            // splitContainerPhoto.Panel1
            // 
            this.splitContainerPhoto.Panel1.Controls.Add(this.pictureBoxPhoto);
            // 
            // splitContainerPhoto.Panel2
            // 
            this.splitContainerPhoto.Panel2.Controls.Add(this.listViewDetail);
            this.splitContainerPhoto.Size = new System.Drawing.Size(601, 267);
            this.splitContainerPhoto.SplitterDistance = 290;
            this.splitContainerPhoto.TabIndex = 5;
            // 
            // pictureBoxPhoto
            // 
            this.pictureBoxPhoto.BackColor = System.Drawing.Color.Gray;
            this.pictureBoxPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxPhoto.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxPhoto.Name = "pictureBoxPhoto";
            this.pictureBoxPhoto.Size = new System.Drawing.Size(290, 267);
            this.pictureBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPhoto.TabIndex = 0;
            this.pictureBoxPhoto.TabStop = false;
            // 
            // listViewDetail
            // 
            this.listViewDetail.CheckBoxes = true;
            this.listViewDetail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSelect,
            this.columnHeaderItem,
            this.columnHeaderContent});
            this.listViewDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDetail.FullRowSelect = true;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            this.listViewDetail.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8});
            this.listViewDetail.Location = new System.Drawing.Point(0, 0);
            this.listViewDetail.MultiSelect = false;
            this.listViewDetail.Name = "listViewDetail";
            this.listViewDetail.Size = new System.Drawing.Size(307, 267);
            this.listViewDetail.TabIndex = 0;
            this.listViewDetail.UseCompatibleStateImageBehavior = false;
            this.listViewDetail.View = System.Windows.Forms.View.Details;
            this.listViewDetail.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewDetail_ItemCheck);
            // 
            // columnHeaderSelect
            // 
            this.columnHeaderSelect.Text = "選択";
            this.columnHeaderSelect.Width = 40;
            // 
            // columnHeaderItem
            // 
            this.columnHeaderItem.Text = "項目";
            this.columnHeaderItem.Width = 100;
            // 
            // columnHeaderContent
            // 
            this.columnHeaderContent.Text = "内容（フォルダ名）";
            this.columnHeaderContent.Width = 300;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonNext.Location = new System.Drawing.Point(530, 331);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(59, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "次へ";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevPhoto
            // 
            this.buttonPrevPhoto.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonPrevPhoto.Location = new System.Drawing.Point(12, 331);
            this.buttonPrevPhoto.Name = "buttonPrevPhoto";
            this.buttonPrevPhoto.Size = new System.Drawing.Size(39, 23);
            this.buttonPrevPhoto.TabIndex = 0;
            this.buttonPrevPhoto.Text = "＜";
            this.buttonPrevPhoto.UseVisualStyleBackColor = true;
            this.buttonPrevPhoto.Click += new System.EventHandler(this.buttonPrevPhoto_Click);
            // 
            // buttonNextPhoto
            // 
            this.buttonNextPhoto.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonNextPhoto.Location = new System.Drawing.Point(57, 331);
            this.buttonNextPhoto.Name = "buttonNextPhoto";
            this.buttonNextPhoto.Size = new System.Drawing.Size(39, 23);
            this.buttonNextPhoto.TabIndex = 1;
            this.buttonNextPhoto.Text = "＞";
            this.buttonNextPhoto.UseVisualStyleBackColor = true;
            this.buttonNextPhoto.Click += new System.EventHandler(this.buttonNextPhoto_Click);
            // 
            // labelCommentFolderMsg
            // 
            this.labelCommentFolderMsg.AutoSize = true;
            this.labelCommentFolderMsg.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelCommentFolderMsg.Location = new System.Drawing.Point(9, 9);
            this.labelCommentFolderMsg.Name = "labelCommentFolderMsg";
            this.labelCommentFolderMsg.Size = new System.Drawing.Size(438, 30);
            this.labelCommentFolderMsg.TabIndex = 9;
            this.labelCommentFolderMsg.Text = "写真の保存先を振り分けるコメントを指定できます。\r\nコメント内容を名称としたフォルダを作成し、その配下に写真を保存します。";
            // 
            // pictureBoxPhotoOnly
            // 
            this.pictureBoxPhotoOnly.BackColor = System.Drawing.Color.Gray;
            this.pictureBoxPhotoOnly.Location = new System.Drawing.Point(268, 327);
            this.pictureBoxPhotoOnly.Name = "pictureBoxPhotoOnly";
            this.pictureBoxPhotoOnly.Size = new System.Drawing.Size(100, 22);
            this.pictureBoxPhotoOnly.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPhotoOnly.TabIndex = 11;
            this.pictureBoxPhotoOnly.TabStop = false;
            // 
            // labelPreviewMsg
            // 
            this.labelPreviewMsg.AutoSize = true;
            this.labelPreviewMsg.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelPreviewMsg.Location = new System.Drawing.Point(12, 9);
            this.labelPreviewMsg.Name = "labelPreviewMsg";
            this.labelPreviewMsg.Size = new System.Drawing.Size(231, 30);
            this.labelPreviewMsg.TabIndex = 12;
            this.labelPreviewMsg.Text = "保存する写真をご確認ください。\r\n［<］[>]ボタンで写真が切り替わります。";
            // 
            // buttonCommentFolder
            // 
            this.buttonCommentFolder.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonCommentFolder.Location = new System.Drawing.Point(112, 331);
            this.buttonCommentFolder.Name = "buttonCommentFolder";
            this.buttonCommentFolder.Size = new System.Drawing.Size(91, 23);
            this.buttonCommentFolder.TabIndex = 13;
            this.buttonCommentFolder.Text = "コメントフォルダ";
            this.buttonCommentFolder.UseVisualStyleBackColor = true;
            this.buttonCommentFolder.Click += new System.EventHandler(this.buttonCommentFolder_Click);
            // 
            // buttonPhotoPreview
            // 
            this.buttonPhotoPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonPhotoPreview.Location = new System.Drawing.Point(112, 331);
            this.buttonPhotoPreview.Name = "buttonPhotoPreview";
            this.buttonPhotoPreview.Size = new System.Drawing.Size(91, 23);
            this.buttonPhotoPreview.TabIndex = 14;
            this.buttonPhotoPreview.Text = "写真プレビュー";
            this.buttonPhotoPreview.UseVisualStyleBackColor = true;
            this.buttonPhotoPreview.Click += new System.EventHandler(this.buttonPhotoPreview_Click);
            // 
            // PhotoViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 361);
            this.Controls.Add(this.buttonPhotoPreview);
            this.Controls.Add(this.buttonCommentFolder);
            this.Controls.Add(this.labelPreviewMsg);
            this.Controls.Add(this.pictureBoxPhotoOnly);
            this.Controls.Add(this.labelCommentFolderMsg);
            this.Controls.Add(this.buttonNextPhoto);
            this.Controls.Add(this.buttonPrevPhoto);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.splitContainerPhoto);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PhotoViewer";
            this.Text = "写真プレビュー";
            this.splitContainerPhoto.Panel1.ResumeLayout(false);
            this.splitContainerPhoto.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPhoto)).EndInit();
            this.splitContainerPhoto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhotoOnly)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.SplitContainer splitContainerPhoto;
        private System.Windows.Forms.PictureBox pictureBoxPhoto;
        private System.Windows.Forms.ListView listViewDetail;
        private System.Windows.Forms.ColumnHeader columnHeaderSelect;
        private System.Windows.Forms.ColumnHeader columnHeaderItem;
        private System.Windows.Forms.ColumnHeader columnHeaderContent;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrevPhoto;
        private System.Windows.Forms.Button buttonNextPhoto;
        private System.Windows.Forms.Label labelCommentFolderMsg;
        private System.Windows.Forms.PictureBox pictureBoxPhotoOnly;
        private System.Windows.Forms.Label labelPreviewMsg;
        private System.Windows.Forms.Button buttonCommentFolder;
        private System.Windows.Forms.Button buttonPhotoPreview;
    }
}
