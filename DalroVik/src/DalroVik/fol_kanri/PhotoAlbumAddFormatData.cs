using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.IO;
using PhotoAlbum;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「写真帳」書式登録画面のモデルクラス（写真帳テンプレートへシートを追加する）
    /// </summary>
    public class PhotoAlbumAddFormatData
    {
        #region メンバ変数
        /// <summary>
        /// 登録候補シートのテーブル（キー：SheetName）
        /// </summary>
        public DataTable photoAlbumFormatTable = new DataTable("format");

        /// <summary>
        /// 登録済みの書式名一覧
        /// </summary>
        protected List<string> layoutTypeList = new List<string>();

        /// <summary>
        /// 重複チェック中の書式名
        /// </summary>
        protected string layoutTypeFind;

        /// <summary>
        /// 書式のチェック
        /// </summary>
        private PhotoAlbumCheckFormatBook checkFormat = new PhotoAlbumCheckFormatBook();

        /// <summary>
        /// シートの解析結果リスト
        /// </summary>
        private List<SheetAnalysisResultBook> sheetResultList = new List<SheetAnalysisResultBook>();
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PhotoAlbumAddFormatData()
        {
            DataColumn key = new DataColumn("SheetName", typeof(string));
            photoAlbumFormatTable.Columns.Add(key);
            photoAlbumFormatTable.Columns.Add(new DataColumn("ThumbnailCustom", typeof(Bitmap)));
            photoAlbumFormatTable.Columns.Add(new DataColumn("HPageBreaks", typeof(int)));
            photoAlbumFormatTable.Columns.Add(new DataColumn("VPageBreaks", typeof(int)));
            photoAlbumFormatTable.PrimaryKey = new DataColumn[] { key };

            foreach (DataRow row in PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows)
            {
                layoutTypeList.Add((string)row["LayoutType"]);
            }
            foreach (DataRow row in PhotoAlbumFormatManagement.Instance.photoAlbumCoverTable.Rows)
            {
                layoutTypeList.Add((string)row["LayoutType"]);
            }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 書式のチェック（全シートを解析する）
        /// </summary>
        public virtual bool CheckFormat(string file)
        {
            sheetResultList.Clear();
            return checkFormat.CheckFormat(file, ref sheetResultList, true);
        }

        /// <summary>
        /// 書式のチェック結果のメッセージ
        /// </summary>
        public virtual string ErrorMessage
        {
            get { return checkFormat.ErrorMessage; }
        }

        /// <summary>
        /// 書式データの作成（正常に解析できたシートのみ）
        /// </summary>
        public virtual void CreateFormatTable()
        {
            photoAlbumFormatTable.Clear();
            foreach (SheetAnalysisResultBook sheetAnalysis in sheetResultList)
            {
                if (sheetAnalysis.ErrorCode == 0)
                {
                    DataRow row = photoAlbumFormatTable.NewRow();
                    row["SheetName"] = sheetAnalysis.SheetName;
                    row["ThumbnailCustom"] = null;
                    row["HPageBreaks"] = sheetAnalysis.ColumnIndexMax;
                    row["VPageBreaks"] = sheetAnalysis.RowIndexMax;
                    photoAlbumFormatTable.Rows.Add(row);
                }
            }
            photoAlbumFormatTable.AcceptChanges();
        }

        /// <summary>
        /// 書式の帳票画像の作成
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        public virtual bool CreateFormatImage(string fileName)
        {
            List<string> sheetListForPrint = new List<string>();
            foreach (DataRow row in photoAlbumFormatTable.Rows)
            {
                sheetListForPrint.Add((string)row["SheetName"]);
            }

            Dictionary<string, Bitmap> imageDictionary = new Dictionary<string, Bitmap>();
            if (PhotoAlbumData.Instance.CreateSheetImage(fileName, sheetListForPrint, ref imageDictionary))
            {
                foreach (KeyValuePair<string, Bitmap> kvp in imageDictionary)
                {
                    DataRow row = photoAlbumFormatTable.Rows.Find(kvp.Key);
                    if (row != null)
                    {
                        row["ThumbnailCustom"] = kvp.Value;
                    }
                }
                photoAlbumFormatTable.AcceptChanges();
            }
            return true;
        }

        /// <summary>
        /// 書式名の重複チェック（大文字小文字・全角半角を区別しない）
        /// </summary>
        public virtual bool IsOverlapLayoutType(string layoutType)
        {
            layoutTypeFind = layoutType;
            return layoutTypeList.Find(str =>
                string.Compare(str, layoutTypeFind, true) == 0 ||
                CultureInfo.CurrentCulture.CompareInfo.Compare(str.ToLower(), layoutTypeFind.ToLower(), CompareOptions.IgnoreWidth) == 0) != null;
        }

        /// <summary>
        /// 書式の追加
        /// </summary>
        public virtual bool AddFormat(string file, string sheet, string layoutType, int lastColumns, int lastRows)
        {
            if (PhotoAlbumFormatManagement.Instance.AddFormat(file, sheet, layoutType, lastColumns, lastRows))
            {
                layoutTypeList.Add(layoutType);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 表紙の追加（coverName は "Cover_" 付き）
        /// </summary>
        public virtual bool AddCover(string file, string sheet, string coverName, int lastColumns, int lastRows)
        {
            if (PhotoAlbumFormatManagement.Instance.AddCover(file, sheet, coverName, lastColumns, lastRows))
            {
                layoutTypeList.Add(coverName.Remove(0, PhotoAlbumData.COVER.Length));
                return true;
            }
            return false;
        }

        /// <summary>
        /// 禁則文字チェック（ファイル名に使えない文字を含む場合 true）
        /// </summary>
        public virtual bool CheckProhibitionCharacter(string value)
        {
            return value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0;
        }

        /// <summary>
        /// 書式名を削除
        /// </summary>
        public virtual void DeleteFormName(string name)
        {
            layoutTypeList.Remove(name);
        }
        #endregion
    }
}
