// Stand-in for the cloud service the DalroVik client talks to (not the real service): sign-in,
// the domain (contract) record, users, sections, sign-in statistics and mail. Sign-in checks the
// account and password kept in the data folder; mails and sign-in codes are written to
// DATA/mail.log instead of being sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CloudServer
{
    partial class Api
    {
        const string DomainKeys = "corporation_cd corporation_nm start_date end_date quota_size_M physical_size_M account_limit account_present contract_cd download_point_limit download_point_present download_point_cost monthly_point_present partnerUserLimit doc_mail_type is_enable_delivery_folder rawdata_ext_black_list_system rawdata_ext_black_list_domain enable_recycle";
        const string UserKeys = "contractor_cd account_id account_password corporation_cd corporation_nm contractor_mail contractor_nm contractor_kn contractor_post authority_cd project_cd group_cd section_cd accessDeviceLimit manageProjectId availableProjectId expirationDate domainOwnerFlag isEnableUpdateMail doc_mail_type ctr_upddt ctr_upddt_ms";
        const string SectionKeys = "section_cd section_nm section_kn section_description";

        void Mail(string to, string text) => File.AppendAllText(Path.Combine(S.Dir, "mail.log"), Store.Now() + " to " + to + ": " + text + "\n");

        void Stat(Rec user, string result) => S.Add("stats", new Rec
        {
            ["corporation_cd"] = user["corporation_cd"], ["account_id"] = user["account_id"], ["mobile_flg"] = "TCC",
            ["inst_date"] = Store.Now(), ["access_result"] = result,
        });

        Rec DomainView(Rec dom, int cost = 0)
        {
            var v = new Rec(dom);
            var projects = S["projects"].Where(p => p["corporation_cd"] == dom["corporation_cd"]).Select(p => p["project_cd"]).ToList();
            long bytes = S["docs"].Where(d => projects.Contains(d["project_cd"])).Sum(d => DocBytes(d))
                + S["rawdata"].Where(r => projects.Contains(r["project_cd"])).Sum(r => r.L("rawdata_size"));
            v["physical_size_M"] = (bytes / 1048576.0).ToString("0.##", CultureInfo.InvariantCulture);
            v["account_present"] = S["users"].Count(u => u["corporation_cd"] == dom["corporation_cd"]).ToString();
            v["download_point_cost"] = cost.ToString();
            return v;
        }

        Rec UserView(Rec u)
        {
            var v = new Rec(u) { ["account_password"] = "" };
            v["corporation_nm"] = S["domains"].Find(d => d["corporation_cd"] == u["corporation_cd"])?["corporation_nm"];
            return v;
        }

        XElement UserRow(Rec u, int err = 0) => Resp.Row(UserView(u), UserKeys, err);

        Resp SignIn(Req q)
        {
            Rec user = S["users"].Find(u => u["account_id"] == q["signInId"]);
            if (user == null || user["account_password"] != q["password"]) return Resp.Code(901);
            Rec dom = S["domains"].Find(d => d["corporation_cd"] == user["corporation_cd"]);
            if (q.Token != null) sessions.Remove(q.Token);
            string token = Guid.NewGuid().ToString("N");
            sessions[token] = user["contractor_cd"];
            user.SetList("secure_ids", user.List("secure_ids").Concat(new[] { q["secureId"] }));
            Stat(user, "1");
            var options = S["options"].Where(o => o["corporation_cd"] == dom["corporation_cd"]).ToList();
            if (options.Any(o => o["name"] == "MultiFactorAuthentication"))
            {
                mfaCodes[token] = new Random().Next(100000, 1000000).ToString();
                Mail(user["account_id"], "sign-in code " + mfaCodes[token]);
            }
            var projects = S["projects"].Where(p => p["corporation_cd"] == dom["corporation_cd"] && IsMember(user, p));
            var now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            var xml = new XElement("signIn",
                new XElement("divisions", user.List("authority_cd").Select(a => new XElement("division", a))),
                new XElement("projects", projects.Select(p => new XElement("project", new XElement("id", p["project_cd"]), new XElement("name", p["project_nm"])))),
                new XElement("notices", S["notices"].Where(n => n["corporation_cd"] == dom["corporation_cd"]
                        && string.CompareOrdinal(n["startDateTime"], now) <= 0 && string.CompareOrdinal(n["endDateTime"], now) >= 0)
                    .Select(n => new XElement("notice", "id type message startDateTime endDateTime".Split(' ').Select(k => new XElement(k, n[k]))))),
                Resp.Row(UserView(user), UserKeys).Renamed("user"),
                Resp.Row(DomainView(dom), DomainKeys).Renamed("domain"),
                new XElement("options", options.Select(o => new XElement("option", new XAttribute("start_date", o["start_date"]), new XAttribute("end_date", o["end_date"]), o["name"]))),
                new XElement("version", new XElement("server", "stand-in")));
            return Resp.ZipXml("signIn.xml", xml).Header("Set-Cookie", "DVSESSION=" + token + "; path=/");
        }

        Resp SignOut(Req q)
        {
            Stat(q.User, "2");
            sessions.Remove(q.Token);
            return Resp.Code(0);
        }

        Resp Authentication(Req q)
        {
            string code;
            return Resp.Code(mfaCodes.TryGetValue(q.Token, out code) && code == q["authenticationCode"] ? 0 : 901);
        }

        /// <summary>api_get_tcc_info.php getVersion: the newest client release, once a seed (--tcc-version) named
        /// one; before that none is known (902). There is no installer to hand out.</summary>
        Resp TccInfo(Req q)
        {
            Rec release = S["tcc"].FirstOrDefault();
            return q["method"] != "getVersion" || release == null ? Resp.Code(NotFound)
                : Resp.Code(0).Header("X-Teriocloud-TCC", "version=" + release["version"]);
        }

        Resp DomainInfo(Req q) => Resp.Rows(One(Resp.Row(DomainView(q.Dom), DomainKeys)));

        Resp UpdateDomain(Req q)
        {
            foreach (string k in new[] { "doc_mail_type", "is_enable_delivery_folder", "rawdata_ext_black_list_domain" })
                if (q.F[k] != null) q.Dom[k] = q[k];
            return Resp.Rows(One(Resp.Row(q.Dom, "enable_recycle doc_mail_type is_enable_delivery_folder rawdata_ext_black_list_domain")));
        }

        /// <summary>api_set_user.php (and api_get_user.php byId): one method per row.</summary>
        Resp SetUser(Req q)
        {
            if (q.At("method", 0) == "all")
            {
                var users = DomUsers(q).Where(u =>
                    (q.F["group_cd"] == null || u.List("group_cd").Contains(q["group_cd"]))
                    && (q.F["authority_cd"] == null || u.List("authority_cd").Intersect(q["authority_cd"].Split(',')).Any())
                    && (q.F["section_cd"] == null || u["section_cd"] == q["section_cd"])
                    && (q.F["availableProjectId"] == null || u.List("project_cd").Contains(q["projectId"])));
                return Resp.Rows(users.Select(u => UserRow(u)));
            }
            // a request without rows (the viewer's look-up of no new authors) answers no users
            if (!q.HasAt("method", 0)) return Resp.Rows(new XElement[0]);
            return PerRow(q, i => One(SetUserRow(q, i)));
        }

        XElement SetUserRow(Req q, int i)
        {
            string method = q.At("method", i);
            Rec u = q.HasAt("contractor_cd", i) ? UserById(q, q.At("contractor_cd", i))
                : DomUsers(q).FirstOrDefault(x => x["account_id"] == q.At("account_id", i));
            switch (method)
            {
                case "add":
                    if (S["users"].Any(x => x["account_id"] == q.At("account_id", i))) return Resp.Error(Duplicate, "account exists");
                    if (q.Dom.L("account_limit") > 0 && DomUsers(q).Count() >= q.Dom.L("account_limit")) return Resp.Error(927, "account limit");
                    u = S.Add("users", new Rec { ["contractor_cd"] = S.NewId(), ["corporation_cd"] = q.Dom["corporation_cd"],
                        ["domainOwnerFlag"] = "0", ["accessDeviceLimit"] = "0,0,0", ["isEnableUpdateMail"] = "1" });
                    UpdateUser(q, i, u);
                    // a partner administrator's (TS0P, not TS0) new users are partners of the projects it manages
                    if (q.User.List("authority_cd").Contains("TS0P") && !q.User.List("authority_cd").Contains("TS0"))
                        u["availableProjectId"] = q.User["manageProjectId"];
                    return UserRow(u);
                case "byId":
                    return u == null ? null : UserRow(u);
            }
            if (u == null) return Resp.Error(NotFound, "no such user");
            string projectCd = q.At("project_cd", i), groupCd = q.At("group_cd", i);
            switch (method)
            {
                case "modify":
                    if (q.At("infoUpdate", i) != "" && q.At("infoUpdate", i) != u["ctr_upddt_ms"]) return Resp.Error(952, "updated by another user", u, UserKeys);
                    UpdateUser(q, i, u);
                    break;
                case "resetPassword":
                    u["account_password"] = q.At("account_password", i);
                    break;
                case "changePassword":
                    if (u["account_password"] != q.At("account_password_old", i)) return Resp.Error(901, "wrong password", u, UserKeys);
                    if (q.At("account_password", i) != q.At("account_password_confirmation", i)) return Resp.Error(908, "confirmation differs", u, UserKeys);
                    u["account_password"] = q.At("account_password", i);
                    break;
                case "delete":
                    S["users"].Remove(u);
                    break;
                case "clearSecureId":
                    u["secure_ids"] = "";
                    break;
                case "addProjectMember":
                case "addProjectMemberWithFolder":
                    if (Project(q, projectCd) == null) return Resp.Error(NotFound, "no such project", u, UserKeys);
                    AddMember(u, projectCd, method.EndsWith("WithFolder"));
                    break;
                case "deleteProjectMember":
                case "deleteProjectMemberWithFolder":
                    u.SetList("project_cd", u.List("project_cd").Where(p => p != projectCd));
                    u.SetList("group_cd", u.List("group_cd").Where(g => S["groups"].Find(x => x["group_cd"] == g)?["project_cd"] != projectCd));
                    break;
                case "addFolder":
                    u.SetList("group_cd", u.List("group_cd").Concat(new[] { groupCd }));
                    break;
                case "deleteFolder":
                    u.SetList("group_cd", u.List("group_cd").Where(g => g != groupCd));
                    break;
                default:
                    return Resp.Error(999, "unknown method " + method);
            }
            // membership calls leave the user's stamp as the client read it; changes to its own record renew it
            if (method == "resetPassword" || method == "changePassword" || method == "clearSecureId")
            {
                u["ctr_upddt"] = Store.Now();
                u["ctr_upddt_ms"] = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
            return UserRow(u);
        }

        static void UpdateUser(Req q, int i, Rec u)
        {
            foreach (string k in new[] { "account_id", "account_password", "contractor_mail", "contractor_nm", "contractor_kn", "contractor_post",
                "authority_cd", "accessDeviceLimit", "project_cd", "group_cd", "section_cd", "manageProjectId", "expirationDate", "isEnableUpdateMail", "doc_mail_type" })
                if (q.F[k + "[" + i + "]"] != null) u[k] = q.At(k, i);
            if (u["expirationDate"] == "reset") u["expirationDate"] = "";   // the client's "no expiration date"
            u["ctr_upddt"] = Store.Now();
            u["ctr_upddt_ms"] = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>api_get_user_info.php getLastSignIn: userInfo.xml.</summary>
        Resp UserInfo(Req q)
        {
            var ids = q.Array("userId");
            Rec p = Project(q, q["projectId"]);
            var users = DomUsers(q).Where(u => (q["projectId"] == "" || (p != null && u.List("project_cd").Contains(p["project_cd"])))
                && (ids.Count == 0 || ids.Contains(u["account_id"]) || ids.Contains(u["contractor_cd"])));
            return Resp.ZipXml("userInfo.xml", new XElement("userInfo", users.Select(u => new XElement("user",
                new XElement("id", u["account_id"]), new XElement("name", u["contractor_nm"]), new XElement("expirationDate", u["expirationDate"]),
                new XElement("lastSignIn", S["stats"].Where(s => s["account_id"] == u["account_id"] && s["access_result"] == "1").Select(s => s["inst_date"]).DefaultIfEmpty("").Max()),
                new XElement("domainOwnerFlag", u["domainOwnerFlag"])))));
        }

        Resp SetSection(Req q) => PerRow(q, i =>
        {
            Rec s = S["sections"].Find(x => x["section_cd"] == q.At("section_cd", i) && x["corporation_cd"] == q.Dom["corporation_cd"]);
            switch (q.At("method", i))
            {
                case "add":
                    s = S.Add("sections", new Rec { ["section_cd"] = S.NewId(), ["corporation_cd"] = q.Dom["corporation_cd"] });
                    break;
                case "delete":
                    if (s != null) S["sections"].Remove(s);
                    break;
            }
            if (s == null) return One(Resp.Error(NotFound, "no such section"));
            foreach (string k in new[] { "section_nm", "section_kn", "section_description" })
                if (q.HasAt(k, i)) s[k] = q.At(k, i);
            return One(Resp.Row(s, SectionKeys));
        });

        Resp GetSection(Req q) => Resp.Rows(S["sections"].Where(s => s["corporation_cd"] == q.Dom["corporation_cd"]
            && (q["section_cd"] == "" || s["section_cd"] == q["section_cd"])
            && s["section_nm"].Contains(q["section_nm"]) && s["section_kn"].Contains(q["section_kn"]))
            .Select(s => Resp.Row(s, SectionKeys)));

        /// <summary>api_get_statistics_usetime.php: sign-ins and sign-outs of the domain between two dates, useTime.xml.</summary>
        Resp UseTime(Req q)
        {
            DateTime from, to;
            if (!DateTime.TryParse(q["fromDate"], out from)) from = DateTime.MinValue;
            if (!DateTime.TryParse(q["toDate"], out to)) to = DateTime.MaxValue.AddDays(-1);
            var rows = S["stats"].Where(s => s["corporation_cd"] == q.Dom["corporation_cd"]).Where(s =>
            {
                DateTime t = DateTime.Parse(s["inst_date"]);
                return t >= from.Date && t < to.Date.AddDays(1);
            });
            return Resp.ZipXml("useTime.xml", new XElement("useTime", rows.Select(s =>
            {
                Rec u = S["users"].Find(x => x["account_id"] == s["account_id"]);
                Rec sec = u == null ? null : S["sections"].Find(x => x["section_cd"] == u["section_cd"]);
                return new XElement("usetime", new XElement("mobile_flg", s["mobile_flg"]), new XElement("login_id", s["account_id"]),
                    new XElement("mgp_nm", sec?["section_nm"] ?? ""), new XElement("inst_date", s["inst_date"]), new XElement("access_result", s["access_result"]));
            })));
        }

        /// <summary>service_send_mail.php addProjectMember: the mail goes to DATA/mail.log.</summary>
        Resp SendMail(Req q) => PerRow(q, i =>
        {
            Rec u = DomUsers(q).FirstOrDefault(x => x["account_id"] == q.At("accountId", i));
            Rec p = Project(q, q.At("projectId", i));
            var r = new Rec { ["project_cd"] = q.At("projectId", i), ["account_id"] = q.At("accountId", i),
                ["isPasswordResetAtFirst"] = q.At("isPasswordResetAtFirst", i), ["dynamic"] = "0" };
            if (u == null || p == null) return One(Resp.Error(NotFound, "no such user or project", r, "project_cd account_id isPasswordResetAtFirst dynamic"));
            Mail(u["contractor_mail"] != "" ? u["contractor_mail"] : u["account_id"], "added to project " + p["project_nm"]);
            return One(Resp.Row(r, "errorDetail project_cd account_id isPasswordResetAtFirst dynamic"));
        });
    }

    static class XmlExtensions
    {
        /// <summary>A row's children under another element name (signIn.xml's &lt;user&gt; and &lt;domain&gt;).</summary>
        public static XElement Renamed(this XElement row, string name)
        {
            row.Name = name;
            return row;
        }
    }
}
