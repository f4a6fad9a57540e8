using System.Drawing;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// 写真タブの注意事項を表示するダイアログ
    /// </summary>
    public class Notes : Form
    {
        public Notes()
        {
            Text = DalroVik.Properties.Resources.notes;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);

            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.BorderStyle = BorderStyle.None;
            text.BackColor = SystemColors.Control;
            text.Location = new Point(12, 12);
            text.Size = new Size(396, 110);
            text.Text = "・写真を「写真+書き込み」で出力・ドラッグすると、書き込みが写真に合成されます。"
                + "\r\n　書き込みのある写真は、改ざん検知で改ざんの可能性があると判定されることがあります。";
            Controls.Add(text);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(333, 132);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
