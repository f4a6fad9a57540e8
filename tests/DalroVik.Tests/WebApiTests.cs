/*
 * Exercises the program's cloud jobs end to end against the server that CloudFixture seeds. Each
 * test signs in through the fixture and selects a project, so that Class_fuc.localProject holds
 * the project's folder tree. It then calls Class_fuc, or the WebApi kept in Class_fuc._WebApi, and
 * checks the outcome by reselecting the project and reading the tree again. Helpers make uniquely
 * named folders and upload generated bytes from a temp directory that belongs to each test
 * instance. The last tests point a WebApi at a local HttpListener that returns scripted replies,
 * so its handling of broken zips, short ranges and HTTP errors can be checked without the seeded
 * server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CloudClass;
using TCWebAPI;
using WebAPI;
using Xunit;

namespace DalroVik.Tests
{
    /// <summary>
    /// The server side of the jobs, through Class_fuc and WebApi as the program joins them, against the
    /// stand-in server; then the rules they rest on. They sign in as users of domains of their own.
    /// </summary>
    [Collection("cloud")]
    public class WebApiTests
    {
        /// <summary>
        /// Common is the top shared folder of the project, and the tests build paths under it with
        /// "/" separators. User and Project name the account and project that the constructor
        /// seeds.
        /// </summary>
        const string User = "apiuser", Project = "Api-Site", Common = "共有フォルダー";
        /// <summary>
        /// This flag is static because xUnit builds a new instance for each test, and the domain
        /// must be seeded only once per run. It is not locked; it relies on the tests of one
        /// collection running one at a time.
        /// </summary>
        static bool seeded;
        readonly CloudFixture cloud;
        /// <summary>
        /// The directory name ends in a GUID in "N" form (32 hex digits, no dashes), so the files
        /// written by one test instance never collide with those of another.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "webapi_" + Guid.NewGuid().ToString("N"));

        public WebApiTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            Directory.CreateDirectory(tmp);
            if (!seeded)
            {
                // The seed creates domain apidom with a standard contract, User with the TS0 and
                // TS1 authorities, apits6 with only TS6, and the project. The sign-in test relies
                // on apits6 lacking the authority that User has.
                cloud.Seed("--domain", "apidom", "--contract", "standard", "--start", "2020/01/01", "--end", "2099/12/31", "--user", User + ":secret:TS0,TS1", "--user", "apits6:secret:TS6", "--project", Project);
                seeded = true;
            }
        }

        // ---- helpers: the program's own sign-in and project selection, a new folder, an upload ----

        static string SignIn(string user = User, string project = Project) => CloudFixture.SignIn(user, project);

        /// <summary>
        /// Looks a folder up by its full path in the cached list of the selected project, so it
        /// sees only what the last SET_SelectProject loaded. It returns null for a path that is not
        /// there.
        /// </summary>
        static TerioFolder Folder(string path) => Class_fuc.localProject.TFolder_lst.Find(f => f.Name == path);

        static List<TerioUserFile> Files(string prj, string path)
        {
            string err = "";
            // Reselecting the project reloads localProject, so the listing reflects changes made
            // since the last selection.
            Class_fuc.SET_SelectProject(prj, ref err, true);
            var folder = Folder(path);
            // Returns null when the folder is absent from the tree; the delivery test relies on
            // this to show that a deleted folder is gone.
            return folder == null ? null : Class_fuc.localProject.FolTUFile_lst.Find(f => f.FolID == folder.Id).TUFile_lst;
        }

        static TerioFolder NewFolder(string prj, string path, bool delivery = false)
        {
            var created = new List<TerioFolder>();
            string err = "";
            // Set_NewFolder takes a list of paths and fills created. The assertion passes err as
            // its message, so a refusal shows the program's own text. The delivery flag asks for a
            // delivery subfolder.
            Assert.True(Class_fuc.Set_NewFolder(prj, new List<string> { path }, ref created, false, ref err, delivery), err);
            return Folder(path);
        }

        string Upload(string prj, string folderPath, string name, byte[] data)
        {
            string local = Path.Combine(tmp, name);
            File.WriteAllBytes(local, data);
            // treeFilePath is where the file lands in the project tree ("folder/name"). The same
            // local file is given as both the existing path and the upload path.
            var none = new List<nonefile> { new nonefile { treeFilePath = folderPath + "/" + name, ExistsFilePath = local, UpFilePath = local, ServerSideName = name } };
            var wait = new List<waitfile>();
            string err = "";
            // After Set_UploadFile and Set_ConvertStaut, the test expects exactly one waitfile,
            // whose FilID is the server's id for the new file.
            Assert.Equal(UploadResult.Success, Class_fuc.Set_UploadFile(prj, ref none, ref wait, ref err, ""));
            Class_fuc.Set_ConvertStaut(ref wait);
            return wait.Single().FilID;
        }

        void UploadRaw(string prj, string folderPath, string name, byte[] data)
        {
            string local = Path.Combine(tmp, name), err = "";
            File.WriteAllBytes(local, data);
            var none = new List<nonefile> { new nonefile { treeFilePath = folderPath + "/" + name, ExistsFilePath = local, UpFilePath = local, ServerSideName = name } };
            var wait = new List<waitfile>();
            // Raw data for delivery folders goes through Set_UploadFileDelivery. There is no
            // conversion step and no id comes back, so callers find the file by listing the
            // folder.
            Assert.Equal(UploadResult.Success, Class_fuc.Set_UploadFileDelivery(prj, ref none, ref wait, ref err));
        }

        /// <summary>A delivery folder (top, made by the administrator) with the given subfolders.</summary>
        static string DeliveryFolder(string prj, params string[] subs)
        {
            var api = Class_fuc._WebApi;
            // Delivery folders must be switched on for the project first. The call keeps the
            // seeded name and passes -1, -1 and 100 for the numeric arguments.
            Assert.True(api.ModifyProject(prj, Project, "", -1, -1, TerioProject.IsEnableDeliveryFolderType.Use, 100).NoError());
            string top = Unique("deliv"), err = "";
            Assert.True(api.CreateDeliveryFolder(prj, top).NoError());
            // The project is reselected so the new top folder is in localProject before subfolders
            // are created under it by path.
            Class_fuc.SET_SelectProject(prj, ref err, true);
            foreach (string sub in subs) NewFolder(prj, top + "/" + sub, true);
            return top;
        }

        /// <summary>
        /// Produces not a real PDF but deterministic bytes of the given length. Byte i is i*7 +
        /// i/251 truncated to a byte; for example, i=300 gives 2100+1=2101, which wraps to 53. The
        /// i/251 term makes slices 256 bytes apart differ, so a chunk written at the wrong offset
        /// changes the content.
        /// </summary>
        static byte[] Pdf(int size) => Enumerable.Range(0, size).Select(i => (byte)(i * 7 + i / 251)).ToArray();

        /// <summary>
        /// Appends six hex characters of a GUID, so folders left by earlier tests in the shared
        /// seeded project don't collide with new ones.
        /// </summary>
        static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 6);

        // ---- jobs ----

        [Fact]
        public void SignIn_RefusesWrongPasswordAndMissingAuthority()
        {
            string err = "";
            bool over = false;
            // WebApi_Load must succeed before Class_fuc.SignIn. Each failing call rewrites err, so
            // each assertion checks only the message of that call.
            Assert.True(Class_fuc.WebApi_Load());
            Assert.False(Class_fuc.SignIn(User, "wrong", ref err, ref over));
            Assert.Equal(Class_MSG.SigninMSG(901), err);
            // apits6 gives the right password but holds only TS6, so the sign-in is refused with
            // the no-authority message, not the password one.
            Assert.False(Class_fuc.SignIn("apits6", CloudFixture.Password, ref err, ref over));
            Assert.Equal(Class_MSG.msgLst.err_NoAuthority, err);
            Assert.True(Class_fuc.SignIn(User, CloudFixture.Password, ref err, ref over), err);
            Assert.Contains(Project, Class_fuc._WebApi.ProjectList.Select(p => p.Name));
            // The seeded standard contract is expected to report Charge rather than a trial
            // status.
            Assert.Equal(TrialStatus.Charge, Class_fuc._WebApi.Trial);
        }

        [Fact]
        public void OpenProject_ListsTheCommonAndPersonalFoldersWithTheirGroups()
        {
            SignIn();
            // After sign-in, the project tree holds the Common folder and a personal folder named
            // after the user.
            TerioFolder common = Folder(Common), mine = Folder(User);
            Assert.True(common.IsCommon);
            Assert.True(mine.IsPrivate);
            // Each of these folders maps to a non-empty group id; the lock test uses the group of
            // the personal folder.
            Assert.NotEqual("", Class_fuc.Get_GroupID_id(common.Id));
            Assert.NotEqual("", Class_fuc.Get_GroupID_id(mine.Id));
        }

        [Fact]
        public void UploadAndDownload_RoundTripInChunksAndRanges()
        {
            string prj = SignIn();
            string path = NewFolder(prj, Common + "/" + Unique("up")).Name;
            // Two full chunks take 2 × 1048576 = 2097152 bytes, which leaves 402848 for the third,
            // so the last chunk and the last range are short.
            byte[] data = Pdf(2500000);   // three 1 MiB chunks up, three ranges down
            string id = Upload(prj, path, "plan.pdf", data);
            Assert.Equal("plan.pdf", Files(prj, path).Single().OrgFileName);

            var got = new List<TerioFile>();
            string msg = "";
            // ApiDownloadFile returns 0 on success and saves the file in tmp under its id plus
            // ".pdf", not under its original name.
            Assert.Equal(0, Class_fuc.ApiDownloadFile(tmp, prj, new List<SyncFile> { new SyncFile("plan.pdf", id, 0, Folder(path).Id) }, ref got, ref msg, true));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(tmp, id + ".pdf")));
            var thumbs = new List<string>();
            // Thumbnails are fetched for the same id, and exactly one entry must come back for the
            // one file.
            Assert.True(Class_fuc.GetAPI_ThumbFiles(tmp, prj, Folder(path).Id, new List<string> { id }, ref thumbs).NoError());
            Assert.Single(thumbs);
        }

        [Fact]
        public void Files_RenameCopyAndMove()
        {
            string prj = SignIn();
            string a = NewFolder(prj, Common + "/" + Unique("a")).Name, b = NewFolder(prj, Common + "/" + Unique("b")).Name;
            string id = Upload(prj, a, "one.pdf", Pdf(1000));
            var wait = new List<waitfile>();
            var handles = new List<int>();
            string err = "", trash = "";
            // Rename and copy gather pending work in handles and wait. The test calls Set_Async
            // before listing b, and expects the copy to be there by then under the name the rename
            // gave it.
            Assert.True(Class_fuc.Set_RenameFile(prj, Folder(a).Id, id, "two.pdf", ref handles, ref wait, ref err), err);
            Assert.True(Class_fuc.Set_CopyFile(prj, Folder(a).Id, new List<string> { id }, Folder(b).Id, ref wait, ref handles, false, ref err, ref trash), err);
            Class_fuc.Set_Async(prj, ref handles, ref wait);
            Assert.Equal("two.pdf", Files(prj, b).Single().OrgFileName);
            // c lies inside a, so the move takes the file out of a's own file list while it stays
            // under a in the tree.
            string c = NewFolder(prj, a + "/c").Name;
            Assert.True(Class_fuc.Set_MoveFile(prj, Folder(a).Id, new List<string> { id }, Folder(c).Id, ref wait, ref handles, false, ref err, ref trash), err);
            Class_fuc.Set_Async(prj, ref handles, ref wait);
            Assert.Empty(Files(prj, a));
            Assert.Equal(id, Files(prj, c).Single().FileId);
        }

        [Fact]
        public void Folders_NewRenameMoveAndDelete()
        {
            string prj = SignIn();
            string x = Common + "/" + Unique("x"), y = Common + "/" + Unique("y");
            NewFolder(prj, x);
            NewFolder(prj, x + "/inner");
            string err = "", trash = "";
            // Renaming the parent takes its children along: after reloading, x+"/inner" appears as
            // x+"r/inner".
            Assert.True(Class_fuc.Set_RenameFolder(prj, Folder(x), x + "r", ref err), err);
            Class_fuc.SET_SelectProject(prj, ref err, true);
            Assert.NotNull(Folder(x + "r/inner"));
            NewFolder(prj, y);
            var wait = new List<waitfile>();
            var handles = new List<int>();
            Assert.True(Class_fuc.Set_MoveFolder(prj, new List<string> { Folder(x + "r").Id }, Folder(y).Id, ref wait, ref handles, false, ref err, ref trash), err);
            Class_fuc.SET_SelectProject(prj, ref err, true);
            // The move places the folder under y by its last path segment, so the new path is
            // y/<leaf of x>r. Path.GetFileName splits on '/' here as well.
            string moved = y + "/" + Path.GetFileName(x) + "r";
            Assert.NotNull(Folder(moved + "/inner"));
            Assert.Null(Folder(x + "r"));
            // Deleting y takes the moved subtree with it. The trash-box check for y is then
            // expected to return the code 906.
            Assert.True(Class_fuc.Set_DeleteFolder(prj, new List<string> { Folder(y).Id }, ref err, false), err);
            Class_fuc.SET_SelectProject(prj, ref err, true);
            Assert.Null(Folder(moved));
            Assert.Equal(906, Class_fuc.IsExistsFolderInTrashBox(prj, y).RetCode);
        }

        [Fact]
        public void Folders_CopyReportsSuccess()
        {
            string prj = SignIn();
            string x = Common + "/" + Unique("x"), y = Common + "/" + Unique("y");
            NewFolder(prj, x);
            NewFolder(prj, y);
            Upload(prj, x, "one.pdf", Pdf(1000));
            var wait = new List<waitfile>();
            var handles = new List<int>();
            string err = "", trash = "";
            // Unlike the moves, this copy passes true. The folder lands as y/<leaf of x> and keeps
            // its file.
            Assert.True(Class_fuc.Set_CopyFolder(prj, new List<string> { Folder(x).Id }, Folder(y).Id, ref wait, ref handles, true, ref err, ref trash), err);
            Class_fuc.Set_Async(prj, ref handles, ref wait);
            Assert.Equal("one.pdf", Files(prj, y + "/" + Path.GetFileName(x)).Single().OrgFileName);
        }

        [Fact]
        public void Folders_NameSearchEndsWhenTheTrashCheckFails()
        {
            string prj = SignIn(), name = Common + "/a", err = "";
            var taken = new List<TerioServiceFolder> { new TerioServiceFolder { Name = name } };
            WebApi api = Class_fuc._WebApi;
            // Port 1 on loopback normally refuses connections, so every server call made through
            // this WebApi fails at once.
            Class_fuc._WebApi = new WebApi("http://127.0.0.1:1/", "tsid", tmp);   // the server can't be reached
            try
            {
                // Set_FolderOrverwrite looks for a free name. The locally taken "a" pushes it on,
                // and since the trash check cannot reach the server, the search must stop at
                // "a[1]". It runs as a task with a 30 second wait, so a search that never ends
                // fails the test instead of hanging it.
                Task<bool> search = Task.Run(() => Class_fuc.Set_FolderOrverwrite(prj, taken, ref name, false, ref err));
                Assert.True(search.Wait(30000) && search.Result);
                Assert.Equal(Common + "/a[1]", name);
            }
            finally
            {
                // Restored in finally because _WebApi is static and the other tests in the
                // collection use it.
                Class_fuc._WebApi = api;
            }
        }

        [Fact]
        public void GroupLock_LockShowsTheLockerAndUnlockClears()
        {
            string prj = SignIn();
            // The domain must report the lock feature before locking is tried.
            Assert.True(Class_fuc.LockFuncExsit());
            string group = Class_fuc.Get_GroupID_id(Folder(User).Id), err = "";
            Class_fuc.LockGroup(new List<string> { group });
            // The lock status is keyed by the locker, and its only key must be the ContractorId of
            // the signed-in user.
            Assert.Equal(Class_fuc._WebApi.ThisUser.ContractorId, Class_fuc.GetLockUserLockStatus(group, ref err).Keys.Single());
            Class_fuc.UnlockGroup(new List<string> { group });
            Assert.Empty(Class_fuc.GetLockUserLockStatus(group, ref err));
        }

        [Fact]
        public void DeliveryFolder_RawDataUploadDownloadRenameAndDelete()
        {
            string prj = SignIn(), err = "";
            string top = DeliveryFolder(prj, "in");
            TerioFolder sub = Folder(top + "/in");
            // A subfolder made with the delivery flag inside a delivery top folder takes the
            // Delivery type.
            Assert.Equal(TerioFolder.FolderType.Delivery, sub.Type);
            byte[] data = Pdf(1500000);
            UploadRaw(prj, sub.Name, "raw.dat", data);
            TerioUserFile raw = Files(prj, sub.Name).Single();
            Assert.True(raw.IsRawData);

            string dl = Path.Combine(tmp, "dl");
            Directory.CreateDirectory(dl);
            var got = new List<TerioFile>();
            // Raw data downloads keep the original file name, while ApiDownloadFile names files by
            // id.
            Assert.Equal(0, Class_fuc.ApiDownloadFileRawData(dl, prj, new List<SyncFile> { new SyncFile("raw.dat", raw.FileId, 0, sub.Id) }, ref got, ref err));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dl, "raw.dat")));
            // The rename takes parallel lists of ids, old names and new names, matched by index.
            Assert.True(Class_fuc.GetAPI_RenameRawData(new List<string> { raw.FileId }, new List<string> { "raw.dat" }, new List<string> { "raw2.dat" }, new List<TerioRawData>(), ref err), err);
            Assert.Equal("raw2.dat", Files(prj, sub.Name).Single().OrgFileName);
            var deleted = new List<TerioRawData>();
            Assert.True(Class_fuc.DeleteRawData(new List<string> { raw.FileId }, TerioRawData.ManageMode.None, ref deleted, ref err), err);
            // Deleting the top delivery folder removes its subfolder too. Listing top afterwards
            // finds no folder, so Files returns null.
            Assert.True(Class_fuc.DeleteDeliveryFolder(prj, new List<string> { Folder(top).Id }, TerioRawData.ManageMode.None, ref err), err);
            Assert.Null(Files(prj, top));
        }

        // An upload started from a second thread while one is sending waits for it to end.
        [Fact]
        public void DeliveryFolder_UploadFromASecondThreadWaitsForTheRunningOne()
        {
            string prj = SignIn(), top = DeliveryFolder(prj, "turns");
            Thread other = null;
            bool waited = false;
            // The hook is called with progress while the raw upload sends. Its first call starts a
            // second upload on another thread and waits one second for it; a false Join means the
            // thread was still blocked, which is what waited records. The null check keeps later
            // progress calls from starting more threads.
            Class_fuc.NotifyUploadSize = (done, total) =>
            {
                if (other != null) return;
                var none = new List<nonefile>();
                var wait = new List<waitfile>();
                string err = "";
                other = new Thread(() => Class_fuc.Set_UploadFileDelivery(prj, ref none, ref wait, ref err));
                other.Start();
                waited = !other.Join(1000);
            };
            try { UploadRaw(prj, top + "/turns", "turn.dat", Pdf(1000)); }
            finally { Class_fuc.NotifyUploadSize = null; }
            // Once the first upload ends, the second must finish within five seconds, which shows
            // it was waiting rather than stuck.
            Assert.True(other.Join(5000));
            Assert.True(waited);
        }

        [Fact]
        public void DeliveryFolder_MoveTakesTheFolderAwayWithoutMessage()
        {
            string prj = SignIn(), err = "";
            string top = DeliveryFolder(prj, "a", "b");
            UploadRaw(prj, top + "/a", "raw.dat", Pdf(1000));
            // On success the move leaves err empty, and a moves under b together with its file.
            Assert.True(Class_fuc.Set_MoveFolderDelivery(prj, new List<string> { Folder(top + "/a").Id }, Folder(top + "/b").Id, true, ref err));
            Assert.Equal("", err);
            Assert.Equal("raw.dat", Files(prj, top + "/b/a").Single().OrgFileName);
            Assert.Null(Folder(top + "/a"));
        }

        [Fact]
        public void DeliveryFolder_CopyKeepsTheSameNamedFileOfEachFolder()
        {
            string prj = SignIn(), err = "";
            // a/x is created inside a, so copying a brings two folders that each hold a file named
            // raw.dat.
            string top = DeliveryFolder(prj, "a", "a/x", "b");
            UploadRaw(prj, top + "/a", "raw.dat", Pdf(1000));
            UploadRaw(prj, top + "/a/x", "raw.dat", Pdf(1000));
            Assert.True(Class_fuc.Set_CopyFolderDelivery(prj, new List<string> { Folder(top + "/a").Id }, Folder(top + "/b").Id, true, ref err), err);
            // Each copied folder holds exactly one file, so the two same-named files stayed in
            // their own folders.
            Assert.Single(Files(prj, top + "/b/a"));
            Assert.Single(Files(prj, top + "/b/a/x"));
        }

        [Fact]
        public void SyncAnnotationAndPhotos_ComeBackWithTheDocument()
        {
            string prj = SignIn();
            string path = NewFolder(prj, Common + "/" + Unique("s")).Name;
            string id = Upload(prj, path, "draw.pdf", Pdf(1000));
            string xml = Path.Combine(tmp, "draw.xml"), err = "";
            File.WriteAllText(xml, "<root><line/></root>");
            TerioAdminFile synced = null;
            // SyncXMLFile stores the XML against the document, after which the listed file has a
            // non-empty Annot.
            Assert.True(Class_fuc.SyncXMLFile(prj, id, new UploadFile { FileName = xml, ServerSideName = "draw.xml" }, ref err, ref synced), err);
            Assert.NotEqual("", Files(prj, path).Single().Annot);

            string photo = Path.Combine(tmp, "src", "photo.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(photo));
            File.WriteAllBytes(photo, Pdf(300));
            // Photos are attached to the document by seeding the server directly with the id and a
            // local path.
            cloud.Seed("--domain", "apidom", "--photo", id + ":" + photo);
            var photos = new List<PhotoFile>();
            var names = new List<string>();
            Assert.True(Class_fuc._WebApi.GetPhotoList(tmp, prj, id, photos).NoError());
            // GetPhotoFile is given "." + id rather than the bare id, and reports the saved file
            // names in names. The single saved photo must match the seeded bytes.
            Assert.True(Class_fuc._WebApi.GetPhotoFile(tmp, prj, "." + id, photos, names).NoError());
            Assert.Equal(File.ReadAllBytes(photo), File.ReadAllBytes(Path.Combine(tmp, names.Single())));
        }

        [Fact]
        public void TcTakeoutAndTcRegist_OneFileOutAndIntoARelativeFolder()
        {
            string prj = SignIn();
            string path = NewFolder(prj, Common + "/" + Unique("tc")).Name;
            byte[] data = Pdf(1200000);
            string id = Upload(prj, path, "doc.pdf", data), err = "";
            string outFile = Path.Combine(tmp, "out.pdf");
            // ApiTcTakeout writes the one file to the given path and returns 0 on success.
            Assert.Equal(0, Class_fuc.ApiTcTakeout(prj, Folder(path).Id, id, outFile, ref err));
            Assert.Equal(data, File.ReadAllBytes(outFile));

            // These paths use backslashes: relativeFolderPath is "\sub" and the tree path is
            // converted from "/" to "\". The registered file is expected to land in path/sub.
            var doc = new DalroVik.Form_main.TcRegistListInfo { filePath = outFile, projectId = prj, folderId = Folder(path).Id, relativeFolderPath = @"\sub", tcsPath = path.Replace('/', '\\') };
            string registId = "";
            // Registration takes two steps: the upload yields registId, then ApiTcRegist with that
            // id files the document.
            Assert.Equal(UploadResult.Success, Class_fuc.Set_UploadFile_TcRegist(doc, ref err, ref registId));
            Assert.Equal(0, Class_fuc.ApiTcRegist(registId, doc, ref err));
            Assert.Equal("out.pdf", Files(prj, path + "/sub").Single().OrgFileName);
        }

        [Fact]
        public void AdminUsers_CreateModifyResetAndDelete()
        {
            SignIn();
            var api = Class_fuc._WebApi;
            string id = Unique("u");
            // The new user gets only TS0, in the corporation of the signed-in user.
            var user = new TerioUser { Id = id, Password = "Passw0rd!", Name = "New", CorporationId = api.ThisUser.CorporationId };
            user.Authority.Add("TS0");
            Assert.True(api.CreateUser(user).NoError());
            var all = new List<TerioUser>();
            Assert.True(api.GetAllUser(all).NoError());
            TerioUser created = all.Single(u => u.Id == id);
            created.Name = "Renamed";
            Assert.True(api.ModifyUser(created).NoError());
            Assert.True(api.ResetUserPassword(new List<string> { id }, new List<string> { "Other1!x" }).NoError());
            var found = new List<TerioUser>();
            // The user is looked up by login id after the password reset, to confirm that the
            // modified name was kept.
            api.GetUserByLoginId(id, found);
            Assert.Equal("Renamed", found.Single().Name);
            // DeleteUser needs the contractor id, which comes from the server's listing, so
            // created is taken from GetAllUser.
            Assert.True(api.DeleteUser(created.ContractorId, id, created.CorporationId, created.Name).NoError());
            all.Clear();
            api.GetAllUser(all);
            Assert.DoesNotContain(id, all.Select(u => u.Id));
        }

        [Fact]
        public void AdminProjectsGroupsAndSections_CreateModifyAndDelete()
        {
            string prj = SignIn();
            var api = Class_fuc._WebApi;
            var projects = new List<TerioProject>();
            // CreateProject reports the new project in projects, and its id drives the later
            // calls.
            Assert.True(api.CreateProject(Unique("P"), "", 100, 10, TerioProject.IsEnableDeliveryFolderType.NotUse, 0, projects).NoError());
            string newId = projects.Single().Id;
            Assert.True(api.ModifyProject(newId, "Api-Renamed", "", 200, 10, TerioProject.IsEnableDeliveryFolderType.NotUse, 0).NoError());
            var all = new List<TerioProject>();
            api.GetProjectListAll(all);
            Assert.Equal(200, all.Single(p => p.Id == newId).MaxStorageM);
            Assert.True(api.CreateAdminFolder(newId, Common + "/a/b", "", "", 0, "").NoError());
            Assert.True(api.DeleteProjectFolder(newId, null).NoError());   // as a project's deletion does, parents first
            Assert.True(api.DeleteProject(newId).NoError());

            var groups = new List<TerioGroup>();
            // CreateGroup takes parallel lists of names and two further values, matched by index,
            // and reports the new groups in groups.
            Assert.True(api.CreateGroup(prj, new List<string> { "Team" }, new List<string> { "" }, new List<string> { "" }, groups).NoError());
            Assert.True(api.ModifyGroup(prj, groups.Single().Id, "Team2", "", "").NoError());
            var inProject = new List<TerioGroup>();
            api.GetGroupInProject(prj, inProject);
            Assert.Contains("Team2", inProject.Select(g => g.Name));
            Assert.True(api.DeleteGroup(prj, groups.Single().Id).NoError());

            var sections = new List<TerioSection>();
            Assert.True(api.CreateSection("Dept", "", "", sections).NoError());
            Assert.True(api.ModifySection(sections.Single().Id, "Dept2", "", "").NoError());
            var allSections = new List<TerioSection>();
            api.GetSection(allSections);
            Assert.Contains("Dept2", allSections.Select(s => s.Name));
            Assert.True(api.DeleteSection(sections.Single().Id, null).NoError());
        }

        // The domain update's reply, its extension black list too, fills the result object the caller passes.
        [Fact]
        public void UpdateDomain_ReplyFillsTheGivenResult()
        {
            SignIn();
            var api = Class_fuc._WebApi;
            var change = new DomainInfo();
            // change starts as a copy of the current domain settings, and before keeps the old
            // list so it can be put back.
            api.Domain.CopyTo(change);
            string before = change.GetRawdataExtBlackListDomain();
            change.SetRawdataExtBlackListDomain("tmp");
            var reply = new DomainInfo();
            Assert.True(api.UpdateDomain(change, reply).NoError());
            change.SetRawdataExtBlackListDomain(before);
            // The old list is restored before the assertion, so a failing check does not leave the
            // domain changed.
            Assert.True(api.UpdateDomain(change).NoError());
            Assert.Equal("tmp", reply.GetRawdataExtBlackListDomain());
        }

        [Fact]
        public void Statistics_ListTheDomainsSignIns()
        {
            SignIn();
            var api = Class_fuc._WebApi;
            var list = new List<WebApi.ApiGetStatisticsUseTime>();
            // Today, in yyyy/MM/dd form, is both start and end. The sign-in at the start of this
            // test gives the list at least that entry.
            string err = "", today = DateTime.Today.ToString("yyyy/MM/dd");
            Assert.True(Class_fuc.GetStatisticsUseTime(api.ThisUser.CorporationId, "", api.ThisUser.ContractorId, today, today, ref err, ref list), err);
            Assert.NotEmpty(list);
        }

        // ---- rules: malformed replies, HTTP errors ----

        /// <summary>A one-shot HTTP server answering each request with the next of the given replies.</summary>
        static string Serve(params Action<HttpListenerResponse>[] replies)
        {
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // HttpListener can take that port.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The background thread serves the replies in order, one per request, then closes the
            // listener. Being a background thread, it does not keep the process alive if fewer
            // requests arrive.
            new Thread(() =>
            {
                foreach (var reply in replies)
                {
                    var ctx = listener.GetContext();
                    // The request body is read in full before the reply is written.
                    ctx.Request.InputStream.CopyTo(Stream.Null);
                    reply(ctx.Response);
                    ctx.Response.Close();
                }
                listener.Close();
            }) { IsBackground = true }.Start();
            return url;
        }

        static Action<HttpListenerResponse> Reply(int status, byte[] body = null) => r =>
        {
            r.StatusCode = status;
            // Every reply claims retcode=0 in the result header, so a failure can come only from
            // the status or the body.
            r.Headers["X-Teriocloud-Result"] = "retcode=0;";
            r.ContentLength64 = body == null ? 0 : body.Length;
            if (body != null) r.OutputStream.Write(body, 0, body.Length);
        };

        /// <summary>
        /// Builds an in-memory zip with one entry holding the XML text, the form that sign-in
        /// replies take.
        /// </summary>
        static byte[] ZipWith(string entry, string xml)
        {
            var ms = new MemoryStream();
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry(entry, xml);
                zip.Save(ms);
            }
            return ms.ToArray();
        }

        [Fact]
        public void SignIn_RefusesAReplyWithoutSignInXmlOrWithBrokenXml()
        {
            // The first zip lacks signIn.xml, and the second has it but with unclosed XML. Each
            // call takes the next reply, giving -2009 and then -2006.
            string url = Serve(Reply(200, ZipWith("other.xml", "<signIn/>")), Reply(200, ZipWith("signIn.xml", "<signIn><divisions>")));
            var api = new WebApi(url, "tsid", tmp);
            Assert.Equal(-2009, api.SignIn("u", "p", false).ErrorCode);
            Assert.Equal(-2006, api.SignIn("u", "p", false).ErrorCode);
        }

        [Fact]
        public void SignIn_RefusesAnEmptyReplyAndOneThatIsNoZip()
        {
            // An empty body gives -2009, like the missing entry. Three bytes that are not a zip
            // give -2008.
            string url = Serve(Reply(200), Reply(200, new byte[] { 1, 2, 3 }));
            var api = new WebApi(url, "tsid", tmp);
            Assert.Equal(-2009, api.SignIn("u", "p", false).ErrorCode);
            Assert.Equal(-2008, api.SignIn("u", "p", false).ErrorCode);
        }

        [Fact]
        public void TcTakeout_FetchesTheRestOfAShortRange()
        {
            byte[] data = Pdf(6);
            // Each reply claims a 6-byte file and range 0-5 but carries fewer bytes: none, then 4,
            // then the last 2. GetTcTakeoutFile must keep asking until all 6 are written. A fourth
            // reply is queued with status 200 and no body.
            Func<byte[], Action<HttpListenerResponse>> part = b => r =>
            {
                r.Headers["X-Teriocloud-TcTakeoutId"] = "tcTakeoutId=t1;";
                r.Headers["X-Teriocloud-FileSize"] = "fileSize=6;";
                r.Headers["X-Teriocloud-Range"] = "range=0-5;";
                Reply(200, b)(r);
            };
            string url = Serve(part(null), part(data.Take(4).ToArray()), part(data.Skip(4).ToArray()), Reply(200));
            string outFile = Path.Combine(tmp, "short.pdf");
            Assert.Equal(0, new WebApi(url, "tsid", tmp).GetTcTakeoutFile("p", "f", "1", outFile).ErrorCode);
            Assert.Equal(data, File.ReadAllBytes(outFile));
        }

        [Fact]
        public void AccesPage_Retries503AndMapsAnHttpErrorToMinus2003()
        {
            // The first call gets a 503, then succeeds on the 200 that follows, and res must be
            // closed before the next call. The 500 makes the second call return false, with -2003
            // and the status kept in result.
            string url = Serve(Reply(503), Reply(200, new byte[] { 1 }), Reply(500));
            var api = new WebApi(url, "tsid", tmp);
            var result = new WebApiRetern();
            HttpWebResponse res = null;
            Assert.True(api.AccesPage(new System.Collections.Specialized.NameValueCollection(), "x.php", result, ref res));
            res.Close();
            Assert.False(api.AccesPage(new System.Collections.Specialized.NameValueCollection(), "x.php", result, ref res));
            Assert.Equal(-2003, result.ErrorCode);
            Assert.Equal(HttpStatusCode.InternalServerError, result.StatusCode);
        }
    }
}
