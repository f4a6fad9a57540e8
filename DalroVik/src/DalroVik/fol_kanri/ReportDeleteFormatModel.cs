/*
 * Gives the delete-format data copies of the ReportFormatManagement format and cover tables,
 * removing Album mounting rows from the format copy. A successful delete through the manager
 * rebuilds the matching copy so it no longer shows the removed entry.
 */
using PhotoAlbum;
using System.Data;

namespace DalroVik.fol_kanri
{
    public class ReportDeleteFormatModel : PhotoAlbumDeleteFormatData
    {
        public ReportDeleteFormatModel() : base()
        {
        }

        public override void CreateFormatData()
        {
            //テーブルのデータから写真帳レイアウト用のテーブルを作る
            photoAlbumFormatTable = Report.ReportFormatManagement.Instance.photoAlbumFormatTable.Copy();
            foreach (DataRow row in photoAlbumFormatTable.Rows)
            {
                //写真帳用行は削除
                if ((PhotoAlbumFormatMountingType)row["MountingType"] == PhotoAlbumFormatMountingType.Album)
                {
                    // Delete only marks an unchanged row, so the loop can continue, and the
                    // AcceptChanges call after the loop removes the marked rows.
                    row.Delete();
                }
            }
            photoAlbumFormatTable.AcceptChanges();
        }

        public override bool DeleteFormat(string layoutType)
        {
            if (Report.ReportFormatManagement.Instance.DeleteFormat(layoutType))
            {
                CreateFormatData();
                return true;
            }

            return false;
        }

        public override void CreateCoverData()
        {
            // Copy works on a separate table, so the manager's cover table is not affected, and
            // AcceptChanges leaves every row unchanged.
            photoAlbumCoverTable = Report.ReportFormatManagement.Instance.photoAlbumCoverTable.Copy();
            photoAlbumCoverTable.AcceptChanges();
        }

        public override bool DeleteCover(string coverName)
        {
            if (Report.ReportFormatManagement.Instance.DeleteCover(coverName))
            {
                CreateCoverData();
                return true;
            }

            return false;
        }
    }
}
