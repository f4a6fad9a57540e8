/*
 * Gathers the constants the web client uses to talk to its server. It holds PHP page paths
 * relative to the server, grouped under api/, service/ and operation/ folders, plus custom and
 * standard HTTP header names and login form field names. It also holds the POST method, the form
 * content type, and the XML prolog and root wrapper for request bodies. The rest are XML element
 * names for documents, projects, groups, categories, folders, users, lock state, raw data and
 * chunked transfers, and the values for the method field. Every member is const, so changing one
 * means rebuilding the code that reads it. Error codes -100 and -101 in WebApiError repeat those
 * in XmlObjectsError.
 */
using System.Security.Cryptography;
using System.Windows;

namespace TCWebAPI
{
    /// <summary>
    /// WebAPI定数クラス
    /// </summary>
    static class WebApiConst
    {
        #region 定数
        /// <summary>分割ファイルサイズ</summary>
        public const long ZipSplitSize = 268435456L; // 分割ファイルサイズ
        #endregion 定数

        #region WebApiページURLモジュール部分のみ PHP 部分定数
        #region ページURL
        /// <summary>ログアウトページ名</summary>
        public const string LogoutPhp = "logoutTs.php";
        /// <summary>ログアウトページ名(テリオクラウドサイン)</summary>
        public const string SignOutPhp = "signOut.php";

        /// <summary>ログインページ名</summary>
        public const string LoginPhp = "loginTs.php";

        /// <summary>ログインアウトページ名(テリオクラウドサイン)</summary>
        public const string SignInPhp = "signIn.php";

        /// <summary>SubIndexページ名</summary>
        public const string SubIndexPhp = "subIndex.php";
        /// <summary>プロジェクトリストページ名</summary>
        public const string ProjectListPhp = "project_List.php";
        /// <summary>ユーザーリストページ名</summary>
        public const string UserListPhp = "user_List.php";
        /// <summary>
        /// 図面リストページ名
        /// </summary>
        public const string ApiGetDocumentListPhp = "api/api_get_documentList.php";
        /// <summary>
        /// サムネール取得ページ名
        /// </summary>
        public const string ApiGetThumbnailPhp = "api/api_get_thumbnail.php";
        /// <summary>図面同期ページ</summary>
        public const string ApiOperationSynchronizePhp = "api/operation_synchronize.php";
        /// <summary>分割ファイルアップロードページ名</summary>
        public const string ApiUploadChunkFilePhp = "api/api_upload_chunk_file.php";
        /// <summary>
        /// 分割ファイルアップロード完了(図面一時テーブル登録)ページ
        /// </summary>
        public const string ApiRegisterFileByChunkUploadPhp = "api/api_register_file_by_chunk_upload.php";
        /// <summary>
        /// ZIP持出準備ページ
        /// </summary>
        public const string ApiOperationTakeoutByRangePhp = "operation/operation_takeout_by_range.php";
        /// <summary>
        /// ZIP持出完了ページ
        /// </summary>
        public const string ApiOperationTakaOutPhp = "operation/operation_takeOut.php";
        /// <summary>
        /// ZIP持出サイズ確認ページ
        /// </summary>
        public const string ApiOperationTakaOutCostPhp = "operation/operation_takeOutCost.php";
        /// <summary>
        /// 位置情報付き写真リストページ
        /// </summary>
        public const string ApiGetPhotoListPhp = "api/api_get_photoList.php";
        /// <summary>
        /// 位置情報付き写真送信ページ
        /// </summary>
        public const string ApiSyncPhotoFilePhp = "api/api_sync_photoFile.php";
        /// <summary>
        /// ファイルサイズ取得ページ
        /// </summary>
        public const string ApiGetPhotoSizePhp = "api/api_get_photo_size.php";
        /// <summary>
        /// 図面登録(採番型)ページ
        /// </summary>
        public const string ApiRegisterFilebyZoningPhp = "api/api_register_file_by_zoning.php";


        /// <summary>
        /// User list page in the api folder. Page values here are paths relative to the server,
        /// with api/, service/ or operation/ as the folder part, or no folder at all.
        /// </summary>
        public const string ApiGetUserList = "api/api_get_userList.php";

        /// <summary>
        /// Document list page given as a bare file name with no folder part, so it resolves
        /// relative to whatever location it is joined to.
        /// </summary>
        public const string ApiGetDocumentList = "api_get_documentList.php";

        /// <summary>
        /// Folder service page. Entries with a service/ prefix live in a different folder from the
        /// api/ pages.
        /// </summary>
        public const string ApiServiceFolderPhp = "service/service_folder.php";

        /// <summary>
        /// Document service page, in the same service/ folder as the folder, mail and folder list
        /// services.
        /// </summary>
        public const string ApiServiceDocumentPhp = "service/service_document.php";

        /// <summary>メール送信API</summary>
        public const string ApiServiceSendMailPhp = "service/service_send_mail.php";

        /// <summary>
        /// Folder list service. Its file name differs from service_folder.php only by the List
        /// suffix.
        /// </summary>
        public const string ApiServiceFolderListPhp = "service/service_folderList.php";

        /// <summary>
        /// Service page for normal project folders, also under service/.
        /// </summary>
        public const string ApiServiceProjectFolderNormalPhp = "service/service_project_folder_normal.php";

        /// <summary>
        /// Project write page. It and ApiGetProjectPhp form a set/get pair on api_set_ and api_get_
        /// file names, a pattern repeated for groups, users, documents, sections and folders.
        /// </summary>
        public const string ApiSetProjectPhp = "api/api_set_project.php";

        /// <summary>
        /// Project read page, the get half of the project pair.
        /// </summary>
        public const string ApiGetProjectPhp = "api/api_get_project.php";

