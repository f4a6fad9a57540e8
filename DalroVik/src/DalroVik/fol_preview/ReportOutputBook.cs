/*
 * Drives a report output window: it lists balloons (rows of model.photoTable), lets the user
 * filter, check, sort and reorder them, builds a spreadsheet report from the checked ones, turns
 * it into page images for preview, and saves it as an xlsx file. OnShown runs the start-up chain
 * in order: user lookup, format table, layout combobox, balloon data, list fill, PhotoAlbum
 * object, preview. The model object must be assigned before loading, since OnLoad dereferences it;
 * it holds view mode, page range, page images, users and save messages for nearly every handler.
 * The list order becomes the report order and is written to ReportSortResult.txt on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Utility;
using TCWebAPI;
using System.IO;
using System.Xml;
using PhotoAlbum;
using static Class_fuc;
using Report;
using System.Windows.Forms.DataVisualization.Charting;
using DalroVik.Properties;
using System.Linq;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// 報告書フォーム
    /// </summary>
    public class ReportOutputBook : Form
    {
        /// <summary>
        /// Filter conditions shared by reference with the BalloonFilter dialog, which edits them in
        /// place; the BalloonFilter method and SetFilterText read this same instance, and
        /// ClearFilter resets it.
        /// </summary>
        protected PhotoAlbumPhotoFilterData filter = new PhotoAlbumPhotoFilterData();
        /// <summary>
        /// インデックス順ソートの用機能
        /// </summary>
        public IndexSortComparer reportListViewDefaultSorter;
        /// <summary>
        /// 並び順を指定した時に使う機能
        /// </summary>
        public ReportListViewItemComparer reportListViewItemSorter;

        /// <summary>
        /// Builds the controls, then hooks the wheel, click and menu-opening handlers that
        /// InitializeComponent does not wire, and replaces the designer's fixed texts with resource
        /// strings. Both sorter objects are created here and kept for the form's life; OnShown
        /// installs the default one on listViewPhoto.
        /// </summary>
        public ReportOutputBook():base()
        {
            InitializeComponent();

            // マウスホイールイベント
            this.splitContainer2.Panel2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panelPreview_MouseWheel);

            // ページクリック
            this.pictureBoxLayout.Click += new EventHandler(panelPreview_Click);
            // The page image, its panel and the page-count label all route clicks to the same
            // handler.
            this.panelLayout.Click += new EventHandler(panelPreview_Click);
            this.labelPages.Click += new EventHandler(panelPreview_Click);

            // コンテキストメニュー
            this.contextMenuStripJpegThumb.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripJpegThumb_Opening);

            //Visual Designer 中に「ここでエラーが発生しました」が出るので回避
            this.MenuShowJpage.Text = Resources.imagePrint + "(&D)";
            // The "(&A)" and "(&E)" suffixes keep the Alt-key access letters on the context menu
            // items after their texts are replaced.
            this.全て選択ToolStripMenuItem.Text = Resources.allChoice + "(&A)";
            this.全てチェック解除EToolStripMenuItem.Text = Resources.allRelease + "(&E)";
            this.buttonPhotoFilterRelease.Text = Resources.refineClear;
            this.radioButtonWithputCover.Text = Resources.noCover;
            this.radioButtonWithCover.Text = Resources.withCover;
            this.labelForm.Text = Resources.reportForm + ": ";
            this.buttonEnvSetting.Text = Resources.environmentalSetting;
            this.labelMove.Text = Resources.speechBubbleMove + ": ";
            this.groupBoxPage.Text = Resources.page1;
            this.radioButton1SheetaPage.Text = Resources.splitSheet;
            this.radioButtonNewPage.Text = Resources.oneSheet;
            this.buttonUnSelectAll.Text = Resources.allRelease;
            this.buttonSelectAll.Text = Resources.allChoice;
            this.buttonPhotoFilter.Text = Resources.refine;
            this.buttonFrontPhoto.Text = Resources.symbol_GreaterThan;
            this.toolTip1.SetToolTip(this.buttonFrontPhoto, Resources.photoMoveForward);
            this.buttonBackPhoto.Text = Resources.symbol_LessThan;
            this.toolTip1.SetToolTip(this.buttonBackPhoto, Resources.photoMoveBackward);
            this.labelDataInfo.Text = Resources.speechBubbleInfo;
            this.columnPhotographer.Text = Resources.Author;
            this.columnShotDate.Text = Resources.CreatedDate;
            this.columnTitle.Text = Resources.Title;
            this.columnComment.Text = Resources.Comment;
            this.columnPinNo.Text = Resources.pinName1;
            this.columnPhotoNo.Text = Resources.PhotoNumber;
            this.buttonLastPage.Text = Resources.symbol_GreaterThan + "|";
            this.toolTip1.SetToolTip(this.buttonLastPage, Resources.displayFinalPage);
            this.buttonFirstPage.Text = "|" + Resources.symbol_LessThan;
            this.toolTip1.SetToolTip(this.buttonFirstPage, Resources.firstPageDisplay);
            this.buttonNextPage.Text = Resources.symbol_GreaterThan;
            this.toolTip1.SetToolTip(this.buttonNextPage, Resources.showNextPage);
            this.buttonPrevPage.Text = Resources.symbol_LessThan;
            this.toolTip1.SetToolTip(this.buttonPrevPage, Resources.dispPreviousPage);
            // Placeholder page-count text; OnShown blanks it and UpdatePreview later writes the
            // real total from model.pageMax.
            this.labelPages.Text = "/" + "99" + Resources.page1;
            this.radioButtonPrintLayout.Text = Resources.printLayout;
            this.radioButtonScreenFit.Text = Resources.fitScreen;
            this.buttonUpdatePreview.Text = Resources.previewUpdate;
            this.buttonSave.Text = Resources.reportStorage;
            this.buttonClose.Text = Resources.windowClose;
            this.Text = Resources.reportOutput;

            // 並び順
            this.labelSortOrder.Text = Resources.msg_ReportOutputBook_Label_Sort;
            // The six entries are matched by their text in comboBoxSortOrder_SelectedIndexChanged,
            // not by index: ascending date, ID and number-name, then the same three descending.
            this.comboBoxSortOrder.Items.Clear();
            this.comboBoxSortOrder.Items.Add(Resources.msg_ReportOutputBook_ComboBox_Date);
            this.comboBoxSortOrder.Items.Add(Resources.msg_ReportOutputBook_ComboBox_ID);
            this.comboBoxSortOrder.Items.Add(Resources.msg_ReportOutputBook_ComboBox_NumName);
            this.comboBoxSortOrder.Items.Add(Resources.msg_ReportOutputBook_ComboBox_Date_Desc);
            this.comboBoxSortOrder.Items.Add(Resources.msg_ReportOutputBook_ComboBox_ID_Desc);
            this.comboBoxSortOrder.Items.Add(Resources.msg_ReportOutputBook_ComboBox_NumName_Desc);
            this.buttonClearSortorder.Text = Resources.button_ClearSortorder;

            // reportListViewItemSorter is installed only for the span of one Sort call;
            // reportListViewDefaultSorter is the comparer the list keeps the rest of the time.
            this.reportListViewItemSorter = new ReportListViewItemComparer();
            this.reportListViewDefaultSorter = new IndexSortComparer();
        }

        /// <summary>
        /// コンテキストメニューオープン時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void contextMenuStripJpegThumb_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The show item is enabled only while a thumbnail is selected; the other two menu
            // items are not changed here.
            this.MenuShowJpage.Enabled = (0 != listViewPhoto.SelectedItems.Count);
        }

        /// <summary>
        /// プレビューパネルマウスホイール時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void panelPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            // Converts wheel travel into a signed line count: one notch of 120 with three scroll
            // lines gives 3, a reverse notch gives -3, and a fine-grained delta of 20 with three
            // lines gives 60 / 120 = 0, which turns no page. Only the sign is used below, so each
            // event moves at most one page.
            int n = ( e.Delta * SystemInformation.MouseWheelScrollLines ) / 120;
            // In print-preview mode this handler changes nothing; pages turn by wheel only in
            // screen-fit mode.
            if ((int)this.model.viewMode == (int)PhotoAlbumOutputData.ViewMode.SCREEN_FIT)
            {
                // Wheel up (positive) goes back a page and wheel down goes forward; PrevPage and
                // NextPage themselves stop at model.pageMin and model.pageMax.
                if (n > 0)
                {
                    //前のページ
                    this.PrevPage();
                }
                if (n < 0)
                {
                    //次のページ
                    this.NextPage();
                }
            }
        }

        /// <summary>
        /// プレビューパネルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void panelPreview_Click(object sender, EventArgs e)
        {
            //ページ切り替え用コンボボックスからフォーカスを外す
            this.buttonPrevPage.Focus();
        }

        /// <summary>
        /// コントロールの再帰取得
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        protected virtual Control[] GetAllControls(Control top)
        {
            // Depth-first walk: each child is added before its own descendants, so a form holding
            // a panel with one button gives [panel, button]. The array is a snapshot; controls
            // added later are not in it.
            ArrayList allControls = new ArrayList();
            foreach (Control c in top.Controls)
            {
                allControls.Add(c);
                allControls.AddRange(GetAllControls(c));
            }
            return (Control[])allControls.ToArray(typeof(Control));
        }

        /// <summary>
        /// ロード時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // 標準の物と ぱっと見がかわらないので DesignMode= true 時に コントロール
            // へのアクセスはしない
            if (this.DesignMode) return;

            // Returning before base.OnLoad in design mode also means the Load event is not raised
            // there.
            base.OnLoad(e);

            // Passed on to the environment settings dialog by buttonEnvSetting_Click so that
            // dialog shows only the report tab.
            this.model.tabMode = EnvSettingModel.TabMode.ReportOnly;

            // Removing the photo-number column leaves five columns, matching the five sub-items
            // UpdatePhotoDetail builds for each balloon.
            listViewPhotoDetail.Columns.Remove(this.columnPhotoNo);

            // These three messages are read by FileSave for its restore prompt and its success and
            // failure dialogs.
            this.model.msgFinishSave = Resources.FinishSaveReport;
            this.model.msgFailSave = Resources.err_FailSaveReport;
            this.model.msgConfRestore = Resources.msg_ConfReportRestore;

            // Restores window bounds and splitter position before the form is first shown.
            ApplySettings();
        }

        /// <summary>
        /// 表示時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            //プログレスバーを表示・非表示にすると、コントロールに描画のゴミができるので、目隠しの小ウインドウ作戦だ!!
                this.Cursor = Cursors.WaitCursor;
            // Collected before anything is hidden so the same list can hide every control now and,
            // after the try block, show them again even if a step throws.
            Control[] controls = GetAllControls(this);
            try
            {
                #region 吹き出し移動・並び替え用Imageリスト作成
                // Item spacing is the thumbnail size plus a margin, with the font height added for
                // the caption; a 100x75 thumbnail and a 12-pixel font give 110 by 97.
                if (ApplicationData.Instance.viewPhotoThumbnail != null)
                {
                    Size imageSize = ApplicationData.Instance.viewPhotoThumbnail.imageList.ImageSize;
                    Font fnt = Control.DefaultFont;
                    WindowUtility.ListViewItem_SetSpacing(listViewPhoto, (short)(imageSize.Width + 10), (short)(imageSize.Height + fnt.Height + 10));
                }
                #endregion

                #region ダブルバッファ指定
                // Double buffering on both lists reduces flicker when their items are rebuilt or
                // moved.
                ControlUtility.EnableDoubleBuffering(this.listViewPhoto);
                ControlUtility.EnableDoubleBuffering(this.listViewPhotoDetail); 
                #endregion

                //目隠しの小ウインドウ作り
                foreach (Control c in controls)
                    c.Visible = false;

                #region プレビューパネル初期化
                // Blanked so the placeholder count is not shown before UpdatePreview computes the
                // real one.
                this.labelPages.Text = "";
                #endregion

                #region 吹き出し情報部

                //イベント発生時、PhotoAlbum描画したらThumbnailが更新されないバグ修正
                //原因 ListViewItemのindexが更新されていなかった&更新時にThumbNailがPhotoAlbum を参照してしまうから
                //解決 listViewPhotoのListViewItemSorter を設定したら、ThumbNailがUpdateされた

                listViewPhoto.ListViewItemSorter = this.reportListViewDefaultSorter;

                ////ドロップ挿入位置線色
                this.listViewPhoto.InsertionMark.Color = Color.Green;
                //行の高さ調整用のダミー
                ImageList dmyImageList = new ImageList();
                // A 1x20 image list forces detail rows to at least 20 pixels; UpdatePhotoDetail
                // gives each row image index 0 from this list.
                dmyImageList.ImageSize = new Size(1, 20);
                listViewPhotoDetail.SmallImageList = dmyImageList;
                #endregion

                this.buttonBackPhoto.Enabled = false;
                this.buttonFrontPhoto.Enabled = false;

                // Must precede InitLayoutCombobox, which reads the stored layout name this may
                // fill in.
                InitReportName();

                // Shown over the form while the user lookups run and closed right after them.
                ProgressDialog proDialog = ProgressDialog.Instance;
                proDialog.Show(this);
                proDialog.Title = Resources.ApplicationTitle;
                proDialog.Message = Resources.DuringGetUserInfo;
                #region ユーザー情報の取得
                List<string> accountIdList = new List<string>();
                //マークのXmlFileよりユーザー配列でAll取ってくれれば良いんだが
                XmlDocument xmlDocument = new XmlDocument();
                // Account IDs come from the marks XML: each mark/page/block node whose deleteFlg
                // is absent or not "1" adds its author attribute once. Two live blocks by one
                // author plus a deleted block by another yield a one-entry list.
                xmlDocument.Load(PdfViewData.Instance.XmlName);
                XmlNodeList nodePageList = xmlDocument.DocumentElement.SelectNodes("mark/page");
                foreach(XmlNode nodePage in nodePageList)
                {
                    XmlNodeList nodeBlockList = nodePage.SelectNodes("block");
                    foreach (XmlNode nodeBlock in nodeBlockList)
                    {
                        //削除フラグが未記入 又は1以外の場合リスト作成する
                        if ( (nodeBlock.Attributes["deleteFlg"] == null)  || ("1" != nodeBlock.Attributes["deleteFlg"].Value))
                        {
                            string strAccountId = nodeBlock.Attributes["author"].InnerText;
                            // A null from Find means the ID is not yet listed, which keeps the
                            // list free of duplicates.
                            if (null == accountIdList.Find(delegate(string x) { return (x == strAccountId); }))
                                accountIdList.Add(strAccountId);
                        }
                    }
                }
                List<TerioUser> alravioUserData = new List<TerioUser>();
                // The collected account IDs go to the web API in one call, and its result code is
                // passed to IsApiResultError.
                WebApi.IsApiResultError(_WebApi.GetUserByAccountId(accountIdList, alravioUserData));


                // model.xmlUser is passed here and is later searched by Id in UpdatePhotoDetail to
                // turn an author ID into a name, and handed to the filter dialog and the
                // PhotoAlbumBook object.
                _WebApi.GetUserLastSignIn(ApplicationData.Instance.SelectProjectID, this.model.xmlUser);
                #endregion
                proDialog.Close();
                #region セクション情報取得
                // The section list is built only while still empty, so one fetched at start-up is
                // reused; buttonPhotoFilter_Click later takes a clone of it.
                if (ApplicationData.Instance.CloneSectionList().Count == 0)
                    //アプリ起動時にセクション情報取得してない場合
                    ApplicationData.Instance.CreateSectionList();
                #endregion

                //プレビューモードの初期化
                if ((int)this.model.viewMode == (int)PhotoAlbumOutputData.ViewMode.SCREEN_FIT)
                    this.radioButtonScreenFit.Checked = true;
                // Checking a radio button raises its CheckedChanged handler, which writes the same
                // mode back and calls UpdatePreview. The calls after this depend on their order:
                // the format table must exist before the layout combobox binds to it, balloon data
                // before the list reads model.photoTable, and the PhotoAlbum object before the
                // preview is built from it.
                if (this.model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
                    this.radioButtonPrintLayout.Checked = true;

                //フォーマットの初期化
                InitFormat();
                //レイアウトの初期化
                InitLayoutCombobox();

                //ターゲットデータの初期化
                InitTargetData();

                //写真リストの初期化
                SetlistViewPhoto();

                //PhotoAlbumオブジェクトの初期化
                SetPhotoAlbumObj();
                //プレビュー画像の作成
                CretaPreviewImage();

            }
            catch (Exception err)
            {
                // Any failure in the start-up chain is only written to the console; the controls
                // are still re-shown and UpdatePreview still runs with whatever data exists.
                Console.WriteLine(err.Message);
            }

            //↑の小ウインドウ削除
            foreach (Control c in controls)
                c.Visible = true;

            // The loop above made every control visible, including this group box that the
            // designer hides, so it is hidden again here.
            this.groupBoxCover.Visible = false;

            // Rebinds the page combobox and shows the current page; it also resets the preview
            // button colour to normal.
            UpdatePreview();
            this.Cursor = Cursors.Default;

            // base.OnShown runs last, so the Shown event fires only after the preview has been set
            // up.
            base.OnShown(e);
        }

        /// <summary>
        /// ターゲットデータ初期化
        /// </summary>
        protected virtual void InitTargetData()
        {
            //バルーンデータの生成
            this.model.CreateBalloonData();
        }

        /// <summary>
        /// レイアウトデータ初期化
        /// </summary>
        protected virtual void InitLayoutCombobox()
        {
            //コンボボックスへのセット
            SetLayoutCombobox();
            //前回値をセット
            this.comboBoxLayoutType.SelectedValue = Properties.Settings.Default.ReportSheetNameReportBook;
            //空だったら標準フォーム１をセット
            if (string.IsNullOrEmpty((string)this.comboBoxLayoutType.SelectedValue))
            {
                // Reached when the stored name matches no row, leaving SelectedValue null, or is
                // empty; the first format row is selected instead.
                this.comboBoxLayoutType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// フォーマット初期化
        /// </summary>
        protected virtual void InitFormat()
        {
            //フォーマットの初期化
            if (ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count == 0)
                InitPhotoAlbumFormat();
        }

        /// <summary>
        /// レポートフォーム名初期化
        /// </summary>
        protected virtual void InitReportName()
        {
            // An empty stored name is replaced by the fixed default layout name so
            // InitLayoutCombobox has a value to select.
            if (string.IsNullOrEmpty(Settings.Default.ReportSheetNameReportBook))
            {
                // 現状、空の場合、報告書フォームが初期化されないので、標準フォーム1を選択状態にする。
                Settings.Default.ReportSheetNameReportBook = "標準フォーム１";
            }
        }

        /// <summary>
        /// 設定適応処理
        /// </summary>
        protected virtual void ApplySettings()
        {
            // Kept so the window can go back to its starting position if the saved bounds miss the
            // working area that Screen.GetWorkingArea picks for the form.
            Point oldLocation = this.Location;

            // ウィンドウの位置･サイズを復元
            this.Bounds = Settings.Default.ReportOutputBookBounds;
            // 分割位置1の復元
            try
            {
                // A distance that breaks the panels' minimum sizes (538 and 476 in the designer)
                // or the current width throws; the exception is swallowed and the designer value
                // stays.
                this.splitContainer1.SplitterDistance = Settings.Default.ReportOutputBookSplit1Distance;
            }
            catch
            {
                // 何もしない
            }

            // WindowStateを正常に戻す
            this.WindowState = FormWindowState.Normal;

            // ウィンドウが画面内に位置するかを確認して、外にあれば元に戻す
            Rectangle bounds = this.Bounds;
            Rectangle workingArea = Screen.GetWorkingArea(this);
            // Only the location is reverted; the restored size is kept. A window overlapping the
            // working area by even one pixel counts as on screen.
            if (!workingArea.IntersectsWith(bounds))
            {
                //初期位置へ戻す
                this.Location = oldLocation;
            }

        }

        /// <summary>
        /// プレビューパネル更新
        /// </summary>
        protected virtual void UpdatePreview()
        {
            // Must run before ChangeLayout, which reads the combobox's DataSource, DisplayMember
            // and ValueMember.
            SetPageCombobox();
            // The resource format string receives the highest page number; pageMax 5 fills in 5.
            this.labelPages.Text = string.Format(Properties.Resources.Page, model.pageMax);
            ChangeLayout();
            ChangePreViewTextColor(false);
        }

        /// <summary>
        /// ページコンボボックスセット
        /// </summary>
        protected virtual void SetPageCombobox()
        {
            // The members are set before DataSource so the binding uses PageNo from the start;
            // ChangeLayout returns early while either member is empty.
            this.comboBoxPage.DisplayMember = "PageNo";
            this.comboBoxPage.ValueMember = "PageNo";
            this.comboBoxPage.DataSource = model.photoAlbumImageTable;
        }

        /// <summary>
        /// 前ページ
        /// </summary>
        protected virtual void PrevPage()
        {
            //現在のページ=前ページ
            int prevPage = System.Convert.ToInt32((string)this.comboBoxPage.SelectedValue);
            //現在のページ>先頭ページ
            if (prevPage > model.pageMin)
            {
                // Page numbers travel as strings in the combobox; page "3" becomes "2". Setting
                // SelectedValue raises SelectedValueChanged, which redraws through ChangeLayout.
                this.comboBoxPage.SelectedValue = (prevPage - 1).ToString();
            }
        }

        /// <summary>
        /// 次ページ
        /// </summary>
        protected virtual void NextPage()
        {
            //現在のページ=次ページ
            int nextPage = System.Convert.ToInt32((string)this.comboBoxPage.SelectedValue);
            //現在のページ<最終ページ
            if (nextPage < model.pageMax)
            {
                // Page "4" with pageMax 5 becomes "5"; at pageMax nothing changes.
                this.comboBoxPage.SelectedValue = (nextPage + 1).ToString();
            }
        }

        /// <summary>
        /// 表示するページが変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void comboBoxPage_SelectedValueChanged(object sender, EventArgs e)
        {
            // Every page change, whatever its source, ends in ChangeLayout.
            this.ChangeLayout();
        }

        /// <summary>
        /// 表示するページのレイアウトを再取得
        /// </summary>
        protected virtual void ChangeLayout()
        {
            // Guards against calls before SetPageCombobox has bound the table or while no page is
            // selected.
            if (string.IsNullOrEmpty(this.comboBoxPage.DisplayMember)) return;
            if (string.IsNullOrEmpty(this.comboBoxPage.ValueMember)) return;
            if (string.IsNullOrEmpty((string) this.comboBoxPage.SelectedValue)) return;

            // Rows.Find searches the table's primary key with the selected PageNo string, so the
            // table needs a primary key matching that value; no match returns null and the method
            // stops.
            DataRow selDataRow = ((DataTable)this.comboBoxPage.DataSource).Rows.Find((string)this.comboBoxPage.SelectedValue);

            if (selDataRow == null) return;

            // A failure while drawing leaves the previous image in place and still falls through
            // to the button update.
            try
            {
                //全体表示
                if (this.model.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT)
                {
                    // Screen fit docks the picture box to fill the panel and zooms the whole page
                    // into it; print preview undocks it and sizes it to the image so the
                    // auto-scrolling panelLayout scrolls over a full-size page.
                    this.pictureBoxLayout.Dock = DockStyle.Fill;
                    this.pictureBoxLayout.SizeMode = PictureBoxSizeMode.Zoom;
                }
                //印刷プレビュー表示
                if (this.model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
                {
                    this.pictureBoxLayout.Dock = DockStyle.None;
                    this.pictureBoxLayout.SizeMode = PictureBoxSizeMode.AutoSize;
                }

                //透過PNGを背景色白で表示させるために32BitBitmapへ変換
                Image img = new Bitmap(
                    ((Bitmap)selDataRow["Image"]).Width,
                    ((Bitmap)selDataRow["Image"]).Height,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb
                    );
                // Drawing the page image at the origin copies it into the new 32-bit ARGB bitmap
                // of the same size.
                using (Graphics g = Graphics.FromImage(img))
                {
                    g.DrawImage((Image)selDataRow["Image"], 0, 0);
                }

                //プレビュー出力
                this.pictureBoxLayout.InitialImage = null;
                // The picture box shows the copy, so the bitmap held in the table row is left as
                // it was.
                this.pictureBoxLayout.Image = img;
            }
            catch (Exception)
            {
            }

            //ボタンの状態制御
            if (this.comboBoxPage.SelectedValue != null)
            {
                // With pageMin 1 and pageMax 5: on page 1 First and Prev are off and Next and Last
                // on; on page 3 all four are on; on page 5 Next and Last are off.
                this.buttonFirstPage.Enabled = (System.Convert.ToInt32((string)this.comboBoxPage.SelectedValue) == model.pageMin) ? false : true;
                this.buttonPrevPage.Enabled = (System.Convert.ToInt32((string)this.comboBoxPage.SelectedValue) > model.pageMin) ? true : false;
                this.buttonNextPage.Enabled = (System.Convert.ToInt32((string)this.comboBoxPage.SelectedValue) < model.pageMax) ? true : false;
                this.buttonLastPage.Enabled = (System.Convert.ToInt32((string)this.comboBoxPage.SelectedValue) == model.pageMax) ? false : true;
            }
        }

        /// <summary>
        /// 吹き出しリスト初期化
        /// </summary>
        protected virtual void SetlistViewPhoto(bool clearFlg = false)
        {
            // BeginUpdate suspends redraw across both the fill and the reorder below, which clear
            // and re-add every item.
            this.listViewPhoto.BeginUpdate();

            this.listViewPhoto.Items.Clear();
            // An exception inside the loop is swallowed, keeping the items added so far; the
            // reorder below then works on those.
            try
            {
                // Rows with a null BalloonInfo or rejected by BalloonFilter are skipped, so the
                // list can hold fewer items than the table.
                for (int i = 0; i < model.photoTable.Rows.Count; i++)
                {
                    BalloonInfo balloonInfo = (BalloonInfo)model.photoTable.Rows[i]["BalloonInfo"];
                    if (balloonInfo == null) { continue; }

                    //フィルター処理
                    if (!BalloonFilter(balloonInfo))
                    { continue; }

                    //写真タイトル(写真番号)
                    System.Windows.Forms.ListViewItem item = this.listViewPhoto.Items.Add(balloonInfo.photoImage.Title + " (" + balloonInfo.photoImage.GetFlagNo() + ")");
                    // ImageIndex is the row index in model.photoTable, not the list position: if
                    // row 1 is filtered out, row 2's item sits at list position 1 but keeps image
                    // 2, which relies on model.photoImageList holding one image per table row in
                    // table order.
                    item.ImageIndex = i;
                    item.Checked = (bool)model.photoTable.Rows[i]["Checked"];
                    // Tag keeps the DataRow itself; later handlers reach the balloon, its
                    // UniqueKey and its file name through this Tag.
                    item.Tag = model.photoTable.Rows[i];
                }

                // The image list is attached only after all items are added.
                this.listViewPhoto.LargeImageList = model.photoImageList;
            }
            catch (Exception) { }

            // 並べ替えを行う
            List<int> srtList = CompareAndSortBalloonSortList(clearFlg);
            // Items are copied out in the order CompareAndSortBalloonSortList returns, then the
            // list is cleared and refilled: with order [2, 0, 1] and items A, B, C the list
            // becomes C, A, B.
            var srtLvItemList = new List<System.Windows.Forms.ListViewItem>();
            for(int i = 0; i < srtList.Count; i++)
            {
                srtLvItemList.Add(listViewPhoto.Items[srtList[i]]);
            }
            listViewPhoto.Items.Clear();
            for (int i = 0; i < srtLvItemList.Count; i++)
            {
                listViewPhoto.Items.Add(srtLvItemList[i]);
            }

            this.listViewPhoto.EndUpdate();
        }

        /// <summary>
        /// Returns the order in which SetlistViewPhoto re-adds its items, as indices into
        /// listViewPhoto.Items as they stand at this moment. With clearFlg set or no saved file,
        /// the order is unchanged; three items give [0, 1, 2]. A saved file is used only when its
        /// names match the listed file names, case aside, as a sorted multiset. For items A, B, C and
        /// saved lines C, A, B the result is [2, 0, 1].
        /// </summary>
        private List<int> CompareAndSortBalloonSortList(bool clearFlg)
        {
            // Set only after the saved file has been read in full; the catch uses it to show the
            // read-error message only for failures before that point.
            var hasSortFile = false;
            var lv = listViewPhoto;
            var sortPos = new List<int>();
            var srtLst = new List<string>();
            try
            {
                // ソートファイルがあればそれを参照して並べ替える
                string ptn = Report.ReportBookModel.Instance.ReportDir + "\\" + "ReportSortResult.txt";

                // ClearSortOrder passes clearFlg true so the saved order is ignored and the table
                // order is kept.
                if (!clearFlg && File.Exists(ptn))
                {
                    // FileShare.ReadWrite lets the file be opened even while another handle has it
                    // open for writing.
                    using (FileStream fs = new FileStream(ptn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                    {
                        while (!sr.EndOfStream)
                        {
                            var name = sr.ReadLine();
                            // Lines are lowercased so the comparison with listed file names
                            // ignores case; SaveReportList writes the names as they are.
                            name = name.ToLower();
                            if (!name.EndsWith(".txt"))
                            {
                                // A line not ending in .txt makes the whole file unusable; the
                                // throw lands in the catch, which shows the read error and returns
                                // the unchanged order.
                                throw new Exception("Format error");
                            }
                            srtLst.Add(name);
                        }
                    }


                    // 並び替え内容と同一性を確認する
                    hasSortFile = true;
                    // Gathers the lowercased file names of the listed items, skipping items with
                    // no DataRow tag or no BalloonInfo.
                    var viewImagesNowList = new List<string>();
                    foreach (var lvitem in lv.Items)
                    {
                        var dr = (lvitem as System.Windows.Forms.ListViewItem).Tag as DataRow;
                        if(dr != null)
                        {
                            var bi = (BalloonInfo)dr["BalloonInfo"];
                            if (bi != null)
                                viewImagesNowList.Add(bi.photoImage.FileName.ToLower());
                        }
                    }
                    var viewImageSortList = new List<string>();
                    foreach (var item in srtLst)
                        viewImageSortList.Add(item);
                    // Sorting both copies turns the check into a multiset comparison: saved C, A,
                    // B against listed A, B, C match; saved A, B against listed A, B, C do not,
                    // and the unchanged order [0, 1, 2] is used.
                    viewImageSortList.Sort();
                    viewImagesNowList.Sort();
                    if ( ! viewImageSortList.SequenceEqual(viewImagesNowList))
                    {
                        // Any difference, such as a balloon added, removed or filtered out since
                        // the file was written, discards the saved order.
                        for (var lvcnt = 0; lvcnt < lv.Items.Count; lvcnt++ )
                        {
                            sortPos.Add(lvcnt);
                        }
                    }
                    else
                    {
                        // 同一内容であれば並び替える
                        for (var x = 0; x < srtLst.Count; x++)
                        {
                            // For each saved name in file order, the first list item with the same
                            // lowercased file name supplies its index.
                            var fileName = srtLst[x];

                            for (int i = 0; i < lv.Items.Count; i++)
                            {
                                var bi = (BalloonInfo)((lv.Items[i].Tag as DataRow)["BalloonInfo"]);

                                if (fileName == bi.photoImage.FileName.ToLower())
                                {
                                    sortPos.Add(i);
                                    break;
                                }
                            }
                        }

                    }

                }
                else
                {
                    // No saved file, or clearFlg set: each item keeps its current position.
                    for (int i = 0; i < lv.Items.Count; i++)
                    {
                        sortPos.Add(i);
                    }
                }
            }
            catch (Exception)
            {
                // 並べ替えファイルの読込みに失敗
                if (!hasSortFile)
                {
                    // Shown only while hasSortFile is still false, that is, when the failure
                    // happened during reading of the file.
                    MessageBox.Show(this, Resources.err_SortRead, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Falls back to the current order for all items.
                for (int i = 0; i < lv.Items.Count; i++)
                    sortPos.Add(i);
            }

            return sortPos;
        }


        /// <summary>
        /// 吹き出しリスト更新
        /// </summary>
        protected virtual void UpdatelistViewPhoto()
        {
            // Asks the model to refresh its photo data, then repaints the list without rebuilding
            // its items.
            model.UpdatePhotoDataPhoto();
            listViewPhoto.Refresh();
        }

        /// <summary>
        /// 吹き出し選択時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The detail pane is refreshed first; it leaves its row unchanged when nothing is
            // selected.
            UpdatePhotoDetail();
            
            //並び替え矢印ボタン制御
            this.buttonBackPhoto.Enabled = false;
            this.buttonFrontPhoto.Enabled = false;

            // With MultiSelect off, SelectedIndices[0] is the only selection: of four items, index
            // 0 disables the back button, index 3 disables the front button, and index 1 or 2
            // enables both.
            if (this.listViewPhoto.SelectedItems.Count > 0)
            {
                //先頭の吹き出しが選択されている時は
                this.buttonBackPhoto.Enabled = (this.listViewPhoto.SelectedIndices[0] == 0) ? false : true;
                //終端の吹き出しが選択されている時は
                this.buttonFrontPhoto.Enabled = (this.listViewPhoto.SelectedIndices[0] == (this.listViewPhoto.Items.Count - 1)) ? false : true;
            }
        }

        /// <summary>
        /// 吹き出し情報更新
        /// </summary>
        protected virtual void UpdatePhotoDetail()
        {
            // With no selection the detail list keeps its previous row.
            if (this.listViewPhoto.SelectedItems.Count == 0) { return; }

            //吹き出し情報初期化
            this.listViewPhotoDetail.Items.Clear();
            this.listViewPhotoDetail.BeginUpdate();

            if (this.listViewPhoto.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = this.listViewPhoto.SelectedItems[0];
                if (selectedItem != null)
                {
                    DataRow dataRow = selectedItem.Tag as DataRow;
                    if (dataRow != null)
                    {
                        BalloonInfo balloonInfo = (BalloonInfo)dataRow["BalloonInfo"];
                        if (balloonInfo != null)
                        {
                            //作者(ユーザー名)
                            string author = "";
                            // Each field sits in its own try so a property that throws leaves only
                            // its own column blank.
                            try
                            {
                                // The author ID is matched against model.xmlUser by Id; without a
                                // match the raw ID is shown.
                                TerioUser alravioUser = model.xmlUser.Find(delegate(TerioUser x) { return (x.Id == balloonInfo.photoImage.Author); });
                                if (alravioUser != null)
                                    author = alravioUser.Name;
                                else
                                    author = balloonInfo.photoImage.Author;
                            }
                            catch (Exception) { }

                            //日付
                            string strTime = "";
                            try
                            {
                                strTime = balloonInfo.photoImage.Time;
                            }
                            catch (Exception) { }
                            //タイトル
                            string Title = "";
                            try
                            {
                                Title = balloonInfo.photoImage.Title;
                            }
                            catch (Exception) { }
                            //コメント
                            string commentTitle = "";

                            try
                            {
                                // Comment lines are joined with commas and no spaces: "a" and "b"
                                // give "a,b".
                                foreach (string comment in balloonInfo.photoImage.LineComment)
                                {
                                    if (!string.IsNullOrEmpty(commentTitle))
                                    {
                                        commentTitle += ",";
                                    }
                                    commentTitle += comment;
                                }
                            }
                            catch { }

                            //ピン名(写真番号)
                            string pinName = "";
                            try
                            {
                                pinName = balloonInfo.photoImage.GetFlagNo();
                            }
                            catch (Exception) { }

                            // Sub-item order follows the five remaining columns: author, date,
                            // title, comment, pin name; image index 0 picks the 20-pixel dummy
                            // image that sets the row height.
                            ListViewItem item = new ListViewItem(new String[]{author,strTime,Title,commentTitle,pinName},0);
                            this.listViewPhotoDetail.Items.Add(item);
                        }
                    }
                }
            }
            
            this.listViewPhotoDetail.EndUpdate();
        }

        /// <summary>
        /// 吹き出し前へ移動
        /// </summary>
        protected virtual void BackPhoto()
        {
            // Nothing happens without a selection or when the first item is selected.
            if (this.listViewPhoto.SelectedItems.Count == 0) { return; }
            //先頭の場合何にもしない
            if (this.listViewPhoto.SelectedItems[0].Index == 0) { return; }

            // Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
            System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
            // The saved comparer is put back after EndUpdate, so later additions and sorts see the
            // same sorter as before the move.
            this.listViewPhoto.ListViewItemSorter = null;
            this.listViewPhoto.BeginUpdate();
            // Target is one slot earlier: an item at index 3 is removed and reinserted at 2, and
            // the item that was at 2 shifts to 3.
            int index = this.listViewPhoto.SelectedItems[0].Index - 1;
            ListViewItem item = this.listViewPhoto.SelectedItems[0];
            this.listViewPhoto.Items.Remove(item);
            this.listViewPhoto.Items.Insert(index, item);
            this.listViewPhoto.Items[index].EnsureVisible();
            this.listViewPhoto.EndUpdate();
            this.listViewPhoto.ListViewItemSorter = moveSorter;
            //再選択
            this.listViewPhoto.Select();
            // Re-selecting the list and focusing the moved item keeps it as the selected, focused
            // entry so the arrow buttons keep acting on it.
            this.listViewPhoto.SelectedItems[0].Focused = true;

            //並び順のクリア
            comboBoxSortOrder.SelectedIndex = -1;

            // A manual move clears the sort choice; index -1 reaches the sort handler with no
            // matching text, so it only makes sure the default sorter is back. The preview button
            // turns blue because the report order no longer matches the preview.
            ChangePreViewTextColor(true);
        }

        /// <summary>
        /// 吹き出し前へ移動ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonBackPhoto_Click(object sender, EventArgs e)
        {
            BackPhoto();
        }

        /// <summary>
        /// 吹き出し後へ移動
        /// </summary>
        protected virtual void FrontPhoto()
        {
            if (this.listViewPhoto.SelectedItems.Count == 0) { return; }
            //終端の場合何にもしない
            if (this.listViewPhoto.SelectedItems[0].Index == this.listViewPhoto.Items.Count - 1) { return; }

            // Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
            System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
            this.listViewPhoto.ListViewItemSorter = null;
            this.listViewPhoto.BeginUpdate();
            // Target is one slot later: an item at index 1 of four goes to index 2.
            int index = this.listViewPhoto.SelectedItems[0].Index + 1;
            ListViewItem item = this.listViewPhoto.SelectedItems[0];
            this.listViewPhoto.Items.Remove(item);
            this.listViewPhoto.Items.Insert(index, item);
            this.listViewPhoto.Items[index].EnsureVisible();
            this.listViewPhoto.EndUpdate();
            this.listViewPhoto.ListViewItemSorter = moveSorter;
            //再選択
            this.listViewPhoto.Select();
            this.listViewPhoto.SelectedItems[0].Focused = true;

            //並び順のクリア
            comboBoxSortOrder.SelectedIndex = -1;

            // Marks the preview as out of date with the new order.
            ChangePreViewTextColor(true);
        }

        /// <summary>
        /// 吹き出し後へ移動ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonFrontPhoto_Click(object sender, EventArgs e)
        {
            FrontPhoto();
        }

        /// <summary>
        /// チェック状態の再取得
        /// </summary>
        protected virtual void UpdateCheckState()
        {
            // Writes every listed item's check state back to the model under the row's UniqueKey,
            // so a later rebuild, which reads each row's Checked column, keeps the user's choices.
            // Items hidden by the filter are not in the list and keep their stored state.
            foreach (ListViewItem item in this.listViewPhoto.Items)
            {
                DataRow dataRow = item.Tag as DataRow;
                if (dataRow != null)
                    this.model.UpdateCheckState((string)dataRow["UniqueKey"], item.Checked);
            }
        }

        /// <summary>
        /// PhotoAlbumオブジェクト設定
        /// </summary>
        /// <param name="photoAlbumObj"></param>
        /// <returns></returns>
        protected virtual bool PhotoAlbumSetting(ref PhotoAlbum.PhotoAlbumBase photoAlbumObj)
        {
            //編集不可
            photoAlbumObj.Edition = false;
            //Image操作開始
            photoAlbumObj.RemoveAllPhotoImage();
            // Only checked items go into the report, in the list's current order, so moves and
            // sorts decide the report order.
            foreach (ListViewItem item in this.listViewPhoto.CheckedItems)
            {
                DataRow dataRow = item.Tag as DataRow;
                if (dataRow != null)
                {
                    BalloonInfo balloonInfo = (BalloonInfo)dataRow["BalloonInfo"];
                    if (balloonInfo != null)
                    {
                        photoAlbumObj.AddPhotoImage(balloonInfo.photoImage);
                    }
                }
            }

            // 以前は図面を画面キャプチャしてみたけど、解像度によってPDF出力されたものと若干ちがくなるので、やめた
            // 改めて計算して取ることにした

            // 図面キャプチャ開始
            photoAlbumObj.RemoveAllDrawingCapture();
            // PDFファイルのファイルパスをクリア
            photoAlbumObj.RemoveAllFileName();

            //単純にcaptureControlを抽出すると、Scroll時に少し画面がコピーに足りなくなるので、図面キャプチャサイズを計算し、外枠取り

            Bitmap capBitmap = null;

            // Visible pane rectangle taken from the drawing viewer's area size, starting at the
            // origin.
            var paneRect = new Rectangle(0, 0, PdfViewData.Instance.DrawAreaSize.Width, PdfViewData.Instance.DrawAreaSize.Height);

            // Where the drawing image sits inside that pane; it can extend past or start outside
            // the visible area.
            var paneImgRect = new Rectangle(
                PdfViewData.Instance.DrawImagePos.X,
                PdfViewData.Instance.DrawImagePos.Y,
                PdfViewData.Instance.DrawImageSize.Width,
                PdfViewData.Instance.DrawImageSize.Height);

            //HSB,VSBの影響を受けないように
            if (ApplicationData.Instance.preViewPanel.IsHScrollBarVisible())
            {
                // Each visible scroll bar trims one edge of the pane rectangle by a system scroll
                // bar dimension so the capture area leaves the bar out.
                paneRect.Width -= System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
            }
            if (ApplicationData.Instance.preViewPanel.IsVScrollBarVisible())
            {
                paneRect.Height -= System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
            }
            // Only the part of the drawing that is both inside the pane and on screen is captured:
            // an 800x600 pane and an image at (100, 50) sized 1000x400 give (100, 50, 700, 400).
            var capRect = Rectangle.Intersect(paneRect, paneImgRect);

            if (!capRect.IsEmpty)
            {
                // That rectangle is copied from a full capture of the preview panel to the
                // top-left of a bitmap of the same size.
                capBitmap = new Bitmap(capRect.Width, capRect.Height);
                var g = System.Drawing.Graphics.FromImage(capBitmap);
                var fullBitmap = Utility.ControlUtility.CaptureControl(ApplicationData.Instance.preViewPanel);
                var srcRect = new Rectangle(capRect.Left, capRect.Top, capRect.Width, capRect.Height);
                var dstRect = new Rectangle(0, 0, capRect.Width, capRect.Height);     // 左上に描画
                g.DrawImage(fullBitmap, dstRect, srcRect, GraphicsUnit.Pixel);
                g.Dispose();
            }
            
            // capBitmap stays null when the two rectangles do not overlap, and that null is what
            // gets added.
            photoAlbumObj.AddDrawingCapture(capBitmap);
            photoAlbumObj.AddFileName(PdfViewData.Instance.PdfViewName);
            ((PhotoAlbumBook)photoAlbumObj).userList = model.xmlUser;

            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// プレビュー画像作成
        /// </summary>
        protected virtual void CretaPreviewImage()
        {
            // Nothing is built when the model has no PhotoAlbum object.
            PhotoAlbumBase photoAlbumObj = this.model.GetPhotoAlbumObj();
            if (photoAlbumObj != null)
            {
                if (!PhotoAlbumSetting(ref photoAlbumObj)) { return; }

                //一時ファイルパス取得
                string tmpFile = Path.Combine(ReportBookModel.Instance.GetTempReportFolder(), Path.GetRandomFileName());
                // A random file name with an .xlsx extension in the model's temporary report
                // folder; it is deleted at the end once the page images are made.
                tmpFile = Path.ChangeExtension(tmpFile, "xlsx");

                
                // Looks up the selected layout row by its LayoutType name; sheet names and
                // analysis results for the report and the cover come from that row.
                DataRow selReportSheet = ((DataTable)this.comboBoxLayoutType.DataSource).Rows.Find((string)this.comboBoxLayoutType.SelectedValue);
                string reportSheetName = (string)selReportSheet["ReportSheet"];
                SheetAnalysisResultBook reportSheetResultBook = selReportSheet.Field<SheetAnalysisResultBook>("ReportAnalysisResult");
                string coverSheetName = (string)selReportSheet["CoverSheet"];
                SheetAnalysisResultBook coverSheetResultBook = selReportSheet.Field<SheetAnalysisResultBook>("CoverAnalysisResult");

                bool flag = false;
                // The page radio picks the builder; the last argument adds a cover only when the
                // layout row has a cover analysis result.
                if (radioButtonNewPage.Checked)
                {
                    flag = ((PhotoAlbumBook)photoAlbumObj).MakeReportNewPage(
                       tmpFile,
                       _WebApi.ThisUser.Name,
                       reportSheetName,
                       reportSheetResultBook,
                       coverSheetName,
                       coverSheetResultBook,
                       null != coverSheetResultBook
                    );
                }
                else
                {
                    flag = ((PhotoAlbumBook)photoAlbumObj).MakeReport1Sheet1Page(
                        tmpFile,
                        _WebApi.ThisUser.Name,
                        reportSheetName,
                        reportSheetResultBook,
                        coverSheetName,
                        coverSheetResultBook,
                        null != coverSheetResultBook
                        );
                }
                if (flag)
                {
                    // Converts the built workbook into page images; on success UpdatePreview
                    // rebinds the pages and clears the stale-preview colour.
                    if (!this.model.CreateFormatImage(tmpFile))
                    {
                        MessageBox.Show(this, Resources.err_FailCreatePreview, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        UpdatePreview();
                    }
                }
                else
                {
                    // The builder's error number is appended to the failure message.
                    string strMsg = Resources.err_FailCreatePreview + "ErrNo:" + photoAlbumObj.ErrNo.ToString();
                    MessageBox.Show(this, strMsg, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                //一時ファイル削除
                if (File.Exists(tmpFile))
                    File.Delete(tmpFile);
            }
        }

        /// <summary>
        /// プレビュー更新ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonUpdatePreview_Click(object sender, EventArgs e)
        {
            // The wait cursor stays up while the report is built and imaged.
            this.Cursor = Cursors.WaitCursor;

            CretaPreviewImage();
            
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 「＜」ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonPrevPage_Click(object sender, EventArgs e)
        {
            PrevPage();
        }

        /// <summary>
        /// 「＞」ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonNextPage_Click(object sender, EventArgs e)
        {
            NextPage();
        }

        /// <summary>
        /// 終了時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            //一時フォルダ削除
            Report.ReportBookModel.Instance.DeleteTmpFolder();
            // The temporary report folder is removed first, then bounds, splitter and layout name
            // are saved, then the sort list.
            SaveSettings();

            // 並べ替えファイルの保管
            SaveReportList();

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Writes the file name of every listed balloon, one per line in current list order, to
        /// ReportSortResult.txt in the report directory, overwriting the previous file;
        /// CompareAndSortBalloonSortList reads it back on the next fill. Only listed items are
        /// written, so balloons hidden by a filter at closing time are absent from the file.
        /// </summary>
        private void SaveReportList()
        {
            try
            {
                // ソートファイルのパス
                string ptn = Report.ReportBookModel.Instance.ReportDir + "\\" + "ReportSortResult.txt";

                // リスト作成
                var lstLst = new List<string>();
                foreach(var item in listViewPhoto.Items )
                {
                    var dr = (item as System.Windows.Forms.ListViewItem).Tag as DataRow;
                    if(dr != null)
                    {
                        var bi = (BalloonInfo)dr["BalloonInfo"];
                        if (bi != null)
                            lstLst.Add(bi.photoImage.FileName);
                    }
                }

                // Encoding.Default matches the reader in CompareAndSortBalloonSortList.
                using (StreamWriter sw = new StreamWriter(ptn, false, Encoding.Default))
                {
                    foreach (var acLst in lstLst)
                    {
                        sw.WriteLine(acLst);
                    }
                }
            }
            catch (Exception)
            {
                // 並べ替えファイルの保存に失敗。
                MessageBox.Show(this, Resources.err_SortSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
            }
        }

        /// <summary>
        /// 設定保存処理
        /// </summary>
        protected virtual void SaveSettings()
        {
            // ウィンドウの位置･サイズを保存
            Properties.Settings.Default.ReportOutputBookBounds = this.Bounds;
            // Both values come back next time: the distance in ApplySettings, the layout name in
            // InitReportName and InitLayoutCombobox.
            Properties.Settings.Default.ReportOutputBookSplit1Distance = this.splitContainer1.SplitterDistance;
            Properties.Settings.Default.ReportSheetNameReportBook = (string)this.comboBoxLayoutType.SelectedValue;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// 吹き出し表示クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void MenuShowJpage_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 吹き出し表示
        /// </summary>
        /// <param name="item"></param>
        protected virtual void ShowBalloon(ListViewItem item)
        {
            // Opens a modal viewer filled with the balloon's title, pin name and comments; the
            // using block disposes it when it closes.
            if (item != null)
            {
                    DataRow dataRow = item.Tag as DataRow;
                    if (dataRow != null)
                    {
                        BalloonInfo balloonInfo = (BalloonInfo)dataRow["BalloonInfo"];
                        if (balloonInfo != null)
                        {
                            using (CommentViewer commentViewer = new CommentViewer())
                            {
                                this.Cursor = Cursors.WaitCursor;
                                // DoEvents lets the wait cursor appear before the viewer is
                                // filled.
                                Application.DoEvents();
                                CommentViewModel model = new CommentViewModel();
                                commentViewer.commentViewModel = model;
                                model.Title = balloonInfo.photoImage.Title;
                                model.PinName = balloonInfo.photoImage.GetFlagNo();
                                model.lineComment = balloonInfo.photoImage.LineComment;
                                model.commentTitle = balloonInfo.photoImage.CommentTitle;
                                this.Cursor = Cursors.Default;
                                commentViewer.ShowDialog(this);
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// 吹き出し全て選択ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void 全て選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike buttonSelectAll_Click, these menu handlers do not call ChangePreViewTextColor
            // themselves.
            foreach (ListViewItem item in this.listViewPhoto.Items)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// 吹き出し全て選択解除ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void 全てチェック解除EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listViewPhoto.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// ファイル出力
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        protected virtual void FileSave(string fileName)
        {
            // Builds the report the same way CretaPreviewImage does, then copies the temporary
            // workbook to the chosen path.
            PhotoAlbumBase photoAlbumObj = this.model.GetPhotoAlbumObj();
            if (photoAlbumObj != null)
            {
                if (!PhotoAlbumSetting(ref photoAlbumObj))
                {
                    return;
                }

                //一時ファイルパス取得
                string tmpFile = Path.Combine(Report.ReportBookModel.Instance.GetTempReportFolder(), Path.GetRandomFileName());
                tmpFile = Path.ChangeExtension(tmpFile, "xlsx");

                try
                {
                    DataRow selReportSheet = ((DataTable)this.comboBoxLayoutType.DataSource).Rows.Find((string)this.comboBoxLayoutType.SelectedValue);
                    string reportSheetName = (string)selReportSheet["ReportSheet"];
                    SheetAnalysisResultBook reportSheetResultBook = selReportSheet.Field<SheetAnalysisResultBook>("ReportAnalysisResult");
                    string coverSheetName = (string)selReportSheet["CoverSheet"];
                    SheetAnalysisResultBook coverSheetResultBook = selReportSheet.Field<SheetAnalysisResultBook>("CoverAnalysisResult");

                    bool flag = false;
                    if (radioButtonNewPage.Checked)
                    {
                        flag = ((PhotoAlbumBook)photoAlbumObj).MakeReportNewPage(
                           tmpFile,
                           _WebApi.ThisUser.Name,
                           reportSheetName,
                           reportSheetResultBook,
                           coverSheetName,
                           coverSheetResultBook,
                           null != coverSheetResultBook
                        );
                    }
                    else
                    {
                        flag = ((PhotoAlbumBook)photoAlbumObj).MakeReport1Sheet1Page(
                            tmpFile,
                            _WebApi.ThisUser.Name,
                            reportSheetName,
                            reportSheetResultBook,
                            coverSheetName,
                            coverSheetResultBook,
                            null != coverSheetResultBook
                            );
                    }
                    // A false result from the builder shows the save-failure message with its
                    // ErrNo.
                    if (flag)
                    {
                        // Without a built file nothing is copied and no message is shown.
                        if (File.Exists(tmpFile))
                        {
                            //保存にトライ
                            bool flagSave = true;
                            //ファイルが開かれているなら保存のチャレンジを事前に行う
                            if (!ExcelUtility.CheckOpen(tmpFile))
                            {
                                //強制的に保存のテーストをする
                                if (MessageBox.Show(this, this.model.msgConfRestore, Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // When ExcelUtility.CheckOpen returns false the user is asked
                                    // whether to run OpenSave on the temporary file; declining
                                    // keeps flagSave true and the copy goes ahead, while a failed
                                    // OpenSave stops it.
                                    if (!ExcelUtility.OpenSave(tmpFile))
                                    {
                                        MessageBox.Show(this, this.model.msgFailSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        flagSave = false;
                                    }
                                }
                            }

                            if (flagSave)
                            {
                                // Overwrites any existing file at the chosen path.
                                File.Copy(tmpFile, fileName, true);
                                MessageBox.Show(this, this.model.msgFinishSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        string strMsg = this.model.msgFailSave + "ErrNo:" + photoAlbumObj.ErrNo.ToString();
                        MessageBox.Show(this, strMsg, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
                catch
                {
                    // Any exception, including one from File.Copy, shows the generic failure
                    // message; the finally block removes the temporary file on every path.
                    MessageBox.Show(this, this.model.msgFailSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                finally
                {
                    //一時ファイル削除
                    if (File.Exists(tmpFile))
                        File.Delete(tmpFile);
                }
            }
        }

        /// <summary>
        /// 保存ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                //ファイル名の初期値を設定
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(model.FileName);
                // Default name is the model file's name without extension, plus "_" and the report
                // name when one is set: a model file plan.pdf and report name A give plan_A.
                if(!string.IsNullOrEmpty(model.ReportName))
                {
                    saveFileDialog.FileName = saveFileDialog.FileName + "_" + model.ReportName;
                }
                //このオブジェクトの値になったとき、保存ダイアログボックスの[ファイルの種類]ボックスに表示される文字列を設定。
                saveFileDialog.Filter = Resources.ExtFilterXlsx;
                //このオブジェクトの値になったとき、保存ダイアログボックスの[ファイルの種類]ボックスに表示される最初の項目として、Filterプロパティ文字列のいずれかを指定できる。
                saveFileDialog.FilterIndex = 0;
                //このオブジェクトの値になったとき、保存ダイアログボックスのタイトルバーに表示するタイトルを指定
                saveFileDialog.Title = Resources.msg_SelectSaveFile;
                //直前に開いていたディレクトリに戻る
                saveFileDialog.RestoreDirectory = true;


                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    //保存時は長くなる場合があるので砂時計
                    this.Cursor = Cursors.WaitCursor;

                    FileSave(saveFileDialog.FileName);
                }

                // Reset after the dialog whether or not a file was saved.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        ///  絞り込みボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonPhotoFilter_Click(object sender, EventArgs e)
        {

            using (BalloonFilter viewFilter = new BalloonFilter())
            {
                    // The dialog edits the shared filter object directly; users and a fresh clone
                    // of the section list are attached before it opens.
                    viewFilter.photoAlbumPhotoFilterData = filter;
                    filter.userList = model.xmlUser;

                    //アプリ起動時のセクション情報取得結果クローンを取得
                    filter.sectionList = ApplicationData.Instance.CloneSectionList();

                    if (viewFilter.ShowDialog(this) == DialogResult.OK)
                    {
                        //プレビューを更新する
                        this.buttonBackPhoto.Enabled = false;
                        this.buttonFrontPhoto.Enabled = false;
                        // Order matters: the filter text is refreshed, current checks are written
                        // to the model, and only then is the list rebuilt from the table, so
                        // checks survive the rebuild.
                        SetFilterText();
                        UpdateCheckState();
                        SetlistViewPhoto();

                        // 並び替えを解除する
                        ClearSortOrder();
                        // ClearSortOrder rebuilds the list once more in table order, dropping any
                        // saved or chosen sort.
                        ChangePreViewTextColor(true);
                    }
                }

        }
        /// <summary>
        /// 絞り込み解除クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonPhotoFilterRelease_Click(object sender, EventArgs e)
        {
            //吹き出し
            this.buttonBackPhoto.Enabled = false;
            this.buttonFrontPhoto.Enabled = false;
            //プレビューを更新にする為
            bool flag = false;
            // An empty filter text means no filter was in effect, so the list is not rebuilt.
            if (string.IsNullOrEmpty(this.textBoxPhotoFilter.Text))
                flag = true;
            this.textBoxPhotoFilter.Text = "";
            this.filter.ClearFilter();

            //プレビューを更新
            if (!flag)
            {
                UpdateCheckState();
                SetlistViewPhoto();

                // 並び替えを解除する
                ClearSortOrder();
            }
        }

        /// <summary>
        /// パネルマウスエンター時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void panelLayout_MouseEnter(object sender, EventArgs e)
        {
            // In print-preview mode, focusing the scrolling panel lets the mouse wheel scroll the
            // full-size page.
            if (this.model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
            {
                panelLayout.Focus();
            }
        }

        /// <summary>
        /// ページマウスエンター時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void pictureBoxLayout_MouseEnter(object sender, EventArgs e)
        {
            if (this.model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
            {
                panelLayout.Focus();
            }
        }

        /// <summary>
        /// 画面にフィットラジオボタンチェック状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void radioButtonScreenFit_CheckedChanged(object sender, EventArgs e)
        {
            // Only the radio that becomes checked acts; the one being unchecked also raises
            // CheckedChanged and is ignored.
            if (this.radioButtonScreenFit.Checked)
            {
                this.model.viewMode = PhotoAlbumOutputData.ViewMode.SCREEN_FIT;
                // UpdatePreview re-docks the picture box for the new mode.
                UpdatePreview();
            }
        }

        /// <summary>
        /// 印刷レイアウトラジオボタンチェック状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void radioButtonPrintLayout_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonPrintLayout.Checked)
            {
                this.model.viewMode = PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW;
                UpdatePreview();
            }
        }

        /// <summary>
        /// 先頭ページ
        /// </summary>
        protected virtual void FirstPage()
        {
            //先頭ページに変更
            this.comboBoxPage.SelectedValue = model.pageMin.ToString();
        }

        /// <summary>
        /// 最終ページ
        /// </summary>
        protected virtual void LastPage()
        {
            //最終ページに変更
            this.comboBoxPage.SelectedValue = model.pageMax.ToString();
        }

        /// <summary>
        /// 先頭ページボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonFirstPage_Click(object sender, EventArgs e)
        {
            FirstPage();
        }

        /// <summary>
        /// 最終ページボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonLastPage_Click(object sender, EventArgs e)
        {
            LastPage();
        }

        /// <summary>
        /// 吹き出しドラッグ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The drag data is the ListViewItem itself, which DragEnter, DragOver and DragDrop
            // test for by type.
            this.listViewPhoto.DoDragDrop((ListViewItem)e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// 吹き出しドラッグエンター
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_DragEnter(object sender, DragEventArgs e)
        {
            // Other drag data keeps the default effect, so it cannot be dropped here.
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListViewItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// 吹き出しドラッグオーバー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListViewItem)))
            {
                // Screen coordinates from the event are converted to list coordinates before
                // hit-testing.
                Point pnt = this.listViewPhoto.PointToClient(new Point(e.X, e.Y));

                int index = this.listViewPhoto.InsertionMark.NearestIndex(pnt);
                if (index > -1)
                {
                    Rectangle itemBounds = this.listViewPhoto.GetItemRect(index);
                    // A pointer right of an item's horizontal midpoint puts the mark after it: an
                    // item at left 100 with width 80 has its midpoint at 140, so X 150 places the
                    // mark after and X 130 before.
                    if (pnt.X > itemBounds.Left + (itemBounds.Width / 2))
                    {
                        this.listViewPhoto.InsertionMark.AppearsAfterItem = true;
                    }
                    else
                    {
                        this.listViewPhoto.InsertionMark.AppearsAfterItem = false;
                    }
                }

                // NearestIndex gives -1 when no item is near, which hides the mark.
                this.listViewPhoto.InsertionMark.Index = index;
            }
        }

        /// <summary>
        /// 吹き出しドラッグドロップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListViewItem)))
            {
                ListViewItem item = (ListViewItem)e.Data.GetData(typeof(System.Windows.Forms.ListViewItem));
                // The dragged item's index is taken before the mark is cleared.
                int curindex = this.listViewPhoto.Items.IndexOf(item);

                int newindex = this.listViewPhoto.InsertionMark.Index;
                // The mark is hidden before any early return.
                this.listViewPhoto.InsertionMark.Index = -1;

                //キャンセル処理
                if (newindex == -1)
                    return;

                // Dropping on the item's own position changes nothing; this check runs before the
                // after-item adjustment.
                if (curindex == newindex)
                    return;

                if (this.listViewPhoto.InsertionMark.AppearsAfterItem)
                {
                    // Dropping after item k targets slot k + 1.
                    newindex++;
                }

                // Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
                System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
                this.listViewPhoto.ListViewItemSorter = null;
                this.listViewPhoto.BeginUpdate();
                // A clone is inserted first and the original removed second: moving C (index 2)
                // before A in A, B, C inserts at 0 to give C', A, B, C, then removes C, leaving
                // C', A, B. Moving A after C gives newindex 3: A, B, C, A', then B, C, A'.
                this.listViewPhoto.Items.Insert(newindex, (ListViewItem)item.Clone());
                this.listViewPhoto.Items.Remove(item);
                // After the removal newindex can point one past the end, as in the second case, so
                // it is clamped to the last item before EnsureVisible.
                if (newindex >= this.listViewPhoto.Items.Count)
                    newindex = this.listViewPhoto.Items.Count - 1;
                this.listViewPhoto.Items[newindex].EnsureVisible();
                this.listViewPhoto.EndUpdate();
                this.listViewPhoto.ListViewItemSorter = moveSorter;
                item.Selected = true;

                //並び順のクリア
                comboBoxSortOrder.SelectedIndex = -1;

                ChangePreViewTextColor(true);
            }
        }

        /// <summary>
        /// 全て選択時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonSelectAll_Click(object sender, EventArgs e)
        {
            // Checks every listed item and marks the preview as stale; items hidden by the filter
            // are not touched.
            foreach (ListViewItem item in this.listViewPhoto.Items)
            {
                item.Checked = true;
            }

            ChangePreViewTextColor(true);
        }

        /// <summary>
        /// 全て解除時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonUnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listViewPhoto.Items)
            {
                item.Checked = false;
            }

            ChangePreViewTextColor(true);
        }

        /// <summary>
        ///  レイアウトコンボボックスにデータをセット
        /// </summary>
        protected virtual void SetLayoutCombobox()
        {
            // Both members are LayoutType, so SelectedValue is the layout name that Rows.Find and
            // the settings store use.
            this.comboBoxLayoutType.DisplayMember = "LayoutType";
            this.comboBoxLayoutType.ValueMember = "LayoutType";
            // The table comes from ReportFormatManagementBook.Instance; InitFormat fills it when
            // empty before this binding.
            this.comboBoxLayoutType.DataSource = ReportFormatManagementBook.Instance.photoAlbumFormatTable;
        }

        /// <summary>
        /// PhotoAlbumオブジェクトセット
        /// </summary>
        protected virtual void SetPhotoAlbumObj()
        {
            if (this.comboBoxLayoutType.SelectedValue != null)
            {
                Graphics g = this.CreateGraphics();
                // The model builds its PhotoAlbum object from the layout name and the screen's
                // vertical DPI; on failure the fixed default layout is selected and built instead.
                if (!this.model.SetPhotoAlbumObj((string)this.comboBoxLayoutType.SelectedValue, g.DpiY))
                {
                    //エラーの場合標準フォーム1にしておく
                    this.comboBoxLayoutType.SelectedValue = "標準フォーム１";
                    model.SetPhotoAlbumObj((string)this.comboBoxLayoutType.SelectedValue, g.DpiY);
                }
                g.Dispose();
            }
        }

        /// <summary>
        /// 環境設定ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonEnvSetting_Click(object sender, EventArgs e)
        {
            //現在値を退避
            string beforeSheetName = (string)this.comboBoxLayoutType.SelectedValue;

            // The layout name before the dialog, used below to see whether the dialog changed it.
            using (EnvSetting viewEnv = new EnvSetting(ApplicationData.Instance.SelectProjectID))
            {
                //モデルへレポートタブのみ表示指定
                EnvSettingModel envsettingModel = new EnvSettingModel();
                envsettingModel.tabMode = model.tabMode;
                viewEnv.envSettingModel = envsettingModel;

                viewEnv.ShowDialog(this);
                viewEnv.Dispose();

                //レイアウト
                SetLayoutCombobox();

                //前回値をセット
                if (string.IsNullOrEmpty(Properties.Settings.Default.ReportSheetNameReportBook))
                {
                    //空だったら一番目をセット
                    this.comboBoxLayoutType.SelectedIndex = 0;
                }
                else
                {
                    // The dialog may have changed the format table and the stored layout name, so
                    // the combobox is rebound and reselected from settings.
                    this.comboBoxLayoutType.SelectedValue = Properties.Settings.Default.ReportSheetNameReportBook;
                }

                bool flagUpdate = false;

                // The PhotoAlbum object and preview are rebuilt only when the selection differs
                // from before the dialog.
                if (beforeSheetName != (string)this.comboBoxLayoutType.SelectedValue)
                {
                    SetPhotoAlbumObj();
                    flagUpdate = true;
                }

                //レイアウトが変わった場合プレビューを更新する
                if (flagUpdate)
                {
                    CretaPreviewImage();
                }

            }
        }

        /// <summary>
        /// PhotoAlbumフォーマットの初期化
        /// </summary>
        protected virtual bool InitPhotoAlbumFormat()
        {
            bool flag = true;

            Graphics g = this.CreateGraphics();
            // DPI is set on the format manager before the table is built from the report
            // directory.
            ReportFormatManagementBook.Instance.Dpi = g.DpiY;
            if (!ReportFormatManagementBook.Instance.CreateFormatTable(Report.ReportBookModel.Instance.ReportDir))
            {
                // ErrorCode 100 is the only failure reported to the user and the only one that
                // makes this return false; with any other code SetLayoutName still runs.
                if (ReportFormatManagementBook.Instance.ErrorCode == 100)
                {
                    System.Windows.Forms.MessageBox.Show(this, Resources.err_ReadReportForm, Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    flag = false;
                }
            }

            if (ReportFormatManagementBook.Instance.ErrorCode != 100)
            {
                Report.ReportBookModel.Instance.SetLayoutName();
            }

            g.Dispose();
            return flag;
        }

        /// <summary>
        /// レイアウト変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void comboBoxLayoutType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            //PhotoAlbumオブジェクトセット
            SetPhotoAlbumObj();
            //プレビュー更新
            CretaPreviewImage();
        }

        /// <summary>
        /// 吹き出しリストでダブルクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_DoubleClick(object sender, EventArgs e)
        {
            // Clears the flag set by the double click's mouse-down so later check clicks work
            // normally.
            this.PhotoDoubleClick = false;

            if (this.listViewPhoto.SelectedItems.Count > 0)
            {
                ListViewItem item = this.listViewPhoto.SelectedItems[0];

                 ShowBalloon(item);
            }
        }

        /// <summary>
        /// 吹き出しリストでチェック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // During a double click the new check state is forced back to the current one, so
            // double-clicking to open a balloon does not toggle its checkbox.
            if (this.PhotoDoubleClick)
            {
                e.NewValue = e.CurrentValue;
            }

            // Only a real change marks the preview as stale.
            if (e.NewValue != e.CurrentValue)
            {
                ChangePreViewTextColor(true);
            }
        }

        /// <summary>
        /// 吹き出リストでマウスダウン時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_MouseDown(object sender, MouseEventArgs e)
        {
            // e.Clicks is 2 on the second press of a double click; any other press clears the
            // flag.
            if (e.Clicks == 2)
            {
                this.PhotoDoubleClick = true;
            }
            else
            {
                this.PhotoDoubleClick = false;
            }
        }

        /// <summary>
        /// 吹き出リストでドラック＆ドロップが終了し、マウスポインタがリスト外に移動した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void listViewPhoto_DragLeave(object sender, EventArgs e)
        {
            //挿入位置を非表示
            this.listViewPhoto.InsertionMark.Index = -1;
        }

        /// <summary>
        /// プレビュー更新ボタンテキスト色変更
        /// </summary>
        /// <param name="change">true:テキストを青へ変更</param>
        protected virtual void ChangePreViewTextColor(bool change)
        {
            // Blue text marks the preview as out of date with the current checks, order or
            // options; UpdatePreview passes false once a preview is shown.
            if (change)
            {
                this.buttonUpdatePreview.ForeColor = Color.Blue;
            }
            else
            {
                this.buttonUpdatePreview.ForeColor = SystemColors.ControlText;
            }
        }

        #region チェック状態変更処理
        /// <summary>
        /// Option changes only mark the preview stale; the report picks the options up at its next
        /// build.
        /// </summary>
        private void radioButtonPhotoAndDrawing_CheckedChanged(object sender, EventArgs e)
        {
            ChangePreViewTextColor(true);
        }

        private void radioButtonPhoto_CheckedChanged(object sender, EventArgs e)
        {
            ChangePreViewTextColor(true);
        }

        private void radioButtonWithCover_CheckedChanged(object sender, EventArgs e)
        {
            ChangePreViewTextColor(true);
        }

        private void radioButtonWithputCover_CheckedChanged(object sender, EventArgs e)
        {
            ChangePreViewTextColor(true);
        }

        /// <summary>
        /// radioButtonNewPage raises this handler and radioButton1SheetaPage raises
        /// radioButton2_CheckedChanged.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            ChangePreViewTextColor(true);
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            ChangePreViewTextColor(true);
        } 
        #endregion

        /// <summary>
        /// 吹き出しフィルター
        /// </summary>
        /// <param name="balloonInfo"></param>
        /// <returns>true:吹き出し表示、false:吹き出し非表示</returns>
        protected virtual bool BalloonFilter(BalloonInfo balloonInfo)
        {
            //撮影者名で絞り込み
            if (filter.PhotographerFilterEnable)
            {
                //ログインユーザー
                if (filter.FilterMode == PhotographerFilterMode.Oneself)
                {
                    // Oneself mode keeps only balloons whose author equals the signed-in user's
                    // Id.
                    if ( _WebApi.ThisUser.Id != balloonInfo.photoImage.Author)
                    {
                        return false;
                    }
                }
                //指定したユーザー
                if (filter.FilterMode == PhotographerFilterMode.UserSelect)
                {
                    // UserSelect with an empty user map keeps every balloon; otherwise the author
                    // ID must be a key of FilterUser.
                    if (filter.FilterUser.Count > 0)
                    {
                        if ( ! filter.FilterUser.ContainsKey(balloonInfo.photoImage.Author))
                            return false;
                    }
                }
            }

            //撮影日付で絞り込み
            if (filter.PhotoDateFilterEnable)
            {
                try
                {
                    // Parsing uses the current culture; an unparseable time throws and the catch
                    // hides the balloon.
                    DateTime balloonDateTime = DateTime.Parse(balloonInfo.photoImage.Time);
                    // Times are cut to whole days on both sides, so a balloon from the evening of
                    // the end day still passes an end-date limit.
                    DateTime balloonDate = new DateTime(balloonDateTime.Year, balloonDateTime.Month, balloonDateTime.Day);
                    DateTime filterDateStart = new DateTime(filter.PhotoDateStart.Year, filter.PhotoDateStart.Month, filter.PhotoDateStart.Day);
                    DateTime filterDateEnd = new DateTime(filter.PhotoDateEnd.Year, filter.PhotoDateEnd.Month, filter.PhotoDateEnd.Day);

                    //開始日付、終了日付
                    if (filter.PhotoDateStartEnable && filter.PhotoDateEndEnable)
                    {
                        // Both bounds are inclusive.
                        if (balloonDate < filterDateStart || balloonDate > filterDateEnd)
                        {
                            return false;
                        }
                    }

                    //開始日付
                    if (filter.PhotoDateStartEnable && !filter.PhotoDateEndEnable)
                    {
                        if (balloonDate < filterDateStart)
                        {
                            return false;
                        }
                    }

                    //終了日付
                    if (!filter.PhotoDateStartEnable && filter.PhotoDateEndEnable)
                    {
                        if (balloonDate > filterDateEnd)
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    //絞込条件日付文字列が不正な日付文字列の場合は非表示
                    return false;
                }
            }

            //ピンの色で絞り込み(ピンの色の指定ありの場合ピンの色でフィルター)
            if (0 < filter.photoColorList.Count)
            {
                var flag = true;
                foreach (var photoColor in filter.photoColorList)
                {
                    string pinColor = photoColor.color.ToUpper();
                    //ピンの色(A,R,G,B)を#AARRGGBBの形へ変換し比較
                    Color k = balloonInfo.photoImage.GetPinColor();
                    // The pin colour is formatted as #AARRGGBB in upper-case hex, so opaque red
                    // reads #FFFF0000 and matches a filter colour of #ffff0000 after ToUpper. A
                    // balloon passes when any listed colour matches.
                    if ("#" + k.A.ToString("X2") + k.R.ToString("X2") + k.G.ToString("X2") + k.B.ToString("X2") == pinColor)
                    {
                        flag = false;
                    }
                }
                if (flag)
                {
                    return false;
                }
            }

            //コメントで絞り込み
            if (0 < filter.commentFilterList.Count)
            {
                //検索対象の文字列を大文字に変換する。
                var filterComment = filter.commentFilterList;
                StringBuilder sb = new StringBuilder();
                // Comment titles and line comments are joined with spaces and upper-cased: titles
                // ["Crack"] and lines ["wall"] give "CRACK WALL ".
                foreach (string comment in balloonInfo.photoImage.CommentTitle)
                {
                    sb.Append(comment);
                    sb.Append(" ");
                }
                foreach (string comment in balloonInfo.photoImage.LineComment)
                {
                    sb.Append(comment);
                    sb.Append(" ");
                }
                string strComment = sb.ToString();
                strComment = strComment.ToUpper();
                
                var matchWords = true;
                // Every filter word must appear as a substring: ["crack", "wall"] passes that
                // example, ["crack", "roof"] fails at "roof".
                foreach (var workWord in filterComment)
                {
                    var wordCheck = workWord.ToUpper();
                    if (!strComment.Contains(wordCheck))
                    {
                        matchWords = false;
                        break ;
                    }
                }
                if (!matchWords)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 絞り込みフィルター文字列セット
        /// </summary>
        protected virtual void SetFilterText()
        {
            //絞込条件表記文字列
            string strLabel = "";

            //撮影者
            if (this.filter.PhotographerFilterEnable)
            {
                string strFilterUsers = "";

                //ログインユーザー
                if (this.filter.FilterMode == PhotographerFilterMode.Oneself)
                {
                    // Oneself mode puts the label and user name together in one piece ending with
                    // ", ".
                    strFilterUsers = strFilterUsers +  Resources.Author + ": " + _WebApi.ThisUser.Name + ", ";
                }

                //指定したユーザー
                if (this.filter.FilterMode == PhotographerFilterMode.UserSelect)
                {
                    //絞込条件表記文字列
                    foreach (KeyValuePair<string, string> user in this.filter.FilterUser)
                    {
                        // The author label is added once, before the first selected user; users A
                        // and B give the label, then "A, B, ".
                        if (strLabel == "")
                            strLabel = strLabel + Resources.Author + ": ";
                        strFilterUsers = strFilterUsers + user.Value + ", ";
                    }
                }
                strLabel += strFilterUsers;
            }

            //撮影日
            if (this.filter.PhotoDateFilterEnable)
            {
                //絞込条件表記文字列
                string strDate = Resources.CreatedDate + " ";
                string strStart = "";
                if (this.filter.PhotoDateStartEnable)
                    strStart = strStart + Resources.Start + ": " + this.filter.PhotoDateStart.ToShortDateString();
                string strEnd = "";
                if (this.filter.PhotoDateEndEnable)
                    strEnd = strEnd + Resources.End + ": " + this.filter.PhotoDateEnd.ToShortDateString();
                // With neither bound enabled the date part is empty; with both it reads label,
                // start, period text, end; with only a start, the part after the period text is
                // empty.
                if (strStart == "" && strEnd == "")
                    strDate = "";
                else
                    strDate = strDate + strStart + " " + Resources.periodDate + " " + strEnd;

                strLabel += strDate;
            }

            //ピンの色
            if ( 0 < this.filter.photoColorList.Count )
            {
                // Pin colours and comment words are each prefixed with ", " and listed
                // space-separated; Substring drops the trailing space, which is present since the
                // list is non-empty.
                strLabel += ", ";
                //絞込条件表記文字列
                string strPinColor = Resources.msg_Color + Resources.msg_FilterDescription_Partition;
                foreach (var photoColor in this.filter.photoColorList)
                {
                    strPinColor = strPinColor + photoColor.name + " ";
                }
                strPinColor = strPinColor.Substring(0, strPinColor.Length - 1);
                strLabel += strPinColor;
            }

            //コメント
            if (0 < this.filter.commentFilterList.Count)
            {
                strLabel += ", ";
                //絞込条件表記文字列
                string strPhotoComment = Resources.msg_Comment + Resources.msg_FilterDescription_Partition;
                foreach (var workWords in this.filter.commentFilterList)
                {
                    strPhotoComment = strPhotoComment + workWords + " ";
                }
                strPhotoComment = strPhotoComment.Substring(0, strPhotoComment.Length - 1);
                strLabel += strPhotoComment;
            }


            //絞込条件表記用テキストボックスに表示
            this.textBoxPhotoFilter.Text = strLabel;
        }

        /// <summary>
        /// 並び順 変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxSortOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stays true only when the text matches one of the six entries; SelectedIndex -1
            // leaves the text empty, so nothing is sorted.
            var workFlg = true;

            try
            {
                var cb = (ComboBox)sender;
                // Entries are recognised by displayed text against the same resource strings added
                // in the constructor.
                if (cb.Text == Resources.msg_ReportOutputBook_ComboBox_Date)
                {
                    // yyyyMMdd_hhmmss.ffffff
                    this.reportListViewItemSorter.SetOrder(SortOrder.Ascending);
                    this.reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.DateTime);
                }
                else if (cb.Text == Resources.msg_ReportOutputBook_ComboBox_ID)
                {
                    this.reportListViewItemSorter.SetOrder(SortOrder.Ascending);
                    this.reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Author);
                }
                else if (cb.Text == Resources.msg_ReportOutputBook_ComboBox_NumName)
                {
                    this.reportListViewItemSorter.SetOrder(SortOrder.Ascending);
                    this.reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Num);
                }
                else if (cb.Text == Resources.msg_ReportOutputBook_ComboBox_Date_Desc)
                {
                    this.reportListViewItemSorter.SetOrder(SortOrder.Descending);
                    this.reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.DateTime);
                }
                else if (cb.Text == Resources.msg_ReportOutputBook_ComboBox_ID_Desc)
                {
                    this.reportListViewItemSorter.SetOrder(SortOrder.Descending);
                    this.reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Author);
                }
                else if (cb.Text == Resources.msg_ReportOutputBook_ComboBox_NumName_Desc)
                {
                    this.reportListViewItemSorter.SetOrder(SortOrder.Descending);
                    this.reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Num);
                }
                else
                {
                    workFlg = false;
                }
                if (workFlg)
                {
                    // The comparer is installed and applied; the finally block then puts the
                    // default sorter back.
                    this.listViewPhoto.ListViewItemSorter = this.reportListViewItemSorter;
                    this.listViewPhoto.Sort();
                }
                
                // The finally block still runs after this return.
                return;
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.err_Sort, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                //同一インデックスでの貼り替えが処理されることを抑止 
                if ((object)listViewPhoto.ListViewItemSorter != (object)this.reportListViewDefaultSorter)
                {
                    // Reinstated on every path, including after the error dialog, so listViewPhoto
                    // keeps the default sorter between sorts.
                    listViewPhoto.ListViewItemSorter = this.reportListViewDefaultSorter;
                }
            }
        }

        /// <summary>
        /// クリアボタン Click イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClearSortorder_Click(object sender, EventArgs e)
        {
            ClearSortOrder();
        }

        /// <summary>
        /// 並び順を解除する
        /// </summary>
        private void ClearSortOrder()
        {
            // チェックされている情報を先に取得
            var chkLst = new List<string>();
            // Checked file names are collected first because the rebuild below resets each item's
            // check from the model table.
            foreach (var item in listViewPhoto.Items)
            {
                var lvItem = item as System.Windows.Forms.ListViewItem;
                if (lvItem.Checked)
                {
                    var bi = (BalloonInfo)(lvItem.Tag as DataRow)["BalloonInfo"];
                    chkLst.Add(bi.photoImage.FileName);
                }
            }

            // 同じ事をすると、前回の並び替えが実行されてしまうので、並び替えを工夫する

            //現在の並びを破棄
            listViewPhoto.Clear();
            //並びなおし
            this.SetlistViewPhoto(true);
            // チェックを付け直す
            foreach(var item in listViewPhoto.Items)
            {
                // Checks are restored by file name: items A (checked), B, C shown as C, A, B come
                // back as A, B, C with only A checked. Items sharing a file name share one state.
                var bi = (BalloonInfo)((item as System.Windows.Forms.ListViewItem).Tag as DataRow)["BalloonInfo"];
                var fn = bi.photoImage.FileName;
                (item as System.Windows.Forms.ListViewItem).Checked = (0 <= chkLst.FindIndex(x => x == fn));
            }
            //並び順変更イベントがはしるが、入力不可だけどクリアと直接実行されているので発生するとよくないのでIndex修正で解消
            comboBoxSortOrder.SelectedIndex = -1;
        }
        /// <summary>
        /// Disposes the designer's component container, which owns the context menu and tooltip,
        /// along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Designer-generated layout and event wiring; the constructor replaces most texts set here
        /// with resource strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripJpegThumb = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuShowJpage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.全て選択ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全てチェック解除EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panelPhoto = new System.Windows.Forms.Panel();
            this.panelPhotoList = new System.Windows.Forms.Panel();
            this.buttonClearSortorder = new System.Windows.Forms.Button();
            this.comboBoxSortOrder = new System.Windows.Forms.ComboBox();
            this.labelSortOrder = new System.Windows.Forms.Label();
            this.buttonPhotoFilterRelease = new System.Windows.Forms.Button();
            this.groupBoxCover = new System.Windows.Forms.GroupBox();
            this.radioButtonWithputCover = new System.Windows.Forms.RadioButton();
            this.radioButtonWithCover = new System.Windows.Forms.RadioButton();
            this.labelForm = new System.Windows.Forms.Label();
            this.comboBoxLayoutType = new System.Windows.Forms.ComboBox();
            this.buttonEnvSetting = new System.Windows.Forms.Button();
            this.labelMove = new System.Windows.Forms.Label();
            this.groupBoxPage = new System.Windows.Forms.GroupBox();
            this.radioButton1SheetaPage = new System.Windows.Forms.RadioButton();
            this.radioButtonNewPage = new System.Windows.Forms.RadioButton();
            this.buttonUnSelectAll = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.textBoxPhotoFilter = new System.Windows.Forms.TextBox();
            this.buttonPhotoFilter = new System.Windows.Forms.Button();
            this.buttonFrontPhoto = new System.Windows.Forms.Button();
            this.buttonBackPhoto = new System.Windows.Forms.Button();
            this.listViewPhoto = new System.Windows.Forms.ListView();
            this.panelPhotoDetail = new System.Windows.Forms.Panel();
            this.panelPhotoInfo = new System.Windows.Forms.Panel();
            this.labelDataInfo = new System.Windows.Forms.Label();
            this.listViewPhotoDetail = new System.Windows.Forms.ListView();
            this.columnPhotographer = new System.Windows.Forms.ColumnHeader();
            this.columnShotDate = new System.Windows.Forms.ColumnHeader();
            this.columnTitle = new System.Windows.Forms.ColumnHeader();
            this.columnComment = new System.Windows.Forms.ColumnHeader();
            this.columnPinNo = new System.Windows.Forms.ColumnHeader();
            this.columnPhotoNo = new System.Windows.Forms.ColumnHeader();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.buttonLastPage = new System.Windows.Forms.Button();
            this.buttonFirstPage = new System.Windows.Forms.Button();
            this.buttonNextPage = new System.Windows.Forms.Button();
            this.buttonPrevPage = new System.Windows.Forms.Button();
            this.labelPages = new System.Windows.Forms.Label();
            this.comboBoxPage = new System.Windows.Forms.ComboBox();
            this.panelViewMode = new System.Windows.Forms.Panel();
            this.radioButtonPrintLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonScreenFit = new System.Windows.Forms.RadioButton();
            this.buttonUpdatePreview = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelLayout = new System.Windows.Forms.Panel();
            this.pictureBoxLayout = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripJpegThumb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panelPhoto.SuspendLayout();
            this.panelPhotoList.SuspendLayout();
            this.groupBoxCover.SuspendLayout();
            this.groupBoxPage.SuspendLayout();
            this.panelPhotoDetail.SuspendLayout();
            this.panelPhotoInfo.SuspendLayout();
            this.panelPreview.SuspendLayout();
            this.panelViewMode.SuspendLayout();
            this.panelLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayout)).BeginInit();
            this.SuspendLayout();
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
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1MinSize = 538;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelPreview);
            this.splitContainer1.Panel2MinSize = 476;
            this.splitContainer1.Size = new System.Drawing.Size(1157, 590);
            this.splitContainer1.SplitterDistance = 598;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panelPhoto);
            this.splitContainer2.Panel1MinSize = 265;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panelPhotoDetail);
            this.splitContainer2.Panel2MinSize = 100;
            this.splitContainer2.Size = new System.Drawing.Size(598, 590);
            this.splitContainer2.SplitterDistance = 473;
            this.splitContainer2.TabIndex = 0;
            // 
            // panelPhoto
            // 
            this.panelPhoto.AutoScroll = true;
            this.panelPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPhoto.Controls.Add(this.panelPhotoList);
            this.panelPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPhoto.Location = new System.Drawing.Point(0, 0);
            this.panelPhoto.Name = "panelPhoto";
            this.panelPhoto.Size = new System.Drawing.Size(598, 473);
            this.panelPhoto.TabIndex = 3;
            // 
            // panelPhotoList
            // 
            this.panelPhotoList.AutoScroll = true;
            this.panelPhotoList.Controls.Add(this.buttonClearSortorder);
            this.panelPhotoList.Controls.Add(this.comboBoxSortOrder);
            this.panelPhotoList.Controls.Add(this.labelSortOrder);
            this.panelPhotoList.Controls.Add(this.buttonPhotoFilterRelease);
            this.panelPhotoList.Controls.Add(this.groupBoxCover);
            this.panelPhotoList.Controls.Add(this.labelForm);
            this.panelPhotoList.Controls.Add(this.comboBoxLayoutType);
            this.panelPhotoList.Controls.Add(this.buttonEnvSetting);
            this.panelPhotoList.Controls.Add(this.labelMove);
            this.panelPhotoList.Controls.Add(this.groupBoxPage);
            this.panelPhotoList.Controls.Add(this.buttonUnSelectAll);
            this.panelPhotoList.Controls.Add(this.buttonSelectAll);
            this.panelPhotoList.Controls.Add(this.textBoxPhotoFilter);
            this.panelPhotoList.Controls.Add(this.buttonPhotoFilter);
            this.panelPhotoList.Controls.Add(this.buttonFrontPhoto);
            this.panelPhotoList.Controls.Add(this.buttonBackPhoto);
            this.panelPhotoList.Controls.Add(this.listViewPhoto);
            this.panelPhotoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPhotoList.Location = new System.Drawing.Point(0, 0);
            this.panelPhotoList.Name = "panelPhotoList";
            this.panelPhotoList.Size = new System.Drawing.Size(596, 471);
            this.panelPhotoList.TabIndex = 0;
            // 
            // buttonClearSortorder
            // 
            this.buttonClearSortorder.Location = new System.Drawing.Point(342, 137);
            this.buttonClearSortorder.Name = "buttonClearSortorder";
            this.buttonClearSortorder.Size = new System.Drawing.Size(108, 23);
            this.buttonClearSortorder.TabIndex = 17;
            this.buttonClearSortorder.Text = "Clear sort order";
            this.buttonClearSortorder.UseVisualStyleBackColor = true;
            this.buttonClearSortorder.Click += new System.EventHandler(this.buttonClearSortorder_Click);
            // 
            // comboBoxSortOrder
            // 
            this.comboBoxSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSortOrder.FormattingEnabled = true;
            this.comboBoxSortOrder.Location = new System.Drawing.Point(80, 140);
            this.comboBoxSortOrder.Name = "comboBoxSortOrder";
            this.comboBoxSortOrder.Size = new System.Drawing.Size(250, 20);
            this.comboBoxSortOrder.TabIndex = 16;
            this.comboBoxSortOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortOrder_SelectedIndexChanged);
            // 
            // labelSortOrder
            // 
            this.labelSortOrder.AutoSize = true;
            this.labelSortOrder.Location = new System.Drawing.Point(7, 145);
            this.labelSortOrder.Name = "labelSortOrder";
            this.labelSortOrder.Size = new System.Drawing.Size(39, 12);
            this.labelSortOrder.TabIndex = 15;
            this.labelSortOrder.Text = "並び順";
            // 
            // buttonPhotoFilterRelease
            // 
            this.buttonPhotoFilterRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPhotoFilterRelease.Location = new System.Drawing.Point(504, 79);
            this.buttonPhotoFilterRelease.Name = "buttonPhotoFilterRelease";
            this.buttonPhotoFilterRelease.Size = new System.Drawing.Size(86, 23);
            this.buttonPhotoFilterRelease.TabIndex = 8;
            this.buttonPhotoFilterRelease.Text = "絞り込み解除";
            this.buttonPhotoFilterRelease.UseVisualStyleBackColor = true;
            this.buttonPhotoFilterRelease.Click += new System.EventHandler(this.buttonPhotoFilterRelease_Click);
            // 
            // groupBoxCover
            // 
            this.groupBoxCover.Controls.Add(this.radioButtonWithputCover);
            this.groupBoxCover.Controls.Add(this.radioButtonWithCover);
            this.groupBoxCover.Location = new System.Drawing.Point(274, 3);
            this.groupBoxCover.Name = "groupBoxCover";
            this.groupBoxCover.Size = new System.Drawing.Size(156, 36);
            this.groupBoxCover.TabIndex = 2;
            this.groupBoxCover.TabStop = false;
            this.groupBoxCover.Visible = false;
            // 
            // radioButtonWithputCover
            // 
            this.radioButtonWithputCover.AutoSize = true;
            this.radioButtonWithputCover.Location = new System.Drawing.Point(77, 12);
            this.radioButtonWithputCover.Name = "radioButtonWithputCover";
            this.radioButtonWithputCover.Size = new System.Drawing.Size(66, 16);
            this.radioButtonWithputCover.TabIndex = 1;
            this.radioButtonWithputCover.Text = "表紙なし";
            this.radioButtonWithputCover.UseVisualStyleBackColor = true;
            this.radioButtonWithputCover.CheckedChanged += new System.EventHandler(this.radioButtonWithputCover_CheckedChanged);
            // 
            // radioButtonWithCover
            // 
            this.radioButtonWithCover.AutoSize = true;
            this.radioButtonWithCover.Checked = true;
            this.radioButtonWithCover.Location = new System.Drawing.Point(6, 12);
            this.radioButtonWithCover.Name = "radioButtonWithCover";
            this.radioButtonWithCover.Size = new System.Drawing.Size(65, 16);
            this.radioButtonWithCover.TabIndex = 0;
            this.radioButtonWithCover.TabStop = true;
            this.radioButtonWithCover.Text = "表紙あり";
            this.radioButtonWithCover.UseVisualStyleBackColor = true;
            this.radioButtonWithCover.CheckedChanged += new System.EventHandler(this.radioButtonWithCover_CheckedChanged);
            // 
            // labelForm
            // 
            this.labelForm.AutoSize = true;
            this.labelForm.Location = new System.Drawing.Point(5, 17);
            this.labelForm.Name = "labelForm";
            this.labelForm.Size = new System.Drawing.Size(83, 12);
            this.labelForm.TabIndex = 0;
            this.labelForm.Text = "報告書フォーム：";
            // 
            // comboBoxLayoutType
            // 
            this.comboBoxLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayoutType.FormattingEnabled = true;
            this.comboBoxLayoutType.Location = new System.Drawing.Point(94, 14);
            this.comboBoxLayoutType.Name = "comboBoxLayoutType";
            this.comboBoxLayoutType.Size = new System.Drawing.Size(174, 20);
            this.comboBoxLayoutType.TabIndex = 1;
            this.comboBoxLayoutType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLayoutType_SelectionChangeCommitted);
            // 
            // buttonEnvSetting
            // 
            this.buttonEnvSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEnvSetting.Location = new System.Drawing.Point(458, 12);
            this.buttonEnvSetting.Name = "buttonEnvSetting";
            this.buttonEnvSetting.Size = new System.Drawing.Size(132, 23);
            this.buttonEnvSetting.TabIndex = 3;
            this.buttonEnvSetting.Text = "環境設定";
            this.buttonEnvSetting.UseVisualStyleBackColor = true;
            this.buttonEnvSetting.Click += new System.EventHandler(this.buttonEnvSetting_Click);
            // 
            // labelMove
            // 
            this.labelMove.Location = new System.Drawing.Point(212, 113);
            this.labelMove.Name = "labelMove";
            this.labelMove.Size = new System.Drawing.Size(110, 18);
            this.labelMove.TabIndex = 11;
            this.labelMove.Text = "吹き出しの移動：";
            this.labelMove.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxPage
            // 
            this.groupBoxPage.Controls.Add(this.radioButton1SheetaPage);
            this.groupBoxPage.Controls.Add(this.radioButtonNewPage);
            this.groupBoxPage.Location = new System.Drawing.Point(7, 39);
            this.groupBoxPage.Name = "groupBoxPage";
            this.groupBoxPage.Size = new System.Drawing.Size(188, 36);
            this.groupBoxPage.TabIndex = 5;
            this.groupBoxPage.TabStop = false;
            this.groupBoxPage.Text = "ページ";
            // 
            // radioButton1SheetaPage
            // 
            this.radioButton1SheetaPage.AutoSize = true;
            this.radioButton1SheetaPage.Location = new System.Drawing.Point(81, 14);
            this.radioButton1SheetaPage.Name = "radioButton1SheetaPage";
            this.radioButton1SheetaPage.Size = new System.Drawing.Size(75, 16);
            this.radioButton1SheetaPage.TabIndex = 1;
            this.radioButton1SheetaPage.Text = "シート分割";
            this.radioButton1SheetaPage.UseVisualStyleBackColor = true;
            this.radioButton1SheetaPage.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButtonNewPage
            // 
            this.radioButtonNewPage.AutoSize = true;
            this.radioButtonNewPage.Checked = true;
            this.radioButtonNewPage.Location = new System.Drawing.Point(6, 14);
            this.radioButtonNewPage.Name = "radioButtonNewPage";
            this.radioButtonNewPage.Size = new System.Drawing.Size(59, 16);
            this.radioButtonNewPage.TabIndex = 0;
            this.radioButtonNewPage.TabStop = true;
            this.radioButtonNewPage.Text = "１シート";
            this.radioButtonNewPage.UseVisualStyleBackColor = true;
            this.radioButtonNewPage.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // buttonUnSelectAll
            // 
            this.buttonUnSelectAll.Location = new System.Drawing.Point(99, 108);
            this.buttonUnSelectAll.Name = "buttonUnSelectAll";
            this.buttonUnSelectAll.Size = new System.Drawing.Size(86, 23);
            this.buttonUnSelectAll.TabIndex = 10;
            this.buttonUnSelectAll.Text = "全て解除";
            this.buttonUnSelectAll.UseVisualStyleBackColor = true;
            this.buttonUnSelectAll.Click += new System.EventHandler(this.buttonUnSelectAll_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Location = new System.Drawing.Point(7, 108);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(86, 23);
            this.buttonSelectAll.TabIndex = 9;
            this.buttonSelectAll.Text = "全て選択";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // textBoxPhotoFilter
            // 
            this.textBoxPhotoFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPhotoFilter.Location = new System.Drawing.Point(99, 81);
            this.textBoxPhotoFilter.Name = "textBoxPhotoFilter";
            this.textBoxPhotoFilter.ReadOnly = true;
            this.textBoxPhotoFilter.Size = new System.Drawing.Size(399, 19);
            this.textBoxPhotoFilter.TabIndex = 7;
            // 
            // buttonPhotoFilter
            // 
            this.buttonPhotoFilter.Location = new System.Drawing.Point(7, 79);
            this.buttonPhotoFilter.Name = "buttonPhotoFilter";
            this.buttonPhotoFilter.Size = new System.Drawing.Size(86, 23);
            this.buttonPhotoFilter.TabIndex = 6;
            this.buttonPhotoFilter.Text = "絞り込み";
            this.buttonPhotoFilter.UseVisualStyleBackColor = true;
            this.buttonPhotoFilter.Click += new System.EventHandler(this.buttonPhotoFilter_Click);
            // 
            // buttonFrontPhoto
            // 
            this.buttonFrontPhoto.Location = new System.Drawing.Point(386, 108);
            this.buttonFrontPhoto.Name = "buttonFrontPhoto";
            this.buttonFrontPhoto.Size = new System.Drawing.Size(59, 23);
            this.buttonFrontPhoto.TabIndex = 13;
            this.buttonFrontPhoto.Text = "＞";
            this.toolTip1.SetToolTip(this.buttonFrontPhoto, "写真を前へ移動");
            this.buttonFrontPhoto.UseVisualStyleBackColor = true;
            this.buttonFrontPhoto.Click += new System.EventHandler(this.buttonFrontPhoto_Click);
            // 
            // buttonBackPhoto
            // 
            this.buttonBackPhoto.Location = new System.Drawing.Point(321, 108);
            this.buttonBackPhoto.Name = "buttonBackPhoto";
            this.buttonBackPhoto.Size = new System.Drawing.Size(59, 23);
            this.buttonBackPhoto.TabIndex = 12;
            this.buttonBackPhoto.Text = "＜";
            this.toolTip1.SetToolTip(this.buttonBackPhoto, "写真を後ろへ移動");
            this.buttonBackPhoto.UseVisualStyleBackColor = true;
            this.buttonBackPhoto.Click += new System.EventHandler(this.buttonBackPhoto_Click);
            // 
            // listViewPhoto
            // 
            this.listViewPhoto.AllowDrop = true;
            this.listViewPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewPhoto.CheckBoxes = true;
            this.listViewPhoto.Location = new System.Drawing.Point(7, 166);
            this.listViewPhoto.MinimumSize = new System.Drawing.Size(25, 25);
            this.listViewPhoto.MultiSelect = false;
            this.listViewPhoto.Name = "listViewPhoto";
            this.listViewPhoto.Size = new System.Drawing.Size(583, 300);
            this.listViewPhoto.TabIndex = 14;
            this.listViewPhoto.UseCompatibleStateImageBehavior = false;
            this.listViewPhoto.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewPhoto_ItemCheck);
            this.listViewPhoto.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPhoto_ItemDrag);
            this.listViewPhoto.SelectedIndexChanged += new System.EventHandler(this.listViewPhoto_SelectedIndexChanged);
            this.listViewPhoto.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewPhoto_DragDrop);
            this.listViewPhoto.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewPhoto_DragEnter);
            this.listViewPhoto.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewPhoto_DragOver);
            this.listViewPhoto.DragLeave += new System.EventHandler(this.listViewPhoto_DragLeave);
            this.listViewPhoto.DoubleClick += new System.EventHandler(this.listViewPhoto_DoubleClick);
            this.listViewPhoto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewPhoto_MouseDown);
            // 
            // panelPhotoDetail
            // 
            this.panelPhotoDetail.AutoScroll = true;
            this.panelPhotoDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPhotoDetail.Controls.Add(this.panelPhotoInfo);
            this.panelPhotoDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPhotoDetail.Location = new System.Drawing.Point(0, 0);
            this.panelPhotoDetail.Name = "panelPhotoDetail";
            this.panelPhotoDetail.Size = new System.Drawing.Size(598, 113);
            this.panelPhotoDetail.TabIndex = 2;
            // 
            // panelPhotoInfo
            // 
            this.panelPhotoInfo.AutoScroll = true;
            this.panelPhotoInfo.Controls.Add(this.labelDataInfo);
            this.panelPhotoInfo.Controls.Add(this.listViewPhotoDetail);
            this.panelPhotoInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPhotoInfo.Location = new System.Drawing.Point(0, 0);
            this.panelPhotoInfo.Name = "panelPhotoInfo";
            this.panelPhotoInfo.Size = new System.Drawing.Size(596, 111);
            this.panelPhotoInfo.TabIndex = 0;
            // 
            // labelDataInfo
            // 
            this.labelDataInfo.AutoSize = true;
            this.labelDataInfo.Location = new System.Drawing.Point(5, 11);
            this.labelDataInfo.Name = "labelDataInfo";
            this.labelDataInfo.Size = new System.Drawing.Size(71, 12);
            this.labelDataInfo.TabIndex = 0;
            this.labelDataInfo.Text = "吹き出し情報";
            // 
            // listViewPhotoDetail
            // 
            this.listViewPhotoDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewPhotoDetail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnPhotographer,
            this.columnShotDate,
            this.columnTitle,
            this.columnComment,
            this.columnPinNo,
            this.columnPhotoNo});
            this.listViewPhotoDetail.FullRowSelect = true;
            this.listViewPhotoDetail.Location = new System.Drawing.Point(7, 26);
            this.listViewPhotoDetail.MultiSelect = false;
            this.listViewPhotoDetail.Name = "listViewPhotoDetail";
            this.listViewPhotoDetail.Size = new System.Drawing.Size(583, 76);
            this.listViewPhotoDetail.TabIndex = 1;
            this.listViewPhotoDetail.UseCompatibleStateImageBehavior = false;
            this.listViewPhotoDetail.View = System.Windows.Forms.View.Details;
            // 
            // columnPhotographer
            // 
            this.columnPhotographer.Text = "作成者";
            this.columnPhotographer.Width = 80;
            // 
            // columnShotDate
            // 
            this.columnShotDate.Text = "作成日";
            this.columnShotDate.Width = 120;
            // 
            // columnTitle
            // 
            this.columnTitle.Text = "タイトル";
            this.columnTitle.Width = 169;
            // 
            // columnComment
            // 
            this.columnComment.Text = "コメント";
            this.columnComment.Width = 120;
            // 
            // columnPinNo
            // 
            this.columnPinNo.Text = "ピン名";
            // 
            // columnPhotoNo
            // 
            this.columnPhotoNo.Text = "写真番号";
            // 
            // panelPreview
            // 
            this.panelPreview.AutoScroll = true;
            this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPreview.Controls.Add(this.buttonLastPage);
            this.panelPreview.Controls.Add(this.buttonFirstPage);
            this.panelPreview.Controls.Add(this.buttonNextPage);
            this.panelPreview.Controls.Add(this.buttonPrevPage);
            this.panelPreview.Controls.Add(this.labelPages);
            this.panelPreview.Controls.Add(this.comboBoxPage);
            this.panelPreview.Controls.Add(this.panelViewMode);
            this.panelPreview.Controls.Add(this.buttonUpdatePreview);
            this.panelPreview.Controls.Add(this.buttonSave);
            this.panelPreview.Controls.Add(this.buttonClose);
            this.panelPreview.Controls.Add(this.panelLayout);
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(0, 0);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(555, 590);
            this.panelPreview.TabIndex = 0;
            // 
            // buttonLastPage
            // 
            this.buttonLastPage.Location = new System.Drawing.Point(144, 12);
            this.buttonLastPage.Name = "buttonLastPage";
            this.buttonLastPage.Size = new System.Drawing.Size(39, 23);
            this.buttonLastPage.TabIndex = 3;
            this.buttonLastPage.Text = "＞|";
            this.toolTip1.SetToolTip(this.buttonLastPage, "最終ページを表示");
            this.buttonLastPage.UseVisualStyleBackColor = true;
            this.buttonLastPage.Click += new System.EventHandler(this.buttonLastPage_Click);
            // 
            // buttonFirstPage
            // 
            this.buttonFirstPage.Location = new System.Drawing.Point(9, 12);
            this.buttonFirstPage.Name = "buttonFirstPage";
            this.buttonFirstPage.Size = new System.Drawing.Size(39, 23);
            this.buttonFirstPage.TabIndex = 0;
            this.buttonFirstPage.Text = "|＜";
            this.toolTip1.SetToolTip(this.buttonFirstPage, "先頭ページを表示");
            this.buttonFirstPage.UseVisualStyleBackColor = true;
            this.buttonFirstPage.Click += new System.EventHandler(this.buttonFirstPage_Click);
            // 
            // buttonNextPage
            // 
            this.buttonNextPage.Location = new System.Drawing.Point(99, 12);
            this.buttonNextPage.Name = "buttonNextPage";
            this.buttonNextPage.Size = new System.Drawing.Size(39, 23);
            this.buttonNextPage.TabIndex = 2;
            this.buttonNextPage.Text = "＞";
            this.toolTip1.SetToolTip(this.buttonNextPage, "次ページを表示");
            this.buttonNextPage.UseVisualStyleBackColor = true;
            this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click);
            // 
            // buttonPrevPage
            // 
            this.buttonPrevPage.Location = new System.Drawing.Point(54, 12);
            this.buttonPrevPage.Name = "buttonPrevPage";
            this.buttonPrevPage.Size = new System.Drawing.Size(39, 23);
            this.buttonPrevPage.TabIndex = 1;
            this.buttonPrevPage.Text = "＜";
            this.toolTip1.SetToolTip(this.buttonPrevPage, "前ページを表示");
            this.buttonPrevPage.UseVisualStyleBackColor = true;
            this.buttonPrevPage.Click += new System.EventHandler(this.buttonPrevPage_Click);
            // 
            // labelPages
            // 
            this.labelPages.AutoSize = true;
            this.labelPages.Location = new System.Drawing.Point(243, 22);
            this.labelPages.Name = "labelPages";
            this.labelPages.Size = new System.Drawing.Size(53, 12);
            this.labelPages.TabIndex = 5;
            this.labelPages.Text = "/99ページ";
            // 
            // comboBoxPage
            // 
            this.comboBoxPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPage.FormattingEnabled = true;
            this.comboBoxPage.Location = new System.Drawing.Point(189, 14);
            this.comboBoxPage.Name = "comboBoxPage";
            this.comboBoxPage.Size = new System.Drawing.Size(48, 20);
            this.comboBoxPage.TabIndex = 4;
            this.comboBoxPage.SelectedValueChanged += new System.EventHandler(this.comboBoxPage_SelectedValueChanged);
            // 
            // panelViewMode
            // 
            this.panelViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelViewMode.Controls.Add(this.radioButtonPrintLayout);
            this.panelViewMode.Controls.Add(this.radioButtonScreenFit);
            this.panelViewMode.Location = new System.Drawing.Point(354, 12);
            this.panelViewMode.Name = "panelViewMode";
            this.panelViewMode.Size = new System.Drawing.Size(197, 27);
            this.panelViewMode.TabIndex = 10;
            // 
            // radioButtonPrintLayout
            // 
            this.radioButtonPrintLayout.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonPrintLayout.Location = new System.Drawing.Point(108, 3);
            this.radioButtonPrintLayout.Name = "radioButtonPrintLayout";
            this.radioButtonPrintLayout.Size = new System.Drawing.Size(84, 23);
            this.radioButtonPrintLayout.TabIndex = 1;
            this.radioButtonPrintLayout.Text = "印刷レイアウト";
            this.radioButtonPrintLayout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonPrintLayout.UseVisualStyleBackColor = true;
            this.radioButtonPrintLayout.CheckedChanged += new System.EventHandler(this.radioButtonPrintLayout_CheckedChanged);
            // 
            // radioButtonScreenFit
            // 
            this.radioButtonScreenFit.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonScreenFit.Location = new System.Drawing.Point(2, 2);
            this.radioButtonScreenFit.Name = "radioButtonScreenFit";
            this.radioButtonScreenFit.Size = new System.Drawing.Size(102, 23);
            this.radioButtonScreenFit.TabIndex = 0;
            this.radioButtonScreenFit.Text = "画面にフィット";
            this.radioButtonScreenFit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonScreenFit.UseVisualStyleBackColor = true;
            this.radioButtonScreenFit.CheckedChanged += new System.EventHandler(this.radioButtonScreenFit_CheckedChanged);
            // 
            // buttonUpdatePreview
            // 
            this.buttonUpdatePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpdatePreview.BackColor = System.Drawing.SystemColors.Control;
            this.buttonUpdatePreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonUpdatePreview.Location = new System.Drawing.Point(356, 45);
            this.buttonUpdatePreview.Name = "buttonUpdatePreview";
            this.buttonUpdatePreview.Size = new System.Drawing.Size(100, 23);
            this.buttonUpdatePreview.TabIndex = 7;
            this.buttonUpdatePreview.Text = "プレビュー更新";
            this.buttonUpdatePreview.UseVisualStyleBackColor = true;
            this.buttonUpdatePreview.Click += new System.EventHandler(this.buttonUpdatePreview_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(462, 45);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(84, 23);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "報告書保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(469, 557);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // panelLayout
            // 
            this.panelLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLayout.AutoScroll = true;
            this.panelLayout.Controls.Add(this.pictureBoxLayout);
            this.panelLayout.Location = new System.Drawing.Point(9, 74);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(535, 477);
            this.panelLayout.TabIndex = 6;
            this.panelLayout.MouseEnter += new System.EventHandler(this.panelLayout_MouseEnter);
            // 
            // pictureBoxLayout
            // 
            this.pictureBoxLayout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLayout.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLayout.Name = "pictureBoxLayout";
            this.pictureBoxLayout.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxLayout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLayout.TabIndex = 0;
            this.pictureBoxLayout.TabStop = false;
            this.pictureBoxLayout.MouseEnter += new System.EventHandler(this.pictureBoxLayout_MouseEnter);
            // 
            // ReportOutputBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(1045, 590);
            this.ClientSize = new System.Drawing.Size(1174, 569);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ReportOutputBook";
            this.Text = "報告書出力";
            this.contextMenuStripJpegThumb.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panelPhoto.ResumeLayout(false);
            this.panelPhotoList.ResumeLayout(false);
            this.panelPhotoList.PerformLayout();
            this.groupBoxCover.ResumeLayout(false);
            this.groupBoxCover.PerformLayout();
            this.groupBoxPage.ResumeLayout(false);
            this.groupBoxPage.PerformLayout();
            this.panelPhotoDetail.ResumeLayout(false);
            this.panelPhotoInfo.ResumeLayout(false);
            this.panelPhotoInfo.PerformLayout();
            this.panelPreview.ResumeLayout(false);
            this.panelPreview.PerformLayout();
            this.panelViewMode.ResumeLayout(false);
            this.panelLayout.ResumeLayout(false);
            this.panelLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayout)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region フィールドのプロパティ

        /// <summary>
        /// モデル
        /// </summary>
        public ReportOutputBookModel model { get; set; }

        /// <summary>
        /// 吹き出しリスト,ダブルクリック中
        /// </summary>
        protected bool PhotoDoubleClick { get; set; }
        /// <summary>
        /// 吹き出しリスト,ドロップ位置
        /// </summary>
        protected int PhotoDropIndex { get; set; }

        /// <summary>
        /// Owns the context menu and tooltip created with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Button buttonUpdatePreview;
        protected System.Windows.Forms.Button buttonSave;
        protected System.Windows.Forms.Button buttonClose;
        protected System.Windows.Forms.Button buttonNextPage;
        protected System.Windows.Forms.Button buttonPrevPage;
        /// <summary>
        /// Bound to model.photoAlbumImageTable with PageNo as display and value; values are page
        /// numbers as strings.
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxPage;
        protected System.Windows.Forms.ContextMenuStrip contextMenuStripJpegThumb;
        protected System.Windows.Forms.Button buttonFirstPage;
        protected System.Windows.Forms.Button buttonLastPage;
        protected System.Windows.Forms.ColumnHeader columnPhotographer;
        protected System.Windows.Forms.ColumnHeader columnShotDate;
        protected System.Windows.Forms.ColumnHeader columnTitle;
        protected System.Windows.Forms.ColumnHeader columnComment;
        protected System.Windows.Forms.ColumnHeader columnPinNo;
        protected System.Windows.Forms.ColumnHeader columnPhotoNo;
        protected System.Windows.Forms.Label labelDataInfo;
        protected System.Windows.Forms.Label labelForm;
        /// <summary>
        /// Bound to the format table; its value is the layout name.
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxLayoutType;
        protected System.Windows.Forms.Button buttonEnvSetting;
        protected System.Windows.Forms.Button buttonUnSelectAll;
        protected System.Windows.Forms.Button buttonSelectAll;
        protected System.Windows.Forms.Button buttonPhotoFilterRelease;
        protected System.Windows.Forms.Button buttonPhotoFilter;
        protected System.Windows.Forms.Button buttonFrontPhoto;
        protected System.Windows.Forms.Button buttonBackPhoto;
        protected System.Windows.Forms.Label labelMove;
        protected System.Windows.Forms.SplitContainer splitContainer1;
        protected System.Windows.Forms.SplitContainer splitContainer2;
        protected System.Windows.Forms.Panel panelPhotoDetail;
        protected System.Windows.Forms.Panel panelPreview;
        protected System.Windows.Forms.Label labelPages;
        protected System.Windows.Forms.Panel panelLayout;
        protected System.Windows.Forms.PictureBox pictureBoxLayout;
        protected System.Windows.Forms.ToolStripMenuItem MenuShowJpage;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripMenuItem 全て選択ToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem 全てチェック解除EToolStripMenuItem;
        protected System.Windows.Forms.Panel panelViewMode;
        protected System.Windows.Forms.RadioButton radioButtonPrintLayout;
        protected System.Windows.Forms.RadioButton radioButtonScreenFit;
        protected System.Windows.Forms.ToolTip toolTip1;
        protected System.Windows.Forms.Panel panelPhotoInfo;
        protected System.Windows.Forms.ListView listViewPhotoDetail;
        protected System.Windows.Forms.Panel panelPhoto;
        protected System.Windows.Forms.Panel panelPhotoList;
        protected System.Windows.Forms.TextBox textBoxPhotoFilter;
        /// <summary>
        /// Thumbnail list; each item's Tag is a row of model.photoTable and its order is the report
        /// order.
        /// </summary>
        protected System.Windows.Forms.ListView listViewPhoto;
        /// <summary>
        /// Hidden at start-up and hidden again after OnShown re-shows all controls.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxCover;
        private System.Windows.Forms.RadioButton radioButtonWithputCover;
        private System.Windows.Forms.RadioButton radioButtonWithCover;
        private System.Windows.Forms.GroupBox groupBoxPage;
        private System.Windows.Forms.RadioButton radioButton1SheetaPage;
        /// <summary>
        /// Checked selects MakeReportNewPage; otherwise MakeReport1Sheet1Page builds the report.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonNewPage;
        private System.Windows.Forms.Label labelSortOrder;
        /// <summary>
        /// Its selection is reset to -1 whenever the list is reordered by hand or the sort is
        /// cleared.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSortOrder;
        private System.Windows.Forms.Button buttonClearSortorder;

        #endregion フィールドのプロパティ

    }
}
