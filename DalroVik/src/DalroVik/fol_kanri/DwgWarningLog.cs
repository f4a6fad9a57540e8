using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// DWG外部参照ログの一覧と内容。サインイン中のユーザーが対象プロジェクトで出力したログだけを表示する
    /// </summary>
    public partial class DwgWarningLog : Form
    {
        private readonly string _logDir;
        private readonly string _projectId;
        /// <summary>
        /// Kept in the same order as listBoxLog.Items, so a list index is also an index into
        /// _files.
        /// </summary>
        private readonly List<string> _files = new List<string>();

        public DwgWarningLog(string logDir, string projectId)
        {
            InitializeComponent();

            _logDir = logDir;
            _projectId = projectId;
            this.Text = Properties.Resources.dwgExternalReferenceFile;
            buttonClear.Text = Properties.Resources.delete;
            buttonClose.Text = Properties.Resources.windowClose;
        }

        private void DwgWarningLog_Load(object sender, EventArgs e)
        {
            ShowLogList();
        }

        private void ShowLogList()
        {
            _files.Clear();
            listBoxLog.Items.Clear();
            textBoxLog.Text = "";
            if (Directory.Exists(_logDir))
            {
                foreach (string path in Directory.GetFiles(_logDir))
                {
                    // Only logs for this project and the current login ID are listed.
                    if (Class_fuc.CheckDwgRefLogName(path, _projectId, Class_fuc._WebApi.LoginId))
                    {
                        _files.Add(path);
                    }
                }
            }
            // 名前の先頭が日時なので、降順で新しいログが上になる
            _files.Sort((x, y) => string.CompareOrdinal(Path.GetFileName(y), Path.GetFileName(x)));
            foreach (string path in _files)
            {
                listBoxLog.Items.Add(Class_fuc.GetDwgRefLogDateTime(path));
            }
            buttonClear.Enabled = _files.Count > 0;
            if (_files.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which loads the newest log's
                // text.
                listBoxLog.SelectedIndex = 0;
            }
        }

        private void listBoxLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = listBoxLog.SelectedIndex;
            if (index < 0)
            {
                textBoxLog.Text = "";
                return;
            }
            try
            {
                // CRLF is folded to LF first, so it does not become two line breaks. A multiline
                // TextBox needs Environment.NewLine to break lines.
                textBoxLog.Text = File.ReadAllText(_files[index], Encoding.UTF8).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }
            catch (Exception ex)
            {
                // A read error is shown in place of the log text.
                textBoxLog.Text = ex.Message;
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Properties.Resources.msg_ClearLog, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            Class_fuc.DeleteDwgLog(_logDir, _projectId);
            // The list is rebuilt from disk, so it shows whatever the delete left behind.
            ShowLogList();
        }
    }
}