        /// <summary>
        /// Group write page. ApiGetGroupPhp below is its read counterpart.
        /// </summary>
        public const string ApiSetGroupPhp = "api/api_set_group.php";

        public const string ApiGetGroupPhp = "api/api_get_group.php";

		/// <summary>
		/// User write page, paired with ApiGetUserPhp. It is a different file from api_user.php,
		/// which ApiUserPhp names.
		/// </summary>
		public const string ApiSetUserPhp = "api/api_set_user.php";

		public const string ApiGetUserPhp = "api/api_get_user.php";

		/// <summary>
		/// Category write page. This class declares no get page for categories.
		/// </summary>
		public const string ApiSetCategory = "api/api_set_category.php";

        /// <summary>
        /// Document write page, a different file from service/service_document.php above.
        /// </summary>
        public const string ApiSetDocumentPhp = "api/api_set_document.php";

        /// <summary>
        /// Document read page. ApiGetDocumentListPhp names the separate page for lists of
        /// documents.
        /// </summary>
        public const string ApiGetDocumentPhp = "api/api_get_document.php";

        /// <summary>
        /// Section read page, listed before its set counterpart, unlike the other pairs.
        /// </summary>
        public const string ApiGetSectionPhp = "api/api_get_section.php";

        public const string ApiSetSectionPhp = "api/api_set_section.php";

        /// <summary>
        /// Folder write page. Folder extend information has its own get and set pages further down.
        /// </summary>
        public const string ApiSetFolderPhp = "api/api_set_folder.php";

        public const string ApiGetFolderPhp = "api/api_get_folder.php";

        /// <summary>フォルダ拡張情報取得</summary>
        public const string ApiGetFolderExtendPhp = "api/api_get_folder_extend.php";

        /// <summary>フォルダ拡張情報設定</summary>
        public const string ApiSetFolderExtendPhp = "api/api_set_folder_extend.php";

        /// <summary>
        /// Get page for convertLog, named in camelCase like api_get_convertStatus.php beside it.
        /// </summary>
        public const string ApiGetConvertLogPhp = "api/api_get_convertLog.php";

        public const string ApiGetConvertStatusPhp = "api/api_get_convertStatus.php";

        /// <summary>ドメイン情報取得</summary>
        public const string ApiGetDomainInfoPhp = "api/api_get_domain_info.php";

        /// <summary>ユーザー情報取得</summary>
        public const string ApiGetUserInfoPhp = "api/api_get_user_info.php";

        /// <summary>テリオクラウド情報取得</summary>
        public const string ApiGetTccInfoPhp = "api/api_get_tcc_info.php";

        /// <summary>グループロック</summary>
        public const string ApiLockGroupPhp = "api/api_lock_group.php";

        /// <summary>ユーザー管理</summary>
        public const string ApiUserPhp = "api/api_user.php";

        /// <summary>ドメイン情報管理</summary>
        public const string ApiDomainPhp = "api/api_domain.php";

        /// <summary>納品フォルダ設定</summary>
        public const string ApiDeliveryFolderPhp = "api/api_delivery_folder.php";

        /// <summary>RawData管理</summary>
        public const string ApiRawDataPhp = "api/api_rawdata.php";
        /// <summary>ゴミ箱管理</summary>
        public const string ApiTrashBoxPhp = "api/api_trash_box.php";

        /// <summary>
        /// Mobile synchronize page. It sits in the operation/ folder with the ZIP takeout pages
        /// rather than under api/.
        /// </summary>
        public const string OperationMobileSynchronizePhp = "operation/operation_mobile_synchronize.php";

        /// <summary>
        /// Statistics page for use time, under api/ like most pages.
        /// </summary>
        public const string ApiGetStatisticsUsetimePhp = "api/api_get_statistics_usetime.php";

        /// <summary>テリオクラウド持出</summary>
        public const string ApiTcTakeoutPhp = "api/api_tctakeout.php";

        /// <summary>テリオクラウド持帰</summary>
        public const string ApiTcRegistPhp = "api/api_tcregist.php";
        #endregion ページURL


        #region 認証判定名
        /// <summary>認証判定ページ名</summary>
        public const string AuthenticationPhp = "authentication.php";
        #endregion 認証判定名

        #region Http Header
        /// <summary>Http Header(カスタムヘッダ名:返値を返す)</summary>
        public const string CustomHeaderResult = "X-Teriocloud-Result";
        /// <summary>Http Header(カスタムヘッダ名:待ちハンドル値を返す)</summary>
        public const string CustomHeaderWaitHandle = "X-Teriocloud-WaitHandle";
        /// <summary>Http Header(Content-Disposition:ファイルダウンロード)</summary>
        public const string HttpHeaderContentDisposition = "Content-Disposition";
        /// <summary>Http Header(attachment:ファイルダウンロード)</summary>
        public const string HttpHeaderAttachment = "attachment";
        #endregion Http Header
        #endregion WebApiページURLモジュール部分のみ PHP 部分定数

        #region WebApiページURLモジュール部分のみ define定数
        #region POST変数名
        #region ログイン用変数
        /// <summary>ログイン:ユーザID</summary>
        public const string LoginID = "loginID"; //POST変数名
        /// <summary>ログイン:パスワード</summary>
        public const string LoginPassWord = "passwd";
        /// <summary>ログイン:ドメインID</summary>
        public const string LoginTsId = "tsid";

        /// <summary>サインイン:サインインID</summary>
        public const string SignInId = "signInId";
        /// <summary>サインイン:パスワード</summary>
        public const string Password = "password";


        /// <summary>テリオクラウドSecureId</summary>
        public const string SecureId = "secureId";

