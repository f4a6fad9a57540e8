/*
 * Wraps the raw-data and trash-box endpoints of the server API. Each request method builds a form
 * of "p=pc", a "method" name and indexed array fields such as file_name[0], sends it through
 * AdminApiCall or one of the AccesPage helpers, and parses the returned XML rows into
 * caller-supplied objects. Raw-data upload is keyed by a zip identifier: the begin call returns
 * one per row, and the chunk upload, chunk check and register calls all send it back, while
 * download starts with a call that reports the file size and then fetches byte ranges. Every
 * parser stores the raw XML on the result, logs it at a configured level and turns any exception
 * into ErrorCode -2006. When _useException is set, most calls throw a WebApiException for a
 * nonzero ErrorCode or RetCode only after parsing, so the output lists are already filled. Notice
 * filtering and trash-message lookup are local helpers that send no request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using WebAPI;

namespace TCWebAPI
{
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// 特定のフォルダ情報を取得
        /// </summary>
        /// <param name="res">XML文字列</param>
        /// <param name="result">結果データ</param>
        /// <param name="folders">取得したフォルダ情報</param>
        /// <param name="groups">取得したグループ情報</param>
        private void GetGroupFolderInfo(string res, WebApiRetern result, List<TerioFolder> folders,
            List<TerioGroup> groups)
        {
            // The raw XML is stored on the result before anything else, so even a parse failure
            // leaves the response text available for logging and for the caller.
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4) {
                result.WriteLog();
            }
            // With either list missing, the response is still recorded and logged but nothing is
            // filled; both lists must be supplied together.
            if (folders == null || groups == null) return;
            try {
                // Both lists are emptied before parsing, so malformed XML leaves them empty rather
                // than holding stale rows from an earlier call.
                folders.Clear();
                groups.Clear();
                var xml = XElement.Parse(res);

                // Each row child of the root is one folder; a missing child element comes through
                // as null and is turned into an empty string below.
                var query = from q in xml.Elements("row")
                            select new {
                                lineNo = q.Attribute("line_no"),
                                errorCode = q.Attribute("errorCode"),
                                projectId = q.Element("project_cd"),
                                groupId = q.Element("group_cd"),
                                folderId = q.Element("category_cd"),
                                folderNbame = q.Element("category_nm"),
                                folderType = q.Element("folder_type")
                            };
                // Warnings restart at zero for this response and count only rows whose errorCode
                // is nonzero.
                result.WarningCount = 0;
                int temp;
                foreach (var folder in query) {
                    TerioFolder tFolder = new TerioFolder();
                    // The folder is added before its fields are set, so an exception in the middle
                    // of a row leaves a partly filled entry in the list.
                    folders.Add(tFolder);
                    // A missing or non-numeric errorCode yields 0, because TryParse writes 0 on
                    // failure, so such a row is not counted as a warning.
                    int.TryParse((string)folder.errorCode, out tFolder.ErrorCode);
                    tFolder.ProjectId = folder.projectId == null ? "" : (string)folder.projectId;
                    tFolder.Id = folder.folderId == null ? "" : (string)folder.folderId;
                    tFolder.Name = folder.folderNbame == null ? "" : (string)folder.folderNbame;
                    tFolder.GroupId = folder.groupId == null ? "" : (string)folder.groupId;
                    // A missing or non-numeric folder_type falls back to 0; Enum.ToObject accepts
                    // any integer, so a number the enum does not name is stored as is.
                    if (!int.TryParse((string)folder.folderType, out temp)) {
                        temp = 0;
                    }
                    tFolder.Type = (TerioFolder.FolderType)Enum.ToObject(
                        typeof(TerioFolder.FolderType), temp);

                    string groupId = folder.groupId == null ? "" : (string)folder.groupId;
                    // Groups are deduplicated by group id: only the first row seen for a group
                    // creates it, so later rows of that group add folders but never change its
                    // name or type. Rows without a group_cd all fall under one group whose id is
                    // the empty string.
                    TerioGroup group = groups.Find(y => y.Id == groupId);
                    if (group == null) {
                        group = new TerioGroup();
                        groups.Add(group);
                        group.ProjectID = folder.projectId == null ? "" : (string)folder.projectId;
                        group.Id = folder.groupId == null ? "" : (string)folder.groupId;
                        // The group name is the folder name up to its first slash: category_nm
                        // "Survey/North" gives the group name "Survey", and a name without a slash
                        // is used whole.
                        string[] tmpStrs = (folder.folderNbame == null ? "" : (string)folder.folderNbame).Split('/');
                        group.Name = tmpStrs[0];
                        // The group's type reuses the same folder_type number as the folder, cast
                        // to the group enum instead.
                        if (!int.TryParse((string)folder.folderType, out temp)) {
                            temp = 0;
                        }
                        group.Type = (TerioGroup.GroupType)Enum.ToObject(
                            typeof(TerioGroup.GroupType), temp);
                    }

                    if (tFolder.ErrorCode != 0)
                        result.WarningCount++;
                }
            } catch {
                // Any exception, including one from a null or malformed response, is reported only
                // through ErrorCode -2006; rows already added stay in the lists.
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// SPIがRawdataアップロード用のファイルの許可受け取る
        /// </summary>
        /// <param name="files">生データファイル一覧</param>
        /// <param name="terioRawDataBigenUploads">成果物アップロード許可受け取り一覧</param>
        /// <returns></returns>
        public WebApiRetern RawDataBeginUploadChunkFile(List<RawDataUpload.TerioRawDataUploadFile> files,
            List<TerioRawDataBigenUpload> terioRawDataBigenUploads)
        {
            WebApiRetern retern = new WebApiRetern();
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "beginUploadChunkFile");
            // Each file becomes a pair of indexed fields, so two files send file_name[0],
            // file_size[0], file_name[1] and file_size[1]; files must not be null.
            for (int y = 0;y < files.Count;y++) {
                fields.Add("file_name[" + y.ToString() + "]", files[y].FileName);
                fields.Add("file_size[" + y.ToString() + "]", files[y].FileSize.ToString());
            }
            string res = null;
            // AdminApiCall returns a fresh result object that replaces the one created above, and
            // only RetCode 0 leads to parsing the body.
            retern = AdminApiCall(fields, "api/api_rawdata.php", ref res);
            if (retern.RetCode == 0) {
                // Each returned row becomes one entry carrying the zip identifier that the chunk
                // upload, chunk check and register calls send back.
                GetRawDataBeginUploadChunkFile(res, retern, terioRawDataBigenUploads);
            }
            // The exception is raised only after parsing, so the output list is already filled
            // when a WebApiException is thrown; without _useException the caller must test
            // ErrorCode and RetCode itself.
            if (_useException) {
                if (retern.ErrorCode != 0 || retern.RetCode != 0)
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;
        }

        /// <summary>
        /// Rawdata分割アップロード許可結果のXMLデータを解析する
        /// </summary>
        /// <param name="res">XML文字列</param>
        /// <param name="result">結果データ</param>
        /// <param name="terioRawDataBigenUploads">取得したRawdataファイル一覧</param>
        private void GetRawDataBeginUploadChunkFile(string res, WebApiRetern result, 
            List<TerioRawDataBigenUpload> terioRawDataBigenUploads)
        {
            result.XML = res;
            // This response is logged only at level 5 or higher, one level above the folder,
            // register and trash parsers.
            if (CloudClass.IniSettings.UseLog >= 5) {
                result.WriteLog();
            }
            try {
                // The list is cleared before parsing and must not be null; a null list throws
                // inside the try and is reported as -2006.
                terioRawDataBigenUploads.Clear();
                var xml = XElement.Parse(res);

                var query = from q in xml.Elements("row")
                            select new {
                                errorCode = q.Attribute("errorCode"),
                                zipId = q.Element("zip_identifier")
                            };
                result.WarningCount = 0;
                int temp1;
                foreach (var tRawDatafile in query) {
                    TerioRawDataBigenUpload terioRawDataBigenUploadFile = new TerioRawDataBigenUpload();
                    terioRawDataBigenUploads.Add(terioRawDataBigenUploadFile);
                    temp1 = -1;
                    int.TryParse((string)tRawDatafile.errorCode, out temp1);
                    terioRawDataBigenUploadFile.ErrorCode = temp1;
                    // A row without zip_identifier stores an empty string, not null.
                    terioRawDataBigenUploadFile.ZipId = tRawDatafile.zipId == null ? "" : (string)tRawDatafile.zipId;
                    if (terioRawDataBigenUploadFile.ErrorCode != 0)
                        result.WarningCount++;
                }
            } catch {
                result.ErrorCode = -2006;
            }

        }

        /// <summary>
        /// Rawdata分割アップロード
        /// </summary>
        /// <param name="chunkFile">分割ファイルパス</param>
        /// <param name="chunkNo">分割ファイル番号</param>
        /// <param name="totalChunks">分割ファイル総数</param>
        /// <param name="totalCheunkSize">分割ファイル合計サイズ</param>
        /// <param name="zipId">成果物ファイル識別データ</param>
        /// <returns></returns>
        public WebApiRetern RawDataUploadChunkFile(string chunkFile, long chunkNo, long totalChunks,
            long totalCheunkSize, string zipId)
        {
            WebApiRetern retern = new WebApiRetern();
            HttpWebResponse wRes = null;
            NameValueCollection nameValues;
            nameValues = new NameValueCollection();
            nameValues.Add("p", "pc");  //Windows指定
            nameValues.Add("method", "uploadChunkFile");
            // Only the file-name part of the chunk path is sent as chunk_file; the full path is
            // handed to AccesPageWithUpload together with the field name chunk_file.
            nameValues.Add("chunk_file", Path.GetFileName(chunkFile));
            // chunk_no, total_chunks and total_size go as decimal text, and total_size is the
            // combined size of all chunks rather than this chunk's size.
            nameValues.Add("chunk_no", chunkNo.ToString());
            nameValues.Add("total_chunks", totalChunks.ToString());
            nameValues.Add("total_size", totalCheunkSize.ToString());
            nameValues.Add("zip_identifier", zipId);
            // When the upload helper reports failure, the result it filled is returned at once and
            // wRes is not touched.
            if (!AccesPageWithUpload(nameValues, "api/api_rawdata.php", chunkFile, retern, ref wRes, "chunk_file")) {
                return retern;
            }
            retern.StatusCode = wRes.StatusCode;
            // No body is parsed: the outcome comes from the X-Teriocloud-Result header, turned
            // into RetCode by GetRetcode, while the HTTP status is kept separately.
            string headerResult = wRes.Headers["X-Teriocloud-Result"];
            retern.RetCode = GetRetcode(headerResult);
            if (retern.RetCode == 0 && CloudClass.IniSettings.UseLog >= 5) {
                retern.WriteLog();
            }
            // The response is closed here, so callers of this method never hold it open, unlike
            // RawDataDownloadChunkFile, which leaves its response to the caller.
            if (wRes != null)
                wRes.Close();
            return retern;
        }

        /// <summary>
        /// Rawdata分割アップロード確認
        /// </summary>
        /// <param name="chunkNo">チャンクファイルNo</param>
        /// <param name="chunkFileSize">チャンクファイルサイズ</param>
        /// <param name="zipId">成果物ファイル識別データ</param>
        /// <returns></returns>
        public WebApiRetern RawDataCheckUploadChunkFile(long chunkNo, long chunkFileSize, string zipId)
        {
            WebApiRetern retern = new WebApiRetern();
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "checkUploadChunkFile");
            fields.Add("chunk_no", chunkNo.ToString());
            // chunk_file_size is this one chunk's size, sent with chunk_no and zip_identifier; the
            // response body is not parsed, so only RetCode and ErrorCode carry the outcome.
            fields.Add("chunk_file_size", chunkFileSize.ToString());
            fields.Add("zip_identifier", zipId);
            string res = null;
            retern = AdminApiCall(fields, "api/api_rawdata.php", ref res);
            // The exception check comes before logging, so with _useException set a failing call
            // throws without reaching the log step below.
            if (_useException) {
                if (retern.ErrorCode != 0 || retern.RetCode != 0)
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            if (retern.RetCode == 0 && CloudClass.IniSettings.UseLog >= 5) {
                retern.WriteLog();
            }
            return retern;
        }

        /// <summary>
        /// Rawdata登録
        /// </summary>
        /// <param name="projectId">プロジェクトID</param>
        /// <param name="files">担当者生データファイル情報リスト</param>
        /// <param name="zipId">成果物ファイル識別データ</param>
        /// <param name="terioRawDataUploadFiles">担当者成果物登録リスト</param>
        /// <returns></returns>
        public WebApiRetern RawDataRegister(string projectId, List<RawDataUpload.TerioRawDataUploadFile> files,
            string zipId, List<RawDataUpload.TerioRawDataUploadFile> terioRawDataUploadFiles)
        {
            WebApiRetern retern = new WebApiRetern();
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "register");
            // project_cd and zip_identifier are sent once per call, while the file fields below
            // repeat per file.
            fields.Add("project_cd", projectId);
            fields.Add("zip_identifier", zipId);
            // Each file contributes three indexed fields; one file in group G1 and folder C1 named
            // a.dat sends group_cd[0]=G1, category_cd[0]=C1 and rawdata_name[0]=a.dat.
            for (int y = 0; y < files.Count; y++) {
                fields.Add("group_cd[" + y.ToString() + "]", files[y].GropuId);
                fields.Add("category_cd[" + y.ToString() + "]", files[y].FolderId);
                fields.Add("rawdata_name[" + y.ToString() + "]", files[y].FileName);
            }

            string res = null;
            retern = AdminApiCall(fields, "api/api_rawdata.php", ref res);
            if (retern.RetCode == 0) {
                // The server's reply is parsed into the separate list terioRawDataUploadFiles,
                // leaving the input list files untouched.
                GetRawDataUploadFile(res, retern, terioRawDataUploadFiles);
            }
            if (_useException) {
                if (retern.ErrorCode != 0 || retern.RetCode != 0)
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;
        }


        /// <summary>
        /// Rawdata登録結果のXMLデータを解析する
        /// </summary>
        /// <param name="res">XML文字列</param>
        /// <param name="result">結果データ</param>
        /// <param name="terioRawDataUploadFiles">取得した成果物ファイル情報一覧</param>
        private void GetRawDataUploadFile(string res, WebApiRetern result, 
            List<RawDataUpload.TerioRawDataUploadFile> terioRawDataUploadFiles)
        {
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4) {
                result.WriteLog();
            }
            try {
                // The output list is emptied first and must not be null, so a parse failure leaves
                // it empty and sets -2006.
                terioRawDataUploadFiles.Clear();
                var xml = XElement.Parse(res);

                var query = from q in xml.Elements("row")
                            select new {
                                // project_cd is read as an attribute of the row here, while
                                // group_cd, category_cd, rawdata_id and rawdata_name are child
                                // elements.
                                errorCode = q.Attribute("errorCode"),
                                projectId = q.Attribute("project_cd"),
                                groupId = q.Element("group_cd"),
                                folderId = q.Element("category_cd"),
                                rawDataId = q.Element("rawdata_id"),
                                rawDataName = q.Element("rawdata_name")
                            };
                result.WarningCount = 0;
                int temp1;
                foreach (var tRawDatafile in query) {
                    RawDataUpload.TerioRawDataUploadFile terioRawDataUploadFile
                        = new RawDataUpload.TerioRawDataUploadFile();
                    terioRawDataUploadFiles.Add(terioRawDataUploadFile);
                    temp1 = -1;
                    int.TryParse((string)tRawDatafile.errorCode, out temp1);
                    terioRawDataUploadFile.ErrorCode = temp1;
                    terioRawDataUploadFile.ProjectId = tRawDatafile.projectId == null ? "" : (string)tRawDatafile.projectId;
                    terioRawDataUploadFile.GropuId = tRawDatafile.groupId == null ? "" : (string)tRawDatafile.groupId;
                    terioRawDataUploadFile.FolderId = tRawDatafile.folderId == null ? "" : (string)tRawDatafile.folderId;
                    terioRawDataUploadFile.RawDataId = tRawDatafile.rawDataId == null ? "" : (string)tRawDatafile.rawDataId;
                    terioRawDataUploadFile.FileName = tRawDatafile.rawDataName == null ? "" : (string)tRawDatafile.rawDataName;
                    if (terioRawDataUploadFile.ErrorCode != 0)
                        result.WarningCount++;

                }
            } catch {
                result.ErrorCode = -2006;
            }

        }

        /// <summary>
        /// Rawdata分割ダウンロード許可受け取り
        /// </summary>
        /// <param name="rawDataId">生データ番号</param>
        /// <param name="terioRawDataBigenDownload">ダウンロード許可</param>
        /// <returns></returns>
        public WebApiRetern RawDataBeginDownloadChunkFile(string rawDataId,
            TerioRawDataBigenDownload terioRawDataBigenDownload)
        {
            WebApiRetern retern = new WebApiRetern();
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");
            fields.Add("method", "beginDownloadChunkFile");
            // Only the raw data id is sent; the reply gives the file size, from which the caller
            // can choose byte ranges for RawDataDownloadChunkFile.
            fields.Add("rawdata_id", rawDataId);
            string res = null;
            retern = AdminApiCall(fields, "api/api_rawdata.php", ref res);
            if (retern.RetCode == 0) {
                // The size is written into the caller's object, which must not be null; a null
                // object fails inside the parser and yields ErrorCode -2006.
                GetRawDataBeginDownloadChunkFile(res, retern, terioRawDataBigenDownload);
            }
            if (_useException) {
                if (retern.ErrorCode != 0 || retern.RetCode != 0)
                    throw new WebApiException(retern.ErrorStr, retern);
            }


            return retern;

        }

        /// <summary>
        /// Rawdata分割ダウンロード許可結果のXMLデータを解析する
        /// </summary>
        /// <param name="res">XML文字列</param>
        /// <param name="result">結果データ</param>
        /// <param name="terioRawDataBigenDownload">生データ情報</param>
        private void GetRawDataBeginDownloadChunkFile(string res, WebApiRetern result,
            TerioRawDataBigenDownload terioRawDataBigenDownload)
        {
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4) {
                result.WriteLog();
            }
            try {
                // Unlike the list parsers, nothing is cleared: each row overwrites RawDataSize, so
                // with several rows the last one wins and with none the previous value stays.
                var xml = XElement.Parse(res);
                var query = from folder in xml.Elements("row")
                            select new {
                                errorCode = folder.Attribute("errorCode"),
                                fileSize = folder.Element("file_size")
                            };
                result.WarningCount = 0;
                foreach (var folder in query) {
                    // The size stays a string, and a missing file_size element gives an empty
                    // string rather than zero.
                    terioRawDataBigenDownload.RawDataSize = folder.fileSize == null ? "" : (string)folder.fileSize;
                    if (terioRawDataBigenDownload.ErrorCode != 0)
                        result.WarningCount++;
                }
            } catch {
                result.ErrorCode = -2006;
            }

        }

        /// <summary>
        /// Rawdata分割ダウンロード
        /// </summary>
        /// <param name="rawDataId">生データ番号</param>
        /// <param name="rangeFrom">データ開始位置</param>
        /// <param name="rangeTo">データ終了位置</param>
        /// <param name="response">ダウンロードデータリポンス</param>
        /// <returns></returns>
        public WebApiRetern RawDataDownloadChunkFile(string rawDataId,  long rangeFrom,
            long rangeTo, ref HttpWebResponse response)
        {
            WebApiRetern retern = new WebApiRetern();
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");
            fields.Add("method", "downloadChunkFile");
            fields.Add("rawdata_id", rawDataId);
            // The byte range is sent as two form fields, byte_range_from and byte_range_to, rather
            // than as an HTTP Range header.
            fields.Add("byte_range_from", rangeFrom.ToString()); 
            fields.Add("byte_range_to", rangeTo.ToString());

            // AccesPage fills retern and hands the HTTP response back through the ref parameter;
            // it is not closed here, so the caller reads the chunk from it and is responsible for
            // closing it.
            AccesPage(fields, "api/api_rawdata.php", retern, ref response);
            if (CloudClass.IniSettings.UseLog >= 5) {
                retern.WriteLog();
            }
            // As with chunk upload, the result code comes from the X-Teriocloud-Result header, and
            // the body is left unread for the caller.
            string headerResult = response.Headers["X-Teriocloud-Result"];
            retern.RetCode = GetRetcode(headerResult);

            if (retern.RetCode == 0 && CloudClass.IniSettings.UseLog >= 5) {
                retern.WriteLog();
            }


            // No _useException check is made here, so a nonzero RetCode is returned, never thrown,
            // and the caller must test it before reading the response.
            return retern;
        }

        /// <summary>
        /// 生データ移動
        /// </summary>
        /// <param name="rawDataIds">生データ識別データ一覧</param>
        /// <param name="categoryIdFroms">移動前管理ID一覧</param>
        /// <param name="categoryIdTos">移動先管理ID一覧</param>
        /// <param name="retList_">成果物一覧データ</param>
        /// <returns></returns>
        public WebApiRetern MoveRawData(List<string> rawDataIds, List<string>  categoryIdFroms, List<string>  categoryIdTos,
            List<TerioRawData> retList_ = null)
        {
            // All three lists must have the same length, checked before any request is built, so
            // index i of each forms one move: rawdata_id[i] goes from category_cd_from[i] to
            // category_cd_to[i].
            if ((rawDataIds.Count() != categoryIdFroms.Count()) || (rawDataIds.Count() != categoryIdTos.Count()))
                throw new System.ArgumentException("Parameter Error. Dimention size error", "MoveRawData");
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "move");
            for (int y = 0; y < rawDataIds.Count; y++) {
                fields.Add("rawdata_id[" + y.ToString() + "]", rawDataIds[y]);
                fields.Add("category_cd_from[" + y.ToString() + "]", categoryIdFroms[y]);
                fields.Add("category_cd_to[" + y.ToString() + "]", categoryIdTos[y]);
            }
            string res = null;
            // The reply is handed to GetRawDataInfo with retList_, which defaults to null when the
            // caller does not pass a list.
            WebApiRetern retern = AdminApiCall(fields, "api/api_rawdata.php", ref res);
            if (retern.RetCode == 0) {
                GetRawDataInfo(res, retern, retList_);
            }
            if (_useException) {
                if (retern.ErrorCode != 0 || retern.RetCode != 0)
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;

        }

        /// <summary>
        /// 生データコピー
        /// </summary>
        /// <param name="rawDataIds">生データ識別データ一覧</param>
        /// <param name="categoryIdFroms">コピー前管理ID一覧</param>
        /// <param name="categoryIdTos">コピー先管理ID一覧</param>
        /// <param name="retList_">成果物一覧データ</param>
        /// <returns></returns>
        public WebApiRetern CopyRawData(List<string> rawDataIds, List<string> categoryIdFroms, List<string> categoryIdTos,
            List<TerioRawData> retList_ = null)
        {
            // Same length rule and field layout as MoveRawData; only the method name sent differs,
            // copy instead of move.
            if ((rawDataIds.Count() != categoryIdFroms.Count()) || (rawDataIds.Count() != categoryIdTos.Count()))
                throw new System.ArgumentException("Parameter Error. Dimention size error", "MoveRawData");
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "copy");
            for (int y = 0; y < rawDataIds.Count; y++) {
                fields.Add("rawdata_id[" + y.ToString() + "]", rawDataIds[y]);
                fields.Add("category_cd_from[" + y.ToString() + "]", categoryIdFroms[y]);
                fields.Add("category_cd_to[" + y.ToString() + "]", categoryIdTos[y]);
            }
            string res = null;
            WebApiRetern retern = AdminApiCall(fields, "api/api_rawdata.php", ref res);
            if (retern.RetCode == 0) {
                GetRawDataInfo(res, retern, retList_);
            }
            if (_useException) {
                if (retern.ErrorCode != 0 || retern.RetCode != 0)
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;
        }

        /// <summary>
        /// お知らせ文を調整する
        /// </summary>
        /// <param name="show">表示するのかどうか</param>
        /// <returns></returns>
        public List<Notice> AdjustNotice(bool show)
        {
            // Works on a copy of NoticeList, so removing entries never changes the stored list;
            // the Notice objects themselves are shared with it.
            List<Notice> noticeList2 = new List<Notice>(NoticeList);
            // TeraConsole notices and any notice whose Type is not an integer are dropped in every
            // case.
            noticeList2.RemoveAll(CheckNoticeTcm);
            // With show false only notices flagged as emergency survive; with show true every
            // notice that passed the first filter is kept.
            if (show == false)
                noticeList2.RemoveAll(CheckNoticeNotEmaergency);

            return noticeList2;
        }

        /// <summary>
        /// TeraConsoleのお知らせかどうかを調べる
        /// </summary>
        /// <param name="notice"></param>
        /// <returns></returns>
        static bool CheckNoticeTcm(Notice notice)
        {
            try {
                // Type must parse as an integer; null or text such as "abc" throws, and the catch
                // treats the notice as one to remove.
                int n = int.Parse(notice.Type);
                // Division binds tighter than &, so the hundreds part of Type is tested as bit
                // flags: 250 gives 2 and 2 & 2 is 2, so it is removed; 450 gives 4 and 4 & 2 is 0,
                // so it is kept; 650 gives 6 and is removed.
                if ((n / 100 & 2) == 2)
                    return true;
            } catch {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 緊急でないお知らせかどうかを調べる
        /// </summary>
        /// <param name="notice"></param>
        /// <returns></returns>
        static bool CheckNoticeNotEmaergency(Notice notice)
        {
            try {
                int n = int.Parse(notice.Type);
                // Bit 4 of the hundreds part marks an emergency: 450 gives 4 and is kept, while
                // 250 gives 2, where 2 & 4 is 0, and counts as not emergency.
                if ((n / 100 & 4) != 4)
                    return true;
            } catch {
                // An unparsable Type counts as not emergency, matching the TeraConsole check, so
                // such a notice survives neither filter.
                return true;
            }

            return false;
        }

        /// <summary>
        /// ゴミ箱一覧を取得する
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="retList">成果物一覧データ</param>
        /// <returns></returns>
        internal WebApiRetern GetTrashList(string projectID, ref List<Class_cls.Val_LViewFile> retList)
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "getTrashList");
            fields.Add("project_cd", projectID);
            string res = null;
            WebApiRetern retern = AdminApiCall(fields, "api/api_trash_box.php", ref res);
            // RetCode 800 is accepted alongside 0: the rows are parsed and, with _useException
            // set, no exception is thrown for it.
            if (retern.RetCode == 0 || retern.RetCode == 800) {
                GetApiTrashListPhp(res, retern, ref retList);
            }
            if (_useException) {
                if (retern.ErrorCode != 0 || (retern.RetCode != 0 && retern.RetCode != 800))
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;
        }

        /// <summary>
        /// ゴミ箱データ情報を格納する
        /// </summary>
        /// <param name="res">XML文字列</param>
        /// <param name="result">結果データ</param>
        /// <param name="retList">格納先</param>
        private void GetApiTrashListPhp(string res, WebApiRetern result, ref List<Class_cls.Val_LViewFile> retList)
        {
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4) {
                result.WriteLog();
            }
            // With a null list the XML is still stored and logged, but nothing is parsed.
            if (retList == null)
                return;
            try {
                var xml = XElement.Parse(res);
                // The list is cleared only after the XML parses, so malformed XML leaves the
                // earlier contents in place while ErrorCode becomes -2006.
                retList.Clear();
                var query = from q in xml.Elements("row")
                            select new {
                                errorCode = q.Attribute("errorCode"),
                                projectId = q.Element("project_cd"),
                                categoryCd = q.Element("category_cd"),
                                categoryNm = q.Element("category_nm"),
                                filId = q.Element("fil_id"),
                                filNm = q.Element("fil_nm"),
                                orgNm = q.Element("org_nm"),
                                filSize = q.Element("file_size"),
                                updateDate = q.Element("upd_date"),
                            };
                result.WarningCount = 0;
                string strData = string.Empty;
                foreach (var trashList in query) {
                    Class_cls.Val_LViewFile aList = new Class_cls.Val_LViewFile();
                    int.TryParse(trashList.errorCode.Value, out aList.ECode);
                    aList.FoldeID = trashList.categoryCd.Value;
                    aList.FolderPath = trashList.categoryNm == null ? string.Empty : trashList.categoryNm.Value;
                    aList.FileId = trashList.filId == null ? string.Empty : trashList.filId.Value;
                    aList.OrgFileNM = trashList.orgNm == null ? string.Empty : trashList.orgNm.Value;
                    // The display name starts equal to the original file name and is replaced
                    // below only for folder rows.
                    aList.DispFileNM = aList.OrgFileNM;
                    // FilePath joins folder and file with a slash: folder "A/B" and file "doc.txt"
                    // give "A/B/doc.txt", and a row with no org_nm keeps just "A/B".
                    aList.FilePath = String.IsNullOrEmpty(aList.OrgFileNM) ? aList.FolderPath : aList.FolderPath + "/" + aList.OrgFileNM;
                    aList.FileSize = 0;
                    aList.FSiz = string.Empty;
                    strData = trashList.filSize == null ? string.Empty : trashList.filSize.Value;
                    // A missing or non-numeric file_size leaves FileSize at 0, because TryParse
                    // writes 0 on failure.
                    long.TryParse(strData, out aList.FileSize);
                    // Size text uses whole kilobytes by integer division: 2048 bytes shows "2 KB",
                    // 1500 shows "1 KB", 1000 shows "0 KB", and a size of 0 leaves the text empty.
                    if (0 < aList.FileSize) {
                        aList.FSiz = (aList.FileSize / 1024).ToString() + " KB";
                    }
                    aList.FDate = string.Empty;
                    strData = trashList.updateDate == null ? string.Empty : trashList.updateDate.Value;
                    if (!string.IsNullOrEmpty(strData)) {
                        DateTime date;
                        // A date that is absent or fails to parse leaves FDate empty; a parsed one
                        // is rewritten with a 24-hour clock, and TryParse reads it using the
                        // current culture.
                        if (DateTime.TryParse(strData, out date)) {
                            aList.FDate = date.ToString("yyyy/MM/dd HH:mm:ss");
                        }
                    }
                    // A row with no fil_id is a folder row, marked "1", and a row with a file id
                    // is marked "0".
                    aList.LstClass = String.IsNullOrEmpty(aList.FileId) ? "1" : "0";
                    if (aList.LstClass == "1") {
                        strData = string.Empty;
                        // For folder rows the shown name is the last segment of the folder path,
                        // so "A/B/C" shows "C"; if that segment is empty, the org_nm value is
                        // kept.
                        strData = System.IO.Path.GetFileName(aList.FolderPath);
                        if (!string.IsNullOrEmpty(strData)) {
                            aList.OrgFileNM = strData;
                            aList.DispFileNM = aList.OrgFileNM;
                        }
                    }
                    // Every trash row gets the NEW state, with its label text taken from
                    // Class_MSG.msgLst.StateFile.
                    aList.FState_flg = CloudClass.ListViewFileState.NEW;
                    aList.FState = Class_MSG.msgLst.StateFile(aList.FState_flg);

                    if (aList.ECode != 0)
                        result.WarningCount++;
                    // The entry is added only after all its fields are set, so an exception in the
                    // middle of a row leaves no partial entry, unlike the folder parser.
                    retList.Add(aList);
                }
            } catch {
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// ゴミ箱データエラー情報を格納する
        /// </summary>
        /// <param name="res">XML文字列</param>
        /// <param name="result">結果データ</param>
        /// <param name="errorMessage">格納先</param>
        private void GetApiTrashErrorMessage(string res, WebApiRetern result, ref string errorMessage)
        {
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4) {
                result.WriteLog();
            }
            try {
                var xml = XElement.Parse(res);
                var query = from q in xml.Elements("row")
                            select new {
                                errorMessage = q.Element("error_message"),
                            };
                result.WarningCount = 0;
                string strData = string.Empty;
                // Every row counts as a warning whatever its content, and each one overwrites
                // errorMessage, so with several rows only the last message remains and with none
                // the caller's string is unchanged.
                foreach (var eMsg in query) {
                    // A row without error_message sets errorMessage to an empty string.
                    strData = eMsg.errorMessage == null ? string.Empty : eMsg.errorMessage.Value;
                    errorMessage = strData;

                    result.WarningCount++;
                }
            } catch {
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// ゴミ箱操作のエラーメッセージ
        /// </summary>
        /// <param name="RetCode"></param>
        string GetCustomErrorMessageTrash(int RetCode)
        {
            // Only codes 902, 903, 905 and 810 have their own messages; every other code,
            // including 800 and 0, falls through to the generic internal-error text.
            switch (RetCode) {
            case 902:
                return DalroVik.Properties.Resources.msg_AlreadyDeleted;
            case 903:
                return DalroVik.Properties.Resources.msg_AlreadyRestored;
            case 905:
                return DalroVik.Properties.Resources.msg_NoAccessInfo;
            case 810:
                return DalroVik.Properties.Resources.msg_TrashBox_DeleteLimitOver;
            default:
                break;
            }
            return DalroVik.Properties.Resources.errorInternal;
        }

        /// <summary>
        /// ゴミ箱から復元
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="categoryCd">管理ID</param>
        /// <param name="fileId">ファイルID</param>
        /// <param name="retList">成果物一覧データ</param>
        /// <returns></returns>
        internal WebApiRetern RecoverFromTrashBox(string projectID, List<string> categoryCd, List<string> fileId,
            ref List<Class_cls.Val_LViewFile> retList)
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "recoverFromTrashBox");
            fields.Add("project_cd", projectID);
            // fileId must hold at least as many entries as categoryCd, since both are read with
            // the same index. A folder is sent by category_cd with an empty fil_id, and a file by
            // fil_id with an empty category_cd: categoryCd ["C1","C2"] with fileId ["","F9"] sends
            // category_cd[0]=C1, fil_id[0]="", category_cd[1]="", fil_id[1]=F9.
            for (int y = 0; y < categoryCd.Count; y++) {
                fields.Add("category_cd[" + y.ToString() + "]", string.IsNullOrEmpty(fileId[y]) ? categoryCd[y] : string.Empty );
                fields.Add("fil_id[" + y.ToString() + "]", fileId[y]);
            }
            string res = null;
            WebApiRetern retern = AdminApiCall(fields, "api/api_trash_box.php", ref res);
            // 800 is parsed like success, so the list returned by the server is stored even when
            // the call reports that code.
            if (retern.RetCode == 0 || retern.RetCode == 800) {
                GetApiTrashListPhp(res, retern, ref retList);
            }
            // Any result for which NoError returns false gets a user-facing message chosen from
            // RetCode, so callers can show CustomErrorMessage without mapping codes themselves.
            if (retern == null || retern.NoError() == false) {
                retern.CustomErrorMessage = GetCustomErrorMessageTrash(retern.RetCode);
            }
            if (_useException) {
                // Only 0 and 800 are exempt from the exception, and the message is set first, so a
                // thrown WebApiException carries it in its result.
                if (retern.ErrorCode != 0 || (retern.RetCode != 0 && retern.RetCode != 800))
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;
        }

        /// <summary>
        /// ゴミ箱削除
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="categoryCd">管理ID</param>
        /// <param name="fileId">ファイルID</param>
        /// <param name="retList">成果物一覧データ</param>
        /// <returns></returns>
        internal WebApiRetern DeleteFromTrashBox(string projectID, List<string> categoryCd, List<string> fileId,
            ref List<Class_cls.Val_LViewFile> retList)
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("p", "pc");  //Windows指定
            fields.Add("method", "deleteFromTrashBox");
            fields.Add("project_cd", projectID);
            // Same field layout as RecoverFromTrashBox: a folder goes by category_cd, a file by
            // fil_id, and fileId must be at least as long as categoryCd.
            for (int y = 0; y < categoryCd.Count; y++) {
                fields.Add("category_cd[" + y.ToString() + "]", string.IsNullOrEmpty(fileId[y]) ? categoryCd[y] : string.Empty);
                fields.Add("fil_id[" + y.ToString() + "]", fileId[y]);
            }
            string res = null;
            WebApiRetern retern = AdminApiCall(fields, "api/api_trash_box.php", ref res);
            // The list from a partly completed delete is stored before the error handling below
            // runs.
            if (retern.RetCode == 0 || retern.RetCode == 800 || retern.RetCode == 810) {
                GetApiTrashListPhp(res, retern, ref retList);  // 800 一部削除、810 一部Delete件数制限以上
            }
            if (retern == null || retern.NoError() == false) {
                // A gateway timeout takes priority over the code-based message, so the timeout
                // text is shown whatever RetCode holds.
                if (retern.StatusCode == System.Net.HttpStatusCode.GatewayTimeout) {
                    retern.CustomErrorMessage = DalroVik.Properties.Resources.msg_TrashBox_Timeout;
                } else {
                    retern.CustomErrorMessage = GetCustomErrorMessageTrash(retern.RetCode);
                }
            }
            if (_useException) {
                // 810 is parsed above but not exempt here, so with _useException set a delete that
                // hits the limit still throws after its list is filled.
                if (retern.ErrorCode != 0 || (retern.RetCode != 0 && retern.RetCode != 800))
                    throw new WebApiException(retern.ErrorStr, retern);
            }
            return retern;
        }
    }

}
