/*
 * Right-hand variant of the three-per-page album. It inherits MakeDocument unchanged, and its
 * constructor only moves the labels to columns 2 and 3 and the photo to column 4.
 */
using System;
using SpreadsheetLight.Drawing;
using DalroVik.Properties;

namespace PhotoAlbum
{
    internal class PhotoAlbumVertial3Right : PhotoAlbumVertial3Left
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="template"></param>
        public PhotoAlbumVertial3Right(string template, float dpi)
            : base(template, dpi)
        {
            // The base constructor runs first. Values not repeated here, such as RuleWidth 1.25
            // and PhotoCellColumnCount 1, keep the base's settings, while BlockRow is computed
            // again from the values below.
            SheetName = "Vertical3Right";
            PageRowCount = 31;
            VertialMaxPhoto = 3;
            PageBreakColumn = 7;
            ColumnTitle = 2;
            ColumnContent = 3;
            RowHeader = 2;
            RowPlace = 3;
            RowTitle = 4;
            RowComment = 6;
            RowShotDate = 8;
            RowDrawing = 9;
            PhotoCellRowCount = 9;
            RowSpace = 1;
            BlockRow = PhotoCellRowCount + RowSpace;
            LineHeight = 25.5;      //EXCEL 列の高さ文字換算 = 26 「ぴったり一枚」時点を基準とした初期値
            PhotoColumn = 4;
            PhotoRow = 1;
            Type = PhotoAlbumType.Nomal;
        }

        /// <summary>
        /// 複製する
        /// </summary>
        /// <returns></returns>
        public override PhotoAlbumBase Clone()
        {
            // Like the base, this builds a new object from Template and Dpi instead of copying
            // fields.
            return new PhotoAlbumVertial3Right(Template, Dpi);
        }
    }
}
