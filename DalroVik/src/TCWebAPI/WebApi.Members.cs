/*
AdminWebAPIを使うクラス
*/
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;

using DalroVik.Properties;
using static TCWebAPI.WebApiException;

namespace TCWebAPI
{
    public partial class WebApi : IDisposable
    {
        #region ユーザー情報の取得

        /// <summary>
        /// ログインIDでのユーザ情報
        /// </summary>
        /// <param name="loginId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetUserByLoginId(String loginId_, List<TerioUser> retList_ = null)
        {
            WebApiRetern result = null;

            try
            {
                // An empty or null ID throws here, but the catch below absorbs it. The call then
                // returns ErrorCode Unknown, or throws WebApiException when _useException is set,
                // instead of letting the ArgumentException reach the caller.
                if (String.IsNullOrEmpty(loginId_))
                {
                    throw new ArgumentException("Parameter cannot be null", "contractorId");
                }

                // A single lookup uses unindexed keys: p=pc, method=byId and account_id. Contrast
                // this with the indexed keys that the batch methods build.
                NameValueCollection formData = new NameValueCollection();
                formData.Add("p", "pc");
                formData.Add("method", "byId");
                formData.Add("account_id", loginId_);

                String res = null;
                // The response body comes back through the ref parameter res, and GetUserInfo
                // parses it. The returned object carries RetCode and ErrorCode for the checks
                // below.
                result = AdminApiCall(formData, "api/api_get_user.php", ref res);

                // The body is parsed only on RetCode 0. On a server-side failure, retList_ and
                // result.XML are left untouched.
                if (result.RetCode == 0)
                {
                    GetUserInfo(res, result, retList_);
                }
            }
            catch 
            {
                // result is still null when the exception came before AdminApiCall returned, as
                // with an empty ID. A fresh object is made so the caller never receives null.
                if (result == null)
                {
                    result = new WebApiRetern();
                }
                // This overwrites any ErrorCode already set. RetCode keeps whatever the call
                // stored, or its default when the call never returned.
                result.ErrorCode = (int)Cons.Error.Unknown;
            }
            // This sits outside the try, so the WebApiException is not swallowed by the catch
            // above. Without _useException, the caller must inspect ErrorCode and RetCode on the
            // returned object.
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
        /// 連絡先IDでのユーザ情報
        /// </summary>
        /// <param name="accountIds"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetUserByAccountId(List<String> accountIds, List<TerioUser> retList_ = null)
        {
            // This starts null so the catch can tell whether AdminApiCall produced an object to
            // reuse.
            WebApiRetern result = null;

            try
            {

                NameValueCollection formData = new NameValueCollection();
                formData.Add("p", "pc");
                // Each ID gets its own indexed pair in one request. For example, IDs {"a","b"}
                // give method[0]=byId, account_id[0]=a, method[1]=byId, account_id[1]=b. A null
                // list throws inside the try and ends as ErrorCode Unknown. An empty list sends
                // only p=pc.
                for (int i = 0; i < accountIds.Count(); i++)
                {
                    formData.Add("method[" + i + "]", "byId");
                    formData.Add("account_id[" + i + "]", accountIds[i]);
                }

                String res = null;
                // The parsed rows, one per requested account, replace the contents of retList_
                // when a list is given.
                result = AdminApiCall(formData, "api/api_set_user.php", ref res);

                if (result.RetCode == 0)
                {
                    GetUserInfo(res, result, retList_);
                }
            }
            catch 
            {
                // This mirrors GetUserByLoginId: any exception in the try ends as ErrorCode
                // Unknown rather than propagating.
                if (result == null)
                {
                    result = new WebApiRetern();
                }
                result.ErrorCode = (int)Cons.Error.Unknown;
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
        /// タレントに許可をだす
        /// needFolder()は同時に作られます
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="user_">ユーザー</param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern AddProjectMember(string prjId_, TerioUser user_, List<TerioUser> retList_ = null)
        {
            // The single user is wrapped in a one-element list so the batch overload builds the
            // request and does all error handling.
            List<TerioUser> userList = new List<TerioUser>();
            userList.Add(user_);
            return AddProjectMember(prjId_, userList, retList_);
        }

        /// <summary>
        /// タレントに許可をだす
        /// needFolder()は同時に作られます
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="user_">ユーザー</param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern AddProjectMember(string prjId_, List<TerioUser> user_, List<TerioUser> retList_ = null)
        {
            // There is no try/catch here. A null list, a null user or an exception from
            // AdminApiCall reaches the caller directly instead of becoming ErrorCode Unknown.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            // Every index repeats the same project ID and takes each user's ContractorId. For
            // example, two users give project_cd[0] and project_cd[1] both set to prjId_, and
            // contractor_cd[0] and contractor_cd[1] set to the two contractor IDs.
            for (int i = 0; i < user_.Count(); i++)
            {
                formData.Add("method[" + i + "]", "addProjectMember");
                formData.Add("project_cd[" + i + "]", prjId_);
                formData.Add("contractor_cd[" + i + "]", user_[i].ContractorId);
            }

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);
            if (result.RetCode == 0)
            {
                // Each returned row can carry its own errorCode. GetUserInfo counts nonzero ones
                // in result.WarningCount without failing the whole call.
                GetUserInfo(res, result, retList_);
            }
            // Per-row warnings alone do not trigger the throw. Only a nonzero ErrorCode or RetCode
            // on the result does.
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
        /// タレントに許可をだす
        /// フォルダー権限を同時に作ります
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="contractorId">連絡先ID</param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern AddProjectMemberWithFolder(string prjId_, string contractorId, List<TerioUser> retList_ = null)
        {
            // This is the single-user form with unindexed keys; the list overload below sends
            // indexed keys for the same method name.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            formData.Add("method", "addProjectMemberWithFolder");
            formData.Add("project_cd", prjId_);
            formData.Add("contractor_cd", contractorId);

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            // A non-XML body turns into ErrorCode NotXML inside GetUserInfo. That matters here
            // only when retList_ is given, because parsing is skipped otherwise.
            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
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
        /// プロジェクトにユーザーを紐つける
        /// フォルダー権限を同時に作ります
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="contractorIds"> 連絡先IDのリスト</param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern AddProjectMemberWithFolder(string prjId_, List<String> contractorIds, List<TerioUser> retList_ = null)
        {
            // As in the other batch methods, there is no try/catch, so a null contractorIds list
            // throws straight to the caller.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");

            // One indexed triple of method, project_cd and contractor_cd is added per contractor
            // ID. Duplicate IDs are sent as separate entries.
            for (int i = 0; i < contractorIds.Count(); i++)
            {
                formData.Add("method[" + i + "]", "addProjectMemberWithFolder");
                formData.Add("project_cd[" + i + "]", prjId_);
                formData.Add("contractor_cd[" + i + "]", contractorIds[i]);
            }

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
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
        /// ユーザー情報の解析
        /// </summary>
        /// <param name="res_">XML</param>
        /// <param name="userList_">ここにInfoを入れます、nullだと使わない</param>
        private void GetUserInfo(String res_, WebApiRetern result, List<TerioUser> userList_ = null)
        {
            // The raw response is stored before any parsing. result.XML is therefore set even when
            // userList_ is null or the text is not XML.
            result.XML = res_;

            // The threshold 4 is compared directly against the log setting. The other methods in
            // this class compare against Cons.uselogKIND.Info instead.
            if (CloudClass.IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }

            // With no list, parsing is skipped entirely, so WarningCount is not reset and NotXML
            // is never reported.
            if (userList_ == null) { return; }
            try
            {

                // A parse failure jumps to the catch before the Clear below. A non-XML response
                // therefore leaves the caller's list as it was.
                XElement elm = XElement.Parse(res_);
                // The list is replaced, not appended to, unlike the GetUserLastSignIn and
                // GetUserList methods, which only append.
                userList_.Clear();
                // The query is deferred and runs during the foreach. Each child element that is
                // missing becomes null, which the assignments below map to "" or 0.
                var rows = from row in elm.Elements("row")
                           select new
                           {
                               errorCode = row.Attribute("errorCode"),
                               errorDetail = row.Element("errorDetail"),
                               conractorCd = row.Element("contractor_cd"),
                               id = row.Element("account_id"),
                               pass = row.Element("account_password"),
                               cid = row.Element("corporation_cd"),
                               cname = row.Element("corporation_nm"),
                               mail = row.Element("contractor_mail"),
                               name = row.Element("contractor_nm"),
                               kana = row.Element("contractor_kn"),
                               post = row.Element("contractor_post"),
                               auth = row.Element("authority_cd"),
                               prjectCd = row.Element("project_cd"),
                               groupCd = row.Element("group_cd"),
                               sectionCd = row.Element("section_cd"),
                               deviceLimit = row.Element("accessDeviceLimit"),
                               manageProjectId = row.Element("manageProjectId"),
                               availableProjectId = row.Element("availableProjectId"),
                               expirationDate = row.Element("expirationDate"),
                               domainOwnerFlag = row.Element("domainOwnerFlag"),
                               isEnableUpdateMail = row.Element("isEnableUpdateMail"),
                               docMailType = row.Element("doc_mail_type"),
                               ctr_upddt = row.Element("ctr_upddt"),
                               ctr_upddt_ms = row.Element("ctr_upddt_ms")
                           };

                // The counter is reset only on this path, so it reflects just the rows of this
                // response.
                result.WarningCount  = 0;
                foreach (var item in rows)
                {
                    TerioUser retUser = new TerioUser();

                    // The user is added before its fields are filled. If a setter throws partway,
                    // the partly filled entry stays in the list, and the catch reports NotXML.
                    userList_.Add(retUser);


                    // errorCode is read from an attribute, not a child element. When it is absent
                    // or not numeric, TryParse leaves ErrorCode at 0, so the row counts as no
                    // warning.
                    Int32.TryParse((String)item.errorCode , out retUser.ErrorCode);
                    retUser.ContractorId = item.conractorCd == null ? "" : (String)item.conractorCd;
                    retUser.ErrorDetail = (item.errorDetail == null ? "" : (String)item.errorDetail);
                    retUser.Id = item.id == null ? "" : (String)item.id;
                    retUser.Password = item.pass == null ? "" : (String)item.pass;
                    retUser.CorporationId = (item.cid == null ? "" : (String)item.cid);
                    retUser.CorporationName = (item.cname == null ? "" : (String)item.cname);
                    retUser.Mail = (item.mail ==  null? "" : (String)item.mail);
                    retUser.Name = item.name == null? "" : (String)item.name;
                    retUser.Kana = item.kana == null? "" : (String)item.kana;
                    retUser.Post = ( item.post == null  ? "" : (String)item.post);
                    // The one string s is reused to feed the setter methods for authority,
                    // project, group, managed and available project values. These receive ""
                    // rather than null when the element is missing.
                    string s = item.auth == null  ? "" : (String)item.auth;
                    retUser.SetAuthority(s);
                    s = item.prjectCd == null ? "" : (String)item.prjectCd;
                    retUser.SetProjectID(s);
                    s = item.groupCd == null ? "" : (String)item.groupCd;
                    retUser.SetGroupId(s);
                    retUser.SectionID = ( item.sectionCd == null? "" : (String)item.sectionCd);
                    // AccessDeviceLimit is kept as text; "" means the element was absent.
                    retUser.AccessDeviceLimit = (String)(item.deviceLimit == null ? "" : (String)item.deviceLimit); 
                    s = item.manageProjectId == null ? "": (String)item.manageProjectId;
                    retUser.SetManageProjectId(s);
                    s = item.availableProjectId == null ? "" : (String)item.availableProjectId;
                    retUser.SetAvailableProjectId(s);
                    retUser.ExpirationDate = item.expirationDate == null ? "" : (String)item.expirationDate;
                    int num;
                    // An absent element casts to a null string, which TryParse rejects. For
                    // example, "1" gives 1, while a missing flag or "yes" gives 0.
                    if (!Int32.TryParse((String)item.domainOwnerFlag, out num))
                    {
                        num = 0;
                    }
                    retUser.DomainOwnerFrag = num;

                    // The same fallback to 0 applies to isEnableUpdateMail.
                    if (!Int32.TryParse((String)item.isEnableUpdateMail, out num))
                    {
                        num = 0;
                    }
                    retUser.isEnableUpdateMail = num;

                    if (!Int32.TryParse((String)item.docMailType, out num))
                    {
                        num = 0;
                    }
                    // Enum.ToObject does not check that num is a defined member. A number outside
                    // DocMailTypeKind is stored as that raw value, and a missing element gives the
                    // member with value 0.
                    retUser.DocMailType = (TerioUser.DocMailTypeKind)Enum.ToObject(typeof(TerioUser.DocMailTypeKind), num);

                    // Unlike the other fields, a missing ctr_upddt_ms leaves infoUpdate null
                    // rather than "". Callers can therefore tell "not sent" from an empty value.
                    if(item.ctr_upddt_ms != null)
                    {
                        retUser.infoUpdate = (String)item.ctr_upddt_ms;
                    }
                    else
                    {
                        retUser.infoUpdate = null;
                    }

                    // Row errors are counted, not raised. For example, rows with errorCode 0, 5
                    // and 0 give WarningCount 1 while ErrorCode stays 0.
                    if (retUser.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch 
            {
                // Only ErrorCode changes. RetCode stays 0, so the public methods still see a
                // failure through the ErrorCode check and throw when _useException is set.
                result.ErrorCode = (int)Cons.Error.NotXML;
                return;
            }
        }

        #endregion

        #region プロジェクトメンバーの追加、削除

        /// <summary>
        /// プロジェクトからユーザー削除
        /// </summary>
        /// <param name="prjId_">削除するプロジェクトのID</param>
        /// <param name="user_">削除するユーザー</param>
        /// <param name="retList_">戻り値のリストを入れる、nullで使わない</param>
        /// <returns></returns>
        public WebApiRetern DeleteProjectMember(string prjId_, TerioUser user_, List<TerioUser> retList_ = null)
        {
            // The single user is wrapped in a list so the batch overload does the request, parsing
            // and error handling.
            List<TerioUser> userList = new List<TerioUser>();
            userList.Add(user_);
            return DeleteProjectMember(prjId_, userList, retList_);
        }

        /// <summary>
        /// プロジェクトからユーザー削除
        /// </summary>
        /// <param name="prjId_">削除するプロジェクトのID</param>
        /// <param name="user_">削除するユーザー</param>
        /// <param name="retList_">戻り値のリストを入れる、nullで使わない</param>
        /// <returns></returns>
        public WebApiRetern DeleteProjectMember(string prjId_, List<TerioUser> user_, List<TerioUser> retList_ = null)
        {
            // Exceptions from building the request or from AdminApiCall are not caught here and
            // reach the caller as they are.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            // Each user adds method[i]=deleteProjectMember, project_cd[i] and contractor_cd[i]. An
            // empty list sends only p=pc.
            for (int i = 0; i < user_.Count(); i++)
            {
                formData.Add("method[" + i + "]", "deleteProjectMember");
                formData.Add("project_cd[" + i + "]", prjId_);
                formData.Add("contractor_cd[" + i + "]", user_[i].ContractorId);
            }

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            if (result.RetCode == 0)
            {
                // When retList_ is given, its previous contents are cleared and replaced by the
                // returned rows.
                GetUserInfo(res, result, retList_);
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
        /// プロジェクトから権限とフォルダー権限を削除
        /// </summary>
        /// <param name="prjId_">削除するプロジェクトのID</param>
        /// <param name="contractorId">削除するユーザ</param>
        /// <param name="retList_">戻り値のリストを入れる、nullで使わない</param>
        /// <returns></returns>
        public WebApiRetern DeleteProjectMemberWithFolder(string prjId_, string contractorId, List<TerioUser> retList_ = null)
        {
            // This single-contractor form sends unindexed keys, like AddProjectMemberWithFolder
            // with one ID.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            formData.Add("method", "deleteProjectMemberWithFolder");
            formData.Add("project_cd", prjId_);
            formData.Add("contractor_cd", contractorId);

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            // The parse and its NotXML check run only when the server's RetCode is 0 and a list is
            // supplied.
            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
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
        /// プロジェクトから権限とフォルダ権限を抹消
        /// </summary>
        /// <param name="prjId_">抹消するプロジェクトのID</param>
        /// <param name="contractorIds">抹消するユーザー</param>
        /// <param name="retList_">戻り値のリストを入れる、nullで使わない</param>
        /// <returns></returns>
        public WebApiRetern DeleteProjectMemberWithFolder(string prjId_, List<String> contractorIds, List<TerioUser> retList_ = null)
        {
            // The same project ID is repeated at every index, paired with each contractor ID in
            // order.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");

            // The loop calls Count() on the list each pass. A null list throws a
            // NullReferenceException to the caller, since there is no catch.
            for (int i = 0; i < contractorIds.Count(); i++)
            {
                formData.Add("method[" + i + "]", "deleteProjectMemberWithFolder");
                formData.Add("project_cd[" + i + "]", prjId_);
                formData.Add("contractor_cd[" + i + "]", contractorIds[i]);
            }

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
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


        #endregion

        #region フォルダー権限

        /// <summary>
        /// //フォルダー権限Webapi
        /// </summary>
        /// <param name="grpId"></param>
        /// <param name="contractorId"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern AddFolderMember(string grpId, string contractorId, List<TerioUser> retList_ = null)
        {
            // Folder operations key on group_cd instead of project_cd; otherwise the request shape
            // matches the project-member calls.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            formData.Add("method", "addFolder");
            formData.Add("group_cd", grpId);
            formData.Add("contractor_cd", contractorId);

            String res = null;
            // As elsewhere, res receives the response text through the ref parameter for
            // GetUserInfo to parse.
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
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
        /// //フォルダー権限Webapi
        /// </summary>
        /// <param name="grpId"></param>
        /// <param name="contractorIds"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern AddFolderMember(string grpId, List<String> contractorIds, List<TerioUser> retList_ = null)
        {
            // This is the batch form: each contractor ID gets an indexed addFolder entry for the
            // same group.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            // For example, IDs {"x","y"} give group_cd[0] and group_cd[1] both equal to grpId,
            // with contractor_cd[0]=x and contractor_cd[1]=y.
            for (int i = 0; i < contractorIds.Count(); i++)
            {
                formData.Add("method[" + i + "]", "addFolder");
                formData.Add("group_cd[" + i + "]", grpId);
                formData.Add("contractor_cd[" + i + "]", contractorIds[i]);
            }

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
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
        /// //フォルダー権限削除
        /// </summary>
        /// <param name="grpId"></param>
        /// <param name="contractorId"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern DeleteFolderMember(string grpId, string contractorId, List<TerioUser> retList_ = null)
        {
            // This is the single-contractor removal of a folder permission. It is sent to the same
            // endpoint as the additions, told apart only by the method value.
            NameValueCollection formData = new NameValueCollection();
            formData.Add("p", "pc");
            formData.Add("method", "deleteFolder");
            formData.Add("group_cd", grpId);
            formData.Add("contractor_cd", contractorId);

            String res = null;
            WebApiRetern result = AdminApiCall(formData, "api/api_set_user.php", ref res);

            if (result.RetCode == 0)
            {
                GetUserInfo(res, result, retList_);
            }
            // Only ErrorCode and RetCode decide the throw; per-row warnings in WarningCount never
            // do.
            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }
        #endregion

        #region 不許可ダイアログのためのユーザ情報

        /// <summary>
        /// 不許可ダイアログのためのユーザ情報(プロジェクトで利用者が制限されている場合)
        /// </summary>
        public WebApiRetern GetUserLastSignIn(string prjId_, List<String> userIds_, List<TerioUser> userList_)
        {
            // The result is created up front so that every early return hands back an object and
            // never null.
            WebApiRetern result = new WebApiRetern();
            // Both variables are declared outside the try so the finally block can close the
            // response and delete the extracted files on every exit path.
            HttpWebResponse res = null;
            ZipInfo zipInfo = null;
            try
            {
                NameValueCollection formData = new NameValueCollection();
                // Unlike the admin calls above, no p=pc field is sent, and the response goes
                // through AccesPage and a zip archive rather than AdminApiCall.
                formData.Add("method", "getLastSignIn");
                formData.Add("projectId", prjId_);
                for (int i = 0; i < userIds_.Count(); i++)
                {
                    // Each allowed user ID is sent as userId[i]; an empty list sends only the
                    // method and project ID.
                    formData.Add("userId[" + i + "]", userIds_[i]);
                }
                // On a false return, result is returned as AccesPage left it. The finally still
                // runs, with zipInfo null so no folder is deleted.
                if (!AccesPage(formData, "api/api_get_user_info.php", result, ref res)) return result;

                // The raw header is kept in retHeader alongside the numeric code that GetRetcode
                // derives from it, so callers can inspect both.
                String header = res.Headers["X-Teriocloud-Result"];
                result.RetCode = GetRetcode(header);
                result.retHeader = header;
                if (result.RetCode != 0)
                {
                    return result;
                }

                // zipInfo is assigned before extraction, so even a failed ExtractZip leads the
                // finally to delete its ExtractFolder.
                zipInfo = new ZipInfo();
                result.ErrorCode = ExtractZip(res, zipInfo);
                if (result.ErrorCode != 0)
                {
                    return result;
                }

                // Only the first entry is read, and it must be named userInfo.xml. An empty
                // archive or any other first entry is reported as ErrorCode AccountLogin.
                if (zipInfo.EntryNames.Count == 0 || zipInfo.EntryNames[0] != "userInfo.xml") {
                    result.ErrorCode = (int)Cons.Error.AccountLogin;
                    return result;
                }
                string xmlString;
                // The file is read as UTF-8 from the extracted folder. An I/O failure here is not
                // caught and propagates after the finally runs.
                using (StreamReader reader = new StreamReader(Path.Combine(zipInfo.ExtractFolder, zipInfo.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    xmlString = reader.ReadToEnd();
                }
                try
                {
                    // result.XML is set only after a successful parse, so on NotXML it stays
                    // unset.
                    XElement elm = XElement.Parse(xmlString);

                    result.XML = xmlString;

                    // The log entry is written only when the configured level is at least Info.
                    if (CloudClass.IniSettings.UseLog >= (int)Cons.uselogKIND.Info)
                    {
                        result.WriteLog(Resources.msg_UserInfoGet);
                    }

                    // Each <user> element becomes one TerioUser. A missing child element maps to
                    // "" for text and 0 for the flag.
                    var rows = from user in elm.Elements("user")
                               select new
                               {
                                   id = user.Element("id"),
                                   name = user.Element("name"),
                                   expirationDate = user.Element("expirationDate"),
                                   lastSignIn = user.Element("lastSignIn"),
                                   domainOwnerFlag = user.Element("domainOwnerFlag"),
                               };

                    foreach (var item in rows)
                    {
                        TerioUser retUser = new TerioUser();
                        
                        // Rows are appended; the caller's list is not cleared first, so existing
                        // entries remain ahead of the new ones.
                        userList_.Add(retUser);

                        retUser.Id = item.id == null ? "" : (String)item.id;
                        retUser.Name = item.name == null ? "" : (String)item.name;
                        retUser.ExpirationDate = item.expirationDate == null ? "" : (String)item.expirationDate;
                        retUser.LastSignIn = item.lastSignIn == null ? "" : (String)item.lastSignIn;
                        int num;
                        if (!Int32.TryParse((String)item.domainOwnerFlag, out num))
                        {
                            num = 0;
                        }
                        retUser.DomainOwnerFrag = num;
                    }
                }
                catch
                {
                    // A parse failure, or any exception while filling users, becomes NotXML. Users
                    // added before the failure stay in the list.
                    result.ErrorCode = (int)Cons.Error.NotXML;
                    return result;
                }
            }

            finally
            {

                // The finally runs on every return above, including the early ones, so the
                // response is always closed once obtained.
                if (res != null)
                {
                    /* ストリームを閉じます */
                    res.Close();
                }
                if (zipInfo != null)
                {
                    // The extract folder is deleted and dropped from tempPathList so later
                    // temp-folder cleanup does not revisit it.
                    DeleteFolderAndFile(zipInfo.ExtractFolder);
                    tempPathList.Remove(zipInfo.ExtractFolder);
                }
            }
            return result;
        }

        /// <summary>
        /// 不許可ダイアログのためのユーザ情報(プロジェクトで利用者が制限されていない場合)
        /// </summary>
        public WebApiRetern GetUserLastSignIn(string prjId_,  List<TerioUser> userList_)
        {
            // Without _useException handling, this method reports errors only through the returned
            // result, never as WebApiException.
            WebApiRetern result = new WebApiRetern();
            HttpWebResponse res = null;
            ZipInfo zipInfo = null;
            try
            {
                NameValueCollection formData = new NameValueCollection();
                // This is the same request as the overload above, minus the userId[] list.
                formData.Add("method", "getLastSignIn");
                formData.Add("projectId", prjId_);
                // A false return from AccesPage leaves the error details in result and skips all
                // parsing.
                if (!AccesPage(formData, "api/api_get_user_info.php", result, ref res)) return result;

                String header = res.Headers["X-Teriocloud-Result"];
                result.RetCode = GetRetcode(header);
                result.retHeader = header;
                if (result.RetCode != 0)
                {
                    return result;
                }

                zipInfo = new ZipInfo();
                result.ErrorCode = ExtractZip(res, zipInfo);
                if (result.ErrorCode != 0)
                {
                    return result;
                }

                // A missing or misnamed first entry is reported as AccountLogin, not NotXML.
                if (zipInfo.EntryNames.Count == 0 || zipInfo.EntryNames[0] != "userInfo.xml")
                {
                    result.ErrorCode = (int)Cons.Error.AccountLogin;
                    return result;
                }
                string xmlString;
                using (StreamReader reader = new StreamReader(Path.Combine(zipInfo.ExtractFolder, zipInfo.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    xmlString = reader.ReadToEnd();
                }
                try
                {
                    XElement elm = XElement.Parse(xmlString);

                    result.XML = xmlString;

                    if (CloudClass.IniSettings.UseLog >= (int)Cons.uselogKIND.Info)
                    {
                        result.WriteLog(Resources.msg_UserInfoGet);
                    }

                    var rows = from user in elm.Elements("user")
                               select new
                               {
                                   id = user.Element("id"),
                                   name = user.Element("name"),
                                   expirationDate = user.Element("expirationDate"),
                                   lastSignIn = user.Element("lastSignIn"),
                                   domainOwnerFlag = user.Element("domainOwnerFlag"),
                               };

                    foreach (var item in rows)
                    {
                        TerioUser retUser = new TerioUser();

                        // New users are appended after whatever the caller's list already holds.
                        userList_.Add(retUser);

                        retUser.Id = item.id == null ? "" : (String)item.id;
                        retUser.Name = item.name == null ? "" : (String)item.name;
                        retUser.ExpirationDate = item.expirationDate == null ? "" : (String)item.expirationDate;
                        retUser.LastSignIn = item.lastSignIn == null ? "" : (String)item.lastSignIn;
                        int num;
                        if (!Int32.TryParse((String)item.domainOwnerFlag, out num))
                        {
                            num = 0;
                        }
                        retUser.DomainOwnerFrag = num;
                    }
                }
                catch
                {
                    // On NotXML, result.XML is left unset because the assignment follows the
                    // parse.
                    result.ErrorCode = (int)Cons.Error.NotXML;
                    return result;
                }
            }

            finally
            {

                if (res != null)
                {
                    /* ストリームを閉じます */
                    res.Close();
                }
                if (zipInfo != null)
                {
                    // This cleanup also runs when ExtractZip returned an error, because zipInfo
                    // was assigned before the extraction.
                    DeleteFolderAndFile(zipInfo.ExtractFolder);
                    tempPathList.Remove(zipInfo.ExtractFolder);
                }
            }
            return result;
        }
        #endregion

        #region ドメイン情報

        /// <summary>
        /// This delegates to the overload that takes a domain, passing this instance's Domain.
        /// </summary>
        public WebApiRetern GetDomainInfo()
        {
            return GetDomainInfo(Domain);
        }
        #endregion

        /// <summary>
        ///  利用者一覧を取得する(プロジェクトでの利用者制限はない場合を想定しています)
        /// </summary>
        /// <param name="userList_">利用者情報リスト</param>
        /// <returns></returns>
        public WebApiRetern GetUserList(List<TerioUser> userList_)
        {
            // This follows the same zip-based flow as GetUserLastSignIn but sends neither a
            // project ID nor user IDs.
            WebApiRetern result = new WebApiRetern();
            HttpWebResponse res = null;
            ZipInfo zipInfo = null;
            try
            {
                NameValueCollection formData = new NameValueCollection();
                // Only the method field is sent, with no projectId or userId entries. The same
                // getLastSignIn call is reused here for the whole user list.
                formData.Add("method", "getLastSignIn");
                // When AccesPage fails, its error state in result is returned and the finally
                // block still runs.
                if (!AccesPage(formData, "api/api_get_user_info.php", result, ref res)) return result;

                String header = res.Headers["X-Teriocloud-Result"];
                result.RetCode = GetRetcode(header);
                result.retHeader = header;
                if (result.RetCode != 0)
                {
                    return result;
                }

                zipInfo = new ZipInfo();
                // A nonzero value from ExtractZip becomes the ErrorCode and ends the call before
                // any file is read.
                result.ErrorCode = ExtractZip(res, zipInfo);
                if (result.ErrorCode != 0)
                {
                    return result;
                }

                // Only the first archive entry is examined; later entries are ignored.
                if (zipInfo.EntryNames.Count == 0 || zipInfo.EntryNames[0] != "userInfo.xml")
                {
                    result.ErrorCode = (int)Cons.Error.AccountLogin;
                    return result;
                }

                string xmlString;
                using (StreamReader reader = new StreamReader(Path.Combine(zipInfo.ExtractFolder, zipInfo.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    xmlString = reader.ReadToEnd();
                }


                try
                {
                    // Parsing and user construction share one catch, so any failure in either is
                    // reported as NotXML.
                    XElement elm = XElement.Parse(xmlString);

                    result.XML = xmlString;

                    if (CloudClass.IniSettings.UseLog >= (int)Cons.uselogKIND.Info)
                    {
                        result.WriteLog(Resources.msg_UserInfoGet);
                    }

                    var rows = from user in elm.Elements("user")
                               select new
                               {
                                   id = user.Element("id"),
                                   name = user.Element("name"),
                                   expirationDate = user.Element("expirationDate"),
                                   lastSignIn = user.Element("lastSignIn"),
                                   domainOwnerFlag = user.Element("domainOwnerFlag"),
                               };

                    foreach (var item in rows)
                    {
                        TerioUser retUser = new TerioUser();

                        // This appends only; clear the list beforehand if a fresh list is wanted.
                        userList_.Add(retUser);

                        retUser.Id = item.id == null ? "" : (String)item.id;
                        retUser.Name = item.name == null ? "" : (String)item.name;
                        retUser.ExpirationDate = item.expirationDate == null ? "" : (String)item.expirationDate;
                        retUser.LastSignIn = item.lastSignIn == null ? "" : (String)item.lastSignIn;
                        int num;
                        if (!Int32.TryParse((String)item.domainOwnerFlag, out num))
                        {
                            num = 0;
                        }
                        // An absent or non-numeric domainOwnerFlag gives 0 here, as in the other
                        // parsers.
                        retUser.DomainOwnerFrag = num;
                    }
                }
                catch
                {
                    result.ErrorCode = (int)Cons.Error.NotXML;
                    return result;
                }
            }

            finally
            {

                // The response is closed on every exit path once AccesPage has produced it.
                if (res != null)
                {
                    /* ストリームを閉じます */
                    res.Close();
                }
                if (zipInfo != null)
                {
                    // Deleting the folder and removing it from tempPathList go together, so the
                    // list never keeps a path that no longer exists.
                    DeleteFolderAndFile(zipInfo.ExtractFolder);
                    tempPathList.Remove(zipInfo.ExtractFolder);
                }
            }
            return result;
        }
    }
}
