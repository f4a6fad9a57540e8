/*
 * Holds the state of the PdfView control and builds its localized user interface. The state covers
 * page position, several image and thumbnail caches kept in untyped Hashtables, separate photo and
 * balloon filter settings, XML fragment templates whose values are percent-delimited tokens such
 * as %PAGENO%, and lookup tables that pair menu item names with real thickness, size, colour and
 * pin-direction values by array position. All of these are field initialisers, so C# sets them
 * before the constructor body runs. The constructor calls InitializeComponent, then assigns
 * resource-based Text, Image and tooltip values to menus, buttons, tabs and labels, and finally
 * records the xpdf folder and a temporary folder from Class_info. Assignments run top to bottom,
 * so a control given a property twice keeps the later value.
 */
namespace BMPCanvas
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Windows.Forms;
    using System.Xml;
    using DalroVik.fol_preview;
    using BelvoZo;


    /// <summary>
    /// Pdfデータを表示する
    /// </summary>
    public partial class PdfView : UserControl
    {

        #region definition

        /// <summary>
        /// PDF出力パス
        /// </summary>
        public string PdfOutputFolder = "";

        /// <summary>
        /// XMLファイル名
        /// </summary>
        public string XmlName = "";

        /// <summary>
        /// 表示中のページNo
        /// </summary>
        public int PageNo = 1;

        /// <summary>
        /// PDFのイメージサイズ最大値
        /// </summary>
        public int MaximumWidth = 4096;

        /// <summary>
        /// 次のファイル名
        /// </summary>
        public string NextFile = "";

        /// <summary>
        /// ファイルリストv
        /// </summary>
        public List<FileInfo> PdfFileList = new List<FileInfo>();

        /// <summary>
        /// Starts as true for every new control instance.
        /// </summary>
        private bool WheelFlag = true;
        /// <summary>
        /// Two layout values; the enum is public and nested, so code outside this class names it
        /// PdfView.PageLayoutType.
        /// </summary>
        public enum PageLayoutType { Vertical, Horizontal };
        /// <summary>
        /// Each new control starts in the Vertical layout until something assigns another value.
        /// </summary>
        private PageLayoutType _Orientation = PageLayoutType.Vertical;

        /// <summary>
        /// PDFイメージキャッシュ
        /// </summary>
        private Hashtable PDFCache = new Hashtable();

        /// <summary>
        /// サムネイルキャッシュ
        /// </summary>
        private Hashtable ThumbCache = new Hashtable();

        /// <summary>
        /// ページサムネイルキャッシュ
        /// </summary>
        private Hashtable PageThumbCache = new Hashtable();

        /// <summary>
        /// ページ数ボタンキャッシュ
        /// </summary>
        private Hashtable PageCache = new Hashtable();

        /// <summary>
        /// ページ数ボタン幅
        /// </summary>
        private List<int> ButtonWidth = new List<int>();

        /// <summary>
        /// ページ数ボタン有無
        /// </summary>
        private List<bool> ButtonOnOff = new List<bool>();

        /// <summary>
        /// This is its own object, separate from balloonFilterData below, so changing photo filter
        /// settings does not touch balloon filter settings unless one field is reassigned to the
        /// other's object.
        /// </summary>
        private DalroVik.fol_preview.PhotoAlbumPhotoFilterData photoAlbumPhotoFilterData = new PhotoAlbumPhotoFilterData();

        /// <summary>
        /// Same type as photoAlbumPhotoFilterData but a second instance, created with the control.
        /// </summary>
        private DalroVik.fol_preview.PhotoAlbumPhotoFilterData balloonFilterData = new PhotoAlbumPhotoFilterData();

        /// <summary>
        /// Starts at -1, while PageNo starts at 1, so the two initial values can never be mistaken
        /// for each other.
        /// </summary>
        private int NextPage = -1;

        /// <summary>
        /// 写真一覧
        /// </summary>
        private List<string> jpegList = new List<string>();

        /// <summary>
        /// 写真一覧オリジナルファイル
        /// </summary>
        private List<string> jpegListOrg = new List<string>();

        /// <summary>
        /// Starts as true for every new control instance.
        /// </summary>
        private bool PageBoxFlag = true;

        #region XML Generate
        /// <summary>
        /// An empty XmlDocument created with the control; it holds no nodes until something loads
        /// or appends to it.
        /// </summary>
        private XmlDocument addXmlDoc = new XmlDocument();

        #region マークブロックタグ

        /// <summary>
        /// Xmlブロック ヘッダー文字列
        /// </summary>
        private string addBlockXml_Header = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";

        /// <summary>
        /// Xmlブロック ROOT ヘッダー文字列
        /// </summary>
        private string addBlockXml_ROOT_Header = "<root>\n";

        /// <summary>
        /// Xmlブロック ROOT フッター文字列
        /// </summary>
        private string addBlockXml_ROOT_Footer = "</root>\n";

        /// <summary>
        /// Xmlブロック MARK ヘッダー文字列
        /// </summary>
        private string addBlockXml_MARK_Header = "<mark>\n";

        /// <summary>
        /// Xmlブロック MARK フッター文字列
        /// </summary>
        private string addBlockXml_MARK_Footer = "</mark>\n";

        /// <summary>
        /// Xmlブロック PAGE ヘッダー文字列
        /// </summary>
        private string addBlockXml_PAGE_Header = "<page no=\"%PAGENO%\">\n";

        /// <summary>
        /// Xmlブロック PAGE フッター文字列
        /// </summary>
        private string addBlockXml_PAGE_Footer = "</page>\n";

        /// <summary>
        /// Xmlブロック BLOCK ヘッダー文字列
        /// </summary>
        private string addBlockXml_BLOCK_PHOTO = "<block rect=\"%BK_POSX%,%BL_POSY%,%BK_POSX_SZ%,%BL_POSY_SZ%\" radian=\"%BK_RADIAN%\" pinTipPoint=\"%BK_PINTIPPOINT%\" time=\"%BK_BLOCK_TIME%\" version=\"%VERSION%\" author=\"%BK_AUTHOR%%BK_LAYER%\" workGroup=\"%BK_WORKGRP%\" photoPaste=\"0\">";
        /// <summary>
        /// Balloon variant of the block start tag: it has the same rect, time, version, author and
        /// workGroup tokens as the photo variant above, but no radian or pinTipPoint attribute, and
        /// it still fixes photoPaste to "0". Token names must be matched exactly as written, for
        /// example the y values use the BL_ prefix while the x values use BK_, and author joins
        /// %BK_AUTHOR% and %BK_LAYER% with no separator. Unlike the header and footer strings, none
        /// of the three block start templates ends with a newline.
        /// </summary>
        private string addBlockXml_BLOCK_BALLOON = "<block rect=\"%BK_POSX%,%BL_POSY%,%BK_POSX_SZ%,%BL_POSY_SZ%\" time=\"%BK_BLOCK_TIME%\" version=\"%VERSION%\" author=\"%BK_AUTHOR%%BK_LAYER%\" workGroup=\"%BK_WORKGRP%\" photoPaste=\"0\">";
        /// <summary>
        /// Text variant of the block start tag: the same rect, time, version, author and workGroup
        /// tokens as the balloon variant, but with no photoPaste attribute at all.
        /// </summary>
        private string addBlockXml_BLOCK_TEXT = "<block rect=\"%BK_POSX%,%BL_POSY%,%BK_POSX_SZ%,%BL_POSY_SZ%\" time=\"%BK_BLOCK_TIME%\" version=\"%VERSION%\" author=\"%BK_AUTHOR%%BK_LAYER%\" workGroup=\"%BK_WORKGRP%\">";

        /// <summary>
        /// Xmlブロック BLOCK フッター文字列
        /// </summary>
        private string addBlockXml_BLOCK_Footer = "</block>\n";

        /// <summary>
        /// Xmlブロック TEXT photoImageタグ文字列
        /// </summary>
        private string addBlockXml_PHOTOIMAGE = "<photoImage file=\"%PT_FILE%\" title=\"%PT_TITLE%\" version=\"%VERSION%\" time=\"%PT_PHOTOIMG_TIME%\" author=\"%PT_AUTHOR%\" workGroup=\"%PT_WORKGRP%\" check=\"1\">";

        /// <summary>
        /// Xmlブロック TEXT photoImageフッター文字列
        /// </summary>
        private string addBlockXml_PHOTOIMAGE_Footer = "</photoImage>\n";

        /// <summary>
        /// Xmlブロック COMMENT文字列
        /// </summary>
        private string addBlockXml_COMMENT = "<comment version=\"%VERSION%\"/>";

        /// <summary>
        /// Xmlブロック FLLILINE文字列
        /// </summary>
        private string addBlockXml_FILLLINE = "<fillLine color=\"%FL_COLOR%\" reverse=\"0\" no=\"%FL_NO%\" size=\"%FL_SIZE%\">%FL_LINE%</fillLine>";

        #endregion

        #region TEXTタグ

        /// <summary>
        /// Xmlブロック TEXT文字列
        /// </summary>
        private string addBlockXml_TEXT = "<text origin=\"%TX_ORGX%,%TX_ORGY%\" font=\"%TX_FONT%\" color=\"%TX_COLOR%\" size=\"%TX_SIZE%\" border=\"%TX_BODER%\" position=\"%TX_POS%\">%TX_DATA%</text>";

        /// <summary>
        /// Xmlブロック BALLOON COMMENT文字列
        /// </summary>
        private string addBlockXml_BALLOONCOMMENT = "<comment version=\"%VERSION%\" title=\"%COMMENT_TITLE%\">%COMMENT_VALUE%</comment>";

        /// <summary>
        /// Xmlブロック BOX文字列
        /// </summary>
        private string addBlockXml_BOX = "<box origin=\"%BX_ORGX%,%BX_ORGY%\" size=\"%BX_SIZEXY%\" color=\"%BX_COLOR%\" width=\"%BX_WIDTH%\" shape=\"%BX_SHAPE%\" fill=\"%BX_FILL%\"/>";

        /// <summary>
        /// Xmlブロック LINE文字列
        /// </summary>
        private string addBlockXml_LINE = "<line color=\"%LINE_COLOR%\" width=\"%LINE_WIDTH%\" startLineCap=\"%LINE_STARTCP%\" endLineCap=\"%LINE_ENDCP%\">%LINE_VALUE%</line>";

        #endregion

        #region FillLineタグ

        /// <summary>
        /// FillLine サイズ Dictionary
        /// </summary>
        private Dictionary<string, string> FillLineSizeDic = new Dictionary<string, string> { { "0", "8" }, { "1", "10" }, { "2", "12" }, { "3", "14" }, { "4", "16" }, { "5", "20" }, { "6", "26" }, { "7", "34" } };

        /// <summary>
        /// FillLine 太さ Dictionary
        /// </summary>
        private Dictionary<string, string> FillLineThicknessDic = new Dictionary<string, string> { { "0", "1" }, { "1", "3" }, { "2", "5" }, { "3", "8" }, { "4", "10" }, { "5", "12" }, { "6", "14" }, { "7", "16" } };

        /// <summary>
        /// Ballon用最外周領域のアウトライン
        /// </summary>
        private double[,] FillLine_Balloon10 = new double[,] { { 0.0, 11.93 }, { 1.27, 9.55 }, { 0.0, 9.55 }, { 0.0, 2.73 }, { 9.52, 2.73 }, { 9.52, 9.55 }, { 3.81, 9.55 }, { 0.0,11.93 } };

        #endregion

        #region タグ生成用リスト

        /// <summary>
        /// Starts empty; with no access modifier it is private, as C# makes class members by
        /// default.
        /// </summary>
        List<string> GetTitleListForXml = new List<string>();
        /// <summary>
        /// Starts empty and is private by default, like GetTitleListForXml above.
        /// </summary>
        List<string> GetCommentListForXml = new List<string>();

        #endregion

        #endregion

        #region Terio独自コントロールカラー・線の太さ定義

        /// <summary>
        /// Nine menu item names: the first eight line up by position with the eight values in
        /// contextMenuColorSizeThicknessReal_Tbl, for example position 3 is "_8" and the real value
        /// at position 3 is 8. The ninth, "_Other", is at position 8 and has no partner there, so
        /// any lookup into the real table must stop before that position.
        /// </summary>
        private string[] contextMenuColorSizeThickness_Tbl = {
            "contextMenuColorSizeThickness_1",
            "contextMenuColorSizeThickness_3",
            "contextMenuColorSizeThickness_5",
            "contextMenuColorSizeThickness_8",
            "contextMenuColorSizeThickness_10",
            "contextMenuColorSizeThickness_12",
            "contextMenuColorSizeThickness_14",
            "contextMenuColorSizeThickness_16",
            "contextMenuColorSizeThickness_Other"
        };

        /// <summary>
        /// Same layout as contextMenuColorSizeThickness_Tbl, with the same nine suffixes in the
        /// same order, so one index can select matching entries in the context menu table, this
        /// table and the real thickness values.
        /// </summary>
        private string[] editThicknessToolStripMenuItem1_Tbl = {
            "editThicknessToolStripMenuItem1_1",
            "editThicknessToolStripMenuItem1_3",
            "editThicknessToolStripMenuItem1_5",
            "editThicknessToolStripMenuItem1_8",
            "editThicknessToolStripMenuItem1_10",
            "editThicknessToolStripMenuItem1_12",
            "editThicknessToolStripMenuItem1_14",
            "editThicknessToolStripMenuItem1_16",
            "editThicknessToolStripMenuItem1_Other"
        };

        /// <summary>
        /// Eight thickness values in the same order as FillLineThicknessDic, whose key "3" maps to
        /// "8" just as position 3 here holds 8; there is no value for the "Other" menu position.
        /// </summary>
        private double[] contextMenuColorSizeThicknessReal_Tbl = new double[] { 1, 3, 5, 8, 10, 12, 14, 16 };

        /// <summary>
        /// Nine colour item names whose first eight positions pair with the eight entries of
        /// ColorAttr; position 8, "_Other", has no colour in that array.
        /// </summary>
        private string[] contextMenuColorSizeColor_Tbl = {
            "contextMenuColorSizeColor_Black",
            "contextMenuColorSizeColor_Red",
            "contextMenuColorSizeColor_Green",
            "contextMenuColorSizeColor_Blue",
            "contextMenuColorSizeColor_Yellow",
            "contextMenuColorSizeColor_Purple",
            "contextMenuColorSizeColor_SkyBlue",
            "contextMenuColorSizeColor_White",
            "contextMenuColorSizeColor_Other"
        };

        /// <summary>
        /// Same nine colour suffixes in the same order as contextMenuColorSizeColor_Tbl, so either
        /// name table can share an index with ColorAttr.
        /// </summary>
        private string[] editColorToolStripMenuItem1_Tbl = {
            "editColorToolStripMenuItem1_Black",
            "editColorToolStripMenuItem1_Red",
            "editColorToolStripMenuItem1_Green",
            "editColorToolStripMenuItem1_Blue",
            "editColorToolStripMenuItem1_Yellow",
            "editColorToolStripMenuItem1_Purple",
            "editColorToolStripMenuItem1_SkyBlue",
            "editColorToolStripMenuItem1_White",
            "editColorToolStripMenuItem1_Other"
        };

        /// <summary>
        /// Colours by position for the colour menus: position 2 is named Green in the menus but is
        /// Color.Lime, the full-intensity green, because Color.Green in System.Drawing is a darker
        /// green; position 5, Purple, is Color.Magenta, and position 6, SkyBlue, is Color.Cyan. The
        /// constructor likewise gives the SkyBlue items the cyan icon.
        /// </summary>
        private Color[] ColorAttr = {
                                      Color.Black,
                                      Color.Red,
                                      Color.Lime,
                                      Color.Blue,
                                      Color.Yellow,
                                      Color.Magenta,
                                      Color.Cyan,
                                      Color.White
        };

        /// <summary>
        /// Nine size item names; the first eight pair by position with
        /// contextMenuColorSizeSizeReal_Tbl, and "_Other" at position 8 has no numeric partner.
        /// </summary>
        private string[] contextMenuColorSizeSize_Tbl = {
           "contextMenuColorSizeSize_8",
           "contextMenuColorSizeSize_10",
           "contextMenuColorSizeSize_12",
           "contextMenuColorSizeSize_14",
           "contextMenuColorSizeSize_16",
           "contextMenuColorSizeSize_20",
           "contextMenuColorSizeSize_26",
           "contextMenuColorSizeSize_34",
           "contextMenuColorSizeSize_Other"
        };

        /// <summary>
        /// Same nine size suffixes in the same order as contextMenuColorSizeSize_Tbl, so both menus
        /// can use the same index into the real size table.
        /// </summary>
        private string[] editSizeToolStripMenuItem1_Tbl = {
            "editSizeToolStripMenuItem1_8",
            "editSizeToolStripMenuItem1_10",
            "editSizeToolStripMenuItem1_12",
            "editSizeToolStripMenuItem1_14",
            "editSizeToolStripMenuItem1_16",
            "editSizeToolStripMenuItem1_20",
            "editSizeToolStripMenuItem1_26",
            "editSizeToolStripMenuItem1_34",
            "editSizeToolStripMenuItem1_Other"
        };

        /// <summary>
        /// Eight size values in the order of FillLineSizeDic, for example key "5" there maps to
        /// "20" and position 5 here is 20; changing one table without the other would make the two
        /// disagree.
        /// </summary>
        private double[] contextMenuColorSizeSizeReal_Tbl = new double[] { 8, 10, 12, 14, 16, 20, 26, 34 };
        #endregion

        #region Terio独自コントロールメモベース

        /// <summary>
        /// Titles looked up by position: only positions 2 and 4 hold resource strings, the line and
        /// arrow titles, and positions 0, 1 and 3 hold the literal "Dummy". The constructor gives
        /// contextMenuMemoLineLine and contextMenuMemoLineArrow these same two resources.
        /// </summary>
        private string[] contextMenuLineTitleString_Tbl = {
          "Dummy",
          "Dummy",
          // 実線
          DalroVik.Properties.Resources.msg_ContextMenu_Memo_LineLine,
          "Dummy",
          // 矢印
          DalroVik.Properties.Resources.msg_ContextMenu_Memo_LineArrow
        };

        /// <summary>
        /// Titles looked up by position: only position 0 holds a resource string, the same one the
        /// constructor gives contextMenuMemoShapeSquare, and positions 1 to 5 hold "Dummy".
        /// </summary>
        private string[] contextMenuShapeTitleString_Tbl = {
          // 四角
          DalroVik.Properties.Resources.msg_ContextMenu_Memo_ShapeSquare,
          "Dummy",
          "Dummy",
          "Dummy",
          "Dummy",
          "Dummy"
        };

        #endregion

        #region Terio独自コントロールカメラ

        /// <summary>
        /// Eight pin directions looked up by position; position 0 is PinDirectionM45 and position 1
        /// is PinDirection0, then 45, 90, 135 and 180, followed by M135 and M90. This is not the
        /// order in which the constructor sets up the eight direction menu items, which begins at 0
        /// and ends at m45, so an item's place in the menu cannot serve as its index here.
        /// </summary>
        private BelvoZoDocument.PinDirectionNum[] contextMenuCameraPinDirection_Tbl = {
          BelvoZoDocument.PinDirectionNum.PinDirectionM45,
          BelvoZoDocument.PinDirectionNum.PinDirection0,
          BelvoZoDocument.PinDirectionNum.PinDirection45,
          BelvoZoDocument.PinDirectionNum.PinDirection90,
          BelvoZoDocument.PinDirectionNum.PinDirection135,
          BelvoZoDocument.PinDirectionNum.PinDirection180,
          BelvoZoDocument.PinDirectionNum.PinDirectionM135,
          BelvoZoDocument.PinDirectionNum.PinDirectionM90
        };

        #endregion Terio独自コントロールカメラ

        #endregion definition

        #region constructor & destructor

        /// <summary>
        /// PdfView クラスIを初期化する。
        /// </summary>
        public PdfView()
        {
            // Must run first: every line below sets Text, Image or a tooltip on controls that this
            // call sets up, and touching them before it would hit null fields.
            InitializeComponent();

            #region 言語対応



            // コンテキストメニュー
            zoomInToolStripMenuItem1.Text = DalroVik.Properties.Resources.msg_EnlargeThumbnail;
            // Both thumbnail zoom items get their text from resources here instead of keeping the
            // designer text.
            zoomOutToolStripMenuItem1.Text = DalroVik.Properties.Resources.msg_ShrinkThumbnail;
            // In WinForms menu text, an ampersand marks the next character as the access key, so
            // "(&D)" shows an underlined D and makes Alt+D or D select the item while the menu is
            // open.
            this.MenuShowJpage.Text = DalroVik.Properties.Resources.imagePrint + "(&D)";
            // The "(&A)" suffix makes A the access key for this item.
            this.全て選択ToolStripMenuItem.Text = DalroVik.Properties.Resources.allChoice + "(&A)";
            // The "(&E)" suffix makes E the access key for this item.
            this.全てチェック解除EToolStripMenuItem.Text = DalroVik.Properties.Resources.allRelease + "(&E)";
            // Parent menu for the page commands set just below.
            this.PageUseToolStripMenuItem.Text = DalroVik.Properties.Resources.pageOperation;
            // The four page navigation items follow in first, previous, next, last order.
            this.topPageToolStripMenuItem.Text = DalroVik.Properties.Resources.firstPage;
            // The item named nextPageToolStripMenuItem receives the previousPage string, and
            // nextPageToolStripMenuItem1 on the next line receives nextPageJ; code that handles
            // these items goes by the control names, not by the texts shown.
            this.nextPageToolStripMenuItem.Text = DalroVik.Properties.Resources.previousPage;
            // Text for the item whose name ends in 1; see the note on the line above.
            this.nextPageToolStripMenuItem1.Text = DalroVik.Properties.Resources.nextPageJ;
            // Last page item of the page menu.
            this.lastPageToolStripMenuItem.Text = DalroVik.Properties.Resources.lastPage;
            // Heading for the page display commands.
            this.pageViewToolStripMenuItem.Text = DalroVik.Properties.Resources.pageDisplay;
            // Parent of the pan and zoom items set below.
            this.PanAndZoomToolStripMenuItem.Text = DalroVik.Properties.Resources.panZoom;
            // Pan mode item of the pan and zoom menu.
            this.panToolStripMenuItem.Text = DalroVik.Properties.Resources.panScroll;
            // Range zoom item of the pan and zoom menu.
            this.selectZoomToolStripMenuItem.Text = DalroVik.Properties.Resources.zoomSpecifyingRange;
            // Reduction and expansion items get their own resource strings, separate from the
            // tooltip resources the zoom buttons get further down.
            this.zoomOutToolStripMenuItem.Text = DalroVik.Properties.Resources.reduction;
            // Expansion item of the pan and zoom menu.
            this.zoomInToolStripMenuItem.Text = DalroVik.Properties.Resources.expansion;
            // Zoom rate display item.
            this.zoomToolStripMenuItem.Text = DalroVik.Properties.Resources.zoomRateDisplay;
            // Parent for the width fit and screen fit items set below.
            this.FitToolStripMenuItem.Text = DalroVik.Properties.Resources.fitScreen;
            // Uses adjustWidth, while the HorizontalFitButton tooltip below uses adjustWidth2.
            this.horizontalFitToolStripMenuItem.Text = DalroVik.Properties.Resources.adjustWidth;
            // Screen fit item of the fit menu.
            this.screenFitToolStripMenuItem.Text = DalroVik.Properties.Resources.fitDisplayScreen;
            // Parent for the two rotation items.
            this.RotateToolStripMenuItem.Text = DalroVik.Properties.Resources.rotation;
            // The same rightRotation resource serves as the RightTurnButton tooltip further down.
            this.rightTurnToolStripMenuItem.Text = DalroVik.Properties.Resources.rightRotation;
            // The same leftRotation resource serves as the LeftTurnButton tooltip further down.
            this.leftTurnToolStripMenuItem.Text = DalroVik.Properties.Resources.leftRotation;


            //タブ・ボタン
            this.toolTip1.SetToolTip(this.PrevFileButton, DalroVik.Properties.Resources.previousFile);
            // All tooltips go through the single toolTip1 component, which keeps one text per
            // control.
            this.toolTip1.SetToolTip(this.NextFileButton, DalroVik.Properties.Resources.nextFile);
            // Tooltip for the save button.
            this.toolTip1.SetToolTip(this.savePdfButton, DalroVik.Properties.Resources.exportServer);

            // Tooltip for the thumbnail toggle button.
            this.toolTip1.SetToolTip(this.ThumbOpenButton, DalroVik.Properties.Resources.changeThumbnailDisplay);
            // The LastPageButton and TopPageButton tooltips use finalPage and leadPage, not the
            // lastPage and firstPage strings of the menu items.
            this.toolTip1.SetToolTip(this.LastPageButton, DalroVik.Properties.Resources.finalPage);
            // Tooltip for the top page button.
            this.toolTip1.SetToolTip(this.TopPageButton, DalroVik.Properties.Resources.leadPage);

            // The control name is spelled ExtendDrawButon and must be used that way; its image is
            // set later in this constructor.
            this.toolTip1.SetToolTip(this.ExtendDrawButon, DalroVik.Properties.Resources.additionChange);

            // Tooltip for the range zoom radio button.
            this.toolTip1.SetToolTip(this.LimitZoomRadioButton, DalroVik.Properties.Resources.zoomArea);
            // This tooltip does not last: a later call in this constructor sets PanRadioButton
            // again to msg_Toolbar_Tooltip_Pan, and since SetToolTip replaces any earlier text for
            // the same control, that later string is the one shown.
            this.toolTip1.SetToolTip(this.PanRadioButton, DalroVik.Properties.Resources.pan);

            // PageDownButton gets nextPage and PageUpButton below gets backPage.
            this.toolTip1.SetToolTip(this.PageDownButton, DalroVik.Properties.Resources.nextPage);
            // Uses adjustWidth2, unlike the adjustWidth text of the menu item.
            this.toolTip1.SetToolTip(this.HorizontalFitButton, DalroVik.Properties.Resources.adjustWidth2);
            // The zoom buttons get zoomOut and zoomIn, separate from the reduction and expansion
            // menu strings.
            this.toolTip1.SetToolTip(this.ZoomOutButton, DalroVik.Properties.Resources.zoomOut);
            // Tooltip for the page up button.
            this.toolTip1.SetToolTip(this.PageUpButton, DalroVik.Properties.Resources.backPage);

            // The page1 resource is also the caption of tabPagePdf below.
            this.toolTip1.SetToolTip(this.PageBox1, DalroVik.Properties.Resources.page1);
            // The control name is spelled ZoomInButtun and must be used that way.
            this.toolTip1.SetToolTip(this.ZoomInButtun, DalroVik.Properties.Resources.zoomIn);
            // Shares rightRotation with the menu item above.
            this.toolTip1.SetToolTip(this.RightTurnButton, DalroVik.Properties.Resources.rightRotation);
            // Shares leftRotation with the menu item above.
            this.toolTip1.SetToolTip(this.LeftTurnButton, DalroVik.Properties.Resources.leftRotation);

            // Tooltip for the zoom combo box.
            this.toolTip1.SetToolTip(this.ZoomComboBox, DalroVik.Properties.Resources.displayMagnification);
            // Uses fitScreen2, unlike the fitScreen text of the fit menu item.
            this.toolTip1.SetToolTip(this.ScreenSizeFitButton, DalroVik.Properties.Resources.fitScreen2);
            // The print button's image is set later in this constructor.
            this.toolTip1.SetToolTip(this.buttonPrint, DalroVik.Properties.Resources.exportPrint);
            // A menu item Text assignment placed among the tooltip calls; order does not matter
            // here because it touches a different property.
            this.別ウィンドウで表示ToolStripMenuItem.Text = DalroVik.Properties.Resources.displayAnotherWindow;

            //吹き出し
            this.ToolStripMenuItemBalloonSelectAll.Text = DalroVik.Properties.Resources.allChoice + "(&A)";
            // Clear-all item for the balloon menu.
            this.ToolStripMenuItemBalloonUnselectAll.Text = DalroVik.Properties.Resources.allRelease + "(&E)";
            // The PDF tab shares the page1 string with the PageBox1 tooltip.
            this.tabPagePdf.Text = DalroVik.Properties.Resources.page1;
            // The photo tab and PurePhoto below both use the photo1 string.
            this.tabPageJpeg.Text = DalroVik.Properties.Resources.photo1;
            // A colon and a space are appended to the resource text, and the same is done for
            // labelTargetTitleBalloon below.
            this.labelTargetTitlePhoto.Text = DalroVik.Properties.Resources.additionDisplay + ": ";
            // Both filter buttons, photo and balloon, get the selectTarget string.
            this.buttonPhotoFilter.Text = DalroVik.Properties.Resources.selectTarget;
            // buttonPhotoAlbum and buttonSaveReport below both show photoBookOutput.
            this.buttonPhotoAlbum.Text = DalroVik.Properties.Resources.photoBookOutput;
            // Caption for PhotoAndDrawing.
            this.PhotoAndDrawing.Text = DalroVik.Properties.Resources.photoAddition;
            // Caption for PurePhoto.
            this.PurePhoto.Text = DalroVik.Properties.Resources.photo1;
            // Second control showing photoBookOutput.
            this.buttonSaveReport.Text = DalroVik.Properties.Resources.photoBookOutput;
            // Caption for the JPEG save button.
            this.buttonSaveJpeg.Text = DalroVik.Properties.Resources.photoTakeOut;
            // Caption for the balloon tab.
            this.tabPageBalloon.Text = DalroVik.Properties.Resources.speechBubble;
            // Balloon counterpart of labelTargetTitlePhoto, with the same ": " suffix.
            this.labelTargetTitleBalloon.Text = DalroVik.Properties.Resources.additionDisplay + ": ";
            // buttonReportCustom and buttonReportOriginal below both show reportOutput.
            this.buttonReportCustom.Text = DalroVik.Properties.Resources.reportOutput;
            // Balloon filter button, sharing selectTarget with the photo filter button.
            this.buttonBalloonFilter.Text = DalroVik.Properties.Resources.selectTarget;
            // Second control showing reportOutput.
            this.buttonReportOriginal.Text = DalroVik.Properties.Resources.reportOutput;
            // Text for the notes link label.
            this.linkLabelNotes.Text = DalroVik.Properties.Resources.notes;

            #region Terio独自コントロールツールバー

            // 状態チェンジサムネイルボタン
            this.ExtendDrawButon.Image = global::DalroVik.Properties.Resources.filter_32x;

            // ツールチップサムネイル状態
            this.toolTip1.SetToolTip(this.PanRadioButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_Pan);

            // ツールバー印刷
            this.buttonPrint.Image = global::DalroVik.Properties.Resources.Print_24x;

            // 色と文字サイズの設定
            this.ColorSizeButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_colormoji;
            // ColorSizeButton, like the edit buttons below, gets its picture through
            // BackgroundImage, not Image as used for ExtendDrawButon and buttonPrint above.
            this.toolTip1.SetToolTip(this.ColorSizeButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_ColorSize);

            // Select mode button: background image plus tooltip.
            this.EditSelectButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_select;
            // Tooltip for the select button.
            this.toolTip1.SetToolTip(this.EditSelectButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_Select);

            // Camera button: background image plus tooltip.
            this.EditCameraButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_Camera_32xLG;
            // Tooltip for the camera button.
            this.toolTip1.SetToolTip(this.EditCameraButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_Camera);

            // Check button: background image plus tooltip.
            this.EditCheckButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_check;
            // Tooltip for the check button.
            this.toolTip1.SetToolTip(this.EditCheckButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_Check);

            // Memo button: background image plus tooltip.
            this.EditMemoButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_memo;
            // Tooltip for the memo button.
            this.toolTip1.SetToolTip(this.EditMemoButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_Memo);

            // Sync button: background image plus tooltip.
            this.SyncButton.BackgroundImage = global::DalroVik.Properties.Resources.icon_update;
            // Tooltip for the sync button.
            this.toolTip1.SetToolTip(this.SyncButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_Sync);

            // 色と文字サイズ - 線の太さ
            this.contextMenuColorSizeThickness.Image = global::DalroVik.Properties.Resources.icon_thickness;
            // The parent item gets both an image and a text, while its counterpart
            // editThicknessToolStripMenuItem1 further down gets only a text.
            this.contextMenuColorSizeThickness.Text = DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Thickness;

            // Eight fixed thickness icons follow, in the same order as
            // contextMenuColorSizeThickness_Tbl and the values 1, 3, 5, 8, 10, 12, 14, 16.
            this.contextMenuColorSizeThickness_1.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness1;
            // Thickness 3 icon.
            this.contextMenuColorSizeThickness_3.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness3;
            // Thickness 5 icon.
            this.contextMenuColorSizeThickness_5.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness5;
            // Thickness 8 icon.
            this.contextMenuColorSizeThickness_8.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness8;
            // Thickness 10 icon.
            this.contextMenuColorSizeThickness_10.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness10;
            // Thickness 12 icon.
            this.contextMenuColorSizeThickness_12.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness12;
            // Thickness 14 icon.
            this.contextMenuColorSizeThickness_14.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness14;
            // Thickness 16 icon, the last fixed value.
            this.contextMenuColorSizeThickness_16.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness16;

            // The "Other" item reuses the parent's generic thickness icon, because no fixed value
            // belongs to it.
            this.contextMenuColorSizeThickness_Other.Image = global::DalroVik.Properties.Resources.icon_thickness;
            // Text for the thickness "Other" item.
            this.contextMenuColorSizeThickness_Other.Text = DalroVik.Properties.Resources.msg_ColorSize_Other;

            // Only Text is set for this parent; its Image stays as the designer left it.
            this.editThicknessToolStripMenuItem1.Text = DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Thickness;

            // Same eight icons in the same order as the context menu thickness items above.
            this.editThicknessToolStripMenuItem1_1.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness1;
            // Thickness 3 icon.
            this.editThicknessToolStripMenuItem1_3.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness3;
            // Thickness 5 icon.
            this.editThicknessToolStripMenuItem1_5.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness5;
            // Thickness 8 icon.
            this.editThicknessToolStripMenuItem1_8.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness8;
            // Thickness 10 icon.
            this.editThicknessToolStripMenuItem1_10.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness10;
            // Thickness 12 icon.
            this.editThicknessToolStripMenuItem1_12.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness12;
            // Thickness 14 icon.
            this.editThicknessToolStripMenuItem1_14.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness14;
            // Thickness 16 icon.
            this.editThicknessToolStripMenuItem1_16.Image = global::DalroVik.Properties.Resources.icon_colorsize_thickness16;

            // The "Other" entry again takes the generic thickness icon and shared "Other" text.
            this.editThicknessToolStripMenuItem1_Other.Image = global::DalroVik.Properties.Resources.icon_thickness;
            // Text for the edit menu thickness "Other" item.
            this.editThicknessToolStripMenuItem1_Other.Text = DalroVik.Properties.Resources.msg_ColorSize_Other;

            // 色と文字サイズ - 文字サイズ
            this.contextMenuColorSizeSize.Image = global::DalroVik.Properties.Resources.icon_mojisize;
            // Size parent item: image plus text.
            this.contextMenuColorSizeSize.Text = DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Size;

            // Eight size icons follow in the order 8, 10, 12, 14, 16, 20, 26, 34, matching
            // contextMenuColorSizeSizeReal_Tbl.
            this.contextMenuColorSizeSize_8.Image = global::DalroVik.Properties.Resources.icon_moji8_0_67;
            // Size 10 icon.
            this.contextMenuColorSizeSize_10.Image = global::DalroVik.Properties.Resources.icon_moji10_0_67;
            // Size 12 icon.
            this.contextMenuColorSizeSize_12.Image = global::DalroVik.Properties.Resources.icon_moji12_0_67;
            // Size 12 comes third; the order stays matched to the real size table.
            this.contextMenuColorSizeSize_14.Image = global::DalroVik.Properties.Resources.icon_moji14_0_67;
            // Size 16 icon.
            this.contextMenuColorSizeSize_16.Image = global::DalroVik.Properties.Resources.icon_moji16_0_67;
            // Size 20 icon.
            this.contextMenuColorSizeSize_20.Image = global::DalroVik.Properties.Resources.icon_moji20_0_67;
            // Size 26 icon.
            this.contextMenuColorSizeSize_26.Image = global::DalroVik.Properties.Resources.icon_moji26_0_67;
            // Size 34 icon, the last fixed value.
            this.contextMenuColorSizeSize_34.Image = global::DalroVik.Properties.Resources.icon_moji34_0_67;
            // "Other" gets its own icon_mojixxx image here, not the parent's icon as in the
            // thickness menu.
            this.contextMenuColorSizeSize_Other.Image = global::DalroVik.Properties.Resources.icon_mojixxx;
            // Text for the size "Other" item.
            this.contextMenuColorSizeSize_Other.Text = DalroVik.Properties.Resources.msg_ColorSize_Other;

            // Only Text is set for the edit menu size parent.
            this.editSizeToolStripMenuItem1.Text = DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Size;

            // Same eight icons in the same order as the context menu size items.
            this.editSizeToolStripMenuItem1_8.Image = global::DalroVik.Properties.Resources.icon_moji8_0_67;
            // Size 10 icon.
            this.editSizeToolStripMenuItem1_10.Image = global::DalroVik.Properties.Resources.icon_moji10_0_67;
            // Size 12 icon.
            this.editSizeToolStripMenuItem1_12.Image = global::DalroVik.Properties.Resources.icon_moji12_0_67;
            // Size 14 icon.
            this.editSizeToolStripMenuItem1_14.Image = global::DalroVik.Properties.Resources.icon_moji14_0_67;
            // Size 16 icon.
            this.editSizeToolStripMenuItem1_16.Image = global::DalroVik.Properties.Resources.icon_moji16_0_67;
            // Size 20 icon.
            this.editSizeToolStripMenuItem1_20.Image = global::DalroVik.Properties.Resources.icon_moji20_0_67;
            // Size 26 icon.
            this.editSizeToolStripMenuItem1_26.Image = global::DalroVik.Properties.Resources.icon_moji26_0_67;
            // Size 34 icon.
            this.editSizeToolStripMenuItem1_34.Image = global::DalroVik.Properties.Resources.icon_moji34_0_67;

            // Same icon_mojixxx image as the context menu "Other" size item.
            this.editSizeToolStripMenuItem1_Other.Image = global::DalroVik.Properties.Resources.icon_mojixxx;
            // Text for the edit menu size "Other" item.
            this.editSizeToolStripMenuItem1_Other.Text = DalroVik.Properties.Resources.msg_ColorSize_Other;

            // 色と文字サイズ - 色
            this.contextMenuColorSizeColor.Image = global::DalroVik.Properties.Resources.icon_color;
            // Colour parent item: image plus text.
            this.contextMenuColorSizeColor.Text = DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Color;

            // Each of the eight colour items gets an icon and a name, in the order of ColorAttr.
            this.contextMenuColorSizeColor_Black.Image = global::DalroVik.Properties.Resources.icon_black;
            // Name for black.
            this.contextMenuColorSizeColor_Black.Text = DalroVik.Properties.Resources.msg_Color_Black;
            // Red item.
            this.contextMenuColorSizeColor_Red.Image = global::DalroVik.Properties.Resources.icon_red;
            // Name for red.
            this.contextMenuColorSizeColor_Red.Text = DalroVik.Properties.Resources.msg_Color_Red;
            // Green item uses icon_green, while its colour in ColorAttr is Color.Lime.
            this.contextMenuColorSizeColor_Green.Image = global::DalroVik.Properties.Resources.icon_green;
            // Name for green.
            this.contextMenuColorSizeColor_Green.Text = DalroVik.Properties.Resources.msg_Color_Green;
            // Blue item.
            this.contextMenuColorSizeColor_Blue.Image = global::DalroVik.Properties.Resources.icon_blue;
            // Name for blue.
            this.contextMenuColorSizeColor_Blue.Text = DalroVik.Properties.Resources.msg_Color_Blue;
            // Yellow item.
            this.contextMenuColorSizeColor_Yellow.Image = global::DalroVik.Properties.Resources.icon_yellow;
            // Name for yellow.
            this.contextMenuColorSizeColor_Yellow.Text = DalroVik.Properties.Resources.msg_Color_Yellow;
            // Purple item, paired with Color.Magenta in ColorAttr.
            this.contextMenuColorSizeColor_Purple.Image = global::DalroVik.Properties.Resources.icon_purple;
            // Name for purple.
            this.contextMenuColorSizeColor_Purple.Text = DalroVik.Properties.Resources.msg_Color_Purple;
            // The SkyBlue item takes icon_cyan, matching Color.Cyan at the same position of
            // ColorAttr.
            this.contextMenuColorSizeColor_SkyBlue.Image = global::DalroVik.Properties.Resources.icon_cyan;
            // Name for sky blue.
            this.contextMenuColorSizeColor_SkyBlue.Text = DalroVik.Properties.Resources.msg_Color_SkyBlue;
            // White item, the last fixed colour.
            this.contextMenuColorSizeColor_White.Image = global::DalroVik.Properties.Resources.icon_white;
            // Name for white.
            this.contextMenuColorSizeColor_White.Text = DalroVik.Properties.Resources.msg_Color_White;
            // The "Other" colour item gets only a text here; its image, if any, comes from the
            // designer.
            this.contextMenuColorSizeColor_Other.Text = DalroVik.Properties.Resources.msg_ColorSize_Other;

            // Only Text is set for the edit menu colour parent.
            this.editColorToolStripMenuItem1.Text = DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Color;

            // Same eight colour pairs in the same order as the context menu colour items.
            this.editColorToolStripMenuItem1_Black.Image = global::DalroVik.Properties.Resources.icon_black;
            // Name for black.
            this.editColorToolStripMenuItem1_Black.Text = DalroVik.Properties.Resources.msg_Color_Black;
            // Red item.
            this.editColorToolStripMenuItem1_Red.Image = global::DalroVik.Properties.Resources.icon_red;
            // Name for red.
            this.editColorToolStripMenuItem1_Red.Text = DalroVik.Properties.Resources.msg_Color_Red;
            // Green item, icon_green.
            this.editColorToolStripMenuItem1_Green.Image = global::DalroVik.Properties.Resources.icon_green;
            // Name for green.
            this.editColorToolStripMenuItem1_Green.Text = DalroVik.Properties.Resources.msg_Color_Green;
            // Blue item.
            this.editColorToolStripMenuItem1_Blue.Image = global::DalroVik.Properties.Resources.icon_blue;
            // Name for blue.
            this.editColorToolStripMenuItem1_Blue.Text = DalroVik.Properties.Resources.msg_Color_Blue;
            // Yellow item.
            this.editColorToolStripMenuItem1_Yellow.Image = global::DalroVik.Properties.Resources.icon_yellow;
            // Name for yellow.
            this.editColorToolStripMenuItem1_Yellow.Text = DalroVik.Properties.Resources.msg_Color_Yellow;
            // Purple item.
            this.editColorToolStripMenuItem1_Purple.Image = global::DalroVik.Properties.Resources.icon_purple;
            // Name for purple.
            this.editColorToolStripMenuItem1_Purple.Text = DalroVik.Properties.Resources.msg_Color_Purple;
            // SkyBlue item, icon_cyan as in the context menu.
            this.editColorToolStripMenuItem1_SkyBlue.Image = global::DalroVik.Properties.Resources.icon_cyan;
            // Name for sky blue.
            this.editColorToolStripMenuItem1_SkyBlue.Text = DalroVik.Properties.Resources.msg_Color_SkyBlue;
            // White item.
            this.editColorToolStripMenuItem1_White.Image = global::DalroVik.Properties.Resources.icon_white;
            // Name for white.
            this.editColorToolStripMenuItem1_White.Text = DalroVik.Properties.Resources.msg_Color_White;
            // As in the context menu, the "Other" colour item gets text only.
            this.editColorToolStripMenuItem1_Other.Text = DalroVik.Properties.Resources.msg_ColorSize_Other;

            #endregion

            #region Terio独自コントロールメモ

            // 線 実線
            this.contextMenuMemoLine.Image = global::DalroVik.Properties.Resources.icon_memo_line;
            // Parent of the two line items below.
            this.contextMenuMemoLine.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_Line;

            // Solid line item; its text resource is also position 2 of
            // contextMenuLineTitleString_Tbl.
            this.contextMenuMemoLineLine.Image = global::DalroVik.Properties.Resources.icon_memo_line_line;
            // Text for the solid line item.
            this.contextMenuMemoLineLine.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_LineLine;

            // Arrow line item; its text resource is also position 4 of
            // contextMenuLineTitleString_Tbl.
            this.contextMenuMemoLineArrow.Image = global::DalroVik.Properties.Resources.icon_memo_line_arrow;
            // Text for the arrow line item.
            this.contextMenuMemoLineArrow.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_LineArrow;

            // 図形
            this.contextMenuMemoShape.Image = global::DalroVik.Properties.Resources.icon_memo_shape;
            // Parent of the shape item below.
            this.contextMenuMemoShape.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_Shape;

            // Square item; its text resource is also position 0 of
            // contextMenuShapeTitleString_Tbl.
            this.contextMenuMemoShapeSquare.Image = global::DalroVik.Properties.Resources.icon_memo_shape_square;
            // Text for the square item.
            this.contextMenuMemoShapeSquare.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_ShapeSquare;

            // 文字入力
            this.contextMenuMemoString.Image = global::DalroVik.Properties.Resources.icon_mojimenu;
            // Parent of the string input items below.
            this.contextMenuMemoString.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_String;

            // Plain string item: image plus text.
            this.contextMenuMemoStringString.Image = global::DalroVik.Properties.Resources.icon_moji;
            // Text for the plain string item.
            this.contextMenuMemoStringString.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_StringString;

            // The enclosure item gets a text but no image here.
            this.contextMenuMemoStringEnclosure.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_StringEnclosure;

            // Balloon string item: image plus text.
            this.contextMenuMemoStringBalloon.Image = global::DalroVik.Properties.Resources.icon_memo_moji_balloon;
            // Text for the balloon string item.
            this.contextMenuMemoStringBalloon.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_StringBalloon;

            // Number-setting item for balloons gets text only.
            this.contextMenuMemoStringBalloonSetNo.Text = DalroVik.Properties.Resources.msg_ContextMenu_Memo_StringBalloon_SetNo;

            #endregion

            #region Terio独自コントロールチェック

            // Date and time items start with the DateSetNone and TimeSetNone resource strings.
            this.contextMenuCheckDateSet.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_DateSetNone;
            // Initial time item text.
            this.contextMenuCheckTimeSet.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_TimeSetNone;

            // The six check mark items get text only, no images.
            this.contextMenuCheckCheck.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_Check;
            // The control name is spelled contextMenuCheckChekRev and must be used that way.
            this.contextMenuCheckChekRev.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_CheckRev;
            // Circle item text.
            this.contextMenuCheckCircle.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_Circle;
            // Cross item text.
            this.contextMenuCheckCross.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_Cross;
            // Triangle item text.
            this.contextMenuCheckTriangle.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_Triangle;
            // String item text.
            this.contextMenuCheckString.Text = DalroVik.Properties.Resources.msg_ContextMenu_Check_String;

            #endregion

            #region Terio独自コントロールカメラ

            // Date and blackboard items start with the DateNone and BlackBoardNone resource
            // strings.
            this.contextMenuCameraDateSet.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_DateNone;
            // Initial blackboard item text.
            this.contextMenuCameraBlackBoardSet.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_BlackBoardNone;
            // Pin item text.
            this.contextMenuCameraPin.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_Pin;
            // Paste item text.
            this.contextMenuCameraPaste.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_Paste;
            // Leader item text.
            this.contextMenuCameraWithLeader.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_WithLeader;
            // The first pin item uses the plain empty pin icon; the direction items below use the
            // rotated icon_pin_empty_t_ variants.
            this.contextMenuCameraFirstPin.Image = global::DalroVik.Properties.Resources.icon_pin_empty;
            // Text for the first pin item.
            this.contextMenuCameraFirstPin.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_FirstPin;
            // Text for the pin number item.
            this.contextMenuCameraSetPinNo.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_SetPinNo; 
            // Eight direction items follow, each with a text and an icon whose suffix matches its
            // own name, from 0 through 180 and then m135, m90 and m45.
            this.editDirectionToolStripMenuItem1.Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
            // Direction 0 text.
            this.editDirectionToolStripMenuItem1_0.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_0;
            // Direction 0 icon.
            this.editDirectionToolStripMenuItem1_0.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_0;
            // Direction 45 text.
            this.editDirectionToolStripMenuItem1_45.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_45;
            // Direction 45 icon.
            this.editDirectionToolStripMenuItem1_45.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_45;
            // Direction 90 text.
            this.editDirectionToolStripMenuItem1_90.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_90;
            // Direction 90 icon.
            this.editDirectionToolStripMenuItem1_90.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_90;
            // Direction 135 text.
            this.editDirectionToolStripMenuItem1_135.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_135;
            // Direction 135 icon.
            this.editDirectionToolStripMenuItem1_135.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_135;
            // Direction 180 text.
            this.editDirectionToolStripMenuItem1_180.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_180;
            // Direction 180 icon.
            this.editDirectionToolStripMenuItem1_180.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_180;
            // Direction m135 text.
            this.editDirectionToolStripMenuItem1_m135.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_m135;
            // Direction m135 icon.
            this.editDirectionToolStripMenuItem1_m135.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_m135;
            // Direction m90 text.
            this.editDirectionToolStripMenuItem1_m90.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_m90;
            // Direction m90 icon.
            this.editDirectionToolStripMenuItem1_m90.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_m90;
            // Direction m45 text.
            this.editDirectionToolStripMenuItem1_m45.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_m45;
            // Direction m45 icon.
            this.editDirectionToolStripMenuItem1_m45.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_m45;
            // The context menu parent uses the pinDirection resource, while the edit menu parent
            // above uses msg_ContextMenu_ItemSelect_Edit_PinDirection.
            this.contextMenuCameraPinDirection.Text = DalroVik.Properties.Resources.pinDirection;
            // Same eight text and icon pairs, in the same order, as the edit menu direction items.
            this.contextMenuCameraPinDirection_0.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_0;
            // Direction 0 icon.
            this.contextMenuCameraPinDirection_0.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_0;
            // Direction 45 text.
            this.contextMenuCameraPinDirection_45.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_45;
            // Direction 45 icon.
            this.contextMenuCameraPinDirection_45.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_45;
            // Direction 90 text.
            this.contextMenuCameraPinDirection_90.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_90;
            // Direction 90 icon.
            this.contextMenuCameraPinDirection_90.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_90;
            // Direction 135 text.
            this.contextMenuCameraPinDirection_135.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_135;
            // Direction 135 icon.
            this.contextMenuCameraPinDirection_135.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_135;
            // Direction 180 text.
            this.contextMenuCameraPinDirection_180.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_180;
            // Direction 180 icon.
            this.contextMenuCameraPinDirection_180.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_180;
            // Direction m135 text.
            this.contextMenuCameraPinDirection_m135.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_m135;
            // Direction m135 icon.
            this.contextMenuCameraPinDirection_m135.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_m135;
            // Direction m90 text.
            this.contextMenuCameraPinDirection_m90.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_m90;
            // Direction m90 icon.
            this.contextMenuCameraPinDirection_m90.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_m90;
            // Direction m45 text.
            this.contextMenuCameraPinDirection_m45.Text = DalroVik.Properties.Resources.msg_ContextMenu_Camera_PinDirection_m45;
            // Direction m45 icon.
            this.contextMenuCameraPinDirection_m45.Image = global::DalroVik.Properties.Resources.icon_pin_empty_t_m45;

            // 編集終了
           this.toolTip1.SetToolTip(this.EditEndButton, DalroVik.Properties.Resources.msg_Toolbar_Tooltip_EditEnd);


            #endregion

            #endregion

            // xpdfの格納フォルダと作業フォルダ
            XpdfPath = Class_info.xpdfDir;
            // Runs last, after all interface setup; the temporary folder name comes from a method
            // call on Class_info made once for each new control, while the xpdf path on the line
            // above is read from a field.
            TempFolderName = Class_info.previewThumbnail_tmp();
        }

        #endregion constructor & destructor

    }
}
