/*
 * Handles the main window's close sequence, the server synchronisation of the cloud tree and file
 * list, the periodic auto-update loop, and the fetching and display of thumbnails in the cloud
 * list view. Closing asks the user about pending uploads and sign-out, then cancels downloads,
 * saves window and login settings and deletes working folders. UpdateProject and SyncThumbnail
 * rebuild treeView_cloud and listView_cloud for the current project and restore the earlier
 * selection by its path. A background loop calls auto_update_Info at an interval, and its results
 * reach the UI thread through Invoke into updateInfo_retun; thumbnails reach the list through
 * set_thums and set_thums_set in the same way. SynchronismEnabled_flg is the shared switch that
 * disables the sync, download and project-selection controls while work is running.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Versioning;
using System.Web;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using Ionic.Zip;
using static Class_fuc;
using TCWebAPI;
using System.Collections.Generic;
using PhotoAlbum;
using DalroVik.fol_main;
using System.Linq;
using System.Threading;
using Report;
using DalroVik.fol_preview;
using Microsoft.SqlServer.Server;
using System.Drawing.Imaging;

namespace DalroVik
{
    public partial class Form_main: Form
    {
        #region サーバ同期
        #region 停止 ( 自動取得に移行 )
        /// <summary>
        /// Runs when the form is about to close. With an account signed in, the user must confirm
        /// before SignOut(false) runs, and a No or Cancel at any prompt sets e.Cancel and returns
        /// before any cleanup. Otherwise the cleanup after the account block always runs, even when
        /// the close ends up cancelled because _AcountID is still set at that point.
        /// </summary>
        private void Form_main_FormClosing(object sender, FormClosingEventArgs e)
        {
            var ret = DialogResult.Yes;

            // The prompts below apply only while an account ID is set; without one the form goes
            // straight to cancelling downloads and saving settings.
            if (!string.IsNullOrEmpty(_AcountID))
            {
                // 未登録ファイルが一つでも存在する場合、メッセージを表示する。
                if (noneFile_lst.Count > 0 || noneFileListRawData.Count > 0)
                {
                    // Pending local files in either unregistered list take precedence. The user is
                    // warned that they stay unregistered, and No is the default button, so
                    // pressing Enter keeps the window open.
                    var msg = Properties.Resources.msg_unregistered_signout;
                    ret = MessageBox.Show(this, msg, this.Text,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (ret == System.Windows.Forms.DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }

                }
                else
                {
                    // 追加画面が開いているか確認
                    // ドキュメント一覧モードと、リストの閲覧で、追加画面があるかどうかの条件は異なる
                    if( _viewerViewMode != BMPCanvas.ViewerMode.Off  &&  pdfView1.CheckAdditionDiscarded())
                    {
                        // 閲覧画面を閉じる場合、既にリストがあるかチェックする
                        ret = System.Windows.Forms.MessageBox.Show(this, DalroVik.Properties.Resources.msg_Popup_AdditionDiscarded, this.Text,
                                                System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
                        // Cancel on the discard prompt stops the close. OK falls through to the
                        // ordinary sign-out question, so the user can be asked twice.
                        if (ret == System.Windows.Forms.DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }


                    // This answer overwrites the discard answer, so only this Yes/No decides
                    // whether SignOut runs.
                    ret = MessageBox.Show(this, Class_MSG.msgLst.SignOut_Conf, this.Text,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }


                // Yes from either branch signs out. No cancels the close and skips all of the
                // cleanup below.
                if (ret == DialogResult.Yes)
                {
                    SignOut(false);

                }
                else
                {
                    e.Cancel = true;
                    return;
                }

            }

            // dwonload
            Class_fuc.Set_Async(Class_fuc.localProject.ProID, ref handle_lst, ref waitFile_lst);


            // PDFファイル閲覧・印刷用のデータを開放する
            fol_preview.PdfViewData.Instance.CancelPhotoDownload();

            // サムネイル取得の中止
            ApplicationData.Instance.CancelThumbnailDownload();

            // 設定されていたイベントをクリア。
            ApplicationData.Instance.ClearThumbnailDLStartCallBack();
            // The start, end and complete thumbnail callbacks are all cleared here, after the
            // downloads are cancelled and before the working folders below are deleted.
            ApplicationData.Instance.ClearThumbnailDLEndCallBack();
            ApplicationData.Instance.ClearThumbnailDLCompleteCallBack();



            // Settings are written only when no account ID is set at this point. If _AcountID is
            // still populated, the close is cancelled instead, yet the folder cleanup that follows
            // still runs.
            if (string.IsNullOrEmpty(_AcountID)) 
            {
                // セーブ初期化
                main_save();

                // フォームサイズの最大化を保持する。
                if (this.WindowState == FormWindowState.Normal)
                {
                    // In the Normal state, Bounds is the actual window rectangle.
                    Properties.Settings.Default.Bounds = this.Bounds;
                }
                else
                {
                    // While the window is maximized or minimized, RestoreBounds gives the
                    // normal-state rectangle, so the next launch restores a usable size rather
                    // than the maximized or iconic one.
                    Properties.Settings.Default.Bounds = RestoreBounds;
                    // A minimized window is switched to Normal first, so the WindowState saved
                    // below is never Minimized; Maximized is kept as it is.
                    if(this.WindowState == FormWindowState.Minimized)
                    {
                        this.WindowState = FormWindowState.Normal;
                    }
                    
                }
                Properties.Settings.Default.WindowState = this.WindowState;


                // The login ID is kept only when the retention box is ticked. Otherwise both the
                // flag and the stored ID are cleared, the ID to an empty string.
                if (checkBox_retention.Checked)
                {
                    Properties.Settings.Default.accountID_save = true;
                    Properties.Settings.Default.accountID = textBox_loginid.Text;
                }
                else
                {
                    Properties.Settings.Default.accountID_save = false;
                    Properties.Settings.Default.accountID = "";
                }

                // ユーザーの最後の分割位置を保存
                Properties.Settings.Default.PdfViewSplitterDistance = pdfView1.splitContainer1.SplitterDistance;

                // Save persists every Settings value assigned above in one write; none of them is
                // stored without it.
                Properties.Settings.Default.Save();
            }
            else
            {
                //ログインのキャンセル
                e.Cancel = true;
            }

            // tmpフォルダの削除 …　その１
            try
            {
                // Every subfolder of the cloud working folder is removed recursively, each in its
                // own try, so one locked folder does not stop the rest. The cloud folder itself is
                // kept, and UpdateProject recreates it if it is missing.
                if (Directory.Exists(Class_info.TerioCloudFolder()))
                {
                    foreach (var delDir in Directory.GetDirectories(Class_info.TerioCloudFolder()))
                    {
                        try
                        {
                            if (Directory.Exists(delDir))
                            {
                                Directory.Delete(delDir, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            

            // tmpフォルダの削除 …　その２
            try
            {
                // Each working subfolder of the temp folder is removed in a separate try block, so
                // a failure on "in" still lets "PreView", "Thumb", "jpeg", "out" and "Filter" be
                // attempted.
                var del_folder = Path.Combine(Class_info.GetTerioTempFolder(), "in");
                Class_fuc.DeleteFolderAndFile(del_folder);

               
            }
            catch
            {
            }
            try
            {
                var del_folder = Path.Combine(Class_info.GetTerioTempFolder(), "PreView");
                Class_fuc.DeleteFolderAndFile(del_folder);
            }
            catch
            {
            }
            try
            {
                var del_folder = Path.Combine(Class_info.GetTerioTempFolder(), "Thumb");
                Class_fuc.DeleteFolderAndFile(del_folder);
            }
            catch
            {
            }
            try
            {
                var del_folder = Path.Combine(Class_info.GetTerioTempFolder(), "jpeg");
                Class_fuc.DeleteFolderAndFile(del_folder);
            }
            catch
            {
            }
            try
            {
                var del_folder = Path.Combine(Class_info.GetTerioTempFolder(), "out");
                Class_fuc.DeleteFolderAndFile(del_folder);
            }
            catch
            {
            }
            try
            {
                var del_folder = Path.Combine(Class_info.GetTerioTempFolder(), "Filter");
                Class_fuc.DeleteFolderAndFile(del_folder);
            }
            catch
            {
            }

            // アプリケーションが使用していた作業用フォルダの削除
            try
            {
                // TerioGUI under the system temp path is emptied one folder at a time, with each
                // failure logged to the console, and then deleted itself.
                string terioAppFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TerioGUI"); // アプリフォルダ
                if (Directory.Exists(terioAppFolder))
                {
                    foreach (var deleteDir in Directory.GetDirectories(terioAppFolder))
                    {
                        try
                        {
                            if (Directory.Exists(deleteDir))
                            {
                                Directory.Delete(deleteDir, true);
                            }
                        }
                        catch (Exception err)
                        {
                            Console.WriteLine("Form_main_FormClosing 001: " + err.Message);
                        }
                    }
                }


                // This recursive delete also removes files left at the top level. If the folder
                // does not exist it throws, and the catch below logs message 002.
                Directory.Delete(terioAppFolder, true);

            }
            catch (Exception err)
            {
                Console.WriteLine("Form_main_FormClosing 002: " + err.Message);
            }


            // 作業用テキストファイルの削除
            try
            {
                // File.Delete does not throw for a missing file, so this catch only handles cases
                // such as a locked file or a missing directory.
                File.Delete(PhotoAlbumBookModel.Instance.PhotoAlbumDir + "\\PhotoSortResult.txt");
            }
            catch (Exception ex)
            {

            }
            // 作業用テキストファイルの削除
            try
            {
                // The report sort file follows the same rule as the photo album sort file, using
                // the report directory.
                File.Delete(ReportBookModel.Instance.ReportDir + "\\ReportSortResult.txt");
            }
            catch (Exception ex)
            {

            }
            //  作業用TXTファイルの保管
            PhotoAlbum.PhotoAlbumBookModel.Instance.WritePhotoAlbumBookXml();

            //  作業用TXTファイルの保管
            Report.ReportBookModel.Instance.WriteReportBookXml();

        }
        #endregion
        /// <summary>
        /// 同期の表示情報の更新
        /// </summary>
        /// <param name="getDocument">true:ドキュメント一覧を再取得する</param>
        private void UpdateProject(bool getDocument)
        {
            // BeginUpdate on both views suspends repainting while nodes and items are cleared and
            // rebuilt; the matching EndUpdate calls come at the end of the method.
            treeView_cloud.BeginUpdate();
            listView_cloud.BeginUpdate();
            bool getResult = true;
            string ErrMSG = "";

            // Get_ProjectID reports its outcome through getResult and ErrMSG. The returned ID
            // decides below whether any synchronisation happens at all.
            string getProid = Get_ProjectID(ref getResult, ref ErrMSG);
            // サーバー情報の読み込み。(TreeとList)
            string select_node_Name = null;

            // 選択テリオ情報の取得
            if (treeView_cloud.SelectedNode != null)
            {
                // The full path of the selected node is saved before the tree is cleared, so
                // ReSelect_TreeCloud can select the same node again after View_TreeCloud rebuilds
                // it.
                select_node_Name = treeView_cloud.SelectedNode.FullPath;

            }

            // クラウドのツリーノードを初期化
            if (treeView_cloud.Nodes.Count > 0 && treeView_cloud.Nodes[0] != null)
            {
                // 選択は上で保存したパスで後から戻す（Mono は消したノードの子孫を選択したまま残す）
                treeView_cloud.SelectedNode = null;
                // Only the children of the root node are cleared and the root itself stays, which
                // updateInfo_retun relies on when it strips Nodes[0].Text from a selected path.
                treeView_cloud.Nodes[0].Nodes.Clear();
            }
            // ファイルのリストビューの初期化
            listView_cloud.Items.Clear();

            // A blank or whitespace-only project ID counts as no project: both views stay empty,
            // and no server call or progress display happens.
            if (!string.IsNullOrEmpty(getProid.Trim()))//didn't select "empty"
            {
                try
                {
                    pdfView1.Clear();
                    upButtonEnabled();

                    // The bar is shown with its value reset to 0 and left in Blocks style while
                    // the try runs; the finally hides it again.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.Visible = true;
                    progressBar.Value = 0;
                    progressBar.Style = ProgressBarStyle.Blocks;

                    // The cloud working folder is created again here if the closing cleanup or
                    // anything else removed it.
                    if (!Directory.Exists(Class_info.TerioCloudFolder()))
                    {
                        System.IO.Directory.CreateDirectory(Class_info.TerioCloudFolder());
                    }
                    string rootDir = "";

                    string selectFolderID = "";
                    GetSelectFolderID(ref getResult, ref selectFolderID);

                    // アカウントIDが取得できなかった時。⇒ログインイベント以外に移動
                    if (!string.IsNullOrEmpty(_AcountID))
                    {
                        // サーバー情報一覧の取得。(TreeとList)
                        toolStripStatusLabel_state.Text = Class_MSG.msgLst.serverSynchronism_start;

                        // fileSynchronism gives the per-account sync root. CreateDirectory does
                        // nothing when the folder already exists, and any failure is ignored, so
                        // synchronisation is still attempted.
                        rootDir = Class_info.fileSynchronism(_AcountID);

                        try
                        {
                            System.IO.Directory.CreateDirectory(rootDir);
                        }
                        catch
                        {

                        }
                        if (!string.IsNullOrEmpty(getProid))
                        {
                            // Sync controls are disabled while the project is fetched. They are
                            // re-enabled early on an API error and in every case by the finally
                            // block.
                            SynchronismEnabled_flg(false);
                            // プロジェクト情報を取得
                            string api_errMsg = "";

                            // An empty api_errMsg after this call is treated as success; any text
                            // in it replaces the OK message in the status bar. getDocument is
                            // passed through, and Sync_Files passes true so the document list is
                            // fetched again.
                            Class_fuc.SET_SelectProject(getProid, ref api_errMsg, getDocument);

                            if (string.IsNullOrEmpty(api_errMsg))
                            {
                                // 選択プロジェクトの取得：Class_fuc.localProject
                                Class_fuc.GetProjectID();
                                // After the project is selected, GetProjectID and then
                                // syncProjectFiles run. syncProjectFiles gets waitFile_lst by
                                // reference, the same list that the closing code and
                                // auto_update_Info pass along.
                                Class_fuc.syncProjectFiles(ref waitFile_lst);

                                toolStripStatusLabel_state.Text = Class_MSG.msgLst.serverSynchronism_OK;

                            }
                            else
                            {
                                toolStripStatusLabel_state.Text = api_errMsg;
                                SynchronismEnabled_flg(true);
                            }
                        }
                        else
                        {

                            // プロジェクトの選択が未選択状態
                            if (string.IsNullOrEmpty(getProid))
                            {
                                toolStripStatusLabel_state.Text = DalroVik.Properties.Resources.SigninMSG_904;
                            }
                            else
                            {
                                toolStripStatusLabel_state.Text = Class_MSG.msgLst.serverSynchronism_Error(ErrMSG);

                            }
                        }
                    }

                    // The tree is redrawn whether the server call succeeded or failed. The saved
                    // path is then reselected if there was one.
                    View_TreeCloud(null, null, CloudClass.OrverWrite.NONE);

                    if (!string.IsNullOrEmpty(select_node_Name))
                    {
                        ReSelect_TreeCloud(select_node_Name, "", "", false);
                    }

                }
                finally
                {
                    // The finally hides the progress bar and re-enables the sync controls even
                    // when an exception escapes the try.
                    progressBar.Visible = false;
                    SynchronismEnabled_flg(true);

                }
            }
            treeView_cloud.EndUpdate();
            listView_cloud.EndUpdate();

        }
        /// <summary>
        /// 同期処理
        /// </summary>
        private void Sync_Files()
        {
            // アカウントIDが取得できなかった時。⇒ログインイベント以外に移動
            
            UpdateProject(true); // ドキュメント一覧を取得する
            // auto_update_Info is async void, so this call returns at its first await that does
            // not complete at once. If the update lock is busy, the controls are re-enabled on the
            // next line before the update has run.
            SynchronismEnabled_flg(false);
            auto_update_Info();
            SynchronismEnabled_flg(true);
            return;
        }
        private void AttachThumbnail(bool downthumb = false)
        {
            return;
        }
        private void GetFilesEndInvoke(IAsyncResult ar)
        {
            // サーバ情報受信終了
            delegate_get_files get_files_Worker = (delegate_get_files)ar.AsyncState;
            // EndInvoke completes the asynchronous call started with BeginInvoke and rethrows any
            // exception the worker threw. ar.AsyncState must be the same delegate_get_files
            // instance that was passed as the state.
            get_files_Worker.EndInvoke(ar);

        }
        /// <summary>
        /// Rebuilds the cloud tree and list like UpdateProject but without selecting the project on
        /// the server: it clears the viewer and both views, synchronises the files of the current
        /// project, redraws the tree and reselects the earlier path. On success the sync controls
        /// are disabled and are not re-enabled here, which is left to other code such as
        /// get_files_return.
        /// </summary>
        private void SyncThumbnail()
        {
            // ファイルの取得
            string select_node_Name = null;

            pdfView1.Clear();
            upButtonEnabled();

            // 選択テリオ情報の取得
            if (treeView_cloud.SelectedNode != null)
            {
                select_node_Name = treeView_cloud.SelectedNode.FullPath;

            }

            // クラウドのツリーノードを初期化
            if (treeView_cloud.Nodes.Count > 0 && treeView_cloud.Nodes[0] != null)
            {
                treeView_cloud.Nodes[0].Nodes.Clear();
            }
            // ファイルのリストビューの初期化
            listView_cloud.Items.Clear();

            // As in UpdateProject, the cloud working folder is created on demand before syncing.
            if (!System.IO.Directory.Exists(Class_info.TerioCloudFolder()))
            {
                System.IO.Directory.CreateDirectory(Class_info.TerioCloudFolder());
            }
            // アカウントIDが取得できなかった時。⇒ログインイベント以外に移動
            if (!string.IsNullOrEmpty(_AcountID))
            {
                // サーバー情報一覧の取得。(TreeとList)
                toolStripStatusLabel_state.Text = Class_MSG.msgLst.serverSynchronism_start;

                string rootDir = Class_info.fileSynchronism(_AcountID);

                try
                {
                    System.IO.Directory.CreateDirectory(rootDir);
                }
                catch
                {

                }

                bool getResult = true;
                string ErrMSG = "";
                string getProid = Get_ProjectID(ref getResult, ref ErrMSG);

                // Here getResult, not the ID, decides the branch. On failure, an empty ID shows
                // the no-project message and any other ID shows the sync error with ErrMSG.
                if (getResult)
                {

                    SynchronismEnabled_flg(false);

                    // プロジェクト情報を取得
                    Class_fuc.GetProjectID();
                    Class_fuc.syncProjectFiles(ref waitFile_lst);
                }
                else
                {
                    if (string.IsNullOrEmpty(getProid))
                    {
                        toolStripStatusLabel_state.Text = DalroVik.Properties.Resources.SigninMSG_904;
                    }
                    else
                    {
                        toolStripStatusLabel_state.Text = Class_MSG.msgLst.serverSynchronism_Error(ErrMSG);

                    }
                }

            }

            View_TreeCloud(null, null, CloudClass.OrverWrite.NONE);

            if (!string.IsNullOrEmpty(select_node_Name))
            {
                ReSelect_TreeCloud(select_node_Name, "", "", false);
            }

        }

        /// <summary>
        /// Fetches thumbnails from the server for the project, then loads them into the list for
        /// the selected folder. It always ends by invoking get_files_return on the UI thread with
        /// the status text, which re-enables the sync controls. Only the thumbnail, contents and
        /// icon list modes fetch anything; other modes just report OK.
        /// </summary>
        private void getThumbnailFiles(string rootDir, string ProjectID, string selectFolderID)
        {
            Class_fuc.GetFolder_exFile_lst();
            string retMsg = "";
            try
            {
                // 取り出し予約者
                List<String> createThums_lst = new List<string>();

                string api_errMsg = "";
                if (_listviewMode == FileListViewMode.thumbnail
                 || _listviewMode == FileListViewMode.contents
                 || _listviewMode == FileListViewMode.icon)
                {

                    // The two null arguments and the by-reference list go to GetAPI_Thumb as they
                    // are. Only NoError() on its result decides between building thumbnails and
                    // reporting the error code.
                    WebApiRetern ret2 = Class_fuc.GetAPI_Thumb(rootDir, ProjectID, null, null, ref createThums_lst);

                    if (ret2.NoError())
                    {
                        retMsg = Class_MSG.msgLst.serverSynchronism_OK;

                        // サムネイルの作成。
                        List<Class_cls.Val_LViewFile> get_lst;
                        string getProid = Class_fuc.GetProjectID();
 

                        get_lst = Class_fuc.Get_ListItem_Cloud(selectFolderID, rootDir);


                        List<String> paths = new List<String>();
                        foreach (var temp_info in get_lst)
                        {
                            // Forward slashes are turned into backslashes so the paths match the
                            // form that set_thums and set_thums_set build. For example,
                            // "A/B/c.pdf" becomes "A\B\c.pdf".
                            string filefilter = temp_info.FilePath.Replace('/', '\\');
                            paths.Add(filefilter);
                        }
                        set_thums(paths, getProid);
                    }
                    else
                    {

                        if (!Class_info.view_allinfo)
                        {
                            if (api_errMsg == WebApiErrorConst.GetApiErrorText(905) || api_errMsg == WebApiErrorConst.GetApiErrorText(906))
                            { }
                            else
                            {
                                api_errMsg = "";
                            }
                        }
                        // The status shows the API error code in parentheses. For example, error
                        // code 12 gives serverSynchronism_Error("(12)").
                        retMsg = Class_MSG.msgLst.serverSynchronism_Error("(" + ret2.ErrorCode.ToString() + ")");
                    }
                }
                else
                {
                    retMsg = Class_MSG.msgLst.serverSynchronism_OK;
                }
            }
            catch (System.Exception e)
            {
                Class_MSG.msgLst.serverSynchronism_Error(e.Message);
            }
            finally
            {
                // This runs even after an exception, in which case retMsg is still empty and
                // get_files_return clears the status text while re-enabling synchronisation.
                // Invoke blocks until the UI thread has run it.
                delegate_get_files_return getFileRet = new delegate_get_files_return(get_files_return);
                this.Invoke(getFileRet, retMsg);
            }

        }
        /// <summary>
        /// Loads thumbnails for the selected folder without any server call, for the same three
        /// list modes as getThumbnailFiles. It does not change the status text or the sync
        /// controls, and exceptions are caught here.
        /// </summary>
        private void showThumbnailFiles(string rootDir, string ProjectID, string selectFolderID)
        {
            try
            {

                if (_listviewMode == FileListViewMode.thumbnail
                 || _listviewMode == FileListViewMode.contents
                 || _listviewMode == FileListViewMode.icon)
                {
                    List<Class_cls.Val_LViewFile> get_lst;
                    string getProid = Class_fuc.GetProjectID();

                    get_lst = Class_fuc.Get_ListItem_Cloud(selectFolderID, rootDir);


                    List<String> paths = new List<String>();
                    foreach (var temp_info in get_lst)
                    {
                        string filefilter = temp_info.FilePath.Replace('/', '\\');
                        paths.Add(filefilter);
                    }
                    set_thums(paths, getProid);
                }

            }
            catch (System.Exception e)
            {
                Class_MSG.msgLst.serverSynchronism_Error(e.Message);
            }

        }
        /// <summary>
        ///  終了時の処理
        /// </summary>
        private void get_files_return(string info_MSG)
        {

            // Runs on the UI thread via Invoke from getThumbnailFiles. It shows the message and is
            // the point where the sync controls are re-enabled after that background fetch.
            toolStripStatusLabel_state.Text = info_MSG;

            SynchronismEnabled_flg(true);
            return;
        }
        #region サムネール作成
        /// <summary>
        /// サムネールx作成処理
        /// </summary>
        private void make_thums(List<TCWebAPI.TerioFile> TFile_lst, string ProjectID)
        {
            string retMsg = "";
            try
            {
                // Thumbnails are made only when the directory from fileThumbnail_thum exists;
                // otherwise the error message names that missing path. The output folder is per
                // account and project and is created on demand.
                if (System.IO.Directory.Exists(Class_info.fileThumbnail_thum()))
                {
                    string out_folder = Class_info.fileThumbnail_out(_AcountID, ProjectID);
                    // 無いなら作る
                    if (!System.IO.Directory.Exists(out_folder))
                    {
                        System.IO.Directory.CreateDirectory(out_folder);
                    }
                    string err_info = "";
                    // Make_thumbnail is given the account's sync root and out_folder and fills
                    // err_info; its bool result picks the OK or the error message.
                    if (Class_fuc.Make_thumbnail(TFile_lst, Class_info.fileSynchronism(_AcountID), out_folder, ref err_info))
                    {
                        retMsg = Class_MSG.msgLst.MakeThum_OK;
                    }
                    else
                    {
                        retMsg = Class_MSG.msgLst.MakeThum_error(err_info);
                    }

                }
                else
                {
                    retMsg = Class_MSG.msgLst.MakeThum_error(Class_MSG.msgLst.Search_notFound(Class_info.fileThumbnail_thum()));
                }
            }
            catch (System.Exception e)
            {
                retMsg = Class_MSG.msgLst.MakeThum_error(e.Message);
            }
            finally
            {
                // The result message always goes back through Invoke, whether thumbnails were
                // made, failed or threw.
                delegate_make_thum_return getFileRet = new delegate_make_thum_return(make_thums_return);
                this.Invoke(getFileRet, retMsg);
            }

        }
        /// <summary>
        ///  終了時の処理
        /// </summary>
        private void make_thums_return(string info_MSG)
        {

        }
        #endregion

        /// <summary>
        /// 自動同期の開始
        /// </summary>
        private void StartAutoSynchro()
        {


            // Only one polling loop may run. dele_sUpdate is not reset when the loop ends; SignOut
            // resets it, so a later call starts a new loop only after a sign-out.
            if (dele_sUpdate == null)
            {
                // The delegate is started with BeginInvoke, so auto_update_whileInfo runs on a
                // thread-pool thread and this method returns at once.
                dele_sUpdate = new delegate_set_update(auto_update_whileInfo);
                dele_sUpdate.BeginInvoke(null, null);
            }

        }
        /// <summary>
        /// A polling loop that runs until startAutoUpdate_flg is false. Each pass calls
        /// auto_update_Info only when updates are not paused and the document list fetch has ended,
        /// then sleeps; a paused pass still sleeps.
        /// </summary>
        private void auto_update_whileInfo()
        {
            while (startAutoUpdate_flg)
            {
                if (!pauseAutoUpdate_flg && documentListGetEndFlg)
                {
                    auto_update_Info();
                }
                // The flag is read again after the update, so a stop requested during it skips the
                // sleep.
                if (startAutoUpdate_flg)
                {
                    // A sync interval of zero or less ends the loop instead of sleeping. For
                    // example, syncMinute 5 and AutoUpdateWait 1.0 give 1000 × 5 × 60 × 1.0 =
                    // 300000 ms, and a wait factor of 0.5 halves that to 150000 ms.
                    if (Class_info.syncMinute() > 0)
                    {
                        double _wait = Properties.Settings.Default.AutoUpdateWait;
                        System.Threading.Thread.Sleep((int)((1000d * Class_info.syncMinute() * 60d) * _wait));
                    }
                    else
                    {
                        startAutoUpdate_flg = false;

                    }
                }
            }
        }

        #region 自動更新処理
        /// <summary>
        /// 自動更新処理
        /// </summary>
        private async void auto_update_Info()
        {
            try
            {
                // The lock lets only one update run at a time, and every path, including the early
                // returns, leaves through the finally that releases it.
                await auto_update_InfoLock.WaitAsync();

                var InfoMsg_lst = new List<string>();

                string writetxt = "";
                // The timestamp is taken once in yyyy/MM/dd HH:mm:ss form, so every message line
                // from one run shows the same time.
                writetxt = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                // With no local project ID, the run only tries ReSignIn and then ends. A
                // successful sign-in performs no update in this pass; that is left to the next
                // one.
                if (string.IsNullOrEmpty(Class_fuc.localProject.ProID))
                {
                    string retErrMSG = "";
                    if (Class_fuc.ReSignIn(ref retErrMSG))
                    {
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {

                    bool err_flg = false;

                    // サーバー情報一覧の取得

                    try
                    {
                        string rootDir = Class_info.fileSynchronism(_AcountID);

                        //**************************************************************
                        // 手順① ローカルのテリオファイルとの比較などして、更新が必要かを確認する
                        // サーバからの最終更新日情報が存在した場合には、ローカルで更新が必要かを確認する。
                        bool upsate_cahge_flg = false;
                        string ErrMSG = "";
                        List<CloudClass.SyncupdateFolder> searchfolders = new List<CloudClass.SyncupdateFolder>();
                        var local_project = new Class_fuc.LocalProjects();

                        // searchfolders is read below as the list of changed folders.
                        // upsate_cahge_flg is later passed to updateInfo_retun, where it forces a
                        // list refresh.
                        WebApiRetern webret = Class_fuc.SeachUpdate_info(searchfolders, waitFile_lst, handle_lst, local_project, rootDir, ref upsate_cahge_flg, ref ErrMSG);

                        #region 切替指示による処理中断
                        // 切替指示により、自動更新の処理を中断
                        if (!normalSearchFlag)
                        {
                            // 処理が完了していれば更新を完了させて終了
                            if (webret.NoError())
                            {
                                // When normalSearchFlag is false, the run is abandoned by throwing
                                // to the catch below. The flag is set back to true only if the
                                // search succeeded, so after a failed search the next run is
                                // abandoned as well.
                                normalSearchFlag = true;    // 通常
                            }
                            // 処理がされていなければ一度タスク終了
                            throw new Exception();
                        }
                        #endregion

                        if (webret.NoError())
                        {

                            if (searchfolders.Count > 0)
                            {

                                foreach (var searchinfo_temp in searchfolders)
                                {
                                    string Key = "";
                                    // Each changed folder gives one message line. For example, a
                                    // FileAdd state for folder "A/B" yields the timestamp, a
                                    // space, syncFState_FileAdd, ": " and "A/B". A state not
                                    // listed here leaves Key empty.
                                    switch (searchinfo_temp.FolderState)
                                    {
                                        case CloudClass.SyncFileState.FileUpdateOK:
                                            Key = Class_MSG.msgLst.syncFState_FileUpdateOK;
                                            break;
                                        case CloudClass.SyncFileState.FileAdd:
                                            Key = Class_MSG.msgLst.syncFState_FileAdd;
                                            break;
                                        case CloudClass.SyncFileState.FileUpdate:
                                            Key = Class_MSG.msgLst.syncFState_FileUpdate;
                                            break;
                                        case CloudClass.SyncFileState.FileDelete:
                                            Key = Class_MSG.msgLst.syncFState_FileDelete;
                                            break;
                                        case CloudClass.SyncFileState.FolderAdd:
                                            Key = Class_MSG.msgLst.syncFState_FolderAdd;
                                            break;
                                        case CloudClass.SyncFileState.FolderUpdate:
                                            Key = Class_MSG.msgLst.syncFState_FolderUpdate;
                                            break;
                                        case CloudClass.SyncFileState.FolderDelete:
                                            Key = Class_MSG.msgLst.syncFState_FolderDelete;
                                            break;
                                        case CloudClass.SyncFileState.none:
                                            Key = Class_MSG.msgLst.syncFState_none;
                                            break;
                                    }

                                    InfoMsg_lst.Add(writetxt + " " + Key + ": " + searchinfo_temp.FolderPath);
                                }
                            }
                        }
                        else
                        {
                            // Only error codes -2001 and -2002 (err_network), -2004 and -2005
                            // (err_serverconect), and return codes 905 and 906
                            // (err_serverconect_resign) set err_flg. Any other failure passes on
                            // to updateInfo_retun with no messages.
                            if (webret.ErrorCode == -2001 || webret.ErrorCode == -2002)
                            {
                                // ネットワーク
                                InfoMsg_lst.Add(Class_MSG.msgLst.err_network);
                                err_flg = true;
                            }
                            else if (webret.ErrorCode == -2004 || webret.ErrorCode == -2005)
                            {
                                // サーバ
                                InfoMsg_lst.Add(Class_MSG.msgLst.err_serverconect);
                                err_flg = true;
                            }
                            else if (webret.RetCode == 905 || webret.RetCode == 906)
                            {
                                // サーバ
                                InfoMsg_lst.Add(Class_MSG.msgLst.err_serverconect_resign);
                                err_flg = true;
                            }

                        }

                        // 登録ファイルのキャンセル
                        DalroVik.fol_main.Form_mainData.Instance.RemoveRegistFile(waitFile_lst);

                        // RemoveRegistFile above runs with waitFile_lst whether or not the search
                        // succeeded.
                        try
                        {
                            if (!err_flg)
                            {
                                // ⇒同期作業を走らせる
                                delegate_set_update_return end_proc = new delegate_set_update_return(updateInfo_retun);
                                // Invoke runs updateInfo_retun on the UI thread and waits for it,
                                // passing the messages, the changed folders and the change flag.
                                this.Invoke(end_proc, InfoMsg_lst, searchfolders, upsate_cahge_flg);
                            }
                            else
                            {
                                // On a flagged error a message box is shown instead, and the tree
                                // and list are left as they are.
                                MessageBox.Show(this, Class_MSG.msgLst.err_autosync_10err, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception e)
                        {

                            string err = e.Message;
                        }
                    }
                    catch (System.Exception e)
                    {
                        // サーバー情報受信不能状態にする

                        string err = e.Message;
                    }
                }

                return;

            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                auto_update_InfoLock.Release();

            }
        }

        /// <summary>
        /// Runs on the UI thread after an automatic update. The file list is redrawn once, either
        /// when the selected folder is among the changed folders or otherwise when upsate_cahge_flg
        /// is set, and the information list box is replaced with this run's messages.
        /// </summary>
        private void updateInfo_retun(List<string> InfoMsg_lst, List<CloudClass.SyncupdateFolder> retList, bool upsate_cahge_flg)
        {
            bool rellist_flg = false;
            if (treeView_cloud.SelectedNode != null)
            {
                // ツリー
                string SelcloudPath = treeView_cloud.SelectedNode.FullPath;
                // The root node's text is stripped from the selected path so it matches the
                // server's paths, which have no root. For example, root "Cloud" and FullPath
                // "Cloud\A\B" give "\A\B", then "A\B" after TrimStart, then "A/B" after the slash
                // swap; that result is compared with each FolderPath after its backslashes become
                // slashes.
                SelcloudPath = SelcloudPath.Remove(0, treeView_cloud.Nodes[0].Text.Length);
                SelcloudPath = SelcloudPath.TrimStart('/', '\\');
                // Selecting the root gives an empty path, so in that case only upsate_cahge_flg
                // can refresh the list.
                if (!string.IsNullOrEmpty(SelcloudPath))
                {
                    // サーバはルートが省かれて、"/"表示になる
                    SelcloudPath = SelcloudPath.Replace(@"\", "/");
                    var find = retList.Find(x => x.FolderPath.Replace("\\", "/") == SelcloudPath);
                    if (find != null)
                    {
                        // リスト
                        View_List();
                        rellist_flg = true;
                    }

                }
            }
            // rellist_flg keeps View_List from running twice in one call.
            if ((!rellist_flg) & upsate_cahge_flg)
            {
                // リスト
                View_List();
            }



            // Old messages are cleared, so the box holds only the latest run. Selecting each newly
            // added index leaves the last line selected.
            listBox_info_infomation.Items.Clear();
            foreach (string InfoMsg in InfoMsg_lst)
            {
                listBox_info_infomation.Items.Add(InfoMsg);
                listBox_info_infomation.SelectedIndex = listBox_info_infomation.Items.Count - 1;
            }
        }

        #endregion
        #region サムネール表示用 （クラウド専用）
        /// <summary>
        /// サムネールを表示する処理を追加
        /// </summary>
        /// <param name="PDFFile_lst"></param>
        private void set_thums(List<string> PDFFile_lst, string ProjectID, int offset = 0)
        {
            // リストビューは非同期で処理


            for (int i = 0; i < PDFFile_lst.Count; i++)
            {
                // Each path is handled in order on the calling thread; only the image update is
                // marshalled to the UI thread.
                string PDFfile = PDFFile_lst[i];
                #region file exist  check
                if (!string.IsNullOrEmpty(PDFfile))
                {
                    string imageFile = "";
                    // With make_thum set, the thumbnail is a .bmp named after the file in the
                    // output folder for the account and project. Otherwise it is a .jpg beside the
                    // file; for example, "X\Y\doc.pdf" gives "X\Y\doc.jpg".
                    if (Class_info.make_thum)
                    {
                        imageFile = Class_info.fileThumbnail_out(_AcountID, ProjectID) + "\\"
                                 + Path.GetFileNameWithoutExtension(PDFfile) + ".bmp";
                    }
                    else
                    {
                        imageFile = Path.GetDirectoryName(PDFfile) + "\\"
                                  + Path.GetFileNameWithoutExtension(PDFfile) + ".jpg";
                    }



                    bool exit_flg = false;// サムネイル発見
                    if (File.Exists(imageFile))
                    {
                        exit_flg = true;
                    }
                    // リトライ処理
                    if (!exit_flg)
                    {

                        // A missing thumbnail is polled every 3000 ms while tryCount rises from 0
                        // to 11. A file that never appears therefore costs 12 sleeps, about 36 s,
                        // before it is skipped, and this blocks the calling thread for each such
                        // file in turn.
                        bool exit = true;
                        int tryCount = 0;
                        while (exit)
                        {
                            if (File.Exists(imageFile))
                            {
                                exit_flg = true;
                                exit = false;
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(3000);
                                if (tryCount > 10)
                                {
                                    exit = false;
                                }
                                else
                                {
                                    tryCount++;
                                }

                            }

                        }
                    }

                    if (exit_flg)
                    {
                        delegate_set_thum_set setThum = new delegate_set_thum_set(set_thums_set);
                        // set_thums_set finds the item by the thumbnail's name; i + offset is
                        // only this file's place in the fetched batch.
                        this.Invoke(setThum, imageFile, i + offset);
                    }
                }


                #endregion
            }



        }
        /// <summary>
        /// サムネイルの表示
        /// </summary>
        /// <param name="thumfile"></param>
        /// <param name="lst_idx"></param>
        private void set_thums_set(string thumfile, int lst_idx)
        {
            // Backslashes are turned into the platform separator before Bitmap.FromFile loads the
            // file, and the result is passed to createThumbnail with 256 and 256. This happens
            // before the try, so a missing or unreadable file throws out of Invoke to set_thums.
            Image image = Class_fuc.createThumbnail(Bitmap.FromFile(thumfile.Replace('\\', Path.DirectorySeparatorChar), false), 256, 256);
            try
            {
                // lst_idx counts only the files whose thumbnails were fetched, so the item is found by
                // the thumbnail's name (as set_thums makes it from the file) and its own image is set.
                ListViewItem thumItem = listView_cloud.Items.Cast<ListViewItem>().FirstOrDefault(x =>
                {
                    // Items whose Tag is not a Val_LViewFile, or whose FilePath is null, never
                    // match.
                    string file = x.Tag is Class_cls.Val_LViewFile ? ((Class_cls.Val_LViewFile)x.Tag).FilePath?.Replace('/', '\\') : null;
                    return file != null && Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + ".jpg" == thumfile;
                });
                // When no item matches, for example because the list was rebuilt for another
                // folder, the image is dropped; the finally still disposes it.
                if (thumItem == null)
                {
                    return;
                }
                lst_idx = thumItem.Index;
                // The new image replaces the image list entry at the item's ImageIndex, so any
                // other item sharing that index shows it too.
                imageList_cloudFile_large.Images[thumItem.ImageIndex] = image;
                // Each branch sets Selected to the opposite value and then back, so the item ends
                // in its earlier selection state while the list view handles two selection
                // changes.
                if (listView_cloud.Items[lst_idx].Selected)
                {
                    listView_cloud.Items[lst_idx].Selected = false;
                    listView_cloud.Items[lst_idx].Selected = true;
                }
                else
                {
                    listView_cloud.Items[lst_idx].Selected = true;
                    listView_cloud.Items[lst_idx].Selected = false;
                }
            }
            catch
            {
            }
            finally
            {
                image.Dispose();

            }
        }
        #endregion

        #endregion
        #region init処理 
        /// <summary>
        /// テーマの変更
        /// </summary>
        private void SelectThema()
        {
            //スタイルの取得
            FlatStyle fStyle = FlatStyle.Flat;
            // Every button below gets the same flat style, a ButtonShadow border and a
            // ButtonHighlight hover colour, so changing these two locals restyles all of them.
            Color fColor = SystemColors.ButtonShadow;
            Color fColor2 = SystemColors.ButtonHighlight;
            // Flatstyleの更新
            button_login.FlatStyle = fStyle;
            button_login.FlatAppearance.BorderColor = fColor;
            button_login.FlatAppearance.MouseOverBackColor = fColor2;

            // 検索ボタン
            button_search.FlatStyle = fStyle;
            button_search.FlatAppearance.BorderColor = fColor;
            button_search.FlatAppearance.MouseOverBackColor = fColor2;

            // ダウンロードボタン
            button_serverDownload.FlatStyle = fStyle;
            button_serverDownload.FlatAppearance.BorderColor = fColor;
            button_serverDownload.FlatAppearance.MouseOverBackColor = fColor2;

            // 同期ボタン
            button_serverSynchronism.FlatStyle = fStyle;
            button_serverSynchronism.FlatAppearance.BorderColor = fColor;
            button_serverSynchronism.FlatAppearance.MouseOverBackColor = fColor2;

            // アップロード
            button_serverUpload.FlatStyle = fStyle;
            button_serverUpload.FlatAppearance.BorderColor = fColor;
            button_serverUpload.FlatAppearance.MouseOverBackColor = fColor2;

            // 閲覧画面閉じるボタン
            button_closeViewer.FlatStyle = fStyle;
            button_closeViewer.FlatAppearance.BorderColor = fColor;
            button_closeViewer.FlatAppearance.MouseOverBackColor = fColor2;
            // 閲覧画面全画面ボタン
            button_fullViewer.FlatStyle = fStyle;
            button_fullViewer.FlatAppearance.BorderColor = fColor;
            button_fullViewer.FlatAppearance.MouseOverBackColor = fColor2;

            // 閲覧画面垂直水平ボタン
            button_viewHV.FlatStyle = fStyle;
            button_viewHV.FlatAppearance.BorderColor = fColor;
            button_viewHV.FlatAppearance.MouseOverBackColor = fColor2;
            // 閲覧画面一覧モード切替ボタン
            button_listviewMode.FlatStyle = fStyle;
            button_listviewMode.FlatAppearance.BorderColor = fColor;
            button_listviewMode.FlatAppearance.MouseOverBackColor = fColor2;

            button_viewOPCL.FlatStyle = fStyle;
            button_viewOPCL.FlatAppearance.BorderColor = fColor;
            button_viewOPCL.FlatAppearance.MouseOverBackColor = fColor2;

            button_list_addFol.FlatStyle = fStyle;
            button_list_addFol.FlatAppearance.BorderColor = fColor;
            button_list_addFol.FlatAppearance.MouseOverBackColor = fColor2;
            button_list_addFil.FlatStyle = fStyle;
            button_list_addFil.FlatAppearance.BorderColor = fColor;
            button_list_addFil.FlatAppearance.MouseOverBackColor = fColor2;
            comboBox_projectSelect.FlatStyle = FlatStyle.Flat;
            comboBox_listviewMode.FlatStyle = FlatStyle.Flat;

            textBox_loginid.BorderStyle = BorderStyle.FixedSingle;
            textBox_password.BorderStyle = BorderStyle.FixedSingle;
            textBox_search.BorderStyle = BorderStyle.FixedSingle;

            // メニューストリップの背景色
            menuStrip_main.RenderMode = ToolStripRenderMode.Professional;
            contextMenuStrip_tree.RenderMode = ToolStripRenderMode.Professional;
            contextMenuStrip_list.RenderMode = ToolStripRenderMode.Professional;
            contextMenuStrip_listmode.RenderMode = ToolStripRenderMode.Professional;

            // VisualStyleの無効にして　Windows10での高DPIでの表示対応　強制カラー対応
            button_listviewMode.Visible = false;
            // ToolStripManager.VisualStylesEnabled is a static setting, so this affects every tool
            // strip in the application, not only this form's menus.
            ToolStripManager.VisualStylesEnabled = false;

        }

        /// <summary>
        /// Fills the project combo box from _WebApi.ProjectList and selects setPid, falling back to
        /// the first row when that ID is not found. The SelectedIndexChanged handler is detached
        /// while the data source is bound and reattached before the final index is set, so it fires
        /// for the chosen project rather than for the binding; event_flg is false over the same
        /// span.
        /// </summary>
        private void SetComboboxProject(string setPid)
        {
            // プロジェクト一覧情報の取得

            var list = _WebApi.ProjectList;
            DataTable Project_dt = Class_cls.DT_ComboPro();
            DataRow drNewRecord = null;

            // ProjectIDをキー、ProjectNameを表示
            for (int i = 0; i < list.Count();i++)
            {
                // Each project becomes a row with its Id under "proid" and its Name under "pronm",
                // which are the value and display members bound below.
                drNewRecord = Project_dt.NewRow();
                drNewRecord["proid"] = list[i].Id;
                drNewRecord["pronm"] = list[i].Name;
                Project_dt.Rows.Add(drNewRecord);
            }

            // The combo is enabled only once the document list has been fetched, and it is
            // disabled below when there are no projects.
            comboBox_projectSelect.Enabled = ApplicationData.Instance.GetDocumentListCompletion;
            // テーブルがなかったとき
            if (Project_dt.Rows.Count == 0)
            {
                drNewRecord = Project_dt.NewRow();
                drNewRecord["proid"] = "";
                drNewRecord["pronm"] = Class_MSG.msgLst.err_emptyProject;
                comboBox_projectSelect.Enabled = false;   
            }

            // DataTableをバインドさせる
            event_flg = false;

            comboBox_projectSelect.DisplayMember = "pronm";
            comboBox_projectSelect.ValueMember = "proid";
            comboBox_projectSelect.SelectedIndexChanged -= new EventHandler(comboBox_projectSelect_SelectedIndexChanged);
            comboBox_projectSelect.DataSource = Project_dt;

            // setIndex stays -1 when the list is empty, so nothing is selected. For example, a
            // setPid matching the third row gives setIndex 2; the index is cleared to -1, and
            // assigning 2 after the handler is back raises the change once. An unknown setPid
            // gives 0.
            int setIndex = -1;
            if (comboBox_projectSelect.Items.Count > 0)
            {
                // テリオ情報があるときはその情報を設定
                if (!string.IsNullOrEmpty(setPid))
                {
                    comboBox_projectSelect.SelectedValue = setPid;
                    if (comboBox_projectSelect.SelectedIndex == -1)
                    {
                        setIndex = 0;
                    }
                    else
                    {
                        setIndex = comboBox_projectSelect.SelectedIndex;

                        // 変更する前に不整合を防止するため無効化
                        comboBox_projectSelect.SelectedIndex = -1;

                        // 後でセット                  
                    }
                }
                else
                {
                    setIndex = 0;
                    // 変更する前に不整合を防止するため無効化
                    comboBox_projectSelect.SelectedIndex = -1;
                }
            }
            comboBox_projectSelect.SelectedIndexChanged += new EventHandler(comboBox_projectSelect_SelectedIndexChanged);

            comboBox_projectSelect.SelectedIndex = setIndex;

            event_flg = true;
            return;

        }
        #endregion
        
        /// <summary>
        /// Sets the shared notSynchronism_flg together with the sync button and menu item. The
        /// project combo needs both flg and a completed document list. Disabling also turns off the
        /// download and viewer items, but enabling leaves them unchanged.
        /// </summary>
        private void SynchronismEnabled_flg(bool flg)
        {
            notSynchronism_flg = flg;
            button_serverSynchronism.Enabled = flg;
            toolStripMenuItem_list_serverSynchronism.Enabled = flg;

            comboBox_projectSelect.Enabled = flg  && ApplicationData.Instance.GetDocumentListCompletion;
            if (!notSynchronism_flg)
            {
                button_serverDownload.Enabled = false;
                toolStripMenuItem_list_serverDownload.Enabled = false;
                toolStripMenuItem_list_viewer.Enabled = false;
            }

        }


        /// <summary>
        /// Resets upload to disabled with normal text, then enables it in blue when any of the four
        /// pending file or folder lists has entries; a single unregistered folder in noneFolder_lst
        /// is enough.
        /// </summary>
        private void upButtonEnabled()
        {
            button_serverUpload.Enabled = false;
            button_serverUpload.ForeColor = SystemColors.ControlText;
            toolStripMenuItem_list_serverUpload.Enabled = false;

            if (noneFile_lst.Count > 0 || noneFolder_lst.Count > 0 || noneFileListRawData.Count > 0 || noneFolderListDelivery.Count > 0 )
            {
                button_serverUpload.Enabled = true;
                toolStripMenuItem_list_serverUpload.Enabled = true;
                button_serverUpload.ForeColor = Color.Blue;

            }

        }
        /// <summary>
        /// 明示したノードに合致する子ノードを検索
        /// </summary>
        /// <param name="targetNode">明示したノード</param>
        /// <param name="searchSourceNode">検索対象ノード</param>
        /// <returns>合致する子ノード</returns>
        private TreeNode FindNode(TreeNode targetNode, TreeNode searchSourceNode)
        {
            // 検索対象ノード配下の子ノードを検索
            foreach (TreeNode childNode in searchSourceNode.Nodes)
            {
                // 子ノードが明示したノードと同じ？
                if (childNode.Text == targetNode.Text)
                {
                    // Only direct children are compared, by Text using ordinal, case-sensitive
                    // equality. The first match wins, so when names are duplicated the later ones
                    // are never returned.
                    return childNode;
                }
            }

            // null means no direct child has that text.
            return null;
        }

        #region treeView_cloud 内部エラーになることがあるため、一時的に保留にしておく
        /// <summary>
        /// 変更があった&& ローカル情報の追加
        /// </summary>
        /// <param name="srcNode">将来編組子ノードを含むツリー</param>
        /// <param name="dstNode">追加先のツリー</param>
        private void treeNodeMerge(TreeNode srcNode, TreeNode dstNode)
        {

            // 子ノードまでツリーを辿る
            foreach (TreeNode srcChildNode in srcNode.Nodes)
            {
                // 明示した子ノードが追加先のツリーに存在しているか検索
                TreeNode dstChildNode = FindNode(srcChildNode, dstNode);

                // 存在していないとき..
                if (dstChildNode == null)
                {
                    // 追加先ツリーに明示した子ノードと配下のノードをクローンする
                    TreeNode copyNode = (TreeNode)srcChildNode.Clone();
                    // A missing child is added as a Clone, which copies its whole subtree and
                    // leaves the source tree untouched. An existing child is merged recursively,
                    // so only nodes absent at each level are added.
                    dstNode.Nodes.Add(copyNode);
                }
                else
                {
                    // 追加先ツリーに同じ名称のノードが存在していれば再帰する               
                    treeNodeMerge(srcChildNode, dstChildNode);
                }
            }
            return;
        }
        #endregion
    }
}
