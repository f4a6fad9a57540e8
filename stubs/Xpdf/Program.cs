// Stand-in for the xpdf tools pdfinfo.exe and pdftoppm.exe (outside programs the viewer starts from
// <exe>\xpdf). This one program is copied under both names and picks its job from its own file name;
// the real work is handed on to Debian's poppler-utils (pdfinfo, pdftoppm):
//   pdfinfo  [-enc E] [-f N] [-l N] [-upw P] [-opw P] file   -> poppler pdfinfo (same 16-column output;
//            the text is asked for in UTF-8, which is how the caller decodes the redirected output)
//   pdftoppm -f N -l N -r DPI [-gray|-mono] [-opw P] [-upw P] file root
//            -> poppler pdftoppm, whose page numbers are padded to the digits of the page count;
//               the files are renamed to xpdf's names root-000001.ppm (.pgm/.pbm) that the caller waits for.
// Paths may come with Windows separators (the caller joins them with '\'); they are turned into '/'.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Xpdf
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string self = Assembly.GetEntryAssembly().Location.Replace('\\', '/');
            string name = Path.GetFileNameWithoutExtension(self).ToLowerInvariant();
            try
            {
                if (name == "pdftoppm")
                {
                    return PdfToPpm(args);
                }
                return PdfInfo(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(name + ": " + e.Message);
                return 99;
            }
        }

        private static int PdfInfo(string[] args)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-enc" && i + 1 < args.Length)
                {
                    list.Add("-enc");
                    list.Add("UTF-8");
                    i++;
                }
                else if ((args[i] == "-upw" || args[i] == "-opw") && i + 1 < args.Length)
                {
                    if (args[i + 1] != "")
                    {
                        list.Add(args[i]);
                        list.Add(args[i + 1]);
                    }
                    i++;
                }
                else
                {
                    list.Add(LocalPath(args[i]));
                }
            }
            return Run("pdfinfo", list);
        }

        private static int PdfToPpm(string[] args)
        {
            List<string> list = new List<string>();
            List<string> files = new List<string>();
            string ext = "ppm";
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if ((a == "-f" || a == "-l" || a == "-r") && i + 1 < args.Length)
                {
                    list.Add(a);
                    list.Add(args[++i]);
                }
                else if ((a == "-upw" || a == "-opw") && i + 1 < args.Length)
                {
                    if (args[i + 1] != "")
                    {
                        list.Add(a);
                        list.Add(args[i + 1]);
                    }
                    i++;
                }
                else if (a == "-gray" || a == "-mono")
                {
                    list.Add(a);
                    ext = a == "-gray" ? "pgm" : "pbm";
                }
                else if (a == "-color" || a == "-q" || a == "-")
                {
                }
                else
                {
                    files.Add(LocalPath(a));
                }
            }
            if (files.Count != 2)
            {
                Console.Error.WriteLine("usage: pdftoppm [options] <PDF-file> <PPM-root>");
                return 99;
            }
            string root = files[1];
            list.Add(files[0]);
            list.Add(root);
            int ret = Run("pdftoppm", list);
            if (ret != 0)
            {
                return ret;
            }

            // root-<page>.<ext> with poppler's padding -> root-%06d.<ext>
            string dir = Path.GetDirectoryName(Path.GetFullPath(root));
            string baseName = Path.GetFileName(root);
            Regex pageFile = new Regex("^" + Regex.Escape(baseName) + "-([0-9]+)\\." + ext + "$");
            foreach (string file in Directory.GetFiles(dir))
            {
                Match m = pageFile.Match(Path.GetFileName(file));
                if (!m.Success)
                {
                    continue;
                }
                string target = Path.Combine(dir, baseName + "-" + int.Parse(m.Groups[1].Value).ToString("D6") + "." + ext);
                if (target != file)
                {
                    File.Delete(target);
                    File.Move(file, target);
                }
            }
            return 0;
        }

        private static string LocalPath(string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>Runs a poppler tool with the same standard output and error, and returns its exit code.</summary>
        private static int Run(string tool, List<string> args)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string a in args)
            {
                sb.Append(sb.Length == 0 ? "" : " ");
                sb.Append('"').Append(a.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("$", "\\$").Replace("`", "\\`")).Append('"');
            }
            using (Process p = Process.Start(new ProcessStartInfo(tool, sb.ToString()) { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
