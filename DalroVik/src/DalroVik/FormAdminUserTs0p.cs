/*
 * Partner-user administration window: it loads the current project's available users and groups
 * from the web API, shows them with localized columns, and lets the operator add, edit, delete,
 * search, sort, and import or export users as CSV. The owner passes state in through write-only
 * properties and public fields. _userList must be filled (by LoadServerData or the UserList
 * setter) and _projectList set before the form is shown, because the Shown handler walks _userList
 * and ShowID reaches GetLimit, which may scan _projectList. After each server call, edits and
 * deletions update the in-memory copies in place: _userList, AllUserList, the per-project data
 * cached on TreeViewProjectTopNode's child nodes, and ListViewPrjUserList. This keeps the owner's
 * views in step without a reload. The capacity shown in the toolbar label and enforced when adding
 * comes from GetLimit, and Changed tells the caller that something was modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using TCWebAPI;
using WebAPI;

namespace DalroVik
{
	/// <summary>
	/// The form never hands its lists back to the owner. The caller keeps references to the same
	/// list objects and sees the in-place changes once Changed is true.
	/// </summary>
	public class FormAdminUserTs0p : Form
	{
		/// <summary>
		/// Created in the Shown handler and reused for every search, so the criteria entered last
		/// time remain in the dialog.
		/// </summary>
		private SearchUser _searchForm;
		/// <summary>
		/// Users shown in listViewUser. Add, edit, delete and CSV import all change this list in
		/// place, and ShowID counts it for the capacity label.
		/// </summary>
		private List<TerioUser> _userList;

		/// <summary>
		/// Wider user list held by the owner. AddUser appends to it, and DeleteUser removes users
		/// or prunes their memberships, matching by reference. It must be set before either of them
		/// runs.
		/// </summary>
		public List<TerioUser> AllUserList;
		/// <summary>
		/// Raised after any add, edit, delete or CSV change so the owner knows to refresh. The
		/// constructor starts it false.
		/// </summary>
		public bool Changed
		{
			get;
			set;
		}
		/// <summary>
		/// Read by ShowList; while false, ShowList returns without touching the list view.
		/// </summary>
		private bool _redrawUserListView = true;

		public List<TerioUser> UserList 
		{
			set
			{
				_userList = value;
			}
		}
		/// <summary>
		/// Matches of the last search. It is cleared at the start of each search and copied into
		/// listViewSearchResult.
		/// </summary>
		private List<TerioUser> _searchResult = new List<TerioUser>();
		/// <summary>
		/// Capacity figures set by ShowID, and zeroed when domain information cannot be read.
		/// </summary>
		private int _accountMax;
		private int _accountUsed;
		/// <summary>
		/// IDs that may still be created, computed by GetLimit through ShowID. OpenLoadCsv adds the
		/// current user count to it to size a CSV import.
		/// </summary>
		private int _projectAvailbleCount;

		/// <summary>
		/// Plain header title for each listViewUser column; SetListHeader appends the sort arrow to
		/// one of them. The constructor builds 8 titles when the kana column is removed and 9
		/// otherwise, so the indexes follow the visible columns.
		/// </summary>
		private string[] _colTitles;
		/// <summary>
		/// One direction flag per column of the nine-column layout; true means the up arrow in
		/// SetListHeader. listViewUser_ColumnClick toggles or hands over these flags.
		/// </summary>
		private bool[] _colOrder = new bool[] { true, true, true, true, true, true, true, true, true };
		private ListViewItemComparer userSorter;
		/// <summary>
		/// Column last passed to ShowList; -1 means no column sort is chosen, so redraws keep the
		/// list order.
		/// </summary>
		private int sortCol = -1;

		private WebApi _webApi;
		public WebApi WebApi
		{
			set
			{
				_webApi = value;
			}
		}
		private TerioProject _project;
		public TerioProject Project
		{
			set
			{
				_project = value;
			}
		}

		private List<TerioProject> _projectList;
		public List<TerioProject> ProjectList
		{
			set
			{
				_projectList = value;
			}
		}

		/// <summary>
		/// Management groups of the current project, filled by GetAlravioUser. RepareUserTable
		/// drops user group IDs that are not in this list.
		/// </summary>
		public List<TerioGroup> _groupList = new List<TerioGroup>();
		
		/// <summary>
		/// Owner's project tree. DeleteUser scans only its direct child nodes for TreePrjData to
		/// remove a deleted user from the cached project data.
		/// </summary>
		public TreeNode TreeViewProjectTopNode;
		/// <summary>
		/// Rows of the owner's project member list. DeleteUser removes a user's row when the
		/// project it touches is the one this form serves.
		/// </summary>
		public ListView.ListViewItemCollection ListViewPrjUserList;
		/// <summary>
		/// Called by AddUser with a one-user list when the operator agrees to put a newly created
		/// user into the project, so it must be assigned before any add.
		/// </summary>
		public AddProjectDelegate AddProject;
		public delegate void AddProjectDelegate(List<TerioUser> userList);

		/// <summary>
		/// Layout, authority-based visibility, localized texts and column titles are all fixed
		/// here, before any server data is loaded.
		/// </summary>
		public FormAdminUserTs0p()
		{
			InitializeComponent();

			Changed = false;

			// With the TS0 flag, the toolbar add button, the context-menu add entry and the CSV
			// bulk-add button are hidden. Edit, delete and CSV modify stay available.
			if (Class_fuc._Auth_flg.TS0)
			{
				toolStripButtonAddUser.Visible = false;
				ユーザーの追加ToolStripMenuItem.Visible = false;
				buttonAddCsvUser.Visible = false;
			}

			//言語設定
			所属の追加ToolStripMenuItem.Text = Properties.Resources.userManagementGroupCreate;
			所属名の変更ToolStripMenuItem.Text = Properties.Resources.userManagementGroupReName;
			削除ToolStripMenuItem.Text = Properties.Resources.userManagementGroupDelete;
			ユーザーの追加ToolStripMenuItem.Text = Properties.Resources.userAdd;
			ユーザー情報の編集ToolStripMenuItem.Text = Properties.Resources.userInfoEdit;
			ManuSelectAll.Text = Properties.Resources.allChoice;
			削除ToolStripMenuItem1.Text = Properties.Resources.userDelete;
			buttonClose.Text = Properties.Resources.windowClose;
			buttonAddCsvUser.Text = Properties.Resources.newUserBatchAdd;
			toolTip1.SetToolTip(buttonAddCsvUser, Properties.Resources.csv2NewUsersRegist);
			buttonSearch.Text = Properties.Resources.search;
			toolTip1.SetToolTip(buttonSearch, Properties.Resources.msg_UserSearch);
			buttonCsvOut.Text = Properties.Resources.csvOutput;
			toolTip1.SetToolTip(buttonCsvOut, Properties.Resources.msg_exportUserList2Csv);
			toolTip1.SetToolTip(listViewSearchResult, Properties.Resources.searchResultList);
			columnHeaderSearchId.Text = Properties.Resources.title_userid;
			columnHeaderSearchName.Text = Properties.Resources.title_username;
			columnHeaderSearchKana.Text = Properties.Resources.title_kana;
			columnHeaderSearchMail.Text = Properties.Resources.emailAddress;
			columnHeaderSearchAuth.Text = Properties.Resources.title_auth;
			columnHeaderSearchPost.Text = Properties.Resources.title_post;
			columnHeaderSearchAccessLog.Text = Properties.Resources.finalSignin;
			columnHeaderSearchLimit.Text = Properties.Resources.title_limit;
			MenuClearSearchArea.Text = Properties.Resources.searchResultClear;
			MenuCloseSearchArea.Text = Properties.Resources.searchResultClose;
			toolTip1.SetToolTip(listViewUser, Properties.Resources.msg_UserRegistrationList);
			columnId.Text = Properties.Resources.title_userid;
			columnName.Text = Properties.Resources.title_username;
			columnKana.Text = Properties.Resources.title_kana;
			columnMail.Text = Properties.Resources.emailAddress;
			columnAutho.Text = Properties.Resources.title_auth;
			columnPost.Text = Properties.Resources.userTitle;
			columnAccessLog.Text = Properties.Resources.finalSignin;
			columnLimit.Text = Properties.Resources.title_limit;
			buttonModifyCsvUser.Text = Properties.Resources.existingUserBatchCorrection;
			toolTip1.SetToolTip(buttonModifyCsvUser, Properties.Resources.csv2BatchCorrection);
			tabPage1.Text = Properties.Resources.searchResult;
			toolStripLabelName.Text = Properties.Resources.partnerUser;
			toolStripButtonEditUser.Text = Properties.Resources.edit;
			toolStripButtonDelUser.Text = Properties.Resources.delete;
			toolStripButtonAddUser.Text = Properties.Resources.userAdd;
			this.Text = Properties.Resources.partnerUserManagement;
			//言語設定ここまで

			EnvLang env = new EnvLang();
			// When getLang returns false, the kana column is removed from both lists and
			// _colTitles leaves out the kana title, so its indexes match the 8 remaining columns.
			// SetListViewItem skips the kana sub-item under the same test.
			if (!env.getLang())
			{
				listViewUser.Columns.Remove(this.columnKana);
				listViewSearchResult.Columns.Remove(this.columnHeaderSearchKana);
				_colTitles = new string[] { Properties.Resources.title_userid,Properties.Resources.title_username,
					Properties.Resources.title_email,Properties.Resources.title_auth,
					Properties.Resources.title_post,Properties.Resources.finalSignin,Properties.Resources.title_limit,
					Properties.Resources.UserManagement_AffiliationProject};

			}
			else
			{
				_colTitles = new string[] { Properties.Resources.title_userid,Properties.Resources.title_username,Properties.Resources.title_kana,
					Properties.Resources.title_email,Properties.Resources.title_auth,
					Properties.Resources.title_post,Properties.Resources.finalSignin,Properties.Resources.title_limit,
					Properties.Resources.UserManagement_AffiliationProject};
			}
		}

		/// <summary>
		/// Handler for the close button, wired in InitializeComponent.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			//閉じるボタン
			Close();
		}

		/// <summary>
		/// Replaces _userList with a new list object, reloads users and groups, then refreshes the
		/// capacity label. ShowID reads _userList.Count, so it must run after the reload.
		/// </summary>
		public void LoadServerData()
		{
			_userList = new List<TerioUser>();
			GetAlravioUser();

			ShowID();	//利用者ID作成数を表示する
		}

		private void GetAlravioUser()
		{
			// Clear keeps the same list object. If fetching users fails, the method returns early
			// and _groupList is not refreshed.
			_userList.Clear();

			// まずはユーザー一覧の取得
			if (WebApi.IsApiResultError(_webApi.GetAvailableUser(_project.Id, "", _userList)))
			{
				// Error
				return;
			}

			// ユーザー管理グループ一覧の取得
			_webApi.GetGroupInProject(_project.Id, _groupList);
		}

		/// <summary>
		/// Reads domain information and fills the capacity label. Its counts come from GetLimit,
		/// the project's UserCount and _userList.Count. If the domain call returns a nonzero code,
		/// an error box is shown, the stored figures become 0 and the label keeps its old text.
		/// </summary>
		private void ShowID()
		{
			DomainInfo info = new DomainInfo();
			WebApiRetern ret = _webApi.GetDomainInfo(info);
			if (ret.RetCode != 0)
			{
				MessageBox.Show(this, Properties.Resources.DomainInfoError, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				_accountMax = 0;
				_accountUsed = 0;
				return;
			}
			// -1 only marks the value as unset; GetLimit always overwrites it.
			int projectMaxUserCount = -1;

			GetLimit(ref projectMaxUserCount, ref _projectAvailbleCount);
			_accountMax = projectMaxUserCount;
			_accountUsed = _project.UserCount;

			// Example: with 20 listed users, a limit of 50 and 5 IDs still free, the label reads
			// the created-count text, then "20 / " + max text + "50 ( " + create text + " = 5)".
			IdCount.Text = Properties.Resources.createdIdNum2 + " " + _userList.Count.ToString() + " / " + Properties.Resources.max + _accountMax.ToString() + " ( " + Properties.Resources.createIdNum + " = " + _projectAvailbleCount.ToString() + ")";

		}

		/// <summary>
		/// Builds a slash-separated path from the root down to node, for example "Root / A / B" for
		/// node B. With currentTitle "X" and node B, currentTitle takes B's place: "Root / A / X".
		/// </summary>
		private string GetListTitle(TreeNode node ,string currentTitle="")
		{
			string title = "";
			if (currentTitle != "")
			{
				title = currentTitle + " / ";
				node = node.Parent;
			}
			while (node != null)
			{
				title = node.Text + " / " + title;
				node = node.Parent;
			}
			// The trailing " / " is cut off. If node is null and currentTitle is empty, title is
			// empty, the length goes negative and Substring throws.
			return title.Substring(0, title.Length - " / ".Length);
		}

		/// <summary>
		/// Rebuilds one row from a user. Sub-items follow the listViewUser column order: ID as the
		/// item text, then name, kana (only when getLang is true), mail, authorities, post, last
		/// sign-in, expiry and project. The project column is therefore always the last sub-item,
		/// which DeleteUser relies on.
		/// </summary>
		private void SetListViewItem(TerioUser user, ListViewItem item)
		{
			item.SubItems.Clear();
			item.Text = user.Id.Trim();
			item.SubItems.Add(user.Name);
			// 言語対応
            EnvLang env = new EnvLang();
            if (env.getLang())
            {
                item.SubItems.Add(user.Kana);
            }
			item.SubItems.Add(user.Mail);
			item.SubItems.Add(user.GetAuthorityCommaText());
			item.SubItems.Add(user.Post);
			string signinDate = "";
			// LastSignIn is cut at fixed positions 0-3, 5-6, 8-9, 11-12, 14-15 and 17-18, so it
			// needs at least 19 characters. A null or shorter value throws inside the try and the
			// cell stays empty.
			try
			{
				signinDate = user.LastSignIn.Substring(0, 4) + Properties.Resources.dateUnitY +
					user.LastSignIn.Substring(5, 2) + Properties.Resources.dateUnitM +
					user.LastSignIn.Substring(8, 2) + Properties.Resources.dateUnitD + " " +
					user.LastSignIn.Substring(11, 2) + Properties.Resources.timeUnitH +
					user.LastSignIn.Substring(14, 2) + Properties.Resources.timeUnitM +
					user.LastSignIn.Substring(17, 2) + Properties.Resources.timeUnitS;
			}
			catch
			{
			}
			item.SubItems.Add(signinDate);
			string dateLimit = "";
			// The expiry needs at least 10 characters; only year, month and day are taken, from
			// positions 0-3, 5-6 and 8-9.
			if (!String.IsNullOrEmpty(user.ExpirationDate) && user.ExpirationDate.Length >= 10)
			{
				dateLimit = user.ExpirationDate.Substring(0, 4) + Properties.Resources.dateUnitY +
					user.ExpirationDate.Substring(5, 2) + Properties.Resources.dateUnitM +
					user.ExpirationDate.Substring(8, 2) + Properties.Resources.dateUnitD;
			}
            item.SubItems.Add(dateLimit);
            item.SubItems.Add(user.ProjectName);
			// The Tag holds the TerioUser itself. Edit, delete and search selection read the user
			// back from here.
			item.Tag = user;
		}

		private void ユーザの追加ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddUser();
		}

		/// <summary>
		/// Works out the partner ID limit (maxId) and how many more IDs can be created. A partner
		/// limit that parses as a number is used as is. Otherwise the largest project MaxUserNumber
		/// is used, unless some project reports -1. Any -1 result falls back to the domain account
		/// limit.
		/// </summary>
		private void GetLimit(ref int maxId, ref int projectAvailbleCount)
		{
			maxId = -1;
			bool projectLimitNothing = false;

			// パートナーユーザー上限数を超えることは出来ない
			if (!int.TryParse(_webApi.Domain.partnerUserLimit, out maxId))
			{
				// Any project reporting -1 makes the result unlimited, whatever the other projects
				// allow.
				foreach (TerioProject prj in _projectList)
				{
					if (prj.MaxUserNumber > maxId)
					{
						maxId = prj.MaxUserNumber;
					}
					if (prj.MaxUserNumber == -1)
					{
						projectLimitNothing = true;
					}
				}
			}
			if (projectLimitNothing)
			{
				maxId = -1;
			}

			// プロジェクト管理者は上限数が設定されていない場合にドメイン管理者設定を参照できない
			if (maxId == -1)
			{
				maxId = _webApi.Domain.AccountLimit;
			}
			// Example: a partner limit of 50 with 20 listed users leaves 30.
			projectAvailbleCount = maxId - _userList.Count;

			// ドメイン管理者が超えていないか
			int freeIDcount = _webApi.Domain.AccountLimit - _webApi.Domain.AccountPresent;
			// The domain's free count caps the result. With a domain limit of 100 and 95 accounts
			// present, free is 5, so 5 is returned instead of 30. The result can be zero or
			// negative.
			if (freeIDcount < projectAvailbleCount)
			{
				projectAvailbleCount = freeIDcount;
			}
		}
		/// <summary>
		/// Creates one partner user through the detail dialog, after a capacity check. Returns
		/// false only when no capacity is left; a cancelled dialog still returns true.
		/// </summary>
		private bool AddUser()
		{
			int maxId = -1;
			int projectAvailbleCount = 0;

			GetLimit(ref maxId, ref projectAvailbleCount);

			// The message depends on which limit is exhausted. If the domain has no free accounts
			// at all, the domain-limit message is shown; otherwise the partner limit was reached.
			if (projectAvailbleCount <= 0)
			{
				if (_webApi.Domain.AccountLimit - _webApi.Domain.AccountPresent == 0)
				{
					MessageBox.Show(this, Properties.Resources.msg_CanotCreateUserUpperLimitId, this.Text,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(this, Properties.Resources.msg_upperLimitIdNum, this.Text,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return false;
			}
			var dlg = new FormAdminUserDetail();
			//言語設定
			dlg.IsPartner = true;
			dlg.labelSection.Text = Properties.Resources.partnerUser;

			// The dialog gets the current partner list and the API object, and hands the created
			// user back through dlg.User.
			dlg.UserList = _userList;
			dlg.WebApi = _webApi;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// The same user object goes into both the owner's list and this form's list, and
				// the project's user count goes up by one.
				AllUserList.Add(dlg.User);
				_userList.Add(dlg.User);

				++_project.UserCount;
				var item = new ListViewItem();
				SetListViewItem(dlg.User, item);
				listViewUser.Items.Add(item);

				// Only the new row stays selected.
				foreach (ListViewItem i in listViewUser.Items)
				{
					i.Selected = false;
				}
				item.Selected = true;
				Changed = true;
				// Domain information is refreshed before ShowID so that the label and the next
				// capacity check include the new account.
				_webApi.GetDomainInfo();
				ShowID();

				if ( MessageBox.Show( this , Properties.Resources.msg_NewUserAdd2Project, Properties.Resources.ApplicationTitle , MessageBoxButtons.YesNo , MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					var l = new List<TerioUser>() { dlg.User };
					// After AddProject runs, the list is redrawn. It uses the current sort column
					// and direction when one has been chosen, otherwise list order.
					AddProject( l );

					if (sortCol == -1)
					{
						ShowList(true , -1 );
					}
					else
					{
						ShowList(_colOrder[sortCol], sortCol);
					}
				}
			}
			dlg.Dispose();
			return true;
		}

		private void ユーザ情報の編集ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditUser();
		}

		/// <summary>
		/// Edits the first selected user in the detail dialog and saves through ModifyUser. If the
		/// ID changed, the group and folder named after the old ID are renamed to the new ID in
		/// every project. The finally block always restores the cursor and disposes the dialog.
		/// </summary>
		private void EditUser()
		{
			if (listViewUser.SelectedItems.Count == 0)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			var dlg = new FormAdminUserDetail();
			try
			{
				//言語設定
				dlg.IsPartner = true;
				var item = listViewUser.SelectedItems[0];
				dlg.labelSection.Text = toolStripLabelName.Text;
				dlg.User = listViewUser.SelectedItems[0].Tag as TerioUser;
				dlg.UserList = _userList;
				dlg.ProjectList = _projectList;
				dlg.WebApi = _webApi;
				// The signed-in user cannot change their own ID: the ID box is disabled and the
				// label is replaced.
				if (dlg.User.Id == _webApi.LoginId)
				{
					dlg.textBoxID.Enabled = false;
					dlg.labelId.Text = Properties.Resources.signinUser;
					dlg.labelId2.Visible = false;
				}

				dlg.EditMode = true;
				// The ID is captured before the dialog runs, so a change can be detected after
				// saving.
				string oldId = dlg.User.Id;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Looked up by ContractorId, because the ID itself may have been edited.
					var oldUser = _userList.Find(x => x.ContractorId == dlg.User.ContractorId);

					List<TerioUser> retList = new List<TerioUser>();
					WebApiRetern webRet = _webApi.ModifyUser(dlg.User,retList);
					if (WebApi.IsApiResultError(webRet))
					{
						MessageBox.Show(this, Properties.Resources.msg_UpdateFailed + "(" + webRet.RetCode.ToString() + ")", this.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						// This return runs the finally block but skips setting Changed, as does
						// the warning return below.
						return;
					}
					// A nonzero error code on the first returned entry is shown as a warning, and
					// nothing in the list is updated.
					if (retList.Count >= 1 && retList[0].ErrorCode != 0)
					{
						MessageBox.Show(this, WebApiErrorConst.GetApiWarningStr(retList[0].ErrorCode),Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel , MessageBoxIcon.Warning);
						return;
					}

					Application.DoEvents();
					// ProgressDialog.Instance is one shared dialog; each path after this point
					// closes it before leaving.
					Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
					progress.Show(this);
					progress.Title = Properties.Resources.ApplicationTitle;
					progress.Message = Properties.Resources.DuringEditUser;

					// The server's returned user replaces oldUser. ProjectName is copied from the
					// local entry onto both the dialog's user and the returned user.
					if (oldUser != null && retList.Count() > 0)
					{
						dlg.User.ProjectName = oldUser.ProjectName;
						retList[0].ProjectName = oldUser.ProjectName;
						oldUser = retList[0];
					}

					// oldUser.Id now holds the saved ID, so a difference from oldId means the ID
					// was renamed.
					if (oldUser.Id != oldId)
					{
						var projectList = new List<TerioProject>();
						webRet = _webApi.GetProject(projectList);
						if (WebApi.IsApiResultError(webRet))
						{
							// If the project list cannot be read, only the row is redrawn; group
							// and folder names stay as they were.
							SetListViewItem(dlg.User, item);
							progress.Close();
							return;
						}
						var groupList = new List<TerioGroup>();
						var userList = new List<TerioFolder>();
						foreach (var project in projectList)
						{
							groupList.Clear();

							// Groups and folders are looked up by the old ID and renamed to the
							// new one. The folder keeps its IsPersonal flag.
							webRet = _webApi.GetGroupInProject(project.Id, "", oldId, "", groupList);
							var group = groupList.Find(x => x.Name == oldId);
							if (group != null)
							{
								webRet = _webApi.ModifyGroup(project.Id, group.Id, oldUser.Id, "", "", groupList);
							}

							userList.Clear();
							webRet = _webApi.GetAdminFolder(project.Id, "", oldId, "", userList);
							var userFolder = userList.Find(x => x.Name == oldId);
							if (userFolder != null)
							{
								webRet = _webApi.ModifyFolder(project.Id, userFolder.Id, oldUser.Id, "", "", userFolder.IsPersonal, oldUser.Id, userList);
							}
						}
					}
					// The row is redrawn from the dialog's user, which also becomes its Tag.
					SetListViewItem(dlg.User, item);
					progress.Close();
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
				dlg.Dispose();
			}
			Changed = true;
		}

		private void 削除ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			DeleteUser();
		}

		// ユーザー情報のprojectIdListとgroupIdListには必ず存在するプロジェクト、ユーザー管理グループのidが存在している必要がある
		// そのデータを修正する
		private bool RepareUserTable(TerioUser user_)
		{
			// Walking backwards keeps the indexes still to be visited valid while entries are
			// removed.
			for (int i = user_.ProjectID.Count - 1; i >= 0; --i)
			{
				var p = _projectList.Find(y => y.Id == user_.ProjectID[i]);
				if (p == null)
				{
					user_.ProjectID.Remove(user_.ProjectID[i]);
				}
			}

			for (int i = user_.ManageProjectId.Count - 1; i >= 0; --i)
			{
				var p = _projectList.Find(y => y.Id == user_.ManageProjectId[i]);
				if (p == null)
				{
					user_.ManageProjectId.Remove(user_.ManageProjectId[i]);
				}
			}

			// GroupId entries whose ID is not in _groupList are removed.
			foreach (var p in _projectList)
			{
				for (int i= user_.GroupId.Count-1 ; i >= 0 ; --i )
				{
					var g = _groupList.Find(y => y.Id == user_.GroupId[i]);
					if (g == null)
					{
						user_.GroupId.Remove(user_.GroupId[i]);
					}
				}
			}

			// Always returns true.
			return true;
		}

		/// <summary>
		/// Deletes the selected users. For each project a user belongs to, it removes the
		/// membership along with the user's folder and group. It deletes the account itself only if
		/// every membership was removed. It then mirrors the outcome into every local copy of the
		/// data.
		/// </summary>
		private void DeleteUser()
		{

			if (listViewUser.SelectedItems.Count > 0)
			{
				if (MessageBox.Show(this, Properties.Resources.msg_delUser, Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				{
					return;
				}
				Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
				progress.Show(this);

				progress.Title = Properties.Resources.ApplicationTitle;
				progress.Message = Properties.Resources.DuringDeleteUser;

				bool adminFlg = false;
				// All selected users are checked before anything is deleted. Any project member
				// triggers an extra confirmation, and the signed-in user aborts the whole
				// operation.
				foreach (ListViewItem item in listViewUser.SelectedItems)
				{
					TerioUser user = item.Tag as TerioUser;
					if (user.ProjectID.Count() != 0)
					{
						adminFlg = true;
					}
					if (user.Id == _webApi.LoginId)
					{
						progress.Close();
						MessageBox.Show(this, Properties.Resources.msg_delUser_signin,
							Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
						return;
					}
				}
				if (adminFlg)
				{
					progress.Close();
					if (MessageBox.Show(this, Properties.Resources.msg_Adminuser_deleteUser,
					   Properties.Resources.ApplicationTitle,
					   MessageBoxButtons.OKCancel) != DialogResult.OK)
					{
						return;
					}
					progress.Show(this);
					progress.Title = Properties.Resources.ApplicationTitle;
					progress.Message = Properties.Resources.DuringDeleteUser;
				}

				Cursor = Cursors.WaitCursor;
				Application.DoEvents();

				WebApiRetern webRet;
				var errMsg = "";
				// deletedAll and the per-user lists are reset for each user. errMsg keeps only the
				// first error across all users.
				bool deletedAll = true;
				List<string> projectIdList = new List<string>();
				List<ListViewItem> delItemList = new List<ListViewItem>();
				List<string> deletedProjectList = new List<string>();
				List<string> folderIdList = new List<string>();
				List<string> deletedGroupList = new List<string>();

				int deleteCount = 0;
				int deleteSum = listViewUser.SelectedItems.Count;

				try
				{
					listViewUser.BeginUpdate();
					// Rows to drop are collected in delItemList and removed in finally, because
					// SelectedItems is being enumerated here.
					foreach (ListViewItem item in listViewUser.SelectedItems)
					{
						projectIdList.Clear();
						deletedAll = true;
						deletedProjectList.Clear();
						deletedGroupList.Clear();
						progress.Message = String.Format("{0} {1}/{2}", Properties.Resources.DuringDeleteUser, deleteCount, deleteSum);
						TerioUser user = item.Tag as TerioUser;

						foreach (string projectIdtemp in user.ProjectID)
						{
							projectIdList.Add(projectIdtemp);

							var folderList = new List<TerioFolder>();

							// The folder and group are looked up before the membership is removed,
							// so their IDs are known for the cleanup afterwards. A failed lookup
							// skips the project and marks the user as not fully removed.
							webRet = _webApi.GetAdminFolder(projectIdtemp, folderList);
							if (webRet.IsError())
							{
								if (String.IsNullOrEmpty(errMsg))
								{
									errMsg = Properties.Resources.msg_serverErr_deluser;
								}
								deletedAll = false;
								continue;
							}
							TerioFolder folder = null;
							if (folderList.Count() > 0)
							{
								folder = folderList.Find(f => f.Name == user.Id);
							}

							var groupList = new List<TerioGroup>();
							webRet = _webApi.GetGroupInProject(projectIdtemp, null , user.Id ,null,  groupList);
							if (webRet.IsError())
							{
								if (String.IsNullOrEmpty(errMsg))
								{
									errMsg = Properties.Resources.msg_serverErr_deluser;
								}
								deletedAll = false;
								continue;
							}
							TerioGroup group = null;

							if (groupList.Count() > 0)
							{
								group = groupList.Find(g => g.Name == user.Id);
							}
							// Removing the membership decides whether the project counts as left.
							// A failure keeps the project and prevents the account from being
							// deleted.
							webRet = _webApi.DeleteProjectMemberWithFolder(projectIdtemp, user.ContractorId , null);

							if (webRet.IsError())
							{
								if (String.IsNullOrEmpty(errMsg))
								{
									errMsg = Properties.Resources.msg_ProjectDeleteFailed + "(" + webRet.RetCode.ToString() + ")";
								}
								deletedAll = false;
                                continue;
							}
							else
							{
								deletedProjectList.Add(projectIdtemp);
								if (folder != null)
								{
									folderIdList.Add(folder.Id);
								}
								if (group != null)
								{
									deletedGroupList.Add(group.Id);
								}

								// If the folder deletion fails, the group deletion for that
								// project is skipped. The project still counts as left, because
								// deletedAll is not cleared.
								if (folder != null)
								{
									// ユーザー配下のフォルダーは削除するが、共有グループファイルは削除しない
									webRet = _webApi.DeleteAdminFolderAndFile(projectIdtemp, true , folder.Id );
									if (webRet.IsError())
									{
										if (String.IsNullOrEmpty(errMsg))
										{
											errMsg = Properties.Resources.msg_serverErr_deldate;
										}
										continue;
									}
								}

								// ユーザーの個人グループを削除
								if (group != null)
								{
									webRet = _webApi.DeleteGroup(projectIdtemp, group.Id);
									if (webRet.IsError())
									{
										if (String.IsNullOrEmpty(errMsg))
										{
											errMsg = Properties.Resources.deleteSharingGroupFailed;
										}
									}
								}

							}
						}
						// The account is deleted on the server only when every project membership
						// was removed.
						if (deletedAll)
						{
							webRet = _webApi.DeleteUser(user.ContractorId, user.Id, user.CorporationId, user.Name);
							if (webRet.IsError())
							{
								if (String.IsNullOrEmpty(errMsg))
								{
									errMsg = Properties.Resources.msg_FaliedDelete + "(" + webRet.ErrorCode.ToString() + ")";
								}
								// Find compares references, so it returns the same object as user
								// when that object is in _userList. The pruning therefore also
								// changes the row's Tag.
								TerioUser deletedUser = _userList.Find(ul => ul == user);

								deletedUser.ProjectID.RemoveAll(up => deletedProjectList.Contains(up));
								deletedUser.GroupId.RemoveAll(ug => deletedGroupList.Contains(ug));

								List<string> temppro = new List<string>();
								// ProjectName is rebuilt from the projects still listed on the
								// user, joined with ", ". IDs not found in _projectList are
								// skipped.
								foreach (string temp in user.ProjectID)
								{
									
									var p = _projectList.Find(z => z.Id == temp);
									if (p != null)
									{
										temppro.Add(p.Name);
									}
								}
								deletedUser.ProjectName = String.Join(", ", temppro);
								
								user.ProjectID.RemoveAll(ulp => deletedProjectList.Contains(ulp));
								user.GroupId.RemoveAll(ulg => deletedGroupList.Contains(ulg));
								user.ProjectName = deletedUser.ProjectName;
								// The last sub-item is the project column, as laid out by
								// SetListViewItem.
								item.SubItems[item.SubItems.Count-1].Text = deletedUser.ProjectName;

								// Found by reference as well. The user must be in AllUserList,
								// otherwise alluser is null.
								TerioUser alluser = AllUserList.Find(al => al == user);
								alluser.ProjectID.RemoveAll(ap => deletedProjectList.Contains(ap));
								alluser.GroupId.RemoveAll(ag => deletedGroupList.Contains(ag));
								alluser.ProjectName = deletedUser.ProjectName;

								// For each project the user was in, the matching direct child of
								// the tree is found by project ID, and the loop stops at the first
								// match.
								foreach (string prjId in projectIdList)
								{
									foreach (TreeNode node in TreeViewProjectTopNode.Nodes)
									{
										var data = node.Tag as TreePrjData;
										if (data != null && data.Project.Id == prjId)
										{
											// For a project the user is still in, only the cached
											// copy of the user is pruned. Nodes whose UserList is
											// null have not been loaded and are skipped.
											if (0 > deletedProjectList.FindIndex(dp => dp == prjId))
											{
												if (data.UserList == null)
												{
													// 開いていない、データがない
													break;
												}
												var prjuser = data.UserList.Find(tvu => tvu.Id == user.Id);
												prjuser.ProjectID.RemoveAll(projectId => deletedProjectList.Contains(projectId));
												prjuser.GroupId.RemoveAll(groupId => deletedGroupList.Contains(groupId));
												prjuser.ProjectName = deletedUser.ProjectName;
												break;
											}
											// For a project the user left, the user's folders,
											// group and entry are removed from the node cache, and
											// the project's count drops by one but not below zero.
											if (data.FolderList != null)
											{
												data.FolderList.RemoveAll(fr => fr.UserID == user.Id);
											}
											if (data.GroupList != null)
											{
												data.GroupList.RemoveAll(gr => gr.Name == user.Id);
											}
											if (data.UserList != null)
											{
												data.UserList.RemoveAll(ul => ul.Id == user.Id);
											}
											if (data.Project != null && data.Project.UserCount > 0)
											{
												data.Project.UserCount--;
											}
											// When that project is the one this form serves, the
											// user's row in the owner's member list is removed as
											// well.
											if (prjId == _project.Id)
											{
												ListViewItem de = null;
												foreach (ListViewItem city in ListViewPrjUserList)
												{
													if ((city.Tag as TerioUser).Id == user.Id)
													{
														de = city;
														break;
													}
												}
												ListViewPrjUserList.Remove(de);
											}
											break;
										}
									}
								}
								// リストは削除しない
								++deleteCount;
								continue;
							}
							// The account is gone, so the user leaves both lists. Every project
							// the user was in is then cleaned in the tree cache and in the owner's
							// member list.
							_userList.Remove(user);
							delItemList.Add(item);

							AllUserList.Remove(user);

							foreach (string prjId in projectIdList)
							{
								foreach (TreeNode node in TreeViewProjectTopNode.Nodes)
								{
									var data = node.Tag as TreePrjData;
									if (data != null && data.Project.Id == prjId)
									{
										if (data.FolderList != null)
										{
											data.FolderList.RemoveAll(fr => fr.UserID == user.Id);
										}
										if (data.GroupList != null)
										{
											data.GroupList.RemoveAll(gr => gr.Name == user.Id);
										}
										if (data.UserList != null)
										{
											data.UserList.RemoveAll(ul => ul.Id == user.Id);
										}
										if (data.Project != null && data.Project.UserCount > 0)
										{
											data.Project.UserCount--;
										}
										if (prjId == _project.Id)
										{
											ListViewItem deli = null;
											foreach (ListViewItem city in ListViewPrjUserList)
											{
												if ((city.Tag as TerioUser).Id == user.Id)
												{
													deli = city;
													break;
												}
											}
											ListViewPrjUserList.Remove(deli);
										}
										break;
									}
								}
							}
						}
						else
						{
							// Some memberships could not be removed, so the account stays. Only
							// the projects and groups that were actually removed are stripped from
							// every local copy, using the same steps as when the account deletion
							// fails.
							TerioUser deletedUser = _userList.Find(ul => ul == user);

							deletedUser.ProjectID.RemoveAll(up => deletedProjectList.Contains(up));
							deletedUser.GroupId.RemoveAll(ug => deletedGroupList.Contains(ug));

							List<string> temppro = new List<string>();
							foreach (string temp in user.ProjectID)
							{

								var p = _projectList.Find(z => z.Id == temp);
								if (p != null)
								{
									temppro.Add(p.Name);
								}

							}
							deletedUser.ProjectName = String.Join(", ", temppro);

							user.ProjectID.RemoveAll(ulp => deletedProjectList.Contains(ulp));
							user.GroupId.RemoveAll(ulg => deletedGroupList.Contains(ulg));
							user.ProjectName = deletedUser.ProjectName;
							item.SubItems[item.SubItems.Count - 1].Text = deletedUser.ProjectName;

							TerioUser alluser = AllUserList.Find(al => al == user);
							alluser.ProjectID.RemoveAll(ap => deletedProjectList.Contains(ap));
							alluser.GroupId.RemoveAll(ag => deletedGroupList.Contains(ag));
							alluser.ProjectName = deletedUser.ProjectName;

							foreach (string prjId in projectIdList)
							{
								foreach (TreeNode node in TreeViewProjectTopNode.Nodes)
								{
									var data = node.Tag as TreePrjData;
									if (data != null && data.Project.Id == prjId)
									{
										if (0 > deletedProjectList.FindIndex(dp => dp == prjId))
										{
											if (data.UserList == null)
											{
												// 開いていない、データがない
												break;
											}
											var prjuser = data.UserList.Find(tvu => tvu.Id == user.Id);
											prjuser.ProjectID.RemoveAll(projectId => deletedProjectList.Contains(projectId));
											prjuser.GroupId.RemoveAll(groupId => deletedGroupList.Contains(groupId));
											prjuser.ProjectName = deletedUser.ProjectName;
											break;
										}
										if (data.FolderList != null)
										{
											data.FolderList.RemoveAll(fr => fr.UserID == user.Id);
										}
										if (data.GroupList != null)
										{
											data.GroupList.RemoveAll(gr => gr.Name == user.Id);
										}
										if (data.UserList != null)
										{
											data.UserList.RemoveAll(ul => ul.Id == user.Id);
										}
										if (data.Project != null && data.Project.UserCount > 0)
										{
											data.Project.UserCount--;
										}
										if (prjId == _project.Id)
										{
											ListViewItem de = null;
											foreach (ListViewItem city in ListViewPrjUserList)
											{
												if ((city.Tag as TerioUser).Id == user.Id)
												{
													de = city;
													break;
												}
											}
											ListViewPrjUserList.Remove(de);
										}
										break;
									}
								}
							}
						}
						++deleteCount;
					}
				}
				catch (Exception)
				{
					errMsg = Properties.Resources.msg_serverErr_deluser;
				}
				finally
				{
					if (!string.IsNullOrEmpty(errMsg))
						MessageBox.Show(this, errMsg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					foreach (ListViewItem item in delItemList)
					{
						listViewUser.Items.Remove(item);
					}
					listViewUser.EndUpdate();
					listViewUser.Refresh();
					Cursor = Cursors.Default;
					listViewUser.Focus();
					progress.Close();
					Changed = true;
					// ShowID recounts from _userList after the removals.
					ShowID();
				}
			}
		}

		/// <summary>
		/// Rebuilds every row of listViewUser from _userList and records col as the sort column.
		/// order false with a real column adds users from last to first; otherwise list order is
		/// used. The header arrow is redrawn afterwards.
		/// </summary>
		private void ShowList(bool order , int col)
		{
			if (!_redrawUserListView)
			{
				// 表示を更新する必要がない
				return;
			}
			sortCol = col;
			listViewUser.BeginUpdate();
			listViewUser.Items.Clear();
			if (order || col == -1)
			{
				foreach (TerioUser u in _userList)
				{
					var item = new ListViewItem();
					SetListViewItem(u, item);
					listViewUser.Items.Add(item);
					// AddFlag marks a user to select once; it is cleared as the row is built.
					if (u.AddFlag)
					{
						item.Selected = true;
						u.AddFlag = false;
					}
				}
			}
			else
			{
				for (int i = _userList.Count()-1; i >=0; --i)
				{
					var item = new ListViewItem();
					SetListViewItem(_userList[i], item);
					listViewUser.Items.Add(item);
					if (_userList[i].AddFlag)
					{
						item.Selected = true;
						_userList[i].AddFlag = false;
					}
				}
			}
			SetListHeader(order, col);
			listViewUser.EndUpdate();
		}

		/// <summary>
		/// Marks column col with the up or down arrow symbol and resets every other title. For
		/// example, col 1 with order false shows the name title plus the down-arrow resource. col
		/// -1 leaves every title plain.
		/// </summary>
		private void SetListHeader(bool order, int col)
		{
			for (int i = 0; i < listViewUser.Columns.Count; ++i)
			{
				if (col == i)
				{
					if (order)
					{
						listViewUser.Columns[i].Text = _colTitles[i] + " " + Properties.Resources.symbol_BlackTriangleUp;
					}
					else
					{
						listViewUser.Columns[i].Text = _colTitles[i] + " " + Properties.Resources.symbol_BlackTriangleDown;
					}
				}
				else
				{
					listViewUser.Columns[i].Text = _colTitles[i];
				}
			}
		}

		private void listViewUser_DoubleClick(object sender, EventArgs e)
		{
			//ユーザー管理リストのダブルクリック
			ユーザ情報の編集ToolStripMenuItem_Click(sender,e);
		}

		/// <summary>
		/// Edit and delete, in both the menu and the toolbar, are enabled only while a row is
		/// selected.
		/// </summary>
		private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
		{
			if (listViewUser.SelectedItems.Count == 0)
			{
				ユーザー情報の編集ToolStripMenuItem.Enabled = false;
				削除ToolStripMenuItem1.Enabled = false;
				toolStripButtonDelUser.Enabled = false;
				toolStripButtonEditUser.Enabled = false;
				return;
			}
			ユーザー情報の編集ToolStripMenuItem.Enabled = true;
			削除ToolStripMenuItem1.Enabled = true;
			toolStripButtonDelUser.Enabled = true;
			toolStripButtonEditUser.Enabled = true;
		}

		private void ManuSelectAll_Click(object sender, EventArgs e)
		{
			//全て選択ボタン
			for (int i = 0; i < listViewUser.Items.Count; ++i)
			{
				listViewUser.Items[i].Selected = true;
			}
		}

		/// <summary>
		/// Exports _userList to a Shift_JIS CSV file. The header row is built from resources, and
		/// each user becomes one row. Any exception shows a general output error, and the cursor is
		/// always restored.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			//CSV出力ボタン
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = Properties.Resources.csv_dialog_outTitle;
			dlg.Filter = Properties.Resources.csv_dialog_filter;
			dlg.FileName = Properties.Resources.UserInfo;
			dlg.OverwritePrompt = true;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				Cursor = Cursors.WaitCursor;
				Application.DoEvents();

				try
				{
					using (StreamWriter sw = new StreamWriter(dlg.FileName, false, Encoding.GetEncoding("Shift_JIS")))
					{
						string buff = "\"" + Properties.Resources.csv_item_acountId + " \",";
						buff += "\"" + Properties.Resources.csv_item_password + " \",";
						buff += "\"" + Properties.Resources.csv_item_name + " \",";
						buff += "\"" + Properties.Resources.csv_item_kana + " \",";
						buff += "\"" + Properties.Resources.csv_item_mailAdd + " \",";
						buff += "\"" + Properties.Resources.csv_item_post + " \",";
						buff += "\"" + Properties.Resources.csv_item_auth + " \",";
						buff += "\"" + Properties.Resources.csv_item_NewDocRegistMail + " \",";
						buff += "\"" + Properties.Resources.csv_item_DevicePC + " \",";
						buff += "\"" + Properties.Resources.csv_item_DeviceMobile + " \",";
						buff += "\"" + Properties.Resources.csv_item_AvailableTimeLimit + " \",";
                        // The mail-type column appears only when the server reports the
                        // EmailNotification option. The same test guards the data rows, so headers
                        // and fields stay aligned.
                        if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
						{
							buff += "\"" + Properties.Resources.csv_item_DocMailType + " \",";
						}
                        buff += "\"" + Properties.Resources.csv_item_AffiliationProject + " \"";
						
						sw.WriteLine(buff);
						int line = 1;
						foreach (TerioUser u in _userList)
						{
							// Quotes are doubled only in ID, name, kana and mail. Post, authority
							// and project name are written inside quotes as they are.
							buff = "\"" + u.Id.Replace("\"", "\"\"") + "\",";
							// The password column is written as an empty, unquoted field.
							buff += "" + ",";
							buff += "\"" + u.Name.Replace("\"", "\"\"") + "\",";
							buff += "\"" + u.Kana.Replace("\"", "\"\"") + "\",";
							buff += "\"" + u.Mail.Replace("\"", "\"\"") + "\",";
							buff += "\"" + u.Post + "\",";
							// Authorities are joined with commas inside one quoted field.
							buff += "\"" + String.Join(",", u.Authority) + "\",";
							buff += "\"" + u.isEnableUpdateMail.ToString() + "\",";
							buff += "\"" + u.GetDevicePC(u.AccessDeviceLimit) + "\",";
							buff += "\"" + u.GetDeviceMobile(u.AccessDeviceLimit) + "\",";
							try
							{
								// The expiry is written only if it parses exactly as yyyy/MM/dd in
								// the invariant culture; anything else gives an empty quoted
								// field.
								DateTime dt = DateTime.ParseExact(u.ExpirationDate, "yyyy/MM/dd",
									System.Globalization.CultureInfo.InvariantCulture);
								buff += "\"" + u.ExpirationDate + "\",";
							}
							catch
							{
								buff += "\"\",";
							}
                            if (Server.ServerInfo.Instance.FindOption("EmailNotification"))
							{
								// The mail type is written as its integer value.
								buff += "\"" + ((int)u.DocMailType).ToString() + "\",";
							}
                            buff += "\"" + u.ProjectName + "\",";
							
							sw.WriteLine(buff);
							++line;
						}

						string str = String.Format(Properties.Resources.csv_dialog_output, dlg.FileName);
						MessageBox.Show(this, str, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
					}
				}
				catch
				{
					MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			dlg.Dispose();
		}

		private void button8_Click(object sender, EventArgs e)
		{
			//CSVファイル読み込みボタン
			OpenLoadCsv(CsvMode.append);
		}

		private void toolStripButtonAddUser_Click(object sender, EventArgs e)
		{
			//ユーザー追加ボタン
			AddUser();
		}

		private void toolStripButtonDelUser_Click(object sender, EventArgs e)
		{
			// ユーザー削除
			DeleteUser();
		}

		/// <summary>
		/// Runs the search dialog and filters _userList by case-insensitive substring on every
		/// non-blank text field, plus the checked authorities. Matches go into the result list,
		/// which is docked below the main list on the first search.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (_searchForm.ShowDialog(this) == DialogResult.OK)
			{
				_searchResult.Clear();

				var auth = new List<string>();
				// Checkbox indexes 0 to 4 map to TS0, TS0P, TS0E, TS1 and TS2.
				if (_searchForm.checkedListBoxAuth.GetItemChecked(0))
				{
					auth.Add("TS0");
				}
				if (_searchForm.checkedListBoxAuth.GetItemChecked(1))
				{
					auth.Add("TS0P");
				}
				if (_searchForm.checkedListBoxAuth.GetItemChecked(2))
				{
					auth.Add("TS0E");
				}
				if (_searchForm.checkedListBoxAuth.GetItemChecked(3))
				{
					auth.Add("TS1");
				}
				if (_searchForm.checkedListBoxAuth.GetItemChecked(4))
				{
					auth.Add("TS2");
				}
				// Index 5 is read as TS2P only when the domain allows printing. The last item is
				// always read as TS6, whatever its index.
				if (Class_fuc._WebApi.Domain.HasPossibleToPrint() == true)
				{
					if (_searchForm.checkedListBoxAuth.GetItemChecked(5))
					{
						auth.Add("TS2P");
					}
				}
				if (_searchForm.checkedListBoxAuth.GetItemChecked(_searchForm.checkedListBoxAuth.Items.Count - 1))
				{
					auth.Add("TS6");
				}

				// Nothing is searched when every text is blank, no authority is checked and the
				// project ID is empty. With a non-empty project ID and no criteria, every user
				// matches.
				if (_searchForm.textBoxId.Text.Trim() == ""
					&& _searchForm.textBoxName.Text.Trim() == ""
					&& _searchForm.textBoxKana.Text.Trim() == ""
					&& _searchForm.textBoxPost.Text.Trim() == ""
					&& _searchForm.textBoxMail.Text.Trim() == ""
					&& _project.Id == ""
					&& auth.Count == 0
					)
				{
					return;
				}
				bool match_f;
				// All non-blank criteria must match: a user fails as soon as one field lacks its
				// substring. The authority test is delegated to IsAuthority.
				foreach (TerioUser user in _userList)
				{
					match_f = true;
					if (_searchForm.textBoxId.Text.Trim() != "" 
						&& user.Id.IndexOf(_searchForm.textBoxId.Text.Trim(),StringComparison.OrdinalIgnoreCase) < 0)
					{
						match_f = false;
					}
					if (match_f && _searchForm.textBoxName.Text.Trim() != ""
						&& user.Name.IndexOf(_searchForm.textBoxName.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
					{
						match_f = false;
					}
					if (match_f && _searchForm.textBoxKana.Text.Trim() != ""
						&& user.Kana.IndexOf(_searchForm.textBoxKana.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
					{
						match_f = false;
					}
					if (match_f && _searchForm.textBoxPost.Text.Trim() != ""
						&& user.Post.IndexOf(_searchForm.textBoxPost.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
					{
						match_f = false;
					}
					if (match_f && _searchForm.textBoxMail.Text.Trim() != ""
						&& user.Mail.IndexOf(_searchForm.textBoxMail.Text.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
					{
						match_f = false;
					}
					if(match_f && auth.Count != 0 && !user.IsAuthority(auth))
					{
						match_f = false;
					}

					if (match_f)
					{
						_searchResult.Add(user);
					}
				}
				listViewSearchResult.Items.Clear();
				foreach (var user in _searchResult)
				{
					var item = new ListViewItem();
					SetListViewItem(user, item);
					item.Tag = user;
					listViewSearchResult.Items.Add(item);
				}
				// On the first search, the split container fills the client area minus 35 pixels
				// for the bottom buttons, and the main list panel moves into its top pane.
				// Example: a client height of 437 gives 402, and the splitter sits at 402 * 3 / 4
				// = 301.
				if (!splitContainerSearch.Visible)
				{
					splitContainerSearch.Top = 0;
					splitContainerSearch.Left = 0;
					splitContainerSearch.Width = ClientSize.Width;
					splitContainerSearch.Height = ClientSize.Height - (35);
					splitContainerSearch.SplitterDistance = splitContainerSearch.Height * 3 / 4;
					panelList.Parent = splitContainerSearch.Panel1;
					panelList.Dock = DockStyle.Fill;
					splitContainerSearch.Visible = true;
				}
			}
		}

		/// <summary>
		/// Only clears the rows; the pane stays visible.
		/// </summary>
		private void MenuClearSearchArea_Click(object sender, EventArgs e)
		{
			listViewSearchResult.Items.Clear();
		}

		/// <summary>
		/// Returns the list panel to the form, filling the client area above the 35-pixel button
		/// row, and hides the search pane.
		/// </summary>
		private void MenuCloseSearchArea_Click(object sender, EventArgs e)
		{
			splitContainerSearch.Visible = false;
			panelList.Dock = DockStyle.Top;
			panelList.Anchor = (AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top);
			panelList.Parent = this;
			panelList.Top = 0;
			panelList.Left = 0;
			panelList.Width = ClientSize.Width;
			panelList.Height = ClientSize.Height - (35);
		}

		/// <summary>
		/// Restores the saved position, size and column widths, then attaches a sorter with 9
		/// column modes, one per listViewUser column.
		/// </summary>
		private void FormAdminUser_Load(object sender, EventArgs e)
		{
			{
				var savepos = Location;
				Location = Properties.Settings.Default.AdminUserTs0pLocation;
				ClientSize = Properties.Settings.Default.AdminUserTs0pClientSize;
				columnId.Width = Properties.Settings.Default.AdminUserTs0pCoumnIdWidth;
				columnName.Width = Properties.Settings.Default.AdminUserTs0pCoumnNameWidth;
				columnKana.Width = Properties.Settings.Default.AdminUserTs0pCoumnKanaWidth;
				columnMail.Width = Properties.Settings.Default.AdminUserTs0pCoumnMailWidth;
				columnAutho.Width = Properties.Settings.Default.AdminUserTs0pCoumnAuthWidth;
				columnPost.Width = Properties.Settings.Default.AdminUserTs0pCoumnPostWidth;
				columnLimit.Width = Properties.Settings.Default.AdminUserTs0pCoumnLimitWidth;
				columnAccessLog.Width = Properties.Settings.Default.AdminUserTs0pCoumnAccessLogWidth;
				columnLimit.Width = Properties.Settings.Default.AdminUserTs0pCoumnLimitWidth;
				columnProject.Width = Properties.Settings.Default.AdminUserTs0pCoumnProjectWidth;

				columnHeaderSearchId.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchId;
				columnHeaderSearchName.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchName;
				columnHeaderSearchKana.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchKana;
				columnHeaderSearchMail.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchMail;
				columnHeaderSearchAuth.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchAuth;
				columnHeaderSearchPost.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchPost;
				columnHeaderSearchAccessLog.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchAccessLogWidth;
				columnHeaderSearchLimit.Width = Properties.Settings.Default.AdminUserTs0pCoumnSearchLimitWidth;

				// A saved position that does not intersect the working area is discarded for the
				// centered start position.
				if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
				{
					this.Location = savepos;
				}
			}
			userSorter = new ListViewItemComparer();
			userSorter.ColumnModes = new ListViewItemComparer.ComparerMode[9];
			listViewUser.ListViewItemSorter = userSorter;
		}

		/// <summary>
		/// Creates the search dialog with a single disabled "not selected" project entry. It copies
		/// last sign-in times from the server onto the matching users by ID, then draws the list
		/// and the capacity label.
		/// </summary>
		private void FormAdminUser_Shown(object sender, EventArgs e)
		{
			{
				_searchForm = new SearchUser();
				_searchForm.comboBoxProject.Items.Add(Properties.Resources.notSelected);
				_searchForm.comboBoxProject.Enabled = false;
				_searchForm.comboBoxProject.SelectedIndex = 0;

				List<TerioUser> cu = new List<TerioUser>();
				// If the sign-in call fails, the users keep whatever LastSignIn they already had.
				if (_webApi.GetUserLastSignIn("" , cu).NoError())
				{
					foreach ( TerioUser user in _userList)
					{
						var u = cu.Find(x => x.Id == user.Id);

						if (u != null)
						{
							user.LastSignIn = u.LastSignIn;
						}
					}
				}
				ShowList(true,-1);
				ShowID();	//利用者ID作成数を表示する
			}
		}


		/// <summary>
		/// Selects the listViewUser row whose user ID matches the clicked result and deselects all
		/// others. It reads SelectedItems[0], so a result must be selected; the result list allows
		/// only one.
		/// </summary>
		private void listViewSearchResult_Click(object sender, EventArgs e)
		{
			TerioUser user = listViewSearchResult.SelectedItems[0].Tag as TerioUser;
			foreach (ListViewItem item in listViewUser.Items)
			{
				if ((item.Tag as TerioUser).Id == user.Id)
				{
					item.Selected = true;
				}
				else
				{
					item.Selected = false;
				}
			}
		}

		/// <summary>
		/// Depth-first search returning the first node whose TreeData section ID equals secId, or
		/// null. Every node's Tag must be a TreeData.
		/// </summary>
		private TreeNode ScanTreeSectionId(TreeNodeCollection nodes, string secId)
		{
			foreach (TreeNode node in nodes)
			{
				if ((node.Tag as TreeData).Section.Id == secId)
				{
					return node;
				}
				var ret = ScanTreeSectionId(node.Nodes, secId);
				if (ret != null)
				{
					return ret;
				}
			}
			return null;
		}
		/// <summary>
		/// Keeps the toolbar edit and delete buttons in step with the selection.
		/// </summary>
		private void listViewUser_SelectedIndexChanged(object sender, EventArgs e)
		{
			toolStripButtonEditUser.Enabled = toolStripButtonDelUser.Enabled = (listViewUser.SelectedItems.Count > 0);

		}

		/// <summary>
		/// Sorts by the clicked column and moves the arrow. Clicking the same column toggles its
		/// flag. Clicking a new column gives it the old column's flag and resets the old one to
		/// true. Example: column 2 descending, then a click on 4, makes 4 descending and 2
		/// ascending again.
		/// </summary>
		private void listViewUser_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			int oldCol = userSorter.Column;
			userSorter.Column = e.Column;
			listViewUser.Sort();
			if (oldCol == e.Column)
			{
				_colOrder[e.Column] = !_colOrder[e.Column];

			}
			else
			{
				_colOrder[e.Column] = _colOrder[oldCol];
				_colOrder[oldCol] = true;
			}
			SetListHeader(_colOrder[e.Column], e.Column);
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Saves the window position, size and all column widths so the Load handler can restore
		/// them.
		/// </summary>
		private void FormAdminUser_FormClosing(object sender, FormClosingEventArgs e)
		{
			Properties.Settings.Default.AdminUserTs0pLocation = Location;
			Properties.Settings.Default.AdminUserTs0pClientSize = ClientSize;
			Properties.Settings.Default.AdminUserTs0pCoumnIdWidth = columnId.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnNameWidth = columnName.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnKanaWidth = columnKana.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnMailWidth = columnMail.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnPostWidth = columnPost.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnAuthWidth = columnAutho.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnLimitWidth = columnLimit.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnAccessLogWidth = columnAccessLog.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnLimitWidth = columnLimit.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnProjectWidth = columnProject.Width;

			Properties.Settings.Default.AdminUserTs0pCoumnSearchId = columnHeaderSearchId.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchName = columnHeaderSearchName.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchKana = columnHeaderSearchKana.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchMail = columnHeaderSearchMail.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchAuth = columnHeaderSearchAuth.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchPost = columnHeaderSearchPost.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchAccessLogWidth = columnHeaderSearchAccessLog.Width;
			Properties.Settings.Default.AdminUserTs0pCoumnSearchLimitWidth = columnHeaderSearchLimit.Width;
			Properties.Settings.Default.Save();
		}

		private void toolStripButtonUserEdit_Click(object sender, EventArgs e)
		{
			//編集ボタン
			EditUser();
		}

		private void buttonModifyCsvUser_Click(object sender, EventArgs e)
		{
			//ユーザー情報一括設定ボタン
			OpenLoadCsv(CsvMode.modify);
		}

		/// <summary>
		/// Runs the CSV import dialog in append or modify mode, giving it the shared lists and the
		/// remaining capacity. When anything changed, it redraws the list and refreshes the domain
		/// information and the label.
		/// </summary>
		private void OpenLoadCsv(CsvMode mode )
		{
			var dlg = new OpenFileDialog();
			dlg.Title = Properties.Resources.csv_dialog_inTitle;
			dlg.Filter = Properties.Resources.csv_dialog_filter;
			dlg.FileName = "";

			var form = new FormLoadCsv(mode) { UserList = _userList, AlluserList = AllUserList,WebApi = _webApi ,ModeTS0P = true};

			// ShowID refreshes _projectAvailbleCount first. Example: with 20 users and 5 IDs free,
			// AccountMax is 25 and AccountUsed is 20.
			ShowID();

			form.AccountMax = _projectAvailbleCount + _userList.Count();
			form.AccountUsed = _userList.Count();
			form.selectProjectID = _project.Id;
			bool change_flg = false;
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				change_flg = true;
			}
			// A cancelled import that still changed something counts as a change.
			if (form.Changed)
			{
				change_flg = true;
			}
			if (change_flg == true)
			{
				Application.DoEvents();
				Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
				progress.Show(this);
				progress.Title = Properties.Resources.ApplicationTitle;
				// After an append, the list is redrawn in list order. After a modify, the current
				// sort column and direction are kept.
				if (mode == CsvMode.append)
				{
					progress.Message = Properties.Resources.DuringRegUser;
					ShowList(true,-1);
				}
				else
				{
					progress.Message = Properties.Resources.DuringEditUser;
					if (sortCol == -1)
					{
						ShowList(true,-1);
					}
					else
					{
						ShowList(_colOrder[sortCol], sortCol);
					}
				}
				Changed = true;
				_webApi.GetDomainInfo();
				ShowID();
				progress.Close();
			}
			form.Dispose();
			listViewUser.Focus();
		}

		/// <summary>
		/// Disposes the designer component container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out all controls and wires their events: the close, CSV add, search and
		/// CSV export buttons go to button7_Click, button8_Click, button1_Click and button2_Click.
		/// listViewUser gets its nine columns here in the order SetListViewItem fills them.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdminUserTs0p));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.所属の追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.所属名の変更ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ユーザーの追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ユーザー情報の編集ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonAddCsvUser = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonCsvOut = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.listViewSearchResult = new DalroVik.ListViewNF();
            this.columnHeaderSearchId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchKana = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchMail = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchAuth = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchPost = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchAccessLog = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSearchLimit = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuClearSearchArea = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCloseSearchArea = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewUser = new DalroVik.ListViewNF();
            this.columnId = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnKana = new System.Windows.Forms.ColumnHeader();
            this.columnMail = new System.Windows.Forms.ColumnHeader();
            this.columnAutho = new System.Windows.Forms.ColumnHeader();
            this.columnPost = new System.Windows.Forms.ColumnHeader();
            this.columnAccessLog = new System.Windows.Forms.ColumnHeader();
            this.columnLimit = new System.Windows.Forms.ColumnHeader();
            this.buttonModifyCsvUser = new System.Windows.Forms.Button();
            this.splitContainerSearch = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEditUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddUser = new System.Windows.Forms.ToolStripButton();
            this.IdCount = new System.Windows.Forms.ToolStripLabel();
            this.panelList = new System.Windows.Forms.Panel();
            this.columnProject = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSearch)).BeginInit();
            this.splitContainerSearch.Panel2.SuspendLayout();
            this.splitContainerSearch.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.所属の追加ToolStripMenuItem,
            this.所属名の変更ToolStripMenuItem,
            this.削除ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(217, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 所属の追加ToolStripMenuItem
            // 
            this.所属の追加ToolStripMenuItem.Name = "所属の追加ToolStripMenuItem";
            this.所属の追加ToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.所属の追加ToolStripMenuItem.Text = "ユーザー管理グループの作成";
            // 
            // 所属名の変更ToolStripMenuItem
            // 
            this.所属名の変更ToolStripMenuItem.Name = "所属名の変更ToolStripMenuItem";
            this.所属名の変更ToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.所属名の変更ToolStripMenuItem.Text = "ユーザー管理グループ名の変更";
            // 
            // 削除ToolStripMenuItem
            // 
            this.削除ToolStripMenuItem.Name = "削除ToolStripMenuItem";
            this.削除ToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.削除ToolStripMenuItem.Text = "ユーザー管理グループの削除";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ユーザーの追加ToolStripMenuItem,
            this.ユーザー情報の編集ToolStripMenuItem,
            this.ManuSelectAll,
            this.削除ToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(169, 92);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // ユーザーの追加ToolStripMenuItem
            // 
            this.ユーザーの追加ToolStripMenuItem.Name = "ユーザーの追加ToolStripMenuItem";
            this.ユーザーの追加ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ユーザーの追加ToolStripMenuItem.Text = "ユーザーの追加";
            this.ユーザーの追加ToolStripMenuItem.Click += new System.EventHandler(this.ユーザの追加ToolStripMenuItem_Click);
            // 
            // ユーザー情報の編集ToolStripMenuItem
            // 
            this.ユーザー情報の編集ToolStripMenuItem.Name = "ユーザー情報の編集ToolStripMenuItem";
            this.ユーザー情報の編集ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ユーザー情報の編集ToolStripMenuItem.Text = "ユーザー情報の編集";
            this.ユーザー情報の編集ToolStripMenuItem.Click += new System.EventHandler(this.ユーザ情報の編集ToolStripMenuItem_Click);
            // 
            // ManuSelectAll
            // 
            this.ManuSelectAll.Name = "ManuSelectAll";
            this.ManuSelectAll.Size = new System.Drawing.Size(168, 22);
            this.ManuSelectAll.Text = "全て選択";
            this.ManuSelectAll.Click += new System.EventHandler(this.ManuSelectAll_Click);
            // 
            // 削除ToolStripMenuItem1
            // 
            this.削除ToolStripMenuItem1.Name = "削除ToolStripMenuItem1";
            this.削除ToolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
            this.削除ToolStripMenuItem1.Text = "ユーザーの削除";
            this.削除ToolStripMenuItem1.Click += new System.EventHandler(this.削除ToolStripMenuItem1_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(690, 409);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 40;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.button7_Click);
            // 
            // buttonAddCsvUser
            // 
            this.buttonAddCsvUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddCsvUser.Location = new System.Drawing.Point(6, 408);
            this.buttonAddCsvUser.Name = "buttonAddCsvUser";
            this.buttonAddCsvUser.Size = new System.Drawing.Size(176, 23);
            this.buttonAddCsvUser.TabIndex = 5;
            this.buttonAddCsvUser.Text = "新規ユーザーの一括登録";
            this.toolTip1.SetToolTip(this.buttonAddCsvUser, "CSVファイルからユーザーを新規に登録します。");
            this.buttonAddCsvUser.UseVisualStyleBackColor = true;
            this.buttonAddCsvUser.Click += new System.EventHandler(this.button8_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSearch.Location = new System.Drawing.Point(484, 409);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 30;
            this.buttonSearch.Text = "検索";
            this.toolTip1.SetToolTip(this.buttonSearch, "任意のキーワードでユーザーの検索を行います。");
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonCsvOut
            // 
            this.buttonCsvOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCsvOut.Location = new System.Drawing.Point(403, 409);
            this.buttonCsvOut.Name = "buttonCsvOut";
            this.buttonCsvOut.Size = new System.Drawing.Size(75, 23);
            this.buttonCsvOut.TabIndex = 20;
            this.buttonCsvOut.Text = "CSV出力";
            this.toolTip1.SetToolTip(this.buttonCsvOut, "ユーザー一覧をCSVファイルに出力します。");
            this.buttonCsvOut.UseVisualStyleBackColor = true;
            this.buttonCsvOut.Click += new System.EventHandler(this.button2_Click);
            // 
            // listViewSearchResult
            // 
            this.listViewSearchResult.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewSearchResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSearchResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSearchId,
            this.columnHeaderSearchName,
            this.columnHeaderSearchKana,
            this.columnHeaderSearchMail,
            this.columnHeaderSearchAuth,
            this.columnHeaderSearchPost,
            this.columnHeaderSearchAccessLog,
            this.columnHeaderSearchLimit});
            this.listViewSearchResult.ContextMenuStrip = this.contextMenuStrip3;
            this.listViewSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSearchResult.FullRowSelect = true;
            this.listViewSearchResult.GridLines = true;
            this.listViewSearchResult.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewSearchResult.HideSelection = false;
            this.listViewSearchResult.Location = new System.Drawing.Point(3, 3);
            this.listViewSearchResult.MultiSelect = false;
            this.listViewSearchResult.Name = "listViewSearchResult";
            this.listViewSearchResult.Size = new System.Drawing.Size(263, 45);
            this.listViewSearchResult.TabIndex = 2;
            this.toolTip1.SetToolTip(this.listViewSearchResult, "検索結果のリスト");
            this.listViewSearchResult.UseCompatibleStateImageBehavior = false;
            this.listViewSearchResult.View = System.Windows.Forms.View.Details;
            this.listViewSearchResult.Click += new System.EventHandler(this.listViewSearchResult_Click);
            // 
            // columnHeaderSearchId
            // 
            this.columnHeaderSearchId.Text = "ユーザーID";
            this.columnHeaderSearchId.Width = 100;
            // 
            // columnHeaderSearchName
            // 
            this.columnHeaderSearchName.Text = "ユーザー名";
            this.columnHeaderSearchName.Width = 120;
            // 
            // columnHeaderSearchKana
            // 
            this.columnHeaderSearchKana.Text = "氏名カナ";
            this.columnHeaderSearchKana.Width = 100;
            // 
            // columnHeaderSearchMail
            // 
            this.columnHeaderSearchMail.Text = "電子メールアドレス";
            this.columnHeaderSearchMail.Width = 100;
            // 
            // columnHeaderSearchAuth
            // 
            this.columnHeaderSearchAuth.Text = "利用者権限";
            this.columnHeaderSearchAuth.Width = 80;
            // 
            // columnHeaderSearchPost
            // 
            this.columnHeaderSearchPost.Text = "役職";
            this.columnHeaderSearchPost.Width = 80;
            // 
            // columnHeaderSearchAccessLog
            // 
            this.columnHeaderSearchAccessLog.Text = "最終サインイン";
            // 
            // columnHeaderSearchLimit
            // 
            this.columnHeaderSearchLimit.Text = "有効期限";
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuClearSearchArea,
            this.MenuCloseSearchArea});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(188, 48);
            // 
            // MenuClearSearchArea
            // 
            this.MenuClearSearchArea.Name = "MenuClearSearchArea";
            this.MenuClearSearchArea.Size = new System.Drawing.Size(187, 22);
            this.MenuClearSearchArea.Text = "検索結果をクリア";
            this.MenuClearSearchArea.Click += new System.EventHandler(this.MenuClearSearchArea_Click);
            // 
            // MenuCloseSearchArea
            // 
            this.MenuCloseSearchArea.Name = "MenuCloseSearchArea";
            this.MenuCloseSearchArea.Size = new System.Drawing.Size(187, 22);
            this.MenuCloseSearchArea.Text = "検索結果エリアを閉じる";
            this.MenuCloseSearchArea.Click += new System.EventHandler(this.MenuCloseSearchArea_Click);
            // 
            // listViewUser
            // 
            this.listViewUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnId,
            this.columnName,
            this.columnKana,
            this.columnMail,
            this.columnAutho,
            this.columnPost,
            this.columnAccessLog,
            this.columnLimit,
            this.columnProject});
            this.listViewUser.ContextMenuStrip = this.contextMenuStrip2;
            this.listViewUser.FullRowSelect = true;
            this.listViewUser.GridLines = true;
            this.listViewUser.HideSelection = false;
            this.listViewUser.Location = new System.Drawing.Point(0, 38);
            this.listViewUser.Name = "listViewUser";
            this.listViewUser.Size = new System.Drawing.Size(775, 363);
            this.listViewUser.TabIndex = 1;
            this.toolTip1.SetToolTip(this.listViewUser, "ユーザ管理グループごとの登録ユーザのリストです。");
            this.listViewUser.UseCompatibleStateImageBehavior = false;
            this.listViewUser.View = System.Windows.Forms.View.Details;
            this.listViewUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUser_ColumnClick);
            this.listViewUser.SelectedIndexChanged += new System.EventHandler(this.listViewUser_SelectedIndexChanged);
            this.listViewUser.DoubleClick += new System.EventHandler(this.listViewUser_DoubleClick);
            // 
            // columnId
            // 
            this.columnId.Text = "ユーザーID";
            this.columnId.Width = 204;
            // 
            // columnName
            // 
            this.columnName.Text = "ユーザー名";
            this.columnName.Width = 120;
            // 
            // columnKana
            // 
            this.columnKana.Text = "氏名カナ";
            // 
            // columnMail
            // 
            this.columnMail.Text = "電子メールアドレス";
            this.columnMail.Width = 108;
            // 
            // columnAutho
            // 
            this.columnAutho.Text = "利用者権限";
            // 
            // columnPost
            // 
            this.columnPost.Text = "利用者役職";
            // 
            // columnAccessLog
            // 
            this.columnAccessLog.Text = "最終サインイン";
            // 
            // columnLimit
            // 
            this.columnLimit.Text = "有効期限";
            this.columnLimit.Width = 100;
            // 
            // buttonModifyCsvUser
            // 
            this.buttonModifyCsvUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonModifyCsvUser.Location = new System.Drawing.Point(187, 408);
            this.buttonModifyCsvUser.Name = "buttonModifyCsvUser";
            this.buttonModifyCsvUser.Size = new System.Drawing.Size(210, 23);
            this.buttonModifyCsvUser.TabIndex = 10;
            this.buttonModifyCsvUser.Text = "既存ユーザーの一括修正";
            this.toolTip1.SetToolTip(this.buttonModifyCsvUser, "CSVファイルから既存ユーザーを一括して修正します。");
            this.buttonModifyCsvUser.UseVisualStyleBackColor = true;
            this.buttonModifyCsvUser.Click += new System.EventHandler(this.buttonModifyCsvUser_Click);
            // 
            // splitContainerSearch
            // 
            this.splitContainerSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerSearch.Location = new System.Drawing.Point(382, 269);
            this.splitContainerSearch.Name = "splitContainerSearch";
            this.splitContainerSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerSearch.Panel2
            // 
            this.splitContainerSearch.Panel2.Controls.Add(this.tabControl1);
            this.splitContainerSearch.Size = new System.Drawing.Size(277, 156);
            this.splitContainerSearch.SplitterDistance = 75;
            this.splitContainerSearch.TabIndex = 5;
            this.splitContainerSearch.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(277, 77);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listViewSearchResult);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(269, 51);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "検索結果";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.CanOverflow = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelName,
            this.toolStripSeparator2,
            this.toolStripButtonEditUser,
            this.toolStripButtonDelUser,
            this.toolStripButtonAddUser,
            this.IdCount});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(778, 34);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabelName
            // 
            this.toolStripLabelName.Name = "toolStripLabelName";
            this.toolStripLabelName.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabelName.Size = new System.Drawing.Size(86, 31);
            this.toolStripLabelName.Text = "パートナーユーザー";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 34);
            // 
            // toolStripButtonEditUser
            // 
            this.toolStripButtonEditUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonEditUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonEditUser.Enabled = false;
            this.toolStripButtonEditUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditUser.Name = "toolStripButtonEditUser";
            this.toolStripButtonEditUser.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonEditUser.Size = new System.Drawing.Size(35, 31);
            this.toolStripButtonEditUser.Text = "編集";
            this.toolStripButtonEditUser.Click += new System.EventHandler(this.toolStripButtonUserEdit_Click);
            // 
            // toolStripButtonDelUser
            // 
            this.toolStripButtonDelUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonDelUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelUser.Enabled = false;
            this.toolStripButtonDelUser.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelUser.Image")));
            this.toolStripButtonDelUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelUser.Name = "toolStripButtonDelUser";
            this.toolStripButtonDelUser.Size = new System.Drawing.Size(35, 31);
            this.toolStripButtonDelUser.Text = "削除";
            this.toolStripButtonDelUser.Click += new System.EventHandler(this.toolStripButtonDelUser_Click);
            // 
            // toolStripButtonAddUser
            // 
            this.toolStripButtonAddUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonAddUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddUser.Name = "toolStripButtonAddUser";
            this.toolStripButtonAddUser.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonAddUser.Size = new System.Drawing.Size(81, 31);
            this.toolStripButtonAddUser.Text = "ユーザーの追加";
            this.toolStripButtonAddUser.Click += new System.EventHandler(this.toolStripButtonAddUser_Click);
            // 
            // IdCount
            // 
            this.IdCount.Name = "IdCount";
            this.IdCount.Size = new System.Drawing.Size(49, 31);
            this.IdCount.Text = "IdCount";
            this.IdCount.Visible = false;
            // 
            // panelList
            // 
            this.panelList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelList.Controls.Add(this.listViewUser);
            this.panelList.Controls.Add(this.toolStrip2);
            this.panelList.Location = new System.Drawing.Point(0, 0);
            this.panelList.Name = "panelList";
            this.panelList.Size = new System.Drawing.Size(778, 403);
            this.panelList.TabIndex = 0;
            // 
            // columnProject
            // 
            this.columnProject.Text = "所属プロジェクト";
            this.columnProject.Width = 200;
            // 
            // FormAdminUserTs0p
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 437);
            this.Controls.Add(this.buttonModifyCsvUser);
            this.Controls.Add(this.splitContainerSearch);
            this.Controls.Add(this.buttonCsvOut);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.buttonAddCsvUser);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.panelList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdminUserTs0p";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "パートナーユーザーの管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAdminUser_FormClosing);
            this.Load += new System.EventHandler(this.FormAdminUser_Load);
            this.Shown += new System.EventHandler(this.FormAdminUser_Shown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.splitContainerSearch.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSearch)).EndInit();
            this.splitContainerSearch.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelList.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Holds the tooltip and context menus, which Dispose releases.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonAddCsvUser;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 所属の追加ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 所属名の変更ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
		private System.Windows.Forms.ToolStripMenuItem ユーザーの追加ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ユーザー情報の編集ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem1;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.Button buttonCsvOut;
		private System.Windows.Forms.ToolStripMenuItem ManuSelectAll;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripLabel toolStripLabelName;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddUser;
		private System.Windows.Forms.ToolStripButton toolStripButtonDelUser;
		private System.Windows.Forms.SplitContainer splitContainerSearch;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchId;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchName;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchKana;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchMail;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchAuth;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchPost;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
		private System.Windows.Forms.ToolStripMenuItem MenuClearSearchArea;
		private System.Windows.Forms.ToolStripMenuItem MenuCloseSearchArea;
        /// <summary>
        /// Both the main list and the search-result list use ListViewNF.
        /// </summary>
        private ListViewNF listViewUser;
        private System.Windows.Forms.ColumnHeader columnId;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnKana;
        private System.Windows.Forms.ColumnHeader columnMail;
        private System.Windows.Forms.ColumnHeader columnAutho;
        private System.Windows.Forms.ColumnHeader columnPost;
        private ListViewNF listViewSearchResult;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ToolStripButton toolStripButtonEditUser;
		private System.Windows.Forms.ToolStripLabel IdCount;
		private System.Windows.Forms.ColumnHeader columnLimit;
		private System.Windows.Forms.Panel panelList;
		private System.Windows.Forms.Button buttonModifyCsvUser;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchAccessLog;
        private System.Windows.Forms.ColumnHeader columnHeaderSearchLimit;
        private System.Windows.Forms.ColumnHeader columnAccessLog;
        private System.Windows.Forms.ColumnHeader columnProject;
	}
}
