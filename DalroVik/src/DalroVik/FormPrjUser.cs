/*
 * Shows a Windows Forms dialog for managing projects, their folders and their member users within
 * one domain. The constructor attaches handlers to the controls inside the embedded editProject
 * and newProject panels and to the toolbar buttons, then fills every caption from localized
 * resources. LoadServerData is expected to run before the form is shown, because it creates the
 * project, user and section lists. It fills those lists from the server, narrows the visible
 * projects by the flags on Class_fuc._Auth_flg, and finally calls InitSectionUserList. On Load the
 * saved window layout and the list view sorters are restored; on Shown the project tree is built
 * from _prjList, and full project data is fetched once unless GetAllProjectData is already true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TCWebAPI;
using WebAPI;

namespace DalroVik
{
    public partial class FormPrjUser : Form
    {
        /// <summary>
        /// Assigned only through the write-only WebApi property. LoadServerData and the Shown
        /// handler send their requests through it, so it must be set before either of them runs.
        /// </summary>
        private WebApi _webApi;
        /// <summary>
        /// Filled by LoadServerData. Depending on the flags, the server request may already be
        /// limited to the login user's project IDs.
        /// </summary>
        private List<TerioProject> _allPrjList;       //当該ドメインの全プロジェクト情報
        /// <summary>
        /// Either the same list object as _allPrjList or a new list filtered from it. In the first
        /// case, the in-place sort in ShowProjectTree reorders both lists.
        /// </summary>
        public List<TerioProject> _prjList;         //表示しているプロジェクト情報
        /// <summary>
        /// After LoadServerData runs, each user's ProjectName holds a comma-separated list of the
        /// names of that user's projects that appear in _prjList.
        /// </summary>
        public List<TerioUser> _allUserList;          //当該ドメインの全ユーザ情報
        /// <summary>
        /// Sorted by Name with string.CompareTo right after loading.
        /// </summary>
        public List<TerioSection> _sectionList;       //組織(Group)情報
        private bool _usedProjectChanged;
        /// <summary>
        /// Read by checkBoxDeliveryFolderUse_CheckedChanged to find out whether the project already
        /// has the delivery folder turned on before the box is unchecked.
        /// </summary>
        private TerioProject _currentProject;
        private bool inUserFolderSetting = false;
        private bool _projectListChanged = false;
        /// <summary>
        /// CorporationName and CorporationCode are copied from _webApi in LoadServerData.
        /// CorporationName then labels the root node of the project tree and the section user title
        /// shown on Shown.
        /// </summary>
        TCWebAPI.DomainInfo domain = new TCWebAPI.DomainInfo();
        /// <summary>
        /// Emptied each time the form's Load handler runs.
        /// </summary>
        public List<TerioUser> addUserList = new List<TerioUser>();

        public  TreeNode currentNode;              //現在選択されているnode

        /// <summary>
        /// Has only a setter, so code in this class reads _webApi directly.
        /// </summary>
        public WebApi WebApi
        {
            set {_webApi = value;}
        }

        public string UsedProjectId { get; set; } // オープンしているプロジェクトのID
        public bool UsedProjectChanged
        {
            get
            {
                return _usedProjectChanged;            // オープンしているプロジェクトに属性変更があったかをチェック
            }
        }

        public bool ProjectListChanged
        {
            get
            {
                return _projectListChanged;             // プロジェクトメタ情報に変更があったかチェック
            }
        }

        /// <summary>
        /// Returns the _prjList object itself, not a copy. A later LoadServerData call replaces
        /// that object, so a reference taken earlier stops following the form's data.
        /// </summary>
        public List<TerioProject> PrjectList
        {
            get { return _prjList; }
        }

        /// <summary>
        /// When true, the Shown handler skips the GetProject call. The handler sets it to true once
        /// that call returns no error.
        /// </summary>
        public bool GetAllProjectData { get; set; }

        /// <summary>
        /// When the delivery folder box is switched on, this value decides whether the storage
        /// limit checkbox is enabled: false enables it and true disables it.
        /// </summary>
        private bool limitOverStrage { get; set; }

        /// <summary>
        /// All three sorters are created in FormPrjUser_Load, one per list view, each with one
        /// ComparerMode per column.
        /// </summary>
        private ListViewItemComparer sectionUserSorter;
        private ListViewItemComparer prjUserSorter;
        private ListViewItemComparer folderUserSorter;

        /// <summary>
        /// _colTitlesSection and _colOrderSection are paired by index, giving one title and one
        /// ascending flag for each of the three section user columns.
        /// </summary>
        private string[] _colTitlesSection = {Properties.Resources.UserName, Properties.Resources.UserId, Properties.Resources.title_auth};
        private bool[] _colOrderSection = { true, true, true };        //3列分
                                                                       // メンバー
        private string[] _colTitlesPrj = { Properties.Resources.UserName, Properties.Resources.Section, Properties.Resources.UserId, Properties.Resources.title_auth };
        /// <summary>
        /// The same pairing for the four project member columns.
        /// </summary>
        private bool[] _colOrderPrj = { true, true, true, true };
        /// <summary>
        /// Five columns for the folder user list. The first is the read-only flag, which
        /// folderUserSorter compares as Bool rather than as a string.
        /// </summary>
        private string[] _colTitlesFolder = { Properties.Resources.ReadOnly, Properties.Resources.UserName, Properties.Resources.Section, Properties.Resources.UserId, Properties.Resources.title_auth };
        private bool[] _colOrderFolder = { true, true, true, true, true };

        /// <summary>
        /// _listViewSortCol starts at -1, which matches no column index.
        /// </summary>
        bool _listViewOrder = true;     // true - 昇順(Bool -> falseの順)
                                        // false - 降順(Bool -> trueの順)
        int _listViewSortCol = -1;

        // UI
        private ucNewProject newProject = new ucNewProject();
        /// <summary>
        /// Both panels are created together with the form. The constructor subscribes to their
        /// inner controls, so their clicks and link clicks run handlers defined in this class.
        /// </summary>
        private ucEditProject editProject = new ucEditProject();
        
        /// <summary>
        /// Event subscriptions are made before the captions are set. Each handler is attached
        /// exactly once per form instance.
        /// </summary>
        public  FormPrjUser()
        {
            InitializeComponent();
            //カスタマイズ
            // 新規追加
            editProject.linkLabelProject1.LinkClicked += linkLabelProject1_LinkClicked;
            // The folder link on the edit panel is routed to linkLabelProject2_LinkClicked.
            editProject.linkLabelFolder.LinkClicked += linkLabelProject2_LinkClicked;
            editProject.linkLabelEditProject.LinkClicked += linkLabelEditProject_LinkClicked;

            editProject.buttonPrjEdit.Click += buttonPrjEdit_Click;
            editProject.buttonAddFolder.Click += buttonAddFolder_Click;
            editProject.buttonAddDeliveryFolder.Click += buttonCreateDeliveryFolder_Click;
            editProject.linkLabelDeliveryFolder.LinkClicked += linkLabelDeliveryFolder_LinkClicked;
            editProject.checkBoxDeliveryFolderUse.CheckedChanged += checkBoxDeliveryFolderUse_CheckedChanged;

            newProject.buttonAddProjectFinish.Click += buttonAddProjectFinish_Click;

            newProject.linkLabelCloud1.LinkClicked += linkLabelCloud1_LinkClicked;
            // linkLabelEditProject is hidden only when TS0 is false and at least one of TS0P or
            // TS6 is true. When TS0 is set, it stays visible whatever the other flags are.
            if (!Class_fuc._Auth_flg.TS0)
            {
                if (Class_fuc._Auth_flg.TS0P || Class_fuc._Auth_flg.TS6)
                {
                    editProject.linkLabelEditProject.Visible = false;
                }
            }

            // Groupロック
            editProject.linkLabelTakeout.LinkClicked += linkLabelTakeout_LinkClicked;
            editProject.linkLabelTakeoutContinue.LinkClicked += linkLabelTakeoutContinue_LinkClicked;
            editProject.linkLabelTakingRelease.LinkClicked += linkLabelTakingRelease_LinkClicked;

            //toolアイコン
            toolStripButtonAddProject.Click += buttonAddProject_Click;
            // Each toolbar button goes to a one-line handler that calls a ShowAdd...Panel method
            // or a Delete... method.
            toolStripButtonAddAnyFolder.Click += buttonAddAnyFolder_Click;
            toolStripButtonAddDeliveryFolder.Click += buttonAddDeliveryFolder_Click;
            toolStripButtonDeleteProject.Click += buttonDeleteProject_Click;
            toolStripButtonDeleteAnyFolder.Click += buttonDeleteAnyFolder_Click;
            toolStripButtonDelteDeliveryFolder.Click += buttonDeleteDeliveryFolder_Click;

            labelUserListTitle.Text = Properties.Resources.ProjectMember;
            
            // All captions and tooltips come from Properties.Resources, so they follow the UI
            // culture that resource lookup uses.
            ユーザの追加ToolStripMenuItem.Text = Properties.Resources.allChoice;
            menuDeletePrjUser.Text = Properties.Resources.userDelete;
            toolTip1.SetToolTip(this.treeViewProject, DalroVik.Properties.Resources.projectFolderList);
            MenuAddProject.Text = DalroVik.Properties.Resources.projectNewCreate;
            MenuEditProject.Text = DalroVik.Properties.Resources.projectRename;
            MenuDeleteProject.Text = DalroVik.Properties.Resources.projectDelete;
            MenuAddFolder.Text = DalroVik.Properties.Resources.creatingFolder;
            MenuEditFolder.Text = DalroVik.Properties.Resources.renameFolder;
            MenuDeleteFolder.Text = DalroVik.Properties.Resources.deleteTheFolder;
            toolStripMenuItem_AddDeliveryFolder.Text = Properties.Resources.msg_DataSaveFolderNewCreate;
            toolStripMenuItem_EditDeliveryFolder.Text = Properties.Resources.msg_DataSaveFolderChange;
            toolStripMenuItem_DeleteDeliveryFolder.Text = Properties.Resources.msg_DataSaveFolderDelete;

            ManuAllExpand.Text = Properties.Resources.allDeployment;
            MenuAllNotExpand.Text = Properties.Resources.allCollapse;
            MenuSort.Text = Properties.Resources.sort;
            MenuSortName.Text = Properties.Resources.byName;
            MenuSortId.Text = Properties.Resources.orderCreation;

            toolStripButtonAddProject.Text = Properties.Resources.AddProject;
            toolStripButtonDeleteProject.Text = Properties.Resources.DeleteProject;
            toolStripButtonAddAnyFolder.Text = Properties.Resources.addNewFolder;
            toolStripButtonAddAnyFolder.ToolTipText = Properties.Resources.addNewFolder;
            toolStripButtonDeleteAnyFolder.Text = Properties.Resources.deleteFolder;
            toolStripButtonDeleteAnyFolder.ToolTipText = Properties.Resources.deleteFolder;
            toolStripButtonAddDeliveryFolder.Text = Properties.Resources.dataSaveFolderAdd;
            toolStripButtonAddDeliveryFolder.ToolTipText = Properties.Resources.dataSaveFolderAdd;
            toolStripButtonDelteDeliveryFolder.Text = Properties.Resources.dataSaveFolderDelete;
            toolStripButtonDelteDeliveryFolder.ToolTipText = Properties.Resources.dataSaveFolderDelete;

            buttonAddFolderUser.Text = Properties.Resources.add;
            toolTip1.SetToolTip(buttonAddFolderUser, DalroVik.Properties.Resources.msg_AvailableFolderUserAdd);
            buttonDeleteFolderUser.Text = Properties.Resources.delete2;
            toolTip1.SetToolTip(buttonDeleteFolderUser, DalroVik.Properties.Resources.msg_deleteUser);

            toolTip1.SetToolTip(this.listViewFolderUser, Properties.Resources.msg_FolderRegister);
            columnReadOnly.Text = Properties.Resources.ReadOnly;
            columnName.Text = Properties.Resources.title_username;
            columnSection.Text = Properties.Resources.Section;
            columnId.Text = Properties.Resources.title_userid;
            columnAuthority.Text = Properties.Resources.title_auth;
            全て選択ToolStripMenuItem.Text = Properties.Resources.allChoice;
            ユーザを削除ToolStripMenuItem.Text = Properties.Resources.userDelete2;

            toolTip1.SetToolTip(this.listViewPrjUser, Properties.Resources.msg_ProjectUserAdd);
            columnHeader4.Text = Properties.Resources.title_username;
            columnHeader5.Text = Properties.Resources.Section;
            columnHeader6.Text = Properties.Resources.title_userid;
            columnHeader7.Text = Properties.Resources.title_auth;

            // This caption is temporary; FormPrjUser_Shown replaces it with the domain name
            // followed by the all-section member text.
            labelSectionUserTitle.Text = Properties.Resources.folderUser+": ";
            label3.Text = Properties.Resources.allUserList + ": ";
            toolTip1.SetToolTip(this.treeViewSection, DalroVik.Properties.Resources.userManagementGroupList);
            // ContextMenuStrip3 and ManuAddGroupUser share the same registerAll caption.
            ContextMenuStrip3.Text = DalroVik.Properties.Resources.registerAll;
            ManuAddGroupUser.Text = DalroVik.Properties.Resources.registerAll;
            MenuAddAllUser.Text = DalroVik.Properties.Resources.allUserAdd;

            labelCover.Text = Properties.Resources.msg_ProjectEdit;
            toolTip1.SetToolTip(this.listViewSectionUser, DalroVik.Properties.Resources.userManagementUserList);
            columnHeader2.Text = DalroVik.Properties.Resources.title_username;
            columnHeader1.Text = DalroVik.Properties.Resources.title_userid;
            columnHeader3.Text = DalroVik.Properties.Resources.title_auth;
            MenuAllSelect.Text = Properties.Resources.allChoice;

            buttonAdd.Text =  Properties.Resources.add;
            toolTip1.SetToolTip(buttonAdd, DalroVik.Properties.Resources.msg_ProjectAddUser);
            buttonDel.Text = Properties.Resources.delete2;
            toolTip1.SetToolTip(buttonDel, DalroVik.Properties.Resources.msg_ProjectDeleteUserFailed);

            toolTip1.SetToolTip(buttonServerSynchronism, DalroVik.Properties.Resources.syncServer);
            buttonCancel.Text = Properties.Resources.windowClose;
            buttonTs0pUser.Text = Properties.Resources.partnerUserManagement;
            buttonProjectInfo.Text = Properties.Resources.projectUsageSituation;
            buttonSendMail.Text = Properties.Resources.SendMailNewAddMember;
            // The window title is set last, from the projectManagement resource.
            this.Text = Properties.Resources.projectManagement;
        }

        // 保存データ削減フォルダ有効チェックボックスが変更された場合の処理
        private void checkBoxDeliveryFolderUse_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box only decides whether the storage limit checkbox can be used, based
            // on limitOverStrage. The limit box itself is not checked here.
            if (editProject.checkBoxDeliveryFolderUse.Checked) 
            {
                // フォルダ容量制限を超えているときは容量制限チェックボックスを無効にする
                if (!limitOverStrage)
                {
                    editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = true;
                }
                else
                {
                    editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                }
            }
            else
            {
                // 現在ON→OFFに変更した場合は削除確認メッセージを表示する
                if (_currentProject.IsDeliveryFolderUse())
                {
                    // A confirmation is asked only when the project currently uses the delivery
                    // folder. Yes disables and clears the limit box; No puts the check back.
                    DialogResult result = MessageBox.Show(this, Properties.Resources.msg_ConfNotUseDeliveryFolderProject, Properties.Resources.msg_kunin,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.Yes)
                    {
                        editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                        editProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                    }
                    else
                    {
                        // Setting Checked back to true raises CheckedChanged again and runs the
                        // checked branch. That branch re-enables the limit box if limitOverStrage
                        // is false.
                        editProject.checkBoxDeliveryFolderUse.Checked = true;
                    }
                }
                else
                {
                    // The project does not use the folder yet, so unchecking disables and clears
                    // the limit box without any prompt.
                    editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                    editProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                }
            }
        }

        /// <summary>
        /// Thin handlers that connect the toolbar buttons to the panel and delete methods.
        /// </summary>
        private void buttonAddProject_Click(object sender, EventArgs e)
        {
            ShowAddProjectPanel();
        }
        private void buttonAddAnyFolder_Click(object sender, EventArgs e)
        {
            ShowAddFolderPanel();
        }
        private void buttonAddDeliveryFolder_Click(object sender, EventArgs e)
        {
            ShowAddDeliveryFolderPanel();
        }
        private void buttonDeleteProject_Click(object sender, EventArgs e)
        {
            DeleteProject();
        }
        private void buttonDeleteAnyFolder_Click(object sender, EventArgs e)
        {
            DeleteFolder();
        }
        private void buttonDeleteDeliveryFolder_Click(object sender, EventArgs e)
        {
            DeleteDeliveryFolder();
        }

        public  void ReloadUser()
        {
        }

        // サーバからプロジェクト情報,ユーザ情報,セクション情報を取得
        public  void LoadServerData()
        {
            // All four lists are created anew on each call. A list a caller obtained earlier
            // through PrjectList or the public fields is therefore no longer updated.
            _prjList = new List<TerioProject>();
            _allPrjList = new List<TerioProject>();
            _allUserList = new List<TerioUser>();
            _sectionList = new List<TerioSection>();

            // domain takes its name and code from _webApi on every load, before any request can
            // fail.
            domain.CorporationName = _webApi.DomainName;
            domain.CorporationCode = _webApi.DomainId;

            _allPrjList.Clear();
            WebApiRetern ret;
            // TS0P is tested before TS6, so when both are set without TS0 the ManageProjectId path
            // is used. Without TS0, the login user is fetched first and only that user's project
            // IDs are requested; otherwise the whole domain list is requested.
            if (Class_fuc._Auth_flg.TS0P)
            {
                if (!Class_fuc._Auth_flg.TS0)
                {
                    List<TerioUser> _loginUserList = new List<TerioUser>();
                    ret = _webApi.GetUserByLoginId(_webApi.LoginId, _loginUserList);
                    // On an error result the method returns at once, leaving the lists empty and
                    // not calling InitSectionUserList.
                    if (WebApi.IsApiResultError(ret)) return;

                    List<string> _manageProjectIds = new List<string>();
                    // Copies the login user's ManageProjectId entries into a new list that is
                    // passed to GetProjectNameList.
                    foreach (var _prj_id in _loginUserList[0].ManageProjectId)
                    {
                        _manageProjectIds.Add(_prj_id);
                    }
                    // 統括管理者は管理プロジェクトのみを見れる
                    ret = _webApi.GetProjectNameList(_manageProjectIds, TerioProject.IsEnableDeliveryFolderType.None, _allPrjList);
                }
                else
                {
                    //ドメイン全体管理者は全てのプロジェクトを見る
                    ret = _webApi.GetProjectNameList(TerioProject.IsEnableDeliveryFolderType.None, _allPrjList);
                }
            }
            else if (Class_fuc._Auth_flg.TS6)
            {
                if (!Class_fuc._Auth_flg.TS0)
                {
                    List<TerioUser> _loginUserList = new List<TerioUser>();
                    ret = _webApi.GetUserByLoginId(_webApi.LoginId, _loginUserList);
                    if (WebApi.IsApiResultError(ret)) return;

                    List<string> _manageProjectIds = new List<string>();
                    // Same as the TS0P path, but it takes the login user's ProjectID list instead
                    // of ManageProjectId.
                    foreach (var _prj_id in _loginUserList[0].ProjectID)
                    {
                        _manageProjectIds.Add(_prj_id);
                    }
                    // サーバ管理はログインユーザの所属プロジェクトのみを見れる
                    ret = _webApi.GetProjectNameList(_manageProjectIds, TerioProject.IsEnableDeliveryFolderType.None, _allPrjList);
                }
                else
                {
                    //ドメイン全体管理者は全てのプロジェクトを見る
                    ret = _webApi.GetProjectNameList(TerioProject.IsEnableDeliveryFolderType.None, _allPrjList);
                }
            }
            else
            {
                ret = _webApi.GetProjectNameList(TerioProject.IsEnableDeliveryFolderType.None, _allPrjList);
            }
            // A RetCode of 950 is reset to 0 here, so the following IsApiResultError check lets
            // loading continue with users and sections.
            if (ret.RetCode == 950)
            {
                // ドメインに更新権限なし の場合は処理を継続する
                ret.RetCode = 0;
            }

            if (WebApi.IsApiResultError(ret)) return;

            _allUserList.Clear();
            // All domain users are fetched regardless of the flags; only the project list is
            // narrowed.
            ret = _webApi.GetAllUser(_allUserList);
            if (WebApi.IsApiResultError(ret)) return;

            _sectionList.Clear();
            ret = _webApi.GetSection(_sectionList);
            if (WebApi.IsApiResultError(ret)) return;
            // Sorted in place by Name before InitSectionUserList reads it.
            _sectionList.Sort(delegate(TerioSection x, TerioSection y)
            { return x.Name.CompareTo(y.Name); });


            // プロジェクトリストを抽出
            if (Class_fuc._Auth_flg.TS0P && !Class_fuc._Auth_flg.TS0)
            {
                // 管理プロジェクトIDで抽出する
                TerioUser loginUser = _allUserList.Find(y => y.Id == Class_fuc._WebApi.LoginId);
                // Filters _allPrjList again by the login user, found in _allUserList by
                // Class_fuc._WebApi.LoginId. The result follows the order of ManageProjectId, and
                // an ID listed twice adds its project twice.
                List<TerioProject> _prjList2 = new List<TerioProject>();
                foreach (var prj_id in loginUser.ManageProjectId)
                {
                    List<TerioProject> _prj = _allPrjList.FindAll(x => x.Id == prj_id);
                    _prjList2.AddRange(_prj);
                }
                _prjList = _prjList2;
            }
            else if (Class_fuc._Auth_flg.TS6 && !Class_fuc._Auth_flg.TS0)
            {
                // サーバ管理はログインユーザの所属プロジェクトIDで抽出する
                TerioUser loginUser = _allUserList.Find(y => y.Id == Class_fuc._WebApi.LoginId);
                // Same filtering for TS6 without TS0, driven by the login user's ProjectID list.
                List<TerioProject> _prjList2 = new List<TerioProject>();
                foreach (string amProject in loginUser.ProjectID)
                {
                    List<TerioProject> _amProject = _allPrjList.FindAll(x => x.Id == amProject);
                    _prjList2.AddRange(_amProject);
                }
                _prjList = _prjList2;
            }
            else
            {
                // Otherwise _prjList and _allPrjList refer to the same list object.
                _prjList = _allPrjList;
            }
           
            // prjNames is reused for every user and cleared at the start of each one. string.Join
            // builds a new string, so reusing the list doesn't change names already stored.
            List<string> prjNames = new List<string>();

            foreach (TerioUser user in _allUserList)
            {
                prjNames.Clear();
                foreach (string prjId in user.ProjectID)
                {
                    // IDs not found in _prjList are skipped. For example, IDs p1, p2 and p9, where
                    // only p1 "Alpha" and p2 "Beta" are visible, give "Alpha, Beta".
                    TerioProject prj = _prjList.Find(z => z.Id == prjId);
                    if (prj != null)
                    {
                        prjNames.Add(prj.Name);
                    }
                }
                user.ProjectName = string.Join(", ", prjNames);
            }

            // Reached only if every request above succeeded.
            InitSectionUserList();
        }


        /// <summary>
        /// プロジェクト一覧表示
        /// </summary>
        private  void ShowProjectTree()
        {
            // Rebuilds the tree from scratch: one root node for the domain tagged TreeCloudData,
            // then one child per project.
            treeViewProject.Nodes.Clear();
            
            TreeNode node = new TreeNode(domain.CorporationName, 0, 0);
            node.Tag = new TreeCloudData();
            treeViewProject.Nodes.Add(node);
            // The sort works in place on _prjList, so the PrjectList property and, when the object
            // is shared, _allPrjList are reordered too.
            _prjList.Sort(delegate(TerioProject x, TerioProject y)
            { return x.Name.CompareTo(y.Name); });
            foreach (TerioProject prj in _prjList)
            {
                TreeNode prjNode = new TreeNode(prj.Name, 1, 1);
                prjNode.Tag = new TreePrjData(prj);
                node.Nodes.Add(prjNode);
                TreeNode childNode = null;
                // With IsTS6Only, a project node gets only the common folder node. Otherwise it
                // gets the member, private folder and common folder nodes at indexes 0, 1 and 2.
                // The Tag records the node kind as TreeUserData or TreeFolderData.
                if (Class_fuc._Auth_flg.IsTS6Only)
                {
                    childNode = new TreeNode(WebApi.CommonFolder, 5, 5);
                    childNode.Tag = new TreeFolderData(TreePrjNodeType.CommonFolder);
                    prjNode.Nodes.Insert(0, childNode);
                }
                else
                {
                    childNode = new TreeNode(Properties.Resources.ProjectMember, 2, 2);
                    childNode.Tag = new TreeUserData();
                    prjNode.Nodes.Insert(0, childNode);
                    childNode = new TreeNode(Properties.Resources.PrivateFolder, 6, 6);
                    childNode.Tag = new TreeFolderData(TreePrjNodeType.PrivateFolder);
                    prjNode.Nodes.Insert(1, childNode);
                    childNode = new TreeNode(WebApi.CommonFolder, 5, 5);
                    childNode.Tag = new TreeFolderData(TreePrjNodeType.CommonFolder);
                    prjNode.Nodes.Insert(2, childNode);
                }
            }
        }
        

        private void FormPrjUser_Load(object sender, EventArgs e)
        {
            // pt keeps the location the form had before settings are applied. It is restored if
            // the saved bounds don't intersect the working area that Screen.GetWorkingArea returns
            // for this form.
            Point pt = Location;
            Location = DalroVik.Properties.Settings.Default.ProjectLocation;
            ClientSize = DalroVik.Properties.Settings.Default.ProjectClientSize;
            // Splitter distances and column widths come from user settings; columnHeader1 uses the
            // FolderUserCol2Width setting.
            splitContainerBase.SplitterDistance = DalroVik.Properties.Settings.Default.ProjectSpBaseDistance;
            splitContainerClient.SplitterDistance = DalroVik.Properties.Settings.Default.ProjectSpClientDistance;
            splitContainer1.SplitterDistance = DalroVik.Properties.Settings.Default.ProjectSp1Distance;
            columnReadOnly.Width = DalroVik.Properties.Settings.Default.PrjUserCol1Width;
            columnName.Width = DalroVik.Properties.Settings.Default.PrjUserCol2Width;
            columnId.Width = DalroVik.Properties.Settings.Default.PrjUserCol3Width;
            columnHeader2.Width = DalroVik.Properties.Settings.Default.PrjUserCol4Width;
            columnHeader1.Width = DalroVik.Properties.Settings.Default.FolderUserCol2Width;
            columnHeader4.Width = DalroVik.Properties.Settings.Default.ColumnHeder4Width;
            columnHeader5.Width = DalroVik.Properties.Settings.Default.ColumnHeder5Width;
            columnHeader6.Width = DalroVik.Properties.Settings.Default.ColumnHeder6Width;

            if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
            {
                this.Location = pt;
            }

            // Same flag test as in the constructor: without TS0 but with TS0P or TS6, the new
            // project panel hides its cloud link, changes its label text, and buttonProjectInfo is
            // hidden.
            if (Class_fuc._Auth_flg.TS0P || Class_fuc._Auth_flg.TS6)
            {
                if (!Class_fuc._Auth_flg.TS0)
                {
                    newProject.linkLabelCloud1.Visible = false;
                    newProject.labelCloud.Text = Properties.Resources.msg_ProjectChoice;
                    //統括権限のみ使用の 全体管理ボタン
                    buttonProjectInfo.Visible = false;
                }
            }

            // Each sorter's ColumnModes holds one entry per column of its list view, matching the
            // title arrays: 3, 4 and 5 entries.
            sectionUserSorter = new ListViewItemComparer();
            sectionUserSorter.ColumnModes = new ListViewItemComparer.ComparerMode[] {
                ListViewItemComparer.ComparerMode.String,           // ユーザ名
                ListViewItemComparer.ComparerMode.String, 
                ListViewItemComparer.ComparerMode.String};
            this.listViewSectionUser.ListViewItemSorter = sectionUserSorter;

            prjUserSorter = new ListViewItemComparer();
            prjUserSorter.ColumnModes = new ListViewItemComparer.ComparerMode[] {
                ListViewItemComparer.ComparerMode.String,           // ユーザ名
                ListViewItemComparer.ComparerMode.String, 
                ListViewItemComparer.ComparerMode.String,
                ListViewItemComparer.ComparerMode.String};
            this.listViewPrjUser.ListViewItemSorter = prjUserSorter;

            folderUserSorter = new ListViewItemComparer();
            folderUserSorter.ColumnModes = new ListViewItemComparer.ComparerMode[] {
                ListViewItemComparer.ComparerMode.Bool,
                ListViewItemComparer.ComparerMode.String,           // ユーザ名
                ListViewItemComparer.ComparerMode.String, 
                ListViewItemComparer.ComparerMode.String,
                ListViewItemComparer.ComparerMode.String};
            this.listViewFolderUser.ListViewItemSorter = folderUserSorter;

            // The mail button's enabled state follows the MailDeliveryProjectParticipation setting
            // each time the form loads.
            buttonSendMail.Enabled = Properties.Settings.Default.MailDeliveryProjectParticipation;
            addUserList.Clear();

            // When IsLockGroup is false, all five takeout and release controls on editProject are
            // hidden; their handlers remain attached.
            if (!ApplicationData.Instance.IsLockGroup)
            {
                editProject.labelTakeOutTitle.Visible = false;
                editProject.linkLabelTakeout.Visible = false;
                editProject.linkLabelTakeoutContinue.Visible = false;
                editProject.labelUnLockingTitle.Visible = false;
                editProject.linkLabelTakingRelease.Visible = false;
            }
            
            // ドメインの保存データ削減機能の有無
            newProject.IsDeliveryFolderUseDomain = Class_fuc._WebApi.Domain.IsDeliveryFolderUse();
        }

        private void FormPrjUser_Shown(object sender, EventArgs e)
        {
            // ShowProjectTree always adds the root node first, so Nodes[0] exists for the
            // selection and expand that follow.
            ShowProjectTree();

            //全プロジェクトが表示されているノード
            treeViewProject.SelectedNode = treeViewProject.Nodes[0];
            // 全プロジェクトのノード
            treeViewProject.Nodes[0].Expand();   // 下にあるプロジェクトフォルダを表示させる
            labelSectionUserTitle.Text = domain.CorporationName + " " + Properties.Resources.AllSectionMember;
            // MenuDeleteProject is hidden whenever TS0 is false, regardless of TS0P or TS6.
            if (!Class_fuc._Auth_flg.TS0)
            {// サーバ管理はプロジェクトを削除できない
                MenuDeleteProject.Visible = false;
            }
            
            // 全プロジェクト情報を取得済みの場合は再取得はしない
            if (!this.GetAllProjectData)
            {
                // The wait cursor is set and DoEvents is called so the cursor change is painted
                // before the blocking GetProject call.
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                // 各プロジェクトのメンバ登録可能数をチェックできるようにするために、全プロジェクトを取得する
                if (_webApi.GetProject(_prjList).NoError())
                {
                    // Set only when the call succeeds, so a failed fetch is tried again the next
                    // time this handler runs.
                    this.GetAllProjectData = true;
                }
                // The cursor is restored whether or not the fetch succeeded.
                Cursor = Cursors.Default;
            }

        }
    }
}
