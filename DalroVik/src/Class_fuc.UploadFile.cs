/*
 * Wraps file-transfer calls on the shared _WebApi object and runs the batch upload of local files
 * into project folders. ApiDownloadFileRawData and the two thumbnail methods pass their arguments
 * to _WebApi and return its result. Set_UploadFile takes the pending files in noneFile_lst and
 * groups them by tree folder. It converts JPEG files to PDF, and Excel, Word and PowerPoint files
 * too where the matching application is present, then checks per-file, project and domain size
 * limits and uploads general files and DWG/JW files through separate calls. Each uploaded file
 * becomes a waitfile in waitFile_lst, and files that could not be sent go back into noneFile_lst
 * so a later call can try them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using DalroVik.Properties;
using DalroVik;
using WebAPI;
using TCWebAPI;
using CloudClass;

//資料格納用フィールド
partial class Class_fuc
{
    //ダウンロードファイルの中身を取得
    public static int ApiDownloadFileRawData(string rootDir, string ProjectID, List<SyncFile> SFile_lst, ref List<TerioFile> retTFile_lst, ref string E_MSG)
    {
        lock (new Object())
        {
            // Hands the sync entries and the caller's list object straight to _WebApi, so entries
            // the API adds to that list are visible to the caller; only the error code of the
            // result is returned.
            var webApiRetern = _WebApi.GetFileRawData(rootDir, ProjectID, SFile_lst, retTFile_lst);
            return webApiRetern.ErrorCode;
        }

    }

    /// <summary>
    /// API共有：ユーザーサムネール取得
    /// </summary>
    /// <param name="projectID">プロジェクトID</param>
    /// <param name="fileID">対象ファイルID</param>
    /// <param name="thumbList">ダウンロードしたサムネイルファイル名リスト</param>
    /// <returns>サムネイルファイルをダウンロードする</returns>
    public static WebApiRetern GetAPI_Thumb(string rootFolder, string projectID, string folderID, string fileID, ref List<string> thumbList)
    {
        lock (new Object())
        {
            WebApiRetern webApiRetern = null;
            // Single-file form: names of the thumbnails the API downloads are collected in
            // thumbList, and the whole result object is returned rather than just its error code.
            webApiRetern = _WebApi.GetUserThumnail(rootFolder, projectID, folderID, fileID, thumbList);
            return webApiRetern;
        }
    }

    //複数ファイルのサムネールを取得
    public static WebApiRetern GetAPI_ThumbFiles(string rootFolder, string projectID, string folderID, List<string> fileIDs, ref List<string> thumbList)
    {
        // Same API method with a list of file IDs, so several thumbnails are fetched in one call;
        // unlike the single-file form it takes no lock.
        return _WebApi.GetUserThumnail(rootFolder, projectID, folderID, fileIDs, thumbList);
    }

    /// <summary>
    /// Returns Success when every folder uploaded without a collected error, Fail when errors were
    /// collected or a server query failed, SizeOver when a size limit is hit, Cancel on user
    /// cancel, IsStatusMessage when the DWG reference log exists after a DWG upload, or any other
    /// result the DWG upload returns. errorMessage_ receives the text to show.
    /// </summary>
    public static UploadResult Set_UploadFile(string projectID_, ref List<nonefile> noneFile_lst, ref List<waitfile> waitFile_lst, ref string errorMessage_, string group_ident_str)
    {
        UploadResult retVal = UploadResult.Fail;

        // The whole run, including every dialog shown below, happens while uploadDeleteLock is
        // held, so any other code locking the same object waits until the upload ends.
        lock (uploadDeleteLock)
        {
            // An empty input is rejected at once with Fail and the err_file_ext message; nothing
            // else is touched.
            if (noneFile_lst.Count <= 0)
            {
                errorMessage_ = Class_MSG.msgLst.err_file_ext;
                return retVal;
            }

            var errMsgLst = new List<string>();
            // errMsgLst gathers per-folder error lines that are joined into errorMessage_ at the
            // end; retryUploadFileLst gathers files to be put back into noneFile_lst. The sort
            // below orders files by treeFilePath, so files of one folder sit together and folders
            // are handled in ascending path order.
            var retryUploadFileLst = new List<nonefile>();
            //残ったノンファイル
            noneFile_lst.Sort((x, y) => x.treeFilePath.CompareTo(y.treeFilePath));         //　ツリーの場所で昇順

            //Dwg系キャッシュのファイル名
            string refref_cache_filename = Class_fuc.GetDwgRefLogName(projectID_, _WebApi.LoginId);
            // The DWG upload is given this path for its reference log, and the presence of that
            // file after the DWG upload is what yields IsStatusMessage further down. An empty
            // setting falls back to GetDefaultDwgLogFolder.
            string refref_cache_foldeerName = DalroVik.Properties.Settings.Default.Env_DwgLog_LogFolder;
            if (string.IsNullOrEmpty(refref_cache_foldeerName))
            {
                refref_cache_foldeerName = GetDefaultDwgLogFolder();
            }
            refref_cache_filename = System.IO.Path.Combine(refref_cache_foldeerName, refref_cache_filename);

            //ツリー表示の共有フォルダー表記
            string CommonFolderName = DalroVik.Properties.Resources.commonFolder;

            // Rewrites, in the shared localProject data, each folder name that starts with the
            // fixed prefix so it starts with the commonFolder resource text instead; the folder
            // lookup in the loop matches tree paths against these names, so this has to run first.
            for (int i = 0; i < localProject.TFolder_lst.Count(); i++)
            {
                localProject.TFolder_lst[i].Name = Regex.Replace(localProject.TFolder_lst[i].Name, @"^共有フォルダー", CommonFolderName);

            }

            // Each pass takes one folder's files out of noneFile_lst, so the loop ends when the
            // list is empty or a break stops it; after a break, files of folders not yet reached
            // are still in noneFile_lst.
            while (noneFile_lst.Count > 0)
            {
                // The first remaining file picks the folder for this pass; backslashes become
                // slashes so that a tree path A\B\c.pdf gives A/B, the form folder names are
                // compared in.
                var folderPath = Path.GetDirectoryName(noneFile_lst[0].treeFilePath);
                folderPath = folderPath.Replace(@"\", "/");   // "/"区切りにして

                // Collects every file of the same folder, the first file included, so the match
                // has at least one entry; RemoveAll with the same test then takes them all out of
                // noneFile_lst.
                var tmpNoneFileLst = noneFile_lst.FindAll(x => Path.GetDirectoryName(x.treeFilePath).Replace(@"\", "/") == folderPath);
                if (tmpNoneFileLst == null)
                {
                    break;
                }
                if (tmpNoneFileLst.Count > 0)
                {
                    noneFile_lst.RemoveAll(x => Path.GetDirectoryName(x.treeFilePath).Replace(@"\", "/") == folderPath);

                    // The folder is found by exact match on the rewritten localProject names; with
                    // no match the whole folder goes to the retry list and the loop moves on to
                    // the next folder.
                    var folderInfo = localProject.TFolder_lst.Find(x => x.Name == folderPath);
                    if (folderInfo == null)
                    {
                        //失敗リストへ登録
                        retryUploadFileLst.AddRange(tmpNoneFileLst);
                        // Error lines have the form message:folder path, for example message:A/B,
                        // the same form used for the other per-folder errors.
                        errMsgLst.Add(Class_MSG.msgLst.err_folderInfo_ext + ":" + folderPath);
                        continue;
                    }

                    //フォルダ情報GroupIDを取得する
                    var groupID = Get_GroupID_id(folderInfo.Id);
                    // An empty group ID for the folder is handled the same way: files go to retry,
                    // an error line is logged, and the loop continues.
                    if (string.IsNullOrEmpty(groupID))
                    {
                        //失敗リストへ登録
                        retryUploadFileLst.AddRange(tmpNoneFileLst);
                        errMsgLst.Add(Class_MSG.msgLst.err_getGroup + ":" + folderPath);
                        continue;
                    }

                    //フォルダに選択中のエリア情報を取得する
                    List<string> group_ids = new List<string> { };
                    group_ids.Add(groupID);
                    Dictionary<string, string> group_mem_idlockdic = new Dictionary<string, string>();
                    // Any entry GetLockUser returns for the folder's group counts as a lock, and
                    // the run stops with the text for API error 969 in errorMessage_.
                    var area_info = GetLockUser(group_ids);
                    if (area_info.Count > 0)
                    {
                        //失敗リストへ登録
                        retryUploadFileLst.AddRange(tmpNoneFileLst);
                        errorMessage_ = TCWebAPI.WebApiErrorConst.GetApiErrorText(969);
                        errMsgLst.Add(folderPath);
                        // break rather than continue: later folders are not tried, and their files
                        // stay in noneFile_lst untouched.
                        break;
                    }

                    //ファイルリストを登録分け（DWGと他のファイル）
                    var upFileLst = new List<UploadName>();
                    // The files split into two streams: DWG/JW files (updwgFileLst, their upload
                    // paths in reffilenameLst, and dwgnonefileLst) and all others (upFileLst and
                    // nonefileLst). errFilenameLst names files whose PDF conversion failed;
                    // errFilenameLst_autocad names Office files skipped because the matching
                    // application is not available.
                    var updwgFileLst = new List<UploadName>();
                    var reffilenameLst = new List<string>();
                    var nonefileLst = new List<nonefile>();
                    var dwgnonefileLst = new List<nonefile>();
                    var errFilenameLst = new List<string>();
                    var errFilenameLst_autocad = new List<string>();
                    foreach (nonefile file in tmpNoneFileLst)
                    {
                        //ファイルの存在チェック
                        if (File.Exists(file.ExistsFilePath))
                        {
                            //リストに追加
                            if (PermitFILETYPE(Path.GetExtension(file.ExistsFilePath)) == FileType.DWG
                                || PermitFILETYPE(Path.GetExtension(file.ExistsFilePath)) == FileType.JW)
                            {
                                // DWG and JW files are uploaded as they are, without conversion;
                                // reffilenameLst is passed to the DWG upload along with the
                                // reference log path.
                                updwgFileLst.Add(new UploadName(file.UpFilePath, file.ServerSideName));
                                reffilenameLst.Add(file.UpFilePath);
                                dwgnonefileLst.Add(file);
                            }
                            else
                            {
                                var blnResult = true;
                                // Extensions are compared upper-cased, so .jpg and .JPEG both
                                // match. A conversion result of 0 means success; any other value
                                // marks the file JPEGERROR, queues it for retry and skips it.
                                if (System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".JPG" || System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".JPEG")
                                {
                                    //PDFに変換
                                    int cnv = ConvertJpegToPdf(file);
                                    if (cnv != 0)
                                    {
                                        file.FileState = ListViewFileState.JPEGERROR;
                                        retryUploadFileLst.Add(file);
                                        errFilenameLst.Add(Path.GetFileName(file.ExistsFilePath));
                                        continue;
                                    }
                                }
                                // The Excel, Word and PowerPoint checks all follow one pattern:
                                // with a 2010-or-later application present the file is converted,
                                // and success needs both a true result and an existing UpFilePath,
                                // the path that is uploaded.
                                if (System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".XLS" || System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".XLSX")
                                {
                                    if (ApplicationData.Instance.HasExcel2010Over())
                                    {

                                        //PDFに変換
                                        bool cnv = ConvertExcelToPdf(file);
                                        // The empty branch keeps the converted file; it falls
                                        // through to the remaining extension checks, which test
                                        // ExistsFilePath and so cannot match it again.
                                        if ((cnv) && (File.Exists(file.UpFilePath)))
                                        {
                                            //変換された物を登録
                                        }
                                        else
                                        {
                                            file.FileState = ListViewFileState.EXCELERROR;
                                            retryUploadFileLst.Add(file);
                                            errFilenameLst.Add(Path.GetFileName(file.ExistsFilePath));
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // Without the application the file is only listed for the
                                        // warning dialog and blnResult is cleared; it is added to
                                        // neither the upload list nor retryUploadFileLst, so it is
                                        // not put back into noneFile_lst.
                                        errFilenameLst_autocad.Add(file.ExistsFilePath);
                                        blnResult = false;
                                    }
                                }
                                if (System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".DOC" || System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".DOCX")
                                {
                                    if (ApplicationData.Instance.HasWord2010Over())
                                    {
                                        //PDFに変換
                                        bool cnv = ConvertWordToPdf(file);
                                        if ((cnv) && (File.Exists(file.UpFilePath)))
                                        {
                                            //変換された物を登録
                                        }
                                        else
                                        {
                                            file.FileState = ListViewFileState.WORDERROR;
                                            retryUploadFileLst.Add(file);
                                            errFilenameLst.Add(Path.GetFileName(file.ExistsFilePath));
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        errFilenameLst_autocad.Add(file.ExistsFilePath);
                                        blnResult = false;
                                    }
                                }
                                if (System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".PPT" || System.IO.Path.GetExtension(file.ExistsFilePath).ToUpper() == ".PPTX")
                                {
                                    if (ApplicationData.Instance.HasPowerPoint2010Over())
                                    {
                                        //PDFに変換
                                        bool cnv = ConvertPowerPointToPdf(file);
                                        if ((cnv) && (File.Exists(file.UpFilePath)))
                                        {
                                            //変換された物を登録
                                        }
                                        else
                                        {
                                            file.FileState = ListViewFileState.POWERPOINTERROR;
                                            retryUploadFileLst.Add(file);
                                            errFilenameLst.Add(Path.GetFileName(file.ExistsFilePath));
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        errFilenameLst_autocad.Add(file.ExistsFilePath);
                                        blnResult = false;
                                    }
                                }
                                // Only files not skipped for a missing Office application reach
                                // the general upload list, under their UpFilePath.
                                if (blnResult == true)
                                {
                                    upFileLst.Add(new UploadName(file.UpFilePath, file.ServerSideName));
                                    nonefileLst.Add(file);
                                }
                            }
                        }
                        else
                        {
                            //存在しないので、失敗リストに登録
                            retryUploadFileLst.Add(file);
                        }
                    }
                    // Both notices are shown per folder, before anything of that folder is
                    // uploaded; the list dialog shows the full paths of the skipped Office files.
                    if (errFilenameLst_autocad.Count > 0)
                    {
                        using (Utility.MessageListBox dlg = new Utility.MessageListBox(DalroVik.Properties.Resources.ApplicationTitle, DalroVik.Properties.Resources.warning_UploadOfficeFile, errFilenameLst_autocad))
                        {
                            dlg.ShowDialog();
                        }
                    }
                    if (errFilenameLst.Count() != 0)
                    {
                        string errmsg = DalroVik.Properties.Resources.ToPdfError + "(";
                        foreach (var tmperravename in errFilenameLst)
                        {
                            errmsg = errmsg + Path.GetFileName(tmperravename) + ",";
                        }
                        // Drops the trailing comma and closes the bracket: for a.jpg and b.xlsx
                        // the text ends in (a.jpg,b.xlsx). The Count check above guarantees a
                        // comma to remove.
                        errmsg = errmsg.Substring(0, errmsg.Length - 1) + ")";
                        MessageBox.Show(errmsg, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }

                    //アップロード用に整理する

                    //リストに追加
                    var uploadFiles = new List<UploadFile>();                       //一般（JPG,ワードエクセルパワーポイント）ファイルのリスト
                    // UpFiles_lst builds the upload entries for each stream from the group and
                    // folder IDs; a stream with no files keeps its empty list.
                    var uploadDwgFiles = new List<UploadFile>();                    //DWG系のファイルのリスト

                    //アップロード情報を取得する
                    if (upFileLst.Count > 0)
                    {
                        //リストに追加
                        uploadFiles = UpFiles_lst(groupID, folderInfo.Id, upFileLst);
                    }
                    if (updwgFileLst.Count > 0)
                    {
                        //リストに追加
                        uploadDwgFiles = UpFiles_lst(groupID, folderInfo.Id, updwgFileLst);
                    }
                    //アップロードするファイルをチェック
                    long fileSize = 0;
                    bool isSizeOver = false;
                    string sizeOverFileName = "";
                    foreach (var file in uploadFiles)
                    {
                        FileInfo fi = new FileInfo(file.FileName);
                        // Any single file of 1024*1024*256 = 268,435,456 bytes or more blocks the
                        // folder; sizeOverFileName keeps the last such file found, and fileSize
                        // sums every file of both streams for the quota checks below.
                        if (fi.Length >= (1024L * 1024 * 256))
                        {

                            isSizeOver = true;
                            sizeOverFileName = fi.FullName;

                        }
                        fileSize = fileSize + fi.Length;
                    }
                    foreach (var file in uploadDwgFiles)
                    {
                        FileInfo fi = new FileInfo(file.FileName);
                        if (fi.Length >= (1024L * 1024 * 256))
                        {
                            isSizeOver = true;
                            sizeOverFileName = fi.FullName;
                        }
                        fileSize = fileSize + fi.Length;
                    }
                    // An oversized file ends the whole run with break: this folder's files of both
                    // streams go to retry, and later folders stay in noneFile_lst.
                    if (isSizeOver)
                    {
                        MessageBox.Show(DalroVik.Properties.Resources.LimitUploadSize250MB + "\n" + sizeOverFileName, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        retryUploadFileLst.AddRange(nonefileLst);
                        retryUploadFileLst.AddRange(dwgnonefileLst);
                        errMsgLst.Add(Class_MSG.msgLst.err_file_add + ":" + folderPath);
                        break;
                    }

                    // Progress state is reset for this folder's batch and the notifyUpload
                    // callback is attached before any upload starts.
                    UploadTotalSize = fileSize;
                    UploadSize = 0;
                    _WebApi.NoticeUpload = notifyUpload;
                    //プロジェクト容量チェック
                    //ドメインユーザーはドメイン容量制限、エリアユーザーはプロジェクト毎の規定制限がかかるので、
                    //クライアント側から,ドメインユーザ制限はドメイン制限, エリアユーザ-はプロジェクト制限をチェックするように

                    DomainInfo domaininfo = new DomainInfo();
                    // Each early return from here on puts back this folder's files and everything
                    // already in retryUploadFileLst itself, because returning skips the merge at
                    // the end; errMsgLst is then not reported.
                    if (_WebApi.GetDomainInfo(domaininfo).IsError())
                    {
                        MessageBox.Show(DalroVik.Properties.Resources.msg_serverErr, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        retVal = UploadResult.Fail;
                        noneFile_lst.AddRange(nonefileLst);
                        noneFile_lst.AddRange(dwgnonefileLst);
                        noneFile_lst.AddRange(retryUploadFileLst);
                        return retVal;
                    }
                    List<TerioProject> projectList = new List<TerioProject>();
                    // An error or an empty project list counts as a server error, with the same
                    // put-back.
                    if (_WebApi.GetProjectListAll(projectList).IsError() || projectList.Count() == 0)
                    {
                        MessageBox.Show(DalroVik.Properties.Resources.msg_serverErr, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        retVal = UploadResult.Fail;
                        noneFile_lst.AddRange(nonefileLst);
                        noneFile_lst.AddRange(dwgnonefileLst);
                        noneFile_lst.AddRange(retryUploadFileLst);
                        return retVal;
                    }

                    long projMaxStorageM = 0L;
                    long projUsedStorageM = 0L;
                    long projDeliFldUsedSize = 0L;

                    long Physical__mtotal = 0L;             //総合計
                    long Quota__mtotal = 0L;
                    long projCmnFldUsedStorageM = 0L;
                    long projPrivFldUsedStorageM = 0L;
                    long projDwgFldUsedStorageM = 0L;
                    // GetUsageAndMaxLimit fills the totals from the project list that the domain
                    // checks use; these and the project values are scaled by 1024*1024, so they
                    // are megabytes compared against fileSize in bytes.
                    GetUsageAndMaxLimit(projectList, ref Physical__mtotal, ref Quota__mtotal, ref projCmnFldUsedStorageM, ref projPrivFldUsedStorageM, ref projDwgFldUsedStorageM);

                    // If the current project is not in the list, the three values stay 0, so the
                    // next check runs with a 0 MB limit and any non-empty batch is returned as
                    // SizeOver.
                    var project = projectList.Find(x => x.Id == projectID_);
                    if (project != null)
                    {
                        projMaxStorageM = project.MaxStorageM;
                        projUsedStorageM = project.UsedStorageM;
                        projDeliFldUsedSize = project.DeliveryFolderUsedSize;
                    }


                    // A negative project limit skips this check. Example: limit 1000, used 900,
                    // delivery folder 50 and a 60 MB batch give 60+50+900 = 1010 > 1000, so
                    // SizeOver is returned.
                    if ((projMaxStorageM >= 0) && ((fileSize + (projDeliFldUsedSize * 1024L * 1024) + (projUsedStorageM * 1024L * 1024)) > (projMaxStorageM * 1024L * 1024)))
                    {
                        MessageBox.Show(DalroVik.Properties.Resources.err_ProjectSizeOver, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        retVal = UploadResult.SizeOver;
                        noneFile_lst.AddRange(nonefileLst);
                        noneFile_lst.AddRange(dwgnonefileLst);
                        noneFile_lst.AddRange(retryUploadFileLst);
                        return retVal;
                    }

                    // Users for whom IsProjectUser is false are also held to the domain quota;
                    // project users face only the project check above.
                    if (!_WebApi.Domain.IsProjectUser())
                    {
                        // First domain check: the batch plus the domain's physical size plus
                        // Physical__mtotal must stay within QuotaSizeM; the sum is a double
                        // because the domain values are scaled by 1024.0.
                        if ((fileSize + (domaininfo.PhysicalSizeM * 1024.0 * 1024.0) + (Physical__mtotal * 1024L * 1024)) > (domaininfo.QuotaSizeM * 1024.0 * 1024.0))
                        {
                            MessageBox.Show(DalroVik.Properties.Resources.LimitUploadSize, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            retVal = UploadResult.SizeOver;
                            noneFile_lst.AddRange(nonefileLst);
                            noneFile_lst.AddRange(dwgnonefileLst);
                            noneFile_lst.AddRange(retryUploadFileLst);
                            return retVal;
                        }

                        // Second domain check, only for a negative project limit: the batch plus
                        // Quota__mtotal and the project's private, common and DWG folder usage
                        // must not exceed the domain quota.
                        if ((projMaxStorageM < 0) && ((domaininfo.QuotaSizeM * 1024.0 * 1024.0) < (fileSize + (Quota__mtotal * 1024L * 1024) + (projPrivFldUsedStorageM * 1024L * 1024) + (projCmnFldUsedStorageM * 1024L * 1024) + (projDwgFldUsedStorageM * 1024L * 1024))))
                        {
                            MessageBox.Show(DalroVik.Properties.Resources.err_AvailableCapacitySizeOver, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            retVal = UploadResult.SizeOver;
                            noneFile_lst.AddRange(nonefileLst);
                            noneFile_lst.AddRange(dwgnonefileLst);
                            noneFile_lst.AddRange(retryUploadFileLst);
                            return retVal;
                        }
                    }
                    if (uploadFiles.Count > 0)
                    {
                        //Web上にファイルをアップロードする
                        string retryupFileName = "";
                        // addret is true only when this folder has no DWG files and no other
                        // folders remain in noneFile_lst, so only the last upload of the run gets
                        // it.
                        bool addret = false;
                        //取り込みあがったらファイル名を切り被り防止
                        if ((uploadDwgFiles.Count == 0) && (noneFile_lst.Count == 0))
                        {
                            addret = true;
                        }
                        else
                        {
                            addret = false;
                        }
                        bool uploadOk = GetAPI_FileUpload(projectID_, uploadFiles, ref retryupFileName, group_ident_str, addret);
                        // Cancellation is checked after the call returns and ends the method at
                        // once with Cancel. A cancel stops the upload before the files are
                        // registered, so this folder's files and the retry list go back to
                        // noneFile_lst.
                        if (_WebApi.CancelDownload)
                        {
                            noneFile_lst.AddRange(nonefileLst);
                            noneFile_lst.AddRange(dwgnonefileLst);
                            noneFile_lst.AddRange(retryUploadFileLst);
                            return UploadResult.Cancel;
                        }
                        if (uploadOk == true)
                        {
                            // Each general file is matched to its upload entry by UpFilePath; the
                            // upload ID and folder ID go into a waitfile, with the tree path
                            // stored in both path fields. A file with no matching entry is neither
                            // waiting nor retried.
                            foreach (nonefile tmpnf in nonefileLst)
                            {
                                //本ファイルに登録
                                UploadFile up = uploadFiles.Find(x => (tmpnf.UpFilePath == x.FileName));
                                if (up != null)
                                {
                                    waitfile tmpwf = new waitfile();
                                    //以下フィールド
                                    tmpwf.FolID = folderInfo.Id;
                                    tmpwf.uploadid = up.UploadId;
                                    tmpwf.ExistsFilePath = tmpnf.treeFilePath;
                                    tmpwf.treeFilePath = tmpnf.treeFilePath;
                                                                                                //以上フィールド
                                    waitFile_lst.Add(tmpwf);
                                }
                            }
                        }
                        else
                        {
                            // A failed general upload queues the folder's whole general list for
                            // retry, naming the file given back in retryupFileName in the error
                            // line.
                            retryUploadFileLst.AddRange(nonefileLst);
                            errMsgLst.Add(Class_MSG.msgLst.err_file_add + " " + retryupFileName + ":" + folderPath);
                        }
                    }
                    if (uploadDwgFiles.Count > 0)
                    {
                        string errorMessage = "";
                        //取り込みあがったらファイル名を切り被り防止
                        bool addret = false;
                        // DWG files are sent after the general files, so their last-upload flag
                        // depends only on whether other folders remain.
                        if (noneFile_lst.Count == 0)
                        {
                            addret = true;
                        }
                        else
                        {
                            addret = false;
                        }
                        // The DWG upload also gets the reference file names and the log path, the
                        // file checked after this upload.
                        UploadResult upret = GetAPI_FileUpload_dwg(projectID_, uploadDwgFiles, reffilenameLst, ref errorMessage, refref_cache_filename, group_ident_str, addret);
                        // On cancel only the DWG files and the retry list go back: by now the
                        // general files are either registered in waitFile_lst or already in
                        // retryUploadFileLst.
                        if (_WebApi.CancelDownload)
                        {
                            noneFile_lst.AddRange(dwgnonefileLst);
                            noneFile_lst.AddRange(retryUploadFileLst);
                            return UploadResult.Cancel;
                        }
                        if (upret == UploadResult.Success)
                        {
                            foreach (nonefile tmpnf in dwgnonefileLst)
                            {
                                //本ファイルに登録
                                UploadFile up = uploadDwgFiles.Find(x => (tmpnf.UpFilePath == x.FileName));
                                if (up != null)
                                {
                                    waitfile tmpwf = new waitfile();
                                    //以下フィールド
                                    tmpwf.FolID = folderInfo.Id;
                                    tmpwf.uploadid = up.UploadId;
                                    tmpwf.ExistsFilePath = tmpnf.treeFilePath;
                                    tmpwf.treeFilePath = tmpnf.treeFilePath;
                                                                                            //以上フィールド
                                    waitFile_lst.Add(tmpwf);
                                }
                            }
                        }
                        else
                        {
                            // Only a plain Fail lets the loop go on to the next folder. Any other
                            // non-success result puts this folder's DWG files and the retry list
                            // back and is returned as it is.
                            if (upret == UploadResult.Fail)
                            {
                                retryUploadFileLst.AddRange(dwgnonefileLst);
                                errMsgLst.Add(Class_MSG.msgLst.err_dwgfile_add + ":" + folderPath);
                            }
                            else
                            {
                                noneFile_lst.AddRange(dwgnonefileLst);   //アップロードできなかったリスト
                                noneFile_lst.AddRange(retryUploadFileLst);
                                return upret;
                            }

                        }

                        //参照ファイルが取り除かれた場合はメッセージを表示
                        if (System.IO.File.Exists(refref_cache_filename))
                        {
                            // This check runs whether or not the DWG upload succeeded. Once retVal
                            // is IsStatusMessage it stays so for later folders, and the final
                            // block then neither sets Success nor joins errMsgLst into
                            // errorMessage_.
                            retVal = UploadResult.IsStatusMessage;
                            errorMessage_ = DalroVik.Properties.Resources.msg_DwgNotFoundExternalFile;
                        }

                    }
                }

            }
            // With no errors retVal becomes Success; with errors it keeps its starting value,
            // Fail.
            if (retVal != UploadResult.IsStatusMessage)
            {
                if (errMsgLst.Count == 0)
                {
                    retVal = UploadResult.Success;
                }
                else
                {
                    foreach (string err in errMsgLst)
                    {
                        // Lines are joined with a newline and the middleDot resource; the first
                        // goes in bare only if errorMessage_ is still empty. Errors E1 and E2 with
                        // no earlier text give E1, newline, middleDot, E2; after the error 969
                        // text, E1 also gets the prefix.
                        if (string.IsNullOrEmpty(errorMessage_))
                        {
                            errorMessage_ = errorMessage_ + err;
                        }
                        else
                        {
                            errorMessage_ = errorMessage_ + "\n" + DalroVik.Properties.Resources.middleDot + err;
                        }
                    }
                }
            }
            // Files queued for retry on any path that reaches here, including after a break, go
            // back into noneFile_lst for the caller's next attempt.
            if (retryUploadFileLst.Count > 0)
            {
                //Noneファイルに戻しとく
                noneFile_lst.AddRange(retryUploadFileLst);
            }
        }
        return retVal;
    }
}
