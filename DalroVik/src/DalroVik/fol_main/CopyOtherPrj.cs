/*
 * Dialog where the user picks a folder in another project as the target for copying one source
 * folder, then runs that copy on the server and reports the result. The constructor lists the
 * projects other than the current one as root nodes. Selecting a root that has no children fetches
 * its folders and attaches them below it, and OK is enabled only for nodes below a root. Pressing
 * OK runs two checks first: whether the same path already exists under the target, and whether it
 * is in the trash. Then doCopyAsync starts the server job, polls its progress once per second on a
 * worker task and reports completion. An indeterminate progress dialog covers the folder fetch,
 * and a percentage dialog, driven by the -1 and 101 sentinels, covers the copy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using WebAPI;

using TCWebAPI;
using Utility;
using DalroVik.Properties;

namespace DalroVik.fol_main
{
    /// <summary>
    /// クラス：他プロジェクトにコピー
    /// </summary>
    public partial class CopyOtherPrj : Form
    {
        /// <summary>
        /// Source folder path that is appended after the selected node's path to build the
        /// destination path, which is checked for duplicates and in the trash.
        /// </summary>
        public string CopySrcPath { get; set; }
        /// <summary>
        /// Id of the source folder, passed as the copy source to the server start call.
        /// </summary>
        public string CopySrcId { get; set; }

        /// <summary>
        /// Set by onShown; until then nodeAfterSelect ignores selections, so no folder fetch runs
        /// while the form is being built or first displayed.
        /// </summary>
        private bool FirstShown = false;
        /// <summary>
        /// Sentinel below 0: setPprogressbarWithPercent opens and resets the percentage dialog
        /// instead of setting a value.
        /// </summary>
        private const int PROGRESS_PERCENT_START = -1;
        /// <summary>
        /// Sentinel above 100: setPprogressbarWithPercent closes the percentage dialog.
        /// </summary>
        private const int PROGRESS_PERCENT_END = 101;

        public CopyOtherPrj()
        {
            InitializeComponent();

            this.Text = Resources.copyOtherProjectWindow;
            this.explain.Text = Resources.copyNotice;
            this.button_ok.Text = Resources.copyStart;

            // Project roots get Text = project name, Name = project id (later passed to the folder
            // fetch) and image 1, the project icon in imageList_icon. The project returned by
            // GetProjectID is skipped, so the copy targets another project.
            List<TerioUserProject> pLst = Class_fuc._WebApi.ProjectList;
            this.treeView_cpFolder.BeginUpdate();

            string nowPrjId = Class_fuc.GetProjectID();
            foreach (TerioUserProject prj in pLst) {
                if (!prj.Id.Equals(nowPrjId)) {
                    TreeNode tn = new TreeNode();
                    tn.Text = prj.Name;
                    tn.Name = prj.Id;
                    tn.ImageIndex = 1;
                    tn.SelectedImageIndex = 1;
                    this.treeView_cpFolder.Nodes.Add(tn);
                }
            }

            this.treeView_cpFolder.EndUpdate();
            this.treeView_cpFolder.Refresh();
        }

        // 子ノードを追加.
        private void nodeAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!this.FirstShown)
                return;

            // A node below a root, or a root whose folders are already loaded, needs no fetch, so
            // only the OK button state is updated. After its first successful load a root has
            // children and takes this branch, so each root is fetched once.
            if (0 < this.treeView_cpFolder.SelectedNode.Level ||
                0 < this.treeView_cpFolder.SelectedNode.GetNodeCount(true))
            {
                setButtonOkEnable();
                return;
            }

            // A root with no children loads its folders from the server behind the indeterminate
            // progress dialog.
            setPprogressbar(true);

            // フォルダ情報取得
            Class_fuc.LocalProjects LOCAL_PROJECT = new Class_fuc.LocalProjects();
            string E_MSG = "";
            // On failure the dialog closes and the root stays empty, so selecting it again retries
            // the fetch.
            if (!Class_fuc.GetAPI_Folder(this.treeView_cpFolder.SelectedNode.Name, LOCAL_PROJECT.TFolder_lst, LOCAL_PROJECT.TGroup_lst, ref E_MSG).NoError()) {
                MessageBox.Show(Resources.msg_serverErr, Resources.ApplicationTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                setPprogressbar(false);
                return;
            }

            LOCAL_PROJECT.FolTUFile_lst.Sort((x, y) => { return x.FolNM.CompareTo(y.FolNM); });

            TreeNode newTreeNode = new TreeNode();
            // Folders are gathered under a detached node and moved under the selected root at the
            // end. A name with '/' after its first character is nested and goes to
            // Get_subTreeNode_Cloud unless it is a delivery folder. Names without '/' are
            // top-level folders.
            foreach (var tFld in LOCAL_PROJECT.TFolder_lst)
            {
                if (tFld.Name.IndexOf('/') > 0)
                {
                    // 配信フォルダを除く
                    if (TerioFolder.FolderType.Delivery != tFld.Type)
                    {
                        Class_fuc.Get_subTreeNode_Cloud(tFld, ref newTreeNode);
                    }
                    continue;
                }
                // Name holds the folder id, which doCopyAsync uses as the destination folder id.
                // Tag holds the folder object whose ProjectId becomes the destination project id.
                TreeNode tn = new TreeNode();
                tn.Text = tFld.Name;
                tn.Name = tFld.Id;
                tn.Tag = tFld;
                // Only the display text is localized; Name and Tag keep the server values.
                if (tn.Text.Equals("共有フォルダー")){
                    tn.Text = Resources.commonFolder;
                }
                // The private folder is inserted at position 0 and the common folder at position
                // 1, while optional top-level folders are appended. A top-level folder with none
                // of these three flags is not added.
                if (tFld.IsPrivate)
                {
                    tn.ImageIndex = 2;
                    tn.SelectedImageIndex = 2;
                    newTreeNode.Nodes.Insert(0, tn);
                }
                else if (tFld.IsCommon)
                {
                    tn.ImageIndex = 3;
                    tn.SelectedImageIndex = 3;
                    newTreeNode.Nodes.Insert(1, tn);
                }
                else if (tFld.IsOptionalTop)
                {
                    tn.ImageIndex = 4;
                    tn.SelectedImageIndex = 4;
                    newTreeNode.Nodes.Add(tn);
                }
            }

            // Batched inside BeginUpdate/EndUpdate so the tree repaints once after all folder
            // nodes are attached.
            this.treeView_cpFolder.BeginUpdate();
            foreach (TreeNode node in newTreeNode.Nodes){
                this.treeView_cpFolder.SelectedNode.Nodes.Add(node);
            }
            this.treeView_cpFolder.EndUpdate();
            this.treeView_cpFolder.Refresh();

            setPprogressbar(false);
            setButtonOkEnable();
        }

        /// <summary>
        /// Level 0 nodes are projects and cannot be copy targets; any folder node below them
        /// enables OK.
        /// </summary>
        private void setButtonOkEnable()
        {
            if (0 == this.treeView_cpFolder.SelectedNode.Level)
            {
                button_ok.Enabled = false;
            }
            else
            {
                button_ok.Enabled = true;
            }
        }

        /// <summary>
        /// 「コピー開始」ボタンイベント： OKクリック
        /// </summary>
        private async void button_ok_Click(object sender, EventArgs e)
        {
            // The percentage dialog opens before any check. The finally block closes it and the
            // form on every outcome: success, warning, internal error or a failed check.
            string E_MSG = "";
            setPprogressbarWithPercent(PROGRESS_PERCENT_START);
            try
            {
                // 既存ファイルがセレクトフォルダ直下にあるか？
                if (!checkSameFolder(ref E_MSG))
                    throw new Exception(E_MSG);

                // ゴミ箱にあるか？
                if (!apiSearchFolderTrashBox(ref E_MSG))
                    throw new Exception(E_MSG);

                // コピー開始
                E_MSG = await doCopyAsync();
                // A result that starts with the internal-error resource is shown with an error
                // icon; the early return still runs the finally block.
                if (E_MSG.StartsWith(Resources.errorInternal))
                {
                    MessageBox.Show(E_MSG, Resources.ApplicationTitle, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // エラー内容表示
                if (!String.IsNullOrEmpty(E_MSG))
                {
                    // コピー先がコピー元と同じ
                    if (E_MSG.Equals(Resources.msg_warning_copySameObject))
                    {
                        // Fills the placeholders of the same-object message for a duplicate found
                        // by the server. Example: node path ProjB\Shared plus CopySrcPath Docs
                        // gives ProjB/Shared/Docs. Splitting at the first '/' into two parts
                        // leaves Shared/Docs, the path without the project name.
                        var pathRch = this.treeView_cpFolder.SelectedNode.FullPath.Replace("\\", "/") +
                                      "/" + this.CopySrcPath;
                        string[] pathPri = pathRch.Split(new char[] { '/' }, 2);
                        E_MSG = E_MSG.Replace("■name■", pathPri[1]);
                        E_MSG = E_MSG.Replace("■object■", Resources.folder2);
                    }
                    // Any other non-empty result is shown as a warning, and no success message
                    // follows.
                    MessageBox.Show(E_MSG, Resources.ApplicationTitle, 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // 成功
                MessageBox.Show(Resources.finish, Resources.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Messages from the two pre-checks arrive here through the thrown exception and
                // are shown as warnings.
                MessageBox.Show(ex.Message, Resources.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Also runs after the return statements above, so the percentage dialog and the
                // form are closed on every path.
                setPprogressbarWithPercent(PROGRESS_PERCENT_END);
                this.Close();
            }
        }

        // 既存ファイルがセレクトフォルダ直下にあるか？
        private bool checkSameFolder(ref string E_MSG)
        {
            // allのノード取得
            List<TreeNode> treeNode_lst = Class_fuc.get_allNode(this.treeView_cpFolder.SelectedNode.Nodes);

            // 全ノードから昇順でパスチェック
            string destPath = this.treeView_cpFolder.SelectedNode.FullPath.Replace("\\", "/") +
                              "/" + this.CopySrcPath;
            // Case-insensitive match after turning the tree's backslash separators into '/', so a
            // node ProjB\Shared\docs matches ProjB/Shared/Docs.
            int index = treeNode_lst.FindIndex(x => (x.FullPath.Replace("\\", "/").ToLower() == destPath.ToLower()));
            if (-1 < index)
            {
                // Returns false with the filled-in warning; button_ok_Click throws it as an
                // exception.
                string[] pathPri = destPath.Split(new char[] { '/' }, 2);
                E_MSG = Resources.msg_warning_copySameObject;
                E_MSG = E_MSG.Replace("■name■", pathPri[1]);
                E_MSG = E_MSG.Replace("■object■", Resources.folder2);
                return false;
            }
            return true;
        }

        // ゴミ箱にあるか？
        private bool apiSearchFolderTrashBox(ref string E_MSG)
        {
            var pathRch = this.treeView_cpFolder.SelectedNode.FullPath.Replace("\\", "/") +
                          "/" + this.CopySrcPath;

            // ゴミ箱で検索: 1st・・・第1階層をプロジェクト名に読み替え
            string[] pathPri = pathRch.Split(new char[] { '/' }, 2);
            // The first segment (the project name) is dropped, and the rest is looked up in the
            // trash of the selected folder's project. When the result's NoError() is false, the
            // copy is refused with the trash warning.
            if (!Class_fuc.IsExistsFolderInTrashBox(
                (this.treeView_cpFolder.SelectedNode.Tag as TerioFolder).ProjectId,
                pathPri[1]).NoError())
            {
                E_MSG = Resources.msg_warning_copyDeleteTrash;
                E_MSG = E_MSG.Replace("■name■", pathPri[1]);
                E_MSG = E_MSG.Replace("■object■", Resources.folder2);
                return false;
            }
            return true;
        }

        // コピー開始
        private async Task<string> doCopyAsync()
        {
            string E_MSG = "";
            // Job handle set by the start call; 0 counts as a failed start even when the call
            // returns true.
            int handle = 0;
            int pollingTime = 1;    // ポーリング間隔（秒）
            // With one-second polling, 60 progress reads in a row that fail (about a minute plus
            // call time) end the wait; any successful read resets the count.
            int retryLimit = 60;    // リトライ回数（通信エラーの場合）

            // 開始
            var srcPrjId = Class_fuc.GetProjectID();
            var srcFldId = this.CopySrcId;
            // The destination project comes from the selected node's Tag and the destination
            // folder id from its Name, both set when the folder nodes were built.
            var destPrjId = (this.treeView_cpFolder.SelectedNode.Tag as TerioFolder).ProjectId;
            var destFldId = this.treeView_cpFolder.SelectedNode.Name;
            if (!Class_fuc.Set_CopyFolderOtherProjectStart(
                srcPrjId, srcFldId, destPrjId, destFldId, ref handle, ref E_MSG) || handle == 0)
            {
                return E_MSG;
            }

            // Polling runs on a worker task so the UI thread is not blocked while waiting. The
            // task returns false only when progress reads fail too often, and it leaves the
            // message in E_MSG.
            if (!await Task.Run<bool>(delegate
            {
                // 進捗を取得
                int progress = 0;
                int progressOld = 0;
                int failCount = 0;
                while (true) {
                    if (!Class_fuc.Get_CompleteFileProgress(handle, ref progress)) {
                        failCount++;
                        if (retryLimit <= failCount) {
                            EnvLang tmpEl = new EnvLang();
                            tmpEl.getLang();
                            E_MSG = Resources.msg_warning_getProcess;
                            E_MSG = E_MSG.Replace("■handle■", (handle).ToString());
                            return false;
                        }
                    } else {
                        failCount = 0;
                    }

                    // Only increases are passed to the dialog, so a repeated or lower reading
                    // never moves the bar back.
                    if (progressOld < progress) {
                        setPprogressbarWithPercent(progress);
                        progressOld = progress;
                    }
                    // A reading of 100 or more ends polling; the completion call below runs only
                    // after this.
                    if (100 <= progress) {
                        break;
                    }

                    // ポーリング間隔分待ってみる
                    System.Threading.Tasks.Task.Delay(1000 * pollingTime).Wait();
                }
                return true;
            }))
            {
                return E_MSG;
            }

            // 完了報告
            Class_fuc.Get_CompleteFileEnd(handle, ref E_MSG);
            // Returns the message the completion call leaves in E_MSG; button_ok_Click treats an
            // empty string as success.
            return E_MSG;
        }

        // 終了.
        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // 表示時.
        private void onShown(object sender, EventArgs e)
        {
            this.FirstShown = true;
            // Clears the selection present when the form appears, so the user's first pick raises
            // AfterSelect and can start the folder load.
            this.treeView_cpFolder.SelectedNode = null;
        }

        // プログレスバー:Processing表示（ダイアログ）
        private void setPprogressbar(bool mode)
        {
            // Shared ProgressDialog instance: true shows it with a processing message, false
            // closes it.
            ProgressDialog prgDial = ProgressDialog.Instance;
            if (mode) {
                prgDial.Show(this);
                prgDial.Title = Resources.ApplicationTitle;
                prgDial.Message = Resources.DuringInfomation;
            } else {
                prgDial.Close();
            }
        }

        // プログレスバー:パーセント表示（ダイアログ）
        private void setPprogressbarWithPercent(int percent)
        {
            ProgressDialogWithCancel prgDial = ProgressDialogWithCancel.Instance;
            // Negative opens and resets a 0–100 bar without a cancel button, above 100 closes the
            // dialog, and 0–100 sets the value. Example: -1 opens at 0, 37 shows 37 %, 101 closes.
            if (0 > percent) {
                prgDial.Show(this);
                prgDial.Title = Resources.ApplicationTitle;
                prgDial.Message = Resources.copying;
                prgDial.CancelVisible = false;
                prgDial.ProgressDisp = PercentageProgressBar.DispType.PercentOnly;
                prgDial.ProgressText = Resources.msg_Processing;
                prgDial.ProgressMin = 0;
                prgDial.ProgressValue = 0;
                prgDial.ProgressMax = 100;
            } else if (100 < percent) {
                prgDial.Close();
            } else {
                prgDial.ProgressValue = percent;
            }
        }
    }
}
