// Stand-in for Adobe Acrobat Reader (AcroRd32.exe), which the viewer starts to print a PDF as
//   AcroRd32.exe /o /p "<pdf>"
// and finds through the registry key HKLM\Software\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe.
// It is a plain stand-in, not a PDF reader: /p hands the file to the system's print command (CUPS "lp",
// job title = the file name) when there is one, and reports that no printer is present otherwise.
//   AcroRd32.exe --register   writes its own path into that registry key (Mono keeps HKLM in /etc/mono/registry).
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace AcroRd32
{
    internal static class Program
    {
        private const string AppPathsKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe";

        private static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "--register")
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPathsKey))
                {
                    key.SetValue("", Assembly.GetEntryAssembly().Location);
                }
                return 0;
            }

            string file = null;
            bool print = false;
            foreach (string a in args)
            {
                if (a == "/p") print = true;
                else if (!(a.Length == 2 && a[0] == '/')) file = a.Replace('\\', '/');
            }
            if (!print || file == null || !File.Exists(file))
            {
                Console.Error.WriteLine("AcroRd32 stand-in: usage /o /p <pdf>");
                return 1;
            }
            try
            {
                ProcessStartInfo lp = new ProcessStartInfo("lp", "-t \"" + Path.GetFileName(file).Replace("\"", "\\\"") + "\" \"" + file.Replace("\"", "\\\"") + "\"") { UseShellExecute = false };
                using (Process p = Process.Start(lp))
                {
                    p.WaitForExit();
                    return p.ExitCode;
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("AcroRd32 stand-in: no printer on this machine (lp not found), " + file + " is not printed");
                return 1;
            }
        }
    }
}
