/*
 * Manages the project tree of the user-management form: selecting, creating, repairing and
 * deleting projects, and the panel used to create them. Selecting a project loads its data lazily
 * and caches it on the node's TreePrjData, so each list is fetched from the server only the first
 * time. Creating a project validates the name, then makes the project, its common group and its
 * common folder on the server before adding nodes. Deleting a project removes server-side pieces
 * in a fixed order and drops local entries only after all calls succeed. The methods share
 * _prjList, _allUserList, _currentProject and _webApi, and set _projectListChanged after create
 * and delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CloudClass;
using TCWebAPI;
using WebAPI;

namespace DalroVik
{
    public partial class FormPrjUser : Form
    {
        /// <summary>
        /// プロジェクトを選択されたため環境を切り替える
        /// </summary>
        /// <param name="node"></param>
        private void SetProjectEnv(TreeNode node)
        {
            // The caller passes a project node, and its Tag must be a TreePrjData.
            TreePrjData prjData = node.Tag as TreePrjData;

            // The reload block runs on the first selection or when switching to another project.
            // Reselecting the current project skips it and only refreshes the member count and
            // storage labels at the end.
            if ((_currentProject == null) || (_currentProject.Id != prjData.Project.Id))
            {
                // The full project data is fetched into _prjList once, and the GetAllProjectData
                // flag stops later switches from calling GetProject again. DoEvents lets the wait
                // cursor paint before the blocking call.
                if (this.GetAllProjectData == false)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    _webApi.GetProject(_prjList);
                    this.GetAllProjectData = true;
                    this.Cursor = Cursors.Default;
                }

                // The node's project object is replaced with the matching _prjList entry, so both
                // refer to the same instance with the fetched values. If no entry matches, the
                // node keeps its own object.
                TerioProject p = _prjList.Find(x => x.Id == prjData.Project.Id);
                if (p != null)
                {
                    prjData.Project = p;
                }
                _currentProject = prjData.Project;
                ShowProjectValue();
                // Each list on TreePrjData is a per-project cache: null means not loaded yet,
                // while an empty list means loaded with nothing in it.
                if (prjData.UserList == null) //ユーザのLISTがない場合
                {
                    prjData.UserList = new List<TerioUser>();
                    GetProjectUser(prjData.Project, prjData.UserList);
                }

                if (prjData.Ts0pUserList == null)
                {
                    // TS0Pユーザを生成

                    //プロジェクに初めて切り換える場合、TS0Pユーザー情報の取得
                    prjData.Ts0pUserList = new List<TerioUser>();
                    foreach (TerioUser user in _allUserList)
                    {
                        // A user belongs to this project's TS0P list when the project id appears
                        // in its AvailableProjectId. DeleteProject uses the same membership to
                        // refuse deletion.
                        if (user.AvailableProjectId.Find(y => y == prjData.Project.Id) != null)
                        {
                            prjData.Ts0pUserList.Add(user);
                        }
                    }
                }
                // Only the first section node flagged Ts0pSection is given the list. It receives
                // the same list instance, not a copy, so later changes to prjData.Ts0pUserList are
                // seen there too.
                foreach (TreeNode n in treeViewSection.Nodes)
                {
                    TreeData d = n.Tag as TreeData;
                    if (d.Section.Ts0pSection)
                    {
                        // TS0Pセクションにプロジェクトの利用者を設定
                        d.UserList = prjData.Ts0pUserList;
                        break;
                    }
                }

                // Folder child nodes are created only on this first load, which keeps a reselected
                // project from getting duplicate children. Projects made by AddProject already
                // have a FolderList, so this branch is skipped for them.
                if (prjData.FolderList == null) //プロジェクトフォルダーのLISTがない場合
                {
                    //プロジェクトフォルダーの取得
                    prjData.FolderList = new List<TerioFolder>();
                    ReadProjectFolder(prjData);
                    // The list is sorted with ProjectUserModel.CompareFolder before nodes are
                    // built, so child order follows that comparison.
                    prjData.FolderList.Sort(ProjectUserModel.CompareFolder);

                    foreach (TerioFolder folder in prjData.FolderList)
                    {
                        // Only the first slash-separated segment becomes the node label, so
                        // "docs/sub" shows as "docs". A name starting with "/" has an empty first
                        // segment and is skipped entirely.
                        string[] path = folder.Name.Split('/');
                        if (string.IsNullOrEmpty(path[0]))
                        {
                            continue;
                        }
                        TreeNode n;
                        // The common folder gets no node; only its folder and group ids are
                        // recorded. Any folders get image 3 as UserFolder, Delivery folders get
                        // image 7 as DeliveryFolder, and other types are ignored.
                        switch (folder.Type)
                        {
                            case TerioFolder.FolderType.Common:
                                prjData.CommonFolderId = folder.Id;
                                prjData.CommonGroupId = folder.GroupId;
                                break;

                            case TerioFolder.FolderType.Any:
                                n = new TreeNode(path[0], 3, 3);
                                node.Nodes.Add(n);
                                n.Tag = new TreeFolderData(TreePrjNodeType.UserFolder);
                                (n.Tag as TreeFolderData).Folder = folder;
                                break;

                            case TerioFolder.FolderType.Delivery:
                                n = new TreeNode(path[0], 7, 7);
                                node.Nodes.Add(n);
                                n.Tag = new TreeFolderData(TreePrjNodeType.DeliveryFolder);
                                (n.Tag as TreeFolderData).Folder = folder;
                                break;
                        }
                    }

                    // Groups are loaded only inside the first folder load, and only if GroupList
                    // is still null.
                    if (prjData.GroupList == null) //グループのLISTがない場合
                    {
                        //プロジェクトグループの取得
                        this.Cursor = Cursors.WaitCursor;
                        Application.DoEvents();
                        // The finally block restores the cursor even if GetGroupInProject throws.
                        try {
                            prjData.GroupList = new List<TerioGroup>();
                            _webApi.GetGroupInProject(prjData.Project.Id, prjData.GroupList);
                        }
                        finally {
                            this.Cursor = Cursors.Default;
                        }

                        //配信フォルダのグループを追加
                        foreach (TerioFolder folder in prjData.FolderList)
                        {
                            // Each delivery folder is represented by a TerioGroup built locally
                            // from the folder's own group id and name, with no server call. The
                            // group type is cast from the folder type's numeric value.
                            if (folder.Type == TerioFolder.FolderType.Delivery)
                            {
                                TerioGroup g = new TerioGroup();
                                g.ProjectID = folder.ProjectId;
                                g.Id = folder.GroupId;
                                g.Name = folder.Name;
                                g.Type = (TerioGroup.GroupType)folder.Type;
                                prjData.GroupList.Add(g);
                            }
                        }

                        // When a group named WebApi.CommonFolder exists, its id overwrites the
                        // CommonGroupId taken earlier from the common folder.
                        TerioGroup tg = prjData.GroupList.Find(x => x.Name == WebApi.CommonFolder);
                        if (tg != null)
                        {
                            prjData.CommonGroupId = tg.Id;
                        }
                    }
                }
            }

            // These labels update on every call, including when the current project is reselected.
            if (prjData.UserList != null)
            {
                editProject.labelMemberCntValue.Text = prjData.UserList.Count().ToString() + " " + DalroVik.Properties.Resources.people;
            }

            // 現在使用量の表示
            if (prjData.Project != null)
            {
                // UsedStorageM is shown as megabytes.
                editProject.labelNowStrageValue.Text = prjData.Project.UsedStorageM.ToString() + " MB";
            }
        }

        /// <summary>
        /// プロジェクトの情報で足りないデータを作成する
        /// </summary>
        /// <param name="prjData"></param>
        private void RepairData(TreePrjData prjData)
        {
            // フォルダーがない場合
            if (prjData.FolderList.Find(x => x.Name == WebApi.CommonFolder) == null)
            {
                // The new folder comes back through the output list f, and only its first element
                // is used.
                List<TerioFolder> f = new List<TerioFolder>();
                // Any API error ends the whole repair at that point. Items created earlier stay in
                // the lists, and later ones are not attempted.
                if (TCWebAPI.WebApi.IsApiResultError(_webApi.CreateFolder(prjData.Project.Id, WebApi.CommonFolder, "", "", 0, "", f))) {
                    return;
                }
                if (f.Count() > 0)
                {
                    prjData.CommonFolderId = f[0].Id;
                    prjData.FolderList.Add(f[0]);
                }
            }

            // グループがない場合 共有用
            if (prjData.GroupList.Find(x => x.Name == prjData.Project.Id) == null)
            {
                // The shared group is identified by a name equal to the project id, and creating
                // it also sets CommonGroupId to its id.
                List<TerioGroup> g = new List<TerioGroup>();
                if (TCWebAPI.WebApi.IsApiResultError(_webApi.CreateGroup(prjData.Project.Id, prjData.Project.Id, g))) {
                    return;
                }
                if (g.Count() > 0)
                {
                    prjData.CommonGroupId = g[0].Id;
                    prjData.GroupList.Add(g[0]);
                }
            }

            //プロジェクトユーザのディレクトリがない場合作成する
            //プロジェクトユーザのグループがない場合作成する
            foreach (TerioUser user in prjData.UserList)
            {
                //プロジェクトユーザのディレクトリがない場合作成する
                if (prjData.FolderList.Find(y => y.Name == user.Id) == null)
                {
                    // Each member needs a folder named after the user id.
                    List<TerioFolder> f = new List<TerioFolder>();
                    if (TCWebAPI.WebApi.IsApiResultError(_webApi.CreateFolder(prjData.Project.Id, user.Id, "", "", 1, user.Id, f))) {
                        return;
                    }
                    if (f.Count() > 0)
                    {
                        // Marking the folder IsPrivate locally makes the folder loop below skip it
                        // when creating groups.
                        f[0].IsPrivate = true;
                        prjData.FolderList.Add(f[0]);
                    }
                }

                // Each member also needs a group named after the user id.
                if (prjData.GroupList.Find(y => y.Name == user.Id) == null) //プロジェクトユーザのグループがない場合作成する
                {
                    List<TerioGroup> g = new List<TerioGroup>();
                    if (TCWebAPI.WebApi.IsApiResultError(_webApi.CreateGroup(prjData.Project.Id, user.Id, g))) {
                        return;
                    }
                    if (g.Count() > 0)
                    {
                        prjData.GroupList.Add(g[0]);
                    }
                }
            }

            //プロジェクトフォルダのグループがない場合作成する
            foreach (TerioFolder folder in prjData.FolderList)
            {
                // This loop also sees folders added earlier in this call. The IsPrivate check
                // excludes per-user folders, and the name check excludes the common folder, which
                // is not marked private.
                if (folder.IsPrivate) //プライベートの場合対象外
                {
                    continue;
                }
                if (folder.Name == WebApi.CommonFolder)
                {
                    continue; //common(ログインした人が飛ぶ所)は対象外
                }
                // A group is matched by exact name. When GroupList was built by SetProjectEnv,
                // delivery folders already match their locally built groups, so no group is
                // created for them.
                if (prjData.GroupList.Find(y => folder.Name == y.Name) == null) //フォルダのグループがない場合作成する
                {
                    List<TerioGroup> g = new List<TerioGroup>();
                    if (TCWebAPI.WebApi.IsApiResultError(_webApi.CreateGroup(prjData.Project.Id, folder.Name, g))) {
                        return;
                    }
                    if (g.Count() > 0)
                    {
                        prjData.GroupList.Add(g[0]);
                    }
                }
            }
        }

        /// <summary>
        /// プロジェクト作成パネルを表示する
        /// </summary>
        private void MenuAddProject_Click(object sender, EventArgs e)
        {
            // This only shows the panel. Unlike ShowAddProjectPanel, it does not reinitialize the
            // controls or recompute limits.
            newProject.gropuNewPrj.Visible = true;
        }

        /// <summary>
        /// 利用できる上限サイズと利用者数をプロジェクトの値から算出して表示
        /// </summary>
        /// <param name="LimitMaxStrageM">利用できる上限サイズ ,-1制限無し</param>
        /// <param name="LimitMaxUserNumber">利用できる上限人数,-1制限無し</param>
        /// <param name="projectId">無視するプロジェクトID </param>
        private void GetMaxLimit(out Int64 LimitMaxStrageM, out int LimitMaxUserNumber, string projectId = null)
        {
            // 利用できる上限人数計算
            if (Class_fuc._WebApi.Domain.IsProjectUser())
            {
                // For a project user, the domain's AccountLimit is returned unchanged.
                LimitMaxUserNumber = _webApi.Domain.AccountLimit;//余り分
            }
            else
            {
                // Otherwise, each project's positive MaxUserNumber is subtracted; projects with -1
                // (no limit) are not counted. For example, AccountLimit 50 with projects at 10, -1
                // and 15 gives 25. The result goes negative when the projects' limits exceed the
                // domain's. projectId is applied only to the storage loop.
                LimitMaxUserNumber = _webApi.Domain.AccountLimit;
                foreach (TerioProject p in _prjList)
                {
                    if (p.MaxUserNumber > 0)
                    {
                        LimitMaxUserNumber -= p.MaxUserNumber;
                    }
                }

            }
            // 利用できる上限ストレージサイズ
            if (Class_fuc._WebApi.Domain.IsProjectUser())
            {
                LimitMaxStrageM = (int)Class_fuc._WebApi.Domain.QuotaSizeM;
            }
            else
            {
                // The storage remaining is the domain quota minus what each other project reserves
                // or uses. A negative result is treated as an error state by ShowAddProjectPanel.
                LimitMaxStrageM = (int)_webApi.Domain.QuotaSizeM;
                foreach (TerioProject p in _prjList)
                {
                    // The project whose id equals projectId is left out, so its own allocation is
                    // not subtracted.
                    if (string.IsNullOrEmpty(projectId) || (!p.Id.Equals(projectId))) //無視するプロジェクトID
                    {
                        // There are three cases: a positive MaxStorageM is subtracted as is;
                        // otherwise a positive delivery maximum plus used storage; otherwise
                        // delivery used plus used storage. For example, quota 1000 with A (max
                        // 300), B (delivery max 100, used 50) and C (delivery used 5, used 20)
                        // gives 1000 − 300 − 150 − 25 = 525.
                        if (p.MaxStorageM > 0)
                        {
                            LimitMaxStrageM -= p.MaxStorageM;
                        }
                        else if (p.DeliveryFolderMaxSize > 0) // 配信の上限は含めて計算
                        {
                            LimitMaxStrageM -= (p.DeliveryFolderMaxSize + p.UsedStorageM);
                        }
                        else // 上限の値がほしいが残り使用量なので計算
                        {
                            LimitMaxStrageM -= (p.DeliveryFolderUsedSize + p.UsedStorageM);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// プロジェクトを作成する
        /// </summary>
        private bool AddProject()
        {
            // Validation runs first. On failure, CheckName has already shown a warning and moved
            // focus, and no server call is made.
            if (CheckName(newProject.textBoxNewPrjName, newProject.textBoxNewPrjKana) == false)
            {
                return false;
            }

            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            try
            {
                List<TerioProject> list = new List<TerioProject>();

                /// チェックボックスの設定で引数を振り分ける
                // 容量
                int UseMaxStrageM;
                // An unchecked limit box maps to -1, meaning no limit, as it does for the user and
                // delivery limits below.
                if (newProject.checkBoxUseMaxStrageM.Checked)
                {
                    UseMaxStrageM = (int)newProject.numericUpDownMaxStrageM.Value;
                }
                else
                {
                    UseMaxStrageM = -1;
                }

                // 上限人数
                int MaxUserNumber;
                if (newProject.checkBoxMaxUserNumber.Checked)
                {
                    MaxUserNumber = (int)newProject.numericUpDownMaxUserNumber.Value;
                }
                else
                {
                    MaxUserNumber = -1;
                }

                // 配信用フォルダ使用有無
                TerioProject.IsEnableDeliveryFolderType DeliveryFolderUse = (TerioProject.IsEnableDeliveryFolderType)(Enum.ToObject(typeof(TerioProject.IsEnableDeliveryFolderType), Convert.ToInt32(newProject.checkBoxDeliveryFolderUse.Checked)));
                //配信用フォルダ上限容量
                int DeliveryFolderMaxStrageM = (newProject.checkBoxMaxStrageMDeliveryFolder.Checked) ? (int)newProject.numericUpDownMaxStrageMDeliveryFolder.Value : -1; //未設定の時は無制限 -1

                // The delivery flag above is built from the checkbox through Convert.ToInt32
                // (false 0, true 1) and Enum.ToObject.
                WebApiRetern ret_data = _webApi.CreateProject(newProject.textBoxNewPrjName.Text, newProject.textBoxNewPrjKana.Text, UseMaxStrageM, MaxUserNumber, DeliveryFolderUse, DeliveryFolderMaxStrageM,  list);
                // The created project comes back in list. An empty list counts as failure even
                // without an error result, and the error code is shown in parentheses.
                if (TCWebAPI.WebApi.IsApiResultError(ret_data) || list.Count == 0)
                {
                    MessageBox.Show(this, DalroVik.Properties.Resources.msg_CanotAdd + "(" + ret_data.ErrorCode.ToString() + ")",
                                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The project is added to _prjList before the common group and folder exist; if
                // either fails the server project is deleted and this entry is removed again.
                _prjList.Add(list[0]);

                // The common group and the common folder are both named WebApi.CommonFolder. The
                // folder is created with the same arguments RepairData uses for a missing common
                // folder.
                List<TerioGroup> l = new List<TerioGroup>();
                ret_data = _webApi.CreateGroup(list[0].Id, WebApi.CommonFolder, l);
                if (TCWebAPI.WebApi.IsApiResultError(ret_data))
                {
                    _webApi.DeleteProject(list[0].Id);
                    _prjList.Remove(list[0]);
                    return false;
                }

                List<TerioFolder> fl = new List<TerioFolder>();
                ret_data = _webApi.CreateFolder(list[0].Id, WebApi.CommonFolder, "", "", 0, "", fl);
                if (TCWebAPI.WebApi.IsApiResultError(ret_data))
                {
                    _webApi.DeleteProject(list[0].Id);
                    _prjList.Remove(list[0]);
                    return false;
                }

                // The node is labelled with the typed name and added under the first root node.
                TreeNode pn = new TreeNode(newProject.textBoxNewPrjName.Text, 1, 1);
                treeViewProject.Nodes[0].Nodes.Add(pn);

                // Filling FolderList, GroupList and UserList here means SetProjectEnv skips those
                // loads for this project. Ts0pUserList stays null, so it is still built on the
                // first selection.
                TreePrjData prj = new TreePrjData();
                pn.Tag = prj;
                prj.Project = list[0];
                prj.CommonGroupId = l[0].Id;
                prj.CommonFolderId = fl[0].Id;
                prj.FolderList = fl;
                prj.GroupList = l;
                prj.UserList = new List<TerioUser>();

                // Every new project gets three fixed children: the member node (image 2), the
                // private folder (image 6) and the common folder (image 5).
                TreeNode newNode = new TreeNode(DalroVik.Properties.Resources.ProjectMember, 2, 2);
                newNode.Tag = new TreeUserData();
                pn.Nodes.Add(newNode);

                newNode = new TreeNode(DalroVik.Properties.Resources.PrivateFolder, 6, 6);
                newNode.Tag = new TreeFolderData(TreePrjNodeType.PrivateFolder);
                pn.Nodes.Add(newNode);

                newNode = new TreeNode(WebApi.CommonFolder, 5, 5);
                newNode.Tag = new TreeFolderData(TreePrjNodeType.CommonFolder);
                pn.Nodes.Add(newNode);

                treeViewProject.SelectedNode = pn;
            }
            catch
            {
                MessageBox.Show( this, DalroVik.Properties.Resources.MesRegistProjectError,
                                         DalroVik.Properties.Resources.ApplicationTitle,MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
           _projectListChanged = true;

            return true;
        }

        /// <summary>
        /// プロジェクト名及び読み仮名の入力チェック
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool CheckName(TextBox name, TextBox kana, string ignoreId = null)
        {
            // Checks run in order, and the first failure shows a warning, focuses the offending
            // box and returns false.
            if (string.IsNullOrEmpty(name.Text))
            {
                MessageBox.Show(this, DalroVik.Properties.Resources.MesProjectNameNotInput,
                                      DalroVik.Properties.Resources.ApplicationTitle,
                                      MessageBoxButtons.OK, MessageBoxIcon.Warning);
                name.Focus();
                return false;
            }

            string errStr = "";

            // CheckProjectName supplies the message text through errStr.
            if (StringCheck.Instance.CheckProjectName(name.Text, ref errStr) == false)
            {
                MessageBox.Show(this, errStr, DalroVik.Properties.Resources.ApplicationTitle,
                                      MessageBoxButtons.OK, MessageBoxIcon.Warning);
                name.Focus();
                return false;
            }

            // Duplicate names are found by exact string equality against every loaded project.
            // ignoreId skips the project itself, so keeping a project's current name passes.
            for (int i = 0; i < _prjList.Count(); i++)
            {
                if ((ignoreId != null) && (ignoreId == _prjList[i].Id))
                {
                    continue;
                }
                if (_prjList[i].Name == name.Text)
                {
                    MessageBox.Show(this, DalroVik.Properties.Resources.MesProjectNameDuplicate,
                                          DalroVik.Properties.Resources.ApplicationTitle,
                                          MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    name.Focus();
                    return false;
                }
            }

            // The reading is optional and is checked only when something was entered.
            if (string.IsNullOrEmpty(kana.Text) == false)
            {
                if (StringCheck.Instance.CheckProjectKana(kana.Text, ref errStr) == false)
                {
                    MessageBox.Show(this, errStr, DalroVik.Properties.Resources.ApplicationTitle,
                                          MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    kana.Focus();
                    return false;
                }
            }

            return true;
        }

       
        /// <summary>
        /// 編集の開始直前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewProject_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Nodes without a Tag are left editable because the method returns before any check.
            if (e.Node.Tag == null)
            {
                return;
            }

            // TS6は名前の編集は全てキャンセルする
            if (Class_fuc._Auth_flg.IsTS6Only)
            {
                // Under IsTS6Only every edit is cancelled. The check below can only set CancelEdit
                // to true again, never clear it.
                e.CancelEdit = true;
            }
            // Outside that mode, only UserFolder and DeliveryFolder nodes may be renamed. The Tag
            // is cast directly to TreeBaseData.
            if ((((TreeBaseData)e.Node.Tag).NodeType != TreePrjNodeType.UserFolder) &&
                     (((TreeBaseData)e.Node.Tag).NodeType != TreePrjNodeType.DeliveryFolder))
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// プロジェクトを削除する
        /// </summary>
        private void DeleteProject()
        {
            // Nothing happens when no projects are loaded. Otherwise the selected tree node is
            // taken as the project to delete.
            if (_prjList.Count() == 0)
            {
                return;
            }

            TreeNode pn = treeViewProject.SelectedNode;
            TreePrjData pd = pn.Tag as TreePrjData;

            // パートナーユーザー取得
            if (_allUserList.Find(y => (y.AvailableProjectId.Count > 0 && y.AvailableProjectId.IndexOf(pd.Project.Id) > -1 )) != null)
            {
                // Deletion is refused while any user in _allUserList still lists this project in
                // AvailableProjectId. This is the same test SetProjectEnv uses to build
                // Ts0pUserList.
                MessageBox.Show(this, DalroVik.Properties.Resources.msg_PartnerUserAlreadyExists,
                                  DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(this, DalroVik.Properties.Resources.msg_delProject,
                                      DalroVik.Properties.Resources.ApplicationTitle,
                                      MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            Application.DoEvents();

            // The try block relies on WebApiException to report a failed call and stop the
            // sequence. UseException is switched on only for this sequence and is set back to
            // false in finally.
            _webApi.UseException = true;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                List<TerioUser> upUserList = new List<TerioUser>();

                // 配信用フォルダを削除する　APIの仕様上プロジェクトの削除ができないため
                if (pd.Project.IsDeliveryFolderUse())
                {
                    DeleteDeliveryFolder(pd.Project.Id);
                }

                //プロジェクトメンバー削除
                foreach (TerioUser user in pd.UserList)
                {
                    // Each member is removed on the server together with their folder. The cached
                    // TerioUser objects are then stripped of this project's group ids and project
                    // ids, so other views do not keep stale references.
                    _webApi.DeleteProjectMemberWithFolder(pd.Project.Id, user.ContractorId, upUserList);

                    //プロジェクト廃止で全員も事前に除名
                    foreach (TerioGroup g in pd.GroupList)
                    {
                        user.GroupId.Remove(g.Id);
                    }

                    if (user.ProjectID.Count > 0)
                    {
                        user.ProjectID.Remove(pd.Project.Id);
                    }
                    if (user.ManageProjectId.Count > 0)
                    {
                        user.ManageProjectId.Remove(pd.Project.Id);
                    }
                    if (user.AvailableProjectId.Count > 0)
                    {
                        user.AvailableProjectId.Remove(pd.Project.Id);
                    }
                }

                //プロジェクトファイル削除
                _webApi.DeleteProjectFile(pd.Project.Id, null);

                //プロジェクトフォルダ削除
                _webApi.DeleteProjectFolder(pd.Project.Id, null);

                //プロジェクトグループ削除
                _webApi.DeleteProjectGroup(pd.Project.Id, null);

                //プロジェクトの削除
                _webApi.DeleteProject(pd.Project.Id);

                // Local removal happens only after every server call in the sequence has returned.
                // If an exception occurs, _prjList and the tree node are kept, so the user can try
                // again as the message suggests.
                _prjList.RemoveAll(x => x.Id == pd.Project.Id);
                pn.Remove();
            }
            catch (WebApiException ex)
            {
                string s = DalroVik.Properties.Resources.msg_FaliedProjectDelete + ex.result.ErrorStr + "\n" + DalroVik.Properties.Resources.msg_TryAgain;
                MessageBox.Show(this, s, DalroVik.Properties.Resources.ApplicationTitle,
                                         MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            finally
            {
                _webApi.UseException = false;
                this.Cursor = Cursors.Default;
            }
            _projectListChanged =true;

        }

        /// <summary>
        /// プロジェクト一覧に「プロジェクトを追加する」パネルを表示または非表示にする
        /// </summary>
        private void ShowAddProjectPanel()
        {
            // The panel is initialized only when it is being opened. When it is being closed, only
            // the warning is hidden before the toggle below.
            if (newProject.gropuNewPrj.Visible == false)
            {
                // Domain information is fetched again after InitControl, so GetMaxLimit uses the
                // current quota and account limit.
                newProject.InitControl();

                // Domain情報を再取得して最新化する
                _webApi.GetDomainInfo();

                Int64 strageLimit = 0;
                int userLimit = 0;
                // No projectId is passed, so every loaded project counts against the limits.
                GetMaxLimit(out strageLimit, out userLimit);

                newProject.textBoxNewPrjName.Focus();

                // With a negative storage limit, both storage spinners are pinned at 0, their
                // checkboxes are disabled and show unchecked, and the warning label is shown
                // further down.
                if (strageLimit < 0)
                {
                    newProject.numericUpDownMaxStrageM.Minimum = 0;
                    newProject.numericUpDownMaxStrageM.Maximum = 0;
                    newProject.numericUpDownMaxStrageM.Value   = 0;
                    newProject.checkBoxUseMaxStrageM.Checked   = false;
                    newProject.checkBoxUseMaxStrageM.Enabled   = false;
                    newProject.labelMaxStrage.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB ";

                    newProject.numericUpDownMaxStrageMDeliveryFolder.Minimum = 0;
                    newProject.numericUpDownMaxStrageMDeliveryFolder.Maximum = 0;
                    newProject.numericUpDownMaxStrageMDeliveryFolder.Value   = 0;
                    newProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 0;
                    newProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 0;
                    newProject.numericUpDownMaxStrageMDeliveryFolderPercent.Value = 0;
                    newProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                    newProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                    newProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB ";
                } else {
                    // Both spinners are capped at the remaining storage. For example, a limit of
                    // 500 gives a maximum of 500 and, since 500 > 0, a starting value of 1.
                    newProject.numericUpDownMaxStrageM.Maximum = (int)strageLimit;
                    newProject.labelMaxStrage.Text = "MB  " + DalroVik.Properties.Resources.max + " " + strageLimit + " MB ";

                    newProject.numericUpDownMaxStrageMDeliveryFolder.Maximum = (int)strageLimit;
                    newProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " " + strageLimit + " MB ";

                    if (strageLimit > 0)
                    {
                        //プロジェクト作成パネル上の上限値ストレージ初期化
                        newProject.numericUpDownMaxStrageM.Value = 1;
                        newProject.checkBoxUseMaxStrageM.Checked = false;
                        newProject.checkBoxUseMaxStrageM.Enabled = true;

                        //プロジェクト作成パネル上の配信フォルダ上限値ストレージ初期化
                        newProject.numericUpDownMaxStrageMDeliveryFolder.Value = 1;
                        newProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                        // The delivery-folder limit checkbox starts disabled in both branches;
                        // only the main storage checkbox can be enabled here.
                        newProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                    } else {
                        newProject.checkBoxUseMaxStrageM.Checked = false;
                        newProject.checkBoxUseMaxStrageM.Enabled = false;
                        newProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                        newProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                    }
                }

                // The user limit follows the same pattern: negative pins the spinner at 0, zero
                // disables the checkbox, and a positive value starts the spinner at 1.
                if (userLimit < 0)
                {
                    newProject.numericUpDownMaxUserNumber.Minimum = 0;
                    newProject.numericUpDownMaxUserNumber.Maximum = 0;
                    newProject.numericUpDownMaxUserNumber.Value   = 0;
                    newProject.checkBoxMaxUserNumber.Checked       = false;
                    newProject.checkBoxMaxUserNumber.Enabled       = false;
                    newProject.labelMaxId.Text = DalroVik.Properties.Resources.people + "  " + DalroVik.Properties.Resources.max + " 0 " + DalroVik.Properties.Resources.people;
                } else {
                    newProject.labelMaxId.Text = DalroVik.Properties.Resources.people + "  " + DalroVik.Properties.Resources.max + userLimit + " " + DalroVik.Properties.Resources.people;

                    newProject.numericUpDownMaxUserNumber.Maximum = userLimit;
                    if (userLimit > 0)
                    {
                        newProject.numericUpDownMaxUserNumber.Value = 1;
                        newProject.checkBoxMaxUserNumber.Checked   = false;
                        newProject.checkBoxMaxUserNumber.Enabled   = true;
                    } else {
                        newProject.numericUpDownMaxUserNumber.Value = 0;
                        newProject.checkBoxMaxUserNumber.Checked   = false;
                        newProject.checkBoxMaxUserNumber.Enabled   = false;
                    }
                }

                // The warning appears when either limit is negative.
                if ((strageLimit < 0) || (userLimit < 0))
                {
                    newProject.labelWarning.Text = DalroVik.Properties.Resources.err_LimitValueSetting;
                    newProject.labelWarning.Visible = true;
                } else {
                    newProject.labelWarning.Visible = false;
                }

                // 利用者向けの表記
                if (Class_fuc._WebApi.Domain.IsProjectUser())
                {
                    // For project users, the labels are reduced to the units alone, so no maximum
                    // is displayed.
                    newProject.labelMaxId.Text = DalroVik.Properties.Resources.people;
                    newProject.labelMaxStrage.Text = "MB";
                    newProject.labelDeliveryFolderMaxStrageM.Text = "MB";
                }

            }
            else
            {
                newProject.labelWarning.Visible = false;
            }

            //パネルを表示
            newProject.gropuNewPrj.Visible = (!newProject.gropuNewPrj.Visible);
            newProject.textBoxNewPrjName.Focus();
        }

        private void linkLabelCloud1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link opens or closes the panel, depending on its current state.
            ShowAddProjectPanel();
        }

        private void buttonAddProjectFinish_Click(object sender, EventArgs e)
        {
            // The panel is hidden only when AddProject returns true. A failed validation or API
            // error leaves the input in place.
            if (AddProject())
            {
                newProject.gropuNewPrj.Visible = false;
            }
        }

        private void treeViewProject_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right-click selects the node under the cursor so the context menu acts on it.
                // Where there is no node, GetNodeAt gives null and the selection is cleared.
                treeViewProject.SelectedNode = treeViewProject.GetNodeAt(e.X, e.Y);
            }
        }

        private void ProjectTreeSort()
        {
            // BeginUpdate and EndUpdate suppress redrawing while sorting. A sort type other than
            // Name or Id leaves the current sorter and order unchanged.
            treeViewProject.BeginUpdate();
            switch (ProjectUserModel.Instance.TreeSort)
            {
                case ProjectUserModel.TreeSortType.Name:
                    treeViewProject.TreeViewNodeSorter = new NodeSorterName();
                    treeViewProject.Sort();
                    break;

                case ProjectUserModel.TreeSortType.Id:
                    treeViewProject.TreeViewNodeSorter = new NodeSorterId();
                    treeViewProject.Sort();
                    break;
            }
            treeViewProject.EndUpdate();
            treeViewProject.Refresh();
        }

        private void MenuSortName_Click(object sender, EventArgs e)
        {
            // The chosen sort is stored in ProjectUserModel.Instance before sorting, and
            // ProjectTreeSort reads it back from there.
            ProjectUserModel.Instance.TreeSort = ProjectUserModel.TreeSortType.Name;
            ProjectTreeSort();
        }

        private void MenuSortId_Click(object sender, EventArgs e)
        {
            ProjectUserModel.Instance.TreeSort = ProjectUserModel.TreeSortType.Id;
            ProjectTreeSort();
        }

        private void MenuDeleteProject_Click(object sender, EventArgs e)
        {
            DeleteProject();
        }

        private void linkLabelEditProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditProject();
        }

        private void MenuEditProject_Click(object sender, EventArgs e)
        {
            // The menu starts editing only while the name edit box is hidden, whereas the link
            // calls EditProject unconditionally.
            if (editProject.textBoxPrjNameEdit.Visible == false)
            {
                EditProject();
            }
        }
    }
}
