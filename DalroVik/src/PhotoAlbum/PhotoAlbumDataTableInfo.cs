namespace PhotoAlbum
{
    /// <summary>
    /// フォーマットデータテーブルの情報Class
    /// </summary>
    public class PhotoAlbumDataTableInfo
    {
        /// <summary>
        /// EXCELファイルネーム
        /// </summary>
        public string FileName;

        /// <summary>
        /// 報告書シートネーム
        /// </summary>
        public string ReportSheet;

        /// <summary>
        /// 表紙シートネーム
        /// </summary>
        public string CoverSheet;

        /// <summary>
        /// レイアウトの種類ネーム
        /// </summary>
        public string LayoutType;

        /// <summary>
        /// 標準フォーマットか否か
        /// </summary>
        public int MountingType;

        /// <summary>
        /// 標準フォーマットのサムネイル情報
        /// </summary>
        public string ThumbnailStandard;
    }
}
