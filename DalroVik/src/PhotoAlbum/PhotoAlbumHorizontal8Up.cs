/*
 * Fills a spreadsheet template with photos, eight to a page in two rows of four, each with a block
 * of caption labels and values under it and per-page headers for target building and issuer. The
 * constructor sets the grid numbers that MakeDocument uses to place everything, and it relies on
 * base-class members such as sl, photoImageList, GetPhotoCellSize and SaveJpeg. MakeDocument first
 * copies the 41-row frame once for each extra page. For each photo it then scales the image to fit
 * its area, inserts it, records marker and text-cell positions in base-class lists, and writes the
 * caption values. A failure records an error number and makes MakeDocument return false.
 */
using DocumentFormat.OpenXml.Packaging;
using SpreadsheetLight;
using SpreadsheetLight.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DalroVik.Properties;
using BelvoZo;

namespace PhotoAlbum
{
    /// <summary>
    /// 横向き８枚貼りの写真台帳
    /// エクセルシート（枠）：A1～BB41（41行で１ページ）
    /// </summary>
    class PhotoAlbumHorizontal8Up : PhotoAlbumVertial6Up
    {
        // 専用変数
        // "検査結果"の列オフセット
        protected int ColumnResultTitleOffset { get; set; }
        protected int ColumnResultValueOffset { get; set; }
        // 発行者を出力するセルの列
        protected int ColumnInformantValue { get; set; }
        // 発行者を出力するセルの行
        protected int RowInformantValue { get; set; }



        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="template">テンプレートファイルのパス</param>
        /// <param name="dpi">画像の解像度</param>
        public PhotoAlbumHorizontal8Up(string template, float dpi)
            : base(template, dpi)
        {

            // Layout per page of A1:BB41: 2 rows × 4 columns of photos, each block 13 columns wide
            // and 11 photo rows + 4 text rows + 2 spacing rows = 17 rows tall. The photo blocks
            // start at rows 9 and 26, so the second block's text ends at row 40, inside the 41-row
            // page. Four 13-column blocks from column 1 end at column 52, before the break at
            // column 55.
            SheetName = "Horizontal8Up";
            //縦方向：１ページの行数
            PageRowCount = 41;
            //縦方向：１ページの写真数
            VertialMaxPhoto = 2;
            //改ページする列
            PageBreakColumn = 55;
            //写真の行数
            PhotoCellRowCount = 11;
            //行間間隔
            RowSpace = 1;

            //１行の行高
            LineHeight = 12.75;

            //写真開始列
            PhotoColumn = 1;

            //写真開始行
            PhotoRow = 9;//写真１枚目の開始行

            //横方向：１ページの写真数
            HorizontalMaxPhoto = 4;
            //1ページの写真枚数
            MaxPagePhoto = VertialMaxPhoto * HorizontalMaxPhoto;
            //写真の列数
            PhotoCellColumnCount = 13;
            //列間間隔
            ColumnSpace = 0;
            //写真下テキスト行数
            RowTextData = 4;//項目・場所・表題・撮影日

            // 帳票ブロック幅 - 右のブロック開始列から-1した列
            BlockHorizontalCount = PhotoCellColumnCount;
            // 縦方向のブロック
            BlockVerticalCount = PhotoCellRowCount + RowTextData + RowSpace * 2;

            // 対象建物の出力セル
            ColumnTargetBuildingTitle = 14;
            // Header positions are relative to each page: MakeDocument adds page index × 41, so
            // the target-building label on page 2 goes to row 47.
            RowTargetBuildingTitle = 6;
            ColumnTargetBuildingValue = 18;
            RowTargetBuildingValue = RowTargetBuildingTitle;

            // "検査結果"の列
            ColumnResultTitleOffset = 11;
            ColumnResultValueOffset = ColumnResultTitleOffset;

            //発行者の出力セル
            ColumnInformantValue = 46;
            RowInformantValue = 6;
            Type = PhotoAlbumType.Nomal;
        }

        /// <summary>
        /// コピーを作成。
        /// </summary>
        /// <returns>作成されたコピー</returns>
        public override PhotoAlbumBase Clone()
        {
            // Only the template path and resolution are passed on; the layout numbers are rebuilt
            // by the constructor rather than copied.
            return new PhotoAlbumHorizontal8Up(Template, Dpi);
        }

