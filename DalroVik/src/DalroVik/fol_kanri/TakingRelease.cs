using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TCWebAPI;
using WebAPI;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// データ持ち出しロック解除：プロジェクトのロックされているグループ(フォルダ)を選んでロックを解除する
    /// </summary>
    public partial class TakingRelease : Form
    {
        public TakingReleaseModel takingReleaseModel { get; set; }

        public TakingRelease()
        {
            InitializeComponent();

            buttonClose.Text = Properties.Resources.windowClose;
        }

        private void TakingRelease_Load(object sender, EventArgs e)
        {
            // takingReleaseModel must be set before the form loads; it is read here without a null
            // check.
            labelProjectName.Text = takingReleaseModel.PrjData.Project.Name;
            ShowLockList();
        }

        /// <summary>
        /// ロック中のグループと、最後にロックしたユーザーを一覧にする
        /// </summary>
        private void ShowLockList()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                listViewLock.Items.Clear();
                Dictionary<string, string> lockUser = Class_fuc.GetLockUser(takingReleaseModel.GetGroupCdList());
                foreach (TerioGroup group in takingReleaseModel.PrjData.GroupList)
                {
                    string user;
                    // A group with no entry in the lock map is not locked and gets no row.
                    if (!lockUser.TryGetValue(group.Id, out user))
                    {
                        continue;
                    }
                    ListViewItem item = new ListViewItem(new string[] { FolderName(group), UserName(user) });
                    // The group Id rides in Tag; buttonRelease_Click reads it back as the group
                    // code to unlock.
                    item.Tag = group.Id;
                    listViewLock.Items.Add(item);
                }
                // With nothing locked there is nothing to release.
                buttonRelease.Enabled = listViewLock.Items.Count > 0;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        // グループのフォルダ名(共有フォルダは表示名、フォルダが分からなければグループ名)
        private string FolderName(TerioGroup group)
        {
            // A null FolderList is treated as empty, so Find returns null and the group name is
            // shown.
            TerioFolder folder = (takingReleaseModel.PrjData.FolderList ?? new List<TerioFolder>()).Find(x => x.GroupId == group.Id);
            if (folder == null)
            {
                return group.Name;
            }
            return folder.Type == TerioFolder.FolderType.Common ? Properties.Resources.commonFolder : folder.Name;
        }

        // ロックしたユーザーのIDを名前にする(分からなければIDのまま)
        private string UserName(string id)
        {
            List<TerioUser> users = takingReleaseModel.UserList ?? takingReleaseModel.PrjData.UserList;
            // The lock entry may hold either the user Id or the contractor Id, so both are
            // matched.
            TerioUser user = users == null ? null : users.Find(x => x.Id == id || x.ContractorId == id);
            return user == null ? id : user.Name;
        }

        private void buttonRelease_Click(object sender, EventArgs e)
        {
            List<string> groupCds = new List<string>();
            foreach (ListViewItem item in listViewLock.CheckedItems)
            {
                groupCds.Add((string)item.Tag);
            }
            if (groupCds.Count == 0)
            {
                // With no checked rows nothing is sent and the list is not reloaded.
                return;
            }

            Cursor = Cursors.WaitCursor;
            List<string> failed;
            try
            {
                failed = Class_fuc.UnlockGroup(groupCds, true);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // A single failed group shows the error, even if others were released.
            if (failed.Count == 0)
            {
                MessageBox.Show(this, Properties.Resources.msg_UnlockGroupSuccess, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, Properties.Resources.err_UnlockGroupFail, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reloaded after either outcome, so the list shows the lock state after the attempt.
            ShowLockList();
        }
    }
}
