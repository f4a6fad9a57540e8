// Stand-in for the cloud service the DalroVik client talks to (not the real service): the seed
// command, the only way to make accounts and to give a domain a contract. A domain seeded without
// --contract is an ended trial (contract_cd "trial", end_date yesterday): unpaid, so the client's
// own trial check refuses it. A running server reads the data folder again on its next request.
//
//   seed --data DIR --domain CD[:NAME] [--contract CODE [--start yyyy/MM/dd] [--end yyyy/MM/dd]]
//        [--quota MB] [--accounts N] [--partners N] [--points N] [--option NAME[:START[:END]]]... [--notice TYPE:TEXT]... [--tcc-version V]
//        [--user LOGIN:PASSWORD[:AUTH,AUTH..[:EXPIRATION yyyy/MM/dd]]]... [--project NAME]...
// Every --user of the call becomes a member (with a personal folder) of every --project of the call; a
// TS0P user (partner administrator) also manages them (manageProjectId).
// --photo FIL_ID:IMAGE stores a photo with a document (as the mobile app would), e.g. after an upload.
using System;
using System.IO;
using System.Linq;

namespace CloudServer
{
    static class Seed
    {
        public static int Run(Options o)
        {
            var store = new Store(o.One("data"));
            new Api(store).Seed(o);
            store.Save();
            return 0;
        }
    }

    partial class Api
    {
        public void Seed(Options o)
        {
            string[] domain = o.One("domain", "dom1").Split(new[] { ':' }, 2);
            string today = DateTime.Today.ToString("yyyy/MM/dd");
            Rec dom = S["domains"].Find(d => d["corporation_cd"] == domain[0]) ?? S.Add("domains", new Rec
            {
                ["corporation_cd"] = domain[0], ["contract_cd"] = "trial",
                ["start_date"] = DateTime.Today.AddDays(-60).ToString("yyyy/MM/dd"), ["end_date"] = DateTime.Today.AddDays(-1).ToString("yyyy/MM/dd"),
                ["quota_size_M"] = "10240", ["account_limit"] = "0", ["download_point_limit"] = "0", ["download_point_present"] = "0",
                ["monthly_point_present"] = "0", ["partnerUserLimit"] = "0", ["doc_mail_type"] = "1", ["is_enable_delivery_folder"] = "1",
                ["rawdata_ext_black_list_system"] = "exe,bat,com", ["rawdata_ext_black_list_domain"] = "", ["enable_recycle"] = "1",
            });
            dom["corporation_nm"] = domain.Length > 1 ? domain[1] : dom["corporation_nm"] != "" ? dom["corporation_nm"] : domain[0];
            if (o.Has("contract"))
            {
                dom["contract_cd"] = o.One("contract");
                dom["start_date"] = o.One("start", today);
                dom["end_date"] = o.One("end", DateTime.Today.AddYears(1).ToString("yyyy/MM/dd"));
            }
            if (o.Has("tcc-version"))
            {
                S["tcc"].Clear();
                S.Add("tcc", new Rec { ["version"] = o.One("tcc-version") });
            }
            if (o.Has("quota")) dom["quota_size_M"] = o.One("quota");
            if (o.Has("accounts")) dom["account_limit"] = o.One("accounts");
            if (o.Has("partners")) dom["partnerUserLimit"] = o.One("partners");
            if (o.Has("points")) dom["download_point_limit"] = o.One("points");
            Console.WriteLine("domain " + dom["corporation_cd"] + " contract " + dom["contract_cd"] + " " + dom["start_date"] + "-" + dom["end_date"]);
            foreach (string opt in o.All("option"))
            {
                string[] a = opt.Split(':');
                S["options"].RemoveAll(x => x["corporation_cd"] == dom["corporation_cd"] && x["name"] == a[0]);
                S.Add("options", new Rec { ["corporation_cd"] = dom["corporation_cd"], ["name"] = a[0],
                    ["start_date"] = a.Length > 1 ? a[1] : today, ["end_date"] = a.Length > 2 ? a[2] : "" });
            }
            foreach (string n in o.All("notice"))
            {
                string[] a = n.Split(new[] { ':' }, 2);
                S.Add("notices", new Rec { ["corporation_cd"] = dom["corporation_cd"], ["id"] = S.NewId(), ["type"] = a[0], ["message"] = a.Length > 1 ? a[1] : "",
                    ["startDateTime"] = Store.Now(), ["endDateTime"] = DateTime.Now.AddDays(30).ToString("yyyy/MM/dd HH:mm:ss") });
            }
            foreach (string ph in o.All("photo"))
            {
                string[] a = ph.Split(new[] { ':' }, 2);
                File.Copy(a[1], Path.Combine(PhotoDir(a[0]), Path.GetFileName(a[1])), true);
            }
            var users = o.All("user").Select(spec =>
            {
                string[] a = spec.Split(':');
                Rec u = S["users"].Find(x => x["account_id"] == a[0]) ?? S.Add("users", new Rec
                {
                    ["contractor_cd"] = S.NewId(), ["account_id"] = a[0], ["corporation_cd"] = dom["corporation_cd"], ["contractor_nm"] = a[0],
                    ["accessDeviceLimit"] = "0,0,0", ["domainOwnerFlag"] = "0", ["isEnableUpdateMail"] = "1", ["doc_mail_type"] = "0",
                    ["ctr_upddt"] = Store.Now(), ["ctr_upddt_ms"] = DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                });
                u["account_password"] = a.Length > 1 ? a[1] : "";
                u["authority_cd"] = a.Length > 2 ? a[2] : "TS0";
                u["expirationDate"] = a.Length > 3 ? a[3] : "";
                Console.WriteLine("user " + u["account_id"] + " " + u["contractor_cd"]);
                return u;
            }).ToList();
            foreach (string name in o.All("project"))
            {
                Rec p = S["projects"].Find(x => x["corporation_cd"] == dom["corporation_cd"] && x["project_nm"] == name);
                if (p == null)
                {
                    p = S.Add("projects", new Rec { ["project_cd"] = S.NewId(), ["corporation_cd"] = dom["corporation_cd"], ["project_nm"] = name,
                        ["project_del_flg"] = "0", ["mpr_regdt"] = Store.Now(), ["maxStorageM"] = "-1", ["maxUserNumber"] = "-1",
                        ["is_enable_delivery_folder"] = "0", ["delivery_folder_max_size"] = "0" });
                    InitProject(p);
                }
                foreach (Rec u in users)
                {
                    AddMember(u, p["project_cd"], true);
                    if (u.List("authority_cd").Contains("TS0P")) u.SetList("manageProjectId", u.List("manageProjectId").Concat(new[] { p["project_cd"] }));
                }
                Console.WriteLine("project " + name + " " + p["project_cd"]);
            }
        }
    }
}
