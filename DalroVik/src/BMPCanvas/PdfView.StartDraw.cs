/*
 * Runs the PDF/TIFF viewer control, which has two states: a thumbnail state with no toolbar and a
 * document state with a toolbar and edit tools. StartDraw copies the listed PDF/TIFF files into
 * the temp "in" folder, loads the selected copy with PdfLoadAll and resets the shared layer and
 * editor state held in the PdfViewData singleton. The Next/Prev buttons move PdfFileListIndex, and
 * FileChange waits for the background workers to stop before it loads the next copy. ReDraw lays
 * out the toolbar and preview and decides which edit buttons are enabled, and the wheel, zoom and
 * rotate handlers change the preview. Init has to run first because it builds the zoom steps and
 * hooks the events; Clear returns to the thumbnail state, and DeleteTempFile and DeleteFile remove
 * the temporary files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;

using System.Runtime.InteropServices;      // DLLのインポート時に使用

using PDFtoBitmap;
using DalroVik;
using CloudClass;
using Utility;
using DalroVik.fol_preview;
using BelvoZo;
using Size = System.Drawing.Size;

using Ionic.Zip;

namespace BMPCanvas
{
    public partial class PdfView : System.Windows.Forms.UserControl
    {
        public DalroVik.Form_main FormMain { get; set; }

        /// <summary>
        /// Empties both filters that decide whose edits are drawn: the preview panel's own list and
        /// the shared layer user list.
        /// </summary>
        public void ClearEditFilter()
        {
            this.PreViewPanel.editFilter.Clear();
            DalroVik.fol_preview.PdfViewData.Instance.layerUserList.Clear();
        }
        /// <summary>
        /// Keeps only the file name and drops the source folder, so C:\x\doc.PDF becomes
        /// &lt;TempFolderName&gt;\in\doc.PDF; StartDraw handles two sources that map to the same
        /// name.
        /// </summary>
        private string ChangeInPdfName(String orgName)
        {
            String ext = Path.GetExtension(orgName);

            return Path.Combine(this.TempFolderName, @"in\" + Path.GetFileNameWithoutExtension(orgName) + ext);
        }
        /// <summary>
        /// Deletes the copies listed in PdfFileList and the shared PdfFileName. Each delete has its
        /// own try, so a locked file does not stop the rest. PdfFileList itself is left unchanged.
        /// </summary>
        public void DeleteFile()
        {
            foreach (FileInfo File in this.PdfFileList)
            {
                try
                {
                    System.IO.File.Delete(File.FileName);
                }
                catch { }
            }
            try
            {
                if (!string.IsNullOrEmpty(DalroVik.fol_preview.PdfViewData.Instance.PdfFileName))
                {
                    System.IO.File.Delete(DalroVik.fol_preview.PdfViewData.Instance.PdfFileName);
                }
            }
            catch { }
        }
        public PdfView.PageLayoutType GetOrientation()
        {
            return _Orientation;
        }
        public void SetThumbnailSize(int value)
        {
            this.thumbnailPanel.SetThumbnailSize(value);
        }
        /// <summary>
        /// Runs on the finalizer thread when the garbage collector chooses. It removes the temp
        /// files and releases each icon Graphics before the bitmap it draws on.
        /// </summary>
        ~PdfView()
        {
            this.DeleteTempFile();
            if (iconBackGraphics != null)
            {
                iconBackGraphics.Dispose();
                iconBackGraphics = null;
            }
            if (iconBackImage != null)
            {
                iconBackImage.Dispose();
                iconBackImage = null;
            }
            if (icon16BackGraphics != null)
            {
                icon16BackGraphics.Dispose();
                icon16BackGraphics = null;
            }
            if (icon16BackImage != null)
            {
                icon16BackImage.Dispose();
                icon16BackImage = null;
            }
            xmlDocument.Dispose();
        }
        /// <summary>
        /// The four caches map keys to temp file paths. Each file is deleted with errors ignored,
        /// and each cache is cleared afterwards, so entries are dropped even when their file could
        /// not be deleted.
        /// </summary>
        public void DeleteTempFile()
        {
            foreach (String DelFile in PDFCache.Values)
            {
                try
                {
                    System.IO.File.Delete(DelFile);
                }
                catch { }
            }
            PDFCache.Clear();
            foreach (String DelFile in ThumbCache.Values)
            {
                try
                {
                    System.IO.File.Delete(DelFile);
                }
                catch { }
            }
            ThumbCache.Clear();
            foreach (String DelFile in PageCache.Values)
            {
                try
                {
                    System.IO.File.Delete(DelFile);
                }
                catch { }
            }
            PageCache.Clear();
            foreach (String DelFile in PageThumbCache.Values)
            {
                try
                {
                    System.IO.File.Delete(DelFile);
                }
                catch { }
            }
            PageThumbCache.Clear();

            // Removes the jpeg subfolder of the temp folder and everything in it, then forces a
            // garbage collection.
            Class_fuc.DeleteFolderAndFile(Path.Combine(this.TempFolderName, @"jpeg"));
            GC.Collect();
        }
        /// <summary>
        /// Returns an empty string, never null, when no file is loaded.
        /// </summary>
        public string GetFileName()
        {
            if (!string.IsNullOrEmpty(DalroVik.fol_preview.PdfViewData.Instance.PdfFileName))
            {
                return DalroVik.fol_preview.PdfViewData.Instance.PdfFileName;
            }
            else
            {
                return "";
            }
        }
        public string GetViewName()
        {
            return PdfViewName;
        }
        /// <summary>
        /// Clear later writes an empty text into this label, so the label must be set before Clear
        /// is called.
        /// </summary>
        public void SetLabel(ref System.Windows.Forms.Label label)
        {
            ViewNameLabel = label;
        }

        /// <summary>
        /// A non-null cache value marks the file as present. A null lookup falls back to checking
        /// the disk. The same FileInfo object is changed and returned.
        /// </summary>
        public FileInfo GetThumbnailExists(FileInfo File)
        {
            String Exists = "";
            try
            {
                Exists = (String)ThumbCache[File.FileName];
            }
            catch { }
            if (Exists != null)
            {
                File.Exists = true;
            }
            else
            {
                if (System.IO.File.Exists(File.FileName))
                {
                    File.Exists = true;
                }
                else
                {
                    File.Exists = false;
                }
            }
            return File;
        }
        public void ClearCache()
        {
            DeleteTempFile();
        }
        /// <summary>
        /// Sets Exists on every entry in place, using PDFCache first and the disk second, and
        /// returns the same list object.
        /// </summary>
        public List<FileInfo> GetExists(List<FileInfo> List)
        {
            foreach (FileInfo File in List)
            {
                String Exists = "";
                try
                {
                    Exists = (String)PDFCache[File.FileName];
                }
                catch { }
                if (Exists != null)
                {
                    File.Exists = true;
                }
                else
                {
                    File.Exists = System.IO.File.Exists(File.FileName);
                }
            }
            return List;
        }
        /// <summary>
        /// Shows the control and toolbar before any document is ready. RedrawControl repaints the
        /// toolbar's children at once instead of waiting for the message loop.
        /// </summary>
        public void WaitMode()
        {
            Visible = true;
            ToolBarPanel.Visible = true;
            this.RedrawControl(ToolBarPanel);
            this.PreViewPanel.ShowScrollBar(false);
            PreViewPanel.Visible = true;
        }
        /// <summary>
        /// The list may contain non-PDF entries, and Selected is an index into that whole list.
        /// Only .pdf/.tif/.tiff entries are copied into PdfFileList, and the selected one is loaded
        /// at MaxWidth into OutputFolder.
        /// </summary>
        public void StartDraw(List<FileInfo> List, CloudClass.viewFile_info folderInfo_, int Selected, String OutputFolder, int MaxWidth)
        {
            this.savePdfButton.Enabled = false;
            this.buttonPrint.Enabled = false;
            this.splitContainer1.SplitterDistance = DalroVik.Properties.Settings.Default.PdfViewSplitterDistance;
            // With no selection, only the file navigation is disabled. No files are copied and
            // nothing is loaded.
            if (Selected == -1)
            {
                this.PrevFileButton.Enabled = false;
                this.NextFileButton.Enabled = false;
            }
            else
            {
                ToolBarPanel.Visible = true;
                this.RedrawControl(ToolBarPanel);
                this.PreViewPanel.ShowScrollBar(false);
                PreViewPanel.PageNo = 1;
                // Lets the toolbar and panel changes above paint before the slower copying and
                // loading below.
                Application.DoEvents();

                // Coming from the thumbnail state, the shared file and view names from an earlier
                // document are cleared before the new one loads.
                if (ThumbnailMode)
                {
                    DalroVik.fol_preview.PdfViewData.Instance.PdfFileName = "";
                    DalroVik.fol_preview.PdfViewData.Instance.PdfViewName = "";
                }

                ThumbnailMode = false;

                PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
                folderInfo = folderInfo_;

                splitContainer1.Panel1Collapsed = true;
                ReDraw();
                ScreenAllFlag = true;
                SetScreenAll(true);

                // Directory.CreateDirectory does nothing if the folder already exists, so repeated
                // calls are harmless.
                Directory.CreateDirectory(Path.Combine(this.TempFolderName, @"in"));

                PdfFileList.Clear();
                PdfFileListIndex = -1;
                int listIndex = -1;
                int selectedIndex = -1;
                // Maps Selected to the position in PdfFileList. For [a.txt, b.pdf, c.pdf] with
                // Selected = 2, c.pdf is added when PdfFileList.Count is 1, so selectedIndex
                // becomes 1.
                foreach (FileInfo File in List)
                {
                    listIndex++;
                    // The extension is lowered, so .PDF and .Tif match too.
                    if (Path.GetExtension(File.FileName).ToLower() == ".pdf" || Path.GetExtension(File.FileName).ToLower() == ".tiff" || Path.GetExtension(File.FileName).ToLower() == ".tif")
                    {
                        // Files from different folders with the same file name get a numbered
                        // copy in the "in" folder, so each list entry keeps its own content.
                        String InPdfName = ChangeInPdfName(File.FileName);
                        String baseInPdfName = InPdfName;
                        int copyNo = 1;
                        // The name comparison ignores case. For three entries named a.pdf, the
                        // copies become in\a.pdf, in\a_1.pdf and in\a_2.pdf, because copyNo keeps
                        // counting while each candidate is taken.
                        while (PdfFileList.Exists(f => string.Equals(f.FileName, InPdfName, StringComparison.OrdinalIgnoreCase)))
                        {
                            InPdfName = Path.Combine(Path.GetDirectoryName(baseInPdfName), Path.GetFileNameWithoutExtension(baseInPdfName) + "_" + copyNo++ + Path.GetExtension(baseInPdfName));
                        }
                        ForceCopy(File.FileName, InPdfName);
                        FileInfo infoFile = new FileInfo();
                        infoFile.FileName = InPdfName;
                        infoFile.ViewName = File.ViewName;
                        infoFile.XmlName = File.XmlName;
                        infoFile.FolderId = File.FolderId;
                        infoFile.FolderName = File.FolderName;
                        infoFile.GroupId = File.GroupId;
                        if (listIndex == Selected)
                        {
                            selectedIndex = PdfFileList.Count;
                        }
                        PdfFileList.Add(infoFile);
                    }
                    // Runs for every entry that has an XML name, including entries that are not
                    // PDF or TIFF. A copy of the XML is made beside it with the
                    // XMLORIGINALEXTENSION extension, and any earlier copy is replaced.
                    if (File.XmlName != null && "" != File.XmlName)
                    {
                        String org = Path.ChangeExtension(File.XmlName, XMLORIGINALEXTENSION);
                        ForceCopy(File.XmlName, org);
                    }
                }
                // When no entry was a PDF or TIFF, the view goes back to the thumbnail state, but
                // the setup below still runs.
                if (PdfFileList.Count == 0)
                {
                    this.Clear();
                }
                // A PDFtoBMPException from loading reaches the caller and skips the rest of the
                // setup. Any other exception is swallowed, and the editor and layer setup
                // continues.
                try
                {
                    if (PdfFileList.Count > 0)
                    {
                        // PdfFileListIndex was just set to -1, so this branch always runs when
                        // there are files. Selected == -1 cannot occur here because the outer
                        // branch excludes it. The position of the selected file in PdfFileList is
                        // used unchecked as an index into PdfFileList.
                        if (PdfFileListIndex < 0 || PdfFileListIndex >= PdfFileList.Count)
                        {
                            PdfFileListIndex = selectedIndex;
                            if (Selected == -1)
                            {
                                throw new PDFtoBMPException(DalroVik.Properties.Resources.getCountMinus);
                            }
                            try
                            {
                                this.PdfLoadAll(PdfFileList[PdfFileListIndex], OutputFolder, MaxWidth);
                            }
                            catch (PDFtoBMPException)
                            {
                                throw;
                            }
                        }
                    }
                }
                catch (PDFtoBMPException)
                {
                    throw;
                }
                catch
                {
                }
                // Sets the Prev/Next buttons for the position just chosen.
                this.SetPrevFile();
                // 編集データの上読込処理

                PdfViewData.Instance.CreateEditerList(null);

                PdfViewData.Instance.CreateLayerDict();

                // Has to follow CreateEditerList, because SetExtendFirstDraw selects every account
                // in editerList.
                SetExtendFirstDraw();
                // With no user-defined size, the "other size" menu entry is shown with an empty
                // value in its format string.
                if (PdfViewData.Instance.EDIT_SizeUser == 0)
                {
                    contextMenuColorSizeSize_Other.Text = string.Format(DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Other, "");
                }
                
                // Makes these list views reachable from the shared PdfViewData instance.
                PdfViewData.Instance.ListViewJpegThumb = this.listViewJpegThumb;
                PdfViewData.Instance.ListViewBalloon = this.listViewBalloon;

                this.PreViewPanel.canDraw = true;
                this.PreViewPanel.Rotate = 0;
                this.ReDraw();
                // PageBox1 is zero-based and pages are one-based, so the first entry is page 1.
                this._photoControl.ShowThumbnail(PageBox1.SelectedIndex + 1);
                this.ShowBalloon(PageBox1.SelectedIndex + 1);

                // Starts every document with the pan tool selected.
                PanRadioButton.PerformClick();
            }
        }
        /// <summary>
        /// Resets the shared layer selection to defaults: no layer selected, layer 0 shown, all
        /// entries and additions shown, and every editor in editerList selected. It also clears the
        /// tamper-detection message flag.
        /// </summary>
        public void SetExtendFirstDraw()
        {
            PdfViewData.Instance.OutputTamperDetectionMessage = false;

            PdfViewData.Instance.selectedEditerUserList.Clear();
            PdfViewData.Instance.SelectedLayer = "";
            PdfViewData.Instance.SelectedLayerAuthor = "";
            PdfViewData.Instance.SelectedLayerType = DalroVik.fol_preview.LayerMode.SelectLayer;
            PdfViewData.Instance.SelectedLayerID = "";
            PdfViewData.Instance.DispLayerMode = DalroVik.fol_preview.LayerMode.Layer0;
            PdfViewData.Instance.EntryPersonFilter = FilterType.ShowAll;
            PdfViewData.Instance.ShowAddFilter = ShowAdd.All;
            foreach (EditerInfo info in PdfViewData.Instance.editerList)
            {
                PdfViewData.Instance.selectedEditerUserList.Add(info.AccountId);
            }

            // AddRange appends to editFilter; the places that empty it are ClearEditFilter and
            // FilterDraw.
            this.PreViewPanel.editFilter.AddRange(PdfViewData.Instance.selectedEditerUserList);

            UpdateTargetText();
        }

        /// <summary>
        /// Does nothing while no file is loaded (index -1). On the last file the index is clamped
        /// back and no reload happens.
        /// </summary>
        private void NextFileButton_Click(object sender, EventArgs e)
        {
            if (PdfFileListIndex >= 0)
            {
                PdfFileListIndex = PdfFileListIndex + 1;
                if (PdfFileListIndex > PdfFileList.Count - 1)
                {
                    PdfFileListIndex = PdfFileList.Count - 1;
                }
                else
                {
                    FileChange();
                }
            }
        }

        /// <summary>
        /// On the first file the index is clamped back to 0 and nothing reloads.
        /// </summary>
        private void PrevFileButton_Click(object sender, EventArgs e)
        {

            PdfFileListIndex = PdfFileListIndex - 1;
            if (PdfFileListIndex < 0)
            {
                PdfFileListIndex = 0;
            }
            else
            {
                FileChange();
            }
        }

        /// <summary>
        /// Disables navigation, saving and printing, stops both background workers, empties the
        /// thumbnails and page sizes, then loads PdfFileList[PdfFileListIndex] with the output
        /// folder and width stored earlier.
        /// </summary>
        private void FileChange()
        {
            this.NextFileButton.Enabled = false;
            this.PrevFileButton.Enabled = false;
            savePdfButton.Enabled = false;
            this.buttonPrint.Enabled = false;

            this.PreViewPanel.PdfRasterLoaded = false;
            this.PreViewPanel.Rotate = 0;
            PreViewPanel.Cursor = Cursors.WaitCursor;
            this.thumbnailPanel.Cursor = Cursors.WaitCursor;
            this.thumbnailPanel.Clear();
            this.PreViewPanel.PageSize.Clear();

            // Raises AbortFlag, then polls until backgroundWorker1 ends. DoEvents lets the
            // worker's completion, which is marshalled back to this thread, run and clear IsBusy;
            // blocking without it would never end. AbortFlag is lowered again before the next
            // load.
            AbortFlag = true;
            while (backgroundWorker1.IsBusy)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            AbortFlag = false;
            // backgroundWorker2 is stopped through CancelAsync instead of AbortFlag, with the same
            // polling wait.
            backgroundWorker2.CancelAsync();
            while (backgroundWorker2.IsBusy)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            // Repeated after the waits so the new load starts from empty thumbnails and page
            // sizes.
            this.thumbnailPanel.Clear();
            this.PreViewPanel.PageSize.Clear();

            // Loads only when the index is in range and the copy still exists on disk; otherwise
            // the view stays empty.
            if (PdfFileList.Count > PdfFileListIndex)
            {
                if (PdfFileListIndex >= 0)
                {
                    if (System.IO.File.Exists(PdfFileList[PdfFileListIndex].FileName))
                    {
                        this.PdfLoadAll(PdfFileList[PdfFileListIndex], PdfOutputFolder, MaximumWidth);
                    }
                }
            }
            // Only the visible side tab is refreshed: tab 1 holds the photo thumbnails and tab 2
            // the balloons.
            if (tabControlThumb.SelectedIndex == 1)
            {
                _photoControl.ShowThumbnail(PageBox1.SelectedIndex + 1);
            }
            if (tabControlThumb.SelectedIndex == 2)
            {
                ShowBalloon(PageBox1.SelectedIndex + 1);
            }
            this.PreViewPanel.Focus();
        }
        /// <summary>
        /// With 3 files, index 0 disables Prev and enables Next, index 1 enables both, and index 2
        /// disables Next. With a single file both buttons are disabled.
        /// </summary>
        public void SetPrevFile()
        {
            if (PdfFileListIndex == PdfFileList.Count - 1)
            {
                NextFileButton.Enabled = false;
            }
            if (PdfFileListIndex > 0)
            {
                PrevFileButton.Enabled = true;
            }
            if (PdfFileListIndex == 0)
            {
                PrevFileButton.Enabled = false;
            }
            if (PdfFileListIndex < PdfFileList.Count - 1)
            {
                NextFileButton.Enabled = true;
            }
        }
        public void SetScreenAll(bool value)
        {
        }
        /// <summary>
        /// True collapses Panel1, which hides the thumbnails; false shows them.
        /// </summary>
        public void SetThumbnailVisible(bool value)
        {
            splitContainer1.Panel1Collapsed = value;
        }

        public void SetOrientation(PdfView.PageLayoutType Layout)
        {
            // 縦並びのみ
            thumbnailPanel.ViewOrientation = PageThumbnailPanel.ItemOrientation.Vertical;
            // Orientation.Vertical gives a vertical splitter, so the thumbnails sit to the left of
            // the preview.
            splitContainer1.Orientation = Orientation.Vertical;
        }
        /// <summary>
        /// Calling Init again would add the zoom steps and attach every event handler a second
        /// time.
        /// </summary>
        public void Init()
        {
            // ZoomRitu has to stay in ascending order, because the wheel handler walks it by
            // position to find the next lower or higher step.
            this.PreViewPanel.ZoomRitu.Add(10.0);
            this.PreViewPanel.ZoomRitu.Add(12.5);
            this.PreViewPanel.ZoomRitu.Add(15.0);
            this.PreViewPanel.ZoomRitu.Add(20.0);
            this.PreViewPanel.ZoomRitu.Add(25.0);
            this.PreViewPanel.ZoomRitu.Add(30.0);
            this.PreViewPanel.ZoomRitu.Add(40.0);
            this.PreViewPanel.ZoomRitu.Add(50.0);
            this.PreViewPanel.ZoomRitu.Add(60.0);
            this.PreViewPanel.ZoomRitu.Add(70.0);
            this.PreViewPanel.ZoomRitu.Add(75.0);
            this.PreViewPanel.ZoomRitu.Add(80.0);
            this.PreViewPanel.ZoomRitu.Add(90.0);
            this.PreViewPanel.ZoomRitu.Add(100.0);
            this.PreViewPanel.ZoomRitu.Add(125.0);
            this.PreViewPanel.ZoomRitu.Add(150.0);
            this.PreViewPanel.ZoomRitu.Add(200.0);
            this.PreViewPanel.ZoomRitu.Add(250.0);
            this.PreViewPanel.ZoomRitu.Add(300.0);
            this.PreViewPanel.ZoomRitu.Add(350.0);
            this.PreViewPanel.ZoomRitu.Add(400.0);
            this.PreViewPanel.ZoomRitu.Add(450.0);
            this.PreViewPanel.ZoomRitu.Add(500.0);
            this.PreViewPanel.ZoomRitu.Add(550.0);
            this.PreViewPanel.ZoomRitu.Add(600.0);
            this.PreViewPanel.ZoomRitu.Add(700.0);
            this.PreViewPanel.ZoomRitu.Add(800.0);
            this.PreViewPanel.ZoomRitu.Add(900.0);
            this.PreViewPanel.ZoomRitu.Add(1000.0);

            // The combo offers 11 presets from 1000% down to 10% and starts at 100%, which matches
            // ZoomSize 1.0.
            this.ZoomComboBox.Items.Add("1000.0");
            this.ZoomComboBox.Items.Add("800.0");
            this.ZoomComboBox.Items.Add("400.0");
            this.ZoomComboBox.Items.Add("200.0");
            this.ZoomComboBox.Items.Add("150.0");
            this.ZoomComboBox.Items.Add("125.0");
            this.ZoomComboBox.Items.Add("100.0");
            this.ZoomComboBox.Items.Add("75.0");
            this.ZoomComboBox.Items.Add("50.0");
            this.ZoomComboBox.Items.Add("25.0");
            this.ZoomComboBox.Items.Add("10.0");
            this.ZoomComboBox.Text = "100.0";
            this.PreViewPanel.rx = 0;
            this.PreViewPanel.ry = 0;
            this.PreViewPanel.ZoomSize = 1.0;
            Size size = this.PreViewPanel.ClientSize;

            this.PreViewPanel.Height = this.splitContainer1.Panel2.ClientSize.Height - this.PreViewPanel.Top;
            if (!this.splitContainer1.Panel1Collapsed)
            {
                this.splitContainer1.Panel1Collapsed = false;
            }
            else
            {
                this.splitContainer1.Panel1Collapsed = true;
            }

            this.PreViewPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseWheel);
            // Starts in the thumbnail state: toolbar hidden and preview filling the whole of
            // Panel2.
            this.ThumbnailMode = true;
            this.ToolBarPanel.Visible = false;
            this.PreViewPanel.Top = 0;
            this.PreViewPanel.Height = this.splitContainer1.Panel2.ClientSize.Height;
            this.splitContainer1.Panel1Collapsed = true;
            this.PreViewPanel.PhotoRectClick += new PhotoClickEventHandler(this.PhotoClick);
            this.PreViewPanel.BalloonRectClick += new BalloonClickEventHandler(this.BalloonClick);
            this.PreViewPanel.FirstPinRectClick += new FirstPinClickEventHandler(this.FirstPinClick);
            this.PreViewPanel.MojiRectClick += new MojiClickEventHandler(this.MojiRectClick);
            this.PreViewPanel.MemoLineLineClick += new MemoLineLineEventHandler(this.MemoLineLineClick);
            this.PreViewPanel.MemoLineArrowClick += new MemoLineArrowEventHandler(this.MemoLineArrowClick);
            this.PreViewPanel.MemoShapeSquareClick += new MemoShapeSquareEventHandler(this.MemoShapeSquareClick);
            PreViewPanel.Focus();

            DalroVik.fol_preview.PdfViewData.Instance.PhotoDispMode = DalroVik.fol_preview.PhotoMode.PhotoAndDrawing;

            DalroVik.ApplicationData.Instance.preViewPanel = this.PreViewPanel;
            this.listViewJpegThumb.ShowItemToolTips = true;
            // Balloon previews are 128x128 with 32-bit colour, set on the shared image list that
            // the balloon list view displays.
            this.listViewBalloon.LargeImageList = DalroVik.fol_preview.PdfViewData.Instance.BalloonImageList;
            DalroVik.fol_preview.PdfViewData.Instance.BalloonImageList.ImageSize = new System.Drawing.Size(128, 128);
            DalroVik.fol_preview.PdfViewData.Instance.BalloonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            DalroVik.fol_preview.PdfViewData.Instance.balloonListView = this.listViewBalloon;

            Font _font = Control.DefaultFont;
            // Item spacing is the image size plus 10 across, and image height plus font height
            // plus 10 down. With a 12-pixel font this gives 138 by 150.
            Utility.WindowUtility.ListViewItem_SetSpacing(this.listViewBalloon, (short)(DalroVik.fol_preview.PdfViewData.Instance.BalloonImageList.ImageSize.Width + 10), (short)(DalroVik.fol_preview.PdfViewData.Instance.BalloonImageList.ImageSize.Height + _font.Height + 10));

            // Lets shared code redraw the preview with a new layer mode and editor list through
            // FilterDraw.
            DalroVik.fol_preview.PdfViewData.Instance.ReDraw = new DalroVik.fol_preview.PdfViewData.delReDraw(this.FilterDraw);

            // 印刷ボタンを制御する 2016.04.27
            buttonPrint.Enabled = DalroVik.ApplicationData.Instance.CanPrint();

            // Small backing bitmaps with Graphics attached, released in the finalizer.
            this.iconBackImage = new System.Drawing.Bitmap(32, 32); 
            this.iconBackGraphics = System.Drawing.Graphics.FromImage(iconBackImage);
            this.icon16BackImage = new System.Drawing.Bitmap(16, 16);
            this.icon16BackGraphics = System.Drawing.Graphics.FromImage(icon16BackImage);
        }

        private void UpdatePreView()
        {
            this.ReDraw();
            this.PreViewPanel.Focus();
        }
        /// <summary>
        /// Replaces the editor filter instead of appending to it, stores the layer mode in the
        /// shared instance, and redraws.
        /// </summary>
        public void FilterDraw(DalroVik.fol_preview.LayerMode layerMode, List<String> editer)
        {
            this.PreViewPanel.editFilter.Clear();
            DalroVik.fol_preview.PdfViewData.Instance.DispLayerMode = layerMode;
            this.PreViewPanel.editFilter.AddRange(editer);
            this.ReDraw();
        }
        /// <summary>
        /// Lays out the toolbar and preview, sets the edit buttons for the user and the selected
        /// layer, and redraws the preview and thumbnails.
        /// </summary>
        public void ReDraw()
        {
            // Drawing blocks re-entry, for example when PerformClick below causes another ReDraw
            // during this one.
            if (Drawing)
                return;

            if (Drawing == false)
            {
                Drawing = true;
                int panelWidth = 0;
                try { panelWidth = this.splitContainer1.Panel2.ClientSize.Width; } catch { }
                this.ToolBarPanel.Width = panelWidth;
                // The toolbar and edit panel are 43 pixels each, so the preview starts at 86. With
                // a Panel2 height of 600, the preview gets 514.
                this.ToolBarPanel.Height = 43;
                this.EditToolPanel.Height = 43;
                this.ToolBarPanel.VerticalScroll.Visible = false;
                this.ToolBarPanel.HorizontalScroll.Visible = false;
                this.PreViewPanel.Top = this.ToolBarPanel.Height + this.EditToolPanel.Height;
                if (ScreenAllFlag)
                {
                    this.ToolBarPanel.Visible = true;
                    this.PreViewPanel.Top = this.ToolBarPanel.Height + this.EditToolPanel.Height;
                    this.PreViewPanel.Height = this.splitContainer1.Panel2.ClientSize.Height - (this.ToolBarPanel.Height + this.EditToolPanel.Height);
                }
                else
                {
                    if (ThumbnailMode)
                    {
                        this.ToolBarPanel.Visible = false;
                        this.PreViewPanel.Top = 0;
                        this.PreViewPanel.Height = this.splitContainer1.Panel2.ClientSize.Height;
                    }
                    else
                    {
                        this.ToolBarPanel.Visible = true;
                        this.PreViewPanel.Top = this.ToolBarPanel.Height + this.EditToolPanel.Height;
                        this.PreViewPanel.Height = this.splitContainer1.Panel2.ClientSize.Height - (this.ToolBarPanel.Height + this.EditToolPanel.Height);
                    }
                }
                // A read-only user ("1") can never edit; the tool falls back to pan.
                if (UserReadOnly.Equals("1"))
                {
                    this.EditMemoButton.Enabled = false;
                    this.EditCameraButton.Enabled = false;
                    this.EditSelectButton.Enabled = false;
                    this.ColorSizeButton.Enabled = false;
                    this.PanRadioButton.PerformClick();
                }
                else if (DalroVik.fol_preview.PdfViewData.Instance.DispLayerMode == DalroVik.fol_preview.LayerMode.SelectLayer)
                {
                    // In single-layer mode, editing is allowed only when the selected layer's
                    // author is the logged-in user.
                    if (DalroVik.fol_preview.PdfViewData.Instance.SelectedLayerAuthor == Class_fuc._WebApi.LoginId)
                    {
                        this.EditMemoButton.Enabled = true;
                        this.EditCameraButton.Enabled = true;
                        this.EditSelectButton.Enabled = true;
                        this.ColorSizeButton.Enabled = true;
                    }
                    else
                    {
                        this.EditMemoButton.Enabled = false;
                        this.EditCameraButton.Enabled = false;
                        this.EditSelectButton.Enabled = false;
                        this.ColorSizeButton.Enabled = false;
                        this.PanRadioButton.PerformClick();
                    }
                }
                else
                {
                    this.EditMemoButton.Enabled = true;
                    this.EditCameraButton.Enabled = true;
                    this.EditSelectButton.Enabled = true;
                    this.ColorSizeButton.Enabled = true;
                }

                // Runs after the enabling above so that the only-edit state can turn the camera
                // and select buttons off again.
                EditStateUpdateEditButton();
                this.PreViewPanel.ReDraw();
                // Reads the current thumbnail size and applies it again through SetThumbnailSize.
                int thumbnailSize = this.thumbnailPanel.GetThumbnailSize();
                this.SetThumbnailSize(thumbnailSize);
                Drawing = false;
            }
        }

        /// <summary>
        /// Only disables buttons and never enables them; ReDraw decides the enabled state first.
        /// </summary>
        private void EditStateUpdateEditButton()
        {
            if (PdfViewData.Instance.IsOnlyEditState()) {
                this.EditCameraButton.Enabled = false;
                this.EditSelectButton.Enabled = false;
            }
        }

        /// <summary>
        /// Refreshes depth-first: each child is repainted before its own children.
        /// </summary>
        private void RedrawControl(Control top)
        {
            foreach (Control control in top.Controls)
            {
                control.Refresh();
                RedrawControl(control);
            }
        }
        /// <summary>
        /// Draws at the origin at 100% and resets the scroll offsets and zoom to match.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            PreViewPanel.DrawPdfImage(0, 0, 1.0);
            this.PreViewPanel.rx = 0;
            this.PreViewPanel.ry = 0;
            this.PreViewPanel.ZoomSize = 1.0;
            Size size = this.PreViewPanel.ClientSize;
            this.PreViewPanel.DrawPdfImage(PreViewPanel.rx, PreViewPanel.ry, 1.0);

        }


        /// <summary>
        /// Ignored in only-edit mode and in the thumbnail state. Over the preview the wheel zooms
        /// by one ZoomRitu step; elsewhere it scrolls the thumbnail bar.
        /// </summary>
        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.OnlyEditModeFlg)
            {
                return;
            }
            if (!this.ThumbnailMode)
            {
                // Any real wheel movement leaves the fit layouts, so the two fit buttons become
                // usable again.
                if (Math.Abs(e.Delta) > 10)
                {
                    PreViewPanel.PdfLayout = PreView.LayoutType.Free;
                    HorizontalFitButton.Enabled = true;
                    this.ScreenSizeFitButton.Enabled = true;

                }
                if (PreViewPanel.InCursor)
                {
                    if (e.Delta < 0)
                    {
                        // ZoomSize is turned into a percent with one decimal (0.125 → 12.5). From
                        // 100%, the 16 steps at or above 100 are counted off from index 28,
                        // leaving index 12, which is 90%. At 10% the index would reach -1 and is
                        // held at 0.
                        Double ritu = Math.Round(PreViewPanel.ZoomSize * 1000) / 10.0;
                        int index = PreViewPanel.ZoomRitu.Count - 1;
                        for (int i = PreViewPanel.ZoomRitu.Count - 1; i >= 0; i--)
                        {
                            if (PreViewPanel.ZoomRitu[i] >= Math.Round(PreViewPanel.ZoomSize * 1000) / 10.0)
                            {
                                index--;
                            }
                            else
                            {
                                break;
                            }
                        }
                        //最小値未満「index<0」の時、「index」に0番目を入れる
                        if (index < 0)
                        {
                            index = 0;
                        }
                        // WheelFlag is true only while the combo text changes, and false again
                        // before Zooming runs.
                        this.WheelFlag = true;
                        this.ZoomComboBox.Text = PreViewPanel.ZoomRitu[index].ToString("F1");
                        this.WheelFlag = false;
                        // Passes the mouse position and the step as a fraction, so 90.0 becomes
                        // 0.9.
                        PreViewPanel.Zooming(e.X, e.Y, double.Parse(PreViewPanel.ZoomRitu[index].ToString()) / 100.0);
                    }
                    else if (e.Delta > 0)
                    {
                        // Counts the steps at or below the current percent. From 100%, 14 steps
                        // qualify, giving index 14, which is 125%. At 1000% the count is 29 and is
                        // held at 28.
                        Double ritu = PreViewPanel.ZoomSize;
                        int index = 0;
                        for (int i = 0; i < PreViewPanel.ZoomRitu.Count; i++)
                        {
                            if (PreViewPanel.ZoomRitu[i] <= Math.Round(PreViewPanel.ZoomSize * 1000) / 10.0)
                            {
                                index++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        //最大値超え「index>PreViewPanel.ZoomRitu.Count-1」の時、「index」に最大値の番目を入れる
                        if (index > PreViewPanel.ZoomRitu.Count - 1)
                        {
                            index = PreViewPanel.ZoomRitu.Count - 1;
                        }
                        this.WheelFlag = true;
                        this.ZoomComboBox.Text = PreViewPanel.ZoomRitu[index].ToString("F1");
                        this.WheelFlag = false;
                        PreViewPanel.Zooming(e.X, e.Y, double.Parse(PreViewPanel.ZoomRitu[index].ToString()) / 100.0);

                    }
                }
                else
                {
                    try
                    {
                        // Wheel up moves the thumbnail bar by SmallChange, stopping at 0. Any
                        // errors from the scroll bar are ignored.
                        if (e.Delta > 0)
                        {
                            if ((thumbnailPanel.MaVScrollBar.Value - thumbnailPanel.MaVScrollBar.SmallChange) < 0)
                            {
                                thumbnailPanel.MaVScrollBar.Value = 0;
                            }
                            else
                            {
                                thumbnailPanel.MaVScrollBar.Value -= thumbnailPanel.MaVScrollBar.SmallChange;
                            }
                        }
                        else
                        {
                            // Scrolling down stops at Maximum minus SmallChange. With Maximum 100,
                            // SmallChange 10 and Value 95, the value is set to 90.
                            if ((thumbnailPanel.MaVScrollBar.Value + thumbnailPanel.MaVScrollBar.SmallChange) > (thumbnailPanel.MaVScrollBar.Maximum - thumbnailPanel.MaVScrollBar.SmallChange))
                            {
                                thumbnailPanel.MaVScrollBar.Value = thumbnailPanel.MaVScrollBar.Maximum - thumbnailPanel.MaVScrollBar.SmallChange;
                            }
                            else
                            {
                                thumbnailPanel.MaVScrollBar.Value += thumbnailPanel.MaVScrollBar.SmallChange;
                            }
                        }
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// A manual zoom leaves the fit layouts, and the combo shows the size the panel reports
        /// afterwards.
        /// </summary>
        private void ZoomOutButton_Click(object sender, EventArgs e)
        {
            this.HorizontalFitButton.Enabled = true;
            this.ScreenSizeFitButton.Enabled = true;
            PreViewPanel.PdfLayout = PreView.LayoutType.Free;
            PreViewPanel.ZoomOut();
            ZoomComboBox.Text = PreViewPanel.GetZoomSize();
            PreViewPanel.Focus();
        }

        private void ZoomInButton_Click(object sender, EventArgs e)
        {
            this.HorizontalFitButton.Enabled = true;
            this.ScreenSizeFitButton.Enabled = true;
            PreViewPanel.PdfLayout = PreView.LayoutType.Free;
            PreViewPanel.ZoomIn();
            ZoomComboBox.Text = PreViewPanel.GetZoomSize();
            PreViewPanel.Focus();
        }

        private void PanCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (!PanRadioButton.Checked)
            {
                PreViewPanel.Cursor = Cursors.Hand;
                PreViewPanel.Pan = true;
            }
        }

        /// <summary>
        /// Rotate stays within 0–359, so 270 plus 90 wraps to 0.
        /// </summary>
        private void RightTurnButton_Click(object sender, EventArgs e)
        {
            PreViewPanel.Rotate += 90;
            if (PreViewPanel.Rotate >= 360)
            {
                PreViewPanel.Rotate -= 360;
            }
            PreViewPanel.Rotate90();
            HorizontalFitButton.Enabled = true;
            this.ScreenSizeFitButton.Enabled = true;
            PreViewPanel.Focus();

        }

        /// <summary>
        /// Adding 270 turns one quarter left in the same range: 0 becomes 270 and 90 becomes 0.
        /// </summary>
        private void LeftTurnButton_Click(object sender, EventArgs e)
        {
            PreViewPanel.Rotate += 270;
            if (PreViewPanel.Rotate >= 360)
            {
                PreViewPanel.Rotate -= 360;
            }
            PreViewPanel.Rotate270();
            HorizontalFitButton.Enabled = true;
            this.ScreenSizeFitButton.Enabled = true;
            PreViewPanel.Focus();
        }
        /// <summary>
        /// Returns the control to the thumbnail state. ClearFlag blocks re-entry. The workers are
        /// asked to cancel but not waited for, and AbortFlag stays raised.
        /// </summary>
        public void Clear()
        {
            if (ClearFlag)
            {
                return;
            }
            if (ClearFlag == false)
            {
                ClearFlag = true;
                AbortFlag = true;
                this.SetScreenAll(false);
                ScreenAllFlag = false;
                // Replaces the background image with a 3x3 bitmap, so the panel still has an image
                // after the old one is released.
                PreViewPanel.BGImage.Dispose();
                PreViewPanel.BGImage = new Bitmap(3, 3);
                this.thumbnailPanel.Clear();
                this.thumbnailPanel.RePaint();
                backgroundWorker1.CancelAsync();
                backgroundWorker2.CancelAsync();
                PageBox1.Items.Clear();
                MaxPageLabel.Text = "/0";
                CnangeButtonStatus();
                PdfViewData.Instance.PdfFileName = "";
                PdfViewData.Instance.PdfViewName = "";
                PdfViewName = "";
                ViewNameLabel.Text = "";
                ThumbnailMode = true;
                PreViewPanel.Pan = true;
                PreViewPanel.Cursor = Cursors.Default;
                splitContainer1.Panel1Collapsed = true;
                ToolBarPanel.Visible = false;
                ClearFlag = false;
            }
        }

        /// <summary>
        /// Replaces outfile with a copy of infile and reports whether the copy succeeded.
        /// </summary>
        public static bool ForceCopy(string infile, string outfile)
        {
            // Compares the path strings exactly, so the same file written in a different case or
            // form is not caught here.
            if (infile == outfile)
            {
                return false;
            }
            // ファイルを削除
            if (System.IO.File.Exists(outfile))
            {
                try
                {
                    System.IO.File.Delete(outfile);
                }
                catch { }
            }
            // コピー
            try
            {
                // File.Copy does not overwrite, so if the delete above failed and outfile still
                // exists, the copy fails and false is returned.
                System.IO.File.Copy(infile, outfile);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
