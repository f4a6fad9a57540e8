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
    /// The administration and settings screens (P4 jobs), driven as the main window opens them, against
    /// the stand-in server; then the rules they rest on.
    /// </summary>
    [Collection("cloud")]
    public class AdminTests : IDisposable
    {
        readonly CloudFixture cloud;
        readonly string tmp = Path.Combine(Path.GetTempPath(), "p4t_" + Guid.NewGuid().ToString("N"));

        public AdminTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            Directory.CreateDirectory(tmp);
        }

        public void Dispose()
        {
            try { Directory.Delete(tmp, true); } catch { }
        }

        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 6);

        // A user CSV as the export writes it: id, password, name, kana, mail, post, authority, then group,
        // new-document mail, PC and mobile devices, expiration.
        string Csv(params string[][] rows)
        {
            string[] head = { Resources.csv_item_acountId, Resources.csv_item_password, Resources.csv_item_name, Resources.csv_item_kana,
                Resources.csv_item_mailAdd, Resources.csv_item_post, Resources.csv_item_auth, Resources.csv_item_GroupName,
                Resources.csv_item_NewDocRegistMail, Resources.csv_item_DevicePC, Resources.csv_item_DeviceMobile, Resources.csv_item_AvailableTimeLimit };
            string path = Path.Combine(tmp, Unique("u") + ".csv");
            var lines = rows.Select(r => r.Concat(new[] { "", "1", "1", "1", "" }).ToArray());
            File.WriteAllLines(path, new[] { head }.Concat(lines).Select(r => string.Join(",", r.Select(c => "\"" + c + "\""))), Encoding.GetEncoding("Shift_JIS"));
            return path;
        }

        /// <summary>Runs the user management's CSV import (new or modify) on a file; the handler sees the import form.</summary>
        static void ImportCsv(string csv, string handler, Action<FormLoadCsv> onForm, Dialogs d)
        {
            using (var admin = new FormAdminUser { WebApi = Class_fuc._WebApi })
            {
                admin.LoadServerData();
                admin.Show();
                d.Files.Enqueue(csv);
                d.On(onForm);
                Ui.Click(admin, handler);
                admin.Close();
            }
        }

        static List<string> Statuses(FormLoadCsv f)
        {
            var grid = Ui.Field<DataGridView>(f, "GridUser");
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[Ui.Field<int>(f, "COL_ERROR")].Value)).ToList();
        }

        // ---- A3 CSV import of users ----

        [Fact]
        public void A3_CsvImport_RegistersTheFilesUsers()
        {
            Cloud.SignIn(cloud);
            string id = Unique("imp") + "@p4";
            using (var d = new Dialogs())
            {
                ImportCsv(Csv(new[] { id, "pass1234x", "Imported", "", "imp@example.com", "", "TS1" }), "button8_Click",
                    f => { d.Texts.AddRange(Statuses(f)); d.Texts.Add("rows:" + Ui.Field<DataGridView>(f, "GridUser").Rows.Count); Ui.Field<Button>(f, "buttonOk").PerformClick(); }, d);
                Assert.Contains(Resources.msg_CreateNewUserInfo, d.Texts);
            }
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
                d.Files.Enqueue(result);
                ImportCsv(Csv(new[] { Unique("g") + "@p4", "pass1234x", "Good", "", "g@example.com", "", "TS1" },
                              new[] { "noatmark", "pass1234x", "NoAt", "", "n@example.com", "", "TS1" },
                              new[] { Cloud.Admin, "pass1234x", "Taken", "", "t@example.com", "", "TS1" },
                              new[] { Unique("a") + "@p4", "pass1234x", "BadAuth", "", "a@example.com", "", "TS9" }), "button8_Click",
                    f =>
                    {
                        statuses = Statuses(f);
                        okEnabled = Ui.Field<Button>(f, "buttonOk").Enabled;
                        Ui.Click(f, "buttonSave_Click");
                        f.Close();
                    }, d);
            }
            Assert.False(okEnabled);
            Assert.Equal("", statuses[0]);
            Assert.Equal(Resources.msg_IdUseAtMark, statuses[1]);
            Assert.Equal(Resources.msg_idOrverlap, statuses[2]);
            Assert.NotEqual("", statuses[3]);
            string[] saved = File.ReadAllLines(result, Encoding.GetEncoding("Shift_JIS"));
            Assert.Equal(5, saved.Length);
            Assert.EndsWith("\"" + Resources.msg_IdUseAtMark + "\",", saved[2]);
        }
    }
}
