// Stand-in for the cloud service the DalroVik client talks to (not the real service): projects,
// groups, folders (common, personal, optional, delivery), per-user read-only flags and group locks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CloudServer
{
    partial class Api
    {
        const string ProjectKeys = "project_cd project_nm project_kn project_del_flg mpr_regdt mpr_upddt maxUserNumber userCount maxStorageM usedStorageM lastDocumentRegistration is_enable_delivery_folder delivery_folder_max_size delivery_folder_used_size";
        const string GroupKeys = "group_cd group_nm group_kn group_description";
        const string FolderKeys = "category_cd category_nm category_kn category_description project_cd is_personal account_id";
        const string ServiceFolderKeys = "project_cd group_cd category_cd category_nm category_kn category_description folderLevel hasDocument hasFolder hasChild hasLock hasNotPermission dest_category_cd dest_category_nm dest_category_kn folder_type";

        XElement ProjectRow(Rec p, int err = 0)
        {
            var v = new Rec(p);
            var docs = S["docs"].Where(d => d["project_cd"] == p["project_cd"]).ToList();
            v["userCount"] = S["users"].Count(u => u.List("project_cd").Contains(p["project_cd"])).ToString();
            v["usedStorageM"] = Mb(docs.Sum(d => DocBytes(d)));
            v["lastDocumentRegistration"] = docs.Select(d => d["reg_date"]).DefaultIfEmpty("").Max();
            v["delivery_folder_used_size"] = Mb(S["rawdata"].Where(r => r["project_cd"] == p["project_cd"]).Sum(r => r.L("rawdata_size")));
            return Resp.Row(v, ProjectKeys, err);
        }

        Resp SetProject(Req q) => PerRow(q, i =>
        {
            string method = q.At("method", i);
            Rec p = Project(q, q.At("project_cd", i));
            if (method == "add")
            {
                if (DomProjects(q).Any(x => x["project_nm"] == q.At("project_nm", i))) return One(Resp.Error(Duplicate, "project name exists"));
                p = S.Add("projects", new Rec
                {
                    ["project_cd"] = S.NewId(), ["corporation_cd"] = q.Dom["corporation_cd"], ["project_del_flg"] = "0",
                    ["mpr_regdt"] = Store.Now(), ["maxStorageM"] = "-1", ["maxUserNumber"] = "-1",
                    ["is_enable_delivery_folder"] = "0", ["delivery_folder_max_size"] = "0",
                });
                // the client creates the new project's common group and folder itself
            }
            if (p == null) return One(Resp.Error(NotFound, "no such project"));
            if (method == "delete")
            {
                S["projects"].Remove(p);
                DeleteFolders(S["folders"].Where(f => f["project_cd"] == p["project_cd"]));
                S["groups"].RemoveAll(g => g["project_cd"] == p["project_cd"]);
                foreach (Rec u in S["users"]) u.SetList("project_cd", u.List("project_cd").Where(x => x != p["project_cd"]));
                return One(ProjectRow(p));
            }
            foreach (string k in new[] { "project_nm", "project_kn", "maxStorageM", "maxUserNumber", "is_enable_delivery_folder", "delivery_folder_max_size" })
                if (q.HasAt(k, i)) p[k] = q.At(k, i);
            p["mpr_upddt"] = Store.Now();
            return One(ProjectRow(p));
        });

        Resp GetProject(Req q)
        {
            IEnumerable<Rec> list = DomProjects(q);
            switch (q["method"])
            {
                case "nameList":
                    var ids = q.Array("project_cd");
                    return Resp.Rows(list.Where(p => (ids.Count == 0 || ids.Contains(p["project_cd"]))
                            && (q.F["is_enable_delivery_folder"] == null || p["is_enable_delivery_folder"] == q["is_enable_delivery_folder"]))
                        .Select(p => Resp.Row(p, "project_cd project_nm project_kn")));
                case "list":
                    list = list.Where(p => IsMember(q.User, p));
                    break;
            }
            return Resp.Rows(list.Where(p => (q["project_cd"] == "" || p["project_cd"] == q["project_cd"])
                && p["project_nm"].Contains(q["project_nm"]) && p["project_kn"].Contains(q["project_kn"])).Select(p => ProjectRow(p)));
        }

        /// <summary>api_set_group.php: add/modify/delete per row; without a method, the project's groups.</summary>
        Resp SetGroup(Req q)
        {
            if (q.At("method", 0) == "")
            {
                return Resp.Rows(S["groups"].Where(g => g["project_cd"] == q["project_cd"] && (q["group_cd"] == "" || g["group_cd"] == q["group_cd"])
                    && g["group_nm"].Contains(q["group_nm"]) && g["group_kn"].Contains(q["group_kn"])).Select(g => Resp.Row(g, GroupKeys)));
            }
            return PerRow(q, i =>
            {
                string projectCd = q.At("project_cd", i);
                Rec g = S["groups"].Find(x => x["group_cd"] == q.At("group_cd", i) && x["project_cd"] == projectCd);
                switch (q.At("method", i))
                {
                    case "add":
                        if (Project(q, projectCd) == null) return One(Resp.Error(NotFound, "no such project"));
                        if (S["groups"].Any(x => x["project_cd"] == projectCd && x["group_nm"] == q.At("group_nm", i))) return One(Resp.Error(Duplicate, "group exists"));
                        g = EnsureGroup(projectCd, q.At("group_nm", i));
                        break;
                    case "delete":
                        if (g == null) break;
                        S["groups"].Remove(g);
                        foreach (Rec u in S["users"]) u.SetList("group_cd", u.List("group_cd").Where(x => x != g["group_cd"]));
                        return One(Resp.Row(g, GroupKeys));
                }
                if (g == null) return One(Resp.Error(NotFound, "no such group"));
                foreach (string k in new[] { "group_nm", "group_kn", "group_description" })
                    if (q.HasAt(k, i)) g[k] = q.At(k, i);
                return One(Resp.Row(g, GroupKeys));
            });
        }

        /// <summary>api_set_folder.php: add (the path and missing parents), modify (rename moves the subtree), delete.</summary>
        Resp SetFolder(Req q) => PerRow(q, i =>
        {
            string projectCd = q.At("project_cd", i), name = q.At("category_nm", i);
            if (Project(q, projectCd) == null) return One(Resp.Error(NotFound, "no such project"));
            Rec f = Folder(q.At("category_cd", i));
            switch (q.At("method", i))
            {
                case "add":
                    if (FolderByName(projectCd, name) != null) return One(Resp.Error(Duplicate, "folder exists", FolderByName(projectCd, name), FolderKeys));
                    f = CreateFolderPath(projectCd, name, q.At("category_kn", i), q.At("category_description", i), q.At("is_personal", i) == "1", q.At("account_id", i));
                    return One(Resp.Row(f, FolderKeys));
                case "delete":
                    // a folder already gone with its parent (the client deletes a whole project's folders in one call)
                    if (f == null) return One(Resp.Row(new Rec { ["category_cd"] = q.At("category_cd", i), ["project_cd"] = projectCd }, FolderKeys));
                    DeleteFolders(Subtree(f));
                    return One(Resp.Row(f, FolderKeys));
                case "modify":
                    if (f == null) break;
                    if (name != "" && name != f["category_nm"])
                    {
                        if (FolderByName(projectCd, name) != null) return One(Resp.Error(Duplicate, "folder exists", f, FolderKeys));
                        RenamePath(f, name);
                    }
                    foreach (string k in new[] { "category_kn", "category_description", "is_personal", "account_id" })
                        if (q.HasAt(k, i)) f[k] = q.At(k, i);
                    if (q.HasAt("is_personal", i)) f["folder_type"] = f["is_personal"] == "1" ? Personal : f["folder_type"] == Personal ? Any : f["folder_type"];
                    return One(Resp.Row(f, FolderKeys));
            }
            return One(Resp.Error(NotFound, "no such folder"));
        });

        Resp GetFolder(Req q) => Resp.Rows(Folders(q["project_cd"]).Where(f => (q["category_cd"] == "" || f["category_cd"] == q["category_cd"])
            && f["category_nm"].Contains(q["category_nm"]) && f["category_kn"].Contains(q["category_kn"])).Select(f => Resp.Row(f, FolderKeys)));

        /// <summary>api_get_folder_extend.php: the project members' read-only flag on a folder.</summary>
        Resp GetFolderExtend(Req q)
        {
            Rec f = Folder(q["category_cd"]);
            if (f == null) return Resp.Rows(One(Resp.Error(NotFound, "no such folder")));
            return Resp.Rows(S["users"].Where(u => u.List("project_cd").Contains(f["project_cd"])).Select(u => Resp.Row(new Rec
            {
                ["category_cd"] = f["category_cd"], ["category_nm"] = f["category_nm"], ["contractor_nm"] = u["contractor_nm"],
                ["account_id"] = u["account_id"], ["contractor_cd"] = u["contractor_cd"], ["read_only"] = ReadOnly(f, u["account_id"]) ? "1" : "0",
            }, "category_cd category_nm contractor_nm account_id contractor_cd read_only")));
        }

        Resp SetFolderExtend(Req q) => PerRow(q, i =>
        {
            Rec f = Folder(q.At("category_cd", i));
            if (f == null) return One(Resp.Error(NotFound, "no such folder"));
            Rec x = S["folderext"].Find(e => e["category_cd"] == f["category_cd"] && e["account_id"] == q.At("account_id", i))
                ?? S.Add("folderext", new Rec { ["category_cd"] = f["category_cd"], ["account_id"] = q.At("account_id", i) });
            x["read_only"] = q.At("read_only", i);
            return One(Resp.Row(new Rec(x) { ["category_nm"] = f["category_nm"] }, "category_cd category_nm account_id read_only"));
        });

        bool ReadOnly(Rec f, string accountId) => S["folderext"].Any(e => e["category_cd"] == f["category_cd"] && e["account_id"] == accountId && e["read_only"] == "1");

        /// <summary>api_get_userList.php: the groups and folders the signed-in user may use in a project (userList.xml).</summary>
        Resp UserList(Req q)
        {
            Rec p = Project(q, q["project_cd"]);
            if (p == null || !IsMember(q.User, p)) return Resp.Code(905);
            var folders = Folders(p["project_cd"]).Where(f => Visible(q.User, f)).ToList();
            var groups = folders.Select(f => GroupOf(f)).Distinct().Select(id => S["groups"].Find(g => g["group_cd"] == id)
                ?? new Rec { ["group_cd"] = id, ["group_nm"] = Top(Folder(id)?["category_nm"] ?? "") });
            return Resp.ZipXml("userList.xml", new XElement("userList", new XAttribute("cd", p["project_cd"]),
                new XElement("groups", groups.Select(g => new XElement("group", new XAttribute("cd", g["group_cd"]), new XElement("group_nm", g["group_nm"])))),
                new XElement("folders", folders.Select(f => new XElement("folder", new XAttribute("cd", f["category_cd"]), new XAttribute("update", f["upd"]),
                    new XAttribute("read_only", ReadOnly(f, q.User["account_id"]) ? "true" : "false"), new XElement("folder_nm", f["category_nm"]))))));
        }

        /// <summary>A service_folder row; dest marks a folder just copied or moved (its dest_* fields are itself).</summary>
        XElement FolderRow(Rec f, int line, bool dest = false)
        {
            var v = new Rec(f);
            if (dest)
            {
                v["dest_category_cd"] = f["category_cd"];
                v["dest_category_nm"] = f["category_nm"];
                v["dest_category_kn"] = f["category_kn"];
            }
            var below = S["folders"].Where(x => x["project_cd"] == f["project_cd"] && x["del_flg"] != "1" && x["category_nm"].StartsWith(f["category_nm"] + "/")).ToList();
            var docs = S["docs"].Where(d => d["category_cd"] == f["category_cd"] && d["del_flg"] != "1").ToList();
            v["group_cd"] = GroupOf(f);
            v["folderLevel"] = f["category_nm"].Count(c => c == '/').ToString();
            v["hasDocument"] = docs.Any() ? "true" : "false";
            v["hasFolder"] = below.Any() ? "true" : "false";
            v["hasChild"] = docs.Any() || below.Any() ? "true" : "false";
            v["hasLock"] = docs.Any(d => d["lock_flg"] == "1") ? "true" : "false";
            v["hasNotPermission"] = "false";
            XElement row = Resp.Row(v, ServiceFolderKeys);
            row.Add(new XAttribute("line_no", line));
            return row;
        }

        /// <summary>service_folderList.php: list (a folder and all below it, or every folder the user may see), list_root.</summary>
        Resp ServiceFolderList(Req q)
        {
            Rec p = Project(q, q["project_cd"]);
            if (p == null) return Resp.Code(NotFound);
            IEnumerable<Rec> list;
            if (q["category_cd"] != "")
            {
                Rec f = Folder(q["category_cd"]);
                if (f == null) return Resp.Code(NotFound);
                list = Subtree(f);
            }
            else
            {
                list = Folders(p["project_cd"]).Where(f => Visible(q.User, f) && (q["with_raw_data"] != "0" || f["folder_type"] != Delivery)
                    && (q["method"] != "list_root" || !f["category_nm"].Contains("/")));
            }
            return Resp.Rows(list.OrderBy(f => f["category_nm"], StringComparer.Ordinal).Select((f, n) => FolderRow(f, n + 1)));
        }

        /// <summary>service_folder.php: delete / deleteTrash per row, findDocument, copy, move, search.</summary>
        Resp ServiceFolder(Req q)
        {
            string method = q.At("method", 0);
            if (method == "delete" || method == "deleteTrash")
            {
                return PerRow(q, i =>
                {
                    Rec f = Folder(q.At("category_cd", i));
                    if (f == null) return One(Resp.Error(NotFound, "no such folder"));
                    var rows = Subtree(f).Select((x, n) => FolderRow(x, n + 1)).ToList();
                    if (q.At("method", i) == "delete") DeleteFolders(Subtree(f));
                    else foreach (Rec x in Subtree(f).ToList()) { x["del_flg"] = "1"; x["trash_date"] = Store.Now(); }
                    return rows.Take(1);
                });
            }
            if (method == "search" || method == "list") return ServiceFolderList(q);
            Rec src = Folder(q["category_cd"]);
            if (src == null) return Resp.Code(NotFound);
            // a found document's destination is where it is (the client sets another group only for a move or copy into another group)
            if (method == "findDocument") return Resp.Rows(Docs(src["project_cd"]).Where(d => d["category_cd"] == src["category_cd"]).Select(d => Resp.Row(
                new Rec(DocView(d)) { ["dest_category_cd"] = d["category_cd"], ["dest_org_nm"] = d["org_nm"], ["dest_group_cd"] = GroupOf(src) }, DocKeys + DestKeys)));
            string dest = q["dest_category_nm"];
            if (FolderByName(src["project_cd"], dest) != null) return Resp.Code(Duplicate);
            if (method == "move")
            {
                RenamePath(src, dest);
                if (q.F["dest_category_kn"] != null) src["category_kn"] = q["dest_category_kn"];
                return Resp.Rows(Subtree(src).Select((f, n) => FolderRow(f, n + 1, true)));
            }
            if (method != "copy") return Resp.Code(999);
            var created = Subtree(src).OrderBy(f => f["category_nm"], StringComparer.Ordinal).ToList().Select(f =>
                CreateFolderPath(src["project_cd"], dest + f["category_nm"].Substring(src["category_nm"].Length), f["category_kn"], f["category_description"], false, "")).ToList();
            if (q.F["dest_category_kn"] != null) created[0]["category_kn"] = q["dest_category_kn"];
            return Resp.Rows(created.Select((f, n) => FolderRow(f, n + 1, true)));
        }

        /// <summary>api_delivery_folder.php: a delivery folder is a top folder with a group of the same id.</summary>
        Resp DeliveryFolder(Req q)
        {
            string method = q["method"];
            return PerRow(q, i =>
            {
                Rec f;
                if (method == "add")
                {
                    string name = q.At("group_name", i);
                    if (Project(q, q["project_cd"]) == null) return One(Resp.Error(NotFound, "no such project"));
                    if (name == "" || FolderByName(q["project_cd"], name) != null) return One(Resp.Error(Duplicate, "folder exists"));
                    // a path: a subfolder of an existing delivery folder (the client makes those too)
                    if (name.Contains("/") && FolderByName(q["project_cd"], Top(name))?["folder_type"] != Delivery) return One(Resp.Error(NotFound, "no such delivery folder"));
                    f = CreateFolderPath(q["project_cd"], name, "", "", false, "", Delivery);
                    if (!name.Contains("/")) EnsureGroup(f["project_cd"], name, f["category_cd"]);
                }
                else
                {
                    f = Folder(q.At("group_cd", i));
                    if (f == null || f["folder_type"] != Delivery) return One(Resp.Error(NotFound, "no such delivery folder"));
                    Rec g = S["groups"].Find(x => x["group_cd"] == f["category_cd"]);
                    if (method == "delete")
                    {
                        DeleteFolders(Subtree(f));
                        if (g != null) S["groups"].Remove(g);
                    }
                    else if (method == "rename")
                    {
                        string to = q.At("group_name_to", i);
                        if (FolderByName(f["project_cd"], to) != null) return One(Resp.Error(Duplicate, "folder exists"));
                        RenamePath(f, to);
                        if (g != null) g["group_nm"] = to;
                    }
                }
                return new[] { "600", "500" }.Select(cls => Resp.Row(new Rec { ["group_cd"] = f["category_cd"], ["group_name"] = f["category_nm"],
                    ["project_cd"] = f["project_cd"], ["group_class"] = cls }, "group_cd group_name project_cd group_class"));
            });
        }

        /// <summary>api_lock_group.php: lock / unlock / check per group, search over the domain's groups.</summary>
        Resp LockGroup(Req q)
        {
            const string searchKeys = "project_cd group_cd lock_status last_lock_user last_unlock_user last_lock_time last_unlock_time";
            var projects = DomProjects(q).Select(p => p["project_cd"]).ToList();
            if (q["method"] == "search")
            {
                return Resp.Rows(S["groups"].Where(g => projects.Contains(g["project_cd"])).Where(g =>
                        searchKeys.Split(' ').Take(5).All(k => q[k] == "" || g[k] == q[k])
                        && (q["last_lock_time_from"] == "" || string.CompareOrdinal(g["last_lock_time"], q["last_lock_time_from"]) >= 0)
                        && (q["last_lock_time_to"] == "" || string.CompareOrdinal(g["last_lock_time"], q["last_lock_time_to"]) <= 0)
                        && (q["last_unlock_time_from"] == "" || string.CompareOrdinal(g["last_unlock_time"], q["last_unlock_time_from"]) >= 0)
                        && (q["last_unlock_time_to"] == "" || string.CompareOrdinal(g["last_unlock_time"], q["last_unlock_time_to"]) <= 0))
                    .Select(g => { XElement r = Resp.Row(g, searchKeys); r.Add(new XAttribute("corporation_cd", q.Dom["corporation_cd"])); return r; }));
            }
            string me = q.User["contractor_cd"];
            return PerRow(q, i =>
            {
                Rec g = S["groups"].Find(x => x["group_cd"] == q.At("group_cd", i) && projects.Contains(x["project_cd"]));
                var r = new Rec { ["group_cd"] = q.At("group_cd", i), ["ctr_cd"] = me, ["exec_result"] = "0" };
                if (g == null) return One(Resp.Error(NotFound, "no such group", r, "group_cd ctr_cd exec_result"));
                bool locked = g["lock_status"] != "0" && g["lock_status"] != "", mine = g["last_change_user"] == me;
                switch (q.At("method", i))
                {
                    case "check":
                        return One(Resp.Row(new Rec(g) { ["lock_status"] = locked ? g["lock_status"] : "0" }, "group_cd lock_status last_change_user"));
                    case "lock":
                        if (locked && !mine) break;
                        g["lock_status"] = q.At("lock_status", i) == "" ? "1" : q.At("lock_status", i);
                        g["last_change_user"] = g["last_lock_user"] = me;
                        g["last_lock_time"] = Store.Now();
                        r["exec_result"] = "1";
                        break;
                    case "unlock":
                        if (!locked) return One(Resp.Error(917, "not locked", r, "group_cd ctr_cd exec_result"));
                        if (!mine) break;
                        g["lock_status"] = "0";
                        g["last_change_user"] = g["last_unlock_user"] = me;
                        g["last_unlock_time"] = Store.Now();
                        r["exec_result"] = "1";
                        break;
                }
                return One(Resp.Row(r, "group_cd ctr_cd exec_result"));
            });
        }
    }
}
