/*
 * Drives the report-output form for balloon records, on top of the shared photo-album output form.
 * The constructor fills in localized texts and creates the two list sorters. OnLoad then applies
 * the report-specific data settings and restores the window. Filter changes go into
 * balloonFilterData, and SetFilterText turns them into a summary line. SetlistViewPhoto rebuilds
 * the list from the rows of photoAlbumOutputData.photoTable that pass BalloonFilter, then reorders
 * them with the saved ReportSortResult.txt order. PhotoAlbumSetting copies the checked balloons
 * and a capture of the preview panel into the album object; layout, cover, bounds and splitter
 * position persist in Properties.Settings.Default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using PhotoAlbum;
using Report;
using Utility;
using static Class_fuc;
using System.IO;

namespace DalroVik.fol_preview
{
	/// <summary>
	/// 報告書出力
	/// </summary>
	public partial class ReportOutput : PhotoAlbumOutput
	{
		/// <summary>
		/// Default comparer that comboBoxSortOrder_SelectedIndexChanged puts back in its finally
		/// block after every sort attempt, whether it succeeded or failed.
		/// </summary>
		public IndexSortComparer reportListViewDefaultSorter;
		/// <summary>
		/// Reused comparer; only its order and mode are changed per combo selection, so a new
		/// instance is never needed.
		/// </summary>
		public ReportListViewItemComparer reportListViewItemSorter;
		/// <summary>
		/// Single filter state shared by reference with the BalloonFilter dialog, SetFilterText and
		/// BalloonFilter; the release button clears it in place.
		/// </summary>
		protected PhotoAlbumPhotoFilterData balloonFilterData = new PhotoAlbumPhotoFilterData();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ReportOutput()
		{
			// リソース変更
			InitializeComponent();

			//Button Name
			buttonSave.Text = DalroVik.Properties.Resources.reportStorage;

			//Tool Tip
			toolTip1.SetToolTip(this.buttonNextPage, DalroVik.Properties.Resources.showNextPage);
			toolTip1.SetToolTip(this.buttonPrevPage, DalroVik.Properties.Resources.dispPreviousPage);
			toolTip1.SetToolTip(this.buttonFirstPage, DalroVik.Properties.Resources.firstPageDisplay);
			toolTip1.SetToolTip(this.buttonLastPage, DalroVik.Properties.Resources.displayFinalPage);

			//ColumnHeader Name
			columnPhotographer.Text = DalroVik.Properties.Resources.Author;
			columnShotDate.Text = DalroVik.Properties.Resources.CreatedDate;

			//Label name
			labelDataInfo.Text = DalroVik.Properties.Resources.speechBubbleInfo;
			// The designer's full-width colon text is replaced by the resource text plus an ASCII
			// colon and space.
			labelForm.Text = DalroVik.Properties.Resources.reportForm + ": ";

			//Button name
			buttonPhotoFilter.Text = DalroVik.Properties.Resources.refine;

			//Tool Tip
			toolTip1.SetToolTip(this.buttonFrontPhoto, DalroVik.Properties.Resources.photoMoveForward);
			toolTip1.SetToolTip(this.buttonBackPhoto, DalroVik.Properties.Resources.photoMoveBackward);

			//Label name
			labelMove.Text = DalroVik.Properties.Resources.speechBubbleMove + ": ";

			//WindowTitle
			this.Text = DalroVik.Properties.Resources.reportOutput;

			//Label Name
			labelSortOrder.Text = Properties.Resources.msg_ReportOutputBook_Label_Sort;

			//ComboBox
			comboBoxSortOrder.Items.Clear();
			// The sort handler matches the combo's Text against these same resource strings rather
			// than an index, so this order only affects what the user sees.
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_ReportOutputBook_ComboBox_Date);
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_ReportOutputBook_ComboBox_ID);
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_ReportOutputBook_ComboBox_NumName);
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_ReportOutputBook_ComboBox_Date_Desc);
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_ReportOutputBook_ComboBox_ID_Desc);
			comboBoxSortOrder.Items.Add(Properties.Resources.msg_ReportOutputBook_ComboBox_NumName_Desc);

			//Button Name
			buttonClearSortorder.Text = Properties.Resources.button_ClearSortorder;

			// Both sorters are created once here and kept for the life of the form.
			reportListViewItemSorter = new ReportListViewItemComparer();
			reportListViewDefaultSorter = new IndexSortComparer();
		}

		/// <summary>
		/// フォームロード時
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// In the designer, this returns before base.OnLoad, so neither base loading nor the
			// settings below run there.
			if (this.DesignMode)
			{
				return;
			}

			// Base loading runs first; the report-specific values below are applied after it.
			base.OnLoad(e);

			//--------------
			// 共通設定
			//--------------
			photoAlbumOutputData.tabMode = EnvSettingModel.TabMode.ReportOnly;

			//--------------
			// フォルダプレビューの設定
			//--------------

			//Column
			this.listViewPhotoDetail.Columns.Remove(this.columnPhotoNo);

			// Report-specific texts replace the save-success, save-failure and
			// restore-confirmation messages held by photoAlbumOutputData.
			photoAlbumOutputData.msgFinishSave = DalroVik.Properties.Resources.FinishSaveReport;
			photoAlbumOutputData.msgFailSave = DalroVik.Properties.Resources.err_FailSaveReport;
			photoAlbumOutputData.msgConfRestore = DalroVik.Properties.Resources.msg_ConfReportRestore;

			//ウィンドウの位置とサイズを復元
			this.ApplySettings();
		}

		/// <summary>
		/// ウィンドウ表示時
		/// </summary>
		/// <param name="e"></param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Hidden after base.OnShown, so any visibility the base sets while showing is
			// overridden.
			groupBoxMode.Visible = false;
		}

		/// <summary>
		/// 表紙の設定
		/// </summary>
		protected override void SetCover()
		{
			// "なし" is the sentinel row that SetCoverCombobox inserts for "no cover"; with it
			// selected, no cover is set.
			if ((string)this.comboBoxCover.SelectedValue != "なし")
			{
				using (Graphics graphics = this.CreateGraphics())
				{
					// The screen's vertical DPI is set on the cover format before SetCover loads
					// it.
					this.photoAlbumOutputData.coverCheckFormat.Dpi = graphics.DpiY;

					photoAlbumOutputData.SetCover((string)this.comboBoxCover.SelectedValue);
				}
			}
		}

		/// <summary>
		/// 吹き出しをターゲットデータに入れる
		/// </summary>
		protected override void InitTargetData()
		{
			((ReportOutputModel)photoAlbumOutputData).CreateBalloonData();
		}

		/// <summary>
		/// レイアウト選択コンボボックス
		/// </summary>
		protected override void InitLayoutCombobox()
		{
			// SetLayoutCombobox binds SheetName as the value, so the saved sheet name can be
			// selected directly.
			SetLayoutCombobox();

			//保存されているレイアウトを選択
			this.comboBoxLayoutType.SelectedValue = Properties.Settings.Default.ReportSheetNameReport;
			// A saved name not found in the bound table leaves SelectedValue null, so selection
			// falls back to the first row.
			if (string.IsNullOrEmpty((string)this.comboBoxLayoutType.SelectedValue))
			{
				this.comboBoxLayoutType.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// 表紙選択コンボボックス
		/// </summary>
		protected override void InitCoverCombobox()
		{
			SetCoverCombobox();

			//保存されている表紙を選択
			this.comboBoxCover.SelectedValue = Properties.Settings.Default.ReportCoverNameReport;
			if (string.IsNullOrEmpty((string)this.comboBoxCover.SelectedValue))
			{
				// Row 0 is the inserted "なし" row, so the fallback is "no cover".
				this.comboBoxCover.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// レイアウトフォーマットの初期設定
		/// </summary>
		protected override void InitFormat()
		{
			// The format table lives on a singleton, so it is built only while it is still empty.
			if (ReportFormatManagement.Instance.photoAlbumFormatTable.Rows.Count == 0)
			{
				InitReportFormat();
			}
		}

		/// <summary>
		/// 報告書選択時の保存用変数への値の格納
		/// </summary>
		protected override void InitReportName()
		{
			if (string.IsNullOrEmpty(DalroVik.Properties.Settings.Default.ReportSheetNameReport))
			{
				// Same default sheet that SetPhotoAlbumObj falls back to when loading fails.
				DalroVik.Properties.Settings.Default.ReportSheetNameReport = "DrawingLeft";
			}
		}

		/// <summary>
		/// 表紙選択時の保存用変数への値の格納
		/// </summary>
		protected override void InitCoverName()
		{
			if (string.IsNullOrEmpty(DalroVik.Properties.Settings.Default.ReportCoverNameReport))
			{
				// Defaults to the no-cover sentinel that SetCoverCombobox adds as row 0.
				DalroVik.Properties.Settings.Default.ReportCoverNameReport = "なし";
			}
		}

		/// <summary>
		/// ウィンドウの位置とサイズを復元
		/// </summary>
		protected override void ApplySettings()
		{
			// The pre-restore position is kept so it can be put back if the restored bounds are
			// off-screen.
			Point oldLocation = this.Location;
			
			this.Bounds = Properties.Settings.Default.ReportOutputBounds;
			try
			{
				// Setting SplitterDistance throws when the value does not fit the panel sizes; the
				// failure is swallowed and the designer's distance stays.
				this.splitContainer1.SplitterDistance = Properties.Settings.Default.ReportOutputSplit1Distance;
			}
			catch (Exception)
			{ 
			}
			//スクリーンからタイトルバーがはみ出ないようにする
			this.WindowState = FormWindowState.Normal;
			// If the restored rectangle does not touch the working area of this form's screen,
			// only the location is reverted; the restored size stays.
			if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
			{
				//画面が移動していたら（画面が広くなった時等）、ウィンドウを元の位置に戻す
				this.Location = oldLocation;
			}
		}

		/// <summary>
		/// ウィンドウの位置とサイズを保存
		/// </summary>
		protected override void SaveSettings()
		{
			// Counterpart of ApplySettings; the two names saved below are what InitLayoutCombobox
			// and InitCoverCombobox reselect on the next load.
			Properties.Settings.Default.ReportOutputBounds = this.Bounds;
			Properties.Settings.Default.ReportOutputSplit1Distance = this.splitContainer1.SplitterDistance;
			Properties.Settings.Default.ReportSheetNameReport = (string)comboBoxLayoutType.SelectedValue;
			Properties.Settings.Default.ReportCoverNameReport = (string)comboBoxCover.SelectedValue;
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// レポートフォーマットの初期設定
		/// </summary>
		protected virtual void InitReportFormat()
		{
			using (Graphics graphics = this.CreateGraphics())
			{
				// DPI must be set before CreateFormatTable builds the table.
				ReportFormatManagement.Instance.Dpi = graphics.DpiY;
				// The warning appears only when creation fails with code 100; other failure codes
				// show nothing here.
				if (!ReportFormatManagement.Instance.CreateFormatTable() && ReportFormatManagement.Instance.ErrorCode == 100)
				{
					//フォーマットファイルの形式が誤っている時、主に対象フォルダにファイルが入っていないとき
					MessageBox.Show(this, Properties.Resources.err_ReadPhotoAlbumForm, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Layout names are set for every code except 100, including when CreateFormatTable
				// returned false with another code.
				if (ReportFormatManagement.Instance.ErrorCode != 100)
				{
					ReportModel.Instance.SetLayoutName();
				}
			}
		}

		/// <summary>
		/// コンボボックスにレイアウトフォーマットをセットする
		/// </summary>
		protected override void SetLayoutCombobox()
		{
			// LayoutType is shown and SheetName is the value, so every SelectedValue read on this
			// combo is a sheet-name string.
			this.comboBoxLayoutType.DisplayMember = "LayoutType";
			this.comboBoxLayoutType.ValueMember = "SheetName";
			this.comboBoxLayoutType.DataSource = ReportFormatManagement.Instance.photoAlbumFormatTable;
		}

		/// <summary>
		/// コンボボックスに表紙レイアウトをセットする
		/// </summary>
		protected override void SetCoverCombobox()
		{
			this.comboBoxCover.DisplayMember = "LayoutType";
			this.comboBoxCover.ValueMember = "SheetName";

			//表紙なし設定を追加　デフォルトはなし
			var table = ReportFormatManagement.Instance.photoAlbumCoverTable.Copy();
			DataRow dr = table.NewRow();
			dr["SheetName"] = "なし";
			dr["LayoutType"] = "なし";
			dr["ThumbnailCustom"] = null;
			// Placed at index 0, so every SelectedIndex = 0 fallback for the cover combo means "no
			// cover".
			table.Rows.InsertAt(dr, 0);

			this.comboBoxCover.DataSource = table;
		}

		/// <summary>
		/// 現在選択されているレイアウトフォーマットで写真台帳オブジェクトと画像を再作成する
		/// </summary>
		protected override void SetPhotoAlbumObj()
		{
			// With nothing selected, the album object is left as it is.
			if (comboBoxLayoutType.SelectedValue != null)
			{
				using (Graphics graphics = this.CreateGraphics())
				{
					bool ret = photoAlbumOutputData.SetPhotoAlbumObj((string)this.comboBoxLayoutType.SelectedValue, graphics.DpiY);
					// On a load failure, the combo is switched to "DrawingLeft" and loading is
					// retried once; the retry's result is not checked.
					if (ret == false)
					{
						//読み込みに失敗した場合はデフォルトのDrawingLeftに設定する
						comboBoxLayoutType.SelectedValue = "DrawingLeft";
						photoAlbumOutputData.SetPhotoAlbumObj((string)this.comboBoxLayoutType.SelectedValue, graphics.DpiY);
					}
				}
			}
		}

		/// <summary>
		/// 現在選択されている表紙で写真台帳オブジェクトと画像を再作成する
		/// </summary>
		protected override void SetCoverObj()
		{
			if (comboBoxCover.SelectedValue != null)
			{
				using (Graphics graphics = this.CreateGraphics())
				{
					bool ret = photoAlbumOutputData.SetCoverObj((string)this.comboBoxCover.SelectedValue, graphics.DpiY);
					// On failure, the combo shows "なし" while SetCoverObj is called with an empty
					// name rather than the sentinel.
					if (ret == false)
					{
						//読み込みに失敗した場合は表紙なしを設定する
						comboBoxCover.SelectedValue = "なし";
						photoAlbumOutputData.SetCoverObj("", graphics.DpiY);
					}
				}
			}
		}

		/// <summary>
		/// フォトアルバムフィルタ機能
		/// </summary>
		protected override void buttonPhotoFilter_Click(object sender, EventArgs e)
		{
			using (BalloonFilter photoFilterDialog = new BalloonFilter())
			{
				// The dialog gets this form's filter object itself, and its user and section lists
				// are refreshed just before the dialog opens.
				photoFilterDialog.photoAlbumPhotoFilterData = this.balloonFilterData;

				balloonFilterData.userList = photoAlbumOutputData.xmlUser;
				balloonFilterData.sectionList = ApplicationData.Instance.CloneSectionList();

				// After OK, the summary text is rewritten, the list is rebuilt with the saved
				// order, and then ClearSortOrder rebuilds it again without that order. The move
				// buttons stay disabled until something else enables them.
				if (photoFilterDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.buttonBackPhoto.Enabled = false;
					this.buttonFrontPhoto.Enabled = false;

					//設定に伴うフィルタ条件入力欄の書き換え
					SetFilterText();

					//写真一覧更新
					UpdateCheckState();

					SetlistViewPhoto();

					//写真並び替え
					ClearSortOrder();

					//表示領域のプレビューの色を変更
					ChangePreViewTextColor(true);
				}
			}
		}

		/// <summary>
		/// 設定に伴うフィルタ条件入力欄の書き換え
		/// </summary>
		protected virtual void SetFilterText()
		{
			// Builds the summary in the order author, creation date, color, comment. For example,
			// UserSelect with users A and B gives "Author: A, B, ", keeping the trailing
			// separator.
			string str = "";
			//撮影者
			if (balloonFilterData.PhotographerFilterEnable)
			{
				string authorText = "";
				if (balloonFilterData.FilterMode == PhotographerFilterMode.Oneself)
				{
					authorText += Properties.Resources.Author + ": " + Class_fuc._WebApi.ThisUser.Name + ", ";
				}
				if (balloonFilterData.FilterMode == PhotographerFilterMode.UserSelect)
				{
					foreach (KeyValuePair<string, string> user in balloonFilterData.FilterUser)
					{
						// The label is added only while the summary is still empty, which here is
						// only before the first selected user.
						if (str == "")
						{
							//最初の場合は「撮影者：」というのをつける
							str += Properties.Resources.Author + ": ";
						}
						authorText += user.Value + ", ";
					}
				}

				str += authorText;
			}
			//作成日
			if (balloonFilterData.PhotoDateFilterEnable)
			{
				string shotDateText = Properties.Resources.CreatedDate + " ";
				string startText = "";
				if (balloonFilterData.PhotoDateStartEnable)
				{
					startText += Properties.Resources.Start + ": " + balloonFilterData.PhotoDateStart.ToShortDateString();
				}

				string endText = "";
				if (balloonFilterData.PhotoDateEndEnable)
				{
					endText += Properties.Resources.End + ": " + balloonFilterData.PhotoDateEnd.ToShortDateString();
				}

				// With the date filter on but neither bound enabled, the date section adds
				// nothing.
				if (startText == "" && endText == "")
				{
					shotDateText = "";
				}
				else
				{
					shotDateText += startText + " " + Properties.Resources.periodDate + " " + endText;
				}

				str += shotDateText;
			}
			//吹き出しの色
			if(0 < balloonFilterData.photoColorList.Count)
			{
				// The separator is added even when this is the first section, so a color-only
				// filter starts with ", ".
				str += ", ";
				string shotColorText = Properties.Resources.msg_Color
					+ Properties.Resources.msg_FilterDescription_Partition;

				foreach (ColorInfo fcol in balloonFilterData.photoColorList)
				{
					shotColorText += fcol.name + " ";
				}
				// Drops the one trailing space the loop left; the text is never shorter than the
				// prefix plus that space.
				shotColorText = shotColorText.Substring(0, shotColorText.Length - 1);
				str += shotColorText;
			}
			//コメント
			if (0 < balloonFilterData.commentFilterList.Count)
			{
				str += ", ";
				string commentText = Properties.Resources.msg_Comment
					+ Properties.Resources.msg_FilterDescription_Partition;

				foreach (string comment in balloonFilterData.commentFilterList)
				{
					commentText += comment + " ";
				}
				// Same trailing-space trim as for colors; the loop ran at least once because the
				// list is non-empty.
				commentText = commentText.Substring(0, commentText.Length - 1);
				str += commentText;
			}


			//表示
			this.textBoxPhotoFilter.Text = str;
		}

		/// <summary>
		/// 写真一覧設定
		/// </summary>
		/// <param name="clearFlg">　ソートをしない場合はture　</param>
		protected override void SetlistViewPhoto(bool clearFlg = false)
		{
			// BeginUpdate and EndUpdate bracket both the fill and the reorder, so the list redraws
			// once.
			listViewPhoto.BeginUpdate();
			listViewPhoto.Items.Clear();

			try
			{
				// ImageIndex is the photoTable row index, not the visible position, so
				// photoImageList must follow photoTable's row order for filtered-out rows to leave
				// no gaps in the mapping.
				for (int idx = 0; idx < photoAlbumOutputData.photoTable.Rows.Count; idx++)
				{
					//フィルタリングの実行
					BalloonInfo binfo = (BalloonInfo)photoAlbumOutputData.photoTable.Rows[idx]["BalloonInfo"];
					//フィルタリング時に一覧に反映しない場合
					if (binfo != null && this.BalloonFilter(binfo))
					{
						ListViewItem item;
						// Item text is the title followed by the flag number in brackets, for
						// example "Wall (3)".
						item = listViewPhoto.Items.Add(binfo.photoImage.Title + " (" + binfo.photoImage.GetFlagNo() + ")");
						item.ImageIndex = idx;
						item.Checked = (bool)photoAlbumOutputData.photoTable.Rows[idx]["Checked"];
						// The DataRow kept in Tag is how every other method reaches BalloonInfo
						// and the saved check state.
						item.Tag = photoAlbumOutputData.photoTable.Rows[idx];
					}
				}
				// Any exception while filling is swallowed, so the list can be left partly filled,
				// and the image list is then not reassigned.
				listViewPhoto.LargeImageList = photoAlbumOutputData.photoImageList;
			}
			catch (Exception)
			{
				//defaultonly do nothing
			}

			//写真並び変え
			List<int> outDisplayIndex = CompareAndSortBalloonSortList(clearFlg);

			// outDisplayIndex holds positions in the current item list. Items are taken in that
			// order, the list is cleared, and they are re-added; for example, [2,0,1] moves the
			// third item to the top.
			List<ListViewItem> result = new List<ListViewItem>();
			for (int i = 0; i < outDisplayIndex.Count; i++)
			{
				result.Add(listViewPhoto.Items[outDisplayIndex[i]]);
			}
			listViewPhoto.Items.Clear();
			for (int i = 0; i < result.Count; i++)
			{
				listViewPhoto.Items.Add(result[i]);
			}
			
			listViewPhoto.EndUpdate();
		}

		
		/// <summary>
		/// 写真並び変え用に情報を作成
		/// </summary>
		/// <param name="clearFlg"></param>
		/// <returns></returns>
		private List<int> CompareAndSortBalloonSortList(bool clearFlg)
		{
			// Becomes true once the sort file has been fully read; failures after that point fall
			// back to identity order without a message.
			bool sheetJpgRead = false;
			ListView listView = listViewPhoto;

			//現在と同じインデックス
			List<int> outDisplayIndex = new List<int>();

			//シート保存のリスト
			List<string> strSortSave = new List<string>();
			try
			{
				// One file name per line, compared lower-cased against photoImage.FileName of the
				// listed items.
				string savefilename = ReportBookModel.Instance.ReportDir + "\\ReportSortResult.txt";

				//並び替え情報を取得　存在していない場合はスルー
				if (!clearFlg)
					if (File.Exists(savefilename))
					{
						// ReadWrite sharing lets the file be read while another handle has it open
						// for writing; Encoding.Default is the system's default code page.
						using (FileStream fs = new FileStream(savefilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default))
						{
							//最後まで読込
							while (sr.EndOfStream == false)
							{
								string line = sr.ReadLine();
								line = line.ToLower();
								// Any line not ending in ".txt" aborts the read, so the catch
								// shows err_SortRead and keeps the current order.
								if (!line.EndsWith(".txt"))
								{
									throw new Exception("Format error");
								}
								strSortSave.Add(line);
							}

						}

						sheetJpgRead = true;

						//図面jpgリストと並び替え情報の図面リストの比較
						//ファイルの数と中身が違っていたら、並び替え解除する
						//読み込んだ文字は全て小文字に変更済み
						List<string> wordList = new List<string>();
						// Built from the items currently listed, so a filter that hides any saved
						// name makes the lists differ, and the saved order is ignored.
						foreach (ListViewItem item in listView.Items)
						{
							DataRow dr = item.Tag as DataRow;
							if (dr != null)
							{
								BalloonInfo info = (BalloonInfo)dr["BalloonInfo"];
								if (info != null)
									wordList.Add(info.photoImage.FileName.ToLower());
							}
						}

						List<string> saveWordList = new List<string>();
						foreach (string str in strSortSave)
						{
							saveWordList.Add(str);
						}


						saveWordList.Sort();
						wordList.Sort();
						// The saved order is applied only when both lists, sorted, are identical:
						// same count and same names, duplicates included. Matching compares with
						// photoImage.FileName lower-cased, as the saved lines are.
						if (!saveWordList.SequenceEqual(wordList))
						{
							// Mismatch: the identity order [0..n-1] keeps the current order.
							for (int i = 0; i < listView.Items.Count; i++)
								outDisplayIndex.Add(i);
						}
						//リスト内容が同じだったので、表示順を更新する
						else
						{
							//ファイルから取り出したリストを、listView要素に同じファイル名のものがあるか探して、
							//あれば配列に登録していく
							for (int strSaveIndex = 0; strSaveIndex < strSortSave.Count; strSaveIndex++)
							{
								// Each saved name is mapped to the first listed item with that
								// name. Both branches below add that item's index; for example,
								// saved [b.txt, a.txt] against listed [a.txt, b.txt] gives [1, 0].
								string saveSheetName = strSortSave[strSaveIndex];
								//図面一覧の数だけ回す
								for (int sheetIndex = 0; sheetIndex < listView.Items.Count; sheetIndex++)
								{
									// Items here all come from SetlistViewPhoto, so Tag is a
									// DataRow holding a BalloonInfo.
									BalloonInfo info = (BalloonInfo)((listView.Items[sheetIndex].Tag as DataRow)["BalloonInfo"]);
									if (saveSheetName == info.photoImage.FileName.ToLower())
									{
										if (strSaveIndex != sheetIndex)
										{
											outDisplayIndex.Add(sheetIndex);
											break;
										}
										else
										{
											outDisplayIndex.Add(strSaveIndex);
											break;
										}

									}
								}
							}
						}
					}
					else
					{
						//並び替え情報がない場合は、現在の順番のまま
						for (int i = 0; i < listView.Items.Count; i++)
							outDisplayIndex.Add(i);

					}
				else
					for (int i = 0; i < listView.Items.Count; i++)
						outDisplayIndex.Add(i);
			}
			catch (Exception)
			{
				// The message is shown only for failures before the file was fully read, such as
				// an I/O error or a bad line.
				if (!sheetJpgRead)
				{
					MessageBox.Show(this, Properties.Resources.err_SortRead, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				// Any failure falls back to identity order.
				for (int i = 0; i < listView.Items.Count; i++)
					outDisplayIndex.Add(i);


			}
			return outDisplayIndex;
			
		}

		/// <summary>
		/// 写真一覧表示判定
		/// </summary>
		/// <param name="balloonInfo">バルーン情報</param>
		/// <returns>画像一覧に表示する場合はtrue、しない場合はfalee</returns>
		protected virtual bool BalloonFilter(BalloonInfo balloonInfo)
		{
			//撮影者のチェック
			if (balloonFilterData.PhotographerFilterEnable)
			{
				// In Oneself mode, only balloons whose Author equals the signed-in user's Id pass.
				if (balloonFilterData.FilterMode == PhotographerFilterMode.Oneself && Class_fuc._WebApi.ThisUser.Id != balloonInfo.photoImage.Author)
				{
					return false;
				}
				//選択された撮影者を絞り込み
				if (balloonFilterData.FilterMode == PhotographerFilterMode.UserSelect && balloonFilterData.FilterUser.Count > 0 && !balloonFilterData.FilterUser.ContainsKey(balloonInfo.photoImage.Author))
				{
					return false;
				}
			}

			//作成日チェック 年月日の部分のみで判断
			if (balloonFilterData.PhotoDateFilterEnable)
			{
				try
				{
					// Time is parsed with the current culture; an unparsable or missing time
					// excludes the balloon whenever the date filter is on, even with neither bound
					// enabled.
					DateTime time = DateTime.Parse(balloonInfo.photoImage.Time);
					// All three values are cut to midnight, so the time of day is ignored: a
					// balloon made late on the end day still passes, and both bounds are
					// inclusive.
					DateTime photoAlbumTime = new DateTime(time.Year, time.Month, time.Day);
					DateTime photoDateStart = new DateTime(balloonFilterData.PhotoDateStart.Year, balloonFilterData.PhotoDateStart.Month, balloonFilterData.PhotoDateStart.Day);
					DateTime photoDateEnd = new DateTime(balloonFilterData.PhotoDateEnd.Year, balloonFilterData.PhotoDateEnd.Month, balloonFilterData.PhotoDateEnd.Day);

					if (balloonFilterData.PhotoDateStartEnable && balloonFilterData.PhotoDateEndEnable)
					{
						if (photoAlbumTime < photoDateStart || photoAlbumTime > photoDateEnd)
						{
							return false;
						}
					}
					//開始日指定のみ
					if (balloonFilterData.PhotoDateStartEnable && !balloonFilterData.PhotoDateEndEnable)
					{
						if (photoAlbumTime < photoDateStart)
						{
							return false;
						}
					}
					//終了日指定のみ
					if (!balloonFilterData.PhotoDateStartEnable && balloonFilterData.PhotoDateEndEnable)
					{
						if (photoAlbumTime > photoDateEnd)
						{
							return false;
						}
					}
				}
				catch
				{
					return false;
				}

			}

			//吹き出しの色
			if (0 < balloonFilterData.photoColorList.Count)
			{
				bool isNotColorMatch = true;
				foreach (var info in balloonFilterData.photoColorList)
				{
					//吹き出しの色
					string color = info.color.ToUpper();
					Color winColor = balloonInfo.photoImage.GetPinColor();

					// The pin color is formatted as "#AARRGGBB" in upper-case hex, for example
					// "#FFFF0000" for opaque red, so filter colors must include alpha to match.
					// One matching filter color is enough.
					if ((("#" + winColor.A.ToString("X2") + winColor.R.ToString("X2") + winColor.G.ToString("X2") + winColor.B.ToString("X2")) == color))
					{
						isNotColorMatch = false;
					}
				}

				//検索された吹き出しの色がなかった場合は表示しない
				if (isNotColorMatch)
				{
					return false;
				}
			}

			if (0 < balloonFilterData.commentFilterList.Count)
			{
				// Titles and line comments are joined with spaces and upper-cased together with
				// each keyword, so matching is a case-insensitive substring test.
				System.Text.StringBuilder allCommentText = new System.Text.StringBuilder();

				foreach (string commentTitleText in balloonInfo.photoImage.CommentTitle)
				{
					allCommentText.Append(commentTitleText);
					allCommentText.Append(" ");
				}
				foreach (string commentLineText in balloonInfo.photoImage.LineComment)
				{
					allCommentText.Append(commentLineText);
					allCommentText.Append(" ");
				}

				string quarryword = allCommentText.ToString();
				//正規化
				quarryword = quarryword.ToUpper();
				bool isNotMatch = false;
				foreach (var commentfilter in balloonFilterData.commentFilterList)
				{
					string filterWord = commentfilter.ToUpper();

					//AND検索なので、一つでもコメントに含まれないキーワードがあれば除外
					if (!quarryword.Contains(filterWord))
					{
						//表示しない
						isNotMatch = true;
						break;
					}
				}
				if (isNotMatch)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// プレビューで写真の示す部分を更新
		/// </summary>
		protected override void UpdatePhotoDetail()
		{
			// With no selection, the detail list keeps whatever it showed before.
			if (listViewPhoto.SelectedItems.Count == 0)
			{
				return;
			}
			this.listViewPhotoDetail.Items.Clear();
			this.listViewPhotoDetail.BeginUpdate();
			if (listViewPhoto.SelectedItems.Count > 0)
			{
				ListViewItem item = listViewPhoto.SelectedItems[0];
				if (item != null)
				{
					DataRow dr = item.Tag as DataRow;
					if (dr != null)
					{
						BalloonInfo balloonInfo = (BalloonInfo)dr["BalloonInfo"];
						if (balloonInfo != null)
						{
							string name = "";
							try
							{
								// The user's display name is shown when the Author id is in
								// xmlUser; otherwise the raw id is shown.
								TCWebAPI.TerioUser user = photoAlbumOutputData.xmlUser.Find(delegate(TCWebAPI.TerioUser x) { return x.Id == balloonInfo.photoImage.Author; });
								if (user != null)
								{
									name = user.Name;
								}
								else
								{
									name = balloonInfo.photoImage.Author;
								}
							}
							catch (Exception)
							{

							}


							string shotDate = "";
							try
							{
								shotDate = balloonInfo.photoImage.Time;
							}
							catch (Exception)
							{

							}

							string title = "";
							try
							{
								title = balloonInfo.photoImage.Title;
							}
							catch (Exception)
							{

							}

							string comment = "";
							try
							{
								// Line comments are joined with a bare comma, and a leading empty
								// entry adds no comma.
								foreach (string commentText in balloonInfo.photoImage.LineComment)
								{
									if (!string.IsNullOrEmpty(comment))
									{
										comment += ",";
									}
									comment += commentText;
								}
							}
							catch (Exception)
							{

							}

							string flagNo = "";
							try
							{
								flagNo = balloonInfo.photoImage.GetFlagNo();
							}
							catch (Exception)
							{
								 
							}

							ListViewItem item2;
							// Subitems follow the detail list's columns as they stand after OnLoad
							// removed columnPhotoNo: author, date, title, comment, flag number.
							item2 = new ListViewItem(new string[]{name,
                                shotDate,
                                title,
                                comment,
                                flagNo}, 0);

							this.listViewPhotoDetail.Items.Add(item2);
						}
					}
				}
			}
			this.listViewPhotoDetail.EndUpdate();
		}

		/// <summary>
		/// 写真台帳をプレビューに設置
		/// </summary>
		/// <param name="photoAlbumObj">写真台帳</param>
		/// <returns></returns>
		protected override bool PhotoAlbumSetting(ref PhotoAlbum.PhotoAlbumBase photoAlbumObj)
		{
			// A custom layout whose format check failed shows its error message and returns false
			// before the album object is changed.
			if (photoAlbumObj.Type == PhotoAlbum.PhotoAlbumType.Custom)
				if (((PhotoAlbumCustom)photoAlbumObj).photoAlbumCheckFormat.ErrorCode != 0)
				{
					MessageBox.Show(this, ((PhotoAlbumCustom)photoAlbumObj).photoAlbumCheckFormat.ErrorMessage, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

			// Photos are replaced by the checked items in their current list order, since
			// CheckedItems follows item index.
			photoAlbumObj.Edition = false;

			//データ設定
			photoAlbumObj.RemoveAllPhotoImage();
			//一覧からチェックを入れた写真の一覧リストを作る
			foreach (ListViewItem item in listViewPhoto.CheckedItems)
			{
				DataRow dr = item.Tag as DataRow;
				if (dr != null)
				{
					BalloonInfo balloonInfo = (BalloonInfo)dr["BalloonInfo"];
					if (balloonInfo != null)
						photoAlbumObj.AddPhotoImage(balloonInfo.photoImage);
				}
			}

			//プレビュー上の図の取得
			photoAlbumObj.RemoveAllDrawingCapture();
			photoAlbumObj.RemoveAllFileName();
			Bitmap captureBitmap = null;

			// previewBounds is the visible drawing area and srcBounds is where the drawing image
			// sits within it.
			System.Drawing.Rectangle previewBounds = new System.Drawing.Rectangle(0, 0, PdfViewData.Instance.DrawAreaSize.Width, PdfViewData.Instance.DrawAreaSize.Height);
			System.Drawing.Rectangle srcBounds = new System.Drawing.Rectangle(PdfViewData.Instance.DrawImagePos.X, PdfViewData.Instance.DrawImagePos.Y, PdfViewData.Instance.DrawImageSize.Width, PdfViewData.Instance.DrawImageSize.Height);
			if (ApplicationData.Instance.preViewPanel.IsHScrollBarVisible())
			{
				previewBounds.Width -= SystemInformation.VerticalScrollBarWidth;
			}
			if (ApplicationData.Instance.preViewPanel.IsVScrollBarVisible())
			{
				previewBounds.Height -= SystemInformation.HorizontalScrollBarHeight;
			}

			//表示エリアと図が重ならない場合は取得しない
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Intersect(previewBounds, srcBounds);
			// Only the overlap is captured. For example, a view of 0,0,500,400 and an image at
			// 100,50 sized 600x600 give a 400x350 bitmap taken from 100,50. With no overlap,
			// captureBitmap stays null and null is added.
			if (!System.Drawing.Rectangle.Empty.Equals(rect))
			{
				captureBitmap = new Bitmap(rect.Width, rect.Height);
				Graphics captureGraphic = Graphics.FromImage(captureBitmap);
				// The whole preview panel is captured, then the overlap rectangle is copied to the
				// bitmap's origin.
				Bitmap previewAll = ControlUtility.CaptureControl(ApplicationData.Instance.preViewPanel);
				Rectangle srcRect2 = new Rectangle(rect.Left, rect.Top,
					rect.Width, rect.Height);


				Rectangle destRect2 = new Rectangle(0, 0, rect.Width, rect.Height);
				captureGraphic.DrawImage(previewAll, destRect2,
					srcRect2, GraphicsUnit.Pixel);
				captureGraphic.Dispose();
			}

			photoAlbumObj.AddDrawingCapture(captureBitmap);
			// The drawing's file name goes with the capture, so each album object gets one capture
			// and one name.
			photoAlbumObj.AddFileName(PdfViewData.Instance.PdfViewName);
			return true;
		}

		/// <summary>
		/// 写真一覧をダブルクリックした場合
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void listViewPhoto_DoubleClick(object sender, EventArgs e)
		{
			// listViewPhoto_ItemCheck discards check changes while this flag is set; it is cleared
			// before the balloon viewer opens.
			this.PhotoDoubleClick = false;

			if (listViewPhoto.SelectedItems.Count > 0)
			{
				ListViewItem item = listViewPhoto.SelectedItems[0];
				ShowBalloon(item);
			}
		}

		/// <summary>
		/// 吹き出しの表示
		/// </summary>
		/// <param name="item">表示対象のリストビューアイテム</param>
		protected virtual void ShowBalloon(ListViewItem item)
		{
			if (item != null)
			{
				DataRow dr = item.Tag as DataRow;
				if (dr != null)
				{
					BalloonInfo binfo = (BalloonInfo)dr["BalloonInfo"];
					if (binfo != null)
					{
						using (CommentViewer f = new CommentViewer())
						{
							// DoEvents lets the wait cursor paint while the viewer model is
							// filled; the cursor is restored before the modal dialog.
							this.Cursor = Cursors.WaitCursor;
							Application.DoEvents();

							CommentViewModel commentViewModel = new CommentViewModel();
							f.commentViewModel = commentViewModel;
							commentViewModel.Title = binfo.photoImage.Title;
							commentViewModel.PinName = binfo.photoImage.GetFlagNo();
							commentViewModel.lineComment = binfo.photoImage.LineComment;
							commentViewModel.commentTitle = binfo.photoImage.CommentTitle;

							this.Cursor = Cursors.Default;
							f.ShowDialog(this);
						}
					}
				}
			}
		}

		/// <summary>
		/// 一覧の選択状態が変更される直前の状態を保存しておく
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void listViewPhoto_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (this.PhotoDoubleClick)
			{
				//[ダブルクリック]処理した後のCheck状態は無視する
				e.NewValue = e.CurrentValue;
			}

			// Only a real change recolors the preview text, the same call made after filtering.
			if (e.NewValue != e.CurrentValue)
			{
				//表示領域のプレビューの色を変更
				ChangePreViewTextColor(true);
			}
		}

		/// <summary>
		/// 環境設定ボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void buttonEnvSetting_Click(object sender, EventArgs e)
		{
			// Old values are captured so changes made in the settings dialog can be detected after
			// it closes.
			String oldSheetName = (string)comboBoxLayoutType.SelectedValue;
			String oldCoverName = (string)comboBoxCover.SelectedValue;

			using (EnvSetting f = new EnvSetting(ApplicationData.Instance.SelectProjectID))
			{
				EnvSettingModel envSettingModel = new EnvSettingModel();
				envSettingModel.tabMode = photoAlbumOutputData.tabMode;
				f.envSettingModel = envSettingModel;
				f.ShowDialog(this);
				f.Dispose();

				//レイアウトコンボの設定
				SetLayoutCombobox();
				// The layout is reselected from the saved setting, while the cover uses the value
				// captured before the dialog.
				if (string.IsNullOrEmpty(Properties.Settings.Default.ReportSheetNameReport))
				{
					comboBoxLayoutType.SelectedIndex = 0;
				}
				else
				{
					comboBoxLayoutType.SelectedValue = Properties.Settings.Default.ReportSheetNameReport;
				}

				//表紙コンボの設定
				SetCoverCombobox();
				if (string.IsNullOrEmpty(oldCoverName))
				{
					comboBoxCover.SelectedIndex = 0;
				}
				else
				{
					comboBoxCover.SelectedValue = oldCoverName;
				}

				bool isChangePreview = false;

				//レイアウトが変更された場合には、図面オブジェクトを再作成する
				if (oldSheetName != (string)comboBoxLayoutType.SelectedValue)
				{
					SetPhotoAlbumObj();
					isChangePreview = true;
				}
				//表紙が変更された場合には、表紙オブジェクトを再作成する
				if (oldCoverName != (string)comboBoxCover.SelectedValue)
				{
					SetCoverObj();
					isChangePreview = true;
				}
				if (isChangePreview)
				{
					CretaPreviewImage();
				}
			}
		}

		/// <summary>
		/// [解除]ボタンのクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void buttonPhotoFilterRelease_Click(object sender, EventArgs e)
		{
			this.buttonBackPhoto.Enabled = false;
			this.buttonFrontPhoto.Enabled = false;

			//すでに空である場合は、同じ写真になってしまうのでここで調べておく
			bool filterWasEmpty = false;
			// An empty summary is taken to mean no filter was applied, so the list is not rebuilt.
			if (string.IsNullOrEmpty(this.textBoxPhotoFilter.Text))
			{
				filterWasEmpty = true;
			}

			this.textBoxPhotoFilter.Text = "";
			balloonFilterData.ClearFilter();

			if (!filterWasEmpty)
			{
				//写真一覧更新
				UpdateCheckState();

				SetlistViewPhoto();

				ClearSortOrder();
			}
		}

		/// <summary>
		/// 並び替えの指示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxSortOrder_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo's Text is matched against the six resource strings; for example, the
			// Date_Desc text sets Descending order with DateTime mode.
			bool flg = true;
			try
			{

				ComboBox target = (ComboBox)sender;
				if (target.Text == Properties.Resources.msg_ReportOutputBook_ComboBox_Date)
				{
					reportListViewItemSorter.SetOrder(SortOrder.Ascending);
					reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.DateTime);
				}
				else if (target.Text == Properties.Resources.msg_ReportOutputBook_ComboBox_ID)
				{
					reportListViewItemSorter.SetOrder(SortOrder.Ascending);
					reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Author);
				}
				else if (target.Text == Properties.Resources.msg_ReportOutputBook_ComboBox_NumName)
				{
					reportListViewItemSorter.SetOrder(SortOrder.Ascending);
					reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Num);
				}
				else if (target.Text == Properties.Resources.msg_ReportOutputBook_ComboBox_Date_Desc)
				{
					reportListViewItemSorter.SetOrder(SortOrder.Descending);
					reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.DateTime);
				}
				else if (target.Text == Properties.Resources.msg_ReportOutputBook_ComboBox_ID_Desc)
				{
					reportListViewItemSorter.SetOrder(SortOrder.Descending);
					reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Author);
				}
				else if (target.Text == Properties.Resources.msg_ReportOutputBook_ComboBox_NumName_Desc)
				{
					reportListViewItemSorter.SetOrder(SortOrder.Descending);
					reportListViewItemSorter.SetMode(ReportListViewItemComparer.ComparerMode.Num);
				}
				else
				{
					// No match, including the empty Text after ClearSortOrder sets SelectedIndex
					// to -1, leaves the list order unchanged.
					flg = false;
				}

				if (flg)
				{
					// Assigning ListViewItemSorter already triggers a sort in WinForms; Sort then
					// runs it again with the same comparer.
					listViewPhoto.ListViewItemSorter = reportListViewItemSorter;
					this.listViewPhoto.Sort();
				}
			}
			catch (Exception)
			{
				MessageBox.Show(this, Properties.Resources.err_Sort, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Runs after every attempt, including failures and non-matches, so the report
				// comparer never stays assigned.
				if (listViewPhoto.ListViewItemSorter != reportListViewDefaultSorter)
				{
					listViewPhoto.ListViewItemSorter = reportListViewDefaultSorter;
				}
			}


		}

		/// <summary>
		/// 並び順をクリアを指示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonClearSortorder_Click(object sender, EventArgs e)
		{
			ClearSortOrder();
		}

		/// <summary>
		/// 並び順をクリア
		/// </summary>
		private void ClearSortOrder()
		{
			// Check states are remembered by file name because the rebuild restores Checked from
			// photoTable's "Checked" column, not from the UI.
			List<string> checkfileName = new List<string>();
			foreach (ListViewItem item in listViewPhoto.Items)
			{
				if (item.Checked)
				{
					BalloonInfo binfo = (BalloonInfo)(item.Tag as DataRow)["BalloonInfo"];
					checkfileName.Add(binfo.photoImage.FileName);
				}
			}

			// ListView.Clear removes columns as well as items before the rebuild.
			listViewPhoto.Clear();
			// true skips the saved ReportSortResult.txt order, so items come back in photoTable
			// row order.
			SetlistViewPhoto(true);
			foreach (ListViewItem item in listViewPhoto.Items)
			{
				BalloonInfo binfo = (BalloonInfo)(item.Tag as DataRow)["BalloonInfo"];
				string fileName = binfo.photoImage.FileName;
				// Every item whose file name was checked before is checked again, including items
				// that share that name.
				item.Checked = (0 <= checkfileName.FindIndex(x => x == fileName));
			}
			// Setting -1 raises SelectedIndexChanged with empty Text, which the sort handler
			// treats as no sort.
			comboBoxSortOrder.SelectedIndex = -1;

		}

	}
}
