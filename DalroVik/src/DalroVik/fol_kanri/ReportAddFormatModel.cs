/*
 * Adapts the photo album add-format data to reports. The constructor fills layoutTypeList from the
 * layout types of the shared ReportFormatManagement format and cover tables. AddFormat and
 * AddCover pass the request to that manager and add the new name to the list only when the manager
 * reports success. CreateFormatImage asks ReportModel to render each format sheet and stores the
 * images as custom thumbnails on the matching rows.
 */
using PhotoAlbum;
using System.Collections.Generic;
using System.Data;

namespace DalroVik.fol_kanri
{
    public class ReportAddFormatModel : PhotoAlbumAddFormatData
    {
        public ReportAddFormatModel() : base()
        {
            // The base constructor has already run, so clearing first makes the list hold only the
            // report format and cover layout types.
            layoutTypeList.Clear();
            foreach (DataRow row in Report.ReportFormatManagement.Instance.photoAlbumFormatTable.Rows)
            {
                layoutTypeList.Add((string)row["LayoutType"]);
            }
            foreach (DataRow row in Report.ReportFormatManagement.Instance.photoAlbumCoverTable.Rows)
            {
                layoutTypeList.Add((string)row["LayoutType"]);
            }
        }

        public override bool CreateFormatImage(string fileName)
        {
            var sheetNameList = new List<string>();
            foreach (DataRow row in photoAlbumFormatTable.Rows)
            {
                sheetNameList.Add((string)row["SheetName"]);
            }

            var bitmapList = new Dictionary<string, System.Drawing.Bitmap>();
            if (Report.ReportModel.Instance.CreateSheetImage(fileName, sheetNameList, ref bitmapList))
            {
                foreach (var bitmap in bitmapList)
                {
                    // Find looks rows up by the table's primary key, and images with no matching
                    // row are skipped.
                    DataRow row = photoAlbumFormatTable.Rows.Find(bitmap.Key);
                    if (row == null)
                    {
                        continue;
                    }

                    row["ThumbnailCustom"] = bitmap.Value;
                }

                // Commits the thumbnail edits so the updated rows no longer count as modified.
                photoAlbumFormatTable.AcceptChanges();
            }

            return true;
        }

        public override bool AddFormat(string file, string sheet, string layoutType, int lastColumns, int lastRows)
        {
            if (Report.ReportFormatManagement.Instance.AddFormat(file, sheet, layoutType, lastColumns, lastRows))
            {
                layoutTypeList.Add(layoutType);
                return true;
            }

            return false;
        }

        public override bool AddCover(string file, string sheet, string coverName, int lastColumns, int lastRows)
        {
            if (Report.ReportFormatManagement.Instance.AddCover(file, sheet, coverName, lastColumns, lastRows))
            {
                // Removes the first "Cover_".Length characters (six), so "Cover_A4" is listed as
                // "A4".
                layoutTypeList.Add(coverName.Remove(0, "Cover_".Length));
                return true;
            }

            return false;
        }
    }
}