        /// <summary>携帯の場合 "true"</summary>
        public const string IsMobile = "isMobile";

        /// <summary>クライアントバージョン</summary>
        public const string ClientVersion = "clientVersion";
        #endregion ログイン用変数
        #endregion POST変数名

        #region エンコード
        /// <summary>Shift_JISエンコード</summary>
        public const string EncodingShiftJis = "Shift_JIS";
        #endregion エンコード

        #region Request文字列
        /// <summary>HTTP POSTメソッド</summary>
        public const string PostMethod = "POST"; //POSTメソッド
        /// <summary>"application/x-www-form-urlencoded"</summary>
        public const string ContentTypeXwwwFormUrlEncorded = "application/x-www-form-urlencoded";
        #endregion Request文字列

        #region XML操作文字列
        /// <summary>POST送信用XML文字列</summary>
        public const string XmlBegin = "<?xml version=\"1.0\" encoding=\"shift_jis\"?>\n<root>\n";
        /// <summary>POST送信用XML文字列</summary>
        public const string XmlEnd = "\n</root>";
        #endregion XML操作文字列

        #region XMLキー文字列
        /// <summary>
        /// ページ共通XMLキー文字列
        /// </summary>
        public const string XkeyRows = "rows";
        /// <summary>
        /// Singular item name for XkeyRows. These keys and divisions/division follow a
        /// plural-wrapper, singular-item naming.
        /// </summary>
        public const string XkeyRow = "row";
        /// <summary>
        /// Plural wrapper for division items, in the same plural/singular style as rows and row.
        /// </summary>
        public const string XkeyDivisions = "divisions";
        public const string XkeyDivision = "division";
        /// <summary>
        /// Key line_no in snake_case. Keys in this class mix snake_case and camelCase, and XML
        /// element names are case-sensitive, so each must be written exactly as here.
        /// </summary>
        public const string XkeyLineNo = "line_no";
        /// <summary>
        /// errorCode and errorDetail use camelCase, unlike the snake_case file and document keys
        /// around them.
        /// </summary>
        public const string XkeyErrorCode = "errorCode";
        public const string XkeyErrorDetail = "errorDetail";
        /// <summary>ファイルID</summary>
        public const string XkeyFilId = "fil_id";
        /// <summary>ファイル名</summary>
        public const string XkeyFilNm = "fil_nm";

        /// <summary>
        /// 図面リストキー文字列
        /// </summary>
        public const string XkeyDocuments = "documents";
        /// <summary>
        /// Item name under documents, in the same plural/singular pattern as rows.
        /// </summary>
        public const string XkeyDocument = "document";
        /// <summary>
        /// version and revision are separate keys. XkeyVersionRevision below is a third key whose
        /// string joins both words.
        /// </summary>
        public const string XkeyVersion = "version";
        public const string XkeyRevision = "revision";
        /// <summary>
        /// msp_cd and msp_nm pair a code with a name, the same _cd/_nm suffix scheme used for
        /// categories, groups, projects and sections.
        /// </summary>
        public const string XkeyMspCd = "msp_cd";
        public const string XkeyMspNm = "msp_nm";
        /// <summary>
        /// Same string as XmlKey.Mark in the BelvoZo namespace. The two constants live in different
        /// classes and can be changed independently.
        /// </summary>
        public const string XkeyMark = "mark"; //図面表題
        /// <summary>ファイル種別</summary>
        public const string XkeyFilType = "fil_type";
        public const string XkeyScale = "scale";
        /// <summary>図面検索文字</summary>
        public const string XkeySearch = "search";
        /// <summary>ファイル検索文字</summary>
        public const string XkeyFilSearch = "fil_search";
        /// <summary>図面version_revision</summary>
        public const string XkeyVersionRevision = "version_revision";
        /// <summary>図面ファイルロック中フラグ</summary>
        public const string XkeyLockFlg = "lock_flg";
        /// <summary>カテゴリ名</summary>
        public const string XkeyOrgNm = "org_nm";
        /// <summary>サーバタイムスタンプ</summary>
        public const string XkeyPhyTimeStamp = "phy_timestamp";
        /// <summary>ファイルサイズ</summary>
        public const string XkeyPhyFilesizeByte = "phy_filesize_byte";
        /// <summary>ダイジェスト情報</summary>
        public const string XkeyDigestData = "digest_data";

        /// <summary>コピー先図面種別コード</summary>
        public const string XkeyDistCategoryCd = "dest_category_cd";
        /// <summary>コピー先図面種別名</summary>
        public const string XkeyDistCategoryNm = "dest_category_nm";
        /// <summary>コピー先図面種別フリガナ</summary>
        public const string XkeyDistCategoryKn = "dest_category_kn";
        /// <summary>コピー先図面SCOPE名</summary>
        public const string XkeyDistOrgNm = "dest_org_nm";
        /// <summary>コピー先グループID</summary>
        public const string XKeyDestGroupID = "dest_group_cd";
        /// <summary>コピー先図面個人図面フラグ</summary>
        public const string XKeyIsPersonal = "is_personal";
        /// <summary>チャンクファイル</summary>
        public const string XKeyChunkFile = "chunkFile";
        /// <summary>チャンクファイル番号</summary>
        public const string XKeyChunkFileNumber = "chunkFileNumber";
        /// <summary>チャンクファイルサイズ</summary>
        public const string XKeyChunkFileSize = "chunkFileSize";
        /// <summary>全チャンク数</summary>
        public const string XKeyTotalChunks = "totalChunks";
        /// <summary>ZIPファイル識別子</summary>
        public const string XKeyZipIdentifier = "zipIdentifier";
        /// <summary>ZIPファイル識別子</summary>
        public const string XKeyTotalSize = "totalSize";
        /// <summary>写真付き覚書を持ち出すかどうか</summary>
        public const string XKeyWithMemo = "withMemo";
        /// <summary>キャッシュ名</summary>
        public const string XKeyCacheName = "cacheName";
        /// <summary>バイト範囲開始</summary>
        public const string XKeyRangeFrom = "rangeFrom";
        /// <summary>バイト範囲終了</summary>
        public const string XKeyRangeTo = "rangeTo";
        /// <summary>
        /// isPasswordResetAtFirst and the keys dynamic, domain and ctr_cd have no summaries. ctr_cd
        /// uses the ctr prefix also seen in ctr_upddt and ctr_mail.
        /// </summary>
        public const string XKeyIsPasswordResetAtFirst = "isPasswordResetAtFirst";
        public const string XKeyDynamic = "dynamic";
        public const string XKeyDomain = "domain";
        public const string XKeyCtrCd = "ctr_cd";

