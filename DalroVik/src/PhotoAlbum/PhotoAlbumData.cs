/*
 * Keeps one shared PhotoAlbumData instance that holds the template path, the manual paths, two
 * temporary folders and the last error code with its message. Thumbnails are built by exporting
 * worksheets to a temporary PDF through ExcelUtility and rendering that PDF to image files with
 * PDFtoBitmap. Each image is copied into memory, the files are deleted, and the bitmaps are stored
 * in the ThumbnailCustom column of the format or cover tables. While an export runs, a 100 ms
 * timer looks for a window whose title matches the msg_Issued resource, hides it and stops. The
 * class also builds PhotoAlbumCustom and PhotoAlbumCover objects, returned only when their format
 * analysis succeeds; SheetAnalysisResult is the serializable per-sheet analysis record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Data;

using BelvoZo;
using Utility;
using DalroVik;

namespace PhotoAlbum
{
    /// <summary>
    /// 台帳作成データクラス。シングルトンとして作成する
    /// </summary>
    internal class PhotoAlbumData : IDisposable
    {
        /// <summary>
        /// Disposedフラグ
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// シングルトンインスタンスを作る
        /// </summary>
        private static PhotoAlbumData instance;

        public const string COVER = "Cover_";

        public const string COVER_NONE = "なし";

        /// <summary>
        /// 出力待ちタイマー
        /// </summary>
        private System.Timers.Timer output_timer;

        /// <summary>
        /// 出力待ちカウント
        /// </summary>
        private int output_count;

        /// <summary>
        /// Disposeメソッドを明示的に呼ばれた時、リソースを開放する
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) deletes the temporary folders; the finalizer is then suppressed
            // because it has nothing left to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) の実装
        /// </summary>
        /// <param name="disposing">
        /// Disposeメソッドを明示的に呼ばれた時、true
        /// ファイナライザからの場合、false
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // すでに破棄されている場合は、処理しない
            if (disposed)
            {
                // A second call does nothing, so the folders are deleted at most once.
                return;
            }

            // 明示的にDisposeメソッドを呼ばれた時はマネージリソースとアンマネージリソースを解放する
            // ファイナライザの場合、マネージリソースはすでに解放されているので、マネージリソースを触らない
            if (disposing)
            {
                // マネージリソースを解放する
                DeleteTmpFolder();
            }

            // From the finalizer path disposing is false, so the folders are left in place and
            // only the flag is set.
            disposed = true;
        }

        /// <summary>
        /// シングルトン設計でのインスタンスの取得
        /// </summary>
        public static PhotoAlbumData Instance
        {
            get
            {
                // The instance is created on first access and reused afterwards; the constructor
                // is private, so this property is the only way to obtain one.
                if (instance == null)
                    instance = new PhotoAlbumData();
                return instance;
            }
        }


        /// <summary>
        /// 書式データ
        /// </summary>
        public string Template
        {
            get;
            set;
        }

        /// <summary>
        /// 書式情報保存一時ファイル
        /// </summary>
        protected string TempReportFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Work folder passed to the PDF renderer; like TempReportFolder, it is created on demand
        /// and removed by DeleteTmpFolder.
        /// </summary>
        protected string TempWorkFolder
        {
            get;
            set;
        }

        /// <summary>
        /// マニュアルファイルパス
        /// </summary>
        public string Manual
        {
            get;
            set;
        }

        public string Manual2
        {
            get;
            set;
        }

        /// <summary>
        /// Passed as the width argument of every PDFtoBMPFile call in this class.
        /// </summary>
        int bmp_width = 1024;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        PhotoAlbumData()
        {
            // Both manual paths point at files beside the executable.
            Manual = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "ReportManual.pdf");
            Manual2 = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "ReportManual2.pdf");
            // Both work folders sit under the user's temp path; they are created only when
            // GetTempReportFolder or GetTempWorkFolder is called.
            TempReportFolder = Path.Combine(Path.GetTempPath(), "AlravioGUI\\Report");
            TempWorkFolder = Path.Combine(Path.GetTempPath(), "AlravioGUI\\PreView");
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PhotoAlbumData()
        {
            // Passes false, so DeleteTmpFolder is not run from the finalizer.
            Dispose(false);
        }

        /// <summary>
        /// エラーコードのプロパティ
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                errorCode = value;
                // The message is looked up in ErrorMessageList by code, so only codes present
                // there may be assigned; this class assigns 0, 1, 3, 4, 5 and 6.
                Instance.ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[errorCode];
            }
        }
        
        /// <summary>
        /// エラーコード
        /// </summary>
        private int errorCode;
        
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// 一時ファイルの作業用フォルダのパスを取得する
        /// </summary>
        public string GetTempReportFolder()
        {
            try
            {
                // Creates the folder when it is missing; if that fails, error 1 is set and an
                // empty string is returned instead of the path.
                if (!Directory.Exists(TempReportFolder))
                {
                    Directory.CreateDirectory(TempReportFolder);
                }
            }
            catch (Exception)
            {
                ErrorCode = 1;
                return "";
            }

            return TempReportFolder;
        }

        /// <summary>
        /// 一時ファイルの作業用フォルダのパスを取得する
        /// </summary>
        public string GetTempWorkFolder()
        {
            try
            {
                // Same as GetTempReportFolder, for the preview work folder.
                if (!Directory.Exists(TempWorkFolder))
                {
                    Directory.CreateDirectory(TempWorkFolder);
                }
            }
            catch (Exception)
            {
                ErrorCode = 1;
                return "";
            }

            return TempWorkFolder;
        }

        /// <summary>
        /// 一時ファイルの作業用フォルダを削除する
        /// </summary>
        public void DeleteTmpFolder()
        {
            // Deletes recursively with all contents; exceptions from Directory.Delete are not
            // caught here, and Dispose(true) calls this method.
            if (Directory.Exists(TempReportFolder))
            {
                Directory.Delete(TempReportFolder, true);
            }

            if (Directory.Exists(TempWorkFolder))
            {
                Directory.Delete(TempWorkFolder, true);
            }
        }

        /// <summary>
        /// レイアウト名称を修正する
        /// </summary>
        public void SetLayoutName()
        {
            // Four built-in sheet names get caption strings from the resources; any other sheet
            // shows its own SheetName as its LayoutType.
            foreach (System.Data.DataRow format in PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows)
            {
                switch ((string)format["SheetName"])
                {
                    case "Vertical3Left":
                        format["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm1;
                        break;
                    case "Vertical3Right":
                        format["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm2;
                        break;
                    case "Vertical6Up":
                        format["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm3;
                        break;
                    case "Horizontal8Up":
                        format["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm4;
                        break;
                    default:
                        format["LayoutType"] = format["SheetName"];
                        break;
                }
            }
            // Commits the edits so the rows no longer count as modified.
            PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
        }

        /// <summary>
        /// 選択書式のサムネイル画像作成
        /// </summary>
        /// <returns>true:正常 false:異常</returns>
        public bool CreateSheetImage(string fileName, List<string> sheetNames, ref Dictionary<string, System.Drawing.Bitmap> bmpMap)
        {
            // 一時作業再フォルダ取得
            GetTempReportFolder();
            // The return values are ignored; the folder properties are used directly below.
            GetTempWorkFolder();

            // キャプチャリング待ちタイマー起動
            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerEvent);
            // Starting the timer before the export makes OnTimerEvent poll every 100 ms while the
            // PDFs are produced.
            StartTimer();

            // 一時系PDFファイル名
            string tmpPdfName = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));


            // 書式毎にBitmapをCreateして返す
            bmpMap.Clear();
            // The same PDF path is reused for every sheet (Book.xlsx gives Book.pdf in the report
            // folder), and the finally block deletes it after each sheet so the next export starts
            // without it.
            foreach (var sheetName in sheetNames)
            {
                // A failed export sets error 4 and stops at once; bitmaps already made for earlier
                // sheets stay in bmpMap.
                if (ExcelUtility.OutputPdf(fileName, sheetName, tmpPdfName) == false)
                {
                    // 一時ファイルPDF作成失敗
                    ErrorCode = 4;
                    return false;
                }

                try
                {
                    // 画像作成
                    List<string> imageNames = new List<string>();
                    // Only page 1 of each sheet is rendered, at 96.0 and width bmp_width.
                    imageNames = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(tmpPdfName, 1, TempReportFolder, 96.0, bmp_width, PPMReader.PpmColorMode.pcmColor, TempWorkFolder, Class_info.xpdfDir, false);
                    if (imageNames.Count > 0)
                    {
                        System.Drawing.Bitmap bitmap;
                        using (FileStream fileStream = new FileStream(imageNames[0], FileMode.Open, FileAccess.Read))
                        using (System.Drawing.Image image = System.Drawing.Bitmap.FromStream(fileStream))
                        {
                            // The image is copied into a new Bitmap before the stream closes, so
                            // the file can be deleted right after.
                            bitmap = new System.Drawing.Bitmap(image);
                        }
                        // Keyed by sheet name, so a repeated name keeps only the last bitmap.
                        bmpMap[sheetName] = bitmap;
                        // All rendered files are removed, not only the first one that was used.
                        foreach (var imageName in imageNames)
                        {
                            if (File.Exists(imageName))
                            {
                                File.Delete(imageName);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any rendering or loading failure sets error 5 and returns false.
                    ErrorCode = 5;
                    return false;
                }
                finally
                {
                    if (File.Exists(tmpPdfName))
                    {
                        File.Delete(tmpPdfName);
                    }
                }
            }
            //一時ファイルPDF削除
            if (File.Exists(tmpPdfName))
            {
                File.Delete(tmpPdfName);
            }

            // キャプチャリング待ちタイマー終了
            StopTimer();

            // 正常終了
            ErrorCode = 0;
            // ErrorCode 0 marks success and is set only after every sheet has been converted.
            return true;
        }


        /// <summary>
        /// テンプレートフォーマット変更時はサムネイル更新
        /// </summary>
        /// <returns></returns>
        public bool CreateFormatImage()
        {
            // Collects every sheet name in the format table, so every thumbnail in it is
            // regenerated.
            List<string> includeSheet = new List<string>();

            foreach (System.Data.DataRow format in PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows)
            {
                includeSheet.Add((string)format["SheetName"]);
            }
            // 書式ごとにサムネイル生成
            Dictionary<string, System.Drawing.Bitmap> bmpMap = new Dictionary<string, System.Drawing.Bitmap>();

            // 写真台帳サムネイル書式のDataRowのそれぞれのシートを印刷してサムネイル作成する
            if (CreateSheetImage(Template, includeSheet, ref bmpMap))
            {
                foreach (System.Data.DataRow format in PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows)
                {
                    foreach (var item in bmpMap)
                    {
                        // Rows are matched by SheetName; a row with no bitmap in bmpMap keeps its
                        // old thumbnail.
                        if ((string)format["SheetName"] == item.Key)
                        {
                            format["ThumbnailCustom"] = item.Value;
                        }
                    }
                }
                PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
            }
            // Returns true whether or not CreateSheetImage succeeded; a failure shows only in
            // ErrorCode.
            return true;
        }

        /// <summary>
        /// 追加書式のイメージを更新
        /// </summary>
        /// <returns></returns>
        public bool CreateAddFormatImage()
        {
            //ユーザー追加書式のサムネイル取得
            System.Data.DataRow[] customFormats 
                = PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.AsEnumerable()
                .Select(row => new
                    {
                        row = row,
                        coulumnMountingType = row.Field<PhotoAlbumFormatMountingType>("MountingType"),
                    })
                .Where(a => a.coulumnMountingType == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
                .Select(a => a.row).ToArray();
            if (customFormats != null)
            {
                // 書式ごとにサムネイル生成
                List<string> makeImageSheetName = new List<string>();
                // Of the user-added formats, only those without a thumbnail are queued for
                // rendering.
                foreach (System.Data.DataRow format in customFormats)
                {
                    System.Drawing.Bitmap thumbnailCustom = null;
                    try
                    {
                        // A cell holding DBNull or a value that is not a Bitmap makes the cast
                        // throw; the empty catch leaves null, so that sheet is queued for a new
                        // thumbnail.
                        thumbnailCustom = (System.Drawing.Bitmap)format["ThumbnailCustom"];
                    }
                    catch
                    {
                    }

                    if (thumbnailCustom == null)
                    {
                        makeImageSheetName.Add((string)format["SheetName"]);
                    }
                }
                Dictionary<string, System.Drawing.Bitmap> bmpMap = new Dictionary<string, System.Drawing.Bitmap>();
                // 写真台帳サムネイル書式のDataRowのそれぞれのシートを印刷してサムネイル作成する
                if (CreateSheetImage(Template, makeImageSheetName, ref bmpMap))
                {
                    // Only the user-added rows are updated, matched by SheetName against the new
                    // bitmaps.
                    foreach (System.Data.DataRow format in customFormats)
                    {
                        foreach (var item in bmpMap)
                        {
                            if ((string)format["SheetName"] == item.Key)
                            {
                                format["ThumbnailCustom"] = item.Value;
                            }
                        }
                    }
                    PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
                }
            }
            // Returns true whatever happened during rendering, like CreateFormatImage.
            return true;
        }

        /// <summary>
        /// 表紙書式サムネイル画像作成
        /// </summary>
        /// <returns>true:正常 false:異常</returns>
        public bool CreateCoverImage()
        {
            //サムネイルが未作成の表紙書式一覧を生成
            List<string> makeImageSheetName = new List<string>();
            // Same scheme as CreateAddFormatImage, but over every row of the cover table.
            foreach (System.Data.DataRow format in PhotoAlbumFormatManagement.Instance.photoAlbumCoverTable.Rows)
            {
                System.Drawing.Bitmap thumbnailCustom = null;
                try
                {
                    thumbnailCustom = (System.Drawing.Bitmap)format["ThumbnailCustom"];
                }
                catch
                {
                }

                if (thumbnailCustom == null)
                {
                    makeImageSheetName.Add((string)format["SheetName"]);
                }
            }
            Dictionary<string, System.Drawing.Bitmap> bmpMap = new Dictionary<string, System.Drawing.Bitmap>();
            // 写真台帳サムネイル書式のDataRowのそれぞれのシートを印刷してサムネイル作成する
            if (CreateSheetImage(Template, makeImageSheetName, ref bmpMap))
            {
                foreach (System.Data.DataRow format in PhotoAlbumFormatManagement.Instance.photoAlbumCoverTable.Rows)
                {
                    foreach (var item in bmpMap)
                    {
                        if ((string)format["SheetName"] == item.Key)
                        {
                            format["ThumbnailCustom"] = item.Value;
                        }
                    }
                }
                PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
            }
            return true;
        }

        /// <summary>
        /// 選択書式のサムネイル画像作成
        /// </summary>
        /// <returns>true:正常 false:異常</returns>
        public bool CreateSheetImageAllPage(string fileName, string sheetName, ref SortedList<int, System.Drawing.Bitmap> bmpMap)
        {
            // 一時作業再フォルダ取得
            GetTempReportFolder();
            GetTempWorkFolder();

            // キャプチャリング待ちタイマー起動
            output_timer = new System.Timers.Timer();
            output_timer.Enabled = true;
            output_timer.AutoReset = true;
            output_timer.Interval = 100;
            output_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerEvent);
            // Same timer setup as CreateSheetImage, so the window search also runs while this
            // export takes place.
            StartTimer();

            // 一時系PDFファイル名
            string tmpPdfName = Path.Combine(TempReportFolder, Path.ChangeExtension(Path.GetFileName(fileName), "pdf"));


            // 書式毎にBitmapをCreateして返す
            if (ExcelUtility.OutputPdf(fileName, sheetName, tmpPdfName) == false)
            {
                // 一時ファイルPDF作成失敗
                ErrorCode = 4;
                // A failed export sets error 4 and returns before bmpMap is cleared, so the
                // caller's earlier entries remain.
                return false;
            }

            bmpMap.Clear();
            try
            {
                int pages = -1;
                var pdfInfo = new PPMReader.PdfInfo();
                pdfInfo.OwnerPassword = "";
                pdfInfo.UserPassword = "";
                pdfInfo.XpdfPath = Class_info.xpdfDir;
                // The PDF information is read to learn the page count, with both passwords empty;
                // if that fails, error 6 is set.
                if (!pdfInfo.ReadInfo(tmpPdfName, 1))
                {
                    ErrorCode = 6;
                    return false;
                }

                pages = pdfInfo.Pages;
                // 画像作成
                List<string> imageNames = new List<string>();
                // Every page is rendered, so the list holds one file per page in order.
                imageNames = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(tmpPdfName, pages, TempReportFolder, 96.0, bmp_width, PPMReader.PpmColorMode.pcmColor, TempWorkFolder, Class_info.xpdfDir, true);
                for (int page = 0; page < imageNames.Count; page++)
                {
                    System.Drawing.Bitmap bitmap;
                    using (FileStream fileStream = new FileStream(imageNames[page], FileMode.Open, FileAccess.Read))
                    using (System.Drawing.Image image = System.Drawing.Bitmap.FromStream(fileStream))
                    {
                        bitmap = new System.Drawing.Bitmap(image);
                    }
                    // Keys are page indexes counted from 0, so the first page is bmpMap[0].
                    bmpMap[page] = bitmap;
                    if (File.Exists(imageNames[page]))
                    {
                        File.Delete(imageNames[page]);
                    }
                }
            }
            catch (Exception)
            {
                // Any rendering or loading failure sets error 5; the finally block still removes
                // the temporary PDF.
                ErrorCode = 5;
                return false;
            }
            finally
            {
                if (File.Exists(tmpPdfName))
                {
                    File.Delete(tmpPdfName);
                }
            }
            //一時ファイルPDF削除
            if (File.Exists(tmpPdfName))
            {
                File.Delete(tmpPdfName);
            }

            // キャプチャリング待ちタイマー終了
            StopTimer();

            // 正常終了
            ErrorCode = 0;
            return true;
        }

        /// <summary>
        /// Excel出力待ち
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Excel出力中Form探す
            System.Diagnostics.Process[] issued = null;

            // 5秒たっても終わらない場合終了
            if (this.output_count > 50)
            {
                // Ticks come every 100 ms, so once output_count passes 50 (about 5 seconds) the
                // timer stops without having found a window.
                StopTimer();
                return;
            }

            // Finds processes by the window title held in the msg_Issued resource and hides the
            // main window of each one.
            issued = WindowUtility.GetProcessesByWindowTitle(DalroVik.Properties.Resources.msg_Issued);
            foreach (var p in issued)
            {
                NativeMethods.ShowWindow(p.MainWindowHandle, NativeMethods.SW_HIDE);
            }

            if (issued.Length != 0)
            {
                // Polling ends as soon as a match has been hidden; otherwise the tick count goes
                // up by one.
                StopTimer();
                return;
            }

            output_count++;
        }

        /// <summary>
        /// 出力待ちタイマー　開始
        /// </summary>
        private void StartTimer()
        {
            if (output_timer != null)
            {
                // The tick count is reset so that each export gets its own 5-second limit.
                output_count = 0;
                output_timer.Start();
            }
        }

        /// <summary>
        /// 出力待ちタイマー　終了
        /// </summary>
        private void StopTimer()
        {
            // The null check lets StopTimer be called before any timer has been created.
            if (output_timer != null)
            {
                output_timer.Stop();
            }
        }

        /// <summary>
        /// 書式情報をワンファイル化する
        /// </summary>
        /// <returns></returns>
        public string CopyTempFile(string file)
        {
            string format = "";
            try
            {
                GetTempReportFolder();

                // A random file name in the report folder keeps copies apart, and an existing file
                // of that name is overwritten.
                format = Path.Combine(TempReportFolder, Path.GetRandomFileName());
                File.Copy(file, format, true);
            }
            catch (Exception)
            {
                // Any copy failure, including a missing source file, sets error 3 and returns an
                // empty string.
                ErrorCode = 3;
                return "";
            }

            return format;
        }

        /// <summary>
        /// 台帳オブジェクトを取得
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public PhotoAlbumBase GetPhotoAlbumObj(string sheetName, float dpi)
        {
            // Every sheet is handled as a custom album; the result is null when format analysis
            // fails.
            return CreatePhotoAlbumCustom(sheetName, dpi);
        }

        /// <summary>
        /// カスタム台帳オブジェクトを取得（書式定義あり）
        /// </summary>
        /// <returns></returns>
        private PhotoAlbumCustom CreatePhotoAlbumCustom(string sheetName, float dpi)
        {
            PhotoAlbumCustom pac = new PhotoAlbumCustom(Template, sheetName, dpi);
            // Dpi is set on the format checker before FormatAnalysis runs.
            pac.photoAlbumCheckFormat.Dpi = dpi;
            // The same Template path is used as both the base workbook and the analysis source.
            if (!pac.FormatAnalysis(Template, sheetName))
            {
                return null;
            }

            return pac;
        }
        /// <summary>
        /// Returns a PhotoAlbumCover built the same way, or null if analysis of that sheet fails.
        /// </summary>
        public PhotoAlbumBase GetCoverObj(string sheetName, float dpi)
        {
            return CreateCover(sheetName, dpi);
        }

        /// <summary>
        /// 表紙オブジェクトを取得（書式定義あり）
        /// </summary>
        /// <returns></returns>
        private PhotoAlbumCover CreateCover(string sheetName, float dpi)
        {
            PhotoAlbumCover pac = new PhotoAlbumCover(Template, sheetName, dpi);
            pac.photoAlbumCheckFormat.Dpi = dpi;
            if (!pac.FormatAnalysis(Template, sheetName))
            {
                return null;
            }

            return pac;
        }
    }

    /// <summary>
    /// 写真台帳書式解析結果エラーのみ出力
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SheetAnalysisResult
    {
        /// <summary>
        /// 台帳作成枚数
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int PageNo { get; set; }

        /// <summary>
        /// シート名
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SheetName { get; set; }

        /// <summary>
        /// エラーコード
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private int errorCode;

        /// <summary>
        /// エラーコード
        /// </summary>
        public int ErrorCode
        {
            // The errorCode field itself is a DataMember; on deserialization it is set directly,
            // so the setter below does not run and ErrorMessage comes back as its own member.
            get { return errorCode; }
            set
            {
                errorCode = value;
                // Setting ErrorCode also looks up its message, so the code must be present in
                // ErrorMessageList.
                ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[errorCode];
            }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// エラーのあったキーワード
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ErrorKeyword { get; set; }

        /// <summary>
        /// エラーのあったキーワードの表示順
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int ErrorIndex { get; set; }

        /// <summary>
        /// 書式情報の幅
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int ColumnIndexMax { get; set; }

        /// <summary>
        /// 書式情報の長さ
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int RowIndexMax { get; set; }

        /// <summary>
        /// AlravioKarte名
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// 1ページの高さ
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int RowIndexMax1Page { get; set; }

        /// <summary>
        /// 各セルの幅
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public SortedDictionary<int, double> ColumnWidth = new SortedDictionary<int, double>();

        /// <summary>
        /// 各セルの幅(保存用)
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public SortedDictionary<int, double> ColumnWidthStr = new SortedDictionary<int, double>();

        /// <summary>
        /// 各セルの高さ
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public SortedDictionary<int, double> RowHeight = new SortedDictionary<int, double>();


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SheetAnalysisResult()
        {
        }
    }
}
