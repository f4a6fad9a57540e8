/*
 * Builds a photo album workbook from an Excel template using SpreadsheetLight. The template is
 * loaded into sl, the cover and report sheets are moved to the front, their keyword cells are
 * replaced with photo data, images and text, and all other sheets are hidden. There are two public
 * paths: MakeReportNewPage repeats the report block down a single sheet with page breaks, while
 * MakeReport1Sheet1Page copies the report sheet once per page. Both set the sheet names and
 * analysis results that the protected fill methods read, and set ChangeSheetName before each fill
 * so images land on the right sheet. Filled cells are recorded in targetWrapTextList or
 * targetCoverWrapTextList; after CloseDocument writes outputPath, OpenXmlUtility works on that
 * saved file to apply wrap text, print areas and anchor changes, and temporary sheets are deleted
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using BelvoZo;
using TCWebAPI;
using Utility;
using Microsoft.VisualBasic;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using SpreadsheetLight;
using SpreadsheetLight.Drawing;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Drawing.Spreadsheet;
using DocumentFormat.OpenXml.Drawing.Diagrams;
using System.Xml.Linq;
using A = DocumentFormat.OpenXml.Drawing;
using xdr = DocumentFormat.OpenXml.Vml;
using V = DocumentFormat.OpenXml.Vml;

namespace PhotoAlbum
{
    /// <summary>
    /// Fills an Excel template with photos and their attributes. The cover and report layouts come
    /// from SheetAnalysisResultBook objects, whose keyword lists give each placeholder cell's
    /// position, slot index and text.
    /// </summary>
    public class PhotoAlbumBook : PhotoAlbumBase
    {
        /// <summary>
        /// Joins a shortened report sheet name to its page number when the plain concatenation
        /// would exceed maxSheetNameNum.
        /// </summary>
        private const string abbreviationString = "_";
        ///<summary>シート名の最大文字数</summary>
        private const int maxSheetNameNum = 31;
        /// <summary>レポートシート</summary>
        public string reportSheet { get; set; } = null;
        /// <summary>表紙シート</summary>
        public string coverSheet { get; set; } = null;
        /// <summary>レポートシート用キーワード</summary>
        public SheetAnalysisResultBook reportAnalysisResult { get; set; } = null;
        /// <summary>表紙シート用キーワード</summary>
        public SheetAnalysisResultBook coverAnalysisResult { get; set; } = null;
        /// <summary>コメント内の名前の置き換え用データ</summary>
        public List<TerioUser> userList { get; set; } = null;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="template">テンプレートファイルのパス</param>
        /// <param name="dpi">解像度</param>
        public PhotoAlbumBook(string template, float dpi) : base(template, dpi)
        {
            // Border width in points that images are inset by. WriteImage converts it to pixels as
            // RuleWidth * Dpi / 72, so at 96 dpi this gives 1.5 * 96 / 72 = 2 pixels on each side.
            this.RuleWidth = 1.5f;
        }
        /// <summary>
        /// テンプレートファイルを開く
        /// </summary>
        /// <returns>true=成功,false=失敗</returns>
        protected override bool OpenDocument()
        {
            // Any failure loading the template, such as a missing or unreadable file, ends in
            // error 1 and false, and sl is not replaced.
            try
            {
                // The error number is cleared here, so each public Make call starts with no error
                // from a previous run.
                this.ErrNo = 0;
                sl = new SLDocument(Template);
            }
            catch (Exception)
            {
                this.SetErrNo(1);
                return false;
            }
            return true;
        }
        /// <summary>
        /// フォトアルバムを作成する
        /// </summary>
        /// <param name="outputPath">ドキュメントファイルの出力先パス</param>
        /// <param name="creator">作成者</param>
        /// <returns>true=成功,false=失敗</returns>
        protected override bool MakeDocument(string outputPath, string creator)
        {
            // The report is built by the public MakeReport methods, which open the template
            // themselves; this override just returns false.
            return false;
        }

        /// <summary>
        /// Builds the workbook with every report page stacked on the one report sheet. The steps
        /// are: validate and move the cover, fill it, validate and move the report sheet, fill it,
        /// hide the rest, save, then post-process the saved file. Any fill failure returns false
        /// immediately, before the save.
        /// </summary>
        public virtual bool MakeReportNewPage(string outputPath, string creator, string reportName, SheetAnalysisResultBook reportResult, string coverName, SheetAnalysisResultBook coverResult, bool withCover)
        {
            // Lets the Windows Forms message loop run so the UI stays responsive during the long
            // build.
            Application.DoEvents();
            if (!this.OpenDocument())
                return false;

            this.reportSheet = reportName;
            this.reportAnalysisResult = reportResult;
            this.coverSheet = coverName;
            this.coverAnalysisResult = coverResult;

            List<string> dummySheetNameList = new List<string>();

            // Starts with every sheet in the template; each sheet that gets used is removed from
            // the list, and whatever remains is hidden before saving.
            List<string> hideSheetNameList = sl.GetSheetNames();
            bool existCoverSheet = false;
            // The cover counts only when a name was given, its analysis result exists, the
            // result's SheetName matches ignoring case, and the analysis reported ErrorCode 0.
            if (!string.IsNullOrEmpty(this.coverSheet) && coverResult != null)
            {
                if ((string.Compare(this.coverAnalysisResult.SheetName, this.coverSheet, true) == 0) &&
                    (this.coverAnalysisResult.ErrorCode == 0))
                    existCoverSheet = true;
            }
            // Target position for the next moved sheet. The cover takes position 1, which pushes
            // the report to position 2; without a cover the report takes position 1.
            int movePageIndex = 1;

            //移動
            if (existCoverSheet)
            {
                if (withCover)
                {
                    // ChangeSheetName must be set before MakeCover, because MakeCover's image
                    // writes pass ChangeSheetName as the target sheet.
                    this.ChangeSheetName = coverSheet;
                    sl.SelectWorksheet(this.ChangeSheetName);
                    sl.MoveWorksheet(this.ChangeSheetName, movePageIndex);
                    hideSheetNameList.Remove(this.coverSheet);

                    // Fills the cover on the currently selected sheet. A false result aborts the
                    // build without saving.
                    if (!this.MakeCover(outputPath, creator, withCover))
                        return false;
                    movePageIndex++;
                }
            }
            // The report sheet is validated the same way as the cover: name given, result present,
            // case-insensitive name match and ErrorCode 0.
            bool existReportSheet = false;
            if (!string.IsNullOrEmpty(reportName) && reportResult != null)
            {
                if ((string.Compare(this.reportAnalysisResult.SheetName, this.reportSheet, true) == 0) &&
                    (this.reportAnalysisResult.ErrorCode == 0))
                    existReportSheet = true;
            }

            //移動
            if (existReportSheet)
            {
                this.ChangeSheetName = reportSheet;
                sl.SelectWorksheet(this.ChangeSheetName);
                sl.MoveWorksheet(this.ChangeSheetName, movePageIndex);
                hideSheetNameList.Remove(this.reportSheet);

                // Fills the selected report sheet with all pages. It also stores the total row
                // count in reportAnalysisResult.RowIndexMax1Page, which the print area step below
                // reads.
                if (!this.MakeReportNewPage(outputPath, creator))
                    return false;
            }

            // Hides every sheet not moved to the front, so only the cover and report stay visible.
            foreach (string hideSheetName in hideSheetNameList)
                sl.HideWorksheet(hideSheetName);

            Application.DoEvents();

            // Everything after this point works on the saved file at outputPath through
            // OpenXmlUtility, not on sl.
            if (!this.CloseDocument(outputPath))
                return false;

            // Clears the print areas in the saved file first, so only the areas set below remain.
            OpenXmlUtility.ClearPrintArea(outputPath);

            try
            {
                // The cover's print area is set only when the cover was actually written.
                if ((existCoverSheet) && (withCover))
                    OpenXmlUtility.SetPrintArea(outputPath, coverSheet, coverAnalysisResult.RowIndexMax, coverAnalysisResult.ColumnIndexMax, 0);

                this.ChgoneCellAnchorTotwoCellAnchor(outputPath);
                // Applies wrapping to the cover cells MakeCover recorded while filling.
                OpenXmlUtility.SetWrapText(outputPath, coverSheet, targetCoverWrapTextList);
                // Applies wrapping to every report cell the fill recorded. Row numbers in this
                // list already include the page block offset.
                OpenXmlUtility.SetWrapText(outputPath, reportSheet, targetWrapTextList);
                // Uses RowIndexMax1Page instead of RowIndexMax, so the print area spans every
                // stacked page block, not just the first.
                OpenXmlUtility.SetPrintArea(outputPath, reportSheet, reportAnalysisResult.RowIndexMax1Page, reportAnalysisResult.ColumnIndexMax, 0);
                //不要なシートを削除
                if (dummySheetNameList.Count > 0)
                    this.DeleteSheet(outputPath, dummySheetNameList);

            }
            catch
            {
                // Any failure in post-processing the saved file is reported as error 300. The file
                // at outputPath has already been written by then.
                this.SetErrNo(300);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Builds the workbook with one report sheet per page. The report sheet is copied once for
        /// each extra page before any filling, so every copy starts as the unfilled template. Each
        /// sheet is then moved into place and filled with its slice of photos.
        /// </summary>
        public virtual bool MakeReport1Sheet1Page(string outputPath, string creator, string reportName, SheetAnalysisResultBook reportResult, string coverName, SheetAnalysisResultBook coverResult, bool withCover)
        {
            Application.DoEvents();
            if (!this.OpenDocument())
                return false;

            this.reportSheet = reportName;
            this.reportAnalysisResult = reportResult;
            this.coverSheet = coverName;
            this.coverAnalysisResult = coverResult;

            List<string> dummySheetNameList = new List<string>();

            List<string> hideSheetNameList = sl.GetSheetNames();
            bool existCoverSheet = false;
            if (!string.IsNullOrEmpty(this.coverSheet) && coverResult != null)
            {
                if ((string.Compare(this.coverAnalysisResult.SheetName, this.coverSheet, true) == 0) &&
                    (this.coverAnalysisResult.ErrorCode == 0))
                    existCoverSheet = true;
            }
            int movePageIndex = 1;

            //移動
            if (existCoverSheet)
            {
                if (withCover)
                {
                    this.ChangeSheetName = coverSheet;
                    sl.SelectWorksheet(this.ChangeSheetName);
                    sl.MoveWorksheet(this.ChangeSheetName, movePageIndex);
                    hideSheetNameList.Remove(this.coverSheet);

                    if (!this.MakeCover(outputPath, creator, withCover))
                        return false;
                    movePageIndex++;
                }
            }
            bool existReportSheet = false;
            // reportSheet was set from reportName just above, so this check is equivalent to the
            // one in MakeReportNewPage.
            if (!string.IsNullOrEmpty(reportSheet) && reportResult != null)
            {
                if ((string.Compare(this.reportAnalysisResult.SheetName, this.reportSheet, true) == 0) &&
                    (this.reportAnalysisResult.ErrorCode == 0))
                    existReportSheet = true;
            }

            string lastSheetName = "";
            List<string> reportSheetList = new List<string>();
            // Pages needed: the photo count divided by the photo slots per page, rounded up. It is
            // 0 when there are no photos.
            int reportPageCount = this.GetReportPageCount();

            if (existReportSheet)
            {
                // Adds a blank sheet with a unique name and selects it, so the template report
                // sheet is not the selected sheet while the copies below are made. The sheet is
                // recorded for deletion after saving.
                if (reportPageCount > 0)
                {
                    lastSheetName = GetDummySheetName();
                    sl.AddWorksheet(lastSheetName);
                    sl.SelectWorksheet(lastSheetName);
                    dummySheetNameList.Add(lastSheetName);

                }
                // Page 0 is the template sheet itself; the copies follow in page order.
                reportSheetList.Add(this.reportSheet);

                //レポートシートのコピー
                for (int page = 1; page < reportPageCount; page++)
                {
                    // Copy names are the report name followed by the page number from 2 upward,
                    // e.g. "Report2", "Report3".
                    string tempSheetName = reportSheet + (page + 1).ToString();
                    if (maxSheetNameNum < tempSheetName.Length)
                    {
                        // Trims the base name so name, separator and number fit 31 characters.
                        // Example: a 30-character name on page 10 would give 32 characters, so the
                        // name is cut to 31 - 1 - 2 = 28 characters, then "_10" is appended, for
                        // 31 in total.
                        tempSheetName = reportSheet.Remove(maxSheetNameNum - abbreviationString.Length - (page+1).ToString().Length) + abbreviationString + (page + 1).ToString();
                    }
                    // Copies are taken from the untouched template, before MakeReport1Sheet1Page
                    // fills any sheet.
                    sl.CopyWorksheet(this.reportSheet, tempSheetName);

                    reportSheetList.Add(tempSheetName);
                }

                if (reportPageCount > 0)
                {
                    
                    //移動
                    for (int page = 0; page < reportPageCount; page++)
                    {
                        // Each sheet is selected and moved directly after the cover, or after the
                        // previous page, and then filled as the selected sheet.
                        ChangeSheetName = reportSheetList[page];
                        sl.SelectWorksheet(this.ChangeSheetName);
                        sl.MoveWorksheet(this.ChangeSheetName, movePageIndex + page);
                        try
                        {
                            // Copies were added after hideSheetNameList was read, so Remove finds
                            // only the template sheet here and simply returns false for copies.
                            hideSheetNameList.Remove(reportSheetList[page]);
                        }
                        catch { }
                        // Fills only the photos belonging to this page index on the selected
                        // sheet. A false result aborts the build without saving.
                        if (!this.MakeReport1Sheet1Page(outputPath, creator, page))
                            return false;
                    }
                    // A second blank sheet with a unique name is added and selected after filling,
                    // and is also deleted after saving.
                    lastSheetName = GetDummySheetName();


                    //最後に使用するシートを作成する
                    sl.AddWorksheet(lastSheetName);
                    sl.SelectWorksheet(lastSheetName);
                    dummySheetNameList.Add(lastSheetName);
                }
                else
                {
                    // With no photos the template sheet is still moved into place. Page -1 only
                    // clears its keyword cells and sets its row heights, writing no photo data.
                    this.ChangeSheetName = reportSheet;
                    sl.SelectWorksheet(this.ChangeSheetName);
                    sl.MoveWorksheet(this.ChangeSheetName, movePageIndex);
                    if (!this.MakeReport1Sheet1Page(outputPath, creator, -1))
                        return false;
                }
            }

            foreach (string hideSheetName in hideSheetNameList)
                sl.HideWorksheet(hideSheetName);

            Application.DoEvents();

            if (!this.CloseDocument(outputPath))
                return false;

            OpenXmlUtility.ClearPrintArea(outputPath);

            try
            {

                // In this path the anchor conversion runs before the print areas are set.
                this.ChgoneCellAnchorTotwoCellAnchor(outputPath);
                if ((existCoverSheet) && (withCover))
                    OpenXmlUtility.SetPrintArea(outputPath, coverSheet, coverAnalysisResult.RowIndexMax, coverAnalysisResult.ColumnIndexMax, 0);

                if (existReportSheet)
                {
                    if (0 < reportPageCount)
                    {
                        // Each page sheet gets a print area of one template block. The page index
                        // is passed as the last argument.
                        for (int page = 0; page < reportPageCount; page++)
                            OpenXmlUtility.SetPrintArea(outputPath, reportSheetList[page], reportAnalysisResult.RowIndexMax, reportAnalysisResult.ColumnIndexMax, page);
                    }
                    else
                        OpenXmlUtility.SetPrintArea(outputPath, reportSheetList[0], reportAnalysisResult.RowIndexMax, reportAnalysisResult.ColumnIndexMax, 0);
                }

                OpenXmlUtility.SetWrapText(outputPath, coverSheet, targetCoverWrapTextList);

                // All sheets share the same wrap list, because this path writes unshifted template
                // row numbers, so the same coordinates are valid on every copy.
                foreach (string sheetName in reportSheetList)
                {
                    OpenXmlUtility.SetWrapText(outputPath, sheetName, targetWrapTextList);
                }

                //不要なシートを削除
                if (dummySheetNameList.Count > 0)
                    this.DeleteSheet(outputPath, dummySheetNameList);

            }
            catch (Exception)
            {
                // Failures while post-processing the saved file are reported as error 300.
                this.SetErrNo(300);
                return false;
            }

            return true;
        }
        /// <summary>
        /// ダミーシート名を取得
        /// </summary>
        /// <returns>ダミーシート名</returns>
        private string GetDummySheetName()
        {
            List<string> sheetNames = sl.GetSheetNames();
            string newSheetName = "";
            do
            {
                newSheetName = Guid.NewGuid().ToString("N").Substring(0, 10);
            }
            while (sheetNames.Find(x => string.Compare(x, newSheetName, true) == 0) != null)
            ;
            return newSheetName;
        }

        /// <summary>
        /// レポート1シート1ページ時の必要ページ数を取得
        /// </summary>
        /// <returns></returns>
        private int GetReportPageCount()
        {
            // Returns 0 when no report analysis is set, which leads the caller down the zero-page
            // branch.
            int reportPageCount = 0;
            if (this.reportAnalysisResult == null)
                return reportPageCount;

            // Number of photo slots on one report page, taken from the analysis result.
            int indexMAx = this.reportAnalysisResult.GetIndexMax();

            // Ceiling division. Example: 13 photos with 6 slots gives 13 % 6 = 1, so 13 / 6 + 1 =
            // 3 pages; 12 photos gives exactly 2.
            reportPageCount = (photoImageList.Count % indexMAx == 0 ? photoImageList.Count / indexMAx : photoImageList.Count / indexMAx + 1);
            return reportPageCount;
        }
        /// <summary>
        /// 複製を作成する
        /// </summary>
        /// <returns>複製</returns>
        public override PhotoAlbumBase Clone()
        {
            // Template and Dpi are passed on, so the clone opens the same file at the same
            // resolution.
            return new PhotoAlbumBook(Template, Dpi)
            {
                reportSheet = this.reportSheet,
                coverSheet = this.coverSheet,
                reportAnalysisResult = this.reportAnalysisResult,
                coverAnalysisResult = this.coverAnalysisResult
            };
        }
        /// <summary>
        /// Scales an image to fit the cell range of a keyword, centers it, inserts it at a
        /// fractional cell position, and records its far corner in the sheet's marker list. Column
        /// widths and row heights are in pixels and every index in the keyword's span must exist in
        /// the dictionaries; a missing key throws and ends in error 114.
        /// </summary>
        protected virtual void WriteImage(Bitmap image, PhotoAlbumKeywordInfo keywordInfo,  string sheetName,  SortedDictionary<int, double> columnWidth, SortedDictionary<int, double> rowHeight)
        {
            try
            {
                // The marker list for the target sheet, to which this image's far-corner marker is
                // added below.
                List<Marker> makerList = this.GetMakerList(sheetName);
                // The image is disposed when this method ends, whether it succeeds or throws.
                using (image)
                {
                    double imgWidth = 0;
                    double imgHeight = 0;


                    double cellWidth = 0;
                    // Total pixel width of the keyword's columns. Example: ColumnIndex 3 with
                    // ColumnWidth 4 sums columns 3 through 6.
                    for (int index = keywordInfo.ColumnIndex; index < keywordInfo.ColumnIndex + keywordInfo.ColumnWidth; index++)
                    {
                        cellWidth += columnWidth[index];
                    }

                    double cellHeight = 0;
                    // Total pixel height of the keyword's rows, summed the same way.
                    for (int index = keywordInfo.RowIndex; index < keywordInfo.RowIndex + keywordInfo.RowHeight; index++)
                    {
                        cellHeight += rowHeight[index];
                    }

                    // Border width in pixels; it is subtracted twice from each image dimension so
                    // a border of that width stays clear on every side.
                    double RuleWidthPixel = this.RuleWidth * this.Dpi / 72;

                    int h = 0;
                    int w = 0;

                    //高さ
                    h = image.Height;
                    //幅
                    w = image.Width;
                    double top = 0;
                    double left = 0;
                    double x1 = 0;
                    double y1 = 0;
                    int x1Index = 0;
                    int y1Index = 0;
                    int x2Index = 0;
                    int y2Index = 0;

                    bool leftFlag = false;
                    bool topFlag = false;
                    bool right = false;
                    bool bottom = false;

                    double dx1 = 0;
                    double dy1 = 0;

                    bool fitToHeight = false;
                    double imgBottom2 = 0;
                    double imgRight2 = 0;

                    // Landscape or square images are first fitted to the width and switch to the
                    // height only when they would be too tall. Example: in a 400x300 range, a
                    // 1600x900 image gives 400x225, which stays width-fitted; a 1600x1200 image
                    // gives 400x300, which is not under 300, so it becomes height-fitted at
                    // 400x300.
                    if (w >= h)
                    {
                        //画像の幅を表のセル幅にあわせる⇒画像の高さが表のセル高さをオーバーする
                        imgWidth = cellWidth;
                        imgHeight = imgWidth * h / w;
                        if (imgHeight < cellHeight)
                            fitToHeight = false;
                        else
                        {
                            //画像の高さを表のセル幅にあわせる⇒画像の幅が表のセル幅をオーバーする
                            imgHeight = cellHeight;
                            imgWidth = imgHeight * w / h;
                            fitToHeight = true;
                        }
                    }
                    else
                    {
                        //画像の高さを表のセル高さにあわせる⇒画像の幅が表のセル幅をオーバーする
                        imgHeight = cellHeight;
                        imgWidth = imgHeight * w / h;
                        if (imgWidth < cellWidth)
                            fitToHeight = true;
                        else
                        {
                            //画像の幅を表のセル幅にあわせる⇒画像が表のセル高さをオーバーする
                            imgWidth = cellWidth;
                            imgHeight = imgWidth * h / w;
                            fitToHeight = false;
                        }
                    }

                    // Shrinks both dimensions by the border on each side. At 96 dpi a 400x300 fit
                    // becomes 396x296.
                    imgWidth -= RuleWidthPixel * 2;
                    imgHeight -= RuleWidthPixel * 2;

                    //左位置調整
                    left = (cellWidth - imgWidth) / 2;
                    dx1 = left;
                    imgRight2 = left;
                    //上位置調整
                    top = (cellHeight - imgHeight) / 2;
                    dy1 = top;
                    imgBottom2 = top;
                    leftFlag = false;
                    topFlag = false;
                    right = false;
                    bottom = false;

                    x1Index = keywordInfo.ColumnIndex;
                    // Walks the columns with a running width x1. The first column whose running
                    // edge reaches the left margin holds the image's left edge; the first that
                    // reaches left + imgWidth holds its right edge. Example: four 100-pixel
                    // columns with left 2 and width 396 give the first column and the fourth
                    // column.
                    for (int i = keywordInfo.ColumnIndex; i < keywordInfo.ColumnIndex + keywordInfo.ColumnWidth; i++)
                    {
                        x1 += columnWidth[i];
                        if (leftFlag == false && left <= x1)
                        {
                            x1Index = i;
                            leftFlag = true;
                        }
                        if (right == false && imgWidth + left <= x1)
                        {
                            x2Index = i;
                            right = true;
                        }
                    }

                    //座標１を調整
                    for (int i = keywordInfo.ColumnIndex; i < x1Index; i++)
                        dx1 -= columnWidth[i];

                    //座標２を調整
                    for (int i = keywordInfo.ColumnIndex + keywordInfo.ColumnWidth - 1; i > x2Index; i--)
                        imgRight2 -= columnWidth[i];

                    y1Index = keywordInfo.RowIndex;
                    // Same walk over the rows, finding the rows that hold the top and bottom
                    // edges.
                    for (int i = keywordInfo.RowIndex; i < keywordInfo.RowIndex + keywordInfo.RowHeight; i++)
                    {
                        y1 += rowHeight[i];
                        if (topFlag == false && top <= y1)
                        {
                            y1Index = i;
                            topFlag = true;
                        }
                        if (bottom == false && imgHeight + top <= y1)
                        {
                            y2Index = i;
                            bottom = true;
                        }
                    }

                    //座標１を調整
                    for (int i = keywordInfo.RowIndex; i < y1Index; i++)
                        dy1 -= rowHeight[i];

                    //座標２を調整
                    for (int i = keywordInfo.RowIndex + keywordInfo.RowHeight - 1; i > y2Index; i--)
                        imgBottom2 -= rowHeight[i];

                    // Offsets as fractions of the start cell. Example: dy1 of 10 in a 40-pixel row
                    // gives 0.25.
                    double hx1 = dy1 / rowHeight[y1Index];
                    double wx1 = dx1 / columnWidth[x1Index];



                    //写真の大きさ
                    int imgWidth3 = (int)ConvPixelToEMU(imgWidth);
                    int imgHeight3 = (int)ConvPixelToEMU(imgHeight);

                    Marker leftTop = new Marker();

                    int col = 0;
                    int row = 0;
                    int colOff = 0;
                    int rowOff = 0;
                    // Height-fitted images have a top and bottom margin equal to RuleWidthPixel,
                    // so the row offset uses it directly; width-fitted images do the same for the
                    // column offset. The other offset comes from the measured margin.
                    if (fitToHeight)
                    {
                        // Column and row are one less than the edge indexes, while the offsets are
                        // measured from the start of the edge column and row in EMU. The stored
                        // corner is the far corner even though the variable is named leftTop.
                        col = x2Index - 1;
                        row = y2Index - 1;
                        colOff = (int)(ConvPixelToEMU(columnWidth[x2Index]) - ConvPixelToEMU(imgRight2));
                        rowOff = (int)(ConvPixelToEMU(rowHeight[y2Index]) - ConvPixelToEMU(RuleWidthPixel));
                    }
                    else
                    {
                        col = x2Index - 1;
                        row = y2Index - 1;
                        colOff = (int)(ConvPixelToEMU(columnWidth[x2Index]) - ConvPixelToEMU(RuleWidthPixel));
                        rowOff = (int)(ConvPixelToEMU(rowHeight[y2Index]) - ConvPixelToEMU(imgBottom2));
                    }
                    leftTop.Col = col;
                    leftTop.ColOff = colOff;
                    leftTop.Row = row;
                    leftTop.RowOff = rowOff;

                    makerList.Add(leftTop);
                    //写真を縮小する場合（jpgファイルに直接書き込みたいけど難しい）
                    using (MemoryStream reSizeImg = this.SaveJpeg(image, 80))
                    {
                        try
                        {
                            // Builds the picture from the stream's buffer as JPEG data, then sizes
                            // and places it.
                            SLPicture picture = new SLPicture(reSizeImg.GetBuffer(), DocumentFormat.OpenXml.Packaging.ImagePartType.Jpeg);
                            picture.ResizeInEMU(imgWidth3, imgHeight3);
                            // Fractional anchor position: the start row and column plus their
                            // in-cell fractions, minus 1. Example: row 5 with a fraction of 0.25
                            // gives 4.25.
                            picture.SetPosition(y1Index + hx1 - 1, x1Index + wx1 - 1);
                            sl.InsertPicture(picture);
                        }
                        catch (Exception)
                        {
                            // An insertion failure is marked 108 and rethrown; the outer handler
                            // below then calls SetErrNo(114) as well.
                            this.SetErrNo(108);
                            throw;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while placing the image, including a missing width or height key,
                // calls SetErrNo(114) and is rethrown to the caller.
                this.SetErrNo(114);
                throw;
            }
        }
        /// <summary>
        /// 表紙作成
        /// </summary>
        /// <param name="creator"></param>
        /// <returns></returns>
        protected virtual bool MakeCover(string outputPath, string creator, bool withCover)
        {
            if (this.sl == null)
                return false;
            if (this.coverAnalysisResult == null)
                return false;

            try
            {
                // Every cover placeholder is cleared first, so unmatched keywords never show their
                // placeholder text.
                foreach (PhotoAlbumKeywordInfo keywordInfo in this.coverAnalysisResult.keywordList)
                {
                    sl.SetCellValue(keywordInfo.RowIndex, keywordInfo.ColumnIndex, "");
                }
                // Without a cover the cells stay cleared and nothing else is written.
                if (!withCover)
                    return true;

                // Only keywords with a slot index are kept. FindAll returns an empty list, never
                // null, so the check below always passes.
                List<PhotoAlbumKeywordInfo> fileNameKeywordList = this.coverAnalysisResult.keywordList.FindAll(x => x.Index != 0);
                if (fileNameKeywordList != null)
                {
                    foreach (PhotoAlbumKeywordInfo keywordInfo in fileNameKeywordList)
                    {
                        if (PhotoAlbumKeyword.IsFileName(keywordInfo.Text))
                        {
                            int cellColumnIndex = keywordInfo.ColumnIndex;
                            int cellRowIndex = keywordInfo.RowIndex;
                            this.targetCoverWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                            // The slot index is 1-based into fileNameList, and the extension is
                            // dropped, e.g. "site.pdf" becomes "site".
                            this.sl.SetCellValue(cellRowIndex, cellColumnIndex, Path.GetFileNameWithoutExtension(fileNameList[keywordInfo.Index - 1]));
                            // Reads the cell back as a string and writes that string into the same
                            // cell.
                            sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                        }
                    }
                }

                foreach (PhotoAlbumKeywordInfo keywordInfo in this.coverAnalysisResult.keywordList)
                {
                    if (PhotoAlbumKeyword.IsDrawingCapture(keywordInfo.Text))
                    {
                        // A keyword whose slot number is larger than the capture count is skipped.
                        // Slots start at 1, so slot 1 maps to drawingCaptureList[0].
                        if (keywordInfo.Index <= drawingCaptureList.Count)
                        {
                            try
                            {
                                Bitmap image = new Bitmap(drawingCaptureList[keywordInfo.Index - 1]);
                                // Cover images are written with page 0, the cover's RowIndexMax
                                // and the sheet named by ChangeSheetName.
                                this.WriteImage(0, image, keywordInfo, this.coverAnalysisResult.RowIndexMax, this.ChangeSheetName, this.coverAnalysisResult.ColumnWidth, this.coverAnalysisResult.RowHeight);
                            }
                            catch (Exception)
                            {
                                // A failing capture is marked 110 and rethrown; the outer handler
                                // then marks 111 and returns false.
                                this.SetErrNo(110);
                                throw;
                            }
                        }
                    }
                }


                SLPageSettings slPageSetting = sl.GetPageSettings();
                // Sets the sheet's view from the application setting: 1 gives page layout, 2 gives
                // page break preview, and any other value gives the normal view.
                switch (DalroVik.Properties.Settings.Default.PageDisplayType)
                {
                    case 1: // 印刷
                        slPageSetting.View = SheetViewValues.PageLayout;
                        break;
                    case 2: // 読取画面
                        slPageSetting.View = SheetViewValues.PageBreakPreview;
                        break;
                    default: // 標準
                        slPageSetting.View = SheetViewValues.Normal;
                        break;
                }
                sl.SetPageSettings(slPageSetting);
            }
            catch (Exception)
            {
                // Any cover failure ends in error 111 and false instead of an exception.
                this.SetErrNo(111);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 新しいレポートシートを作成します。
        /// </summary>
        /// <param name="creator"></param>
        /// <returns></returns>
        protected bool MakeReportNewPage(string outputPath, string creator)
        {
            if (this.sl == null)
                return false;
            if (this.reportAnalysisResult == null)
                return false;

            try
            {
                // Removes any print area inherited from the template; the real print area is set
                // on the saved file later.
                sl.ClearPrintArea();

                int indexMAx = this.reportAnalysisResult.GetIndexMax();

                //レポートページの必要ページ数
                int reportPageCount = (photoImageList.Count % indexMAx == 0 ? photoImageList.Count / indexMAx : photoImageList.Count / indexMAx + 1);

                // Clearing happens before the block is copied, so every copied page starts with
                // empty placeholders.
                foreach (PhotoAlbumKeywordInfo keywordInfo in this.reportAnalysisResult.keywordList)
                {
                    sl.SetCellValue(keywordInfo.RowIndex, keywordInfo.ColumnIndex, "");
                }
                
                foreach (KeyValuePair<int, double> a in this.reportAnalysisResult.RowHeight)
                {
                    // Converts pixel heights to points. Example: 40 pixels at 96 dpi gives 40 * 72
                    // / 96 = 30 points.
                    sl.SetRowHeight(a.Key, a.Value * 72 / Dpi);
                }
                for (int page = 1; page < reportPageCount; page++)
                {
                    // Copies the first block to the row just past the previous block. Example:
                    // with RowIndexMax 50, page 1 starts at row 51 and page 2 at row 101.
                    sl.CopyCell(1, 1, this.reportAnalysisResult.RowIndexMax, this.reportAnalysisResult.ColumnIndexMax, this.reportAnalysisResult.RowIndexMax * page + 1, 1);
                    // A page break is inserted where each copied block starts, so every block
                    // prints as its own page.
                    sl.InsertPageBreak(this.reportAnalysisResult.RowIndexMax * page + 1, this.reportAnalysisResult.ColumnIndexMax + 1);
                    foreach (KeyValuePair<int, double> a in this.reportAnalysisResult.RowHeight)
                    {
                        // Copied rows get the template's heights, shifted by the same page offset.
                        sl.SetRowHeight(this.reportAnalysisResult.RowIndexMax * page + a.Key, a.Value * 72 / Dpi);
                    }
                }


                for (int i = 0; i < photoImageList.Count; i++)
                {
                    // Photo i lands on page i / indexMAx in slot i % indexMAx + 1. Example: with 6
                    // slots, photo 7 goes to page 1, slot 2.
                    int reportPageNo = i / indexMAx;
                    // Collects every keyword bound to this slot, so one photo can fill several
                    // cells.
                    List<PhotoAlbumKeywordInfo> photoKeywordList = this.reportAnalysisResult.keywordList.FindAll(x => x.Index == i % indexMAx + 1);
                    if (photoKeywordList != null)
                    {
                        foreach (PhotoAlbumKeywordInfo keywordInfo in photoKeywordList)
                        {
                            if (PhotoAlbumKeyword.IsPhoto(keywordInfo.Text))
                            {
                                if (keywordInfo.Index <= photoImageList.Count)
                                {
                                    this.WritePicture(this.reportAnalysisResult, reportPageNo, photoImageList[i], keywordInfo);
                                }
                            }
                            if (PhotoAlbumKeyword.IsPlace(keywordInfo.Text))
                            {
                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                // The template row is shifted by the page offset. Example: row 8
                                // on page 1 with RowIndexMax 50 becomes row 58.
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));

                                // A flag number that parses as an integer gets a "P" prefix, e.g.
                                // "03" becomes "P3"; any other text is written unchanged.
                                string place = photoImageList[i].GetFlagNo();
                                int l;
                                if (Int32.TryParse(place, out l))
                                    place = "P" + l;
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, place);
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                            }
                            if (PhotoAlbumKeyword.IsPhotoNumber(keywordInfo.Text))
                            {
                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                // Written as the photo number followed by "/" and the parent
                                // block's PhotoOfPin.
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].GetPhotoNo() + "/" + photoImageList[i].ParentBlock.PhotoOfPin);
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                            }
                            if (PhotoAlbumKeyword.IsTitle(keywordInfo.Text))
                            {
                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].Title);
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                            }
                            if (PhotoAlbumKeyword.IsComment(keywordInfo.Text))
                            {
                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].Comment);
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                            }
                            if (PhotoAlbumKeyword.IsShotDate(keywordInfo.Text))
                            {
                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                // Dashes become slashes, e.g. "2020-01-02" becomes "2020/01/02";
                                // the value is then read back as a DateTime and stored as a date
                                // value.
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].Time.Replace('-', '/'));
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsDateTime(cellRowIndex, cellColumnIndex));
                            }
                            if (PhotoAlbumKeyword.IsFileName(keywordInfo.Text))
                            {
                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                // Every file name cell shows the name of the first photo's
                                // PdfName, without its extension, whichever photo it belongs to.
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, Path.GetFileNameWithoutExtension(photoImageList[0].PdfName));
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                            }
                            for (int j = 0; j < 8; j++)
                            {
                                if (PhotoAlbumKeyword.IsCommentLine(j + 1, keywordInfo.Text) && j < photoImageList[i].LineComment.Count)
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].LineComment[j]);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                            }
                            for (int j = 0; j < 8; j++)
                            {
                                if (PhotoAlbumKeyword.IsCommentTitleLine(j + 1, keywordInfo.Text))
                                {
                                    string title = "";
                                    // A missing or empty title falls back to the resource text
                                    // followed by the line number, converted to full-width
                                    // characters.
                                    if (j < photoImageList[i].CommentTitle.Count)
                                        title = photoImageList[i].CommentTitle[j];
                                    if (string.IsNullOrEmpty(title))
                                    {
                                        title = DalroVik.Properties.Resources.Comment + (j + 1).ToString();
                                        title = Strings.StrConv(title, VbStrConv.Wide, 0x411);
                                    }
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, title);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                            }
                            if (PhotoAlbumKeyword.IsPhotographer(keywordInfo.Text))
                            {
                                string author;

                                // The author id is looked up in userList so the user's name is
                                // shown, or the raw value when no user matches. userList must be
                                // set whenever a photographer keyword exists, or this throws and
                                // the fill ends in error 100.
                                var user = this.userList.Find(x => x.Id == photoImageList[i].Author);
                                if (user != null)
                                    author = user.Name;
                                else
                                    author = photoImageList[i].Author;

                                int cellColumnIndex = keywordInfo.ColumnIndex;
                                int cellRowIndex = this.reportAnalysisResult.RowIndexMax * reportPageNo + keywordInfo.RowIndex;
                                this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, author);
                                sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                            }
                        }
                    }
                }
                // Drawing captures and the author cell belong to the page rather than to a photo
                // slot, so they are written once for each page block.
                for (int page = 0; page < reportPageCount; page++)
                {
                    foreach (PhotoAlbumKeywordInfo keywordInfo in this.reportAnalysisResult.keywordList)
                    {
                        if (PhotoAlbumKeyword.IsDrawingCapture(keywordInfo.Text))
                        {
                            if (keywordInfo.Index <= drawingCaptureList.Count)
                            {
                                try
                                {
                                    Bitmap image = new Bitmap(drawingCaptureList[keywordInfo.Index - 1]);
                                    // The page number and RowIndexMax are passed so each image is
                                    // placed inside its page's block.
                                    this.WriteImage(page, image, keywordInfo, this.reportAnalysisResult.RowIndexMax, this.ChangeSheetName, this.reportAnalysisResult.ColumnWidth, this.reportAnalysisResult.RowHeight);
                                }
                                catch (Exception)
                                {
                                    this.SetErrNo(109);
                                    throw;
                                }
                            }
                        }
                        if (PhotoAlbumKeyword.IsAuthor(keywordInfo.Text))
                        {
                            int cellColumnIndex = keywordInfo.ColumnIndex;
                            // The author cell uses the template row shifted by the page offset, so
                            // every page's block receives it.
                            int cellRowIndex = this.reportAnalysisResult.RowIndexMax * page + keywordInfo.RowIndex;
                            this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                            sl.SetCellValue(cellRowIndex, cellColumnIndex, creator);
                            sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                        }
                    }

                }
                // The "PageEnd" marker gets a single space, written only in the last page's block.
                var pageEndKeyword = this.reportAnalysisResult.keywordList.Find(x => x.Keyword == "PageEnd");
                if (pageEndKeyword != null)
                {
                    int cellColumnIndex = pageEndKeyword.ColumnIndex;
                    int cellRowIndex = this.reportAnalysisResult.RowIndexMax * (reportPageCount - 1) + pageEndKeyword.RowIndex;
                    sl.SetCellValue(cellRowIndex, cellColumnIndex, " ");
                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));

                }

                SLPageSettings slPageSetting = sl.GetPageSettings();
                switch(DalroVik.Properties.Settings.Default.PageDisplayType)
                {
                    case 1: // 印刷
                        slPageSetting.View = SheetViewValues.PageLayout;
                        break;
                    case 2: // 読取画面
                        slPageSetting.View = SheetViewValues.PageBreakPreview;
                        break;
                    default: // 標準
                         slPageSetting.View = SheetViewValues.Normal;
                        break;
                }

                sl.SetPageSettings(slPageSetting);

                // An empty creator leaves the template's Creator unchanged; LastModifiedBy is
                // always cleared.
                if (creator != "")
                {
                    sl.DocumentProperties.Creator = creator;
                }
                sl.DocumentProperties.LastModifiedBy = "";

                // Total rows covered by all blocks. Example: 3 pages of 50 rows gives 150; 0 or 1
                // page gives RowIndexMax.
                int reportPageEnd = this.reportAnalysisResult.RowIndexMax;
                if(reportPageCount > 1)
                    reportPageEnd = this.reportAnalysisResult.RowIndexMax * reportPageCount;

                this.reportAnalysisResult.RowIndexMax1Page = reportPageEnd;
            }
            catch (Exception)
            {
                // Any failure during the fill ends in error 100 and false; nothing is written to
                // disk here.
                this.SetErrNo(100);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the currently selected sheet with one page of photos at the template's own row
        /// positions. A page below 0 only clears placeholders and sets row heights, leaving out
        /// photos, captures, author, view and document properties.
        /// </summary>
        protected bool MakeReport1Sheet1Page(string outputPath, string creator, int page)
        {
            if (this.sl == null)
                return false;
            if (this.reportAnalysisResult == null)
                return false;

            try
            {
                // Removes any inherited print area from the sheet; the real one is set on the
                // saved file later.
                sl.ClearPrintArea();

                int indexMAx = this.reportAnalysisResult.GetIndexMax();

                foreach (PhotoAlbumKeywordInfo keywordInfo in this.reportAnalysisResult.keywordList)
                {
                    sl.SetCellValue(keywordInfo.RowIndex, keywordInfo.ColumnIndex, "");
                }

                foreach (KeyValuePair<int, double> a in this.reportAnalysisResult.RowHeight)
                {
                    sl.SetRowHeight(a.Key, a.Value * 72 / Dpi);
                }


                if (page >= 0)
                {
                    // The slice of photos for this page. Example: page 2 with 6 slots and 15
                    // photos gives start 12 and an end of 18, capped to 15, so 3 photos.
                    int start = page * indexMAx;
                    int end = (page + 1) * indexMAx;
                    if (end > photoImageList.Count)
                        end = photoImageList.Count;

                    for (int i = start; i < end; i++)
                    {
                        // Maps each photo in the slice to its slot. Rows are not shifted here
                        // because each page is its own sheet.
                        List<PhotoAlbumKeywordInfo> photoKeywordList = this.reportAnalysisResult.keywordList.FindAll(x => x.Index == i % indexMAx + 1);
                        if (photoKeywordList != null)
                        {
                            foreach (PhotoAlbumKeywordInfo keywordInfo in photoKeywordList)
                            {
                                if (PhotoAlbumKeyword.IsPhoto(keywordInfo.Text))
                                {
                                    if (keywordInfo.Index <= photoImageList.Count)
                                    {
                                        // The overload without a page number is used, so images
                                        // are placed at the template's own cells.
                                        this.WritePicture(this.reportAnalysisResult, photoImageList[i], keywordInfo);
                                    }
                                }
                                if (PhotoAlbumKeyword.IsPlace(keywordInfo.Text))
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));

                                    // Same flag rule as in MakeReportNewPage: integer text gets a
                                    // "P" prefix.
                                    string place = photoImageList[i].GetFlagNo();
                                    int l;
                                    if (Int32.TryParse(place, out l))
                                        place = "P" + l;
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, place);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                                if (PhotoAlbumKeyword.IsPhotoNumber(keywordInfo.Text))
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].GetPhotoNo() + "/" + photoImageList[i].ParentBlock.PhotoOfPin);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                                if (PhotoAlbumKeyword.IsTitle(keywordInfo.Text))
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].Title);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                                if (PhotoAlbumKeyword.IsComment(keywordInfo.Text))
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].Comment);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                                if (PhotoAlbumKeyword.IsShotDate(keywordInfo.Text))
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    // Dashes become slashes and the cell is then stored as a date
                                    // value.
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].Time.Replace('-', '/'));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsDateTime(cellRowIndex, cellColumnIndex));
                                }
                                if (PhotoAlbumKeyword.IsFileName(keywordInfo.Text))
                                {
                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    // Shows the first photo's PdfName without its extension,
                                    // whichever photo is in the slot.
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, Path.GetFileNameWithoutExtension(photoImageList[0].PdfName));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }
                                for (int j = 0; j < 8; j++)
                                {
                                    // Line comments are filled only for lines the photo has, up to
                                    // 8.
                                    if (PhotoAlbumKeyword.IsCommentLine(j + 1, keywordInfo.Text) && j < photoImageList[i].LineComment.Count)
                                    {
                                        int cellColumnIndex = keywordInfo.ColumnIndex;
                                        int cellRowIndex = keywordInfo.RowIndex;
                                        this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                        sl.SetCellValue(cellRowIndex, cellColumnIndex, photoImageList[i].LineComment[j]);
                                        sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                    }
                                }
                                for (int j = 0; j < 8; j++)
                                {
                                    if (PhotoAlbumKeyword.IsCommentTitleLine(j + 1, keywordInfo.Text))
                                    {
                                        string title = "";
                                        // Empty or missing titles fall back to the resource text
                                        // with the line number, converted to full-width
                                        // characters.
                                        if (j < photoImageList[i].CommentTitle.Count)
                                            title = photoImageList[i].CommentTitle[j];
                                        if (string.IsNullOrEmpty(title))
                                        {
                                            title = DalroVik.Properties.Resources.Comment + (j + 1).ToString();
                                            title = Strings.StrConv(title, VbStrConv.Wide, 0x411);
                                        }
                                        int cellColumnIndex = keywordInfo.ColumnIndex;
                                        int cellRowIndex = keywordInfo.RowIndex;
                                        this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                        sl.SetCellValue(cellRowIndex, cellColumnIndex, title);
                                        sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                    }
                                }
                                if (PhotoAlbumKeyword.IsPhotographer(keywordInfo.Text))
                                {
                                    string author;

                                    // userList must be set whenever a photographer keyword exists,
                                    // or this throws and ends in error 100.
                                    var user = this.userList.Find(x => x.Id == photoImageList[i].Author);
                                    if (user != null)
                                        author = user.Name;
                                    else
                                        author = photoImageList[i].Author;

                                    int cellColumnIndex = keywordInfo.ColumnIndex;
                                    int cellRowIndex = keywordInfo.RowIndex;
                                    this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, author);
                                    sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                                }

                            }
                        }
                    }
                    // Drawing captures and the author cell are written once for this page's sheet.
                    foreach (PhotoAlbumKeywordInfo keywordInfo in this.reportAnalysisResult.keywordList)
                    {
                        if (PhotoAlbumKeyword.IsDrawingCapture(keywordInfo.Text))
                        {
                            if (keywordInfo.Index <= drawingCaptureList.Count)
                            {
                                try
                                {
                                    Bitmap image = new Bitmap(drawingCaptureList[keywordInfo.Index - 1]);
                                    // Uses the overload that takes the target sheet by name and
                                    // places the image at the template's own cells.
                                    this.WriteImage(image, keywordInfo, this.ChangeSheetName, this.reportAnalysisResult.ColumnWidth, this.reportAnalysisResult.RowHeight);
                                }
                                catch (Exception)
                                {
                                    this.SetErrNo(109);
                                    throw;
                                }
                            }
                        }
                        if (PhotoAlbumKeyword.IsAuthor(keywordInfo.Text))
                        {
                            int cellColumnIndex = keywordInfo.ColumnIndex;
                            int cellRowIndex = keywordInfo.RowIndex;
                            this.targetWrapTextList.Add(new MarkerWrap(cellColumnIndex, cellRowIndex));
                            sl.SetCellValue(cellRowIndex, cellColumnIndex, creator);
                            sl.SetCellValue(cellRowIndex, cellColumnIndex, sl.GetCellValueAsString(cellRowIndex, cellColumnIndex));
                        }
                    }
                    {
                        // Same view setting rule as the cover: 1 gives page layout, 2 gives page
                        // break preview, and any other value gives the normal view.
                        SLPageSettings slPageSetting = sl.GetPageSettings();
                        switch(DalroVik.Properties.Settings.Default.PageDisplayType) {
                            case 1: // 印刷
                                slPageSetting.View = SheetViewValues.PageLayout;
                                break;
                            case 2: // 読取画面
                                slPageSetting.View = SheetViewValues.PageBreakPreview;
                                break;
                            default: // 標準
                                slPageSetting.View = SheetViewValues.Normal;
                                break;
                        }
                        sl.SetPageSettings(slPageSetting);

                        // Creator is set only when one was given; LastModifiedBy is always
                        // cleared.
                        if (creator != "")
                        {
                            sl.DocumentProperties.Creator = creator;
                        }
                        sl.DocumentProperties.LastModifiedBy = "";
                    }
                }
            }
            catch (Exception)
            {
                // Failures are reported as error 100 and false, so the caller stops before saving.
                this.SetErrNo(100);
                return false;
            }
            return true;
        }
        /// <summary>
        /// SheetAnalysisResult のページを指定して写真を書き込む
        /// </summary>
        /// <param name="sheetAnalysisResult"></param>
        /// <param name="page"></param>
        /// <param name="photoImage"></param>
        /// <param name="keywordInfo"></param>
        protected void WritePicture(SheetAnalysisResult sheetAnalysisResult, int page, PhotoImage photoImage, PhotoAlbumKeywordInfo keywordInfo)
        {
            if (!string.IsNullOrEmpty(photoImage.JpegFullPath) && File.Exists(photoImage.JpegFullPath))
            {
                Bitmap image = null;
                try
                {
                    // In edit mode the image comes from CreateEditImage; otherwise it is read
                    // straight from the JPEG file.
                    if (Edition)
                    {
                        using (Bitmap pIcon = CreateEditImage(photoImage))
                        {
                            try
                            {
                                // Copies the edited image into a new bitmap, so the source can be
                                // disposed when the using block ends.
                                image = new Bitmap(pIcon);
                            }
                            catch (Exception)
                            {
                                // Copy failures in edit mode are marked 106 and rethrown.
                                this.SetErrNo(106);
                                throw;
                            }
                        }
                    }
                    else
                    {
                        using (FileStream fs = File.OpenRead(photoImage.JpegFullPath))
                        using (Bitmap pIcon = (Bitmap)Image.FromStream(fs, false, false))
                        {
                            try
                            {
                                image = new Bitmap(pIcon);
                            }
                            catch (Exception)
                            {
                                // Copy failures from the file are marked 107 and rethrown.
                                this.SetErrNo(107);
                                throw;
                            }
                        }
                     }
                    if(image != null)
                    {
                        // The bitmap is disposed after WriteImage returns.
                        using(image)
                        {
                            // The page number and RowIndexMax tell WriteImage which stacked block
                            // of the sheet to use.
                            this.WriteImage(page, image, keywordInfo, sheetAnalysisResult.RowIndexMax, this.ChangeSheetName, sheetAnalysisResult.ColumnWidth, sheetAnalysisResult.RowHeight);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Same loading as the page-based overload, but the image is placed at the template's own
        /// cells on the sheet named by ChangeSheetName. It is used by the one-sheet-per-page fill.
        /// </summary>
        protected void WritePicture(SheetAnalysisResult sheetAnalysisResult, PhotoImage photoImage, PhotoAlbumKeywordInfo keywordInfo)
        {
            if (!string.IsNullOrEmpty(photoImage.JpegFullPath) && File.Exists(photoImage.JpegFullPath))
            {
                Bitmap image = null;
                try
                {
                    // Edit mode draws through CreateEditImage; otherwise the JPEG file is decoded
                    // directly.
                    if (Edition)
                    {
                        using (Bitmap pIcon = CreateEditImage(photoImage))
                        {
                            try
                            {
                                image = new Bitmap(pIcon);
                            }
                            catch (Exception)
                            {
                                this.SetErrNo(106);
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // Decoding from a stream and copying the result lets the file close before
                        // the image is used.
                        using (FileStream fs = File.OpenRead(photoImage.JpegFullPath))
                        using (Bitmap pIcon = (Bitmap)Image.FromStream(fs, false, false))
                        {
                            try
                            {
                                image = new Bitmap(pIcon);
                            }
                            catch (Exception)
                            {
                                this.SetErrNo(107);
                                throw;
                            }
                        }
                    }
                    // Reaching this point means one of the branches above assigned image, since
                    // their failures rethrow.
                    using (image)
                    {
                        this.WriteImage(image, keywordInfo, this.ChangeSheetName, sheetAnalysisResult.ColumnWidth, sheetAnalysisResult.RowHeight);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