        protected override bool MakeDocument(string outputPath, string creator)
        {
            // Without an open sheet nothing can be written, so it returns false at once without
            // recording an error number.
            if (sl == null) return false;

            try
            {
                // A marker for each placed photo is appended to this list below.
                List<Marker> markerCList = GetMakerList(ChangeSheetName);

                // ページ数
                int PageCount = photoImageList.Count % MaxPagePhoto == 0 ? photoImageList.Count / MaxPagePhoto : photoImageList.Count / MaxPagePhoto + 1;

                // ページ区切りをつける
                for (int iPage = 1; iPage < PageCount; iPage++)
                {
                    // The page count is the ceiling of photos / 8, so 9 photos give 2 pages and 0
                    // photos give 0. For each page after the first, the A1:BB41 frame is copied to
                    // that page's first row (A42, A83, …) and a page break is added at that row
                    // and column 55.
                    string cell = string.Format("A{0}", (iPage * PageRowCount + 1));
                    sl.CopyCell("A1", "BB41", cell);
                    sl.InsertPageBreak(PageRowCount * iPage + 1, PageBreakColumn);
                }

                // 行の高さ
                sl.SetRowHeight(1, PageCount * PageRowCount + 1, LineHeight);


                // 一枚の最大写真エリアのサイズ
                double cellheight = 0;
                double cellwidth = 0;
                // GetPhotoCellSize fills in the width and height of one photo area at this
                // resolution; the sizes below stay in the same units until ConvPixelToEMU converts
                // them for the spreadsheet.
                GetPhotoCellSize(Dpi, ref cellwidth, ref cellheight);


                // １セルあたりのサイズ
                double PhotoImageEdgeWith = cellwidth / PhotoCellColumnCount;
                // One grid cell of the photo area, which spans 13 columns by 11 rows, is used to
                // turn offsets into fractional cell positions. The border that follows is
                // RuleWidth × Dpi / 72, turning a width in points into pixels at Dpi, since a
                // point is 1/72 inch.
                double PhotoImageEdgeHeight = cellheight / PhotoCellRowCount;
                // 一写真の画像に引く間隔
                double Ruleheight = RuleWidth * Dpi / 72;

                // 画像を関係する場所に出力
                int pictureCount = 0;
                // Placement uses pictureCount, which grows only after a photo is fully written.
                // Every failure is rethrown, so one bad photo ends the whole document.
                foreach (PhotoImage photoImage in photoImageList)
                {
                    Bitmap picture = null;

                    try
                    {
                        // 写真ファイルを読み込み
                        int picHeight = 0;		// 画像の元の高さ
                        int picWidth = 0;		// 画像の元の幅

                        // アルバム編集時
                        if (Edition == true)
                        {
                            // Edited albums take their image from CreateEditImage, copied into a
                            // new Bitmap so that picture outlives the disposed base image.
                            using (Bitmap baseimage = CreateEditImage(photoImage))
                            {
                                try
                                {
                                    picture = new Bitmap(baseimage);
                                }
                                catch (Exception)
                                {
                                    // 画像データ取得に失敗
                                    SetErrNo(16);
                                    // SetErrNo records this stage, and the exception goes on to
                                    // the per-photo catch, which records 19, and then to the outer
                                    // catch, which records 20 and returns false.
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            // 写真編集以外
                            using (FileStream s = File.OpenRead(photoImage.JpegFullPath))
                            using (Bitmap baseimage = (Bitmap)Bitmap.FromStream(s, false, false))
                            {
                                try
                                {
                                    // Image.FromStream needs its stream open for the whole life of
                                    // the image, so the pixels are copied into a separate Bitmap
                                    // before the stream and base image are disposed.
                                    picture = new Bitmap(baseimage);
                                }
                                catch (Exception)
                                {
                                    // 画像データ取得に失敗
                                    SetErrNo(17);
                                    throw;
                                }
                            }
                        }

                        // Disposes the copy once it has been placed and saved as JPEG.
                        using (picture)
                        {
                            picHeight = picture.Height;
                            picWidth = picture.Width;

                            double picdpi; // 挿入画像の高さ
                            double coldpi; // 挿入画像の幅
                            double row = 0;   // 縦方向の余白
                            double rate;   // 挿入開始行の比率
                            double col = 0;   // 横方向の余白
                            double colrate;   // 挿入開始列の比率
                            bool syokika;
                            // 横長写真の場合
                            if (picWidth >= picHeight)
                            {
                                // Landscape or square: the image is fitted to the area width first
                                // and refitted to the height if it overflows. Example with a
                                // 520×330 area and a 4000×3000 photo: the width fit gives a height
                                // of 390, which is at least 330, so it is refitted to 330 high and
                                // 440 wide.
                                coldpi = cellwidth;
                                picdpi = coldpi * picHeight / picWidth;
                                // 高さがエリアに収まる場合
                                if (picdpi < cellheight)
                                {
                                    // ボーダーをついかする
                                    coldpi -= Ruleheight * 2;
                                    // The border comes off both sides of each dimension, so the
                                    // picture is 2 × Ruleheight smaller each way.
                                    picdpi -= Ruleheight * 2;

                                    // 縦開始位置を中央にする
                                    row = cellheight * 0.5 - picdpi * 0.5;
                                    // Width-fitted case: centred vertically, with rate as that
                                    // margin in cell heights and colrate as the border in cell
                                    // widths.
                                    rate = row / PhotoImageEdgeHeight;

                                    // ボーダ
                                    col = Ruleheight / PhotoImageEdgeWith;
                                    colrate = col;
                                    syokika = false;
                                }
                                else
                                {
                                    picdpi = cellheight;
                                    // 切り替えた画像幅
                                    coldpi = picdpi * picWidth / picHeight;

                                    // ボーダーをついかする
                                    coldpi -= Ruleheight * 2;
                                    picdpi -= Ruleheight * 2;

                                    // ボーダ
                                    row = Ruleheight / PhotoImageEdgeHeight;
                                    rate = row;

                                    // 開始位置を中央にする
                                    col = cellwidth * 0.5 - coldpi * 0.5;
                                    // Height-fitted case: centred horizontally. Continuing the
                                    // example with a 2-pixel border: the width is 440 − 4 = 436,
                                    // col = 260 − 218 = 42, and with 40-pixel cells (520 / 13)
                                    // colrate is 1.05 columns.
                                    colrate = col / PhotoImageEdgeWith;
                                    // syokika is true for the height-fitted case and chooses how
                                    // the marker's end cell is computed below.
                                    syokika = true;
                                }
                            }
                            else
                            {
                                // 高さに合わせて比率計算
                                picdpi = cellheight;
                                // 切り替えた画像幅
                                coldpi = picdpi * picWidth / picHeight;

                                // 切り替えた画像幅がエリアに収まるか
                                if (coldpi < cellwidth)
                                {
                                    // ボーダをつける
                                    coldpi -= Ruleheight * 2;
                                    picdpi -= Ruleheight * 2;

                                    // ボーダ
                                    row = Ruleheight / PhotoImageEdgeHeight;
                                    // Portrait: the image is fitted to the height; if the width
                                    // then fits it is centred horizontally, otherwise it is
                                    // refitted to the width and centred vertically, mirroring the
                                    // landscape branch.
                                    rate = row;

                                    // 開始位置を中央にする
                                    col = cellwidth * 0.5 - coldpi * 0.5;
                                    colrate = col / PhotoImageEdgeWith;
                                    syokika = true;
                                }
                                else
                                {
                                    // 横幅に合わせて大きさを変える
                                    coldpi = cellwidth;
                                    picdpi = coldpi * picHeight / picWidth;

                                    // ボーダをつける
                                    coldpi -= Ruleheight * 2;
                                    picdpi -= Ruleheight * 2;

                                    // 縦開始位置を中央にする
                                    row = cellheight * 0.5 - picdpi * 0.5;
                                    rate = row / PhotoImageEdgeHeight;

                                    // ボーダ
                                    col = Ruleheight / PhotoImageEdgeWith;
                                    colrate = col;
                                    syokika = false;
                                }
                            }

                            // 写真の開始位置
                            int ColumnPhoto = (pictureCount % HorizontalMaxPhoto) * BlockHorizontalCount + PhotoColumn;
                            // Placement of photo n: column = (n mod 4) × 13 + 1, page = n / 8,
                            // block row = (n mod 8) / 4, top row = page × 41 + block row × 17 + 9.
                            // Example: n = 5 gives column 14, page 0, block row 1 and top row 26;
                            // n = 8 starts the second page at column 1, row 50.
                            int PageCount1 = pictureCount / MaxPagePhoto;
                            int RowPhoto = (pictureCount % MaxPagePhoto) / HorizontalMaxPhoto;
                            int RowPhoto1 = PageCount1 * PageRowCount + RowPhoto * BlockVerticalCount + PhotoRow;

                            // 写真を配置する

                            int width = (int)ConvPixelToEMU(coldpi);
                            int heigh = (int)ConvPixelToEMU(picdpi);

                            // 写真印付け範囲
                            int coll;
                            int colloff;
                            int rowl;
                            int rowloff;
                            Marker markerc = new Marker();
                            // The marker records the cell and in-cell offset of the picture's
                            // right and bottom edge. Height-fitted pictures end in the column
                            // reached by col + width, at row RowPhoto1 + 9, with a row offset of
                            // one cell less the border. Width-fitted pictures end at column
                            // ColumnPhoto + 12, with a column offset of one cell less the border,
                            // in the row reached by row + height.
                            if (syokika)
                            {
                                coll = ColumnPhoto + (int)((col + coldpi) / PhotoImageEdgeWith);
                                rowl = RowPhoto1 + PhotoCellRowCount - 2;
                                colloff = (int)ConvPixelToEMU((col + coldpi) % PhotoImageEdgeWith);
                                rowloff = (int)(ConvPixelToEMU(PhotoImageEdgeHeight) - ConvPixelToEMU(Ruleheight));
                            }
                            else
                            {
                                coll = ColumnPhoto + PhotoCellColumnCount - 1;
                                rowl = (RowPhoto1 - 1) + (int)((row + picdpi) / PhotoImageEdgeHeight);
                                colloff = (int)(ConvPixelToEMU(PhotoImageEdgeWith) - ConvPixelToEMU(Ruleheight));
                                rowloff = (int)ConvPixelToEMU((row + picdpi) % PhotoImageEdgeHeight);
                            }

                            markerc.Col = coll;
                            markerc.ColOff = colloff;
                            markerc.Row = rowl;
                            markerc.RowOff = rowloff;
                            markerCList.Add(markerc);

                            // SaveJpeg encodes at quality 80, and the stream's buffer goes
                            // straight to SLPicture. The picture is sized in EMU and anchored at
                            // fractional positions: the row is shifted by one and offset by rate,
                            // and the column is offset by colrate.
                            using (MemoryStream st = SaveJpeg(picture, 80)) // 画質 80
                            {
                                try
                                {
                                    SLPicture slp = new SLPicture(st.GetBuffer(), DocumentFormat.OpenXml.Packaging.ImagePartType.Jpeg);
                                    slp.ResizeInEMU(width, heigh);
                                    slp.SetPosition(RowPhoto1 - 1 + rate, ColumnPhoto + colrate);
                                    sl.InsertPicture(slp);
                                }
                                catch (Exception)
                                {
                                    // 画像挿入処理に失敗
                                    SetErrNo(18);
                                    throw;
                                }
                            }

                            // テキスト
                            // 項⽬ 
                            sl.SetCellValue(RowPhoto1 + PhotoCellRowCount, ColumnPhoto + 1, Resources.item);
                            // The caption labels go in the four rows under the photo, from top row
                            // + 11 to + 14, in the block's second column; the inspection-result
                            // label sits 11 columns right of the block start on the first of those
                            // rows.
                            sl.SetCellValue(RowPhoto1 + PhotoCellRowCount, ColumnPhoto + ColumnResultTitleOffset, Resources.inspectionResults);
                            sl.SetCellValue(RowPhoto1 + PhotoCellRowCount + 1, ColumnPhoto + 1, Resources.location);
                            sl.SetCellValue(RowPhoto1 + PhotoCellRowCount + 2, ColumnPhoto + 1, Resources.Title);
                            sl.SetCellValue(RowPhoto1 + PhotoCellRowCount + 3, ColumnPhoto + 1, Resources.ShotDate);

                            // The page headers are written again for every photo, landing on the
                            // same cells of its page each time.
                            sl.SetCellValue(PageCount1 * PageRowCount + RowTargetBuildingTitle, ColumnTargetBuildingTitle, Resources.targetBuilding);

                            SLStyle style = new SLStyle();

                            // 出力先セル
                            int targetinScol;
                            int targetinScoll;

                            // 写真番号
                            targetinScol = ColumnPhoto + 4;
                            targetinScoll = RowPhoto1 + PhotoCellRowCount + 1;
                            // These lists store the column and then the row of each caption and
                            // header cell, and the date cell also goes in the date list. The
                            // header cells are added once per photo, so a full page adds them
                            // eight times.
                            targetWrapTextList.Add(new MarkerWrap(targetinScol, targetinScoll));

                            // 表題
                            targetinScol = ColumnPhoto + 4;
                            targetinScoll = RowPhoto1 + PhotoCellRowCount + 2;
                            targetWrapTextList.Add(new MarkerWrap(targetinScol, targetinScoll));

                            // 撮影日
                            targetinScol = ColumnPhoto + 4;
                            targetinScoll = RowPhoto1 + PhotoCellRowCount + 3;
                            targetDateTimeCellList.Add(new MarkerWrap(targetinScol, targetinScoll));
                            targetWrapTextList.Add(new MarkerWrap(targetinScol, targetinScoll));

                            // 対象建物
                            targetinScol = ColumnTargetBuildingValue;
                            targetinScoll = PageCount1 * PageRowCount + RowTargetBuildingValue;
                            targetWrapTextList.Add(new MarkerWrap(targetinScol, targetinScoll));

                            // 発行者
                            targetinScol = ColumnInformantValue;
                            targetinScoll = PageCount1 * PageRowCount + RowInformantValue;
                            targetWrapTextList.Add(new MarkerWrap(targetinScol, targetinScoll));

                            // 写真番号
                            targetinScol = ColumnPhoto + 4;
                            targetinScoll = RowPhoto1 + PhotoCellRowCount + 1;
                            // A purely numeric number gets a "P" prefix and loses leading zeros
                            // through int parsing, so "007" becomes "P7"; any other text is
                            // written as it is. It goes on the row of the second caption label.
                            string str = photoImage.GetFlagNo();
                            int tempPhotoNumber;
                            if (int.TryParse(str, out tempPhotoNumber))
                            {
                                // 数字だけならプレフィックスを付加
                                str = "P" + tempPhotoNumber.ToString();
                            }
                            sl.SetCellValue(targetinScoll, targetinScol, str);
                            sl.SetCellValue(targetinScoll, targetinScol, sl.GetCellValueAsString(targetinScoll, targetinScol));

                            // 表題
                            targetinScol = ColumnPhoto + 4;
                            targetinScoll = RowPhoto1 + PhotoCellRowCount + 2;
                            sl.SetCellValue(targetinScoll, targetinScol, photoImage.Title);
                            sl.SetCellValue(targetinScoll, targetinScol, sl.GetCellValueAsString(targetinScoll, targetinScol));

                            // 日付 
                            targetinScol = ColumnPhoto + 4;
                            targetinScoll = RowPhoto1 + PhotoCellRowCount + 3;
                            sl.SetCellValue(targetinScoll, targetinScol, photoImage.Time.Replace('-', '/'));
                            // '-' in the date text becomes '/', then the cell is rewritten with
                            // the value GetCellValueAsDateTime reads back, so it holds a date
                            // rather than the raw text.
                            sl.SetCellValue(targetinScoll, targetinScol, sl.GetCellValueAsDateTime(targetinScoll, targetinScol));

                            // 対象建物
                            targetinScol = ColumnTargetBuildingValue;
                            targetinScoll = PageCount1 * PageRowCount + RowTargetBuildingValue;
                            sl.SetCellValue(targetinScoll, targetinScol, TargetBuilding);
                            sl.SetCellValue(targetinScoll, targetinScol, sl.GetCellValueAsString(targetinScoll, targetinScol));

                            // 発行者
                            targetinScol = ColumnInformantValue;
                            targetinScoll = PageCount1 * PageRowCount + RowInformantValue;
                            sl.SetCellValue(targetinScoll, targetinScol, creator);
                            sl.SetCellValue(targetinScoll, targetinScol, sl.GetCellValueAsString(targetinScoll, targetinScol));

                            pictureCount += 1;
                        }
                    }
                    catch (Exception)
                    {
                        // 写真の追加に失敗
                        SetErrNo(19);
                        throw;
                    }
                }

                // ページ表示形式
                SLPageSettings sps = sl.GetPageSettings();
                // PageDisplayType 1 opens the sheet in page layout view, 2 in page-break preview,
                // and any other value in normal view.
                switch (Settings.Default.PageDisplayType)
                {
                    case 1:
                        sps.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageLayout;
                        break;
                    case 2:
                        sps.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.PageBreakPreview;
                        break;
                    default:
                        sps.View = DocumentFormat.OpenXml.Spreadsheet.SheetViewValues.Normal;
                        break;
                }
                sl.SetPageSettings(sps);

                // 作成者
                if (creator != "") sl.DocumentProperties.Creator = creator;
                // The author is set only when a creator name is given, and the last-modified name
                // is always cleared.
                sl.DocumentProperties.LastModifiedBy = "";

            }
            catch (Exception)
            {
                // 帳票の作成に失敗
                SetErrNo(20);
                // Every error, including the rethrown per-photo ones, ends here: error 20 is
                // recorded and false is returned instead of an exception.
                return false;
            }
            return true;
        }
    }
}
