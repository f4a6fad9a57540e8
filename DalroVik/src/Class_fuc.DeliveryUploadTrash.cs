/*
 * Uploads local files to a project's delivery area or to online storage after checking file size,
 * folder lock and storage quotas. It also deletes files or raw data on the server, removes them
 * from the cached localProject folder lists, and passes trash-box requests through to _WebApi. The
 * two upload methods and the two delete methods all lock uploadDeleteLock, so calls from different
 * threads wait for each other and do not touch the progress counters or localProject lists at the
 * same time. During a delivery upload, notifyUpload is registered with _WebApi and adds each
 * reported chunk to UploadSize, which subscribers see through NotifyUploadSize. Other helpers
 * name, match, date-format and delete DWG reference log files. The PDF helpers convert JPEG and
 * Office files into the temp folder and point UpFilePath at the result before it is uploaded.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TCWebAPI;
using WebAPI;
using DalroVik;
using System.Text.RegularExpressions;
using System.Linq;
using Utility;
using RawDataUpload;

/// <summary>
/// WebAPIを使用するクラス
/// </summary>
partial class Class_fuc
{
    /// <summary>アップロード・削除の排他用（進捗の集計とローカルのフォルダ情報）</summary>
    private static readonly object uploadDeleteLock = new object();

      /// <summary>
    /// Add upload file in set folder
    /// </summary>
    /// <param name="projectID_"></param>
    /// <param name="noneFile_lst"></param>
    /// <param name="waitFile_lst"></param>
    /// <param name="errorMessage_"></param>
    public static CloudClass.UploadResult Set_UploadFileDelivery(string projectID_, ref System.Collections.Generic.List<CloudClass.nonefile> noneFile_lst, ref System.Collections.Generic.List<CloudClass.waitfile> waitFile_lst, ref string errorMessage_)
    {
        // The result starts as Fail. Each early return below reports Fail, SizeOver or Cancel, and
        // only the final block can turn it into Success.
        var flg_Info = CloudClass.UploadResult.Fail;

        bool _lock = false;
        object thisLock = uploadDeleteLock;
        // Passing _lock by ref records whether the monitor was really taken, so the finally block
        // exits only a lock that was entered. The same object is locked by
        // Set_UploadFile_TcRegist, Set_DeleteFile and Set_DeleteFileDelivery.
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        try
        {
            // An empty list is rejected with the file error message before any server call is
            // made.
            if (noneFile_lst.Count <= 0)
            {
                errorMessage_ = Class_MSG.msgLst.err_file_ext;
                return flg_Info;
            }

            List<string> errMsgList = new List<string>();
            List<CloudClass.nonefile> tmpNoFileList = new List<CloudClass.nonefile>();

            //// 対象ファイルをパスでソート
            noneFile_lst.Sort(
                (CloudClass.nonefile x, CloudClass.nonefile y) =>
                {
                    // The list is sorted in place by tree path, so the caller's list is reordered
                    // and files are handled folder by folder in path order.
                    return x.treeFilePath.CompareTo(y.treeFilePath);
                }
            );

            bool errFlg = false;
            long uploadFileSize = 0;

            //// 先にチェック
            /// 上げようとしてるファイルのサイズが256MB以上であれば、アップロード前に止める
            bool longFileFlg = false;
            string exFileName = "";
            List<RawDataUpload.TerioRawDataUploadFile> uploadFiles = new List<RawDataUpload.TerioRawDataUploadFile>();
            foreach (CloudClass.nonefile item in noneFile_lst)
            {                
                // The folder key comes from the file's tree path. For example, "A/B/c.txt" gives
                // "A\B" from GetDirectoryName and then "A/B", which is compared with
                // TerioFolder.Name.
                string folderPath = Path.GetDirectoryName(item.treeFilePath);
                // File.GetDirectoryNameで返されるのが"\\"になるので、実際のフォルダのパスと照合できるよう整形する
                folderPath = folderPath.Replace("\\", "/");
                if (noneFile_lst.FindAll(x => { return Path.GetDirectoryName(x.treeFilePath).Replace("\\", "/") == folderPath; }) == null)
                {
                    errFlg = true;
                    errorMessage_ = Class_MSG.msgLst.err_file_ext + ":" + folderPath;
                    break;
                }

                //フォルダの検索
                TerioFolder folder = localProject.TFolder_lst.Find(x => x.Name == folderPath);
                // The folder must already exist in the cached localProject.TFolder_lst under that
                // exact name. If it does not, the loop stops and errorMessage_ names the path that
                // was not found.
                if (folder == null)
                {
                    errFlg = true;
                    errorMessage_ = Class_MSG.msgLst.err_folderInfo_ext + ":" + folderPath;
                    break;
                }

                // Every file needs the group ID of its folder for the raw-data upload. An empty ID
                // stops the whole batch.
                string groupId = Get_GroupID_id(folder.Id);
                if (string.IsNullOrEmpty(groupId))
                {
                    errFlg = true;
                    errorMessage_ = Class_MSG.msgLst.err_getGroup + ":" + folderPath;
                    break;
                }
                FileInfo upFileInfo = new FileInfo(item.UpFilePath);
                // 268435456 bytes is 256 × 1024 × 1024. A file at or above this size stops the
                // loop, and its full path is shown in the message box after the loop. Files
                // accepted before it are discarded because the method returns without uploading
                // anything.
                if (upFileInfo.Length >= 268435456L)
                {
                    longFileFlg = true;
                    exFileName = upFileInfo.FullName;
                    break;
                }

                // Each accepted file becomes one upload entry that carries its local path,
                // project, group, folder and server-side name. uploadFileSize sums the bytes for
                // the quota checks and for the progress total.
                TerioRawDataUploadFile upFile = new TerioRawDataUploadFile();
                uploadFiles.Add(upFile);

                upFile.FilePath = item.UpFilePath;
                upFile.ProjectId = projectID_;
                upFile.GropuId = groupId;
                upFile.FolderId = folder.Id;
                upFile.FileName = item.ServerSideName;
                upFile.FileSize = upFileInfo.Length;

                uploadFileSize += upFileInfo.Length;
            }
            // end of チェック
            if (longFileFlg)
            {
                // The size limit is reported before errFlg is checked, and only by message box.
                // errorMessage_ is left unchanged in this case.
                System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.LimitUploadSize250MB + "\n" + exFileName, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return flg_Info;
            }
            if (errFlg)
            {
                return flg_Info;
            }
            //// end of 上げようとしてるファイルのサイズが256MB以上であれば
            ////ここまで、アップロード容量チェック

            // 進捗状況表示用の情報セット
            UploadTotalSize = uploadFileSize;
            // The progress counters are reset before notifyUpload is hooked in, so progress for
            // this batch starts at zero and is measured against the byte total computed above.
            UploadSize = 0;
            _WebApi.NoticeUpload = new WebApi.NotifyUploadFunc(notifyUpload);

            #region ドメイン情報取得
            TCWebAPI.DomainInfo domainInfo = new TCWebAPI.DomainInfo();
            // The domain info supplies PhysicalSizeM and QuotaSizeM, which the domain quota check
            // uses later.
            if (_WebApi.GetDomainInfo(domainInfo).IsError())
            {
                System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.msg_serverErr, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                flg_Info = CloudClass.UploadResult.Fail;
                return flg_Info;
            }
            #endregion

            #region プロジェクト情報取得
            // 最新のプロジェクト情報等を利用
            List<TerioProject> tpLst = new List<TerioProject>();
            // The project list is fetched from the server rather than taken from the cache, so the
            // quota checks use current usage. An empty list is treated like a server error.
            if (_WebApi.GetProjectListAll(tpLst).IsError() || (tpLst.Count() == 0))
            {
                System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.msg_serverErr, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                flg_Info = CloudClass.UploadResult.Fail;
                return flg_Info;
            }
            #endregion

            // 対象プロジェクト以外も抱き合わせて
            long documentMax = 0L;
            long documentUsageSum = 0L;
            long deliveryCapacitySum = 0L;
            long deliveryUsageSum = 0L;
            long rawDataUsageSum = 0L;
            long prjMaxStorageSizeSum = 0L;
            long unlimitedPrjStorageSizeDeliverySum = 0L;
            long unlimitedPrjDocUsageSum = 0L;
            long unlimitedPrjRawDataUsageSum = 0L;
            // Totals are collected across all projects. The first output parameter receives the
            // sum of every project's DeliveryFolderUsedSize.
            GetUsageAndMaxLimit(tpLst, ref rawDataUsageSum, ref prjMaxStorageSizeSum, ref unlimitedPrjStorageSizeDeliverySum, ref unlimitedPrjDocUsageSum, ref unlimitedPrjRawDataUsageSum);
            // end of 対象プロジェクト以外も抱き合わせて
            
            // プロジェクトの設定を取得(リージョン用:プロジェクト最大容量テスト)
            bool isCapacityFound = false;
            TerioProject project = tpLst.Find(x => x.Id == projectID_);
            // If the target project is missing from the list, isCapacityFound stays false, so the
            // delivery check is skipped. documentMax stays 0, so the project check below compares
            // against a maximum of 0.
            if (project != null)
            {
                documentMax = project.MaxStorageM;
                documentUsageSum = project.UsedStorageM;
                deliveryUsageSum = project.DeliveryFolderUsedSize;
                deliveryCapacitySum = project.DeliveryFolderMaxSize;

                // The delivery-area limit applies only when the project reports that its delivery
                // folder is in use.
                isCapacityFound = project.IsDeliveryFolderUse();
            }

            //区画制限対象
            if (isCapacityFound
                && (0 <= deliveryCapacitySum)
                && (uploadFileSize + deliveryUsageSum * 1024 * 1024 > deliveryCapacitySum * 1024 * 1024)
                )
            {
                // This is reached when the upload bytes plus the delivery folder's used MB,
                // converted to bytes, exceed its capacity. For example, capacity 100, used 90 and
                // a 20 MB (20971520-byte) upload give 20971520 + 94371840 = 115343360 > 104857600,
                // so the result is SizeOver. A negative capacity skips this check.
                System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.err_DeliveryFolderSizeOver, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                flg_Info = CloudClass.UploadResult.SizeOver;
                return flg_Info; // return
            }

            //プロジェクト制限対象
            if (0 <= documentMax)
            {
                // The project limit counts delivery usage and document usage together. For
                // example, a maximum of 500 MB, 450 used by documents, 40 by delivery and a 20 MB
                // upload give 510 > 500, so the result is SizeOver. A negative documentMax skips
                // this check.
                if (uploadFileSize + deliveryUsageSum * 1024 * 1024 + documentUsageSum * 1024 * 1024 > documentMax * 1024 * 1024)
                {
                    System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.err_ProjectSizeOver, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    flg_Info = CloudClass.UploadResult.SizeOver;
                    return flg_Info; // return
                }
            }
            //end ofプロジェクト制限対象

            //ドメインへのコストチェック
            if (!_WebApi.Domain.IsProjectUser())
            {
                // アップロード容量と現在利用中の容量、デリバリーフォルダの利用容量を
                // 足し合わせて最大アップロード可能容量を超えていないかチェックする。
                if (uploadFileSize + domainInfo.PhysicalSizeM * 1024 * 1024 + rawDataUsageSum * 1024 * 1024 > domainInfo.QuotaSizeM * 1024 * 1024)
                {
                    // The domain checks run only when IsProjectUser is false. This first one adds
                    // the domain's physical usage and every project's delivery usage to the upload
                    // and compares the total with QuotaSizeM, all converted from MB to bytes.
                    System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.LimitUploadSize, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    flg_Info = CloudClass.UploadResult.SizeOver;
                    return flg_Info; // return
                }

                // This check applies only when the target project has neither a document limit nor
                // a delivery limit. The quota must then cover the upload plus the fixed maxima of
                // the limited projects, plus the document usage and the delivery maximum (or, if
                // that is not positive, the delivery usage) of the unlimited projects. For
                // example, quota 1000, maxima 600, usage 300 and delivery 100 already make 1000,
                // so any upload exceeds it.
                if (documentMax < 0 && deliveryCapacitySum < 0 && domainInfo.QuotaSizeM * 1024 * 1024 < (uploadFileSize + prjMaxStorageSizeSum * 1024 * 1024 + unlimitedPrjDocUsageSum * 1024 * 1024 + unlimitedPrjStorageSizeDeliverySum * 1024 * 1024 + unlimitedPrjRawDataUsageSum * 1024 * 1024))
                {
                    System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.err_AvailableCapacitySizeOver, DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    flg_Info = CloudClass.UploadResult.SizeOver;
                    return flg_Info; // return
                }
            }
            //end ofドメインへのコストチェック

            if (uploadFiles.Count > 0)
            {
                #region アップロード前処理：上書きの場合は対象のファイルを削除する
                // Overwrite handling: the project's raw-data list is read, and any server file
                // with the same folder ID and original name as an upload is collected for
                // deletion. The message returned by the lookup is not used.
                string message = "";
                List<TerioServiceFile> retList = new List<TerioServiceFile>();
                GetAPI_FindRawData(projectID_, null, null, ref retList, ref message);
                List<string> delRawDataIdLst = new List<string>();
                foreach (var item in uploadFiles)
                {
                    TCWebAPI.TerioServiceFile foundFile = retList.Find(x => (item.FolderId == x.FolderId && item.FileName == x.OrgName));
                    if (foundFile != null)
                    {
                        delRawDataIdLst.Add(foundFile.ID.ToString());
                    }
                }
                if (delRawDataIdLst.Count > 0)
                {
                    List<TerioRawData> delRawDataLst = new List<TerioRawData>();
                    // The matching server files are deleted in ManageMode.OFF before uploading. If
                    // the deletion fails, the method returns Fail with no upload and no
                    // errorMessage_.
                    if (_WebApi.DeleteRawData(delRawDataIdLst, TerioRawData.ManageMode.OFF, delRawDataLst).IsError())
                    {
                        flg_Info = CloudClass.UploadResult.Fail; // return
                        return flg_Info;
                    }
                }
                #endregion

                #region ファイルのアップロード
                string addMessage = "";
                // All files go up in one call. The outcome for each file is read afterwards from
                // the ErrorCode and RawDataId of its entry.
                var result = GetAPI_FileUploadRawData(projectID_, uploadFiles, ref addMessage);
                // A cancel flag set during the transfer is reported as Cancel before the lists are
                // rebuilt. In that case waitFile_lst and noneFile_lst are left as they were.
                if (_WebApi.CancelDownload)
                {
                    flg_Info = CloudClass.UploadResult.Cancel; // return
                    return flg_Info;
                }
                #endregion

                #region waitfile_lst作成 or errMsgList作成/ 溢れたファイルをnoneFile_lstに戻し
                if (result)
                {
                    // Source entries are matched to upload entries by local upload path. Entries
                    // with ErrorCode 0 become wait entries, and RawDataId serves as both FilID and
                    // the numeric uploadid.
                    foreach (var tmpnf in noneFile_lst)
                    {
                        var tmpuploadFile = uploadFiles.Find(x => tmpnf.UpFilePath == x.FilePath);
                        if (tmpuploadFile != null)
                        {
                            if (tmpuploadFile.ErrorCode == 0)
                            {
                                CloudClass.waitfile waitFile = new CloudClass.waitfile();
                                waitFile.FilID = tmpuploadFile.RawDataId;
                                waitFile.FolID = tmpuploadFile.FolderId;
                                waitFile.uploadid = Convert.ToInt32(tmpuploadFile.RawDataId);
                                waitFile.ExistsFilePath = tmpnf.ExistsFilePath;
                                waitFile.treeFilePath = tmpnf.treeFilePath;
                                waitFile.staus = "2";
                                waitFile.IsRawData = true;

                                waitFile_lst.Add(waitFile);
                            }
                            else
                            {
                                // A failed file is kept so it can be returned to noneFile_lst. Its
                                // message combines the shared addMessage from the upload call with
                                // the file's folder path, so every failed file carries the same
                                // addMessage text.
                                tmpNoFileList.Add(tmpnf);
                                var errPath = Path.GetDirectoryName(tmpnf.treeFilePath);
                                // File.GetDirectoryNameで返されるのが"\\"になるので、実際のフォルダのパスと照合できるよう整形する
                                errPath = errPath.Replace("\\", "/");
                                errMsgList.Add(Class_MSG.msgLst.err_file_add + " " + addMessage + ":" + errPath);
                            }
                        }
                    }
                }
                else
                {
                    // When the upload call as a whole returns false, every file is treated as
                    // failed, even if some reached the server.
                    foreach (var tmpnf in noneFile_lst)
                    {
                        tmpNoFileList.Add(tmpnf);
                        var errPath = Path.GetDirectoryName(tmpnf.treeFilePath);
                        // File.GetDirectoryNameで返されるのが"\\"になるので、実際のフォルダのパスと照合できるよう整形する
                        errPath = errPath.Replace("\\", "/");
                        errMsgList.Add(Class_MSG.msgLst.err_file_add + " " + addMessage + ":" + errPath);
                    }
                }
                // The list is cleared here and the failed files are re-added at the end. On
                // return, noneFile_lst therefore holds only the files still to upload, and
                // waitFile_lst holds the ones that were sent.
                noneFile_lst.Clear();
                #endregion
            }

            #region add 2 int
            if (flg_Info != CloudClass.UploadResult.IsStatusMessage)
            {
                // Success requires that no file failed. Otherwise the result stays Fail and the
                // per-file messages are joined into errorMessage_.
                if (errMsgList.Count == 0)
                {
                    flg_Info = CloudClass.UploadResult.Success;
                }
                else
                {
                    foreach (string msg in errMsgList)
                    {
                        /// AppendText
                        if (string.IsNullOrEmpty(errorMessage_))
                        {
                            // Joining example: if errorMessage_ starts empty, messages m1 and m2
                            // give m1, then a newline, the middleDot resource and m2. If the
                            // caller passed in non-empty text, every message gets the newline and
                            // middleDot prefix.
                            errorMessage_ += msg;
                        }
                        else
                        {
                            errorMessage_ += "\n" + DalroVik.Properties.Resources.middleDot + msg;
                        }
                    }
                }
            }
            #endregion

            #region tmp data -> noneFile_lst
            if (tmpNoFileList.Count > 0)
            {
                noneFile_lst.AddRange(tmpNoFileList);
            }
            #endregion

            return flg_Info;
        }
        finally
        {
            // The monitor is released only if Enter succeeded. This also runs on every early
            // return above.
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }
    }

      /// <summary>
    /// オンラインストレージ対象のファイルのアップロードを行う
    /// </summary>
    /// <param name="upFile">対象ファイル情報</param>
    /// <param name="error_message">エラーメッセージ</param>
    public static CloudClass.UploadResult Set_UploadFile_TcRegist(DalroVik.Form_main.TcRegistListInfo upFile, ref string error_message, ref string tcRegistId)
    {
        //Set_UploadFileで改変してめっちゃ使いまわす
        //選ばれたフォルダIDのフォルダに更に同じ名前でフォルダを作って入れるために、ここのカレントフォルダはアップファイルにフォルダIDつける必要あり
        CloudClass.UploadResult flg_Info = CloudClass.UploadResult.Fail;

        // This method takes the shared upload/delete lock, so it waits for any delivery upload or
        // delete that is running.
        bool _lock = false;
        object thisLock = uploadDeleteLock;
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        try
        {
            //upFile.tcsPath は表記上、共有フォルダーで始まっているので、共通に置き換える
            string restr = DalroVik.Properties.Resources.commonFolder;
            // The anchored pattern replaces only a leading display prefix with the commonFolder
            // resource. Occurrences of the same text later in the path are left unchanged.
            upFile.tcsPath = Regex.Replace(upFile.tcsPath, @"^共有フォルダー", restr);

            //ファイルを上げる先のフォルダの情報を取得
            TerioFolder folder = GetTerioFolder(upFile.folderId);

            //ファイルを上げる先のフォルダにロックがかかってたらダメ

            //ファイルのロックチェック
            List<string> terioFolderIdList = new List<string>();
            terioFolderIdList.Add(folder.Id);
            // If any user holds a lock on the target folder, the upload fails before any size
            // check, and the message is the API error text for code 969.
            if (GetLockUser(terioFolderIdList).Count > 0)
            {
                flg_Info = CloudClass.UploadResult.Fail;
                error_message = WebApiErrorConst.GetApiErrorText(969);
                return flg_Info;
            }

            //ファイル容量事前チェック
            long uploadFileSize = 0;
                        
            // Only the single file's size is checked. FileInfo.Length throws if the file does not
            // exist, and that exception leaves the method after the lock is released.
            FileInfo upFileInfo = new FileInfo(upFile.filePath);
            uploadFileSize = upFileInfo.Length;

            // ドメイン情報
            TCWebAPI.DomainInfo domainInfo = new TCWebAPI.DomainInfo();
            if (_WebApi.GetDomainInfo(domainInfo).IsError())
            {
                flg_Info = CloudClass.UploadResult.Fail;
                error_message = DalroVik.Properties.Resources.msg_serverErr;
                return flg_Info;
            }

            // プロジェクト情報
            // 最新のプロジェクト情報等を利用
            List<TerioProject> tpLst = new List<TerioProject>();
            // The same server reads as in the delivery upload, but errors are returned in
            // error_message instead of being shown in a message box.
            if (_WebApi.GetProjectListAll(tpLst).IsError() || (tpLst.Count() == 0))
            {
                flg_Info = CloudClass.UploadResult.Fail;
                error_message = DalroVik.Properties.Resources.msg_serverErr;
                return flg_Info;
            }

            // 対象プロジェクト以外も抱き合わせて
            long docMaxStorageSizeSum = 0;
            long unlimitedPrjDocUsageSum = 0;
            long unlimitedPrjStorageSizeDeliverySum = 0;
            long deliveryUsageSum = 0;
            long unlimitedPrjRawDataUsageSum = 0;
            // Here the first output parameter, the sum of all projects' delivery used sizes, lands
            // in deliveryUsageSum.
            GetUsageAndMaxLimit(tpLst,
                ref deliveryUsageSum,
                ref docMaxStorageSizeSum, ref unlimitedPrjStorageSizeDeliverySum,
                ref unlimitedPrjDocUsageSum, ref unlimitedPrjRawDataUsageSum);

            // プロジェクトの設定を取得(リージョン用:プロジェクト最大容量テスト)
            long prjMaxDocStorageM = 0;
            long prjUsedStorageM = 0;
            long prjDeliveryMaxStorageM = 0;
            long prjDeliveryUsedStorage = 0;

            // If the project is not found, all four values stay 0. The project check then runs
            // against a maximum of 0, so any non-empty file exceeds it.
            TerioProject project = tpLst.Find(x => x.Id == upFile.projectId);
            if (project != null)
            {
                prjMaxDocStorageM = project.MaxStorageM;
                prjUsedStorageM = project.UsedStorageM;
                prjDeliveryMaxStorageM = project.DeliveryFolderMaxSize;
                prjDeliveryUsedStorage = project.DeliveryFolderUsedSize;
            }

            if (0 <= prjMaxDocStorageM)
            {
                long refCapacity = 0;
                // A non-negative delivery maximum is counted in full as reserved space; otherwise
                // only the delivery space actually used counts. For example, with max 500, used
                // 300, delivery max 150 and a 20 MB upload: 20 + 150 + 300 = 470, which passes.
                // With a delivery max of -1 and 20 used, the total is 340.
                if (0 <= prjDeliveryMaxStorageM)
                {
                    refCapacity = prjDeliveryMaxStorageM;
                }
                else
                {
                    refCapacity = prjDeliveryUsedStorage;
                }

                if (uploadFileSize + refCapacity * 1024 * 1024 + prjUsedStorageM * 1024 * 1024 > prjMaxDocStorageM * 1024 * 1024)
                {
                    flg_Info = CloudClass.UploadResult.SizeOver;
                    error_message = DalroVik.Properties.Resources.err_ProjectSizeOver;
                    return flg_Info;
                }
            }

            //ドメインへのコストチェック
            if (!_WebApi.Domain.IsProjectUser())
            {
                // アップロード容量と現在利用中の容量、デリバリーフォルダの利用容量を
                // 足し合わせて最大アップロード可能容量を超えていないかチェックする。
                if (uploadFileSize + domainInfo.PhysicalSizeM * 1024 * 1024 + deliveryUsageSum * 1024 * 1024 > domainInfo.QuotaSizeM * 1024 * 1024)
                {
                    // This is the same domain check as in the delivery upload: upload, domain
                    // physical usage and all projects' delivery usage against the quota.
                    flg_Info = CloudClass.UploadResult.SizeOver;
                    error_message = DalroVik.Properties.Resources.LimitUploadSize;
                    return flg_Info;
                }

                // Unlike the delivery upload, this test depends only on the project's document
                // limit being negative. It does not look at the delivery limit.
                if (prjMaxDocStorageM < 0 && domainInfo.QuotaSizeM * 1024 * 1024 < (uploadFileSize + docMaxStorageSizeSum * 1024 * 1024 + unlimitedPrjDocUsageSum * 1024 * 1024 + unlimitedPrjStorageSizeDeliverySum * 1024 * 1024 + unlimitedPrjRawDataUsageSum * 1024 * 1024))
                {
                    flg_Info = CloudClass.UploadResult.SizeOver;
                    error_message = DalroVik.Properties.Resources.err_AvailableCapacitySizeOver;
                    return flg_Info;
                }
            }


            //エラーメッセージ
            string addMessage = "";
            //現状、変なフォルダを指定されることに対しての対応がないのでファイルのアップロードを行う
            if (GetAPI_FileUpload_TcRegist(upFile, ref addMessage, ref tcRegistId))
            {
                // Success depends only on GetAPI_FileUpload_TcRegist. That call fills tcRegistId
                // and addMessage.
                flg_Info = CloudClass.UploadResult.Success;
            }
            else
            {
                flg_Info = CloudClass.UploadResult.Fail;
            }
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }

        // The result is returned after the finally block has released the lock.
        return flg_Info;
    }

        /// <summary>
    /// プロジェクトリストからストレージ、デリバリーフォルダ、アカウント、ドキュメント他の使用量と、
    /// プロジェクトによるストレージ制限の合計を取得する
    /// </summary>
    /// <param name="projectList"></param>
    /// <param name="rawDataUsageSum"></param>
    /// <param name="prjMaxStorageSizeSum"></param>
    /// <param name="unlimitedPrjStorageSizeDeliverySum"></param>
    /// <param name="unlimitedPrjDocUsageSum"></param>
    /// <param name="unlimitedPrjRawDataUsageSum"></param>
    private static void GetUsageAndMaxLimit(List<TerioProject> projectList,
        ref long rawDataUsageSum, ref long prjMaxStorageSizeSum,
        ref long unlimitedPrjStorageSizeDeliverySum,
        ref long unlimitedPrjDocUsageSum, ref long unlimitedPrjRawDataUsageSum)
    {
        // All outputs are reset first, so the values the caller passes in do not affect the
        // totals.
        rawDataUsageSum = 0;
        unlimitedPrjDocUsageSum = 0;
        unlimitedPrjStorageSizeDeliverySum = 0;
        unlimitedPrjRawDataUsageSum = 0;
        prjMaxStorageSizeSum = 0;

        // Example: project A (MaxStorageM -1, used 100, delivery max 50, delivery used 10) and
        // project B (max 200, delivery used 5). This gives rawDataUsageSum 15,
        // unlimitedPrjDocUsageSum 100, unlimitedPrjStorageSizeDeliverySum 50,
        // unlimitedPrjRawDataUsageSum 0 and prjMaxStorageSizeSum 200.
        foreach (TerioProject tp in projectList)
        {
            // 上限値-1はドキュメント容量はドメインにコース容量が吸い上げられているものと見なす
            // ドキュメント容量の上限値が未定義のものはドメイン容量を利用している.
            // デリバリーフォルダ分を消費容量として加算(従来仕様)
            rawDataUsageSum += tp.DeliveryFolderUsedSize;
            // Only exactly -1 marks a project without its own document limit. Any other value,
            // including other negative numbers, is added to prjMaxStorageSizeSum.
            if (tp.MaxStorageM == -1)
            {
                unlimitedPrjDocUsageSum += tp.UsedStorageM;
                // A positive delivery maximum counts as reserved space. A maximum of 0 or less
                // falls back to the delivery space actually used.
                if (tp.DeliveryFolderMaxSize > 0)
                {
                    unlimitedPrjStorageSizeDeliverySum += tp.DeliveryFolderMaxSize;
                }
                else
                {
                    unlimitedPrjRawDataUsageSum += tp.DeliveryFolderUsedSize;
                }
            }
            else
            {
                prjMaxStorageSizeSum += tp.MaxStorageM;
            }
        }
    }

    /// <summary>
    /// ゴミ箱のリストを取得する
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="retList"></param>
    /// <returns></returns>
    public static WebApiRetern GetAPI_TrashList(string projectID, ref List<Class_cls.Val_LViewFile> retList)
    {
        bool _lock = false;
        object thisLock = new Object();
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        WebApiRetern ret = null;

        try
        {
            // The WebApiRetern from GetTrashList is returned as is. retList is passed by
            // reference, so the list filled or replaced by the API reaches the caller.
            ret = _WebApi.GetTrashList(projectID, ref retList);
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }

        return ret;
    }

    /// <summary>
    /// ゴミ箱から復帰
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="categoryCd"></param>
    /// <param name="fileId"></param>
    /// <param name="retList"></param>
    /// <returns></returns>
    public static WebApiRetern GetAPI_RecoverFromTrashBox(string projectID, List<string> categoryCd, List<string> fileId, ref List<Class_cls.Val_LViewFile> retList)
    {
        bool _lock = false;
        object thisLock = new Object();
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        WebApiRetern ret = null;

        try
        {
            // categoryCd and fileId are passed unchanged to RecoverFromTrashBox. The API's result
            // and retList are handed back to the caller.
            ret = _WebApi.RecoverFromTrashBox(projectID, categoryCd, fileId, ref retList);
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }

        return ret;
    }

    /// <summary>
    /// ゴミ箱からファイル削除
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="categoryCd"></param>
    /// <param name="fileId"></param>
    /// <param name="retList"></param>
    public static WebApiRetern GetAPI_DeleteFromTrashBox(string projectID, List<string> categoryCd, List<string> fileId,
        ref List<Class_cls.Val_LViewFile> retList)
    {
        bool _lock = false;
        object thisLock = new Object();
        System.Threading.Monitor.Enter(thisLock, ref _lock);
        WebApiRetern ret = null;

        try
        {
            // DeleteFromTrashBox receives the same category and file lists. Its result is returned
            // without further checks.
            ret = _WebApi.DeleteFromTrashBox(projectID, categoryCd, fileId, ref retList);
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }

        return ret;
    }

    /// <summary>
    /// ゴミ箱ファイルをクリーンアップ
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="retList"></param>
    public static WebApiRetern GetAPI_CleanUpTrashBox(string projectID,
        ref List<Class_cls.Val_LViewFile> retList)
    {
        bool _lock = false;
        object thisLock = new Object();
        System.Threading.Monitor.Enter(thisLock, ref _lock);
        WebApiRetern ret = null;

        try
        {
            // The whole trash box of the project is cleaned up in one call, and retList reflects
            // the API's response.
            ret = _WebApi.CleanUpTrashBox(projectID, ref retList);
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }

        return ret;
    }

    /// <summary>
    /// ゴミ箱に対象のフォルダが存在するか確認する
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="folderPath"></param>
    public static WebApiRetern IsExistsFolderInTrashBox(string projectID, string folderPath)
    {
        bool _lock = false;
        object thisLock = new Object();
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        WebApiRetern ret = null;
        try
        {
            // The folder lookup is done entirely by SearchFolderTrashBox. Whether the folder
            // exists is read from the returned WebApiRetern.
            ret = _WebApi.SearchFolderTrashBox(projectID, folderPath);
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }
        return ret;
    }

    /// <summary>
    /// ゴミ箱に対象のファイルが存在するか確認する
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="listViewList"></param>
    public static WebApiRetern IsExistsFileInTrashBox(string projectID, List<Class_cls.Val_LViewFile> listViewList)
    {
        bool _lock = false;
        object thisLock = new Object();
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        WebApiRetern ret = null;

        try
        {
            // Each list-view entry is searched for in the trash box by SearchFileTrashBox, in a
            // single call.
            ret = _WebApi.SearchFileTrashBox(projectID, listViewList);
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }
        return ret;
    }

    /// <summary>
    /// ファイルアップロード状況通知通知
    /// </summary>
    /// <param name="upsize"></param>
    private static void notifyUpload(long upsize)
    {
        // _WebApi calls this for each chunk during Set_UploadFileDelivery. Subscribers receive the
        // running total and the batch total; for example, a total of 300 with chunks of 100 and 50
        // reports (100, 300) and then (150, 300).
        UploadSize += upsize;
        if (NotifyUploadSize != null)
        {
            NotifyUploadSize((UploadSize), UploadTotalSize);
        }
    }

    /// <summary>
    /// This works the same way for downloads. DownloadSize accumulates and is reported together
    /// with DownloadTotalSize whenever a subscriber is attached.
    /// </summary>
    public static void notifyDownload(long downSize)
    {
        DownloadSize += downSize;
        if (NotifyDownloadSize != null)
        {
            NotifyDownloadSize((DownloadSize), DownloadTotalSize);
        }
    }

    /// <summary>
    /// DWGログフォルダを取得
    /// </summary>
    /// <returns></returns>
    public static string GetDefaultDwgLogFolder()
    {
        // The log folder lives under the user's Personal special folder and is created on demand,
        // so callers can write to it straight away.
        string logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"TerioCloudClient\DwgLog");
        if (!Directory.Exists(logFolder))
        {
            Directory.CreateDirectory(logFolder);
        }
        return logFolder;
    }

    /// <summary>
    /// ログの名前用のパラメータを取得する
    /// </summary>
    /// <returns></returns>
    public static string GetDwgRefLogName(string projectId, string loginId)
    {
        // The name uses local time: eight date digits and six time digits, then the project and
        // login IDs. This is the four-part layout that CheckDwgRefLogName and GetDwgRefLogDateTime
        // expect.
        return DateTime.Now.ToString(@"yyyyMMdd_HHmmss") + "_" + projectId + "_" + loginId + ".txt";
    }

    /// <summary>
    /// ログファイルのファイル名が対象であるか判定する
    /// </summary>
    public static bool CheckDwgRefLogName(string filePath, string projectId, string loginId)
    {
        bool ret = false;
        // The name without its extension must split on '_' into exactly four parts. IDs that
        // contain '_' therefore never match.
        string[] fileParam = Path.GetFileNameWithoutExtension(filePath).Split(new char[] { '_' });
        if (4 == fileParam.Length)
        {
            // An empty projectId matches logs of every project for this login; otherwise the
            // project part must be equal as well.
            if (string.IsNullOrEmpty(projectId))
            {
                ret = (fileParam[0].Length == 8) && (fileParam[1].Length == 6) && (fileParam[3] == loginId);
            }
            else
            {
                ret = (fileParam[0].Length == 8) && (fileParam[1].Length == 6) && (fileParam[2] == projectId) && (fileParam[3] == loginId);
            }
        }
        return ret;
    }

    /// <summary>
    /// ログファイルの日付を取得する
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static string GetDwgRefLogDateTime(string filePath)
    {
        string DateTimeStr = "";
        // GetFileName keeps the extension on the fourth part, but only the first two parts are
        // read. An 8-digit part and a 6-digit part are sliced 4/2/2 and 2/2/2 and joined with the
        // date and time unit resources.
        string[] paramStr = Path.GetFileName(filePath).Split(new char[] { '_' });
        if (4 == paramStr.Length)
        {
            if ((paramStr[0].Length == 8) && (paramStr[1].Length == 6))
            {
                DateTimeStr = paramStr[0].Substring(0, 4) + DalroVik.Properties.Resources.dateUnitY +
                    paramStr[0].Substring(4, 2) + DalroVik.Properties.Resources.dateUnitM +
                    paramStr[0].Substring(6, 2) + DalroVik.Properties.Resources.dateUnitD +
                    " " +
                    paramStr[1].Substring(0, 2) + DalroVik.Properties.Resources.timeUnitH +
                    paramStr[1].Substring(2, 2) + DalroVik.Properties.Resources.timeUnitM +
                    paramStr[1].Substring(4, 2) + DalroVik.Properties.Resources.timeUnitS;
            }
        }
        // An empty string is returned when the name does not have the expected four-part layout.
        return DateTimeStr;
    }

    /// <summary>
    /// DWG参照ログフォルダ内の対象プロジェクトのログファイルを削除する
    /// </summary>
    /// <param name="logFolder">DWG参照ログフォルダ</param>
    /// <param name="projectId">プロジェクトID</param>
    public static void DeleteDwgLog(string logFolder, string projectId)
    {
        if (!Directory.Exists(logFolder))
        {
            // A missing folder is not created, because there is nothing to delete.
            return; // ログフォルダが無い場合は作らない
        }

        // ログインID
        string loginId = _WebApi.LoginId;

        // Only files that match the current login, and the project when one is given, are deleted.
        foreach (string filePath in Directory.GetFiles(logFolder))
        {
            // テリオのログファイル
            if (CheckDwgRefLogName(filePath, projectId, loginId))
            {
                // A file that cannot be deleted is skipped silently, so the remaining logs are
                // still processed.
                try
                {
                    File.Delete(filePath);
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// JpegファイルをPdf化してアップロードファイルのパスを書き換える
    /// </summary>
    /// <param name="uploadFile"></param>
    public static int ConvertJpegToPdf(CloudClass.nonefile uploadFile)
    {
        int errorCode = 0;
        try
        {
            string jpegTmpPath = Class_info.TreioCloud_tmp();
            // The JPEG is converted into the temp folder, using the reduction and quality
            // settings. On success UpFilePath points to the PDF. The result is 0 on success, the
            // converter's ErrorCode, or OTHER_ERROR for any other exception.
            string outputFile = DalroVik.fol_main.code.JpegToPdf.Convert(uploadFile.ExistsFilePath,
                DalroVik.Properties.Settings.Default.Env_Jpeg_DoReduction, DalroVik.Properties.Settings.Default.Env_Jpeg_Quality, jpegTmpPath);
            uploadFile.UpFilePath = outputFile;
            errorCode = 0;
        }
        catch (DalroVik.fol_main.code.JpegTpPdfException jpgEx)
        {
            errorCode = jpgEx.ErrorCode;
        }
        catch
        {
            errorCode = DalroVik.fol_main.code.JpegTpPdfError.OTHER_ERROR;
        }
        return errorCode;
    }

    /// <summary>
    /// ExcelファイルをPdf化してアップロードファイルのパスを書き換える
    /// </summary>
    /// <param name="uploadFile"></param>
    public static bool ConvertExcelToPdf(CloudClass.nonefile uploadFile)
    {
        bool isSuccessed = false;
        try
        {
            ///一時フォルダにランダムなファイル名で作ってからそっちをアップロードする
            string tmpFile = Path.Combine(Class_info.TreioCloud_tmp(), Path.GetRandomFileName());
            // A random name with a pdf extension in the temp folder keeps conversions apart. Any
            // existing file with that name is removed first, and a failed delete is ignored.
            tmpFile = Path.ChangeExtension(tmpFile, "pdf");
            if (File.Exists(tmpFile))
            {
                try
                {
                    File.Delete(tmpFile);
                }
                catch
                {
                }
            }

            // UpFilePath is set to the temp path once OutputPdf returns, whatever it returns. If
            // it throws, UpFilePath keeps its old value and the result is false.
            isSuccessed = Utility.ExcelUtility.OutputPdf(uploadFile.ExistsFilePath, tmpFile, false);
            uploadFile.UpFilePath = tmpFile;

            return isSuccessed;
        }
        catch
        {
            isSuccessed = false;
        }
        return isSuccessed;
    }

    /// <summary>
    /// WordファイルをPdf化してアップロードファイルのパスを書き換える
    /// </summary>
    /// <param name="uploadFile"></param>
    public static bool ConvertWordToPdf(CloudClass.nonefile uploadFile)
    {
        bool isSuccessed = false;
        try
        {
            string tmpFile = System.IO.Path.Combine(Class_info.TreioCloud_tmp(), Path.GetRandomFileName());
            tmpFile = System.IO.Path.ChangeExtension(tmpFile, "pdf");
            if (System.IO.File.Exists(tmpFile))
            {
                try
                {
                    System.IO.File.Delete(tmpFile);
                }
                catch
                {
                }
            }


            // This is the same pattern as the Excel conversion: UpFilePath is set after OutputPdf
            // returns, and the boolean result is passed through.
            isSuccessed = WordUtility.OutputPdf(uploadFile.ExistsFilePath, tmpFile);
            uploadFile.UpFilePath = tmpFile;

            return isSuccessed;
        }
        catch
        {
            isSuccessed = false;
        }
        return isSuccessed;
    }

    /// <summary>
    /// PowerPointファイルをPdf化してアップロードファイルのパスを書き換える
    /// </summary>
    /// <param name="uploadFile"></param>
    public static bool ConvertPowerPointToPdf(CloudClass.nonefile uploadFile)
    {
        bool isSuccessed = false;
        try
        {
            string tmpFile = System.IO.Path.Combine(Class_info.TreioCloud_tmp(), Path.GetRandomFileName());
            tmpFile = System.IO.Path.ChangeExtension(tmpFile, "pdf");
            if (System.IO.File.Exists(tmpFile))
            {
                try
                {
                    System.IO.File.Delete(tmpFile);
                }
                catch
                {
                }
            }

            // As with Word, an exception is turned into false and leaves UpFilePath unchanged.
            isSuccessed = PowerPointUtility.OutputPdf(uploadFile.ExistsFilePath, tmpFile);
            uploadFile.UpFilePath = tmpFile;
            return isSuccessed;
        }
        catch
        {
            isSuccessed = false;
        }
        return isSuccessed;
    }

    /// <summary>
    /// Deletes files on the server under the shared lock. After a successful deletion, the matching
    /// entries are removed from the cached localProject folder lists.
    /// </summary>
    public static bool Set_DeleteFile(string ProjectID, List<string> DelFileID_lst, List<string> FolderID_lst, ref string strMSG, bool delFlg = false)
    {
        bool flg_Info = false;

        bool _lock = false;
        object thisLock = uploadDeleteLock;
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        try
        {
            List<TerioServiceFile> tsFile_lst = new List<TerioServiceFile>();

            //ここでファイルIDからテリオクラウドからファイルを削除
            if (GetAPI_DeleteFile(ProjectID, DelFileID_lst, FolderID_lst, ref tsFile_lst, ref strMSG, delFlg))
            {
                // On success strMSG is replaced with the completion text. On failure it keeps
                // whatever GetAPI_DeleteFile put there.
                flg_Info = true;

                strMSG = DalroVik.Properties.Resources.DeleteComplete;

                //ローカルのフォルダ情報からも抹殺する
                for (int i = 0; i < DelFileID_lst.Count; i++)
                {
                    string delFileID = DelFileID_lst[i];
                    // File IDs and folder IDs are paired by index. When the folder list is
                    // shorter, an empty folder ID is used, and the entry is removed only if some
                    // folder has an empty FolID.
                    string delFolID = i < FolderID_lst.Count ? FolderID_lst[i] : "";

                    // Only the first matching folder and the first matching file in it are
                    // removed. IDs that are not in the cache are ignored.
                    int foundFol1 = localProject.FolTUFile_lst.FindIndex(x => x.FolID == delFolID);
                    if (foundFol1 >= 0)
                    {
                        int foundCpl = localProject.FolTUFile_lst[foundFol1].TUFile_lst.FindIndex(x => x.FileId == delFileID);
                        if (foundCpl >= 0)
                        {
                            localProject.FolTUFile_lst[foundFol1].TUFile_lst.RemoveAt(foundCpl);
                        }
                    }
                }
            }
            return flg_Info;
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }
    }

    /// <summary>
    /// This is the raw-data variant of Set_DeleteFile: it deletes on the server in the given
    /// ManageMode and then prunes localProject the same way, under the same lock.
    /// </summary>
    public static bool Set_DeleteFileDelivery(List<string> rawDataIdList, List<string> folderIdList, TerioRawData.ManageMode manageMode, ref string strMSG)
    {
        bool flg_Info = false;

        bool _lock = false;
        object thisLock = uploadDeleteLock;
        System.Threading.Monitor.Enter(thisLock, ref _lock);

        try
        {
            List<TerioRawData> rd_lst = new List<TerioRawData>();

            //ここでファイルIDからテリオクラウドからファイルを削除
            if (DeleteRawData(rawDataIdList, manageMode, ref rd_lst, ref strMSG))
            {
                // strMSG becomes the completion text only when DeleteRawData succeeds. Otherwise
                // the message from DeleteRawData is kept.
                flg_Info = true;

                strMSG = DalroVik.Properties.Resources.DeleteComplete;

                //ローカルのフォルダ情報からも抹殺する
                for (int i = 0; i < rawDataIdList.Count; i++)
                {
                    string delFileID = rawDataIdList[i];
                    // The rawDataIdList and folderIdList entries are paired by index, with an
                    // empty folder ID when the folder list runs out.
                    string delFolID = i < folderIdList.Count ? folderIdList[i] : "";

                    int foundFol1 = localProject.FolTUFile_lst.FindIndex(x => x.FolID == delFolID);
                    if (foundFol1 >= 0)
                    {
                        int foundCpl = localProject.FolTUFile_lst[foundFol1].TUFile_lst.FindIndex(x => x.FileId == delFileID);
                        if (foundCpl >= 0)
                        {
                            localProject.FolTUFile_lst[foundFol1].TUFile_lst.RemoveAt(foundCpl);
                        }
                    }
                }
            }
            return flg_Info;
        }
        finally
        {
            if (_lock)
                System.Threading.Monitor.Exit(thisLock);
        }
    }
}
