// Stand-in for the cloud service the DalroVik client talks to (not the real service): its state.
// All records live in DIR/db.xml (one <t> element per table, one <r> per record, fields as
// attributes); document files, photos, thumbnails and raw data live under DIR/files/<id>/.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace CloudServer
{
    /// <summary>A record: field name to text; a missing field reads as "".</summary>
    class Rec : Dictionary<string, string>
    {
        public Rec() { }
        public Rec(Rec other) : base(other) { }

        public new string this[string key]
        {
            get { string v; return TryGetValue(key, out v) ? v : ""; }
            set { base[key] = value ?? ""; }
        }

        public long L(string key) { long v; long.TryParse(this[key], out v); return v; }

        /// <summary>A comma list field as a list.</summary>
        public List<string> List(string key) => this[key].Split(',').Select(s => s.Trim()).Where(s => s != "").ToList();

        public void SetList(string key, IEnumerable<string> values) => this[key] = string.Join(",", values.Distinct());
    }

    class Store
    {
        public readonly string Dir;
        readonly Dictionary<string, List<Rec>> tables = new Dictionary<string, List<Rec>>();
        int next = 1000;
        DateTime loaded;

        string DbPath => Path.Combine(Dir, "db.xml");

        public Store(string dir)
        {
            Dir = Path.GetFullPath(string.IsNullOrEmpty(dir)
                ? Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".dalrovik-data") : dir);
            Directory.CreateDirectory(Dir);
            Load();
        }

        public List<Rec> this[string table]
        {
            get
            {
                List<Rec> t;
                if (!tables.TryGetValue(table, out t)) tables[table] = t = new List<Rec>();
                return t;
            }
        }

        public string NewId() => (next++).ToString();

        public Rec Add(string table, Rec r)
        {
            this[table].Add(r);
            return r;
        }

        /// <summary>Reads db.xml again when another process (the seed command) has written it.</summary>
        public void Load()
        {
            if (!File.Exists(DbPath) || File.GetLastWriteTimeUtc(DbPath) == loaded) return;
            loaded = File.GetLastWriteTimeUtc(DbPath);
            XElement db = XElement.Load(DbPath);
            next = (int)db.Attribute("next");
            tables.Clear();
            foreach (XElement t in db.Elements("t"))
            {
                this[(string)t.Attribute("name")].AddRange(t.Elements("r").Select(r =>
                {
                    var rec = new Rec();
                    foreach (XAttribute a in r.Attributes()) rec[a.Name.LocalName] = a.Value;
                    return rec;
                }));
            }
        }

        public void Save()
        {
            var db = new XElement("db", new XAttribute("next", next),
                tables.Select(t => new XElement("t", new XAttribute("name", t.Key),
                    t.Value.Select(r => new XElement("r", r.Select(f => new XAttribute(f.Key, f.Value)))))));
            string tmp = DbPath + ".tmp";
            db.Save(tmp);
            if (File.Exists(DbPath)) File.Delete(DbPath);
            File.Move(tmp, DbPath);
            loaded = File.GetLastWriteTimeUtc(DbPath);
        }

        /// <summary>DIR/files/&lt;id&gt;[/name], its folder created.</summary>
        public string FilePath(string id, string name = null)
        {
            string dir = Path.Combine(Dir, "files", id);
            Directory.CreateDirectory(dir);
            return name == null ? dir : Path.Combine(dir, name);
        }

        public string TempPath(string kind, string name)
        {
            string dir = Path.Combine(Dir, kind);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        public void DeleteFiles(string id)
        {
            string dir = Path.Combine(Dir, "files", id);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        public void CopyFiles(string fromId, string toId)
        {
            string from = Path.Combine(Dir, "files", fromId);
            if (!Directory.Exists(from)) return;
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(FilePath(toId), f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to, true);
            }
        }

        public static string Now() => DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

        public static string Md5(byte[] data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
        }
    }

    /// <summary>What the service does with an uploaded file. Conversion to PDF is not rebuilt: a PDF
    /// or TIFF is kept as uploaded, any other file becomes a one-page stand-in PDF naming it.</summary>
    static class Conversion
    {
        /// <summary>Stores the document body under files/&lt;id&gt;/ and returns its extension.</summary>
        public static string Keep(Store s, string id, string name, byte[] data)
        {
            string ext = Path.GetExtension(name).ToLowerInvariant().TrimStart('.');
            if (ext == "tiff") ext = "tif";
            if (ext != "pdf" && ext != "tif")
            {
                ext = "pdf";
                data = StandInPdf("Stand-in conversion of " + name);
            }
            foreach (string old in Directory.GetFiles(s.FilePath(id), "base.*")) File.Delete(old);
            string path = s.FilePath(id, "base." + ext);
            File.WriteAllBytes(path, data);
            Thumbnail(path, s.FilePath(id, "thumb.jpg"));
            return ext;
        }

        /// <summary>First page as a JPEG through poppler's pdftoppm; a TIFF through GDI+; else a blank image.</summary>
        static void Thumbnail(string src, string jpg)
        {
            File.Delete(jpg);
            try
            {
                if (src.EndsWith(".pdf"))
                {
                    var p = Process.Start(new ProcessStartInfo("pdftoppm",
                        "-jpeg -f 1 -l 1 -scale-to 256 -singlefile \"" + src + "\" \"" + jpg.Substring(0, jpg.Length - 4) + "\"")
                        { UseShellExecute = false, RedirectStandardError = true });
                    p.StandardError.ReadToEnd();
                    p.WaitForExit();
                }
                else
                {
                    using (Image img = Image.FromFile(src))
                    using (var bmp = new Bitmap(img, Math.Max(1, img.Width * 256 / Math.Max(img.Width, img.Height)),
                        Math.Max(1, img.Height * 256 / Math.Max(img.Width, img.Height))))
                        bmp.Save(jpg, ImageFormat.Jpeg);
                }
            }
            catch
            {
            }
            if (File.Exists(jpg)) return;
            using (var bmp = new Bitmap(181, 256))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                bmp.Save(jpg, ImageFormat.Jpeg);
            }
        }

        public static byte[] StandInPdf(string text)
        {
            text = new string(text.Select(c => c < 32 || c > 126 ? '?' : c).ToArray())
                .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            string content = "BT /F1 12 Tf 40 800 Td (" + text + ") Tj ET";
            string[] objs =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objs.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objs.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
