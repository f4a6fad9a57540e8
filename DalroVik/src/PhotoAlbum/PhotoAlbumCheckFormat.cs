using System;
using System.Collections.Generic;

namespace PhotoAlbum
{
    /// <summary>
    /// 写真帳テンプレート（1ブック複数シート形式）のキーワードチェック。
    /// 解析は PhotoAlbumCheckFormatBook と同じで、結果を SheetAnalysisResult として保持し、
    /// 1シート解析時のキーワード一覧を keywordList に保持する。
    /// </summary>
    public class PhotoAlbumCheckFormat : PhotoAlbumCheckFormatBook
    {
        /// <summary>
        /// シート毎の解析結果
        /// </summary>
        public new List<SheetAnalysisResult> sheetResult = new List<SheetAnalysisResult>();

        /// <summary>
        /// 解析したシート（先頭）のキーワード一覧
        /// </summary>
        public List<PhotoAlbumKeywordInfo> keywordList = new List<PhotoAlbumKeywordInfo>();

        /// <summary>
        /// エクセルファイル解析（1シート）
        /// </summary>
        public bool FormatAnalysis(string file, string sheet)
        {
            // The base class fills its own sheetResult, which this class hides. SetResult copies
            // it, or the fields here would stay empty.
            bool ret = FormatAnalysis(file, sheet, false);
            SetResult();
            return ret;
        }

        /// <summary>
        /// エクセル帳票フォーマットチェック（指定シートのみ解析、他のシートは一覧のみ）
        /// </summary>
        public bool CheckFormat(string file, ref List<SheetAnalysisResult> result, List<string> sheetName)
        {
            bool ret = true;

            ErrorCode = 0;

            try
            {
                if (!FileOpen(file))
                {
                    return false;
                }

                ret = Analysis(sheetName, false);
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                // Runs even after the early return or an exception, so the file is closed and
                // result holds whatever the analysis collected.
                FileClose();
                SetResult();
            }

            result = sheetResult;

            return ret;
        }

        /// <summary>
        /// キーワードのインデックス最大値（keywordList を並べ替える）
        /// </summary>
        public int GetIndexMax()
        {
            // keywordList is passed by reference, so whatever GetIndexMax does to the list applies
            // to this keywordList.
            SheetAnalysisResultBook result = new SheetAnalysisResultBook();
            result.keywordList = keywordList;
            return result.GetIndexMax();
        }

        /// <summary>
        /// 解析結果を保持する
        /// </summary>
        private void SetResult()
        {
            sheetResult = new List<SheetAnalysisResult>(base.sheetResult);
            // This is the first sheet's list itself, not a copy. It is an empty list when no sheet
            // was analysed.
            keywordList = base.sheetResult.Count > 0 ? base.sheetResult[0].keywordList : new List<PhotoAlbumKeywordInfo>();
        }
    }
}
