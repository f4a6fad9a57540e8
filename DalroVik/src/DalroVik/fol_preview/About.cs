using System.Drawing;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Text = Properties.Resources.versionInfo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Controls.Add(new Label
            {
                Text = Properties.Resources.ApplicationTitle + "\n" + Properties.Resources.versionInfoTcc + " " + Application.ProductVersion,
                Location = new Point(12, 12),
                Size = new Size(296, 50),
            });
            Button buttonOk = new Button { Text = Properties.Resources.ok, Location = new Point(228, 74), Size = new Size(80, 26), DialogResult = DialogResult.OK };
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
        }
    }
}
