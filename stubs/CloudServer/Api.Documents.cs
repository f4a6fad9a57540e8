// Stand-in for the cloud service the DalroVik client talks to (not the real service): documents.
// Uploads come in chunks and are registered from the assembled zip (or file, for TC registration);
// downloads are prepared as a cache file and fetched by byte ranges. A document keeps its body
// (files/<id>/base.pdf|tif), thumbnail (thumb.jpg), annotation XML (annot.xml) and photos (photos/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CloudServer
{
    partial class Api
    {
        class Upload { public string Dir; public long Total; public int Seqs; }

        readonly Dictionary<string, KeyValuePair<Upload, int>> uploads = new Dictionary<string, KeyValuePair<Upload, int>>();   // zip id -> (upload, piece)
        readonly Dictionary<string, Upload> lastUpload = new Dictionary<string, Upload>();                                       // session -> last upload
        readonly Dictionary<string, KeyValuePair<string, string>> caches = new Dictionary<string, KeyValuePair<string, string>>(); // cache name -> (path, owner id)

        // ---- chunked upload, shared by documents, raw data and TC registration ----

        /// <summary>A new zip identifier. A file of 256 MiB or more comes as several uploads, each begun
        /// anew; while the session's last upload is short of its total size the new one continues it.</summary>
        string BeginUpload(Req q)
        {
            Upload u;
            if (!lastUpload.TryGetValue(q.Token, out u) || u.Total == 0 || !Directory.Exists(u.Dir) || Received(u) >= u.Total)
            {
                u = new Upload { Dir = S.TempPath("uploads", S.NewId()) };
                Directory.CreateDirectory(u.Dir);
                lastUpload[q.Token] = u;
            }
            string zid = "z" + S.NewId();
            uploads[zid] = new KeyValuePair<Upload, int>(u, u.Seqs++);
            return zid;
        }

        static long Received(Upload u) => Directory.GetFiles(u.Dir).Sum(f => new FileInfo(f).Length);

        int PutChunk(Req q, string zid, string no, string size, string total, string part)
        {
            KeyValuePair<Upload, int> up;
            KeyValuePair<string, byte[]> file;
            if (!uploads.TryGetValue(zid, out up)) return 950;
            if (!q.Files.TryGetValue(part, out file) || (size != "" && file.Value.Length.ToString() != size)) return 951;
            long t;
            long.TryParse(total, out t);
            if (up.Value > 0 && up.Key.Total != t)
            {
                // not the rest of the earlier file after all: a fresh upload of its own
                uploads[zid] = up = new KeyValuePair<Upload, int>(new Upload { Dir = S.TempPath("uploads", S.NewId()), Seqs = 1 }, 0);
                Directory.CreateDirectory(up.Key.Dir);
                lastUpload[q.Token] = up.Key;
            }
            up.Key.Total = t;
            File.WriteAllBytes(Path.Combine(up.Key.Dir, up.Value.ToString("D4") + "_" + long.Parse(no).ToString("D8")), file.Value);
            return 0;
        }

        int CheckChunk(string zid, string no, string size)
        {
            KeyValuePair<Upload, int> up;
            long n;
            if (!uploads.TryGetValue(zid, out up) || !long.TryParse(no, out n)) return 950;
            var f = new FileInfo(Path.Combine(up.Key.Dir, up.Value.ToString("D4") + "_" + n.ToString("D8")));
            return f.Exists && f.Length.ToString() == size ? 0 : 951;
        }

        /// <summary>The uploaded bytes in order; the upload is gone afterwards.</summary>
        byte[] Assemble(string zid)
        {
            KeyValuePair<Upload, int> up;
            if (!uploads.TryGetValue(zid, out up) || !Directory.Exists(up.Key.Dir)) return null;
            var ms = new MemoryStream();
            foreach (string f in Directory.GetFiles(up.Key.Dir).OrderBy(f => f, StringComparer.Ordinal))
                ms.Write(File.ReadAllBytes(f), 0, (int)new FileInfo(f).Length);
            Directory.Delete(up.Key.Dir, true);
            foreach (var k in uploads.Where(x => x.Value.Key == up.Key).Select(x => x.Key).ToList()) uploads.Remove(k);
            foreach (var k in lastUpload.Where(x => x.Value == up.Key).Select(x => x.Key).ToList()) lastUpload.Remove(k);
            return ms.ToArray();
        }

        Resp UploadChunk(Req q)
        {
            string zid = q["zipIdentifier"];
            int ret = 0;
            switch (q["method"])
            {
                case "beginUploadChunkFile": zid = BeginUpload(q); break;
                case "uploadChunkFile": ret = PutChunk(q, zid, q["chunkFileNumber"], q["chunkFileSize"], q["totalSize"], "chunkFile"); break;
                case "checkChunkFile": ret = CheckChunk(zid, q["chunkFileNumber"], q["chunkFileSize"]); break;
                default: ret = 999; break;
            }
            return Resp.Code(ret).Header("X-Teriocloud-ZipIdentifier", "zipIdentifier=" + zid);
        }

        /// <summary>api_register_file_by_chunk_upload.php: the zip's entries named fileNm[i] become documents.</summary>
        Resp RegisterByChunk(Req q)
        {
            var folders = Enumerable.Range(0, q.Count).Select(i => Folder(q.At("categoryCd", i))).ToList();
            if (folders.Any(f => f != null && GroupLockedByOther(q, f))) return Resp.Code(969);
            byte[] data = Assemble(q["zipIdentifier"]);
            if (data == null) return Resp.Code(950);
            Dictionary<string, byte[]> entries;
            try { entries = Resp.Unzip(data); }
            catch { return Resp.Code(951); }
            string updId = S.NewId();
            return PerRow(q, i =>
            {
                string name = q.At("fileNm", i);
                byte[] body = entries.Where(e => Path.GetFileName(e.Key) == name).Select(e => e.Value).FirstOrDefault();
                if (folders[i] == null || body == null) return One(Resp.Error(NotFound, "no such folder or file " + name));
                Rec old = Docs(folders[i]["project_cd"]).FirstOrDefault(x => x["category_cd"] == folders[i]["category_cd"] && x["org_nm"] == name);
                if (old != null && old["lock_flg"] == "1" && old["lock_user"] != q.User["account_id"]) return One(Resp.Error(LockedByOther, "locked", old, DocKeys));
                return One(DocRow(RegisterDoc(q, folders[i], name, body, q.At("fileType", i), updId)));
            }).Header("X-Teriocloud-Register", "upd_id=" + updId);
        }

        Resp ConvertStatus(Req q) => Resp.Rows(S["docs"].Where(d => d["upd_id"] == q["upd_id"]).Select(d =>
            Resp.Row(new Rec(d) { ["del_flg"] = d["del_flg"] == "1" ? "1" : "0" }, "fil_id del_flg org_nm cvt_status")));

        /// <summary>api_get_convertLog.php: one log text per matching document (conversion is a stand-in).</summary>
        Resp ConvertLog(Req q)
        {
            var docs = Docs(q["project_cd"]).Where(d => (q["fil_id"] == "" || d["fil_id"] == q["fil_id"])
                && (q["category_cd"] == "" || d["category_cd"] == q["category_cd"]) && (q["org_nm"] == "" || d["org_nm"] == q["org_nm"]));
            return Resp.Zip(docs.Select(d => new KeyValuePair<string, byte[]>(d["org_nm"] + ".log", Req.Sjis.GetBytes(
                d["org_nm"] + ": " + (Path.GetExtension(d["org_nm"]).ToLowerInvariant().TrimStart('.') == d["ext"]
                    ? "kept as uploaded" : "stand-in server, no conversion: replaced by a one-page PDF") + "\r\n"))));
        }

        bool CanSee(Req q, Rec d) => Visible(q.User, Folder(d["category_cd"]));

        /// <summary>api_get_documentList.php: documentList.xml of a folder or (listAll) a project.</summary>
        Resp DocumentList(Req q)
        {
            Rec p = Project(q, q["project_cd"]);
            if (p == null || !IsMember(q.User, p)) return Resp.Code(905);
            var docs = Docs(p["project_cd"]).Where(d => CanSee(q, d) && (q["category_cd"] == "" || d["category_cd"] == q["category_cd"]))
                .Select(DocView).Where(d => q["group_cd"] == "" || d["group_cd"] == q["group_cd"]);
            return Resp.ZipXml("documentList.xml", new XElement("documentList", docs.Select(d => new XElement("book",
                new XAttribute("errorCode", 0), new XAttribute("category_cd", d["category_cd"]),
                "fileID base annot base_size annot_timestamp org_nm fil_extention version_revision".Split(' ')
                    .Select(k => new XElement(k, k == "fileID" ? d["fil_id"] : d[k]))))));
        }

        /// <summary>api_get_thumbnail.php: &lt;fileId&gt;.jpg per document; 917 when there is none.</summary>
        Resp Thumbnails(Req q)
        {
            var ids = q.Array("fil_id");
            IEnumerable<Rec> docs = q.F["fil_id"] != null ? new[] { Doc(q["fil_id"]) }.Where(d => d != null)
                : Docs(q["project_cd"]).Where(d => (q["category_cd"] == "" || d["category_cd"] == q["category_cd"]) && (ids.Count == 0 || ids.Contains(d["fil_id"])));
            var files = docs.Where(d => CanSee(q, d) && File.Exists(S.FilePath(d["fil_id"], "thumb.jpg")))
                .Select(d => new KeyValuePair<string, byte[]>(d["fil_id"] + ".jpg", File.ReadAllBytes(S.FilePath(d["fil_id"], "thumb.jpg")))).ToList();
            return files.Count == 0 ? Resp.Code(917) : Resp.Zip(files);
        }

        string PhotoDir(string photoDirectory)
        {
            string dir = S.FilePath(Path.GetFileName(photoDirectory.TrimStart('.')), "photos");
            Directory.CreateDirectory(dir);
            return dir;
        }

        Resp PhotoList(Req q)
        {
            Rec d = Doc(q["photoDirectory"].TrimStart('.'));
            if (d == null || d["project_cd"] != q["mpr_id"]) return Resp.Code(NotFound);
            return Resp.ZipXml("photoList.xml", new XElement("photoList", new XElement("book",
                Directory.GetFiles(PhotoDir(q["photoDirectory"])).OrderBy(f => f, StringComparer.Ordinal).Select(f => new XElement("photo",
                    new XElement("photoFileName", Path.GetFileName(f)), new XElement("digestData", Store.Md5(File.ReadAllBytes(f))))))));
        }

        /// <summary>api_sync_photoFile.php: a zip of the asked photos, each under its photoDirectory
        /// (".&lt;fil_id&gt;/name", the folder the client reads them from); 998 when none of them is there.</summary>
        Resp PhotoFiles(Req q)
        {
            var files = Enumerable.Range(0, q.Count).Select(i => new KeyValuePair<string, string>(q.At("photoDirectory", i).Trim('/', '\\') + "/" + Path.GetFileName(q.At("photoFileName", i)),
                Path.Combine(PhotoDir(q.At("photoDirectory", i)), Path.GetFileName(q.At("photoFileName", i))))).Where(f => File.Exists(f.Value)).Distinct().ToList();
            return files.Count == 0 ? Resp.Code(998) : Resp.Zip(files.Select(f => new KeyValuePair<string, byte[]>(f.Key, File.ReadAllBytes(f.Value))));
        }

        Resp PhotoSize(Req q) => PerRow(q, i => One(Resp.Row(new Rec
        {
            ["fil_id"] = q.At("fil_id", i),
            ["photo_size"] = Directory.GetFiles(PhotoDir(q.At("fil_id", i))).Sum(f => new FileInfo(f).Length).ToString(),
        }, "fil_id photo_size")));

        string Cache(string owner, string ext, byte[] data)
        {
            string name = "c" + S.NewId() + ext;
            string path = S.TempPath("cache", name);
            File.WriteAllBytes(path, data);
            caches[name] = new KeyValuePair<string, string>(path, owner);
            return name;
        }

        void DropCaches(Func<string, string, bool> which)
        {
            foreach (var c in caches.Where(c => which(c.Key, c.Value.Value)).ToList())
            {
                File.Delete(c.Value.Key);
                caches.Remove(c.Key);
            }
        }

        Resp CacheRange(string name, string from, string to)
        {
            KeyValuePair<string, string> c;
            if (!caches.TryGetValue(name, out c)) return Resp.Code(NotFound);
            return Resp.Range(c.Key, long.Parse(from), long.Parse(to));
        }

        /// <summary>operation_takeout_by_range.php: prepare (a zip of &lt;id&gt;.pdf|tif and &lt;id&gt;.xml),
        /// fetch by ranges, finish (a take-out with updTakeoutFlg=1 is counted, and costs a prepaid domain a point).</summary>
        Resp TakeoutByRange(Req q)
        {
            Rec d = Doc(q["fileId"]);
            if (d == null || !CanSee(q, d)) return Resp.Code(NotFound);
            switch (q["method"])
            {
                case "prepareTakeoutByRange":
                    var entries = new List<KeyValuePair<string, byte[]>> { new KeyValuePair<string, byte[]>(d["fil_nm"], File.ReadAllBytes(BasePath(d))) };
                    if (File.Exists(S.FilePath(d["fil_id"], "annot.xml")))
                        entries.Add(new KeyValuePair<string, byte[]>(d["fil_id"] + ".xml", File.ReadAllBytes(S.FilePath(d["fil_id"], "annot.xml"))));
                    byte[] zip = Resp.Zip(entries).Body;
                    string name = Cache(d["fil_id"], ".zip", zip);
                    return Resp.Rows(One(DocRow(d))).Header("X-Teriocloud-CacheName", "cacheName=" + name).Header("X-Teriocloud-FileSize", "fileSize=" + zip.Length);
                case "takeoutByRange":
                    return CacheRange(q["cacheName"], q["rangeFrom"], q["rangeTo"]);
                case "finishTakeoutByRange":
                    DropCaches((n, owner) => owner == d["fil_id"] && n.EndsWith(".zip"));
                    if (q["updTakeoutFlg"] == "1")
                    {
                        d["takeout_count"] = (d.L("takeout_count") + 1).ToString();
                        if (Prepaid(q.Dom)) q.Dom["download_point_present"] = (q.Dom.L("download_point_present") + 1).ToString();
                    }
                    return Resp.Rows(One(DocRow(d)));
            }
            return Resp.Code(999);
        }

        /// <summary>A domain whose contract_cd list holds "prepaid" pays a download point a take-out.</summary>
        static bool Prepaid(Rec dom) => dom.List("contract_cd").Contains("prepaid");

        /// <summary>operation_takeOutCost.php: the domain record with the points these files would cost.</summary>
        Resp TakeOutCost(Req q) => Resp.Rows(One(Resp.Row(DomainView(q.Dom, Prepaid(q.Dom) ? q.Array("fil_nm").Count : 0), DomainKeys)));

        /// <summary>operation_mobile_synchronize.php merge: the uploaded zip's XML becomes the document's
        /// annotation; its other entries (photos) are stored with the document. The reply is the retcode
        /// alone: the client reads only that and leaves the reply open (an empty one frees the connection).</summary>
        Resp MobileSynchronize(Req q)
        {
            Rec d = Doc(Path.GetFileNameWithoutExtension(q["fil_nm"]));
            KeyValuePair<string, byte[]> file;
            if (d == null || d["project_cd"] != q["project_cd"] || !q.Files.TryGetValue("upload_file", out file)) return Resp.Code(NotFound);
            Dictionary<string, byte[]> entries;
            try { entries = Resp.Unzip(file.Value); }
            catch { return Resp.Code(951); }
            foreach (var e in entries)
            {
                if (Path.GetExtension(e.Key).ToLowerInvariant() == ".xml") File.WriteAllBytes(S.FilePath(d["fil_id"], "annot.xml"), e.Value);
                else File.WriteAllBytes(Path.Combine(PhotoDir(d["fil_id"]), Path.GetFileName(e.Key)), e.Value);
            }
            d["annot_timestamp"] = Store.Now();
            Touch(d["category_cd"]);
            return Resp.Code(0);
        }

        /// <summary>service_document.php: copy/move (done at once; the handle reports them complete),
        /// delete, delete_trash, lock, unlock per row; is_complete and get_async_result of a handle.</summary>
        Resp ServiceDocument(Req q)
        {
            string method = q.At("method", 0);
            if (method == "is_complete" || method == "get_async_result")
            {
                Rec h = S["handles"].Find(x => x["handle"] == q["handle"]);
                if (h == null) return Resp.Rows(One(Resp.Error(NotFound, "no such handle")));
                if (method == "is_complete") return Resp.Rows(One(Resp.Row(h, "handle complete all")));
                return Resp.Rows(XElement.Parse(h["rows"]).Elements());
            }
            bool async = method.EndsWith("_begin_invoke");
            Resp r = PerRow(q, i => One(DocumentRow(q, i)));
            if (!async) return r;
            XElement result = XElement.Parse(Req.Sjis.GetString(r.Body));
            string handle = S.NewId();
            S.Add("handles", new Rec { ["handle"] = handle, ["all"] = q.Count.ToString(), ["complete"] = q.Count.ToString(), ["rows"] = result.ToString() });
            return r.Header("X-Teriocloud-WaitHandle", "handle=" + handle);
        }

        XElement DocumentRow(Req q, int i)
        {
            string method = q.At("method", i);
            Rec d = Doc(q.At("fil_id", i));
            if (d == null || d["project_cd"] != q.At("project_cd", i)) return Resp.Error(NotFound, "no such document", new Rec { ["fil_id"] = q.At("fil_id", i) }, "fil_id");
            bool lockedByOther = d["lock_flg"] == "1" && d["lock_user"] != q.User["account_id"];
            switch (method)
            {
                case "copy_begin_invoke":
                case "move_begin_invoke":
                    Rec dest = Folder(q.At("dest_category_cd", i));
                    string name = q.At("dest_org_nm", i) == "" ? d["org_nm"] : q.At("dest_org_nm", i);
                    if (dest == null) return Resp.Error(NotFound, "no such folder", d, DocKeys);
                    if (Docs(dest["project_cd"]).Any(x => x["category_cd"] == dest["category_cd"] && x["org_nm"] == name && x != d)) return Resp.Error(Duplicate, "name exists", d, DocKeys);
                    if (method == "move_begin_invoke" && lockedByOther) return Resp.Error(LockedByOther, "locked", d, DocKeys);
                    Rec moved = method == "copy_begin_invoke" ? CopyDoc(d, dest, name) : d;
                    if (moved == d)
                    {
                        Touch(d["category_cd"]);
                        d["category_cd"] = dest["category_cd"];
                        d["org_nm"] = name;
                        Touch(dest["category_cd"]);
                    }
                    return Resp.Row(new Rec(DocView(moved)) { ["dest_category_cd"] = dest["category_cd"], ["dest_org_nm"] = name, ["dest_group_cd"] = GroupOf(dest) }, DocKeys + DestKeys);
                case "delete":
                case "delete_trash":
                    if (lockedByOther) return Resp.Error(LockedByOther, "locked", d, DocKeys);
                    XElement row = DocRow(d);
                    if (method == "delete") DeleteDoc(d);
                    else { d["del_flg"] = "1"; d["trash_date"] = Store.Now(); Touch(d["category_cd"]); }
                    return row;
                case "lock":
                case "unlock":
                    if (lockedByOther) return Resp.Error(LockedByOther, "locked by " + d["lock_user"], d, DocKeys);
                    d["lock_flg"] = method == "lock" ? "1" : "0";
                    d["lock_user"] = method == "lock" ? q.User["account_id"] : "";
                    return DocRow(d);
            }
            return Resp.Error(999, "unknown method " + method);
        }

        /// <summary>service_project_folder_normal.php copy: a folder with all below it into a folder of another project.</summary>
        Resp ProjectFolderCopy(Req q)
        {
            Rec src = Folder(q["category_cd"]), dest = Folder(q["dest_category_cd"]);
            if (src == null || dest == null || Project(q, q["dest_project_cd"]) == null || dest["project_cd"] != q["dest_project_cd"]) return Resp.Code(NotFound);
            string root = dest["category_nm"] + "/" + src["category_nm"].Split('/').Last();
            if (FolderByName(dest["project_cd"], root) != null) return Resp.Code(903);
            var rows = new List<XElement>();
            foreach (Rec f in Subtree(src).OrderBy(f => f["category_nm"], StringComparer.Ordinal).ToList())
            {
                Rec to = CreateFolderPath(dest["project_cd"], root + f["category_nm"].Substring(src["category_nm"].Length), f["category_kn"], f["category_description"], false, "");
                foreach (Rec d in Docs(src["project_cd"]).Where(d => d["category_cd"] == f["category_cd"]).ToList())
                    rows.Add(Resp.Row(new Rec(DocView(CopyDoc(d, to, d["org_nm"]))) { ["dest_category_cd"] = to["category_cd"], ["dest_org_nm"] = d["org_nm"], ["dest_group_cd"] = GroupOf(to) }, DocKeys + DestKeys));
            }
            string handle = S.NewId();
            // the copied folders count as done work too (an empty folder's copy is not 0 of 0)
            string done = (rows.Count + Subtree(src).Count()).ToString();
            S.Add("handles", new Rec { ["handle"] = handle, ["all"] = done, ["complete"] = done, ["rows"] = new XElement("result", rows).ToString() });
            return Resp.Rows(rows).Header("X-Teriocloud-WaitHandle", "handle=" + handle);
        }

        const string AdminFileKeys = "line_no fil_id dwg_fil_id project_cd category_cd group_cd fil_search fil_nm version_revision org_nm phy_timestamp phy_filesize_byte digest_data";

        /// <summary>api_get_document.php: the documents of a project or folder, or (method=list) one document.</summary>
        Resp GetDocument(Req q) => Resp.Rows(Docs(q["project_cd"]).Where(d => (q["category_cd"] == "" || d["category_cd"] == q["category_cd"])
            && (q["fil_id"] == "" || d["fil_id"] == q["fil_id"])).Select((d, n) => Resp.Row(new Rec(DocView(d)) { ["line_no"] = (n + 1).ToString() }, AdminFileKeys)));

        /// <summary>api_set_document.php: delete (for good) or modify (move to category_cd) per row.</summary>
        Resp SetDocument(Req q) => PerRow(q, i =>
        {
            Rec d = Doc(q.At("fil_id", i));
            if (d == null || d["project_cd"] != q.At("project_cd", i)) return One(Resp.Error(NotFound, "no such document"));
            XElement row = Resp.Row(DocView(d), AdminFileKeys);
            if (q.At("method", i) == "delete") DeleteDoc(d);
            else if (Folder(q.At("category_cd", i)) != null) d["category_cd"] = q.At("category_cd", i);
            return One(row);
        });

        /// <summary>api_tctakeout.php: prepare (the document body as a cache file), ranges, finish.</summary>
        Resp TcTakeout(Req q)
        {
            string id = q["tcTakeoutId"];
            switch (q["method"])
            {
                case "tcTakeoutPrepare":
                    Rec d = Doc(q["fileId"]);
                    if (d == null || !CanSee(q, d)) return Resp.Code(NotFound);
                    byte[] data = File.ReadAllBytes(BasePath(d));
                    return Resp.Rows(One(DocRow(d))).Header("X-Teriocloud-TcTakeoutId", "tcTakeoutId=" + Cache(d["fil_id"], ".tc", data))
                        .Header("X-Teriocloud-FileSize", "fileSize=" + data.Length);
                case "tcTakeoutDownload":
                    Resp r = CacheRange(id, q["rangeFrom"], q["rangeTo"]);
                    long size = caches.ContainsKey(id) ? new FileInfo(caches[id].Key).Length : 0;
                    return r.Header("X-Teriocloud-TcTakeoutId", "tcTakeoutId=" + id).Header("X-Teriocloud-FileSize", "fileSize=" + size)
                        .Header("X-Teriocloud-Range", "range=" + q["rangeFrom"] + "-" + q["rangeTo"]);
                case "tcTakeoutFinish":
                    DropCaches((n, owner) => n == id);
                    return Resp.Code(0);
            }
            return Resp.Code(999);
        }

        /// <summary>api_tcregist.php: the uploaded file becomes a document in the folder's relative path.</summary>
        Resp TcRegist(Req q)
        {
            Rec folder = Folder(q["category_cd"]);
            if (Project(q, q["project_cd"]) == null || folder == null || folder["project_cd"] != q["project_cd"]) return Resp.Code(NotFound);
            string path = q["path"].Trim('/');
            if (path != "") folder = CreateFolderPath(folder["project_cd"], folder["category_nm"] + "/" + path, "", "", false, "");
            string name = Path.GetFileName(q["file_name"]);
            if (name.EndsWith(".Terio")) name = name.Substring(0, name.Length - ".Terio".Length);   // a take-out file is the document under its own name
            if (Docs(folder["project_cd"]).Any(d => d["category_cd"] == folder["category_cd"] && d["org_nm"] == name)) return Resp.Code(Duplicate);
            if (GroupLockedByOther(q, folder)) return Resp.Code(969);
            byte[] data = Assemble(q["tcRegistId"]);
            if (data == null) return Resp.Code(950);
            return Resp.Rows(One(DocRow(RegisterDoc(q, folder, name, data, "PDF", S.NewId()))));
        }
    }
}
