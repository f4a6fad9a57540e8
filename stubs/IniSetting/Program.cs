// Stand-in for IniSetting.exe, the outside settings editor for the DWG/JW to PDF conversion settings
// (DWGPDF.TXT / JWPDF.TXT). DalroVik starts it as "IniSetting.exe <exe path> -F "<file>" -T <title>".
// It shows the settings file as text and saves it on OK; it has none of the original's setting pages.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IniSetting
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string file = null;
            string title = "IniSetting";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-F" && i + 1 < args.Length)
                {
                    file = args[++i];
                }
                else if (args[i] == "-T" && i + 1 < args.Length)
                {
                    // The title is passed unquoted, so every remaining word belongs to it.
                    title = string.Join(" ", args, i + 1, args.Length - i - 1);
                    break;
                }
            }
            if (file == null || !File.Exists(file))
            {
                Console.Error.WriteLine("usage: IniSetting.exe -F <settings file> [-T <title>]");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new EditorForm(file, title));
            return 0;
        }
    }

    public class EditorForm : Form
    {
        private readonly string _file;
        private readonly Encoding _encoding;
        private readonly TextBox _text = new TextBox();

        public EditorForm(string file, string title)
        {
            _file = file;
            // The file is written back as it was read: with a byte order mark only if it had one.
            byte[] head = File.ReadAllBytes(file);
            bool bom = head.Length >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF;
            _encoding = new UTF8Encoding(bom);
            _text.Text = File.ReadAllText(file, Encoding.UTF8).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

            Text = title;
            ClientSize = new Size(560, 420);
            StartPosition = FormStartPosition.CenterScreen;
            _text.Multiline = true;
            _text.ScrollBars = ScrollBars.Both;
            _text.WordWrap = false;
            _text.Font = new Font(FontFamily.GenericMonospace, 9F);
            _text.SetBounds(8, 8, 544, 372);
            _text.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button ok = new Button { Text = "OK", Size = new Size(80, 26), Location = new Point(386, 388), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", Size = new Size(80, 26), Location = new Point(472, 388), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                File.WriteAllText(_file, _text.Text.Replace(Environment.NewLine, "\r\n"), _encoding);
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(_text);
            Controls.Add(ok);
            Controls.Add(cancel);
            CancelButton = cancel;
        }
    }
}
