namespace DalroVik.fol_preview {
	partial class PhotoAlbumOutputBook {
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.contextMenuStripJpegThumb = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MenuShowJpage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.全て選択ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.全てチェック解除EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.panelPhoto = new System.Windows.Forms.Panel();
			this.panelPhotoList = new System.Windows.Forms.Panel();
			this.buttonClearSortorder = new System.Windows.Forms.Button();
			this.labelSortOrder = new System.Windows.Forms.Label();
			this.comboBoxSortOrder = new System.Windows.Forms.ComboBox();
			this.groupBoxMode = new System.Windows.Forms.GroupBox();
			this.radioButtonPhotoAndDrawing = new System.Windows.Forms.RadioButton();
			this.radioButtonPhoto = new System.Windows.Forms.RadioButton();
			this.buttonPhotoFilterRelease = new System.Windows.Forms.Button();
			this.groupBoxCover = new System.Windows.Forms.GroupBox();
			this.radioButtonWithputCover = new System.Windows.Forms.RadioButton();
			this.radioButtonWithCover = new System.Windows.Forms.RadioButton();
			this.labelForm = new System.Windows.Forms.Label();
			this.comboBoxLayoutType = new System.Windows.Forms.ComboBox();
			this.buttonEnvSetting = new System.Windows.Forms.Button();
			this.labelMove = new System.Windows.Forms.Label();
			this.groupBoxPage = new System.Windows.Forms.GroupBox();
			this.radioButton1SheetaPage = new System.Windows.Forms.RadioButton();
			this.radioButtonNewPage = new System.Windows.Forms.RadioButton();
			this.buttonUnSelectAll = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.textBoxPhotoFilter = new System.Windows.Forms.TextBox();
			this.buttonPhotoFilter = new System.Windows.Forms.Button();
			this.buttonFrontPhoto = new System.Windows.Forms.Button();
			this.buttonBackPhoto = new System.Windows.Forms.Button();
			this.listViewPhoto = new System.Windows.Forms.ListView();
			this.panelPhotoDetail = new System.Windows.Forms.Panel();
			this.panelPhotoInfo = new System.Windows.Forms.Panel();
			this.labelDataInfo = new System.Windows.Forms.Label();
			this.listViewPhotoDetail = new System.Windows.Forms.ListView();
			this.columnPhotographer = new System.Windows.Forms.ColumnHeader();
			this.columnShotDate = new System.Windows.Forms.ColumnHeader();
			this.columnTitle = new System.Windows.Forms.ColumnHeader();
			this.columnComment = new System.Windows.Forms.ColumnHeader();
			this.columnPinNo = new System.Windows.Forms.ColumnHeader();
			this.columnPhotoNo = new System.Windows.Forms.ColumnHeader();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.buttonSaveWithPhoto = new System.Windows.Forms.Button();
			this.buttonLastPage = new System.Windows.Forms.Button();
			this.buttonFirstPage = new System.Windows.Forms.Button();
			this.buttonNextPage = new System.Windows.Forms.Button();
			this.buttonPrevPage = new System.Windows.Forms.Button();
			this.labelPages = new System.Windows.Forms.Label();
			this.comboBoxPage = new System.Windows.Forms.ComboBox();
			this.panelViewMode = new System.Windows.Forms.Panel();
			this.radioButtonPrintLayout = new System.Windows.Forms.RadioButton();
			this.radioButtonScreenFit = new System.Windows.Forms.RadioButton();
			this.buttonUpdatePreview = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panelLayout = new System.Windows.Forms.Panel();
			this.pictureBoxLayout = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStripJpegThumb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.panelPhoto.SuspendLayout();
			this.panelPhotoList.SuspendLayout();
			this.groupBoxMode.SuspendLayout();
			this.groupBoxCover.SuspendLayout();
			this.groupBoxPage.SuspendLayout();
			this.panelPhotoDetail.SuspendLayout();
			this.panelPhotoInfo.SuspendLayout();
			this.panelPreview.SuspendLayout();
			this.panelViewMode.SuspendLayout();
			this.panelLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayout)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuStripJpegThumb
			// 
			this.contextMenuStripJpegThumb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuShowJpage,
			this.toolStripSeparator1,
			this.全て選択ToolStripMenuItem,
			this.全てチェック解除EToolStripMenuItem});
			this.contextMenuStripJpegThumb.Name = "contextMenuStripJpegThumb";
			this.contextMenuStripJpegThumb.Size = new System.Drawing.Size(149, 76);
			// 
			// MenuShowJpage
			// 
			this.MenuShowJpage.Name = "MenuShowJpage";
			this.MenuShowJpage.Size = new System.Drawing.Size(148, 22);
			this.MenuShowJpage.Text = "画像の表示(&D)";
			this.MenuShowJpage.Click += new System.EventHandler(this.MenuShowJpage_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
			// 
			// 全て選択ToolStripMenuItem
			// 
			this.全て選択ToolStripMenuItem.Name = "全て選択ToolStripMenuItem";
			this.全て選択ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.全て選択ToolStripMenuItem.Text = "全て選択(&A)";
			this.全て選択ToolStripMenuItem.Click += new System.EventHandler(this.全て選択ToolStripMenuItem_Click);
			// 
			// 全てチェック解除EToolStripMenuItem
			// 
			this.全てチェック解除EToolStripMenuItem.Name = "全てチェック解除EToolStripMenuItem";
			this.全てチェック解除EToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.全てチェック解除EToolStripMenuItem.Text = "全て解除(&E)";
			this.全てチェック解除EToolStripMenuItem.Click += new System.EventHandler(this.全てチェック解除EToolStripMenuItem_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel1MinSize = 538;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panelPreview);
			this.splitContainer1.Panel2MinSize = 476;
			this.splitContainer1.Size = new System.Drawing.Size(1045, 590);
			this.splitContainer1.SplitterDistance = 545;
			this.splitContainer1.TabIndex = 0;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.panelPhoto);
			this.splitContainer2.Panel1MinSize = 265;
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.panelPhotoDetail);
			this.splitContainer2.Panel2MinSize = 100;
			this.splitContainer2.Size = new System.Drawing.Size(545, 590);
			this.splitContainer2.SplitterDistance = 473;
			this.splitContainer2.TabIndex = 0;
			// 
			// panelPhoto
			// 
			this.panelPhoto.AutoScroll = true;
			this.panelPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPhoto.Controls.Add(this.panelPhotoList);
			this.panelPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPhoto.Location = new System.Drawing.Point(0, 0);
			this.panelPhoto.Name = "panelPhoto";
			this.panelPhoto.Size = new System.Drawing.Size(545, 473);
			this.panelPhoto.TabIndex = 3;
			// 
			// panelPhotoList
			// 
			this.panelPhotoList.AutoScroll = true;
			this.panelPhotoList.Controls.Add(this.buttonClearSortorder);
			this.panelPhotoList.Controls.Add(this.labelSortOrder);
			this.panelPhotoList.Controls.Add(this.comboBoxSortOrder);
			this.panelPhotoList.Controls.Add(this.groupBoxMode);
			this.panelPhotoList.Controls.Add(this.buttonPhotoFilterRelease);
			this.panelPhotoList.Controls.Add(this.groupBoxCover);
			this.panelPhotoList.Controls.Add(this.labelForm);
			this.panelPhotoList.Controls.Add(this.comboBoxLayoutType);
			this.panelPhotoList.Controls.Add(this.buttonEnvSetting);
			this.panelPhotoList.Controls.Add(this.labelMove);
			this.panelPhotoList.Controls.Add(this.groupBoxPage);
			this.panelPhotoList.Controls.Add(this.buttonUnSelectAll);
			this.panelPhotoList.Controls.Add(this.buttonSelectAll);
			this.panelPhotoList.Controls.Add(this.textBoxPhotoFilter);
			this.panelPhotoList.Controls.Add(this.buttonPhotoFilter);
			this.panelPhotoList.Controls.Add(this.buttonFrontPhoto);
			this.panelPhotoList.Controls.Add(this.buttonBackPhoto);
			this.panelPhotoList.Controls.Add(this.listViewPhoto);
			this.panelPhotoList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPhotoList.Location = new System.Drawing.Point(0, 0);
			this.panelPhotoList.Name = "panelPhotoList";
			this.panelPhotoList.Size = new System.Drawing.Size(543, 471);
			this.panelPhotoList.TabIndex = 0;
			// 
			// buttonClearSortorder
			// 
			this.buttonClearSortorder.Location = new System.Drawing.Point(348, 136);
			this.buttonClearSortorder.Name = "buttonClearSortorder";
			this.buttonClearSortorder.Size = new System.Drawing.Size(112, 23);
			this.buttonClearSortorder.TabIndex = 17;
			this.buttonClearSortorder.Text = "Clear sort order";
			this.buttonClearSortorder.UseVisualStyleBackColor = true;
			this.buttonClearSortorder.Click += new System.EventHandler(this.buttonClearSortorder_Click);
			// 
			// labelSortOrder
			// 
			this.labelSortOrder.AutoSize = true;
			this.labelSortOrder.Location = new System.Drawing.Point(7, 142);
			this.labelSortOrder.Name = "labelSortOrder";
			this.labelSortOrder.Size = new System.Drawing.Size(39, 12);
			this.labelSortOrder.TabIndex = 16;
			this.labelSortOrder.Text = "並び順";
			// 
			// comboBoxSortOrder
			// 
			this.comboBoxSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSortOrder.FormattingEnabled = true;
			this.comboBoxSortOrder.Location = new System.Drawing.Point(80, 138);
			this.comboBoxSortOrder.Name = "comboBoxSortOrder";
			this.comboBoxSortOrder.Size = new System.Drawing.Size(250, 20);
			this.comboBoxSortOrder.TabIndex = 15;
			this.comboBoxSortOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortOrder_SelectedIndexChanged);
			// 
			// groupBoxMode
			// 
			this.groupBoxMode.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxMode.Controls.Add(this.radioButtonPhotoAndDrawing);
			this.groupBoxMode.Controls.Add(this.radioButtonPhoto);
			this.groupBoxMode.Location = new System.Drawing.Point(183, 40);
			this.groupBoxMode.Name = "groupBoxMode";
			this.groupBoxMode.Size = new System.Drawing.Size(186, 36);
			this.groupBoxMode.TabIndex = 5;
			this.groupBoxMode.TabStop = false;
			// 
			// radioButtonPhotoAndDrawing
			// 
			this.radioButtonPhotoAndDrawing.AutoSize = true;
			this.radioButtonPhotoAndDrawing.Checked = true;
			this.radioButtonPhotoAndDrawing.Location = new System.Drawing.Point(6, 13);
			this.radioButtonPhotoAndDrawing.Name = "radioButtonPhotoAndDrawing";
			this.radioButtonPhotoAndDrawing.Size = new System.Drawing.Size(83, 16);
			this.radioButtonPhotoAndDrawing.TabIndex = 0;
			this.radioButtonPhotoAndDrawing.TabStop = true;
			this.radioButtonPhotoAndDrawing.Text = "写真＋加筆";
			this.radioButtonPhotoAndDrawing.UseVisualStyleBackColor = true;
			this.radioButtonPhotoAndDrawing.CheckedChanged += new System.EventHandler(this.radioButtonPhotoAndDrawing_CheckedChanged);
			// 
			// radioButtonPhoto
			// 
			this.radioButtonPhoto.AutoSize = true;
			this.radioButtonPhoto.Location = new System.Drawing.Point(105, 13);
			this.radioButtonPhoto.Name = "radioButtonPhoto";
			this.radioButtonPhoto.Size = new System.Drawing.Size(47, 16);
			this.radioButtonPhoto.TabIndex = 1;
			this.radioButtonPhoto.Text = "写真";
			this.radioButtonPhoto.UseVisualStyleBackColor = true;
			this.radioButtonPhoto.CheckedChanged += new System.EventHandler(this.radioButtonPhoto_CheckedChanged);
			// 
			// buttonPhotoFilterRelease
			// 
			this.buttonPhotoFilterRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPhotoFilterRelease.Location = new System.Drawing.Point(451, 79);
			this.buttonPhotoFilterRelease.Name = "buttonPhotoFilterRelease";
			this.buttonPhotoFilterRelease.Size = new System.Drawing.Size(86, 23);
			this.buttonPhotoFilterRelease.TabIndex = 8;
			this.buttonPhotoFilterRelease.Text = "絞り込み解除";
			this.buttonPhotoFilterRelease.UseVisualStyleBackColor = true;
			this.buttonPhotoFilterRelease.Click += new System.EventHandler(this.buttonPhotoFilterRelease_Click);
			// 
			// groupBoxCover
			// 
			this.groupBoxCover.Controls.Add(this.radioButtonWithputCover);
			this.groupBoxCover.Controls.Add(this.radioButtonWithCover);
			this.groupBoxCover.Location = new System.Drawing.Point(255, 3);
			this.groupBoxCover.Name = "groupBoxCover";
			this.groupBoxCover.Size = new System.Drawing.Size(156, 36);
			this.groupBoxCover.TabIndex = 2;
			this.groupBoxCover.TabStop = false;
			this.groupBoxCover.Visible = false;
			// 
			// radioButtonWithputCover
			// 
			this.radioButtonWithputCover.AutoSize = true;
			this.radioButtonWithputCover.Location = new System.Drawing.Point(77, 12);
			this.radioButtonWithputCover.Name = "radioButtonWithputCover";
			this.radioButtonWithputCover.Size = new System.Drawing.Size(66, 16);
			this.radioButtonWithputCover.TabIndex = 1;
			this.radioButtonWithputCover.Text = "表紙なし";
			this.radioButtonWithputCover.UseVisualStyleBackColor = true;
			this.radioButtonWithputCover.CheckedChanged += new System.EventHandler(this.radioButtonWithputCover_CheckedChanged);
			// 
			// radioButtonWithCover
			// 
			this.radioButtonWithCover.AutoSize = true;
			this.radioButtonWithCover.Checked = true;
			this.radioButtonWithCover.Location = new System.Drawing.Point(6, 12);
			this.radioButtonWithCover.Name = "radioButtonWithCover";
			this.radioButtonWithCover.Size = new System.Drawing.Size(65, 16);
			this.radioButtonWithCover.TabIndex = 0;
			this.radioButtonWithCover.TabStop = true;
			this.radioButtonWithCover.Text = "表紙あり";
			this.radioButtonWithCover.UseVisualStyleBackColor = true;
			this.radioButtonWithCover.CheckedChanged += new System.EventHandler(this.radioButtonWithCover_CheckedChanged);
			// 
			// labelForm
			// 
			this.labelForm.Location = new System.Drawing.Point(5, 17);
			this.labelForm.Name = "labelForm";
			this.labelForm.Size = new System.Drawing.Size(116, 14);
			this.labelForm.TabIndex = 0;
			this.labelForm.Text = "写真帳フォーム：";
			this.labelForm.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBoxLayoutType
			// 
			this.comboBoxLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayoutType.FormattingEnabled = true;
			this.comboBoxLayoutType.Location = new System.Drawing.Point(127, 14);
			this.comboBoxLayoutType.Name = "comboBoxLayoutType";
			this.comboBoxLayoutType.Size = new System.Drawing.Size(122, 20);
			this.comboBoxLayoutType.TabIndex = 1;
			this.comboBoxLayoutType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLayoutType_SelectionChangeCommitted);
			// 
			// buttonEnvSetting
			// 
			this.buttonEnvSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEnvSetting.Location = new System.Drawing.Point(413, 12);
			this.buttonEnvSetting.Name = "buttonEnvSetting";
			this.buttonEnvSetting.Size = new System.Drawing.Size(124, 23);
			this.buttonEnvSetting.TabIndex = 3;
			this.buttonEnvSetting.Text = "環境設定";
			this.buttonEnvSetting.UseVisualStyleBackColor = true;
			this.buttonEnvSetting.Click += new System.EventHandler(this.buttonEnvSetting_Click);
			// 
			// labelMove
			// 
			this.labelMove.AutoSize = true;
			this.labelMove.Location = new System.Drawing.Point(180, 113);
			this.labelMove.Name = "labelMove";
			this.labelMove.Size = new System.Drawing.Size(69, 12);
			this.labelMove.TabIndex = 11;
			this.labelMove.Text = "写真の移動：";
			// 
			// groupBoxPage
			// 
			this.groupBoxPage.Controls.Add(this.radioButton1SheetaPage);
			this.groupBoxPage.Controls.Add(this.radioButtonNewPage);
			this.groupBoxPage.Location = new System.Drawing.Point(7, 39);
			this.groupBoxPage.Name = "groupBoxPage";
			this.groupBoxPage.Size = new System.Drawing.Size(170, 36);
			this.groupBoxPage.TabIndex = 4;
			this.groupBoxPage.TabStop = false;
			this.groupBoxPage.Text = "ページ";
			// 
			// radioButton1SheetaPage
			// 
			this.radioButton1SheetaPage.AutoSize = true;
			this.radioButton1SheetaPage.Location = new System.Drawing.Point(81, 14);
			this.radioButton1SheetaPage.Name = "radioButton1SheetaPage";
			this.radioButton1SheetaPage.Size = new System.Drawing.Size(75, 16);
			this.radioButton1SheetaPage.TabIndex = 1;
			this.radioButton1SheetaPage.Text = "シート分割";
			this.radioButton1SheetaPage.UseVisualStyleBackColor = true;
			this.radioButton1SheetaPage.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButtonNewPage
			// 
			this.radioButtonNewPage.AutoSize = true;
			this.radioButtonNewPage.Checked = true;
			this.radioButtonNewPage.Location = new System.Drawing.Point(6, 14);
			this.radioButtonNewPage.Name = "radioButtonNewPage";
			this.radioButtonNewPage.Size = new System.Drawing.Size(59, 16);
			this.radioButtonNewPage.TabIndex = 0;
			this.radioButtonNewPage.TabStop = true;
			this.radioButtonNewPage.Text = "１シート";
			this.radioButtonNewPage.UseVisualStyleBackColor = true;
			this.radioButtonNewPage.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// buttonUnSelectAll
			// 
			this.buttonUnSelectAll.Location = new System.Drawing.Point(88, 108);
			this.buttonUnSelectAll.Name = "buttonUnSelectAll";
			this.buttonUnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.buttonUnSelectAll.TabIndex = 10;
			this.buttonUnSelectAll.Text = "全て解除";
			this.buttonUnSelectAll.UseVisualStyleBackColor = true;
			this.buttonUnSelectAll.Click += new System.EventHandler(this.buttonUnSelectAll_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Location = new System.Drawing.Point(7, 108);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(75, 23);
			this.buttonSelectAll.TabIndex = 9;
			this.buttonSelectAll.Text = "全て選択";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// textBoxPhotoFilter
			// 
			this.textBoxPhotoFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxPhotoFilter.Location = new System.Drawing.Point(99, 81);
			this.textBoxPhotoFilter.Name = "textBoxPhotoFilter";
			this.textBoxPhotoFilter.ReadOnly = true;
			this.textBoxPhotoFilter.Size = new System.Drawing.Size(346, 19);
			this.textBoxPhotoFilter.TabIndex = 7;
			// 
			// buttonPhotoFilter
			// 
			this.buttonPhotoFilter.Location = new System.Drawing.Point(7, 79);
			this.buttonPhotoFilter.Name = "buttonPhotoFilter";
			this.buttonPhotoFilter.Size = new System.Drawing.Size(86, 23);
			this.buttonPhotoFilter.TabIndex = 6;
			this.buttonPhotoFilter.Text = "写真絞り込み";
			this.buttonPhotoFilter.UseVisualStyleBackColor = true;
			this.buttonPhotoFilter.Click += new System.EventHandler(this.buttonPhotoFilter_Click);
			// 
			// buttonFrontPhoto
			// 
			this.buttonFrontPhoto.Location = new System.Drawing.Point(320, 108);
			this.buttonFrontPhoto.Name = "buttonFrontPhoto";
			this.buttonFrontPhoto.Size = new System.Drawing.Size(59, 23);
			this.buttonFrontPhoto.TabIndex = 13;
			this.buttonFrontPhoto.Text = "＞";
			this.toolTip1.SetToolTip(this.buttonFrontPhoto, "写真を前へ移動");
			this.buttonFrontPhoto.UseVisualStyleBackColor = true;
			this.buttonFrontPhoto.Click += new System.EventHandler(this.buttonFrontPhoto_Click);
			// 
			// buttonBackPhoto
			// 
			this.buttonBackPhoto.Location = new System.Drawing.Point(255, 108);
			this.buttonBackPhoto.Name = "buttonBackPhoto";
			this.buttonBackPhoto.Size = new System.Drawing.Size(59, 23);
			this.buttonBackPhoto.TabIndex = 12;
			this.buttonBackPhoto.Text = "＜";
			this.toolTip1.SetToolTip(this.buttonBackPhoto, "写真を後ろへ移動");
			this.buttonBackPhoto.UseVisualStyleBackColor = true;
			this.buttonBackPhoto.Click += new System.EventHandler(this.buttonBackPhoto_Click);
			// 
			// listViewPhoto
			// 
			this.listViewPhoto.AllowDrop = true;
			this.listViewPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewPhoto.CheckBoxes = true;
			this.listViewPhoto.Location = new System.Drawing.Point(7, 164);
			this.listViewPhoto.MinimumSize = new System.Drawing.Size(25, 25);
			this.listViewPhoto.MultiSelect = false;
			this.listViewPhoto.Name = "listViewPhoto";
			this.listViewPhoto.Size = new System.Drawing.Size(530, 302);
			this.listViewPhoto.TabIndex = 14;
			this.listViewPhoto.UseCompatibleStateImageBehavior = false;
			this.listViewPhoto.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewPhoto_ItemCheck);
			this.listViewPhoto.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPhoto_ItemDrag);
			this.listViewPhoto.SelectedIndexChanged += new System.EventHandler(this.listViewPhoto_SelectedIndexChanged);
			this.listViewPhoto.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewPhoto_DragDrop);
			this.listViewPhoto.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewPhoto_DragEnter);
			this.listViewPhoto.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewPhoto_DragOver);
			this.listViewPhoto.DragLeave += new System.EventHandler(this.listViewPhoto_DragLeave);
			this.listViewPhoto.DoubleClick += new System.EventHandler(this.listViewPhoto_DoubleClick);
			this.listViewPhoto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewPhoto_MouseDown);
			// 
			// panelPhotoDetail
			// 
			this.panelPhotoDetail.AutoScroll = true;
			this.panelPhotoDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPhotoDetail.Controls.Add(this.panelPhotoInfo);
			this.panelPhotoDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPhotoDetail.Location = new System.Drawing.Point(0, 0);
			this.panelPhotoDetail.Name = "panelPhotoDetail";
			this.panelPhotoDetail.Size = new System.Drawing.Size(545, 113);
			this.panelPhotoDetail.TabIndex = 2;
			// 
			// panelPhotoInfo
			// 
			this.panelPhotoInfo.AutoScroll = true;
			this.panelPhotoInfo.Controls.Add(this.labelDataInfo);
			this.panelPhotoInfo.Controls.Add(this.listViewPhotoDetail);
			this.panelPhotoInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPhotoInfo.Location = new System.Drawing.Point(0, 0);
			this.panelPhotoInfo.Name = "panelPhotoInfo";
			this.panelPhotoInfo.Size = new System.Drawing.Size(543, 111);
			this.panelPhotoInfo.TabIndex = 0;
			// 
			// labelDataInfo
			// 
			this.labelDataInfo.AutoSize = true;
			this.labelDataInfo.Location = new System.Drawing.Point(5, 11);
			this.labelDataInfo.Name = "labelDataInfo";
			this.labelDataInfo.Size = new System.Drawing.Size(53, 12);
			this.labelDataInfo.TabIndex = 1;
			this.labelDataInfo.Text = "写真情報";
			// 
			// listViewPhotoDetail
			// 
			this.listViewPhotoDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewPhotoDetail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnPhotographer,
			this.columnShotDate,
			this.columnTitle,
			this.columnComment,
			this.columnPinNo,
			this.columnPhotoNo});
			this.listViewPhotoDetail.FullRowSelect = true;
			this.listViewPhotoDetail.Location = new System.Drawing.Point(7, 26);
			this.listViewPhotoDetail.MultiSelect = false;
			this.listViewPhotoDetail.Name = "listViewPhotoDetail";
			this.listViewPhotoDetail.Size = new System.Drawing.Size(530, 76);
			this.listViewPhotoDetail.TabIndex = 0;
			this.listViewPhotoDetail.UseCompatibleStateImageBehavior = false;
			this.listViewPhotoDetail.View = System.Windows.Forms.View.Details;
			// 
			// columnPhotographer
			// 
			this.columnPhotographer.Text = "撮影者";
			this.columnPhotographer.Width = 80;
			// 
			// columnShotDate
			// 
			this.columnShotDate.Text = "撮影日";
			this.columnShotDate.Width = 120;
			// 
			// columnTitle
			// 
			this.columnTitle.Text = "タイトル";
			this.columnTitle.Width = 169;
			// 
			// columnComment
			// 
			this.columnComment.Text = "コメント";
			this.columnComment.Width = 120;
			// 
			// columnPinNo
			// 
			this.columnPinNo.Text = "ピン名";
			// 
			// columnPhotoNo
			// 
			this.columnPhotoNo.Text = "写真番号";
			// 
			// panelPreview
			// 
			this.panelPreview.AutoScroll = true;
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPreview.Controls.Add(this.buttonSaveWithPhoto);
			this.panelPreview.Controls.Add(this.buttonLastPage);
			this.panelPreview.Controls.Add(this.buttonFirstPage);
			this.panelPreview.Controls.Add(this.buttonNextPage);
			this.panelPreview.Controls.Add(this.buttonPrevPage);
			this.panelPreview.Controls.Add(this.labelPages);
			this.panelPreview.Controls.Add(this.comboBoxPage);
			this.panelPreview.Controls.Add(this.panelViewMode);
			this.panelPreview.Controls.Add(this.buttonUpdatePreview);
			this.panelPreview.Controls.Add(this.buttonSave);
			this.panelPreview.Controls.Add(this.buttonClose);
			this.panelPreview.Controls.Add(this.panelLayout);
			this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPreview.Location = new System.Drawing.Point(0, 0);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(496, 590);
			this.panelPreview.TabIndex = 0;
			// 
			// buttonSaveWithPhoto
			// 
			this.buttonSaveWithPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveWithPhoto.Location = new System.Drawing.Point(295, 45);
			this.buttonSaveWithPhoto.Name = "buttonSaveWithPhoto";
			this.buttonSaveWithPhoto.Size = new System.Drawing.Size(192, 23);
			this.buttonSaveWithPhoto.TabIndex = 8;
			this.buttonSaveWithPhoto.Text = "写真帳と写真保存";
			this.buttonSaveWithPhoto.UseVisualStyleBackColor = true;
			this.buttonSaveWithPhoto.Click += new System.EventHandler(this.buttonSaveWithPhoto_Click);
			// 
			// buttonLastPage
			// 
			this.buttonLastPage.Location = new System.Drawing.Point(144, 12);
			this.buttonLastPage.Name = "buttonLastPage";
			this.buttonLastPage.Size = new System.Drawing.Size(39, 23);
			this.buttonLastPage.TabIndex = 3;
			this.buttonLastPage.Text = "＞|";
			this.toolTip1.SetToolTip(this.buttonLastPage, "最終ページを表示");
			this.buttonLastPage.UseVisualStyleBackColor = true;
			this.buttonLastPage.Click += new System.EventHandler(this.buttonLastPage_Click);
			// 
			// buttonFirstPage
			// 
			this.buttonFirstPage.Location = new System.Drawing.Point(9, 12);
			this.buttonFirstPage.Name = "buttonFirstPage";
			this.buttonFirstPage.Size = new System.Drawing.Size(39, 23);
			this.buttonFirstPage.TabIndex = 0;
			this.buttonFirstPage.Text = "|＜";
			this.toolTip1.SetToolTip(this.buttonFirstPage, "先頭ページを表示");
			this.buttonFirstPage.UseVisualStyleBackColor = true;
			this.buttonFirstPage.Click += new System.EventHandler(this.buttonFirstPage_Click);
			// 
			// buttonNextPage
			// 
			this.buttonNextPage.Location = new System.Drawing.Point(99, 12);
			this.buttonNextPage.Name = "buttonNextPage";
			this.buttonNextPage.Size = new System.Drawing.Size(39, 23);
			this.buttonNextPage.TabIndex = 2;
			this.buttonNextPage.Text = "＞";
			this.toolTip1.SetToolTip(this.buttonNextPage, "次ページを表示");
			this.buttonNextPage.UseVisualStyleBackColor = true;
			this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click);
			// 
			// buttonPrevPage
			// 
			this.buttonPrevPage.Location = new System.Drawing.Point(54, 12);
			this.buttonPrevPage.Name = "buttonPrevPage";
			this.buttonPrevPage.Size = new System.Drawing.Size(39, 23);
			this.buttonPrevPage.TabIndex = 1;
			this.buttonPrevPage.Text = "＜";
			this.toolTip1.SetToolTip(this.buttonPrevPage, "前ページを表示");
			this.buttonPrevPage.UseVisualStyleBackColor = true;
			this.buttonPrevPage.Click += new System.EventHandler(this.buttonPrevPage_Click);
			// 
			// labelPages
			// 
			this.labelPages.AutoSize = true;
			this.labelPages.Location = new System.Drawing.Point(243, 22);
			this.labelPages.Name = "labelPages";
			this.labelPages.Size = new System.Drawing.Size(53, 12);
			this.labelPages.TabIndex = 5;
			this.labelPages.Text = "/99ページ";
			// 
			// comboBoxPage
			// 
			this.comboBoxPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPage.FormattingEnabled = true;
			this.comboBoxPage.Location = new System.Drawing.Point(189, 14);
			this.comboBoxPage.Name = "comboBoxPage";
			this.comboBoxPage.Size = new System.Drawing.Size(48, 20);
			this.comboBoxPage.TabIndex = 4;
			this.comboBoxPage.SelectedValueChanged += new System.EventHandler(this.comboBoxPage_SelectedValueChanged);
			// 
			// panelViewMode
			// 
			this.panelViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelViewMode.Controls.Add(this.radioButtonPrintLayout);
			this.panelViewMode.Controls.Add(this.radioButtonScreenFit);
			this.panelViewMode.Location = new System.Drawing.Point(302, 12);
			this.panelViewMode.Name = "panelViewMode";
			this.panelViewMode.Size = new System.Drawing.Size(190, 27);
			this.panelViewMode.TabIndex = 10;
			// 
			// radioButtonPrintLayout
			// 
			this.radioButtonPrintLayout.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonPrintLayout.Location = new System.Drawing.Point(99, -1);
			this.radioButtonPrintLayout.Name = "radioButtonPrintLayout";
			this.radioButtonPrintLayout.Size = new System.Drawing.Size(84, 23);
			this.radioButtonPrintLayout.TabIndex = 1;
			this.radioButtonPrintLayout.Text = "印刷レイアウト";
			this.radioButtonPrintLayout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioButtonPrintLayout.UseVisualStyleBackColor = true;
			this.radioButtonPrintLayout.CheckedChanged += new System.EventHandler(this.radioButtonPrintLayout_CheckedChanged);
			// 
			// radioButtonScreenFit
			// 
			this.radioButtonScreenFit.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonScreenFit.Location = new System.Drawing.Point(0, -1);
			this.radioButtonScreenFit.Name = "radioButtonScreenFit";
			this.radioButtonScreenFit.Size = new System.Drawing.Size(97, 23);
			this.radioButtonScreenFit.TabIndex = 0;
			this.radioButtonScreenFit.Text = "画面にフィット";
			this.radioButtonScreenFit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioButtonScreenFit.UseVisualStyleBackColor = true;
			this.radioButtonScreenFit.CheckedChanged += new System.EventHandler(this.radioButtonScreenFit_CheckedChanged);
			// 
			// buttonUpdatePreview
			// 
			this.buttonUpdatePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonUpdatePreview.BackColor = System.Drawing.SystemColors.Control;
			this.buttonUpdatePreview.ForeColor = System.Drawing.SystemColors.ControlText;
			this.buttonUpdatePreview.Location = new System.Drawing.Point(21, 45);
			this.buttonUpdatePreview.Name = "buttonUpdatePreview";
			this.buttonUpdatePreview.Size = new System.Drawing.Size(131, 23);
			this.buttonUpdatePreview.TabIndex = 6;
			this.buttonUpdatePreview.Text = "プレビュー更新";
			this.buttonUpdatePreview.UseVisualStyleBackColor = true;
			this.buttonUpdatePreview.Click += new System.EventHandler(this.buttonUpdatePreview_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(158, 45);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(131, 23);
			this.buttonSave.TabIndex = 7;
			this.buttonSave.Text = "写真帳保存";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(410, 557);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 10;
			this.buttonClose.Text = "閉じる";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// panelLayout
			// 
			this.panelLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelLayout.AutoScroll = true;
			this.panelLayout.Controls.Add(this.pictureBoxLayout);
			this.panelLayout.Location = new System.Drawing.Point(9, 74);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(476, 477);
			this.panelLayout.TabIndex = 9;
			this.panelLayout.MouseEnter += new System.EventHandler(this.panelLayout_MouseEnter);
			// 
			// pictureBoxLayout
			// 
			this.pictureBoxLayout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxLayout.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxLayout.Name = "pictureBoxLayout";
			this.pictureBoxLayout.Size = new System.Drawing.Size(100, 100);
			this.pictureBoxLayout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxLayout.TabIndex = 0;
			this.pictureBoxLayout.TabStop = false;
			this.pictureBoxLayout.MouseEnter += new System.EventHandler(this.pictureBoxLayout_MouseEnter);
			// 
			// PhotoAlbumOutputBook
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(1045, 590);
			this.ClientSize = new System.Drawing.Size(1046, 569);
			this.Controls.Add(this.splitContainer1);
			this.Name = "PhotoAlbumOutputBook";
			this.Text = "写真帳出力";
			this.contextMenuStripJpegThumb.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.panelPhoto.ResumeLayout(false);
			this.panelPhotoList.ResumeLayout(false);
			this.panelPhotoList.PerformLayout();
			this.groupBoxMode.ResumeLayout(false);
			this.groupBoxMode.PerformLayout();
			this.groupBoxCover.ResumeLayout(false);
			this.groupBoxCover.PerformLayout();
			this.groupBoxPage.ResumeLayout(false);
			this.groupBoxPage.PerformLayout();
			this.panelPhotoDetail.ResumeLayout(false);
			this.panelPhotoInfo.ResumeLayout(false);
			this.panelPhotoInfo.PerformLayout();
			this.panelPreview.ResumeLayout(false);
			this.panelPreview.PerformLayout();
			this.panelViewMode.ResumeLayout(false);
			this.panelLayout.ResumeLayout(false);
			this.panelLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayout)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.Button buttonUpdatePreview;
		protected System.Windows.Forms.Button buttonSave;
		protected System.Windows.Forms.Button buttonClose;
		protected System.Windows.Forms.Button buttonNextPage;
		protected System.Windows.Forms.Button buttonPrevPage;
		protected System.Windows.Forms.ComboBox comboBoxPage;
		protected System.Windows.Forms.ContextMenuStrip contextMenuStripJpegThumb;
		protected System.Windows.Forms.Button buttonFirstPage;
		protected System.Windows.Forms.Button buttonLastPage;
		protected System.Windows.Forms.ColumnHeader columnPhotographer;
		protected System.Windows.Forms.ColumnHeader columnShotDate;
		protected System.Windows.Forms.ColumnHeader columnTitle;
		protected System.Windows.Forms.ColumnHeader columnComment;
		protected System.Windows.Forms.ColumnHeader columnPinNo;
		protected System.Windows.Forms.ColumnHeader columnPhotoNo;
		protected System.Windows.Forms.Label labelDataInfo;
		protected System.Windows.Forms.Label labelForm;
		protected System.Windows.Forms.ComboBox comboBoxLayoutType;
		protected System.Windows.Forms.Button buttonEnvSetting;
		protected System.Windows.Forms.Button buttonUnSelectAll;
		protected System.Windows.Forms.Button buttonSelectAll;
		protected System.Windows.Forms.GroupBox groupBoxMode;
		protected System.Windows.Forms.Button buttonPhotoFilterRelease;
		protected System.Windows.Forms.Button buttonPhotoFilter;
		protected System.Windows.Forms.Button buttonFrontPhoto;
		protected System.Windows.Forms.Button buttonBackPhoto;
		protected System.Windows.Forms.Label labelMove;
		protected System.Windows.Forms.SplitContainer splitContainer1;
		protected System.Windows.Forms.SplitContainer splitContainer2;
		protected System.Windows.Forms.Panel panelPhotoDetail;
		protected System.Windows.Forms.Panel panelPreview;
		protected System.Windows.Forms.Label labelPages;
		protected System.Windows.Forms.Panel panelLayout;
		protected System.Windows.Forms.PictureBox pictureBoxLayout;
		protected System.Windows.Forms.ToolStripMenuItem MenuShowJpage;
		protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		protected System.Windows.Forms.ToolStripMenuItem 全て選択ToolStripMenuItem;
		protected System.Windows.Forms.ToolStripMenuItem 全てチェック解除EToolStripMenuItem;
		protected System.Windows.Forms.Panel panelViewMode;
		protected System.Windows.Forms.RadioButton radioButtonPrintLayout;
		protected System.Windows.Forms.RadioButton radioButtonScreenFit;
		protected System.Windows.Forms.ToolTip toolTip1;
		protected System.Windows.Forms.Panel panelPhotoInfo;
		protected System.Windows.Forms.ListView listViewPhotoDetail;
		protected System.Windows.Forms.Panel panelPhoto;
		protected System.Windows.Forms.Panel panelPhotoList;
		protected System.Windows.Forms.RadioButton radioButtonPhotoAndDrawing;
		protected System.Windows.Forms.RadioButton radioButtonPhoto;
		protected System.Windows.Forms.TextBox textBoxPhotoFilter;
		protected System.Windows.Forms.ListView listViewPhoto;
		private System.Windows.Forms.GroupBox groupBoxCover;
		private System.Windows.Forms.RadioButton radioButtonWithputCover;
		private System.Windows.Forms.RadioButton radioButtonWithCover;
		private System.Windows.Forms.GroupBox groupBoxPage;
		private System.Windows.Forms.RadioButton radioButton1SheetaPage;
		private System.Windows.Forms.RadioButton radioButtonNewPage;
		protected System.Windows.Forms.Button buttonSaveWithPhoto;
		private System.Windows.Forms.Label labelSortOrder;
		protected System.Windows.Forms.ComboBox comboBoxSortOrder;
		private System.Windows.Forms.Button buttonClearSortorder;
	}
}
