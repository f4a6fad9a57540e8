/*
 * Turns Excel sheets into in-memory thumbnail bitmaps and keeps the report book list stored in
 * ReportBook.xml, all through one shared instance. Each imaging method follows the same steps. It
 * makes sure both temp folders exist and starts a 100 ms timer that hides windows titled with the
 * msg_Issued resource text. It then exports the workbook or sheet to a PDF in the report temp
 * folder, converts that PDF to bitmap files with the converter pointed at Class_info.xpdfDir,
 * copies the bitmaps into the caller's map and deletes the files. Results are reported through
 * ErrorCode, whose setter also refreshes ErrorMessage. The XML list must be loaded by
 * ReadReportBookXml, with ReportDir set, before Add, Search or Delete use it, and
 * WriteReportBookXml saves it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SpreadsheetLight;
using XmlModel;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using System.Xml.Serialization;

namespace Report
{
    /// <summary>
    /// The constructor is private, so Instance is the only way to obtain an object, and disposing
    /// it removes both temp folders.
    /// </summary>
    public class ReportBookModel : IDisposable
    {
        private bool disposed = false;
        #region ------------- シングルトン ---------------
        /// <summary>
        /// Created by the Instance getter on first read and then kept for the rest of the process;
        /// Dispose does not clear it, so later calls reuse the same object and recreate the folders
        /// when they are needed.
        /// </summary>
        private static ReportBookModel instance;

        /// <summary>
        /// フォーマットシート
        /// </summary>
        public const string REPORT_FOLDER = "ReportBook";
        public const string STANDARD_FILE1 = "DrawingLeft";
        public const string STANDARD_FILE2 = "DrawingRight";
        /// <summary>
        /// The two built-in layout sheet names, left first; GetPhoAlbumThumnailName maps the
        /// standard form display names onto these.
        /// </summary>
        public static List<string> StandardFile = new List<string> { STANDARD_FILE1, STANDARD_FILE2 };

        public const string STANDARD_FORM1 = "標準フォーム１";
        public const string STANDARD_FORM2 = "標準フォーム２";
        /// <summary>
        /// レポートブックサムネイル
        /// </summary>
        public const string REPORT_BOOK_XML = "ReportBook.xml";

        public const string REPORT_BOOL_REPORT_SORTRESULT = "ReportSortResult.txt";

        /// <summary>
        /// なし
        /// </summary>
        public const string NONE = "なし";

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Temp folders are deleted only on an explicit Dispose; the finalizer passes
                // false, so a finalizer run leaves them on disk.
                if (disposing)
                {
                    this.DeleteTmpFolder();
                }
            }
            // Set even when the object was already disposed, so a second Dispose call does
            // nothing.
            this.disposed = true;
        }

        /// <summary>
        /// シングルトンのインスタンス
        /// </summary>
        public static ReportBookModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReportBookModel();
                }
                return instance;
            }
        }
        #endregion

        private ReportBookModel()
        {
            // Both manual paths point next to the running executable; the files are not checked
            // for existence here.
            Manual = Path.Combine(
              Path.GetDirectoryName(Application.ExecutablePath),
              "ReportManual.pdf");

            Manual2 = Path.Combine(
              Path.GetDirectoryName(Application.ExecutablePath),
              "ReportManual2.pdf");

            // Both folders sit under the same AlravioGUI parent in the user temp path, so every
            // running copy of the application uses the same folders.
            TempReportFolder = Path.Combine(Path.GetTempPath(), "AlravioGUI\\Report");
            TempWorkFolder = Path.Combine(Path.GetTempPath(), "AlravioGUI\\PreView");
        }

        /// <summary>
        /// サムネイル保存用フォルダ
        /// </summary>
        public string ReportDir { get; set; }

        /// <summary>
        /// Pdf作成用テンポラリーフォルダ
        /// </summary>
        private string TempReportFolder { get; set; }

        /// <summary>
        /// text作成用テンポラリーフォルダ
        /// </summary>
        private string TempWorkFolder { get; set; }

        /// <summary>
        /// 説明書ファイル
        /// </summary>
        public string Manual { get; set; }

        public string Manual2 { get; set; }

        ~ReportBookModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        private int errorCode;
        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                // Storing a code immediately replaces ErrorMessage with the matching entry of
                // PhotoAlbumErrorConst.ErrorMessageList, so a code outside that list throws here.
                // Codes set in this class: 0 success, 1 temp folder creation failed, 3 copy
                // failed, 4 PDF export failed, 5 conversion threw, 6 PDF info unreadable.
                errorCode = value;
                Instance.ErrorMessage = PhotoAlbum.PhotoAlbumErrorConst.ErrorMessageList[errorCode];
            }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage { get; set; }


        /// <summary>
        /// Pdf作成用テンポラリーフォルダを作成して返す
        /// </summary>
        /// <returns>作成したフォルダパス</returns>
        public string GetTempReportFolder()
        {
            // The imaging methods and CopyTempFile call this only for its side effect and then use
            // TempReportFolder directly, so a failure shows only through ErrorCode = 1.
            try
            {
                // フォルダが存在しなければ作成する
                if (!Directory.Exists(TempReportFolder))
                {
                    Directory.CreateDirectory(TempReportFolder);
                }
            }
            catch (Exception ex)
            {
                // An empty string, not null, marks failure to the caller.
                ErrorCode = 1;
                return "";
            }
            return TempReportFolder;
        }

        /// <summary>
        /// text作成用テンポラリーフォルダを作成して返す
        /// </summary>
        /// <returns>作成したフォルダパス</returns>
        public string GetTempWorkFolder()
        {
            try
            {
                // フォルダが存在しなければ作成する
                if (!Directory.Exists(TempWorkFolder))
                {
                    Directory.CreateDirectory(TempWorkFolder);
                }
            }
            catch (Exception ex)
            {
                ErrorCode = 1;
                return "";
            }
            return TempWorkFolder;
        }

        /// <summary>
        /// テンポラリーフォルダを削除する
        /// </summary>
        public void DeleteTmpFolder()
        {
            // フォルダが存在したら削除する
            if (Directory.Exists(TempReportFolder))
            {
                // Recursive delete, with no catch here, so an IOException from a file still in use
                // reaches the caller, for example Dispose.
                Directory.Delete(TempReportFolder, true);
            }
            // フォルダが存在したら削除する
            if (Directory.Exists(TempWorkFolder))
            {
                Directory.Delete(TempWorkFolder, true);
            }
        }

        /// <summary>
        /// Target bitmap width in pixels, passed to every PDF-to-bitmap conversion together with a
        /// fixed 96 dpi.
        /// </summary>
        private int bmp_width = 1024;

        /// <summary>
        /// サムネイル作成
        /// </summary>
        /// <param name="fileName">Excelのパス</param>
        /// <param name="bmpMap">作成したBitmap</param>
        /// <returns>成否</returns>
        public bool CreateSheetImage(string fileName, List<string> sheetNames, ref Dictionary<string, Bitmap> bmpMap)
        {
            // TempフォルダへのPDFファイル出力先確保
            GetTempReportFolder();
            // Both folders are needed: PDFs and bitmaps are written to TempReportFolder, and the
            // converter also receives TempWorkFolder as its work directory.
            GetTempWorkFolder();

            // タイマー生成
            output_timer = new System.Timers.Timer();
            // Setting Enabled already starts the timer; StartTimer below resets output_count to
            // zero before calling Start. Each call replaces output_timer with a new timer.
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            // With no SynchronizingObject, OnTimerEvent runs on a thread-pool thread every 100 ms
            // while the export and conversion go on here.
            output_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerEvent);
            // タイマー開始
            this.StartTimer();

            // PDFファイルをテンポラリーフォルダに生成
            string pdfFile = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));

            // The map is emptied first, so after a failure it holds only the sheets finished
            // before the failing one. There is one Bitmap per sheet name, and a repeated name
            // overwrites the earlier one.
            bmpMap.Clear();

            // Every sheet is exported to the same pdfFile path, for example Book1.xlsx gives
            // Book1.pdf in TempReportFolder. The finally block deletes that file before the next
            // sheet.
            foreach (var sheetname in sheetNames)
            {
                // Excelから指定シートをTempフォルダにPdfファイルとして出力
                if (Utility.ExcelUtility.OutputPdf(fileName, sheetname, pdfFile))
                {
                    try
                    {
                        // 生成したPDFファイルからBitmap生成
                        List<string> imageFiles = new List<string>();

                        // Only page 1 is converted (page count 1, last flag false), so a sheet
                        // that prints on several pages yields a thumbnail of its first page only.
                        imageFiles = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(pdfFile,
                            1,
                            TempReportFolder,
                            96,
                            this.bmp_width,
                            PPMReader.PpmColorMode.pcmColor,
                            TempWorkFolder,
                            Class_info.xpdfDir,
                            false);

                        if (imageFiles.Count > 0)
                        {
                            // 変換したBitmapファイルから取得
                            FileStream stream = new FileStream(imageFiles[0], FileMode.Open, FileAccess.Read);
                            // The stream is closed and the image files deleted right after this,
                            // so the returned Bitmap must not rely on either.
                            Bitmap bmp = Utility.ImageUtility.CopyFromStream(stream);
                            stream.Close();
                            bmpMap[sheetname] = bmp;
                            // 生成したBitmapファイルを削除する
                            foreach (var img in imageFiles)
                            {
                                if (System.IO.File.Exists(img))
                                {
                                    System.IO.File.Delete(img);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failure stops the loop and returns false; StopTimer is not
                        // reached on this path, so the timer keeps polling until OnTimerEvent
                        // stops it itself.
                        this.ErrorCode = 5;
                        return false;
                    }
                    finally
                    {
                        if (System.IO.File.Exists(pdfFile))
                        {
                            // 生成したPDFファイルを削除する
                            System.IO.File.Delete(pdfFile);
                        }
                    }
                }
                else
                {
                    // Export failure sets code 4 and also ends the loop at once, leaving later
                    // sheets unprocessed.
                    this.ErrorCode = 4;
                    return false;
                }
            }
            // Clears any PDF still at that path before success is reported.
            if (File.Exists(pdfFile))
            {
                System.IO.File.Delete(pdfFile);
            }
            StopTimer();
            // Success resets ErrorCode to 0, which also refreshes ErrorMessage.
            this.ErrorCode = 0;
            return true;
        }


        /// <summary>
        /// ユーザー追加シートサムネイル作成
        /// </summary>
        /// <returns>成否</returns>
        public bool CreateAddFormatImage()
        {
            // カスタム項目を取得
            var addRows = ReportFormatManagementBook.Instance.photoAlbumFormatTable.AsEnumerable()
                .Select(row => new { row, coulumnMountingType = row.Field<PhotoAlbum.PhotoAlbumFormatMountingType>("MountingType") })
                .Where(a => a.coulumnMountingType == PhotoAlbum.PhotoAlbumFormatMountingType.TYPE_USER_ADD)
                .Select(a => a.row)
                .ToArray();

            // addRows holds every row of photoAlbumFormatTable whose MountingType is
            // TYPE_USER_ADD; rows of other mounting types are not touched here.
            if (addRows != null)
            {
                foreach (var row in addRows)
                {
                    Bitmap bmp = null;
                    try
                    {
                        // A missing or non-Bitmap value makes the cast throw. The exception is
                        // swallowed, so bmp stays null and the row is treated as having no
                        // thumbnail.
                        bmp = (Bitmap)row["ThumbnailCustom"];
                    }
                    catch { }

                    // Rows that already have ThumbnailCustom are skipped entirely, even if
                    // ThumbnailCustomCover is empty.
                    if (bmp == null)
                    {
                        // 表紙・目次無しの場合は生成要求
                        Dictionary<string, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
                        List<string> sheetNames = new List<string>();

                        string drawingSheet = (string)row["ReportSheet"];
                        string coverSheet = (string)row["CoverSheet"];

                        // The report sheet is requested before the cover sheet. An empty name is
                        // left out, and when both are empty nothing is generated for the row.
                        if (!string.IsNullOrEmpty(drawingSheet))
                        {
                            sheetNames.Add(drawingSheet);
                        }

                        if (!string.IsNullOrEmpty(coverSheet))
                        {
                            sheetNames.Add(coverSheet);
                        }

                        if(sheetNames.Count > 0 && CreateSheetImage((string)row["FileName"], sheetNames,ref bmpMap))
                        {
                            foreach (var work in bmpMap)
                            {
                                // Both checks run, so when the report and cover sheet names are
                                // equal the one bitmap fills both columns.
                                if (work.Key == drawingSheet)
                                {
                                    row["ThumbnailCustom"] = work.Value;
                                }

                                if (work.Key == coverSheet)
                                {
                                    row["ThumbnailCustomCover"] = work.Value;
                                }
                            }
                        }
                        // Commits the row edits whether or not generation succeeded; a row that
                        // got no thumbnail still has none and is tried again on the next call.
                        ReportFormatManagementBook.Instance.photoAlbumFormatTable.AcceptChanges();
                    }
                }
            }

            // Always true; a failure for a single row shows only through the ErrorCode left by
            // CreateSheetImage.
            return true;
        }

        /// <summary>
        /// サムネイル作成
        /// </summary>
        /// <param name="fileName">Excelのパス</param>
        /// <param name="bmpMap">作成したBitmap</param>
        /// <returns>成否</returns>
        public bool CreateSheetImageAllPage(string fileName, string sheetName, ref SortedList<int, Bitmap> bmpMap)
        {
            // TempフォルダへのPDFファイル出力先確保
            GetTempReportFolder();
            // Same temp setup, timer and pdfFile naming as CreateSheetImage, but a single sheet is
            // converted to one bitmap per page.
            GetTempWorkFolder();

            // タイマー生成
            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerEvent);
            // タイマー開始
            this.StartTimer();

            // PDFファイルをテンポラリーフォルダに生成
            string pdfFile = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));

            // Excelから指定シートをTempフォルダにPdfファイルとして出力
            // PDFに変換
            if (Utility.ExcelUtility.OutputPdf(fileName, sheetName, pdfFile))
            {
                // Cleared only after a successful export, so on export failure (code 4) the
                // caller's map keeps its old entries.
                bmpMap.Clear();
                try
                {
                    // 生成したPDFファイルからBitmap生成
                    // PDFページ数を取得

                    int idx = -1;

                    // The page count is read with empty owner and user passwords and the tool
                    // folder Class_info.xpdfDir; if it cannot be read, the method returns with
                    // code 6.
                    PPMReader.PdfInfo PdfInfoData = new PPMReader.PdfInfo();
                    PdfInfoData.OwnerPassword = "";
                    PdfInfoData.UserPassword = "";
                    PdfInfoData.XpdfPath = Class_info.xpdfDir;
                    // PDF情報を取得する
                    if (!PdfInfoData.ReadInfo(pdfFile, 1))
                    {
                        this.ErrorCode = 6;
                        return false;
                    }

                    // 取得したページ数取得
                    idx = PdfInfoData.Pages;
                    List<string> imageFiles = new List<string>();

                    // Converts idx pages with the last flag set to true, unlike the single-page
                    // call in CreateSheetImage.
                    imageFiles = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(pdfFile,
                        idx,
                        TempReportFolder,
                        96,
                        this.bmp_width,
                        PPMReader.PpmColorMode.pcmColor,
                        TempWorkFolder,
                        Class_info.xpdfDir,
                        true);

                    for (int i = 0; i < imageFiles.Count; i++)
                    {
                        // 変換したBitmapファイルから取得
                        FileStream stream = new FileStream(imageFiles[i], FileMode.Open, FileAccess.Read);
                        Bitmap bmp = Utility.ImageUtility.CopyFromStream(stream);
                        stream.Close();
                        // Keys are zero-based positions in the returned file list, so three
                        // returned image files fill keys 0, 1 and 2.
                        bmpMap[i] = bmp;
                        // 生成したBitmapファイルを削除する
                        if (System.IO.File.Exists(imageFiles[i]))
                        {
                            System.IO.File.Delete(imageFiles[i]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during reading or conversion gives code 5; the finally block
                    // still removes the PDF.
                    this.ErrorCode = 5;
                    return false;
                }
                finally
                {
                    if (System.IO.File.Exists(pdfFile))
                    {
                        // 生成したPDFファイルを削除する
                        System.IO.File.Delete(pdfFile);
                    }
                }
            }
            else
            {
                this.ErrorCode = 4;
                return false;
            }
            if (File.Exists(pdfFile))
            {
                System.IO.File.Delete(pdfFile);
            }
            // Reached only on success; the early returns leave the timer to stop itself.
            StopTimer();

            this.ErrorCode = 0;
            return true;
        }

        /// <summary>
        /// サムネイル作成
        /// </summary>
        /// <param name="fileName">Excelのパス</param>
        /// <param name="bmpMap">作成したBitmap</param>
        /// <returns>成否</returns>
        public bool CreateImageAllPage(string fileName, ref SortedList<int, Bitmap> bmpMap)
        {
            // TempフォルダへのPDFファイル出力先確保
            GetTempReportFolder();
            // Same flow as CreateSheetImageAllPage, except that the export uses the OutputPdf
            // overload without a sheet name, with false as its third argument.
            GetTempWorkFolder();

            // タイマー生成
            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerEvent);
            // タイマー開始
            this.StartTimer();

            // PDFファイルをテンポラリーフォルダに生成
            string pdfFile = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));

            // Excelから指定シートをTempフォルダにPdfファイルとして出力
            // PDFに変換
            if (Utility.ExcelUtility.OutputPdf(fileName, pdfFile, false))
            {
                bmpMap.Clear();
                try
                {
                    // 生成したPDFファイルからBitmap生成
                    // PDFページ数を取得

                    int idx = -1;

                    PPMReader.PdfInfo PdfInfoData = new PPMReader.PdfInfo();
                    PdfInfoData.OwnerPassword = "";
                    PdfInfoData.UserPassword = "";
                    PdfInfoData.XpdfPath = Class_info.xpdfDir;
                    // PDF情報を取得する
                    if (!PdfInfoData.ReadInfo(pdfFile, 1))
                    {
                        this.ErrorCode = 6;
                        return false;
                    }

                    // 取得したページ数取得
                    idx = PdfInfoData.Pages;
                    List<string> imageFiles = new List<string>();

                    imageFiles = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(pdfFile,
                        idx,
                        TempReportFolder,
                        96,
                        this.bmp_width,
                        PPMReader.PpmColorMode.pcmColor,
                        TempWorkFolder,
                        Class_info.xpdfDir,
                        true);

                    for (int i = 0; i < imageFiles.Count; i++)
                    {
                        // 変換したBitmapファイルから取得
                        FileStream stream = new FileStream(imageFiles[i], FileMode.Open, FileAccess.Read);
                        Bitmap bmp = Utility.ImageUtility.CopyFromStream(stream);
                        stream.Close();
                        // Zero-based page keys, as in CreateSheetImageAllPage.
                        bmpMap[i] = bmp;
                        // 生成したBitmapファイルを削除する
                        if (System.IO.File.Exists(imageFiles[i]))
                        {
                            System.IO.File.Delete(imageFiles[i]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.ErrorCode = 5;
                    return false;
                }
                finally
                {
                    if (System.IO.File.Exists(pdfFile))
                    {
                        // 生成したPDFファイルを削除する
                        System.IO.File.Delete(pdfFile);
                    }
                }
            }
            else
            {
                this.ErrorCode = 4;
                return false;
            }
            if (File.Exists(pdfFile))
            {
                System.IO.File.Delete(pdfFile);
            }
            StopTimer();

            this.ErrorCode = 0;
            return true;
        }

        private System.Timers.Timer output_timer;
        /// <summary>
        /// Count of ticks since StartTimer that found no matching window; it is read and written on
        /// timer threads.
        /// </summary>
        private int output_count = 0;

        private void OnTimerEvent(Object sender, ElapsedEventArgs e)
        {
            System.Diagnostics.Process[] processes = null;

            // Gives up after the limit. The count reaches 51 on the 51st empty tick, and the 52nd
            // tick stops the timer, about 5.2 seconds after start at 100 ms.
            if (this.output_count > 50)
            {
                this.StopTimer();
                return;
            }

            // Looks up processes by their window title, using the resource text msg_Issued.
            processes = Utility.WindowUtility.GetProcessesByWindowTitle(DalroVik.Properties.Resources.msg_Issued);

            foreach (System.Diagnostics.Process proc in processes)
            {
                // The window is hidden, not closed.
                Utility.NativeMethods.ShowWindow(proc.MainWindowHandle, Utility.NativeMethods.SW_HIDE);
            }

            // The first tick that finds any match stops polling, so a matching window that opens
            // later in the same run is not hidden.
            if (processes.Length > 0)
            {
                this.StopTimer();
                return;
            }
            this.output_count++;
        }

        private void StartTimer()
        {
            // Does nothing when no timer exists yet; resetting the count gives each conversion a
            // fresh tick budget.
            if (this.output_timer != null)
            {
                this.output_count = 0;
                this.output_timer.Start();
            }
        }

        private void StopTimer()
        {
            if (this.output_timer != null)
            {
                this.output_timer.Stop();
            }
        }

        /// <summary>
        /// Excelファイルを Tempフォルダにコピー
        /// </summary>
        /// <param name="file">Excelのパス</param>
        /// <returns>コピーしたExcelパス</returns>
        public string CopyTempFile(string file)
        {
            string tmpFileName = "";
            try
            {
                // Tempフォルダに生成
                GetTempReportFolder();
                // Path.GetRandomFileName gives a random name with a random extension, so the copy
                // does not keep the source extension; overwrite is true in case that name already
                // exists.
                tmpFileName = Path.Combine(TempReportFolder, Path.GetRandomFileName());
                System.IO.File.Copy(file, tmpFileName, true);
            }
            catch (Exception ex)
            {
                // On any copy or folder failure the method sets code 3 and returns an empty string
                // instead of a path.
                this.ErrorCode = 3;
                return "";
            }
            return tmpFileName;
        }

        /// <summary>
        /// 写真台帳ｵﾌﾞｼﾞｪｸﾄ(静的)を取得する
        /// </summary>
        /// <param name="fileName">ﾚﾎﾟｰﾄweb追加するブックのフルパス</param>
        /// <param name="dpi">dpi</param>
        /// <returns>ﾚﾎﾟｰﾄｵﾌﾞｼﾞｪｸﾄ</returns>
        public PhotoAlbum.PhotoAlbumBook GetPhotoAlbumObj(string fileName, float dpi)
        {
          // Each call builds a new PhotoAlbumBook through CreatePhotoAlbumCustom; nothing is
          // cached.
          return CreatePhotoAlbumCustom(fileName, dpi);
        }

        /// <summary>
        /// 写真台帳ｵﾌﾞｼﾞｪｸﾄ(独自)を取得する
        /// </summary>
        /// <param name="fileName">ﾚﾎﾟｰﾄweb追加するブックのフルパス</param>
        /// <param name="dpi">dpi</param>
        /// <returns>ﾚﾎﾟｰﾄｵﾌﾞｼﾞｪｸﾄ</returns>
        private PhotoAlbum.PhotoAlbumBook CreatePhotoAlbumCustom(string fileName, float dpi)
        {
            return new PhotoAlbum.PhotoAlbumBook(fileName, dpi);
        }

        /// <summary>
        /// PhotoAloubﾌｫｰﾏｯﾄ　LayoutType用　サムネイル判定
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetPhoAlbumThumnailName(string name)
        {
            string retValue = "";
            // Maps the display form names STANDARD_FORM1 and STANDARD_FORM2 to the sheet names
            // DrawingLeft and DrawingRight; any other name, including null, gives an empty string.
            switch (name)
            {
                case STANDARD_FORM1:
                    retValue = STANDARD_FILE1;
                    break;
                case STANDARD_FORM2:
                    retValue = STANDARD_FILE2;
                    break;
            }
            return retValue;
        }

        public void SetLayoutName()
        {
            foreach (DataRow row in ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows)
            {
                // Replaces the sheet names stored in LayoutType with the resource display texts
                // and leaves other values unchanged. GetPhoAlbumThumnailName compares against the
                // STANDARD_FORM constants, not these resource texts.
                switch ((string)row["LayoutType"])
                {
                    case STANDARD_FILE1:
                        row["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm1;
                        break;
                    case STANDARD_FILE2:
                        row["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm2;
                        break;
                }
            }
            // Commits the renames so they are not reported as pending row changes.
            ReportFormatManagementBook.Instance.photoAlbumFormatTable.AcceptChanges();
        }

        /// <summary>
        /// Null until ReadReportBookXml succeeds; Add, Search and Delete all work on its
        /// reportBookList.
        /// </summary>
        public ReportBooksXml reportBooksXml { get; set; }

        /// <summary>
        /// レポートブックにListファイルの内容を追加します.
        /// </summary>
        /// <returns>成否</returns>
        public bool ReadReportBookXml()
        {
            // ReportDir must be set first, because Path.Combine throws on a null argument.
            string xmlPath = Path.Combine(ReportBookModel.Instance.ReportDir, ReportBookModel.REPORT_BOOK_XML);
            // A missing file returns false and leaves reportBooksXml unchanged.
            if (System.IO.File.Exists(xmlPath))
            {
                System.IO.FileStream fSt = new System.IO.FileStream(xmlPath,
                                                                   System.IO.FileMode.Open);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ReportBooksXml));
                    reportBooksXml = (ReportBooksXml)serializer.Deserialize(fSt);
                    // Each loaded entry is only written to the console; nothing else is checked.
                    foreach (ReportBookXml reportBookXml in reportBooksXml.reportBookList)
                    {
                        Console.WriteLine(string.Format("fileName={0} reportSheet={1} coverSheet={2} ",
                            reportBookXml.FileName,
                            reportBookXml.ReportSheet,
                            reportBookXml.CoverSheet));
                    }
                }
                catch (Exception ex)
                {
                    // Errors are written to the console and give false; if Deserialize itself
                    // threw, reportBooksXml keeps its previous value.
                    Console.WriteLine(ex.Message);
                    return false;
                }
                finally
                {
                    fSt.Close();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// レポートブックにListファイルの内容を追加します.
        /// </summary>
        /// <returns>成否</returns>
        public bool WriteReportBookXml()
        {
            string xmlPath = Path.Combine(ReportBookModel.Instance.ReportDir, ReportBookModel.REPORT_BOOK_XML);
            // FileMode.Create truncates an existing ReportBook.xml before serialization starts, so
            // an error during Serialize leaves the file without its earlier content.
            System.IO.FileStream fSt = new System.IO.FileStream(xmlPath,
                                                                System.IO.FileMode.Create);
            Encoding enc = Encoding.GetEncoding("utf-8");
            System.IO.StreamWriter writer = new System.IO.StreamWriter(fSt, enc);
            try
            {
                // 名前空間の削除
                XmlSerializerNamespaces xsn = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding
                // its default xsi and xsd declarations to the root element.
                xsn.Add(string.Empty, string.Empty);
                XmlSerializer serializer = new XmlSerializer(typeof(ReportBooksXml));
                serializer.Serialize(writer, reportBooksXml, xsn);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // Flush and Close run after an error as well; the catch has already chosen false
                // as the return value.
                writer.Flush();
                writer.Close();
                fSt.Close();
            }
            return true;
        }

        public bool AddReportBookXml(string fileName, string reportSheet, string coverSheet)
        {
            ReportBookXml reportBookXml = new ReportBookXml();
            reportBookXml.FileName = fileName;
            reportBookXml.ReportSheet = reportSheet;
            reportBookXml.CoverSheet = coverSheet;
            return AddReportBookXml(reportBookXml);
        }

        public bool AddReportBookXml(ReportBookXml reportBookXml)
        {
            try
            {
                // Adds only when no entry has the same FileName under exact comparison, and a
                // duplicate returns false. A null reportBooksXml makes the lookup throw, which is
                // caught and also gives false.
                if (this.reportBooksXml.reportBookList.FindIndex(x => x.FileName == reportBookXml.FileName) == -1)
                {
                    this.reportBooksXml.reportBookList.Add(reportBookXml);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return false;
        }


        public ReportBookXml SearchReportBookXml(string fileName)
        {
            // Exact FileName match, returning null when none matches. There is no try here, so a
            // null reportBooksXml throws to the caller.
            return this.reportBooksXml.reportBookList.Find(x => x.FileName == fileName);
        }

        public bool DeleteReportBookXml(string fileName)
        {
            try
            {
                // Unlike Add and Search, the argument is first reduced to its name without folder
                // or extension, so books\Site1.xlsx matches an entry whose FileName is Site1. Only
                // the first match is removed.
                ReportBookXml reportBookXml = this.reportBooksXml.reportBookList.Find(x => x.FileName == Path.GetFileNameWithoutExtension(fileName));
                if (reportBookXml != null)
                {
                    this.reportBooksXml.reportBookList.Remove(reportBookXml);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return false;
        }
    }
}
