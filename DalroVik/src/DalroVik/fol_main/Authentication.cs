/*
 * Asks the user for an authentication code and reports the result through DialogResult. OK means
 * Class_fuc.Authentication accepted the code, Cancel means the cancel button was pressed, and
 * Abort comes with errorMessage set for the caller to show. Load first replaces every control text
 * with a resource string. Shown then works on those texts: it attaches the manual URL to the link,
 * fills the transition-period end date into the warning, resizes the form and locks its size.
 * Shown runs after Load, so both the link range and the placeholder replacement use the resource
 * text, not the designer text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalroVik.fol_main
{
    /// <summary>
    /// 認証コード入力画面クラス
    /// </summary>
    public partial class Authentication : Form
    {
        /// <summary>
        /// Relative path joined straight onto Class_fuc.DocumentUrl in Shown, with no separator
        /// added between the two parts.
        /// </summary>
        private const string AuthenticationURL = "qr/qrLogin.php";
        /// <summary>
        /// Set only in Shown. While it stays false, the expiry warning is hidden.
        /// </summary>
        private bool transitionPeriod = false; // 移行期間か否か。true:移行期間(認証コードなしでのサインイン可能)
        /// <summary>
        /// Stays empty unless the dialog closes with Abort. Then it holds the system error resource
        /// message for the caller.
        /// </summary>
        public string errorMessage = "";

        /// <summary>
        /// 認証コード入力画面コンストラクタ
        /// </summary>
        public Authentication()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 認証コード入力画面Load イベントハンドラ
        /// </summary>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void Authentication_Load(object sender, EventArgs e)
        {
            this.Text = Properties.Resources.msg_Authentication;
            AuthenticationCode_label.Text = Properties.Resources.msg_Authentication_code;
            AuthenticationManage_linkLabel.Text = Properties.Resources.msg_Authentication_link;
            AuthenticationAuthentication_button.Text = Properties.Resources.msg_Authentication_button;
            AuthenticationAuthentication_cancel.Text = Properties.Resources.cancel;
            AuthenticationExpiry_Label.Text = Properties.Resources.msg_Authentication_expiryWarning;
        }

        /// <summary>
        /// 認証コード入力画面 表示後 イベントハンドラ
        /// </summary>
        /// <userstory>430084</userstory>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void Authentication_Shown(object sender, EventArgs e)
        {
            // マニュアル単一 URL を用い、文字列結合し遷移リンクを生成
            string url = Class_fuc.DocumentUrl + AuthenticationURL;
            // The link spans the whole resource text from index 0. The URL is stored as LinkData,
            // which the LinkClicked handler reads back.
            AuthenticationManage_linkLabel.Links.Add(0, AuthenticationManage_linkLabel.Text.Length, url);

            // 移行期間情報を取得(「MultiFactorAuthenticationTransitionPeriod」)
            Server.ServerInfo.OptionDetail optDetail = Server.ServerInfo.Instance.GetOptionDetail("MultiFactorAuthenticationTransitionPeriod");
            // With no option detail, transitionPeriod stays false. The warning is hidden and only
            // the code entry remains.
            if (optDetail != null)
            {
                if (!string.IsNullOrEmpty(optDetail.endDate))
                {
                    DateTime nowDate = DateTime.Now; // 現在の日付
                    DateTime endDate; // 期限切れの日付

                    // The parse uses the current culture. Text that fails to parse aborts the
                    // dialog the same way an expired date does.
                    if (DateTime.TryParse(optDetail.endDate, out endDate))
                    {
                        // 期限切れより前…移行期間
                        if (endDate.Date >= nowDate.Date)
                        {
                            // Only the date parts are compared, so an end date equal to today
                            // still counts as inside the transition period.
                            transitionPeriod = true;
                            AuthenticationExpiry_Label.Text = AuthenticationExpiry_Label.Text.Replace("{expiryday}", endDate.ToShortDateString());
                        }
                        else // 期限切れ
                        {
                            // Closing from Shown ends the dialog before any code can be entered.
                            // The caller sees Abort together with errorMessage.
                            DialogResult = DialogResult.Abort;
                            errorMessage = Properties.Resources.MsgSystemError;
                            Close();
                        }
                    }
                    else // 日付がパースできない場合
                    {
                        DialogResult = DialogResult.Abort;
                        errorMessage = Properties.Resources.MsgSystemError;
                        Close();
                    }
                }
                else // 期限未定
                {
                    // An empty endDate is treated as an open-ended period, so a fixed far-future
                    // date fills the placeholder.
                    transitionPeriod = true;
                    AuthenticationExpiry_Label.Text = AuthenticationExpiry_Label.Text.Replace("{expiryday}", "9999/12/31");
                }
            }

            int errorWidth = 0;
            Size linkStringSize = TextRenderer.MeasureText(this.AuthenticationManage_linkLabel.Text, this.AuthenticationManage_linkLabel.Font);
            // The form must fit the link text plus a 40-pixel margin. For example, link text
            // measuring 300 px wide makes the form at least 340 px wide.
            errorWidth = linkStringSize.Width + 40;
            if (this.Width < errorWidth)
            {
                this.Width = errorWidth;
            }

            if (transitionPeriod)
            {
                Size labelStringSize = System.Windows.Forms.TextRenderer.MeasureText(this.AuthenticationExpiry_Label.Text, this.AuthenticationExpiry_Label.Font);
                // 移行期間:期限を表示
                if (linkStringSize.Width < labelStringSize.Width)
                {
                    // The label width replaces the link-based width only when the label is wider.
                    // Otherwise errorWidth keeps the link-based value.
                    errorWidth = labelStringSize.Width + 40;
                }
                if (this.Width < errorWidth)
                {
                    this.Width = errorWidth;
                }
                // The label is centred using the client width after any widening above.
                AuthenticationExpiry_Label.Left = (this.ClientSize.Width - this.AuthenticationExpiry_Label.Width) / 2;
            }
            else
            {
                AuthenticationExpiry_Label.Visible = false;
            }
            // The link is centred in every case, whether or not the warning is shown.
            AuthenticationManage_linkLabel.Left = (this.ClientSize.Width - this.AuthenticationManage_linkLabel.Width) / 2;

            // The computed size becomes both the maximum and the minimum, so the user cannot
            // resize the dialog.
            this.MaximumSize = this.Size;
            this.MinimumSize = this.Size;

            this.TopMost = true;
            Activate();
        }

        /// <summary>
        ///認証 ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void Authentication_button_Click(object sender, EventArgs e)
        {
            // The code is trimmed before checking. On failure a message is shown, the box is
            // cleared and the dialog stays open for another try.
            if (Class_fuc.Authentication(AuthenticationCode_textBox.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(Properties.Resources.msg_Authentication_ng, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);

                AuthenticationCode_textBox.Text = "";
            }
        }

        /// <summary>
        ///  キャンセル ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void Cancel_button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// リンク部分クリック時のイベントハンドラ
        /// クリックされたリンク部への遷移を行います
        /// </summary>
        /// <userstory>430084</userstory>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void AuthenticationManage_link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string linkData = e.Link.LinkData as string;
            // LinkData is null when the clicked link carries no string. That case aborts the
            // dialog with the system error message.
            if (linkData != null)
            {
                try
                {
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                    info.FileName = linkData;
                    // Shell execution lets the system open the URL in the default browser. Any
                    // exception shows a message and leaves the dialog open.
                    info.UseShellExecute = true;
                    System.Diagnostics.Process.Start(info);
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.msg_FailedToStartTheBrowser, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                }
            }
            else
            {
                DialogResult = DialogResult.Abort;
                errorMessage = Properties.Resources.MsgSystemError;
                Close();
            }
        }
    }
}
