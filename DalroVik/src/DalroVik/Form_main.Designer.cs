namespace DalroVik
{
    partial class Form_main
    {
        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip_main = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItem_file = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_setting = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_setting_changePass = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_setting_managementProject = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_help = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_main_top = new System.Windows.Forms.Panel();
            this.comboBox_projectSelect = new System.Windows.Forms.ComboBox();
            this.statusStrip_main = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_state = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel_main = new System.Windows.Forms.Panel();
            this.button_search = new System.Windows.Forms.Button();
            this.textBox_search = new System.Windows.Forms.TextBox();
            this.imageList_cloudFile_small = new System.Windows.Forms.ImageList(this.components);
            this.imageList_cloudFile_large = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip_list = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_list_fileAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_fileDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_list_sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_list_serverSynchronism = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_list_sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_list_serverDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_viewer = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_tree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_tree_folderAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_tree_folderDel = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_main_treelist_list = new System.Windows.Forms.Panel();
            this.columnHeader_fileName = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_size = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_update = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_state = new System.Windows.Forms.ColumnHeader();
            this.panel_main_treelist_list_top = new System.Windows.Forms.Panel();
            this.panel_main_treelist_tree = new System.Windows.Forms.Panel();
            this.treeView_cloud = new System.Windows.Forms.TreeView();
            this.panel_main_treelist_tree_top = new System.Windows.Forms.Panel();
            this.panel_main_bottom_viewer = new System.Windows.Forms.Panel();
            this.panel_main_bottom_tabctrl = new System.Windows.Forms.Panel();
            this.tabControl_info = new System.Windows.Forms.TabControl();
            this.tabPage_info = new System.Windows.Forms.TabPage();
            this.listBox_info_infomation = new System.Windows.Forms.ListBox();
            this.tabPage_seachResult = new System.Windows.Forms.TabPage();
            this.listView_info_searchResult = new System.Windows.Forms.ListView();
            this.columnHeader_info_filename = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_info_size = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_info_update = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_info_state = new System.Windows.Forms.ColumnHeader();
            this.button_fullViewer = new System.Windows.Forms.Button();
            this.button_closeViewer = new System.Windows.Forms.Button();
            this.splitContainer_treeAndList = new System.Windows.Forms.SplitContainer();
            this.button_serverSynchronism = new System.Windows.Forms.Button();
            this.button_serverDownload = new System.Windows.Forms.Button();
            this.button_serverUpload = new System.Windows.Forms.Button();
            this.toolStripMenuItem_list_serverUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_listMode = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_list_listMode_details = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_list_listMode_list = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_list_listMode_icon = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_list_listMode_thumbnail = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox_project = new System.Windows.Forms.GroupBox();
            this.groupBox_serverOperation = new System.Windows.Forms.GroupBox();
            this.ToolStripMenuItem_file_signout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_file_close = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_treeView = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader_folderPath = new System.Windows.Forms.ColumnHeader();
            this.toolStripSeparator_tree_sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItem_tree_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_tree_property = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox_search = new System.Windows.Forms.GroupBox();
            this.panel_login = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_retention = new System.Windows.Forms.CheckBox();
            this.textBox_loginid = new System.Windows.Forms.TextBox();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.label_password = new System.Windows.Forms.Label();
            this.label_loginid = new System.Windows.Forms.Label();
            this.button_login = new System.Windows.Forms.Button();
            this.ToolStripMenuItem_help_version = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_setting_managementUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_setting_creationProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_setting_setDWG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_fileReNM = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_fileIcon = new System.Windows.Forms.ImageList(this.components);
            this.panel_main_top2 = new System.Windows.Forms.Panel();
            this.comboBox_listviewMode = new System.Windows.Forms.ComboBox();
            this.panel_main_bottom_viewer_top = new System.Windows.Forms.Panel();
            this.pdfView1 = new BMPCanvas.PdfView();
            this.splitContainer_topAndButtom = new System.Windows.Forms.SplitContainer();
            this.splitContainer_treelistAndViewer = new System.Windows.Forms.SplitContainer();
            this.button_viewHV = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.button_listviewMode = new System.Windows.Forms.Button();
            this.contextMenuStrip_listmode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_listmode_detailed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_listmode_list = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_listmode_icon = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_listmode_thumbnail = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_listmode = new System.Windows.Forms.ImageList(this.components);
            this.toolStripMenuItem_listmode_contents = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_list_listMode_contents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_sort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_sort_fileNM = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_sort_size = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_sort_update = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_sort_state = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_sort_forderNM = new System.Windows.Forms.ToolStripMenuItem();
            this.button_viewOPCL = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button_list_addFil = new System.Windows.Forms.Button();
            this.button_list_addFol = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.listView_cloud = new DalroVik.ListViewNF();
            this.label_ViewFileNM = new System.Windows.Forms.Label();
            this.contextMenuStrip_fileCopyOrMove = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_fileCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fileMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_fileCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ここに取り出しToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_setting_infoview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_setting_preferences = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_file_new = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_file_sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItem_file_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_file_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_file_property = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_file_sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStripInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuClearInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.dWGtoPDF変換設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dWGtoPDF変換設定の初期化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.変換ログToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader_info_folder = new System.Windows.Forms.ColumnHeader();
            this.jWtoPDF変換設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jWtoPDF変換設定を初期値に戻すToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.契約内容ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerCheckInHookMsg = new System.Windows.Forms.Timer(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.外部参照エラーログの表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelUpload = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.ToolStripMenuItem_setting_UserLastLoginDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_setting_projectLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonStop = new System.Windows.Forms.Button();
            this.toolStripMenuItem_setting_proxy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.panel_TS0 = new System.Windows.Forms.Panel();
            this.buttonManagementUser = new System.Windows.Forms.Button();
            this.buttonManagementProject = new System.Windows.Forms.Button();
            this.ToolStripMenuItem_Manual = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Manual_PhotoAlbum = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Manual_DWGtoPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Manual_JWtoPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel_Progress = new System.Windows.Forms.ToolStripStatusLabel();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.toolStripSeparator_list_sep3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_list_fileRecover = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_list_fileDelTrash = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_tree_cleanUpTrash = new System.Windows.Forms.ToolStripMenuItem();
            this.button_closeViewer_hide = new System.Windows.Forms.Button();
            this.ToolStripMenuItemStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_copyPass = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_copyScheme = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_copyOtherPrj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_tcTakeout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_tcRegist = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_setting_MailDelivery = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip_main.SuspendLayout();
            this.panel_main_top.SuspendLayout();
            this.statusStrip_main.SuspendLayout();
            this.panel_main.SuspendLayout();
            this.contextMenuStrip_list.SuspendLayout();
            this.contextMenuStrip_tree.SuspendLayout();
            this.panel_main_treelist_list.SuspendLayout();
            this.panel_main_treelist_list_top.SuspendLayout();
            this.panel_main_treelist_tree.SuspendLayout();
            this.panel_main_treelist_tree_top.SuspendLayout();
            this.panel_main_bottom_viewer.SuspendLayout();
            this.panel_main_bottom_tabctrl.SuspendLayout();
            this.tabControl_info.SuspendLayout();
            this.tabPage_info.SuspendLayout();
            this.tabPage_seachResult.SuspendLayout();
            this.groupBox_project.SuspendLayout();
            this.groupBox_serverOperation.SuspendLayout();
            this.groupBox_search.SuspendLayout();
            this.panel_login.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel_main_top2.SuspendLayout();
            this.panel_main_bottom_viewer_top.SuspendLayout();
            this.contextMenuStrip_listmode.SuspendLayout();
            this.contextMenuStrip_fileCopyOrMove.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStripInfo.SuspendLayout();
            this.panel_TS0.SuspendLayout();
            this.splitContainer_treeAndList.Panel1.SuspendLayout();
            this.splitContainer_treeAndList.Panel2.SuspendLayout();
            this.splitContainer_treeAndList.SuspendLayout();
            this.splitContainer_topAndButtom.Panel1.SuspendLayout();
            this.splitContainer_topAndButtom.Panel2.SuspendLayout();
            this.splitContainer_topAndButtom.SuspendLayout();
            this.splitContainer_treelistAndViewer.Panel1.SuspendLayout();
            this.splitContainer_treelistAndViewer.Panel2.SuspendLayout();
            this.splitContainer_treelistAndViewer.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_main
            // 
            this.menuStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_file,
            this.ToolStripMenuItem_setting,
            this.ToolStripMenuItem_help});
            this.menuStrip_main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_main.Name = "menuStrip_main";
            this.menuStrip_main.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip_main.TabIndex = 0;
            // 
            // ToolStripMenuItem_file
            // 
            this.ToolStripMenuItem_file.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_file_new,
            this.toolStripSeparator_file_sep1,
            this.ToolStripMenuItem_file_delete,
            this.ToolStripMenuItem_file_rename,
            this.ToolStripMenuItem_file_property,
            this.toolStripSeparator_file_sep2,
            this.ToolStripMenuItem_file_signout,
            this.ToolStripMenuItem_file_close});
            this.ToolStripMenuItem_file.Name = "ToolStripMenuItem_file";
            this.ToolStripMenuItem_file.Click += new System.EventHandler(this.ToolStripMenuItem_file_Click);
            // 
            // ToolStripMenuItem_file_new
            // 
            this.ToolStripMenuItem_file_new.Name = "ToolStripMenuItem_file_new";
            this.ToolStripMenuItem_file_new.Visible = false;
            // 
            // ToolStripMenuItem_file_delete
            // 
            this.ToolStripMenuItem_file_delete.Name = "ToolStripMenuItem_file_delete";
            this.ToolStripMenuItem_file_delete.Visible = false;
            // 
            // ToolStripMenuItem_file_rename
            // 
            this.ToolStripMenuItem_file_rename.Name = "ToolStripMenuItem_file_rename";
            this.ToolStripMenuItem_file_rename.Visible = false;
            // 
            // ToolStripMenuItem_file_property
            // 
            this.ToolStripMenuItem_file_property.Name = "ToolStripMenuItem_file_property";
            this.ToolStripMenuItem_file_property.Visible = false;
            // 
            // toolStripSeparator_file_sep1
            // 
            this.toolStripSeparator_file_sep1.Name = "toolStripSeparator_file_sep1";
            this.toolStripSeparator_file_sep1.Visible = false;
            // 
            // toolStripSeparator_file_sep2
            // 
            this.toolStripSeparator_file_sep2.Name = "toolStripSeparator_file_sep2";
            this.toolStripSeparator_file_sep2.Visible = false;
            // 
            // ToolStripMenuItem_file_signout
            // 
            this.ToolStripMenuItem_file_signout.Name = "ToolStripMenuItem_file_signout";
            this.ToolStripMenuItem_file_signout.Click += new System.EventHandler(this.ToolStripMenuItem_file_signout_Click);
            // 
            // ToolStripMenuItem_file_close
            // 
            this.ToolStripMenuItem_file_close.Name = "ToolStripMenuItem_file_close";
            this.ToolStripMenuItem_file_close.Click += new System.EventHandler(this.ToolStripMenuItem_file_close_Click);
            // 
            // ToolStripMenuItem_setting
            // 
            this.ToolStripMenuItem_setting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_setting_infoview,
            this.toolStripMenuItem_setting_projectLimit,
            this.ToolStripMenuItem_setting_changePass,
            this.toolStripMenuItem_setting_creationProject,
            this.toolStripMenuItem_setting_proxy,
            this.toolStripSeparator3,
            this.ToolStripMenuItem_setting_managementProject,
            this.ToolStripMenuItem_setting_managementUser,
            this.ToolStripMenuItem_setting_UserLastLoginDateTime,
            this.ToolStripMenuItemStatistics,
            this.ToolStripMenuItem_setting_MailDelivery,
            this.toolStripMenuItem_setting_setDWG,
            this.toolStripMenuItem_setting_preferences});
            this.ToolStripMenuItem_setting.Name = "ToolStripMenuItem_setting";
            this.ToolStripMenuItem_setting.Click += new System.EventHandler(this.ToolStripMenuItem_setting_Click);
            // 
            // ToolStripMenuItem_setting_infoview
            // 
            this.ToolStripMenuItem_setting_infoview.Name = "ToolStripMenuItem_setting_infoview";
            this.ToolStripMenuItem_setting_infoview.Click += new System.EventHandler(this.ToolStripMenuItem_setting_infoview_Click);
            // 
            // toolStripMenuItem_setting_projectLimit
            // 
            this.toolStripMenuItem_setting_projectLimit.Name = "toolStripMenuItem_setting_projectLimit";
            this.toolStripMenuItem_setting_projectLimit.Click += new System.EventHandler(this.toolStripMenuItem_setting_projectLimit_Click);
            // 
            // ToolStripMenuItem_setting_changePass
            // 
            this.ToolStripMenuItem_setting_changePass.Name = "ToolStripMenuItem_setting_changePass";
            this.ToolStripMenuItem_setting_changePass.Click += new System.EventHandler(this.ToolStripMenuItem_setting_changePass_Click);
            // 
            // toolStripMenuItem_setting_proxy
            // 
            this.toolStripMenuItem_setting_proxy.Name = "toolStripMenuItem_setting_proxy";
            this.toolStripMenuItem_setting_proxy.Click += new System.EventHandler(this.toolStripMenuItem_setting_proxy_Click);
            // 
            // ToolStripMenuItem_setting_managementProject
            // 
            this.ToolStripMenuItem_setting_managementProject.Name = "ToolStripMenuItem_setting_managementProject";
            this.ToolStripMenuItem_setting_managementProject.Click += new System.EventHandler(this.ToolStripMenuItem_setting_managementProject_Click);
            // 
            // ToolStripMenuItem_setting_managementUser
            // 
            this.ToolStripMenuItem_setting_managementUser.Name = "ToolStripMenuItem_setting_managementUser";
            this.ToolStripMenuItem_setting_managementUser.Click += new System.EventHandler(this.ToolStripMenuItem_setting_managementUser_Click);
            // 
            // ToolStripMenuItem_setting_UserLastLoginDateTime
            // 
            this.ToolStripMenuItem_setting_UserLastLoginDateTime.Name = "ToolStripMenuItem_setting_UserLastLoginDateTime";
            this.ToolStripMenuItem_setting_UserLastLoginDateTime.Click += new System.EventHandler(this.ToolStripMenuItem_setting_UserLastLoginDateTime_Click);
            // 
            // toolStripMenuItem_setting_preferences
            // 
            this.toolStripMenuItem_setting_preferences.Name = "toolStripMenuItem_setting_preferences";
            this.toolStripMenuItem_setting_preferences.Click += new System.EventHandler(this.toolStripMenuItem_setting_preferences_Click);
            // 
            // ToolStripMenuItem_setting_MailDelivery
            // 
            this.ToolStripMenuItem_setting_MailDelivery.Name = "ToolStripMenuItem_setting_MailDelivery";
            this.ToolStripMenuItem_setting_MailDelivery.Text = "メール配信設定(&M)";
            this.ToolStripMenuItem_setting_MailDelivery.Click += new System.EventHandler(this.ToolStripMenuItem_setting_MailDelivery_Click);
            // 
            // toolStripMenuItem_setting_creationProject
            // 
            this.toolStripMenuItem_setting_creationProject.Name = "toolStripMenuItem_setting_creationProject";
            this.toolStripMenuItem_setting_creationProject.Visible = false;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // ToolStripMenuItemStatistics
            // 
            this.ToolStripMenuItemStatistics.Name = "ToolStripMenuItemStatistics";
            this.ToolStripMenuItemStatistics.Text = "統計情報(&T)";
            this.ToolStripMenuItemStatistics.Click += new System.EventHandler(this.ToolStripMenuItemStatistics_Click);
            // 
            // toolStripMenuItem_setting_setDWG
            // 
            this.toolStripMenuItem_setting_setDWG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dWGtoPDF変換設定ToolStripMenuItem,
            this.dWGtoPDF変換設定の初期化ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripSeparator2,
            this.jWtoPDF変換設定ToolStripMenuItem,
            this.jWtoPDF変換設定を初期値に戻すToolStripMenuItem,
            this.外部参照エラーログの表示ToolStripMenuItem});
            this.toolStripMenuItem_setting_setDWG.Name = "toolStripMenuItem_setting_setDWG";
            this.toolStripMenuItem_setting_setDWG.Click += new System.EventHandler(this.toolStripMenuItem_setting_setDWG_Click);
            // 
            // dWGtoPDF変換設定ToolStripMenuItem
            // 
            this.dWGtoPDF変換設定ToolStripMenuItem.Name = "dWGtoPDF変換設定ToolStripMenuItem";
            this.dWGtoPDF変換設定ToolStripMenuItem.Click += new System.EventHandler(this.dWGtoPDF変換設定ToolStripMenuItem_Click);
            // 
            // dWGtoPDF変換設定の初期化ToolStripMenuItem
            // 
            this.dWGtoPDF変換設定の初期化ToolStripMenuItem.Name = "dWGtoPDF変換設定の初期化ToolStripMenuItem";
            this.dWGtoPDF変換設定の初期化ToolStripMenuItem.Click += new System.EventHandler(this.dWGtoPDF変換設定の初期化ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // jWtoPDF変換設定ToolStripMenuItem
            // 
            this.jWtoPDF変換設定ToolStripMenuItem.Name = "jWtoPDF変換設定ToolStripMenuItem";
            this.jWtoPDF変換設定ToolStripMenuItem.Click += new System.EventHandler(this.jWtoPDF変換設定ToolStripMenuItem_Click);
            // 
            // jWtoPDF変換設定を初期値に戻すToolStripMenuItem
            // 
            this.jWtoPDF変換設定を初期値に戻すToolStripMenuItem.Name = "jWtoPDF変換設定を初期値に戻すToolStripMenuItem";
            this.jWtoPDF変換設定を初期値に戻すToolStripMenuItem.Click += new System.EventHandler(this.jWtoPDF変換設定を初期値に戻すToolStripMenuItem_Click);
            // 
            // 外部参照エラーログの表示ToolStripMenuItem
            // 
            this.外部参照エラーログの表示ToolStripMenuItem.Name = "外部参照エラーログの表示ToolStripMenuItem";
            this.外部参照エラーログの表示ToolStripMenuItem.Click += new System.EventHandler(this.外部参照エラーログの表示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // ToolStripMenuItem_help
            // 
            this.ToolStripMenuItem_help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.契約内容ToolStripMenuItem,
            this.ToolStripMenuItem_Manual,
            this.ToolStripMenuItem_help_version});
            this.ToolStripMenuItem_help.Name = "ToolStripMenuItem_help";
            // 
            // 契約内容ToolStripMenuItem
            // 
            this.契約内容ToolStripMenuItem.Name = "契約内容ToolStripMenuItem";
            this.契約内容ToolStripMenuItem.Click += new System.EventHandler(this.契約内容ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_Manual
            // 
            this.ToolStripMenuItem_Manual.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_Manual_PhotoAlbum,
            this.ToolStripMenuItem_Manual_DWGtoPDF,
            this.ToolStripMenuItem_Manual_JWtoPDF});
            this.ToolStripMenuItem_Manual.Name = "ToolStripMenuItem_Manual";
            // 
            // ToolStripMenuItem_Manual_PhotoAlbum
            // 
            this.ToolStripMenuItem_Manual_PhotoAlbum.Name = "ToolStripMenuItem_Manual_PhotoAlbum";
            this.ToolStripMenuItem_Manual_PhotoAlbum.Click += new System.EventHandler(this.ToolStripMenuItem_Manual_PhotoAlbum_Click);
            // 
            // ToolStripMenuItem_Manual_DWGtoPDF
            // 
            this.ToolStripMenuItem_Manual_DWGtoPDF.Name = "ToolStripMenuItem_Manual_DWGtoPDF";
            this.ToolStripMenuItem_Manual_DWGtoPDF.Click += new System.EventHandler(this.ToolStripMenuItem_Manual_DWGtoPDF_Click);
            // 
            // ToolStripMenuItem_Manual_JWtoPDF
            // 
            this.ToolStripMenuItem_Manual_JWtoPDF.Name = "ToolStripMenuItem_Manual_JWtoPDF";
            this.ToolStripMenuItem_Manual_JWtoPDF.Click += new System.EventHandler(this.ToolStripMenuItem_Manual_JWtoPDF_Click);
            // 
            // ToolStripMenuItem_help_version
            // 
            this.ToolStripMenuItem_help_version.Name = "ToolStripMenuItem_help_version";
            this.ToolStripMenuItem_help_version.Click += new System.EventHandler(this.ToolStripMenuItem_help_version_Click);
            // 
            // statusStrip_main
            // 
            this.statusStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_state,
            this.toolStripStatusLabel_Progress,
            this.toolStripProgressBar});
            this.statusStrip_main.Location = new System.Drawing.Point(0, 658);
            this.statusStrip_main.Name = "statusStrip_main";
            this.statusStrip_main.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip_main.TabIndex = 3;
            // 
            // toolStripStatusLabel_state
            // 
            this.toolStripStatusLabel_state.Name = "toolStripStatusLabel_state";
            this.toolStripStatusLabel_state.Spring = true;
            this.toolStripStatusLabel_state.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_Progress
            // 
            this.toolStripStatusLabel_Progress.Name = "toolStripStatusLabel_Progress";
            this.toolStripStatusLabel_Progress.Visible = false;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(150, 16);
            this.toolStripProgressBar.Visible = false;
            // 
            // panel_login
            // 
            this.panel_login.Controls.Add(this.groupBox1);
            this.panel_login.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_login.Location = new System.Drawing.Point(0, 24);
            this.panel_login.Name = "panel_login";
            this.panel_login.Size = new System.Drawing.Size(1000, 634);
            this.panel_login.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label_loginid);
            this.groupBox1.Controls.Add(this.textBox_loginid);
            this.groupBox1.Controls.Add(this.label_password);
            this.groupBox1.Controls.Add(this.textBox_password);
            this.groupBox1.Controls.Add(this.checkBox_retention);
            this.groupBox1.Controls.Add(this.button_login);
            this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None);
            this.groupBox1.Location = new System.Drawing.Point(320, 200);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(360, 180);
            this.groupBox1.TabIndex = 0;
            // 
            // label_loginid
            // 
            this.label_loginid.Location = new System.Drawing.Point(16, 33);
            this.label_loginid.Name = "label_loginid";
            this.label_loginid.Size = new System.Drawing.Size(100, 20);
            this.label_loginid.TabIndex = 0;
            // 
            // textBox_loginid
            // 
            this.textBox_loginid.Location = new System.Drawing.Point(124, 30);
            this.textBox_loginid.Name = "textBox_loginid";
            this.textBox_loginid.Size = new System.Drawing.Size(220, 23);
            this.textBox_loginid.TabIndex = 1;
            // 
            // label_password
            // 
            this.label_password.Location = new System.Drawing.Point(16, 68);
            this.label_password.Name = "label_password";
            this.label_password.Size = new System.Drawing.Size(100, 20);
            this.label_password.TabIndex = 2;
            // 
            // textBox_password
            // 
            this.textBox_password.Location = new System.Drawing.Point(124, 65);
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.Size = new System.Drawing.Size(220, 23);
            this.textBox_password.TabIndex = 3;
            this.textBox_password.UseSystemPasswordChar = true;
            this.textBox_password.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_password_KeyDown);
            // 
            // checkBox_retention
            // 
            this.checkBox_retention.Location = new System.Drawing.Point(124, 98);
            this.checkBox_retention.Name = "checkBox_retention";
            this.checkBox_retention.Size = new System.Drawing.Size(220, 24);
            this.checkBox_retention.TabIndex = 4;
            // 
            // button_login
            // 
            this.button_login.Location = new System.Drawing.Point(224, 134);
            this.button_login.Name = "button_login";
            this.button_login.Size = new System.Drawing.Size(120, 30);
            this.button_login.TabIndex = 5;
            this.button_login.Click += new System.EventHandler(this.button_login_Click);
            // 
            // panel_main
            // 
            this.panel_main.Controls.Add(this.splitContainer_topAndButtom);
            this.panel_main.Controls.Add(this.panel_main_top2);
            this.panel_main.Controls.Add(this.panel_main_top);
            this.panel_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main.Location = new System.Drawing.Point(0, 24);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(1000, 634);
            this.panel_main.TabIndex = 2;
            this.panel_main.Visible = false;
            // 
            // panel_main_top
            // 
            this.panel_main_top.Controls.Add(this.groupBox_project);
            this.panel_main_top.Controls.Add(this.groupBox_serverOperation);
            this.panel_main_top.Controls.Add(this.groupBox_search);
            this.panel_main_top.Controls.Add(this.panel_TS0);
            this.panel_main_top.Controls.Add(this.button2);
            this.panel_main_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_main_top.Location = new System.Drawing.Point(0, 0);
            this.panel_main_top.Name = "panel_main_top";
            this.panel_main_top.Size = new System.Drawing.Size(1000, 62);
            this.panel_main_top.TabIndex = 0;
            // 
            // groupBox_project
            // 
            this.groupBox_project.Controls.Add(this.comboBox_projectSelect);
            this.groupBox_project.Location = new System.Drawing.Point(4, 2);
            this.groupBox_project.Name = "groupBox_project";
            this.groupBox_project.Size = new System.Drawing.Size(260, 56);
            this.groupBox_project.TabIndex = 0;
            // 
            // comboBox_projectSelect
            // 
            this.comboBox_projectSelect.Location = new System.Drawing.Point(8, 22);
            this.comboBox_projectSelect.Name = "comboBox_projectSelect";
            this.comboBox_projectSelect.Size = new System.Drawing.Size(244, 23);
            this.comboBox_projectSelect.TabIndex = 0;
            this.comboBox_projectSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_projectSelect.FormattingEnabled = true;
            this.comboBox_projectSelect.DropDown += new System.EventHandler(this.comboBox_projectSelect_DropDown);
            // 
            // groupBox_serverOperation
            // 
            this.groupBox_serverOperation.Controls.Add(this.button_serverSynchronism);
            this.groupBox_serverOperation.Controls.Add(this.button_serverUpload);
            this.groupBox_serverOperation.Controls.Add(this.button_serverDownload);
            this.groupBox_serverOperation.Location = new System.Drawing.Point(270, 2);
            this.groupBox_serverOperation.Name = "groupBox_serverOperation";
            this.groupBox_serverOperation.Size = new System.Drawing.Size(336, 56);
            this.groupBox_serverOperation.TabIndex = 1;
            // 
            // button_serverSynchronism
            // 
            this.button_serverSynchronism.Location = new System.Drawing.Point(8, 20);
            this.button_serverSynchronism.Name = "button_serverSynchronism";
            this.button_serverSynchronism.Size = new System.Drawing.Size(104, 28);
            this.button_serverSynchronism.TabIndex = 0;
            this.button_serverSynchronism.Click += new System.EventHandler(this.button_serverSynchronism_Click);
            // 
            // button_serverUpload
            // 
            this.button_serverUpload.Location = new System.Drawing.Point(116, 20);
            this.button_serverUpload.Name = "button_serverUpload";
            this.button_serverUpload.Size = new System.Drawing.Size(104, 28);
            this.button_serverUpload.TabIndex = 1;
            this.button_serverUpload.Click += new System.EventHandler(this.button_serverUpload_Click);
            // 
            // button_serverDownload
            // 
            this.button_serverDownload.Location = new System.Drawing.Point(224, 20);
            this.button_serverDownload.Name = "button_serverDownload";
            this.button_serverDownload.Size = new System.Drawing.Size(104, 28);
            this.button_serverDownload.TabIndex = 2;
            this.button_serverDownload.Click += new System.EventHandler(this.button_serverDownload_Click);
            // 
            // groupBox_search
            // 
            this.groupBox_search.Controls.Add(this.textBox_search);
            this.groupBox_search.Controls.Add(this.button_search);
            this.groupBox_search.Location = new System.Drawing.Point(612, 2);
            this.groupBox_search.Name = "groupBox_search";
            this.groupBox_search.Size = new System.Drawing.Size(250, 56);
            this.groupBox_search.TabIndex = 2;
            // 
            // textBox_search
            // 
            this.textBox_search.Location = new System.Drawing.Point(8, 23);
            this.textBox_search.Name = "textBox_search";
            this.textBox_search.Size = new System.Drawing.Size(168, 23);
            this.textBox_search.TabIndex = 0;
            this.textBox_search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_search_KeyDown);
            // 
            // button_search
            // 
            this.button_search.Location = new System.Drawing.Point(180, 20);
            this.button_search.Name = "button_search";
            this.button_search.Size = new System.Drawing.Size(62, 28);
            this.button_search.TabIndex = 1;
            this.button_search.Click += new System.EventHandler(this.button_search_Click);
            // 
            // panel_TS0
            // 
            this.panel_TS0.Controls.Add(this.buttonManagementUser);
            this.panel_TS0.Controls.Add(this.buttonManagementProject);
            this.panel_TS0.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.panel_TS0.Location = new System.Drawing.Point(866, 2);
            this.panel_TS0.Name = "panel_TS0";
            this.panel_TS0.Size = new System.Drawing.Size(130, 60);
            this.panel_TS0.TabIndex = 3;
            // 
            // buttonManagementUser
            // 
            this.buttonManagementUser.Location = new System.Drawing.Point(2, 2);
            this.buttonManagementUser.Name = "buttonManagementUser";
            this.buttonManagementUser.Size = new System.Drawing.Size(126, 27);
            this.buttonManagementUser.TabIndex = 0;
            this.buttonManagementUser.Click += new System.EventHandler(this.buttonManagementUser_Click);
            // 
            // buttonManagementProject
            // 
            this.buttonManagementProject.Location = new System.Drawing.Point(2, 31);
            this.buttonManagementProject.Name = "buttonManagementProject";
            this.buttonManagementProject.Size = new System.Drawing.Size(126, 27);
            this.buttonManagementProject.TabIndex = 1;
            this.buttonManagementProject.Click += new System.EventHandler(this.buttonManagementProject_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(840, 20);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(20, 20);
            this.button2.TabIndex = 4;
            this.button2.Text = "button2";
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel_main_top2
            // 
            this.panel_main_top2.Controls.Add(this.labelUpload);
            this.panel_main_top2.Controls.Add(this.progressBar);
            this.panel_main_top2.Controls.Add(this.buttonStop);
            this.panel_main_top2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_main_top2.Location = new System.Drawing.Point(0, 62);
            this.panel_main_top2.Name = "panel_main_top2";
            this.panel_main_top2.Size = new System.Drawing.Size(1000, 28);
            this.panel_main_top2.TabIndex = 1;
            // 
            // labelUpload
            // 
            this.labelUpload.Location = new System.Drawing.Point(6, 6);
            this.labelUpload.Name = "labelUpload";
            this.labelUpload.Size = new System.Drawing.Size(300, 18);
            this.labelUpload.TabIndex = 0;
            this.labelUpload.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(312, 4);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(220, 20);
            this.progressBar.TabIndex = 1;
            this.progressBar.Visible = false;
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(538, 1);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(90, 26);
            this.buttonStop.TabIndex = 2;
            this.buttonStop.Visible = false;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // splitContainer_topAndButtom
            // 
            this.splitContainer_topAndButtom.Panel1.Controls.Add(this.splitContainer_treelistAndViewer);
            this.splitContainer_topAndButtom.Panel2.Controls.Add(this.panel_main_bottom_tabctrl);
            this.splitContainer_topAndButtom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_topAndButtom.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_topAndButtom.Name = "splitContainer_topAndButtom";
            this.splitContainer_topAndButtom.TabIndex = 2;
            this.splitContainer_topAndButtom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer_topAndButtom.Panel1MinSize = 100;
            this.splitContainer_topAndButtom.Panel2MinSize = 60;
            this.splitContainer_topAndButtom.Size = new System.Drawing.Size(1000, 544);
            this.splitContainer_topAndButtom.SplitterDistance = 400;
            this.splitContainer_topAndButtom.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            // 
            // splitContainer_treelistAndViewer
            // 
            this.splitContainer_treelistAndViewer.Panel1.Controls.Add(this.splitContainer_treeAndList);
            this.splitContainer_treelistAndViewer.Panel2.Controls.Add(this.panel_main_bottom_viewer);
            this.splitContainer_treelistAndViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_treelistAndViewer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_treelistAndViewer.Name = "splitContainer_treelistAndViewer";
            this.splitContainer_treelistAndViewer.TabIndex = 0;
            this.splitContainer_treelistAndViewer.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainer_treelistAndViewer.Panel1MinSize = 100;
            this.splitContainer_treelistAndViewer.Panel2MinSize = 100;
            this.splitContainer_treelistAndViewer.Size = new System.Drawing.Size(1000, 400);
            this.splitContainer_treelistAndViewer.SplitterDistance = 560;
            this.splitContainer_treelistAndViewer.Panel2Collapsed = true;
            // 
            // splitContainer_treeAndList
            // 
            this.splitContainer_treeAndList.Panel1.Controls.Add(this.panel_main_treelist_tree);
            this.splitContainer_treeAndList.Panel2.Controls.Add(this.panel_main_treelist_list);
            this.splitContainer_treeAndList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_treeAndList.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_treeAndList.Name = "splitContainer_treeAndList";
            this.splitContainer_treeAndList.TabIndex = 0;
            this.splitContainer_treeAndList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainer_treeAndList.Panel1MinSize = 120;
            this.splitContainer_treeAndList.Panel2MinSize = 200;
            this.splitContainer_treeAndList.Size = new System.Drawing.Size(1000, 400);
            this.splitContainer_treeAndList.SplitterDistance = 240;
            this.splitContainer_treeAndList.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // panel_main_treelist_tree
            // 
            this.panel_main_treelist_tree.Controls.Add(this.treeView_cloud);
            this.panel_main_treelist_tree.Controls.Add(this.panel_main_treelist_tree_top);
            this.panel_main_treelist_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main_treelist_tree.Location = new System.Drawing.Point(0, 0);
            this.panel_main_treelist_tree.Name = "panel_main_treelist_tree";
            this.panel_main_treelist_tree.Size = new System.Drawing.Size(240, 400);
            this.panel_main_treelist_tree.TabIndex = 0;
            // 
            // panel_main_treelist_tree_top
            // 
            this.panel_main_treelist_tree_top.Controls.Add(this.labelStatus);
            this.panel_main_treelist_tree_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_main_treelist_tree_top.Location = new System.Drawing.Point(0, 0);
            this.panel_main_treelist_tree_top.Name = "panel_main_treelist_tree_top";
            this.panel_main_treelist_tree_top.Size = new System.Drawing.Size(240, 30);
            this.panel_main_treelist_tree_top.TabIndex = 0;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.labelStatus.Location = new System.Drawing.Point(4, 8);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(232, 18);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.ForeColor = System.Drawing.SystemColors.GrayText;
            // 
            // treeView_cloud
            // 
            this.treeView_cloud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_cloud.Location = new System.Drawing.Point(0, 30);
            this.treeView_cloud.Name = "treeView_cloud";
            this.treeView_cloud.Size = new System.Drawing.Size(240, 370);
            this.treeView_cloud.TabIndex = 1;
            this.treeView_cloud.AllowDrop = true;
            this.treeView_cloud.ContextMenuStrip = this.contextMenuStrip_tree;
            this.treeView_cloud.HideSelection = false;
            this.treeView_cloud.ImageList = this.imageList_treeView;
            this.treeView_cloud.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_cloud_AfterLabelEdit);
            this.treeView_cloud.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_cloud_BeforeLabelEdit);
            this.treeView_cloud.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_cloud_AfterSelect);
            this.treeView_cloud.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_cloud_NodeMouseClick);
            this.treeView_cloud.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_cloud_ItemDrag);
            this.treeView_cloud.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_cloud_DragDrop);
            this.treeView_cloud.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView_cloud_DragEnter);
            this.treeView_cloud.DragLeave += new System.EventHandler(this.treeView_cloud_DragLeave);
            this.treeView_cloud.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_cloud_DragOver);
            this.treeView_cloud.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_cloud_MouseDown);
            this.treeView_cloud.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_cloud_MouseUp);
            // 
            // panel_main_treelist_list
            // 
            this.panel_main_treelist_list.Controls.Add(this.listView_cloud);
            this.panel_main_treelist_list.Controls.Add(this.panel_main_treelist_list_top);
            this.panel_main_treelist_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main_treelist_list.Location = new System.Drawing.Point(0, 0);
            this.panel_main_treelist_list.Name = "panel_main_treelist_list";
            this.panel_main_treelist_list.Size = new System.Drawing.Size(316, 400);
            this.panel_main_treelist_list.TabIndex = 0;
            // 
            // panel_main_treelist_list_top
            // 
            this.panel_main_treelist_list_top.Controls.Add(this.button_list_addFil);
            this.panel_main_treelist_list_top.Controls.Add(this.button_list_addFol);
            this.panel_main_treelist_list_top.Controls.Add(this.comboBox_listviewMode);
            this.panel_main_treelist_list_top.Controls.Add(this.button_listviewMode);
            this.panel_main_treelist_list_top.Controls.Add(this.button_viewOPCL);
            this.panel_main_treelist_list_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_main_treelist_list_top.Location = new System.Drawing.Point(0, 0);
            this.panel_main_treelist_list_top.Name = "panel_main_treelist_list_top";
            this.panel_main_treelist_list_top.Size = new System.Drawing.Size(316, 30);
            this.panel_main_treelist_list_top.TabIndex = 0;
            // 
            // button_list_addFil
            // 
            this.button_list_addFil.Location = new System.Drawing.Point(3, 2);
            this.button_list_addFil.Name = "button_list_addFil";
            this.button_list_addFil.Size = new System.Drawing.Size(100, 26);
            this.button_list_addFil.TabIndex = 0;
            this.button_list_addFil.Click += new System.EventHandler(this.toolStripMenuItem_list_fileAdd_Click);
            // 
            // button_list_addFol
            // 
            this.button_list_addFol.Location = new System.Drawing.Point(107, 2);
            this.button_list_addFol.Name = "button_list_addFol";
            this.button_list_addFol.Size = new System.Drawing.Size(100, 26);
            this.button_list_addFol.TabIndex = 1;
            this.button_list_addFol.Click += new System.EventHandler(this.toolStripMenuItem_tree_folderAdd_Click);
            // 
            // comboBox_listviewMode
            // 
            this.comboBox_listviewMode.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.comboBox_listviewMode.Location = new System.Drawing.Point(170, 4);
            this.comboBox_listviewMode.Name = "comboBox_listviewMode";
            this.comboBox_listviewMode.Size = new System.Drawing.Size(110, 23);
            this.comboBox_listviewMode.TabIndex = 2;
            this.comboBox_listviewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_listviewMode.Enabled = false;
            // 
            // button_listviewMode
            // 
            this.button_listviewMode.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.button_listviewMode.Location = new System.Drawing.Point(250, 3);
            this.button_listviewMode.Name = "button_listviewMode";
            this.button_listviewMode.Size = new System.Drawing.Size(28, 24);
            this.button_listviewMode.TabIndex = 3;
            this.button_listviewMode.ImageList = this.imageList_listmode;
            this.button_listviewMode.Click += new System.EventHandler(this.button_listviewMode_Click);
            // 
            // button_viewOPCL
            // 
            this.button_viewOPCL.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.button_viewOPCL.Location = new System.Drawing.Point(284, 3);
            this.button_viewOPCL.Name = "button_viewOPCL";
            this.button_viewOPCL.Size = new System.Drawing.Size(28, 24);
            this.button_viewOPCL.TabIndex = 4;
            this.button_viewOPCL.ImageIndex = 6;
            this.button_viewOPCL.ImageList = this.imageList_listmode;
            this.button_viewOPCL.Click += new System.EventHandler(this.button_viewOPCL_Click);
            // 
            // listView_cloud
            // 
            this.listView_cloud.Controls.Add(this.textBoxFileName);
            this.listView_cloud.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_fileName,
            this.columnHeader_size,
            this.columnHeader_update,
            this.columnHeader_state,
            this.columnHeader_folderPath});
            this.listView_cloud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_cloud.Location = new System.Drawing.Point(0, 30);
            this.listView_cloud.Name = "listView_cloud";
            this.listView_cloud.Size = new System.Drawing.Size(316, 370);
            this.listView_cloud.TabIndex = 1;
            this.listView_cloud.AllowDrop = true;
            this.listView_cloud.ContextMenuStrip = this.contextMenuStrip_list;
            this.listView_cloud.FullRowSelect = true;
            this.listView_cloud.HideSelection = false;
            this.listView_cloud.LabelEdit = true;
            this.listView_cloud.LargeImageList = this.imageList_cloudFile_large;
            this.listView_cloud.SmallImageList = this.imageList_cloudFile_small;
            this.listView_cloud.UseCompatibleStateImageBehavior = false;
            this.listView_cloud.View = System.Windows.Forms.View.Details;
            this.listView_cloud.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_cloud_AfterLabelEdit);
            this.listView_cloud.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_cloud_BeforeLabelEdit);
            this.listView_cloud.Click += new System.EventHandler(this.listView_cloud_Click);
            this.listView_cloud.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_cloud_ColumnClick);
            this.listView_cloud.DoubleClick += new System.EventHandler(this.listView_cloud_DoubleClick);
            this.listView_cloud.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_cloud_DragDrop);
            this.listView_cloud.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_cloud_DragEnter);
            this.listView_cloud.DragLeave += new System.EventHandler(this.listView_cloud_DragLeave);
            this.listView_cloud.DragOver += new System.Windows.Forms.DragEventHandler(this.listView_cloud_DragOver);
            this.listView_cloud.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_cloud_DrawItem);
            this.listView_cloud.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_cloud_ItemDrag);
            this.listView_cloud.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_cloud_ItemSelectionChanged);
            this.listView_cloud.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_cloud_MouseDown);
            this.listView_cloud.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_cloud_MouseUp);
            this.listView_cloud.SelectedIndexChanged += new System.EventHandler(this.listView_cloud_SelectedIndexChanged);
            this.listView_cloud.SizeChanged += new System.EventHandler(this.listView_cloud_SizeChanged);
            // 
            // columnHeader_fileName
            // 
            this.columnHeader_fileName.Width = 260;
            // 
            // columnHeader_size
            // 
            this.columnHeader_size.Width = 90;
            // 
            // columnHeader_update
            // 
            this.columnHeader_update.Width = 140;
            // 
            // columnHeader_state
            // 
            this.columnHeader_state.Width = 100;
            // 
            // columnHeader_folderPath
            // 
            this.columnHeader_folderPath.Width = 200;
            // 
            // columnHeader_info_filename
            // 
            this.columnHeader_info_filename.Width = 260;
            // 
            // columnHeader_info_size
            // 
            this.columnHeader_info_size.Width = 90;
            // 
            // columnHeader_info_update
            // 
            this.columnHeader_info_update.Width = 140;
            // 
            // columnHeader_info_state
            // 
            this.columnHeader_info_state.Width = 100;
            // 
            // columnHeader_info_folder
            // 
            this.columnHeader_info_folder.Width = 200;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(0, 0);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(100, 23);
            this.textBoxFileName.TabIndex = 0;
            this.textBoxFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFileName.Visible = false;
            this.textBoxFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileName_KeyPress);
            this.textBoxFileName.Leave += new System.EventHandler(this.textBoxFileName_Leave);
            // 
            // panel_main_bottom_viewer
            // 
            this.panel_main_bottom_viewer.Controls.Add(this.pdfView1);
            this.panel_main_bottom_viewer.Controls.Add(this.panel_main_bottom_viewer_top);
            this.panel_main_bottom_viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main_bottom_viewer.Location = new System.Drawing.Point(0, 0);
            this.panel_main_bottom_viewer.Name = "panel_main_bottom_viewer";
            this.panel_main_bottom_viewer.Size = new System.Drawing.Size(400, 400);
            this.panel_main_bottom_viewer.TabIndex = 0;
            // 
            // panel_main_bottom_viewer_top
            // 
            this.panel_main_bottom_viewer_top.Controls.Add(this.label_ViewFileNM);
            this.panel_main_bottom_viewer_top.Controls.Add(this.button_viewHV);
            this.panel_main_bottom_viewer_top.Controls.Add(this.button_fullViewer);
            this.panel_main_bottom_viewer_top.Controls.Add(this.button_closeViewer);
            this.panel_main_bottom_viewer_top.Controls.Add(this.button_closeViewer_hide);
            this.panel_main_bottom_viewer_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_main_bottom_viewer_top.Location = new System.Drawing.Point(0, 0);
            this.panel_main_bottom_viewer_top.Name = "panel_main_bottom_viewer_top";
            this.panel_main_bottom_viewer_top.Size = new System.Drawing.Size(400, 30);
            this.panel_main_bottom_viewer_top.TabIndex = 0;
            // 
            // label_ViewFileNM
            // 
            this.label_ViewFileNM.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.label_ViewFileNM.Location = new System.Drawing.Point(4, 8);
            this.label_ViewFileNM.Name = "label_ViewFileNM";
            this.label_ViewFileNM.Size = new System.Drawing.Size(100, 18);
            this.label_ViewFileNM.TabIndex = 0;
            this.label_ViewFileNM.AutoEllipsis = true;
            // 
            // button_viewHV
            // 
            this.button_viewHV.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.button_viewHV.Location = new System.Drawing.Point(108, 2);
            this.button_viewHV.Name = "button_viewHV";
            this.button_viewHV.Size = new System.Drawing.Size(90, 26);
            this.button_viewHV.TabIndex = 1;
            this.button_viewHV.Click += new System.EventHandler(this.button_viewHV_Click);
            // 
            // button_fullViewer
            // 
            this.button_fullViewer.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.button_fullViewer.Location = new System.Drawing.Point(202, 2);
            this.button_fullViewer.Name = "button_fullViewer";
            this.button_fullViewer.Size = new System.Drawing.Size(100, 26);
            this.button_fullViewer.TabIndex = 2;
            this.button_fullViewer.Click += new System.EventHandler(this.button_fullViewer_Click);
            // 
            // button_closeViewer
            // 
            this.button_closeViewer.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.button_closeViewer.Location = new System.Drawing.Point(306, 2);
            this.button_closeViewer.Name = "button_closeViewer";
            this.button_closeViewer.Size = new System.Drawing.Size(90, 26);
            this.button_closeViewer.TabIndex = 3;
            this.button_closeViewer.Click += new System.EventHandler(this.button_closeViewer_Click);
            // 
            // button_closeViewer_hide
            // 
            this.button_closeViewer_hide.Location = new System.Drawing.Point(0, 0);
            this.button_closeViewer_hide.Name = "button_closeViewer_hide";
            this.button_closeViewer_hide.Size = new System.Drawing.Size(0, 0);
            this.button_closeViewer_hide.TabIndex = 4;
            this.button_closeViewer_hide.TabStop = false;
            this.button_closeViewer_hide.Click += new System.EventHandler(this.button_closeViewer_hide_Click);
            // 
            // pdfView1
            // 
            this.pdfView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfView1.Location = new System.Drawing.Point(0, 30);
            this.pdfView1.Name = "pdfView1";
            this.pdfView1.Size = new System.Drawing.Size(400, 370);
            this.pdfView1.TabIndex = 1;
            // 
            // panel_main_bottom_tabctrl
            // 
            this.panel_main_bottom_tabctrl.Controls.Add(this.tabControl_info);
            this.panel_main_bottom_tabctrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main_bottom_tabctrl.Location = new System.Drawing.Point(0, 0);
            this.panel_main_bottom_tabctrl.Name = "panel_main_bottom_tabctrl";
            this.panel_main_bottom_tabctrl.Size = new System.Drawing.Size(1000, 140);
            this.panel_main_bottom_tabctrl.TabIndex = 0;
            // 
            // tabControl_info
            // 
            this.tabControl_info.Controls.Add(this.tabPage_info);
            this.tabControl_info.Controls.Add(this.tabPage_seachResult);
            this.tabControl_info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_info.Location = new System.Drawing.Point(0, 0);
            this.tabControl_info.Name = "tabControl_info";
            this.tabControl_info.Size = new System.Drawing.Size(1000, 140);
            this.tabControl_info.TabIndex = 0;
            this.tabControl_info.SelectedIndex = 0;
            // 
            // tabPage_info
            // 
            this.tabPage_info.Controls.Add(this.listBox_info_infomation);
            this.tabPage_info.Location = new System.Drawing.Point(4, 24);
            this.tabPage_info.Name = "tabPage_info";
            this.tabPage_info.Size = new System.Drawing.Size(992, 112);
            this.tabPage_info.TabIndex = 0;
            this.tabPage_info.UseVisualStyleBackColor = true;
            // 
            // listBox_info_infomation
            // 
            this.listBox_info_infomation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox_info_infomation.Location = new System.Drawing.Point(0, 0);
            this.listBox_info_infomation.Name = "listBox_info_infomation";
            this.listBox_info_infomation.Size = new System.Drawing.Size(992, 112);
            this.listBox_info_infomation.TabIndex = 0;
            this.listBox_info_infomation.ContextMenuStrip = this.contextMenuStripInfo;
            this.listBox_info_infomation.HorizontalScrollbar = true;
            this.listBox_info_infomation.IntegralHeight = false;
            // 
            // tabPage_seachResult
            // 
            this.tabPage_seachResult.Controls.Add(this.listView_info_searchResult);
            this.tabPage_seachResult.Location = new System.Drawing.Point(4, 24);
            this.tabPage_seachResult.Name = "tabPage_seachResult";
            this.tabPage_seachResult.Size = new System.Drawing.Size(992, 112);
            this.tabPage_seachResult.TabIndex = 1;
            this.tabPage_seachResult.UseVisualStyleBackColor = true;
            // 
            // listView_info_searchResult
            // 
            this.listView_info_searchResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_info_filename,
            this.columnHeader_info_size,
            this.columnHeader_info_update,
            this.columnHeader_info_state,
            this.columnHeader_info_folder});
            this.listView_info_searchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_info_searchResult.Location = new System.Drawing.Point(0, 0);
            this.listView_info_searchResult.Name = "listView_info_searchResult";
            this.listView_info_searchResult.Size = new System.Drawing.Size(992, 112);
            this.listView_info_searchResult.TabIndex = 0;
            this.listView_info_searchResult.FullRowSelect = true;
            this.listView_info_searchResult.HideSelection = false;
            this.listView_info_searchResult.MultiSelect = false;
            this.listView_info_searchResult.UseCompatibleStateImageBehavior = false;
            this.listView_info_searchResult.View = System.Windows.Forms.View.Details;
            this.listView_info_searchResult.SelectedIndexChanged += new System.EventHandler(this.listView_info_searchResult_SelectedIndexChanged);
            // 
            // contextMenuStrip_tree
            // 
            this.contextMenuStrip_tree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_tree_folderAdd,
            this.toolStripSeparator_tree_sep1,
            this.toolStripMenuItem_tree_folderDel,
            this.ToolStripMenuItem_tree_rename,
            this.ToolStripMenuItem_tree_property,
            this.ToolStripMenuItem_tree_cleanUpTrash});
            this.contextMenuStrip_tree.Name = "contextMenuStrip_tree";
            this.contextMenuStrip_tree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_tree_Opening);
            this.contextMenuStrip_tree.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip_tree_Closed);
            // 
            // toolStripMenuItem_tree_folderAdd
            // 
            this.toolStripMenuItem_tree_folderAdd.Name = "toolStripMenuItem_tree_folderAdd";
            this.toolStripMenuItem_tree_folderAdd.Click += new System.EventHandler(this.toolStripMenuItem_tree_folderAdd_Click);
            // 
            // toolStripMenuItem_tree_folderDel
            // 
            this.toolStripMenuItem_tree_folderDel.Name = "toolStripMenuItem_tree_folderDel";
            this.toolStripMenuItem_tree_folderDel.Click += new System.EventHandler(this.toolStripMenuItem_tree_folderDel_Click);
            // 
            // ToolStripMenuItem_tree_rename
            // 
            this.ToolStripMenuItem_tree_rename.Name = "ToolStripMenuItem_tree_rename";
            this.ToolStripMenuItem_tree_rename.Click += new System.EventHandler(this.ToolStripMenuItem_tree_rename_Click);
            // 
            // toolStripMenuItem_copyOtherPrj
            // 
            this.toolStripMenuItem_copyOtherPrj.Name = "toolStripMenuItem_copyOtherPrj";
            this.toolStripMenuItem_copyOtherPrj.Click += new System.EventHandler(this.toolStripMenuItem_copyOtherPrj_Click);
            // 
            // ToolStripMenuItem_tree_cleanUpTrash
            // 
            this.ToolStripMenuItem_tree_cleanUpTrash.Name = "ToolStripMenuItem_tree_cleanUpTrash";
            this.ToolStripMenuItem_tree_cleanUpTrash.Click += new System.EventHandler(this.ToolStripMenuItem_tree_cleanUpTrash_Click);
            // 
            // toolStripMenuItem_tcTakeout
            // 
            this.toolStripMenuItem_tcTakeout.Name = "toolStripMenuItem_tcTakeout";
            this.toolStripMenuItem_tcTakeout.Click += new System.EventHandler(this.toolStripMenuItem_tcTakeout_Click);
            // 
            // toolStripMenuItem_tcRegist
            // 
            this.toolStripMenuItem_tcRegist.Name = "toolStripMenuItem_tcRegist";
            this.toolStripMenuItem_tcRegist.Click += new System.EventHandler(this.toolStripMenuItem_tcRegist_Click);
            // 
            // ToolStripMenuItem_tree_property
            // 
            this.ToolStripMenuItem_tree_property.Name = "ToolStripMenuItem_tree_property";
            this.ToolStripMenuItem_tree_property.Visible = false;
            this.ToolStripMenuItem_tree_property.Click += new System.EventHandler(this.ToolStripMenuItem_tree_property_Click);
            // 
            // toolStripSeparator_tree_sep1
            // 
            this.toolStripSeparator_tree_sep1.Name = "toolStripSeparator_tree_sep1";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // contextMenuStrip_list
            // 
            this.contextMenuStrip_list.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_list_fileAdd,
            this.toolStripMenuItem_list_fileReNM,
            this.toolStripMenuItem_list_fileDel,
            this.toolStripSeparator_list_sep1,
            this.toolStripMenuItem_list_serverSynchronism,
            this.toolStripMenuItem_list_serverUpload,
            this.toolStripMenuItem_list_serverDownload,
            this.toolStripSeparator_list_sep2,
            this.toolStripMenuItem_list_viewer,
            this.toolStripMenuItem_list_listMode,
            this.toolStripMenuItem_list_sort,
            this.変換ログToolStripMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItem_copyPass,
            this.toolStripMenuItem_copyScheme,
            this.toolStripSeparator5,
            this.toolStripMenuItem_copyOtherPrj,
            this.toolStripSeparator6,
            this.toolStripMenuItem_tcTakeout,
            this.toolStripMenuItem_tcRegist,
            this.toolStripSeparator_list_sep3,
            this.toolStripMenuItem_list_fileRecover,
            this.toolStripMenuItem_list_fileDelTrash});
            this.contextMenuStrip_list.Name = "contextMenuStrip_list";
            this.contextMenuStrip_list.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_list_Opening);
            this.contextMenuStrip_list.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip_list_Closed);
            // 
            // toolStripMenuItem_list_fileAdd
            // 
            this.toolStripMenuItem_list_fileAdd.Name = "toolStripMenuItem_list_fileAdd";
            this.toolStripMenuItem_list_fileAdd.Click += new System.EventHandler(this.toolStripMenuItem_list_fileAdd_Click);
            // 
            // toolStripMenuItem_list_fileReNM
            // 
            this.toolStripMenuItem_list_fileReNM.Name = "toolStripMenuItem_list_fileReNM";
            this.toolStripMenuItem_list_fileReNM.Click += new System.EventHandler(this.toolStripMenuItem_list_fileReNM_Click);
            // 
            // toolStripMenuItem_list_fileDel
            // 
            this.toolStripMenuItem_list_fileDel.Name = "toolStripMenuItem_list_fileDel";
            this.toolStripMenuItem_list_fileDel.Click += new System.EventHandler(this.toolStripMenuItem_list_fileDel_Click);
            // 
            // toolStripMenuItem_list_viewer
            // 
            this.toolStripMenuItem_list_viewer.Name = "toolStripMenuItem_list_viewer";
            this.toolStripMenuItem_list_viewer.Click += new System.EventHandler(this.toolStripMenuItem_list_viewer_Click);
            // 
            // 変換ログToolStripMenuItem
            // 
            this.変換ログToolStripMenuItem.Name = "変換ログToolStripMenuItem";
            this.変換ログToolStripMenuItem.Click += new System.EventHandler(this.変換ログToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_copyPass
            // 
            this.toolStripMenuItem_copyPass.Name = "toolStripMenuItem_copyPass";
            this.toolStripMenuItem_copyPass.Click += new System.EventHandler(this.toolStripMenuItem_copyPass_Click);
            // 
            // toolStripMenuItem_copyScheme
            // 
            this.toolStripMenuItem_copyScheme.Name = "toolStripMenuItem_copyScheme";
            this.toolStripMenuItem_copyScheme.Click += new System.EventHandler(this.toolStripMenuItem_copyScheme_Click);
            // 
            // toolStripMenuItem_list_fileRecover
            // 
            this.toolStripMenuItem_list_fileRecover.Name = "toolStripMenuItem_list_fileRecover";
            this.toolStripMenuItem_list_fileRecover.Visible = false;
            this.toolStripMenuItem_list_fileRecover.Click += new System.EventHandler(this.toolStripMenuItem_list_fileRecover_Click);
            // 
            // toolStripMenuItem_list_fileDelTrash
            // 
            this.toolStripMenuItem_list_fileDelTrash.Name = "toolStripMenuItem_list_fileDelTrash";
            this.toolStripMenuItem_list_fileDelTrash.Visible = false;
            this.toolStripMenuItem_list_fileDelTrash.Click += new System.EventHandler(this.toolStripMenuItem_list_fileDelTrash_Click);
            // 
            // toolStripMenuItem_list_serverSynchronism
            // 
            this.toolStripMenuItem_list_serverSynchronism.Name = "toolStripMenuItem_list_serverSynchronism";
            this.toolStripMenuItem_list_serverSynchronism.Click += new System.EventHandler(this.button_serverSynchronism_Click);
            // 
            // toolStripMenuItem_list_serverUpload
            // 
            this.toolStripMenuItem_list_serverUpload.Name = "toolStripMenuItem_list_serverUpload";
            this.toolStripMenuItem_list_serverUpload.Click += new System.EventHandler(this.button_serverUpload_Click);
            // 
            // toolStripMenuItem_list_serverDownload
            // 
            this.toolStripMenuItem_list_serverDownload.Name = "toolStripMenuItem_list_serverDownload";
            this.toolStripMenuItem_list_serverDownload.Click += new System.EventHandler(this.button_serverDownload_Click);
            // 
            // toolStripMenuItem_list_listMode
            // 
            this.toolStripMenuItem_list_listMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_list_listMode_details,
            this.ToolStripMenuItem_list_listMode_list,
            this.ToolStripMenuItem_list_listMode_icon,
            this.ToolStripMenuItem_list_listMode_thumbnail,
            this.ToolStripMenuItem_list_listMode_contents});
            this.toolStripMenuItem_list_listMode.Name = "toolStripMenuItem_list_listMode";
            // 
            // ToolStripMenuItem_list_listMode_details
            // 
            this.ToolStripMenuItem_list_listMode_details.Name = "ToolStripMenuItem_list_listMode_details";
            this.ToolStripMenuItem_list_listMode_details.Click += new System.EventHandler(this.viewerToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_list_listMode_list
            // 
            this.ToolStripMenuItem_list_listMode_list.Name = "ToolStripMenuItem_list_listMode_list";
            this.ToolStripMenuItem_list_listMode_list.Click += new System.EventHandler(this.viewerToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_list_listMode_icon
            // 
            this.ToolStripMenuItem_list_listMode_icon.Name = "ToolStripMenuItem_list_listMode_icon";
            this.ToolStripMenuItem_list_listMode_icon.Click += new System.EventHandler(this.viewerToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_list_listMode_thumbnail
            // 
            this.ToolStripMenuItem_list_listMode_thumbnail.Name = "ToolStripMenuItem_list_listMode_thumbnail";
            this.ToolStripMenuItem_list_listMode_thumbnail.Click += new System.EventHandler(this.viewerToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_list_listMode_contents
            // 
            this.ToolStripMenuItem_list_listMode_contents.Name = "ToolStripMenuItem_list_listMode_contents";
            this.ToolStripMenuItem_list_listMode_contents.Click += new System.EventHandler(this.viewerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_list_sort
            // 
            this.toolStripMenuItem_list_sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_list_sort_fileNM,
            this.toolStripMenuItem_list_sort_size,
            this.toolStripMenuItem_list_sort_update,
            this.toolStripMenuItem_list_sort_state,
            this.toolStripMenuItem_list_sort_forderNM});
            this.toolStripMenuItem_list_sort.Name = "toolStripMenuItem_list_sort";
            // 
            // toolStripMenuItem_list_sort_fileNM
            // 
            this.toolStripMenuItem_list_sort_fileNM.Name = "toolStripMenuItem_list_sort_fileNM";
            this.toolStripMenuItem_list_sort_fileNM.Click += new System.EventHandler(this.toolStripMenuItem_list_sort_Click);
            // 
            // toolStripMenuItem_list_sort_size
            // 
            this.toolStripMenuItem_list_sort_size.Name = "toolStripMenuItem_list_sort_size";
            this.toolStripMenuItem_list_sort_size.Click += new System.EventHandler(this.toolStripMenuItem_list_sort_Click);
            // 
            // toolStripMenuItem_list_sort_update
            // 
            this.toolStripMenuItem_list_sort_update.Name = "toolStripMenuItem_list_sort_update";
            this.toolStripMenuItem_list_sort_update.Click += new System.EventHandler(this.toolStripMenuItem_list_sort_Click);
            // 
            // toolStripMenuItem_list_sort_state
            // 
            this.toolStripMenuItem_list_sort_state.Name = "toolStripMenuItem_list_sort_state";
            this.toolStripMenuItem_list_sort_state.Click += new System.EventHandler(this.toolStripMenuItem_list_sort_Click);
            // 
            // toolStripMenuItem_list_sort_forderNM
            // 
            this.toolStripMenuItem_list_sort_forderNM.Name = "toolStripMenuItem_list_sort_forderNM";
            this.toolStripMenuItem_list_sort_forderNM.Click += new System.EventHandler(this.toolStripMenuItem_list_sort_Click);
            // 
            // toolStripSeparator_list_sep1
            // 
            this.toolStripSeparator_list_sep1.Name = "toolStripSeparator_list_sep1";
            // 
            // toolStripSeparator_list_sep2
            // 
            this.toolStripSeparator_list_sep2.Name = "toolStripSeparator_list_sep2";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripSeparator_list_sep3
            // 
            this.toolStripSeparator_list_sep3.Name = "toolStripSeparator_list_sep3";
            this.toolStripSeparator_list_sep3.Visible = false;
            // 
            // contextMenuStrip_listmode
            // 
            this.contextMenuStrip_listmode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_listmode_detailed,
            this.toolStripMenuItem_listmode_list,
            this.toolStripMenuItem_listmode_icon,
            this.toolStripMenuItem_listmode_thumbnail,
            this.toolStripMenuItem_listmode_contents});
            this.contextMenuStrip_listmode.Name = "contextMenuStrip_listmode";
            // 
            // toolStripMenuItem_listmode_detailed
            // 
            this.toolStripMenuItem_listmode_detailed.Name = "toolStripMenuItem_listmode_detailed";
            this.toolStripMenuItem_listmode_detailed.Click += new System.EventHandler(this.toolStripMenuItem_listmode_Click);
            // 
            // toolStripMenuItem_listmode_list
            // 
            this.toolStripMenuItem_listmode_list.Name = "toolStripMenuItem_listmode_list";
            this.toolStripMenuItem_listmode_list.Click += new System.EventHandler(this.toolStripMenuItem_listmode_Click);
            // 
            // toolStripMenuItem_listmode_icon
            // 
            this.toolStripMenuItem_listmode_icon.Name = "toolStripMenuItem_listmode_icon";
            this.toolStripMenuItem_listmode_icon.Click += new System.EventHandler(this.toolStripMenuItem_listmode_Click);
            // 
            // toolStripMenuItem_listmode_thumbnail
            // 
            this.toolStripMenuItem_listmode_thumbnail.Name = "toolStripMenuItem_listmode_thumbnail";
            this.toolStripMenuItem_listmode_thumbnail.Click += new System.EventHandler(this.toolStripMenuItem_listmode_Click);
            // 
            // toolStripMenuItem_listmode_contents
            // 
            this.toolStripMenuItem_listmode_contents.Name = "toolStripMenuItem_listmode_contents";
            this.toolStripMenuItem_listmode_contents.Click += new System.EventHandler(this.toolStripMenuItem_listmode_Click);
            // 
            // contextMenuStrip_fileCopyOrMove
            // 
            this.contextMenuStrip_fileCopyOrMove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_fileCopy,
            this.toolStripMenuItem_fileMove,
            this.toolStripSeparator1,
            this.toolStripMenuItem_fileCancel});
            this.contextMenuStrip_fileCopyOrMove.Name = "contextMenuStrip_fileCopyOrMove";
            // 
            // toolStripMenuItem_fileCopy
            // 
            this.toolStripMenuItem_fileCopy.Name = "toolStripMenuItem_fileCopy";
            this.toolStripMenuItem_fileCopy.Click += new System.EventHandler(this.toolStripMenuItem_fileCopy_Click);
            // 
            // toolStripMenuItem_fileMove
            // 
            this.toolStripMenuItem_fileMove.Name = "toolStripMenuItem_fileMove";
            this.toolStripMenuItem_fileMove.Click += new System.EventHandler(this.toolStripMenuItem_fileMove_Click);
            // 
            // toolStripMenuItem_fileCancel
            // 
            this.toolStripMenuItem_fileCancel.Name = "toolStripMenuItem_fileCancel";
            this.toolStripMenuItem_fileCancel.Click += new System.EventHandler(this.toolStripMenuItem_fileCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ここに取り出しToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // ここに取り出しToolStripMenuItem
            // 
            this.ここに取り出しToolStripMenuItem.Name = "ここに取り出しToolStripMenuItem";
            this.ここに取り出しToolStripMenuItem.Click += new System.EventHandler(this.ここに取り出しToolStripMenuItem_Click);
            // 
            // contextMenuStripInfo
            // 
            this.contextMenuStripInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuClearInfo});
            this.contextMenuStripInfo.Name = "contextMenuStripInfo";
            this.contextMenuStripInfo.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripInfo_Opening);
            // 
            // MenuClearInfo
            // 
            this.MenuClearInfo.Name = "MenuClearInfo";
            this.MenuClearInfo.Click += new System.EventHandler(this.MenuClearInfo_Click);
            // 
            // imageList_cloudFile_small
            // 
            this.imageList_cloudFile_small.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_cloudFile_small.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_cloudFile_small.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList_cloudFile_large
            // 
            this.imageList_cloudFile_large.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_cloudFile_large.ImageSize = new System.Drawing.Size(96, 96);
            this.imageList_cloudFile_large.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList_treeView
            // 
            this.imageList_treeView.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_treeView.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_treeView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_treeView.Images.AddRange(BlankImages(6, this.imageList_treeView.ImageSize));
            // 
            // imageList_fileIcon
            // 
            this.imageList_fileIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_fileIcon.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_fileIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_fileIcon.Images.AddRange(BlankImages(1, this.imageList_fileIcon.ImageSize));
            // 
            // imageList_listmode
            // 
            this.imageList_listmode.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_listmode.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_listmode.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_listmode.Images.AddRange(BlankImages(8, this.imageList_listmode.ImageSize));
            // 
            // timerCheckInHookMsg
            // 
            this.timerCheckInHookMsg.Tick += new System.EventHandler(this.timerCheckInHookMsg_Tick);
            // 
            // Form_main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.panel_main);
            this.Controls.Add(this.panel_login);
            this.Controls.Add(this.statusStrip_main);
            this.Controls.Add(this.menuStrip_main);
            this.MainMenuStrip = this.menuStrip_main;
            this.MinimumSize = new System.Drawing.Size(800, 560);
            this.Name = "Form_main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form_main_Load);
            this.Shown += new System.EventHandler(this.Form_main_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_main_FormClosing);
            this.menuStrip_main.ResumeLayout(false);
            this.menuStrip_main.PerformLayout();
            this.panel_main_top.ResumeLayout(false);
            this.statusStrip_main.ResumeLayout(false);
            this.statusStrip_main.PerformLayout();
            this.panel_main.ResumeLayout(false);
            this.contextMenuStrip_list.ResumeLayout(false);
            this.contextMenuStrip_tree.ResumeLayout(false);
            this.panel_main_treelist_list.ResumeLayout(false);
            this.panel_main_treelist_list_top.ResumeLayout(false);
            this.panel_main_treelist_list_top.PerformLayout();
            this.panel_main_treelist_tree.ResumeLayout(false);
            this.panel_main_treelist_tree_top.ResumeLayout(false);
            this.panel_main_bottom_viewer.ResumeLayout(false);
            this.panel_main_bottom_tabctrl.ResumeLayout(false);
            this.tabControl_info.ResumeLayout(false);
            this.tabPage_info.ResumeLayout(false);
            this.tabPage_info.PerformLayout();
            this.tabPage_seachResult.ResumeLayout(false);
            this.groupBox_project.ResumeLayout(false);
            this.groupBox_serverOperation.ResumeLayout(false);
            this.groupBox_search.ResumeLayout(false);
            this.groupBox_search.PerformLayout();
            this.panel_login.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_main_top2.ResumeLayout(false);
            this.panel_main_top2.PerformLayout();
            this.panel_main_bottom_viewer_top.ResumeLayout(false);
            this.contextMenuStrip_listmode.ResumeLayout(false);
            this.contextMenuStrip_fileCopyOrMove.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStripInfo.ResumeLayout(false);
            this.panel_TS0.ResumeLayout(false);
            this.splitContainer_treeAndList.Panel1.ResumeLayout(false);
            this.splitContainer_treeAndList.Panel2.ResumeLayout(false);
            this.splitContainer_treeAndList.ResumeLayout(false);
            this.splitContainer_topAndButtom.Panel1.ResumeLayout(false);
            this.splitContainer_topAndButtom.Panel2.ResumeLayout(false);
            this.splitContainer_topAndButtom.ResumeLayout(false);
            this.splitContainer_treelistAndViewer.Panel1.ResumeLayout(false);
            this.splitContainer_treelistAndViewer.Panel2.ResumeLayout(false);
            this.splitContainer_treelistAndViewer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_setting_MailDelivery;
    }
}
