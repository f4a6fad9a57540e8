/*
 * Turns Excel workbook sheets into page bitmaps for photo album report forms, and keeps the list
 * of registered album workbooks in an XML file under PhotoAlbumDir. One lazily created instance
 * holds two temporary folders. Each image method exports a sheet or workbook to a PDF in the
 * report folder through ExcelUtility, rasterises it with PDFtoBMP, loads the page images as
 * Bitmaps and deletes the intermediate files. While an export runs, a 100 ms timer hides any
 * window whose title matches the issued-message resource. Failures are reported through ErrorCode,
 * whose setter also fills ErrorMessage, and the XML methods work on the list that
 * ReadPhotoAlbumBookXml loads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using System.Xml.Serialization;

using DocumentFormat.OpenXml;
using SpreadsheetLight;

using DalroVik;
using DalroVik.Properties;


using Utility;

using XmlModel;

using PDFtoBitmap;
using PPMReader;

namespace PhotoAlbum
{
    /// <summary>
    /// フォトアルバムモデルクラス
    /// </summary>
    public class PhotoAlbumBookModel : IDisposable
    {
        /// <summary>
        /// Set at the end of the first completed Dispose call, so later calls, including the
        /// finalizer's, skip the cleanup.
        /// </summary>
        private bool disposed = false;
        // インスタンス生成(PhotoAlbumBookModel.Instanceでしかアクセスできないようにする)
        private static PhotoAlbumBookModel instance;

        /// <summary>
      /// 標準フォルダ
      /// </summary>
        public const String PHOTO_ALBUM_FOLDER = "PhotoAlbumBook";

        /// <summary>
        /// 標準ファイル一覧
        /// </summary>
        public static List<string> StandardFile = new List<string>
        {
            STANDARD_FILE1 ,
            STANDARD_FILE2 ,
            STANDARD_FILE3 ,
            STANDARD_FILE4
        };
        /// <summary>
        /// 標準ファイル１
        /// </summary>
        public const String STANDARD_FILE1 = "Vertical3Left";
        /// <summary>
        /// 標準ファイル２
        /// </summary>
        public const String STANDARD_FILE2 = "Vertical3Right";
        /// <summary>
        /// 標準ファイル３
        /// </summary>
        public const String STANDARD_FILE3 = "Vertical6Up";
        /// <summary>
        /// 標準ファイル４
        /// </summary>
        public const String STANDARD_FILE4 = "Horizontal8Up";

        /// <summary>
        /// 標準フォーム１
        /// </summary>
        public const String STANDARD_FORM1 = "標準フォーム１";
        /// <summary>
        /// 標準フォーム２
        /// </summary>
        public const String STANDARD_FORM2 = "標準フォーム２";
        /// <summary>
        /// 標準フォーム３
        /// </summary>
        public const String STANDARD_FORM3 = "標準フォーム３";
        /// <summary>
        /// 標準フォーム４
        /// </summary>
        public const String STANDARD_FORM4 = "標準フォーム４";


        /// <summary>
        /// File name of the album index XML, read and written directly under PhotoAlbumDir.
        /// </summary>
        public const String PHOTO_ALBUM_BOOK_XML = "PhotoAlbumBook.xml";
        public const String PHOTO_ALBUM_PHOTO_SORTRESULT = "PhotoSortResult.txt";

        /// <summary>
        /// Subfolder of PhotoAlbumDir holding one folder per format, named by the row's LayoutType,
        /// where CreateAddFormatImage places copied sheet images.
        /// </summary>
        public const String PhotoAlbumFormatData = "PhotoAlbumFormatData"; // フォトアルバムフォーマット

        /// <summary>
        /// Backing value for ErrorCode; write it through the property so ErrorMessage stays in
        /// step.
        /// </summary>
        private Int32 errorCode = 0;

        /// <summary>
        /// Shared by all three image methods; each call replaces it with a new timer wired to
        /// OnTimerEvent.
        /// </summary>
        private System.Timers.Timer output_timer;

        /// <summary>
        /// Count of timer ticks that found no dialog; StartTimer resets it and OnTimerEvent
        /// compares it against 50.
        /// </summary>
        private Int32 output_count;

        /// <summary>
        /// オブジェクト破棄
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup, which deletes both temporary folders, then tells the GC
            // that no finalizer run is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// オブジェクト破棄
        /// </summary>
        /// <param name="disposing">マネージドオブジェクトの破棄</param>
        protected virtual void Dispose(bool disposing)
        {

            if (this.disposed)
            {
                return;
            }
            // Only an explicit Dispose deletes the temporary folders, because the finalizer passes
            // false. If DeleteTmpFolder throws, the exception reaches the caller and disposed
            // stays false.
            if (disposing)
            {
                // マネージドオブジェクトの破棄
                DeleteTmpFolder();
            }
            // this.disposed <= 何かしらのディスポーズしたかどうか格納するブール
            this.disposed = true;
        }

        /// <summary>
        /// PhotoAlbumBookModelインスタンスアクセス用
        /// </summary>
        public static PhotoAlbumBookModel Instance
        {
            get
            {
                // Created on first access. The constructor is private, so this is the only
                // instance, and the ErrorCode setter can write ErrorMessage through Instance onto
                // the same object.
                if (instance == null)
                {
                    instance = new PhotoAlbumBookModel();
                }
                return instance;
            }
        }

        /// <summary>
        /// フォトアルバムフォルダ
        /// </summary>
        public string PhotoAlbumDir { get; set; }

        /// <summary>
        /// 帳票用テンポラリフォルダ
        /// </summary>
        private string TempReportFolder { get; set; }

        /// <summary>
        /// 作業用テンポラリフォルダ
        /// </summary>
        private string TempWorkFolder { get; set; }

        /// <summary>
        /// レポート説明書ファイル1
        /// </summary>
        public string Manual { get; set; }

        /// <summary>
        /// レポート説明書ファイル2
        /// </summary>
        public string Manual2 { get; set; }


        /// <summary>
        /// コンストラクター
        /// </summary>
        private PhotoAlbumBookModel()
        {
            // レポート説明書ファイル1
            Manual = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ReportManual.pdf");
            // レポート説明書ファイル2
            Manual2 = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ReportManual2.pdf");


            // 帳票テンポラリフォルダ
            TempReportFolder = Path.Combine(Path.GetTempPath(), @"TerioGUI\" + "Report");
            // 作業用テンポラリフォルダ
            TempWorkFolder = Path.Combine(Path.GetTempPath(), @"TerioGUI\" + "PreView");

        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PhotoAlbumBookModel()
        {
 	        Dispose(false);
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public Int32 ErrorCode
        {
            get
            {
                return errorCode;
            }

            set
            {
                this.errorCode = value;
                // The code must be a valid index into the shared ErrorMessageList. For example,
                // setting ERR_NONE at the end of a successful image run replaces the message left
                // by an earlier failure.
                PhotoAlbumBookModel.Instance.ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[this.errorCode];
            }
        }

        /// <summary>
        /// Width argument passed to PDFtoBMP.PDFtoBMPFile in every conversion, next to the 96 given
        /// before it.
        /// </summary>
        private int bmp_width = 1024;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 帳票用テンポラリフォルダの取得
        /// </summary>
        /// <returns>テンポラリフォルダ</returns>
        public String GetTempReportFolder()
        {
            try
            {
                // Creates the folder on demand, and CreateDirectory also makes the shared parent
                // folder. On any error it records ERR_PHOTOALBUMBOOK_TMP_DIR and returns an empty
                // string instead of throwing.
                if (!Directory.Exists(TempReportFolder))
                {
                    Directory.CreateDirectory(TempReportFolder);
                }
            }
            catch (System.Exception ex)
            {
                this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_TMP_DIR;
                return "";
            }
            return TempReportFolder;
        }

        /// <summary>
        /// レポート用作業テンポラリフォルダの取得
        /// </summary>
        /// <returns>テンポラリフォルダ</returns>
        public String GetTempWorkFolder()
        {
            try
            {
                // Same pattern as GetTempReportFolder, but for the PreView work folder that is
                // handed to the PDF converter.
                if (!Directory.Exists(TempWorkFolder))
                {
                    Directory.CreateDirectory(TempWorkFolder);
                }
            }
            catch (System.Exception ex)
            {
                this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_TMP_DIR;
                return "";
            }
            return TempWorkFolder;
        }

        /// <summary>
        /// テンポラリフォルダの削除
        /// </summary>
        public void DeleteTmpFolder()
        {
            // テンポラリフォルダを削除
            if (Directory.Exists(TempReportFolder))
            {
                // The recursive delete removes every bitmap, PDF and copied file left in the
                // folder. Exceptions, such as one for a file that is still open, are not caught
                // and reach the caller.
                Directory.Delete(TempReportFolder, true);
            }
            // テンポラリフォルダを削除
            if (Directory.Exists(TempWorkFolder))
            {
                Directory.Delete(TempWorkFolder, true);
            }

        }

        /// <summary>
        /// 画像を作成する
        /// </summary>
        public Boolean CreateSheetImage(string fileName, List<string> sheetNames, ref Dictionary<string, Bitmap> bmpMap, string reportSheet, string coverSheet, string formPass)
        {
            // The return values are ignored, and the steps below use the folder properties
            // directly, so a failed folder creation is not checked here.
            GetTempReportFolder();
            GetTempWorkFolder();

            // A fresh timer is built on every call. AutoReset keeps it firing every 100 ms until
            // StopTimer runs, either here or from OnTimerEvent.
            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += OnTimerEvent;

            //　帳票出力ダイアログの監視を開始
            StartTimer();

            // One PDF path, named after the workbook, is used for every sheet. For example,
            // Forms\Album.xlsx gives <TempReportFolder>\Album.pdf, which the finally block deletes
            // before the next sheet exports to it.
            string pdfFile = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));

            // The caller's map is emptied first, so after a failure it holds only the sheets
            // converted before the error.
            bmpMap.Clear();
            foreach (string sheetName in sheetNames)
            {
                // A sheet that fails to export ends the loop with ERR_PHOTOALBUMBOOK_PDFOUT, and
                // the bitmaps already added stay in bmpMap.
                if (ExcelUtility.OutputPdf(fileName, sheetName, pdfFile))
                {
                    try
                    {
                        List<string> bmpList = new List<string>();
                        // Only bmpList[0] becomes the sheet's bitmap. The value 1 sits where
                        // CreateSheetImageAllPage passes the PDF's page count.
                        bmpList = PDFtoBMP.PDFtoBMPFile(pdfFile, 1, TempReportFolder, 96, bmp_width, PpmColorMode.pcmColor, TempWorkFolder, Class_info.xpdfDir, false);
                        if (bmpList.Count > 0)
                        {
                            // The stream is closed right after loading so that the image file can
                            // be copied and deleted below.
                            FileStream fs = new FileStream(bmpList[0], FileMode.Open, FileAccess.Read);
                            Bitmap bmp = ImageUtility.CopyFromStream(fs);
                            fs.Close();
                            // Keyed by sheet name, so each sheet keeps a single bitmap in the map.
                            bmpMap[sheetName] = bmp;

                            foreach (string image in bmpList)
                            {
                                if (File.Exists(image))
                                {
                                    // Images of the report sheet go to <formPass>\reportSheet and
                                    // those of the cover sheet to <formPass>\coverSheet; images of
                                    // other sheets are only deleted. File.Copy here does not
                                    // overwrite, so an existing file of the same name throws and
                                    // ends the call with ERR_PHOTOALBUMBOOK_BITMAP.
                                    if (sheetName == reportSheet)
                                    {
                                        string copyFolder = Path.Combine(formPass, "reportSheet");
                                        string copyPath = Path.Combine(copyFolder, Path.GetFileName(image));
                                        if (!Directory.Exists(copyFolder))
                                        {
                                            Directory.CreateDirectory(copyFolder);
                                        }

                                        File.Copy(image, copyPath);
                                    }
                                    else if (sheetName == coverSheet)
                                    {
                                        string copyFolder = Path.Combine(formPass, "coverSheet");
                                        string copyPath = Path.Combine(copyFolder, Path.GetFileName(image));
                                        if (!Directory.Exists(copyFolder))
                                        {
                                            Directory.CreateDirectory(copyFolder);
                                        }

                                        File.Copy(image, copyPath);
                                    }

                                    // The temporary image is removed after any copy, leaving the
                                    // loaded Bitmap as the sheet's result.
                                    File.Delete(image);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any conversion, load or copy exception ends the whole call with false,
                        // and the finally block still deletes the PDF.
                        this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_BITMAP;
                        return false;
                    }
                    finally
                    {
                        if (File.Exists(pdfFile))
                        {
                            File.Delete(pdfFile);
                        }
                    }
                }
                else
                {
                    this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_PDFOUT;
                    return false;
                }
            }
            if (File.Exists(pdfFile))
            {
                File.Delete(pdfFile);
            }

            //　帳票出力ダイアログの監視を停止
            StopTimer();

            // Reached only when every sheet has exported and converted; it clears the error state
            // so that callers can rely on ErrorCode after true.
            this.ErrorCode = PhotoAlbumErrorConst.ERR_NONE;

            return true;
        }

        /// <summary>
        /// 個別フォーマットの画像を作成する
        /// </summary>
        public Boolean CreateAddFormatImage()
        {
            //ユーザー追加の個別フォーマットのみを選択
            var result = from DataRow row in PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.AsEnumerable()
                         select new
                         {
                             // Pairs each row with its MountingType so the where clause keeps only
                             // user-added formats; the query yields the DataRow itself.
                             row = row,
                             coulumnMountingType = row.Field<PhotoAlbumFormatMountingType>("MountingType"),
                         } into item
                         where item.coulumnMountingType == PhotoAlbumFormatMountingType.TYPE_USER_ADD
                         select item.row;

            if(result != null)
            {
                // ToArray takes a snapshot of the matching rows before any of them is modified
                // below.
                foreach (DataRow row in result.ToArray())
                {
                    Bitmap beforeBmp = null;
                    try
                    {
                        // An empty cell holds DBNull, whose cast throws and is swallowed, so
                        // beforeBmp stays null. Only rows without a report thumbnail get new
                        // images.
                        beforeBmp = (Bitmap)row["ThumbnailCustom"];
                    }
                    catch
                    {

                    }
                    if (beforeBmp == null)
                    {
                        Dictionary<string, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
                        List<string> sheetNames = new List<string>();

                        // Image output folder for this format. For example, PhotoAlbumDir C:\Album
                        // and LayoutType Custom1 give C:\Album\PhotoAlbumFormatData\Custom1.
                        string forat_pass = Path.Combine(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, PhotoAlbumFormatData), (String)row["LayoutType"]);

                        String strSelectSheet = (String)row["ReportSheet"];
                        String strSelectSheetCover = (String)row["CoverSheet"];
                        // Null or empty sheet names are skipped. A row with neither name gets no
                        // image work but still passes through AcceptChanges.
                        if (!String.IsNullOrEmpty(strSelectSheet))
                        {
                            sheetNames.Add(strSelectSheet);
                        }
                        if (!String.IsNullOrEmpty(strSelectSheetCover))
                        {
                            sheetNames.Add(strSelectSheetCover);
                        }

                        if (sheetNames.Count > 0)
                        {
                            // On failure the row's thumbnails stay unset and the loop moves on to
                            // the next row. The failure code remains in ErrorCode unless a later
                            // row succeeds.
                            if (CreateSheetImage((String)row["FileName"], sheetNames, ref bmpMap, strSelectSheet, strSelectSheetCover, forat_pass))
                            {
                                // Each bitmap is stored in the column that matches its sheet: the
                                // report sheet's bitmap in ThumbnailCustom and the cover sheet's
                                // in ThumbnailCustomCover.
                                foreach (KeyValuePair<string, Bitmap> item in bmpMap)
                                {
                                    if (item.Key == strSelectSheet)
                                    {
                                        // 画像で保存
                                        row["ThumbnailCustom"] = item.Value;
                                    }
                                    if (item.Key == strSelectSheetCover)
                                    {
                                        // 画像で保存
                                        row["ThumbnailCustomCover"] = item.Value;

                                    }
                                }

                            }

                        }
                        // Commits this row's edits so the table reports no pending changes for the
                        // new thumbnails.
                        PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.AcceptChanges();
                    }
                }

            }

            // Always returns true; per-row failures can be seen only through ErrorCode.
            return true;
        }

        /// <summary>
        /// 画像を作成する　全ページ
        /// </summary>
        public Boolean CreateSheetImageAllPage(string fileName, string sheetName, ref SortedList<int, Bitmap> bmpMap)
        {
            GetTempReportFolder();
            GetTempWorkFolder();

            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += OnTimerEvent;

            //　帳票出力ダイアログの監視を開始
            StartTimer();


            // Same per-workbook PDF naming as CreateSheetImage; this variant exports one sheet and
            // keeps every page.
            string pdfFile = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));

            if (ExcelUtility.OutputPdf(fileName, sheetName, pdfFile))
            {

                // Cleared only after a successful export, so an export failure leaves the caller's
                // map untouched.
                bmpMap.Clear();
                try
                {

                    int pages = -1;

                    // Reads the page count using empty passwords and the shared xpdf folder. If
                    // the read fails, error code 6 is set and false is returned, while the finally
                    // block still deletes the PDF.
                    PPMReader.PdfInfo info = new PdfInfo();
                    info.OwnerPassword = "";
                    info.UserPassword = "";
                    info.XpdfPath = Class_info.xpdfDir;

                    if (!info.ReadInfo(pdfFile, 1))
                    {
                        this.ErrorCode = 6;
                        return false;
                    }

                    pages = info.Pages;


                    List<string> bmpList = new List<string>();
                    // The page count sits where CreateSheetImage passes 1, and the last argument
                    // is true here.
                    bmpList = PDFtoBMP.PDFtoBMPFile(pdfFile, pages, TempReportFolder, 96, bmp_width, PpmColorMode.pcmColor, TempWorkFolder, Class_info.xpdfDir, true);
                    for (int i = 0; i < bmpList.Count; i++)
                    {
                        FileStream fs = new FileStream(bmpList[i], FileMode.Open, FileAccess.Read);
                        Bitmap bmp = ImageUtility.CopyFromStream(fs);
                        fs.Close();
                        // Keys are positions in bmpList starting at 0, so the SortedList keeps the
                        // returned page order; three images get keys 0, 1 and 2.
                        bmpMap[i] = bmp;
                        // Each page image is deleted after loading; the stream was already closed,
                        // so nothing holds the file open.
                        if (System.IO.File.Exists(bmpList[i]))
                        {
                            System.IO.File.Delete(bmpList[i]);
                        }
                    }
                }
                catch (Exception e)
                {
                    this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_BITMAP;
                    return false;
                }
                finally
                {
                    if (File.Exists(pdfFile))
                    {
                        File.Delete(pdfFile);
                    }
                }
            }
            else
            {
                this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_PDFOUT;
                return false;
            }
            if (System.IO.File.Exists(pdfFile))
            {
                System.IO.File.Delete(pdfFile);
            }

            //　帳票出力ダイアログの監視を停止
            StopTimer();


            this.ErrorCode = PhotoAlbumErrorConst.ERR_NONE;

            return true;
        }


        /// <summary>
        /// 画像を作成する　全ページ
        /// </summary>
        public Boolean CreateImageAllPage(string fileName, ref SortedList<int, Bitmap> bmpMap)
        {
            GetTempReportFolder();
            GetTempWorkFolder();

            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += OnTimerEvent;

            //　帳票出力ダイアログの監視を開始
            StartTimer();


            string pdfFile = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));

            // Exports the whole workbook rather than one named sheet; the remaining steps match
            // CreateSheetImageAllPage.
            if (ExcelUtility.OutputPdf(fileName, pdfFile,false))
            {

                bmpMap.Clear();
                try
                {

                    int pages = -1;

                    PPMReader.PdfInfo info = new PdfInfo();
                    info.OwnerPassword = "";
                    info.UserPassword = "";
                    info.XpdfPath = Class_info.xpdfDir;

                    if (!info.ReadInfo(pdfFile, 1))
                    {
                        this.ErrorCode = 6;
                        return false;
                    }

                    pages = info.Pages;


                    List<string> bmpList = new List<string>();
                    bmpList = PDFtoBMP.PDFtoBMPFile(pdfFile, pages, TempReportFolder, 96, bmp_width, PpmColorMode.pcmColor, TempWorkFolder, Class_info.xpdfDir, true);
                    for (int i = 0; i < bmpList.Count; i++)
                    {
                        FileStream fs = new FileStream(bmpList[i], FileMode.Open, FileAccess.Read);
                        Bitmap bmp = ImageUtility.CopyFromStream(fs);
                        fs.Close();
                        bmpMap[i] = bmp;
                        if (System.IO.File.Exists(bmpList[i]))
                        {
                            System.IO.File.Delete(bmpList[i]);
                        }
                    }
                }
                catch (Exception e)
                {
                    this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_BITMAP;
                    return false;
                }
                finally
                {
                    if (File.Exists(pdfFile))
                    {
                        File.Delete(pdfFile);
                    }
                }
            }
            else
            {
                this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_PDFOUT;
                return false;
            }
            if (System.IO.File.Exists(pdfFile))
            {
                System.IO.File.Delete(pdfFile);
            }

            //　帳票出力ダイアログの監視を停止
            StopTimer();


            this.ErrorCode = PhotoAlbumErrorConst.ERR_NONE;

            return true;
        }

        private void OnTimerEvent(object sender, ElapsedEventArgs e)
        {

            Process[] findProcesses = null;

            // Ticks come every 100 ms and each miss raises the count by one. The 52nd tick, about
            // 5.2 seconds in, sees 51 and stops the watch without hiding anything.
            if (output_count > 50)
            {
                StopTimer();
                return;
            }

            // System.Timers.Timer raises Elapsed on a thread pool thread, so this runs while the
            // export call is still in progress. It looks for processes whose window title matches
            // the Resources.msg_Issued text.
            findProcesses = WindowUtility.GetProcessesByWindowTitle(Resources.msg_Issued);

            // 帳票出力ダイアログを非表示
            foreach (Process p in findProcesses)
            {
                // Hides the main window of every matching process rather than closing it.
                NativeMethods.ShowWindow(p.MainWindowHandle, NativeMethods.SW_HIDE);
            }


            // The watch stops after the first tick that finds any match, so a matching window that
            // appears later in the same export is not hidden.
            if (findProcesses.Length != 0)
            {
                StopTimer();
                return;
            }

            output_count++;

        }

        /// <summary>
        /// 印刷確認画面を非表示にするため監視タイマーを開始
        /// </summary>
        private void StartTimer()
        {
            // Does nothing before the first image call has created a timer; otherwise it restarts
            // the tick count from zero.
            if (this.output_timer != null)
            {
                this.output_count = 0;
                output_timer.Start();
            }
        }

        /// <summary>
        /// 監視タイマーを停止
        /// </summary>
        private void StopTimer()
        {
            if (this.output_timer != null)
            {
                output_timer.Stop();
            }
        }

        /// <summary>
        /// テンポラリフォルダにファイルをコピーする
        /// </summary>
        public String CopyTempFile(string file)
        {
            String name = "";
            try
            {
                GetTempReportFolder();
                // The copy gets a name from Path.GetRandomFileName, so the source extension is not
                // kept. It lives in the report temp folder, which DeleteTmpFolder removes.
                name = Path.Combine(TempReportFolder, Path.GetRandomFileName());
                File.Copy(file, name, true);
            }
            catch (System.Exception ex)
            {
                this.ErrorCode = PhotoAlbumErrorConst.ERR_PHOTOALBUMBOOK_TMP_FILE;
                // Any failure, including a missing source file, sets ERR_PHOTOALBUMBOOK_TMP_FILE
                // and returns an empty string.
                return "";
            }
            return name;
        }

        /// <summary>
        /// PhotoAlbumBookオブジェクトを取得する
        /// </summary>
        /// <param name="fileName">ファイルパス</param>
        /// <returns>PhotoAlbumBookオブジェクト</returns>
        public PhotoAlbumBook GetPhotoAlbumObj(String fileName,float dpi)
        {
            // Delegates to CreatePhotoAlbumCustom, which builds a new PhotoAlbumBook from the path
            // and dpi on every call.
            return CreatePhotoAlbumCustom(fileName, dpi);
        }

        /// <summary>
        /// PhotoAlbumBookオブジェクトを作成する
        /// </summary>
        /// <param name="fileName">ファイルパス</param>
        /// <returns>PhotoAlbumBookオブジェクト</returns>
        private PhotoAlbumBook CreatePhotoAlbumCustom(String fileName,float dpi)
        {
            return new PhotoAlbumBook(fileName, dpi);
        }

        /// <summary>
        /// レポート帳票サムネイル画像名の取得
        /// </summary>
        /// <param name="name">フォーム名</param>
        /// <returns>対応するイメージファイル名</returns>
        public String GetPhoAlbumThumnailName(String name)
        {
            String file = "";

            // Maps each of the four standard form names to its thumbnail file identifier; any
            // other name returns an empty string.
            switch (name)
            {
                case STANDARD_FORM1:
                    file = STANDARD_FILE1;
                    break;
                case STANDARD_FORM2:
                    file = STANDARD_FILE2;
                    break;
                case STANDARD_FORM3:
                    file = STANDARD_FILE3;
                    break;
                case STANDARD_FORM4:
                    file = "horizontal8Up";
                    break;
            }
            return file;
        }

        /// <summary>
        /// 標準フォーム名を変換する
        /// </summary>
        public void SetLayoutName()
        {
            // Rewrites LayoutType values equal to one of the four STANDARD_FILE identifiers into
            // the localized form names from Resources; other values are left as they are.
            foreach (DataRow row in PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows)
            {
                switch ((String)row["LayoutType"])
                {
                    case STANDARD_FILE1:
                        row["LayoutType"] = Resources.ReportLayoutType_StandardForm1;
                        break;
                    case STANDARD_FILE2:
                        row["LayoutType"] = Resources.ReportLayoutType_StandardForm2;
                        break;
                    case STANDARD_FILE3:
                        row["LayoutType"] = Resources.ReportLayoutType_StandardForm3;
                        break;
                    case STANDARD_FILE4:
                        row["LayoutType"] = Resources.ReportLayoutType_StandardForm4;
                        break;
                }
            }
            // Marks the rewritten rows as unchanged, so the renamed values become the table's
            // current state.
            PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.AcceptChanges();
        }

        /// <summary>
        /// Entry list shared by the XML methods below. It stays null until ReadPhotoAlbumBookXml
        /// succeeds or a caller assigns it.
        /// </summary>
        public PhotoAlbumBooksXml photoAlbumBooksXml { get; set; }

        public Boolean ReadPhotoAlbumBookXml()
        {
            // Returns false when the file is absent. PhotoAlbumDir must already be set, because
            // Path.Combine throws on a null path.
            if (File.Exists(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, PHOTO_ALBUM_BOOK_XML)))
            {
                FileStream rs = new FileStream(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, PHOTO_ALBUM_BOOK_XML), FileMode.Open);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PhotoAlbumBooksXml));
                    // If deserialization throws, false is returned and the previously loaded list
                    // is kept.
                    photoAlbumBooksXml = (PhotoAlbumBooksXml)serializer.Deserialize(rs);
                    foreach (PhotoAlbumBookXml cPhotoAlbumBookXml in photoAlbumBooksXml.photoAlbumBookList)
                    {
                        // Writes each loaded entry to the console as a trace.
                        Console.WriteLine(String.Format("fileName={0} reportSheet={1} coverSheet={2} ", cPhotoAlbumBookXml.FileName, cPhotoAlbumBookXml.ReportSheet, cPhotoAlbumBookXml.CoverSheet));
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return false;
                }
                finally
                {
                    // Closes the stream whether or not deserialization threw.
                    rs.Close();
                }
                return true;
            }
            else
            {
                return false;
            }




        }

        public Boolean WritePhotoAlbumBookXml()
        {

            // FileMode.Create replaces any existing index file on every write.
            FileStream ws = new FileStream(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, PHOTO_ALBUM_BOOK_XML), FileMode.Create);
            // Encoding.UTF8 writes a byte order mark before the XML.
            StreamWriter sw = new StreamWriter(ws, Encoding.UTF8);

            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the serializer from adding the default xsi
                // and xsd namespace declarations to the root element.
                ns.Add(string.Empty, string.Empty);
                XmlSerializer serializer = new XmlSerializer(typeof(PhotoAlbumBooksXml));
                serializer.Serialize(sw, photoAlbumBooksXml, ns);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            finally
            {
                // Flushes and closes the writer and the stream even after a serialization error,
                // in which case the method still returns false.
                sw.Flush();
                sw.Close();
                ws.Close();
            }
            return true;
        }

        public Boolean AddPhotoAlbumBookXml(string fileName, string reportSheet, string coverSheet)
        {
            PhotoAlbumBookXml photoAlbumBookXml = new PhotoAlbumBookXml();
            photoAlbumBookXml.FileName = fileName;
            photoAlbumBookXml.ReportSheet = reportSheet;
            photoAlbumBookXml.CoverSheet = coverSheet;
            // Builds an entry from the three values and defers to the overload, which rejects
            // duplicate file names.
            return AddPhotoAlbumBookXml(photoAlbumBookXml);
        }

        public Boolean AddPhotoAlbumBookXml(PhotoAlbumBookXml photoAlbumBookXml)
        {
            try
            {
                // The FileName match is exact and case-sensitive, and an entry whose name is
                // already present is not added and gives false. A missing list throws, which is
                // caught and also gives false. Changes stay in memory until
                // WritePhotoAlbumBookXml.
                if (photoAlbumBooksXml.photoAlbumBookList.FindIndex(x => x.FileName == photoAlbumBookXml.FileName) == -1)
                {
                    photoAlbumBooksXml.photoAlbumBookList.Add(photoAlbumBookXml);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }

        }

        public PhotoAlbumBookXml SearchPhotoAlbumBookXml(string fileName)
        {
            // Returns null when no entry has this exact FileName. Unlike Add and Delete it catches
            // nothing, so an unloaded list throws to the caller.
            return photoAlbumBooksXml.photoAlbumBookList.Find(x => x.FileName == fileName);
        }

        public Boolean DeletePhotoAlbumBookXml(string fileName)
        {
            try
            {
                // Matches on the name without its extension: deleting C:\Forms\Album.xlsx removes
                // the entry whose FileName is Album. Only the first match is removed, and the
                // change stays in memory until WritePhotoAlbumBookXml.
                PhotoAlbumBookXml photoAlbumBookXml = photoAlbumBooksXml.photoAlbumBookList.Find(x => x.FileName == Path.GetFileNameWithoutExtension(fileName));
                if (photoAlbumBookXml != null)
                {
                    photoAlbumBooksXml.photoAlbumBookList.Remove(photoAlbumBookXml);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }
    }
}
