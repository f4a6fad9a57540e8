/*
 * Wraps the administrative server calls for domain information, take-out cost, sections and
 * project folders. Requests are built as a NameValueCollection and posted through AdminApiCall to
 * a PHP endpoint, and the returned XML is parsed only when RetCode is 0. Batch requests use
 * indexed keys such as method[0] and section_nm[0], and the single-item overloads wrap their
 * argument in a one-element list and delegate. XmlToDomainInfo and GetSectionInfo turn the XML
 * into DomainInfo or TerioSection objects, and folder results go to GetFolderInfo. Most methods
 * then throw WebApiException when _useException is set and either RetCode or ErrorCode is nonzero.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using WebAPI;

namespace TCWebAPI
{
    public partial class WebApi
    {
        /// <summary>
        /// ドメイン情報取得API
        /// </summary>
        /// <param name="dinfo">本メソッドで取得したドメイン情報を保持する場合に渡す<see cref="DomainInfo"/>。nullの場合はクラス内保持しない</param>
        /// <returns>実行結果。取得ドメイン情報はdinfo、もしくはWebApi::Domainを参照</returns>
        public WebApiRetern GetDomainInfo(DomainInfo dinfo)
        {

            // The endpoint gets exactly one parameter, corporation_cd, sent as an empty string
            // rather than left out.
            NameValueCollection p = new NameValueCollection();
            p.Add("corporation_cd", "");
            string xml = null;
            // AdminApiCall fills xml through the ref argument, so xml stays null unless the call
            // reaches the server and returns a body.
            var r = AdminApiCall(p, "api/api_get_domain_info.php", ref xml);
            if (r.RetCode == 0)
            {
                // The raw XML is kept on the result before any parsing, so callers can still read
                // it when parsing fails or dinfo is null.
                r.XML = xml;
                if (dinfo == null)
                {
                    // With a null dinfo the method returns here, before the _useException check
                    // and before AccountId is set, so no parsed domain data leaves this method.
                    return r;
                }
                try
                {
                    XmlToDomainInfo(xml, dinfo);
                }
                catch //例外はエラーコード設定にする
                {
                    // Any parse exception, such as malformed XML, becomes ErrorCode -2006 on a
                    // result whose RetCode is still 0. The _useException block below can then turn
                    // it into a WebApiException.
                    r.ErrorCode = -2006;
                }
            }

            if (_useException)
            {
                // Either code being nonzero is enough to throw: a transport or server failure in
                // RetCode, or the -2006 parse failure in ErrorCode.
                if (r.ErrorCode != 0 || r.RetCode != 0)
                {
                    throw new WebApiException(r.ErrorStr, r);
                }
            }
            if (dinfo != null)
            {
                // AccountId is stamped with _user whenever dinfo was supplied, even after a failed
                // call or parse, provided no exception was thrown above.
                dinfo.AccountId = _user;
            }
            return r;
        }

        /// <summary>
        /// 持ち出しコスト取得
        /// </summary>
        /// <param name="projectId">プロジェクトID</param>
        /// <param name="fileList">対象ファイルリスト</param>
        /// <param name="retDomainInfo">取得したドメイン情報の格納先</param>
        /// <returns></returns>
        public WebApiRetern GetTakeOutCost(string projectId, List<SyncFile> fileList, DomainInfo retDomainInfo)
        {
            var p = new NameValueCollection();
            // Each file contributes three keys that share one index, so file 2 sends fil_nm[2],
            // mark[2] and msp_cd[2] together.
            p.Add("p", "pc");
            p.Add("mpr_id", projectId);
            for (int cnt = 0; cnt < fileList.Count(); cnt++)
            {
                // The server receives the file id with ".xml" appended, so FileId "abc" is sent as
                // "abc.xml". The folder id is sent separately as msp_cd.
                p.Add("fil_nm[" + cnt.ToString() + "]", fileList[cnt].FileId + ".xml");
                p.Add("mark[" + cnt.ToString() + "]", fileList[cnt].Mark.ToString());
                p.Add("msp_cd[" + cnt.ToString() + "]", fileList[cnt].FolderId);
            }

            string xml = null;
            // Count() on a null fileList throws ArgumentNullException before this call. An empty
            // list sends only p and mpr_id.
            var result = AdminApiCall(p, "operation/operation_takeOutCost.php", ref xml);
            if (result.RetCode == 0)
            {
                // WarningCount is reset to 0 for this call; nothing below raises it again.
                result.WarningCount = 0;
                result.XML = xml;
                if (retDomainInfo == null)
                {
                    // When the caller passes null, a local DomainInfo is created so the parse
                    // still runs and still sets -2006 on malformed XML. The caller keeps its null,
                    // because the parameter is not passed by ref.
                    retDomainInfo = new DomainInfo();
                }
                try
                {
                    XmlToDomainInfo(xml, retDomainInfo);
                    // The cost-count log entry is written only at log level 3 or higher, and only
                    // after parsing succeeds.
                    if (CloudClass.IniSettings.UseLog >= 3)
                    {
                        result.WriteLog(DalroVik.Properties.Resources.exportCostCountGet);
                    }
                }
                catch
                {
                    result.ErrorCode = -2006;
                }
            }
            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }
            if (retDomainInfo != null)
            {
                // After a successful call retDomainInfo is never null here, because of the
                // substitution above. It can only be null after a failed call made with a null
                // argument.
                retDomainInfo.AccountId = _user;
            }
            return result;
        }

        /// <summary>
        /// ドメイン情報からDomainInfoへデータセット
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="domain"></param>
        private void XmlToDomainInfo(string xml, DomainInfo domain)
        {
            // XElement.Parse runs when the query is built, so malformed XML throws here into the
            // caller's catch. Every row is copied in document order, so with several rows the last
            // row's values are the ones left in domain.
            foreach (var cols in from q in XElement.Parse(xml).Elements("row")
                                 select new
                                {
                                    // errorCode is read as an attribute of the row, while every
                                    // other field is a child element. Missing nodes stay null, and
                                    // the casts below map them to null strings.
                                    errorCode = q.Attribute("errorCode"),
                                    errorDetail = q.Element("errorDetail"),
                                    corporation_cd = q.Element("corporation_cd"),
                                    corporation_nm = q.Element("corporation_nm"),
                                    start_date = q.Element("start_date"),
                                    end_date = q.Element("end_date"),
                                    quota_size_M = q.Element("quota_size_M"),
                                    physical_size_M = q.Element("physical_size_M"),
                                    account_limit = q.Element("account_limit"),
                                    account_present = q.Element("account_present"),
                                    charge_cd = q.Element("contract_cd"),
                                    download_point_limit = q.Element("download_point_limit"),
                                    download_point_present = q.Element("download_point_present"),
                                    download_point_cost = q.Element("download_point_cost"),
                                    monthly_point_present = q.Element("monthly_point_present"),
                                    partnerUserLimit = q.Element("partnerUserLimit"),
                                    docMailType = q.Element("doc_mail_type"),
                                    isEnableDeliveryFolder = q.Element("is_enable_delivery_folder"),
                                    rawdataExtBlackListSystem = q.Element("rawdata_ext_black_list_system"),
                                    rawdataExtBlackListDomain = q.Element("rawdata_ext_black_list_domain")
                                })
            {
                // When errorCode is missing or non-numeric, TryParse fails and sets
                // domain.ErrorCode to 0, so a bad value cannot be told apart from a success code.
                Int32.TryParse((string)cols.errorCode, out domain.ErrorCode);
                // String fields turn a missing element into an empty string rather than null, so
                // later string handling needs no null checks.
                domain.CorporationCode = cols.corporation_cd == null ? "" : (string)cols.corporation_cd;
                domain.CorporationName = cols.corporation_nm == null ? "" : (string)cols.corporation_nm;
                domain.ErrorDetail = cols.errorDetail == null ? "" : (string)cols.errorDetail;
                domain.StartDate = cols.start_date == null ? "" : (string)cols.start_date;
                domain.EndDate = cols.end_date == null ? "" : (string)cols.end_date;
                domain.ChargeCd = cols.charge_cd == null ? "" : (string)cols.charge_cd;
                // Numeric fields use the same TryParse rule: a missing or unparsable element
                // stores 0. For example, quota_size_M "2048.5" stores 2048.5, while a missing
                // element stores 0.0.
                Double.TryParse((string)cols.quota_size_M, out domain.QuotaSizeM);
                Double.TryParse((string)cols.physical_size_M, out domain.PhysicalSizeM);
                Int32.TryParse((string)cols.account_limit, out domain.AccountLimit);
                Int32.TryParse((string)cols.account_present, out domain.AccountPresent);
                Int32.TryParse((string)cols.download_point_limit, out domain.DownloadPointLimit);
                Int32.TryParse((string)cols.download_point_present, out domain.DownloadPointPresent);
                Int32.TryParse((string)cols.download_point_cost, out domain.DownloadPointCost);
                Int32.TryParse((string)cols.monthly_point_present, out domain.MonthlyPointPresent);
                domain.partnerUserLimit = cols.partnerUserLimit == null ? "" : (string)cols.partnerUserLimit;

                int wk;
                // doc_mail_type defaults to NORMAL only when the text fails to parse.
                // Enum.ToObject does not check that the number is a defined member, so any integer
                // the server sends is stored as-is.
                if (!Int32.TryParse((string)cols.docMailType, out wk))
                {
                    wk = (int)DomainInfo.DocMailTypeKind.NORMAL;
                }
                domain.DocMailType = (DomainInfo.DocMailTypeKind)Enum.ToObject(typeof(DomainInfo.DocMailTypeKind), wk);
                // wk is reused. is_enable_delivery_folder falls back to OFF on a missing or
                // non-numeric value, and otherwise keeps any integer unchecked.
                if (!Int32.TryParse((string)cols.isEnableDeliveryFolder, out wk))
                {
                    wk = (int)DomainInfo.IsEnableDeliveryFolderType.OFF;
                }
                domain.IsEnableDeliveryFolder = (DomainInfo.IsEnableDeliveryFolderType)Enum.ToObject(typeof(DomainInfo.IsEnableDeliveryFolderType), wk);

                string stringValue = cols.rawdataExtBlackListSystem == null ? "" : (string)cols.rawdataExtBlackListSystem;
                // Both blacklist strings are handed to the setters of the Domain member, with a
                // missing element passed as "".
                Domain.SetRawdataExtBlackListSystem(stringValue);
                stringValue = cols.rawdataExtBlackListDomain == null ? "" : (string)cols.rawdataExtBlackListDomain;
                Domain.SetRawdataExtBlackListDomain(stringValue);
            }
            // This clamp runs once after all rows are read. For example, quota 1024 with physical
            // 1100 stores physical 1024. If both parse as 0, it changes nothing.
            if (domain.QuotaSizeM < domain.PhysicalSizeM)
            {
                //物理容量がプラン容量を超える場合はプラン容量に丸める
                domain.PhysicalSizeM = domain.QuotaSizeM;
            }
        }

        public void DeleteDisplayed30DaysMessageKey()
        {
        }

        /// <summary>
        /// 1階層下のセクションを登録
        /// </summary>
        /// <param name="sectionName_">セクション名</param>
        /// <param name="setcionKana_">セクションかな</param>
        /// <param name="sectionDesc_">セクション説明</param>
        /// <returns></returns>
        public WebApiRetern CreateSection(string sectionName_, string setcionKana_, string sectionDesc_, List<TerioSection> retList_=null)
        {
            var p = new NameValueCollection();
            p.Add("p", "pc");
            // The single-section form sends unindexed keys (method, section_nm, ...), while the
            // list overload sends indexed ones against the same endpoint.
            p.Add("method", "add");
            p.Add("section_nm", sectionName_);
            p.Add("section_kn", setcionKana_);
            p.Add("section_description", sectionDesc_);

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_section.php", ref xml);

            if (result.RetCode == 0)
            {
                // The XML and any per-row results are handled only on RetCode 0; a failed call
                // leaves retList_ untouched.
                GetSectionInfo(xml, result, retList_);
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
        /// 1階層下のセクションを登録
        /// </summary>
        /// <param name="sectionName_">セクション名　List</param>
        /// <param name="setcionKana_">セクションかな　List</param>
        /// <param name="sectionDesc_">セクション説明　List</param>
        /// <returns></returns>
        public WebApiRetern CreateSection(List<string> sectionNames_, List<string> setcionKanas_, List<string> sectionDescs_, List<TerioSection> retList_ = null)
        {
            // The three lists must have equal lengths, because a single index walks all of them. A
            // null list throws ArgumentNullException from Count() before this check can throw its
            // ArgumentException.
            if (sectionNames_.Count() != setcionKanas_.Count() || sectionNames_.Count() != sectionDescs_.Count())
            {
                throw new ArgumentException("Parameter cannot be null", "CreateSection");
            }

            var p = new NameValueCollection();
            int cnt = 0;
            p.Add("p", "pc");

            // s itself is unused; cnt carries the index. Two names become method[0], section_nm[0]
            // ... method[1], section_nm[1].
            foreach (string s in sectionNames_)
            {
                p.Add("method[" + cnt.ToString() + "]", "add");
                p.Add("section_nm[" + cnt.ToString() + "]", sectionNames_[cnt]);
                p.Add("section_kn[" + cnt.ToString() + "]", setcionKanas_[cnt]);
                p.Add("section_description[" + cnt.ToString() + "]", sectionDescs_[cnt]);
                cnt++;
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_section.php", ref xml);

            if (result.RetCode == 0)
            {
                // Per-section results come back as rows, so a partial success shows up as
                // WarningCount greater than 0 with RetCode still 0.
                GetSectionInfo(xml, result, retList_);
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
        /// 1階層下のセクション編集
        /// </summary>
        /// <param name="sectionId_">変更対象のセクションが1階層下のセクションであることが必須</param>
        /// <param name="sectionName_">1階層下のセクション名</param>
        /// <param name="setcionKana_">1階層下のセクションかな</param>
        /// <param name="sectionDesc_">1階層下のセクション説明</param>
        /// <returns></returns>
        public WebApiRetern ModifySection(string sectionId_, string sectionName_, string setcionKana_, string sectionDesc_, List<TerioSection> retList_ = null)
        {
            var p = new NameValueCollection();
            p.Add("p", "pc");
            p.Add("method", "modify");
            // Even for one section the keys are indexed [0], except method, which is sent without
            // an index.
            p.Add("section_cd[0]", sectionId_);
            p.Add("section_nm[0]", sectionName_);
            p.Add("section_kn[0]", setcionKana_);
            p.Add("section_description[0]", sectionDesc_);

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_section.php", ref xml);

            if (result.RetCode == 0)
            {
                GetSectionInfo(xml, result, retList_);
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

        public WebApiRetern ModifySection(List<string> sectionIds_, List<string> sectionNames_,
                        List<string> setcionKanas_ = null, List<string> sectionDescs_ = null, List<TerioSection> retList_ = null)
        {
            var p = new NameValueCollection();
            p.Add("p", "pc");
            // sectionIds_ drives the loop, so sectionNames_ and any non-null kana or description
            // list must have at least as many items, or indexing throws
            // ArgumentOutOfRangeException.
            for (int cnt = 0; cnt < sectionIds_.Count(); cnt++)
            {
                p.Add("method[" + cnt.ToString() + "]", "modify");
                p.Add("section_cd[" + cnt.ToString() + "]", sectionIds_[cnt]);
                p.Add("section_nm[" + cnt.ToString() + "]", sectionNames_[cnt]);
                // A null kana list omits section_kn entirely. That differs from sending empty
                // strings, which would pass empty values to the server.
                if (setcionKanas_ != null)
                {
                    p.Add("section_kn[" + cnt.ToString() + "]", setcionKanas_[cnt]);
                }

                if (sectionDescs_ != null)
                {
                    p.Add("section_description[" + cnt.ToString() + "]", sectionDescs_[cnt]);
                }

            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_section.php", ref xml);

            if (result.RetCode == 0)
            {
                GetSectionInfo(xml, result, retList_);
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
        /// 1階層下のセクション削除
        /// </summary>
        /// <param name="sectionIds_">削除対象のセクションIDのリスト</param>
        /// <returns></returns>
        public WebApiRetern DeleteSection(string sectionId_, List<TerioSection> retList_)
        {
            List<string> ids = new List<string>();
            ids.Add(sectionId_);
            // The single-id form goes through the list overload, so it shares that overload's
            // empty-list shortcut and exception behaviour.
            return DeleteSection(ids, retList_);
        }

        /// <summary>
        /// 1階層下のセクション削除
        /// </summary>
        /// <param name="sectionIds_">削除対象のセクションIDのリスト</param>
        /// <returns></returns>
        public WebApiRetern DeleteSection(List<string> sectionIds_, List<TerioSection> retList_ = null)
        {
            // An empty id list returns a new result with both codes 0 and makes no server call.
            // retList_ is left unchanged, and nothing is thrown even when _useException is set.
            if (sectionIds_.Count() == 0)
            {
                WebApiRetern ret = new WebApiRetern();
                ret.ErrorCode = 0;
                ret.RetCode = 0;
                return ret;
            }
            var p = new NameValueCollection();
            p.Add("p", "pc");

            for (int cnt = 0; cnt < sectionIds_.Count(); cnt++)
            {
                // Every id gets its own method[n]=delete entry, so one request deletes them all.
                p.Add("method[" + cnt.ToString() + "]", "delete");
                p.Add("section_cd[" + cnt.ToString() + "]", sectionIds_[cnt]);
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_section.php", ref xml);

            if (result.RetCode == 0)
            {
                GetSectionInfo(xml, result, retList_);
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
        /// ドメイン直下のセクション一覧を取得
        /// </summary>
        /// <param name="retList_"></param>
        /// <returns></returns>
        public WebApiRetern GetSection(List<TerioSection> retList_)
        {
            var p = new NameValueCollection();
            string xml = null;
            // No parameters are sent, so the server returns its unfiltered section list.
            var result = AdminApiCall(p, "api/api_get_section.php", ref xml);

            if (result.RetCode == 0)
            {
                GetSectionInfo(xml, result, retList_);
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
        /// ドメイン直下のセクション一覧を取得
        /// </summary>
        /// <returns></returns>
        public WebApiRetern GetSection(string id_, string name_, string kana_, List<TerioSection> retList_ = null)
        {

            var p = new NameValueCollection();

            // Each filter is sent only when non-empty. With all three null or empty, this behaves
            // like the parameterless GetSection.
            if (!string.IsNullOrEmpty(id_))
            {
                p.Add("section_cd", id_);
            }
            if (!string.IsNullOrEmpty(name_))
            {
                p.Add("section_nm", name_);
            }
            if (!string.IsNullOrEmpty(kana_))
            {
                p.Add("section_kn", kana_);
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_get_section.php", ref xml);

            if (result.RetCode == 0)
            {
                GetSectionInfo(xml, result, retList_);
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
        /// セクション情報XMLをパースしてリストに格納する<para/>
        /// セクションXML -> List／ セクションXML -> TerioSection へのデータ移送を司る
        /// </summary>
        /// <param name="res_">APIから帰ってきたXMLを引数に渡にわたす</param>
        /// <param name="result">結果格納</param>
        /// <param name="retList_">パースしたXML結果をリストに格納して返す</param>
        private void GetSectionInfo(string res_, WebApiRetern result, List<TerioSection> retList_)
        {
            // The raw XML is stored first, so it is on the result even when retList_ is null and
            // nothing is parsed.
            result.XML = res_;
            if (CloudClass.IniSettings.UseLog >= 4)
            {
                // At log level 4 or higher the result is logged with an empty message.
                result.WriteLog("");
            }

            if (retList_ == null)
            {
                // Without a list, parsing and warning counting are skipped, so WarningCount keeps
                // whatever value it already had.
                return;
            }

            //セクションXML -> List<TerioSection>の変換
            try{
                // The list is cleared before parsing, so if XElement.Parse throws, the caller gets
                // an empty list together with ErrorCode -2006.
                retList_.Clear(); //リスト初期化
                result.XML = res_;     //生XML格納

                var cols = from q in XElement.Parse(res_).Elements("row")
                           select new
                           {
                               errorCode = q.Attribute("errorCode"),
                               errorDetail = q.Element("errorDetail"),
                               id = q.Element("section_cd"),
                               name = q.Element("section_nm"),
                               kana = q.Element("section_kn"),
                               desc = q.Element("section_description")
                           };
                // WarningCount is reset only after the XML has parsed, so a parse failure leaves
                // the previous count in place.
                result.WarningCount = 0;

                foreach (var col in cols)
                {
                    var section = new TerioSection();
                    // The section is added before its fields are filled, so retList_ keeps one
                    // entry per row in document order.
                    retList_.Add(section);
                    Int32.TryParse((string)col.errorCode, out section.ErrorCode); //エラーコード格納
                    section.Id = col.id == null ? "" : (string)col.id;
                    section.ErrorDetail = col.errorDetail == null ? "" : (string)col.errorDetail;
                    section.Name = col.name == null ? "" : (string)col.name;
                    section.Kana = col.kana == null ? "" : (string)col.kana;
                    section.Description = col.desc == null ? "" : (string)col.desc;

                    // A row with a nonzero errorCode is kept in the list and counted as a warning,
                    // not as an error. For example, three rows with one errorCode="10" give
                    // WarningCount 1 and ErrorCode unchanged.
                    if (section.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }

            }catch{ result.ErrorCode = -2006; }
        }


        /// <summary>
        /// プロジェクト配下にフォルダを作成する。
        /// </summary>
        /// <param name="prjId">フォルダ作成対象プロジェクトID</param>
        /// <param name="folderNames">フォルダ作成数分のフォルダ名</param>
        /// <param name="folderIDs">フォルダ作成数分のフォルダID</param>
        public WebApiRetern CreateAdminFolder(TerioFolder folder_, List<TerioFolder> retList_ = null)
        {
            var folders = new List<TerioFolder>();
            folders.Add(folder_);
            return CreateAdminFolder(folders, retList_);
        }

        /// <summary>
        /// リストで複数プロジェクト配下の作成了可能
        /// プロジェクト配下にフォルダを作成する。
        /// </summary>
        /// <param name="prjId">フォルダ作成対象プロジェクトID</param>
        /// <param name="folderNames">フォルダ作成数分のフォルダ名</param>
        /// <param name="folderIDs">フォルダ作成数分のフォルダID</param>
        public WebApiRetern CreateAdminFolder(List<TerioFolder> folder_, List<TerioFolder> retList_ = null)
        {
            // folder_[0] throws ArgumentOutOfRangeException on an empty list, so at least one
            // folder is needed. Its ProjectId becomes the project for the whole batch.
            string prjId = folder_[0].ProjectId;
            List<string> folderNames = new List<string>();
            List<string> folderKanas = new List<string>();
            List<string> folderDescs = new List<string>();
            List<int> isPersonals = new List<int>();
            List<string> userIds = new List<string>();

            for (int i = 0; i < folder_.Count(); i++)
            {
                // Every folder must be in the first folder's project, because the string overload
                // sends a single project id for all of them. A mismatch throws ArgumentException.
                if (prjId != folder_[i].ProjectId)
                {
                    throw new ArgumentException("Parameter cannot be null", "CreateAdminFolder");
                }
                folderNames.Add(folder_[i].Name);
                folderKanas.Add(folder_[i].Kana);
                folderDescs.Add(folder_[i].Description);
                // All five lists are filled for every folder, so empty names, kana or
                // descriptions, the IsPersonal value and UserID are all sent rather than left out.
                isPersonals.Add(folder_[i].IsPersonal);
                userIds.Add(folder_[i].UserID);
            }

            return CreateAdminFolder(prjId, folderNames, folderKanas, folderDescs, isPersonals, userIds, retList_);
        }

        /// <summary>
        /// プロジェクト配下にフォルダを作成する。<para/>
        /// 所属グループ制約(プロジェクトで設定が有効の場合にのみ)、および親フォルダ配下にフォルダ名が存在しないことのみチェックし、<para/>
        /// フォルダ階層数制限、自身が指定グループの管理者であるかどうかはチェックしない。<para/>
        /// </summary>
        /// <param name="prjId_">フォルダ作成対象プロジェクトID</param>
        /// <param name="folderName_">フォルダ作成数分のフォルダ名</param>
        /// <param name="folderKana_">フォルダかな名</param>
        /// <param name="folderDesc_">フォルダ説明</param>
        /// <param name="isPersonal_">パーソナルフォルダフラグ<para/>
        /// </param>
        /// <param name="user_">userIDを登録</param>
        public WebApiRetern CreateAdminFolder(string prjId_, string folderName_, string folderKana_ , string folderDesc_, int isPersonal_,  string user_, List<TerioFolder> retList_ = null)
        {

            var names = new List<string>();
            names.Add(folderName_);


            List<string> kanas = null;
            // Each optional value becomes a one-item list only when present, and a null list makes
            // the list overload omit that key. An empty kana therefore sends no category_kn at
            // all.
            if(!string.IsNullOrEmpty(folderKana_)){
                kanas = new List<string>();
                kanas.Add(folderKana_);
            }

            List<string> descs = null;
            if(!string.IsNullOrEmpty(folderDesc_)){
                descs = new List<string>();
                descs.Add(folderDesc_);
            }

            List<int> isPersonals = null;
            // is_personal is sent only for 0 or 1. Any other value, such as -1, leaves the key out
            // of the request.
            if(0 <= isPersonal_ && isPersonal_ <= 1){
                isPersonals = new List<int>();
                isPersonals.Add(isPersonal_);
            }

            List<string> userIds = null;
            if (!string.IsNullOrEmpty(user_))
            {
                userIds = new List<string>();
                userIds.Add(user_);
            }

            return CreateAdminFolder(prjId_, names, kanas, descs, isPersonals, userIds, retList_);
        }


        /// <summary>
        /// リストで複数プロジェクト配下の作成了可能
        /// プロジェクト配下にフォルダを作成する。<para/>
        /// 所属グループ制約(プロジェクトで設定が有効の場合にのみ)、および親フォルダ配下にフォルダ名が存在しないことのみチェックし、<para/>
        /// フォルダ階層数制限、自身が指定グループの管理者であるかどうかはチェックしない。<para/>
        /// </summary>
        /// <param name="prjId">フォルダ作成対象プロジェクトID</param>
        /// <param name="folderNames">フォルダ作成数分のフォルダ名</param>
        /// <param name="folderKanas">フォルダ作成数分のフォルダかな名</param>
        /// <param name="folderDescs">フォルダ作成数分のフォルダ説明</param>
        public WebApiRetern CreateAdminFolder(string prjId_, List<string> folderNames_, List<string> folderKanas_, List<string> folderDescs_, List<int> isPersonals_, List<string> userIds_, List<TerioFolder> retList_=null)
        {
            // Only the kana and description lists are checked against folderNames_. isPersonals_
            // and userIds_ must still be at least as long, or indexing in the loop throws
            // ArgumentOutOfRangeException.
            if ((folderKanas_ != null && folderNames_.Count() != folderKanas_.Count()) || (folderDescs_ != null && folderNames_.Count() != folderDescs_.Count()))
            {
                throw new ArgumentException("Parameter cannot be null", "CreateAdminFolder");
            }

            var p = new NameValueCollection();

            p.Add("p", "pc");

            for (int cnt = 0; cnt < folderNames_.Count(); cnt++)
            {
                p.Add("method[" + cnt.ToString() + "]", "add");
                // The same prjId_ is repeated under every index, so a single request creates
                // folders in only one project.
                p.Add("project_cd[" + cnt.ToString() + "]", prjId_);
                p.Add("category_nm[" + cnt.ToString() + "]", folderNames_[cnt]);

                if (folderKanas_ != null)
                {
                    p.Add("category_kn[" + cnt.ToString() + "]", folderKanas_[cnt]);
                }

                if (folderDescs_ != null)
                {
                    p.Add("category_description[" + cnt.ToString() + "]", folderDescs_[cnt]);
                }

                if (isPersonals_ != null)
                {
                    // The flag goes out as its decimal text, so 1 becomes "1".
                    p.Add("is_personal[" + cnt.ToString() + "]", isPersonals_[cnt].ToString());
                }

                if (userIds_ != null)
                {
                    p.Add("account_id[" + cnt.ToString() + "]", userIds_[cnt]);
                }
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_folder.php", ref xml);

            if (result.RetCode == 0)
            {
                // The result goes straight back to the caller after this, without the
                // _useException throw used by the section methods, so callers must check RetCode
                // and ErrorCode themselves.
                GetFolderInfo(xml, result, retList_);
            }
            return result;
        }

        /// <summary>
        /// フォルダの編集を行う。<para/>
        /// 編集対象フォルダと同一プロジェクトのフォルダ名と重複しないことをチェックし、<para/> 
        /// 所属グループ制約(プロジェクトで設定が有効の場合にのみ)
        /// </summary>
        /// <param name="folder_">編集対象となるフォルダ名</param>
        public WebApiRetern ModifyAdminFolder(TerioFolder folder_, List<TerioFolder> retList_ = null)
        {
            var folders = new List<TerioFolder>();
            folders.Add(folder_);

            return ModifyAdminFolder(folders, retList_);
        }

        /// <summary>
        /// リストで複数プロジェクト配下のフォルダ編集が可能
        /// フォルダの編集を行う。<para/>
        /// 編集対象フォルダと同一プロジェクトのフォルダ名と重複しないことをチェックし、<para/> 
        /// 所属グループ制約(プロジェクトで設定が有効の場合にのみ)
        /// </summary>
        /// <param name="folders">編集対象フォルダリスト</param>
        /// <returns></returns>
        public WebApiRetern ModifyAdminFolder(List<TerioFolder> folders_, List<TerioFolder> retList_=null)
        {
            var p = new NameValueCollection();
            p.Add("p", "pc");
            for (int cnt = 0; cnt < folders_.Count(); cnt++)
            {
                p.Add("method[" + cnt.ToString() + "]", "modify");
                // Each folder carries its own ProjectId, so one request can edit folders across
                // several projects.
                p.Add("project_cd[" + cnt.ToString() + "]", folders_[cnt].ProjectId);
                p.Add("category_cd[" + cnt.ToString() + "]", folders_[cnt].Id);
                p.Add("category_nm[" + cnt.ToString() + "]", folders_[cnt].Name);
                p.Add("category_kn[" + cnt.ToString() + "]", folders_[cnt].Kana);
                p.Add("category_description[" + cnt.ToString() + "]", folders_[cnt].Description);
                // Every field is sent for each folder, so empty or default values on an
                // TerioFolder overwrite what the server holds.
                p.Add("is_personal[" + cnt.ToString() + "]", folders_[cnt].IsPersonal.ToString());
                // A null or empty UserID is still added under account_id[n].
                p.Add("account_id[" + cnt.ToString() + "]", folders_[cnt].UserID);
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_folder.php", ref xml);

            if (result.RetCode == 0)
            {
                GetFolderInfo(xml, result, retList_);
            }
            // As with CreateAdminFolder, failures are returned as codes and never thrown here.
            return result;
        }

        public WebApiRetern RenameTopFolder(string prjId, string folderId, string newName, List<TerioFolder> retList_=null){
            WebApiRetern result;

            var folders = new List<TerioFolder>();
            var changeFolders = new List<TerioFolder>();
            // The full folder list of the project is fetched first, because sub-folders are found
            // by matching the first segment of their slash-separated names.
            result = GetAdminFolder(prjId, folders);
            if (result.RetCode != 0)
            {
                return result;
            }

            //変更フォルダを取得
            var topFolder = folders.Find(x => x.Id == folderId);
            if (topFolder == null){
                // An unknown folderId is treated as nothing to rename: the error state is cleared
                // and no modify request is sent.
                result.SetNoError();
                return result;
            }
            string oldName = topFolder.Name;
            // The top folder is renamed before the loop, so the loop no longer matches it on the
            // old name and does not add it twice, unless newName equals oldName.
            topFolder.Name = newName;
            changeFolders.Add(topFolder);
            //下位フォルダを取得
            foreach(var f in folders){
                string[] nms = f.Name.Split('/');
                // Only the first path segment is compared. With oldName "Docs" and newName
                // "Files", "Docs/2020/Jan" becomes "Files/2020/Jan", while "MyDocs/a" is left
                // alone.
                if (nms.Length >= 1 && nms[0] == oldName )
                {
                    changeFolders.Add(f);
                    nms[0] = newName;
                    f.Name = string.Join("/", nms);
                }
            }
            // The renamed top folder and every matched folder go out in one ModifyFolder call,
            // using the objects fetched above with only their Name changed.
            result = ModifyFolder(prjId, changeFolders, retList_);
            return result;
        }

        //
        //プロジェクトフォルダの削除を行う。<para/>
        //フォルダ削除制限チェックは行わない。<para/> 
        //指定したフォルダがファイルを保持している場合のエラーのみチェック
        //ファイル存在チェック、グループ所属制限チェックはしない
        /// <summary>
        /// プロジェクトフォルダの削除を行う。<para/>
        /// フォルダ削除制限チェックは行わない。<para/> 
        /// 指定したフォルダがファイルを保持している場合のエラーのみチェック
        /// ファイル存在チェック、グループ所属制限チェックはしない
        /// </summary>
        /// <param name="prjId_">紐付くプロジェクトID</param>
        /// <param name="folderId_">削除対象フォルダID</param>
        public WebApiRetern DeleteAdminFolder(string prjId_, string folderId_, List<TerioFolder> retList_ = null)
        {
            var ids = new List<string>();
            ids.Add(folderId_);
            // The single-id form delegates, so it shares the list overload's _useException
            // behaviour.
            return DeleteAdminFolder(prjId_, ids, retList_);
        }

        /// <summary>
        /// リストで複数プロジェクトの削除が可能
        /// プロジェクトフォルダの削除を行う。<para/>
        /// フォルダ削除制限チェックは行わない。<para/> 
        /// 指定したフォルダがファイルを保持している場合のエラーのみチェック<para/>
        /// ファイル存在チェック、グループ所属制限チェックはしない
        /// </summary>
        /// <param name="prjId">紐付くプロジェクトID</param>
        /// <param name="folderId">削除対象フォルダID</param>
        public WebApiRetern DeleteAdminFolder(string prjId_, List<string> folderIds_, List<TerioFolder> retList_ = null)
        {
            var p = new NameValueCollection();
            p.Add("p", "pc");
            // An empty id list still makes a request carrying only p=pc, because nothing
            // short-circuits here.
            for (int cnt = 0; cnt < folderIds_.Count(); cnt++)
            {
                p.Add("method[" + cnt.ToString() + "]", "delete");
                p.Add("project_cd[" + cnt.ToString() + "]", prjId_);
                p.Add("category_cd[" + cnt.ToString() + "]", folderIds_[cnt]);
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_set_folder.php", ref xml);

            if (result.RetCode == 0)
            {
                GetFolderInfo(xml, result, retList_);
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
        /// 指定プロジェクトに紐付く全フォルダ情報を取得する
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        public WebApiRetern GetFolderInProject(string prjId_, List<TerioFolder> retList_ = null)
        {
            // This is only an alias: the same request and parsing as GetAdminFolder.
            return GetAdminFolder(prjId_, retList_);
        }


        /// <summary>
        /// 指定プロジェクトに紐付く全フォルダ情報を取得する
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        public WebApiRetern GetAdminFolder(string prjId_, List<TerioFolder> retList_ = null)
        {
            var p = new NameValueCollection();

            // project_cd is always sent, while the folder filters in the overload below are added
            // only when non-empty.
            p.Add("project_cd", prjId_);

            string xml = null;
            var result = AdminApiCall(p, "api/api_get_folder.php", ref xml);

            if (result.RetCode == 0)
            {
                GetFolderInfo(xml, result, retList_);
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
        /// 指定プロジェクトに紐付くフォルダから対象となる１フォルダを抽出し情報を取得する
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="id_">フォルダID</param>
        /// <param name="name_">フォルダ名</param>
        /// <param name="kana_">フォルダかな名</param>
        public WebApiRetern GetAdminFolder(string prjId_, string id_,string name_,string kana_,List<TerioFolder> retList_ = null)
        {
            var p = new NameValueCollection();

            p.Add("project_cd", prjId_);

            // With id, name and kana all empty, this returns every folder in the project, the same
            // as the two-argument GetAdminFolder.
            if (!string.IsNullOrEmpty(id_))
            {
                p.Add("category_cd", id_);
            }
            if (!string.IsNullOrEmpty(name_)){
                p.Add("category_nm", name_);
            }
            if (!string.IsNullOrEmpty(kana_))
            {
                p.Add("category_kn", kana_);
            }

            string xml = null;
            var result = AdminApiCall(p, "api/api_get_folder.php", ref xml);

            if (result.RetCode == 0)
            {
                GetFolderInfo(xml, result, retList_);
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
    }
}
