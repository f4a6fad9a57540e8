namespace PhotoAlbum
{
    /// <summary>
    /// 書式の種類（書式キャッシュXMLには数値で保存する）
    /// </summary>
    public enum PhotoAlbumFormatMountingType
    {
        /// <summary>
        /// 標準書式
        /// </summary>
        TYPE_STANDARD = 0,
        /// <summary>
        /// ユーザー追加書式
        /// </summary>
        TYPE_USER_ADD = 1,
        /// <summary>
        /// 写真帳用書式
        /// </summary>
        Album = 2,
        /// <summary>
        /// 自由セル書式
        /// </summary>
        FreeCell = 3,
    }
}
