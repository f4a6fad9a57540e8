using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelvoZo;
using DalroVik.fol_kanri;
using DalroVik.fol_preview;
using DocumentFormat.OpenXml.Packaging;
using PhotoAlbum;
using Report;
using TCWebAPI;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace DalroVik.Tests
{
    /// <summary>
    /// Photo album and report output and format registration, through the album and report
    /// classes joined as the viewer, the output dialogs and the format dialogs join them, on a drawing's
    /// annotation XML with four photo pins (five photos) and two balloons.
    /// </summary>
    public class AlbumTests : IDisposable
    {
        const float Dpi = 96;
        static readonly string Bin = Path.GetDirectoryName(typeof(AlbumTests).Assembly.Location);
        static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        readonly string work = Path.Combine(Path.GetTempPath(), "album_" + Guid.NewGuid().ToString("N"));
        readonly List<PhotoImage> photos;
        readonly List<PhotoImage> balloons;

        public AlbumTests()
        {
            Directory.CreateDirectory(work);
            InitTemplates();
            // the format tables are read once, as the output dialogs read them (InitFormat)
            PhotoAlbumFormatManagementBook.Instance.Dpi = Dpi;
            if (PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count == 0)
                Assert.True(PhotoAlbumFormatManagementBook.Instance.CreateFormatTable(PhotoAlbumBookModel.Instance.PhotoAlbumDir));
            ReportFormatManagementBook.Instance.Dpi = Dpi;
            if (ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count == 0)
                Assert.True(ReportFormatManagementBook.Instance.CreateFormatTable(ReportBookModel.Instance.ReportDir));

            string xml = Path.Combine(work, "1009.xml");
            File.WriteAllText(xml, AnnotationXml());
            var doc = new BelvoZoDocument(xml, OpenMode.Read);
            Assert.True(doc.Open());
            var all = doc.PdfPages.pageList.Values.SelectMany(p => p.BlockList).SelectMany(b => b.Vectors).OfType<PhotoImage>().ToList();
            photos = all.Where(p => p.FileName.EndsWith(".jpg")).ToList();
            balloons = all.Where(p => p.FileName.EndsWith(".txt")).ToList();
            Color[] colors = { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple };
            for (int i = 0; i < photos.Count; i++)
            {
                // the viewer's photo list sets the downloaded JPEG's path on each photo
                photos[i].JpegFullPath = Path.Combine(work, photos[i].FileName);
                using (var bmp = new Bitmap(640, 480))
                {
                    using (var g = Graphics.FromImage(bmp)) g.Clear(colors[i]);
                    bmp.Save(photos[i].JpegFullPath, ImageFormat.Jpeg);
                }
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(work, true); } catch { }
        }

        // ---- jobs ----

        // The book album dialog's save: the format table's form, PhotoAlbumBookModel's album object,
        // the checked photos and the user list, then one sheet with the template block once per page.
        [Fact]
        public void BookAlbum_SavesPhotosAndTextsWhereTheTemplateSays()
        {
            string output = BookAlbum(photos, newPage: true);

            Assert.Equal(new[] { "Vertical3Left" }, VisibleSheets(output));
            var cells = Cells(output, "Vertical3Left");
            Assert.Equal("P1", cells["E3"]);                  // #Place1#
            Assert.Equal("Title photo1.jpg", cells["E4"]);    // #Title1#
            Assert.Equal("Alice A", cells["E10"]);            // #Photographer1#: the account id's user name
            Assert.Equal("P3", cells["E34"]);                 // page 2 (31 rows further), slot 1: photo 4 of pin 3
            Assert.Equal("P4", cells["E44"]);                 // page 2, slot 2: photo 5
            Assert.False(cells.ContainsKey("E54") && cells["E54"] != "");   // page 2, slot 3 stays empty
            Assert.DoesNotContain(cells.Values, v => v.StartsWith("#"));
            Assert.Equal(5, Pictures(output, "Vertical3Left").Count);
        }

        // A book album of two pages has the creator in each page's #Author# cell (AT6 on the first).
        [Fact]
        public void BookAlbum_WritesTheAuthorOnEveryPage()
        {
            var analysis = (SheetAnalysisResultBook)PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find("Horizontal8Up")["ReportAnalysisResult"];
            var cells = Cells(BookAlbum(photos.Concat(photos).ToList(), true, "Horizontal8Up"), "Horizontal8Up");
            Assert.Equal("alice", cells["AT6"]);
            Assert.Equal("alice", cells["AT" + (6 + analysis.RowIndexMax)]);
        }

        // The old-format album dialog: a sheet of the user's template workbook analysed on its own
        // (PhotoAlbumData), renamed Report, all other sheets dropped.
        [Fact]
        public void OldAlbum_WritesTheReportSheetOnly()
        {
            PhotoAlbumData.Instance.Template = LegacyTemplate("PhotoAlbumTemplate.xlsx", "Vertical3Left.xlsx");
            PhotoAlbumBase album = PhotoAlbumData.Instance.GetPhotoAlbumObj("Vertical3Left", Dpi);
            photos.ForEach(album.AddPhotoImage);
            string output = Path.Combine(work, "r2.xlsx");

            Assert.True(album.MakeReport(output, "alice", "Vertical3Left", ""), "ErrNo " + album.ErrNo);

            Assert.Equal(new[] { "Report" }, VisibleSheets(output));
            var cells = Cells(output, "Report");
            Assert.Equal("P1", cells["E3"]);
            Assert.Equal("comment of photo2.jpg", cells["E16"]);
            Assert.Equal("P3", cells["E34"]);
            Assert.Equal(5, Pictures(output, "Report").Count);
        }

        // The book report dialog: balloons with their comment lines and the drawing capture on the
        // DrawingLeft form of ReportFormatManagementBook. The capture is taken from the viewer's drawing
        // (red left half, blue right half) while a window covers the viewer, as the dialog does.
        [Fact]
        public void BookReport_WritesBalloonsAndTheDrawing()
        {
            DataRow row = ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find("DrawingLeft");
            PhotoAlbumBase report = ReportBookModel.Instance.GetPhotoAlbumObj((string)row["FileName"], Dpi);
            var drawing = new Bitmap(300, 200);
            using (var g = Graphics.FromImage(drawing)) { g.Clear(Color.Red); g.FillRectangle(Brushes.Blue, 150, 0, 150, 200); }
            using (var viewer = new Form { Width = 800, Height = 600 })
            using (var cover = new Form { Width = 800, Height = 600, BackColor = Color.Yellow })
            using (var dialog = new ReportDialog { model = new ReportOutputBookModel() })
            {
                var preview = new PreView { Dock = DockStyle.Fill, BGImage = drawing, PdfRasterLoaded = true, ViewOn = true, ExtendViewFlag = false, PdfLayout = PreView.LayoutType.ScreenFit };
                viewer.Controls.Add(preview);
                ApplicationData.Instance.preViewPanel = preview;
                viewer.Show();
                Ui.Pump(ms: 300);
                cover.Show(viewer);
                Ui.Pump(ms: 300);
                dialog.Setting(ref report);
            }
            balloons.ForEach(report.AddPhotoImage);
            string output = Path.Combine(work, "r3.xlsx");

            Assert.True(((PhotoAlbumBook)report).MakeReportNewPage(output, "alice", (string)row["ReportSheet"], (SheetAnalysisResultBook)row["ReportAnalysisResult"], "", null, false), "ErrNo " + report.ErrNo);

            var template = KeywordCells(Path.Combine(ReportBookModel.Instance.ReportDir, "DrawingLeft.xlsx"), "DrawingLeft");
            var cells = Cells(output, "DrawingLeft");
            Assert.Equal("P1", cells[template["#Place1#"]]);
            Assert.Equal("b1 line 1", cells[template["#Comment1Line1#"]]);
            Assert.Equal("b2 line 5", cells[template["#Comment5Line2#"]]);
            Assert.Equal("", cells.ContainsKey(template["#Place3#"]) ? cells[template["#Place3#"]] : "");
            var capture = Pictures(output, "DrawingLeft").Single();      // inside #DrawingCapture1#'s cells B4:AI65
            Assert.Equal("B4", template["#DrawingCapture1#"]);
            Assert.InRange(capture.Column, 2, 35);
            Assert.InRange(capture.Row, 4, 65);
            using (var picture = Image(output, "DrawingLeft"))
            {
                Color left = picture.GetPixel(picture.Width / 4, picture.Height / 2), right = picture.GetPixel(picture.Width * 3 / 4, picture.Height / 2);
                Assert.True(left.R > 200 && left.G < 60 && left.B < 60, "left " + left);
                Assert.True(right.B > 200 && right.R < 60 && right.G < 60, "right " + right);
            }
        }

        // The old-format report dialog: ReportModel's template sheet (the user's CustomReport.xlsx).
        [Fact]
        public void OldReport_WritesBalloonsOnTheReportSheet()
        {
            ReportModel.Instance.Template = LegacyTemplate("CustomReport.xlsx", "DrawingLeft.xlsx");
            PhotoAlbumBase report = ReportModel.Instance.GetPhotoAlbumObj("DrawingLeft", Dpi);
            balloons.ForEach(report.AddPhotoImage);
            report.AddDrawingCapture(new Bitmap(400, 300));
            report.AddFileName("drawing");
            string output = Path.Combine(work, "r4.xlsx");

            Assert.True(report.MakeReport(output, "alice", "DrawingLeft", ""), "ErrNo " + report.ErrNo);

            var template = KeywordCells(ReportModel.Instance.Template, "DrawingLeft");
            var cells = Cells(output, "Report");
            Assert.Equal("P2", cells[template["#Place2#"]]);
            Assert.Equal("b2 line 3", cells[template["#Comment3Line2#"]]);
            Assert.Single(Pictures(output, "Report"));
        }

        // The viewer's quick standard album (buttonSaveReport, form 1): the fixed layout of data.xlsx,
        // labels and values written by position.
        [Fact]
        public void QuickAlbum_FillsTheFixedLayout()
        {
            var album = new PhotoAlbumVertial3Left(Path.Combine(Class_info.TerioCloudFolder(), "data.xlsx"), Dpi);
            photos.Take(4).ToList().ForEach(album.AddPhotoImage);
            string output = Path.Combine(work, "r5.xlsx");

            Assert.True(album.MakeReport(output, "alice"), "ErrNo " + album.ErrNo);

            var cells = Cells(output, "Report");
            Assert.Equal(DalroVik.Properties.Resources.location, cells["D3"]);
            Assert.Equal("P1", cells["E3"]);
            Assert.Equal("Title photo3.jpg", cells["E24"]);
            Assert.Equal("P3", cells["E34"]);
            Assert.DoesNotContain(cells.Values, v => v.Contains("#"));
            Assert.Equal(4, Pictures(output, "Report").Count);
        }

        // The viewer's quick standard report (buttonReportOriginal): OriginalReport.xlsx's DrawingLeft,
        // place and five comment columns per balloon row, the drawing capture beside them.
        [Fact]
        public void QuickReport_FillsTheFixedLayout()
        {
            var report = new ReportDrawingLeft(Path.Combine(Class_info.TerioCloudFolder(), "OriginalReport.xlsx"), Dpi);
            balloons.ForEach(report.AddPhotoImage);
            report.AddDrawingCapture(new Bitmap(400, 300));
            report.AddFileName("drawing");
            string output = Path.Combine(work, "r6.xlsx");

            Assert.True(report.MakeReport(output, "alice"), "ErrNo " + report.ErrNo);

            var cells = Cells(output, "Report");
            Assert.Equal("P1", cells[Ref(37, 6)]);
            Assert.Equal("b1 line 1", cells[Ref(71, 6)]);
            Assert.Equal("b1 line 4", cells[Ref(42, 6)]);
            Assert.Equal("P2", cells[Ref(37, 8)]);
            Assert.DoesNotContain(cells.Values, v => v.Contains("#"));
            Assert.Single(Pictures(output, "Report"));
        }

        // Book formats: the album and report format dialogs' models register a workbook's sheet as a form
        // (copied into the user's folder and listed) and delete it again.
        [Fact]
        public void BookFormats_AddAndDelete()
        {
            string albumFile = Path.Combine(work, "MyForm.xlsx");
            File.Copy(Path.Combine(Bin, "Vertical6Up.xlsx"), albumFile);
            var add = new PhotoAlbumAddFormatBookModel();
            Assert.True(add.CheckFormat(albumFile));
            add.CreateFormatTable();
            DataRow sheet = add.photoAlbumFormatTable.Rows[0];
            Assert.True(add.AddFormat(albumFile, "MyForm", (string)sheet["SheetName"], (SheetAnalysisResultBook)sheet["SheetAnalysisResult"], "", null));
            Assert.True(add.IsOverlapLayoutType("myform"));
            Assert.NotNull(PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find("MyForm"));
            Assert.True(File.Exists(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "MyForm.xlsx")));
            // an album on the registered form has each photo in its #Photo n# frame (7 columns, 12 rows)
            var pictures = Pictures(BookAlbum(photos, true, "MyForm"), (string)sheet["SheetName"]);
            int[][] frames = { new[] { 2, 4 }, new[] { 10, 4 }, new[] { 2, 20 }, new[] { 10, 20 }, new[] { 2, 36 } };
            Assert.Equal(5, pictures.Count);
            for (int i = 0; i < 5; i++)
            {
                Assert.InRange(pictures[i].Column, frames[i][0], frames[i][0] + 6);
                Assert.InRange(pictures[i].Row, frames[i][1], frames[i][1] + 11);
            }

            var delete = new PhotoAlbumDeleteFormatBookModel();
            delete.CreateFormatData();
            Assert.True(delete.DeleteFormat("MyForm"));
            Assert.Null(delete.photoAlbumFormatTable.Rows.Find("MyForm"));
            Assert.False(File.Exists(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "MyForm.xlsx")));

            string reportFile = Path.Combine(work, "MyReport.xlsx");
            File.Copy(Path.Combine(Bin, "DrawingRight.xlsx"), reportFile);
            var addReport = new ReportAddFormatModelBook();
            Assert.True(addReport.CheckFormat(reportFile));
            addReport.CreateFormatTable();
            sheet = addReport.photoAlbumFormatTable.Rows[0];
            Assert.True(addReport.AddFormat(reportFile, "MyReport", (string)sheet["SheetName"], (SheetAnalysisResultBook)sheet["SheetAnalysisResult"], "", null));
            Assert.NotNull(ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find("MyReport"));
            var deleteReport = new ReportDeleteFormatBookModel();
            deleteReport.CreateFormatData();
            Assert.True(deleteReport.DeleteFormat("MyReport"));
            Assert.Null(ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find("MyReport"));
        }

        // The format dialogs' name check: a registered name is taken whatever its case; a name that only
        // begins one is free.
        [Fact]
        public void FormatName_IsTakenOnlyWhenEqual()
        {
            Assert.True(new PhotoAlbumAddFormatBookModel().IsOverlapLayoutType("vertical3left"));
            Assert.False(new PhotoAlbumAddFormatBookModel().IsOverlapLayoutType("Vertical3"));
            Assert.False(new ReportAddFormatModelBook().IsOverlapLayoutType("Drawing"));
        }

        // Old formats: the sheet dialogs' models copy the chosen sheet into the user's template
        // workbook under the form's name and delete it from there.
        [Fact]
        public void OldFormats_AddAndDeleteSheets()
        {
            string form = Path.Combine(work, "MyForm.xlsx");
            File.Copy(Path.Combine(Bin, "Vertical6Up.xlsx"), form);
            PhotoAlbumData.Instance.Template = LegacyTemplate("PhotoAlbumTemplate.xlsx", "Vertical3Left.xlsx");
            PhotoAlbumFormatManagement.Instance.Dpi = Dpi;
            PhotoAlbumFormatManagement.Instance.CreateFormatTable();
            var add = new PhotoAlbumAddFormatData();
            Assert.True(add.CheckFormat(form));
            add.CreateFormatTable();
            DataRow sheet = add.photoAlbumFormatTable.Rows[0];
            Assert.True(add.AddFormat(form, "Vertical6Up", "MyForm", (int)sheet["HPageBreaks"], (int)sheet["VPageBreaks"]));
            Assert.Contains("MyForm", SheetNames(PhotoAlbumData.Instance.Template));

            var delete = new PhotoAlbumDeleteFormatData();
            delete.CreateFormatData();
            Assert.True(delete.DeleteFormat("MyForm"));
            Assert.DoesNotContain("MyForm", SheetNames(PhotoAlbumData.Instance.Template));

            ReportModel.Instance.Template = LegacyTemplate("CustomReport.xlsx", "DrawingLeft.xlsx");
            string reportForm = Path.Combine(work, "MyReport.xlsx");
            File.Copy(Path.Combine(Bin, "DrawingRight.xlsx"), reportForm);
            ReportFormatManagement.Instance.Dpi = Dpi;
            ReportFormatManagement.Instance.CreateFormatTable();
            var addReport = new ReportAddFormatModel();
            Assert.True(addReport.CheckFormat(reportForm));
            addReport.CreateFormatTable();
            sheet = addReport.photoAlbumFormatTable.Rows[0];
            Assert.True(addReport.AddFormat(reportForm, "DrawingRight", "MyReport", (int)sheet["HPageBreaks"], (int)sheet["VPageBreaks"]));
            Assert.Contains("MyReport", SheetNames(ReportModel.Instance.Template));
            var deleteReport = new ReportDeleteFormatModel();
            deleteReport.CreateFormatData();
            Assert.True(deleteReport.DeleteFormat("MyReport"));
            Assert.DoesNotContain("MyReport", SheetNames(ReportModel.Instance.Template));
        }

        // ---- the rules they rest on ----

        // The format check of a template sheet: each error code of the keyword analysis.
        [Theory]
        [InlineData(0, false, "#Photo1#", "#Title1#", "#PageEnd#")]
        [InlineData(101, false, "Photo", "Title")]                            // no keyword at all
        [InlineData(102, true, "#Photo1#", "#Photo1#", "#PageEnd#")]          // a repeated keyword, refused
        [InlineData(103, false, "#Photo1#", "#Photo3#", "#PageEnd#")]         // index 2 missing
        [InlineData(104, false, "#Photo1#", "#Title1#")]                      // no #PageEnd#
        [InlineData(105, false, "#Photo1#", "#Picture1#", "#PageEnd#")]       // unknown keyword
        [InlineData(106, false, "#Photo1#", "#PageEnd#", "#Title1#")]         // keyword below #PageEnd#
        public void FormatCheck_ReportsEachKeywordError(int code, bool checkDuplicate, params string[] columnA)
        {
            string file = Path.Combine(work, "check.xlsx");
            Workbook(file, columnA);
            var check = new PhotoAlbumCheckFormatBook { Dpi = Dpi };
            var result = new List<SheetAnalysisResultBook>();
            bool ok;
            using (AnswerMessageBoxes(DialogResult.No))
                ok = check.CheckFormat(file, ref result, checkDuplicate);

            Assert.Equal(code == 0, ok);
            Assert.Equal(code, check.ErrorCode);
            Assert.Equal(code, result.Single().ErrorCode);
        }

        [Fact]
        public void FormatCheck_ReportsAnUnreadableFile()
        {
            var result = new List<SheetAnalysisResultBook>();
            var check = new PhotoAlbumCheckFormatBook();
            Assert.False(check.CheckFormat(Path.Combine(work, "missing.xlsx"), ref result, false));
            Assert.Equal(100, check.ErrorCode);
        }

        // "Sheet per page": every page is a copy of the form's sheet, named with the page number, each
        // filled at the template's own rows.
        [Fact]
        public void PageLayout_OneSheetPerPageCopiesTheForm()
        {
            string output = BookAlbum(photos.Take(4).ToList(), newPage: false);

            Assert.Equal(new[] { "Vertical3Left", "Vertical3Left2" }, VisibleSheets(output));
            Assert.Equal("P3", Cells(output, "Vertical3Left2")["E3"]);
            Assert.Equal(3, Pictures(output, "Vertical3Left").Count);
            Assert.Single(Pictures(output, "Vertical3Left2"));
        }

        // Each photo is anchored inside its #Photo n# cells (B2:B10, B12:B20, B22:B30), page 2 one
        // template height (31 rows) further down.
        [Fact]
        public void PhotoPlacement_AnchorsEachPhotoInItsKeywordCells()
        {
            string output = BookAlbum(photos.Take(4).ToList(), newPage: true);

            var anchors = Pictures(output, "Vertical3Left");
            int[][] photoRows = { new[] { 2, 10 }, new[] { 12, 20 }, new[] { 22, 30 }, new[] { 33, 41 } };
            Assert.Equal(4, anchors.Count);
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(2, anchors[i].Column);
                Assert.InRange(anchors[i].Row, photoRows[i][0], photoRows[i][1]);
            }
        }

        // The album's photo order comes from PhotoSortResult.txt when it names exactly the viewer's
        // photos; an unreadable line or another set of photos falls back to the viewer's order.
        [Theory]
        [InlineData("photo5.jpg|photo4.jpg|photo3.jpg|photo2.jpg|photo1.jpg", "photo5.jpg photo4.jpg photo3.jpg photo2.jpg photo1.jpg", false)]
        [InlineData("photo5.jpg|photo4.jpg", "photo1.jpg photo2.jpg photo3.jpg photo4.jpg photo5.jpg", false)]
        [InlineData("photo5.jpg|notes.txt", "photo1.jpg photo2.jpg photo3.jpg photo4.jpg photo5.jpg", true)]
        public void SortOrderFile_OrdersThePhotosOrFallsBack(string file, string order, bool reportsReadError)
        {
            File.WriteAllLines(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "PhotoSortResult.txt"), file.Split('|'));
            using (var list = new ListView())
            {
                ApplicationData.Instance.viewPhotoThumbnail = new PhotoControl(null, list, null, "", "");
                foreach (PhotoImage photo in photos) list.Items.Add(photo.Title).Tag = photo;
                var model = new PhotoAlbumOutputBookModel();

                model.CreatePhotoData(false);

                Assert.Equal(order, string.Join(" ", model.photoTable.Rows.Cast<DataRow>().Select(r => ((PhotoImage)r["PhotoImage"]).FileName)));
                Assert.Equal(reportsReadError, model.GetmsgFailSortRead() != "");
            }
        }

        // Photo names with capitals keep their saved order too.
        [Fact]
        public void SortOrderFile_OrdersPhotosNamedWithCapitals()
        {
            photos.ForEach(p => p.FileName = p.FileName.Replace("photo", "Photo"));
            SortOrderFile_OrdersThePhotosOrFallsBack("Photo5.jpg|Photo4.jpg|Photo3.jpg|Photo2.jpg|Photo1.jpg", "Photo5.jpg Photo4.jpg Photo3.jpg Photo2.jpg Photo1.jpg", false);
        }

        // Moving the selected photo with the album dialog's > button changes the order the album takes
        // its checked photos in.
        [Fact]
        public void PhotoOrder_MovesTheSelectedPhotoOnePlace()
        {
            using (var dialog = new AlbumDialog())
                Assert.Equal("photo2.jpg photo1.jpg photo3.jpg", dialog.MoveRight(photos.Take(3), 0));
        }

        // A form with a cover: the cover sheet comes first, gets the drawing name, and keeps no keyword.
        [Fact]
        public void CoverSheet_ComesFirstWithTheDrawingName()
        {
            string book = Path.Combine(work, "WithCover.xlsx");
            File.Copy(Path.Combine(Bin, "Vertical3Left.xlsx"), book);
            Assert.True(Utility.ExcelUtility.CopySheet(Path.Combine(Bin, "data.xlsx"), "Cover_標準", book, "Cover_標準"));
            var check = new PhotoAlbumCheckFormatBook { Dpi = Dpi };
            var result = new List<SheetAnalysisResultBook>();
            Assert.True(check.CheckFormat(book, "Vertical3Left", "Cover_標準", ref result, false), check.ErrorMessage);
            var album = PhotoAlbumBookModel.Instance.GetPhotoAlbumObj(book, Dpi);
            photos.ForEach(album.AddPhotoImage);
            album.AddFileName("drawing");
            album.userList = new List<TerioUser>();
            string output = Path.Combine(work, "cover.xlsx");

            Assert.True(album.MakeReportNewPage(output, "alice", "Vertical3Left", result.Find(r => r.SheetName == "Vertical3Left"),
                "Cover_標準", result.Find(r => r.SheetName == "Cover_標準"), true), "ErrNo " + album.ErrNo);

            Assert.Equal(new[] { "Cover_標準", "Vertical3Left" }, VisibleSheets(output));
            var cover = Cells(output, "Cover_標準");
            Assert.Equal("drawing", cover["C12"]);
            Assert.DoesNotContain(cover.Values, v => v.StartsWith("#"));
            Assert.Equal("P1", Cells(output, "Vertical3Left")["E3"]);
        }

        // ---- helpers ----

        /// <summary>The album dialog's photo list, with its handle and default order, without the dialog's load.</summary>
        class AlbumDialog : PhotoAlbumOutputBook
        {
            public string MoveRight(IEnumerable<PhotoImage> list, int index)
            {
                IntPtr handle = listViewPhoto.Handle;
                listViewPhoto.ListViewItemSorter = photoListViewDefaultSorter;
                foreach (PhotoImage photo in list) listViewPhoto.Items.Add(photo.FileName).Tag = photo;
                listViewPhoto.Items[index].Selected = true;
                FrontPhoto();
                return string.Join(" ", listViewPhoto.Items.Cast<ListViewItem>().Select(i => ((PhotoImage)i.Tag).FileName));
            }
        }

        /// <summary>The report dialog's report object setting (the checked balloons, the drawing capture), without the dialog's load.</summary>
        class ReportDialog : ReportOutputBook
        {
            public void Setting(ref PhotoAlbumBase report) => Assert.True(PhotoAlbumSetting(ref report));
        }

        string BookAlbum(List<PhotoImage> list, bool newPage, string form = "Vertical3Left")
        {
            DataRow row = PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find(form);
            PhotoAlbumBook album = PhotoAlbumBookModel.Instance.GetPhotoAlbumObj((string)row["FileName"], Dpi);
            list.ForEach(album.AddPhotoImage);
            album.AddFileName("drawing");
            album.userList = new List<TerioUser> { new TerioUser { Id = "alice", Name = "Alice A" } };
            string output = Path.Combine(work, Guid.NewGuid().ToString("N") + ".xlsx");
            var analysis = (SheetAnalysisResultBook)row["ReportAnalysisResult"];
            bool ok = newPage
                ? album.MakeReportNewPage(output, "alice", (string)row["ReportSheet"], analysis, "", null, false)
                : album.MakeReport1Sheet1Page(output, "alice", (string)row["ReportSheet"], analysis, "", null, false);
            Assert.True(ok, "ErrNo " + album.ErrNo);
            return output;
        }

        /// <summary>
        /// The program's start (ApplicationData.Init*) copies the templates shipped next to the exe into
        /// the user's folders; the test runner is not that exe, so the copies are put in place here and
        /// the Init methods find them.
        /// </summary>
        static void InitTemplates()
        {
            CopyTemplates(Path.Combine(AppData, "TerioCloud", "PhotoAlbumBook"), "Vertical3Left.xlsx", "Vertical3Right.xlsx", "Vertical6Up.xlsx", "Horizontal8Up.xlsx", "PhotoAlbumBook.xml");
            CopyTemplates(Path.Combine(AppData, "TerioCloud", "ReportBook"), "DrawingLeft.xlsx", "DrawingRight.xlsx", "ReportBook.xml");
            CopyTemplates(Class_info.TerioCloudFolder(), "data.xlsx", "OriginalReport.xlsx");
            ApplicationData.Instance.InitPhotoAlbumFormBook();
            ApplicationData.Instance.InitReportBook();
        }

        static void CopyTemplates(string dir, params string[] names)
        {
            Directory.CreateDirectory(dir);
            foreach (string name in names) File.Copy(Path.Combine(Bin, name), Path.Combine(dir, name), true);
        }

        /// <summary>A user's template workbook of the old format, here a copy of one shipped form.</summary>
        string LegacyTemplate(string name, string from)
        {
            string path = Path.Combine(work, name);
            File.Copy(Path.Combine(Bin, from), path, true);
            return path;
        }

        static string Ref(int column, int row)
        {
            string letters = "";
            for (; column > 0; column = (column - 1) / 26) letters = (char)('A' + (column - 1) % 26) + letters;
            return letters + row;
        }

        static List<string> SheetNames(string xlsx)
        {
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
                return doc.WorkbookPart.Workbook.Sheets.Elements<S.Sheet>().Select(s => s.Name.Value).ToList();
        }

        static string[] VisibleSheets(string xlsx)
        {
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
                return doc.WorkbookPart.Workbook.Sheets.Elements<S.Sheet>()
                    .Where(s => s.State == null || s.State.Value == S.SheetStateValues.Visible).Select(s => s.Name.Value).ToArray();
        }

        static WorksheetPart Part(SpreadsheetDocument doc, string sheet)
        {
            var s = doc.WorkbookPart.Workbook.Sheets.Elements<S.Sheet>().First(x => x.Name == sheet);
            return (WorksheetPart)doc.WorkbookPart.GetPartById(s.Id);
        }

        /// <summary>Text of every non-empty cell of a sheet, by reference.</summary>
        static Dictionary<string, string> Cells(string xlsx, string sheet)
        {
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
            {
                var strings = doc.WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<S.SharedStringItem>().Select(i => i.InnerText).ToList();
                var cells = new Dictionary<string, string>();
                foreach (S.Cell c in Part(doc, sheet).Worksheet.Descendants<S.Cell>())
                {
                    string text = c.DataType?.Value == S.CellValues.SharedString ? strings[int.Parse(c.CellValue.Text)]
                        : c.DataType?.Value == S.CellValues.InlineString ? c.InlineString.InnerText : c.CellValue?.Text;
                    if (!string.IsNullOrEmpty(text)) cells[c.CellReference.Value] = text;
                }
                return cells;
            }
        }

        /// <summary>The cell each #keyword# of a template sheet stands in.</summary>
        static Dictionary<string, string> KeywordCells(string xlsx, string sheet) =>
            Cells(xlsx, sheet).Where(c => c.Value.StartsWith("#")).ToDictionary(c => c.Value, c => c.Key);

        /// <summary>The top-left cell (1-based column and row) of each picture of a sheet, in order.</summary>
        static List<(int Column, int Row, string Cell)> Pictures(string xlsx, string sheet)
        {
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
            {
                var drawing = Part(doc, sheet).DrawingsPart?.WorksheetDrawing;
                if (drawing == null) return new List<(int, int, string)>();
                return drawing.Descendants<Xdr.FromMarker>().Where(m => m.Parent.Descendants<Xdr.Picture>().Any()).Select(m =>
                {
                    int col = int.Parse(m.ColumnId.Text) + 1, row = int.Parse(m.RowId.Text) + 1;
                    return (col, row, Ref(col, row));
                }).ToList();
            }
        }

        /// <summary>The one picture of a sheet.</summary>
        static Bitmap Image(string xlsx, string sheet)
        {
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
            using (var stream = Part(doc, sheet).DrawingsPart.ImageParts.Single().GetStream())
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                return new Bitmap(copy);
            }
        }

        /// <summary>A one-sheet workbook with the given texts down column A.</summary>
        static void Workbook(string path, string[] columnA)
        {
            using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                wb.Workbook = new S.Workbook();
                var ws = wb.AddNewPart<WorksheetPart>();
                var data = new S.SheetData();
                for (int i = 0; i < columnA.Length; i++)
                    data.Append(new S.Row(new S.Cell(new S.InlineString(new S.Text(columnA[i]))) { CellReference = "A" + (i + 1), DataType = S.CellValues.InlineString }) { RowIndex = (uint)(i + 1) });
                ws.Worksheet = new S.Worksheet(data);
                wb.Workbook.AppendChild(new S.Sheets(new S.Sheet { Name = "S", SheetId = 1, Id = wb.GetIdOfPart(ws) }));
            }
        }

        /// <summary>Answers every message box the code shows meanwhile (the format check asks about duplicates).</summary>
        static IDisposable AnswerMessageBoxes(DialogResult answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal) f.DialogResult = answer;
            };
            timer.Start();
            return timer;
        }

        static string AnnotationXml()
        {
            var x = new System.Text.StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><root><file><fileDisplayName>drawing</fileDisplayName><version>1.0001</version></file><mark><page no=\"1\">");
            string[][] pins = { new[] { "photo1.jpg", "photo2.jpg" }, new[] { "photo3.jpg" }, new[] { "photo4.jpg" }, new[] { "photo5.jpg" } };
            for (int p = 0; p < pins.Length; p++)
            {
                x.AppendFormat("<block rect=\"{0},100,24,30\" time=\"2025-01-1{1} 10:00:00\" author=\"alice\">", 100 + 100 * p, p + 1);
                foreach (string photo in pins[p])
                    x.AppendFormat("<photoImage file=\"{0}\" title=\"Title {0}\" time=\"2025-01-1{1} 09:3{1}:00\" author=\"alice\"><comment title=\"Note\">comment of {0}</comment></photoImage>", photo, p + 1);
                x.AppendFormat("<text origin=\"4,18\" color=\"1\" size=\"3\">{0}</text></block>", p + 1);
            }
            for (int b = 1; b <= 2; b++)
            {
                x.AppendFormat("<block rect=\"{0},300,30,30\" time=\"2025-02-0{1} 11:00:00\" author=\"alice\"><photoImage file=\"b{1}.txt\" title=\"Balloon {1}\" time=\"2025-02-0{1} 11:00:00\" author=\"alice\">", 200 * b, b);
                for (int i = 1; i <= 8; i++) x.AppendFormat("<comment title=\"Item{0}\">b{1} line {0}</comment>", i, b);
                x.AppendFormat("</photoImage><text origin=\"6,20\" color=\"2\" size=\"3\">{0}</text></block>", b);
            }
            return x.Append("</page></mark></root>").ToString();
        }
    }
}
