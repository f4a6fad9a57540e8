// Stand-in for the cloud service the DalroVik client talks to (not the real service): raw data
// (files kept as they are, in delivery folders; uploaded as a zip of &lt;folder id&gt;/&lt;name&gt;
// entries, downloaded as a zip by ranges) and the trash box of documents and folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CloudServer
{
    partial class Api
    {
        const string RawKeys = "project_cd group_cd category_cd rawdata_id rawdata_name rawdata_size rawdata_timestamp";

        IEnumerable<Rec> Raws(string projectCd) => S["rawdata"].Where(r => r["project_cd"] == projectCd && Folder(r["category_cd"]) != null);

        Rec Raw(Req q, string id) => S["rawdata"].Find(r => r["rawdata_id"] == id && Project(q, r["project_cd"]) != null && Folder(r["category_cd"]) != null);

        XElement RawRow(Rec r) => Resp.Row(new Rec(r) { ["group_cd"] = GroupOf(Folder(r["category_cd"])) }, RawKeys);

        void DeleteRaw(Rec r)
        {
            S["rawdata"].Remove(r);
            S.DeleteFiles(r["rawdata_id"]);
        }

        Rec StoreRaw(Rec folder, string name, byte[] data, Rec r = null)
        {
            r = r ?? S["rawdata"].Find(x => x["category_cd"] == folder["category_cd"] && x["rawdata_name"] == name)
                ?? S.Add("rawdata", new Rec { ["rawdata_id"] = S.NewId() });
            r["project_cd"] = folder["project_cd"];
            r["category_cd"] = folder["category_cd"];
            r["rawdata_name"] = name;
            r["rawdata_size"] = data.Length.ToString();
            r["rawdata_timestamp"] = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            File.WriteAllBytes(S.FilePath(r["rawdata_id"], "data"), data);
            Touch(folder["category_cd"]);
            return r;
        }

        Resp RawData(Req q)
        {
            string method = q["method"];
            switch (method)
            {
                case "list":
                    return Resp.Rows(Raws(q["project_cd"]).Where(r => (q["category_cd"] == "" || r["category_cd"] == q["category_cd"])
                        && (q["rawdata_id"] == "" || r["rawdata_id"] == q["rawdata_id"])).Select(RawRow)
                        .Where(x => q["group_cd"] == "" || (string)x.Element("group_cd") == q["group_cd"]));
                case "beginUploadChunkFile":
                    string zid = BeginUpload(q);
                    return PerRow(q, i => One(Resp.Row(new Rec { ["zip_identifier"] = zid }, "zip_identifier")));
                case "uploadChunkFile":
                    return Resp.Code(PutChunk(q, q["zip_identifier"], q["chunk_no"], "", q["total_size"], "chunk_file"));
                case "checkUploadChunkFile":
                    return Resp.Code(CheckChunk(q["zip_identifier"], q["chunk_no"], q["chunk_file_size"]));
                case "register":
                    if (Project(q, q["project_cd"]) == null) return Resp.Code(NotFound);
                    byte[] zip = Assemble(q["zip_identifier"]);
                    if (zip == null) return Resp.Code(950);
                    Dictionary<string, byte[]> entries;
                    try { entries = Resp.Unzip(zip); }
                    catch { return Resp.Code(951); }
                    return PerRow(q, i =>
                    {
                        Rec folder = Folder(q.At("category_cd", i));
                        string name = q.At("rawdata_name", i);
                        byte[] data = entries.Where(e => e.Key == folder?["category_cd"] + "/" + name).Select(e => e.Value).FirstOrDefault();
                        if (folder == null || folder["project_cd"] != q["project_cd"] || data == null) return One(Resp.Error(NotFound, "no such folder or file " + name));
                        XElement row = RawRow(StoreRaw(folder, name, data));
                        row.Add(new XAttribute("project_cd", q["project_cd"]));
                        return One(row);
                    });
                case "beginDownloadChunkFile":
                case "downloadChunkFile":
                    Rec raw = Raw(q, q["rawdata_id"]);
                    if (raw == null) return Resp.Code(NotFound);
                    string cache = caches.Where(c => c.Value.Value == raw["rawdata_id"]).Select(c => c.Key).FirstOrDefault();
                    if (method == "downloadChunkFile" && cache != null) return CacheRange(cache, q["byte_range_from"], q["byte_range_to"]);
                    DropCaches((n, owner) => owner == raw["rawdata_id"]);
                    byte[] body = Resp.Zip(new[] { new KeyValuePair<string, byte[]>(raw["rawdata_name"], File.ReadAllBytes(S.FilePath(raw["rawdata_id"], "data"))) }).Body;
                    cache = Cache(raw["rawdata_id"], ".zip", body);
                    if (method == "downloadChunkFile") return CacheRange(cache, q["byte_range_from"], q["byte_range_to"]);
                    return Resp.Rows(One(Resp.Row(new Rec { ["file_size"] = body.Length.ToString() }, "file_size")));
            }
            return PerRow(q, i =>
            {
                Rec r = Raw(q, q.At("rawdata_id", i));
                if (r == null) return One(Resp.Error(NotFound, "no such raw data"));
                switch (method)
                {
                    case "delete":
                        XElement row = RawRow(r);
                        DeleteRaw(r);
                        return One(row);
                    case "rename":
                        string to = q.At("rawdata_name_to", i);
                        if (S["rawdata"].Any(x => x["category_cd"] == r["category_cd"] && x["rawdata_name"] == to)) return One(Resp.Error(Duplicate, "name exists"));
                        r["rawdata_name"] = to;
                        return One(RawRow(r));
                    case "move":
                    case "copy":
                        Rec dest = Folder(q.At("category_cd_to", i));
                        if (dest == null) return One(Resp.Error(NotFound, "no such folder"));
                        if (S["rawdata"].Any(x => x["category_cd"] == dest["category_cd"] && x["rawdata_name"] == r["rawdata_name"])) return One(Resp.Error(Duplicate, "name exists"));
                        byte[] data = File.ReadAllBytes(S.FilePath(r["rawdata_id"], "data"));
                        Touch(r["category_cd"]);
                        return One(RawRow(StoreRaw(dest, r["rawdata_name"], data, method == "move" ? r : null)));
                }
                return One(Resp.Error(999, "unknown method " + method));
            });
        }

        // ---- trash box ----

        /// <summary>Trashed folders whose parent is not trashed, and trashed documents of live folders.</summary>
        IEnumerable<XElement> TrashRows(string projectCd)
        {
            const string keys = "project_cd category_cd category_nm fil_id fil_nm org_nm file_size upd_date";
            var trashed = S["folders"].Where(f => f["project_cd"] == projectCd && f["del_flg"] == "1").ToList();
            foreach (Rec f in trashed.Where(f => !trashed.Any(p => f["category_nm"].StartsWith(p["category_nm"] + "/"))))
            {
                var ids = Subtree(f, true).Select(x => x["category_cd"]).ToList();
                long size = S["docs"].Where(d => ids.Contains(d["category_cd"])).Sum(d => d.L("phy_filesize_byte"));
                yield return Resp.Row(new Rec(f) { ["file_size"] = size.ToString(), ["upd_date"] = f["trash_date"] }, keys);
            }
            foreach (Rec d in S["docs"].Where(d => d["project_cd"] == projectCd && d["del_flg"] == "1" && Folder(d["category_cd"]) != null))
                yield return Resp.Row(new Rec(d) { ["category_nm"] = Folder(d["category_cd"])["category_nm"], ["file_size"] = d["phy_filesize_byte"], ["upd_date"] = d["trash_date"] }, keys);
        }

        Resp TrashBox(Req q)
        {
            string projectCd = q["project_cd"];
            if (Project(q, projectCd) == null) return Resp.Code(NotFound);
            switch (q["method"])
            {
                case "getTrashList":
                    return Resp.Rows(TrashRows(projectCd).ToList());
                case "cleanUpTrashBox":
                    var cleaned = TrashRows(projectCd).ToList();
                    var folders = S["folders"].Where(f => f["project_cd"] == projectCd && f["del_flg"] == "1").ToList();
                    DeleteFolders(folders);
                    foreach (Rec d in S["docs"].Where(d => d["project_cd"] == projectCd && d["del_flg"] == "1").ToList()) DeleteDoc(d);
                    return Resp.Rows(cleaned);
                case "SearchFolderFromTrashBox":
                    return Resp.Code(S["folders"].Any(f => f["project_cd"] == projectCd && f["del_flg"] == "1" && f["category_nm"] == q["category_nm"]) ? 906 : 0);
                case "SearchFileFromTrashBox":
                    return Resp.Code(Enumerable.Range(0, q.Count).Any(i => S["docs"].Any(d => d["project_cd"] == projectCd && d["del_flg"] == "1"
                        && d["category_cd"] == q.At("category_cd", i) && d["org_nm"] == q.At("org_nm", i))) ? 907 : 0);
            }
            bool recover = q["method"] == "recoverFromTrashBox";
            return PerRow(q, i =>
            {
                string folderCd = q.At("category_cd", i), fileId = q.At("fil_id", i);
                if (fileId != "")
                {
                    Rec d = S["docs"].Find(x => x["fil_id"] == fileId && x["project_cd"] == projectCd);
                    if (d == null || d["del_flg"] != "1") return One(Resp.Error(d == null ? NotFound : 903, "not in the trash box"));
                    XElement row = DocRow(d);
                    if (!recover) DeleteDoc(d);
                    else if (Docs(projectCd).Any(x => x["category_cd"] == d["category_cd"] && x["org_nm"] == d["org_nm"])) return One(Resp.Error(907, "same name exists"));
                    else { d["del_flg"] = "0"; Touch(d["category_cd"]); }
                    return One(row);
                }
                Rec f = S["folders"].Find(x => x["category_cd"] == folderCd && x["project_cd"] == projectCd);
                if (f == null || f["del_flg"] != "1") return One(Resp.Error(f == null ? NotFound : 903, "not in the trash box"));
                var tree = Subtree(f, true).ToList();
                if (!recover) DeleteFolders(tree);
                else if (FolderByName(projectCd, f["category_nm"]) != null) return One(Resp.Error(906, "same name exists"));
                else foreach (Rec x in tree) x["del_flg"] = "0";
                return One(Resp.Row(f, "project_cd category_cd category_nm"));
            });
        }
    }
}
