// Stand-in for the Windows print spooler API (System.Printing), which Mono does not have. There is no
// printer here: the printer is one spool folder, <temp>/DalroVikPrintSpool, where the AcroRd32 stand-in
// puts a job file (line 1: submitter, line 2: document name) while it "prints". Only the members the
// viewer's print code calls are here.
using System.Collections.Generic;
using System.IO;

namespace System.Printing
{
    public class LocalPrintServer
    {
        internal static readonly string SpoolFolder = Path.Combine(Path.GetTempPath(), "DalroVikPrintSpool");

        public IEnumerable<PrintQueue> GetPrintQueues()
        {
            return new[] { new PrintQueue() };
        }
    }

    public class PrintQueue
    {
        public bool IsWaiting { get { return false; } }

        public IEnumerable<PrintSystemJobInfo> GetPrintJobInfoCollection()
        {
            var jobs = new List<PrintSystemJobInfo>();
            if (!Directory.Exists(LocalPrintServer.SpoolFolder)) return jobs;
            foreach (string file in Directory.GetFiles(LocalPrintServer.SpoolFolder))
            {
                try
                {
                    string[] lines = File.ReadAllLines(file);
                    int id;
                    int.TryParse(Path.GetFileName(file), out id);
                    jobs.Add(new PrintSystemJobInfo { Submitter = lines[0], Name = lines[1], JobName = lines[1], JobIdentifier = id });
                }
                catch (IOException) { }       // the job ended while it was read
                catch (UnauthorizedAccessException) { }
            }
            return jobs;
        }
    }

    public class PrintSystemJobInfo
    {
        public string Submitter { get; internal set; }
        public string Name { get; internal set; }
        public string JobName { get; internal set; }
        public int JobIdentifier { get; internal set; }
    }
}
