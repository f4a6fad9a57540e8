/*
 * Sets up the main window, whose controls include a folder tree, a file list, a document viewer,
 * server upload, download and sync commands, and a sign-in panel. The constructor first records
 * whether Class_fuc.WebApi_Load succeeded. It then lets InitializeComponent create the controls,
 * attaches a mouse-wheel handler to the file list and calls SelectThema. After that it fills every
 * caption, column header, tooltip and menu text from Properties.Resources, and finally trims the
 * manual menu according to an EnvLang check. The control fields at the end have no initializers,
 * so all caption assignments depend on InitializeComponent running first. The other fields hold
 * state shared across the partial class, including pending-upload lists, drag-and-drop IDs,
 * download totals, resume data and SemaphoreSlim gates with a count of one, which admit one holder
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using CloudClass;
using Microsoft.VisualBasic.FileIO;
using SpreadsheetLight;
using TCWebAPI;
using Utility;

namespace DalroVik
{
    /// <summary>
    /// メインフォーム画面
    /// </summary>
    public partial class Form_main : Form
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form_main()
        {
            // Class_fuc.WebApi_Load reports success as true, so the negation stores true only when
            // loading fails. The property initializer has already set false before this body runs.
            // Construction carries on either way, so the form is still built after a failed load,
            // and this flag is the only record of the failure kept here.
            RegistrySettingError = !Class_fuc.WebApi_Load();
            // The control fields declared at the end of the class carry no initializer, so they
            // stay null until this call. Every Text assignment, tooltip and AddRange below would
            // throw NullReferenceException if it ran before InitializeComponent.
            InitializeComponent();
            // The handler is attached in code once listView_cloud exists. Each += adds another
            // subscription, so this line must run only once per form, or the handler would be
            // invoked once per subscription on every wheel event.
            listView_cloud.MouseWheel += new MouseEventHandler(listView_cloud_MouseWheel);
            // Called after InitializeComponent, so it can reach the controls. Any Text it sets on
            // the controls listed below is overwritten by the assignments that follow.
            SelectThema();

            // ツリーのコンテキストメニュー
            toolStripMenuItem_tree_folderAdd.Text = Properties.Resources.folderNewCreate;
            // Properties.Resources looks strings up for the current UI culture, so these tree-menu
            // captions follow the installed resource language rather than any text the designer
            // stored.
            toolStripMenuItem_tree_folderDel.Text = Properties.Resources.folderDelete;
            ToolStripMenuItem_tree_rename.Text = Properties.Resources.folderRename;
            ToolStripMenuItem_tree_property.Text = Properties.Resources.property;
            ToolStripMenuItem_tree_cleanUpTrash.Text = Properties.Resources.garbageCanClear;

            // ファイルリストの列
            columnHeader_fileName.Text = Properties.Resources.fileName;
            // The fileName, size, updateDate and status strings here also feed the search-result
            // columns and the sort submenu. Changing one resource renames every place it appears.
            columnHeader_size.Text = Properties.Resources.size;
            columnHeader_update.Text = Properties.Resources.updateDate;
            columnHeader_state.Text = Properties.Resources.status;
            columnHeader_folderPath.Text = Properties.Resources.folderName;

            // ファイルリストのコンテキストメニュー
            toolStripMenuItem_list_fileAdd.Text = Properties.Resources.fileRegister;
            // fileRegister is also the caption of button_list_addFil further down, so the
            // context-menu command and the button above the list always read the same.
            toolStripMenuItem_list_fileReNM.Text = Properties.Resources.fileRename;
            toolStripMenuItem_list_fileDel.Text = Properties.Resources.fileDelete;
            // syncServer, serverAdd and exportServer2 are the same strings used for the three
            // server-operation buttons at the top of the window. That keeps the context menu and
            // those buttons worded identically.
            toolStripMenuItem_list_serverSynchronism.Text = Properties.Resources.syncServer;
            toolStripMenuItem_list_serverUpload.Text = Properties.Resources.serverAdd;
            toolStripMenuItem_list_serverDownload.Text = Properties.Resources.exportServer2;
            toolStripMenuItem_list_viewer.Text = Properties.Resources.viewerDisplay;
            toolStripMenuItem_list_listMode.Text = Properties.Resources.display;
            // These five display-mode entries use the same resources, in the same order, as the
            // combo box items and the separate display-mode context menu. A given position
            // therefore names the same mode in all three places.
            ToolStripMenuItem_list_listMode_details.Text = Properties.Resources.details;
            ToolStripMenuItem_list_listMode_list.Text = Properties.Resources.list;
            ToolStripMenuItem_list_listMode_icon.Text = Properties.Resources.icon;
            ToolStripMenuItem_list_listMode_thumbnail.Text = Properties.Resources.thumbnail;
            ToolStripMenuItem_list_listMode_contents.Text = Properties.Resources.content;
            toolStripMenuItem_list_sort.Text = Properties.Resources.sortJ;
            // The sort entries reuse the column-header strings, so each option reads like the
            // column it orders by. Only the folder option uses folderName2 instead of the
            // folderName header text.
            toolStripMenuItem_list_sort_fileNM.Text = Properties.Resources.fileName;
            toolStripMenuItem_list_sort_size.Text = Properties.Resources.size;
            toolStripMenuItem_list_sort_update.Text = Properties.Resources.updateDate;
            toolStripMenuItem_list_sort_state.Text = Properties.Resources.status;
            toolStripMenuItem_list_sort_forderNM.Text = Properties.Resources.folderName2;
            // This item and the other identifiers written in Japanese get their captions from
            // resources like every other item. The characters in the identifier are not what the
            // user sees.
            変換ログToolStripMenuItem.Text = Properties.Resources.conversionLog;
            // The recover and delete items get the generic recovery and delete strings. The same
            // delete string is reused, with an access-key suffix, for the File menu's delete item.
            toolStripMenuItem_list_fileRecover.Text = Properties.Resources.recovery;
            toolStripMenuItem_list_fileDelTrash.Text = Properties.Resources.delete;

            // 進捗表示
            buttonStop.Text = Properties.Resources.Cancellation;
            // These are starting captions only, assigned once at construction: labelUpload begins
            // with msg_PreParation and buttonStop with the Cancellation string.
            labelUpload.Text = Properties.Resources.msg_PreParation;

            // ファイルリスト上部
            button_list_addFil.Text = Properties.Resources.fileRegister;
            button_list_addFol.Text = Properties.Resources.addFolder;
            // button_viewOPCL gets no Text here, only a tooltip. Whatever InitializeComponent
            // gives it stays, and the tooltip is its only localized label.
            toolTip1.SetToolTip(button_viewOPCL, Properties.Resources.msg_OpenClosePreviewWindow);
            // The caption is the symbol_BlackTriangleDown resource rather than a word, so the
            // tooltip set on the next line carries the localized meaning of this button.
            button_listviewMode.Text = Properties.Resources.symbol_BlackTriangleDown;
            toolTip1.SetToolTip(button_listviewMode, Properties.Resources.msg_ChangeDisplayMethod);
            // The items are added in the same order as the FileListViewMode enum: details, list,
            // icon, thumbnail, contents. If a selected index is mapped to that enum, reordering
            // either list without the other would show one mode and apply another. AddRange
            // appends, so this must run only once per form.
            comboBox_listviewMode.Items.AddRange(new object[]
            {
                Properties.Resources.details,
                Properties.Resources.list,
                Properties.Resources.icon,
                Properties.Resources.thumbnail,
                Properties.Resources.content
            });

            // 画面上部
            groupBox_search.Text = Properties.Resources.search;
            groupBox_serverOperation.Text = Properties.Resources.serverOperation;
            button_serverDownload.Text = Properties.Resources.exportServer2;
            button_serverSynchronism.Text = Properties.Resources.syncServer;
            button_serverUpload.Text = Properties.Resources.serverAdd;
            groupBox_project.Text = Properties.Resources.Project;

            // ビューワー
            button_fullViewer.Text = Properties.Resources.ButtonTxt_FullViewer;
            // button_closeViewer takes the generic windowClose string. The public
            // button_closeViewer_hide declared below gets no caption in this constructor.
            button_closeViewer.Text = Properties.Resources.windowClose;
            button_viewHV.Text = Properties.Resources.switching;

            // 情報タブ
            tabPage_info.Text = Properties.Resources.notification;
            MenuClearInfo.Text = Properties.Resources.clear;
            tabPage_seachResult.Text = Properties.Resources.searchResult;
            // The search-result list gets the same five headings as the main file list, folder
            // column included, so results and normal listings read alike.
            columnHeader_info_filename.Text = Properties.Resources.fileName;
            columnHeader_info_size.Text = Properties.Resources.size;
            columnHeader_info_update.Text = Properties.Resources.updateDate;
            columnHeader_info_state.Text = Properties.Resources.status;
            columnHeader_info_folder.Text = Properties.Resources.folderName;

            // メニュー
            ToolStripMenuItem_file.Text = Properties.Resources.file + "(&F)";
            // Each menu caption appends a parenthesised letter preceded by '&', and WinForms makes
            // the character after '&' the underlined access key. Because the suffix sits outside
            // the resource string, the key stays the same in every language. For example, file +
            // "(&F)" on the File menu above lets Alt+F open it, while this new-item entry reuses
            // the same file string with W as its key.
            ToolStripMenuItem_file_new.Text = Properties.Resources.file + "(&W)";
            ToolStripMenuItem_file_delete.Text = Properties.Resources.delete + "(&D)";
            ToolStripMenuItem_file_rename.Text = Properties.Resources.rename + "(&M)";
            ToolStripMenuItem_file_property.Text = Properties.Resources.property + "(&R)";
            ToolStripMenuItem_file_signout.Text = Properties.Resources.signOut + "(&O)";
            ToolStripMenuItem_file_close.Text = Properties.Resources.End + "(&X)";
            ToolStripMenuItem_setting.Text = Properties.Resources.setting + "(&S)";
            ToolStripMenuItem_setting_infoview.Text = Properties.Resources.registInfoDispChg + "(&R)";
            toolStripMenuItem_setting_projectLimit.Text = Properties.Resources.projectInfo + "(&P)";
            ToolStripMenuItem_setting_changePass.Text = Properties.Resources.passwordChange + "(&W)";
            toolStripMenuItem_setting_creationProject.Text = Properties.Resources.projectCreationWizard + "(&P)";
            toolStripMenuItem_setting_proxy.Text = Properties.Resources.proxySetting;
            ToolStripMenuItem_setting_managementProject.Text = Properties.Resources.projectManagement + "(&P)";
            ToolStripMenuItem_setting_managementUser.Text = Properties.Resources.userManagement + "(&U)";
            ToolStripMenuItem_setting_UserLastLoginDateTime.Text = Properties.Resources.lastSigninDateTimeCheck + "(&L)";
            toolStripMenuItem_setting_setDWG.Text = Properties.Resources.cad2pdfConvSettings + "(&C)";
            // The DWG-to-PDF and JW-to-PDF conversion entries get the resource text alone, with no
            // '&' suffix, so they carry no access key.
            dWGtoPDF変換設定ToolStripMenuItem.Text = Properties.Resources.Title_DWGtoPDFsetting;
            dWGtoPDF変換設定の初期化ToolStripMenuItem.Text = Properties.Resources.msg_Dwg2pdfSettingDefault;
            toolStripMenuItem1.Text = Properties.Resources.cadCompatibleSettings;
            jWtoPDF変換設定ToolStripMenuItem.Text = Properties.Resources.Title_JWtoPDFsetting;
            jWtoPDF変換設定を初期値に戻すToolStripMenuItem.Text = Properties.Resources.jw2PdfResetDefaultSetting;
            外部参照エラーログの表示ToolStripMenuItem.Text = Properties.Resources.externalReferenceLogDisp;
            toolStripMenuItem_setting_preferences.Text = Properties.Resources.environmentalSetting + "(&E)";
            ToolStripMenuItem_help.Text = Properties.Resources.help + "(&H)";
            契約内容ToolStripMenuItem.Text = Properties.Resources.agreementInfo + "(&C)";
            ToolStripMenuItem_Manual.Text = Properties.Resources.manual + "(&M)";
            ToolStripMenuItem_Manual_PhotoAlbum.Text = Properties.Resources.photoBookImport + "(&P)";
            // The manual entries reuse the Title_DWGtoPDFsetting and Title_JWtoPDFsetting strings
            // from the settings menu and add access-key letters that those settings entries do not
            // have.
            ToolStripMenuItem_Manual_DWGtoPDF.Text = Properties.Resources.Title_DWGtoPDFsetting + "(&D)";
            ToolStripMenuItem_Manual_JWtoPDF.Text = Properties.Resources.Title_JWtoPDFsetting + "(&J)";
            ToolStripMenuItem_help_version.Text = Properties.Resources.versionInfo + "(&A)";

            // ステータスバー
            toolStripStatusLabel_state.Text = Properties.Resources.msg_Sync2Server;
            // The status strip starts with the msg_Sync2Server and progressBarMessage strings.
            // Both are initial values set only at construction.
            toolStripStatusLabel_Progress.Text = Properties.Resources.progressBarMessage;

            // サインイン
            checkBox_retention.Text = Properties.Resources.saveId;
            // The sign-in labels reuse the csv_item_password and title_userid strings rather than
            // dedicated label strings, so editing either resource also changes its other uses.
            label_password.Text = Properties.Resources.csv_item_password;
            label_loginid.Text = Properties.Resources.title_userid;
            button_login.Text = Properties.Resources.signIn;

            // 表示方法メニュー
            toolStripMenuItem_listmode_detailed.Text = Properties.Resources.details;
            // The same five strings in the same order as the combo box and the list context menu's
            // display submenu.
            toolStripMenuItem_listmode_list.Text = Properties.Resources.list;
            toolStripMenuItem_listmode_icon.Text = Properties.Resources.icon;
            toolStripMenuItem_listmode_thumbnail.Text = Properties.Resources.thumbnail;
            toolStripMenuItem_listmode_contents.Text = Properties.Resources.content;

            // ドロップ時のメニュー
            toolStripMenuItem_fileCopy.Text = Properties.Resources.copyHere;
            // These are captions for the copy, move and cancel choices offered after a drop, plus
            // msg_TakeOutHere for the separately declared take-out item.
            toolStripMenuItem_fileMove.Text = Properties.Resources.msg_MoveHere;
            toolStripMenuItem_fileCancel.Text = Properties.Resources.cancel;
            ここに取り出しToolStripMenuItem.Text = Properties.Resources.msg_TakeOutHere;

            // The two management buttons reuse projectManagement and userManagement, the strings
            // that the settings menu items carry with an access key added.
            buttonManagementProject.Text = Properties.Resources.projectManagement;
            buttonManagementUser.Text = Properties.Resources.userManagement;
            // Assigning this.Text after InitializeComponent replaces any title the designer set,
            // so the window title always comes from ApplicationTitle.
            this.Text = Properties.Resources.ApplicationTitle;
            toolStripMenuItem_copyPass.Text = Properties.Resources.copyPass;
            toolStripMenuItem_copyScheme.Text = Properties.Resources.copyScheme;
            toolStripMenuItem_copyOtherPrj.Text = Properties.Resources.copyOtherProject;
            toolStripMenuItem_tcTakeout.Text = Properties.Resources.menu_tcTakeout;
            toolStripMenuItem_tcRegist.Text = Properties.Resources.menu_tcRegist;

            // 言語によってはマニュアルの先頭項目を表示しない
            EnvLang envLang = new EnvLang();
            // When EnvLang.getLang returns false, the first manual entry is dropped. When it
            // returns true, the Manual submenu is left as InitializeComponent built it.
            if (!envLang.getLang())
            {
                // RemoveAt(0) removes by position, so it drops whichever item InitializeComponent
                // placed first. Reordering the Manual submenu changes which entry disappears, and
                // an empty submenu would make RemoveAt throw ArgumentOutOfRangeException.
                ToolStripMenuItem_Manual.DropDownItems.RemoveAt(0);
            }
        }

        #endregion コンストラクタ

        #region フォームボタン操作

        /// <summary>
        /// レジストリ設定情報の読み込み結果。
        /// true：レジストリ設定情報の読み込み処理に失敗した。
        /// false：レジストリ設定情報の読み込み処理に失敗しなかった。
        /// </summary>
        private bool RegistrySettingError { get; set; } = false;

        #endregion フォームボタン操作

        #region フィールド_フォーム制御系が入ります

        /// <summary>
        /// ビューワーで使用する表示モード
        /// </summary>
        private BMPCanvas.ViewerMode _viewerViewMode;

        /// <summary>
        /// ユーザーID
        /// </summary>
        private string _AcountID = "";

        /// <summary>
        /// デフォルトパス
        /// </summary>
        public string default_path = "";

        /// <summary>
        /// ファイルのリストを表示するビューのモード
        /// </summary>
        private FileListViewMode _listviewMode;

        /// <summary>
        /// 通常検索中かどうか
        /// </summary>
        private bool normalSearchFlag;

        /// <summary>
        /// プレビューパネルを開いているかどうか
        /// </summary>
        private bool openPreviePanel;

        /// <summary>
        /// コンボボックスの既定幅を取得済みかどうか
        /// </summary>
        private bool combobox_width_default_flg;

        /// <summary>
        /// コンボボックスの既定幅
        /// </summary>
        private int combobox_width_default;

        #endregion フィールド_フォーム制御系が入ります

        #region フィールド_データ管理系が入ります

        /// <summary>
        /// 非同期開始に関する同時並行動作を防止するためのフラグ(startAutoUpdateAsync)
        /// </summary>
        private bool startAutoUpdate_flg;

        /// <summary>
        /// 非同期中断に関する同時並行動作を防止するためのフラグ(pauseAutoUpdateAsync)
        /// </summary>
        private bool pauseAutoUpdate_flg;

        /// <summary>
        /// 非同期動作を中断するための非同期デリゲート
        /// </summary>
        private delegate_set_update dele_sUpdate;

        /// <summary>
        /// すべてのリスト情報の取得が完了したかどうかを表すフラグ
        /// </summary>
        private bool documentListGetEndFlg = false;

        /// <summary>
        /// 未同期かどうかを表すフラグ
        /// </summary>
        private bool notSynchronism_flg = true;

        /// <summary>
        /// イベント処理を行うかどうかを表すフラグ
        /// </summary>
        private bool event_flg = true;

        /// <summary>
        /// サーバへの登録未登録ファイルのリスト。
        /// </summary>
        private List<nonefile> noneFile_lst = new List<nonefile>();

        /// <summary>
        /// サーバへの登録未登録フォルダのリスト。
        /// </summary>
        private List<string> noneFolder_lst = new List<string>();

        /// <summary>
        /// クラウド側アップロード保留ファイルリスト
        /// </summary>
        private List<waitfile> waitFile_lst = new List<waitfile>();

        /// <summary>
        /// ファイルの排他制御において使用する、排他制御対象オブジェクト。
        /// ハンドルが登録されているハンドルリスト。他端末・他ユーザで、当該ファイルを
        /// 開いているかを識別するために使用する。
        /// </summary>
        private List<int> handle_lst = new List<int>();

        /// <summary>
        /// サーバへの登録未登録ファイルリストの編集前情報を保持するリスト。
        /// </summary>
        private List<nonefile> noneFileListRawData = new List<nonefile>();

        /// <summary>
        /// サーバへの登録未登録フォルダリストの配送用リスト。
        /// </summary>
        private List<string> noneFolderListDelivery = new List<string>();

        /// <summary>
        /// auto_update_Infomation()メソッドのロックオブジェクト
        /// </summary>
        private SemaphoreSlim auto_update_InfoLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// View_TreeCloud()メソッドのロックオブジェクト
        /// </summary>
        private SemaphoreSlim View_TreeCloudLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// View_List()メソッドのロックオブジェクト
        /// </summary>
        private SemaphoreSlim View_ListLock = new SemaphoreSlim(1, 1);

        #endregion フィールド_データ管理系が入ります

        #region フィールド_プロパティ系が入ります

        /// <summary>
        /// ListView.FocusedItem.Index
        /// </summary>
        private System.Windows.Forms.ListViewItem CurrentRow;

        /// <summary>
        /// 現在の行の位置を取得する。
        /// </summary>
        private int CurrentRowIndex => (CurrentRow != null) ? CurrentRow.Index : -1;

        /// <summary>
        /// 現在の列の位置を取得する。
        /// </summary>
        private int CurrentColumnIndex =>
            (CurrentColumn != null) ? CurrentRow.SubItems.IndexOf(CurrentColumn) : -1;

        /// <summary>
        /// アイコン作成できなかったかどうか
        /// </summary>
        private bool CreateFaileListImageFail { get; set; } = false;

        /// <summary>
        /// シートのフィルタ
        /// </summary>
        private string sheetFilter { get; set; }

        #endregion フィールド_プロパティ系が入ります

        #region フィールド_ダウンロード系が入ります

        /// <summary>
        /// 現在の列
        /// </summary>
        private System.Windows.Forms.ListViewItem.ListViewSubItem CurrentColumn;

        /// <summary>
        /// ビューアで表示可能なファイル格納時にどのファイルを表示させるか
        /// を判定するフィールド。
        /// </summary>
        private string PdfViewSelectFile = "";

        /// <summary>
        /// ビューアで表示可能なファイルの格納時に、ファイル情報を格納する構造体
        /// </summary>
        private CloudClass.viewFile_info PdfViewSelectFileInfo;

        /// <summary>
        /// ビュワーに表示したファイルのファイル名を取得/設定します
        /// </summary>
        private string oldFileName { get; set; }

        /// <summary>
        /// ダウンロードを開始する
        /// </summary>
        private bool startDownload = false;

        /// <summary>
        /// プロセスID
        /// </summary>
        private uint mypid;

        /// <summary>
        /// ドラッグの状態
        /// </summary>
        private CloudClass.DragState DS = CloudClass.DragState.NoneItem;

        /// <summary>
        /// ドラッグの送信元
        /// </summary>
        private CloudClass.DragSource DB = CloudClass.DragSource.NoneItem;

        /// <summary>
        /// ドラッグした行のファイルID
        /// </summary>
        private List<string> Drag_FileID_lst = new List<string>();

        /// <summary>
        /// ドラッグしたフォルダのID
        /// </summary>
        private List<string> Drag_FolderID_lst = new List<string>();

        /// <summary>
        /// ドロップされたファイルの配送用ファイルIDリスト
        /// </summary>
        private List<string> Drop_File_lst = new List<string>();

        /// <summary>
        /// ドロップされたフォルダーの配送用フォルダーIDリスト
        /// </summary>
        private List<string> Drop_Folder_lst = new List<string>();

        /// <summary>
        /// フォルダのドロップで、表示されているフォルダー配下へのファイル移動が離れているとき
        /// true：ファイルを移動しようとしている、false：ファイルを移動しようとしていない。
        /// </summary>
        private bool _replaceContinueCheck = false;

        /// <summary>
        /// ドラッグ時に押下するボタン
        /// </summary>
        private MouseButtons DragButton = MouseButtons.Left;

        /// <summary>
        /// ドラッグドロップの設定情報
        /// </summary>
        private System.Windows.Forms.DragDropEffects DDEffects;

        /// <summary>
        /// サーバへのファイルのドロップ時に選択されたフォルダのIDを格納する
        /// </summary>
        private string focusedFolderID = "";

        /// <summary>
        /// フックプロシージャからのアクセスをして、プラグイン・スクリプト使用中であることを検出するフラグ。
        /// </summary>
        /// <remarks>プラグイン・スクリプトによるダウンロードで、フォルダ・ファイル名を退避する用途で使用する。</remarks>
        private bool checkInHookMsg = false;

        /// <summary>
        /// フックプロシージャからのアクセスをして、プラグイン・スクリプト使用中であることを検出するフラグ。
        /// (ダイアログ用)
        /// </summary>
        /// <remarks>プラグイン・スクリプトによるダウンロードで、フォルダ・ファイル名を退避する用途で使用する。</remarks>
        private bool checkInHookWarnMsg = false;

        /// <summary>
        /// サーバからダウンロードするファイル総数
        /// </summary>
        private long totalDownloadSize = 0;

        /// <summary>
        /// ダウンロードの完了したファイル総数
        /// </summary>
        private long DownloadSize = 0;

        #endregion フィールド_ダウンロード系が入ります

        #region フィールド_書き出し系が入ります

        /// <summary>
        /// キャンセル
        /// </summary>
        private const int RET_CANCEL = -1;

        /// <summary>
        /// ロックされていない
        /// </summary>
        private const int RET_NONLOCK = 0;

        /// <summary>
        /// ロックされている
        /// </summary>
        private const int RET_LOCK = 1;

        /// <summary>
        /// エラー
        /// </summary>
        private const int RET_ERROR = -2;

        /// <summary>
        /// 正常書き出しファイルのリスト
        /// </summary>
        private List<TcTakeoutRegistResult> tcTakeOutRegistResultOKList = new List<TcTakeoutRegistResult>();

        /// <summary>
        /// 異常書き出しファイルのリスト
        /// </summary>
        private List<TcTakeoutRegistResult> tcTakeOutRegistResultNGList = new List<TcTakeoutRegistResult>();

        /// <summary>
        /// 処理排他制御用セマフォ
        /// </summary>
        private SemaphoreSlim sem_TcTakeoutSem = new SemaphoreSlim((MAX_TCTAKEOUT_TASK));

        /// <summary>
        /// 途中で処理を中断したユーザーID
        /// </summary>
        private string interrupuUser = "";

        /// <summary>
        /// 書き出しの再開情報を保持する構造体のメンバ
        /// </summary>
        private fol_main.TcTakeoutResumeData tcTakeoutResume;

        /// <summary>
        /// 書き出し終了情報を保持する構造体のメンバ
        /// </summary>
        private fol_main.TcTakeoutReadEndInfo tcTakeOutReadEnd;

        /// <summary>
        /// 画像化ファイルの出力中に異常が発生したときは、true
        /// 異常が発生しないときは、falseの値を返却する。
        /// </summary>
        private bool errorPhotoDL = false;
        /// <summary>
        /// 正常終了
        /// </summary>
        const int TcTakeoutComp = 0;
        /// <summary>
        /// ユーザー操作での中断
        /// </summary>
        const int TcTakeoutCancel = 1;
        /// <summary>
        /// 他PCからの操作による中断
        /// </summary>
        const int TcTakeoutOthersCancel = 2;

        /// <summary>
        /// 書き出し中断状態を判定するフラグ
        /// </summary>
        private int tcTakeoutCancelStatus;

        #endregion フィールド_書き出し系が入ります

        #region フィールド_登録系が入ります

        /// <summary>
        /// 登録の再開情報を保持する構造体のメンバ
        /// </summary>
        private fol_main.TcRegistResumeData tcRegistResume;

        /// <summary>
        /// 登録終了情報を保持する構造体のメンバ
        /// </summary>
        private fol_main.TcRegistRegistEndInfo tcRegistRegistEnd;

        /// <summary>
        /// 正常終了
        /// </summary>
        const int TcRegistComp = 0;
        /// <summary>
        /// ユーザー操作での中断
        /// </summary>
        const int TcRegistCancel = 1;

        /// <summary>
        /// 登録中断状態を判定するフラグ
        /// </summary>
        private int tcRegistCancelStatus;

        /// <summary>
        /// 処理排他制御用セマフォ
        /// </summary>
        private SemaphoreSlim sem_TcRegistSem = new SemaphoreSlim((MAX_TCREGIST_TASK));

        #endregion フィールド_登録系が入ります

        #region  フィールド_既存のフィールド

        /// <summary>
        /// hook用
        /// </summary>
        private Utility.NativeMethods.HookProc hookProc;

        /// <summary>
        /// hook用
        /// </summary>
        private IntPtr hook;

        /// <summary>
        /// tcTakeout用
        /// </summary>
        private List<TerioUser> tcTakeoutRegistUserList;

        #endregion  フィールド_既存のフィールド

        #region フィールド_コントロール

        /// <summary>
        /// IContainer is disposable, and components registered with it are disposed together with
        /// it, apart from the controls that the form disposes as its children.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip_main;
        private ToolStripMenuItem ToolStripMenuItem_file;
        private ToolStripMenuItem ToolStripMenuItem_setting;
        private ToolStripMenuItem ToolStripMenuItem_setting_changePass;
        private ToolStripMenuItem ToolStripMenuItem_setting_managementProject;
        private ToolStripMenuItem ToolStripMenuItem_help;
        private Panel panel_main_top;
        private ComboBox comboBox_projectSelect;
        private StatusStrip statusStrip_main;
        private ToolStripStatusLabel toolStripStatusLabel_state;
        private Panel panel_main;
        private Button button_search;
        private TextBox textBox_search;
        private ImageList imageList_cloudFile_small;
        private ImageList imageList_cloudFile_large;
        private ContextMenuStrip contextMenuStrip_list;
        private ToolStripMenuItem toolStripMenuItem_list_fileAdd;
        private ToolStripMenuItem toolStripMenuItem_list_fileDel;
        private ToolStripSeparator toolStripSeparator_list_sep1;
        private ToolStripMenuItem toolStripMenuItem_list_serverSynchronism;
        private ToolStripSeparator toolStripSeparator_list_sep2;
        private ToolStripMenuItem toolStripMenuItem_list_serverDownload;
        private ToolStripMenuItem toolStripMenuItem_list_viewer;
        private ContextMenuStrip contextMenuStrip_tree;
        private ToolStripMenuItem toolStripMenuItem_tree_folderAdd;
        private ToolStripMenuItem toolStripMenuItem_tree_folderDel;
        private Panel panel_main_treelist_list;
        private ColumnHeader columnHeader_fileName;
        private ColumnHeader columnHeader_size;
        private ColumnHeader columnHeader_update;
        private ColumnHeader columnHeader_state;
        private Panel panel_main_treelist_list_top;
        private Panel panel_main_treelist_tree;
        private TreeView treeView_cloud;
        private Panel panel_main_treelist_tree_top;
        private Panel panel_main_bottom_viewer;
        private Panel panel_main_bottom_tabctrl;
        private TabControl tabControl_info;
        private TabPage tabPage_info;
        private ListBox listBox_info_infomation;
        private TabPage tabPage_seachResult;
        private ListView listView_info_searchResult;
        private ColumnHeader columnHeader_info_filename;
        private ColumnHeader columnHeader_info_size;
        private ColumnHeader columnHeader_info_update;
        private ColumnHeader columnHeader_info_state;
        private Button button_fullViewer;
        private Button button_closeViewer;
        private SplitContainer splitContainer_treeAndList;
        private Button button_serverSynchronism;
        private Button button_serverDownload;
        private Button button_serverUpload;
        private ToolStripMenuItem toolStripMenuItem_list_serverUpload;
        private ToolStripMenuItem toolStripMenuItem_list_listMode;
        private ToolStripMenuItem ToolStripMenuItem_list_listMode_details;
        private ToolStripMenuItem ToolStripMenuItem_list_listMode_list;
        private ToolStripMenuItem ToolStripMenuItem_list_listMode_icon;
        private ToolStripMenuItem ToolStripMenuItem_list_listMode_thumbnail;
        private GroupBox groupBox_project;
        private GroupBox groupBox_serverOperation;
        private ToolStripMenuItem ToolStripMenuItem_file_signout;
        private ToolStripMenuItem ToolStripMenuItem_file_close;
        private ImageList imageList_treeView;
        private ColumnHeader columnHeader_folderPath;
        private ToolStripSeparator toolStripSeparator_tree_sep1;
        private ToolStripMenuItem ToolStripMenuItem_tree_rename;
        private ToolStripMenuItem ToolStripMenuItem_tree_property;
        private GroupBox groupBox_search;
        private Panel panel_login;
        private GroupBox groupBox1;
        private CheckBox checkBox_retention;
        private TextBox textBox_loginid;
        private TextBox textBox_password;
        private Label label_password;
        private Label label_loginid;
        private Button button_login;
        private ToolStripMenuItem ToolStripMenuItem_help_version;
        private ToolStripMenuItem ToolStripMenuItem_setting_managementUser;
        private ToolStripMenuItem toolStripMenuItem_setting_creationProject;
        private ToolStripMenuItem toolStripMenuItem_setting_setDWG;
        private ToolStripMenuItem toolStripMenuItem_list_fileReNM;
        private ImageList imageList_fileIcon;
        private Panel panel_main_top2;
        /// <summary>
        /// The items this combo box shows are added by the constructor, not only by the designer,
        /// so its contents depend on that code having run.
        /// </summary>
        private ComboBox comboBox_listviewMode;
        private Panel panel_main_bottom_viewer_top;
        private BMPCanvas.PdfView pdfView1;
        private SplitContainer splitContainer_topAndButtom;
        private SplitContainer splitContainer_treelistAndViewer;
        private Button button_viewHV;
        private Label labelStatus;
        private Button button_listviewMode;
        private ContextMenuStrip contextMenuStrip_listmode;
        private ToolStripMenuItem toolStripMenuItem_listmode_detailed;
        private ToolStripMenuItem toolStripMenuItem_listmode_list;
        private ToolStripMenuItem toolStripMenuItem_listmode_icon;
        private ToolStripMenuItem toolStripMenuItem_listmode_thumbnail;
        private ImageList imageList_listmode;
        private ToolStripMenuItem toolStripMenuItem_listmode_contents;
        private ToolStripMenuItem ToolStripMenuItem_list_listMode_contents;
        private ToolStripMenuItem toolStripMenuItem_list_sort;
        private ToolStripMenuItem toolStripMenuItem_list_sort_fileNM;
        private ToolStripMenuItem toolStripMenuItem_list_sort_size;
        private ToolStripMenuItem toolStripMenuItem_list_sort_update;
        private ToolStripMenuItem toolStripMenuItem_list_sort_state;
        private ToolStripMenuItem toolStripMenuItem_list_sort_forderNM;
        private Button button_viewOPCL;
        private ToolTip toolTip1;
        private Button button_list_addFil;
        private Button button_list_addFol;
        /// <summary>
        /// button2, like groupBox1 and ToolStripMenuItemStatistics, gets no text from the
        /// constructor. These controls keep whatever caption InitializeComponent assigns.
        /// </summary>
        private Button button2;
        /// <summary>
        /// The file list is a ListViewNF rather than a plain ListView. It is the control whose
        /// MouseWheel event the constructor subscribes to listView_cloud_MouseWheel.
        /// </summary>
        private ListViewNF listView_cloud;
        private Label label_ViewFileNM;
        private ContextMenuStrip contextMenuStrip_fileCopyOrMove;
        private ToolStripMenuItem toolStripMenuItem_fileCopy;
        private ToolStripMenuItem toolStripMenuItem_fileMove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem_fileCancel;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ここに取り出しToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItem_setting_infoview;
        private ToolStripMenuItem toolStripMenuItem_setting_preferences;
        private ToolStripMenuItem ToolStripMenuItem_file_new;
        private ToolStripSeparator toolStripSeparator_file_sep1;
        private ToolStripMenuItem ToolStripMenuItem_file_delete;
        private ToolStripMenuItem ToolStripMenuItem_file_rename;
        private ToolStripMenuItem ToolStripMenuItem_file_property;
        private ToolStripSeparator toolStripSeparator_file_sep2;
        private ContextMenuStrip contextMenuStripInfo;
        private ToolStripMenuItem MenuClearInfo;
        private ToolStripMenuItem dWGtoPDF変換設定ToolStripMenuItem;
        private ToolStripMenuItem dWGtoPDF変換設定の初期化ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 変換ログToolStripMenuItem;
        private ColumnHeader columnHeader_info_folder;
        private ToolStripMenuItem jWtoPDF変換設定ToolStripMenuItem;
        private ToolStripMenuItem jWtoPDF変換設定を初期値に戻すToolStripMenuItem;
        private ToolStripMenuItem 契約内容ToolStripMenuItem;
        /// <summary>
        /// Written as System.Windows.Forms.Timer because System.Threading is also imported and
        /// declares its own Timer, so the short name would be ambiguous in this file.
        /// </summary>
        private System.Windows.Forms.Timer timerCheckInHookMsg;
        /// <summary>
        /// Despite its generic name, this item is the one whose caption the constructor sets to
        /// cadCompatibleSettings.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem 外部参照エラーログの表示ToolStripMenuItem;
        private Label labelUpload;
        /// <summary>
        /// This progress bar is a standalone control, separate from toolStripProgressBar declared
        /// below, which is an item inside a tool or status strip.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        private ToolStripMenuItem ToolStripMenuItem_setting_UserLastLoginDateTime;
        private ToolStripMenuItem toolStripMenuItem_setting_projectLimit;
        private Button buttonStop;
        private ToolStripMenuItem toolStripMenuItem_setting_proxy;
        private ToolStripSeparator toolStripSeparator3;
        private Panel panel_TS0;
        private Button buttonManagementUser;
        private Button buttonManagementProject;
        private ToolStripMenuItem ToolStripMenuItem_Manual;
        private ToolStripMenuItem ToolStripMenuItem_Manual_PhotoAlbum;
        private ToolStripMenuItem ToolStripMenuItem_Manual_DWGtoPDF;
        private ToolStripMenuItem ToolStripMenuItem_Manual_JWtoPDF;
        /// <summary>
        /// This bar is paired with toolStripStatusLabel_Progress, whose starting text is
        /// progressBarMessage.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabel_Progress;
        private TextBox textBoxFileName;
        private ToolStripSeparator toolStripSeparator_list_sep3;
        private ToolStripMenuItem toolStripMenuItem_list_fileRecover;
        private ToolStripMenuItem toolStripMenuItem_list_fileDelTrash;
        private ToolStripMenuItem ToolStripMenuItem_tree_cleanUpTrash;
        /// <summary>
        /// This is the only control field here that is declared public, so other classes can reach
        /// this button directly. The constructor sets no caption on it.
        /// </summary>
        public Button button_closeViewer_hide;
        private ToolStripMenuItem ToolStripMenuItemStatistics;
        private ToolStripMenuItem toolStripMenuItem_copyPass;
        private ToolStripMenuItem toolStripMenuItem_copyScheme;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem_copyOtherPrj;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem toolStripMenuItem_tcTakeout;
        private ToolStripMenuItem toolStripMenuItem_tcRegist;

        #endregion フィールド_コントロール
    }
}
