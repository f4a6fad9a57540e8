// Stand-in for the custom PdfInfo.exe the viewer runs (PdfView.LoadPdfInfo) as
//   PdfInfo.exe -f "<pdf>" -o "<info>"
// It writes the page sizes of the PDF as the INI file the viewer reads:
//   [PageSize] PageCount=N, PageN_W / PageN_H (crop box, unrotated, in mm), RotateN (degrees)
// The PDF is read by Debian's poppler-utils pdfinfo ("Pages:", "Page    N size: W x H pts", "Page    N rot: R").
// Exit code 0 when the file was written, 1 when the PDF could not be read.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PdfInfo
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string pdf = null, info = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "-f") pdf = args[++i].Replace('\\', '/');
                else if (args[i] == "-o") info = args[++i].Replace('\\', '/');
            }
            if (pdf == null || info == null)
            {
                Console.Error.WriteLine("usage: PdfInfo.exe -f <pdf> -o <info>");
                return 1;
            }

            string text = PopplerInfo(pdf, null);
            Match pages = Regex.Match(text ?? "", @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (!pages.Success)
            {
                return 1;
            }
            int count = int.Parse(pages.Groups[1].Value);
            text = (count > 0 ? PopplerInfo(pdf, "-f 1 -l " + count) : null) ?? "";

            StringBuilder ini = new StringBuilder();
            ini.Append("[PageSize]\r\n");
            ini.Append("PageCount=" + count + "\r\n");
            foreach (Match m in Regex.Matches(text, @"^Page\s+(\d+) size:\s+([0-9.]+) x ([0-9.]+) pts", RegexOptions.Multiline))
            {
                string n = m.Groups[1].Value;
                ini.Append("Page" + n + "_W=" + ToMm(m.Groups[2].Value) + "\r\n");
                ini.Append("Page" + n + "_H=" + ToMm(m.Groups[3].Value) + "\r\n");
            }
            foreach (Match m in Regex.Matches(text, @"^Page\s+(\d+) rot:\s+(-?\d+)", RegexOptions.Multiline))
            {
                int rot = ((int.Parse(m.Groups[2].Value) % 360) + 360) % 360;
                ini.Append("Rotate" + m.Groups[1].Value + "=" + rot + "\r\n");
            }
            File.WriteAllText(info, ini.ToString(), Encoding.ASCII);
            return 0;
        }

        private static string ToMm(string points)
        {
            double pt = double.Parse(points, CultureInfo.InvariantCulture);
            return (pt / 72.0 * 25.4).ToString("0.###", CultureInfo.CurrentCulture);
        }

        private static string PopplerInfo(string pdf, string range)
        {
            string args = (range == null ? "" : range + " ") + "\"" + pdf.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("$", "\\$").Replace("`", "\\`") + "\"";
            ProcessStartInfo psi = new ProcessStartInfo("pdfinfo", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode == 0 ? output : null;
            }
        }
    }
}
