/*
 * A settings dialog that loads saved application settings and server-side domain values into its
 * controls. It tracks whether the user has edited anything since loading. The constructor must run
 * first: it creates the controls and replaces every caption with localized resource text. When
 * EnvSetting_Shown runs, it reads Settings.Default and Class_fuc._WebApi.Domain into the controls,
 * then resets the Save button and the changed flag so that the load itself is not counted as an
 * edit. The Set*Control helpers show or hide the photo-album and report form controls based on the
 * campaign period, the installed Excel version and domain user-defined forms. GetSheetFilter is
 * static and builds a three-character flag string straight from the saved layer settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using DalroVik.Properties;

namespace DalroVik
{
	public partial class EnvSetting : System.Windows.Forms.Form
	{
		/// <summary>
		/// Edit flag: set to true by radioButtonTiff_CheckedChanged and set back to false at the
		/// end of EnvSetting_Shown, so it only reflects changes made after the values were loaded.
		/// </summary>
		private bool changed;

		private bool ok;

		/// <summary>
		/// Copy of the saved UserReplaceDependChar, taken in EnvSetting_Shown in the same
		/// assignment that fills textBoxDependChar.
		/// </summary>
		private string dependChar;

		/// <summary>
		/// Copy of the saved UserReplaceProhibitionChar, taken together with the text shown in
		/// textBoxProhibitionChar.
		/// </summary>
		private string prohibitionChar;

		/// <summary>
		/// Copy of the saved UserReplaceReplaceTopChar, taken together with the text shown in
		/// textBoxReplaceTopChar.
		/// </summary>
		private string replaceTopChar;

		/// <summary>
		/// Copy of the saved Env_DwgLog_LogFolder, taken in the same assignment that fills
		/// textBoxLogFolder.
		/// </summary>
		private string userDwgLogFolder;

		/// <summary>
		/// Project identifier passed to the constructor and stored as given.
		/// </summary>
		private string _projectid;

		/// <summary>
		/// Width and height (next constant) of the report preview picture, both 160 pixels.
		/// </summary>
		private const int reportPictureBoxWidth = 160;

		private const int reportPictureBoxHeight = 160;

		public const string withoutEditDownload = "000";

		private System.ComponentModel.IContainer components;

		private TabControl tabControl1;

		private TabPage tabPage1;

		private Button buttonCancel;

		private Button buttonOk;

		private CheckBox checkBoxProxy;

		private CheckBox checkBoxAddVector;

		private GroupBox groupBoxPdfRegistrationMode;

		private RadioButton rbPdfModeForceRaster;

		private RadioButton rbPdfModeAutoOn;

		private RadioButton rbPdfModeAutoOff;

		private TabPage tabPageNameReplace;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem 行の削除ToolStripMenuItem;

		private TabPage tabPagePhotoReport;

		private Label labelReplaceChar;

		private TextBox textBoxDependChar;

		private CheckBox checkBoxReplaceKatakana;

		private GroupBox groupBox1;

		private Label label8;

		private TextBox textBoxReplaceTopChar;

		private RadioButton radioButtonReplaceTop;

		private RadioButton radioButtonDeleteTop;

		private CheckBox checkBoxProhibition;

		private Label label7;

		private TextBox textBoxProhibitionChar;

		private CheckBox checkBoxDepend;

		private CheckBox checkBoxShowTcInfoDialog;

		private TabPage tabPage2;

		private GroupBox gbDateTime;

		private RadioButton radioButtonAddDateTimeOn;

		private RadioButton radioButtonAddDateTimeOff;

		private GroupBox gbQuality;

		private RadioButton radioButtonQuality25;

		private RadioButton radioButtonQuality50;

		private RadioButton radioButtonQuality75;

		private GroupBox gbMaxPixel;

		private RadioButton rb1024;

		private RadioButton rb2048;

		private RadioButton radioButtonDoNotReduction;

		private RadioButton radioButtonDoReduction;

		private TabPage tabPageDwgLog;

		private Button buttonRefLogFolder;

		private Label label9;

		private TextBox textBoxLogFolder;

		private Button buttonDeleteAllLog;

		private CheckBox checkBoxNotDeleteLog;

		private CheckBox checkBoxUseErrorDialog;

		private TabPage tabPage3;

		private Label label12;

		private Label label11;

		private TrackBar trackBarUpload;

		private Label label15;

		private Label label16;

		private TrackBar trackBar1;

		private Label label14;

		private Label label13;

		private TabPage tabPageDownload;

		private TabPage tabPageReport;

		private Label label4;

		private ComboBox comboBoxPageDisplayTypeReport;

		private Panel panelPhotoAlbumSheet;

		private GroupBox groupBoxForm;

		private ComboBox reportLayoutType;

		private Label labelInfomation;

		private Button buttonAddFormat;

		private Button buttonDeleteFormat;

		private PictureBox reportPictureBox;

		private Label label10;

		private Panel panelPhotoAlbumBook;

		private GroupBox groupBoxFormBook;

		private ComboBox reportLayoutTypeBook;

		private Button buttonAddFormatBook;

		private Button buttonDeleteFormatBook;

		private PictureBox reportPictureBoxBook;

		private Label label5;

		private Label labelPageDisplayType;

		private ComboBox PageDisplayType;

		private Button buttonOldFormExport;

		private Button buttonPhotoAlbumExportBook;

		private Label labelInfomationBook;

		private Panel panelReportSheet;

		private GroupBox groupBoxFormReport;

		private ComboBox comboBoxLayoutTypeReport;

		private Button buttonAddFormatReport;

		private Button buttonDeleteFormatReport;

		private PictureBox pictureBoxReport;

		private Label label2;

		private Panel panelReportBook;

		private GroupBox groupBoxFormReportBook;

		private ComboBox comboBoxLayoutTypeReportBook;

		private Button buttonAddFormatReportBook;

		private Button buttonDeleteFormatReportBook;

		private PictureBox pictureBoxReportBook;

		private Label label3;

		private Button buttonReportExportBook;

		private CheckBox checkBoxOldPhotoAlbumUse;

		private Panel panelNotesPhotoAlbum;

		private TextBox textBoxNotesPhotoAlbum;

		private Panel panelNotesReport;

		private TextBox textBoxNotesReport;

		private Label labelInfomationReport;

		private Label labelInfomationReportBook;

		private LinkLabel linkLabelOldPhotoAlbumUse;

		private LinkLabel linkLabelOldReportUse;

		private ToolTip toolTipOldPhotoAlbumUse;

		private TabPage tabPageMailSettings;

		private GroupBox groupBoxDocRegistMailText;

		private RadioButton radioButtonDocRegistMailTextFileName;

		private RadioButton radioButtonDocRegistMailTextFileNum;

		private CheckBox checkSendMail;

		private TabPage tabPageDeliveryFolder;

		private CheckBox checkBoxDeliveryFolderUse;

		public Button buttonDeliveryFolderRegistFileSettings;

		private TabPage tabPageSphereImage;

		private Label labelSphereImageSample;

		private Label labelSphereImageLimit;

		private Label labelSphereImageString;

		private TextBox textBoxSphereImageString;

		private CheckBox checkBoxSphereImageEnable;

		private CheckBox checkBoxLayering;

		private GroupBox groupBox2;

		private CheckBox checkBoxPersonalSheet;

		private CheckBox checkBoxSharedSheet;

		private CheckBox checkBoxMainSheet;

		private Label exportBooksTargetObject;

		private Label exportBooksSupplementaryExplanation;

		private Label exportBooksExplanation;

		/// <summary>
		/// Set to 0 by the constructor; callers can read or change it afterwards.
		/// </summary>
		public int FileMode
		{
			get;
			set;
		}

		/// <summary>
		/// Set to 0 by the constructor, like FileMode.
		/// </summary>
		public int ColorMode
		{
			get;
			set;
		}

		/// <summary>
		/// Must be assigned before the dialog is shown. EnvSetting_Shown, SetPhotoAlbumControlBook
		/// and SetReportControlBook dereference it without a null check, so a null model throws
		/// NullReferenceException.
		/// </summary>
		public EnvSettingModel envSettingModel
		{
			get;
			set;
		}

		/// <summary>
		/// InitializeComponent has to run first because it creates every control the following
		/// lines write to. After that, each caption is overwritten from the resource file, so the
		/// displayed text follows the resources rather than the designer values.
		/// </summary>
		public EnvSetting(string projectId)
		{
			InitializeComponent();
			FileMode = 0;
			ColorMode = 0;
			_projectid = projectId;
			tabPage1.Text = DalroVik.Properties.Resources.basicSetting;
			checkBoxOldPhotoAlbumUse.Text = DalroVik.Properties.Resources.useOldPhotoBookReport;
			checkBoxShowTcInfoDialog.Text = DalroVik.Properties.Resources.displayNotificationScreen;
			groupBoxPdfRegistrationMode.Text = DalroVik.Properties.Resources.pdfRegistMode;
			checkBoxAddVector.Text = DalroVik.Properties.Resources.exportWithFile;
			rbPdfModeForceRaster.Text = DalroVik.Properties.Resources.forceRaster;
			rbPdfModeAutoOn.Text = DalroVik.Properties.Resources.autoON;
			rbPdfModeAutoOff.Text = DalroVik.Properties.Resources.autoOFF;
			checkBoxProxy.Text = DalroVik.Properties.Resources.useProxyServer;
			tabPageNameReplace.Text = DalroVik.Properties.Resources.prohibitedCharactersReplace;
			groupBox1.Text = DalroVik.Properties.Resources.startDotProcessing;
			// Several labels share the same resource string plus ": ", so each label is built by
			// concatenation instead of having its own resource entry.
			label8.Text = DalroVik.Properties.Resources.replaceAfterReplacement + ": ";
			radioButtonReplaceTop.Text = DalroVik.Properties.Resources.replaceCharacters;
			radioButtonDeleteTop.Text = DalroVik.Properties.Resources.deleteFile;
			checkBoxProhibition.Text = DalroVik.Properties.Resources.msg_ProhibitedCharactersReplace;
			label7.Text = DalroVik.Properties.Resources.replaceAfterReplacement + ": ";
			checkBoxDepend.Text = DalroVik.Properties.Resources.replaceDependentCharacters;
			labelReplaceChar.Text = DalroVik.Properties.Resources.replaceAfterReplacement + ": ";
			checkBoxReplaceKatakana.Text = DalroVik.Properties.Resources.replaceHalf2FullKatakana;
			tabPagePhotoReport.Text = DalroVik.Properties.Resources.photoBookSetting;
			groupBoxFormBook.Text = DalroVik.Properties.Resources.photoBookForm;
			linkLabelOldPhotoAlbumUse.Text = DalroVik.Properties.Resources.useOldSpecification;
			// One ToolTip component is shared by both "use old specification" link labels and
			// checkBoxProhibition. Each SetToolTip call registers a separate caption for one
			// control.
			toolTipOldPhotoAlbumUse.SetToolTip(linkLabelOldPhotoAlbumUse, DalroVik.Properties.Resources.msg_PhotoBookReportCheckOn);
			labelInfomationBook.Text = DalroVik.Properties.Resources.msg_usePhotobookInstall2010;
			buttonPhotoAlbumExportBook.Text = DalroVik.Properties.Resources.photoBookExport;
			buttonAddFormatBook.Text = DalroVik.Properties.Resources.photoBookAdd;
			buttonDeleteFormatBook.Text = DalroVik.Properties.Resources.photoBookDelete;
			label5.Text = DalroVik.Properties.Resources.photoBookForm2 + ": ";
			groupBoxForm.Text = DalroVik.Properties.Resources.photoBookForm;
			textBoxNotesPhotoAlbum.Text = DalroVik.Properties.Resources.msg_UseOldPhotoAlbum;
			labelInfomation.Text = DalroVik.Properties.Resources.msg_usePhotobookInstall2010;
			buttonAddFormat.Text = DalroVik.Properties.Resources.photoBookAdd;
			buttonDeleteFormat.Text = DalroVik.Properties.Resources.photoBookDelete;
			label10.Text = DalroVik.Properties.Resources.photoBookForm2 + ": ";
			buttonOldFormExport.Text = DalroVik.Properties.Resources.exportOldForm;
			labelPageDisplayType.Text = DalroVik.Properties.Resources.displayFormat + ": ";
			// The list is cleared before adding so that designer items are not kept alongside the
			// localized ones. The order standard, page layout, page preview gives indexes 0, 1 and
			// 2, and EnvSetting_Shown assigns Settings.Default.PageDisplayType to SelectedIndex
			// directly.
			PageDisplayType.Items.Clear();
			PageDisplayType.Items.AddRange(new object[3]
			{
				DalroVik.Properties.Resources.standard,
				DalroVik.Properties.Resources.pageLayout,
				DalroVik.Properties.Resources.pagePreview
			});
			tabPageReport.Text = DalroVik.Properties.Resources.reportSetting;
			groupBoxFormReportBook.Text = DalroVik.Properties.Resources.reportForm;
			linkLabelOldReportUse.Text = DalroVik.Properties.Resources.useOldSpecification;
			toolTipOldPhotoAlbumUse.SetToolTip(linkLabelOldReportUse, DalroVik.Properties.Resources.msg_PhotoBookReportCheckOn);
			toolTipOldPhotoAlbumUse.SetToolTip(checkBoxProhibition, "");
			labelInfomationReportBook.Text = DalroVik.Properties.Resources.msg_useReportInstall2010;
			buttonReportExportBook.Text = DalroVik.Properties.Resources.exportReportForm;
			buttonAddFormatReportBook.Text = DalroVik.Properties.Resources.addReportForm;
			buttonDeleteFormatReportBook.Text = DalroVik.Properties.Resources.deleteReportForm;
			label3.Text = DalroVik.Properties.Resources.photoBookForm2 + ": ";
			textBoxNotesReport.Text = DalroVik.Properties.Resources.msg_UseOldReport;
			groupBoxFormReport.Text = DalroVik.Properties.Resources.reportForm;
			labelInfomationReport.Text = DalroVik.Properties.Resources.msg_useReportInstall2010;
			buttonAddFormatReport.Text = DalroVik.Properties.Resources.addReportForm;
			buttonDeleteFormatReport.Text = DalroVik.Properties.Resources.deleteReportForm;
			label2.Text = DalroVik.Properties.Resources.photoBookForm2 + ": ";
			label4.Text = DalroVik.Properties.Resources.displayFormat + ": ";
			// Same three items in the same order as PageDisplayType, because
			// comboBoxPageDisplayTypeReport.SelectedIndex is loaded from
			// Settings.Default.PageDisplayTypeReport in the same way.
			comboBoxPageDisplayTypeReport.Items.Clear();
			comboBoxPageDisplayTypeReport.Items.AddRange(new object[3]
			{
				DalroVik.Properties.Resources.standard,
				DalroVik.Properties.Resources.pageLayout,
				DalroVik.Properties.Resources.pagePreview
			});
			tabPage2.Text = DalroVik.Properties.Resources.registSettingJpeg;
			gbDateTime.Text = DalroVik.Properties.Resources.dateTimeAssignment;
			gbMaxPixel.Text = DalroVik.Properties.Resources.photoReduction;
			radioButtonDoNotReduction.Text = DalroVik.Properties.Resources.notDo;
			radioButtonDoReduction.Text = DalroVik.Properties.Resources.doing;
			gbQuality.Text = DalroVik.Properties.Resources.quality;
			radioButtonQuality25.Text = DalroVik.Properties.Resources.highCompression;
			// The middle quality choice reuses the "standard" resource that also labels the
			// display-type combo items.
			radioButtonQuality50.Text = DalroVik.Properties.Resources.standard;
			radioButtonQuality75.Text = DalroVik.Properties.Resources.highQuality;
			tabPageDwgLog.Text = DalroVik.Properties.Resources.dwgExternalReferenceFile;
			buttonRefLogFolder.Text = DalroVik.Properties.Resources.reference;
			label9.Text = DalroVik.Properties.Resources.logSaveTarget + ": ";
			buttonDeleteAllLog.Text = DalroVik.Properties.Resources.logDelete;
			checkBoxNotDeleteLog.Text = DalroVik.Properties.Resources.signOutNotDeleteLog;
			checkBoxUseErrorDialog.Text = DalroVik.Properties.Resources.externalReferenceDialogDisp;
			tabPage3.Text = DalroVik.Properties.Resources.fileTransfer;
			label15.Text = DalroVik.Properties.Resources.big;
			label16.Text = DalroVik.Properties.Resources.small;
			label14.Text = DalroVik.Properties.Resources.big;
			label13.Text = DalroVik.Properties.Resources.small;
			label12.Text = DalroVik.Properties.Resources.error_DownloadingSplitSize;
			label11.Text = DalroVik.Properties.Resources.uploadSplitSize;
			tabPageDownload.Text = DalroVik.Properties.Resources.exportBooks;
			tabPageMailSettings.Text = DalroVik.Properties.Resources.mailSetting;
			checkSendMail.Text = DalroVik.Properties.Resources.msg_ProjectAddMemberSendMail;
			groupBoxDocRegistMailText.Text = DalroVik.Properties.Resources.registrationEmailContent;
			radioButtonDocRegistMailTextFileName.Text = DalroVik.Properties.Resources.FileNameNotice;
			radioButtonDocRegistMailTextFileNum.Text = DalroVik.Properties.Resources.FileNumNotice;
			tabPageDeliveryFolder.Text = DalroVik.Properties.Resources.dataSaveFolderSetting;
			buttonDeliveryFolderRegistFileSettings.Text = DalroVik.Properties.Resources.blackListSetting;
			checkBoxDeliveryFolderUse.Text = DalroVik.Properties.Resources.msg_DataSaveFolderUse;
			// The "&" in "(&D)" makes D the menu item's access key, so it is shown underlined and
			// can be chosen with the keyboard.
			行の削除ToolStripMenuItem.Text = DalroVik.Properties.Resources.deleteRow + "(&D)";
			buttonCancel.Text = DalroVik.Properties.Resources.cancel;
			buttonOk.Text = DalroVik.Properties.Resources.save;
			// Assigning Text on the form itself sets the window caption.
			Text = DalroVik.Properties.Resources.environmentalSetting;
			tabPageSphereImage.Text = DalroVik.Properties.Resources.SphereImageSetting;
			checkBoxSphereImageEnable.Text = DalroVik.Properties.Resources.SphereImageSettingEnable;
			labelSphereImageSample.Text = DalroVik.Properties.Resources.SphereImageSettingSample;
			labelSphereImageString.Text = DalroVik.Properties.Resources.SphereImageSettingAddString;
			labelSphereImageLimit.Text = DalroVik.Properties.Resources.SphereImageSettingLimit;
			exportBooksTargetObject.Text = DalroVik.Properties.Resources.exportBooksTargetObject;
			exportBooksExplanation.Text = DalroVik.Properties.Resources.exportBooksExplanation;
			checkBoxLayering.Text = DalroVik.Properties.Resources.exportBooksLayeringEnable;
			checkBoxMainSheet.Text = DalroVik.Properties.Resources.msg_Main_sheet_Author;
			checkBoxSharedSheet.Text = DalroVik.Properties.Resources.msg_Shared_sheets;
			checkBoxPersonalSheet.Text = DalroVik.Properties.Resources.msg_Personal_sheets;
			exportBooksSupplementaryExplanation.Text = DalroVik.Properties.Resources.exportBooksSupplementaryExplanation;
		}

		/// <summary>
		/// Whichever control is wired to this handler enables Save and marks the dialog as changed.
		/// Because EnvSetting_Shown turns both off again at its end, check changes made while
		/// loading do not leave Save enabled.
		/// </summary>
		private void radioButtonTiff_CheckedChanged(object sender, System.EventArgs e)
		{
			buttonOk.Enabled = true;
			changed = true;
		}

		/// <summary>
		/// Becomes true only after EnvSetting_Shown has finished loading every control.
		/// </summary>
		private bool show { get; set; }

		/// <summary>
		/// Copies the saved values into the controls each time the dialog is shown. The last three
		/// statements disable Save and clear changed. CheckedChanged handlers fire on programmatic
		/// changes too, so any handler that the assignments above trigger is undone at the end.
		/// Clearing these flags at the start instead of the end would leave Save enabled as soon as
		/// the dialog opens.
		/// </summary>
		private void EnvSetting_Shown(object sender, System.EventArgs e)
		{
			// All three buttons are cleared first. A PdfRegistrationMode outside 0 to 2 then
			// matches no case and leaves none of them selected, instead of keeping an old
			// selection. Mapping: 0 selects auto-off, 1 selects auto-on, 2 selects force-raster.
			rbPdfModeAutoOff.Checked = false;
			rbPdfModeAutoOn.Checked = false;
			rbPdfModeForceRaster.Checked = false;
			switch (Settings.Default.PdfRegistrationMode)
			{
			case 0:
				rbPdfModeAutoOff.Checked = true;
				break;
			case 1:
				rbPdfModeAutoOn.Checked = true;
				break;
			case 2:
				rbPdfModeForceRaster.Checked = true;
				break;
			}


			checkBoxShowTcInfoDialog.Checked = Settings.Default.Env_Env_ShowTcInfoDialog;

			checkBoxReplaceKatakana.Checked = Settings.Default.UserReplaceKatakana;
			checkBoxDepend.Checked = Settings.Default.UserReplaceDepend;
			// The chained assignment puts the same string in the text box and in the field, so
			// both start from identical values.
			dependChar = (textBoxDependChar.Text = Settings.Default.UserReplaceDependChar);
			checkBoxProhibition.Checked = Settings.Default.UserReplaceProhibition;
			prohibitionChar = (textBoxProhibitionChar.Text = Settings.Default.UserReplaceProhibitionChar);
			radioButtonDeleteTop.Checked = Settings.Default.UserReplaceDeleteTop;
			radioButtonReplaceTop.Checked = Settings.Default.UserReplaceReplaceTop;
			replaceTopChar = (textBoxReplaceTopChar.Text = Settings.Default.UserReplaceReplaceTopChar);
			// Setting SelectedIndex throws ArgumentOutOfRangeException if the saved value is below
			// -1 or above 2, because the constructor added exactly three items.
			PageDisplayType.SelectedIndex = Settings.Default.PageDisplayType;
			comboBoxPageDisplayTypeReport.SelectedIndex = Settings.Default.PageDisplayTypeReport;


			radioButtonDoReduction.Checked = Settings.Default.Env_Jpeg_DoReduction;



			// Mapping of the saved quality value: 0 selects high quality (radioButtonQuality75), 2
			// selects high compression (radioButtonQuality25), and every other value, including 1,
			// selects standard. For example, a saved 5 falls through to radioButtonQuality50.
			if (Settings.Default.Env_Jpeg_Quality == 0)
			{
				radioButtonQuality75.Checked = true;
			}
			else if (Settings.Default.Env_Jpeg_Quality == 2)
			{
				radioButtonQuality25.Checked = true;
			}
			else
			{
				radioButtonQuality50.Checked = true;
			}
			radioButtonAddDateTimeOn.Checked = Settings.Default.Env_Jpeg_AddDateTime;
			// Runs only after the reduction and quality buttons hold their loaded state.
			ChangeGbQualityEnabled();
			checkBoxUseErrorDialog.Checked = Settings.Default.Env_DwgLog_UserErrorDialog;
			// Chained assignment, like the replace characters: the text box and userDwgLogFolder
			// receive the same saved folder path.
			userDwgLogFolder = (textBoxLogFolder.Text = Settings.Default.Env_DwgLog_LogFolder);
			checkBoxNotDeleteLog.Checked = Settings.Default.Env_DwgLog_NotDeleteLog;
			// Called after all three DwgLog values are loaded, so it sees the loaded state.
			SetDwgLogStatus();
			// The default log folder is created if it is missing each time the dialog is shown.
			// Directory.CreateDirectory also creates missing parent folders.
			if (!Directory.Exists(Class_fuc.GetDefaultDwgLogFolder()))
			{
				Directory.CreateDirectory(Class_fuc.GetDefaultDwgLogFolder());
			}
			// SetSheetFilter loads the layering flags and enables or disables the per-sheet check
			// boxes to match.
			SetSheetFilter();
			checkBoxOldPhotoAlbumUse.Visible = ApplicationData.Instance.OldPhotoAlbumUse;
			// When the old photo-album option is hidden, the in-memory setting is forced to false
			// before the check box reads it, so a hidden box is never checked. This method does
			// not call Settings.Default.Save.
			if (!checkBoxOldPhotoAlbumUse.Visible)
			{
				Settings.Default.OldPhotoAlbumTypeUse = false;
			}
			checkBoxOldPhotoAlbumUse.Checked = Settings.Default.OldPhotoAlbumTypeUse;
			checkSendMail.Checked = Settings.Default.MailDeliveryProjectParticipation;
			// The mail-text choice is visible only when both conditions hold: the server reports
			// the "EmailNotification" option and Class_fuc.HasAuthor("TS0") returns true.
			groupBoxDocRegistMailText.Visible = Server.ServerInfo.Instance.FindOption("EmailNotification") && Class_fuc.HasAuthor("TS0");
			// Both the FileNum case and the default case select the file-count notice, so any kind
			// other than FileName ends up there.
			switch (Class_fuc._WebApi.Domain.DocMailType)
			{
			case TCWebAPI.DomainInfo.DocMailTypeKind.FileNum:
				radioButtonDocRegistMailTextFileNum.Checked = true;
				break;
			case TCWebAPI.DomainInfo.DocMailTypeKind.FileName:
				radioButtonDocRegistMailTextFileName.Checked = true;
				break;
			default:
				radioButtonDocRegistMailTextFileNum.Checked = true;
				break;
			}
			checkBoxDeliveryFolderUse.Checked = Class_fuc._WebApi.Domain.IsDeliveryFolderUse();
			// Adds the system-level blacklist and then the domain-level blacklist from the domain
			// info to the model held by envSettingModel. This is done on every call to this
			// handler.
			envSettingModel.deliveryFolderRegistFileSettingsModel.AddSystem(Class_fuc._WebApi.Domain.RawdataExtBlackListSystem);
			envSettingModel.deliveryFolderRegistFileSettingsModel.AddDomain(Class_fuc._WebApi.Domain.RawdataExtBlackListDomain);
			checkBoxSphereImageEnable.Checked = Settings.Default.SphereImageAddEnable;
			textBoxSphereImageString.Text = Settings.Default.SphereImageAddString;
			// These three lines must stay last. See the note on this method.
			buttonOk.Enabled = false;
			changed = false;
			show = true;
		}

		/// <summary>
		/// Decides what is visible in the single-sheet photo-album area. Add and Delete are hidden
		/// in every branch. During the campaign period, or when the domain has user-defined albums,
		/// Excel 2010 or later shows the notes panel and hides the info label, and an older Excel
		/// does the reverse. Otherwise everything is hidden. For example, no campaign plus
		/// user-defined albums plus old Excel shows only labelInfomation.
		/// </summary>
		private void SetPhotoAlbumControl()
		{
			buttonAddFormat.Visible = false;
			buttonDeleteFormat.Visible = false;
			if (ApplicationData.Instance.IsPhotoAlbumCampaignPeriod())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					labelInfomation.Visible = false;
					panelNotesPhotoAlbum.Visible = true;
				}
				else
				{
					labelInfomation.Visible = true;
					panelNotesPhotoAlbum.Visible = false;
				}
			}
			else if (Class_fuc._WebApi.Domain.HasPhotoAlbumUserDefine())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					labelInfomation.Visible = false;
					panelNotesPhotoAlbum.Visible = true;
				}
				else
				{
					labelInfomation.Visible = true;
					panelNotesPhotoAlbum.Visible = false;
				}
			}
			else
			{
				buttonAddFormat.Visible = false;
				buttonDeleteFormat.Visible = false;
				labelInfomation.Visible = false;
				panelNotesPhotoAlbum.Visible = false;
			}
		}

		/// <summary>
		/// Same decision table as SetPhotoAlbumControl, applied to the report controls. The
		/// campaign check is the same photo-album campaign period, and Add and Delete are hidden in
		/// every branch.
		/// </summary>
		private void SetReportControl()
		{
			buttonAddFormatReport.Visible = false;
			buttonDeleteFormatReport.Visible = false;
			if (ApplicationData.Instance.IsPhotoAlbumCampaignPeriod())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					labelInfomationReport.Visible = false;
					panelNotesReport.Visible = true;
				}
				else
				{
					labelInfomationReport.Visible = true;
					panelNotesReport.Visible = false;
				}
			}
			else if (Class_fuc._WebApi.Domain.HasPhotoAlbumUserDefine())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					labelInfomationReport.Visible = false;
					panelNotesReport.Visible = true;
				}
				else
				{
					labelInfomationReport.Visible = true;
					panelNotesReport.Visible = false;
				}
			}
			else
			{
				buttonAddFormatReport.Visible = false;
				buttonDeleteFormatReport.Visible = false;
				labelInfomationReport.Visible = false;
				panelNotesReport.Visible = false;
			}
		}

		/// <summary>
		/// Add, Delete and Export become visible only when the campaign is active or the domain has
		/// user-defined albums, and Excel 2010 or later is present. Without Excel, only the info
		/// label is switched on and the buttons keep their current visibility. The
		/// old-specification link is hidden in PhotoAlbumOnly mode; in any other mode it follows
		/// ApplicationData.Instance.OldPhotoAlbumUse.
		/// </summary>
		private void SetPhotoAlbumControlBook()
		{
			if (ApplicationData.Instance.IsPhotoAlbumCampaignPeriod())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					buttonAddFormatBook.Visible = true;
					buttonDeleteFormatBook.Visible = true;
					buttonPhotoAlbumExportBook.Visible = true;
					labelInfomationBook.Visible = false;
				}
				else
				{
					labelInfomationBook.Visible = true;
				}
			}
			else if (Class_fuc._WebApi.Domain.HasPhotoAlbumUserDefine())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					buttonAddFormatBook.Visible = true;
					buttonDeleteFormatBook.Visible = true;
					buttonPhotoAlbumExportBook.Visible = true;
					labelInfomationBook.Visible = false;
				}
				else
				{
					labelInfomationBook.Visible = true;
				}
			}
			else
			{
				buttonAddFormatBook.Visible = false;
				buttonDeleteFormatBook.Visible = false;
				buttonPhotoAlbumExportBook.Visible = false;
				labelInfomationBook.Visible = false;
			}
			if (envSettingModel.tabMode == EnvSettingModel.TabMode.PhotoAlbumOnly)
			{
				linkLabelOldPhotoAlbumUse.Visible = false;
			}
			else
			{
				linkLabelOldPhotoAlbumUse.Visible = ApplicationData.Instance.OldPhotoAlbumUse;
			}
		}

		/// <summary>
		/// Mirrors SetPhotoAlbumControlBook for the report-book controls. The link is hidden in
		/// ReportOnly mode, and in other modes it uses the same OldPhotoAlbumUse flag as the
		/// photo-album link.
		/// </summary>
		private void SetReportControlBook()
		{
			if (ApplicationData.Instance.IsPhotoAlbumCampaignPeriod())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					buttonAddFormatReportBook.Visible = true;
					buttonDeleteFormatReportBook.Visible = true;
					buttonReportExportBook.Visible = true;
					labelInfomationReportBook.Visible = false;
				}
				else
				{
					labelInfomationReportBook.Visible = true;
				}
			}
			else if (Class_fuc._WebApi.Domain.HasPhotoAlbumUserDefine())
			{
				if (ApplicationData.Instance.HasExcel2010Over())
				{
					buttonAddFormatReportBook.Visible = true;
					buttonDeleteFormatReportBook.Visible = true;
					buttonReportExportBook.Visible = true;
					labelInfomationReportBook.Visible = false;
				}
				else
				{
					labelInfomationReportBook.Visible = true;
				}
			}
			else
			{
				buttonAddFormatReportBook.Visible = false;
				buttonDeleteFormatReportBook.Visible = false;
				buttonReportExportBook.Visible = false;
				labelInfomationReportBook.Visible = false;
			}
			if (envSettingModel.tabMode == EnvSettingModel.TabMode.ReportOnly)
			{
				linkLabelOldReportUse.Visible = false;
			}
			else
			{
				linkLabelOldReportUse.Visible = ApplicationData.Instance.OldPhotoAlbumUse;
			}
		}

		/// <summary>
		/// Loads the four layering settings through Convert.ToBoolean. The three per-sheet boxes
		/// are enabled only while layering is checked. Their checked state is still loaded when
		/// they are disabled, so saved choices survive while layering is off.
		/// </summary>
		private void SetSheetFilter()
		{
			checkBoxLayering.Checked = Convert.ToBoolean(Settings.Default.exportBooksLayeringEnable);
			checkBoxMainSheet.Checked = Convert.ToBoolean(Settings.Default.LayerEnable_MainSheet);
			checkBoxSharedSheet.Checked = Convert.ToBoolean(Settings.Default.LayerEnable_SharedSheet);
			checkBoxPersonalSheet.Checked = Convert.ToBoolean(Settings.Default.LayerEnable_PersonalSheet);
			if (checkBoxLayering.Checked)
			{
				checkBoxMainSheet.Enabled = true;
				checkBoxSharedSheet.Enabled = true;
				checkBoxPersonalSheet.Enabled = true;
			}
			else
			{
				checkBoxMainSheet.Enabled = false;
				checkBoxSharedSheet.Enabled = false;
				checkBoxPersonalSheet.Enabled = false;
			}
		}

		/// <summary>
		/// Reads the saved settings, not the check boxes, so unsaved edits in an open dialog do not
		/// affect the result. Each flag becomes "1" or "0". Example: main on, shared off, personal
		/// off gives personal "0", shared "0", main "1", which produces "001".
		/// </summary>
		public static string GetSheetFilter()
		{
			string mainSheet = Convert.ToBoolean(Settings.Default.LayerEnable_MainSheet) ? "1" : "0";
			string sharedSheet = Convert.ToBoolean(Settings.Default.LayerEnable_SharedSheet) ? "1" : "0";
			string personalSheet = Convert.ToBoolean(Settings.Default.LayerEnable_PersonalSheet) ? "1" : "0";
			// The argument order here (personalSheet, sharedSheet, mainSheet) is what puts the personal
			// flag first; swapping these changes the meaning of every exported filter string.
			return string.Format("{0}{1}{2}", personalSheet, sharedSheet, mainSheet);
		}

		/// <summary>
		/// Has an empty body; calling it changes nothing.
		/// </summary>
		private void SetStatus()
		{
		}
	}
}
