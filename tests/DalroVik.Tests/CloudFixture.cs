using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalroVik.Tests
{
    /// <summary>
    /// One stand-in cloud server (stubs/CloudServer) for the whole test run, registered in the registry
    /// where Class_fuc.WebApi_Load looks, with a seeded domain under contract. Use with [Collection("cloud")].
    /// Seeded: domain "dom1" (contract "standard" to 2099/12/31) with users alice (TS0,TS1) and bob (TS1),
    /// both members of projects Site-A and Site-B; password "secret".
    /// </summary>
    public sealed class CloudFixture : IDisposable
    {
        public const string Password = "secret";
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "dvcloud_" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly Process server;

        public CloudFixture()
        {
            Directory.CreateDirectory(DataDir);
            Seed("--domain", "dom1:Example", "--contract", "standard", "--start", "2020/01/01", "--end", "2099/12/31",
                 "--user", "alice:" + Password + ":TS0,TS1", "--user", "bob:" + Password + ":TS1",
                 "--project", "Site-A", "--project", "Site-B");
            server = Mono("serve", "--data", DataDir, "--port", "0", "--register");
            var urlFile = Path.Combine(DataDir, "url");
            for (int i = 0; i < 100 && !File.Exists(urlFile); i++) Thread.Sleep(100);
            Url = File.ReadAllText(urlFile);
        }

        /// <summary>Runs the stand-in's seed command on this server's data (a running server rereads it).</summary>
        public string Seed(params string[] args)
        {
            var all = new string[args.Length + 3];
            all[0] = "seed"; all[1] = "--data"; all[2] = DataDir;
            args.CopyTo(all, 3);
            using (var p = Mono(all))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        private static Process Mono(params string[] args)
        {
            var exe = Path.Combine(Path.GetDirectoryName(typeof(CloudFixture).Assembly.Location), "CloudServer.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false, RedirectStandardOutput = true,
            };
            return Process.Start(psi);
        }

        /// <summary>The program's own sign-in (its user record as ThisUser) and project choice; the project's id.</summary>
        public static string SignIn(string user, string project)
        {
            string err = "";
            bool over = false;
            Assert.True(Class_fuc.WebApi_Load());
            Assert.True(Class_fuc.SignIn(user, Password, ref err, ref over), err);
            var me = new List<TCWebAPI.TerioUser>();
            Class_fuc._WebApi.GetUserByLoginId(user, me);
            Class_fuc._WebApi.ThisUser = me[0];
            string prj = Class_fuc._WebApi.ProjectList.Find(p => p.Name == project).Id;
            Class_fuc.SET_SelectProject(prj, ref err, true);
            return prj;
        }

        public void Dispose()
        {
            try { server.Kill(); } catch { }
            try { Directory.Delete(DataDir, true); } catch { }
        }
    }

    [CollectionDefinition("cloud")]
    public class CloudCollection : ICollectionFixture<CloudFixture> { }
}
