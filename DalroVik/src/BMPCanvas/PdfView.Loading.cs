/*
 * Opens a PDF, or another image file treated as a multi-frame image, in this viewer, in one of two
 * ways. In the full view, the file is copied to a working name, its page count is read and
 * backgroundWorker1 renders the current page into PreViewPanel. When that render completes,
 * backgroundWorker2 builds one thumbnail per page. The full view also runs PdfInfo.exe to write
 * page sizes into an .info ini file, opens the annotation document and downloads photos through
 * callbacks registered on ApplicationData. The simple view, PdfLoadThumbnail, converts only page
 * 1. Shared state includes the PdfViewData singleton (file name, page number, page count), the
 * path caches and the AbortFlag, ThumbFlag and NextPage flags. Before a new file's names are
 * published, each worker is cancelled and waited for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using PDFtoBitmap;
using PPMReader;
using TCWebAPI;
using DalroVik;
using DalroVik.fol_main;
using DalroVik.fol_preview;
using BelvoZo;
using fol_main = DalroVik.fol_main;
using fol_preview = DalroVik.fol_preview;

namespace BMPCanvas
{
    /// <summary>
    /// Summary description for PdfView.
    /// </summary>
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// PDF表示（オリジナル版）
        /// </summary>
        /// <param name="FileName"></param>
        public async void PdfLoadAll(FileInfo FileName, string OutputFolder, int MaxWidth)
        {
            // Full-screen mode is set first, because backgroundWorker1_RunWorkerCompleted enables
            // the previous and next file buttons only when ScreenAllFlag is true.
            ScreenAllFlag = true;
            SetScreenAll(true);

            // Any extension other than .pdf (compared in lower case, so ".PDF" counts as PDF) is
            // opened as a bitmap only to count its frames. PdfLoadInnner uses this count as the
            // page count. FileShare.ReadWrite lets the file be read while another handle has it
            // open for writing.
            if (System.IO.Path.GetExtension(FileName.FileName).ToLower() != ".pdf")
            {
                using (System.IO.FileStream fs = new FileStream(FileName.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (Bitmap mbitmap = new Bitmap(fs))
                {
                    // Frames are counted along the first dimension GDI+ lists for the image, so a
                    // single-frame image gives 1.
                    FrameDimension m_dimension = new FrameDimension(mbitmap.FrameDimensionsList[0]);
                    tiffPageCount = mbitmap.GetFrameCount(m_dimension);
                }
            }

            fol_preview.PdfViewData.Instance.FileID = folderInfo.FileId;

            // Copies the file, stops both workers and starts the page-1 render. The render itself
            // runs on backgroundWorker1, so this call returns before the page appears.
            this.PdfLoadInnner(FileName, OutputFolder, MaxWidth);

            // LoadXML creates xmlDocument, so it must run before the PhotoControl below is built
            // from that document and before the preview is given it.
            this.LoadXML(FileName.FileName, FileName.XmlName);
            // The previous file's PhotoControl is disposed, so only the new one is registered as
            // viewPhotoThumbnail.
            if (_photoControl != null)
            {
                _photoControl.Dispose();
            }
            _photoControl = new PhotoControl(this, listViewJpegThumb, xmlDocument,folderInfo.ProjectId ,folderInfo.FileId);
            ApplicationData.Instance.viewPhotoThumbnail = _photoControl;

            // The preview goes back to page 1 with the new annotation document, and balloons kept
            // for the previous file are cleared from the shared view data.
            PreViewPanel.PageNo = 1;
            this.PreViewPanel.xmlDocument = xmlDocument;
            fol_preview.PdfViewData.Instance.xmlDocument = xmlDocument;
            fol_preview.PdfViewData.Instance.ClearBalloon();

            // This flag is set to true only after the awaited download below finishes.
            fol_preview.PdfViewData.Instance.PhotoDownloadCompletion = false;
          
            // The photo list is requested into a "jpeg" subfolder of the temp folder. GetPhotoList
            // fills photoList, and an empty list skips the download.
            string tempPath = System.IO.Path.Combine(Class_info.GetTerioTempFolder(), "jpeg");

            List<PhotoFile> photoList = new List<PhotoFile>();
            Class_fuc._WebApi.GetPhotoList(tempPath, folderInfo.ProjectId, folderInfo.FileId, photoList);

            // The callbacks are registered just before the download and all cleared after it, so
            // they act only for this download. There is one start callback, three end callbacks
            // (thumbnail update, pasted photo creation, preview redraw) and one completion
            // callback.
            if (photoList.Count > 0)
            {
                PhotoDLStartCallBack psc = new PhotoDLStartCallBack(FormMain.PhotoDLStart);
                ApplicationData.Instance.AddPhotoDLStartCallBack(psc);

                PhotoDLEndCallBack sc = new PhotoDLEndCallBack(_photoControl.UpdateThumbnail);
                ApplicationData.Instance.AddPhotoDLEndCallBack(sc);

                PhotoDLEndCallBack newpsc = new PhotoDLEndCallBack(_photoControl.CretaPastePhoto);
                ApplicationData.Instance.AddPhotoDLEndCallBack(newpsc);

                PhotoDLEndCallBack qc = new PhotoDLEndCallBack(this.UpdatePreView);
                ApplicationData.Instance.AddPhotoDLEndCallBack(qc);

                PhotoDLCompleteCallBack pc = new PhotoDLCompleteCallBack(FormMain.PhotoDLComplete);
                ApplicationData.Instance.AddPhotoDLCompleteCallBack(pc);

                // The method is async void, so its caller cannot await it. Control returns to the
                // caller here while the download runs, and the rest continues later on the UI
                // thread.
                await _photoControl.DownloadPhotoJpegAsync();
                fol_preview.PdfViewData.Instance.PhotoDownloadCompletion = true;

                ApplicationData.Instance.ClearPhotoDLStartCallBack();
                ApplicationData.Instance.ClearPhotoDLEndCallBack();
                ApplicationData.Instance.ClearPhotoDLCompleteCallBack();
                // Save and print are enabled in both branches. Printing also depends on CanPrint.
                savePdfButton.Enabled = true;
                buttonPrint.Enabled = ApplicationData.Instance.CanPrint();
            }
            else
            {
                savePdfButton.Enabled = true;
                buttonPrint.Enabled = ApplicationData.Instance.CanPrint();
            }
        }

        /// <summary>
        /// Pdfファイルの情報と Xml ファイルの情報をロードする。
        /// </summary>
        /// <param name="pdfName"></param>
        /// <param name="xmlName"></param>
        public void LoadXML(string pdfName, string xmlName)
        {
            // The .info file sits beside the PDF under the same base name, so "doc.pdf" gives
            // "doc.info". LoadPdfInfo writes it, and it is read back below as an ini file.
            string infoName = System.IO.Path.ChangeExtension(pdfName, ".info");
            // The exit code is not checked. If no file was written, PageCount reads as its default
            // 0 and no page gets sizes.
            LoadPdfInfo(pdfName, infoName); // page サイズ取得用コマンド呼び出し。

            // The paste-photo folder is set before Open, so it is in place when the document is
            // opened.
            xmlDocument = new BelvoZoDocument(xmlName, OpenMode.Read);
            xmlDocument.SetPhotoPasteDir(fol_preview.PdfViewData.Instance.GetPastePhotoFolder());
            xmlDocument.Open();


            fol_main.code.IniFile fi = new fol_main.code.IniFile(infoName);
            BelvoZo.Page bp;
            // PageCount defaults to 0 when the key is missing, which leaves every page's sizes
            // untouched.
            int pageCnt = fi.ReadInteger("PageSize", "PageCount", 0);

            for (int i = 0; i < pageCnt; i++)
            {
                // PdfPages is indexed from 1, so loop index i maps to page i + 1.
                bp = xmlDocument.PdfPages[i + 1];
                // The stored height is in millimetres. Dividing by 25.4 gives inches and
                // multiplying by 72 gives points, so 297 gives 11.69 in, then about 841.9 pt. A
                // value that does not parse becomes 0 through TryParse.
                double.TryParse(fi.ReadString("PageSize", "Page" + (i + 1) + "_H", "0"), out bp.PageHeight);
                bp.PageHeight /= 25.4;
                bp.PageHeight *= 72;
                // The width is converted the same way, so 210 gives 8.27 in, then about 595.3 pt.
                double.TryParse(fi.ReadString("PageSize", "Page" + (i + 1) + "_W", "0"), out bp.PageWidth);
                bp.PageWidth /= 25.4;
                bp.PageWidth *= 72;
                bp.Rotate = fi.ReadInteger("PageSize", "Rotate" + (i + 1), 0);
                // For a 90 or 270 degree rotation, width and height are swapped so the sizes
                // describe the page as shown. A 595.3 x 841.9 page rotated 90 becomes 841.9 x
                // 595.3. Other angles keep the stored order.
                if (bp.Rotate == 90 || bp.Rotate == 270)
                {
                    double dtmp = bp.PageWidth;
                    bp.PageWidth = bp.PageHeight;
                    bp.PageHeight = dtmp;
                }
                // UserUnit is read as an integer and defaults to 0 when its key is absent.
                bp.UserUnit = fi.ReadInteger("PageSize", " UserUnit" + (i + 1), 0);
            }
        }

        /// <summary>
        /// PDF情報取得用のプロセスを呼び出す。
        /// </summary>
        /// <param name="pdfName"></param>
        /// <param name="infoName"></param>
        /// <returns></returns>
        private int LoadPdfInfo(string pdfName, string infoName)
        {
            // Runs PdfInfo.exe to write the page-size ini file and blocks the calling thread until
            // it exits. Returns its exit code, or -1 when no process was started.
            Process ps = null;
            try
            {
                // Each path is wrapped in quotes, so paths containing spaces stay single arguments
                // after -f (input) and -o (output).
                string command = "-f \"" + pdfName + "\" -o \"" + infoName + "\"";
                DateTime d0;

                d0 = DateTime.Now;

                // The process is started through the shell with a hidden window. Process.Start can
                // return null in this mode when no new process is created, which is checked next.
                ps = Process.Start(new System.Diagnostics.ProcessStartInfo("PdfInfo.exe", command) { RedirectStandardOutput = false, UseShellExecute = true, WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden });

                if (ps == null)
                {
                    return -1;
                }

                // The exit is polled every 100 ms on the calling thread. After three minutes Kill
                // is called on each poll until the process is seen to exit.
                while (ps.WaitForExit(100) == false)
                {

                    if (DateTime.Now - d0 > (new TimeSpan(0, 3, 0))) ps.Kill();
                }


                // The exit code is read before the process object is disposed, since it cannot be
                // read afterwards.
                int RetVal = ps.ExitCode;

                ps.Dispose();

                return RetVal;
            }
            catch
            {
                // Any exception from starting or waiting is passed on unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// Forwards to the preview panel, which draws the download message.
        /// </summary>
        public void DrawDownloadMes()
        {
            PreViewPanel.DrawDownloadMes();
        }

        /// <summary>
        /// Switches the full view to a new file: clears the preview, copies the source to its
        /// working name, stops both workers, publishes the names in PdfViewData, starts rendering
        /// page 1, fills the page box and opens or closes the thumbnail pane by page count.
        /// </summary>
        public void PdfLoadInnner(FileInfo FileName, string OutputFolder, int MaxWidth)
        {
            // The old page bitmap is disposed and replaced by a 1 x 1 placeholder, so the previous
            // page is not shown while the new one renders.
            PreViewPanel.BGImage.Dispose();
            PreViewPanel.BGImage = new Bitmap(1, 1);
            PreViewPanel.ReDraw();
            thumbnailPanel.Cursor = Cursors.WaitCursor;

            // Leaving the simple view clears the names PdfLoadThumbnail published, before the new
            // ones are set.
            if (ThumbnailMode)
            {
                fol_preview.PdfViewData.Instance.PdfFileName = "";
                fol_preview.PdfViewData.Instance.PdfViewName = "";
            }
            ThumbnailMode = false;

            string inpfile = ChangeInPdfName(FileName.FileName);//in pdf file name

            // If the cache lookup fails or records another name for this source, the file is
            // copied to its working name again. A matching entry skips the copy.
            string tmp = "";
            try
            {
                tmp = (string)PDFCache[FileName.FileName];
            }
            catch
            {
                tmp = "";
            }

            if (tmp != inpfile)
            {
                ForceCopy(FileName.FileName, inpfile);
            }

            // Thumbnail generation for the previous file is cancelled, and waited for, so it adds
            // no image after its strip is cleared before the new file's names are published.
            ThumbFlag = false;
            backgroundWorker2.CancelAsync();
            // IsBusy turns false only when the worker's completion is posted back to the UI
            // thread. Application.DoEvents pumps that message, which a plain sleep loop would
            // never let through.
            while (backgroundWorker2.IsBusy)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            thumbnailPanel.Clear();

            AbortFlag = false;
            MaximumWidth = MaxWidth;
            thumbnailPanel.Clear();
            thumbnailPanel.RePaint();
            // The new names are published before backgroundWorker1 is stopped and restarted, and
            // both workers read the file name from PdfViewData.
            fol_preview.PdfViewData.Instance.PdfFileName = inpfile;
            fol_preview.PdfViewData.Instance.PdfViewName = FileName.ViewName;
            PdfViewName = FileName.ViewName;
            fol_preview.PdfViewData.Instance.XmlName = FileName.XmlName;
            // CancelAsync only raises CancellationPending. DoWork checks it only before and after
            // a conversion, so a conversion already running finishes, and the loop below waits for
            // it.
            backgroundWorker1.CancelAsync();

            // AbortFlag is true while waiting, so a render that ends now takes the abort branch of
            // the completion handler: the preview, page box and strip are cleared. The flag is
            // then reset.
            AbortFlag = true;
            while (backgroundWorker1.IsBusy)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();

            }
            AbortFlag = false;

            // When the preview is still rendering, the whole setup is skipped, but the label and
            // cache entry at the end are still updated.
            if (!PreViewPanel.BGWorking)
            {
                PreViewPanel.Cursor = Cursors.WaitCursor;
                PdfOutputFolder = OutputFolder;
                // Switches the preview back to the pan tool, as a click on the pan button would.
                PanButton_Click(this, new EventArgs());
                PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
                ScreenSizeFitButton.Enabled = false;
                HorizontalFitButton.Enabled = true;

                // When the working copy does not exist, both workers are cancelled with AbortFlag
                // set, so a completion shows the empty state.
                if (File.Exists(inpfile))
                {
                    fol_preview.PdfViewData.Instance.PdfFileName = inpfile;
                    fol_preview.PdfViewData.Instance.PdfViewName = FileName.ViewName;
                    fol_preview.PdfViewData.Instance.PageNo = 1;

                    // Worker 1 renders PdfViewData.PageNo, set to 1 just above, while this thread
                    // reads the page count.
                    if (!backgroundWorker1.IsBusy)
                    {
                        PreViewPanel.Cursor = Cursors.WaitCursor;
                        Application.DoEvents();
                        backgroundWorker1.RunWorkerAsync();

                        int PageNum = 0;
                        // The count is read again after any failure except PDFtoBMPException.
                        // A failed ReadInfo raises PDFtoBMPException, which ends loading. A
                        // count that was read is used, even if it is zero (a damaged PDF).
                        while (PageNum == 0)
                        {
                            try
                            {
                                if (System.IO.Path.GetExtension(FileName.FileName).ToLower() == ".pdf")
                                {
                                    // Info is read for page 1 of the source file with empty
                                    // passwords. Pages gives the document's page count.
                                    PdfInfo info = new PdfInfo();
                                    info.OwnerPassword = "";
                                    info.UserPassword = "";
                                    info.XpdfPath = XpdfPath;
                                    if (info.ReadInfo(FileName.FileName, 1))
                                    {
                                        PageNum = info.Pages;
                                        break;
                                    }
                                    else
                                    {
                                        throw new PDFtoBitmap.PDFtoBMPException(DalroVik.Properties.Resources.msg_NoFile + FileName.FileName);
                                    }
                                }
                                else
                                {
                                    PageNum = tiffPageCount;
                                    break;
                                }

                            }
                            catch (PDFtoBitmap.PDFtoBMPException)
                            {
                                throw;
                            }
                            catch
                            {
                            }
                        }
                        // PageBoxFlag is false while the box is refilled, so
                        // PageBox1_SelectedIndexChanged ignores the changes made here. It is set
                        // back to true once the box holds "1" to "N".
                        fol_preview.PdfViewData.Instance.PageNum = PageNum;
                        PageBoxFlag = false;
                        PageBox1.Items.Clear();
                        // Items are "1" to PageNum, so a zero count leaves the box empty and the
                        // label shows "/0".
                        for (int i = 1; i <= PageNum; i++)
                        {
                            PageBox1.Items.Add(i.ToString());
                        }
                        PageBox1.Text = "1";
                        CnangeButtonStatus();
                        MaxPageLabel.Text = "/" + PageNum.ToString();
                        PageBoxFlag = true;
                        // With one page, the thumbnail pane is closed if it is open. With more
                        // than one, it is opened if it is closed. With zero pages, it is left as
                        // it is.
                        if (PageNum == 1)
                        {
                            if (splitContainer1.Panel1Collapsed == false)
                            {
                                ThumbOpenButton_Click(this, new EventArgs());
                            }
                        }
                        else if (PageNum > 1)
                        {
                            if (splitContainer1.Panel1Collapsed == true)
                            {
                                ThumbOpenButton_Click(this, new EventArgs());

                            }
                        }
                    }

                    // Thumbnail generation is started later, in
                    // backgroundWorker1_RunWorkerCompleted, which sets ThumbFlag to true.
                    ThumbFlag = false;
                }
                else
                {
                    AbortFlag = true;
                    backgroundWorker1.CancelAsync();
                    backgroundWorker2.CancelAsync();
                }
            }

            if (ViewNameLabel != null)
            {
                ViewNameLabel.Text = FileName.ViewName;
            }

            //キャッシュに追加
            try
            {
                // If the cache rejects an existing key, the empty catch absorbs it, so the entry
                // recorded first is kept.
                PDFCache.Add(FileName.FileName, inpfile);
            }
            catch
            {
            }


            PreViewPanel.Focus();
        }


        /// <summary>
        /// Renders the page chosen in the page box, then refreshes the photo or balloon tab for
        /// that page.
        /// </summary>
        private void PageBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PageBoxFlag)
            {
                // The text is one of the numbers the box was filled with. The page is stored in
                // PdfViewData, which the render worker reads.
                fol_preview.PdfViewData.Instance.PageNo = int.Parse(PageBox1.Text);
                thumbnailPanel.SelectedIndex = fol_preview.PdfViewData.Instance.PageNo;

                thumbnailPanel.RePaint();
                // If the worker is still busy, the page is kept in NextPage, and the completion
                // handler starts a new render of PdfViewData.PageNo. Because PageNo has already
                // been updated, the last selection is the one rendered.
                backgroundWorker1.CancelAsync();

                PreViewPanel.BGImage.Dispose();
                PreViewPanel.BGImage = new Bitmap(1, 1);
                PreViewPanel.PageNo = fol_preview.PdfViewData.Instance.PageNo;
                // A newly chosen page always starts unrotated and fitted to the screen.
                PreViewPanel.Rotate = 0;
                PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
                HorizontalFitButton.Enabled = true;
                ScreenSizeFitButton.Enabled = false;
                PreViewPanel.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                if (!backgroundWorker1.IsBusy)
                {
                    try
                    {
                        backgroundWorker1.RunWorkerAsync();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    NextPage = int.Parse(PageBox1.Text);
                }
                CnangeButtonStatus();
                // Tab 1 shows photo thumbnails and tab 2 shows balloons. SelectedIndex + 1 gives
                // the 1-based page, so index 2 is page 3.
                if (tabControlThumb.SelectedIndex == 1)
                {
                    _photoControl.ShowThumbnail(PageBox1.SelectedIndex + 1);
                }
                if(tabControlThumb.SelectedIndex == 2)
                {
                    ShowBalloon(PageBox1.SelectedIndex + 1);
                }
            }
            PreViewPanel.Focus();

        }

        /// <summary>
        /// Simple view: shows only page 1 of a file as a small bitmap, with no toolbar, thumbnail
        /// strip or worker render. Returns false when the copy fails or the conversion raises
        /// PDFtoBMPException, and true otherwise.
        /// </summary>
        public bool PdfLoadThumbnail(string FileName, string OutputFolder, int Width)
        {
            ThumbnailMode = true;
            fol_preview.PdfViewData.Instance.PdfFileName = FileName;

            PreViewPanel.BGImage.Dispose();
            // The old bitmap is disposed and replaced by a 1 x 2 placeholder until page 1 is
            // loaded.
            PreViewPanel.BGImage = new Bitmap(1, 2);
            // 簡易表示は1ページ目の画像のみ。前に全画面で開いた書類の注記とページは持ち越さない
            PreViewPanel.xmlDocument = null;
            PreViewPanel.PageNo = 1;
            PreViewPanel.ReDraw();

            ScreenAllFlag = false;
            ToolBarPanel.Visible = false;

            SetScreenAll(false);

            PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
            thumbnailPanel.Cursor = Cursors.WaitCursor;

            string inFileName;
            inFileName = ChangeInPdfName(FileName);

            // An entry whose bitmap file no longer exists is dropped, so the check that follows
            // converts the page again.
            if (ThumbCache[FileName] != null)
            {
                if (File.Exists((string)ThumbCache[FileName]) == false)
                {
                    ThumbCache.Remove(FileName);
                }
            }

            // A cache hit loads the stored bitmap directly, with no copy or conversion.
            if (ThumbCache[FileName] != null)
            {
                PreViewPanel.LoadBMP((string)ThumbCache[FileName]);
                PreViewPanel.ReDraw();
                PreViewPanel.Cursor = Cursors.Default;
            }
            else
            {
                // A failed copy returns false before any worker or panel state is changed.
                if (!ForceCopy(FileName, inFileName)) return false;
                PreViewPanel.Top = 0;
                PreViewPanel.Height = splitContainer1.Panel2.Height;
                PreViewPanel.Cursor = Cursors.Default;
                PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
                backgroundWorker2.CancelAsync();
                thumbnailPanel.Clear();

                backgroundWorker1.CancelAsync();
                // Waits for any full-view render to end, pumping messages as in PdfLoadInnner,
                // before AbortFlag is reset.
                while (backgroundWorker1.IsBusy)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
                AbortFlag = false;
                // The thumbnail pane is collapsed, since the simple view shows only the first
                // page.
                splitContainer1.Panel1Collapsed = true;

                if (!PreViewPanel.BGWorking)
                {
                    PreViewPanel.Cursor = Cursors.WaitCursor;
                    PdfOutputFolder = OutputFolder;
                    PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
                    ScreenSizeFitButton.Enabled = false;
                    HorizontalFitButton.Enabled = false;
                    while (backgroundWorker1.IsBusy)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }

                    List<string> ImgFile = new List<string>();
                    if (File.Exists(inFileName))
                    {
                        // The loop repeats until a bitmap path is obtained. A conversion error
                        // (a damaged PDF) ends the load with false, as a failed copy does; other
                        // errors are ignored and retried.
                        while (ImgFile.Count == 0)
                        {
                            try
                            {
                                string tmp = "";
                                try
                                {
                                    // A lookup failure leaves tmp empty, which skips both
                                    // branches, and the loop tries again.
                                    tmp = (string)ThumbCache[inFileName];
                                }
                                catch
                                {
                                }
                                if (tmp == null)
                                {
                                    // Page 1 of the working copy is converted at width 380 into a
                                    // PageThumb folder under the output folder.
                                    ImgFile = PDFtoBMP.PDFtoBMPFile(inFileName, 1, System.IO.Path.Combine(PdfOutputFolder, "PageThumb"), 380, PpmColorMode.pcmColor, System.IO.Path.Combine(TempFolderName, "PageThumb"), XpdfPath, false);
                                    try
                                    {
                                        // The recorded path assumes the converter names page 1's
                                        // output after the working copy, so "abc.pdf" gives
                                        // PageThumb\abc-1.bmp.
                                        ThumbCache.Add(FileName, System.IO.Path.Combine(PdfOutputFolder, "PageThumb\\" + System.IO.Path.GetFileNameWithoutExtension(inFileName) + "-1.bmp"));
                                    }
                                    catch
                                    { }
                                }
                                else
                                {
                                    ImgFile.Add(tmp);
                                }
                            }
                            catch (PDFtoBitmap.PDFtoBMPException)
                            {
                                return false;
                            }
                            catch
                            {
                            }
                        }

                        // The first path returned is taken as page 1's bitmap.
                        PreViewPanel.LoadBMP(ImgFile[0]);

                        PreViewPanel.Cursor = Cursors.Default;
                    }
                }
            }
            // These are set even when the working copy is missing and nothing was loaded. The
            // preview then shows the placeholder.
            PreViewPanel.ViewOn = true;
            PreViewPanel.PdfRasterLoaded = true;
            ReDraw();

            return true;
        }
        /// <summary>
        /// Runs the control's initialisation when it first loads.
        /// </summary>
        private void PdfView_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void PdfView_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on a worker thread. Renders PdfViewData.PageNo of the working copy into the
        /// preview, or reuses a cached bitmap for that page.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Waits for any render already running in the preview panel, polling every 100 ms.
            while (PreViewPanel.BGWorking == true)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }

            if (PreViewPanel.BGWorking == false)
            {
                BackgroundWorker bgWorker = sender as BackgroundWorker;
                try
                {
                    // The cache key is the working file name, a hyphen and the page, so page 3 of
                    // "abc.pdf" is "abc.pdf-3".
                    string InFileName = fol_preview.PdfViewData.Instance.PdfFileName + "-" + fol_preview.PdfViewData.Instance.PageNo.ToString();

                    // An entry whose bitmap file was deleted is removed, so the page is rendered
                    // again.
                    if (PageCache[InFileName] != null)
                    {
                        if (File.Exists((string)PageCache[InFileName]) == false)
                        {
                            PageCache.Remove(InFileName);
                        }
                    }

                    if (PageCache[InFileName] == null)
                    {
                        if (System.IO.Path.GetExtension(fol_preview.PdfViewData.Instance.PdfFileName).ToLower() == ".pdf")
                        {
                            // The progress report sets the wait cursor on the UI thread. Returning
                            // on cancellation without setting e.Cancel leaves e.Cancelled false in
                            // the completion handler.
                            backgroundWorker1.ReportProgress(1);
                            if (backgroundWorker1.CancellationPending) return;
                            // Renders the page at MaximumWidth into the output folder. The
                            // resulting bitmap path is cached only if no cancellation came during
                            // the render.
                            PreViewPanel.LoadPDF(fol_preview.PdfViewData.Instance.PdfFileName, fol_preview.PdfViewData.Instance.PageNo, PdfOutputFolder, MaximumWidth, System.IO.Path.Combine(TempFolderName, "PreView"), XpdfPath);
                            try
                            {
                                if (!backgroundWorker1.CancellationPending)
                                {
                                    // If the cache rejects an existing key, the catch absorbs it,
                                    // and the progress window is then left open.
                                    PageCache.Add(InFileName, PreViewPanel.NowBitmap);
                                    Utility.ProgressDialogWithCancel pDialog = Utility.ProgressDialogWithCancel.Instance;
                                    pDialog.ProgressValue = 100;
                                    pDialog.Close();
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // The non-PDF path passes only the file name, with no page number, and
                            // is never cached.
                            PreViewPanel.LoadTIFF(fol_preview.PdfViewData.Instance.PdfFileName);
                            Utility.ProgressDialogWithCancel pDialog = Utility.ProgressDialogWithCancel.Instance;
                            pDialog.ProgressValue = 100;
                            pDialog.Close();
                        }
                    }
                    else
                    {
                        if (System.IO.Path.GetExtension(fol_preview.PdfViewData.Instance.PdfFileName).ToLower() == ".pdf")
                        {
                            // Cache hit: the stored bitmap is loaded without converting the page
                            // again.
                            PreViewPanel.LoadBMP((string)PageCache[InFileName]);
                            Utility.ProgressDialogWithCancel pDialog = Utility.ProgressDialogWithCancel.Instance;
                            pDialog.ProgressValue = 100;
                            pDialog.Close();
                        }
                        else
                        {
                            PreViewPanel.LoadTIFF(fol_preview.PdfViewData.Instance.PdfFileName);

                            Utility.ProgressDialogWithCancel pDialog = Utility.ProgressDialogWithCancel.Instance;
                            pDialog.ProgressValue = 100;
                            pDialog.Close();
                        }
                    }


                    // Set only when loading ended without an exception.
                    PreViewPanel.PdfRasterLoaded = true;
                }
                catch (PDFtoBitmap.PDFtoBMPException me)
                {
                    // A conversion failure cancels the worker, and the exception is not passed on
                    // to the completion handler. The progress window closes as after a render.
                    String userMessage = me.Message;
                    bgWorker.CancelAsync();
                    Utility.ProgressDialogWithCancel.Instance.Close();
                }

            }
        }

        /// <summary>
        /// Runs on the UI thread after each render. Restores the cursor, clears the view after an
        /// abort, starts a queued page and starts thumbnails once per file.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Resets the converter's busy flag after every render, whether it succeeded, failed or
            // was cancelled.
            PDFtoBMP.IsBusy = false;

            // A normal end redraws the page and shows its zoom. After an abort the preview, page
            // box and strip are cleared, and the pan tool is selected again.
            if (AbortFlag == false)
            {
                PreViewPanel.BGWorking = false;
                PreViewPanel.ReDraw();
                ZoomComboBox.Text = PreViewPanel.GetZoomSize();
                if (PreViewPanel.Pan == false)
                {
                    PreViewPanel.Cursor = Cursors.Cross;
                }
                else
                {
                    PreViewPanel.Cursor = Cursors.Hand;
                }
            }
            else
            {
                if (PreViewPanel.Pan == false)
                {
                    PreViewPanel.Cursor = Cursors.Cross;
                }
                else
                {
                    PreViewPanel.Cursor = Cursors.Hand;
                }
                PreViewPanel.BGImage.Dispose();
                PreViewPanel.BGImage = new Bitmap(1, 1);
                PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
                PreViewPanel.ReDraw();
                PageBox1.Items.Clear();
                thumbnailPanel.Clear();
                PanRadioButton.Checked = true;
                AbortFlag = false;
            }

            // PreViewAbortFlag asks for the preview to be emptied once, and is then reset.
            if (PreViewAbortFlag == true)
            {
                PreViewPanel.BGImage.Dispose();
                PreViewPanel.BGImage = new Bitmap(1, 1);
                PreViewPanel.ReDraw();
                PreViewAbortFlag = false;
            }

            // A page queued while the worker was busy is rendered now. NextPage is reset to -1
            // only when that render is started.
            if (NextPage != -1)
            {
                if (!backgroundWorker1.IsBusy)
                {
                    PreViewPanel.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    try
                    {
                        backgroundWorker1.RunWorkerAsync();
                    }
                    catch { }
                    NextPage = -1;
                }
            }
            // A render that returned early on cancellation still reports Cancelled as false and
            // takes this branch.
            if (e.Cancelled == false)
            {
                // Thumbnails are built once per file, after the first page has rendered and only
                // while the strip is still empty, so they do not compete with the first preview
                // render. The page sizes of the last file are cleared with the strip.
                if (ThumbnailMode == false && thumbnailPanel.Count() == 0)
                {
                    thumbnailPanel.Cursor = Cursors.WaitCursor;
                    ThumbFlag = true;
                    backgroundWorker2.CancelAsync();
                    while (backgroundWorker2.IsBusy)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    thumbnailPanel.Clear();
                    // Page sizes are collected again in page order by backgroundWorker2, so the
                    // sizes from the last file are dropped here.
                    PreViewPanel.PageSize.Clear();
                    if (!backgroundWorker2.IsBusy)
                    {
                        Application.DoEvents();
                        try
                        {
                            backgroundWorker2.RunWorkerAsync();
                        }
                        catch { }
                    }
                }


                // The file buttons follow the position in the list. With 3 files, index 0 disables
                // Previous and enables Next, and index 2 does the reverse. With 1 file both are
                // disabled.
                if (ScreenAllFlag)
                {
                    if (PdfFileListIndex == this.PdfFileList.Count - 1)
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
                    if (PdfFileListIndex < this.PdfFileList.Count - 1)
                    {
                        NextFileButton.Enabled = true;
                    }
                }
            }

            // The flag is reset in every case, so the next load starts without an abort.
            AbortFlag = false;
            PreViewPanel.Focus();
        }

        /// <summary>
        /// Worker 1 reports progress just before it converts a page, so the wait cursor shows
        /// during the conversion.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PreViewPanel.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// The text is a percentage, so "150" zooms to 1.5 in free layout. When WheelFlag is set,
        /// the zoom is not applied and the flag is cleared.
        /// </summary>
        private void ZoomComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!WheelFlag)
            {
                PreViewPanel.PdfLayout = PreView.LayoutType.Free;
                PreViewPanel.Zooming(double.Parse(ZoomComboBox.Text) / 100);
                PreViewPanel.Focus();
            }
            WheelFlag = false;
            PreViewPanel.Focus();
        }



        /// <summary>
        /// Switches the thumbnail strip between vertical and horizontal, and resets the scroll
        /// offset of the axis being left, so the strip starts at its beginning.
        /// </summary>
        private void ChangeOrientationButton_Click(object sender, EventArgs e)
        {
            if (_Orientation == PageLayoutType.Vertical)
            {
                SetOrientation(PageLayoutType.Horizontal);
                thumbnailPanel.MaVScrollBar.Value = 0;
                thumbnailPanel.ry = 0;
                thumbnailPanel.ViewOrientation = PageThumbnailPanel.ItemOrientation.Horizontal;
                thumbnailPanel.RePaint();
            }
            else
            {
                SetOrientation(PageLayoutType.Vertical);
                thumbnailPanel.MaHScrollBar.Value = 0;
                // Only the vertical branch sets scroll-bar visibility here.
                thumbnailPanel.MaVScrollBar.Visible = true;
                thumbnailPanel.MaHScrollBar.Visible = false;
                thumbnailPanel.rx = 0;
                thumbnailPanel.ViewOrientation = PageThumbnailPanel.ItemOrientation.Vertical;
                thumbnailPanel.RePaint();
            }
        }

        /// <summary>
        /// Runs on a worker thread. Makes one 380-pixel thumbnail per page, adds it to the strip
        /// and records each PDF page's size in PreViewPanel.PageSize.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            //サムネイル表示

            if (String.IsNullOrEmpty(fol_preview.PdfViewData.Instance.PdfFileName))
            {
                e.Cancel = true;
                return;
            }
            if (backgroundWorker2.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            int PageNum = -1;
            if (System.IO.Path.GetExtension(fol_preview.PdfViewData.Instance.PdfFileName).ToLower() == ".pdf")
            {

                // Painting is held off while thumbnails are added. Only a completion that is not
                // cancelled sets NotPaint back to false.
                thumbnailPanel.NotPaint = true;
                PdfInfo info = new PdfInfo();
                info.OwnerPassword = "";
                info.UserPassword = "";
                info.XpdfPath = XpdfPath;
                // An unreadable PDF sets AbortFlag and throws, so the completion handler receives
                // the error with Cancelled false and clears the strip and sizes.
                if (!info.ReadInfo(fol_preview.PdfViewData.Instance.PdfFileName, 1))
                {
                    AbortFlag = true;
                    throw new PDFtoBitmap.PDFtoBMPException(DalroVik.Properties.Resources.msg_PdfInfoCanotRead + fol_preview.PdfViewData.Instance.PdfFileName);
                }
                try
                {
                    // If Pages throws, PageNum stays -1 and no page is processed.
                    PageNum = info.Pages;
                }
                catch
                {
                }
            }
            else
            {
                using (FileStream fs = new FileStream(fol_preview.PdfViewData.Instance.PdfFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (Image mimage = Image.FromStream(fs))
                {
                    Bitmap mbitmap = (Bitmap)mimage; // the image itself: a copy keeps only the first frame
                    FrameDimension m_dimension = new FrameDimension(mbitmap.FrameDimensionsList[0]);
                    PageNum = mbitmap.GetFrameCount(m_dimension);
                    mbitmap.Dispose();
                }
            }

            for (int i = 1; i <= PageNum; i++)
            {
                List<string> ImgFile = new List<string>();
                if (backgroundWorker2.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // The cache key is the working file name, a hyphen and the page, as for the
                // preview cache.
                string infilename = fol_preview.PdfViewData.Instance.PdfFileName + "-" + i.ToString();
                if (PageThumbCache[infilename] != null)
                {
                    if (File.Exists((string)PageThumbCache[infilename]) == false)
                    {
                        PageThumbCache.Remove(infilename);
                    }
                }

                // CreateDirectory does nothing when the folder already exists, so calling it for
                // each page is harmless.
                string thumbfolder = System.IO.Path.Combine(PdfOutputFolder, "Thumb");
                System.IO.Directory.CreateDirectory(thumbfolder);
                // The thumbnail file is named after the working copy and the page, so page 3 of
                // "abc.pdf" is Thumb\abc-3.bmp.
                string fname = Path.GetFileNameWithoutExtension(fol_preview.PdfViewData.Instance.PdfFileName) + "-" + i.ToString() + ".bmp";
                fname = Path.Combine(thumbfolder, fname);

                // A page is made again when it is not cached or its bitmap file is missing.
                if (PageThumbCache[infilename] == null || !File.Exists(fname))
                {
                    try
                    {
                        // Cancellation also sets the converter's interrupt and leaves the loop
                        // with e.Cancel set.
                        if (backgroundWorker2.CancellationPending)
                        {
                            PDFtoBMP.SetInterrupt(true);
                            e.Cancel = true;
                            break;
                        }

                        // Waits for any preview render to end first, so thumbnail conversion never
                        // runs alongside the page the user is viewing.
                        while (backgroundWorker1.IsBusy)
                        {
                            System.Threading.Thread.Sleep(100);
                            Application.DoEvents();
                        }


                        try
                        {


                            if (System.IO.Path.GetExtension(fol_preview.PdfViewData.Instance.PdfFileName).Trim().ToLower() == ".pdf")
                            {
                                PdfInfo info = new PdfInfo();
                                info.XpdfPath = XpdfPath;

                                info.Width = 0;
                                // Page info is read for the page's size. A read that gives no
                                // positive width (a damaged page) fails the page, as a failed render
                                // does. Each page's size is added to PageSize in page order, as its
                                // thumbnail is to the strip.
                                while (info.Width <= 0)
                                {
                                    info.ReadInfo(fol_preview.PdfViewData.Instance.PdfFileName, i);
                                    if (info.Width > 0)
                                    {
                                        PreViewPanel.PageSize.Add(new SizeF(Convert.ToSingle(info.Width), Convert.ToSingle(info.Height)));
                                    }
                                    else
                                    {
                                        throw new PDFtoBitmap.PDFtoBMPException(DalroVik.Properties.Resources.msg_PdfInfoCanotRead + fol_preview.PdfViewData.Instance.PdfFileName);
                                    }
                                }

                                // The page is converted at width 380 into the Thumb folder, using
                                // its own temp subfolder.
                                ImgFile = PDFtoBMP.PDFtoBMPFile(fol_preview.PdfViewData.Instance.PdfFileName, i, System.IO.Path.Combine(PdfOutputFolder, "Thumb"), 380, PpmColorMode.pcmColor, System.IO.Path.Combine(TempFolderName, "Thumb"), XpdfPath, false);
                            }
                            else
                            {
                                using (FileStream fs = new FileStream(fol_preview.PdfViewData.Instance.PdfFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                using (Image mimage = Image.FromStream(fs))
                                {
                                    Bitmap mbitmap = (Bitmap)mimage; // the image itself: a copy keeps only the first frame
                                    FrameDimension m_dimension = new FrameDimension(mbitmap.FrameDimensionsList[0]);
                                    mbitmap.GetFrameCount(m_dimension);
                                    // Frames are 0-based, so page i is frame i - 1.
                                    mbitmap.SelectActiveFrame(m_dimension, i - 1);
                                    int width;
                                    int height;
                                    // The longer side becomes 380 and the shorter keeps the ratio.
                                    // A 1000 x 500 frame gives height = 380 and width = 190, and
                                    // GetThumbnailImage(height, width) makes it 380 wide and 190
                                    // tall. A 500 x 1000 frame gives 190 wide and 380 tall.
                                    if (mbitmap.Width > mbitmap.Height)
                                    {
                                        height = 380;
                                        width = (380 * mbitmap.Height) / mbitmap.Width;
                                    }
                                    else
                                    {
                                        height = (380 * mbitmap.Width) / mbitmap.Height;
                                        width = 380;
                                    }
                                    // The abort callback always returns false, so the thumbnail is
                                    // never cut short.
                                    Image thumbnail = mbitmap.GetThumbnailImage(height, width, new Image.GetThumbnailImageAbort(delegate () { return false; }), IntPtr.Zero);
                                    // Saved through a stream, as the bitmaps are read, so the backslash path opens under Mono too.
                                    using (FileStream thumbStream = new FileStream(fname, FileMode.Create, FileAccess.Write))
                                    {
                                        thumbnail.Save(thumbStream, ImageFormat.Bmp);
                                    }
                                    thumbnail.Dispose();
                                    ImgFile.Clear();
                                    ImgFile.Add(fname);
                                }
                            }
                        }
                        catch
                        {
                        }

                        // If the page failed above, ImgFile is empty and ImgFile[0] throws here.
                        // The catch absorbs it, so nothing is cached and the page gets no
                        // thumbnail.
                        try
                        {

                            PageThumbCache.Add(infilename, ImgFile[0]);

                        }
                        catch
                        {
                        }
                    }
                    catch
                    {

                        // A white 180 x 180 bitmap, saved as __dummy.bmp, stands in for the page
                        // when the steps above throw.
                        Bitmap bm = new Bitmap(180, 180);
                        Graphics g = Graphics.FromImage(bm);
                        Brush br = new SolidBrush(Color.White);

                        g.FillRectangle(br, new Rectangle(0, 0, 180, 180));
                        try
                        {
                            bm.Save(PdfOutputFolder + "Thumb\\__dummy.bmp", ImageFormat.Bmp);
                            bm.Dispose();

                            ImgFile.Add(PdfOutputFolder + "Thumb\\__dummy.bmp");
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // A cached page's size is read too, so the page keeps its place in PageSize.
                    if (System.IO.Path.GetExtension(fol_preview.PdfViewData.Instance.PdfFileName).Trim().ToLower() == ".pdf")
                    {
                        PdfInfo info = new PdfInfo();
                        info.XpdfPath = XpdfPath;
                        // The read result is not checked, and whatever width and height the info
                        // holds are recorded.
                        info.ReadInfo(fol_preview.PdfViewData.Instance.PdfFileName, i);
                        PreViewPanel.PageSize.Add(new SizeF(Convert.ToSingle(info.Width), Convert.ToSingle(info.Height)));
                    }
                    ImgFile.Add((string)PageThumbCache[infilename]);
                }

                // Only a page with a path adds an image, so the strip gets one image for each page
                // that has a path, in page order.
                if (ImgFile.Count > 0)
                {
                    // Read through a stream, as PreView does, so the converter's backslash path opens under Mono too.
                    using (FileStream bitmapStream = new FileStream(ImgFile[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        thumbnailPanel.AddImage(new Bitmap(bitmapStream));
                    }
                }

                ImgFile.Clear();

                // The strip is repainted through ProgressChanged at most once every two seconds.
                // LastTime keeps the time of the last report.
                if (DateTime.Now - LastTime > System.TimeSpan.FromSeconds(2))
                {
                    backgroundWorker2.ReportProgress(1);
                    LastTime = DateTime.Now;
                }
            }

        }

        /// <summary>
        /// Runs on the UI thread. A cancelled run returns at once. Otherwise painting is enabled
        /// again, and after an abort the strip and page sizes are cleared.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }
            thumbnailPanel.NotPaint = false;
            PDFtoBMP.IsBusy = false;
            thumbnailPanel.RePaint();

            if (!AbortFlag)
            {
                try
                {
                    thumbnailPanel.RePaint();
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    thumbnailPanel.Clear();
                    PreViewPanel.PageSize.Clear();
                    thumbnailPanel.RePaint();
                }
                catch
                {
                }
            }
            thumbnailPanel.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Repaints the thumbnails added so far, while the worker is still running.
        /// </summary>
        private void backgroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (backgroundWorker2.IsBusy)
                thumbnailPanel.RePaint();
        }
    }
}
