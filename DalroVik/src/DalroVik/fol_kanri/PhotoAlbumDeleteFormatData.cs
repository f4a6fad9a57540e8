using System.Data;
using PhotoAlbum;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「写真帳」書式削除画面のモデルクラス
    /// </summary>
    public class PhotoAlbumDeleteFormatData
    {
        /// <summary>
        /// 書式テーブル（管理テーブルのコピー）
        /// </summary>
        public DataTable photoAlbumFormatTable;

        /// <summary>
        /// 表紙テーブル（管理テーブルのコピー）
        /// </summary>
        public DataTable photoAlbumCoverTable;

        public PhotoAlbumDeleteFormatData()
        {
        }

        public virtual void CreateFormatData()
        {
            photoAlbumFormatTable = PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Copy();
            // AcceptChanges marks every copied row Unchanged, so the screen's copy starts with no
            // pending edits.
            photoAlbumFormatTable.AcceptChanges();
        }

        public virtual bool DeleteFormat(string layoutType)
        {
            if (PhotoAlbumFormatManagement.Instance.DeleteFormat(layoutType))
            {
                // Rebuilt only when the delete succeeds; on false the old table stays as it was.
                CreateFormatData();
                return true;
            }
            return false;
        }

        public virtual void CreateCoverData()
        {
            photoAlbumCoverTable = PhotoAlbumFormatManagement.Instance.photoAlbumCoverTable.Copy();
            photoAlbumCoverTable.AcceptChanges();
        }

        public virtual bool DeleteCover(string coverName)
        {
            if (PhotoAlbumFormatManagement.Instance.DeleteCover(coverName))
            {
                // Only the cover copy is refreshed here; the format copy is left as last built.
                CreateCoverData();
                return true;
            }
            return false;
        }
    }
}