        /// <summary>
        /// サインイン用XMLキー文字列
        /// </summary>
        public const string XKeyExecResult = "exec_result";

        /// <summary>
        /// 最新変更者キー文字列
        /// </summary>
        public const string XKeyLastChangeUser = "last_change_user";


		/// <summary>
        /// 複数容量持出
        /// </summary>
        public const string XkeyOptions = "options";
        /// <summary>
        /// Item name under options, following the plural-wrapper, singular-item pattern.
        /// </summary>
        public const string XkeyOption = "option";
        /// <summary>
        /// fil_size is a different string from phy_filesize_byte above, so one cannot stand in for
        /// the other.
        /// </summary>
        public const string XkeyFilSize = "fil_size";

        /// <summary>
        /// XMLキー文字列
        /// </summary>
        public const string XkeyUpdateDate = "upd_date";

        /// <summary>
        /// エラー用XML文字列
        /// 
        /// ドメイン容量制限
        /// </summary>
        public const string XkeyErrorMessage = "error_message";

        //***********MCP 添付画像　start*************//
        /// <summary>
        /// 添付画像ID取得
        /// </summary>
        public const string XkeyMcpCd = "mcp_cd";

        //*************MCP 添付画像　end***************//

        /// <summary>
        /// 範囲リスト取得
        /// </summary>
        public const string XkeyFromDate = "fromDate";
        /// <summary>
        /// End of the range whose start is XkeyFromDate; both keys are camelCase.
        /// </summary>
        public const string XkeyToDate = "toDate";

        /// <summary>
        /// 写真情報取得
        /// </summary>
        public const string XkeyFileId = "fileId";
        /// <summary>
        /// photo_size uses snake_case. The file key before it, fileId, uses camelCase and differs
        /// from fil_id above.
        /// </summary>
        public const string XkeyPhotoSize = "photo_size";

        /// <summary>
        /// テキスト暗号化・Base64エンコード処理用XMLキー文字列
        /// </summary>
        public const string XkeySrcCategoryNm = "src_category_nm";
        /// <summary>
        /// src_category_kn pairs with src_category_nm, mirroring dest_category_kn and
        /// dest_category_nm above.
        /// </summary>
        public const string XkeySrcCategoryKn = "src_category_kn";

        /// <summary>
        /// 処理の結果コードの XML キー文字列
        /// </summary>
        public const string XkeyRetcode = "retcode";

        /// <summary>
        /// プロジェクト情報取得のXMLキー文字列
        /// </summary>
        public const string XkeyProjects = "projects";
        /// <summary>
        /// Item name under XkeyProjects, following the plural/singular pattern.
        /// </summary>
        public const string XkeyProject = "project";
        /// <summary>
        /// project_cd, project_nm and project_kn follow the _cd/_nm/_kn scheme also used for
        /// groups, categories and sections.
        /// </summary>
        public const string XkeyProjectCd = "project_cd";
        public const string XkeyProjectNm = "project_nm";
        public const string XkeyProjectKn = "project_kn";
        /// <summary>
        /// Project delete flag key, in snake_case like the code and name keys.
        /// </summary>
        public const string XkeyProjectDelFlg = "project_del_flg";
        /// <summary>
        /// The registration and update time keys use the mpr_ prefix rather than project_.
        /// XKeyMprId below carries the same prefix.
        /// </summary>
        public const string XkeyProjectRegdt = "mpr_regdt";
        public const string XkeyProjectUpddt = "mpr_upddt";
		/// <summary>
		/// The four quota keys from here switch to camelCase. maxStorageM and usedStorageM share
		/// the trailing M, and maxUserNumber pairs with userCount.
		/// </summary>
		public const string XkeyProjectMaxStorageM = "maxStorageM";
		public const string XkeyProjectMaxUserNumber = "maxUserNumber";
		public const string XkeyProjectUsedStorageM = "usedStorageM";
		public const string XkeyProjectUserCount = "userCount";
        /// <summary>
        /// lastDocumentRegistration is camelCase like the quota keys above it.
        /// </summary>
        public const string XkeyProjectLastDocumentRegistration = "lastDocumentRegistration";
        /// <summary>共有元のプロジェクトコード</summary>
        public const string XkeyProjectDestCd = "dest_project_cd";
        #endregion XMLキー文字列

