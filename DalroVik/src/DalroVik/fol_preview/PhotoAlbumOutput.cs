/*
 * A Windows Forms window where the user picks, checks, filters and orders photos, builds a photo
 * album workbook from them, previews its pages as images and saves it as an .xlsx file. OnLoad
 * restores window settings and stores message texts on photoAlbumOutputData. OnShown then loads
 * the project XML to collect authors, asks the web API for users, fills the layout and cover
 * combos, builds the photo list and renders the first preview. The photoAlbumOutputData property
 * holds the state shared by every step: view mode, page range, photo and page-image tables, and
 * the check list. Edits to the list turn the preview button blue until CretaPreviewImage rebuilds
 * the preview. Closing saves settings and the list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TCWebAPI;
using DalroVik.Properties;
using BelvoZo;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Utility;

namespace DalroVik.fol_preview
{
	/// <summary>
	/// Almost every member is protected virtual so a derived form can replace it. SavePhotoList,
	/// the sort-order handler and the clear-sort button test `this is ReportOutput` to change or
	/// skip their behaviour for that type.
	/// </summary>
	public class PhotoAlbumOutput : System.Windows.Forms.Form
	{ 
		/// <summary>
		/// Filter settings are shared with the PhotoAlbumPhotoFilter dialog. PhotoFilter reads them
		/// each time the list is rebuilt, SetPhotoFilterText summarises them, and ClearFilter
		/// resets them.
		/// </summary>
		protected PhotoAlbumPhotoFilterData photoAlbumPhotoFilterData = new PhotoAlbumPhotoFilterData();
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.Button buttonUpdatePreview;
		protected System.Windows.Forms.Button buttonSave;
		protected System.Windows.Forms.Button buttonClose;
		protected System.Windows.Forms.Button buttonNextPage;
		protected System.Windows.Forms.Button buttonPrevPage;
		protected System.Windows.Forms.ComboBox comboBoxPage;
		protected System.Windows.Forms.ContextMenuStrip contextMenuStripJpegThumb;
		protected System.Windows.Forms.Button buttonFirstPage;
		protected System.Windows.Forms.Button buttonLastPage;
		protected System.Windows.Forms.ComboBox comboBoxCover;
		protected System.Windows.Forms.ColumnHeader columnPhotographer;
		protected System.Windows.Forms.ColumnHeader columnShotDate;
		protected System.Windows.Forms.ColumnHeader columnTitle;
		protected System.Windows.Forms.ColumnHeader columnComment;
		protected System.Windows.Forms.ColumnHeader columnPinNo;
		protected System.Windows.Forms.ColumnHeader columnPhotoNo;
		protected System.Windows.Forms.Label labelDataInfo;
		protected System.Windows.Forms.Label labelForm;
		protected System.Windows.Forms.ComboBox comboBoxLayoutType;
		protected System.Windows.Forms.Button buttonEnvSetting;
		protected Button buttonUnSelectAll;
		protected Button buttonSelectAll;
		protected GroupBox groupBoxMode;
		protected Button buttonPhotoFilterRelease;
		protected Button buttonPhotoFilter;
		protected Button buttonFrontPhoto;
		protected Button buttonBackPhoto;
		protected Label labelMove;
		protected Label labelCover;
		protected ToolStripMenuItem MenuShowJpage;
		protected ToolStripSeparator toolStripSeparator1;
		protected ToolStripMenuItem 全て選択ToolStripMenuItem;
		protected ToolStripMenuItem 全てチェック解除EToolStripMenuItem;
		protected RadioButton radioButtonPrintLayout;
		protected RadioButton radioButtonScreenFit;
		protected ToolTip toolTip1;
		protected Panel panelViewMode;
		protected SplitContainer splitContainer1;
		protected SplitContainer splitContainer2;
		protected Panel panelPhotoDetail;
		protected Panel panelPreview;
		protected Label labelPages;
		protected Panel panelLayout;
		protected PictureBox pictureBoxLayout;
		/// <summary>
		/// The caller must assign this before the form loads, because OnLoad, OnShown and almost
		/// every handler use it without a null check.
		/// </summary>
		public PhotoAlbumOutputData photoAlbumOutputData
		{
			get;
			set;
		}
        /// <summary>
        /// MouseDown sets this on the second click of a double-click and DoubleClick clears it.
        /// While it is true, ItemCheck keeps the current check state, so a double-click that opens
        /// a photo does not also toggle its checkbox.
        /// </summary>
        protected bool PhotoDoubleClick { get; set; }
        protected int PhotoDropIndex { get; set; }
        protected Panel panelPhotoInfo;
        protected Label labelSortOrder;
        protected Button buttonClearSortorder;
        protected TextBox textBoxPhotoFilter;
        protected Panel panelPhotoList;
        protected ListView listViewPhoto;
        protected Panel panelPhoto;
        protected ListView listViewPhotoDetail;
        protected RadioButton radioButtonPhotoAndDrawing;
        protected RadioButton radioButtonPhoto;
        protected ComboBox comboBoxSortOrder;
        /// <summary>
        /// The sorter the list returns to after any sort, restored in the finally block of the
        /// sort-order handler by reference comparison.
        /// </summary>
        public IndexSortComparer photoListViewDefaultSorter;
        /// <summary>
        /// The sort-order combo sets this comparer's order and mode before Sort is called.
        /// </summary>
        public PhotoListViewItemComparer photoListViewItemSorter;

        /// <summary>
        /// Designer texts are overwritten with resource strings here. Event wiring that the
        /// designer does not provide is also added here.
        /// </summary>
        public PhotoAlbumOutput()
		{
			//MDIウィンドウではないので、コンテナからのイベントフォワードを受け取る
			InitializeComponent();
			// Wheel movement over the preview side turns pages, but the handler acts only in
			// screen-fit mode.
			splitContainer2.Panel2.MouseWheel += new MouseEventHandler(this.panelPreview_MouseWheel);
			// Clicks on the page picture, its panel and the page label all go to
			// panelPreview_Click, which moves keyboard focus to the previous-page button.
			pictureBoxLayout.Click += new EventHandler(this.panelPreview_Click);
			panelLayout.Click += new EventHandler(this.panelPreview_Click);
			labelPages.Click += new EventHandler(this.panelPreview_Click);

			// The Opening handler enables "show image" only when a photo is selected.
			contextMenuStripJpegThumb.Opening += new CancelEventHandler(contextMenuStripJpegThumb_Opening);

			// The initial photo mode follows the global PdfViewData display mode.
			// PhotoAlbumSetting later reads this radio to set the album's Edition flag.
			if (PdfViewData.Instance.PhotoDispMode == PhotoMode.PhotoAndDrawing)
                radioButtonPhotoAndDrawing.Checked = true;
			else
				radioButtonPhoto.Checked = true;

			// 表示文字列作成
			MenuShowJpage.Text = Resources.imagePrint + "(&D)";
			// "(&A)", "(&E)" and "(&D)" give the menu items keyboard access keys.
			全て選択ToolStripMenuItem.Text = Resources.allChoice + "(&A)";
			全てチェック解除EToolStripMenuItem.Text = Resources.allRelease + "(&E)";
			labelForm.Text = Resources.photoBookForm + @": ";
			buttonEnvSetting.Text = Resources.environmentalSetting;
			labelMove.Text = Resources.photoMove + @": ";
			buttonUnSelectAll.Text = Resources.allRelease;
			buttonSelectAll.Text = Resources.allChoice;
			radioButtonPhotoAndDrawing.Text = Resources.photoAddition;
			radioButtonPhoto.Text = Resources.photo1;
			buttonPhotoFilterRelease.Text = Resources.refineClear;
			buttonPhotoFilter.Text = Resources.photoRefine;
			buttonFrontPhoto.Text = Resources.symbol_GreaterThan;
			toolTip1.SetToolTip(buttonFrontPhoto, Resources.photoMoveForward);
			buttonBackPhoto.Text = Resources.symbol_LessThan;
			toolTip1.SetToolTip(buttonBackPhoto, Resources.photoMoveBackward);
			labelDataInfo.Text = Resources.photoInfo;
            columnPhotographer.Text = Resources.Photographer;
            columnShotDate.Text = Resources.ShotDay;
            columnTitle.Text = Resources.Title;
            columnPinNo.Text = Resources.PinName;
            columnPhotoNo.Text = Resources.PhotoNumber;
            columnComment.Text = Resources.Comment;
			labelCover.Text = Resources.cover + ": ";
			buttonLastPage.Text = Resources.symbol_GreaterThan + "|";
			toolTip1.SetToolTip(buttonLastPage, Resources.displayFinalPage);
			buttonFirstPage.Text = "|" + Resources.symbol_LessThan;
			toolTip1.SetToolTip(buttonFirstPage, Resources.firstPageDisplay);
			radioButtonPrintLayout.Text = Resources.printLayout;
			radioButtonScreenFit.Text = Resources.fitScreen;
			buttonUpdatePreview.Text = Resources.previewUpdate;
			buttonSave.Text = Resources.photoBookSave;
			buttonClose.Text = Resources.windowClose;
			buttonNextPage.Text = Resources.symbol_GreaterThan;
			toolTip1.SetToolTip(buttonNextPage, Resources.showNextPage);
			buttonPrevPage.Text = Resources.symbol_LessThan;
			toolTip1.SetToolTip(buttonPrevPage, Resources.dispPreviousPage);
			// This is a placeholder. OnShown clears it, and UpdatePreview replaces it with the
			// formatted page count.
			labelPages.Text = @"/99" + Resources.page1;
            this.Text = Resources.photoBookOutput;
            labelSortOrder.Text = Resources.msg_PhotoAlbumOutputBook_Label_Sort;
            // The six entries are date, ID and pin ascending, then the same three descending. The
            // handler matches the chosen entry by its text, not by its index.
            comboBoxSortOrder.Items.Clear();
            comboBoxSortOrder.Items.Add(Resources.msg_PhotoAlbumOutputBook_ComboBox_Date);
            comboBoxSortOrder.Items.Add(Resources.msg_PhotoAlbumOutputBook_ComboBox_ID);
            comboBoxSortOrder.Items.Add(Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName);
            comboBoxSortOrder.Items.Add(Resources.msg_PhotoAlbumOutputBook_ComboBox_Date_Desc);
            comboBoxSortOrder.Items.Add(Resources.msg_PhotoAlbumOutputBook_ComboBox_ID_Desc);
            comboBoxSortOrder.Items.Add(Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName_Desc);
            buttonClearSortorder.Text = Resources.button_ClearSortorder;

            // Both sorters are created once and reused for the life of the form.
            photoListViewItemSorter = new PhotoListViewItemComparer();
            photoListViewDefaultSorter = new IndexSortComparer();
        }

        protected virtual void contextMenuStripJpegThumb_Opening(object sender, CancelEventArgs e)
		{
			// The thumbnail context menu can show an image only when a photo is selected.
			MenuShowJpage.Enabled = (listViewPhoto.SelectedItems.Count != 0);
		}

		protected virtual void panelPreview_MouseWheel(object sender, MouseEventArgs e)
		{
			// Delta comes in steps of 120 per wheel notch. One notch up with 3 scroll lines gives
			// 120*3/120 = 3. Only the sign is used, so each event moves exactly one page. When the
			// scroll-lines setting is 0, d is 0 and nothing happens.
			int d = e.Delta * SystemInformation.MouseWheelScrollLines / 120;

			// In print-preview mode the event is ignored here.
			if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT)
			{
				if (d > 0)
					PrevPage();
				if (d < 0)
					NextPage();
			}
		}

		protected virtual void panelPreview_Click(object sender, EventArgs e)
		{
			buttonPrevPage.Focus();
		}

		/// <summary>
		/// top 以下のすべてのコントロールの配列を返します。
		/// </summary>
		/// <param name="top">階層の最上位にあるコントロール</param>
		/// <returns>top 以下のすべてのコントロールの配列</returns>
		protected virtual Control[] GetAllControls(Control top)
		{
			// Controls are collected depth first: each child comes before its own descendants. The
			// result holds every nested control but not top itself.
			System.Collections.ArrayList controls = new System.Collections.ArrayList();
			foreach (Control c in top.Controls)
			{
				controls.Add(c);
				//子コントロールを再帰処理する
				controls.AddRange(GetAllControls(c));
			}
			return (Control[])controls.ToArray(typeof(Control));
		}

		protected override void OnLoad(EventArgs e)
		{
			// In design mode, base.OnLoad and all model setup are skipped, so Load event handlers
			// do not run there either.
			if (this.DesignMode)
				return;

			base.OnLoad(e);

			// FileSave uses these stored messages for its confirmation, success and failure
			// dialogs.
			photoAlbumOutputData.tabMode = EnvSettingModel.TabMode.PhotoAlbumOnly;
			photoAlbumOutputData.msgFinishSave = Resources.FinishSavePhotoAlbum;
			photoAlbumOutputData.msgFailSave = Resources.err_FailSavePhotoAlbum;
            photoAlbumOutputData.msgConfRestore = Resources.msg_ConfPhotoAlbumRestore;
            
            // Saved bounds and splitter position are applied before the form is first shown.
            ApplySettings();
		}

		protected override void OnShown(EventArgs e)
		{
			// The control list is taken before anything is hidden, so the same set can be made
			// visible again after the try block, even if setup throws.
			this.Cursor = Cursors.WaitCursor;
            
            Control[] controls = GetAllControls(this);

            try
            {
                // 写真表示用の縦横サイズを設定する
                if (ApplicationData.Instance.viewPhotoThumbnail != null)
                {
                    //ListViewItemの大きさを変更する
                    Size isize = ApplicationData.Instance.viewPhotoThumbnail.imageList.ImageSize;
                    // Item spacing is the thumbnail size plus 10 pixels, and the height also adds
                    // one font line for the caption. For example, 160x120 thumbnails with a
                    // 12-pixel font give 170 x 142.
                    Font fsize = Control.DefaultFont;
                    WindowUtility.ListViewItem_SetSpacing(listViewPhoto,
                        (short)(isize.Width + 10), (short)(isize.Height + fsize.Height + 10));
                }
                ControlUtility.EnableDoubleBuffering(listViewPhoto);
                ControlUtility.EnableDoubleBuffering(listViewPhotoDetail);

                // Every control stays hidden while data loads. They are shown again after the
                // try/catch, whether or not setup completed.
                foreach (Control c in controls)
                    c.Visible = false;

                labelPages.Text = "";

                // A new IndexSortComparer instance is installed. It is not the
                // photoListViewDefaultSorter object, so the two differ by reference until a
                // sort-order change swaps them.
                this.listViewPhoto.ListViewItemSorter = new IndexSortComparer();

                // Green is the colour of the insertion mark that DragOver shows during
                // drag-and-drop.
                this.listViewPhoto.InsertionMark.Color = Color.Green;

                // A small image list 1 pixel wide and 20 high makes each detail row at least 20
                // pixels tall without showing a visible icon.
                ImageList stateImageList = new ImageList();
                stateImageList.ImageSize = new Size(1, 20);
                this.listViewPhotoDetail.SmallImageList = stateImageList;

                // Nothing is selected yet. listViewPhoto_SelectedIndexChanged enables these
                // buttons again based on the selected position.
                buttonBackPhoto.Enabled = false;
                buttonFrontPhoto.Enabled = false;
                
                // 写真帳名をセット
                InitReportName();

                InitCoverName();

                //ユーザー情報を取得----------------------------------------------------------
                ProgressDialog pd = ProgressDialog.Instance;
                // The progress dialog stays open only while user information is fetched. It is
                // closed after GetUserLastSignIn.
                pd.Show(this);
                pd.Title = Resources.ApplicationTitle;
                pd.Message = Resources.DuringGetUserInfo;

                //WOXにて指定されている全ユーザー
                List<string> alluserList;
                alluserList = new List<string>();

                // With no resolver, XmlDocument does not fetch external DTDs or entities while
                // loading the project XML.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(PdfViewData.Instance.XmlName);

                // This collects distinct authors of live blocks under mark/page/block. A block
                // whose deleteFlg is "1" is skipped; a missing flag or any other value counts as
                // live. A block without an author attribute throws, which ends the rest of setup
                // in the catch.
                foreach (XmlNode pageNode in doc.DocumentElement.SelectNodes("mark/page"))
                {
                    //指定されたユーザーを取得
                    foreach (XmlNode blockNode in pageNode.SelectNodes("block"))
                    {
                        if (!(null != blockNode.Attributes["deleteFlg"] && "1" == blockNode.Attributes["deleteFlg"].Value))
                        {
                            string author = blockNode.Attributes["author"].InnerText;

                            // Duplicates are found by a linear search, so the list keeps authors
                            // in order of first appearance.
                            if (alluserList.Find(delegate (string x) { return (x == author); }) == null)
                            {
                                alluserList.Add(author);
                            }
                        }
                    }
                }

                List<TerioUser> newAlluserList;
                newAlluserList = new List<TerioUser>();

                // The collected account IDs are passed to the web API together with
                // newAlluserList.
                WebApi.IsApiResultError(Class_fuc._WebApi.GetUserByAccountId(alluserList, newAlluserList));

                // The model's xmlUser list is passed to this call. UpdatePhotoDetail and the
                // filter dialog later read that list to map author IDs to users.
                Class_fuc._WebApi.GetUserLastSignIn(ApplicationData.Instance.SelectProjectID, photoAlbumOutputData.xmlUser);
                pd.Close();

                //セクションリストが取得できていないときは作成する
                if (ApplicationData.Instance.CloneSectionList().Count == 0)
                    ApplicationData.Instance.CreateSectionList();

                //ビューモードの設定
                if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT)
                    radioButtonScreenFit.Checked = true;

                // Checking either radio raises its CheckedChanged handler, which stores the mode
                // on the model and calls UpdatePreview.
                if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
                    radioButtonPrintLayout.Checked = true;

                // Order matters here. The format table must exist before the layout and cover
                // combos bind to it. Both combos need selections before SetPhotoAlbumObj and
                // SetCoverObj read them. Photo data must exist before the list is filled. The
                // album object must be set before CretaPreviewImage builds the preview.
                InitFormat();
                InitLayoutCombobox();
                InitCoverCombobox();

                InitTargetData();

                SetlistViewPhoto();
                SetCover();

                SetPhotoAlbumObj();
                SetCoverObj();

                CretaPreviewImage();
            }
            catch (Exception ex)
            {
                // Any exception during setup is only written to the console. The remaining steps
                // are skipped, and the form still opens with whatever was loaded.
                Console.WriteLine(ex.Message);
            }

            foreach (Control c in controls)
                c.Visible = true;

            // This button is hidden again because the loop above has just made every control
            // visible.
            buttonEnvSetting.Visible = false;

            // UpdatePreview runs even after a failed setup. It rebinds the page combo and resets
            // the preview button colour.
            UpdatePreview();

            this.Cursor = Cursors.Default;

			base.OnShown(e);
		}

		protected virtual void SetCover()
		{
			// "なし" is the row SetCoverCombobox inserts to mean "no cover". Only a real cover is
			// loaded, using the screen's vertical DPI.
			if ((string)comboBoxCover.SelectedValue != "なし")
			{
				Graphics g = this.CreateGraphics();
				photoAlbumOutputData.coverCheckFormat.Dpi = g.DpiY;
				photoAlbumOutputData.SetCover((string)comboBoxCover.SelectedValue);
				g.Dispose();
			}
		}

		protected virtual void InitTargetData()
		{
			//写真帳データ作成
			PhotoDLEndCallBack mDlEndCallBack = new PhotoDLEndCallBack(UpdatelistViewPhoto);
			ApplicationData.Instance.AddPhotoDLEndCallBack(mDlEndCallBack);
			photoAlbumOutputData.CreatePhotoData(false);

			// An empty string means the saved sort order was read without problems. Any other text
			// is shown as a warning, and loading continues.
			string failMsg = photoAlbumOutputData.GetmsgFailSortRead();
			if (failMsg != "")
			{
				MessageBox.Show(this, failMsg, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		protected virtual void InitLayoutCombobox()
		{
			//ComboBoxにレイアウト情報を入れる
			SetLayoutCombobox();
			// The last layout is restored by sheet name. If no row matches, SelectedValue is null,
			// the string cast gives null, and the first row is selected instead.
			comboBoxLayoutType.SelectedValue = Settings.Default.ReportSheetName;
			if (string.IsNullOrEmpty((string)comboBoxLayoutType.SelectedValue))
			{
				comboBoxLayoutType.SelectedIndex = 0;
			}
		}

		protected virtual void InitCoverCombobox()
		{
			//ComboBoxに表紙情報を入れる
			SetCoverCombobox();
			// The last cover is restored the same way. Index 0 is the "なし" row, so an unmatched
			// name falls back to no cover.
			comboBoxCover.SelectedValue = Settings.Default.ReportCoverName;
			if (string.IsNullOrEmpty((string)comboBoxCover.SelectedValue))
			{
				comboBoxCover.SelectedIndex = 0;
			}
		}

		protected virtual void InitFormat()
		{
			// The shared format table is built only when it has no rows, so later openings reuse
			// the table that is already loaded.
			if (PhotoAlbum.PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows.Count == 0)
				InitPhotoAlbumFormat();
		}

		protected virtual void InitReportName()
		{
			// "Vertical3Left" is the default layout when none is saved. SetPhotoAlbumObj also
			// falls back to this name.
			if (string.IsNullOrEmpty(Settings.Default.ReportSheetName))
				Settings.Default.ReportSheetName = "Vertical3Left";
		}

		protected virtual void InitCoverName()
		{
			if (string.IsNullOrEmpty(Settings.Default.ReportCoverName))
				Settings.Default.ReportCoverName = "なし";
		}

		protected virtual void ApplySettings()
		{
			// The default location is kept so it can be restored if the saved bounds are off every
			// screen.
			Point location = this.Location;

			this.Bounds = Settings.Default.PhotoAlbumOutputBounds;
			try
			{
				// Setting SplitterDistance can throw when the saved value does not fit the panel
				// minimums of 538 and 476 at the current width. Any exception is swallowed, and
				// the designer distance of 576 stays.
				splitContainer1.SplitterDistance = Settings.Default.PhotoAlbumOutputSplit1Distance;
			}
			catch
			{
			}

			// The state is forced to Normal so the restored bounds are the ones actually shown.
			this.WindowState = FormWindowState.Normal;

			// When the saved rectangle does not overlap the working area of the form's screen (for
			// example, it was saved on a monitor that is gone), only the location is reverted; the
			// saved size is kept.
			if (!Screen.GetWorkingArea(this).IntersectsWith(Bounds))
			{
				this.Location = location;
			}
		}

		protected virtual void UpdatePreview()
		{
			// The page combo is rebound because the page-image table may have new rows after a
			// rebuild. Then the page count is shown, the current page is redrawn, and the preview
			// button returns to its normal colour.
			SetPageCombobox();
			// Resources.Page is a format string that takes pageMax as its only argument.
			labelPages.Text = string.Format(Resources.Page, photoAlbumOutputData.pageMax);
			ChangeLayout();
			ChangePreViewTextColor(false);
		}

		protected virtual void SetPageCombobox()
		{
			//レイアウト情報
			comboBoxPage.DisplayMember = "PageNo";
			comboBoxPage.ValueMember = "PageNo";

			// DataSource is assigned after DisplayMember and ValueMember so the binding uses the
			// PageNo column from the start.
			comboBoxPage.DataSource = photoAlbumOutputData.photoAlbumImageTable;
		}

		protected virtual void PrevPage()
		{
			// プレビューページ
			int cp = Convert.ToInt32(comboBoxPage.SelectedValue);

			// Page values are compared as strings in the table, so the target page is set as text.
			// For example, on page 3 with pageMin 1 the value becomes "2", and
			// SelectedValueChanged redraws.
			if (cp > photoAlbumOutputData.pageMin)
				comboBoxPage.SelectedValue = (cp - 1).ToString();
		}

		protected virtual void NextPage()
		{
			// プレビューページ
			int cp = Convert.ToInt32(comboBoxPage.SelectedValue);

			// This is the upper bound. On the last page (cp equal to pageMax) nothing changes.
			if (cp < photoAlbumOutputData.pageMax)
				comboBoxPage.SelectedValue = (cp + 1).ToString();
		}

		protected virtual void comboBoxPage_SelectedValueChanged(object sender, EventArgs e)
		{
			ChangeLayout();
		}

		/// <summary>
		/// Finds the selected page's row by primary key in the bound table, shows its "Image"
		/// column in pictureBoxLayout, and then enables the four paging buttons. Rows.Find requires
		/// the table to have a primary key, which is matched here against the page-number string.
		/// </summary>
		protected virtual void ChangeLayout()
		{
			// This guard covers calls made before SetPageCombobox has bound the combo, and cases
			// where no page is selected.
			if ((!string.IsNullOrEmpty(comboBoxPage.DisplayMember)) && (!string.IsNullOrEmpty(comboBoxPage.ValueMember)) &&
				(!string.IsNullOrEmpty((string)comboBoxPage.SelectedValue)))
			{
				DataRow dr;

				dr = ((DataTable)comboBoxPage.DataSource).Rows.Find((string)comboBoxPage.SelectedValue);
				if (dr != null)
				{
					try
					{
						// 表示形式に合わせてサイズを設定する
						if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.SCREEN_FIT)
						{
							pictureBoxLayout.Dock = DockStyle.Fill;
							pictureBoxLayout.SizeMode = PictureBoxSizeMode.Zoom;
						}

						if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
						{
							pictureBoxLayout.Dock = DockStyle.None;
							pictureBoxLayout.SizeMode = PictureBoxSizeMode.AutoSize;
						}

                        // Original 24bit画像を 32bit画像に変換する
                        Image img = new Bitmap(((Bitmap)dr["Image"]).Width, ((Bitmap)dr["Image"]).Height, PixelFormat.Format32bppArgb);
                        using (Graphics g = Graphics.FromImage(img))
                        {
                            g.DrawImage((Image)dr["Image"], 0, 0);
                        }

                        pictureBoxLayout.InitialImage = null;
                        pictureBoxLayout.Image = img;
                    }
					catch (Exception)
					{
					}
				}
			}

			// Example: with pageMin 1 and pageMax 5 on page 1, First and Prev are disabled and
			// Next and Last are enabled. With a single page, all four are disabled.
			if (comboBoxPage.SelectedValue != null)
			{
				buttonFirstPage.Enabled = (Convert.ToInt32(comboBoxPage.SelectedValue) == photoAlbumOutputData.pageMin ? false : true);
				buttonPrevPage.Enabled = (Convert.ToInt32(comboBoxPage.SelectedValue) > photoAlbumOutputData.pageMin ? true : false);
				buttonNextPage.Enabled = (Convert.ToInt32(comboBoxPage.SelectedValue) < photoAlbumOutputData.pageMax ? true : false);
				buttonLastPage.Enabled = (Convert.ToInt32(comboBoxPage.SelectedValue) == photoAlbumOutputData.pageMax ? false : true);
			}
		}

		/// <summary>
		/// Rebuilds the thumbnail list from photoTable in table order, skipping rows with no image
		/// and rows that PhotoFilter rejects. ImageIndex is the table row index, so thumbnails in
		/// photoImageList stay aligned even when rows are skipped: if row 1 is filtered out, the
		/// item for row 2 still uses image 2. Tag holds the DataRow, so later code finds data
		/// regardless of list position.
		/// </summary>
		protected virtual void SetlistViewPhoto(bool clearFlg = false)
		{
			listViewPhoto.BeginUpdate();
			this.listViewPhoto.Items.Clear();

			try
			{
				for (int i = 0; i < photoAlbumOutputData.photoTable.Rows.Count; i++)
				{
					//DataTableレコード記載順に表示する
					PhotoImage photoImage = (PhotoImage)(photoAlbumOutputData.photoTable.Rows[i]["PhotoImage"]);

					if (photoImage != null)
					{
						if (!PhotoFilter(photoImage))
							continue;

						ListViewItem item = this.listViewPhoto.Items.Add(photoImage.Title + @" (" + photoImage.GetFlagNo() + @")");
						item.ImageIndex = i;
						// The check state comes from the table's "Checked" column. Because the
						// item is already in the list, this assignment can raise ItemCheck, which
						// may force the item off when its file is missing and updates
						// PhotoAlbumCheckList.
						item.Checked = (bool)photoAlbumOutputData.photoTable.Rows[i]["Checked"];
						item.Tag = photoAlbumOutputData.photoTable.Rows[i];
					}
				}

				// The image list is assigned after all items are added.
				this.listViewPhoto.LargeImageList = photoAlbumOutputData.photoImageList;
			}
			catch (Exception)
			{
			}

			listViewPhoto.EndUpdate();
		}

		protected virtual void UpdatelistViewPhoto()
		{
			// This is the download-finished callback. The model refreshes photo data, and the list
			// repaints so new thumbnails appear. Items are not rebuilt.
			photoAlbumOutputData.UpdatePhotoDataPhoto();
			listViewPhoto.Refresh();
		}

		protected virtual void listViewPhoto_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdatePhotoDetail();
			// Both move buttons are disabled first, then enabled by position. Back is off at index
			// 0 and Front is off at the last index, so a single-item list leaves both disabled.
			buttonBackPhoto.Enabled = false;
			buttonFrontPhoto.Enabled = false;
			if (listViewPhoto.SelectedItems.Count > 0)
			{
				buttonBackPhoto.Enabled = (listViewPhoto.SelectedIndices[0] == 0 ? false : true);
				buttonFrontPhoto.Enabled = (listViewPhoto.SelectedIndices[0] == listViewPhoto.Items.Count - 1 ? false : true);
			}
		}

		protected virtual void UpdatePhotoDetail()
		{
			// SelectedIndexChanged also fires when the selection is cleared. In that case the
			// detail row from the previous selection stays.
			if (listViewPhoto.SelectedItems.Count == 0)
				return;

			// 一覧の表示順とphotoTableの行数が一致していないことを認識できていなかったので、Tag値で参照を行う

			listViewPhotoDetail.Items.Clear();

			// MultiSelect is false, so SelectedItems holds at most one item.
			listViewPhotoDetail.BeginUpdate();
			if (listViewPhoto.SelectedItems.Count > 0)
			{
				ListViewItem item = listViewPhoto.SelectedItems[0];
				if (item != null)
				{
					DataRow dr = item.Tag as DataRow;
					if (dr != null)
					{
						PhotoImage photoImage = (PhotoImage)dr["PhotoImage"];
						if (photoImage != null)
						{
							// 撮影者
							string author = "";
							// Each field is read in its own try block, so a property that throws
							// leaves only its own column empty.
							try
							{
								// The author ID is mapped to a user name. When no user matches,
								// the raw ID is shown; if xmlUser is null, the exception leaves
								// the column empty.
								TCWebAPI.TerioUser user = photoAlbumOutputData.xmlUser.Find(delegate (TCWebAPI.TerioUser x) { return x.Id == photoImage.Author; });
								if (user != null)
								{
									author = user.Name;
								}
								else
								{
									author = photoImage.Author;
								}
							}
							catch (Exception)
							{
							}

							// 撮影日時
							string day = "";
							try
							{
								day = photoImage.Time;
							}
							catch (Exception)
							{
							}

							// 写真タイトル
							string title = "";
							try
							{
								title = photoImage.Title;
							}
							catch (Exception)
							{
							}

							// コメント
							string lineComment = "";
							try
							{
								// Comment lines are joined with commas: ["a","b"] gives "a,b". An
								// empty first line adds no comma, so ["","b"] gives "b".
								foreach (string v in photoImage.LineComment)
								{
									if (!string.IsNullOrEmpty(lineComment))
										lineComment += @",";

									lineComment += v;
								}
							}
							catch (Exception)
							{
							}

							// ピン種類名
							string pin = "";
							try
							{
								pin = photoImage.GetFlagNo();
							}
							catch (Exception)
							{
							}

							// 写真番号/総撮影写真数
							string num = "";
							try
							{
								// Shows the photo number over the pin's photo count, for example
								// "2/5". A missing ParentBlock throws, and the column stays empty.
								num = photoImage.GetPhotoNo().ToString() + @"/" + photoImage.ParentBlock.PhotoOfPin.ToString();
							}
							catch (Exception)
							{
							}

							// The six values follow the header order: photographer, date, title,
							// comment, pin, number. Image index 0 refers to the 1x20 state list
							// that sets the row height.
							item = new ListViewItem(new string[] { author, day, title, lineComment, pin, num }, 0);
							listViewPhotoDetail.Items.Add(item);
						}
					}
				}
			}
			listViewPhotoDetail.EndUpdate();
		}

		protected virtual void BackPhoto()
		{
			if (listViewPhoto.SelectedItems.Count == 0)
				return;

			if (listViewPhoto.SelectedItems[0].Index == 0)
				return;

			// Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
			System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
			this.listViewPhoto.ListViewItemSorter = null;
			this.listViewPhoto.BeginUpdate();
			// The target index is computed before removal. An item at index 3 is removed and
			// reinserted at 2.
			int i = listViewPhoto.SelectedItems[0].Index - 1;
			ListViewItem item = this.listViewPhoto.SelectedItems[0];
			this.listViewPhoto.Items.Remove(item);
			this.listViewPhoto.Items.Insert(i, item);
			this.listViewPhoto.Items[i].EnsureVisible();
			this.listViewPhoto.EndUpdate();
			// The saved sorter is restored only after EndUpdate, so the move is not undone by a
			// sort at EndUpdate.
			this.listViewPhoto.ListViewItemSorter = moveSorter;
			// SelectedItems[0] is read again, so this relies on the moved item still being
			// selected after it is reinserted.
			this.listViewPhoto.Select();
			this.listViewPhoto.SelectedItems[0].Focused = true;
            // A manual move invalidates the applied sort, so the sort combo is cleared. Its
            // handler then sees empty text, does not sort, and restores the default sorter. The
            // preview is marked out of date.
            comboBoxSortOrder.SelectedIndex = -1;
            ChangePreViewTextColor(true);

        }

		protected virtual void buttonBackPhoto_Click(object sender, EventArgs e)
		{
			BackPhoto();
		}

		/// <summary>
		/// This mirrors BackPhoto: the selected item moves one place later, and nothing happens
		/// when it is already last.
		/// </summary>
		protected virtual void FrontPhoto()
		{
			if (listViewPhoto.SelectedItems.Count == 0)
				return;

			if (listViewPhoto.SelectedItems[0].Index == listViewPhoto.Items.Count - 1)
				return;

			// Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
			System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
			this.listViewPhoto.ListViewItemSorter = null;
			this.listViewPhoto.BeginUpdate();
			// An item at index 3 is removed and reinserted at 4, which is the old position of the
			// item that followed it.
			int i = listViewPhoto.SelectedItems[0].Index + 1;
			ListViewItem item = this.listViewPhoto.SelectedItems[0];
			this.listViewPhoto.Items.Remove(item);
			this.listViewPhoto.Items.Insert(i, item);
			this.listViewPhoto.Items[i].EnsureVisible();
			this.listViewPhoto.EndUpdate();
			this.listViewPhoto.ListViewItemSorter = moveSorter;
			this.listViewPhoto.Select();
			this.listViewPhoto.SelectedItems[0].Focused = true;
            comboBoxSortOrder.SelectedIndex = -1;
            ChangePreViewTextColor(true);
        }

		protected virtual void buttonFrontPhoto_Click(object sender, EventArgs e)
		{
			FrontPhoto();
		}

		/// <summary>
		/// Writes each listed item's check state to the model by its UniqueKey, so checks survive a
		/// rebuild of the list. Rows hidden by the current filter keep whatever state the model
		/// already has.
		/// </summary>
		protected virtual void UpdateCheckState()
		{
			//再掲フラグのリストを更新
			foreach (ListViewItem item in listViewPhoto.Items)
			{
				DataRow dr = item.Tag as DataRow;
				if (dr != null)
				{
					photoAlbumOutputData.UpdateCheckState((string)dr["UniqueKey"], item.Checked);
				}
			}
		}

		/// <summary>
		/// Prepares the album object. It rejects a custom format with a nonzero error code, sets
		/// Edition from the photo-mode radio, replaces the photos with the checked items, and
		/// attaches one capture of the main drawing preview plus the PDF view name. It returns
		/// false only for the format error.
		/// </summary>
		protected virtual bool PhotoAlbumSetting(ref PhotoAlbum.PhotoAlbumBase photoAlbumObj)
		{
			if ((photoAlbumObj.Type == PhotoAlbum.PhotoAlbumType.Custom) && (((PhotoAlbum.PhotoAlbumCustom)photoAlbumObj).photoAlbumCheckFormat.ErrorCode != 0))
			{
				System.Windows.Forms.MessageBox.Show(this, ((PhotoAlbum.PhotoAlbumCustom)photoAlbumObj).photoAlbumCheckFormat.ErrorMessage, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if (radioButtonPhotoAndDrawing.Checked)
				photoAlbumObj.Edition = true;
			else
				photoAlbumObj.Edition = false;

			photoAlbumObj.RemoveAllPhotoImage();
			// CheckedItems are enumerated in list order, so the album follows the user's manual or
			// sorted order.
			foreach (ListViewItem photoItem in listViewPhoto.CheckedItems)
			{
				DataRow dr = photoItem.Tag as DataRow;
				if (dr != null)
				{
					PhotoImage photoImage = (PhotoImage)dr["PhotoImage"];
					if (photoImage != null)
						photoAlbumObj.AddPhotoImage(photoImage);
				}
			}

			photoAlbumObj.RemoveAllDrawingCapture();
			photoAlbumObj.RemoveAllFileName();

			Bitmap drawCapture = null;

			// WOXプレビュー領域の描画取得
			Rectangle prevRect = new Rectangle(0, 0, PdfViewData.Instance.DrawAreaSize.Width, PdfViewData.Instance.DrawAreaSize.Height);

			// 描画画像領域の描画取得
			Rectangle drawImageRect = new Rectangle(
				PdfViewData.Instance.DrawImagePos.X,
				PdfViewData.Instance.DrawImagePos.Y,
				PdfViewData.Instance.DrawImageSize.Width,
				PdfViewData.Instance.DrawImageSize.Height);

			// Space taken by visible scroll bars is subtracted from the visible preview area
			// before it is intersected with the drawing.
			if (ApplicationData.Instance.preViewPanel.IsHScrollBarVisible())
				prevRect.Width -= SystemInformation.VerticalScrollBarWidth;

			if (ApplicationData.Instance.preViewPanel.IsVScrollBarVisible())
				prevRect.Height -= SystemInformation.HorizontalScrollBarHeight;

			// 描画取得領域算出
			Rectangle intersectRect = Rectangle.Intersect(prevRect, drawImageRect);

			// When the two areas do not overlap, drawCapture stays null, and null is what
			// AddDrawingCapture receives.
			if (!intersectRect.IsEmpty)
			{
				// 取得領域が作成できる場合は取得
				drawCapture = new Bitmap(intersectRect.Width, intersectRect.Height);
				Graphics g = Graphics.FromImage(drawCapture);
				// The whole panel is captured, then only the intersecting region is copied pixel
				// for pixel to the origin of the new bitmap.
				Bitmap b = ControlUtility.CaptureControl(ApplicationData.Instance.preViewPanel);
				Rectangle srcRect = new Rectangle(intersectRect.Left, intersectRect.Top, intersectRect.Width, intersectRect.Height);
				Rectangle dstRect = new Rectangle(0, 0, intersectRect.Width, intersectRect.Height);
				g.DrawImage(b, dstRect, srcRect, GraphicsUnit.Pixel);
				g.Dispose();
			}

			photoAlbumObj.AddDrawingCapture(drawCapture);
			photoAlbumObj.AddFileName(PdfViewData.Instance.PdfViewName);

			return true;
		}

		/// <summary>
		/// プレビュー画像を生成する
		/// </summary>
		protected virtual void CretaPreviewImage()
		{
			// Builds the album into a temporary .xlsx with MakeReport, renders the "Report" sheet
			// and, when a cover is chosen, the "Cover" sheet into page images with
			// CreateFormatImage, refreshes the preview, and deletes the temporary file. A missing
			// album object or a format error returns without changing the preview.
			PhotoAlbum.PhotoAlbumBase photoAlbumObj = photoAlbumOutputData.GetPhotoAlbumObj();
			if (photoAlbumObj == null)
				return;

			if (PhotoAlbumSetting(ref photoAlbumObj) == false)
				return;

			// プレビュー用にテンポラリファイル名を作成
			string prevFileName = Path.Combine(PhotoAlbum.PhotoAlbumData.Instance.GetTempReportFolder(), Path.GetRandomFileName());
			prevFileName = Path.ChangeExtension(prevFileName, @"xlsx");

			string coverName = "";
			// 表紙設定
			if ((string)comboBoxCover.SelectedValue != "なし")
			{
				coverName = (string)comboBoxCover.SelectedValue;
				photoAlbumObj.CoverCheckFormat = photoAlbumOutputData.coverCheckFormat;
			}
			else
				photoAlbumObj.CoverCheckFormat = null;

			//プレビュー用のファイルを作成する
			if (photoAlbumObj.MakeReport(prevFileName, Class_fuc._WebApi.ThisUser.Name, (string)comboBoxLayoutType.SelectedValue, coverName))
			{
				if (photoAlbumOutputData.CreateFormatImage(prevFileName, @"Report", coverName == "" ? "" : @"Cover"))
				{
					UpdatePreview();
				}
				else
				{
					MessageBox.Show(this, Resources.err_FailCreatePreview, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				// The album object's error number is added to the message so the failure can be
				// told apart.
				string errMsg = Resources.err_FailCreatePreview + @"ErrNo:" + photoAlbumObj.ErrNo.ToString();
				MessageBox.Show(this, errMsg, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// テンポラリファイルを削除する
			if (File.Exists(prevFileName))
				File.Delete(prevFileName);
		}

		protected virtual void buttonUpdatePreview_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			// The wait cursor covers the whole build, including the workbook creation and page
			// rendering.
			CretaPreviewImage();

			this.Cursor = Cursors.Default;
		}

		protected virtual void buttonPrevPage_Click(object sender, EventArgs e)
		{
			PrevPage();
		}

		protected virtual void buttonNextPage_Click(object sender, EventArgs e)
		{
			NextPage();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The temporary folder is deleted first, then settings and the list order are written.
			// The base call comes last.
			PhotoAlbum.PhotoAlbumData.Instance.DeleteTmpFolder();
			SaveSettings();
            SavePhotoList();
            base.OnFormClosing(e);
		}

        /// <summary>
        /// Writes the current list order, one file name per line, overwriting the file. A
        /// ReportOutput instance writes ReportSortResult.txt from each row's BalloonInfo; any other
        /// instance writes PhotoSortResult.txt from each row's PhotoImage. Only items currently
        /// listed, which means those passing the filter, are written. Any failure shows the
        /// err_SortSave warning.
        /// </summary>
        private void SavePhotoList()
        {
            try
            {
                string savePath = "";
                List<string> saveList = new List<string>();

                if (this is ReportOutput)
                {
                    savePath = Report.ReportBookModel.Instance.ReportDir + @"\ReportSortResult.txt";

                    foreach (ListViewItem item in listViewPhoto.Items)
                    {
                        DataRow dr = item.Tag as DataRow;
                        if (dr != null)
                        {
                            BalloonInfo balloon = (BalloonInfo)dr["BalloonInfo"];
                            if (balloon != null)
                            {
                                saveList.Add(balloon.photoImage.FileName);
                            }
                        }
                    }
                }
                else
                {
                    savePath = PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir + @"\PhotoSortResult.txt";

                    foreach (ListViewItem item in listViewPhoto.Items)
                    {
                        DataRow dr = item.Tag as DataRow;
                        if (dr != null)
                        {
                            PhotoImage photo = (PhotoImage)dr["PhotoImage"];
                            if (photo != null)
                            {
                                saveList.Add(photo.FileName);
                            }
                        }
                    }
                }

                // Encoding.Default is the system's ANSI code page, and the false argument replaces
                // any existing file.
                using (StreamWriter sw = new StreamWriter(savePath, false, Encoding.Default))
                {
                    foreach (string writeStr in saveList)
                    {
                        sw.WriteLine(writeStr);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.err_SortSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// When a combo has no selection, null is saved. InitReportName and InitCoverName replace
        /// null with their defaults at the next opening.
        /// </summary>
        protected virtual void SaveSettings()
		{
			Settings.Default.PhotoAlbumOutputBounds = this.Bounds;
			Settings.Default.PhotoAlbumOutputSplit1Distance = splitContainer1.SplitterDistance;
			Settings.Default.ReportSheetName = (string)comboBoxLayoutType.SelectedValue;
			Settings.Default.ReportCoverName = (string)comboBoxCover.SelectedValue;
			Settings.Default.Save();
		}

		protected virtual void MenuShowJpage_Click(object sender, EventArgs e)
		{
			if (listViewPhoto.SelectedItems.Count > 0)
			{
				ShowJpeg(listViewPhoto.SelectedItems[0]);
			}
		}

		/// <summary>
		/// Opens the row's photo in a modal viewer, which is created here with two empty strings.
		/// </summary>
		protected virtual void ShowJpeg(ListViewItem item)
		{
			if (item != null)
			{
				DataRow dr = item.Tag as DataRow;
				if (dr != null)
				{
					PhotoImage photoImage = (PhotoImage)dr["PhotoImage"];
					FormJpegViewr viewr = new FormJpegViewr("", "");
					viewr.LoadJpeg(photoImage);
					viewr.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Each Checked assignment raises ItemCheck, which updates the check list and marks the
		/// preview out of date when the state changes.
		/// </summary>
		protected virtual void 全て選択ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listViewPhoto.Items.Count; i++)
				listViewPhoto.Items[i].Checked = true;
		}

		protected virtual void 全てチェック解除EToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listViewPhoto.Items.Count; i++)
				listViewPhoto.Items[i].Checked = false;
		}

		/// <summary>
		/// Builds the album the same way as the preview, then copies the workbook to fileName,
		/// overwriting any existing file. Any exception shows msgFailSave, and the finally block
		/// always deletes the temporary file.
		/// </summary>
		protected virtual void FileSave(string fileName)
		{
			PhotoAlbum.PhotoAlbumBase photoAlbumObj = photoAlbumOutputData.GetPhotoAlbumObj();
			if (photoAlbumObj == null)
				return;

			if (PhotoAlbumSetting(ref photoAlbumObj) == false)
				return;

			// プレビュー用にテンポラリファイル名を作成
			string prevFileName = Path.Combine(PhotoAlbum.PhotoAlbumData.Instance.GetTempReportFolder(), Path.GetRandomFileName());
			prevFileName = Path.ChangeExtension(prevFileName, @"xlsx");

			try
			{
				string coverName = "";
				// 表紙設定
				if ((string)comboBoxCover.SelectedValue != "なし")
				{
					coverName = (string)comboBoxCover.SelectedValue;
					photoAlbumObj.CoverCheckFormat = photoAlbumOutputData.coverCheckFormat;
				}
				else
					photoAlbumObj.CoverCheckFormat = null;

				if (photoAlbumObj.MakeReport(prevFileName, Class_fuc._WebApi.ThisUser.Name, (string)comboBoxLayoutType.SelectedValue, coverName))
				{
					//ファイルにコピー
					if (File.Exists(prevFileName))
					{
                        // When ExcelUtility.CheckOpen returns false, the user is asked with
                        // msgConfRestore. Yes runs ExcelUtility.OpenSave, and a false result there
                        // shows msgFailSave. The copy below happens in every case.
                        if (!Utility.ExcelUtility.CheckOpen(prevFileName))
                        {
                            if (MessageBox.Show(this, photoAlbumOutputData.msgConfRestore, Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                if (!Utility.ExcelUtility.OpenSave(prevFileName))
                                    MessageBox.Show(this, photoAlbumOutputData.msgFailSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        File.Copy(prevFileName, fileName, true);
                        MessageBox.Show(this, photoAlbumOutputData.msgFinishSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
				}
				else
				{
					string errMsg = photoAlbumOutputData.msgFailSave + @"ErrNo:" + photoAlbumObj.ErrNo.ToString();
					MessageBox.Show(this, errMsg, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch
			{
				MessageBox.Show(this, photoAlbumOutputData.msgFailSave, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// テンポラリファイルを削除する
				if (File.Exists(prevFileName))
					File.Delete(prevFileName);
			}
		}

		protected virtual void buttonSave_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				// 初期設定
				saveFileDialog.FileName = Path.GetFileNameWithoutExtension(photoAlbumOutputData.FileName);

				if (!string.IsNullOrEmpty(photoAlbumOutputData.ReportName))
				{
					saveFileDialog.FileName += @"_" + photoAlbumOutputData.ReportName;
				}

				saveFileDialog.Filter = Resources.ExtFilterXlsx;
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.Title = Resources.msg_SelectSaveFile;
				saveFileDialog.RestoreDirectory = true;

				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.Cursor = Cursors.WaitCursor;

					FileSave(saveFileDialog.FileName);
				}

				// The cursor is reset whether or not the dialog was accepted.
				this.Cursor = Cursors.Default;
			}
		}

		protected virtual void buttonPhotoFilter_Click(object sender, EventArgs e)
		{
			using (PhotoAlbumPhotoFilter view = new PhotoAlbumPhotoFilter())
			{
				// The dialog receives the shared filter object, with its user and section lists
				// refreshed just before it opens.
				view.photoAlbumPhotoFilterData = photoAlbumPhotoFilterData;
				photoAlbumPhotoFilterData.userList = photoAlbumOutputData.xmlUser;
				photoAlbumPhotoFilterData.sectionList = ApplicationData.Instance.CloneSectionList();

				if (view.ShowDialog(this) == DialogResult.OK)
				{
					// After OK, the selection is gone, so both move buttons are disabled. The
					// summary text is rebuilt, current checks are saved to the model, the list is
					// rebuilt under the new filter, and ClearSortOrder then rebuilds it again from
					// fresh data and reapplies checks from PhotoAlbumCheckList.
					this.buttonBackPhoto.Enabled = false;
					this.buttonFrontPhoto.Enabled = false;
					SetPhotoFilterText();
					UpdateCheckState();
					SetlistViewPhoto();
                    this.ClearSortOrder();
					ChangePreViewTextColor(true);
				}
			}
		}

		protected virtual void buttonPhotoFilterRelease_Click(object sender, EventArgs e)
		{
			this.buttonBackPhoto.Enabled = false;
			this.buttonFrontPhoto.Enabled = false;
			// An empty summary means no filter is shown. In that case the filter data is still
			// cleared but the list is not rebuilt.
			bool refresh = false;
			if (string.IsNullOrEmpty(textBoxPhotoFilter.Text))
			{
				refresh = true;
			}

			textBoxPhotoFilter.Text = "";
			photoAlbumPhotoFilterData.ClearFilter();

			if (!refresh)
			{
				UpdateCheckState();
				SetlistViewPhoto();
                this.ClearSortOrder();
            }
        }

		/// <summary>
		/// Builds the read-only summary of the active filter. The parts are added in this order:
		/// photographer, shot-date range, pin colours, comment terms.
		/// </summary>
		protected virtual void SetPhotoFilterText()
		{
			string filter = "";

			if (photoAlbumPhotoFilterData.PhotographerFilterEnable)
			{
				string filterImageAuthorText = "";
				if (photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.Oneself)
					filterImageAuthorText += Resources.Photographer + @": " + Class_fuc._WebApi.ThisUser.Name + @", ";

				if (photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.UserSelect)
				{
					foreach (KeyValuePair<string, string> value in photoAlbumPhotoFilterData.FilterUser)
					{
						// The label is added only while filter is still empty, that is, before the
						// first selected user. Users A and B give "Photographer: A, B, ".
						if (filter == "")
							filter += Resources.Photographer + @": ";
						filterImageAuthorText += value.Value + @", ";
					}
				}

				filter += filterImageAuthorText;
			}

			if (photoAlbumPhotoFilterData.PhotoDateFilterEnable)
			{
				string filterImageDateText = Resources.ShotDay + @" ";

				string filterImageDateStartText = "";
				if (photoAlbumPhotoFilterData.PhotoDateStartEnable)
					filterImageDateStartText += Resources.Start + @": " + photoAlbumPhotoFilterData.PhotoDateStart.ToShortDateString();

				string filterImageDateEndText = "";
				if (photoAlbumPhotoFilterData.PhotoDateEndEnable)
					filterImageDateEndText += Resources.End + @": " + photoAlbumPhotoFilterData.PhotoDateEnd.ToShortDateString();

				// When the date filter is on but neither end is enabled, the date part is left out
				// entirely.
				if (filterImageDateStartText == "" && filterImageDateEndText == "")
					filterImageDateText = "";
				else
					filterImageDateText += filterImageDateStartText + @" " + Resources.periodDate + @" " + filterImageDateEndText;

				filter += filterImageDateText;
			}

			if (photoAlbumPhotoFilterData.photoColorList.Count > 0)
			{
				filter += @", ";
				string colorText = Resources.msg_Color + Resources.msg_FilterDescription_Partition;
				foreach (ColorInfo colorInfo in photoAlbumPhotoFilterData.photoColorList)
				{
					colorText += colorInfo.name + @" ";
				}

				// Removes the trailing space after the last colour name.
				colorText = colorText.Substring(0, colorText.Length - 1);
				filter += colorText;
			}

			if (photoAlbumPhotoFilterData.commentFilterList.Count > 0)
			{
				filter += @", ";
				string commentText = Resources.msg_Comment + Resources.msg_FilterDescription_Partition;
				foreach (string comment in photoAlbumPhotoFilterData.commentFilterList)
				{
					commentText += comment + @" ";
				}

				// Removes the trailing space after the last comment term.
				commentText = commentText.Substring(0, commentText.Length - 1);
				filter += commentText;
			}

			textBoxPhotoFilter.Text = filter;
		}

		/// <summary>
		/// Returns true to keep a photo. Every enabled criterion must pass: photographer, date
		/// range, pin colour and comment terms.
		/// </summary>
		protected virtual bool PhotoFilter(PhotoImage photoImage)
		{
			// カメラマンの絞り込み
			if (photoAlbumPhotoFilterData.PhotographerFilterEnable)
			{
				// カレントユーザーのみ
				if (photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.Oneself && Class_fuc._WebApi.ThisUser.Id != photoImage.Author)
					return false;

				// ユーザーを選択
				if (photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.UserSelect)
				{
					// In UserSelect mode with no users chosen, no photographer restriction
					// applies.
					if (photoAlbumPhotoFilterData.FilterUser.Count > 0 && !photoAlbumPhotoFilterData.FilterUser.ContainsKey(photoImage.Author))
						return false;
				}
			}

			// 期間の絞り込み
			if (photoAlbumPhotoFilterData.PhotoDateFilterEnable)
			{
				try
				{
					// 絞り込み設定の日付を日付型に変換する
					DateTime dt = DateTime.Parse(photoImage.Time);
					DateTime cd = new DateTime(dt.Year, dt.Month, dt.Day);
					DateTime sd = new DateTime(photoAlbumPhotoFilterData.PhotoDateStart.Year, photoAlbumPhotoFilterData.PhotoDateStart.Month, photoAlbumPhotoFilterData.PhotoDateStart.Day);
					DateTime ed = new DateTime(photoAlbumPhotoFilterData.PhotoDateEnd.Year, photoAlbumPhotoFilterData.PhotoDateEnd.Month, photoAlbumPhotoFilterData.PhotoDateEnd.Day);

					if (photoAlbumPhotoFilterData.PhotoDateStartEnable && photoAlbumPhotoFilterData.PhotoDateEndEnable)
					{
						if (cd < sd || cd > ed)
							return false;
					}

					if (photoAlbumPhotoFilterData.PhotoDateStartEnable && !photoAlbumPhotoFilterData.PhotoDateEndEnable)
					{
						if (cd < sd)
							return false;
					}

					if (!photoAlbumPhotoFilterData.PhotoDateStartEnable && photoAlbumPhotoFilterData.PhotoDateEndEnable)
					{
						if (cd > ed)
							return false;
					}
				}
				catch
				{
					return false;
				}
			}

			// ピン色の絞り込み
			if (photoAlbumPhotoFilterData.photoColorList.Count > 0)
			{
				bool colorFilter = true;

				Color ci = photoImage.GetPinColor();
				// The pin colour becomes "#AARRGGBB" in upper-case hex, so opaque red is
				// "#FFFF0000". It is compared with the filter colour in upper case, so filter
				// colours must include alpha to match.
				string ciText = @"#" + ci.A.ToString(@"X2") + ci.R.ToString(@"X2") + ci.G.ToString(@"X2") + ci.B.ToString(@"X2");
                foreach (ColorInfo colorInfo in photoAlbumPhotoFilterData.photoColorList)
                {
                    // A photo with PhotoPaste 1 and no PhotoRect matches only the no-colour entry.
                    // Other photos match by colour text. Matching any one chosen colour is enough
                    // to keep the photo.
                    if ((photoImage.ParentBlock.PhotoPaste == 1) && photoImage.ParentBlock.PhotoRect == null)//「ピン未登録」の場合、写真メモのみ
					{
						if (colorInfo.name == Resources.msg_Filter_Color_NoColor)
							colorFilter = false;
					}
					else
					{
						string colorInfoText = colorInfo.color.ToUpper();
						if (ciText == colorInfoText)
							colorFilter = false;
					}
				}

				// colorFilter stays true only when none of the chosen colours matched.
				if (colorFilter)
					return false;
			}

			// コメントの絞り込み
			if (photoAlbumPhotoFilterData.commentFilterList.Count > 0)
			{
				// コメントを結合した文字列を作る
				StringBuilder commentTitle = new StringBuilder();
				// Title comments and line comments are joined with spaces and upper-cased, so
				// terms match regardless of case.
				foreach (string commentText in photoImage.CommentTitle)
				{
					commentTitle.Append(commentText);
					commentTitle.Append(@" ");
				}

				foreach (string lineComment in photoImage.LineComment)
				{
					commentTitle.Append(lineComment);
					commentTitle.Append(@" ");
				}

				string commentText2 = commentTitle.ToString();
				commentText2 = commentText2.ToUpper();

				bool commentFilter = false;
                // Every term must appear as a substring. The text "WALL CRACK" passes for "crack"
                // and "wall" but fails as soon as "roof" is also a term.
                foreach (string comment in photoAlbumPhotoFilterData.commentFilterList)
                {
                    string commentFilterText = comment.ToUpper();
					if (commentText2.Contains(commentFilterText) == false)
					{
						commentFilter = true;
						break;
					}
				}

				if (commentFilter)
					return false;
			}

			return true;
		}

		protected virtual void panelLayout_MouseEnter(object sender, EventArgs e)
		{
			// Focusing the scrollable panel in print preview lets mouse-wheel input reach it.
			if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
				panelLayout.Focus();
		}

		protected virtual void pictureBoxLayout_MouseEnter(object sender, EventArgs e)
		{
			if (photoAlbumOutputData.viewMode == PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW)
				panelLayout.Focus();
		}

		protected virtual void radioButtonScreenFit_CheckedChanged(object sender, EventArgs e)
		{
			// Both radios raise CheckedChanged on a switch. Only the one that became checked acts,
			// so UpdatePreview runs once.
			if (radioButtonScreenFit.Checked)
			{
				photoAlbumOutputData.viewMode = PhotoAlbumOutputData.ViewMode.SCREEN_FIT;
				UpdatePreview();
			}
		}

		protected virtual void radioButtonPrintLayout_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonPrintLayout.Checked)
			{
				photoAlbumOutputData.viewMode = PhotoAlbumOutputData.ViewMode.PRINT_PREVIEW;

				UpdatePreview();
			}
		}

		protected virtual void FirstPage()
		{
			// pageMin is set as a string to match the PageNo values. SelectedValueChanged then
			// redraws the page.
			comboBoxPage.SelectedValue = photoAlbumOutputData.pageMin.ToString();
		}

		protected virtual void LastPage()
		{
			comboBoxPage.SelectedValue = photoAlbumOutputData.pageMax.ToString();
		}

		protected virtual void buttonFirstPage_Click(object sender, EventArgs e)
		{
			FirstPage();
		}

		protected virtual void buttonLastPage_Click(object sender, EventArgs e)
		{
			LastPage();
		}

		protected virtual void listViewPhoto_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// The drag carries the ListViewItem itself. DragEnter and DragOver accept only that
			// type, so drags from outside are refused.
			listViewPhoto.DoDragDrop(e.Item, DragDropEffects.Move);
		}

		protected virtual void listViewPhoto_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ListViewItem)))
				e.Effect = DragDropEffects.Move;
		}

		protected virtual void listViewPhoto_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ListViewItem)))
			{
				// ドラッグ先を取得
				Point cp = listViewPhoto.PointToClient(new Point(e.X, e.Y));
				if (listViewPhoto.SelectedIndices.Count > 0)
				{
					int i = listViewPhoto.SelectedIndices[0];
				}

				ListViewItem dropItem = listViewPhoto.GetItemAt(cp.X, cp.Y);
				// NearestIndex returns the closest item, or -1 when there is none. The mark goes
				// after the item when the cursor is right of its midpoint. An item with Left 100
				// and Width 80 has its midpoint at 140, so X 150 puts the mark after it.
				int dropIndex = listViewPhoto.InsertionMark.NearestIndex(cp);
				if (dropIndex > -1)
				{
					// 追加場所のRectangle
					Rectangle r = listViewPhoto.GetItemRect(dropIndex);

					// カーソルが前半分の時はアイテム挿入する場所は、挿入したいアイテムの前
					if (cp.X > r.Left + r.Width / 2)
					{
						listViewPhoto.InsertionMark.AppearsAfterItem = true;
					}
					else
					{
						listViewPhoto.InsertionMark.AppearsAfterItem = false;
					}
				}
				// An index of -1 hides the mark.
				listViewPhoto.InsertionMark.Index = dropIndex;
			}
		}

		protected virtual void listViewPhoto_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ListViewItem)))
			{
				ListViewItem movingItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
				int movingItemIndex = listViewPhoto.Items.IndexOf(movingItem);

				// ドロップ先を取得
				Point cp = listViewPhoto.PointToClient(new Point(e.X, e.Y));

				ListViewItem dropItem = listViewPhoto.GetItemAt(cp.X, cp.Y);
				// The drop uses the index the insertion mark last showed, not the item under the
				// cursor, and then hides the mark.
				int dropIndex = listViewPhoto.InsertionMark.Index;
				listViewPhoto.InsertionMark.Index = -1;
				if (dropIndex == -1)
					return;

				// Dropping on the item's own index is ignored. Dropping right after the previous
				// item still proceeds: moving index 2 with the mark after index 1 gives index 2
				// again, so the item stays in place.
				if (movingItemIndex == dropIndex)
					return;

				if (listViewPhoto.InsertionMark.AppearsAfterItem)
					dropIndex++;

				// Mono sorts at EndUpdate by the indexes from before the move, which undoes it.
				System.Collections.IComparer moveSorter = this.listViewPhoto.ListViewItemSorter;
				this.listViewPhoto.ListViewItemSorter = null;
				this.listViewPhoto.BeginUpdate();
				// A copy is inserted before the original is removed, so the target index stays
				// valid. Moving item 0 after item 3 inserts at 4, and removing index 0 leaves it
				// at 3. Moving item 4 before item 1 inserts at 1, and the original, now at 5, is
				// removed.
				this.listViewPhoto.Items.Insert(dropIndex, (ListViewItem)movingItem.Clone());
				this.listViewPhoto.Items.Remove(movingItem);

				// Dropping after the last of 5 items gives index 5. After the insert and removal,
				// 5 items remain, so the index is clamped to 4 for EnsureVisible.
				if (dropIndex >= this.listViewPhoto.Items.Count)
					dropIndex = this.listViewPhoto.Items.Count - 1;

				this.listViewPhoto.Items[dropIndex].EnsureVisible();

				this.listViewPhoto.EndUpdate();
				this.listViewPhoto.ListViewItemSorter = moveSorter;
				movingItem.Selected = true;
                // As with the move buttons, any drop clears the sort choice and marks the preview
                // out of date.
                comboBoxSortOrder.SelectedIndex = -1;
                ChangePreViewTextColor(true);
			}
		}

		protected virtual void buttonSelectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in listViewPhoto.Items)
			{
				item.Checked = true;
			}
			// The preview is marked out of date even when every item was already checked.
			ChangePreViewTextColor(true);
		}

		protected virtual void buttonUnSelectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in listViewPhoto.Items)
			{
				item.Checked = false;
			}
			ChangePreViewTextColor(true);
		}

		/// <summary>
		/// The layout combo shows LayoutType and uses SheetName as its value. That name is what
		/// MakeReport and the saved settings use.
		/// </summary>
		protected virtual void SetLayoutCombobox()
		{
			//レイアウト情報
			comboBoxLayoutType.DisplayMember = "LayoutType";
			comboBoxLayoutType.ValueMember = "SheetName";
			comboBoxLayoutType.DataSource = PhotoAlbum.PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable;
		}

		protected virtual void SetPhotoAlbumObj()
		{
			if (comboBoxLayoutType.SelectedValue != null)
			{
				using (Graphics g = this.CreateGraphics())
				{
					// If the model rejects the chosen sheet, the combo falls back to
					// "Vertical3Left" and loads that; the result of the second call is not
					// checked.
					if (photoAlbumOutputData.SetPhotoAlbumObj((string)comboBoxLayoutType.SelectedValue, g.DpiY) == false)
					{
						comboBoxLayoutType.SelectedValue = "Vertical3Left";
						photoAlbumOutputData.SetPhotoAlbumObj((string)comboBoxLayoutType.SelectedValue, g.DpiY);
					}
				}
			}
		}

		protected virtual void SetCoverObj()
		{
			if (comboBoxCover.SelectedValue != null)
			{
				using (Graphics g = this.CreateGraphics())
				{
					// On failure the selection returns to "なし", and an empty name is passed to the
					// model.
					if (photoAlbumOutputData.SetCoverObj((string)comboBoxCover.SelectedValue, g.DpiY) == false)
					{
						comboBoxCover.SelectedValue = "なし";
						photoAlbumOutputData.SetCoverObj("", g.DpiY);
					}
				}
			}
		}

		/// <summary>
		/// Opens the environment settings dialog, rebuilds both combos, and reselects: the layout
		/// from the saved setting and the cover from its previous selection. Only the album object
		/// whose selection changed is reloaded, and the preview is rebuilt when either changed.
		/// </summary>
		protected virtual void buttonEnvSetting_Click(object sender, EventArgs e)
		{
			//ここまでは、環境設定前のフォーマット
			string prev_ReportName = (string)comboBoxLayoutType.SelectedValue;
			string prev_CoverName = (string)comboBoxCover.SelectedValue;

			using (EnvSetting view = new EnvSetting(ApplicationData.Instance.SelectProjectID))
			{
				EnvSettingModel envSettingModel = new EnvSettingModel();
				envSettingModel.tabMode = photoAlbumOutputData.tabMode;
				view.envSettingModel = envSettingModel;

				view.ShowDialog(this);
				view.Dispose();

				//ここから環境設定後

				//フォーマット設定を更新する
				SetLayoutCombobox();
				if (string.IsNullOrEmpty(Settings.Default.ReportSheetName))
					comboBoxLayoutType.SelectedIndex = 0;
				else
					comboBoxLayoutType.SelectedValue = Settings.Default.ReportSheetName;

				SetCoverCombobox();
				if (string.IsNullOrEmpty(prev_CoverName))
					comboBoxCover.SelectedIndex = 0;
				else
					comboBoxCover.SelectedValue = prev_CoverName;

				//写真帳を作る
				bool CreatePrev = false;
				if (prev_ReportName != (string)comboBoxLayoutType.SelectedValue)
				{
					SetPhotoAlbumObj();
					CreatePrev = true;
				}
				if (prev_CoverName != (string)comboBoxCover.SelectedValue)
				{
					SetCoverObj();
					CreatePrev = true;
				}

				if (CreatePrev)
				{
					CretaPreviewImage();
				}
			}
		}

		///<summary>
		///フォーマット初期設定
		///</summary>
		///<remarks>
		///写真帳のフォーマットを設定する
		///</remarks>
		protected virtual bool InitPhotoAlbumFormat()
		{
			// Sets the format DPI from the screen and builds the shared format table. Error code
			// 100 shows a read-failure message and makes the result false. Layout names are set
			// only when the code is not 100.
			bool result = true;

			using (Graphics g = this.CreateGraphics())
			{
				PhotoAlbum.PhotoAlbumFormatManagement.Instance.Dpi = g.DpiY;
			}

			if (PhotoAlbum.PhotoAlbumFormatManagement.Instance.CreateFormatTable() == false)
			{
				if (PhotoAlbum.PhotoAlbumFormatManagement.Instance.ErrorCode == 100)
				{
					MessageBox.Show(this, Resources.err_ReadPhotoAlbumForm, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					result = false;
				}
			}

			if (PhotoAlbum.PhotoAlbumFormatManagement.Instance.ErrorCode != 100)
			{
				PhotoAlbum.PhotoAlbumData.Instance.SetLayoutName();
			}

			return result;
		}

		protected virtual void comboBoxLayoutType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Committing a new layout reloads the album object and rebuilds the preview
			// immediately.
			SetPhotoAlbumObj();
			CretaPreviewImage();
		}

		protected virtual void listViewPhoto_DoubleClick(object sender, EventArgs e)
		{
			// The flag set by MouseDown is consumed here, so later single clicks toggle checks
			// normally.
			PhotoDoubleClick = false;

			if (listViewPhoto.SelectedItems.Count > 0)
			{
				ListViewItem item = listViewPhoto.SelectedItems[0];
				ShowJpeg(item);
			}
		}

		/// <summary>
		/// Runs in this order: double-click suppression, then a forced uncheck when the JPEG file
		/// is missing (even during a double-click), then check-list upkeep by file name. A file
		/// name is added only if it is not already in the list.
		/// </summary>
		protected virtual void listViewPhoto_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (PhotoDoubleClick)
			{
				e.NewValue = e.CurrentValue;
			}

			DataRow dr = listViewPhoto.Items[e.Index].Tag as DataRow;
			if (dr != null)
			{
				PhotoImage photoImage = (PhotoImage)dr["PhotoImage"];
				if (photoImage != null)
				{
					if (!File.Exists(photoImage.JpegFullPath))
						e.NewValue = CheckState.Unchecked;
					else if (e.NewValue == CheckState.Checked)
					{
						if (photoAlbumOutputData.PhotoAlbumCheckList.FindIndex(delegate (string x) { return x == photoImage.FileName; }) < 0)
							photoAlbumOutputData.PhotoAlbumCheckList.Add(photoImage.FileName);
					}
					else if (e.NewValue == CheckState.Unchecked)
					{
						if (photoAlbumOutputData.PhotoAlbumCheckList.FindIndex(delegate (string x) { return x == photoImage.FileName; }) >= 0)
							photoAlbumOutputData.PhotoAlbumCheckList.RemoveAll(delegate (string y) { return y.Contains(photoImage.FileName); });
					}
				}
			}

			// The preview is marked out of date only when the state really changes.
			if (e.NewValue != e.CurrentValue)
			{
				ChangePreViewTextColor(true);
			}
		}

		protected virtual void listViewPhoto_MouseDown(object sender, MouseEventArgs e)
		{
			// The second press of a double-click reports Clicks 2. The flag it sets is consumed by
			// ItemCheck and DoubleClick.
			if (e.Clicks == 2)
			{
				PhotoDoubleClick = true;
				return;
			}

			PhotoDoubleClick = false;
		}

		protected virtual void listViewPhoto_DragLeave(object sender, EventArgs e)
		{
			listViewPhoto.InsertionMark.Index = -1;
		}

		/// <summary>
		/// Blue text means the preview no longer matches the list. UpdatePreview turns it back to
		/// normal.
		/// </summary>
		protected virtual void ChangePreViewTextColor(bool change)
		{
			if (change)
				buttonUpdatePreview.ForeColor = Color.Blue;
			else
				buttonUpdatePreview.ForeColor = SystemColors.ControlText;
		}

		protected virtual void SetCoverCombobox()
		{
			//レイアウト情報
			comboBoxCover.DisplayMember = "LayoutType";
			comboBoxCover.ValueMember = "SheetName";
			// The shared cover table is copied so the inserted "なし" row does not change it. That
			// row sits at index 0, so SelectedIndex 0 means no cover.
			DataTable dt = PhotoAlbum.PhotoAlbumFormatManagement.Instance.photoAlbumCoverTable.Copy();
			DataRow drNew = dt.NewRow();
			drNew["SheetName"] = "なし";
			drNew["LayoutType"] = "なし";
			drNew["ThumbnailCustom"] = null;
			dt.Rows.InsertAt(drNew, 0);
			comboBoxCover.DataSource = dt;
		}

		protected virtual void comboBoxCover_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Works like SetCover, but the preview is rebuilt afterwards in every case, including
			// "なし".
			if ((string)comboBoxCover.SelectedValue != "なし")
			{
				Graphics g = this.CreateGraphics();
				photoAlbumOutputData.coverCheckFormat.Dpi = g.DpiY;
				photoAlbumOutputData.SetCover((string)comboBoxCover.SelectedValue);
				g.Dispose();
			}

			CretaPreviewImage();
		}

        private void comboBoxSortOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A ReportOutput instance does not sort from this combo.
            if (this is ReportOutput)
            {
                return;
            }

            bool isSort = true;
            try
            {
                ComboBox targetCombo = (ComboBox)sender;

                // Entries are matched by their display text. After SelectedIndex is set to -1 the
                // text is empty, no branch matches, and nothing is sorted.
                if (targetCombo.Text == Resources.msg_PhotoAlbumOutputBook_ComboBox_Date)
                {
                    //写真アイテムを撮影日で 昇順ソートする
                    photoListViewItemSorter.SetOrder(SortOrder.Ascending);
                    photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.DateTime);

                }
                else if (targetCombo.Text == Resources.msg_PhotoAlbumOutputBook_ComboBox_ID)
                {
                    //写真アイテムを撮影者で 昇順ソートする
                    photoListViewItemSorter.SetOrder(SortOrder.Ascending);
                    photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Author);

                }
                else if (targetCombo.Text == Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName)
                {
                    //写真アイテムをピンに関連付き で 昇順ソートする
                    photoListViewItemSorter.SetOrder(SortOrder.Ascending);
                    photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Pin);
                }
                else if (targetCombo.Text == Resources.msg_PhotoAlbumOutputBook_ComboBox_Date_Desc)
                {
                    //写真アイテムを撮影日で 降順ソートする
                    photoListViewItemSorter.SetOrder(SortOrder.Descending);
                    photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.DateTime);

                }
                else if (targetCombo.Text == Resources.msg_PhotoAlbumOutputBook_ComboBox_ID_Desc)
                {
                    //写真アイテムを撮影者で 降順ソートする
                    photoListViewItemSorter.SetOrder(SortOrder.Descending);
                    photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Author);

                }
                else if (targetCombo.Text == Resources.msg_PhotoAlbumOutputBook_ComboBox_NumName_Desc)
                {
                    //写真アイテムをピンに関連付き で 降順ソートする
                    photoListViewItemSorter.SetOrder(SortOrder.Descending);
                    photoListViewItemSorter.SetMode(PhotoListViewItemComparer.ComparerMode.Pin);
                }
                else
                {
                    isSort = false;
                }

                if (isSort)
                {
                    // Assigning the comparer and calling Sort applies the chosen mode once. The
                    // finally block then puts the default sorter back.
                    this.listViewPhoto.ListViewItemSorter = photoListViewItemSorter;
                    this.listViewPhoto.Sort();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.err_Sort, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // This runs even after an error, so the list never keeps the mode comparer.
                if (listViewPhoto.ListViewItemSorter != photoListViewDefaultSorter)
                    this.listViewPhoto.ListViewItemSorter = photoListViewDefaultSorter;
            }
        }

        private void buttonClearSortorder_Click(object sender, EventArgs e)
        {
            if (this is ReportOutput)
            {
                return;
            }
            ClearSortOrder();
        }

        private void ClearSortOrder()
        {
            // ListView.Clear removes items and columns. The data is then rebuilt with
            // CreatePhotoData(true) and relisted under the current filter.
            this.listViewPhoto.Clear();
            photoAlbumOutputData.CreatePhotoData(true);
            SetlistViewPhoto(false);

            //ピンをリストアップしてチェックを付ける
            foreach (ListViewItem item in listViewPhoto.Items)
            {
                // Every Tag is assumed to be a DataRow holding a PhotoImage. Checks are reapplied
                // from PhotoAlbumCheckList by file name, and each assignment raises ItemCheck.
                PhotoImage photoimage = (PhotoImage)(((DataRow)item.Tag)["PhotoImage"]);

                string target = photoimage.FileName;
                if (photoAlbumOutputData.PhotoAlbumCheckList.FindIndex(delegate (string x) { return x == target; }) >= 0)
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }

            // Clearing the combo runs its handler with empty text, which only restores the default
            // sorter.
            this.comboBoxSortOrder.SelectedIndex = -1;

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns non-control components such as the tooltip and the
            // context menu.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード 

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コードエディタで変更しないでください。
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
            this.labelForm = new System.Windows.Forms.Label();
            this.comboBoxLayoutType = new System.Windows.Forms.ComboBox();
            this.buttonEnvSetting = new System.Windows.Forms.Button();
            this.labelMove = new System.Windows.Forms.Label();
            this.buttonUnSelectAll = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.groupBoxMode = new System.Windows.Forms.GroupBox();
            this.radioButtonPhotoAndDrawing = new System.Windows.Forms.RadioButton();
            this.radioButtonPhoto = new System.Windows.Forms.RadioButton();
            this.textBoxPhotoFilter = new System.Windows.Forms.TextBox();
            this.buttonPhotoFilterRelease = new System.Windows.Forms.Button();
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
            this.labelCover = new System.Windows.Forms.Label();
            this.buttonLastPage = new System.Windows.Forms.Button();
            this.comboBoxCover = new System.Windows.Forms.ComboBox();
            this.buttonFirstPage = new System.Windows.Forms.Button();
            this.panelViewMode = new System.Windows.Forms.Panel();
            this.radioButtonPrintLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonScreenFit = new System.Windows.Forms.RadioButton();
            this.buttonUpdatePreview = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonNextPage = new System.Windows.Forms.Button();
            this.buttonPrevPage = new System.Windows.Forms.Button();
            this.labelPages = new System.Windows.Forms.Label();
            this.comboBoxPage = new System.Windows.Forms.ComboBox();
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
            this.groupBoxMode.SuspendLayout();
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
            this.splitContainer1.Size = new System.Drawing.Size(1105, 598);
            this.splitContainer1.SplitterDistance = 576;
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
            this.splitContainer2.Size = new System.Drawing.Size(576, 598);
            this.splitContainer2.SplitterDistance = 479;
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
            this.panelPhoto.Size = new System.Drawing.Size(576, 479);
            this.panelPhoto.TabIndex = 3;
            // 
            // panelPhotoList
            // 
            this.panelPhotoList.AutoScroll = true;
            this.panelPhotoList.Controls.Add(this.buttonClearSortorder);
            this.panelPhotoList.Controls.Add(this.comboBoxSortOrder);
            this.panelPhotoList.Controls.Add(this.labelSortOrder);
            this.panelPhotoList.Controls.Add(this.labelForm);
            this.panelPhotoList.Controls.Add(this.comboBoxLayoutType);
            this.panelPhotoList.Controls.Add(this.buttonEnvSetting);
            this.panelPhotoList.Controls.Add(this.labelMove);
            this.panelPhotoList.Controls.Add(this.buttonUnSelectAll);
            this.panelPhotoList.Controls.Add(this.buttonSelectAll);
            this.panelPhotoList.Controls.Add(this.groupBoxMode);
            this.panelPhotoList.Controls.Add(this.textBoxPhotoFilter);
            this.panelPhotoList.Controls.Add(this.buttonPhotoFilterRelease);
            this.panelPhotoList.Controls.Add(this.buttonPhotoFilter);
            this.panelPhotoList.Controls.Add(this.buttonFrontPhoto);
            this.panelPhotoList.Controls.Add(this.buttonBackPhoto);
            this.panelPhotoList.Controls.Add(this.listViewPhoto);
            this.panelPhotoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPhotoList.Location = new System.Drawing.Point(0, 0);
            this.panelPhotoList.Name = "panelPhotoList";
            this.panelPhotoList.Size = new System.Drawing.Size(574, 477);
            this.panelPhotoList.TabIndex = 15;
            // 
            // buttonClearSortorder
            // 
            this.buttonClearSortorder.Location = new System.Drawing.Point(353, 104);
            this.buttonClearSortorder.Name = "buttonClearSortorder";
            this.buttonClearSortorder.Size = new System.Drawing.Size(112, 23);
            this.buttonClearSortorder.TabIndex = 29;
            this.buttonClearSortorder.Text = "Clear sort order";
            this.buttonClearSortorder.UseVisualStyleBackColor = true;
            this.buttonClearSortorder.Click += new System.EventHandler(this.buttonClearSortorder_Click);
            // 
            // comboBoxSortOrder
            // 
            this.comboBoxSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSortOrder.FormattingEnabled = true;
            this.comboBoxSortOrder.Location = new System.Drawing.Point(78, 104);
            this.comboBoxSortOrder.Name = "comboBoxSortOrder";
            this.comboBoxSortOrder.Size = new System.Drawing.Size(250, 20);
            this.comboBoxSortOrder.TabIndex = 28;
            this.comboBoxSortOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortOrder_SelectedIndexChanged);
            // 
            // labelSortOrder
            // 
            this.labelSortOrder.AutoSize = true;
            this.labelSortOrder.Location = new System.Drawing.Point(11, 107);
            this.labelSortOrder.Name = "labelSortOrder";
            this.labelSortOrder.Size = new System.Drawing.Size(39, 12);
            this.labelSortOrder.TabIndex = 27;
            this.labelSortOrder.Text = "並び順";
            // 
            // labelForm
            // 
            this.labelForm.AutoSize = true;
            this.labelForm.Location = new System.Drawing.Point(200, 17);
            this.labelForm.Name = "labelForm";
            this.labelForm.Size = new System.Drawing.Size(101, 12);
            this.labelForm.TabIndex = 26;
            this.labelForm.Text = "Photo book format:";
            // 
            // comboBoxLayoutType
            // 
            this.comboBoxLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayoutType.FormattingEnabled = true;
            this.comboBoxLayoutType.Location = new System.Drawing.Point(308, 14);
            this.comboBoxLayoutType.Name = "comboBoxLayoutType";
            this.comboBoxLayoutType.Size = new System.Drawing.Size(174, 20);
            this.comboBoxLayoutType.TabIndex = 25;
            this.comboBoxLayoutType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLayoutType_SelectionChangeCommitted);
            // 
            // buttonEnvSetting
            // 
            this.buttonEnvSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEnvSetting.Location = new System.Drawing.Point(493, 12);
            this.buttonEnvSetting.Name = "buttonEnvSetting";
            this.buttonEnvSetting.Size = new System.Drawing.Size(75, 23);
            this.buttonEnvSetting.TabIndex = 15;
            this.buttonEnvSetting.Text = "環境設定";
            this.buttonEnvSetting.UseVisualStyleBackColor = true;
            this.buttonEnvSetting.Visible = false;
            this.buttonEnvSetting.Click += new System.EventHandler(this.buttonEnvSetting_Click);
            // 
            // labelMove
            // 
            this.labelMove.AutoSize = true;
            this.labelMove.Location = new System.Drawing.Point(180, 79);
            this.labelMove.Name = "labelMove";
            this.labelMove.Size = new System.Drawing.Size(69, 12);
            this.labelMove.TabIndex = 23;
            this.labelMove.Text = "写真の移動：";
            // 
            // buttonUnSelectAll
            // 
            this.buttonUnSelectAll.Location = new System.Drawing.Point(88, 74);
            this.buttonUnSelectAll.Name = "buttonUnSelectAll";
            this.buttonUnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.buttonUnSelectAll.TabIndex = 20;
            this.buttonUnSelectAll.Text = "全て解除";
            this.buttonUnSelectAll.UseVisualStyleBackColor = true;
            this.buttonUnSelectAll.Click += new System.EventHandler(this.buttonUnSelectAll_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Location = new System.Drawing.Point(7, 74);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectAll.TabIndex = 19;
            this.buttonSelectAll.Text = "全て選択";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // groupBoxMode
            // 
            this.groupBoxMode.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxMode.Controls.Add(this.radioButtonPhotoAndDrawing);
            this.groupBoxMode.Controls.Add(this.radioButtonPhoto);
            this.groupBoxMode.Location = new System.Drawing.Point(7, 3);
            this.groupBoxMode.Name = "groupBoxMode";
            this.groupBoxMode.Size = new System.Drawing.Size(189, 36);
            this.groupBoxMode.TabIndex = 21;
            this.groupBoxMode.TabStop = false;
            // 
            // radioButtonPhotoAndDrawing
            // 
            this.radioButtonPhotoAndDrawing.AutoSize = true;
            this.radioButtonPhotoAndDrawing.Checked = true;
            this.radioButtonPhotoAndDrawing.Location = new System.Drawing.Point(6, 12);
            this.radioButtonPhotoAndDrawing.Name = "radioButtonPhotoAndDrawing";
            this.radioButtonPhotoAndDrawing.Size = new System.Drawing.Size(100, 16);
            this.radioButtonPhotoAndDrawing.TabIndex = 0;
            this.radioButtonPhotoAndDrawing.TabStop = true;
            this.radioButtonPhotoAndDrawing.Text = "Photo + edition";
            this.radioButtonPhotoAndDrawing.UseVisualStyleBackColor = true;
            // 
            // radioButtonPhoto
            // 
            this.radioButtonPhoto.AutoSize = true;
            this.radioButtonPhoto.Location = new System.Drawing.Point(119, 12);
            this.radioButtonPhoto.Name = "radioButtonPhoto";
            this.radioButtonPhoto.Size = new System.Drawing.Size(52, 16);
            this.radioButtonPhoto.TabIndex = 1;
            this.radioButtonPhoto.Text = "Photo";
            this.radioButtonPhoto.UseVisualStyleBackColor = true;
            // 
            // textBoxPhotoFilter
            // 
            this.textBoxPhotoFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPhotoFilter.Location = new System.Drawing.Point(99, 47);
            this.textBoxPhotoFilter.Name = "textBoxPhotoFilter";
            this.textBoxPhotoFilter.ReadOnly = true;
            this.textBoxPhotoFilter.Size = new System.Drawing.Size(377, 19);
            this.textBoxPhotoFilter.TabIndex = 17;
            // 
            // buttonPhotoFilterRelease
            // 
            this.buttonPhotoFilterRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPhotoFilterRelease.Location = new System.Drawing.Point(482, 45);
            this.buttonPhotoFilterRelease.Name = "buttonPhotoFilterRelease";
            this.buttonPhotoFilterRelease.Size = new System.Drawing.Size(86, 23);
            this.buttonPhotoFilterRelease.TabIndex = 18;
            this.buttonPhotoFilterRelease.Text = "絞り込み解除";
            this.buttonPhotoFilterRelease.UseVisualStyleBackColor = true;
            this.buttonPhotoFilterRelease.Click += new System.EventHandler(this.buttonPhotoFilterRelease_Click);
            // 
            // buttonPhotoFilter
            // 
            this.buttonPhotoFilter.Location = new System.Drawing.Point(7, 45);
            this.buttonPhotoFilter.Name = "buttonPhotoFilter";
            this.buttonPhotoFilter.Size = new System.Drawing.Size(86, 23);
            this.buttonPhotoFilter.TabIndex = 16;
            this.buttonPhotoFilter.Text = "写真絞り込み";
            this.buttonPhotoFilter.UseVisualStyleBackColor = true;
            this.buttonPhotoFilter.Click += new System.EventHandler(this.buttonPhotoFilter_Click);
            // 
            // buttonFrontPhoto
            // 
            this.buttonFrontPhoto.Location = new System.Drawing.Point(320, 74);
            this.buttonFrontPhoto.Name = "buttonFrontPhoto";
            this.buttonFrontPhoto.Size = new System.Drawing.Size(59, 23);
            this.buttonFrontPhoto.TabIndex = 24;
            this.buttonFrontPhoto.Text = "＞";
            this.toolTip1.SetToolTip(this.buttonFrontPhoto, "写真を前へ移動");
            this.buttonFrontPhoto.UseVisualStyleBackColor = true;
            this.buttonFrontPhoto.Click += new System.EventHandler(this.buttonFrontPhoto_Click);
            // 
            // buttonBackPhoto
            // 
            this.buttonBackPhoto.Location = new System.Drawing.Point(255, 74);
            this.buttonBackPhoto.Name = "buttonBackPhoto";
            this.buttonBackPhoto.Size = new System.Drawing.Size(59, 23);
            this.buttonBackPhoto.TabIndex = 22;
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
            this.listViewPhoto.Location = new System.Drawing.Point(7, 130);
            this.listViewPhoto.MinimumSize = new System.Drawing.Size(25, 25);
            this.listViewPhoto.MultiSelect = false;
            this.listViewPhoto.Name = "listViewPhoto";
            this.listViewPhoto.Size = new System.Drawing.Size(561, 342);
            this.listViewPhoto.TabIndex = 9;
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
            this.panelPhotoDetail.Size = new System.Drawing.Size(576, 115);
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
            this.panelPhotoInfo.Size = new System.Drawing.Size(574, 113);
            this.panelPhotoInfo.TabIndex = 2;
            // 
            // labelDataInfo
            // 
            this.labelDataInfo.AutoSize = true;
            this.labelDataInfo.Location = new System.Drawing.Point(5, 11);
            this.labelDataInfo.Name = "labelDataInfo";
            this.labelDataInfo.Size = new System.Drawing.Size(53, 12);
            this.labelDataInfo.TabIndex = 6;
            this.labelDataInfo.Text = "写真情報";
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
            this.listViewPhotoDetail.Size = new System.Drawing.Size(561, 78);
            this.listViewPhotoDetail.TabIndex = 5;
            this.listViewPhotoDetail.UseCompatibleStateImageBehavior = false;
            this.listViewPhotoDetail.View = System.Windows.Forms.View.Details;
            // 
            // columnPhotographer
            // 
            this.columnPhotographer.Text = "撮影者";
            this.columnPhotographer.Width = 80;
            // 
            // columnShotDate
            // 
            this.columnShotDate.Text = "撮影日";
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
            this.panelPreview.Controls.Add(this.labelCover);
            this.panelPreview.Controls.Add(this.buttonLastPage);
            this.panelPreview.Controls.Add(this.comboBoxCover);
            this.panelPreview.Controls.Add(this.buttonFirstPage);
            this.panelPreview.Controls.Add(this.panelViewMode);
            this.panelPreview.Controls.Add(this.buttonUpdatePreview);
            this.panelPreview.Controls.Add(this.buttonSave);
            this.panelPreview.Controls.Add(this.buttonClose);
            this.panelPreview.Controls.Add(this.buttonNextPage);
            this.panelPreview.Controls.Add(this.buttonPrevPage);
            this.panelPreview.Controls.Add(this.labelPages);
            this.panelPreview.Controls.Add(this.comboBoxPage);
            this.panelPreview.Controls.Add(this.panelLayout);
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(0, 0);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(525, 598);
            this.panelPreview.TabIndex = 2;
            // 
            // labelCover
            // 
            this.labelCover.AutoSize = true;
            this.labelCover.Location = new System.Drawing.Point(7, 51);
            this.labelCover.Name = "labelCover";
            this.labelCover.Size = new System.Drawing.Size(35, 12);
            this.labelCover.TabIndex = 16;
            this.labelCover.Text = "表紙：";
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
            // comboBoxCover
            // 
            this.comboBoxCover.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCover.FormattingEnabled = true;
            this.comboBoxCover.Location = new System.Drawing.Point(75, 47);
            this.comboBoxCover.Name = "comboBoxCover";
            this.comboBoxCover.Size = new System.Drawing.Size(174, 20);
            this.comboBoxCover.TabIndex = 15;
            this.comboBoxCover.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCover_SelectionChangeCommitted);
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
            // panelViewMode
            // 
            this.panelViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelViewMode.Controls.Add(this.radioButtonPrintLayout);
            this.panelViewMode.Controls.Add(this.radioButtonScreenFit);
            this.panelViewMode.Location = new System.Drawing.Point(323, 12);
            this.panelViewMode.Name = "panelViewMode";
            this.panelViewMode.Size = new System.Drawing.Size(198, 27);
            this.panelViewMode.TabIndex = 10;
            // 
            // radioButtonPrintLayout
            // 
            this.radioButtonPrintLayout.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonPrintLayout.Location = new System.Drawing.Point(106, 1);
            this.radioButtonPrintLayout.Name = "radioButtonPrintLayout";
            this.radioButtonPrintLayout.Size = new System.Drawing.Size(84, 23);
            this.radioButtonPrintLayout.TabIndex = 1;
            this.radioButtonPrintLayout.Text = "印刷レイアウト";
            this.radioButtonPrintLayout.UseVisualStyleBackColor = true;
            this.radioButtonPrintLayout.CheckedChanged += new System.EventHandler(this.radioButtonPrintLayout_CheckedChanged);
            // 
            // radioButtonScreenFit
            // 
            this.radioButtonScreenFit.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonScreenFit.Location = new System.Drawing.Point(3, 2);
            this.radioButtonScreenFit.Name = "radioButtonScreenFit";
            this.radioButtonScreenFit.Size = new System.Drawing.Size(97, 23);
            this.radioButtonScreenFit.TabIndex = 0;
            this.radioButtonScreenFit.Text = "画面にフィット";
            this.radioButtonScreenFit.UseVisualStyleBackColor = true;
            this.radioButtonScreenFit.CheckedChanged += new System.EventHandler(this.radioButtonScreenFit_CheckedChanged);
            // 
            // buttonUpdatePreview
            // 
            this.buttonUpdatePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpdatePreview.BackColor = System.Drawing.SystemColors.Control;
            this.buttonUpdatePreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonUpdatePreview.Location = new System.Drawing.Point(307, 45);
            this.buttonUpdatePreview.Name = "buttonUpdatePreview";
            this.buttonUpdatePreview.Size = new System.Drawing.Size(84, 23);
            this.buttonUpdatePreview.TabIndex = 5;
            this.buttonUpdatePreview.Text = "プレビュー更新";
            this.buttonUpdatePreview.UseVisualStyleBackColor = true;
            this.buttonUpdatePreview.Click += new System.EventHandler(this.buttonUpdatePreview_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(394, 45);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(122, 23);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "写真帳保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(439, 565);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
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
            this.labelPages.TabIndex = 2;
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
            // panelLayout
            // 
            this.panelLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLayout.AutoScroll = true;
            this.panelLayout.Controls.Add(this.pictureBoxLayout);
            this.panelLayout.Location = new System.Drawing.Point(9, 74);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(505, 485);
            this.panelLayout.TabIndex = 2;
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
            // PhotoAlbumOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(1045, 590);
            this.ClientSize = new System.Drawing.Size(1105, 598);
            this.Controls.Add(this.splitContainer1);
            this.Name = "PhotoAlbumOutput";
            this.Text = "写真帳出力";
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
            this.groupBoxMode.ResumeLayout(false);
            this.groupBoxMode.PerformLayout();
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

	}
}
