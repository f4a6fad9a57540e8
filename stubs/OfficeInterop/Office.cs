// Stand-in written for this project (not Microsoft's Office interop): Office Core's MsoTriState, and
// the hand-over of document conversions to LibreOffice, which the Excel, Word and PowerPoint
// stand-ins use for exporting PDF.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }
}

namespace Microsoft.Office.Interop
{
    /// <summary>
    /// Converts documents with LibreOffice (`soffice --headless --convert-to`), in a profile of its
    /// own so that it does not meet a LibreOffice the user has open.
    /// </summary>
    internal static class LibreOffice
    {
        private static readonly object gate = new object();

        /// <summary>A path as this system writes it: Windows-style backslashes become slashes on Linux.</summary>
        internal static string NativePath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>Converts source to dest in the format named by extension ("pdf", "docx", "pptx").</summary>
        internal static void Convert(string source, string dest, string extension)
        {
            source = Path.GetFullPath(NativePath(source));
            dest = NativePath(dest);
            if (!File.Exists(source)) throw new COMException("file not found: " + source);
            string work = Path.Combine(Path.GetTempPath(), "soffice-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                string profile = new Uri(Path.Combine(Path.GetTempPath(), "soffice-profile-" + Environment.UserName)).AbsoluteUri;
                ProcessStartInfo info = new ProcessStartInfo("soffice",
                    string.Format("--headless --norestore -env:UserInstallation={0} --convert-to {1} --outdir \"{2}\" \"{3}\"", profile, extension, work, source))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                lock (gate)
                {
                    using (Process process = Process.Start(info))
                    {
                        process.StandardOutput.ReadToEnd();
                        process.StandardError.ReadToEnd();
                        if (!process.WaitForExit(300000)) process.Kill();
                    }
                }
                string result = Path.Combine(work, Path.GetFileNameWithoutExtension(source) + "." + extension);
                if (!File.Exists(result)) throw new COMException("conversion to " + extension + " failed: " + source);
                File.Copy(result, dest, true);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }
    }
}
