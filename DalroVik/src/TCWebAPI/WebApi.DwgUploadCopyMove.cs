/*
 * Uploads local files to the Teriocloud web API and starts server-side document operations, all as
 * members of the partial WebApi class. Large files are first cut into pieces on disk. Each piece
 * then gets its own upload session and is sent chunk by chunk, with retries and a server-side
 * check for every chunk. The zipIdentifier returned in response headers is carried from call to
 * call and handed back through a ref parameter. DWG files are zipped in passes and registered,
 * conversion status and logs are fetched, and copy, move, delete and lock requests are sent as
 * indexed form fields to one service endpoint. Every method reports through a WebApiRetern whose
 * RetCode comes from the server and whose ErrorCode is set locally.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;
using DwgTool;
using System.Threading;
using System.Security.AccessControl;
using Ionic.Zip;
using System.Management;
using System.Runtime.InteropServices;
using Utility;
using System.Net.Http;
using System.Net.Http.Headers;
using DalroVik.Properties;
using System.Security.Principal;

namespace TCWebAPI
{
    /// <summary>
    /// Teriocloud web APIリクエスト実行クラス。
    /// </summary>
    public partial class WebApi : IDisposable
    {
        #region "[Teriocloud web APIをcallするメソッド]"

        /// <summary>
        /// チャンク化ファイルアップロード
        /// </summary>
        /// <param name="upFile">アップロードファイル情報</param>
        /// <param name="tcRegistId">zipIdentifier</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern FileUploadChunk_TcRegist(DalroVik.Form_main.TcRegistListInfo upFile, ref string tcRegistId)
        {
            // Shared result object; it is replaced by each AdminApiCall result, so the value
            // finally returned reflects the last call made or the last error recorded.
            WebApiRetern upret = new WebApiRetern();
            // Files of this size or larger (268,435,456 bytes, 256 MiB) are first split into
            // separate files on disk before the chunked upload; smaller files are uploaded as they
            // are.
            int fileSize = 268435456;       //アップロードファイルサイズ上限 固定型設定値

            //債務化ファイルリスト(債務化対象、アップロードファイル、チャンキング後ファイル)
            List<string> devideFilePathList = new List<string>();  //アップロードファイルリスト(ファイル債務化されたものを含む最終的なファイルリスト)
            // Holds only the split pieces created by this method, so these, and never the caller's
            // original file, are what gets deleted from disk.
            List<string> innerFilePathList = new List<string>();    //アップロードファイルリスト(ファイル債務化されたもののリスト、明示的に削除するファイルリスト)
            // Holds the per-chunk temporary files named after the zipIdentifier; every one of them
            // is deleted in the finally block after each piece is processed.
            List<string> deleteFilePathList = new List<string>();  //チャンキング後ファイルリスト

            // fi keeps the original file's length, which is later sent as totalSize for every
            // chunk, even when the chunk comes from a split piece.
            FileInfo fi = new FileInfo(upFile.filePath);

            // Example: a 600,000,000-byte file meets the limit, so it is split into pieces of at
            // most 268,435,455 bytes: two full pieces and one of 63,129,090 bytes, with the
            // suffixes 000, 001 and 002.
            if (fi.Length >= fileSize)
            {
                //ファイル分割
                BinaryReader reader = null;
                bool splitCompleted = false;
                try
                {
                    // A failure to open the source file is caught by the outer catch below and
                    // reported as a -2999 split error.
                    reader = new BinaryReader(File.Open(upFile.filePath, FileMode.Open));

                    int fileCount = 0;
                    byte[] buffer;
                    while (true)
                    {
                        // Each piece is written next to the original, with a three-digit counter
                        // appended to the full file name, for example plan.dwg000 and plan.dwg001.
                        string dfp_path = Path.GetDirectoryName(upFile.filePath) + @"/" + Path.GetFileName(upFile.filePath) + fileCount.ToString("000");
                        // Reads one byte less than the limit, so every piece stays strictly below
                        // fileSize; ReadBytes returns an empty array only at end of file, which
                        // ends the split.
                        buffer = reader.ReadBytes(fileSize - 1);
                        if (buffer.Length == 0)
                        {
                            break;
                        }
                        try
                        {
                            // CreateNew makes the write fail if a piece with the same name already
                            // exists, and the inner catch turns that into a -2999 split error
                            // instead of overwriting it.
                            using (BinaryWriter outFile = new BinaryWriter(File.Open(dfp_path, FileMode.CreateNew, FileAccess.Write)))
                            {
                                // The path is recorded before writing, so a piece left
                                // half-written by a failing Write is still deleted by the finally
                                // block.
                                innerFilePathList.Add(dfp_path);
                                outFile.Write(buffer, 0, buffer.Length);
                                fileCount++;
                                devideFilePathList.Add(dfp_path);
                            }
                        }
                        catch (Exception ex)
                        {
                            upret.RetCode = -2999;
                            upret.CustomErrorMessage = "upload file split error : " + ex.Message;
                            return upret;
                        }
                    }
                    // Set only once the loop reaches end of file; if any return or exception
                    // leaves the block earlier, the finally block removes every piece written so
                    // far.
                    splitCompleted = true;
                }
                catch(Exception ex)
                {
                    upret.RetCode = -2999;
                    upret.CustomErrorMessage = "upload file split error : " + ex.Message;
                    return upret;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    if (!splitCompleted)
                    {
                        foreach (var f in innerFilePathList)
                        {
                            File.Delete(f);
                        }
                    }
                }
            }
            else
            {
                // A file under the limit is uploaded directly and is not added to
                // innerFilePathList, so it is never deleted by this method.
                devideFilePathList.Add(upFile.filePath);
            }

            // TotalChunks counts chunks across all pieces, as ceil(length / chunk size) for each
            // piece. With a chunk size of 100,000,000, a 268,435,455-byte piece gives 2 full
            // chunks plus 1 for the remainder, 3 chunks in all.
            long TotalChunks = 0;
            long ChunkFileSize = Class_fuc.GetChunkUploadSize();
            foreach (var fn in devideFilePathList)
            {
                FileInfo f = new FileInfo(fn);
                TotalChunks += f.Length / ChunkFileSize;
                if ((f.Length % ChunkFileSize) != 0)
                {
                    TotalChunks += 1;
                }
            }
            // The retry loop below allows ChunkUploadRetryCount + 1 attempts per chunk. With a
            // count of 3, attempts run with i = 0 to 3, and the check i > 3 fails the upload on
            // the fifth pass.
            int ChunkUploadRetryCount = Class_fuc.GetChunkUploadRetryCount();

            // One response variable is shared across all pieces and chunks; the previous response
            // is closed just before a new one is requested, and the last one is closed in the
            // finally block.
            HttpWebResponse response = null;
            // Each piece gets its own upload session: beginUploadChunkFile is called anew and a
            // fresh zipIdentifier is read before the piece's chunks are sent.
            foreach (var fp in devideFilePathList)
            {
                try
                {
                    NameValueCollection param = new NameValueCollection();
                    param.Add("p", "pc");
                    param.Add("method", "beginUploadChunkFile");

                    string xml = null;
                    WebHeaderCollection headers = new WebHeaderCollection();
                    // The headers collection is filled by AdminApiCall and read right after this
                    // call to get the session's zipIdentifier.
                    upret = AdminApiCall(param, "api/api_upload_chunk_file.php", ref xml, ref headers, true);
                    if (CloudClass.IniSettings.UseLog >= 5)
                    {
                        upret.XML = xml;
                        upret.WriteLog("");
                    }
                    if (upret.RetCode != 0)
                    {
                        upret.ErrorCode = (int)EnumProgramErrCode.ERR_SYSTEM;
                        upret.CustomErrorMessage = "api/api_upload_chunk_file.php error : " + upret.RetCode;
                        return upret;
                    }
                    //一意のキーであるzipIdentifierでファイルを分割して再度アップロードする
                    string zipIdStr = headers["X-Teriocloud-ZipIdentifier"];
                    // tcRegistId is the caller's ref variable, so the caller sees the latest
                    // identifier even when the method returns early with an error.
                    tcRegistId = GetHederStrValue(zipIdStr, "zipIdentifier");
                    int ChunkFileIndex = 1;
                    
                    // The same stream is handed to DivFile on each pass of the chunk loop. It is
                    // closed in the finally block below, and also before the recursive restart on
                    // proxy authentication.
                    FileStream fs = new FileStream(fp, FileMode.Open);
                    
                    try
                    {
                        while (true)
                        {
                            //チャンクサイズにファイルを分割する
                            string TempUploadFile = Path.Combine(Path.GetDirectoryName(fp), tcRegistId + "_" + ChunkFileIndex.ToString());
                            // The temporary chunk name is the current zipIdentifier plus a 1-based
                            // index, placed in the piece's folder (id_1, id_2, …). The name is
                            // recorded before DivFile runs, so the file is always cleaned up.
                            deleteFilePathList.Add(TempUploadFile);
                            try
                            {
                                //指定サイズ分ファイルを分割する
                                long rest = DivFile(fs, TempUploadFile, ChunkFileSize);
                                // A zero result from DivFile ends this piece's chunk loop; any
                                // other value is sent as chunkFileSize in both the upload request
                                // and the check request.
                                if (rest == 0)
                                {
                                    //ファイルの終端まで到達していたら
                                    break;
                                }

                                //分割したファイルのアップロードのリトライ処理
                                int i = 0;
                                // Each pass posts the same chunk file again; only a checkChunkFile
                                // result of RetCode 0 ends the loop with success.
                                while (true)
                                {
                                    //試行回数Max値を超えた場合は、エラーとしてリターンする
                                    if (i > ChunkUploadRetryCount)
                                    {
                                        upret.ErrorCode = (int)EnumProgramErrCode.ERR_CHUNK_UPLOAD_RETRY;
                                        upret.CustomErrorMessage = Resources.msg_UploadRetryError;
                                        return upret;
                                    }

                                    param = new NameValueCollection();
                                    param.Add("p", "pc");
                                    param.Add("method", "uploadChunkFile");
                                    param.Add("chunkFile", Path.GetFileName(TempUploadFile));
                                    param.Add("chunkFileNumber", ChunkFileIndex.ToString());
                                    param.Add("chunkFileSize", rest.ToString());
                                    param.Add("totalChunks", TotalChunks.ToString());
                                    param.Add("zipIdentifier", tcRegistId);
                                    // totalSize is the original file's length, not the length of
                                    // the piece.
                                    param.Add("totalSize", fi.Length.ToString());

                                    // Network availability is checked before every attempt, and a
                                    // failure aborts the whole upload with ERR_WEBPROXY instead of
                                    // counting as a retry.
                                    if (!CheckNetworkAvailable())
                                    {
                                        upret.ErrorCode = (int)EnumProgramErrCode.ERR_WEBPROXY;
                                        return upret;
                                    }
                                    try
                                    {
                                        // The chunk is posted as the multipart field chunkFile,
                                        // with Shift_JIS-encoded form values.
                                        HttpWebRequest req = (HttpWebRequest)PostRequestWithFile("api/api_upload_chunk_file.php", param, TempUploadFile, Encoding.GetEncoding("Shift_JIS"), upret, "chunkFile");
                                        if (CloudClass.IniSettings.UseLog >= 5)
                                        {
                                            upret.WriteLog("");
                                        }
                                        // Closing the previous attempt's response before asking
                                        // for a new one keeps at most one response open at a time.
                                        if (response != null)
                                        {
                                            response.Close();
                                        }
                                        response = (HttpWebResponse)req.GetResponse();
                                        upret.StatusCode = response.StatusCode;

                                        // A non-zero code in the X-Teriocloud-Result header counts
                                        // as a failed attempt: the code waits one second and
                                        // resends the same chunk without making the check call.
                                        zipIdStr = response.Headers["X-Teriocloud-Result"];
                                        upret.RetCode = GetRetcode(zipIdStr);
                                        if (upret.RetCode != 0)
                                        {
                                            System.Threading.Thread.Sleep(1000);
                                            i++;
                                            continue;
                                        }

                                        //一意のキーであるzipIdentifierを更新する
                                        zipIdStr = response.Headers["X-Teriocloud-ZipIdentifier"];
                                        // The server may return a new zipIdentifier after each
                                        // chunk, so later parameters and temporary file names use
                                        // the updated value.
                                        tcRegistId = GetHederStrValue(zipIdStr, "zipIdentifier");
                                    }
                                    catch (System.Net.WebException ex)
                                    {
                                        HttpWebResponse rsp = ex.Response as HttpWebResponse;
                                        if (rsp != null)
                                        {
                                            // On HTTP 407 the user is asked for proxy credentials,
                                            // with the dialog pre-filled from saved settings and
                                            // the saved password decrypted with Aes.
                                            if(rsp.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                                            {
                                                //プロキシ認証
                                                CredentialPicker picker = new CredentialPicker(Settings.Default.ProxyCredentialUser, Aes.DecryptString(Settings.Default.ProxyCredentialPassword, Resources.AesPassword));
                                                picker.Title = Resources.ApplicationTitle;
                                                if (picker.ShowDialog() == DialogResult.OK)
                                                {
                                                    // The credentials are written back to settings, with
                                                    // the password AES-encrypted, only when the user
                                                    // ticks the save option.
                                                    if (picker.IsSaveChecked())
                                                    {
                                                        Settings.Default.ProxyCredentialUser = picker.User;
                                                        Settings.Default.ProxyCredentialPassword = Aes.EncryptString(picker.Password, Resources.AesPassword);
                                                        Settings.Default.Save();
                                                    }

                                                    // The credentials are also kept on this instance, so
                                                    // the restarted upload sends them.
                                                    ProxyCredentialUser = picker.User;
                                                    ProxyCredentialPassword = picker.Password;

                                                    // The stream is closed and the split pieces are
                                                    // deleted before the whole upload starts over from
                                                    // the original file.
                                                    fs.Close();
                                                    foreach (var f in innerFilePathList)
                                                    {
                                                        File.Delete(f);
                                                    }
                                                    // The retry is recursive and starts over with a new
                                                    // split and new sessions; cancelling the dialog ends
                                                    // the upload with ERR_REQUEST instead.
                                                    return FileUploadChunk_TcRegist(upFile, ref tcRegistId);
                                                }
                                                else
                                                {
                                                    upret.ErrorCode = (int)EnumProgramErrCode.ERR_REQUEST;
                                                    return upret;
                                                }

                                            }
                                        }

                                        // Web errors other than 407, including those with no HTTP
                                        // response, are mapped by CheckRequestException and end
                                        // the upload without retrying.
                                        CheckRequestException(ex, upret);
                                        return upret;
                                    }

                                    //エラーステータスの場合はエラーとして捉える
                                    if ((int)upret.StatusCode >= (int)HttpStatusCode.BadRequest)
                                    {
                                        // Reached only when the result header was zero, so an HTTP
                                        // status of 400 or above still fails the whole upload
                                        // without a retry.
                                        upret.ErrorCode = (int)EnumProgramErrCode.ERR_RESPONSE;
                                        return upret;
                                    }

                                    if (response == null)
                                    {
                                        upret.ErrorCode = (int)EnumProgramErrCode.ERR_NORESPONSE;
                                        return upret;
                                    }

                                    //アップロード確認処理
                                    param = new NameValueCollection();
                                    // Confirms with checkChunkFile that the server holds the chunk
                                    // with this number and size; a non-zero result waits one
                                    // second and sends the chunk again.
                                    param.Add("p", "pc");
                                    param.Add("method", "checkChunkFile");
                                    param.Add("chunkFileNumber", ChunkFileIndex.ToString());
                                    param.Add("chunkFileSize", rest.ToString());
                                    param.Add("zipIdentifier", tcRegistId);
                                    xml = null;
                                    headers = new WebHeaderCollection();
                                    // upret is replaced by the check result, and the headers from
                                    // this call supply the zipIdentifier that is read after the
                                    // retry loop.
                                    upret = AdminApiCall(param, "api/api_upload_chunk_file.php", ref xml, ref headers, true);
                                    if (CloudClass.IniSettings.UseLog >= 5)
                                    {
                                        upret.XML = xml;
                                        upret.WriteLog("");
                                    }
                                    if (upret.RetCode == 0)
                                    {
                                        break;
                                    }
                                    System.Threading.Thread.Sleep(1000);
                                    i++;

                                }   //リトライ処理

                                //一意のキーであるzipIdentifierを更新する
                                zipIdStr = headers["X-Teriocloud-ZipIdentifier"];
                                // Taken from the checkChunkFile response, which is the last call
                                // made for this chunk.
                                tcRegistId = GetHederStrValue(zipIdStr, "zipIdentifier");
                                ChunkFileIndex++;

                            }
                            catch(Exception e)
                            {
                                // Exceptions from DivFile, the check call or header parsing end
                                // the whole upload with ERR_CHUNK_UPLOAD.
                                upret.ErrorCode = (int)EnumProgramErrCode.ERR_CHUNK_UPLOAD;
                                upret.InternalErrorText = "exception: " + e;
                                return upret;
                            }

                        }   // アップロード処理のループ
                    }
                    catch(Exception e)
                    {
                        upret.ErrorCode = (int)EnumProgramErrCode.ERR_CHUNK_UPLOAD;
                        upret.InternalErrorText = "exception: " + e;
                        return upret;
                    }
                    finally
                    {
                        fs.Close();
                    }

                }
                catch (Exception e)
                {
                    // Exceptions that escape the per-piece block, such as from opening the piece's
                    // stream, record ERR_SYSTEM but move on to the next piece instead of
                    // returning.
                    upret.ErrorCode = (int)EnumProgramErrCode.ERR_SYSTEM;
                    upret.InternalErrorText = "exception: " + e;
                    continue;
                }

                finally
                {
                    // Runs for every piece, including after a return from inside the loop, so
                    // temporary chunk files and the response are released in each case.
                    if (response != null)
                    {
                        response.Close();
                    }

                    foreach (var f in deleteFilePathList)
                    {
                        File.Delete(f);
                    }

                    foreach (var f in innerFilePathList)
                    {
                        // A split piece is deleted once its own upload has finished. Every
                        // remaining piece is deleted as soon as an error or a non-zero code has
                        // been recorded. The original unsplit file is never in this list.
                        if (f == fp || upret.ErrorCode != 0 || upret.RetCode != 0)
                        {
                            File.Delete(f);
                        }
                    }
                }

            }   //ファイル分ループ

            // After the last piece this holds the last result recorded, normally its final check
            // call, or the ERR_SYSTEM result if that piece failed through the outer catch.
            return upret;
        }

        #region DWG

        /// <summary>
        /// Collects DWG information for the given files. Each file is registered with its PDF
        /// setting file name, then Exec runs once with the Terio temporary folder, and the reader
        /// is returned for use with DwgUpload.
        /// </summary>
        public DwgInfoReader GetDwgInfo(List<UploadFile> files)
        {
            DwgInfoReader dwgInfo = new DwgInfoReader();
            foreach (var file in files)
            {
                dwgInfo.AddDwgFile(file.FileName,file.PdfSettingFileName);
            }
            dwgInfo.Exec(Class_info.GetTerioTempFolder());
            return dwgInfo;
        }

        /// <summary>
        /// Dawing添付ファイルアップロード
        /// </summary>
        /// <param name="projectId_">所属プロジェクト名</param>
        /// <param name="dinfo">Dawingファイル情報</param>
        /// <param name="files">添付ファイル情報群</param>
        /// <param name="group_ident_str">グループ識別文字列</param>
        /// <param name="last_upd">グループ内最終アップロード情報かどうか</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern DwgUpload(string projectId_, DwgInfoReader dinfo, List<UploadFile> files, string group_ident_str, bool last_upd)
        {
            WebApiRetern ret = new WebApiRetern();
            // Delegates the whole upload, including the DWG information, to the FileUploadChunk
            // overload; the result returned comes only from that call.
            return FileUploadChunk(projectId_, files, group_ident_str, last_upd, dinfo);
        }

        /// <summary>
        /// Dawing分割添付ファイルアップロード
        /// </summary>
        /// <param name="projectId_">所属プロジェクト名</param>
        /// <param name="dwgInfoList">Dawingファイル分割情報</param>
        /// <param name="files">添付ファイル情報群</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern DwgUploadDiv(string projectId_, List<DwgInfo> dwgInfoList, List<UploadFile> files)
        {
            WebApiRetern ret = new WebApiRetern();
            // An empty file list counts as success, and nothing is sent.
            if(files.Count <= 0)
            {
                ret.ErrorCode = 0;
                ret.RetCode = 0;
                return ret;
            }
            HttpWebResponse response = null;
            try
            {
                string XMLStr = null;

                using (var ZipControl = new DwgZipControl())
                {
                    // Each pass builds and posts one zip. RoopValue is compared with the number of
                    // DWG entries to decide whether another pass is needed, and this method never
                    // changes it itself.
                    while (ZipControl.RoopValue < dwgInfoList.Count())
                    {
                        // Copies local and server-side names onto the DWG entries by index, so
                        // dwgInfoList must have at least as many entries as files.
                        for (var iCounter = 0; iCounter < files.Count(); iCounter++)
                        {
                            dwgInfoList[iCounter].DwgFileName = files[iCounter].FileName;
                            dwgInfoList[iCounter].ServerSideName = files[iCounter].ServerSideName;
                        }

                        // A non-zero result from MakeDwgZip stops everything with a compression
                        // error before any request is sent for this pass.
                        if (MakeDwgZip(dwgInfoList, ZipControl) != 0)
                        {
                            ret.ErrorCode = -2999;
                            ret.CustomErrorMessage = Resources.msg_UploadCompressionError;
                            return ret;
                        }

                        NameValueCollection param = new NameValueCollection();
                        param.Add("p", "pc");
                        param.Add("mpr_id", projectId_);
                        // The group code is taken from the first file only and sent once for the
                        // whole request.
                        param.Add("mgp_cd[0]", files[0].GropuId);

                        // Per-file metadata is sent as indexed form fields (fil_nm[0], fil_type[0]
                        // and so on), in the order of the files.
                        for (int i = 0; i < files.Count(); i++)
                        {
                            param.Add("fil_nm[" + i + "]", System.IO.Path.GetFileName(files[i].ServerSideName));
                            param.Add("fil_type[" + i + "]", files[i].FileType);
                            param.Add("scale[" + i + "]", files[i].Scale.ToString());
                            param.Add("search[" + i + "]", files[i].Search);
                            param.Add("category_cd[" + i + "]", files[i].FolderId);
                        }

                        // The zip built by MakeDwgZip is posted as archive_file_nm; on failure ret
                        // has already been filled and is returned as it is.
                        if (!AccesPageWithUpload(param, "api/api_register_file_by_zoning.php", ZipControl.ZipName, ret, ref response, "archive_file_nm"))
                        {
                            return ret;
                        }
                        try
                        {
                            using (var resStrm = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("Shift_JIS")))
                            {
                                // The response body is wrapped in a root element with a Shift_JIS
                                // declaration, so that the returned fragment parses as one XML
                                // document.
                                XMLStr = "<?xml version=\"1.0\" encoding=\"shift_jis\"?>\n<root>\n";
                                XMLStr += resStrm.ReadToEnd() + "\n</root>";
                            }
                            ret.XML = XMLStr;
                            int retCode = 0;
                            // A retcode that is not a number becomes 0, while a missing retcode
                            // element throws and is reported as ERR_RES_XML_PARSE.
                            int.TryParse(XElement.Parse(XMLStr).Element("retcode").Value, out retCode);
                            ret.RetCode = retCode;
                            if (ret.RetCode != 0)
                            {
                                return ret;
                            }

                            // The upload id comes from the upd_id entry of the
                            // X-Teriocloud-Register header, and each pass overwrites the previous
                            // one.
                            string updStr = response.Headers["X-Teriocloud-Register"];
                            if (updStr != null)
                            {
                                ret.UploadID = GetHederValue(updStr, "upd_id");
                            }
                        }
                        catch
                        {
                            ret.ErrorCode = (int)EnumProgramErrCode.ERR_RES_XML_PARSE;
                            return ret;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions outside the response parsing, such as from building the zip or the
                // form, end the method with ERR_CHUNK_UPLOAD; the finally block still closes the
                // last response.
                ret.ErrorCode = (int)EnumProgramErrCode.ERR_CHUNK_UPLOAD;
                ret.InternalErrorText = "exception: " + e;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            return ret;
        }

        #endregion

        #region 文書変換状態取得

        /// <summary>
        /// 文書変換状態取得
        /// </summary>
        /// <param name="UpdateId">文書UpdateId</param>
        /// <param name="retFiles">変換状態リターンパラメータ</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern GetConvertStaut(int UpdateId, List<ConvertStatus> retFiles)
        {
            // Asks the server for the conversion status of the documents registered under one
            // upload id.
            NameValueCollection param = new NameValueCollection();
            param.Add("p", "pc");
            param.Add("upd_id", UpdateId.ToString());
            string xml = null;
            var ret =  AdminApiCall(param, "api/api_get_convertStatus.php", ref xml);
            if (ret.RetCode == 0)
            {
                ret.XML = xml;
                // Logging here needs level 3 or higher, while the chunk upload logs only from
                // level 5.
                if (CloudClass.IniSettings.UseLog >= 3)
                {
                    ret.WriteLog(Resources.msg_ConversionStatusGet); //"文書変換状態取得処理が完了しました。"
                }

                try
                {
                    ret.XML = xml;
                    // Each row element becomes one entry; a missing child element yields null,
                    // which is turned into an empty string below.
                    var files = from file in XElement.Parse(xml).Elements("row")
                                select new
                                {
                                    fil_id = file.Element("fil_id"),
                                    del_flg = file.Element("del_flg"),
                                    org_nm = file.Element("org_nm"),
                                    cvt_status = file.Element("cvt_status"),
                                };
                    foreach (var file in files)
                    {
                        var f = new ConvertStatus();
                        // The entry is added to the list before its fields are set. Because it is
                        // the same object, the caller still sees the filled values, and rows read
                        // before a parse failure stay in the list.
                        retFiles.Add(f);
                        f.FileId = file.fil_id == null ? "" : (string)file.fil_id;
                        f.DelFlg = file.del_flg == null ? "" : (string)file.del_flg;
                        f.OrgName = file.org_nm == null ? "" : (string)file.org_nm;
                        f.Status = file.cvt_status == null ? "" : (string)file.cvt_status;
                    }
                }
                catch
                {
                    // Unparsable XML keeps the server's RetCode of 0 but sets ERR_RES_XML_PARSE.
                    ret.ErrorCode = (int)EnumProgramErrCode.ERR_RES_XML_PARSE;
                }
            }
            return ret;
        }

        /// <summary>
        /// 文書変換ログ取得
        /// </summary>
        /// <param name="projectId_">取得ログの所属プロジェクト名</param>
        /// <param name="fileId_">取得ログの所属対象ファイルのファイルID</param>
        /// <param name="folderId_">取得ログの所属対象ファイルのフォルダID</param>
        /// <param name="groupId_">取得ログの所属対象ファイルのグループID</param>
        /// <param name="orgName_">取得ログの所属対象ファイル名</param>
        /// <param name="rootFolder">所せん先フォルダのパス</param>
        /// <param name="LogNames">取得したログの相対path、名前</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern GetConvertLog(string projectId_, string fileId_, string folderId_, string groupId_, string orgName_, string rootFolder, List<string> LogNames)
        {
            WebApiRetern ret = new WebApiRetern();
            HttpWebResponse response = null;
            ZipInfo zi = null;
            try
            {
                NameValueCollection param = new NameValueCollection();
                // Only non-empty filters are sent, so any combination of project, file, folder,
                // group and name can narrow the log request.
                if(!string.IsNullOrEmpty(projectId_))
                {
                    param.Add("project_cd", projectId_);
                }
                if(!string.IsNullOrEmpty(fileId_))
                {
                    param.Add("fil_id", fileId_);
                }
                if(!string.IsNullOrEmpty(folderId_))
                {
                    param.Add("category_cd", folderId_);
                }
                if (!string.IsNullOrEmpty(groupId_))
                {
                    param.Add("group_cd", groupId_);
                }
                if(!string.IsNullOrEmpty(orgName_))
                {
                    param.Add("org_nm", orgName_);
                }
                // The response body is handled as a zip below; if the request fails, ret already
                // holds the error.
                if (!AccesPage(param, "api/api_get_convertLog.php", ret, ref response, false, 0))
                {
                    return ret;
                }

                zi = new ZipInfo();

                try
                {
                    string updStr = response.Headers["X-Teriocloud-Result"];
                    if (updStr != null)
                    {
                        // The result code is taken from the header only if the header is present;
                        // otherwise RetCode keeps its default value.
                        ret.RetCode = GetRetcode(updStr);
                    }
                    // The return value of ExtractZip becomes the error code, and the entry names
                    // it records in zi are appended to LogNames.
                    ret.ErrorCode = ExtractZip(response, zi, rootFolder);

                    foreach (var n in zi.EntryNames)
                    {
                        LogNames.Add(n);
                    }
                }
                catch
                {
                    // Any exception while reading headers or unpacking sets ERR_SYSTEM; names
                    // added before the failure remain in LogNames.
                    ret.ErrorCode = (int)EnumProgramErrCode.ERR_SYSTEM;
                    return ret;
                }
            }
            finally
            {
                // Exceptions from AccesPage itself are not caught here and reach the caller, but
                // the response is still closed.
                if (response != null)
                {
                    response.Close();
                }
            }
            return ret;
        }

        #endregion

        #region ファイル移動／コピー／削除

        /// <summary>
        /// ファイルコピー処理開始
        /// </summary>
        /// <param name="projectId_">コピー対象案件名</param>
        /// <param name="file_">ファイル情報</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <param name="retList_">作成ファイルフルパスリスト</param>
        /// <returns></returns>
        public WebApiRetern BeginCopyFile(string projectId_, TerioServiceFile file_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            List<TerioServiceFile> file = new List<TerioServiceFile>();
            // Wraps the single file in a list and uses the list overload.
            file.Add(file_);
            return BeginCopyFile(projectId_, file, ref handle_, retList_);
        }

        /// <summary>
        /// ファイルコピー処理開始
        /// </summary>
        /// <param name="projectId_">コピー対象案件名</param>
        /// <param name="files_">ファイル情報リスト</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <param name="retList_">作成ファイルフルパスリスト</param>
        /// <returns></returns>
        public WebApiRetern BeginCopyFile(string projectId_, List<TerioServiceFile> files_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            // Copy and move with TerioServiceFile share one request builder, which differs only in
            // the method value sent.
            return FileMoveAndCopyParam("copy_begin_invoke", projectId_, files_, ref handle_, retList_);
        }

        /// <summary>
        /// ファイル移動処理開始
        /// </summary>
        /// <param name="projectId_">移動対象案件名</param>
        /// <param name="file_">ファイル情報</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <param name="retList_">作成ファイルフルパスリスト</param>
        /// <returns></returns>
        public WebApiRetern BeginMoveFile(string projectId_, TerioServiceFile file_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            List<TerioServiceFile> file = new List<TerioServiceFile>();
            file.Add(file_);
            return BeginMoveFile(projectId_, file, ref handle_, retList_);
        }

        /// <summary>
        /// ファイル移動処理開始
        /// </summary>
        /// <param name="projectId_">移動対象案件名</param>
        /// <param name="files_">ファイル情報リスト</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <param name="retList_">作成ファイルフルパスリスト</param>
        /// <returns></returns>
        public WebApiRetern BeginMoveFile(string projectId_, List<TerioServiceFile> files_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            // Uses the same builder as BeginCopyFile, but with move_begin_invoke.
            return FileMoveAndCopyParam("move_begin_invoke", projectId_, files_, ref handle_, retList_);
        }

        /// <summary>
        /// Builds one batched request to service/service_document.php in which the i-th file's
        /// fields carry the suffix [i], so the server receives one operation per file. Every file
        /// must have a DestGroupID; the first file without one throws ArgumentException before
        /// anything is sent. The wait handle is returned through handle_, and on success the
        /// returned document list is parsed into retList_.
        /// </summary>
        private WebApiRetern FileMoveAndCopyParam(string method,string projectId_, List<TerioServiceFile> files_, ref int handle_, List<TerioServiceFile> retList_)
        {
            NameValueCollection param = new NameValueCollection();
            param.Add("p", "pc");

            for (int i = 0; i < files_.Count(); i++)
            {
                if(string.IsNullOrEmpty(files_[i].DestGroupID))
                {
                    throw new System.ArgumentException("Parameter Error. GropuID not set", "FileMoveAndCopyParam");
                }
                param.Add("method[" + i + "]", method);
                param.Add("project_cd[" + i + "]", projectId_);
                param.Add("fil_id[" + i + "]", files_[i].ID.ToString());
                param.Add("category_cd[" + i + "]", files_[i].FolderId);
                param.Add("org_nm[" + i + "]", files_[i].OrgName);
                param.Add("dest_category_cd[" + i + "]", files_[i].DestFolderId);
                param.Add("dest_org_nm[" + i + "]", files_[i].DestOrgName);
                param.Add("dest_group_cd[" + i + "]", files_[i].DestGroupID);
            }

            string xml = null;
            WebHeaderCollection headers = null;
            // headers starts as null and is filled by AdminApiCall through ref; it is read below
            // whatever RetCode came back.
            var ret = AdminApiCall(param, "service/service_document.php", ref xml, ref headers, false);

            string waitHandlStr = headers.Get("X-Teriocloud-WaitHandle");
            try
            {
                // If the header is missing or cannot be parsed, handle_ is set to 0, so a 0 handle
                // means no handle was obtained.
                handle_ = GetHandle(waitHandlStr);
            }
            catch
            {
                handle_ = 0;
            }
            if (ret.RetCode == 0)
            {
                // retList_ is passed on as given, including the null default.
                GetUserServiceDocumentInfo(xml, ret, retList_);
            }
            return ret;
        }

        /// <summary>
        /// ファイルコピー処理開始
        /// </summary>
        /// <param name="projectId_">コピー対象案件名</param>
        /// <param name="fileId_">対象ファイルID</param>
        /// <param name="orgFolderId_">ファイルコピー元フォルダID</param>
        /// <param name="orgFileName_">ファイルコピー元ファイル名</param>
        /// <param name="destFolserId_">ファイルコピー先フォルダID</param>
        /// <param name="destFileName_">ファイルコピー先ファイル名</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <returns></returns>
        public WebApiRetern BeginCopyFile(string projectId_, string fileId_, string orgFolderId_, string orgFileName_, string destFolserId_, string destFileName_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            // Copying onto the same folder with the same name is rejected before any list is
            // built.
            if(orgFolderId_ == destFolserId_ && destFileName_ == orgFileName_)
            {
                throw new System.ArgumentException("Parameter error.Could not copy same name", "BeginCopyFile");
            }
            List<string> ids =  new List<string>();
            List<string> orgFolderIds = new List<string>();
            List<string> orgFileNames = new List<string>();
            List<string> destFolserIds = new List<string>();
            List<string> destFileNames = new List<string>();
            ids.Add(fileId_);
            orgFolderIds.Add(orgFolderId_);
            orgFileNames.Add(orgFileName_);
            destFolserIds.Add(destFolserId_);
            destFileNames.Add(destFileName_);
            return BeginCopyFile(projectId_, ids, orgFolderIds, orgFileNames, destFolserIds, destFileNames, ref handle_, retList_);
        }

        /// <summary>
        /// ファイルコピー処理開始
        /// </summary>
        /// <param name="projectId_">コピー対象案件名</param>
        /// <param name="fileIds_">対象ファイルのリスト</param>
        /// <param name="orgFolderIds_">ファイルコピー元フォルダIDのリスト</param>
        /// <param name="orgFileNames_">ファイルコピー元ファイル名のリスト</param>
        /// <param name="destFolserIds_">ファイルコピー先フォルダIDのリスト</param>
        /// <param name="destFileNames_">ファイルコピー先ファイル名のリスト</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <returns></returns>
        public WebApiRetern BeginCopyFile(string projectId_, List<string> fileIds_, List<string> orgFolderIds_, List<string> orgFileNames_, List<string> destFolserIds_, List<string> destFileNames_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            // All five lists must have the same length; a mismatch throws before any request is
            // made.
            if(fileIds_.Count() != orgFolderIds_.Count()
                || fileIds_.Count() != orgFileNames_.Count()
                || fileIds_.Count() != destFolserIds_.Count()
                || fileIds_.Count() != destFileNames_.Count())
            {
                throw new System.ArgumentException("Parameter Error. Dimention size error", "BeginCopyFile");
            }
            NameValueCollection param = new NameValueCollection();
            param.Add("p", "pc");

            for (int i = 0; i < fileIds_.Count(); i++)
            {
                // The same-name check is repeated for each entry; a bad entry throws even if
                // earlier entries were valid, and nothing is sent.
                if(orgFolderIds_[i] == destFolserIds_[i] && destFileNames_[i] == orgFileNames_[i])
                {
                    throw new System.ArgumentException("Parameter error.Could not copy same name", "BeginCopyFile");
                }
                // Unlike FileMoveAndCopyParam, this overload sends no dest_group_cd.
                param.Add("method[" + i + "]", "copy_begin_invoke");
                param.Add("project_cd[" + i + "]", projectId_);
                param.Add("fil_id[" + i + "]", fileIds_[i]);
                param.Add("category_cd[" + i + "]", orgFolderIds_[i]);
                param.Add("org_nm[" + i + "]", orgFileNames_[i]);
                param.Add("dest_category_cd[" + i + "]", destFolserIds_[i]);
                param.Add("dest_org_nm[" + i + "]", destFileNames_[i]);
            }

            string xml = null;
            WebHeaderCollection headers = null;
            var ret = AdminApiCall(param, "service/service_document.php", ref xml, ref headers, false);

            // The handle and the result list are handled the same way as in FileMoveAndCopyParam:
            // 0 when no handle can be read, and the list is filled only when RetCode is 0.
            string waitHandlStr = headers.Get("X-Teriocloud-WaitHandle");
            try
            {
                handle_ = GetHandle(waitHandlStr);
            }
            catch
            {
                handle_ = 0;
            }
            if (ret.RetCode == 0)
            {
                GetUserServiceDocumentInfo(xml, ret, retList_);
            }
            return ret;
        }

        /// <summary>
        /// ファイル移動処理開始
        /// </summary>
        /// <param name="projectId_">移動対象案件名</param>
        /// <param name="fileId_">移動対象ファイルID</param>
        /// <param name="orgFolderId_">ファイル移動元フォルダID</param>
        /// <param name="orgFileName_">ファイル移動元ファイル名</param>
        /// <param name="destFolserId_">ファイル移動先フォルダID</param>
        /// <param name="destFileName_">ファイル移動先ファイル名</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <returns></returns>
        public WebApiRetern BeginMoveFile(string projectId_, string fileId_, string orgFolderId_, string orgFileName_, string destFolserId_, string destFileName_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            // Moves take the same path from single values to lists as copies do, but neither this
            // overload nor the list overload rejects the same folder with the same name.
            List<string> ids = new List<string>();
            List<string> orgFolderIds = new List<string>();
            List<string> orgFileNames = new List<string>();
            List<string> destFolserIds = new List<string>();
            List<string> destFileNames = new List<string>();
            ids.Add(fileId_);
            orgFolderIds.Add(orgFolderId_);
            orgFileNames.Add(orgFileName_);
            destFolserIds.Add(destFolserId_);
            destFileNames.Add(destFileName_);
            return BeginMoveFile(projectId_, ids, orgFolderIds, orgFileNames, destFolserIds, destFileNames, ref handle_, retList_);
        }

        /// <summary>
        /// ファイル移動処理開始
        /// </summary>
        /// <param name="projectId_">移動対象案件名</param>
        /// <param name="fileIds_">対象ファイルのリスト</param>
        /// <param name="orgFolderIds_">ファイル移動元フォルダIDのリスト</param>
        /// <param name="orgFileNames_">ファイル移動元ファイル名のリスト</param>
        /// <param name="destFolserIds_">ファイル移動先フォルダIDのリスト</param>
        /// <param name="destFileNames_">ファイル移動先ファイル名のリスト</param>
        /// <param name="handle_">処理ハンドル</param>
        /// <returns></returns>
        public WebApiRetern BeginMoveFile(string projectId_, List<string> fileIds_, List<string> orgFolderIds_, List<string> orgFileNames_, List<string> destFolserIds_, List<string> destFileNames_, ref int handle_, List<TerioServiceFile> retList_ = null)
        {
            // The same length rule as for copies applies: all five lists must match, or
            // ArgumentException is thrown before sending.
            if (fileIds_.Count() != orgFolderIds_.Count()
                || fileIds_.Count() != orgFileNames_.Count()
                || fileIds_.Count() != destFolserIds_.Count()
                || fileIds_.Count() != destFileNames_.Count())
            {
                throw new System.ArgumentException("Parameter Error. Dimention size error", "BeginMoveFile");
            }
            NameValueCollection param = new NameValueCollection();
            param.Add("p", "pc");

            for (int i = 0; i < fileIds_.Count(); i++)
            {
                param.Add("method[" + i + "]", "move_begin_invoke");
                param.Add("project_cd[" + i + "]", projectId_);
                param.Add("fil_id[" + i + "]", fileIds_[i]);
                param.Add("category_cd[" + i + "]", orgFolderIds_[i]);
                param.Add("org_nm[" + i + "]", orgFileNames_[i]);
                param.Add("dest_category_cd[" + i + "]", destFolserIds_[i]);
                param.Add("dest_org_nm[" + i + "]", destFileNames_[i]);
            }

            string xml = null;
            WebHeaderCollection headers = null;
            var ret = AdminApiCall(param, "service/service_document.php", ref xml, ref headers, false);

            string waitHandlStr = headers.Get("X-Teriocloud-WaitHandle");
            try
            {
                handle_ = GetHandle(waitHandlStr);
            }
            catch
            {
                handle_ = 0;
            }
            if (ret.RetCode == 0)
            {
                GetUserServiceDocumentInfo(xml, ret, retList_);
            }
            return ret;
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="projectId_">削除対象案件名</param>
        /// <param name="fileId_">削除対象ファイルID</param>
        /// <param name="folderId_">削除対象フォルダID</param>
        /// <param name="delFlg">削除実行フラグ（True:データベースから削除  False:論理削除）</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern DeleteFile(string projectId_, string fileId_, string folderId_, bool delFlg, List<TerioServiceFile> retList_ = null)
        {
            // Wraps one file and its folder into lists for the list overload.
            List<string> ids = new List<string>();
            List<string> folderIds = new List<string>();
            ids.Add(fileId_);
            folderIds.Add(folderId_);
            return DeleteFile(projectId_, ids, folderIds, delFlg, retList_);
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="projectId_">削除対象案件名</param>
        /// <param name="fileIds_">削除対象ファイルID</param>
        /// <param name="folderIds_">削除対象フォルダID</param>
        /// <param name="delFlg">削除実行フラグ（True:データベースから削除  False:論理削除）</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern DeleteFile(string projectId_, List<string> fileIds_, List<string> folderIds_, bool delFlg, List<TerioServiceFile> retList_ = null)
        {
            // An empty list returns success without a request, before the length check, so
            // folderIds_ is not examined.
            if(fileIds_.Count() == 0)
            {
                WebApiRetern retErr = new WebApiRetern();
                retErr.ErrorCode = 0;
                retErr.RetCode = 0;
                return retErr;
            }
            else if(fileIds_.Count() != folderIds_.Count())
            {
                throw new System.ArgumentException("Parameter Error. Dimention size error", "DeleteFile");
            }
            NameValueCollection param = new NameValueCollection();
            param.Add("p", "pc");

            for (int i = 0; i < fileIds_.Count(); i++)
            {
                // delFlg true sends delete for every entry and false sends delete_trash; the one
                // flag applies to the whole batch.
                if(delFlg)
                {
                    param.Add("method[" + i + "]", "delete");
                }
                else
                {
                    param.Add("method[" + i + "]", "delete_trash");
                }
                param.Add("project_cd[" + i + "]", projectId_);
                param.Add("fil_id[" + i + "]", fileIds_[i]);
                param.Add("category_cd[" + i + "]", folderIds_[i]);
            }

            string xml = null;
            var ret = AdminApiCall(param, "service/service_document.php", ref xml);
            if (ret.RetCode == 0)
            {
                GetUserServiceDocumentInfo(xml, ret, retList_);
            }

            // When the instance is set to use exceptions, any error or non-zero code is thrown as
            // WebApiException after retList_ has been filled; otherwise the result is returned.
            if(_useException)
            {
                if(ret.ErrorCode != 0 || ret.RetCode != 0)
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// ファイルロック
        /// </summary>
        /// <param name="projectId_">ロック対象案件名</param>
        /// <param name="fileId_">ロック対象ファイルID</param>
        /// <returns>Teriocloud web APIレスポンスのcode値。０が正常終了値。</returns>
        public WebApiRetern LockFile(string projectId_, string fileId_, List<TerioServiceFile> retList_ = null)
        {
            // Wraps the id in a list and defers to the list overload of LockFile.
            List<string> ids = new List<string>();
            ids.Add(fileId_);
            return LockFile(projectId_, ids, retList_);
        }
        #endregion
        #endregion
    }
}
