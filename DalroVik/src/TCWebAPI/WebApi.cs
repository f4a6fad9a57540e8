/*
 * Signs a user in to a cloud service over HTTP, keeps the session state that results, and signs
 * out. It also sends an authentication code and authority changes. SignIn posts credentials to
 * signIn.php, saves the zipped reply to a temp file, and checks every entry path before extracting
 * any of it. It then parses signIn.xml into the authority list, project list, notices, expiration
 * date, Domain and the shared Server.ServerInfo.Instance. SignIn2 does the same job against
 * loginTs.php, whose Shift_JIS reply is wrapped into a single XML document. Both finish by
 * deriving the trial state from Domain, but only when every earlier step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using CloudClass;
using System.Reflection;
using DalroVik.Properties;

namespace TCWebAPI
{
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// Refilled from the division elements on each successful parse in SignIn or SignIn2; it is
        /// cleared first, so a sign-in that fails partway can leave it partly filled.
        /// </summary>
        public List<string> Authoritys = new List<string>();

        public Dictionary<int, string> NoticeTypeList = new Dictionary<int, string>();
        public TerioUser ThisUser;
        /// <summary>
        /// Filled in place by SignIn from the first domain element. When a reply has no domain
        /// element, the values from an earlier sign-in stay.
        /// </summary>
        public DomainInfo Domain = new DomainInfo();
		/// <summary>
		/// SignOut sets this to true and nothing in this class sets it back to false.
		/// </summary>
		public bool TerminateUpload;
        private CloudClass.TrialStatus _trial;
        private int _trialDays;
        private string _domainChargeStatus;
        private bool _displayed30DaysMessage;
        /// <summary>
        /// Cleared and refilled on each parse, in the order the project elements appear in the
        /// reply.
        /// </summary>
        private List<TerioUserProject> _PrjList = new List<TerioUserProject>();
        private List<Notice> _NoticeList = new List<Notice>();

        private string _domainName = "";
        private string _domainId = "";
        private string _expirationDate = "";

        private string _documentRoot;
        /// <summary>
        /// SignIn removes its extraction folder from this list once it has deleted that folder.
        /// </summary>
        private List<string> tempPathList = new List<string>();
        private List<string> tempFileList = new List<string>();
        private string _tempPath;

        private string _user;       // login id
        private string _Pass;       // パスワード
        private string _Uuid;       // 認証番号

        /// <summary>
        /// Each instance creates its own cookie container, so two WebApi instances do not share
        /// cookies.
        /// </summary>
        private CookieContainer _cc;

        private const int ACCESPAGE_RETRYMAX_503 = 10;

        public NotifyUploadFunc NoticeUpload;
        public NotifyDownloadFunc NoticeDownload;
        public bool CancelDownload;


        public CloudClass.TrialStatus Trial
        {
            get { return _trial; }
            set { _trial = value; }
        }

        public int TrialDays
        {
            get { return _trialDays; }
            set { _trialDays = value; }
        }

        public string DomainChargeStatus
        {
            get { return _domainChargeStatus; }
            set { _domainChargeStatus = value; }
        }

        public bool Displayed30DaysMessage
        {
            get { return _displayed30DaysMessage; }
            set { _displayed30DaysMessage = value; }
        }

        /// <summary>
        /// Set from Domain.CorporationName at the end of the domain parse in SignIn.
        /// </summary>
        public string DomainName
        {
            get { return _domainName; }
        }

        public string DomainId
        {
            get { return _domainId; }
        }

        /// <summary>
        /// Taken from the first user element in signIn.xml; the value is empty when that element
        /// has no expirationDate child.
        /// </summary>
        public string ExpirationDate
        {
            get { return _expirationDate; }
        }


        // Eメール
        public string LoginId
        {
            // Holds the trimmed id after SignIn, but the id exactly as passed after SignIn2.
            get { return _user; }
        }


        // パスワード
        public string Password
        {
            get { return _Pass; }
            // Changing this alters what the parameterless-credential SignIn(bool) overload sends
            // next.
            set { _Pass = value; }
        }

        // プロジェクトリスト
        public List<TerioUserProject> ProjectList
        {
            get { return _PrjList; }
        }

        public List<Notice> NoticeList
        {
            get { return _NoticeList; }
        }

        // プロキシのユーザー
        public string ProxyCredentialUser
        {
            get;
            set;
        }

        // プロキシのパスワード
        public string ProxyCredentialPassword
        {
            get;
            set;
        }

        public bool UseException
        {
            get
            {
                return _useException;
            }
            set
            {
                _useException = value;
            }
        }

        /// <summary>
        /// Saves the response body to a temp file and opens it as a zip with Shift_JIS entry names.
        /// It rejects the whole archive with -2008 if any entry would resolve outside the target
        /// folder, and only then extracts with overwrite. The entry names go into ret.EntryNames in
        /// archive order, and the temp file is deleted in every case. It returns 0 on success.
        /// </summary>
        private int ExtractZip(HttpWebResponse res_, ZipInfo ret, string root = null)
        {
            string attach = res_.Headers["Content-Disposition"];
            ret.ZipName = AttachFileName(attach);

            // totalDown only ever holds 0 or -2008; it does not count bytes.
            int totalDown = 0;
            string fileName = GetTempFileName();
            // An empty body returns 0 before ZipName is the only field touched, so the caller sees
            // success and must rely on its own entry checks.
            if (SaveFile(res_, fileName) == 0)
            {
                return 0;
            }
            ZipFile zip = null;

            string folderName;
            // With no root given, the archive goes into a new folder from
            // GetTerioRandomFolderName.
            if (root != null)
            {
                folderName = root;
            }
            else
            {
                folderName = GetTerioRandomFolderName();
            }
            try
            {
                zip = new ZipFile(fileName, Encoding.GetEncoding("Shift_JIS"));
                ret.EntryNames.Clear();
                // Every entry is checked before ExtractAll runs, so a single bad name means
                // nothing is written to disk.
                foreach (string entry in zip.EntryFileNames)
                {
                    if (!IsEntryInsideFolder(folderName, entry))
                    {
                        totalDown = -2008;
                        return totalDown;
                    }
                    ret.EntryNames.Add(entry);
                }
                zip.ExtractAll(folderName, ExtractExistingFileAction.OverwriteSilently);
                ret.ExtractFolder = folderName;
            }
            catch
            {
                // Any failure to open or extract, such as a corrupt archive, is reported with the
                // same code as a rejected path.
                totalDown = -2008;
            }
            finally
            {
                if (zip != null)
                {
                    zip.Dispose();
                }
                // Deleting the temp zip is best effort; a failure here is swallowed so that it
                // does not replace the result.
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                }
            }
            return totalDown;
        }

        /// <summary>
        /// Resolves the entry against the folder and accepts it only if the full path stays under
        /// that folder. For example, folder C:\t\a with entry ..\x.txt resolves to C:\t\x.txt,
        /// which does not start with C:\t\a\, so it returns false. A null or empty folder means the
        /// current directory.
        /// </summary>
        private static bool IsEntryInsideFolder(string folder, string entryName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling such as C:\t\ab\f from passing the prefix
            // test for C:\t\a.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string target = Path.GetFullPath(Path.Combine(basePath, entryName));
            // The comparison ignores case, matching case-insensitive Windows paths.
            return target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies the whole response stream into fileName in 16 KB chunks, creating or truncating
        /// the file, and returns the total number of bytes written. The response stream is closed
        /// even if writing throws.
        /// </summary>
        private int SaveFile(HttpWebResponse res, string fileName)
        {
            Stream stream = res.GetResponseStream();
            int totalSize = 0;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[16384];
                    int readSize;
                    do
                    {
                        // The final read returns 0, so the last Write writes nothing and the loop
                        // ends.
                        readSize = stream.Read(buffer, 0, buffer.Length);
                        fs.Write(buffer, 0, readSize);
                        totalSize += readSize;
                    } while (readSize != 0);
                }
            }
            finally
            {
                stream.Close();
            }
            return totalSize;
        }

        /// <summary>
        /// Stores the document root, the uuid sent as secureId or tsid, and the temp path; no
        /// network call happens here.
        /// </summary>
        public WebApi(string documentRoot, string uuid, string tempPath)
        {
            _documentRoot = documentRoot;
            _Uuid = uuid;
            _tempPath = tempPath;
            _cc = new CookieContainer();
        }


        /// <summary>
        /// Resends the credentials stored by an earlier SignIn or SignIn2 call, or set through
        /// Password, so one of those must have happened first.
        /// </summary>
        public WebApiRetern SignIn(bool isReSignIn)
        {
            return SignIn(_user, _Pass, isReSignIn);
        }


        /// <summary>
        /// Steps run in this order: post the credentials, check the result header, extract the zip,
        /// and parse signIn.xml. Then it refreshes the domain and derives the trial state. Any
        /// failing step returns ret early with RetCode or ErrorCode set, and the trial fields are
        /// then left untouched. The finally block always closes the response and removes the
        /// extraction folder.
        /// </summary>
        public WebApiRetern SignIn(string user_, string password_, bool isReSignIn)
        {
            WebApiRetern ret = new WebApiRetern();
            // The trimmed values are stored before the request, so they stay even when sign-in
            // fails.
            _user = user_.Trim();
            _Pass = password_.Trim();
            HttpWebResponse res_ = null;
            ZipInfo zip_ = null;
            try
            {
                NameValueCollection ResPost = new NameValueCollection();

                ResPost.Add("signInId", _user);
                ResPost.Add("password", _Pass);
                ResPost.Add("secureId", _Uuid);
                // The file version of the running assembly is sent as clientVersion.
                string Virsion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;    //aplication virsion
                ResPost.Add("clientVersion", Virsion);
                // isReSignIn selects the isMobile value, 2 or 0, sent to the server.
                if (isReSignIn)
                {
                    ResPost.Add("isMobile", "2");
                }
                else
                {
                    ResPost.Add("isMobile", "0");
                }

                // If AccesPage fails, ret keeps whatever AccesPage wrote into it and res_ may
                // still need closing, which the finally block does.
                if (!AccesPage(ResPost, "signIn.php", ret, ref res_))
                {
                    return ret;
                }

                // The server's verdict arrives in this header rather than in the body; a nonzero
                // code stops processing before the zip is read.
                string responseList = res_.Headers["X-Teriocloud-Result"];
                ret.RetCode = GetRetcode(responseList);
                ret.retHeader = responseList;

                if (ret.RetCode != 0)
                {   // 認証結果に応じたエラー
                    return ret;
                }

                zip_ = new ZipInfo();
                ret.ErrorCode = ExtractZip(res_, zip_);
                if (ret.ErrorCode != 0)
                {
                    return ret;
                }

                // The first entry must be signIn.xml; any other layout is reported as -2009. An
                // archive with no entries is reported the same way.
                if (zip_.EntryNames.Count == 0 || zip_.EntryNames[0] != "signIn.xml")
                {
                    ret.ErrorCode = -2009;
                    return ret;
                }
                string xmlRead = null;
                // The entry is read as UTF-8 text regardless of the Shift_JIS encoding used for
                // the archive's entry names.
                using (StreamReader sr = new StreamReader(Path.Combine(zip_.ExtractFolder, zip_.EntryNames[0]), Encoding.GetEncoding("utf-8")))
                {
                    xmlRead = sr.ReadToEnd();
                }

                try
                {
                    // Any exception from here to the end of the parse, including a malformed
                    // document, becomes ErrorCode -2006. State already cleared or refilled before
                    // the throw stays as it is.
                    var xml = XElement.Parse(xmlRead);
                    ret.XML = xmlRead;
                    if (IniSettings.UseLog >= 3)
                    {
                        ret.WriteLog(Resources.msg_SignInListGet);
                    }

                    // Every division under every divisions element is added, using each element's
                    // text value.
                    var subdivisionlist = from prj in xml.Elements("divisions").Elements("division") select prj;
                    Authoritys.Clear();
                    foreach (var q in subdivisionlist)
                    {
                        if (q != null)
                        {
                            Authoritys.Add((string)q);
                        }
                    }

                    // Missing id or name children become empty strings, so a project element is
                    // never skipped.
                    var list =
                        from prj in xml.Elements("projects").Elements("project")
                        select new
                        {
                            prj_id = prj.Element("id"),
                            prj_nm = prj.Element("name"),
                        };
                    _PrjList.Clear();
                    foreach (var q in list)
                    {
                        TerioUserProject item = new TerioUserProject();
                        _PrjList.Add(item);
                        item.Id = (q.prj_id == null ? "" : (string)q.prj_id);
                        item.Name = (q.prj_nm == null ? "" : (string)q.prj_nm);
                    }

                    // お知らせ情報を取り込む
                    // <notices><notice><id/><type/><message/><startDateTime/><endDateTime/></notice></notices>
                    var list_notice =
                        from notice in xml.Elements("notices").Elements("notice")
                        select new
                        {
                            id = notice.Element("id"),
                            type = notice.Element("type"),
                            message = notice.Element("message"),
                            startDateTime = notice.Element("startDateTime"),
                            endDateTime = notice.Element("endDateTime"),
                        };
                    // Missing notice children become empty strings; the list is sorted by Type
                    // only after the whole parse succeeds.
                    NoticeList.Clear();
                    foreach (var q in list_notice)
                    {
                        Notice item = new Notice();
                        NoticeList.Add(item);
                        item.Id = q.id == null ? "" : (string)q.id;
                        item.Type = q.type == null ? "" : (string)q.type;
                        item.Message = q.message == null ? "" : (string)q.message;
                        item.StartDateTime = q.startDateTime == null ? "" : (string)q.startDateTime;
                        item.EndDateTime = q.endDateTime == null ? "" : (string)q.endDateTime;
                    }

                    // Only the first user element is read, and only its expirationDate is stored;
                    // with no user element, _expirationDate keeps its earlier value.
                    foreach (var u in xml.Elements("user").Select(user => new
                    {
                        errorCode = user.Attribute("errorCode"),
                        errorDetail = user.Element("errorDetail"),
                        contractor_cd = user.Element("contractor_cd"),  // 契約者CD
                        account_id = user.Element("account_id"),  // ID
                        account_password = user.Element("account_password"),
                        corporation_cd = user.Element("corporation_cd"), // 法人CD
                        corporation_nm = user.Element("corporation_nm"), // 契約者氏名のみで所属法人名無し
                        contractor_mail = user.Element("contractor_mail"),
                        contractor_nm = user.Element("contractor_nm"),
                        contractor_kn = user.Element("contractor_kn"),
                        contractor_post = user.Element("contractor_post"),  // 役職
                        authority_cd = user.Element("authority_cd"),  // 契約者区分
                        project_cd = user.Element("project_cd"),
                        group_cd = user.Element("group_cd"),
                        section_cd = user.Element("section_cd"), // 部門
                        accessDeviceLimit = user.Element("accessDeviceLimit"),
                        manageProjectId = user.Element("manageProjectId"),
                        availableProjectId = user.Element("availableProjectId"),
                        expirationDate = user.Element("expirationDate"),  // 契約期限
                        domainOwnerFlag = user.Element("domainOwnerFlag"),
                        isEnableUpdateMail = user.Element("isEnableUpdateMail")    // 更新通知メール受け取り可否
                    }))
                    {
                        _expirationDate = u.expirationDate == null ? "" : (string)u.expirationDate;
                        break;
                    }
                    // Only the first domain element is read. Missing text children become empty
                    // strings. A missing or unparsable numeric child sets its field to 0, because
                    // TryParse writes 0 when it fails.
                    foreach (var u in xml.Elements("domain").Select(domain => new
                    {
                        errorCode = domain.Attribute("errorCode"),
                        errorDetail = domain.Element("errorDetail"),
                        corporation_cd = domain.Element("corporation_cd"),
                        corporation_nm = domain.Element("corporation_nm"),
                        start_date = domain.Element("start_date"),
                        end_date = domain.Element("end_date"),
                        quota_size_M = domain.Element("quota_size_M"),
                        physical_size_M = domain.Element("physical_size_M"),
                        account_limit = domain.Element("account_limit"),
                        account_present = domain.Element("account_present"),
                        charge_cd = domain.Element("contract_cd"),
                        download_point_limit = domain.Element("download_point_limit"),
                        download_point_present = domain.Element("download_point_present"),
                        download_point_cost = domain.Element("download_point_cost"),
                        monthly_point_present = domain.Element("monthly_point_present"),
                        partnerUserLimit = domain.Element("partnerUserLimit"),
                        docMailType = domain.Element("doc_mail_type"),
                        isEnableDeliveryFolder = domain.Element("is_enable_delivery_folder"),
                        rawdataExtBlackListSystem = domain.Element("rawdata_ext_black_list_system"),
                        rawdataExtBlackListDomain = domain.Element("rawdata_ext_black_list_domain")
                    }))
                    {
                        // A missing errorCode attribute also yields 0, which later counts as a
                        // usable domain.
                        int.TryParse((string)u.errorCode, out Domain.ErrorCode);
                        Domain.CorporationCode = u.corporation_cd == null ? "" : (string)u.corporation_cd;
                        Domain.CorporationName = u.corporation_nm == null ? "" : (string)u.corporation_nm;
                        Domain.ErrorDetail = u.errorDetail == null ? "" : (string)u.errorDetail;
                        Domain.StartDate = u.start_date == null ? "" : (string)u.start_date;
                        Domain.EndDate = u.end_date == null ? "" : (string)u.end_date;
                        Domain.ChargeCd = u.charge_cd == null ? "" : (string)u.charge_cd;
                        double.TryParse((string)u.quota_size_M, out Domain.QuotaSizeM);
                        double.TryParse((string)u.physical_size_M, out Domain.PhysicalSizeM);
                        int.TryParse((string)u.account_limit, out Domain.AccountLimit);
                        int.TryParse((string)u.account_present, out Domain.AccountPresent);
                        int.TryParse((string)u.download_point_limit, out Domain.DownloadPointLimit);
                        int.TryParse((string)u.download_point_present, out Domain.DownloadPointPresent);
                        int.TryParse((string)u.download_point_cost, out Domain.DownloadPointCost);
                        int.TryParse((string)u.monthly_point_present, out Domain.MonthlyPointPresent);
                        Domain.partnerUserLimit = u.partnerUserLimit == null ? "" : (string)u.partnerUserLimit;
                        int docMailType;
                        // An absent or unparsable doc_mail_type defaults to 1. Enum.ToObject
                        // accepts any integer, so values not defined in the enum are stored
                        // unchanged.
                        if (!int.TryParse((string)u.docMailType, out docMailType))
                        {
                            docMailType = 1;
                        }
                        Domain.DocMailType = (DomainInfo.DocMailTypeKind)Enum.ToObject(typeof(DomainInfo.DocMailTypeKind), docMailType);
                        // The same local is reused for is_enable_delivery_folder, which defaults
                        // to 0 instead.
                        if (!int.TryParse((string)u.isEnableDeliveryFolder, out docMailType))
                        {
                            docMailType = 0;
                        }
                        Domain.IsEnableDeliveryFolder = (DomainInfo.IsEnableDeliveryFolderType)Enum.ToObject(typeof(DomainInfo.IsEnableDeliveryFolderType), docMailType);
                        // Absent blacklist elements are passed on as empty strings, not null.
                        string ext = u.rawdataExtBlackListSystem == null ? "" : (string)u.rawdataExtBlackListSystem;
                        Domain.SetRawdataExtBlackListSystem(ext);
                        ext = u.rawdataExtBlackListDomain == null ? "" : (string)u.rawdataExtBlackListDomain;
                        Domain.SetRawdataExtBlackListDomain(ext);

                        // DomainId and DomainName are updated only here, so they change only when
                        // a domain element exists.
                        _domainId = Domain.CorporationCode;
                        _domainName = Domain.CorporationName;
                        break;
                    }
                    var optionlist = from option in xml.Elements("options").Elements("option")
                                     select new
                                     {
                                         option = option.Value,
                                         startDay = option.Attribute("start_date"),
                                         endDay = option.Attribute("end_date")
                                     };
                    // The shared option list is cleared before refilling. A missing start_date or
                    // end_date attribute is passed as null by the XAttribute string cast.
                    Server.ServerInfo.Instance.ClearOption();
                    foreach (var q in optionlist)
                    {
                        if (q != null)
                        {
                            Server.ServerInfo.Instance.AddOption(q.option, (string)q.startDay, (string)q.endDay);
                        }
                    }

                    // There is no break here, so when several version elements exist the last one
                    // sets the server version.
                    foreach (var u in xml.Elements("version").Select(virsion => new
                    {
                        server = virsion.Element("server")
                    }))
                    {
                        Server.ServerInfo.Instance.Virsion = u.server == null ? "" : (string)u.server;
                    }

                    // 有効なサブ権限を全部つける
                    CheckUser(UserCheckLevel.NoCheck);
                }
                catch
                {
                    // The catch covers only the parse. The finally block still closes the response
                    // and deletes the extracted files.
                    ret.ErrorCode = -2006;
                    return ret;
                }
                // string.CompareTo compares with the current culture, not numerically, so types
                // "10" and "2" sort with "10" first.
                NoticeList.Sort((a, b) => a.Type.CompareTo(b.Type));

                GetDomain();
            }
            finally
            {
                if (res_ != null)
                {
                    res_.Close();
                }
                if (zip_ != null)
                {
                    // The extraction folder is deleted even on an early return, once ExtractZip
                    // has been called.
                    DeleteFolderAndFile(zip_.ExtractFolder);
                    tempPathList.Remove(zip_.ExtractFolder);
                }
            }
            bool isSuccess = false;
            // A zero domain error code from the reply is enough. Otherwise the domain info is
            // fetched again through Class_fuc._WebApi, and only a zero RetCode from that call lets
            // the trial state be refreshed.
            if (Domain.ErrorCode == 0)
            {
                isSuccess = true;
            }
            else
            {
                // The result of this extra call does not change ret; it decides only whether the
                // trial fields are refreshed.
                WebApiRetern retticket = Class_fuc._WebApi.GetDomainInfo(Domain);
                if (IniSettings.UseLog >= 3)
                {
                    retticket.WriteLog(Resources.msg_domainInfoGet);
                }
                if (retticket.RetCode == 0)
                {
                    isSuccess = true;
                }
            }
            // Trial, TrialDays and Displayed30DaysMessage keep their earlier values unless one of
            // the two domain checks succeeded.
            if (isSuccess)
            {
                _trial = Domain.IsTrialUser();
                _trialDays = Domain.GetTrialDays();
                _displayed30DaysMessage = Domain.ReadDisplayed30DaysMessageRegData();
            }
            return ret;
        }


        /// <summary>
        /// Sign-in against loginTs.php with other form field names. The credentials are stored
        /// untrimmed. The result code is read from a retcode element in the body rather than from a
        /// header. It updates Authoritys and the project list, but not notices, options or Domain
        /// fields parsed from the reply.
        /// </summary>
        public WebApiRetern SignIn2(string user_, string password_)
        {
            WebApiRetern ret = new WebApiRetern();
            _user = user_;
            _Pass = password_;
            HttpWebResponse res_ = null;
            try
            {
                NameValueCollection ResPost = new NameValueCollection();

                ResPost.Add("loginID", _user);
                ResPost.Add("passwd", _Pass);
                ResPost.Add("tsid", _Uuid);
                if (!AccesPage(ResPost, "loginTs.php", ret, ref res_))
                {
                    return ret;
                }

                string responseList = "";
                try
                {
                    // The body is a run of sibling elements, so it is wrapped in a root element
                    // with a Shift_JIS declaration to make one parsable document. For example,
                    // <retcode>0</retcode><projects>…</projects> becomes
                    // <root><retcode>0</retcode><projects>…</projects></root>.
                    using (StreamReader sr = new StreamReader(res_.GetResponseStream(), Encoding.GetEncoding("Shift_JIS")))
                    {
                        responseList = "<?xml version=\"1.0\" encoding=\"shift_jis\"?>\n" +
                            "<root>\n" + sr.ReadToEnd() + "\n</root>";
                    }
                    ret.XML = responseList;
                    if (IniSettings.UseLog >= 3)
                    {
                        ret.WriteLog(Resources.msg_SignIn);
                    }

                    var xml = XElement.Parse(responseList);
                    int tmp;
                    // A missing retcode element throws here, which the catch turns into -2006; an
                    // unparsable value gives RetCode 0.
                    int.TryParse(xml.Element("retcode").Value, out tmp);
                    ret.RetCode = tmp;

                    if (ret.RetCode != 0)
                        return ret;


                    // Unlike SignIn, only the first division child of each divisions element is
                    // taken.
                    var subdivisionlist =
                    from prj in xml.Elements("divisions")
                    select new
                    {
                        div_ = prj.Element("division"),
                    };
                    Authoritys.Clear();
                    foreach (var q in subdivisionlist)
                    {
                        if (q.div_ != null)
                        {
                            Authoritys.Add((string)q.div_);
                        }
                    }

                    // Projects here use the prj_id and prj_nm children, not id and name.
                    var list =
                        from prj in xml.Elements("projects").Elements("project")
                        select new
                        {
                            prj_id = prj.Element("prj_id"),
                            prj_nm = prj.Element("prj_nm"),
                        };
                    _PrjList.Clear();
                    foreach (var q in list)
                    {
                        TerioUserProject item = new TerioUserProject();
                        _PrjList.Add(item);
                        item.Id = (q.prj_id == null ? "" : (string)q.prj_id);
                        item.Name = (q.prj_nm == null ? "" : (string)q.prj_nm);
                    }

                    CheckUser(UserCheckLevel.NoCheck);
                }
                catch
                {
                    ret.ErrorCode = -2006;
                    return ret;
                }
                GetDomain();
            }
            finally
            {
                if (res_ != null)
                {
                    res_.Close();
                }
            }

            // ドメイン情報取得も追加
            if (Class_fuc._WebApi.GetDomainInfo(Domain).RetCode == 0)
            {
                // The domain info is fetched on every path that reaches here; it is skipped only
                // by the early returns above, and the trial fields change only when that fetch
                // returns a zero RetCode.
                _trial = Domain.IsTrialUser();
                _trialDays = Domain.GetTrialDays();
                _displayed30DaysMessage = Domain.ReadDisplayed30DaysMessageRegData();
            }

            return ret;
        }


        public WebApiRetern SignOut()
		{
			// The flag is set before any request. Application.DoEvents then processes pending
			// window messages so code running on the UI thread can see it.
			TerminateUpload = true;
			Application.DoEvents();
			WebApiRetern ret = new WebApiRetern();
            HttpWebResponse res_ = null;
            try
            {
                NameValueCollection ResPost = new NameValueCollection();

                ResPost.Add("loginID", _user);
                if (!AccesPage(ResPost, "signOut.php", ret, ref res_))
                {
                    return ret;
                }                
            }
            finally
            {
                if (res_ != null)
                {
                    res_.Close();
                }
            }
            // Once AccesPage succeeds, the result is 0 whatever the reply contains; no header or
            // body is examined.
            ret.RetCode = 0;
            if (IniSettings.UseLog >= 3)
            {
                ret.WriteLog(Resources.msg_SignOut);
            }
            return ret;
        }


        /// <summary>
        /// 認証コードをサーバ側に送る
        /// </summary>
        /// <param name="authCode"></param>
        /// <returns></returns>
        public WebApiRetern Authentication(string authCode)
        {
            // The form is built outside the try block, so nothing is opened before a failure there
            // and nothing needs closing.
            WebApiRetern ret = new WebApiRetern();
            HttpWebResponse res_ = null;
            NameValueCollection ResPost = new NameValueCollection();

            ResPost.Add("authenticationCode", authCode);
            try
            {
                if (!AccesPage(ResPost, "authentication.php", ret, ref res_))
                {
                    return ret;
                }

                // As in SignIn, the outcome is read from the result header, and ret keeps the raw
                // header text as well.
                string responseList = res_.Headers["X-Teriocloud-Result"];
                ret.RetCode = GetRetcode(responseList);
                ret.retHeader = responseList;

                // At log level 4 and above the result is logged with an empty message.
                if (IniSettings.UseLog >= 4)
                {
                    ret.WriteLog("");
                }
            }
            finally
            {
                if (res_ != null)
                {
                    res_.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// 権限の更新をサーバ側に送る
        /// </summary>
        /// <param name="authority"></param>
        /// <returns></returns>
        public WebApiRetern ChangeAuthoritys(string authority)
        {
            // Posts the selected authority as group_cd to subIndex.php. Only the transport result
            // from AccesPage is reported. No result header is read, and the local Authoritys list
            // is not changed.
            WebApiRetern ret = new WebApiRetern();
            HttpWebResponse res_ = null;
            try
            {
                NameValueCollection ResPost = new NameValueCollection();

                ResPost.Add("group_cd", authority);
                if (!AccesPage(ResPost, "subIndex.php", ret, ref res_))
                {
                    return ret;
                }
            }
            finally
            {
                if (res_ != null)
                {
                    res_.Close();
                }
            }
            // RetCode is left at the value it had when ret was created unless AccesPage set it.
            return ret;
        }

    }// end of class WebApi
}
