using PhotoAlbum;
using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「帳票」書式登録画面（ブック形式）
    /// </summary>
    public class ReportAddFormatBook : PhotoAlbumAddFormatBook
    {
        /// <summary>
        /// 画面のモデル
        /// </summary>
        public new ReportAddFormatModelBook model;

        public ReportAddFormatBook()
        {
            this.Text = Resources.addReportForm;
        }

        /// <summary>
        /// The new model field hides the base one. Data, CheckErrorMessage and AddBook all read
        /// this field, so it must be assigned before they run.
        /// </summary>
        protected override PhotoAlbumAddFormatData Data { get { return model; } }
        protected override string CheckErrorMessage { get { return model.photoAlbumCheckFormat.ErrorMessage; } }
        protected override string MessageDrag { get { return Resources.msg_DragExcel2Report; } }
        protected override string MessageMacro { get { return Resources.msg_MacroVBANotSupportedReport; } }
        protected override string MessageConfAddFormat { get { return Resources.msg_ConfPhotoAlbumAddFormatReport; } }

        protected override bool AddBook(string file, string formName, string reportSheet, SheetAnalysisResultBook reportAnalysis, string coverSheet, SheetAnalysisResultBook coverAnalysis)
        {
            return model.AddFormat(file, formName, reportSheet, reportAnalysis, coverSheet, coverAnalysis);
        }
    }
}
