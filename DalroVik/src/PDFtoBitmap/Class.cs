/*
 * Converts one page, or every page, of a PDF file into BMP files using the PPMReader types.
 * PdfInfo reads the page size and page count. PDFtoPPM renders pages to PPM files through the
 * configured xpdf path. PPMTools turns each PPM into a bitmap, which is then moved into the output
 * folder. Both public PDFtoBMPFile overloads lead into InnerPDFtoBMP, which runs one conversion at
 * a time on a shared lock and reports progress through static fields such as IsBusy, LastTime and
 * ThisCount. An interrupt raised through SetInterrupt is checked after the page info is read and
 * before each output file, and it makes the call return an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PDFtoBitmap
{
    /// <summary>
    /// Raised by InnerPDFtoBMP when the input file is missing, when rendering returns a positive
    /// code, or when a PPM cannot be turned into a bitmap; the message text comes from the
    /// application's resources.
    /// </summary>
    public class PDFtoBMPException : Exception
    {
        public PDFtoBMPException()
            : base()
        {
        }

        public PDFtoBMPException(string message)
            : base(message)
        {
        }

        public PDFtoBMPException(string message, Exception inner)
            : base(message, inner)
        {
        }


    }
    internal class PDFtoBMP
    {
        /// <summary>
        /// These hold the reader and the renderer of the latest conversion; InnerPDFtoBMP replaces
        /// both with new instances on each call.
        /// </summary>
        public static PPMReader.PdfInfo pi = new PPMReader.PdfInfo();
        public static PPMReader.PDFtoPPM pp = new PPMReader.PDFtoPPM();

        /// <summary>
        /// Static state for callers: IsBusy is set while a conversion runs and cleared on every
        /// exit, LastTime is stamped when a call ends, and ThisCount counts finished calls.
        /// </summary>
        public static System.DateTime LastTime = System.DateTime.Now;
        public static bool IsBusy = false;
        public static long QueCount = 0;
        public static long ThisCount = 0;
        /// <summary>
        /// Set only through SetInterrupt, and cleared by InnerPDFtoBMP when it acts on it.
        /// </summary>
        private static bool _InterruptFlag = false;
        private static readonly object _convertLock = new object();

        /// <summary>
        /// Hands out sequence numbers: it returns the current QueCount and then advances it, so the
        /// first call gives 0 and the next gives 1.
        /// </summary>
        public static long GetQueCount()
        {
            long ret;
            ret = QueCount;
            QueCount++;
            return ret;
        }

        /// <summary>
        /// Only a true value has any effect; it raises the local flag and the interrupt flags of
        /// the renderer and the PPM converter. Passing false does nothing, so the local flag stays
        /// set until a conversion consumes it.
        /// </summary>
        public static void SetInterrupt(bool value)
        {
            if (value)
            {
                _InterruptFlag = true;
                PPMReader.PDFtoPPM.SetInterrupt(true);
                PPMReader.PPMTools.SetInterrupt(true);
            }
        }

        /// <summary>
        /// Returns true when the folder already exists or was created, and false if creation
        /// throws; InnerPDFtoBMP ignores the result.
        /// </summary>
        public static bool ForceDirectories(string Path)
        {
            bool forceDirectories;
            // TrimEnd removes every trailing backslash, so a path ending in two backslashes loses
            // both.
            string path = (!Path.EndsWith("\\") ? Path : Path.TrimEnd('\\'));
            if (!System.IO.Directory.Exists(path))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(path);
                    forceDirectories = true;
                    return forceDirectories;
                }
                catch
                {
                    forceDirectories = false;
                    return forceDirectories;
                }
            }
            return true;
        }

        public static List<string> PDFtoBMPFile(
            string InFile,
            int Page,
            string OutPath,
            int OutWidth,
            PPMReader.PpmColorMode ColorMode,
            string TempPath,
            string XpdfPath,
            bool MultiPage)
        {
            // Waits in 100 ms steps while another conversion is marked busy; the lock in
            // InnerPDFtoBMP then keeps the work to one call at a time.
            while (IsBusy)
            {
                System.Threading.Thread.Sleep(100);
            }
            // Fit mode: DPI is passed as -1 so InnerPDFtoBMP derives it from OutWidth, which also
            // fills the MaxSize slot.
            return InnerPDFtoBMP(
                InFile, Page, OutPath, -1, OutWidth, OutWidth, ColorMode, TempPath, XpdfPath, MultiPage);
        }

        public static List<string> PDFtoBMPFile(
            string InFile,
            int Page,
            string OutPath,
            double DPI,
            int MaxSize,
            PPMReader.PpmColorMode ColorMode,
            string TempPath,
            string XpdfPath,
            bool MultiPage)
        {
            while (IsBusy)
            {
                System.Threading.Thread.Sleep(100);
            }
            // DPI mode: OutWidth is -1, and MaxSize caps the longer side in pixels.
            return InnerPDFtoBMP(
                InFile, Page, OutPath, DPI, -1, MaxSize, ColorMode, TempPath, XpdfPath, MultiPage);
        }

        private static List<string> InnerPDFtoBMP(
            string InFile,
            int Page,
            string OutPath,
            double DPI,
            int OutWidth,
            int MaxSize,
            PPMReader.PpmColorMode ColorMode,
            string TempPath,
            string XpdfPath,
            bool MultiPage)
        {
            List<string> Result = new List<string>();
            // The lock is entered inside try so that finally always releases it; IsEntered guards
            // the Exit in case Enter never completed.
            object lockThis = _convertLock;
            try
            {
                System.Threading.Monitor.Enter(lockThis);
                IsBusy = true;
                bool flag = System.IO.File.Exists(InFile);
                if (flag)
                {
                    ForceDirectories(OutPath);

                    int i;
                    // A new PdfInfo is built on each call with empty passwords; ReadInfo fills
                    // Width, Height and Pages, which set the page range and DPI below.
                    pi = new PPMReader.PdfInfo();
                    pi.OwnerPassword = "";
                    pi.UserPassword = "";
                    pi.XpdfPath = XpdfPath;
                    pi.ReadInfo(InFile, Page);


                    // An interrupt that arrived while the info was read ends the call with an
                    // empty list; ThisCount is incremented here and again in finally, so such a
                    // call adds two.
                    if (_InterruptFlag)
                    {
                        _InterruptFlag = false;
                        ThisCount++;
                        return new List<string>();
                    }

                    pp = new PPMReader.PDFtoPPM();
                    pp.XpdfPath = XpdfPath;
                    pp.XPdfRcName = "xpdfrc";

                    pp.PdfName = InFile;
                    pp.TempPath = TempPath;
                    // MultiPage renders every page from 1 to the page count; otherwise only the
                    // requested page is rendered.
                    if (MultiPage)
                    {
                        pp.FirstPage = 1;
                        pp.LastPage = pi.Pages;
                    }
                    else
                    {
                        pp.FirstPage = Page;
                        pp.LastPage = Page;
                    }
                    pp.UseEncrypt = false;
                    pp.OwnerPassword = "";
                    pp.UserPassword = "";

                    // Fit mode scales the longer page side, measured in units of 72, to OutWidth
                    // pixels. For a 612 by 792 page and OutWidth 1224, the height wins (792/72 =
                    // 11), so DPI = trunc(1224/11) = 111.
                    if (DPI < 0)
                    {
                        if ((double)pi.Width / 72 > (double)pi.Height / 72)
                        {
                            pp.DPI = System.Math.Truncate(OutWidth / ((double)pi.Width / 72));
                        }
                        else
                        {
                            pp.DPI = System.Math.Truncate(OutWidth / ((double)pi.Height / 72));
                        }
                    }
                    else
                    {
                        // This is the page size in pixels at the requested DPI. It is used only to
                        // test against MaxSize.
                        double dWidth = (double)pi.Width /  72 * DPI;
                        double dHeight = (double)pi.Height / 72 * DPI;
                        // If either side would exceed MaxSize, the DPI is lowered so the longer
                        // side fits. With DPI 300 on a 612 by 792 page, the sides are 2550 and
                        // 3300; for MaxSize 2000 the height governs and DPI = trunc(2000/792*72) =
                        // 181.
                        if ((dWidth > MaxSize) ||
                            (dHeight > MaxSize))
                        {
                            if (dWidth > dHeight)
                            {
                                pp.DPI = System.Math.Truncate((double)MaxSize / (double)pi.Width * 72);
                            }
                            else
                            {
                                pp.DPI = System.Math.Truncate((double)MaxSize / (double)pi.Height * 72);
                            }
                        }
                        else
                        {
                            // Within the limit, the requested DPI is kept, truncated to a whole
                            // number.
                            pp.DPI = (int)DPI;
                        }
                    }
                    pp.MultiPage = MultiPage;
                    pp.ColorMode = ColorMode;
                    // MakeXpdfRC runs after every setting is in place and before Convert.
                    pp.MakeXpdfRC();

                    i = pp.Convert(pp.PdfName);
                    // A positive return code from the renderer is reported with the code appended
                    // to the message.
                    if (i > 0)
                    {
                        IsBusy = false;
                        throw new PDFtoBMPException(DalroVik.Properties.Resources.error_PdfRead + ":" + i.ToString());
                    }
                    foreach (string FName in pp.OutputNames)
                    {
                        if (_InterruptFlag)
                        {
                            ThisCount++;
                            _InterruptFlag = false;
                            return new List<string>();
                        }
                        // GetTempFileName creates an empty file; that file is deleted so only its
                        // name is used as the converter's target.
                        string TmpBMPName = System.IO.Path.GetTempFileName();
                        if (System.IO.File.Exists(TmpBMPName))
                        {
                            System.IO.File.Delete(TmpBMPName);
                        }

                        // The name is the PPM name without folder or extension, plus the requested
                        // page number: scan.ppm with Page 3 gives scan-3.bmp. In multi-page mode,
                        // every file carries the same Page value.
                        string OutName = IncludeTrailingPathDelimiter(OutPath)
                            + ExtractFileName(FName)
                            + "-" + Page.ToString() + ".bmp";

                        if (PPMReader.PPMTools.Convert(FName, TmpBMPName))
                        {
                            try
                            {
                                // Any existing bitmap with this name is replaced; failures while
                                // moving are swallowed, and the name is still added to the result.
                                if (System.IO.File.Exists(OutName))
                                {
                                    System.IO.File.Delete(OutName);
                                }
                                System.IO.File.Move(TmpBMPName, OutName);
                                System.IO.File.Delete(TmpBMPName);
                            }
                            catch
                            {
                            }
                            Result.Add(OutName);

                            try
                            {
                                // The intermediate PPM is removed once its bitmap exists; a failed
                                // delete is ignored.
                                if (System.IO.File.Exists(FName))
                                {
                                    System.IO.File.Delete(FName);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            IsBusy = false;
                            throw new PDFtoBMPException(DalroVik.Properties.Resources.convertFailed);
                        }
                    }
                }
                else
                {
                    IsBusy = false;
                    throw new PDFtoBMPException(DalroVik.Properties.Resources.noFile);
                }
            }
            finally
            {
                IsBusy = false;
                LastTime = System.DateTime.Now;
                ThisCount++;
                if (System.Threading.Monitor.IsEntered(lockThis))
                    System.Threading.Monitor.Exit(lockThis);
            }
            return Result;
        }

        /// <summary>
        /// Appends a backslash unless the path already ends with one.
        /// </summary>
        public static string IncludeTrailingPathDelimiter(string Path)
        {
            if (Path.EndsWith("\\"))
            {
                return Path;
            }
            else
            {
                return Path + "\\";
            }
        }
        /// <summary>
        /// Strips the folder and the last extension, so C:\tmp\a.b.ppm gives a.b. A name whose only
        /// dot is its first character, such as .ppm, keeps that dot, because LastIndexOf must be
        /// above 0.
        /// </summary>
        public static string ExtractFileName(string Path)
        {
            string ret = Path.Substring(Path.LastIndexOf('\\') + 1);
            if (ret.LastIndexOf('.') > 0)
            {
                ret = ret.Remove(ret.LastIndexOf('.'));
            }
            return ret;
        }
    }
}
