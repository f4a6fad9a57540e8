/*
 * Shows an administrator dialog that creates a new user or edits an existing one, checks the
 * entries when the OK button closes it, and sends the result to the web API. Before showing it,
 * the caller sets WebApi, UserList and EditMode, and in edit mode also User and ProjectList. The
 * Shown handler builds the authority list, fills the controls from User and then clears the change
 * flag. The control handlers mark the form changed and enable OK. FormClosing either validates,
 * saves and replaces User with the server's copy, or asks before dropping edits. Validation,
 * ItemCheck and the comma-text helpers share checkedListBoxAuth.Items and _authoList by index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CloudClass;
using Microsoft.Win32;
using Server;
using Supplement;
using TCWebAPI;
using WebAPI;

namespace DalroVik
{
    public partial class FormAdminUserDetail : Form
    {
        /// <summary>
        /// Set only through the write-only WebApi property. FormClosing uses it to create, modify
        /// and reset passwords, the clear button uses it to clear the secure ID, and ItemCheck
        /// reads its LoginId. The caller must set it before the dialog can save.
        /// </summary>
        WebApi _webApi;
        /// <summary>
        /// Dirty flag. Any edit handler sets it. Shown clears it after loading values, because
        /// filling the text boxes fires their TextChanged handlers. FormClosing reads it to decide
        /// whether a non-OK close needs confirmation.
        /// </summary>
        bool _userChanged = false;

        public WebApi WebApi
        {
            set { _webApi = value; }
        }
        /// <summary>
        /// List of existing users that CheckDuplicateID searches. It must be set before OK is
        /// pressed, since the duplicate check runs on every save.
        /// </summary>
        public List<TerioUser> UserList;
        /// <summary>
        /// True means User is loaded into the controls and saved with ModifyUser. False means a new
        /// TerioUser is built and sent with CreateUser.
        /// </summary>
        public bool EditMode = false;
        /// <summary>
        /// ID of the edited user as it was when loaded in Shown. CheckDuplicateID skips this ID, so
        /// an unchanged ID does not count as a clash with itself.
        /// </summary>
        string orgId = "";
        /// <summary>
        /// In edit mode this is the user to load. After a successful save it holds the first user
        /// returned by the API, so the caller can read the stored result.
        /// </summary>
        public TerioUser User = null;
        /// <summary>
        /// Looked up by ID in edit mode to turn the user's project IDs into names for
        /// listBoxProject.
        /// </summary>
        public List<TerioProject> ProjectList = null;
        /// <summary>
        /// Set in edit mode to true only when at least one of the user's project IDs matches an
        /// entry in ProjectList.
        /// </summary>
        public bool userRegProjChk;
        public string SectionID { get; set; }
        public bool IsPartner { get; set; }

        /// <summary>
        /// Stays false while Shown fills the authority list, so the exclusivity rules in
        /// checkedListBoxAuth_ItemCheck do not fire for checks made in code. It becomes true at the
        /// end of Shown.
        /// </summary>
        private bool AfterShown { get; set; }

        /// <summary>
        /// Authority keys such as "TS0" and "TS1", one per item in checkedListBoxAuth and at the
        /// same index. The checked list shows captions, and this list maps each index back to its
        /// key.
        /// </summary>
        private List<string> _authoList = new List<string>();

        /// <summary>
        /// Replaces the designer captions with localized resource strings. When EnvLang.getLang()
        /// returns false, it also hides the kana fields and their markers and switches the date
        /// picker to a numeric format.
        /// </summary>
        public FormAdminUserDetail()
        {
            InitializeComponent();
            this.groupBoxDocRegistMailPersonal.Text = Properties.Resources.personalSettingDetails;
            this.radioButtonDocRegistMailPersonalFileName.Text = Properties.Resources.FileNameNotice;
            this.radioButtonDocRegistMailPersonalFileNum.Text = Properties.Resources.FileNumNotice;
            this.groupBoxDocRegistMailType.Text = Properties.Resources.settingType;
            this.radioButtonDocRegistMailTypePersonal.Text = Properties.Resources.parsonalSetting;
            this.radioButtonDocRegistMailTypeStanderd.Text = Properties.Resources.domainSetting;
            this.labelDocRegistMail.Text = Properties.Resources.csv_item_DocMailType + ": ";
            this.labelDomainOwnerEditing.Text = Properties.Resources.domainOwnerChangeWarning;
            this.checkBoxChangePassword.Text = Properties.Resources.passwordChange + ": ";
            this.labelPass2.Text = Properties.Resources.msg_StrengthenPasswords_info1; // @@B0244 20150305 パスワード強固化対応
            this.labelPass.Text = Properties.Resources.required2;
            this.labelPasswordCaption.Text = Properties.Resources.csv_item_password + ": ";
            this.labelPassword.Text = Properties.Resources.required2;
            this.label16.Text = Properties.Resources.passwordVerification + ": ";
            this.checkNewDocRegistMail.Text = Properties.Resources.msg_Receive;
            this.label22.Text = Properties.Resources.csv_item_NewDocRegistMail + ": ";
            this.label20.Text = Properties.Resources.availableUntil;
            this.checkBoxUseLimit.Text = Properties.Resources.msg_DeadlineSetting;
            this.label19.Text= Properties.Resources.csv_item_AvailableTimeLimit+ ": ";
            this.groupBoxPersonal.Text = Properties.Resources.personalSettingDetails;
            this.label18.Text = Properties.Resources.mobile + ": ";
            this.label17.Text = Properties.Resources.pc + ": ";
            this.label9.Text = Properties.Resources.ConnectTerminalNumSetting+ ": ";
            this.groupBoxPdfRegistrationMode.Text = Properties.Resources.settingType;
            this.radioButtonPersonal.Text = Properties.Resources.parsonalSetting;
            this.radioButtonStanderd.Text = Properties.Resources.standardSetting;
            this.label4.Text = Properties.Resources.msg_CanotUseCharacters;
            this.label7.Text = Properties.Resources.title_kana+": ";

            EnvLang enLang = new EnvLang();
            if (enLang.getLang() == false)
            {
                label7.Visible = false;

            }
            this.label2.Text = Properties.Resources.title_username+": ";
            this.labelPrj.Text = Properties.Resources.registProject+": ";
            this.label5.Text = Properties.Resources.title_auth+": ";
            this.label6.Text = Properties.Resources.emailAddress+": ";
            this.label15.Text = Properties.Resources.fullKatakana;
            if (enLang.getLang() == false)
            {
                label15.Visible = false;

            }
            this.label8.Text = Properties.Resources.csv_item_post+": ";
            if (enLang.getLang() == false)
            {
                // The kana box is hidden and given a placeholder value, so the required-kana
                // checks in FormClosing pass without the user seeing the field.
                textBoxKana.Visible = false;

                textBoxKana.Text = "none";

            }
            this.label12.Text = Properties.Resources.required2;
            this.label11.Text = Properties.Resources.required2;
            if (enLang.getLang() == false)
            {
                label11.Visible = false;

            }
            this.label10.Text = Properties.Resources.required2;
            this.labelId2.Text = Properties.Resources.alphanumericCharacters;
            this.labelId.Text = Properties.Resources.required2;
            this.label1.Text = Properties.Resources.title_userid+": ";
            this.buttonOk.Text = Properties.Resources.editSave;
            this.buttonCancel.Text = Properties.Resources.cancel;
            this.buttonClearSecureId.Text = Properties.Resources.identificationNumberClear;

            this.Text = Properties.Resources.userRegist;
            // A custom format shows the expiry as four-digit year, month and day separated by
            // slashes, with no weekday. This matches the yyyy/MM/dd string built when saving.
            if (enLang.getLang() == false)
            {
                // 日付表示を曜日付き英語から数値のみに変更する対応
                dateTimePickerLimit.Format = DateTimePickerFormat.Custom;
                dateTimePickerLimit.CustomFormat = "yyyy/MM/dd";
            }
        }

        /// <summary>
        /// ID が重複していないかチェック
        /// </summary>
        /// <returns>重複していたら true</returns>
        bool CheckDuplicateID()
        {
            // Returns true when another user already has the trimmed ID. In edit mode the original
            // ID is excluded. For example, if the user was loaded as "a@x" and the ID is left as
            // "a@x", the match is ignored. Changing it to an ID that another user holds returns
            // true.
            if (EditMode)
            {
                return UserList.Find(delegate(TerioUser x)
                {
                    return (x.Id == textBoxID.Text.Trim())
                        && (x.Id != orgId);
                }) != null;
            }
            else
            {
                // In new mode any match counts, so an existing ID blocks creation.
                return UserList.Find(delegate(TerioUser x)
               {
                    return (x.Id == textBoxID.Text.Trim());
               }) != null;
            }
        }

        /// <summary>
        /// Validation and saving run only when buttonOk has focus, which is the case when it was
        /// clicked to close the dialog. Each failed check shows a message, moves focus to the
        /// field, and sets e.Cancel so the dialog stays open. The checks run in order and stop at
        /// the first failure.
        /// </summary>
        void FormAdminUserDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            //データのチェック
            if (buttonOk.Focused)
            {
                // Filled in by the ref-parameter checkers below with the text to show when a check
                // fails.
                string Message = "";

                if (Class_fuc.CheckAccountId(textBoxID.Text, ref Message) == false)
                {
                    MessageBox.Show(this, Message, Properties.Resources.ApplicationTitle);
                    textBoxID.Focus();
                    e.Cancel = true;
                    return;
                }

                // 新規の場合 ("@"が含まれていないとエラー)
                if (EditMode == false)
                {
                    // New IDs must contain '@'. In edit mode the same rule applies only when the
                    // ID differs from the loaded one, so an existing ID without '@' can still be
                    // saved unchanged.
                    if (textBoxID.Text.IndexOf("@") < 0) {
                        MessageBox.Show(this, Properties.Resources.msg_IdIncludeAtMark, Properties.Resources.ApplicationTitle);
                        textBoxID.Focus();
                        e.Cancel = true;
                        return;
                    }
                }
                // 編集モードでユーザーアカウントを修正する場合 
                if (EditMode && User.Id != textBoxID.Text)
                {
                    if (textBoxID.Text.IndexOf("@") < 0)
                    {
                        MessageBox.Show(this, Properties.Resources.msg_IdIncludeAtMark, Properties.Resources.ApplicationTitle);
                        textBoxID.Focus();
                        e.Cancel = true;
                        return;
                    }
                }

                // Runs after the format checks, so a duplicate is reported only for an ID that is
                // otherwise acceptable.
                if (CheckDuplicateID())
                {
                    MessageBox.Show(this, Properties.Resources.msg_idOrverlap, Properties.Resources.ApplicationTitle);
                    textBoxID.Focus();
                    e.Cancel = true;
                    return;
                }

                // The password is checked when creating a user, or when editing with the
                // change-password box ticked. Otherwise the password boxes are not checked.
                if (EditMode == false || checkBoxChangePassword.Checked)
                {
                    if (textBoxPass.Text.Trim() == "")
                    {
                        MessageBox.Show(this, Properties.Resources.msg_passEmpty, Properties.Resources.ApplicationTitle);
                        textBoxPass.Focus();
                        e.Cancel = true;
                        return;
                    }

                    // パスワード強固
                    if (ServerInfo.Instance.FindOption("StrengthenPasswords"))
                    {
                        // With the StrengthenPasswords server option, the rule is whatever
                        // Myfunction.CheckStrengthenPasswords enforces. Without it, the local
                        // rules below apply.
                        if (!Myfunction.CheckStrengthenPasswords(textBoxPass.Text.Trim()))
                        {
                            MessageBox.Show(this, Properties.Resources.msg_StrengthenPasswords_error, Properties.Resources.ApplicationTitle);
                            textBoxPass.Focus();
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // The trimmed length must be 7 to 11. For example, "abc1234" (7
                        // characters) passes and "abcdefgh1234" (12 characters) fails. The same
                        // error message is used for both rules.
                        if (textBoxPass.Text.Trim().Length < 7
                            || textBoxPass.Text.Trim().Length > 11)
                        {
                            MessageBox.Show(this, Properties.Resources.msg_StrengthenPasswords_error, Properties.Resources.ApplicationTitle);
                            textBoxPass.Focus();
                            e.Cancel = true;
                            return;
                        }
                        // Only ASCII letters and digits are allowed. A trimmed password such as
                        // "pass-123" fails because of the hyphen.
                        if (!Regex.IsMatch(textBoxPass.Text.Trim(), "^[0-9a-zA-Z]+$"))
                        {
                            MessageBox.Show(this, Properties.Resources.msg_StrengthenPasswords_error, Properties.Resources.ApplicationTitle);
                            textBoxPass.Focus();
                            e.Cancel = true;
                            return;
                        }
                    }

                    // Both boxes are compared after trimming, so differences only in leading or
                    // trailing spaces are accepted.
                    if (textBoxPass.Text.Trim() != textBoxCheckPass.Text.Trim())
                    {
                        MessageBox.Show(this, Properties.Resources.msg_passCheack, Properties.Resources.ApplicationTitle);
                        textBoxCheckPass.Focus();
                        e.Cancel = true;
                        return;
                    }
                }
                
                // The name is tested without trimming, so a name of only spaces passes this test
                // and is left to CheckUserName.
                if (string.IsNullOrEmpty(textBoxName.Text))
                {
                    MessageBox.Show(this, Properties.Resources.msg_nameEmpty, Properties.Resources.ApplicationTitle);
                    textBoxName.Focus();
                    e.Cancel = true;
                    return;
                }
                if (!StringCheck.Instance.CheckUserName(textBoxName.Text, ref Message))
                {
                    MessageBox.Show(this, Message, Properties.Resources.ApplicationTitle);
                    textBoxName.Focus();
                    e.Cancel = true;
                    return;
                }

                // When the kana box is hidden, the constructor has already set it to "none", so
                // this and the CheckUserKana test see that value.
                if (string.IsNullOrEmpty(textBoxKana.Text))
                {
                    MessageBox.Show(this, Properties.Resources.msg_kanaEmpty, Properties.Resources.ApplicationTitle);
                    textBoxKana.Focus();
                    e.Cancel = true;
                    return;
                }
                if (!StringCheck.Instance.CheckUserKana(textBoxKana.Text, ref Message))
                {
                    MessageBox.Show(this, Message, Properties.Resources.msg_kunin);
                    textBoxKana.Focus();
                    e.Cancel = true;
                    return;
                }

                // The email is required and is checked in trimmed form. It is stored below as
                // typed, without trimming.
                if (textBoxEmail.Text.Trim() == "")
                {
                    MessageBox.Show(this, Properties.Resources.msg_mailEmpty, Properties.Resources.ApplicationTitle);
                    textBoxEmail.Focus();
                    e.Cancel = true;
                    return;
                }

                if (!Class_fuc.CheckMail(textBoxEmail.Text.Trim()))
                {
                    MessageBox.Show(this, Properties.Resources.msg_mailCheck, Properties.Resources.ApplicationTitle);
                    textBoxEmail.Focus();
                    e.Cancel = true;
                    return;
                }

                // The post is optional. Its format is checked only when something was entered.
                if (!string.IsNullOrEmpty(textBoxPost.Text))
                {
                    if (!StringCheck.Instance.CheckUserPost(textBoxPost.Text, ref Message))
                    {
                        MessageBox.Show(this, Message, Properties.Resources.ApplicationTitle);
                        textBoxPost.Focus();
                        e.Cancel = true;
                        return;
                    }
                }

                //　利用者権限入力必須
                if (checkedListBoxAuth.CheckedItems.Count == 0)
                {
                    MessageBox.Show(this, Properties.Resources.mag_authEmpty, Properties.Resources.ApplicationTitle);
                    checkedListBoxAuth.Focus();
                    e.Cancel = true;
                    return;
                }

                // These flags are built from _authoList keys, not from the captions, so they
                // depend on the key list that Shown created.
                bool authTS0 = false;
                bool authTS0P = false;
                bool authTS0E = false;
                bool authTS1 = false;
                bool authTS2 = false;
                bool authTS2P = false;
                bool authTS6 = false;
                for (int i = 0; i < this.checkedListBoxAuth.Items.Count; i++)
                {
                    if (checkedListBoxAuth.GetItemChecked(i))
                    {
                        if (_authoList[i] == "TS0")
                        {
                            authTS0 = true;
                        }
                        if (_authoList[i] == "TS0P")
                        {
                            authTS0P = true;
                        }
                        if (_authoList[i] == "TS0E")
                        {
                            authTS0E = true;
                        }
                        if (_authoList[i] == "TS1")
                        {
                            authTS1 = true;
                        }
                        if (_authoList[i] == "TS2")
                        {
                            authTS2 = true;
                        }
                        if (_authoList[i] == "TS2P")
                        {
                            authTS2P = true;
                        }
                        if (_authoList[i] == "TS6")
                        {
                            authTS6 = true;
                        }
                    }
                }

                // TS1TS6同時チェック
                if (authTS6 && !authTS1)
                {
                    // TS6 may only be granted together with TS1. Selecting TS1 alone is allowed.
                    System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts1AndTs6Check, this.Text);
                    checkedListBoxAuth.Focus();
                    e.Cancel = true;
                    return;

                }

                if (authTS0E)
                {
                    // TS0E needs one of TS0 or TS0P and also one of TS2 or TS2P. The message
                    // differs by whether the domain can print, which is also what decides in Shown
                    // whether TS2P is offered.
                    if (!(authTS0 || authTS0P) || !(authTS2 || authTS2P))
                    {
                        if (Class_fuc._WebApi.Domain.HasPossibleToPrint())
                        {
                            System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0eAndTs0AndTs2pCheck, this.Text);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0eAndTs0AndTs2Check, this.Text);
                        }
                        checkedListBoxAuth.Focus();
                        e.Cancel = true;
                        return;
                    }
                }

                // Only in personal mode, the PC and mobile counts together may not exceed 5. For
                // example, 2 + 3 passes and 3 + 3 is rejected. Each box alone is already limited
                // to 1..5.
                if (radioButtonPersonal.Checked && numericUpDownPC.Value + numericUpDownMobile.Value > 5)
                {
                    MessageBox.Show(this, Properties.Resources.PleaseSetTotalLessToFive, Properties.Resources.ApplicationTitle);
                    e.Cancel = true;
                    return;                    
                }

                // This is the last chance to back out. Cancel keeps the dialog open with the
                // inputs unchanged.
                if (System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_close_register, Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }

                //入力データをTerioUserクラスに格納する。
                if (EditMode == false) {
                    // In edit mode the loaded User object is updated in place, so fields not set
                    // here keep their loaded values.
                    User = new TerioUser();
                }
                User.Id = textBoxID.Text.Trim();
                User.Name = textBoxName.Text;
                // The trimmed password is copied even when no password change was requested. A
                // separate reset call below sends it only in edit mode when the box is ticked.
                User.Password = textBoxPass.Text.Trim();
                User.Kana = textBoxKana.Text;
                User.Mail = textBoxEmail.Text;
                // Requires at least one checked item, which the earlier empty-authority check
                // guarantees, because GetAuthoCommaText removes a trailing comma.
                User.SetAuthority(GetAuthoCommaText());
                User.Post = textBoxPost.Text;

                // Format is "flag,pc,mobile". Standard mode sends "0,0,0". Personal mode with PC 2
                // and mobile 3 sends "1,2,3".
                if (radioButtonStanderd.Checked)
                {
                    User.AccessDeviceLimit = "0,0,0";
                }
                else
                {
                    User.AccessDeviceLimit = "1," + numericUpDownPC.Value.ToString() + "," + numericUpDownMobile.Value.ToString();
                }

                // 所属企業管理者権限の場合は、プロジェクトIDを指定する
                if (User.IsAuthority("TS0P")) {
                    // For TS0P the managed project IDs are set from the user's own project IDs.
                    // For all other authorities the managed list is emptied.
                    User.SetManageProjectId(User.GetProjectIDCommaText());
                }
                else {
                    User.ManageProjectId.Clear();
                }

                // An unticked limit sends the word "reset" instead of a date.
                if (checkBoxUseLimit.Checked)
                {
                    User.ExpirationDate = dateTimePickerLimit.Value.ToString("yyyy/MM/dd");
                }
                else
                {
                    User.ExpirationDate="reset";
                }

                // Starts as true and is turned off only in edit mode when the string equals the
                // one loaded in Shown. For example, loaded "1,2,3" and saved "1,2,3" does not
                // update. _accessDeviceLimit is read only after the EditMode test, so new mode
                // never reads it.
                User.UpdateAccessDeviceLimit = true;
                if (EditMode && User.AccessDeviceLimit == this._accessDeviceLimit[0] + "," + this._accessDeviceLimit[1] + "," + this._accessDeviceLimit[2])
                {
                    User.UpdateAccessDeviceLimit = false;
                }

                // The section is assigned only to new users. Edited users keep their existing
                // SectionID.
                if (!EditMode) {
                    User.SectionID=this.SectionID;
                }

                if (checkNewDocRegistMail.Checked) {
                    User.isEnableUpdateMail = 1;
                }
                else {
                    User.isEnableUpdateMail = 0;
                }

                // DocMailType is sent only when the EmailNotification option is on, which matches
                // when Shown makes those controls visible.
                if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
                {
                    // 図書登録通知メール内容
                    User.DocMailType = GetDocMailTypeValue();
                }

                // Filled by the API call with the stored user or users. Later steps read its first
                // entry for the error code and the final User.
                List<TerioUser> retUsers = new List<TerioUser>();

                //apiへ登録情報を送る。
                // + EmailNotification からドメイン企業IDを使用するように変更
                User.CorporationId = _webApi.DomainId;

                // ModifyUser or CreateUser is chosen by EditMode. Both send the same populated
                // User object.
                WebApiRetern ret;
                if (EditMode)
                {
                     ret = _webApi.ModifyUser(User, retUsers);
                }
                else
                {
                     ret = _webApi.CreateUser(User, retUsers);
                }
                // These two return codes are reported as an already-used ID instead of a general
                // failure.
                if (ret.RetCode == 943 || ret.RetCode == 944) {
                    System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_AlreadyUsedId, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
                // Any other API error keeps the dialog open and shows the error code in brackets
                // after the message.
                if (WebApi.IsApiResultError(ret)) {
                    System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_CanotAdd + "(" + ret.ErrorCode + ")", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }

                // A call can succeed overall but still report a per-user error code. That code is
                // turned into a warning and the save is treated as failed.
                if (retUsers.Count >= 1 &&
                    retUsers[0].ErrorCode != 0) {
                    System.Windows.Forms.MessageBox.Show(this, WebApiErrorConst.GetApiWarningStr(retUsers[0].ErrorCode),
                        Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }

                // When the logged-in user edits their own record, the returned data is copied into
                // the shared ThisUser object so the rest of the client sees the new values.
                if (User.Id == Class_fuc._WebApi.ThisUser.Id) {
                    // 本人の更新であれば、最新の内容をWebAPIのクラスにも反映する
                    retUsers[0].CopyTo(Class_fuc._WebApi.ThisUser);
                }

                // In edit mode the password change is a separate call made after ModifyUser
                // succeeds. If this call fails, the profile changes are already saved but the
                // dialog stays open.
                if (EditMode && checkBoxChangePassword.Checked)
                {
                    List<string> userIds = new List<string>();
                    List<string> userPasswords = new List<string>();
                    userIds.Add(User.Id);
                    userPasswords.Add(User.Password);
                    ret = this._webApi.ResetUserPassword(userIds, userPasswords, retUsers);

                    if (WebApi.IsApiResultError(ret))
                    {
                        MessageBox.Show(this, Properties.Resources.msg_err_passchange, Properties.Resources.ApplicationTitle);
                        e.Cancel = true;
                        return;
                    }

                    if (retUsers.Count >= 1 &&
                        retUsers[0].ErrorCode != 0)
                    {
                        MessageBox.Show(this, WebApiErrorConst.GetApiWarningStr(retUsers[0].ErrorCode),
                            Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                }

                // On success User becomes the server's copy. The self-update copy runs again so
                // ThisUser also reflects the password-reset response.
                User = retUsers[0];
                if (User.Id == Class_fuc._WebApi.ThisUser.Id) {
                    // 本人の更新であれば、最新の内容をWebAPIのクラスにも反映する
                    retUsers[0].CopyTo(Class_fuc._WebApi.ThisUser);
                }
            }

            else if (_userChanged)
            {
                // A non-OK close with unsaved edits asks for confirmation. OK lets the form close
                // and Cancel keeps it open. If nothing was edited, the form closes without asking.
                if (System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_close_registerStop, Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.None) == System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 図書登録時のメール通知内容のタイプを取得
        /// </summary>
        /// <returns></returns>
        private TerioUser.DocMailTypeKind GetDocMailTypeValue()
        {
            // Returns Domain when the domain radio is selected. When personal is selected, it
            // returns FileNum or FileName depending on the detail radio. Shown maps the stored
            // value back onto the same radios.
            TerioUser.DocMailTypeKind retType;

            retType = TerioUser.DocMailTypeKind.Domain;
            if (this.radioButtonDocRegistMailTypePersonal.Checked)
            {
                if (this.radioButtonDocRegistMailPersonalFileNum.Checked)
                {
                    retType = TerioUser.DocMailTypeKind.FileNum;
                }
                else
                {
                    retType = TerioUser.DocMailTypeKind.FileName;
                }
            }
            return retType;
        }


        /// <summary>
        /// The edit handlers below all mark the form changed and enable OK, which Shown leaves
        /// disabled until the first edit.
        /// </summary>
        private void textBoxID_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void textBoxPass_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void textBoxKana_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void textBoxEmail_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        /// <summary>
        /// Joins the keys of the checked items in list order. For example, TS1 and TS2 checked give
        /// "TS1,TS2". The trailing-comma removal fails when nothing is checked, so callers must
        /// make sure at least one item is checked.
        /// </summary>
        public string GetAuthoCommaText()
        {
            string command = "";

            // Items and _authoList share indexes, so the key comes from _authoList and not from
            // the caption.
            for (int i = 0; i < this.checkedListBoxAuth.Items.Count; i++)
            {
                if (checkedListBoxAuth.GetItemChecked(i))
                {
                    command = command + _authoList[i] + ",";
                }
            }
            
            // 末尾のカンマを除去
            command = command.Substring(0, command.Length - 1);
            
            return command;
        }

        /// <summary>
        /// 権利をクリアしていき、
        /// 引数の,区切りテキストで指定した権利チェックを設定する
        /// </summary>
        /// <param name="value"></param>
        public void SetAuthoCommaText(string value)
        {
            // 一旦、権限属性を全て外す
            string[] authList = value.Split(',');
            // All boxes are cleared first, so keys missing from the value end up unchecked.
            for (int i = 0; i < this.checkedListBoxAuth.Items.Count; i++)
            {
                checkedListBoxAuth.SetItemChecked(i, false);
            }
            // 指定された権限属性をチェックけする（対応している権限属性分）
            foreach (string t in authList)
            {
                try
                {
                    // Keys not offered on this form, or empty parts from a blank value, give -1
                    // and are skipped. For example, "TS1,TS9" checks only TS1 when TS9 is not in
                    // _authoList.
                    int index = _authoList.IndexOf(t);
                    if (index >= 0)
                    {
                        checkedListBoxAuth.SetItemChecked(index, true);
                    }
                }
                catch
                {
                    // 管理者権限が null（空白状態）で着ることがあるので、そのエラー対応
                }
            }
        }

        /// <summary>
        /// Runs once when the dialog appears. It rebuilds the authority list, replacing the
        /// designer's sample items, and then loads the user or sets the new-user defaults. The
        /// order matters: the lists must exist before SetAuthoCommaText and the default TS1 and TS2
        /// checks index into them.
        /// </summary>
        void FormAdminUserDetail_Shown(object sender, EventArgs e)
        {
            // 利用者権限 ("説明","権利キー") の一覧を作る
            this.checkedListBoxAuth.Items.Clear();
            this._authoList.Clear();
            // TS0 is offered only when the current login has TS0. Even then, it is offered only
            // for a new user or a user with no available projects, and in that case TS0 is item 0.
            if (Class_fuc._Auth_flg.TS0)
            {
                // User == null の場合は、必ず表示しておく。
                if (User == null || User.AvailableProjectId.Count == 0)
                {
                    this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts0);
                    this._authoList.Add("TS0");
                }
            }

            // Partner sections do not get TS0P or TS0E, which shifts the indexes of all later
            // items.
            if (this.IsPartner == false)
            {
                // ドメインだけで登録可能な権限を登録する
                this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts0P);
                this._authoList.Add("TS0P");

                this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts0E);
                this._authoList.Add("TS0E");
            }

            this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts1);
            this._authoList.Add("TS1");

            this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts2);
            this._authoList.Add("TS2");

            // TS2P is listed only when the domain can print. The TS0E rule in FormClosing uses the
            // same test to pick its message.
            if (Class_fuc._WebApi.Domain.HasPossibleToPrint())
            {
                this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts2p);
                this._authoList.Add("TS2P");
            }

            this.checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts6);
            this._authoList.Add("TS6");

            // The mail-content controls appear only with the EmailNotification server option,
            // which is also the condition for sending DocMailType.
            this.labelDocRegistMail.Visible = Server.ServerInfo.Instance.FindOption("EmailNotification");
            this.groupBoxDocRegistMailType.Visible = Server.ServerInfo.Instance.FindOption("EmailNotification");
            this.groupBoxDocRegistMailPersonal.Visible = Server.ServerInfo.Instance.FindOption("EmailNotification");

            if (EditMode)
            {
                //フォームに各値をセットする
                orgId = User.Id; // 元のUser.IDを保存しておく
                textBoxID.Text = User.Id;
                textBoxName.Text = User.Name;
                labelPasswordCaption.Visible = false;
                checkBoxChangePassword.Visible = true;

                // 初期状態はパスワード変更できるようにしない
                textBoxPass.Enabled = false;
                textBoxCheckPass.Enabled = false;
                textBoxKana.Text = User.Kana;
                textBoxEmail.Text = User.Mail;
                SetAuthoCommaText(User.GetAuthorityCommaText());
                textBoxPost.Text = User.Post;

                // Reset here because the assignments above set the flag through their change
                // handlers.
                _userChanged = false;

                this.Text = Properties.Resources.userEdit;

                // プロジェクトリストボックスをクリアする
                listBoxProject.Items.Clear();

                // Starts as false and becomes true as soon as one project ID resolves to a project
                // in ProjectList. Unknown IDs are skipped.
                userRegProjChk = false;

                // 所属プロジェクトを表示する
                foreach (string terioProjectID in User.ProjectID)
                {
                    TerioProject terioProject = ProjectList.Find(delegate(TerioProject x)
                    { return x.Id == terioProjectID; });
                    if (terioProject != null)
                    {
                        listBoxProject.Items.Add(terioProject.Name);
                        userRegProjChk = true;
                    }
                }

                labelPrj.Visible = true;
                listBoxProject.Visible = true;

                // Kept so FormClosing can tell whether the device limit changed. The first part
                // "1" means personal mode, and any other value means standard mode.
                this._accessDeviceLimit = User.AccessDeviceLimit.Split(',');

                radioButtonStanderd.Checked = (this._accessDeviceLimit[0] != "1");
                radioButtonPersonal.Checked = (this._accessDeviceLimit[0] == "1");

                if (this._accessDeviceLimit[0] == "1")
                {
                    // Parts that cannot be parsed, or that are outside 0..5, fall back to 1. For
                    // example, "1,abc,7" loads PC 1 and mobile 1.
                    int value = 1;
                    if (int.TryParse(this._accessDeviceLimit[1], out value) == false)
                    {
                        value = 1;
                    }
                    if (value < 0 || value > 5)
                    {
                        value = 1;
                    }

                    numericUpDownPC.Value = value;

                    if (int.TryParse(this._accessDeviceLimit[2], out value) == false)
                    {
                        value = 1;
                    }
                    if (value < 0 || value > 5)
                    {
                        value = 1;
                    }
                    numericUpDownMobile.Value = value;
                }

                // Only a 10-character string is treated as a date. Characters 0-3, 5-6 and 8-9 are
                // joined into yyyyMMdd and parsed. A parse failure leaves the box ticked with the
                // picker's current date.
                if (!string.IsNullOrEmpty(User.ExpirationDate) && User.ExpirationDate.Trim().Length == 10)
                {
                    checkBoxUseLimit.Checked = true;
                    try
                    {
                        DateTime date = DateTime.ParseExact(User.ExpirationDate.Substring(0, 4) + User.ExpirationDate.Substring(5, 2) + User.ExpirationDate.Substring(8, 2), "yyyyMMdd", null);

                        dateTimePickerLimit.Value = date;
                    }
                    catch { }
                }

                // Only 1 turns mail on. 0 or any other value leaves it off.
                if (User.isEnableUpdateMail == 1) {
                    checkNewDocRegistMail.Checked = true;
                }
                else {
                    // 0 か未設定の場合
                    checkNewDocRegistMail.Checked = false;
                }

            }
            else
            {
                // 新規登録の場合

                labelPasswordCaption.Visible = true;
                // New-user defaults: the password is required and enabled, TS1 and TS2 are
                // pre-checked, the device mode is standard with 1 and 1, and document mail is on.
                labelPass.Visible = true;
                labelPass2.Visible = true;
                labelPassword.Visible = true;
                checkBoxChangePassword.Visible = false;

                // 初期状態はパスワード変更できるように設定
                textBoxPass.Enabled = true;
                textBoxCheckPass.Enabled = true;

                buttonOk.Text = Properties.Resources.ButtonCaptionRegist;

                // TS1 and TS2 are always added above, so these lookups find a valid index. Because
                // AfterShown is still false, these checks skip the ItemCheck rules.
                int index = _authoList.IndexOf("TS1");
                checkedListBoxAuth.SetItemChecked(index, true);

                index = _authoList.IndexOf("TS2");
                checkedListBoxAuth.SetItemChecked(index, true);

                labelPrj.Visible = false;
                listBoxProject.Visible = false;

                radioButtonStanderd.Checked = true;
                radioButtonPersonal.Checked = false;

                numericUpDownPC.Value = 1;
                numericUpDownMobile.Value = 1;

                checkNewDocRegistMail.Checked = true;

                buttonClearSecureId.Visible = false; // 新規追加時はクリア出来ないようにする
            }

            // Syncs the enabled state of the personal group and the date picker with the values
            // just loaded, because the click handlers that normally do this did not run.
            SetAccessDeviceLimitPersonal();
            dateTimePickerLimit.Enabled = checkBoxUseLimit.Checked;

            // Hidden by default. It is shown again below only for a domain owner.
            this.labelDomainOwnerEditing.Text = "";
            this.labelDomainOwnerEditing.Visible = false;

            // The domain radio's caption includes the domain's own mail type in brackets, so the
            // admin can see what the domain setting means.
            radioButtonDocRegistMailTypeStanderd.Text = DalroVik.Properties.Resources.DomainSettings + "(" + Class_fuc._WebApi.Domain.GetDocMailTypeStr() + ")";
            // A new user (User null) falls to Domain. FileNum and FileName select the personal
            // radio, enable the detail group and pick the matching option.
            switch (User != null ? User.DocMailType : TerioUser.DocMailTypeKind.Domain)
            {
                case TerioUser.DocMailTypeKind.FileNum:
                    radioButtonDocRegistMailTypePersonal.Checked = true;
                    this.groupBoxDocRegistMailPersonal.Enabled = true;
                    radioButtonDocRegistMailPersonalFileNum.Checked = true;
                    break;
                case TerioUser.DocMailTypeKind.FileName:
                    radioButtonDocRegistMailTypePersonal.Checked = true;
                    this.groupBoxDocRegistMailPersonal.Enabled = true;
                    radioButtonDocRegistMailPersonalFileName.Checked = true;
                    break;
                case TerioUser.DocMailTypeKind.Domain:
                default:
                    radioButtonDocRegistMailTypeStanderd.Checked = true;
                    this.groupBoxDocRegistMailPersonal.Enabled = false;
                    break;
            }

            // ドメインオーナー権限チェック
            if (User != null)
            {
                // ドメインオーナー権限有り と無し で操作制限
                if (User.DomainOwnerFrag == 1)
                {
                    // A domain owner's ID, name, kana and email cannot be edited here.
                    this.textBoxID.Enabled = false; // ユーザー名
                    this.textBoxName.Enabled = false; // ユーザー氏名
                    this.textBoxKana.Enabled = false; // ユーザー氏名 カナ
                    this.textBoxEmail.Enabled = false; // ユーザー氏名 email

                    // For a domain owner, the expiry checkbox is enabled only when the registry
                    // value read by ReadChangeDomainOwnerExpirationDate is non-zero.
                    this.checkBoxUseLimit.Enabled = this.ReadChangeDomainOwnerExpirationDate();  // 利用可能期限有無
                }

                this.labelDomainOwnerEditing.Text = Properties.Resources.DomainOwnerEditing;
                this.labelDomainOwnerEditing.Visible = User.DomainOwnerFrag == 1 ? true : false;
            }

            // From here on, ItemCheck applies its exclusivity rules to user clicks.
            AfterShown = true;
            // OK stays disabled, and the dirty flag is cleared, until the first real edit after
            // loading.
            buttonOk.Enabled = false;
            _userChanged = false;
            // The password hint is the plain letters-and-digits range text, or the
            // strengthened-password text when that server option is on. This matches the rules
            // FormClosing applies.
            labelPassInfo.Text = Properties.Resources.alphanumericCharactersRange; // @@B0244 20150305 パスワード強固化対応
            if (ServerInfo.Instance.FindOption("StrengthenPasswords"))
            {
                labelPassInfo.Text = Properties.Resources.msg_StrengthenPasswords_words_as;
            }//@@B0244 END 
        }

        /// <summary>
        /// ドメインオーナー権限保持者 ドメインオーナー情報変更時利用可能期限入力可能設定
        /// </summary>
        /// <returns></returns>
        private bool ReadChangeDomainOwnerExpirationDate()
        {
            // Returns true only when the current user's registry key holds a non-zero
            // ChangeDomainOwnerExpirationDate. A missing key gives false. A value that cannot be
            // cast to int, including the string default used when the value is absent, throws
            // inside the try, is written to the console, and leaves the result false.
            int readValue = 0;
            
            try{
                RegistryKey rkey = Registry.CurrentUser.OpenSubKey
                    ("Software\\TerioCloud\\TerioCloudClient");
                if (rkey != null)
                {
                    readValue = (int)rkey.GetValue("ChangeDomainOwnerExpirationDate", "0");
                    rkey.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return readValue != 0;
        }

        /// <summary>
        /// Three parts split from User.AccessDeviceLimit in edit mode. It is set only there and
        /// read by FormClosing only when EditMode is true.
        /// </summary>
        private string[] _accessDeviceLimit;

        /// <summary>
        /// The PC and mobile counts can be edited only in personal mode. Both radio handlers call
        /// this so the group follows the selection.
        /// </summary>
        private void SetAccessDeviceLimitPersonal()
        {
            groupBoxPersonal.Enabled = radioButtonPersonal.Checked;
        }

        private void radioButtonPersonal_CheckedChanged(object sender, EventArgs e)
        {
            SetAccessDeviceLimitPersonal();
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void radioButtonStanderd_CheckedChanged(object sender, EventArgs e)
        {
            SetAccessDeviceLimitPersonal();
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void textBoxCheckPass_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void textBoxPost_TextChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void checkedListBoxAuth_SelectedValueChanged_1(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void numericUpDownPC_ValueChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void numericUpDownMobile_ValueChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }


        /// <summary>
        /// Besides marking the form changed, this keeps the date picker enabled only while the
        /// limit is ticked.
        /// </summary>
        private void checkBoxUseLimit_Click(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
            dateTimePickerLimit.Enabled = checkBoxUseLimit.Checked;
        }

        private void dateTimePickerLimit_ValueChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void checkedListBoxAuth_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {

        }

        private void checkNewDocRegistMail_Click(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        /// <summary>
        /// Asks for confirmation, then clears the secure ID by the user's ContractorId. The button
        /// is hidden for new users, so User is set here. Only success is reported, and an error
        /// result shows nothing.
        /// </summary>
        private void buttonClearSecureId_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_Conf_clearSecureId, Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            WebApiRetern ret;

            ret =  _webApi.ClearSecureId(User.ContractorId, null);
            if (WebApi.IsApiResultError(ret) == false)
            {
                System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_Res_clearSecureId, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// In edit mode the password boxes are locked until this box is ticked. Unticking locks
        /// them again but keeps any typed text. FormClosing then skips the password checks.
        /// </summary>
        private void checkBoxChangePassword_Click(object sender, EventArgs e)
        {
            if (checkBoxChangePassword.Checked)
            {
                textBoxPass.Enabled = true;
                textBoxCheckPass.Enabled = true;
            }
            else
            {
                textBoxPass.Enabled = false;
                textBoxCheckPass.Enabled = false;
            }
        }

        /// <summary>
        /// Lets the caller read after closing whether a password change was requested.
        /// </summary>
        public bool ChangePasseord()
        {
            return checkBoxChangePassword.Checked;
        }

        // デザイナ表示時は処理しない
        protected override void OnLoad(EventArgs e)
        {
            // Skips OnLoad while the form is being designed, so Load handlers do not run then.
            if (this.DesignMode)
            {
                return;
            }
            base.OnLoad(e);
        }

        private void radioButtonDocRegistMailTypeStanderd_CheckedChanged(object sender, EventArgs e)
        {
            SetDocRegistMailTypePersonal();
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void radioButtonDocRegistMailTypePersonal_CheckedChanged(object sender, EventArgs e)
        {
            SetDocRegistMailTypePersonal();
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        /// <summary>
        /// The file-count and file-name options can be chosen only while the personal mail type is
        /// selected.
        /// </summary>
        private void SetDocRegistMailTypePersonal()
        {
            groupBoxDocRegistMailPersonal.Enabled = radioButtonDocRegistMailTypePersonal.Checked;
        }

        private void checkedListBoxAuth_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // 相互に排他制御している権利の制御
            if (AfterShown) {
                // 現在登録されている権利を取得する
                bool authTS0 = false;
                // ItemCheck fires before the check state changes, so these flags reflect the state
                // before this click. The clicked item's new value is in e.NewValue.
                bool authTS0P = false;
                bool authTS2 = false;
                bool authTS2P = false;
                bool authTS6 = false;
                for (int i = 0; i < this.checkedListBoxAuth.Items.Count; i++) {
                    if (checkedListBoxAuth.GetItemChecked(i)) {
                        if (_authoList[i] == "TS0") { 
                            authTS0 = true;
                        }
                        if (_authoList[i] == "TS0P") {
                            authTS0P = true;
                        }
                        if (_authoList[i] == "TS2") { 
                            authTS2 = true;
                        }
                        if (_authoList[i] == "TS2P") {
                            authTS2P = true;
                        }
                        if (_authoList[i] == "TS6") {
                            authTS6 = true;
                        }
                    }
                }
                // 指定されたindex から、権利を特定する
                string author = checkedListBoxAuth.Items[e.Index].ToString();
                // 排他チェック対象の権利がチェックされており、
                // 権利がチェックされていない場合は排他権利をチェックしていることになる
                if (author.Contains("TS0)")) {
                    // Matches on the displayed caption, not the key. So these rules take effect
                    // only when the resource caption contains text such as "TS0)". Each conflict
                    // shows a warning and sets NewValue back to CurrentValue to undo the click.
                    if (e.NewValue == CheckState.Checked) {
                        if (authTS0P) {
                            //「ドメイン管理者権限」または、「所属企業管理者権限」の権限ではどちらか片方しか選択できません。
                            System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0AndTs0pCheck, this.Text);
                            e.NewValue = e.CurrentValue;
                        }
                    }
                }
                
                if (author.Contains("TS0P") && e.NewValue == CheckState.Checked) {
                    if (authTS0)
                    {
                        //「ドメイン管理者権限」または、「所属企業管理者権限」の権限ではどちらか片方しか選択できません。
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0AndTs0pCheck, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }

                // TS0 and TS6 exclude each other in both directions, as do TS0P and TS6 in the
                // following pairs.
                if (author.Contains("TS0)") && e.NewValue == CheckState.Checked)
                {
                    if (authTS6)
                    {
                        //「アーカイブ権限」と「ドメイン管理者権限」の権限を選択できません。
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0AndTs6Check, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }

                if (author.Contains("TS6") && e.NewValue == CheckState.Checked)
                {
                    if (authTS0)
                    {
                        //「アーカイブ権限」と「ドメイン管理者権限」の権限を選択できません。
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0AndTs6Check, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }

                if (author.Contains("TS0P") && e.NewValue == CheckState.Checked)
                {
                    if (authTS6)
                    {
                        //「アーカイブ権限」と「所属企業管理者権限」の権限を選択できません。
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0pAndTs6Check, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }

                if (author.Contains("TS6") && e.NewValue == CheckState.Checked)
                {
                    if (authTS0P)
                    {
                        //「アーカイブ権限」と「所属企業管理者権限」の権限を選択できません
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts0pAndTs6Check, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }


                // TS2 and TS2P cannot be checked together. The closing parenthesis in the TS2 test
                // keeps it from matching a TS2P caption.
                if (author.Contains("TS2)") && e.NewValue == CheckState.Checked) {
                    if (authTS2P) {
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts2AndTs2pCheck, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }

                if (author.Contains("TS2P") && e.NewValue == CheckState.Checked) {
                    if (authTS2) {
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.warning_Ts2AndTs2pCheck, this.Text);
                        e.NewValue = e.CurrentValue;
                    }
                }

                // 編集時に、本人の場合は先頭の権限を外すことは出来ない
                if (User != null && User.Id == _webApi.LoginId && e.Index == 0 && e.NewValue == CheckState.Unchecked)
                {
                    // The logged-in user cannot remove their own first listed authority. Index 0
                    // is TS0 only when Shown added it first, otherwise it is whichever item comes
                    // first.
                    MessageBox.Show(this, Properties.Resources.mag_authCheck, Properties.Resources.ApplicationTitle);
                    e.NewValue = e.CurrentValue;
                }

                // 編集時に、ドメインオーナー権限有りならば、編集権限を外すことは出来ない
                if (User != null && User.DomainOwnerFrag == 1 && e.Index == 0 && e.NewValue == CheckState.Unchecked)
                {
                    // A domain owner cannot lose the first listed authority either. The two rules
                    // are checked separately, so both warnings can appear for one click.
                    MessageBox.Show(this, Properties.Resources.warning_DomainOwnerRemoveTs0, Properties.Resources.ApplicationTitle);
                    e.NewValue = e.CurrentValue;
                }

            }
            // 権利の制御ここまで

        }

        /// <summary>
        /// Choosing either personal mail option marks the form changed. The selected option is read
        /// only when saving.
        /// </summary>
        private void radioButtonDocRegistMailPersonalFileNum_CheckedChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }

        private void radioButtonDocRegistMailPersonalFileName_CheckedChanged(object sender, EventArgs e)
        {
            _userChanged = true;
            buttonOk.Enabled = true;
        }
    }
}
