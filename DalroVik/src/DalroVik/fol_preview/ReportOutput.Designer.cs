namespace DalroVik.fol_preview
{
	partial class ReportOutput
	{
		/// <summary>
		/// 必要なデザイナ変数です。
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

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.panelPhotoDetail.SuspendLayout();
			this.panelPreview.SuspendLayout();
			this.panelLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayout)).BeginInit();
			this.panelViewMode.SuspendLayout();
			this.panelPhotoInfo.SuspendLayout();
			this.panelPhoto.SuspendLayout();
			this.panelPhotoList.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonUpdatePreview
			// 
			this.buttonUpdatePreview.Location = new System.Drawing.Point(285, 38);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(375, 38);
            this.buttonSave.Text = "報告書保存";
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(384, 557);
			// 
			// toolTip1
			// 
			this.toolTip1.SetToolTip(this.buttonNextPage, "次ページを表示");
			this.toolTip1.SetToolTip(this.buttonPrevPage, "前ページを表示");
			this.toolTip1.SetToolTip(this.buttonFirstPage, "先頭ページを表示");
			this.toolTip1.SetToolTip(this.buttonLastPage, "最終ページを表示");
			// 
			// columnPhotographer
			// 
			this.columnPhotographer.Text = "作成者";
			// 
			// columnShotDate
			// 
			this.columnShotDate.Text = "作成日";
			// 
			// labelDataInfo
			// 
			this.labelDataInfo.Size = new System.Drawing.Size(71, 12);
            this.labelDataInfo.Text = "吹き出し情報";
			// 
			// labelForm
			// 
			this.labelForm.Location = new System.Drawing.Point(5, 19);
            this.labelForm.Text = "報告書フォーム：";
			// 
			// comboBoxLayoutType
			// 
			this.comboBoxLayoutType.Location = new System.Drawing.Point(99, 14);
			// 
			// buttonEnvSetting
			// 
			this.buttonEnvSetting.Location = new System.Drawing.Point(469, 15);
			// 
			// groupBoxMode
			// 
			this.groupBoxMode.Location = new System.Drawing.Point(298, 5);
			this.groupBoxMode.Size = new System.Drawing.Size(177, 36);
			// 
			// buttonPhotoFilterRelease
			// 
			this.buttonPhotoFilterRelease.Location = new System.Drawing.Point(418, 44);
			// 
			// buttonPhotoFilter
			// 
			this.buttonPhotoFilter.Text = "絞り込み";
			// 
			// buttonFrontPhoto
			// 
			this.buttonFrontPhoto.Location = new System.Drawing.Point(333, 74);
			this.toolTip1.SetToolTip(this.buttonFrontPhoto, "写真を前へ移動");
			// 
			// buttonBackPhoto
			// 
			this.buttonBackPhoto.Location = new System.Drawing.Point(268, 74);
			this.toolTip1.SetToolTip(this.buttonBackPhoto, "写真を後ろへ移動");
			// 
			// labelMove
			// 
			this.labelMove.Location = new System.Drawing.Point(169, 79);
			this.labelMove.Size = new System.Drawing.Size(87, 12);
            this.labelMove.Text = "吹き出しの移動：";
			// 
			// labelCover
			// 
			this.labelCover.Location = new System.Drawing.Point(7, 49);
            this.labelCover.Text = "表紙：";
			//
			//splitContain1 size
			//
			this.splitContainer1.Size = new System.Drawing.Size(1098, 597);
			this.splitContainer1.SplitterDistance = 567;
			//
			//splitContain2 size
			//
			this.splitContainer2.Size = new System.Drawing.Size(567, 597);
			this.splitContainer2.SplitterDistance = 476;
			// 
			// panelPhotoDetail
			// 
			this.panelPhotoDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panelPhotoDetail.Dock = System.Windows.Forms.DockStyle.None;
			this.panelPhotoDetail.Size = new System.Drawing.Size(540, 101);
			// 
			// panelPreview
			// 
			this.panelPreview.Size = new System.Drawing.Size(527, 597);
			// 
			// panelLayout
			// 
			this.panelLayout.Size = new System.Drawing.Size(453, 480);
			// 
			// panelViewMode
			// 
			this.panelViewMode.Location = new System.Drawing.Point(295, 5);
			this.panelViewMode.Size = new System.Drawing.Size(207, 27);
			// 
			// radioButtonPrintLayout
			// 
			this.radioButtonPrintLayout.Location = new System.Drawing.Point(116, 1);
			// 
			// radioButtonScreenFit
			// 
			this.radioButtonScreenFit.Location = new System.Drawing.Point(13, 2);
			// 
			// panelPhotoInfo
			// 
			this.panelPhotoInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panelPhotoInfo.Dock = System.Windows.Forms.DockStyle.None;
			this.panelPhotoInfo.Size = new System.Drawing.Size(538, 99);
			// 
			// listViewPhotoDetail
			// 
			this.listViewPhotoDetail.Size = new System.Drawing.Size(531, 73);
			// 
			// panelPhoto
			// 
			this.panelPhoto.Size = new System.Drawing.Size(567, 476);
			// 
			// radioButtonPhotoAndDrawing
			// 
			this.radioButtonPhotoAndDrawing.Location = new System.Drawing.Point(5, 12);
			// 
			// radioButtonPhoto
			// 
			this.radioButtonPhoto.Location = new System.Drawing.Point(118, 12);
			// 
			// textBoxPhotoFilter
			// 
			this.textBoxPhotoFilter.Size = new System.Drawing.Size(313, 19);
			// 
			// comboBoxSortOrder
			// 
			this.comboBoxSortOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortOrder_SelectedIndexChanged);
			// 
			// buttonClearSortorder
			// 

			this.buttonClearSortorder.Text = "Clear sort order";
			this.buttonClearSortorder.Click += new System.EventHandler(this.buttonClearSortorder_Click);
			// 
			// panelPhotoList
			// 
			this.panelPhotoList.Size = new System.Drawing.Size(565, 474);
			// 
			// listViewPhoto
			// 
			this.listViewPhoto.Location = new System.Drawing.Point(3, 130);
			this.listViewPhoto.Size = new System.Drawing.Size(521, 344);
			// 
			// ReportOutput
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1098, 597);
			this.Name = "ReportOutput";
			this.Text = "報告書出力";
			this.Controls.SetChildIndex(this.splitContainer1, 0);
			this.groupBoxMode.ResumeLayout(false);
			this.groupBoxMode.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.panelPhotoDetail.ResumeLayout(false);
			this.panelPreview.ResumeLayout(false);
			this.panelPreview.PerformLayout();
			this.panelLayout.ResumeLayout(false);
			this.panelLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayout)).EndInit();
			this.panelViewMode.ResumeLayout(false);
			this.panelPhotoInfo.ResumeLayout(false);
			this.panelPhotoInfo.PerformLayout();
			this.panelPhoto.ResumeLayout(false);
			this.panelPhotoList.ResumeLayout(false);
			this.panelPhotoList.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
