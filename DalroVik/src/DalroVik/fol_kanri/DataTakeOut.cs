using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TCWebAPI;
using WebAPI;
using XmlModel;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// データ持ち出し：選んだフォルダのグループをロックし、書類をPDFにして持ち出し先へ書き出す。
    /// 進み具合は再開ファイルに残し、中断しても「持ち出しを再開する」で続けられる
    /// </summary>
    public partial class DataTakeOut : Form
    {
        public DataTakeOutModel dataTakeOutModel { get; set; }

        private readonly List<TerioFolder> _folders = new List<TerioFolder>();
        private bool _running = false;
        private bool _stop = false;

        public DataTakeOut()
        {
            InitializeComponent();

            labelDestination.Text = Properties.Resources.msg_DesignaeTakingDestination;
            buttonStart.Text = Properties.Resources.TakeingBegin;
            buttonStop.Text = Properties.Resources.TakingStop;
            buttonClose.Text = Properties.Resources.windowClose;
        }

        private void DataTakeOut_Load(object sender, EventArgs e)
        {
            TreePrjData prj = dataTakeOutModel.PrjData;
            labelProjectName.Text = prj.Project.Name;

            // 共通フォルダと任意フォルダが持ち出しの対象 (個別フォルダは種別が分からないことがあるので名前で除く)
            foreach (TerioFolder folder in prj.FolderList ?? new List<TerioFolder>())
            {
                if (!folder.IsPrivate && (folder.Type == TerioFolder.FolderType.Common || folder.Type == TerioFolder.FolderType.Any))
                {
                    _folders.Add(folder);
                    checkedListBoxFolder.Items.Add(folder.Type == TerioFolder.FolderType.Common ? Properties.Resources.commonFolder : folder.Name);
                }
            }

            if (dataTakeOutModel.Mode == DataTakeOutModel.ActionMode.Continue && dataTakeOutModel.TakeOutResumeData != null)
            {
                // 再開では前回の持ち出し先とフォルダのまま続ける
                TakeOutResumeDataModel resume = dataTakeOutModel.TakeOutResumeData;
                for (int i = 0; i < _folders.Count; i++)
                {
                    checkedListBoxFolder.SetItemChecked(i, resume.FolderIdList.Contains(_folders[i].Id));
                }
                textBoxDestination.Text = resume.Destination;
                checkedListBoxFolder.Enabled = false;
                textBoxDestination.Enabled = false;
                buttonBrowse.Enabled = false;
                buttonStart.Text = Properties.Resources.continuationOfPrevious;
            }
            SetRunning(false);
        }

        private void SetRunning(bool running)
        {
            _running = running;
            buttonStart.Enabled = !running;
            buttonStop.Enabled = running;
            buttonClose.Enabled = !running;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = Properties.Resources.msg_DesignaeTakingDestination;
                dlg.SelectedPath = textBoxDestination.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxDestination.Text = dlg.SelectedPath;
                }
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            TakeOutResumeDataModel resume = dataTakeOutModel.TakeOutResumeData;
            if (resume == null)
            {
                List<string> folderIds = new List<string>();
                foreach (int i in checkedListBoxFolder.CheckedIndices)
                {
                    folderIds.Add(_folders[i].Id);
                }
                if (folderIds.Count == 0)
                {
                    MessageBox.Show(this, Properties.Resources.msg_NotSelectTakeOutSourceFolder, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (!Directory.Exists(textBoxDestination.Text))
                {
                    MessageBox.Show(this, Properties.Resources.msg_TakingDestinationNotExist, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (MessageBox.Show(this, Properties.Resources.msg_ConfTakeOut, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                // 持ち出すフォルダのグループをロックする。ロックは持ち出し後も残り、ロック解除で外す。
                // 再開のときは開始時のロックのまま続ける
                List<string> groupIds = _folders.FindAll(x => folderIds.Contains(x.Id)).ConvertAll(x => x.GroupId);
                List<string> notLocked = Class_fuc.LockGroup(groupIds);
                if (notLocked.Count > 0)
                {
                    Class_fuc.UnlockGroup(groupIds.FindAll(x => !notLocked.Contains(x)));
                    MessageBox.Show(this, Properties.Resources.err_FolderNotTakeOut, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                resume = new TakeOutResumeDataModel();
                resume.UserId = dataTakeOutModel.UserId;
                resume.ProjectID = dataTakeOutModel.PrjData.Project.Id;
                resume.Destination = textBoxDestination.Text;
                resume.FolderIdList = folderIds;
                resume.LayeringEnable = Properties.Settings.Default.exportBooksLayeringEnable.ToLower();
                resume.MainSheetEnable = Properties.Settings.Default.LayerEnable_MainSheet.ToLower();
                resume.SharedSheetEnable = Properties.Settings.Default.LayerEnable_SharedSheet.ToLower();
                resume.PersonalSheetEnable = Properties.Settings.Default.LayerEnable_PersonalSheet.ToLower();
                dataTakeOutModel.TakeOutResumeData = resume;
            }
            else if (!Directory.Exists(resume.Destination))
            {
                MessageBox.Show(this, Properties.Resources.msg_TakingDestinationNotExist, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            List<TerioFolder> targets = _folders.FindAll(x => resume.FolderIdList.Contains(x.Id));
            dataTakeOutModel.WriteTakeOutResumeDataFileXml();

            SetRunning(true);
            _stop = false;
            List<string> failed = new List<string>();
            try
            {
                failed = TakeOut(targets, resume);
            }
            finally
            {
                SetRunning(false);
            }

            if (_stop)
            {
                labelStatus.Text = Properties.Resources.msg_StoppingTakeOut;
                return;
            }
            if (failed.Count == 0)
            {
                dataTakeOutModel.DeleteTakeOutResumeDataFileXml();
                dataTakeOutModel.TakeOutResumeData = null;
                labelStatus.Text = Properties.Resources.TakingCompletion;
                MessageBox.Show(this, Properties.Resources.TakingCompletion, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // 失敗した書類は再開ファイルに残り、再開で持ち出し直す
                MessageBox.Show(this, Properties.Resources.msg_TakingError + Environment.NewLine + string.Join(Environment.NewLine, failed), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォルダの書類を順に持ち出す。終えた書類は再開ファイルに書き、次からは飛ばす
        /// </summary>
        /// <returns>持ち出せなかった書類</returns>
        private List<string> TakeOut(List<TerioFolder> targets, TakeOutResumeDataModel resume)
        {
            List<string> failed = new List<string>();
            string projectId = resume.ProjectID;
            foreach (TerioFolder folder in targets)
            {
                List<TerioUserFile> files = new List<TerioUserFile>();
                string errorMessage = "";
                WebApiRetern ret = Class_fuc.GetAPI_FileInfo(projectId, folder.Id, files, ref errorMessage);
                if (ret.IsError())
                {
                    failed.Add(folder.Name + " (" + ret.RetCode + ")");
                    continue;
                }
                string folderName = folder.Type == TerioFolder.FolderType.Common ? Properties.Resources.commonFolder : folder.Name;
                string outDir = Path.Combine(resume.Destination, folderName.Replace('/', Path.DirectorySeparatorChar));
                progressBar.Maximum = Math.Max(1, files.Count);
                progressBar.Value = 0;
                foreach (TerioUserFile file in files)
                {
                    Application.DoEvents();
                    if (_stop)
                    {
                        return failed;
                    }
                    progressBar.Value = Math.Min(progressBar.Maximum, progressBar.Value + 1);
                    if (resume.DoneFileIdList.Contains(file.FileId))
                    {
                        continue;
                    }
                    labelStatus.Text = Properties.Resources.DuringTaking + " " + folderName + "/" + file.OrgFileName;
                    string outPath = Path.Combine(outDir, Path.GetFileNameWithoutExtension(file.OrgFileName) + ".pdf");
                    int status = dataTakeOutModel.TakeOutFile(projectId, folder.Id, file.FileId, outPath);
                    if (status != 0)
                    {
                        failed.Add(folderName + "/" + file.OrgFileName + " (" + status + ")");
                        continue;
                    }
                    resume.DoneFileIdList.Add(file.FileId);
                    dataTakeOutModel.WriteTakeOutResumeDataFileXml();
                }
            }
            return failed;
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Properties.Resources.msg_StopTakeOut, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _stop = true;
            }
        }

        private void DataTakeOut_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 持ち出し中は閉じない(中止してから閉じる)
            if (_running)
            {
                e.Cancel = true;
            }
        }
    }
}
