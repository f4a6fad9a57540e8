using System.Windows.Forms;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// メール配信の設定(プロジェクト参加時、パスワードリセット時)
    /// </summary>
    public partial class MailDeliverySetting : Form
    {
        /// <summary>
        /// The properties return the checkbox state whether the dialog closed with OK or Cancel.
        /// </summary>
        public MailDeliverySetting(bool sendMail, bool passwordReset)
        {
            InitializeComponent();

            buttonOk.Text = Properties.Resources.ok;
            buttonCancel.Text = Properties.Resources.cancel;
            checkBoxSendMail.Checked = sendMail;
            checkBoxPasswordReset.Checked = passwordReset;
        }

        // プロジェクトへ追加したメンバーへメールを配信する
        public bool SendMail
        {
            get { return checkBoxSendMail.Checked; }
        }

        // パスワードをリセットしたユーザーへメールを配信する
        public bool PasswordReset
        {
            get { return checkBoxPasswordReset.Checked; }
        }
    }
}
