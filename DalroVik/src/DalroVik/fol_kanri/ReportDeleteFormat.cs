using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「帳票」書式削除画面
    /// </summary>
    public class ReportDeleteFormat : PhotoAlbumDeleteFormat
    {
        public ReportDeleteFormat(string layoutType)
            : base(layoutType)
        {
            // Runs after the base constructor; only the title and the two confirmation messages
            // differ.
            this.Text = Resources.deleteReportForm;
        }

        protected override string MessageConfDeleteFormat { get { return Resources.msg_ConfDeleteFormatReport; } }
        protected override string MessageConfDeleteCover { get { return Resources.msg_ConfDeleteCoverReport; } }
    }
}
