using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudClass;
using Xunit;
using static DalroVik.Tests.Ui;
using R = DalroVik.Properties.Resources;

namespace DalroVik.Tests
{
    /// <summary>
    /// The main window's jobs through Form_main as the program joins them (its own sign-in, menus and
    /// handlers) against the stand-in server, then the rules they rest on. The modal dialogs it opens
    /// are answered by <see cref="Dialogs"/>.
    /// </summary>
    [Collection("cloud")]
    public class MainWindowTests : IDisposable
    {
        const string User = "mainuser", Project = "Main-A", Other = "Main-B";
        static bool seeded;
        readonly CloudFixture cloud;
        readonly string tmp = Path.Combine(Path.GetTempPath(), "mainwin_" + Guid.NewGuid().ToString("N"));
        readonly Dialogs dialogs = new Dialogs();
        Form_main main;

        public MainWindowTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            Directory.CreateDirectory(tmp);
            // where Program.Main's initialisers put the album and report work folders
            PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir = tmp;
            Report.ReportBookModel.Instance.ReportDir = tmp;
            if (seeded) return;
            seeded = true;
            string[] contract = { "--contract", "standard,cadhpgl", "--start", "2020/01/01", "--end", "2099/12/31" };
            cloud.Seed(new[] { "--domain", "maindom" }.Concat(contract).Concat(new[] { "--user", User + ":secret:TS0,TS1",
                "--user", "mainpass@main.example:secret:TS1", "--user", "mainold@main.example:secret:TS1:2020/01/01", "--user", "mainnone@main.example:secret:TS6",
                "--option", "UrlScheme", "--project", Project, "--project", Other }).ToArray());
            cloud.Seed("--domain", "maintrial", "--user", "maintrial@main.example:secret:TS1", "--project", "Main-T");
            cloud.Seed(new[] { "--domain", "mainmfa", "--option", "MultiFactorAuthentication", "--user", "mainmfa@main.example:secret:TS1", "--project", "Main-M" }.Concat(contract).ToArray());
            cloud.Seed(new[] { "--domain", "mainweak", "--option", "StrengthenPasswords", "--user", "mainweak@main.example:abc:TS1", "--project", "Main-W" }.Concat(contract).ToArray());
            cloud.Seed("--domain", "mainpre", "--contract", "prepaid", "--start", "2020/01/01", "--end", "2099/12/31", "--points", "50", "--user", "mainpre@main.example:secret:TS1", "--project", "Main-P");
            // documents of the personal folder, uploaded through the program's own upload
            string err = "";
            bool over = false;
            Assert.True(Class_fuc.WebApi_Load());
            Assert.True(Class_fuc.SignIn(User, CloudFixture.Password, ref err, ref over), err);
            string prj = Class_fuc._WebApi.ProjectList.Find(p => p.Name == Project).Id;
            Class_fuc.SET_SelectProject(prj, ref err, false);
            foreach (var doc in new[] { "planA.pdf", "bigPlan.pdf", "floor.dwg" })
            {
                string local = Path.Combine(tmp, doc);
                File.WriteAllBytes(local, Pdf(doc == "bigPlan.pdf" ? "0 0 1 rg 0 0 595 842 re f" : "BT /F1 24 Tf 100 700 Td (plan) Tj ET"));
                var none = new List<nonefile> { new nonefile { treeFilePath = User + "/" + doc, ExistsFilePath = local, UpFilePath = local, ServerSideName = doc } };
                var wait = new List<waitfile>();
                Assert.Equal(UploadResult.Success, Class_fuc.Set_UploadFile(prj, ref none, ref wait, ref err, ""));
            }
            Class_fuc.SignOut();
        }

        public void Dispose()
        {
            if (main != null && !main.IsDisposed)
            {
                if (Get<string>("_AcountID") != "") Call("SignOut", false);
                main.Close();
                main.Dispose();
            }
            dialogs.Dispose();
            try { Directory.Delete(tmp, true); } catch { }
        }

