/*
 * Holds one recognised keyword cell: the style fields copied from the matched
 * PhotoAlbumKeywordStyle, the cell text, its row and column index and its size, all marked for
 * DataContract serialization. Setting Text on an indexed style parses the digits after the keyword
 * into Index.
 */
using System;
using System.Runtime.Serialization;

namespace PhotoAlbum
{
    /// <summary>
    /// キーワード出力情報(保存用)
    /// </summary>
    [DataContract]
    public class PhotoAlbumKeywordInfo : PhotoAlbumKeywordStyle
    {
        /// <summary>
        /// テキスト
        /// </summary>
        [DataMember]
        string text;



        /// <summary>
        /// 列インデックスを取得・設定します。
        /// </summary>
        [DataMember]
        public int ColumnIndex { get; set; }

        /// <summary>
        /// 行インデックスを取得・設定します。
        /// </summary>
        [DataMember]
        public int RowIndex { get; set; }

        /// <summary>
        /// 列幅を取得・設定します。
        /// </summary>
        [DataMember]
        public int ColumnWidth { get; set; }

        /// <summary>
        /// 行高を取得・設定します。
        /// </summary>
        [DataMember]
        public int RowHeight { get; set; }

        /// <summary>
        /// 文字列を取得・設定します。
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // After deserialization only the text field and Index are restored from data; this
                // setter does not run for them.
                text = value;
                // （重要）indexもセットする
                if (HasIndex)
                {
                    // When the new text has no digits, SetIndex leaves Index as it was, so
                    // non-indexed styles keep 0.
                    SetIndex();
                }
            }
        }

        /// <summary>
        /// index を持っている場合のインデックス設定用プロパティです。
        /// </summary>
        [DataMember]
        public int Index { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoAlbumKeywordInfo"/> class.
        /// </summary>
        /// <param name="style">スタイル</param>
        /// <param name="text">文字列</param>
        public PhotoAlbumKeywordInfo(PhotoAlbumKeywordStyle style, string text)
        {
            this.Keyword = style.Keyword;
            this.HasIndex = style.HasIndex;
            this.IsImage = style.IsImage;
            // This must come last, because the Text setter reads HasIndex and SetIndex measures
            // Keyword.
            this.Text = text;
        }

        /// <summary>
        /// Indexを抜き出して、Index変数に設定する。数字無しのIndexをもつ対象は無し。
        /// </summary>
        void SetIndex()
        {
            try
            {
                string s = "";
                // The scan starts just past "#" plus the keyword and collects every digit after
                // that, so "#Photo12#" gives "12" and Index 12.
                for (int i = (Keyword.Length + PhotoAlbumKeyword.KeyWordMark.Length); i < Text.Length; ++i)
                {
                    if (Text[i] >= '0' && Text[i] <= '9')
                    {
                        s += Text[i].ToString();
                    }
                }

                if (!string.IsNullOrEmpty(s))
                {
                    // Text from CheckFormat has at most two digits, but a longer digit run here
                    // can throw OverflowException, which the catch rethrows to the caller.
                    Index = int.Parse(s);
                }
            }
            catch (Exception)
            {
                // 呼び出し元に処理を委譲する
                throw;
            }
        }
    }
}
