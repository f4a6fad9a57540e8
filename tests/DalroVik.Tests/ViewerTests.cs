using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelvoZo;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using BMPCanvas;
using DalroVik.fol_preview;
using Utility;
using TCWebAPI;
using WebAPI;
using Xunit;
using static DalroVik.Tests.Ui;

namespace DalroVik.Tests
{
    /// <summary>
    /// The viewer as the main window joins it: Form_main's own PdfView, signed in to the stand-in
    /// server, showing plan.pdf (2 pages, annotation XML with pins, balloon, text, square, line, arrow and
    /// photos), detail.tif, two damaged copies of plan.pdf (cut short; page 2 gone) and heavy.pdf (page 2 dense)
    /// uploaded by the client, each opened by a double-click in the main window's list.
    /// Then the rules the jobs rest on. All viewer work runs on one UI thread (ViewerSession.Ui).
    /// </summary>
    [Collection("cloud")]
    public class ViewerTests : IClassFixture<ViewerSession>
    {
        private readonly ViewerSession s;

        public ViewerTests(CloudFixture cloud, ViewerSession session)
        {
            s = session;
            s.Ui(() => s.Start(cloud));
        }

        private PreView Pv => s.View.PreViewPanel;

        // A double-click in the list opens the drawing on page 1 of 2 with its annotations; zoom, fit,
        // page, rotate and thumbnails; a TIFF's pages come from its frames.
        [Fact]
        public void OpenDrawing_PageZoomFitRotateThumbnails() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            Pump(() => s.Get<PageThumbnailPanel>("thumbnailPanel").Count() == 2);
            Assert.Equal(2, s.Get<ComboBox>("PageBox1").Items.Count);
            Assert.Equal(6, s.Shown.BlockList.Count);
            Assert.NotEmpty(s.Shown.LineList);
            double fit = Pv.ZoomSize;
            s.Click("ZoomInButton_Click");
            Assert.True(Pv.ZoomSize > fit);
            s.Click("ScreenSizeFitButton_Click");
            Assert.Equal(fit, Pv.ZoomSize, 3);
            s.Click("PageDownButton_Click");
            Pump(() => { try { return Pv.PageNo == 2 && Pv.PdfRasterLoaded && Pv.BGImage.Height > Pv.BGImage.Width; } // page 2 is portrait
                         catch (ArgumentException) { return false; } });                                         // (raster being swapped)
            s.Click("RightTurnButton_Click");
            Assert.Equal(90, Pv.Rotate);

