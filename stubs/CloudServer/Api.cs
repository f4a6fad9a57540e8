// Stand-in for the cloud service the DalroVik client talks to (not the real service): routing,
// the session, and the shared rules (who sees which project and folder, computed fields).
//
// Folders have full path names ("共有フォルダー/a/b"); the first segment is a top folder whose
// folder_type the client casts to TerioFolder.FolderType: 0 Common, 1 Personal, 2 Any, 3 Delivery.
// A folder's group is the group whose id is its top folder's id (delivery folders), else the group
// named like the top folder (the client finds a folder's group by its top folder's name), else the top
// folder's own id. Ids are numbers from one counter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace CloudServer
{
    partial class Api
    {
        public const string CommonFolder = "共有フォルダー";
        public const string Common = "0", Personal = "1", Any = "2", Delivery = "3";
        const int NoSession = 990, NotFound = 902, Duplicate = 943, LockedByOther = 960;

        readonly Store S;
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();   // token -> contractor_cd
        readonly Dictionary<string, string> mfaCodes = new Dictionary<string, string>();   // token -> code
        readonly Dictionary<string, Func<Req, Resp>> routes;

        public Api(Store store)
        {
            S = store;
            routes = new Dictionary<string, Func<Req, Resp>>
            {
                ["signIn.php"] = SignIn,
                ["signOut.php"] = SignOut,
                ["authentication.php"] = Authentication,
                ["api/api_get_userList.php"] = UserList,
                ["api/api_get_documentList.php"] = DocumentList,
                ["api/api_get_thumbnail.php"] = Thumbnails,
                ["api/api_get_photoList.php"] = PhotoList,
                ["api/api_sync_photoFile.php"] = PhotoFiles,
                ["api/api_get_photo_size.php"] = PhotoSize,
                ["operation/operation_takeout_by_range.php"] = TakeoutByRange,
                ["operation/operation_takeOutCost.php"] = TakeOutCost,
                ["operation/operation_mobile_synchronize.php"] = MobileSynchronize,
                ["api/api_upload_chunk_file.php"] = UploadChunk,
                ["api/api_register_file_by_chunk_upload.php"] = RegisterByChunk,
                ["api/api_get_convertStatus.php"] = ConvertStatus,
                ["api/api_get_convertLog.php"] = ConvertLog,
                ["service/service_document.php"] = ServiceDocument,
                ["service/service_folder.php"] = ServiceFolder,
                ["service/service_folderList.php"] = ServiceFolderList,
                ["service/service_project_folder_normal.php"] = ProjectFolderCopy,
                ["service/service_send_mail.php"] = SendMail,
                ["api/api_set_project.php"] = SetProject,
                ["api/api_get_project.php"] = GetProject,
                ["api/api_set_group.php"] = SetGroup,
                ["api/api_set_user.php"] = SetUser,
                ["api/api_get_user.php"] = SetUser,
                ["api/api_get_user_info.php"] = UserInfo,
                ["api/api_domain.php"] = UpdateDomain,
                ["api/api_get_domain_info.php"] = DomainInfo,
                ["api/api_set_section.php"] = SetSection,
                ["api/api_get_section.php"] = GetSection,
                ["api/api_set_folder.php"] = SetFolder,
                ["api/api_get_folder.php"] = GetFolder,
                ["api/api_get_folder_extend.php"] = GetFolderExtend,
                ["api/api_set_folder_extend.php"] = SetFolderExtend,
                ["api/api_set_document.php"] = SetDocument,
                ["api/api_get_document.php"] = GetDocument,
                ["api/api_lock_group.php"] = LockGroup,
                ["api/api_delivery_folder.php"] = DeliveryFolder,
                ["api/api_rawdata.php"] = RawData,
                ["api/api_trash_box.php"] = TrashBox,
                ["api/api_get_statistics_usetime.php"] = UseTime,
                ["api/api_tctakeout.php"] = TcTakeout,
                ["api/api_tcregist.php"] = TcRegist,
                ["api/api_get_tcc_info.php"] = TccInfo,
            };
        }

        public void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
            Func<Req, Resp> handler;
            if (ctx.Request.HttpMethod != "POST" || !routes.TryGetValue(path, out handler))
            {
                Console.Error.WriteLine("404 " + ctx.Request.HttpMethod + " " + path);
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            byte[] body;
            using (var ms = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            S.Load();
            Req q = Req.Parse(path, ctx.Request.ContentType, body);
            q.Token = ctx.Request.Cookies["DVSESSION"]?.Value;
            string userId;
            if (q.Token != null && sessions.TryGetValue(q.Token, out userId))
            {
                q.User = S["users"].Find(u => u["contractor_cd"] == userId);
                q.Dom = q.User == null ? null : S["domains"].Find(d => d["corporation_cd"] == q.User["corporation_cd"]);
            }
            Resp r = path == "signIn.php" || q.Dom != null ? handler(q) : Resp.Code(NoSession);
            S.Save();
            if (r.Headers.ContainsKey("Set-Cookie")) ctx.Response.AppendHeader("Set-Cookie", r.Headers["Set-Cookie"]);
            foreach (var h in r.Headers.Where(h => h.Key != "Set-Cookie")) ctx.Response.Headers[h.Key] = h.Value;
            ctx.Response.Headers["X-Teriocloud-Result"] = "retcode=" + r.Ret + ";";
            ctx.Response.ContentType = r.Type;
            // The client leaves some replies open (chunk uploads, range downloads). Mono's HttpWebRequest
            // frees the connection of such a reply only when it has no content (204) or, once read to
            // the end, when it came chunked; with a Content-Length it keeps it, and the third request waits.
            if (r.Body.Length == 0) ctx.Response.StatusCode = 204;
            else ctx.Response.SendChunked = true;
            ctx.Response.OutputStream.Write(r.Body, 0, r.Body.Length);
            ctx.Response.Close();
        }

        /// <summary>Runs one handler per row of an indexed request (method[i], ...), result from the rows.</summary>
        static Resp PerRow(Req q, Func<int, IEnumerable<XElement>> row) => Resp.Rows(Enumerable.Range(0, q.Count).SelectMany(row).Where(x => x != null).ToList());

        static IEnumerable<XElement> One(XElement row) { yield return row; }

        // ---- records of the signed-in user's domain ----

        IEnumerable<Rec> DomUsers(Req q) => S["users"].Where(u => u["corporation_cd"] == q.Dom["corporation_cd"]);
        IEnumerable<Rec> DomProjects(Req q) => S["projects"].Where(p => p["corporation_cd"] == q.Dom["corporation_cd"]);
        Rec Project(Req q, string id) => DomProjects(q).FirstOrDefault(p => p["project_cd"] == id);
        Rec UserById(Req q, string contractorCd) => DomUsers(q).FirstOrDefault(u => u["contractor_cd"] == contractorCd);

        static bool IsAdmin(Rec user) => user.List("authority_cd").Contains("TS1");

        bool IsMember(Rec user, Rec project) => IsAdmin(user) || user.List("project_cd").Contains(project["project_cd"]);

        // ---- folders ----

        IEnumerable<Rec> Folders(string projectCd) => S["folders"].Where(f => f["project_cd"] == projectCd && f["del_flg"] != "1");

        Rec Folder(string id) => S["folders"].Find(f => f["category_cd"] == id && f["del_flg"] != "1");

        Rec FolderByName(string projectCd, string name) => Folders(projectCd).FirstOrDefault(f => f["category_nm"] == name);

        static string Top(string name) => name.Split('/')[0];

        /// <summary>The folder and every folder below it (live ones, or the trashed subtree when trashed is set).</summary>
        IEnumerable<Rec> Subtree(Rec f, bool trashed = false) => S["folders"].Where(x => x["project_cd"] == f["project_cd"]
            && (x["del_flg"] == "1") == trashed && (x["category_nm"] == f["category_nm"] || x["category_nm"].StartsWith(f["category_nm"] + "/")));

        string GroupOf(Rec f)
        {
            Rec top = FolderByName(f["project_cd"], Top(f["category_nm"])) ?? f;
            string groupName = top["category_nm"] == CommonFolder ? f["project_cd"] : top["category_nm"];
            // the common folder's group is the one named like it (the client finds a folder's group by its top folder's name)
            Rec g = S["groups"].Find(x => x["project_cd"] == f["project_cd"] && x["group_cd"] == top["category_cd"])
                ?? S["groups"].Find(x => x["project_cd"] == f["project_cd"] && x["group_nm"] == top["category_nm"] && top["category_nm"] == CommonFolder)
                ?? S["groups"].Find(x => x["project_cd"] == f["project_cd"] && x["group_nm"] == groupName);
            return g != null ? g["group_cd"] : top["category_cd"];
        }

        bool Visible(Rec user, Rec f)
        {
            if (f["folder_type"] == Common) return true;
            if (f["folder_type"] == Personal) return f["account_id"] == user["account_id"];
            return IsAdmin(user) || user.List("group_cd").Contains(GroupOf(f));
        }

        /// <summary>Creates the folder path (and missing parents) the way api_set_folder add does.</summary>
        Rec CreateFolderPath(string projectCd, string name, string kana, string desc, bool personal, string accountId, string type = null)
        {
            string[] parts = name.Split('/');
            Rec f = null;
            for (int k = 1; k <= parts.Length; k++)
            {
                string path = string.Join("/", parts.Take(k));
                Rec top = FolderByName(projectCd, parts[0]);
                f = FolderByName(projectCd, path) ?? S.Add("folders", new Rec
                {
                    ["category_cd"] = S.NewId(),
                    ["project_cd"] = projectCd,
                    ["category_nm"] = path,
                    ["category_kn"] = k == parts.Length ? kana : "",
                    ["category_description"] = k == parts.Length ? desc : "",
                    ["folder_type"] = top != null ? top["folder_type"] : type ?? (personal ? Personal : path == CommonFolder ? Common : Any),
                    ["is_personal"] = top != null ? top["is_personal"] : personal ? "1" : "0",
                    ["account_id"] = top != null ? top["account_id"] : personal ? accountId : "",
                    ["upd"] = DateTime.Now.ToString("yyyyMMddHHmmss"),
                });
            }
            return f;
        }

        void Touch(string folderCd)
        {
            Rec f = Folder(folderCd);
            if (f != null) f["upd"] = DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>Renames a folder and the paths of everything below it.</summary>
        void RenamePath(Rec f, string newName)
        {
            string old = f["category_nm"];
            foreach (Rec x in Subtree(f).ToList()) x["category_nm"] = newName + x["category_nm"].Substring(old.Length);
        }

        /// <summary>Creates a project's group (not yet there) by name; returns it.</summary>
        Rec EnsureGroup(string projectCd, string name, string id = null)
        {
            return S["groups"].Find(g => g["project_cd"] == projectCd && g["group_nm"] == name) ?? S.Add("groups", new Rec
            {
                ["group_cd"] = id ?? S.NewId(), ["project_cd"] = projectCd, ["group_nm"] = name, ["lock_status"] = "0",
            });
        }

        /// <summary>A seeded project's common folder and its group (named like it), and the project's group (named after the project).</summary>
        void InitProject(Rec p)
        {
            CreateFolderPath(p["project_cd"], CommonFolder, "", "", false, "");
            EnsureGroup(p["project_cd"], CommonFolder);
            EnsureGroup(p["project_cd"], p["project_cd"]);
        }

        /// <summary>Makes the user a member of the project: common group, own personal folder and group.</summary>
        void AddMember(Rec user, string projectCd, bool withFolder)
        {
            user.SetList("project_cd", user.List("project_cd").Concat(new[] { projectCd }));
            var groups = user.List("group_cd");
            groups.Add(EnsureGroup(projectCd, CommonFolder)["group_cd"]);
            if (withFolder)
            {
                CreateFolderPath(projectCd, user["account_id"], "", "", true, user["account_id"]);
                groups.Add(EnsureGroup(projectCd, user["account_id"])["group_cd"]);
            }
            user.SetList("group_cd", groups);
        }

        // ---- documents ----

        IEnumerable<Rec> Docs(string projectCd) => S["docs"].Where(d => d["project_cd"] == projectCd && d["del_flg"] != "1" && Folder(d["category_cd"]) != null);

        Rec Doc(string id) => S["docs"].Find(d => d["fil_id"] == id && d["del_flg"] != "1" && Folder(d["category_cd"]) != null);

        long DocBytes(Rec d)
        {
            string dir = Path.Combine(S.Dir, "files", d["fil_id"]);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length) : 0;
        }

        string BasePath(Rec d) => S.FilePath(d["fil_id"], "base." + d["ext"]);

        /// <summary>A document with the fields the client reads that are worked out, not stored.</summary>
        Rec DocView(Rec d)
        {
            var v = new Rec(d);
            Rec f = S["folders"].Find(x => x["category_cd"] == d["category_cd"]);
            v["group_cd"] = f == null ? "" : GroupOf(f);
            v["category_nm"] = f == null ? "" : f["category_nm"];
            v["base"] = d["fil_nm"];
            v["annot"] = File.Exists(S.FilePath(d["fil_id"], "annot.xml")) ? d["fil_id"] + ".xml" : "";
            v["base_size"] = d["phy_filesize_byte"];
            v["fil_extention"] = d["ext"];
            return v;
        }

        const string DocKeys = "fil_id project_cd category_cd group_cd fil_search fil_nm version_revision lock_flg org_nm phy_timestamp phy_filesize_byte digest_data";
        const string DestKeys = " dest_category_cd dest_org_nm dest_group_cd";

        XElement DocRow(Rec d, string extra = "") => Resp.Row(DocView(d), DocKeys + extra);

        /// <summary>Stores a new document (or a new revision of the same name in the folder).</summary>
        Rec RegisterDoc(Req q, Rec folder, string name, byte[] data, string fileType, string updId)
        {
            Rec d = Docs(folder["project_cd"]).FirstOrDefault(x => x["category_cd"] == folder["category_cd"] && x["org_nm"] == name);
            if (d == null)
            {
                string id = S.NewId();
                d = S.Add("docs", new Rec
                {
                    ["fil_id"] = id, ["project_cd"] = folder["project_cd"], ["category_cd"] = folder["category_cd"],
                    ["org_nm"] = name, ["version_revision"] = "0", ["lock_flg"] = "0", ["fil_search"] = "auto",
                });
            }
            d["version_revision"] = (d.L("version_revision") + 1).ToString();
            d["ext"] = Conversion.Keep(S, d["fil_id"], name, data);
            d["fil_nm"] = d["fil_id"] + "." + d["ext"];
            byte[] stored = File.ReadAllBytes(BasePath(d));
            d["phy_filesize_byte"] = stored.Length.ToString();
            d["digest_data"] = Store.Md5(stored);
            d["phy_timestamp"] = ((int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            d["fil_type"] = fileType;
            d["upd_id"] = updId;
            d["cvt_status"] = "2";
            d["reg_date"] = d["annot_timestamp"] = Store.Now();
            d["reg_user"] = q.User["account_id"];
            // every document has its annotation XML from registration on (the viewer opens and compares <id>.xml)
            if (!File.Exists(S.FilePath(d["fil_id"], "annot.xml"))) NewAnnotation(d, fileType).Save(S.FilePath(d["fil_id"], "annot.xml"));
            Touch(folder["category_cd"]);
            return d;
        }

        /// <summary>The annotation XML of a document nobody has annotated: root/file as the client reads it
        /// (BelvoZoDocument.ScanXml) with its names, registered type and time, and an unfilled version (the
        /// client stamps its first annotations 1.0000); no mark until a sync merges one.</summary>
        static XDocument NewAnnotation(Rec d, string fileType) => new XDocument(new XDeclaration("1.0", "UTF-8", null),
            new XElement("root", new XElement("file",
                new XElement("filePhysicalName", d["fil_nm"]),
                new XElement("fileDisplayName", Path.GetFileNameWithoutExtension(d["org_nm"])),
                new XElement("fileType", fileType),
                new XElement("version"),
                new XElement("dateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")))));

        Rec CopyDoc(Rec d, Rec destFolder, string name)
        {
            var c = new Rec(d) { ["fil_id"] = S.NewId(), ["project_cd"] = destFolder["project_cd"], ["category_cd"] = destFolder["category_cd"],
                ["org_nm"] = name, ["lock_flg"] = "0", ["lock_user"] = "" };
            c["fil_nm"] = c["fil_id"] + "." + c["ext"];
            S.CopyFiles(d["fil_id"], c["fil_id"]);
            Touch(destFolder["category_cd"]);
            return S.Add("docs", c);
        }

        void DeleteDoc(Rec d)
        {
            S["docs"].Remove(d);
            S.DeleteFiles(d["fil_id"]);
            Touch(d["category_cd"]);
        }

        /// <summary>Removes folders and everything in them for good.</summary>
        void DeleteFolders(IEnumerable<Rec> folders)
        {
            foreach (Rec f in folders.ToList())
            {
                foreach (Rec d in S["docs"].Where(d => d["category_cd"] == f["category_cd"]).ToList()) DeleteDoc(d);
                foreach (Rec r in S["rawdata"].Where(r => r["category_cd"] == f["category_cd"]).ToList()) DeleteRaw(r);
                S["folders"].Remove(f);
            }
        }

        /// <summary>Whether another user holds the lock on the folder's group (registration answers 969).</summary>
        bool GroupLockedByOther(Req q, Rec folder)
        {
            string gid = GroupOf(folder);
            Rec g = S["groups"].Find(x => x["group_cd"] == gid);
            return g != null && g["lock_status"] != "0" && g["lock_status"] != "" && g["last_change_user"] != q.User["contractor_cd"];
        }

        static string Mb(long bytes) => (bytes / (1024 * 1024)).ToString();
    }
}
