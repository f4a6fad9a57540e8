using System;

namespace BMPCanvas
{
    public partial class PdfView
    {
        /// <summary>全画面表示(ツールバー表示)中</summary>
        private bool ScreenAllFlag = false;

        /// <summary>サムネイル作成が終わった</summary>
        private bool ThumbFlag = false;

        /// <summary>サムネイル一覧を最後に再描画した時刻</summary>
        private DateTime LastTime = DateTime.Now;

        /// <summary>
        /// 追加するＢＬＯＣＫの種類
        /// </summary>
        public enum BlockKind
        {
            /// <summary>
            /// The order sets each member's underlying value, TEXT being zero; inserting or
            /// reordering members shifts later values.
            /// </summary>
            TEXT,
            FIRSTPIN,
            BALLOON,
            LINE,
            ARROW,
            SQUARE
        }
    }
}
