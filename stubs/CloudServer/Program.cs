// Stand-in for the cloud service the DalroVik client talks to; it is not the real service.
// It serves, on 127.0.0.1 only, the endpoints the client code calls, written from the client's own
// request and parsing code, and keeps its state (domains, users, projects, folders, documents, ...)
// in a data folder. Sign-in is a plain stand-in: accounts come from its data, and a domain has no
// paid contract unless the seed command gives it one.
//
//   mono CloudServer.exe serve --data DIR [--port N] [--register]   (N = 0 or absent: a free port)
//   mono CloudServer.exe seed  --data DIR --domain CD[:NAME] [--contract CODE --start D --end D] ...
//   mono CloudServer.exe register --url http://127.0.0.1:PORT/ [--tsid ID]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace CloudServer
{
    static class Program
    {
        const string RegRoot = @"Software\TerioCloud\TerioCloudClient";

        static int Main(string[] args)
        {
            var opt = new Options(args.Skip(1));
            switch (args.Length > 0 ? args[0] : "")
            {
                case "serve": return Serve(opt);
                case "seed": return Seed.Run(opt);
                case "register": Register(opt.One("url"), opt.One("tsid")); return 0;
            }
            Console.Error.WriteLine("usage: CloudServer.exe serve|seed|register [options] (see Program.cs)");
            return 2;
        }

        static int Serve(Options opt)
        {
            var store = new Store(opt.One("data"));
            int port = int.Parse(opt.One("port", "0"));
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            string url = "http://127.0.0.1:" + port + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            if (opt.Has("register"))
            {
                Register(url, opt.One("tsid"));
            }
            File.WriteAllText(Path.Combine(store.Dir, "url"), url);
            Console.WriteLine(url);
            var api = new Api(store);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    api.Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ctx.Request.Url.AbsolutePath + ": " + ex);
                    try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { }
                }
            }
        }

        /// <summary>Points the client at the stand-in: the two registry values Class_fuc.WebApi_Load reads.</summary>
        static void Register(string url, string tsid)
        {
            using (RegistryKey path = Registry.LocalMachine.CreateSubKey(RegRoot + @"\Path"))
            using (RegistryKey config = Registry.LocalMachine.CreateSubKey(RegRoot + @"\Config"))
            {
                path.SetValue("DocumentRoot", url.EndsWith("/") ? url : url + "/");
                string old = config.GetValue("TSID") as string;
                config.SetValue("TSID", !string.IsNullOrEmpty(tsid) ? tsid : !string.IsNullOrEmpty(old) ? old : Guid.NewGuid().ToString("D"));
            }
        }
    }

    /// <summary>--name value pairs; a name may repeat; a name without a value is a flag.</summary>
    class Options
    {
        readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public Options(IEnumerable<string> args)
        {
            string name = null;
            foreach (string a in args)
            {
                if (a.StartsWith("--"))
                {
                    if (name != null) items.Add(new KeyValuePair<string, string>(name, ""));
                    name = a.Substring(2);
                }
                else if (name != null)
                {
                    items.Add(new KeyValuePair<string, string>(name, a));
                    name = null;
                }
            }
            if (name != null) items.Add(new KeyValuePair<string, string>(name, ""));
        }

        public bool Has(string name) => items.Any(i => i.Key == name);
        public List<string> All(string name) => items.Where(i => i.Key == name).Select(i => i.Value).ToList();
        public string One(string name, string def = "") => All(name).LastOrDefault() ?? def;
    }
}
