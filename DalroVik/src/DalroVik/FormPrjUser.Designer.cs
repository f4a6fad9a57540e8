namespace DalroVik
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;
    using Ionic.Zip;

    public partial class FormPrjUser : Form
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrjUser));
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "abc1234",
            "山田太郎",
            "福島支店",
            "TS0"}, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "abc1300",
            "鈴木花子",
            "本社営業部",
            "TS0P"}, -1);
            this.label1 = new System.Windows.Forms.Label();
            this.panelUserListTitle = new System.Windows.Forms.Panel();
            this.labelUserListTitle = new System.Windows.Forms.Label();
            this.MenuUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ユーザの追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeletePrjUser = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewProject = new System.Windows.Forms.TreeView();
            this.MenuFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuAddProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuEditProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDeleteProject = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuEditFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AddDeliveryFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_EditDeliveryFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DeleteDeliveryFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ManuAllExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAllNotExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSort = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSortName = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSortId = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerBase = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddProject = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteProject = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddAnyFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteAnyFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddDeliveryFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelteDeliveryFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.labelProjectName = new System.Windows.Forms.ToolStripLabel();
            this.splitContainerClient = new System.Windows.Forms.SplitContainer();
            this.panelAddFolderUser = new System.Windows.Forms.Panel();
            this.buttonAddFolderUser = new System.Windows.Forms.Button();
            this.buttonDeleteFolderUser = new System.Windows.Forms.Button();
            this.listViewFolderUser = new DalroVik.ListViewNF();
            this.columnReadOnly = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnSection = new System.Windows.Forms.ColumnHeader();
            this.columnId = new System.Windows.Forms.ColumnHeader();
            this.columnAuthority = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripFolderUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.全て選択ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ユーザを削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewPrjUser = new DalroVik.ListViewNF();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.panelSectionUserTitle = new System.Windows.Forms.Panel();
            this.labelSectionUserTitle = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewSection = new System.Windows.Forms.TreeView();
            this.ContextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ManuAddGroupUser = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAddAllUser = new System.Windows.Forms.ToolStripMenuItem();
            this.panelCovor = new System.Windows.Forms.Panel();
            this.labelCover = new System.Windows.Forms.Label();
            this.listViewSectionUser = new DalroVik.ListViewNF();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.MenuSectionUserList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuAllSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonServerSynchronism = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonTs0pUser = new System.Windows.Forms.Button();
            this.buttonProjectInfo = new System.Windows.Forms.Button();
            this.buttonSendMail = new System.Windows.Forms.Button();
            this.panelUserListTitle.SuspendLayout();
            this.MenuUser.SuspendLayout();
            this.MenuFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBase)).BeginInit();
            this.splitContainerBase.Panel1.SuspendLayout();
            this.splitContainerBase.Panel2.SuspendLayout();
            this.splitContainerBase.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerClient)).BeginInit();
            this.splitContainerClient.Panel1.SuspendLayout();
            this.splitContainerClient.Panel2.SuspendLayout();
            this.splitContainerClient.SuspendLayout();
            this.panelAddFolderUser.SuspendLayout();
            this.contextMenuStripFolderUser.SuspendLayout();
            this.panelSectionUserTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.ContextMenuStrip3.SuspendLayout();
            this.panelCovor.SuspendLayout();
            this.MenuSectionUserList.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(386, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 10;
            // 
            // panelUserListTitle
            // 
            this.panelUserListTitle.BackColor = System.Drawing.Color.White;
            this.panelUserListTitle.Controls.Add(this.labelUserListTitle);
            this.panelUserListTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUserListTitle.Location = new System.Drawing.Point(0, 0);
            this.panelUserListTitle.Name = "panelUserListTitle";
            this.panelUserListTitle.Size = new System.Drawing.Size(231, 25);
            this.panelUserListTitle.TabIndex = 26;
            // 
            // labelUserListTitle
            // 
            this.labelUserListTitle.AutoSize = true;
            this.labelUserListTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelUserListTitle.Location = new System.Drawing.Point(3, 4);
            this.labelUserListTitle.Name = "labelUserListTitle";
            this.labelUserListTitle.Size = new System.Drawing.Size(117, 15);
            this.labelUserListTitle.TabIndex = 24;
            this.labelUserListTitle.Text = "プロジェクトメンバー";
            // 
            // MenuUser
            // 
            this.MenuUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ユーザの追加ToolStripMenuItem,
            this.menuDeletePrjUser});
            this.MenuUser.Name = "MenuUser";
            this.MenuUser.Size = new System.Drawing.Size(145, 48);
            this.MenuUser.Opening += new System.ComponentModel.CancelEventHandler(this.MenuUser_Opening);
            // 
            // ユーザの追加ToolStripMenuItem
            // 
            this.ユーザの追加ToolStripMenuItem.Name = "ユーザの追加ToolStripMenuItem";
            this.ユーザの追加ToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.ユーザの追加ToolStripMenuItem.Text = "全て選択";
            this.ユーザの追加ToolStripMenuItem.Click += new System.EventHandler(this.ユーザの追加ToolStripMenuItem_Click);
            // 
            // menuDeletePrjUser
            // 
            this.menuDeletePrjUser.Name = "menuDeletePrjUser";
            this.menuDeletePrjUser.Size = new System.Drawing.Size(144, 22);
            this.menuDeletePrjUser.Text = "ユーザーの削除";
            this.menuDeletePrjUser.Click += new EventHandler(this.ユーザの削除ToolStripMenuItem_Click);
            // 
            // treeViewProject
            // 
            this.treeViewProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewProject.ContextMenuStrip = this.MenuFolder;
            this.treeViewProject.HideSelection = false;
            this.treeViewProject.ImageIndex = 0;
            this.treeViewProject.ImageList = this.imageList1;
            this.treeViewProject.Location = new System.Drawing.Point(0, 28);
            this.treeViewProject.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.treeViewProject.Name = "treeViewProject";
            this.treeViewProject.SelectedImageIndex = 0;
            this.treeViewProject.Size = new System.Drawing.Size(169, 337);
            this.treeViewProject.TabIndex = 0;
            this.toolTip1.SetToolTip(this.treeViewProject, "プロジェクトとフォルダーの一覧");
            this.treeViewProject.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewProject_BeforeLabelEdit);
            this.treeViewProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewFolder_AfterLabelEdit);
            this.treeViewProject.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewProject_BeforeExpand);
            this.treeViewProject.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewProject_BeforeSelect);
            this.treeViewProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolder_AfterSelect);
            this.treeViewProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewProject_MouseDown);
            // 
            // MenuFolder
            // 
            this.MenuFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAddProject,
            this.MenuEditProject,
            this.MenuDeleteProject,
            this.MenuAddFolder,
            this.MenuEditFolder,
            this.MenuDeleteFolder,
            this.toolStripMenuItem_AddDeliveryFolder,
            this.toolStripMenuItem_EditDeliveryFolder,
            this.toolStripMenuItem_DeleteDeliveryFolder,
            this.toolStripSeparator1,
            this.ManuAllExpand,
            this.MenuAllNotExpand,
            this.MenuSort});
            this.MenuFolder.Name = "MenuFolder";
            this.MenuFolder.Size = new System.Drawing.Size(226, 274);
            // 
            // MenuAddProject
            // 
            this.MenuAddProject.Name = "MenuAddProject";
            this.MenuAddProject.Size = new System.Drawing.Size(225, 22);
            this.MenuAddProject.Text = "プロジェクトの新規作成";
            this.MenuAddProject.Click += new System.EventHandler(this.MenuAddProject_Click);
            // 
            // MenuEditProject
            // 
            this.MenuEditProject.Name = "MenuEditProject";
            this.MenuEditProject.Size = new System.Drawing.Size(225, 22);
            this.MenuEditProject.Text = "プロジェクト名の変更";
            this.MenuEditProject.Click += new System.EventHandler(this.MenuEditProject_Click);
            // 
            // MenuDeleteProject
            // 
            this.MenuDeleteProject.Name = "MenuDeleteProject";
            this.MenuDeleteProject.Size = new System.Drawing.Size(225, 22);
            this.MenuDeleteProject.Text = "プロジェクトの削除";
            this.MenuDeleteProject.Click += new System.EventHandler(this.MenuDeleteProject_Click);
            // 
            // MenuAddFolder
            // 
            this.MenuAddFolder.Name = "MenuAddFolder";
            this.MenuAddFolder.Size = new System.Drawing.Size(225, 22);
            this.MenuAddFolder.Text = "任意フォルダーの新規作成";
            this.MenuAddFolder.Click += new System.EventHandler(this.フォルダの追加ToolStripMenuItem_Click);
            // 
            // MenuEditFolder
            // 
            this.MenuEditFolder.Name = "MenuEditFolder";
            this.MenuEditFolder.Size = new System.Drawing.Size(225, 22);
            this.MenuEditFolder.Text = "任意フォルダー名の変更";
            this.MenuEditFolder.Click += new System.EventHandler(this.MenuEditFolder_Click);
            // 
            // MenuDeleteFolder
            // 
            this.MenuDeleteFolder.Name = "MenuDeleteFolder";
            this.MenuDeleteFolder.Size = new System.Drawing.Size(225, 22);
            this.MenuDeleteFolder.Text = "任意フォルダーの削除";
            this.MenuDeleteFolder.Click += new System.EventHandler(this.MenuDeleteFolder_Click);
            // 
            // toolStripMenuItem_AddDeliveryFolder
            // 
            this.toolStripMenuItem_AddDeliveryFolder.Name = "toolStripMenuItem_AddDeliveryFolder";
            this.toolStripMenuItem_AddDeliveryFolder.Size = new System.Drawing.Size(225, 22);
            this.toolStripMenuItem_AddDeliveryFolder.Text = "データ保管フォルダーの新規作成";
            this.toolStripMenuItem_AddDeliveryFolder.Click += new System.EventHandler(this.toolStripMenuItem_AddDeliveryFolder_Click);
            // 
            // toolStripMenuItem_EditDeliveryFolder
            // 
            this.toolStripMenuItem_EditDeliveryFolder.Name = "toolStripMenuItem_EditDeliveryFolder";
            this.toolStripMenuItem_EditDeliveryFolder.Size = new System.Drawing.Size(225, 22);
            this.toolStripMenuItem_EditDeliveryFolder.Text = "データ保管フォルダーの変更";
            this.toolStripMenuItem_EditDeliveryFolder.Click += new System.EventHandler(this.toolStripMenuItem_EditDeliveryFolder_Click);
            // 
            // toolStripMenuItem_DeleteDeliveryFolder
            // 
            this.toolStripMenuItem_DeleteDeliveryFolder.Name = "toolStripMenuItem_DeleteDeliveryFolder";
            this.toolStripMenuItem_DeleteDeliveryFolder.Size = new System.Drawing.Size(225, 22);
            this.toolStripMenuItem_DeleteDeliveryFolder.Text = "データ保管フォルダーの削除";
            this.toolStripMenuItem_DeleteDeliveryFolder.Click += new System.EventHandler(this.toolStripMenuItem_DeleteDeliveryFolder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(222, 6);
            // 
            // ManuAllExpand
            // 
            this.ManuAllExpand.Name = "ManuAllExpand";
            this.ManuAllExpand.Size = new System.Drawing.Size(225, 22);
            this.ManuAllExpand.Text = "全て展開";
            this.ManuAllExpand.Click += new System.EventHandler(this.ManuAllExpand_Click);
            // 
            // MenuAllNotExpand
            // 
            this.MenuAllNotExpand.Name = "MenuAllNotExpand";
            this.MenuAllNotExpand.Size = new System.Drawing.Size(225, 22);
            this.MenuAllNotExpand.Text = "全て折りたたむ";
            this.MenuAllNotExpand.Click += new System.EventHandler(this.MenuAllNotExpand_Click);
            // 
            // MenuSort
            // 
            this.MenuSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSortName,
            this.MenuSortId});
            this.MenuSort.Name = "MenuSort";
            this.MenuSort.Size = new System.Drawing.Size(225, 22);
            this.MenuSort.Text = "ソート";
            // 
            // MenuSortName
            // 
            this.MenuSortName.Name = "MenuSortName";
            this.MenuSortName.Size = new System.Drawing.Size(110, 22);
            this.MenuSortName.Text = "名前順";
            this.MenuSortName.Click += new System.EventHandler(this.MenuSortName_Click);
            // 
            // MenuSortId
            // 
            this.MenuSortId.Name = "MenuSortId";
            this.MenuSortId.Size = new System.Drawing.Size(110, 22);
            this.MenuSortId.Text = "作成順";
            this.MenuSortId.Click += new System.EventHandler(this.MenuSortId_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "domain16.ico");
            this.imageList1.Images.SetKeyName(1, "project16.ico");
            this.imageList1.Images.SetKeyName(2, "users16.ico");
            this.imageList1.Images.SetKeyName(3, "Forder16_Plus.ico");
            this.imageList1.Images.SetKeyName(4, "user16.ico");
            this.imageList1.Images.SetKeyName(5, "public16.ico");
            this.imageList1.Images.SetKeyName(6, "private16.ico");
            this.imageList1.Images.SetKeyName(7, "DeliveryFolder16.ico");
            // 
            // splitContainerBase
            // 
            this.splitContainerBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerBase.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerBase.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBase.Name = "splitContainerBase";
            // 
            // splitContainerBase.Panel1
            // 
            this.splitContainerBase.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainerBase.Panel1.Controls.Add(this.treeViewProject);
            // 
            // splitContainerBase.Panel2
            // 
            this.splitContainerBase.Panel2.Controls.Add(this.toolStrip2);
            this.splitContainerBase.Panel2.Controls.Add(this.splitContainerClient);
            this.splitContainerBase.Size = new System.Drawing.Size(821, 369);
            this.splitContainerBase.SplitterDistance = 173;
            this.splitContainerBase.TabIndex = 27;
            this.splitContainerBase.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerBase_SplitterMoved);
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
            this.toolStripButtonAddProject,
            this.toolStripButtonDeleteProject,
            this.toolStripButtonAddAnyFolder,
            this.toolStripButtonDeleteAnyFolder,
            this.toolStripButtonAddDeliveryFolder,
            this.toolStripButtonDelteDeliveryFolder});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(169, 26);
            this.toolStrip1.TabIndex = 17;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddProject
            // 
            this.toolStripButtonAddProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddProject.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddProject.Image")));
            this.toolStripButtonAddProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddProject.Name = "toolStripButtonAddProject";
            this.toolStripButtonAddProject.Size = new System.Drawing.Size(87, 23);
            this.toolStripButtonAddProject.Text = "プロジェクト追加";
            // 
            // toolStripButtonDeleteProject
            // 
            this.toolStripButtonDeleteProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDeleteProject.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteProject.Image")));
            this.toolStripButtonDeleteProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteProject.Name = "toolStripButtonDeleteProject";
            this.toolStripButtonDeleteProject.Size = new System.Drawing.Size(87, 23);
            this.toolStripButtonDeleteProject.Text = "プロジェクト削除";
            // 
            // toolStripButtonAddAnyFolder
            // 
            this.toolStripButtonAddAnyFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddAnyFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddAnyFolder.Image")));
            this.toolStripButtonAddAnyFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddAnyFolder.Name = "toolStripButtonAddAnyFolder";
            this.toolStripButtonAddAnyFolder.Size = new System.Drawing.Size(102, 23);
            this.toolStripButtonAddAnyFolder.Text = "任意フォルダー追加";
            this.toolStripButtonAddAnyFolder.ToolTipText = "任意フォルダー追加";
            // 
            // toolStripButtonDeleteAnyFolder
            // 
            this.toolStripButtonDeleteAnyFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDeleteAnyFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteAnyFolder.Image")));
            this.toolStripButtonDeleteAnyFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteAnyFolder.Name = "toolStripButtonDeleteAnyFolder";
            this.toolStripButtonDeleteAnyFolder.Size = new System.Drawing.Size(102, 23);
            this.toolStripButtonDeleteAnyFolder.Text = "任意フォルダー削除";
            this.toolStripButtonDeleteAnyFolder.ToolTipText = "任意フォルダー削除";
            // 
            // toolStripButtonAddDeliveryFolder
            // 
            this.toolStripButtonAddDeliveryFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddDeliveryFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddDeliveryFolder.Image")));
            this.toolStripButtonAddDeliveryFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddDeliveryFolder.Name = "toolStripButtonAddDeliveryFolder";
            this.toolStripButtonAddDeliveryFolder.Size = new System.Drawing.Size(128, 23);
            this.toolStripButtonAddDeliveryFolder.Text = "データ保管フォルダー追加";
            this.toolStripButtonAddDeliveryFolder.ToolTipText = "データ保管フォルダー追加";
            // 
            // toolStripButtonDelteDeliveryFolder
            // 
            this.toolStripButtonDelteDeliveryFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelteDeliveryFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelteDeliveryFolder.Image")));
            this.toolStripButtonDelteDeliveryFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelteDeliveryFolder.Name = "toolStripButtonDelteDeliveryFolder";
            this.toolStripButtonDelteDeliveryFolder.Size = new System.Drawing.Size(128, 23);
            this.toolStripButtonDelteDeliveryFolder.Text = "データ保管フォルダー削除";
            this.toolStripButtonDelteDeliveryFolder.ToolTipText = "データ保管フォルダー削除";
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelProjectName});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(640, 25);
            this.toolStrip2.TabIndex = 25;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // labelProjectName
            // 
            this.labelProjectName.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.labelProjectName.Name = "labelProjectName";
            this.labelProjectName.Size = new System.Drawing.Size(130, 22);
            this.labelProjectName.Text = "toolStripLabel1";
            // 
            // splitContainerClient
            // 
            this.splitContainerClient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerClient.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerClient.Location = new System.Drawing.Point(-2, 28);
            this.splitContainerClient.Name = "splitContainerClient";
            // 
            // splitContainerClient.Panel1
            // 
            this.splitContainerClient.Panel1.AutoScroll = true;
            this.splitContainerClient.Panel1.Controls.Add(this.panelAddFolderUser);
            this.splitContainerClient.Panel1.Controls.Add(this.panelUserListTitle);
            this.splitContainerClient.Panel1.Controls.Add(this.listViewFolderUser);
            this.splitContainerClient.Panel1.Controls.Add(this.listViewPrjUser);
            // 
            // splitContainerClient.Panel2
            // 
            this.splitContainerClient.Panel2.AutoScroll = true;
            this.splitContainerClient.Panel2.Controls.Add(this.panelSectionUserTitle);
            this.splitContainerClient.Panel2.Controls.Add(this.label3);
            this.splitContainerClient.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainerClient.Size = new System.Drawing.Size(640, 337);
            this.splitContainerClient.SplitterDistance = 235;
            this.splitContainerClient.TabIndex = 24;
            // 
            // panelAddFolderUser
            // 
            this.panelAddFolderUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAddFolderUser.Controls.Add(this.buttonAddFolderUser);
            this.panelAddFolderUser.Controls.Add(this.buttonDeleteFolderUser);
            this.panelAddFolderUser.Location = new System.Drawing.Point(94, 85);
            this.panelAddFolderUser.Name = "panelAddFolderUser";
            this.panelAddFolderUser.Size = new System.Drawing.Size(71, 178);
            this.panelAddFolderUser.TabIndex = 9;
            this.panelAddFolderUser.Visible = false;
            // 
            // buttonAddFolderUser
            // 
            this.buttonAddFolderUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddFolderUser.Location = new System.Drawing.Point(5, 70);
            this.buttonAddFolderUser.Name = "buttonAddFolderUser";
            this.buttonAddFolderUser.Size = new System.Drawing.Size(63, 25);
            this.buttonAddFolderUser.TabIndex = 0;
            this.buttonAddFolderUser.Text = "←追加";
            this.toolTip1.SetToolTip(this.buttonAddFolderUser, "フォルダーを利用可能なユーザーを登録します。");
            this.buttonAddFolderUser.UseVisualStyleBackColor = true;
            this.buttonAddFolderUser.Click += new System.EventHandler(this.buttonAddFolderUser_Click);
            // 
            // buttonDeleteFolderUser
            // 
            this.buttonDeleteFolderUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDeleteFolderUser.Location = new System.Drawing.Point(5, 101);
            this.buttonDeleteFolderUser.Name = "buttonDeleteFolderUser";
            this.buttonDeleteFolderUser.Size = new System.Drawing.Size(63, 25);
            this.buttonDeleteFolderUser.TabIndex = 1;
            this.buttonDeleteFolderUser.Text = "削除→";
            this.toolTip1.SetToolTip(this.buttonDeleteFolderUser, "フォルダーに登録されているユーザーを削除します。");
            this.buttonDeleteFolderUser.UseVisualStyleBackColor = true;
            this.buttonDeleteFolderUser.Click += new System.EventHandler(this.buttonDeleteFolderUser_Click);
            // 
            // listViewFolderUser
            // 
            this.listViewFolderUser.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewFolderUser.AllowDrop = true;
            this.listViewFolderUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewFolderUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewFolderUser.CheckBoxes = true;
            this.listViewFolderUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnReadOnly,
            this.columnName,
            this.columnSection,
            this.columnId,
            this.columnAuthority});
            this.listViewFolderUser.ContextMenuStrip = this.contextMenuStripFolderUser;
            this.listViewFolderUser.FullRowSelect = true;
            this.listViewFolderUser.GridLines = true;
            this.listViewFolderUser.HideSelection = false;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            this.listViewFolderUser.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem4,
            listViewItem5});
            this.listViewFolderUser.Location = new System.Drawing.Point(0, 25);
            this.listViewFolderUser.Name = "listViewFolderUser";
            this.listViewFolderUser.Size = new System.Drawing.Size(231, 310);
            this.listViewFolderUser.TabIndex = 0;
            this.toolTip1.SetToolTip(this.listViewFolderUser, "ここにドラッグ＆ドロップしてフォルダに登録してください。");
            this.listViewFolderUser.UseCompatibleStateImageBehavior = false;
            this.listViewFolderUser.View = System.Windows.Forms.View.Details;
            this.listViewFolderUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUser_ColumnClick);
            this.listViewFolderUser.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listViewFolderUser_ColumnWidthChanged);
            this.listViewFolderUser.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewFolderUser_ItemChecked);
            this.listViewFolderUser.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewFolderUser_DragDrop);
            this.listViewFolderUser.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewFolderUser_DragOver);
            // 
            // columnReadOnly
            // 
            this.columnReadOnly.Text = "閲覧のみ";
            // 
            // columnName
            // 
            this.columnName.Text = "ユーザー名";
            this.columnName.Width = global::DalroVik.Properties.Settings.Default.PrjUserCol2Width;
            // 
            // columnSection
            // 
            this.columnSection.Text = "所属";
            this.columnSection.Width = global::DalroVik.Properties.Settings.Default.PrjUserCol3Width;
            // 
            // columnId
            // 
            this.columnId.Text = "ユーザーID";
            this.columnId.Width = global::DalroVik.Properties.Settings.Default.PrjUserCol4Width;
            // 
            // columnAuthority
            // 
            this.columnAuthority.Text = "利用者権限";
            // 
            // contextMenuStripFolderUser
            // 
            this.contextMenuStripFolderUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全て選択ToolStripMenuItem,
            this.ユーザを削除ToolStripMenuItem});
            this.contextMenuStripFolderUser.Name = "contextMenuStripFolderUser";
            this.contextMenuStripFolderUser.Size = new System.Drawing.Size(144, 48);
            this.contextMenuStripFolderUser.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFolderUser_Opening);
            // 
            // 全て選択ToolStripMenuItem
            // 
            this.全て選択ToolStripMenuItem.Name = "全て選択ToolStripMenuItem";
            this.全て選択ToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.全て選択ToolStripMenuItem.Text = "全て選択";
            this.全て選択ToolStripMenuItem.Click += new System.EventHandler(this.全て選択ToolStripMenuItem_Click);
            // 
            // ユーザを削除ToolStripMenuItem
            // 
            this.ユーザを削除ToolStripMenuItem.Name = "ユーザを削除ToolStripMenuItem";
            this.ユーザを削除ToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.ユーザを削除ToolStripMenuItem.Text = "ユーザーを削除";
            this.ユーザを削除ToolStripMenuItem.Click += new System.EventHandler(this.ユーザを削除ToolStripMenuItem_Click);
            // 
            // listViewPrjUser
            // 
            this.listViewPrjUser.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewPrjUser.AllowDrop = true;
            this.listViewPrjUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewPrjUser.BackColor = System.Drawing.SystemColors.Window;
            this.listViewPrjUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewPrjUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listViewPrjUser.ContextMenuStrip = this.MenuUser;
            this.listViewPrjUser.FullRowSelect = true;
            this.listViewPrjUser.GridLines = true;
            this.listViewPrjUser.HideSelection = false;
            this.listViewPrjUser.Location = new System.Drawing.Point(0, 24);
            this.listViewPrjUser.Name = "listViewPrjUser";
            this.listViewPrjUser.Size = new System.Drawing.Size(231, 178);
            this.listViewPrjUser.TabIndex = 27;
            this.toolTip1.SetToolTip(this.listViewPrjUser, "ここにドラッグ＆ドロップしてプロジェクトにユーザーを登録してください。");
            this.listViewPrjUser.UseCompatibleStateImageBehavior = false;
            this.listViewPrjUser.View = System.Windows.Forms.View.Details;
            this.listViewPrjUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPrjUser_ColumnClick);
            this.listViewPrjUser.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPrjUser_ItemDrag);
            this.listViewPrjUser.SelectedIndexChanged += new System.EventHandler(this.listViewPrjUser_SelectedIndexChanged);
            this.listViewPrjUser.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewPrjUser_DragDrop);
            this.listViewPrjUser.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewPrjUser_DragOver);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "ユーザー名";
            this.columnHeader4.Width = 133;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "所属";
            this.columnHeader5.Width = 82;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "ユーザーID";
            this.columnHeader6.Width = 96;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "利用者権限";
            // 
            // panelSectionUserTitle
            // 
            this.panelSectionUserTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSectionUserTitle.BackColor = System.Drawing.Color.White;
            this.panelSectionUserTitle.Controls.Add(this.labelSectionUserTitle);
            this.panelSectionUserTitle.Location = new System.Drawing.Point(0, 0);
            this.panelSectionUserTitle.Name = "panelSectionUserTitle";
            this.panelSectionUserTitle.Size = new System.Drawing.Size(393, 25);
            this.panelSectionUserTitle.TabIndex = 27;
            // 
            // labelSectionUserTitle
            // 
            this.labelSectionUserTitle.AutoSize = true;
            this.labelSectionUserTitle.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelSectionUserTitle.Location = new System.Drawing.Point(3, 4);
            this.labelSectionUserTitle.Name = "labelSectionUserTitle";
            this.labelSectionUserTitle.Size = new System.Drawing.Size(120, 14);
            this.labelSectionUserTitle.TabIndex = 24;
            this.labelSectionUserTitle.Text = "フォルダーのユーザー：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 12);
            this.label3.TabIndex = 16;
            this.label3.Text = "全ユーザーのリスト：";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(-2, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.treeViewSection);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.panelCovor);
            this.splitContainer1.Panel2.Controls.Add(this.listViewSectionUser);
            this.splitContainer1.Panel2.Controls.Add(this.buttonAdd);
            this.splitContainer1.Panel2.Controls.Add(this.buttonDel);
            this.splitContainer1.Size = new System.Drawing.Size(397, 306);
            this.splitContainer1.SplitterDistance = 79;
            this.splitContainer1.TabIndex = 15;
            // 
            // treeViewSection
            // 
            this.treeViewSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewSection.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewSection.ContextMenuStrip = this.ContextMenuStrip3;
            this.treeViewSection.HideSelection = false;
            this.treeViewSection.Location = new System.Drawing.Point(0, 0);
            this.treeViewSection.Name = "treeViewSection";
            this.treeViewSection.Size = new System.Drawing.Size(392, 74);
            this.treeViewSection.TabIndex = 0;
            this.toolTip1.SetToolTip(this.treeViewSection, "ユーザー管理グループの一覧");
            this.treeViewSection.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSection_AfterSelect);
            this.treeViewSection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewSection_MouseDown);
            // 
            // ContextMenuStrip3
            // 
            this.ContextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ManuAddGroupUser,
            this.MenuAddAllUser});
            this.ContextMenuStrip3.Name = "ContextMenuStrip3";
            this.ContextMenuStrip3.Size = new System.Drawing.Size(186, 48);
            this.ContextMenuStrip3.Text = "このグループを全員登録";
            // 
            // ManuAddGroupUser
            // 
            this.ManuAddGroupUser.Name = "ManuAddGroupUser";
            this.ManuAddGroupUser.Size = new System.Drawing.Size(185, 22);
            this.ManuAddGroupUser.Text = "このグループを全員登録";
            this.ManuAddGroupUser.Click += new System.EventHandler(this.ManuAddGroupUser_Click);
            // 
            // MenuAddAllUser
            // 
            this.MenuAddAllUser.Name = "MenuAddAllUser";
            this.MenuAddAllUser.Size = new System.Drawing.Size(185, 22);
            this.MenuAddAllUser.Text = "全ユーザーを登録";
            this.MenuAddAllUser.Click += new System.EventHandler(this.MenuAddAllUser_Click);
            // 
            // panelCovor
            // 
            this.panelCovor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCovor.BackColor = System.Drawing.SystemColors.Window;
            this.panelCovor.Controls.Add(this.labelCover);
            this.panelCovor.Location = new System.Drawing.Point(-245, 95);
            this.panelCovor.Name = "panelCovor";
            this.panelCovor.Size = new System.Drawing.Size(883, 65);
            this.panelCovor.TabIndex = 31;
            this.panelCovor.Visible = false;
            // 
            // labelCover
            // 
            this.labelCover.AutoSize = true;
            this.labelCover.Location = new System.Drawing.Point(25, 26);
            this.labelCover.Name = "labelCover";
            this.labelCover.Size = new System.Drawing.Size(125, 12);
            this.labelCover.TabIndex = 1;
            this.labelCover.Text = "プロジェクトを編集します。";
            // 
            // listViewSectionUser
            // 
            this.listViewSectionUser.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewSectionUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSectionUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSectionUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader1,
            this.columnHeader3});
            this.listViewSectionUser.ContextMenuStrip = this.MenuSectionUserList;
            this.listViewSectionUser.FullRowSelect = true;
            this.listViewSectionUser.GridLines = true;
            this.listViewSectionUser.HideSelection = false;
            this.listViewSectionUser.Location = new System.Drawing.Point(74, 0);
            this.listViewSectionUser.Name = "listViewSectionUser";
            this.listViewSectionUser.Size = new System.Drawing.Size(319, 221);
            this.listViewSectionUser.TabIndex = 0;
            this.toolTip1.SetToolTip(this.listViewSectionUser, "ユーザー管理グループごとのユーザーの一覧");
            this.listViewSectionUser.UseCompatibleStateImageBehavior = false;
            this.listViewSectionUser.View = System.Windows.Forms.View.Details;
            this.listViewSectionUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSectionUser_ColumnClick);
            this.listViewSectionUser.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewSectionUser_ItemDrag);
            this.listViewSectionUser.SelectedIndexChanged += new System.EventHandler(this.listViewSectionUser_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "ユーザー名";
            this.columnHeader2.Width = global::DalroVik.Properties.Settings.Default.FolderUserCol1Width;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ユーザーID";
            this.columnHeader1.Width = global::DalroVik.Properties.Settings.Default.FolderUserCol2Width;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "利用者権限";
            // 
            // MenuSectionUserList
            // 
            this.MenuSectionUserList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAllSelect});
            this.MenuSectionUserList.Name = "MenuSectionUserList";
            this.MenuSectionUserList.Size = new System.Drawing.Size(120, 26);
            // 
            // MenuAllSelect
            // 
            this.MenuAllSelect.Name = "MenuAllSelect";
            this.MenuAllSelect.Size = new System.Drawing.Size(119, 22);
            this.MenuAllSelect.Text = "全て選択";
            this.MenuAllSelect.Click += new System.EventHandler(this.MenuAllSelect_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.Location = new System.Drawing.Point(5, 33);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(63, 25);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "←追加";
            this.toolTip1.SetToolTip(this.buttonAdd, "プロジェクトにユーザーを登録します。");
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDel.Location = new System.Drawing.Point(5, 64);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(63, 25);
            this.buttonDel.TabIndex = 2;
            this.buttonDel.Text = "削除→";
            this.toolTip1.SetToolTip(this.buttonDel, "プロジェクトからユーザーを削除します。");
            this.buttonDel.UseCompatibleTextRendering = true;
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonServerSynchronism
            // 
            this.buttonServerSynchronism.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonServerSynchronism.BackgroundImage = global::DalroVik.Properties.Resources.RefreshArrow_Blue_32x32_72;
            this.buttonServerSynchronism.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonServerSynchronism.Location = new System.Drawing.Point(180, 375);
            this.buttonServerSynchronism.Name = "buttonServerSynchronism";
            this.buttonServerSynchronism.Size = new System.Drawing.Size(47, 23);
            this.buttonServerSynchronism.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonServerSynchronism, "サーバーと同期");
            this.buttonServerSynchronism.UseVisualStyleBackColor = true;
            this.buttonServerSynchronism.Click += new System.EventHandler(this.buttonServerSynchronism_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(743, 375);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "閉じる";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click_1);
            // 
            // buttonTs0pUser
            // 
            this.buttonTs0pUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTs0pUser.Location = new System.Drawing.Point(547, 375);
            this.buttonTs0pUser.Name = "buttonTs0pUser";
            this.buttonTs0pUser.Size = new System.Drawing.Size(190, 23);
            this.buttonTs0pUser.TabIndex = 3;
            this.buttonTs0pUser.Text = "パートナーユーザーの管理";
            this.buttonTs0pUser.UseVisualStyleBackColor = true;
            this.buttonTs0pUser.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonProjectInfo
            // 
            this.buttonProjectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonProjectInfo.Location = new System.Drawing.Point(2, 375);
            this.buttonProjectInfo.Name = "buttonProjectInfo";
            this.buttonProjectInfo.Size = new System.Drawing.Size(172, 23);
            this.buttonProjectInfo.TabIndex = 0;
            this.buttonProjectInfo.Text = "プロジェクト利用状況";
            this.buttonProjectInfo.UseVisualStyleBackColor = true;
            this.buttonProjectInfo.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // buttonSendMail
            // 
            this.buttonSendMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSendMail.Location = new System.Drawing.Point(233, 375);
            this.buttonSendMail.Name = "buttonSendMail";
            this.buttonSendMail.Size = new System.Drawing.Size(237, 23);
            this.buttonSendMail.TabIndex = 2;
            this.buttonSendMail.Text = "追加メンバーへメールを配信する";
            this.buttonSendMail.UseVisualStyleBackColor = true;
            this.buttonSendMail.Click += new System.EventHandler(this.buttonSendMail_Click);
            // 
            // FormPrjUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 401);
            this.Controls.Add(this.buttonServerSynchronism);
            this.Controls.Add(this.buttonSendMail);
            this.Controls.Add(this.buttonProjectInfo);
            this.Controls.Add(this.buttonTs0pUser);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.splitContainerBase);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPrjUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "プロジェクト管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPrjUser_FormClosing);
            this.Load += new System.EventHandler(this.FormPrjUser_Load);
            this.Shown += new System.EventHandler(this.FormPrjUser_Shown);
            this.Resize += new System.EventHandler(this.FormPrjUser_Resize);
            this.panelUserListTitle.ResumeLayout(false);
            this.panelUserListTitle.PerformLayout();
            this.MenuUser.ResumeLayout(false);
            this.MenuFolder.ResumeLayout(false);
            this.splitContainerBase.Panel1.ResumeLayout(false);
            this.splitContainerBase.Panel2.ResumeLayout(false);
            this.splitContainerBase.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBase)).EndInit();
            this.splitContainerBase.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.splitContainerClient.Panel1.ResumeLayout(false);
            this.splitContainerClient.Panel2.ResumeLayout(false);
            this.splitContainerClient.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerClient)).EndInit();
            this.splitContainerClient.ResumeLayout(false);
            this.panelAddFolderUser.ResumeLayout(false);
            this.contextMenuStripFolderUser.ResumeLayout(false);
            this.panelSectionUserTitle.ResumeLayout(false);
            this.panelSectionUserTitle.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ContextMenuStrip3.ResumeLayout(false);
            this.panelCovor.ResumeLayout(false);
            this.panelCovor.PerformLayout();
            this.MenuSectionUserList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelUserListTitle;
        private System.Windows.Forms.Label labelUserListTitle;
        private System.Windows.Forms.ContextMenuStrip MenuUser;
        private System.Windows.Forms.ToolStripMenuItem ユーザの追加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuDeletePrjUser;
        private System.Windows.Forms.TreeView treeViewProject;
        private System.Windows.Forms.ContextMenuStrip MenuFolder;
        private System.Windows.Forms.ToolStripMenuItem MenuAddProject;
        private System.Windows.Forms.ToolStripMenuItem MenuEditProject;
        private System.Windows.Forms.ToolStripMenuItem MenuDeleteProject;
        private System.Windows.Forms.ToolStripMenuItem MenuAddFolder;
        private System.Windows.Forms.ToolStripMenuItem MenuEditFolder;
        private System.Windows.Forms.ToolStripMenuItem MenuDeleteFolder;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddDeliveryFolder;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EditDeliveryFolder;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteDeliveryFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ManuAllExpand;
        private System.Windows.Forms.ToolStripMenuItem MenuAllNotExpand;
        private System.Windows.Forms.ToolStripMenuItem MenuSort;
        private System.Windows.Forms.ToolStripMenuItem MenuSortName;
        private System.Windows.Forms.ToolStripMenuItem MenuSortId;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainerBase;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddProject;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteProject;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddAnyFolder;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteAnyFolder;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDeliveryFolder;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelteDeliveryFolder;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel labelProjectName;
        private System.Windows.Forms.SplitContainer splitContainerClient;
        private System.Windows.Forms.Panel panelAddFolderUser;
        private System.Windows.Forms.Button buttonAddFolderUser;
        private System.Windows.Forms.Button buttonDeleteFolderUser;
        private ListViewNF listViewFolderUser;
        private System.Windows.Forms.ColumnHeader columnReadOnly;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnSection;
        private System.Windows.Forms.ColumnHeader columnId;
        private System.Windows.Forms.ColumnHeader columnAuthority;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFolderUser;
        private System.Windows.Forms.ToolStripMenuItem 全て選択ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ユーザを削除ToolStripMenuItem;
        private ListViewNF listViewPrjUser;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Panel panelSectionUserTitle;
        private System.Windows.Forms.Label labelSectionUserTitle;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeViewSection;
        private System.Windows.Forms.ContextMenuStrip ContextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem ManuAddGroupUser;
        private System.Windows.Forms.ToolStripMenuItem MenuAddAllUser;
        private System.Windows.Forms.Panel panelCovor;
        private System.Windows.Forms.Label labelCover;
        private ListViewNF listViewSectionUser;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip MenuSectionUserList;
        private System.Windows.Forms.ToolStripMenuItem MenuAllSelect;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonServerSynchronism;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonTs0pUser;
        private System.Windows.Forms.Button buttonProjectInfo;
        private System.Windows.Forms.Button buttonSendMail;
    }
}
