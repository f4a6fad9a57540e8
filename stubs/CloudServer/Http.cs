// Stand-in for the cloud service the DalroVik client talks to (not the real service): the wire
// format read off the client's WebApi. Requests are POSTs with Shift_JIS fields, urlencoded or
// multipart (text parts and one file part), PHP-style name[i] arrays. Every reply carries
// "X-Teriocloud-Result: retcode=N;"; bodies are row XML (Shift_JIS, root children <row>), a zip
// whose first entry is a fixed-name UTF-8 XML file, a zip of files, or raw bytes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Ionic.Zip;

namespace CloudServer
{
    class Req
    {
        public static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        public string Path;
        public readonly NameValueCollection F = new NameValueCollection();
        /// <summary>File parts: form name to (file name, bytes).</summary>
        public readonly Dictionary<string, KeyValuePair<string, byte[]>> Files = new Dictionary<string, KeyValuePair<string, byte[]>>();
        public string Token;
        public Rec User;
        public Rec Dom;

        public string this[string key] => F[key] ?? "";

        /// <summary>Field of row i: key[i], or the plain key when the caller sent it once for all rows.</summary>
        public string At(string key, int i) => F[key + "[" + i + "]"] ?? F[key] ?? "";

        public bool HasAt(string key, int i) => F[key + "[" + i + "]"] != null || F[key] != null;