		/// <summary>
        /// グループロック管理　XMLキー文字列
        /// </summary>
        public const string XkeyGroup = "group";
        /// <summary>
        /// groups is the wrapper for group items. group_cd, group_nm and group_kn follow the shared
        /// code/name suffix scheme.
        /// </summary>
        public const string XkeyGroups = "groups";
        public const string XkeyGroupCd = "group_cd";
        public const string XkeyGroupNm = "group_nm";
        public const string XkeyGroupKn = "group_kn";
        /// <summary>
        /// group_description spells out description, as category_description and
        /// section_description do.
        /// </summary>
        public const string XkeyGroupDesc = "group_description";
        /// <summary>
        /// mgp_cd and mpr_id use short m-prefixed forms. XKeyMprId starts with XKey rather than
        /// Xkey, and C# names are case-sensitive, so each spelling must be used as written.
        /// </summary>
        public const string XkeyMgpCd = "mgp_cd";
        public const string XKeyMprId = "mpr_id";

		/// <summary>
        /// 図面種別情報
        /// </summary>
        public const string XkeyCategory = "category";
        /// <summary>
        /// Plural wrapper spelled categorys; the element name must match this text exactly.
        /// </summary>
        public const string XkeyCategorys = "categorys";
        public const string XkeyCategoryCd = "category_cd";
        public const string XkeyCategoryNm = "category_nm";
        public const string XkeyCategoryKn = "category_kn";
        public const string XkeyCategoryDesc = "category_description";

        /// <summary>
		/// フォルダ情報 
        /// </summary>
        public const string XkeyFolders = "folders";
        /// <summary>
        /// Item name under folders.
        /// </summary>
        public const string XkeyFolder = "folder";
        public const string XkeyFolderCd = "folder_cd";
        public const string XkeyFolderNm = "folder_nm";
        /// <summary>
        /// update is the same text as XKeyMethodUpdate further down; they are two constants holding
        /// equal strings.
        /// </summary>
        public const string XkeyUpdate = "update";
        /// <summary>
        /// read_only key in snake_case.
        /// </summary>
        public const string XkeyReadOnly = "read_only";
        /// <summary>
        /// Holds dest_category_cd, the same string as XkeyDistCategoryCd above, so both names
        /// produce identical XML.
        /// </summary>
        public const string XkeyCategoryDestCd = "dest_category_cd";
        /// <summary>
		/// フォルダ拡張情報 
        /// </summary>
        public const string XkeySectionCd = "section_cd";
        /// <summary>
        /// section_nm and section_kn complete the section set begun by XkeySectionCd. XkeySectionId
        /// further down holds the same section_cd string.
        /// </summary>
        public const string XkeySectionNm = "section_nm";
        public const string XkeySectionKn = "section_kn";
        public const string XkeySectionDesc = "section_description";

        /// <summary>
        /// ユーザー情報 
        /// </summary>
        public const string XkeyUserContractorCd = "contractor_cd";
        /// <summary>
        /// User keys use the contractor_ and account_ prefixes. account_id here is a different
        /// string from accountId in XkeyUserAccountID below.
        /// </summary>
        public const string XkeyUserAccountId = "account_id";
        /// <summary>
        /// Current password key. The old and confirmation variants that follow are separate fields.
        /// </summary>
        public const string XkeyUserPassword = "account_password";
        public const string XkeyUserPasswordOld = "account_password_old";
        public const string XkeyUserPasswordConfirm = "account_password_confirmation";
        /// <summary>
        /// corporation_cd and corporation_nm pair a code with a name.
        /// </summary>
        public const string XkeyUserCorporationCd = "corporation_cd";
        public const string XkeyUserCorporationNm = "corporation_nm";
        public const string XkeyUserMail = "contractor_mail";
        public const string XkeyUserNm = "contractor_nm";
        public const string XkeyUserKn = "contractor_kn";
        public const string XkeyUserPost = "contractor_post";
        /// <summary>
        /// authority_cd is the only _cd key in this user block with neither a contractor_ nor a
        /// corporation_ prefix.
        /// </summary>
        public const string XkeyAuthorityCd = "authority_cd";
        /// <summary>
        /// accessDeviceLimit is camelCase. access_device_limit in XkeyUserAccessDeviceLimit below
        /// is a different string.
        /// </summary>
        public const string XkeyAccessDeviceLimit = "accessDeviceLimit";
        public const string XkeyDwgFilId = "dwg_fil_id";
        /// <summary>
        /// manageProjectId, availableProjectId and projectId are three distinct camelCase keys.
        /// </summary>
        public const string XkeyManageProjectId = "manageProjectId";
        public const string XkeyAvailableProjectId = "availableProjectId";
        /// <summary>
        /// expirationDate differs from expiration_date, which XkeyUserExpirationDate holds further
        /// down.
        /// </summary>
        public const string XkeyExpirationDate = "expirationDate";
        public const string XkeyProjectId = "projectId";
        public const string XkeyLastSignIn = "lastSignIn";
        /// <summary>
        /// id and name are generic keys. XmlKey.Id and XmlKey.Name in BelvoZo hold the same
        /// strings.
        /// </summary>
        public const string XkeyId = "id";
        public const string XkeyName = "name";

        /// <summary>
        /// ドメイン所有者フラグ
        /// </summary>
        public const string XkeyDomainOwnerFlag = "domainOwnerFlag";
		/// <summary>
		/// Singular user key; the user fields are listed above it.
		/// </summary>
		public const string XkeyUser = "user";

        /// <summary>フォルダ所有者変更のセクションコード</summary>
        public const string XkeySectionId = "section_cd";

