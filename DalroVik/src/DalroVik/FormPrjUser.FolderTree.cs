/*
 * Drives the project tree in the user/folder management form: selecting a node rearranges the
 * toolbar buttons, context menu items and overlay panels according to the node's TreePrjNodeType
 * and the Class_fuc._Auth_flg flags. Data comes from the web API: ReadProjectFolder merges two
 * folder queries into a TreePrjData, and GetFolderUser builds a folder's member list from its
 * parent project's users and then applies read-only flags from folder extension data.
 * GetProjectUser filters the cached _allUserList by project membership, and RepareUserTable
 * removes a user's references to projects and groups that no longer exist. In the folder cases,
 * the selection handler calls SetProjectEnv on the parent project node before GetFolderUser, which
 * reads the selected node and its parent's tag directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WebAPI;
using TCWebAPI;
using System.Drawing;
using DalroVik.Properties;

namespace DalroVik
{
    public partial class FormPrjUser : Form
    {
        /// <summary>
        /// プロジェクトに所属しているユーザリスト取得
        /// </summary>
        /// <param name="prject">取得対象のプロジェクト</param>
        /// <param name="retList">取得したリスト</param>
        private void GetProjectUser(TerioProject prject, List<TerioUser> retList)
        {
            // A user qualifies when any entry of its ProjectID list equals the project's Id;
            // List<string>.Find returns null when nothing matches, which is what the comparison
            // below tests.
            foreach (TerioUser user in _allUserList)
            {
                if (user.ProjectID.Find(delegate(String y)
                {
                    return y == prject.Id;
                }) != null)
                {
                    // The section is looked up by the user's SectionID. When no section matches,
                    // dummy keeps whatever value it already had.
                    TerioSection section = _sectionList.Find(delegate(TerioSection y)
                    {
                        return y.Id == user.SectionID;
                    });
                    if (section != null)
                    {
                        // The user objects are the same instances held in _allUserList, so writing
                        // the section name here also changes the cached list, not only retList.
                        user.dummy = section.Name;
                    }
                    // retList is never cleared here. Entries are appended, so a caller that passes
                    // a non-empty list gets the new users added after the old ones, and calling
                    // twice with the same list repeats them.
                    retList.Add(user);
                }
            }
        }

        /// <summary>
        /// フォルダ所属ユーザ取得
        /// </summary>
        private void GetFolderUser()
        {
            // The selected node must carry a TreeFolderData tag and its parent a TreePrjData tag.
            // With any other tag the 'as' casts yield null and the lines below throw
            // NullReferenceException.
            TreeFolderData folderData = treeViewProject.SelectedNode.Tag as TreeFolderData;
            TreePrjData prjData = treeViewProject.SelectedNode.Parent.Tag as TreePrjData;

            // The folder's group is matched by name (group Name equal to folder Name), not by Id,
            // and the first match wins. If no group has that name, group is null and the next line
            // throws.
            TerioGroup group = prjData.GroupList.Find(delegate(TerioGroup x)
            {
                return x.Name == folderData.Folder.Name;
            });
            // The resolved group Id is stored on the folder data so the membership test below, and
            // later callers, can use it.
            folderData.GroupId = group.Id;

            // An existing list is cleared and reused rather than replaced, so any other code
            // holding a reference to this UserList sees the rebuilt contents.
            if (folderData.UserList != null)
            {
                folderData.UserList.Clear();
            }
            else
            {
                folderData.UserList = new List<TerioUser>();
            }
            // Folder members are the project's users whose group IDs include this folder's
            // GroupId. The same user objects are shared between prjData.UserList and
            // folderData.UserList.
            foreach (TerioUser user in prjData.UserList)
            {
                if (user.IsGroupID(folderData.GroupId))
                {
                    folderData.UserList.Add(user);
                }
            }

            // 参照専用状態を取得する
            Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor paint before the blocking API call. It also processes
            // other queued window messages, so UI events can run before the call starts.
            Application.DoEvents();

            // GetFolderExt fills this list with one entry per contract carrying a ReadOnly setting
            // for the folder.
            List<TerioFolderExtend> extendList = new List<TerioFolderExtend>();
            try
            {
                // On an API error the method returns early. The member list has already been
                // rebuilt, but no ReadOnly flag is applied and ExtLoaded is not set to true. The
                // finally block restores the cursor on this path too.
                if (WebApi.IsApiResultError(_webApi.GetFolderExt(folderData.Folder.Id, extendList)))
                {
                    return;
                }
            }
            finally
            {
                // Runs on both the early return and normal completion, so the wait cursor never
                // stays on after this call.
                Cursor = Cursors.Default;
            }
            // Each extension entry is matched to a folder member by ContractorId against
            // ContractId. Entries with no matching member are ignored, and members without an
            // entry keep the ReadOnly value their shared user object already held.
            foreach (TerioFolderExtend extend in extendList)
            {
                TerioUser user = folderData.UserList.Find(delegate(TerioUser z)
                {
                    return z.ContractorId == extend.ContractId;
                });
                if (user != null)
                {
                    // Because the user object is shared with prjData.UserList, this flag is also
                    // visible through the project's user list.
                    user.ReadOnly = extend.ReadOnly;
                }
            }
            // Set only after the extension data was read and applied, so ExtLoaded true means the
            // ReadOnly flags came from a successful GetFolderExt call.
            folderData.ExtLoaded = true;
        }

        /// <summary>
        /// 管理者 - Projectのフォルダ一覧を取得する
        /// </summary>
        /// <param name="prjData">取得したフォルダを格納する</param>
        /// <returns>true:正常に取得できた</returns>
        private bool ReadProjectFolder(TreePrjData prjData)
        {
            // The wait cursor is restored in the finally block on every return path, including the
            // two error returns and any exception.
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            // Holds the result of whichever API call ran last. The final return reads it after
            // both calls have succeeded.
            WebApiRetern webRet = null;

            try
            {
                // The admin folder query fills prjData.FolderList directly. This method does not
                // clear the list first.
                webRet = _webApi.GetAdminFolder(prjData.Project.Id, prjData.FolderList);

                // On failure the message shows the error text with the return code in parentheses,
                // for example code 5 gives "...(5)". The method then reports false without running
                // the second query.
                if (!webRet.NoError())
                {
                    MessageBox.Show(this, 
                                         Resources.err_GetProjectInfo + "(" + webRet.RetCode + ")",
                                         Resources.ApplicationTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                    // Returning from inside try still runs the finally block, which resets the
                    // cursor.
                    return false;
                }

                // プロジェクトに所属するフォルダかをチェック
                foreach (TerioFolder folder in prjData.FolderList)
                {
                    // A folder is treated as a user's personal folder when its Name equals the Id
                    // of a project user. For example, a folder named "abc" in a project whose user
                    // list has a user with Id "abc" gets IsPrivate = true.
                    TerioUser user = prjData.UserList.Find(delegate(TerioUser y)
                    {
                        return y.Id == folder.Name;
                    });
                    if (user != null)
                    {
                        // ユーザのマイフォルダだった
                        folder.IsPrivate = true;
                    }
                }

                // The root folders are collected into a separate list and merged into
                // prjData.FolderList afterwards, so existing entries are not duplicated.
                List<TerioFolder> folderList = new List<TerioFolder>();
                // Raw data is requested by default and switched off only when
                // Class_fuc._Auth_flg.IsTS6Only is set.
                TerioFolder.WithRawData withRawData = TerioFolder.WithRawData.ON;
                if (Class_fuc._Auth_flg.IsTS6Only)
                {
                    withRawData = TerioFolder.WithRawData.OFF;
                }
                webRet = _webApi.SearchFolderRoot(prjData.Project.Id, withRawData, folderList);
                // Same error handling as the first query. Any folders already loaded into
                // prjData.FolderList by the first call stay in the list when this returns false.
                if (!webRet.NoError())
                {
                    MessageBox.Show(this,
                                         Resources.err_GetProjectInfo + "(" + webRet.RetCode + ")",
                                         Resources.ApplicationTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                    return false;
                }

                // Merges by folder Id. Unknown folders are appended. Known ones have only Type and
                // GroupId overwritten, and keep every other field, including the IsPrivate flag
                // set above.
                foreach (TerioFolder folder in folderList)
                {
                    TerioFolder findFolder = prjData.FolderList.Find(delegate(TerioFolder x)
                    {
                        return x.Id == folder.Id;
                    });
                    if (findFolder == null)
                    {
                        // Folders appended here were not part of the IsPrivate check above, so
                        // they keep the IsPrivate value the search returned.
                        prjData.FolderList.Add(folder);
                    }
                    else
                    {
                        findFolder.Type = folder.Type;
                        findFolder.GroupId = folder.GroupId;
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Reaching this line means both calls passed NoError, so webRet is the second call's
            // result and this returns true.
            return webRet.NoError();
        }

        /// <summary>
        /// Expanding a project node runs SetProjectEnv for it every time, not only on the first
        /// expansion. A non-null tag that is not a TreeBaseData makes the cast return null and the
        /// NodeType access throw.
        /// </summary>
        private void treeViewProject_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Tag != null && (e.Node.Tag as TreeBaseData).NodeType == TreePrjNodeType.Project)
            {
                SetProjectEnv(e.Node);
            }
        }



        /// <summary>
        /// Reconfigures the whole right-hand side for the selected node. Every case sets its own
        /// toolbar, menu and panel visibility, so a control a case does not touch keeps the state
        /// left by the previous selection.
        /// </summary>
        private void treeViewFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes without a tag are ignored entirely. In that case currentNode and LabelEdit
            // stay as they were.
            if (e.Node.Tag == null)
            {
                return;
            }
            // Both warning labels are hidden on every selection, whatever the node type.
            newProject.labelWarning.Visible = false;
            editProject.labelWarning.Visible = false;
            TreeNode node = e.Node;

            // The separator starts hidden and is shown again only in the Cloud and Project cases.
            toolStripSeparator1.Visible = false;

            switch ((node.Tag as TreeBaseData).NodeType)
            {
                case TreePrjNodeType.Cloud:
                    // When either the TS0P or the TS6 flag is set, the project add and delete
                    // buttons are hidden. Otherwise they are shown and enabled.
                    if (Class_fuc._Auth_flg.TS0P || Class_fuc._Auth_flg.TS6)
                    {
                        // TS0Pではプロジェクトの作成はできない
                        toolStripButtonAddProject.Visible = false;
                        toolStripButtonDeleteProject.Visible = false;
                    }
                    else
                    {
                        toolStripButtonAddProject.Visible = true;
                        toolStripButtonAddProject.Enabled = true;
                        toolStripButtonDeleteProject.Visible = true;
                        toolStripButtonDeleteProject.Enabled = true;
                    }
                    toolStripButtonAddAnyFolder.Visible = false;
                    toolStripButtonAddDeliveryFolder.Visible = false;
                    toolStripButtonDeleteProject.Visible = false;
                    toolStripButtonDeleteAnyFolder.Visible = false;
                    toolStripButtonDelteDeliveryFolder.Visible = false;

                    // The corporation name is inserted into the ManageProject format string.
                    this.labelProjectName.Text = String.Format(Resources.ManageProject, domain.CorporationName);
                    // The new-project panel is reparented into Panel2 and placed exactly over
                    // splitContainerClient, then brought to front so it covers the client area.
                    // The edit panel and panelCovor use the same pattern in other cases.
                    newProject.Parent = splitContainerBase.Panel2;
                    newProject.Location = splitContainerClient.Location;
                    newProject.Size = splitContainerClient.Size;
                    newProject.BringToFront();
                    newProject.Visible = true;
                    // InitControl runs after the panel has been placed and made visible.
                    newProject.InitControl();
                    editProject.Visible = false;
                    panelCovor.Visible = false;
                    newProject.gropuNewPrj.Visible = false;

                    MenuAddFolder.Visible = false;
                    MenuDeleteFolder.Visible = false;
                    MenuEditFolder.Visible = false;
                    toolStripMenuItem_AddDeliveryFolder.Visible = false;
                    toolStripMenuItem_EditDeliveryFolder.Visible = false;
                    toolStripMenuItem_DeleteDeliveryFolder.Visible = false;
                    // The context menu follows the same flag rule as the toolbar button above.
                    if (Class_fuc._Auth_flg.TS0P || Class_fuc._Auth_flg.TS6)
                    {
                        MenuAddProject.Visible = false;
                    }
                    else
                    {
                        MenuAddProject.Visible = true;
                    }
                    MenuDeleteProject.Visible = false;
                    MenuEditProject.Visible = false;
                    toolStripSeparator1.Visible = true;

                    buttonTs0pUser.Visible = false;
                    buttonSendMail.Visible = false;

                    break;
                case TreePrjNodeType.Project:
                    // SetProjectEnv runs first, and everything after it, including
                    // ShowProjectLabel, reads _currentProject as it stands after that call.
                    SetProjectEnv(node);
                    ShowProjectLabel();

                    toolStripButtonAddProject.Visible = false;
                    toolStripButtonAddAnyFolder.Visible = true;
                    toolStripButtonAddAnyFolder.Enabled = true;
                    // The delivery folder add button is shown and enabled only when the current
                    // project uses delivery folders.
                    toolStripButtonAddDeliveryFolder.Visible = _currentProject.IsDeliveryFolderUse();
                    toolStripButtonAddDeliveryFolder.Enabled = _currentProject.IsDeliveryFolderUse();
                    if (Class_fuc._Auth_flg.TS0P || Class_fuc._Auth_flg.TS6)
                    {
                        // TS0Pではプロジェクトの削除はできない
                        toolStripButtonDeleteProject.Visible = false;
                    }
                    else
                    {
                        toolStripButtonDeleteProject.Visible = true;
                        toolStripButtonDeleteProject.Enabled = true;
                    }
                    toolStripButtonDeleteAnyFolder.Visible = false;
                    toolStripButtonDelteDeliveryFolder.Visible = false;

                    listViewFolderUser.CheckBoxes = false;
                    
                    editProject.Parent = splitContainerBase.Panel2;
                    editProject.Size = splitContainerClient.Size;
                    editProject.Location = splitContainerClient.Location;
                    editProject.BringToFront();
                    editProject.Visible = true;
                    // Both the domain-level and the project-level delivery folder settings are
                    // assigned before InitControl is called.
                    editProject.IsDeliveryFolderUseDomain = Class_fuc._WebApi.Domain.IsDeliveryFolderUse();
                    editProject.IsDeliveryFolderUseProject = _currentProject.IsDeliveryFolderUse();
                    editProject.InitControl();
                    editProject.groupBoxProject.Visible = true;
                    editProject.groupBoxAddFolder.Visible = false;
                    editProject.groupBoxAddDeliveryFolder.Visible = false;

                    // With Anchor None, the panel keeps its position relative to its parent's
                    // centre instead of stretching when the parent resizes.
                    editProject.Anchor = AnchorStyles.None;
                    newProject.Visible = false;

                    MenuAddFolder.Visible = true;
                    MenuDeleteFolder.Visible = false;
                    MenuEditFolder.Visible = false;
                    MenuAddProject.Visible = false;
                    toolStripMenuItem_AddDeliveryFolder.Visible = _currentProject.IsDeliveryFolderUse();
                    toolStripMenuItem_EditDeliveryFolder.Visible = false;
                    toolStripMenuItem_DeleteDeliveryFolder.Visible = false;
                    // MenuDeleteProject is set here only when the TS0 flag is on. Otherwise it
                    // keeps the value from the previous selection; the other cases set it false.
                    if (Class_fuc._Auth_flg.TS0)
                    {
                        //◆プロジェクトの削除メニューの表示/非表示設定
                        MenuDeleteProject.Visible = true;
                    }
                    toolStripSeparator1.Visible = true;

                    // The project rename inputs are hidden, and the folder input fields are
                    // emptied so text typed for an earlier project does not carry over.
                    editProject.textBoxPrjNameEdit.Visible = false;
                    editProject.textBoxPrjKanaEdit.Visible = false;
                    editProject.buttonPrjEdit.Visible = false;
                    editProject.textBoxFolderName.Text = "";
                    editProject.textBoxFolderKana.Text = "";
                    editProject.textBoxFolderDesc.Text = "";
                    editProject.textBoxDeliveryFolderName.Text = "";

                    buttonTs0pUser.Visible = false;
                    buttonSendMail.Visible = false;

                    // The takeout and unlock links are set up only when the application-wide
                    // IsLockGroup flag is true.
                    if (ApplicationData.Instance.IsLockGroup == true)
                    {
                        editProject.linkLabelTakeout.Visible = true;
                        TakeoutContinueVisible();
                        UnLockingVisible();
                    }
                    editProject.linkLabelDeliveryFolder.Visible = _currentProject.IsDeliveryFolderUse();
                    // The text comes from UseDeliveryFolderStr and shows the project's delivery
                    // folder setting.
                    editProject.labelDeliveryFolderUseValue.Text = UseDeliveryFolderStr();

                    // This branch runs after the general setup and overrides it. It hides every
                    // add-folder entry point, the project links and the project group box, leaving
                    // only the takeout and unlock area.
                    if (Class_fuc._Auth_flg.IsTS6Only)
                    {
                        // TS6は配送フォルダ、フォルダの登録不可です
                        this.toolStripMenuItem_AddDeliveryFolder.Visible = false;
                        this.MenuAddFolder.Visible = false;
                        this.toolStripButtonAddAnyFolder.Visible = false;
                        this.toolStripButtonAddDeliveryFolder.Visible = false;

                        editProject.label2.Visible = false;
                        editProject.label6.Visible = false;
                        editProject.linkLabelDeliveryFolder.Visible = false;
                        editProject.linkLabelEditProject.Visible = false;
                        editProject.linkLabelFolder.Visible = false;
                        editProject.linkLabelProject1.Visible = false;
                        editProject.groupBoxProject.Visible = false;

                        // Y位置を矯正する
                        if (100 < editProject.labelTakeOutTitle.Location.Y)
                        {                            
                            // The offset moves the takeout title to Y = 20. For example, a title
                            // at Y = 140 gives offset = -(140 - 20) = -120. The four controls
                            // below are shifted by the same amount, so their spacing is preserved.
                            // After one shift the title sits at 20, so the guard above (Y > 100)
                            // stops it from shifting again on later selections.
                            int offset = (-1) * (editProject.labelTakeOutTitle.Location.Y - 20);  // 20 pixel -> 0'
                            // Location returns a Point struct, which is a copy. It has to be
                            // offset and assigned back for the control to move.
                            Point pt = editProject.labelTakeOutTitle.Location;
                            pt.Offset(0, offset);
                            editProject.labelTakeOutTitle.Location = pt;
                            
                            pt = editProject.linkLabelTakeout.Location;
                            pt.Offset(0, offset);
                            editProject.linkLabelTakeout.Location = pt;

                            pt = editProject.linkLabelTakeoutContinue.Location;
                            pt.Offset(0, offset);
                            editProject.linkLabelTakeoutContinue.Location = pt;

                            pt = editProject.labelUnLockingTitle.Location;
                            pt.Offset(0, offset);
                            editProject.labelUnLockingTitle.Location = pt;

                            pt = editProject.linkLabelTakingRelease.Location;
                            pt.Offset(0, offset);
                            editProject.linkLabelTakingRelease.Location = pt;
                        }
                    }
                    break;
                case TreePrjNodeType.ProjectUser:
                    // addUserList is cleared each time the project-user node is selected.
                    addUserList.Clear();
                    toolStripButtonAddProject.Visible = false;
                    toolStripButtonAddAnyFolder.Visible = false;
                    toolStripButtonAddDeliveryFolder.Visible = false;
                    toolStripButtonDeleteProject.Visible = false;
                    toolStripButtonDeleteAnyFolder.Visible = false;
                    toolStripButtonDelteDeliveryFolder.Visible = false;

                    labelUserListTitle.Text = Resources.ThisProjectMember;

                    // The project-user node sits under its project node, so the parent is passed
                    // to SetProjectEnv before _currentProject is read below.
                    SetProjectEnv(node.Parent);
                    ShowProjectUser(true, -1);
                    // Runs ShowList only when the selected section node is flagged as a Ts0p
                    // section. The unconditional ShowList call at the end of this case runs as
                    // well.
                    ShowPartnerUser();
                    labelProjectName.Text = "[" + _currentProject.Name + "] " + Resources.AddToUser;

                    listViewFolderUser.CheckBoxes = false;
                    newProject.Visible = false;
                    editProject.Visible = false;
                    panelCovor.Visible = false;

                    MenuAddFolder.Visible = false;
                    MenuDeleteFolder.Visible = false;
                    MenuEditFolder.Visible = false;
                    toolStripMenuItem_AddDeliveryFolder.Visible = false;
                    toolStripMenuItem_EditDeliveryFolder.Visible = false;
                    toolStripMenuItem_DeleteDeliveryFolder.Visible = false;
                    MenuAddProject.Visible = false;
                    MenuDeleteProject.Visible = false;
                    MenuEditProject.Visible = false;

                    splitContainer1.Visible = true;
                    // The project user list is moved into Panel1 and placed where the folder user
                    // list was. It fills the panel's width and the height left below its top, for
                    // example 400 - 30 = 370 for a 400-pixel panel and a top of 30.
                    listViewPrjUser.Parent = splitContainerClient.Panel1;
                    listViewPrjUser.Left = listViewFolderUser.Left;
                    listViewPrjUser.Top = listViewFolderUser.Top;
                    listViewPrjUser.Width = splitContainerClient.Panel1.Width;
                    listViewPrjUser.Height = splitContainerClient.Panel1.Height - listViewPrjUser.Top;
                    listViewPrjUser.Visible = true;
                    listViewFolderUser.Visible = false;
                    panelAddFolderUser.Visible = false;

                    labelSectionUserTitle.Text = domain.CorporationName + Resources.AllSectionMember;
                    // Here the project user list is the drop target. In the folder cases drop is
                    // turned off on it and turned on for the folder user list instead.
                    listViewPrjUser.AllowDrop = true;

                    buttonTs0pUser.Visible = true;
                    buttonSendMail.Visible = true;

                    // Panel Widthを初期化する
                    panelSectionUserTitle.Width = splitContainerClient.Panel2.Width;
                    splitContainer1.Width = splitContainerClient.Panel2.Width;
                    splitContainer1.Height = splitContainerClient.Panel2.Height - panelSectionUserTitle.Height;
                    treeViewSection.Width = splitContainer1.Panel1.Width;
                    treeViewSection.Height = splitContainer1.Panel1.Height;
                    listViewSectionUser.Width = splitContainer1.Panel2.Width - listViewSectionUser.Left;
                    listViewSectionUser.Height = splitContainer1.Panel2.Height;

                    // The section list is refreshed for the currently selected section node, using
                    // the stored sort order and sort column.
                    ShowList(treeViewSection.SelectedNode, _listViewOrder, _listViewSortCol);

                    break;
                case TreePrjNodeType.PrivateFolder:
                    toolStripButtonAddProject.Visible = false;
                    toolStripButtonAddAnyFolder.Visible = false;
                    toolStripButtonAddDeliveryFolder.Visible = false;
                    toolStripButtonDeleteProject.Visible = false;
                    toolStripButtonDeleteAnyFolder.Visible = false;
                    toolStripButtonDelteDeliveryFolder.Visible = false;

                    SetProjectEnv(node.Parent);
                    // Private folders have no editable settings. Only a cover panel with an
                    // explanatory text is shown over the client area.
                    labelProjectName.Text = "[" + _currentProject.Name + "] " + Resources.HasPrivateFolder;
                    labelCover.Text = Resources.PrivateFolderIsAutoGenerate;
                    panelCovor.Parent = splitContainerBase.Panel2;
                    panelCovor.Location = splitContainerClient.Location;
                    panelCovor.Size = splitContainerClient.Size;
                    panelCovor.BringToFront();
                    panelCovor.Visible = true;

                    newProject.Visible = false;
                    editProject.Visible = false;

                    MenuAddFolder.Visible = false;
                    MenuDeleteFolder.Visible = false;
                    MenuEditFolder.Visible = false;
                    toolStripMenuItem_AddDeliveryFolder.Visible = false;
                    toolStripMenuItem_EditDeliveryFolder.Visible = false;
                    toolStripMenuItem_DeleteDeliveryFolder.Visible = false;
                    MenuAddProject.Visible = false;
                    MenuDeleteProject.Visible = false;
                    MenuEditProject.Visible = false;

                    buttonTs0pUser.Visible = false;
                    buttonSendMail.Visible = false;

                    break;
                case TreePrjNodeType.CommonFolder:
                    // When IsTS6Only is set, the new-project panel is shown in place of the
                    // common-folder cover. Toolbar and menu items are not changed on this path and
                    // keep their previous states.
                    if (Class_fuc._Auth_flg.IsTS6Only)
                    {
                        this.labelProjectName.Text = String.Format(Resources.ManageProject, domain.CorporationName);
                        newProject.Parent = splitContainerBase.Panel2;
                        newProject.Location = splitContainerClient.Location;
                        newProject.Size = splitContainerClient.Size;
                        newProject.BringToFront();
                        newProject.Visible = true;
                        newProject.InitControl();
                    }
                    else
                    {
                        toolStripButtonAddProject.Visible = false;
                        toolStripButtonAddAnyFolder.Visible = false;
                        toolStripButtonAddDeliveryFolder.Visible = false;
                        toolStripButtonDeleteProject.Visible = false;
                        toolStripButtonDeleteAnyFolder.Visible = false;
                        toolStripButtonDelteDeliveryFolder.Visible = false;

                        SetProjectEnv(node.Parent);
                        labelProjectName.Text = "[" + _currentProject.Name + "] " + Resources.HasCommonFolder;
                        labelCover.Text = Resources.AllProjectMemberCanUse;
                        panelCovor.Parent = splitContainerBase.Panel2;
                        panelCovor.Location = splitContainerClient.Location;
                        panelCovor.Size = splitContainerClient.Size;
                        panelCovor.BringToFront();
                        panelCovor.Visible = true;

                        newProject.Visible = false;
                        editProject.Visible = false;

                        MenuAddFolder.Visible = false;
                        MenuDeleteFolder.Visible = false;
                        MenuEditFolder.Visible = false;
                        toolStripMenuItem_AddDeliveryFolder.Visible = false;
                        toolStripMenuItem_EditDeliveryFolder.Visible = false;
                        toolStripMenuItem_DeleteDeliveryFolder.Visible = false;
                        MenuAddProject.Visible = false;
                        MenuDeleteProject.Visible = false;
                        MenuEditProject.Visible = false;

                        buttonTs0pUser.Visible = false;
                        buttonSendMail.Visible = false;
                    }
                    break;
                case TreePrjNodeType.UserFolder:
                    // Same IsTS6Only handling as the common folder case above.
                    if (Class_fuc._Auth_flg.IsTS6Only)
                    {
                        this.labelProjectName.Text = String.Format(Resources.ManageProject, domain.CorporationName);
                        newProject.Parent = splitContainerBase.Panel2;
                        newProject.Location = splitContainerClient.Location;
                        newProject.Size = splitContainerClient.Size;
                        newProject.BringToFront();
                        newProject.Visible = true;
                        newProject.InitControl();
                    }
                    else
                    {
                        toolStripButtonAddProject.Visible = false;
                        toolStripButtonAddAnyFolder.Visible = false;
                        toolStripButtonAddDeliveryFolder.Visible = false;
                        toolStripButtonDeleteProject.Visible = false;
                        toolStripButtonDeleteAnyFolder.Visible = true;
                        toolStripButtonDeleteAnyFolder.Enabled = true;
                        toolStripButtonDelteDeliveryFolder.Visible = false;

                        // The order matters here. The project environment is set from the parent
                        // project node first, then project users are shown, then GetFolderUser
                        // rebuilds the selected folder's members and read-only flags, and only
                        // after that are the folder users displayed.
                        SetProjectEnv(node.Parent);
                        ShowProjectUser(true, -1);
                        GetFolderUser();
                        ShowFolderUser(true, -1);
                        ShowGroupLabel();
                        labelUserListTitle.Text = Resources.FolderMember;
                        // inUserFolderSetting is true only while the layout changes below run, and
                        // is set back to false before this case ends.
                        inUserFolderSetting = true;

                        // Check boxes are turned on only for user folders. The delivery folder
                        // case turns them off.
                        listViewFolderUser.CheckBoxes = true;

                        panelCovor.Visible = false;
                        newProject.Visible = false;
                        editProject.Visible = false;
                        splitContainer1.Visible = false;
                        // The panel holding the project user list is placed in Panel2 under the
                        // section title. The list fills it, starting at the same left margin as
                        // the section user list.
                        panelAddFolderUser.Parent = splitContainerClient.Panel2;
                        panelAddFolderUser.Top = listViewFolderUser.Top;
                        panelAddFolderUser.Left = 0;
                        panelAddFolderUser.Height = splitContainerClient.Panel2.Height - panelSectionUserTitle.Height;
                        panelAddFolderUser.Width = splitContainerClient.Panel2.Width;
                        listViewPrjUser.Parent = panelAddFolderUser;
                        listViewPrjUser.Top = 0;
                        listViewPrjUser.Left = listViewSectionUser.Left;
                        listViewPrjUser.Height = panelAddFolderUser.Height;
                        listViewPrjUser.Width = panelAddFolderUser.Width - listViewSectionUser.Left;
                        panelSectionUserTitle.Width = panelAddFolderUser.Width;
                        listViewFolderUser.Parent = splitContainerClient.Panel1;
                        listViewFolderUser.Width = splitContainerClient.Panel1.Width;
                        listViewFolderUser.Height = splitContainerClient.Panel1.Height - panelUserListTitle.Height;
                        listViewPrjUser.Visible = true;
                        listViewFolderUser.Visible = true;

                        // The read-only column width is taken from the saved setting. A value of 0
                        // or less, for example 0, resets both the model and the saved setting to
                        // 60 through the chained assignment.
                        ProjectUserModel.Instance.ColumnReadOnlyWidth = Settings.Default.PrjUserCol1Width;
                        if (ProjectUserModel.Instance.ColumnReadOnlyWidth <= 0)
                        {
                            ProjectUserModel.Instance.ColumnReadOnlyWidth =
                                Settings.Default.PrjUserCol1Width = 60;
                        }
                        columnReadOnly.Width = ProjectUserModel.Instance.ColumnReadOnlyWidth;
                        columnReadOnly.Text = Resources.ReadOnly;

                        MenuAddFolder.Visible = false;
                        MenuDeleteFolder.Visible = true;
                        MenuEditFolder.Visible = true;
                        toolStripMenuItem_AddDeliveryFolder.Visible = false;
                        toolStripMenuItem_EditDeliveryFolder.Visible = false;
                        toolStripMenuItem_DeleteDeliveryFolder.Visible = false;
                        MenuAddProject.Visible = false;
                        MenuDeleteProject.Visible = false;
                        MenuEditProject.Visible = false;

                        //◇プロジェクトメンバーを表示する
                        panelAddFolderUser.Visible = true;
                        labelSectionUserTitle.Text = Resources.ProjectMember;
                        inUserFolderSetting = false;

                        // In folder views, users are dropped onto the folder member list, not onto
                        // the project list.
                        listViewPrjUser.AllowDrop = false;
                        listViewFolderUser.AllowDrop = true;

                        buttonTs0pUser.Visible = false;
                        buttonSendMail.Visible = false;
                    }
                    break;
                case TreePrjNodeType.DeliveryFolder:
                    if (Class_fuc._Auth_flg.IsTS6Only)
                    {
                        this.labelProjectName.Text = String.Format(Resources.ManageProject, domain.CorporationName);
                        newProject.Parent = splitContainerBase.Panel2;
                        newProject.Location = splitContainerClient.Location;
                        newProject.Size = splitContainerClient.Size;
                        newProject.BringToFront();
                        newProject.Visible = true;
                        newProject.InitControl();
                    }
                    else
                    {
                        toolStripButtonAddProject.Visible = false;
                        toolStripButtonAddAnyFolder.Visible = false;
                        toolStripButtonAddDeliveryFolder.Visible = false;
                        toolStripButtonDeleteProject.Visible = false;
                        toolStripButtonDeleteAnyFolder.Visible = false;
                        // The delivery folder delete button is shown and enabled according to
                        // whether _currentProject uses delivery folders.
                        toolStripButtonDelteDeliveryFolder.Visible = _currentProject.IsDeliveryFolderUse();
                        toolStripButtonDelteDeliveryFolder.Enabled = _currentProject.IsDeliveryFolderUse();

                        SetProjectEnv(node.Parent);
                        ShowProjectUser(true, -1);
                        GetFolderUser();
                        ShowFolderUser(true, -1);
                        ShowGroupLabel();
                        labelUserListTitle.Text = Resources.FolderMember;
                        inUserFolderSetting = true;

                        // Delivery folders show members without check boxes.
                        listViewFolderUser.CheckBoxes = false;

                        panelCovor.Visible = false;
                        newProject.Visible = false;
                        editProject.Visible = false;
                        splitContainer1.Visible = false;
                        panelAddFolderUser.Parent = splitContainerClient.Panel2;
                        panelAddFolderUser.Top = listViewFolderUser.Top;
                        panelAddFolderUser.Left = 0;
                        panelAddFolderUser.Height = splitContainerClient.Panel2.Height - panelSectionUserTitle.Height;
                        panelAddFolderUser.Width = splitContainerClient.Panel2.Width;
                        listViewPrjUser.Parent = panelAddFolderUser;
                        listViewPrjUser.Top = 0;
                        listViewPrjUser.Left = listViewSectionUser.Left;
                        listViewPrjUser.Height = panelAddFolderUser.Height;
                        listViewPrjUser.Width = panelAddFolderUser.Width - listViewSectionUser.Left;
                        panelSectionUserTitle.Width = panelAddFolderUser.Width;
                        listViewFolderUser.Parent = splitContainerClient.Panel1;
                        listViewFolderUser.Width = splitContainerClient.Panel1.Width;
                        listViewFolderUser.Height = splitContainerClient.Panel1.Height - panelUserListTitle.Height;
                        listViewPrjUser.Visible = true;
                        listViewFolderUser.Visible = true;

                        ProjectUserModel.Instance.ColumnReadOnlyWidth = Settings.Default.PrjUserCol1Width;
                        // A width of 0 and empty text hide the read-only column for delivery
                        // folders. The model still receives the saved width from the line above.
                        columnReadOnly.Width = 0;
                        columnReadOnly.Text = "";

                        MenuAddFolder.Visible = false;
                        MenuDeleteFolder.Visible = false;
                        MenuEditFolder.Visible = false;
                        toolStripMenuItem_AddDeliveryFolder.Visible = false;
                        // Only the edit and delete delivery folder menu items are visible for this
                        // node type.
                        toolStripMenuItem_EditDeliveryFolder.Visible = true;
                        toolStripMenuItem_DeleteDeliveryFolder.Visible = true;
                        MenuAddProject.Visible = false;
                        MenuDeleteProject.Visible = false;
                        MenuEditProject.Visible = false;

                        //◇プロジェクトメンバーを表示する
                        panelAddFolderUser.Visible = true;
                        labelSectionUserTitle.Text = Resources.ProjectMember;
                        inUserFolderSetting = false;

                        listViewPrjUser.AllowDrop = false;
                        listViewFolderUser.AllowDrop = true;

                        buttonTs0pUser.Visible = false;
                        buttonSendMail.Visible = false;
                    }
                    break;
            }
            // In-place label editing on the tree is turned on only for user folders and delivery
            // folders, so only those nodes can be renamed by editing their text.
            if ((node.Tag as TreeBaseData).NodeType == TreePrjNodeType.UserFolder ||
                (node.Tag as TreeBaseData).NodeType == TreePrjNodeType.DeliveryFolder)
            {
                treeViewProject.LabelEdit = true;
            }
            else
            {
                treeViewProject.LabelEdit = false;
            }

            // Records the node this handler last configured the view for. Untagged nodes are never
            // recorded because of the early return.
            currentNode = node;
        }

        private void ShowGroupLabel()
        {
            // Uses the selected tree node's text, which is the folder name, rather than the
            // project name.
            labelProjectName.Text = "[" + treeViewProject.SelectedNode.Text + "] " + Resources.UserSetting;
        }

        private void ShowProjectLabel()
        {
            // When IsTS6Only is set, the label is rebuilt without the setting suffix.
            labelProjectName.Text = Resources.Project + Resources.Colon + "[" + _currentProject.Name + "] " + Resources.UserAndFolderSetting;
            if (Class_fuc._Auth_flg.IsTS6Only)
            {
                labelProjectName.Text = Resources.Project + Resources.Colon + "[" + _currentProject.Name + "] ";
            }
        }


        private void buttonCancel_Click_1(object sender, EventArgs e)
        {
            // Closes the form without any further processing.
            Close();
        }

        /// <summary>
        /// 管理者 - 存在しない項目の参照を削除する
        /// </summary>
        private bool RepareUserTable(TerioUser user_, List<TerioUser> list)
        {
            // All cleanup is done on a copy, so if the group query below fails and the method
            // returns false, neither user_ nor the list entry has changed.
            TerioUser copyUser = new TerioUser();
            user_.CopyTo(copyUser);
            // 存在しないプロジェクトへのアクセス権を削除する
            for (int i = copyUser.ProjectID.Count - 1; 0 <= i; i--)
            {
                if (_prjList.Find(delegate(TerioProject y)
                                       {
                                           return y.Id == copyUser.ProjectID[i];
                                       }) == null)
                {
                    copyUser.ProjectID.Remove(copyUser.ProjectID[i]);
                }
            }
            // 存在しない管理プロジェクトへのアクセス権を削除する
            for (int i = copyUser.ManageProjectId.Count - 1; 0 <= i; i--)
            {
                // Managed project IDs are checked against _prjList the same way as the plain
                // project IDs above.
                if (_prjList.Find(delegate(TerioProject y)
                                       {
                                           return y.Id == copyUser.ManageProjectId[i];
                                       }) == null)
                {
                    copyUser.ManageProjectId.Remove(copyUser.ManageProjectId[i]);
                }
            }
            // 存在しないグループへのアクセス権を削除する
            List<TerioGroup> allGroups = new List<TerioGroup>();
            // Groups from every project in _prjList are pooled into one list, with one
            // GetGroupInProject call per project.
            foreach (TerioProject prj in _prjList)
            {
                List<TerioGroup> groupInPrj = new List<TerioGroup>();
                if (WebApi.IsApiResultError(_webApi.GetGroupInProject(prj.Id, groupInPrj)))
                {
                    // A failure for any project aborts the repair and returns false before
                    // anything is copied back.
                    return false;   // 処理中断
                }
                allGroups.AddRange(groupInPrj);
            }
            // A group ID is kept only if some project in _prjList returned a group with that Id.
            for (int i = copyUser.GroupId.Count - 1; 0 <= i; i--)
            {
                if (allGroups.Find(delegate(TerioGroup y)
                                         {
                                             return y.Id == copyUser.GroupId[i];
                                         }) == null)
                {
                    copyUser.GroupId.Remove(copyUser.GroupId[i]);
                }
            }

            // The list entry is located by user Id. If no entry has that Id, only the argument
            // user is updated.
            TerioUser user = list.Find(delegate(TerioUser x)
            {
                return x.Id == copyUser.Id;
            });
            if (user != null)
            {
                // リストにあるユーザを更新
                copyUser.CopyTo(user);
            }
            // The cleaned copy is written back into the caller's object, so the change is visible
            // through user_ as well as through the list.
            copyUser.CopyTo(user_);   // 引数ユーザを更新
            return true;
        }

        private void ShowPartnerUser()
        {
            // ShowList runs only when a section node is selected and its TreeData section has
            // Ts0pSection set. A tag that is not a TreeData makes the cast return null, and the
            // Section access then throws.
            if (treeViewSection.SelectedNode != null && (treeViewSection.SelectedNode.Tag as TreeData).Section.Ts0pSection)
            {
                // Ts0P
                ShowList(treeViewSection.SelectedNode, true, -1);
            }
        }
    }
}
