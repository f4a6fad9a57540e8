using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static DalroVik.Tests.Ui;

namespace DalroVik.Tests
{
    /// <summary>
    /// The transfer jobs through Form_main as the program joins them, signed in as alice on Site-A: register,
    /// synchronise, download, move/copy, folder and file edits, trash box, copy to another project, take-out and
    /// batch registration.
    /// Each test works in folders of its own under the shared folder. Drag and drop can't be driven here:
    /// the tests call the drop and hook handlers the drags end in.
    /// </summary>
    [Collection("cloud")]
    public class TransferTests : IDisposable
    {
        private const string Common = "共有フォルダー";
        private readonly CloudFixture cloud;
        private readonly Form_main form;
        private readonly string work = Path.Combine(Path.GetTempPath(), "dvxfer_" + Guid.NewGuid().ToString("N"));
        private readonly string desktop = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Desktop");
        private readonly List<string> shown = new List<string>();
        private readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private readonly Timer closer = new Timer { Interval = 50 };
        private Func<Form, bool> onDialog;

        public TransferTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            Directory.CreateDirectory(work);
            Directory.CreateDirectory(desktop);
            Assert.True(Class_fuc.WebApi_Load());
            // The dialogs the handlers open are answered here: by the test's own action, else from the
            // queue of answers (else OK / Yes). A folder browser picks its root, the desktop.
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != form && x.Modal && x.Visible && handled.Add(x)).ToList())
                {
                    // a message box draws its text itself: it is in its fields
                    IEnumerable<object> texts = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f));
                    shown.Add(string.Join("|", All(f).Select(c => c.Text).Concat(texts).Where(t => !string.IsNullOrEmpty(t as string))));
                    if (onDialog != null && onDialog(f)) continue;
                    TreeView browser = All(f).OfType<TreeView>().FirstOrDefault();
                    if (browser != null) browser.SelectedNode = browser.Nodes[0];
                    var want = answers.Count > 0 ? new[] { answers.Dequeue() } : new[] { DialogResult.OK, DialogResult.Yes };
                    List<Button> buttons = All(f).OfType<Button>().ToList();
                    Button b = buttons.FirstOrDefault(x => want.Contains(x.DialogResult) || want.Any(w => w.ToString() == x.Text));
                    if (b != null) b.PerformClick(); else f.DialogResult = want[0];
                }
            };
            closer.Start();
            form = new Form_main();
            form.Show();
            SignIn("alice");
        }

        /// <summary>
        /// Signs in as SignIn does once the account checks pass. SignIn's progress dialog runs a second UI
        /// thread, which under Xvfb races this thread for X events.
        /// </summary>
        private void SignIn(string user)
        {
            if (Get<string>("_AcountID") != "") Call("SignOut", false);
            // the focus leaves the sign-in text boxes as the sign-in button's click takes it (see Ui.Press)
            Get<Button>("button_login").Focus();
            string err = ""; bool over = false;
            Assert.True(Class_fuc.SignIn(user, CloudFixture.Password, ref err, ref over), err);
            var users = new List<TCWebAPI.TerioUser>();
            Class_fuc._WebApi.GetUserByLoginId(Class_fuc._WebApi.LoginId, users);
            Class_fuc._WebApi.ThisUser = users[0];
            Assert.True((bool)Call("CheckTrial"));
            Set("_AcountID", user);
            Call("Panel_Select", Enum.Parse(typeof(Form_main).GetNestedType("FormPanelMode", BindingFlags.NonPublic), "main"));
            Pump(() => Tree.Nodes.Count > 0 && ApplicationData.Instance.GetDocumentListCompletion);
        }

        public void Dispose()
        {
            Call("SignOut", false);
            closer.Dispose();
            form.Dispose();
            try { Directory.Delete(work, true); } catch { }
        }

        // ---- driving Form_main ----

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static FieldInfo Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);

        private T Get<T>(string name) => (T)Field(form, name).GetValue(form);

        private void Set(string name, object value) => Field(form, name).SetValue(form, value);

        private static object Invoke(object o, string name, params object[] args) =>
            o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        private object Call(string name, params object[] args) => Invoke(form, name, args);

        private void Click(string handler) { Call(handler, form, EventArgs.Empty); Pump(ms: 100); }

        private TreeView Tree => Get<TreeView>("treeView_cloud");

        private ListView List => Get<ListView>("listView_cloud");

        /// <summary>Selects the tree node at a path below the project ("共有フォルダー\a"), as a click does.</summary>
        private TreeNode Select(string path)
        {
            TreeNode n = null;
            Pump(() => (n = Find(path)) != null, 3000);   // the tree may be in a rebuild
            Tree.SelectedNode = n;
            Pump(ms: 150);
            return n;
        }

        private TreeNode Find(string path)
        {
            TreeNode n = Tree.Nodes.Count > 0 ? Tree.Nodes[0] : null;
            foreach (string p in path.Split('\\')) n = n?.Nodes.Cast<TreeNode>().FirstOrDefault(x => x.Text == p);
            return n;
        }

        /// <summary>Selects the list rows with these names.</summary>
        private void Pick(params string[] names)
        {
            Pump(() => List.Items.Cast<ListViewItem>().Count(i => names.Contains(i.Text)) == names.Length, 3000);
            foreach (ListViewItem i in List.Items) i.Selected = names.Contains(i.Text);
        }

        private string Local(string relative, string text = null)
        {
            string p = Path.Combine(work, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            if (text != null) File.WriteAllText(p, text);
            else File.Copy(Pdf(), p, true);
            return p;
        }

        /// <summary>A one-page PDF.</summary>
        private string Pdf()
        {
            string p = Path.Combine(work, "one.pdf.src");
            if (!File.Exists(p))
            {
                var doc = new PdfSharp.Pdf.PdfDocument();
                doc.AddPage();
                doc.Save(p);
            }
            return p;
        }

        /// <summary>Registers a local folder tree into the shared folder as a drop on its tree node and the register button do.</summary>
        private void Register(string localFolder, string cloudParent = Common)
        {
            TreeNode target = Select(cloudParent);
            Drop(target, localFolder);
            Get<Button>("button_serverUpload").PerformClick();
            Pump(() => Get<List<CloudClass.nonefile>>("noneFile_lst").Count == 0 && ApplicationData.Instance.GetDocumentListCompletion);
        }

        /// <summary>A drop of local files or folders from the desktop on a tree node.</summary>
        private void Drop(TreeNode target, params string[] items)
        {
            System.Drawing.Point at = Tree.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, items), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            Call("treeView_cloud_DragEnter", Tree, e);
            Call("treeView_cloud_DragDrop", Tree, e);
        }

        /// <summary>The server's documents as "folder/name" → file id, read afresh.</summary>
        private Dictionary<string, string> ServerDocs()
        {
            string err = "";
            var folders = new List<WebAPI.TerioFolder>();
            Class_fuc.GetAPI_Folder(Class_fuc.GetProjectID(), folders, new List<WebAPI.TerioGroup>(), ref err);
            var docs = new List<TCWebAPI.TerioUserFile>();
            Class_fuc.GetAPI_FileInfo(Class_fuc.GetProjectID(), null, docs, ref err);
            return docs.ToDictionary(d => folders.First(f => f.Id == d.FolderId).Name + "/" + d.OrgFileName, d => d.FileId);
        }

        private List<string> Folders()
        {
            string err = "";
            var folders = new List<WebAPI.TerioFolder>();
            Class_fuc.GetAPI_Folder(Class_fuc.GetProjectID(), folders, new List<WebAPI.TerioGroup>(), ref err);
            return folders.Select(f => f.Name).ToList();
        }

        private List<string> Trash()
        {
            var list = new List<Class_cls.Val_LViewFile>();
            Class_fuc.GetAPI_TrashList(Class_fuc.GetProjectID(), ref list);
            return list.Select(v => v.OrgFileNM).ToList();
        }

        private byte[] Stored(string fileId) => File.ReadAllBytes(Path.Combine(cloud.DataDir, "files", fileId, "base.pdf"));

        // ---- one test a job ----

        // A folder tree and a JPEG dropped on the shared folder are registered; the JPEG as a PDF of its own.
        [Fact]
        public void Register_DroppedFolderTreeAndJpeg_ReachTheServerAsPdf()
        {
            Local("register\\sub\\plan.pdf".Replace('\\', Path.DirectorySeparatorChar));
            string jpg = Path.Combine(work, "site.jpg");
            using (var bmp = new System.Drawing.Bitmap(40, 30)) bmp.Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);

            TreeNode common = Select(Common);
            Drop(common, Path.Combine(work, "register"), jpg);
            Select(Common + "\\register\\sub");
            Assert.Equal(new[] { "plan.pdf" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));   // waiting in a sub-folder
            Get<Button>("button_serverUpload").PerformClick();
            Pump(() => ServerDocs().ContainsKey(Common + "/site.jpg.pdf"));

            Dictionary<string, string> docs = ServerDocs();
            Assert.Contains(Common + "/register/sub", Folders());
            Assert.Equal(File.ReadAllBytes(Pdf()), Stored(docs[Common + "/register/sub/plan.pdf"]));
            string converted = System.Text.Encoding.ASCII.GetString(Stored(docs[Common + "/site.jpg.pdf"]));
            Assert.StartsWith("%PDF", converted);
            Assert.Contains("/DCTDecode", converted);
            Assert.Empty(Get<List<CloudClass.nonefile>>("noneFile_lst"));
        }

        // A folder another user made appears in the tree after synchronising.
        [Fact]
        public void Synchronise_ShowsWhatAnotherUserAdded()
        {
            var bob = new TCWebAPI.WebApi(Class_fuc.DocumentUrl, Class_fuc.Uuid, work);
            Assert.True(bob.SignIn("bob", CloudFixture.Password, false).NoError());
            Assert.True(bob.CreateFolder(Class_fuc.GetProjectID(), Common + "/fromBob", "", "", 0, "").NoError());
            Select(Common);
            Assert.DoesNotContain("fromBob", Tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));

            Get<Button>("button_serverSynchronism").PerformClick();
            Pump(() => ApplicationData.Instance.GetDocumentListCompletion);

            Assert.NotNull(Select(Common + "\\fromBob"));
        }

        // The download button saves the chosen files and folders into the folder picked (the desktop);
        // a TIFF comes back as the PDF the download makes of it (with its annotations).
        [Fact]
        public void Download_FileAndFolder_ComeBackIntoThePickedFolder()
        {
            Local("download\\doc.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Local("download\\inner\\deep.pdf".Replace('\\', Path.DirectorySeparatorChar));
            using (var tif = new System.Drawing.Bitmap(40, 30)) tif.Save(Path.Combine(work, "download", "scan.tif"), System.Drawing.Imaging.ImageFormat.Tiff);
            Register(Path.Combine(work, "download"));
            Select(Common + "\\download");
            Pick("doc.pdf", "scan.tif", "inner");

            Click("button_serverDownload_Click");
            Pump(() => !Get<bool>("startDownload"));

            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(desktop, "doc.pdf")));
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(desktop, "scan.pdf")));
            Assert.True(File.Exists(Path.Combine(desktop, "inner", "deep.pdf")));
        }

        // The stop button ends a running download as discontinued, and nothing is saved. (The status
        // line is then overwritten by EndViewerSavePdf's take-out message, as after every download.)
        [Fact]
        public void Download_Stopped_SavesNothing()
        {
            Local("stopped\\stop.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "stopped"));
            Select(Common + "\\stopped");
            Pick("stop.pdf");
            var states = new List<string>();
            Get<ToolStripStatusLabel>("toolStripStatusLabel_state").TextChanged += (o, e) => states.Add(((ToolStripItem)o).Text);

            Call("button_serverDownload_Click", form, EventArgs.Empty);
            Assert.True(Get<bool>("startDownload"), "the download started");
            Get<Button>("buttonStop").PerformClick();
            Pump(() => !Get<bool>("startDownload"));

            Assert.Contains(Resources("msg_DownloadDiscontinued"), states);
            Assert.False(File.Exists(Path.Combine(desktop, "stop.pdf")));
        }

        // Drag out: a drop outside the program downloads the selection into the folder the drop data
        // names. The stand-in Windows has no other program's window, so the drop is the download the
        // drag hook's mouse-up starts (DragDropDownload past its window check).
        [Fact]
        public void DragOut_DownloadsTheSelectionWhereTheDropDataPoints()
        {
            Local("dragOut\\out.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "dragOut"));
            Select(Common + "\\dragOut");
            Pick("out.pdf");
            var files = ((System.Collections.IEnumerable)Call("Get_ListFiles_selectFile", true)).Cast<Class_cls.Val_LViewFile>().Select(v => v.FilePath).ToList();
            string dropFolder = Path.Combine(Class_info.TreioCloud_tmp(), "alice");

            Call("DownloadFile", dropFolder, files, new List<string>());

            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(dropFolder, "out.pdf")));
        }

        // A file dragged onto another folder moves there by the menu's move; a Ctrl-drop copies.
        [Fact]
        public void MoveAndCopy_InsideTheCloud()
        {
            Local("moveCopy\\a.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Local("moveCopy\\b.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.Combine(work, "moveCopy", "to"));
            Local("moveCopy\\to\\keep.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "moveCopy"));
            string to = Select(Common + "\\moveCopy\\to").Name;

            Select(Common + "\\moveCopy");
            DragListTo(to, "a.pdf", ctrl: false);
            Call("toolStripMenuItem_fileMove_Click", form, EventArgs.Empty);
            Pick("b.pdf");
            DragListTo(to, "b.pdf", ctrl: true);

            Dictionary<string, string> docs = ServerDocs();
            Assert.Contains(Common + "/moveCopy/to/a.pdf", docs.Keys);
            Assert.DoesNotContain(Common + "/moveCopy/a.pdf", docs.Keys);
            Assert.Contains(Common + "/moveCopy/to/b.pdf", docs.Keys);
            Assert.Contains(Common + "/moveCopy/b.pdf", docs.Keys);
        }

        /// <summary>A list drag of the named rows dropped on a folder, as the drag handlers leave it.</summary>
        private void DragListTo(string folderId, string name, bool ctrl)
        {
            Pick(name);
            Set("DS", CloudClass.DragState.CopyMoveItem);
            Set("DB", CloudClass.DragSource.ListItem);
            Set("focusedFolderID", folderId);
            Call("SetDragCopyToMove_FolFile", new DragEventArgs(null, ctrl ? 8 : 0, 0, 0, DragDropEffects.All, DragDropEffects.Move), null, null);
        }

        // A new folder is made, renamed by label edit and deleted; a file is renamed in the list.
        [Fact]
        public void NewFolder_Rename_Delete()
        {
            Local("edit\\old.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "edit"));
            Select(Common + "\\edit");

            Click("toolStripMenuItem_tree_folderAdd_Click");
            TreeNode made = Tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith(Class_MSG.msgLst.addFolder));
            Tree.SelectedNode = made;
            Tree.LabelEdit = true;   // as a mouse-down on the tree leaves it
            Click("ToolStripMenuItem_tree_rename_Click");
            All(Tree).OfType<TextBox>().First().Text = "renamed";
            made.EndEdit(false);
            Assert.Contains(Common + "/edit/renamed", Folders());

            Select(Common + "\\edit\\renamed");
            Click("toolStripMenuItem_tree_folderDel_Click");
            Assert.DoesNotContain(Common + "/edit/renamed", Folders());

            Select(Common + "\\edit");
            Pick("old.pdf");
            Click("toolStripMenuItem_list_fileReNM_Click");
            TextBox name = Get<TextBox>("textBoxFileName");
            Pump(() => name.Visible, 3000);
            name.Text = "new.pdf";
            Call("textBoxFileName_Leave", name, EventArgs.Empty);
            Pump(() => ServerDocs().ContainsKey(Common + "/edit/new.pdf"), 3000);
            Assert.Contains(Common + "/edit/new.pdf", ServerDocs().Keys);
        }

        // Deleted files go to the trash box, from where one is recovered, one deleted for good and the rest cleaned up.
        [Fact]
        public void TrashBox_RecoverDeletePermanentlyCleanUp()
        {
            foreach (string n in new[] { "t1.pdf", "t2.pdf", "t3.pdf" }) Local(Path.Combine("trash", n));
            Register(Path.Combine(work, "trash"));
            Select(Common + "\\trash");
            Pick("t1.pdf", "t2.pdf", "t3.pdf");
            Click("toolStripMenuItem_list_fileDel_Click");
            Assert.Subset(new HashSet<string>(Trash()), new HashSet<string> { "t1.pdf", "t2.pdf", "t3.pdf" });
            var trashed = new List<Class_cls.Val_LViewFile>();
            Class_fuc.GetAPI_TrashList(Class_fuc.GetProjectID(), ref trashed);
            Assert.Equal(907, Class_fuc.IsExistsFileInTrashBox(Class_fuc.GetProjectID(), trashed.FindAll(v => v.FilePath == Common + "/trash/t3.pdf")).RetCode);

            Select(Resources("garbageCan"));
            Pick("t1.pdf");
            Click("toolStripMenuItem_list_fileRecover_Click");
            Assert.Contains(Common + "/trash/t1.pdf", ServerDocs().Keys);

            Select(Resources("garbageCan"));
            Pick("t2.pdf");
            Click("toolStripMenuItem_list_fileDelTrash_Click");
            Assert.DoesNotContain("t2.pdf", Trash());
            Assert.Contains("t3.pdf", Trash());
            Assert.DoesNotContain("t2.pdf", List.Items.Cast<ListViewItem>().Select(i => i.Text));

            Click("ToolStripMenuItem_tree_cleanUpTrash_Click");
            Assert.Empty(Trash());
            Assert.Empty(List.Items);
        }

        private static string Resources(string name) => Properties.Resources.ResourceManager.GetString(name);

        // A folder tree chosen in the list is taken out through the list's menu into the picked folder, each
        // document as its file and its PDF, with the result list; after a download in the same session, which
        // leaves its progress callback set.
        [Fact]
        public void TakeOut_FolderTreeIntoPickedFolder()
        {
            Local("takeout\\top.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Local("takeout\\sub\\low.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "takeout"));
            Select(Common + "\\takeout");
            Pick("top.pdf");
            Click("button_serverDownload_Click");
            Pump(() => !Get<bool>("startDownload"));
            Select(Common);
            Pick("takeout");

            ListMenu("toolStripMenuItem_tcTakeout");

            Assert.True(File.Exists(Path.Combine(desktop, "takeout", "top.pdf.Terio.pdf")));
            Assert.True(File.Exists(Path.Combine(desktop, "takeout", "sub", "low.pdf.Terio.pdf")));
            Assert.True(File.Exists(Path.Combine(desktop, Resources("file_tcTakeout_takenout_result"))));
            Assert.False(File.Exists((string)typeof(Form_main).GetField("tcTakeouStatusFile", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)));
        }

        /// <summary>
        /// Opens the list's menu as a right-click on the list does and clicks an item of it. A click that never
        /// returns (its work waiting on this thread) fails after a minute instead of stopping the run.
        /// </summary>
        private void ListMenu(string name)
        {
            var menu = Get<ContextMenuStrip>("contextMenuStrip_list");
            menu.Show(List, new System.Drawing.Point(5, 5));
            ToolStripItem item = Assert.Single(menu.Items.Find(name, false));
            Assert.True(item.Enabled, name);
            var ui = System.Threading.Thread.CurrentThread;
            bool stuck = false;
            using (new System.Threading.Timer(_ => { stuck = true; ui.Abort(); }, null, 60000, System.Threading.Timeout.Infinite))
                try { item.PerformClick(); } catch (System.Threading.ThreadAbortException) { System.Threading.Thread.ResetAbort(); }
            menu.Close();
            Assert.False(stuck, name + " did not return");
            Pump(ms: 100);
        }

        // A folder chosen in the list is copied through the list's menu into another project's shared folder.
        [Fact]
        public void CopyOtherProject_FolderIntoTheChosenProject()
        {
            Local("copyOther\\copied.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "copyOther"));
            Select(Common);
            Pick("copyOther");
            // its progress dialogs are left to themselves; the project's folders load when it is chosen
            onDialog = f => f.GetType().Name.StartsWith("ProgressBarForm") || f is fol_main.CopyOtherPrj && CopyTo(f, "Site-B");

            ListMenu("toolStripMenuItem_copyOtherPrj");

            string err = "";
            var folders = new List<WebAPI.TerioFolder>();
            string siteB = Class_fuc._WebApi.ProjectList.Find(p => p.Name == "Site-B").Id;
            Class_fuc.GetAPI_Folder(siteB, folders, new List<WebAPI.TerioGroup>(), ref err);
            WebAPI.TerioFolder copied = folders.Single(x => x.Name == Common + "/copyOther");
            var docs = new List<TCWebAPI.TerioUserFile>();
            Class_fuc.GetAPI_FileInfo(siteB, null, docs, ref err);
            Assert.Equal("copied.pdf", docs.Single(x => x.FolderId == copied.Id).OrgFileName);
            Assert.Contains(shown, t => t.Contains(Resources("finish")));
        }

        private static bool CopyTo(Form f, string project)
        {
            TreeView tree = All(f).OfType<TreeView>().First();
            TreeNode prj = tree.Nodes.Cast<TreeNode>().First(n => n.Text == project);
            tree.SelectedNode = prj;
            tree.SelectedNode = prj.Nodes.Cast<TreeNode>().First(n => n.Text == Resources("commonFolder"));
            All(f).OfType<Button>().First(b => b.Name == "button_ok").PerformClick();
            return true;
        }

        // The .Terio files of a local folder tree are registered under the folder shown, through the list's menu.
        [Fact]
        public void BatchRegistration_TerioTreeUnderSelectedFolder()
        {
            Local("batch\\one.pdf.Terio".Replace('\\', Path.DirectorySeparatorChar));
            Local("batch\\sub\\two.pdf.Terio".Replace('\\', Path.DirectorySeparatorChar));
            Local("batch\\skip.txt".Replace('\\', Path.DirectorySeparatorChar), "not a take-out");
            Select(Common);
            Pick();
            onDialog = f => f is fol_main.TcRegistListView && ChooseInRegistList(f, work, "batch");

            ListMenu("toolStripMenuItem_tcRegist");

            Dictionary<string, string> docs = ServerDocs();
            Assert.Contains(Common + "/batch/one.pdf", docs.Keys);
            Assert.Contains(Common + "/batch/sub/two.pdf", docs.Keys);
            Assert.DoesNotContain(docs.Keys, k => k.EndsWith("skip.txt"));
        }

        /// <summary>Opens a folder in the registration list, selects one entry and presses OK.</summary>
        private static bool ChooseInRegistList(Form f, string folder, string entry)
        {
            Invoke(f, "updateListView", folder);
            ListView list = All(f).OfType<ListView>().First();
            foreach (ListViewItem i in list.Items) i.Selected = i.Text == entry;
            All(f).OfType<Button>().First(b => b.Name == "TcRegistListViewOKButton").PerformClick();
            return true;
        }

        // ---- the rules the jobs rest on ----

        // A name already in the folder asks: rename registers the file beside it as name[1], overwrite replaces it.
        [Fact]
        public void Register_SameNameAgain_RenameKeepsBothOverwriteReplaces()
        {
            Local("sameName\\same.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "sameName"));
            string again = Local("again\\same.pdf".Replace('\\', Path.DirectorySeparatorChar), null);
            File.AppendAllText(again, "%changed\n");
            string choice = null;
            onDialog = f => f is Form_orverwriteMSG && Press(f, choice);

            foreach (string c in new[] { Resources("rename"), Resources("overwrite") })
            {
                choice = c;
                Drop(Select(Common + "\\sameName"), again);
                Get<Button>("button_serverUpload").PerformClick();
                Pump(() => Get<List<CloudClass.nonefile>>("noneFile_lst").Count == 0);
            }

            Dictionary<string, string> docs = ServerDocs();
            Assert.Equal(File.ReadAllBytes(again), Stored(docs[Common + "/sameName/same[1].pdf"]));
            Assert.Equal(File.ReadAllBytes(again), Stored(docs[Common + "/sameName/same.pdf"]));
        }

        private static bool Press(Form f, string text)
        {
            All(f).OfType<Button>().First(b => b.Text == text).PerformClick();
            return true;
        }

        // Registering into a folder whose group another user has locked is refused: the file stays waiting.
        [Fact]
        public void Register_IntoGroupLockedByAnother_IsRefusedAndStaysPending()
        {
            Local("locked\\first.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "locked"));
            string group = Class_fuc.Get_GroupID_id(Select(Common + "\\locked").Name);
            var bob = new TCWebAPI.WebApi(Class_fuc.DocumentUrl, Class_fuc.Uuid, work);
            Assert.True(bob.SignIn("bob", CloudFixture.Password, false).NoError());
            Assert.True(bob.LockGroup(new List<string> { group }).NoError());
            try
            {
                Drop(Select(Common + "\\locked"), Local("late.pdf"));
                Get<Button>("button_serverUpload").PerformClick();
            }
            finally
            {
                bob.UnlockGroup(new List<string> { group });
            }
            Assert.DoesNotContain(Common + "/locked/late.pdf", ServerDocs().Keys);
            Assert.Contains(Get<List<CloudClass.nonefile>>("noneFile_lst"), n => n.treeFilePath.EndsWith("late.pdf"));
        }

        // A file of 256 MiB or more stops the registration with a message; its folder's files stay waiting.
        [Fact]
        public void Register_FileOf256MiB_FolderStaysPending()
        {
            string big = Local(Path.Combine("big", "big.pdf")), small = Local(Path.Combine("big", "small.pdf"));
            using (var f = File.OpenWrite(big)) f.SetLength(256L * 1024 * 1024);

            Drop(Select(Common), Path.Combine(work, "big"));
            Get<Button>("button_serverUpload").PerformClick();

            Assert.Contains(shown, t => t.Contains(Resources("LimitUploadSize250MB")));
            Assert.Equal(new[] { big, small }, Get<List<CloudClass.nonefile>>("noneFile_lst").Select(n => n.ExistsFilePath).OrderBy(x => x));
            Assert.DoesNotContain(Common + "/big/small.pdf", ServerDocs().Keys);
        }

        // A registration stopped while it sends keeps its folder's files waiting, with the one to retry (a JPEG that is none).
        [Fact]
        public void Register_Stopped_FolderStaysPending()
        {
            string pdf = Local(Path.Combine("stopped", "a.pdf")), jpg = Local(Path.Combine("stopped", "b.jpg"), "no picture");

            Drop(Select(Common), Path.Combine(work, "stopped"));
            // the stop comes in the registration's first message pump, after it has cleared the stop flag
            form.BeginInvoke((MethodInvoker)(() => Class_fuc._WebApi.CancelDownload = true));
            Get<Button>("button_serverUpload").PerformClick();

            Assert.Contains(shown, t => t.Contains(Resources("ToPdfError")));
            Assert.Equal(new[] { pdf, jpg }, Get<List<CloudClass.nonefile>>("noneFile_lst").Select(n => n.ExistsFilePath).OrderBy(x => x));
            Assert.DoesNotContain(Common + "/stopped/a.pdf", ServerDocs().Keys);
        }

        // Moving two folders of which the first is already in the destination: both end up there.
        [Fact]
        public void MoveFolders_FirstAlreadyInDestination_BothMoved()
        {
            foreach (string f in new[] { "a/x.pdf", "b/y.pdf", "to/a/z.pdf" }) Local(Path.Combine("moveFolders", f));
            Register(Path.Combine(work, "moveFolders"));
            var from = new List<string> { Select(Common + "\\moveFolders\\a").Name, Select(Common + "\\moveFolders\\b").Name };
            var wait = new List<CloudClass.waitfile>();
            var handles = new List<int>();
            string err = "", trash = "";

            Assert.True(Class_fuc.Set_MoveFolder(Class_fuc.GetProjectID(), from, Select(Common + "\\moveFolders\\to").Name, ref wait, ref handles, true, ref err, ref trash), err);

            Assert.Subset(new HashSet<string>(ServerDocs().Keys), new HashSet<string> { Common + "/moveFolders/to/a/x.pdf", Common + "/moveFolders/to/a/z.pdf", Common + "/moveFolders/to/b/y.pdf" });
            Assert.DoesNotContain(Common + "/moveFolders/b", Folders());
        }

        // A log file that can't be written fails that write only: the log lock is free for the next one.
        [Fact]
        public void WriteLog_UnwritableFile_LeavesTheLogLockFree()
        {
            int use = CloudClass.IniSettings.UseLog;
            string path = CloudClass.IniSettings.LogPath;
            CloudClass.IniSettings.UseLog = Class_fuc.log_lvl.Debug;
            CloudClass.IniSettings.LogPath = Path.Combine(work, "gone", "log.txt");
            try
            {
                Assert.ThrowsAny<IOException>(() => Class_fuc.WriteLog(Class_fuc.log_lvl.Error, "x"));
                Assert.Equal(1, Log.LogManager.Instance.semaphoreWriteLog.CurrentCount);
            }
            finally
            {
                CloudClass.IniSettings.UseLog = use;
                CloudClass.IniSettings.LogPath = path;
            }
        }

        // On a prepaid domain a download past the points left is refused before the folder is asked for;
        // one within them is downloaded.
        [Fact]
        public void Download_PrepaidDomain_OnlyWithinThePointsLeft()
        {
            cloud.Seed("--domain", "dom2:Prepaid", "--contract", "prepaid", "--start", "2020/01/01", "--end", "2099/12/31", "--points", "1",
                "--user", "carol:" + CloudFixture.Password + ":TS0,TS1", "--project", "Site-P");
            SignIn("carol");
            Local("prepaid\\paid.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Local("prepaid\\more.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "prepaid"));
            Select(Common + "\\prepaid");
            Pick("paid.pdf", "more.pdf");

            Click("button_serverDownload_Click");

            Assert.Contains(shown, t => t.Contains(Resources("PripaidPointOver")));
            Assert.False(Get<bool>("startDownload"));
            Assert.False(File.Exists(Path.Combine(desktop, "paid.pdf")));

            Pick("paid.pdf");
            Click("button_serverDownload_Click");
            Pump(() => !Get<bool>("startDownload"));
            Assert.True(File.Exists(Path.Combine(desktop, "paid.pdf")));
        }

        private static string StatusFile(string field) => (string)typeof(Form_main).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private static void WriteXml<T>(string path, T data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var w = new StreamWriter(path)) new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(w, data);
        }

        private static string Enc(string s) => Utility.Aes.EncryptString(s, Properties.Resources.AesPassword);

        // A stopped take-out resumes from its status file: what the read-end list records as taken out is not taken again.
        [Fact]
        public void TakeOut_Resume_TakesOutOnlyWhatTheStoppedRunLeft()
        {
            Local("takeoutResume\\done.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Local("takeoutResume\\rest.pdf".Replace('\\', Path.DirectorySeparatorChar));
            Register(Path.Combine(work, "takeoutResume"));
            string folder = Select(Common + "\\takeoutResume").Name;
            string output = Path.Combine(desktop, "resumeOut");
            Directory.CreateDirectory(output);
            WriteXml(StatusFile("tcTakeouStatusFile"), new fol_main.TcTakeoutResumeData
            {
                UserId = Class_fuc._WebApi.LoginId, ProjectId = Class_fuc.GetProjectID(), FolderId = folder, FileId = "", WinFolder = output,
            });
            WriteXml(StatusFile("tcTakeoutReadEndFile"), new fol_main.TcTakeoutReadEndInfo
            {
                Files = new List<fol_main.TcTakeoutReadEndInfo.FileModel> { new fol_main.TcTakeoutReadEndInfo.FileModel {
                    ProjectId = Enc(Class_fuc.GetProjectID()), FolderId = Enc(folder), FileId = Enc(ServerDocs()[Common + "/takeoutResume/done.pdf"]),
                    PhotoCount = Enc("0"), FullPath = Enc(Path.Combine(output, "takeoutResume", "done.pdf")) } },
            });
            onDialog = f => f is fol_main.TcTakeoutRegistMessageBox && Press(f, Resources("button_continue"));

            Click("toolStripMenuItem_tcTakeout_Click");

            Assert.True(File.Exists(Path.Combine(output, "takeoutResume", "rest.pdf.Terio.pdf")), string.Join(";", shown));
            Assert.False(File.Exists(Path.Combine(output, "takeoutResume", "done.pdf.Terio.pdf")));
            Assert.False(File.Exists(StatusFile("tcTakeouStatusFile")));
        }

        // Take-out status data another user left can't be continued: only a new run or cancel is offered.
        [Fact]
        public void TakeOut_StatusOfAnotherUser_OffersNoContinue()
        {
            Select(Common);
            WriteXml(StatusFile("tcTakeouStatusFile"), new fol_main.TcTakeoutResumeData
            {
                UserId = "bob", ProjectId = Class_fuc.GetProjectID(), FolderId = Select(Common).Name, FileId = "", WinFolder = desktop,
            });
            string[] offered = null;
            onDialog = f => f is fol_main.TcTakeoutRegistMessageBox && (offered = All(f).OfType<Button>().Select(b => b.Text).ToArray()) != null
                && Press(f, Resources("no"));
            try
            {
                Click("toolStripMenuItem_tcTakeout_Click");
            }
            finally
            {
                File.Delete(StatusFile("tcTakeouStatusFile"));
            }

            Assert.Equal(new[] { Resources("yes"), Resources("no") }.OrderBy(x => x), offered.OrderBy(x => x));
        }

        // A stopped batch registration resumes: files its end list records as registered are not registered again.
        [Fact]
        public void BatchRegistration_Resume_RegistersOnlyTheRest()
        {
            string done = Local("batchResume\\done.pdf.Terio".Replace('\\', Path.DirectorySeparatorChar));
            Local("batchResume\\rest.pdf.Terio".Replace('\\', Path.DirectorySeparatorChar));
            string folder = Select(Common).Name;
            WriteXml(StatusFile("tcRegistStatusFile"), new fol_main.TcRegistResumeData
            {
                UserId = Class_fuc._WebApi.LoginId, ProjectId = Class_fuc.GetProjectID(), FolderId = folder,
                WinParent = work, WinFolder = Path.Combine(work, "batchResume"), WinFile = "",
            });
            WriteXml(StatusFile("tcRegistRegistEndFile"), new fol_main.TcRegistRegistEndInfo
            {
                Files = new List<fol_main.TcRegistRegistEndInfo.FileModel> { new fol_main.TcRegistRegistEndInfo.FileModel {
                    ProjectId = Enc(Class_fuc.GetProjectID()), FolderId = Enc(folder), FullPath = Enc(done) } },
            });
            onDialog = f => f is fol_main.TcTakeoutRegistMessageBox && Press(f, Resources("button_continue"));

            Click("toolStripMenuItem_tcRegist_Click");

            Dictionary<string, string> docs = ServerDocs();
            Assert.Contains(Common + "/batchResume/rest.pdf", docs.Keys);
            Assert.DoesNotContain(Common + "/batchResume/done.pdf", docs.Keys);
            Assert.False(File.Exists(StatusFile("tcRegistStatusFile")));
        }

        // Unreadable registration status data is deleted with a notice, and the run starts afresh.
        [Fact]
        public void BatchRegistration_UnreadableStatus_IsDeletedAndRunStartsAfresh()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StatusFile("tcRegistStatusFile")));
            File.WriteAllText(StatusFile("tcRegistStatusFile"), "not xml");
            Select(Common);
            bool listOpened = false;
            onDialog = f => f is fol_main.TcRegistListView && (listOpened = true) && Press(f, Resources("cancel"));

            Click("toolStripMenuItem_tcRegist_Click");

            Assert.False(File.Exists(StatusFile("tcRegistStatusFile")));
            Assert.Contains(shown, t => t.Contains(Resources("msg_tcRegist_readError")));
            Assert.True(listOpened);
        }

        // The progress dialogs, shown again after a Close, still refuse a close that Close did not ask for.
        [Fact]
        public void ProgressDialogs_ShownAgain_RefuseACloseNotAsked()
        {
            foreach (bool withCancel in new[] { false, true })
            {
                Action show = () => { if (withCancel) Utility.ProgressDialogWithCancel.Instance.Show(form); else Utility.ProgressDialog.Instance.Show(form); };
                Action close = withCancel ? (Action)Utility.ProgressDialogWithCancel.Instance.Close : Utility.ProgressDialog.Instance.Close;
                show();
                close();
                show();
                Form f = Application.OpenForms.Cast<Form>().Last(x => x.GetType().Name.StartsWith("ProgressBarForm") && !x.IsDisposed);
                f.Invoke((Action)f.Close);
                Pump(ms: 300);
                bool open = !f.IsDisposed && f.Visible;
                close();
                Assert.True(open, withCancel ? "ProgressDialogWithCancel" : "ProgressDialog");
            }
        }
    }
}
