/*
 * Lays out the same drawing page mirrored by reusing every step of ReportDrawingLeft and changing
 * only the constructor values. The place flag moves to column 3, the comments to columns 37, 12,
 * 32, 8 and 42, and the drawing area to start at column 46, with sheet name DrawingRight.
 */
using System;
using System.Collections.Generic;
using SpreadsheetLight;
using DocumentFormat.OpenXml.Packaging;
using PhotoAlbum;

namespace Report
{
    /// <summary>
    /// ﾚﾎﾟｰﾄﾌﾞｯｸ用ﾍﾞｰｽｸﾗｽ
    /// </summary>
    public class ReportDrawingRight : ReportDrawingLeft
    {
        /// <summary>
        /// 写真台帳作成ｸﾗｽ
        /// </summary>
        /// <returns>ﾚﾎﾟｰﾄｽﾌｫｰﾏｯﾄｵﾌﾞｼﾞｪｸﾄ</returns>
        public ReportDrawingRight(string template, float dpi)
            : base(template, dpi)
        {
            // シート名を作図選択に変更
            SheetName = "DrawingRight";

            // ﾍﾟｰｼﾞ4行数指定
            PageRowCount = 66;

            this.VertialMaxComment = 30;

            this.PageBreakColumn = 81;

            this.RowPlace = 6;

            // The base constructor has already set the left-hand values, and each assignment here
            // overrides one of them; the values repeated unchanged keep both layouts on the same
            // 66-row pages.
            this.ColumnPlace = 3;

            this.RowComment = 6;

            int[] dataComments = { 37, 12, 32, 8, 42 };
            ColumnCommentList.Clear();
            ColumnCommentList.AddRange(dataComments);

            this.RowSpan = 2;
            this.RowSpace = 1;

            this.DrawingRow = 4;
            this.DrawingColumn = 46;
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
            return new ReportDrawingRight(this.Template, this.Dpi);
        }
    }
}
