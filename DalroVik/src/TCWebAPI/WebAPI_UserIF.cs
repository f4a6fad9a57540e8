/*
 * Calls to a document server's HTTP API that list registered documents, fetch thumbnails and photo
 * lists, and download documents or photos as zip archives unpacked into a folder the caller gives.
 * The list and thumbnail calls build a NameValueCollection, send it with AccesPage, read the
 * X-Teriocloud-Result header through GetRetcode, then unpack the zip body and parse or list its
 * entries. Document downloads instead run a prepare, ranged-chunk and finish sequence against
 * operation_takeout_by_range.php, write the chunks into one temporary zip, and extract it only
 * after AreZipEntriesInsideFolder accepts every entry path. Results return in a WebApiRetern, with
 * RetCode from the server header and ErrorCode for codes set here such as -2006 or -2999. The
 * shared CancelDownload flag and NoticeDownload callback let a caller stop ranged downloads and
 * follow their progress.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Threading;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Linq;
using Ionic.Zip;
using DalroVik.Properties;
/// ユーザAPI
namespace TCWebAPI
{   
    //WebAPIクラス
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// 閲覧登録しているドキュメント一覧（ユーザXML）を取得する
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="retList_">取得したフォルダ一覧・ファイル一覧のリスト</param>
        /// <returns>WebAPIの戻り値</returns>
        public WebApiRetern GetUserDocumentList(string projectId_, string folderId, List<TerioUserFile> retList_)
        {
            // The caller's list is emptied first so it holds only this call's results. A null list
            // is skipped here, but if the XML has any book element the later Add throws inside the
            // parsing try, and the call then ends with -2006.
            if (null != retList_)
            {
                retList_.Clear();
            }
            // Every early return below hands back this same instance, carrying whatever RetCode or
            // ErrorCode was set up to that point.
            WebApiRetern ret = new WebApiRetern();

            // プロジェクトIDが指定されていない場合は終了
            if (string.IsNullOrEmpty(projectId_))
            {
                // An empty or null project ID counts as success: no request is sent and the caller
                // gets an empty list with no error.
                ret.SetNoError();
                return ret;
            }

            // Both are declared outside the try so the finally block can close the response and
            // remove the extraction folder on every exit path, including the early returns.
            HttpWebResponse web_res = null;
            ZipInfo zip_info = null;
            try
            {
                // project_cd is always sent. category_cd is sent only when a folder ID is given,
                // so an empty folderId sends no category_cd key at all.
                NameValueCollection reqParam = new NameValueCollection();
                // プロジェクトID
                reqParam.Add("project_cd", projectId_);
                if (!string.IsNullOrEmpty(folderId))
                {
                    reqParam.Add("category_cd", folderId);
                }

                // アクセス
                if (AccesPage(reqParam, "api/api_get_documentList.php", ret, ref web_res, false, 0) == false)
                {
                    // AccesPage receives ret and the response by reference. When it reports
                    // failure, ret is returned as AccesPage left it, and any response it set is
                    // still closed by finally.
                    return ret;
                }

                //URLからのおかしな戻りを検査する
                string webret = web_res.Headers["X-Teriocloud-Result"];
                // GetRetcode turns the result header into a number, and any nonzero value ends the
                // call before the body is read. retHeader keeps the raw header text so the caller
                // can inspect it.
                ret.RetCode = GetRetcode(webret);
                ret.retHeader = webret;
                if (0 != ret.RetCode)
                {
                    return ret;
                }


                // 解凍
                zip_info = new ZipInfo();
                // ExtractZip fills zip_info with the extraction folder and entry names. A nonzero
                // result becomes ErrorCode, and the finally block still deletes the folder.
                ret.ErrorCode = ExtractZip(web_res, zip_info);
                if (0 != ret.ErrorCode)
                {
                    return ret;
                }

                // 解凍ファイルのファイル名は「documentList.xml」になっています。
                if (zip_info.EntryNames[0] != "documentList.xml")
                {
                    // Only the first entry is checked, and a different name gives -2009. On an
                    // archive with no entries, reading EntryNames[0] throws, and the outer catch
                    // records -2999.
                    ret.ErrorCode = -2009;  // 2809 no file
                    return ret;
                }

                // XMLの取得
                string work_str;
                // The whole XML file is read as UTF-8 while the extraction folder still exists,
                // because finally deletes that folder.
                using (StreamReader sr = new StreamReader(Path.Combine(zip_info.ExtractFolder,
                    zip_info.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    work_str = sr.ReadToEnd();
                }

                //xmlをリストに変換
                try
                {
                    // The raw XML is stored before parsing, so it stays on ret for logging even
                    // when parsing fails with -2006.
                    ret.XML = work_str;
                    if (CloudClass.IniSettings.UseLog >= 3)
                        ret.WriteLog(Resources.msg_GetFileList);
                    // XElement.Parse throws on malformed XML. The inner catch turns that into
                    // -2006 rather than the outer -2999.
                    XElement xml = XElement.Parse(work_str);
                    // Reset here, then counts the books whose errorCode attribute parses to a
                    // nonzero number.
                    ret.WarningCount = 0;
                    var contents =
                        from book in xml.Elements("book")
                        select new
                        {
                            // Each book child of the root becomes one anonymous record. errorCode
                            // and category_cd are attributes of book, the rest are child elements,
                            // and any that are missing are null.
                            errorCode = book.Attribute("errorCode"),
                            filid = book.Element("fileID"),
                            filbase = book.Element("base"),
                            annot = book.Element("annot"),
                            base_size = book.Element("base_size"),
                            annot_timestamp = book.Element("annot_timestamp"),
                            org_nm = book.Element("org_nm"),
                            fil_ext = book.Element("fil_extention"),
                            version_revision = book.Element("version_revision"),
                            category_cd = book.Attribute("category_cd")
                        };

                    foreach (var content in contents)
                    {
                        // The item goes into the list before its fields are filled, so the list
                        // keeps the order of the book elements in the XML.
                        TerioUserFile lock_file = new TerioUserFile();
                        retList_.Add(lock_file);
                        // A missing errorCode attribute casts to null, and a non-numeric one fails
                        // to parse; either way ErrorCode stays 0 and the book is not counted. For
                        // errorCode="12", ErrorCode becomes 12 and WarningCount rises by one.
                        int.TryParse((string)content.errorCode, out lock_file.ErrorCode);
                        // Missing elements become empty strings rather than null, so callers can
                        // read every field without null checks.
                        lock_file.FileId = content.filid == null ? "" : (string)content.filid;
                        lock_file.Base = content.filbase == null ? "" : (string)content.filbase;
                        lock_file.Annot = content.annot == null ? "" : (string)content.annot;
                        lock_file.BaseSize = content.base_size == null ? "" : (string)content.base_size;
                        lock_file.AnnotTimestamp = content.annot_timestamp == null ? "" : (string)content.annot_timestamp;
                        lock_file.FileExt = content.fil_ext == null ? "" : (string)content.fil_ext;
                        lock_file.VersionRevision = content.version_revision == null ? "" : (string)content.version_revision;
                        lock_file.OrgFileName = content.org_nm == null ? "" : (string)content.org_nm;
                        lock_file.FolderId = content.category_cd == null ? "" : (string)content.category_cd;
                        if (lock_file.ErrorCode != 0)
                        {
                            ret.WarningCount++;
                        }
                    }
                }
                catch
                {
                    ret.ErrorCode = -2006; //XMLファイルに異常な値が出力されました
                    return ret;
                }
                // Reached only when unpacking, the entry-name check and parsing have all
                // succeeded.
                ret.ErrorCode = 0;

            }
            catch
            {
                // Any other exception, from AccesPage, the header read, the unpacking or the file
                // read, ends here as -2999.
                ret.ErrorCode = -2999; // cannot open
                return ret;
            }
            finally
            {
                if (null != web_res)
                {
                    // Close runs on every exit once a response exists, including the error returns
                    // above.
                    web_res.Close();
                }
                // 一時フォルダを削除する
                if (null != zip_info)
                {
                    //	一時ファイル削除
                    DeleteFolderAndFile(zip_info.ExtractFolder);
                    // The extraction folder is deleted and dropped from tempPathList after every
                    // attempt that created zip_info, whether it succeeded or failed.
                    tempPathList.Remove(zip_info.ExtractFolder);
                }
            }
            return ret;
        }
        /// <summary>
        /// 閲覧登録しているドキュメント一覧（ユーザXML）を取得する
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="retList_">取得したフォルダ一覧・ファイル一覧のリスト</param>
        /// <returns>WebAPIの戻り値</returns>
        public WebApiRetern GetDocumentListAll(string projectId_, string groupCd_, List<TerioUserFile> retList_)
        {
            // As in GetUserDocumentList, a null list is skipped here but makes a later Add throw,
            // giving -2006.
            if (null != retList_)
            {
                retList_.Clear();
            }
            WebApiRetern ret = new WebApiRetern();

            // プロジェクトIDが指定されていない場合は終了
            if (string.IsNullOrEmpty(projectId_))
            {
                // An empty project ID again means success with no request sent.
                ret.SetNoError();
                return ret;
            }

            HttpWebResponse web_res = null;
            ZipInfo zip_info = null;
            try
            {
                NameValueCollection reqParam = new NameValueCollection();
                // method=listAll is what separates this request from GetUserDocumentList, which
                // sends no method key. The flow, error codes and parsing below match that method.
                reqParam.Add("method", "listAll");

                // プロジェクトID
                reqParam.Add("project_cd", projectId_);
                if (!string.IsNullOrEmpty(groupCd_))
                {
                    // group_cd is sent only when a group code is given. This method never sends
                    // category_cd.
                    reqParam.Add("group_cd", groupCd_);
                }
                // アクセス
                if (AccesPage(reqParam, "api/api_get_documentList.php", ret, ref web_res, false, 0) == false)
                {
                    // On AccesPage failure, ret is returned as AccesPage set it.
                    return ret;
                }

                //URLからのおかしな戻りを検査する
                string webret = web_res.Headers["X-Teriocloud-Result"];
                // A nonzero server result stops the call before unpacking, with the raw header
                // kept in retHeader.
                ret.RetCode = GetRetcode(webret);
                ret.retHeader = webret;
                if (0 != ret.RetCode)
                {
                    return ret;
                }


                // 解凍
                zip_info = new ZipInfo();
                // The extraction folder recorded in zip_info is removed in finally whatever
                // happens next.
                ret.ErrorCode = ExtractZip(web_res, zip_info);
                if (0 != ret.ErrorCode)
                {
                    return ret;
                }

                // 解凍ファイルのファイル名は「documentList.xml」になっています。
                if (zip_info.EntryNames[0] != "documentList.xml")
                {
                    // The first entry must be documentList.xml, otherwise -2009.
                    ret.ErrorCode = -2009;  // 2809 no file
                    return ret;
                }

                // XMLの取得
                string work_str;
                using (StreamReader sr = new StreamReader(Path.Combine(zip_info.ExtractFolder,
                    zip_info.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    work_str = sr.ReadToEnd();
                }

                //xmlをリストに変換
                try
                {
                    // The XML stays on ret even when the parse below fails.
                    ret.XML = work_str;
                    if (CloudClass.IniSettings.UseLog >= 3)
                        ret.WriteLog(Resources.msg_GetFileList);
                    // Malformed XML throws into the inner catch and gives -2006.
                    XElement xml = XElement.Parse(work_str);
                    ret.WarningCount = 0;
                    var contents =
                        from book in xml.Elements("book")
                        select new
                        {
                            errorCode = book.Attribute("errorCode"),
                            filid = book.Element("fileID"),
                            filbase = book.Element("base"),
                            annot = book.Element("annot"),
                            base_size = book.Element("base_size"),
                            annot_timestamp = book.Element("annot_timestamp"),
                            org_nm = book.Element("org_nm"),
                            fil_ext = book.Element("fil_extention"),
                            version_revision = book.Element("version_revision"),
                            category_cd = book.Attribute("category_cd")
                        };

                    foreach (var content in contents)
                    {
                        var lock_file = new TerioUserFile();
                        retList_.Add(lock_file);
                        // A missing or non-numeric errorCode leaves 0, so only parsable nonzero
                        // codes increase WarningCount.
                        int.TryParse((string)content.errorCode, out lock_file.ErrorCode);
                        lock_file.FileId = content.filid == null ? "" : (string)content.filid;
                        lock_file.Base = content.filbase == null ? "" : (string)content.filbase;
                        lock_file.Annot = content.annot == null ? "" : (string)content.annot;
                        lock_file.BaseSize = content.base_size == null ? "" : (string)content.base_size;
                        lock_file.AnnotTimestamp = content.annot_timestamp == null ? "" : (string)content.annot_timestamp;
                        lock_file.FileExt = content.fil_ext == null ? "" : (string)content.fil_ext;
                        lock_file.VersionRevision = content.version_revision == null ? "" : (string)content.version_revision;
                        lock_file.OrgFileName = content.org_nm == null ? "" : (string)content.org_nm;
                        // category_cd comes from an attribute of book, unlike the element-based
                        // fields above it.
                        lock_file.FolderId = content.category_cd == null ? "" : (string)content.category_cd;
                        if (lock_file.ErrorCode != 0)
                        {
                            ret.WarningCount++;
                        }
                    }
                }
                catch
                {
                    ret.ErrorCode = -2006; //XMLファイルに異常な値が出力されました
                    return ret;
                }
                // Success is reported only after every book was added.
                ret.ErrorCode = 0;
            }
            catch
            {
                // Exceptions outside the XML conversion end as -2999.
                ret.ErrorCode = -2999; // cannot open
                return ret;
            }
            finally
            {
                if (null != web_res)
                {
                    web_res.Close();
                }
                // 一時フォルダを削除する
                if (null != zip_info)
                {
                    //	一時ファイル削除
                    DeleteFolderAndFile(zip_info.ExtractFolder);
                    // Temporary extraction output is cleaned up on every path that created
                    // zip_info.
                    tempPathList.Remove(zip_info.ExtractFolder);
                }
            }
            return ret;
        }

        /// <summary>
        /// Fetches thumbnails either for one file or for a project folder. The zip body is
        /// extracted into rootFolder_, and the archive's entry names are returned through
        /// thumbList_.
        /// </summary>
        public WebApiRetern GetUserThumnail(string rootFolder_, string projectId_, string folderId, string fileId_, List<string> thumbList_)
        {
            if (null != thumbList_)
            {
                thumbList_.Clear();
            }
            WebApiRetern ret = new WebApiRetern();

            // プロジェクトIDが指定されていない場合は終了
            if (string.IsNullOrEmpty(projectId_))
            {
                ret.SetNoError();
                return ret;
            }

            HttpWebResponse web_res = null;
            ZipInfo zip_info = null;
            try
            {
                NameValueCollection reqParam = new NameValueCollection();
                // A file ID takes priority: when one is given, only fil_id is sent. project_cd and
                // category_cd are left out even though projectId_ had to be non-empty to get this
                // far.
                if (!string.IsNullOrEmpty(fileId_))
                {
                    reqParam.Add("fil_id", fileId_);
                }
                else
                {
                    // プロジェクトID
                    reqParam.Add("project_cd", projectId_);
                    if (!string.IsNullOrEmpty(folderId))
                    {
                        reqParam.Add("category_cd", folderId);
                    }
                }

                // アクセス
                if (AccesPage(reqParam, "api/api_get_thumbnail.php", ret, ref web_res, false, 0) == false)
                {
                    return ret;
                }

                //URLからのおかしな戻りを検査する
                string webret = web_res.Headers["X-Teriocloud-Result"];
                ret.RetCode = GetRetcode(webret);
                ret.retHeader = webret;
                // Result 917 is the zero-items case. It is mapped to success, so the call goes on
                // to unpack the body.
                if (917 == ret.RetCode)
                {
                    //917:0件の場合
                    ret.RetCode = 0;
                }

                if (0 != ret.RetCode)
                {
                    return ret;
                }

                // 解凍
                zip_info = new ZipInfo();
                // This ExtractZip overload is given rootFolder_. Unlike the list methods, finally
                // here deletes nothing, so whatever was extracted stays for the caller.
                ret.ErrorCode = ExtractZip(web_res, zip_info, rootFolder_);
                if (0 != ret.ErrorCode)
                {
                    return ret;
                }
                // Entry names are copied as they appear in the archive. A null thumbList_ throws
                // here, and the call ends as -2999.
                foreach (string name in zip_info.EntryNames)
                {
                    thumbList_.Add(name);
                }
                ret.ErrorCode = 0;
                // The log entry is written only after a successful extraction.
                if (CloudClass.IniSettings.UseLog >= 3)
                    ret.WriteLog(Resources.msg_GetThumbnail);
            }
            catch
            {
                // Any exception, including from ExtractZip or the list, becomes -2999, and finally
                // still closes the response.
                ret.ErrorCode = -2999; // cannot open
                return ret;
            }
            finally
            {
                if (null != web_res)
                {
                    web_res.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Batch variant. It sends project_cd, category_cd and one indexed fil_id key per requested
        /// file, so two IDs give fil_id[0] and fil_id[1].
        /// </summary>
        public WebApiRetern GetUserThumnail(string rootFolder_, string projectId_, string folderId, List<string> fileIds_, List<string> thumbList_)
        {
            if (null != thumbList_)
            {
                thumbList_.Clear();
            }
            WebApiRetern ret = new WebApiRetern();

            // プロジェクトIDが指定されていない場合は終了
            if (string.IsNullOrEmpty(projectId_))
            {
                ret.SetNoError();
                return ret;
            }

            HttpWebResponse web_res = null;
            ZipInfo zip_info = null;
            try
            {
                NameValueCollection reqParam = new NameValueCollection();

                // プロジェクトID
                reqParam.Add("project_cd", projectId_);
                // category_cd is added even when folderId is null or empty, unlike the single-file
                // overload.
                reqParam.Add("category_cd", folderId);
                // A null fileIds_ throws from Count() and ends in the catch as -2999. An empty
                // list sends no fil_id keys.
                for (int i = 0; i < fileIds_.Count(); i++)
                {
                    reqParam.Add("fil_id[" + i + "]", fileIds_[i]);
                }

                // アクセス
                if (AccesPage(reqParam, "api/api_get_thumbnail.php", ret, ref web_res, false, 0) == false)
                {
                    return ret;
                }

                //URLからのおかしな戻りを検査する
                string webret = web_res.Headers["X-Teriocloud-Result"];
                ret.RetCode = GetRetcode(webret);
                ret.retHeader = webret;
                // As in the single-file overload, 917 means no thumbnails and is treated as
                // success.
                if (917 == ret.RetCode)
                {
                    //917:0件の場合
                    ret.RetCode = 0;
                }

                if (0 != ret.RetCode)
                {
                    return ret;
                }

                // 解凍
                zip_info = new ZipInfo();
                // Extraction goes into rootFolder_, and nothing here removes it afterwards.
                ret.ErrorCode = ExtractZip(web_res, zip_info, rootFolder_);
                if (0 != ret.ErrorCode)
                {
                    return ret;
                }
                // thumbList_ receives the archive entry names in archive order.
                foreach (string name in zip_info.EntryNames)
                {
                    thumbList_.Add(name);
                }
                ret.ErrorCode = 0;
                if (CloudClass.IniSettings.UseLog >= 3)
                    ret.WriteLog(Resources.msg_GetThumbnail);
            }
            catch
            {
                ret.ErrorCode = -2999; // cannot open
                return ret;
            }
            finally
            {
                if (null != web_res)
                {
                    web_res.Close();
                }
            }

            return ret;
        }
        public WebApiRetern GetSynchroList(string projectCd_, string groupCd_, string categoryCd_, string searchDirectory_, string fil_id, List<SynchroDocument> docList_)
        {
            return new WebApiRetern();
        }
        /// <summary>
        /// Downloads each SyncFile by byte ranges. prepareTakeoutByRange returns a cache name and
        /// total size in headers, takeoutByRange requests fetch chunks into one temp zip,
        /// finishTakeoutByRange closes the sequence, and the zip is extracted into rootFolder_.
        /// Each finished file is appended to retFiles_. The first failure returns at once, and
        /// files already handled stay in the list.
        /// </summary>
        public WebApiRetern GetFleByRange(string rootFolder_, string projectId_, List<SyncFile> files_, List<TerioFile> retFiles_, bool takeCost = false)
        {
            // The retry budget is read once for all files. A loop fails when fileErr exceeds it,
            // so a budget of 3 allows four attempts: after the fourth failure fileErr is 4 and the
            // next pass returns -2017.
            int errorCount = Class_fuc.GetChunkDownloadRetryCount();
            WebApiRetern ret = new WebApiRetern();

            foreach (SyncFile syncFile in files_)
            {
                // fileErr is shared by the prepare loop and every chunk of this file, and is reset
                // only before the finish loop. Failures during preparation therefore leave fewer
                // retries for the chunks.
                int fileErr = 0;

                WebHeaderCollection hedder = null;
                NameValueCollection parameter = new NameValueCollection();
                string strret = null;
                // ダウンロード準備
                while (true)
                {
                    // -2017 with its own message tells the caller which of the three phases ran
                    // out of retries.
                    if (fileErr > errorCount)
                    {
                        ret.ErrorCode = -2017;
                        ret.CustomErrorMessage = Resources.error_DownloadPreparation;
                        return ret;
                    }
                    // When cancelled, hedder stays null only if cancellation was seen before the
                    // first prepare call; the check below turns that case into -2019's neighbour
                    // -2999 rather than the cancel code.
                    if (CancelDownload)
                    {
                        break;
                    }
                    parameter.Clear();
                    parameter.Add("p", "pc");
                    parameter.Add("method", "prepareTakeoutByRange");
                    parameter.Add("fileId", syncFile.FileId);
                    parameter.Add("withMemo", "0");
                    hedder = new WebHeaderCollection();
                    // AdminApiCall replaces ret and fills hedder with the response headers. Only
                    // RetCode 0 counts as prepared; anything else waits one second and retries.
                    ret = AdminApiCall(parameter, "operation/operation_takeout_by_range.php", ref strret, ref hedder, true);
                    // At log level 5 or higher, the raw response text is logged with each prepare
                    // attempt.
                    if (CloudClass.IniSettings.UseLog >= 5)
                    {
                        ret.XML = strret;
                        ret.WriteLog("");
                    }
                    if (0 == ret.RetCode)
                    {
                        break;
                    }
                    else
                    {
                        Thread.Sleep(1000);
                        fileErr++;
                    }
                }
                if (hedder == null)
                {
                    ret.ErrorCode = -2999;
                    return ret;
                }
                // GetHederStrValue receives the cache-name header and the key cacheName. Its
                // result names both the local temp zip and the cacheName parameter of every chunk
                // request, which ties the chunks to the prepared file.
                string cname = hedder["X-Teriocloud-CacheName"];
                string cacheName = GetHederStrValue(cname, "cacheName");

                //一時フォルダ
                string zipPath = Path.Combine(GetTerioRandomFolderName(), cacheName);
                string fsize = hedder["X-Teriocloud-FileSize"];
                // The size header is read the same way with the key fileSize.
                string downloadSize = GetHederStrValue(fsize, "fileSize");
                long fileSize = 0;
                // An absent or non-numeric size gives 0. Then no chunk is requested, and the zip
                // written is empty.
                if (long.TryParse(downloadSize, out fileSize) == false)
                {
                    fileSize = 0;
                }
                // Chunk example: with chunkSize 1048576 and fileSize 2500000 the ranges are
                // 0-1048575, 1048576-2097151 and 2097152-2499999. endByte is capped at fileSize,
                // and the request sends endByte - 1 because rangeTo is inclusive.
                long chunkSize = Class_fuc.GetChunkDownloadSize();
                long beginByte = 0;
                long endByte = 0;
                // FileMode.Create truncates any existing file at this path. Chunks are appended in
                // order through this one stream, which finally disposes before extraction opens
                // the file.
                FileStream fs = new FileStream(zipPath, FileMode.Create, FileAccess.Write);
                try
                {
                    while (beginByte < fileSize)
                    {
                        if (CancelDownload)
                        {
                            break;
                        }
                        // A new response is obtained for each chunk and closed once its body has
                        // been copied.
                        HttpWebResponse web_res = null;
                        endByte = beginByte + chunkSize;
                        if (endByte > fileSize) endByte = fileSize;
                        while (true)
                        {
                            // Any response still held is closed before giving up with -2017.
                            if (fileErr > errorCount)
                            {
                                if (null != web_res)
                                {
                                    web_res.Close();
                                }
                                ret.ErrorCode = -2017;
                                ret.CustomErrorMessage = Resources.error_DownloadImplementation;
                                return ret;
                            }
                            if (CancelDownload)
                            {
                                if (null != web_res)
                                {
                                    web_res.Close();
                                }
                                break;
                            }
                            parameter.Clear();
                            parameter.Add("p", "pc");
                            parameter.Add("method", "takeoutByRange");
                            parameter.Add("fileId", syncFile.FileId);
                            parameter.Add("withMemo", "0");
                            parameter.Add("cacheName", cacheName);
                            parameter.Add("rangeFrom", beginByte.ToString());
                            parameter.Add("rangeTo", (endByte - 1).ToString());
                            // A false result from AccesPage closes any response and retries after
                            // one second. A response whose result header reads as an error is
                            // handled the same way below.
                            bool accessPage = AccesPage(parameter,
                                "operation/operation_takeout_by_range.php", ret, ref web_res, false, 0);

                            if (CloudClass.IniSettings.UseLog >= 5)
                            {
                                ret.WriteLog("");
                            }

                            if (accessPage == false)
                            {
                                if (null != web_res)
                                {
                                    web_res.Close();
                                }
                                // 失敗の場合リトライ
                                Thread.Sleep(1000);
                                fileErr++;
                                continue;
                            }

                            //戻り値からエラー確認
                            hedder = new WebHeaderCollection();
                            string webret = web_res.Headers["X-Teriocloud-Result"];
                            ret.RetCode = GetRetcode(webret);
                            // IsError decides success here, whereas the prepare and finish loops
                            // compare RetCode with 0.
                            if (!ret.IsError())
                            {
                                break;
                            }

                            if (null != web_res)
                            {
                                web_res.Close();
                            }
                            Thread.Sleep(1000);
                            fileErr++;
                        }

                        // モジュールを取得する
                        System.IO.Stream st = web_res.GetResponseStream();
                        // The body is copied in 1024-byte reads until Read returns 0.
                        // NoticeDownload is told each read size, including that final 0, so a
                        // progress handler can add up the values.
                        int readSize = 0;
                        byte[] by = new byte[1024];
                        int rsize = 0;
                        int count = 0;
                        do
                        {
                            // Cancelling mid-chunk stops the copy. The bytes already read still
                            // count in readSize and advance beginByte.
                            if (CancelDownload)
                            {
                                break;
                            }
                            rsize = st.Read(by, 0, by.Length);
                            if (null != NoticeDownload)
                            {
                                NoticeDownload(rsize);
                            }
                            fs.Write(by, 0, rsize);
                            count++;
                            readSize += rsize;
                        } while (rsize != 0);
                        st.Close();
                        // The chunk response is closed before the next range is requested.
                        web_res.Close();
                        // The next range starts after the bytes actually read, so a short
                        // response body makes the next request start at the first missing byte.
                        if (readSize == 0)
                        {
                            // An empty body counts as a failed attempt. Repeated empty chunks
                            // leave beginByte unchanged but use up the retry budget, so the inner
                            // loop eventually returns -2017.
                            fileErr++;
                        }
                        beginByte += readSize;
                    }

                    // 切り出し終了の合図
                    fileErr = 0;
                    // The finish call gets its own full retry budget because fileErr was just
                    // reset to 0.
                    while (true)
                    {
                        if (fileErr > errorCount)
                        {
                            ret.ErrorCode = -2017;
                            ret.CustomErrorMessage = Resources.error_DownloadingRetrying;
                            return ret;
                        }
                        if (CancelDownload)
                        {
                            break;
                        }
                        parameter.Clear();
                        parameter.Add("p", "pc");
                        parameter.Add("method", "finishTakeoutByRange");
                        parameter.Add("fileId", syncFile.FileId);
                        // takeCost adds updTakeoutFlg=1 to the finish call. SetUpdTakeoutFlg sends
                        // the same finish request with that flag as a separate call.
                        if (takeCost)
                        {
                            parameter.Add("updTakeoutFlg", "1");
                        }
                        strret = null;
                        hedder = new WebHeaderCollection();
                        // ret is replaced by the finish result, and only RetCode 0 ends the loop.
                        ret = AdminApiCall(parameter, "operation/operation_takeout_by_range.php", ref strret, ref hedder, true);
                        if (CloudClass.IniSettings.UseLog >= 5)
                        {
                            ret.XML = strret;
                            ret.WriteLog("");
                        }
                        if (0 == ret.RetCode)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(1000);
                            fileErr++;
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // The stream is closed on every path, so the file is released before the
                    // cancel branch deletes it or extraction reads it.
                    fs.Dispose();
                }

                if (CancelDownload)
                {
                    // -2019 marks cancellation. The partial zip is deleted, and a failed delete is
                    // ignored so the cancel result is still returned.
                    ret.ErrorCode = -2019;
                    try
                    {
                        File.Delete(zipPath);
                    }
                    catch
                    {
                    }
                    return ret;
                }

                // 解凍
                ZipFile zip = null;
                try
                {
                    // Entry names are decoded as Shift_JIS. All entry paths are checked before
                    // anything is extracted, so a rejected archive writes nothing into
                    // rootFolder_.
                    zip = new ZipFile(zipPath, Encoding.GetEncoding("Shift_JIS"));
                    if (!AreZipEntriesInsideFolder(zip, rootFolder_))
                    {
                        ret.ErrorCode = -2008; //解凍に失敗しました。
                        return ret;
                    }
                    // OverwriteSilently replaces existing files under rootFolder_ without
                    // prompting.
                    zip.ExtractAll(rootFolder_, ExtractExistingFileAction.OverwriteSilently);
                }
                catch
                {
                    ret.ErrorCode = -2008; //解凍に失敗しました。
                    return ret;
                }
                finally
                {
                    if (null != zip)
                    {
                        zip.Dispose();
                    }
                    try
                    {
                        // The temp zip is deleted whether extraction succeeded or failed.
                        File.Delete(zipPath);
                    }
                    catch
                    {
                    }
                }
                // The result item is built from the requested SyncFile, not from the archive
                // contents. DisplayName takes the SyncFile's FileName.
                var retfile = new TerioFile();
                retFiles_.Add(retfile);
                retfile.FileId = syncFile.FileId;
                retfile.FolderId = syncFile.FolderId;
                retfile.DisplayName = syncFile.FileName;
            }

            // With an empty files_, the fresh WebApiRetern is returned unchanged. Otherwise ret
            // holds the last file's finish-call result.
            return ret;
        }
        /// <summary>
        /// Raw-data variant of the ranged download. RawDataBeginDownloadChunkFile supplies the size
        /// and RawDataDownloadChunkFile fetches each range, with no finish call. Writing,
        /// cancellation, extraction and result items follow GetFleByRange.
        /// </summary>
        public WebApiRetern GetFleByRangeRawData(string rootFolder_, string projectId_, List<SyncFile> files_, List<TerioFile> retFiles_)
        {
            WebApiRetern ret = new WebApiRetern();

            foreach (SyncFile syncFile in files_)
            {
                WebAPI.TerioRawDataBigenDownload beginRet = new WebAPI.TerioRawDataBigenDownload();
                // Any nonzero RetCode from the begin call stops the whole batch with -2999. Files
                // handled earlier stay in retFiles_.
                ret = RawDataBeginDownloadChunkFile(syncFile.FileId, beginRet);
                if (0 != ret.RetCode)
                {
                    ret.ErrorCode = -2999;
                    return ret;
                }
                //一時フォルダ
                string zipPath = Path.Combine(GetTerioRandomFolderName(), syncFile.FileId + ".zip");
                // The temp zip is named after the file ID inside a folder from
                // GetTerioRandomFolderName. A missing or non-numeric RawDataSize means 0 bytes and
                // no chunk requests.
                long fileSize = 0;
                if (long.TryParse(beginRet.RawDataSize, out fileSize) == false)
                {
                    fileSize = 0;
                }
                long chunkSize = Class_fuc.GetChunkDownloadSize();
                // Unlike GetFleByRange, the retry budget and fileErr are set for each file, so
                // every file starts with the full budget.
                int errorCount = Class_fuc.GetChunkDownloadRetryCount();
                int fileErr = 0;

                long beginByte = 0;
                long endByte = 0;
                FileStream fs = new FileStream(zipPath, FileMode.Create, FileAccess.Write);
                try
                {
                    while (beginByte < fileSize)
                    {
                        if (CancelDownload)
                        {
                            break;
                        }
                        HttpWebResponse web_res = null;
                        endByte = beginByte + chunkSize;
                        if (endByte > fileSize) endByte = fileSize;
                        while (true)
                        {
                            // As in GetFleByRange, a failed response is closed before the
                            // retry, so none is left open when retries run out.
                            if (fileErr > errorCount)
                            {
                                ret.ErrorCode = -2017;
                                ret.CustomErrorMessage = Resources.error_DownloadImplementation;
                                return ret;
                            }
                            if (CancelDownload)
                            {
                                break;
                            }
                            // rangeTo is passed as endByte - 1, inclusive like the takeoutByRange
                            // requests, and success here is RetCode 0.
                            ret = RawDataDownloadChunkFile(syncFile.FileId, beginByte, endByte - 1, ref web_res);
                            if (0 == ret.RetCode)
                            {
                                break;
                            }
                            if (null != web_res)
                            {
                                web_res.Close();
                            }
                            Thread.Sleep(1000);
                            fileErr++;
                        }

                        // モジュールを取得する
                        System.IO.Stream st = web_res.GetResponseStream();
                        int readSize = 0;
                        // Same copy loop as GetFleByRange: 1024-byte reads until Read returns 0,
                        // each size reported to NoticeDownload.
                        byte[] by = new byte[1024];
                        int rsize = 0;
                        int count = 0;
                        do
                        {
                            if (CancelDownload)
                            {
                                break;
                            }
                            rsize = st.Read(by, 0, by.Length);
                            if (null != NoticeDownload)
                            {
                                NoticeDownload(rsize);
                            }
                            fs.Write(by, 0, rsize);
                            count++;
                            readSize += rsize;
                        } while (rsize != 0);
                        st.Close();
                        web_res.Close();
                        // An empty chunk counts against the shared budget of this file, so a
                        // stalled range ends in -2017.
                        if (readSize == 0)
                        {
                            fileErr++;
                        }
                        beginByte += readSize;
                    }
                }
                catch
                {
                }
                finally
                {
                    fs.Dispose();
                }

                // Cancellation returns -2019 after deleting the partial zip.
                if (CancelDownload)
                {
                    ret.ErrorCode = -2019;
                    try
                    {
                        File.Delete(zipPath);
                    }
                    catch
                    {
                    }
                    return ret;
                }

                // 解凍
                ZipFile zip = null;
                try
                {
                    // Shift_JIS entry names and the path check before extraction, as in
                    // GetFleByRange.
                    zip = new ZipFile(zipPath, Encoding.GetEncoding("Shift_JIS"));
                    if (!AreZipEntriesInsideFolder(zip, rootFolder_))
                    {
                        ret.ErrorCode = -2008; //解凍に失敗しました。
                        return ret;
                    }
                    zip.ExtractAll(rootFolder_, ExtractExistingFileAction.OverwriteSilently);
                }
                catch
                {
                    ret.ErrorCode = -2008; //解凍に失敗しました。
                    return ret;
                }
                finally
                {
                    if (null != zip)
                    {
                        zip.Dispose();
                    }
                    try
                    {
                        // The temp zip is removed on success and on failure alike.
                        File.Delete(zipPath);
                    }
                    catch
                    {
                    }
                }
                // The result item comes from the SyncFile request data.
                var retfile = new TerioFile();
                retFiles_.Add(retfile);
                retfile.FileId = syncFile.FileId;
                retfile.FolderId = syncFile.FolderId;
                retfile.DisplayName = syncFile.FileName;
            }

            return ret;
        }
        /// <summary>
        /// Sends finishTakeoutByRange with updTakeoutFlg=1 for one file, outside any download. A
        /// nonzero RetCode also sets ErrorCode to -2999, so callers checking either field see the
        /// failure.
        /// </summary>
        public WebApiRetern SetUpdTakeoutFlg(string fileId)
        {
            WebApiRetern ret = new WebApiRetern();
            NameValueCollection parameter = new NameValueCollection();
            parameter.Clear();
            parameter.Add("p", "pc");
            parameter.Add("method", "finishTakeoutByRange");
            parameter.Add("fileId", fileId);
            parameter.Add("updTakeoutFlg", "1");
            string strret = null;
            WebHeaderCollection hedder = new WebHeaderCollection();
            // The response headers and text are collected but not read afterwards; only RetCode is
            // used.
            ret = AdminApiCall(parameter, "operation/operation_takeout_by_range.php", ref strret, ref hedder, true);
            if (0 != ret.RetCode)
            {
                ret.ErrorCode = -2999;
            }
            return ret;
        }

        /// <summary>
        /// Checks every entry path before extraction. The root is made absolute with a trailing
        /// separator, each entry name is combined with it and normalized, and the result must start
        /// with the root. With root C:\out\, the entry ../x.txt normalizes to C:\x.txt and is
        /// rejected, and the trailing separator stops C:\out2\x.txt from matching C:\out. A null or
        /// empty rootFolder_ means the current directory, and the comparison ignores case.
        /// </summary>
        private static bool AreZipEntriesInsideFolder(ZipFile zip_, string rootFolder_)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(rootFolder_) ? "." : rootFolder_);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            foreach (ZipEntry entry in zip_)
            {
                string fullPath = Path.GetFullPath(Path.Combine(root, entry.FileName));
                if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ドキュメント情報取得のダウンロード呼び出し
        /// </summary>
        /// <param name="rootFolder_">ドキュメントの解凍先ルートフォルダ</param>
        /// <param name="projectId_">ドキュメントが属するプロジェクトID</param>
        /// <param name="files_">取得したいドキュメントのリスト</param>
        /// <param name="retFiles_">取得したファイルのリスト</param>
        /// <returns>WebAPIの結果</returns>
        public WebApiRetern GetFile(string rootFolder_, string projectId_, List<SyncFile> files_, List<TerioFile> retFiles_, bool takeCost = false)
        {
            // Forwards unchanged to GetFleByRange, so retries, cancellation, the takeCost flag and
            // extraction all follow that method.
            return GetFleByRange(rootFolder_, projectId_, files_, retFiles_, takeCost);
        }
        /// <summary>
        /// ドキュメント情報取得のダウンロード呼び出し
        /// </summary>
        /// <param name="rootFolder_">ドキュメントの解凍先ルートフォルダ</param>
        /// <param name="projectId_">ドキュメントが属するプロジェクトID</param>
        /// <param name="files_">取得したいドキュメントのリスト</param>
        /// <param name="retFiles_">取得したファイルのリスト</param>
        /// <returns>WebAPIの結果</returns>
        public WebApiRetern GetFileRawData(string rootFolder_, string projectId_, List<SyncFile> files_, List<TerioFile> retFiles_)
        {
            // Forwards unchanged to GetFleByRangeRawData, which makes no finish call and takes no
            // takeCost flag.
            return GetFleByRangeRawData(rootFolder_, projectId_, files_, retFiles_);
        }
        /// <summary>
        /// 写真資料リストXML取得
        /// </summary>
        /// <param name="rootFolder_">写真資料解凍先ルートフォルダ</param>
        /// <param name="projectId_">写真資料が属するプロジェクトID</param>
        /// <param name="retList_">取得した写真のリスト</param>
        /// <returns>WebAPIの結果</returns>
        public WebApiRetern GetPhotoList(string rootFolder_, string projectId_, string fileId_, List<PhotoFile> retList_)
        {
            // Lists photos as PhotoFile items parsed from photoList.xml. The list is cleared
            // first, and as in the document list methods, an empty project ID returns success
            // without a request.
            if (null != retList_)
            {
                retList_.Clear();
            }
            WebApiRetern ret = new WebApiRetern();

            // プロジェクトIDが指定されていない場合は終了
            if (string.IsNullOrEmpty(projectId_))
            {
                ret.SetNoError();
                return ret;
            }

            HttpWebResponse web_res = null;
            ZipInfo zip_info = null;
            try
            {
                NameValueCollection reqParam = new NameValueCollection();
                // 取得する写真資料.ファイルのフルパスのみを選択してください。パスはhttp通信のため[\]ではなく、[/]を使用して入力してください。
                // 指定がない場合は、写真資料フォルダ直下のファイルを対象とします。直下のフォルダ内のフォルダ、ファイルは取得しません。
                reqParam.Add("type", "file");
                // プロジェクトID
                reqParam.Add("mpr_id", projectId_);
                // photoDirectory is the given path with a dot in front, so "/site/a" becomes
                // "./site/a". A null or empty fileId_ sends just ".". The project ID goes out as
                // mpr_id here rather than project_cd.
                reqParam.Add("photoDirectory", "." + fileId_);

                // アクセス
                if (AccesPage(reqParam, "api/api_get_photoList.php", ret, ref web_res, false, 0) == false)
                {
                    return ret;
                }

                //URLからのおかしな戻りを検査する
                string webret = web_res.Headers["X-Teriocloud-Result"];
                ret.RetCode = GetRetcode(webret);
                ret.retHeader = webret;
                if (0 != ret.RetCode)
                {
                    return ret;
                }

                // 解凍
                zip_info = new ZipInfo();
                ret.ErrorCode = ExtractZip(web_res, zip_info);
                if (0 != ret.ErrorCode)
                {
                    return ret;
                }

                // 解凍ファイルのファイル名は「photoList.xml」になっています。
                if (zip_info.EntryNames[0] != "photoList.xml")
                {
                    // The first entry must be photoList.xml, otherwise -2009.
                    ret.ErrorCode = -2009;  // 2809 no file
                    return ret;
                }

                // XMLの取得
                string work_str;
                using (StreamReader sr = new StreamReader(Path.Combine(zip_info.ExtractFolder,
                    zip_info.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    work_str = sr.ReadToEnd();
                }


                //xmlをリストに変換
                try
                {
                    // The XML is kept on ret even if parsing fails.
                    ret.XML = work_str;
                    if (CloudClass.IniSettings.UseLog >= 3)
                        ret.WriteLog(Resources.msg_GetPhotoList);
                    XElement xml = XElement.Parse(work_str);
                    ret.WarningCount = 0;
                    // Photos are read only from photo elements under each book, so a photo element
                    // placed directly under the root is not returned.
                    var contents =
                        from photo in xml.Elements("book").Elements("photo")
                        select new
                        {
                            photoFileName = photo.Element("photoFileName"),
                            digestData = photo.Element("digestData")
                        };

                    foreach (var content in contents)
                    {
                        PhotoFile read_file = new PhotoFile();
                        retList_.Add(read_file);
                        // Missing elements become empty strings.
                        read_file.PhotoFileName = content.photoFileName == null ? "" : (string)content.photoFileName;
                        read_file.DigestData = content.digestData == null ? "" : (string)content.digestData;
                    }
                }
                catch
                {
                    ret.ErrorCode = -2006; //XMLファイルに異常な値が出力されました
                    return ret;
                }
                // Success is reported only after every photo element was added.
                ret.ErrorCode = 0;

            }
            catch
            {
                // Failures outside the XML conversion end as -2999.
                ret.ErrorCode = -2999; // cannot open
                return ret;
            }
            finally
            {
                if (null != web_res)
                {
                    web_res.Close();
                }
                // 一時フォルダを削除する
                if (null != zip_info)
                {
                    //	一時ファイル削除
                    DeleteFolderAndFile(zip_info.ExtractFolder);
                    // The extraction folder is deleted in finally on every path that created
                    // zip_info.
                    tempFileList.Remove(zip_info.ExtractFolder);
                }
            }
            return ret;
        }
        /// <summary>
        /// 写真資料のダウンロード呼び出し
        /// </summary>
        /// <param name="rootFolder_">写真資料の解凍先ルートフォルダ</param>
        /// <param name="projectId_">写真資料が属するプロジェクトID</param>
        /// <param name="folderId_">写真資料のフォルダ</param>
        /// <param name="fileList">取得したい写真のリスト</param>
        /// <param name="retFiles_">取得したファイルのリスト</param>
        /// <returns>WebAPIの結果</returns>
        public WebApiRetern GetPhotoFile(string rootFolder_, string projectId_, string folderId_, List<PhotoFile> fileList, List<string> retFiles_)
        {
            // Downloads the listed photos of one folder as a zip, extracts it into rootFolder_,
            // and returns the archive's entry names through retFiles_.
            if (null != retFiles_)
            {
                retFiles_.Clear();
            }
            WebApiRetern ret = new WebApiRetern();

            // プロジェクトIDが指定されていない場合は終了
            if (string.IsNullOrEmpty(projectId_))
            {
                // An empty project ID means success with no request and an empty result list.
                ret.SetNoError();
                return ret;
            }

            HttpWebResponse web_res = null;
            try
            {
                NameValueCollection reqParam = new NameValueCollection();
                reqParam.Add("mpr_id", projectId_);
                // Each photo gets three parallel indexed keys that all point at the same folder,
                // so two photos give photoDirectory[0], photoFileName[0], mark[0] and then the
                // same keys with [1]. A null fileList throws here, and since this outer try has
                // only a finally, that exception reaches the caller.
                for (int i = 0; i < fileList.Count(); i++)
                {
                    reqParam.Add("photoDirectory[" + i + "]", folderId_);
                    reqParam.Add("photoFileName[" + i + "]", fileList[i].PhotoFileName);
                    reqParam.Add("mark[" + i + "]", "0");
                }

                // アクセス
                if (AccesPage(reqParam, "api/api_sync_photoFile.php", ret, ref web_res, false, 0) == false)
                {
                    // On AccesPage failure, ret is returned as AccesPage set it, and finally
                    // closes any response.
                    return ret;
                }


                //URLからのおかしな戻りを検査する
                string webret = web_res.Headers["X-Teriocloud-Result"];
                ret.RetCode = GetRetcode(webret);
                ret.retHeader = webret;
                // A nonzero server result returns before anything is saved or extracted.
                if (0 != ret.RetCode)
                {
                    return ret;
                }
                // Errors while saving or opening the zip are logged and return -2999. Errors
                // during the path check, extraction or listing return -2008 from the nested catch.
                try
                {
                    // 解凍
                    string tempZip = GetTempFileName();
                    // The response body is saved to a temp file because ZipFile is opened here
                    // from a path.
                    SaveFile(web_res, tempZip);
                    ZipFile zip = new ZipFile(tempZip, Encoding.GetEncoding("Shift_JIS"));
                    try
                    {
                        // No file is extracted unless every entry resolves inside rootFolder_.
                        if (!AreZipEntriesInsideFolder(zip, rootFolder_))
                        {
                            ret.ErrorCode = -2008; //解凍に失敗しました。
                            return ret;
                        }
                        zip.ExtractAll(rootFolder_, ExtractExistingFileAction.OverwriteSilently);
                        // Names are added only after ExtractAll returns, so when extraction fails
                        // retFiles_ stays empty.
                        foreach (string name in zip.EntryFileNames)
                        {
                            retFiles_.Add(name);
                        }
                    }
                    catch
                    {
                        ret.ErrorCode = -2008; //解凍に失敗しました。
                        return ret;
                    }
                    finally
                    {
                        if (null != zip)
                        {
                            zip.Dispose();
                        }
                        try
                        {
                            // The temp zip is deleted after every extraction attempt that reached
                            // this try, and a failed delete is ignored.
                            File.Delete(tempZip);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    List<string> logStr = new List<string>();
                    logStr.Add(Resources.error_GetPhotoFile);
                    logStr.Add(ex.Message);
                    // Logged at level 3 through Class_fuc.WriteLog together with the exception
                    // message.
                    Class_fuc.WriteLog(3, logStr.ToArray());
                    ret.ErrorCode = -2999; // cannot open
                    return ret;
                }
            }
            finally
            {
                if (null != web_res)
                {
                    // The response is closed on every exit, including exceptions that leave this
                    // method.
                    web_res.Close();
                }
            }
            return ret;
        }
    }
}
