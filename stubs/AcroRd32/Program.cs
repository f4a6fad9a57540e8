// Stand-in for Adobe Acrobat Reader (AcroRd32.exe), which the viewer starts to print a PDF as
//   AcroRd32.exe /o /p "<pdf>"
// and finds through the registry key HKLM\Software\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe.
// It is a plain stand-in, not a PDF reader: /p "prints" to the stand-in printer, the spool folder
// <temp>/DalroVikPrintSpool that the System.Printing stand-in lists: the job (submitter, file name) stays
// there for a moment and is then done. Like a reader window, the program then stays open until it is closed.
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
            string spool = Path.Combine(Path.GetTempPath(), "DalroVikPrintSpool");
            Directory.CreateDirectory(spool);
            string job = Path.Combine(spool, Process.GetCurrentProcess().Id.ToString());
            File.WriteAllLines(job, new[] { Environment.UserName, Path.GetFileName(file) });
            System.Threading.Thread.Sleep(2000);
            File.Delete(job);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
