/*
 * Handles project-member and delivery-folder actions for the project user form: mailing newly
 * added members, resyncing with the server, blocking tree selection while a member mail is
 * pending, opening the data take-out dialogs, and creating, renaming and deleting delivery
 * folders. Folder changes go to the server first. Only after success are the local lists in the
 * project node's TreePrjData (FolderList and GroupList) and the tree nodes updated, so a failed
 * call leaves the local state as it was. addUserList holds members waiting for the mail.
 * _currentProject and the selected tree node choose what each action works on. _usedProjectChanged
 * is set whenever the project that was changed is the one in UsedProjectId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalroVik
{
    public partial class FormPrjUser : Form
    {
        #region メール配信設定
        /// <summary>
        /// プロジェクトメンバー追加メール配信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSendMail_Click(object sender, EventArgs e)
        {
            // The block runs only when the participation-mail setting is on, at least one added
            // user is pending, and the user presses OK. Because of short-circuiting, the
            // confirmation is not shown unless the first two conditions hold.
            if (Properties.Settings.Default.MailDeliveryProjectParticipation && addUserList.Count > 0 &&
                (MessageBox.Show(this, Properties.Resources.msg_ProjectParticipationNotice, Properties.Resources.msg_kunin, MessageBoxButtons.OKCancel)
                == DialogResult.OK))
            {
                // The shared progress dialog is shown before the synchronous web call, so it stays
                // on screen while the mail is sent.
                Utility.ProgressDialog pd = Utility.ProgressDialog.Instance;
                pd.Show(this);
                pd.Title = Properties.Resources.ApplicationTitle;
                pd.Message = Properties.Resources.DuringSendMail;
                this.Cursor = Cursors.WaitCursor;

                // Two parallel lists share one index per user. With three pending users, the lists
                // are three ids and [false, false, false]. The private flag is always false here.
                List<string> contractorList = new List<string>();
                List<bool> isAddPriavetList = new List<bool>();
                foreach (var user in addUserList)
                {
                    contractorList.Add(user.Id);
                    isAddPriavetList.Add( false );//isAddPriavet
                }
                // The mail goes out for _currentProject. If _currentProject is null, reading its
                // Id throws.
                TCWebAPI.WebApiRetern res = _webApi.SendMailAddProjectMember(_currentProject.Id, contractorList, isAddPriavetList, null);
                this.Cursor = Cursors.Default;
                if (TCWebAPI.WebApi.IsApiResultError(res))
                {
                    MessageBox.Show(this, Properties.Resources.err_sendMail, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The pending list is cleared only after a successful send, so after an error the
                // users are still pending and the button condition can pass again.
                addUserList.Clear();
                pd.Close();
                ShowProjectUser(true, -1);

            }
        }
        /// <summary>
        /// Returns true when it is fine to move on: mail setting off, nothing pending, or the user
        /// answers Yes, which drops the pending users without mailing them. Returns false on No and
        /// keeps the list. treeViewProject_BeforeSelect uses it to veto a selection change.
        /// </summary>
        private bool CheckProjectParticipationMailNonTrans()
        {
            if (Properties.Settings.Default.MailDeliveryProjectParticipation
                && addUserList.Count > 0)
            {
                if (MessageBox.Show(this, Properties.Resources.msg_ConfProjectParticipationMailTrans, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    addUserList.Clear();
                    return true;
                }
                return false;
            }
            return true;
        }

        #endregion
        #region サーバーと同期
        /// <summary>
        /// サーバーと同期
        /// </summary>
        private void buttonServerSynchronism_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ServerSynchronism();
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// サーバーと同期
        /// </summary>
        private void ServerSynchronism()
        {
            // The current project and GetAllProjectData are reset before LoadServerData reloads.
            // The tree is then rebuilt and its first root is selected and expanded, so the tree
            // needs at least one root node or Nodes[0] throws.
            _currentProject = null;
            this.GetAllProjectData = false;
            LoadServerData();     //本家と同期
            ShowProjectTree();
            this.treeViewProject.SelectedNode = this.treeViewProject.Nodes[0];
            this.treeViewProject.Nodes[0].Expand();
            // The user title shows the domain's corporation name, since the root node is now
            // selected.
            this.labelSectionUserTitle.Text = this.domain.CorporationName + " " + Properties.Resources.AllSectionMember; //本家の事業所

            // This method only hides the delete-project menu item. It never makes it visible
            // again.
            if (!Class_fuc._Auth_flg.TS0)
            {   //TS0:システム管理者(システム管理メニューにアクセス出来るユーザー)
                this.MenuDeleteProject.Visible = false;
            }
        }
        #endregion

        #region プロジェクトツリー
        /// <summary>
        /// プロジェクトツリークリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewProject_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // If the user declines to drop pending member mail, the old node is reselected and the
            // change is cancelled, so the form stays on the project whose members are still
            // pending.
            if (!CheckProjectParticipationMailNonTrans())
            {
                if (this.currentNode != null)
                {
                    this.treeViewProject.SelectedNode = this.currentNode;
                }
                e.Cancel = true;
                return;
            }
        }
        #endregion

        #region データ持ち出し
        /// <summary>
        /// データ持ち出し
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelTakeout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The resume file is read to warn before a new take-out overwrites it. A non-empty
            // stored user that differs from the login asks first. The two project prompts need the
            // same user, so after a Yes for a different user, no project prompt follows. For the
            // same user, a matching project asks about the earlier take-out and a different
            // project asks about that other project. Any No ends the method with the file
            // untouched.
            fol_kanri.DataTakeOutModel model = new fol_kanri.DataTakeOutModel();
            model.ReadTakeOutResumeDataFileXml();
            if (model.TakeOutResumeData != null)
            {
                if (!string.IsNullOrEmpty(model.TakeOutResumeData.UserId) && Class_fuc._WebApi.LoginId != model.TakeOutResumeData.UserId)
                {
                    if (MessageBox.Show(this, Properties.Resources.msg_ConfTakeOutResumeData_User, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (!string.IsNullOrEmpty(model.TakeOutResumeData.ProjectID))
                {
                    // Reading _currentProject.Id requires a current project. A null
                    // _currentProject throws here.
                    if (Class_fuc._WebApi.LoginId == model.TakeOutResumeData.UserId && _currentProject.Id == model.TakeOutResumeData.ProjectID)
                    {
                        if (MessageBox.Show(this, Properties.Resources.msg_ConfTakeOutResumeData_Before, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else if (Class_fuc._WebApi.LoginId == model.TakeOutResumeData.UserId && _currentProject.Id != model.TakeOutResumeData.ProjectID)
                    {
                        if (MessageBox.Show(this, Properties.Resources.msg_ConfTakeOutResumeData_Project, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }
            }

            // A new take-out discards the previous resume state: it deletes the resume file and
            // nulls the data before the dialog opens. Afterwards, TakeoutContinueVisible reads the
            // file again to decide whether the resume link should show.
            using (fol_kanri.DataTakeOut dataTakeOut = new fol_kanri.DataTakeOut())
            {
                // The 'as' cast gives null when the selected node's tag is not a TreePrjData.
                model.PrjData = this.treeViewProject.SelectedNode.Tag as TreePrjData;
                model.UserId = Class_fuc._WebApi.LoginId;
                model.Mode = fol_kanri.DataTakeOutModel.ActionMode.New;
                model.DeleteTakeOutResumeDataFileXml();
                model.TakeOutResumeData = null;
                dataTakeOut.dataTakeOutModel = model;
                dataTakeOut.ShowDialog(this);
                TakeoutContinueVisible();
            }
        }


        /// <summary>
        /// 持ち出し再開ボタン表示ﾁｪｯｸ
        /// </summary>
        private void TakeoutContinueVisible()
        {
            //データ持ち出し再開ボタン表示ﾁｪｯｸ
            this.editProject.linkLabelTakeoutContinue.Visible = false;
            // The resume link is hidden first and shown only when a resume file exists whose user
            // id and project id both match the login and the current project. A file left by
            // another user, or for another project, keeps it hidden.
            fol_kanri.DataTakeOutModel model = new fol_kanri.DataTakeOutModel();
            model.ReadTakeOutResumeDataFileXml();
            if (model.TakeOutResumeData != null && (Class_fuc._WebApi.LoginId == model.TakeOutResumeData.UserId && _currentProject.Id == model.TakeOutResumeData.ProjectID))
            {
                this.editProject.linkLabelTakeoutContinue.Visible = true;
            }
        }

        /// <summary>
        /// 持ち出しロック解除表示ﾁｪｯｸ
        /// </summary>
        private void UnLockingVisible()
        {
            // Both controls are hidden first and then shown only for TS0 or TS6 holders, so a
            // later call with fewer rights hides them again.
            this.editProject.labelUnLockingTitle.Visible = false;
            this.editProject.linkLabelTakingRelease.Visible = false;
            if (Class_fuc._Auth_flg.TS0 || Class_fuc._Auth_flg.TS6)
            {
                this.editProject.labelUnLockingTitle.Visible = true;
                this.editProject.linkLabelTakingRelease.Visible = true;
            }
        }

        /// <summary>
        /// データ持ち出し再開
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelTakeoutContinue_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike a new take-out, the stored resume data is read and kept, the mode is
            // Continue, and the file is not deleted before the dialog opens.
            fol_kanri.DataTakeOutModel model = new fol_kanri.DataTakeOutModel();
            model.ReadTakeOutResumeDataFileXml();
            using (fol_kanri.DataTakeOut dataTakeOut = new fol_kanri.DataTakeOut())
            {
                model.PrjData = this.treeViewProject.SelectedNode.Tag as TreePrjData;
                model.UserId = Class_fuc._WebApi.LoginId;
                model.Mode = fol_kanri.DataTakeOutModel.ActionMode.Continue;
                dataTakeOut.dataTakeOutModel = model;
                dataTakeOut.ShowDialog(this);
                TakeoutContinueVisible();
            }
        }
        #endregion

        #region データ持ち出しロック解除
        /// <summary>
        /// データ持ち出しロック解除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelTakingRelease_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The lock-release dialog gets the selected project's data and the login id. Nothing
            // on this form is refreshed after it closes.
            using (fol_kanri.TakingRelease form = new fol_kanri.TakingRelease())
            {
                fol_kanri.TakingReleaseModel model = new fol_kanri.TakingReleaseModel();
                model.PrjData = this.treeViewProject.SelectedNode.Tag as TreePrjData;
                model.UserId = Class_fuc._WebApi.LoginId;
                form.takingReleaseModel = model;
                form.ShowDialog(this);
            }
        }
        #endregion

        #region 納品フォルダ追加・編集・削除

        /// <summary>
        /// メニューから納品フォルダ追加を選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_AddDeliveryFolder_Click(object sender, EventArgs e)
        {
            ShowAddDeliveryFolderPanel();
        }
        /// <summary>
        /// 納品フォルダ作成ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCreateDeliveryFolder_Click(object sender, EventArgs e)
        {
            // The node is built with image 7 before the server call but is added to the tree only
            // if AddDeliveryFolder succeeds, which also sets its Tag. The selection is set again
            // after ProjectTreeSort so the new folder ends up selected.
            TreeNode treeNode = new TreeNode(this.editProject.textBoxDeliveryFolderName.Text, 7, 7);
            if (AddDeliveryFolder(_currentProject.Id, this.editProject.textBoxDeliveryFolderName.Text, treeViewProject.SelectedNode, treeNode) == true)
            {
                treeViewProject.SelectedNode.Nodes.Add(treeNode);
                MessageBox.Show(this, Properties.Resources.msg_makeFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                this.treeViewProject.SelectedNode = treeNode;
                ProjectTreeSort();
                this.treeViewProject.SelectedNode = treeNode;
            }
        }
        // 納品フォルダを新規作成
        private bool AddDeliveryFolder(string prjId, string folderName, TreeNode prjNode, TreeNode node)
        {
            // Checks run in this order: empty name, then CheckAnyFolderName (which fills str with
            // the message to show), then a case-insensitive duplicate check against the selected
            // project's folders. With "Delivery" present, "delivery" is refused before any server
            // call.
            string str = "";
            if (string.IsNullOrEmpty(folderName))
            {
                MessageBox.Show(this, Properties.Resources.InputFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.editProject.textBoxFolderName.Focus();
                return false;
            }

            if (CloudClass.StringCheck.Instance.CheckAnyFolderName(folderName, ref str) == false)
            {
                MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.editProject.textBoxFolderName.Focus();
                return false;
            }
            // The caller passes the selected node as prjNode, so prjData here and prjTag below
            // refer to the same project node.
            TreePrjData prjData = treeViewProject.SelectedNode.Tag as TreePrjData;
            if (prjData.FolderList.Find(x => x.Name.ToLower() == folderName.ToLower()) != null)
            {
                MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // DoEvents lets the wait cursor paint before the blocking server call.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            try
            {
                TreePrjData prjTag = prjNode.Tag as TreePrjData;
                List<WebAPI.TerioFolder> folderList = new List<WebAPI.TerioFolder>();
                // Success needs three things: API error code 0, at least one folder returned, and
                // error code 0 on the first folder. Short-circuiting keeps folderList[0] from
                // being read on an empty list, and only the first folder is used.
                if ((_webApi.CreateDeliveryFolder(prjId, folderName, folderList).ErrorCode != 0) || folderList.Count() == 0 || (folderList[0].ErrorCode != 0))
                {
                    MessageBox.Show(this, Properties.Resources.msg_serverErr_addFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The folder goes into FolderList, and a TerioGroup with the same GroupId and name
                // goes into GroupList. Keeping the two in step lets the rename and delete methods
                // find the entries by Id and GroupId.
                folderList[0].ProjectId = prjId;
                prjTag.FolderList.Add(folderList[0]);
                WebAPI.TerioGroup group = new WebAPI.TerioGroup();
                group.ProjectID = prjId;
                group.Id = folderList[0].GroupId;
                group.Name = folderList[0].Name;
                prjTag.GroupList.Add(group);
                TreeFolderData prjFolder = new TreeFolderData(TreePrjNodeType.DeliveryFolder);
                node.Tag = prjFolder;
                node.ImageIndex = 7;
                node.SelectedImageIndex = 7;
                prjFolder.Folder = folderList[0];
                prjFolder.GroupId = group.Id;
            }
            catch
            {
                // Any exception in the block, including a null tag cast, is reported as a server
                // add-folder error and returns false.
                MessageBox.Show(this, Properties.Resources.msg_serverErr_addFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            // The change flag is set only when the edited project is UsedProjectId. The rename and
            // delete methods do the same.
            if (UsedProjectId == prjData.Project.Id)
            {
                _usedProjectChanged = true;
            }
            return true;
        }
        /// <summary>
        /// メニューから納品フォルダ編集を選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_EditDeliveryFolder_Click(object sender, EventArgs e)
        {
            // TreeNode.BeginEdit requires LabelEdit to be enabled on the TreeView, so it is turned
            // on first.
            this.treeViewProject.LabelEdit = true;
            this.treeViewProject.SelectedNode.BeginEdit();
        }
        // フォルダ名をチェック、変更
        private bool EditDeliveryFolder(string newName)
        {
            // Validation matches AddDeliveryFolder but checks the parent project's folders, since
            // the selected node is the folder itself. That list includes the folder being renamed,
            // so "Docs" to "docs" is refused as a duplicate.
            string str = "";
            if (string.IsNullOrEmpty(newName))
            {
                MessageBox.Show(this, Properties.Resources.InputFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (CloudClass.StringCheck.Instance.CheckAnyFolderName(newName, ref str) == false)
            {
                MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            TreePrjData prjData = this.treeViewProject.SelectedNode.Parent.Tag as TreePrjData;
            WebAPI.TerioFolder folder = prjData.FolderList.Find(x => x.Name.ToLower() == newName.ToLower());
            if (folder != null)
            {
                MessageBox.Show(this, Properties.Resources.msg_nameOrverlap, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            TreeFolderData folderTag = this.treeViewProject.SelectedNode.Tag as TreeFolderData;
            // The server rename uses the folder's GroupId and old name. On error it returns false
            // with no message, and nothing local has changed yet.
            if (TCWebAPI.WebApi.IsApiResultError(_webApi.RenameDeliveryFolder(folderTag.Folder.GroupId, folderTag.Folder.Name, newName, null)))
            {
                return false;
            }
            // Three local copies are renamed: the tag's folder, the GroupList entry with the tag's
            // GroupId, and the FolderList entry with the same folder Id. ShowGroupLabel then
            // redraws the label.
            folderTag.Folder.Name = newName;
            //グループ名変更
            WebAPI.TerioGroup group = (this.treeViewProject.SelectedNode.Parent.Tag as TreePrjData).GroupList.Find(x => x.Id == folderTag.GroupId);
            if (group != null)
            {
                group.Name = newName;
            }
            folder = prjData.FolderList.Find(x => x.Id == folderTag.Folder.Id);
            if (folder != null)
            {
                folder.Name = newName;
            }
            ShowGroupLabel();
            if (this.UsedProjectId == prjData.Project.Id)
            {
                _usedProjectChanged = true;
            }
            return true;
        }
        /// <summary>
        /// メニューから納品フォルダ削除を選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_DeleteDeliveryFolder_Click(object sender, EventArgs e)
        {
            DeleteDeliveryFolder();
        }
        // 納品フォルダを削除
        private bool DeleteDeliveryFolder()
        {
            // Deletion steps run in order: confirm, list the managed raw data in the folder's
            // group, delete it, remove the folder's users with DeleteAllFoldereUser, then delete
            // the folder on the server. Every failure returns false before the local lists or the
            // tree are touched.
            if (MessageBox.Show(this, Properties.Resources.msg_delUserFolder, Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation)
                != DialogResult.OK)
            {
                return false;
            }
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // prjData is read before the try so the UsedProjectId check after finally can use it.
            TreePrjData prjData = this.treeViewProject.SelectedNode.Parent.Tag as TreePrjData;
            try
            {
                TreeFolderData folderData = this.treeViewProject.SelectedNode.Tag as TreeFolderData;
                TCWebAPI.WebApiRetern ret;
                List<WebAPI.TerioRawData> rawDataList = new List<WebAPI.TerioRawData>();
                ret = _webApi.GetRawData(_currentProject.Id, folderData.Folder.GroupId, null, null, WebAPI.TerioRawData.ManageMode.ON, rawDataList);
                if (ret.IsError())
                {
                    // The server return code is added in parentheses, for example the file-list
                    // error text followed by "(5)".
                    string str = Properties.Resources.err_GetFileList + "(" + ret.RetCode.ToString() + ")";
                    MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (rawDataList.Count > 0)
                {
                    List<string> idList = WebAPI.TerioRawData.GetRawDataIdList(rawDataList);
                    ret = _webApi.DeleteRawData(idList, WebAPI.TerioRawData.ManageMode.ON, rawDataList);
                    if (ret.IsError())
                    {
                        string str = Properties.Resources.err_DeleteFile + "(" + ret.RetCode.ToString() + ")";
                        MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                //納品フォルダにチェックが入ったままの人は納品フォルダを削除する前に解除に行く
                if (!DeleteAllFoldereUser())
                {
                    MessageBox.Show(this, Properties.Resources.msg_serverErr_deluser, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                ret = _webApi.DeleteDeliveryFolder(folderData.Folder.GroupId, null);
                if (ret.IsError())
                {
                    string str = Properties.Resources.err_DeleteDeliveryFolfer + "(" + ret.RetCode.ToString() + ")";
                    MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The folder is removed by Id, its group by the tag's GroupId, and its node from
                // the parent project node.
                prjData.FolderList.RemoveAll(x => x.Id == folderData.Folder.Id);
                prjData.GroupList.RemoveAll(x => x.Id == folderData.GroupId);
                this.treeViewProject.SelectedNode.Parent.Nodes.Remove(this.treeViewProject.SelectedNode);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            if (this.UsedProjectId == prjData.Project.Id)
            {
                _usedProjectChanged = true;
            }
            return true;
        }
        // プロジェクトの納品フォルダを削除
        private bool DeleteDeliveryFolder(string projectId)
        {
            // This project-wide variant asks for no confirmation. It deletes all managed raw data
            // in the project (group passed as null), takes the root folders, removes users from
            // the delivery groups, deletes all delivery groups in one call, and then prunes the
            // delivery nodes from the tree.
            TCWebAPI.WebApiRetern ret;
            List<WebAPI.TerioRawData> rawDataList = new List<WebAPI.TerioRawData>();
            ret = _webApi.GetRawData(projectId, null, null, null, WebAPI.TerioRawData.ManageMode.ON, rawDataList);
            if (ret.IsError())
            {
                string str = Properties.Resources.err_GetFileList + "(" + ret.RetCode.ToString() + ")";
                MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (rawDataList.Count > 0)
            {
                List<string> idList = WebAPI.TerioRawData.GetRawDataIdList(rawDataList);
                ret = _webApi.DeleteRawData(idList, WebAPI.TerioRawData.ManageMode.ON, rawDataList);
                if (ret.IsError())
                {
                    string str = Properties.Resources.err_DeleteFile + "(" + ret.RetCode.ToString() + ")";
                    MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            List<WebAPI.TerioFolder> folderList = new List<WebAPI.TerioFolder>();
            ret = Class_fuc._WebApi.SearchFolderRoot(projectId, WebAPI.TerioFolder.WithRawData.ON, folderList);
            if (ret.IsError())
            {
                string str = Properties.Resources.err_GetGroupList + "(" + ret.RetCode.ToString() + ")";
                MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Only delivery folders are kept. If none remain, member and folder deletion are
            // skipped, but the tree is still pruned.
            folderList.RemoveAll(x => x.Type != WebAPI.TerioFolder.FolderType.Delivery);
            if (folderList.Count > 0)
            {
                foreach (var user in this._allUserList)
                {
                    // A user's folders are the delivery folders whose GroupId is in that user's
                    // GroupId collection. For a user in g1 and g3, with delivery folders in g1 and
                    // g2, only g1 is processed.
                    List<WebAPI.TerioFolder> folders = folderList.FindAll(x => user.GroupId.Any(y => x.Type == WebAPI.TerioFolder.FolderType.Delivery && y == x.GroupId));
                    if (folders != null)
                    {
                        foreach (WebAPI.TerioFolder folder in folders)
                        {
                            // Each user is removed from the group by ContractorId. The first
                            // failure shows its message and leaves the inner loop.
                            ret = Class_fuc._WebApi.DeleteFolderMember(folder.GroupId, user.ContractorId, null);
                            if (ret.IsError())
                            {
                                string str = Properties.Resources.err_DeleteUserInFolder + "(" + ret.RetCode.ToString() + ")";
                                MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        if (ret.IsError())
                        {
                            break;
                        }
                    }
                }
                // Checked after the user loop. ret holds the result of the last DeleteFolderMember
                // call, or the SearchFolderRoot result when no removal ran. The breaks leave both
                // loops on the first failure.
                if (ret.IsError())
                {
                    return false;
                }
                // Every remaining delivery folder's group id is collected and deleted in one
                // server call.
                var groupIdList = WebAPI.TerioFolder.GetGroupIdList(folderList);
                if (groupIdList.Count > 0)
                {
                    ret = Class_fuc._WebApi.DeleteDeliveryFolder(groupIdList, null);
                    if (ret.IsError())
                    {
                        string str = Properties.Resources.err_DeleteDeliveryFolfer + "(" + ret.RetCode.ToString() + ")";
                        MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            // Only the root's direct children are searched, and non-project tags are skipped by
            // the null check. The index runs backwards so RemoveAt does not shift nodes still to
            // be visited. With three children, removing index 2 and then 0 works.
            foreach (TreeNode prjNode in this.treeViewProject.Nodes[0].Nodes)
            {
                TreePrjData prjData = prjNode.Tag as TreePrjData;
                if (prjData != null && prjData.Project.Id == projectId)
                {
                    for (int i = prjNode.Nodes.Count - 1; i >= 0; i--)
                    {
                        TreeFolderData folderData = prjNode.Nodes[i].Tag as TreeFolderData;
                        if (folderData != null && folderData.Folder != null && folderData.Folder.Type == WebAPI.TerioFolder.FolderType.Delivery)
                        {
                            prjData.FolderList.Remove(folderData.Folder);
                            prjData.GroupList.RemoveAll(x => x.Id == folderData.Folder.GroupId);
                            prjNode.Nodes.RemoveAt(i);
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region ユーザー一覧列幅保存
        /// <summary>
        /// ユーザー一覧列幅保存時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewFolderUser_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // The read-only column width is saved only while a user folder is selected and the
            // width is positive, so a zero-width column does not overwrite the stored value. A
            // node with a null Tag would throw on NodeType.
            TreeNode tn = this.treeViewProject.SelectedNode;
            if (tn != null && (tn.Tag as TreeBaseData).NodeType == TreePrjNodeType.UserFolder)
            {
                if (columnReadOnly.Width > 0)
                {
                    ProjectUserModel.Instance.ColumnReadOnlyWidth = columnReadOnly.Width;
                }
            }
        }
        #endregion

        /// <summary>
        /// Designer components are released only when disposing is true. base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
