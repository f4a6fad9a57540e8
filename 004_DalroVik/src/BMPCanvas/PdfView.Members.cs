namespace BMPCanvas
{
    public partial class PdfView
    {
        /// <summary>
        /// 追加するＢＬＯＣＫの種類
        /// </summary>
        public enum BlockKind
        {
            TEXT,
            FIRSTPIN,
            BALLOON,
            LINE,
            ARROW,
            RECT,
            SQUARE
        }
    }
}
