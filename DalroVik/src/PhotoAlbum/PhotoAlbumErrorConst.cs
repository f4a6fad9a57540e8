using System;
using System.Collections.Generic;
using DalroVik.Properties;

namespace PhotoAlbum
{
    /// <summary>
    /// 写真帳・帳票のエラーコードとメッセージ
    /// </summary>
    public static class PhotoAlbumErrorConst
    {
        /// <summary>
        /// 正常
        /// </summary>
        public const int ERR_NONE = 0;
        /// <summary>
        /// 一時フォルダ作成失敗
        /// </summary>
        public const int ERR_PHOTOALBUMBOOK_TMP_DIR = 1;
        /// <summary>
        /// 一時ファイル作成失敗
        /// </summary>
        public const int ERR_PHOTOALBUMBOOK_TMP_FILE = 3;
        /// <summary>
        /// PDF出力失敗
        /// </summary>
        public const int ERR_PHOTOALBUMBOOK_PDFOUT = 4;
        /// <summary>
        /// 画像変換失敗
        /// </summary>
        public const int ERR_PHOTOALBUMBOOK_BITMAP = 5;

        /// <summary>
        /// エラー種別
        /// </summary>
        public enum Errors
        {
            /// <summary>
            /// ERR_NONE maps to an empty message. Every code assigned through
            /// PhotoAlbumFormatManagement.ErrorCode needs an entry in ErrorMessageList, because the
            /// indexer throws KeyNotFoundException for a missing key.
            /// </summary>
            NONE = ERR_NONE,
        }

        /// <summary>
        /// エラーコード毎のメッセージ
        /// </summary>
        public static Dictionary<int, string> ErrorMessageList = new Dictionary<int, string>()
        {
            { ERR_NONE, "" },
            { ERR_PHOTOALBUMBOOK_TMP_DIR, Resources.msg_TemporaryFolderCreateFailed },
            { ERR_PHOTOALBUMBOOK_TMP_FILE, Resources.msg_CreateTemporaryFileFailed },
            { ERR_PHOTOALBUMBOOK_PDFOUT, Resources.msg_PdfOutputFailed },
            { ERR_PHOTOALBUMBOOK_BITMAP, Resources.pdf2bmpFailed },
            { 6, Resources.msg_PdfInfoGetFailed },            // PDF情報取得失敗
            { 100, Resources.msg_CanotOpenTemplate },       // 書式ファイルの読み込み失敗
            { 101, Resources.msg_PhotoBookNoKeyword },      // キーワード無し
            { 102, Resources.msg_PhotoBookDuplication },    // キーワード重複
            { 103, Resources.msg_PhotoBookMissingNumber },  // 番号の欠番
            { 104, Resources.msg_noEndKeyword },            // #PageEnd#無し
            { 105, Resources.msg_PhotoBookFraud },          // 不正なキーワード
            { 106, Resources.msg_PhotoBookMistake },        // #PageEnd#の範囲外
            { 199, Resources.err_FormatAnalysis },          // 解析中の例外
        };
    }
}
