/*
 * Recognises the #-delimited placeholders found in template cells and sorts them into keyword
 * kinds. CheckFormat tests a cell text against keywordStyleList in list order and builds a
 * PhotoAlbumKeywordInfo for the first style whose anchored pattern matches. CheckKeywordStyle
 * instead accepts any text wrapped in # and pairs it with an empty style. The Is* predicates sort
 * text by its leading #Keyword, and IsCommentLine and IsCommentTitleLine pick one of the eight
 * numbered comment or comment-title checks by line number. Apart from its constants, the class
 * keeps state only in the public static style list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PhotoAlbum
{
    /// <summary>
    /// Every member is static; keywordStyleList is a public mutable list, so CheckFormat uses
    /// whatever styles it holds when it is called.
    /// </summary>
    public static class PhotoAlbumKeyword
    {
        /// <summary>
        /// キーワードマーク
        /// </summary>
        public const string KeyWordMark = "#";

        /// <summary>
        /// 写真（番号）
        /// </summary>
        public const string KeyWordPhoto = "Photo";

        /// <summary>
        /// 撮影場所
        /// </summary>
        public const string KeyWordPlace = "Place";

        /// <summary>
        /// 写真番号
        /// </summary>
        public const string KeyWordPhotoNumber = "PhotoNumber";

        /// <summary>
        /// 工種
        /// </summary>
        public const string KeyWordTitle = "Title";

        /// <summary>
        /// 備考
        /// </summary>
        public const string KeyWordComment = "Comment";

        /// <summary>
        /// 撮影日
        /// </summary>
        public const string KeyWordShotDate = "ShotDate";

        /// <summary>
        /// ファイル名（撮影時）
        /// </summary>
        public const string KeyWordFileName = "FileName";

        /// <summary>
        /// ページ競合
        /// </summary>
        public const string KeyWordPageEnd = "PageEnd";

        /// <summary>
        /// 作図キャプチャー
        /// </summary>
        public const string KeyWordDrawingCapture = "DrawingCapture";

        /// <summary>
        /// 作成者
        /// </summary>
        public const string KeyWordAuthor = "Author";

        /// <summary>
        /// 備考１行目
        /// </summary>
        public const string KeyWordComment1Line = "Comment1Line";

        /// <summary>
        /// 備考２行目
        /// </summary>
        public const string KeyWordComment2Line = "Comment2Line";

        /// <summary>
        /// 備考３行目
        /// </summary>
        public const string KeyWordComment3Line = "Comment3Line";

        /// <summary>
        /// 備考４行目
        /// </summary>
        public const string KeyWordComment4Line = "Comment4Line";

        /// <summary>
        /// 備考５行目
        /// </summary>
        public const string KeyWordComment5Line = "Comment5Line";

        /// <summary>
        /// 備考６行目
        /// </summary>
        public const string KeyWordComment6Line = "Comment6Line";

        /// <summary>
        /// 備考７行目
        /// </summary>
        public const string KeyWordComment7Line = "Comment7Line";

        /// <summary>
        /// 備考８行目
        /// </summary>
        public const string KeyWordComment8Line = "Comment8Line";

        /// <summary>
        /// 備考１行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle1Line = "CommentTitle1Line";

        /// <summary>
        /// 備考２行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle2Line = "CommentTitle2Line";

        /// <summary>
        /// 備考３行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle3Line = "CommentTitle3Line";

        /// <summary>
        /// 備考４行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle4Line = "CommentTitle4Line";

        /// <summary>
        /// 備考５行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle5Line = "CommentTitle5Line";

        /// <summary>
        /// 備考６行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle6Line = "CommentTitle6Line";


        /// <summary>
        /// 備考７行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle7Line = "CommentTitle7Line";

        /// <summary>
        /// 備考８行目タイトル
        /// </summary>
        public const string KeyWordCommentTitle8Line = "CommentTitle8Line";

        /// <summary>
        /// 撮影者
        /// </summary>
        public const string KeyWordPhotographer= "Photographer";

        /// <summary>
        /// 備考行
        /// </summary>
        public const int CommentLineMax = 8;

        /// <summary>
        /// キーワードリスト
        /// </summary>
        public static List<PhotoAlbumKeywordStyle> keywordStyleList = new List<PhotoAlbumKeywordStyle>()
        {
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordPhoto, true, true, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordPlace, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordPhotoNumber, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordTitle, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordShotDate, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordFileName, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordPageEnd, false, false, true),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordDrawingCapture, true, true, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordAuthor, false, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment1Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment2Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment3Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment4Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment5Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment6Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment7Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordComment8Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle1Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle2Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle3Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle4Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle5Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle6Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle7Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordCommentTitle8Line, true, false, false),
            new PhotoAlbumKeywordStyle(PhotoAlbumKeyword.KeyWordPhotographer, true, false, false),
        };

        /// <summary>
        /// 文字列から、キーワードのスタイルをチェックし、出力情報を作成する。
        /// </summary>
        /// <param name="txt">文字列</param>
        /// <returns>キーワード出力情報(一致が無ければ null）</returns>
        public static PhotoAlbumKeywordInfo CheckFormat(string txt)
        {
            // Stays null unless some style matches, so the caller gets null for ordinary cell
            // text.
            PhotoAlbumKeywordInfo res = null;
            string searchPattern;
            // List order decides which style wins when several could match, but because every
            // pattern is anchored at both ends, "#PhotoNumber#" cannot match the indexed Photo
            // pattern: N is not a digit.
            foreach (PhotoAlbumKeywordStyle style in keywordStyleList)
            {
                // An indexed style requires one or two digits before the closing mark, so
                // "#Photo1#" and "#Photo12#" match while "#Photo#" and "#Photo123#" do not.
                if (style.HasIndex)
                {
                    // #SearchString1#の中に、数値を含む。（出力時に数値と一致する必要がある）
                    searchPattern = "^" + KeyWordMark + style.Keyword + "\\d{1,2}" + KeyWordMark + "$";
                }
                else
                {
                    // #SearchString2#（完全一致）
                    searchPattern = "^" + KeyWordMark + style.Keyword + KeyWordMark + "$";
                }

                // The keywords and # contain no regex metacharacters, so they match literally; $
                // also accepts a single trailing newline, and a null txt makes Regex.IsMatch throw
                // ArgumentNullException.
                if (Regex.IsMatch(txt, searchPattern, RegexOptions.None))
                {
                    // styleにtxtの内容で完全一致するものが見つかった場合
                    res = new PhotoAlbumKeywordInfo(style, txt);
                    // Stops at the first match, so a later style that would also match is never
                    // tried.
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// 文字列から、キーワードのスタイルをチェックし、出力情報を作成する。
        /// </summary>
        /// <param name="txt">文字列</param>
        /// <returns>キーワード出力情報</returns>
        public static PhotoAlbumKeywordInfo CheckKeywordStyle(string txt)
        {
            // Unlike CheckFormat, this result does not depend on keywordStyleList: any # wrapped
            // text is accepted.
            PhotoAlbumKeywordInfo res = null;

            // "#Foo#" passes and "Foo#" does not; a lone "#" passes too, since it both starts and
            // ends with the mark, and a null txt throws NullReferenceException.
            if (txt.StartsWith(KeyWordMark) && txt.EndsWith(KeyWordMark))
            {
                // The empty style has no keyword and no index, so Index stays 0 and only Text
                // carries the cell content.
                res = new PhotoAlbumKeywordInfo(new PhotoAlbumKeywordStyle("", false, false, false), txt);
            }

            return res;
        }

        /// <summary>
        /// 文字列が写真キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsPhoto(string text)
        {
            // "#Photographer" also starts with "#Photo", so it has to be ruled out before the
            // prefix test.
            if (IsPhotographer(text))
            {
                // 撮影者の場合は、サムネイルと勘違いするので、除外する。
                return false;
            }

            // Prefix test only, so indexed forms such as "#Photo3#" are accepted whatever follows
            // the keyword.
            return text.StartsWith(KeyWordMark + KeyWordPhoto);
        }

        /// <summary>
        /// 文字列が撮影場所キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsPlace(string text)
        {
            // True for "#Place#" and for any longer text beginning with "#Place".
            return text.StartsWith(KeyWordMark + KeyWordPlace);
        }

        /// <summary>
        /// 文字列が写真番号キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsPhotoNumber(string text)
        {
            // Matches "#PhotoNumber" followed by anything, including digits.
            return text.StartsWith(KeyWordMark + KeyWordPhotoNumber);
        }

        /// <summary>
        /// 文字列が工種キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsTitle(string text)
        {
            // A prefix match, so any text after "#Title" is ignored.
            return text.StartsWith(KeyWordMark + KeyWordTitle);
        }

        /// <summary>
        /// 文字列が備考キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment(string text)
        {      
            // 「備考1行目」「備考2行目」にマッチしないよう、#Commentから、数値以外の間に#がないと、不一致とする。
            // また、前方一致させる。
            string searchPattern = "^" + KeyWordMark + KeyWordComment + "[0-9]*" + KeyWordMark;
            // The pattern allows digits between Comment and the closing mark but is not anchored
            // at the end: "#Comment#" and "#Comment2#" pass, while "#Comment1Line#" and
            // "#CommentTitle1Line#" fail because a letter follows.
            if (Regex.IsMatch(text, searchPattern))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列が撮影日キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsShotDate(string text)
        {
            // Matches any text that starts with "#ShotDate".
            return text.StartsWith(KeyWordMark + KeyWordShotDate);
        }

        /// <summary>
        /// 文字列がファイル名キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsFileName(string text)
        {
            // The prefix form lets the indexed "#FileName2#" pass, which is how the cover builder
            // picks out file name cells before using the keyword Index.
            return text.StartsWith(KeyWordMark + KeyWordFileName);
        }

        /// <summary>
        /// 文字列がページ競合キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsEnd(string text)
        {
            // Matches any text that starts with "#PageEnd".
            return text.StartsWith(KeyWordMark + KeyWordPageEnd);
        }

        /// <summary>
        /// 文字列が作図キャプチャーキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsDrawingCapture(string text)
        {
            // Like IsFileName, this accepts the indexed form, such as "#DrawingCapture1#", which
            // the cover builder turns into an image.
            return text.StartsWith(KeyWordMark + KeyWordDrawingCapture);
        }

        /// <summary>
        /// 文字列が作成者キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsAuthor(string text)
        {
            // The cover builder writes the creator name into every cell for which this returns
            // true.
            return text.StartsWith(KeyWordMark + KeyWordAuthor);
        }

        /// <summary>
        /// 文字列が備考1行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment1Line(string text)
        {
            // Needs the full "#Comment1Line" prefix, so "#Comment1#" fails here, while IsComment
            // accepts it.
            return text.StartsWith(KeyWordMark + KeyWordComment1Line);
        }

        /// <summary>
        /// 文字列が備考2行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment2Line(string text)
        {
            // Prefix test on "#Comment2Line"; nothing after it is checked.
            return text.StartsWith(KeyWordMark + KeyWordComment2Line);
        }

        /// <summary>
        /// 文字列が備考3行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment3Line(string text)
        {
            // Prefix test on "#Comment3Line".
            return text.StartsWith(KeyWordMark + KeyWordComment3Line);
        }

        /// <summary>
        /// 文字列が備考4行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment4Line(string text)
        {
            // Prefix test on "#Comment4Line".
            return text.StartsWith(KeyWordMark + KeyWordComment4Line);
        }

        /// <summary>
        /// 文字列が備考5行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment5Line(string text)
        {
            // Prefix test on "#Comment5Line".
            return text.StartsWith(KeyWordMark + KeyWordComment5Line);
        }

        /// <summary>
        /// 文字列が備考6行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment6Line(string text)
        {
            // Prefix test on "#Comment6Line".
            return text.StartsWith(KeyWordMark + KeyWordComment6Line);
        }

        /// <summary>
        /// 文字列が備考7行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment7Line(string text)
        {
            // Prefix test on "#Comment7Line".
            return text.StartsWith(KeyWordMark + KeyWordComment7Line);
        }

        /// <summary>
        /// 文字列が備考8行目キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsComment8Line(string text)
        {
            // Prefix test on "#Comment8Line", the last of the CommentLineMax lines.
            return text.StartsWith(KeyWordMark + KeyWordComment8Line);
        }

        /// <summary>
        /// 文字列が行指定の備考行かチェックする。
        /// </summary>
        /// <param name="line">行(1～8)</param>
        /// <param name="text">文字列</param>
        /// <returns></returns>
        public static bool IsCommentLine(int line, string text)
        {
            // Lines outside 1 to CommentLineMax (8) return false before the switch, so
            // IsCommentLine(0, ...) and IsCommentLine(9, ...) are false whatever the text is.
            if ((line < 1) || (line > CommentLineMax))
            {
                return false;
            }

            bool res = false;
            // The range guard covers every value without a case, so the switch needs no default;
            // for example, IsCommentLine(3, "#Comment3Line#") returns true.
            switch (line)
            {
                case 1: res = IsComment1Line(text); break;
                case 2: res = IsComment2Line(text); break;
                case 3: res = IsComment3Line(text); break;
                case 4: res = IsComment4Line(text); break;
                case 5: res = IsComment5Line(text); break;
                case 6: res = IsComment6Line(text); break;
                case 7: res = IsComment7Line(text); break;
                case 8: res = IsComment8Line(text); break;
            }
            return res;
        }





        /// <summary>
        /// 文字列が備考1行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle1Line(string text)
        {
            // "#CommentTitle1Line" shares no prefix with "#Comment1Line", so the title and body
            // checks never both accept the same text.
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle1Line);
        }

        /// <summary>
        /// 文字列が備考2行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle2Line(string text)
        {
            // Prefix test on "#CommentTitle2Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle2Line);
        }

        /// <summary>
        /// 文字列が備考3行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle3Line(string text)
        {
            // Prefix test on "#CommentTitle3Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle3Line);
        }

        /// <summary>
        /// 文字列が備考4行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle4Line(string text)
        {
            // Prefix test on "#CommentTitle4Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle4Line);
        }

        /// <summary>
        /// 文字列が備考5行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle5Line(string text)
        {
            // Prefix test on "#CommentTitle5Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle5Line);
        }

        /// <summary>
        /// 文字列が備考6行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle6Line(string text)
        {
            // Prefix test on "#CommentTitle6Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle6Line);
        }

        /// <summary>
        /// 文字列が備考7行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle7Line(string text)
        {
            // Prefix test on "#CommentTitle7Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle7Line);
        }

        /// <summary>
        /// 文字列が備考8行目タイトルキーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsCommentTitle8Line(string text)
        {
            // Prefix test on "#CommentTitle8Line".
            return text.StartsWith(KeyWordMark + KeyWordCommentTitle8Line);
        }

        /// <summary>
        /// 文字列が行指定の備考タイトル行かチェックする。
        /// </summary>
        /// <param name="line">行(1～8)</param>
        /// <param name="text">文字列</param>
        /// <returns></returns>
        public static bool IsCommentTitleLine(int line, string text)
        {
            // Same guard as IsCommentLine: line numbers outside 1 to 8 return false.
            if ((line < 1) || (line > CommentLineMax))
            {
                return false;
            }

            bool res = false;
            switch (line)
            {
                case 1: res = IsCommentTitle1Line(text); break;
                case 2: res = IsCommentTitle2Line(text); break;
                case 3: res = IsCommentTitle3Line(text); break;
                case 4: res = IsCommentTitle4Line(text); break;
                case 5: res = IsCommentTitle5Line(text); break;
                case 6: res = IsCommentTitle6Line(text); break;
                case 7: res = IsCommentTitle7Line(text); break;
                case 8: res = IsCommentTitle8Line(text); break;
            }
            return res;
        }

        /// <summary>
        /// 文字列が撮影者キーワードかチェックする
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>true：　一致　false：不一致</returns>
        public static bool IsPhotographer(string text)
        {
            // IsPhoto calls this first, so a photographer cell is never taken for a photo cell.
            return text.StartsWith(KeyWordMark + KeyWordPhotographer);
        }


    }


}
