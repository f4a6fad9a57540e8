/*
 * Drives the right-click menus of the cloud folder tree and file list, in-place file renaming, the
 * trash box actions and a few small dialogs and helpers. Each time a menu opens, its handler first
 * resets the menu items to defaults and then narrows them by the tree selection, the first
 * selected list row's Val_LViewFile tag, notSynchronism_flg, permission flags and pending uploads.
 * Change_contextMenuStrip_list and Change_contextMenuStrip_tree switch the same menus between a
 * trash box layout and the normal layout by toggling visibility. Renaming runs as textBoxFileName
 * edit, then Enter, Escape or a mouse wheel moves focus away, then textBoxFileName_Leave validates
 * the name and calls the rename web API. Trash actions and renames use pauseAutoUpdate_flg and the
 * cursor around their web API calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WebAPI;
using TCWebAPI;
using DalroVik.fol_main;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// Runs every time the list menu opens, so each item's Enabled state is rebuilt from
        /// scratch rather than kept from the previous opening. The decisions based on the current
        /// selection run first, and the permission and pending-upload checks at the end run last,
        /// so those checks override anything the selection branches enabled.
        /// </summary>
        private void contextMenuStrip_list_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Starting state: add, delete and rename are on, while the copy and take-out or
            // register items are off until a branch below turns them on.
            this.toolStripMenuItem_list_fileAdd.Enabled = true;
            this.toolStripMenuItem_list_fileDel.Enabled = true;
            this.toolStripMenuItem_list_fileReNM.Enabled = true;

            this.toolStripMenuItem_copyOtherPrj.Enabled = false;
            this.toolStripMenuItem_copyPass.Enabled = false;
            this.toolStripMenuItem_copyScheme.Enabled = false;

            this.toolStripMenuItem_tcTakeout.Enabled = false;
            this.toolStripMenuItem_tcRegist.Enabled = false;

            #region URLスキームの設定に応じて、「URLスキーム」を非表示にする

            //URLスキーム設定がOFFなら、ポップアップメニューの「URLスキーム」を非表示にする。
            if (!Server.ServerInfo.Instance.FindOption("UrlScheme"))
            {
                // This handler only hides these items; they are made visible again only by
                // Change_contextMenuStrip_list in normal mode.
                this.toolStripSeparator4.Visible = false;
                this.toolStripMenuItem_copyPass.Visible = false;
                this.toolStripMenuItem_copyScheme.Visible = false;
            }

            #endregion

            #region 各種メニューの活性・非活性の制御
            #region 「フォルダ追加」「フォルダ削除」「名称変更」メニューの制御
            // With no tree node selected, add, delete and rename all stay disabled, and nothing
            // below enables any other item except through the permission and wait checks, which
            // only disable.
            if (this.treeView_cloud.SelectedNode == null)
            {
                this.toolStripMenuItem_list_fileAdd.Enabled = false;
                this.toolStripMenuItem_list_fileDel.Enabled = false;
                this.toolStripMenuItem_list_fileReNM.Enabled = false;
            }
            else
            {
                //Rootを右クリックした場合、「追加」「削除」「名称変更」はメニューを非活性にする。
                if (this.treeView_cloud.SelectedNode == this.treeView_cloud.Nodes[0])
                {
                    // The root node is the project itself, so its list rows are the top-level
                    // folders, and the file operations do not apply there.
                    this.toolStripMenuItem_list_fileAdd.Enabled = false;
                    this.toolStripMenuItem_list_fileDel.Enabled = false;
                    this.toolStripMenuItem_list_fileReNM.Enabled = false;

                    // 2023/05/29 ファイル一覧が表示されているときは、右クリックメニューを表示する。
                    // 2023/06/01 ファイル一覧が表示されているときもフォルダメニュー（パス、URLスキームのコピー）を有効とする。
                    if (this.listView_cloud.SelectedItems.Count == 1 && this.notSynchronism_flg)
                    {
                        // Only the first selected row is inspected, and the branch is reached only
                        // when exactly one row is selected while notSynchronism_flg is set.
                        Class_cls.Val_LViewFile tag = (Class_cls.Val_LViewFile)this.listView_cloud.SelectedItems[0].Tag;
                        if (tag.LstClass == "1")
                        {
                            // The selected folder row is matched to a child tree node by id; copy
                            // is allowed only if that folder is not a Delivery folder and its id
                            // is not TRASH_BOX.
                            foreach (TreeNode child in treeView_cloud.SelectedNode.Nodes)
                            {
                                if ((child.Tag as TerioFolder).Id == tag.FoldeID && (child.Tag as TerioFolder).Type != TerioFolder.FolderType.Delivery && tag.FoldeID != "TRASH_BOX")
                                {
                                    this.toolStripMenuItem_copyPass.Enabled = true;
                                    this.toolStripMenuItem_copyScheme.Enabled = true;
                                    break;
                                }
                            }
                         }
                    }
                }
                else //Rootの右クリックメニュー以外の場合の制御
                {
                    // The node path without the project part, with backslashes turned into slashes
                    // (A\B becomes A/B), is looked up by Name in the folder list; if no folder
                    // matches, adding a file is not offered.
                    string folderPath = RemoveProjectName(this.treeView_cloud.SelectedNode.FullPath).Replace("\\", "/");
                    TerioFolder item = Class_fuc.GetFolder_lst().Find(delegate(TerioFolder x) { return x.Name == folderPath; });
                    if (item == null)
                    {
                        this.toolStripMenuItem_list_fileAdd.Enabled = false;
                    }

                    // All decisions below use only the first selected row's tag, even when several
                    // rows are selected.
                    if (this.listView_cloud.SelectedItems.Count > 0) //選択されたアイテム（ファイル）が１個以上のとき
                    {
                        //選択されたアイテムのTagから属性を取得し、リネームメニュー等の制御を行う

                        Class_cls.Val_LViewFile tag = (Class_cls.Val_LViewFile)this.listView_cloud.SelectedItems[0].Tag;
                        if (tag.LstClass == "0") //ファイルデータが選択された時
                        {

                            //あり得る状態（アップロードまだなら属性：新規、それ以外：標準 が返される）
                            // - 含PDFファイルの「更新中」→標準
                            // - （含PDFファイル以外の）「更新中」→新規
                             if (tag.FState_flg != CloudClass.ListViewFileState.NEW)
                            { //（含PDFファイルの）更新中以外の時
                                // Any state other than NEW leaves delete and add as they were but
                                // blocks renaming.
                                this.toolStripMenuItem_list_fileReNM.Enabled = false;
                            }
                            else
                            { //含PDFファイルの「更新中」を除いた状態

                                //Raw Data以外の場合のみコピー・一時取出しを有効とする。
                                if (!tag.IsRawData)
                                {
                                    // Example: with one non-raw NEW file selected and
                                    // notSynchronism_flg true, copy path, copy scheme and take-out
                                    // are enabled; with two such files selected, only take-out is
                                    // enabled.
                                    if (this.notSynchronism_flg)
                                    {
                                        if (this.listView_cloud.SelectedItems.Count == 1)
                                        {
                                            this.toolStripMenuItem_copyPass.Enabled = true;
                                            this.toolStripMenuItem_copyScheme.Enabled = true;

                                            this.toolStripMenuItem_tcTakeout.Enabled = true;
                                        }
                                        else if (this.listView_cloud.SelectedItems.Count > 1)
                                        {
                                            this.toolStripMenuItem_tcTakeout.Enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                        else //フォルダデータだった場合の制御
                        {
                            // Folder rows in the list can never be renamed or deleted from this
                            // menu.
                            this.toolStripMenuItem_list_fileReNM.Enabled = false;
                            this.toolStripMenuItem_list_fileDel.Enabled = false;
                            // A single folder row also gets copy to another project, copy path and
                            // copy scheme; when several folder rows are selected, only take-out is
                            // enabled.
                            if (this.listView_cloud.SelectedItems.Count == 1 && !tag.IsRawData && this.notSynchronism_flg)
                            {
                                this.toolStripMenuItem_copyOtherPrj.Enabled = true;  //2022/05/09 フォルダデータなら他プロジェクトにコピーをできるように変更
                                this.toolStripMenuItem_copyPass.Enabled = true;
                                this.toolStripMenuItem_copyScheme.Enabled = true;

                                this.toolStripMenuItem_tcTakeout.Enabled = true;    // 2022/05/24 ソフトインストール完了により「一時取出し」を有効化する。
                            }
                            else if (this.listView_cloud.SelectedItems.Count > 0 && !tag.IsRawData && this.notSynchronism_flg)
                            {
                                // Reached when more than one row is selected, because the branch
                                // above already took the single-row case.
                                this.toolStripMenuItem_tcTakeout.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        // With nothing selected in the list, only registering into the current
                        // folder can be offered, and only if the folder type is neither Delivery
                        // nor Trash.
                        this.toolStripMenuItem_list_fileReNM.Enabled = false;
                        this.toolStripMenuItem_list_fileDel.Enabled = false;

                        if ((this.treeView_cloud.SelectedNode.Tag as TerioFolder).Type != TerioFolder.FolderType.Delivery
                            && (this.treeView_cloud.SelectedNode.Tag as TerioFolder).Type != TerioFolder.FolderType.Trash)
                        {
                            this.toolStripMenuItem_tcRegist.Enabled = true;
                        }
                    }
                }
            }
            #endregion

            #region 権限で拒否されている場合はブロックする

            // Take-out stays available if any one of TS0, TS0P or TS6 is granted; it is disabled
            // only when all three are missing.
            if (!Class_fuc._Auth_flg.TS0 && !Class_fuc._Auth_flg.TS0P && !Class_fuc._Auth_flg.TS6)
            {
                this.toolStripMenuItem_tcTakeout.Enabled = false;
            }
            if (!Class_fuc._Auth_flg.TS1)
            {
                this.toolStripMenuItem_tcRegist.Enabled = false;
            }

            #endregion

            //一時取出し・一時登録メニューも、WaitFileが空になるまで非活性とする
            if (this.isNoneWaitFile())
            {
                // When isNoneWaitFile returns true, both items are disabled regardless of any
                // earlier decision.
                this.toolStripMenuItem_tcTakeout.Enabled = false;
                this.toolStripMenuItem_tcRegist.Enabled = false;
            }

            #endregion
        }

        /// <summary>
        /// Commits an in-place rename when the edit box loses focus; folder rows (LstClass "1") and
        /// rows without a tag skip everything and only hide the box. The new name must pass, in
        /// order: Path.GetExtension, a check for slash, colon and backslash, non-empty,
        /// CheckFileName on the base name, an unchanged extension, and then the duplicate and trash
        /// box checks.
        /// </summary>
        private void textBoxFileName_Leave(object sender, System.EventArgs e)
        {
            string message = "";
            if (this.CurrentRow.Tag != null)
            {
                Class_cls.Val_LViewFile tag = (Class_cls.Val_LViewFile)this.CurrentRow.Tag;
                string newName = this.textBoxFileName.Text;
                string oldFileName = this.oldFileName;
                // File rows only; folder rows fall through to hiding the edit box with their text
                // unchanged.
                if (tag.LstClass != "1")
                {
                    string newExt = "";
                    string oldExt = "";
                    bool nameOk = true;
                    // Path.GetExtension throws on characters it does not accept in a path, and
                    // that case is treated like the forbidden characters below.
                    try
                    {
                        newExt = Path.GetExtension(newName).ToLower();
                        oldExt = Path.GetExtension(oldFileName).ToLower();
                    }
                    catch
                    {
                        nameOk = false;
                    }

                    // Slash, colon and backslash would make the name read as a path, so any of
                    // them rejects the name.
                    if (newName.IndexOf("/") != -1)
                    {
                        nameOk = false;
                    }
                    if (newName.IndexOf(":") != -1)
                    {
                        nameOk = false;
                    }
                    if (newName.IndexOf(@"\") != -1)
                    {
                        nameOk = false;
                    }

                    // All the character and extension-parse failures above produce a single error
                    // dialog listing the rejected name.
                    if (!nameOk)
                    {
                        List<string> lstStr = new List<string>();
                        lstStr.Add(newName);
                        this.show_msg_errornm(lstStr);
                    }

                    // An empty name is rejected without any message, and the edit box simply
                    // closes.
                    if (nameOk)
                    {
                        if (string.IsNullOrEmpty(newName))
                        {    //空文字だった場合の制御
                            nameOk = false;
                        }
                        else if (!CloudClass.StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(newName), ref message))
                        {

                            // CheckFileName receives only the part before the extension, so the
                            // extension itself is not validated here.
                            nameOk = false;
                            List<string> lstStr = new List<string>();
                            lstStr.Add(newName);
                            this.show_msg_errornm(lstStr);
                        }
                        else if (newExt != oldExt)
                        {   //拡張子付きファイル名へのリネームの場合に、（大文字と小文字の違いを考慮しない）拡張子の一致を確認するロジック
                            // Both extensions were lowercased, so a.PDF to b.pdf passes, while
                            // a.pdf to b.txt or to b (extension "") is rejected.
                            nameOk = false;
                            MessageBox.Show(this, Class_MSG.msgLst.err_fileExt_err, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else //その他の場合の検証
                        {
                            // A duplicate display name clears nameOk, yet the trash-box check below
                            // still runs. Both checks must pass before the rename is attempted.
                            foreach (Class_cls.Val_LViewFile file2 in Get_ListFiles_all(false))
                            {
                                // Compares with every file's display name exactly, so a name that
                                // differs only in letter case does not count as a duplicate here.
                                if (file2.DispFileNM == newName)
                                {
                                    nameOk = false;
                                    break;
                                }
                            }

                            // v2 is a copy of tag (a struct) that carries the new name for the
                            // trash box check; the row's tag keeps the old name.
                            Class_cls.Val_LViewFile v2 = tag;
                            v2.OrgFileNM = newName;
                            v2.DispFileNM = newName;
                            v2.FilePath = v2.FolderPath + "/" + v2.DispFileNM;

                            List<Class_cls.Val_LViewFile> lst = new List<Class_cls.Val_LViewFile>();
                            lst.Add(v2);

                            // The server checks whether a file with the new path already exists in
                            // the trash box; any error shows its message and blocks the rename.
                            WebApiRetern apiret = Class_fuc.IsExistsFileInTrashBox(Class_fuc.GetProjectID(), lst);
                            if (!apiret.NoError())
                            {
                                MessageBox.Show(this, apiret.CustomErrorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                nameOk = false;
                            }
                        }
                        if (nameOk)
                        {
                            // The selected tree node's Name is passed as the folder id of the
                            // folder holding the row.
                            string folderId = treeView_cloud.SelectedNode.Name;
                            string projectId = Class_fuc.GetProjectID();
                            // The old name for the non-raw API comes from the row's FilePath,
                            // which still holds the old name.
                            string orgFileName = Path.GetFileNameWithoutExtension(tag.FilePath);
                            string errorMessage = "";
                            // Holds off the automatic list refresh while the rename call runs and
                            // is cleared again after either outcome.
                            pauseAutoUpdate_flg = true;


                            //Raw Dataは別のWEBAPIを使う。
                            bool ret;
                            // Raw data is renamed by file id with the full old and new names,
                            // while other files go by project, folder and old base name; both
                            // receive the shared wait list by ref, and the non-raw call also
                            // receives handle_lst.
                            if (tag.IsRawData)
                            {
                                ret = Class_fuc.Set_RenameRawData(folderId, tag.FileId, oldFileName, newName, ref waitFile_lst, ref errorMessage);
                            }
                            else
                            {
                                ret = Class_fuc.Set_RenameFile(projectId, folderId, orgFileName, newName, ref handle_lst, ref waitFile_lst, ref errorMessage);
                            }

                            // On success the cell takes the new text and View_List refreshes the
                            // list; on failure the cell gets its old name back.
                            if (ret)
                            {
                                this.CurrentColumn.Text = this.textBoxFileName.Text;
                                this.View_List();
                            }
                            else
                            {
                                // If the API gave no message, a generic rename error text is shown
                                // instead.
                                this.CurrentColumn.Text = this.oldFileName;
                                MessageBox.Show(this,
                                     string.IsNullOrEmpty(errorMessage) ? Class_MSG.msgLst.rename_Error("") : errorMessage
                                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            pauseAutoUpdate_flg = false;
                        }
                    }
                }
            }
            // Runs on every path, including rejected names and folder rows, so the edit box never
            // stays visible after it loses focus.
            this.textBoxFileName.Visible = false;
        }
        /// <summary>
        /// Enter and Escape both finish the edit by moving focus to the list, which raises the
        /// Leave handler above.
        /// </summary>
        private void textBoxFileName_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Enter keeps the typed text, so Leave tries the rename; Handled stops the text
                // box from processing the key itself.
                case '\r':
                    this.listView_cloud.Focus();
                    e.Handled = true;
                    break;

                // Escape first puts the cell's current text back into the box, so Leave sees the
                // unchanged name rather than the typed one.
                case '\x1b':
                    this.textBoxFileName.Text = this.CurrentColumn.Text;
                    this.listView_cloud.Focus();
                    e.Handled = true;
                    break;
            }
        }
        /// <summary>
        /// Scrolling while the edit box is shown moves focus to the list, which ends the edit
        /// through the Leave handler.
        /// </summary>
        protected virtual void listView_cloud_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.textBoxFileName.Visible)
            {
                this.listView_cloud.Focus();
            }
        }

        //新規フォルダ、新規ファイルの一時無効化
        private void EnableAddBtn(bool enable)
        {
            //enable がtrueだとしても、PJE直下での「新規フォルダ」ないし「新規ファイル」だけは「なし」とする
            this.button_list_addFol.Enabled = false;
            // Both buttons start disabled and are turned on only when enable is true, a node is
            // selected and its path matches a known folder.
            this.button_list_addFil.Enabled = false;

            //WaitFile（アップロード待ち受け、アップロード応答待ち受け）に要素がある場合、または、ファイル関連Ｗｅｂ APIの実行中は、「新規フォルダ」「新規ファイル」は入力不可となる。
            if (enable && (this.treeView_cloud.SelectedNode != null))
            {
                // 2022/06/02 右側の検索リストの間違いを修正
                string folderPath = RemoveProjectName(this.treeView_cloud.SelectedNode.FullPath).Replace("\\", "/");
                // Uses the same path conversion and lookup by Name as the list menu; a node whose
                // path is not in the folder list, such as the root, keeps both buttons off.
                TerioFolder item = Class_fuc.GetFolder_lst().Find(delegate(TerioFolder x) { return x.Name == folderPath; });
                if (item != null)
                {
                    this.button_list_addFol.Enabled = true;
                    this.button_list_addFil.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree menu state on each opening. Unlike the list menu, it has no permission
        /// or wait-file checks.
        /// </summary>
        private void contextMenuStrip_tree_Opening(object sender, CancelEventArgs e)
        {
            #region 各種メニューの活性・非活性の制御
            // With no selection, or with the root selected, add, delete and rename are all off.
            if (this.treeView_cloud.SelectedNode == null)
            {
                this.toolStripMenuItem_tree_folderAdd.Enabled = false;
                this.toolStripMenuItem_tree_folderDel.Enabled = false;
                this.ToolStripMenuItem_tree_rename.Enabled = false;
            }
            else
            {
                //Rootを右クリックした場合、「追加」「削除」「名称変更」はメニューを非活性にする。
                if (this.treeView_cloud.SelectedNode == this.treeView_cloud.Nodes[0])
                {
                    this.toolStripMenuItem_tree_folderAdd.Enabled = false;
                    this.toolStripMenuItem_tree_folderDel.Enabled = false;
                    this.ToolStripMenuItem_tree_rename.Enabled = false;
                }
                else //Rootの右クリックメニュー以外の場合の制御
                {
                    // All three are switched on first, and the checks below can only switch them
                    // off.
                    this.toolStripMenuItem_tree_folderAdd.Enabled = true;
                    this.toolStripMenuItem_tree_folderDel.Enabled = true;
                    this.ToolStripMenuItem_tree_rename.Enabled = true;

                    // 2022/06/02 右側の検索リストの間違いを修正
                    string folderPath = RemoveProjectName(this.treeView_cloud.SelectedNode.FullPath).Replace("\\", "/");
                    TerioFolder item = Class_fuc.GetFolder_lst().Find(delegate(TerioFolder x) { return x.Name == folderPath; });
                    // For a node whose path is not in the folder list, add and rename are turned
                    // off and the method returns, so delete stays enabled and the direct-child
                    // check below is skipped.
                    if (item == null)
                    {
                        this.toolStripMenuItem_tree_folderAdd.Enabled = false;
                        this.ToolStripMenuItem_tree_rename.Enabled = false;
                        return;
                    }

                    //DB-7788:[v1連携]プロジェクト直下のフォルダが削除できる
                    //treeViewの最上階ルートの直下だけは削除メニューを常に制御する
                    foreach (TreeNode item2 in treeView_cloud.Nodes[0].Nodes)
                    {
                        // Direct children of the root cannot be deleted or renamed. For example,
                        // Proj\A only allows adding, while Proj\A\B allows all three.
                        if (this.treeView_cloud.SelectedNode == item2)
                        {
                            this.toolStripMenuItem_tree_folderDel.Enabled = false;
                            this.ToolStripMenuItem_tree_rename.Enabled = false;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// ゴミ箱の右クリックメニューを表示させるための制御
        /// </summary>
        /// <param name="mode"></param>
        private void Change_contextMenuStrip_list(ContextMenuStrip_list_Mode mode)
        {
            // Trash box mode hides the add, rename, delete, server, viewer, sort, log and copy
            // items and shows only restore and permanent delete; the other mode does the reverse.
            if (mode == ContextMenuStrip_list_Mode.TrashBox)
            {
                //ゴミ箱で不要なメニュー
                this.toolStripMenuItem_list_fileAdd.Visible = false;
                this.toolStripMenuItem_list_fileReNM.Visible = false;
                this.toolStripMenuItem_list_fileDel.Visible = false;
                this.toolStripSeparator_list_sep1.Visible = false;

                this.toolStripMenuItem_list_serverSynchronism.Visible = false;
                this.toolStripMenuItem_list_serverUpload.Visible = false;
                this.toolStripMenuItem_list_serverDownload.Visible = false;
                this.toolStripSeparator_list_sep2.Visible = false;

                this.toolStripMenuItem_list_viewer.Visible = false;
                this.toolStripMenuItem_list_sort.Visible = false;
                this.変換ログToolStripMenuItem.Visible = false;

                this.toolStripSeparator4.Visible = false;   //コピー
                this.toolStripMenuItem_copyPass.Visible = false;
                this.toolStripMenuItem_copyScheme.Visible = false;
                this.toolStripSeparator_list_sep3.Visible = false;

                //ゴミ箱で必要なメニュー
                this.toolStripMenuItem_list_fileRecover.Visible = true;
                this.toolStripMenuItem_list_fileDelTrash.Visible = true;
            }
            else
            {
                //ゴミ箱で不要なメニュー
                this.toolStripMenuItem_list_fileAdd.Visible = true;
                // Restores the items of the normal layout, including the copy items the list menu
                // opening may have hidden for the URL scheme option.
                this.toolStripMenuItem_list_fileReNM.Visible = true;
                this.toolStripMenuItem_list_fileDel.Visible = true;
                this.toolStripSeparator_list_sep1.Visible = true;

                this.toolStripMenuItem_list_serverSynchronism.Visible = true;
                this.toolStripMenuItem_list_serverUpload.Visible = true;
                this.toolStripMenuItem_list_serverDownload.Visible = true;
                this.toolStripSeparator_list_sep2.Visible = true;

                this.toolStripMenuItem_list_viewer.Visible = true;
                this.toolStripMenuItem_list_sort.Visible = true;
                this.変換ログToolStripMenuItem.Visible = true;

                this.toolStripSeparator4.Visible = true;
                this.toolStripMenuItem_copyPass.Visible = true;
                this.toolStripMenuItem_copyScheme.Visible = true;
                this.toolStripSeparator_list_sep3.Visible = false;

                //ゴミ箱で必要なメニュー
                this.toolStripMenuItem_list_fileRecover.Visible = false;
                this.toolStripMenuItem_list_fileDelTrash.Visible = false;
            }
        }

        /// <summary>
        /// Switches the tree menu between the trash layout and the normal layout.
        /// </summary>
        private void Change_contextMenuStrip_tree(ContextMenuStrip_tree_Mode mode)
        {
            // In trash mode only the empty-trash item is left visible, together with the take-out
            // and register items hidden as well.
            if (mode == ContextMenuStrip_tree_Mode.TrashBox)
            {
                this.toolStripMenuItem_tree_folderAdd.Visible = false;
                this.toolStripSeparator_tree_sep1.Visible = false;
                this.toolStripMenuItem_tree_folderDel.Visible = false;
                this.ToolStripMenuItem_tree_rename.Visible = false;
                this.ToolStripMenuItem_tree_property.Visible = false;
                this.toolStripSeparator5.Visible = false;
                this.toolStripMenuItem_copyOtherPrj.Visible = false;

                this.ToolStripMenuItem_tree_cleanUpTrash.Visible = true;

                this.toolStripMenuItem_tcTakeout.Visible = false;
                this.toolStripMenuItem_tcRegist.Visible = false;
            }
            else
            {
                this.toolStripMenuItem_tree_folderAdd.Visible = true;
                this.toolStripSeparator_tree_sep1.Visible = true;
                this.toolStripMenuItem_tree_folderDel.Visible = true;
                this.ToolStripMenuItem_tree_rename.Visible = true;
                this.ToolStripMenuItem_tree_property.Visible = false;
                this.toolStripSeparator5.Visible = true;
                this.toolStripMenuItem_copyOtherPrj.Visible = true;

                this.ToolStripMenuItem_tree_cleanUpTrash.Visible = false;

                this.toolStripMenuItem_tcTakeout.Visible = true;
                this.toolStripMenuItem_tcRegist.Visible = true;
            }
        }

        /// <summary>
        /// Returns the tags of the selected rows in list order, skipping rows without a tag, or an
        /// empty list when nothing is selected.
        /// </summary>
        private List<Class_cls.Val_LViewFile> Get_ListFiles_selectTrash()
        {
            List<Class_cls.Val_LViewFile> ret = new List<Class_cls.Val_LViewFile>();
            if (this.listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem item in this.listView_cloud.Items)
                {
                    // Each tag is unboxed into a Val_LViewFile that is added to the result.
                    if (item.Selected && item.Tag != null)
                    {
                        Class_cls.Val_LViewFile v = (Class_cls.Val_LViewFile)item.Tag;
                        ret.Add(v);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Permanently deletes the selected trash rows after a Yes/No confirmation, then refreshes
        /// the list.
        /// </summary>
        private void toolStripMenuItem_list_fileDelTrash_Click(object sender, EventArgs e)
        {
            #region --------WebApi利用-------

            try
            {
                List<Class_cls.Val_LViewFile> files = this.Get_ListFiles_selectTrash();
                if (files.Count > 0)
                {
                    if (MessageBox.Show(this, DalroVik.Properties.Resources.msg_ConfDeleteFromTrash, Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string projId = Class_fuc.GetProjectID();
                        List<string> lstFolderId = new List<string>();
                        List<string> lstFileId = new List<string>();
                        // The two id lists are built in the same order, so index i of each belongs
                        // to the same file.
                        foreach (Class_cls.Val_LViewFile file in files)
                        {
                            lstFolderId.Add(file.FoldeID);
                            lstFileId.Add(file.FileId);
                        }

                        this.Cursor = Cursors.WaitCursor;

                        List<Class_cls.Val_LViewFile> deletedFiles = new List<Class_cls.Val_LViewFile>();

                        WebApiRetern apiret = Class_fuc.GetAPI_DeleteFromTrashBox(projId, lstFolderId, lstFileId,
                            ref deletedFiles);
                        // For RetCode 810 or a gateway timeout, the message is shown but the
                        // method does not return, so the list is still refreshed below.
                        if (apiret.RetCode == 810 || apiret.StatusCode == HttpStatusCode.GatewayTimeout)
                        {
                            MessageBox.Show(this, apiret.CustomErrorMessage, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if (apiret.CustomErrorMessage != null)
                        {
                            // Any other custom error message is shown and the method returns
                            // without refreshing the list.
                            MessageBox.Show(this, apiret.CustomErrorMessage, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else if (apiret == null || !apiret.NoError())
                        {
                            // An error without a custom message is shown with the error icon, and
                            // the list is not refreshed.
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(this, apiret.ErrorStr, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Refreshes the list view after a successful delete, or after the 810 or
                        // timeout case above.
                        this.View_List();   //Sync_FilesからView_Listへ標準動作の処理を変更

                        this.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, ex.Message, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // Resets the cursor on every exit path, including the early returns inside the try
                // block.
                this.Cursor = Cursors.Default;
            }

            #endregion
        }

        /// <summary>
        /// Restores the selected trash rows without asking for confirmation, then syncs the files
        /// and rebuilds the document list.
        /// </summary>
        private void toolStripMenuItem_list_fileRecover_Click(object sender, EventArgs e)
        {
            #region ---------WebApi利用--------

            try
            {
                // With nothing selected, no API call is made and the cursor is left as it was.
                List<Class_cls.Val_LViewFile> files = this.Get_ListFiles_selectTrash();
                if (files.Count > 0)
                {
                    {
                        string projId = Class_fuc.GetProjectID();
                        List<string> lstFolderId = new List<string>();
                        List<string> lstFileId = new List<string>();
                        foreach (Class_cls.Val_LViewFile file in files)
                        {
                            lstFolderId.Add(file.FoldeID);
                            lstFileId.Add(file.FileId);
                        }

                        this.Cursor = Cursors.WaitCursor;
                        // Automatic refresh is paused for the restore call and released again on
                        // both the error path and the success path.
                        pauseAutoUpdate_flg = true;

                        List<Class_cls.Val_LViewFile> recoveredFiles = new List<Class_cls.Val_LViewFile>();

                        WebApiRetern apiret = Class_fuc.GetAPI_RecoverFromTrashBox(projId, lstFolderId, lstFileId,
                            ref recoveredFiles);
                        // A custom error message, if present, takes precedence over ErrorStr in
                        // the dialog.
                        if (apiret == null || !apiret.NoError())
                        {
                            pauseAutoUpdate_flg = false;
                            this.Cursor = Cursors.Default;
                            if (apiret.CustomErrorMessage != null)
                            {
                                MessageBox.Show(this, apiret.CustomErrorMessage, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else
                            {
                                MessageBox.Show(this, apiret.ErrorStr, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            return;
                        }

                        // Restored files reappear in their folders, so the files are synced and
                        // the project's document list is rebuilt.
                        Sync_Files();
                        ApplicationData.Instance.CreateDocumentList(projId);

                        pauseAutoUpdate_flg = false;
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, ex.Message, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            #endregion
        }

        /// <summary>
        /// Empties the whole trash box of the current project after a Yes/No confirmation, with the
        /// same result handling as the delete handler.
        /// </summary>
        private void ToolStripMenuItem_tree_cleanUpTrash_Click(object sender, EventArgs e)
        {
            #region ----------CleanUp TrashBox-------

            try
            {
                if (MessageBox.Show(this, DalroVik.Properties.Resources.msg_ConfCleanUpTrash, Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string projId = Class_fuc.GetProjectID();
                    this.Cursor = Cursors.WaitCursor;

                    List<Class_cls.Val_LViewFile> deletedFiles = new List<Class_cls.Val_LViewFile>();

                    // Only the project id is sent, so every item in the project's trash box is
                    // removed rather than just the selected rows.
                    WebApiRetern apiret = Class_fuc.GetAPI_CleanUpTrashBox(projId,
                        ref deletedFiles);

                    // For RetCode 810 or a gateway timeout, the message is shown and execution
                    // continues to the refresh below.
                    if (apiret.RetCode == 810 || apiret.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        MessageBox.Show(this, apiret.CustomErrorMessage, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (apiret.CustomErrorMessage != null)
                    {
                        MessageBox.Show(this, apiret.CustomErrorMessage, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else if (apiret == null || !apiret.NoError())
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show(this, apiret.ErrorStr, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The wait cursor set here is replaced by the default cursor in the finally
                    // block.
                    this.View_List();   //Sync_FilesからView_Listへ標準動作の処理を変更
                    this.Cursor = Cursors.WaitCursor;
                }
            }
              #region --  try catch   --

            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, ex.Message, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            #endregion

            #endregion
        }

        private void ToolStripMenuItemStatistics_Click(object sender, EventArgs e)
        {
            // ---Add Start 2023/1/18 ストレージ表示する---

            DalroVik.fol_main.StatisticsSearch form = new DalroVik.fol_main.StatisticsSearch();
            // Shows the statistics search form as a modal dialog owned by this form.
            form.ShowDialog(this);
            // ---Add End 2023/1/18 ストレージ表示する---

       
        }
        /// <summary>
        /// Sizes the project drop-down each time it opens: the row count from the form height and
        /// the width from the longest project name.
        /// </summary>
        private void comboBox_projectSelect_DropDown(object sender, System.EventArgs e)
        {
            /*
            * コントロールの高さ(ItemHeight)で割り、可能な表示数を算出。
            * 120は上部のコントロールの分の高さ。
            * (DropDownHeightは高さ(pixel)なので使用しないほうが良い)
            */
            int availableDesktopHeight = Convert.ToInt32((this.DesktopBounds.Height - 120) / this.comboBox_projectSelect.ItemHeight);

            //コントロールの最大値が100なのでこれ以上行くとエラーになる。
            if (100 < availableDesktopHeight)
            {
                // Example: a form 800 px tall with an ItemHeight of 15 gives (800 - 120) / 15 = 45
                // rows, which is below the cap; results over 100 are capped at 100.
                availableDesktopHeight = 100;
            }

            // The width is computed from the project names currently held by the web API wrapper.
            List<TerioUserProject> projects = Class_fuc._WebApi.ProjectList;

            //DropDownWidthが0になる場合があるので、もともと値が入っていたら初期値として使用
            if (!combobox_width_default_flg)
            {
                // The designer's DropDownWidth is recorded only on the first opening and reused as
                // the lower bound afterwards.
                combobox_width_default = comboBox_projectSelect.DropDownWidth;
                combobox_width_default_flg = true;
            }


            // The widest name is measured in the combo box font, for example 300 px for the
            // longest name.
            Int32 width = 0;
            foreach (TerioUserProject proj in projects)
            {
                width = Math.Max(width, TextRenderer.MeasureText(proj.Name, comboBox_projectSelect.Font).Width);
            }

            // Example: 300 + 17 for the scroll bar = 317; with a recorded default of 200, the
            // width stays 317.
            width = width + SystemInformation.VerticalScrollBarWidth; //スクロールバーの分を加算


            //WebApiで取得したデータで一番長い幅がデフォルト設定より短い場合、デフォルト値を使用。
            if (combobox_width_default > width)
            {
                // When the default is the larger value, it is used as is, even above 574, because
                // the cap below is then skipped.
                width = combobox_width_default; //default値がwidthより大きければ、デフォルトに戻す
            }
            else if (574 < width) //maxより大きければmaxに戻す
            {
                // Widths measured above 574 px are capped at 574.
                width = 574;
            }

            // 表示数を再設定
            comboBox_projectSelect.MaxDropDownItems = availableDesktopHeight;

            // コンボボックスの描画方法自体はIntegralHeightをfalseにしないと変応じない。
            comboBox_projectSelect.IntegralHeight = false;

            // Applies the width after the row count and IntegralHeight have been set.
            this.comboBox_projectSelect.DropDownWidth = width;
        }

        /// <summary>
        /// パスのコピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_copyPass_Click(object sender, EventArgs e)
        {
            // Reads the first selected row, so this assumes at least one row is selected; the list
            // menu enables this item only for a single selection.
            Class_cls.Val_LViewFile tag = (Class_cls.Val_LViewFile)listView_cloud.SelectedItems[0].Tag;

            string path = null;

            //DB-8639：パスをコピーしても、拡張子が無いファイルを返していたので、拡張子から名前を作る
             if (tag.LstClass == "0") {
                // File rows use makeTcmFileName, which may drop the extension; folder rows use the
                // display name unchanged.
                string ret = makeTcmFileName();
                path = treeView_cloud.SelectedNode.FullPath.Replace("\\", "/") + "/" + ret;
            }
            else {
                // The path starts with the full tree path including the project name, with
                // backslashes turned into slashes, for example Proj/A/B/name.
                path = treeView_cloud.SelectedNode.FullPath.Replace("\\", "/") + "/" + tag.DispFileNM;
            }

            // The second argument keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(path, true);
            MessageBox.Show(Properties.Resources.msg_copy2clipboard,Properties.Resources.ApplicationTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// URLスキームのコピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_copyScheme_Click(object sender, EventArgs e)
        {
            // The root node's text is used as the project name, and it is also the prefix that is
            // stripped from folder paths below.
            string projectName = treeView_cloud.Nodes[0].Text;
            string folderName = null;
            string documentName = null;
            string path = null;

            Class_cls.Val_LViewFile tag = (Class_cls.Val_LViewFile)listView_cloud.SelectedItems[0].Tag;

            // When the root is selected, the selected row is a top-level folder, so its name alone
            // becomes the folder parameter and no document parameter is set.
            if (treeView_cloud.SelectedNode == treeView_cloud.Nodes[0])
            {
                folderName = tag.DispFileNM;
            }
            else if (tag.LstClass == "0")
            {
                documentName = makeTcmFileName();
                // Removes the project name plus its separator. For example, with project P, the
                // path P\A\B loses 2 characters and becomes A/B.
                folderName = treeView_cloud.SelectedNode.FullPath.Remove(0, projectName.Length + 1).Replace("\\", "/");
            }
            else
            {
                folderName = treeView_cloud.SelectedNode.FullPath.Remove(0, projectName.Length + 1).Replace("\\", "/") + "/" + tag.DispFileNM;
            }

            // UrlEncode writes spaces as "+" and an actual plus as %2B, so the later Replace turns
            // only the spaces into %20.
            projectName = HttpUtility.UrlEncode(projectName, Encoding.GetEncoding("utf-8"));
            folderName = HttpUtility.UrlEncode(folderName, Encoding.GetEncoding("utf-8"));
            documentName = HttpUtility.UrlEncode(documentName, Encoding.GetEncoding("utf-8"));

            if (documentName != null)
            {
                // The document parameter is included only for file rows; folder rows produce a
                // link that only has the project and folder parameters.
                path = ("teriocloudmobile://service-host.example/?project=" + projectName + "&folder=" + folderName + "&document=" + documentName + "&type=open").Replace("+", "%20");
            }
            else
            {
                path = ("teriocloudmobile://service-host.example/?project=" + projectName + "&folder=" + folderName + "&type=open").Replace("+", "%20");
            }

            Clipboard.SetDataObject(path, true);
            MessageBox.Show(Properties.Resources.msg_copy2clipboard,Properties.Resources.ApplicationTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds the document name used in copied paths and scheme links: the display name without
        /// its extension when the original file's extension is in one of the five permitted lists,
        /// otherwise the full display name.
        /// </summary>
        private string makeTcmFileName()
        {
            string documentName = "";

            List<string> extensions = new List<string>();

            // The entries are lowercased but not trimmed, so an entry only matches if it is
            // written without a leading dot.
            foreach (var ext in Class_info.PermitExtensionHPGL())
            {
                extensions.Add(ext.ToLower());
            }
            foreach (var ext in Class_info.PermitExtensionJW())
            {
                extensions.Add(ext.ToLower());
            }
            foreach (var ext in Class_info.PermitExtensionDWG())
            {
                extensions.Add(ext.ToLower());
            }
            foreach (var ext in Class_info.PermitExtensionTfas())
            {
                extensions.Add(ext.ToLower());
            }
            foreach (var ext in Class_info.PermitExtensionRebro())
            {
                extensions.Add(ext.ToLower());
            }

            Class_cls.Val_LViewFile tag = (Class_cls.Val_LViewFile)listView_cloud.SelectedItems[0].Tag;
            // The extension is taken from the original name, not the display name, with the dot
            // removed and lowercased, so plan.DWG gives dwg.
            string ext2 = Path.GetExtension(tag.OrgFileNM).TrimStart('.').ToLower();

            // Example: if the lists contain dwg, a display name of plan.dwg yields plan; for an
            // extension not in the lists, plan.txt stays plan.txt.
            if (extensions.Any(x => x == ext2))
            {
                documentName = Path.GetFileNameWithoutExtension(tag.DispFileNM);
            }
            else
            {
                documentName = tag.DispFileNM;
            }

            return documentName;
        }

        /// <summary>
        /// 一つ前に開いていたプロジェクトを返す
        /// </summary>
        /// <returns>プロジェクトIDを返す　プロジェクトIDがない場合""</returns>
        private string Get_PreProjectID()
        {
            // Looks up the project id stored in the settings among the projects the user currently
            // has.
            string rtn = "";
            TerioUserProject item = Class_fuc._WebApi.ProjectList.Find(delegate(TerioUserProject x) { return x.Id == Properties.Settings.Default.ProjectID; });
            // Returns the saved id if it is still listed, otherwise the first project's id, and ""
            // when the list is empty.
            if (Class_fuc._WebApi.ProjectList.Count > 0)
            {
                if (item != null)
                {
                    rtn = item.Id;
                }
                else
                {
                    rtn = Class_fuc._WebApi.ProjectList[0].Id;
                }
            }
            return rtn;
        }


        /// <summary>
        ///レイヤー・レベルの絞り込みがあるかどうかを判断
        /// </summary>
        /// <returns></returns>
        private bool setEditDownload()
        {

            // Also stores the filter in the sheetFilter field as a side effect, so callers can
            // rely on it afterwards.
            sheetFilter = EnvSetting.GetSheetFilter();

            // True when the layering setting is off, or when the sheet filter is any value other
            // than the string "000".
            return !Convert.ToBoolean(Properties.Settings.Default.exportBooksLayeringEnable) || sheetFilter != "000";

        }



        //別プロジェクトにコピーの処理
        private void toolStripMenuItem_copyOtherPrj_Click(object sender, EventArgs e)
        {

            // Any exception, including none being selected, is only written to the console, so the
            // user sees nothing.
            try
            {

                // The display name and folder id of the first selected row are handed to the copy
                // dialog; the list menu enables this item only for a single folder row.
                Class_cls.Val_LViewFile copySrcFile = (Class_cls.Val_LViewFile)listView_cloud.SelectedItems[0].Tag;
                CopyOtherPrj copyForm = new fol_main.CopyOtherPrj();
                copyForm.CopySrcPath = copySrcFile.DispFileNM;
                copyForm.CopySrcId = copySrcFile.FoldeID;
                copyForm.ShowDialog(this);
                // The form is disposed explicitly because a form shown with ShowDialog is not
                // disposed when it closes.
                copyForm.Dispose();

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Searches only the given collection's own nodes, not their children, with a
        /// case-sensitive exact text match, and returns the first match or null.
        /// </summary>
        private TreeNode FindNodeByName(TreeNodeCollection node, string name)
        {
            foreach (TreeNode n in node)
            {
                if (n.Text.Equals(name))
                    return n;
            }
            return null;
        }
      
    }
}
