/*
 * Downloads the raw data of the files and folders selected in the cloud view into a local folder
 * the user picks, and signs the user in with the checks that follow a successful login.
 * ShowDialog_saveFileRawData gathers the selection, sets up the progress UI and starts
 * BackgroudDownloadRawData on a worker thread through an asynchronous delegate.
 * FinishDownloadRawData collects that thread's result and passes it to the UI thread. The download
 * fetches each file into a per-account temp folder named by its FileId, renames it to its original
 * name, stamps its write time, copies it to the target and finally deletes the temp tree. SignIn
 * runs the login, optional second-factor and password checks, the user lookup, the trial, expiry,
 * version, point and notice checks, and signs out at the end whenever any step set its signOut
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Reflection;
using Ionic.Zip;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Web;
using System.IO.Packaging;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Runtime.Remoting.Messaging;
using System.Globalization;
using CloudClass;
using TCWebAPI;
using Server;
using Utility;
using Supplement;
using DalroVik.fol_main;

namespace DalroVik
{
    /// <summary>
    /// ■------------------------------------------------------
    /// 説明
    /// 　ログインからプロジェクト作成、フォルダ作成などの画面
    /// ------------------------------------------------------■
    /// </summary>
    public partial class Form_main : Form
    {
        #region ダウンロード

        /// <summary>
        /// Runs on the UI thread: collects the selection, asks for a target folder and starts the
        /// background download; if the dialog is not confirmed with OK, nothing is started and
        /// nothing is changed.
        /// </summary>
        public void ShowDialog_saveFileRawData()
        {
            // Files are passed on by FileId and folders by FilePath; the folder path is later
            // matched against tree node paths.
            List<string> selectFileList = new List<string>();
            List<string> selectFolderList = new List<string>();

            List<Class_cls.Val_LViewFile> selectFile = this.Get_ListFiles_selectFile(true);
            List<Class_cls.Val_LViewFile> selectFolder = this.Get_ListFiles_selectFolder(true);

            foreach (Class_cls.Val_LViewFile file in selectFile)
            {
                selectFileList.Add(file.FileId);
            }
            foreach (Class_cls.Val_LViewFile folder in selectFolder)
            {
                selectFolderList.Add(folder.FilePath);
            }

            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = Class_MSG.msgLst.Dialog_FileDown_Title;
                fbd.RootFolder = Environment.SpecialFolder.Desktop;
                fbd.ShowNewFolderButton = true;

                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    // The total is the sum of the selected file sizes plus whatever
                    // GetFolderFileSize adds for each folder through the ref argument; for example
                    // files of 100 and 250 and a folder whose contents add 400 give 750.
                    Class_fuc.DownloadTotalSize = 0;
                    totalDownloadSize = 0;
                    foreach (Class_cls.Val_LViewFile file in selectFile)
                    {
                        totalDownloadSize += file.FileSize;
                    }
                    foreach (Class_cls.Val_LViewFile folder in selectFolder)
                    {
                        GetFolderFileSize(folder.FolderPath, ref totalDownloadSize);

                    }
                    progressBar.Visible = true;
                    progressBar.Value = 0;
                    // Marquee style shows indeterminate progress, so the value of 0 set just above
                    // has no visible effect.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    labelUpload.Text = Properties.Resources.msg_Downloading2;
                    labelUpload.Visible = true;
                    buttonStop.Visible = true;

                    // Disabling the download button and both context menus keeps a second download
                    // or a selection change from starting while the worker runs.
                    button_serverDownload.Enabled = false;
                    contextMenuStrip_list.Enabled = false;
                    contextMenuStrip_tree.Enabled = false;

                    this.StartViewerSavePdf();
                    // DoEvents lets the progress bar, label and stop button repaint before the
                    // work is handed to the worker thread.
                    System.Windows.Forms.Application.DoEvents();
                    Class_fuc.DownloadSize = 0;
                    TreeNode selectedNode = this.treeView_cloud.SelectedNode;
                    bool useProjectId = true;
                    string selectFolderPath = "";

                    string selectFolderId = GetSelectFolderID(ref useProjectId, ref selectFolderPath);

                    startDownload = true;
                    DownloadSize = 0;

                    //TCWepApiライブラリの中止のフラグを倒す。
                    Class_fuc._WebApi.CancelDownload = false;
                    // The WebApi calls showProgress with its download notifications while the
                    // transfer runs.
                    Class_fuc._WebApi.NoticeDownload = new WebApi.NotifyDownloadFunc(this.showProgress);
                    DownloadFileDelegate d = new DownloadFileDelegate(this.BackgroudDownloadRawData);
                    AsyncCallback callBack = new AsyncCallback(FinishDownloadRawData);

                    // BeginInvoke runs BackgroudDownloadRawData on a thread-pool thread and
                    // returns at once, so this dialog handler ends while the download continues;
                    // FinishDownloadRawData is called on that worker thread when the method
                    // returns or throws.
                    d.BeginInvoke(selectedNode, selectFolderId, fbd.SelectedPath, selectFileList, selectFolderList, callBack, null);
                }
            }
        }

        /// <summary>
        /// EndInvoke returns the worker's error code and rethrows any exception the worker raised,
        /// so an exception thrown during a download reaches the catch here and ends in
        /// DownloadFailed, returning before the steps below.
        /// </summary>
        private void FinishDownloadRawData(IAsyncResult ar)
        {
            AsyncResult asres = ar as AsyncResult;
            DownloadFileDelegate dlg = asres.AsyncDelegate as DownloadFileDelegate;
            int ret;
            try
            {
                ret = dlg.EndInvoke(ar);
            }
            catch (Exception)
            {
                DownloadFailed();
                return;
            }

            // Only ResultOK counts as success here; because the worker copies the first API result
            // that is not ResultOK, a ResultOK_2011 from the API also leads to DownloadError even
            // though those files were saved.
            if (ret != (int)ErrorCode.ResultOK)
            {
                // Invoke moves the call onto the UI thread, since this callback runs on the worker
                // thread.
                this.Invoke(new DownloadErrorDelegete(this.DownloadError), new object[] { ret });
            }
            else
            {
                this.Invoke(new EndDownloadDelegete(this.EndDownload), new object[] { ret });
            }

            this.EndViewerSavePdf();
        }

        private int BackgroudDownloadRawData(TreeNode selectNode, string selectFolderId, string selectPath,
            List<string> selectFileList, List<string> selectFolderList)
        {
            int ret = (int)ErrorCode.ResultOK;

            string tempPath = Class_info.TreioCloud_tmp() + "\\" + _AcountID;

            EnvLang env_main = new EnvLang();
            env_main.getLang();

            //プログレスダイアログ
            ProgressDialog progressDialog = ProgressDialog.Instance;
            progressDialog.Show(this);
            progressDialog.Title = Properties.Resources.ApplicationTitle;
            progressDialog.Message = Properties.Resources.DuringDownload;

            // The finally removes the whole temp folder recursively whether the downloads finish
            // or throw; an error while deleting is swallowed so it cannot replace the result or
            // the exception.
            try
            {
                //ファイル一覧取得
                ApplicationData.Instance.CreateDocumentList(Class_fuc.GetProjectID());

                //対象のファイルが一つでもサーバーにあればダウンロードする。
                this.DownloadFileBackgroundRawData(selectPath, selectFolderId, tempPath, selectFileList, ref ret);
                // Both calls write to the same ret, and ret keeps the first result other than
                // ResultOK.
                this.DownloadFolderBackgroundRawData(selectPath, selectNode, tempPath, selectFolderList, ref ret);

                // The label is changed through Invoke because this method runs off the UI thread.
                if (ret == (int)ErrorCode.ResultOK)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        labelUpload.Text = Properties.Resources.msg_DownloadingEnd;
                    }));
                }

                progressDialog.Close();
            }
            finally
            {
                //テンポラリファイルをすべて削除
                try
                {
                    if (Directory.Exists(tempPath))
                    {
                        Directory.Delete(tempPath, true);
                    }
                }
                catch
                {
                }
            }
            // ret is ResultOK only if every API call in both passes returned ResultOK.
            return ret;
        }
        
        /// <summary>
        /// プロジェクトのリストから、実ファイルをとってきて、タイムスタンプをTimestampに合わせて書き込む。
        /// </summary>
        private List<string> DownloadFileBackgroundRawData(string selectPath_, string selectFolderId_, string tempPath_, List<string> selectFileList_, ref int errorCode)
        {
            // Collects the temp paths of the files handled; BackgroudDownloadRawData does not use
            // this list.
            List<string> retList = new List<string>();

            string selectProjectId = Class_fuc.GetProjectID();

            // With no selected files nothing is fetched, the list stays empty and errorCode is
            // left as it was.
            if (selectFileList_.Count > 0)
            {
                // The raw data list maps the FileId-named temp files back to their original name
                // and timestamp.
                List<TerioUserFile> findDownloadFileList = Class_fuc.GetRawDataList(null);
                try
                {
                    // A failure to create the temp folder is swallowed; Directory.GetFiles below
                    // would then throw and the exception would reach the caller.
                    if (!Directory.Exists(tempPath_))
                    {
                        Directory.CreateDirectory(tempPath_);
                    }
                }
                catch
                {
                }

                // Only sync entries in the folder currently selected in the tree are searched, so
                // a selected file ID with no entry there gives an empty request list.
                List<SyncFile> selectSyncFileList
                    = ApplicationData.Instance.CloneSyncFileList().FindAll(delegate(SyncFile x)
                {
                    return x.FolderId == selectFolderId_;
                });

                foreach (string file in selectFileList_)
                {
                    //指定したファイル
                    List<SyncFile> downloadSyncFileList = new List<SyncFile>();
                    // Every sync entry with the selected FileId goes into one request, so
                    // duplicates are fetched together.
                    foreach (SyncFile syncDownloadFile in selectSyncFileList.FindAll(delegate(SyncFile x)
                    {
                        if (x.FileId == file)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }))
                    {
                        downloadSyncFileList.Add(syncDownloadFile);
                    }

                    List<TerioFile> downlodAlravioCloudFileList = new List<TerioFile>();
                    string lockUserStatus = "";

                    // 実データのダウンロード
                    int apiResult = Class_fuc.ApiDownloadFileRawData(tempPath_, selectProjectId
                        , downloadSyncFileList, ref downlodAlravioCloudFileList, ref lockUserStatus);
                    // errorCode is taken only while it is still ResultOK, so the first failure is
                    // kept; for results OK, ResultOK_2011 and then another error, errorCode ends
                    // as ResultOK_2011.
                    if (errorCode == (int)ErrorCode.ResultOK)
                    {
                        errorCode = apiResult;
                    }

                    // 保存したテンポラリのファイルのファイル名を修正する
                    if (apiResult == (int)ErrorCode.ResultOK || apiResult == (int)ErrorCode.ResultOK_2011)
                    {
                        // The whole temp folder is scanned, not just the file just requested; a
                        // file is processed only when its full path equals the temp path combined
                        // with a FileId from the raw data list, and any other file is left in
                        // place.
                        string[] files = Directory.GetFiles(tempPath_);
                        for (int ii = 0; ii < files.Length; ii++)
                        {
                            string downloadFile = files[ii];

                            TerioUserFile tuf = findDownloadFileList.Find(delegate(TerioUserFile x)
                            {
                                return (Path.Combine(tempPath_, x.FileId.ToString()) == downloadFile);
                            });

                            if (tuf != null)
                            {

                                // Any exception from the rename, the timestamp, the copy or the
                                // delete is rethrown, which stops all remaining files and folders;
                                // the caller's finally still deletes the temp folder.
                                try
                                {
                                    if (System.IO.File.Exists(downloadFile) == true)
                                    {
                                        // Path.GetFileName drops any directory part of
                                        // OrgFileName, so the file lands directly in the temp
                                        // folder under its original name.
                                        string ChangeFile = Path.Combine(Path.GetDirectoryName(downloadFile), Path.GetFileName(tuf.OrgFileName));
                                        // File.Move throws when a file with the original name is
                                        // already in the temp folder.
                                        System.IO.File.Move(downloadFile, ChangeFile);
                                        // DateTime.Parse uses the current culture. A timestamp it
                                        // cannot read throws, and the exception is passed on to
                                        // the caller.
                                        System.IO.File.SetLastWriteTime(ChangeFile, DateTime.Parse(tuf.AnnotTimestamp));

                                        // Selected files go straight into the chosen folder, with
                                        // no subfolders.
                                        string ChangedFile = Path.Combine(selectPath_, Path.GetFileName(tuf.OrgFileName));
                                        
                                        // The shell-style copy shows Windows' own progress and
                                        // overwrite dialogs; with DoNothing, a user cancel raises
                                        // no exception, and the temp file is deleted below either
                                        // way. The write time set above is on the source, so the
                                        // copy carries it.
                                        Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(ChangeFile
                                            , ChangedFile
                                            , Microsoft.VisualBasic.FileIO.UIOption.AllDialogs
                                            , Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);

                                        //tempファイルを削除する
                                        File.Delete(ChangeFile);
                                    }

                                    // The path recorded is the FileId-named temp path, which no
                                    // longer exists after the move.
                                    retList.Add(downloadFile);
                                }
                                catch
                                {
                                    //Exceptionメッセージは吐かない。
                                    throw;
                                }
                            }
                        }
                    }
                }
            }

            return retList;
        }


        /// <summary>
        /// プロジェクトのリストから、実ファイルをとってきて、タイムスタンプをTimestampに合わせて書き込む。
        /// </summary>
        private List<string> DownloadFolderBackgroundRawData(string selectPath_, TreeNode selectNode ,string tempPath_, List<string> selectFolderList, ref int errorCode)
        {
            // Same flow as the file download, but per tree folder: it mirrors the folder structure
            // under both the temp folder and the target, and it requests each sync file
            // separately.
            List<string> retList = new List<string>();

            // With no selected folders nothing runs and errorCode is left as it was.
            if (selectFolderList.Count > 0)
            {
                string selectProjectId = Class_fuc.GetProjectID();
                List<TerioUserFile> findDownloadFileList = Class_fuc.GetRawDataList(null);

                try
                {
                    if (!Directory.Exists(tempPath_))
                    {
                        Directory.CreateDirectory(tempPath_);
                    }
                }
                catch
                {
                }

                //配下に入っているファイルを全部取得する。
                if (selectFolderList != null && selectFolderList.Count > 0)
                {
                    // Every node of the cloud tree, flattened, so selected folder paths can be
                    // matched against node paths.
                    List<TreeNode> allnode = Class_fuc.get_allNode(this.treeView_cloud.Nodes);

                    List<TreeNode> allDownloadFolder = new List<TreeNode>();
                    foreach (string folder in selectFolderList)
                    {
                        //まず親
                        string treePath = this.treeView_cloud.Nodes[0].Text + "/" + folder.Replace("\\", "/");

                        // Exact match picks the selected folder itself; e.g. root text Proj and
                        // folder A\B give Proj/A/B, matching a node whose FullPath is Proj\A\B
                        // once backslashes are turned into slashes.
                        foreach (TreeNode selrow in allnode.FindAll(delegate(TreeNode x)
                        {
                            if (x.FullPath.Replace("\\", "/") == treePath)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }))
                        {
                            allDownloadFolder.Add(selrow);
                        }

                        //続いて子孫
                        string treePathSub = this.treeView_cloud.Nodes[0].Text + "/" + folder.Replace("\\", "/") + "/";
                        // Descendants are nodes whose path contains Proj/A/B/; the trailing slash
                        // keeps a sibling such as Proj/A/B2 out, and Contains matches that text
                        // anywhere in the path.
                        foreach (TreeNode selrow in allnode.FindAll(delegate(TreeNode x)
                        {
                            if (x.FullPath.Replace("\\", "/").Contains(treePathSub))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }))
                        {
                            allDownloadFolder.Add(selrow);
                        }
                    }

                    // Local subfolders are built relative to the selected tree node. With selected
                    // node Proj/A, row Proj/A/B gives B.
                    string initialSelectNodePath = selectNode.FullPath.Replace("\\","/") + "/";
                    foreach (TreeNode selrow in allDownloadFolder)
                    {
                        string _row_FullPath = selrow.FullPath.Replace("\\","/");

                        //選択したnodeがなくなるので、選択したnodeの親のPathにする。
                        if (initialSelectNodePath == _row_FullPath + "/")
                        {
                            initialSelectNodePath = selectNode.Parent.FullPath.Replace("\\", "/") + "/";
                        }
                        // Remove strips the base prefix; the row path is expected to begin with
                        // it.
                        string rfp = _row_FullPath.Remove(0, initialSelectNodePath.Length);

                        //ローカルのファイル取得先のパス
                        string _bf_selectPath_ = Path.Combine(selectPath_.Replace("/", "\\"), rfp.Replace("/","\\"));

                        // The target subfolder is created even when the tree folder holds no
                        // files, so empty folders are copied as well.
                        DirectoryInfo dii = new DirectoryInfo(_bf_selectPath_);
                        if (!dii.Exists)
                        {
                            Directory.CreateDirectory(_bf_selectPath_);
                        }
                        
                        //cacheディレクトリの下にサーバーのフォルダ階層を作る。
                        _row_FullPath = tempPath_.Replace("\\", "/") + "/" + _row_FullPath;
                        // The temp mirror is the temp path plus the full tree path, e.g.
                        // tmp/user01/Proj/A/B; a creation failure is swallowed and the check below
                        // skips that folder.
                        try
                        {
                            Directory.CreateDirectory(_row_FullPath);
                        }
                        catch
                        {
                        }

                        if (!Directory.Exists(_row_FullPath))
                        {
                            continue;
                        }

                        // The node's Name is used as the folder ID that the sync entries are
                        // filtered by.
                        string treeNodeFolderId = selrow.Name;
                        List<SyncFile> selectSyncFileList
                            = ApplicationData.Instance.CloneSyncFileList().FindAll(delegate(SyncFile x)
                        {
                            if (x.FolderId == treeNodeFolderId)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        });

                        List<TerioFile> downlodAlravioCloudFileList = new List<TerioFile>();
                        string lockUserStatus = "";

                        // One API call per sync entry, each with a one-item list; the result list
                        // and lock status variables are shared by all calls for this folder.
                        foreach (SyncFile downloadSyncFile in selectSyncFileList)
                        {
                            List<SyncFile> meisai = new List<SyncFile>();
                            meisai.Add(downloadSyncFile);

                            int apiResult = Class_fuc.ApiDownloadFileRawData(_row_FullPath, selectProjectId, meisai, ref downlodAlravioCloudFileList, ref lockUserStatus);
                            // Same first-failure rule as for single files: errorCode keeps the
                            // first result that is not ResultOK.
                            if (errorCode == (int)ErrorCode.ResultOK)
                            {
                                errorCode = apiResult;
                            }
                            if (apiResult == (int)ErrorCode.ResultOK || apiResult == (int)ErrorCode.ResultOK_2011)
                            {
                                // The folder's temp directory is rescanned after each call, so
                                // files from earlier calls have already been moved away, and only
                                // names equal to a FileId are handled.
                                string[] files = Directory.GetFiles(_row_FullPath);
                                for (int ii = 0; ii < files.Length; ii++)
                                {
                                    string downloadFile = files[ii];

                                    TerioUserFile tuf = findDownloadFileList.Find(delegate(TerioUserFile x)
                                    {
                                        return (Path.Combine(_row_FullPath, x.FileId) == downloadFile);
                                    });

                                    if (tuf != null)
                                    {

                                        try
                                        {
                                            if (System.IO.File.Exists(downloadFile) == true)
                                            {
                                                string ChangeFile = Path.Combine(Path.GetDirectoryName(downloadFile), Path.GetFileName(tuf.OrgFileName));
                                                System.IO.File.Move(downloadFile, ChangeFile);
                                                // DateTime.Parse uses the current culture, and a
                                                // timestamp it cannot read throws out of this
                                                // method.
                                                System.IO.File.SetLastWriteTime(ChangeFile, DateTime.Parse(tuf.AnnotTimestamp));


                                                // The target is the chosen folder plus the row's
                                                // relative path, which was created above.
                                                string ChangedFile = Path.Combine(Path.Combine(selectPath_, rfp), Path.GetFileName(tuf.OrgFileName));

                                                Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(ChangeFile
                                                    , ChangedFile
                                                    , Microsoft.VisualBasic.FileIO.UIOption.AllDialogs
                                                    , Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);

                                                //tempファイルを削除する
                                                File.Delete(ChangeFile);
                                            }

                                            // The recorded path is the FileId-named temp path,
                                            // which no longer exists after the move.
                                            retList.Add(downloadFile);
                                        }
                                        catch
                                        {
                                            //Exceptionメッセージは吐かない
                                            throw;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // After all folders are processed, the top-level directories of the temp
                    // folder are added to the returned list.
                    foreach (string folder in Directory.GetDirectories(tempPath_))
                    {
                        retList.Add(folder);
                    }
                }
            }
            return retList;
        }

        #endregion

        #region サインイン、サインアウト

        /// <summary>
        /// サインインするメソッド。
        /// 何かエラーがある場合にはダンアログボックスで表示する。
        ///                      サインアウトさせる場合もある。
        /// </summary>
        void button_login_Click(object sender, EventArgs e)
        {
            // All sign-in work, including any error dialogs and the sign-out, happens inside
            // SignIn.
            this.SignIn();
        }

        //サインイン時の呼び出し
        #region サインイン、サインアウト

        void SignIn()
        {
            #region 通知種類一覧のセット

            // The notice type table is cleared and refilled on each sign-in, so repeated sign-ins
            // do not keep earlier entries.
            Class_fuc._WebApi.NoticeTypeList.Clear();
            Class_fuc._WebApi.NoticeTypeList.Add(0x000000000001, Properties.Resources.NoticeID_001);
            Class_fuc._WebApi.NoticeTypeList.Add(0x000000000002, Properties.Resources.NoticeID_002);
            Class_fuc._WebApi.NoticeTypeList.Add(0x000000000004, Properties.Resources.NoticeID_004);
            Class_fuc._WebApi.NoticeTypeList.Add(0x000000000005, Properties.Resources.NoticeID_005);
            Class_fuc._WebApi.NoticeTypeList.Add(0x000000000006, Properties.Resources.NoticeID_006);

            #endregion

            //プログレスダイアログ
            ProgressDialog progressDialog = ProgressDialog.Instance;
            progressDialog.Show(this);
            progressDialog.Title = Properties.Resources.ApplicationTitle;
            progressDialog.Message = Properties.Resources.DuringSignin;

            // The wait cursor and the progress dialog are reset in the finally below, on every
            // path.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            toolStripStatusLabel_state.Text = ""; ;

            // signIn says whether the login stands; signOut forces SignOut(false) at the end.
            // Several paths set signOut while leaving signIn true, which signs out without an
            // error dialog.
            string errorMsg = "";
            bool passedExpirationSignOut = false;
            bool signIn = false;
            bool signOut = false;
            bool apiError = false;
            try
            {
                //サインインを試みる
                this.textBox_loginid.Text = this.textBox_loginid.Text.Trim();
                // The trimmed values are written back, so every later read of the text boxes sees
                // them.
                this.textBox_password.Text = this.textBox_password.Text.Trim();

                signIn = Class_fuc.SignIn(this.textBox_loginid.Text, this.textBox_password.Text, ref errorMsg, ref passedExpirationSignOut);
                if (signIn)
                {
                    //Server > Options > MultiFactorAuthentication オプションが設定されている場合 → 第２パスワードの認証を行う
                    if (Server.ServerInfo.Instance.FindOption("MultiFactorAuthentication"))
                    {
                        Authentication authentication = new Authentication();
                        DialogResult dialogResult = authentication.ShowDialog(this);
                        if (dialogResult != DialogResult.OK)
                        {
                            if (dialogResult == DialogResult.Abort)
                            {
                                errorMsg = authentication.errorMessage;
                                signIn = false;
                                signOut = true;

                            }
                            else
                            {
                                signIn = false;
                                signOut = true;
                            }
                        }
                    }

                    // Skipped once the second-factor step has ended the session.
                    if (signOut == false)
                    {
                        // パスワード強化対応
                        StrengthenPasswords(ref signIn, ref signOut, ref errorMsg);
                    }

                    if (signOut == false)
                    {
                        // ログイン情報が異なる場合はスタンプ情報をクリアする
                        if (!string.IsNullOrEmpty(Form_mainData.Instance.LsatSignUser))
                        {
                            int endd = Form_mainData.Instance.LsatSignUser.LastIndexOf('@');
                            string LastUserEmp = Form_mainData.Instance.LsatSignUser.Substring(endd, (Form_mainData.Instance.LsatSignUser.Length - endd));

                            endd = this.textBox_loginid.Text.LastIndexOf('@');
                            string selectUserEmp = this.textBox_loginid.Text.Substring(endd, (this.textBox_loginid.Text.Length - endd));

                            if (LastUserEmp != selectUserEmp)
                            {
                                // Cached album and report format tables are dropped when the
                                // domain part differs from the last signed-in user.
                                PhotoAlbum.PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Clear();
                                Report.ReportFormatManagement.Instance.photoAlbumFormatTable.Clear();
                                PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Clear();
                                Report.ReportFormatManagementBook.Instance.photoAlbumFormatTable.Clear();
                            }
                        }

                        //最後にログイン/ログアウトしたログインIDを設定する
                        Form_mainData.Instance.LsatSignUser = this.textBox_loginid.Text;

                        List<TerioUser> alravioUserList = new List<TerioUser>();
                        WebApiRetern getUserByLoginId = Class_fuc._WebApi.GetUserByLoginId(Class_fuc._WebApi.LoginId, alravioUserList);

                        // An API error signs out with a system error; an empty user list signs out
                        // with signIn still true, so no error dialog is shown.
                        if (WebApi.IsApiResultError(getUserByLoginId))
                        {
                            apiError = true;
                            errorMsg = Properties.Resources.MsgSystemError;
                            signIn = false;
                            signOut = true;
                        }
                        else if (alravioUserList.Count() == 0)
                        {
                            signOut = true;
                        }
                        else
                        {
                            Class_fuc._WebApi.ThisUser = alravioUserList[0];

                            // CheckExprationDate runs only if CheckTrial passes; the progress
                            // dialog is closed first because the version check can open its own
                            // dialogs, and it is shown again afterwards.
                            if (this.CheckTrial() && this.CheckExprationDate())
                            {
                                progressDialog.Close();
                                this.CheckLatestVersion();

                                progressDialog.Show(this);
                                progressDialog.Title = Properties.Resources.ApplicationTitle;
                                progressDialog.Message = Properties.Resources.DuringInfomation;

                                // _AcountID is set here and later names the download temp folder.
                                _AcountID = this.textBox_loginid.Text;

                                this.CheckPoint();

                                Panel_Select(FormPanelMode.main);

                                // Checked after the main panel is selected; if it is set, the user
                                // is told and signed out.
                                if (this.CreateFaileListImageFail)
                                {
                                    MessageBox.Show(this
                                        , Properties.Resources.err_autosync_10err
                                        , this.Text
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Error);
                                    signOut = true;
                                }
                                else
                                {
                                    // ログインしたユーザーにお知らせをしないオプション
                                    if (ApplicationData.Instance.GetNotUseNoticeList().Find(delegate(string x)
                                    {
                                        // The notice dialog is shown unless the corporation code
                                        // appears in the not-use list, where Find returns null
                                        // when no entry matches.
                                        return x == Class_fuc._WebApi.Domain.CorporationCode;
                                    }) == null)
                                    {
                                        progressDialog.Close();
                                        ShowNotice();
                                    }

                                    // フォトアルバムキャンペーンのダイアログを出す
                                    if (ApplicationData.Instance.GetNotUsePhotoAlbumList().Find(delegate(string x)
                                    {
                                        // The album campaign dialog follows the same rule, using
                                        // its own not-use list.
                                        return x == Class_fuc._WebApi.Domain.CorporationCode;
                                    }) == null)
                                    {
                                        progressDialog.Close();
                                        PhotoAlbumCampaignExpiration();
                                    }
                                }
                            }
                            else
                            {
                                signOut = true;
                            }

                            // The template, lock-group and option setup runs only while the
                            // session still stands.
                            if (signOut == false)
                            {
                                ApplicationData.Instance.SetPhotoAlbumTemplate();
                                ApplicationData.Instance.SetReportTemplate();
                                ApplicationData.Instance.IsLockGroup = Class_fuc.LockFuncExsit();
                                ApplicationData.Instance.CheckOldPhotoAlbumUse();// アルバムが旧フォーマットで登録されているかどうか

                                CloudClass.StringCheck.Instance.OptionEnableSpace = Server.ServerInfo.Instance.FindOption("EnableSpace");// オプションの有無を設定
                            }
                        }

                    }
                }

                // Sign-in is logged only when the session survives. An API error also signs the
                // user out, and apiError is checked here as well.
                if (signOut == false && apiError == false)
                {
                    //標準想定ログ出力（ログイン ->L00）
                    List<string> initTercminalInfo = new List<string>();
                    // Server version and options are logged first, then the client version and its
                    // option names.
                    initTercminalInfo.Add("■" + Properties.Resources.serverVersion);
                    initTercminalInfo.Add(Server.ServerInfo.Instance.Virsion);
                    initTercminalInfo.Add("■" + Properties.Resources.serverPoweredName);
                    initTercminalInfo.AddRange(Server.ServerInfo.Instance.GetOptions());

                    // CloudClient内のデフォルト機能関連
                    initTercminalInfo.Add("■" + Properties.Resources.tccVersion);
                    initTercminalInfo.Add(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    initTercminalInfo.Add("■" + Properties.Resources.tccFunctionName);
                    initTercminalInfo.AddRange(Option.OptionName.Instance.GetOptionNames());
                    Class_fuc.WriteLog((int)LogEventNo.EVENT_L00, initTercminalInfo.ToArray());
                }
                
            }

            catch (Exception ex)
            {
                // Exceptions are written to the console, and the sign-in is then treated as
                // failed with a system error and signed out.
                System.Console.WriteLine("SignIn: " + ex.Message);
                // Any exception is treated as a system error that ends the session.
                errorMsg = Properties.Resources.MsgSystemError;
                signIn = false;
                signOut = true;

                if (ex.InnerException != null)
                {
                    System.Console.WriteLine("SignIn InnerException: " + ex.InnerException.Message);
                }

            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                progressDialog.Close();
            }

            // The expired-password message takes priority; otherwise errorMsg is shown only when
            // it is not empty.
            if (signIn == false)
            {
                if (passedExpirationSignOut)
                {
                    //失敗した原因がパスワードの期限切れの場合
                    MessageBox.Show(this,
                        Properties.Resources.msg_PassedExpirationSignOut,
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else if (!string.IsNullOrEmpty(errorMsg))
                {
                    //警告を表示
                    MessageBox.Show(this,
                                     errorMsg,
                                     this.Text,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                }
            }

            // SignOut runs after the dialogs and the cursor reset, whether or not an error message
            // was shown.
            if (signOut)
            {
                //サインアウト
                SignOut(false);
            }
        }
        #endregion

        /// <summary>
        /// Acts only when the server requires strong passwords and the entered one fails the check.
        /// During a transition period with a readable end date, a warning is shown and the sign-in
        /// continues; an unreadable end date signs out with a system error; otherwise a password
        /// change is forced and the user is signed out.
        /// </summary>
        private void StrengthenPasswords(ref bool signIn, ref bool signOut, ref string errorMsg)
        {
            // パスワード強化対応
            if (Server.ServerInfo.Instance.FindOption("StrengthenPasswords")
                && !Myfunction.CheckStrengthenPasswords(this.textBox_password.Text)
            )
            {
                // パスワード強化移行期間対応
                if (Server.ServerInfo.Instance.FindOption("StrengthenPasswordsTransitionPeriod"))
                {

                    // 通知OPTIONから期限日を取得してMessageBox表示
                    DateTime setDt;
                    // The end date is read with TryParse in the current culture and shown as a
                    // short date in place of {expiryday}.
                    if (DateTime.TryParse(Server.ServerInfo.Instance.GetOptionDetail("StrengthenPasswordsTransitionPeriod").endDate, out setDt))
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.msg_Password_expiryWarning.Replace("{expiryday}", setDt.ToShortDateString())
                            , Properties.Resources.ApplicationTitle
                            , MessageBoxButtons.OK
                        );
                    }
                    else
                    {
                        errorMsg = Properties.Resources.MsgSystemError;
                        signIn = false;
                        signOut = true;
                    }
                }
                else
                {
                    // パスワードチェックで条件を満たしていない場合は、パスワードの変更を促す
                    ChangePasswordForce();

                    // The session ends after the change dialog whatever the dialog returned, so
                    // the user must sign in again.
                    signIn = false;
                    signOut = true;
                }
            }
        }

        /// <summary>
        /// パスワードの変更を促す
        /// </summary>
        private void ChangePasswordForce()
        {
            // The dialog uses the same WebApi instance as the main form.
            ChangePass changepass = new ChangePass();
            changepass.WebApi = Class_fuc._WebApi;


            // The cursor shows a wait state only while DoEvents processes pending messages before
            // the modal dialog opens.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            this.Cursor = Cursors.Default;

            changepass.ShowDialog(this);
            changepass.Dispose();
        }

        #region クライアントのバージョンチェック
        /// <summary>
        /// クライアントのバージョンチェック
        /// </summary>
        private void CheckLatestVersion()
        {
            //最新のクライアントのバージョンを確認
            string version = "";
            // The check runs only when the server reports a version without error; new Version
            // throws on a malformed string, and SignIn's catch then signs out.
            if (Class_fuc._WebApi.GetTccVersion(ref version).NoError())
            {
                var serverVersion = new Version(version);
                var userVersion = new Version(Application.ProductVersion);
                var result = serverVersion.CompareTo(userVersion);

                if (result > 0)
                {
                    DownloadInstall downloadInstall = new DownloadInstall();
                    downloadInstall.WebApi = Class_fuc._WebApi;

                    Application.DoEvents();

                    downloadInstall.ShowDialog(this);

                    if (downloadInstall.DownLoadComplete)
                    {
                        MessageBox.Show(this, string.Format(Properties.Resources.msg_Install, downloadInstall.DownLoadFile),
                            Properties.Resources.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }

                    downloadInstall.Dispose();
                }
            }
        }
        #endregion

        #region お知らせ
        private void ShowNotice()
        {
            // The notices returned for the dialog setting are passed to the dialog; with none, no
            // dialog is shown.
            List<Notice> notices = Class_fuc._WebApi.AdjustNotice(
                Properties.Settings.Default.Env_Env_ShowTcInfoDialog);

            if (notices.Count > 0)
            {
                FormTCinfo tcinfo = new FormTCinfo();
                tcinfo.noticeList.AddRange(notices);
                tcinfo.ShowInTaskbar = false;
                tcinfo.WebApi = Class_fuc._WebApi;

                Application.DoEvents();

                tcinfo.ShowDialog(this);
                tcinfo.Dispose();
            }
        }
        #endregion

        #region プリペイドポイント
        /// <summary>
        /// Warns only prepaid users with 100 points or fewer: 0 or less shows the zero-point
        /// warning, and 1 to 100 shows the warning with the count, e.g. 40 appends 40.
        /// </summary>
        private void CheckPoint()
        {
            #region プリペイドユーザー

            if (!Class_fuc._WebApi.Domain.IsPripaidUser())
            {
                return;
            }

            if (Class_fuc._WebApi.Domain.RemainingPoint() > 100)
            {
                return;
            }

            // Setting TopMost on and off brings the form to the front before the message box.
            TopMost = true;
            TopMost = false;

            if (Class_fuc._WebApi.Domain.RemainingPoint() <= 0)
            {
                MessageBox.Show(this, Properties.Resources.RemainingPointZoroWarning,
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
                
            // This box has no owner form and is shown with DefaultDesktopOnly.
            MessageBox.Show(Properties.Resources.RemainingPointWarning + " " +
                        Class_fuc._WebApi.Domain.RemainingPoint().ToString(),
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);

            #endregion
        }
        #endregion

        #region サーバー有効期限
        /// <summary>
        /// Returns true when no expiration date is set or it has not passed; returns false on an
        /// unreadable date or an expired one, and signs out only in the expired case.
        /// </summary>
        private bool CheckExprationDate()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(Class_fuc._WebApi.ExpirationDate))
            {
                TopMost = true;
                TopMost = false;

                DateTime dt;
                try
                {
                    // The date must match yyyy/MM/dd exactly after trimming; any other format
                    // shows an error and returns false.
                    dt = DateTime.ParseExact(
                        Class_fuc._WebApi.ExpirationDate.Trim(), 
                        "yyyy/MM/dd", 
                        System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    MessageBox.Show(this, Properties.Resources.msg_FailedGetExpirationDate,
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                TimeSpan ts1 = new TimeSpan(1, 0, 0, 0);
                // Remaining time runs to the end of the expiry day: at 12:00 three days before it,
                // ts2 is 3.5 days.
                TimeSpan ts2 = dt + ts1 - System.DateTime.Now;

                // When that time is used up the user is told and Class_fuc.SignOut is called here,
                // before SignIn's own sign-out.
                if (ts2.TotalDays <= 0)
                {
                    MessageBox.Show(this, Properties.Resources.msg_PassedExpiration,
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Class_fuc.SignOut();
                    return false;
                }
                //10日以内なら常時表示
                else if (ts2.Days <= 10)
                {
                    if (ts2.TotalDays >= 1)
                    {
                        MessageBox.Show(this,
                            string.Format(Properties.Resources.msg_LastDayExpiration,
                                ts2.Days.ToString()),
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this, Properties.Resources.msg_TodayExpiration,
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    result = true;
                }
                else if (ts2.Days <= 30)
                {
                    //30日以内は一回だけ表示
                    if (ReadDisplayedLimit30DaysMessageRegData() == false)
                    {
                        MessageBox.Show(this,
                            string.Format(Properties.Resources.msg_LastDayExpiration,
                                ts2.Days.ToString()),
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    result = true;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Reads and then sets a per-corporation, per-login flag under HKEY_CURRENT_USER. It
        /// returns false only when the flag is missing or 0, so the first call returns false and
        /// later calls return true.
        /// </summary>
        private bool ReadDisplayedLimit30DaysMessageRegData()
        {
            string key = Microsoft.Win32.Registry.CurrentUser.Name + @"\Software\AlravioCloud\RenvaTra\"
                + Class_fuc._WebApi.Domain.CorporationCode + "\\"
                + Class_fuc._WebApi.LoginId;

            string value = null;
            try
            {
                // HKEY_CURRENT_USERの値を取得する
                value = (string)Microsoft.Win32.Registry.GetValue(key, "DisplayedLimit30DaysMessage", "0");
            }
            catch
            {

            }

            if (value == null)
            {
                value = "0";
            }

            //HKEY_CURRENT_USERの値を登録する
            Microsoft.Win32.Registry.SetValue(key, "DisplayedLimit30DaysMessage", "1");
            return (value != "0");
        }
        #endregion
        #endregion
    }
}
