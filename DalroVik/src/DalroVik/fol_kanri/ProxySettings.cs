using System;
using System.Windows.Forms;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// プロキシ認証の設定(ユーザー名・パスワード、プロキシを使わない)
    /// </summary>
    public partial class ProxySettings : Form
    {
        public ProxySettings(string user, string password, bool proxyNotUsed)
        {
            InitializeComponent();

            labelMessage.Text = Properties.Resources.msg_EnterCredentials;
            checkBoxProxyNotUsed.Text = Properties.Resources.notUseProxyServer;
            labelUser.Text = Properties.Resources.UserId;
            buttonOk.Text = Properties.Resources.ok;
            buttonCancel.Text = Properties.Resources.cancel;

            textBoxUser.Text = user;
            textBoxPassword.Text = password;
            checkBoxProxyNotUsed.Checked = proxyNotUsed;
            // Needed because setting Checked to false on a fresh box raises no CheckedChanged, so
            // the handler would not set the boxes in that case.
            SetInputEnabled();
        }

        public string Title
        {
            set { this.Text = value; }
        }

        public string User
        {
            get { return textBoxUser.Text; }
        }

        public string Password
        {
            // Read back even while the box is disabled, so text typed earlier is returned when
            // ProxyNotUsed is true.
            get { return textBoxPassword.Text; }
        }

        public bool ProxyNotUsed
        {
            get { return checkBoxProxyNotUsed.Checked; }
        }

        private void checkBoxProxyNotUsed_CheckedChanged(object sender, EventArgs e)
        {
            SetInputEnabled();
        }

        // プロキシを使わないときは認証情報を入力できない
        private void SetInputEnabled()
        {
            textBoxUser.Enabled = !checkBoxProxyNotUsed.Checked;
            textBoxPassword.Enabled = !checkBoxProxyNotUsed.Checked;
        }
    }
}
