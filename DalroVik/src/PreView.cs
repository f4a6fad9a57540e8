/*
 * Shows one raster page (a PDF page rendered to a bitmap file, a BMP, one TIFF frame or a JPEG)
 * scaled by ZoomSize at offset rx, ry, and overlays annotation blocks from a BelvoZo page on top
 * of it. The load methods replace BGImage and recompute zoom and offset for the current layout;
 * Paint, Resize, ReDraw, the zoom methods and mouse panning adjust rx, ry and ZoomSize and then
 * call DrawPdfImage. DrawPdfImage composes everything into an off-screen bitmap, copies it to the
 * control, syncs the private scroll bars and reports the drawn geometry to PdfViewData. The
 * overlay paint methods store the page they drew in xmlPage, and mouse hit tests read it, so hits
 * match the last paint. Mouse handlers pan, zoom to a dragged rectangle, or pick the smallest
 * annotation under the pointer and raise the matching click event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalroVik.fol_preview;
using BelvoZo;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Utility;

public class PreView : Panel
{

	/// <summary>
	/// Static, so it is shared by every PreView instance; it stops ReDraw from re-entering while a
	/// redraw is in progress.
	/// </summary>
	private static bool Redrawing = false;
	private static DateTime lasttime = DateTime.Now;
	/// <summary>
	/// Path of the last loaded PDF, TIFF or JPEG; LoadTIFF reopens the file from this path.
	/// </summary>
	private string _fileName = null;
	/// <summary>
	/// Copied into CanvasRotate of the overlay page on each overlay paint; Rotate90 and Rotate270
	/// turn the bitmap itself and leave this value unchanged.
	/// </summary>
	public int Rotate;
	public bool Pan;
	/// <summary>
	/// Client-pixel position of the image's top-left corner; negative when scrolled, and the scroll
	/// bars show -rx and -ry.
	/// </summary>
	public int rx;
	public int ry;
	/// <summary>
	/// ExtendPaint and LayerPaint use it directly as an index into PdfPages, while LoadTIFF selects
	/// frame PageNo - 1.
	/// </summary>
	public int PageNo = 0;
	/// <summary>
	/// Drag rectangle in client pixels, kept with non-negative width and height by RectSize.
	/// </summary>
	public Rectangle sRect = new Rectangle();
	/// <summary>
	/// True while an image is loaded, rotated or stepped through the zoom levels.
	/// </summary>
	public bool BGWorking;
	public bool InCursor = false;
	public bool InScrollHBarCursor = false;
	public bool InScrollVBarCursor = false;
	/// <summary>
	/// When true, DrawPdfImage also overlays the blocks of Photo, using the JPEG resolution read by
	/// LoatJpeg.
	/// </summary>
	public bool JpegXmlViewFlag = false;
	/// <summary>
	/// Resolution read from the JPEG's resolution tags; 0 when a tag is absent, in which case
	/// overlays treat one pixel as one point.
	/// </summary>
	private int jpegDpiX;
	private int jpegDpiY;
	public BelvoZo.BelvoZoDocument xmlDocument;
	/// <summary>
	/// Source of the block list for JPEG overlays; it must be set before drawing with
	/// JpegXmlViewFlag on.
	/// </summary>
	public BelvoZo.PhotoImage Photo = null;
	/// <summary>
	/// Overlay page from the latest paint; every hit test reads its item lists and coordinate
	/// transforms.
	/// </summary>
	private BelvoZo.Page xmlPage;
	/// <summary>
	/// Gates drawing of the raster, the overlays and every hit test; ClearDraw resets it.
	/// </summary>
	public bool PdfRasterLoaded;
	private Cursor phtoCursor;
	private Cursor balloonCursor;
	/// <summary>
	/// Horizontal resolution of the loaded TIFF, used to turn raster pixels into points.
	/// </summary>
	private float tiffDPI;
	/// <summary>
	/// When true, the overlay paint methods derive page width and height in points from raster size
	/// and tiffDPI instead of keeping the page's own values.
	/// </summary>
	private bool isTiff;
	/// <summary>
	/// One-shot permission for DrawPdfImage to put a status message on screen; it is cleared as
	/// soon as the message is shown.
	/// </summary>
	public bool canDraw = false;
	public int FirstPinClickPosX;
	public int FirstPinClickPosY;
	public int MojiClickPosX;
	public int MojiClickPosY;
	public List<SizeF> PageSize = new List<SizeF>();
	/// <summary>
	/// Backing field of PdfLayout; a new view starts in ScreenFit.
	/// </summary>
	private LayoutType _pdfLayou = LayoutType.ScreenFit;

	/// <summary>
	/// How the view positions the image: Horizontal fits the width and keeps vertical panning,
	/// ScreenFit fits the whole image and centres it, Thumbnail centres at the current zoom, and
	/// Free keeps position and zoom as panned.
	/// </summary>
	public enum LayoutType
	{
		Horizontal = 0,
		ScreenFit = 1,
		Free = 2,
		Thumbnail = 3,
	}

	private void SetLayoutType(LayoutType value)
	{
		this._pdfLayou = value;
	}

	public LayoutType PdfLayout
	{
		get
		{
			return this._pdfLayou;
		}
		set
		{
			this.SetLayoutType(value);
		}
	}

	/// <summary>
	/// Zoom steps in percent for ZoomIn and ZoomOut; the stepping loops expect the values in
	/// ascending order.
	/// </summary>
	public List<double> ZoomRitu = new List<double>();
	/// <summary>
	/// Scale from bitmap pixels to client pixels; 1 means 100 %.
	/// </summary>
	public double ZoomSize = 1;
	/// <summary>
	/// old_x, old_y and old_z hold the arguments of the last full DrawPdfImage; a call with the
	/// same values is skipped unless old_f forces it.
	/// </summary>
	private int old_x;
	private int old_y;
	private double old_z;
	/// <summary>
	/// Forces the next DrawPdfImage to draw even when position and zoom are unchanged; loaders and
	/// a change of ExtendViewFlag set it.
	/// </summary>
	private bool old_f;
	// Paint イベントの描画先（DrawToBitmap ではビットマップ）。null のときは画面に直接描く
	private Graphics paintGraphics;
	/// <summary>
	/// Last seen value of ExtendViewFlag, compared in DrawPdfImage so toggling the overlay forces a
	/// redraw.
	/// </summary>
	private bool OldExtendFlag = false;
	/// <summary>
	/// sPos is the drag start (reset to the latest point after each pan step) and ePos the current
	/// drag point.
	/// </summary>
	private MouseEventArgs sPos = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
	private MouseEventArgs ePos = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
	private Point mp = new Point(0, 0);
	/// <summary>
	/// Starts as a 2x2 placeholder; DrawPdfImage reads 1-pixel-wide bitmaps of height 1 or 2 as
	/// status markers, and Paint and Resize ignore bitmaps of height 3 or less.
	/// </summary>
	public Bitmap BGImage = new Bitmap(2, 2);
	private HScrollBar MaHScrollBar = new HScrollBar();
	private VScrollBar MaVScrollBar = new VScrollBar();
	/// <summary>
	/// Cleared while DrawPdfImage rewrites scroll bar ranges and values, so the ValueChanged
	/// handlers do not redraw in response.
	/// </summary>
	private bool ScrollFlag = true;

	public event PhotoClickEventHandler PhotoRectClick;
	public event BalloonClickEventHandler BalloonRectClick;
	public event FirstPinClickEventHandler FirstPinRectClick;
	public event MojiClickEventHandler MojiRectClick;
	public event MemoLineLineEventHandler MemoLineLineClick;
	public event MemoLineArrowEventHandler MemoLineArrowClick;
	public event MemoShapeSquareEventHandler MemoShapeSquareClick;

	/// <summary>
	/// Path of the bitmap file LoadPDF displayed last.
	/// </summary>
	public string NowBitmap = "";
	/// <summary>
	/// Enables the document overlay and annotation hit testing.
	/// </summary>
	public bool ExtendViewFlag = true;
	/// <summary>
	/// Passed to DrawAuthorFilter to choose which authors' annotations are drawn.
	/// </summary>
	public List<string> editFilter = new List<string>();

	/// <summary>
	/// DrawPdfImage(x, y, Zoom) does nothing while this is false; the constructor and ClearDraw set
	/// it false.
	/// </summary>
	public bool ViewOn
	{
		get;
		set;
	}

	/// <summary>
	/// Loads the photo and balloon cursors from embedded resources, wires the control and scroll
	/// bar events, and docks zero-range 14-pixel scroll bars on the bottom and right.
	/// </summary>
	public PreView()
	{
		using (MemoryStream ms = new MemoryStream(DalroVik.Properties.Resources.photo))
		{
			this.phtoCursor = new Cursor(ms);
		}
		using (MemoryStream ms = new MemoryStream(DalroVik.Properties.Resources.balloon))
		{
			this.balloonCursor = new Cursor(ms);
		}
		this.Paint += new PaintEventHandler(this.this_Paint);
		this.MouseDown += new MouseEventHandler(this.this_MouseDown);
		this.MouseMove += new MouseEventHandler(this.this_MouseMove);
		this.MouseUp += new MouseEventHandler(this.this_MouseUp);
		this.Resize += new EventHandler(this.this_Resize);
		this.MouseEnter += new EventHandler(this.this_MouseEnter);
		this.MouseLeave += new EventHandler(this.this_MouseLeave);
		this.MaHScrollBar.Parent = this;
		this.MaVScrollBar.Parent = this;
		this.MaHScrollBar.Dock = DockStyle.Bottom;
		this.MaVScrollBar.Dock = DockStyle.Right;
		this.MaHScrollBar.Height = 14;
		this.MaVScrollBar.Width = 14;
		this.MaHScrollBar.Maximum = 0;
		this.MaHScrollBar.Minimum = 0;
		this.MaVScrollBar.Maximum = 0;
		this.MaVScrollBar.Minimum = 0;
		this.MaHScrollBar.Value = 0;
		this.MaVScrollBar.Value = 0;
		this.MaHScrollBar.ValueChanged += new EventHandler(this.MaHScrollBar_ValueChanged);
		this.MaVScrollBar.ValueChanged += new EventHandler(this.MaVScrollBar_ValueChanged);
		this.MaVScrollBar.MouseEnter += new EventHandler(this.MaVScrollBar_MouseEnter);
		this.MaVScrollBar.MouseLeave += new EventHandler(this.MaVScrollBar_MouseLeave);
		this.MaHScrollBar.MouseEnter += new EventHandler(this.MaHScrollBar_MouseEnter);
		this.MaHScrollBar.MouseLeave += new EventHandler(this.MaHScrollBar_MouseLeave);
		this.MaHScrollBar.Cursor = Cursors.Default;
		this.MaVScrollBar.Cursor = Cursors.Default;
		this.ForeColor = Color.Gray;
		this.BackColor = Color.Gray;
		this.ViewOn = false;
	}

	/// <summary>
	/// Finalizer that releases the current bitmap and the zoom list, then forces a garbage
	/// collection; failures during release are ignored.
	/// </summary>
	~PreView()
	{
		try
		{
			this.BGImage.Dispose();
			this.ZoomRitu.Clear();
		}
		catch { }
		GC.Collect();
	}

	public void SetEnableScrollBar(bool enable)
	{
		if (!enable)
		{
			this.MaHScrollBar.Enabled = false;
			this.MaVScrollBar.Enabled = false;
		}
		else
		{
			this.MaHScrollBar.Enabled = true;
			this.MaVScrollBar.Enabled = true;
		}
	}

	public void ShowScrollBar(bool on)
	{
		this.MaHScrollBar.Visible = on;
		this.MaVScrollBar.Visible = on;
	}

	public bool IsHScrollBarVisible()
	{
		return this.MaHScrollBar.Visible;
	}

	public bool IsVScrollBarVisible()
	{
		return this.MaVScrollBar.Visible;
	}

	private void this_MouseEnter(object sender, EventArgs e)
	{
		this.InCursor = true;
	}

	private void this_MouseLeave(object sender, EventArgs e)
	{
		this.InCursor = false;
	}

	private void MaHScrollBar_MouseEnter(object sender, EventArgs e)
	{
		this.InScrollHBarCursor = true;
	}

	private void MaHScrollBar_MouseLeave(object sender, EventArgs e)
	{
		this.InScrollHBarCursor = false;
	}

	private void MaVScrollBar_MouseEnter(object sender, EventArgs e)
	{
		this.InScrollVBarCursor = true;
	}

	private void MaVScrollBar_MouseLeave(object sender, EventArgs e)
	{
		this.InScrollVBarCursor = false;
	}

	/// <summary>
	/// isTiff is decided from the extension before the existence check, so a missing file still
	/// changes it, and the method then returns without touching the image.
	/// </summary>
	public void LoadPDF(string FileName, int page, string OutFolder, int MaximumWidth, string TempFolder, string xPdfPath)
	{
		if (System.IO.Path.GetExtension(FileName).ToLower() == ".pdf")
		{
			isTiff = false;
		}
		else
		{
			isTiff = true;
		}
		if (!File.Exists(FileName))
		{
			return;
		}
		this._fileName = FileName;
		// The converter is called only for .pdf files at 96 dpi, limited to MaximumWidth; for
		// other extensions the list stays empty and BGImage is unchanged, yet PdfRasterLoaded is
		// still set.
		this.BGWorking = true;
		List<string> list;
		try
		{
			list = new List<string>();
			// Calls the converter once. Only the first file it returns is shown.
			if (list.Count == 0)
			{
				if (System.IO.Path.GetExtension(FileName).ToLower() == ".pdf")
				{
					list = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(FileName, page, OutFolder, 96.0, MaximumWidth, PPMReader.PpmColorMode.pcmColor, TempFolder, xPdfPath, false);
				}
				this.PdfRasterLoaded = true;
			}
		}
		catch (PDFtoBitmap.PDFtoBMPException pe)
		{
			// Converter failures reach the caller as the same PDFtoBMPException.
			throw pe;
		}
		// When the converter returns files, the previous bitmap is released and the first file
		// becomes both NowBitmap and BGImage.
		if (list.Count > 0)
		{
			this.NowBitmap = list[0];
			try
			{
				this.BGImage.Dispose();
			}
			catch
			{
			}
			// The file is read through a stream opened with ReadWrite sharing and copied into
			// memory, which the Bitmap keeps. The file stream is closed after the Bitmap is
			// constructed.
			using (FileStream bitmapStream = new FileStream(list[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				this.BGImage = ImageUtility.LoadInMemory(bitmapStream);
			}
		}
		this.BGWorking = false;
	}

	/// <summary>
	/// Loads a bitmap file into memory and fits it to the view; a missing file leaves a 2x2
	/// placeholder.
	/// </summary>
	public void LoadBMP(string FileName)
	{
		this.isTiff = false;
		if (File.Exists(FileName))
		{
			this.BGWorking = true;
			try
			{
				this.BGImage.Dispose();
			}
			catch
			{
			}
			using (FileStream bitmapStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				this.BGImage = ImageUtility.LoadInMemory(bitmapStream);
			}
			this.BGWorking = false;
			// Forces the next DrawPdfImage to draw even if position and zoom match the previous
			// call.
			old_f = true;
		}
		else
		{
			this.BGImage.Dispose();
			this.BGImage = new Bitmap(2, 2);
		}
		int sizewidth, sizeheight;
		if (this.PdfLayout == LayoutType.ScreenFit)
		{
			sizewidth = 0;
			sizeheight = 0;
			int bgimagewidth = 0;
			int bgimageheight = 0;
			try
			{
				sizewidth = (this.ClientSize.Width);
				sizeheight = (this.ClientSize.Height);
				bgimagewidth = (this.BGImage.Width);
				bgimageheight = (this.BGImage.Height);
			}
			catch
			{
			}
			// Compares aspect ratios to pick the fitting axis. Example: client 800x600 (1.33) and
			// image 1000x500 (2.0): width limits, so ZoomSize = 0.8, rx = (800 - 800) / 2 = 0 and
			// ry = (600 - 400) / 2 = 100.
			if ((double)sizewidth / sizeheight < (double)bgimagewidth / bgimageheight)
			{
				this.ZoomSize = (double)sizewidth / bgimagewidth;
				// The cast applies to the whole difference, so the halving is integer division and
				// odd margins round toward zero.
				this.rx = (int)(sizewidth - bgimagewidth * this.ZoomSize) / 2;
				this.ry = (int)(sizeheight - bgimageheight * this.ZoomSize) / 2;
			}
			else
			{
				this.ZoomSize = (double)sizeheight / bgimageheight;
				this.rx = (int)(sizewidth - bgimagewidth * this.ZoomSize) / 2;
				this.ry = (int)(sizeheight - bgimageheight * this.ZoomSize) / 2;
			}
		}
		else
		{
			// Layouts other than ScreenFit keep the current ZoomSize and only centre the image at
			// that scale.
			int sizewidth1 = 0;
			{
				int sizeheight1 = 0;
				{
					int bgimagewidth = 0;
					{
						int bgimageheight = 0;
						try
						{
							sizewidth1 = this.ClientSize.Width;
							sizeheight1 = this.ClientSize.Height;
							bgimagewidth = (this.BGImage.Width);
							bgimageheight = (this.BGImage.Height);
						}
						catch
						{
						}
						this.rx = (int)(sizewidth1 - bgimagewidth * this.ZoomSize) / 2;
						this.ry = (int)(sizeheight1 - bgimageheight * this.ZoomSize) / 2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies the given bitmap, so the caller keeps ownership of the one it passed, and then fits
	/// or centres it exactly as the file overload does.
	/// </summary>
	public void LoadBMP(Bitmap bmp)
	{
		this.BGImage = new Bitmap(bmp);
		int sizewidth, sizeheight;
		if (this.PdfLayout == LayoutType.ScreenFit)
		{
			sizewidth = 0;
			sizeheight = 0;
			int bgimagewidth = 0;
			int bgimageheight = 0;
			try
			{
				sizewidth = (this.ClientSize.Width);
				sizeheight = (this.ClientSize.Height);
				bgimagewidth = (this.BGImage.Width);
				bgimageheight = (this.BGImage.Height);
			}
			catch
			{
			}
			if ((double)sizewidth / sizeheight < (double)bgimagewidth / bgimageheight)
			{
				this.ZoomSize = (double)sizewidth / bgimagewidth;
				this.rx = (int)(sizewidth - bgimagewidth * this.ZoomSize) / 2;
				this.ry = (int)(sizeheight - bgimageheight * this.ZoomSize) / 2;
			}
			else
			{
				this.ZoomSize = (double)sizeheight / bgimageheight;
				this.rx = (int)(sizewidth - bgimagewidth * this.ZoomSize) / 2;
				this.ry = (int)(sizeheight - bgimageheight * this.ZoomSize) / 2;
			}
		}
		else
		{
			int sizewidth1 = 0;
			int sizeheight1 = 0;
			int bgimagewidth = 0;
			int bgimageheight = 0;
			try
			{
				sizewidth1 = (this.ClientSize.Width);
				sizeheight1 = (this.ClientSize.Height);
				bgimagewidth = (this.BGImage.Width);
				bgimageheight = (this.BGImage.Height);
			}
			catch
			{
			}
			this.rx = (int)(sizewidth1 - bgimagewidth * this.ZoomSize) / 2;
			this.ry = (int)(sizeheight1 - bgimageheight * this.ZoomSize) / 2;
		}
	}

	/// <summary>
	/// PageNo must hold the wanted 1-based page before this call; the whole file is read into
	/// memory before the frame is chosen.
	/// </summary>
	public void LoadTIFF(string FileName)
	{
		this.BGWorking = true;
		this._fileName = FileName;
		this.isTiff = true;
		using (FileStream bitmapStream = new FileStream(this._fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
		{
			this.BGImage.Dispose();
			this.BGImage = ImageUtility.LoadInMemory(bitmapStream);
			// PageNo is 1-based here, so frame PageNo - 1 is selected. The horizontal DPI is
			// recorded for converting pixels to points. A TIFF without resolution data reads as
			// 0 dpi under libgdiplus (GDI+ assumes 96), which would make the page size infinite.
			FrameDimension frameDimension = new FrameDimension(this.BGImage.FrameDimensionsList[0]);
			this.BGImage.SelectActiveFrame(frameDimension, PageNo - 1);
			this.tiffDPI = this.BGImage.HorizontalResolution > 0 ? this.BGImage.HorizontalResolution : 96;
		}
		this.PdfRasterLoaded = true;
		this.BGWorking = false;
	}

	/// <summary>
	/// Zoom as a percentage with one decimal, e.g. ZoomSize 0.8 gives "80.0".
	/// </summary>
	public string GetZoomSize()
	{
		return (this.ZoomSize * 100.0).ToString("F1");
	}

	/// <summary>
	/// Scroll changes are ignored in edit-only state. ReDraw recomputes rx in the ScreenFit,
	/// Thumbnail and Horizontal layouts, so the horizontal bar moves the image only in Free layout.
	/// </summary>
	private void MaHScrollBar_ValueChanged(object sender, EventArgs e)
	{
		if (PdfViewData.Instance.IsOnlyEditState())
		{
			return;
		}
		if (this.ScrollFlag)
		{
			try
			{
				this.rx = -this.MaHScrollBar.Value;
			}
			catch (ArgumentOutOfRangeException ae)
			{
				string msg = ae.Message;
			}
			this.ReDraw();
		}
	}

	/// <summary>
	/// ReDraw keeps ry only in Free and Horizontal layouts, so vertical scrolling has effect there
	/// and is recomputed away in ScreenFit and Thumbnail.
	/// </summary>
	private void MaVScrollBar_ValueChanged(object sender, EventArgs e)
	{
		if (PdfViewData.Instance.IsOnlyEditState())
		{
			return;
		}
		if (this.ScrollFlag)
		{
			try
			{
				this.ry = -this.MaVScrollBar.Value;
			}
			catch (ArgumentOutOfRangeException ae)
			{
				string msg = ae.Message;
			}
			this.ReDraw();
		}
	}
	/// <summary>
	/// Draws the image at 100 % centred in the client area, e.g. a 400x200 image in an 800x600 view
	/// at (200, 200); rx and ry are left unchanged.
	/// </summary>
	public void Centering()
	{
		int sitewidth = 0;
		int sitehieght = 0;
		int bgimageWidth = 0;
		int bgimageheight = 0;
		try
		{
			sitewidth = (this.ClientSize.Width);
			sitehieght = (this.ClientSize.Height);
			bgimageWidth = (this.BGImage.Width);
			bgimageheight = (this.BGImage.Height);
		}
		catch
		{
		}
		this.DrawPdfImage((sitewidth - bgimageWidth) / 2, (sitehieght - bgimageheight) / 2, 1);
	}


	/// <summary>
	/// Configures the document page for the current canvas and draws its annotations filtered by
	/// editFilter and showAdd. BaseX and BaseY are the negated image offset so page coordinates map
	/// onto the scrolled canvas.
	/// </summary>
	private void ExtendPaint(Graphics g, int x, int y, Size canvasSize, int rasterWidth, int rasterHeight, double zoom, int showAdd)
	{
		BelvoZo.Page xmlPage = xmlDocument.PdfPages[this.PageNo];
		xmlPage.BaseX = -x;
		xmlPage.BaseY = -y;
		xmlPage.CanvasRotate = Rotate;
		xmlPage.CanvasWidth = canvasSize.Width;
		xmlPage.CanvasHeight = canvasSize.Height;
		xmlPage.RasterWidth = rasterWidth;
		xmlPage.RasterHeight = rasterHeight;
		if (isTiff == true)
		{
			// Points = pixels / dpi * 72, e.g. 2480 pixels at 300 dpi gives 595.2 points; non-TIFF
			// pages keep the page size already stored in the document.
			xmlPage.PageHeight = rasterHeight / this.tiffDPI * 72;
			xmlPage.PageWidth = rasterWidth / this.tiffDPI * 72;
		}
		// For TIFF pages this ratio comes out as dpi / 72, e.g. 300 / 72 ≈ 4.17 raster pixels per
		// point.
		xmlPage.PixcelPerPoint = rasterWidth / xmlPage.PageWidth;
		xmlPage.ZoomRate = zoom;
		xmlPage.DrawAuthorFilter(g, this.editFilter, showAdd);

		// Stored so the mouse hit tests use the same transform that was just drawn.
		this.xmlPage = xmlPage;
	}
	/// <summary>
	/// Same page setup as ExtendPaint, but draws only the layer chosen in PdfViewData (author,
	/// layer and layer id) instead of the author filter.
	/// </summary>
	private void LayerPaint(Graphics g, int x, int y, Size canvasSize, int rasterWidth, int rasterHeight, double zoom, int showAdd)
	{
		BelvoZo.Page xmlPage = xmlDocument.PdfPages[this.PageNo];
		xmlPage.BaseX = -x;
		xmlPage.BaseY = -y;
		xmlPage.CanvasRotate = Rotate;
		xmlPage.CanvasWidth = canvasSize.Width;
		xmlPage.CanvasHeight = canvasSize.Height;
		xmlPage.RasterWidth = rasterWidth;
		xmlPage.RasterHeight = rasterHeight;
		if (isTiff == true)
		{
			xmlPage.PageHeight = rasterHeight / this.tiffDPI * 72;
			xmlPage.PageWidth = rasterWidth / this.tiffDPI * 72;
		}
		xmlPage.PixcelPerPoint = rasterWidth / xmlPage.PageWidth;
		xmlPage.ZoomRate = zoom;
		xmlPage.DrawLayerFilter(g, PdfViewData.Instance.SelectedLayerAuthor, PdfViewData.Instance.SelectedLayer, showAdd, PdfViewData.Instance.SelectedLayerID);

		this.xmlPage = xmlPage;
	}

	/// <summary>
	/// Loads a JPEG and its resolution, then fits or centres it like LoadBMP; a missing file leaves
	/// a 2x2 placeholder and keeps the previous resolution values.
	/// </summary>
	public void LoatJpeg(string JpegName)
	{
		if (File.Exists(JpegName))
		{
			this._fileName = JpegName;
			this.BGWorking = true;
			try
			{
				this.BGImage.Dispose();
			}
			catch
			{
			}
			var _image = new Bitmap(JpegName);
			// Reset first, so a JPEG without resolution tags ends with 0 and the overlays fall
			// back to one pixel per point.
			jpegDpiX = 0;
			jpegDpiY = 0;
			foreach (var pitem in _image.PropertyItems)
			{
				// These are the TIFF/EXIF XResolution (282) and YResolution (283) tags. They are
				// read when stored as SHORT (type 3) or RATIONAL (type 5).
				if (pitem.Id == 282 && pitem.Type == 3)
				{
					jpegDpiX = (int)System.BitConverter.ToUInt16(pitem.Value, 0);
				}
				else if (pitem.Id == 283 && pitem.Type == 3)
				{
					jpegDpiY = (int)System.BitConverter.ToUInt16(pitem.Value, 0);
				}
				else if (pitem.Id == 282 && pitem.Type == 5)
				{
					jpegDpiX = ImageUtility.RationalValue(pitem);
				}
				else if (pitem.Id == 283 && pitem.Type == 5)
				{
					jpegDpiY = ImageUtility.RationalValue(pitem);
				}

			}
			// Copying the pixels and disposing the bitmap opened from the path releases the file,
			// so BGImage does not hold it open.
			this.BGImage = new Bitmap(_image);
			_image.Dispose();
			this.BGWorking = false;
			this.old_f = true;
		}
		else
		{
			this.BGImage.Dispose();
			this.BGImage = new Bitmap(2, 2);
		}
		if (this.PdfLayout == LayoutType.ScreenFit)
		{
			int bgimagewidth = 0;
			int bgimageheight = 0;
			try
			{
				bgimagewidth = (this.BGImage.Width);
				bgimageheight = (this.BGImage.Height);
			}
			catch
			{
			}
			// Same aspect-ratio fit as LoadBMP, using the client size directly.
			if ((double)this.ClientSize.Width / this.ClientSize.Height < (double)bgimagewidth / bgimageheight)
			{
				this.ZoomSize = (double)this.ClientSize.Width / bgimagewidth;
				this.rx = (int)(this.ClientSize.Width - bgimagewidth * this.ZoomSize) / 2;
				this.ry = (int)(this.ClientSize.Height - bgimageheight * this.ZoomSize) / 2;
			}
			else
			{
				this.ZoomSize = (double)this.ClientSize.Height / bgimageheight;
				this.rx = (int)(this.ClientSize.Width - bgimagewidth * this.ZoomSize) / 2;
				this.ry = (int)(this.ClientSize.Height - bgimageheight * this.ZoomSize) / 2;
			}
		}
		else
		{
			int sizewidth = 0;
			{
				int sizeheight = 0;
				{
					int bgimagewidth = 0;
					{
						int bgimageheight = 0;
						try
						{
							sizewidth = (this.ClientSize.Width);
							sizeheight = (this.ClientSize.Height);
							bgimagewidth = (this.BGImage.Width);
							bgimageheight = (this.BGImage.Height);
						}
						catch
						{
						}
						this.rx = (int)(sizewidth - bgimagewidth * this.ZoomSize) / 2;
						this.ry = (int)(sizeheight - bgimageheight * this.ZoomSize) / 2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a fresh overlay page around Photo's blocks instead of a document page, so a JPEG is
	/// annotated with the same drawing code. Raster size is taken from BGImage rather than from the
	/// arguments.
	/// </summary>
	private void JpegExtendPaint(Graphics g, int x, int y, Size canvasSize, int rasterWidth, int rasterHeight, double zoom)
	{
		BelvoZo.Page xmlPage = new BelvoZo.Page();
		xmlPage.BlockList = Photo.BlockList;
		xmlPage.ChageOwner(Photo.BlockList);
		xmlPage.BaseX = -x;
		xmlPage.BaseY = -y;
		xmlPage.CanvasWidth = canvasSize.Width;
		xmlPage.CanvasHeight = canvasSize.Height;
		try
		{
			xmlPage.RasterWidth = (this.BGImage.Width);
			xmlPage.RasterHeight = (this.BGImage.Height);
		}
		catch
		{
		}
		// Without resolution the page size in points equals the raster size. Otherwise, e.g. 3000
		// pixels at 350 dpi gives about 617 points, and PixcelPerPoint comes out as 350 / 72 ≈
		// 4.86.
		if (jpegDpiX == 0 || jpegDpiY == 0)
		{
			xmlPage.PageHeight = xmlPage.RasterHeight;
			xmlPage.PageWidth = xmlPage.RasterWidth;
			xmlPage.PixcelPerPoint = 1;
		}
		else
		{
			xmlPage.PageHeight = (float)rasterHeight / jpegDpiY * 72;
			xmlPage.PageWidth = (float)rasterWidth / jpegDpiX * 72;
			xmlPage.PixcelPerPoint = rasterWidth / xmlPage.PageWidth;
		}
		xmlPage.ZoomRate = zoom;
		xmlPage.CanvasRotate = Rotate;
		xmlPage.Draw(g);
		this.xmlPage = xmlPage;
	}
	/// <summary>
	/// JPEG counterpart of LayerPaint: same page setup as JpegExtendPaint, drawing only the layer
	/// selected in PdfViewData with the add filter set to 0.
	/// </summary>
	private void JpegLayerPaint(Graphics g, int x, int y, Size canvasSize, int rasterWidth, int rasterHeight, double zoom)
	{
		BelvoZo.Page xmlPage = new BelvoZo.Page();
		xmlPage.BlockList = Photo.BlockList;
		xmlPage.ChageOwner(Photo.BlockList);
		xmlPage.BaseX = -x;
		xmlPage.BaseY = -y;
		xmlPage.CanvasWidth = canvasSize.Width;
		xmlPage.CanvasHeight = canvasSize.Height;
		try
		{
			xmlPage.RasterWidth = (this.BGImage.Width);
			xmlPage.RasterHeight = (this.BGImage.Height);
		}
		catch
		{
		}
		if (jpegDpiX == 0 || jpegDpiY == 0)
		{
			xmlPage.PageHeight = xmlPage.RasterHeight;
			xmlPage.PageWidth = xmlPage.RasterWidth;
			xmlPage.PixcelPerPoint = 1;
		}
		else
		{
			xmlPage.PageHeight = (float)rasterHeight / jpegDpiY * 72;
			xmlPage.PageWidth = (float)rasterWidth / jpegDpiX * 72;
			xmlPage.PixcelPerPoint = rasterWidth / xmlPage.PageWidth;
		}
		xmlPage.ZoomRate = zoom;
		xmlPage.CanvasRotate = Rotate;
		xmlPage.DrawLayerFilter(g, PdfViewData.Instance.SelectedLayerAuthor, PdfViewData.Instance.SelectedLayer, 0, PdfViewData.Instance.SelectedLayerID);

		this.xmlPage = xmlPage;
	}

	/// <summary>
	/// Paints a gray background with the file-preparation message straight to the screen through
	/// CreateGraphics; nothing is stored, so the next paint replaces it. Nothing is drawn while the
	/// client area has zero size.
	/// </summary>
	public void DrawDownloadMes()
	{
		if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
		{
			return;
		}
		Bitmap tmpBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
		Graphics gr = Graphics.FromImage(tmpBitmap);
		Brush br = new SolidBrush(Color.Gray);
		Brush txbr = new SolidBrush(Color.Black);
		gr.FillRectangle(br, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
		Font pfFont1 = new Font("MS UI Gothic", 10);
		gr.DrawString(DalroVik.Properties.Resources.msg_FilePreparation, pfFont1, txbr, (this.ClientSize.Width - 160) / 2f, (this.ClientSize.Height - 10) / 2f);
		try
		{
			br.Dispose();
			txbr.Dispose();
			Graphics g = this.CreateGraphics();
			g.DrawImage(tmpBitmap, 0, 0);
			g.Dispose();
			gr.Dispose();
			tmpBitmap.Dispose();
		}
		catch
		{
		}
		GC.Collect();
	}

	/// <summary>
	/// Central draw routine: composes background, raster and overlays into a client-sized bitmap,
	/// copies it to the screen, and then syncs the scroll bars and ZoomSize to what was drawn.
	/// </summary>
	public void DrawPdfImage(int x, int y, double Zoom)
	{
		if (!this.ViewOn)
		{
			return;
		}
		// Toggling ExtendViewFlag forces a redraw even at the same position and zoom.
		if (this.OldExtendFlag != this.ExtendViewFlag)
		{
			this.old_f = true;
			this.OldExtendFlag = this.ExtendViewFlag;
		}

		if (this.old_x == x && this.old_y == y && this.old_z == Zoom && !this.old_f)
		{
			return;
		}

		this.old_x = x;
		this.old_y = y;
		this.old_z = Zoom;
		this.old_f = true;
		if (this.BGImage == null)
		{
			return;
		}
		int bitmapHeight = 0;
		int bitmapWidth = 0;
		try
		{
			bitmapHeight = (this.BGImage.Height);
			bitmapWidth = (this.BGImage.Width);
		}
		catch
		{

		}
		// Status-marker branch: before a raster is loaded, a bitmap 1 pixel wide and 1 or 2 pixels
		// high shows progress instead of an image. Height 1 updates the progress dialog to 75 %,
		// height 2 writes the thumbnail message, and anything is copied to the screen only when
		// canDraw allows it.
		if (this.PdfRasterLoaded == false && bitmapWidth <= 1 && bitmapHeight <= 2)
		{
			if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
			{
				return;
			}
			Bitmap tmpBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			Graphics gr = Graphics.FromImage(tmpBitmap);
			Brush br = new SolidBrush(Color.Gray);
			Brush txbr = new SolidBrush(Color.Black);
			gr.FillRectangle(br, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
			Font pfFont1 = new Font("MS UI Gothic", 10);
			switch (bitmapHeight)
			{
				case 1:
					ProgressDialogWithCancel pdwc = ProgressDialogWithCancel.Instance;
					pdwc.Message = DalroVik.Properties.Resources.msg_CreatingViewerImage;
					pdwc.ProgressValue = 75;
					break;
				case 2:
					gr.DrawString(DalroVik.Properties.Resources.msg_CreateThumbnail, pfFont1, txbr, (this.ClientSize.Width - 180) / 2f, (this.ClientSize.Height - 10) / 2f);
					break;
				default:
					break;
			}
			try
			{
				if (this.canDraw == true)
				{
					this.canDraw = false;
					br.Dispose();
					txbr.Dispose();

					Graphics g = this.CreateGraphics();
					g.DrawImage(tmpBitmap, 0, 0);
					g.Dispose();
					gr.Dispose();
					tmpBitmap.Dispose();
				}
			}
			catch
			{
			}
			GC.Collect();
			return;
		}

		if (this.ClientSize.Width != 0 && this.ClientSize.Height != 0)
		{
			Bitmap tmpBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			Graphics gr = Graphics.FromImage(tmpBitmap);
			Brush br = new SolidBrush(Color.Gray);
			gr.FillRectangle(br, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
			if (this.BGImage != null)
			{
				try
				{
					// The raster and overlays are drawn only once a raster is loaded and the
					// scaled size is non-zero; otherwise only the gray background is shown.
					if (bitmapWidth * Zoom != 0 && bitmapHeight * Zoom != 0 && this.PdfRasterLoaded)
					{
						gr.DrawImage(this.BGImage, x, y, (int)Math.Round(bitmapWidth * Zoom), (int)Math.Round(bitmapHeight * Zoom));
						if (this.ExtendViewFlag && this.PdfRasterLoaded)
						{
							int showAdd = (int)PdfViewData.Instance.ShowAddFilter;
							// Layer0 shows the author-filtered annotations, SelectLayer and
							// SharedLayer show only the selected layer; the JPEG overlay below
							// follows the same mode choice.
							if (PdfViewData.Instance.DispLayerMode == LayerMode.Layer0)
							{
								this.ExtendPaint(gr, x, y, this.ClientSize, bitmapWidth, bitmapHeight, Zoom, showAdd);
							}
							if (PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer || PdfViewData.Instance.DispLayerMode == LayerMode.SharedLayer)
							{
								this.LayerPaint(gr, x, y, this.ClientSize, bitmapWidth, bitmapHeight, Zoom, showAdd);
							}
						}
						if (this.JpegXmlViewFlag)
						{
							if (PdfViewData.Instance.DispLayerMode == LayerMode.Layer0)
							{
								JpegExtendPaint(gr, x, y, this.ClientSize, bitmapWidth, bitmapHeight, Zoom);
							}
							if (PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer || PdfViewData.Instance.DispLayerMode == LayerMode.SharedLayer)
							{
								JpegLayerPaint(gr, x, y, this.ClientSize, bitmapWidth, bitmapHeight, Zoom);
							}
						}
						// Publishes the drawn position, scaled image size and canvas size so
						// PdfViewData can use the same geometry.
						PdfViewData.Instance.SetDrawImagePos(x, y);
						PdfViewData.Instance.SetDrawImageSize((int)Math.Round(bitmapWidth * Zoom), (int)Math.Round(bitmapHeight * Zoom));
						PdfViewData.Instance.SetDrawAreaSize(this.ClientSize.Width, this.ClientSize.Height);
					}
				}
				catch
				{
				}
			}
			try
			{
				br.Dispose();
				// Inside Paint the event's Graphics is used and must not be disposed here, because
				// the event owns it; outside Paint a temporary Graphics is created and disposed.
				Graphics g = this.paintGraphics ?? this.CreateGraphics();
				g.DrawImage(tmpBitmap, 0, 0);
				if (g != this.paintGraphics)
				{
					g.Dispose();
				}
				gr.Dispose();
				tmpBitmap.Dispose();
			}
			catch
			{
			}
			// ScrollFlag stays false until the bar updates below finish, so each Value change does
			// not call ReDraw again.
			this.ScrollFlag = false;
			int imageWidth = 1, imageHeight = 1;
			try
			{
				imageWidth = (int)(bitmapWidth * Zoom);
				imageHeight = (int)(bitmapHeight * Zoom);
			}
			catch (ArgumentException ae)
			{
				GC.Collect();
				throw new PDFtoBitmap.PDFtoBMPException(ae.Message);
			}

			// The scroll range is the scaled image size minus the client size, never below 0; e.g.
			// a 2000-pixel image at zoom 0.5 in an 800-pixel view gives 200. Value is brought
			// within the new range before Maximum is lowered.
			if (this.MaHScrollBar.Value > ((imageWidth - this.ClientSize.Width) < 0 ? 0 : imageWidth - this.ClientSize.Width))
			{
				this.MaHScrollBar.Value = (imageWidth - this.ClientSize.Width < 0) ? 0 : imageWidth - this.ClientSize.Width;
			}
			if (this.MaVScrollBar.Value > ((imageHeight - this.ClientSize.Height) < 0 ? 0 : imageHeight - this.ClientSize.Height))
			{
				this.MaVScrollBar.Value = (imageHeight - this.ClientSize.Height < 0) ? 0 : imageHeight - this.ClientSize.Height;
			}
			this.MaHScrollBar.Minimum = 0;
			this.MaVScrollBar.Minimum = 0;
			this.MaHScrollBar.Maximum = (imageWidth - this.ClientSize.Width < 0) ? 0 : imageWidth - this.ClientSize.Width;
			this.MaVScrollBar.Maximum = (imageHeight - this.ClientSize.Height < 0) ? 0 : imageHeight - this.ClientSize.Height;
			// A bar is shown only when its range is non-empty, that is when the scaled image is
			// larger than the view in that direction.
			if (this.MaHScrollBar.Minimum != this.MaHScrollBar.Maximum)
			{
				this.MaHScrollBar.Visible = true;
			}
			else
			{
				this.MaHScrollBar.Visible = false;
			}

			if (this.MaVScrollBar.Minimum != this.MaVScrollBar.Maximum)
			{
				this.MaVScrollBar.Visible = true;
			}
			else
			{
				this.MaVScrollBar.Visible = false;
			}
			// When the image is centred rx is positive, so -rx lies outside the range; ScrollBar
			// throws for such values and the exception is ignored, leaving the bar at its clamped
			// value.
			try
			{
				this.MaHScrollBar.Value = -this.rx;
			}
			catch
			{

			}
			try
			{
				this.MaVScrollBar.Value = -this.ry;
			}
			catch
			{

			}
			this.ScrollFlag = true;
			this.ZoomSize = Zoom;
		}
	}

	/// <summary>
	/// Rubber-band draw: composes the image, the document overlay and a translucent sky-blue
	/// rectangle R with a solid outline. Unlike the three-argument overload it ignores ViewOn and
	/// the unchanged-position check, skips the JPEG overlay and scroll bars, and always draws
	/// through CreateGraphics.
	/// </summary>
	public void DrawPdfImage(int x, int y, double Zoom, Rectangle R)
	{
		int ClientsizeWidth = 0;
		int clientsizeHeight = 0;
		int bitmapWidth = 0;
		int bitmapHeight = 0;
		try
		{
			ClientsizeWidth = (this.ClientSize.Width);
			clientsizeHeight = (this.ClientSize.Height);
			bitmapWidth = (this.BGImage.Width);
			bitmapHeight = (this.BGImage.Height);
		}
		catch
		{
		}
		Bitmap tmpBitmap = new Bitmap(ClientsizeWidth, clientsizeHeight);
		Graphics gr = Graphics.FromImage(tmpBitmap);
		Brush br = new SolidBrush(Color.Gray);
		gr.FillRectangle(br, new Rectangle(0, 0, ClientsizeWidth, clientsizeHeight));
		try
		{
			br.Dispose();
		}
		catch
		{
		}
		br = new SolidBrush(Color.FromArgb(71, Color.SkyBlue));
		Pen pn = new Pen(Color.SkyBlue, 1);
		pn.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
		if (this.BGImage != null)
		{
			if (bitmapWidth * Zoom != 0 && bitmapHeight * Zoom != 0)
			{
				gr.DrawImage(this.BGImage, x, y, (int)Math.Round(bitmapWidth * Zoom), (int)Math.Round(bitmapHeight * Zoom));
			}
			if (this.ExtendViewFlag && this.PdfRasterLoaded)
			{
				int showAdd = (int)PdfViewData.Instance.ShowAddFilter;
				if (PdfViewData.Instance.DispLayerMode == LayerMode.Layer0)
				{
					this.ExtendPaint(gr, x, y, this.ClientSize, bitmapWidth, bitmapHeight, Zoom, showAdd);
				}
				if (PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer || PdfViewData.Instance.DispLayerMode == LayerMode.SharedLayer)
				{
					this.LayerPaint(gr, x, y, this.ClientSize, bitmapWidth, bitmapHeight, Zoom, showAdd);
				}
			}
		}
		gr.FillRectangle(br, R);
		gr.DrawRectangle(pn, R);
		Graphics g1 = this.CreateGraphics();
		g1.DrawImage(tmpBitmap, 0, 0);
		try
		{
			g1.Dispose();
			gr.Dispose();
			tmpBitmap.Dispose();
			br.Dispose();
			pn.Dispose();
		}
		catch
		{
		}
		GC.Collect();
	}

	/// <summary>
	/// Blanks the view to gray, hides both bars, and sets ViewOn and PdfRasterLoaded false, so
	/// later draws do nothing and hit tests find nothing until they are set again.
	/// </summary>
	public void ClearDraw()
	{
		Bitmap tmpBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
		Graphics gr = Graphics.FromImage(tmpBitmap);
		Brush br = new SolidBrush(Color.Gray);
		Brush txbr = new SolidBrush(Color.Black);
		gr.FillRectangle(br, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
		try
		{
			br.Dispose();
			txbr.Dispose();

			Graphics g = this.CreateGraphics();
			g.DrawImage(tmpBitmap, 0, 0);
			g.Dispose();
			gr.Dispose();
			tmpBitmap.Dispose();
		}
		catch
		{
		}
		GC.Collect();
		this.MaHScrollBar.Visible = false;
		this.MaVScrollBar.Visible = false;
		this.ViewOn = false;
		this.PdfRasterLoaded = false;
	}

	/// <summary>
	/// Normalises the drag into sRect for whichever quadrant ePos lies in. Example: sPos (100, 80)
	/// and ePos (40, 120) give X 40, Y 80, width 60, height 40; the four cases exclude each other.
	/// </summary>
	public void RectSize()
	{
		if (this.ePos.X >= this.sPos.X && this.ePos.Y >= this.sPos.Y)
		{
			this.sRect.X = (this.sPos.X);
			this.sRect.Y = (this.sPos.Y);
			this.sRect.Width = (this.ePos.X - this.sPos.X);
			this.sRect.Height = (this.ePos.Y - this.sPos.Y);
		}
		if (this.ePos.X < this.sPos.X && this.ePos.Y >= this.sPos.Y)
		{
			this.sRect.X = (this.ePos.X);
			this.sRect.Y = (this.sPos.Y);
			this.sRect.Width = (this.sPos.X - this.ePos.X);
			this.sRect.Height = this.ePos.Y - this.sPos.Y;
		}
		if (this.ePos.X >= this.sPos.X && this.ePos.Y < this.sPos.Y)
		{
			this.sRect.X = (this.sPos.X);
			this.sRect.Y = (this.ePos.Y);
			this.sRect.Width = (this.ePos.X - this.sPos.X);
			this.sRect.Height = (this.sPos.Y - this.ePos.Y);
		}
		if (this.ePos.X < this.sPos.X && this.ePos.Y < this.sPos.Y)
		{
			this.sRect.X = (this.ePos.X);
			this.sRect.Y = (this.ePos.Y);
			this.sRect.Width = (this.sPos.X - this.ePos.X);
			this.sRect.Height = (this.sPos.Y - this.ePos.Y);
		}
	}

	/// <summary>
	/// Rotates the bitmap 90° clockwise and keeps the point at the view centre in place. A scaled
	/// point (u, v) moves to (Hs - v, u), where Hs is the scaled height, so rx = W/2 - Hs + v and
	/// ry = H/2 - u.
	/// </summary>
	public void Rotate90()
	{
		try
		{
			this.BGWorking = true;
			// Example: client 800x600, rx -100, ry -50, zoom 1, image 1000x2000: the centre point
			// is (500, 350), so the new rx = -2000 + 350 + 400 = -1250 and ry = -500 + 300 = -200,
			// which puts (1650, 500) back at (400, 300).
			Point oldRu = new Point(-this.rx + this.ClientSize.Width / 2, -this.ry + this.ClientSize.Height / 2);
			Point newRu = new Point(-(int)(this.BGImage.Height * this.ZoomSize) + oldRu.Y + this.ClientSize.Width / 2,
											-oldRu.X + this.ClientSize.Height / 2);
			this.rx = newRu.X;
			this.ry = newRu.Y;
			this.BGImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
			this.DrawPdfImage(this.rx, this.ry, this.ZoomSize);
		}
		catch
		{
		}
		finally
		{
			// Failures during rotation are ignored, and BGWorking is always reset here.
			this.BGWorking = false;
		}
	}

	/// <summary>
	/// Rotates 270° clockwise: a scaled point (u, v) moves to (v, Ws - u), where Ws is the scaled
	/// width, so rx = W/2 - v and ry = H/2 - Ws + u, keeping the centre point fixed.
	/// </summary>
	public void Rotate270()
	{
		try
		{
			this.BGWorking = true;
			Point oldRu = new Point(-this.rx + this.ClientSize.Width / 2, -this.ry + this.ClientSize.Height / 2);
			Point newRu = new Point(this.ClientSize.Width / 2 - oldRu.Y,
											-(int)(this.BGImage.Width * this.ZoomSize) + oldRu.X + this.ClientSize.Height / 2);
			this.rx = newRu.X;
			this.ry = newRu.Y;
			this.BGImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
			this.DrawPdfImage(this.rx, this.ry, this.ZoomSize);
		}
		catch
		{
		}
		finally
		{
			this.BGWorking = false;
		}
	}

	/// <summary>
	/// Recomputes zoom and offset for the layout and redraws. Free is left as it is, Thumbnail
	/// centres at the current zoom, Horizontal fits the width with rx 0 and keeps ry, and ScreenFit
	/// fits the whole image like LoadBMP.
	/// </summary>
	public void ReDraw()
	{
		if (Redrawing)
		{
			return;
		}
		else
		{
			Redrawing = true;
			int bw = 0, bh = 0, bgImageWidth = 0, bgImageHeight = 0;
			try
			{
				bw = this.ClientSize.Width;
				bh = this.ClientSize.Height;
				bgImageWidth = this.BGImage.Width;
				bgImageHeight = this.BGImage.Height;
			}
			catch
			{
			}
			Double newZoom = this.ZoomSize;
			switch (this.PdfLayout)
			{
				case LayoutType.Thumbnail:
					this.rx = (int)(bw - bgImageWidth * newZoom) / 2;
					this.ry = (int)(bh - bgImageHeight * newZoom) / 2;
					break;
				case LayoutType.Horizontal:
					try
					{
						newZoom = (double)bw / bgImageWidth;
						rx = 0;
					}
					catch
					{
					}
					break;
				case LayoutType.ScreenFit:
					if ((double)bw / bh < (double)bgImageWidth / bgImageHeight)
					{
						newZoom = (double)bw / bgImageWidth;
						this.rx = (int)(bw - bgImageWidth * newZoom) / 2;
						this.ry = (int)(bh - bgImageHeight * newZoom) / 2;
					}
					else
					{
						newZoom = (double)bh / bgImageHeight;
						this.rx = (int)(bw - bgImageWidth * newZoom) / 2;
						this.ry = (int)(bh - bgImageHeight * newZoom) / 2;
					}
					break;

			}
			// DrawPdfImage stores newZoom into ZoomSize, so a fitted zoom becomes the current
			// zoom.
			this.DrawPdfImage(this.rx, this.ry, newZoom);
			Redrawing = false;
		}
	}

	/// <summary>
	/// Paint handler: images of height 3 or less, which are the status markers, are not painted.
	/// Horizontal fits to the control's full Width, not ClientSize.
	/// </summary>
	private void this_Paint(object sender, PaintEventArgs e)
	{
		double newZoom = this.ZoomSize;
		int height = 0;
		int width = 0;
		try
		{
			height = this.BGImage.Height;
			width = this.BGImage.Width;
		}
		catch
		{
		}
		if (height > 3)
		{
			switch (this.PdfLayout)
			{
				case LayoutType.Thumbnail:
					this.rx = (int)(this.ClientSize.Width - width * newZoom) / 2;
					this.ry = (int)(this.ClientSize.Height - height * newZoom) / 2;
					break;
				case LayoutType.Horizontal:
					if (width != 0)
					{
						newZoom = (double)this.Width / width;
						this.rx = 0;
					}
					break;
				case LayoutType.ScreenFit:
					if (this.BGImage != null && this.ClientSize.Height != 0 && height != 0)
					{
						if ((double)this.ClientSize.Width / this.ClientSize.Height < (double)width / height)
						{
							newZoom = (double)this.ClientSize.Width / width;
							this.rx = (int)(this.ClientSize.Width - width * newZoom) / 2;
							this.ry = (int)(this.ClientSize.Height - height * newZoom) / 2;
						}
						else
						{
							newZoom = (double)this.ClientSize.Height / height;
							this.rx = (int)(this.ClientSize.Width - width * newZoom) / 2;
							this.ry = (int)(this.ClientSize.Height - height * newZoom) / 2;
						}
					}
					else
					{
						this.PdfLayout = LayoutType.ScreenFit;
					}
					break;
			}
			this.ZoomSize = newZoom;
			// DrawPdfImage draws into this event's Graphics while paintGraphics is set; the
			// finally block clears it so later calls draw through CreateGraphics again.
			this.paintGraphics = e.Graphics;
			try
			{
				this.DrawPdfImage(this.rx, this.ry, this.ZoomSize);
			}
			finally
			{
				this.paintGraphics = null;
			}
		}
	}

	/// <summary>
	/// Recomputes offsets for the new size but does not draw. Horizontal stores its fitted zoom
	/// immediately; ScreenFit only repositions with the fitted zoom, which Paint computes again
	/// before drawing.
	/// </summary>
	private void this_Resize(object sender, EventArgs e)
	{
		if (this.BGImage == null)
		{
			return;
		}
		int height = 0;
		int width = 0;
		try
		{
			height = (this.BGImage.Height);
			width = (this.BGImage.Width);
		}
		catch
		{
		}
		double newZoom = this.ZoomSize;
		if (height > 3)
		{
			switch (this.PdfLayout)
			{
				case LayoutType.Free:
					break;
				case LayoutType.Thumbnail:
					this.rx = (int)(this.ClientSize.Width - width * newZoom) / 2;
					this.ry = (int)(this.ClientSize.Height - height * newZoom) / 2;
					break;
				case LayoutType.Horizontal:
					if (width != 0)
					{
						this.ZoomSize = (double)this.Width / width;
						this.rx = 0;
					}
					break;
				case LayoutType.ScreenFit:
					if (this.ClientSize.Height != 0 && height != 0)
					{
						if ((double)this.ClientSize.Width / this.ClientSize.Height < (double)width / height)
						{
							newZoom = (double)this.ClientSize.Width / width;
							this.rx = (int)(this.ClientSize.Width - width * newZoom) / 2;
							this.ry = (int)(this.ClientSize.Height - height * newZoom) / 2;
						}
						else
						{
							newZoom = (double)this.ClientSize.Height / height;
							this.rx = (int)(this.ClientSize.Width - width * newZoom) / 2;
							this.ry = (int)(this.ClientSize.Height - height * newZoom) / 2;
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// On left release outside pan mode, redraws without the drag rectangle and, if it is at least
	/// 40x40, zooms so the rectangle fills the view. Nothing happens in edit state.
	/// </summary>
	private void this_MouseUp(object sender, MouseEventArgs e)
	{
		if (!this.Pan)
		{
			if (e.Button == MouseButtons.Left)
			{
				int sw = 0;
				int sh = 0;
				int iw = 0;
				int ih = 0;
				try
				{
					sw = this.ClientSize.Width;
					sh = this.ClientSize.Height;
					iw = this.BGImage.Width;
					ih = this.BGImage.Height;
				}
				catch { }
				if (PdfViewData.Instance.IsEditState()) return;

				this.DrawPdfImage(this.rx, this.ry, this.ZoomSize);
				if (this.sRect.Width >= 40 && this.sRect.Height >= 40)
				{

					// Picks the axis that limits the fit. Example: client 800x600 at zoom 1 and
					// rectangle (100, 100, 200, 100): 1.33 < 2, so newZoom = 800 / 200 = 4. rx
					// grows by 200 and ry by 150, so the rectangle centre sits at the view centre.
					double scrArea = (double)sw / sh;
					double imageArea = (double)this.sRect.Width / this.sRect.Height;
					if (scrArea < imageArea)
					{
						double newZoom = (double)sw / this.sRect.Width * this.ZoomSize;
						this.rx = this.rx - (this.sRect.X + (this.sRect.Width / 2) - (sw / 2));
						this.ry = this.ry - (this.sRect.Y + (this.sRect.Height / 2) - (sh / 2));
						// The zoom is clamped to 0.1–10 before Zooming scales around the view
						// centre.
						if (newZoom > 10.0)
						{
							newZoom = 10.0;
						}
						if (newZoom < 0.1f)
						{
							newZoom = 0.1f;
						}
						this.Zooming(newZoom);
					}
					else
					{
						double newZoom = (double)sh / this.sRect.Height * this.ZoomSize;
						this.rx = this.rx - (this.sRect.X + (this.sRect.Width / 2) - (sw / 2));
						this.ry = this.ry - (this.sRect.Y + (this.sRect.Height / 2) - (sh / 2));
						if (newZoom > 10.0)
						{
							newZoom = 10.0;
						}
						if (newZoom < 0.1f)
						{
							newZoom = 0.1f;
						}
						this.Zooming(newZoom);
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a pan or a zero-size drag rectangle on left press, then hit-tests annotations in the
	/// last drawn page. Outside pan mode the hit test is skipped in edit state.
	/// </summary>
	private void this_MouseDown(object sender, MouseEventArgs e)
	{
		if (Pan)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.sPos = e;
				this.ePos = e;
			}
		}
		else
		{
			if (e.Button == MouseButtons.Left)
			{
				this.sPos = e;
				this.ePos = e;
				this.RectSize();
			}
			if (PdfViewData.Instance.IsEditState()) return;
		}

		if (this.xmlPage != null && ((this.xmlPage.PhotoList.Count() != 0) || (this.xmlPage.MojiList.Count() != 0)
		  || (this.xmlPage.LineList.Count() != 0) || (this.xmlPage.ShapeList.Count() != 0)))
		{
			BelvoZo.PhotoInfo photo = null;
			HitTestType hitTest = HitTestType.None;
			MojiInfo moji = null;
			LineInfo line = null;
			ShapeInfo shape = null;
			this.HitTest(e.X, e.Y, ref hitTest, ref photo, ref moji, ref line, ref shape);
			// Photo and balloon hits always raise their events; first-pin, text, line and shape
			// hits do so only in Select edit state. The click position is stored before each event
			// is raised.
			switch (hitTest)
			{
				case HitTestType.Photo:
					this.FirstPinClickPosX = e.X;
					this.FirstPinClickPosY = e.Y;
					PhotoClickArgs args = new PhotoClickArgs(photo);
					this.PhotoRectClick(this, args);
					break;
				case HitTestType.Balloon:
					args = new PhotoClickArgs(photo);
					this.FirstPinClickPosX = e.X;
					this.FirstPinClickPosY = e.Y;
					this.BalloonRectClick(this, args);
					break;
				case HitTestType.FirstPin:
					if (PdfViewData.Instance.EditState != PdfViewData.EditStateNum.Select) break;
					this.FirstPinClickPosX = e.X;
					this.FirstPinClickPosY = e.Y;
					args = new PhotoClickArgs(photo);
					this.FirstPinRectClick(this, args);
					break;
				case HitTestType.Moji:
					if (PdfViewData.Instance.EditState != PdfViewData.EditStateNum.Select) break;
					this.MojiClickPosX = e.X;
					this.MojiClickPosY = e.Y;
					var argMo = new MojiClickArgs(moji);
					this.MojiRectClick(this, argMo);
					break;
				case HitTestType.Line:
					if (PdfViewData.Instance.EditState != PdfViewData.EditStateNum.Select) break;

					// Only Line and Arrow kinds raise an event; other line kinds are ignored.
					switch (line.lineKind)
					{
						case LineInfoEnum.Line:
							MemoLineLineClickArgs argL = new MemoLineLineClickArgs();
							argL.lineInfo = line;
							argL.X = e.X;
							argL.Y = e.Y;
							argL.Author = line.author;
							this.MemoLineLineClick(this, argL);
							break;
						case LineInfoEnum.Arrow:
							MemoLineArrowClickArgs argLa = new MemoLineArrowClickArgs();
							argLa.lineInfo = line;
							argLa.X = e.X;
							argLa.Y = e.Y;
							argLa.Author = line.author;
							this.MemoLineArrowClick(this, argLa);
							break;
					}
					break;
				case HitTestType.Shape:
					if (PdfViewData.Instance.EditState != PdfViewData.EditStateNum.Select) break;
					// Only rectangle shapes raise a click event.
					if (shape.shapeKind == ShapeInfoEnum.Rectangle)
					{
						MemoShapeSquareClickArgs argS = new MemoShapeSquareClickArgs();
						argS.shapeInfo = shape;
						argS.X = e.X;
						argS.Y = e.Y;
						argS.Author = shape.author;
						this.MemoShapeSquareClick(this, argS);
					}
					break;
			}
		}
	}
	/// <summary>
	/// Kinds of annotation a point can hit; None when nothing lies under it.
	/// </summary>
	private enum HitTestType { None, Photo, Balloon, FirstPin, Moji, Line, Shape };

	/// <summary>
	/// Each In...Area call returns the smallest item of its kind under the point; this method then
	/// keeps the kind with the smallest area. Only the ref argument for the chosen kind is
	/// assigned.
	/// </summary>
	private void HitTest(int x, int y, ref HitTestType hitTest, ref BelvoZo.PhotoInfo pi, ref MojiInfo mi, ref LineInfo li, ref ShapeInfo sh)
	{
		bool containP = false;
		bool containBa = false;
		bool containF = false;
		bool containMo = false;
		bool containMe = false;
		bool containS = false;

		BelvoZo.PhotoInfo phi = null;
		BelvoZo.PhotoInfo phiBal = null;
		BelvoZo.PhotoInfo fpin = null;
		MojiInfo mojHit = null;
		LineInfo line = null;
		ShapeInfo shape = null;

		phi = this.InPhotoArea(x, y);
		phiBal = this.InBalloonArea(x, y);
		fpin = this.InFirstPinArea(x, y);
		mojHit = this.InMojiArea(x, y);
		line = InLineArea(x, y);
		shape = InShapeArea(x, y);

		if (phi != null) containP = true;
		if (phiBal != null) containBa = true;
		if (fpin != null) containF = true;
		if (mojHit != null) containMo = true;
		if (line != null) containMe = true;
		if (shape != null) containS = true;


		//  見ている画面上で一番面積が小さい　ヒット判定するとこを返す
		if (!(containP || containBa || containF || containMo || containMe || containS))
		{
			hitTest = HitTestType.None;
			return;
		}

		List<MinAreaClass> Nums = new List<MinAreaClass>();

		if (containP)
		{
			MinAreaClass minAr = new MinAreaClass();
			minAr.areaSize = phi.PhotoRect.Width * phi.PhotoRect.Height;
			minAr.type = HitTestType.Photo;
			Nums.Add(minAr);
		}
		if (containBa)
		{
			MinAreaClass minAr = new MinAreaClass();
			minAr.areaSize = phiBal.PhotoRect.Width * phiBal.PhotoRect.Height;
			minAr.type = HitTestType.Balloon;
			Nums.Add(minAr);
		}
		if (containF)
		{
			MinAreaClass minAr = new MinAreaClass();
			minAr.areaSize = fpin.PhotoRect.Width * fpin.PhotoRect.Height;
			minAr.type = HitTestType.FirstPin;
			Nums.Add(minAr);
		}
		if (containMo)
		{
			MinAreaClass minAr = new MinAreaClass();
			minAr.areaSize = mojHit.MojiRect.Width * mojHit.MojiRect.Height;
			minAr.type = HitTestType.Moji;
			Nums.Add(minAr);
		}
		if (containMe)
		{
			MinAreaClass minAr = new MinAreaClass();
			// Line area includes the stroke on both sides, e.g. a 100x0 line of width 4 counts as
			// 104 x 4 = 416.
			minAr.areaSize = (line.lineRect.Width + line.width) * (line.lineRect.Height + line.width);
			minAr.type = HitTestType.Line;
			Nums.Add(minAr);
		}
		if (containS)
		{
			MinAreaClass minAr = new MinAreaClass();
			minAr.areaSize = shape.lineRect.Width * shape.lineRect.Height;
			minAr.type = HitTestType.Shape;
			Nums.Add(minAr);
		}

		switch (this.MinArea(Nums))
		{
			case HitTestType.Photo:
				hitTest = HitTestType.Photo;
				pi = phi;
				break;
			case HitTestType.Balloon:
				hitTest = HitTestType.Balloon;
				pi = phiBal;
				break;
			case HitTestType.FirstPin:
				hitTest = HitTestType.FirstPin;
				pi = fpin;
				break;
			case HitTestType.Moji:
				hitTest = HitTestType.Moji;
				mi = mojHit;
				break;
			case HitTestType.Line:
				hitTest = HitTestType.Line;
				li = line;
				break;
			case HitTestType.Shape:
				hitTest = HitTestType.Shape;
				sh = shape;
				break;
			default:
				hitTest = HitTestType.None;
				break;
		}
	}


	/// <summary>
	/// Pairs a hit kind with its area for MinArea.
	/// </summary>
	private class MinAreaClass
	{
		public HitTestType type { get; set; }
		public double areaSize { get; set; }
	}

	/// <summary>
	/// Returns the kind with the smallest area, and on ties the one added last. Example: Photo 300,
	/// Moji 200 and Shape 200 give Shape, because entries are added from Photo through Shape.
	/// </summary>
	private HitTestType MinArea(List<MinAreaClass> Nums)
	{
		if (Nums.Count == 0) return HitTestType.None;

		int i = 0;

		var min = Nums[i].areaSize;
		var minType = Nums[i].type;

		for (i = 1; i < Nums.Count; i++)
		{
			if (min < Nums[i].areaSize)
			{
				continue;
			}
			else
			{
				min = Nums[i].areaSize;
				minType = Nums[i].type;
			}
		}
		return minType;
	}

	/// <summary>
	/// Pans, updates the drag rectangle and sets the cursor from the pointer position.
	/// </summary>
	private void this_MouseMove(object sender, MouseEventArgs e)
	{
		int sw = 0;
		int sh = 0;
		int iw = 0;
		int ih = 0;
		try
		{
			sw = this.ClientSize.Width;
			sh = this.ClientSize.Height;
			iw = BGImage.Width;
			ih = BGImage.Height;
		}
		catch
		{
		}
		if (this.Pan)
		{
			if (e.Button == MouseButtons.Left)
			{
				switch (PdfLayout)
				{
					// Free pan moves by the delta since the last event and clamps so the image
					// edge stays within the view: rx stays in [client width - scaled width, 0].
					// Example: scaled width 1000 in an 800-pixel view allows -200 to 0. An image
					// smaller than the view is centred on that axis instead.
					case LayoutType.Free:
						this.ePos = e;
						this.rx = this.rx - (this.sPos.X - this.ePos.X);
						this.ry = this.ry - (this.sPos.Y - this.ePos.Y);
						if (this.rx > 0)
						{
							this.rx = 0;
						}
						if (this.ry > 0)
						{
							this.ry = 0;
						}
						if (this.rx + (int)(iw * this.ZoomSize) - sw < 0)
						{
							this.rx = -((int)(iw * this.ZoomSize) - sw);
						}
						if (this.ry + (int)(ih * this.ZoomSize) - sh < 0)
						{
							this.ry = -((int)(ih * this.ZoomSize) - sh);
						}
						if ((int)(iw * this.ZoomSize) - sw < 0)
						{
							this.rx = (sw - (int)(iw * this.ZoomSize)) / 2;
						}
						if ((int)(ih * this.ZoomSize) - sh < 0)
						{
							this.ry = (sh - (int)(ih * this.ZoomSize)) / 2;
						}
						this.DrawPdfImage(this.rx, this.ry, this.ZoomSize);
						// The start point moves to the current point, so the next move applies
						// only the new delta.
						this.sPos = e;
						break;
					// Horizontal layout pans only vertically and always draws at x = 0.
					case LayoutType.Horizontal:
						this.ePos = e;
						this.ry = this.ry - (this.sPos.Y - this.ePos.Y);
						if (this.ry > 0)
						{
							this.ry = 0;
						}
						if (this.ry + (int)(ih * this.ZoomSize) - sh < 0)
						{
							this.ry = -((int)(ih * this.ZoomSize) - sh);
						}
						if ((int)(ih * this.ZoomSize) - sh < 0)
						{
							this.ry = (sh - (int)(ih * this.ZoomSize)) / 2;
						}
						this.DrawPdfImage(0, this.ry, this.ZoomSize);
						this.sPos = e;
						break;
					// ScreenFit has nothing to pan; only the positions are tracked.
					case LayoutType.ScreenFit:
						this.ePos = e;
						this.sPos = e;
						break;
				}
			}
		}
		else
		{
			if (e.Button == MouseButtons.Left && !PdfViewData.Instance.IsEditState())
			{
				this.ePos = e;
				this.RectSize();
				this.DrawPdfImage(this.rx, this.ry, this.ZoomSize, this.sRect);
			}

			// Arrow outside the scaled image bounds; inside, the hand in Select state and the
			// cross in other edit states.
			if (e.X < this.rx || e.Y < this.ry || e.X > (this.rx + (iw * this.ZoomSize)) || e.Y > (this.ry + (ih * this.ZoomSize)))
			{
				this.Cursor = Cursors.Arrow;
				Console.WriteLine(DalroVik.Properties.Resources.cursor_Arrow1);
			}
			else
			{
				if (PdfViewData.Instance.EditState == PdfViewData.EditStateNum.Select)
				{
					this.Cursor = Cursors.Hand;
				}
				else
				{
					this.Cursor = Cursors.Cross;
					Console.WriteLine(DalroVik.Properties.Resources.cursor_Cross1);
				}
			}
		}

		if (PdfViewData.Instance.IsEditState()) return;

		// With photos on the page, pan mode picks the cursor by hit test: camera over a photo,
		// balloon over a balloon, otherwise the hand.
		if (this.xmlPage != null && (this.xmlPage.PhotoList.Count() != 0))
		{
			if (this.Pan)
			{
				BelvoZo.PhotoInfo phi = null;
				HitTestType hitTest = HitTestType.None;
				MojiInfo mo = null;
				LineInfo line = null;
				ShapeInfo shape = null;

				HitTest(e.X, e.Y, ref hitTest, ref phi, ref mo, ref line, ref shape);

				switch (hitTest)
				{
					case HitTestType.Photo:
						this.Cursor = phtoCursor;
						Console.WriteLine(DalroVik.Properties.Resources.cursor_Camera);
						break;
					case HitTestType.Balloon:
						this.Cursor = balloonCursor;
						Console.WriteLine(DalroVik.Properties.Resources.cursor_SpeechBalloon);
						break;
					default:
						this.Cursor = Cursors.Hand;
						Console.WriteLine(DalroVik.Properties.Resources.cursor_Hand);
						break;
				}

			}
			else
			{
				if (e.X < this.rx || e.Y < this.ry || e.X > (this.rx + (iw * this.ZoomSize)) || e.Y > (this.ry + (ih * this.ZoomSize)))
				{
					this.Cursor = Cursors.Arrow;
					Console.WriteLine(DalroVik.Properties.Resources.cursor_Arrow2);
				}
				else
				{
					if (PdfViewData.Instance.EditState == PdfViewData.EditStateNum.Select)
					{
						this.Cursor = Cursors.Hand;
					}
					else
					{
						this.Cursor = Cursors.Cross;
						Console.WriteLine(DalroVik.Properties.Resources.cursor_Cross2);
					}
				}
			}
		}
	}

	/// <summary>
	/// First pins are photo items whose first image has no JPEG path and whose file extension is
	/// not .txt. Edges count as inside, and on equal areas the earlier item is kept.
	/// </summary>
	private PhotoInfo InFirstPinArea(int museX, int mouseY)
	{
		if (this.ExtendViewFlag && this.PdfRasterLoaded)
		{
			PhotoInfo value = null;
			foreach (PhotoInfo phir in this.xmlPage.PhotoList)
			{
				if (phir.PhotoRect.Top <= mouseY && mouseY <= phir.PhotoRect.Top + phir.PhotoRect.Height)
				{
					if (phir.PhotoRect.Left <= museX && museX <= phir.PhotoRect.Left + phir.PhotoRect.Width)
					{
						if (phir.PhotoImageList.Keys.First().JpegFullPath == null)
						{
							if (System.IO.Path.GetExtension(phir.PhotoImageList.Keys.First().GetExtensionFileName()).ToLower() != ".txt")
							{
								// 先頭ピンクリック
								double PhotoRectArea = phir.PhotoRect.Width * phir.PhotoRect.Height;
								if (value == null)
								{
									value = phir;
								}
								else if (value.PhotoRect.Width * value.PhotoRect.Height > PhotoRectArea)
								{
									value = phir;
								}
							}
						}
					}
				}
			}
			return value;
		}
		return null;
	}

	/// <summary>
	/// Returns the smallest text item whose rectangle contains the point, edges included; on equal
	/// areas the earlier item is kept.
	/// </summary>
	private MojiInfo InMojiArea(int museX, int mouseY)
	{
		if (this.ExtendViewFlag && this.PdfRasterLoaded)
		{
			MojiInfo value = null;
			foreach (MojiInfo mojiInfo in this.xmlPage.MojiList)
			{
				if (mojiInfo.MojiRect.Top <= mouseY && mouseY <= mojiInfo.MojiRect.Top + mojiInfo.MojiRect.Height)
				{
					if (mojiInfo.MojiRect.Left <= museX && museX <= mojiInfo.MojiRect.Left + mojiInfo.MojiRect.Width)
					{
						double MojiRectArea = mojiInfo.MojiRect.Width * mojiInfo.MojiRect.Height;
						if (value == null)
						{
							value = mojiInfo;
						}
						else if (value.MojiRect.Width * value.MojiRect.Height > MojiRectArea)
						{
							value = mojiInfo;
						}
					}
				}
			}
			return value;
		}
		return null;
	}

	private LineInfo InLineArea(int mouseX, int mouseY)
	{
		if (this.ExtendViewFlag && this.PdfRasterLoaded)
		{
			LineInfo value = null;
			foreach (LineInfo line in this.xmlPage.LineList)
			{
				// The line rectangle is widened by half the stroke width on every side, and top
				// and left are clamped at 0; e.g. left 2 with width 6 gives 2 - 3 = -1, clamped to
				// 0.
				double ry = line.lineRect.Top - line.width / 2.0;
				if (0 > ry)
				{
					ry = 0;
				}
				double rBottom = line.lineRect.Top + line.lineRect.Height + line.width / 2.0;
				double rx = line.lineRect.Left - line.width / 2.0;
				if (0 > rx)
				{
					rx = 0;
				}
				double rRight = line.lineRect.Left + line.lineRect.Width + line.width / 2.0;
				if (ry <= mouseY && mouseY <= rBottom)
				{
					if (rx <= mouseX && mouseX <= rRight)
					{
						double lineArea = (line.lineRect.Width + line.width) * (line.lineRect.Height + line.width);
						if (value == null)
						{
							value = line;
						}
						else if ((value.lineRect.Width + value.width) * (value.lineRect.Height + value.width) > lineArea)
						{
							value = line;
						}
					}
				}
			}
			return value;
		}
		return null;
	}

	/// <summary>
	/// Returns the smallest shape whose rectangle contains the point, edges included; on equal
	/// areas the earlier shape is kept.
	/// </summary>
	private ShapeInfo InShapeArea(int mouseX, int mouseY)
	{
		if (this.ExtendViewFlag && this.PdfRasterLoaded)
		{
			ShapeInfo value = null;
			foreach (ShapeInfo shape in this.xmlPage.ShapeList)
			{
				if (shape.lineRect.Top <= mouseY && mouseY <= shape.lineRect.Top + shape.lineRect.Height)
				{
					if (shape.lineRect.Left <= mouseX && mouseX <= shape.lineRect.Left + shape.lineRect.Width)
					{
						double shapeArea = shape.lineRect.Width * shape.lineRect.Height;
						if (value == null)
						{
							value = shape;
						}
						else if (value.lineRect.Width * value.lineRect.Height > shapeArea)
						{
							value = shape;
						}
					}
				}
			}
			return value;
		}
		return null;
	}

	/// <summary>
	/// Returns the smallest photo item whose first image is a .jpg file and that contains the
	/// point.
	/// </summary>
	private PhotoInfo InPhotoArea(int museX, int mouseY)
	{
		if (this.ExtendViewFlag && this.PdfRasterLoaded)
		{
			BelvoZo.PhotoInfo value = null;
			foreach (BelvoZo.PhotoInfo phir in this.xmlPage.PhotoList)
			{
				bool IsInPhoto = false;
				double PhotoRectArea = 0;
				BelvoZo.Block nowBlock = this.xmlPage.BlockList.Find(bi => bi.Id == phir.BlockId);
				// For photo-rect blocks the block rectangle, converted from page to canvas
				// coordinates, is also a hit area; the photo rectangle is tried first, and its
				// area is used when it matches.
				if (nowBlock.IsPhotoRect)
				{
					double x = this.xmlPage.TransPointXmlToCanvasFX(nowBlock.BlockRect.Left);
					double y = this.xmlPage.TransPointXmlToCanvasFY(nowBlock.BlockRect.Top);
					double w = this.xmlPage.TransLengthXmlToCanvasF(nowBlock.BlockRect.Width);
					double h = this.xmlPage.TransLengthXmlToCanvasF(nowBlock.BlockRect.Height);

					if (phir.PhotoRect.Top <= mouseY && mouseY <= phir.PhotoRect.Top + phir.PhotoRect.Height
						&& phir.PhotoRect.Left <= museX && museX <= phir.PhotoRect.Left + phir.PhotoRect.Width)
					{
						IsInPhoto = true;
						PhotoRectArea = phir.PhotoRect.Width * phir.PhotoRect.Height;
					}
					else if (y <= mouseY && mouseY <= y + h && x <= museX && museX <= x + w)
					{
						IsInPhoto = true;
						PhotoRectArea = w * h;
					}
				}
				else
				{
					if (phir.PhotoRect.Top <= mouseY && mouseY <= phir.PhotoRect.Top + phir.PhotoRect.Height)
					{
						if (phir.PhotoRect.Left <= museX && museX <= phir.PhotoRect.Left + phir.PhotoRect.Width)
						{
							IsInPhoto = true;

							PhotoRectArea = phir.PhotoRect.Width * phir.PhotoRect.Height;
						}
					}
				}

				if (IsInPhoto && System.IO.Path.GetExtension(phir.PhotoImageList.Keys.First().GetExtensionFileName()).ToLower() == ".jpg")
				{
					if (value == null)
					{
						value = phir;
					}
					else if (value.PhotoRect.Width * value.PhotoRect.Height > PhotoRectArea)
					{
						value = phir;
					}
				}
			}
			return value;
		}
		return null;
	}

	/// <summary>
	/// Balloons are photo items whose first image has a .txt extension; the smallest containing one
	/// wins, edges included.
	/// </summary>
	private BelvoZo.PhotoInfo InBalloonArea(int museX, int mouseY)
	{
		if (this.ExtendViewFlag && this.PdfRasterLoaded)
		{
			BelvoZo.PhotoInfo value = null;
			foreach (BelvoZo.PhotoInfo phir in this.xmlPage.PhotoList)
			{
				if (phir.PhotoRect.Top <= mouseY && mouseY <= phir.PhotoRect.Top + phir.PhotoRect.Height)
				{
					if (phir.PhotoRect.Left <= museX && museX <= phir.PhotoRect.Left + phir.PhotoRect.Width)
					{
						if (System.IO.Path.GetExtension(phir.PhotoImageList.Keys.First().GetExtensionFileName()).ToLower() == ".txt")
						{
							double PhotoRectArea = phir.PhotoRect.Width * phir.PhotoRect.Height;
							if (value == null)
							{
								value = phir;
							}
							else if (value.PhotoRect.Width * value.PhotoRect.Height > PhotoRectArea)
							{
								value = phir;
							}
						}
					}
				}
			}
			return value;
		}
		return null;
	}

	/// <summary>
	/// Zooms while keeping the point at the view centre fixed. rate is how far across the scaled
	/// image that point lies, and the offset moves by (old size - new size) * rate. Example: width
	/// 1000, zoom 1, client 800, rx 0: rate 0.4, zooming to 2 moves rx by -1000 * 0.4 = -400.
	/// </summary>
	public void Zooming(double Zoom)
	{
		int bgWidth = 0;
		int bgHeight = 0;
		int bgImageWidth = 0;
		int bgImageHeight = 0;
		try
		{
			bgWidth = this.ClientSize.Width;
			bgHeight = this.ClientSize.Height;
			bgImageWidth = this.BGImage.Width;
			bgImageHeight = this.BGImage.Height;
		}
		catch
		{
		}
		double beforeZoom = this.ZoomSize;
		int foX = 0, foY = 0;
		double rateX = 0.5, rateY = 0.5;
		foY = bgHeight / 2 - this.ry;
		foX = bgWidth / 2 - this.rx;
		//A:  原点（左上）から視線座標までの距離の比率。
		rateY = foY / (bgImageHeight * beforeZoom);
		rateX = foX / (bgImageWidth * beforeZoom);
		double Width = (double)bgImageWidth * beforeZoom;
		double Height = (double)bgImageHeight * beforeZoom;
		double newWidth = (double)bgImageWidth * Zoom;
		double newHeight = (double)bgImageHeight * Zoom;
		double moveXPoint = Width - newWidth;
		double moveYPoint = Height - newHeight;
		int mx = (int)Math.Round(moveXPoint * rateX);
		int my = (int)Math.Round(moveYPoint * rateY);
		rx = rx + mx;
		ry = ry + my;
		this.DrawPdfImage(rx, ry, Zoom);
		this.ZoomSize = Zoom;
	}

	//  下記はマウスの座標を中心に拡大縮小する
	public void Zooming(int x, int y, double Zoom)
	{
		// Example of anchoring at the pointer: width 1000, zoom 1, rx 0 and x 100 give rate 0.1;
		// zooming to 2 moves rx to -100, so image point 100 (now 200 scaled) stays under x = 100.
		int bgWidth = 0;
		int bgHeight = 0;
		int bgImageWidth = 0;
		int bgImageHeight = 0;
		try
		{
			bgWidth = (this.ClientSize.Width);
			bgHeight = (this.ClientSize.Height);
			bgImageWidth = this.BGImage.Width;
			bgImageHeight = this.BGImage.Height;
		}
		catch
		{
		}
		// An unchanged zoom returns before any redraw.
		if (ZoomSize == Zoom)
		{
			return;
		}
		double beforeZoom = this.ZoomSize;
		int foX = 0, foY = 0;
		double rateX = 0.5, rateY = 0.5;
		foY = y - this.ry;
		foX = x - this.rx;
		//A:  原点（左上）から視線座標までの距離の比率。
		rateY = foY / (bgImageHeight * beforeZoom);
		rateX = foX / (bgImageWidth * beforeZoom);
		double Width = (double)bgImageWidth * beforeZoom;
		double Height = (double)bgImageHeight * beforeZoom;
		double newWidth = (double)bgImageWidth * Zoom;
		double newHeight = (double)bgImageHeight * Zoom;
		double moveXPoint = Width - newWidth;
		double moveYPoint = Height - newHeight;
		int mx = (int)Math.Round(moveXPoint * rateX);
		int my = (int)Math.Round(moveYPoint * rateY);
		rx = rx + mx;
		ry = ry + my;
		this.DrawPdfImage(rx, ry, Zoom);
		this.ZoomSize = Zoom;
	}

	/// <summary>
	/// Steps to the largest zoom level below the current zoom, which is compared in percent rounded
	/// to 0.1 (0.8 becomes 80.0). Example: levels 25, 50, 75, 100, 150 at 100 % end on 75; with no
	/// lower level the first level is used.
	/// </summary>
	public void ZoomOut()
	{
		this.BGWorking = true;
		int i = this.ZoomRitu.Count - 1;
		for (int j = this.ZoomRitu.Count - 1; j >= 0; j--)
		{
			if (this.ZoomRitu[j] < System.Math.Round((double)(this.ZoomSize * 1000.0)) / 10.0)
			{
				break;
			}
			i--;
		}
		if (i < 0)
		{
			i = 0;
		}
		this.Zooming(double.Parse(this.ZoomRitu[i].ToString()) / 100.0);
		this.BGWorking = false;
	}

	/// <summary>
	/// Steps to the first zoom level above the current zoom. Example: levels 25, 50, 75, 100, 150
	/// at 100 % give 150; with no higher level the last level is used.
	/// </summary>
	public void ZoomIn()
	{
		this.BGWorking = true;
		int i = 0;
		for (int j = 0; j < this.ZoomRitu.Count; j++)
		{
			if (this.ZoomRitu[j] > System.Math.Round((double)(this.ZoomSize * 1000.0)) / 10.0)
			{
				break;
			}
			i++;
		}
		if (i > this.ZoomRitu.Count - 1)
		{
			i = this.ZoomRitu.Count - 1;
		}
		this.Zooming(double.Parse(this.ZoomRitu[i].ToString()) / 100.0);
		this.BGWorking = false;
	}
}