        /// <summary>
        /// ユーザ更新情報メール送信状態
        /// </summary>
        public const string XkeyIsEnableUpdateMail = "isEnableUpdateMail";
		/// <summary>
		/// userId and accountId are camelCase. XkeyUserAccountID differs from XkeyUserAccountId
		/// above only in the case of its last letter, and it holds accountId rather than
		/// account_id.
		/// </summary>
		public const string XkeyUserId = "userId";
        public const string XkeyUserAccountID = "accountId";
		public const string XkeyUserCtrMail = "ctr_mail";
		public const string XkeyUserContractorCtrPost = "contractor_ctr_post";
        /// <summary>
        /// isenable_update_mail is all lower case and a different string from isEnableUpdateMail
        /// above.
        /// </summary>
        public const string XkeyUserIsenableUpdateMail = "isenable_update_mail";
		public const string XkeyUserAccessDeviceLimit = "access_device_limit";
		public const string XkeyUserExpirationDate = "expiration_date";
        public const string XkeyDocMailType = "doc_mail_type";
		/// <summary>
		/// ctr_upddt and ctr_upddt_ms are separate keys, and infoUpdate between them is camelCase.
		/// </summary>
		public const string XkeyCtrUpddt = "ctr_upddt";
		public const string XkeyInfoUpdate = "infoUpdate";
		public const string XkeyCtrUpddtMs = "ctr_upddt_ms";
		/// <summary>
		/// start_date and end_date are snake_case and differ from the fromDate and toDate keys
		/// above.
		/// </summary>
		public const string XkeyStartDate = "start_date";
		public const string XkeyEndDate = "end_date";
		/// <summary>
		/// quota_size_M and physical_size_M end in an upper-case M, which must stay upper case to
		/// match the element name.
		/// </summary>
		public const string XkeyQuotaSizeM = "quota_size_M";
		public const string XkeyPhysicalSizeM = "physical_size_M";
		/// <summary>
		/// account_limit pairs with account_present, the same limit/present pattern used for
		/// download points.
		/// </summary>
		public const string XkeyAccountLimit = "account_limit";
		public const string XkeyAccountPresent = "account_present";
        /// <summary>
        /// contract_cd is a different string from contractor_cd above.
        /// </summary>
        public const string XkeyContractCd = "contract_cd";
		/// <summary>
		/// download_point_limit, download_point_present and download_point_cost form one group, and
		/// monthly_point_present follows them.
		/// </summary>
		public const string XkeyDownloadPointLimit = "download_point_limit";
		public const string XkeyDownloadPointPresent = "download_point_present";
		public const string XkeyDownloadPointCost = "download_point_cost";
		public const string XkeyMonthlyPointPresent = "monthly_point_present";
        /// <summary>
        /// パートナーユーザ数上限
        /// </summary>
        public const string XkeyPartnerUserLimit = "partnerUserLimit";

        /// <summary>
        /// テリオクラウドゴミ箱X
        /// </summary>
        public const string XkeyEnableRecycle = "enable_recycle";
        /// <summary>
        /// Lock keys cover lock_status plus the last change, lock and unlock users and times.
        /// </summary>
        public const string XkeyLockStatus = "lock_status";
        /// <summary>
        /// Same string as XKeyLastChangeUser above. The names differ only by the case of K, which
        /// C# treats as two members.
        /// </summary>
        public const string XkeyLastChangeUser = "last_change_user";
        public const string XkeyLastLockUser = "last_lock_user";
        public const string XkeyLastUnlockUser = "last_unlock_user";
        /// <summary>
        /// last_lock_time and last_unlock_time each get _from and _to variants.
        /// </summary>
        public const string XkeyLastLockTime = "last_lock_time";
        public const string XkeyLastLockTimeFrom = "last_lock_time_from";
        public const string XkeyLastLockTimeTo = "last_lock_time_to";
        public const string XkeyLastUnlockTime = "last_unlock_time";
        public const string XkeyLastUnlockTimeFrom = "last_unlock_time_from";
        public const string XkeyLastUnlockTimeTo = "last_unlock_time_to";

        /// <summary>
        /// 納品機能有効/無効
        /// </summary>
        public const string XkeyIsEnableDeliveryFolder = "is_enable_delivery_folder";

        /// <summary>
        /// 生データ 拡張子制限
        /// </summary>
        public const string XkeyRawdataExtBlackList = "rawdata_ext_black_list";
        /// <summary>
        /// 生データ 拡張子制限(システム管理部分)
        /// </summary>
        public const string XkeyRawdataExtBlackListSystem = "rawdata_ext_black_list_system";
        /// <summary>
        /// 生データ 拡張子制限(ドメイン管理部分)
        /// </summary>
        public const string XkeyRawdataExtBlackListDomain = "rawdata_ext_black_list_domain";

        /// <summary>
        /// 納品機能 1フォルダ当たりデータ最大
        /// </summary>
        public const string XkeyDeliveryFolderMaxSize = "delivery_folder_max_size";
        /// <summary>
        /// 納品機能 1フォルダ当たりデータ最大
        /// </summary>
        public const string XkeyDeliveryFolderUsedSize = "delivery_folder_used_size";

        /// <summary>
        /// 納品機能 生データ付き
        /// </summary>
        public const string XkeyWithRawData = "with_raw_data";

        /// <summary>
        /// フォルダ種別
        /// </summary>
        public const string XkeyFolderType = "folder_type";
        /// <summary>
        /// group_name comes with _from and _to variants, plus group_class. These strings differ
        /// from group_nm above.
        /// </summary>
        public const string XkeyGroupName = "group_name";
        public const string XkeyGroupNameFrom = "group_name_from";
        public const string XkeyGroupNameTo = "group_name_to";
        public const string XkeyGroupClass = "group_class";

        /// <summary>
		/// RawDAta情報
        /// </summary>
        public const string XkeyRawData_Id = "rawdata_id";
        /// <summary>
        /// Raw data keys share the rawdata_ prefix: id, name, size and timestamp.
        /// </summary>
        public const string XkeyRawData_Name = "rawdata_name";
        public const string XkeyRawData_Size = "rawdata_size";
        public const string XkeyRawData_TimeStamp = "rawdata_timestamp";
        /// <summary>
        /// manage_mode has no rawdata_ prefix.
        /// </summary>
        public const string XkeyManage_Mode = "manage_mode";

