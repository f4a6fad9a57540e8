using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace DalroVik
{
	public partial class EnvSetting : System.Windows.Forms.Form
	{

		#region メソッド


        #region メソッド
        #region // Designer // Designer

        /// <summary>
        /// Builds every tab; many controls start hidden or disabled, so visibility and enabling are
        /// decided after construction.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnvSetting));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.checkBoxOldPhotoAlbumUse = new System.Windows.Forms.CheckBox();
			this.checkBoxShowTcInfoDialog = new System.Windows.Forms.CheckBox();
			this.groupBoxPdfRegistrationMode = new System.Windows.Forms.GroupBox();
			this.checkBoxAddVector = new System.Windows.Forms.CheckBox();
			this.rbPdfModeForceRaster = new System.Windows.Forms.RadioButton();
			this.rbPdfModeAutoOn = new System.Windows.Forms.RadioButton();
			this.rbPdfModeAutoOff = new System.Windows.Forms.RadioButton();
			this.checkBoxProxy = new System.Windows.Forms.CheckBox();
			this.tabPageNameReplace = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxReplaceTopChar = new System.Windows.Forms.TextBox();
			this.radioButtonReplaceTop = new System.Windows.Forms.RadioButton();
			this.radioButtonDeleteTop = new System.Windows.Forms.RadioButton();
			this.checkBoxProhibition = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxProhibitionChar = new System.Windows.Forms.TextBox();
			this.checkBoxDepend = new System.Windows.Forms.CheckBox();
			this.labelReplaceChar = new System.Windows.Forms.Label();
			this.textBoxDependChar = new System.Windows.Forms.TextBox();
			this.checkBoxReplaceKatakana = new System.Windows.Forms.CheckBox();
			this.tabPagePhotoReport = new System.Windows.Forms.TabPage();
			this.panelPhotoAlbumBook = new System.Windows.Forms.Panel();
			this.groupBoxFormBook = new System.Windows.Forms.GroupBox();
			this.linkLabelOldPhotoAlbumUse = new System.Windows.Forms.LinkLabel();
			this.labelInfomationBook = new System.Windows.Forms.Label();
			this.buttonPhotoAlbumExportBook = new System.Windows.Forms.Button();
			this.reportLayoutTypeBook = new System.Windows.Forms.ComboBox();
			this.buttonAddFormatBook = new System.Windows.Forms.Button();
			this.buttonDeleteFormatBook = new System.Windows.Forms.Button();
			this.reportPictureBoxBook = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.panelPhotoAlbumSheet = new System.Windows.Forms.Panel();
			this.groupBoxForm = new System.Windows.Forms.GroupBox();
			this.panelNotesPhotoAlbum = new System.Windows.Forms.Panel();
			this.textBoxNotesPhotoAlbum = new System.Windows.Forms.TextBox();
			this.reportLayoutType = new System.Windows.Forms.ComboBox();
			this.labelInfomation = new System.Windows.Forms.Label();
			this.buttonAddFormat = new System.Windows.Forms.Button();
			this.buttonDeleteFormat = new System.Windows.Forms.Button();
			this.reportPictureBox = new System.Windows.Forms.PictureBox();
			this.label10 = new System.Windows.Forms.Label();
			this.buttonOldFormExport = new System.Windows.Forms.Button();
			this.labelPageDisplayType = new System.Windows.Forms.Label();
			this.PageDisplayType = new System.Windows.Forms.ComboBox();
			this.tabPageReport = new System.Windows.Forms.TabPage();
			this.panelReportBook = new System.Windows.Forms.Panel();
			this.groupBoxFormReportBook = new System.Windows.Forms.GroupBox();
			this.linkLabelOldReportUse = new System.Windows.Forms.LinkLabel();
			this.labelInfomationReportBook = new System.Windows.Forms.Label();
			this.buttonReportExportBook = new System.Windows.Forms.Button();
			this.comboBoxLayoutTypeReportBook = new System.Windows.Forms.ComboBox();
			this.buttonAddFormatReportBook = new System.Windows.Forms.Button();
			this.buttonDeleteFormatReportBook = new System.Windows.Forms.Button();
			this.pictureBoxReportBook = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panelReportSheet = new System.Windows.Forms.Panel();
			this.panelNotesReport = new System.Windows.Forms.Panel();
			this.textBoxNotesReport = new System.Windows.Forms.TextBox();
			this.groupBoxFormReport = new System.Windows.Forms.GroupBox();
			this.labelInfomationReport = new System.Windows.Forms.Label();
			this.comboBoxLayoutTypeReport = new System.Windows.Forms.ComboBox();
			this.buttonAddFormatReport = new System.Windows.Forms.Button();
			this.buttonDeleteFormatReport = new System.Windows.Forms.Button();
			this.pictureBoxReport = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxPageDisplayTypeReport = new System.Windows.Forms.ComboBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.rb1024 = new System.Windows.Forms.RadioButton();
			this.rb2048 = new System.Windows.Forms.RadioButton();
			this.gbDateTime = new System.Windows.Forms.GroupBox();
			this.radioButtonAddDateTimeOn = new System.Windows.Forms.RadioButton();
			this.radioButtonAddDateTimeOff = new System.Windows.Forms.RadioButton();
			this.gbMaxPixel = new System.Windows.Forms.GroupBox();
			this.radioButtonDoNotReduction = new System.Windows.Forms.RadioButton();
			this.radioButtonDoReduction = new System.Windows.Forms.RadioButton();
			this.gbQuality = new System.Windows.Forms.GroupBox();
			this.radioButtonQuality25 = new System.Windows.Forms.RadioButton();
			this.radioButtonQuality50 = new System.Windows.Forms.RadioButton();
			this.radioButtonQuality75 = new System.Windows.Forms.RadioButton();
			this.tabPageDwgLog = new System.Windows.Forms.TabPage();
			this.buttonRefLogFolder = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxLogFolder = new System.Windows.Forms.TextBox();
			this.buttonDeleteAllLog = new System.Windows.Forms.Button();
			this.checkBoxNotDeleteLog = new System.Windows.Forms.CheckBox();
			this.checkBoxUseErrorDialog = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.trackBarUpload = new System.Windows.Forms.TrackBar();
			this.tabPageDownload = new System.Windows.Forms.TabPage();
			this.exportBooksSupplementaryExplanation = new System.Windows.Forms.Label();
			this.exportBooksExplanation = new System.Windows.Forms.Label();
			this.exportBooksTargetObject = new System.Windows.Forms.Label();
			this.checkBoxLayering = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxPersonalSheet = new System.Windows.Forms.CheckBox();
			this.checkBoxSharedSheet = new System.Windows.Forms.CheckBox();
			this.checkBoxMainSheet = new System.Windows.Forms.CheckBox();
			this.tabPageMailSettings = new System.Windows.Forms.TabPage();
			this.checkSendMail = new System.Windows.Forms.CheckBox();
			this.groupBoxDocRegistMailText = new System.Windows.Forms.GroupBox();
			this.radioButtonDocRegistMailTextFileName = new System.Windows.Forms.RadioButton();
			this.radioButtonDocRegistMailTextFileNum = new System.Windows.Forms.RadioButton();
			this.tabPageDeliveryFolder = new System.Windows.Forms.TabPage();
			this.buttonDeliveryFolderRegistFileSettings = new System.Windows.Forms.Button();
			this.checkBoxDeliveryFolderUse = new System.Windows.Forms.CheckBox();
			this.tabPageSphereImage = new System.Windows.Forms.TabPage();
			this.labelSphereImageLimit = new System.Windows.Forms.Label();
			this.labelSphereImageString = new System.Windows.Forms.Label();
			this.textBoxSphereImageString = new System.Windows.Forms.TextBox();
			this.checkBoxSphereImageEnable = new System.Windows.Forms.CheckBox();
			this.labelSphereImageSample = new System.Windows.Forms.Label();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.行の削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.toolTipOldPhotoAlbumUse = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBoxPdfRegistrationMode.SuspendLayout();
			this.tabPageNameReplace.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPagePhotoReport.SuspendLayout();
			this.panelPhotoAlbumBook.SuspendLayout();
			this.groupBoxFormBook.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportPictureBoxBook)).BeginInit();
			this.panelPhotoAlbumSheet.SuspendLayout();
			this.groupBoxForm.SuspendLayout();
			this.panelNotesPhotoAlbum.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportPictureBox)).BeginInit();
			this.tabPageReport.SuspendLayout();
			this.panelReportBook.SuspendLayout();
			this.groupBoxFormReportBook.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReportBook)).BeginInit();
			this.panelReportSheet.SuspendLayout();
			this.panelNotesReport.SuspendLayout();
			this.groupBoxFormReport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReport)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.gbDateTime.SuspendLayout();
			this.gbMaxPixel.SuspendLayout();
			this.gbQuality.SuspendLayout();
			this.tabPageDwgLog.SuspendLayout();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarUpload)).BeginInit();
			this.tabPageDownload.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageMailSettings.SuspendLayout();
			this.groupBoxDocRegistMailText.SuspendLayout();
			this.tabPageDeliveryFolder.SuspendLayout();
			this.tabPageSphereImage.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPageNameReplace);
			this.tabControl1.Controls.Add(this.tabPagePhotoReport);
			this.tabControl1.Controls.Add(this.tabPageReport);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPageDwgLog);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPageDownload);
			this.tabControl1.Controls.Add(this.tabPageMailSettings);
			this.tabControl1.Controls.Add(this.tabPageDeliveryFolder);
			this.tabControl1.Controls.Add(this.tabPageSphereImage);
			this.tabControl1.Location = new System.Drawing.Point(5, 7);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(427, 321);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.checkBoxOldPhotoAlbumUse);
			this.tabPage1.Controls.Add(this.checkBoxShowTcInfoDialog);
			this.tabPage1.Controls.Add(this.groupBoxPdfRegistrationMode);
			this.tabPage1.Controls.Add(this.checkBoxProxy);
			this.tabPage1.Location = new System.Drawing.Point(4, 58);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(419, 259);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "基本設定";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// checkBoxOldPhotoAlbumUse
			// 
			this.checkBoxOldPhotoAlbumUse.AutoSize = true;
			this.checkBoxOldPhotoAlbumUse.Location = new System.Drawing.Point(18, 148);
			this.checkBoxOldPhotoAlbumUse.Name = "checkBoxOldPhotoAlbumUse";
			this.checkBoxOldPhotoAlbumUse.Size = new System.Drawing.Size(200, 16);
			this.checkBoxOldPhotoAlbumUse.TabIndex = 20;
			this.checkBoxOldPhotoAlbumUse.Text = "旧仕様の写真帳・報告書を使用する";
			this.checkBoxOldPhotoAlbumUse.UseVisualStyleBackColor = true;
			this.checkBoxOldPhotoAlbumUse.CheckedChanged += new System.EventHandler(this.checkBoxOldPhotoAlbumUse_CheckedChanged);
			// 
			// checkBoxShowTcInfoDialog
			// 
			this.checkBoxShowTcInfoDialog.AutoSize = true;
			this.checkBoxShowTcInfoDialog.Checked = true;
			this.checkBoxShowTcInfoDialog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowTcInfoDialog.Location = new System.Drawing.Point(18, 104);
			this.checkBoxShowTcInfoDialog.Name = "checkBoxShowTcInfoDialog";
			this.checkBoxShowTcInfoDialog.Size = new System.Drawing.Size(170, 16);
			this.checkBoxShowTcInfoDialog.TabIndex = 7;
			this.checkBoxShowTcInfoDialog.Text = "起動時の通知画面を表示する";
			this.checkBoxShowTcInfoDialog.UseVisualStyleBackColor = true;
			this.checkBoxShowTcInfoDialog.CheckedChanged += new System.EventHandler(this.checkBoxShowTcInfoDialog_CheckedChanged);
			// 
			// groupBoxPdfRegistrationMode
			// 
			this.groupBoxPdfRegistrationMode.Controls.Add(this.checkBoxAddVector);
			this.groupBoxPdfRegistrationMode.Controls.Add(this.rbPdfModeForceRaster);
			this.groupBoxPdfRegistrationMode.Controls.Add(this.rbPdfModeAutoOn);
			this.groupBoxPdfRegistrationMode.Controls.Add(this.rbPdfModeAutoOff);
			this.groupBoxPdfRegistrationMode.Location = new System.Drawing.Point(6, 6);
			this.groupBoxPdfRegistrationMode.Name = "groupBoxPdfRegistrationMode";
			this.groupBoxPdfRegistrationMode.Size = new System.Drawing.Size(402, 85);
			this.groupBoxPdfRegistrationMode.TabIndex = 3;
			this.groupBoxPdfRegistrationMode.TabStop = false;
			this.groupBoxPdfRegistrationMode.Text = "PDF登録モード";
			// 
			// checkBoxAddVector
			// 
			this.checkBoxAddVector.AutoSize = true;
			this.checkBoxAddVector.Checked = true;
			this.checkBoxAddVector.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAddVector.Location = new System.Drawing.Point(240, 19);
			this.checkBoxAddVector.Name = "checkBoxAddVector";
			this.checkBoxAddVector.Size = new System.Drawing.Size(148, 16);
			this.checkBoxAddVector.TabIndex = 2;
			this.checkBoxAddVector.Text = "メモ付でファイルを取り出す";
			this.checkBoxAddVector.UseVisualStyleBackColor = true;
			this.checkBoxAddVector.Visible = false;
			this.checkBoxAddVector.CheckedChanged += new System.EventHandler(this.checkBoxAddVector_CheckedChanged);
			// 
			// rbPdfModeForceRaster
			// 
			this.rbPdfModeForceRaster.AutoSize = true;
			this.rbPdfModeForceRaster.Location = new System.Drawing.Point(12, 62);
			this.rbPdfModeForceRaster.Name = "rbPdfModeForceRaster";
			this.rbPdfModeForceRaster.Size = new System.Drawing.Size(82, 16);
			this.rbPdfModeForceRaster.TabIndex = 2;
			this.rbPdfModeForceRaster.Text = "強制ラスター";
			this.rbPdfModeForceRaster.UseVisualStyleBackColor = true;
			this.rbPdfModeForceRaster.CheckedChanged += new System.EventHandler(this.PdfRagistrationMode_CheckedChanged);
			// 
			// rbPdfModeAutoOn
			// 
			this.rbPdfModeAutoOn.AutoSize = true;
			this.rbPdfModeAutoOn.Location = new System.Drawing.Point(12, 40);
			this.rbPdfModeAutoOn.Name = "rbPdfModeAutoOn";
			this.rbPdfModeAutoOn.Size = new System.Drawing.Size(65, 16);
			this.rbPdfModeAutoOn.TabIndex = 1;
			this.rbPdfModeAutoOn.Text = "自動オン";
			this.rbPdfModeAutoOn.UseVisualStyleBackColor = true;
			this.rbPdfModeAutoOn.CheckedChanged += new System.EventHandler(this.PdfRagistrationMode_CheckedChanged);
			// 
			// rbPdfModeAutoOff
			// 
			this.rbPdfModeAutoOff.AutoSize = true;
			this.rbPdfModeAutoOff.Checked = true;
			this.rbPdfModeAutoOff.Location = new System.Drawing.Point(12, 18);
			this.rbPdfModeAutoOff.Name = "rbPdfModeAutoOff";
			this.rbPdfModeAutoOff.Size = new System.Drawing.Size(100, 16);
			this.rbPdfModeAutoOff.TabIndex = 0;
			this.rbPdfModeAutoOff.TabStop = true;
			this.rbPdfModeAutoOff.Text = "自動オフ（標準）";
			this.rbPdfModeAutoOff.UseVisualStyleBackColor = true;
			this.rbPdfModeAutoOff.CheckedChanged += new System.EventHandler(this.PdfRagistrationMode_CheckedChanged);
			// 
			// checkBoxProxy
			// 
			this.checkBoxProxy.AutoSize = true;
			this.checkBoxProxy.Checked = true;
			this.checkBoxProxy.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxProxy.Location = new System.Drawing.Point(18, 126);
			this.checkBoxProxy.Name = "checkBoxProxy";
			this.checkBoxProxy.Size = new System.Drawing.Size(114, 16);
			this.checkBoxProxy.TabIndex = 5;
			this.checkBoxProxy.Text = "プロキシを使用する";
			this.checkBoxProxy.UseVisualStyleBackColor = true;
			this.checkBoxProxy.Visible = false;
			this.checkBoxProxy.CheckedChanged += new System.EventHandler(this.radioButtonTiff_CheckedChanged);
			// 
			// tabPageNameReplace
			// 
			this.tabPageNameReplace.Controls.Add(this.groupBox1);
			this.tabPageNameReplace.Controls.Add(this.checkBoxProhibition);
			this.tabPageNameReplace.Controls.Add(this.label7);
			this.tabPageNameReplace.Controls.Add(this.textBoxProhibitionChar);
			this.tabPageNameReplace.Controls.Add(this.checkBoxDepend);
			this.tabPageNameReplace.Controls.Add(this.labelReplaceChar);
			this.tabPageNameReplace.Controls.Add(this.textBoxDependChar);
			this.tabPageNameReplace.Controls.Add(this.checkBoxReplaceKatakana);
			this.tabPageNameReplace.Location = new System.Drawing.Point(4, 58);
			this.tabPageNameReplace.Name = "tabPageNameReplace";
			this.tabPageNameReplace.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageNameReplace.Size = new System.Drawing.Size(419, 259);
			this.tabPageNameReplace.TabIndex = 1;
			this.tabPageNameReplace.Text = "禁止文字の置換";
			this.tabPageNameReplace.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.textBoxReplaceTopChar);
			this.groupBox1.Controls.Add(this.radioButtonReplaceTop);
			this.groupBox1.Controls.Add(this.radioButtonDeleteTop);
			this.groupBox1.Location = new System.Drawing.Point(6, 145);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(402, 88);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "先頭が # - ,(ドット)文字の処理";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(0, 63);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(124, 19);
			this.label8.TabIndex = 9;
			this.label8.Text = "置換後の文字：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxReplaceTopChar
			// 
			this.textBoxReplaceTopChar.Location = new System.Drawing.Point(128, 60);
			this.textBoxReplaceTopChar.MaxLength = 1;
			this.textBoxReplaceTopChar.Name = "textBoxReplaceTopChar";
			this.textBoxReplaceTopChar.Size = new System.Drawing.Size(23, 19);
			this.textBoxReplaceTopChar.TabIndex = 8;
			this.textBoxReplaceTopChar.Text = "_";
			this.textBoxReplaceTopChar.TextChanged += new System.EventHandler(this.textBoxReplaceTopChar_TextChanged);
			this.textBoxReplaceTopChar.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxReplaceTopChar_Validating);
			// 
			// radioButtonReplaceTop
			// 
			this.radioButtonReplaceTop.AutoSize = true;
			this.radioButtonReplaceTop.Location = new System.Drawing.Point(20, 40);
			this.radioButtonReplaceTop.Name = "radioButtonReplaceTop";
			this.radioButtonReplaceTop.Size = new System.Drawing.Size(134, 16);
			this.radioButtonReplaceTop.TabIndex = 6;
			this.radioButtonReplaceTop.Text = "下記の文字で置換する";
			this.radioButtonReplaceTop.UseVisualStyleBackColor = true;
			this.radioButtonReplaceTop.CheckedChanged += new System.EventHandler(this.radioButtonReplaceTop_CheckedChanged);
			// 
			// radioButtonDeleteTop
			// 
			this.radioButtonDeleteTop.AutoSize = true;
			this.radioButtonDeleteTop.Checked = true;
			this.radioButtonDeleteTop.Location = new System.Drawing.Point(20, 18);
			this.radioButtonDeleteTop.Name = "radioButtonDeleteTop";
			this.radioButtonDeleteTop.Size = new System.Drawing.Size(212, 16);
			this.radioButtonDeleteTop.TabIndex = 5;
			this.radioButtonDeleteTop.TabStop = true;
			this.radioButtonDeleteTop.Text = "削除する(１文字のみのファイル名を除く）";
			this.radioButtonDeleteTop.UseVisualStyleBackColor = true;
			this.radioButtonDeleteTop.CheckedChanged += new System.EventHandler(this.radioButtonDeleteTop_CheckedChanged);
			// 
			// checkBoxProhibition
			// 
			this.checkBoxProhibition.AutoSize = true;
			this.checkBoxProhibition.Checked = true;
			this.checkBoxProhibition.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxProhibition.Location = new System.Drawing.Point(17, 93);
			this.checkBoxProhibition.Name = "checkBoxProhibition";
			this.checkBoxProhibition.Size = new System.Drawing.Size(132, 16);
			this.checkBoxProhibition.TabIndex = 3;
			this.checkBoxProhibition.Text = "禁止文字を置換する。";
			this.toolTipOldPhotoAlbumUse.SetToolTip(this.checkBoxProhibition, "[\\'][;][,][/][&][\\\\][:][*][?][\\\"][|][<][>][..][@]\r\n機種依存文字\r\n先頭末尾のスペース（半角・全角）\r\n先頭の[.]\r\n先頭の[-]\r\n半角カタカナ");
			this.checkBoxProhibition.UseVisualStyleBackColor = true;
			this.checkBoxProhibition.CheckedChanged += new System.EventHandler(this.checkBoxProhibition_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(17, 118);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(113, 15);
			this.label7.TabIndex = 7;
			this.label7.Text = "置換後の文字：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxProhibitionChar
			// 
			this.textBoxProhibitionChar.Location = new System.Drawing.Point(134, 114);
			this.textBoxProhibitionChar.MaxLength = 1;
			this.textBoxProhibitionChar.Name = "textBoxProhibitionChar";
			this.textBoxProhibitionChar.Size = new System.Drawing.Size(23, 19);
			this.textBoxProhibitionChar.TabIndex = 4;
			this.textBoxProhibitionChar.Text = "_";
			this.textBoxProhibitionChar.TextChanged += new System.EventHandler(this.textBoxProhibitionChar_TextChanged);
			this.textBoxProhibitionChar.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxProhibitionChar_Validating);
			// 
			// checkBoxDepend
			// 
			this.checkBoxDepend.AutoSize = true;
			this.checkBoxDepend.Checked = true;
			this.checkBoxDepend.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDepend.Location = new System.Drawing.Point(17, 36);
			this.checkBoxDepend.Name = "checkBoxDepend";
			this.checkBoxDepend.Size = new System.Drawing.Size(262, 16);
			this.checkBoxDepend.TabIndex = 1;
			this.checkBoxDepend.Text = "機種依存文字、環境依存文字を下記で置換する";
			this.checkBoxDepend.UseVisualStyleBackColor = true;
			this.checkBoxDepend.CheckedChanged += new System.EventHandler(this.checkBoxDepend_CheckedChanged);
			// 
			// labelReplaceChar
			// 
			this.labelReplaceChar.Location = new System.Drawing.Point(17, 69);
			this.labelReplaceChar.Name = "labelReplaceChar";
			this.labelReplaceChar.Size = new System.Drawing.Size(113, 15);
			this.labelReplaceChar.TabIndex = 3;
			this.labelReplaceChar.Text = "置換後の文字：";
			this.labelReplaceChar.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxDependChar
			// 
			this.textBoxDependChar.Location = new System.Drawing.Point(134, 65);
			this.textBoxDependChar.MaxLength = 1;
			this.textBoxDependChar.Name = "textBoxDependChar";
			this.textBoxDependChar.Size = new System.Drawing.Size(23, 19);
			this.textBoxDependChar.TabIndex = 2;
			this.textBoxDependChar.Text = "_";
			this.textBoxDependChar.TextChanged += new System.EventHandler(this.textBoxDependChar_TextChanged);
			this.textBoxDependChar.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxDependChar_Validating);
			// 
			// checkBoxReplaceKatakana
			// 
			this.checkBoxReplaceKatakana.AutoSize = true;
			this.checkBoxReplaceKatakana.Checked = true;
			this.checkBoxReplaceKatakana.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxReplaceKatakana.Location = new System.Drawing.Point(17, 13);
			this.checkBoxReplaceKatakana.Name = "checkBoxReplaceKatakana";
			this.checkBoxReplaceKatakana.Size = new System.Drawing.Size(197, 16);
			this.checkBoxReplaceKatakana.TabIndex = 0;
			this.checkBoxReplaceKatakana.Text = "半角ｶﾀｶﾅを全角カタカナに置換する";
			this.checkBoxReplaceKatakana.UseVisualStyleBackColor = true;
			this.checkBoxReplaceKatakana.CheckedChanged += new System.EventHandler(this.checkBoxReplaceKatakana_CheckedChanged);
			// 
			// tabPagePhotoReport
			// 
			this.tabPagePhotoReport.Controls.Add(this.panelPhotoAlbumBook);
			this.tabPagePhotoReport.Controls.Add(this.panelPhotoAlbumSheet);
			this.tabPagePhotoReport.Controls.Add(this.buttonOldFormExport);
			this.tabPagePhotoReport.Controls.Add(this.labelPageDisplayType);
			this.tabPagePhotoReport.Controls.Add(this.PageDisplayType);
			this.tabPagePhotoReport.Location = new System.Drawing.Point(4, 58);
			this.tabPagePhotoReport.Name = "tabPagePhotoReport";
			this.tabPagePhotoReport.Padding = new System.Windows.Forms.Padding(3);
			this.tabPagePhotoReport.Size = new System.Drawing.Size(419, 259);
			this.tabPagePhotoReport.TabIndex = 2;
			this.tabPagePhotoReport.Text = "写真帳設定";
			this.tabPagePhotoReport.UseVisualStyleBackColor = true;
			// 
			// panelPhotoAlbumBook
			// 
			this.panelPhotoAlbumBook.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelPhotoAlbumBook.Controls.Add(this.groupBoxFormBook);
			this.panelPhotoAlbumBook.Controls.Add(this.reportPictureBoxBook);
			this.panelPhotoAlbumBook.Controls.Add(this.label5);
			this.panelPhotoAlbumBook.Location = new System.Drawing.Point(153, 22);
			this.panelPhotoAlbumBook.Name = "panelPhotoAlbumBook";
			this.panelPhotoAlbumBook.Size = new System.Drawing.Size(406, 355);
			this.panelPhotoAlbumBook.TabIndex = 17;
			// 
			// groupBoxFormBook
			// 
			this.groupBoxFormBook.Controls.Add(this.linkLabelOldPhotoAlbumUse);
			this.groupBoxFormBook.Controls.Add(this.labelInfomationBook);
			this.groupBoxFormBook.Controls.Add(this.buttonPhotoAlbumExportBook);
			this.groupBoxFormBook.Controls.Add(this.reportLayoutTypeBook);
			this.groupBoxFormBook.Controls.Add(this.buttonAddFormatBook);
			this.groupBoxFormBook.Controls.Add(this.buttonDeleteFormatBook);
			this.groupBoxFormBook.Location = new System.Drawing.Point(0, 2);
			this.groupBoxFormBook.Name = "groupBoxFormBook";
			this.groupBoxFormBook.Size = new System.Drawing.Size(233, 208);
			this.groupBoxFormBook.TabIndex = 13;
			this.groupBoxFormBook.TabStop = false;
			this.groupBoxFormBook.Text = "写真帳フォーム";
			// 
			// linkLabelOldPhotoAlbumUse
			// 
			this.linkLabelOldPhotoAlbumUse.AutoSize = true;
			this.linkLabelOldPhotoAlbumUse.Location = new System.Drawing.Point(6, 178);
			this.linkLabelOldPhotoAlbumUse.Name = "linkLabelOldPhotoAlbumUse";
			this.linkLabelOldPhotoAlbumUse.Size = new System.Drawing.Size(117, 12);
			this.linkLabelOldPhotoAlbumUse.TabIndex = 17;
			this.linkLabelOldPhotoAlbumUse.TabStop = true;
			this.linkLabelOldPhotoAlbumUse.Text = "旧仕様を使用する場合";
			this.toolTipOldPhotoAlbumUse.SetToolTip(this.linkLabelOldPhotoAlbumUse, "環境設定タブの「旧仕様の写真帳・報告書を使用する」をチェックしてください。");
			this.linkLabelOldPhotoAlbumUse.Visible = false;
			this.linkLabelOldPhotoAlbumUse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOldPhotoAlbumUse_LinkClicked);
			// 
			// labelInfomationBook
			// 
			this.labelInfomationBook.AutoSize = true;
			this.labelInfomationBook.ForeColor = System.Drawing.Color.Red;
			this.labelInfomationBook.Location = new System.Drawing.Point(6, 178);
			this.labelInfomationBook.Name = "labelInfomationBook";
			this.labelInfomationBook.Size = new System.Drawing.Size(224, 24);
			this.labelInfomationBook.TabIndex = 16;
			this.labelInfomationBook.Text = "Excel2010以降がインストールされていると\r\n拡張された写真帳機能をご利用いただけます。";
			this.labelInfomationBook.Visible = false;
			// 
			// buttonPhotoAlbumExportBook
			// 
			this.buttonPhotoAlbumExportBook.Location = new System.Drawing.Point(29, 131);
			this.buttonPhotoAlbumExportBook.Name = "buttonPhotoAlbumExportBook";
			this.buttonPhotoAlbumExportBook.Size = new System.Drawing.Size(174, 23);
			this.buttonPhotoAlbumExportBook.TabIndex = 7;
			this.buttonPhotoAlbumExportBook.Text = "写真帳フォームのエクスポート";
			this.buttonPhotoAlbumExportBook.UseVisualStyleBackColor = true;
			this.buttonPhotoAlbumExportBook.Visible = false;
			this.buttonPhotoAlbumExportBook.Click += new System.EventHandler(this.buttonPhotoAlbumExportBook_Click);
			// 
			// reportLayoutTypeBook
			// 
			this.reportLayoutTypeBook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reportLayoutTypeBook.FormattingEnabled = true;
			this.reportLayoutTypeBook.Location = new System.Drawing.Point(29, 18);
			this.reportLayoutTypeBook.Name = "reportLayoutTypeBook";
			this.reportLayoutTypeBook.Size = new System.Drawing.Size(174, 20);
			this.reportLayoutTypeBook.TabIndex = 4;
			this.reportLayoutTypeBook.SelectedIndexChanged += new System.EventHandler(this.reportLayoutTypeBook_SelectedIndexChanged);
			this.reportLayoutTypeBook.SelectionChangeCommitted += new System.EventHandler(this.reportLayoutTypeBook_SelectionChangeCommitted);
			// 
			// buttonAddFormatBook
			// 
			this.buttonAddFormatBook.Location = new System.Drawing.Point(29, 55);
			this.buttonAddFormatBook.Name = "buttonAddFormatBook";
			this.buttonAddFormatBook.Size = new System.Drawing.Size(174, 23);
			this.buttonAddFormatBook.TabIndex = 5;
			this.buttonAddFormatBook.Text = "写真帳フォームの追加";
			this.buttonAddFormatBook.UseVisualStyleBackColor = true;
			this.buttonAddFormatBook.Visible = false;
			this.buttonAddFormatBook.Click += new System.EventHandler(this.buttonAddFormatBook_Click);
			// 
			// buttonDeleteFormatBook
			// 
			this.buttonDeleteFormatBook.Location = new System.Drawing.Point(29, 93);
			this.buttonDeleteFormatBook.Name = "buttonDeleteFormatBook";
			this.buttonDeleteFormatBook.Size = new System.Drawing.Size(174, 23);
			this.buttonDeleteFormatBook.TabIndex = 6;
			this.buttonDeleteFormatBook.Text = "写真帳フォームの削除";
			this.buttonDeleteFormatBook.UseVisualStyleBackColor = true;
			this.buttonDeleteFormatBook.Visible = false;
			this.buttonDeleteFormatBook.Click += new System.EventHandler(this.buttonDeleteFormatBook_Click);
			// 
			// reportPictureBoxBook
			// 
			this.reportPictureBoxBook.Location = new System.Drawing.Point(242, 2);
			this.reportPictureBoxBook.Name = "reportPictureBoxBook";
			this.reportPictureBoxBook.Size = new System.Drawing.Size(160, 160);
			this.reportPictureBoxBook.TabIndex = 15;
			this.reportPictureBoxBook.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(47, 24);
			this.label5.TabIndex = 14;
			this.label5.Text = "写真帳\r\nフォーム：";
			// 
			// panelPhotoAlbumSheet
			// 
			this.panelPhotoAlbumSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelPhotoAlbumSheet.Controls.Add(this.groupBoxForm);
			this.panelPhotoAlbumSheet.Controls.Add(this.reportPictureBox);
			this.panelPhotoAlbumSheet.Controls.Add(this.label10);
			this.panelPhotoAlbumSheet.Location = new System.Drawing.Point(6, 43);
			this.panelPhotoAlbumSheet.Name = "panelPhotoAlbumSheet";
			this.panelPhotoAlbumSheet.Size = new System.Drawing.Size(406, 324);
			this.panelPhotoAlbumSheet.TabIndex = 13;
			// 
			// groupBoxForm
			// 
			this.groupBoxForm.Controls.Add(this.panelNotesPhotoAlbum);
			this.groupBoxForm.Controls.Add(this.reportLayoutType);
			this.groupBoxForm.Controls.Add(this.labelInfomation);
			this.groupBoxForm.Controls.Add(this.buttonAddFormat);
			this.groupBoxForm.Controls.Add(this.buttonDeleteFormat);
			this.groupBoxForm.Location = new System.Drawing.Point(0, 2);
			this.groupBoxForm.Name = "groupBoxForm";
			this.groupBoxForm.Size = new System.Drawing.Size(233, 208);
			this.groupBoxForm.TabIndex = 13;
			this.groupBoxForm.TabStop = false;
			this.groupBoxForm.Text = "写真帳フォーム";
			// 
			// panelNotesPhotoAlbum
			// 
			this.panelNotesPhotoAlbum.Controls.Add(this.textBoxNotesPhotoAlbum);
			this.panelNotesPhotoAlbum.Location = new System.Drawing.Point(3, 45);
			this.panelNotesPhotoAlbum.Name = "panelNotesPhotoAlbum";
			this.panelNotesPhotoAlbum.Size = new System.Drawing.Size(226, 157);
			this.panelNotesPhotoAlbum.TabIndex = 16;
			// 
			// textBoxNotesPhotoAlbum
			// 
			this.textBoxNotesPhotoAlbum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxNotesPhotoAlbum.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBoxNotesPhotoAlbum.Location = new System.Drawing.Point(4, 3);
			this.textBoxNotesPhotoAlbum.Multiline = true;
			this.textBoxNotesPhotoAlbum.Name = "textBoxNotesPhotoAlbum";
			this.textBoxNotesPhotoAlbum.Size = new System.Drawing.Size(221, 151);
			this.textBoxNotesPhotoAlbum.TabIndex = 16;
			this.textBoxNotesPhotoAlbum.Text = "＜旧仕様の写真帳機能が選択されています＞\r\n" +
    "\r\n" +
    "旧仕様のフォームを新規追加することはできません。\r\n" +
    "フォームを追加する場合は、写真帳機能を新仕様に設定ください。\r\n" +
    "\r\n" +
    "【新仕様の設定方法】\r\n" +
    "写真帳機能を新仕様に設定を変更するには、\r\n" +
    "「環境設定」タブを選択し、「旧仕様の写真帳・報告書を使用する」のチェックを外します。";
			// 
			// reportLayoutType
			// 
			this.reportLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reportLayoutType.FormattingEnabled = true;
			this.reportLayoutType.Location = new System.Drawing.Point(29, 18);
			this.reportLayoutType.Name = "reportLayoutType";
			this.reportLayoutType.Size = new System.Drawing.Size(174, 20);
			this.reportLayoutType.TabIndex = 4;
			this.reportLayoutType.SelectedIndexChanged += new System.EventHandler(this.reportLayoutType_SelectedIndexChanged);
			this.reportLayoutType.SelectionChangeCommitted += new System.EventHandler(this.reportLayoutType_SelectionChangeCommitted);
			// 
			// labelInfomation
			// 
			this.labelInfomation.AutoSize = true;
			this.labelInfomation.ForeColor = System.Drawing.Color.Red;
			this.labelInfomation.Location = new System.Drawing.Point(6, 178);
			this.labelInfomation.Name = "labelInfomation";
			this.labelInfomation.Size = new System.Drawing.Size(224, 24);
			this.labelInfomation.TabIndex = 0;
			this.labelInfomation.Text = "Excel2010以降がインストールされていると\r\n拡張された写真帳機能をご利用いただけます。";
			this.labelInfomation.Visible = false;
			// 
			// buttonAddFormat
			// 
			this.buttonAddFormat.Location = new System.Drawing.Point(29, 55);
			this.buttonAddFormat.Name = "buttonAddFormat";
			this.buttonAddFormat.Size = new System.Drawing.Size(174, 23);
			this.buttonAddFormat.TabIndex = 5;
			this.buttonAddFormat.Text = "写真帳フォームの追加";
			this.buttonAddFormat.UseVisualStyleBackColor = true;
			this.buttonAddFormat.Visible = false;
			this.buttonAddFormat.Click += new System.EventHandler(this.buttonAddFormat_Click);
			// 
			// buttonDeleteFormat
			// 
			this.buttonDeleteFormat.Location = new System.Drawing.Point(29, 93);
			this.buttonDeleteFormat.Name = "buttonDeleteFormat";
			this.buttonDeleteFormat.Size = new System.Drawing.Size(174, 23);
			this.buttonDeleteFormat.TabIndex = 6;
			this.buttonDeleteFormat.Text = "写真帳フォームの削除";
			this.buttonDeleteFormat.UseVisualStyleBackColor = true;
			this.buttonDeleteFormat.Visible = false;
			this.buttonDeleteFormat.Click += new System.EventHandler(this.buttonDeleteFormat_Click);
			// 
			// reportPictureBox
			// 
			this.reportPictureBox.Location = new System.Drawing.Point(242, 2);
			this.reportPictureBox.Name = "reportPictureBox";
			this.reportPictureBox.Size = new System.Drawing.Size(160, 160);
			this.reportPictureBox.TabIndex = 15;
			this.reportPictureBox.TabStop = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(9, 112);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(47, 24);
			this.label10.TabIndex = 14;
			this.label10.Text = "写真帳\r\nフォーム：";
			// 
			// buttonOldFormExport
			// 
			this.buttonOldFormExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOldFormExport.Location = new System.Drawing.Point(248, 11);
			this.buttonOldFormExport.Name = "buttonOldFormExport";
			this.buttonOldFormExport.Size = new System.Drawing.Size(160, 23);
			this.buttonOldFormExport.TabIndex = 16;
			this.buttonOldFormExport.Text = "旧フォームのエクスポート";
			this.buttonOldFormExport.UseVisualStyleBackColor = true;
			this.buttonOldFormExport.Visible = false;
			this.buttonOldFormExport.Click += new System.EventHandler(this.buttonOldFormExport_Click);
			// 
			// labelPageDisplayType
			// 
			this.labelPageDisplayType.Location = new System.Drawing.Point(11, 16);
			this.labelPageDisplayType.Name = "labelPageDisplayType";
			this.labelPageDisplayType.Size = new System.Drawing.Size(88, 15);
			this.labelPageDisplayType.TabIndex = 14;
			this.labelPageDisplayType.Text = "表示形式：";
			this.labelPageDisplayType.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PageDisplayType
			// 
			this.PageDisplayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PageDisplayType.FormattingEnabled = true;
			this.PageDisplayType.Items.AddRange(new object[] {
            "標準",
            "ページレイアウト",
            "改ページプレビュー"});
			this.PageDisplayType.Location = new System.Drawing.Point(105, 11);
			this.PageDisplayType.Name = "PageDisplayType";
			this.PageDisplayType.Size = new System.Drawing.Size(104, 20);
			this.PageDisplayType.TabIndex = 15;
			this.PageDisplayType.SelectedIndexChanged += new System.EventHandler(this.PageDisplayType_SelectedIndexChanged);
			// 
			// tabPageReport
			// 
			this.tabPageReport.Controls.Add(this.panelReportBook);
			this.tabPageReport.Controls.Add(this.panelReportSheet);
			this.tabPageReport.Controls.Add(this.label4);
			this.tabPageReport.Controls.Add(this.comboBoxPageDisplayTypeReport);
			this.tabPageReport.Location = new System.Drawing.Point(4, 58);
			this.tabPageReport.Name = "tabPageReport";
			this.tabPageReport.Size = new System.Drawing.Size(419, 259);
			this.tabPageReport.TabIndex = 7;
			this.tabPageReport.Text = "報告書設定";
			this.tabPageReport.UseVisualStyleBackColor = true;
			// 
			// panelReportBook
			// 
			this.panelReportBook.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelReportBook.Controls.Add(this.groupBoxFormReportBook);
			this.panelReportBook.Controls.Add(this.pictureBoxReportBook);
			this.panelReportBook.Controls.Add(this.label3);
			this.panelReportBook.Location = new System.Drawing.Point(101, 28);
			this.panelReportBook.Name = "panelReportBook";
			this.panelReportBook.Size = new System.Drawing.Size(406, 365);
			this.panelReportBook.TabIndex = 18;
			// 
			// groupBoxFormReportBook
			// 
			this.groupBoxFormReportBook.Controls.Add(this.linkLabelOldReportUse);
			this.groupBoxFormReportBook.Controls.Add(this.labelInfomationReportBook);
			this.groupBoxFormReportBook.Controls.Add(this.buttonReportExportBook);
			this.groupBoxFormReportBook.Controls.Add(this.comboBoxLayoutTypeReportBook);
			this.groupBoxFormReportBook.Controls.Add(this.buttonAddFormatReportBook);
			this.groupBoxFormReportBook.Controls.Add(this.buttonDeleteFormatReportBook);
			this.groupBoxFormReportBook.Location = new System.Drawing.Point(0, 2);
			this.groupBoxFormReportBook.Name = "groupBoxFormReportBook";
			this.groupBoxFormReportBook.Size = new System.Drawing.Size(233, 208);
			this.groupBoxFormReportBook.TabIndex = 20;
			this.groupBoxFormReportBook.TabStop = false;
			this.groupBoxFormReportBook.Text = "報告書フォーム";
			// 
			// linkLabelOldReportUse
			// 
			this.linkLabelOldReportUse.AutoSize = true;
			this.linkLabelOldReportUse.Location = new System.Drawing.Point(6, 178);
			this.linkLabelOldReportUse.Name = "linkLabelOldReportUse";
			this.linkLabelOldReportUse.Size = new System.Drawing.Size(117, 12);
			this.linkLabelOldReportUse.TabIndex = 25;
			this.linkLabelOldReportUse.TabStop = true;
			this.linkLabelOldReportUse.Text = "旧仕様を使用する場合";
			this.toolTipOldPhotoAlbumUse.SetToolTip(this.linkLabelOldReportUse, "環境設定タブの「旧仕様の写真帳・報告書を使用する」をチェックしてください。");
			this.linkLabelOldReportUse.Visible = false;
			this.linkLabelOldReportUse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOldReportUse_LinkClicked);
			// 
			// labelInfomationReportBook
			// 
			this.labelInfomationReportBook.AutoSize = true;
			this.labelInfomationReportBook.ForeColor = System.Drawing.Color.Red;
			this.labelInfomationReportBook.Location = new System.Drawing.Point(6, 178);
			this.labelInfomationReportBook.Name = "labelInfomationReportBook";
			this.labelInfomationReportBook.Size = new System.Drawing.Size(224, 24);
			this.labelInfomationReportBook.TabIndex = 24;
			this.labelInfomationReportBook.Text = "Excel2010以降がインストールされていると\r\n拡張された報告書機能をご利用いただけます。";
			this.labelInfomationReportBook.Visible = false;
			// 
			// buttonReportExportBook
			// 
			this.buttonReportExportBook.Location = new System.Drawing.Point(29, 131);
			this.buttonReportExportBook.Name = "buttonReportExportBook";
			this.buttonReportExportBook.Size = new System.Drawing.Size(174, 23);
			this.buttonReportExportBook.TabIndex = 7;
			this.buttonReportExportBook.Text = "報告書フォームのエクスポート";
			this.buttonReportExportBook.UseVisualStyleBackColor = true;
			this.buttonReportExportBook.Visible = false;
			this.buttonReportExportBook.Click += new System.EventHandler(this.buttonReportExportBook_Click);
			// 
			// comboBoxLayoutTypeReportBook
			// 
			this.comboBoxLayoutTypeReportBook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayoutTypeReportBook.FormattingEnabled = true;
			this.comboBoxLayoutTypeReportBook.Location = new System.Drawing.Point(29, 18);
			this.comboBoxLayoutTypeReportBook.Name = "comboBoxLayoutTypeReportBook";
			this.comboBoxLayoutTypeReportBook.Size = new System.Drawing.Size(174, 20);
			this.comboBoxLayoutTypeReportBook.TabIndex = 4;
			this.comboBoxLayoutTypeReportBook.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayoutTypeReportBook_SelectedIndexChanged);
			this.comboBoxLayoutTypeReportBook.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLayoutTypeReportBook_SelectionChangeCommitted);
			// 
			// buttonAddFormatReportBook
			// 
			this.buttonAddFormatReportBook.Location = new System.Drawing.Point(29, 55);
			this.buttonAddFormatReportBook.Name = "buttonAddFormatReportBook";
			this.buttonAddFormatReportBook.Size = new System.Drawing.Size(174, 23);
			this.buttonAddFormatReportBook.TabIndex = 5;
			this.buttonAddFormatReportBook.Text = "報告書フォームの追加";
			this.buttonAddFormatReportBook.UseVisualStyleBackColor = true;
			this.buttonAddFormatReportBook.Visible = false;
			this.buttonAddFormatReportBook.Click += new System.EventHandler(this.buttonAddFormatReportBook_Click);
			// 
			// buttonDeleteFormatReportBook
			// 
			this.buttonDeleteFormatReportBook.Location = new System.Drawing.Point(29, 93);
			this.buttonDeleteFormatReportBook.Name = "buttonDeleteFormatReportBook";
			this.buttonDeleteFormatReportBook.Size = new System.Drawing.Size(174, 23);
			this.buttonDeleteFormatReportBook.TabIndex = 6;
			this.buttonDeleteFormatReportBook.Text = "報告書フォームの削除";
			this.buttonDeleteFormatReportBook.UseVisualStyleBackColor = true;
			this.buttonDeleteFormatReportBook.Visible = false;
			this.buttonDeleteFormatReportBook.Click += new System.EventHandler(this.buttonDeleteFormatReportBook_Click);
			// 
			// pictureBoxReportBook
			// 
			this.pictureBoxReportBook.Location = new System.Drawing.Point(244, 2);
			this.pictureBoxReportBook.Name = "pictureBoxReportBook";
			this.pictureBoxReportBook.Size = new System.Drawing.Size(160, 160);
			this.pictureBoxReportBook.TabIndex = 22;
			this.pictureBoxReportBook.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(19, 139);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(47, 24);
			this.label3.TabIndex = 21;
			this.label3.Text = "写真帳\r\nフォーム：";
			// 
			// panelReportSheet
			// 
			this.panelReportSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelReportSheet.Controls.Add(this.panelNotesReport);
			this.panelReportSheet.Controls.Add(this.groupBoxFormReport);
			this.panelReportSheet.Controls.Add(this.pictureBoxReport);
			this.panelReportSheet.Controls.Add(this.label2);
			this.panelReportSheet.Location = new System.Drawing.Point(6, 43);
			this.panelReportSheet.Name = "panelReportSheet";
			this.panelReportSheet.Size = new System.Drawing.Size(406, 365);
			this.panelReportSheet.TabIndex = 16;
			// 
			// panelNotesReport
			// 
			this.panelNotesReport.Controls.Add(this.textBoxNotesReport);
			this.panelNotesReport.Location = new System.Drawing.Point(3, 47);
			this.panelNotesReport.Name = "panelNotesReport";
			this.panelNotesReport.Size = new System.Drawing.Size(226, 157);
			this.panelNotesReport.TabIndex = 19;
			// 
			// textBoxNotesReport
			// 
			this.textBoxNotesReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxNotesReport.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBoxNotesReport.Location = new System.Drawing.Point(4, 3);
			this.textBoxNotesReport.Multiline = true;
			this.textBoxNotesReport.Name = "textBoxNotesReport";
			this.textBoxNotesReport.Size = new System.Drawing.Size(221, 151);
			this.textBoxNotesReport.TabIndex = 16;
			this.textBoxNotesReport.Text = "＜旧仕様の報告書機能が選択されています＞\r\n" +
    "\r\n" +
    "旧仕様のフォームを新規追加することはできません。\r\n" +
    "フォームを追加する場合は、報告書機能を新仕様に設定ください。\r\n" +
    "\r\n" +
    "【新仕様の設定方法】\r\n" +
    "報告書機能を新仕様に設定を変更するには、\r\n" +
    "「環境設定」タブを選択し、「旧仕様の写真帳・報告書を使用する」のチェックを外します。";
			// 
			// groupBoxFormReport
			// 
			this.groupBoxFormReport.Controls.Add(this.labelInfomationReport);
			this.groupBoxFormReport.Controls.Add(this.comboBoxLayoutTypeReport);
			this.groupBoxFormReport.Controls.Add(this.buttonAddFormatReport);
			this.groupBoxFormReport.Controls.Add(this.buttonDeleteFormatReport);
			this.groupBoxFormReport.Location = new System.Drawing.Point(0, 2);
			this.groupBoxFormReport.Name = "groupBoxFormReport";
			this.groupBoxFormReport.Size = new System.Drawing.Size(233, 208);
			this.groupBoxFormReport.TabIndex = 16;
			this.groupBoxFormReport.TabStop = false;
			this.groupBoxFormReport.Text = "報告書フォーム";
			// 
			// labelInfomationReport
			// 
			this.labelInfomationReport.AutoSize = true;
			this.labelInfomationReport.ForeColor = System.Drawing.Color.Red;
			this.labelInfomationReport.Location = new System.Drawing.Point(6, 178);
			this.labelInfomationReport.Name = "labelInfomationReport";
			this.labelInfomationReport.Size = new System.Drawing.Size(224, 24);
			this.labelInfomationReport.TabIndex = 20;
			this.labelInfomationReport.Text = "Excel2010以降がインストールされていると\r\n拡張された報告書機能をご利用いただけます。";
			this.labelInfomationReport.Visible = false;
			// 
			// comboBoxLayoutTypeReport
			// 
			this.comboBoxLayoutTypeReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayoutTypeReport.FormattingEnabled = true;
			this.comboBoxLayoutTypeReport.Location = new System.Drawing.Point(29, 18);
			this.comboBoxLayoutTypeReport.Name = "comboBoxLayoutTypeReport";
			this.comboBoxLayoutTypeReport.Size = new System.Drawing.Size(174, 20);
			this.comboBoxLayoutTypeReport.TabIndex = 4;
			this.comboBoxLayoutTypeReport.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayoutTypeReport_SelectedIndexChanged);
			this.comboBoxLayoutTypeReport.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLayoutTypeReport_SelectionChangeCommitted);
			// 
			// buttonAddFormatReport
			// 
			this.buttonAddFormatReport.Location = new System.Drawing.Point(29, 55);
			this.buttonAddFormatReport.Name = "buttonAddFormatReport";
			this.buttonAddFormatReport.Size = new System.Drawing.Size(174, 23);
			this.buttonAddFormatReport.TabIndex = 5;
			this.buttonAddFormatReport.Text = "報告書フォームの追加";
			this.buttonAddFormatReport.UseVisualStyleBackColor = true;
			this.buttonAddFormatReport.Visible = false;
			this.buttonAddFormatReport.Click += new System.EventHandler(this.buttonAddFormatReport_Click);
			// 
			// buttonDeleteFormatReport
			// 
			this.buttonDeleteFormatReport.Location = new System.Drawing.Point(29, 93);
			this.buttonDeleteFormatReport.Name = "buttonDeleteFormatReport";
			this.buttonDeleteFormatReport.Size = new System.Drawing.Size(174, 23);
			this.buttonDeleteFormatReport.TabIndex = 6;
			this.buttonDeleteFormatReport.Text = "報告書フォームの削除";
			this.buttonDeleteFormatReport.UseVisualStyleBackColor = true;
			this.buttonDeleteFormatReport.Visible = false;
			this.buttonDeleteFormatReport.Click += new System.EventHandler(this.buttonDeleteFormatReport_Click);
			// 
			// pictureBoxReport
			// 
			this.pictureBoxReport.Location = new System.Drawing.Point(242, 2);
			this.pictureBoxReport.Name = "pictureBoxReport";
			this.pictureBoxReport.Size = new System.Drawing.Size(160, 160);
			this.pictureBoxReport.TabIndex = 18;
			this.pictureBoxReport.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(17, 132);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 24);
			this.label2.TabIndex = 17;
			this.label2.Text = "写真帳\r\nフォーム：";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(92, 17);
			this.label4.TabIndex = 11;
			this.label4.Text = "表示形式：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBoxPageDisplayTypeReport
			// 
			this.comboBoxPageDisplayTypeReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPageDisplayTypeReport.FormattingEnabled = true;
			this.comboBoxPageDisplayTypeReport.Items.AddRange(new object[] {
            "標準",
            "ページレイアウト",
            "改ページプレビュー"});
			this.comboBoxPageDisplayTypeReport.Location = new System.Drawing.Point(101, 13);
			this.comboBoxPageDisplayTypeReport.Name = "comboBoxPageDisplayTypeReport";
			this.comboBoxPageDisplayTypeReport.Size = new System.Drawing.Size(108, 20);
			this.comboBoxPageDisplayTypeReport.TabIndex = 12;
			this.comboBoxPageDisplayTypeReport.SelectedIndexChanged += new System.EventHandler(this.comboBoxPageDisplayTypeReport_SelectedIndexChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.rb1024);
			this.tabPage2.Controls.Add(this.rb2048);
			this.tabPage2.Controls.Add(this.gbDateTime);
			this.tabPage2.Controls.Add(this.gbMaxPixel);
			this.tabPage2.Location = new System.Drawing.Point(4, 58);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(419, 259);
			this.tabPage2.TabIndex = 3;
			this.tabPage2.Text = "JPEG登録設定";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// rb1024
			// 
			this.rb1024.AutoSize = true;
			this.rb1024.Location = new System.Drawing.Point(257, 213);
			this.rb1024.Name = "rb1024";
			this.rb1024.Size = new System.Drawing.Size(47, 16);
			this.rb1024.TabIndex = 1;
			this.rb1024.Text = "1024";
			this.rb1024.UseVisualStyleBackColor = true;
			this.rb1024.Visible = false;
			// 
			// rb2048
			// 
			this.rb2048.AutoSize = true;
			this.rb2048.Checked = true;
			this.rb2048.Location = new System.Drawing.Point(204, 213);
			this.rb2048.Name = "rb2048";
			this.rb2048.Size = new System.Drawing.Size(47, 16);
            this.rb2048.TabIndex = 0;
			this.rb2048.TabStop = true;
			this.rb2048.Text = "2048";
			this.rb2048.UseVisualStyleBackColor = true;
			this.rb2048.Visible = false;
			// 
			// gbDateTime
			// 
			this.gbDateTime.Controls.Add(this.radioButtonAddDateTimeOn);
			this.gbDateTime.Controls.Add(this.radioButtonAddDateTimeOff);
			this.gbDateTime.Location = new System.Drawing.Point(6, 117);
			this.gbDateTime.Name = "gbDateTime";
			this.gbDateTime.Size = new System.Drawing.Size(402, 44);
			this.gbDateTime.TabIndex = 11;
			this.gbDateTime.TabStop = false;
			this.gbDateTime.Text = "日時付与";
			// 
			// radioButtonAddDateTimeOn
			// 
			this.radioButtonAddDateTimeOn.AutoSize = true;
			this.radioButtonAddDateTimeOn.Location = new System.Drawing.Point(104, 18);
			this.radioButtonAddDateTimeOn.Name = "radioButtonAddDateTimeOn";
			this.radioButtonAddDateTimeOn.Size = new System.Drawing.Size(39, 16);
			this.radioButtonAddDateTimeOn.TabIndex = 1;
			this.radioButtonAddDateTimeOn.Text = "ON";
			this.radioButtonAddDateTimeOn.UseVisualStyleBackColor = true;
			this.radioButtonAddDateTimeOn.CheckedChanged += new System.EventHandler(this.radioButtonAddDateTimeOn_CheckedChanged);
			// 
			// radioButtonAddDateTimeOff
			// 
			this.radioButtonAddDateTimeOff.AutoSize = true;
			this.radioButtonAddDateTimeOff.Checked = true;
			this.radioButtonAddDateTimeOff.Location = new System.Drawing.Point(18, 18);
			this.radioButtonAddDateTimeOff.Name = "radioButtonAddDateTimeOff";
			this.radioButtonAddDateTimeOff.Size = new System.Drawing.Size(45, 16);
			this.radioButtonAddDateTimeOff.TabIndex = 0;
			this.radioButtonAddDateTimeOff.TabStop = true;
			this.radioButtonAddDateTimeOff.Text = "OFF";
			this.radioButtonAddDateTimeOff.UseVisualStyleBackColor = true;
			this.radioButtonAddDateTimeOff.CheckedChanged += new System.EventHandler(this.radioButtonAddDateTimeOff_CheckedChanged);
			// 
			// gbMaxPixel
			// 
			this.gbMaxPixel.Controls.Add(this.radioButtonDoNotReduction);
			this.gbMaxPixel.Controls.Add(this.radioButtonDoReduction);
			this.gbMaxPixel.Controls.Add(this.gbQuality);
			this.gbMaxPixel.Location = new System.Drawing.Point(6, 6);
			this.gbMaxPixel.Name = "gbMaxPixel";
			this.gbMaxPixel.Size = new System.Drawing.Size(402, 105);
			this.gbMaxPixel.TabIndex = 9;
			this.gbMaxPixel.TabStop = false;
			this.gbMaxPixel.Text = "写真を縮小";
			// 
			// radioButtonDoNotReduction
			// 
			this.radioButtonDoNotReduction.AutoSize = true;
			this.radioButtonDoNotReduction.Checked = true;
			this.radioButtonDoNotReduction.Location = new System.Drawing.Point(18, 18);
			this.radioButtonDoNotReduction.Name = "radioButtonDoNotReduction";
			this.radioButtonDoNotReduction.Size = new System.Drawing.Size(52, 16);
			this.radioButtonDoNotReduction.TabIndex = 3;
			this.radioButtonDoNotReduction.TabStop = true;
			this.radioButtonDoNotReduction.Text = "しない";
			this.radioButtonDoNotReduction.UseVisualStyleBackColor = true;
			this.radioButtonDoNotReduction.CheckedChanged += new System.EventHandler(this.radioButtonDoNotReduction_CheckedChanged);
			// 
			// radioButtonDoReduction
			// 
			this.radioButtonDoReduction.AutoSize = true;
			this.radioButtonDoReduction.Location = new System.Drawing.Point(104, 18);
			this.radioButtonDoReduction.Name = "radioButtonDoReduction";
			this.radioButtonDoReduction.Size = new System.Drawing.Size(42, 16);
			this.radioButtonDoReduction.TabIndex = 2;
			this.radioButtonDoReduction.Text = "する";
			this.radioButtonDoReduction.UseVisualStyleBackColor = true;
			this.radioButtonDoReduction.CheckedChanged += new System.EventHandler(this.radioButtonDoReduction_CheckedChanged);
			// 
			// gbQuality
			// 
			this.gbQuality.Controls.Add(this.radioButtonQuality25);
			this.gbQuality.Controls.Add(this.radioButtonQuality50);
			this.gbQuality.Controls.Add(this.radioButtonQuality75);
			this.gbQuality.Enabled = false;
			this.gbQuality.Location = new System.Drawing.Point(13, 44);
			this.gbQuality.Name = "gbQuality";
			this.gbQuality.Size = new System.Drawing.Size(373, 47);
			this.gbQuality.TabIndex = 10;
			this.gbQuality.TabStop = false;
			this.gbQuality.Text = "品質";
			// 
			// radioButtonQuality25
			// 
			this.radioButtonQuality25.AutoSize = true;
			this.radioButtonQuality25.Location = new System.Drawing.Point(168, 18);
			this.radioButtonQuality25.Name = "radioButtonQuality25";
			this.radioButtonQuality25.Size = new System.Drawing.Size(59, 16);
			this.radioButtonQuality25.TabIndex = 2;
			this.radioButtonQuality25.Text = "高圧縮";
			this.radioButtonQuality25.UseVisualStyleBackColor = true;
			this.radioButtonQuality25.CheckedChanged += new System.EventHandler(this.radioButtonQuality25_CheckedChanged);
			// 
			// radioButtonQuality50
			// 
			this.radioButtonQuality50.AutoSize = true;
			this.radioButtonQuality50.Checked = true;
			this.radioButtonQuality50.Location = new System.Drawing.Point(91, 18);
			this.radioButtonQuality50.Name = "radioButtonQuality50";
			this.radioButtonQuality50.Size = new System.Drawing.Size(47, 16);
			this.radioButtonQuality50.TabIndex = 1;
			this.radioButtonQuality50.TabStop = true;
			this.radioButtonQuality50.Text = "標準";
			this.radioButtonQuality50.UseVisualStyleBackColor = true;
			this.radioButtonQuality50.CheckedChanged += new System.EventHandler(this.radioButtonQuality50_CheckedChanged);
			// 
			// radioButtonQuality75
			// 
			this.radioButtonQuality75.AutoSize = true;
			this.radioButtonQuality75.Location = new System.Drawing.Point(6, 18);
			this.radioButtonQuality75.Name = "radioButtonQuality75";
			this.radioButtonQuality75.Size = new System.Drawing.Size(59, 16);
			this.radioButtonQuality75.TabIndex = 0;
			this.radioButtonQuality75.Text = "高品質";
			this.radioButtonQuality75.UseVisualStyleBackColor = true;
			this.radioButtonQuality75.CheckedChanged += new System.EventHandler(this.radioButtonQuality75_CheckedChanged);
			// 
			// tabPageDwgLog
			// 
			this.tabPageDwgLog.Controls.Add(this.buttonRefLogFolder);
			this.tabPageDwgLog.Controls.Add(this.label9);
			this.tabPageDwgLog.Controls.Add(this.textBoxLogFolder);
			this.tabPageDwgLog.Controls.Add(this.buttonDeleteAllLog);
			this.tabPageDwgLog.Controls.Add(this.checkBoxNotDeleteLog);
			this.tabPageDwgLog.Controls.Add(this.checkBoxUseErrorDialog);
			this.tabPageDwgLog.Location = new System.Drawing.Point(4, 58);
			this.tabPageDwgLog.Name = "tabPageDwgLog";
			this.tabPageDwgLog.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDwgLog.Size = new System.Drawing.Size(419, 259);
			this.tabPageDwgLog.TabIndex = 4;
			this.tabPageDwgLog.Text = "DWG外部参照ログ";
			this.tabPageDwgLog.UseVisualStyleBackColor = true;
			// 
			// buttonRefLogFolder
			// 
			this.buttonRefLogFolder.Enabled = false;
			this.buttonRefLogFolder.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.buttonRefLogFolder.Location = new System.Drawing.Point(300, 63);
			this.buttonRefLogFolder.Name = "buttonRefLogFolder";
			this.buttonRefLogFolder.Size = new System.Drawing.Size(69, 23);
			this.buttonRefLogFolder.TabIndex = 20;
			this.buttonRefLogFolder.Text = "参照";
			this.buttonRefLogFolder.UseVisualStyleBackColor = true;
			this.buttonRefLogFolder.Click += new System.EventHandler(this.buttonRefLogFolder_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 49);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(75, 12);
			this.label9.TabIndex = 4;
			this.label9.Text = "ログの保存先：";
			// 
			// textBoxLogFolder
			// 
			this.textBoxLogFolder.Enabled = false;
			this.textBoxLogFolder.Location = new System.Drawing.Point(36, 66);
			this.textBoxLogFolder.Name = "textBoxLogFolder";
			this.textBoxLogFolder.Size = new System.Drawing.Size(258, 19);
			this.textBoxLogFolder.TabIndex = 15;
			this.textBoxLogFolder.TextChanged += new System.EventHandler(this.textBoxLogFolder_TextChanged);
			// 
			// buttonDeleteAllLog
			// 
			this.buttonDeleteAllLog.Location = new System.Drawing.Point(17, 122);
			this.buttonDeleteAllLog.Name = "buttonDeleteAllLog";
			this.buttonDeleteAllLog.Size = new System.Drawing.Size(160, 23);
			this.buttonDeleteAllLog.TabIndex = 30;
			this.buttonDeleteAllLog.Text = "ログの削除";
			this.buttonDeleteAllLog.UseVisualStyleBackColor = true;
			this.buttonDeleteAllLog.Click += new System.EventHandler(this.buttonDeleteAllLog_Click);
			// 
			// checkBoxNotDeleteLog
			// 
			this.checkBoxNotDeleteLog.AutoSize = true;
			this.checkBoxNotDeleteLog.Location = new System.Drawing.Point(18, 96);
			this.checkBoxNotDeleteLog.Name = "checkBoxNotDeleteLog";
			this.checkBoxNotDeleteLog.Size = new System.Drawing.Size(225, 16);
			this.checkBoxNotDeleteLog.TabIndex = 25;
			this.checkBoxNotDeleteLog.Text = "終了又はサインアウト時にログを削除しない";
			this.checkBoxNotDeleteLog.UseVisualStyleBackColor = true;
			this.checkBoxNotDeleteLog.CheckedChanged += new System.EventHandler(this.checkBoxNotDeleteLog_CheckedChanged);
			// 
			// checkBoxUseErrorDialog
			// 
			this.checkBoxUseErrorDialog.AutoSize = true;
			this.checkBoxUseErrorDialog.Checked = true;
			this.checkBoxUseErrorDialog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUseErrorDialog.Location = new System.Drawing.Point(18, 19);
			this.checkBoxUseErrorDialog.Name = "checkBoxUseErrorDialog";
			this.checkBoxUseErrorDialog.Size = new System.Drawing.Size(196, 16);
			this.checkBoxUseErrorDialog.TabIndex = 0;
			this.checkBoxUseErrorDialog.Text = "外部参照エラーダイアログを表示する";
			this.checkBoxUseErrorDialog.UseVisualStyleBackColor = true;
			this.checkBoxUseErrorDialog.CheckedChanged += new System.EventHandler(this.checkBoxUseErrorDialog_CheckedChanged);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.label15);
			this.tabPage3.Controls.Add(this.label16);
			this.tabPage3.Controls.Add(this.trackBar1);
			this.tabPage3.Controls.Add(this.label14);
			this.tabPage3.Controls.Add(this.label13);
			this.tabPage3.Controls.Add(this.label12);
			this.tabPage3.Controls.Add(this.label11);
			this.tabPage3.Controls.Add(this.trackBarUpload);
			this.tabPage3.Location = new System.Drawing.Point(4, 58);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(419, 259);
			this.tabPage3.TabIndex = 5;
			this.tabPage3.Text = "ファイル転送";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(182, 138);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(17, 12);
			this.label15.TabIndex = 7;
			this.label15.Text = "大";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(21, 138);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(17, 12);
			this.label16.TabIndex = 6;
			this.label16.Text = "小";
			// 
			// trackBar1
			// 
			this.trackBar1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.trackBar1.LargeChange = 1;
			this.trackBar1.Location = new System.Drawing.Point(44, 124);
			this.trackBar1.Maximum = 7;
			this.trackBar1.Minimum = 1;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(132, 45);
			this.trackBar1.TabIndex = 5;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBar1.Value = 1;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(182, 49);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(17, 12);
			this.label14.TabIndex = 4;
			this.label14.Text = "大";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(21, 49);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(17, 12);
			this.label13.TabIndex = 4;
			this.label13.Text = "小";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 103);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(125, 12);
			this.label12.TabIndex = 3;
			this.label12.Text = "ダウンロード時分割サイズ";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(7, 15);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(123, 12);
			this.label11.TabIndex = 2;
			this.label11.Text = "アップロード時分割サイズ";
			// 
			// trackBarUpload
			// 
			this.trackBarUpload.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.trackBarUpload.LargeChange = 1;
			this.trackBarUpload.Location = new System.Drawing.Point(44, 35);
			this.trackBarUpload.Maximum = 7;
			this.trackBarUpload.Minimum = 1;
			this.trackBarUpload.Name = "trackBarUpload";
			this.trackBarUpload.Size = new System.Drawing.Size(132, 45);
			this.trackBarUpload.TabIndex = 1;
			this.trackBarUpload.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBarUpload.Value = 1;
			// 
			// tabPageDownload
			// 
			this.tabPageDownload.Controls.Add(this.exportBooksSupplementaryExplanation);
			this.tabPageDownload.Controls.Add(this.exportBooksExplanation);
			this.tabPageDownload.Controls.Add(this.exportBooksTargetObject);
			this.tabPageDownload.Controls.Add(this.checkBoxLayering);
			this.tabPageDownload.Controls.Add(this.groupBox2);
			this.tabPageDownload.Location = new System.Drawing.Point(4, 58);
			this.tabPageDownload.Name = "tabPageDownload";
			this.tabPageDownload.Size = new System.Drawing.Size(419, 259);
			this.tabPageDownload.TabIndex = 6;
			this.tabPageDownload.Text = "図書の取り出し";
			this.tabPageDownload.UseVisualStyleBackColor = true;
			// 
			// exportBooksSupplementaryExplanation
			// 
			this.exportBooksSupplementaryExplanation.Location = new System.Drawing.Point(13, 212);
			this.exportBooksSupplementaryExplanation.Name = "exportBooksSupplementaryExplanation";
			this.exportBooksSupplementaryExplanation.Size = new System.Drawing.Size(390, 24);
			this.exportBooksSupplementaryExplanation.TabIndex = 4;
			this.exportBooksSupplementaryExplanation.Text = "※全てのチェックボックスにチェックがない場合は、レイヤー分けは行わずにメインシート\r\nの加筆を" +
                "PDFに出力する。\r\n";
			// 
			// exportBooksExplanation
			// 
			this.exportBooksExplanation.AutoSize = true;
			this.exportBooksExplanation.Location = new System.Drawing.Point(14, 63);
			this.exportBooksExplanation.Name = "exportBooksExplanation";
			this.exportBooksExplanation.Size = new System.Drawing.Size(278, 12);
			this.exportBooksExplanation.TabIndex = 3;
			this.exportBooksExplanation.Text = "選択したシートの加筆をレイヤー分けしてPDFに出力する。";
			// 
			// exportBooksTargetObject
			// 
			this.exportBooksTargetObject.AutoSize = true;
			this.exportBooksTargetObject.Location = new System.Drawing.Point(14, 16);
			this.exportBooksTargetObject.Name = "exportBooksTargetObject";
			this.exportBooksTargetObject.Size = new System.Drawing.Size(233, 36);
			this.exportBooksTargetObject.TabIndex = 2;
			this.exportBooksTargetObject.Text = " 対象となる機能は下記となる。\r\n" +
    "  -メイン画面の「サーバから取出し」\r\n" +
    "  -プロジェクト管理画面の「データ一括取り出し」\r\n";
			// 
			// checkBoxLayering
			// 
			this.checkBoxLayering.AutoSize = true;
			this.checkBoxLayering.BackColor = System.Drawing.Color.White;
			this.checkBoxLayering.Location = new System.Drawing.Point(15, 88);
			this.checkBoxLayering.Name = "checkBoxLayering";
			this.checkBoxLayering.Size = new System.Drawing.Size(83, 16);
			this.checkBoxLayering.TabIndex = 1;
			this.checkBoxLayering.Text = "レイヤ化する";
			this.checkBoxLayering.UseVisualStyleBackColor = false;
			this.checkBoxLayering.CheckedChanged += new System.EventHandler(this.checkBoxLayering_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxPersonalSheet);
			this.groupBox2.Controls.Add(this.checkBoxSharedSheet);
			this.groupBox2.Controls.Add(this.checkBoxMainSheet);
			this.groupBox2.Location = new System.Drawing.Point(22, 88);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(365, 107);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			// 
			// checkBoxPersonalSheet
			// 
			this.checkBoxPersonalSheet.AutoSize = true;
			this.checkBoxPersonalSheet.Location = new System.Drawing.Point(18, 76);
			this.checkBoxPersonalSheet.Name = "checkBoxPersonalSheet";
			this.checkBoxPersonalSheet.Size = new System.Drawing.Size(76, 16);
			this.checkBoxPersonalSheet.TabIndex = 2;
			this.checkBoxPersonalSheet.Text = "個人シート";
			this.checkBoxPersonalSheet.UseVisualStyleBackColor = true;
			this.checkBoxPersonalSheet.CheckedChanged += new System.EventHandler(this.checkBoxPersonalSheet_CheckedChanged);
			// 
			// checkBoxSharedSheet
			// 
			this.checkBoxSharedSheet.AutoSize = true;
			this.checkBoxSharedSheet.Location = new System.Drawing.Point(18, 51);
			this.checkBoxSharedSheet.Name = "checkBoxSharedSheet";
			this.checkBoxSharedSheet.Size = new System.Drawing.Size(76, 16);
			this.checkBoxSharedSheet.TabIndex = 1;
			this.checkBoxSharedSheet.Text = "共有シート";
			this.checkBoxSharedSheet.UseVisualStyleBackColor = true;
			this.checkBoxSharedSheet.CheckedChanged += new System.EventHandler(this.checkBoxSharedSheet_CheckedChanged);
			// 
			// checkBoxMainSheet
			// 
			this.checkBoxMainSheet.AutoSize = true;
			this.checkBoxMainSheet.Location = new System.Drawing.Point(18, 27);
			this.checkBoxMainSheet.Name = "checkBoxMainSheet";
			this.checkBoxMainSheet.Size = new System.Drawing.Size(124, 16);
			this.checkBoxMainSheet.TabIndex = 0;
			this.checkBoxMainSheet.Text = "メインシートの記入者";
			this.checkBoxMainSheet.UseVisualStyleBackColor = true;
			this.checkBoxMainSheet.CheckedChanged += new System.EventHandler(this.checkBoxMainSheet_CheckedChanged);
			// 
			// tabPageMailSettings
			// 
			this.tabPageMailSettings.Controls.Add(this.checkSendMail);
			this.tabPageMailSettings.Controls.Add(this.groupBoxDocRegistMailText);
			this.tabPageMailSettings.Location = new System.Drawing.Point(4, 58);
			this.tabPageMailSettings.Name = "tabPageMailSettings";
			this.tabPageMailSettings.Size = new System.Drawing.Size(419, 259);
			this.tabPageMailSettings.TabIndex = 8;
			this.tabPageMailSettings.Text = "メール設定";
			this.tabPageMailSettings.UseVisualStyleBackColor = true;
			// 
			// checkSendMail
			// 
			this.checkSendMail.AutoSize = true;
			this.checkSendMail.Location = new System.Drawing.Point(8, 12);
			this.checkSendMail.Name = "checkSendMail";
			this.checkSendMail.Size = new System.Drawing.Size(247, 16);
			this.checkSendMail.TabIndex = 1;
			this.checkSendMail.Text = "プロジェクト参加時にメンバーへメールを配信する";
			this.checkSendMail.UseVisualStyleBackColor = true;
			this.checkSendMail.CheckedChanged += new System.EventHandler(this.checkSendMail_CheckedChanged);
			// 
			// groupBoxDocRegistMailText
			// 
			this.groupBoxDocRegistMailText.Controls.Add(this.radioButtonDocRegistMailTextFileName);
			this.groupBoxDocRegistMailText.Controls.Add(this.radioButtonDocRegistMailTextFileNum);
			this.groupBoxDocRegistMailText.Location = new System.Drawing.Point(8, 54);
			this.groupBoxDocRegistMailText.Name = "groupBoxDocRegistMailText";
			this.groupBoxDocRegistMailText.Size = new System.Drawing.Size(402, 62);
			this.groupBoxDocRegistMailText.TabIndex = 0;
			this.groupBoxDocRegistMailText.TabStop = false;
			this.groupBoxDocRegistMailText.Text = "ドメインの図書登録メール内容";
			// 
			// radioButtonDocRegistMailTextFileName
			// 
			this.radioButtonDocRegistMailTextFileName.AutoSize = true;
			this.radioButtonDocRegistMailTextFileName.Location = new System.Drawing.Point(12, 40);
			this.radioButtonDocRegistMailTextFileName.Name = "radioButtonDocRegistMailTextFileName";
			this.radioButtonDocRegistMailTextFileName.Size = new System.Drawing.Size(117, 16);
			this.radioButtonDocRegistMailTextFileName.TabIndex = 3;
			this.radioButtonDocRegistMailTextFileName.Text = "登録ファイル名通知";
			this.radioButtonDocRegistMailTextFileName.UseVisualStyleBackColor = true;
			this.radioButtonDocRegistMailTextFileName.CheckedChanged += new System.EventHandler(this.radioButtonDocRegistMailTextFileName_CheckedChanged);
			// 
			// radioButtonDocRegistMailTextFileNum
			// 
			this.radioButtonDocRegistMailTextFileNum.AutoSize = true;
			this.radioButtonDocRegistMailTextFileNum.Checked = true;
			this.radioButtonDocRegistMailTextFileNum.Location = new System.Drawing.Point(12, 18);
			this.radioButtonDocRegistMailTextFileNum.Name = "radioButtonDocRegistMailTextFileNum";
			this.radioButtonDocRegistMailTextFileNum.Size = new System.Drawing.Size(117, 16);
			this.radioButtonDocRegistMailTextFileNum.TabIndex = 2;
			this.radioButtonDocRegistMailTextFileNum.TabStop = true;
			this.radioButtonDocRegistMailTextFileNum.Text = "登録ファイル数通知";
			this.radioButtonDocRegistMailTextFileNum.UseVisualStyleBackColor = true;
			this.radioButtonDocRegistMailTextFileNum.CheckedChanged += new System.EventHandler(this.radioButtonDocRegistMailTextFileNum_CheckedChanged);
			// 
			// tabPageDeliveryFolder
			// 
			this.tabPageDeliveryFolder.Controls.Add(this.buttonDeliveryFolderRegistFileSettings);
			this.tabPageDeliveryFolder.Controls.Add(this.checkBoxDeliveryFolderUse);
			this.tabPageDeliveryFolder.Location = new System.Drawing.Point(4, 58);
			this.tabPageDeliveryFolder.Name = "tabPageDeliveryFolder";
			this.tabPageDeliveryFolder.Size = new System.Drawing.Size(419, 259);
			this.tabPageDeliveryFolder.TabIndex = 9;
			this.tabPageDeliveryFolder.Text = "データ保管フォルダー設定";
			this.tabPageDeliveryFolder.UseVisualStyleBackColor = true;
			// 
			// buttonDeliveryFolderRegistFileSettings
			// 
			this.buttonDeliveryFolderRegistFileSettings.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonDeliveryFolderRegistFileSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDeliveryFolderRegistFileSettings.Location = new System.Drawing.Point(8, 43);
			this.buttonDeliveryFolderRegistFileSettings.Name = "buttonDeliveryFolderRegistFileSettings";
			this.buttonDeliveryFolderRegistFileSettings.Size = new System.Drawing.Size(222, 23);
			this.buttonDeliveryFolderRegistFileSettings.TabIndex = 35;
			this.buttonDeliveryFolderRegistFileSettings.Text = "ブラックリスト設定";
			this.buttonDeliveryFolderRegistFileSettings.UseVisualStyleBackColor = false;
			this.buttonDeliveryFolderRegistFileSettings.Click += new System.EventHandler(this.buttonDeliveryFolderRegistFileSettings_Click);
			// 
			// checkBoxDeliveryFolderUse
			// 
			this.checkBoxDeliveryFolderUse.AutoSize = true;
			this.checkBoxDeliveryFolderUse.Location = new System.Drawing.Point(8, 12);
			this.checkBoxDeliveryFolderUse.Name = "checkBoxDeliveryFolderUse";
			this.checkBoxDeliveryFolderUse.Size = new System.Drawing.Size(173, 16);
			this.checkBoxDeliveryFolderUse.TabIndex = 0;
			this.checkBoxDeliveryFolderUse.Text = "データ保管フォルダーを使用する";
			this.checkBoxDeliveryFolderUse.UseVisualStyleBackColor = true;
			this.checkBoxDeliveryFolderUse.CheckedChanged += new System.EventHandler(this.checkBoxDeliveryFolderUse_CheckedChanged);
			// 
			// tabPageSphereImage
			// 
			this.tabPageSphereImage.Controls.Add(this.labelSphereImageLimit);
			this.tabPageSphereImage.Controls.Add(this.labelSphereImageString);
			this.tabPageSphereImage.Controls.Add(this.textBoxSphereImageString);
			this.tabPageSphereImage.Controls.Add(this.checkBoxSphereImageEnable);
			this.tabPageSphereImage.Controls.Add(this.labelSphereImageSample);
			this.tabPageSphereImage.Location = new System.Drawing.Point(4, 58);
			this.tabPageSphereImage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabPageSphereImage.Name = "tabPageSphereImage";
			this.tabPageSphereImage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabPageSphereImage.Size = new System.Drawing.Size(419, 259);
			this.tabPageSphereImage.TabIndex = 10;
			this.tabPageSphereImage.Text = "全天球画像設定";
			this.tabPageSphereImage.UseVisualStyleBackColor = true;
			// 
			// labelSphereImageLimit
			// 
			this.labelSphereImageLimit.Location = new System.Drawing.Point(262, 76);
			this.labelSphereImageLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelSphereImageLimit.Name = "labelSphereImageLimit";
			this.labelSphereImageLimit.Size = new System.Drawing.Size(145, 19);
			this.labelSphereImageLimit.TabIndex = 29;
			this.labelSphereImageLimit.Text = "文字数20文字以内";
			this.labelSphereImageLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSphereImageString
			// 
			this.labelSphereImageString.Location = new System.Drawing.Point(8, 76);
			this.labelSphereImageString.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelSphereImageString.Name = "labelSphereImageString";
			this.labelSphereImageString.Size = new System.Drawing.Size(101, 19);
			this.labelSphereImageString.TabIndex = 28;
			this.labelSphereImageString.Text = "追加する文字列：";
			this.labelSphereImageString.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxSphereImageString
			// 
			this.textBoxSphereImageString.Location = new System.Drawing.Point(111, 73);
			this.textBoxSphereImageString.Margin = new System.Windows.Forms.Padding(4);
			this.textBoxSphereImageString.MaxLength = 20;
			this.textBoxSphereImageString.Name = "textBoxSphereImageString";
			this.textBoxSphereImageString.Size = new System.Drawing.Size(144, 19);
			this.textBoxSphereImageString.TabIndex = 27;
			this.textBoxSphereImageString.TextChanged += new System.EventHandler(this.textBoxSphereImageString_TextChanged);
			// 
			// checkBoxSphereImageEnable
			// 
			this.checkBoxSphereImageEnable.AutoSize = true;
			this.checkBoxSphereImageEnable.Checked = true;
			this.checkBoxSphereImageEnable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSphereImageEnable.Location = new System.Drawing.Point(16, 19);
			this.checkBoxSphereImageEnable.Margin = new System.Windows.Forms.Padding(4);
			this.checkBoxSphereImageEnable.Name = "checkBoxSphereImageEnable";
			this.checkBoxSphereImageEnable.Size = new System.Drawing.Size(375, 16);
			this.checkBoxSphereImageEnable.TabIndex = 26;
			this.checkBoxSphereImageEnable.Text = "全天球画像を取り出す時に、ファイル名の末尾に特定の文字列を追加する";
			this.checkBoxSphereImageEnable.UseVisualStyleBackColor = true;
			this.checkBoxSphereImageEnable.CheckedChanged += new System.EventHandler(this.checkBoxSphereImageEnable_CheckedChanged);
			// 
			// labelSphereImageSample
			// 
			this.labelSphereImageSample.Location = new System.Drawing.Point(15, 44);
			this.labelSphereImageSample.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelSphereImageSample.Name = "labelSphereImageSample";
			this.labelSphereImageSample.Size = new System.Drawing.Size(397, 19);
			this.labelSphereImageSample.TabIndex = 14;
			this.labelSphereImageSample.Text = "例） Sample.jpg → Sample全天球.jpg";
			this.labelSphereImageSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.行の削除ToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(137, 26);
			// 
			// 行の削除ToolStripMenuItem
			// 
			this.行の削除ToolStripMenuItem.Name = "行の削除ToolStripMenuItem";
			this.行の削除ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
			this.行の削除ToolStripMenuItem.Text = "行の削除(&D)";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(345, 340);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(76, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Enabled = false;
			this.buttonOk.Location = new System.Drawing.Point(263, 340);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(76, 24);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "保存";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// EnvSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(434, 371);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnvSetting";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "環境設定";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnvSetting_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EnvSetting_FormClosed);
			this.Load += new System.EventHandler(this.EnvSetting_Load);
			this.Shown += new System.EventHandler(this.EnvSetting_Shown);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBoxPdfRegistrationMode.ResumeLayout(false);
			this.groupBoxPdfRegistrationMode.PerformLayout();
			this.tabPageNameReplace.ResumeLayout(false);
			this.tabPageNameReplace.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPagePhotoReport.ResumeLayout(false);
			this.panelPhotoAlbumBook.ResumeLayout(false);
			this.panelPhotoAlbumBook.PerformLayout();
			this.groupBoxFormBook.ResumeLayout(false);
			this.groupBoxFormBook.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportPictureBoxBook)).EndInit();
			this.panelPhotoAlbumSheet.ResumeLayout(false);
			this.panelPhotoAlbumSheet.PerformLayout();
			this.groupBoxForm.ResumeLayout(false);
			this.groupBoxForm.PerformLayout();
			this.panelNotesPhotoAlbum.ResumeLayout(false);
			this.panelNotesPhotoAlbum.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportPictureBox)).EndInit();
			this.tabPageReport.ResumeLayout(false);
			this.panelReportBook.ResumeLayout(false);
			this.panelReportBook.PerformLayout();
			this.groupBoxFormReportBook.ResumeLayout(false);
			this.groupBoxFormReportBook.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReportBook)).EndInit();
			this.panelReportSheet.ResumeLayout(false);
			this.panelReportSheet.PerformLayout();
			this.panelNotesReport.ResumeLayout(false);
			this.panelNotesReport.PerformLayout();
			this.groupBoxFormReport.ResumeLayout(false);
			this.groupBoxFormReport.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReport)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.gbDateTime.ResumeLayout(false);
			this.gbDateTime.PerformLayout();
			this.gbMaxPixel.ResumeLayout(false);
			this.gbMaxPixel.PerformLayout();
			this.gbQuality.ResumeLayout(false);
			this.gbQuality.PerformLayout();
			this.tabPageDwgLog.ResumeLayout(false);
			this.tabPageDwgLog.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarUpload)).EndInit();
			this.tabPageDownload.ResumeLayout(false);
			this.tabPageDownload.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabPageMailSettings.ResumeLayout(false);
			this.tabPageMailSettings.PerformLayout();
			this.groupBoxDocRegistMailText.ResumeLayout(false);
			this.groupBoxDocRegistMailText.PerformLayout();
			this.tabPageDeliveryFolder.ResumeLayout(false);
			this.tabPageDeliveryFolder.PerformLayout();
			this.tabPageSphereImage.ResumeLayout(false);
			this.tabPageSphereImage.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        #endregion
        #endregion


        #endregion

	}
}
