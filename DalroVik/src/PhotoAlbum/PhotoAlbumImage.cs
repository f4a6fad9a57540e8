using BelvoZo;

namespace PhotoAlbum
{
    /// <summary>
    /// 画像情報
    /// </summary>
    class PhotoAlbumImage
    {
        /// <summary>
        /// Holds the text shown beside one photo; nothing in the placement code here reads this
        /// type.
        /// </summary>
        public string FilePath { set; get; }    //jpegフルパス
        public string FlagNo { set; get; }      //旗No
        public string Title { set; get; }       //題目
        public string Comment { set; get; }     //コメント
        public string ShotDate { set; get; }    //撮影日
        public string TitleOfDrawing { set; get; }  //図面タイトル
    }
}
