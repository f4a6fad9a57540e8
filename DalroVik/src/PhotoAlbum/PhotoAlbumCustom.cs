/*
 * Fills a custom photo-album worksheet from a template whose keyword cells were found by
 * PhotoAlbumCheckFormat, so FormatAnalysis must succeed before MakeDocument can produce anything.
 * MakeDocument first blanks every keyword cell. It then repeats the first page's block of rows
 * once for each page needed, and writes each photo's picture and text into the keyword cells of
 * its slot, shifted down by the page's row block. After that it writes drawing captures and the
 * author on every page, marks the page end, and sets the view, the document properties and the
 * print area. WritePicture loads or edits one photo and passes it to the base WriteImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PhotoAlbum;
using SpreadsheetLight;
using BelvoZo;
using Utility;

namespace PhotoAlbum
{
    internal class PhotoAlbumCustom:PhotoAlbumBase
    {
        /// <summary>
        /// 書式解析クラス
        /// </summary>
        public PhotoAlbumCheckFormat photoAlbumCheckFormat = new PhotoAlbumCheckFormat();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="template"></param>
        /// <param name="sheet"></param>
        public PhotoAlbumCustom(string template, string sheet,float dpi)
            :base(template, dpi)
        {
            // The sheet name is kept so Clone can rebuild an object for the same template sheet.
            SheetName = sheet;
            RuleWidth = 1.5;
            Type = PhotoAlbumType.Custom;
        }

        /// <summary>
        /// オブジェクトのコピーを作成
        /// </summary>
        /// <returns></returns>
        public override PhotoAlbumBase Clone()
        {
            // The constructor creates a fresh PhotoAlbumCheckFormat, and the initializer then
            // replaces it with this instance's one, so the clone uses the format already analysed
            // instead of needing FormatAnalysis again.
            return new PhotoAlbumCustom(Template, SheetName, Dpi)
            {
                photoAlbumCheckFormat = this.photoAlbumCheckFormat,
            };
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="file"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public bool FormatAnalysis(string file, string sheet)
        {
            // Returns the analysis result unchanged; false means the sheet could not be analysed,
            // and MakeDocument would then find no sheet result to work from.
            return photoAlbumCheckFormat.FormatAnalysis(file, sheet);
        }


        /// <summary>
        /// ドキュメント生成
        /// </summary>
        /// <returns></returns>
        protected override bool MakeDocument(string outputPath, string creator)
        {
            // Requires the base workbook sl to be open and at least one analysed sheet result;
            // otherwise nothing is written and false is returned without setting an error number.
            if (this.sl == null)
            {
                return false;
            }

            if (this.photoAlbumCheckFormat.sheetResult.Count == 0)
            {
                return false;
            }

            try
            {
                // The print area is cleared here and set again at the end so that it covers every
                // generated page.
                this.sl.ClearPrintArea();

                // 1ページのフォーマット情報を取得
                SheetAnalysisResult formatData = this.photoAlbumCheckFormat.sheetResult[0];

                // 最大枚数
                int indexMax = this.photoAlbumCheckFormat.GetIndexMax();

                // 必要ページ数
                int requiredPage = this.photoImageList.Count % indexMax == 0 ? this.photoImageList.Count / indexMax : this.photoImageList.Count / indexMax + 1;

                // [PageEnd]キーワードを検索
                PhotoAlbumKeywordInfo pageEndKw;

                // Every keyword cell of the template is blanked before the page copies below, so
                // copied pages start with empty slots, and a slot left unfilled (for example on a
                // last page with fewer photos) shows no keyword text.
                foreach (var kw in this.photoAlbumCheckFormat.keywordList)
                {
                    this.sl.SetCellValue(kw.RowIndex, kw.ColumnIndex, "");
                }
                
                foreach (KeyValuePair<int, double> item in formatData.RowHeight)
                {
                    // Stored heights are multiplied by 72 and divided by Dpi to give points; for
                    // example 40 at 96 dpi gives 30 points.
                    this.sl.SetRowHeight(item.Key, (item.Value * 72.0 / this.Dpi));
                }

                // The template itself is page 0, so copies start at page 1, and the page count
                // rounds up: 7 photos with an indexMax of 3 give 7 / 3 + 1 = 3 pages, so this loop
                // runs for i = 1 and 2.
                for (int i = 1; i < requiredPage; i++)
                {
                    // Rows 1 to RowIndexMax and columns 1 to ColumnIndexMax are copied to start at
                    // row RowIndexMax * i + 1; with RowIndexMax 20, page 2 begins at row 41.
                    this.sl.CopyCell(1, 1, formatData.RowIndexMax, formatData.ColumnIndexMax, (formatData.RowIndexMax * i) + 1, 1);
                    // The break placed before each copied block keeps every copy on its own
                    // printed page.
                    this.sl.InsertPageBreak((formatData.RowIndexMax * i) + 1, formatData.ColumnIndexMax + 1);
                    foreach (KeyValuePair<int, double> item in formatData.RowHeight)
                    {
                        // Each template row height is set again at the same offset inside the
                        // copied block.
                        this.sl.SetRowHeight((formatData.RowIndexMax * i) + item.Key, (item.Value * 72.0 / this.Dpi));
                    }
                }

                for (int i = 0; i < this.photoImageList.Count; i++)
                {
                    // Photo i goes to page i / indexMax and slot i % indexMax + 1; for example i =
                    // 4 with indexMax 3 lands on page 1, slot 2, and so matches the keywords whose
                    // Index is 2.
                    int page = i / indexMax;

                    var kwinfo = this.photoAlbumCheckFormat.keywordList.FindAll(x => x.Index == i % indexMax + 1);

                    if (kwinfo == null)
                    {
                        continue;
                    }
                    // A slot can hold several keywords, and each keyword text is tested against
                    // every kind in turn rather than with else-if.
                    foreach (PhotoAlbumKeywordInfo kw in kwinfo)
                    {
                        if (PhotoAlbumKeyword.IsPhoto(kw.Text))
                        {
                            if (kw.Index <= this.photoImageList.Count)
                            {
                                // WritePicture skips, without error, any photo whose JPEG path is
                                // empty or whose file is missing.
                                WritePicture(page, photoImageList[i], kw);
                            }
                        }

                        if (PhotoAlbumKeyword.IsPlace(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            // The row is the keyword's row on page 0 plus RowIndexMax for each
                            // page before it; the column stays the same on every page.
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            // The column and row of each written cell are recorded in
                            // targetWrapTextList.
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            string strPlace = photoImageList[i].GetFlagNo();
                            int place = 0;
                            // A flag number that parses as an int is shown with a P prefix, so "3"
                            // becomes "P3"; any other text is written as it is.
                            if (int.TryParse(strPlace, out place))
                            {
                                strPlace = "P" + place.ToString();
                            }
                            this.sl.SetCellValue(y, x, strPlace);
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                        }

                        if (PhotoAlbumKeyword.IsPhotoNumber(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            // Written as the photo number, a slash and the PhotoOfPin count of the
                            // photo's parent block, for example 2/5.
                            this.sl.SetCellValue(y, x, this.photoImageList[i].GetPhotoNo().ToString() + "/" + this.photoImageList[i].ParentBlock.PhotoOfPin.ToString());
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                        }

                        if (PhotoAlbumKeyword.IsTitle(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            this.sl.SetCellValue(y, x, photoImageList[i].Title);
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                        }

                        if (PhotoAlbumKeyword.IsComment(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            this.sl.SetCellValue(y, x, photoImageList[i].Comment);
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                        }


                        if (PhotoAlbumKeyword.IsShotDate(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            // Hyphens in the time text become slashes; the cell is then read back
                            // with GetCellValueAsDateTime and written again with that result.
                            this.sl.SetCellValue(y, x, photoImageList[i].Time.Replace('-', '/'));
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsDateTime(y, x));
                        }

                        if (PhotoAlbumKeyword.IsFileName(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            this.sl.SetCellValue(y, x, Path.GetFileNameWithoutExtension(photoImageList[0].PdfName));
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                        }

                        // Comment-line keywords numbered 1 to 8 map to entries 0 to 7 of
                        // LineComment; a line whose number is beyond the photo's LineComment count
                        // is left blank.
                        for (int jj = 0; jj < 8; jj++)
                        {
                            if (PhotoAlbumKeyword.IsCommentLine(jj + 1, kw.Text))
                            {
                                if (jj < photoImageList[i].LineComment.Count)
                                {
                                    int x = kw.ColumnIndex;
                                    int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                                    targetWrapTextList.Add(new MarkerWrap(x, y));
                                    this.sl.SetCellValue(y, x, photoImageList[i].LineComment[jj]);
                                    this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                                }
                            }
                        }
                    }
                }

                // Drawing captures and the author are not tied to photo slots, so they are written
                // once for every page at that page's row offset.
                for (int page = 0; page < requiredPage; page++)
                {
                    foreach (var kw in this.photoAlbumCheckFormat.keywordList)
                    {
                        if (PhotoAlbumKeyword.IsDrawingCapture(kw.Text))
                        {
                            if (kw.Index <= this.drawingCaptureList.Count)
                            {
                                try
                                {
                                    // Index counts from 1 into drawingCaptureList, and a keyword
                                    // whose Index is larger than the list count is skipped.
                                    Bitmap bitmap = new Bitmap(drawingCaptureList[kw.Index - 1]);
                                    this.WriteImage(page, bitmap, kw, formatData.RowIndexMax, ChangeSheetName, formatData.ColumnWidth, formatData.RowHeight);
                                }
                                catch (System.Exception)
                                {
                                    // Error 109 is recorded and the exception rethrown, so the
                                    // outer catch then also calls SetErrNo(100) and MakeDocument
                                    // returns false.
                                    this.SetErrNo(109);
                                    throw;
                                }
                            }
                        }

                        if (PhotoAlbumKeyword.IsAuthor(kw.Text))
                        {
                            int x = kw.ColumnIndex;
                            // The author cell uses the template row offset by page.
                            int y = (formatData.RowIndexMax * page) + kw.RowIndex;
                            targetWrapTextList.Add(new MarkerWrap(x, y));
                            this.sl.SetCellValue(y, x, creator);
                            this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                        }
                    }
                }

                // Only the last page gets the PageEnd marker, written as a single space at that
                // keyword's row inside the final block.
                pageEndKw = this.photoAlbumCheckFormat.keywordList.Find(x => x.Keyword == "PageEnd");

                if (pageEndKw != null)
                {
                    int x = pageEndKw.ColumnIndex;
                    int y = (formatData.RowIndexMax * (requiredPage - 1)) + pageEndKw.RowIndex;
                    targetWrapTextList.Add(new MarkerWrap(x, y));
                    this.sl.SetCellValue(y, x, " ");
                    this.sl.SetCellValue(y, x, this.sl.GetCellValueAsString(y, x));
                }

                SpreadsheetLight.SLPageSettings pageSettings = sl.GetPageSettings();
                int pageDisplayType = DalroVik.Properties.Settings.Default.PageDisplayType;
                // The PageDisplayType setting picks the initial view: 1 gives page layout, 2 gives
                // page break preview, and any other value gives normal.
                switch (pageDisplayType)
                {
                    case 1:
                        pageSettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageLayout;
                        break;
                    case 2:
                        pageSettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageBreakPreview;
                        break;
                    default:
                        pageSettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.Normal;
                        break;
                }
                sl.SetPageSettings(pageSettings);

                // An empty creator leaves the existing Creator property unchanged, while
                // LastModifiedBy is always cleared.
                if (creator != "")
                {
                    // クリエータ修正
                    this.sl.DocumentProperties.Creator = creator;
                }
                // 更新者なし
                this.sl.DocumentProperties.LastModifiedBy = "";

                //ページ数が2以上の時はすべてのページに設定する
                int endColumn = formatData.RowIndexMax;
                // endColumn holds the last row of the print area: RowIndexMax for one page,
                // otherwise RowIndexMax times the page count, for example 20 * 3 = 60.
                if (requiredPage > 1)
                {
                    endColumn = formatData.RowIndexMax * requiredPage;
                }
                this.sl.SetPrintArea(0, 0, endColumn, formatData.ColumnIndexMax);
            }
            catch (System.Exception ex)
            {
                // Any failure while building the sheet, including the rethrown capture error, ends
                // here as error 100 and a false result.
                System.Console.WriteLine(ex.Message);
                SetErrNo(100);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 写真を貼り付け
        /// </summary>
        /// <param name="page"></param>
        /// <param name="photoImage"></param>
        /// <param name="keywordInfo"></param>
        protected void WritePicture(int page, BelvoZo.PhotoImage photoImage, PhotoAlbumKeywordInfo keywordInfo)
        {
            // Photos with no JPEG path or a missing file are skipped without error.
            if (!string.IsNullOrEmpty(photoImage.JpegFullPath) && File.Exists(photoImage.JpegFullPath))
            {
                Bitmap bitmap = null;
                try
                {
                    SheetAnalysisResult formatData = this.photoAlbumCheckFormat.sheetResult[0];
                    // With Edition set, the image comes from CreateEditImage instead of the file
                    // on disk.
                    if (Edition)
                    {
                        using (Bitmap srcImage = CreateEditImage(photoImage))
                        {
                            try
                            {
                                // A copy is taken so the source bitmap can be disposed when its
                                // using block ends; a failed copy records error 106 and rethrows.
                                bitmap = new Bitmap(srcImage);
                            }
                            catch (System.Exception)
                            {
                                SetErrNo(106);
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // The file is opened through a stream and decoded without embedded color
                        // management or image data validation; it is copied into a new Bitmap
                        // before the stream closes, and a failed copy records error 107.
                        using (FileStream stream = File.OpenRead(photoImage.JpegFullPath))
                        {
                            using (Bitmap srcImage = (Bitmap)Bitmap.FromStream(stream, false, false))
                            {
                                try
                                {
                                    bitmap = new Bitmap(srcImage);
                                }
                                catch (System.Exception)
                                {
                                    SetErrNo(107);
                                    throw;
                                }
                            }
                        }
                    }

                    if (bitmap != null)
                    {
                        // The copied bitmap is disposed once WriteImage has placed it.
                        using (bitmap)
                        {
                            WriteImage(page, bitmap, keywordInfo, formatData.RowIndexMax, ChangeSheetName, formatData.ColumnWidth, formatData.RowHeight);
                        }
                    }
                }
                catch (System.Exception)
                {
                    throw;
                }
            }
        }
    }
}
