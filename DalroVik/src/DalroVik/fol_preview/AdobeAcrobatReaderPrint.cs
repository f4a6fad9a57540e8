/*
 * Prints a PDF by starting an external reader with the arguments "/o /p" and the quoted file path,
 * then polls every 500 ms until the print ends. Before launch, EnumWindowCallBack collects every
 * top-level window title into beforeWindowList, so later polls can tell which windows are new. The
 * wait ends in one of two ways: a matching job shows up in the local print queues and later drains
 * away, giving 0; or a new window whose title starts with the file name appears and later closes,
 * giving -1. The reader process is then killed, and any exception turns the result into 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Printing;
using System.Text;
using System.Threading.Tasks;
using DalroVik.Properties;
using Utility;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// Adobe Acrobat Reader による印刷
    /// </summary>
    public class AdobeAcrobatReaderPrint : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool); a second Dispose call returns at the guard.
        /// </summary>
        private bool disposed;

        /// <summary>印刷前のウィンドウ名を格納するリスト</summary>
        public static List<string> beforeWindowList = new List<string>();

        /// <summary>印刷後のウィンドウ名を格納するリスト</summary>
        public static List<string> afterWindowList = new List<string>();

        public void Dispose()
        {
            Dispose(true);
            // ファイナライザによるクリア処理を抑止する。
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        /// <summary>
        /// Created lazily on the first read of Instance; later reads return the same object.
        /// </summary>
        private static AdobeAcrobatReaderPrint instance;

        public static AdobeAcrobatReaderPrint Instance
        {
            get
            {
                if (instance == null)
                    instance = new AdobeAcrobatReaderPrint();
                return instance;
            }
        }

        /// <summary>
        /// Process id of the launched reader, kept so the process can be looked up and killed after
        /// the wait.
        /// </summary>
        private int PrintID { get; set; }
        /// <summary>
        /// File name without its directory; GetNumberOfPrintJobs matches job names against it.
        /// </summary>
        private string PrintName { get; set; }
        public Boolean IsPrinting { get; private set; }

        /// <summary>
        /// Acrobat Reader を起動し、進捗ダイアログなしで PDF を印刷する
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public async Task<int> Print(string reader, string file)
        {
            int ret = 0;
            try
            {
                IsPrinting = true;
                PrintID = 0;

                // Snapshot taken before launch so the reader's own windows count as new in later
                // polls.
                beforeWindowList.Clear();
                NativeMethods.EnumWindows(EnumWindowCallBack, (IntPtr)(0));

                // The path is wrapped in quotes so a path with spaces stays one argument.
                string printparam = "/o /p \"" + file + "\"";
                Process proc = Process.Start(new ProcessStartInfo(reader, printparam)
                {
                    RedirectStandardOutput = false,
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                }
                    );
                PrintID = proc.Id;

                PrintName = Path.GetFileName(file);

                Console.WriteLine(string.Format("pid={0}, _printProcess={1}", PrintID, proc));

                // The polling loop runs on a thread-pool thread, so the Sleep below blocks that
                // thread rather than the caller. The loop leaves only through one of its two break
                // statements.
                await Task.Run(() =>
                {
                    // jobCheck stays true until a matching job is first counted; after that the
                    // loop waits for the count to reach 0. Example: polls counting 0, 0, 1, 1, 0
                    // break on the fifth poll with ret still 0.
                    bool jobCheck = true;
                    // Once a new window titled with the file name is seen, this stays true, and
                    // later polls wait for that window to disappear.
                    bool checkprintdialog = false;
                    while (true)
                    {
                        // ジョブの確認
                        int count = GetNumberOfPrintJobs();
                        if (jobCheck)
                        {
                            if (count > 0)
                            {
                                jobCheck = false;
                            }
                        }
                        else
                        {
                            if (count == 0)
                            {
                                Console.WriteLine(Resources.noPrintJob);
                                break;
                            }
                        }

                        // 代替ダイアログの確認
                        if (!checkprintdialog)
                        {
                            afterWindowList.Clear();
                            NativeMethods.EnumWindows(EnumWindowCallBack, (IntPtr)(1));
                            // Titles that existed before launch are removed by exact text, so only
                            // windows opened since then are left.
                            afterWindowList.RemoveAll(x => beforeWindowList.Contains(x));
                            // Matches titles that begin with the bare file name, e.g. "report.pdf
                            // …" when file is C:\work\report.pdf.
                            if (afterWindowList.FindIndex(x => x.StartsWith(Path.GetFileName(file))) != -1)
                            {
                                checkprintdialog = true;
                            }
                        }

                        // ジョブが完了して代替ダイアログが存在しない場合のみ処理を抜ける
                        if (checkprintdialog)
                        {
                            // The job check runs first in each pass, so if the job drains in the
                            // same pass the dialog closes, the result stays 0.
                            afterWindowList.Clear();
                            NativeMethods.EnumWindows(EnumWindowCallBack, (IntPtr)(1));
                            afterWindowList.RemoveAll(x => beforeWindowList.Contains(x));
                            if (afterWindowList.FindIndex(x => x.StartsWith(Path.GetFileName(file))) == -1)
                            {
                                Console.WriteLine(Resources.noPrintDialog);
                                ret = -1;
                                break;
                            }
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                    // Cleared inside the task, after the loop ends.
                    IsPrinting = false;
                });

                proc.Dispose();

                // If the reader has already exited, GetProcessById throws, and the catch below
                // sets the result to 1.
                System.Diagnostics.Process.GetProcessById(PrintID).Kill();
            }
            catch (Exception e)
            {
                // Any exception, including one from Process.Start, yields 1.
                System.Console.WriteLine(e.Message);
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// ジョブを持つプリンタ名を調査する
        /// </summary>
        private int GetNumberOfPrintJobs()
        {
            // Counts jobs in all local queues whose submitter is the current Windows user and
            // whose Name equals PrintName. Queues reporting IsWaiting are skipped.
            int count = 0;
            LocalPrintServer _lServer = new LocalPrintServer();
            foreach (PrintQueue pq in _lServer.GetPrintQueues())
            {
                if (pq.IsWaiting) continue;
                foreach (PrintSystemJobInfo job in pq.GetPrintJobInfoCollection())
                {
                    if (job.Submitter == Environment.UserName && job.Name == PrintName)
                    {
                        count++;
                        Console.WriteLine(string.Format("Job: {0}, ID: {1}, Name: [{2}]\n", job.JobName, job.JobIdentifier, job.Name));
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// lparam selects the target list: 0 fills beforeWindowList and 1 fills afterWindowList.
        /// Returning true keeps the enumeration going over all top-level windows. Windows with
        /// empty titles are skipped, and the buffer holds one extra character for the terminator.
        /// </summary>
        private static bool EnumWindowCallBack(IntPtr hWnd, IntPtr lparam)
        {
            int textLength = NativeMethods.GetWindowTextLength(hWnd);
            if (0 < textLength)
            {
                StringBuilder sb = new StringBuilder(textLength + 1);
                NativeMethods.GetWindowText(hWnd, sb, sb.Capacity);
                if (lparam == (IntPtr)(0))
                {
                    beforeWindowList.Add(sb.ToString());
                }
                if (lparam == (IntPtr)(1))
                {
                    afterWindowList.Add(sb.ToString());
                }
            }
            return true;
        }
    }
}
