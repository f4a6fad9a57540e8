/*
 * Backs the report-format registration screen: CheckFormat analyses a workbook into
 * sheetAnalysisResultList, CreateFormatTable turns the sheets that analysed without error into
 * rows of photoAlbumFormatTable, and CreateFormatImage adds a rendered thumbnail to each row, so
 * they run in that order. AddFormat hands a chosen report sheet and cover sheet, with their
 * analyses, to the shared format manager. The list of registered names is filled from the
 * manager's table in the constructor and extended by AddFormat, which lets IsOverlapLayoutType
 * reject a name that is already in use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using PhotoAlbum;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「帳票」書式登録画面のモデルクラス
    /// </summary>
    public class PhotoAlbumAddFormatBookModel : PhotoAlbumAddFormatData
    {
        #region メンバ変数
        /// <summary>
        /// コンテンツ書式のチェック
        /// </summary>
        public PhotoAlbumCheckFormatBook photoAlbumCheckFormat = new PhotoAlbumCheckFormatBook();

        /// <summary>
        /// シートの解析結果リスト
        /// </summary>
        public List<SheetAnalysisResultBook> sheetAnalysisResultList = new List<SheetAnalysisResultBook>();
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PhotoAlbumAddFormatBookModel()
        {
            // The extra column keeps each sheet's whole analysis object on its row, so a later
            // AddFormat call can receive it with the sheet name.
            DataColumn sheetAnalysisResult = new DataColumn("SheetAnalysisResult", typeof(SheetAnalysisResultBook));
            photoAlbumFormatTable.Columns.Add(sheetAnalysisResult);

            // 行の高さ・列の幅は書式管理と同じ解像度で求める
            photoAlbumCheckFormat.Dpi = PhotoAlbumFormatManagementBook.Instance.Dpi;

            // Clearing first means the list holds only names currently in the manager's table, one
            // entry per row.
            layoutTypeList.Clear();
            foreach ( DataRow row in PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows )
            {
                layoutTypeList.Add(( string )row[ "LayoutType" ]);
            }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 書式のチェック
        /// </summary>
        public override bool CheckFormat(string file)
        {
            // The list is cleared before it is passed by ref, so results from an earlier workbook
            // never mix with this one.
            sheetAnalysisResultList.Clear();
            return photoAlbumCheckFormat.CheckFormat( file, ref sheetAnalysisResultList, true );
        }

        /// <summary>
        /// 書式データの作成
        /// </summary>
        public override void CreateFormatTable()
        {
            // Rows from a previous workbook are removed before the current results are added.
            photoAlbumFormatTable.Clear();

            foreach ( SheetAnalysisResultBook sheetAnalysis in sheetAnalysisResultList )
            {
                // 正常に解析できたシートのみ追加
                if ( sheetAnalysis.ErrorCode == 0 )
                {
                    DataRow row = photoAlbumFormatTable.NewRow();
                    row[ "SheetName" ] = sheetAnalysis.SheetName;
                    row[ "ThumbnailCustom" ] = null;
                    // Each row stores the sheet's maximum column index and maximum row index from
                    // the analysis.
                    row[ "HPageBreaks" ] = sheetAnalysis.ColumnIndexMax;
                    row[ "VPageBreaks" ] = sheetAnalysis.RowIndexMax;
                    row[ "SheetAnalysisResult" ] = sheetAnalysis;
                    photoAlbumFormatTable.Rows.Add( row );
                }
            }

            // AcceptChanges marks every added row as unchanged, so the table starts with no
            // pending edits.
            photoAlbumFormatTable.AcceptChanges();
        }

        /// <summary>
        /// 書式の帳票画像の作成
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        public override bool CreateFormatImage( string fileName )
        {
            #region 値のセット
            // シート名のみを取り出して配列に格納する
            List<string> sheetListForPrint = new List<string>();
            // Names come from the rows CreateFormatTable made, so only sheets that analysed
            // without error are rendered.
            foreach ( DataRow row in photoAlbumFormatTable.Rows )
            {
                sheetListForPrint.Add( ( string )row[ "SheetName" ] );
            }

            Dictionary<string, Bitmap> imageDictionary = new Dictionary<string, Bitmap>();
            #endregion

            #region 画像の作成
            // 帳票画像を作成
            if ( !PhotoAlbumData.Instance.CreateSheetImage( fileName, sheetListForPrint, ref imageDictionary ) )
            {
                // When rendering fails, the method returns before any thumbnail is set, and the
                // rows keep their null images.
                return true;
            }

            foreach ( KeyValuePair<string, Bitmap> kvp in imageDictionary )
            {
                // Find searches by the table's primary key, using the sheet name from the image
                // dictionary; an image with no matching row is ignored.
                DataRow row = photoAlbumFormatTable.Rows.Find( kvp.Key );
                if ( row != null )
                {
                    row[ "ThumbnailCustom" ] = kvp.Value;
                }
            }

            photoAlbumFormatTable.AcceptChanges();
            #endregion
            return true;
        }

        /// <summary>
        /// 書式名の重複チェック
        /// </summary>
        public override bool IsOverlapLayoutType(string layoutType)
        {
            // The name is stored in a field so that the lambda passed to Find can read it.
            layoutTypeFind = layoutType;
            if (layoutTypeList.Find
                (str =>
                {
                    string str1 = str.ToLower();
                    // Both names are lowercased before comparing. With IgnoreWidth, a full-width
                    // name such as "ＡＢＣ" matches "abc", so it counts as a duplicate.
                    string str2 = layoutTypeFind.ToLower();

                    // 大文字小文字を区別しない比較を行ってから
                    // CompareOptions.IgnoreWidth比較で幅非依存文字の検索を行う
                    int exact = string.Compare(str1, str2, true);
                    // Compare returning 0 means the two names are equal with width ignored.
                    int ignoreWidth = CultureInfo.CurrentCulture.CompareInfo.Compare(
                        str1, str2, CompareOptions.IgnoreWidth
                        );

                    // 一致した場合
                    if (exact == 0 || ignoreWidth == 0)
                    {
                        return true;
                    }
                    return false;
                }) == null)
            {
                // 一致する書式無し
                return false;
            }

            // 同じ帳票書式存在
            return true;
        }

        /// <summary>
        /// 書式の追加
        /// </summary>
        public virtual bool AddFormat( string file, 
            string formName, 
            string reportSheet, 
            SheetAnalysisResultBook reportAnalysis, 
            string coverSheet, 
            SheetAnalysisResultBook coverAnalysis )
        {
            // The name is recorded locally only after the manager reports success, so a failed add
            // leaves the duplicate check unchanged.
            if ( PhotoAlbumFormatManagementBook.Instance.AddFormat( file, formName, 
                reportSheet, reportAnalysis, 
                coverSheet, coverAnalysis ) )
            {
                // 今回追加（登録ボタン押下で判定するため即時反映）
                layoutTypeList.Add( formName );

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 禁則文字チェック
        /// </summary>
        public override bool CheckProhibitionCharacter(string value)
        {
            char[] invalidPathChars = Path.GetInvalidFileNameChars();
            // Returns true if any character is invalid in a file name. For example, "a/b" gives
            // true, while "" and "abc" give false.
            if (value.IndexOfAny(invalidPathChars) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 書式名を削除
        /// </summary>
        public override void DeleteFormName(string name)
        {
            // List.Remove drops only the first exact, case-sensitive match, and does nothing when
            // the name is absent.
            layoutTypeList.Remove(name);
        }
        #endregion
    }
}
