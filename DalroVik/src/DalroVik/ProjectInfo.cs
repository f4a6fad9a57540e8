using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TCWebAPI;
using WebAPI;

namespace DalroVik
{
    /// <summary>
    /// プロジェクト利用状況：ドメインの全プロジェクトのメンバー数・使用容量と上限の一覧
    /// </summary>
    public partial class ProjectInfo : Form
    {
        private WebApi _webApi;

        public WebApi WebApi
        {
            set { _webApi = value; }
        }

        public ProjectInfo()
        {
            InitializeComponent();

            this.Text = Properties.Resources.projectUsageSituation;
            columnProjectId.Text = Properties.Resources.ProjectId;
            columnProjectName.Text = Properties.Resources.ProjectName;
            columnMemberCount.Text = Properties.Resources.MemberCount;
            columnUserUpperLimit.Text = Properties.Resources.userUpperLimit;
            columnUseCapacity.Text = Properties.Resources.useCapacityMB;
            columnCapacityLimit.Text = Properties.Resources.projectUpperLimitCapacity;
            buttonUpdate.Text = Properties.Resources.project_UsageSituationRenew;
            buttonClose.Text = Properties.Resources.windowClose;
        }

        /// <summary>
        /// サーバからドメインとプロジェクトの最新の情報を取得して一覧にする
        /// </summary>
        public void LoadServerDate()
        {
            List<TerioProject> projects = new List<TerioProject>();
            WebApiRetern ret = _webApi.GetProject(projects);
            if (ret.IsError())
            {
                MessageBox.Show(this, Properties.Resources.msg_ProjectInfogetFailed + "(" + ret.RetCode + ")", Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _webApi.GetDomainInfo();

            projects.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCulture));
            listViewProject.BeginUpdate();
            listViewProject.Items.Clear();
            long users = 0;
            double storage = 0;
            foreach (TerioProject p in projects)
            {
                double used = p.UsedStorageM + p.DeliveryFolderUsedSize;
                users += p.UserCount;
                storage += used;
                ListViewItem item = new ListViewItem(new string[] {
                    p.Id,
                    p.Name,
                    p.UserCount.ToString(),
                    p.MaxUserNumber >= 0 ? p.MaxUserNumber.ToString() : Properties.Resources.NotBeenSet,
                    used.ToString("#,0"),
                    p.MaxStorageM >= 0 ? p.MaxStorageM.ToString("#,0") : Properties.Resources.NotBeenSet });
                item.Tag = p;
                listViewProject.Items.Add(item);
            }
            listViewProject.EndUpdate();

            // 全プロジェクトの合計と契約上限
            labelTotal.Text = Properties.Resources.allProjectSum + "  "
                + Properties.Resources.MemberCount + ": " + users + " / " + _webApi.Domain.AccountLimit + " " + Properties.Resources.people + "    "
                + Properties.Resources.useCapacityMB + ": " + storage.ToString("#,0") + " / " + _webApi.Domain.QuotaSizeM.ToString("#,0") + " MB";
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                LoadServerDate();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