        /// <summary>
        /// The chunk transfer keys from here are snake_case, such as chunk_file and total_chunks.
        /// They are different strings from the camelCase chunkFile and totalChunks keys above.
        /// </summary>
        public const string XkeyFile_Name = "file_name";
        public const string XkeyZip_Identifier = "zip_identifier";
        public const string XkeyChunk_File = "chunk_file";
        public const string XkeyChunk_No = "chunk_no";
        /// <summary>
        /// XKeyTotal_Chunks and XKeyTotal_Size use XKey, while the other underscored names around
        /// them use Xkey.
        /// </summary>
        public const string XKeyTotal_Chunks = "total_chunks";
        public const string XKeyTotal_Size = "total_size";
        public const string XkeyChunk_File_Size = "chunk_file_size";
        public const string XkeyFile_Size = "file_size";
        /// <summary>
        /// rawdata_name, category_cd and byte ranges each get a _from/_to pair.
        /// </summary>
        public const string XkeyRawData_Name_From = "rawdata_name_from";
        public const string XkeyRawData_Name_To = "rawdata_name_to";
        public const string XkeyCategory_Cd_From = "category_cd_from";
        public const string XkeyCategory_Cd_To = "category_cd_to";
        /// <summary>
        /// byte_range_from and byte_range_to are separate strings from rangeFrom and rangeTo above.
        /// </summary>
        public const string XkeyByte_Range_From = "byte_range_from";
        public const string XkeyByte_Range_To = "byte_range_to";

        /// <summary>
        /// tcTakeoutId and tcRegistId have no summaries and are camelCase.
        /// </summary>
        public const string XKeyTcTakeoutId = "tcTakeoutId";

		public const string XKeyTcRegistId = "tcRegistId";

        /// <summary>
        /// 認証専用XMLキー文字列
        /// </summary>
        public const string XKeyPath = "path";
        /// <summary>
        /// authenticationCode joins path as the authentication-only keys.
        /// </summary>
        public const string XKeyAuthenticationCode = "authenticationCode";
        #region XML操作文字列
        /// <summary>メソッド</summary>
        public const string XKeyMethod = "method";
        /// <summary>追加</summary>
        public const string XkeyMethodAdd = "add";
        /// <summary>更新</summary>
        public const string XkeyMethodModify = "modify";
        /// <summary>削除</summary>
        public const string XkeyMethodDelete = "delete";
        /// <summary>複製</summary>
        public const string XkeyMethodCopy = "copy";
        /// <summary>検索</summary>
        public const string XkeyMethodSearch = "search";
        /// <summary>移動 </summary>
        public const string XkeyMethodMove = "move";
        /// <summary>ファイル検索取得</summary>
        public const string XkeyMethodFindDocument = "findDocument";
        /// <summary>サーバ情報取得</summary>
        public const string XkeyMethodGetContents = "get_contents";
        /// <summary>サーバ情報取得２</summary>
        public const string XkeyMethodGetAsyncResult = "get_async_result";
        /// <summary>実行結果 </summary>
        public const string XkeyMethodIsComplete = "is_complete";
        /// <summary>アクセス許可</summary>
        public const string XkeyMethodUnlock = "unlock";
        /// <summary>アクセス拒否</summary>
        public const string XkeyMethodLock = "lock";

        #region ファイル複製&移動操作文字列
        /// <summary>複製開始（要求） </summary>
        public const string XkeyMethodMoveBeginInvoke = "move_begin_invoke";
        /// <summary>移動開始（要求） </summary>
        public const string XkeyMethodCopyBeginInvoke = "copy_begin_invoke";
        #endregion ファイル複製&移動操作文字列

        /// <summary>サインイン用XMLキー文字列</summary>
		#region サインイン文字列
        public const string XkeyMethodById = "byId";
        /// <summary>
        /// Sign-in method values, covered by the summary placed above the region.
        /// </summary>
        public const string XkeyMethodResetPassword = "resetPassword";
        /// <summary>
        /// The value p=pc contains an equals sign. Form URL encoding escapes a value's = as %3D;
        /// written into a body unescaped, the text reads as field p with value pc.
        /// </summary>
        public const string XkeyMethodPeqPC = "p=pc";
        /// <summary>
        /// changePassword and resetPassword are separate method values.
        /// </summary>
        public const string XkeyMethodChangePassword = "changePassword";
        public const string XkeyMethodAll = "all";
        public const string XkeyMethodGetLastSignin = "getLastSignIn";
        #endregion サインイン文字列

        /// <summary>アップロード開始通知 </summary>
        public const string XkeyMethodBeginUploadChunkFile = "beginUploadChunkFile";
        /// <summary>図面アップロード (複数ファイル同時)</summary>
        public const string XkeyMethodUploadChunkFile = "uploadChunkFile";
        /// <summary>図面アップロードチェック (複数ファイル同時)</summary>
        public const string XkeyMethodCheckChunkFile = "checkChunkFile";

        /// <summary>ZIP持出準備</summary>
        public const string XkeyMethodPrepareTakeoutByRange = "prepareTakeoutByRange";
        /// <summary>ZIP持出</summary>
        public const string XkeyMethodTakeoutByRange = "takeoutByRange";
        /// <summary>ZIP持出完了</summary>
        public const string XkeyMethodFinishTakeoutByRange = "finishTakeoutByRange";

        /// <summary>SecureId削除</summary>
        public const string XkeyMethodClearSecureId = "clearSecureId";