            s.Open(s.TifId);
            Assert.Equal(2, s.Get<ComboBox>("PageBox1").Items.Count);
            Assert.NotEmpty(s.Shown.LineList);
            Pump(() => s.Get<PageThumbnailPanel>("thumbnailPanel").Count() == 2);
        });

        // A click in the list in split mode previews page 1 of the PDF without the viewer's toolbar.
        [Fact]
        public void SplitPreview_ShowsPageOne() => s.Ui(() =>
        {
            s.Call(s.Main, "view_viewer", ViewerMode.Split);
            s.Select(s.PdfId);
            ViewerSession.Set(s.Main, "DragButton", MouseButtons.Left);
            s.Call(s.Main, "listView_cloud_Click", null, EventArgs.Empty);
            Assert.True(Pv.BGImage.Width > Pv.BGImage.Height && Pv.BGImage.Height > 2, "page 1 (landscape) is shown");
            Assert.False(s.Get<Panel>("ToolBarPanel").Visible);
        });

        // A drawing the program registered, with no annotation sent for it yet, opens, takes a line, is
        // synced and closes (閉じる) with its discarded-edit guard answered from the XML the server gave it.
        [Fact]
        public void NewDrawing_AnnotateSyncClose() => s.Ui(() =>
        {
            s.Open(s.NewId, false);
            s.Draw("contextMenuMemoLineLine_Click", s.Canvas(100, 500), s.Canvas(200, 550));
            s.View.PreViewPanel.PdfRasterLoaded = false;
            s.WithDialog<Form>(() => s.Click("SyncButton_Click"), f => f.DialogResult = DialogResult.OK);
            Pump(() => s.View.PreViewPanel.PdfRasterLoaded);
            Assert.NotEmpty(ViewerSession.Read(s.ServerXml(s.NewId)).PdfPages[1].BlockList.SelectMany(x => x.Vectors).OfType<Line>());
            s.Call(s.Main, "button_closeViewer_Click", null, EventArgs.Empty);
            Assert.Equal(ViewerMode.Off, ViewerSession.Field(s.Main, "_viewerViewMode"));
        });

        // Back from the full viewer (page 2 of plan.pdf shown) to split mode, a click on another drawing
        // previews its page 1 without plan's annotations.
        [Fact]
        public void SplitPreviewAfterFullViewer_NoOtherAnnotations() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            s.Click("PageDownButton_Click");
            Pump(() => Pv.PageNo == 2 && Pv.PdfRasterLoaded);
            s.Call(s.Main, "button_fullViewer_Click", null, EventArgs.Empty);   // 通常表示に戻る
            s.Select(s.NewId);
            ViewerSession.Set(s.Main, "DragButton", MouseButtons.Left);
            s.Call(s.Main, "listView_cloud_Click", null, EventArgs.Empty);
            ViewerSession.Set(Pv, "xmlPage", null);
            s.View.ReDraw();
            Pump(ms: 10);
            Assert.True(Pv.PdfRasterLoaded);
            Assert.Null(s.Shown);                                                // no annotation page drawn over it
        });

        // A damaged PDF (cut short: no pages) opens in the full viewer with no pages and its progress window
        // closed, and previews in split mode without hanging; one whose page 2 is gone shows page 1 and
        // ends its thumbnails with that page.
        [Fact]
        public void DamagedPdf_OpensWithoutHanging() => s.Ui(() =>
        {
            var strip = s.Get<PageThumbnailPanel>("thumbnailPanel");
            var thumbs = s.Get<System.ComponentModel.BackgroundWorker>("backgroundWorker2");
            Func<bool> progressClosed = () => (ViewerSession.Field(ProgressDialogWithCancel.Instance, "form") as Form)?.IsDisposed != false;
            s.Select(s.BrokenId);
            s.Call(s.Main, "listView_cloud_DoubleClick", null, EventArgs.Empty);
            Pump(() => progressClosed() && !s.Get<System.ComponentModel.BackgroundWorker>("backgroundWorker1").IsBusy);
            Assert.Equal("/0", s.Get<Label>("MaxPageLabel").Text);

            s.Select(s.GoneId);
            s.Call(s.Main, "listView_cloud_DoubleClick", null, EventArgs.Empty);
            Pump(() => strip.Count() == 1 && !thumbs.IsBusy);
            Assert.Equal("/2", s.Get<Label>("MaxPageLabel").Text);

            s.Call(s.Main, "view_viewer", ViewerMode.Split);
            s.Select(s.BrokenId);
            ViewerSession.Set(s.Main, "DragButton", MouseButtons.Left);
            s.Call(s.Main, "listView_cloud_Click", null, EventArgs.Empty);
            Assert.True(progressClosed());
        });

        // The page sizes are those of the file shown, one a page, also when its thumbnails come from the cache.
        [Fact]
        public void PageSizes_OfTheFileShown() => s.Ui(() =>
        {
            var strip = s.Get<PageThumbnailPanel>("thumbnailPanel");
            var thumbs = s.Get<System.ComponentModel.BackgroundWorker>("backgroundWorker2");
            s.Open(s.PdfId);
            Pump(() => strip.Count() == 2 && !thumbs.IsBusy);
            s.Open(s.NewId);
            Pump(() => strip.Count() == 2 && !thumbs.IsBusy);
            Assert.Equal(2, Pv.PageSize.Count);
            Assert.True(Pv.PageSize[0].Width > Pv.PageSize[0].Height && Pv.PageSize[1].Height > Pv.PageSize[1].Width);
            s.Call(s.View, "FileChange");                                         // the same file again, its thumbnails cached
            Pump(() => strip.Count() == 2 && !thumbs.IsBusy);
            Assert.Equal(2, Pv.PageSize.Count);
        });

        // A drawing synced (and so opened again) while its thumbnails are still being built (page 2, dense,
        // takes seconds) gets all its thumbnails again.
        [Fact]
        public void Thumbnails_RebuiltWhenSyncedWhileBuilding() => s.Ui(() =>
        {
            var strip = s.Get<PageThumbnailPanel>("thumbnailPanel");
            var thumbs = s.Get<System.ComponentModel.BackgroundWorker>("backgroundWorker2");
            s.Open(s.HeavyId, false);
            Pump(() => strip.Count() == 1);
            s.WithDialog<Form>(() => s.Click("SyncButton_Click"), f => f.DialogResult = DialogResult.OK);
            Pump(() => strip.Count() == 2 && !thumbs.IsBusy, 40000, () => "thumbnails: " + strip.Count());
        });

        // The page's photos are downloaded and listed, one opens with its drawing, and the checked
        // one is exported with the drawing burned in.
        [Fact]
        public void Photos_ListOpenAndExport() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            var list = s.Get<ListView>("listViewJpegThumb");
            Assert.Equal(new[] { "entrance (1)", "entrance 2 (1)" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(File.Exists(((PhotoImage)i.Tag).JpegFullPath)));

            list.Items[0].Selected = true;
            s.WithDialog<FormJpegViewr>(() => s.Call(s.View, "listViewJpegThumb_DoubleClick", list, EventArgs.Empty), f =>
            {
                var pv = f.Controls.OfType<PreView>().Single();
                Assert.True(pv.ViewOn);
                Assert.Equal(new Size(640, 480), pv.BGImage.Size);
                Assert.NotEmpty(pv.Photo.BlockList);
            });

            list.Items[0].Checked = true;
            var dest = s.NewDir();
            Assert.True((bool)s.Call(s.View, "CopyJpeg", dest));
            using (var photo = new Bitmap(Path.Combine(dest, "plan_P1", "plan_1_1_1_entrance.jpg")))
            {
                Color c = photo.GetPixel(200, 150); // on the red arrow drawn on the photo
                Assert.True(c.R > 180 && c.G < 90, "drawing burned in: " + c);
            }
        });

        // The photo and balloon filter dialogs (by comment) check the photos and balloons whose comments
        // match; the display filter dialog's "photos" choice leaves only the photo pins on the drawing.
        [Fact]
        public void Filters_PhotoCommentAndDisplayPhotosOnly() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            Action<PhotoAlbumPhotoFilter> comment(string text) => f =>
            {
                ((TextBox)ViewerSession.Field(f, "PhotoCommentFilterText")).Text = text;
                ((Button)ViewerSession.Field(f, "buttonOK")).PerformClick();
            };
            s.WithDialog(() => s.Click("buttonPhotoFilter_Click"), comment("crack"));
            s.WithDialog<BalloonFilter>(() => s.Click("buttonBalloonFilter_Click"), comment("plumbing"));
            s.Get<PhotoAlbumPhotoFilterData>("photoAlbumPhotoFilterData").commentFilterList.Clear();
            s.Get<PhotoAlbumPhotoFilterData>("balloonFilterData").commentFilterList.Clear();
            Assert.Equal(new[] { true, false }, s.Get<ListView>("listViewJpegThumb").Items.Cast<ListViewItem>().Select(i => i.Checked));
            Assert.False(s.Get<ListView>("listViewBalloon").Items[0].Checked);   // its comments do not name plumbing

            s.WithDialog<PreviewFilter>(() => s.Click("ExtendDrawButon_Click"), f =>
            {
                ((RadioButton)ViewerSession.Field(f, "radioButtonShowAddPhoto")).Checked = true;
                try
                {
                    Assert.Single(s.Shown.PhotoList);
                    Assert.Empty(s.Shown.LineList);
                    Assert.Empty(s.Shown.MojiList);
                }
                finally { ((RadioButton)ViewerSession.Field(f, "radioButtonShowAddAll")).Checked = true; }
            });
        });

        // The photographer filter on chosen users with none chosen drops that condition: every photo
        // and balloon stays checked.
        [Fact]
        public void Filters_NoPhotographerChosenKeepsAll() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            Action<PhotoAlbumPhotoFilter> noUser = f =>
            {
                ((CheckBox)ViewerSession.Field(f, "checkBoxPhotographer")).Checked = true;
                ((RadioButton)ViewerSession.Field(f, "radioButtonUserSelect")).Checked = true;
                foreach (ListViewItem i in ((ListView)ViewerSession.Field(f, "listViewPhotographer")).Items) i.Checked = false;
                ((Button)ViewerSession.Field(f, "buttonOK")).PerformClick();
            };
            try
            {
                s.WithDialog(() => s.Click("buttonPhotoFilter_Click"), noUser);
                s.WithDialog<BalloonFilter>(() => s.Click("buttonBalloonFilter_Click"), noUser);
                Assert.All(s.Get<ListView>("listViewJpegThumb").Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
                Assert.True(s.Get<ListView>("listViewBalloon").Items[0].Checked);
            }
            finally
            {
                s.Get<PhotoAlbumPhotoFilterData>("photoAlbumPhotoFilterData").PhotographerFilterEnable = false;
                s.Get<PhotoAlbumPhotoFilterData>("balloonFilterData").PhotographerFilterEnable = false;
            }
        });

        // The balloon list shows the page's balloon; opening it shows its comments.
        [Fact]
        public void Balloons_ListAndComments() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            var list = s.Get<ListView>("listViewBalloon");
            Assert.Equal("check the door (2)", list.Items.Cast<ListViewItem>().Single().Text);
            list.Items[0].Selected = true;
            s.WithDialog<CommentViewer>(() => s.Call(s.View, "listViewBalloon_DoubleClick", list, EventArgs.Empty), f =>
            {
                var rows = ((ListView)ViewerSession.Field(f, "listViewComment")).Items.Cast<ListViewItem>()
                    .Select(i => i.Text + "=" + i.SubItems[1].Text).ToList();
                Assert.Contains("Item=door frame", rows);
                Assert.Contains("State=scratched", rows);
            });
        });

        // A square, an arrow and a pin are drawn with the edit tools, the arrow is turned blue, the
        // square deleted; the saved XML holds the result. A line drawn on detail.tif (a TIFF without a
        // resolution tag) is saved where it was drawn.
        [Fact]
        public void Annotate_DrawRecolourDelete() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            int before = s.Shown.BlockList.Count;
            PointF a = s.Canvas(400, 200), b = s.Canvas(500, 260);
            int square = s.Draw("contextMenuMemoShapeSquare_Click", a, b);
            int arrow = s.Draw("contextMenuMemoLineArrow_Click", a, b);
            s.Draw("contextMenuCameraFirstPin_Click", s.Canvas(700, 300));
            Assert.Equal(before + 3, s.Shown.BlockList.Count);

            s.SelectBlock(arrow, PdfViewData.EditStateNum.Memo_LineArrow);
            s.Click("editColorToolStripMenuItem1_Blue_Click");
            s.SelectBlock(square, PdfViewData.EditStateNum.Memo_ShapeSquare);
            s.Click("deleteToolStripMenuItem1_Click");

            var saved = ViewerSession.Read(s.View.PdfFileList[0].XmlName).PdfPages[1];
            Assert.Equal(before + 2, saved.BlockList.Count);
            Assert.Empty(saved.BlockList.SelectMany(x => x.Vectors).OfType<Box>().Where(x => x.Origin.X > 300));
            Assert.EndsWith(".nil", saved.BlockList.Last().Vectors.OfType<PhotoImage>().Single().FileName);   // the new pin
            Line made = saved.BlockList[before].Vectors.OfType<Line>().Single();
            Assert.Equal(10, made.EndLineCap);
            Assert.Equal(Color.Blue.ToArgb(), made.LineColor.ToArgb());

            s.Open(s.TifId);
            s.Draw("contextMenuMemoLineLine_Click", s.Canvas(50, 50), s.Canvas(150, 100));
            Line tif = ViewerSession.Read(s.View.PdfFileList[0].XmlName).PdfPages[1].BlockList.Last().Vectors.OfType<Line>().Single();
            Assert.InRange(tif.Points[0].X, 48, 52);
        });

        // A balloon put in a colour of the user's own (その他) is made, in that colour.
        [Fact]
        public void Annotate_BalloonInUserColour() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            var before = PdfViewData.Instance.EDIT_Color;
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Other;
            PdfViewData.Instance.EDIT_ColorUser = Color.FromArgb(0x12, 0x34, 0x56);
            try
            {
                s.WithDialog<CommentEditView>(() => s.Draw("contextMenuMemoStringBalloon_Click", s.Canvas(600, 450)), f => f.DialogResult = DialogResult.OK);
            }
            finally { PdfViewData.Instance.EDIT_Color = before; }
            var made = ViewerSession.Read(s.View.PdfFileList[0].XmlName).PdfPages[1].BlockList.Last();
            Assert.True(made.HasBalloon);
            Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56).ToArgb(), made.Vectors.OfType<FillLine>().Single().LineColor.ToArgb());
        });

        // An unsynchronised edit trips the discarded-edit guard; the sync button (answered OK) sends
        // the XML to the server, which then holds the new line, and reopens the drawing with nothing left unsent.
        [Fact]
        public void Sync_SendsEditsAndGuardSeesThem() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            Assert.False(s.View.CheckAdditionDiscarded());
            s.Draw("contextMenuMemoLineLine_Click", s.Canvas(100, 500), s.Canvas(200, 550));
            Assert.True(s.View.CheckAdditionDiscarded());

            s.View.PreViewPanel.PdfRasterLoaded = false;
            s.WithDialog<Form>(() => s.Click("SyncButton_Click"), f => f.DialogResult = DialogResult.OK);
            Pump(() => s.View.PreViewPanel.PdfRasterLoaded);
            var server = ViewerSession.Read(s.ServerXml(s.PdfId));
            Assert.Contains(server.PdfPages[1].BlockList.SelectMany(x => x.Vectors).OfType<Line>(), l => l.Points[0].X < 150 && l.Points[0].Y > 450);
            Assert.False(s.View.CheckAdditionDiscarded());
        });

        // The save button writes where the save dialog points a PDF of both pages with the annotations
        // burned in (the red square).
        [Fact]
        public void SavePdf_BurnsAnnotationsIn() => s.Ui(() =>
        {
            s.Open(s.PdfId);
            string output = Path.Combine(s.NewDir(), "out.pdf");
            s.WithDialog<Form>(() => s.Click("savePdfButton_Click"), f => ViewerSession.SaveAs(f, output));
            using (var page = s.Render(output, 1, 842))
            {
                Assert.Equal(2, s.PageCount(output));
                Color c = page.GetPixel(100, 425); // the square's red left edge at (98..102, 398..452) pt
                Assert.True(c.R > 180 && c.G < 90 && c.B < 90, "red square: " + c);
            }
        });

        // The print button saves the drawing and hands it to the reader found in the registry, whose
        // job is seen in the queue and waited out; the reader is closed after the job.
        [Fact]
        public void Print_JobGoesThroughTheQueue() => s.Ui(() =>
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe"))
                key.SetValue("", Path.Combine(ViewerSession.Bin, "AcroRd32.exe"));    // as start.sh registers the reader
            ApplicationData.Instance.SetAdobeAcrobatReaderPath();                     // as Program.Main reads it
            s.Open(s.PdfId);
            string pdf = Path.Combine(s.NewDir(), "print.pdf");
            bool printed = false;
            PdfViewData.Instance.PrintEnd += () => printed = true;
            s.WithDialog<Form>(() => s.Click("buttonPrint_Click"), f => ViewerSession.SaveAs(f, pdf));
            Pump(() => printed, 30000);
            Assert.DoesNotContain(Directory.GetDirectories("/proc").Select(d => { try { return File.ReadAllText(Path.Combine(d, "cmdline")); } catch { return ""; } }),
                cmd => cmd.Contains("AcroRd32") && cmd.Contains("print.pdf"));
        });

        // The notes link opens the notes.
        [Fact]
        public void Notes_Open() => s.Ui(() =>
        {
            s.WithDialog<Notes>(() => s.Call(s.View, "linkLabelNotes_LinkClicked", null, null),
                f => Assert.Contains(f.Controls.Cast<Control>(), c => c.Text.Length > 20));
        });

        // Rules: each annotation kind is read from the XML the way the viewer draws it, and writing one
        // kind (colour, text, delete) leaves the others as they were.
        [Fact]
        public void Xml_EachKind_ReadsAndWritesBack()
        {
            string xml = Path.Combine(s.NewDir(), "a.xml");
            File.Copy(Path.Combine(ViewerSession.Data, "plan.xml"), xml);
            var page = ViewerSession.Read(xml).PdfPages[1];
            var kinds = page.BlockList.Select(b => string.Join("+", b.Vectors.Select(v => v.GetType().Name))).ToList();
            Assert.Equal(new[] { "PhotoImage+PhotoImage+FillLine+Text", "PhotoImage+FillLine+Text", "Text", "Box", "Line", "Line" }, kinds);
            var pin = page.BlockList[0];
            Assert.True(pin.HasPhoto);
            Assert.Equal(new[] { "A1_1_1.jpg", "A2_1_1.jpg" }, pin.Vectors.OfType<PhotoImage>().Select(p => p.GetExtensionFileName()));
            Assert.Single(pin.Vectors.OfType<PhotoImage>().First().BlockList);
            var balloon = page.BlockList[1].Vectors.OfType<PhotoImage>().Single();
            Assert.True(page.BlockList[1].HasBalloon);
            Assert.Equal(new[] { "Item", "State" }, balloon.CommentTitle);
            Assert.Equal(new[] { "door frame", "scratched" }, balloon.LineComment);
            Assert.Equal("Check this area", page.BlockList[2].Vectors.OfType<Text>().Single().Value);
            var box = page.BlockList[3].Vectors.OfType<Box>().Single();
            Assert.Equal(new[] { 100.0, 400.0, 100.0, 50.0 }, new[] { box.Origin.X, box.Origin.Y, box.BoxWidth, box.BoxHeight });
            Assert.Equal(new[] { 0, 10 }, page.BlockList.Skip(4).Select(b => b.Vectors.OfType<Line>().Single().EndLineCap));

            var doc = ViewerSession.Read(xml);
            doc.UpdateNodeFromBlockId(page.BlockList[4].Id, 1, BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE, BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, "3");
            doc.UpdateNodeFromBlockId(page.BlockList[2].Id, 1, BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI, BelvoZoDocument.XMLNODE_UPDATE_TAG.STRING,
                new BelvoZoDocument.XmlNode_Update_String { textValue = "Checked", blockRectXml = page.BlockList[2].BlockRect, textOrigin = new BelvoZo.Point() });
            doc.DeleteNode(page.BlockList[3].Id, 1);
            var again = ViewerSession.Read(xml).PdfPages[1];
            kinds.RemoveAt(3);
            Assert.Equal(kinds, again.BlockList.Select(b => string.Join("+", b.Vectors.Select(v => v.GetType().Name))));
            Assert.Equal(Color.Blue.ToArgb(), again.BlockList[3].Vectors.OfType<Line>().Single().LineColor.ToArgb());
            Assert.Equal("Checked", again.BlockList[2].Vectors.OfType<Text>().Single().Value);
            Assert.Equal(new[] { "door frame", "scratched" }, again.BlockList[1].Vectors.OfType<PhotoImage>().Single().LineComment);
        }

        // Rules: the canvas shows an XML point turned with the page, zoomed and scrolled, and a click
        // there maps back to the same XML point (page 842x595 pt, raster 2 px/pt, zoom 0.5, scroll 30,-12).
        [Theory]
        [InlineData(0, 130, 188)]
        [InlineData(90, 425, 88)]
        [InlineData(180, 772, 383)]
        [InlineData(270, 230, 730)]
        public void Coordinates_CanvasAndXmlRoundTrip(int rotate, float x, float y)
        {
            bool quarter = rotate % 180 != 0;
            var page = new Page { PageWidth = 842, PageHeight = 595, RasterWidth = quarter ? 1190 : 1684, RasterHeight = quarter ? 1684 : 1190,
                PixcelPerPoint = 2, ZoomRate = 0.5, CanvasRotate = rotate, BaseX = -30, BaseY = 12 };
            var xml = page.TransPointCanvasToXml(x, y);
            Assert.Equal(100, xml.X, 3);
            Assert.Equal(200, xml.Y, 3);
            if (rotate == 0) Assert.Equal(new PointF(x, y), new PointF(page.TransPointXmlToCanvasFX(100), page.TransPointXmlToCanvasFY(200)));
        }

        // Rules: drawing a page fills the hit-test lists at the canvas places of its text, lines, box and
        // pins, so a click there finds the annotation and a click beside it finds nothing.
        [Fact]
        public void HitTest_ListsHoldCanvasRectsOfEachKind()
        {
            var page = ViewerSession.Read(Path.Combine(ViewerSession.Data, "plan.xml")).PdfPages[1];
            page.PageWidth = 842; page.PageHeight = 595; page.RasterWidth = 842; page.RasterHeight = 595; page.PixcelPerPoint = 1; page.ZoomRate = 1;
            page.CanvasWidth = 842; page.CanvasHeight = 595;
            using (var bmp = new Bitmap(842, 595))
            using (var g = Graphics.FromImage(bmp))
                page.DrawAuthorFilter(g, new List<string> { "alice" }, 0);

            Assert.Contains(page.MojiList, m => m.moji == "Check this area" && m.MojiRect.Contains(610, 393));
            Assert.Single(page.ShapeList.Where(x => x.lineRect.Contains(150, 420)));
            Assert.Empty(page.ShapeList.Where(x => x.lineRect.Contains(250, 420)));
            Assert.Equal(2, page.LineList.Count(l => l.lineRect.Contains(350, 125) || l.lineRect.Contains(510, 470)));
            Assert.Equal(2, page.PhotoList.Count(p => p.PhotoRect.Contains(512, 160) || p.PhotoRect.Contains(162, 310)));
            Assert.Empty(page.PhotoList.Where(p => p.PhotoRect.Contains(700, 100)));
        }

        // Rules: a real PDF's page count and page sizes, and its pages as bitmaps of the asked width
        // (through the xpdf stand-in and the PPM reader).
        [Fact]
        public void Pdf_PageCountSizesAndBitmaps()
        {
            var info = new PPMReader.PdfInfo { XpdfPath = Path.Combine(ViewerSession.Bin, "xpdf") };
            Assert.True(info.ReadInfo(Path.Combine(ViewerSession.Data, "plan.pdf"), 2));
            Assert.Equal(2, info.Pages);
            Assert.True(info.Height > info.Width, "page 2 is portrait");
            using (var p1 = s.Render(Path.Combine(ViewerSession.Data, "plan.pdf"), 1, 380))
            using (var p2 = s.Render(Path.Combine(ViewerSession.Data, "plan.pdf"), 2, 380))
            {
                Assert.InRange(p1.Width, 370, 380);          // the longer side fits the asked 380 px
                Assert.InRange(p1.Height, p1.Width * 595 / 842 - 1, p1.Width * 595 / 842 + 1);
                Assert.InRange(p2.Height, p1.Width - 1, p1.Width + 1);
                Assert.Contains(Enumerable.Range(19, 8), x => p1.GetPixel(x, 134).GetBrightness() < 0.5f); // the frame, 50 pt in
            }
            var other = new PPMReader.PdfInfo { XpdfPath = info.XpdfPath };
            Assert.True(other.ReadInfo(Path.Combine(ViewerSession.Data, "plan.xml"), 1));
            Assert.Equal(0, other.Pages);                     // not a PDF: no pages
            Assert.False(other.ReadInfo(Path.Combine(ViewerSession.Data, "none.pdf"), 1));
        }
    }

    /// <summary>
    /// One signed-in main window with its viewer for ViewerTests, on a UI thread of its own, and the
    /// documents the client uploaded for it (photos laid into the stand-in's data, files/&lt;id&gt;/photos).
    /// </summary>
    public sealed class ViewerSession : IDisposable
    {
        public static readonly string Bin = Path.GetDirectoryName(typeof(ViewerSession).Assembly.Location);
        public static readonly string Data = Path.Combine(Bin, "ViewerData");
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public CloudFixture Cloud;
        public Form_main Main;
        public PdfView View;
        public string ProjectId, FolderId, GroupId, PdfId, TifId, NewId, BrokenId, GoneId, HeavyId;
        private readonly string work = Path.Combine(Path.GetTempPath(), "dvviewer_" + Guid.NewGuid().ToString("N"));
        private Control marshal;
        private Thread thread;

        public void Ui(Action action)
        {
            if (marshal == null)
            {
                var ready = new ManualResetEvent(false);
                thread = new Thread(() => { marshal = new Control(); marshal.CreateControl(); ready.Set(); Application.Run(); }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Exception failure = null;
            var call = marshal.BeginInvoke((Action)(() => { try { action(); } catch (Exception e) { failure = e; } }));
            Assert.True(call.AsyncWaitHandle.WaitOne(60000), "the viewer's thread is stuck");
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public void Start(CloudFixture cloud)
        {
            if (Main != null) return;
            Cloud = cloud;
            Directory.CreateDirectory(work);
            Directory.SetCurrentDirectory(Bin);            // PdfInfo.exe is started by name
            Class_info.xpdfDir = Path.Combine(Bin, "xpdf");
            string error = "";
            bool limit = false;
            Assert.True(Class_fuc.WebApi_Load());
            Assert.True(Class_fuc.SignIn("alice", CloudFixture.Password, ref error, ref limit), error);
            ProjectId = Class_fuc._WebApi.ProjectList.Single(p => p.Name == "Site-A").Id;
            var folders = new List<TerioFolder>();
            Class_fuc._WebApi.GetGroupFolderList(ProjectId, TerioFolder.WithRawData.OFF, folders, new List<TerioGroup>());
            var folder = folders.Single(f => f.Name == "alice");
            FolderId = folder.Id;
            GroupId = folder.GroupId;
            PdfId = Upload("plan.pdf");
            TifId = Upload("detail.tif");
            NewId = Upload("plan.pdf", "fresh.pdf");
            byte[] plan = File.ReadAllBytes(Path.Combine(Data, "plan.pdf"));
            File.WriteAllBytes(Path.Combine(work, "broken.pdf"), plan.Take(1500).ToArray());
            File.WriteAllText(Path.Combine(work, "gone.pdf"), System.Text.Encoding.GetEncoding(28591).GetString(plan).Replace("9 0 R\n]", "99 0 R\n]"), System.Text.Encoding.GetEncoding(28591));
            BrokenId = Upload(Path.Combine(work, "broken.pdf"), "broken.pdf");
            GoneId = Upload(Path.Combine(work, "gone.pdf"), "gone.pdf");
            HeavyId = Upload("heavy.pdf");
            var photos = Path.Combine(Cloud.DataDir, "files", PdfId, "photos");
            Directory.CreateDirectory(photos);
            Photo(Path.Combine(photos, "A1_1_1.jpg"), Color.YellowGreen);
            Photo(Path.Combine(photos, "A2_1_1.jpg"), Color.MediumAquamarine);
            Photo(Path.Combine(photos, "B1_2_1.jpg"), Color.SlateBlue);
            Class_fuc.SignOut();

            // the program from its sign-in panel, on the project and folder of the documents
            Main = new Form_main();
            Main.Show();
            View = (PdfView)Field(Main, "pdfView1");
            Pump(() => ((Panel)Field(Main, "panel_login")).Visible);
            fol_main.Form_mainData.Instance.LsatSignUser = null;   // real ids hold an '@' (see README), the test's alice does not
            ((TextBox)Field(Main, "textBox_loginid")).Text = "alice";
            ((TextBox)Field(Main, "textBox_password")).Text = CloudFixture.Password;
            DalroVik.Tests.Ui.Press((Button)Field(Main, "button_login"));
            Assert.True(((Panel)Field(Main, "panel_main")).Visible);
            var combo = (ComboBox)Field(Main, "comboBox_projectSelect");
            if (combo.Text != "Site-A") combo.SelectedIndex = combo.FindStringExact("Site-A");
            Pump(() => (bool)Field(Main, "documentListGetEndFlg") && ApplicationData.Instance.GetDocumentListCompletion);
            // a folder's list is built once, from the project's document list: wait until that list came
            Pump(() => ApplicationData.Instance.GetDocumentListCompletion && ApplicationData.Instance.CloneDocumentList().Any(d => d.FolderId == FolderId));
            var tree = (TreeView)Field(Main, "treeView_cloud");
            var again = Stopwatch.StartNew();
            Pump(() =>
            {
                if (List.Items.Count >= 2) return true;
                if (again.ElapsedMilliseconds > 2000) { tree.SelectedNode = null; again.Restart(); }   // chosen again if a refresh
                if (tree.SelectedNode?.Text != "alice")                                                 // of the tree or list took it
                    tree.SelectedNode = tree.Nodes.Count == 0 ? null : tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "alice");
                return false;
            }, 20000, () => "list=" + List.Items.Count + " sel=" + tree.SelectedNode?.FullPath);
        }

        public void Select(string id)
        {
            List.SelectedItems.Clear();
            List.Items.Cast<ListViewItem>().Single(i => i.SubItems[i.SubItems.Count - 1].Text.Replace('\\', '/').EndsWith("/" + id + Path.GetExtension(i.Text))).Selected = true;
        }

        private ListView List => (ListView)Field(Main, "listView_cloud");

        private string Upload(string file, string name = null)
        {
            name = name ?? file;
            var up = new UploadFile { FileName = Path.Combine(Data, file), ServerSideName = name, FolderId = FolderId, GropuId = GroupId, FileType = name.EndsWith(".pdf") ? "PDF" : "TIFF" };
            Assert.True(Class_fuc._WebApi.FileUpload(ProjectId, up, "", true).NoError());
            var files = new List<TerioAdminFile>();
            Class_fuc._WebApi.GetAdminFile(ProjectId, FolderId, files);
            return files.Single(f => f.OrgName == name || f.Name == name).ID.ToString();
        }

        private static void Photo(string path, Color color)
        {
            using (var bmp = new Bitmap(640, 480))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(color);
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>The server's annotation XML of a document (plan.xml as the test starts it).</summary>
        public string ServerXml(string id) => Path.Combine(Cloud.DataDir, "files", id, "annot.xml");

        /// <summary>Opens a document by double-clicking it in the main window's list, with the server's XML reset to plan.xml
        /// (or left as the server has it).</summary>
        public void Open(string id, bool planXml = true)
        {
            string text = File.ReadAllText(Path.Combine(Data, "plan.xml"));
            if (planXml) File.WriteAllText(ServerXml(id), id == TifId ? text.Replace(">plan<", ">detail<") : text);
            Select(id);
            Call(Main, "listView_cloud_DoubleClick", List, EventArgs.Empty);
            Pump(() => View.PreViewPanel.PdfRasterLoaded && Get<Button>("savePdfButton").Enabled && !Get<System.ComponentModel.BackgroundWorker>("backgroundWorker1").IsBusy);
            if (id == PdfId) Pump(() => PdfViewData.Instance.PhotoDownloadCompletion);
            View.ReDraw();
        }

        /// <summary>The page last drawn by the viewer (its hit-test lists are from that drawing).</summary>
        public Page Shown => (Page)Field(View.PreViewPanel, "xmlPage");

        /// <summary>The canvas point of an XML point on the shown page.</summary>
        public PointF Canvas(double x, double y) => new PointF(Shown.TransPointXmlToCanvasFX(x), Shown.TransPointXmlToCanvasFY(y));

        /// <summary>Picks an edit tool from its menu, clicks the drawing at the canvas points and ends the tool
        /// with the finish button, as the user does; returns the id of the block made last.</summary>
        public int Draw(string menu, params PointF[] clicks)
        {
            Click(menu);
            var pv = View.PreViewPanel;
            pv.Cursor = Cursors.Cross;                      // what moving onto the drawing shows
            foreach (var p in clicks)
            {
                pv.sRect = new Rectangle((int)p.X, (int)p.Y, 0, 0);
                Call(View, "PreViewPanel_MouseClick", pv, new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0));
            }
            Click("EditEndButton_Click");
            return Shown.BlockList.Last().Id;
        }

        /// <summary>Selects a block as the right-click on it does before its menu opens.</summary>
        internal void SelectBlock(int id, PdfViewData.EditStateNum kind)
        {
            PdfViewData.Instance.EDIT_IconSelectMenuEdit = kind;
            PdfViewData.Instance.DeleteSelectBlockId = id;
            PdfViewData.Instance.PageNo = View.PreViewPanel.PageNo;
        }

        public static BelvoZoDocument Read(string xml)
        {
            var doc = new BelvoZoDocument(xml, OpenMode.Read);
            Assert.True(doc.Open());
            return doc;
        }

        public Bitmap Render(string pdf, int page, int width)
        {
            string out_ = NewDir();
            var files = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(pdf, page, out_, width, PPMReader.PpmColorMode.pcmColor, NewDir(), Path.Combine(Bin, "xpdf"), false);
            using (var fs = File.OpenRead(files.Single().Replace('\\', '/').Replace("//", "/")))
                return new Bitmap(fs);
        }

        public int PageCount(string pdf)
        {
            var info = new PPMReader.PdfInfo { XpdfPath = Path.Combine(Bin, "xpdf") };
            Assert.True(info.ReadInfo(pdf, 1));
            return info.Pages;
        }

        public string NewDir()
        {
            string dir = Path.Combine(work, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs a call that shows a modal dialog, works the dialog once it has been up for a tick, and
        /// closes it; a dialog that does not come, or stays after that, is closed with a failure (no hang).</summary>
        public void WithDialog<T>(Action show, Action<T> inspect) where T : Form
        {
            Exception failure = null;
            Form seen = null, done = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var clock = Stopwatch.StartNew();
            timer.Tick += (o, e) =>
            {
                var modal = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !(f is ProgressBarForm)).ToList();
                var form = modal.OfType<T>().FirstOrDefault();
                if (done == null && form != null && form == seen)
                {
                    done = form;
                    clock.Restart();
                    try { inspect(form); } catch (Exception x) { failure = x; }
                    if (form.DialogResult == DialogResult.None) form.Close();
                }
                seen = form;
                if (clock.ElapsedMilliseconds < 10000 || modal.Count == 0) return;
                failure = failure ?? new TimeoutException(done == null ? "no " + typeof(T).Name + " came" : typeof(T).Name + " stayed open");
                modal.Last().Close();
            };
            timer.Start();
            show();
            timer.Dispose();
            if (failure != null) throw new TargetInvocationException(failure.Message, failure);
        }

        public T Get<T>(string name) => (T)Field(View, name);

        public void Click(string handler) => Call(View, handler, View, EventArgs.Empty);

        public static object Field(object o, string name)
        {
            var t = o.GetType();
            while (t.GetField(name, Any) == null) t = t.BaseType;
            return t.GetField(name, Any).GetValue(o);
        }

        /// <summary>Answers a save file dialog with a path, as typing it and pressing Save does.</summary>
        public static void SaveAs(Form dialog, string path)
        {
            var owner = Field(dialog, "owner");
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(owner)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(owner)).PerformClick();
        }

        public static void Set(object o, string name, object value) => o.GetType().GetField(name, Any).SetValue(o, value);

        public object Call(object o, string name, params object[] args)
        {
            var m = o.GetType().GetMethods(Any).Single(x => x.Name == name && x.GetParameters().Length == (args?.Length ?? 0) + x.GetParameters().Count(p => p.IsOptional && args != null && x.GetParameters().Length > args.Length));
            var all = m.GetParameters().Select((p, i) => args != null && i < args.Length ? args[i] : p.DefaultValue).ToArray();
            try { return m.Invoke(m.IsStatic ? null : o, all); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void Dispose()
        {
            if (marshal != null)
            {
                Ui(() =>
                {
                    Main?.Dispose();                         // no FormClosing: it saves the album settings Program.Main set up
                    GC.Collect();                            // the window's images freed here, not by finalizers racing the shutdown
                    GC.WaitForPendingFinalizers();
                });
                marshal.Invoke((Action)(() => Application.ExitThread()));
                thread.Join(10000);
            }
            try { Directory.Delete(work, true); } catch { }
        }
    }
}
