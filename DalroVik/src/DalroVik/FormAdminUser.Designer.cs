namespace DalroVik
{
    partial class FormAdminUser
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdminUser));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.所属の追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.所属名の変更ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ユーザーの追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ユーザー情報の編集ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonAddCsvUser = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonCsvOut = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.treeViewSection = new System.Windows.Forms.TreeView();
            this.buttonModifyCsvUser = new System.Windows.Forms.Button();
            this.buttonServerSynchronism = new System.Windows.Forms.Button();
            this.listViewSearchResult = new ListViewNF();
            this.columnHeaderSearchId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchKana = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchMail = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchAuth = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchPost = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAccessLog = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchLimit = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchSection = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuClearSearchArea = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCloseSearchArea = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewUser = new ListViewNF();
            this.columnId = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnKana = new System.Windows.Forms.ColumnHeader();
            this.columnMail = new System.Windows.Forms.ColumnHeader();
            this.columnAutho = new System.Windows.Forms.ColumnHeader();
            this.columnPost = new System.Windows.Forms.ColumnHeader();
            this.columnAccessLog = new System.Windows.Forms.ColumnHeader();
            this.columnLimit = new System.Windows.Forms.ColumnHeader();
            this.columnBikou = new System.Windows.Forms.ColumnHeader();
            this.splitContainerSearch = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainerList = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddSection = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelSection = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEditUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelUser = new System.Windows.Forms.ToolStripButton();
            this.IdCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAddUser = new System.Windows.Forms.ToolStripButton();
            this.columnProject = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSearch)).BeginInit();
            this.splitContainerSearch.Panel2.SuspendLayout();
            this.splitContainerSearch.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerList)).BeginInit();
            this.splitContainerList.Panel1.SuspendLayout();
            this.splitContainerList.Panel2.SuspendLayout();
            this.splitContainerList.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.所属の追加ToolStripMenuItem,
            this.所属名の変更ToolStripMenuItem,
            this.削除ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(217, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 所属の追加ToolStripMenuItem
            // 
            this.所属の追加ToolStripMenuItem.Name = "所属の追加ToolStripMenuItem";
            this.所属の追加ToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.所属の追加ToolStripMenuItem.Text = "ユーザー管理グループの作成";
            this.所属の追加ToolStripMenuItem.Click += new System.EventHandler(this.所属の追加ToolStripMenuItem_Click);
            // 
            // 所属名の変更ToolStripMenuItem
            // 
            this.所属名の変更ToolStripMenuItem.Name = "所属名の変更ToolStripMenuItem";
            this.所属名の変更ToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.所属名の変更ToolStripMenuItem.Text = "ユーザー管理グループ名の変更";
            this.所属名の変更ToolStripMenuItem.Click += new System.EventHandler(this.所属名の変更ToolStripMenuItem_Click);
            // 
            // 削除ToolStripMenuItem
            // 
            this.削除ToolStripMenuItem.Name = "削除ToolStripMenuItem";
            this.削除ToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.削除ToolStripMenuItem.Text = "ユーザー管理グループの削除";
            this.削除ToolStripMenuItem.Click += new System.EventHandler(this.削除ToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ユーザーの追加ToolStripMenuItem,
            this.ユーザー情報の編集ToolStripMenuItem,
            this.ManuSelectAll,
            this.削除ToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(169, 92);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // ユーザーの追加ToolStripMenuItem
            // 
            this.ユーザーの追加ToolStripMenuItem.Name = "ユーザーの追加ToolStripMenuItem";
            this.ユーザーの追加ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ユーザーの追加ToolStripMenuItem.Text = "ユーザーの登録";
            this.ユーザーの追加ToolStripMenuItem.Click += new System.EventHandler(this.ユーザの追加ToolStripMenuItem_Click);
            // 
            // ユーザー情報の編集ToolStripMenuItem
            // 
            this.ユーザー情報の編集ToolStripMenuItem.Name = "ユーザー情報の編集ToolStripMenuItem";
            this.ユーザー情報の編集ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ユーザー情報の編集ToolStripMenuItem.Text = "ユーザー情報の編集";
            this.ユーザー情報の編集ToolStripMenuItem.Click += new System.EventHandler(this.ユーザ情報の編集ToolStripMenuItem_Click);
            // 
            // ManuSelectAll
            // 
            this.ManuSelectAll.Name = "ManuSelectAll";
            this.ManuSelectAll.Size = new System.Drawing.Size(168, 22);
            this.ManuSelectAll.Text = "全て選択";
            this.ManuSelectAll.Click += new System.EventHandler(this.ManuSelectAll_Click);
            // 
            // 削除ToolStripMenuItem1
            // 
            this.削除ToolStripMenuItem1.Name = "削除ToolStripMenuItem1";
            this.削除ToolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
            this.削除ToolStripMenuItem1.Text = "ユーザーの削除";
            this.削除ToolStripMenuItem1.Click += new System.EventHandler(this.削除ToolStripMenuItem1_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(677, 384);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.button7_Click);
            // 
            // buttonAddCsvUser
            // 
            this.buttonAddCsvUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddCsvUser.Location = new System.Drawing.Point(6, 384);
            this.buttonAddCsvUser.Name = "buttonAddCsvUser";
            this.buttonAddCsvUser.Size = new System.Drawing.Size(176, 23);
            this.buttonAddCsvUser.TabIndex = 0;
            this.buttonAddCsvUser.Text = "新規ユーザーの一括登録";
            this.toolTip1.SetToolTip(this.buttonAddCsvUser, "CSVファイルからユーザーを新規に登録します。");
            this.buttonAddCsvUser.UseVisualStyleBackColor = true;
            this.buttonAddCsvUser.Click += new System.EventHandler(this.button8_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSearch.Location = new System.Drawing.Point(481, 384);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 3;
            this.buttonSearch.Text = "検索";
            this.toolTip1.SetToolTip(this.buttonSearch, "任意のキーワードでユーザーの検索を行います。");
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonCsvOut
            // 
            this.buttonCsvOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCsvOut.Location = new System.Drawing.Point(400, 384);
            this.buttonCsvOut.Name = "buttonCsvOut";
            this.buttonCsvOut.Size = new System.Drawing.Size(75, 23);
            this.buttonCsvOut.TabIndex = 2;
            this.buttonCsvOut.Text = "CSV出力";
            this.toolTip1.SetToolTip(this.buttonCsvOut, "ユーザー一覧をCSVファイルに出力します。");
            this.buttonCsvOut.UseVisualStyleBackColor = true;
            this.buttonCsvOut.Click += new System.EventHandler(this.button2_Click);
            // 
            // treeViewSection
            // 
            this.treeViewSection.AllowDrop = true;
            this.treeViewSection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewSection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewSection.HideSelection = false;
            this.treeViewSection.LabelEdit = true;
            this.treeViewSection.Location = new System.Drawing.Point(-1, 33);
            this.treeViewSection.Name = "treeViewSection";
            this.treeViewSection.Size = new System.Drawing.Size(202, 343);
            this.treeViewSection.TabIndex = 6;
            this.toolTip1.SetToolTip(this.treeViewSection, "ユーザの管理グループを階層表示します。");
            this.treeViewSection.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewSection_BeforeLabelEdit);
            this.treeViewSection.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewSection_AfterLabelEdit);
            this.treeViewSection.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSection_AfterSelect);
            this.treeViewSection.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewSection_DragDrop);
            this.treeViewSection.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewSection_DragEnter);
            this.treeViewSection.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewSection_DragOver);
            this.treeViewSection.DragLeave += new System.EventHandler(this.treeViewSection_DragLeave);
            this.treeViewSection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewSection_MouseDown);
            // 
            // buttonModifyCsvUser
            // 
            this.buttonModifyCsvUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonModifyCsvUser.Location = new System.Drawing.Point(188, 384);
            this.buttonModifyCsvUser.Name = "buttonModifyCsvUser";
            this.buttonModifyCsvUser.Size = new System.Drawing.Size(210, 23);
            this.buttonModifyCsvUser.TabIndex = 1;
            this.buttonModifyCsvUser.Text = "既存ユーザーの一括修正";
            this.toolTip1.SetToolTip(this.buttonModifyCsvUser, "CSVファイルから既存ユーザーを一括して修正します。");
            this.buttonModifyCsvUser.UseVisualStyleBackColor = true;
            this.buttonModifyCsvUser.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // buttonServerSynchronism
            // 
            this.buttonServerSynchronism.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonServerSynchronism.BackgroundImage = global::DalroVik.Properties.Resources.RefreshArrow_Blue_32x32_72;
            this.buttonServerSynchronism.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonServerSynchronism.Location = new System.Drawing.Point(562, 384);
            this.buttonServerSynchronism.Name = "buttonServerSynchronism";
            this.buttonServerSynchronism.Size = new System.Drawing.Size(47, 23);
            this.buttonServerSynchronism.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonServerSynchronism, "サーバーと同期");
            this.buttonServerSynchronism.UseVisualStyleBackColor = true;
            this.buttonServerSynchronism.Click += new System.EventHandler(this.buttonServerSynchronism_Click);
            // 
            // listViewSearchResult
            // 
            this.listViewSearchResult.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewSearchResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSearchResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSearchId,
            this.columnHeaderSearchName,
            this.columnHeaderSearchKana,
            this.columnHeaderSearchMail,
            this.columnHeaderSearchAuth,
            this.columnHeaderSearchPost,
            this.columnHeaderAccessLog,
            this.columnHeaderSearchLimit,
            this.columnHeaderSearchSection});
            this.listViewSearchResult.ContextMenuStrip = this.contextMenuStrip3;
            this.listViewSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSearchResult.FullRowSelect = true;
            this.listViewSearchResult.GridLines = true;
            this.listViewSearchResult.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewSearchResult.HideSelection = false;
            this.listViewSearchResult.Location = new System.Drawing.Point(3, 3);
            this.listViewSearchResult.MultiSelect = false;
            this.listViewSearchResult.Name = "listViewSearchResult";
            this.listViewSearchResult.Size = new System.Drawing.Size(250, 32);
            this.listViewSearchResult.TabIndex = 2;
            this.toolTip1.SetToolTip(this.listViewSearchResult, "検索結果のリスト");
            this.listViewSearchResult.UseCompatibleStateImageBehavior = false;
            this.listViewSearchResult.View = System.Windows.Forms.View.Details;
            this.listViewSearchResult.Click += new System.EventHandler(this.listViewSearchResult_Click);
            // 
            // columnHeaderSearchId
            // 
            this.columnHeaderSearchId.Text = "ユーザーID";
            this.columnHeaderSearchId.Width = 100;
            // 
            // columnHeaderSearchName
            // 
            this.columnHeaderSearchName.Text = "ユーザー名";
            this.columnHeaderSearchName.Width = 120;
            // 
            // columnHeaderSearchKana
            // 
            this.columnHeaderSearchKana.Text = "氏名カナ";
            this.columnHeaderSearchKana.Width = 100;
            // 
            // columnHeaderSearchMail
            // 
            this.columnHeaderSearchMail.Text = "電子メールアドレス";
            this.columnHeaderSearchMail.Width = 100;
            // 
            // columnHeaderSearchAuth
            // 
            this.columnHeaderSearchAuth.Text = "利用者権限";
            this.columnHeaderSearchAuth.Width = 80;
            // 
            // columnHeaderSearchPost
            // 
            this.columnHeaderSearchPost.Text = "役職";
            this.columnHeaderSearchPost.Width = 80;
            // 
            // columnHeaderAccessLog
            // 
            this.columnHeaderAccessLog.Text = "最終サインイン";
            this.columnHeaderAccessLog.Width = 80;
            // 
            // columnHeaderSearchLimit
            // 
            this.columnHeaderSearchLimit.Text = "有効期限";
            // 
            // columnHeaderSearchSection
            // 
            this.columnHeaderSearchSection.Text = "ユーザ管理グループ";
            this.columnHeaderSearchSection.Width = 100;
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuClearSearchArea,
            this.MenuCloseSearchArea});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(188, 48);
            // 
            // MenuClearSearchArea
            // 
            this.MenuClearSearchArea.Name = "MenuClearSearchArea";
            this.MenuClearSearchArea.Size = new System.Drawing.Size(187, 22);
            this.MenuClearSearchArea.Text = "検索結果をクリア";
            this.MenuClearSearchArea.Click += new System.EventHandler(this.MenuClearSearchArea_Click);
            // 
            // MenuCloseSearchArea
            // 
            this.MenuCloseSearchArea.Name = "MenuCloseSearchArea";
            this.MenuCloseSearchArea.Size = new System.Drawing.Size(187, 22);
            this.MenuCloseSearchArea.Text = "検索結果エリアを閉じる";
            this.MenuCloseSearchArea.Click += new System.EventHandler(this.MenuCloseSearchArea_Click);
            // 
            // listViewUser
            // 
            this.listViewUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnId,
            this.columnName,
            this.columnKana,
            this.columnMail,
            this.columnAutho,
            this.columnPost,
            this.columnAccessLog,
            this.columnLimit,
            this.columnBikou,
            this.columnProject});
            this.listViewUser.ContextMenuStrip = this.contextMenuStrip2;
            this.listViewUser.FullRowSelect = true;
            this.listViewUser.GridLines = true;
            this.listViewUser.HideSelection = false;
            this.listViewUser.Location = new System.Drawing.Point(-1, 33);
            this.listViewUser.Name = "listViewUser";
            this.listViewUser.Size = new System.Drawing.Size(555, 343);
            this.listViewUser.TabIndex = 7;
            this.toolTip1.SetToolTip(this.listViewUser, "ユーザ管理グループごとの登録ユーザのリストです。");
            this.listViewUser.UseCompatibleStateImageBehavior = false;
            this.listViewUser.View = System.Windows.Forms.View.Details;
            this.listViewUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUser_ColumnClick);
            this.listViewUser.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewUser_ItemDrag);
            this.listViewUser.SelectedIndexChanged += new System.EventHandler(this.listViewUser_SelectedIndexChanged);
            this.listViewUser.DoubleClick += new System.EventHandler(this.listViewUser_DoubleClick);
            // 
            // columnId
            // 
            this.columnId.Text = "ユーザーID";
            this.columnId.Width = 204;
            // 
            // columnName
            // 
            this.columnName.Text = "ユーザー名";
            this.columnName.Width = 120;
            // 
            // columnKana
            // 
            this.columnKana.Text = "氏名カナ";
            // 
            // columnMail
            // 
            this.columnMail.Text = "電子メールアドレス";
            this.columnMail.Width = 108;
            // 
            // columnAutho
            // 
            this.columnAutho.Text = "利用者権限";
            // 
            // columnPost
            // 
            this.columnPost.Text = "利用者役職";
            // 
            // columnAccessLog
            // 
            this.columnAccessLog.Text = "最終サインイン";
            this.columnAccessLog.Width = 80;
            // 
            // columnLimit
            // 
            this.columnLimit.Text = "有効期限";
            this.columnLimit.Width = 100;
            // 
            // columnBikou
            // 
            this.columnBikou.Text = "所属";
            this.columnBikou.Width = 100;
            // 
            // splitContainerSearch
            // 
            this.splitContainerSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerSearch.Location = new System.Drawing.Point(382, 269);
            this.splitContainerSearch.Name = "splitContainerSearch";
            this.splitContainerSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerSearch.Panel2
            // 
            this.splitContainerSearch.Panel2.Controls.Add(this.tabControl1);
            this.splitContainerSearch.Size = new System.Drawing.Size(264, 132);
            this.splitContainerSearch.SplitterDistance = 64;
            this.splitContainerSearch.TabIndex = 8;
            this.splitContainerSearch.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(264, 64);
            this.tabControl1.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listViewSearchResult);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(256, 38);
            this.tabPage1.TabIndex = 10;
            this.tabPage1.Text = "検索結果";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainerList
            // 
            this.splitContainerList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerList.Location = new System.Drawing.Point(0, 0);
            this.splitContainerList.Name = "splitContainerList";
            // 
            // splitContainerList.Panel1
            // 
            this.splitContainerList.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainerList.Panel1.Controls.Add(this.treeViewSection);
            // 
            // splitContainerList.Panel2
            // 
            this.splitContainerList.Panel2.Controls.Add(this.listViewUser);
            this.splitContainerList.Panel2.Controls.Add(this.toolStrip2);
            this.splitContainerList.Size = new System.Drawing.Size(764, 378);
            this.splitContainerList.SplitterDistance = 204;
            this.splitContainerList.TabIndex = 11;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator1,
            this.toolStripButtonAddSection,
            this.toolStripButtonDelSection});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(201, 30);
            this.toolStrip1.TabIndex = 12;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabel1.Size = new System.Drawing.Size(103, 27);
            this.toolStripLabel1.Text = "ユーザー管理グループ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // toolStripButtonAddSection
            // 
            this.toolStripButtonAddSection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddSection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddSection.Name = "toolStripButtonAddSection";
            this.toolStripButtonAddSection.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonAddSection.Size = new System.Drawing.Size(35, 27);
            this.toolStripButtonAddSection.Text = "追加";
            this.toolStripButtonAddSection.Click += new System.EventHandler(this.toolStripButtonAddSection_Click);
            // 
            // toolStripButtonDelSection
            // 
            this.toolStripButtonDelSection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelSection.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelSection.Image")));
            this.toolStripButtonDelSection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelSection.Name = "toolStripButtonDelSection";
            this.toolStripButtonDelSection.Size = new System.Drawing.Size(35, 27);
            this.toolStripButtonDelSection.Text = "削除";
            this.toolStripButtonDelSection.Click += new System.EventHandler(this.toolStripButtonDelSection_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.CanOverflow = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelName,
            this.toolStripSeparator2,
            this.toolStripButtonEditUser,
            this.toolStripButtonDelUser,
            this.IdCount,
            this.toolStripButtonAddUser});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(552, 34);
            this.toolStrip2.TabIndex = 13;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabelName
            // 
            this.toolStripLabelName.Name = "toolStripLabelName";
            this.toolStripLabelName.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabelName.Size = new System.Drawing.Size(103, 31);
            this.toolStripLabelName.Text = "ユーザー管理グループ";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 34);
            // 
            // toolStripButtonEditUser
            // 
            this.toolStripButtonEditUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonEditUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonEditUser.Enabled = false;
            this.toolStripButtonEditUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditUser.Name = "toolStripButtonEditUser";
            this.toolStripButtonEditUser.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonEditUser.Size = new System.Drawing.Size(35, 31);
            this.toolStripButtonEditUser.Text = "編集";
            this.toolStripButtonEditUser.Click += new System.EventHandler(this.toolStripButtonUserEdit_Click);
            // 
            // toolStripButtonDelUser
            // 
            this.toolStripButtonDelUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonDelUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelUser.Enabled = false;
            this.toolStripButtonDelUser.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelUser.Image")));
            this.toolStripButtonDelUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelUser.Name = "toolStripButtonDelUser";
            this.toolStripButtonDelUser.Size = new System.Drawing.Size(35, 31);
            this.toolStripButtonDelUser.Text = "削除";
            this.toolStripButtonDelUser.Click += new System.EventHandler(this.toolStripButtonDelUser_Click);
            // 
            // IdCount
            // 
            this.IdCount.Name = "IdCount";
            this.IdCount.Size = new System.Drawing.Size(49, 31);
            this.IdCount.Text = "IdCount";
            // 
            // toolStripButtonAddUser
            // 
            this.toolStripButtonAddUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonAddUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddUser.Name = "toolStripButtonAddUser";
            this.toolStripButtonAddUser.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonAddUser.Size = new System.Drawing.Size(81, 31);
            this.toolStripButtonAddUser.Text = "ユーザーの登録";
            this.toolStripButtonAddUser.Click += new System.EventHandler(this.toolStripButtonAddUser_Click);
            // 
            // columnProject
            // 
            this.columnProject.Text = "所属プロジェクト";
            this.columnProject.Width = 200;
            // 
            // FormAdminUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(764, 413);
            this.Controls.Add(this.buttonServerSynchronism);
            this.Controls.Add(this.buttonModifyCsvUser);
            this.Controls.Add(this.splitContainerSearch);
            this.Controls.Add(this.buttonCsvOut);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.buttonAddCsvUser);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.splitContainerList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdminUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ユーザー管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAdminUser_FormClosing);
            this.Load += new System.EventHandler(this.FormAdminUser_Load);
            this.Shown += new System.EventHandler(this.FormAdminUser_Shown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.splitContainerSearch.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSearch)).EndInit();
            this.splitContainerSearch.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainerList.Panel1.ResumeLayout(false);
            this.splitContainerList.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerList)).EndInit();
            this.splitContainerList.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerList;
        private System.Windows.Forms.TreeView treeViewSection;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonAddCsvUser;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 所属の追加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 所属名の変更ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem ユーザーの追加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ユーザー情報の編集ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem1;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Button buttonCsvOut;
        private System.Windows.Forms.ToolStripMenuItem ManuSelectAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddSection;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelSection;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddUser;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelUser;
        private System.Windows.Forms.SplitContainer splitContainerSearch;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchId;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchName;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchKana;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchMail;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchAuth;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchPost;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchSection;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem MenuClearSearchArea;
        private System.Windows.Forms.ToolStripMenuItem MenuCloseSearchArea;
        private ListViewNF listViewUser;
        private System.Windows.Forms.ColumnHeader columnId;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnKana;
        private System.Windows.Forms.ColumnHeader columnMail;
        private System.Windows.Forms.ColumnHeader columnAutho;
        private System.Windows.Forms.ColumnHeader columnPost;
        private ListViewNF listViewSearchResult;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditUser;
        private System.Windows.Forms.ToolStripLabel IdCount;
        private System.Windows.Forms.ColumnHeader columnLimit;
        private System.Windows.Forms.ColumnHeader columnBikou;
        private System.Windows.Forms.Button buttonModifyCsvUser;
        private System.Windows.Forms.ColumnHeader columnAccessLog;
        private System.Windows.Forms.ColumnHeader columnHeaderAccessLog;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchLimit;
        private System.Windows.Forms.Button buttonServerSynchronism;
        private System.Windows.Forms.ColumnHeader columnProject;
    }
}
