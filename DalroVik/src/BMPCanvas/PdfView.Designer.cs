using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


using Ionic.Zip;


using DalroVik;


namespace BMPCanvas
{
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// Designer layout: all controls start suspended and resume at the end, so every property
        /// is set before any layout runs.
        /// </summary>
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfView));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomInToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripJpegThumb = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuShowJpage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.全て選択ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全てチェック解除EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PageUseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextPageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lastPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PanAndZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.horizontalFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.screenFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RotateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightTurnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftTurnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.PrevFileButton = new System.Windows.Forms.Button();
            this.NextFileButton = new System.Windows.Forms.Button();
            this.savePdfButton = new System.Windows.Forms.Button();
            this.ThumbOpenButton = new System.Windows.Forms.Button();
            this.LastPageButton = new System.Windows.Forms.Button();
            this.TopPageButton = new System.Windows.Forms.Button();
            this.ExtendDrawButon = new System.Windows.Forms.Button();
            this.LimitZoomRadioButton = new System.Windows.Forms.RadioButton();
            this.PageDownButton = new System.Windows.Forms.Button();
            this.HorizontalFitButton = new System.Windows.Forms.Button();
            this.ZoomOutButton = new System.Windows.Forms.Button();
            this.PageUpButton = new System.Windows.Forms.Button();
            this.PageBox1 = new System.Windows.Forms.ComboBox();
            this.ZoomInButtun = new System.Windows.Forms.Button();
            this.RightTurnButton = new System.Windows.Forms.Button();
            this.LeftTurnButton = new System.Windows.Forms.Button();
            this.ZoomComboBox = new System.Windows.Forms.ComboBox();
            this.ScreenSizeFitButton = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.PanRadioButton = new System.Windows.Forms.RadioButton();
            this.ColorSizeButton = new System.Windows.Forms.Button();
            this.EditSelectButton = new System.Windows.Forms.RadioButton();
            this.EditCameraButton = new System.Windows.Forms.RadioButton();
            this.EditCheckButton = new System.Windows.Forms.RadioButton();
            this.EditMemoButton = new System.Windows.Forms.RadioButton();
            this.SyncButton = new System.Windows.Forms.Button();
            this.contextMenuStripBalloon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.別ウィンドウで表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemBalloonSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBalloonUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControlThumb = new System.Windows.Forms.TabControl();
            this.tabPagePdf = new System.Windows.Forms.TabPage();
            this.tabPageJpeg = new System.Windows.Forms.TabPage();
            this.linkLabelNotes = new System.Windows.Forms.LinkLabel();
            this.labelTargetPhoto = new System.Windows.Forms.Label();
            this.labelTargetTitlePhoto = new System.Windows.Forms.Label();
            this.buttonPhotoFilter = new System.Windows.Forms.Button();
            this.buttonPhotoAlbum = new System.Windows.Forms.Button();
            this.photoMode = new System.Windows.Forms.GroupBox();
            this.PhotoAndDrawing = new System.Windows.Forms.RadioButton();
            this.PurePhoto = new System.Windows.Forms.RadioButton();
            this.buttonSaveReport = new System.Windows.Forms.Button();
            this.buttonSaveJpeg = new System.Windows.Forms.Button();
            this.thumbnailPanel = new BMPCanvas.PageThumbnailPanel();
            this.listViewJpegThumb = new DalroVik.ListViewNF();
            this.tabPageBalloon = new System.Windows.Forms.TabPage();
            this.labelTargetBalloon = new System.Windows.Forms.Label();
            this.labelTargetTitleBalloon = new System.Windows.Forms.Label();
            this.buttonReportCustom = new System.Windows.Forms.Button();
            this.buttonBalloonFilter = new System.Windows.Forms.Button();
            this.buttonReportOriginal = new System.Windows.Forms.Button();
            this.listViewBalloon = new DalroVik.ListViewNF();
            this.EditToolPanel = new System.Windows.Forms.Panel();
            this.EditEndButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.PageControlBar = new System.Windows.Forms.Panel();
            this.ToolBarPanel = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.MaxPageLabel = new System.Windows.Forms.Label();
            this.PreViewPanel = new PreView();
            this.contextMenuColorSize = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuColorSizeThickness = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_5 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_14 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_16 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeThickness_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_14 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_16 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_20 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_26 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_34 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeSize_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Black = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Red = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Green = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Blue = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Yellow = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Purple = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_SkyBlue = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_White = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeColor_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_315 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_45 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_90 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_135 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_180 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_225 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuColorSizeDirection_270 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_5 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_14 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_16 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_14 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_16 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_20 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_26 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_34 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Black = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Red = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Green = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Blue = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Yellow = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Purple = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_SkyBlue = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_White = new System.Windows.Forms.ToolStripMenuItem();
            this.editColorToolStripMenuItem1_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.contextMenuMemo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuMemoLine = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoLineLine = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoLineArrow = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoShape = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoShapeSquare = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoString = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoStringString = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoStringEnclosure = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoStringBalloon = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMemoStringBalloonSetNo = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheck = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuCheckDateSet = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckTimeSet = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckChekRev = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckCircle = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckCross = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckTriangle = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCheckString = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCamera = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuCameraDateSet = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraBlackBoardSet = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPin = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraWithLeader = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraFirstPin = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraSetPinNo = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_m45 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_45 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_90 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_135 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_180 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_m135 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCameraPinDirection_m90 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextIconSelectMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextSelectMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.stringToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.editColorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editThicknessToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editSizeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editCommentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_m45 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_45 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_90 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_135 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_180 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_m135 = new System.Windows.Forms.ToolStripMenuItem();
            this.editDirectionToolStripMenuItem1_m90 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.otherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStripJpegThumb.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStripBalloon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControlThumb.SuspendLayout();
            this.tabPageJpeg.SuspendLayout();
            this.photoMode.SuspendLayout();
            this.tabPageBalloon.SuspendLayout();
            this.EditToolPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.PageControlBar.SuspendLayout();
            this.ToolBarPanel.SuspendLayout();
            this.contextMenuColorSize.SuspendLayout();
            this.contextMenuMemo.SuspendLayout();
            this.contextMenuCheck.SuspendLayout();
            this.contextMenuCamera.SuspendLayout();
            this.contextSelectMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Coment.png");
            this.imageList1.Images.SetKeyName(1, "Detailed.png");
            this.imageList1.Images.SetKeyName(2, "DownPage.png");
            this.imageList1.Images.SetKeyName(3, "Expansion.png");
            this.imageList1.Images.SetKeyName(4, "FastPage.png");
            this.imageList1.Images.SetKeyName(5, "HAND.png");
            this.imageList1.Images.SetKeyName(6, "ICON.png");
            this.imageList1.Images.SetKeyName(7, "LastPage.png");
            this.imageList1.Images.SetKeyName(8, "Left.png");
            this.imageList1.Images.SetKeyName(9, "LIST.png");
            this.imageList1.Images.SetKeyName(10, "Minus.png");
            this.imageList1.Images.SetKeyName(11, "Off-DownPage.png");
            this.imageList1.Images.SetKeyName(12, "Off-FastPage.png");
            this.imageList1.Images.SetKeyName(13, "Off-LastPage.png");
            this.imageList1.Images.SetKeyName(14, "Off-UpPage.png");
            this.imageList1.Images.SetKeyName(15, "Plus.png");
            this.imageList1.Images.SetKeyName(16, "Right.png");
            this.imageList1.Images.SetKeyName(17, "Search.png");
            this.imageList1.Images.SetKeyName(18, "Thumbnail.png");
            this.imageList1.Images.SetKeyName(19, "UpPage.png");
            this.imageList1.Images.SetKeyName(20, "Menu.png");
            this.imageList1.Images.SetKeyName(21, "PageLevel.png");
            this.imageList1.Images.SetKeyName(22, "WindowSize.png");
            this.imageList1.Images.SetKeyName(23, "WriteOFF.png");
            this.imageList1.Images.SetKeyName(24, "WriteOn.png");
            this.imageList1.Images.SetKeyName(25, "ThumbnailView.png");
            this.imageList1.Images.SetKeyName(26, "ThumbnailViewOff2.png");
            this.imageList1.Images.SetKeyName(27, "BackFile.png");
            this.imageList1.Images.SetKeyName(28, "NextFile.png");
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem1,
            this.zoomOutToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(175, 48);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // zoomInToolStripMenuItem1
            // 
            this.zoomInToolStripMenuItem1.Name = "zoomInToolStripMenuItem1";
            this.zoomInToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            this.zoomInToolStripMenuItem1.Text = "サムネイルを拡大する";
            this.zoomInToolStripMenuItem1.Click += new System.EventHandler(this.zoomInToolStripMenuItem1_Click);
            // 
            // zoomOutToolStripMenuItem1
            // 
            this.zoomOutToolStripMenuItem1.Name = "zoomOutToolStripMenuItem1";
            this.zoomOutToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            this.zoomOutToolStripMenuItem1.Text = "サムネイルを縮小する";
            this.zoomOutToolStripMenuItem1.Click += new System.EventHandler(this.zoomOutToolStripMenuItem1_Click);
            // 
            // contextMenuStripJpegThumb
            // 
            this.contextMenuStripJpegThumb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuShowJpage,
            this.toolStripSeparator1,
            this.全て選択ToolStripMenuItem,
            this.全てチェック解除EToolStripMenuItem});
            this.contextMenuStripJpegThumb.Name = "contextMenuStripJpegThumb";
            this.contextMenuStripJpegThumb.Size = new System.Drawing.Size(149, 76);
            this.contextMenuStripJpegThumb.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripJpegThumb_Opening);
            // 
            // MenuShowJpage
            // 
            this.MenuShowJpage.Name = "MenuShowJpage";
            this.MenuShowJpage.Size = new System.Drawing.Size(148, 22);
            this.MenuShowJpage.Text = "画像の表示(&D)";
            this.MenuShowJpage.Click += new System.EventHandler(this.MenuShowJpage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // 全て選択ToolStripMenuItem
            // 
            this.全て選択ToolStripMenuItem.Name = "全て選択ToolStripMenuItem";
            this.全て選択ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.全て選択ToolStripMenuItem.Text = "全て選択(&A)";
            this.全て選択ToolStripMenuItem.Click += new System.EventHandler(this.全て選択ToolStripMenuItem_Click);
            // 
            // 全てチェック解除EToolStripMenuItem
            // 
            this.全てチェック解除EToolStripMenuItem.Name = "全てチェック解除EToolStripMenuItem";
            this.全てチェック解除EToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.全てチェック解除EToolStripMenuItem.Text = "全て解除(&E)";
            this.全てチェック解除EToolStripMenuItem.Click += new System.EventHandler(this.全てチェック解除EToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PageUseToolStripMenuItem,
            this.PanAndZoomToolStripMenuItem,
            this.FitToolStripMenuItem,
            this.RotateToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(139, 92);
            // 
            // PageUseToolStripMenuItem
            // 
            this.PageUseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.topPageToolStripMenuItem,
            this.nextPageToolStripMenuItem,
            this.nextPageToolStripMenuItem1,
            this.lastPageToolStripMenuItem,
            this.pageViewToolStripMenuItem});
            this.PageUseToolStripMenuItem.Name = "PageUseToolStripMenuItem";
            this.PageUseToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.PageUseToolStripMenuItem.Text = "ページ操作";
            // 
            // topPageToolStripMenuItem
            // 
            this.topPageToolStripMenuItem.CheckOnClick = true;
            this.topPageToolStripMenuItem.Name = "topPageToolStripMenuItem";
            this.topPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.topPageToolStripMenuItem.Text = "最初のページへ";
            // 
            // nextPageToolStripMenuItem
            // 
            this.nextPageToolStripMenuItem.CheckOnClick = true;
            this.nextPageToolStripMenuItem.Name = "nextPageToolStripMenuItem";
            this.nextPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.nextPageToolStripMenuItem.Text = "前のページへ";
            // 
            // nextPageToolStripMenuItem1
            // 
            this.nextPageToolStripMenuItem1.CheckOnClick = true;
            this.nextPageToolStripMenuItem1.Name = "nextPageToolStripMenuItem1";
            this.nextPageToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.nextPageToolStripMenuItem1.Text = "次のページへ";
            // 
            // lastPageToolStripMenuItem
            // 
            this.lastPageToolStripMenuItem.CheckOnClick = true;
            this.lastPageToolStripMenuItem.Name = "lastPageToolStripMenuItem";
            this.lastPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.lastPageToolStripMenuItem.Text = "最後のページへ";
            // 
            // pageViewToolStripMenuItem
            // 
            this.pageViewToolStripMenuItem.CheckOnClick = true;
            this.pageViewToolStripMenuItem.Name = "pageViewToolStripMenuItem";
            this.pageViewToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.pageViewToolStripMenuItem.Text = "ページ表示";
            // 
            // PanAndZoomToolStripMenuItem
            // 
            this.PanAndZoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.panToolStripMenuItem,
            this.selectZoomToolStripMenuItem,
            this.toolStripMenuItem1,
            this.zoomOutToolStripMenuItem,
            this.zoomInToolStripMenuItem,
            this.zoomToolStripMenuItem});
            this.PanAndZoomToolStripMenuItem.Name = "PanAndZoomToolStripMenuItem";
            this.PanAndZoomToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.PanAndZoomToolStripMenuItem.Text = "パンとズーム";
            // 
            // panToolStripMenuItem
            // 
            this.panToolStripMenuItem.CheckOnClick = true;
            this.panToolStripMenuItem.Name = "panToolStripMenuItem";
            this.panToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.panToolStripMenuItem.Text = "パンスクロール";
            // 
            // selectZoomToolStripMenuItem
            // 
            this.selectZoomToolStripMenuItem.CheckOnClick = true;
            this.selectZoomToolStripMenuItem.Name = "selectZoomToolStripMenuItem";
            this.selectZoomToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.selectZoomToolStripMenuItem.Text = "範囲を指定してズーム";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(171, 6);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.CheckOnClick = true;
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.zoomOutToolStripMenuItem.Text = "縮小";
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.CheckOnClick = true;
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.zoomInToolStripMenuItem.Text = "拡大";
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.CheckOnClick = true;
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.zoomToolStripMenuItem.Text = "ズーム率表示";
            // 
            // FitToolStripMenuItem
            // 
            this.FitToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.horizontalFitToolStripMenuItem,
            this.screenFitToolStripMenuItem});
            this.FitToolStripMenuItem.Name = "FitToolStripMenuItem";
            this.FitToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.FitToolStripMenuItem.Text = "画面にフィット";
            // 
            // horizontalFitToolStripMenuItem
            // 
            this.horizontalFitToolStripMenuItem.CheckOnClick = true;
            this.horizontalFitToolStripMenuItem.Name = "horizontalFitToolStripMenuItem";
            this.horizontalFitToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.horizontalFitToolStripMenuItem.Text = "横幅に合わせる";
            // 
            // screenFitToolStripMenuItem
            // 
            this.screenFitToolStripMenuItem.CheckOnClick = true;
            this.screenFitToolStripMenuItem.Name = "screenFitToolStripMenuItem";
            this.screenFitToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.screenFitToolStripMenuItem.Text = "表示画面に合わせる";
            // 
            // RotateToolStripMenuItem
            // 
            this.RotateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rightTurnToolStripMenuItem,
            this.leftTurnToolStripMenuItem});
            this.RotateToolStripMenuItem.Name = "RotateToolStripMenuItem";
            this.RotateToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.RotateToolStripMenuItem.Text = "回転";
            // 
            // rightTurnToolStripMenuItem
            // 
            this.rightTurnToolStripMenuItem.CheckOnClick = true;
            this.rightTurnToolStripMenuItem.Name = "rightTurnToolStripMenuItem";
            this.rightTurnToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.rightTurnToolStripMenuItem.Text = "右に90°回転";
            // 
            // leftTurnToolStripMenuItem
            // 
            this.leftTurnToolStripMenuItem.CheckOnClick = true;
            this.leftTurnToolStripMenuItem.Name = "leftTurnToolStripMenuItem";
            this.leftTurnToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.leftTurnToolStripMenuItem.Text = "左に90°回転";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.WorkerSupportsCancellation = true;
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // PrevFileButton
            // 
            this.PrevFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PrevFileButton.ImageKey = "BackFile.png";
            this.PrevFileButton.ImageList = this.imageList1;
            this.PrevFileButton.Location = new System.Drawing.Point(13, 5);
            this.PrevFileButton.Name = "PrevFileButton";
            this.PrevFileButton.Size = new System.Drawing.Size(30, 30);
            this.PrevFileButton.TabIndex = 41;
            this.toolTip1.SetToolTip(this.PrevFileButton, "前のファイルへ");
            this.PrevFileButton.UseVisualStyleBackColor = true;
            this.PrevFileButton.Click += new System.EventHandler(this.PrevFileButton_Click);
            // 
            // NextFileButton
            // 
            this.NextFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextFileButton.ImageKey = "NextFile.png";
            this.NextFileButton.ImageList = this.imageList1;
            this.NextFileButton.Location = new System.Drawing.Point(646, 5);
            this.NextFileButton.Name = "NextFileButton";
            this.NextFileButton.Size = new System.Drawing.Size(30, 30);
            this.NextFileButton.TabIndex = 42;
            this.toolTip1.SetToolTip(this.NextFileButton, "次のファイルへ");
            this.NextFileButton.UseVisualStyleBackColor = true;
            this.NextFileButton.Click += new System.EventHandler(this.NextFileButton_Click);
            // 
            // savePdfButton
            // 
            this.savePdfButton.Image = ((System.Drawing.Image)(resources.GetObject("savePdfButton.Image")));
            this.savePdfButton.Location = new System.Drawing.Point(653, 3);
            this.savePdfButton.Name = "savePdfButton";
            this.savePdfButton.Size = new System.Drawing.Size(30, 30);
            this.savePdfButton.TabIndex = 47;
            this.toolTip1.SetToolTip(this.savePdfButton, "サーバーから取り出し");
            this.savePdfButton.UseVisualStyleBackColor = true;
            this.savePdfButton.Click += new System.EventHandler(this.savePdfButton_Click);
            // 
            // ThumbOpenButton
            // 
            this.ThumbOpenButton.ImageIndex = 25;
            this.ThumbOpenButton.ImageList = this.imageList1;
            this.ThumbOpenButton.Location = new System.Drawing.Point(10, 3);
            this.ThumbOpenButton.Name = "ThumbOpenButton";
            this.ThumbOpenButton.Size = new System.Drawing.Size(30, 30);
            this.ThumbOpenButton.TabIndex = 41;
            this.toolTip1.SetToolTip(this.ThumbOpenButton, "ページサムネイルの表示切替");
            this.ThumbOpenButton.UseVisualStyleBackColor = true;
            this.ThumbOpenButton.Click += new System.EventHandler(this.ThumbOpenButton_Click);
            // 
            // LastPageButton
            // 
            this.LastPageButton.Enabled = false;
            this.LastPageButton.ImageIndex = 13;
            this.LastPageButton.ImageList = this.imageList1;
            this.LastPageButton.Location = new System.Drawing.Point(160, 3);
            this.LastPageButton.Name = "LastPageButton";
            this.LastPageButton.Size = new System.Drawing.Size(30, 30);
            this.LastPageButton.TabIndex = 43;
            this.toolTip1.SetToolTip(this.LastPageButton, "最終ページへ");
            this.LastPageButton.UseVisualStyleBackColor = true;
            this.LastPageButton.Click += new System.EventHandler(this.LastPageButton_Click);
            // 
            // TopPageButton
            // 
            this.TopPageButton.Enabled = false;
            this.TopPageButton.ImageIndex = 12;
            this.TopPageButton.ImageList = this.imageList1;
            this.TopPageButton.Location = new System.Drawing.Point(54, 3);
            this.TopPageButton.Name = "TopPageButton";
            this.TopPageButton.Size = new System.Drawing.Size(30, 30);
            this.TopPageButton.TabIndex = 42;
            this.toolTip1.SetToolTip(this.TopPageButton, "先頭ページへ");
            this.TopPageButton.UseVisualStyleBackColor = true;
            this.TopPageButton.Click += new System.EventHandler(this.TopPageButton_Click);
            // 
            // ExtendDrawButon
            // 
            this.ExtendDrawButon.Location = new System.Drawing.Point(616, 3);
            this.ExtendDrawButon.Name = "ExtendDrawButon";
            this.ExtendDrawButon.Size = new System.Drawing.Size(30, 30);
            this.ExtendDrawButon.TabIndex = 41;
            this.toolTip1.SetToolTip(this.ExtendDrawButon, "加筆表示の切替");
            this.ExtendDrawButon.UseVisualStyleBackColor = true;
            this.ExtendDrawButon.Click += new System.EventHandler(this.ExtendDrawButon_Click);
            // 
            // LimitZoomRadioButton
            // 
            this.LimitZoomRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.LimitZoomRadioButton.AutoSize = true;
            this.LimitZoomRadioButton.ImageIndex = 17;
            this.LimitZoomRadioButton.ImageList = this.imageList1;
            this.LimitZoomRadioButton.Location = new System.Drawing.Point(39, 9);
            this.LimitZoomRadioButton.Name = "LimitZoomRadioButton";
            this.LimitZoomRadioButton.Size = new System.Drawing.Size(30, 30);
            this.LimitZoomRadioButton.TabIndex = 1;
            this.toolTip1.SetToolTip(this.LimitZoomRadioButton, "選択した領域にズーム");
            this.LimitZoomRadioButton.UseVisualStyleBackColor = true;
            this.LimitZoomRadioButton.CheckedChanged += new System.EventHandler(this.LimitZoomRadioButton_CheckedChanged);
            this.LimitZoomRadioButton.Click += new System.EventHandler(this.limitZoomButton_Click);
            // 
            // PageDownButton
            // 
            this.PageDownButton.Enabled = false;
            this.PageDownButton.ImageIndex = 11;
            this.PageDownButton.ImageList = this.imageList1;
            this.PageDownButton.Location = new System.Drawing.Point(124, 3);
            this.PageDownButton.Name = "PageDownButton";
            this.PageDownButton.Size = new System.Drawing.Size(30, 30);
            this.PageDownButton.TabIndex = 38;
            this.toolTip1.SetToolTip(this.PageDownButton, "ページを進める");
            this.PageDownButton.UseVisualStyleBackColor = true;
            this.PageDownButton.Click += new System.EventHandler(this.PageDownButton_Click);
            // 
            // HorizontalFitButton
            // 
            this.HorizontalFitButton.ImageIndex = 22;
            this.HorizontalFitButton.ImageList = this.imageList1;
            this.HorizontalFitButton.Location = new System.Drawing.Point(536, 3);
            this.HorizontalFitButton.Name = "HorizontalFitButton";
            this.HorizontalFitButton.Size = new System.Drawing.Size(30, 30);
            this.HorizontalFitButton.TabIndex = 33;
            this.toolTip1.SetToolTip(this.HorizontalFitButton, "ウインドウ幅に合わせる");
            this.HorizontalFitButton.UseVisualStyleBackColor = true;
            this.HorizontalFitButton.Click += new System.EventHandler(this.HorizontalFitButton_Click);
            // 
            // ZoomOutButton
            // 
            this.ZoomOutButton.ImageKey = "Minus.png";
            this.ZoomOutButton.ImageList = this.imageList1;
            this.ZoomOutButton.Location = new System.Drawing.Point(387, 3);
            this.ZoomOutButton.Name = "ZoomOutButton";
            this.ZoomOutButton.Size = new System.Drawing.Size(30, 30);
            this.ZoomOutButton.TabIndex = 21;
            this.toolTip1.SetToolTip(this.ZoomOutButton, "ズームアウト");
            this.ZoomOutButton.UseVisualStyleBackColor = true;
            this.ZoomOutButton.Click += new System.EventHandler(this.ZoomOutButton_Click);
            // 
            // PageUpButton
            // 
            this.PageUpButton.Enabled = false;
            this.PageUpButton.ImageIndex = 14;
            this.PageUpButton.ImageList = this.imageList1;
            this.PageUpButton.Location = new System.Drawing.Point(90, 3);
            this.PageUpButton.Name = "PageUpButton";
            this.PageUpButton.Size = new System.Drawing.Size(30, 30);
            this.PageUpButton.TabIndex = 37;
            this.toolTip1.SetToolTip(this.PageUpButton, "ページを戻す");
            this.PageUpButton.UseVisualStyleBackColor = true;
            this.PageUpButton.Click += new System.EventHandler(this.PageUpButton_Click);
            // 
            // PageBox1
            // 
            this.PageBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PageBox1.FormattingEnabled = true;
            this.PageBox1.Location = new System.Drawing.Point(196, 9);
            this.PageBox1.Name = "PageBox1";
            this.PageBox1.Size = new System.Drawing.Size(50, 20);
            this.PageBox1.TabIndex = 29;
            this.toolTip1.SetToolTip(this.PageBox1, "ページ");
            this.PageBox1.SelectedIndexChanged += new System.EventHandler(this.PageBox1_SelectedIndexChanged);
            // 
            // ZoomInButtun
            // 
            this.ZoomInButtun.ImageIndex = 15;
            this.ZoomInButtun.ImageList = this.imageList1;
            this.ZoomInButtun.Location = new System.Drawing.Point(423, 3);
            this.ZoomInButtun.Name = "ZoomInButtun";
            this.ZoomInButtun.Size = new System.Drawing.Size(30, 30);
            this.ZoomInButtun.TabIndex = 22;
            this.toolTip1.SetToolTip(this.ZoomInButtun, "ズームイン");
            this.ZoomInButtun.UseVisualStyleBackColor = true;
            this.ZoomInButtun.Click += new System.EventHandler(this.ZoomInButton_Click);
            // 
            // RightTurnButton
            // 
            this.RightTurnButton.ImageIndex = 16;
            this.RightTurnButton.ImageList = this.imageList1;
            this.RightTurnButton.Location = new System.Drawing.Point(726, 4);
            this.RightTurnButton.Name = "RightTurnButton";
            this.RightTurnButton.Size = new System.Drawing.Size(30, 30);
            this.RightTurnButton.TabIndex = 24;
            this.toolTip1.SetToolTip(this.RightTurnButton, "右に90°回転");
            this.RightTurnButton.UseVisualStyleBackColor = true;
            this.RightTurnButton.Visible = false;
            this.RightTurnButton.Click += new System.EventHandler(this.RightTurnButton_Click);
            // 
            // LeftTurnButton
            // 
            this.LeftTurnButton.ImageIndex = 8;
            this.LeftTurnButton.ImageList = this.imageList1;
            this.LeftTurnButton.Location = new System.Drawing.Point(762, 4);
            this.LeftTurnButton.Name = "LeftTurnButton";
            this.LeftTurnButton.Size = new System.Drawing.Size(30, 30);
            this.LeftTurnButton.TabIndex = 25;
            this.toolTip1.SetToolTip(this.LeftTurnButton, "左に90°回転");
            this.LeftTurnButton.UseVisualStyleBackColor = true;
            this.LeftTurnButton.Visible = false;
            this.LeftTurnButton.Click += new System.EventHandler(this.LeftTurnButton_Click);
            // 
            // ZoomComboBox
            // 
            this.ZoomComboBox.FormattingEnabled = true;
            this.ZoomComboBox.Location = new System.Drawing.Point(459, 9);
            this.ZoomComboBox.Name = "ZoomComboBox";
            this.ZoomComboBox.Size = new System.Drawing.Size(63, 20);
            this.ZoomComboBox.TabIndex = 26;
            this.toolTip1.SetToolTip(this.ZoomComboBox, "表示倍率");
            this.ZoomComboBox.SelectedIndexChanged += new System.EventHandler(this.ZoomComboBox_SelectedIndexChanged);
            this.ZoomComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ZoomComboBox_KeyUp);
            // 
            // ScreenSizeFitButton
            // 
            this.ScreenSizeFitButton.Enabled = false;
            this.ScreenSizeFitButton.ImageIndex = 21;
            this.ScreenSizeFitButton.ImageList = this.imageList1;
            this.ScreenSizeFitButton.Location = new System.Drawing.Point(572, 3);
            this.ScreenSizeFitButton.Name = "ScreenSizeFitButton";
            this.ScreenSizeFitButton.Size = new System.Drawing.Size(30, 30);
            this.ScreenSizeFitButton.TabIndex = 34;
            this.toolTip1.SetToolTip(this.ScreenSizeFitButton, "画面にフィット表示");
            this.ScreenSizeFitButton.UseVisualStyleBackColor = true;
            this.ScreenSizeFitButton.Click += new System.EventHandler(this.ScreenSizeFitButton_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(689, 3);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(30, 30);
            this.buttonPrint.TabIndex = 48;
            this.toolTip1.SetToolTip(this.buttonPrint, "取り出しと印刷");
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // PanRadioButton
            // 
            this.PanRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.PanRadioButton.AutoSize = true;
            this.PanRadioButton.Checked = true;
            this.PanRadioButton.ImageIndex = 5;
            this.PanRadioButton.ImageList = this.imageList1;
            this.PanRadioButton.Location = new System.Drawing.Point(3, 9);
            this.PanRadioButton.Name = "PanRadioButton";
            this.PanRadioButton.Size = new System.Drawing.Size(30, 30);
            this.PanRadioButton.TabIndex = 0;
            this.PanRadioButton.TabStop = true;
            this.PanRadioButton.UseVisualStyleBackColor = true;
            this.PanRadioButton.CheckedChanged += new System.EventHandler(this.PanRadioButton_CheckedChanged);
            this.PanRadioButton.Click += new System.EventHandler(this.PanButton_Click);
            // 
            // ColorSizeButton
            // 
            this.ColorSizeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ColorSizeButton.Location = new System.Drawing.Point(253, 8);
            this.ColorSizeButton.Name = "ColorSizeButton";
            this.ColorSizeButton.Size = new System.Drawing.Size(30, 30);
            this.ColorSizeButton.TabIndex = 49;
            this.ColorSizeButton.UseVisualStyleBackColor = true;
            this.ColorSizeButton.Click += new System.EventHandler(this.ColorSizeButton_Click);
            // 
            // EditSelectButton
            // 
            this.EditSelectButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.EditSelectButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.EditSelectButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.EditSelectButton.Location = new System.Drawing.Point(170, 9);
            this.EditSelectButton.Name = "EditSelectButton";
            this.EditSelectButton.Size = new System.Drawing.Size(30, 30);
            this.EditSelectButton.TabIndex = 7;
            this.EditSelectButton.TabStop = true;
            this.EditSelectButton.UseVisualStyleBackColor = true;
            this.EditSelectButton.CheckedChanged += new System.EventHandler(this.EditSelectButton_CheckedChanged);
            this.EditSelectButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EditSelectButton_MouseClick);
            // 
            // EditCameraButton
            // 
            this.EditCameraButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.EditCameraButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.EditCameraButton.Location = new System.Drawing.Point(134, 9);
            this.EditCameraButton.Name = "EditCameraButton";
            this.EditCameraButton.Size = new System.Drawing.Size(30, 30);
            this.EditCameraButton.TabIndex = 6;
            this.EditCameraButton.TabStop = true;
            this.EditCameraButton.UseVisualStyleBackColor = true;
            this.EditCameraButton.CheckedChanged += new System.EventHandler(this.EditCameraButton_CheckedChanged);
            this.EditCameraButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EditCameraButton_MouseClick);
            // 
            // EditCheckButton
            // 
            this.EditCheckButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.EditCheckButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.EditCheckButton.Enabled = false;
            this.EditCheckButton.Location = new System.Drawing.Point(222, 8);
            this.EditCheckButton.Name = "EditCheckButton";
            this.EditCheckButton.Size = new System.Drawing.Size(30, 30);
            this.EditCheckButton.TabIndex = 5;
            this.EditCheckButton.UseVisualStyleBackColor = true;
            this.EditCheckButton.Visible = false;
            this.EditCheckButton.CheckedChanged += new System.EventHandler(this.EditCheckButton_CheckedChanged);
            this.EditCheckButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EditCheckButton_MouseClick);
            // 
            // EditMemoButton
            // 
            this.EditMemoButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.EditMemoButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.EditMemoButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.EditMemoButton.Location = new System.Drawing.Point(98, 9);
            this.EditMemoButton.Name = "EditMemoButton";
            this.EditMemoButton.Size = new System.Drawing.Size(30, 30);
            this.EditMemoButton.TabIndex = 4;
            this.EditMemoButton.TabStop = true;
            this.EditMemoButton.UseVisualStyleBackColor = true;
            this.EditMemoButton.CheckedChanged += new System.EventHandler(this.EditMemoButton_CheckedChanged);
            this.EditMemoButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EditMemoButton_MouseClick);
            // 
            // SyncButton
            // 
            this.SyncButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SyncButton.Location = new System.Drawing.Point(311, 7);
            this.SyncButton.Name = "SyncButton";
            this.SyncButton.Size = new System.Drawing.Size(30, 30);
            this.SyncButton.TabIndex = 49;
            this.SyncButton.UseVisualStyleBackColor = true;
            this.SyncButton.Click += new System.EventHandler(this.SyncButton_Click);
            // 
            // contextMenuStripBalloon
            // 
            this.contextMenuStripBalloon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.別ウィンドウで表示ToolStripMenuItem,
            this.ToolStripMenuItemSeparator,
            this.ToolStripMenuItemBalloonSelectAll,
            this.ToolStripMenuItemBalloonUnselectAll});
            this.contextMenuStripBalloon.Name = "contextMenuStripBalloon";
            this.contextMenuStripBalloon.Size = new System.Drawing.Size(163, 76);
            // 
            // 別ウィンドウで表示ToolStripMenuItem
            // 
            this.別ウィンドウで表示ToolStripMenuItem.Name = "別ウィンドウで表示ToolStripMenuItem";
            this.別ウィンドウで表示ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.別ウィンドウで表示ToolStripMenuItem.Text = "別ウィンドウで表示";
            this.別ウィンドウで表示ToolStripMenuItem.Click += new System.EventHandler(this.別ウィンドウで表示ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSeparator
            // 
            this.ToolStripMenuItemSeparator.Name = "ToolStripMenuItemSeparator";
            this.ToolStripMenuItemSeparator.Size = new System.Drawing.Size(159, 6);
            // 
            // ToolStripMenuItemBalloonSelectAll
            // 
            this.ToolStripMenuItemBalloonSelectAll.Name = "ToolStripMenuItemBalloonSelectAll";
            this.ToolStripMenuItemBalloonSelectAll.Size = new System.Drawing.Size(162, 22);
            this.ToolStripMenuItemBalloonSelectAll.Text = "全て選択(&A)";
            this.ToolStripMenuItemBalloonSelectAll.Click += new System.EventHandler(this.ToolStripMenuItemBalloonSelectAll_Click);
            // 
            // ToolStripMenuItemBalloonUnselectAll
            // 
            this.ToolStripMenuItemBalloonUnselectAll.Name = "ToolStripMenuItemBalloonUnselectAll";
            this.ToolStripMenuItemBalloonUnselectAll.Size = new System.Drawing.Size(162, 22);
            this.ToolStripMenuItemBalloonUnselectAll.Text = "全て解除(&E)";
            this.ToolStripMenuItemBalloonUnselectAll.Click += new System.EventHandler(this.ToolStripMenuItemBalloonUnselectAll_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControlThumb);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.EditToolPanel);
            this.splitContainer1.Panel2.Controls.Add(this.PageControlBar);
            this.splitContainer1.Panel2.Controls.Add(this.ToolBarPanel);
            this.splitContainer1.Panel2.Controls.Add(this.PreViewPanel);
            this.splitContainer1.Panel2.Resize += new System.EventHandler(this.splitContainer1_Panel2_Resize);
            this.splitContainer1.Size = new System.Drawing.Size(1219, 599);
            this.splitContainer1.SplitterDistance = 266;
            this.splitContainer1.TabIndex = 31;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            this.splitContainer1.Resize += new System.EventHandler(this.splitContainer1_Resize);
            // 
            // tabControlThumb
            // 
            this.tabControlThumb.Controls.Add(this.tabPagePdf);
            this.tabControlThumb.Controls.Add(this.tabPageJpeg);
            this.tabControlThumb.Controls.Add(this.tabPageBalloon);
            this.tabControlThumb.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabControlThumb.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlThumb.Location = new System.Drawing.Point(5, 13);
            this.tabControlThumb.Name = "tabControlThumb";
            this.tabControlThumb.SelectedIndex = 0;
            this.tabControlThumb.Size = new System.Drawing.Size(262, 373);
            this.tabControlThumb.TabIndex = 0;
            this.tabControlThumb.Visible = false;
            this.tabControlThumb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlThumb_DrawItem);
            this.tabControlThumb.SelectedIndexChanged += new System.EventHandler(this.tabControlThumb_SelectedIndexChanged);
            this.tabControlThumb.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlThumb_Selecting);
            this.tabControlThumb.Click += new System.EventHandler(this.tabControlThumb_Click);
            this.tabControlThumb.MouseLeave += new System.EventHandler(this.tabControlThumb_MouseLeave);
            // 
            // tabPagePdf
            // 
            this.tabPagePdf.Location = new System.Drawing.Point(4, 22);
            this.tabPagePdf.Name = "tabPagePdf";
            this.tabPagePdf.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePdf.Size = new System.Drawing.Size(254, 347);
            this.tabPagePdf.TabIndex = 0;
            this.tabPagePdf.Text = "ページ";
            this.tabPagePdf.UseVisualStyleBackColor = true;
            // 
            // tabPageJpeg
            // 
            this.tabPageJpeg.Controls.Add(this.linkLabelNotes);
            this.tabPageJpeg.Controls.Add(this.labelTargetPhoto);
            this.tabPageJpeg.Controls.Add(this.labelTargetTitlePhoto);
            this.tabPageJpeg.Controls.Add(this.buttonPhotoFilter);
            this.tabPageJpeg.Controls.Add(this.buttonPhotoAlbum);
            this.tabPageJpeg.Controls.Add(this.photoMode);
            this.tabPageJpeg.Controls.Add(this.buttonSaveReport);
            this.tabPageJpeg.Controls.Add(this.buttonSaveJpeg);
            this.tabPageJpeg.Controls.Add(this.thumbnailPanel);
            this.tabPageJpeg.Controls.Add(this.listViewJpegThumb);
            this.tabPageJpeg.Location = new System.Drawing.Point(4, 22);
            this.tabPageJpeg.Name = "tabPageJpeg";
            this.tabPageJpeg.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageJpeg.Size = new System.Drawing.Size(254, 347);
            this.tabPageJpeg.TabIndex = 1;
            this.tabPageJpeg.Text = "写真";
            this.tabPageJpeg.UseVisualStyleBackColor = true;
            // 
            // linkLabelNotes
            // 
            this.linkLabelNotes.AutoSize = true;
            this.linkLabelNotes.Location = new System.Drawing.Point(133, 46);
            this.linkLabelNotes.Name = "linkLabelNotes";
            this.linkLabelNotes.Size = new System.Drawing.Size(53, 12);
            this.linkLabelNotes.TabIndex = 8;
            this.linkLabelNotes.TabStop = true;
            this.linkLabelNotes.Text = "注意事項";
            this.linkLabelNotes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelNotes_LinkClicked);
            // 
            // labelTargetPhoto
            // 
            this.labelTargetPhoto.AutoSize = true;
            this.labelTargetPhoto.Location = new System.Drawing.Point(86, 100);
            this.labelTargetPhoto.Name = "labelTargetPhoto";
            this.labelTargetPhoto.Size = new System.Drawing.Size(35, 12);
            this.labelTargetPhoto.TabIndex = 5;
            this.labelTargetPhoto.Text = "label1";
            // 
            // labelTargetTitlePhoto
            // 
            this.labelTargetTitlePhoto.Location = new System.Drawing.Point(5, 100);
            this.labelTargetTitlePhoto.Name = "labelTargetTitlePhoto";
            this.labelTargetTitlePhoto.Size = new System.Drawing.Size(85, 12);
            this.labelTargetTitlePhoto.TabIndex = 4;
            this.labelTargetTitlePhoto.Text = "加筆表示：";
            this.labelTargetTitlePhoto.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonPhotoFilter
            // 
            this.buttonPhotoFilter.Location = new System.Drawing.Point(7, 41);
            this.buttonPhotoFilter.Name = "buttonPhotoFilter";
            this.buttonPhotoFilter.Size = new System.Drawing.Size(106, 23);
            this.buttonPhotoFilter.TabIndex = 1;
            this.buttonPhotoFilter.Text = "対象を選択";
            this.buttonPhotoFilter.UseVisualStyleBackColor = true;
            this.buttonPhotoFilter.Click += new System.EventHandler(this.buttonPhotoFilter_Click);
            // 
            // buttonPhotoAlbum
            // 
            this.buttonPhotoAlbum.Location = new System.Drawing.Point(119, 70);
            this.buttonPhotoAlbum.Name = "buttonPhotoAlbum";
            this.buttonPhotoAlbum.Size = new System.Drawing.Size(130, 23);
            this.buttonPhotoAlbum.TabIndex = 3;
            this.buttonPhotoAlbum.Text = "写真帳出力";
            this.buttonPhotoAlbum.UseVisualStyleBackColor = true;
            this.buttonPhotoAlbum.Visible = false;
            this.buttonPhotoAlbum.Click += new System.EventHandler(this.buttonPhotoAlbum_Click);
            // 
            // photoMode
            // 
            this.photoMode.Controls.Add(this.PhotoAndDrawing);
            this.photoMode.Controls.Add(this.PurePhoto);
            this.photoMode.Location = new System.Drawing.Point(7, 0);
            this.photoMode.Name = "photoMode";
            this.photoMode.Size = new System.Drawing.Size(179, 35);
            this.photoMode.TabIndex = 0;
            this.photoMode.TabStop = false;
            // 
            // PhotoAndDrawing
            // 
            this.PhotoAndDrawing.AutoSize = true;
            this.PhotoAndDrawing.Checked = true;
            this.PhotoAndDrawing.Location = new System.Drawing.Point(6, 13);
            this.PhotoAndDrawing.Name = "PhotoAndDrawing";
            this.PhotoAndDrawing.Size = new System.Drawing.Size(77, 16);
            this.PhotoAndDrawing.TabIndex = 0;
            this.PhotoAndDrawing.TabStop = true;
            this.PhotoAndDrawing.Text = "写真+加筆";
            this.PhotoAndDrawing.UseVisualStyleBackColor = true;
            this.PhotoAndDrawing.CheckedChanged += new System.EventHandler(this.PhotoAndDrawing_CheckedChanged);
            // 
            // PurePhoto
            // 
            this.PurePhoto.AutoSize = true;
            this.PurePhoto.Location = new System.Drawing.Point(106, 13);
            this.PurePhoto.Name = "PurePhoto";
            this.PurePhoto.Size = new System.Drawing.Size(47, 16);
            this.PurePhoto.TabIndex = 1;
            this.PurePhoto.TabStop = true;
            this.PurePhoto.Text = "写真";
            this.PurePhoto.UseVisualStyleBackColor = true;
            this.PurePhoto.CheckedChanged += new System.EventHandler(this.PurePhoto_CheckedChanged);
            // 
            // buttonSaveReport
            // 
            this.buttonSaveReport.Location = new System.Drawing.Point(119, 70);
            this.buttonSaveReport.Name = "buttonSaveReport";
            this.buttonSaveReport.Size = new System.Drawing.Size(106, 23);
            this.buttonSaveReport.TabIndex = 1;
            this.buttonSaveReport.Text = "写真帳出力";
            this.buttonSaveReport.UseVisualStyleBackColor = true;
            this.buttonSaveReport.Visible = false;
            this.buttonSaveReport.Click += new System.EventHandler(this.buttonSaveReport_Click);
            // 
            // buttonSaveJpeg
            // 
            this.buttonSaveJpeg.Location = new System.Drawing.Point(7, 70);
            this.buttonSaveJpeg.Name = "buttonSaveJpeg";
            this.buttonSaveJpeg.Size = new System.Drawing.Size(106, 23);
            this.buttonSaveJpeg.TabIndex = 2;
            this.buttonSaveJpeg.Text = "写真取出";
            this.buttonSaveJpeg.UseVisualStyleBackColor = true;
            this.buttonSaveJpeg.Click += new System.EventHandler(this.buttonSaveJpeg_Click);
            // 
            // thumbnailPanel
            // 
            this.thumbnailPanel.BackColor = System.Drawing.Color.Gray;
            this.thumbnailPanel.ContextMenuStrip = this.contextMenuStrip2;
            this.thumbnailPanel.Location = new System.Drawing.Point(39, 175);
            this.thumbnailPanel.Name = "thumbnailPanel";
            this.thumbnailPanel.Size = new System.Drawing.Size(262, 311);
            this.thumbnailPanel.TabIndex = 7;
            this.thumbnailPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.thumbnailPanel_MouseUp);
            // 
            // listViewJpegThumb
            // 
            this.listViewJpegThumb.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewJpegThumb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewJpegThumb.BackColor = System.Drawing.Color.White;
            this.listViewJpegThumb.CheckBoxes = true;
            this.listViewJpegThumb.ContextMenuStrip = this.contextMenuStripJpegThumb;
            this.listViewJpegThumb.Location = new System.Drawing.Point(3, 115);
            this.listViewJpegThumb.MultiSelect = false;
            this.listViewJpegThumb.Name = "listViewJpegThumb";
            this.listViewJpegThumb.Size = new System.Drawing.Size(248, 229);
            this.listViewJpegThumb.TabIndex = 6;
            this.listViewJpegThumb.UseCompatibleStateImageBehavior = false;
            this.listViewJpegThumb.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewJpegThumb_DrawItem);
            this.listViewJpegThumb.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewJpegThumb_ItemCheck);
            this.listViewJpegThumb.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewJpegThumb_ItemDrag);
            this.listViewJpegThumb.DoubleClick += new System.EventHandler(this.listViewJpegThumb_DoubleClick);
            this.listViewJpegThumb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewJpegThumb_MouseDown);
            this.listViewJpegThumb.MouseEnter += new System.EventHandler(this.listViewJpegThumb_MouseEnter);
            this.listViewJpegThumb.MouseLeave += new System.EventHandler(this.listViewJpegThumb_MouseLeave);
            // 
            // tabPageBalloon
            // 
            this.tabPageBalloon.Controls.Add(this.labelTargetBalloon);
            this.tabPageBalloon.Controls.Add(this.labelTargetTitleBalloon);
            this.tabPageBalloon.Controls.Add(this.buttonReportCustom);
            this.tabPageBalloon.Controls.Add(this.buttonBalloonFilter);
            this.tabPageBalloon.Controls.Add(this.buttonReportOriginal);
            this.tabPageBalloon.Controls.Add(this.listViewBalloon);
            this.tabPageBalloon.Location = new System.Drawing.Point(4, 22);
            this.tabPageBalloon.Name = "tabPageBalloon";
            this.tabPageBalloon.Size = new System.Drawing.Size(254, 347);
            this.tabPageBalloon.TabIndex = 3;
            this.tabPageBalloon.Text = "吹き出し";
            this.tabPageBalloon.UseVisualStyleBackColor = true;
            // 
            // labelTargetBalloon
            // 
            this.labelTargetBalloon.AutoSize = true;
            this.labelTargetBalloon.Location = new System.Drawing.Point(87, 64);
            this.labelTargetBalloon.Name = "labelTargetBalloon";
            this.labelTargetBalloon.Size = new System.Drawing.Size(35, 12);
            this.labelTargetBalloon.TabIndex = 8;
            this.labelTargetBalloon.Text = "label1";
            // 
            // labelTargetTitleBalloon
            // 
            this.labelTargetTitleBalloon.Location = new System.Drawing.Point(5, 63);
            this.labelTargetTitleBalloon.Name = "labelTargetTitleBalloon";
            this.labelTargetTitleBalloon.Size = new System.Drawing.Size(87, 12);
            this.labelTargetTitleBalloon.TabIndex = 2;
            this.labelTargetTitleBalloon.Text = "加筆表示：";
            this.labelTargetTitleBalloon.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonReportCustom
            // 
            this.buttonReportCustom.Location = new System.Drawing.Point(8, 33);
            this.buttonReportCustom.Name = "buttonReportCustom";
            this.buttonReportCustom.Size = new System.Drawing.Size(111, 23);
            this.buttonReportCustom.TabIndex = 1;
            this.buttonReportCustom.Text = "報告書出力";
            this.buttonReportCustom.UseVisualStyleBackColor = true;
            this.buttonReportCustom.Visible = false;
            this.buttonReportCustom.Click += new System.EventHandler(this.buttonReportCustom_Click);
            // 
            // buttonBalloonFilter
            // 
            this.buttonBalloonFilter.Location = new System.Drawing.Point(7, 4);
            this.buttonBalloonFilter.Name = "buttonBalloonFilter";
            this.buttonBalloonFilter.Size = new System.Drawing.Size(111, 23);
            this.buttonBalloonFilter.TabIndex = 0;
            this.buttonBalloonFilter.Text = "対象を選択";
            this.buttonBalloonFilter.UseVisualStyleBackColor = true;
            this.buttonBalloonFilter.Click += new System.EventHandler(this.buttonBalloonFilter_Click);
            // 
            // buttonReportOriginal
            // 
            this.buttonReportOriginal.Location = new System.Drawing.Point(7, 33);
            this.buttonReportOriginal.Name = "buttonReportOriginal";
            this.buttonReportOriginal.Size = new System.Drawing.Size(111, 23);
            this.buttonReportOriginal.TabIndex = 7;
            this.buttonReportOriginal.Text = "報告書出力";
            this.buttonReportOriginal.UseVisualStyleBackColor = true;
            this.buttonReportOriginal.Visible = false;
            this.buttonReportOriginal.Click += new System.EventHandler(this.buttonReportOriginal_Click);
            // 
            // listViewBalloon
            // 
            this.listViewBalloon.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewBalloon.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewBalloon.BackColor = System.Drawing.Color.White;
            this.listViewBalloon.CheckBoxes = true;
            this.listViewBalloon.ContextMenuStrip = this.contextMenuStripBalloon;
            this.listViewBalloon.Location = new System.Drawing.Point(3, 78);
            this.listViewBalloon.MultiSelect = false;
            this.listViewBalloon.Name = "listViewBalloon";
            this.listViewBalloon.Size = new System.Drawing.Size(248, 266);
            this.listViewBalloon.TabIndex = 4;
            this.listViewBalloon.UseCompatibleStateImageBehavior = false;
            this.listViewBalloon.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewBalloon_ItemCheck);
            this.listViewBalloon.DoubleClick += new System.EventHandler(this.listViewBalloon_DoubleClick);
            this.listViewBalloon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewBalloon_MouseDown);
            // 
            // EditToolPanel
            // 
            this.EditToolPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditToolPanel.Controls.Add(this.EditEndButton);
            this.EditToolPanel.Controls.Add(this.SyncButton);
            this.EditToolPanel.Controls.Add(this.ColorSizeButton);
            this.EditToolPanel.Controls.Add(this.groupBox1);
            this.EditToolPanel.Controls.Add(this.panel6);
            this.EditToolPanel.Location = new System.Drawing.Point(0, 40);
            this.EditToolPanel.Name = "EditToolPanel";
            this.EditToolPanel.Size = new System.Drawing.Size(934, 40);
            this.EditToolPanel.TabIndex = 2;
            // 
            // EditEndButton
            // 
            this.EditEndButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_edit_end;
            this.EditEndButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.EditEndButton.Enabled = false;
            this.EditEndButton.Location = new System.Drawing.Point(357, 8);
            this.EditEndButton.Name = "EditEndButton";
            this.EditEndButton.Size = new System.Drawing.Size(30, 30);
            this.EditEndButton.TabIndex = 50;
            this.EditEndButton.UseVisualStyleBackColor = true;
            this.EditEndButton.Click += new System.EventHandler(this.EditEndButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.EditSelectButton);
            this.groupBox1.Controls.Add(this.EditCameraButton);
            this.groupBox1.Controls.Add(this.EditCheckButton);
            this.groupBox1.Controls.Add(this.EditMemoButton);
            this.groupBox1.Controls.Add(this.LimitZoomRadioButton);
            this.groupBox1.Controls.Add(this.PanRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(10, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(213, 42);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Silver;
            this.panel6.Location = new System.Drawing.Point(292, 8);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(2, 35);
            this.panel6.TabIndex = 45;
            // 
            // PageControlBar
            // 
            this.PageControlBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PageControlBar.AutoScroll = true;
            this.PageControlBar.BackColor = System.Drawing.SystemColors.ControlLight;
            this.PageControlBar.Controls.Add(this.PrevFileButton);
            this.PageControlBar.Controls.Add(this.NextFileButton);
            this.PageControlBar.Location = new System.Drawing.Point(180, 513);
            this.PageControlBar.Name = "PageControlBar";
            this.PageControlBar.Size = new System.Drawing.Size(692, 40);
            this.PageControlBar.TabIndex = 43;
            this.PageControlBar.Visible = false;
            // 
            // ToolBarPanel
            // 
            this.ToolBarPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ToolBarPanel.Controls.Add(this.buttonPrint);
            this.ToolBarPanel.Controls.Add(this.savePdfButton);
            this.ToolBarPanel.Controls.Add(this.ThumbOpenButton);
            this.ToolBarPanel.Controls.Add(this.panel8);
            this.ToolBarPanel.Controls.Add(this.panel7);
            this.ToolBarPanel.Controls.Add(this.panel5);
            this.ToolBarPanel.Controls.Add(this.LastPageButton);
            this.ToolBarPanel.Controls.Add(this.TopPageButton);
            this.ToolBarPanel.Controls.Add(this.ExtendDrawButon);
            this.ToolBarPanel.Controls.Add(this.PageDownButton);
            this.ToolBarPanel.Controls.Add(this.HorizontalFitButton);
            this.ToolBarPanel.Controls.Add(this.ZoomOutButton);
            this.ToolBarPanel.Controls.Add(this.PageUpButton);
            this.ToolBarPanel.Controls.Add(this.MaxPageLabel);
            this.ToolBarPanel.Controls.Add(this.PageBox1);
            this.ToolBarPanel.Controls.Add(this.ZoomInButtun);
            this.ToolBarPanel.Controls.Add(this.RightTurnButton);
            this.ToolBarPanel.Controls.Add(this.LeftTurnButton);
            this.ToolBarPanel.Controls.Add(this.ZoomComboBox);
            this.ToolBarPanel.Controls.Add(this.ScreenSizeFitButton);
            this.ToolBarPanel.Location = new System.Drawing.Point(0, 0);
            this.ToolBarPanel.Name = "ToolBarPanel";
            this.ToolBarPanel.Size = new System.Drawing.Size(942, 40);
            this.ToolBarPanel.TabIndex = 39;
            this.ToolBarPanel.Visible = false;
            this.ToolBarPanel.Resize += new System.EventHandler(this.ToolBarPanel_Resize);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.Silver;
            this.panel8.Location = new System.Drawing.Point(608, 2);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(2, 35);
            this.panel8.TabIndex = 46;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Silver;
            this.panel7.Location = new System.Drawing.Point(528, 3);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(2, 35);
            this.panel7.TabIndex = 45;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Silver;
            this.panel5.Location = new System.Drawing.Point(292, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(2, 35);
            this.panel5.TabIndex = 44;
            // 
            // MaxPageLabel
            // 
            this.MaxPageLabel.AutoSize = true;
            this.MaxPageLabel.Location = new System.Drawing.Point(251, 13);
            this.MaxPageLabel.Name = "MaxPageLabel";
            this.MaxPageLabel.Size = new System.Drawing.Size(17, 12);
            this.MaxPageLabel.TabIndex = 30;
            this.MaxPageLabel.Text = "/0";
            // 
            // PreViewPanel
            // 
            this.PreViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PreViewPanel.BackColor = System.Drawing.Color.Gray;
            this.PreViewPanel.ForeColor = System.Drawing.Color.Gray;
            this.PreViewPanel.Location = new System.Drawing.Point(0, 39);
            this.PreViewPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PreViewPanel.MinimumSize = new System.Drawing.Size(1, 1);
            this.PreViewPanel.Name = "PreViewPanel";
            this.PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
            this.PreViewPanel.Size = new System.Drawing.Size(942, 556);
            this.PreViewPanel.TabIndex = 0;
            this.PreViewPanel.ViewOn = false;
            this.PreViewPanel.Click += new System.EventHandler(this.PreViewPanel_Click);
            this.PreViewPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PreViewPanel_MouseClick);
            this.PreViewPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            this.PreViewPanel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PreViewPanel_PreviewKeyDown);
            // 
            // contextMenuColorSize
            // 
            this.contextMenuColorSize.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuColorSizeThickness,
            this.contextMenuColorSizeSize,
            this.contextMenuColorSizeColor});
            this.contextMenuColorSize.Name = "contextMenuColorSize";
            this.contextMenuColorSize.Size = new System.Drawing.Size(68, 70);
            // 
            // contextMenuColorSizeThickness
            // 
            this.contextMenuColorSizeThickness.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.contextMenuColorSizeThickness.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuColorSizeThickness_1,
            this.contextMenuColorSizeThickness_3,
            this.contextMenuColorSizeThickness_5,
            this.contextMenuColorSizeThickness_8,
            this.contextMenuColorSizeThickness_10,
            this.contextMenuColorSizeThickness_12,
            this.contextMenuColorSizeThickness_14,
            this.contextMenuColorSizeThickness_16,
            this.contextMenuColorSizeThickness_Other});
            this.contextMenuColorSizeThickness.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness.ImageTransparentColor = System.Drawing.Color.White;
            this.contextMenuColorSizeThickness.Name = "contextMenuColorSizeThickness";
            this.contextMenuColorSizeThickness.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeThickness.DropDownOpening += new System.EventHandler(this.contextMenuColorSizeThickness_DropDownOpening);
            this.contextMenuColorSizeThickness.Click += new System.EventHandler(this.contextMenuColorSizeThicknesse_Click);
            // 
            // contextMenuColorSizeThickness_1
            // 
            this.contextMenuColorSizeThickness_1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_1.Name = "contextMenuColorSizeThickness_1";
            this.contextMenuColorSizeThickness_1.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_1.Text = "1";
            this.contextMenuColorSizeThickness_1.Click += new System.EventHandler(this.contextMenuColorSizeThickness_1_Click);
            // 
            // contextMenuColorSizeThickness_3
            // 
            this.contextMenuColorSizeThickness_3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_3.Name = "contextMenuColorSizeThickness_3";
            this.contextMenuColorSizeThickness_3.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_3.Text = "3";
            this.contextMenuColorSizeThickness_3.Click += new System.EventHandler(this.contextMenuColorSizeThickness_3_Click);
            // 
            // contextMenuColorSizeThickness_5
            // 
            this.contextMenuColorSizeThickness_5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_5.Name = "contextMenuColorSizeThickness_5";
            this.contextMenuColorSizeThickness_5.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_5.Text = "5";
            this.contextMenuColorSizeThickness_5.Click += new System.EventHandler(this.contextMenuColorSizeThickness_5_Click);
            // 
            // contextMenuColorSizeThickness_8
            // 
            this.contextMenuColorSizeThickness_8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_8.Name = "contextMenuColorSizeThickness_8";
            this.contextMenuColorSizeThickness_8.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_8.Text = "8";
            this.contextMenuColorSizeThickness_8.Click += new System.EventHandler(this.contextMenuColorSizeThickness_8_Click);
            // 
            // contextMenuColorSizeThickness_10
            // 
            this.contextMenuColorSizeThickness_10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_10.Name = "contextMenuColorSizeThickness_10";
            this.contextMenuColorSizeThickness_10.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_10.Text = "10";
            this.contextMenuColorSizeThickness_10.Click += new System.EventHandler(this.contextMenuColorSizeThickness_10_Click);
            // 
            // contextMenuColorSizeThickness_12
            // 
            this.contextMenuColorSizeThickness_12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_12.Name = "contextMenuColorSizeThickness_12";
            this.contextMenuColorSizeThickness_12.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_12.Text = "12";
            this.contextMenuColorSizeThickness_12.Click += new System.EventHandler(this.contextMenuColorSizeThickness_12_Click);
            // 
            // contextMenuColorSizeThickness_14
            // 
            this.contextMenuColorSizeThickness_14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_14.Name = "contextMenuColorSizeThickness_14";
            this.contextMenuColorSizeThickness_14.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_14.Text = "14";
            this.contextMenuColorSizeThickness_14.Click += new System.EventHandler(this.contextMenuColorSizeThickness_14_Click);
            // 
            // contextMenuColorSizeThickness_16
            // 
            this.contextMenuColorSizeThickness_16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_16.Name = "contextMenuColorSizeThickness_16";
            this.contextMenuColorSizeThickness_16.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_16.Text = "16";
            this.contextMenuColorSizeThickness_16.Click += new System.EventHandler(this.contextMenuColorSizeThickness_16_Click);
            // 
            // contextMenuColorSizeThickness_Other
            // 
            this.contextMenuColorSizeThickness_Other.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeThickness_Other.Name = "contextMenuColorSizeThickness_Other";
            this.contextMenuColorSizeThickness_Other.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeThickness_Other.Click += new System.EventHandler(this.contextMenuColorSizeThickness_Other_Click);
            // 
            // contextMenuColorSizeSize
            // 
            this.contextMenuColorSizeSize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.contextMenuColorSizeSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuColorSizeSize_8,
            this.contextMenuColorSizeSize_10,
            this.contextMenuColorSizeSize_12,
            this.contextMenuColorSizeSize_14,
            this.contextMenuColorSizeSize_16,
            this.contextMenuColorSizeSize_20,
            this.contextMenuColorSizeSize_26,
            this.contextMenuColorSizeSize_34,
            this.contextMenuColorSizeSize_Other});
            this.contextMenuColorSizeSize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize.ImageTransparentColor = System.Drawing.Color.White;
            this.contextMenuColorSizeSize.Name = "contextMenuColorSizeSize";
            this.contextMenuColorSizeSize.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeSize.DropDownOpening += new System.EventHandler(this.contextMenuColorSizeSize_DropDownOpening);
            this.contextMenuColorSizeSize.Click += new System.EventHandler(this.contextMenuColorSizeSize_Click);
            // 
            // contextMenuColorSizeSize_8
            // 
            this.contextMenuColorSizeSize_8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_8.Name = "contextMenuColorSizeSize_8";
            this.contextMenuColorSizeSize_8.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_8.Text = "8";
            this.contextMenuColorSizeSize_8.Click += new System.EventHandler(this.contextMenuColorSizeSize_8_Click);
            // 
            // contextMenuColorSizeSize_10
            // 
            this.contextMenuColorSizeSize_10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_10.Name = "contextMenuColorSizeSize_10";
            this.contextMenuColorSizeSize_10.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_10.Text = "10";
            this.contextMenuColorSizeSize_10.Click += new System.EventHandler(this.contextMenuColorSizeSize_10_Click);
            // 
            // contextMenuColorSizeSize_12
            // 
            this.contextMenuColorSizeSize_12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_12.Name = "contextMenuColorSizeSize_12";
            this.contextMenuColorSizeSize_12.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_12.Text = "12";
            this.contextMenuColorSizeSize_12.Click += new System.EventHandler(this.contextMenuColorSizeSize_12_Click);
            // 
            // contextMenuColorSizeSize_14
            // 
            this.contextMenuColorSizeSize_14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_14.Name = "contextMenuColorSizeSize_14";
            this.contextMenuColorSizeSize_14.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_14.Text = "14";
            this.contextMenuColorSizeSize_14.Click += new System.EventHandler(this.contextMenuColorSizeSize_14_Click);
            // 
            // contextMenuColorSizeSize_16
            // 
            this.contextMenuColorSizeSize_16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_16.Name = "contextMenuColorSizeSize_16";
            this.contextMenuColorSizeSize_16.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_16.Text = "16";
            this.contextMenuColorSizeSize_16.Click += new System.EventHandler(this.contextMenuColorSizeSize_16_Click);
            // 
            // contextMenuColorSizeSize_20
            // 
            this.contextMenuColorSizeSize_20.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_20.Name = "contextMenuColorSizeSize_20";
            this.contextMenuColorSizeSize_20.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_20.Text = "20";
            this.contextMenuColorSizeSize_20.Click += new System.EventHandler(this.contextMenuColorSizeSize_20_Click);
            // 
            // contextMenuColorSizeSize_26
            // 
            this.contextMenuColorSizeSize_26.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_26.Name = "contextMenuColorSizeSize_26";
            this.contextMenuColorSizeSize_26.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_26.Text = "26";
            this.contextMenuColorSizeSize_26.Click += new System.EventHandler(this.contextMenuColorSizeSize_26_Click);
            // 
            // contextMenuColorSizeSize_34
            // 
            this.contextMenuColorSizeSize_34.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_34.Name = "contextMenuColorSizeSize_34";
            this.contextMenuColorSizeSize_34.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_34.Text = "34";
            this.contextMenuColorSizeSize_34.Click += new System.EventHandler(this.contextMenuColorSizeSize_34_Click);
            // 
            // contextMenuColorSizeSize_Other
            // 
            this.contextMenuColorSizeSize_Other.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeSize_Other.Name = "contextMenuColorSizeSize_Other";
            this.contextMenuColorSizeSize_Other.Size = new System.Drawing.Size(86, 22);
            this.contextMenuColorSizeSize_Other.Click += new System.EventHandler(this.contextMenuColorSizeSize_Other_Click);
            // 
            // contextMenuColorSizeColor
            // 
            this.contextMenuColorSizeColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.contextMenuColorSizeColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuColorSizeColor_Black,
            this.contextMenuColorSizeColor_Red,
            this.contextMenuColorSizeColor_Green,
            this.contextMenuColorSizeColor_Blue,
            this.contextMenuColorSizeColor_Yellow,
            this.contextMenuColorSizeColor_Purple,
            this.contextMenuColorSizeColor_SkyBlue,
            this.contextMenuColorSizeColor_White,
            this.contextMenuColorSizeColor_Other});
            this.contextMenuColorSizeColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor.ImageTransparentColor = System.Drawing.Color.White;
            this.contextMenuColorSizeColor.Name = "contextMenuColorSizeColor";
            this.contextMenuColorSizeColor.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor.DropDownOpening += new System.EventHandler(this.contextMenuColorSizeColor_DropDownOpening);
            this.contextMenuColorSizeColor.Click += new System.EventHandler(this.contextMenuColorSizeColor_Click);
            // 
            // contextMenuColorSizeColor_Black
            // 
            this.contextMenuColorSizeColor_Black.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Black.Name = "contextMenuColorSizeColor_Black";
            this.contextMenuColorSizeColor_Black.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Black.Click += new System.EventHandler(this.contextMenuColorSizeColor_Black_Click);
            // 
            // contextMenuColorSizeColor_Red
            // 
            this.contextMenuColorSizeColor_Red.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Red.Name = "contextMenuColorSizeColor_Red";
            this.contextMenuColorSizeColor_Red.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Red.Click += new System.EventHandler(this.contextMenuColorSizeColor_Red_Click);
            // 
            // contextMenuColorSizeColor_Green
            // 
            this.contextMenuColorSizeColor_Green.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Green.Name = "contextMenuColorSizeColor_Green";
            this.contextMenuColorSizeColor_Green.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Green.Click += new System.EventHandler(this.contextMenuColorSizeColor_Green_Click);
            // 
            // contextMenuColorSizeColor_Blue
            // 
            this.contextMenuColorSizeColor_Blue.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Blue.Name = "contextMenuColorSizeColor_Blue";
            this.contextMenuColorSizeColor_Blue.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Blue.Click += new System.EventHandler(this.contextMenuColorSizeColor_Blue_Click);
            // 
            // contextMenuColorSizeColor_Yellow
            // 
            this.contextMenuColorSizeColor_Yellow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Yellow.Name = "contextMenuColorSizeColor_Yellow";
            this.contextMenuColorSizeColor_Yellow.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Yellow.Click += new System.EventHandler(this.contextMenuColorSizeColor_Yellow_Click);
            // 
            // contextMenuColorSizeColor_Purple
            // 
            this.contextMenuColorSizeColor_Purple.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Purple.Name = "contextMenuColorSizeColor_Purple";
            this.contextMenuColorSizeColor_Purple.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Purple.Click += new System.EventHandler(this.contextMenuColorSizeColor_Purple_Click);
            // 
            // contextMenuColorSizeColor_SkyBlue
            // 
            this.contextMenuColorSizeColor_SkyBlue.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_SkyBlue.Name = "contextMenuColorSizeColor_SkyBlue";
            this.contextMenuColorSizeColor_SkyBlue.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_SkyBlue.Click += new System.EventHandler(this.contextMenuColorSizeColor_SkyBlue_Click);
            // 
            // contextMenuColorSizeColor_White
            // 
            this.contextMenuColorSizeColor_White.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_White.Name = "contextMenuColorSizeColor_White";
            this.contextMenuColorSizeColor_White.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_White.Click += new System.EventHandler(this.contextMenuColorSizeColor_White_Click);
            // 
            // contextMenuColorSizeColor_Other
            // 
            this.contextMenuColorSizeColor_Other.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuColorSizeColor_Other.Name = "contextMenuColorSizeColor_Other";
            this.contextMenuColorSizeColor_Other.Size = new System.Drawing.Size(67, 22);
            this.contextMenuColorSizeColor_Other.Visible = false;
            this.contextMenuColorSizeColor_Other.Click += new System.EventHandler(this.contextMenuColorSizeColor_Other_Click);
            // 
            // contextMenuColorSizeDirection_315
            // 
            this.contextMenuColorSizeDirection_315.Name = "contextMenuColorSizeDirection_315";
            this.contextMenuColorSizeDirection_315.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_0
            // 
            this.contextMenuColorSizeDirection_0.Name = "contextMenuColorSizeDirection_0";
            this.contextMenuColorSizeDirection_0.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_45
            // 
            this.contextMenuColorSizeDirection_45.Name = "contextMenuColorSizeDirection_45";
            this.contextMenuColorSizeDirection_45.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_90
            // 
            this.contextMenuColorSizeDirection_90.Name = "contextMenuColorSizeDirection_90";
            this.contextMenuColorSizeDirection_90.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_135
            // 
            this.contextMenuColorSizeDirection_135.Name = "contextMenuColorSizeDirection_135";
            this.contextMenuColorSizeDirection_135.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_180
            // 
            this.contextMenuColorSizeDirection_180.Name = "contextMenuColorSizeDirection_180";
            this.contextMenuColorSizeDirection_180.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_225
            // 
            this.contextMenuColorSizeDirection_225.Name = "contextMenuColorSizeDirection_225";
            this.contextMenuColorSizeDirection_225.Size = new System.Drawing.Size(32, 19);
            // 
            // contextMenuColorSizeDirection_270
            // 
            this.contextMenuColorSizeDirection_270.Name = "contextMenuColorSizeDirection_270";
            this.contextMenuColorSizeDirection_270.Size = new System.Drawing.Size(32, 19);
            // 
            // editThicknessToolStripMenuItem1_1
            // 
            this.editThicknessToolStripMenuItem1_1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_1.Name = "editThicknessToolStripMenuItem1_1";
            this.editThicknessToolStripMenuItem1_1.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_1.Text = "1";
            this.editThicknessToolStripMenuItem1_1.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_1_Click);
            // 
            // editThicknessToolStripMenuItem1_3
            // 
            this.editThicknessToolStripMenuItem1_3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_3.Name = "editThicknessToolStripMenuItem1_3";
            this.editThicknessToolStripMenuItem1_3.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_3.Text = "3";
            this.editThicknessToolStripMenuItem1_3.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_3_Click);
            // 
            // editThicknessToolStripMenuItem1_5
            // 
            this.editThicknessToolStripMenuItem1_5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_5.Name = "editThicknessToolStripMenuItem1_5";
            this.editThicknessToolStripMenuItem1_5.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_5.Text = "5";
            this.editThicknessToolStripMenuItem1_5.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_5_Click);
            // 
            // editThicknessToolStripMenuItem1_8
            // 
            this.editThicknessToolStripMenuItem1_8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_8.Name = "editThicknessToolStripMenuItem1_8";
            this.editThicknessToolStripMenuItem1_8.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_8.Text = "8";
            this.editThicknessToolStripMenuItem1_8.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_8_Click);
            // 
            // editThicknessToolStripMenuItem1_10
            // 
            this.editThicknessToolStripMenuItem1_10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_10.Name = "editThicknessToolStripMenuItem1_10";
            this.editThicknessToolStripMenuItem1_10.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_10.Text = "10";
            this.editThicknessToolStripMenuItem1_10.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_10_Click);
            // 
            // editThicknessToolStripMenuItem1_12
            // 
            this.editThicknessToolStripMenuItem1_12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_12.Name = "editThicknessToolStripMenuItem1_12";
            this.editThicknessToolStripMenuItem1_12.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_12.Text = "12";
            this.editThicknessToolStripMenuItem1_12.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_12_Click);
            // 
            // editThicknessToolStripMenuItem1_14
            // 
            this.editThicknessToolStripMenuItem1_14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_14.Name = "editThicknessToolStripMenuItem1_14";
            this.editThicknessToolStripMenuItem1_14.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_14.Text = "14";
            this.editThicknessToolStripMenuItem1_14.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_14_Click);
            // 
            // editThicknessToolStripMenuItem1_16
            // 
            this.editThicknessToolStripMenuItem1_16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_16.Name = "editThicknessToolStripMenuItem1_16";
            this.editThicknessToolStripMenuItem1_16.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_16.Text = "16";
            this.editThicknessToolStripMenuItem1_16.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_16_Click);
            // 
            // editThicknessToolStripMenuItem1_Other
            // 
            this.editThicknessToolStripMenuItem1_Other.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1_Other.Name = "editThicknessToolStripMenuItem1_Other";
            this.editThicknessToolStripMenuItem1_Other.Size = new System.Drawing.Size(104, 22);
            this.editThicknessToolStripMenuItem1_Other.Text = "Other";
            this.editThicknessToolStripMenuItem1_Other.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_Other_Click);
            // 
            // editSizeToolStripMenuItem1_8
            // 
            this.editSizeToolStripMenuItem1_8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_8.Name = "editSizeToolStripMenuItem1_8";
            this.editSizeToolStripMenuItem1_8.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_8.Text = "8";
            this.editSizeToolStripMenuItem1_8.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_8_Click);
            // 
            // editSizeToolStripMenuItem1_10
            // 
            this.editSizeToolStripMenuItem1_10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_10.Name = "editSizeToolStripMenuItem1_10";
            this.editSizeToolStripMenuItem1_10.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_10.Text = "10";
            this.editSizeToolStripMenuItem1_10.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_10_Click);
            // 
            // editSizeToolStripMenuItem1_12
            // 
            this.editSizeToolStripMenuItem1_12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_12.Name = "editSizeToolStripMenuItem1_12";
            this.editSizeToolStripMenuItem1_12.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_12.Text = "12";
            this.editSizeToolStripMenuItem1_12.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_12_Click);
            // 
            // editSizeToolStripMenuItem1_14
            // 
            this.editSizeToolStripMenuItem1_14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_14.Name = "editSizeToolStripMenuItem1_14";
            this.editSizeToolStripMenuItem1_14.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_14.Text = "14";
            this.editSizeToolStripMenuItem1_14.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_14_Click);
            // 
            // editSizeToolStripMenuItem1_16
            // 
            this.editSizeToolStripMenuItem1_16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_16.Name = "editSizeToolStripMenuItem1_16";
            this.editSizeToolStripMenuItem1_16.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_16.Text = "16";
            this.editSizeToolStripMenuItem1_16.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_16_Click);
            // 
            // editSizeToolStripMenuItem1_20
            // 
            this.editSizeToolStripMenuItem1_20.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_20.Name = "editSizeToolStripMenuItem1_20";
            this.editSizeToolStripMenuItem1_20.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_20.Text = "20";
            this.editSizeToolStripMenuItem1_20.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_20_Click);
            // 
            // editSizeToolStripMenuItem1_26
            // 
            this.editSizeToolStripMenuItem1_26.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_26.Name = "editSizeToolStripMenuItem1_26";
            this.editSizeToolStripMenuItem1_26.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_26.Text = "26";
            this.editSizeToolStripMenuItem1_26.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_26_Click);
            // 
            // editSizeToolStripMenuItem1_34
            // 
            this.editSizeToolStripMenuItem1_34.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_34.Name = "editSizeToolStripMenuItem1_34";
            this.editSizeToolStripMenuItem1_34.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_34.Text = "34";
            this.editSizeToolStripMenuItem1_34.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_34_Click);
            // 
            // editSizeToolStripMenuItem1_Other
            // 
            this.editSizeToolStripMenuItem1_Other.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editSizeToolStripMenuItem1_Other.Name = "editSizeToolStripMenuItem1_Other";
            this.editSizeToolStripMenuItem1_Other.Size = new System.Drawing.Size(104, 22);
            this.editSizeToolStripMenuItem1_Other.Text = "Other";
            this.editSizeToolStripMenuItem1_Other.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_Other_Click);
            // 
            // editColorToolStripMenuItem1_Black
            // 
            this.editColorToolStripMenuItem1_Black.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Black.Name = "editColorToolStripMenuItem1_Black";
            this.editColorToolStripMenuItem1_Black.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Black.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Black_Click);
            // 
            // editColorToolStripMenuItem1_Red
            // 
            this.editColorToolStripMenuItem1_Red.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Red.Name = "editColorToolStripMenuItem1_Red";
            this.editColorToolStripMenuItem1_Red.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Red.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Red_Click);
            // 
            // editColorToolStripMenuItem1_Green
            // 
            this.editColorToolStripMenuItem1_Green.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Green.Name = "editColorToolStripMenuItem1_Green";
            this.editColorToolStripMenuItem1_Green.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Green.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Green_Click);
            // 
            // editColorToolStripMenuItem1_Blue
            // 
            this.editColorToolStripMenuItem1_Blue.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Blue.Name = "editColorToolStripMenuItem1_Blue";
            this.editColorToolStripMenuItem1_Blue.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Blue.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Blue_Click);
            // 
            // editColorToolStripMenuItem1_Yellow
            // 
            this.editColorToolStripMenuItem1_Yellow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Yellow.Name = "editColorToolStripMenuItem1_Yellow";
            this.editColorToolStripMenuItem1_Yellow.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Yellow.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Yellow_Click);
            // 
            // editColorToolStripMenuItem1_Purple
            // 
            this.editColorToolStripMenuItem1_Purple.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Purple.Name = "editColorToolStripMenuItem1_Purple";
            this.editColorToolStripMenuItem1_Purple.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Purple.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Purple_Click);
            // 
            // editColorToolStripMenuItem1_SkyBlue
            // 
            this.editColorToolStripMenuItem1_SkyBlue.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_SkyBlue.Name = "editColorToolStripMenuItem1_SkyBlue";
            this.editColorToolStripMenuItem1_SkyBlue.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_SkyBlue.Click += new System.EventHandler(this.editColorToolStripMenuItem1_SkyBlue_Click);
            // 
            // editColorToolStripMenuItem1_White
            // 
            this.editColorToolStripMenuItem1_White.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_White.Name = "editColorToolStripMenuItem1_White";
            this.editColorToolStripMenuItem1_White.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_White.Click += new System.EventHandler(this.editColorToolStripMenuItem1_White_Click);
            // 
            // editColorToolStripMenuItem1_Other
            // 
            this.editColorToolStripMenuItem1_Other.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1_Other.Name = "editColorToolStripMenuItem1_Other";
            this.editColorToolStripMenuItem1_Other.Size = new System.Drawing.Size(67, 22);
            this.editColorToolStripMenuItem1_Other.Visible = false;
            this.editColorToolStripMenuItem1_Other.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Other_Click);
            // 
            // contextMenuMemo
            // 
            this.contextMenuMemo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuMemoLine,
            this.contextMenuMemoShape,
            this.contextMenuMemoString});
            this.contextMenuMemo.Name = "contextMenuMemo";
            this.contextMenuMemo.Size = new System.Drawing.Size(68, 70);
            this.contextMenuMemo.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuMemo_Closing);
            // 
            // contextMenuMemoLine
            // 
            this.contextMenuMemoLine.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuMemoLineLine,
            this.contextMenuMemoLineArrow});
            this.contextMenuMemoLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoLine.Name = "contextMenuMemoLine";
            this.contextMenuMemoLine.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuMemoLineLine
            // 
            this.contextMenuMemoLineLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoLineLine.Name = "contextMenuMemoLineLine";
            this.contextMenuMemoLineLine.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoLineLine.Click += new System.EventHandler(this.contextMenuMemoLineLine_Click);
            // 
            // contextMenuMemoLineArrow
            // 
            this.contextMenuMemoLineArrow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoLineArrow.Name = "contextMenuMemoLineArrow";
            this.contextMenuMemoLineArrow.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoLineArrow.Click += new System.EventHandler(this.contextMenuMemoLineArrow_Click);
            // 
            // contextMenuMemoShape
            // 
            this.contextMenuMemoShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuMemoShapeSquare});
            this.contextMenuMemoShape.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoShape.Name = "contextMenuMemoShape";
            this.contextMenuMemoShape.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuMemoShapeSquare
            // 
            this.contextMenuMemoShapeSquare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoShapeSquare.Name = "contextMenuMemoShapeSquare";
            this.contextMenuMemoShapeSquare.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoShapeSquare.Click += new System.EventHandler(this.contextMenuMemoShapeSquare_Click);
            // 
            // contextMenuMemoString
            // 
            this.contextMenuMemoString.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuMemoStringString,
            this.contextMenuMemoStringEnclosure,
            this.contextMenuMemoStringBalloon,
            this.contextMenuMemoStringBalloonSetNo});
            this.contextMenuMemoString.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoString.Name = "contextMenuMemoString";
            this.contextMenuMemoString.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoString.DropDownOpening += new System.EventHandler(this.contextMenuMemoString_DropDownOpening);
            this.contextMenuMemoString.Click += new System.EventHandler(this.contextMenuMemoString_Click);
            // 
            // contextMenuMemoStringString
            // 
            this.contextMenuMemoStringString.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoStringString.Name = "contextMenuMemoStringString";
            this.contextMenuMemoStringString.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoStringString.Click += new System.EventHandler(this.contextMenuMemoStringString_Click);
            // 
            // contextMenuMemoStringEnclosure
            // 
            this.contextMenuMemoStringEnclosure.Name = "contextMenuMemoStringEnclosure";
            this.contextMenuMemoStringEnclosure.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoStringEnclosure.Visible = false;
            // 
            // contextMenuMemoStringBalloon
            // 
            this.contextMenuMemoStringBalloon.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoStringBalloon.Name = "contextMenuMemoStringBalloon";
            this.contextMenuMemoStringBalloon.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoStringBalloon.Click += new System.EventHandler(this.contextMenuMemoStringBalloon_Click);
            // 
            // contextMenuMemoStringBalloonSetNo
            // 
            this.contextMenuMemoStringBalloonSetNo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuMemoStringBalloonSetNo.Name = "contextMenuMemoStringBalloonSetNo";
            this.contextMenuMemoStringBalloonSetNo.Size = new System.Drawing.Size(67, 22);
            this.contextMenuMemoStringBalloonSetNo.Click += new System.EventHandler(this.contextMenuMemoStringBalloonSetNo_Click);
            // 
            // contextMenuCheck
            // 
            this.contextMenuCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuCheckDateSet,
            this.contextMenuCheckTimeSet,
            this.contextMenuCheckCheck,
            this.contextMenuCheckChekRev,
            this.contextMenuCheckCircle,
            this.contextMenuCheckCross,
            this.contextMenuCheckTriangle,
            this.contextMenuCheckString});
            this.contextMenuCheck.Name = "contextMenuCheck";
            this.contextMenuCheck.Size = new System.Drawing.Size(68, 180);
            // 
            // contextMenuCheckDateSet
            // 
            this.contextMenuCheckDateSet.Name = "contextMenuCheckDateSet";
            this.contextMenuCheckDateSet.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckTimeSet
            // 
            this.contextMenuCheckTimeSet.Name = "contextMenuCheckTimeSet";
            this.contextMenuCheckTimeSet.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckCheck
            // 
            this.contextMenuCheckCheck.Name = "contextMenuCheckCheck";
            this.contextMenuCheckCheck.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckChekRev
            // 
            this.contextMenuCheckChekRev.Name = "contextMenuCheckChekRev";
            this.contextMenuCheckChekRev.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckCircle
            // 
            this.contextMenuCheckCircle.Name = "contextMenuCheckCircle";
            this.contextMenuCheckCircle.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckCross
            // 
            this.contextMenuCheckCross.Name = "contextMenuCheckCross";
            this.contextMenuCheckCross.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckTriangle
            // 
            this.contextMenuCheckTriangle.Name = "contextMenuCheckTriangle";
            this.contextMenuCheckTriangle.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCheckString
            // 
            this.contextMenuCheckString.Name = "contextMenuCheckString";
            this.contextMenuCheckString.Size = new System.Drawing.Size(67, 22);
            // 
            // contextMenuCamera
            // 
            this.contextMenuCamera.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuCameraDateSet,
            this.contextMenuCameraBlackBoardSet,
            this.contextMenuCameraPin,
            this.contextMenuCameraPaste,
            this.contextMenuCameraWithLeader,
            this.contextMenuCameraFirstPin,
            this.contextMenuCameraSetPinNo,
            this.contextMenuCameraPinDirection});
            this.contextMenuCamera.Name = "contextMenuCamera";
            this.contextMenuCamera.Size = new System.Drawing.Size(143, 180);
            this.contextMenuCamera.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuCamera_Closing);
            this.contextMenuCamera.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCamera_Opening);
            // 
            // contextMenuCameraDateSet
            // 
            this.contextMenuCameraDateSet.Name = "contextMenuCameraDateSet";
            this.contextMenuCameraDateSet.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraDateSet.Visible = false;
            // 
            // contextMenuCameraBlackBoardSet
            // 
            this.contextMenuCameraBlackBoardSet.Name = "contextMenuCameraBlackBoardSet";
            this.contextMenuCameraBlackBoardSet.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraBlackBoardSet.Visible = false;
            // 
            // contextMenuCameraPin
            // 
            this.contextMenuCameraPin.Name = "contextMenuCameraPin";
            this.contextMenuCameraPin.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraPin.Visible = false;
            // 
            // contextMenuCameraPaste
            // 
            this.contextMenuCameraPaste.Name = "contextMenuCameraPaste";
            this.contextMenuCameraPaste.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraPaste.Visible = false;
            // 
            // contextMenuCameraWithLeader
            // 
            this.contextMenuCameraWithLeader.Name = "contextMenuCameraWithLeader";
            this.contextMenuCameraWithLeader.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraWithLeader.Visible = false;
            // 
            // contextMenuCameraFirstPin
            // 
            this.contextMenuCameraFirstPin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuCameraFirstPin.Name = "contextMenuCameraFirstPin";
            this.contextMenuCameraFirstPin.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraFirstPin.Click += new System.EventHandler(this.contextMenuCameraFirstPin_Click);
            // 
            // contextMenuCameraSetPinNo
            // 
            this.contextMenuCameraSetPinNo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contextMenuCameraSetPinNo.Name = "contextMenuCameraSetPinNo";
            this.contextMenuCameraSetPinNo.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraSetPinNo.Click += new System.EventHandler(this.contextMenuCameraSetPinNo_Click);
            // 
            // contextMenuCameraPinDirection
            // 
            this.contextMenuCameraPinDirection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuCameraPinDirection_m45,
            this.contextMenuCameraPinDirection_0,
            this.contextMenuCameraPinDirection_45,
            this.contextMenuCameraPinDirection_90,
            this.contextMenuCameraPinDirection_135,
            this.contextMenuCameraPinDirection_180,
            this.contextMenuCameraPinDirection_m135,
            this.contextMenuCameraPinDirection_m90});
            this.contextMenuCameraPinDirection.Name = "contextMenuCameraPinDirection";
            this.contextMenuCameraPinDirection.Size = new System.Drawing.Size(142, 22);
            this.contextMenuCameraPinDirection.Text = "Pin Direction";
            this.contextMenuCameraPinDirection.DropDownOpening += new System.EventHandler(this.contextMenuCameraPinDirection_DropDownOpening);
            this.contextMenuCameraPinDirection.Click += new System.EventHandler(this.contextMenuCameraPinDirection_Click);
            // 
            // contextMenuCameraPinDirection_m45
            // 
            this.contextMenuCameraPinDirection_m45.Name = "contextMenuCameraPinDirection_m45";
            this.contextMenuCameraPinDirection_m45.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_m45.Text = "-45";
            this.contextMenuCameraPinDirection_m45.Click += new System.EventHandler(this.contextMenuCameraPinDirection_m45_Click);
            // 
            // contextMenuCameraPinDirection_0
            // 
            this.contextMenuCameraPinDirection_0.Name = "contextMenuCameraPinDirection_0";
            this.contextMenuCameraPinDirection_0.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_0.Text = "0";
            this.contextMenuCameraPinDirection_0.Click += new System.EventHandler(this.contextMenuCameraPinDirection_0_Click);
            // 
            // contextMenuCameraPinDirection_45
            // 
            this.contextMenuCameraPinDirection_45.Name = "contextMenuCameraPinDirection_45";
            this.contextMenuCameraPinDirection_45.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_45.Text = "45";
            this.contextMenuCameraPinDirection_45.Click += new System.EventHandler(this.contextMenuCameraPinDirection_45_Click);
            // 
            // contextMenuCameraPinDirection_90
            // 
            this.contextMenuCameraPinDirection_90.Name = "contextMenuCameraPinDirection_90";
            this.contextMenuCameraPinDirection_90.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_90.Text = "90";
            this.contextMenuCameraPinDirection_90.Click += new System.EventHandler(this.contextMenuCameraPinDirection_90_Click);
            // 
            // contextMenuCameraPinDirection_135
            // 
            this.contextMenuCameraPinDirection_135.Name = "contextMenuCameraPinDirection_135";
            this.contextMenuCameraPinDirection_135.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_135.Text = "135";
            this.contextMenuCameraPinDirection_135.Click += new System.EventHandler(this.contextMenuCameraPinDirection_135_Click);
            // 
            // contextMenuCameraPinDirection_180
            // 
            this.contextMenuCameraPinDirection_180.Name = "contextMenuCameraPinDirection_180";
            this.contextMenuCameraPinDirection_180.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_180.Text = "180";
            this.contextMenuCameraPinDirection_180.Click += new System.EventHandler(this.contextMenuCameraPinDirection_180_Click);
            // 
            // contextMenuCameraPinDirection_m135
            // 
            this.contextMenuCameraPinDirection_m135.Name = "contextMenuCameraPinDirection_m135";
            this.contextMenuCameraPinDirection_m135.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_m135.Text = "-135";
            this.contextMenuCameraPinDirection_m135.Click += new System.EventHandler(this.contextMenuCameraPinDirection_m135_Click);
            // 
            // contextMenuCameraPinDirection_m90
            // 
            this.contextMenuCameraPinDirection_m90.Name = "contextMenuCameraPinDirection_m90";
            this.contextMenuCameraPinDirection_m90.Size = new System.Drawing.Size(97, 22);
            this.contextMenuCameraPinDirection_m90.Text = "-90";
            this.contextMenuCameraPinDirection_m90.Click += new System.EventHandler(this.contextMenuCameraPinDirection_m90_Click);
            // 
            // contextIconSelectMenuSeparator1
            // 
            this.contextIconSelectMenuSeparator1.Name = "contextIconSelectMenuSeparator1";
            this.contextIconSelectMenuSeparator1.Size = new System.Drawing.Size(113, 6);
            // 
            // contextSelectMenu
            // 
            this.contextSelectMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stringToolStripMenuItem1,
            this.toolStripSeparator3,
            this.editColorToolStripMenuItem1,
            this.editThicknessToolStripMenuItem1,
            this.editSizeToolStripMenuItem1,
            this.editCommentToolStripMenuItem1,
            this.editDirectionToolStripMenuItem1,
            this.deleteToolStripMenuItem1});
            this.contextSelectMenu.Name = "contextSelectMenu";
            this.contextSelectMenu.Size = new System.Drawing.Size(154, 164);
            // 
            // stringToolStripMenuItem1
            // 
            this.stringToolStripMenuItem1.Name = "stringToolStripMenuItem1";
            this.stringToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.stringToolStripMenuItem1.Text = "String";
            this.stringToolStripMenuItem1.Click += new System.EventHandler(this.stringToolStripMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(150, 6);
            // 
            // editColorToolStripMenuItem1
            // 
            this.editColorToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editColorToolStripMenuItem1_Black,
            this.editColorToolStripMenuItem1_Red,
            this.editColorToolStripMenuItem1_Green,
            this.editColorToolStripMenuItem1_Blue,
            this.editColorToolStripMenuItem1_Yellow,
            this.editColorToolStripMenuItem1_Purple,
            this.editColorToolStripMenuItem1_SkyBlue,
            this.editColorToolStripMenuItem1_White,
            this.editColorToolStripMenuItem1_Other});
            this.editColorToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editColorToolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.White;
            this.editColorToolStripMenuItem1.Name = "editColorToolStripMenuItem1";
            this.editColorToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.editColorToolStripMenuItem1.Text = "Edit(Color)";
            this.editColorToolStripMenuItem1.DropDownOpened += new System.EventHandler(this.editColorToolStripMenuItem1_DropDownOpened);
            this.editColorToolStripMenuItem1.Click += new System.EventHandler(this.editColorToolStripMenuItem1_Click);
            // 
            // editThicknessToolStripMenuItem1
            // 
            this.editThicknessToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editThicknessToolStripMenuItem1_1,
            this.editThicknessToolStripMenuItem1_3,
            this.editThicknessToolStripMenuItem1_5,
            this.editThicknessToolStripMenuItem1_8,
            this.editThicknessToolStripMenuItem1_10,
            this.editThicknessToolStripMenuItem1_12,
            this.editThicknessToolStripMenuItem1_14,
            this.editThicknessToolStripMenuItem1_16,
            this.editThicknessToolStripMenuItem1_Other});
            this.editThicknessToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editThicknessToolStripMenuItem1.Name = "editThicknessToolStripMenuItem1";
            this.editThicknessToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.editThicknessToolStripMenuItem1.Text = "Edit(Thickness)";
            this.editThicknessToolStripMenuItem1.DropDownOpened += new System.EventHandler(this.editThicknessToolStripMenuItem1_DropDownOpened);
            this.editThicknessToolStripMenuItem1.Click += new System.EventHandler(this.editThicknessToolStripMenuItem1_Click);
            // 
            // editSizeToolStripMenuItem1
            // 
            this.editSizeToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editSizeToolStripMenuItem1_8,
            this.editSizeToolStripMenuItem1_10,
            this.editSizeToolStripMenuItem1_12,
            this.editSizeToolStripMenuItem1_14,
            this.editSizeToolStripMenuItem1_16,
            this.editSizeToolStripMenuItem1_20,
            this.editSizeToolStripMenuItem1_26,
            this.editSizeToolStripMenuItem1_34,
            this.editSizeToolStripMenuItem1_Other});
            this.editSizeToolStripMenuItem1.Name = "editSizeToolStripMenuItem1";
            this.editSizeToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.editSizeToolStripMenuItem1.Text = "Edit(Size)";
            this.editSizeToolStripMenuItem1.DropDownOpened += new System.EventHandler(this.editSizeToolStripMenuItem1_DropDownOpened);
            this.editSizeToolStripMenuItem1.Click += new System.EventHandler(this.editSizeToolStripMenuItem1_Click);
            // 
            // editCommentToolStripMenuItem1
            // 
            this.editCommentToolStripMenuItem1.Name = "editCommentToolStripMenuItem1";
            this.editCommentToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.editCommentToolStripMenuItem1.Text = "Edit(Comment)";
            this.editCommentToolStripMenuItem1.Click += new System.EventHandler(this.editCommentToolStripMenuItem1_Click);
            // 
            // editDirectionToolStripMenuItem1
            // 
            this.editDirectionToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editDirectionToolStripMenuItem1_m45,
            this.editDirectionToolStripMenuItem1_0,
            this.editDirectionToolStripMenuItem1_45,
            this.editDirectionToolStripMenuItem1_90,
            this.editDirectionToolStripMenuItem1_135,
            this.editDirectionToolStripMenuItem1_180,
            this.editDirectionToolStripMenuItem1_m135,
            this.editDirectionToolStripMenuItem1_m90});
            this.editDirectionToolStripMenuItem1.Name = "editDirectionToolStripMenuItem1";
            this.editDirectionToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.editDirectionToolStripMenuItem1.Text = "Edit(Direction)";
            this.editDirectionToolStripMenuItem1.DropDownOpening += new System.EventHandler(this.editDirectionToolStripMenuItem1_DropDownOpening);
            this.editDirectionToolStripMenuItem1.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_Click);
            // 
            // editDirectionToolStripMenuItem1_m45
            // 
            this.editDirectionToolStripMenuItem1_m45.Name = "editDirectionToolStripMenuItem1_m45";
            this.editDirectionToolStripMenuItem1_m45.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_m45.Text = "-45";
            this.editDirectionToolStripMenuItem1_m45.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_m45_Click);
            // 
            // editDirectionToolStripMenuItem1_0
            // 
            this.editDirectionToolStripMenuItem1_0.Name = "editDirectionToolStripMenuItem1_0";
            this.editDirectionToolStripMenuItem1_0.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_0.Text = "0";
            this.editDirectionToolStripMenuItem1_0.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_0_Click);
            // 
            // editDirectionToolStripMenuItem1_45
            // 
            this.editDirectionToolStripMenuItem1_45.Name = "editDirectionToolStripMenuItem1_45";
            this.editDirectionToolStripMenuItem1_45.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_45.Text = "45";
            this.editDirectionToolStripMenuItem1_45.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_45_Click);
            // 
            // editDirectionToolStripMenuItem1_90
            // 
            this.editDirectionToolStripMenuItem1_90.Name = "editDirectionToolStripMenuItem1_90";
            this.editDirectionToolStripMenuItem1_90.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_90.Text = "90";
            this.editDirectionToolStripMenuItem1_90.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_90_Click);
            // 
            // editDirectionToolStripMenuItem1_135
            // 
            this.editDirectionToolStripMenuItem1_135.Name = "editDirectionToolStripMenuItem1_135";
            this.editDirectionToolStripMenuItem1_135.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_135.Text = "135";
            this.editDirectionToolStripMenuItem1_135.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_135_Click);
            // 
            // editDirectionToolStripMenuItem1_180
            // 
            this.editDirectionToolStripMenuItem1_180.Name = "editDirectionToolStripMenuItem1_180";
            this.editDirectionToolStripMenuItem1_180.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_180.Text = "180";
            this.editDirectionToolStripMenuItem1_180.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_180_Click);
            // 
            // editDirectionToolStripMenuItem1_m135
            // 
            this.editDirectionToolStripMenuItem1_m135.Name = "editDirectionToolStripMenuItem1_m135";
            this.editDirectionToolStripMenuItem1_m135.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_m135.Text = "-135";
            this.editDirectionToolStripMenuItem1_m135.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_m135_Click);
            // 
            // editDirectionToolStripMenuItem1_m90
            // 
            this.editDirectionToolStripMenuItem1_m90.Name = "editDirectionToolStripMenuItem1_m90";
            this.editDirectionToolStripMenuItem1_m90.Size = new System.Drawing.Size(97, 22);
            this.editDirectionToolStripMenuItem1_m90.Text = "-90";
            this.editDirectionToolStripMenuItem1_m90.Click += new System.EventHandler(this.editDirectionToolStripMenuItem1_m90_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // otherToolStripMenuItem
            // 
            this.otherToolStripMenuItem.Name = "otherToolStripMenuItem";
            this.otherToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.otherToolStripMenuItem.Text = "Other";
            // 
            // PdfView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PdfView";
            this.Size = new System.Drawing.Size(1219, 599);
            this.Load += new System.EventHandler(this.PdfView_Load);
            this.Resize += new System.EventHandler(this.PdfView_Resize);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStripJpegThumb.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStripBalloon.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControlThumb.ResumeLayout(false);
            this.tabPageJpeg.ResumeLayout(false);
            this.tabPageJpeg.PerformLayout();
            this.photoMode.ResumeLayout(false);
            this.photoMode.PerformLayout();
            this.tabPageBalloon.ResumeLayout(false);
            this.tabPageBalloon.PerformLayout();
            this.EditToolPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.PageControlBar.ResumeLayout(false);
            this.ToolBarPanel.ResumeLayout(false);
            this.ToolBarPanel.PerformLayout();
            this.contextMenuColorSize.ResumeLayout(false);
            this.contextMenuMemo.ResumeLayout(false);
            this.contextMenuCheck.ResumeLayout(false);
            this.contextMenuCamera.ResumeLayout(false);
            this.contextSelectMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
