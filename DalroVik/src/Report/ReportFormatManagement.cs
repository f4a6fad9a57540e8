/*
 * Keeps two DataTables that mirror the sheets of the workbook at ReportModel.Instance.Template:
 * page layouts keyed by LayoutType, and covers keyed by the name after the Cover_ prefix.
 * CreateFormatTable rebuilds both tables from a CheckFormat analysis of that workbook. AddFormat
 * and AddCover copy a sheet from another workbook into the template, adjust its page breaks, add a
 * row and capture a thumbnail through ReportModel. DeleteFormat and DeleteCover remove the sheet
 * and its row. Both tables are reached through the lazily created singleton Instance, and
 * ReportModel writes into them as well.
 */
using System;
using PhotoAlbum;
using System.Data;
using System.Collections.Generic;
using Utility;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace Report
{
	/// <summary>
	///	文書作成のフォーマットをデータテーブルに保存する
	/// </summary>
	class ReportFormatManagement : IDisposable
	{
        /// <summary>
        /// 差し込み写真帳　四片札フォーマット左
        /// </summary>
		public const string DrawingLeft = "DrawingLeft";
        /// <summary>
        /// 差し込み写真帳　四片札フォーマット右
        /// </summary>
		public const string DrawingRight = "DrawingRight";
        /// <summary>
        /// 標準写真帳
        /// </summary>
        public static List<string> StandardSheet = new List<string> { DrawingLeft, DrawingRight };

        /// <summary>
        /// 写真帳のレイアウト保存テーブル名
        /// </summary>
		public const string photoAlbumFormatTableName = "format";
        /// <summary>
        /// カバーのレイアウト保存テーブル名
        /// </summary>
		public const string photoAlbumCoverTableName = "cover";

        /// <summary>
        /// 写真帳のレイアウト保存テーブル
        /// </summary>
		public DataTable photoAlbumFormatTable = new DataTable(photoAlbumFormatTableName);
        /// <summary>
        /// カバーのレイアウト保存テーブル
        /// </summary>
		public DataTable photoAlbumCoverTable = new DataTable(photoAlbumCoverTableName);

		/// <summary>
		/// Dispose only flips this flag; nothing is released.
		/// </summary>
		private bool disposed = false;        
        private static ReportFormatManagement instance = null;
        private int errorCode = 0;

        #region Dispose
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposed == true)
				return;

			disposed = true;
		}

		#endregion

        #region プロパティ
        public int ErrorCode
        {
            get { return errorCode; }
            // Also sets ErrorMessage to the matching entry of
            // PhotoAlbumErrorConst.ErrorMessageList; Instance is this object, since the private
            // constructor is called only from Instance.
            set
            {
                errorCode = value;
                Instance.ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[errorCode];
            }
        }
        public String ErrorMessage { get; set; }
        public float Dpi { get; set; }
        #endregion

        #region シングルトン
        /// <summary>
		/// コンストラクタ（シングルトン）
		/// </summary>
		private ReportFormatManagement()
		{
			// Schemas are set once here; CreateFormatTable later clears only the rows, so columns
			// and keys stay.
			SetFormatTable(photoAlbumFormatTable);
			SetCoverTable(photoAlbumCoverTable);
		}
		/// <summary>
		/// デストラクタ（シングルトン）
		/// </summary>
		~ReportFormatManagement()
		{
			Dispose(false);
		}

		public static ReportFormatManagement Instance
		{
			get
			{
				// Created on first access and kept from then on.
				if (instance == null)
				{
					instance = new ReportFormatManagement();
				}
				return instance;
			}
		}
		#endregion

		/// <summary>
		/// 写真帳レイアウトファイルから、各シート内の基本情報を取得し、
		/// テーブルに保存する
		/// </summary>
		public bool CreateFormatTable()
		{
			bool ret = true;
			PhotoAlbumCheckFormat photoAlbumCheckFormat = new PhotoAlbumCheckFormat();
			List<SheetAnalysisResult> result = new List<SheetAnalysisResult>();
			this.ErrorCode = 0;
			photoAlbumCheckFormat.Dpi = this.Dpi;
			// A failed check sets ret false, but processing goes on and rows are built from
			// whatever results CheckFormat placed in result.
			if(!photoAlbumCheckFormat.CheckFormat(ReportModel.Instance.Template, ref result, ReportFormatManagement.StandardSheet))
			{
				this.ErrorCode = photoAlbumCheckFormat.ErrorCode;
				// Replaces the list-based message that the ErrorCode setter just set with the
				// checker's own message.
				ErrorMessage = photoAlbumCheckFormat.ErrorMessage;
				ret = false;
			}

			// Clear drops rows but keeps columns and primary keys; rows are first collected in
			// temp tables of the same schema so they can be reordered.
			photoAlbumFormatTable.Clear();
			photoAlbumCoverTable.Clear();
			DataTable tempPhotoAlbumFormatTable = new DataTable(photoAlbumFormatTableName);
			SetFormatTable(tempPhotoAlbumFormatTable);
			DataTable tempPhotoAlbumCoverTable = new DataTable(photoAlbumCoverTableName);
			SetCoverTable(tempPhotoAlbumCoverTable);
			foreach (SheetAnalysisResult item in result)
			{
				#region カバーの場合
				// Covers are matched by the Cover_ prefix with case ignored, and their LayoutType
				// is the rest of the name, so Cover_Blue gives Blue. Sheets of either kind with a
				// nonzero ErrorCode are dropped.
				if (item.SheetName.StartsWith(ReportModel.COVER, StringComparison.CurrentCultureIgnoreCase))
				{
					if (item.ErrorCode == 0)
					{
						DataRow newRow = tempPhotoAlbumCoverTable.NewRow();
						newRow["SheetName"] = item.SheetName;
						newRow["LayoutType"] = item.SheetName.Remove(0, ReportModel.COVER.Length);
						newRow["ThumbnailCustom"] = null;
						tempPhotoAlbumCoverTable.Rows.Add(newRow);
					}
				}
				#endregion
				#region カバー以外の場合
				else if (item.ErrorCode == 0)
				{
					#region フォーマットテーブル
                    string thumbnailStandard;
                    PhotoAlbumFormatMountingType mountingType;
                    // Sheets named in StandardSheet count as standard and use their sheet name as
                    // the thumbnail name; all others count as user-added with an empty one.
                    if (StandardSheet.Contains(item.SheetName))
                    {
                        mountingType = PhotoAlbumFormatMountingType.TYPE_STANDARD;
                        thumbnailStandard = item.SheetName;
                    }
                    else
                    {
                        mountingType = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                        thumbnailStandard = "";
                    }
					DataRow newRow = tempPhotoAlbumFormatTable.NewRow();
                    newRow["SheetName"] = item.SheetName;
					newRow["LayoutType"] = item.SheetName;
					newRow["MountingType"] = mountingType;
					newRow["ThumbnailStandard"] = thumbnailStandard;
					newRow["ThumbnailCustom"] = null;
					// LayoutType is the primary key, so a repeated value here throws
					// ConstraintException.
					tempPhotoAlbumFormatTable.Rows.Add(newRow);
					#endregion
				}
				#endregion
			}
			tempPhotoAlbumFormatTable.AcceptChanges();
			tempPhotoAlbumCoverTable.AcceptChanges();

			// Final order is user-added rows in reverse sheet order, then standard rows in sheet
			// order; [DrawingLeft, U1, DrawingRight, U2] becomes [U2, U1, DrawingLeft,
			// DrawingRight].
			for (int i = tempPhotoAlbumFormatTable.Rows.Count - 1; i >= 0; i--)
			{
				if ((PhotoAlbumFormatMountingType)tempPhotoAlbumFormatTable.Rows[i]["MountingType"]
						== PhotoAlbumFormatMountingType.TYPE_USER_ADD)
				{
					DataRow newRow = photoAlbumFormatTable.NewRow();
					newRow["SheetName"] = tempPhotoAlbumFormatTable.Rows[i]["SheetName"];
					newRow["LayoutType"] = tempPhotoAlbumFormatTable.Rows[i]["LayoutType"];
					newRow["MountingType"] = tempPhotoAlbumFormatTable.Rows[i]["MountingType"];
					newRow["ThumbnailStandard"] = tempPhotoAlbumFormatTable.Rows[i]["ThumbnailStandard"];
					newRow["ThumbnailCustom"] = tempPhotoAlbumFormatTable.Rows[i]["ThumbnailCustom"];
					photoAlbumFormatTable.Rows.Add(newRow);
				}

			}
			for (int i = 0; i < tempPhotoAlbumFormatTable.Rows.Count; i++)
			{
				if ((int)((PhotoAlbumFormatMountingType)tempPhotoAlbumFormatTable.Rows[i]["MountingType"])
						== (int)PhotoAlbumFormatMountingType.TYPE_STANDARD)
				{
					DataRow newRow = photoAlbumFormatTable.NewRow();
					newRow["SheetName"] = tempPhotoAlbumFormatTable.Rows[i]["SheetName"];
					newRow["LayoutType"] = tempPhotoAlbumFormatTable.Rows[i]["LayoutType"];
					newRow["MountingType"] = tempPhotoAlbumFormatTable.Rows[i]["MountingType"];
					newRow["ThumbnailStandard"] = tempPhotoAlbumFormatTable.Rows[i]["ThumbnailStandard"];
					newRow["ThumbnailCustom"] = tempPhotoAlbumFormatTable.Rows[i]["ThumbnailCustom"];
					photoAlbumFormatTable.Rows.Add(newRow);
				}

			}
			photoAlbumFormatTable.AcceptChanges();
            
			// Covers are copied in reverse order of the analysis results.
			for (int i = tempPhotoAlbumCoverTable.Rows.Count - 1; i >= 0; i--)
			{
				DataRow newRow = photoAlbumCoverTable.NewRow();
				newRow["SheetName"] = tempPhotoAlbumCoverTable.Rows[i]["SheetName"];
				newRow["LayoutType"] = tempPhotoAlbumCoverTable.Rows[i]["LayoutType"];
				newRow["ThumbnailCustom"] = tempPhotoAlbumCoverTable.Rows[i]["ThumbnailCustom"];
				photoAlbumCoverTable.Rows.Add(newRow);
			}
			photoAlbumCoverTable.AcceptChanges();
			return ret;
		}
		/// <summary>
		/// Returns false if the sheet copy or the page-break adjustment fails; in the second case
		/// the row and thumbnail are still added.
		/// </summary>
		public bool AddFormat(string excelPath, string sheetName, string layoutType, int lastColumns, int lastRows)
		{
			bool ret = true;

			String fileName = Path.GetFileName(excelPath);
			String tempFilePath = "";
			// When the source file is named PhotoAlbumTemplate.xlsx (case ignored), the sheet goes
			// into a copy of the current template in the TerioCloud folder, and that copy then
			// replaces the template. File.Copy here does not overwrite, so a leftover copy makes
			// it throw.
			if (string.Compare("PhotoAlbumTemplate.xlsx", fileName, true) == 0)
			{
				tempFilePath = Path.Combine(Class_info.TerioCloudFolder(), "CopyPhotoAlbumTemplate.xlsx");
				System.IO.File.Copy(ReportModel.Instance.Template, tempFilePath);
			}

			ret = ExcelUtility.CopySheet(excelPath, sheetName, tempFilePath == "" ? ReportModel.Instance.Template : tempFilePath, layoutType, true);
			if (ret == true)
			{
				if (tempFilePath != "")
				{
					File.Delete(ReportModel.Instance.Template);
					File.Move(tempFilePath, ReportModel.Instance.Template);
				}

				// AdjustPageBreaks may update fix_potv and max_potv through ref. The loop ends
				// only when it sets fix_potv, drives max_potv to 0 or below, or returns false.
				// With max_potv at 100, the calls get potv 0, 99, 98, ..., 1, then 0 and 99 again.
				int potv = 0;			// page output timeout value（ミリ秒）
				int max_potv = 100;		// page output timeout value max
				bool fix_potv = false;	// page output timeout value fix
				while (fix_potv == false && max_potv > 0)
				{
					// Rows and columns are passed as the last used index plus one, rows first.
					if (ExcelUtility.AdjustPageBreaks(ReportModel.Instance.Template, layoutType, lastRows+1, lastColumns+1, potv, ref fix_potv, ref max_potv) == false)
					{
						ret = false;
						break;
					}
					if (potv == 0)
					{
						potv = max_potv;
					}
					potv--;
				}

				DataRow newRow = photoAlbumFormatTable.NewRow();
				newRow["SheetName"] = layoutType;
				newRow["LayoutType"] = layoutType;
				newRow["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
				newRow["ThumbnailStandard"] = "";
				newRow["ThumbnailCustom"] = null;
				// Inserted at the top so the newest layout is listed first. SheetName and
				// LayoutType are both layoutType, so Rows.Find on the captured sheet name reaches
				// this row. An existing LayoutType makes InsertAt throw ConstraintException.
				photoAlbumFormatTable.Rows.InsertAt(newRow, 0);

				List<String> captureTarget = new List<string>();
				captureTarget.Add(layoutType);
				Dictionary<String, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
				// A capture failure does not change ret; the row then keeps an empty thumbnail.
				if (ReportModel.Instance.CreateSheetImage(ReportModel.Instance.Template, captureTarget, ref bmpMap) == true)
				{
					foreach (KeyValuePair<String, Bitmap> item in bmpMap)
					{
						DataRow data = photoAlbumFormatTable.Rows.Find(item.Key);
						if (data != null)
						{
							data["ThumbnailCustom"] = item.Value;
						}
					}
				}
				photoAlbumFormatTable.AcceptChanges();
			}
			// The copy is still present here only when CopySheet failed; the copy made before that
			// call then replaces the template.
			if (tempFilePath != "" && File.Exists(tempFilePath))
			{
				File.Delete(ReportModel.Instance.Template);
				File.Move(tempFilePath, ReportModel.Instance.Template);
			}
			return ret;
		}

		/// <summary>
		/// The sheet is deleted by name and the row is found by the same value as its key. A
		/// missing row is ignored and true is still returned; AcceptChanges turns the Delete into a
		/// removal.
		/// </summary>
		public bool DeleteFormat(string layoutType)
		{
			if (ExcelUtility.DeleteSheet(ReportModel.Instance.Template, layoutType) == true)
			{
				DataRow row = photoAlbumFormatTable.Rows.Find(layoutType);
				if (row != null)
				{
					row.Delete();
				}
				photoAlbumFormatTable.AcceptChanges();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Scans linearly by SheetName because only LayoutType is keyed; returns an empty string
		/// when no row matches.
		/// </summary>
		public String GetLayoutType(String sheetName)
		{
			String ret = "";
			foreach(DataRow row in photoAlbumFormatTable.Rows)
			{
				if (sheetName == (string)row["SheetName"])
				{
					ret = (string)row["LayoutType"];
					break;
				}
			}
			return ret;
		}
		/// <summary>
		/// Primary-key lookup by LayoutType; returns an empty string when absent.
		/// </summary>
		public String GetSheetName(String layoutType)
		{
			DataRow row = photoAlbumFormatTable.Rows.Find(layoutType);
			if (row != null)
			{
				return (string)row["SheetName"];
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// 写真レイアウトの基本情報保存テーブルの設定
		/// </summary>
		private void SetFormatTable(DataTable table)
		{
			DataColumn dc;
			DataColumn[] keys = new DataColumn[1];
			// Sheet名
			dc = new DataColumn("SheetName", typeof(String));
			table.Columns.Add(dc);

			// 写真帳のレイアウトの名前
			dc = new DataColumn("LayoutType", typeof(String));
			table.Columns.Add(dc);
			// LayoutType becomes the primary key, which Rows.Find uses and which rejects
			// duplicates.
			keys[0] = dc;

			// レイアウトの種類
			dc = new DataColumn("MountingType", typeof(PhotoAlbumFormatMountingType));
			table.Columns.Add(dc);

			// 標準の写真帳レイアウトのサムネイルの名前
			dc = new DataColumn("ThumbnailStandard", typeof(String));
			table.Columns.Add(dc);

			// ユーザー追加の写真帳レイアウトのサムネイル
			dc = new DataColumn("ThumbnailCustom", typeof(Bitmap));
			table.Columns.Add(dc);

			table.PrimaryKey = keys;
		}

		private void SetCoverTable(DataTable table)
		{
			DataColumn dc;
			DataColumn[] keys = new DataColumn[1];
			// Sheet名
			dc = new DataColumn("SheetName", typeof(String));
			table.Columns.Add(dc);

			// 写真帳のレイアウトの名前
			dc = new DataColumn("LayoutType", typeof(String));
			table.Columns.Add(dc);
			keys[0] = dc;

			// ユーザー追加の写真帳レイアウトのサムネイル
			dc = new DataColumn("ThumbnailCustom", typeof(Bitmap));
			table.Columns.Add(dc);

			table.PrimaryKey = keys;
		}

		/// <summary>
		/// Same flow as AddFormat. The cover table's key is coverName without the Cover_ prefix, so
		/// Cover_Blue is stored under Blue, and a coverName shorter than the prefix makes Remove
		/// throw.
		/// </summary>
		public bool AddCover(string excelPath, string sheetName, string coverName, int lastColumns, int lastRows)
		{
			bool ret = true;

			String fileName = Path.GetFileName(excelPath);
			String tempFilePath = "";
			if (string.Compare("PhotoAlbumTemplate.xlsx", fileName, true) == 0)
			{
				tempFilePath = Path.Combine(Class_info.TerioCloudFolder(), "CopyPhotoAlbumTemplate.xlsx");
				System.IO.File.Copy(ReportModel.Instance.Template, tempFilePath);
			}

			ret = ExcelUtility.CopySheet(excelPath, sheetName, tempFilePath == "" ? ReportModel.Instance.Template : tempFilePath, coverName, true);
			if (ret == true)
			{
				if (tempFilePath != "")
				{
					File.Delete(ReportModel.Instance.Template);
					File.Move(tempFilePath, ReportModel.Instance.Template);
				}

				int potv = 0;			// page output timeout value（ミリ秒）
				int max_potv = 100;		// page output timeout value max
				bool fix_potv = false;	// page output timeout value fix
				while (fix_potv == false && max_potv > 0)
				{
					if (ExcelUtility.AdjustPageBreaks(ReportModel.Instance.Template, coverName, lastRows + 1, lastColumns + 1, potv, ref fix_potv, ref max_potv) == false)
					{
						ret = false;
						break;
					}
					if (potv == 0)
					{
						potv = max_potv;
					}
					potv--;
				}

				DataRow newRow = photoAlbumCoverTable.NewRow();
				newRow["SheetName"] = coverName;
				newRow["LayoutType"] = coverName.Remove(0, ReportModel.COVER.Length);
				newRow["ThumbnailCustom"] = null;
				photoAlbumCoverTable.Rows.InsertAt(newRow, 0);

				List<String> captureTarget = new List<string>();
				captureTarget.Add(coverName);
				Dictionary<String, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
				if (ReportModel.Instance.CreateSheetImage(ReportModel.Instance.Template, captureTarget, ref bmpMap) == true)
				{
					foreach (KeyValuePair<String, Bitmap> item in bmpMap)
					{
						// Captured bitmaps are keyed by sheet name, so the prefix is stripped
						// again to reach the row.
						DataRow data = photoAlbumCoverTable.Rows.Find(item.Key.Remove(0, ReportModel.COVER.Length));
						if (data != null)
						{
							data["ThumbnailCustom"] = item.Value;
						}
					}
				}
				photoAlbumCoverTable.AcceptChanges();
			}
			if (tempFilePath != "" && File.Exists(tempFilePath))
			{
				File.Delete(ReportModel.Instance.Template);
				File.Move(tempFilePath, ReportModel.Instance.Template);
			}
			return ret;
		}

		/// <summary>
		/// Removes the sheet by its full name and the row by the name minus the prefix; a missing
		/// row still returns true.
		/// </summary>
		public bool DeleteCover(string coverName)
		{
			if (ExcelUtility.DeleteSheet(ReportModel.Instance.Template, coverName) == true)
			{
				DataRow row = photoAlbumCoverTable.Rows.Find(coverName.Remove(0, ReportModel.COVER.Length));
				if (row != null)
				{
					row.Delete();
				}
				photoAlbumCoverTable.AcceptChanges();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the prefix-less cover name for a sheet name by linear scan, or an empty string.
		/// </summary>
		public String GetCoverName(String sheetName)
		{
			String ret = "";
			foreach (DataRow row in photoAlbumCoverTable.Rows)
			{
				if (sheetName == (string)row["SheetName"])
				{
					ret = (string)row["LayoutType"];
					break;
				}
			}
			return ret;
		}
		/// <summary>
		/// Expects the prefix-less cover name, which is the table key.
		/// </summary>
		public String GetSheetNameFromCoverName(String coverName)
		{
			DataRow row = photoAlbumCoverTable.Rows.Find(coverName);
			if (row != null)
			{
				return (string)row["SheetName"];
			}
			else
			{
				return "";
			}
		}
	}
}
