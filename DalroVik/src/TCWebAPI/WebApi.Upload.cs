/*
 * Moves files between local disk and a server over HTTP. It downloads a zip of photos and extracts
 * it under a root folder, and it uploads local files by packing them into a temporary zip that is
 * either posted whole or sent in numbered pieces. The piece-by-piece paths follow a fixed order:
 * build the zip, ask the server to begin and obtain a zip identifier, cut the zip into chunkSize
 * pieces, post and then check each piece with bounded retries, and finally register the files
 * against the identifier. All zip builders stage copies in the same TCCUpload folder under the
 * system temp path and delete that folder afterwards. The shared Class_fuc._WebApi.CancelDownload
 * flag and the proxy credential properties tie these methods to the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Collections.Specialized;
using System.IO;
using System.Xml.Linq;
using Ionic.Zip;

namespace TCWebAPI
{
    /// <summary>
	/// AlravioCloud API接続機能クラス
	/// </summary>
	public partial class WebApi : IDisposable
	{
        /// <summary>
        /// 写真ファイルの取得 非同期版
        /// </summary>
        /// <param name="rootFolder_">展開先ルートフォルダ</param>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="folderId_">写真フォルダID</param>
        /// <param name="fileList">ダウンロード対象写真ファイル一覧</param>
        /// <param name="retFiles_">展開先のファイル一覧</param>
        /// <param name="tokenSource">実行中タスクキャンセル用入力パラメータ</param>
        /// <returns>処理結果</returns>
        public async System.Threading.Tasks.Task<WebApiRetern> GetPhotoFileAsync(string rootFolder_, string projectId_, string folderId_, List<PhotoFile> fileList, List<string> retFiles_, System.Threading.CancellationTokenSource tokenSource)
        {
            // ret is created outside the task body and is the same object filled by every pass of
            // the retry loop, so whichever path ends the loop returns it with the fields set so
            // far.
            WebApiRetern ret = new WebApiRetern();
            // StartNew runs the blocking HTTP and unzip work on a pool thread. The token passed to
            // StartNew only stops a task that has not started yet; once it is running,
            // cancellation is noticed only through the IsCancellationRequested checks inside.
            return await System.Threading.Tasks.Task<WebApiRetern>.Factory.StartNew(() =>
            {
                // Cleared first so the caller's list holds only the names extracted by this call.
                if (retFiles_ != null)
                    retFiles_.Clear();
                // An empty project id counts as nothing to fetch and is reported as success
                // without any request.
                if (String.IsNullOrEmpty(projectId_))
                {
                    ret.SetNoError();
                    return ret;
                }
                // retry counts failed attempts, so the loop makes at most retryCount + 1 requests;
                // with retryCount 3 the fourth failure raises retry to 4, which is above 3, and
                // the loop breaks.
                int retryCount = Class_fuc.GetChunkDownloadRetryCount();
                int retry = 0;
                while (true)
                {
                    // Declared per pass so the finally at the bottom closes this attempt's
                    // response, including when a failed attempt continues to the next pass.
                    HttpWebResponse webRes = null;
                    try
                    {
                        // The form is rebuilt on every attempt: mpr_id, then for each file at
                        // index i the same folder id, that file's name and a mark of "0". Two
                        // files give mpr_id, photoDirectory[0], photoFileName[0], mark[0],
                        // photoDirectory[1] and so on; an empty list sends only mpr_id.
                        NameValueCollection param = new NameValueCollection();
                        param.Add("mpr_id", projectId_);
                        for (int i = 0; i < fileList.Count(); i++)
                        {
                            param.Add("photoDirectory[" + i.ToString() + "]", folderId_);
                            param.Add("photoFileName[" + i.ToString() + "]", fileList[i].PhotoFileName);
                            param.Add("mark[" + i.ToString() + "]", "0");
                        }
                        // Cancellation is checked before each request is sent and ends the loop
                        // with -3000 without retrying.
                        if (tokenSource.IsCancellationRequested)
                        {
                            ret.ErrorCode = -3000;
                            break;
                        }
                        // Only a false result from AccesPage is retried; whatever detail it wrote
                        // into ret stays there if the retries run out.
                        if (!AccesPage(param, "api/api_sync_photoFile.php", ret, ref webRes, false, 0))
                        {
                            // リトライ
                            retry++;
                            if (retry <= retryCount)
                            {
                                // Waits one second between attempts, blocking the pool thread.
                                System.Threading.Thread.Sleep(1000);
                                continue;
                            }
                            // 失敗するか、リトライを超えたらエラー処理
                            break;
                        }
                        // The server's verdict comes from a result header rather than the body. A
                        // nonzero code ends the loop with RetCode set and ErrorCode left as it
                        // was, and it is not retried.
                        string srt = webRes.Headers["X-Teriocloud-Result"];
                        ret.RetCode = GetRetcode(srt);
                        ret.retHeader = srt;
                        if (ret.RetCode != 0)
                        {
                            break;
                        }
                        // Checked again after the response arrives and before the body is saved,
                        // so a cancel at this point leaves nothing on disk.
                        if (tokenSource.IsCancellationRequested)
                        {
                            ret.ErrorCode = -3000;
                            break;
                        }
                        // 写真データを取得
                        try
                        {
                            // The response body is written to a temp file and then opened as a zip
                            // whose entry names are decoded as Shift_JIS.
                            string path = GetTempFileName();
                            SaveFile(webRes, path);
                            using (ZipFile zip = new ZipFile(path, System.Text.Encoding.GetEncoding("Shift_JIS")))
                            {
                                try
                                {
                                    // baseDir becomes a full path ending in a separator so the
                                    // prefix test below cannot match a sibling folder. For
                                    // example, with base C:\data\ the name C:\data2\x would not
                                    // pass. An empty root means the current directory.
                                    string baseDir = System.IO.Path.GetFullPath(String.IsNullOrEmpty(rootFolder_) ? "." : rootFolder_);
                                    if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                                        baseDir += System.IO.Path.DirectorySeparatorChar;
                                    // Every entry is checked before anything is written. An entry
                                    // such as ..\x.jpg resolves outside baseDir, throws here, and
                                    // the whole download fails with -2008 with no files extracted.
                                    foreach (ZipEntry entry in zip)
                                    {
                                        string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, entry.FileName));
                                        if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                                        {
                                            throw new System.IO.IOException("Invalid entry path: " + entry.FileName);
                                        }
                                    }
                                    // Existing files under the root are overwritten without
                                    // prompting.
                                    zip.ExtractAll(rootFolder_, ExtractExistingFileAction.OverwriteSilently);
                                    // The names returned to the caller are entry names as stored
                                    // in the zip, relative to the root, not full paths.
                                    foreach (string fileName in zip.EntryFileNames)
                                    {
                                        retFiles_.Add(fileName);
                                    }
                                }
                                catch
                                {
                                    // Any failure while checking, extracting or listing returns
                                    // -2008 straight out of the task body, with no retry.
                                    ret.ErrorCode = -2008;
                                    return ret;
                                }
                                finally
                                {
                                    // The temp download is removed on every exit, and a failed
                                    // delete is ignored so it cannot replace the result.
                                    zip.Dispose();
                                    try
                                    {
                                        System.IO.File.Delete(path);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            // A successful extraction ends the retry loop.
                            break;
                        }
                        catch
                        {
                            // Failures while creating the temp file, saving the body or opening
                            // the zip end the loop with -2999, without retrying.
                            ret.ErrorCode = -2999;
                            break;
                        }
                    }
                    finally
                    {
                        if (webRes != null)
                        {
                            webRes.Close();
                        }
                    }
                }
                return ret;
            }
            , tokenSource.Token);
        }

        /// <summary>
        /// 一件づつアップロード
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="file_">処理対象</param>
        /// <returns>処理結果</returns>
        public WebApiRetern FileUpload(string projectId_, UploadFile file_, string group_ident_str, bool last_upd)
        {
            // Wraps the single file in a list so it takes the same path as a multi-file upload.
            List<UploadFile> files = new List<UploadFile>();
            files.Add(file_);
            return FileUpload(projectId_, files, group_ident_str, last_upd);
        }
        /// <summary>
        /// 複数件を一度にアップロード
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="files_">処理対象</param>
        /// <returns>処理結果</returns>
        public WebApiRetern FileUpload(string projectId_, List<UploadFile> files_, string group_ident_str, bool last_upd)
        {
            WebApiRetern ret = new WebApiRetern();

        	// Goes straight to the chunked upload without drawing info, so the files are packed by
        	// MakeUploadZip.
        	return FileUploadChunk(projectId_, files_, group_ident_str, last_upd);
        }

        /// <summary>
        /// ジョブ2.0-  RAWデータ用アップロード
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="files_">処理対象</param>
        /// <returns>処理結果</returns>
        public WebApiRetern FileUploadRawData(string projectId_, List<RawDataUpload.TerioRawDataUploadFile> files_)
        {
            // Delegates to the raw-data chunk upload with no extra handling.
            return  FileUploadChunkRawData(projectId_, files_);
        }

        /// <summary>
        /// アップロードIDをコピー
        /// </summary>
        private void CopyUploadID(List<UploadFile> files, List<UploadFile> divFiles, WebApiRetern result)
        {
            // For each file in divFiles, the first entry in files with the same FileName gets
            // result.UploadID. Files without a match keep their id, and when names repeat only the
            // first match in files is updated.
            foreach (UploadFile file in divFiles)
            {
                UploadFile findFile = files.Find(item => file.FileName == item.FileName);
                if (findFile != null)
                {
                    findFile.UploadId = result.UploadID;
                }
            }
        }

        /// <summary>
        /// ジョブ2.0・-RAWデータ受取り用- 分割転送用事前準備-ZIP作成
        /// </summary>
        /// <param name="files_"></param>
        /// <param name="zipPath"></param>
        /// <returns></returns>
        private int MakeUploadZipDelivery(List<RawDataUpload.TerioRawDataUploadFile> files_ , ref string zipPath)
        {
            // The zip is always named tcr.zip inside the folder returned by
            // GetTerioRandomFolderName. Any leftover file with that name is removed first, and a
            // failed delete is ignored.
            zipPath = System.IO.Path.Combine(GetTerioRandomFolderName(), "tcr.zip");

            try { System.IO.File.Delete(zipPath); }catch { }
            // Entry names in the zip are written as Shift_JIS.
            using (ZipFile zip = new ZipFile(System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // 一時展開先フォルダー考える
                string dir;
                try
                {
                    // Files are copied into a staging folder under the system temp path before
                    // they are added, and that folder is deleted when packing ends.
                    dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TCCUpload");
                    if (!System.IO.Directory.Exists(dir))
                    {
                        System.IO.Directory.CreateDirectory(dir);
                    }
                }
                catch (Exception ex)
                {
                    // Failure to create the staging folder is shown to the user in a message box
                    // and returns -2999 before any file is copied.
                    System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.FaiedlCreateTempFolder + "[" + ex.Message + "]",
                        DalroVik.Properties.Resources.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return -2999;
                }
                try
                {
                    foreach (RawDataUpload.TerioRawDataUploadFile file_ in files_)
                    {
                        string temp_dir;
                        try
                        {
                            // Each file is staged in a subfolder named after its FolderId, so two
                            // files with the same name in different folders do not collide in
                            // staging.
                            temp_dir = System.IO.Path.Combine(dir, file_.FolderId);
                            if (!System.IO.Directory.Exists(temp_dir))
                            {
                                System.IO.Directory.CreateDirectory(temp_dir);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.FaiedlCreateTempFolder + "[" + ex.Message + "]",
                                DalroVik.Properties.Resources.ApplicationTitle,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return -2999;
                        }
                        string temp = System.IO.Path.Combine(temp_dir, file_.FileName);
                        try
                        {
                            // Copying with AllDialogs shows the Windows copy dialogs. A user
                            // cancel raises OperationCanceledException, which sets the shared
                            // CancelDownload flag and fails packing with -2999.
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(file_.FilePath, temp, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
                        }
                        catch (OperationCanceledException)
                        {
                            Class_fuc._WebApi.CancelDownload = true;
                            return -2999;
                        }
                        // The entry goes into a zip directory named after FolderId, e.g. folder 12
                        // and file a.raw become 12/a.raw.
                        zip.AddFile(temp, file_.FolderId);

                    }
                    // The zip is written to zipPath only after every file has been added.
                    zip.Save(zipPath);
                }
                catch
                {
                    // Any other failure during copying, adding or saving, including a copy error
                    // that is not a cancel, gives -2999.
                    return -2999;
                }
                finally
                {
                    // The staging folder is removed on every exit from the packing step, including
                    // the cancel returns; the zip at zipPath stays for the caller to delete.
                    DeleteDirectory(dir);
                }
            }
            return 0;
        }
    
        /// <summary>
        /// Packs files the same way as the raw-data builder, but copies each local file named by
        /// FileName to a staging name of ServerSideName and stores it at the root of the zip.
        /// Returns 0 on success and -2999 on any failure.
        /// </summary>
        private int MakeUploadZip(List<UploadFile> files_,  ref string zipPath)
        {
            zipPath = System.IO.Path.Combine(GetTerioRandomFolderName(), "tcr.zip");

            try { System.IO.File.Delete(zipPath); }catch { }
            using (ZipFile zip = new ZipFile(System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // 一時展開先フォルダー考える
                string dir;
                try
                {
                    dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TCCUpload");
                    if (!System.IO.Directory.Exists(dir))
                    {
                        System.IO.Directory.CreateDirectory(dir);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.FaiedlCreateTempFolder + "[" + ex.Message + "]",
                        DalroVik.Properties.Resources.ApplicationTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return -2999;
                }
                try
                {
                    foreach (UploadFile file_ in files_)
                    {
                        // The staged copy takes the server-side name, so that name becomes the
                        // entry name in the zip.
                        string temp = System.IO.Path.Combine(dir, file_.ServerSideName);
                        try
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(file_.FileName, temp, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
                        }
                        catch (OperationCanceledException)
                        {
                            Class_fuc._WebApi.CancelDownload = true;
                            return -2999;
                        }
                        // An empty directory argument places the entry at the zip root.
                        zip.AddFile(temp, "");
                    }
                    zip.Save(zipPath);
                }
                catch
                {
                    return -2999;
                }
                finally
                {
                    DeleteDirectory(dir);
                }
            }
            return 0;
        }

        #region ジョブ2.0- RAWデータ受け取り用
        /// <summary>
        /// アップロードする対象すべてを登録するにはデータ量が大きいときに
        /// 分割して転送処理
        /// </summary>
        /// <param name="projectId_">対象案件ID</param>
        /// <param name="files_">登録予定リスト</param>
        /// <returns>処理結果</returns>
        public WebApiRetern FileUploadChunkRawData(string projectId_ , List<RawDataUpload.TerioRawDataUploadFile> files_)
        {
            // ret is replaced by each server call below, so the last call's result is what returns
            // unless an error code is written over it.
            WebApiRetern ret = new WebApiRetern();
            //---------------------------------------
            // 事前エラーチェック
            //---------------------------------------
            if (files_.Count <= 0)
            {
                // An empty list is reported as success without building a zip or contacting the
                // server.
                ret.ErrorCode = 0;
                ret.RetCode = 0;
                return ret;
            }

            string zipPath = "";
            //---------------------------------------
            // アップロードするファイルをファイル化
            //---------------------------------------
            if (MakeUploadZipDelivery(files_, ref zipPath) != 0)
            {
                // A packing failure, including a user cancel during copying, is reported as a
                // compression error.
                ret.ErrorCode = -2999;
                ret.CustomErrorMessage = DalroVik.Properties.Resources.msg_UploadCompressionError;
                return ret;
            }
            //アップロード直前のキャンセルチェック
            if (Class_fuc._WebApi.CancelDownload)
            {
                // Checked right before the first server call so a cancel raised anywhere in the
                // program stops the upload with -2019.
                ret.ErrorCode = -2019;
                return ret;
            }
            try
            {
                //------------------------------------
                // アップロード開始命令を送信
                // zipIdentifier を受け取り
                //------------------------------------
                List<WebAPI.TerioRawDataBigenUpload> begenUploadInfo = new List<WebAPI.TerioRawDataBigenUpload>();
                // The begin call fills begenUploadInfo, and its result replaces ret; a nonzero
                // RetCode stops the upload with -2999.
                ret = RawDataBeginUploadChunkFile(files_, begenUploadInfo);
                if ( ret.RetCode != 0 )
                {
                    ret.ErrorCode = -2999;
                    return ret ;
                }
                //------------------------------------
                // 分割送信
                //------------------------------------
                long chunkSize = Class_fuc.GetChunkUploadSize();
                System.IO.FileInfo zipFile = new System.IO.FileInfo(zipPath);  // これまで作成したzip
                // The piece count is rounded up. A 250 MB zip with 100 MB pieces gives 2 whole
                // pieces with 50 MB left over, so totalChunkSize is 3.
                long totalChunkSize = zipFile.Length / chunkSize;
                if (zipFile.Length % chunkSize != 0)
                    totalChunkSize++;                       // totalChunkSize = 総chunk数
                int retryCount = Class_fuc.GetChunkUploadRetryCount();  // 転送リトライ回数
                // Only the first begin entry's identifier is used, and it stays fixed for every
                // piece and for registration.
                string zipIdentifier = begenUploadInfo[ 0].ZipId ;
                long chunkNumber = 1;
                // The zip is read through one stream, so each DivFile call continues from where
                // the previous one stopped. The loop ends when DivFile reports that it wrote 0
                // bytes.
                using (System.IO.FileStream reader = new System.IO.FileStream(zipPath, System.IO.FileMode.Open))
                {
                    System.Guid g = System.Guid.NewGuid();
                    while (true)
                    {
                        // Piece files sit beside the zip and are named identifier_number, numbered
                        // from 1, e.g. abc_1, abc_2, abc_3.
                        string tmpZipFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(zipPath), zipIdentifier + "_" + chunkNumber.ToString());
                        // ・zipFile を分割
                        // chunkSizeづつ処理して分割。処理は終了判定を含んでいる
                        long writeSize = 0;
                        try
                        {
                            writeSize = DivFile(reader, tmpZipFileName, chunkSize);
                            //------------------------------------
                            // 書き込んだバイト数が０の時は終了
                            //------------------------------------
                            if (writeSize == 0)
                                break;
                            //------------------------------------
                            // chunkSizeづつ
                            // 途中の中間ファイルを送信して登録
                            //------------------------------------
                            int retry = 0;
                            // The send and the check share one retry counter that restarts for
                            // each piece. With retryCount 2, a piece gets attempts at retry 0, 1
                            // and 2, and reaching 3 fails the whole upload with -2017.
                            while (true)
                            {
                                //リトライ回数より多い場合はリトライオーバーでエラー
                                if (retry > retryCount)
                                {  //リトライオーバー
                                    ret.ErrorCode = -2017;
                                    ret.CustomErrorMessage = DalroVik.Properties.Resources.msg_UploadRetryError;
                                    return ret;
                                }
                                //------------------------------------
                                // WebAPIを実行
                                //------------------------------------
                                
                                //送信
                                ret = RawDataUploadChunkFile(tmpZipFileName, chunkNumber, totalChunkSize, zipFile.Length, zipIdentifier);
                                {
                                    // A failed send skips the check and retries the same piece
                                    // file after one second.
                                    if (ret.RetCode != 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        retry++;
                                        continue;
                                    }
                                }
                                // The check passes the piece number and the bytes actually
                                // written, so the last, shorter piece is confirmed with its real
                                // size.
                                ret = RawDataCheckUploadChunkFile(chunkNumber, writeSize, zipIdentifier);
                                if (ret.RetCode == 0)
                                    break;      // whileループから脱出
                                System.Threading.Thread.Sleep(1000);
                                retry++;
                            }
                            chunkNumber++;
                        }
                        catch (Exception ex)
                        {
                            // Exceptions while splitting, sending or checking end the upload with
                            // -2010 and the exception text kept for diagnosis.
                            ret.ErrorCode = -2010;
                            ret.InternalErrorText = "exception: " + ex;
                            return ret;
                        }
                        finally
                        {
                            // The piece file is deleted after every pass, including the final pass
                            // where nothing was written; File.Delete does not throw for a missing
                            // file.
                            System.IO.File.Delete(tmpZipFileName);
                        }
                    }
                    //------------------------------------------------------
                    // 中間ファイルenterデータ登録
                    //------------------------------------------------------
                    List<RawDataUpload.TerioRawDataUploadFile> retupdFiles = new List<RawDataUpload.TerioRawDataUploadFile>();
                    // Registration happens only after every piece has been confirmed, and its
                    // per-file results come back in retupdFiles.
                    ret = RawDataRegister( projectId_ , files_ , zipIdentifier , retupdFiles);
                    if (ret.RetCode != 0)
                    {
                        // A registration failure sets -2999 with the server code in the message,
                        // but the per-file copy below still runs.
                        ret.ErrorCode = -2999;
                        ret.CustomErrorMessage = DalroVik.Properties.Resources.error_AddUpload + "(" + ret.RetCode.ToString() + ")";
                    }
                    foreach (RawDataUpload.TerioRawDataUploadFile file in files_)
                    {
                        // Results are matched to the caller's files by FolderId and FileName
                        // together; a file without a match keeps its ErrorCode and RawDataId.
                        RawDataUpload.TerioRawDataUploadFile update = retupdFiles.Find(x => x.FolderId == file.FolderId && x.FileName == file.FileName);
                        if (update != null)
                        {
                            file.ErrorCode = update.ErrorCode;
                            file.RawDataId = update.RawDataId;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception outside the piece loop, including opening the zip, is reported as
                // -2998 with its message.
                ret.ErrorCode = -2998;
                ret.CustomErrorMessage = ex.Message;
            }
            finally
            {
                // The local zip is deleted on every exit from the transfer, and a failed delete is
                // ignored.
                try { System.IO.File.Delete(zipPath); }
                catch { }
            }
            return ret;
        }

        #endregion
        /// <summary>
        /// 合計200Mバイトを超えるアップロードに対応
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="files_"></param>
        /// <returns></returns>
        public WebApiRetern FileUploadChunk(string projectId_, List<UploadFile> files_, string group_ident_str, bool last_upd, DwgTool.DwgInfoReader dinfo = null)
        {
            WebApiRetern ret = new WebApiRetern();
            //---------------------------------------
            // 事前エラーチェック
            //---------------------------------------
            if (files_.Count <= 0)
            {
                ret.ErrorCode = 0;
                ret.RetCode = 0;
                return ret;
            }

            string zipPath = "";
            //---------------------------------------
            // アップロードするファイルをファイル化
            //---------------------------------------
            if (dinfo != null)  // 代表団情報で dinfo が指定されたとき
            {
                // With drawing info, DwgInfoList entries are paired with files_ by index, so the
                // list needs at least as many entries as files_. The zip is then built by
                // MakeDwgZip2 instead of MakeUploadZip.
                List<DwgTool.DwgInfo> diList = new List<DwgTool.DwgInfo>();

                for (int i = 0; i < files_.Count; i++)
                {
                    dinfo.DwgInfoList[i].DwgFileName = files_[i].FileName;
                    dinfo.DwgInfoList[i].ServerSideName = files_[i].ServerSideName;
                }

                if (MakeDwgZip2(dinfo.DwgInfoList, ref zipPath) != 0)
                {
                    ret.ErrorCode = -2999;
                    ret.CustomErrorMessage = DalroVik.Properties.Resources.msg_UploadCompressionError;
                    return ret;
                }
            }
            else
            {
                if (MakeUploadZip(files_, ref zipPath) != 0)
                {
                    ret.ErrorCode = -2999;
                    ret.CustomErrorMessage = DalroVik.Properties.Resources.msg_UploadCompressionError;
                    return ret;
                }
            }
            //アップロード直前のキャンセルチェック
            if (Class_fuc._WebApi.CancelDownload)
            {
                // A cancel raised while packing or elsewhere stops the upload with -2019 before
                // the begin call.
                ret.ErrorCode = -2019;
                return ret;
            }

            // Kept outside the loops so the finally below closes whichever response is open last;
            // inside the loop each earlier response is closed before a new one is read.
            HttpWebResponse webRes = null;
            try
            {
                //------------------------------------
                // アップロード開始命令を送信
                //------------------------------------
                NameValueCollection data = new NameValueCollection();

                // The begin call carries no file data; its response headers supply the first zip
                // identifier.
                data.Add("p", "pc");
                data.Add("method", "beginUploadChunkFile");

                string xml = null;
                WebHeaderCollection header = new WebHeaderCollection();

                ret = AdminApiCall(data, "api/api_upload_chunk_file.php", ref xml, ref header, false);
                // At log level 5 or higher the raw response XML is written to the log with the
                // result.
                if (CloudClass.IniSettings.UseLog >= 5)
                {
                    ret.XML = xml;
                    ret.WriteLog("");
                }

                if (ret.RetCode != 0)
                {
                    ret.ErrorCode = -2999;
                    return ret;
                }
                string srt = header["X-Teriocloud-ZipIdentifier"];   //---+ X-Teriocloud-ZipIdentifier を取得する
                // The identifier is read from a named header and parsed by GetHederStrValue under
                // the key zipIdentifier.
                string zipIdentifier = GetHederStrValue(srt, "zipIdentifier");

                //------------------------------------
                // アップロード
                //------------------------------------

                long chunkSize = Class_fuc.GetChunkUploadSize();

                System.IO.FileInfo zipFile = new System.IO.FileInfo(zipPath);
                // Rounded up like the raw-data path, e.g. a 250 MB zip with 100 MB pieces gives 3.
                long totalChunkSize = zipFile.Length / chunkSize;
                if (zipFile.Length % chunkSize != 0)
                    totalChunkSize++;

                int retryCount = Class_fuc.GetChunkUploadRetryCount();
                long chunkNumber = 1;
                using (System.IO.FileStream reader = new System.IO.FileStream(zipPath, System.IO.FileMode.Open))
                {
                    while (true)
                    {
                        // The piece name uses the current identifier, which can change after every
                        // piece because the server returns one in each upload and check response.
                        string tmpZipFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(zipPath), zipIdentifier + "_" + chunkNumber.ToString());
                        long writeSize = 0;
                        try
                        {
                            writeSize = DivFile(reader, tmpZipFileName, chunkSize);
                            if (writeSize == 0)
                                break;

                            // ウェブAPI実行
                            int retry = 0;
                            // The send and the check share one retry counter per piece, so at most
                            // retryCount + 1 attempts are made before -2017.
                            while (true)
                            {
                                //リトライ回数より多い場合はリトライオーバーでエラー
                                if (retry > retryCount)
                                {  //リトライオーバー
                                    ret.ErrorCode = -2017;
                                    ret.CustomErrorMessage = DalroVik.Properties.Resources.msg_UploadRetryError;
                                    return ret;
                                }

                                // データを送信
                                data = new NameValueCollection();

                                data.Add("p", "pc");
                                data.Add("method", "uploadChunkFile");

                                data.Add("chunkFile", System.IO.Path.GetFileName(tmpZipFileName));
                                data.Add("chunkFileNumber", chunkNumber.ToString());
                                data.Add("chunkFileSize", writeSize.ToString());
                                data.Add("totalChunks", totalChunkSize.ToString());

                                data.Add("zipIdentifier", zipIdentifier);

                                data.Add("totalSize", zipFile.Length.ToString());

                                // A lost network fails at once with -2001 instead of being
                                // retried.
                                if (!CheckNetworkAvailable())
                                {
                                    ret.ErrorCode = -2001;
                                    return ret;
                                }
                                try
                                {
                                    // The piece is posted as a multipart file in the chunkFile
                                    // field together with the form values.
                                    HttpWebRequest httpWebRequest = (HttpWebRequest)PostRequestWithFile("api/api_upload_chunk_file.php", data, tmpZipFileName, Encoding.GetEncoding("Shift_JIS"), ret, "chunkFile");
                                    if (CloudClass.IniSettings.UseLog >= 5)
                                    {
                                        ret.WriteLog("");
                                    }
                                    // Cancel is checked after the request is built and before its
                                    // response is read, so a cancelled upload never waits for the
                                    // server here.
                                    if (Class_fuc._WebApi.CancelDownload)
                                    {
                                        ret.ErrorCode = -2019;
                                        return ret;
                                    }
                                    if (webRes != null)
                                    {
                                        webRes.Close();
                                        webRes = null;
                                    }
                                    webRes = (HttpWebResponse)httpWebRequest.GetResponse();
                                    ret.StatusCode = webRes.StatusCode;
                                    string srt1 = webRes.Headers["X-Teriocloud-Result"];
                                    // A nonzero result header means the server rejected the piece;
                                    // it is resent after one second and counts as one retry.
                                    ret.RetCode = GetRetcode(srt1);
                                    if (ret.RetCode != 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        retry++;
                                        continue;
                                    }
                                    srt1 = webRes.Headers["X-Teriocloud-ZipIdentifier"];   //---+ X-Teriocloud-ZipIdentifier を取得する
                                    // The identifier from the upload response replaces the current
                                    // one and is sent with the check call.
                                    zipIdentifier = GetHederStrValue(srt1, "zipIdentifier");
                                }
                                catch (System.Net.WebException wex)
                                {
                                    // A 407 from the proxy opens a credential dialog prefilled
                                    // with the saved user and decrypted password. On OK the values
                                    // can be saved encrypted, are set on this object, and the
                                    // whole upload restarts from packing; this call returns that
                                    // result. On cancel it returns -3000.
                                    System.Net.HttpWebResponse exres = (System.Net.HttpWebResponse)wex.Response;
                                    if (exres != null)
                                    {
                                        //HTTPステータス頂く
                                        if (exres.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                                        {
                                            Utility.CredentialPicker cp = new Utility.CredentialPicker(DalroVik.Properties.Settings.Default.ProxyCredentialUser, Utility.Aes.DecryptString(DalroVik.Properties.Settings.Default.ProxyCredentialPassword, DalroVik.Properties.Resources.AesPassword));
                                            cp.Title = DalroVik.Properties.Resources.ApplicationTitle;
                                            if (cp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                            {
                                                if (cp.IsSaveChecked())
                                                {
                                                    DalroVik.Properties.Settings.Default.ProxyCredentialUser = cp.User;
                                                    DalroVik.Properties.Settings.Default.ProxyCredentialPassword = Utility.Aes.EncryptString(cp.Password, DalroVik.Properties.Resources.AesPassword);
                                                    DalroVik.Properties.Settings.Default.Save();
                                                }
                                                //入力された値をセットして再実行
                                                ProxyCredentialUser = cp.User;
                                                ProxyCredentialPassword = cp.Password;
                                                return FileUploadChunk(projectId_, files_, group_ident_str, last_upd, dinfo);
                                            }
                                            else
                                            {
                                                ret.ErrorCode = -3000;
                                                return ret;
                                            }
                                        }
                                    }

                                    // Every other web error is recorded by CheckRequestException
                                    // and ends the upload without retrying.
                                    CheckRequestException(wex, ret);
                                    return ret;
                                }
                                // Statusエラーチェック
                                if (ret.StatusCode >= HttpStatusCode.BadRequest)
                                {
                                    // A status of 400 or above fails with -2004 even when the
                                    // result header was zero.
                                    ret.ErrorCode = -2004;
                                    return ret;
                                }

                                if (webRes == null)
                                {
                                    ret.ErrorCode = -2005;
                                    return ret;
                                }

                                // The check call asks the server to confirm the piece by number
                                // and size; only a zero result moves on to the next piece.
                                data = new NameValueCollection();

                                data.Add("p", "pc");
                                data.Add("method", "checkChunkFile");

                                data.Add("chunkFileNumber", chunkNumber.ToString());
                                data.Add("chunkFileSize", writeSize.ToString());
                                data.Add("zipIdentifier", zipIdentifier);

                                xml = null;
								header = new WebHeaderCollection();
                                // xml and header are filled by AdminApiCall, and the header is
                                // read after the retry loop to take the next identifier.
                                ret = AdminApiCall(data, "api/api_upload_chunk_file.php", ref xml, ref header, true);
                                if (CloudClass.IniSettings.UseLog >= 5)
                                {
                                    ret.XML = xml;
                                    ret.WriteLog("");
                                }

                                if (ret.RetCode == 0)
                                    break;

                                System.Threading.Thread.Sleep(1000);
                                retry++;
                            }
                            // The identifier from the check response is the one used to name the
                            // next piece and, after the last piece, to register the files.
                            srt = header["X-Teriocloud-ZipIdentifier"];   //---+ X-Teriocloud-ZipIdentifier を取得する
                            zipIdentifier = GetHederStrValue(srt, "zipIdentifier");

                            chunkNumber++;
                        }
                        catch (Exception ex)
                        {
                            ret.ErrorCode = -2010;
                            ret.InternalErrorText = "exception: " + ex;
                            return ret;
                        }
                        finally
                        {
                            System.IO.File.Delete(tmpZipFileName);
                        }
                    }
                    // zipIdentifier を使ってファイルを登録する
                    data = new NameValueCollection();
                    data.Add("p", "pc");
                    data.Add("method", "registerByChunkUpload");
                    data.Add("zipIdentifier", zipIdentifier);
                    data.Add("projectCd", projectId_);
                    // The group comes from the first file only and is sent once for the whole
                    // batch.
                    data.Add("groupCd", files_[0].GropuId);
                    for (int i = 0; i < files_.Count; i++)
                    {
                        data.Add("fileNm[" + i.ToString() + "]", System.IO.Path.GetFileName(files_[i].ServerSideName));
                        data.Add("fileType[" + i.ToString() + "]", files_[i].FileType);
                        data.Add("scale[" + i.ToString() + "]", files_[i].Scale.ToString());
                        data.Add("search[" + i.ToString() + "]", files_[i].Search);
                        data.Add("categoryCd[" + i.ToString() + "]", files_[i].FolderId);
                        data.Add("group_ident_str[" + i.ToString() + "]", group_ident_str);
                        // When last_upd is true only the last file gets "1"; for three files the
                        // flags are "", "", "1". Otherwise every flag is empty.
                        string last_upd_flg = "";
                        if (last_upd)
                        {
                            if (i == files_.Count - 1)
                            {
                                last_upd_flg = "1";
                            }
                        }
                        data.Add("last_upd_flg[" + i.ToString() + "]", last_upd_flg);
                    }
                    xml = null;
					header = new WebHeaderCollection();
                    // Registration links the uploaded pieces, by zip identifier, to the project
                    // and to the per-file fields sent above.
                    ret = AdminApiCall(data, "api/api_register_file_by_chunk_upload.php", ref xml, ref header, false);
                    if (CloudClass.IniSettings.UseLog >= 5)
                    {
                        ret.XML = xml;
                        ret.WriteLog("");
                    }

                    if (ret.RetCode != 0)
                    {
                        // Code 969 is returned with RetCode set but no error code or message
                        // added; any other nonzero code becomes -2999 with the code shown in the
                        // message.
                        if (ret.RetCode != 969)
                        {
                            ret.ErrorCode = -2999;
                            ret.CustomErrorMessage = DalroVik.Properties.Resources.error_AddUpload + "(" + ret.RetCode.ToString() + ")";
                        }
                        return ret;
                    }
                    srt = header["X-Teriocloud-Register"];
					// The upload id comes from the register header. If it does not parse as an
					// integer the call fails with -2018 and no file's UploadId is changed.
					string uploadID = GetHederStrValue(srt, "upd_id");
					int upd_id = 0;
                    if (!int.TryParse(uploadID, out upd_id))
                    {
                        upd_id = 0;
                        ret.ErrorCode = -2018;
                        return ret;
                    }
                    // Every file in the batch receives the same upload id.
                    foreach (UploadFile file in files_)
                    {
                        file.UploadId = upd_id;
                    }
                    ret.ErrorCode = 0;
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the piece loop, such as in the begin or register calls, are
                // reported as -2998 with their message.
                ret.ErrorCode = -2998;
                ret.CustomErrorMessage = ex.Message;
            }
            finally
            {
                // Closes the last response and deletes the local zip on every exit, including
                // after a proxy restart has returned.
                if (webRes != null)
                {
                    webRes.Close();
                }
                try { System.IO.File.Delete(zipPath); }
                catch { }
            }
            return ret;
        }

        /// <summary>
        /// 複数件を一度にアップロード
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="files">処理対象</param>
        /// <returns>処理結果</returns>
        public WebApiRetern FileUploadDiv(string projectId_, List<UploadFile> files)
        {
            WebApiRetern ret = new WebApiRetern();
            // An empty list is reported as success without building a zip.
            if (files.Count <= 0)
            {
                ret.ErrorCode = 0;
				ret.RetCode = 0;
				return ret;
            }

            // The zip is built inline here, using the same tcr.zip name and staging folder as the
            // other builders.
            string zipPath = System.IO.Path.Combine(GetTerioRandomFolderName(), "tcr.zip");

            HttpWebResponse webRes = null;
            try
            {
                using (ZipFile zip = new ZipFile(System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    // 一時展開先フォルダー考える
                    string dir;
                    try
                    {
                        dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TCCUpload");
                        if (!System.IO.Directory.Exists(dir))
                        {
                            System.IO.Directory.CreateDirectory(dir);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(DalroVik.Properties.Resources.FaiedlCreateTempFolder + "[" + ex.Message + "]",
                            DalroVik.Properties.Resources.ApplicationTitle,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        ret.ErrorCode = -2999;
                        return ret;
                    }
                    try
                    {
                        foreach (UploadFile file in files)
                        {
                            string temp = System.IO.Path.Combine(dir, file.ServerSideName);
                            // File.Copy is used without overwrite and without dialogs, so an
                            // existing staged file or a copy error fails packing with -2999, and
                            // no cancel flag is set.
                            System.IO.File.Copy(file.FileName, temp);
                            zip.AddFile(temp, "");
                        }
                        zip.Save(zipPath);
                    }
                    catch
                    {
                        ret.ErrorCode = -2999;
                        return ret;
                    }
                    finally
                    {
                        // The staging folder is removed once packing ends, whether it succeeded or
                        // not.
                        DeleteDirectory(dir);
                    }
                }

				try
				{
					NameValueCollection data = new NameValueCollection();

                    // The whole zip is sent in one request. Only index 0 of the group field is
                    // filled, from the first file, while the per-file fields are indexed for each
                    // file.
                    data.Add("mpr_id", projectId_);
                    data.Add("mgp_cd[" + 0.ToString() + "]", files[0].GropuId);
                    for (int i = 0; i < files.Count; i++)
                    {
                        data.Add("fil_nm[" + i.ToString() + "]", System.IO.Path.GetFileName(files[i].ServerSideName));
                        data.Add("fil_type[" + i.ToString() + "]", files[i].FileType);
                        data.Add("scale[" + i.ToString() + "]", files[i].Scale.ToString());
                        data.Add("search[" + i.ToString() + "]", files[i].Search);
                        data.Add("category_cd[" + i.ToString() + "]", files[i].FolderId);
                    }
					if (!CheckNetworkAvailable())
					{
						ret.ErrorCode = -2001;
						return ret;
					}
					try
					{
                        // The zip is posted as a multipart file in the archive_file_nm field.
                        HttpWebRequest httpWebRequest = (HttpWebRequest)PostRequestWithFile("api/api_register_file_by_zoning.php", data, zipPath, System.Text.Encoding.GetEncoding("Shift_JIS"), ret, "archive_file_nm");
                        webRes = (HttpWebResponse)httpWebRequest.GetResponse();
                        ret.StatusCode = webRes.StatusCode;
						// The result code comes from the result header. UploadID is set only when
						// the register header is present; otherwise it keeps its previous value.
						string srt = webRes.Headers["X-Teriocloud-Result"];
						ret.RetCode = GetRetcode(srt);
						srt = webRes.Headers["X-Teriocloud-Register"];
						if (srt != null)
						{
                            ret.UploadID = GetHederValue(srt, "upd_id");
                        }
					}
					catch (System.Net.WebException wex)
					{
						System.Net.HttpWebResponse exres = (System.Net.HttpWebResponse)wex.Response;
						if (exres != null)
						{
							//HTTPステータス頂く
							if (exres.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
							{
								// Handles a proxy 407 the same way as the chunked upload. On OK
								// the whole call reruns, rebuilding the zip; on cancel it returns
								// -3000.
								Utility.CredentialPicker cp = new Utility.CredentialPicker(DalroVik.Properties.Settings.Default.ProxyCredentialUser, Utility.Aes.DecryptString(DalroVik.Properties.Settings.Default.ProxyCredentialPassword, DalroVik.Properties.Resources.AesPassword));
                                cp.Title = DalroVik.Properties.Resources.ApplicationTitle;
								if (cp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
								{
									if (cp.IsSaveChecked())
									{
										DalroVik.Properties.Settings.Default.ProxyCredentialUser = cp.User;
										DalroVik.Properties.Settings.Default.ProxyCredentialPassword = Utility.Aes.EncryptString(cp.Password, DalroVik.Properties.Resources.AesPassword);
										DalroVik.Properties.Settings.Default.Save();
									}
									//入力された値をセットして再実行
									ProxyCredentialUser = cp.User;
									ProxyCredentialPassword = cp.Password;
									return FileUploadDiv(projectId_, files);
								}
								else
								{
									ret.ErrorCode = -3000;
									return ret;
								}
							}
						}

						// Other web errors are recorded by CheckRequestException and returned
						// without retrying.
						CheckRequestException(wex, ret);
						return ret;
					}
					// Statusエラーチェック
					if (ret.StatusCode >= HttpStatusCode.BadRequest)
					{
						ret.ErrorCode = -2004;
						return ret;
					}

					if (webRes == null)
					{
						ret.ErrorCode = -2005;
						return ret;
					}
					// The body is read as Shift_JIS and wrapped in an XML declaration and a root
					// element so it parses as one document. The retcode element then replaces the
					// header result; a missing element throws and gives -2006, and an unparsable
					// value leaves 0.
					try
					{
						string xml = null;
						int retcode = 0;
						using (System.IO.StreamReader sr = new System.IO.StreamReader(webRes.GetResponseStream(), Encoding.GetEncoding("Shift_JIS")))
						{
							xml = "<?xml version=\"1.0\" encoding=\"shift_jis\"?>\n<root>\n";
							xml += sr.ReadToEnd() + "\n</root>";
						}

						XElement root = XElement.Parse(xml);
						int.TryParse(root.Element("retcode").Value, out retcode);
						ret.RetCode = retcode;
						// At log level 3 or higher the finish message is logged with the result.
						if (CloudClass.IniSettings.UseLog >= 3)
						{
							ret.WriteLog(DalroVik.Properties.Resources.msg_FinishUpload);
						}
						if (ret.RetCode != 0)
						{
							return ret;
						}
					}
					catch
					{
						ret.ErrorCode = -2006;
						return ret;
					}
				}
				catch (Exception ex)
				{
					// Any other exception while building or sending the request gives -2010 with
					// the exception text.
					ret.ErrorCode = -2010;
					ret.InternalErrorText = "exception: " + ex;
					return ret;
				}

				// Reached only when the status, the response and the body retcode were all
				// accepted.
				ret.ErrorCode = 0;
			}
			finally
			{
				// Closes the response and deletes the local zip on every exit, and a failed delete
				// is ignored.
				if (webRes != null)
				{
					webRes.Close();
				}
				try { System.IO.File.Delete(zipPath); }
				catch { }
			}
            return ret;
        }
	}
}
