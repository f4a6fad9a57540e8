/*
 * Wraps the server's document and folder operations: lock, unlock, async progress and results,
 * folder create, modify, list, search, copy, move and delete. Each public method builds a
 * NameValueCollection that always carries p=pc and sends it through AdminApiCall to a service or
 * api PHP endpoint; the response body comes back through a ref string. Only when RetCode is
 * Success is that body handed to a private parser, which reads the XML row elements into the
 * caller's list and counts rows with a non-zero errorCode attribute in WarningCount. Single-item
 * overloads wrap their argument in a one-item list and forward to the list overload, so one
 * request can carry many items under indexed keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Ionic.Zip;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml.Linq;
using System.Net.Http;
using TCWebAPI;


namespace TCWebAPI
{
    /// <summary>
    /// Web-API 実行クラス
    /// </summary>
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// ファイルのロック
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="fileIds_"></param>
        /// <returns></returns>
        public WebApiRetern LockFile(String projectId_, List<String> fileIds_, List<TerioServiceFile> retList_ = null)
        {
            // All ids are sent in one request; the server receives one indexed group of keys per
            // file, all under the same project.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            // Keys are numbered by position: for ids {"5","9"} this yields method[0]=lock,
            // project_cd[0], fil_id[0]=5, then method[1]=lock, project_cd[1], fil_id[1]=9.
            for (Int32 i = 0; i < fileIds_.Count(); i++)
            {
                args.Add("method[" + i + "]", "lock");
                args.Add("project_cd[" + i + "]", projectId_);
                args.Add("fil_id[" + i + "]", fileIds_[i]);
            }

            String result = null;
            // AdminApiCall fills result with the response body through the ref argument; the body
            // is parsed only if the call reports Success.
            var ret = AdminApiCall(args, "service/service_document.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // When retList_ is null the parser returns at once, so the call still happens but
                // no rows are read and ret.XML is not set. The lock and unlock methods never check
                // _useException, so they return failures instead of throwing.
                GetUserServiceDocumentInfo(result, ret, retList_);
            }
            return ret;
        }
        public WebApiRetern LockFile(String projectId_, TerioServiceFile file_, List<TerioServiceFile> retList_ = null)
        {
            // Wraps the single file and forwards to the TerioServiceFile list overload.
            List<TerioServiceFile> lt = new List<TerioServiceFile>();
            lt.Add(file_);
            return LockFile(projectId_, lt, retList_);
        }
        public WebApiRetern LockFile(String projectId_, List<TerioServiceFile> files_, List<TerioServiceFile> retList_ = null)
        {
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            // Same request layout as the string-id overload, but the id comes from each file
            // object.
            for (Int32 i = 0; i < files_.Count(); i++)
            {
                args.Add("method[" + i + "]", "lock");
                args.Add("project_cd[" + i + "]", projectId_);
                // ID is numeric and is sent as its decimal string.
                args.Add("fil_id[" + i + "]", files_[i].ID.ToString());
            }

            String result = null;
            var ret = AdminApiCall(args, "service/service_document.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                GetUserServiceDocumentInfo(result, ret, retList_);
            }

            return ret;
        }

        /// <summary>
        /// ファイルのアンロック
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="fileId_"></param>
        /// <returns></returns>
        public WebApiRetern UnLockFile(String projectId_, String fileId_, List<TerioServiceFile> retList_ = null)
        {
            // Wraps the single id and forwards to the string-list overload.
            var ids = new List<String>();
            ids.Add(fileId_);
            return UnLockFile(projectId_, ids, retList_);
        }
        public WebApiRetern UnLockFile(String projectId_, List<String> fileIds_, List<TerioServiceFile> retList_ = null)
        {
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            for (Int32 i = 0; i < fileIds_.Count(); i++)
            {
                // Identical to the lock layout except for the method value, so the reply is read
                // by the same parser.
                args.Add("method[" + i + "]", "unlock");
                args.Add("project_cd[" + i + "]", projectId_);
                args.Add("fil_id[" + i + "]", fileIds_[i]);
            }

            String result = null;
            var ret = AdminApiCall(args, "service/service_document.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                GetUserServiceDocumentInfo(result, ret, retList_);
            }

            return ret;
        }
        public WebApiRetern UnLockFile(String projectId_, TerioServiceFile file_, List<TerioServiceFile> retList_ = null)
        {
            // Wraps the single file and forwards to the TerioServiceFile list overload.
            var ids = new List<TerioServiceFile>();
            ids.Add(file_);
            return UnLockFile(projectId_, ids, retList_);
        }
        public WebApiRetern UnLockFile(String projectId_, List<TerioServiceFile> files_, List<TerioServiceFile> retList_ = null)
        {
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            for (Int32 i = 0; i < files_.Count(); i++)
            {
                args.Add("method[" + i + "]", "unlock");
                args.Add("project_cd[" + i + "]", projectId_);
                args.Add("fil_id[" + i + "]", files_[i].ID.ToString());
            }

            String result = null;
            var ret = AdminApiCall(args, "service/service_document.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                GetUserServiceDocumentInfo(result, ret, retList_);
            }
            return ret;
        }

        /// <summary>
        /// 非同期ファイルの完了取得
        /// </summary>
        /// <param name="compCount">完了数</param>
        /// <param name="all">全処理数</param>
        /// <returns></returns>
        public WebApiRetern GetCompleteFile(Int32 handle, ref Int32 compCount, ref Int32 all)
        {
            // A single, non-indexed request that asks the server about the operation identified by
            // the caller's handle.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            args.Add("method", "is_complete");
            args.Add("handle", handle.ToString());

            String result = null;
            // The body is parsed whatever RetCode says; any exception while parsing is recorded
            // only as XmlParseError on ret.
            var ret = AdminApiCall(args, "service/service_document.php", ref result);

            //XMLレシーバ
            try
            {
                var element = XElement.Parse(result);
                Int32 gethandle = 0;

                // Every row overwrites the two ref values, so with several rows the last one wins,
                // and with no rows the caller's values stay unchanged.
                foreach (var file in from file in element.Elements("row") select new { handle = file.Element("handle"), complete = file.Element("complete"), all = file.Element("all") })
                {
                    Int32.TryParse((String)file.handle, out gethandle);
                    // A missing or non-numeric complete or all element makes TryParse store 0 in
                    // the ref value.
                    Int32.TryParse((String)file.complete, out compCount);
                    Int32.TryParse((String)file.all, out all);
                }
            }
            catch
            {
                // Catches any exception from parsing; ret keeps whatever RetCode AdminApiCall set.
                ret.ErrorCode = (Int32)WebApiRetern.WebAPIInternalErrorCode.XmlParseError;
            }

            return ret;
        }

        /// <summary>
        /// 非同期ファイルの完了取得
        /// </summary>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetAsyncFileResult(Int32 handle, List<TerioServiceFile> retList_ = null)
        {
            // Fetches the outcome for a handle; the reply has the same row layout as lock and
            // unlock, so it shares their parser.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            args.Add("method", "get_async_result");
            args.Add("handle", handle.ToString());

            String result = null;
            var ret = AdminApiCall(args, "service/service_document.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                GetUserServiceDocumentInfo(result, ret, retList_);
            }

            return ret;
        }

        /// <summary>
        /// ファイルのロック・アンロック共通パーサ
        /// </summary>
        /// <param name="res"></param>
        /// <param name="ret"></param>
        /// <param name="fileList_"></param>
        private void GetUserServiceDocumentInfo(String res, WebApiRetern ret, List<TerioServiceFile> fileList_)
        {
            // A null list skips parsing entirely, so ret.XML stays unset and WarningCount is not
            // reset in that case.
            if (fileList_ == null)
            {
                return;
            }
            //XMLレシーバ
            try
            {
                // The list is cleared first so it holds only this reply's rows; if XElement.Parse
                // then throws, the caller is left with an empty list.
                fileList_.Clear();
                ret.XML = res;
                // The raw reply is logged only at log level 4 or above.
                if (CloudClass.IniSettings.UseLog >= 4)
                {
                    ret.WriteLog("");
                }
                // ログ

                var element = XElement.Parse(res);
                // WarningCount is reset so it reflects only the rows of this reply.
                ret.WarningCount = 0;

                foreach (var file in from file in element.Elements("row")
                                     select new
                                     {
                                         // errorCode is read as an attribute of the row, while
                                         // every other value is a child element.
                                         errorCode = file.Attribute("errorCode"),
                                         errorDetail = file.Element("errorDetail"),
                                         id = file.Element("fil_id"),
                                         prjId = file.Element("project_cd"),
                                         folderId = file.Element("category_cd"),
                                         gourpId = file.Element("group_cd"),
                                         fil_search = file.Element("fil_search"),
                                         fil_nm = file.Element("fil_nm"),
                                         version_revision = file.Element("version_revision"),
                                         lock_flg = file.Element("lock_flg"),
                                         org_nm = file.Element("org_nm"),
                                         phy_timestamp = file.Element("phy_timestamp"),
                                         phy_filesize_byte = file.Element("phy_filesize_byte"),
                                         digeset_data = file.Element("digest_data"),
                                         dest_category_cd = file.Element("dest_category_cd"),
                                         dest_org_nm = file.Element("dest_org_nm"),
                                         dest_group_cd = file.Element("dest_group_cd"),
                                     })
                {
                    // The object is added to the list before its fields are filled, so each
                    // assignment below lands in the listed entry.
                    TerioServiceFile serviceFile = new TerioServiceFile();
                    Int32.TryParse((String)file.id, out serviceFile.ID);
                    fileList_.Add(serviceFile);

                    // A missing element casts to a null string, TryParse fails and stores 0, so a
                    // row without errorCode counts as success.
                    Int32.TryParse((String)file.errorCode, out serviceFile.ErrorCode);
                    Int32.TryParse((String)file.id, out serviceFile.ID);
                    // Timestamp and size are held as Int32; a value outside that range fails
                    // TryParse and becomes 0.
                    Int32.TryParse((String)file.phy_timestamp, out serviceFile.PhyTimeStamp);
                    Int32.TryParse((String)file.phy_filesize_byte, out serviceFile.PhyFileSize);
                    Int32.TryParse((String)file.lock_flg, out serviceFile.LockFlg);

                    // Absent text elements become empty strings, so these fields are never null
                    // after parsing.
                    serviceFile.ErrorDetail = (file.errorDetail == null ? "" : (String)file.errorDetail);
                    serviceFile.Name = file.fil_nm == null ? "" : (String)file.fil_nm;
                    serviceFile.ProjectId = file.prjId == null ? "" : (String)file.prjId;
                    serviceFile.GroupId = file.gourpId == null ? "" : (String)file.gourpId;
                    serviceFile.FolderId = file.folderId == null ? "" : (String)file.folderId;
                    serviceFile.FileSearch = file.fil_search == null ? "" : (String)file.fil_search;
                    serviceFile.VersionRevision = file.version_revision == null ? "" : (String)file.version_revision;
                    serviceFile.OrgName = file.org_nm == null ? "" : (String)file.org_nm;
                    serviceFile.DigestData = file.digeset_data == null ? "" : (String)file.digeset_data;
                    serviceFile.DestFolderId = file.dest_category_cd == null ? "" : (String)file.dest_category_cd;
                    serviceFile.DestOrgName = file.dest_org_nm == null ? "" : (String)file.dest_org_nm;
                    serviceFile.DestGroupID = file.dest_group_cd == null ? "" : (String)file.dest_group_cd;

                    // Per-row failures change only WarningCount and the row's own ErrorCode;
                    // ret.ErrorCode is left as it was. For rows with errorCode 0, 12 and 0,
                    // WarningCount ends at 1.
                    if (serviceFile.ErrorCode != 0)
                    {
                        ret.WarningCount++;
                    }
                }
            }
            catch
            {
                // Covers malformed XML; rows added before the failure stay in the list.
                ret.ErrorCode = (Int32)WebApiRetern.WebAPIInternalErrorCode.XmlParseError;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        //
        // 端末向けのフォルダー操作を行うWeb API
        //
        //////////////////////////////////////////////////////////////////////////////////////////
        #region フォルダー操作

        /// <summary>
        /// フォルダーの作成
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="name_"></param>
        /// <param name="kana_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern CreateFolder(String projectId_, List<String> name_, List<String> kana_, List<String> desc_, List<Int32> isPersonal_, List<String> userId_, List<WebAPI.TerioFolder> retList_ = null)
        {

            // The resource text is matched only at the start of each name and replaced with the
            // fixed literal below.
            var targetName = DalroVik.Properties.Resources.commonFolder;

            for (var i = 0; i < name_.Count; i++)
            {
                // The pattern is anchored with ^, so only a leading match is rewritten; the
                // caller's name_ list is changed in place and keeps the new names after the call.
                var pattern = "^" + targetName;
                name_[i] = Regex.Replace(name_[i], pattern, "共有フォルダー");
            }

            // 説明から記号"'s"を削除する
            if (desc_ != null)
            {
                for (var i = 0; i < desc_.Count; i++)
                {
                    // Like the names, the descriptions are rewritten inside the caller's own list.
                    desc_[i] = desc_[i].Replace("'s", "");
                }
            }

            // projectId_ must be non-empty, and each optional list must be null or exactly as long
            // as name_, because the loop below reads all of them with the same index.
            if (String.IsNullOrEmpty(projectId_) || name_ == null)
                throw new ArgumentException("Parameter is null.", "CreateFolder");

            if (kana_ != null && name_.Count() != kana_.Count())
                throw new ArgumentException("Parameter List count error", "CreateFolder");

            if (desc_ != null && name_.Count() != desc_.Count())
                throw new ArgumentException("Parameter List count error", "CreateFolder");

            if (isPersonal_ != null && name_.Count() != isPersonal_.Count())
                throw new ArgumentException("Parameter List count error", "CreateFolder");

            if (userId_ != null && name_.Count() != userId_.Count())
                throw new ArgumentException("Parameter List count error", "CreateFolder");

            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");

            // Each name becomes one add entry; a null optional list leaves its key out for every
            // folder, not just one.
            for (Int32 i = 0; i < name_.Count(); i++)
            {
                args.Add("method[" + i + "]", "add");
                args.Add("project_cd[" + i + "]", projectId_);
                args.Add("category_nm[" + i + "]", name_[i]);
                if (kana_ != null)
                {
                    args.Add("category_kn[" + i + "]", kana_[i]);
                }
                if (desc_ != null)
                {
                    args.Add("category_description[" + i + "]", desc_[i]);
                }
                if (isPersonal_ != null)
                {
                    // The Int32 flag is sent as its decimal text, e.g. 1 becomes "1".
                    args.Add("is_personal[" + i + "]", isPersonal_[i].ToString());
                }
                if (userId_ != null)
                {
                    args.Add("account_id[" + i + "]", userId_[i]);
                }
            }

            String result = null;
            // Create and modify share this endpoint; the method value in each entry tells them
            // apart.
            var ret = AdminApiCall(args, "api/api_set_folder.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // The reply is passed with retList_ to GetFolderInfo, which is given TerioFolder
                // entries.
                GetFolderInfo(result, ret, retList_);
            }

            // With _useException set, any non-zero ErrorCode or RetCode, including an
            // XmlParseError from parsing, throws WebApiException carrying ret; parsing happens
            // first, so retList_ is already filled when it throws.
            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }

            return ret;
        }
        public WebApiRetern CreateFolder(String projectId_, String name_, String kana_, String desc_, Int32 isPrivate_, String userId_, List<WebAPI.TerioFolder> retList_ = null)
        {
            // Unlike the list overload, this replaces every occurrence in the name, not only a
            // leading one; the list overload then applies its anchored rewrite as well.
            name_ = name_.Replace(DalroVik.Properties.Resources.commonFolder, "共有フォルダー");

            var names = new List<String>(); names.Add(name_);
            List<String> kanas = null;
            // An empty or null kana gives a null list, so no category_kn key is sent; the
            // description follows the same rule.
            if (!String.IsNullOrEmpty(kana_))
            {
                kanas = new List<String>();
                kanas.Add(kana_);
            }

            List<String> descs = null;
            if (!String.IsNullOrEmpty(desc_))
            {
                descs = new List<String>();
                descs.Add(desc_);
            }

            List<Int32> isPersonal = null;
            // Only 0 and 1 are forwarded; any other value, such as -1 or 2, leaves is_personal out
            // of the request.
            if (isPrivate_ == 0 || isPrivate_ == 1)
            {
                isPersonal = new List<Int32>();
                isPersonal.Add(isPrivate_);
            }

            List<String> userIds = null;
            // Only null omits account_id; an empty string is still sent as a value.
            if (userId_ != null)
            {
                userIds = new List<String>();
                userIds.Add(userId_);
            }

            return CreateFolder(projectId_, names, kanas, descs, isPersonal, userIds, retList_);
        }

        /// <summary>
        /// フォルダーの変更
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="id_"></param>
        /// <param name="name_"></param>
        /// <param name="kana_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ModifyFolder(String projectId_, List<String> id_, List<String> name_, List<String> kana_, List<String> desc_, List<Int32> isPersonal_ = null, List<String> userId_ = null, List<WebAPI.TerioFolder> retList_ = null)
        {
            if ((id_ == null) && (name_ == null) && (kana_ == null) && (desc_ == null))
                throw new ArgumentException("Parameter is null  ", "ModifyFolder");

            // id_, name_ and kana_ must all have the same length; desc_ is indexed by the same
            // position below, so it needs at least as many items.
            if ((id_.Count() != name_.Count()) || (id_.Count() != kana_.Count()))
                throw new ArgumentException("Parameter List count error", "ModifyFolder");


            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");

            // Each id becomes one modify entry; name, kana and description are always sent, while
            // account_id and is_personal appear only when their lists are given.
            for (Int32 i = 0; i < id_.Count(); i++)
            {
                args.Add("method[" + i + "]", "modify");
                args.Add("project_cd[" + i + "]", projectId_);
                args.Add("category_cd[" + i + "]", id_[i]);
                args.Add("category_nm[" + i + "]", name_[i]);
                args.Add("category_kn[" + i + "]", kana_[i]);
                args.Add("category_description[" + i + "]", desc_[i]);
                if (userId_ != null)
                {
                    args.Add("account_id[" + i + "]", userId_[i]);
                }
                if (isPersonal_ != null)
                {
                    args.Add("is_personal[" + i + "]", isPersonal_[i].ToString());
                }
            }

            String result = null;
            // The reply goes through the same folder parser and exception rule as CreateFolder.
            var ret = AdminApiCall(args, "api/api_set_folder.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                GetFolderInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }

            return ret;
        }
        public WebApiRetern ModifyFolder(String projectId_, String id_, String name_, String kana_, String desc_, Int32 isPrivate_ = -1, String userId_ = null, List<WebAPI.TerioFolder> retList_ = null)
        {
            // All four strings are wrapped unconditionally, so this overload always sends name,
            // kana and description, even when they are empty.
            var oldIds = new List<String>(); 
            oldIds.Add(id_);
            var names = new List<String>(); 
            names.Add(name_);
            var kanas = new List<String>(); 
            kanas.Add(kana_);
            var descs = new List<String>(); 
            descs.Add(desc_);

            List<Int32> isPersonal = null;
            // With the default isPrivate_ of -1 no is_personal list is built, so the modify entry
            // leaves that key out.
            if (isPrivate_ == 0 || isPrivate_ == 1)
            {
                isPersonal = new List<Int32>();
                isPersonal.Add(isPrivate_);
            }

            List<String> userIds = null;
            if (userId_ != null)
            {
                userIds = new List<String>();
                userIds.Add(userId_);
            }

            return ModifyFolder(projectId_, oldIds, names, kanas, descs, isPersonal, userIds, retList_);
        }

        /// <summary>
        /// フォルダーの変更
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="folders_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ModifyFolder(string projectId_, List<WebAPI.TerioFolder> folders_, List<WebAPI.TerioFolder> retList_ = null)
        {
            // Builds the same indexed modify entries as the list-of-strings overload, taking every
            // value from the folder objects.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");

            // Every folder sends all fields, including account_id and is_personal, so each
            // TerioFolder must have them filled in.
            for (Int32 i = 0; i < folders_.Count(); i++)
            {
                args.Add("method[" + i + "]", "modify");
                args.Add("project_cd[" + i + "]", projectId_);
                args.Add("category_cd[" + i + "]", folders_[i].Id);
                args.Add("category_nm[" + i + "]", folders_[i].Name);
                args.Add("category_kn[" + i + "]", folders_[i].Kana);
                args.Add("category_description[" + i + "]", folders_[i].Description);
                args.Add("account_id[" + i + "]", folders_[i].UserID);
                // IsPersonal is sent through ToString.
                args.Add("is_personal[" + i + "]", folders_[i].IsPersonal.ToString());
            }

            String result = null;
            var ret = AdminApiCall(args, "api/api_set_folder.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                GetFolderInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }

            return ret;
        }
        public WebApiRetern ModifyFolder(string projectId_, WebAPI.TerioFolder folders_, List<WebAPI.TerioFolder> retList_ = null)
        {
            // Wraps the single folder and forwards to the folder-list overload.
            var folderses = new List<WebAPI.TerioFolder>();
            folderses.Add(folders_);

            return ModifyFolder(projectId_, folderses, retList_);
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////////////////////
        //
        // 端末向けのフォルダー操作を行うWeb API
        //
        //////////////////////////////////////////////////////////////////////////////////////////
        #region フォルダー操作

        /// <summary>
        /// フォルダー内検索の実行
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="folderId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern FindFolderFile(String projectId_, String folderId_, List<TerioServiceFile> retList_ = null)
        {
            // Asks service_folder.php for the documents in one folder; the reply uses document
            // rows, so it is read into TerioServiceFile entries.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            args.Add("method", "findDocument");
            args.Add("project_cd", projectId_);
            args.Add("category_cd", folderId_);

            String result = null;
            var ret = AdminApiCall(args, "service/service_folder.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // retList_ null means no parsing, but the exception rule below still applies to
                // RetCode.
                GetUserServiceDocumentInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダー内検索の実行
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="folderId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern SearchFolder(string projectId_, string folderId_, WebAPI.TerioFolder.WithRawData withRawData, List<TerioServiceFolder> retList_ = null)
        {
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            args.Add("method", "list");
            args.Add("project_cd", projectId_);
            args.Add("category_cd", folderId_);
            // The enum is sent as its underlying integer.
            args.Add("with_raw_data", ((int)withRawData).ToString());

            String result = null;

            var ret = AdminApiCall(args, "service/service_folderList.php", ref result);
            // Only an HTTP 404 triggers the retry; any other failure from the first call is
            // returned or thrown as is.
            if (ret.StatusCode == HttpStatusCode.NotFound)
            // service_folderList.phpがサーバートになければ、以下を実行
            {
                // NameValueCollection.Add appends to an existing key instead of replacing it, so
                // without clearing, the retry would send method and the other keys with two joined
                // values.
                args.Clear();
                args.Add("p", "pc");
                // The retry uses the older search method and does not send with_raw_data, so the
                // withRawData choice has no effect on that path.
                args.Add("method", "search");
                args.Add("project_cd", projectId_);
                args.Add("category_cd", folderId_);

                ret = AdminApiCall(args, "service/service_folder.php", ref result);
            }

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // Either reply is read by the same folder parser into TerioServiceFolder entries.
                GetUserServiceFolderInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダー一覧取得
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern SearchFolderRoot(string projectId_, WebAPI.TerioFolder.WithRawData withRawData, List<WebAPI.TerioFolder> retList_ = null)
        {
            string result = null;

            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            // Lists the top-level folders of a project; unlike SearchFolder there is no retry, so
            // a 404 is returned or thrown.
            args.Add("method", "list_root");
            args.Add("project_cd", projectId_);
            args.Add("with_raw_data", ((int)withRawData).ToString());

            var ret = AdminApiCall(args, "service/service_folderList.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // Root rows are parsed by GetFolderListInfo into TerioFolder entries.
                GetFolderListInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダー一覧/フォルダー内検索の応答のパース
        /// </summary>
        /// <param name="res_"></param>
        /// <param name="result"></param>
        /// <param name="retList_"></param>
        private void GetFolderListInfo(String res_, WebApiRetern result, List<WebAPI.TerioFolder> retList_ = null)
        {
            // Unlike the document parser, the XML is stored and logged before the null-list check,
            // so ret.XML is set even when no list is given.
            result.XML = res_;
            if (CloudClass.IniSettings.UseLog >= 4) result.WriteLog("");
            // ログ

            if (retList_ == null)
                return;

            //XMLレシーバ
            try
            {
                // The list is cleared so it only holds this reply's folders; a parse failure
                // leaves it empty.
                retList_.Clear();
                result.XML = res_;

                var element = XElement.Parse(res_);
                // The query is lazy; the rows are read when the foreach below walks them.
                var rows = from file in element.Elements("row")
                           select new
                           {
                               errorCode_ = file.Attribute("errorCode"),
                               prjId_ = file.Element("project_cd"),
                               groupId_ = file.Element("group_cd"),
                               categoryId_ = file.Element("category_cd"),
                               name_ = file.Element("category_nm"),
                               folderType_ = file.Element("folder_type"),
                           };


                // WarningCount counts only the rows of this reply.
                result.WarningCount = 0;
                foreach (var file in rows)
                {
                    WebAPI.TerioFolder many = new WebAPI.TerioFolder();
                    // Added before its fields are set, matching the document parser.
                    retList_.Add(many);

                    // A missing errorCode attribute yields 0, so that row counts as success.
                    Int32.TryParse((String)file.errorCode_, out many.ErrorCode);
                    many.ProjectId = file.prjId_ == null ? "" : (String)file.prjId_;
                    many.GroupId = file.groupId_ == null ? "" : (String)file.groupId_;
                    many.Id = file.categoryId_ == null ? "" : (String)file.categoryId_;
                    many.Name = file.name_ == null ? "" : (String)file.name_;
                    var s_folderType_ = (String)file.folderType_;
                    // A missing or non-numeric folder_type falls back to 0.
                    if (!int.TryParse(s_folderType_, out var folderType_))
                    {
                        folderType_ = 0;
                    }
                    // Enum.ToObject does not check that the number is a defined member, so an
                    // unknown type number such as 7 is kept as an unnamed FolderType value.
                    many.Type = (WebAPI.TerioFolder.FolderType)Enum.ToObject(typeof(WebAPI.TerioFolder.FolderType), folderType_);
                    // As in the document parser, per-row errors raise WarningCount but leave
                    // result.ErrorCode untouched.
                    if (many.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // Any exception while reading rows is reported as XmlParseError; rows already
                // added stay in the list.
                result.ErrorCode = (Int32)WebApiRetern.WebAPIInternalErrorCode.XmlParseError;
            }
        }



        /// <summary>
        /// フォルダーのコピー
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="folderId_"></param>
        /// <param name="destName_"></param>
        /// <param name="destKana_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern CopyFolder(String projectId_, String folderId_, String destName_, String destKana_, List<TerioServiceFolder> retList_)
        {
            // Copies one folder under a new name; the destination name is always sent, the
            // destination kana only when non-empty.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            args.Add("method", "copy");
            args.Add("project_cd", projectId_);
            args.Add("category_cd", folderId_);
            args.Add("dest_category_nm", destName_);
            if (!String.IsNullOrEmpty(destKana_))
            {
                args.Add("dest_category_kn", destKana_);
            }

            String result = null;
            var ret = AdminApiCall(args, "service/service_folder.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // retList_ has no default here, but null is still accepted and only skips parsing.
                GetUserServiceFolderInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダーの移動(リネームを兼ねます)
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="folderId_"></param>
        /// <param name="destName_"></param>
        /// <param name="destKana_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern MoveFolder(String projectId_, String folderId_, String destName_, String destKana_, List<TerioServiceFolder> retList_ = null, String srcName_ = null, String srcKana_ = null)
        {
            // One folder per request; the destination name is always sent, the destination kana
            // only when non-empty.
            NameValueCollection args = new NameValueCollection();
            args.Add("p", "pc");
            args.Add("method", "move");
            args.Add("project_cd", projectId_);
            args.Add("category_cd", folderId_);
            args.Add("dest_category_nm", destName_);
            if (!String.IsNullOrEmpty(destKana_))
            {
                args.Add("dest_category_kn", destKana_);
            }
            // V2.11 ServiceVersion 10 対応
            if (!String.IsNullOrEmpty(srcName_))
            {
                // The source name and kana are optional and each is added only when non-empty, so
                // callers that pass neither send the same keys as before.
                args.Add("src_category_nm", srcName_);
            }
            if (!String.IsNullOrEmpty(srcKana_))
            {
                args.Add("src_category_kn", srcKana_);
            }
            String result = null;
            var ret = AdminApiCall(args, "service/service_folder.php", ref result);

            if (ret.RetCode == (Int32)WebApiRetern.Code.Success)
            {
                // The reply is read into TerioServiceFolder entries, like SearchFolder and
                // CopyFolder.
                GetUserServiceFolderInfo(result, ret, retList_);
            }

            if (_useException)
            {
                if ((ret.ErrorCode != 0) || (ret.RetCode != 0))
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダーの削除
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="folderId_"></param>
        /// <param name="retList_"></param>
        /// <param name="delFlg">1:リカバリ有効/0:リカバリ無効</param>
        /// <returns></returns>
        public WebApiRetern DeleteFolder(String projectId_, String folderId_, List<TerioServiceFolder> retList_, Boolean delFlg)
        {
            // Wraps the id in a one-item list and forwards it; note that the forwarded call takes
            // delFlg before retList_, the reverse of this overload's order.
            var ids = new List<String>();
            ids.Add(folderId_);

            return DeleteFolder(projectId_, ids, delFlg, retList_);
        }

        #endregion
    }
}
