/*
 * Builds the list of deletable report formats from the report format manager, leaving out FreeCell
 * layouts, and rebuilds that list after each successful delete.
 */
using PhotoAlbum;
using System.Data;

namespace DalroVik.fol_kanri
{
    public class ReportDeleteFormatBookModel : PhotoAlbumDeleteFormatBookModel
    {
        public ReportDeleteFormatBookModel()
        {
        }

        public override void CreateFormatData()
        {
            // Copy duplicates structure and rows, so deleting rows here leaves the manager's own
            // table untouched.
            DataTable tableClone = Report.ReportFormatManagementBook.Instance.photoAlbumFormatTable.Copy();
            #region 帳票専用書式項目を除去したDataTableの作成
            photoAlbumFormatTable = tableClone;
            foreach ( DataRow row in photoAlbumFormatTable.Rows )
            {
                // 表紙・チェック不要
                if ( ( PhotoAlbumFormatMountingType )row[ "MountingType" ] == PhotoAlbumFormatMountingType.FreeCell )
                {
                    // Delete only marks the row; it is removed when AcceptChanges runs below.
                    row.Delete();
                }
            }
            #endregion

            // 変更を確定
            photoAlbumFormatTable.AcceptChanges();
        }

        /// <summary>
        /// 書式の削除
        /// </summary>
        /// <param name="layoutType">レイアウトタイプ</param>
        /// <returns>true:削除成功 / false:削除失敗</returns>
        public override bool DeleteFormat( string layoutType )
        {
            if ( Report.ReportFormatManagementBook.Instance.DeleteFormat( layoutType ) )
            {
                // The list is rebuilt from the manager, so the deleted format disappears from it.
                CreateFormatData();
                return true;
            }

            return false;
        }
    }
}
