/*
 * Manages folder membership and the section user tree on the project-user form, and saves the form
 * layout when it closes. Folder operations treat the selected project-tree node's Tag as
 * TreeFolderData and its parent's Tag as TreePrjData. They call _webApi first and change the
 * cached lists and list views only after a call succeeds; the folder and member methods then set
 * _usedProjectChanged when the parent project is the one in UsedProjectId. The section tree is
 * built from the slash-separated names in _sectionList: RefSectionList links each node and section
 * through a TreeData tag, UpdateSectionNode fills each node's users from _allUserList, and
 * ShowList draws the chosen node's users into listViewSectionUser. Closing can be cancelled by
 * CheckProjectParticipationMailNonTrans; otherwise window, splitter and column sizes go to the
 * user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalroVik
{
    public partial class FormPrjUser : Form
    {
        /// <summary>
        /// プロジェクトツリーの位置合わせ
        /// </summary>
        /// <param name="selectPath"></param>
        /// <param name="expandPath"></param>
        /// <param name="expandID"></param>
        private void ReSelect_TreeProject(string selectPath, string expandPath, string expandID)
        {
            // Every step runs inside a catch-all that only pumps messages. A failure partway keeps
            // whatever selection or expansion was already done, and the first-node fallback at the
            // end is skipped.
            try
            {
                // Clearing the selection first lets the fallback at the end tell whether
                // selectPath matched a node.
                treeViewProject.SelectedNode = null;
                List<TreeNode> allNode = Class_fuc.get_allNode(treeViewProject.Nodes);
                // TreeNode.FullPath joins node texts with the TreeView's PathSeparator, which is a
                // backslash by default. For example "A/B" becomes "A\B" and matches node B under
                // root A. A null path throws here and ends in the catch, so callers pass empty
                // strings to skip a step.
                selectPath = selectPath.Replace('/', '\\');
                expandPath = expandPath.Replace('/', '\\');

                if (!string.IsNullOrEmpty(selectPath))
                {
                    // Find returns the first match in the flattened list. If two nodes share a
                    // full path, only that first one is selected.
                    TreeNode findnode = allNode.Find(x => x.FullPath == selectPath);
                    if (findnode != null)
                    {
                        treeViewProject.SelectedNode = findnode;
                        treeViewProject.SelectedNode.Expand();
                    }
                }

                if (!string.IsNullOrEmpty(expandPath))
                {
                    TreeNode findnode = allNode.Find(x => x.FullPath == expandPath);
                    if (findnode != null)
                    {
                        findnode.Expand();
                    }
                }

                // expandID is compared with the node's Name key, not its displayed text.
                if (!string.IsNullOrEmpty(expandID))
                {
                    TreeNode findnode = allNode.Find(x => x.Name == expandID);
                    if (findnode != null)
                    {
                        findnode.Expand();
                    }
                }

                // Runs only when selectPath matched nothing. The first root node is selected and
                // expanded instead, so a non-empty tree is not left without a selection.
                if (treeViewProject.SelectedNode == null && treeViewProject.Nodes.Count >= 1 && treeViewProject.Nodes[0] != null)
                {
                    treeViewProject.SelectedNode = treeViewProject.Nodes[0];
                    if (treeViewProject.SelectedNode != null)
                    {
                        treeViewProject.SelectedNode.Expand();
                    }
                }
            }
            catch
            {
                Application.DoEvents();
            }
        }

        #region フォルダ ユーザー制御
        /// <summary>
        /// フォルダ名称の修正
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        private bool EditUserFolder(string newName)
        {
            // CheckAnyFolderName fills msg through ref with the reason for rejection, and that
            // text is shown as is.
            string msg = "";
            if (string.IsNullOrEmpty(newName))
            {
                MessageBox.Show(this, Properties.Resources.InputFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!CloudClass.StringCheck.Instance.CheckAnyFolderName(newName, ref msg))
            {
                MessageBox.Show(this, msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The selected node must be a folder whose parent carries the project data. The new
            // name is compared case-insensitively with all folders of that project, including the
            // folder itself, so renaming "Docs" to "docs" is rejected as a duplicate.
            TreePrjData p = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;
            WebAPI.TerioFolder findfolder = p.FolderList.Find(x => x.Name.ToLower() == newName.ToLower());
            if (findfolder != null)
            {
                MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            TreeFolderData td = (TreeFolderData)treeViewProject.SelectedNode.Tag;

            // The server rename comes first, and td.Folder.Name changes only after it succeeds, so
            // a failure here leaves local data as it was.
            if (TCWebAPI.WebApi.IsApiResultError(_webApi.RenameTopFolder(p.Project.Id, td.Folder.Id, newName, null)))
            {
                return false;
            }
            else
            {
                td.Folder.Name = newName;
            }

            // pd is the same parent Tag as p. The folder's group is renamed to the same name so
            // the two stay paired. If this call fails, the method returns false with the folder
            // already renamed on the server and in td.Folder.
            TreePrjData pd = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;
            if (TCWebAPI.WebApi.IsApiResultError(_webApi.ModifyGroup(pd.Project.Id, td.GroupId, newName, "", "", null)))
            {
                return false;
            }

            // Updates the cached group and folder entries of the project so later displays show
            // the new name without reloading.
            WebAPI.TerioGroup g = pd.GroupList.Find(x => x.Id == td.GroupId);
            if (g != null)
            {
                g.Name = newName;
            }

            WebAPI.TerioFolder folder = p.FolderList.Find(x => x.Id == td.Folder.Id);
            if (folder != null)
            {
                folder.Name = newName;
            }
            // Called after the cached names change so the label is drawn from the updated lists.
            ShowGroupLabel();

            // Marks that the project currently in use had its folders or members changed.
            if (UsedProjectId == p.Project.Id)
            {
                _usedProjectChanged = true;
            }

            return true;
        }

        /// <summary>
        /// フォルダを削除
        /// </summary>
        private void DeleteFolder()
        {
            // Any answer other than OK leaves the folder untouched.
            if (MessageBox.Show(this, Properties.Resources.msg_delUserFolder,
                Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }

            // DoEvents lets the wait cursor paint before the blocking server calls.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // Read before the try because the flag check after the finally needs it.
            TreePrjData p = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;
            try
            {
                TreeFolderData td = (TreeFolderData)treeViewProject.SelectedNode.Tag;
                // Order is: delete the folder and its files on the server, then remove every
                // member, then delete the group. A failing step returns and keeps the earlier
                // steps applied. The tree node stays, and the early return skips the
                // _usedProjectChanged update below.
                if (TCWebAPI.WebApi.IsApiResultError(_webApi.DeleteAdminFolderAndFile(_currentProject.Id, true, td.Folder.Id)))
                {
                    return;
                }
                else
                {
                    p.FolderList.RemoveAll(x => x.Id == td.Folder.Id);
                }

                // DeleteAllFoldereUser removes the members listed in listViewFolderUser, so that
                // list must show the selected folder's users. On failure it has already shown its
                // own error, so two messages appear.
                if (DeleteAllFoldereUser() == false)
                {
                    MessageBox.Show(this, Properties.Resources.msg_serverErr_deluser,
                        Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The group goes last. The tree node is removed only when this call succeeds.
                if (TCWebAPI.WebApi.IsApiResultError(_webApi.DeleteGroup(_currentProject.Id, td.GroupId, null)))
                {
                    return;
                }
                else
                {
                    p.GroupList.RemoveAll(x => x.Id == td.GroupId);
                    // Removing the selected node changes the selection, so this must be the last
                    // use of SelectedNode in the method.
                    treeViewProject.SelectedNode.Parent.Nodes.Remove(treeViewProject.SelectedNode);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            if (UsedProjectId == p.Project.Id)
            {
                _usedProjectChanged = true;
            }
        }

        /// <summary>
        /// フォルダに属するすべてのユーザーを削除
        /// </summary>
        private bool DeleteAllFoldereUser()
        {
            TreeFolderData td = (TreeFolderData)treeViewProject.SelectedNode.Tag;
            // Runs backwards because each successful delete removes the item from Items. With
            // three items, i goes 2, 1, 0 and each pass takes the current last item.
            for (int i = listViewFolderUser.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = listViewFolderUser.Items[i];
                TCWebAPI.TerioUser user = (TCWebAPI.TerioUser)item.Tag;
                // The clone supplies the contractor id for the call and the Id used to drop the
                // user from td.UserList.
                TCWebAPI.TerioUser copyUser = user.Clone();
                // Stops at the first server failure and returns false. Users handled before it
                // stay removed; the rest remain in the list and in td.UserList.
                if (TCWebAPI.WebApi.IsApiResultError(_webApi.DeleteFolderMember(td.GroupId, copyUser.ContractorId, null)))
                {
                    MessageBox.Show(this,
                        Properties.Resources.err_DeleteUserInFolder,
                        Properties.Resources.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    td.UserList.RemoveAll(x => x.Id == copyUser.Id);
                    listViewFolderUser.Items.Remove(item);
                }
            }

            TreePrjData p = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;
            if (UsedProjectId == p.Project.Id)
            {
                _usedProjectChanged = true;
            }
            return true;
        }

        /// <summary>
        /// コンテキストメニュー　フォルダを削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDeleteFolder_Click(object sender, EventArgs e)
        {
            DeleteFolder();
        }

        /// <summary>
        /// フォルダを追加するパネルを表示
        /// </summary>
        private void ShowAddFolderPanel()
        {
            // Toggles the add-folder box. When it opens, the project and delivery-folder boxes are
            // hidden and the add-folder box takes the project box's position, so the boxes share
            // one spot.
            if (editProject.groupBoxAddFolder.Visible == true)
            {
                editProject.groupBoxAddFolder.Visible = false;
                editProject.groupBoxProject.Visible = true;
            }
            else
            {
                editProject.groupBoxProject.Visible = false;
                editProject.groupBoxAddDeliveryFolder.Visible = false;

                editProject.groupBoxAddFolder.Left = editProject.groupBoxProject.Left;
                editProject.groupBoxAddFolder.Top = editProject.groupBoxProject.Top;
                editProject.groupBoxAddFolder.Visible = true;
                editProject.textBoxFolderName.Focus();
            }
        }

        /// <summary>
        /// 選択ユーザーを追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddFolderUser_Click(object sender, EventArgs e)
        {
            AddFolderUser();
        }

        /// <summary>
        /// 選択ユーザーを追加
        /// </summary>
        private void AddFolderUser()
        {
            TreeFolderData td = (TreeFolderData)treeViewProject.SelectedNode.Tag;
            List<string> contractorIdList = new List<string>();
            foreach (ListViewItem item in listViewPrjUser.SelectedItems)
            {
                TCWebAPI.TerioUser user = (TCWebAPI.TerioUser)item.Tag;
                // Users already in this folder's group are skipped. If every selected user already
                // belongs, nothing is sent and no progress dialog appears.
                if (!user.IsGroupID(td.GroupId))
                {
                    contractorIdList.Add(user.ContractorId);
                }
            }
            if (contractorIdList.Count > 0)
            {
                // The shared ProgressDialog instance is closed on both the failure path and the
                // success path.
                Utility.ProgressDialog dlg = Utility.ProgressDialog.Instance;
                dlg.Show(this);
                dlg.Title = Properties.Resources.ApplicationTitle;
                dlg.Message = Properties.Resources.DuringRegUser;

                TreePrjData p = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;

                // Clears the old selection so that afterwards only the newly added rows are
                // selected.
                foreach (ListViewItem item in listViewFolderUser.Items)
                {
                    item.Selected = false;
                }

                // Passed empty and read after the call; only users it then contains are added
                // locally.
                List<TCWebAPI.TerioUser> addUserList = new List<TCWebAPI.TerioUser>();

                if (TCWebAPI.WebApi.IsApiResultError(_webApi.AddFolderMember(td.GroupId, contractorIdList, addUserList)))
                {

                    dlg.Close();
                    MessageBox.Show(this,
                        Properties.Resources.msg_FailedRegistrationFolder,
                        Properties.Resources.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }
                else
                {
                    foreach (TCWebAPI.TerioUser user in addUserList)
                    {
                        // Matched by Id to the project's own user objects, so the row, td.UserList
                        // and p.UserList hold the same instance. Users missing from p.UserList are
                        // skipped.
                        TCWebAPI.TerioUser findUser = p.UserList.Find(y => y.Id == user.Id);
                        if (findUser != null)
                        {
                            findUser.GroupId.Add(td.GroupId);

                            // While this flag is set, listViewFolderUser_ItemChecked returns
                            // early, so adding a row sends no read-only change to the server.
                            inUserFolderSetting = true;
                            ListViewItem newItem = new ListViewItem();
                            // The first column is left blank; it holds the check box that
                            // listViewFolderUser_ItemChecked maps to the read-only setting. The
                            // name, type, id and authority columns follow.
                            newItem.Text = "";
                            newItem.SubItems.Add(findUser.Name);

                            // A user with no available project ids gets a white row with
                            // user.dummy in the type column. Any other user gets a light cyan row
                            // with the partner resource text.
                            if (findUser.AvailableProjectId.Count == 0)
                            {
                                newItem.BackColor = Color.White;
                                newItem.SubItems.Add(user.dummy);
                            }
                            else
                            {
                                newItem.BackColor = Color.FromArgb(192, 255, 255);
                                newItem.SubItems.Add(Properties.Resources.partner);
                            }
                            newItem.SubItems.Add(findUser.Id);
                            newItem.SubItems.Add(findUser.GetAuthorityCommaText());

                            newItem.Tag = findUser;
                            newItem.Selected = true;
                            listViewFolderUser.Items.Add(newItem);
                            inUserFolderSetting = false;

                            td.UserList.Add(findUser);
                        }
                    }

                    // This runs only on the success path, after every returned user has been
                    // handled.
                    if (UsedProjectId == p.Project.Id)
                    {
                        _usedProjectChanged = true;
                    }
                    dlg.Close();
                }
            }
        }

        /// <summary>
        /// コンテキストメニュー ユーザーを削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ユーザを削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteFolderSelectedUsers();
        }

        /// <summary>
        /// 選択ユーザーを削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteFolderUser_Click(object sender, EventArgs e)
        {
            DeleteFolderSelectedUsers();
        }

        /// <summary>
        /// 選択ユーザーを削除
        /// </summary>
        private void DeleteFolderSelectedUsers()
        {
            if (listViewFolderUser.SelectedItems.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                Utility.ProgressDialog dlg = Utility.ProgressDialog.Instance;
                dlg.Show(this);
                dlg.Title = Properties.Resources.ApplicationTitle;
                dlg.Message = Properties.Resources.DuringDeleteUser;

                TreePrjData p = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;

                try
                {
                    TreeFolderData td = (TreeFolderData)treeViewProject.SelectedNode.Tag;

                    // cntMax is fixed at the start and cnt counts finished deletes. With three
                    // selected users, the messages read 0/3, 1/3, 2/3 before each call.
                    var cntMax = listViewFolderUser.SelectedItems.Count;
                    var cnt = 0;

                    // Runs backwards because removing an item from Items also drops it from
                    // SelectedItems. With three selected, i goes 2, 1, 0.
                    for (int i = listViewFolderUser.SelectedItems.Count - 1; i >= 0; i--)
                    {
                        dlg.Message = string.Format("{0} {1}/{2}", Properties.Resources.DuringDeleteUser, cnt, cntMax);
                        ListViewItem item = listViewFolderUser.SelectedItems[i];
                        TCWebAPI.TerioUser user = ((TCWebAPI.TerioUser)item.Tag).Clone();
                        // On failure the dialog closes and the method returns from inside the try;
                        // the finally still restores the cursor, but the _usedProjectChanged
                        // update below is skipped.
                        if (TCWebAPI.WebApi.IsApiResultError(_webApi.DeleteFolderMember(td.GroupId, user.ContractorId, null)))
                        {
                            dlg.Close();
                            MessageBox.Show(this,
                                    Properties.Resources.msg_FailedDeleteFolder,
                                    Properties.Resources.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                            return;
                        }
                        else
                        {
                            // Removes the folder's group id from the user's GroupId list, the
                            // reverse of the Add in AddFolderUser.
                            TCWebAPI.TerioUser findUser = td.UserList.Find(x => x.Id == user.Id);
                            if (findUser != null)
                            {
                                findUser.GroupId.Remove(td.GroupId);
                            }

                            td.UserList.RemoveAll(x => x.Id == user.Id);
                            listViewFolderUser.Items.Remove(item);
                            cnt++;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
                if (UsedProjectId == p.Project.Id)
                {
                    _usedProjectChanged = true;
                }

                dlg.Close();
            }
        }

        /// <summary>
        /// チェックを付けるとフォルダユーザーに表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewFolderUser_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Skipped while AddFolderUser is building rows.
            if (inUserFolderSetting == false)
            {
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                //更新したフォルダ情報をWebAPIへ送る
                try
                {
                    TreeFolderData td = (TreeFolderData)treeViewProject.SelectedNode.Tag;
                    // The row's user is looked up in the folder's own user list by Id. A user not
                    // in that list is ignored and nothing is sent.
                    TCWebAPI.TerioUser user = td.UserList.Find(x => x.Id == ((TCWebAPI.TerioUser)e.Item.Tag).Id);
                    if (user == null)
                    {
                        return;
                    }

                    // Checked maps to ReadOnly 1 and unchecked to 0.
                    int setReadOnly = e.Item.Checked == true ? 1 : 0;
                    if (TCWebAPI.WebApi.IsApiResultError(_webApi.SetFolderExt(td.Folder.Id, user.Id, setReadOnly, null)))
                    {
                        // On a server error the check box is reset from the stored ReadOnly value,
                        // so the display matches what was last saved.
                        e.Item.Checked = user.ReadOnly == 1 ? true : false;
                    }
                    else
                    {
                        // The stored value changes only on success, so it mirrors the server.
                        user.ReadOnly = setReadOnly;
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }


        /// <summary>
        /// ドラッグドロップでユーザー追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewPrjUser_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // A drag starts only when the project tree's selected node is a user folder. The
            // dragged row is offered as Copy.
            TreeBaseData td = (TreeBaseData)treeViewProject.SelectedNode.Tag;
            if (td.NodeType == TreePrjNodeType.UserFolder)
            {
                listViewSectionUser.DoDragDrop((ListViewItem)e.Item, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// ドラッグドロップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewFolderUser_DragOver(object sender, DragEventArgs e)
        {
            // Only ListViewItem data gets the Copy effect; other data keeps the default effect,
            // which refuses the drop.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// ドラッグドロップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewFolderUser_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped data is not read; AddFolderUser adds whatever is selected in
            // listViewPrjUser.
            AddFolderUser();
        }

        /// <summary>
        /// 全て選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 全て選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewFolderUser.Items)
            {
                item.Selected = true;
            }
        }
        #endregion

        #region セクションユーザー制御

        /// <summary>
        /// セクションユーザーリストを作る
        /// </summary>
        private void InitSectionUserList()
        {
            // Build order is: the Ts0pSection node first, then the sorted sections under a company
            // root node, then every node's users.
            treeViewSection.Nodes.Clear();
            TreeNode subnode = new TreeNode(Properties.Resources.partnerUser, 2, 2);
            treeViewSection.Nodes.Add(subnode);
            // This blank section with Ts0pSection set makes ShowList list all of this node's users
            // with no project filter.
            TCWebAPI.TerioSection ParentSection = new TCWebAPI.TerioSection();
            ParentSection.Ts0pSection = true;
            RefSectionList(subnode, ParentSection);

            // Each section is attached under a parent found by name in the tree. A section reached
            // before its parent node exists is not added, so the sort order matters.
            _sectionList.Sort(new SectionComparer());

            // The root's Name equals its text, so sections without a slash can find it as their
            // parent key.
            TreeNode rootnode = treeViewSection.Nodes.Add(domain.CorporationName + Properties.Resources.syozoku_group);
            rootnode.Name = domain.CorporationName + Properties.Resources.syozoku_group;
            TCWebAPI.TerioSection rootsection = new TCWebAPI.TerioSection();
            RefSectionList(rootnode, rootsection);
            TreeData rootdata = (TreeData)rootnode.Tag;

            // The root gets the users with an empty SectionID and no available project ids. Each
            // user's Tnode points back to the node.
            List<TCWebAPI.TerioUser> rootuser = _allUserList.Where(p => p.SectionID == "" && p.GetAvailableProjectIdCommaText() == "").ToList();
            foreach (TCWebAPI.TerioUser user in rootuser)
            {
                rootdata.UserList.Add(user);
                user.Tnode = rootnode;
            }

            foreach (TCWebAPI.TerioSection section in _sectionList)
            {
                if (section.Id == "")
                { continue; }

                // The last segment is the node text and the full name is its key. For "Sales/East"
                // the text is "East", the key is "Sales/East" and the parent key is "Sales". For
                // "Sales" the parent key is empty, which maps to the root.
                string[] name = section.Name.Split('/');
                if (name.Length <= 0)
                { continue; }

                TreeNode node = new TreeNode(name[name.Length - 1]);
                node.Name = section.Name;
                RefSectionList(node, section);
                string parent = "";
                for (int i = 0; i < name.Length - 1; i++)
                {
                    if (!string.IsNullOrEmpty(parent))
                    {
                        parent += "/";
                    }
                    parent += name[i];
                }

                if (string.IsNullOrEmpty(parent))
                {
                    parent = domain.CorporationName + Properties.Resources.syozoku_group;
                }
                // Searches the whole tree by Name and uses the first match. A section with no
                // match is dropped.
                var find = treeViewSection.Nodes.Find(parent, true).FirstOrDefault();
                if (find != null)
                {
                    find.Nodes.Add(node);
                }
            }

            // Runs after all nodes exist so every node, including the Ts0pSection and root nodes,
            // gets its users.
            List<TreeNode> nodelist = Class_fuc.get_allNode(treeViewSection.Nodes);
            foreach (TreeNode node in nodelist)
            {
                UpdateSectionNode(node);
            }

            treeViewSection.ExpandAll();
            treeViewSection.SelectedNode = rootnode;
        }

        /// <summary>
        /// セクションツリーを作る
        /// </summary>
        /// <param name="section"></param>
        /// <param name="parentNode"></param>
        public void CreateNode(TCWebAPI.TerioSection section, ref TreeNode parentNode)
        {
            // Builds a chain of nodes from a slash name, leaf last. For "A/B/C" the leaf has text
            // C and key "A/B/C"; the loop wraps it in B keyed "AB" (i=2), then in A keyed "A"
            // (i=1). The top of the chain goes to Class_fuc.sub_treeAdd, and its result replaces
            // parentNode through ref.
            string[] name = section.Name.Split('/');
            if (name.Length <= 0)
            { return; }

            TreeNode subnode = new TreeNode(name[name.Length - 1], 2, 2);
            subnode.Name = section.Name;
            for (int i = name.Length - 1; i > 0; i--)
            {
                TreeNode node = new TreeNode(name[i - 1], 2, 2);
                string key = "";
                for (int j = 0; j < i; j++)
                {
                    key += name[j];
                }
                node.Name = key;
                node.Nodes.Add(subnode);
                subnode = node;
            }
            parentNode = Class_fuc.sub_treeAdd(parentNode, subnode);
        }

        /// <summary>
        /// セクションユーザーのユーザーをセット
        /// </summary>
        /// <param name="node"></param>
        private void UpdateSectionNode(TreeNode node)
        {
            // The node's Tag must already be a TreeData with Section set. When a match is found,
            // RefSectionList gives the node a fresh TreeData, so users added to the earlier Tag
            // are replaced by the list built here.
            TCWebAPI.TerioSection findSection = _sectionList.Find(x => x.Id == ((TreeData)node.Tag).Section.Id);
            if (findSection != null)
            {
                RefSectionList(node, findSection);
                TreeData td = (TreeData)node.Tag;
                // Takes users of this section whose available-project text is empty.
                List<TCWebAPI.TerioUser> users = _allUserList.Where(p => p.SectionID == findSection.Id && p.GetAvailableProjectIdCommaText() == "").ToList();
                foreach (TCWebAPI.TerioUser user in users)
                {
                    td.UserList.Add(user);
                    user.Tnode = node;
                }
            }
        }

        /// <summary>
        /// セクションツリーで使うデータを作る
        /// </summary>
        /// <param name="node"></param>
        /// <param name="section"></param>
        private void RefSectionList(TreeNode node, TCWebAPI.TerioSection section)
        {
            // Links node and section both ways and discards any earlier Tag.
            node.Tag = new TreeData();
            ((TreeData)node.Tag).Section = section;
            section.Tnode = node;
        }

        /// <summary>
        /// 変更を検出、ユーザー表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewSection_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowList(treeViewSection.SelectedNode, true, -1);
        }

        /// <summary>
        /// セクションユーザーのユーザーを表示
        /// </summary>
        /// <param name="node"></param>
        /// <param name="order"></param>
        /// <param name="col"></param>
        private void ShowList(TreeNode node, bool order, int col)
        {
            // A null node or Tag returns before clearing, so the previous rows stay.
            TreeData td = node == null ? null : (TreeData)node.Tag;
            if (td == null)
            { return; }

            listViewSectionUser.Items.Clear();

            // True walks UserList forward and false walks it backward, so rows appear in reverse
            // order. col is not used to sort; it only sets the header marker and is stored.
            if (order == true)
            {
                foreach (var userVal in td.UserList)
                {
                    // The Ts0pSection node shows all its users. Other nodes show only users with
                    // no available project ids.
                    if (td.Section.Ts0pSection ||
                        (td.Section.Ts0pSection == false && userVal.AvailableProjectId.Count == 0))
                    {
                        ListViewItem item = new ListViewItem();
                        SetListViewItem(userVal, item);
                        listViewSectionUser.Items.Add(item);
                    }
                }
            }
            else
            {
                for (int i = td.UserList.Count() - 1; i >= 0; i--)
                {
                    if (td.Section.Ts0pSection ||
                        (td.Section.Ts0pSection == false && td.UserList[i].AvailableProjectId.Count == 0))
                    {
                        ListViewItem item = new ListViewItem();
                        SetListViewItem(td.UserList[i], item);
                        listViewSectionUser.Items.Add(item);
                    }
                }
            }

            SetSectionUserHeder(order, col);
            // Stored so buttonAdd_Click and button1_Click can redraw with the same order and
            // marker.
            _listViewSortCol = col;
            _listViewOrder = order;
        }

        /// <summary>
        /// 列のタイトルにソート方向を表示
        /// </summary>
        /// <param name="order"></param>
        /// <param name="col"></param>
        private void SetSectionUserHeder(bool order, int col)
        {
            // A col of -1 matches no column and clears every marker. _colTitlesSection must hold
            // at least one title per column.
            for (int i = 0; i < listViewSectionUser.Columns.Count; i++)
            {
                if (col == i)
                {
                    if (order == true)
                    {
                        listViewSectionUser.Columns[i].Text = _colTitlesSection[i] + " " + Properties.Resources.symbol_BlackTriangleUp;
                    }
                    else
                    {
                        listViewSectionUser.Columns[i].Text = _colTitlesSection[i] + " " + Properties.Resources.symbol_BlackTriangleDown;
                    }
                }
                else
                {
                    listViewSectionUser.Columns[i].Text = _colTitlesSection[i];
                }
            }
        }

        /// <summary>
        /// リスト表示
        /// </summary>
        /// <param name="user"></param>
        /// <param name="item"></param>
        private void SetListViewItem(TCWebAPI.TerioUser user, ListViewItem item)
        {
            // Clearing SubItems resets the row, so item.Text fills the first column, followed by
            // id and authority.
            item.SubItems.Clear();

            item.Text = user.Name;
            item.SubItems.Add(user.Id);
            item.SubItems.Add(user.GetAuthorityCommaText());
            item.Tag = user;

            //現在のプロジェクト参加メンバーにはバックカラーをグレーにする
            if (_currentProject != null && user.IsProjectID(_currentProject.Id))
            {
                // Users already in the current project are shaded gray.
                item.BackColor = Color.LightGray;
            }
        }


        /// <summary>
        /// 選択したユーザーをプロジェクトへ参加させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Redraws afterwards so the gray shading reflects the users just added.
            AddProjectUserSelected();
            ShowList(treeViewSection.SelectedNode, _listViewOrder, _listViewSortCol);
        }

        #endregion

        #region Section List view sort

        /// <summary>
        /// クリックした列でソート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewSectionUser_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The sorter gets the new column before Sort runs; the direction array changes
            // afterwards. Clicking the same column flips its entry. A new column inherits the old
            // column's entry, and the old one is reset to true: with [0]=false, clicking column 2
            // gives [2]=false and [0]=true.
            int oldcol = sectionUserSorter.Column;
            sectionUserSorter.Column = e.Column;
            listViewSectionUser.Sort();

            if (oldcol == e.Column)
            {
                _colOrderSection[e.Column] = !_colOrderSection[e.Column];
            }
            else
            {
                _colOrderSection[e.Column] = _colOrderSection[oldcol];
                _colOrderSection[oldcol] = true;
            }

            SetSectionUserHeder(_colOrderSection[e.Column], e.Column);
        }


        private void treeViewSection_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-click selects the node under the pointer so the context menu acts on it.
                // Clicking empty space yields null and clears the selection.
                treeViewSection.SelectedNode = treeViewSection.GetNodeAt(e.X, e.Y);
            }
        }

        private void contextMenuStripFolderUser_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// 全て選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuAllSelect_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewSectionUser.Items)
            {
                item.Selected = true;
            }
        }

        private void MenuUser_Opening(object sender, CancelEventArgs e)
        {
            // The project-user delete item is hidden when the selected project node is a user
            // folder.
            TreeBaseData td = (TreeBaseData)treeViewProject.SelectedNode.Tag;
            if (td.NodeType == TreePrjNodeType.UserFolder)
            {
                menuDeletePrjUser.Visible = false;
            }
            else
            {
                menuDeletePrjUser.Visible = true;
            }
        }
        #endregion

        private void FormPrjUser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When this check returns false, closing is cancelled and the tree selection is moved
            // back to currentNode if one is set.
            if (CheckProjectParticipationMailNonTrans() == false)
            {
                if (currentNode != null)
                {
                    treeViewProject.SelectedNode = currentNode;
                }
                e.Cancel = true;
                return;
            }

            // Saves window position, size, splitter distances and column widths; Save writes them
            // to the user settings. The first project-user column width comes from
            // ProjectUserModel.Instance, not from a column header.
            Properties.Settings.Default.ProjectLocation = this.Location;
            Properties.Settings.Default.ProjectClientSize = this.ClientSize;
            Properties.Settings.Default.ProjectSpBaseDistance = splitContainerBase.SplitterDistance;
            Properties.Settings.Default.ProjectSpClientDistance = splitContainerClient.SplitterDistance;
            Properties.Settings.Default.ProjectSp1Distance = splitContainer1.SplitterDistance;
            Properties.Settings.Default.PrjUserCol1Width = ProjectUserModel.Instance.ColumnReadOnlyWidth;
            Properties.Settings.Default.PrjUserCol2Width = columnName.Width;
            Properties.Settings.Default.PrjUserCol3Width = columnId.Width;
            Properties.Settings.Default.PrjUserCol4Width = columnHeader2.Width;

            Properties.Settings.Default.FolderUserCol2Width = columnHeader1.Width;
            Properties.Settings.Default.ColumnHeder4Width = columnHeader4.Width;
            Properties.Settings.Default.ColumnHeder5Width = columnHeader5.Width;
            Properties.Settings.Default.ColumnHeder6Width = columnHeader6.Width;
            Properties.Settings.Default.Save();
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            var project = new ProjectInfo();
            project.WebApi = _webApi;

            //●同一GPでも、サーバ日が古くなっていることがあります
            this.Cursor = Cursors.WaitCursor;
            // The server date is loaded before the dialog is shown.
            project.LoadServerDate();
            Application.DoEvents();
            this.Cursor = Cursors.Default;


            project.ShowDialog(this);
            // A form shown with ShowDialog is not disposed on close, so it is disposed here.
            project.Dispose();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Ts0pのユーザーを制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The dialog gets the Ts0p user list of the selected node's parent project, all users,
            // the project list, a delegate to AddProjectUser, the top tree node and
            // listViewPrjUser's items.
            FormAdminUserTs0p dlg = new FormAdminUserTs0p();
            dlg.WebApi = Class_fuc._WebApi;

            // The selected project-tree node must have a parent whose Tag is TreePrjData.
            TreePrjData p = (TreePrjData)treeViewProject.SelectedNode.Parent.Tag;

            dlg.Project = this._currentProject;
            dlg.UserList = p.Ts0pUserList;
            dlg.AllUserList = this._allUserList;
            dlg.ProjectList = this._prjList;
            dlg.AddProject = new FormAdminUserTs0p.AddProjectDelegate(this.AddProjectUser);
            dlg.TreeViewProjectTopNode = treeViewProject.Nodes[0];
            dlg.ListViewPrjUserList = listViewPrjUser.Items;

            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            this.Cursor = Cursors.Default;

            dlg.ShowDialog(this);

            if(dlg.Changed == true)
            {
                // プロジェクトを一通り回ってユーザーリストを初期化する
                for (TreeNode pnode = treeViewProject.Nodes[0].FirstNode; pnode != null; pnode = pnode.NextNode)
                {
                    // Only the children of the first root node are visited. Every project except p
                    // has its Ts0pUserList cleared and set to null. A list that is already null
                    // throws on Clear, and the empty catch swallows it.
                    TreePrjData pdata = (TreePrjData)pnode.Tag;
                    if (p != pdata)
                    {
                        try
                        {
                            pdata.Ts0pUserList.Clear();
                            pdata.Ts0pUserList = null;
                        }
                        catch { }
                    }
                }
            }

            dlg.Dispose();
            Cursor.Current = Cursors.Default;

            // The section list is redrawn only when the Ts0pSection node is shown, since only that
            // node lists the Ts0p users the dialog may have changed.
            TreeData td = treeViewSection.SelectedNode == null ? null : (TreeData)treeViewSection.SelectedNode.Tag;
            if (td != null && td.Section.Ts0pSection == true)
            {
                ShowList(treeViewSection.SelectedNode, _listViewOrder, _listViewSortCol);
            }
        }

        private void listViewPrjUser_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void listViewSectionUser_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// プロジェクト編集パネルの大きさを変える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormPrjUser_Resize(object sender, EventArgs e)
        {
            // Keeps both project panels laid exactly over splitContainerClient.
            this.newProject.Location = this.splitContainerClient.Location;
            this.newProject.Size = this.splitContainerClient.Size;

            this.editProject.Location = this.splitContainerClient.Location;
            this.editProject.Size = this.splitContainerClient.Size;
        }

        /// <summary>
        /// プロジェクト編集パネルの大きさを変える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void splitContainerBase_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Repeats the Resize handler's layout so the panels also follow splitter moves.
            this.newProject.Location = this.splitContainerClient.Location;
            this.newProject.Size = this.splitContainerClient.Size;

            this.editProject.Location = this.splitContainerClient.Location;
            this.editProject.Size = this.splitContainerClient.Size;
        }
    }
}