        /// <summary>
        /// list and nameList have no summaries. listAll and list_root below are further list
        /// values.
        /// </summary>
        public const string XKeyMethodList = "list";
        public const string XKeyMethodNameList = "nameList";

        /// <summary>
        /// Member and folder method values in camelCase. addProjectMemberWithFolder and
        /// deleteProjectMemberWithFolder are single values in their own right.
        /// </summary>
        public const string XKeyMethodAddProjectMember = "addProjectMember";
        public const string XKeyMethodAddProjectMemberWithFolder = "addProjectMemberWithFolder";
        public const string XKeyMethodDeleteProjectMemberWithFolder = "deleteProjectMemberWithFolder";
        public const string XKeyMethodAddFolder = "addFolder";
        public const string XKeyMethodDeleteFolder = "deleteFolder";
        /// <summary>
        /// check is a generic method value, separate from checkChunkFile and checkUploadChunkFile.
        /// </summary>
        public const string XKeyMethodCheck = "check";
        public const string XKeyMethodListAll = "listAll";
        /// <summary>
        /// update is the same text as XkeyUpdate.
        /// </summary>
        public const string XKeyMethodUpdate = "update";
        public const string XKeyMethodRename = "rename";
        public const string XKeyMethodRegister = "register";
        /// <summary>
        /// list_root uses snake_case, unlike listAll before it.
        /// </summary>
        public const string XKeyMethodListRoot = "list_root";

        /// <summary>図面アップロードチェック (複数ファイル同時)</summary>
        public const string XkeyMethodCheckUploadChunkFile = "checkUploadChunkFile";

        /// <summary>ZIPダウンロード開始通知 </summary>
        public const string XkeyMethodBeginDownloadChunkFile = "beginDownloadChunkFile";
        /// <summary>図面ダウンロード (複数ファイル同時)</summary>
        public const string XkeyMethodDownloadChunkFile = "downloadChunkFile";

        /// <summary>アプリケーション種別コード送信</summary>
        public const string XKeyMethodByApplication = "byApplication";
        /// <summary>ユーザグループIDで検索送信</summary>
        public const string XKeyMethodByUserGroup = "byUserGroup";

        /// <summary>位置情報付き写真一覧取得</summary>
        public const string XKeyMethodGetPhotoSize = "getPhotoSize";

        /// <summary>
        /// Takeout values named prepare, download and finish. They stand apart from
        /// prepareTakeoutByRange, takeoutByRange and finishTakeoutByRange used with the ZIP pages.
        /// </summary>
        public const string XKeyMethodTcTakeoutPrepare = "tcTakeoutPrepare";
        public const string XKeyMethodTcTakeoutDownload = "tcTakeoutDownload";
        public const string XKeyMethodTcTakeoutFinish = "tcTakeoutFinish";
        /// <summary>
        /// tcRegist goes with XKeyTcRegistId and ApiTcRegistPhp by name.
        /// </summary>
        public const string XKeyMethodTcRegist = "tcRegist";

        /// <summary>フォルダ削除(ゴミ箱)</summary>
        public const string XkeyMethodTrashFolder = "deleteTrash";

        /// <summary>図面削除(ゴミ箱)</summary>
        public const string XkeyMethodTrashDocument = "delete_trash";

        #region ゴミ箱
        /// <summary>ゴミ箱リスト取得</summary>
        public const string XKeyMethodGetTrashList = "getTrashList";
        /// <summary>ゴミ箱テーブル　図面・フォルダ復元</summary>
        public const string XKeyMethodRecoverFromTrashBox = "recoverFromTrashBox";
        /// <summary>ゴミ箱から削除</summary>
        public const string XKeyMethodDeleteFromTrashBox = "deleteFromTrashBox";
        /// <summary>ゴミ箱テーブル整理</summary>
        public const string XKeyMethodCleanUpTrashBox = "cleanUpTrashBox";
        /// <summary>ゴミ箱の検索：</summary>
        public const string XKeyMethodSearchFolderFromTrashBox = "SearchFolderFromTrashBox";
        /// <summary>
        /// Both trash search values start with an upper-case S, unlike the other method values, and
        /// must keep that case.
        /// </summary>
        public const string XKeyMethodSearchFileFromTrashBox = "SearchFileFromTrashBox";
        #endregion

        /// <summary>
        /// Japanese text meaning shared folder, the one non-ASCII value in this class.
        /// </summary>
        public const string ReplaceStringForSharedFolder = "共有フォルダー";
        /// <summary>
        /// Two characters, an apostrophe then s. Inside an XML attribute quoted with apostrophes,
        /// the apostrophe would need escaping as &amp;apos;.
        /// </summary>
        public const string DenyStringForFolderOperation = "'s";

        /// <summary>マージ開始</summary>
        public const string XkeyMethodMerge = "merge";
        

        #endregion XML操作文字列
        #endregion WebApiページURLモジュール部分のみ define定数

		#region テリオクラウド統計用定数
		/// <summary>ZIPエントリーファイル名</summary>
		public const string ENTRYNAME_STATISTICS_USETIME = "useTime.xml";
		/// <summary>XMLエンコード</summary>
		public const string STATISTICS_USETIME_ENCODE = "utf-8";
		#endregion
	}

    /// <summary>
    /// Webからのエラーコードを表す定数クラスです。
    /// </summary>
    static class WebApiError
    {
        /// <summary>ファイルが存在しない</summary>
        public const int FileDoseNotExists = -100;
        /// <summary>
        /// XML受信値無効
        /// 値が設定されていないか、受信した値が想定した型ではない。
        /// </summary>
        public const int XmlValueInvalid = -101;
    }
}
