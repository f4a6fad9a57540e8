using System;
using System.Runtime.Serialization;

namespace PhotoAlbum
{
    /// <summary>
    /// キーワードスタイル（"#Keyword#" / "#KeywordNN#" の種類）
    /// </summary>
    [DataContract]
    public class PhotoAlbumKeywordStyle
    {
        /// <summary>
        /// キーワード（マークを除く）
        /// </summary>
        [DataMember]
        public string Keyword { get; protected set; }

        /// <summary>
        /// 数値インデックスを持つか
        /// </summary>
        [DataMember]
        public bool HasIndex { get; protected set; }

        /// <summary>
        /// 画像を出力するキーワードか
        /// </summary>
        [DataMember]
        public bool IsImage { get; protected set; }

        /// <summary>
        /// ページ終端キーワードか
        /// </summary>
        [DataMember]
        public bool IsPageEnd { get; protected set; }

        /// <summary>
        /// コンストラクタ（派生クラス用）
        /// </summary>
        protected PhotoAlbumKeywordStyle()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="keyword">キーワード</param>
        /// <param name="hasIndex">インデックスの有無</param>
        /// <param name="isImage">画像キーワード</param>
        /// <param name="isPageEnd">ページ終端キーワード</param>
        public PhotoAlbumKeywordStyle(string keyword, bool hasIndex, bool isImage, bool isPageEnd)
        {
            Keyword = keyword;
            HasIndex = hasIndex;
            IsImage = isImage;
            IsPageEnd = isPageEnd;
        }
    }
}
