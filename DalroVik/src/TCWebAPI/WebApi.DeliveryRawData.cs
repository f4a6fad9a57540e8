/*
 * Sends administrative requests for users, domain settings, delivery folders, raw data and the
 * folder tree to server-side PHP endpoints, and turns the XML replies into caller-supplied
 * objects. Each public method fills a NameValueCollection with "p"="pc", a "method" verb and its
 * own fields, then hands it to AdminApiCall with an endpoint path. When the return code is
 * accepted, the method passes the XML to a matching private parser. The parsers keep the raw XML
 * on the result and log it at log level 4 or higher. Only when a target list or object is given do
 * they read each "row" element, counting rows whose errorCode is not zero in WarningCount. When
 * _useException is set, a nonzero ErrorCode or an unaccepted RetCode becomes a WebApiException;
 * otherwise the caller must inspect the returned WebApiRetern.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Xml.Linq;
using System.Collections.Generic;
using CloudClass;
using WebAPI;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace TCWebAPI
{
    /// <summary>
    /// クラウド連携Web_API
    /// </summary>
    public partial class WebApi : IDisposable
    {
        // ========================================================================
        // 担当者登録
        // ========================================================================

        /// <summary>
        /// 担当者登録・更新
        /// </summary>
        /// <param name="users"></param>
        /// <param name="retList"></param>
        /// <returns></returns>
        public WebApiRetern UpdateUser(List<TerioUser> users, List<TerioUser> retList = null)
        {
            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "update");
            // Fields are posted as indexed keys so several users travel in one request. For two
            // users this loop adds contractor_cd[0] through doc_mail_type[1], twenty keys, after
            // the two fixed ones.
            for (int i = 0; i < users.Count(); i++)
            {
                nvc.Add("contractor_cd[" + i + "]", users[i].ContractorId);
                nvc.Add("ctr_mail[" + i + "]", users[i].Mail);
                nvc.Add("contractor_ctr_post[" + i + "]", users[i].Post);
                nvc.Add("contractor_nm[" + i + "]", users[i].Name);
                nvc.Add("contractor_kn[" + i + "]", users[i].Kana);
                // Authority codes go out as the single string GetAuthorityCommaText builds; the
                // authority_cd in the reply is read back through SetAuthority.
                nvc.Add("authority_cd[" + i + "]", users[i].GetAuthorityCommaText());
                nvc.Add("isenable_update_mail[" + i + "]", users[i].isEnableUpdateMail.ToString());
                nvc.Add("access_device_limit[" + i + "]", users[i].AccessDeviceLimit);
                nvc.Add("expiration_date[" + i + "]", users[i].ExpirationDate);
                // The notification type is posted as its underlying integer, not its enum name.
                nvc.Add("doc_mail_type[" + i + "]", ((int)users[i].DocMailType).ToString());
            }

            string xml = null;
            // AdminApiCall returns the status and supplies the reply text through the ref
            // parameter; xml starts as null.
            var result = AdminApiCall(nvc, "api/api_user.php", ref xml);
            // RetCode 800 is accepted alongside 0 here and in UpdateDomain, so such a reply is
            // still parsed; the folder and raw data methods accept only 0. When the code is
            // rejected, nothing is parsed, result.XML is not set by this method, and retList keeps
            // whatever it held before.
            if ((result.RetCode == 0) || (result.RetCode == 800))
            {
                GetApiUserPhp(xml, result, retList);
            }

            if (_useException)
            {
                // ErrorCode covers parse failure, where the parser sets -2006, and RetCode covers
                // the call itself. Per-row errors only raise WarningCount and never throw, so
                // callers must still check each returned user's ErrorCode.
                if (result.ErrorCode != 0 || (result.RetCode != 0 && result.RetCode != 800))
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// 担当者登録・更新を戻り値を取得
        /// </summary>
        /// <param name="res_">API から取得したXML文字列</param>
        /// <param name="userList_">戻り値用クラスへ保存</param>
        /// <returns></returns>
        void GetApiUserPhp(string res_, WebApiRetern result, List<TerioUser> userList_ = null)
        {
            // The XML is stored before the null check, so the raw reply is kept even when the
            // caller passed no list.
            result.XML = res_;
            if (IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }
            // With no list nothing is parsed, so a malformed reply cannot set ErrorCode -2006 on
            // this path.
            if (userList_ == null)
            {
                return;
            }

            try
            {
                // Parse runs before Clear, so a reply that is not well-formed XML leaves the
                // caller's list untouched and only sets -2006 in the catch below.
                XElement xd = XElement.Parse(res_);
                userList_.Clear();

                // Each child "row" of the root becomes one user. A missing child element yields
                // null here, and the loop turns it into an empty string. The query is only run
                // when the foreach enumerates it.
                var auth_list = from q in xd.Elements("row")
                                select new
                                {
                                  errorCode = q.Attribute("errorCode"),                        // エラーコード
                                  conractorCd = q.Element("contractor_cd"),                    // 担当者コード
                                  mail = q.Element("ctr_mail"),                                // メールアドレス
                                  post = q.Element("contractor_ctr_post"),                     // 担当者役職
                                  name = q.Element("contractor_nm"),                           // 担当者名
                                  kana = q.Element("contractor_kn"),                           // ふりがな
                                  auth = q.Element("authority_cd"),                            // 権限コード
                                  isEnableUpdateMail = q.Element("isenable_update_mail"),      // 更新権限
                                  deviceLimit = q.Element("access_device_limit"),              // アクセスできるdevice制限
                                  expirationDate = q.Element("expiration_date"),               // 利用期限
                                  docMailType = q.Element("doc_mail_type")                     // ドキュメントメール通知方法
                                };


                // WarningCount is reset only after the XML has parsed, and then counts rows with a
                // nonzero errorCode.
                result.WarningCount = 0;
                foreach (var item in auth_list)
                {
                    var data = new TerioUser();
                    // The entry is added before its fields are filled, so an exception partway
                    // through leaves a partly filled user at the end of the list.
                    userList_.Add(data);
                    // A missing errorCode attribute casts to null; TryParse then fails and writes
                    // 0, so such a row counts as success.
                    int.TryParse((String)item.errorCode, out data.ErrorCode);
                    data.ContractorId = item.conractorCd == null ? "" : (String)item.conractorCd;
                    data.Mail = item.mail == null ? "" : (String)item.mail;
                    data.Post = item.post == null ? "" : (String)item.post;
                    data.Name = item.name == null ? "" : (String)item.name;
                    data.Kana = item.kana == null ? "" : (String)item.kana;
                    // A missing authority_cd reaches SetAuthority as an empty string rather than
                    // null.
                    var authorityStr = item.auth == null ? "" : (String)item.auth;
                    data.SetAuthority(authorityStr);
                    int isEnableUpdateMail;
                    // A missing or non-numeric isenable_update_mail falls back to 0.
                    if (int.TryParse((String)item.isEnableUpdateMail, out isEnableUpdateMail) == false)
                    {
                        isEnableUpdateMail = 0;
                    }
                    data.isEnableUpdateMail = isEnableUpdateMail;
                    data.AccessDeviceLimit = item.deviceLimit == null ? "" : (String)item.deviceLimit;
                    data.ExpirationDate = item.expirationDate == null ? "" : (String)item.expirationDate;
                    int docMailType;
                    if (int.TryParse((String)item.docMailType, out docMailType) == false)
                    {
                        docMailType = 0;   // Defalult
                    }
                    // Enum.ToObject does not check that the number is a defined member, so an
                    // unexpected code such as 7 is kept as an unnamed DocMailTypeKind value; a
                    // missing code becomes 0.
                    data.DocMailType = (TerioUser.DocMailTypeKind)Enum.ToObject(typeof(TerioUser.DocMailTypeKind), docMailType);
                    if (data.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // Any exception from parsing or conversion lands here. The list may then hold the
                // rows read so far, and WarningCount counts only those rows.
                result.ErrorCode = -2006;
            }
        }

        // ========================================================================
        // ドメイン
        // ========================================================================
        /// <summary>
        /// ドメインメール通知方法 変更
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public WebApiRetern UpdateDomain(DomainInfo domain, DomainInfo ret = null)
        {
            // Domain settings are posted as single, unindexed fields. The notification type and
            // the delivery folder flag are sent as integers, and the extension blacklist in the
            // string form that GetRawdataExtBlackListDomain returns.
            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "update");
            nvc.Add("doc_mail_type", ((int)domain.DocMailType).ToString());
            nvc.Add("is_enable_delivery_folder", ((int)domain.IsEnableDeliveryFolder).ToString());
            nvc.Add("rawdata_ext_black_list_domain", domain.GetRawdataExtBlackListDomain());

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_domain.php", ref xml);
            if ((result.RetCode == 0) || (result.RetCode == 800))
            {
                // As in UpdateUser, codes 0 and 800 both lead to parsing. When ret is given, the
                // reply is written into that object rather than a list.
                GetApiDomainPhp(xml, result, ret);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || (result.RetCode != 0 && result.RetCode != 800))
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// ドメインメール通知方法 の戻り値を取得
        /// </summary>
        /// <param name="res_"></param>
        /// <param name="result"></param>
        /// <param name="domain"></param>
        void GetApiDomainPhp(string res_, WebApiRetern result, DomainInfo domain = null)
        {
            // The raw reply is kept, and logged at level 4 or higher, before the null check, just
            // as in the user parser.
            result.XML = res_;
            if (IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }
            if (domain == null)
            {
                return;
            }

            try
            {
                // Nothing is cleared here. Each row overwrites the fields of the one domain
                // object, so with several rows the last row's values stand, while WarningCount
                // counts every erroring row. With no rows, domain keeps its earlier values.
                XElement xd = XElement.Parse(res_);
                var list = from q in xd.Elements("row")
                           select new
                           {
                             errorCode = q.Attribute("errorCode"),                                          // エラーコード
                             enableRecycle = q.Element("enable_recycle"),                                   // ごみ箱の有効化
                             docMailType = q.Element("doc_mail_type"),                                      // デフォルトのドキュメントメール通知
                             isEnableDeliveryFolder = q.Element("is_enable_delivery_folder"),               // 納品フォルダ機能 有効フラグ
                             rawdataExtBlackListDomain = q.Element("rawdata_ext_black_list_domain")         // ファイル名の拡張子ブラックリスト
                           };

                result.WarningCount = 0;
                foreach (var item in list)
                {
                    // A missing errorCode attribute ends as 0, so such a row adds no warning.
                    int.TryParse((String)item.errorCode, out domain.ErrorCode);
                    domain.EnableRecycle = item.enableRecycle == null ? "" : (String)item.enableRecycle;
                    int wk;
                    if (int.TryParse((string)item.docMailType, out wk) == false)
                    {
                        // A missing or non-numeric doc_mail_type falls back to 1 here, while the
                        // user parser falls back to 0.
                        wk = 1;   // Defalult
                    }
                    domain.DocMailType = (DomainInfo.DocMailTypeKind)Enum.ToObject(typeof(DomainInfo.DocMailTypeKind), wk);
                    // wk is reused. The delivery folder flag falls back to 0, and Enum.ToObject
                    // keeps any undefined number as it is.
                    if (int.TryParse((string)item.isEnableDeliveryFolder, out wk) == false)
                    {
                        wk = 0;   // Defalult
                    }
                    domain.IsEnableDeliveryFolder = (DomainInfo.IsEnableDeliveryFolderType)Enum.ToObject(typeof(DomainInfo.IsEnableDeliveryFolderType), wk);
                    // A missing blacklist element reaches SetRawdataExtBlackListDomain as an empty
                    // string.
                    var blackList = item.rawdataExtBlackListDomain == null ? "" : (String)item.rawdataExtBlackListDomain;
                    domain.SetRawdataExtBlackListDomain(blackList);

                    if (domain.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch 
            {
                result.ErrorCode = -2006;
            }
        }


        // ========================================================================
        // 納品フォルダ作成
        // ========================================================================
        /// <summary>
        /// 納品フォルダ作成
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="name_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern CreateDeliveryFolder(string projectId_, List<string> name_,List<TerioFolder> retList_=null)
        {
            // The project id must be non-empty and the name list non-null. An empty list passes
            // and posts only p, method and project_cd. Individual names are not checked, and the
            // exception's second argument carries the method name.
            if (string.IsNullOrEmpty(projectId_) || name_ == null)
            {
                throw new ArgumentException("Parameter is null.", "CreateDeliveryFolder");
            }

            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "add");
            nvc.Add("project_cd", projectId_);
            // Names become indexed keys; for ["A","B"] this adds group_name[0]=A and
            // group_name[1]=B.
            for (int i = 0; i < name_.Count(); i++)
            {
                nvc.Add("group_name[" + i + "]", name_[i]);
            }

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_delivery_folder.php", ref xml);
            // Only RetCode 0 leads to parsing here. Any other value, 800 included, skips parsing
            // and, with _useException set, throws below.
            if (result.RetCode == 0)
            {
                GetDeleveryFolderInfo(xml, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// 納品フォルダ作成
        /// </summary>
        /// <param name="projectId_"></param>
        /// <param name="name_"></param>
        /// <returns></returns>
        public WebApiRetern CreateDeliveryFolder(string projectId_, string name_, List<TerioFolder> retList_ = null)
        {
            // The single name is wrapped in a one-element list, so a null name_ still passes the
            // null check, which tests only the list.
            var list = new List<String>();
            list.Add(name_);
            return CreateDeliveryFolder(projectId_, list, retList_);
        }

        /// <summary>
        /// 納品フォルダ作成
        /// </summary>
        /// <param name="res_"></param>
        /// <param name="result"></param>
        void GetDeleveryFolderInfo(string res_, WebApiRetern result, List<TerioFolder> retList_ = null)
        {
            // The reply is stored and logged before the null check, so a caller passing no list
            // still gets the XML on the result.
            result.XML = res_;
            if (IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }
            if (retList_ == null)
            {
                return;
            }
            try
            {
                // Unlike the user parser, the list is cleared before Parse. A malformed reply
                // therefore leaves it empty as well as setting -2006.
                retList_.Clear();
                result.XML = res_;
                XElement xd = XElement.Parse(res_);
                // Each row carries a group_cd and a group_class; the loop merges rows into folder
                // entries by that code rather than making one entry per row.
                var list = from q in xd.Elements("row")
                           select new
                           {
                             errorCode_ = q.Attribute("errorCode"),      // エラーコード
                             id_ = q.Element("group_cd"),                // グループアカウントID
                             name_ = q.Element("group_name"),            // グループアカウント名
                             prjId_ = q.Element("project_cd"),           // プロジェクトID
                                                                         // 納品フォルダではこの2項目は固定（500, 600）
                             group_class_ = q.Element("group_class")     // 納品フォルダフラグ
                           };

                result.WarningCount = 0;
                foreach (var item in list)
                {
                    // Rows for one folder share an entry, found by either Id or GroupId, so a
                    // class-500 row and a class-600 row with the same group_cd land on the same
                    // TerioFolder. When group_cd is missing, the cast gives null and an entry
                    // whose Id or GroupId is null is matched.
                    var data = retList_.Find(x => x.Id == (String)item.id_ || x.GroupId == (String)item.id_);
                    if (data == null)
                    {
                        // Entries created from the reply are always marked as delivery folders.
                        data = new TerioFolder();
                        data.Type = TerioFolder.FolderType.Delivery;
                        retList_.Add(data);
                    }
                    // A class-600 row sets GroupId and a class-500 row sets Id. Rows with any
                    // other class set neither, yet still overwrite Name, ProjectId and ErrorCode.
                    // For example, rows (11, class 500) and (12, class 600) share no code and
                    // yield two entries, one with only Id "11" and one with only GroupId "12".
                    if ((String)item.group_class_ == "600")     //　グループアカウントID
                    {
                        data.GroupId = item.id_ == null ? "" : (String)item.id_;
                    }
                    if ((String)item.group_class_ == "500")     // 納品フォルダアカウントのグループフォルダID
                    {
                        data.Id = item.id_ == null ? "" : (String)item.id_;
                    }
                    // Name, ProjectId and ErrorCode are overwritten by each row merged into an
                    // entry, so the last row wins. WarningCount still counts every row with a
                    // nonzero code.
                    data.Name = item.name_ == null ? "" : (String)item.name_;
                    data.ProjectId = item.prjId_ == null ? "" : (String)item.prjId_;
                    int.TryParse((String)item.errorCode_, out data.ErrorCode);
                    if (data.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // Parse or conversion failures report the same -2006 code as the other parsers.
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// フォルダ名変更
        /// </summary>
        /// <param name="groupId_"></param>
        /// <param name="name_from_"></param>
        /// <param name="name_to_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern RenameDeliveryFolder(String groupId_,String name_from_, String name_to_, List<TerioFolder> retList_ = null)
        {
            // The three values are wrapped in one-element lists, so the length check in the list
            // overload always passes for this call.
            var l1 = new List<String>();
            var l2 = new List<String>();
            var l3 = new List<String>();
            l1.Add(groupId_);
            l2.Add(name_from_);
            l3.Add(name_to_);
            return RenameDeliveryFolder(l1, l2, l3, retList_);
        }

        /// <summary>
        /// フォルダ名変更
        /// </summary>
        /// <param name="groupId_"></param>
        /// <param name="name_from_"></param>
        /// <param name="name_to_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern RenameDeliveryFolder(List<String> groupId_, List<String> name_from_, List<String> name_to_, List<TerioFolder> retList_ = null)
        {
            // The three lists must be the same length. For example, 2 ids, 2 old names and 1 new
            // name throw ArgumentException before any request is built.
            if (groupId_.Count() != name_from_.Count() || groupId_.Count() != name_to_.Count())
            {
                throw new ArgumentException("Parameter Error. Dimention size error", "RenameDeliveryFolder");
            }

            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "rename");
            // One shared index ties each id to its old and new name, so group_cd[1],
            // group_name_from[1] and group_name_to[1] describe the same rename.
            for (int i = 0; i < groupId_.Count(); i++)
            {
                nvc.Add("group_cd[" + i + "]", groupId_[i]);
                nvc.Add("group_name_from[" + i + "]", name_from_[i]);
                nvc.Add("group_name_to[" + i + "]", name_to_[i]);
            }

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_delivery_folder.php", ref xml);
            if (result.RetCode == 0)
            {
                // Rename replies go through the same folder parser as create, so retList_ receives
                // merged folder entries in the same shape.
                GetDeleveryFolderInfo(xml, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// フォルダ削除
        /// </summary>
        /// <param name="groupId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern DeleteDeliveryFolder(String groupId_, List<TerioFolder> retList_ = null)
        {
            var l1 = new List<String>();
            l1.Add(groupId_);
            // Wraps the single id in a one-element list and defers to the list overload.
            return DeleteDeliveryFolder(l1, retList_);
        }

        /// <summary>
        /// フォルダ削除
        /// </summary>
        /// <param name="groupId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern DeleteDeliveryFolder(List<String> groupId_, List<TerioFolder> retList_ = null)
        {
            // There is no argument check here. An empty list posts only p and method.
            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "delete");
            for (int i = 0; i < groupId_.Count(); i++)
            {
                nvc.Add("group_cd[" + i + "]", groupId_[i]);
            }

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_delivery_folder.php", ref xml);
            if (result.RetCode == 0)
            {
                GetDeleveryFolderInfo(xml, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }


        // ========================================================================
        // RAW DATA 関連
        // ========================================================================

        /// <summary>
        /// 作成済みのRaw Data一覧を取得する
        /// </summary>
        /// <param name="prjectId_"></param>
        /// <param name="groupId_"></param>
        /// <param name="categoryId_"></param>
        /// <param name="rawdDtaId"></param>
        /// <param name="manageMode"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetRawData(String prjectId_, String groupId_, String categoryId_, String rawdDtaId,
                                           TerioRawData.ManageMode manageMode, List<TerioRawData> retList_ = null)
        {
            // project_cd is always added, even when the id is null or empty.
            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "list");
            nvc.Add("project_cd", prjectId_);

            // Each filter is added only when non-empty, so null and "" both mean the server
            // receives no such field. The same rule applies to category_cd and rawdata_id.
            if (!string.IsNullOrEmpty(groupId_))
            {
                nvc.Add("group_cd", groupId_);
            }
            if (!string.IsNullOrEmpty(categoryId_))
            {
                nvc.Add("category_cd", categoryId_);
            }
            if (!string.IsNullOrEmpty(rawdDtaId))
            {
                nvc.Add("rawdata_id", rawdDtaId);
            }
            // ManageMode.None omits manage_mode; any other mode is sent as its integer value.
            if (manageMode != TerioRawData.ManageMode.None)
            {
                nvc.Add("manage_mode", ((int)manageMode).ToString());
            }

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_rawdata.php", ref xml);
            if (result.RetCode == 0)
            {
                GetRawDataInfo(xml, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// GetRawDataの戻り値を取得
        /// </summary>
        /// <param name="res_"></param>
        /// <param name="result"></param>
        /// <param name="retList_"></param>
        void GetRawDataInfo(string res_, WebApiRetern result, List<TerioRawData> retList_ = null)
        {
            result.XML = res_;
            if (IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }
            if (retList_ == null)
            {
                return;
            }

            try
            {
                // The list is cleared before Parse, so a malformed reply leaves it empty and sets
                // -2006.
                retList_.Clear();
                result.XML = res_;
                XElement xd = XElement.Parse(res_);
                // Each row yields one raw data entry. category_cd is stored as FolderId below.
                var list = from q in xd.Elements("row")
                           select new
                           {
                             errorCode_ = q.Attribute("errorCode"),                      // エラーコード
                             prjId_ = q.Element("project_cd"),                           // プロジェクトID
                             groupId_ = q.Element("group_cd"),                           // グループID
                             categoryId_ = q.Element("category_cd"),                     // フォルダID
                             rawDataId_ = q.Element("rawdata_id"),                       // RawDataID
                             rawDataName_ = q.Element("rawdata_name"),                   // RawDataName
                             rawDataSize_ = q.Element("rawdata_size"),                   // Byte数
                             rawDataTimeStamp_ = q.Element("rawdata_timestamp")          // タイムスタンプ（数値）
                           };

                result.WarningCount = 0;
                foreach (var item in list)
                {
                    var data = new TerioRawData();
                    retList_.Add(data);
                    // TryParse always assigns its out value and writes 0 on failure, so a missing
                    // or non-numeric errorCode leaves ErrorCode at 0 and adds no warning.
                    int tmpCode = -1;
                    int.TryParse((String)item.errorCode_, out tmpCode);
                    data.ErrorCode = tmpCode;
                    data.ProjectId = item.prjId_ == null ? "" : (String)item.prjId_;
                    data.GroupId = item.groupId_ == null ? "" : (String)item.groupId_;
                    data.FolderId = item.categoryId_ == null ? "" : (String)item.categoryId_;
                    data.RawDataId = item.rawDataId_ == null ? "" : (String)item.rawDataId_;
                    data.RawDataName = item.rawDataName_ == null ? "" : (String)item.rawDataName_;
                    // Size and timestamp are kept as the text the server sent; no numeric
                    // conversion happens here.
                    data.RawDataSize = item.rawDataSize_ == null ? "" : (String)item.rawDataSize_;
                    data.RawDataTimeStamp = item.rawDataTimeStamp_ == null ? "" : (String)item.rawDataTimeStamp_;
                    if (data.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // A failure after some rows were added leaves those rows in the list, and
                // WarningCount covers only them.
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// Raw_Dataのファイル名を変更する
        /// </summary>
        /// <param name="rawdDtaIds"></param>
        /// <param name="nameFroms"></param>
        /// <param name="nameTos"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern RenameRawData(List<String> rawdDtaIds, List<String> nameFroms, List<String> nameTos,
                                                                    List<TerioRawData> retList_ = null)
        {
            // The id, old-name and new-name lists must match in length, or ArgumentException is
            // thrown before any request is made.
            if (rawdDtaIds.Count() != nameFroms.Count() || rawdDtaIds.Count() != nameTos.Count())
            {
                throw new ArgumentException("Parameter Error. Dimention size error", "RenameRawData");
            }

            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "rename");
            // Each rename is posted under one shared index, such as rawdata_id[0],
            // rawdata_name_from[0] and rawdata_name_to[0].
            for (int i = 0; i < rawdDtaIds.Count(); i++)
            {
                nvc.Add("rawdata_id[" + i + "]", rawdDtaIds[i]);
                nvc.Add("rawdata_name_from[" + i + "]", nameFroms[i]);
                nvc.Add("rawdata_name_to[" + i + "]", nameTos[i]);
            }

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_rawdata.php", ref xml);
            if (result.RetCode == 0)
            {
                GetRawDataInfo(xml, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Raw Dataファイル削除
        /// </summary>
        /// <param name="rawdDtaIds"></param>
        /// <param name="manageMode"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern DeleteRawData(List<String> rawdDtaIds,
                                        TerioRawData.ManageMode manageMode, List<TerioRawData> retList_ = null)
        {
            // Deletion posts only the indexed ids plus the optional manage_mode. The id list is
            // not checked, so an empty list sends just p and method.
            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "delete");
            for (int i = 0; i < rawdDtaIds.Count(); i++)
            {
                nvc.Add("rawdata_id[" + i + "]", rawdDtaIds[i]);
            }
            if (manageMode != TerioRawData.ManageMode.None)
            {
                nvc.Add("manage_mode", ((int)manageMode).ToString());
            }

            string xml = null;
            var result = AdminApiCall(nvc, "api/api_rawdata.php", ref xml);
            if (result.RetCode == 0)
            {
                // Delete replies reuse the raw data parser, so retList_ is refilled with one entry
                // per returned row.
                GetRawDataInfo(xml, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }

        /// <summary>
        /// フォルダのツリー構成を取得する
        /// </summary>
        /// <param name="prjId_"></param>
        /// <param name="withRawData"></param>
        /// <param name="folders"></param>
        /// <param name="groups"></param>
        /// <returns></returns>
        public WebApiRetern GetGroupFolderList(String prjId_, TerioFolder.WithRawData withRawData, List<TerioFolder>folders, List<TerioGroup>groups)
        {
            // Both lists are cleared first, so the early return and any failed call still leave
            // them empty.
            folders.Clear();
            groups.Clear();
            var ret = new WebApiRetern();
            // An empty project id short-circuits: no request is sent, the result is marked
            // error-free through SetNoError, and no exception is raised.
            if (String.IsNullOrEmpty(prjId_))
            {
                ret.SetNoError();
                return ret;
            }

            var nvc = new NameValueCollection();
            nvc.Add("p", "pc");
            nvc.Add("method", "list");
            nvc.Add("project_cd", prjId_);
            // The raw data option is posted as its integer value.
            nvc.Add("with_raw_data", ((int)withRawData).ToString());

            string xml = null;
            // This call targets a service path instead of an api path, and its result replaces the
            // placeholder object created above.
            ret = AdminApiCall(nvc, "service/service_folderList.php", ref xml);
            if (ret.RetCode == 0)
            {
                // GetGroupFolderInfo fills both folders and groups from the one reply.
                GetGroupFolderInfo(xml, ret, folders, groups);
            }

            if (_useException)
            {
                // Same rule as the other methods: with _useException set, a parse failure or any
                // RetCode other than 0 throws.
                if (ret.ErrorCode != 0 || ret.RetCode != 0)
                {
                    throw new WebApiException(ret.ErrorStr, ret);
                }
            }

            return ret;
        }
    }
}
