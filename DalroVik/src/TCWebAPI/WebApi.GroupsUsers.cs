/*
 * Wraps the admin endpoints api/api_set_group.php and api/api_set_user.php as WebApi methods that
 * create, modify, delete and list groups and users. Most methods pack their arguments into a
 * NameValueCollection and pass it to AdminApiCall, which fills in the raw response text. Batch
 * calls use indexed keys such as method[0] and method[1], so several rows go out in one request.
 * When RetCode is 0 (or 800 for user create and modify), the response is passed to GetGroupInfo or
 * GetUserInfo with the caller's optional result list, and single-item overloads wrap their
 * arguments in one-element lists and delegate to the list versions. When _useException is set, a
 * nonzero ErrorCode or RetCode becomes a WebApiException instead of a returned status.
 */
using CloudClass;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using TCWebAPI;
using DalroVik;
using DalroVik.Properties;
using WebAPI;

namespace TCWebAPI
{
    #region "Admin Api"

    public partial class WebApi : IDisposable
    {
        #region "Group"

        /// <summary>
        /// グループ作成
        /// </summary>
        /// <param name="prjId_"></param>
        /// <param name="groupNames_"></param>
        /// <param name="groupKanas_"></param>
        /// <param name="groupDescs_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern CreateGroup(string prjId_,
            List<string> groupNames_, List<string> groupKanas_,
            List<string> groupDescs_, List<TerioGroup> retList_ = null)
        {
            // A batch create needs exactly one kana and one description per name. If the counts
            // differ, an ArgumentException is thrown before any field is built or any request is
            // sent.
            if (groupNames_.Count() != groupKanas_.Count() || groupNames_.Count() != groupDescs_.Count())
            {
                throw new ArgumentException("Parameter cannot be null", "CreateGroup");
            }

            //文字列置き換え
            for (int i = 0; i < groupNames_.Count(); i++)
            {
                // This rewrites the caller's own list in place. Every occurrence of the
                // Resources.commonFolder text in a name becomes "共有フォルダー", and the caller sees the
                // rewritten names after the call returns.
                groupNames_[i] = groupNames_[i].Replace(Resources.commonFolder, "共有フォルダー");
            }

            // This also works in place on the caller's list: every apostrophe-s pair is removed
            // from each description. For example, "Team's files" becomes "Team files".
            for (int i = 0; i < groupDescs_.Count(); i++)
            {
                groupDescs_[i] = groupDescs_[i].Replace("\'s", "");
            }

            // Keys carry the row index so one request holds every group. For two names the
            // collection holds p, then method[0], project_cd[0], group_nm[0], group_kn[0] and
            // group_description[0], then the same five keys with [1]. All rows share prjId_.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            for (int i = 0; i < groupNames_.Count(); i++)
            {
                ps.Add("method[" + i.ToString() + "]", "add");
                ps.Add("project_cd[" + i.ToString() + "]", prjId_);
                ps.Add("group_nm[" + i.ToString() + "]", groupNames_[i]);
                ps.Add("group_kn[" + i.ToString() + "]", groupKanas_[i]);
                ps.Add("group_description[" + i.ToString() + "]", groupDescs_[i]);
            }

            string res = null;
            // res receives the raw response text through the ref argument. It is parsed only when
            // RetCode is 0, and a nonzero RetCode is left for the check below.
            WebApiRetern result = AdminApiCall(ps, "api/api_set_group.php", ref res);
            if (result.RetCode == 0)
            {
                // グループ情報を取得する
                GetGroupInfo(res, result, retList_);
            }

            // GetGroupInfo can set ErrorCode to -2006 when parsing fails, so even a call with
            // RetCode 0 can end in a WebApiException here when _useException is on. Without
            // _useException the caller must inspect ErrorCode and RetCode on the returned value.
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
        /// This single-group overload wraps each argument in a one-element list and delegates to
        /// the batch version. The in-place name and description rewriting therefore touches only
        /// these temporary lists, never the caller's strings.
        /// </summary>
        public WebApiRetern CreateGroup(string prjId_,
            string groupName_, string groupKana_,
            string groupDesc_, List<TerioGroup> retList_ = null)
        {
            List<string> tmpGroupNames = new List<string>();
            tmpGroupNames.Add(groupName_);
            List<string> tmpGroupKanas = new List<string>();
            tmpGroupKanas.Add(groupKana_);
            List<string> tmpGroupDescs = new List<string>();
            tmpGroupDescs.Add(groupDesc_);

            return CreateGroup(prjId_, tmpGroupNames, tmpGroupKanas, tmpGroupDescs, retList_);
        }

        /// <summary>
        /// グループ情報更新
        /// ※全部の情報はマストなので、なにも変更しないものも値を必ずいれること
        /// </summary>
        /// <param name="prjId_"></param>
        /// <param name="groupId_"></param>
        /// <param name="groupName_"></param>
        /// <param name="groupKana_"></param>
        /// <param name="groupDesc_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ModifyGroup(string prjId_,
            string groupId_, string groupName_, string groupKana_,
            string groupDesc_, List<TerioGroup> retList_ = null)
        {
            // A single-row modify uses unindexed keys. Empty or null id, name, kana or description
            // values are left out of the request entirely rather than sent as empty strings.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            ps.Add("method", "modify");
            ps.Add("project_cd", prjId_);
            if (!string.IsNullOrEmpty(groupId_))
            {
                // Set replaces any existing value for the key. Since group_cd has not been added
                // yet at this point, it behaves the same as Add.
                ps.Set("group_cd", groupId_);
            }
            if (!string.IsNullOrEmpty(groupName_))
            {
                ps.Add("group_nm", groupName_);
            }
            if (!string.IsNullOrEmpty(groupKana_))
            {
                ps.Add("group_kn", groupKana_);
            }
            if (!string.IsNullOrEmpty(groupDesc_))
            {
                ps.Add("group_description", groupDesc_);
            }

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_group.php", ref res);
            if (result.RetCode == 0)
            {
                // グループ情報を取得する
                GetGroupInfo(res, result, retList_);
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
        public WebApiRetern ModifyGroup(
            string prjId_,
            List<string> groupIds_, List<string> groupName_,
            List<string> groupKana_, List<string> groupDesc_, List<TerioGroup> retList_ = null)
        {
            // In a batch modify, each row gets its own indexed method, project_cd and group
            // fields, mirroring the layout used by the batch CreateGroup.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");

            // The row count comes from groupIds_. Any non-null name, kana or description list
            // needs at least that many entries, or indexing throws ArgumentOutOfRangeException. A
            // null one of those lists leaves that field out for every row.
            for (int i = 0; i < groupIds_.Count(); i++)
            {
                ps.Add("method[" + i.ToString() + "]", "modify");
                ps.Add("project_cd[" + i.ToString() + "]", prjId_);
                if (groupIds_ != null)
                {
                    ps.Add("group_cd[" + i.ToString() + "]", groupIds_[i]);
                }
                if (groupName_ != null)
                {
                    ps.Add("group_nm[" + i.ToString() + "]", groupName_[i]);
                }
                if (groupKana_ != null)
                {
                    ps.Add("group_kn[" + i.ToString() + "]", groupKana_[i]);
                }
                if (groupDesc_ != null)
                {
                    ps.Add("group_description[" + i.ToString() + "]", groupDesc_[i]);
                }
            }

            string res = null;
            // Modify rows go to the same endpoint as add and delete; the method[i] value is what
            // tells the rows apart.
            WebApiRetern result = AdminApiCall(ps, "api/api_set_group.php", ref res);
            if (result.RetCode == 0)
            {
                // グループ情報を取得する
                GetGroupInfo(res, result, retList_);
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
        /// グループ削除
        /// </summary>
        /// <param name="prjId_"></param>
        /// <param name="groupId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern DeleteGroup(string prjId_, string groupId_, List<TerioGroup> retList_ = null)
        {
            // A single delete sends unindexed project_cd and group_cd. The response rows still go
            // through GetGroupInfo, so retList_ reports the per-row error codes.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            ps.Add("method", "delete");
            ps.Add("project_cd", prjId_);
            ps.Add("group_cd", groupId_);

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_group.php", ref res);
            if (result.RetCode == 0)
            {
                // グループ情報を取得する
                GetGroupInfo(res, result, retList_);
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
        public WebApiRetern DeleteGroup(string prjId_, List<string> groupIds_, List<TerioGroup> retList_ = null)
        {
            // An empty id list returns a fresh success result with ErrorCode and RetCode 0,
            // without calling the server. retList_ is left untouched and no exception can follow.
            if (groupIds_.Count() == 0)
            {
                WebApiRetern res = new WebApiRetern();
                res.ErrorCode = 0;
                res.RetCode = 0;
                return res;
            }
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            // idx tracks the position in groupIds_. For example, ids ["g1","g2"] produce
            // group_cd[0]=g1 and group_cd[1]=g2, each paired with method delete and the same
            // project_cd.
            int idx = 0;
            foreach (var gid in groupIds_)
            {
                ps.Add("method[" + idx.ToString() + "]", "delete");
                ps.Add("project_cd[" + idx.ToString() + "]", prjId_);
                ps.Add("group_cd[" + idx.ToString() + "]", gid);
                idx++;
            }

            // It is named res2 because a local called res already exists in the early-return block
            // above, and C# does not allow that name to be redeclared in the enclosing scope.
            string res2 = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_group.php", ref res2);
            if (result.RetCode == 0)
            {
                // グループ情報を取得する
                GetGroupInfo(res2, result, retList_);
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
        /// グループ一覧出力(プロジェクト指定)
        /// </summary>
        /// <param name="prjId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetGroupInProject(string prjId_, List<TerioGroup> retList_ = null)
        {
            // Empty id, name and kana are forwarded; the full overload leaves those out of the
            // request, so every group of the project is requested.
            return GetGroupInProject(prjId_, "", "", "", retList_);
        }

        public WebApiRetern GetGroupInProject(string prjId_,
            string groupId_, string groupName_, string groupKana_,
            List<TerioGroup> retList_ = null)
        {
            // Only query fields are sent. Unlike the add, modify and delete calls, no p or method
            // entry is added; the request carries project_cd plus whichever filters are non-empty.
            var ps = new NameValueCollection();
            ps.Add("project_cd", prjId_);
            if (!string.IsNullOrEmpty(groupId_))
            {
                ps.Add("group_cd", groupId_);
            }
            if (!string.IsNullOrEmpty(groupKana_))
            {
                ps.Add("group_kn", groupKana_);
            }
            if (!string.IsNullOrEmpty(groupName_))
            {
                ps.Add("group_nm", groupName_);
            }


            string res = null;
            // The result rows are parsed into retList_ through the same GetGroupInfo path as the
            // write calls.
            WebApiRetern result = AdminApiCall(ps, "api/api_set_group.php", ref res);
            if (result.RetCode == 0)
            {
                // グループ情報を取得する
                GetGroupInfo(res, result, retList_);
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
        /// グループ情報取得
        /// </summary>
        /// <param name="res"></param>
        /// <param name="result"></param>
        /// <param name="groupList_"></param>
        private void GetGroupInfo(string res, WebApiRetern result, List<TerioGroup> groupList_)
        {
            // This step runs for every call that reached RetCode 0, even without a result list.
            // The raw response is stored on result.XML and, when IniSettings.UseLog is 4 or
            // higher, written to the log before any parsing.
            result.XML = res;
            if (IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }

            // With no list, nothing is parsed at all. WarningCount keeps whatever value it already
            // had, and a malformed response does not set an error code.
            if (groupList_ == null)
            {
                return;
            }

            try
            {
                // The caller's list is emptied first, so it holds only this response's rows. If
                // parsing throws after some rows were added, those rows stay in the list while
                // ErrorCode is set to -2006.
                groupList_.Clear();
                // Each row element directly under the root becomes one entry; errorCode is read as
                // an attribute and the other fields as child elements. XElement.Parse throws on
                // invalid or null text, which the catch below turns into an error code.
                var x = from co in XElement.Parse(res).Elements("row")
                        select new
                        {
                            AttrError = co.Attribute("errorCode"),
                            result1 = co.Element("errorDetail"),
                            result2 = co.Element("group_cd"),
                            result3 = co.Element("group_nm"),
                            result4 = co.Element("group_kn"),
                            result5 = co.Element("group_description")
                        };

                // WarningCount is reset here and rebuilt from the rows, one per row whose
                // errorCode is nonzero.
                result.WarningCount = 0;

                foreach (var elm in x)
                {
                    TerioGroup alravioGroup = new TerioGroup();
                    groupList_.Add(alravioGroup);
                    // Casting a missing attribute to string gives null. A null or non-numeric
                    // errorCode makes TryParse fail and set ErrorCode to 0, so such a row counts
                    // as success.
                    Int32.TryParse((string)elm.AttrError, out alravioGroup.ErrorCode);
                    // Missing child elements become empty strings, so the fields of a parsed
                    // TerioGroup are never null.
                    alravioGroup.ErrorDetail = elm.result1 == null ? "" : elm.result1.Value;
                    alravioGroup.Id = elm.result2 == null ? "" : elm.result2.Value;
                    alravioGroup.Name = elm.result3 == null ? "" : elm.result3.Value;
                    alravioGroup.Kana = elm.result4 == null ? "" : elm.result4.Value;
                    alravioGroup.Description = elm.result5 == null ? "" : elm.result5.Value;
                    if (alravioGroup.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // Any exception while parsing is swallowed and reported as ErrorCode -2006 instead
                // of being thrown. With _useException the calling method then raises
                // WebApiException from that code.
                result.ErrorCode = -2006;
            }
        }
        /// <summary>
        /// Removes every group of a project in two round trips: GetGroupInProject lists them, then
        /// DeleteGroup deletes all their ids in one batch. fileList_ receives the delete response
        /// rows.
        /// </summary>
        public WebApiRetern DeleteProjectGroup(string prjId_, List<TerioGroup> fileList_)
        {
            List<TerioGroup> groupList = new List<TerioGroup>();
            WebApiRetern result = GetGroupInProject(prjId_, groupList);
            // A lookup that NoError reports as failed is returned as is, and no delete is
            // attempted.
            if (result.NoError() == false)
            {
                return result;
            }

            List<string> gropuIds = new List<string>();

            groupList.ForEach(x =>
            {
                gropuIds.Add(x.Id);
            });
            // groupList is needed only for the ids, so it is emptied once they have been copied.
            groupList.Clear();

            // When the project has no groups, no delete request is made. The lookup result is what
            // is returned, and fileList_ is left unchanged.
            if (gropuIds.Count() > 0)
            {
                result = DeleteGroup(prjId_, gropuIds, fileList_);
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

        #region "User"

        /// <summary>
        /// ユーザー作成
        /// </summary>
        /// <param name="userList_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern CreateUser(List<TerioUser> userList_, List<TerioUser> retList_ = null)
        {
            // Each user gets its own indexed row of fields. For example, two users yield
            // account_id[0] and account_id[1], and so on. Authority, project and group memberships
            // are sent as comma text built by TerioUser helpers.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            for (int i = 0; i < userList_.Count(); i++)
            {
                ps.Add("method[" + i.ToString() + "]", "add");
                ps.Add("account_id[" + i.ToString() + "]", userList_[i].Id);
                ps.Add("account_password[" + i.ToString() + "]", userList_[i].Password);
                ps.Add("corporation_cd[" + i.ToString() + "]", userList_[i].CorporationId);
                ps.Add("contractor_mail[" + i.ToString() + "]", userList_[i].Mail);
                ps.Add("contractor_nm[" + i.ToString() + "]", userList_[i].Name);
                ps.Add("contractor_kn[" + i.ToString() + "]", userList_[i].Kana);
                ps.Add("contractor_post[" + i.ToString() + "]", userList_[i].Post);
                ps.Add("authority_cd[" + i.ToString() + "]", userList_[i].GetAuthorityCommaText());
                ps.Add("accessDeviceLimit[" + i.ToString() + "]", userList_[i].AccessDeviceLimit);
                // project_cd and group_cd are left out of a row when the user's comma text is
                // empty. The other fields of the row are added unconditionally.
                if (userList_[i].GetProjectIDCommaText() != "")
                {
                    ps.Add("project_cd[" + i.ToString() + "]", userList_[i].GetProjectIDCommaText());
                }
                if (userList_[i].GetGroupIdCommaText() != "")
                {
                    ps.Add("group_cd[" + i.ToString() + "]", userList_[i].GetGroupIdCommaText());
                }
                ps.Add("section_cd[" + i.ToString() + "]", userList_[i].SectionID);
                // 無期限なら空文字を入れる
                ps.Add("expirationDate[" + i.ToString() + "]", userList_[i].ExpirationDate);
                ps.Add("isEnableUpdateMail[" + i.ToString() + "]", userList_[i].isEnableUpdateMail.ToString());
                // The cast means the doc mail type goes out as its numeric value rather than as a
                // name.
                ps.Add("doc_mail_type[" + i.ToString() + "]", ((int)userList_[i].DocMailType).ToString());
            }

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res);
            // A RetCode of 800 is accepted alongside 0. The response rows are parsed, and the
            // exception check below also lets 800 pass.
            if (result.RetCode == 0 ||
                result.RetCode == 800)
            {
                // ユーザー情報を取得する
                GetUserInfo(res, result, retList_);
            }


            if (_useException)
            {
                // The same 800 exemption applies here, so with _useException a RetCode of 800 is
                // returned instead of thrown.
                if (result.ErrorCode != 0 || (result.RetCode != 0 && result.RetCode != 800))
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }
        /// <summary>
        /// Wraps one user in a list so the single-user create follows exactly the batch path.
        /// </summary>
        public WebApiRetern CreateUser(TerioUser user_, List<TerioUser> retList_ = null)
        {
            List<TerioUser> tmpUserList = new List<TerioUser>();
            tmpUserList.Add(user_);
            return CreateUser(tmpUserList, retList_);
        }

        /// <summary>
        /// ユーザー情報更新
        /// ※全部の情報はマストなので、なにも変更しないものも値を必ずいれること
        /// </summary>
        /// <param name="user_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ModifyUser(TerioUser user_, List<TerioUser> retList_ = null)
        {
            // Wraps one user in a list and delegates, so the indexed batch format is used even for
            // one row.
            List<TerioUser> tmpUserList = new List<TerioUser>();
            tmpUserList.Add(user_);

            return ModifyUser(tmpUserList, retList_);
        }

        public WebApiRetern ModifyUser(List<TerioUser> user_, List<TerioUser> retList_ = null)
        {
            // Unlike CreateUser, each modify row also needs ContractorId and sends no password.
            // Per the summary above, fields meant to stay unchanged must still carry their current
            // values.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            for (int i = 0; i < user_.Count(); i++)
            {
                ps.Add("method[" + i.ToString() + "]", "modify");
                ps.Add("contractor_cd[" + i.ToString() + "]", user_[i].ContractorId);
                ps.Add("account_id[" + i.ToString() + "]", user_[i].Id);
                ps.Add("corporation_cd[" + i.ToString() + "]", user_[i].CorporationId);
                ps.Add("contractor_mail[" + i.ToString() + "]", user_[i].Mail);
                ps.Add("contractor_nm[" + i.ToString() + "]", user_[i].Name);
                ps.Add("contractor_kn[" + i.ToString() + "]", user_[i].Kana);
                ps.Add("contractor_post[" + i.ToString() + "]", user_[i].Post);
                ps.Add("authority_cd[" + i.ToString() + "]", user_[i].GetAuthorityCommaText());
                // accessDeviceLimit is sent only when UpdateAccessDeviceLimit is set on the user;
                // otherwise the field is absent from that row.
                if (user_[i].UpdateAccessDeviceLimit)
                {
                    ps.Add("accessDeviceLimit[" + i.ToString() + "]", user_[i].AccessDeviceLimit);
                }

                if (user_[i].GetProjectIDCommaText() != "")
                {
                    ps.Add("project_cd[" + i.ToString() + "]", user_[i].GetProjectIDCommaText());
                }
                if (user_[i].GetGroupIdCommaText() != "")
                {
                    ps.Add("group_cd[" + i.ToString() + "]", user_[i].GetGroupIdCommaText());
                }
                // ManageProjectId is read directly, so it must not be null. When it is empty, an
                // explicit empty manageProjectId is still sent for the row rather than leaving the
                // key out.
                if (user_[i].ManageProjectId.Count > 0)
                {
                    ps.Add("manageProjectId[" + i.ToString() + "]", user_[i].ManageProjectIdCommaText());
                }
                else
                {
                    ps.Add("manageProjectId[" + i.ToString() + "]", "");
                }
                ps.Add("section_cd[" + i.ToString() + "]", user_[i].SectionID);
                // 無期限なら空文字を入れる
                ps.Add("expirationDate[" + i.ToString() + "]", user_[i].ExpirationDate);
                ps.Add("isEnableUpdateMail[" + i.ToString() + "]", user_[i].isEnableUpdateMail.ToString());
                ps.Add("doc_mail_type[" + i.ToString() + "]", ((int)user_[i].DocMailType).ToString());
                // infoUpdate is sent for every modify row.
                ps.Add("infoUpdate[" + i.ToString() + "]", user_[i].infoUpdate);
            }

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res);
            // As in CreateUser, RetCode 800 is parsed and later not thrown.
            if (result.RetCode == 0 ||
                result.RetCode == 800)
            {
                // ユーザー情報を取得する
                GetUserInfo(res, result, retList_);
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
        /// パスワード設定(管理者のみ)
        /// </summary>
        /// <param name="userId_"></param>
        /// <param name="pass_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ModifyUserPassword(string userId_, string pass_, List<TerioUser> retList_ = null)
        {
            // An administrator's reset of a single account sends only the account id and the new
            // password. Unlike ChangeUserPassword, _Pass is not updated here.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            ps.Add("method", "resetPassword");
            ps.Add("account_id", userId_);
            ps.Add("account_password", pass_);

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res);
            if (result.RetCode == 0)
            {
                // ユーザー情報を取得する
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
        /// パスワード変更(ユーザーのみ)
        /// </summary>
        /// <param name="userId_"></param>
        /// <param name="oldPass_"></param>
        /// <param name="pass_"></param>
        /// <param name="confirm"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ChangeUserPassword(string userId_, string oldPass_, string pass_, string confirm, List<TerioUser> retList_ = null)
        {
            // A user changing their own password sends the new password, the old one and the
            // confirmation as unindexed fields.
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            ps.Add("method", "changePassword");
            ps.Add("account_id", userId_);
            ps.Add("account_password", pass_);
            ps.Add("account_password_old", oldPass_);
            ps.Add("account_password_confirmation", confirm);

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res);
            if (result.RetCode == 0)
            {
                // A temporary list stands in when the caller passes none, so the per-row error
                // codes can still be checked below.
                bool nullFlag = false;
                if (retList_ == null)
                {
                    nullFlag = true;
                    retList_ = new List<TerioUser>();
                }

                // ユーザー情報を取得する
                GetUserInfo(res, result, retList_);

                // WarningCount is recounted from the returned rows, one per row whose ErrorCode is
                // nonzero.
                result.WarningCount = 0;
                foreach (var p in retList_)
                {
                    if (p.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
                // The new password is kept in _Pass only when IsWarning reports no warning. On a
                // warning the stored password stays as it was.
                if (result.IsWarning() == false)
                {
                    this._Pass = pass_;
                }

                if (nullFlag)
                {
                    retList_ = null;
                }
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
        /// リスト指定パスワード変更(管理者のみ)
        /// </summary>
        /// <param name="userId_"></param>
        /// <param name="pass_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ResetUserPassword(
            List<string> userId_, List<string> pass_,
            List<TerioUser> retList_ = null)
        {
            // Ids and passwords are paired by position, so their counts must match. A mismatch
            // throws ArgumentException before any request is sent.
            if (userId_.Count() != pass_.Count())
            {
                throw new ArgumentException("Parameter list count error", "ResetUserPassword");
            }

            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            // For example, ids ["u1","u2"] with passwords ["p1","p2"] send account_id[0]=u1 with
            // account_password[0]=p1, and account_id[1]=u2 with account_password[1]=p2, each with
            // method resetPassword.
            for (int i = 0; i < userId_.Count(); i++)
            {
                ps.Add("method[" + i.ToString() + "]", "resetPassword");
                ps.Add("account_id[" + i.ToString() + "]", userId_[i]);
                ps.Add("account_password[" + i.ToString() + "]", pass_[i]);
            }

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res);
            if (result.RetCode == 0)
            {
                bool nullFlag = false;
                if (retList_ == null)
                {
                    nullFlag = true;
                    retList_ = new List<TerioUser>();
                }
                // ユーザー情報を取得する
                GetUserInfo(res, result, retList_);

                // Warnings are recounted from the rows as in ChangeUserPassword. A row that
                // succeeded is further checked against the signed-in user.
                result.WarningCount = 0;
                foreach (var p in retList_)
                {
                    if (p.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                    else if (p.Id == this.ThisUser.Id)
                    {
                        // 自分のパスワードを変えた場合は保持する
                        int targetIndex = userId_.IndexOf(p.Id);
                        // The password comes from the position of that id in userId_. With ids
                        // ["a","b"], passwords ["p1","p2"] and ThisUser.Id "b", IndexOf returns 1
                        // and _Pass becomes "p2". IndexOf finds the first match, so a repeated id
                        // uses its first password.
                        this._Pass = pass_[targetIndex];
                    }
                }
                if (nullFlag)
                {
                    retList_ = null;
                }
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
        /// ユーザー削除
        /// パラメーターをリストで与えた場合はリスト指定の条件でユーザー削除
        /// </summary>
        /// <param name="contIds_"></param>
        /// <param name="accIds_"></param>
        /// <param name="corpIds_"></param>
        /// <param name="names_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern DeleteUser(List<string> contIds_, List<string> accIds_, List<string> corpIds_, List<string> names_, List<TerioUser> retList_ = null)
        {
            // An empty contIds_ returns a fresh success result without calling the server, before
            // the other lists are even examined.
            if (contIds_.Count() == 0)
            {
                WebApiRetern res = new WebApiRetern();
                res.ErrorCode = 0;
                res.RetCode = 0;
                return res;
            }

            // contIds_, accIds_ and corpIds_ must have equal counts, because rows are built by
            // matching positions across them.
            if (contIds_.Count() != accIds_.Count() || contIds_.Count() != corpIds_.Count())
            {
                throw new ArgumentException("Parameter list count error", "DeleteUser");
            }

            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            for (int i = 0; i < contIds_.Count(); i++)
            {
                // Each row needs non-empty contractor id, account id, corporation id and name. One
                // blank value throws ArgumentException before anything is sent, so no partial
                // batch goes out.
                if (string.IsNullOrEmpty(contIds_[i]) || string.IsNullOrEmpty(accIds_[i]) ||
                    string.IsNullOrEmpty(corpIds_[i]) || string.IsNullOrEmpty(names_[i]))
                {
                    throw new ArgumentException("Parameter cannot be null", "DeleteUser");
                }
                ps.Add("method[" + i.ToString() + "]", "delete");
                ps.Add("contractor_cd[" + i.ToString() + "]", contIds_[i]);
                ps.Add("account_id[" + i.ToString() + "]", accIds_[i]);
                ps.Add("corporation_cd[" + i.ToString() + "]", corpIds_[i]);
                ps.Add("contractor_nm[" + i.ToString() + "]", names_[i]);
            }

            // It is named res2 because the early-return block above already declares a local res.
            string res2 = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res2);
            if (result.RetCode == 0)
            {
                // ユーザー情報を取得する
                GetUserInfo(res2, result, retList_);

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
        /// Flattens the users into four parallel lists in the same order. An empty users_ reaches
        /// the early success return of the list overload.
        /// </summary>
        public WebApiRetern DeleteUser(List<TerioUser> users_, List<TerioUser> retList_ = null)
        {
            List<string> contIds = new List<string>();
            List<string> accIds = new List<string>();
            List<string> corpIds = new List<string>();
            List<string> names = new List<string>();
            foreach (var user in users_)
            {
                contIds.Add(user.ContractorId);
                accIds.Add(user.Id);
                corpIds.Add(user.CorporationId);
                names.Add(user.Name);
            }

            return DeleteUser(contIds, accIds, corpIds, names, retList_);
        }

        /// <summary>
        /// Wraps the four single values in one-element lists, so the same non-empty checks apply to
        /// them.
        /// </summary>
        public WebApiRetern DeleteUser(string contId_, string accId_, string corpId_, string name_, List<TerioUser> retList_ = null)
        {
            List<string> contIds = new List<string>();
            List<string> accIds = new List<string>();
            List<string> corpIds = new List<string>();
            List<string> names = new List<string>();
            contIds.Add(contId_);
            accIds.Add(accId_);
            corpIds.Add(corpId_);
            names.Add(name_);

            return DeleteUser(contIds, accIds, corpIds, names, retList_);
        }

        /// <summary>
        /// セキュアID登録解除
        /// </summary>
        /// <param name="contIds_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern ClearSecureId(List<string> contIds_, List<TerioUser> retList_ = null)
        {
            // An empty id list returns a success result without a server call.
            if (contIds_.Count() == 0)
            {
                WebApiRetern res = new WebApiRetern();
                res.ErrorCode = 0;
                res.RetCode = 0;
                return res;
            }

            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            for (int i = 0; i < contIds_.Count(); i++)
            {
                // A blank contractor id throws before any request, and each row carries only
                // method clearSecureId and the contractor code.
                if (string.IsNullOrEmpty(contIds_[i]))
                {
                    throw new ArgumentException("Parameter cannot be null", "ClearSecureId");
                }
                ps.Add("method[" + i.ToString() + "]", "clearSecureId");
                ps.Add("contractor_cd[" + i.ToString() + "]", contIds_[i]);
            }

            string res2 = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res2);
            if (result.RetCode == 0)
            {
                // ユーザー情報を取得する
                GetUserInfo(res2, result, retList_);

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
        public WebApiRetern ClearSecureId(string contId_, List<TerioUser> retList_ = null)
        {
            // Wraps one id in a list and delegates, so a blank id throws the same
            // ArgumentException.
            List<string> tmpContIds = new List<string>();
            tmpContIds.Add(contId_);
            return ClearSecureId(tmpContIds, retList_);
        }

        /// <summary>
        /// ユーザー情報を出力する(プロジェクト指定)
        /// </summary>
        /// <param name="prjId_"></param>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetUser(string prjId_, List<TerioUser> retList_ = null)
        {
            // All filters are passed empty. Because the full overload sends prjId_ only together
            // with availableProjectId_, this request carries no project field.
            return GetUser(prjId_, "", "", "", "", retList_);
        }
        public WebApiRetern GetUser(string prjId_, string groupId_, List<TerioUser> retList_ = null)
        {
            // Only the group filter is set. The project id is passed along but not sent, for the
            // same reason as in the overload above.
            return GetUser(prjId_, groupId_, "", "", "", retList_);
        }
        public WebApiRetern GetAvailableUser(string prjId_, string groupId_, List<TerioUser> retList_ = null)
        {
            // Forwards exactly the same arguments as GetUser(prjId_, groupId_, retList_), so both
            // build an identical request.
            return GetUser(prjId_, groupId_, "", "", "", retList_);
        }

        /// <summary>
        /// ユーザー情報を出力する
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="groupId_">グループID</param>
        /// <param name="auth_">権限</param>
        /// <param name="sectionId_">所属部署ID</param>
        /// <param name="availableProjectId_">所属プロジェクトID</param>
        /// <param name="retList_">レスポンス</param>
        /// <returns>実行結果</returns>
        public WebApiRetern GetUser(string prjId_,
            string groupId_, string auth_, string sectionId_,
            string availableProjectId_, List<TerioUser> retList_ = null)
        {
            var ps = new NameValueCollection();
            ps.Add("p", "pc");
            // method all with no indexed keys; each non-empty filter narrows the listing.
            ps.Add("method", "all");
            if (!string.IsNullOrEmpty(groupId_))
            {
                ps.Add("group_cd", groupId_);
            }
            if (!string.IsNullOrEmpty(auth_))
            {
                ps.Add("authority_cd", auth_);
            }
            if (!string.IsNullOrEmpty(sectionId_))
            {
                ps.Add("section_cd", sectionId_);
            }
            // projectId is sent only paired with availableProjectId. When availableProjectId_ is
            // empty, prjId_ is ignored entirely.
            if (!string.IsNullOrEmpty(availableProjectId_))
            {
                ps.Add("availableProjectId", availableProjectId_);
                ps.Add("projectId", prjId_);
            }

            string res = null;
            WebApiRetern result = AdminApiCall(ps, "api/api_set_user.php", ref res);
            if (result.RetCode == 0)
            {
                // ユーザー情報を取得する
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
        /// Fetches the user list with GetUserList, then looks up each listed account with
        /// GetUserByAccountId in batches of at most 100 ids. Each batch's results are appended to
        /// retList_, which is not cleared first.
        /// </summary>
        public WebApiRetern GetAllUser(List<TerioUser> retList_)
        {
            WebApiRetern result;
            List<TerioUser> userList = new List<TerioUser>();
            // Only the Id of each user in this list is used; the detailed rows come from the
            // batched lookups.
            result = this.GetUserList(userList);

            int idx = 0;
            // API GetUserByAccountId で問い合わせるIDを格納
            List<string> linkIds = new List<string>();
            // API GetUserByAccountId の結果を格納
            List<TerioUser> tmpUser = new List<TerioUser>();

            foreach (var item in userList)
            {
                linkIds.Add(item.Id);
                idx++;
                // For example, 250 users lead to lookups with 100, 100 and then 50 ids. linkIds
                // and idx restart after each full batch.
                if (idx == 100)
                {
                    // 100個で問い合わせしてみる
                    result = this.GetUserByAccountId(linkIds, tmpUser);
                    // An error ends the whole operation with that result. Rows from earlier
                    // batches stay in retList_.
                    if (IsApiResultError(result))
                    {
                        return result;
                    }
                    retList_.AddRange(tmpUser);
                    linkIds.Clear();
                    idx = 0;
                }
            }
            // This sends the leftover ids below a full batch. When the count is an exact multiple
            // of 100, or the list is empty, no extra call is made.
            if (idx != 0)
            {
                // 残りを問い合わせる
                result = this.GetUserByAccountId(linkIds, tmpUser);
                if (IsApiResultError(result))
                {
                    return result;
                }
                retList_.AddRange(tmpUser);
            }
            // The status returned is that of the last lookup, or the GetUserList result when no
            // lookup ran.
            return result;
        }

        #endregion
    }
    #endregion
}
