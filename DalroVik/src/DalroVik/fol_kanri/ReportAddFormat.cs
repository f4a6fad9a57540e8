using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「帳票」書式登録画面（帳票テンプレートへシートを追加する）
    /// </summary>
    public class ReportAddFormat : PhotoAlbumAddFormat
    {
        /// <summary>
        /// Only the title and the four messages below differ; everything else comes from
        /// PhotoAlbumAddFormat.
        /// </summary>
        public ReportAddFormat()
        {
            this.Text = Resources.addReportForm;
        }

        protected override string MessageDrag { get { return Resources.msg_DragExcel2Report; } }
        protected override string MessageMacro { get { return Resources.msg_MacroVBANotSupportedReport; } }
        protected override string MessageConfAddFormat { get { return Resources.msg_ConfPhotoAlbumAddFormatReport; } }
        protected override string MessageConfAddCover { get { return Resources.msg_ConfPhotoAlbumAddCoverReport; } }
    }
}
