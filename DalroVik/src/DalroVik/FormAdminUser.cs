/*
 * Maintains the domain's users and user management groups (sections) through TCWebAPI.WebApi, with
 * a group tree on the left and a user list for the selected group on the right. LoadServerData
 * reads projects, users and sections into shared lists and rebuilds the tree. Each tree node's Tag
 * holds a TreeData that pairs a TerioSection with the users filed under it. Each edit is sent to
 * the server first and, if the call succeeds, mirrored into _userList, _sectionList and the
 * affected TreeData lists. The WebApi property must be set before any server call, and the Changed
 * flag records whether anything was modified. Searching filters _userList locally and shows the
 * matches in a split area above the main panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CloudClass;
using WebAPI;
using TCWebAPI;
using Utility;
using Server;
using System.IO;
using System.Reflection;
using System.Linq;

namespace DalroVik
{
    public partial class FormAdminUser : Form
    {
        /// <summary>
        /// Created in FormAdminUser_Shown and reused for every search, so the search button depends
        /// on the form having been shown at least once.
        /// </summary>
        private SearchUser _searchForm;

        /// <summary>
        /// Group node that was selected when a user row started to be dragged. DragOver refuses
        /// drops onto it, and DragLeave restores it as the selection.
        /// </summary>
        private TreeNode beforDragNode = null;

        /// <summary>
        /// Every user read from the server. It is handed by reference to FormAdminUserDetail and
        /// FormLoadCsv, and LoadServerData swaps in a new list instance, so any holder of the old
        /// list must be given the new one.
        /// </summary>
        public List<TerioUser> _userList = new List<TerioUser>();
        /// <summary>
        /// Users matched by the last confirmed search. It is cleared at the start of each search
        /// and only feeds listViewSearchResult.
        /// </summary>
        private List<TerioUser> _searchResult = new List<TerioUser>();

        /// <summary>
        /// All sections read from the server, plus whatever AddSection creates. Each section's Name
        /// is its slash-separated path below the domain root, and MakeTree and the rename checks
        /// match nodes on that path.
        /// </summary>
        public List<TerioSection> _sectionList = new List<TerioSection>();

        public List<TerioGroup> _groupList = new List<TerioGroup>();

        /// <summary>
        /// Projects read by GetAlravioUser. Entry k is shown at index k+1 in the search dialog's
        /// project combo, because index 0 there is the "not selected" entry.
        /// </summary>
        public List<TerioProject> _prjList = new List<TerioProject>();

        /// <summary>
        /// Cleared while a drag hovers over the tree, so that ShowList ignores the selection
        /// changes DragOver makes. Without this the list would be rebuilt under the drag and lose
        /// the selected rows being moved.
        /// </summary>
        private bool _redrawUserListView = true;

        /// <summary>
        /// アカウントの登録可能数
        /// </summary>
        int _accountMax = 0;

        /// <summary>
        /// アカウントの使用済み数
        /// </summary>
        int _accountUsed = 0;

        /// <summary>
        /// 更新フラグ
        /// </summary>
        public bool Changed { get; set; }

        /// <summary>
        /// Plain header texts without a sort arrow, one per column of listViewUser in display
        /// order. There are 9 when the Kana column is removed and 10 otherwise, and SetListHeader
        /// indexes them by column position.
        /// </summary>
        string[] _colTitles;

        /// <summary>
        /// Comparer attached to listViewUser in FormAdminUser_Load. listViewUser_ColumnClick sets
        /// its Column before each sort.
        /// </summary>
        ListViewItemComparer userSorter;

        /// <summary>
        /// Ascending flag per user-list column, ten entries. It decides which arrow SetListHeader
        /// draws and which order OpenLoadCsv passes to ShowList.
        /// </summary>
        private bool[] _colOrder = new bool[] { true, true, true, true, true, true, true, true, true, true };

        /// <summary>
        /// Column last passed to ShowList, where -1 means no column is marked. OpenLoadCsv reads it
        /// to redraw the list the same way after a CSV import.
        /// </summary>
        int sortCol = -1;
        
        /// <summary>
        /// Server API used by every call on this form. It is only set through the WebApi property,
        /// which must happen before LoadServerData.
        /// </summary>
        TCWebAPI.WebApi _webApi;

        /// <summary>
        /// webサービス経由アクセスのAPI
        /// </summary>
        public TCWebAPI.WebApi WebApi { set { _webApi = value; } }

        /// <summary>
        /// True from AddSection until the next AfterLabelEdit. It tells that handler that the
        /// edited node is new and must either be created on the server or removed from the tree.
        /// </summary>
        bool AddMode;

        /// <summary>
        /// InitializeComponent must come first because it creates the controls whose designer texts
        /// the following lines replace with localized resources.
        /// </summary>
        public FormAdminUser()
        {
            InitializeComponent();

            // A fresh form reports no modification until an add, edit, delete, move or import sets
            // Changed.
            Changed = false;

            // Every visible text and tooltip is overwritten from Properties.Resources, so the
            // designer's texts only matter if a line here is removed.
            所属の追加ToolStripMenuItem.Text = Properties.Resources.userManagementGroupCreate;
            所属名の変更ToolStripMenuItem.Text = Properties.Resources.userManagementGroupReName;
            削除ToolStripMenuItem.Text = Properties.Resources.userManagementGroupDelete;
            ユーザーの追加ToolStripMenuItem.Text = Properties.Resources.userRegist;
            ユーザー情報の編集ToolStripMenuItem.Text = Properties.Resources.userInfoEdit;
            ManuSelectAll.Text = Properties.Resources.allChoice;
            削除ToolStripMenuItem1.Text = Properties.Resources.userDelete;
            buttonClose.Text = Properties.Resources.windowClose;
            buttonAddCsvUser.Text = Properties.Resources.newUserBatchAdd;
            toolTip1.SetToolTip(buttonAddCsvUser, Properties.Resources.csv2NewUsersRegist);
            buttonSearch.Text = Properties.Resources.search;
            toolTip1.SetToolTip(buttonSearch, Properties.Resources.msg_UserSearch);
            buttonCsvOut.Text = Properties.Resources.csvOutput;
            toolTip1.SetToolTip(buttonCsvOut, Properties.Resources.msg_exportUserList2Csv);
            toolTip1.SetToolTip(treeViewSection, Properties.Resources.msg_ManagementGroupHierarchical);
            MenuClearSearchArea.Text = Properties.Resources.searchResultClear;
            MenuCloseSearchArea.Text = Properties.Resources.searchResultClose;
            buttonModifyCsvUser.Text = Properties.Resources.existingUserBatchCorrection;
            toolTip1.SetToolTip(buttonModifyCsvUser, Properties.Resources.csv2BatchCorrection);
            toolTip1.SetToolTip(buttonServerSynchronism, Properties.Resources.syncServer);
            tabPage1.Text = Properties.Resources.searchResult;
            toolStripLabel1.Text = Properties.Resources.userManagementGroup;
            toolStripButtonAddSection.Text = Properties.Resources.add2;
            toolStripButtonDelSection.Text = Properties.Resources.delete;
            toolStripLabelName.Text = Properties.Resources.userManagementGroup;
            toolStripButtonEditUser.Text = Properties.Resources.edit;
            toolStripButtonDelUser.Text = Properties.Resources.delete;
            toolStripButtonAddUser.Text = Properties.Resources.userRegist;
            toolTip1.SetToolTip(listViewSearchResult, Properties.Resources.searchResultList);
            columnHeaderSearchId.Text = Properties.Resources.title_userid;
            columnHeaderSearchName.Text = Properties.Resources.title_userid;
            columnHeaderSearchKana.Text = Properties.Resources.title_kana;
            columnHeaderSearchMail.Text = Properties.Resources.emailAddress;
            columnHeaderSearchAuth.Text = Properties.Resources.title_auth;
            columnHeaderSearchPost.Text = Properties.Resources.csv_item_post;
            columnHeaderAccessLog.Text = Properties.Resources.finalSignin;
            columnHeaderSearchLimit.Text = Properties.Resources.title_limit;
            columnHeaderSearchSection.Text = Properties.Resources.userManagementGroup2;
            toolTip1.SetToolTip(listViewUser, Properties.Resources.msg_UserRegistrationList);

            // The main list's header texts are set here too, but SetListHeader later replaces them
            // with _colTitles entries, so the two sets should stay in step.
            columnId.Text = Properties.Resources.title_userid;
            columnName.Text = Properties.Resources.title_username;
            columnKana.Text = Properties.Resources.title_kana;
            columnMail.Text = Properties.Resources.title_email;
            columnAutho.Text = Properties.Resources.title_auth;
            columnPost.Text = Properties.Resources.userTitle;
            columnAccessLog.Text = Properties.Resources.finalSignin;
            columnLimit.Text = Properties.Resources.title_limit;
            columnBikou.Text = Properties.Resources.Section;

            Text = Properties.Resources.userManagement;

            {
                // When getLang returns false, the Kana column is dropped from both list views and
                // _colTitles omits the kana title. SetListViewItem makes the same getLang test and
                // skips the kana subitem, so cells stay under their own headers: without kana, the
                // mail address becomes column 2 instead of 3.
                EnvLang lang = new EnvLang();
                if (!lang.getLang())
                {
                    listViewSearchResult.Columns.Remove(columnHeaderSearchKana);
                    listViewUser.Columns.Remove(columnKana);
                    _colTitles = new string[] 
                    { 
                        Properties.Resources.title_userid, 
                        Properties.Resources.title_username, 
                        Properties.Resources.title_email, 
                        Properties.Resources.title_auth, 
                        Properties.Resources.title_post, 
                        Properties.Resources.finalSignin, 
                        Properties.Resources.title_limit,
                        Properties.Resources.Section,
                        Properties.Resources.UserManagement_AffiliationProject
                     };
                }
                else
                {
                    // With kana shown, the ten titles follow the ten designer columns of
                    // listViewUser one to one. SetListHeader relies on that when it writes the
                    // texts by index.
                    _colTitles = new string[]
                    { 
                        Properties.Resources.title_userid, 
                        Properties.Resources.title_username, 
                        Properties.Resources.title_kana,
                        Properties.Resources.title_email, 
                        Properties.Resources.title_auth, 
                        Properties.Resources.title_post, 
                        Properties.Resources.finalSignin, 
                        Properties.Resources.title_limit,
                        Properties.Resources.Section,
                        Properties.Resources.UserManagement_AffiliationProject
                    };
                }
            }
        }

        /// <summary>
        /// Closing runs FormAdminUser_FormClosing, which stores the window geometry and column
        /// widths.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            Close();
        }

        //---------------------------------------------------
        //  登録中のユーザを登録する
        //---------------------------------------------------
        public void LoadServerData()
        {
            // Reloads everything from the server and rebuilds the tree. The lists are replaced
            // with new instances, so any holder of the old lists has to be given the new ones.
            // Users are read before sections because GetAlravioSection clears SectionIDs that
            // point at no section.
            _prjList = new List<TerioProject>();
            // Both reads fill the lists that were just created here, because GetAlravioUser and
            // GetAlravioSection clear and append to _userList and _sectionList rather than
            // allocate them.
            _userList = new List<TerioUser>();
            GetAlravioUser();
            _sectionList = new List<TerioSection>();
            GetAlravioSection();

            // Inserted after GetAlravioSection has run, so the stale-SectionID check there is made
            // only against sections read from the server.
            _sectionList.Insert(0, new TerioSection { });
            // MakeTree ends by selecting the root node, which raises AfterSelect and redraws the
            // list. ShowID then refreshes the account counter from the server.
            MakeTree();
            ShowID();
        }

        //--------------------------------------------------
        //  プロジェクトからユーザ情報を取得
        //--------------------------------------------------
        private void GetAlravioUser()
        {
            // Projects are loaded before users because the per-user ProjectName built at the end
            // of this method looks names up in _prjList.
            _prjList.Clear();
            WebApiRetern ret = _webApi.GetProject(_prjList);
            // This return code from GetProject is reset to 0, so the loading goes on to the users
            // instead of stopping at the error check below.
            if (ret.RetCode == 950)//テストコード
            {
                ret.RetCode = 0;
            }
            // On an API error the method stops early, and _userList keeps whatever it held before,
            // which under LoadServerData is an empty list.
            if (WebApi.IsApiResultError(ret))
            {
                return;
            }
            _userList.Clear();
            ret = _webApi.GetAllUser(_userList);

            if (WebApi.IsApiResultError(ret))
            {
                return;
            }
            // A user without an Id gets an empty SectionID, so UpdateSectionNode files it only
            // under a section whose trimmed Id is also empty.
            foreach (TerioUser user in _userList)
            {
                if (string.IsNullOrEmpty(user.Id))
                {
                    user.SectionID = "";
                }
            }

            // Last sign-in times come from a separate call with an empty filter and are matched to
            // users by Id. If that call fails, nothing is changed and the sign-in column stays as
            // loaded.
            var lastLoginList = new List<TerioUser>();
            if (_webApi.GetUserLastSignIn("", lastLoginList).NoError())
            {
                foreach (var user in _userList)
                {
                    var loguser = lastLoginList.Find(x => { return x.Id == user.Id; });
                    if (loguser != null)
                    {
                        user.LastSignIn = loguser.LastSignIn;
                    }

                }
            }

            // 参加プロジェクト名を設定する
            var names = new List<string>();
            // ProjectName is the comma-joined list of the names of projects the user belongs to,
            // and IDs not found in _prjList are skipped. For example, ProjectID [p1, p9] with only
            // p1 known as "Alpha" gives "Alpha". The names list is reused and cleared for each
            // user.
            foreach (var user in _userList)
            {
                names.Clear();
                foreach (var projId in user.ProjectID)
                {
                    var prj = _prjList.Find(z => { return z.Id == projId; });
                    if (prj != null)
                    {
                        names.Add(prj.Name);
                    }
                }
                user.ProjectName = string.Join(", ", names);
            }

        }

        //------------------------------------------------------------
        //  画面表示
        //------------------------------------------------------------
        private void ShowID()
        {
            // Reads the account limit and usage for the domain. AddUser compares these two counts
            // before opening the registration dialog.
            DomainInfo info = new DomainInfo();

            // On failure both counts become 0, so AddUser's check (0 >= 0) blocks new
            // registrations until a later ShowID succeeds. The IdCount label keeps its previous
            // text in that case.
            if (_webApi.GetDomainInfo(info).RetCode != 0)
            {
                MessageBox.Show(this, Properties.Resources.DomainInfoError, Properties.Resources.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                _accountMax = 0;
                _accountUsed = 0;
            }
            else
            {
                _accountMax = info.AccountLimit;
                _accountUsed = info.AccountPresent;
                // With 48 accounts used out of 50, for example, the label reads the resource
                // prefix followed by "48 / 50".
                IdCount.Text = Properties.Resources.idNum + " " + _accountUsed.ToString() + " / " + _accountMax.ToString();
            }
        }


        //--------------------------------------------------
        //  セクションの情報を取得
        //--------------------------------------------------
        private void GetAlravioSection()
        {
            // The list is cleared and refilled in place, so callers that hold _sectionList see the
            // new contents.
            _sectionList.Clear();
            if (WebApi.IsApiResultError(_webApi.GetSection(_sectionList)))
            {
                return;
            }
            // Null Ids are turned into empty strings, because MakeTree skips sections whose Id is
            // exactly "" and later comparisons call Trim on the Id.
            foreach (TerioSection sect in _sectionList)
            {
                if (string.IsNullOrEmpty(sect.Id))
                {
                    sect.Id = "";
                }
            }
            // Without users there is nothing to check against the sections.
            if (_userList == null)
            {
                return;
            }
            // A user whose SectionID names no loaded section is moved to an empty SectionID, which
            // keeps it out of every group node built from the server's sections.
            foreach (TerioUser user in _userList)
            {
                if (!string.IsNullOrEmpty(user.SectionID) && _sectionList.Find(delegate (TerioSection x) { return x.Id == user.SectionID; }) == null)
                {
                    user.SectionID = "";
                }
            }
        }

        //--------------------------------------------------
        //  メニュー表示更新
        //--------------------------------------------------
        private void SetConttextMenuStatus()
        {
            // Nodes[0] is the domain root built by MakeTree. It stands for no section, so renaming
            // and deleting are disabled for it, and the method expects the tree to be non-empty.
            if (treeViewSection.SelectedNode == treeViewSection.Nodes[0])
            {
                所属名の変更ToolStripMenuItem.Enabled = false;
                削除ToolStripMenuItem.Enabled = false;
                toolStripButtonDelSection.Enabled = false;
            }
            else
            {
                所属名の変更ToolStripMenuItem.Enabled = true;
                削除ToolStripMenuItem.Enabled = true;
                toolStripButtonDelSection.Enabled = true;
            }
        }

        //--------------------------------------------------
        //  リスト表示のタイトルを取得
        //--------------------------------------------------
        private string GetListTitle(TreeNode node, string currentTitle = "")
        {
            // Builds the caption from the root down, with " / " between levels and the root's text
            // included. currentTitle stands in for the selected node's own text while a label edit
            // is not yet committed. For a node B under A under root "dom", the result is "dom / A
            // / B", and with currentTitle "C" it is "dom / A / C". The final Substring cuts off
            // the trailing " / ".
            string title = "";

            if (currentTitle != "")
            {
                title = currentTitle + " / ";
                node = node.Parent;
            }
            while (node != null)
            {
                title = node.Text + " / " + title;
                node = node.Parent;
            }

            return (title.Substring(0, title.Length - " / ".Length));
        }

        //--------------------------------------------------
        //  セクションを選択したときの処理
        //--------------------------------------------------
        private void treeViewSection_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a node refreshes the group menu state and lists that node's users in
            // stored order with no column marked as sorted.
            SetConttextMenuStatus();

            ShowList(treeViewSection.SelectedNode, true, -1);
        }

        //--------------------------------------------------
        //  テキスト表示時のノード名表示
        //--------------------------------------------------
        private string GetSectionFullPath(TreeNode node, string title = "")
        {
            // Builds the section path that is stored on the server and used as TreeNode.Name. It
            // uses "/" as the separator and leaves out the root, because the loop stops at the
            // node whose Parent is null. For a new child "C" under A, the title "C" gives "C/",
            // then "A/C/", and finally "A/C" after the trailing slash is cut. Callers pass the
            // edited label, so the text is never empty there.
            if (node == null)
            {
                return ("");
            }

            string text = "";
            if (title != "")
            {
                text = title + "/";
                node = node.Parent;
            }
            while (node.Parent != null)
            {
                text = node.Text + "/" + text;
                node = node.Parent;
            }
            return (text.Substring(0, text.Length - 1));
        }

        //--------------------------------------------------
        //  セクションの新規登録
        //--------------------------------------------------
        private void 所属の追加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a new child under the selected node in label-edit mode, and
            // treeViewSection_AfterLabelEdit completes it.
            AddSection();
        }

        /// <summary>
        /// Adds a placeholder child with a free default name under the selected node and starts
        /// editing its label. The server call happens only in AfterLabelEdit, and a selected node
        /// is required.
        /// </summary>
        private void AddSection()
        {

            // Tries the plain resource name first, then appends "(1)", "(2)" and so on until no
            // sibling matches, comparing trimmed text without regard to case. If "New" and
            // "New(1)" already exist, for example, count 0 and count 1 collide and "New(2)" is
            // used.
            string name = null;
            TreeNode findNode;
            int count = 0;
            bool nameChanged = true;
            while (nameChanged)
            {
                findNode = treeViewSection.SelectedNode.FirstNode;
                name = Properties.Resources.newAffiliation;
                if (count != 0)
                {
                    name += "(" + count.ToString() + ")";
                }
                nameChanged = false;
                while (findNode != null)
                {
                    if (name.ToUpper() == findNode.Text.Trim().ToUpper())
                    {
                        nameChanged = true;
                        break;
                    }
                    findNode = findNode.NextNode;
                }
                ++count;
            }
            // Adding returns the new node, which is selected and put into edit mode right away.
            // That selection raises AfterSelect, whose ShowList only sets the caption because the
            // node has no TreeData yet.
            treeViewSection.SelectedNode = treeViewSection.SelectedNode.Nodes.Add(name);
            treeViewSection.SelectedNode.BeginEdit();
            // ShowList returns on a node without a Tag before clearing the list, so this clear
            // keeps the previous group's users from showing under the new node's caption.
            listViewUser.Items.Clear();

            // Changed is set even if the new section is later rejected or cancelled in
            // AfterLabelEdit.
            AddMode = true;
            Changed = true;
        }

        //--------------------------------------------------------------------------------
        //  セクション名の重複チェック、存在する場合trueを返す
        //--------------------------------------------------------------------------------
        private bool CheckGroupNameOverlap(string name)
        {
            // Compares full path names exactly, so the match is case-sensitive, unlike the
            // default-name search in AddSection.
            if (_sectionList.Find(delegate (TerioSection x) { return x.Name == name; }) == null)
            {
                return (false);
            }
            return (true);
        }


        //--------------------------------------------------
        //  セクションの名前の変更反映
        //--------------------------------------------------
        private void treeViewSection_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {

            // e.Label is null when the edit ended without a change, such as on Escape. In add mode
            // the node's current text, the default name, is then used.
            string sectName = e.Label;

            //使用不可文字のエラー判定
            if (e.Label != null)
            {
                // The character check runs for both new and renamed sections. A new node that
                // fails it is removed right away, so no section exists on the server for it.
                string msg = "";
                if (!StringCheck.Instance.CheckUserSectionName(e.Label, ref msg))
                {
                    e.CancelEdit = true;
                    MessageBox.Show(this, msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Clearing AddMode before Remove means the selection change that follows is
                    // not treated as part of the add.
                    if (AddMode)
                    {
                        AddMode = false;
                        treeViewSection.SelectedNode.Remove();
                    }
                    return;
                }
            }
            if (AddMode)
            {
                if (e.Label == null)
                {
                    sectName = treeViewSection.SelectedNode.Text;
                }
                //セクションのLableEdit時の空文字チェック
                if (e.Label == "")
                {
                    // An empty label on a new section throws away the node instead of creating a
                    // nameless section.
                    e.CancelEdit = true;
                    MessageBox.Show(this, Properties.Resources.msg_groupEmpty, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    AddMode = false;
                    treeViewSection.SelectedNode.Remove();
                    return;
                }
                // AddMode is cleared before any server work, so an error in the steps below leaves
                // the handler in rename mode for the next edit.
                AddMode = false;

                TerioSection section = new TerioSection();

                // The section's server name is the full path below the root, built with the new
                // label because the node's Text is not yet updated.
                section.Name = GetSectionFullPath(treeViewSection.SelectedNode, sectName);

                //同名があるかサーチ
                var list = _sectionList.Find(delegate (TerioSection x) { return x.Name == section.Name; });
                // The match is exact and case-sensitive against _sectionList. On a hit the node is
                // removed and nothing is sent to the server.
                if (list != null)
                {
                    //同名がヒットしたら・・・
                    e.CancelEdit = true;
                    MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    treeViewSection.SelectedNode.Remove();
                    return;
                }
                //Section追加
                this.Cursor = Cursors.WaitCursor;
                // DoEvents lets the wait cursor show before the blocking CreateSection call.
                Application.DoEvents();

                List<TerioSection> newList = new List<TerioSection>();

                // newList receives the created section, and its first entry carries both the new
                // Id and a per-item error code.
                WebApiRetern ret = _webApi.CreateSection(section.Name, "", "", newList);

                this.Cursor = Cursors.Default;

                // If the request itself fails, the placeholder node is removed so the tree does
                // not show a section the server does not have.
                if (WebApi.IsApiResultError(ret))
                {
                    e.CancelEdit = true;
                    treeViewSection.SelectedNode.Remove();
                    return;
                }

                // This per-item code is answered with the name-overlap message, so it covers a
                // duplicate that the local list did not catch.
                if (newList[0].ErrorCode == 800)
                {
                    e.CancelEdit = true;
                    treeViewSection.SelectedNode.Remove();
                    MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    return;
                }
                // The server-assigned Id is kept, because users are filed under a section by Id
                // while the tree matches sections by path name.
                section.Id = newList[0].Id;

                // Registering the section and attaching a TreeData to its node must both happen
                // before users can be added or dropped onto it, because those paths read
                // td.Section.Id from the node's Tag.
                _sectionList.Add(section);
                RefSectionList(treeViewSection.SelectedNode, section);

                // The caption is refreshed and the list stays empty, since the new section has no
                // users yet.
                ShowList(treeViewSection.SelectedNode, true, -1);
            }
            else
            {
                // A cancellation already set by an earlier step ends the rename without touching
                // the server.
                if (e.CancelEdit)
                {
                    return;
                }
                // A null label on a rename means the text did not change, so there is nothing to
                // send.
                if (e.Label == null)
                {
                    return;
                }
                //空文字はエラー
                if (e.Label == "")
                {
                    // An empty name is refused and the old label stays in place.
                    e.CancelEdit = true;
                    MessageBox.Show(this, Properties.Resources.msg_groupEmpty, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Renames change the TerioSection that the node's TreeData holds, which is the
                // same object stored in _sectionList.
                TreeData td = (TreeData)treeViewSection.SelectedNode.Tag;

                //同名の判定を行うリストから&編集中のName除外
                var checklist = new List<TerioSection>(_sectionList);
                // The section being renamed is removed from the copy, so keeping its own current
                // name does not count as a clash with itself.
                checklist.Remove(td.Section);

                string oldName = td.Section.Name;
                // The name is changed before the duplicate check and the server call, and both the
                // duplicate branch and the error branch restore oldName.
                td.Section.Name = GetSectionFullPath(treeViewSection.SelectedNode, e.Label);

                var list = checklist.Find(delegate (TerioSection x) { return x.Name == td.Section.Name; });
                if (list != null)
                {
                    //同名がヒットしたら・・・
                    e.CancelEdit = true;
                    // Restoring the old path keeps _sectionList in step with the node text, which
                    // e.CancelEdit leaves unchanged.
                    td.Section.Name = oldName;
                    MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                // DoEvents lets the wait cursor show before ModifySection blocks.
                Application.DoEvents();

                List<string> Idlist = new List<string>();
                List<string> Namelist = new List<string>();

                // Because each name embeds its parent's path, renaming a section also renames
                // every descendant on the server. Renaming A to Z with a child B, for example,
                // sends Ids [A, B] and names ["Z", "Z/B"].
                Idlist.Add(td.Section.Id);
                Namelist.Add(td.Section.Name);

                GetSubSection(treeViewSection.SelectedNode, td.Section.Name, Idlist, Namelist);

                // The null arguments leave the other section attributes unchanged; only the Id and
                // name lists are sent.
                WebApiRetern ret = _webApi.ModifySection(Idlist, Namelist, null, null, null);

                this.Cursor = Cursors.Default;

                // On a server error the label edit is cancelled and the in-memory name is rolled
                // back.
                if (WebApi.IsApiResultError(ret))
                {
                    e.CancelEdit = true;
                    td.Section.Name = oldName;
                    return;
                }
                // GetListTitle receives the new label because node.Text still holds the old text
                // while this handler runs.
                toolStripLabelName.Text = Properties.Resources.groupName + GetListTitle(treeViewSection.SelectedNode, e.Label);
                Changed = true;
            }
            //ソートの実行
            treeViewSection.BeginInvoke(new MethodInvoker(treeViewSection.Sort));
        }

        //--------------------------------------------------
        //--------------------------------------------------
        private void GetSubSection(TreeNode node, string parentName, List<string> ids, List<string> names)
        {
            // Walks the subtree depth-first, parents before children. Each path is built from the
            // parent path passed down rather than from stored names, so descendants get the new
            // prefix. For example, parent "Z" with child B and grandchild C adds "Z/B" and then
            // "Z/B/C".
            foreach (TreeNode node2 in node.Nodes)
            {
                TreeData td2 = (TreeData)node2.Tag;
                string newName = parentName + "/" + node2.Text;

                ids.Add(td2.Section.Id);
                names.Add(newName);

                GetSubSection(node2, newName, ids, names);
            }
        }

        //--------------------------------------------------
        //  セクションの名前の変更
        //--------------------------------------------------
        private void 所属名の変更ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The root stands for the domain and cannot be renamed, which BeforeLabelEdit also
            // enforces.
            if (treeViewSection.SelectedNode != treeViewSection.Nodes[0])
            {
                treeViewSection.SelectedNode.BeginEdit();
            }
        }

        //--------------------------------------------------
        //  セクションの削除
        //--------------------------------------------------
        private void 削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu and the toolbar delete button both go through DeleteSection.
            DeleteSection();
        }

        /// <summary>
        /// Deletes the selected section, all its descendant sections and every user filed under
        /// them. Users go first, in batches, and the sections follow in one call. The deletion is
        /// refused entirely if any of those users belongs to a project.
        /// </summary>
        private void DeleteSection()
        {
            if (treeViewSection.SelectedNode != treeViewSection.Nodes[0])
            {
                // The root is never deleted, and nothing happens unless the user confirms with OK.
                if (MessageBox.Show(this, Properties.Resources.msg_delSection, Properties.Resources.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The progress dialog is a shared instance, so it is shown here and closed in
                    // the finally block on every exit path.
                    ProgressDialog progress = ProgressDialog.Instance;
                    progress.Show(this);
                    progress.Title = Properties.Resources.ApplicationTitle;
                    progress.Message = Properties.Resources.DuringDeleteUser;
                    Application.DoEvents();

                    try
                    {

                        List<TerioUser> deleteUser = new List<TerioUser>();
                        List<string> deleteSection = new List<string>();

                        // Collects users and section Ids of the whole subtree, children first,
                        // before anything is sent to the server.
                        ListupDeleteObject(treeViewSection.SelectedNode, deleteUser, deleteSection);

                        //プロジェクトメンバが含まれている場合は削除しない
                        bool proMenberFlag = false;
                        // A single project member anywhere in the subtree blocks the whole
                        // deletion. The return inside try still runs the finally block, and
                        // Changed stays unset.
                        foreach (TerioUser user in deleteUser)
                        {
                            if ((user.ProjectID.Count()) != 0)
                            {
                                proMenberFlag = true;
                            }
                        }
                        if (proMenberFlag == true)
                        {
                            MessageBox.Show(this, Properties.Resources.msg_delSection_pro, Properties.Resources.ApplicationTitle,
                                                    MessageBoxButtons.OK);
                            return;
                        }
                        //ユーザ削除100名ずつ
                        int putZero = 0;

                        // Users are deleted 100 at a time. With 250 users, for example, calls go
                        // out with 100 and 100 inside the loop, and the last 50 are sent after it.
                        List<string> contractorIds = new List<string>();
                        List<string> loginIds = new List<string>();
                        List<string> corporationIds = new List<string>();
                        List<string> names = new List<string>();

                        foreach (TerioUser delete_user in deleteUser)
                        {
                            contractorIds.Add(delete_user.ContractorId);
                            loginIds.Add(delete_user.Id);
                            corporationIds.Add(delete_user.CorporationId);
                            names.Add(delete_user.Name);
                            putZero++;
                            if (putZero == 100)
                            {
                                // If a batch fails, the method returns at once. Earlier batches
                                // are then already deleted on the server, while the tree and lists
                                // are only brought up to date by a later sync.
                                if (WebApi.IsApiResultError(_webApi.DeleteUser(contractorIds, loginIds, corporationIds, names, null)))
                                {
                                    return;
                                }
                                contractorIds.Clear();
                                loginIds.Clear();
                                corporationIds.Clear();
                                names.Clear();
                                putZero = 0;
                            }
                        }
                        // Sends the last partial batch, which is empty only when the user count is
                        // a multiple of 100.
                        if (putZero != 0)
                        {
                            if (WebApi.IsApiResultError(_webApi.DeleteUser(contractorIds, loginIds, corporationIds, names, null)))
                            {
                                return;
                            }
                        }

                        progress.Message = Properties.Resources.DuringDeleteUserGroup;

                        // Sections are deleted after their users. The collected order is
                        // post-order, so children come before their parents.
                        if (WebApi.IsApiResultError(_webApi.DeleteSection(deleteSection, null)))
                        {
                            return;
                        }

                        // Local lists are cleared while the node and its Tag still exist. The node
                        // is then removed from the tree.
                        DeleteTree(treeViewSection.SelectedNode);
                        treeViewSection.SelectedNode.Remove();

                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                        progress.Close();
                    }

                    // Reached only when all server calls succeeded, because every early return
                    // leaves the method from inside the try block.
                    Changed = true;
                }
            }
        }

        //--------------------------------------------------
        //  削除対象のユーザ、部署を列挙する
        //--------------------------------------------------
        private void ListupDeleteObject(TreeNode node, List<TerioUser> deleteUser, List<string> deleteSection)
        {
            // Post-order walk: each child subtree is listed before its parent. For A with child B,
            // the sections come out as [B, A], and each node's users are added from its
            // TreeData.UserList. Every visited node must carry a TreeData.
            for (TreeNode node2 = node.FirstNode; node2 != null; node2 = node2.NextNode)
            {
                ListupDeleteObject(node2, deleteUser, deleteSection);
            }
            TreeData td = (TreeData)node.Tag;

            deleteSection.Add(td.Section.Id);

            foreach (TerioUser user in td.UserList)
            {
                deleteUser.Add(user);
            }
        }

        //--------------------------------------------------
        //  ツリー削除
        //--------------------------------------------------
        private void DeleteTree(TreeNode node)
        {
            // Mirrors ListupDeleteObject on the local side. Every section and user in the subtree
            // is removed from _sectionList and _userList, children first.
            for (TreeNode node2 = node.FirstNode; node2 != null; node2 = node2.NextNode)
            {
                DeleteTree(node2);
            }

            TreeData td = (TreeData)node.Tag;

            _sectionList.Remove(td.Section);

            // Each entry of the node's user list is set to null after the user leaves _userList,
            // so the removed subtree keeps no references to deleted users.
            for (int i = 0; i < td.UserList.Count(); i++)
            {
                _userList.Remove(td.UserList[i]);
                td.UserList[i] = null;
            }
        }

        //--------------------------------------------------
        //--------------------------------------------------
        private void treeViewSection_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label editing of the root is cancelled. The test uses the selected node, which is
            // the node being edited when editing starts from the menu or a click.
            if (treeViewSection.SelectedNode == treeViewSection.Nodes[0])
            {
                e.CancelEdit = true;
            }
        }



        //--------------------------------------------------
        //  ListViewItemの設定
        //--------------------------------------------------
        private void SetListViewItem(TerioUser user, ListViewItem item)
        {
            // Builds one list row from a user, with cells in header order: Id, name, kana if
            // shown, mail, authority, post, last sign-in, expiry, partner mark and project names.
            // Existing subitems are cleared, so the same item can be refilled after an edit.
            item.SubItems.Clear();
            item.Text = user.Id.Trim();

            // Users with any entry in AvailableProjectId get a light cyan background, and the same
            // test fills the partner column further down.
            if (user.AvailableProjectId.Count == 0)
            {
                item.BackColor = Color.White;
            }
            else
            {
                item.BackColor = Color.FromArgb(192, 255, 255);
            }

            item.SubItems.Add(user.Name);
            {
                EnvLang lang = new EnvLang();
                // Uses the same getLang test as the constructor, which removed the Kana header in
                // the other case, so the cells and headers stay aligned.
                if (lang.getLang())
                {
                    item.SubItems.Add(user.Kana);
                }
            }

            item.SubItems.Add(user.Mail);
            item.SubItems.Add(user.GetAuthorityCommaText());
            item.SubItems.Add(user.Post);
            string logindate = "";

            try
            {
                // Reads fixed positions of the stored timestamp: characters 0-3 for the year, 5-6
                // for the month, 8-9 for the day, 11-12 for the hour, 14-15 for the minute and
                // 17-18 for the second, each followed by a unit from the resources. A null or
                // shorter string throws, and the empty catch leaves the cell blank.
                logindate = user.LastSignIn.Substring(0, 4) + Properties.Resources.dateUnitY
                          + user.LastSignIn.Substring(5, 2) + Properties.Resources.dateUnitM
                          + user.LastSignIn.Substring(8, 2) + Properties.Resources.dateUnitD + " "
                          + user.LastSignIn.Substring(11, 2) + Properties.Resources.timeUnitH
                          + user.LastSignIn.Substring(14, 2) + Properties.Resources.timeUnitM
                          + user.LastSignIn.Substring(17, 2) + Properties.Resources.timeUnitS;
            }
            catch
            {

            }

            item.SubItems.Add(logindate);

            string expiredate = "";
            // Only the date part is shown. Strings shorter than ten characters give an empty cell
            // instead of throwing.
            if (!string.IsNullOrEmpty(user.ExpirationDate) && user.ExpirationDate.Length >= 10)
            {
                expiredate = user.ExpirationDate.Substring(0, 4) + Properties.Resources.dateUnitY
                           + user.ExpirationDate.Substring(5, 2) + Properties.Resources.dateUnitM
                           + user.ExpirationDate.Substring(8, 2) + Properties.Resources.dateUnitD;
            }
            item.SubItems.Add(expiredate);

            string partner = "";
            if (user.AvailableProjectId.Count != 0)
            {
                partner = Properties.Resources.partnerUser;
            }
            item.SubItems.Add(partner);
            // ProjectName is always the last subitem, which DeleteUser relies on when it updates
            // that cell in place.
            item.SubItems.Add(user.ProjectName);
            // The handlers for editing, deleting, dragging and searching read the TerioUser back
            // from Tag.
            item.Tag = user;

        }

        //------------------------------------------------------------
        //  ユーザのを新規登録
        //------------------------------------------------------------
        private void ユーザの追加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu and the toolbar button share AddUser.
            AddUser();
        }

        /// <summary>
        /// Registers a new user in the selected section through FormAdminUserDetail. It adds the
        /// result to the node's list, _userList and the list view, then refreshes the account
        /// counter.
        /// </summary>
        private void AddUser()
        {
            // The counts come from the last ShowID call. After a failed domain read both are 0,
            // which blocks registration here.
            if (_accountUsed >= _accountMax)
            {
                MessageBox.Show(this, Properties.Resources.AdminUserIDCountLimit, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            FormAdminUserDetail userDetail = new FormAdminUserDetail();
            userDetail.labelSection.Text = toolStripLabelName.Text;
            // The dialog receives the shared user list itself, not a copy, and the selected node's
            // section Id as the target group.
            userDetail.UserList = _userList;
            userDetail.WebApi = _webApi;
            TreeData td = (TreeData)treeViewSection.SelectedNode.Tag;
            userDetail.SectionID = td.Section.Id;
            if (userDetail.ShowDialog(this) == DialogResult.OK)
            {
                // The new user goes into both the node's list and the master list. Tnode records
                // the owning node, which drag-and-drop uses to find the source list.
                td.UserList.Add(userDetail.User);
                _userList.Add(userDetail.User);
                userDetail.User.Tnode = treeViewSection.SelectedNode;

                ListViewItem item = new ListViewItem();
                SetListViewItem(userDetail.User, item);
                listViewUser.Items.Add(item);

                // Every other row is deselected, so only the new user is selected afterwards.
                foreach (ListViewItem item2 in listViewUser.Items)
                {
                    item2.Selected = false;
                }
                item.Selected = true;

                Changed = true;
                // The counter is reread from the server rather than incremented locally.
                ShowID();
            }
            // The dialog is disposed whether or not it ended with OK.
            userDetail.Dispose();
        }

        //------------------------------------------------------------
        //  ユーザ情報を編集
        //------------------------------------------------------------
        private void ユーザ情報の編集ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected row. Only the first selected row is edited.
            if (listViewUser.SelectedItems.Count == 0)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor show before the dialog is built.
            Application.DoEvents();

            FormAdminUserDetail userDetail = new FormAdminUserDetail();
            try
            {
                ListViewItem item = listViewUser.SelectedItems[0];
                userDetail.labelSection.Text = toolStripLabelName.Text;
                // The dialog edits the TerioUser taken from the row's Tag, which is the object
                // shared with _userList.
                userDetail.User = (TerioUser)listViewUser.SelectedItems[0].Tag;
                if (userDetail.User.AvailableProjectId.Count > 0)
                {
                    userDetail.IsPartner = true;
                }

                // The dialog also receives the project list and the API for its own lookups.
                userDetail.UserList = _userList; // login名の重複チェック用
                userDetail.ProjectList = _prjList;
                userDetail.WebApi = _webApi;
                // For the signed-in account the ID box is disabled and its label replaced, so an
                // administrator cannot change their own login ID here.
                if (userDetail.User.Id == _webApi.LoginId)
                {
                    userDetail.textBoxID.Enabled = false;
                    userDetail.labelId.Text = Properties.Resources.signinUser;
                    userDetail.labelId2.Visible = false;
                }
                userDetail.EditMode = true;

                // The ID from before the dialog is kept to detect a change of login ID, which
                // needs the extra renaming of groups and folders below.
                String oldId = userDetail.User.Id;

                if (userDetail.ShowDialog(this) == DialogResult.OK)
                {
                    Application.DoEvents();

                    ProgressDialog userEditProgress = ProgressDialog.Instance;
                    userEditProgress.Show(this);
                    userEditProgress.Title = Properties.Resources.ApplicationTitle;
                    userEditProgress.Message = Properties.Resources.DuringEditUser;
                    // The local entry is found by ContractorId, which stays the same when the
                    // login ID changes.
                    TerioUser user = _userList.Find(x => { return x.ContractorId == userDetail.User.ContractorId; });

                    var getList = new List<TerioUser>();
                    // The user is reread by the possibly new login ID. On error the row is redrawn
                    // from its Tag and the method ends, skipping the group and folder renames.
                    if (WebApi.IsApiResultError(_webApi.GetUserByLoginId(userDetail.User.Id, getList)))
                    {
                        SetListViewItem((TerioUser)item.Tag, item);
                        userEditProgress.Close();
                        return;
                    }
                    // The server copy replaces the local one. ProjectName is built locally in
                    // GetAlravioUser, so it is carried over.
                    if (user != null && (getList.Count()) > 0)
                    {
                        getList[0].ProjectName = user.ProjectName;
                        user = getList[0];
                    }

                    // If the edited user is the account this client is signed in with, the
                    // session's ThisUser is replaced with the reread copy.
                    if (user.ContractorId == _webApi.ThisUser.ContractorId)
                    {
                        _webApi.ThisUser = user;
                    }

                    //IDが修正されていた場合、ここでフォルダ名などを修正する
                    if (user.Id != oldId)
                    {
                        // For each project, the group and the admin folder named after the old ID
                        // are renamed to the new ID. The results of these calls are not checked,
                        // so a failure in one project does not stop the others.
                        List<TerioProject> projectList = new List<TerioProject>();
                        if (WebApi.IsApiResultError(_webApi.GetProject(projectList)))
                        {
                            SetListViewItem((TerioUser)item.Tag, item);
                            userEditProgress.Close();
                            return;
                        }
                        List<TerioGroup> groupList = new List<TerioGroup>();
                        List<TerioFolder> folderList = new List<TerioFolder>();

                        foreach (TerioProject c in projectList)
                        {
                            groupList.Clear();
                            _webApi.GetGroupInProject(c.Id, "", oldId, "", groupList);
                            TerioGroup grp = groupList.Find(y => { return y.Name == oldId; });
                            if (grp != null)
                            {
                                _webApi.ModifyGroup(c.Id, grp.Id, user.Id, "", "", groupList);
                            }

                            folderList.Clear();
                            _webApi.GetAdminFolder(c.Id, "", oldId, "", folderList);
                            TerioFolder folder = folderList.Find(y => { return y.Name == oldId; });
                            if (folder != null)
                            {
                                _webApi.ModifyFolder(c.Id, folder.Id, user.Id, "", "", folder.IsPersonal, user.Id, folderList);
                            }
                        }
                    }

                    // The user is filed under the selected node. The edit dialog does not move
                    // users between sections, so this is the node the row came from.
                    TreeData td = (TreeData)treeViewSection.SelectedNode.Tag;
                    user.SectionID = td.Section.Id;
                    user.Tnode = treeViewSection.SelectedNode;
                    SetListViewItem(user, item);
                    userEditProgress.Close();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                userDetail.Dispose();
            }
            // Changed is set after both OK and Cancel, but not after the early returns on API
            // errors.
            Changed = true;
        }

        //--------------------------------------------------
        //--------------------------------------------------
        private void 削除ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The context menu and the toolbar delete button share DeleteUser.
            DeleteUser();
        }

        //
        // ユーザーの GruopID, ProjectID を 削除対象に修正する。
        //
        private bool RepareUserTable(TerioUser user_)
        {
            // まだ存在しないプロジェクトを除外する
            for (int i = (user_.ProjectID.Count() - 1); i >= 0; i--)
            {
                // The loops run backwards, so removing an entry does not shift the entries still
                // to be checked. IDs not present in _prjList are dropped.
                if (_prjList.Find(y => { return y.Id == user_.ProjectID[i]; }) == null)
                {
                    user_.ProjectID.Remove(user_.ProjectID[i]);
                }
            }

            for (int i = (user_.ManageProjectId.Count() - 1); i >= 0; i--)
            {
                if (_prjList.Find(y => { return y.Id == user_.ManageProjectId[i]; }) == null)
                {
                    user_.ManageProjectId.Remove(user_.ManageProjectId[i]);
                }
            }

            // 所定するグループを取得
            foreach (var prj in _prjList)
            {
                // Group IDs are checked against each project's groups in turn. If fetching the
                // groups fails, the method returns false and leaves the user partly pruned.
                List<TerioGroup> grpList = new List<TerioGroup>();
                if (WebApi.IsApiResultError(_webApi.GetGroupInProject(prj.Id,grpList)))
                {
                    return false;
                }

                // 存在しないグループを指定していたら除外する
                for (int i = (user_.GroupId.Count() - 1); i >= 0; i--)
                {
                    if (grpList.Find(y => { return y.Id == user_.GroupId[i]; }) == null)
                    {
                        user_.GroupId.Remove(user_.GroupId[i]);
                    }
                }
            }
            return (true);
        }

        /// <summary>
        /// Deletes the selected users. For each user it first removes every project membership, the
        /// personal admin folder and the shared group named after the login ID, and then deletes
        /// the account. When some step fails, the local user is updated so that it no longer refers
        /// to the project memberships that were removed.
        /// </summary>
        private void DeleteUser()
        {
            if (listViewUser.SelectedItems.Count > 0)
            {
                // The first confirmation covers the deletion itself. A second one follows only if
                // a selected user belongs to projects.
                if (MessageBox.Show(this, Properties.Resources.msg_delUser, Properties.Resources.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                {
                    return;
                }

                ProgressDialog progress = ProgressDialog.Instance;
                progress.Show(this);
                progress.Title = Properties.Resources.ApplicationTitle;
                progress.Message = Properties.Resources.DuringDeleteUser;

                bool haveProjectMember = false;

                // まずスキャン。自分自身が入ってた場合は削除中止する。
                foreach (ListViewItem item in listViewUser.SelectedItems)
                {
                    // The scan runs before anything is sent, so a selection that includes the
                    // signed-in account is refused as a whole.
                    var user_ = (TerioUser)item.Tag;
                    if ((user_.ProjectID.Count()) != 0)
                    {
                        haveProjectMember = true;
                    }
                    if (user_.Id == _webApi.LoginId)
                    {
                        progress.Close();
                        MessageBox.Show(this, Properties.Resources.msg_delUser_signin, Properties.Resources.ApplicationTitle,
                                                MessageBoxButtons.OK);
                        return;
                    }
                }

                //プロジェクトメンバが選択されていた場合、警告を表示する
                if (haveProjectMember == true)
                {
                    // The progress dialog is hidden while the project-member warning is shown, and
                    // reopened with the same texts if the user confirms.
                    progress.Close();
                    if (MessageBox.Show(this, Properties.Resources.msg_Adminuser_deleteUser, Properties.Resources.ApplicationTitle,
                                            MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return;
                    }
                    progress.Show(this);
                    progress.Title = Properties.Resources.ApplicationTitle;
                    progress.Message = Properties.Resources.DuringDeleteUser;
                }

                // All selected rows belong to the selected node, whose TreeData list is updated
                // for each user that is deleted.
                TreeData td = treeViewSection.SelectedNode.Tag as TreeData;

                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                string errmsg = "";
                bool result = true;
                // Rows are only collected during the loop and removed in the finally block,
                // because removing them here would change SelectedItems while it is being
                // enumerated.
                List<ListViewItem> deletedList = new List<ListViewItem>();

                List<string> deletedProjectList = new List<string>();
                List<string> deletedGroupList = new List<string>();

                int n = 0;
                // n counts processed users for the progress text and max is the size of the
                // selection. For three users the text shows 0/3, 1/3 and 2/3.
                int max = listViewUser.SelectedItems.Count;

                try
                {
                    // BeginUpdate pairs with the EndUpdate in the finally block, so the list does
                    // not repaint during the server calls.
                    listViewUser.BeginUpdate();
            
                    foreach (ListViewItem item in listViewUser.SelectedItems)
                    {
                        // The per-user state is reset each time. errmsg is not reset, so only the
                        // first error message of the whole run is shown.
                        result = true;
                        deletedProjectList.Clear();
                        deletedGroupList.Clear();

                        progress.Message = string.Format("{0} {1}/{2}", Properties.Resources.DuringDeleteUser, n, max);

                        TerioUser user = (TerioUser)item.Tag;

                        #region 所属プロジェクトからユーザーを削除する
                        // If listing folders, listing groups or removing the membership fails, the
                        // user is marked as not deletable and the loop moves on to the next
                        // project. Failures in the later folder and group deletion only record a
                        // message.
                        foreach (var prjId in user.ProjectID)
                        {
                            // 存在するフォルダの一覧を取得する
                            List<TerioFolder> adminFolders = new List<TerioFolder>();
                            // Folders are looked up before the membership is removed, so the
                            // user's folder can still be found and then deleted.
                            WebApiRetern ret = _webApi.GetAdminFolder(prjId, adminFolders);
                            if (ret.IsError())
                            {
                                if (string.IsNullOrEmpty(errmsg))
                                {
                                    errmsg = Properties.Resources.msg_serverErr_deluser;
                                }
                                result = false;
                                continue;
                            }

                            TerioFolder findFolder = null;
                            if ((adminFolders.Count()) > 0)
                            {
                                // The user's personal folder is the admin folder named exactly
                                // after the login ID.
                                findFolder = adminFolders.Find(f => f.Name == user.Id);
                            }

                            // 存在するグループの一覧を取得する
                            List<TerioGroup> sharedGroup = new List<TerioGroup>();
                            // Groups are fetched filtered by the login ID, and the shared group is
                            // the one whose name equals that ID.
                            ret = _webApi.GetGroupInProject(prjId, null, user.Id, null, sharedGroup);
                            if (ret.IsError())
                            {
                                if (string.IsNullOrEmpty(errmsg))
                                {
                                    errmsg = Properties.Resources.msg_serverErr_deluser;
                                }
                                result = false;
                                continue;
                            }

                            TerioGroup findGroup = null;
                            if ((sharedGroup.Count()) > 0)
                            {
                                findGroup = sharedGroup.Find(g => g.Name == user.Id);
                            }

                            // Removing the membership, together with its folder, is the step that
                            // decides whether this project counts as cleaned up.
                            ret = _webApi.DeleteProjectMemberWithFolder(prjId, user.ContractorId, null);
                            if (ret.IsError())
                            {
                                if (string.IsNullOrEmpty(errmsg))
                                {
                                    errmsg = Properties.Resources.msg_ProjectDeleteFailed + "(" + ret.RetCode + ")";
                                }
                                result = false;
                                continue;
                            }

                            // 削除したプロジェクトを記録
                            deletedProjectList.Add(prjId);
                            // Folder Ids and group Ids go into the same list, which is later
                            // subtracted from the user's GroupId list.
                            if (findFolder != null)
                            {
                                deletedGroupList.Add(findFolder.Id);
                            }
                            if (findGroup != null)
                            {
                                deletedGroupList.Add(findGroup.Id);
                            }

                            // 確実にDataCenterのフォルダを削除する
                            if (findFolder != null)
                            {
                                // Folder and files are deleted explicitly after the membership is
                                // removed. A failure records a message but does not stop the
                                // account deletion.
                                ret = _webApi.DeleteAdminFolderAndFile(prjId, true, findFolder.Id);
                                if (ret.IsError())
                                {
                                    if (string.IsNullOrEmpty(errmsg))
                                    {
                                        errmsg = Properties.Resources.msg_serverErr_deldate;
                                    }
                                    continue;
                                }
                            }

                            // 確実に共有グループを削除する
                            if (findGroup != null)
                            {
                                // The shared group is deleted last. A failure only sets the
                                // message if none was set yet.
                                ret = _webApi.DeleteGroup(prjId, findGroup.Id, null);
                                if (ret.IsError())
                                {
                                    if (string.IsNullOrEmpty(errmsg))
                                    {
                                        errmsg = Properties.Resources.deleteSharingGroupFailed;
                                    }
                                }
                            }
                        }
                        #endregion

                        //
                        // 所属プロジェクトのデータ削除に成功したら、ユーザーを削除する
                        //
                        if (result == true)
                        {
                            // The account is deleted only when every project step above succeeded.
                            var ret = _webApi.DeleteUser(user.ContractorId,user.Id, user.CorporationId, user.Name, null);

                            //--------------------------------------------------------
                            // ユーザーの削除に失敗した場合　Beg
                            //
                            if (ret.IsError())
                            {
                                // When the account deletion fails, the user stays, but without the
                                // projects and groups already removed on the server. Its lists,
                                // project names and row are corrected to match.
                                if (string.IsNullOrEmpty(errmsg))
                                {
                                    errmsg = Properties.Resources.msg_FaliedDelete + "(" + ret.ErrorCode + ")";
                                }

                                // 実際には削除対象でないユーザーもあるので、載せ替えを行う
                                var user2 = _userList.Find(ul => ul == user);

                                //
                                // 削除するプロジェクトの存在するIDを削除
                                //
                                user2.ProjectID.RemoveAll((up => deletedProjectList.Contains(up)));

                                //
                                // 削除するプロジェクトの存在するGroupIdを削除
                                //
                                user2.GroupId.RemoveAll((ug => deletedGroupList.Contains(ug)));

                                // Project names are rebuilt from the remaining IDs the same way as
                                // in GetAlravioUser. The last list column holds them, because
                                // SetListViewItem adds ProjectName last.
                                var prjNameList = new List<string>();
                                // The names are rebuilt the same way as in GetAlravioUser, from
                                // the project IDs that are left.
                                foreach (var prjId in user.ProjectID)
                                {
                                    var prj = _prjList.Find(z => { return z.Id == prjId; });
                                    if (prj != null)
                                    {
                                        prjNameList.Add(prj.Name);
                                    }
                                }
                                user2.ProjectName = string.Join(", ", prjNameList);

                                //
                                // 削除するプロジェクトのIDを削除
                                //
                                user.ProjectID.RemoveAll((up => deletedProjectList.Contains(up)));

                                //
                                // 削除するプロジェクトのGroupIdを削除
                                //
                                user.GroupId.RemoveAll((ug => deletedGroupList.Contains(ug)));

                                // user2 was found by reference, so when it exists it is the same
                                // object as user. The project name copied here is the one just
                                // rebuilt.
                                user.ProjectName = user2.ProjectName;

                                //
                                // リストビューに参加表示名を書き換える
                                // 
                                item.SubItems[item.SubItems.Count - 1].Text = user2.ProjectName;

                                // SectionでもProjectIDをアップデートする
                                var user3 = td.UserList.Find(y => { return y.Id == user.Id; });
                                // The entry in the node's list is matched by Id and brought in
                                // line as well.
                                if (user3 != null)
                                {
                                    user3.ProjectID.RemoveAll((up => deletedProjectList.Contains(up)));
                                    user3.GroupId.RemoveAll((ug => deletedGroupList.Contains(ug)));
                                    user3.ProjectName = user2.ProjectName;
                                }
                                // The user counts as processed even though the account remains,
                                // and the row stays in the list.
                                n++;
                                continue;
                                //ユーザー削除に失敗した場合　End
                                //--------------------------------------------------------

                            }
                            else
                            {
                                // On success the user leaves the master list and its node's list,
                                // and the row is queued for removal in the finally block.
                                _userList.Remove(user);
                                deletedList.Add(item);
                                var user2 = td.UserList.Find(y => { return y.Id == user.Id; });
                                if (user2 != null)
                                {
                                    td.UserList.Remove(user2);
                                }

                            }
                            n++;
                        }
                        else
                        {
                            //--------------------------------------------------------
                            // プロジェクトとフォルダの削除に失敗した場合 Beg
                            //--------------------------------------------------------

                            // 別のユーザーでそのプロジェクトにメンバーが重複していた危険があるため。
                            // 元のユーザー情報をセーブし、サーバーに戻らない処理をとる。

                            var user2 = _userList.Find(ul => ul == user);

                            #region プロジェクトと共有グループの参照情報を、削除しなかったことへ修正

                            // DalroVik.AlravioUserのみでデータ操作する
                            //


                            //
                            // 削除するプロジェクトの存在するIDを削除
                            //
                            user2.ProjectID.RemoveAll((up => deletedProjectList.Contains(up)));
                            //
                            // 削除するプロジェクトの存在するGroupIdを削除
                            //
                            user2.GroupId.RemoveAll((ug => deletedGroupList.Contains(ug)));

                            // Same correction as after a failed account deletion: only the project
                            // memberships that were actually removed are dropped from the local
                            // user, and no account call is made.
                            var prjNameList = new List<string>();
                            foreach (var prjId in user.ProjectID)
                            {
                                var prj = _prjList.Find(z => { return z.Id == prjId; });
                                if (prj != null)
                                {
                                    prjNameList.Add(prj.Name);
                                }
                            }
                            user2.ProjectName = string.Join(", ", prjNameList);


                            //
                            // 削除するプロジェクトのIDを削除
                            //
                            user.ProjectID.RemoveAll((up => deletedProjectList.Contains(up)));

                            //
                            // 削除するプロジェクトのGroupIdを削除
                            //
                            user.GroupId.RemoveAll((ug => deletedGroupList.Contains(ug)));

                            // The row's last cell, which holds the project names, is updated next
                            // to match the remaining memberships.
                            user.ProjectName = user2.ProjectName;

                            //
                            // リストビューに参加表示名を書き換える
                            // 
                            item.SubItems[item.SubItems.Count - 1].Text = user2.ProjectName;

                            // SectionでもProjectIDをアップデートする
                            var user3 = td.UserList.Find(y => { return y.Id == user.Id; });
                            // The node's own entry for this user is matched by Id and corrected
                            // too.
                            if (user3 != null)
                            {
                                user3.ProjectID.RemoveAll((up => deletedProjectList.Contains(up)));
                                user3.GroupId.RemoveAll((ug => deletedGroupList.Contains(ug)));
                                user3.ProjectName = user2.ProjectName;
                            }

                            #endregion

                            // Counted as processed, so the progress text still moves on to the
                            // next user.
                            n++;

                            continue;
                        }
                        //--------------------------------------------------------
                        // プロジェクトとフォルダの削除に失敗した場合 End
                        //--------------------------------------------------------
                    }
                }
                catch (Exception)
                {
                    // Any exception ends the loop, replaces any earlier message with the generic
                    // server error, and falls through to the finally block.
                    errmsg  = Properties.Resources.msg_serverErr_deluser;
                    
                }
                finally
                {
                    // Runs on every exit: it shows the first error, removes the rows of deleted
                    // users, ends the list update, closes the progress dialog and rereads the
                    // account counts.
                    if (!string.IsNullOrEmpty(errmsg))
                    {
                        MessageBox.Show(this, errmsg, Properties.Resources.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    foreach (var delitem in deletedList)
                    {
                        listViewUser.Items.Remove(delitem);
                    }
                    listViewUser.EndUpdate();
                    listViewUser.Refresh();
                    this.Cursor = Cursors.Default;
                    listViewUser.Focus();
                    progress.Close();

                    Changed = true;
                    ShowID();
                }
            }
        }

        //--------------------------------------------------
        //  リストへユーザを表示する
        //--------------------------------------------------
        private void ShowList(TreeNode node, bool order, int col)
        {
            // While a drag hovers over the tree, selection changes must not rebuild the list, so
            // the request is ignored entirely.
            if (_redrawUserListView == false)
            {
                return;
            }

            // The column is remembered even when the node has no TreeData, and OpenLoadCsv reuses
            // it after an import.
            sortCol = col;

            toolStripLabelName.Text = Properties.Resources.groupName + GetListTitle(treeViewSection.SelectedNode);

            // A node added by AddSection has no TreeData until the server creates its section. For
            // such a node only the caption is updated.
            TreeData td = (TreeData)node.Tag;

            if (td == null)
            {
                return;
            }

            listViewUser.BeginUpdate();
            listViewUser.Items.Clear();

            // order true lists users in stored order, and false lists them in reverse. A user with
            // AddFlag set is selected once and the flag is cleared, so it is not selected again on
            // the next redraw.
            if (order)
            {
                foreach (TerioUser user in td.UserList)
                {
                    ListViewItem item = new ListViewItem();
                    SetListViewItem(user, item);
                    listViewUser.Items.Add(item);
                    if (user.AddFlag)
                    {
                        item.Selected = true;
                        user.AddFlag = false;
                    }
                }
            }
            else
            {
                for (int i = td.UserList.Count() - 1; i >= 0; i--)
                {
                    ListViewItem item = new ListViewItem();
                    SetListViewItem(td.UserList[i], item);
                    listViewUser.Items.Add(item);
                    if (td.UserList[i].AddFlag)
                    {
                        item.Selected = true;
                        td.UserList[i].AddFlag = false;
                    }
                }
            }
            // col -1 leaves every header without an arrow.
            SetListHeader(order, col);

            listViewUser.EndUpdate();
        }

        //--------------------------------------------------
        //  ヘッダ列タイトル設定
        //--------------------------------------------------
        private void SetListHeader(bool order, int col)
        {
            // Rewrites every header from _colTitles, adding an up or down arrow only to the column
            // col. With col 1 and order true, for example, the name header becomes its title, a
            // space and the up-triangle symbol. _colTitles must have an entry for each column.
            for (int i = 0; i < listViewUser.Columns.Count; i++)
            {
                if (col == i)
                {
                    if (order)
                    {
                        listViewUser.Columns[i].Text = _colTitles[i] + " " + Properties.Resources.symbol_BlackTriangleUp;
                    }
                    else
                    {
                        listViewUser.Columns[i].Text = _colTitles[i] + " " + Properties.Resources.symbol_BlackTriangleDown;
                    }
                }
                else
                {
                    listViewUser.Columns[i].Text = _colTitles[i];
                }
            }
        }

        //--------------------------------------------------
        //--------------------------------------------------
        private TreeNode RemoveNode(TreeNode node)
        {
            // Removes a node's whole subtree. For a node that has a parent, it then goes on with
            // that parent's first remaining child, so all children of the parent are removed, not
            // just this node. The value returned becomes null once nothing is left.
            TreeNode parentNode = node.Parent;

            TreeNode childNode = node.FirstNode;
            while (childNode != null)
            {
                childNode = RemoveNode(childNode);
            }
            if (parentNode != null)
            {
                node.Nodes.Clear();
                parentNode.Nodes.Remove(node);

                childNode = parentNode.FirstNode;

                if (childNode != null)
                {
                    childNode = RemoveNode(childNode);
                }
            }
            else
            {
                // A top-level node is removed from the TreeView's own collection.
                node.Nodes.Clear();
                treeViewSection.Nodes.Remove(node);
            }
            return (childNode);
        }

        //--------------------------------------------------
        //  ツリー作成
        //--------------------------------------------------
        private void MakeTree()
        {
            // Sections are ordered first because the loop below can only attach a section whose
            // parent node is already in the tree.
            _sectionList.Sort(new SectionComparer());

            // Cleared inside the update: under Mono clearing an expanded tree scrolls the window and
            // waits for an X event that the progress dialog's thread may take first.
            treeViewSection.BeginUpdate();
            treeViewSection.Nodes.Clear();
            // Sorted keeps siblings in alphabetical order as nodes are added and after renames.
            treeViewSection.Sorted = true;

            // The root shows the domain name and has an empty Name, so it is not found by the path
            // lookups below.
            TreeNode rootNode = treeViewSection.Nodes.Add(_webApi.DomainName);
            foreach (TerioSection section in _sectionList)
            {
                // Sections with an empty Id get no node.
                if (section.Id == "")
                {
                    continue;
                }

                string[] node = section.Name.Split('/');

                if (node.Length > 0)
                {
                    // The node shows the last path part. Its Name is the full path, which serves
                    // as the key for the parent lookup below and for matching in
                    // UpdateSectionNode.
                    TreeNode childNode = new TreeNode(node[node.Length - 1]);
                    childNode.Name = section.Name;
                    // parentName is every part but the last, joined with "/". For "A/B/C" it is
                    // "A/B".
                    string parentName = "";
                    for (int i = 0; i < node.Length - 1; i++)
                    {
                        if (!string.IsNullOrEmpty(parentName))
                        {
                            parentName += "/";
                        }
                        parentName += node[i];
                    }
                    // The parent is searched by Name across the whole tree. If none is found, the
                    // section is left out.
                    var findTopNode = treeViewSection.Nodes.Find(parentName, true).FirstOrDefault();
                    if (findTopNode != null)
                    {
                        findTopNode.Nodes.Add(childNode);
                    }
                }
            }
            // Every node from Class_fuc.get_allNode gets its TreeData and users, including the
            // root, which only matches a section whose Name is empty.
            foreach (TreeNode childNode in Class_fuc.get_allNode(treeViewSection.Nodes))
            {
                UpdateSectionNode(childNode);
            }

            treeViewSection.EndUpdate();
            // The tree is expanded only after EndUpdate.
            treeViewSection.ExpandAll();
            // Selecting the root raises AfterSelect, which fills the list with the root's users.
            treeViewSection.SelectedNode = rootNode;
        }

        public void CreateNode(TerioSection section, ref TreeNode parentNode)
        {
            // Builds the chain of nodes from the leaf up to the top path part and hands it to
            // Class_fuc.sub_treeAdd, whose result replaces parentNode.
            string[] node = section.Name.Split('/');
            if (node.Length > 0)
            {
                // The leaf's Name is the full path, matching the keys MakeTree uses.
                TreeNode childNode = new TreeNode(node[node.Length - 1]);
                childNode.Name = section.Name;
                for (int level = node.Length - 1; level > 0; level--)
                {
                    // Each ancestor's Name joins the parts above it without a separator. For
                    // "A/B/C", the parents are named "AB" and "A", while the leaf keeps "A/B/C".
                    TreeNode currentParent = new TreeNode(node[level - 1]);
                    string curName = "";
                    for (int i = 0; i < level; i++)
                    {
                        curName += node[i];
                    }
                    currentParent.Name = curName;
                    currentParent.Nodes.Add(childNode);
                    childNode = currentParent;
                }
                parentNode = Class_fuc.sub_treeAdd(parentNode, childNode);
            }
        }

        //-------------------------------------------------------------
        //  ツリーのノードとセクションの一覧情報を関連付け
        //-------------------------------------------------------------
        private void UpdateSectionNode(TreeNode node)
        {
            // Nodes are matched to sections by full path name, and a node without a match keeps no
            // TreeData.
            TerioSection findSection = _sectionList.Find(x => { return x.Name == node.Name; });

            if (findSection != null)
            {
                RefSectionList(node, findSection);

                TreeData td = (TreeData)node.Tag;
                // Users are attached by trimmed SectionID against the trimmed section Id, and each
                // one records its node in Tnode.
                foreach (TerioUser user in _userList.Where(p => { return p.SectionID.Trim() == findSection.Id.Trim(); }))
                {
                    td.UserList.Add(user);
                    user.Tnode = node;
                }
            }
        }

        //-------------------------------------------------------------
        //  リスト情報を新しく登録
        //-------------------------------------------------------------
        private void RefSectionList(TreeNode node, TerioSection section)
        {
            // Each call attaches a new TreeData, which drops any user list the node held before.
            // The section gets a link back to its node.
            node.Tag = new TreeData();
            ((TreeData)node.Tag).Section = section;
            section.Tnode = node;
        }

        //-------------------------------------------------------------
        //  ドラッグを開始したとき
        //-------------------------------------------------------------
        private void listViewUser_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The current node is remembered so DragLeave can restore it. Only the item under the
            // pointer is passed as drag data, but DragDrop moves every selected row.
            beforDragNode = treeViewSection.SelectedNode;
            listViewUser.DoDragDrop((ListViewItem)e.Item, DragDropEffects.Copy | DragDropEffects.Move);
        }

        //-------------------------------------------------------------
        //  ドラッグ中の処理
        //-------------------------------------------------------------
        private void treeViewSection_DragOver(object sender, DragEventArgs e)
        {
            // Only list items can be dropped, and any drop is treated as a move.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            if (e.Effect != DragDropEffects.None)
            {
                TreeView tree = (TreeView)sender;
                // Hovering selects the node under the pointer to show the drop target. Because
                // DragEnter turned redrawing off, this selection does not rebuild the list.
                TreeNode node = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
                // The group the rows came from, or empty space, refuses the drop.
                if (node != null && node != beforDragNode)
                {
                    if (!node.IsSelected)
                    {
                        tree.SelectedNode = node;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        //-------------------------------------------------------------
        //  ドロップしたときの処理
        //-------------------------------------------------------------
        private void treeViewSection_DragDrop(object sender, DragEventArgs e)
        {
            //リストビューに再表示しない
            //再表示をするとドラッグ終了直後にちらつきが発生する
            listViewUser.BeginUpdate();

            // The loop runs backwards because each moved row is removed from the list, which
            // changes SelectedItems.
            for (int i = listViewUser.SelectedItems.Count - 1; i >= 0; i--)
            {
                ListViewItem item = listViewUser.SelectedItems[i];
                TerioUser user = (TerioUser)item.Tag;

                // The old SectionID is kept so it can be restored if the server refuses the move.
                string oldsection = user.SectionID;

                // The drop target is the node DragOver selected last.
                TreeData td = (TreeData)treeViewSection.SelectedNode.Tag;
                user.SectionID = td.Section.Id;

                WebApiRetern ret;

                // ユーザ編集APIでセクションも修正する
                List<TerioUser> responseUsers = new List<TerioUser>();
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                try
                {
                    // ModifyUser sends the whole user, with its new SectionID, to the server.
                    ret = _webApi.ModifyUser(user, responseUsers);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
                // On a server error the move stops at this user. Users moved earlier in the loop
                // stay moved, and redrawing is turned back on.
                if (WebApi.IsApiResultError(ret))
                {
                    user.SectionID = oldsection;
                    listViewUser.EndUpdate();
                    _redrawUserListView = true;
                    return;
                }

                // Tnode gives the source node. The user is removed from its list by ContractorId
                // and then added to the target's list.
                td = (TreeData)user.Tnode.Tag;
                int ut = td.UserList.FindIndex(x => { return x.ContractorId == user.ContractorId; });
                td.UserList.RemoveAt(ut);

                td = (TreeData)treeViewSection.SelectedNode.Tag;
                td.UserList.Add(user);
                user.Tnode = treeViewSection.SelectedNode;
                // The row leaves the visible list because the list still shows the source group.
                listViewUser.Items.Remove(item);

            }
            listViewUser.EndUpdate();

            // Redrawing is turned back on before ShowList, otherwise the target's users would not
            // be shown.
            _redrawUserListView = true;
            treeViewSection.Focus();
            ShowList(treeViewSection.SelectedNode, true, -1);
            Changed = true;
        }

        /// <summary>
        /// The original node is selected again while redrawing is still off, so the list keeps
        /// showing the users being dragged. Redrawing is turned on only after that.
        /// </summary>
        private void treeViewSection_DragLeave(object sender, EventArgs e)
        {
            treeViewSection.SelectedNode = beforDragNode;
            _redrawUserListView = true;
        }

        /// <summary>
        /// Redrawing stops as soon as a list item enters the tree, before DragOver starts changing
        /// the selection.
        /// </summary>
        private void treeViewSection_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                _redrawUserListView = false;
                e.Effect = DragDropEffects.Move;
            }
        }

        //-------------------------------------------------------------
        //-------------------------------------------------------------
        private void listViewUser_DoubleClick(object sender, EventArgs e)
        {
            // A double-click goes through the same path as the edit menu item.
            ユーザ情報の編集ToolStripMenuItem_Click(sender, e);
        }

        //-------------------------------------------------------------
        //-------------------------------------------------------------
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            // The edit and delete commands in both the context menu and the toolbar are enabled
            // only when a row is selected.
            if (listViewUser.SelectedItems.Count == 0)
            {
                ユーザー情報の編集ToolStripMenuItem.Enabled = false;
                削除ToolStripMenuItem1.Enabled = false;
                toolStripButtonDelUser.Enabled = false;
                toolStripButtonEditUser.Enabled = false;
            }
            else
            {
                ユーザー情報の編集ToolStripMenuItem.Enabled = true;
                削除ToolStripMenuItem1.Enabled = true;
                toolStripButtonDelUser.Enabled = true;
                toolStripButtonEditUser.Enabled = true;
            }
        }

        /// <summary>
        /// Selects every row. Selection changes keep the toolbar buttons in step through
        /// SelectedIndexChanged.
        /// </summary>
        private void ManuSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listViewUser.Items.Count; i++)
            {
                listViewUser.Items[i].Selected = true;
            }
        }

        //--------------------------------------------------
        //--------------------------------------------------
        private void button2_Click(object sender, EventArgs e)
        {
            // Writes every user in _userList, not just the current group, to a Shift_JIS CSV file.
            // The password column is always left empty.
            SaveFileDialog sfDialog = new SaveFileDialog();

            sfDialog.Title = Properties.Resources.csv_dialog_outTitle;
            sfDialog.Filter = Properties.Resources.csv_dialog_filter;
            sfDialog.FileName = Properties.Resources.UserInfo;
            sfDialog.OverwritePrompt = true;

            if (sfDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                try
                {
                    // The file is overwritten, and any error while writing shows the generic CSV
                    // error message.
                    using (StreamWriter sw = new StreamWriter(sfDialog.FileName, false, Encoding.GetEncoding("Shift_JIS")))
                    {
                        string buff;

                        // Each header title is quoted with a space before the closing quote.
                        buff = "\"" + Properties.Resources.csv_item_acountId + " \",";
                        buff += "\"" + Properties.Resources.csv_item_password + " \",";
                        buff += "\"" + Properties.Resources.csv_item_name + " \",";
                        buff += "\"" + Properties.Resources.csv_item_kana + " \",";
                        buff += "\"" + Properties.Resources.csv_item_mailAdd + " \",";
                        buff += "\"" + Properties.Resources.csv_item_post + " \",";
                        buff += "\"" + Properties.Resources.csv_item_auth + " \",";
                        buff += "\"" + Properties.Resources.csv_item_GroupName + " \",";
                        buff += "\"" + Properties.Resources.csv_item_NewDocRegistMail + " \",";
                        buff += "\"" + Properties.Resources.csv_item_DevicePC + " \",";
                        buff += "\"" + Properties.Resources.csv_item_DeviceMobile + " \",";
                        buff += "\"" + Properties.Resources.csv_item_AvailableTimeLimit + " \",";

                        // The mail-type column is written only when the server has the
                        // "EmailNotification" option. The same test guards the matching row field,
                        // so both stay aligned.
                        if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
                        {
                            buff += "\"" + Properties.Resources.csv_item_DocMailType + " \",";
                        }
                        buff += "\"" +Properties.Resources.csv_item_AffiliationProject + " \"";
                        sw.WriteLine(buff);

                        foreach (TerioUser user in _userList)
                        {
                            // Embedded quotes are doubled in the Id, name, kana, mail and section
                            // fields. A name a"b, for example, is written as "a""b".
                            buff = "\"" + user.Id.Replace("\"", "\"\"") + "\",";
                            buff += "" + ",";        // パスワードは出力しない
                            buff += "\"" + user.Name.Replace("\"", "\"\"") + "\",";
                            buff += "\"" + user.Kana.Replace("\"", "\"\"") + "\",";
                            buff += "\"" + user.Mail.Replace("\"", "\"\"") + "\",";
                            buff += "\"" + user.Post + "\",";
                            // All authorities go into one quoted field joined by commas, so a CSV
                            // reader sees them as a single value.
                            buff += "\"" + string.Join(",", user.Authority) + "\",";
                            // The section column holds the group's full path, looked up by
                            // SectionID.
                            TerioSection tempSection = _sectionList.Find(z => { return z.Id == user.SectionID; });
                            if (tempSection != null)
                            {
                                buff += "\"" + tempSection.Name.Replace("\"", "\"\"") + "\",";
                            }
                            buff += "\"" + user.isEnableUpdateMail.ToString() + "\",";
                            buff += "\"" + user.GetDevicePC(user.AccessDeviceLimit) + "\",";
                            buff += "\"" + user.GetDeviceMobile(user.AccessDeviceLimit) + "\",";

                            try {
                                // Only expiry dates in the form yyyy/MM/dd are written, and any
                                // other value gives an empty quoted field.
                                System.DateTime.ParseExact(user.ExpirationDate, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                                buff += "\"" + user.ExpirationDate + "\","; 
                            } catch {
                                buff += "\"\",";    
                            }

                            if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
                            {
                                // The mail type is written as the numeric value of the enum.
                                buff += "\"" + ((int)user.DocMailType).ToString() + "\",";
                            }
                            buff += "\"" + user.ProjectName + "\",";

                            sw.WriteLine(buff);
                        }

                        string str = string.Format(Properties.Resources.csv_dialog_output, sfDialog.FileName);
                        MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }
                }
                catch
                {
                    MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            sfDialog.Dispose();
        }

        //-------------------------------------------------------------
        //  新規ユーザ一括読み込み
        //-------------------------------------------------------------
        private void button8_Click(object sender, EventArgs e)
        {

            // Both CSV buttons go through OpenLoadCsv and differ only in the mode.
            OpenLoadCsv(CsvMode.append); // 新規登録用
        }

        //--------------------------------------------------
        //  既存ユーザ一括修正
        //-------------------------------------------------- 
        private void button1_Click_1(object sender, EventArgs e)
        {
            OpenLoadCsv(CsvMode.modify); // 一括修正
        }

        /// <summary>
        /// Runs the CSV import dialog with the current data and then reloads everything from the
        /// server. The tree and list are rebuilt when the dialog ended with OK or reports Changed.
        /// </summary>
        private void OpenLoadCsv(CsvMode mode)
        {
            bool result = false;

            FormLoadCsv formLoadCsv = new FormLoadCsv(mode);

            // These assignments are made again after the sync below, because LoadServerData
            // replaces _userList with a new instance.
            formLoadCsv.UserList = _userList;
            formLoadCsv.AlluserList = _userList;
            formLoadCsv.WebApi = _webApi;
            formLoadCsv.SectionList = _sectionList;
            formLoadCsv.AccountMax = _accountMax;
            formLoadCsv.AccountUsed = _accountUsed;

            // The server state is reloaded before the dialog opens, so the import works against
            // current data.
            buttonServerSynchronism_Click(null, null);

            formLoadCsv.UserList = _userList;
            formLoadCsv.AlluserList = _userList;

            // OKで終了した場合、重複を修正して登録内容が変わる場合があるため、
            // 必ずTreeをリロードすること 
            if (formLoadCsv.ShowDialog(this) == DialogResult.OK)
            {
                result = true;
            }

            // Changed covers imports that did some work before being cancelled, so those also lead
            // to a rebuild.
            if (formLoadCsv.Changed)
            {
                result = true;
            }

            // Reloads the server state after the import, whatever the dialog's result.
            buttonServerSynchronism_Click(null, null);

            if (result == true)
            {
                Application.DoEvents();

                ProgressDialog progress_Ex = ProgressDialog.Instance;
                progress_Ex.Show(this);
                progress_Ex.Title = Properties.Resources.ApplicationTitle;
                SetConttextMenuStatus();

                // After new registrations the last row is scrolled into view. After modifications
                // the list is redrawn with the last sorted column and its direction.
                if (mode == CsvMode.append)
                {
                    progress_Ex.Message = Properties.Resources.DuringRegUser;
                    MakeTree();
                    if (listViewUser.Items.Count > 0)
                    {
                        listViewUser.Items[listViewUser.Items.Count - 1].EnsureVisible();
                    }
                }
                else
                {
                    progress_Ex.Message = Properties.Resources.DuringEditUser;
                    MakeTree();
                    if (sortCol == -1)
                    {
                        ShowList(treeViewSection.SelectedNode, true, -1);
                    }
                    else
                    {
                        ShowList(treeViewSection.SelectedNode, _colOrder[sortCol], sortCol);
                    }
                }

                // Focus returns to the list, and the account counts are reread because an import
                // can change them.
                listViewUser.Focus();
                Changed = true;
                ShowID();
                progress_Ex.Close();
            }
            // The dialog is disposed in every case.
            formLoadCsv.Dispose();
        }


        /// <summary>
        /// A right-click selects the node under the pointer and opens the group menu at the cursor.
        /// A click on empty space clears the selection and shows no menu.
        /// </summary>
        private void treeViewSection_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                treeViewSection.SelectedNode = treeViewSection.GetNodeAt(e.X, e.Y);
                if (treeViewSection.SelectedNode != null)
                {
                    Point pos = Cursor.Position;
                    contextMenuStrip1.Show(pos.X, pos.Y);
                }
            }
        }

        /// <summary>
        /// AddSection needs a selected parent node, so without one the user is asked to choose
        /// where to add.
        /// </summary>
        private void toolStripButtonAddSection_Click(object sender, EventArgs e)
        {
            if (treeViewSection.SelectedNode != null)
            {
                AddSection();
            }
            else
            {
                MessageBox.Show(this, Properties.Resources.msg_SelectAddDest, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Same path as the context menu's delete command.
        /// </summary>
        private void toolStripButtonDelSection_Click(object sender, EventArgs e)
        {
            DeleteSection();
        }

        /// <summary>
        /// Same path as the context menu's register command.
        /// </summary>
        private void toolStripButtonAddUser_Click(object sender, EventArgs e)
        {
            AddUser();
        }

        /// <summary>
        /// Same path as the context menu's delete command.
        /// </summary>
        private void toolStripButtonDelUser_Click(object sender, EventArgs e)
        {
            DeleteUser();
        }

        private void listViewUser_Click(object sender, EventArgs e)
        {

        }

        //--------------------------------------------
        //  ユーザー検索
        //--------------------------------------------
        private void button1_Click(object sender, EventArgs e)
        {
            // A search runs only when the dialog ends with OK. The results replace those of the
            // previous search.
            if (_searchForm.ShowDialog(this) == DialogResult.OK)
            {
                _searchResult.Clear();

                string prjid = "";
                // Combo index 0 is the "not selected" entry, so index k refers to _prjList[k-1].
                if (_searchForm.comboBoxProject.SelectedIndex >= 1)
                {
                    prjid = _prjList[_searchForm.comboBoxProject.SelectedIndex - 1].Id;
                }

                List<string> authes = new List<string>();
                // Checkbox positions map to authority codes in a fixed order. When the domain
                // allows printing there are two more boxes at positions 5 and 6, otherwise
                // position 5 maps to the last code.
                if (_searchForm.checkedListBoxAuth.GetItemChecked(0))
                {
                    authes.Add("TS0");
                }
                if (_searchForm.checkedListBoxAuth.GetItemChecked(1))
                {
                    authes.Add("TS0P");
                }
                if (_searchForm.checkedListBoxAuth.GetItemChecked(2))
                {
                    authes.Add("TS0E");
                }
                if (_searchForm.checkedListBoxAuth.GetItemChecked(3))
                {
                    authes.Add("TS1");
                }
                if (_searchForm.checkedListBoxAuth.GetItemChecked(4))
                {
                    authes.Add("TS2");
                }
                if (Class_fuc._WebApi.Domain.HasPossibleToPrint())
                {

                    if (_searchForm.checkedListBoxAuth.GetItemChecked(5))
                    {
                        authes.Add("TS2P");
                    }
                    if (_searchForm.checkedListBoxAuth.GetItemChecked(6))
                    {
                        authes.Add("TS6");
                    }
                }
                else
                {
                    if (_searchForm.checkedListBoxAuth.GetItemChecked(5))
                    {
                        authes.Add("TS6");
                    }
                }

                // With no criterion at all, the method returns before filtering, and the results
                // shown on screen are left as they were.
                if (_searchForm.textBoxId.Text.Trim() == "" &&
                    _searchForm.textBoxName.Text.Trim() == "" &&
                    _searchForm.textBoxKana.Text.Trim() == "" &&
                    _searchForm.textBoxPost.Text.Trim() == "" &&
                    _searchForm.textBoxMail.Text.Trim() == "" &&
                    prjid == "" &&
                    authes.Count == 0)
                {
                    return;
                }

                // All criteria given must match together. Text fields match as case-insensitive
                // substrings, so "ab" in the ID box matches "xAByz".
                foreach (TerioUser user in _userList)
                {
                    bool target = true;
                    if (_searchForm.textBoxId.Text.Trim() != "")
                    {
                        if (user.Id.IndexOf(_searchForm.textBoxId.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            target = false;
                        }
                    }
                    if (target && _searchForm.textBoxName.Text.Trim() != "")
                    {
                        if (user.Name.IndexOf(_searchForm.textBoxName.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            target = false;
                        }
                    }
                    if (target && _searchForm.textBoxKana.Text.Trim() != "")
                    {
                        if (user.Kana.IndexOf(_searchForm.textBoxKana.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            target = false;
                        }
                    }
                    if (target && _searchForm.textBoxPost.Text.Trim() != "")
                    {
                        if (user.Post.IndexOf(_searchForm.textBoxPost.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            target = false;
                        }
                    }
                    if (target && _searchForm.textBoxMail.Text.Trim() != "")
                    {
                        if (user.Mail.IndexOf(_searchForm.textBoxMail.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            target = false;
                        }
                    }
                    if (target && prjid != "")
                    {
                        if (!user.IsProjectID(prjid))
                        {
                            target = false;
                        }
                    }
                    if (target && authes.Count != 0)
                    {
                        if (!user.IsAuthority(authes))
                        {
                            target = false;
                        }
                    }
                    if (target)
                    {
                        _searchResult.Add(user);
                    }
                }

                // 検索結果を表示
                listViewSearchResult.Items.Clear();
                // Each match gets the usual row cells, followed by the full path of its section,
                // or an empty cell if no section matches.
                foreach (TerioUser user in _searchResult)
                {
                    ListViewItem item = new ListViewItem();
                    SetListViewItem(user, item);
                    var findSection = _sectionList.Find(z => { return z.Id == user.SectionID; });
                    if (findSection != null)
                    {
                        item.SubItems.Add(findSection.Name);
                    }
                    else
                    {
                        item.SubItems.Add("");
                    }
                    item.Tag = user;
                    listViewSearchResult.Items.Add(item);
                }

                //  検索結果の一覧を表示させる
                if (!splitContainerSearch.Visible)
                {
                    // On the first search the main panels move into the top pane of
                    // splitContainerSearch. The bottom 35 pixels stay free for the button row, and
                    // three quarters of the height goes to the main panels. With a client height
                    // of 413, the container is 378 high and the splitter sits at 283.
                    splitContainerSearch.Top = 0;
                    splitContainerSearch.Left = 0;
                    splitContainerSearch.Width = ClientSize.Width;
                    splitContainerSearch.Height = ClientSize.Height - 35;
                    splitContainerSearch.SplitterDistance = splitContainerSearch.Height * 3 / 4;
                    splitContainerList.Parent = splitContainerSearch.Panel1;
                    splitContainerList.Dock = DockStyle.Fill;
                    splitContainerSearch.Visible = true;
                }
            }
        }

        //--------------------------------------------
        //  検索結果をクリア
        //--------------------------------------------
        private void MenuClearSearchArea_Click(object sender, EventArgs e)
        {
            // Only the rows are removed. The result area stays open.
            listViewSearchResult.Items.Clear();
        }

        //--------------------------------------------
        //  検索結果エリアを閉じる
        //--------------------------------------------
        private void MenuCloseSearchArea_Click(object sender, EventArgs e)
        {
            // Reverses what the first search did: the main panels go back onto the form at full
            // width, again leaving 35 pixels for the buttons.
            splitContainerSearch.Visible = false;

            splitContainerList.Dock = DockStyle.Top;
            splitContainerList.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            splitContainerList.Parent = this;
            splitContainerList.Top = 0;
            splitContainerList.Left = 0;
            splitContainerList.Width = ClientSize.Width;
            splitContainerList.Height = ClientSize.Height - 35;
        }

        //--------------------------------------------
        //--------------------------------------------
        private void FormAdminUser_Load(object sender, EventArgs e)
        {
            //画面位置不正調整
            Point defaultLocation = this.Location;

            // The stored position, size, splitter and column widths are applied before the
            // visibility check below.
            Location = Properties.Settings.Default.AdminUserLocation;
            ClientSize = Properties.Settings.Default.AdminUserClientSize;
            splitContainerList.SplitterDistance = Properties.Settings.Default.AdminUserSplitterDistance;

            columnId.Width = Properties.Settings.Default.AdminUserCoumnIdWidth;
            columnName.Width = Properties.Settings.Default.AdminUserCoumnNameWidth;
            columnKana.Width = Properties.Settings.Default.AdminUserCoumnKanaWidth;
            columnMail.Width = Properties.Settings.Default.AdminUserCoumnMailWidth;
            columnAutho.Width = Properties.Settings.Default.AdminUserCoumnAuthWidth;
            columnPost.Width = Properties.Settings.Default.AdminUserCoumnPostWidth;
            columnAccessLog.Width = Properties.Settings.Default.AdminUserCoumnAccessLogWidth;
            columnLimit.Width = Properties.Settings.Default.AdminUserCoumnLimitWidth;
            columnBikou.Width = Properties.Settings.Default.AdminUserCoumnBikouWidth;
            columnProject.Width = Properties.Settings.Default.AdminUserCoumnProjectWidth;

            columnHeaderSearchId.Width = Properties.Settings.Default.AdminUserCoumnSearchId;
            columnHeaderSearchName.Width = Properties.Settings.Default.AdminUserCoumnSearchName;
            columnHeaderSearchKana.Width = Properties.Settings.Default.AdminUserCoumnSearchKana;
            columnHeaderSearchMail.Width = Properties.Settings.Default.AdminUserCoumnSearchMail;
            columnHeaderSearchAuth.Width = Properties.Settings.Default.AdminUserCoumnSearchAuth;
            columnHeaderSearchPost.Width = Properties.Settings.Default.AdminUserCoumnSearchPost;
            columnHeaderSearchSection.Width = Properties.Settings.Default.AdminUserCoumnSearchSection;
            columnHeaderSearchLimit.Width = Properties.Settings.Default.AdminUserCoumnSearchLimitWidth;
            columnHeaderAccessLog.Width = Properties.Settings.Default.AdminUserCoumnSearchAccessLogWidth;

            // If the stored position lies outside the screen's working area, the default position
            // is used.
            if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
            {
                Location = defaultLocation;
            }

            // The comparer gets one mode per column, ten in all, each left at the enum's default
            // value.
            userSorter = new ListViewItemComparer();
            userSorter.ColumnModes = new ListViewItemComparer.ComparerMode[10];
            listViewUser.ListViewItemSorter = userSorter;
        }

        /// <summary>
        /// The search dialog is built once. Its project combo lists _prjList as it stands when the
        /// form is first shown, with "not selected" at index 0.
        /// </summary>
        private void FormAdminUser_Shown(object sender, EventArgs e)
        {
            _searchForm = new SearchUser();
            _searchForm.comboBoxProject.Items.Add(Properties.Resources.notSelected);
            foreach (var p in _prjList)
            {
                _searchForm.comboBoxProject.Items.Add(p.Name);
            }
            _searchForm.comboBoxProject.SelectedIndex = 0;
        }

        //--------------------------------------------
        //--------------------------------------------
        private void listViewSearchResult_Click(object sender, EventArgs e)
        {
            // セクションを飛ばして開く
            TerioUser user = listViewSearchResult.SelectedItems[0].Tag as TerioUser;
            // An empty SectionID leads to the root node. Otherwise the node is found by section
            // Id.
            TreeNode targetNode = null;
            if (user.SectionID != "")
            {
                targetNode = ScanTreeSectionId(treeViewSection.Nodes, user.SectionID);
            }
            else
            {
                targetNode = treeViewSection.Nodes[0];
            }
            
            // Selecting the node raises AfterSelect, which fills the list with that group's users
            // before the matching row is selected.
            treeViewSection.SelectedNode = targetNode;

            // The row is matched by login ID, and every other row is deselected.
            foreach (ListViewItem item in listViewUser.Items)
            {
                var us = item.Tag as TerioUser;
                if (us.Id == user.Id)
                {
                    item.Selected = true;
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        //--------------------------------------------
        // secIDに一致するノードを探す
        //--------------------------------------------
        private TreeNode ScanTreeSectionId(TreeNodeCollection nodes, string secId)
        {
            // Depth-first search, visiting each node before its children, that returns the first
            // node whose section Id matches, or null. Every node it visits must carry a TreeData.
            foreach (TreeNode node in nodes)
            {
                var td = (node.Tag as TreeData);
                if ((td).Section.Id == secId)
                {
                    return node;
                }
                var nextNode = ScanTreeSectionId(node.Nodes, secId);
                if (nextNode != null) return nextNode;
            }
            return null;
        }

        //--------------------------------------------
        //--------------------------------------------
        private void listViewUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and delete on the toolbar follow whether any row is selected.
            toolStripButtonEditUser.Enabled = toolStripButtonDelUser.Enabled = listViewUser.SelectedItems.Count > 0;
        }

        //--------------------------------------------
        //--------------------------------------------
        private void listViewUser_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The comparer gets the clicked column before sorting. The direction flags are updated
            // afterwards and only decide which header arrow is drawn.
            var prev = userSorter.Column;
            userSorter.Column = e.Column;
            listViewUser.Sort();
            
            // Clicking the same column again flips its flag. A new column takes over the previous
            // column's direction, and the previous column goes back to ascending. If column 0 was
            // descending and column 2 is clicked, for example, column 2 becomes descending and
            // column 0 ascending.
            if (prev == e.Column)
            {
                _colOrder[e.Column] = !_colOrder[e.Column];
            }
            else
            {
                _colOrder[e.Column] = _colOrder[prev];
                _colOrder[prev] = true;
            }

            SetListHeader(_colOrder[e.Column], e.Column);
        }

        //--------------------------------------------
        //--------------------------------------------
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }

        //--------------------------------------------
        //--------------------------------------------
        private void FormAdminUser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves what FormAdminUser_Load restores. The kana widths are saved even when those
            // columns were removed from the lists.
            Properties.Settings.Default.AdminUserLocation = this.Location;
            Properties.Settings.Default.AdminUserClientSize = this.ClientSize;
            Properties.Settings.Default.AdminUserSplitterDistance = this.splitContainerList.SplitterDistance;
            Properties.Settings.Default.AdminUserCoumnIdWidth = columnId.Width;
            Properties.Settings.Default.AdminUserCoumnNameWidth = columnName.Width;
            Properties.Settings.Default.AdminUserCoumnKanaWidth = columnKana.Width;
            Properties.Settings.Default.AdminUserCoumnMailWidth = columnMail.Width;
            Properties.Settings.Default.AdminUserCoumnPostWidth = columnPost.Width;
            Properties.Settings.Default.AdminUserCoumnAuthWidth = columnAutho.Width;
            Properties.Settings.Default.AdminUserCoumnLimitWidth = columnLimit.Width;
            Properties.Settings.Default.AdminUserCoumnAccessLogWidth = columnAccessLog.Width;
            Properties.Settings.Default.AdminUserCoumnBikouWidth = columnBikou.Width;
            Properties.Settings.Default.AdminUserCoumnProjectWidth = columnProject.Width;

            Properties.Settings.Default.AdminUserCoumnSearchId = columnHeaderSearchId.Width;
            Properties.Settings.Default.AdminUserCoumnSearchName = columnHeaderSearchName.Width;
            Properties.Settings.Default.AdminUserCoumnSearchKana = columnHeaderSearchKana.Width;
            Properties.Settings.Default.AdminUserCoumnSearchMail = columnHeaderSearchMail.Width;
            Properties.Settings.Default.AdminUserCoumnSearchAuth = columnHeaderSearchAuth.Width;
            Properties.Settings.Default.AdminUserCoumnSearchPost = columnHeaderSearchPost.Width;
            Properties.Settings.Default.AdminUserCoumnSearchSection = columnHeaderSearchSection.Width;
            Properties.Settings.Default.AdminUserCoumnSearchLimitWidth = columnHeaderSearchLimit.Width;
            Properties.Settings.Default.AdminUserCoumnSearchAccessLogWidth = columnHeaderAccessLog.Width;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The toolbar edit button goes through the same path as the context menu.
        /// </summary>
        private void toolStripButtonUserEdit_Click(object sender, EventArgs e)
        {
            ユーザ情報の編集ToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Reloads everything from the server with a wait cursor. OpenLoadCsv also calls this
        /// directly, passing null for both arguments.
        /// </summary>
        private void buttonServerSynchronism_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            LoadServerData();
            this.Cursor = Cursors.Default;
        }
    }
}
