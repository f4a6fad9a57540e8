/*
 * Lays out photos with their captions on a spreadsheet, three per page, each photo fitted into a
 * 9-row, 1-column area with its labels and values in the columns beside it. The constructor fixes
 * the grid constants that the derived classes reuse or change. MakeDocument needs the sheet
 * already loaded in sl and the photo list filled. It copies the first page's cells once for each
 * extra page, fits every bitmap into the photo area, inserts it as a picture, records a marker for
 * it and writes the caption cells. GetPhotoCellSize supplies the pixel size of the photo area that
 * all the fitting arithmetic depends on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using SpreadsheetLight;
using SpreadsheetLight.Drawing;
using BelvoZo;
using DalroVik.Properties;

namespace PhotoAlbum
{
    /// <summary>
    /// In this variant PhotoColumn is 1, labels are in column 4 and values in column 5; the derived
    /// classes inherit these properties and overwrite them in their own constructors after this one
    /// has run.
    /// </summary>
    internal class PhotoAlbumVertial3Left : PhotoAlbumBase
    {
        /// <summary>
        /// Rows per printed page. Each page holds three 10-row blocks plus one extra row, which
        /// together make up the 31.
        /// </summary>
        protected int PageRowCount { set; get; }
        protected int VertialMaxPhoto { set; get; }
        protected int PageBreakColumn { set; get; }
        protected int ColumnTitle { set; get; }
        protected int ColumnContent { set; get; }
        protected int RowHeader { set; get; }
        protected int RowPlace { set; get; }
        protected int RowTitle { set; get; }
        protected int RowComment { set; get; }
        protected int RowShotDate { set; get; }
        protected int RowDrawing { set; get; }
        protected int PhotoCellRowCount { set; get; }
        protected int PhotoCellColumnCount { set; get; }
        protected int RowSpace { set; get; }
        /// <summary>
        /// Rows from one photo to the next, photo area plus spacer: 9 + 1 = 10 here. It is computed
        /// once in the constructor, so a derived class that changes PhotoCellRowCount or RowSpace
        /// must compute it again.
        /// </summary>
        protected int BlockRow { set; get; }
        /// <summary>
        /// Row height in points. MakeDocument applies it to every used row, and GetPhotoCellSize
        /// uses the same value for the height of the photo area.
        /// </summary>
        protected double LineHeight { set; get; }
        protected int PhotoColumn { set; get; }
        protected int PhotoRow { set; get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="template"></param>
        public PhotoAlbumVertial3Left(string template, float dpi)
            : base(template, dpi)
        {
            SheetName = "Vertical3Left";
            PageRowCount = 31;
            VertialMaxPhoto = 3;
            PageBreakColumn = 7;
            ColumnTitle = 4;
            ColumnContent = 5;
            RowHeader = 2;
            RowPlace = 3;
            RowTitle = 4;
            RowComment = 6;
            RowShotDate = 8;
            RowDrawing = 9;
            PhotoCellRowCount = 9;
            PhotoCellColumnCount = 1;
            RowSpace = 1;
            BlockRow = PhotoCellRowCount + RowSpace;
            LineHeight = 25.5;      //EXCEL 列の高さ文字換算 = 26 「ぴったり一枚」時点を基準とした初期値
            PhotoColumn = 1;
            PhotoRow = 1;
            RuleWidth = 1.25;       //EXCEL 列の幅文字換算 = 1.86 「ぴったり一枚」時点を基準とした初期値
            Type = PhotoAlbumType.Nomal;
        }

        /// <summary>
        /// 複製する
        /// </summary>
        /// <returns></returns>
        public override PhotoAlbumBase Clone()
        {
            // Builds a new object from Template and Dpi instead of copying this object's fields,
            // so the layout constants come from the constructor again.
            return new PhotoAlbumVertial3Left(Template, Dpi);
        }

        /// <summary>
        /// 表示オブジェクトを生成する
        /// </summary>
        protected override bool MakeDocument(string outputPath, string creator)
        {
            //シートを複製する
            if (sl == null) return false;
            // Any exception from the work below ends in the catch at the bottom, which records
            // code 10 and makes the method return false instead of throwing.
            try
            {
                // A marker for each inserted picture is appended to this list, which GetMakerList
                // returns for the sheet named by ChangeSheetName.
                List<Marker> markerList = GetMakerList(ChangeSheetName);
                // The page count is the photo count divided by 3, rounded up: 7 photos give 2 with
                // remainder 1, so 3 pages. With no photos it is 0, no page is copied, and only row
                // 1 has its height set.
                var fileCount = (photoImageList.Count % VertialMaxPhoto) == 0 ? photoImageList.Count / VertialMaxPhoto : photoImageList.Count / VertialMaxPhoto + 1;
                for (int iSheet = 1; iSheet < fileCount; iSheet++)
                {
                    // Page iSheet starts at row iSheet × 31 + 1, which is A32 for page 2 and A63
                    // for page 3. The template's first page, A1:F31, is copied there and a page
                    // break is set at that row, so every page gets the template's cell layout.
                    string copyPos = string.Format("A{0}", iSheet * PageRowCount + 1);
                    sl.CopyCell("A1", "F31", copyPos);
                    sl.InsertPageBreak(PageRowCount * iSheet + 1, PageBreakColumn);  //改ページ設定
                }

                //セルサイズを設定する
                sl.SetRowHeight(1, fileCount * PageRowCount + 1, LineHeight);

                //最大セルサイズを算出する
                double cellWidth = 0;       //セル結合された横位置
                double cellHeight = 0;      //セル結合された縦位置
                // Only the width is read from the sheet. The height comes from LineHeight, the
                // same value just given to every row, so the computed area matches the sheet's
                // rows.
                GetPhotoCellSize(Dpi, ref cellWidth, ref cellHeight);

                //最大セル1個の大きさ
                double column = cellWidth / PhotoCellColumnCount;
                // This is the pixel size of one grid cell inside the photo area, and the
                // fractional row and column positions below are pixel distances divided by it. At
                // 96 dpi, a LineHeight of 25.5 gives 25.5 × 96 / 72 = 34 px per row and 306 px for
                // 9 rows.
                double row = cellHeight / PhotoCellRowCount;

                //カウントを初期化する
                double sheetBorderWidth = RuleWidth * Dpi / 72.0;       //目盛線半個分
                // blockIndex starts at -1 and goes up whenever photoIndex is a multiple of 3, so
                // it equals the page number counted from 0. Adding it to photoIndex × BlockRow
                // skips the one extra row on each page: the fourth photo (index 3) starts 3 × 10 +
                // 1 = 31 rows down, on page 2.
                int blockIndex = -1;
                int photoIndex = 0;

                //EXCELファイルを1枚ごと作る
                foreach (PhotoImage image in photoImageList)
                {
                    // Each photo is copied into a new Bitmap owned by this method and disposed by
                    // the using block below. The source bitmap, and the file stream if there is
                    // one, are released right after the copy.
                    Bitmap photoImage = null;
                    // A failure is first recorded with its own code: 6 for the edited copy, 7 for
                    // the file copy, 8 for the picture insert. The catch that ends this try then
                    // records 9 and the outer catch records 10, which also stops the remaining
                    // photos.
                    try
                    {
                        if (Edition)
                        {   //編集された画像
                            using (Bitmap newImage = CreateEditImage(image))
                            {
                                try
                                {
                                    photoImage = new Bitmap(newImage);
                                }
                                catch (Exception) { SetErrNo(6); throw; }      //"editImage.Clone()に失敗しました。"
                            }
                        }
                        else
                        {   //オリジナルの画像
                            using (var uriStream = File.OpenRead(image.JpegFullPath))
                            {
                                // The copy made with new Bitmap does not depend on the stream,
                                // which GDI+ needs open for as long as an image loaded with
                                // FromStream is used. That is why both usings can close before the
                                // picture is placed.
                                using (var srcBitmap = (Bitmap)System.Drawing.Image.FromStream(uriStream, false, false))
                                {
                                    try
                                    {
                                        photoImage = new Bitmap(srcBitmap);
                                    }
                                    catch (Exception) { SetErrNo(7); throw; }      //"srcBitmap.Clone()に失敗しました。"
                                }
                            }
                        }

                        //画像の効率的なカモフラ位置を算出する
                        using (photoImage)
                        {
                            //画素数
                            if (photoIndex % VertialMaxPhoto == 0) blockIndex++;
                            int pictureHeight = 0;
                            int pictureWidth = 0;
                            pictureHeight = photoImage.Height;
                            pictureWidth = photoImage.Width;

                            //行方向の割合の設定
                            double widthSize;
                            double heightSize;
                            double setRow;
                            double setColumn;
                            double setPriority = 0;
                            bool priorityFlg;

                            // The photo is fitted to the area with its aspect ratio kept, then
                            // shrunk by twice sheetBorderWidth in both directions.
                            // sheetBorderWidth is RuleWidth × Dpi / 72, about 1.67 px at 96 dpi.
                            // Landscape or square images first try the full width and portrait
                            // images the full height; if the other side then overflows, that other
                            // side is fitted instead.
                            if (pictureWidth >= pictureHeight)
                            {
                                //横長は横セル合わせ
                                widthSize = cellWidth;
                                heightSize = widthSize * pictureHeight / pictureWidth;
                                // Example with an area of 200 × 306 px. A 4000 × 3000 image
                                // becomes 200 × 150, which fits the height, so it is shrunk to
                                // 196.7 × 146.7 and centred vertically.
                                if (heightSize < cellHeight)
                                {
                                    //上下マージン発生
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    // setRow is a row position: the top margin in rows plus
                                    // PhotoRow. In the example it is (153 − 73.3) / 34 + 1 ≈ 3.34.
                                    // setColumn adds only the border as a fraction of the column:
                                    // 1 + 1.67 / 200 ≈ 1.008.
                                    setRow = ((cellHeight * 0.5 - heightSize * 0.5) / row) + PhotoRow;
                                    setPriority = sheetBorderWidth / column;
                                    setColumn = setPriority + PhotoColumn;
                                    priorityFlg = false;
                                }
                                else
                                {
                                    //左右マージン発生
                                    heightSize = cellHeight;
                                    widthSize = heightSize * pictureWidth / pictureHeight;
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    setRow = (sheetBorderWidth / row) + PhotoRow;
                                    // In this case setPriority holds the left margin in pixels,
                                    // whereas in the top/bottom case it holds a column fraction.
                                    // priorityFlg records which case applies, and the marker code
                                    // adds widthSize to this pixel value.
                                    setPriority = (cellWidth * 0.5 - widthSize * 0.5);
                                    setColumn = (setPriority / column) + PhotoColumn;
                                    priorityFlg = true;
                                }
                            }
                            else
                            {
                                //縦長は縦セル合わせ
                                heightSize = cellHeight;
                                widthSize = heightSize * pictureWidth / pictureHeight;
                                // Portrait images follow the same two cases as landscape ones with
                                // the roles of width and height swapped. The margin arithmetic in
                                // each case matches its landscape counterpart.
                                if (widthSize < cellWidth)
                                {
                                    //左右マージン発生
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    setRow = (sheetBorderWidth / row) + PhotoRow;
                                    setPriority = (cellWidth * 0.5 - widthSize * 0.5);
                                    setColumn = (setPriority / column) + PhotoColumn;
                                    priorityFlg = true;
                                }
                                else
                                {
                                    //上下マージン発生
                                    widthSize = cellWidth;
                                    heightSize = widthSize * pictureHeight / pictureWidth;
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    setRow = ((cellHeight * 0.5 - heightSize * 0.5) / row) + PhotoRow;
                                    setPriority = sheetBorderWidth / column;
                                    setColumn = setPriority + PhotoColumn;
                                    priorityFlg = false;
                                }
                            }

                            //シートサイズを算出する
                            long viewWidth = (long)ConvPixelToEMU(widthSize);
                            // Both sizes are converted from pixels with ConvPixelToEMU, because
                            // ResizeInEMU takes EMU.
                            long viewHeight = (long)ConvPixelToEMU(heightSize);

                            //描画位置の変数を求める
                            Marker marker = new Marker();
                            long offsetColumn;
                            long offsetRow;
                            int index;

                            //Markerインスタンスの値を指定する
                            if (priorityFlg)
                            {       //左右マージン発生
                                // Side margins. The column offset is the left margin plus the
                                // image width, and the row offset is one row less the border.
                                // index = 9 × (photoIndex + 1) + photoIndex + blockIndex, which is
                                // 9 for the first photo and 9 × 4 + 3 + 1 = 40 for the fourth.
                                offsetColumn = (int)ConvPixelToEMU(widthSize + setPriority);
                                offsetRow = (int)(ConvPixelToEMU(row) - ConvPixelToEMU(sheetBorderWidth));
                                index = PhotoCellRowCount * (photoIndex + 1) + RowSpace * photoIndex + blockIndex;
                            }
                            else
                            {       //上下マージン発生
                                // Top/bottom margins. The column offset is the full area width
                                // less the border. The row offset is the part of a row left over
                                // after the fraction in setRow: 3.34 leaves 0.66 × 34 ≈ 22.4 px.
                                // index = 1 + 10 × photoIndex + blockIndex + 9 − (int)setRow,
                                // which is 1 + 9 − 3 = 7 for the first photo.
                                offsetColumn = (int)(ConvPixelToEMU(cellWidth) - ConvPixelToEMU(sheetBorderWidth));
                                offsetRow = (int)ConvPixelToEMU((1 - setRow % 1) * row);
                                index = PhotoRow + PhotoCellRowCount * photoIndex + RowSpace * photoIndex + blockIndex + PhotoCellRowCount - (int)setRow;
                            }
                            
                            // Col is always PhotoColumn in this layout, because the photo area is
                            // a single column wide.
                            marker.Col = PhotoColumn;
                            marker.ColOff = (int)offsetColumn;
                            marker.Row = index;
                            marker.RowOff = (int)offsetRow;
                            markerList.Add(marker);

                            //写真情報を書き込む
                            using (MemoryStream ms = SaveJpeg(photoImage, 80L))
                            {
                                try
                                {
                                    SLPicture photo = new SLPicture(ms.GetBuffer(), DocumentFormat.OpenXml.Packaging.ImagePartType.Jpeg);
                                    photo.ResizeInEMU(viewWidth, viewHeight);
                                    // SetPosition takes fractional row and column positions. The
                                    // row is the block start, photoIndex × 10 + blockIndex, plus
                                    // setRow, which already includes PhotoRow.
                                    photo.SetPosition(photoIndex * BlockRow + setRow + blockIndex, setColumn);
                                    sl.InsertPicture(photo);
                                }
                                catch (Exception) { SetErrNo(8); throw; }      //"写真情報の書き込みに失敗しました。"
                            }
                        }

                        //文字情報を書き込む
                        sl.SetCellValue(photoIndex * BlockRow + RowHeader + blockIndex, ColumnTitle, Resources.item);
                        // Labels go in ColumnTitle at fixed row offsets inside the block. The
                        // header row also gets a fixed text in ColumnContent.
                        sl.SetCellValue(photoIndex * BlockRow + RowHeader + blockIndex, ColumnContent, Resources.contentJ);
                        sl.SetCellValue(photoIndex * BlockRow + RowPlace + blockIndex, ColumnTitle, Resources.location);
                        sl.SetCellValue(photoIndex * BlockRow + RowTitle + blockIndex, ColumnTitle, Resources.Title);
                        sl.SetCellValue(photoIndex * BlockRow + RowComment + blockIndex, ColumnTitle, Resources.Comment);
                        sl.SetCellValue(photoIndex * BlockRow + RowShotDate + blockIndex, ColumnTitle, Resources.ShotDate);
                        sl.SetCellValue(photoIndex * BlockRow + RowDrawing + blockIndex, ColumnTitle, Resources.bookName);

                        //"箇所"
                        SLStyle style = new SLStyle();
                        // Every value cell below is also registered in targetWrapTextList.
                        // MarkerWrap takes the column first and the row second, the reverse of
                        // SetCellValue.
                        int clm = ColumnContent;
                        int rowNo = photoIndex * BlockRow + RowPlace + blockIndex;
                        targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                        string placeNo = image.GetFlagNo();
                        int imgNo;
                        // A flag number that parses as an integer gets a P prefix and loses any
                        // leading zeros: "12" becomes "P12" and "007" becomes "P7". Any other text
                        // is written unchanged.
                        if (int.TryParse(placeNo, out imgNo))
                        {
                            placeNo = "P" + imgNo.ToString();
                        }
                        sl.SetCellValue(rowNo, clm, placeNo);
                        // Each value is written, read back as a string and written again, so the
                        // cell ends up holding whatever GetCellValueAsString returns for it.
                        sl.SetCellValue(rowNo, clm, sl.GetCellValueAsString(rowNo, clm));

                        //"題目"
                        clm = ColumnContent;
                        rowNo = photoIndex * BlockRow + RowTitle + blockIndex;
                        targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                        sl.SetCellValue(rowNo, clm, image.Title);
                        sl.SetCellValue(rowNo, clm, sl.GetCellValueAsString(rowNo, clm));

                        //"コメント"
                        clm = ColumnContent;
                        rowNo = photoIndex * BlockRow + RowComment + blockIndex;
                        targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                        sl.SetCellValue(rowNo, clm, image.Comment);
                        sl.SetCellValue(rowNo, clm, sl.GetCellValueAsString(rowNo, clm));

                        //"撮影日"
                        clm = ColumnContent;
                        rowNo = photoIndex * BlockRow + RowShotDate + blockIndex;
                        // The shot date cell is the only one also added to targetDateTimeCellList.
                        targetDateTimeCellList.Add(new MarkerWrap(clm, rowNo));
                        targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                        // Hyphens in Time become slashes and the text is stored. It is then read
                        // back with GetCellValueAsDateTime and stored again, so the cell holds a
                        // date value rather than text.
                        sl.SetCellValue(rowNo, clm, image.Time.Replace('-', '/'));
                        sl.SetCellValue(rowNo, clm, sl.GetCellValueAsDateTime(rowNo, clm));

                        //"図面名"
                        clm = ColumnContent;
                        rowNo = photoIndex * BlockRow + RowDrawing + blockIndex;
                        targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                        // The drawing name is the PdfName file name without its folder or
                        // extension.
                        sl.SetCellValue(rowNo, clm, Path.GetFileNameWithoutExtension(image.PdfName));
                        sl.SetCellValue(rowNo, clm, sl.GetCellValueAsString(rowNo, clm));

                        //ページ番号を増やす
                        photoIndex++;
                    }
                    catch (Exception) { SetErrNo(9); throw; }      //"写真情報のbmp変換及びシートへの張り込みに失敗しました。"
                }

                //表示状態を指定する
                switch (Settings.Default.PageDisplayType)
                {
                    // Settings.Default.PageDisplayType picks the sheet view: 1 gives page layout,
                    // 2 gives page-break preview, and any other value gives the normal view.
                    case 1:
                        {
                            var pageSettings = sl.GetPageSettings();
                            pageSettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageLayout;
                            sl.SetPageSettings(pageSettings);
                        }
                        break;
                    case 2:
                        {
                            var pageSettings = sl.GetPageSettings();
                            pageSettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageBreakPreview;
                            sl.SetPageSettings(pageSettings);
                        }
                        break;
                    default:
                        {
                            var pageSettings = sl.GetPageSettings();
                            pageSettings.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.Normal;
                            sl.SetPageSettings(pageSettings);
                        }
                        break;
                }

                //作成者を設定する
                if (creator != "")
                {
                    sl.DocumentProperties.Creator = creator;
                }
                // LastModifiedBy is cleared for every document. Creator is changed only when a
                // non-empty creator is passed.
                sl.DocumentProperties.LastModifiedBy = "";
            }
            catch (Exception)
            {
                SetErrNo(10);      //"ExcelApplicationのオブジェクトの生成に失敗しました。"
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写真セルの大きさを取得する
        /// </summary>
        /// <param name="dpi"></param>
        /// <param name="cellWidth"></param>
        /// <param name="cellHeight"></param>
        protected void GetPhotoCellSize(float dpi, ref double cellWidth, ref double cellHeight)
        {
            // Column PhotoColumn + 1 is read in points and multiplied by PhotoCellColumnCount, so
            // every column of the photo area is assumed to have that width. When sl is null, both
            // outputs keep the values passed in.
            if (sl != null)
            {
                //幅設定
                double width = sl.GetWidth(SLMeasureUnitTypeValues.Point, PhotoColumn + 1);
                // Points become pixels by × dpi / 72: a column 45 pt wide is 60 px at 96 dpi.
                cellWidth = width * dpi * PhotoCellColumnCount / 72;

                //高さ設定
                cellHeight = LineHeight * dpi * PhotoCellRowCount / 72;
            }
        }
    }
}
