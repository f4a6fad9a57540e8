using System.Drawing;
using System.Windows.Forms;
using DalroVik.Properties;

namespace DalroVik
{
    /// <summary>
    /// Warns before a DWG upload that drawings or their reference files were not found; OK uploads
    /// anyway, Cancel stops the upload.
    /// </summary>
    public class DwgWarning : Form
    {
        /// <summary>
        /// Assign this before showing the form, because the list is filled on Load. When it is
        /// null, the list stays empty.
        /// </summary>
        public DwgTool.DwgInfoReader DwgInfo;

        private readonly Label labelMessage = new Label();
        private readonly ListBox listFiles = new ListBox();
        private readonly Button buttonOk = new Button();
        private readonly Button buttonCancel = new Button();

        public DwgWarning()
        {
            Text = Resources.ApplicationTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 260);

            labelMessage.Text = Resources.cadExternalReferenceError;
            labelMessage.Location = new Point(12, 12);
            labelMessage.Size = new Size(456, 36);
            listFiles.Location = new Point(12, 52);
            listFiles.Size = new Size(456, 160);
            listFiles.HorizontalScrollbar = true;
            buttonOk.Text = Resources.ok;
            // The button's DialogResult closes the form with that result. AcceptButton and
            // CancelButton map Enter and Esc to the same buttons.
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(312, 224);
            buttonCancel.Text = Resources.cancel;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(393, 224);
            Controls.AddRange(new Control[] { labelMessage, listFiles, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            // The list is filled on Load rather than in the constructor, so it sees a DwgInfo
            // assigned after construction.
            Load += (s, e) => ShowFiles();
        }

        private void ShowFiles()
        {
            listFiles.Items.Clear();
            if (DwgInfo == null)
            {
                return;
            }
            foreach (DwgTool.DwgInfo info in DwgInfo.DwgInfoList)
            {
                // Only entries with a non-zero ErrorNo are listed.
                if (info.ErrorNo != 0)
                {
                    listFiles.Items.Add(info.DwgFileName);
                }
            }
        }
    }
}
