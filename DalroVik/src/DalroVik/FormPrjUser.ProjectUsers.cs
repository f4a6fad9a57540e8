/*
 * Adds users to and removes them from a project and manages the project's folder tree through the
 * web API, then mirrors each server change in the in-memory tree data, the list views and the
 * shared user list. To add users, AddProjectUser drops those already in the project and checks
 * both the workspace contract limit and the project limit. It then creates a sharing group and a
 * personal folder for every user in one batch call each, registers the members, and updates
 * _allUserList, addUserList and the project's UserCount. DeleteProjectUser undoes this for one
 * selected row at a time: it removes the member, then the personal folder, then the private group.
 * AddFolder validates a name, creates a folder and a group of that name, and tags a tree node with
 * them. Adding users, deleting users and adding folders set _usedProjectChanged when the project
 * they change matches UsedProjectId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

using System.Data.SqlClient;
using CloudClass;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Management;


using Microsoft.Win32;
using Microsoft.VisualBasic;

using WebAPI;
using TCWebAPI;
using Utility;

namespace DalroVik
{
    /// <summary>
    /// プロジェクトユーザのフォーム
    /// </summary>
    public partial class FormPrjUser : System.Windows.Forms.Form
    {
        /// <summary>
        /// ユーザ一覧にユーザーを追加
        /// </summary>
        public void AddProjectUser(List<TCWebAPI.TerioUser> selectUsers)
        {
            // Sets the wait cursor and pumps messages so it is drawn before the blocking server
            // calls; the finally block restores it on every exit path, including the early
            // returns.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // The dialog is closed in finally, so each return below closes it even when it was
            // never shown.
            Utility.ProgressDialog dlg = Utility.ProgressDialog.Instance;
            try
            {
                // Precondition: the selected node is a child of a project node whose Tag is a
                // TreePrjData; any null here throws and is reported by the catch below as a server
                // error.
                TreePrjData prjData = treeViewProject.SelectedNode.Parent.Tag as TreePrjData;
                // Walks backwards so that Remove does not shift entries not yet visited; this
                // edits the caller's list in place.
                for (int i = selectUsers.Count - 1; i >= 0; i--)
                {
                    if (selectUsers[i].IsProjectID(prjData.Project.Id))
                    {
                        selectUsers.Remove(selectUsers[i]);
                    }
                }
                // If every selected user already belongs to the project, the method returns
                // without a message.
                if (selectUsers.Count == 0)
                {
                    return;
                }

                //登録可能人数をチェックする。
                //自社が使用しているユーザ数
                int selfUsers = _allUserList.Where(x => x.AvailableProjectId.Count == 0 && x.ProjectID.Count != 0).Count();

                //パートナーが使用しているユーザ数
                int remainUsers = _allUserList.Where(x => x.AvailableProjectId.Count != 0).ToArray().Sum(x => x.ProjectID.Count);

                //追加後使用ユーザ数　=　自社が使用しているユーザ数　+　パートナーが使用しているユーザ数　+　登録を試みるユーザのうち、まだ使用されていないユーザ数
                int totalUsers = selfUsers + remainUsers + selectUsers.Count - selectUsers.Where(x => x.AvailableProjectId.Count == 0 && x.ProjectID.Count != 0).Count();

                // ワークスペース内に最大可能なユーザー数を超えた場合無視する。
                if (totalUsers > _webApi.Domain.AccountLimit)
                {
                    MessageBox.Show(this, Properties.Resources.msg_CanotCreateUserUpperLimitContract,
                        Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                //プロジェクトに登録されているユーザー数+追加予定のユーザー数が
                //最大可能なユーザー数を超えた場合無視する
                int maxUserNum = (_currentProject.MaxUserNumber >= 0 ? _currentProject.MaxUserNumber : _webApi.Domain.AccountLimit);
                if (_currentProject.UserCount + selectUsers.Count > maxUserNum)
                {
                    MessageBox.Show(this, Properties.Resources.msg_ProjectUpperLimit,
                        Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The dialog is shown only after both limit checks pass.
                dlg.Show(this);
                dlg.Title = Properties.Resources.ApplicationTitle;
                dlg.Message = Properties.Resources.DuringRegUser;
                //登録処理開始･･･

                //DBへ登録するユーザー情報のコピー
                List<TCWebAPI.TerioUser> dbUserList = new List<TCWebAPI.TerioUser>();
                foreach (TCWebAPI.TerioUser user in selectUsers)
                {
                    dbUserList.Add(user.Clone());
                }

                //選択状態を解除しながら、TERIOに登録
                foreach (ListViewItem item in listViewPrjUser.Items)
                {
                    item.Selected = false;
                }

                // The results of the server calls below are tested with IsApiResultError.
                _webApi.UseException = false;

                //複数一括処理用の変数
                List<String> GIDs = new List<string>();
                List<String> SDescs = new List<string>();
                List<String> GNames = new List<string>();
                List<String> FCodes = new List<string>();
                List<String> FDescs = new List<string>();
                List<String> FNames = new List<string>();
                List<int> color = new List<int>();
                List<String> conIDs = new List<string>();
                List<String> cIDs = new List<string>();

                //出力用グループ変数
                List<WebAPI.TerioGroup> outputGroup = new List<TerioGroup>();
                List<WebAPI.TerioFolder> outputFolder = new List<TerioFolder>();

                // For each user, the group code and folder code are the user Id and the names come
                // from the resource formats with the user's name; descriptions are empty and the
                // color is fixed at 1.
                foreach (TCWebAPI.TerioUser user in dbUserList)
                {
                    GIDs.Add(user.Id);
                    SDescs.Add("");
                    GNames.Add(string.Format(Properties.Resources.kobetuGroup, user.Name));
                    FCodes.Add(user.Id);
                    FDescs.Add("");
                    FNames.Add(string.Format(Properties.Resources.kobetuFolder, user.Name));
                    color.Add(1);
                    conIDs.Add(user.Id);
                    cIDs.Add(user.ContractorId);
                }

                //sharingグループ作成
                if (WebApi.IsApiResultError(_webApi.CreateGroup(prjData.Project.Id, GIDs, SDescs, GNames, outputGroup)) || outputGroup.Count() == 0)
                {
                    dlg.Close();
                    MessageBox.Show(this, Properties.Resources.createSharingGroupFailed, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //個人フォルダー作成
                if (WebApi.IsApiResultError(_webApi.CreateFolder(prjData.Project.Id, FCodes, FDescs, FNames, color, conIDs, outputFolder)) || outputFolder.Count() == 0)
                {
                    dlg.Close();
                    MessageBox.Show(this, Properties.Resources.msg_createParsonalFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //ユーザー追加処理
                if (WebApi.IsApiResultError(_webApi.AddProjectMemberWithFolder(prjData.Project.Id, cIDs)))
                {
                    dlg.Close();
                    MessageBox.Show(this, Properties.Resources.msg_ProjectAddFailed, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //返却値を詰める
                foreach (TCWebAPI.TerioUser user in dbUserList)
                {
                    // A returned group is matched to its user when its Name equals the user Id; an
                    // unmatched user gets no GroupId entry but is still added.
                    TerioGroup hoge = outputGroup.Find(x => x.Name == user.Id);
                    if (hoge != null)
                    {
                        user.GroupId.Add(hoge.Id);
                        prjData.GroupList.Add(hoge);
                    }

                    // The folder is matched by UserID and marked IsPrivate after it is added to
                    // FolderList; the list holds the same object, so it sees the flag.
                    TerioFolder fuga = outputFolder.Find(x => x.UserID == user.Id);
                    if (fuga != null)
                    {
                        prjData.FolderList.Add(fuga);
                        fuga.IsPrivate = true;
                    }


                    // ProjectID gains this project before the row is shown; it is then sorted and
                    // turned into the display text.
                    user.ProjectID.Add(prjData.Project.Id);
                    // The section name is stored in dummy, which ShowFolderUser shows for users
                    // who are not partners.
                    TCWebAPI.TerioSection section = _sectionList.Find(y => y.Id == user.SectionID);
                    if (section != null)
                    {
                        user.dummy = section.Name;
                    }
                    addUserList.Add(user);
                    ShowProjectUserItem(user);

                    user.ProjectID.Sort();
                    user.ProjectName = ProjectIdList2ProjectIdText(user.ProjectID);


                    // ユーザーリストのデータ更新
                    TCWebAPI.TerioUser us = _allUserList.Find(y => y.Id == user.Id);
                    if (us == null)
                    {
                        _allUserList.Add(user);
                    }
                    else
                    {
                        user.CopyTo(us);
                    }

                    prjData.UserList.Add(user);
                    // UserCount grows by one per added user, so the next call's project limit
                    // check includes them.
                    _currentProject.UserCount++;
                }
                if (this.UsedProjectId == prjData.Project.Id)
                {
                    _usedProjectChanged = true;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including one from the tree precondition above, is shown with its
                // message appended.
                MessageBox.Show(this, Properties.Resources.msg_serverErr_useradd + "(" + ex.Message + ")", Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                dlg.Close();
                this.Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Maps each project Id to its name through _prjList, skipping Ids it cannot find, and
        /// joins the names with ", "; for example ["p2","p9"] with only p2 known gives "Name2", and
        /// an empty list gives an empty string.
        /// </summary>
        private String ProjectIdList2ProjectIdText(List<String> pIdList)
        {
            List<string> text = new List<string>();
            foreach (string uPId in pIdList)
            {
                TerioProject find = _prjList.Find(z => z.Id == uPId);
                if (find != null)
                {
                    text.Add(find.Name);
                }
            }
            return (string.Join(", ", text));
        }

        /// <summary>
        /// ユーザー一覧からユーザーを削除
        /// </summary>
        private void DeleteProjectUser()
        {
            // Authが最高権限（マスター）の場合は自分自身（ログイン者自身）を削除しない。
            if (Class_fuc._Auth_flg.TS0P == true)
            {
                // Scans the selection backwards; if any selected row is the logged-in user, the
                // whole deletion is aborted before anything is removed.
                for (int i = listViewPrjUser.SelectedItems.Count - 1; i >= 0; i--)
                {
                    if (((TerioUser)listViewPrjUser.SelectedItems[i].Tag).Id == Class_fuc._WebApi.LoginId)
                    {
                        MessageBox.Show(this, Properties.Resources.msg_CanotDeleteManager,
                                        Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }

            // With no selection, nothing happens and no dialog is shown.
            if (listViewPrjUser.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(this, Properties.Resources.msg_delUserfile, Properties.Resources.ApplicationTitle,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                {
                    return;
                }
                Utility.ProgressDialog dlg = Utility.ProgressDialog.Instance;
                dlg.Show(this);
                dlg.Title = Properties.Resources.ApplicationTitle;
                dlg.Message = Properties.Resources.DuringDeleteUser;
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                // The project is taken from the parent node's Tag, as in AddProjectUser.
                TreePrjData prj = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;
                try
                {
                    //ユーザの削除
                    WebApiRetern result;
                    // cnt and i drive the "n/cnt" progress text; i counts finished deletions, so
                    // the first user shows 0/cnt.
                    int cnt = listViewPrjUser.SelectedItems.Count;
                    int i = 0;
                    // Iterates backwards because removing a row from the list view also removes it
                    // from SelectedItems, and lower indices stay valid.
                    for (int k = listViewPrjUser.SelectedItems.Count - 1; k >= 0; k--)
                    {
                        dlg.Message = string.Format("{0} {1}/{2}", Properties.Resources.DuringDeleteUser, i, cnt);
                        ListViewItem item = listViewPrjUser.SelectedItems[k];
                        // The changes below are made on a clone, which is copied into the shared
                        // _allUserList entry once the server steps succeed.
                        TerioUser user = ((TerioUser)item.Tag).Clone();

                        //友達をプロジェクメンバーから削除
                        List<TerioUser> userList = new List<TerioUser>();

                        result = _webApi.DeleteProjectMemberWithFolder(prj.Project.Id, user.ContractorId, userList);

                        // A failure stops at this user: users processed earlier are already
                        // removed from the server and the list, and later ones are untouched.
                        // Because the return is inside try, the _usedProjectChanged update after
                        // finally is skipped.
                        if (!result.NoError())
                        {
                            dlg.Close();
                            MessageBox.Show(this, Properties.Resources.msg_ProjectDeleteFailed + "(" + result.RetCode.ToString() + ")", Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // 個人フォルダの削除
                        WebAPI.TerioFolder userFolder = prj.FolderList.Find(x => x.Name == user.Id);
                        if (userFolder != null)
                        {
                            result = _webApi.DeleteAdminFolderAndFile(prj.Project.Id, true, userFolder.Id);
                            if (!result.NoError())
                            {
                                dlg.Close();
                                MessageBox.Show(this, Properties.Resources.msg_serverErr_deldate, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            prj.FolderList.RemoveAll(x => x.Id == userFolder.Id);
                        }

                        //個人グループの削除
                        String privateGropuCode = "";
                        // The private group is found by the same Name == user Id rule. Every group
                        // Id of this project is then removed from the clone's GroupId, not only
                        // the private one.
                        WebAPI.TerioGroup privateGroup = prj.GroupList.Find(x => x.Name == user.Id);
                        if (privateGroup != null)
                        {
                            privateGropuCode = privateGroup.Id;
                        }
                        foreach (WebAPI.TerioGroup group in prj.GroupList)
                        {
                            user.GroupId.Remove(group.Id);
                        }
                        if (privateGropuCode != "")
                        {
                            // DeleteGroup is called only when a private group was found.
                            result = _webApi.DeleteGroup(prj.Project.Id, privateGropuCode);
                            if (WebApi.IsApiResultError(result))
                            {
                                dlg.Close();
                                MessageBox.Show(this, Properties.Resources.deleteSharingGroupFailed, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;

                            }
                        }
                        prj.GroupList.RemoveAll(x => x.Id == privateGropuCode);

                        // Keeps the count that AddProjectUser checks against the project limit in
                        // step with the rows removed.
                        _currentProject.UserCount--;

                        // Removes the project from the user's membership and from ManageProjectId,
                        // and rebuilds the display text from the remaining Ids.
                        user.ProjectID.Remove(prj.Project.Id);
                        user.ProjectName = ProjectIdList2ProjectIdText(user.ProjectID);
                        user.ManageProjectId.Remove(prj.Project.Id);

                        //サーバの情報と置き換える
                        TCWebAPI.TerioUser serverUser = _allUserList.Find(x => x.Id == (item.Tag as TCWebAPI.TerioUser).Id);
                        if (serverUser != null)
                        {
                            //サーバーのユーザ情報をプロジェクトのユーザ情報に書きかえる
                            user.CopyTo(serverUser);
                            prj.UserList.RemoveAll(x => x.Id == serverUser.Id);
                        }
                        // The row is removed only after every server step for this user has
                        // succeeded.
                        listViewPrjUser.Items.Remove(item);
                        i++;
                        addUserList.RemoveAll(y => y.Id == user.Id);
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(this, Properties.Resources.msg_ProjectDeleteFailed + "(" + ex.Message + ")", Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The progress dialog and the cursor are reset in finally. An exception is
                    // reported above and the _usedProjectChanged update below still runs.
                    dlg.Close();
                    this.Cursor = Cursors.Default;
                }
                // Reached after a full loop or after a caught exception, but not after the early
                // returns inside try.
                if (this.UsedProjectId == prj.Project.Id)
                {
                    _usedProjectChanged = true;
                }
                dlg.Close();
            }
        }
        /// <summary>
        /// プロジェクトの情報 1
        /// </summary>	
        private void linkLabelProject1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Expands the selected project node and selects its first child, so the node needs at
            // least one child; the list is then redrawn.
            if (!treeViewProject.SelectedNode.IsExpanded)
            {
                treeViewProject.SelectedNode.Expand();
            }

            treeViewProject.SelectedNode = treeViewProject.SelectedNode.Nodes[0];
            ShowList(treeViewSection.SelectedNode, _listViewOrder, _listViewSortCol);
        }

        private void ManuAddGroupUser_Click(object sender, EventArgs e)
        {
            AddProjectUserGropuAll();
        }

        /// <summary>
        /// Sets the sort column and sorts, then updates the direction flags. Clicking the same
        /// column flips its flag. Clicking a new column gives it the old column's direction and
        /// resets the old one to true: after sorting column 1 descending (false), a click on column
        /// 2 sets column 2 to false and column 1 to true.
        /// </summary>
        private void listViewUser_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            int oldCol = this.folderUserSorter.Column;
            this.folderUserSorter.Column = e.Column;
            this.listViewFolderUser.Sort();

            //並び替え
            if (oldCol == e.Column)
            {
                this._colOrderFolder[e.Column] = !this._colOrderFolder[e.Column];
            }
            else
            {
                this._colOrderFolder[e.Column] = this._colOrderFolder[oldCol];
                this._colOrderFolder[oldCol] = true;
            }
            SetFolderUserHeader(this._colOrderFolder[e.Column], e.Column);
        }

        private void MenuAddAllUser_Click(object sender, EventArgs e)
        {
            AddProjectUserDmainAll();
        }

        /// <summary>
        /// Deletes the selected users, then redraws the list; unlike the menu handler below, this
        /// does not check the node type.
        /// </summary>
        private void buttonDel_Click(object sender, EventArgs e)
        {
            DeleteProjectUser();
            ShowList(treeViewSection.SelectedNode, _listViewOrder, _listViewSortCol);
        }
        private void ユーザの削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu deletes only when the selected tree node is a ProjectUser node.
            if (((TreeBaseData)(treeViewProject.SelectedNode.Tag)).NodeType == TreePrjNodeType.ProjectUser)
            {
                DeleteProjectUser();
            }
        }

        /// <summary>
        /// Same direction logic as listViewUser_ColumnClick, applied to the project user list with
        /// _colOrderPrj and its own header method.
        /// </summary>
        private void listViewPrjUser_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            int oldCol = this.prjUserSorter.Column;
            this.prjUserSorter.Column = e.Column;
            this.listViewPrjUser.Sort();

            //並び替え
            if (oldCol == e.Column)
            {
                this._colOrderPrj[e.Column] = !this._colOrderPrj[e.Column];
            }
            else
            {
                this._colOrderPrj[e.Column] = this._colOrderPrj[oldCol];
                this._colOrderPrj[oldCol] = true;
            }
            SetProjectUserHeader(this._colOrderPrj[e.Column], e.Column);
        }

        /// <summary>
        /// Selects every row in listViewPrjUser.
        /// </summary>
        private void ユーザの追加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewPrjUser.Items)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// With col −1, the folder's saved ListOrder is used; otherwise the given order is stored
        /// back on the folder. true lists UserList front to back and false back to front.
        /// inUserFolderSetting stays true while the rows, including their Checked state, are built.
        /// </summary>
        private void ShowFolderUser(bool order, int col)
        {
            TreeFolderData folder = treeViewProject.SelectedNode.Tag as TreeFolderData;
            listViewFolderUser.Items.Clear();
            inUserFolderSetting = true;
            if (col == -1)
            {
                order = folder.ListOrder;
            }
            folder.ListOrder = order;
            if (order)
            {
                foreach (TCWebAPI.TerioUser user in folder.UserList)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = "";
                    // The check box shows ReadOnly == 1.
                    item.Checked = (user.ReadOnly == 1);
                    item.SubItems.Add(user.Name);
                    // A user with no AvailableProjectId entries gets a white row with the section
                    // name from dummy; any other user is shown as a partner on a light cyan row.
                    if (user.AvailableProjectId.Count == 0)
                    {
                        item.BackColor = Color.White;
                        item.SubItems.Add(user.dummy);
                    }
                    else
                    {
                        item.BackColor = Color.FromArgb(192, 255, 255);
                        item.SubItems.Add(Properties.Resources.partner);
                    }
                    item.SubItems.Add(user.Id);/* ユーザのログインID */
                    item.SubItems.Add(user.GetAuthorityCommaText());
                    listViewFolderUser.Items.Add(item);
                    item.Tag = user;
                }
            }
            else
            {
                // Same row building as above, in reverse index order.
                for (int i = folder.UserList.Count() - 1; i >= 0; i--)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = "";
                    item.Checked = (folder.UserList[i].ReadOnly == 1);
                    item.SubItems.Add(folder.UserList[i].Name);
                    if (folder.UserList[i].AvailableProjectId.Count == 0)
                    {
                        item.BackColor = Color.White;
                        item.SubItems.Add(folder.UserList[i].dummy);
                    }
                    else
                    {
                        item.BackColor = Color.FromArgb(192, 255, 255);
                        item.SubItems.Add(Properties.Resources.partner);
                    }
                    item.SubItems.Add(folder.UserList[i].Id);/* ユーザのログインID */
                    item.SubItems.Add(folder.UserList[i].GetAuthorityCommaText());
                    listViewFolderUser.Items.Add(item);
                    item.Tag = folder.UserList[i];
                }
            }
            // The header arrow is set for the chosen column; with col −1 no column gets an arrow.
            SetFolderUserHeader(order, col);
            inUserFolderSetting = false;
        }

        /// <summary>
        /// Appends an up triangle for ascending or a down triangle for descending to the title of
        /// column col, and restores the plain title on every other column.
        /// </summary>
        private void SetFolderUserHeader(bool order, int col)
        {
            for (int i = 0; i < listViewFolderUser.Columns.Count; i++)
            {
                if (col == i)
                {
                    if (order)
                    {
                        listViewFolderUser.Columns[i].Text = _colTitlesFolder[i] + " " + Properties.Resources.symbol_BlackTriangleUp;
                    }
                    else
                    {
                        listViewFolderUser.Columns[i].Text = _colTitlesFolder[i] + " " + Properties.Resources.symbol_BlackTriangleDown;
                    }
                }
                else
                {
                    listViewFolderUser.Columns[i].Text = _colTitlesFolder[i];
                }
            }
        }

        private void フォルダの追加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAddFolderPanel();
        }

        private void linkLabelDeliveryFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowAddDeliveryFolderPanel();
        }

        private void ShowAddDeliveryFolderPanel()
        {
            // Works as a toggle: a second click hides the delivery folder panel and shows the
            // project panel again.
            if (editProject.groupBoxAddDeliveryFolder.Visible)
            {
                editProject.groupBoxAddDeliveryFolder.Visible = false;
                editProject.groupBoxProject.Visible = true;
                return;
            }
            editProject.groupBoxProject.Visible = false;
            editProject.groupBoxAddFolder.Visible = false;
            // The delivery folder panel takes the project panel's position and replaces it on
            // screen.
            editProject.groupBoxAddDeliveryFolder.Left = editProject.groupBoxProject.Left;
            editProject.groupBoxAddDeliveryFolder.Top = editProject.groupBoxProject.Top;
            editProject.groupBoxAddDeliveryFolder.Visible = true;
            editProject.textBoxFolderName.Focus();
        }

        private void linkLabelProject2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowAddFolderPanel();
        }

        private void buttonAddFolder_Click(object sender, EventArgs e)
        {
            // The node uses image index 3. AddFolder fills in its Tag, and it is added to the tree
            // only when AddFolder succeeds.
            TreeNode node = new TreeNode(editProject.textBoxFolderName.Text, 3, 3);
            if (AddFolder(
                    _currentProject.Id,
                    editProject.textBoxFolderName.Text,
                    editProject.textBoxFolderKana.Text,
                    editProject.textBoxFolderDesc.Text,
                    treeViewProject.SelectedNode,
                    node
                    ))
            {
                treeViewProject.SelectedNode.Nodes.Add(node);
                MessageBox.Show(this, Properties.Resources.msg_makeFolder,
                    Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);

                treeViewProject.SelectedNode = node;
                // The new node is selected before and again after ProjectTreeSort.
                ProjectTreeSort();
                treeViewProject.SelectedNode = node;
            }
        }

        private bool AddFolder(String prjId, String folderName, String kana, String desc, TreeNode prjNode, TreeNode node)
        {
            //フォルダが存在しているかチェック
            //サーバに登録
            //ツリーに表示


            string message = "";

            // Validation order: required name, name rules, then reading and description, each
            // checked only when not empty; the first failure shows a message and returns false
            // before any server call.
            if (string.IsNullOrEmpty(folderName))
            {
                MessageBox.Show(this, Properties.Resources.InputFolder,
                    Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                editProject.textBoxFolderName.Focus();
                return false;
            }
            //フォルダ名チェック
            if (!StringCheck.Instance.CheckAnyFolderName(folderName, ref message))
            {
                MessageBox.Show(this, message, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                editProject.textBoxFolderName.Focus();
                return false;
            }
            if (!string.IsNullOrEmpty(kana))
            {
                //よみがなチェック
                if (!StringCheck.Instance.CheckAnyFolderKana(kana, ref message))
                {
                    MessageBox.Show(this, message, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    editProject.textBoxFolderDesc.Focus();
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(desc))
            {
                //概要チェック
                if (!StringCheck.Instance.CheckAnyFolderDesc(desc, ref message))
                {
                    MessageBox.Show(this, message, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    editProject.textBoxFolderDesc.Focus();
                    return false;
                }
            }

            // The duplicate check is case-insensitive over the selected node's folders, so "Docs"
            // is rejected when "docs" exists; the caller passes the same node as prjNode.
            TreePrjData prj = treeViewProject.SelectedNode.Tag as TreePrjData;
            if (prj.FolderList.Find(x => x.Name.ToLower() == folderName.ToLower()) != null)
            {
                MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            try
            {
                //フォルダ登録
                TreePrjData treeData = prjNode.Tag as TreePrjData;
                List<WebAPI.TerioFolder> folderResult = new List<TerioFolder>();

                // Success needs no API error, at least one result and an ErrorCode of 0 on the
                // first result; only that first result is used.
                if (WebApi.IsApiResultError(_webApi.CreateFolder(prjId,
                                             folderName, kana, desc, 0, "", folderResult)) ||
                    folderResult.Count() == 0 || folderResult[0].ErrorCode != 0)
                {
                    MessageBox.Show(this, Properties.Resources.msg_serverErr_addFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                treeData.FolderList.Add(folderResult[0]);

                List<WebAPI.TerioGroup> groupResult = new List<TerioGroup>();
                // A group with the folder's name is created after the folder, and its Id is stored
                // on the node's data.
                if (WebApi.IsApiResultError(_webApi.CreateGroup(prjId, folderName, groupResult)) ||
                    groupResult.Count() == 0 || groupResult[0].ErrorCode != 0)
                {
                    MessageBox.Show(this, Properties.Resources.msg_serverErr_addFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                treeData.GroupList.Add(groupResult[0]);

                // The node becomes a UserFolder node holding the new folder and the group Id.
                TreeFolderData folderData = new TreeFolderData(TreePrjNodeType.UserFolder);
                node.Tag = folderData;
                node.ImageIndex = 3;
                node.SelectedImageIndex = 3;
                folderData.Folder = folderResult[0];
                folderData.GroupId = groupResult[0].Id;
            }
            catch
            {
                MessageBox.Show(this, Properties.Resources.msg_serverErr_addFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            // Reached only on success, since every failure above returns false first.
            if (this.UsedProjectId == prj.Project.Id)
            {
                _usedProjectChanged = true;
            }
            return true;
        }

        private void MenuEditFolder_Click(object sender, EventArgs e)
        {
            // Label editing is turned on only for this edit; treeViewFolder_AfterLabelEdit turns
            // it off again.
            treeViewProject.LabelEdit = true;
            treeViewProject.SelectedNode.BeginEdit();
        }


        private void treeViewFolder_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null Label means the edit ended without a change, so nothing is saved. For a user
            // folder, EditUserFolder saves the new name, and if it fails the edit is cancelled and
            // the old label stays.
            if (((TreeBaseData)(treeViewProject.SelectedNode.Tag)).NodeType == TreePrjNodeType.UserFolder)
            {
                if (e.Label != null)
                {
                    if (EditUserFolder(e.Label))
                    {
                        labelUserListTitle.Text = "[" + e.Label + "] " + Properties.Resources.touroku_user;
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }
                }
            }
            // Delivery folders follow the same rule through EditDeliveryFolder.
            if (((TreeBaseData)(treeViewProject.SelectedNode.Tag)).NodeType == TreePrjNodeType.DeliveryFolder)
            {
                if (e.Label != null)
                {
                    if (EditDeliveryFolder(e.Label))
                    {
                        labelUserListTitle.Text = "[" + e.Label + "] " + Properties.Resources.touroku_user;
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }
                }
            }
            // Runs after every edit, saved or not, so the labels cannot be edited again until
            // MenuEditFolder_Click.
            treeViewProject.LabelEdit = false;
        }
    }
}
