/*
 * Registers local files and folders into a cloud project folder in a way that can be resumed after
 * an interruption. The click handler first reads any saved status and completion data and picks
 * one of three paths: continue, start over, or stop. It then builds a list of TcRegistListInfo
 * items, either from the saved selection with completed entries removed or from a new selection
 * dialog, and on a fresh start saves the selection as status data. tcRegist sends every file in
 * its own task, limited by sem_TcRegistSem, and then creates all folders in one later task. Along
 * the way it fills the shared OK and NG result lists and the completion list tcRegistRegistEnd.
 * pdCancelCallbackTcRegist sets tcRegistCancelStatus, and the tasks read it before doing any work.
 * At the end the completion list is written encrypted, and the status data is deleted only when
 * the run was not cancelled.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using WebAPI;
using DalroVik.fol_main;
using TCWebAPI;

namespace DalroVik
{
    /// <summary>　メイン画面　</summary>
    public partial class Form_main : Form
    {

        /// <summary>
        /// 退避登録サーバー登録処理
        /// </summary>
        private void toolStripMenuItem_tcRegist_Click(object sender, EventArgs e)
        {

            // 初めの確認
            if (MessageBox.Show(Properties.Resources.msg_tcRegist_start, Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel) ==
                    DialogResult.Cancel)
            {
                // Cancel at the first prompt ends the handler before any shared state is reset.
                return;
            }

            // リスト
            List<TcRegistListInfo> tcRegistList = new List<TcRegistListInfo>();

            // 再開状況のバックアップ
            int resumerating = 1;   // 1:未開始、0:続き、-1:読み込み失敗
            // resumeErrKind only changes the resume dialog. Kinds 1 and 2 come from the stored
            // user and project. Kind 3 is set later, and only while no earlier kind was set, so
            // the first reason found is the one shown.
            int resumeErrKind = 0;  // 再開不可の理由 0:なし、1:ユーザ違い、2:プロジェクト違い、3:権限なし
            // Each run starts with an empty completion list, no resume data and cancel status 0,
            // so a cancel from an earlier run cannot stop this one. A successful read below
            // replaces the completion list.
            tcRegistRegistEnd = new TcRegistRegistEndInfo();
            tcRegistRegistEnd.Files = new List<TcRegistRegistEndInfo.FileModel>();
            tcRegistResume = null;
            tcRegistCancelStatus = 0;

            // 退避登録サーバー登録ステータスファイルが存在する場合
            if (File.Exists(tcRegistStatusFile) == true)
            {
                // 再開情報読み込み
                try
                {
                    // Any exception in this block, including an XML error or a null stored id in
                    // the comparisons, goes to the outer catch and marks the read as failed.
                    using (FileStream fsRead = new FileStream(tcRegistStatusFile, FileMode.Open))
                    {
                        XmlSerializer serializerRead = new XmlSerializer(typeof(TcRegistResumeData));
                        tcRegistResume = (TcRegistResumeData)serializerRead.Deserialize(fsRead);
                    }

                    // ユーザの確認
                    if (tcRegistResume.UserId.Equals(Class_fuc._WebApi.ThisUser.Id))
                    {
                        // テリオクラウドブラウザで開いたときのフォルダと同じか確認
                        if (tcRegistResume.ProjectId.Equals(Class_fuc.GetProjectID()) == false)
                        {
                            // Same user but a different project from the one open now, so only
                            // starting over is offered.
                            resumeErrKind = 2;
                        }
                    }
                    else
                    {
                        resumeErrKind = 1;
                    }

                    // 完了管理ファイルを読み込む
                    if (File.Exists(tcRegistRegistEndFile) == true)
                    {
                        // A failed read or decrypt of the completion data is treated like a failed
                        // status read, and both sets of data are deleted below.
                        try
                        {
                            using (FileStream fsRegistEndRead = new FileStream(tcRegistRegistEndFile, FileMode.Open))
                            {
                                XmlSerializer serializerEndRead = new XmlSerializer(typeof(TcRegistRegistEndInfo));
                                tcRegistRegistEnd = (TcRegistRegistEndInfo)serializerEndRead.Deserialize(fsRegistEndRead);
                            }
                            // 読み込みファイルを復号化
                            foreach (var ef in tcRegistRegistEnd.Files)
                            {
                                // The stored fields were encrypted by outputTcRegistRegistEnd with
                                // the same resource password. They are decrypted in place here so
                                // they can be compared with the prepared list.
                                ef.ProjectId = Utility.Aes.DecryptString(ef.ProjectId, Properties.Resources.AesPassword);
                                ef.FolderId = Utility.Aes.DecryptString(ef.FolderId, Properties.Resources.AesPassword);
                                ef.FullPath = Utility.Aes.DecryptString(ef.FullPath, Properties.Resources.AesPassword);
                            }

                            // Resuming becomes possible only after both the status and the
                            // completion data have been read.
                            resumerating = 0;
                        }
                        catch (Exception)
                        {
                            // 読み込み失敗
                            resumerating = -1;
                        }
                    }
                    else
                    {
                        // With status data but no completion data the run still resumes with an
                        // empty completion list, so no prepared item is skipped as already done.
                        resumerating = 0;
                    }
                }
                catch (Exception)
                {
                    // 読み込み失敗
                    resumerating = -1;
                }

                // 中断データの読み取りに失敗した場合
                if (resumerating == -1)
                {
                    // データ削除
                    File.Delete(tcRegistStatusFile);
                    // Both sets of saved data are removed so that the next start does not meet the
                    // unreadable data again.
                    File.Delete(tcRegistRegistEndFile);

                    if (MessageBox.Show(Properties.Resources.msg_tcRegist_readError, Properties.Resources.ApplicationTitle,
                                MessageBoxButtons.OK) != DialogResult.OK)
                    {
                        return;
                    }

                    // After the notice the handler falls through to a fresh start.
                    resumerating = 1; //未開始
                }
            }
            else
            {
                // Without status data there is nothing to resume.
                resumerating = 1;
            }

            // 続き
            if (resumerating == 0)
            {
                // 全体リストバッファ初期化
                tcTakeOutRegistResultOKList.Clear();
                // These result lists are shared with the task methods, which append to them.
                // Clearing them here keeps results from an earlier run out of this one.
                tcTakeOutRegistResultNGList.Clear();

                // テリオクラウドフォルダを取得
                string grpPath = "";
                // A null group for the stored folder id counts as no access (kind 3), but only
                // when the user and the project already matched.
                WebAPI.TerioGroup grpInfo = Class_fuc.Get_GroupInfo_id(tcRegistResume.FolderId);
                if (grpInfo != null)
                {
                    // The group path shown to the user comes from the local project's folder list
                    // and stays empty if the id is not found there. Example: "/A/B" becomes "A\B".
                    Class_fuc.FolTUFile resFolTau = Class_fuc.localProject.FolTUFile_lst.Find(x => x.FolID.Equals(tcRegistResume.FolderId));

                    if(resFolTau != null)
                    {
                        grpPath = resFolTau.FolPath;
                        if (grpPath.StartsWith("/") == true)
                        {
                            grpPath = grpPath.Substring(1);
                        }
                        grpPath = grpPath.Replace("/", "\\");
                    }
                }
                else if (resumeErrKind == 0)
                {
                    // 所属グループの取得エラー
                    resumeErrKind = 3;
                }

                // プロジェクト名取得
                string prjName = "";
                // The project name is used only in the message and stays empty if the stored
                // project is not in the user's list.
                TerioUserProject myPrj = Class_fuc._WebApi.ProjectList.Find(x => x.Id == tcRegistResume.ProjectId);
                if (myPrj != null)
                {
                    prjName = myPrj.Name;
                }

                // メッセージ切り分け
                String msg = Properties.Resources.msg_tcRegist_resume;
                // For kind 0 the dialog offers continue, new and cancel. For kinds 1 to 3 the
                // continue caption is null and the other two read yes and no.
                String btnSaikai = Properties.Resources.button_continue;
                String btnSintyoku = Properties.Resources.button_new;
                String btnCancel = Properties.Resources.cancel;
                if (resumeErrKind == 1)
                {
                    // ユーザが違う場合
                    msg = Properties.Resources.msg_tcRegist_resume_errUid;
                    btnSaikai = null;
                    btnSintyoku = Properties.Resources.yes;
                    btnCancel = Properties.Resources.no;
                }
                else if (resumeErrKind == 2)
                {
                    // プロジェクトが違う場合
                    msg = Properties.Resources.msg_tcRegist_resume_errPid;
                    btnSaikai = null;
                    btnSintyoku = Properties.Resources.yes;
                    btnCancel = Properties.Resources.no;
                }
                else if (resumeErrKind == 3)
                {
                    // グループへのアクセス権限がない
                    msg = Properties.Resources.msg_tcRegist_resume_errAuthority;
                    btnSaikai = null;
                    btnSintyoku = Properties.Resources.yes;
                    btnCancel = Properties.Resources.no;
                }

                // メッセージを切替
                msg = msg.Replace("{account}", tcRegistResume.UserId);
                // Each placeholder is replaced in the chosen text, and a text that does not
                // contain it is left as it is.
                msg = msg.Replace("{project}", prjName);
                msg = msg.Replace("{group}", grpPath);
                msg = msg.Replace("{folder}", tcRegistResume.WinParent);

                // 再開確認
                TcTakeoutRegistMessageBox resumediag = new TcTakeoutRegistMessageBox(Properties.Resources.ApplicationTitle, msg, btnSaikai, btnSintyoku, btnCancel);
                resumediag.ShowDialog(this);
                // ButtonResult 2 starts over and 1 continues. Any other value, such as cancel,
                // ends the handler without registering anything.
                if (resumediag.ButtonResult == 2)
                {
                    // 未開始へ戻す
                    resumerating = 1;
                }
                else if (resumediag.ButtonResult == 1)
                {
                    // 続きの場合、準備リスト作成
                    if (string.IsNullOrEmpty(tcRegistResume.WinFolder) == false)
                    {
                        // "パス１,パス２"という形式をListに分解

                        string[] tcRegistResumeSelectedFolder = tcRegistResume.WinFolder.Split(','); //csvをリストにする
                        // Each saved folder that still exists is added with a trailing backslash,
                        // which is how later steps tell folders from files, followed by the files
                        // found under it. Saved folders that no longer exist are dropped.
                        List<String> tcRegistResumeSelectedPaths = new List<string>(); //フォルダに含まれる全てのファイルパスを取るファイル
                        foreach (var folderPath in tcRegistResumeSelectedFolder)
                        {
                            string expandFolderPath = folderPath.Trim();
                            if (Directory.Exists(expandFolderPath) == true)
                            {
                                //フォルダまで登録をしたい場合に登録リストにフォルダを入れておく
                                tcRegistResumeSelectedPaths.Add(expandFolderPath + @"\");
                                //フォルダ配下のファイルを登録リストに追加
                                List<string> res = TcRegistListView.SearchAlravioFileFromFolder(expandFolderPath, true);
                                if (res.Count > 0)
                                {
                                    tcRegistResumeSelectedPaths.AddRange(res);
                                }
                            }
                        }

                        // ファイルを1件ずつ
                        foreach (var tempPath in tcRegistResumeSelectedPaths)
                        {
                            TcRegistListInfo item = new TcRegistListInfo();
                            item.filePath = tempPath;
                            item.projectId = tcRegistResume.ProjectId;
                            item.folderId = tcRegistResume.FolderId;
                            // The relative folder is the directory part of the path after the
                            // saved parent. Example: parent C:\data and path C:\data\a\b.txt give
                            // \a\b.txt, whose directory is \a. A folder entry C:\data\a\ also
                            // gives \a.
                            item.relativeFolderPath = System.IO.Path.GetDirectoryName(tempPath.Substring(tcRegistResume.WinParent.Length));
                            // tcsPath is the cloud folder name with slashes turned into
                            // backslashes.
                            item.tcsPath = Class_fuc.GetTerioFolder(item.folderId).Name.Replace('/', '\\');
                            tcRegistList.Add(item);
                        }
                    }
                    // Files chosen one by one get the relative folder "\", so they go straight
                    // into the target folder. Saved files that no longer exist are skipped.
                    if (string.IsNullOrEmpty(tcRegistResume.WinFile) == false)
                    {
                        foreach (var filePath in tcRegistResume.WinFile.Split(','))
                        {
                            if (File.Exists(filePath) == true)
                            {
                                TcRegistListInfo item = new TcRegistListInfo();
                                item.filePath = filePath;
                                item.projectId = tcRegistResume.ProjectId;
                                item.folderId = tcRegistResume.FolderId;
                                item.relativeFolderPath = @"\";
                                item.tcsPath = Class_fuc.GetTerioFolder(item.folderId).Name.Replace('/', '\\');
                                tcRegistList.Add(item);
                            }
                        }
                    }

                    //既に完了しているファイルパスリストと準備リストを比較し、差分を作成
                    foreach (TcRegistRegistEndInfo.FileModel rdEnd in tcRegistRegistEnd.Files)
                    {
                        // A completed record removes the first prepared item with the same path,
                        // but only if the project and folder ids also match. Removed files are
                        // reported as OK, removed folders are not.
                        int index = tcRegistList.FindIndex(x => x.filePath == rdEnd.FullPath);
                        if (index >= 0 && rdEnd.ProjectId == tcRegistList[index].projectId && rdEnd.FolderId == tcRegistList[index].folderId)
                        {
                            //フォルダの場合は結果リストに追加しない
                            if (!tcRegistList[index].filePath.EndsWith("\\"))
                            {
                                TcTakeoutRegistResult rdResult = new TcTakeoutRegistResult();
                                rdResult.path = tcRegistList[index].filePath;
                                rdResult.result = Properties.Resources.ok;
                                tcTakeOutRegistResultOKList.Add(rdResult);
                            }
                            tcRegistList.RemoveAt(index);

                        }
                    }

                    //登録完了リストを登録リスト中の親フォルダを削除する
                    List<TcRegistListInfo> doneRegistList = new List<TcRegistListInfo>();
                    // Removes folder entries that lie between the saved parent and each file, in
                    // the same way as on a fresh start.
                    deleteParentFolderFromRegistList(tcRegistResume.WinParent, ref tcRegistList, ref doneRegistList);
                }
                else
                {
                    // 終了要請、退避登録終了
                    return;
                }


            }
            // 初めからの場合
            if (resumerating == 1)
            {
                // 全体リストバッファ初期化
                tcTakeOutRegistResultOKList.Clear();
                tcTakeOutRegistResultNGList.Clear();

                // 退避登録リストビューの起動
                TcRegistListView lstView = new TcRegistListView();
                // Starting over opens the selection dialog. Closing it without OK, or making an
                // empty selection, ends the handler with nothing registered.
                if (lstView.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                List<TcRegistListInfo> SelectedFoldersList = new List<TcRegistListInfo>();
                List<TcRegistListInfo> SelectedFilesList = new List<TcRegistListInfo>();
                String SelectedParentPath = "";


                tcRegistList.Clear();
                // Besides the items to register, GetSelectedList fills the chosen folders, the
                // chosen files and a parent path through its ref arguments.
                tcRegistList.AddRange(lstView.GetSelectedList(ref SelectedFoldersList, ref SelectedFilesList, ref SelectedParentPath));
                if (tcRegistList.Count() == 0)
                {
                    return;
                }

                List<TcRegistListInfo> doneRegistList = new List<TcRegistListInfo>();
                //登録完了リストを登録リスト中の親フォルダを削除する
                deleteParentFolderFromRegistList(SelectedParentPath, ref tcRegistList, ref doneRegistList);


                // 退避登録、ファイル格納先情報の設定
                foreach (var rdr in tcRegistList)
                {
                    // Every item targets the project open now and the folder selected in the cloud
                    // tree.
                    rdr.projectId = Class_fuc.GetProjectID();
                    rdr.folderId = treeView_cloud.SelectedNode.Name;
                    // Files directly under the parent get "\" as their relative folder.
                    rdr.relativeFolderPath = System.IO.Path.GetDirectoryName(rdr.filePath.Substring(SelectedParentPath.Length));
                    // The tree path loses its first segment. Example: "Root\X\Y" gives "X\Y", and
                    // a path without a backslash is kept whole, because IndexOf returns -1.
                    rdr.tcsPath = treeView_cloud.SelectedNode.FullPath.Substring(treeView_cloud.SelectedNode.FullPath.IndexOf(@"\") + 1);
                }
                // Status data from an earlier run is removed before the new data is written.
                File.Delete(tcRegistStatusFile);

                // 完了管理リストクリア
                tcRegistRegistEnd.Files.Clear();

                // 退避登録再開情報の設定
                if (tcRegistResume == null)
                {
                    tcRegistResume = new TcRegistResumeData();
                }
                // WinParent is kept in the in-memory resume data because tcRegist passes it to the
                // result output.
                tcRegistResume.WinParent = SelectedParentPath;

                // テクスト出力
                FileStream fs = null;
                StreamWriter sw = null;
                try
                {
                    // The saved data holds the user, project, target folder, parent and the chosen
                    // folders and files as comma-joined strings. A resumed run rebuilds its list
                    // from these strings, not from the prepared list.
                    TcRegistResumeData resumeFile = new TcRegistResumeData();
                    resumeFile.UserId = Class_fuc._WebApi.LoginId;
                    resumeFile.ProjectId = Class_fuc.GetProjectID();
                    resumeFile.FolderId = treeView_cloud.SelectedNode.Name;
                    resumeFile.WinParent = SelectedParentPath;

                    // リストファイルをコメマでつないで文字列に格納する
                    List<String> commstr = new List<String>();
                    foreach (TcRegistListInfo item in SelectedFoldersList)
                    {
                        commstr.Add(item.filePath);
                    }
                    List<String> commfile = new List<String>();
                    foreach (TcRegistListInfo item in SelectedFilesList)
                    {
                        commfile.Add(item.filePath);
                    }

                    resumeFile.WinFolder = string.Join(",", commstr.ToArray());
                    resumeFile.WinFile = string.Join(",", commfile.ToArray());

                    // FileMode.Create replaces any earlier content at this path.
                    fs = new FileStream(Path.Combine(tcTakeoutStatusPath, Properties.Resources.file_tcRegist_resumedata),
                                                        FileMode.Create);
                    sw = new StreamWriter(fs, Encoding.UTF8);

                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    XmlSerializer serializer = new XmlSerializer(typeof(TcRegistResumeData));
                    serializer.Serialize(sw, resumeFile, ns);
                    sw.Flush();
                }
                catch (Exception)
                {
                    // If the status data cannot be saved, a fresh run stops here before any
                    // upload.
                    MessageBox.Show(this, Properties.Resources.msg_CanotFileSave, Properties.Resources.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // The writer is closed before the stream it wraps, and each is closed only if
                    // it was created.
                    if (sw != null)
                    {
                        sw.Close();
                    }
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }

            // 退避登録
            tcRegist(tcRegistList, tcRegistResume);

            // サーバ同期
            this.button_serverSynchronism.PerformClick();
        }

        //登録リストから，登録対象ファイルと選択された親フォルダとの間にあるフォルダを削除しておく処理
        private void deleteParentFolderFromRegistList(String tcRegistResumeSelectedParentPath,
                                                        ref List<TcRegistListInfo> tcRegistList,
                                                        ref List<TcRegistListInfo> doneRegistList)
        {
            // A null list is replaced and any list is cleared, so doneRegistList holds only what
            // this call removes.
            if (doneRegistList == null) doneRegistList = new List<TcRegistListInfo>();
            doneRegistList.Clear();
            //親フォルダの当たりを付ける
            foreach (var tempInfo in new List<TcRegistListInfo>(tcRegistList))
            {
                // For each file, the walk goes up from its directory toward the parent path. Each
                // level is matched as a folder entry with a trailing backslash, except a drive
                // root such as C:\, which already ends with one. Example: parent C:\data and file
                // C:\data\a\b\c.txt remove C:\data\a\b\ and C:\data\a\. Looping over a copy lets
                // the original list be changed.
                if (!tempInfo.filePath.EndsWith("\\"))
                {//サブフォルダが含まれていないかもしれないので，もし含まれていればこの段階でサブフォルダを除去
                    String upperFolder = System.IO.Path.GetDirectoryName(tempInfo.filePath);
                    while (true)
                    {
                        // The walk stops only when the directory string equals the parent string
                        // exactly.
                        if (upperFolder.Equals(tcRegistResumeSelectedParentPath))
                        {//親フォルダにたどり着いたら終了
                            break;
                        }
                        else
                        {
                            String delPath = upperFolder;
                            if (!upperFolder.Equals(System.IO.Path.GetPathRoot(upperFolder)))
                            {
                                delPath = delPath + @"\";
                            }
                            // A copy of every entry about to be removed is kept in doneRegistList.
                            foreach (var rr in tcRegistList.FindAll(x => x.filePath.Equals(delPath)))
                            {
                                TcRegistListInfo tempRegistListInfo = new TcRegistListInfo();
                                tempRegistListInfo.projectId = rr.projectId;
                                tempRegistListInfo.folderId = rr.folderId;
                                tempRegistListInfo.filePath = rr.filePath;
                                tempRegistListInfo.relativeFolderPath = rr.relativeFolderPath;
                                tempRegistListInfo.tcsPath = rr.tcsPath;
                                doneRegistList.Add(tempRegistListInfo);
                            }
                            //削除対象はフォルダそのもの
                            tcRegistList.RemoveAll(x => x.filePath.Equals(delPath));
                            // The walk then moves one level up.
                            upperFolder = System.IO.Path.GetDirectoryName(upperFolder);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 退避登録ドキュメント明細登録タスク
        /// </summary>
        /// <param name="registDoc">退避登録ドキュメント情報</param>
        /// <param name="pd">進捗ダイアログ</param>
        /// <returns>タスク</returns>
        private Task tcRegistDoc(TcRegistListInfo registDoc, Utility.ProgressDialogWithCancel pd)
        {
            // Each file gets its own long-running task. The semaphore wait inside it limits how
            // many uploads run at once to the semaphore's count.
            return Task.Factory.StartNew(() =>
            {
                // スレッド情報取得
                TcRegistListInfo item = new TcRegistListInfo();
                item.projectId = registDoc.projectId;
                item.folderId = registDoc.folderId;
                item.filePath = registDoc.filePath;
                item.tcsPath = registDoc.tcsPath;
                item.relativeFolderPath = registDoc.relativeFolderPath;

                // セマフォ待機
                sem_TcRegistSem.Wait();

                // 進捗通知のデリゲートバックアップ及びクリア
                TCWebAPI.WebApi.NotifyUploadFunc tempDelegater = Class_fuc._WebApi.NoticeUpload;
                // The upload progress delegate is detached during this upload. The finally block
                // restores it and releases the semaphore after every return below.
                Class_fuc._WebApi.NoticeUpload = null;

                try
                {
                    // ダイアログで中断要求が発生した場合
                    if (tcRegistCancelStatus == 1)
                    {
                        // Once cancel has been requested, files that reach this check are recorded
                        // as interrupted and not uploaded. They do not go into the completion
                        // list, so a resume sends them again. Progress is not advanced here.
                        TcTakeoutRegistResult intrResult = new TcTakeoutRegistResult();
                        intrResult.path = item.filePath;
                        intrResult.result = Properties.Resources.button_interrupt;
                        tcTakeOutRegistResultNGList.Add(intrResult);

                        return;
                    }

                    // アップロードファイルIDを取得
                    string fileTime = "";
                    string uploadFileId = "";
                    // Set_UploadFile_TcRegist provides the upload id and a time string, and the
                    // time string appears in the error text.
                    if (Class_fuc.Set_UploadFile_TcRegist(item, ref fileTime, ref uploadFileId) != CloudClass.UploadResult.Success)
                    {
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = item.filePath;
                        result.result = Properties.Resources.error_AddUpload + " (" + fileTime + ")";
                        tcTakeOutRegistResultNGList.Add(result);

                        // 進捗ダイアログ進める
                        pd.ProgressValue++;

                        return;
                    }

                    // 退避登録API戻り
                    int ret = Class_fuc.ApiTcRegist(uploadFileId, item, ref fileTime);
                    // ApiTcRegist returns 0 on success, and any other code is included in the
                    // error text.
                    if (ret != 0)
                    {
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = item.filePath;
                        result.result = Properties.Resources.error_AddUpload + " : " + ret.ToString() + "(" + fileTime + ")";
                        tcTakeOutRegistResultNGList.Add(result);

                        // 進捗ダイアログ進める
                        pd.ProgressValue++;

                        return;
                    }

                    // 完了オブジェクト作成
                    TcRegistRegistEndInfo.FileModel regEnd = new TcRegistRegistEndInfo.FileModel();
                    // A file enters the completion list only after both calls have succeeded. Its
                    // values are plain here and are encrypted only when the list is written out.
                    regEnd.ProjectId = item.projectId;
                    regEnd.FolderId = item.folderId;
                    regEnd.FullPath = item.filePath;

                    // ファイル退避登録サーバー登録完了管理リストへの追加
                    tcRegistRegistEnd.Files.Add(regEnd);

                    // 退避登録結果リストへの追加
                    TcTakeoutRegistResult addResult = new TcTakeoutRegistResult();
                    addResult.path = item.filePath;
                    addResult.result = Properties.Resources.ok;
                    tcTakeOutRegistResultOKList.Add(addResult);

                    // 進捗ダイアログ進める
                    pd.ProgressValue++;
                    return;
                }
                catch (Exception)
                {
                    // An exception is recorded as an error result and advances the progress. The
                    // file is left out of the completion list.
                    TcTakeoutRegistResult excResult = new TcTakeoutRegistResult();
                    excResult.path = item.filePath;
                    excResult.result = Properties.Resources.error_AddUpload;
                    tcTakeOutRegistResultNGList.Add(excResult);
                    pd.ProgressValue++;
                    return;
                }
                finally
                {

                    // 進捗通知のデリゲートを戻す
                    Class_fuc._WebApi.NoticeUpload = tempDelegater;

                    // セマフォ解放
                    sem_TcRegistSem.Release();
                }

            }, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// 退避登録フォルダ明細登録タスク
        /// </summary>
        /// <param name="registFolderList">退避登録ドキュメント情報リスト</param>
        /// <param name="pd">進捗ダイアログ</param>
        /// <returns>タスク</returns>
        private Task tcRegistFolder(List<TcRegistListInfo> registFolderList, Utility.ProgressDialogWithCancel pd)
        {
            // All folders are handled in one task, which tcRegist starts only after every file
            // task has finished.
            return Task.Factory.StartNew(() =>
            {
                // セマフォ待機
                sem_TcRegistSem.Wait();

                try
                {

                    // ダイアログで中断要求が発生した場合
                    if (tcRegistCancelStatus == 1)
                    {
                        // A cancel requested before this point skips all folder work, and no
                        // folder is added to the completion list.
                        return;
                    }

                    string errTitle = "";
                    List<WebAPI.TerioFolder> regFolders = new List<WebAPI.TerioFolder>();

                    List<string> regTargetFolder = new List<string>();
                    List<string> trashFolder = new List<string>();

                    foreach (TcRegistListInfo item in registFolderList)
                    {
                        //テリオクラウド上登録対象パスを作成
                        string addPath = (item.tcsPath + item.relativeFolderPath).Replace(@"\", "/");
                        // The trash check uses the first item's project for every folder. A folder
                        // found in the trash is marked FOLDER_TRASH and its path is remembered.
                        if (!Class_fuc.IsExistsFolderInTrashBox(registFolderList[0].projectId, addPath).NoError())
                        {
                            //登録対象フォルダがゴミ箱にあった場合，対象外フラグを立てる
                            item.inTrashforFolder = FOLDER_TRASH;
                            trashFolder.Add(addPath);       //ゴミ箱内フォルダを登録
                        }
                        else
                        {
                            //登録対象フォルダの親がゴミ箱にあった場合，これも対象外フラグを立てる
                            foreach (var tf in trashFolder)
                            {
                                // A later folder is also marked when its path starts with a
                                // trashed path, or the reverse. Only folders checked after a
                                // trashed one are compared with it.
                                if (addPath.StartsWith(tf) || tf.StartsWith(addPath))
                                {
                                    item.inTrashforFolder = FOLDER_TRASH;
                                }
                            }
                        }

                        //ゴミ箱に入っていないと判断されているなら重複登録を調べる
                        if (item.inTrashforFolder == FOLDER_OK)
                        {
                            //rootFolderID情報を得る
                            string rootId = Class_fuc.Get_rootFolderID_id(item.folderId);

                            string time = "";
                            List<TCWebAPI.TerioServiceFolder> folList = new List<TCWebAPI.TerioServiceFolder>();
                            // The folders under the root are searched by full name. A match means
                            // the folder already exists (FOLDER_DUPLICATE), and a failed search
                            // marks FOLDER_ERROR.
                            if (Class_fuc.GetAPI_SearchFolder(item.projectId, rootId, WebAPI.TerioFolder.WithRawData.OFF, ref folList, ref time) == true)
                            {
                                //フォルダ情報の中で，見つかればフラグを
                                var alravioServiceFolderResult = folList.Find(x => x.Name == addPath);
                                if (alravioServiceFolderResult != null)
                                {
                                    item.inTrashforFolder = FOLDER_DUPLICATE;
                                }
                            }
                            else
                            {
                                item.inTrashforFolder = FOLDER_ERROR;
                            }
                        }
                        //ゴミ箱にも入っていないことが確認された場合，登録文字列に追加
                        if (item.inTrashforFolder == FOLDER_OK)
                        {
                            regTargetFolder.Add(addPath);
                        }
                    }

                    // The remaining paths are created in one call, and the folders created are
                    // returned in regFolders.
                    Class_fuc.Set_NewFolder(registFolderList[0].projectId, regTargetFolder, ref regFolders, true, ref errTitle, false);

                    // Trashed and failed folders stay out of the completion list, so a resume
                    // tries them again. Duplicates count as done.
                    foreach (TcRegistListInfo item in registFolderList)
                    {
                        if (item.inTrashforFolder == FOLDER_TRASH)
                        {
                            continue;//対象外だったらループ次に進む
                        }
                        else if (item.inTrashforFolder == FOLDER_DUPLICATE)
                        {
                            //重複していた場合は登録完了済みと判断する
                            TcRegistRegistEndInfo.FileModel fileModel = new TcRegistRegistEndInfo.FileModel();
                            fileModel.ProjectId = item.projectId;
                            fileModel.FolderId = item.folderId;
                            fileModel.FullPath = item.filePath;

                            tcRegistRegistEnd.Files.Add(fileModel);
                            continue;//登録完了に移動したので，ループ次に進む
                        }
                        else if (item.inTrashforFolder == FOLDER_ERROR)
                        {
                            //他エラーの場合はループ次に進む
                            continue;
                        }

                        string fullTcsPath = (item.tcsPath + item.relativeFolderPath).Replace(@"\", "/");

                        // A folder counts as done only if a folder with the same full path name
                        // came back from creation.
                        int exists = regFolders.FindIndex(x => x.Name.Equals(fullTcsPath));
                        //探索に引っかかった場合は登録完了済みと判断する
                        if (0 <= exists)
                        {
                            TcRegistRegistEndInfo.FileModel fileModel = new TcRegistRegistEndInfo.FileModel();
                            fileModel.ProjectId = item.projectId;
                            fileModel.FolderId = item.folderId;
                            fileModel.FullPath = item.filePath;

                            tcRegistRegistEnd.Files.Add(fileModel);
                        }
                    }
                    return;
                }
                catch (Exception)
                {
                    // Any exception ends the folder task quietly, and completion entries already
                    // added are kept.
                    return;
                }
                finally
                {
                    // セマフォ解放
                    sem_TcRegistSem.Release();
                }
            }, TaskCreationOptions.LongRunning);
        }
        /// <summary>
        /// 退避登録サーバー登録概要ファイル作成
        /// </summary>
        /// <param name="readEnd">退避登録サーバー登録概要情報</param>
        /// <returns>
        ///     true:出力成功
        ///     false:出力失敗
        /// </returns>
        private bool outputTcRegistRegistEnd(TcRegistRegistEndInfo readEnd)
        {
            // Writes the completion list as XML, replacing earlier content, and returns false on
            // any exception.
            bool ret = true;
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                fs = new FileStream(tcRegistRegistEndFile, FileMode.Create);
                sw = new StreamWriter(fs, Encoding.UTF8);

                foreach (var ef in readEnd.Files)
                {
                    // The fields are encrypted in place, so after this call the objects in readEnd
                    // hold encrypted values.
                    ef.ProjectId = Utility.Aes.EncryptString(ef.ProjectId, Properties.Resources.AesPassword);
                    ef.FolderId = Utility.Aes.EncryptString(ef.FolderId, Properties.Resources.AesPassword);
                    ef.FullPath = Utility.Aes.EncryptString(ef.FullPath, Properties.Resources.AesPassword);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(TcRegistRegistEndInfo));
                serializer.Serialize(sw, readEnd);
                sw.Flush();
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// ファイル退避登録サーバー登録処理
        /// </summary>
        private void tcRegist(List<TcRegistListInfo> tcRegistList, TcRegistResumeData tcRegistResume)
        {
            // 準備リストを登録ファイルリストと登録フォルダリストに振り分ける
            List<TcRegistListInfo> regFilesList = new List<TcRegistListInfo>();
            List<TcRegistListInfo> regFoldersList = new List<TcRegistListInfo>();

            foreach (var tr in tcRegistList)
            {
                // Items whose path ends with a backslash are folders, and all others are files.
                if (tr.filePath.EndsWith(@"\"))
                {
                    regFoldersList.Add(tr);
                }
                else
                {
                    regFilesList.Add(tr);
                }
            }

            // 進捗ダイアログ作成
            Utility.ProgressDialogWithCancel pd = Utility.ProgressDialogWithCancel.Instance;
            pd.Show(this);
            pd.Title = Properties.Resources.ApplicationTitle;
            pd.Message = Properties.Resources.msg_tcRegist_progress;
            pd.ProgressText = "";
            pd.CancelText = Properties.Resources.button_interrupt;
            pd.ProgressMin = 0;
            // The progress range counts the files still to send plus the files already reported OK
            // from the completion data. Example: 3 done and 7 to send give max 10, starting at 3.
            int targetCount = regFilesList.Count() + tcTakeOutRegistResultOKList.Count();
            pd.ProgressMax = targetCount;
            pd.ProgressValue = tcTakeOutRegistResultOKList.Count();
            // A cancel in the dialog calls pdCancelCallbackTcRegist, which the tasks observe
            // through tcRegistCancelStatus.
            pd.AddCancelCallBack(pdCancelCallbackTcRegist);

            // ドキュメント退避登録

            // タスクリスト作成
            List<Task> tasks = new List<Task>();
            List<Task> tasksFolders = new List<Task>();

            //ドキュメントの退避登録
            foreach (var rFile in regFilesList)
            {
                // Tasks start as they are created. WaitAll then blocks the calling UI thread until
                // every file task has finished.
                tasks.Add(tcRegistDoc(rFile, pd));
            }

            // 全て完了するまで待機
            Task.WaitAll(tasks.ToArray());

            //フォルダの退避登録
            if (regFoldersList.Count > 0)
            {
                tasksFolders.Add(tcRegistFolder(regFoldersList, pd));

                // 全て完了するまで待機
                Task.WaitAll(tasksFolders.ToArray());
            }


            // 退避登録結果ファイル出力
            if (outputTcTakeoutRegistResult(TCREGIST,
                                            tcRegistResume.WinParent, tcTakeOutRegistResultOKList, tcTakeOutRegistResultNGList) == false)
            {
                // If the result output fails, a message is shown and the run goes on.
                MessageBox.Show(this, Properties.Resources.msg_CanotFileSave);
            }

            // 進捗ダイアログを閉じる
            pd.Close();

            string endMsg = Properties.Resources.msg_completed;
            // In both cases the completion data is written. tcRegistStatusFile is deleted only for
            // status 0, so after a cancel the next start offers to resume and skips the entries
            // already completed.
            switch (tcRegistCancelStatus)
            {
                case 0:

                    // 完了　退避登録再開情報ファイル削除
                    endMsg = Properties.Resources.msg_completed;
                    outputTcRegistRegistEnd(tcRegistRegistEnd);
                    File.Delete(tcRegistStatusFile);

                    break;

                case 1:

                    // ダイアログキャンセル
                    endMsg = Properties.Resources.msg_interrupted;
                    if (outputTcRegistRegistEnd(tcRegistRegistEnd) == false)
                    {
                        MessageBox.Show(this, Properties.Resources.MsgSystemError);
                    }

                    break;
            }

            MessageBox.Show(endMsg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);

        }

        /// <summary>
        /// 退避進捗ダイアログキャンセル処理
        /// </summary>
        private void pdCancelCallbackTcRegist()
        {
            // Only sets the flag. Tasks already past their cancel check run to the end, and later
            // ones record an interruption.
            tcRegistCancelStatus = 1;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only when disposing is true, then the base form
            // is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
