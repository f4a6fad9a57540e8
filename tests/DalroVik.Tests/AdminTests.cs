/*
 * Drives the administration windows as the main window would open them, then checks what they
 * showed and what the server, the settings or the written files hold afterwards. Covered areas are
 * CSV user import and export, project and user management, environment settings, usage statistics,
 * the last sign-in list, notices, project limits, CAD compatibility, mail delivery, partner users
 * and the DWG warning log. Controls and handlers are reached by name through Ui, and each test
 * reads its result from them. Modal windows are driven by callbacks registered per form type on a
 * Dialogs instance before ShowDialog blocks, and the messages it records in Texts are compared in
 * order. Paths queued on Dialogs.Files before a save or open click are where those files go,
 * inside a per-instance temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DalroVik.Properties;
using TCWebAPI;
using WebAPI;
using Xunit;

namespace DalroVik.Tests
{
    /// <summary>
    /// The administration and settings screens, driven as the main window opens them, against
    /// the stand-in server; then the rules they rest on.
    /// </summary>
    [Collection("cloud")]
    public class AdminTests : IDisposable
    {
        /// <summary>
        /// Shared through the "cloud" collection, so xUnit gives every test here the same fixture
        /// and does not run these tests in parallel with each other; data one test creates on the
        /// server stays visible to the next.
        /// </summary>
        readonly CloudFixture cloud;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and no
        /// leftovers from another.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "admin_" + Guid.NewGuid().ToString("N"));

        public AdminTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            // Created before any test queues a path inside it for a save dialog or writes a CSV
            // there.
            Directory.CreateDirectory(tmp);
        }

        public void Dispose()
        {
            // Cleanup swallows every exception, for example a file still held open, so deleting
            // the folder cannot fail a test.
            try { Directory.Delete(tmp, true); } catch { }
        }

        /// <summary>
        /// Six hex characters of a new GUID after the prefix, e.g. "imp" plus six characters. Ids
        /// and group names therefore differ between tests that share the one fixture's server data.
        /// </summary>
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 6);

        // A user CSV as the export writes it: id, password, name, kana, mail, post, authority, then group
        // (if not given: none), new-document mail, PC and mobile devices, expiration.
        string Csv(params string[][] rows)
        {
            // The header uses the same resource strings as the export, twelve columns in all, so
            // the import can match each column by its name.
            string[] head = { Resources.csv_item_acountId, Resources.csv_item_password, Resources.csv_item_name, Resources.csv_item_kana,
                Resources.csv_item_mailAdd, Resources.csv_item_post, Resources.csv_item_auth, Resources.csv_item_GroupName,
                Resources.csv_item_NewDocRegistMail, Resources.csv_item_DevicePC, Resources.csv_item_DeviceMobile, Resources.csv_item_AvailableTimeLimit };
            string path = Path.Combine(tmp, Unique("u") + ".csv");
            // The five defaults cover group, new-document mail, PC, mobile and expiration; Skip
            // drops those a row already gives. A 7-value row skips 0 and gains all five, and an
            // 8-value row with a group skips 1 and gains "1","1","1","". Both end at 12 cells.
            var lines = rows.Select(r => r.Concat(new[] { "", "1", "1", "1", "" }.Skip(r.Length - 7)).ToArray());
            // Every cell is wrapped in double quotes with no escaping, cells are joined by commas,
            // and the file is written in Shift_JIS.
            File.WriteAllLines(path, new[] { head }.Concat(lines).Select(r => string.Join(",", r.Select(c => "\"" + c + "\""))), Encoding.GetEncoding("Shift_JIS"));
            return path;
        }

        /// <summary>Project management on project A with the server's data loaded, as the settings menu opens it.</summary>
        static FormPrjUser ProjectManagement()
        {
            // Uses the same Class_fuc._WebApi the tests later query. LoadServerData runs before
            // the form is shown so its trees already hold the server's projects and groups.
            var frm = new FormPrjUser { UsedProjectId = Cloud.ProjectId(Cloud.ProjectA), WebApi = Class_fuc._WebApi };
            frm.LoadServerData();
            return frm;
        }

        /// <summary>Runs the user management's CSV import (new or modify) on a file in the user management
        /// dialog, modal as the main window opens it; the handler sees the import form, then after the dialog.</summary>
        static void ImportCsv(string csv, string handler, Action<FormLoadCsv> onForm, Dialogs d, Action<FormAdminUser> after = null)
        {
            // The form is disposed only after its modal loop ends, which happens when the
            // registered handler calls Close.
            using (var admin = new FormAdminUser { WebApi = Class_fuc._WebApi })
            {
                admin.LoadServerData();
                // Queued before the dialog opens so the file picker that the import handler opens
                // receives this CSV path.
                d.Files.Enqueue(csv);
                d.On(onForm);
                // Registered before ShowDialog because ShowDialog blocks. The handler clicks the
                // named import handler (button8_Click in these tests), lets after read the
                // refreshed form, then closes it to end the modal loop.
                d.On<FormAdminUser>(f => { Ui.Click(f, handler); after?.Invoke(f); f.Close(); });
                admin.ShowDialog();
            }
        }

        /// <summary>
        /// Returns one status string per grid row, read from the column whose index the form holds
        /// in COL_ERROR. Convert.ToString turns a null cell into "", so an empty string means the
        /// row had no error.
        /// </summary>
        static List<string> Statuses(FormLoadCsv f)
        {
            var grid = Ui.Field<DataGridView>(f, "GridUser");
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[Ui.Field<int>(f, "COL_ERROR")].Value)).ToList();
        }

        // ---- CSV import of users ----

        [Fact]
        public void CsvImport_RegistersTheFilesUsers()
        {
            Cloud.SignIn(cloud);
            string id = Unique("imp") + "@admin", group = Unique("Imp");
            List<string> shown = null;
            using (var d = new Dialogs())
            {
                // One row with a group given, so the padding adds four default cells. The import
                // form's handler presses OK. The after callback finds the group's node anywhere in
                // the section tree and reads the ids of the users attached to its TreeData.
                ImportCsv(Csv(new[] { id, "pass1234x", "Imported", "", "imp@example.com", "", "TS1", group }), "button8_Click",
                    f => Ui.Field<Button>(f, "buttonOk").PerformClick(), d,
                    f => shown = ((TreeData)Ui.Field<TreeView>(f, "treeViewSection").Nodes.Find(group, true).Single().Tag).UserList.Select(u => u.Id).ToList());
                // Exactly one message, the new-user confirmation, is expected; any error box would
                // add to Texts.
                Assert.Equal(new[] { Resources.msg_CreateNewUserInfo }, d.Texts);
            }
            // The tree, refreshed after the import, lists only the imported user under the new
            // group.
            Assert.Equal(new[] { id }, shown);
            // The server side is checked separately from the tree: the name from the CSV row was
            // stored.
            Assert.Equal("Imported", Cloud.Users().Single(u => u.Id == id).Name);
        }

        [Fact]
        public void CsvImport_ShowsEachRowsErrorKeepsRegisterOffAndSavesTheStatusColumn()
        {
            Cloud.SignIn(cloud);
            string result = Path.Combine(tmp, "result.csv");
            List<string> statuses = null;
            bool okEnabled = true;
            using (var d = new Dialogs())
            {
                // Four rows: a valid new id, an id without an at mark, the admin's existing id,
                // and an authority value TS9 that the rows above do not use. Only the first should
                // pass.
                ImportCsv(Csv(new[] { Unique("g") + "@admin", "pass1234x", "Good", "", "g@example.com", "", "TS1" },
                              new[] { "noatmark", "pass1234x", "NoAt", "", "n@example.com", "", "TS1" },
                              new[] { Cloud.Admin, "pass1234x", "Taken", "", "t@example.com", "", "TS1" },
                              new[] { Unique("a") + "@admin", "pass1234x", "BadAuth", "", "a@example.com", "", "TS9" }), "button8_Click",
                    f =>
                    {
                        // Statuses and the OK state are read before the save, while the grid still
                        // shows the import's checks.
                        statuses = Statuses(f);
                        okEnabled = Ui.Field<Button>(f, "buttonOk").Enabled;
                        // The result path is queued just before the save click so the save dialog
                        // writes there.
                        d.Files.Enqueue(result);
                        Ui.Click(f, "buttonSave_Click");
                        f.Close();
                    }, d);
            }
            // OK stays disabled because at least one row carries an error.
            Assert.False(okEnabled);
            Assert.Equal("", statuses[0]);
            Assert.Equal(Resources.msg_IdUseAtMark, statuses[1]);
            Assert.Equal(Resources.msg_idOrverlap, statuses[2]);
            // Only a non-empty status is required for the bad authority row; its exact text is not
            // pinned.
            Assert.NotEqual("", statuses[3]);
            string[] saved = File.ReadAllLines(result, Encoding.GetEncoding("Shift_JIS"));
            // Header plus four data rows gives five lines.
            Assert.Equal(5, saved.Length);
            // saved[2] is the no-at-mark row (saved[0] is the header). Its status is written as
            // the last quoted cell, followed by a trailing comma.
            Assert.EndsWith("\"" + Resources.msg_IdUseAtMark + "\",", saved[2]);
        }

        // ---- project management ----

        [Fact]
        public void ProjectManagement_AddsAProjectAndDeletesIt()
        {
            Cloud.SignIn(cloud);
            string name = Unique("Prj");
            using (var d = new Dialogs())
            using (var frm = ProjectManagement())
            {
                // The form is shown and messages pumped before its controls are driven, so the
                // trees exist as they would for a user.
                frm.Show();
                Ui.Pump();
                var tree = Ui.Field<TreeView>(frm, "treeViewProject");
                var np = Ui.Field<ucNewProject>(frm, "newProject");
                // The new project's name and kana are typed into the ucNewProject control before
                // the finish handler reads them.
                np.textBoxNewPrjName.Text = name;
                np.textBoxNewPrjKana.Text = "kana";
                Ui.Click(frm, "buttonAddProjectFinish_Click");
                // The added project must appear exactly once among the children of the first root
                // node.
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == name);
                Assert.True(Projects().Any(p => p.Name == name));
                tree.SelectedNode = node;
                Ui.Click(frm, "MenuDeleteProject_Click");
                // A TreeNode removed from its tree has a null TreeView, so this proves the delete
                // removed the node.
                Assert.Null(node.TreeView);
                frm.Hide();
                // Only the first message is checked; any messages after the delete confirmation
                // are not pinned.
                Assert.Equal(new[] { Resources.msg_delProject }, d.Texts.Take(1));
            }
            // The server list no longer holds the name once the form is disposed.
            Assert.DoesNotContain(Projects(), p => p.Name == name);
        }

        /// <summary>
        /// GetProject fills the list it is given; a fresh list avoids mixing in earlier results.
        /// </summary>
        static List<TerioProject> Projects()
        {
            var all = new List<TerioProject>();
            Class_fuc._WebApi.GetProject(all);
            return all;
        }

        // ---- user management ----

        [Fact]
        public void UserManagement_AddsAGroupAndAUserInIt()
        {
            Cloud.SignIn(cloud);
            string group = Unique("G"), id = Unique("new") + "@admin";
            using (var d = new Dialogs())
            using (var admin = new FormAdminUser { WebApi = Class_fuc._WebApi })
            {
                admin.LoadServerData();
                admin.Show();
                var tree = Ui.Field<TreeView>(admin, "treeViewSection");
                // The root node is selected so the added group goes under it.
                tree.SelectedNode = tree.Nodes[0];
                Ui.Click(admin, "所属の追加ToolStripMenuItem_Click");
                // The add handler leaves the new node selected, and that node is renamed next.
                TreeNode node = tree.SelectedNode;
                // The after-label-edit handler is invoked directly with the new label, standing in
                // for the user typing into the node.
                Ui.Call(admin, "treeViewSection_AfterLabelEdit", tree, new NodeLabelEditEventArgs(node, group));
                // Falls back to the node just added if no node carries the group name.
                tree.SelectedNode = tree.Nodes.Find(group, true).FirstOrDefault() ?? node;
                // Registered before the add-user click, which opens the detail dialog modally.
                d.On<FormAdminUserDetail>(f => RegisterUser(f, id, "NewUser", "new@example.com"));
                Ui.Click(admin, "ユーザの追加ToolStripMenuItem_Click");
                admin.Hide();
                // The registration confirmation is the only message; a refused group or user would
                // add another.
                Assert.Equal(new[] { Resources.msg_close_register }, d.Texts);
            }
            TerioUser user = Cloud.Users().Single(u => u.Id == id);
            Assert.Equal("NewUser", user.Name);
            var groups = new List<TerioSection>();
            Class_fuc._WebApi.GetSection(groups);
            // The user's section must be one of the sections whose name ends with the group name;
            // the match is by ending, not equality.
            Assert.Contains(user.SectionID, groups.Where(g => g.Name.EndsWith(group)).Select(g => g.Id));
        }

        [Fact]
        public void UserManagement_AfterARefusedNewGroupTheNextLabelEditRenames()
        {
            Cloud.SignIn(cloud);
            string group = Unique("G"), renamed = Unique("R");
            using (var d = new Dialogs())
            using (var admin = new FormAdminUser { WebApi = Class_fuc._WebApi })
            {
                admin.LoadServerData();
                admin.Show();
                var tree = Ui.Field<TreeView>(admin, "treeViewSection");
                TreeNode node = null;
                // a new group, then a second one whose name is left empty
                foreach (string label in new[] { group, "" })
                {
                    tree.SelectedNode = tree.Nodes[0];
                    Ui.Click(admin, "所属の追加ToolStripMenuItem_Click");
                    // The node from the first pass is kept; ?? stops the second pass from
                    // replacing it.
                    node = node ?? tree.SelectedNode;
                    // The second pass commits an empty label, which is refused with the
                    // empty-group message.
                    Ui.Call(admin, "treeViewSection_AfterLabelEdit", tree, new NodeLabelEditEventArgs(tree.SelectedNode, label));
                }
                tree.SelectedNode = node;
                // After that refusal, editing the first node's label has to rename the existing
                // group rather than create another.
                Ui.Call(admin, "treeViewSection_AfterLabelEdit", tree, new NodeLabelEditEventArgs(node, renamed));
                admin.Hide();
                // Only the empty-group refusal is shown; the create and rename themselves show
                // nothing.
                Assert.Equal(new[] { Resources.msg_groupEmpty }, d.Texts);
            }
            var groups = new List<TerioSection>();
            Class_fuc._WebApi.GetSection(groups);
            // The server holds the new name and no longer the first one, so the edit renamed the
            // existing section.
            Assert.Contains(groups, g => g.Name == renamed);
            Assert.DoesNotContain(groups, g => g.Name == group);
        }

        // ---- environment settings ----

        [Fact]
        public void EnvironmentSettings_OkSavesTheTabsValues()
        {
            Cloud.SignIn(cloud);
            // Both settings are preset to the opposite of what the dialog will choose, so a saved
            // change is visible.
            Settings.Default.PdfRegistrationMode = 0;
            Settings.Default.Env_Env_ShowTcInfoDialog = true;
            using (var d = new Dialogs())
            using (var env = new EnvSetting(Cloud.ProjectId(Cloud.ProjectA)) { envSettingModel = new EnvSettingModel() })
            {
                d.On<EnvSetting>(f =>
                {
                    // Choosing forced raster should store PdfRegistrationMode 2, as asserted
                    // below.
                    Ui.Field<RadioButton>(f, "rbPdfModeForceRaster").Checked = true;
                    Ui.Field<CheckBox>(f, "checkBoxShowTcInfoDialog").Checked = false;
                    Ui.Field<Button>(f, "buttonOk").PerformClick();
                });
                // OK must close the dialog with DialogResult.OK and show no message.
                Assert.Equal(DialogResult.OK, env.ShowDialog());
                Assert.Empty(d.Texts);
            }
            Assert.Equal(2, Settings.Default.PdfRegistrationMode);
            Assert.False(Settings.Default.Env_Env_ShowTcInfoDialog);
        }

        // The album dialog's 環境設定 (photo album tab only) for a paid TS1 user, whose licence removes the album tab.
        [Fact]
        public void EnvironmentSettings_AlbumOnlyOpensWhenTheLicenceRemovedTheAlbumTab()
        {
            Cloud.SignIn(cloud);
            string[] tabs = null;
            using (var d = new Dialogs())
            using (var env = new EnvSetting(Cloud.ProjectId(Cloud.ProjectA)) { envSettingModel = new EnvSettingModel { tabMode = EnvSettingModel.TabMode.PhotoAlbumOnly } })
            {
                // The remaining tab page names are read as the dialog opens, then it is closed
                // without saving.
                d.On<EnvSetting>(f => { tabs = Ui.Field<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray(); f.Close(); });
                env.ShowDialog();
                Assert.Empty(d.Texts);
            }
            // Only the delivery folder tab remains in PhotoAlbumOnly mode.
            Assert.Equal(new[] { "tabPageDeliveryFolder" }, tabs);
        }

        // ---- usage statistics ----

        [Fact]
        public void Statistics_SearchListsTheSignInsAndSavesCsvAndGraph()
        {
            Cloud.SignIn(cloud);
            string csv = Path.Combine(tmp, "stat.csv"), bmp = Path.Combine(tmp, "graph.bmp");
            int rows = -1;
            using (var d = new Dialogs())
            using (var search = new fol_main.StatisticsSearch())
            {
                // The graph window queues the bitmap path just before its save click, so the
                // earlier CSV path is consumed first.
                d.On<fol_main.StatisticsGraph>(g => { d.Files.Enqueue(bmp); Ui.Click(g, "StatisticsGraph_ButtonSave_Click"); g.Close(); });
                d.On<fol_main.Statistics>(f =>
                {
                    // The first grid in the statistics window holds the sign-in rows of the
                    // search.
                    rows = Ui.All(f).OfType<DataGridView>().First().Rows.Count;
                    // The CSV path is queued before the CSV click. The graph click that follows
                    // opens the graph window, whose handler queues its own path.
                    d.Files.Enqueue(csv);
                    Ui.Click(f, "Statistics_CSVButton_Click");
                    Ui.Click(f, "Statistics_GraphButton_Click");
                    f.Close();
                });
                // The search window runs a search with its default values, which opens the
                // statistics window, then closes.
                d.On<fol_main.StatisticsSearch>(f => { Ui.Click(f, "buttonSearch_Click"); f.Close(); });
                search.ShowDialog();
                Assert.Empty(d.Texts);
            }
            Assert.True(rows > 0);
            string[] lines = File.ReadAllLines(csv, Encoding.GetEncoding("Shift_JIS"));
            // At least one exported line starts with the unquoted kind PC followed by a comma.
            Assert.Contains(lines, l => l.StartsWith("PC,"));
            // A non-empty bitmap shows the graph was saved.
            Assert.True(new FileInfo(bmp).Length > 0);
        }

        // A search that finds no sign-ins exports none, not those of the search before it.
        [Fact]
        public void Statistics_ASearchWithoutSignInsExportsNoneOfTheSearchBefore()
        {
            Cloud.SignIn(cloud);
            var csvs = new List<string>();
            using (var d = new Dialogs())
            using (var search = new fol_main.StatisticsSearch())
            {
                // Runs once per statistics window, giving each one a numbered path, 0.csv then
                // 1.csv, from the list's count at that moment.
                d.On<fol_main.Statistics>(f => { csvs.Add(Path.Combine(tmp, csvs.Count + ".csv")); d.Files.Enqueue(csvs.Last()); Ui.Click(f, "Statistics_CSVButton_Click"); f.Close(); });
                d.On<fol_main.StatisticsSearch>(f =>
                {
                    // The first search uses the default period, which is expected to find the
                    // sign-ins made so far.
                    Ui.Click(f, "buttonSearch_Click");
                    // The From picker is then set to a fixed day and searched again; that period
                    // is expected to hold no sign-ins.
                    Ui.Field<DateTimePicker>(f, "dateTimePickerFrom").Value = new DateTime(2021, 1, 1);
                    Ui.Click(f, "buttonSearch_Click");
                    f.Close();
                });
                search.ShowDialog();
                Assert.Empty(d.Texts);
            }
            // The first export has a header and at least one row.
            Assert.True(File.ReadAllLines(csvs[0]).Length > 1);
            // The second has only the header, so rows from the first search were not carried over.
            Assert.Single(File.ReadAllLines(csvs[1]));
        }

        // ---- last sign-in list ----

        [Fact]
        public void UserLastLogin_ListsAProjectsMembersAndSavesTheCsv()
        {
            Cloud.SignIn(cloud);
            string csv = Path.Combine(tmp, "last.csv");
            Class_info.GetTerioTempFolder();   // the program's start makes its temp folder
            using (var d = new Dialogs())
            using (var f = new fol_kanri.UserLastLogin { WebApi = Class_fuc._WebApi })
            {
                f.LoadServerData();
                f.Show();
                var projects = Ui.Field<ListView>(f, "listViewProject");
                // Selecting project A fires the list's selection handling, and pumping lets it
                // fill the user list.
                projects.Items.Cast<ListViewItem>().First(i => i.Text == Cloud.ProjectA).Selected = true;
                Ui.Pump();
                Assert.Contains(Ui.Field<ListView>(f, "listViewUser").Items.Cast<ListViewItem>(), i => i.Text == Cloud.Admin);
                d.Files.Enqueue(csv);
                Ui.Click(f, "buttonOutputCsv_Click");
                f.Hide();
                // The single message is the output notice formatted with the saved path.
                Assert.Equal(new[] { string.Format(Resources.csv_dialog_output, csv) }, d.Texts);
            }
            string[] lines = File.ReadAllLines(csv, Encoding.GetEncoding("Shift_JIS"));
            // The header starts with the quoted user id title.
            Assert.StartsWith("\"" + Resources.UserId, lines[0]);
            Assert.Contains(lines, l => l.StartsWith("\"" + Cloud.Admin + "\""));
        }

        // ---- notices ----

        [Fact]
        public void Notices_TheDialogShowsTheDomainsNoticeAndDontShowAgainIsKept()
        {
            Cloud.SignIn(cloud);
            Settings.Default.Env_Env_ShowTcInfoDialog = true;
            Class_fuc._WebApi.NoticeTypeList[1] = Resources.NoticeID_001;   // as Form_main's sign-in names the types
            string text = null;
            using (var d = new Dialogs())
            using (var info = new fol_main.FormTCinfo { WebApi = Class_fuc._WebApi })
            {
                // The notices are prepared with the current show flag and added before ShowDialog,
                // as at sign-in.
                info.noticeList.AddRange(Class_fuc._WebApi.AdjustNotice(Settings.Default.Env_Env_ShowTcInfoDialog));
                d.On<fol_main.FormTCinfo>(f =>
                {
                    text = Ui.Field<RichTextBox>(f, "richTextBoxTcInfo").Text;
                    // Checking the box and then clicking button1 must store that the dialog should
                    // not open again.
                    Ui.Field<CheckBox>(f, "checkBoxNextCheck").Checked = true;
                    Ui.Click(f, "button1_Click");
                });
                info.ShowDialog();
            }
            // Carriage returns are dropped so line endings cannot matter; the notice type's name
            // is followed on the next line by the notice text.
            Assert.Contains(Resources.NoticeID_001 + "\n" + Cloud.Notice, text.Replace("\r", ""));
            Assert.False(Settings.Default.Env_Env_ShowTcInfoDialog);
        }

        // ---- project info / limits ----

        [Fact]
        public void ProjectLimit_ShowsTheProjectsMembersAgainstTheDomainLimit()
        {
            Cloud.SignIn(cloud);
            using (var f = new fol_main.ProjectLimit(Cloud.ProjectId(Cloud.ProjectB)) { WebApi = Class_fuc._WebApi })
            {
                f.LoadServerData();
                // Project B has two members against a domain limit of fifty.
                Assert.Equal("2 / 50", Ui.Field<Label>(f, "userValue").Text);
            }
        }

        // ---- DWG/JW to PDF settings, CAD compatibility ----

        [Fact]
        public void CadCompatibilityIsWrittenToTheDwgSettingsAndTheResetRestoresTheDefault()
        {
            // No sign-in is needed; only the local setting file and the main window's menu
            // handlers are used.
            string file = Class_fuc.GetDwgToPdfSettingFileName();
            using (var d = new Dialogs())
            using (var main = new Form_main())
            {
                // The compatibility window holds a single check box; checking it and pressing its
                // accept button writes the setting.
                d.On<SetConpatiCad>(f =>
                {
                    Ui.All(f).OfType<CheckBox>().Single().Checked = true;
                    ((Button)f.AcceptButton).PerformClick();
                });
                Ui.Click(main, "toolStripMenuItem1_Click");
                // Spaces are removed so "Compatible = 1" also matches.
                Assert.Contains("Compatible=1", File.ReadAllText(file).Replace(" ", ""));
                // Yes answers the reset's confirmation question.
                d.Answer = t => DialogResult.Yes;
                Ui.Click(main, "dWGtoPDF変換設定の初期化ToolStripMenuItem_Click");
                Assert.Equal(new[] { Resources.DwgToPdfSettingFileDefaultNotFound }, d.Texts);
            }
            // After the reset the settings file holds exactly the default file's content.
            Assert.Equal(File.ReadAllText(Class_fuc.GetDefaultDwgToPdfSettingFileName()), File.ReadAllText(file));
        }

        // ---- mail delivery setting ----

        [Fact]
        public void MailDelivery_OkKeepsTheChoicesAndTheProjectFormsMailButtonFollows()
        {
            // Preset to the opposite of what the dialog will choose, so the save is observable.
            Settings.Default.MailDeliveryProjectParticipation = true;
            Settings.Default.PasswordReset = false;
            using (var d = new Dialogs())
            using (var main = new Form_main())
            {
                d.On<fol_kanri.MailDeliverySetting>(f =>
                {
                    Ui.Field<CheckBox>(f, "checkBoxSendMail").Checked = false;
                    Ui.Field<CheckBox>(f, "checkBoxPasswordReset").Checked = true;
                    Ui.Field<Button>(f, "buttonOk").PerformClick();
                });
                Ui.Click(main, "ToolStripMenuItem_setting_MailDelivery_Click");
            }
            // OK stored both check box states in Settings.
            Assert.False(Settings.Default.MailDeliveryProjectParticipation);
            Assert.True(Settings.Default.PasswordReset);
            // Sign-in is needed only for the second half, which opens project management.
            Cloud.SignIn(cloud);
            using (var d = new Dialogs())
            using (var frm = ProjectManagement())
            {
                frm.Show();
                // With participation mail switched off, the project form's mail button is
                // disabled.
                Assert.False(Ui.Field<Button>(frm, "buttonSendMail").Enabled);
                frm.Hide();
                Assert.Empty(d.Texts);
            }
        }

        // ---- partner users ----

        [Fact]
        public void PartnerUsers_APartnerAdministratorAddsAPartnerListedInTheProjectAndEditsIt()
        {
            // Signs in as the partner administrator, not the admin used elsewhere.
            Cloud.SignIn(cloud, Cloud.PartnerAdmin);
            string id = Unique("ptn") + "@admin";
            bool addShown = false;
            List<string> listed = null;
            using (var d = new Dialogs())
            {
                // (a failed edit leaves the windows to the timeout: project management then closes without the mail)
                d.Answer = t => t == Resources.msg_NewUserAdd2Project || t == Resources.msg_ConfProjectParticipationMailTrans ? DialogResult.Yes : DialogResult.OK;
                d.On<FormAdminUserDetail>(f => RegisterUser(f, id, "Partner", "ptn@example.com"));
                d.On<FormAdminUserTs0p>(f =>
                {
                    var add = Ui.Field<ToolStripMenuItem>(f, "ユーザーの追加ToolStripMenuItem");
                    // Whether the add-user item is available is recorded before it is clicked,
                    // since its availability depends on the signed-in user's rights.
                    addShown = add.Available;
                    add.PerformClick();
                    // then edits the partner just added, in the same window
                    d.On<FormAdminUserDetail>(x =>
                    {
                        x.textBoxName.Text = "Edited";
                        Ui.Press(Ui.Field<Button>(x, "buttonOk"));
                    });
                    // The partner just added is selected in the list so the edit button opens it.
                    Ui.Field<ListView>(f, "listViewUser").Items.Cast<ListViewItem>().Single(x => x.Text == id).Selected = true;
                    Ui.Click(f, "toolStripButtonUserEdit_Click");
                    // Setting DialogResult ends the partner window's modal loop.
                    f.DialogResult = DialogResult.Cancel;
                });
                PartnerUsers(d);
                // Expected order: registration confirmation, add-to-project question, then the
                // confirmation after the edit.
                Assert.Equal(new[] { Resources.msg_close_register, Resources.msg_NewUserAdd2Project, Resources.msg_close_register }, d.Texts);
                // project management opened again lists the partner from the server's data
                d.On<FormAdminUserTs0p>(f =>
                {
                    // The second opening reloads from the server, so the list shows what was
                    // stored, not the first window's state.
                    listed = Ui.Field<ListView>(f, "listViewUser").Items.Cast<ListViewItem>().Select(x => x.Text).ToList();
                    f.DialogResult = DialogResult.Cancel;
                });
                PartnerUsers(d);
            }
            Assert.True(addShown);
            // Only the new partner is listed for the project.
            Assert.Equal(new[] { id }, listed);
            TerioUser user = Cloud.Users().Single(u => u.Id == id);
            // The server places the partner in project A and keeps the edited name.
            Assert.Contains(Cloud.ProjectId(Cloud.ProjectA), user.ProjectID);
            Assert.Equal("Edited", user.Name);
        }

        /// <summary>Project management ▸ project A's members ▸ the partner user management button. Project management
        /// is modal, as the main window opens it: a progress dialog over a modeless owner is not closed while a modal
        /// dialog is active.</summary>
        static void PartnerUsers(Dialogs d)
        {
            // The form's data is loaded before ShowDialog, and the handler below drives it once it
            // is modal.
            using (var frm = ProjectManagement())
            {
                d.On<FormPrjUser>(f =>
                {
                    var tree = Ui.Field<TreeView>(f, "treeViewProject");
                    // The first child of project A's node is the node the partner button acts on.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == Cloud.ProjectA).Nodes[0];
                    // button1 opens the partner user window; Close runs after that window has
                    // returned.
                    Ui.Click(f, "button1_Click");
                    f.Close();
                });
                frm.ShowDialog();
            }
        }

        /// <summary>Fills the user detail dialog for a new user with the last authority checked, and presses OK.</summary>
        private static void RegisterUser(FormAdminUserDetail f, string id, string name, string email)
        {
            f.textBoxID.Text = id;
            // Both password boxes must match; the value is inside the seven-to-eleven
            // letters-or-digits range the password test checks.
            f.textBoxPass.Text = f.textBoxCheckPass.Text = "pass1234";
            f.textBoxName.Text = name;
            f.textBoxKana.Text = "kana";
            f.textBoxEmail.Text = email;
            var auth = Ui.Field<CheckedListBox>(f, "checkedListBoxAuth");
            // The last item of the authority list is checked; which authority that is depends on
            // the list's order.
            auth.SetItemChecked(auth.Items.Count - 1, true);
            Ui.Press(Ui.Field<Button>(f, "buttonOk"));
        }

        // ---- rules the jobs rest on ----

        [Fact]
        public void ProjectManagement_ListsTheDomainsUserGroups()
        {
            Cloud.SignIn(cloud);
            string group = Unique("Sec");
            // Created before the form loads so LoadServerData picks up the new section.
            Class_fuc._WebApi.CreateSection(group, "", "");
            using (var frm = ProjectManagement())
            {
                // Find searches every level, and Single requires exactly one node with that name.
                TreeNode node = Ui.Field<TreeView>(frm, "treeViewSection").Nodes.Find(group, true).Single();
                // The node's TreeData carries the section itself, not just its name.
                Assert.Equal(group, ((TreeData)node.Tag).Section.Name);
            }
        }

        [Fact]
        public void ProjectManagement_WithNoGroupNodeSelectedTheMembersNodeAndAddStillWork()
        {
            Cloud.SignIn(cloud);
            using (var d = new Dialogs())
            using (var frm = ProjectManagement())
            {
                frm.Show();
                Ui.Pump();
                // a right click on the group tree's empty space selects no node
                Ui.Field<TreeView>(frm, "treeViewSection").SelectedNode = null;
                var tree = Ui.Field<TreeView>(frm, "treeViewProject");
                // The members node of project A is selected, so the add handler runs with a
                // project but no group.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == Cloud.ProjectA).Nodes[0];
                Ui.Click(frm, "buttonAdd_Click");
                frm.Hide();
                // No error message was shown.
                Assert.Empty(d.Texts);
            }
        }

        [Fact]
        public void DwgWarningLog_ListsThisUsersLogsOfTheProjectNewestFirstAndClearDeletesOnlyThem()
        {
            Cloud.SignIn(cloud);
            string prj = Cloud.ProjectId(Cloud.ProjectA), other = Cloud.ProjectId(Cloud.ProjectB);
            // Log names follow timestamp, project id and user id. Older and newer belong to this
            // user and project and differ only in time.
            string older = Path.Combine(tmp, "20240101_090000_" + prj + "_" + Cloud.Admin + ".txt"), newer = Path.Combine(tmp, "20240102_090000_" + prj + "_" + Cloud.Admin + ".txt");
            // One log from another project and one from another user must survive the clear.
            string[] kept = { Path.Combine(tmp, "20240103_090000_" + other + "_" + Cloud.Admin + ".txt"), Path.Combine(tmp, "20240103_090000_" + prj + "_" + Cloud.Member + ".txt") };
            foreach (string f in kept.Concat(new[] { older })) File.WriteAllText(f, "old");
            File.WriteAllText(newer, "xref missing");
            using (var d = new Dialogs())
            using (var log = new fol_kanri.DwgWarningLog(tmp, prj))
            {
                log.Show();
                // Only this user's logs of project A are listed, newest first, as display times
                // derived from the file names.
                Assert.Equal(new[] { Class_fuc.GetDwgRefLogDateTime(newer), Class_fuc.GetDwgRefLogDateTime(older) }, Ui.Field<ListBox>(log, "listBoxLog").Items.Cast<string>());
                // The newest log is shown first, so its text fills the text box.
                Assert.Equal("xref missing", Ui.Field<TextBox>(log, "textBoxLog").Text);
                d.Answer = t => DialogResult.Yes;
                // Yes answers the clear confirmation.
                Ui.Click(log, "buttonClear_Click");
                Assert.Empty(Ui.Field<ListBox>(log, "listBoxLog").Items);
                log.Hide();
            }
            // Only the two logs of the other project and the other user remain in the folder.
            Assert.Equal(kept.OrderBy(x => x), Directory.GetFiles(tmp).OrderBy(x => x));
        }

        [Fact]
        public void EnvironmentSettings_ABlankReplacementCharacterKeepsTheDialogOpenAndSavesNothing()
        {
            Cloud.SignIn(cloud);
            Settings.Default.PdfRegistrationMode = 0;
            using (var d = new Dialogs())
            using (var env = new EnvSetting(Cloud.ProjectId(Cloud.ProjectA)) { envSettingModel = new EnvSettingModel() })
            {
                bool open = false;
                d.On<EnvSetting>(f =>
                {
                    Ui.Field<RadioButton>(f, "rbPdfModeForceRaster").Checked = true;
                    // A blank replacement character has to be refused on OK.
                    Ui.Field<TextBox>(f, "textBoxDependChar").Text = "";
                    Ui.Field<Button>(f, "buttonOk").PerformClick();
                    Ui.Pump();
                    // The form is still visible after OK, so the refusal kept it open.
                    open = f.Visible;
                    // OK answers the cancel confirmation that follows, then DialogResult Cancel
                    // closes the dialog.
                    d.Answer = t => DialogResult.OK;
                    f.DialogResult = DialogResult.Cancel;
                });
                env.ShowDialog();
                Assert.True(open);
                // The blank-character refusal comes first, then the cancel confirmation.
                Assert.Equal(new[] { Resources.ReplaceCharIsBlank, Resources.msg_close_cancel }, d.Texts);
            }
            // Nothing was saved: the raster choice did not reach the setting.
            Assert.Equal(0, Settings.Default.PdfRegistrationMode);
        }

        [Fact]
        public void StatisticsSearch_APeriodOverTheKindsMaximumIsRefusedWithoutSearching()
        {
            using (var d = new Dialogs())
            using (var search = new fol_main.StatisticsSearch())
            {
                d.On<fol_main.StatisticsSearch>(f =>
                {
                    // One month over the maximum must be refused before any search.
                    Ui.Field<NumericUpDown>(f, "numericUpDownValue").Value = fol_main.StatisticsSearch.MaxMonth + 1;
                    Ui.Click(f, "buttonSearch_Click");
                    f.Close();
                });
                // Had a search run, the statistics window would add "searched" to Texts and break
                // the equality below.
                d.On<fol_main.Statistics>(f => { d.Texts.Add("searched"); f.Close(); });
                search.ShowDialog();
                Assert.Equal(new[] { string.Format(Resources.err_Statistice_SearchPeriod_period_MaxMonth, fol_main.StatisticsSearch.MaxMonth) }, d.Texts);
            }
        }

        [Fact]
        public void UserDetail_APasswordOutsideSevenToElevenLettersOrDigitsIsRefused()
        {
            Cloud.SignIn(cloud);
            // Six characters, twelve characters, and a hyphen: each breaks the length or
            // letters-or-digits rule.
            foreach (string pass in new[] { "abc123", "abc12345678x", "abc-1234" })
                using (var d = new Dialogs())
                using (var f = new FormAdminUserDetail { UserList = Cloud.Users(), WebApi = Class_fuc._WebApi })
                {
                    bool open = false;
                    d.On<FormAdminUserDetail>(x =>
                    {
                        x.textBoxID.Text = Unique("pw") + "@admin";
                        x.textBoxPass.Text = x.textBoxCheckPass.Text = pass;
                        Ui.Press(Ui.Field<Button>(x, "buttonOk"));
                        Ui.Pump();
                        // Still visible after OK, so the detail form refused to save.
                        open = x.Visible;
                        x.textBoxID.Focus();
                        x.DialogResult = DialogResult.Cancel;
                    });
                    f.ShowDialog();
                    // The password is passed as the failure message so a failing case names
                    // itself.
                    Assert.True(open, pass);
                    Assert.Equal(Resources.msg_StrengthenPasswords_error, d.Texts[0]);
                }
        }

        [Fact]
        public void UserManagement_CsvExportWritesEveryUserOfTheDomain()
        {
            Cloud.SignIn(cloud);
            string csv = Path.Combine(tmp, "users.csv");
            using (var d = new Dialogs())
            using (var admin = new FormAdminUser { WebApi = Class_fuc._WebApi })
            {
                admin.LoadServerData();
                admin.Show();
                d.Files.Enqueue(csv);
                // button2 runs the export, writing to the queued path.
                Ui.Click(admin, "button2_Click");
                admin.Hide();
            }
            string[] lines = File.ReadAllLines(csv, Encoding.GetEncoding("Shift_JIS"));
            Assert.StartsWith("\"" + Resources.csv_item_acountId, lines[0]);
            // The first column of every data row, with quotes trimmed, matches the server's user
            // ids as sets, since both sides are sorted before comparing.
            Assert.Equal(Cloud.Users().Select(u => u.Id).OrderBy(x => x), lines.Skip(1).Select(l => l.Split(',')[0].Trim('"')).OrderBy(x => x));
        }
    }
}
