using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「帳票」書式削除画面（ブック形式）
    /// </summary>
    public class ReportDeleteFormatBook : PhotoAlbumDeleteFormatBook
    {
        public ReportDeleteFormatBook(string layoutType)
            : base(layoutType)
        {
            this.Text = Resources.deleteReportForm;
        }

        /// <summary>
        /// No cover message, since the book base reports HasCover as false.
        /// </summary>
        protected override string MessageConfDeleteFormat { get { return Resources.msg_ConfDeleteFormatReport; } }
    }
}