        // ---- helpers: the window, its private members, its sign-in ----

        T Get<T>(string name) => (T)typeof(Form_main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(main);
        object Call(string name, params object[] args) => typeof(Form_main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        void Click(string item) => Get<ToolStripItem>(item).PerformClick();

        Form_main Open()
        {
            main = new Form_main();
            main.Show();
            Pump(() => Get<Panel>("panel_login").Visible);
            return main;
        }

        /// <summary>Signs in from the sign-in panel as a user does; true when the main panel came up.</summary>
        bool SignIn(string user = User, string password = CloudFixture.Password)
        {
            if (main == null) Open();
            // the sign-in compares the text after '@' of the last ID with this one's: real IDs always hold
            // an '@' (the user screens refuse others), the test's mainuser does not
            fol_main.Form_mainData.Instance.LsatSignUser = null;
            Get<TextBox>("textBox_loginid").Text = user;
            Get<TextBox>("textBox_password").Text = password;
            Ui.Press(Get<Button>("button_login"));
            bool signedIn = Get<Panel>("panel_main").Visible;
            if (signedIn) Pump(() => Get<bool>("documentListGetEndFlg") && ApplicationData.Instance.GetDocumentListCompletion);
            return signedIn;
        }

        TreeView Tree => Get<TreeView>("treeView_cloud");
        ListView List => Get<ListView>("listView_cloud");

        /// <summary>Chooses the project in the combo box, as a user does, and waits for its tree and document list.</summary>
        void ChooseProject(string name)
        {
            var combo = Get<ComboBox>("comboBox_projectSelect");
            if (combo.Text != name) combo.SelectedIndex = combo.FindStringExact(name);
            Pump(() => Tree.Nodes.Count > 0 && Tree.Nodes[0].Text == name && ApplicationData.Instance.GetDocumentListCompletion);
        }

        void OpenFolder(string name)
        {
            // the seeded documents are in the first project; another test may have left the other one chosen
            ChooseProject(Project);
            // a folder's list is built once, from the project's document list: wait until that list came
            Pump(() => ApplicationData.Instance.GetDocumentListCompletion && ApplicationData.Instance.CloneDocumentList().Count > 0);
            Tree.SelectedNode = Tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == name);
            Pump(() => List.Items.Count > 0);
        }

        ListViewItem Item(string name) => List.Items.Cast<ListViewItem>().First(i => i.Text == name);

        static byte[] Pdf(string content)
        {
            string[] objs = { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var pdf = new System.Text.StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Length; i++) { offsets.Add(pdf.Length); pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = pdf.Length;
            pdf.Append("xref\n0 6\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return System.Text.Encoding.ASCII.GetBytes(pdf.ToString());
        }

        // ---- jobs ----

        // Sign-in opens the main panel on the project saved in the settings, with its folder
        // tree, the administrator's buttons and the auto-sync started.
        [Fact]
        public void SignIn_OpensTheSavedProjectWithItsFolderTree()
        {
            Open();
            Properties.Settings.Default.ProjectID = "";
            Assert.True(SignIn());
            string other = Class_fuc._WebApi.ProjectList.Find(p => p.Name == Other).Id;
            Assert.Equal(Project, Tree.Nodes[0].Text);
            Call("SignOut", false);
            Properties.Settings.Default.ProjectID = other;

            Assert.True(SignIn());
            Assert.False(Get<Panel>("panel_login").Visible);
            Assert.Equal(Other, Get<ComboBox>("comboBox_projectSelect").Text);
            Assert.Equal(Other, Tree.Nodes[0].Text);
            Assert.Contains(User, Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.True(Get<Panel>("panel_TS0").Visible);
            Assert.True(Get<bool>("startAutoUpdate_flg"));
            Assert.Equal(User, Get<string>("_AcountID"));
        }

        // The client's own checks refuse an ended trial, a passed expiration date and a user
        // without authority; a wrong password is refused by the server. The sign-in panel stays.
        [Theory]
        [InlineData("maintrial@main.example", CloudFixture.Password, "TrialFinisy")]
        [InlineData("mainold@main.example", CloudFixture.Password, "msg_PassedExpiration")]
        [InlineData("mainnone@main.example", CloudFixture.Password, "err_NoAuthority")]
        [InlineData(User, "wrong", "")]
        public void SignIn_RefusedStaysOnTheSignInPanel(string user, string password, string message)
        {
            Open();
            Assert.False(SignIn(user, password));
            Assert.True(Get<Panel>("panel_login").Visible);
            Assert.Equal("", Get<string>("_AcountID"));
            string expected = message == "err_NoAuthority" ? Class_MSG.msgLst.err_NoAuthority
                : message == "" ? Class_MSG.SigninMSG(901) : R.ResourceManager.GetString(message);
            Assert.Equal(expected, dialogs.Texts.Single());
        }

        // With the server option on, the code mailed to the user is asked for; a wrong code is
        // refused and the same dialog asks again, the mailed one signs in, a cancel signs out.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SignIn_AsksForTheMailedSecondFactorCode(bool enterCode)
        {
            Open();
            string mail = Path.Combine(cloud.DataDir, "mail.log");
            bool asked = false;
            dialogs.On<fol_main.Authentication>(f =>
            {
                asked = true;
                if (!enterCode) { f.DialogResult = DialogResult.Cancel; return; }
                Code("000000")(f);
                Code(() => File.ReadAllLines(mail).Last().Split(' ').Last())(f);
            });
            Assert.Equal(enterCode, SignIn("mainmfa@main.example"));
            Assert.True(asked);
            Assert.Equal(enterCode ? new[] { R.msg_Authentication_ng } : new string[0], dialogs.Texts);
        }

        static Action<Form> Code(string code) => Code(() => code);

        static Action<Form> Code(Func<string> code) => f =>
        {
            Field<TextBox>(f, "AuthenticationCode_textBox").Text = code();
            Ui.Press(Field<Button>(f, "AuthenticationAuthentication_button"));
        };

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // A password too weak for the server option must be changed first; the user is signed out
        // and signs in with the new one.
        [Fact]
        public void SignIn_WeakPasswordIsChangedBeforeUse()
        {
            Open();
            dialogs.On<ChangePass>(f =>
            {
                var boxes = f.Controls.OfType<TextBox>().ToList();
                boxes[0].Text = "abc";
                boxes[1].Text = boxes[2].Text = "Strong1!";
                Ui.Press((Button)f.AcceptButton);
            });
            Assert.False(SignIn("mainweak@main.example", "abc"));
            Assert.Equal(new[] { R.msg_ok_passchange }, dialogs.Texts);
            Assert.True(SignIn("mainweak@main.example", "Strong1!"));
        }

        // A prepaid domain with few points left is warned, and the sign-in goes on. (The newer-client
        // offer compares with Application.ProductVersion, which in a test is the runner's "2.9.3+..." and
        // not a dotted version: it is tried from the program's start instead.)
        [Fact]
        public void SignIn_WarnsOfFewPoints()
        {
            Open();
            Assert.True(SignIn("mainpre@main.example"));
            Assert.Equal(new[] { R.RemainingPointWarning + " 50" }, dialogs.Texts);
        }

        // File > sign out asks first (naming unregistered files when there are some); No keeps
        // the session, Yes returns to the sign-in panel with the window emptied.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SignOut_AsksThenReturnsToTheSignInPanel(bool unregistered)
        {
            Assert.True(SignIn());
            if (unregistered) Get<List<nonefile>>("noneFile_lst").Add(new nonefile());
            dialogs.Answer = text => DialogResult.No;
            Click("ToolStripMenuItem_file_signout");
            Assert.True(Get<Panel>("panel_main").Visible);

            dialogs.Answer = text => DialogResult.Yes;
            Click("ToolStripMenuItem_file_signout");
            Assert.Equal(unregistered ? R.msg_unregistered_signout : Class_MSG.msgLst.SignOut_Conf, dialogs.Texts.Last());
            Assert.True(Get<Panel>("panel_login").Visible);
            Assert.Equal(0, Tree.Nodes.Count);
            Assert.Null(Get<ComboBox>("comboBox_projectSelect").DataSource);
            Assert.False(Get<ToolStripMenuItem>("ToolStripMenuItem_setting").Enabled);
            Assert.True(string.IsNullOrEmpty(Class_fuc._WebApi.LoginId));
        }

        // Closing asks to sign out (No keeps the window), then saves the window's place, the kept
        // login ID and the project; the next window starts from them.
        [Fact]
        public void Close_SavesTheWindowAndTheLoginIdForTheNextStart()
        {
            Assert.True(SignIn());
            main.WindowState = FormWindowState.Normal;
            main.Bounds = new Rectangle(40, 30, 900, 700);
            Pump(ms: 1000);   // the window manager's answer (it may keep its own size)
            Rectangle bounds = main.Bounds;
            string project = ApplicationData.Instance.SelectProjectID;
            Get<CheckBox>("checkBox_retention").Checked = true;
            dialogs.Answer = text => DialogResult.No;
            main.Close();
            Assert.False(main.IsDisposed);

            dialogs.Answer = text => DialogResult.Yes;
            main.Close();
            Assert.True(main.IsDisposed);
            Properties.Settings.Default.Reload();
            Assert.Equal(bounds, Properties.Settings.Default.Bounds);
            Assert.Equal(User, Properties.Settings.Default.accountID);
            Assert.Equal(project, Properties.Settings.Default.ProjectID);

            Open();
            Assert.Equal(User, Get<TextBox>("textBox_loginid").Text);
            Assert.True(Get<CheckBox>("checkBox_retention").Checked);
            Assert.Equal(bounds, main.Bounds);
        }

        // Choosing another project loads its tree and keeps the choice for the next start.
        [Fact]
        public void ChooseProject_LoadsItsTreeAndRemembersIt()
        {
            Assert.True(SignIn());
            var combo = Get<ComboBox>("comboBox_projectSelect");
            ChooseProject(Other);
            Assert.Equal(Other, Tree.Nodes[0].Text);
            Assert.Equal(combo.SelectedValue, Properties.Settings.Default.ProjectID);
            Assert.Equal(combo.SelectedValue, ApplicationData.Instance.SelectProjectID);
        }

        // A folder lists its files; the thumbnail view shows each file's own thumbnail, also one
        // fetched alone; the contents view draws its tiles; a column click sorts and a second one reverses.
        [Fact]
        public void Browse_ListsFilesWithTheirOwnThumbnailsAndSorts()
        {
            Assert.True(SignIn());
            OpenFolder(User);
            Assert.Equal(new[] { "bigPlan.pdf", "floor.dwg.pdf", "planA.pdf" }, List.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
            // the details view fetched the thumbnails; bigPlan's is fetched again, alone
            string bigPlanJpg = Path.Combine(Class_info.fileSynchronism(User), ((Class_cls.Val_LViewFile)Item("bigPlan.pdf").Tag).FileId + ".jpg");
            Pump(() => File.Exists(bigPlanJpg), 15000);
            File.Delete(bigPlanJpg);

            Click("ToolStripMenuItem_list_listMode_thumbnail");
            Assert.Equal(View.LargeIcon, List.View);
            Func<string, Color> middle = name => ((Bitmap)List.LargeImageList.Images[Item(name).ImageIndex]).GetPixel(48, 48);
            Pump(() => middle("bigPlan.pdf").B > 200, 15000);
            Assert.True(middle("bigPlan.pdf").B > 200 && middle("bigPlan.pdf").R < 100, "bigPlan's own (blue) thumbnail");
            Assert.True(middle("planA.pdf").B < 100 || middle("planA.pdf").R > 200, "planA shows no blue thumbnail");

            Call("listView_cloud_ColumnClick", List, new ColumnClickEventArgs(0));
            string first = List.Items[0].Text;
            Call("listView_cloud_ColumnClick", List, new ColumnClickEventArgs(0));
            Assert.NotEqual(first, List.Items[0].Text);
            Assert.Equal(first, List.Items[List.Items.Count - 1].Text);

            // Mono's paint hands every tile the one Graphics of the list
            Click("ToolStripMenuItem_list_listMode_contents");
            Assert.Equal(View.Tile, List.View);
            using (var bmp = new Bitmap(List.Width, 300))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                for (int i = 0; i < 2; i++) Call("listView_cloud_DrawItem", List, new DrawListViewItemEventArgs(g, List.Items[i], new Rectangle(0, i * 100, 300, 100), i, 0));
            }
        }

        // The search box finds the project's files whose names hold every word, in the search tab.
        [Fact]
        public void Search_ListsTheFilesMatchingEveryWord()
        {
            Assert.True(SignIn());
            ChooseProject(Project);
            // the search reads the account's synchronised list: synchronise first, as a user would
            Get<Button>("button_serverSynchronism").PerformClick();
            Pump(() => ApplicationData.Instance.GetDocumentListCompletion && ApplicationData.Instance.CloneDocumentList().Count > 0);
            var results = Get<ListView>("listView_info_searchResult");
            Get<TextBox>("textBox_search").Text = "plan";
            Get<Button>("button_search").PerformClick();
            Assert.Equal(new[] { "bigPlan.pdf", "planA.pdf" }, results.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
            Assert.Equal(1, Get<TabControl>("tabControl_info").SelectedIndex);

            Get<TextBox>("textBox_search").Text = "plan\u3000big";
            Call("textBox_search_KeyDown", null, new KeyEventArgs(Keys.Return));
            Assert.Equal("bigPlan.pdf", results.Items.Cast<ListViewItem>().Single().Text);
        }

        // A file dropped into a data-storage folder with a space in its name (not allowed) is queued
        // under the replaced name the dialog showed, its extension once.
        [Fact]
        public void DropIntoDataStorageFolder_QueuesTheNameTheDialogShowed()
        {
            Assert.True(SignIn());
            ChooseProject(Project);
            string other = Class_fuc._WebApi.ProjectList.Find(p => p.Name == Other).Id;
            Assert.True(Class_fuc._WebApi.ModifyProject(other, Other, "", -1, -1, WebAPI.TerioProject.IsEnableDeliveryFolderType.Use, 100).NoError());
            Assert.True(Class_fuc._WebApi.CreateDeliveryFolder(other, "inbox").NoError());
            ChooseProject(Other);
            string local = Path.Combine(tmp, "floor plan.pdf");
            File.WriteAllBytes(local, Pdf("BT /F1 24 Tf 100 700 Td (plan) Tj ET"));
            string shown = null;
            dialogs.On<ReplaceFileNameDialog>(f =>
            {
                shown = f.Controls.OfType<TextBox>().Single().Text;
                Ui.Press(f.Controls.OfType<Button>().First(b => b.Text == R.yesJ));
            });
            Call("NewFile", Tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "inbox").FullPath, new[] { local });
            Assert.EndsWith("plan.pdf", shown);
            Assert.Equal(shown, Get<List<nonefile>>("noneFileListRawData").Single().ServerSideName);
        }

        // The list menu copies the selected file's tree path and its URL scheme to the clipboard.
        [Fact]
        public void CopyPathAndUrlScheme_PutThemOnTheClipboard()
        {
            Assert.True(SignIn());
            OpenFolder(User);
            Item("planA.pdf").Selected = true;
            Click("toolStripMenuItem_copyPass");
            Assert.Equal(Project + "/" + User + "/planA.pdf", Clipboard.GetText());
            Click("toolStripMenuItem_copyScheme");
            Assert.Equal("teriocloudmobile://service-host.example/?project=Main-A&folder=mainuser&document=planA.pdf&type=open", Clipboard.GetText());
            Assert.Equal(new[] { R.msg_copy2clipboard, R.msg_copy2clipboard }, dialogs.Texts);
        }

        // A DWG drawing's list menu shows its conversion log, fetched from the server.
        [Fact]
        public void ConversionLog_ShowsTheDrawingsLog()
        {
            Assert.True(SignIn());
            OpenFolder(User);
            var item = Item("floor.dwg.pdf");
            item.Selected = true;
            Call("listView_cloud_MouseDown", List, new MouseEventArgs(MouseButtons.Right, 1, item.Bounds.X + 2, item.Bounds.Y + 2, 0));
            string log = null;
            dialogs.On<Form_viewLog>(f => { log = f.Controls.OfType<TextBox>().Single().Text; f.DialogResult = DialogResult.OK; });
            Click("変換ログToolStripMenuItem");
            Assert.Empty(dialogs.Texts);
            Assert.StartsWith("floor.dwg: ", log);
        }

        // The settings menu shows the user's registration, changes the password (the new one
        // signs in) and keeps the proxy credentials, the password encrypted.
        [Fact]
        public void Settings_UserInfoPasswordAndProxy()
        {
            Assert.True(SignIn("mainpass@main.example"));
            string shownId = null;
            dialogs.On<UserInfo>(f => { shownId = Field<TextBox>(f, "textBoxId").Text; f.DialogResult = DialogResult.Cancel; });
            Click("ToolStripMenuItem_setting_infoview");
            Assert.Equal("mainpass@main.example", shownId);

            dialogs.On<ChangePass>(f =>
            {
                Field<TextBox>(f, "textBoxNow").Text = CloudFixture.Password;
                Field<TextBox>(f, "textBoxNew").Text = Field<TextBox>(f, "textBoxCheck").Text = "Other2#pw";
                Ui.Press((Button)f.AcceptButton);
            });
            Click("ToolStripMenuItem_setting_changePass");
            Assert.Equal(R.msg_ok_passchange, dialogs.Texts.Last());

            dialogs.On<fol_kanri.ProxySettings>(f =>
            {
                Field<CheckBox>(f, "checkBoxProxyNotUsed").Checked = false;
                Field<TextBox>(f, "textBoxUser").Text = "proxyuser";
                Field<TextBox>(f, "textBoxPassword").Text = "proxypw";
                f.DialogResult = DialogResult.OK;
            });
            Click("toolStripMenuItem_setting_proxy");
            Assert.Equal("proxyuser", Properties.Settings.Default.ProxyCredentialUser);
            Assert.Equal("proxypw", Utility.Aes.DecryptString(Properties.Settings.Default.ProxyCredentialPassword, R.AesPassword));
            Assert.True(Properties.Settings.Default.UseProxy);
            Assert.Equal("proxypw", Class_fuc._WebApi.ProxyCredentialPassword);

            Call("SignOut", false);
            Assert.True(SignIn("mainpass@main.example", "Other2#pw"));
        }

        // The help menu shows the contract (accounts used; the end date only for a trial) and the version.
        [Fact]
        public void Help_ContractInformationAndVersion()
        {
            Assert.True(SignIn());
            string users = null, end = "-", about = null;
            dialogs.On<ContractInformation.ContractInformation>(c =>
            {
                users = c.userValue.Text;
                end = c.timeValue.Text;
                c.DialogResult = DialogResult.OK;
            }).On<fol_preview.About>(f =>
            {
                about = string.Join("|", f.Controls.OfType<Label>().Select(l => l.Text));
                f.DialogResult = DialogResult.OK;
            });
            Click("契約内容ToolStripMenuItem");
            Click("ToolStripMenuItem_help_version");
            Assert.Equal("0 / 0", users);   // no account limit in the seed: shown as over the limit
            Assert.Equal("", end);   // a paid contract
            Assert.Matches(@"\S " + System.Text.RegularExpressions.Regex.Escape(Application.ProductVersion), about);   // a caption before the version
        }
    }
}
