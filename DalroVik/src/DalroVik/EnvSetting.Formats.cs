/*
 * Drives the format-related tabs of the settings dialog through four parallel set-up paths: album
 * sheet, report sheet, album book and report book. Each path shows one panel and loads a format
 * table into a shared singleton only if it is empty. It then binds that table to a layout combo,
 * restores the saved layout from application settings and refreshes the preview and controls.
 * Because the tables live in singletons they persist across tab visits, and the conversion button
 * clears the two book tables to force a reload. Layout commits write the choice straight into
 * Settings, add, delete and export buttons open child dialogs or copy workbook files, and every
 * edit handler sets the shared changed flag and enables OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Drawing.Imaging;
using Utility;
using DalroVik.fol_kanri;
using PhotoAlbum;
using Report;
using System.Xml.XPath;
using System.Xml.Schema;
using DalroVik.Properties;

namespace DalroVik
{
	/// <summary>
	/// 環境設定ダイアログ
	/// </summary>
	public partial class EnvSetting : System.Windows.Forms.Form
	{
		private void SetTabPagePhotoAlbum()
		{
			// The wait cursor set here is restored at the end; the progress dialog is shown only
			// when the table must be loaded, but Close is called on every path through this
			// method.
			this.Cursor = Cursors.WaitCursor;
			panelPhotoAlbumSheet.Visible = true;
			panelPhotoAlbumBook.Visible = false;

			ProgressDialog progressDialog = ProgressDialog.Instance;

			//アルバム設定読み込み
			PhotoAlbumSettingData.Instance.Clear();

			// The format table is read only the first time, when it has no rows; later visits
			// reuse the rows already held by the singleton.
			if (PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows.Count == 0)
			{

				//アルバムリスト読み込みのインジケーター表示
				progressDialog.Show(this);
				progressDialog.Title = Resources.ApplicationTitle;
				progressDialog.Message = Resources.DuringReadPhotoAlbumForm;

				//アルバム帳票取得処理
				InitPhotoAlbumFormat();
			}

			// Runs on every visit, whether or not the table was just loaded.
			PhotoAlbumData.Instance.CreateAddFormatImage();

			PhotoAlbumData.Instance.CreateCoverImage();

			SetLayoutCombobox();

			//レイアウト
			string reportSheetName = Settings.Default.ReportSheetName ?? "";
			// A null or empty saved sheet name falls back to Vertical3Left and is written back to
			// Settings, so the combo and later reads of the setting agree.
			if (string.IsNullOrEmpty(reportSheetName))
			{
				reportSheetName = "Vertical3Left";
			}
			Settings.Default.ReportSheetName = reportSheetName;
			// Selects by SheetName, the value member set in SetLayoutCombobox; assigning
			// SelectedValue in code does not raise SelectionChangeCommitted, so the handler that
			// stores the choice does not run here.
			reportLayoutType.SelectedValue = Settings.Default.ReportSheetName;

			ChangePhotoAlbumPicture();

			SetPhotoAlbumControl();

			progressDialog.Close();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Report-sheet counterpart of SetTabPagePhotoAlbum, using the report singletons, the
		/// DrawingLeft default and the ReportSheetNameReport setting.
		/// </summary>
		private void SetTabPageReport()
		{
			this.Cursor = Cursors.WaitCursor;
			panelReportSheet.Visible = true;
			panelReportBook.Visible = false;

			ProgressDialog progressDialog = ProgressDialog.Instance;

			//帳票設定読み込み
			ReportSettingData.Instance.Clear();

			// The report table is also reached through a field named photoAlbumFormatTable; no
			// rows means it has not been loaded yet.
			if (ReportFormatManagement.Instance.photoAlbumFormatTable.Rows.Count == 0)
			{

				//帳票リスト読み込みのインジケーター表示
				progressDialog.Show(this);
				progressDialog.Title = Resources.ApplicationTitle;
				progressDialog.Message = Resources.DuringReadReportForm;

				//帳票取得処理
				InitReportFormat();
			}

			ReportModel.Instance.CreateAddFormatImage();

			ReportModel.Instance.CreateCoverImage();

			SetLayoutComboboxReport();

			//レイアウト
			string sheetName = Settings.Default.ReportSheetNameReport ?? "";
			if (string.IsNullOrEmpty(sheetName))
			{
				sheetName = "DrawingLeft";
			}
			Settings.Default.ReportSheetNameReport = sheetName;
			comboBoxLayoutTypeReport.SelectedValue = Settings.Default.ReportSheetNameReport;

			ChangeReportPicture();

			SetReportControl();

			progressDialog.Close();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns false only when InitPhotoAlbumFormatBook gives up after its retry; by then the
		/// dialog result is Abort and the steps after the load are skipped.
		/// </summary>
		private bool SetTabPagePhotoAlbumBook()
		{
			this.Cursor = Cursors.WaitCursor;
			panelPhotoAlbumSheet.Visible = false;
			panelPhotoAlbumBook.Visible = true;

			ProgressDialog progressDialog = ProgressDialog.Instance;

			//アルバム設定読み込み
			PhotoAlbumSettingData.Instance.Clear();

			if (PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count == 0)
			{

				//アルバムリスト読み込みのインジケーター表示
				progressDialog.Show(this);
				progressDialog.Title = Resources.ApplicationTitle;
				progressDialog.Message = Resources.DuringReadPhotoAlbumForm;

				//アルバム帳票取得処理
				if (!InitPhotoAlbumFormatBook())
				{
					return false;
				}
			}

			PhotoAlbumBookModel.Instance.CreateAddFormatImage();

			SetLayoutComboboxBook();

			//レイアウト
			string reportSheetName = Settings.Default.ReportSheetNameBook ?? "";
			// The book combo uses LayoutType as its value, so this default is a layout name rather
			// than a sheet name.
			if (string.IsNullOrEmpty(reportSheetName))
			{
				reportSheetName = "標準フォーム１";
			}
			Settings.Default.ReportSheetNameBook = reportSheetName;
			reportLayoutTypeBook.SelectedValue = Settings.Default.ReportSheetNameBook;
			// If the saved name matches no row, SelectedValue stays null and the first row is
			// chosen instead; e.g. a saved name absent from the table gives null, then index 0.
			if (reportLayoutTypeBook.SelectedValue == null)
			{
				reportLayoutTypeBook.SelectedIndex = 0;
			}
			ChangePhotoAlbumPictureBook();

			SetPhotoAlbumControlBook();

			progressDialog.Close();
			this.Cursor = Cursors.Default;

			return true;
		}

		/// <summary>
		/// Report-book counterpart of SetTabPagePhotoAlbumBook; its loader has no abort path, so it
		/// returns nothing.
		/// </summary>
		private void SetTabPageReportBook()
		{
			this.Cursor = Cursors.WaitCursor;
			panelReportSheet.Visible = false;
			panelReportBook.Visible = true;

			ProgressDialog progressDialog = ProgressDialog.Instance;

			//帳票設定読み込み
			ReportSettingData.Instance.Clear();

			if (ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count == 0)
			{

				//帳票リスト読み込みのインジケーター表示
				progressDialog.Show(this);
				progressDialog.Title = Resources.ApplicationTitle;
				progressDialog.Message = Resources.DuringReadReportForm;

				//帳票取得処理
				InitReportFormatBook();
			}

			ReportBookModel.Instance.CreateAddFormatImage();

			SetLayoutComboboxReportBook();

			//レイアウト
			string sheetName = Settings.Default.ReportSheetNameReportBook ?? "";
			if (string.IsNullOrEmpty(sheetName))
			{
				sheetName = "標準フォーム１";
			}
			Settings.Default.ReportSheetNameReportBook = sheetName;
			comboBoxLayoutTypeReportBook.SelectedValue = Settings.Default.ReportSheetNameReportBook;
			// Same fallback to the first row as the album book tab when the saved name is not in
			// the table.
			if (comboBoxLayoutTypeReportBook.SelectedValue == null)
			{
				comboBoxLayoutTypeReportBook.SelectedIndex = 0;
			}

			ChangeReportPictureBook();

			SetReportControlBook();

			progressDialog.Close();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// コンボボックスにデータをセットする
		/// </summary>
		private void SetLayoutCombobox()
		{
			// DisplayMember and ValueMember are set before DataSource so the binding uses them as
			// soon as the table is attached; the sheet combos key on SheetName.
			this.reportLayoutType.DisplayMember = "LayoutType";
			this.reportLayoutType.ValueMember = "SheetName";
			this.reportLayoutType.DataSource = PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable;
		}

		/// <summary>
		/// コンボボックスにデータをセットする
		/// </summary>
		private void SetLayoutComboboxReport()
		{
			this.comboBoxLayoutTypeReport.DisplayMember = "LayoutType";
			this.comboBoxLayoutTypeReport.ValueMember = "SheetName";
			this.comboBoxLayoutTypeReport.DataSource = ReportFormatManagement.Instance.photoAlbumFormatTable;
		}

		/// <summary>
		/// コンボボックスにデータをセットする
		/// </summary>
		private void SetLayoutComboboxBook()
		{
			this.reportLayoutTypeBook.DisplayMember = "LayoutType";
			// Book combos use LayoutType as both text and value, so SelectedValue, the saved
			// setting and the key passed to Rows.Find in the export handler are all the layout
			// name.
			this.reportLayoutTypeBook.ValueMember = "LayoutType";
			this.reportLayoutTypeBook.DataSource = PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable;
		}

		/// <summary>
		/// コンボボックスにデータをセットする
		/// </summary>
		private void SetLayoutComboboxReportBook()
		{
			this.comboBoxLayoutTypeReportBook.DisplayMember = "LayoutType";
			this.comboBoxLayoutTypeReportBook.ValueMember = "LayoutType";
			this.comboBoxLayoutTypeReportBook.DataSource = ReportFormatManagementBook.Instance.photoAlbumFormatTable;
		}

		/// <summary>
		/// 追加ボタンクリックイベント
		/// </summary>
		private void buttonAddFormat_Click(object sender, System.EventArgs e)
		{
			// The dialog result is not checked: whatever AddFormat holds when the dialog closes is
			// copied into the shared setting data.
			using (PhotoAlbumAddFormat dlg = new PhotoAlbumAddFormat())
			{
				PhotoAlbumAddFormatData data = new PhotoAlbumAddFormatData();
				dlg.photoAlbumAddFormatData = data;
				dlg.ShowDialog(this);
				PhotoAlbumSettingData.Instance.AddFormat = dlg.AddFormat;
			}
		}

		/// <summary>
		/// 削除ボタンクリックイベント
		/// </summary>
		private void buttonDeleteFormat_Click(object sender, System.EventArgs e)
		{
			// The delete dialog receives the selected SheetName, the value member of this combo.
			using (PhotoAlbumDeleteFormat dlg = new PhotoAlbumDeleteFormat((string)reportLayoutType.SelectedValue))
			{
				PhotoAlbumDeleteFormatData data = new PhotoAlbumDeleteFormatData();
				dlg.photoAlbumDeleteFormatData = data;
				dlg.ShowDialog(this);
				PhotoAlbumSettingData.Instance.DeleteFormat = dlg.DeleteFormat;
			}
		}

		/// <summary>
		/// アルバム帳票初期化
		/// </summary>
		private void InitPhotoAlbumFormat()
		{
			//DPI値を取得
			Graphics gra = this.CreateGraphics();
			// The vertical DPI of this form's graphics context is stored first, so it is already
			// set when CreateFormatTable runs.
			PhotoAlbumFormatManagement.Instance.Dpi = gra.DpiY;
			//アルバム表示フォームを取得
			if (PhotoAlbumFormatManagement.Instance.CreateFormatTable() == false)
			{
				// Only ErrorCode 100 produces a warning; a failure with any other code shows
				// nothing here and the rest of the method still runs.
				if (PhotoAlbumFormatManagement.Instance.ErrorCode == 100)
				{
					MessageBox.Show(this, Resources.err_ReadPhotoAlbumForm, Resources.ApplicationTitle
						 , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			//スタンダードプランの場合はユーザー追加を削除
			if (!ApplicationData.Instance.CanCustomPhotoAlbum())
			{
				// Without custom album rights, rows of mounting type TYPE_USER_ADD are dropped.
				// RemoveAt shifts later rows down, so i steps back to test the row that moved into
				// slot i; e.g. rows [user, user, built-in]: i=0 removes the first, --i then ++i
				// gives 0 again, the second is removed, and the built-in row now at 0 is kept.
				for (int i = 0; i < PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows.Count; ++i)
				{
					if ((PhotoAlbumFormatMountingType)PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
					{
						PhotoAlbumFormatManagement.Instance.photoAlbumFormatTable.Rows.RemoveAt(i);
						--i;
					}
				}
			}

			// SetLayoutName is skipped when ErrorCode is 100, the same case that raised the
			// warning.
			if (PhotoAlbumFormatManagement.Instance.ErrorCode != 100)
			{
				PhotoAlbumData.Instance.SetLayoutName();
			}
			// The Graphics object is only needed for the DPI reading above.
			gra.Dispose();
		}

		/// <summary>
		/// 帳票初期化
		/// </summary>
		private void InitReportFormat()
		{
			//DPI値を取得
			Graphics gra = this.CreateGraphics();
			// Same flow as InitPhotoAlbumFormat with the report singletons; the report rows are
			// also filtered by the CanCustomPhotoAlbum check.
			ReportFormatManagement.Instance.Dpi = gra.DpiY;
			//帳票表示フォームを取得
			if (ReportFormatManagement.Instance.CreateFormatTable() == false)
			{
				if (ReportFormatManagement.Instance.ErrorCode == 100)
				{
					MessageBox.Show(this, Resources.err_ReadReportForm, Resources.ApplicationTitle
						 , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			//スタンダードプランの場合はユーザー追加を削除
			if (!ApplicationData.Instance.CanCustomPhotoAlbum())
			{
				// Same backward step after RemoveAt as in InitPhotoAlbumFormat, so consecutive
				// user-added rows are all removed.
				for (int i = 0; i < ReportFormatManagement.Instance.photoAlbumFormatTable.Rows.Count; ++i)
				{
					if ((PhotoAlbumFormatMountingType)ReportFormatManagement.Instance.photoAlbumFormatTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
					{
						ReportFormatManagement.Instance.photoAlbumFormatTable.Rows.RemoveAt(i);
						--i;
					}
				}
			}

			if (ReportFormatManagement.Instance.ErrorCode != 100)
			{
				ReportModel.Instance.SetLayoutName();
			}
			gra.Dispose();
		}


		/// <summary>
		/// アルバム帳票初期化
		/// </summary>
		private bool InitPhotoAlbumFormatBook()
		{
			//DPI値を取得
			Graphics gra = this.CreateGraphics();
			PhotoAlbumFormatManagementBook.Instance.Dpi = gra.DpiY;
			//アルバム表示フォームを取得
			if (PhotoAlbumFormatManagementBook.Instance.CreateFormatTable(PhotoAlbumBookModel.Instance.PhotoAlbumDir) == false)
			{
				// On the first failure, unlike the other loaders, any error code triggers
				// recovery: the user is warned, the album directory and everything under it is
				// deleted, the book forms are reinitialised, the saved layout is reset to the
				// default name, and the table is read once more.
				MessageBox.Show(this, Resources.msg_Photobook_Err_formRead, Resources.ApplicationTitle
					 , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Directory.Delete(PhotoAlbumBookModel.Instance.PhotoAlbumDir, true);
				ApplicationData.Instance.InitPhotoAlbumFormBook();
				Properties.Settings.Default.ReportSheetNameBook = "標準フォーム１";
				if (PhotoAlbumFormatManagementBook.Instance.CreateFormatTable(PhotoAlbumBookModel.Instance.PhotoAlbumDir) == false)
				{
					MessageBox.Show(this, Resources.msg_Photobook_Err_formInit, Resources.ApplicationTitle
						 , MessageBoxButtons.OK, MessageBoxIcon.Error);
					// A second failure ends the dialog: ok and changed are cleared, setting
					// DialogResult to Abort closes a modal form, and the false result tells
					// SetTabPagePhotoAlbumBook to stop.
					ok = false;
					changed = false;
					DialogResult = DialogResult.Abort;
					return false;
				}
			}

			//スタンダードプランの場合はユーザー追加を削除
			if (!ApplicationData.Instance.CanCustomPhotoAlbum())
			{
				for (int i = 0; i < PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count; ++i)
				{
					// Same user-added row removal with the backward index step as the sheet
					// loader.
					if ((PhotoAlbumFormatMountingType)PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
					{
						PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.RemoveAt(i);
						--i;
					}
				}
			}

			// ErrorCode is still compared to 100 here, although this loader's warnings do not
			// depend on it.
			if (PhotoAlbumFormatManagementBook.Instance.ErrorCode != 100)
			{
				PhotoAlbumBookModel.Instance.SetLayoutName();
			}
			gra.Dispose();

			return true;
		}

		/// <summary>
		/// 帳票初期化
		/// </summary>
		private void InitReportFormatBook()
		{
			//DPI値を取得
			Graphics gra = this.CreateGraphics();
			ReportFormatManagementBook.Instance.Dpi = gra.DpiY;
			//帳票表示フォームを取得
			if (ReportFormatManagementBook.Instance.CreateFormatTable(ReportBookModel.Instance.ReportDir) == false)
			{
				// This loader takes the report directory from ReportBookModel and, unlike
				// InitPhotoAlbumFormatBook, has no delete-and-retry step.
				if (ReportFormatManagementBook.Instance.ErrorCode == 100)
				{
					MessageBox.Show(this, Resources.err_ReadReportForm, Resources.ApplicationTitle
						 , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			//スタンダードプランの場合はユーザー追加を削除
			if (!ApplicationData.Instance.CanCustomPhotoAlbum())
			{
				for (int i = 0; i < ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Count; ++i)
				{
					if ((PhotoAlbumFormatMountingType)ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
					{
						ReportFormatManagementBook.Instance.photoAlbumFormatTable.Rows.RemoveAt(i);
						--i;
					}
				}
			}

			if (ReportFormatManagementBook.Instance.ErrorCode != 100)
			{
				ReportBookModel.Instance.SetLayoutName();
			}
			gra.Dispose();
		}

		/// <summary>
		/// コンボボックス変更イベント
		/// </summary>
		private void reportLayoutType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// SelectionChangeCommitted fires only for a user choice, so the preview and Settings
			// change only then; the setting stores the SheetName value member.
			buttonOk.Enabled = true;
			changed = true;

			ChangePhotoAlbumPicture();

			Properties.Settings.Default.ReportSheetName = (string)reportLayoutType.SelectedValue;
		}

		private void comboBoxPageDisplayTypeReport_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		private void comboBoxLayoutTypeReport_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Unlike SelectionChangeCommitted, SelectedIndexChanged is raised by programmatic
			// selection too; this handler only flags a change and leaves the preview and settings
			// alone.
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// 追加ボタンクリックイベント
		/// </summary>
		private void buttonAddFormatReport_Click(object sender, System.EventArgs e)
		{
			using (ReportAddFormat dlg = new ReportAddFormat())
			{
				ReportAddFormatModel model = new ReportAddFormatModel();
				dlg.photoAlbumAddFormatData = model;
				dlg.ShowDialog(this);
				// As with the album add button, AddFormat is copied into the shared report setting
				// data whatever way the dialog was closed.
				ReportSettingData.Instance.AddFormat = dlg.AddFormat;
			}
		}

		/// <summary>
		/// 削除ボタンクリックイベント
		/// </summary>
		private void buttonDeleteFormatReport_Click(object sender, System.EventArgs e)
		{
			// Passes the report SheetName selected in comboBoxLayoutTypeReport.
			using (ReportDeleteFormat dlg = new ReportDeleteFormat((string)comboBoxLayoutTypeReport.SelectedValue))
			{
				ReportDeleteFormatModel model = new ReportDeleteFormatModel();
				dlg.photoAlbumDeleteFormatData = model;
				dlg.ShowDialog(this);
				ReportSettingData.Instance.DeleteFormat = dlg.DeleteFormat;
			}
		}

		/// <summary>
		/// コンボボックス変更イベント
		/// </summary>
		private void comboBoxLayoutTypeReport_SelectionChangeCommitted(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;

			ChangeReportPicture();

			// Saved to the report-specific setting, separate from the album sheet setting.
			Properties.Settings.Default.ReportSheetNameReport = (string)comboBoxLayoutTypeReport.SelectedValue;
		}

		private void PageDisplayTypeBook_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		private void reportLayoutTypeBook_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// コンボボックス変更イベント
		/// </summary>
		private void reportLayoutTypeBook_SelectionChangeCommitted(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;

			ChangePhotoAlbumPictureBook();

			// Stores the LayoutType name, the value member of the book combo;
			// SetTabPagePhotoAlbumBook restores the selection from this setting.
			Properties.Settings.Default.ReportSheetNameBook = (string)reportLayoutTypeBook.SelectedValue;
		}

		/// <summary>
		/// 追加ボタンクリックイベント
		/// </summary>
		private void buttonAddFormatBook_Click(object sender, System.EventArgs e)
		{
			using (PhotoAlbumAddFormatBook dlg = new PhotoAlbumAddFormatBook())
			{
				PhotoAlbumAddFormatBookModel model = new PhotoAlbumAddFormatBookModel();
				dlg.model = model;
				dlg.ShowDialog(this);
				// Book additions go into the same PhotoAlbumSettingData.AddFormat slot as sheet
				// additions.
				PhotoAlbumSettingData.Instance.AddFormat = dlg.AddFormat;
			}
		}

		/// <summary>
		/// 削除ボタンクリックイベント
		/// </summary>
		private void buttonDeleteFormatBook_Click(object sender, System.EventArgs e)
		{
			// The delete dialog receives the selected layout name, since the book combo's value
			// member is LayoutType.
			using (PhotoAlbumDeleteFormatBook dlg = new PhotoAlbumDeleteFormatBook((string)reportLayoutTypeBook.SelectedValue))
			{
				PhotoAlbumDeleteFormatBookModel model = new PhotoAlbumDeleteFormatBookModel();
				dlg.model = model;
				dlg.ShowDialog(this);
				PhotoAlbumSettingData.Instance.DeleteFormat = dlg.DeleteFormat;
			}
		}

		/// <summary>
		/// エクスポートボタンクリックイベント
		/// </summary>
		private void buttonPhotoAlbumExportBook_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				// The suggested file name is the selected layout name.
				saveDialog.FileName = (string)reportLayoutTypeBook.SelectedValue;
				saveDialog.Filter = Resources.ExtFilterXlsx;
				saveDialog.FilterIndex = 0;
				saveDialog.Title = Resources.SaveFileSelected;
				saveDialog.RestoreDirectory = true;

				saveDialog.OverwritePrompt = true;

				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{
					// Rows.Find searches the bound table's primary key with the layout name; if no
					// row matches, nothing is copied and no message appears.
					DataRow dr = ((DataTable)reportLayoutTypeBook.DataSource).Rows.Find((string)reportLayoutTypeBook.SelectedValue);
					if (dr != null)
					{
						try
						{
							// Copies the format's workbook from the path in its FileName column;
							// overwrite is allowed because the save dialog has already asked. Any
							// exception is written to the console and reported with one generic
							// error box.
							File.Copy((string)dr["FileName"], saveDialog.FileName, true);
							string message = String.Format(Resources.msg_Export, (string)reportLayoutTypeBook.SelectedValue);
							MessageBox.Show(this, message, Resources.ApplicationTitle
								, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						catch (Exception exp)
						{
							Console.WriteLine(exp.Message);
							MessageBox.Show(this, Resources.err_PhotoAlbumExport, Resources.ApplicationTitle
								, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}

		/// <summary>
		/// 旧アルバムフォームエクスポートボタンクリックイベント
		/// </summary>
		private void buttonOldFormExport_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				saveDialog.FileName = Resources.OldPhotoAlbumForm;
				saveDialog.Filter = Resources.ExtFilterXlsx;
				saveDialog.FilterIndex = 0;
				saveDialog.Title = Resources.SaveFileSelected;
				saveDialog.RestoreDirectory = true;

				saveDialog.OverwritePrompt = true;

				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{
					// The template is looked up in the folder returned by Class_info; when the
					// file does not exist the handler ends without a message.
					string templatePath = Path.Combine(Class_info.TerioCloudFolder(), "PhotoAlbumTemplate.xlsx");
					if (File.Exists(templatePath))
					{
						try
						{
							File.Copy(templatePath, saveDialog.FileName, true);
							MessageBox.Show(this, Resources.msg_OldPhotoAlbumFormExport, Resources.ApplicationTitle
								, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						catch (Exception exp)
						{
							Console.WriteLine(exp.Message);
							MessageBox.Show(this, Resources.err_OldPhotoAlbumFormExport, Resources.ApplicationTitle
								, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}

		/// <summary>
		/// 帳票変換開始ボタンクリック
		/// </summary>
		private void buttonConvertForm_Click(object sender, System.EventArgs e)
		{
			// Conversion runs only after a Yes answer.
			if (MessageBox.Show(this, Resources.msg_ConfCreatePhotoAlbum, Resources.ApplicationTitle
				, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				ProgressDialog progressDialog = ProgressDialog.Instance;
				progressDialog.Show(this);
				progressDialog.Title = Resources.ApplicationTitle;
				progressDialog.Message = Resources.DuringCreateForm;

				// Album templates are converted before report templates, both while the progress
				// dialog is shown.
				ApplicationData.Instance.ConvertOldPhotoAlbumTemplate();

				ApplicationData.Instance.ConvertOldReportTemplate();

				progressDialog.Close();

				MessageBox.Show(this, Resources.msg_CreateForm, Resources.ApplicationTitle
					, MessageBoxButtons.OK);

				// Emptying the book tables makes the next SetTabPagePhotoAlbumBook or
				// SetTabPageReportBook call reload them; the sheet tables are left as they are.
				PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Clear();
				ReportFormatManagementBook.Instance.photoAlbumFormatTable.Clear();
			}
		}

		private void comboBoxLayoutTypeReportBook_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// コンボボックス変更イベント
		/// </summary>
		private void comboBoxLayoutTypeReportBook_SelectionChangeCommitted(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;

			ChangeReportPictureBook();

			// Stores the layout name in the report-book setting read back by SetTabPageReportBook.
			Properties.Settings.Default.ReportSheetNameReportBook = (string)comboBoxLayoutTypeReportBook.SelectedValue;
		}

		/// <summary>
		/// 追加ボタンクリックイベント
		/// </summary>
		private void buttonAddFormatReportBook_Click(object sender, System.EventArgs e)
		{
			using (ReportAddFormatBook dlg = new ReportAddFormatBook())
			{
				ReportAddFormatModelBook model = new ReportAddFormatModelBook();
				dlg.model = model;
				dlg.ShowDialog(this);
				ReportSettingData.Instance.AddFormat = dlg.AddFormat;
			}
		}

		/// <summary>
		/// 削除ボタンクリックイベント
		/// </summary>
		private void buttonDeleteFormatReportBook_Click(object sender, System.EventArgs e)
		{
			// The delete dialog receives the selected report layout name.
			using (ReportDeleteFormatBook dlg = new ReportDeleteFormatBook((string)comboBoxLayoutTypeReportBook.SelectedValue))
			{
				ReportDeleteFormatBookModel model = new ReportDeleteFormatBookModel();
				dlg.model = model;
				dlg.ShowDialog(this);
				ReportSettingData.Instance.DeleteFormat = dlg.DeleteFormat;
			}
		}

		/// <summary>
		/// エクスポートボタンクリックイベント
		/// </summary>
		private void buttonReportExportBook_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				saveDialog.FileName = (string)comboBoxLayoutTypeReportBook.SelectedValue;
				saveDialog.Filter = Resources.ExtFilterXlsx;
				saveDialog.FilterIndex = 0;
				saveDialog.Title = Resources.SaveFileSelected;
				saveDialog.RestoreDirectory = true;

				saveDialog.OverwritePrompt = true;

				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{
					// Same lookup as the album export: the layout name is the Find key, and a
					// missing row means no copy and no message.
					DataRow dr = ((DataTable)comboBoxLayoutTypeReportBook.DataSource).Rows.Find((string)comboBoxLayoutTypeReportBook.SelectedValue);
					if (dr != null)
					{
						try
						{
							File.Copy((string)dr["FileName"], saveDialog.FileName, true);
							string message = String.Format(Resources.msg_Export, (string)comboBoxLayoutTypeReportBook.SelectedValue);
							MessageBox.Show(this, message, Resources.ApplicationTitle
								, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						catch (Exception exp)
						{
							Console.WriteLine(exp.Message);
							MessageBox.Show(this, Resources.err_ReportExport, Resources.ApplicationTitle
								, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}

		/// <summary>
		/// 旧アルバムをテンプレートとして使用する変更時
		/// </summary>
		private void checkBoxOldPhotoAlbumUse_CheckedChanged(object sender, System.EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// 旧アルバムをテンプレートとして使用するをクリックしたとき、設定タブを開いてチェックボックスにフォーカスを移動させる
		/// </summary>
		private void linkLabelOldPhotoAlbumUse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Switches to the first tab before focusing the checkbox on it.
			tabControl1.SelectedIndex = 0;
			checkBoxOldPhotoAlbumUse.Focus();
		}

		/// <summary>
		/// 帳票の施策を旧アルバム基準するをクリックしたとき、設定タブを開いてチェックボックスにフォーカスを移動させる
		/// </summary>
		private void linkLabelOldReportUse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Focuses the same album checkbox as linkLabelOldPhotoAlbumUse_LinkClicked.
			tabControl1.SelectedIndex = 0;
			checkBoxOldPhotoAlbumUse.Focus();
		}

		/// <summary>
		/// メールを送るチェックボックス変更イベント
		/// </summary>
		private void checkSendMail_CheckedChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// 書類登録完了メールにテキストファイル一枚の場合チェックボックス変更イベント
		/// </summary>
		private void radioButtonDocRegistMailTextFileNum_CheckedChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// 書類登録完了メールに対象ファイル名を含むチェックボックス変更イベント
		/// </summary>
		private void radioButtonDocRegistMailTextFileName_CheckedChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// 納品回収フォルダ変更イベント
		/// </summary>
		private void checkBoxDeliveryFolderUse_CheckedChanged(object sender, EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
			// When the domain-level delivery folder setting is on and the box is being cleared,
			// the user must confirm. Answering No sets Checked back to true, which raises this
			// handler again; that nested call skips the prompt because the box is checked and
			// enables the settings button, so the outer call can return early.
			if (Class_fuc._WebApi.Domain.IsDeliveryFolderUse() && !checkBoxDeliveryFolderUse.Checked)
			{
				if (MessageBox.Show(this, Resources.msg_ConfNotUseDeliveryFolderAll, Resources.ApplicationTitle
				, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					checkBoxDeliveryFolderUse.Checked = true;
					return;
				}
			}
			// The exclusion-settings button is enabled exactly when the checkbox is checked.
			buttonDeliveryFolderRegistFileSettings.Enabled = checkBoxDeliveryFolderUse.Checked;
		}

		/// <summary>
		/// 納品回収フォルダのファイル除外設定ボタンクリックイベント
		/// </summary>
		private void buttonDeliveryFolderRegistFileSettings_Click(object sender, EventArgs e)
		{
			using (BlackList dlg = new BlackList())
			{
				// The dialog edits a BlackListModel built from the current settings model; only on
				// OK is a new model built from it and stored back, so cancelling leaves
				// envSettingModel and the changed flag untouched.
				BlackListModel model = new BlackListModel(envSettingModel.deliveryFolderRegistFileSettingsModel);
				dlg.model = model;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					envSettingModel.deliveryFolderRegistFileSettingsModel = new BlackListModel(model);
					buttonOk.Enabled = true;
					changed = true;
				}
			}
		}
	}
}
