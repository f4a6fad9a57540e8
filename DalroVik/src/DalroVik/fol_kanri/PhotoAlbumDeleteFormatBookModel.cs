using System.Data;
using PhotoAlbum;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「帳票」書式削除画面のモデルクラス
    /// </summary>
    public class PhotoAlbumDeleteFormatBookModel
    {
        /// <summary>
        /// 書式テーブル（管理テーブルのコピー）
        /// </summary>
        public DataTable photoAlbumFormatTable;

        public PhotoAlbumDeleteFormatBookModel()
        {
        }

        public virtual void CreateFormatData()
        {
            photoAlbumFormatTable = PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Copy();
            // AcceptChanges marks every copied row Unchanged, so the copy starts with no pending
            // edits.
            photoAlbumFormatTable.AcceptChanges();
        }

        public virtual bool DeleteFormat(string layoutType)
        {
            if (PhotoAlbumFormatManagementBook.Instance.DeleteFormat(layoutType))
            {
                // Rebuilt only on success; on false the previous copy stays as it was.
                CreateFormatData();
                return true;
            }
            return false;
        }
    }
}
