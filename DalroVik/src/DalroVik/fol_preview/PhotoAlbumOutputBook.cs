/*
 * Drives the form that turns the photos of the open drawing into an Excel photo album, and also
 * previews that album and saves it. OnShown loads users and album formats, fills the checkable
 * photo list from the model, builds the album object and renders a first preview; the rendered
 * pages then flow through comboBoxPage into the picture box. The list's order and check marks are
 * the shared state. PhotoAlbumSetting copies them into the album object, and CretaPreviewImage and
 * FileSave then each write a temporary xlsx with it. Most edits only turn the preview button blue,
 * and UpdatePreview later resets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace DalroVik.fol_preview {
	/////////////////////////////////////////////////////////////////////////
	// 写真帳出力
	/////////////////////////////////////////////////////////////////////////
	public partial class PhotoAlbumOutputBook : Form {
		/// <summary>
		/// Filter conditions read by PhotoFilter while the list is built. buttonPhotoFilter_Click
		/// hands this same instance to the filter dialog, so whatever the dialog changes is what
		/// the next SetlistViewPhoto applies.
		/// </summary>
		protected PhotoAlbumPhotoFilterData filter = new PhotoAlbumPhotoFilterData();

		/// <summary>
		/// Comparer that stays installed on listViewPhoto between sorts.
		/// comboBoxSortOrder_SelectedIndexChanged swaps it out only for a single Sort call and puts
		/// it back in its finally block.
		/// </summary>
		public IndexSortComparer photoListViewDefaultSorter;  // ListViewItemの既定の並び順
		/// <summary>
		/// Comparer configured by the sort-order combo box, using a key of date, author or pin
		/// together with a direction.
		/// </summary>
		public PhotoListViewItemComparer photoListViewItemSorter; // ListViewItemのソート用

		/// <summary>
		/// 写真帳出力用のモデル
		/// </summary>
		public PhotoAlbumOutputBookModel model { get; set; }

		/// <summary>
		/// Runs InitializeComponent first because every later line touches designer-created
		/// controls. It then hooks the extra handlers, picks the drawing mode radio and replaces
		/// all designer text with resource strings.
		/// </summary>
		public PhotoAlbumOutputBook() {
			InitializeComponent();

			// This wheel handler turns pages only in screen-fit mode; see panelPreview_MouseWheel.
			splitContainer2.Panel2.MouseWheel += new
				System.Windows.Forms.MouseEventHandler(this.panelPreview_MouseWheel);
			// Clicks on the preview image, its scroll panel and the page label all go to
			// panelPreview_Click, which moves focus onto buttonPrevPage.
			pictureBoxLayout.Click += new System.EventHandler(this.panelPreview_Click);
			panelLayout.Click += new System.EventHandler(this.panelPreview_Click);
			labelPages.Click += new System.EventHandler(this.panelPreview_Click);
			// Checks the selection each time the menu opens, so the image item is never enabled
			// with nothing selected.
			contextMenuStripJpegThumb.Opening += new CancelEventHandler(contextMenuStripJpegThumb_Opening);

			// Setting Checked here fires the CheckedChanged handler, which turns the preview
			// button blue during construction. UpdatePreview at the end of OnShown sets it back.
			if (PdfViewData.Instance.PhotoDispMode == PhotoMode.PhotoAndDrawing) {
				radioButtonPhotoAndDrawing.Checked = true;
			} else {
				radioButtonPhoto.Checked = true;
			}

			// Each of the following lines overwrites the fixed Japanese designer text with a
			// localized resource string. The mnemonic suffixes such as "(&D)" are appended by hand
			// because the resources omit them.
			this.MenuShowJpage.Text = Properties.Resources.imagePrint + "(&D)"; // 'ボタンテキスト：「画像の表示(&D)」をセット
			this.全て選択ToolStripMenuItem.Text = Properties.Resources.allChoice + "(&A)"; // ボタンテキスト：「全て選択(&A)」をセット
			this.全てチェック解除EToolStripMenuItem.Text = Properties.Resources.allRelease + "(&E)"; // ボタンテキスト：「全て解除(&E)」をセット
			radioButtonPhotoAndDrawing.Text = Properties.Resources.photoAddition; // 'ボタンテキスト：「写真＋加筆」をセット
			radioButtonPhoto.Text = Properties.Resources.photo1; // ボタンテキスト：「写真」をセット
			buttonPhotoFilterRelease.Text = Properties.Resources.refineClear; // ボタンテキスト：「絞り込み解除」をセット
			radioButtonWithputCover.Text = Properties.Resources.noCover; // ' ボタンテキスト：「表紙なし」をセット
			radioButtonWithCover.Text = Properties.Resources.withCover; // ' ボタンテキスト：「表紙あり」をセット
			labelForm.Text = Properties.Resources.photoBookForm + ": "; // ラベルテキスト：「写真帳フォーム：」をセット
			buttonEnvSetting.Text = Properties.Resources.environmentalSetting; // ' ボタンテキスト：「環境設定」をセット
			labelMove.Text = Properties.Resources.photoMove + ": "; // ' ラベルテキスト：「写真の移動」をセット
			groupBoxPage.Text = Properties.Resources.page1; // グループボックスの表示名に「ページ」をセット
			radioButton1SheetaPage.Text = Properties.Resources.splitSheet; // ボタンテキスト：「シート分割」をセット
			radioButtonNewPage.Text = Properties.Resources.oneSheet; // ボタンテキスト：「１シート」をセット
			buttonUnSelectAll.Text = Properties.Resources.allRelease; // ボタンテキスト：「全て解除」をセット
			buttonSelectAll.Text = Properties.Resources.allChoice; // ボタンテキスト：「全て選択」をセット
			buttonPhotoFilter.Text = Properties.Resources.photoRefine; // ボタンテキスト：「写真絞り込み」をセット
			buttonFrontPhoto.Text = Properties.Resources.symbol_GreaterThan; // ボタンテキスト：「＞』をセット
			toolTip1.SetToolTip(this.buttonFrontPhoto, Properties.Resources.photoMoveForward); // ツールチップ表示：「写真を前へ移動」
			buttonBackPhoto.Text = Properties.Resources.symbol_LessThan; // ボタンテキスト：「＜」をセット
			toolTip1.SetToolTip(this.buttonBackPhoto, Properties.Resources.photoMoveBackward); // ' ツールチップ表示：「写真を後ろへ移動」
			labelDataInfo.Text = Properties.Resources.photoInfo; // ラベルテキスト：「写真情報」をセット
			columnPhotographer.Text = Properties.Resources.Photographer; // カラムテキスト：「撮影者」をセット
			columnShotDate.Text = Properties.Resources.ShotDay; // カラムテキスト：「撮影日」をセット
			columnTitle.Text = Properties.Resources.Title; // ' カラムテキスト：「タイトル」をセット
			columnComment.Text = Properties.Resources.Comment; // ' カラムテキスト：「コメント」をセット
			columnPinNo.Text = Properties.Resources.pinName1; // ' カラムテキスト：「ピン名」をセット
			columnPhotoNo.Text = Properties.Resources.PhotoNumber; // ' カラムテキスト：「写真番号」をセット
			buttonSaveWithPhoto.Text = Properties.Resources.photoBookPictureSave; // ボタンテキスト：「写真帳と写真保存」をセット
			buttonLastPage.Text = Properties.Resources.symbol_GreaterThan + "|"; // ボタンテキスト：「＞|」をセット
			toolTip1.SetToolTip(this.buttonLastPage, Properties.Resources.displayFinalPage); // 'ツールチップ表示：「最終ページを表示」
			buttonFirstPage.Text = "|" + Properties.Resources.symbol_LessThan; // ボタンテキスト：「|＜」をセット
			toolTip1.SetToolTip(this.buttonFirstPage, Properties.Resources.firstPageDisplay); // ツールチップ表示：「先頭ページを表示」
			buttonNextPage.Text = Properties.Resources.symbol_GreaterThan; // ボタンテキスト：「＞」をセット
			toolTip1.SetToolTip(this.buttonNextPage, Properties.Resources.showNextPage); // ツールチップ表示：「次ページを表示」
			buttonPrevPage.Text = Properties.Resources.symbol_LessThan; // ボタンテキスト：「＜」をセット
			toolTip1.SetToolTip(this.buttonPrevPage, Properties.Resources.dispPreviousPage); // ツールチップ表示：「前ページを表示」
			labelPages.Text = "/99" + Properties.Resources.page1; // ラベルテキスト：表示名に「/99ページ」をセット
			radioButtonPrintLayout.Text = Properties.Resources.printLayout; // ボタンテキスト：「印刷レイアウト」をセット
			radioButtonScreenFit.Text = Properties.Resources.fitScreen; // ボタンテキスト：「画面にフィット」をセット
			buttonUpdatePreview.Text = Properties.Resources.previewUpdate; // ボタンテキスト：「プレビュー更新」 をセット
			buttonSave.Text = Properties.Resources.photoBookSave; // ボタンテキスト：「写真帳保存」をセット
			buttonClose.Text = Properties.Resources.windowClose; // ボタンテキスト：「閉じる」をセット
			this.Text = Properties.Resources.photoBookOutput; // タイトルバー空表示に「写真帳出力」をセット
			labelSortOrder.Text = Properties.Resources.msg_PhotoAlbumOutputBook_Label_Sort; // 「並び順」

			//----並び順
			//// コンボボックスの文言
			comboBoxSortOrder.Items.Clear();
			// The six entries are matched by display text, not by index, in
			// comboBoxSortOrder_SelectedIndexChanged. Renaming a resource string therefore has to
			// keep both places in step.
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_Date); // 【撮影日の昇順】
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_ID); // 【撮影者の昇順】
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName); // 【ピンの昇順】
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_Date_Desc); // 【撮影日の降順】
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_ID_Desc); // 【撮影者の降順】
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName_Desc); // 【ピンの降順】
			buttonClearSortorder.Text = Properties.Resources.button_ClearSortorder; // 「並び順を解除」

			// Both comparers are created once and reused for the form's lifetime. OnShown installs
			// the default one on the list view.
			this.photoListViewItemSorter = new PhotoListViewItemComparer(); // 自作フェリで用意しているソート方法
			this.photoListViewDefaultSorter = new IndexSortComparer();      // 既定の並び	
		}

		// 写真帳クリア用のコンテキストメニュー処理
		//
		// 引数:
		//	sender	sender
		//	e	イベント
		//
		//
		// 戻り値:
		//	なし
		//
		protected virtual void contextMenuStripJpegThumb_Opening(object sender, CancelEventArgs e) {
			// Only the "show image" item depends on a selection. The select-all and clear-all
			// items stay enabled even when the list is empty.
			MenuShowJpage.Enabled = listViewPhoto.SelectedItems.Count != 0;
		}
		/// <summary>
		/// プレビューのマウスホイール処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void panelPreview_MouseWheel(object sender, MouseEventArgs e) {

			// Converts the wheel delta into scroll lines. With a delta of 120 and 3 lines per
			// notch, val is 3 and PrevPage runs. A delta of -120 gives -3 and NextPage runs. Only
			// the sign matters, so one notch turns exactly one page.
			int val = e.Delta * SystemInformation.MouseWheelScrollLines / 120;

			// In print-layout mode the wheel is left alone, so the auto-scroll panel can scroll
			// the large page image instead.
			if (model.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT) {
				if (val > 0) {
					this.PrevPage();
				}
				if (val < 0) {
					this.NextPage();
				}
			}
		}
		/// <summary>
		/// プレビューのクリック処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void panelPreview_Click(object sender, EventArgs e) {
			// Moving focus to a button takes it away from panelLayout, which the MouseEnter
			// handlers focus in print-layout mode.
			buttonPrevPage.Focus();
		}
		/// <summary>
		/// 写真帳プレビューのちらつきを防止するため、選択できるコントロールのシェルを取得
		/// </summary>
		/// <param name="top">上部要素</param>
		/// <returns>選択できるコントロール</returns>
		protected virtual Control[] GetAllControls(Control top) {
			// Walks the tree depth-first and adds each parent before its children, so the result
			// holds every descendant of top but not top itself.
			ArrayList controls = new ArrayList();
			foreach (Control control in top.Controls) {
				controls.Add(control);
				controls.AddRange(GetAllControls(control));
			}
			return (Control[])controls.ToArray(typeof(Control));
		}
		/// <summary>
		/// 画面読み込み時の初期化
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e) {
			// Returning before base.OnLoad means the Load event is never raised in the designer.
			// The model is null there, so the lines below would fail.
			if (this.DesignMode) {
				return;
			}
			base.OnLoad(e);

			// Restricts the environment settings dialog, opened later from buttonEnvSetting_Click,
			// to the photo-album tab through this copied tab mode.
			model.tabMode = EnvSettingModel.TabMode.PhotoAlbumOnly;

			// These messages are the ones FileSave shows for success, failure and the restore
			// question.
			model.msgFinishSave = Properties.Resources.FinishSavePhotoAlbum;
			model.msgFailSave = Properties.Resources.err_FailSavePhotoAlbum;
			model.msgConfRestore = Properties.Resources.msg_ConfPhotoAlbumRestore;

			//編集者ID取改ざん検知メッセージ表示用フラグ初期化
			model.OutputTamperDetectionMessage = false;

			//画面の設定情報を読み込み
			ApplySettings();
		}
		protected override void OnShown(EventArgs e) {
			// プレビューのちらつく要因が２つほどあり、それを回避する。
			// 1.SelectedIndexChangedが発生して、ちらちら表示(BeginUpdateでちらつきは解消できるがイベントの発生は防げず、全部で５箇所発生)
			// 2..iniを読み込んでから表示すると再描画が走って、ちらちら表示
			// なので、コントロールをすべて非表示にしてからOnShowで表示する
			this.Cursor = Cursors.WaitCursor;

			// Collects the controls before hiding them, so that exactly the same set is shown
			// again after the try block, even if loading failed.
			Control[] controls = GetAllControls(this);
			try { // 上記に伴い、例外を補足しないと非表示のままになってしまう。
				// 表示倍率を設定
				if (ApplicationData.Instance.viewPhotoThumbnail != null) {
					// The list view's item spacing follows the thumbnail size plus a margin and
					// one text line. For example, 100×75 thumbnails with a 12-pixel font give a
					// spacing of 110 × 97.
					Size imageSize = ApplicationData.Instance.viewPhotoThumbnail.imageList.ImageSize;
					Font font = DefaultFont; // 現在のフォント
					WindowUtility.ListViewItem_SetSpacing(listViewPhoto, Convert.ToInt16(imageSize.Width + 10), Convert.ToInt16(imageSize.Height + font.Height + 10));
				}

				// Double buffering reduces the flicker of redraws while the two list views are
				// repopulated.
				ControlUtility.EnableDoubleBuffering(listViewPhoto);
				ControlUtility.EnableDoubleBuffering(listViewPhotoDetail);

				// Hiding everything suppresses the repeated redraws caused by the
				// SelectedIndexChanged storms and the settings load described above.
				foreach (Control control in controls) {
					control.Visible = false;
				}
				// Clears the designer placeholder "/99" until UpdatePreview writes the real page
				// count.
				this.labelPages.Text = "";

				// ListViewItemの並び順を設定
				this.listViewPhoto.ListViewItemSorter = this.photoListViewDefaultSorter;

				// Colour of the insertion mark drawn by listViewPhoto_DragOver.
				listViewPhoto.InsertionMark.Color = Color.Green;

				// 写真リスト用のＩＭＧＬＳＴ
				ImageList listViewPhotoThumbnail = new ImageList();
				// A 1×20 image list is used only to set the row height of the detail view. The
				// rows use image index 0 from it.
				listViewPhotoThumbnail.ImageSize = new Size(1, 20);
				listViewPhotoDetail.SmallImageList = listViewPhotoThumbnail;

				// No item is selected yet, so neither move button has a neighbour to move toward.
				buttonBackPhoto.Enabled = false; // 「＜」ボタン使用不可
				buttonFrontPhoto.Enabled = false; // 「＞」ボタン使用不可

				// Has to run before InitLayoutCombobox, which reads the same setting to choose the
				// initial layout.
				InitReportName();

				// The progress dialog covers only the user lookups below and is closed straight
				// after them.
				ProgressDialog pd = ProgressDialog.Instance;
				pd.Show(this);
				pd.Title = Properties.Resources.ApplicationTitle;
				pd.Message = Properties.Resources.DuringGetUserInfo;

				// Distinct account IDs of the authors of all non-deleted blocks. These are the
				// users whose names are fetched for display.
				List<string> getUserIdList = new List<string>();

				XmlDocument Document = new XmlDocument(); // ドキュメントオブジェクト作成
				Document.XmlResolver = null; // 外部エンティティを解決しない
				Document.Load(PdfViewData.Instance.XmlName); // XMLを読み込む
				// Reads the drawing's XML markup directly. Every mark/page/block element is
				// visited.
				foreach (XmlNode pageNode in Document.DocumentElement.SelectNodes("mark/page")) {
					foreach (XmlNode blockNode in pageNode.SelectNodes("block")) {
						// A block counts unless its deleteFlg attribute is exactly "1". A missing
						// attribute counts as not deleted.
						if ((blockNode.Attributes["deleteFlg"] == null) || (blockNode.Attributes["deleteFlg"].Value != "1")) {
							string author = blockNode.Attributes["author"].InnerText;
							// The Find check keeps the list free of duplicates. For example,
							// authors u1, u2, u1 yield [u1, u2].
							if (getUserIdList.Find(x => x == author) == null) {
								getUserIdList.Add(author);
							}
						}
					}
				}

				// The fetched users land in getUserList, which is used only here. The name lookups
				// later go through model.xmlUser, filled by the next call.
				List<TCWebAPI.TerioUser> getUserList = new List<TCWebAPI.TerioUser>();
				TCWebAPI.WebApi.IsApiResultError(Class_fuc._WebApi.GetUserByAccountId(getUserIdList, getUserList));

				// Fills model.xmlUser. UpdatePhotoDetail, the filter dialog and PhotoAlbumSetting
				// all read it to turn author IDs into names.
				Class_fuc._WebApi.GetUserLastSignIn(ApplicationData.Instance.SelectProjectID, this.model.xmlUser);

				pd.Close();

				// The filter dialog reads a clone of the section list, so the list is created here
				// if it is still empty.
				if (ApplicationData.Instance.CloneSectionList().Count == 0) {
					ApplicationData.Instance.CreateSectionList();
				}

				// Checking a radio fires its handler, which sets viewMode and calls UpdatePreview.
				// At this point no pages exist yet, and ChangeLayout's guards keep that harmless.
				if (model.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT) {
					radioButtonScreenFit.Checked = true;
				}
				if (model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW) {
					radioButtonPrintLayout.Checked = true;
				}

				// InitFormat signals an unusable format table by throwing. Setting DialogResult to
				// Abort closes the form when it was opened with ShowDialog.
				try {
					InitFormat();
				} catch (Exception ex) {
					// The return skips both re-showing the controls and UpdatePreview.
					this.DialogResult = DialogResult.Abort;
					return;
				}

				// The steps below depend on this order: the layout combo box must have a value
				// before SetPhotoAlbumObj, the photo data must exist before SetlistViewPhoto, and
				// the preview reads both the album object and the list.
				InitLayoutCombobox();

				InitTargetData();

				SetlistViewPhoto();

				SetPhotoAlbumObj();

				// Builds the first preview from the initial check marks. The controls are still
				// hidden here, so it causes no flicker.
				CretaPreviewImage();
			} catch (Exception ex) {
				Console.WriteLine(ex.Message);
			}
			// Reached after success or after any caught exception, but not after the Abort return
			// above.
			foreach (Control control in controls) {
				control.Visible = true;
			}

			groupBoxCover.Visible = false; //ver 1.7.0 表紙なしビュー

			// Binds the page combo box to the rendered pages and resets the preview button colour
			// that the radio changes had turned blue.
			UpdatePreview();

			this.Cursor = Cursors.Default;

			base.OnShown(e);
		}
		/// <summary>
		/// データ初期化
		/// </summary>
		protected virtual void InitTargetData() {
			// Registers a callback with ApplicationData so that when photo downloads finish,
			// UpdatelistViewPhoto refreshes the thumbnails.
			PhotoDLEndCallBack callBack = new PhotoDLEndCallBack(this.UpdatelistViewPhoto);
			ApplicationData.Instance.AddPhotoDLEndCallBack(callBack);

			// Builds model.photoTable and the image list. Passing false here and true in
			// ClearSortOrder is the only difference between the two calls shown.
			model.CreatePhotoData(false);
			string failSortReason = model.GetmsgFailSortRead();
			// A non-empty reason means reading the saved order failed. The user is warned, and the
			// photo data just created is still used.
			if (failSortReason != "") {
				MessageBox.Show(this, failSortReason,
					Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// 写真帳フォームのコンボボックスを初期化
		/// </summary>
		protected virtual void InitLayoutCombobox() {
			// Binds the combo box to the format table. Its value member is the LayoutType column.
			SetLayoutCombobox();

			// Selects the saved layout name. If no row has that name, SelectedValue stays null and
			// the check below falls back to the first row.
			comboBoxLayoutType.SelectedValue = Properties.Settings.Default.ReportSheetNameBook;
			// An empty format table would make index 0 throw, but InitFormat has already made sure
			// the table has rows.
			if (String.IsNullOrEmpty((string)comboBoxLayoutType.SelectedValue)) {
				comboBoxLayoutType.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// フォーム情報が無い場合、写真帳フォームの初期化を行う
		/// </summary>
		protected virtual void InitFormat() {
			// The table is loaded only once per process. Later openings of the form reuse its
			// rows.
			if (PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count == 0) {
				//初期化できない場合
				if (!InitPhotoAlbumFormat()) {
					// The message is only a marker. OnShown catches it and aborts the form.
					throw new Exception("Abort");
				}
			}
		}
		/// <summary>
		/// レポートシート欄の名前初期セット
		/// </summary>
		protected virtual void InitReportName() {
			// Seeds the saved layout name with the built-in form, so a fresh install has a layout
			// to select.
			if (String.IsNullOrEmpty(Properties.Settings.Default.ReportSheetNameBook)) {
				Properties.Settings.Default.ReportSheetNameBook = "標準フォーム１";
			}
		}
		/// <summary>
		/// 画面の設定情報を読み込み
		/// </summary>
		protected virtual void ApplySettings() {
			// The current location is kept so it can be put back if the saved bounds lie off
			// screen.
			Point position = this.Location;
			this.Bounds = Properties.Settings.Default.PhotoAlbumOutputBookBounds;
			// A saved distance that the current width and panel minimums can't hold makes
			// SplitContainer throw. The catch keeps the designer distance instead.
			try {
				splitContainer1.SplitterDistance = Properties.Settings.Default.PhotoAlbumOutputBookSplit1Distance;
			} catch {
			}
			// The form always opens in the normal state; any maximized or minimized state is
			// dropped.
			this.WindowState = FormWindowState.Normal;

			//画面外に出ている場合は元の位置に戻す
			if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds)) {
				// Used when the saved bounds don't touch the working area of the screen the form
				// is on, for example after a second monitor is removed.
				this.Location = position;
			}
		}
		/// <summary>
		/// プレビューを行う
		/// </summary>
		protected virtual void UpdatePreview() {
			// Rebinding the data source makes the combo box select a page, and its
			// SelectedValueChanged handler draws it. The explicit ChangeLayout below covers a page
			// value that didn't change.
			SetPageCombobox();
			// The Page resource is a format string that receives the page count, for example "/5"
			// followed by the page word.
			labelPages.Text = String.Format(Properties.Resources.Page, model.pageMax);
			ChangeLayout();
			ChangePreViewTextColor(false);
		}
		/// <summary>
		/// ページ一覧をコンボボックスにセットする
		/// </summary>
		protected virtual void SetPageCombobox() {
			// DisplayMember and ValueMember are set before DataSource so the first change event
			// already finds both members. ChangeLayout checks both before it reads anything.
			this.comboBoxPage.DisplayMember = "PageNo";
			this.comboBoxPage.ValueMember = "PageNo";
			this.comboBoxPage.DataSource = model.photoAlbumImageTable;
		}
		/// <summary>
		/// 前ページ表示
		/// </summary>
		protected virtual void PrevPage() {
			// The page column holds strings, so the value is parsed here and written back as a
			// string below. An int would not match any row.
			int nCboPageNo = Convert.ToInt32(comboBoxPage.SelectedValue);
			if (nCboPageNo > model.pageMin) {
				// Setting the value fires SelectedValueChanged, and ChangeLayout then redraws. At
				// pageMin nothing changes.
				comboBoxPage.SelectedValue = (nCboPageNo - 1).ToString();
			}
		}
		/// <summary>
		/// 次ページ表示
		/// </summary>
		protected virtual void NextPage() {
			// Mirrors PrevPage. On the last page the value stays and no redraw happens.
			int nCboPageNo = Convert.ToInt32(comboBoxPage.SelectedValue);
			if (nCboPageNo < model.pageMax) {
				comboBoxPage.SelectedValue = (nCboPageNo + 1).ToString();
			}
		}
		/// <summary>
		/// ページ数が変わった場合(コンボボックス）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void comboBoxPage_SelectedValueChanged(object sender, EventArgs e) {
			ChangeLayout();
		}
		/// <summary>
		/// ページ表示
		/// </summary>
		protected virtual void ChangeLayout() {
			//DataTable画像候補を画面にセット
			if ((!string.IsNullOrEmpty(comboBoxPage.DisplayMember)) &&
				(!string.IsNullOrEmpty(comboBoxPage.ValueMember)) &&
				(!string.IsNullOrEmpty((string)comboBoxPage.SelectedValue))) {
				// Rows.Find requires a primary key on the page table, keyed by the page number
				// string.
				DataRow row = ((DataTable)comboBoxPage.DataSource).Rows.Find((string)comboBoxPage.SelectedValue);
				if (row != null) {
					try {
						// Screen fit docks the image and zooms it to the panel. Print layout
						// undocks it so AutoSize can grow it to full size and the panel scrolls.
						if (model.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT) {
							pictureBoxLayout.Dock = DockStyle.Fill;
							pictureBoxLayout.SizeMode = PictureBoxSizeMode.Zoom;
						}
						if (model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW) {
							pictureBoxLayout.Dock = DockStyle.None; // AutoSizeが効くように代入しておく。
							pictureBoxLayout.SizeMode = PictureBoxSizeMode.AutoSize;
						}

						// Draws the stored page into a new 32-bit ARGB bitmap, so the picture box
						// holds its own copy rather than the table's bitmap.
						Image image = new Bitmap(((Bitmap)row["Image"]).Width, ((Bitmap)row["Image"]).Height, PixelFormat.Format32bppArgb);
						using (Graphics g = Graphics.FromImage(image)) {
							g.DrawImage((Image)row["Image"], 0, 0);
						}
						// 新しい画像をセット
						pictureBoxLayout.InitialImage = null;
						// The copy is drawn at its own pixel size. Any scaling comes only from the
						// SizeMode chosen above.
						pictureBoxLayout.Image = image;
					} catch (Exception ex) {
					}
				}
			}
			// Enables navigation from the current page. For example, with pages 1 to 5 and page 1
			// shown, first and previous are disabled while next and last stay enabled.
			if (comboBoxPage.SelectedValue != null) {
				//ボタン制御
				this.buttonFirstPage.Enabled = (Convert.ToInt32((string)comboBoxPage.SelectedValue) == model.pageMin) ? false : true;
				this.buttonPrevPage.Enabled = (Convert.ToInt32((string)comboBoxPage.SelectedValue) > model.pageMin) ? true : false;
				this.buttonNextPage.Enabled = (Convert.ToInt32((string)comboBoxPage.SelectedValue) < model.pageMax) ? true : false;
				this.buttonLastPage.Enabled = (Convert.ToInt32((string)comboBoxPage.SelectedValue) == model.pageMax) ? false : true;
			}
		}


		#region リストビュー
		/// <summary>
		/// 写真帳出力用の写真リストビューにセット
		/// </summary>
		protected virtual void SetlistViewPhoto() {
			// BeginUpdate/EndUpdate batch the clear and refill into a single redraw.
			this.listViewPhoto.BeginUpdate();
			this.listViewPhoto.Items.Clear(); // 一旦クリア
			try {
				// Visits every row of the photo table. Only the rows that pass the checks below
				// become items.
				for (int i = 0; i < model.photoTable.Rows.Count; i++) {
					BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)model.photoTable.Rows[i]["PhotoImage"];
					// Null photos, photos with the "SI" extension and photos rejected by the
					// current filter are skipped.
					if (photo != null && !photo.Extension.Equals("SI") && this.PhotoFilter(photo)) {
						ListViewItem item = this.listViewPhoto.Items.Add(photo.Title + " (" + photo.GetFlagNo() + ")");
						// The image index is the table row index i, not the item position. It
						// matches model.photoImageList only because that list is built in the same
						// row order, and it leaves gaps where rows were filtered out.
						item.ImageIndex = i;
						// The item starts with the check stored in the table. UpdateCheckState
						// writes that value back before each rebuild.
						item.Checked = (bool)model.photoTable.Rows[i]["Checked"];
						// The DataRow in Tag is how every later handler reaches the PhotoImage and
						// its UniqueKey.
						item.Tag = model.photoTable.Rows[i];
					}
				}
				// Assigned after filling. Items refer to images by index, so the same image list
				// serves every filtered view.
				this.listViewPhoto.LargeImageList = model.photoImageList; // 初回読み込み時にセット
			} catch (Exception e) {
			}
			this.listViewPhoto.EndUpdate();
		}
		/// <summary>
		/// 写真帳出力用の写真リストビューに描画
		/// </summary>
		protected virtual void UpdatelistViewPhoto() {
			// 画像DL完了時にModelも更新しておく
			model.UpdatePhotoDataPhoto();
			// Repaints the items so thumbnails that finished downloading replace their
			// placeholders. The items themselves are not rebuilt.
			listViewPhoto.Refresh();
		}
		/// <summary>
		/// 写真リストビュー選択時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void listViewPhoto_SelectedIndexChanged(object sender, EventArgs e) {
			// Fills the detail row first. The move buttons are then reset to disabled and enabled
			// again only when a neighbour exists.
			UpdatePhotoDetail();

			this.buttonBackPhoto.Enabled = false;
			this.buttonFrontPhoto.Enabled = false;

			if (listViewPhoto.SelectedItems.Count > 0) {
				// For example, with 5 items and index 0 selected, moving back is disabled and
				// moving front is enabled. With index 4 selected it is the other way round.
				this.buttonBackPhoto.Enabled = (listViewPhoto.SelectedIndices[0] == 0) ? false : true;
				this.buttonFrontPhoto.Enabled = (listViewPhoto.SelectedIndices[0] == listViewPhoto.Items.Count - 1) ? false : true;
			}
		}
		/// <summary>
		/// 写真リストビュー選択時の詳細表示
		/// </summary>
		protected virtual void UpdatePhotoDetail() {
			// コンボボックスでの並び順変更でも発生する。コントロールが作られる前にリソース作成中に発生して落ちるので
			if (listViewPhoto.SelectedItems.Count == 0) {
				// With nothing selected the method returns before Clear, so the previous detail
				// row stays on screen.
				return;
			}

			// Only one detail row is shown at a time, so the list is cleared before the single new
			// row is added.
			listViewPhotoDetail.Items.Clear();
			listViewPhotoDetail.BeginUpdate();
			if (listViewPhoto.SelectedItems.Count > 0) {
				ListViewItem item = listViewPhoto.SelectedItems[0];
				if (item != null) {
					DataRow row = item.Tag as DataRow;
					if (row != null) {
						BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)row["PhotoImage"];
						if (photo != null) {
							string author = "";
							try {
								// Looks up the author ID in the users loaded in OnShown. If nobody
								// matches, the raw ID is shown instead.
								TCWebAPI.TerioUser user = model.xmlUser.Find(x => x.Id == photo.Author);
								if (user != null) {
									author = user.Name;
								} else {
									author = photo.Author;
								}
							} catch (Exception userEx) {
							}
							// 撮影日時
							string time = "";
							try {
								time = photo.Time;
							} catch (Exception e) {

							}
							// タイトル
							string title = "";
							try {
								title = photo.Title;
							} catch (Exception e) {

							}
							// コメント
							string comment = "";
							try {
								// Comment lines are joined with commas. For example, lines "a" and
								// "b" give "a,b", and no lines give an empty string.
								foreach (string commentLine in photo.LineComment) {
									if (!String.IsNullOrEmpty(comment)) {
										comment += ",";
									}
									comment += commentLine;
								}
							} catch (Exception e) {

							}
							// ピン名
							string pinName = "";
							try {
								pinName = photo.GetFlagNo();
							} catch (Exception e) {

							}
							// 写真番号
							string photoNumber = "";
							try {
								// Shown as this photo's number over the pin's photo count, for
								// example "2/5". Any exception leaves the cell empty.
								photoNumber = photo.GetPhotoNo().ToString() + "/" + photo.ParentBlock.PhotoOfPin.ToString();
							} catch (Exception e) {

							}
							// The column order must match the six designer columns: photographer,
							// date, title, comment, pin and photo number.
							ListViewItem newItem = new ListViewItem(new string[] {
								author,
								time,
								title,
								comment,
								pinName,
								photoNumber
							}, 0);
							// detail表示は行高さが最大の項目の画像リストで表示する
							listViewPhotoDetail.Items.Add(newItem);
						}
					}
				}
			}
			listViewPhotoDetail.EndUpdate();
		}
		/// <summary>
		/// 写真リストビューの現在位置を一つ後に移動する
		/// </summary>
		protected virtual void BackPhoto() {
			// Does nothing with no selection or at index 0, matching the disabled state set by the
			// selection handler.
			if (listViewPhoto.SelectedItems.Count == 0) {
				return;
			}
			// "Back" here means toward index 0, the start of the album order.
			if (listViewPhoto.SelectedItems[0].Index == 0) {
				return;
			}
			// Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
			System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
			this.listViewPhoto.ListViewItemSorter = null;
			this.listViewPhoto.BeginUpdate();
			// For example, with the selected item at index 3, it is removed and inserted again at
			// index 2, swapping places with its previous neighbour.
			int cnt = listViewPhoto.SelectedItems[0].Index - 1;
			ListViewItem item = listViewPhoto.SelectedItems[0];
			listViewPhoto.Items.Remove(item);
			listViewPhoto.Items.Insert(cnt, item);
			listViewPhoto.Items[cnt].EnsureVisible();
			this.listViewPhoto.EndUpdate();
			this.listViewPhoto.ListViewItemSorter = moveSorter;
			// Select and Focused bring the moved item back into keyboard focus, so repeated clicks
			// keep moving the same photo.
			this.listViewPhoto.Select();
			listViewPhoto.SelectedItems[0].Focused = true;

			//150625 並び順をクリア
			comboBoxSortOrder.SelectedIndex = -1;

			// The manual move replaces any sorted order. The combo box is reset to no entry, and
			// the preview is marked stale because the album order follows the list order.
			ChangePreViewTextColor(true);
		}
		/// <summary>
		/// 写真リストビューの現在位置を一つ後に移動する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonBackPhoto_Click(object sender, EventArgs e) {
			BackPhoto();
		}
		/// <summary>
		/// 写真リストビューの現在位置を一つ前に移動する
		/// </summary>
		protected virtual void FrontPhoto() {
			if (listViewPhoto.SelectedItems.Count == 0) {
				return;
			}
			if (listViewPhoto.SelectedItems[0].Index == listViewPhoto.Items.Count - 1) {
				return;
			}
			// Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
			System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
			this.listViewPhoto.ListViewItemSorter = null;
			this.listViewPhoto.BeginUpdate();
			// The mirror of BackPhoto. For example, index 3 goes to index 4, and the last index is
			// refused above.
			int cnt = listViewPhoto.SelectedItems[0].Index + 1;
			ListViewItem item = listViewPhoto.SelectedItems[0];
			listViewPhoto.Items.Remove(item);
			listViewPhoto.Items.Insert(cnt, item);
			listViewPhoto.Items[cnt].EnsureVisible();
			this.listViewPhoto.EndUpdate();
			this.listViewPhoto.ListViewItemSorter = moveSorter;
			this.listViewPhoto.Select();
			listViewPhoto.SelectedItems[0].Focused = true;

			// 並び順をクリア
			comboBoxSortOrder.SelectedIndex = -1;
			// Clearing the combo box fires its change handler with empty text, which only puts the
			// default comparer back.
			ChangePreViewTextColor(true);
		}
		/// <summary>
		/// 写真リストビューの現在位置を一つ前に移動する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonFrontPhoto_Click(object sender, EventArgs e) {
			FrontPhoto();
		}
		/// <summary>
		/// 写真リストビューのチェック状態をmodelに反映
		/// </summary>
		protected virtual void UpdateCheckState() {
			// Writes the check mark of every item currently shown back to the table, keyed by
			// UniqueKey. Without this, a rebuild by SetlistViewPhoto would bring back the old
			// check marks.
			foreach (ListViewItem item in this.listViewPhoto.Items) {
				DataRow row = item.Tag as DataRow;
				if (row != null) {
					// Items hidden by the filter keep their last stored state, because they are
					// not in the list view.
					model.UpdateCheckState((string)row["UniqueKey"], item.Checked);
				}
			}
		}
		/// <summary>
		/// 写真帳オブジェクトにチェックされた写真と加筆画面のキャプチャを設定する
		/// </summary>
		protected virtual bool PhotoAlbumSetting(ref PhotoAlbum.PhotoAlbumBase photoAlbumObj) {
			// The drawing radio decides whether pin drawings are overlaid on the photos when the
			// album is made.
			if (radioButtonPhotoAndDrawing.Checked) {
				photoAlbumObj.Edition = true;
			} else {
				photoAlbumObj.Edition = false;
			}
			//オブジェクトにデータをセット
			photoAlbumObj.RemoveAllPhotoImage();
			// CheckedItems follows display order, so dragging and moving photos sets the order of
			// the album pages.
			foreach (ListViewItem item in this.listViewPhoto.CheckedItems) {
				DataRow row = item.Tag as DataRow;
				if (row != null) {
					BelvoZo.PhotoImage sendDataPhotoImage = (BelvoZo.PhotoImage)row["PhotoImage"];
					if (sendDataPhotoImage != null) {
						photoAlbumObj.AddPhotoImage(sendDataPhotoImage);
					}
				}
			}
			//--------------------------------
			//加筆画面の画像を設定する
			//--------------------------------
			photoAlbumObj.RemoveAllDrawingCapture();
			photoAlbumObj.RemoveAllFileName();

			{ //new コードスコープ前詰め
				Bitmap DocumentImage = null;

				// The visible drawing viewport is intersected with the rectangle where the
				// document image is drawn, so only the part of the document actually on screen is
				// captured.
				Rectangle rctDrawArea = new Rectangle(0, 0, PdfViewData.Instance.DrawAreaSize.Width, PdfViewData.Instance.DrawAreaSize.Height);
				Rectangle rctDocument = new Rectangle(PdfViewData.Instance.DrawImagePos.X, PdfViewData.Instance.DrawImagePos.Y, PdfViewData.Instance.DrawImageSize.Width, PdfViewData.Instance.DrawImageSize.Height);

				// When the preview panel reports a scrollbar, the area loses one scrollbar
				// thickness so the capture leaves the bar out.
				if (ApplicationData.Instance.preViewPanel.IsHScrollBarVisible())
					rctDrawArea.Width -= System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;

				if (ApplicationData.Instance.preViewPanel.IsVScrollBarVisible())
					rctDrawArea.Height -= System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;

				// For example, an 800×600 area and a document at (100, 50) sized 1000×400 give
				// (100, 50, 700, 400).
				Rectangle rctDraw = Rectangle.Intersect(rctDrawArea, rctDocument);

				// If the document lies fully outside the view, no bitmap is made and null is
				// passed on as the capture.
				if (!rctDraw.IsEmpty) {
					DocumentImage = new Bitmap(rctDraw.Width, rctDraw.Height);
					Graphics graphics = Graphics.FromImage(DocumentImage);

					// Captures the whole preview panel, then copies only the intersected rectangle
					// onto a canvas that starts at (0, 0).
					Bitmap scrollImage = ControlUtility.CaptureControl(ApplicationData.Instance.preViewPanel);
					Rectangle rectDraw = new Rectangle(rctDraw.Left, rctDraw.Top, rctDraw.Width, rctDraw.Height);
					Rectangle rectCanvas = new Rectangle(0, 0, rctDraw.Width, rctDraw.Height);
					graphics.DrawImage(scrollImage, rectCanvas, rectDraw, GraphicsUnit.Pixel);
					graphics.Dispose();
				}

				// Exactly one capture and one PDF name are added, after the lists were emptied
				// above.
				photoAlbumObj.AddDrawingCapture(DocumentImage);
				photoAlbumObj.AddFileName(PdfViewData.Instance.PdfViewName);
			}

			//ユーザ一覧を設定
			var photoBook = (PhotoAlbum.PhotoAlbumBook)photoAlbumObj;
			// Gives the album the user list so author IDs can be written as names.
			photoBook.userList = this.model.xmlUser;
			// No path in this method returns false, so the early returns in its callers never run.
			return true;
		}
		/// <summary>
		/// 写真帳出力用の写真リストビューにチェックを設定をし、プレビュー用の帳票を作り、プレビューを行う
		/// </summary>
		protected virtual void CretaPreviewImage() {
			// モデルから使用する情報を取得する


			PhotoAlbum.PhotoAlbumBase photoAlbumObj = model.GetPhotoAlbumObj();
			// A null album object from the model skips the whole preview, with no message.
			if (photoAlbumObj != null) {
				if (!this.PhotoAlbumSetting(ref photoAlbumObj)) {
					return;
				}

				//一時フォルダ
				string sTemp = Path.Combine(PhotoAlbum.PhotoAlbumBookModel.Instance.GetTempReportFolder(), Path.GetRandomFileName());
				//ファイル名は拡張子がexcelであることを明確にする
				sTemp = Path.ChangeExtension(sTemp, "xlsx");

				// Looks up the format row by the selected layout name. It supplies the report
				// sheet, the cover sheet and their analysis results.
				DataRow row = ((DataTable)comboBoxLayoutType.DataSource).Rows.Find((string)comboBoxLayoutType.SelectedValue);
				// 報告書
				string reportSheet = (string)row["ReportSheet"];
				PhotoAlbum.SheetAnalysisResultBook reportResultObj = row.Field<PhotoAlbum.SheetAnalysisResultBook>("ReportAnalysisResult");
				//表紙ver1.7.0
				string coverSheet = (string)row["CoverSheet"];
				PhotoAlbum.SheetAnalysisResultBook coverResultObj = row.Field<PhotoAlbum.SheetAnalysisResultBook>("CoverAnalysisResult");

				// Set by the report builder. False leads to the error message with the album's
				// ErrNo.
				bool ret = false;

				//一枚一頁に貼付ける
				if (radioButtonNewPage.Checked) {
					// Radio "one sheet" builds the report with MakeReportNewPage. The cover is
					// included exactly when the format has a cover analysis result.
					ret = ((PhotoAlbum.PhotoAlbumBook)photoAlbumObj).MakeReportNewPage(sTemp, Class_fuc._WebApi.ThisUser.Name, reportSheet, reportResultObj, coverSheet, coverResultObj, coverResultObj != null);
				}
				//一枚一頁の途中で改ページに貼付ける
				else {
					// The sheet-split radio uses MakeReport1Sheet1Page with the same arguments.
					ret = ((PhotoAlbum.PhotoAlbumBook)photoAlbumObj).MakeReport1Sheet1Page(sTemp, Class_fuc._WebApi.ThisUser.Name, reportSheet, reportResultObj, coverSheet, coverResultObj, coverResultObj != null);
				}

				//結果表示
				if (ret) {
					//画像を現在の倍率で作成
					if (model.CreateFormatImage(sTemp)) {
						// CreateFormatImage renders the xlsx into the page table. UpdatePreview
						// then rebinds the pages and turns the preview button back to normal.
						this.UpdatePreview();
					} else {
						MessageBox.Show(this, Properties.Resources.err_FailCreatePreview,
							Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				} else {
					// The error number comes from the album object, so the same text with a
					// different ErrNo points to a different failing step.
					string msg = Properties.Resources.err_FailCreatePreview + "ErrNo:" + photoAlbumObj.ErrNo.ToString();
					MessageBox.Show(this, msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				// 作成した一時帳票ファイルは削除する
				if (File.Exists(sTemp)) {
					// The temporary workbook is needed only to render the images, so it is deleted
					// once rendering has finished, whatever the outcome.
					File.Delete(sTemp);
				}
			}
		}
		/// <summary>
		/// プレビューを実行する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonUpdatePreview_Click(object sender, EventArgs e) {
			// A wait cursor covers the report build and rendering, which run on the UI thread.
			this.Cursor = Cursors.WaitCursor;
			CretaPreviewImage();
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// 前ページ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonPrevPage_Click(object sender, EventArgs e) {
			this.PrevPage();
		}
		/// <summary>
		/// 次ページ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonNextPage_Click(object sender, EventArgs e) {
			this.NextPage();
		}
		/// <summary>
		/// 閉じる
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFormClosing(FormClosingEventArgs e) {
			// 一時作成した写真帳や写真はすべて削除する
			PhotoAlbum.PhotoAlbumBookModel.Instance.DeleteTmpFolder();
			// Saving follows the temp cleanup. The photo list written next is taken from the list
			// view, which still exists at this point.
			SaveSettings();
			SavePhotoList();
			base.OnFormClosing(e);
		}

		/// <summary>
		/// 写真情報リスト出力
		/// </summary>
		private void SavePhotoList() {
			try {
				// The file sits in the photo album folder with a fixed name and is rewritten on
				// every close.
				String fileName = PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir + @"\PhotoSortResult.txt";
				List<String> names = new List<string>();
				// Writes each photo's FileName in current display order, one per line. This
				// records the user's manual order.
				foreach (ListViewItem item in this.listViewPhoto.Items) {
					DataRow row = item.Tag as DataRow;
					if (row != null) {
						BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)row["PhotoImage"];
						if (photo != null) {
							names.Add(photo.FileName);
						}
					}
				}

				// false overwrites any earlier file. Encoding.Default is the system ANSI code page
				// on the .NET Framework.
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default)) {
					foreach (string name in names) {
						//Writeメソッドを使って書き込む
						sw.WriteLine(name);
					}
				}
			} catch (Exception e) {
				// Any failure, including a missing folder, produces only a warning, and closing
				// goes on.
				MessageBox.Show(this, Properties.Resources.err_SortSave,
					  Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// 現在の設定情報を保存
		/// </summary>
		protected virtual void SaveSettings() {
			// These three values are the ones ApplySettings and InitLayoutCombobox read on the
			// next opening.
			Properties.Settings.Default.PhotoAlbumOutputBookBounds = this.Bounds;
			Properties.Settings.Default.PhotoAlbumOutputBookSplit1Distance = splitContainer1.SplitterDistance;
			Properties.Settings.Default.ReportSheetNameBook = (string)comboBoxLayoutType.SelectedValue;
			Properties.Settings.Default.Save();
		}
		/// <summary>
		/// 選択中の写真１枚表示コンテキスメニュー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void MenuShowJpage_Click(object sender, EventArgs e) {
			// Only the first selected item is shown. MultiSelect is off, so there is at most one.
			if (this.listViewPhoto.SelectedItems.Count > 0) {
				ShowJpeg(this.listViewPhoto.SelectedItems[0]);
			}
		}
		/// <summary>
		/// JPGファイル（オリジナルで表示）
		/// </summary>
		/// <param name="item"></param>
		protected virtual void ShowJpeg(ListViewItem item) {
			if (item != null) {
				DataRow row = item.Tag as DataRow;
				if (row != null) {
					BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)row["PhotoImage"];
					// The viewer opens modally over this form with empty strings for both
					// constructor arguments.
					var frm = new FormJpegViewr("", "");
					frm.LoadJpeg(photo);
					frm.ShowDialog(this);
				}
			}
		}
		/// <summary>
		/// 写真リストビュー全て選択
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void 全て選択ToolStripMenuItem_Click(object sender, EventArgs e) {
			// No explicit preview colour change here. Each Checked assignment raises ItemCheck,
			// which colours the button when a value actually changes.
			foreach (ListViewItem item in this.listViewPhoto.Items) {
				item.Checked = true;
			}
		}
		/// <summary>
		/// 写真リストビュー全て選択解除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void 全てチェック解除EToolStripMenuItem_Click(object sender, EventArgs e) {
			foreach (ListViewItem item in this.listViewPhoto.Items) {
				item.Checked = false;
			}
		}

		/// <summary>
		/// 写真帳を算出して保存する(Excel形式で保存する)
		/// </summary>
		/// <param name="fileName"></param>
		protected virtual void FileSave(string fileName, bool savePhoto) {


			// モデルから使用する情報を取得する
			PhotoAlbum.PhotoAlbumBase photoAlbumObj = model.GetPhotoAlbumObj();
			// The same steps as CreateFormatImage's build in CretaPreviewImage, but this one is
			// wrapped in try/finally so the temporary file is removed even when the build throws.
			if (photoAlbumObj != null) {

				if (!this.PhotoAlbumSetting(ref photoAlbumObj)) {
					return;
				}

				//一時フォルダ
				string sTemp = Path.Combine(PhotoAlbum.PhotoAlbumBookModel.Instance.GetTempReportFolder(), Path.GetRandomFileName());
				//ファイル名は拡張子がexcelであることを明確にする
				sTemp = Path.ChangeExtension(sTemp, "xlsx");

				// Any exception from the lookup, the build or the copy ends in the generic
				// save-failure message.
				try {
					DataRow row = ((DataTable)comboBoxLayoutType.DataSource).Rows.Find((string)comboBoxLayoutType.SelectedValue);
					// 報告書
					string reportSheet = (string)row["ReportSheet"];
					PhotoAlbum.SheetAnalysisResultBook reportResultObj = row.Field<PhotoAlbum.SheetAnalysisResultBook>("ReportAnalysisResult");
					//表紙ver1.7.0
					string coverSheet = (string)row["CoverSheet"];
					PhotoAlbum.SheetAnalysisResultBook coverResultObj = row.Field<PhotoAlbum.SheetAnalysisResultBook>("CoverAnalysisResult");
					bool ret = false;
					// Takes the same branch as the preview. Which radio is checked decides the
					// page-splitting method.
					if (radioButtonNewPage.Checked) {
						ret = ((PhotoAlbum.PhotoAlbumBook)photoAlbumObj).MakeReportNewPage(
						sTemp,
						Class_fuc._WebApi.ThisUser.Name,
						reportSheet,
						reportResultObj,
						coverSheet,
						coverResultObj,
						coverResultObj != null
						);
					} else {
						ret = ((PhotoAlbum.PhotoAlbumBook)photoAlbumObj).MakeReport1Sheet1Page(
						sTemp,
						Class_fuc._WebApi.ThisUser.Name,
						reportSheet,
						reportResultObj,
						coverSheet,
						coverResultObj,
						coverResultObj != null
						);
					}

					//結果表示
					if (ret) {
						// A successful build that left no file saves nothing and shows no message.
						if (File.Exists(sTemp)) {
							//排他なのでコピーするにはエクセルを開かないといけない			

							bool Ok = true;
							// If CheckOpen reports false, the user is asked whether to restore the
							// file. Answering Yes tries OpenSave, and answering No still goes on
							// to the copy below.
							if (!ExcelUtility.CheckOpen(sTemp)) {   // Fileが既に開いているか判定(写真帳出力で利用(二重起動させない機能))
								if (MessageBox.Show(this, model.msgConfRestore,
									Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
									if (!ExcelUtility.OpenSave(sTemp)) { // 指定ファイルを編集できるようにロック解除
										MessageBox.Show(this, model.msgFailSave,
											Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										Ok = false;
									}
								}
							}

							if (Ok) {
								// true lets the copy overwrite the file chosen in the save dialog.
								File.Copy(sTemp, fileName, true);

								// 写真保存の場合は、写真も圧縮する
								if (savePhoto) {
									// With photos requested, the export goes next to the saved
									// workbook. If it fails, a message appears and the success
									// message is suppressed.
									Ok = PhotoSave(fileName);
									if (!Ok) {
										MessageBox.Show(this, Properties.Resources.msg_FailPhotoTakuout,
										Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
									}
								}

								// The success message appears only when both the workbook copy and
								// any requested photo export succeeded.
								if (Ok) {
									MessageBox.Show(this, model.msgFinishSave, Properties.Resources.ApplicationTitle,
									MessageBoxButtons.OK, MessageBoxIcon.Information);
								}

							}
						}
					} else {
						// The error number tells apart the steps of the report build that can
						// fail.
						string msg = model.msgFailSave + "ErrNo:" + photoAlbumObj.ErrNo.ToString();
						MessageBox.Show(this, msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				} catch {
					// A broad catch, so an exception from any step, including the layout lookup,
					// shows this message.
					MessageBox.Show(this, model.msgFailSave,
									  Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} finally {
					// 作成した一時帳票ファイルは削除する
					if (File.Exists(sTemp)) {
						// Runs on every path, so temporary workbooks don't pile up in the report
						// folder.
						File.Delete(sTemp);
					}
				}
			}
		}
		/// <summary>
		/// 写真帳を算出して保存する(Excel形式で保存する)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonSave_Click(object sender, EventArgs e) {
			using (SaveFileDialog SaveFileDialog1 = new SaveFileDialog()) {
				// The suggested name is the model's file name without its extension, plus "_" and
				// the report name when one exists. For example, "plan.pdf" with report "Site"
				// gives "plan_Site".
				SaveFileDialog1.FileName = Path.GetFileNameWithoutExtension(model.FileName);
				if (!String.IsNullOrEmpty(model.ReportName)) {
					SaveFileDialog1.FileName = SaveFileDialog1.FileName + "_" + model.ReportName;
				}

				SaveFileDialog1.Filter = Properties.Resources.ExtFilterXlsx; // Excel形式で楽に出力を選択(要望対応）
				SaveFileDialog1.FilterIndex = 0;
				SaveFileDialog1.Title = Properties.Resources.msg_SelectSaveFile;
				SaveFileDialog1.RestoreDirectory = true;

				// The wait cursor is set only after confirmation. The reset below runs whether or
				// not the dialog was confirmed.
				if (SaveFileDialog1.ShowDialog(this) == DialogResult.OK) {
					this.Cursor = Cursors.WaitCursor;

					this.FileSave(SaveFileDialog1.FileName, false);
				}
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// 写真絞り込みダイアログ表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonPhotoFilter_Click(object sender, EventArgs e) {
			using (PhotoAlbumPhotoFilter frm = new PhotoAlbumPhotoFilter()) {
				// The dialog edits this.filter in place. After OK, the same object already holds
				// the new conditions.
				frm.photoAlbumPhotoFilterData = this.filter;

				// The dialog gets the current user and section lists each time it opens.
				filter.userList = this.model.xmlUser;
				filter.sectionList = ApplicationData.Instance.CloneSectionList();

				// Cancel leaves the list, the checks and the order untouched.
				if (frm.ShowDialog(this) == DialogResult.OK) {
					buttonBackPhoto.Enabled = false;
					buttonFrontPhoto.Enabled = false;
					this.SetPhotoFilterText();
					// The checks are stored before the list is rebuilt, so photos that stay
					// visible keep their check marks under the new filter.
					this.UpdateCheckState();
					this.SetlistViewPhoto();
					ClearSortOrder();
					ChangePreViewTextColor(true);
				}
			}
		}
		/// <summary>
		/// 写真絞り込み解除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonPhotoFilterRelease_Click(object sender, EventArgs e) {
			buttonBackPhoto.Enabled = false;
			buttonFrontPhoto.Enabled = false;
			// An empty filter text means nothing was filtered, so the rebuild is skipped and the
			// manual order survives.
			bool before = false;
			if (string.IsNullOrEmpty(this.textBoxPhotoFilter.Text)) {
				before = true;
			}
			this.textBoxPhotoFilter.Text = "";
			filter.ClearFilter();
			// After a real release the list is rebuilt without a filter, and ClearSortOrder then
			// reloads the default order together with the stored check marks.
			if (before == false) {
				this.UpdateCheckState();
				this.SetlistViewPhoto();
				ClearSortOrder();
			}
		}
		/// <summary>
		/// テキストボックスに検索条件を表示
		/// </summary>
		protected virtual void SetPhotoFilterText() {
			// Builds the read-only summary shown next to the filter button from the same fields
			// that PhotoFilter tests.
			string filterText = "";

			if (filter.PhotographerFilterEnable) {

				// ユーザ条件
				string filterUser = "";
				// "Oneself" shows the current user's name. For a user selection, the selected
				// users' values are listed with a trailing comma and space after each.
				if (filter.FilterMode == PhotographerFilterMode.Oneself) {
					filterUser += Properties.Resources.Photographer + ": " + Class_fuc._WebApi.ThisUser.Name + ", ";
				}
				if (filter.FilterMode == PhotographerFilterMode.UserSelect) {
					foreach (var item in filter.FilterUser) {
						if (filterText == "") {
							filterText += Properties.Resources.Photographer + ": ";
						}
						filterUser += item.Value + ", ";
					}
				}
				filterText += filterUser;
			}
			if (filter.PhotoDateFilterEnable) {

				//日付条件
				string filterDate = Properties.Resources.ShotDay + " ";

				string filterStart = "";
				if (filter.PhotoDateStartEnable) {
					// Dates appear in the culture's short date format. A disabled end yields only
					// the start part.
					filterStart += Properties.Resources.Start + ": " + filter.PhotoDateStart.ToShortDateString();
				}
				string filterEnd = "";
				if (filter.PhotoDateEndEnable) {
					filterEnd += Properties.Resources.End + ": " + filter.PhotoDateEnd.ToShortDateString();
				}

				// from to 入ってない値はカット
				if (filterStart == "" && filterEnd == "") {
					// If neither bound is enabled, the whole date clause is dropped, not just the
					// empty parts.
					filterDate = "";
				} else {
					filterDate += filterStart + " " + Properties.Resources.periodDate + " " + filterEnd;
				}
				filterText += filterDate;
			}

			// 色条件
			if (0 < filter.photoColorList.Count) {
				// Colours are named, not shown as codes. Each name is followed by a space, and the
				// last space is trimmed.
				filterText += ", ";
				string filterColor = Properties.Resources.msg_Color + Properties.Resources.msg_FilterDescription_Partition;
				foreach (ColorInfo colorInfo in filter.photoColorList) {
					filterColor += colorInfo.name + " ";
				}
				// 末尾の不要な繋ぎスペースを削除しておく
				filterColor = filterColor.Substring(0, filterColor.Length - 1);
				// For example, colours "Red" and "Blue" give the colour label, the partition text
				// and then "Red Blue".
				filterText += filterColor;
			}

			// Comment words are shown in the same way as the colours: separated by spaces, with
			// the trailing space trimmed.
			if (0 < filter.commentFilterList.Count) {
				filterText += ", ";
				string filterComment = Properties.Resources.msg_Comment + Properties.Resources.msg_FilterDescription_Partition;
				foreach (string comment in filter.commentFilterList) {
					filterComment += comment + " ";
				}
				// 末尾の不要な繋ぎスペースを削除しておく
				filterComment = filterComment.Substring(0, filterComment.Length - 1);
				filterText += filterComment;
			}
			// Only this text is changed here. The list itself is rebuilt by the callers.
			this.textBoxPhotoFilter.Text = filterText;
		}

		/// <summary>
		/// 写真絞り込み実行
		/// </summary>
		/// <param name="photoImage"></param>
		/// <returns></returns>
		protected virtual bool PhotoFilter(BelvoZo.PhotoImage photoImage) {
			// Returns false at the first failed condition. A photo is listed only if it passes all
			// enabled conditions.
			if (filter.PhotographerFilterEnable) {
				// ユーザ条件
				if (filter.FilterMode == PhotographerFilterMode.Oneself) {
					// Compares the current user's ID with the photo's Author ID.
					if (Class_fuc._WebApi.ThisUser.Id != photoImage.Author) {
						return false;
					}
				}
				if (filter.FilterMode == PhotographerFilterMode.UserSelect) {
					// An empty user selection lets every author through instead of rejecting all
					// photos.
					if (filter.FilterUser.Count > 0) {
						if (!filter.FilterUser.ContainsKey(photoImage.Author)) {
							return false;
						}
					}
				}
			}
			// Dates are compared by day only. For example, a photo taken at 15:30 on the end date
			// still passes, because both sides are cut to midnight.
			if (filter.PhotoDateFilterEnable) {
				//日付条件
				try {
					// A time string that doesn't parse, or any other exception in this block,
					// rejects the photo.
					DateTime checkDate = DateTime.Parse(photoImage.Time);
					DateTime thisDate = new DateTime(checkDate.Year, checkDate.Month, checkDate.Day);
					DateTime start = new DateTime(filter.PhotoDateStart.Year, filter.PhotoDateStart.Month, filter.PhotoDateStart.Day);
					DateTime end = new DateTime(filter.PhotoDateEnd.Year, filter.PhotoDateEnd.Month, filter.PhotoDateEnd.Day);
					// Both bounds are inclusive. With only one bound enabled, only that side is
					// checked.
					if (filter.PhotoDateStartEnable && filter.PhotoDateEndEnable) {
						if (thisDate < start || thisDate > end) {
							return false;
						}
					}
					if (filter.PhotoDateStartEnable && !filter.PhotoDateEndEnable) {
						if (thisDate < start) {
							return false;
						}
					}
					if (!filter.PhotoDateStartEnable && filter.PhotoDateEndEnable) {
						if (thisDate > end) {
							return false;
						}
					}
				} catch {
					return false;
				}
			}
			// 該当する色を探し出す
			if (0 < filter.photoColorList.Count) {

				// Stays true until one listed colour matches. One match is enough to keep the
				// photo.
				bool isNoMatchColor = true; // ヒット有り無し


				// Formats the pin colour as #AARRGGBB in upper-case hex. For example, opaque red
				// becomes "#FFFF0000", and it is compared with each filter colour after ToUpper.
				Color pinColor = photoImage.GetPinColor();
				String convertPinColor = "#" + pinColor.A.ToString("X2") + pinColor.R.ToString("X2") + pinColor.G.ToString("X2") + pinColor.B.ToString("X2"); //16進数表記

				foreach (ColorInfo colorInfo in filter.photoColorList) {
					// A block that pastes a photo but has no photo rectangle matches only the
					// special "no colour" entry, never a colour code.
					if (photoImage.ParentBlock.PhotoPaste == 1 && photoImage.ParentBlock.PhotoRect == null) {
						if (colorInfo.name == Properties.Resources.msg_Filter_Color_NoColor) {
							isNoMatchColor = false;
						}
					} else {
						string filterColor = colorInfo.color.ToUpper();
						if (convertPinColor == filterColor) {
							isNoMatchColor = false;
						}
					}
				}

				// Reached only after checking every filter colour, so it is not affected by the
				// order of the colour list.
				if (isNoMatchColor) {
					return false;
				}
			}
			// Every filter word must occur (AND). The search runs over the comment titles and the
			// line comments, case-insensitively.
			if (0 < filter.commentFilterList.Count) {

				StringBuilder sb = new StringBuilder();

				// Each piece ends with a space, so neighbouring comments never join into one false
				// match.
				foreach (string comment in photoImage.CommentTitle) {
					sb.Append(comment);
					sb.Append(" ");
				}

				foreach (string comment in photoImage.LineComment) {
					sb.Append(comment);
					sb.Append(" ");
				}

				String allComment = sb.ToString();
				// For example, words "crack" and "wall" match "Crack on Wall", because "CRACK ON
				// WALL " contains both upper-cased words.
				allComment = allComment.ToUpper();
				bool IsNoMatchComment = false; // ヒット有り無し
				foreach (string comment in filter.commentFilterList) {
					string convertComment = comment.ToUpper();
					if (!allComment.Contains(convertComment)) {
						IsNoMatchComment = true;
						break;
					}
				}
				if (IsNoMatchComment) {
					return false;
				}
			}
			// With no conditions enabled every photo passes, which is what a cleared filter needs.
			return true;
		}
		/// <summary>
		/// プレビュー表示
		/// 選択を指示する（表示だけはできてしまう)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void panelLayout_MouseEnter(object sender, EventArgs e) {
			//ホイルイベントコントロールを付けて
			if (model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW) {
				// Focusing the panel on mouse entry lets wheel input scroll the large print-layout
				// image. Screen-fit mode leaves the wheel to page turning.
				this.panelLayout.Focus();
			}
		}
		/// <summary>
		/// プレビュー表示
		/// 選択を指示する（表示だけはできてしまう)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void pictureBoxLayout_MouseEnter(object sender, EventArgs e) {
			//ホイルイベントコントロールを付けて
			if (model.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW) {
				this.panelLayout.Focus();
			}
		}
		/// <summary>
		/// 画面フィットラジオボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void radioButtonScreenFit_CheckedChanged(object sender, EventArgs e) {
			// CheckedChanged fires on both radios when the mode switches. Only the newly checked
			// one changes viewMode and refreshes.
			if (radioButtonScreenFit.Checked) {
				model.viewMode = PhotoAlbumOutputData.ViewMode.SCREEN_FIT;
				this.UpdatePreview();
			}
		}
		/// <summary>
		/// 印刷レイアウトラジオボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void radioButtonPrintLayout_CheckedChanged(object sender, EventArgs e) {
			if (radioButtonPrintLayout.Checked) {
				model.viewMode = PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW;
				this.UpdatePreview();
			}
		}
		/// <summary>
		/// ページコンボボックスで先頭を表示する
		/// </summary>
		protected virtual void FirstPage() {
			// The value is written as a string to match the page column. The change event then
			// redraws through ChangeLayout.
			comboBoxPage.SelectedValue = model.pageMin.ToString();
		}
		/// <summary>
		/// ページコンボボックスで最終を表示する
		/// </summary>
		protected virtual void LastPage() {
			comboBoxPage.SelectedValue = model.pageMax.ToString();
		}
		/// <summary>
		/// 先頭ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonFirstPage_Click(object sender, EventArgs e) {
			FirstPage();
		}
		/// <summary>
		/// 最終ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonLastPage_Click(object sender, EventArgs e) {
			LastPage();
		}
		/// <summary>
		/// ListViewItemのドラッグ開始時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void listViewPhoto_ItemDrag(object sender, ItemDragEventArgs e) {
			// ドラッグ開始
			// Dataの作成とDragDropEffectsの引数にドラッグ アンド ドロップ操作を指定する値を渡す
			this.listViewPhoto.DoDragDrop((ListViewItem)e.Item, DragDropEffects.Move);
		}
		/// <summary>
		/// ドラッグが入ってきた時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void listViewPhoto_DragEnter(object sender, DragEventArgs e) {
			// ドラッグされているデータがListViewItem形式か調べる
			if (e.Data.GetDataPresent(typeof(ListViewItem))) {
				// Only a ListViewItem is accepted, and only as a move. Files or text dragged in
				// from outside show no drop effect.
				e.Effect = DragDropEffects.Move;
			}
		}
		/// <summary>
		/// ドラッグ中の挿入位置マークの更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void listViewPhoto_DragOver(object sender, DragEventArgs e) {
			// ドラッグされているデータがListViewItem形式か調べる
			if (e.Data.GetDataPresent(typeof(ListViewItem))) {
				// Drag coordinates arrive in screen space and are converted to the list's client
				// space before the hit test.
				Point point = listViewPhoto.PointToClient(new Point(e.X, e.Y));
				// 表示する挿入位置を取得 左から右へ表示される項目では右側か左側かで番号が変わるので、その判定を行う
				int index = listViewPhoto.InsertionMark.NearestIndex(point);
				// NearestIndex gives -1 when no item is near. The mark is then cleared below, and
				// a drop there does nothing.
				if (index > -1) {
					Rectangle itemBounds = listViewPhoto.GetItemRect(index);
					// The mark goes after the item when the pointer is right of the item's centre.
					// For example, with Left 100 and Width 80 the centre is 140, so X = 150 places
					// the mark after the item.
					if (point.X > itemBounds.Left + (itemBounds.Width / 2)) {
						listViewPhoto.InsertionMark.AppearsAfterItem = true;
					} else {
						listViewPhoto.InsertionMark.AppearsAfterItem = false;
					}
				}
				// 挿入位置を表すマークを表示する
				// (挿入位置のイメージがつかみやすくなる)
				listViewPhoto.InsertionMark.Index = index;
			}
		}
		/// <summary>
		/// ドロップ時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void listViewPhoto_DragDrop(object sender, DragEventArgs e) {
			// ドラッグされているデータが ListViewItem形式か調べる
			if (e.Data.GetDataPresent(typeof(ListViewItem))) {
				// ドロップされたデータを ListViewItem 形式とし、ドラッグされたデータを取得します
				ListViewItem itemDrag = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
				// The original position is read before anything moves. It is compared with the raw
				// mark index.
				int idxDrag = listViewPhoto.Items.IndexOf(itemDrag);

				// The drop target comes from the insertion mark set during DragOver, not from the
				// drop coordinates.
				int index = listViewPhoto.InsertionMark.Index;

				// 挿入位置マークを消去する
				listViewPhoto.InsertionMark.Index = -1;
				// Without a mark there is no valid target, so the item stays where it was.
				if (index == -1) {
					return;
				}

				// 同じ要素へのドロップを無視する
				if (idxDrag == index) {
					return;
				}
				// Dropping after an item inserts one position further along.
				if (listViewPhoto.InsertionMark.AppearsAfterItem) {
					index++;
				}

				// ドラッグアンドドロップされたアイテムを挿入
				// Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
				System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
				this.listViewPhoto.ListViewItemSorter = null;
				listViewPhoto.BeginUpdate();
				// Inserting a clone before removing the original keeps the original's index valid
				// for Remove. For example, in A,B,C,D, dragging A after C makes index 3, gives
				// A,B,C,A',D, and then B,C,A',D.
				listViewPhoto.Items.Insert(index, (ListViewItem)itemDrag.Clone());

				// ドラッグアンドドロップされたアイテムを削除する
				listViewPhoto.Items.Remove(itemDrag);

				// Removing an item that sat before the insertion point can leave index one past
				// the end. For example, 4 items dropped after the last one give index 4, which is
				// clamped to 3.
				if (index >= listViewPhoto.Items.Count) {
					index = listViewPhoto.Items.Count - 1;
				}
				// 挿入したアイテムを選択する
				listViewPhoto.Items[index].EnsureVisible();
				listViewPhoto.EndUpdate();
				this.listViewPhoto.ListViewItemSorter = moveSorter;
				// The moved photo is represented by the clone from here on. The original item is
				// no longer in the list.
				itemDrag.Selected = true;

				//150625 並び順をクリア
				comboBoxSortOrder.SelectedIndex = -1;
				ChangePreViewTextColor(true);
			}
		}
		/// <summary>
		/// 写真リストビュー全て選択
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonSelectAll_Click(object sender, EventArgs e) {
			// Checks every visible item. Filtered-out photos keep their stored state.
			foreach (ListViewItem item in this.listViewPhoto.Items) {
				item.Checked = true;
			}
			// Colours the button even when nothing changed. ItemCheck would colour it anyway for
			// each real change.
			ChangePreViewTextColor(true);
		}
		/// <summary>
		/// 写真リストビュー全て選択解除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonUnSelectAll_Click(object sender, EventArgs e) {
			foreach (ListViewItem item in this.listViewPhoto.Items) {
				item.Checked = false;
			}
			ChangePreViewTextColor(true);
		}
		/// <summary>
		/// DataTableの値を写真フォーム一覧コンボボックスにセットする
		/// </summary>
		protected virtual void SetLayoutCombobox() {
			// Both members use the LayoutType column, so the layout name is both the display text
			// and the key for Rows.Find.
			this.comboBoxLayoutType.DisplayMember = "LayoutType";
			this.comboBoxLayoutType.ValueMember = "LayoutType";
			this.comboBoxLayoutType.DataSource = PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable;
		}
		/// <summary>
		/// フォーム情報を基に現在のレイアウト情報を設定する
		/// </summary>
		protected virtual void SetPhotoAlbumObj() {
			// Nothing happens when no layout is selected. The album object then stays as it was.
			if (comboBoxLayoutType.SelectedValue != null) {
				// The screen's vertical DPI is passed on so the model can scale the layout for
				// display.
				Graphics graphics = CreateGraphics();
				// If the selected layout can't be set up, the built-in form is tried once. Its
				// result is not checked.
				if (!model.SetPhotoAlbumObj((string)comboBoxLayoutType.SelectedValue, graphics.DpiY)) {
					//ダイアログが出動した場合は標準フォーム１が入っていると信じて
					comboBoxLayoutType.SelectedValue = "標準フォーム１";
					model.SetPhotoAlbumObj((string)comboBoxLayoutType.SelectedValue, graphics.DpiY);
				}
				graphics.Dispose();
			}
		}
		/// <summary>
		/// 環境設定を立ち上げて、フォーム情報を取得する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void buttonEnvSetting_Click(object sender, EventArgs e) {
			// 現在選択中の物を保管
			string before = (string)comboBoxLayoutType.SelectedValue;

			// The settings dialog gets its own model, with only the tab mode copied from this
			// form's model.
			using (EnvSetting envsetting = new EnvSetting(ApplicationData.Instance.SelectProjectID)) {
				// EnvSettingのモデルの情報を上書き
				EnvSettingModel model = new EnvSettingModel();
				// Here model is the local EnvSettingModel, which hides the form's property.
				// this.model is the form's one.
				model.tabMode = this.model.tabMode;
				envsetting.envSettingModel = model;

				envsetting.ShowDialog(this);
				envsetting.Dispose();

				// Rebinding picks up formats added or removed in the dialog. The saved name is
				// then selected again, or the first row if none is saved.
				this.SetLayoutCombobox();
				if (String.IsNullOrEmpty(Properties.Settings.Default.ReportSheetNameBook)) {
					comboBoxLayoutType.SelectedIndex = 0;
				} else {
					comboBoxLayoutType.SelectedValue = Properties.Settings.Default.ReportSheetNameBook;
				}

				// The album and its preview are rebuilt only when the selected layout name
				// changed. Edits to the same layout's contents don't trigger a rebuild.
				bool Update = false;

				// 画面表示用の写真帳データを作る際に環境設定が変わった場合
				if (before != (string)comboBoxLayoutType.SelectedValue) {
					this.SetPhotoAlbumObj();
					Update = true;
				}

				if (Update) {
					// Rebuilds the preview with the new layout, after SetPhotoAlbumObj above has
					// set the album object up for it.
					this.CretaPreviewImage();
				}
			}
		}
		/// <summary>
		/// Returns false only when the format table can't be built even after recovery. ret is
		/// never changed to false.
		/// </summary>
		protected virtual bool InitPhotoAlbumFormat() {
			bool ret = true; // falseならプレビューを消去して終了
			Graphics graphics = CreateGraphics();
			// The format manager gets the screen DPI before building the table, so the layouts it
			// analyses are scaled for this display.
			PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.Dpi = graphics.DpiY;
			// On failure, the whole photo album folder is deleted, recreated by
			// InitPhotoAlbumFormBook, and read once more.
			if (!PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.CreateFormatTable(PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir)) {
				// 読み込みに失敗した場合は直します
				MessageBox.Show(this, Properties.Resources.msg_Photobook_Err_formRead,
							Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// true deletes recursively, so every format file in the folder goes, not only the
				// damaged one.
				Directory.Delete(PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir, true);
				ApplicationData.Instance.InitPhotoAlbumFormBook();

				//初期表示を標準フォーム１に戻す
				Properties.Settings.Default.ReportSheetNameBook = "標準フォーム１";

				// A second failure leaves no formats to work with. The user is told to stop, and
				// the form is aborted.
				if (!PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.CreateFormatTable(PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir)) {
					MessageBox.Show(this, Properties.Resources.msg_Photobook_Err_formInit,
						Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);

					// Returns without disposing the Graphics object created above, unlike the
					// success path.
					this.DialogResult = DialogResult.Abort;
					return false;
				}
			}
			// Layout names are reassigned after any load except one where the manager's ErrorCode
			// is 100.
			if (PhotoAlbum.PhotoAlbumFormatManagementBook.Instance.ErrorCode != 100) {
				PhotoAlbum.PhotoAlbumBookModel.Instance.SetLayoutName();
			}
			graphics.Dispose();
			return ret;
		}
		/// <summary>
		/// フォーム情報を基に現在のレイアウト情報を設定する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void comboBoxLayoutType_SelectionChangeCommitted(object sender, EventArgs e) {
			// SelectionChangeCommitted fires only for user changes. The programmatic selections in
			// InitLayoutCombobox and buttonEnvSetting_Click therefore don't rebuild through this
			// handler.
			this.SetPhotoAlbumObj();
			this.CretaPreviewImage();
		}
		/// <summary>
		/// 写真リストビューダブルクリック開始前
		/// </summary>
		protected bool PhotoDoubleClick { get; set; }
		/// <summary>
		/// ダブルクリック時に１枚表示にする
		/// </summary>
		protected virtual void listViewPhoto_DoubleClick(object sender, EventArgs e) {

			// Clears the flag that listViewPhoto_MouseDown set. Single clicks after this can
			// toggle checks again.
			this.PhotoDoubleClick = false;

			if (listViewPhoto.SelectedItems.Count > 0) {
				ListViewItem item = listViewPhoto.SelectedItems[0];
				ShowJpeg(item);
			}
		}
		/// <summary>
		/// チェック状態の変更時にチェック一覧を更新する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void listViewPhoto_ItemCheck(object sender, ItemCheckEventArgs e) {
			// While a double click is in progress the toggle is cancelled, so opening an image
			// doesn't change its check mark.
			if (this.PhotoDoubleClick) {
				e.NewValue = e.CurrentValue;
			}
			// ItemCheck fires before the change is applied. NewValue is the state about to be set
			// and can still be overridden.
			DataRow row = this.listViewPhoto.Items[e.Index].Tag as DataRow;
			if (row != null) {
				BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)row["PhotoImage"];
				if (photo != null) {
					//Jpegが存在しない場合はcheckされない
					if (!File.Exists(photo.JpegFullPath)) {
						// A photo with no JPEG on disk can never be checked, whichever way the
						// user clicks.
						e.NewValue = CheckState.Unchecked;
					} else {
						// PhotoAlbumCheckList records checked photos by FileName without
						// duplicates. ClearSortOrder uses it to restore check marks after a
						// rebuild.
						if (e.NewValue == CheckState.Checked) {
							if (0 > model.PhotoAlbumCheckList.FindIndex(x => x == photo.FileName)) {
								model.PhotoAlbumCheckList.Add(photo.FileName);
							}
						} else if (e.NewValue == CheckState.Unchecked) {
							// The removal matches names that contain this file name, not only
							// exact matches.
							if (0 <= model.PhotoAlbumCheckList.FindIndex(x => x == photo.FileName)) {
								model.PhotoAlbumCheckList.RemoveAll(y => y.Contains(photo.FileName));
							}
						}
					}
				}
			}
			// Marks the preview stale only when the final state differs from the current one.
			// Cancelled or forced toggles don't count.
			if (e.NewValue != e.CurrentValue) {
				ChangePreViewTextColor(true);
			}
		}
		/// <summary>
		/// Clicks == 2 marks the second press of a double click before ItemCheck fires for it.
		/// </summary>
		protected virtual void listViewPhoto_MouseDown(object sender, MouseEventArgs e) {
			if (e.Clicks == 2) {
				this.PhotoDoubleClick = true;
				return;
			}
			this.PhotoDoubleClick = false;
		}
		/// <summary>
		/// Removes the insertion mark when the drag leaves the list, so no stale mark remains.
		/// </summary>
		protected virtual void listViewPhoto_DragLeave(object sender, EventArgs e) {
			this.listViewPhoto.InsertionMark.Index = -1;
		}

		protected int PhotoDropIndex { get; set; }

		/// <summary>
		/// [プレビュー更新]ボタンのテキスト色を変更する
		/// </summary>
		/// <param name="change">更新要否フラグ</param>
		protected virtual void ChangePreViewTextColor(bool change) {
			// Blue means the list or the options changed since the last preview. UpdatePreview
			// sets the normal colour again.
			if (change) {
				buttonUpdatePreview.ForeColor = Color.Blue;
			} else {
				buttonUpdatePreview.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// These six option handlers only mark the preview stale. The options take effect at the
		/// next preview or save.
		/// </summary>
		private void radioButtonPhotoAndDrawing_CheckedChanged(object sender, EventArgs e) {
			ChangePreViewTextColor(true);
		}
		private void radioButtonPhoto_CheckedChanged(object sender, EventArgs e) {
			ChangePreViewTextColor(true);
		}
		private void radioButtonWithCover_CheckedChanged(object sender, EventArgs e) {
			ChangePreViewTextColor(true);
		}
		private void radioButtonWithputCover_CheckedChanged(object sender, EventArgs e) {
			ChangePreViewTextColor(true);
		}
		private void radioButton1_CheckedChanged(object sender, EventArgs e) {
			ChangePreViewTextColor(true);
		}
		private void radioButton2_CheckedChanged(object sender, EventArgs e) {
			ChangePreViewTextColor(true);
		}
		/// <summary>
		/// 写真帳と写真出力
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonSaveWithPhoto_Click(object sender, EventArgs e) {

			// 保存先を選択してもらう
			bool Pair = false;  // 属性編集が終わったら設定する

			// Refuses to continue when nothing is checked, before any dialog opens.
			if (this.listViewPhoto.CheckedItems.Count == 0) {
				MessageBox.Show(this, Properties.Resources.SelectedPhotoNotExists,
					Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
				return;
			}

			// ver1.8.1 写真帳保存時の警告メッセージ表示用フラグ
			bool isTamperMessageDladFlg = false;

			// ver1.8.1 加筆:加算表示の場合、改ざん検知処理を行う为、取得した写真リストの削除ブロック確認ループ開始
			if (radioButtonPhotoAndDrawing.Checked == true && model.OutputTamperDetectionMessage == false) {
				// The tamper warning is shown at most once per form session. OnLoad resets the
				// flag, and it is set again only after a completed save.
				foreach (ListViewItem item in this.listViewPhoto.CheckedItems) {
					DataRow row = item.Tag as DataRow;
					if (row != null) {
						BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)row["PhotoImage"];
						if (photo != null){
							// The first checked photo that has drawing blocks triggers the
							// question. Yes stops the search, and No cancels the whole save.
							if (photo.BlockList.Count > 0) {
								isTamperMessageDladFlg = true; // 警告メッセージDLDフラグON
								DialogResult dialogA = MessageBox.Show(this, Properties.Resources.msg_ConfPhotoTamperingDetection, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo);
								if (dialogA != DialogResult.No) { break; }
								else{ return; }//警告メッセージで「いいえ」を選択し、処理を終了
							}
						}
					}
				}
			};

			// The viewer lets the user review the checked photos before saving. Only OK leads on
			// to the save dialog.
			using (PhotoViewer frm = new PhotoViewer()) {

				// Collects the checked photos in display order, the same order the album uses.
				List<BelvoZo.PhotoImage> photoList = new List<BelvoZo.PhotoImage>();
				foreach (ListViewItem item in this.listViewPhoto.CheckedItems) {
					DataRow row = item.Tag as DataRow;
					if (row != null) {
						photoList.Add((BelvoZo.PhotoImage)row["PhotoImage"]);
					}
				}
				if (photoList.Count > 0) {
					// Inside this block model is the local PhotoViewerModel. Outside it, model
					// refers to the form's property again.
					PhotoViewerModel model = new PhotoViewerModel();
					model.photoImageList = photoList;
					try {
						// A saved detail item that doesn't parse falls back to None, so the viewer
						// always opens.
						model.selectDetailItem = (PhotoViewerModel.DetailItem)Enum.Parse(typeof(PhotoViewerModel.DetailItem), Properties.Settings.Default.PhotoAllocationItem, true);
					} catch {
						model.selectDetailItem = PhotoViewerModel.DetailItem.None;
					}

					// The viewer shows the photos in the same drawing mode that the album will
					// use.
					if (radioButtonPhotoAndDrawing.Checked) {
						model.PhotoDispMode = PhotoMode.PhotoAndDrawing;
					} else {
						model.PhotoDispMode = PhotoMode.PurePhoto;
					}
					frm.photoViewerModel = model;

					// コメントボタンを押下した場合に「OK」
					if (frm.ShowDialog(this) == DialogResult.OK) {
						// The detail item chosen in the viewer is saved. PhotoSave later parses it
						// again from the settings.
						Pair = true;
						Properties.Settings.Default.PhotoAllocationItem = Enum.GetName(typeof(PhotoViewerModel.DetailItem), model.selectDetailItem);
					}
				}
			}

			// Without OK from the viewer nothing is saved and no file dialog appears.
			if (Pair) {
				using (SaveFileDialog SaveFileDialog1 = new SaveFileDialog()) {
					// Back in the outer scope, model is the form's PhotoAlbumOutputBookModel. The
					// suggested name is built as in buttonSave_Click.
					SaveFileDialog1.FileName = Path.GetFileNameWithoutExtension(model.FileName);
					if (!String.IsNullOrEmpty(model.ReportName)) {
						SaveFileDialog1.FileName = SaveFileDialog1.FileName + "_" + model.ReportName;
					}

					SaveFileDialog1.Filter = Properties.Resources.ExtFilterXlsx; // Excel形式で楽に出力を選択(要望対応）
					SaveFileDialog1.FilterIndex = 0;
					SaveFileDialog1.Title = Properties.Resources.msg_SelectSaveFile;
					SaveFileDialog1.RestoreDirectory = true;

					// The tamper warning is marked as shown only after a confirmed save dialog.
					// FileSave's outcome doesn't affect the flag.
					if (SaveFileDialog1.ShowDialog(this) == DialogResult.OK) {
						this.Cursor = Cursors.WaitCursor;

						// 写真データも含めて保存をする
						this.FileSave(SaveFileDialog1.FileName, true);

						// ver1.8.1 改ざん検知メッセージ表示ON
						if (isTamperMessageDladFlg) { model.OutputTamperDetectionMessage = true; }
					}
					this.Cursor = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// プレビューの元写真を指定の場所にコピーして書き出す
		/// </summary>
		/// <param name="toFile">書き出し対象の帳票パス</param>
		/// <returns>true:成功 false:失敗</returns>
		bool PhotoSave(string toFile) {
			// Stays true unless an exception occurs. Failures of single photos are not counted
			// separately.
			bool ret = true;
			try {
				char[] invalidChars = Path.GetInvalidFileNameChars();

				//対象一覧で写真を指定の場所にコピー
				List<string> destNameList = new List<string>();
				//作業フォルダ
				string sourceDir = Path.Combine(Path.GetTempPath(), @"AlravioGUI\workPhoto\");
				//作業フォルダチェック
				if (!Directory.Exists(sourceDir)) {
					// Photos without a detail folder are staged in this temp folder first and
					// copied across as a whole at the end.
					Directory.CreateDirectory(sourceDir);
				}

				//コピー先フォルダ
				string destDir = Path.Combine(Path.GetDirectoryName(toFile), Path.GetFileNameWithoutExtension(toFile) + "_Photo");
				// The photo folder is named after the workbook. For example, "plan_Site.xlsx" gets
				// "plan_Site_Photo" beside it.
				if (!Directory.Exists(destDir)) {
					Directory.CreateDirectory(destDir);
				}

				// Only checked photos are exported, in display order, and that order also decides
				// which duplicate name gets the suffix.
				foreach (ListViewItem item in this.listViewPhoto.CheckedItems) {
					DataRow row = item.Tag as DataRow;
					if (row != null) {
						BelvoZo.PhotoImage photo = (BelvoZo.PhotoImage)row["PhotoImage"];
						// Parsing PhotoAllocationItem has no fallback here, unlike
						// buttonSaveWithPhoto_Click. A value that does not parse throws, and the
						// outer catch turns the whole export into a failure. Folders per detail
						// item are used only in CommentFolder viewer mode.
						if (photo != null) {
							//原本jpg
							string jpegFullPath = photo.JpegFullPath;
							//保存名
							string destName = photo.PhtoName;

							//ピン情報のフォルダを作成するかモード
							PhotoViewerModel.DetailItem selectDetailItem = (PhotoViewerModel.DetailItem)Enum.Parse(typeof(PhotoViewerModel.DetailItem), Properties.Settings.Default.PhotoAllocationItem, true);
							//ピン情報名のフォルダ
							string destDetailItemDir = "";
							//環境設定のopton「写真の格納状況をフォルダ名で表現する」
							if (Properties.Settings.Default.PhotoViewerMode == (int)PhotoViewerModel.Mode.CommentFolder) {
								//指定している編集箇所ID(A,B等)をフォルダ名にする
								destDetailItemDir = PhotoViewerModel.GetDetailItemText(photo, selectDetailItem);
							}
							//出力先
							string destPath = sourceDir;

							//ピン情報フォルダ階層にする場合
							if (!String.IsNullOrEmpty(destDetailItemDir)) {
								// フォルダ名運用 使用不可文字を置換する
								destDetailItemDir = String.Concat(destDetailItemDir.Select(c => (c == '¥' ? '_' : c)));
								// After the yen-sign pass, every character that is invalid in a
								// file name becomes '_'. The result is safe to use as a single
								// folder name.
								destDetailItemDir = String.Concat(destDetailItemDir.Select(c => (Enumerable.Contains(invalidChars, c) ? '_' : c)));
								destPath = Path.Combine(destDir, destDetailItemDir);

								//ピン情報フォルダがない場合
								if (!Directory.Exists(destPath)) {
									Directory.CreateDirectory(destPath);
								}
							}

							// The photo name gets the same replacement of invalid characters
							// before it is used as a file name.
							destName = String.Concat(destName.Select(c => (Enumerable.Contains(invalidChars, c) ? '_' : c)));
							string destFile = Path.Combine(destPath, destName);

							// Renaming starts at 2, so the first copy keeps its plain name.
							int count = 2;
							while (true) {
								// Paths are compared case-insensitively. For example, a second
								// "IMG.jpg" in the same folder becomes "IMG (2).jpg". The same
								// name in different detail folders doesn't collide.
								if (destNameList.Find(x => x.ToLower() == destFile.ToLower()) == null) {
									destNameList.Add(destFile);
									break;
								}
								destName = Path.GetFileNameWithoutExtension(destName) + " (" + count + ")" + Path.GetExtension(destName);
								destFile = Path.Combine(destPath, destName);
								count++;
							}


							// Photos are saved with their drawing only in drawing mode and only
							// when they have blocks. All others are copied byte for byte.
							if (radioButtonPhotoAndDrawing.Checked && photo.BlockList.Count > 0) {
								//加筆有り
								PdfViewData.Instance.SaveJpegWithDraw(jpegFullPath, destFile, 80);
							} else {
								//加筆情報なしはそのままファイルコピーを行う
								File.Copy(jpegFullPath, destFile, true);
							}
						}
					}
				}
				// The copy shows the standard shell dialogs. If the user cancels, nothing is
				// copied and no exception is raised.
				try {
					//コピー先フォルダに作業フォルダをコピーする
					Microsoft.VisualBasic.Devices.Computer myComputer = new Microsoft.VisualBasic.Devices.Computer();
					// Merges the staged folder into the photo folder. Files already there with the
					// same name trigger the shell's conflict dialog.
					myComputer.FileSystem.CopyDirectory(sourceDir, destDir, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
				} catch (Exception ex) {
					Console.WriteLine(ex.Message);
					ret = false;
				}

				//いらない作業フォルダを削除
				if (Directory.Exists(sourceDir)) {
					// The staging folder is removed whether the copy succeeded or not.
					Directory.Delete(sourceDir, true);
				}

			} catch (Exception ex) {
				Console.WriteLine(ex.Message);
				ret = false;
			}
			// false makes FileSave show the photo-export failure message and suppress the success
			// message.
			return ret;
		}

		private void comboBoxSortOrder_SelectedIndexChanged(object sender, EventArgs e) {
			// Stays true for the six known entries. The empty text after SelectedIndex = -1 leaves
			// it false, so nothing is sorted.
			bool set = true;
			try {
				ComboBox combobox = (ComboBox)sender;
				// Matching uses the displayed text against the same resource strings the
				// constructor added.
				if (combobox.Text == Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_Date) {
					photoListViewItemSorter.SetOrder(SortOrder.Ascending);
					photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.DateTime);
				} else if (combobox.Text == Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_ID) {
					photoListViewItemSorter.SetOrder(SortOrder.Ascending);
					photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Author);
				} else if (combobox.Text == Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName) {
					photoListViewItemSorter.SetOrder(SortOrder.Ascending);
					photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Pin);
				} else if (combobox.Text == Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_Date_Desc) {
					photoListViewItemSorter.SetOrder(SortOrder.Descending);
					photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.DateTime);
				} else if (combobox.Text == Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_ID_Desc) {
					photoListViewItemSorter.SetOrder(SortOrder.Descending);
					photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Author);
				} else if (combobox.Text == Properties.Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName_Desc) {
					photoListViewItemSorter.SetOrder(SortOrder.Descending);
					photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Pin);
				} else {
					set = false;
				}

				// The chosen comparer is installed only for this one Sort call. The finally block
				// then puts the default back.
				if (set) {
					this.listViewPhoto.ListViewItemSorter = photoListViewItemSorter;
					this.listViewPhoto.Sort();
				}
			} catch (Exception ex) {
				MessageBox.Show(this, Properties.Resources.err_Sort,
						Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} finally {
				// Runs after success, failure and the no-selection case alike, so the default
				// comparer is installed whenever this handler ends.
				if (this.listViewPhoto.ListViewItemSorter != this.photoListViewDefaultSorter) {
					this.listViewPhoto.ListViewItemSorter = this.photoListViewDefaultSorter;
				}
			}
		}
		// 並び順リセット
		private void buttonClearSortorder_Click(object sender, EventArgs e) {
			// Reloads the default order; it is also used after filter changes.
			ClearSortOrder();
		}

		/// <summary>
		/// 並び順リセット
		/// </summary>
		private void ClearSortOrder() {
			// Clear also removes the list's columns. The items are added again right after.
			listViewPhoto.Clear();
			// true asks the model to rebuild the photo data in its default order. The rebuilt rows
			// are then listed with the current filter.
			model.CreatePhotoData(true);
			SetlistViewPhoto();
			// チェックがかかっていなかったら外す処理を入れる
			foreach (ListViewItem item in listViewPhoto.Items) {
				// Every item built by SetlistViewPhoto has a DataRow tag with a non-null photo, so
				// this cast chain holds for the rebuilt list.
				BelvoZo.PhotoImage photo = ((item.Tag as DataRow)["PhotoImage"] as BelvoZo.PhotoImage);
				var fileName = photo.FileName;
				// Check marks come back from PhotoAlbumCheckList by FileName. The values stored in
				// the table are not used here, and each assignment passes through ItemCheck again.
				if (0 <= model.PhotoAlbumCheckList.FindIndex(x => x == fileName)) {
					item.Checked = true;
				} else {
					item.Checked = false;
				}
			}
			// 並び順をクリア
			comboBoxSortOrder.SelectedIndex = -1;
		}
		#endregion
	}
}