        /// <summary>Number of rows of an indexed request (at least one).</summary>
        public int Count => Math.Max(1, F.AllKeys.Select(k => Regex.Match(k ?? "", @"\[(\d+)\]$"))
            .Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value) + 1).DefaultIfEmpty(0).Max());

        /// <summary>Values of key[0], key[1], ... as sent.</summary>
        public List<string> Array(string key)
        {
            var list = new List<string>();
            for (int i = 0; F[key + "[" + i + "]"] != null; i++) list.Add(F[key + "[" + i + "]"]);
            return list;
        }

        public static Req Parse(string path, string contentType, byte[] body)
        {
            var q = new Req { Path = path };
            Match b = Regex.Match(contentType ?? "", @"boundary=""?([^"";\s]+)");
            if (b.Success)
            {
                q.ParseMultipart(body, Sjis.GetBytes("--" + b.Groups[1].Value));
            }
            else
            {
                foreach (string pair in Sjis.GetString(body).Split('&').Where(p => p != ""))
                {
                    int eq = pair.IndexOf('=');
                    string k = eq < 0 ? pair : pair.Substring(0, eq);
                    q.F.Add(HttpUtility.UrlDecode(k, Sjis), eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1), Sjis));
                }
            }
            return q;
        }

        void ParseMultipart(byte[] body, byte[] delim)
        {
            var starts = new List<int>();
            for (int i = IndexOf(body, delim, 0); i >= 0; i = IndexOf(body, delim, i + delim.Length)) starts.Add(i);
            for (int n = 0; n + 1 < starts.Count; n++)
            {
                int from = starts[n] + delim.Length;
                int to = starts[n + 1] - 2;                                  // the CRLF before the next delimiter
                if (from + 2 <= body.Length && body[from] == '\r') from += 2;
                int head = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), from);
                if (head < 0 || head > to) continue;                         // an empty part between delimiters
                string headers = Sjis.GetString(body, from, head - from);
                Match name = Regex.Match(headers, @"name=""([^""]*)""");
                if (!name.Success) continue;
                byte[] value = new byte[Math.Max(0, to - head - 4)];
                System.Array.Copy(body, head + 4, value, 0, value.Length);
                Match file = Regex.Match(headers, @"filename=""([^""]*)""");
                if (file.Success) Files[name.Groups[1].Value] = new KeyValuePair<string, byte[]>(file.Groups[1].Value, value);
                else F.Add(name.Groups[1].Value, Sjis.GetString(value));
            }
        }

        static int IndexOf(byte[] data, byte[] pat, int from)
        {
            for (int i = from; i <= data.Length - pat.Length; i++)
            {
                int j = 0;
                while (j < pat.Length && data[i + j] == pat[j]) j++;
                if (j == pat.Length) return i;
            }
            return -1;
        }
    }

    class Resp
    {
        public int Ret;
        public byte[] Body = new byte[0];
        public string Type = "text/xml; charset=Shift_JIS";
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();

        public Resp Header(string name, string value)
        {
            Headers[name] = value;
            return this;
        }

        public static Resp Code(int ret) => new Resp { Ret = ret };

        /// <summary>Row XML; the result is 0 when every row succeeded, the row's code when all failed,
        /// 800 (partial success) when some did.</summary>
        public static Resp Rows(IEnumerable<XElement> rows)
        {
            var list = rows.ToList();
            var failed = list.Select(r => (int?)r.Attribute("errorCode") ?? 0).Where(c => c != 0).ToList();
            int ret = failed.Count == 0 ? 0 : failed.Count == list.Count ? failed[0] : 800;
            return Rows(list, ret);
        }

        public static Resp Rows(IEnumerable<XElement> rows, int ret)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"Shift_JIS\"?>\n" + new XElement("result", rows);
            return new Resp { Ret = ret, Body = Req.Sjis.GetBytes(xml) };
        }

        /// <summary>A zip whose first (and only) entry is the named UTF-8 XML file.</summary>
        public static Resp ZipXml(string entry, XElement root)
        {
            var ms = new MemoryStream();
            using (var w = new StreamWriter(ms, new UTF8Encoding(false)))
                new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(w);
            return Zip(new[] { new KeyValuePair<string, byte[]>(entry, ms.ToArray()) });
        }

        public static Resp Zip(IEnumerable<KeyValuePair<string, byte[]>> entries)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipFile(Req.Sjis))
            {
                zip.AlternateEncoding = Req.Sjis;
                zip.AlternateEncodingUsage = ZipOption.Always;
                foreach (var e in entries) zip.AddEntry(e.Key, e.Value);
                zip.Save(ms);
            }
            return new Resp { Body = ms.ToArray(), Type = "application/zip" }.Header("Content-Disposition", "attachment; filename=result.zip");
        }

        public static Resp Bytes(byte[] data) => new Resp { Body = data, Type = "application/octet-stream" };

        /// <summary>Bytes from..to (inclusive) of a file, clamped to its length.</summary>
        public static Resp Range(string path, long from, long to)
        {
            using (var fs = File.OpenRead(path))
            {
                from = Math.Max(0, Math.Min(from, fs.Length));
                var data = new byte[Math.Max(0, Math.Min(to, fs.Length - 1) - from + 1)];
                fs.Seek(from, SeekOrigin.Begin);
                int got = 0;
                while (got < data.Length) got += fs.Read(data, got, data.Length - got);
                return Bytes(data);
            }
        }

        /// <summary>&lt;row errorCode="E"&gt; with one child element per key (space-separated), values from r.</summary>
        public static XElement Row(Rec r, string keys, int err = 0)
        {
            return new XElement("row", new XAttribute("errorCode", err),
                keys.Split(' ').Where(k => k != "").Select(k => new XElement(k, r[k])));
        }

        public static XElement Error(int err, string detail, Rec r = null, string keys = "")
        {
            XElement row = Row(r ?? new Rec(), keys, err);
            row.Add(new XElement("errorDetail", detail));
            return row;
        }

        /// <summary>Entries of an uploaded zip (names read as Shift_JIS), name to bytes.</summary>
        public static Dictionary<string, byte[]> Unzip(byte[] data)
        {
            var entries = new Dictionary<string, byte[]>();
            using (var zip = ZipFile.Read(new MemoryStream(data), new ReadOptions { Encoding = Req.Sjis }))
            {
                foreach (ZipEntry e in zip.Entries.Where(e => !e.IsDirectory))
                {
                    var ms = new MemoryStream();
                    e.Extract(ms);
                    entries[e.FileName] = ms.ToArray();
                }
            }
            return entries;
        }
    }
}
