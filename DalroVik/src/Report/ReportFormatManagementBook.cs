/*
 * Keeps one shared table of photo-album report layouts, filled from the .xlsx workbooks in a
 * directory, and lets callers add and remove user layouts at run time. CreateFormatTable matches
 * each workbook to its XML entry in ReportBookModel and analyses its sheets with
 * PhotoAlbumCheckFormatBook. It builds rows in a work table, then copies the user-added rows
 * followed by the DrawingLeft and DrawingRight standard rows into the shared table. AddFormat and
 * DeleteFormat change the file on disk, the XML entry and the table row together, and both find
 * rows by LayoutType, the primary key that SetFormatTable defines. Failures come back as a false
 * result, sometimes with ErrorCode and ErrorMessage set on the singleton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data;
using PhotoAlbum;

namespace Report
{
    /// <summary>
    /// 帳票レイアウト管理クラス
    /// </summary>
    public class ReportFormatManagementBook
        : IDisposable
    {
        /// <summary>
        /// オブジェクト破棄フラグ
        /// </summary>
        private bool disposed;

        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static ReportFormatManagementBook instance;
        
        /// <summary>
        /// 写真台帳フォーマットテーブル名
        /// </summary>
        public const string photoAlbumFormatTableName = "format";

        /// <summary>
        /// 写真台帳フォーマットデータテーブル
        /// </summary>
        public DataTable photoAlbumFormatTable = new DataTable(photoAlbumFormatTableName);

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ReportFormatManagementBook()
        {
            // Runs from the finalizer with disposing false; Dispose(bool) only sets the flag, so
            // nothing else happens on this path.
            this.Dispose(false);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public void Dispose()
        {
            // Marks the object disposed and then stops the finalizer from running again for it.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            // Repeated calls return here, so the flag is set once; neither the format table nor
            // the static instance reference is touched.
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        private int errorCode;

        /// <summary>
        /// エラーコード
        /// </summary>
        public int ErrorCode
        {
            get { return this.errorCode; }
            set
            {
                this.errorCode = value;
                // The code is used as an index into ErrorMessageList, so it must be a valid entry
                // there; the message is written through Instance, which is this same object
                // because the private constructor is only called from Instance.
                ReportFormatManagementBook.Instance.ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[this.errorCode];
            }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 画像解像度(/inch)
        /// </summary>
        public float Dpi { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ReportFormatManagementBook()
        {
            // The columns and primary key are defined once, here; CreateFormatTable later clears
            // only the rows, so the schema stays for the life of the singleton.
            this.SetFormatTable(this.photoAlbumFormatTable);
        }

        /// <summary>
        /// 本クラスのシングルトンインスタンスを取得します。
        /// </summary>
        public static ReportFormatManagementBook Instance
        {
            get
            {
                // The first access builds the object and its empty table schema, and every later
                // access returns that same object.
                if (instance == null)
                {
                    instance = new ReportFormatManagementBook();
                }
                return instance;
            }
        }

        #region 公開メソッド

        /// <summary>
        /// レイアウト情報管理ファイルを読み込み
        /// テンプレート情報保持領域にロードする。
        /// </summary>
        public bool CreateFormatTable(string dir)
        {
            // Stays true unless a workbook fails its format check; an exception skips this and
            // returns false directly.
            Boolean ret = true;
            try
            {
                // Setting NONE also resets ErrorMessage through the ErrorCode setter, so a message
                // from an earlier call does not remain.
                this.ErrorCode = (int)PhotoAlbumErrorConst.Errors.NONE;
                // Rows are removed but the columns and key remain; if an exception happens later,
                // the shared table stays empty or only partly refilled.
                this.photoAlbumFormatTable.Clear();

                // テーブル
                DataTable formatTableWork = new DataTable(photoAlbumFormatTableName);
                // The work table gets the same columns and LayoutType key, so rows can be copied
                // field by field into the shared table afterwards.
                SetFormatTable(formatTableWork);

                // Only the top level of the directory is listed; subdirectories are not searched.
                string[] files = Directory.GetFiles(dir);
                foreach (string file in files)
                {
                    // Trimming and lower-casing let a name such as "Plan.XLSX" match ".xlsx"; all
                    // other extensions are ignored.
                    string extension = Path.GetExtension(file).Trim().ToLower();
                    string fileName = Path.GetFileNameWithoutExtension(file);

                    // レポートシートエクセルのみ情報を抜き取り
                    if (extension == ".xlsx")
                    {
                        // The XML entry is looked up by the file name without its extension, which
                        // also becomes the row's LayoutType.
                        XmlModel.ReportBookXml xml = ReportBookModel.Instance.SearchReportBookXml(fileName);
                        if (xml != null)
                        {
                            PhotoAlbumCheckFormatBook checkFormat = new PhotoAlbumCheckFormatBook();
                            List<SheetAnalysisResultBook> sheetAnalysisResultList = new List<SheetAnalysisResultBook>();
                            // The checker uses this instance's Dpi, so Dpi must be set before this
                            // method is called.
                            checkFormat.Dpi = this.Dpi;
                            // 解析
                            if (!checkFormat.CheckFormat(file, xml.ReportSheet, xml.CoverSheet, ref sheetAnalysisResultList, false))
                            {
                                // A failed workbook records its code and message and sets the
                                // result to false, but the loop goes on with the other files; a
                                // later failure overwrites these values.
                                this.ErrorCode = checkFormat.ErrorCode;
                                this.ErrorMessage = checkFormat.ErrorMessage;
                                ret = false;
                            }
                            // A row is only built when the checker reports NONE, so a failed
                            // workbook adds nothing to the table.
                            if (checkFormat.ErrorCode == (int)PhotoAlbumErrorConst.Errors.NONE)
                            {
                                // The sheet name is compared case-insensitively, so "Report" in
                                // the XML matches a sheet named "REPORT".
                                SheetAnalysisResultBook reportSheetAnalysisResult
                                    = sheetAnalysisResultList.Find(delegate(SheetAnalysisResultBook x)
                                { return string.Compare(x.SheetName, xml.ReportSheet, true) == 0; });

                                if (reportSheetAnalysisResult != null)
                                {
                                    PhotoAlbumFormatMountingType mountingType;
                                    string thumbnailStandard;
                                    // Names in StandardFile become standard layouts with a
                                    // thumbnail name from PhotoAlbumBookModel; any other name is a
                                    // user layout with an empty thumbnail name.
                                    if (ReportBookModel.StandardFile.Contains(fileName))
                                    {
                                        mountingType = PhotoAlbumFormatMountingType.TYPE_STANDARD;
                                        thumbnailStandard = PhotoAlbumBookModel.Instance.GetPhoAlbumThumnailName(fileName);
                                    }
                                    else
                                    {
                                        mountingType = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                                        thumbnailStandard = "";
                                    }

                                    DataRow row = formatTableWork.NewRow();
                                    row["FileName"] = file;
                                    row["ReportSheet"] = xml.ReportSheet;
                                    row["CoverSheet"] = xml.CoverSheet;
                                    row["LayoutType"] = fileName;
                                    row["MountingType"] = mountingType;
                                    row["ThumbnailStandard"] = thumbnailStandard;
                                    // Assigning null to a DataRow column stores DBNull; AddFormat
                                    // fills the custom thumbnails later.
                                    row["ThumbnailCustom"] = null;
                                    row["ThumbnailCustomCover"] = null;
                                    row["ReportAnalysisResult"] = reportSheetAnalysisResult;
                                    row["CoverAnalysisResult"] = null;

                                    SheetAnalysisResultBook coverSheetAnalysisResult
                                        = sheetAnalysisResultList.Find(delegate(SheetAnalysisResultBook x)
                                    { return string.Compare(x.SheetName, xml.CoverSheet, true) == 0; });

                                    // The cover result is optional here; the row is added whether
                                    // or not the cover sheet was found.
                                    if (coverSheetAnalysisResult != null)
                                    {
                                        row["CoverAnalysisResult"] = coverSheetAnalysisResult;
                                    }

                                    formatTableWork.Rows.Add(row);
                                }
                                else
                                {
                                    // With no report sheet, a row is still added as a user layout
                                    // when the cover sheet exists; if neither sheet is found, the
                                    // workbook adds no row.
                                    SheetAnalysisResultBook coverSheetAnalysisResult
                                        = sheetAnalysisResultList.Find(delegate(SheetAnalysisResultBook x)
                                    { return string.Compare(x.SheetName, xml.CoverSheet, true) == 0; });

                                    if (coverSheetAnalysisResult != null)
                                    {
                                        DataRow row = formatTableWork.NewRow();
                                        row["FileName"] = file;
                                        row["ReportSheet"] = xml.ReportSheet;
                                        row["CoverSheet"] = xml.CoverSheet;
                                        row["LayoutType"] = fileName;
                                        row["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                                        row["ThumbnailStandard"] = "";
                                        row["ThumbnailCustom"] = null;
                                        row["ThumbnailCustomCover"] = null;
                                        row["ReportAnalysisResult"] = null;
                                        row["CoverAnalysisResult"] = coverSheetAnalysisResult;

                                        formatTableWork.Rows.Add(row);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An .xlsx file with no matching XML entry is deleted from the
                            // directory, not just skipped.
                            File.Delete(file);
                        }
                    }
                }
                // Commits the added rows so the work table holds them as unchanged before they are
                // copied.
                formatTableWork.AcceptChanges();

                // ユーザ追加
                for (int i = formatTableWork.Rows.Count - 1; i >= 0; i--)
                {
                    // Standard rows are skipped here; only the two named below are copied later,
                    // so any other standard layout does not reach the shared table.
                    if ((PhotoAlbumFormatMountingType)formatTableWork.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
                    {
                        DataRow row = this.photoAlbumFormatTable.NewRow();
                        row["FileName"] = formatTableWork.Rows[i]["FileName"];
                        row["ReportSheet"] = formatTableWork.Rows[i]["ReportSheet"];
                        row["CoverSheet"] = formatTableWork.Rows[i]["CoverSheet"];
                        row["LayoutType"] = formatTableWork.Rows[i]["LayoutType"];
                        row["MountingType"] = formatTableWork.Rows[i]["MountingType"];
                        row["ThumbnailStandard"] = formatTableWork.Rows[i]["ThumbnailStandard"];
                        row["ThumbnailCustom"] = formatTableWork.Rows[i]["ThumbnailCustom"];
                        row["ThumbnailCustomCover"] = formatTableWork.Rows[i]["ThumbnailCustomCover"];
                        row["ReportAnalysisResult"] = formatTableWork.Rows[i]["ReportAnalysisResult"];
                        row["CoverAnalysisResult"] = formatTableWork.Rows[i]["CoverAnalysisResult"];
                        this.photoAlbumFormatTable.Rows.Add(row);
                    }
                }

                // 規定 右写真
                for (int i = 0; i < formatTableWork.Rows.Count; i++)
                {
                    // The first standard row whose LayoutType equals "DrawingLeft" exactly
                    // (case-sensitive) goes after all user rows, and the break stops the search at
                    // that match.
                    if ((PhotoAlbumFormatMountingType)formatTableWork.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_STANDARD
                        && (string)formatTableWork.Rows[i]["LayoutType"] == "DrawingLeft")
                    {
                        DataRow DrawingLeftrow = this.photoAlbumFormatTable.NewRow();
                        DrawingLeftrow["FileName"] = formatTableWork.Rows[i]["FileName"];
                        DrawingLeftrow["ReportSheet"] = formatTableWork.Rows[i]["ReportSheet"];
                        DrawingLeftrow["CoverSheet"] = formatTableWork.Rows[i]["CoverSheet"];
                        DrawingLeftrow["LayoutType"] = formatTableWork.Rows[i]["LayoutType"];
                        DrawingLeftrow["MountingType"] = formatTableWork.Rows[i]["MountingType"];
                        DrawingLeftrow["ThumbnailStandard"] = formatTableWork.Rows[i]["ThumbnailStandard"];
                        DrawingLeftrow["ThumbnailCustom"] = formatTableWork.Rows[i]["ThumbnailCustom"];
                        DrawingLeftrow["ThumbnailCustomCover"] = formatTableWork.Rows[i]["ThumbnailCustomCover"];
                        DrawingLeftrow["ReportAnalysisResult"] = formatTableWork.Rows[i]["ReportAnalysisResult"];
                        DrawingLeftrow["CoverAnalysisResult"] = formatTableWork.Rows[i]["CoverAnalysisResult"];
                        this.photoAlbumFormatTable.Rows.Add(DrawingLeftrow);
                        break;
                    }
                }

                // 規定 左写真
                for (int i = 0; i < formatTableWork.Rows.Count; i++)
                {
                    // Added after DrawingLeft, so the final order is user layouts, then
                    // DrawingLeft, then DrawingRight.
                    if ((PhotoAlbumFormatMountingType)formatTableWork.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_STANDARD
                        && (string)formatTableWork.Rows[i]["LayoutType"] == "DrawingRight")
                    {
                        DataRow DrawingRightrow = this.photoAlbumFormatTable.NewRow();
                        DrawingRightrow["FileName"] = formatTableWork.Rows[i]["FileName"];
                        DrawingRightrow["ReportSheet"] = formatTableWork.Rows[i]["ReportSheet"];
                        DrawingRightrow["CoverSheet"] = formatTableWork.Rows[i]["CoverSheet"];
                        DrawingRightrow["LayoutType"] = formatTableWork.Rows[i]["LayoutType"];
                        DrawingRightrow["MountingType"] = formatTableWork.Rows[i]["MountingType"];
                        DrawingRightrow["ThumbnailStandard"] = formatTableWork.Rows[i]["ThumbnailStandard"];
                        DrawingRightrow["ThumbnailCustom"] = formatTableWork.Rows[i]["ThumbnailCustom"];
                        DrawingRightrow["ThumbnailCustomCover"] = formatTableWork.Rows[i]["ThumbnailCustomCover"];
                        DrawingRightrow["ReportAnalysisResult"] = formatTableWork.Rows[i]["ReportAnalysisResult"];
                        DrawingRightrow["CoverAnalysisResult"] = formatTableWork.Rows[i]["CoverAnalysisResult"];
                        this.photoAlbumFormatTable.Rows.Add(DrawingRightrow);
                        break;
                    }
                }

                // Commits the rebuilt table so every row is in the unchanged state.
                this.photoAlbumFormatTable.AcceptChanges();
            }
            catch (Exception e)
            {
                // The exception text only goes to the console; ErrorCode is not changed, and false
                // is returned whatever ret held.
                System.Console.WriteLine(e.Message);
                return false;
            }
            return ret;
        }

        /// <summary>
        /// 外部レイアウトを追加
        /// </summary>
        /// <param name="file"></param>
        /// <param name="formName"></param>
        /// <param name="reportSheet"></param>
        /// <param name="coverSheet"></param>
        /// <param name="reportAnalysis"></param>
        /// <param name="coverAnalysis"></param>
        /// <returns></returns>
        public bool AddFormat(string file, string formName, string reportSheet, SheetAnalysisResultBook reportAnalysis, 
            string coverSheet, SheetAnalysisResultBook coverAnalysis)
        {
            Boolean ret = true;
            // The source extension is kept; for example, "C:\in\site.xlsx" with formName "Bridge"
            // is copied to ReportDir\Bridge.xlsx.
            string extension = Path.GetExtension(file);
            string newFilePath = Path.Combine(ReportBookModel.Instance.ReportDir, formName + extension);
            try
            {
                // LayoutType is the primary key, so an existing name returns false before any file
                // is copied, and ErrorCode is left unchanged.
                if (this.photoAlbumFormatTable.Rows.Find(formName) != null)
                {
                    return false;
                }
                // Overwrite is true, so a file of the same name already in ReportDir is replaced.
                File.Copy(file, newFilePath, true);

                DataRow row = this.photoAlbumFormatTable.NewRow();
                row["FileName"] = newFilePath;
                row["ReportSheet"] = reportSheet;
                row["CoverSheet"] = coverSheet;
                row["LayoutType"] = formName;
                row["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                row["ThumbnailStandard"] = "";
                row["ThumbnailCustom"] = null;
                row["ThumbnailCustomCover"] = null;
                row["ReportAnalysisResult"] = reportAnalysis;
                // The new row is inserted at index 0, ahead of every row that CreateFormatTable
                // loaded.
                row["CoverAnalysisResult"] = coverAnalysis;
                // 一番前に入れる
                this.photoAlbumFormatTable.Rows.InsertAt(row, 0);

                //シート名一つにつきサムネイル一つ
                List<string> sheetList = new List<string>();
                // Only non-empty sheet names are sent for images, so a layout with no cover sheet
                // asks for one image only.
                if (!string.IsNullOrEmpty(reportSheet))
                {
                    sheetList.Add(reportSheet);
                }
                if (!string.IsNullOrEmpty(coverSheet))
                {
                    sheetList.Add(coverSheet);
                }

                // ユーザ定義の帳票ファイルのサムネイルを更新する
                Dictionary<string, Bitmap> imageList = new Dictionary<string, Bitmap>();
                // If image creation returns false, the row stays in the table without custom
                // thumbnails and the XML entry is still added.
                if (ReportBookModel.Instance.CreateSheetImage(newFilePath, sheetList, ref imageList))
                {
                    foreach (KeyValuePair<string, Bitmap> image in imageList)
                    {
                        // The row is found again by its key on each pass; it is the row inserted
                        // above.
                        DataRow findRow = this.photoAlbumFormatTable.Rows.Find(formName);
                        if (findRow != null)
                        {
                            // The two checks are independent, so when the report and cover sheet
                            // names are the same, one image fills both thumbnail columns.
                            if (image.Key == reportSheet)
                            {
                                findRow["ThumbnailCustom"] = image.Value;
                            }
                            if (image.Key == coverSheet)
                            {
                                findRow["ThumbnailCustomCover"] = image.Value;
                            }
                        }
                    }
                }
                this.photoAlbumFormatTable.AcceptChanges();
                // The XML entry is added last; if this throws, the copied file and the table row
                // remain but the method returns false.
                ReportBookModel.Instance.AddReportBookXml(formName, reportSheet, coverSheet);
            }
            catch
            {
                // Any exception gives false without setting ErrorCode or ErrorMessage.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 設定レイアウトを削除
        /// </summary>
        /// <param name="layoutType"></param>
        /// <returns></returns>
        public bool DeleteFormat(string layoutType)
        {
            try
            {
                // Looks the layout up by its LayoutType primary key.
                DataRow findRow = this.photoAlbumFormatTable.Rows.Find(layoutType);
                if (findRow != null)
                {
                    // The XML removal gets the row's full file path; the entry, the file and then
                    // the row are removed in that order.
                    ReportBookModel.Instance.DeleteReportBookXml((string)findRow["FileName"]);
                    // If the file cannot be deleted, the exception skips the row removal, so the
                    // row stays in the table and false is returned.
                    File.Delete((string)findRow["FileName"]);
                    findRow.Delete();
                    // Delete only marks the row; AcceptChanges is what removes it from the table's
                    // Rows.
                    this.photoAlbumFormatTable.AcceptChanges();
                    return true;
                }
                else
                {
                    // An unknown layout name changes nothing and returns false.
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// テーブルを定義します。
        /// </summary>
        /// <param name="table"></param>
        private void SetFormatTable(DataTable table)
        {
            DataColumn col;
            // Starts as an empty key and is replaced once the LayoutType column exists.
            DataColumn[] array = new DataColumn[] { };

            col = new DataColumn("FileName", typeof(string));
            table.Columns.Add(col);

            col = new DataColumn("ReportSheet", typeof(string));
            table.Columns.Add(col);

            col = new DataColumn("CoverSheet", typeof(string));
            table.Columns.Add(col);

            col = new DataColumn("LayoutType", typeof(string));
            table.Columns.Add(col);
            // LayoutType becomes the only key column, which Rows.Find relies on; adding a second
            // row with the same LayoutType throws a ConstraintException.
            array = new DataColumn[] { col };

            // Stored as the enum type, so the casts in CreateFormatTable read the value back
            // without any conversion.
            col = new DataColumn("MountingType", typeof(PhotoAlbumFormatMountingType));
            table.Columns.Add(col);

            col = new DataColumn("ThumbnailStandard", typeof(string));
            table.Columns.Add(col);

            // The bitmap columns hold DBNull until AddFormat assigns images for user layouts.
            col = new DataColumn("ThumbnailCustom", typeof(Bitmap));
            table.Columns.Add(col);

            col = new DataColumn("ThumbnailCustomCover", typeof(Bitmap));
            table.Columns.Add(col);

            col = new DataColumn("ReportAnalysisResult", typeof(SheetAnalysisResultBook));
            table.Columns.Add(col);

            col = new DataColumn("CoverAnalysisResult", typeof(SheetAnalysisResultBook));
            table.Columns.Add(col);

            // Set after all the columns are added; every table passed here, both shared and work
            // tables, gets the same key.
            table.PrimaryKey = array;
        }

        #endregion
    }
}
