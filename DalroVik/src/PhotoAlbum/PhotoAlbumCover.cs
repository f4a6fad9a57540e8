/*
 * Builds the cover sheet of a construction photo album by overwriting keyword cells in the
 * inherited spreadsheet object sl. FormatAnalysis must run first: it fills photoAlbumCheckFormat,
 * and MakeDocument is driven by that object's keywordList and its first sheetResult. MakeDocument
 * blanks every keyword cell, then fills indexed FileName and DrawingCapture keywords from the
 * 1-based fileNameList and drawingCaptureList, then writes the creator into Author cells, and
 * finally sets the page view, document properties and print area. Each text cell it writes is
 * added to targetWrapTextList. Failures go through SetErrNo, with 120 for an image and 121 for the
 * whole run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Ionic.Zip;

using System.IO;

using SpreadsheetLight;
using DocumentFormat.OpenXml.Spreadsheet;

namespace PhotoAlbum
{
    /// <summary>
    /// 工事写真(表紙)。
    /// </summary>
    class PhotoAlbumCover : PhotoAlbumBase
    {
        /// <summary>
        /// A cover always gets a rule width of 1.5 and the Custom type, whose enum comment says the
        /// layout follows the Excel format.
        /// </summary>
        public PhotoAlbumCover(string template, string sheet, float dpi)
            : base(template, dpi)
        {
            SheetName = sheet;
            RuleWidth = 1.5;

            Type = PhotoAlbumType.Custom;
        }

        /// <summary>
        /// クローン作成
        /// </summary>
        public override PhotoAlbumBase Clone()
        {
            // The clone is rebuilt from the constructor arguments, and then the format check
            // result is handed over so the clone can make a document without running
            // FormatAnalysis again.
            PhotoAlbumCover photoAlbumCover = new PhotoAlbumCover(Template, SheetName, Dpi);

            photoAlbumCover.photoAlbumCheckFormat = photoAlbumCheckFormat;

            return photoAlbumCover;
        }

        /// <summary>
        /// フォーマットチェック
        /// </summary>
        /// <param name="file">チェック対象ファイル</param>
        /// <param name="sheet">チェック対象シート名</param>
        /// <returns>true:　正常　false:異常　※結果は、public PhotoAlbumCheckFormat photoAlbumCheckFormat変数で確認する。</returns>
        public bool FormatAnalysis(string file, string sheet)
        {
            // The result lands in photoAlbumCheckFormat, and MakeDocument returns false until this
            // has produced at least one sheet result.
            return photoAlbumCheckFormat.FormatAnalysis(file, sheet);
        }

        /// <summary>
        /// Holds the keyword list and per-sheet analysis that MakeDocument reads; Clone passes this
        /// field on to the copy.
        /// </summary>
        public PhotoAlbumCheckFormat photoAlbumCheckFormat = new PhotoAlbumCheckFormat();

        /// <summary>
        /// ドキュメントを作成する
        /// </summary>
        /// <param name="outputPath">出力先パス</param>
        /// <param name="creator">作成者の氏名</param>
        /// <returns>true:　正常　false:異常</returns>
        protected override bool MakeDocument(string outputPath, string creator)
        {
            // Both early exits return false without calling SetErrNo, unlike the failures inside
            // the try block.
            if (sl == null)
            {
                return false;
            }

            // Only sheetResult[0] is used below, so an empty list means there is no row or column
            // limit to work with.
            if (photoAlbumCheckFormat.sheetResult.Count == 0)
            {
                return false;
            }

            try
            {
                // The print area is cleared first and set again at the end from the analysed sheet
                // size.
                sl.ClearPrintArea();
                SheetAnalysisResult sheetAnalysis = photoAlbumCheckFormat.sheetResult[0];

                // 1.所定のキーワードを消しておく
                foreach (PhotoAlbumKeywordInfo keyword in photoAlbumCheckFormat.keywordList)
                {
                    // Every placeholder is blanked first, so one that gets no data, such as
                    // #FileName3# when only two files exist, ends up as an empty cell instead of
                    // keeping its marker text.
                    sl.SetCellValue(keyword.RowIndex, keyword.ColumnIndex, "");
                }

                // 2.インデックスを持つもの
                List<PhotoAlbumKeywordInfo> indexOnlyList = photoAlbumCheckFormat.keywordList.FindAll(
                    x => x.Index != 0);
                if (indexOnlyList != null)
                {
                    foreach (PhotoAlbumKeywordInfo keyword in indexOnlyList)
                    {
                        // Index is 1-based, and the FindAll above already drops index 0, so
                        // #FileName2# reads fileNameList[1] and is skipped when the list holds
                        // only one name.
                        if (PhotoAlbumKeyword.IsFileName(keyword.Text) && (keyword.Index <= fileNameList.Count))
                        {
                            int col = keyword.ColumnIndex;
                            int row = keyword.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(col, row));
                            sl.SetCellValue(row, col, Path.GetFileNameWithoutExtension(fileNameList[keyword.Index - 1]));
                            sl.SetCellValue(row, col, sl.GetCellValueAsString(row, col));
                        }
                         // This is a separate check rather than an else branch, but no text can
                         // start with both the FileName and the DrawingCapture prefix.
                         if (PhotoAlbumKeyword.IsDrawingCapture(keyword.Text) && (keyword.Index <= drawingCaptureList.Count))
                        {
                            try
                            {
                                // A bad capture path or image sets error 120 and rethrows, so the
                                // outer catch then also calls SetErrNo(121) and the method returns
                                // false.
                                Bitmap bmp = new Bitmap(drawingCaptureList[keyword.Index - 1]);
                                WriteImage(0, bmp, keyword, sheetAnalysis.RowIndexMax, ChangeSheetName, sheetAnalysis.ColumnWidth, sheetAnalysis.RowHeight);
                            }
                            catch (Exception)
                            {
                                SetErrNo(120);
                                throw;
                            }
                        }
                    }
                }
                
                // 3.作成者
                foreach (PhotoAlbumKeywordInfo keyword in photoAlbumCheckFormat.keywordList)
                {
                    // Author cells are matched by prefix and filled even when creator is empty,
                    // which leaves them blank after step 1.
                    if (PhotoAlbumKeyword.IsAuthor(keyword.Text))
                    {
                        int col = keyword.ColumnIndex;
                        int row = keyword.RowIndex;
                        targetWrapTextList.Add(new MarkerWrap(col, row));
                        sl.SetCellValue(row, col, creator);
                        sl.SetCellValue(row, col, sl.GetCellValueAsString(row, col));
                    }
                }



                // ページ表示の方式を設定する
                SLPageSettings psettings = sl.GetPageSettings();
                // PageDisplayType 1 selects PageLayout and 2 selects PageBreakPreview; any other
                // value, including 0, falls to the default branch and selects Normal.
                switch (DalroVik.Properties.Settings.Default.PageDisplayType)
                {
                    default:
                        psettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.Normal;
                        break;
                    case 1:
                        psettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageLayout;
                        break;
                    case 2:
                        psettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageBreakPreview;
                        break;
                }
                sl.SetPageSettings(psettings);

                // An empty creator leaves the Creator document property as it already is, while
                // LastModifiedBy below is cleared on every run.
                if (creator != "")
                {
                    sl.DocumentProperties.Creator = creator;
                }

                sl.DocumentProperties.LastModifiedBy = "";

                // The print area runs from 0,0 to the largest row and column index that
                // FormatAnalysis found on the sheet.
                sl.SetPrintArea(0, 0, sheetAnalysis.RowIndexMax, sheetAnalysis.ColumnIndexMax);



            }
            catch (Exception)
            {
                // Any exception from the steps above, including the rethrow from an image failure,
                // ends here, so callers see only false and the error number.
                SetErrNo(121);
                return false;
            }

            return true;
        }
    }
}
