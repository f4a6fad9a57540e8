/*
 * Takes documents out of the web service into a Windows folder, one long-running task per
 * document, and records what happened to each. tcTakeout shows the progress dialog, starts a
 * tcTakeoutDoc task for every list entry and blocks until all finish. It then creates the listed
 * folders, releases the group lock, writes the Shift_JIS result CSV and the encrypted read-end
 * XML, and shows a closing message. The tasks and the UI thread share several fields:
 * tcTakeoutCancelStatus (0 running, 1 Cancel pressed, 2 lock taken by another user),
 * interrupuUser, the OK/NG result lists, tcTakeOutReadEnd and errorPhotoDL. Each task calls
 * checkTcTakeoutCancelByOthers, ApiTcTakeout and createWithAdditional in that order, and
 * isInsideFolder keeps every target path under the output folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using DalroVik.Properties;
using DalroVik.fol_kanri;
using DalroVik.fol_main;


using Utility;

using TCWebAPI;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        //=========================================================================
        /// <summary>
        /// 他ユーザーによる取出し中断の有無を確認
        /// </summary>
        /// <param name="grpId">グループID</param>
        /// <param name="interruptUser">中断操作者</param>
        /// <returns>0:なし -1:他ユーザーがロック中 -2:ロック状態取得失敗</returns>
        private int checkTcTakeoutCancelByOthers(string grpId, ref string interruptUser)
        {
            // Stays empty unless group locking is enabled; with IsLockGroup false the method
            // returns 0 without asking the server.
            Dictionary<string, string> lockUserStatus = new Dictionary<string, string>();
            if (ApplicationData.Instance.IsLockGroup)
            {
                string widgetRingInfo = "";
                // A null map means the lock status could not be read, reported as -2; otherwise
                // the keys are the user names that hold the group lock.
                lockUserStatus = Class_fuc.GetLockUserLockStatus(grpId, ref widgetRingInfo);
                if (lockUserStatus == null)
                {
                    return -2;
                }
                if (lockUserStatus.Keys.Count() != 0)
                {
                    // Keys equal to this user's ContractorId are skipped, so a lock held only by
                    // this user yields 0. Example: keys {own id, "B"} set interruptUser to "B" and
                    // return -1. With several other users, the first one in enumeration order
                    // wins.
                    foreach (var userName in lockUserStatus.Keys)
                    {
                        if (!userName.Equals(Class_fuc._WebApi.ThisUser.ContractorId))
                        {
                            interruptUser = userName;
                            return -1;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// kind equal to TCTAKEOUT selects the takeout result file and headers; any other value
        /// selects the registration ones. Returns false if any exception occurs while writing.
        /// </summary>
        private bool outputTcTakeoutRegistResult(int kind, string path, List<TcTakeoutRegistResult> okList, List<TcTakeoutRegistResult> ngList)
        {
            string filename;
            string headerOK;
            string headerNG;
            if (kind == TCTAKEOUT)
            {
                filename = Path.Combine(path, Resources.file_tcTakeout_takenout_result);
                headerOK = Resources.file_tcTakeout_takenout_result_headerOK;
                headerNG = Resources.file_tcTakeout_takenout_result_headerNG;
            }
            else
            {
                filename = Path.Combine(path, Resources.file_tcRegist_registered_result);
                headerOK = Resources.file_tcRegist_registered_result_headerOK;
                headerNG = Resources.file_tcRegist_registered_result_headerNG;
            }

            Boolean rtn = true;
            StreamWriter sw = null;
            try
            {
                // Append is false, so an existing result file is overwritten on each run.
                sw = new StreamWriter(filename, false, Encoding.GetEncoding("Shift_JIS"));

                // ヘッダー情報
                sw.Write(headerOK);
                sw.Write(",");
                sw.Write(Resources.csv_item_status);
                sw.WriteLine();

                foreach (var item in okList)
                {
                    // Each entry becomes one "path,result" line under the OK header block.
                    sw.Write(item.path + "," + item.result);
                    sw.WriteLine();
                }

                // A blank line separates the OK block from the NG block that follows.
                sw.WriteLine();

                // ヘッダー情報
                sw.Write(headerNG);
                sw.Write(",");
                sw.Write(Resources.csv_item_status);
                sw.WriteLine();

                foreach (var item in ngList)
                {
                    sw.Write(item.path + "," + item.result);
                    sw.WriteLine();
                }
            }
            catch (Exception ex)
            {
                rtn = false;
            }
            finally
            {
                // Closing in finally releases the file even when a write throws.
                if (sw != null) { sw.Close(); }
            }
            return rtn;
        }

        /// <summary>
        /// Writes tcTakeOutReadEnd as XML to tcTakeoutReadEndFile; FileMode.Create replaces any
        /// earlier file. Returns false on any exception.
        /// </summary>
        private bool outputTcTakeoutReadEnd(DalroVik.fol_main.TcTakeoutReadEndInfo readEnd)
        {
            Boolean rtn = true;
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                fs = new FileStream(tcTakeoutReadEndFile, FileMode.Create);
                sw = new StreamWriter(fs, Encoding.UTF8);

                // Encryption replaces the five fields of the entries in place, so they stay
                // encrypted after the call and the same object must not be passed again without
                // resetting them; tcTakeout calls this once per run.
                foreach (var item in readEnd.Files)
                {
                    item.ProjectId = Utility.Aes.EncryptString(item.ProjectId, Resources.AesPassword);
                    item.FolderId = Utility.Aes.EncryptString(item.FolderId, Resources.AesPassword);
                    item.FileId = Utility.Aes.EncryptString(item.FileId, Resources.AesPassword);
                    item.PhotoCount = Utility.Aes.EncryptString(item.PhotoCount, Resources.AesPassword);
                    item.FullPath = Utility.Aes.EncryptString(item.FullPath, Resources.AesPassword);
                }
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DalroVik.fol_main.TcTakeoutReadEndInfo));
                serializer.Serialize(sw, readEnd);
                sw.Flush();
            }
            catch (Exception ex)
            {
                rtn = false;
            }
            finally
            {
                // The writer is closed before the stream it wraps.
                if (sw != null) { sw.Close(); }
                if (fs != null) { fs.Close(); }
            }
            return rtn;
        }

        /// <summary>
        /// Builds the output PDF at outPath with the document's photos attached. It returns 0 on
        /// success, the API code on an API error, 133 on a photo download shortfall, or the copy
        /// status. photoCount is set only once the photo list call succeeds.
        /// </summary>
        private int createWithAdditional(DalroVik.fol_main.TcTakeoutResumeData tcTakeoutResume, string projectId, string folderId, string fileId, string outPath, ref int photoCount)
        {
            string tcTakoutTemp = Path.Combine(Path.GetTempPath(), "TerioGUI\\TcTakeout");
            // A random folder name under the temp area keeps parallel tasks from sharing files.
            string tempPath = Path.Combine(tcTakoutTemp, Path.GetRandomFileName());              // テンポラリフォルダ名を取得
            string tempPhoto = tempPath + "\\photo";                                             // テンポラリフォルダの写真フォルダ名を取得

            // Creates the photo folder and its ".<fileId>" subfolder in one call; the same path is
            // the photo download target and the copy input below.
            Directory.CreateDirectory(tempPhoto + "\\." + fileId);

            // 図面読み込みデータファイルをテンポラリフォルダ配下にダウンロード
            List<SyncFile> fileList = new List<SyncFile>();
            List<TerioFile> fileInfoList = new List<TerioFile>();
            string nextUrl = "";

            fileList.Add(new TCWebAPI.SyncFile("", fileId, 0, folderId));

            // Downloads the one requested file into tempPath; on failure the API code is returned
            // as is.
            int retCode = Class_fuc.ApiDownloadFile(tempPath, projectId, fileList, ref fileInfoList, ref nextUrl);

            if (retCode != 0)
            {
                // エラー
                return retCode;
            }

            // 写真リストをここでも取得
            List<DalroVik.fol_kanri.PhotoFileTakeOut> photoList = new List<DalroVik.fol_kanri.PhotoFileTakeOut>();
            List<TCWebAPI.PhotoFile> photoFileList = new List<TCWebAPI.PhotoFile>();
            TCWebAPI.WebApiRetern rtn = Class_fuc._WebApi.GetPhotoList("", projectId, fileId, photoFileList);
            if (rtn.RetCode != 0)
            {
                // エラー
                return rtn.RetCode;
            }

            foreach (var photo in photoFileList)
            {
                photoList.Add(new DalroVik.fol_kanri.PhotoFileTakeOut(photo));
            }

            // Counts every photo the list returned, including ones the filtering below leaves out.
            photoCount = photoList.Count();

            // テンポラリフォルダ配下にダウンロードしたファイルから写真ファイル名を取得し、
            // そのリストにあるファイルのみを写真ファイルダウンロード
            List<DalroVik.fol_kanri.PhotoFileTakeOut> dlPhotoList = new List<DalroVik.fol_kanri.PhotoFileTakeOut>();
            // Opens the downloaded "<fileId>.xml" in the temp folder to learn which photos the
            // selected sheets reference.
            BelvoZo.BelvoZoDocument xmlDoc = new BelvoZo.BelvoZoDocument(tempPath + "\\" + fileId + ".xml", BelvoZo.OpenMode.Read);
            xmlDoc.Open();
            foreach (var photo in photoList)
            {
                // The flags come from the resume data. With layering off only the main sheet is
                // searched, whatever the other three flags say.
                bool tmpLayeringEnable = Convert.ToBoolean(tcTakeoutResume.LayeringEnable);
                bool tmpMainSheetEnable = Convert.ToBoolean(tcTakeoutResume.MainSheetEnable);
                bool tmpSharedSheetEnable = Convert.ToBoolean(tcTakeoutResume.SharedSheetEnable);
                bool tmpPersonalSheetEnable = Convert.ToBoolean(tcTakeoutResume.PersonalSheetEnable);

                if(!tmpLayeringEnable)
                {
                    tmpMainSheetEnable = true;
                    tmpSharedSheetEnable = false;
                    tmpPersonalSheetEnable = false; 
                }
                BelvoZo.PhotoImage pn = xmlDoc.SearchPhotoImage(photo.PhotoFileName,
                                        tmpMainSheetEnable,
                                        tmpSharedSheetEnable,
                                        tmpPersonalSheetEnable);

                // Photos not found in the searched sheets are not downloaded.
                if (pn != null)
                {
                    // When the domain has no blackboard, images whose Extension is exactly "BB"
                    // (case-sensitive) are excluded; otherwise every found photo is kept.
                    if(!Class_fuc._WebApi.Domain.HasBlackboard())
                    {
                        if(string.Compare(pn.Extension, "BB", false) != 0){
                            dlPhotoList.Add(photo);
                        }
                    }
                    else
                    {
                        dlPhotoList.Add(photo);
                    }
                }
            }

            if (dlPhotoList.Count() > 0)
            {
                // Only name, digest and Exists are copied into the request objects.
                List<PhotoFile> photoFiles = new List<PhotoFile>();
                foreach (var photo in dlPhotoList)
                {
                    PhotoFile pf = new PhotoFile();
                    pf.PhotoFileName = photo.PhotoFileName;
                    pf.DigestData = photo.DigestData;
                    pf.Exists = photo.Exists;
                    photoFiles.Add(pf);
                }

                List<string> downloadedFiles = new List<string>();
                rtn = Class_fuc._WebApi.GetPhotoFile(tempPhoto, projectId, "." + fileId, photoFiles, downloadedFiles);

                // A short download fails even with RetCode 0. Example: 5 requested and 4
                // downloaded returns 133. tcTakeoutDoc turns 133 into the photo-download message.
                if (rtn.RetCode == 998 || dlPhotoList.Count != downloadedFiles.Count)
                {
                    // 写真ファイルのダウンロードなかった場合
                    // ストレージ確保できなかった場合
                    // 対応するストレージがなかった場合
                    return 133;
                }
                else if (rtn.RetCode != 0)
                {
                    // エラー
                    return rtn.RetCode;
                }
            }

            //write レイヤ情報書き込み
            XmlModel.TakeOutResumeDataModel resumeData = new XmlModel.TakeOutResumeDataModel();
            resumeData.LayeringEnable = tcTakeoutResume.LayeringEnable;
            resumeData.MainSheetEnable = tcTakeoutResume.MainSheetEnable;
            resumeData.SharedSheetEnable = tcTakeoutResume.SharedSheetEnable;
            resumeData.PersonalSheetEnable = tcTakeoutResume.PersonalSheetEnable;

            // 取出し
            string sampleFile;
            List<string> fileSampleList = new List<string>(Directory.GetFiles(tempPath));
            // Picks the first file in the temp root that is neither .jpg nor .xml, or null if
            // none. GetFiles is not recursive, so the photo subfolder is not searched.
            sampleFile = fileSampleList.Find(x => Path.GetExtension(x).ToLower() != ".jpg" && Path.GetExtension(x).ToLower() != ".xml");
            DataTakeOutModel dataTakeOut = new DataTakeOutModel();
            List<TerioUser> userList = new List<TerioUser>();
            // Only registered users whose ProjectID list contains this projectId are passed to the
            // copy through PrjData.
            foreach (var user in tcTakeoutRegistUserList)
            {
                if (user.ProjectID.FindIndex(x => x == projectId) >= 0)
                {
                    userList.Add(user);
                }
            }

            TreePrjData prjData = new TreePrjData();
            prjData.UserList = new List<TerioUser>();
            prjData.UserList.AddRange(userList);
            dataTakeOut.PrjData = prjData;

            int status = dataTakeOut.CopyFileWithAdditional(sampleFile, outPath, tempPath, tempPhoto + "\\." + fileId, resumeData);

            try
            {
                // Cleanup failures are swallowed so they never change the returned status.
                System.IO.Directory.Delete(tempPath, true);
            }
            catch (Exception)
            {
            }

            // Status 255 is reported as success just like 0.
            if (status == 0 || status == 255)
            {
                // 成功
                return 0;
            }
            else
            {
                // 失敗
                return status;
            }
        }

        /// <summary>
        /// The returned task is long-running and does all its work inside the shared semaphore,
        /// which is released in finally on every path, early returns included.
        /// </summary>
        private Task tcTakeoutDoc(string grpId, TcTakeoutListInfo takeOutDoc, string tcTakeoutWinPath, DalroVik.fol_main.TcTakeoutResumeData tcTakeoutResume, Utility.ProgressDialogWithCancel pd)
        {
            return Task.Factory.StartNew(() =>
            {
                // Each task copies the listed resume fields into its own object;
                // createWithAdditional reads only the four layer flags from it.
                DalroVik.fol_main.TcTakeoutResumeData resumeData = new DalroVik.fol_main.TcTakeoutResumeData();
                resumeData.UserId = tcTakeoutResume.UserId;
                resumeData.ProjectId = tcTakeoutResume.ProjectId;
                resumeData.FolderId = tcTakeoutResume.FolderId;
                resumeData.FileId = tcTakeoutResume.FileId;
                resumeData.WinFolder = tcTakeoutResume.WinFolder;
                resumeData.LayeringEnable = tcTakeoutResume.LayeringEnable;
                resumeData.MainSheetEnable = tcTakeoutResume.MainSheetEnable;
                resumeData.PersonalSheetEnable = tcTakeoutResume.PersonalSheetEnable;
                resumeData.SharedSheetEnable = tcTakeoutResume.SharedSheetEnable;

                sem_TcTakeoutSem.Wait();
                try
                {
                    // Normalizes the server path: one leading "/" is removed and the rest become
                    // backslashes. Example: "/a/b/doc" becomes "a\b\doc".
                    if (takeOutDoc.filePath.StartsWith("/"))
                    {
                        takeOutDoc.filePath = takeOutDoc.filePath.Substring(1);
                    }
                    takeOutDoc.filePath = takeOutDoc.filePath.Replace (@"/", @"\");


                    // A document that reaches this point after Cancel or a forced release is
                    // recorded as NG without any server call.
                    if (tcTakeoutCancelStatus == 1)                             // 中断フラグの有無をチェック
                    {
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = takeOutDoc.filePath;
                        result.result = Resources.button_interrupt;
                        tcTakeOutRegistResultNGList.Add(result);
                        return;
                    }
                    else if (tcTakeoutCancelStatus == 2)                        // 強制解除フラグの有無をチェック
                    {
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = takeOutDoc.filePath;
                        result.result = Resources.msg_tcTakeout_result_interruptOthers;
                        tcTakeOutRegistResultNGList.Add(result);
                        // interrupuUser holds a ContractorId until a matching user is found, then
                        // holds that user's Id. Later tasks may search again with the Id and leave
                        // it unchanged if nothing matches.
                        var findUser = tcTakeoutRegistUserList.Find(x => x.ContractorId.Equals(interrupuUser));
                        if (findUser != null)
                        {
                            interrupuUser = findUser.Id;
                        }
                        return;
                    }

                    // Both -1 and -2 set status 2, so every task that starts later stops at the
                    // check above. On -2, interrupuUser keeps its previous value.
                    int retChk = checkTcTakeoutCancelByOthers(grpId, ref interrupuUser);
                    if (retChk == -1 || retChk == -2)
                    {
                        tcTakeoutCancelStatus = 2;
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = takeOutDoc.filePath;
                        result.result = Resources.msg_tcTakeout_result_interruptOthers;
                        tcTakeOutRegistResultNGList.Add(result);
                        var findUser = tcTakeoutRegistUserList.Find(x => x.ContractorId.Equals(interrupuUser));
                        if (findUser != null)
                        {
                            interrupuUser = findUser.Id;
                        }
                        return;
                    }

                    takeOutDoc.filePath = tcTakeoutWinPath + "\\" + takeOutDoc.filePath;

                    // The relative part may hold ".." segments; a joined path that resolves
                    // outside the output folder is recorded as NG.
                    if (!isInsideFolder(tcTakeoutWinPath, takeOutDoc.filePath))
                    {
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = takeOutDoc.filePath;
                        result.result = Resources.msg_tcTakeout_takeoutErrorStatusThmbErr;
                        tcTakeOutRegistResultNGList.Add(result);
                        pd.ProgressValue++;
                        return;
                    }

                    // Creates missing parent folders so ApiTcTakeout can write at filePath.
                    string dirPath = Path.GetDirectoryName(takeOutDoc.filePath);
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }

                    string msg = "";
                    // On a nonzero code, msg holds the text stored as the NG result.
                    int retCode = Class_fuc.ApiTcTakeout(takeOutDoc.projectId, takeOutDoc.folderId, takeOutDoc.fileId, takeOutDoc.filePath, ref msg);

                    if (retCode != 0)
                    {
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = takeOutDoc.filePath;
                        result.result = msg;
                        tcTakeOutRegistResultNGList.Add(result);
                        pd.ProgressValue++;
                        return;
                    }
                    int tcPhotoCount = 0;
                    // The PDF is written next to the taken-out file, with ".pdf" appended to its
                    // full name.
                    int ret = createWithAdditional(resumeData, takeOutDoc.projectId, takeOutDoc.folderId, takeOutDoc.fileId, takeOutDoc.filePath + ".pdf", ref tcPhotoCount);
                    takeOutDoc.photoCount = tcPhotoCount;

                    if (ret == 0)
                    {
                        // Values are stored in plain form; outputTcTakeoutReadEnd encrypts them
                        // when the file is written.
                        TcTakeoutReadEndInfo.FileModel file = new TcTakeoutReadEndInfo.FileModel();
                        file.ProjectId = takeOutDoc.projectId;
                        file.FolderId = takeOutDoc.folderId;
                        file.FileId = takeOutDoc.fileId;
                        file.PhotoCount = takeOutDoc.photoCount.ToString();
                        file.FullPath = takeOutDoc.filePath;
                        tcTakeOutReadEnd.Files.Add(file);

                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                        result.path = takeOutDoc.filePath;
                        result.result = Resources.ok;
                        tcTakeOutRegistResultOKList.Add(result);
                        pd.ProgressValue++;
                    }
                    else
                    {
                        // On failure the file written by ApiTcTakeout and the PDF are removed, so a
                        // half-finished document is not left in the output folder.
                        File.Delete(takeOutDoc.filePath);
                        File.Delete(takeOutDoc.filePath + ".pdf");
                        TcTakeoutRegistResult result = new TcTakeoutRegistResult();

                        result.path = takeOutDoc.filePath;
                        // 133 gets its own message and sets errorPhotoDL, which changes the final
                        // message in tcTakeout.
                        if (ret == 133)
                        {
                            result.result = Resources.err_photo_download;
                            errorPhotoDL = true;
                        }
                        else
                        {
                            result.result = Resources.msg_tcTakeout_takeoutErrorStatusThmbErr;
                        }
                        tcTakeOutRegistResultNGList.Add(result);
                        pd.ProgressValue++;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is recorded with the same NG text as a failed PDF build, and
                    // the progress bar still advances.
                    TcTakeoutRegistResult result = new TcTakeoutRegistResult();
                    result.path = takeOutDoc.filePath;
                    result.result = Resources.msg_tcTakeout_takeoutErrorStatusThmbErr;
                    tcTakeOutRegistResultNGList.Add(result);
                    pd.ProgressValue++;
                }
                finally
                {
                    sem_TcTakeoutSem.Release();
                }
            }, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Runs on the UI thread and blocks in Task.WaitAll until all document tasks end.
        /// </summary>
        private void tcTakeout(string grpId, List<TcTakeoutListInfo> tcTakeoutList, List<TcTakeoutFolderInfo> tcTakeoutFolderList, string tcTakeoutWinPath, DalroVik.fol_main.TcTakeoutResumeData tcTakeoutResume)
        {
            //--------------------
            //プログレスバー初期化
            //--------------------
            ProgressDialogWithCancel pd = ProgressDialogWithCancel.Instance;

            pd.Show(this);

            pd.Title = Resources.ApplicationTitle;
            pd.Message = Resources.msg_tcTakeout_progress;
            pd.ProgressText = "";
            pd.CancelText = Resources.button_interrupt;

            pd.ProgressMin = 0;

            // Entries already OK from an earlier run count toward the total. Example: 3 done and 7
            // pending give a maximum of 10 and a start value of 3.
            int totalFileCnt = tcTakeoutList.Count() + tcTakeOutRegistResultOKList.Count();

            //全件
            pd.ProgressMax = totalFileCnt;

            pd.ProgressValue = tcTakeOutRegistResultOKList.Count();

            // The callback only sets the flag to 1; tasks already past their check finish
            // normally.
            pd.AddCancelCallBack(new Utility.ProgressBarFormWithCancelCallBack(pdCancelCallbackTcTakeout));

            //--------------------
            //取出し実行
            //--------------------
            List<Task> tasks = new List<Task>();

            // Reset per run so a photo error from a previous run does not affect this message.
            errorPhotoDL = false;

            // 前回のダウンロードの進捗通知(showProgress)を外す。UIスレッドはTask.WaitAllで待つため、その中のInvokeは返らない
            Class_fuc._WebApi.NoticeDownload = null;

            foreach (var item in tcTakeoutList)
            {
                tasks.Add(tcTakeoutDoc(grpId, item, tcTakeoutWinPath, tcTakeoutResume, pd));
            }
            // All result lists and tcTakeOutReadEnd are complete only after this wait returns.
            Task.WaitAll(tasks.ToArray());

            // Folder paths get the same normalization as documents. Those resolving outside the
            // output folder are skipped, and none are created after an interrupt.
            foreach (var folder in tcTakeoutFolderList)
            {
                if (folder.relativePath.StartsWith("/"))
                {
                    folder.relativePath = folder.relativePath.Substring(1);
                }
                
                folder.relativePath = folder.relativePath.Replace(@"/", @"\");
                if (!isInsideFolder(tcTakeoutWinPath, tcTakeoutWinPath + "\\" + folder.relativePath))
                {
                    continue;
                }
                if (tcTakeoutCancelStatus != 1 && tcTakeoutCancelStatus != 2 && !Directory.Exists(tcTakeoutWinPath + "\\" + folder.relativePath))
                {
                    Directory.CreateDirectory(tcTakeoutWinPath + "\\" + folder.relativePath);
                }
            }

            if (tcTakeoutCancelStatus != 2)
            {
                //強制解除で自分がとったロックを外さない。
                List<string> lockGrpResult = Class_fuc.UnlockGroup(new List<string> { grpId }, true);

                // A non-empty list lists the groups that failed to unlock.
                if (lockGrpResult.Count() > 0)
                {
                    //処理が失敗したプロジェクトがあるとき
                    MessageBox.Show(this, Resources.MsgSystemError);
                }
            }

            // リストのCSVファイルを作成
            if (!outputTcTakeoutRegistResult(TCTAKEOUT,tcTakeoutWinPath, tcTakeOutRegistResultOKList, tcTakeOutRegistResultNGList))
            {
                MessageBox.Show(this, Resources.msg_CanotFileSave);
            }

            // The dialog stays open until the CSV has been written.
            pd.Close();

            // 取出し完了のメッセージ
            string msg = Resources.msg_completed;

            // Only status 0 deletes tcTakeouStatusFile, and it ignores the read-end write result.
            // Statuses 1 and 2 keep the status file and report a failed read-end write.
            switch (tcTakeoutCancelStatus)
            {
                case 0:
                    if (tcTakeOutRegistResultNGList.Count() > 0)
                    {
                        if (errorPhotoDL)
                        {
                            //取出し中に写真ダウンロードできなかったファイルがあるとき
                            msg = Resources.msg_tcTakeout_takeoutPhotoError;
                        }
                        else
                        {
                            msg = Resources.msg_tcTakeout_takeoutError;
                        }
                    }
                    else
                    {
                        msg = Resources.msg_completed;
                    }
                    outputTcTakeoutReadEnd(tcTakeOutReadEnd);

                    File.Delete(tcTakeouStatusFile);
                    break;
                case 1:
                    msg = Resources.msg_interrupted;
                    if (!outputTcTakeoutReadEnd(tcTakeOutReadEnd))
                    {
                        MessageBox.Show(this, Resources.MsgSystemError);
                    }
                    break;
                case 2:
                    msg = Resources.msg_tcTakeout_interruptOthers;
                    // The "{user}" placeholder gets interrupuUser: the matched user's Id, or the
                    // raw ContractorId if no registered user matched.
                    msg = msg.Replace("{user}", interrupuUser);
                    if (!outputTcTakeoutReadEnd(tcTakeOutReadEnd))
                    {
                        MessageBox.Show(this, Resources.MsgSystemError);
                    }
                    break;
            }

            // Shown after the progress dialog has closed and the result files are written.
            MessageBox.Show(msg, Resources.ApplicationTitle, MessageBoxButtons.OK);
        }

        //--------------------------
        // キャンセルボタンのコールバック
        //--------------------------
        private void pdCancelCallbackTcTakeout()
        {
            // Tasks read this flag only when they start their checks, so documents already being
            // processed complete first.
            tcTakeoutCancelStatus = 1;  // 1:中断
        }

        private static bool isInsideFolder(string basePath, string path)
        {
            // Appending a single separator after trimming makes the check match whole folder
            // names, so a base of C:\out does not accept C:\output\x. An empty base resolves to
            // the current drive root. The comparison ignores case because Windows paths do.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "\\" : basePath).TrimEnd('\\', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            // Example: base C:\out with path C:\out\a\..\..\x resolves to C:\x and returns false.
            // A path equal to the base itself, C:\out, also returns false because it lacks the
            // trailing separator.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
    }
}
