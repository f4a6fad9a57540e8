/*
 * Book-format report model. SetPhotoAlbumObj looks up a format row by name and asks
 * ReportBookModel for the matching layout object at the given dpi. CreateFormatImage renders every
 * page of a file to bitmaps and fills photoAlbumImageTable with consecutive page numbers, updating
 * pageMin and pageMax.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using Report;

namespace DalroVik.fol_preview
{
    public class ReportOutputBookModel : ReportOutputModel
    {
        public ReportOutputBookModel()
        {
        }

        /**
         * <summary>
         * 帳票レイアウトオブジェクト作成
         * <param name="formName">帳票フォーマット名</param>
         * <param name="dpi">印刷解像度</param>
         * <returns>成功ならtrue、失敗ならfalse</returns>
         * </summary>
         */
        public override bool SetPhotoAlbumObj(string formName, float dpi)
        {
            // Rows.Find searches the table's primary key and returns null when formName has no
            // row.
            DataRow formatRow = ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find(formName);
            if (formatRow != null)
            {
                photoAlbumObj = ReportBookModel.Instance.GetPhotoAlbumObj((string)formatRow["FileName"], dpi);
            }
            // When no row matches, photoAlbumObj is not assigned here, so the result depends on
            // the value it already holds.
            if (photoAlbumObj == null)
            {
                return false;
            }
            return true;
        }

        public virtual bool CreateFormatImage(string file)
        {
            int i = 1;
            SortedList<int, Bitmap> imageList = new SortedList<int, Bitmap>();

            ClearPhotoAlbumImageTable();
            // コントロールイメージ作成
            i = 1;
            // Starting at Int32.MaxValue and 0 lets the first page set both bounds; with no pages
            // they stay at these values.
            pageMin = Int32.MaxValue;
            pageMax = 0;
            if (ReportBookModel.Instance.CreateImageAllPage(file, ref imageList))
            {
                // コントロールイメージ作成
                foreach (var keyValue in imageList)
                {
                    DataRow imageTableRow = photoAlbumImageTable.NewRow();
                    imageTableRow[PhotoAlbumImageTablePageNo] = i;
                    imageTableRow[PhotoAlbumImageTableImage] = keyValue.Value;
                    photoAlbumImageTable.Rows.Add(imageTableRow);
                    if (i < pageMin)
                    {
                        pageMin = i;
                    }
                    if (i > pageMax)
                    {
                        pageMax = i;
                    }
                    i++;
                }
            }
            // Commits the added rows so the table holds no pending changes.
            photoAlbumImageTable.AcceptChanges();
            // Returns true even when CreateImageAllPage fails, leaving the table empty.
            return true;
        }
    }
}
