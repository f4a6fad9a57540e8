/*
 * Adapts the photo album output data to a report built from balloon entries. The constructor adds
 * a column that holds each row's BalloonInfo and sets report-specific names and messages.
 * CreateFormatImage renders the cover sheet pages and then the report sheet pages into the page
 * image table, numbering pages continuously. The sheet objects and the cover format check come
 * from the shared ReportModel instance. CreateBalloonData rebuilds the photo table from the
 * balloon list view held by PdfViewData.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public class ReportOutputModel : PhotoAlbumOutputData
    {
        public const string tableColumnBalloonInfo = "BalloonInfo";

        public string Report = Properties.Resources.reportJ;

        public ReportOutputModel()
        {
            // The column is typed BalloonInfo, so each row stores the object itself;
            // CreateBalloonData fills it.
            DataColumn column = new DataColumn(tableColumnBalloonInfo, typeof(BalloonInfo));
            this.photoTable.Columns.Add(column);

            this.ReportName = this.Report;
            this.msgFinishSave = Properties.Resources.FinishSaveReport;
            this.msgFailSave = Properties.Resources.err_FailSaveReport;
            this.msgConfRestore = Properties.Resources.msg_ConfReportRestore;
        }

        public override bool CreateFormatImage(string file, string reportSheet, string coverSheet)
        {
            // The same list is passed by ref to both render calls, so its contents after each call
            // are whatever CreateSheetImageAllPage leaves in it.
            SortedList<int, Bitmap> imageList = new SortedList<int, Bitmap>();

            this.ClearPhotoAlbumImageTable();
            // Numbering runs on from the cover into the report: two cover pages become 1 and 2,
            // and the first report page is 3.
            int pageNo = 1;
            // Starting at int.MaxValue and 0 lets the first added page set both bounds; if no page
            // is added they keep these values.
            this.pageMin = int.MaxValue;
            this.pageMax = 0;
            // 写真台帳丙表紙作成
            if (!string.IsNullOrEmpty(coverSheet))
            {
                if (global::Report.ReportModel.Instance.CreateSheetImageAllPage(file, coverSheet, ref imageList))
                {
                    foreach (var pair in imageList)
                    {
                        DataRow row = this.photoAlbumImageTable.NewRow();
                        row[PhotoAlbumImageTablePageNo] = pageNo;
                        row[PhotoAlbumImageTableImage] = pair.Value;
                        this.photoAlbumImageTable.Rows.Add(row);

                        if (pageNo < this.pageMin)
                        {
                            this.pageMin = pageNo;
                        }
                        if (pageNo > this.pageMax)
                        {
                            this.pageMax = pageNo;
                        }
                        pageNo++;
                    }
                }
                else
                {
                    // A cover failure returns before the report sheet is rendered, and rows
                    // already added stay uncommitted.
                    return false;
                }
            }

            // 写真台帳作成
            if (!string.IsNullOrEmpty(reportSheet))
            {
                if (global::Report.ReportModel.Instance.CreateSheetImageAllPage(file, reportSheet, ref imageList))
                {
                    foreach (var pair in imageList)
                    {
                        DataRow row = this.photoAlbumImageTable.NewRow();
                        row[PhotoAlbumImageTablePageNo] = pageNo;
                        row[PhotoAlbumImageTableImage] = pair.Value;
                        this.photoAlbumImageTable.Rows.Add(row);

                        if (pageNo < this.pageMin)
                        {
                            this.pageMin = pageNo;
                        }
                        if (pageNo > this.pageMax)
                        {
                            this.pageMax = pageNo;
                        }
                        pageNo++;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Commits the added rows so they are no longer marked as new.
            this.photoAlbumImageTable.AcceptChanges();
            return true;
        }

        public override bool SetPhotoAlbumObj(string sheet, float dpi)
        {
            // A null object means the sheet yields no photo album object, which the caller sees as
            // false.
            this.photoAlbumObj = global::Report.ReportModel.Instance.GetPhotoAlbumObj(sheet, dpi);
            if (this.photoAlbumObj == null)
            {
                // 写真台帳オブジェクト無し
                return false;
            }

            return true;
        }

        public override bool SetCoverObj(string sheet, float dpi)
        {
            this.coverObj = global::Report.ReportModel.Instance.GetCoverObj(sheet, dpi);
            if (this.coverObj == null)
            {
                // 写真台帳丙オブジェクト無し
                return false;
            }

            return true;
        }

        public override bool SetCover(string coverSheet)
        {
            // The cover format is analysed against the ReportModel's current Template.
            return this.coverCheckFormat.FormatAnalysis(global::Report.ReportModel.Instance.Template, coverSheet);
        }

        public virtual void CreateBalloonData()
        {
            // With no list view, the table and image list are left as they were.
            if (PdfViewData.Instance.balloonListView != null)
            {
                this.photoTable.Clear();
                // Images are cleared only when the old list is a different object, so the shared
                // balloon image list is never emptied here.
                if (this.photoImageList != PdfViewData.Instance.BalloonImageList)
                {
                    this.photoImageList.Images.Clear();
                }
                this.photoImageList = PdfViewData.Instance.BalloonImageList;
                // Only items whose Tag is a BalloonInfo get a row and advance the index: tags
                // BalloonInfo, null, BalloonInfo give keys 0 and 1.
                int imageIdx = 0;
                foreach (ListViewItem item in PdfViewData.Instance.balloonListView.Items)
                {
                    BalloonInfo balloonInfo = item.Tag as BalloonInfo;
                    if (balloonInfo != null)
                    {
                        DataRow row = this.photoTable.NewRow();
                        row[photoTableNameUniqueKey] = imageIdx;
                        row[photoTableNameImageIndex] = imageIdx;
                        // The list view's check state is copied as it is at the time of the call.
                        row[photoTableNameChecked] = item.Checked;
                        row[tableColumnBalloonInfo] = balloonInfo;
                        this.photoTable.Rows.Add(row);

                        imageIdx++;
                    }
                }
                this.photoTable.AcceptChanges();
            }
        }
    }
}
