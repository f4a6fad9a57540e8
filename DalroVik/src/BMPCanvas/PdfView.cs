/*
 * Declares the state of a Windows Forms user control. This includes a public file-list index,
 * folder and tool-path settings, two abort flags, a hook delegate and handle, icon drawing
 * buffers, and a large set of buttons, radio buttons, tabs, list views and context-menu items. It
 * also holds constants for percent-delimited placeholder tokens, input ranges and icon sizes.
 * Nothing here runs logic: each field starts at its declared value or its type's default (false,
 * 0, null, IntPtr.Zero, a 0 by 0 Size) until something assigns it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BMPCanvas
{
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// A public field rather than a property, so any caller can write any int, including a
        /// negative one, with no range check. It starts at 0, which is also a usable first index,
        /// so an unassigned value can't be told apart from a deliberate choice of the first entry.
        /// </summary>
        public int PdfFileListIndex;
        
        /// <summary>
        /// An instance flag that is false on construction and keeps whatever it was last set to. A
        /// true value stays true until it is explicitly reset.
        /// </summary>
        private bool AbortFlag;
        /// <summary>
        /// Separate from AbortFlag, so setting or clearing one leaves the other unchanged.
        /// </summary>
        private bool PreViewAbortFlag;

        private Label ViewNameLabel;

        /// <summary>
        /// An auto-property with no validation. It is null until assigned, so code that combines it
        /// into a path has to allow for the unset case.
        /// </summary>
        public string TempFolderName { get; set; }

        /// <summary>
        /// Stored exactly as given, with no check that the path exists. It is null until assigned.
        /// </summary>
        public string XpdfPath { get; set; }
        
        private CloudClass.viewFile_info folderInfo;

        private BelvoZo.BelvoZoDocument xmlDocument;

        /// <summary>
        /// Starts at 0 until assigned, so a counted file with no pages can't be told apart from a
        /// count that was never taken.
        /// </summary>
        private int tiffPageCount;

        /// <summary>
        /// Static, so a single value is shared by every PdfView instance in the process. Setting it
        /// from one control is seen by all the others, and the value outlives any single control.
        /// </summary>
        private static bool ClearFlag = false;
        // 修正時の元になるXMLファイル名
        private const string XMLORIGINALEXTENSION = "xml_org";

        // サムネイル表示モード
        private bool ThumbnailMode = false;

        private DalroVik.fol_preview.PhotoControl _photoControl;

        /// <summary>
        /// Holding the delegate in a field keeps it reachable by the garbage collector for as long
        /// as this control is alive. That matters whenever a delegate instance is handed to native
        /// code, which keeps no managed reference of its own.
        /// </summary>
        private Utility.NativeMethods.HookProc hookProc;

        /// <summary>
        /// Defaults to IntPtr.Zero, the usual value for a field that holds no handle yet.
        /// </summary>
        private System.IntPtr hook;

        // 右クリックして表示したメニューが、リストビューのどの行で示されたものか格納しておく
        private System.Windows.Forms.ListViewItem RightSelectItem;
        /// <summary>
        /// Pairs with RightSelectItem for the first list. The balloon list below has its own item
        /// and flag pair, so state recorded for one list never overwrites the other's.
        /// </summary>
        private bool doubleClickFlag = false;
        //ballon
        private ListViewItem RightSelectItemBallon;
        /// <summary>
        /// Like doubleClickFlag, this starts false and belongs to the balloon list only.
        /// </summary>
        private bool doubleClickFlagBalloon = false;

        #region 定数
        #region ファイルコメント（処理中にて置き換える文字列群）
        /// <summary>
        /// Each token is the exact text to look for in a template. The percent signs are part of
        /// the value, so a template must include them and match the letter case for a lookup of
        /// this string to find it.
        /// </summary>
        private const string REP_PAGENO = "%PAGENO%";
        private const string REP_VERSION = "%VERSION%";
        // 選択オブジェクト：ファイル
        private const string REP_FILE_FILETYPE = "%FI_FITYPE%";
        private const string REP_FILE_WORKGRP = "%FI_WKGROUP%";
        private const string REP_FILE_DATETIME = "%FI_DATETIME%";
        #endregion

        #region 描画オブジェクトコメント（処理中にて置き換える文字列群）
        // 選択オブジェクト：バルーン指示線
        private const string REP_BLOCK_RECTPOSX = "%BK_POSX%";
        /// <summary>
        /// The prefix letters differ between neighbouring tokens (BK here, BL in the Y token). Copy
        /// a token from its constant rather than inferring it from the ones beside it.
        /// </summary>
        private const string REP_BLOCK_RECTPOSY = "%BL_POSY%";
        private const string REP_BLOCK_RECTPOSX_SZ = "%BK_POSX_SZ%";
        private const string REP_BLOCK_RECTPOSY_SZ = "%BL_POSY_SZ%";
        private const string REP_BLOCK_TIME = "%BK_BLOCK_TIME%";
        private const string REP_BLOCK_AUTHOR = "%BK_AUTHOR%";
        private const string REP_BLOCK_WORKGRP = "%BK_WORKGRP%";
        private const string REP_BLOCK_LAYER = "%BK_LAYER%";
        private const string REP_BLOCK_RADIAN = "%BK_RADIAN%";
        private const string REP_BLOCK_PINTIPPOINT = "%BK_PINTIPPOINT%";
        // 選択オブジェクト：写真
        private const string REP_PHOTOIMG_FILE = "%PT_FILE%";
        private const string REP_PHOTOIMG_TITLE = "%PT_TITLE%";
        private const string REP_PHOTOIMG_TIME = "%PT_PHOTOIMG_TIME%";
        private const string REP_PHOTOIMG_AUTHOR = "%PT_AUTHOR%";
        private const string REP_PHOTOIMG_WORKGRP = "%PT_WORKGRP%";
        // 選択オブジェクト：フリーハンド
        private const string REP_FILL_COLOR = "%FL_COLOR%";
        private const string REP_FILL_NO = "%FL_NO%";
        private const string REP_FILL_SIZE = "%FL_SIZE%";
        private const string REP_FILL_LINE = "%FL_LINE%";
        // 選択オブジェクト：文字列
        private const string REP_TEXT_ORIGINX = "%TX_ORGX%";
        private const string REP_TEXT_ORIGINY = "%TX_ORGY%";
        private const string REP_TEXT_FONT = "%TX_FONT%";
        private const string REP_TEXT_COLOR = "%TX_COLOR%";
        private const string REP_TEXT_SIZE = "%TX_SIZE%";
        /// <summary>
        /// The constant's name and its value are spelled differently, so a template must carry the
        /// token letter for letter as it appears in the value.
        /// </summary>
        private const string REP_TEXT_BORDER = "%TX_BODER%";
        private const string REP_TEXT_POS = "%TX_POS%";
        private const string REP_TEXT_DATA = "%TX_DATA%";
        private const string REP_COMMENTTITLE = "%COMMENT_TITLE%";
        private const string REP_COMMENTVALUE = "%COMMENT_VALUE%";
        // 選択オブジェクト：四角形
        private const string REP_BOX_ORIGINX = "%BX_ORGX%";
        private const string REP_BOX_ORIGINY = "%BX_ORGY%";
        private const string REP_BOX_SIZEXY = "%BX_SIZEXY%";
        private const string REP_BOX_COLOR = "%BX_COLOR%";
        private const string REP_BOX_WIDTH = "%BX_WIDTH%";
        private const string REP_BOX_SHAPE = "%BX_SHAPE%";
        private const string REP_BOX_FILL = "%BX_FILL%";
        // 選択オブジェクト：ライン
        private const string REP_LINE_COLOR = "%LINE_COLOR%";
        private const string REP_LINE_WIDTH = "%LINE_WIDTH%";
        private const string REP_LINE_STARTCP = "%LINE_STARTCP%";
        private const string REP_LINE_ENDCP = "%LINE_ENDCP%";
        private const string REP_LINE_VALUE = "%LINE_VALUE%";
        #endregion
        #region バルーン解除ポジション定数
        // 解除位置：バルーン
        private const double TextPositionX_Balloon10 = 13;
        private const double TextPositionY_Balloon10 = 11.93;
        #endregion
        private const int PINANDSTRINGLENGTH = 3;

        private const int MAX_COMMENT = 8;

        #region コンテキストメニュー命令
        // コンテキストメニュー命令 X位置（本処理不使用）
        private const int CONTEXTMENUPOINT_X = 0;
        // コンテキストメニュー命令 Y位置（本処理不使用）
        private const int CONTEXTMENUPOINT_Y = 30;
        #endregion
        #region サイズ寸法入力パレットのサイズ範囲
        // サイズ寸法入力パレット最小
        private const double SIZEINPUT_MIN = 3.0;
        // サイズ寸法入力パレット最大
        private const double SIZEINPUT_MAX = 100.0;
        #endregion
        #region ソフト線幅入力パレットの幅範囲
        // 線幅入力パレット最小
        private const double THICKNESSINPUT_MIN = 0.1;
        // 線幅入力パレット最大
        private const double THICKNESSINPUT_MAX = 100.0;
        #endregion
        #region ツールバー用アイコンのサイズ範囲
        // ツールバー用アイコンの大きさ
        private const int TOOLICONSIZE_W = 32;
        /// <summary>
        /// The large icon is exactly twice the small one on each axis. For example, a 16 by 16
        /// image drawn at 32 by 32 scales by 2 horizontally and vertically, so its pixel count
        /// grows from 256 to 1024.
        /// </summary>
        private const int TOOLICONSIZE_H = 32;
        private const int TOOLICONSIZE_S_W = 16;
        private const int TOOLICONSIZE_S_H = 16;
        #endregion
        #endregion

        #region 変数
        // アイコン画像格納領域
        private Bitmap iconBackImage;
        /// <summary>
        /// Bitmap and Graphics both implement IDisposable and hold GDI+ resources. Each Graphics
        /// field is named after the Bitmap beside it, and a Graphics obtained from an image must
        /// not be used after that image is disposed.
        /// </summary>
        private Graphics iconBackGraphics;
        private Bitmap icon16BackImage;
        private Graphics icon16BackGraphics;
        // 画面が小さく、メニュー余裕が無い場合は編集モードのみで起動するときには、非表示になる
        private bool OnlyEditModeFlg = false;

        // 初回選択時のタブのサイズを記憶しておく(オンリー編集が非表示にならないように)
        private System.Drawing.Size tmpMax;
        /// <summary>
        /// Size is a struct, so both fields start as 0 by 0 rather than null. Size.IsEmpty is true
        /// for that starting value, which lets a check tell whether a real size has been stored.
        /// </summary>
        private System.Drawing.Size tmpMin;
        #endregion

        /// <summary>
        /// Public string constants, "0" for read-and-write and "1" for read-only. Because they are
        /// const, any other assembly that references them copies the value in at its own compile
        /// time, so changing a value here requires recompiling those assemblies too.
        /// </summary>
        public const string READ_AND_WRITE = "0";
        public const string READ_ONLY = "1";

        /// <summary>
        /// The standard IContainer field of a Windows Forms control. Components registered in it
        /// can be disposed together through the container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label MaxPageLabel;
        private ComboBox PageBox1;
        private ComboBox ZoomComboBox;
        private Button LeftTurnButton;
        private Button RightTurnButton;
        private Button ZoomInButtun;
        private Button ZoomOutButton;
        /// <summary>
        /// A BackgroundWorker runs DoWork on a thread-pool thread. When it is started from the UI
        /// thread, its ProgressChanged and RunWorkerCompleted events come back on that thread, so
        /// only those handlers, not DoWork, may touch the controls declared in this class.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private Button ScreenSizeFitButton;
        private Button HorizontalFitButton;
        private Button PageDownButton;
        private Button PageUpButton;
        private ImageList imageList1;
        private Panel ToolBarPanel;
        private GroupBox groupBox1;
        private RadioButton LimitZoomRadioButton;
        private RadioButton PanRadioButton;
        private ToolTip toolTip1;
        private Button NextFileButton;
        private Button PrevFileButton;
        private Button ExtendDrawButon;
        private Button LastPageButton;
        private Button TopPageButton;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem PageUseToolStripMenuItem;
        private ToolStripMenuItem PanAndZoomToolStripMenuItem;
        private ToolStripMenuItem FitToolStripMenuItem;
        private ToolStripMenuItem RotateToolStripMenuItem;
        private ToolStripMenuItem topPageToolStripMenuItem;
        private ToolStripMenuItem nextPageToolStripMenuItem;
        private ToolStripMenuItem nextPageToolStripMenuItem1;
        private ToolStripMenuItem lastPageToolStripMenuItem;
        private ToolStripMenuItem panToolStripMenuItem;
        private ToolStripMenuItem selectZoomToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem zoomOutToolStripMenuItem;
        private ToolStripMenuItem zoomInToolStripMenuItem;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem horizontalFitToolStripMenuItem;
        private ToolStripMenuItem screenFitToolStripMenuItem;
        private ToolStripMenuItem rightTurnToolStripMenuItem;
        private ToolStripMenuItem leftTurnToolStripMenuItem;
        private ToolStripMenuItem pageViewToolStripMenuItem;
        private Panel PageControlBar;
        private Button ThumbOpenButton;
        private Panel panel8;
        private Panel panel7;
        private Panel panel6;
        private Panel panel5;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem zoomInToolStripMenuItem1;
        private ToolStripMenuItem zoomOutToolStripMenuItem1;
        /// <summary>
        /// This and the other public control fields let other classes read and change these
        /// controls directly, bypassing any method of this control.
        /// </summary>
        public PreView PreViewPanel;
        private TabPage tabPageJpeg;
        private DalroVik.ListViewNF listViewJpegThumb;
        private ContextMenuStrip contextMenuStripJpegThumb;
        private ToolStripMenuItem 全て選択ToolStripMenuItem;
        public TabControl tabControlThumb;
        public PageThumbnailPanel thumbnailPanel;
        public TabPage tabPagePdf;
        private ToolStripMenuItem MenuShowJpage;
        public SplitContainer splitContainer1;
        private ToolStripMenuItem 全てチェック解除EToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        public Button buttonSaveReport;
        /// <summary>
        /// RadioButtons that share one parent container uncheck each other automatically while
        /// AutoCheck stays at its default of true. Which of these buttons exclude one another
        /// therefore depends on the container each is placed in, not on the order of these
        /// declarations.
        /// </summary>
        private RadioButton PurePhoto;
        private RadioButton PhotoAndDrawing;
        public Button buttonPhotoAlbum;
        public Button savePdfButton;
        public Button buttonSaveJpeg;
        /// <summary>
        /// Public like the buttons around it, so outside code can enable, hide or re-parent this
        /// group directly.
        /// </summary>
        public GroupBox photoMode;
        public Button buttonPhotoFilter;
        private TabPage tabPageBalloon;
        public Button buttonBalloonFilter;
        public Button buttonReportOriginal;
        private DalroVik.ListViewNF listViewBalloon;
        public Button buttonReportCustom;
        private ContextMenuStrip contextMenuStripBalloon;
        private ToolStripMenuItem ToolStripMenuItemBalloonSelectAll;
        private ToolStripMenuItem ToolStripMenuItemBalloonUnselectAll;
        private ToolStripMenuItem 別ウィンドウで表示ToolStripMenuItem;
        private ToolStripSeparator ToolStripMenuItemSeparator;
        private Label labelTargetPhoto;
        private Label labelTargetTitlePhoto;
        private Label labelTargetBalloon;
        private Label labelTargetTitleBalloon;
        public Button buttonPrint;
        private LinkLabel linkLabelNotes;
        private Button ColorSizeButton;
        private ContextMenuStrip contextMenuColorSize;
        private ToolStripMenuItem contextMenuColorSizeThickness;
        private ToolStripMenuItem contextMenuColorSizeThickness_1;
        private ToolStripMenuItem contextMenuColorSizeThickness_3;
        private ToolStripMenuItem contextMenuColorSizeThickness_5;
        private ToolStripMenuItem contextMenuColorSizeThickness_8;
        private ToolStripMenuItem contextMenuColorSizeThickness_10;
        private ToolStripMenuItem contextMenuColorSizeThickness_12;
        private ToolStripMenuItem contextMenuColorSizeThickness_14;
        private ToolStripMenuItem contextMenuColorSizeThickness_16;
        private ToolStripMenuItem contextMenuColorSizeThickness_Other;
        private ToolStripMenuItem contextMenuColorSizeSize;
        private ToolStripMenuItem contextMenuColorSizeSize_8;
        private ToolStripMenuItem contextMenuColorSizeSize_10;
        private ToolStripMenuItem contextMenuColorSizeSize_12;
        private ToolStripMenuItem contextMenuColorSizeSize_14;
        private ToolStripMenuItem contextMenuColorSizeSize_16;
        private ToolStripMenuItem contextMenuColorSizeSize_20;
        private ToolStripMenuItem contextMenuColorSizeSize_26;
        private ToolStripMenuItem contextMenuColorSizeSize_34;
        private ToolStripMenuItem contextMenuColorSizeSize_Other;
        private ToolStripMenuItem contextMenuColorSizeColor;
        private ToolStripMenuItem contextMenuColorSizeColor_Black;
        private ToolStripMenuItem contextMenuColorSizeColor_Red;
        private ToolStripMenuItem contextMenuColorSizeColor_Green;
        private ToolStripMenuItem contextMenuColorSizeColor_Blue;
        private ToolStripMenuItem contextMenuColorSizeColor_Yellow;
        private ToolStripMenuItem contextMenuColorSizeColor_Purple;
        private ToolStripMenuItem contextMenuColorSizeColor_SkyBlue;
        private ToolStripMenuItem contextMenuColorSizeColor_White;
        private ToolStripMenuItem contextMenuColorSizeColor_Other;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_1;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_3;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_5;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_8;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_10;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_12;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_14;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_16;
        private ToolStripMenuItem editThicknessToolStripMenuItem1_Other;
        private ToolStripMenuItem editSizeToolStripMenuItem1_8;
        private ToolStripMenuItem editSizeToolStripMenuItem1_10;
        private ToolStripMenuItem editSizeToolStripMenuItem1_12;
        private ToolStripMenuItem editSizeToolStripMenuItem1_14;
        private ToolStripMenuItem editSizeToolStripMenuItem1_16;
        private ToolStripMenuItem editSizeToolStripMenuItem1_20;
        private ToolStripMenuItem editSizeToolStripMenuItem1_26;
        private ToolStripMenuItem editSizeToolStripMenuItem1_34;
        private ToolStripMenuItem editSizeToolStripMenuItem1_Other;
        private ToolStripMenuItem editColorToolStripMenuItem1_Black;
        private ToolStripMenuItem editColorToolStripMenuItem1_Red;
        private ToolStripMenuItem editColorToolStripMenuItem1_Green;
        private ToolStripMenuItem editColorToolStripMenuItem1_Blue;
        private ToolStripMenuItem editColorToolStripMenuItem1_Yellow;
        private ToolStripMenuItem editColorToolStripMenuItem1_Purple;
        private ToolStripMenuItem editColorToolStripMenuItem1_SkyBlue;
        private ToolStripMenuItem editColorToolStripMenuItem1_White;
        private ToolStripMenuItem editColorToolStripMenuItem1_Other;
        /// <summary>
        /// ShowDialog returns DialogResult.OK only when the user confirms a choice. The Color
        /// property keeps the last chosen value between showings of the same instance, so a
        /// cancelled dialog leaves the previous colour in place.
        /// </summary>
        private ColorDialog colorDialog1;
        private Panel EditToolPanel;
        /// <summary>
        /// These four edit-mode buttons are RadioButtons too, so the same parent-container rule
        /// decides which of them are mutually exclusive.
        /// </summary>
        private RadioButton EditCameraButton;
        private RadioButton EditCheckButton;
        private RadioButton EditMemoButton;
        private RadioButton EditSelectButton;
        private ContextMenuStrip contextMenuMemo;
        private ToolStripMenuItem contextMenuMemoLine;
        private ToolStripMenuItem contextMenuMemoLineLine;
        private ToolStripMenuItem contextMenuMemoLineArrow;
        private ToolStripMenuItem contextMenuMemoShape;
        private ToolStripMenuItem contextMenuMemoShapeSquare;
        private ToolStripMenuItem contextMenuMemoString;
        private ToolStripMenuItem contextMenuMemoStringString;
        private ToolStripMenuItem contextMenuMemoStringEnclosure;
        private ToolStripMenuItem contextMenuMemoStringBalloon;
        private ToolStripMenuItem contextMenuMemoStringBalloonSetNo;
        private ContextMenuStrip contextMenuCheck;
        private ToolStripMenuItem contextMenuCheckDateSet;
        private ToolStripMenuItem contextMenuCheckTimeSet;
        private ToolStripMenuItem contextMenuCheckCheck;
        private ToolStripMenuItem contextMenuCheckChekRev;
        private ToolStripMenuItem contextMenuCheckCircle;
        private ToolStripMenuItem contextMenuCheckCross;
        private ToolStripMenuItem contextMenuCheckTriangle;
        private ToolStripMenuItem contextMenuCheckString;
        private ContextMenuStrip contextMenuCamera;
        private ToolStripMenuItem contextMenuCameraDateSet;
        private ToolStripMenuItem contextMenuCameraPin;
        private ToolStripMenuItem contextMenuCameraPaste;
        private ToolStripMenuItem contextMenuCameraWithLeader;
        private ToolStripMenuItem contextMenuCameraFirstPin;
        private Button SyncButton;
        private ToolStripSeparator contextIconSelectMenuSeparator1;
        private ToolStripMenuItem contextMenuCameraSetPinNo;
        private ToolStripMenuItem contextMenuCameraBlackBoardSet;
        private ContextMenuStrip contextSelectMenu;
        private ToolStripMenuItem stringToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem editColorToolStripMenuItem1;
        private ToolStripMenuItem editThicknessToolStripMenuItem1;
        private ToolStripMenuItem editSizeToolStripMenuItem1;
        private ToolStripMenuItem editCommentToolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private Button EditEndButton;
        private ToolStripMenuItem otherToolStripMenuItem;
        private ToolStripMenuItem editDirectionToolStripMenuItem1;
        /// <summary>
        /// The direction items under editDirectionToolStripMenuItem1 and those under
        /// contextMenuColorSize are separate fields with different name suffixes. The
        /// negative-named items here sit beside 225, 270 and 315 there, so keeping the two menus in
        /// step means declaring each entry in both sets.
        /// </summary>
        private ToolStripMenuItem editDirectionToolStripMenuItem1_0;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_45;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_90;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_135;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_180;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_m135;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_m90;
        private ToolStripMenuItem editDirectionToolStripMenuItem1_m45;
        private ToolStripMenuItem contextMenuColorSizeDirection_0;
        private ToolStripMenuItem contextMenuColorSizeDirection_45;
        private ToolStripMenuItem contextMenuColorSizeDirection_90;
        private ToolStripMenuItem contextMenuColorSizeDirection_135;
        private ToolStripMenuItem contextMenuColorSizeDirection_180;
        private ToolStripMenuItem contextMenuColorSizeDirection_225;
        private ToolStripMenuItem contextMenuColorSizeDirection_270;
        private ToolStripMenuItem contextMenuColorSizeDirection_315;
        /// <summary>
        /// A third, separately declared set of direction items under the camera menu. Its items are
        /// distinct objects from the two sets above even where their names share a suffix, so a
        /// change to one set's item doesn't touch the others.
        /// </summary>
        private ToolStripMenuItem contextMenuCameraPinDirection;
        private ToolStripMenuItem contextMenuCameraPinDirection_m45;
        private ToolStripMenuItem contextMenuCameraPinDirection_0;
        private ToolStripMenuItem contextMenuCameraPinDirection_45;
        private ToolStripMenuItem contextMenuCameraPinDirection_90;
        private ToolStripMenuItem contextMenuCameraPinDirection_135;
        private ToolStripMenuItem contextMenuCameraPinDirection_180;
        private ToolStripMenuItem contextMenuCameraPinDirection_m135;
        private ToolStripMenuItem contextMenuCameraPinDirection_m90;
    }
}
