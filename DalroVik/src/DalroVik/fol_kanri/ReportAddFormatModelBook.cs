/*
 * Builds the sheet list for adding a report format from a workbook and keeps the list of layout
 * type names already in use. CheckFormat analyses a file into sheetAnalysisResultList;
 * CreateFormatTable then turns the sheets that passed into rows; CreateFormatImage fills each
 * row's thumbnail, so the three are called in that order. layoutTypeList starts with the names
 * held by ReportFormatManagementBook, grows in AddFormat and shrinks in DeleteFormName.
 * IsOverlapLayoutType checks new names against it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Report;
using PhotoAlbum;
using System.Globalization;
namespace DalroVik.fol_kanri
{
	public class ReportAddFormatModelBook : PhotoAlbumAddFormatData
	{
		public PhotoAlbumCheckFormatBook photoAlbumCheckFormat = new PhotoAlbumCheckFormatBook();

		public List<SheetAnalysisResultBook> sheetAnalysisResultList = new List<SheetAnalysisResultBook>();

		public ReportAddFormatModelBook()
		{
			// Each row carries its own analysis object, so a chosen sheet can be passed on to
			// AddFormat.
			DataColumn column = new DataColumn("SheetAnalysisResult", typeof(SheetAnalysisResultBook));
			photoAlbumFormatTable.Columns.Add(column);
			// Row heights and column widths are measured at the format management's resolution.
			photoAlbumCheckFormat.Dpi = ReportFormatManagementBook.Instance.Dpi;
			layoutTypeList.Clear();
			foreach (DataRow row in ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows)
			{
				layoutTypeList.Add((string)row["LayoutType"]);
			}
		}

		public override bool CheckFormat(string file)
		{
			// Results from an earlier file are dropped so they don't mix with this one.
			sheetAnalysisResultList.Clear();
			return photoAlbumCheckFormat.CheckFormat(file, ref sheetAnalysisResultList, true);
		}

		public override void CreateFormatTable()
		{
			photoAlbumFormatTable.Clear();
			foreach (SheetAnalysisResultBook sheetAnalysisResult in sheetAnalysisResultList)
			{
				// Only sheets that analysed with error code 0 become rows.
				if (sheetAnalysisResult.ErrorCode == 0)
				{
					DataRow dataRow = photoAlbumFormatTable.NewRow();
					dataRow["SheetName"] = sheetAnalysisResult.SheetName;
					dataRow["ThumbnailCustom"] = null;
					dataRow["HPageBreaks"] = sheetAnalysisResult.ColumnIndexMax;
					dataRow["VPageBreaks"] = sheetAnalysisResult.RowIndexMax;
					dataRow["SheetAnalysisResult"] = sheetAnalysisResult;
					photoAlbumFormatTable.Rows.Add(dataRow);
				}
			}
			// Accepting changes leaves the rebuilt rows marked unchanged.
			photoAlbumFormatTable.AcceptChanges();
		}

		public override bool CreateFormatImage(string fileName)
		{
			List<string> list = new List<string>();
			foreach (DataRow row in photoAlbumFormatTable.Rows)
			{
				list.Add((string)row["SheetName"]);
			}
			Dictionary<string, Bitmap> sourceSheetList = new Dictionary<string, Bitmap>();
			if (PhotoAlbumData.Instance.CreateSheetImage(fileName, list, ref sourceSheetList))
			{
				foreach (KeyValuePair<string, Bitmap> item in sourceSheetList)
				{
					// Find looks up by the table's primary key, and images for sheets with no row
					// are skipped.
					DataRow dataRow = photoAlbumFormatTable.Rows.Find(item.Key);
					if (dataRow != null)
					{
						dataRow["ThumbnailCustom"] = item.Value;
					}
				}
				photoAlbumFormatTable.AcceptChanges();
				return true;
			}
			return true;
		}

		public override bool IsOverlapLayoutType(string layoutType)
		{
			// The name is kept in a field so the match delegate below can read it.
			layoutTypeFind = layoutType;
			if (layoutTypeList.Find(delegate(string str)
			{
				string anotherString = str.ToLower();
				string strB = layoutTypeFind.ToLower();
				// A match is either an equal name ignoring case, or an equal name when
				// full-width and half-width forms are treated alike.
				if (string.Compare(anotherString, strB, ignoreCase: true) == 0 || CultureInfo.CurrentCulture.CompareInfo.Compare(anotherString, strB, CompareOptions.IgnoreWidth) == 0)
				{
					return true;
				}
				return false;
			}) != null)
			{
				return true;
			}
			return false;
		}

		public virtual bool AddFormat(string file, string formName, string reportSheet, SheetAnalysisResultBook reportAnalysis, string coverSheet, SheetAnalysisResultBook coverAnalysis)
		{
			if (ReportFormatManagementBook.Instance.AddFormat(file, formName, reportSheet, reportAnalysis, coverSheet, coverAnalysis))
			{
				// The new name is added only after the format is stored, so later overlap checks
				// see it.
				layoutTypeList.Add(formName);
				return true;
			}
			return false;
		}

		public override bool CheckProhibitionCharacter(string value)
		{
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
			// Returns true when a forbidden character is found, so "a/b" gives true.
			if (value.IndexOfAny(invalidFileNameChars) >= 0)
			{
				return true;
			}
			return false;
		}

		public override void DeleteFormName(string name)
		{
			// Only the first entry equal to the name with the same case is removed.
			layoutTypeList.Remove(name);
		}
	}
}
