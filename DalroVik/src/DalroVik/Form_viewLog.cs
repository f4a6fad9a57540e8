using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// 変換ログの表示
    /// </summary>
    public class Form_viewLog : Form
    {
        private TextBox textBoxLog = new TextBox();

        /// <summary>
        /// 表示するファイル名
        /// </summary>
        public string dspF_NM { get; set; }

        /// <summary>
        /// ログファイルのパス
        /// </summary>
        public string logF_NM { get; set; }

        public Form_viewLog()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 420);
            MinimizeBox = false;
            textBoxLog.Multiline = true;
            textBoxLog.ReadOnly = true;
            textBoxLog.ScrollBars = ScrollBars.Both;
            textBoxLog.WordWrap = false;
            textBoxLog.Dock = DockStyle.Fill;
            Controls.Add(textBoxLog);
            Load += new EventHandler(Form_viewLog_Load);
        }

        private void Form_viewLog_Load(object sender, EventArgs e)
        {
            Text = Properties.Resources.conversionLog + " - " + dspF_NM;
            byte[] data = File.ReadAllBytes(logF_NM);
            string text;
            try
            {
                text = new UTF8Encoding(false, true).GetString(data);
            }
            catch (DecoderFallbackException)
            {
                // UTF-8 として読めないログは Shift_JIS
                text = Encoding.GetEncoding(932).GetString(data);
            }
            textBoxLog.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            textBoxLog.Select(0, 0);
        }
    }
}
