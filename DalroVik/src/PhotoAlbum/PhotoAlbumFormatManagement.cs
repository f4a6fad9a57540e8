using System;
using System.Data;
using System.Collections.Generic;
using Utility;
using System.Drawing;
using System.IO;

namespace PhotoAlbum
{
	/// <summary>
	///	写真帳テンプレート（PhotoAlbumData.Instance.Template）の書式をデータテーブルに保存する
	/// </summary>
	class PhotoAlbumFormatManagement : IDisposable
	{
		/// <summary>
		/// 標準写真帳
		/// </summary>
		public static List<string> StandardSheet = new List<string> { "Vertical3Left", "Vertical3Right", "Vertical6Up", "Horizontal8Up" };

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

		private bool disposed = false;
		private static PhotoAlbumFormatManagement instance = null;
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
			set
			{
				errorCode = value;
				// The message is written to the singleton Instance, not necessarily to this
				// object. A code missing from ErrorMessageList throws here.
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
		private PhotoAlbumFormatManagement()
		{
			// The columns and primary key are set only here. Rows.Find everywhere depends on
			// LayoutType being the key.
			SetFormatTable(photoAlbumFormatTable);
			SetCoverTable(photoAlbumCoverTable);
		}
		/// <summary>
		/// デストラクタ（シングルトン）
		/// </summary>
		~PhotoAlbumFormatManagement()
		{
			Dispose(false);
		}

		public static PhotoAlbumFormatManagement Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PhotoAlbumFormatManagement();
				}
				return instance;
			}
		}
		#endregion

		/// <summary>
		/// 写真帳レイアウトファイルから、各シート内の基本情報を取得し、
		/// テーブルに保存する（ユーザー追加を先頭に新しい順、続いて標準）
		/// </summary>
		public bool CreateFormatTable()
		{
			bool ret = true;
			PhotoAlbumCheckFormat photoAlbumCheckFormat = new PhotoAlbumCheckFormat();
			List<SheetAnalysisResult> result = new List<SheetAnalysisResult>();
			// Clears the message left by an earlier call.
			this.ErrorCode = 0;
			photoAlbumCheckFormat.Dpi = this.Dpi;
			if (!photoAlbumCheckFormat.CheckFormat(PhotoAlbumData.Instance.Template, ref result, StandardSheet))
			{
				this.ErrorCode = photoAlbumCheckFormat.ErrorCode;
				ErrorMessage = photoAlbumCheckFormat.ErrorMessage;
				ret = false;
			}

			// The tables are rebuilt even when CheckFormat failed, from whatever results it
			// returned.
			photoAlbumFormatTable.Clear();
			photoAlbumCoverTable.Clear();
			List<DataRow> standardRows = new List<DataRow>();
			foreach (SheetAnalysisResult item in result)
			{
				// Sheets that failed their own analysis get no row.
				if (item.ErrorCode != 0)
				{
					continue;
				}
				if (item.SheetName.StartsWith(PhotoAlbumData.COVER, StringComparison.CurrentCultureIgnoreCase))
				{
					// カバー（新しい順）
					DataRow newRow = photoAlbumCoverTable.NewRow();
					newRow["SheetName"] = item.SheetName;
					// Cover rows are keyed by the sheet name without the COVER prefix. The same
					// stripping is needed wherever a cover row is looked up.
					newRow["LayoutType"] = item.SheetName.Remove(0, PhotoAlbumData.COVER.Length);
					newRow["ThumbnailCustom"] = null;
					// Inserting at 0 reverses book order, so the last cover sheet comes first. A
					// LayoutType already in the table throws ConstraintException.
					photoAlbumCoverTable.Rows.InsertAt(newRow, 0);
				}
				else
				{
					DataRow newRow = photoAlbumFormatTable.NewRow();
					newRow["SheetName"] = item.SheetName;
					newRow["LayoutType"] = item.SheetName;
					newRow["ThumbnailCustom"] = null;
					if (StandardSheet.Contains(item.SheetName))
					{
						newRow["MountingType"] = PhotoAlbumFormatMountingType.TYPE_STANDARD;
						newRow["ThumbnailStandard"] = item.SheetName;
						// Standard rows are held back and appended after the loop, so they follow
						// all user rows in book order.
						standardRows.Add(newRow);
					}
					else
					{
						// ユーザー追加（新しい順）
						newRow["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
						newRow["ThumbnailStandard"] = "";
						photoAlbumFormatTable.Rows.InsertAt(newRow, 0);
					}
				}
			}
			foreach (DataRow row in standardRows)
			{
				photoAlbumFormatTable.Rows.Add(row);
			}
			// Marks all rows unchanged, so RowState reflects only edits made after the rebuild.
			photoAlbumFormatTable.AcceptChanges();
			photoAlbumCoverTable.AcceptChanges();
			return ret;
		}

		/// <summary>
		/// 書式シートをテンプレートへ追加する
		/// </summary>
		public bool AddFormat(string excelPath, string sheetName, string layoutType, int lastColumns, int lastRows)
		{
			// The table is changed only after the sheet is in the template.
			if (!CopySheet(excelPath, sheetName, layoutType, lastColumns, lastRows))
			{
				return false;
			}

			DataRow newRow = photoAlbumFormatTable.NewRow();
			newRow["SheetName"] = layoutType;
			newRow["LayoutType"] = layoutType;
			newRow["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
			newRow["ThumbnailStandard"] = "";
			newRow["ThumbnailCustom"] = null;
			// The newest layout goes first, matching the order CreateFormatTable produces.
			photoAlbumFormatTable.Rows.InsertAt(newRow, 0);

			Dictionary<String, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
			// A thumbnail failure does not fail the add. The row keeps a null ThumbnailCustom.
			if (PhotoAlbumData.Instance.CreateSheetImage(PhotoAlbumData.Instance.Template, new List<string> { layoutType }, ref bmpMap) == true)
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
			return true;
		}

		/// <summary>
		/// 表紙シートをテンプレートへ追加する（coverName は "Cover_" 付き）
		/// </summary>
		public bool AddCover(string excelPath, string sheetName, string coverName, int lastColumns, int lastRows)
		{
			if (!CopySheet(excelPath, sheetName, coverName, lastColumns, lastRows))
			{
				return false;
			}

			DataRow newRow = photoAlbumCoverTable.NewRow();
			newRow["SheetName"] = coverName;
			newRow["LayoutType"] = coverName.Remove(0, PhotoAlbumData.COVER.Length);
			newRow["ThumbnailCustom"] = null;
			photoAlbumCoverTable.Rows.InsertAt(newRow, 0);

			Dictionary<String, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
			if (PhotoAlbumData.Instance.CreateSheetImage(PhotoAlbumData.Instance.Template, new List<string> { coverName }, ref bmpMap) == true)
			{
				foreach (KeyValuePair<String, Bitmap> item in bmpMap)
				{
					// The bitmap map is keyed by sheet name, so the prefix is stripped to match
					// the cover key.
					DataRow data = photoAlbumCoverTable.Rows.Find(item.Key.Remove(0, PhotoAlbumData.COVER.Length));
					if (data != null)
					{
						data["ThumbnailCustom"] = item.Value;
					}
				}
			}
			photoAlbumCoverTable.AcceptChanges();
			return true;
		}

		/// <summary>
		/// シートをテンプレートの末尾へコピーし、改ページを調整する
		/// </summary>
		private bool CopySheet(string excelPath, string sheetName, string newName, int lastColumns, int lastRows)
		{
			String tempFilePath = "";
			// テンプレート自身と同名のファイルからはテンプレートのコピーへ追加する
			if (string.Compare(Path.GetFileName(PhotoAlbumData.Instance.Template), Path.GetFileName(excelPath), true) == 0)
			{
				tempFilePath = Path.Combine(Class_info.TerioCloudFolder(), "CopyPhotoAlbumTemplate.xlsx");
				File.Copy(PhotoAlbumData.Instance.Template, tempFilePath, true);
			}

			bool ret = ExcelUtility.CopySheet(excelPath, sheetName, tempFilePath == "" ? PhotoAlbumData.Instance.Template : tempFilePath, newName, true);
			if (tempFilePath != "")
			{
				if (ret == true)
				{
					// The template is deleted first because File.Move fails when the destination
					// exists.
					File.Delete(PhotoAlbumData.Instance.Template);
					File.Move(tempFilePath, PhotoAlbumData.Instance.Template);
				}
				else
				{
					File.Delete(tempFilePath);
				}
			}
			if (ret == true)
			{
				// The first call uses 0. After that, potv starts at max_potv as returned by the
				// call and drops by one each pass. If max_potv stays at 100, the calls use 0, 99,
				// 98 and so on. The loop ends when fix_potv is set, max_potv reaches 0 or the call
				// fails.
				int potv = 0;			// page output timeout value（ミリ秒）
				int max_potv = 100;		// page output timeout value max
				bool fix_potv = false;	// page output timeout value fix
				while (fix_potv == false && max_potv > 0)
				{
					if (ExcelUtility.AdjustPageBreaks(PhotoAlbumData.Instance.Template, newName, lastRows + 1, lastColumns + 1, potv, ref fix_potv, ref max_potv) == false)
					{
						break;
					}
					if (potv == 0)
					{
						potv = max_potv;
					}
					potv--;
				}
			}
			return ret;
		}

		public bool DeleteFormat(string layoutType)
		{
			// The row is removed only if the sheet was deleted. GetSheetName falls back to
			// layoutType itself.
			if (ExcelUtility.DeleteSheet(PhotoAlbumData.Instance.Template, GetSheetName(layoutType)) == true)
			{
				DataRow row = photoAlbumFormatTable.Rows.Find(layoutType);
				if (row != null)
				{
					row.Delete();
				}
				photoAlbumFormatTable.AcceptChanges();
				return true;
			}
			return false;
		}

		public bool DeleteCover(string coverName)
		{
			if (ExcelUtility.DeleteSheet(PhotoAlbumData.Instance.Template, coverName) == true)
			{
				// Cover rows are keyed without the COVER prefix.
				DataRow row = photoAlbumCoverTable.Rows.Find(coverName.Remove(0, PhotoAlbumData.COVER.Length));
				if (row != null)
				{
					row.Delete();
				}
				photoAlbumCoverTable.AcceptChanges();
				return true;
			}
			return false;
		}

		public String GetLayoutType(String sheetName)
		{
			// This is a linear scan because SheetName is not the key. It returns "" when no row
			// matches.
			foreach (DataRow row in photoAlbumFormatTable.Rows)
			{
				if (sheetName == (string)row["SheetName"])
				{
					return (string)row["LayoutType"];
				}
			}
			return "";
		}

		public String GetSheetName(String layoutType)
		{
			DataRow row = photoAlbumFormatTable.Rows.Find(layoutType);
			// An unknown layoutType is returned as the sheet name.
			return row != null ? (string)row["SheetName"] : layoutType;
		}

		/// <summary>
		/// 写真帳レイアウトの基本情報保存テーブルの設定
		/// </summary>
		private void SetFormatTable(DataTable table)
		{
			table.Columns.Add(new DataColumn("SheetName", typeof(String)));
			DataColumn key = new DataColumn("LayoutType", typeof(String));
			table.Columns.Add(key);
			table.Columns.Add(new DataColumn("MountingType", typeof(PhotoAlbumFormatMountingType)));
			table.Columns.Add(new DataColumn("ThumbnailStandard", typeof(String)));
			table.Columns.Add(new DataColumn("ThumbnailCustom", typeof(Bitmap)));
			// LayoutType is unique. With DataTable's default case-insensitive comparison, names
			// differing only in case collide.
			table.PrimaryKey = new DataColumn[] { key };
		}

		private void SetCoverTable(DataTable table)
		{
			table.Columns.Add(new DataColumn("SheetName", typeof(String)));
			DataColumn key = new DataColumn("LayoutType", typeof(String));
			table.Columns.Add(key);
			table.Columns.Add(new DataColumn("ThumbnailCustom", typeof(Bitmap)));
			// The cover key is the sheet name without the COVER prefix.
			table.PrimaryKey = new DataColumn[] { key };
		}
	}
}
