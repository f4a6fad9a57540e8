using System.Drawing;
using System.Windows.Forms;

namespace Utility {
    /// <summary>
    /// Asks for the user name and password of a proxy server that requires authentication
    /// (HTTP 407), with the choice of saving them.
    /// </summary>
    public class CredentialPicker {

        public string Title { get; set; }
        public string User { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Set only when the dialog is closed with OK, and false until then.
        /// </summary>
        private bool saveChecked;

        public CredentialPicker(string user, string password) {
            // Null becomes empty so that the text boxes always get non-null text.
            User = user ?? "";
            Password = password ?? "";
            Title = "";
        }

        public bool IsSaveChecked() {
            return saveChecked;
        }

        public DialogResult ShowDialog() {
            // The controls added to the form are disposed together with it.
            using (Form form = new Form()) {
                form.Text = Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(320, 150);

                Label labelUser = new Label { Text = "User", Location = new Point(12, 15), AutoSize = true };
                TextBox textUser = new TextBox { Text = User, Location = new Point(100, 12), Width = 208 };
                Label labelPassword = new Label { Text = "Password", Location = new Point(12, 45), AutoSize = true };
                TextBox textPassword = new TextBox { Text = Password, Location = new Point(100, 42), Width = 208, UseSystemPasswordChar = true };
                CheckBox checkSave = new CheckBox { Text = "Save", Location = new Point(100, 72), AutoSize = true };
                Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 110), Width = 75 };
                Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 110), Width = 75 };
                form.Controls.AddRange(new Control[] { labelUser, textUser, labelPassword, textPassword, checkSave, buttonOk, buttonCancel });
                // Enter triggers OK and Esc triggers Cancel.
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                DialogResult result = form.ShowDialog();
                // On Cancel or close, User, Password and the save choice keep their previous
                // values.
                if (result == DialogResult.OK) {
                    User = textUser.Text;
                    Password = textPassword.Text;
                    saveChecked = checkSave.Checked;
                }
                return result;
            }
        }
    }
}
