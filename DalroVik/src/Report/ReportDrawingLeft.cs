/*
 * Fills a report sheet with a numbered list of place flags and comments next to a drawing image,
 * repeating a 66-row page template as many times as the entry count needs. MakeDocument works out
 * the page count at 30 entries per page, copies the template block and inserts page breaks, then
 * writes each entry's place and comment cells. After that it puts the first captured drawing on
 * every page, scaled into a fixed cell area, and finally sets the sheet view and document
 * properties. All cell positions come from the layout values set in the constructor, which lets
 * ReportDrawingRight reuse this code with mirrored columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpreadsheetLight;
using DocumentFormat.OpenXml.Packaging;
using SL = SpreadsheetLight;
using SSSL_Drawing = SpreadsheetLight.Drawing;
using System.Drawing;
using PhotoAlbum;

namespace Report
{
    /// <summary>
    /// ﾚﾎﾟｰﾄﾌﾞｯｸ用ﾍﾞｰｽｸﾗｽ
    /// </summary>
    public class ReportDrawingLeft : PhotoAlbumBase
    {
        /// <summary>
        /// Rows in one printed page; every page offset is page * PageRowCount, so page 2 starts at
        /// row 133.
        /// </summary>
        protected int PageRowCount { get; set; }

        /// <summary>
        /// 縦に写真を配置する最大数
        /// </summary>
        protected int VertialMaxComment { get; set; }

        /// <summary>
        /// Column passed, together with each page's first row, to InsertPageBreak.
        /// </summary>
        protected int PageBreakColumn { get; set; }

        /// <summary>
        /// First entry row within a page. Entry k of a page sits at RowPlace + k * RowSpan, so
        /// entry 29 lands on row 64.
        /// </summary>
        protected int RowPlace { get; set; }

        protected int ColumnPlace { get; set; }

        /// <summary>
        /// Same row base as RowPlace, so an entry's place cell and comment cells share one row.
        /// </summary>
        protected int RowComment { get; set; }

        protected int RowSpan { get; set; }

        protected int RowSpace { get; set; }

        /// <summary>
        /// Top-left row and column of the drawing area, which covers DrawingCellRowCount by
        /// DrawingCellColumnCount cells on each page.
        /// </summary>
        protected int DrawingRow { get; set; }

        protected int DrawingColumn { get; set; }

        protected int DrawingCellRowCount { get; set; }

        protected int DrawingCellColumnCount { get; set; }

        /// <summary>
        /// Row height and column width in points; GetDrawingCellSize converts them to pixels at a
        /// given dpi by multiplying by dpi / 72.
        /// </summary>
        protected double LineHeight { get; set; }

        protected double ColumnWidth { get; set; }

        /// <summary>
        /// Comment columns in the order of an entry's LineComment strings: the first string goes to
        /// column 71, the second to 46, and so on.
        /// </summary>
        protected List<int> ColumnCommentList = new List<int>();

        /// <summary>
        /// 写真台帳作成ｸﾗｽ
        /// </summary>
        /// <returns>ﾚﾎﾟｰﾄｽﾌｫｰﾏｯﾄｵﾌﾞｼﾞｪｸﾄ</returns>
        public ReportDrawingLeft(string template, float dpi)
            : base(template, dpi)
        {
            // シート名を作図選択に変更
            SheetName = "DrawingLeft";

            // ﾍﾟｰｼﾞ4行数指定
            PageRowCount = 66;

            // 30 entries at 2 rows each fill rows 6 to 65 of the 66-row page.
            this.VertialMaxComment = 30;

            this.PageBreakColumn = 81;

            this.RowPlace = 6;

            this.ColumnPlace = 37;

            this.RowComment = 6;

            int[] dataComments = { 71, 46, 66, 42, 76 };
            ColumnCommentList.Clear();
            ColumnCommentList.AddRange(dataComments);

            this.RowSpan = 2;
            this.RowSpace = 1;

            this.DrawingRow = 4;
            this.DrawingColumn = 1;
            // A 62 by 34 cell drawing area; at 96 dpi that is 18*96*62/72 = 1488 px high and
            // 22*96*34/72, about 997.3 px wide.
            this.DrawingCellRowCount = 62;
            this.DrawingCellColumnCount = 34;

            this.LineHeight = 18;
            this.ColumnWidth = 22;

            // 罫線幅
            this.RuleWidth = 1.5;
            this.Type = PhotoAlbumType.Nomal;
        }

        public override PhotoAlbumBase Clone()
        {
            // Returns a new instance built from the same Template and Dpi rather than a copy of
            // this object's fields.
            return new ReportDrawingLeft(this.Template, this.Dpi);
        }

        /// <summary>
        /// 写真台帳作成処理
        /// </summary>
        /// <param name="outputPath">ｴｸｾﾙを出力するﾊﾟｽ</param>
        /// <returns>true:正常終了,false:が出力に失敗した場合</returns>
        protected override bool MakeDocument(string outputPath, string creator)
        {
            // テンプレートがない場合は作成しない
            if (this.sl == null)
            {
                // Without a loaded template workbook (sl), nothing is written and false is
                // returned.
                return false;
            }

            try
            {
                // マーカーリストを取得する
                GetMakerList(this.ChangeSheetName);

                // ページ数
                int pageCount = 0;
                // Ceiling division: 30 entries give 1 page, 31 give 2, and 0 give 0, in which case
                // no template copy and no drawing are output.
                if (photoImageList.Count % VertialMaxComment == 0)
                {
                    pageCount = photoImageList.Count / VertialMaxComment;
                }
                else
                {
                    pageCount = photoImageList.Count / VertialMaxComment + 1;
                }
                // ページ数分テンプレートをコピーする
                for (int i = 1; i < pageCount; i++)
                {
                    // テンプレートをコピーする
                    string srcRow1 = string.Format("A{0}", i * this.PageRowCount + 1);
                    // Page i (from 1) gets a copy of A1:CA66 pasted at row i * 66 + 1, for example
                    // A67 for the second page; page 0 is the template itself.
                    this.sl.CopyCell("A1", "CA66", srcRow1);
                    // 改ページ
                    this.sl.InsertPageBreak(this.PageRowCount * i + 1, this.PageBreakColumn);
                }

                // Starts at -1 so the first entry (i = 0, code 0) moves it to page 0.
                int rowPageCount = -1;
                for (int i = 0; i < photoImageList.Count; i++)
                {
                    // 30件おきにページを進める
                    int code = i % this.VertialMaxComment;
                    if (code == 0)
                    {
                        rowPageCount++;
                    }

                    // 位置ﾌﾗｸﾞ
                    this.OutputPlace(rowPageCount, code, photoImageList[i].GetFlagNo());
                    // コメント
                    this.OutputComment(rowPageCount, code, photoImageList[i].LineComment);
                }

                // ﾌﾞｯｸ専用 伝票図ｻｲｽﾞ
                double cellHeight = 0;
                double cellWidth = 0;
                // Drawing area size in pixels at this document's dpi.
                this.GetDrawingCellSize((float)this.Dpi, ref cellWidth, ref cellHeight);
                // Rule width converted from points to pixels: 1.5 pt at 96 dpi is 2 px.
                double rulePx = this.RuleWidth * this.Dpi / 72;

                // 図面画像
                for (int i = 0; i < pageCount; i++)
                {
                    // 図面
                    this.OutputDraweing(i, cellWidth, cellHeight, rulePx);
                }

                // 表示形式
                SpreadsheetLight.SLPageSettings ps = this.sl.GetPageSettings();

                // PageDisplayTypeReport picks the sheet view: 1 gives page layout, 2 gives page
                // break preview, and any other value gives normal.
                switch (DalroVik.Properties.Settings.Default.PageDisplayTypeReport)
                {
                    // ページレイアウト
                    case 1:
                        ps.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageLayout;
                        break;

                    // 改ページ プレビュー
                    case 2:
                        ps.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageBreakPreview;
                        break;

                    // 標準
                    default:
                        ps.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.Normal;
                        break;
                }
                this.sl.SetPageSettings(ps);

                // ﾌﾟﾛﾊﾟﾃｨ対応
                if (creator != "")
                {
                    this.sl.DocumentProperties.Creator = creator;
                }

                // Last-modified-by is blanked on every output, while the creator is replaced only
                // when the value is not the empty string.
                this.sl.DocumentProperties.LastModifiedBy = "";
            }
            catch (Exception ex)
            {
                // Any failure while building, including the errors rethrown from OutputDraweing,
                // ends with error number 10 and false.
                SetErrNo(10);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 図面ｾﾙ幅を取得する
        /// </summary>
        /// <param name="dpi">画像解像度(高精度で出力する必要がある時に使用する)</param>
        /// <param name="cellWidth">図面ｾﾙの幅</param>
        /// <param name="cellHeight">図面ｾﾙの高さ</param>
        protected void GetDrawingCellSize(float dpi, ref double cellWidth, ref double cellHeight)
        {
            // With no workbook the ref values are left as passed in, and MakeDocument passes 0 for
            // both.
            if (this.sl != null)
            {
                cellWidth = this.ColumnWidth * dpi * this.DrawingCellColumnCount / 72;
                cellHeight = this.LineHeight * dpi * this.DrawingCellRowCount / 72;
            }
        }

        /// <summary>
        /// 位置情報
        /// </summary>
        /// <param name="page">ﾍﾟｰｼﾞ</param>
        /// <param name="index">1ページ内の行数</param>
        /// <param name="place">ﾎﾞｯｸｽ値</param>
        private void OutputPlace(int page, int index, string place)
        {
            int column = this.ColumnPlace;
            // For example, page 1, entry 3 goes to row 66 + 6 + 6 = 78 in column 37.
            int row = page * PageRowCount + this.RowPlace + index * this.RowSpan;
            targetWrapTextList.Add(new MarkerWrap(column, row));
            int i = 0;

            // A purely numeric flag value gets a P prefix, so "3" is written as "P3"; anything
            // else, including an empty string, is written unchanged.
            if (Int32.TryParse(place, out i))
            {
                place = "P" + i.ToString();
            }

            this.sl.SetCellValue(row, column, place);
            this.sl.SetCellValue(row, column, this.sl.GetCellValueAsString(row, column));
        }

        /// <summary>
        /// ｺﾒﾝﾄをｾﾙに入力
        /// </summary>
        /// <param name="page">ﾍﾟｰｼﾞ</param>
        /// <param name="index">1ページ内の行数</param>
        /// <param name="comentList">ｺﾒﾝﾄの文字列ﾘｽﾄ</param>
        private void OutputComment(int page, int index, List<string> comentList)
        {
            for (int i = 0; i < this.ColumnCommentList.Count; i++)
            {
                int column = this.ColumnCommentList[i];
                int row = page * PageRowCount + this.RowComment + index * this.RowSpan;
                targetWrapTextList.Add(new MarkerWrap(column, row));
                string s = "";
                // Missing comments are written as empty strings, so every comment cell of a reused
                // template block is overwritten; strings beyond the number of comment columns are
                // dropped.
                if (comentList.Count > i)
                {
                    s = comentList[i];
                }
                this.sl.SetCellValue(row, column, s);
                this.sl.SetCellValue(row, column, this.sl.GetCellValueAsString(row, column));
            }
        }

        /// <summary>
        /// 図面の位置
        /// </summary>
        /// <param name="page">出力するﾍﾟｰｼﾞ</param>
        /// <param name="cellWidth">図面ｾﾙの幅</param>
        /// <param name="cellHeight">図面ｾﾙの高さ</param>
        /// <param name="rulePx">罫線</param>
        private void OutputDraweing(int page, double cellWidth, double cellHeight, double rulePx)
        {
            try
            {
                // With no captured drawing the method returns without changes; only the first
                // capture is used, even if there are more.
                if (drawingCaptureList.Count > 0)
                {
                    using (Bitmap drawingImage = new Bitmap(this.drawingCaptureList[0]))
                    {
                        // The returned marker list receives the bottom-right anchor computed
                        // below.
                        List<Marker> targetMakerList = this.GetMakerList(this.ChangeSheetName);

                        double imageWidth;
                        double imageHeight;

                        int imageHeightPx = 0;
                        int imageWidthPx = 0;

                        imageHeightPx = drawingImage.Height;
                        imageWidthPx = drawingImage.Width;

                        double cellRow;
                        double cellColumn;
                        double cellTop = 0;
                        double cellLeft = 0;

                        bool isLand;

                        // 画像の位置設定

                        // 1ｾﾙ分の幅と高さ
                        double xy = cellWidth / DrawingCellColumnCount;
                        double yx = cellHeight / DrawingCellRowCount;

                        // Wide or square images are first fitted to the area width. If the
                        // resulting height fits, the image is centred vertically and set rulePx in
                        // from the left; otherwise it is fitted to the height and centred
                        // horizontally.
                        if (imageWidthPx >= imageHeightPx)
                        {
                            imageWidth = cellWidth;
                            // For example, a 2000 x 1000 px image at 96 dpi gives width 997.3 and
                            // height 498.7, which fits. After the rule deduction it is 993.3 x
                            // 494.7, with cellTop = 744 - 247.3 = 496.7 px and cellRow = 496.7 /
                            // 24, about 20.7 rows.
                            imageHeight = imageWidth * imageHeightPx / imageWidthPx;

                            if (imageHeight < cellHeight)
                            {
                                // イメージの出力幅を算出、罫線分を差し引く
                                imageWidth = imageWidth - rulePx * 2;

                                // イメージの出力高 罫線2本分を差し引く
                                imageHeight = imageHeight - rulePx * 2;

                                // 出力先のイメージ領域を図面に配置する場合、
                                // 左上(起点)のY座標
                                cellTop = cellHeight * 0.5 - imageHeight * 0.5;

                                // この値をExcelの行数に変換
                                cellRow = cellTop / yx;

                                //出力先のイメージ領域を図面に配置する場合、
                                // 左上(起点)のX座標
                                cellLeft = rulePx / xy;
                                // cellLeft is already in columns here (rulePx / xy), so it is
                                // copied without another division.
                                cellColumn = cellLeft;

                                // 横向き
                                isLand = false;
                            }
                            else
                            {
                                imageHeight = cellHeight;
                                imageWidth = imageHeight * imageWidthPx / imageHeightPx;

                                // イメージの出力幅を算出、罫線分を差し引く
                                imageWidth = imageWidth - rulePx * 2;

                                // イメージの出力高 罫線2本分を差し引く
                                imageHeight = imageHeight - rulePx * 2;

                                // 出力先のイメージ領域を図面に配置する場合、
                                // 左上(起点)のY座標
                                cellTop = rulePx / yx;
                                cellRow = cellTop;

                                // 出力先のイメージ領域を図面セルに配置する場合、
                                //左上(起点)のX座標
                                cellLeft = cellWidth * 0.5 - imageWidth * 0.5;

                                // この値をExcelの列数に変換
                                cellColumn = cellLeft / xy;

                                // 縦向き
                                isLand = true;
                            }
                        }
                        else
                        {
                            // Tall images are fitted to the area height first. If the width then
                            // fits, they are centred horizontally; otherwise they are fitted to
                            // the width and centred vertically.
                            imageHeight = cellHeight;
                            imageWidth = imageHeight * imageWidthPx / imageHeightPx;

                            if (imageWidth < cellWidth)
                            {
                                // Each side shrinks by two rule widths on its own, so the drawn
                                // aspect ratio differs slightly from the source.
                                imageWidth = imageWidth - rulePx * 2;

                                imageHeight = imageHeight - rulePx * 2;

                                // 出力先のイメージ領域を図面に配置する場合、
                                // 左上(起点)のY座標
                                cellTop = rulePx / yx;
                                // cellTop is already in rows in this branch, whereas the centred
                                // cellLeft below is still in pixels until divided by xy.
                                cellRow = cellTop;

                                // 出力先のイメージ領域を図面セルに配置する場合、
                                //左上(起点)のX座標
                                cellLeft = cellWidth * 0.5 - imageWidth * 0.5;
                                // この値をExcelの列数に変換
                                cellColumn = cellLeft / xy;

                                // 縦向き
                                isLand = true;
                            }
                            else
                            {
                                imageWidth = cellWidth;
                                imageHeight = imageWidth * imageHeightPx / imageWidthPx;

                                // イメージの出力幅を算出、罫線分を差し引く
                                imageWidth = imageWidth - rulePx * 2;

                                // イメージの出力高 罫線2本分を差し引く
                                imageHeight = imageHeight - rulePx * 2;

                                // 出力先のイメージ領域を図面に配置する場合、
                                // 左上(起点)のY座標
                                cellTop = cellHeight * 0.5 - imageHeight * 0.5;

                                // この値をExcelの行数に変換
                                cellRow = cellTop / yx;

                                //出力先のイメージ領域を図面に配置する場合、
                                // 左上(起点)のX座標
                                cellLeft = rulePx / xy;
                                cellColumn = cellLeft;

                                // 横向き
                                isLand = false;
                            }
                        }

                        // 画像のピクセル数をEMUに変換
                        int widthEMU = (int)this.ConvPixelToEMU(imageWidth);
                        // Both sizes go to EMU through ConvPixelToEMU and are truncated to int.
                        int heightEMU = (int)this.ConvPixelToEMU(imageHeight);

                        // 紙面位置
                        Marker maker = new Marker();

                        // 余白分
                        double columnOff;
                        double rowOff;

                        int col;
                        int rw;

                        // 出力イメージ領域の右下になるセル
                        if (isLand)
                        {
                            // For height-fitted placement (isLand true), the anchor column is the
                            // one holding the image's right edge, and the remainder within it
                            // becomes the column offset. The row is the last row of the area, with
                            // an offset of one row minus one rule.
                            col = this.DrawingColumn - 1 + (int)((cellLeft + imageWidth) / xy);
                            rw = (this.PageRowCount * page) + (this.DrawingRow - 1) + (this.DrawingCellRowCount - 1);
                            columnOff = this.ConvPixelToEMU((cellLeft + imageWidth) % xy);
                            rowOff = this.ConvPixelToEMU(yx) - this.ConvPixelToEMU(rulePx);
                        }
                        else
                        {
                            // For width-fitted placement, the column is the area's last column
                            // with an offset of one column minus one rule, and the row comes from
                            // the image's bottom edge. In the 2000 x 1000 example, (496.7 + 494.7)
                            // / 24, about 41.3, gives row 3 + 41 = 44 on page 0, with about 7.3 px
                            // as the row offset.
                            col = this.DrawingColumn - 1 + (this.DrawingCellColumnCount - 1);
                            rw = (this.PageRowCount * page) + (this.DrawingRow - 1) + (int)((cellTop + imageHeight) / yx);
                            columnOff = this.ConvPixelToEMU(xy) - this.ConvPixelToEMU(rulePx);
                            rowOff = this.ConvPixelToEMU((cellTop + imageHeight) % yx);
                        }

                        maker.Col = col;
                        maker.ColOff = (int)columnOff;
                        maker.Row = rw;
                        maker.RowOff = (int)rowOff;

                        // マーカーを追加する
                        targetMakerList.Add(maker);

                        // The drawing is inserted as JPEG data from SaveJpeg, called with 80 as
                        // its second argument.
                        using (MemoryStream way = this.SaveJpeg(drawingImage, 80))
                        {
                            try
                            {
                                SL.Drawing.SLPicture picture = new SL.Drawing.SLPicture(way.GetBuffer(), DocumentFormat.OpenXml.Packaging.ImagePartType.Jpeg);
                                picture.ResizeInEMU(widthEMU, heightEMU);
                                // SetPosition takes fractional row and column indices, so cellRow
                                // and cellColumn place the top-left corner inside a cell, and the
                                // page term moves it down 66 rows per page.
                                picture.SetPosition(this.PageRowCount * page + this.DrawingRow - 1 + cellRow, this.DrawingColumn + cellColumn - 1);
                                this.sl.InsertPicture(picture);
                            }
                            catch (Exception ex)
                            {
                                // On the way out, error numbers are set in the order 108 here, 114
                                // in the outer catch and then 10 in MakeDocument; the first two
                                // rethrow.
                                SetErrNo(108);
                                throw;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetErrNo(114);
                throw;
            }
        }
    }
}
