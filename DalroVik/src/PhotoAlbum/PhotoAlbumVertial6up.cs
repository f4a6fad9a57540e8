/*
 * Lays out six photos per 50-row page, in three rows of two. Each photo fills a 12-row, 7-column
 * area with two caption rows below it, and each page carries a target-building line near its top.
 * The class inherits the grid properties and GetPhotoCellSize from the three-per-page class and
 * replaces MakeDocument. The fitting arithmetic is the same, but every position comes from
 * photoIndex split into page, row on the page and left or right slot. Failures are recorded with
 * codes 11 to 15 and end in a false return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using SpreadsheetLight;
using SpreadsheetLight.Drawing;
using DalroVik.Properties;
using BelvoZo;

namespace PhotoAlbum
{
    internal class PhotoAlbumVertial6Up : PhotoAlbumVertial3Left
    {
        /// <summary>
        /// Photos side by side in one row of a page. Multiplied by VertialMaxPhoto it gives
        /// MaxPagePhoto, 3 × 2 = 6.
        /// </summary>
        protected int HorizontalMaxPhoto { set; get; }
        protected int MaxPagePhoto { set; get; }
        protected int ColumnSpace { set; get; }
        protected int RowTextData { set; get; }
        /// <summary>
        /// Columns from one photo slot to the next, 7 + 1 = 8, so the slots start at columns 1 and
        /// 9.
        /// </summary>
        protected int BlockHorizontalCount { set; get; }
        /// <summary>
        /// Rows from one photo row to the next: 12 photo rows, 2 caption rows and 2 spacer rows, 16
        /// in all. With PhotoRow 4, photo areas start at rows 4, 20 and 36 of each page.
        /// </summary>
        protected int BlockVerticalCount { set; get; }
        /// <summary>
        /// Caption columns are offsets from the slot's first column: shot date label +1 and value
        /// +3, location label +6 and value +7.
        /// </summary>
        protected int ColumnPlaceTitleOffset { set; get; }
        protected int ColumnPlaceValueOffset { set; get; }
        protected int ColumnShotDateTitleOffset { set; get; }
        protected int ColumnShotDateValueOffset { set; get; }
        /// <summary>
        /// The target-building label and value sit in row 2 of every page, in columns 2 and 4,
        /// whichever slot the photo uses.
        /// </summary>
        protected int ColumnTargetBuildingTitle { set; get; }
        protected int RowTargetBuildingTitle { set; get; }
        protected int ColumnTargetBuildingValue { set; get; }
        protected int RowTargetBuildingValue { set; get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="template"></param>
        public PhotoAlbumVertial6Up(string template, float dpi)
            : base(template, dpi)
        {
            Template = template;
            SheetName = "Vertical6Up";
            PageRowCount = 50;
            VertialMaxPhoto = 3;
            PageBreakColumn = 18;
            RowPlace = 12;
            PhotoCellRowCount = 12;
            RowSpace = 1;
            LineHeight = 15.0;      //EXCEL 列の高さ文字換算 = 19 「ぴったり一枚」時点を基準とした初期値
            PhotoColumn = 1;
            PhotoRow = 4;
            RuleWidth = 1.5;        //EXCEL 列の幅文字換算 = 2.0 「ぴったり一枚」時点を基準とした初期値
            HorizontalMaxPhoto = 2;
            MaxPagePhoto = VertialMaxPhoto * HorizontalMaxPhoto;
            // These assignments overwrite the base constructor's values. BlockRow is not computed
            // again and keeps the base's 10, but this class never reads it.
            PhotoCellColumnCount = 7;
            ColumnSpace = 1;
            RowTextData = 2;
            BlockHorizontalCount = PhotoCellColumnCount + ColumnSpace;
            BlockVerticalCount = PhotoCellRowCount + RowTextData + RowSpace * 2;
            ColumnPlaceTitleOffset = 6;
            ColumnPlaceValueOffset = ColumnPlaceTitleOffset + 1;
            ColumnShotDateTitleOffset = 1;
            ColumnShotDateValueOffset = ColumnShotDateTitleOffset + 2;
            ColumnTargetBuildingTitle = 2;
            RowTargetBuildingTitle = 2;
            ColumnTargetBuildingValue = 4;
            RowTargetBuildingValue = RowTargetBuildingTitle;
            Type = PhotoAlbumType.Nomal;
        }

        /// <summary>
        /// 複製する
        /// </summary>
        /// <returns></returns>
        public override PhotoAlbumBase Clone()
        {
            // Like the base, this builds a new object from Template and Dpi.
            return new PhotoAlbumVertial6Up(Template, Dpi);
        }

        /// <summary>
        /// 表示オブジェクトを生成する
        /// </summary>
        protected override bool MakeDocument(string outputPath, string creator)
        {
            //シートを複製する
            if (sl == null) return false;
            try
            {
                List<Marker> markerList = GetMakerList(ChangeSheetName);
                // The page count is the photo count divided by 6, rounded up: 13 photos give 3
                // pages. Each extra page gets a copy of A1:Q50 at row iSheet × 50 + 1, that is A51
                // and A101, and a page break there at column 18.
                var fileCount = (photoImageList.Count % MaxPagePhoto) == 0 ? photoImageList.Count / MaxPagePhoto : photoImageList.Count / MaxPagePhoto + 1;
                for (int iSheet = 1; iSheet < fileCount; iSheet++)
                {
                    string copyPos = string.Format("A{0}", iSheet * PageRowCount + 1);
                    sl.CopyCell("A1", "Q50", copyPos);
                    sl.InsertPageBreak(PageRowCount * iSheet + 1, PageBreakColumn);  //改ページ設定
                }

                //セルサイズを設定する
                sl.SetRowHeight(1, fileCount * PageRowCount + 1, LineHeight);

                //最大セルサイズを算出する
                double cellWidth = 0;       //セル結合された横位置
                double cellHeight = 0;      //セル結合された縦位置
                GetPhotoCellSize(Dpi, ref cellWidth, ref cellHeight);

                //最大セル1個の大きさを算出する
                double column = cellWidth / PhotoCellColumnCount;
                // At 96 dpi a LineHeight of 15 gives 20 px per row and 240 px for 12 rows. If
                // column 2 is 45 pt, which is 60 px, the 7-column area is 420 px wide.
                double row = cellHeight / PhotoCellRowCount;

                //カウントを初期化する
                double sheetBorderWidth = RuleWidth * Dpi / 72.0;       //目盛線半個分
                // There is no blockIndex here, because page and slot are worked out from
                // photoIndex alone.
                int photoIndex = 0;

                //EXCELファイルを1枚ごと作る
                foreach (PhotoImage image in photoImageList)
                {
                    Bitmap photoImage = null;
                    // A failure is first recorded with its own code: 11 for the edited copy, 12
                    // for the file copy, 13 for the picture insert. The catch that ends this try
                    // then records 14, and the outer catch records 15 and returns false.
                    try
                    {
                        int pictureHeight = 0;
                        int pictureWidth = 0;
                        if (Edition)
                        {   //編集された画像
                            using (Bitmap newImage = CreateEditImage(image))
                            {
                                try
                                {
                                    photoImage = new Bitmap(newImage);
                                }
                                catch (Exception) { SetErrNo(11); throw; }      //"editImage.Clone()に失敗しました。"
                            }
                        }
                        else
                        {   //オリジナルの画像
                            using (var uriStream = File.OpenRead(image.JpegFullPath))
                            {
                                // As in the base, the image is copied so that the file stream can
                                // close before the picture is placed.
                                using (var srcBitmap = (Bitmap)System.Drawing.Image.FromStream(uriStream, false, false))
                                {
                                    try
                                    {
                                        photoImage = new Bitmap(srcBitmap);
                                    }
                                    catch (Exception) { SetErrNo(12); throw; }      //"srcBitmap.Clone()に失敗しました。"
                                }
                            }
                        }

                        //画像の効率的なカモフラ位置を算出する
                        using (photoImage)
                        {
                            //画素数
                            pictureHeight = photoImage.Height;
                            pictureWidth = photoImage.Width;

                            //行方向の割合の設定
                            double widthSize;
                            double heightSize;
                            double setRow;
                            double setColumn;
                            double offsetHeight = 0;
                            double setPriority = 0;
                            bool priorityFlg;

                            // The fitting matches the base, except that setRow and setColumn are
                            // measured from the slot's top-left cell and do not include PhotoRow
                            // or PhotoColumn. sheetBorderWidth is 1.5 × 96 / 72 = 2 px at 96 dpi.
                            if (pictureWidth >= pictureHeight)
                            {
                                //横長は横セル合わせ
                                widthSize = cellWidth;
                                heightSize = widthSize * pictureHeight / pictureWidth;
                                if (heightSize < cellHeight)
                                {
                                    //上下マージン発生
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    // In the top/bottom-margin cases offsetHeight is the top
                                    // margin in pixels, and the marker code adds heightSize to it.
                                    offsetHeight = cellHeight * 0.5 - heightSize * 0.5;
                                    setRow = offsetHeight / row;
                                    setPriority = sheetBorderWidth / column;
                                    setColumn = setPriority;
                                    priorityFlg = false;
                                }
                                else
                                {
                                    //左右マージン発生
                                    heightSize = cellHeight;
                                    // Example with a 420 × 240 px area. A 4000 × 3000 image would
                                    // be 420 × 315 at full width, which is too high, so it becomes
                                    // 320 × 240 and then 316 × 236. This gives setRow = 2 / 20 =
                                    // 0.1, setPriority = 210 − 158 = 52 px and setColumn = 52 / 60
                                    // ≈ 0.87.
                                    widthSize = heightSize * pictureWidth / pictureHeight;
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    // In the side-margin cases offsetHeight holds a row fraction
                                    // instead of pixels. Only the pixel value from the top/bottom
                                    // cases is read later.
                                    offsetHeight = sheetBorderWidth / row;
                                    setRow = offsetHeight;
                                    setPriority = cellWidth * 0.5 - widthSize * 0.5;
                                    setColumn = setPriority / column;
                                    priorityFlg = true;
                                }
                            }
                            else
                            {
                                //縦長は縦セル合わせ
                                heightSize = cellHeight;
                                widthSize = heightSize * pictureWidth / pictureHeight;
                                if (widthSize < cellWidth)
                                {
                                    //左右マージン発生
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    offsetHeight = sheetBorderWidth / row;
                                    setRow = offsetHeight;
                                    setPriority = cellWidth * 0.5 - widthSize * 0.5;
                                    setColumn = setPriority / column;
                                    priorityFlg = true;
                                }
                                else
                                {
                                    //上下マージン発生
                                    widthSize = cellWidth;
                                    heightSize = widthSize * pictureHeight / pictureWidth;
                                    widthSize -= sheetBorderWidth * 2;
                                    heightSize -= sheetBorderWidth * 2;
                                    offsetHeight = cellHeight * 0.5 - heightSize * 0.5;
                                    setRow = offsetHeight / row;
                                    setPriority = sheetBorderWidth / column;
                                    setColumn = setPriority;
                                    priorityFlg = false;
                                }
                            }

                            //グループのオフセットを計算する
                            int row_group = photoIndex % HorizontalMaxPhoto * BlockHorizontalCount + PhotoColumn;
                            int row_page = photoIndex / MaxPagePhoto;
                            int row_seq = (photoIndex % MaxPagePhoto) / HorizontalMaxPhoto; //1ページ内の何番目か
                            int cellRow = (row_page * PageRowCount) + (row_seq * BlockVerticalCount) + PhotoRow;

                            //写真サイズを算出する
                            long pictureOffsetWidth = (int)ConvPixelToEMU(widthSize);
                            long pictureOffsetHeight = (int)ConvPixelToEMU(heightSize);

                            //描画位置の変数を求める
                            Marker marker = new Marker();
                            long offsetColumn;
                            long offsetRow;
                            int cellColumn;
                            int markerRow;

                            if (priorityFlg)
                            {       //左右マージン発生
                                // Side margins. The right edge lies setPriority + widthSize px
                                // into the area; its whole columns pick the marker column and the
                                // remainder becomes the offset. In the example 368 px is 6 columns
                                // plus 8 px, so Col is row_group + 6 and ColOff is 8 px converted
                                // to EMU.
                                cellColumn = row_group + (int)((setPriority + widthSize) / column);  //整数:今つくっているマーカのカラム
                                // The marker row is always cellRow + 10 in this case, and the row
                                // offset below is one row less the border.
                                markerRow = cellRow + PhotoCellRowCount - 2;

                                //Markerインスタンスの値を指定する
                                offsetColumn = (int)ConvPixelToEMU((setPriority + widthSize) % column);
                                offsetRow = (int)(ConvPixelToEMU(row) - ConvPixelToEMU(sheetBorderWidth));
                            }
                            else
                            {       //上下マージン発生
                                // Top/bottom margins. The marker column is the area's last column,
                                // row_group + 6, with an offset of one column less the border.
                                cellColumn = row_group + PhotoCellColumnCount - 1;
                                // The row is cellRow − 1 plus the whole rows in offsetHeight +
                                // heightSize, and the remainder in pixels becomes RowOff.
                                markerRow = cellRow - 1 + (int)((offsetHeight + heightSize) / row);

                                //Markerインスタンスの値を指定する
                                offsetColumn = (int)(ConvPixelToEMU(column) - ConvPixelToEMU(sheetBorderWidth));
                                offsetRow = (int)ConvPixelToEMU((offsetHeight + heightSize) % row);
                            }

                            marker.Col = cellColumn;
                            marker.ColOff = (int)offsetColumn;
                            marker.Row = markerRow;
                            marker.RowOff = (int)offsetRow;
                            markerList.Add(marker);

                            //写真情報を書き込む
                            using (MemoryStream ms = SaveJpeg(photoImage, 80L))
                            {
                                try
                                {
                                    // The bytes are JPEG from SaveJpeg, and the part type given
                                    // here is Jpeg.
                                    SLPicture photo = new SLPicture(ms.GetBuffer(), DocumentFormat.OpenXml.Packaging.ImagePartType.Jpeg);
                                    photo.ResizeInEMU(pictureOffsetWidth, pictureOffsetHeight);
                                    // The picture's top-left position is cellRow − 1 + setRow and
                                    // row_group + setColumn, which is 3.1 and about 1.87 for the
                                    // first photo in the example.
                                    photo.SetPosition(cellRow - 1 + setRow, row_group + setColumn);
                                    sl.InsertPicture(photo);
                                }
                                catch (Exception) { SetErrNo(13); throw; }      //"写真情報の書き込みに失敗しました。"
                            }

                            //文字情報を書き込む
                            sl.SetCellValue(cellRow + PhotoCellRowCount, row_group + ColumnShotDateTitleOffset, Resources.ShotDate);
                            // Caption labels go in the two rows below the photo area: shot date
                            // and location on row cellRow + 12, remarks on row cellRow + 13.
                            sl.SetCellValue(cellRow + PhotoCellRowCount, row_group + ColumnPlaceTitleOffset, Resources.location);
                            sl.SetCellValue(cellRow + PhotoCellRowCount + 1, row_group + ColumnShotDateTitleOffset, Resources.remarks);
                            // This is the same cell for every photo on a page, so the page's
                            // target-building label is written again for each of them.
                            sl.SetCellValue(row_page * PageRowCount + RowTargetBuildingTitle, ColumnTargetBuildingTitle, Resources.targetBuilding + ":");

                            //"撮影日"
                            SLStyle style = new SLStyle();
                            int clm = row_group + ColumnShotDateValueOffset;
                            int rowNo = cellRow + PhotoCellRowCount;
                            style = sl.GetCellStyle(rowNo, clm);
                            // The date cell's existing style is read, given this format and
                            // written back before the value is set, instead of using
                            // targetDateTimeCellList as the base does. The backslash escapes the
                            // space in the format code.
                            style.FormatCode = "yyyy/m/d\\ h:mm:ss";
                            targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                            sl.SetCellStyle(rowNo, clm, style);
                            // Hyphens become slashes, and the text is then read back as a DateTime
                            // and stored again as a date value.
                            sl.SetCellValue(rowNo, clm, image.Time.Replace('-', '/'));
                            sl.SetCellValue(rowNo, clm, sl.GetCellValueAsDateTime(rowNo, clm));

                            //"箇所"
                            clm = row_group + ColumnPlaceValueOffset;
                            rowNo = cellRow + PhotoCellRowCount;
                            targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                            string placeNo = image.GetFlagNo();
                            int imgNo;
                            // Same P rule as the base: "007" becomes "P7", and non-numeric flags
                            // are kept as they are.
                            if (int.TryParse(placeNo, out imgNo))
                            {
                                placeNo = "P" + imgNo.ToString();
                            }
                            sl.SetCellValue(rowNo, clm, placeNo);
                            sl.SetCellValue(rowNo, clm, sl.GetCellValueAsString(rowNo, clm));

                            //"標的建物"
                            clm = ColumnTargetBuildingValue;
                            // TargetBuilding goes to row page × 50 + 2, column 4. With several
                            // photos on a page it is rewritten, and added to targetWrapTextList,
                            // once for each photo.
                            rowNo = row_page * PageRowCount + RowTargetBuildingValue;
                            targetWrapTextList.Add(new MarkerWrap(clm, rowNo));
                            sl.SetCellValue(rowNo, clm, TargetBuilding);
                            sl.SetCellValue(rowNo, clm, sl.GetCellValueAsString(rowNo, clm));

                            //ページ番号を増やす
                            photoIndex++;
                        }
                    }
                    catch (Exception) { SetErrNo(14); throw; }      //"写真情報のbmp変換及びシートへの張り込みに失敗しました。"
                }

                //表示状態を指定する
                switch (Settings.Default.PageDisplayType)
                {
                    // As in the base, PageDisplayType 1 gives page layout, 2 gives page-break
                    // preview, and any other value gives the normal view.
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
                // LastModifiedBy is always cleared, while Creator changes only when a non-empty
                // creator is passed.
                sl.DocumentProperties.LastModifiedBy = "";
            }
            catch (Exception)
            {
                SetErrNo(15);      //"ExcelApplicationのオブジェクトの生成に失敗しました。"
                return false;
            }
            return true;
        }
    }
}
