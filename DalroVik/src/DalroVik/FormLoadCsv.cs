/*
 * Imports a user-list CSV into a grid, validates it, and commits the rows to the web API as new
 * users or as changes to existing ones. On load the form asks for a file; LoadCsv maps header text
 * to file positions through CreateHeader and builds TerioUser objects, CheckCsv writes a Status
 * message onto failing users and decides whether the register button is enabled, and ShowGrid adds
 * one row per user with that user in the row's Tag. Closing with OK runs AppendCsv or ModifyCsv,
 * which send users in batches of 100, remove committed rows and write API errors into the status
 * column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using CloudClass;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using Utility;
using Supplement;
using TCWebAPI;

namespace DalroVik
{
    public partial class FormLoadCsv : Form
    {
        #region メンバ定数
        // CSVの出力列番号
        private const int COL_ACCOUNTID = 0;      //アカウントID 
        /// <summary>
        /// The COL_* values are grid column indexes in designer order, used by the CellValueChanged
        /// switch and the password toggle; CSV positions come instead from the header map built by
        /// CreateHeader, so file column order is free.
        /// </summary>
        private const int COL_PASSWORD = 1;        //パスワード
        private const int COL_NAME = 2;            //氏名
        private const int COL_KANA = 3;            //氏名カナ
        private const int COL_EMAIL = 4;           //電子メールアドレス
        private const int COL_POST = 5;            //役職
        private const int COL_AUTHORITY = 6;       //利用者権限
        private const int COL_SECTION = 7;         //ユーザーグループ
        private const int COL_NEW_DOC_REGIST_MAIL = 8; // 新規図書登録メール
        private const int COL_DEVICE_PC = 9;            //端末数PC
        private const int COL_DEVICE_MOBILE = 10;       //端末数モバイル
        private const int COL_AVAILABLE_TIME_LIMIT = 11;   //利用可能期限
        private const int COL_DOC_MAIL_TYPE = 12;  // 文書登録メール内容

        /// <summary>
        /// Grid index of the status column, where AppendCsv and ModifyCsv write API errors and
        /// buttonSave_Click reads them. It stays 13 whether or not the document-mail-type column is
        /// shown, because that column exists in the grid either way and only its visibility
        /// changes.
        /// </summary>
        private int COL_ERROR = 13;                 //ステータス (文書登録メール内容の列の後)
        /// <summary>
        /// One more than the number of fields LoadCsv reads per line: the loop runs while no &lt;
        /// COL_COUNT - 1, so 13 reads positions 0 through 11, and 14 reads positions 0 through 12.
        /// </summary>
        private int COL_COUNT = 13;                 //列数
        #endregion

        #region メンバ変数
        /// <summary>
        /// Users parsed from the current file, in file order; cleared by each LoadCsv. ShowGrid
        /// adds rows in this same order, which the batch commits rely on when they remove grid rows
        /// by position.
        /// </summary>
        private List<TerioUser> _csvUserList = new List<TerioUser>();
        /// <summary>
        /// List supplied by the caller through UserList; AppendCsv appends committed users to it
        /// and ModifyCsv overwrites matching entries in place, so results land in the caller's own
        /// list object. The password-only path also reads stored users from it by ContractorId.
        /// </summary>
        private List<TerioUser> _userList;
        /// <summary>
        /// Every existing user, used to look up a CSV ID's stored record: LoadCsv copies
        /// identifiers and limits from it in modify mode, and CheckCsv rejects known IDs in append
        /// mode and unknown IDs in modify mode.
        /// </summary>
        private List<TerioUser> _alluserList = new List<TerioUser>();
        /// <summary>
        /// Groups known by name; AddSection appends the groups it creates, and the commits then
        /// search it to turn each user's group path into an ID.
        /// </summary>
        private List<TerioSection> _sectionList;
        private string _csvName;
        /// <summary>
        /// Stays 0 unless AppendCsv or ModifyCsv finishes with no errors, when it becomes 1; the
        /// caller reads it through RetCode after the form closes.
        /// </summary>
        private int _retCode;
        /// <summary>
        /// Set while the code itself writes grid cells, so GridUser_CellValueChanged ignores those
        /// writes and neither changes a user nor sets userChanged.
        /// </summary>
        private bool cellChanging = false;
        /// <summary>
        /// Set by any user edit in the grid; a close that is not an OK commit then asks for
        /// confirmation before discarding the edits.
        /// </summary>
        private bool userChanged = false;
        /// <summary>
        /// Written by buttonOk_Click, but FormLoadCsv_FormClosing recomputes it from DialogResult
        /// before reading it.
        /// </summary>
        private bool ok = false;
        private TCWebAPI.WebApi _webApi = null;
        /// <summary>
        /// Set by LoadCsv when the header holds only account ID and password; CheckCsv then skips
        /// every rule except the password rules, and ModifyCsv skips ModifyUser and only resets
        /// passwords.
        /// </summary>
        private bool resetPasswordOnly = false; // パスワードのみセットならtrue

        /// <summary>
        /// Maps header text to its zero-based position in the file; built from the first line by
        /// CreateHeader, where the first occurrence of a name wins and unrecognised headers are
        /// left out.
        /// </summary>
        Dictionary<string, int> csvHeaders = new Dictionary<string, int>();
        #endregion

        #region メンバプロパティ
        /// <summary>
        /// Write-only inputs that must be set before the form loads: LoadCsv reads the domain's
        /// corporation code through this API in append mode, and every commit calls it.
        /// </summary>
        public TCWebAPI.WebApi WebApi { set { _webApi = value; } }
        /// <summary>
        /// ユーザーリスト
        /// </summary>
        public List<TerioUser> UserList { set { _userList = value; } }
        /// <summary>
        /// グループリスト
        /// </summary>
        public List<TerioSection> SectionList { set { _sectionList = value; } }
        /// <summary>
        /// 戻り値
        /// </summary>
        public int RetCode { get { return _retCode; } }
        /// <summary>
        /// Defaults to an empty list, so an unset value makes every modify-mode ID unknown and
        /// every append-mode ID new.
        /// </summary>
        public List<TerioUser> AlluserList { set { _alluserList = value; } }

        /// <summary>
        /// Set by CheckCsv only when no check left a message and at least one password went through
        /// the password rules.
        /// </summary>
        private bool ChangeExists { get; set; }   //修正にてパスワードを変更する時のフラグ
        /// <summary>
        /// Copied from ChangeExists in FormLoadCsv_FormClosing just before ModifyCsv; when true,
        /// ModifyCsv sends non-empty CSV passwords through ResetUserPassword.
        /// </summary>
        private bool ChangePassword { get; set; } //修正にて変更フラグがたっててパスワードが入力されてる時のフラグ

        // ユーザ数リミット値
        public int AccountMax;
        // 登録済みユーザ数
        public int AccountUsed;
        #endregion

        // CSVモード
        private CsvMode _mode = CsvMode.append;
        /// <summary>
        /// 信頼度モード
        /// </summary>
        public bool ModeTS0P;
        /// <summary>
        /// Set as soon as any user is committed, even if other rows fail, so the caller can tell
        /// that its lists changed after a partial import.
        /// </summary>
        public bool Changed = false;
        /// <summary>
        /// Project ID that AppendCsv assigns to every imported user in ModeTS0P; other modes do not
        /// read it.
        /// </summary>
        public string selectProjectID = "";

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">CSVモード</param>
        public FormLoadCsv(CsvMode mode)
        {
            // Must run first: it creates the controls whose captions and headers are replaced
            // below.
            InitializeComponent();

            // The mode selects append or modify behaviour in every later step and is not changed
            // after construction.
            _mode = mode;

            // ボタン等のキャプション
            buttonCancel.Text = Properties.Resources.cancel;
            // This caption is replaced again in FormLoadCsv_Load according to the mode.
            buttonOk.Text = Properties.Resources.ButtonCaptionRegist;
            buttonLoad.Text = Properties.Resources.csvReload;
            checkBoxPass.Text = Properties.Resources.passwordPrint;
            buttonSave.Text = Properties.Resources.save;

            // グリッドのヘッダ
            ColumnId.HeaderText = Properties.Resources.AcountID;        //"アカウントID";
            ColumnPass.HeaderText = Properties.Resources.csv_item_password;     //"パスワード";
            ColumnName.HeaderText = Properties.Resources.csv_item_name;        //"氏名";
            ColumnKana.HeaderText = Properties.Resources.title_kana;   //"氏名カナ";
            ColumnMail.HeaderText = Properties.Resources.emailAddress;       //"電子メールアドレス";
            ColumnPost.HeaderText = Properties.Resources.csv_item_post;        //役職
            ColumnAuth.HeaderText = Properties.Resources.title_auth;    //"利用者権限";
            ColumnSetion.HeaderText = Properties.Resources.userGroup;      //"部門";
            ColumnNewDocRegistMail.HeaderText = Properties.Resources.csv_item_NewDocRegistMail;
            ColumnDevicePC.HeaderText = Properties.Resources.csv_item_DevicePC; // "端末数PC";
            ColumnDeviceMobile.HeaderText = Properties.Resources.csv_item_DeviceMobile; // "端末数モバイル";
            ColumnAvailableTimeLimit.HeaderText = Properties.Resources.csv_item_AvailableTimeLimit; // "利用可能期限";
            ColumnDocMailType.HeaderText = Properties.Resources.csv_item_DocMailType; // "文書登録メール内容";
            ColumnStatus.HeaderText = Properties.Resources.csv_item_status;     //"ステータス";
            this.Text = Properties.Resources.importUserListCsv;   //ユーザリストCSVの読み込み
        }
        #endregion

        #region 外部メソッド
        /// <summary>
        /// Shows the open dialog and, only when the user confirms, stores the chosen path in
        /// _csvName for LoadCsv; on cancel it returns false and the previous path is kept.
        /// </summary>
        private bool OpenFile()
        {
            openFileDialog.Title = Properties.Resources.csv_dialog_inTitle;
            openFileDialog.Filter = Properties.Resources.csv_dialog_filter;
            openFileDialog.FileName = "";

            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                _csvName = openFileDialog.FileName;
                return true;
            }
            return false;
        }
        #endregion

        #region イベント
        /// <summary>
        /// フォームロード
        /// </summary>
        private void FormLoadCsv_Load(object sender, EventArgs e)
        {
            // The designer position is kept before the stored one is applied, so it can be
            // restored when the stored bounds miss the screen's working area.
            Point location = this.Location;

            //ロケーションを読み込む実装
            this.Location = Properties.Settings.Default.LoadCvsLocation;
            // adjust form size
            this.ClientSize = Properties.Settings.Default.LoadCsvClientSize;
            if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
            {
                //Screenの労働領域がformのboundingRectangleと被っていない場合
                //ロケーションをデザイナーが指定した既定の位置に設定する
                Location = location;
            }
            //モードによって登録ボタンをキャプションを切り換え
            if (_mode == CsvMode.append)
            {
                // Both captions lead to the same FormLoadCsv_FormClosing path, which picks
                // AppendCsv or ModifyCsv by mode.
                buttonOk.Text = Properties.Resources.registration;
            }
            else
            {
                buttonOk.Text = Properties.Resources.makeCorrections;
            }


            // The DocMailType column sits before the status column in the designer, hidden unless
            // the option is on. Showing it moves COL_COUNT from 13 to 14. This must happen before
            // LoadCsv, whose field loop is bounded by COL_COUNT.
            if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
            {
                this.ColumnDocMailType.Visible = true;
                COL_COUNT++;
            }

            // The load, check and button-state steps mirror buttonLoad_Click, except that the grid
            // is filled later by FormLoadCsv_Shown.
            labelStatus.Text = "";
            if (OpenFile())
            {
                // LoadCsv must come before CheckCsv, which reads _csvUserList and
                // resetPasswordOnly as the load left them.
                LoadCsv();

                // The register button is enabled only when CheckCsv found nothing to report;
                // otherwise the user must correct the file and reload.
                if (CheckCsv())
                {
                    buttonOk.Enabled = true;
                }
                else
                {
                    buttonOk.Enabled = false;
                }
            }
            else
            {
                // Cancelling the first file dialog closes the form without importing;
                // FormLoadCsv_FormClosing still runs, sees no OK result and no edits, and saves
                // the window position.
                this.Close();
                return;
            }
        }

        /// <summary>
        /// CSV読み込み
        /// </summary>
        /// <returns></returns>
        private void LoadCsv()
        {
            // 読込CSVファイルを開く
            TextFieldParser csvFile = new TextFieldParser(_csvName, Encoding.GetEncoding("shift_jis"));
            // Fields are read as Shift_JIS text split on commas; TextFieldParser handles quoted
            // fields, so a quoted value may contain commas.
            using (csvFile)
            {
                // CSVファイルの形式を設定（デリミタ指定） 
                csvFile.TextFieldType = FieldType.Delimited;
                csvFile.SetDelimiters(new string[] { "," });
                // Rows from a previous file are dropped, so a reload replaces the list instead of
                // extending it.
                _csvUserList.Clear();

                int lineNo = 0;
                try
                {
                    while (!csvFile.EndOfData)
                    {
                        TerioUser user;

                        // 読込行 → フィールドに分割
                        string[] row = csvFile.ReadFields();
                        // The first line always builds the header map. It is then skipped only if
                        // its first field equals the account-ID header text; otherwise it is also
                        // parsed as a user row against the map it has just built.
                        if (lineNo == 0)
                        {
                            CreateHeader(row); // ヘッダの作成
                        }
                        // Any later line whose first field is the account-ID header text is
                        // skipped as well.
                        if (row[0] == Properties.Resources.csv_item_acountId)    //"アカウントID")
                        {
                            lineNo++;
                            continue;
                        }
                        user = new TerioUser();

                        // Each field is assigned by the header name recorded for its position, and
                        // a position without a recognised header gets the empty name and is
                        // ignored. A line shorter than the header stops contributing where it runs
                        // out, leaving the remaining properties at their TerioUser defaults.
                        for (int no = 0; no < COL_COUNT - 1; no++)
                        {
                            if (row.Length >= no + 1)
                            {
                                if (GetHeaderName(no) == Properties.Resources.csv_item_acountId) //"アカウントID")
                                {
                                    user.Id = row[no].Trim();
                                    if (_mode == CsvMode.modify)
                                    {
                                        // In modify mode the stored record supplies identifiers,
                                        // group, project, device limit and expiry that the CSV
                                        // does not carry. For expiry and device counts, whichever
                                        // of the ID column and those columns comes later in the
                                        // line decides the value. An ID with no stored record
                                        // keeps the defaults and is flagged by CheckCsv.
                                        TerioUser _user = _alluserList.Find(x => x.Id == user.Id);
                                        if (_user != null)
                                        {
                                            user.ContractorId = _user.ContractorId;
                                            user.CorporationId = _user.CorporationId;
                                            user.DomainOwnerFrag = _user.DomainOwnerFrag;
                                            user.ProjectID = _user.ProjectID;
                                            user.GroupId = _user.GroupId;
                                            user.AccessDeviceLimit = _user.AccessDeviceLimit;
                                            user.ExpirationDate = _user.ExpirationDate;
                                            // The device counts are derived from the stored limit
                                            // string through TerioUser's helpers.
                                            user.DevicePC = user.GetDevicePC(user.AccessDeviceLimit);
                                            user.DeviceMobile = user.GetDeviceMobile(user.AccessDeviceLimit);
                                            user.infoUpdate = _user.infoUpdate;

                                        }
                                    }
                                    else
                                    {
                                        // New users take the corporation code of the signed-in
                                        // domain.
                                        user.CorporationId = _webApi.Domain.CorporationCode;
                                    }
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_password) //"パスワード")
                                {
                                    user.Password = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_name) //"氏名")
                                {
                                    user.Name = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_kana) //"氏名カナ")
                                {
                                    user.Kana = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_mailAdd) //"電子メールアドレス")
                                {
                                    user.Mail = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_post)  //"役職")
                                {
                                    user.Post = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_auth) //"利用者権限")
                                {
                                    // The authority text goes to SetAuthority, which fills the
                                    // Authority collection that CheckCsv validates code by code.
                                    user.SetAuthority(row[no].Trim());
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_GroupName) //"ユーザーグループ")
                                {
                                    user.Section = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_NewDocRegistMail) //"新規図書登録メール")
                                {
                                    // Any other value, including an empty cell, leaves
                                    // isEnableUpdateMail at the TerioUser default.
                                    if (row[no].Trim() == "0")
                                    {
                                        // 受取なしの場合のみ 0 をセットする
                                        user.isEnableUpdateMail = 0;
                                    }
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_DevicePC) //"端末数PC")
                                {
                                    user.DevicePC = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_DeviceMobile) //"端末数モバイル")
                                {
                                    user.DeviceMobile = row[no].Trim();
                                }
                                else if (GetHeaderName(no) == Properties.Resources.csv_item_AvailableTimeLimit) //"利用可能期限")
                                {
                                    user.ExpirationDate = row[no].Trim();
                                }

                                // Read only with the EmailNotification option; a non-numeric cell
                                // parses to 0, and the integer becomes a DocMailTypeKind through
                                // Enum.ToObject.
                                if (Server.ServerInfo.Instance.FindOption("EmailNotification") && GetHeaderName(no) == Properties.Resources.csv_item_DocMailType)
                                {
                                    int _type = 0;
                                    int.TryParse(row[no].Trim(), out _type);

                                    user.DocMailType = (TerioUser.DocMailTypeKind)Enum.ToObject(typeof(TerioUser.DocMailTypeKind), _type);
                                }
                            }
                        }

                        if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
                        {
                            // In append mode every kind other than FileNum or FileName becomes
                            // Domain, including the value from a missing or empty cell.
                            if (_mode == CsvMode.append && user.DocMailType != TerioUser.DocMailTypeKind.FileNum && user.DocMailType != TerioUser.DocMailTypeKind.FileName)
                            {
                                user.DocMailType = TerioUser.DocMailTypeKind.Domain;
                            }
                            // In modify mode None, FileNum and FileName are kept as read; any
                            // other kind is replaced by the stored user's kind when a stored user
                            // exists.
                            if (_mode == CsvMode.modify && user.DocMailType != TerioUser.DocMailTypeKind.None && user.DocMailType != TerioUser.DocMailTypeKind.FileNum && user.DocMailType != TerioUser.DocMailTypeKind.FileName)
                            {
                                TerioUser _user = _alluserList.Find(x => x.Id == user.Id);
                                if (_user != null)
                                {
                                    user.DocMailType = _user.DocMailType;
                                }
                            }
                        }

                        // DomainOwnerFrag is only filled in from the stored record in modify mode,
                        // so that is where a row naming the domain owner is dropped, with one
                        // warning per such row.
                        if (user.DomainOwnerFrag != 1)
                        {
                            //ドメイン管理者以外なら読み込みする
                            _csvUserList.Add(user);
                        }
                        else
                        {
                            //ドメイン管理者ならメッセージを出す
                            MessageBox.Show(this, Properties.Resources.msg_CsvAdminIncluded, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // lineNo only serves to tell the first line apart; it counts data lines
                        // and header-like lines alike.
                        lineNo++;
                    }

                    // パスワードのみをセットした場合はパスワードのみ表示する
                    if (IsPasswordChange())
                    {
                        // With exactly the account-ID and password headers, the grid shows only
                        // ID, password and status, and the import is marked password-only for
                        // CheckCsv and ModifyCsv.
                        resetPasswordOnly = true;

                        ColumnName.Visible = false;
                        ColumnKana.Visible = false;
                        ColumnMail.Visible = false;
                        ColumnSetion.Visible = false;
                        ColumnPost.Visible = false;
                        ColumnAuth.Visible = false;
                        ColumnNewDocRegistMail.Visible = false;
                        ColumnDevicePC.Visible = false;
                        ColumnDeviceMobile.Visible = false;
                        ColumnAvailableTimeLimit.Visible = false;

                        ColumnStatus.Visible = true;

                        ColumnDocMailType.Visible = false;
                    }
                    else
                    {
                        // Any other header set shows all columns again, which matters when a
                        // reload follows a password-only file.
                        resetPasswordOnly = false;

                        ColumnName.Visible = true;
                        ColumnKana.Visible = true;
                        ColumnMail.Visible = true;
                        ColumnSetion.Visible = true;
                        ColumnPost.Visible = true;
                        ColumnAuth.Visible = true;
                        ColumnNewDocRegistMail.Visible = true;
                        ColumnDevicePC.Visible = true;
                        ColumnDeviceMobile.Visible = true;
                        ColumnAvailableTimeLimit.Visible = true;
                        ColumnStatus.Visible = true;

                        // The document-mail-type column follows the EmailNotification option,
                        // matching the widened COL_COUNT from the load.
                        ColumnDocMailType.Visible = Server.ServerInfo.Instance.FindOption("EmailNotification");
                    }

                    //ユーザグループの項目を表示しない条件に
                    //信頼度モードが入っていない場合を追加
                    if (ModeTS0P == true)
                    {
                        // In ModeTS0P the group column stays hidden whichever branch ran above, in
                        // line with CheckCsv and the commits, which ignore groups in that mode.
                        ColumnSetion.Visible = false;
                    }

                }
                catch (Exception ex)
                {
                    // A parse error such as a malformed quoted field ends reading; users read
                    // before it stay in _csvUserList, and the column visibility above is not
                    // reapplied for this file.
                    MessageBox.Show(this, Properties.Resources.csvError + ": " + ex.Message, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a mask of len asterisks, so the grid shows only the password's length: len 8
        /// gives "********", len 0 gives "".
        /// </summary>
        private string GetPassStr(int len)
        {
            string str = "";
            for (int i = 0; i < len; i++)
            {
                str += "*";
            }
            return str;
        }

        /// <summary>
        /// グリッド表示
        /// </summary>
        private void ShowGrid()
        {
            int no = 1;
            // The guard stops GridUser_CellValueChanged from treating these programmatic writes as
            // edits; setting RowCount to 0 first lets a reload replace every row.
            cellChanging = true;
            GridUser.RowCount = 0;
            foreach (TerioUser user in _csvUserList)
            {
                string pass;
                // Empty passwords show as blank; otherwise the checkbox decides between the clear
                // text and a mask of the same length.
                if (user.Password == null || user.Password == "")
                {
                    pass = "";
                }
                else if (checkBoxPass.Checked)
                {
                    pass = user.Password;
                }
                else
                {
                    pass = GetPassStr(user.Password.Length);
                }

                string mail = user.GetIsEnableUpdateMailText();

                // Empty device counts are written back to the user as "0", which the commits'
                // Convert.ToInt32 calls rely on; an empty expiry only changes the displayed text,
                // and the user keeps its empty value.
                user.DevicePC = user.DevicePC == "" ? "0" : user.DevicePC;
                user.DeviceMobile = user.DeviceMobile == "" ? "0" : user.DeviceMobile;
                string available = user.ExpirationDate == "" ? Properties.Resources.NoAvailableTimeLimit : user.ExpirationDate;

                int row;
                // Both branches add fourteen values in designer column order; without the
                // EmailNotification option the hidden column gets an empty string so the status
                // still lands at COL_ERROR.
                if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
                {
                    row = GridUser.Rows.Add(user.Id,      //アカウントID
                                            pass, 	      //パスワード
                                            user.Name,	  //氏名
                                            user.Kana,	  //氏名カナ
                                            user.Mail,	  //電子メールアドレス
                                            user.Post,	  //役職
                                            user.GetAuthorityCommaText(), //利用者権限
                                            user.Section,  //ユーザグループ
                                            mail, //新規図書登録メール
                                            user.DevicePC, //端末数PC
                                            user.DeviceMobile, //端末数モバイル
                                            available, //利用可能期限
                                            GetDocMailTypeStr(user.DocMailType), //文書登録メール内容
                                            user.Status   //ステータス
                                            );
                }
                else
                {
                    row = GridUser.Rows.Add(user.Id,      //アカウントID
                                            pass, 	      //パスワード
                                            user.Name,	  //氏名
                                            user.Kana,	  //氏名カナ
                                            user.Mail,	  //電子メールアドレス
                                            user.Post,	  //役職
                                            user.GetAuthorityCommaText(), //利用者権限
                                            user.Section,  //ユーザグループ
                                            mail, //新規図書登録メール
                                            user.DevicePC, //端末数PC
                                            user.DeviceMobile, //端末数モバイル
                                            available, //利用可能期限
                                            "", //文書登録メール内容 (非表示)
                                            user.Status   //ステータス
                                            );
                }

                // The Tag ties the row to its TerioUser, so edits, the password toggle and saving
                // work on the user object rather than on cell text.
                GridUser.Rows[row].Tag = user;
                no++;
            }
            cellChanging = false;
        }

        /// <summary>
        /// Turns a mail kind into display text: Domain shows the domain's own setting in
        /// parentheses through Class_fuc._WebApi, FileNum and FileName show the personal setting
        /// with their notice label, and any other kind, None included, gives an empty string.
        /// </summary>
        private string GetDocMailTypeStr(TerioUser.DocMailTypeKind type)
        {
            string str = "";
            switch (type)
            {
                case TerioUser.DocMailTypeKind.Domain:
                    str = Properties.Resources.DomainSettings + "(" + Class_fuc._WebApi.Domain.GetDocMailTypeStr() + ")";
                    break;
                case TerioUser.DocMailTypeKind.FileNum:
                    str = Properties.Resources.PersonalSettings + "(" + Properties.Resources.FileNumNotice + ")";
                    break;
                case TerioUser.DocMailTypeKind.FileName:
                    str = Properties.Resources.PersonalSettings + "(" + Properties.Resources.FileNameNotice + ")";
                    break;
            }

            return str;
        }

        /// <summary>
        /// 登録
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The commit depends on the button's DialogResult, which FormLoadCsv_FormClosing
            // reads; this flag is overwritten there.
            ok = true;
        }

        /// <summary>
        /// CSVチェック (重複IDの存在チェック)
        /// </summary>
        /// <returns></returns>
        private bool CheckCsv()
        {
            // str carries the latest validation message and is not cleared between users, so a
            // message left by any row makes the method return false at the end.
            int no = 0;
            string str = "";
            // Records that at least one password went through the password rules; together with an
            // empty str it sets ChangeExists.
            bool passChange = false;

            foreach (TerioUser user in _csvUserList)
            {
                // When getLang returns false, kana is replaced with "none" before the checks, so
                // the kana rules see that value and the commit sends it.
                EnvLang lang = new EnvLang();

                if (!lang.getLang())
                {
                    user.Kana = "none";
                }

                // Modify mode requires every ID to exist among the stored users.
                if ((_mode == CsvMode.modify) && (_alluserList.Find(y => user.Id == y.Id) == null))
                {
                    str = Properties.Resources.AdminUserMsgIsInvalidUserId;      //"指定したユーザーIDは登録されていません";
                    user.Status = str;
                }

                // Each failing check overwrites Status, so a user shows only the last failure
                // found; the order of the checks decides which message is visible.
                if (_mode == CsvMode.append)
                {
                    //アカウントID
                    if (StringCheck.Instance.CheckUserID(user.Id, ref str) == false)
                    {
                        user.Status = str + " [" + Properties.Resources.csv_item_acountId + "]"; //"アカウントID";
                    }

                    // New IDs must contain '@'; an ID without it gets msg_IdUseAtMark even if
                    // CheckUserID accepted it.
                    if (user.Id.IndexOf("@") < 0)
                    {
                        str = Properties.Resources.msg_IdUseAtMark;    //"@を使用したイントラネット外からのユーザID登録が必要です";
                        user.Status = str;
                    }

                    //パスワード
                    if (String.IsNullOrEmpty(user.Password.Trim()))
                    {
                        // パスワード空文字
                        str = Properties.Resources.msg_passEmptys;        //"パスワードが空欄です";
                        user.Status = Properties.Resources.msg_passEmptys;        //"パスワードが空欄です";
                    }
                    // A stored user with the same ID makes the row a duplicate.
                    if (_alluserList.Find(y => y.Id == user.Id) != null)
                    {
                        // ID重複
                        str = Properties.Resources.msg_idOrverlap;        //"IDが重複しています";
                        user.Status = str;
                    }
                }
                //追加モードまたは、修正モードでパスワードが入力されている時
                if ((_mode == CsvMode.append) || (_mode == CsvMode.modify && !String.IsNullOrEmpty(user.Password.Trim())))
                {
                    //強化パスワードをチェックするか
                    if (Server.ServerInfo.Instance.FindOption("StrengthenPasswords"))
                    {
                        //強化パスワードならローマ字数字のチェックを追加
                        if (Supplement.Myfunction.CheckStrengthenPasswords(user.Password) == false)
                        {
                            str = Properties.Resources.msg_StrengthenPasswords_error;
                            user.Status = str;
                        }
                    }
                    else
                    {
                        //7-11文字以外のﾊﾟｽﾜｰﾄﾞ
                        if (user.Password.Length < 7 || 11 < user.Password.Length)
                        {
                            // Without the StrengthenPasswords option a password must be 7 to 11
                            // characters of ASCII letters and digits: "abc1234" passes, "abc123"
                            // fails on length and "abc 1234" fails the pattern; all failures share
                            // one message.
                            str = Properties.Resources.msg_StrengthenPasswords_error;
                            user.Status = str;
                        }
                        //上記以外のﾊﾟｽﾜｰﾄﾞ
                        else if (true != System.Text.RegularExpressions.Regex.IsMatch(user.Password, "^[0-9a-zA-Z]+$"))
                        {
                            str = Properties.Resources.msg_StrengthenPasswords_error;
                            user.Status = str;
                        }
                    }
                    // Set for every user in append mode, and in modify mode only for users whose
                    // password cell is non-empty.
                    passChange = true;
                }

                // A password-only file skips every remaining field rule.
                if (resetPasswordOnly == false)
                {
                    // パスワードのみ指定以外はチェックする

                    //氏名
                    if (String.IsNullOrEmpty(user.Name))
                    {
                        // 氏名空文字
                        str = Properties.Resources.msg_nameEmptys;        //"名前が空欄です";
                        user.Status = str;
                    }
                    // The empty check and CheckUserName both run; when both fail, the rule message
                    // with its field label wins because it is written last.
                    if (StringCheck.Instance.CheckUserName(user.Name, ref str) == false)
                    {
                        user.Status = str + " [" + Properties.Resources.csv_item_name + "]";    //"氏名";
                    }
                    //氏名カナ
                    if (String.IsNullOrEmpty(user.Kana))
                    {
                        // カナ空文字
                        str = Properties.Resources.msg_kanaEmptys;        //"フリガナが空欄です";
                        user.Status = str;
                    }
                    if (StringCheck.Instance.CheckUserKana(user.Kana, ref str) == false)
                    {
                        user.Status = str + " [" + Properties.Resources.csv_item_kana + "]";    //"氏名カナ";
                    }
                    //電子メールアドレス
                    if (String.IsNullOrEmpty(user.Mail.Trim()))
                    {
                        // メール空文字
                        str = Properties.Resources.msg_mailEmptys;        //"メールアドレスが空欄です";
                        user.Status = str;
                    }
                    // The address must pass Class_fuc.CheckMail after trimming; an empty address
                    // fails both this and the check above, and this message is the one kept.
                    if (Class_fuc.CheckMail(user.Mail.Trim()) == false)
                    {
                        // メール形式不正(メール形式以外の文字も含まれている）
                        str = Properties.Resources.msg_EmailAddressMalformed;
                        user.Status = str;
                    }
                    //利用者権限
                    if (user.Authority.Count() == 0)
                    {
                        // 権限設定無し
                        str = Properties.Resources.mag_authEmptys;        //"権限設定が空欄です";
                        // An empty authority list is flagged here, and the loop below then has
                        // nothing to examine.
                        user.Status = str;
                    }

                    // These flags collect which codes the user holds. The pair checks run after
                    // each code, so a forbidden pair is caught as soon as its second member
                    // appears, in either order.
                    bool chkTS0 = false;
                    bool chkTS0P = false;
                    bool chkTS0E = false;
                    bool chkTS2 = false;
                    bool chkTS2P = false;
                    bool chkTS1 = false;
                    bool chkTS6 = false;

                    foreach (string auth in user.Authority)
                    {
                        // Only the seven listed codes are accepted; anything else gets
                        // mag_authChecks.
                        if (auth != "TS0" && auth != "TS0P" && auth != "TS0E" && auth != "TS1" && auth != "TS2" && auth != "TS2P" && auth != "TS6")
                        {
                            // 権限のチェックミス
                            str = Properties.Resources.mag_authChecks;
                            user.Status = str;
                        }
                        // In ModeTS0P the codes TS0 and TS0P are refused outright.
                        if (ModeTS0P == true)
                        {
                            // パートナー編集なら、TS0のチェックを無効に
                            if (auth == "TS0")
                            {
                                str = Properties.Resources.msg_PartnerUserCanotTs0;
                                user.Status = str;
                            }
                            // パートナー編集なら、TS0Pのチェックも無効に
                            else if (auth == "TS0P")
                            {
                                str = Properties.Resources.msg_PartnerUserCanotTs0p;
                                user.Status = str;
                            }
                        }
                        if (auth == "TS0")
                        {
                            chkTS0 = true;
                        }
                        if (auth == "TS0P")
                        {
                            chkTS0P = true;
                        }
                        if (auth == "TS0E")
                        {
                            chkTS0E = true;
                        }
                        if (auth == "TS1")
                        {
                            chkTS1 = true;
                        }
                        if (auth == "TS6")
                        {
                            chkTS6 = true;
                        }
                        // TS0とTS0Pの同時チェックはだめ
                        if (chkTS0 && chkTS0P)
                        {
                            str = Properties.Resources.msg_CanotCheckTs0Ts0p;
                            user.Status = str;
                        }
                        // TS0とTS6の同時チェックはだめ
                        if (chkTS0 && chkTS6)
                        {
                            str = Properties.Resources.msg_CanotCheckTs0Ts6;
                            user.Status = str;
                        }
                        // TS0PとTS6の同時チェックはだめ
                        if (chkTS0P && chkTS6)
                        {
                            str = Properties.Resources.msg_CanotCheckTs0pTs6;
                            user.Status = str;
                        }
                        if (auth == "TS2")
                        {
                            chkTS2 = true;
                        }
                        if (auth == "TS2P")
                        {
                            chkTS2P = true;

                            // 印刷が不可能ならエラー
                            if (!Class_fuc._WebApi.Domain.HasPossibleToPrint())
                            {
                                // TS2P is refused when the domain reports that printing is not
                                // possible.
                                str = Properties.Resources.msg_CanotCheckTs2p;
                                user.Status = str;
                            }
                        }
                        // TS2とTS2Pの同時チェックはだめ
                        if (chkTS2 && chkTS2P)
                        {
                            str = Properties.Resources.msg_CanotCheckTs2Ts2p;
                            user.Status = str;
                        }
                    }

                    // ダウンロードを選択したのにファイルリンクを選択していない
                    if (chkTS6 && !chkTS1)
                    {
                        // TS6 requires TS1 on the same user.
                        str = Properties.Resources.msg_BothCheckTs6Ts1;
                        user.Status = str;
                    }

                    // TS0E needs one of TS0 or TS0P and one of TS2 or TS2P; TS0E with TS0 alone
                    // fails. The message depends on whether printing is possible, since TS2P is
                    // only an option then.
                    if (chkTS0E)
                    {
                        // ビューワがないと設定無効
                        if (!(chkTS0 || chkTS0P) || !(chkTS2 || chkTS2P))
                        {
                            if (Class_fuc._WebApi.Domain.HasPossibleToPrint())
                            {
                                str = Properties.Resources.msg_doubleCheckTs0eOrTs2P;
                                user.Status = str;
                            }
                            else
                            {
                                str = Properties.Resources.msg_doubleCheckTs0e;
                                user.Status = str;
                            }
                        }
                    }

                    //役職
                    if (string.IsNullOrEmpty(user.Post) == false && StringCheck.Instance.CheckUserPost(user.Post, ref str) == false)
                    {
                        // Post is optional; only a non-empty value goes through CheckUserPost.
                        user.Status = str + " [" + Properties.Resources.csv_item_post + "]"; //"役職";
                    }

                    //ユーザ入力のユーザグループが'/'で始まるのはエラー。
                    //信頼度ライセンスモードではユーザグループの概念がないのでエラーにしない。
                    if (ModeTS0P == false)
                    {
                        // Group paths use '/' as separator: "A/B" is checked as the names A and B,
                        // while "/A" or "A/" is rejected before any name is checked; the first
                        // failing name stops the loop.
                        if (string.IsNullOrEmpty(user.Section) == false)
                        {
                            // 先頭が '/' ならエラー
                            if (user.Section[0] == '/')
                            {
                                str = Properties.Resources.NotStartSlash;
                                user.Status = str + " [" + Properties.Resources.csv_item_GroupName + "]"; //"ユーザーグループ";
                            }
                            else
                            {
                                // 末尾が '/' ならエラー
                                if (user.Section[user.Section.Length - 1] == '/')
                                {
                                    str = Properties.Resources.NotEndSlash;
                                    user.Status = str + " [" + Properties.Resources.csv_item_GroupName + "]"; //"ユーザーグループ";
                                }
                                else
                                {
                                    foreach (string userSectionName in user.Section.Trim().Split('/'))
                                    {
                                        if (StringCheck.Instance.CheckUserSectionName(userSectionName, ref str) == false)
                                        {
                                            user.Status = str + " [" + Properties.Resources.csv_item_GroupName + "]"; //"ユーザーグループ";
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // 端末数チェック
                    int num1 = 0;
                    // Both counts empty or zero means no device limit and passes. Otherwise each
                    // must be at least 1 and their sum at most 5: PC 3 and mobile 2 pass, 4 and 2
                    // fail on the sum, 2 and 0 fail because one is zero.
                    int num2 = 0;
                    try
                    {
                        if (!string.IsNullOrEmpty(user.DevicePC.Trim()))
                        {
                            num1 = Convert.ToInt32(user.DevicePC.Trim());
                        }
                        if (!string.IsNullOrEmpty(user.DeviceMobile.Trim()))
                        {
                            num2 = Convert.ToInt32(user.DeviceMobile.Trim());
                        }
                        if (num1 != 0 || num2 != 0)
                        {
                            if (num1 <= 0 || num2 <= 0 || ((num1 + num2) > 5))
                            {
                                str = Properties.Resources.err_ConnectDeviceNumber + " [" + user.DevicePC.Trim() + "] [" + user.DeviceMobile.Trim() + "]";
                                user.Status = str;
                            }
                        }
                    }
                    catch
                    {
                        // A count that is not an integer or lies outside the Int32 range lands
                        // here, and the message shows both raw values.
                        string sDevicePC = "";
                        string sDeviceMobile = "";
                        if (!string.IsNullOrEmpty(user.DevicePC))
                        {
                            sDevicePC = user.DevicePC;
                        }
                        if (!string.IsNullOrEmpty(user.DeviceMobile))
                        {
                            sDeviceMobile = user.DeviceMobile;
                        }
                        str = Properties.Resources.err_ConnectDeviceNumber + " [" + sDevicePC + "] [" + sDeviceMobile + "]";
                        user.Status = str;
                    }

                    // 利用可能期限チェック
                    try
                    {
                        // The expiry must match yyyy/MM/dd or, failing that, yyyy/M/d, so month
                        // and day may drop a leading zero; the parsed value is discarded. An empty
                        // or missing expiry fails both parses but is not reported, since it means
                        // no limit.
                        var parsed = DateTime.ParseExact(user.ExpirationDate.Trim(), "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // 'YY/M/D'でも受け付けるよう改修 
                        try
                        {
                            var parsed = DateTime.ParseExact(user.ExpirationDate.Trim(), "yyyy/M/d", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            if (!string.IsNullOrEmpty(user.ExpirationDate))
                            {
                                str = Properties.Resources.err_AvailableTimeLimit + " [" + user.ExpirationDate.Trim() + "]";
                                user.Status = str;
                            }
                        }
                    }
                }
                no++;
            }

            // Only append mode counts against the account limit: with 95 used, a limit of 100 and
            // 10 rows, the message reports 5 over. This returns before ChangeExists is set and
            // leaves every Status as it is.
            if (_mode == CsvMode.append && (AccountUsed + _csvUserList.Count() > AccountMax))
            {
                MessageBox.Show(this, string.Format(Properties.Resources.msg_PartnerUserUpperLimit, (AccountUsed + _csvUserList.Count() - AccountMax).ToString()), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            //変更フラグ初期化
            ChangeExists = false;
            // ChangeExists is recomputed on every run, so a reload that fails clears it.
            if (String.IsNullOrEmpty(str) && passChange)
            {
                ChangeExists = true;
            }

            // The result depends on str alone, not on the Status of individual users.
            if (str != "")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 画面表示処理
        /// </summary>
        private void FormLoadCsv_Shown(object sender, EventArgs e)
        {
            // The grid is filled once the form is shown, after LoadCsv and CheckCsv have run in
            // FormLoadCsv_Load, so every Status is already set.
            ShowGrid();
        }

        /// <summary>
        /// CSV再読み込み
        /// </summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            // Reloading repeats the load sequence and calls ShowGrid itself, because Shown is
            // raised only once.
            labelStatus.Text = "";
            if (OpenFile())
            {
                LoadCsv();

                if (CheckCsv())
                {
                    buttonOk.Enabled = true;
                }
                else
                {
                    buttonOk.Enabled = false;
                }
                ShowGrid();
            }
        }

        /// <summary>
        /// フォームクローズ
        /// </summary>
        private void FormLoadCsv_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The OK button's DialogResult tells this close from others: Mono raises FormClosing
            // before the button's Click handler sets ok.
            ok = DialogResult == DialogResult.OK;
            if (ok == true)
            {
                ok = false;
                // With no users to send, the form closes without committing and without saving its
                // position and size, since this returns before the settings code at the end.
                if (_csvUserList.Count == 0)
                {
                    return;
                }


                bool bResult = false;
                // Each branch asks for confirmation first; declining leaves bResult false, which
                // cancels the close and keeps the user on the grid.
                if (_mode == CsvMode.append)
                {
                    // 新規登録 ///////////////////////////////////////////////
                    if (MessageBox.Show(this, Properties.Resources.msg_CreateNewUserInfo, Properties.Resources.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        // The progress dialog is a shared instance, so AppendCsv can update its
                        // message per batch through ProgressDialog.Instance.
                        ProgressDialog progressDlg = ProgressDialog.Instance;
                        progressDlg.Show(this);
                        progressDlg.Title = Properties.Resources.ApplicationTitle;
                        progressDlg.Message = string.Format("{0} {1}/{2}",
                            Properties.Resources.DuringRegUser, 0, _csvUserList.Count);

                        bResult = AppendCsv();

                        progressDlg.Close();
                    }
                }
                else
                {
                    // 修正 ///////////////////////////////////////////////////
                    ChangePassword = false;
                    // ChangeExists comes from the last CheckCsv run; ModifyCsv reads
                    // ChangePassword, not ChangeExists.
                    if (ChangeExists == true)
                    {
                        ChangePassword = true;
                    }
                    if (MessageBox.Show(this, Properties.Resources.msg_ExistingUserBatchCorrection, Properties.Resources.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        ProgressDialog progressDlg = ProgressDialog.Instance;
                        progressDlg.Show(this);
                        progressDlg.Title = Properties.Resources.ApplicationTitle;
                        progressDlg.Message = string.Format("{0} {1}/{2}",
                            Properties.Resources.DuringEditUser, 0, _csvUserList.Count);

                        bResult = ModifyCsv();

                        progressDlg.Close();
                    }
                }
                // A failed or declined commit keeps the form open with the remaining rows and
                // their error text; a full success lets it close with RetCode 1.
                e.Cancel = !bResult;
            }
            else
            {
                // Any other close, such as the cancel button, prompts only after a grid edit; any
                // answer but OK keeps the form open.
                if ((userChanged == true) && (MessageBox.Show(this, Properties.Resources.msg_loadcsv_cancel, Properties.Resources.ApplicationTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK))
                {
                    // キャンセル
                    e.Cancel = true;
                }
            }

            //フォームのロケーションを記憶
            Properties.Settings.Default.LoadCvsLocation = this.Location;      //ここにロケーションを保存する実装
            // Position and size are saved on every close that reaches this point, including one
            // that was just cancelled.
            Properties.Settings.Default.LoadCsvClientSize = this.ClientSize;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// 存在しない親グループと親グループを登録するために再帰的に呼ばれます
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sectionNames"></param>
        private void CheckSection(string name, List<string> sectionNames)
        {
            // Queues the name when it is neither an existing group nor already queued, then
            // recurses on its parent path. For "A/B/C" the queue gains "A/B/C", "A/B" and "A" in
            // that order, children before parents; recursion stops at a name without '/'.
            if ((_sectionList.Find(y => name == y.Name) == null) &&
                (sectionNames.Find(x => x == name) == null))
            {
                sectionNames.Add(name);
            }

            string[] splitNames = name.Split('/');

            if (splitNames.Length <= 1)
            {
                return;
            }

            string parentName = "";
            for (int i = 0; i < splitNames.Length - 1; ++i)
            {
                parentName += splitNames[i] + "/";
            }
            // Drops the trailing '/' that the loop appends after the last parent segment.
            parentName = parentName.Substring(0, parentName.Length - 1);
            CheckSection(parentName, sectionNames);
        }

        /// <summary>
        /// CSV追加コミット
        /// </summary>
        private bool AppendCsv()
        {
            // The wait cursor is set and pending messages processed before the blocking API calls;
            // the finally block restores the cursor and disables the register button whatever the
            // outcome.
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            ProgressDialog progressDlg = ProgressDialog.Instance;
            try
            {
                WebApiRetern webApiRet;

                // Outside ModeTS0P, missing groups are created first so that group names can be
                // resolved to IDs; a name still not found leaves SectionID unchanged.
                if (this.ModeTS0P != true)
                {
                    //ユーザグループの追加は信頼度モードではスキップ
                    AddSection();

                    //ユーザのユーザグループをIDに変換
                    foreach (TerioUser user in _csvUserList)
                    {
                        TerioSection section = _sectionList.Find(y => user.Section == y.Name);
                        if (section != null)
                        {
                            user.SectionID = section.Id;
                        }
                    }
                }
                else
                {
                    // 指定したプロジェクトを設定
                    foreach (TerioUser user in _csvUserList)
                    {
                        // In ModeTS0P each user is given the project chosen by the caller instead
                        // of a group.
                        user.SetAvailableProjectId(selectProjectID);
                    }
                }

                // 端末数チェック
                foreach (TerioUser user in _csvUserList)
                {
                    // Every user gets a device limit built from its counts, which ShowGrid has
                    // already turned from empty into "0".
                    user.AccessDeviceLimit = user.SetAccessDeviceLimit(Convert.ToInt32(user.DevicePC), Convert.ToInt32(user.DeviceMobile));
                    if (string.IsNullOrEmpty(user.ExpirationDate))
                    {
                        // 空欄ならAPIに"reset"を入れる（試用期間が終了しているサメくん対応）
                        user.ExpirationDate = "reset";
                    }
                }

                // Users go to CreateUser in batches of 100: 250 users give batches at 0, 100 and
                // 200 of sizes 100, 100 and 50. Exactly 200 users end with a pass over an empty
                // range, which skips the API call; an empty list makes one empty pass.
                int count = _csvUserList.Count();
                int loop = 0;
                List<TerioUser> regUser = new List<TerioUser>();
                bool loopEnd = false;
                bool errOccur = false;
                // indexTop counts rows left in the grid by failed users of earlier batches; since
                // successful rows are removed, the current batch starts at that grid index.
                int indexTop = 0;
                while (!loopEnd)
                {
                    int top;
                    int num;
                    if (count / 100 > 0)
                    {
                        top = loop * 100;
                        num = 100;
                    }
                    else
                    {
                        top = loop * 100;
                        num = count % 100;
                        loopEnd = true;
                    }
                    count -= num;
                    progressDlg.Message = string.Format("{0} {1}/{2}",
                        Properties.Resources.DuringRegUser, top, _csvUserList.Count);

                    // ユーザ追加
                    regUser.Clear();
                    regUser = _csvUserList.GetRange(top, num);
                    List<TerioUser> retUser = new List<TerioUser>();
                    if (regUser.Count() != 0)
                    {
                        bool retPossible = false;
                        int retCode = 0;
                        // Up to three attempts per batch; a call succeeds when ErrorCode is 0 and
                        // RetCode is 0 or 800, and per-user failures are then read from retUser.
                        // After three failures the last RetCode is shown and the whole loop stops,
                        // leaving later batches unsent.
                        for (int retryCount = 0; retryCount < 3; retryCount++)
                        {
                            webApiRet = _webApi.CreateUser(regUser, retUser);
                            if (webApiRet.ErrorCode != 0 || (webApiRet.RetCode != 0 && webApiRet.RetCode != 800))
                            {
                                retCode = webApiRet.RetCode;
                                // エラー回避
                            }
                            else
                            {
                                retPossible = true;
                                break;
                            }
                        }
                        if (!retPossible)
                        {
                            errOccur = true;
                            MessageBox.Show(this, Properties.Resources.msg_addUser_err + "(" + retCode.ToString() + ")", Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }

                    int rowTop = indexTop;

                    // 追加したユーザのSpread行数削除
                    for (int i = retUser.Count() - 1; i >= 0; i--)
                    {
                        // Walking the batch backwards keeps rowTop + i valid while rows are
                        // removed; the arithmetic takes retUser[i] to be the i-th user of this
                        // batch. A failing row stays, with its error text in the status column and
                        // code 850 shown as an already-used ID.
                        if (retUser[i].ErrorCode == 0)
                        {
                            GridUser.Rows.RemoveAt(rowTop + i);
                            retUser[i].AddFlag = true;

                            Changed = true;

                        }
                        else
                        {
                            // Guard set so that writing the status cell is not taken as a user
                            // edit.
                            this.cellChanging = true;

                            if (retUser[i].ErrorCode == 850)
                            {
                                // 重複
                                GridUser[COL_ERROR, rowTop + i].Value = Properties.Resources.alreadyUsedId;    //使用済み
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(retUser[i].ErrorDetail))
                                {
                                    GridUser[COL_ERROR, rowTop + i].Value = TCWebAPI.WebApiErrorConst.GetApiWarningStr(retUser[i].ErrorCode);
                                }
                                else
                                {
                                    GridUser[COL_ERROR, rowTop + i].Value = retUser[i].ErrorDetail;
                                }
                            }
                            this.cellChanging = false;
                            errOccur = true;

                            //追加：固まらないように修正
                            retUser.Remove(retUser[i]);

                            // Each kept row shifts the first row of the next batch down by one.
                            indexTop++; //INDEX増やした
                        }
                    }

                    //今回の処理で回ったユーザー分を追加しておく
                    _userList.AddRange(retUser);

                    //信頼度ライセンスの場合はさらにユーザ全リストに追加
                    if (this.ModeTS0P == true)
                    {
                        // Only users the API accepted remain in retUser, since failures were
                        // removed above; they go to the caller's list and, in ModeTS0P, also to
                        // _alluserList.
                        _alluserList.AddRange(retUser);
                    }

                    loop++;
                }

                // Any batch or per-user failure makes the commit return false, which keeps the
                // form open; users accepted so far are already in _userList.
                if (errOccur)
                {
                    MessageBox.Show(this, Properties.Resources.msg_addUsers_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                _retCode = 1;
                return true;
            }
            finally
            {
                Cursor = Cursors.Default;
                buttonOk.Enabled = false;
            }
        }

        /// <summary>
        /// CSV修正コミット
        /// </summary>
        private bool ModifyCsv()
        {
            // Same cursor and finally handling as AppendCsv.
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            ProgressDialog progressDlg = ProgressDialog.Instance;
            try
            {
                if (this.ModeTS0P != true)
                {
                    //ユーザグループの追加は信頼度モードではスキップ
                    AddSection();

                    //ユーザのユーザグループをIDに変換
                    foreach (TerioUser user in _csvUserList)
                    {
                        TerioSection section = _sectionList.Find(y => user.Section == y.Name);
                        if (section != null)
                        {
                            user.SectionID = section.Id;
                        }
                    }
                }

                // パートナー編集から「パートナー編集者」のユーザ情報を取得
                foreach (TerioUser user in _csvUserList)
                {
                    // A change of TS0P decides the managed projects: gaining TS0P sets them from
                    // the user's project IDs, losing it clears them.
                    TerioUser alluser = _alluserList.Find(y => user.Id == y.Id);
                    if (alluser != null)
                    {
                        // 「パートナー編集者」ユーザには管理できるプロジェクトがなければならない
                        if (user.IsAuthority("TS0P") && !alluser.IsAuthority("TS0P"))
                        {
                            user.SetManageProjectId(user.GetProjectIDCommaText());
                        }
                        // 「パートナー編集者」でないユーザは管理できるプロジェクトはない
                        if (!user.IsAuthority("TS0P") && alluser.IsAuthority("TS0P"))
                        {
                            // user.ProjectIDはクリアしない // CSV入力した場合にエラーになるため
                            user.ManageProjectId.Clear();
                        }
                    }

                    // 端末数チェック
                    int devicePC = Convert.ToInt32(user.DevicePC);
                    int deviceMobile = Convert.ToInt32(user.DeviceMobile);
                    string devicePcOnoff;
                    // The limit string is on/off, PC, mobile: PC 2 and mobile 1 give "1,2,1", both
                    // zero give "0,0,0". Only when this differs from the stored limit copied in
                    // LoadCsv is UpdateAccessDeviceLimit set and the limit rebuilt.
                    if (devicePC == 0 && deviceMobile == 0)
                    {
                        devicePcOnoff = "0";
                    }
                    else
                    {
                        devicePcOnoff = "1";
                    }

                    if (user.AccessDeviceLimit != (devicePcOnoff + "," + devicePC.ToString() + "," + deviceMobile.ToString()))
                    {
                        user.UpdateAccessDeviceLimit = true; // 端末数変更時のみ更新可能に
                        user.AccessDeviceLimit = user.SetAccessDeviceLimit(Convert.ToInt32(user.DevicePC), Convert.ToInt32(user.DeviceMobile));
                    }
                    if (string.IsNullOrEmpty(user.ExpirationDate))
                    {
                        // 空欄ならAPIに"reset"を入れる（試用期間が終了しているサメくん対応）
                        user.ExpirationDate = "reset";
                    }
                }

                int count = _csvUserList.Count();
                int loop = 0;
                List<TerioUser> regUser = new List<TerioUser>();
                bool errOccur = false;
                bool loopEnd = false;
                int indexTop = 0;
                while (!loopEnd)
                {
                    int top;
                    int num;
                    if (count / 100 > 0)
                    {
                        top = loop * 100;
                        num = 100;
                    }
                    else
                    {
                        top = loop * 100;
                        num = count % 100;
                        loopEnd = true;
                    }
                    count -= num;
                    progressDlg.Message = string.Format("{0} {1}/{2}",
                        Properties.Resources.DuringEditUser, top, _csvUserList.Count);

                    // ユーザ編集
                    regUser.Clear();
                    regUser = _csvUserList.GetRange(top, num);
                    List<TerioUser> retUser = new List<TerioUser>();

                    // A normal file goes to ModifyUser with the same three-attempt rule as
                    // AppendCsv. A password-only file skips it and fills retUser with copies of
                    // stored users matched by ContractorId, so the password step and the result
                    // loop have entries to work on.
                    if (resetPasswordOnly == false)
                    {
                        if (regUser.Count() != 0)
                        {
                            bool retPossible = false;
                            for (int retryCount = 0; retryCount < 3; retryCount++)
                            {
                                var webApiRet = _webApi.ModifyUser(regUser, retUser);
                                if (webApiRet.ErrorCode != 0 || (webApiRet.RetCode != 0 && webApiRet.RetCode != 800))
                                {
                                    int retCode = webApiRet.RetCode;
                                    // エラー回避
                                }
                                else
                                {
                                    retPossible = true;
                                    break;
                                }
                            }

                            // 管理者ユーザーは自動で変更に含まれる
                            TerioUser tmpFindUser = retUser.Find(x => x.Id == Class_fuc._WebApi.ThisUser.Id);
                            // When the signed-in user is in the batch and was accepted, the result
                            // is copied into Class_fuc._WebApi.ThisUser so the running session
                            // sees the change.
                            if (tmpFindUser != null)
                            {
                                if (tmpFindUser.ErrorCode == 0)
                                {
                                    tmpFindUser.CopyTo(Class_fuc._WebApi.ThisUser);
                                }
                            }

                            if (!retPossible)
                            {
                                errOccur = true;
                                MessageBox.Show(this, Properties.Resources.msg_addUser_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // 以下のデータを復元する
                        foreach(var rUser in regUser.Select(y => _userList.Find(x => x.ContractorId == y.ContractorId)).Where(x => x != null).ToList())
                        {
                            TerioUser retU = new TerioUser();
                            rUser.CopyTo(retU);
                            retUser.Add(retU);
                        }
                    }

                    // パスワード変更
                    if (ChangePassword == true)
                    {
                        // Passwords are sent only for accepted users whose CSV password is
                        // non-empty, with ids[k] paired to pass[k].
                        List<string> ids = new List<string>();
                        List<string> pass = new List<string>();
                        foreach (TerioUser user in retUser)
                        {
                            if (user.ErrorCode == 0)
                            {
                                TerioUser findUser = regUser.Find(x => x.Id == user.Id);
                                if (findUser != null)
                                {
                                    if (!string.IsNullOrEmpty(findUser.Password.Trim()))
                                    {
                                        ids.Add(user.Id);
                                        pass.Add(findUser.Password);
                                    }
                                }
                            }
                        }
                        if (pass.Count() > 0)
                        {
                            List<TerioUser> retUser2 = new List<TerioUser>();
                            WebApiRetern webApiRet = _webApi.ResetUserPassword(ids, pass, retUser2);
                            // RetCode 800 marks a partial result, and each user's own error code
                            // is copied to its retUser entry. Any other non-zero code marks every
                            // returned user as failed with -1 and passwordChangeFailed; those
                            // users then stay in the grid below.
                            if (webApiRet.RetCode == 800)
                            {
                                foreach (TerioUser user in retUser2)
                                {
                                    if (user.ErrorCode != 0)
                                    {
                                        TerioUser findUser = retUser.Find(x => x.Id == user.Id);
                                        if (findUser != null)
                                        {
                                            findUser.ErrorCode = user.ErrorCode;
                                        }
                                    }
                                }
                            }
                            else if (webApiRet.RetCode != 0)
                            {
                                foreach (TerioUser user in retUser2)
                                {
                                    TerioUser findUser = retUser.Find(x => x.Id == user.Id);
                                    if (findUser != null)
                                    {
                                        findUser.ErrorCode = -1;
                                        findUser.ErrorDetail = Properties.Resources.passwordChangeFailed;
                                    }
                                }
                            }

                            // 管理者ユーザーは自動で変更に含まれる
                            TerioUser tmpFindUser = retUser2.Find(x => x.Id == Class_fuc._WebApi.ThisUser.Id);
                            if (tmpFindUser != null)
                            {
                                if (tmpFindUser.ErrorCode == 0)
                                {
                                    tmpFindUser.CopyTo(Class_fuc._WebApi.ThisUser);
                                }
                            }
                        }
                    }

                    int rowTop = indexTop;

                    // 結果反映
                    for (int i = retUser.Count() - 1; i >= 0; i--)
                    {
                        // Backward walk as in AppendCsv. An accepted result overwrites the
                        // matching _userList entry by ContractorId, keeping that entry's
                        // ProjectName, and marks it with AddFlag.
                        if (retUser[i].ErrorCode == 0)
                        {
                            GridUser.Rows.RemoveAt(rowTop + i);

                            //userListの情報を書き換える
                            TerioUser user = _userList.Find(y => y.ContractorId == retUser[i].ContractorId);
                            if (user != null)
                            {
                                retUser[i].ProjectName = user.ProjectName;
                                retUser[i].CopyTo(user);
                                user.AddFlag = true;
                                Changed = true;
                            }
                        }
                        else
                        {
                            this.cellChanging = true;

                            if (string.IsNullOrEmpty(retUser[i].ErrorDetail))
                            {
                                GridUser[COL_ERROR, rowTop + i].Value = TCWebAPI.WebApiErrorConst.GetApiWarningStr(retUser[i].ErrorCode);
                            }
                            else
                            {
                                GridUser[COL_ERROR, rowTop + i].Value = retUser[i].ErrorDetail;
                            }

                            this.cellChanging = false;

                            errOccur = true;
                            retUser.Remove(retUser[i]);

                            indexTop++;
                        }
                    }

                    loop++;
                }

                // Any batch or per-user failure returns false and keeps the form open with the
                // remaining rows.
                if (errOccur)
                {
                    MessageBox.Show(this, Properties.Resources.msg_UserUpdateFailed, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                _retCode = 1;
                return true;
            }
            finally
            {
                Cursor = Cursors.Default;
                buttonOk.Enabled = false;
            }
        }

        /// <summary>
        /// ユーザリスト編集処理
        /// </summary>
        private void GridUser_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Programmatic writes made under the guard are ignored.
            if (this.cellChanging)
            {
                return;
            }

            // Header cells report negative indexes.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // The row's Tag holds its TerioUser, set by ShowGrid, so removed rows do not shift
            // which user is edited.
            TerioUser user = GridUser.Rows[e.RowIndex].Tag as TerioUser;

            // A null cell becomes an empty string, so properties receive "" rather than null.
            string value = "";
            if (GridUser[e.ColumnIndex, e.RowIndex].Value != null)
            {
                value = GridUser[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
            // Switches on the designer column index; columns without a case, such as device
            // counts, expiry, mail type and status, leave the user unchanged but still set
            // userChanged.
            switch (e.ColumnIndex)
            {
                case COL_ACCOUNTID:
                    user.Id = value;
                    break;
                case COL_PASSWORD:
                    user.Password = value;
                    break;
                case COL_NAME:
                    user.Name = value;
                    break;
                case COL_KANA:
                    user.Kana = value;
                    break;
                case COL_POST:
                    user.Post = value;
                    break;
                case COL_EMAIL:
                    user.Mail = value;
                    break;
                case COL_AUTHORITY:
                    user.SetAuthority(value);
                    break;
                case COL_SECTION:
                    user.Section = value;
                    break;
                case COL_NEW_DOC_REGIST_MAIL:
                    // Only the exact IsReceived text turns mail on; any other edit, including an
                    // empty one, turns it off.
                    if (value == Properties.Resources.IsReceived)
                    {
                        // 受取の場合
                        user.isEnableUpdateMail = 1;
                    }
                    else
                    {
                        // 受取なしの場合
                        user.isEnableUpdateMail = 0;

                    }
                    break;
                default:
                    break;
            }

            userChanged = true;
        }

        /// <summary>
        /// パスワード表示ボタンクリック
        /// </summary>
        private void checkBoxPass_CheckedChanged(object sender, EventArgs e)
        {
            // Rewrites every password cell from the row's TerioUser under the guard, so the mask
            // or clear text follows the checkbox without counting as an edit.
            int no = 0;
            this.cellChanging = true;
            foreach (DataGridViewRow row in GridUser.Rows)
            {
                 string pass;
                if (checkBoxPass.Checked)
                {
                    pass = (row.Tag as TerioUser).Password;
                }
                else
                {
                    pass = GetPassStr((row.Tag as TerioUser).Password.Length);
                }
                GridUser[COL_PASSWORD, no].Value = pass;
                no++;
            }
            this.cellChanging = false;


            // The password column's ReadOnly follows the checkbox, set to editable only while
            // passwords are shown in clear.
            ColumnPass.ReadOnly = !checkBoxPass.Checked;
        }

        /// <summary>
        /// 保存ボタンクリック(CSVを出力する)
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            //ダイアログ
            SaveFileDialog dialog = new SaveFileDialog();
            // Offers a Shift_JIS export of the current grid; cancelling the dialog disposes it and
            // writes nothing.
            dialog.Title = Properties.Resources.csv_dialog_outTitle;
            dialog.Filter = Properties.Resources.csv_dialog_filter;
            dialog.FileName = Properties.Resources.UserInfo; //"UserInfo";
            dialog.OverwritePrompt = true;
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                dialog.Dispose();
                return;
            }

            Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            try
            {
                //スプレッドのデータをCSVに出力する
                using (StreamWriter writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    //ヘッダ
                    string str = "\"" + Properties.Resources.csv_item_acountId + " \",";           //"アカウントID \"," ★
                    // The header holds thirteen quoted names, each followed by a space inside the
                    // quotes, and no document-mail-type column.
                    str += "\"" + Properties.Resources.csv_item_password + " \",";                //"パスワード \"," 
                    str += "\"" + Properties.Resources.csv_item_name + " \",";                    //"氏名 \"," 
                    str += "\"" + Properties.Resources.csv_item_kana + " \",";                    //"氏名カナ \"," 
                    str += "\"" + Properties.Resources.csv_item_mailAdd + " \",";                 //"電子メールアドレス \"," 
                    str += "\"" + Properties.Resources.csv_item_post + " \",";                    //"役職 \"," 
                    str += "\"" + Properties.Resources.csv_item_auth + " \",";                    //"利用者権限 \"," 
                    str += "\"" + Properties.Resources.csv_item_GroupName + " \",";               //"ユーザーグループ \"," 
                    str += "\"" + Properties.Resources.csv_item_NewDocRegistMail + " \",";           // "環境設定で新規図書登録メール送信を受け取ります"
                    str += "\"" + Properties.Resources.csv_item_DevicePC + " \",";            // "端末数PC"
                    str += "\"" + Properties.Resources.csv_item_DeviceMobile + " \",";        // "端末数モバイル"
                    str += "\"" + Properties.Resources.csv_item_AvailableTimeLimit + " \",";  // "利用可能期限"
                    str += "\"" + Properties.Resources.csv_item_status + " \"";                 //"ステータス \"" ★
                    writer.WriteLine(str);
                    int no = 1;
                    // Values come from each row's TerioUser, so the file reflects edits and the
                    // "0" device defaults, except the status, which is read from the grid cell
                    // where commits wrote API errors. Only rows still in the grid are written.
                    foreach (DataGridViewRow row in GridUser.Rows)
                    {
                        TerioUser data = row.Tag as TerioUser;

                        if (data.Id != "")
                        {
                            // Quotes inside Id, Password, Name, Kana, Mail, Section and status are
                            // doubled as CSV requires: a"b is written as "a""b".
                            str = "\"" + data.Id.Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str = "\"\",";
                        }
                        if (data.Password != "")
                        {
                            str += "\"" + data.Password.Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (data.Name != "")
                        {
                            str += "\"" + data.Name.Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (data.Kana != "")
                        {
                            str += "\"" + data.Kana.Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (data.Mail != "")
                        {
                            str += "\"" + data.Mail.Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (data.Post != "")
                        {
                            str += "\"" + data.Post + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        // All authority codes are joined with commas inside one quoted field, the
                        // form SetAuthority reads back.
                        if (string.Join(",", data.Authority) != "")
                        {
                            str += "\"" + string.Join(",", data.Authority) + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (data.Section != "")
                        {
                            str += "\"" + data.Section.Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        // The mail flag is written as its number; LoadCsv reads back only "0", as
                        // mail off.
                        str += "\"" + data.isEnableUpdateMail.ToString() + "\",";

                        if (!String.IsNullOrEmpty(data.DevicePC))
                        {
                            str += "\"" + data.DevicePC + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (!String.IsNullOrEmpty(data.DeviceMobile))
                        {
                            str += "\"" + data.DeviceMobile + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        if (!String.IsNullOrEmpty(data.ExpirationDate))
                        {
                            str += "\"" + data.ExpirationDate + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }

                        if (GridUser[COL_ERROR, row.Index].Value.ToString() != "")
                        {
                            str += "\"" + GridUser[COL_ERROR, row.Index].Value.ToString().Replace("\"", "\"\"") + "\",";
                        }
                        else
                        {
                            str += "\"\",";
                        }
                        writer.WriteLine(str);

                        no++;
                    }

                    string formatedMessage = string.Format(Properties.Resources.csv_dialog_output,
                        dialog.FileName);
                    MessageBox.Show(this, formatedMessage, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                }
            }
            catch
            {
                // Any failure while writing, including opening the file, shows msg_csvoutput_err;
                // the success message appears only after every row is written.
                MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            dialog.Dispose();
        }

        /// <summary>
        /// 部門登録のボタンクリック
        /// </summary>
        /// <returns></returns>
        private bool AddSection()
        {
            // Gathers every missing group path and its missing parents through CheckSection, then
            // creates them in batches of 100 with the same batch arithmetic as AppendCsv.
            ProgressDialog progressDlg = ProgressDialog.Instance;
            // 部門登録 ///////////////////////////////////////////////////
            WebApiRetern webApiRet;
            List<string> sectionNames = new List<string>();
            foreach (TerioUser user in _csvUserList)
            {
                if (string.IsNullOrEmpty(user.Section) == false)
                {
                    CheckSection(user.Section, sectionNames);
                }
            }

            if (sectionNames.Count() != 0)
            {
                List<string> hwInfo = new List<string>();
                List<string> joinType = new List<string>();

                int count = sectionNames.Count();
                int loop = 0;
                bool loopEnd = false;

                bool errOccur = false;

                while (!loopEnd)
                {
                    int top;
                    int num;
                    if (count / 100 > 0)
                    {
                        top = loop * 100;
                        num = 100;
                    }
                    else
                    {
                        top = loop * 100;
                        num = count % 100;
                        loopEnd = true;
                    }
                    count -= num;
                    progressDlg.Message = string.Format("{0} {1}/{2}",
                        Properties.Resources.DuringRegSection, top, sectionNames.Count);

                    List<string> section = sectionNames.GetRange(top, num);
                    // ハードウェア情報
                    hwInfo.Clear();
                    // 参加方法
                    joinType.Clear();
                    // CreateSection takes parallel lists, so hwInfo and joinType get one empty
                    // string for each group name in the batch.
                    for (int no = 0; no < num; no++)
                    {
                        hwInfo.Add("");
                        joinType.Add("");
                    }

                    List<TerioSection> retUser = new List<TerioSection>();
                    if (section.Count() != 0)
                    {
                        bool retPossible = false;
                        // Up to three attempts per batch; on success the returned groups are
                        // appended to _sectionList, which lets the callers resolve names to IDs
                        // afterwards. After three failures a message is shown and the method
                        // returns false, skipping later batches.
                        for (int retryCount = 0; retryCount < 3; retryCount++)
                        {
                            // グループ追加
                            webApiRet = _webApi.CreateSection(section, hwInfo, joinType, retUser);
                            if (!webApiRet.NoError())
                            {
                                int retCode = webApiRet.RetCode;
                                // エラー回避
                            }
                            else
                            {
                                _sectionList.AddRange(retUser);

                                retPossible = true;
                                break;
                            }
                        }
                        if (!retPossible)
                        {
                            errOccur = true;
                            MessageBox.Show(this, Properties.Resources.msg_addGroup_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                    loop++;
                }
            }

            return true;
        }
        /// <summary>
        /// ヘッダを作成する
        /// </summary>
        /// <param name="row"></param>
        private void CreateHeader(string[] row)
        {
            // Records the position of each recognised header in the line; unrecognised cells only
            // advance the counter, so positions stay true to the file. The document-mail-type
            // header is recognised only with the EmailNotification option.
            int no = 0;

            csvHeaders.Clear();
            foreach (string cell in row)
            {
                if (cell == Properties.Resources.csv_item_acountId ||
                    cell == Properties.Resources.csv_item_password ||
                    cell == Properties.Resources.csv_item_name ||
                    cell == Properties.Resources.csv_item_kana ||
                    cell == Properties.Resources.csv_item_mailAdd ||
                    cell == Properties.Resources.csv_item_post ||
                    cell == Properties.Resources.csv_item_auth ||
                    cell == Properties.Resources.csv_item_GroupName ||
                    cell == Properties.Resources.csv_item_NewDocRegistMail ||
                    cell == Properties.Resources.csv_item_DevicePC ||
                    cell == Properties.Resources.csv_item_DeviceMobile ||
                    cell == Properties.Resources.csv_item_AvailableTimeLimit ||
                    cell == Properties.Resources.csv_item_status)
                {
                    // For a repeated header the first position is kept.
                    if (!csvHeaders.ContainsKey(cell))
                    {
                        csvHeaders[cell] = no;
                    }
                }

                if (Server.ServerInfo.Instance.FindOption("EmailNotification") && cell == Properties.Resources.csv_item_DocMailType)
                {
                    if (!csvHeaders.ContainsKey(cell))
                    {
                        csvHeaders[cell] = no;
                    }
                }
                no++;
            }
        }

        private string GetHeaderName(int index)
        {
            // Reverse lookup from file position to header text. It returns "" when the index lies
            // outside 0 to the number of recognised headers minus one, or when no header has that
            // position, where First throws and the catch keeps "".
            string name = "";
            if (index >= 0 && index < csvHeaders.Count)
            {
                try
                {
                    name = csvHeaders.First(x => x.Value == index).Key;
                }
                catch
                {

                }
            }

            return name;
        }

        private int GetHeaderIndex(string name)
        {
            // Returns -1 when the header is absent: First throws when no key matches and the catch
            // leaves the default.
            int value = -1;

            try
            {
                value = csvHeaders.First(x => x.Key == name).Value;
            }
            catch
            {

            }

            return value;
        }

        private bool IsPasswordChange()
        {
            // True only when exactly two headers were recognised and they are account ID and
            // password; a third recognised column, such as status, makes the file a normal one.
            bool ret = false;

            if (csvHeaders.Count == 2)
            {
                if (csvHeaders.ContainsKey(Properties.Resources.csv_item_acountId) &&
                    csvHeaders.ContainsKey(Properties.Resources.csv_item_password))
                {
                    ret = true;
                }
            }

            return ret;
        }

        private bool CheckHeader()
        {
            // Accepts a password-only header at once. Otherwise it requires account ID, password,
            // name, kana, mail, post and authority, the group column unless ModeTS0P, and the
            // mail, device and expiry columns; status and document-mail-type are optional.
            if (IsPasswordChange())
            {
                return true;
            }
            
            bool ret = false;
            if (
                GetHeaderIndex(Properties.Resources.csv_item_acountId) != -1 &&
                GetHeaderIndex(Properties.Resources.csv_item_password) != -1 &&
                GetHeaderIndex(Properties.Resources.csv_item_name) != -1 &&
                GetHeaderIndex(Properties.Resources.csv_item_kana) != -1 &&
                GetHeaderIndex(Properties.Resources.csv_item_mailAdd) != -1 &&
                GetHeaderIndex(Properties.Resources.csv_item_post) != -1 &&
                GetHeaderIndex(Properties.Resources.csv_item_auth) != -1
                )
            {
                if (ModeTS0P || (GetHeaderIndex(Properties.Resources.csv_item_GroupName) != -1))
                {
                    if (GetHeaderIndex(Properties.Resources.csv_item_NewDocRegistMail) != -1 &&
                       GetHeaderIndex(Properties.Resources.csv_item_DevicePC) != -1 &&
                       GetHeaderIndex(Properties.Resources.csv_item_DeviceMobile) != -1 &&
                       GetHeaderIndex(Properties.Resources.csv_item_AvailableTimeLimit) != -1
                    )
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }

        #endregion
    }
}
