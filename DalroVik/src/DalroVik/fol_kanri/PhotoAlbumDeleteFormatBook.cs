using System.Data;
using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「写真帳」書式削除画面（ブック形式：表紙は書式に含まれるため書式のみ削除する）
    /// </summary>
    public class PhotoAlbumDeleteFormatBook : PhotoAlbumDeleteFormat
    {
        /// <summary>
        /// 画面のモデル
        /// </summary>
        public PhotoAlbumDeleteFormatBookModel model;

        public PhotoAlbumDeleteFormatBook(string layoutType)
            : base(layoutType)
        {
        }

        protected override string MessageConfDeleteFormat { get { return Resources.msg_ConfDeleteFormatBook; } }
        /// <summary>
        /// Always false: in the book layout the cover is part of the format, so no separate cover
        /// list is offered.
        /// </summary>
        protected override bool HasCover { get { return false; } }
        protected override DataTable FormatTable { get { return model.photoAlbumFormatTable; } }

        protected override void CreateData()
        {
            // model must already be assigned here; this class never creates it.
            model.CreateFormatData();
        }

        protected override bool DeleteFormatData(string layoutType)
        {
            return model.DeleteFormat(layoutType);
        }
    }
}
