namespace DalroVik
{
    partial class ucEditProject
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabelProject1 = new System.Windows.Forms.LinkLabel();
            this.linkLabelFolder = new System.Windows.Forms.LinkLabel();
            this.linkLabelDeliveryFolder = new System.Windows.Forms.LinkLabel();
            this.linkLabelEditProject = new System.Windows.Forms.LinkLabel();
            this.labelTakeOutTitle = new System.Windows.Forms.Label();
            this.linkLabelTakeout = new System.Windows.Forms.LinkLabel();
            this.linkLabelTakeoutContinue = new System.Windows.Forms.LinkLabel();
            this.labelUnLockingTitle = new System.Windows.Forms.Label();
            this.linkLabelTakingRelease = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxProject = new System.Windows.Forms.GroupBox();
            this.labelPrjIdTitle = new System.Windows.Forms.Label();
            this.labelPrjIdValue = new System.Windows.Forms.Label();
            this.labelPrjNameTitle = new System.Windows.Forms.Label();
            this.labelPrjNameValue = new System.Windows.Forms.Label();
            this.textBoxPrjNameEdit = new System.Windows.Forms.TextBox();
            this.labelPrjKanaTitle = new System.Windows.Forms.Label();
            this.labelPrjKanaValue = new System.Windows.Forms.Label();
            this.textBoxPrjKanaEdit = new System.Windows.Forms.TextBox();
            this.labelMemberCntTitle = new System.Windows.Forms.Label();
            this.labelMemberCntValue = new System.Windows.Forms.Label();
            this.labelMaxUserNumberTitle = new System.Windows.Forms.Label();
            this.labelMaxUserNumberValue = new System.Windows.Forms.Label();
            this.labelNowStrageTitle = new System.Windows.Forms.Label();
            this.labelNowStrageValue = new System.Windows.Forms.Label();
            this.labelMaxStorageMTitle = new System.Windows.Forms.Label();
            this.labelMaxStorageMValue = new System.Windows.Forms.Label();
            this.labelDeliveryFolderUse = new System.Windows.Forms.Label();
            this.labelDeliveryFolderUseValue = new System.Windows.Forms.Label();
            this.labelDeliveryFolderMaxTitle = new System.Windows.Forms.Label();
            this.labelNowStrageValueDeliveryFolder = new System.Windows.Forms.Label();
            this.panelEdit = new System.Windows.Forms.Panel();
            this.checkBoxMaxUserNumber = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxUserNumber = new System.Windows.Forms.NumericUpDown();
            this.labelLimitUserNumber = new System.Windows.Forms.Label();
            this.checkBoxMaxStrageM = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxStrageM = new System.Windows.Forms.NumericUpDown();
            this.labelLimitStrageM = new System.Windows.Forms.Label();
            this.checkBoxDeliveryFolderUse = new System.Windows.Forms.CheckBox();
            this.checkBoxMaxStrageMDeliveryFolder = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxStrageMDeliveryFolder = new System.Windows.Forms.NumericUpDown();
            this.labelDeliveryFolderMaxStrageM = new System.Windows.Forms.Label();
            this.numericUpDownMaxStrageMDeliveryFolderPercent = new System.Windows.Forms.NumericUpDown();
            this.labelPercent = new System.Windows.Forms.Label();
            this.trackBarDeliveryFolderMaxStrageM = new System.Windows.Forms.TrackBar();
            this.labelWarning = new System.Windows.Forms.Label();
            this.buttonPrjEdit = new System.Windows.Forms.Button();
            this.groupBoxAddFolder = new System.Windows.Forms.GroupBox();
            this.labelFolderNameTitle = new System.Windows.Forms.Label();
            this.textBoxFolderName = new System.Windows.Forms.TextBox();
            this.labelFolderKanaTitle = new System.Windows.Forms.Label();
            this.textBoxFolderKana = new System.Windows.Forms.TextBox();
            this.labelFolderDescTitle = new System.Windows.Forms.Label();
            this.textBoxFolderDesc = new System.Windows.Forms.TextBox();
            this.buttonAddFolder = new System.Windows.Forms.Button();
            this.groupBoxAddDeliveryFolder = new System.Windows.Forms.GroupBox();
            this.labelDeliveryFolderNameTitle = new System.Windows.Forms.Label();
            this.textBoxDeliveryFolderName = new System.Windows.Forms.TextBox();
            this.buttonAddDeliveryFolder = new System.Windows.Forms.Button();
            this.groupBoxProject.SuspendLayout();
            this.panelEdit.SuspendLayout();
            this.groupBoxAddFolder.SuspendLayout();
            this.groupBoxAddDeliveryFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxUserNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolderPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDeliveryFolderMaxStrageM)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "プロジェクトの操作";
            // 
            // linkLabelProject1
            // 
            this.linkLabelProject1.AutoSize = true;
            this.linkLabelProject1.Location = new System.Drawing.Point(24, 34);
            this.linkLabelProject1.Name = "linkLabelProject1";
            this.linkLabelProject1.Size = new System.Drawing.Size(108, 12);
            this.linkLabelProject1.TabIndex = 0;
            this.linkLabelProject1.TabStop = true;
            this.linkLabelProject1.Text = "メンバーを設定する";
            // 
            // linkLabelFolder
            // 
            this.linkLabelFolder.AutoSize = true;
            this.linkLabelFolder.Location = new System.Drawing.Point(24, 56);
            this.linkLabelFolder.Name = "linkLabelFolder";
            this.linkLabelFolder.Size = new System.Drawing.Size(108, 12);
            this.linkLabelFolder.TabIndex = 0;
            this.linkLabelFolder.TabStop = true;
            this.linkLabelFolder.Text = "フォルダを追加する";
            // 
            // linkLabelDeliveryFolder
            // 
            this.linkLabelDeliveryFolder.AutoSize = true;
            this.linkLabelDeliveryFolder.Location = new System.Drawing.Point(24, 78);
            this.linkLabelDeliveryFolder.Name = "linkLabelDeliveryFolder";
            this.linkLabelDeliveryFolder.Size = new System.Drawing.Size(192, 12);
            this.linkLabelDeliveryFolder.TabIndex = 0;
            this.linkLabelDeliveryFolder.TabStop = true;
            this.linkLabelDeliveryFolder.Text = "保存データ削減フォルダを追加する";
            // 
            // linkLabelEditProject
            // 
            this.linkLabelEditProject.AutoSize = true;
            this.linkLabelEditProject.Location = new System.Drawing.Point(24, 100);
            this.linkLabelEditProject.Name = "linkLabelEditProject";
            this.linkLabelEditProject.Size = new System.Drawing.Size(156, 12);
            this.linkLabelEditProject.TabIndex = 0;
            this.linkLabelEditProject.TabStop = true;
            this.linkLabelEditProject.Text = "プロジェクト情報を変更する";
            // 
            // labelTakeOutTitle
            // 
            this.labelTakeOutTitle.AutoSize = true;
            this.labelTakeOutTitle.Location = new System.Drawing.Point(12, 140);
            this.labelTakeOutTitle.Name = "labelTakeOutTitle";
            this.labelTakeOutTitle.Size = new System.Drawing.Size(84, 12);
            this.labelTakeOutTitle.TabIndex = 0;
            this.labelTakeOutTitle.Text = "データ持ち出し";
            // 
            // linkLabelTakeout
            // 
            this.linkLabelTakeout.AutoSize = true;
            this.linkLabelTakeout.Location = new System.Drawing.Point(24, 162);
            this.linkLabelTakeout.Name = "linkLabelTakeout";
            this.linkLabelTakeout.Size = new System.Drawing.Size(96, 12);
            this.linkLabelTakeout.TabIndex = 0;
            this.linkLabelTakeout.TabStop = true;
            this.linkLabelTakeout.Text = "データを持ち出す";
            // 
            // linkLabelTakeoutContinue
            // 
            this.linkLabelTakeoutContinue.AutoSize = true;
            this.linkLabelTakeoutContinue.Location = new System.Drawing.Point(24, 184);
            this.linkLabelTakeoutContinue.Name = "linkLabelTakeoutContinue";
            this.linkLabelTakeoutContinue.Size = new System.Drawing.Size(108, 12);
            this.linkLabelTakeoutContinue.TabIndex = 0;
            this.linkLabelTakeoutContinue.TabStop = true;
            this.linkLabelTakeoutContinue.Text = "持ち出しを再開する";
            // 
            // labelUnLockingTitle
            // 
            this.labelUnLockingTitle.AutoSize = true;
            this.labelUnLockingTitle.Location = new System.Drawing.Point(12, 214);
            this.labelUnLockingTitle.Name = "labelUnLockingTitle";
            this.labelUnLockingTitle.Size = new System.Drawing.Size(108, 12);
            this.labelUnLockingTitle.TabIndex = 0;
            this.labelUnLockingTitle.Text = "持ち出しロック解除";
            // 
            // linkLabelTakingRelease
            // 
            this.linkLabelTakingRelease.AutoSize = true;
            this.linkLabelTakingRelease.Location = new System.Drawing.Point(24, 236);
            this.linkLabelTakingRelease.Name = "linkLabelTakingRelease";
            this.linkLabelTakingRelease.Size = new System.Drawing.Size(96, 12);
            this.linkLabelTakingRelease.TabIndex = 0;
            this.linkLabelTakingRelease.TabStop = true;
            this.linkLabelTakingRelease.Text = "ロックを解除する";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(230, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "プロジェクト情報";
            // 
            // groupBoxProject
            // 
            this.groupBoxProject.Location = new System.Drawing.Point(230, 30);
            this.groupBoxProject.Name = "groupBoxProject";
            this.groupBoxProject.Size = new System.Drawing.Size(330, 400);
            this.groupBoxProject.TabIndex = 0;
            this.groupBoxProject.TabStop = false;
            this.groupBoxProject.Text = "";
            this.groupBoxProject.Controls.Add(this.panelEdit);
            this.groupBoxProject.Controls.Add(this.labelNowStrageValueDeliveryFolder);
            this.groupBoxProject.Controls.Add(this.labelDeliveryFolderMaxTitle);
            this.groupBoxProject.Controls.Add(this.labelDeliveryFolderUseValue);
            this.groupBoxProject.Controls.Add(this.labelDeliveryFolderUse);
            this.groupBoxProject.Controls.Add(this.labelMaxStorageMValue);
            this.groupBoxProject.Controls.Add(this.labelMaxStorageMTitle);
            this.groupBoxProject.Controls.Add(this.labelNowStrageValue);
            this.groupBoxProject.Controls.Add(this.labelNowStrageTitle);
            this.groupBoxProject.Controls.Add(this.labelMaxUserNumberValue);
            this.groupBoxProject.Controls.Add(this.labelMaxUserNumberTitle);
            this.groupBoxProject.Controls.Add(this.labelMemberCntValue);
            this.groupBoxProject.Controls.Add(this.labelMemberCntTitle);
            this.groupBoxProject.Controls.Add(this.textBoxPrjKanaEdit);
            this.groupBoxProject.Controls.Add(this.labelPrjKanaValue);
            this.groupBoxProject.Controls.Add(this.labelPrjKanaTitle);
            this.groupBoxProject.Controls.Add(this.textBoxPrjNameEdit);
            this.groupBoxProject.Controls.Add(this.labelPrjNameValue);
            this.groupBoxProject.Controls.Add(this.labelPrjNameTitle);
            this.groupBoxProject.Controls.Add(this.labelPrjIdValue);
            this.groupBoxProject.Controls.Add(this.labelPrjIdTitle);
            // 
            // labelPrjIdTitle
            // 
            this.labelPrjIdTitle.AutoSize = true;
            this.labelPrjIdTitle.Location = new System.Drawing.Point(12, 22);
            this.labelPrjIdTitle.Name = "labelPrjIdTitle";
            this.labelPrjIdTitle.Size = new System.Drawing.Size(96, 12);
            this.labelPrjIdTitle.TabIndex = 0;
            this.labelPrjIdTitle.Text = "プロジェクトID";
            // 
            // labelPrjIdValue
            // 
            this.labelPrjIdValue.AutoSize = true;
            this.labelPrjIdValue.Location = new System.Drawing.Point(140, 22);
            this.labelPrjIdValue.Name = "labelPrjIdValue";
            this.labelPrjIdValue.Size = new System.Drawing.Size(12, 12);
            this.labelPrjIdValue.TabIndex = 0;
            this.labelPrjIdValue.Text = "-";
            // 
            // labelPrjNameTitle
            // 
            this.labelPrjNameTitle.AutoSize = true;
            this.labelPrjNameTitle.Location = new System.Drawing.Point(12, 44);
            this.labelPrjNameTitle.Name = "labelPrjNameTitle";
            this.labelPrjNameTitle.Size = new System.Drawing.Size(84, 12);
            this.labelPrjNameTitle.TabIndex = 0;
            this.labelPrjNameTitle.Text = "プロジェクト名";
            // 
            // labelPrjNameValue
            // 
            this.labelPrjNameValue.AutoSize = true;
            this.labelPrjNameValue.Location = new System.Drawing.Point(140, 44);
            this.labelPrjNameValue.Name = "labelPrjNameValue";
            this.labelPrjNameValue.Size = new System.Drawing.Size(12, 12);
            this.labelPrjNameValue.TabIndex = 0;
            this.labelPrjNameValue.Text = "-";
            // 
            // textBoxPrjNameEdit
            // 
            this.textBoxPrjNameEdit.Location = new System.Drawing.Point(140, 41);
            this.textBoxPrjNameEdit.Name = "textBoxPrjNameEdit";
            this.textBoxPrjNameEdit.Size = new System.Drawing.Size(180, 19);
            this.textBoxPrjNameEdit.TabIndex = 0;
            this.textBoxPrjNameEdit.Visible = false;
            // 
            // labelPrjKanaTitle
            // 
            this.labelPrjKanaTitle.AutoSize = true;
            this.labelPrjKanaTitle.Location = new System.Drawing.Point(12, 66);
            this.labelPrjKanaTitle.Name = "labelPrjKanaTitle";
            this.labelPrjKanaTitle.Size = new System.Drawing.Size(48, 12);
            this.labelPrjKanaTitle.TabIndex = 0;
            this.labelPrjKanaTitle.Text = "よみがな";
            // 
            // labelPrjKanaValue
            // 
            this.labelPrjKanaValue.AutoSize = true;
            this.labelPrjKanaValue.Location = new System.Drawing.Point(140, 66);
            this.labelPrjKanaValue.Name = "labelPrjKanaValue";
            this.labelPrjKanaValue.Size = new System.Drawing.Size(12, 12);
            this.labelPrjKanaValue.TabIndex = 0;
            this.labelPrjKanaValue.Text = "-";
            // 
            // textBoxPrjKanaEdit
            // 
            this.textBoxPrjKanaEdit.Location = new System.Drawing.Point(140, 63);
            this.textBoxPrjKanaEdit.Name = "textBoxPrjKanaEdit";
            this.textBoxPrjKanaEdit.Size = new System.Drawing.Size(180, 19);
            this.textBoxPrjKanaEdit.TabIndex = 0;
            this.textBoxPrjKanaEdit.Visible = false;
            // 
            // labelMemberCntTitle
            // 
            this.labelMemberCntTitle.AutoSize = true;
            this.labelMemberCntTitle.Location = new System.Drawing.Point(12, 88);
            this.labelMemberCntTitle.Name = "labelMemberCntTitle";
            this.labelMemberCntTitle.Size = new System.Drawing.Size(60, 12);
            this.labelMemberCntTitle.TabIndex = 0;
            this.labelMemberCntTitle.Text = "メンバー数";
            // 
            // labelMemberCntValue
            // 
            this.labelMemberCntValue.AutoSize = true;
            this.labelMemberCntValue.Location = new System.Drawing.Point(140, 88);
            this.labelMemberCntValue.Name = "labelMemberCntValue";
            this.labelMemberCntValue.Size = new System.Drawing.Size(12, 12);
            this.labelMemberCntValue.TabIndex = 0;
            this.labelMemberCntValue.Text = "-";
            // 
            // labelMaxUserNumberTitle
            // 
            this.labelMaxUserNumberTitle.AutoSize = true;
            this.labelMaxUserNumberTitle.Location = new System.Drawing.Point(12, 110);
            this.labelMaxUserNumberTitle.Name = "labelMaxUserNumberTitle";
            this.labelMaxUserNumberTitle.Size = new System.Drawing.Size(48, 12);
            this.labelMaxUserNumberTitle.TabIndex = 0;
            this.labelMaxUserNumberTitle.Text = "人数上限";
            // 
            // labelMaxUserNumberValue
            // 
            this.labelMaxUserNumberValue.AutoSize = true;
            this.labelMaxUserNumberValue.Location = new System.Drawing.Point(140, 110);
            this.labelMaxUserNumberValue.Name = "labelMaxUserNumberValue";
            this.labelMaxUserNumberValue.Size = new System.Drawing.Size(12, 12);
            this.labelMaxUserNumberValue.TabIndex = 0;
            this.labelMaxUserNumberValue.Text = "-";
            // 
            // labelNowStrageTitle
            // 
            this.labelNowStrageTitle.AutoSize = true;
            this.labelNowStrageTitle.Location = new System.Drawing.Point(12, 132);
            this.labelNowStrageTitle.Name = "labelNowStrageTitle";
            this.labelNowStrageTitle.Size = new System.Drawing.Size(48, 12);
            this.labelNowStrageTitle.TabIndex = 0;
            this.labelNowStrageTitle.Text = "使用容量";
            // 
            // labelNowStrageValue
            // 
            this.labelNowStrageValue.AutoSize = true;
            this.labelNowStrageValue.Location = new System.Drawing.Point(140, 132);
            this.labelNowStrageValue.Name = "labelNowStrageValue";
            this.labelNowStrageValue.Size = new System.Drawing.Size(12, 12);
            this.labelNowStrageValue.TabIndex = 0;
            this.labelNowStrageValue.Text = "-";
            // 
            // labelMaxStorageMTitle
            // 
            this.labelMaxStorageMTitle.AutoSize = true;
            this.labelMaxStorageMTitle.Location = new System.Drawing.Point(12, 154);
            this.labelMaxStorageMTitle.Name = "labelMaxStorageMTitle";
            this.labelMaxStorageMTitle.Size = new System.Drawing.Size(48, 12);
            this.labelMaxStorageMTitle.TabIndex = 0;
            this.labelMaxStorageMTitle.Text = "容量上限";
            // 
            // labelMaxStorageMValue
            // 
            this.labelMaxStorageMValue.AutoSize = true;
            this.labelMaxStorageMValue.Location = new System.Drawing.Point(140, 154);
            this.labelMaxStorageMValue.Name = "labelMaxStorageMValue";
            this.labelMaxStorageMValue.Size = new System.Drawing.Size(12, 12);
            this.labelMaxStorageMValue.TabIndex = 0;
            this.labelMaxStorageMValue.Text = "-";
            // 
            // labelDeliveryFolderUse
            // 
            this.labelDeliveryFolderUse.AutoSize = true;
            this.labelDeliveryFolderUse.Location = new System.Drawing.Point(12, 176);
            this.labelDeliveryFolderUse.Name = "labelDeliveryFolderUse";
            this.labelDeliveryFolderUse.Size = new System.Drawing.Size(132, 12);
            this.labelDeliveryFolderUse.TabIndex = 0;
            this.labelDeliveryFolderUse.Text = "保存データ削減フォルダ";
            // 
            // labelDeliveryFolderUseValue
            // 
            this.labelDeliveryFolderUseValue.AutoSize = true;
            this.labelDeliveryFolderUseValue.Location = new System.Drawing.Point(140, 176);
            this.labelDeliveryFolderUseValue.Name = "labelDeliveryFolderUseValue";
            this.labelDeliveryFolderUseValue.Size = new System.Drawing.Size(12, 12);
            this.labelDeliveryFolderUseValue.TabIndex = 0;
            this.labelDeliveryFolderUseValue.Text = "-";
            // 
            // labelDeliveryFolderMaxTitle
            // 
            this.labelDeliveryFolderMaxTitle.AutoSize = true;
            this.labelDeliveryFolderMaxTitle.Location = new System.Drawing.Point(12, 198);
            this.labelDeliveryFolderMaxTitle.Name = "labelDeliveryFolderMaxTitle";
            this.labelDeliveryFolderMaxTitle.Size = new System.Drawing.Size(120, 12);
            this.labelDeliveryFolderMaxTitle.TabIndex = 0;
            this.labelDeliveryFolderMaxTitle.Text = "削減フォルダ容量上限";
            // 
            // labelNowStrageValueDeliveryFolder
            // 
            this.labelNowStrageValueDeliveryFolder.AutoSize = true;
            this.labelNowStrageValueDeliveryFolder.Location = new System.Drawing.Point(140, 198);
            this.labelNowStrageValueDeliveryFolder.Name = "labelNowStrageValueDeliveryFolder";
            this.labelNowStrageValueDeliveryFolder.Size = new System.Drawing.Size(12, 12);
            this.labelNowStrageValueDeliveryFolder.TabIndex = 0;
            this.labelNowStrageValueDeliveryFolder.Text = "-";
            // 
            // panelEdit
            // 
            this.panelEdit.Location = new System.Drawing.Point(6, 218);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(318, 176);
            this.panelEdit.TabIndex = 0;
            this.panelEdit.Visible = false;
            this.panelEdit.Controls.Add(this.buttonPrjEdit);
            this.panelEdit.Controls.Add(this.labelWarning);
            this.panelEdit.Controls.Add(this.trackBarDeliveryFolderMaxStrageM);
            this.panelEdit.Controls.Add(this.labelPercent);
            this.panelEdit.Controls.Add(this.numericUpDownMaxStrageMDeliveryFolderPercent);
            this.panelEdit.Controls.Add(this.labelDeliveryFolderMaxStrageM);
            this.panelEdit.Controls.Add(this.numericUpDownMaxStrageMDeliveryFolder);
            this.panelEdit.Controls.Add(this.checkBoxMaxStrageMDeliveryFolder);
            this.panelEdit.Controls.Add(this.checkBoxDeliveryFolderUse);
            this.panelEdit.Controls.Add(this.labelLimitStrageM);
            this.panelEdit.Controls.Add(this.numericUpDownMaxStrageM);
            this.panelEdit.Controls.Add(this.checkBoxMaxStrageM);
            this.panelEdit.Controls.Add(this.labelLimitUserNumber);
            this.panelEdit.Controls.Add(this.numericUpDownMaxUserNumber);
            this.panelEdit.Controls.Add(this.checkBoxMaxUserNumber);
            // 
            // checkBoxMaxUserNumber
            // 
            this.checkBoxMaxUserNumber.AutoSize = true;
            this.checkBoxMaxUserNumber.Location = new System.Drawing.Point(6, 4);
            this.checkBoxMaxUserNumber.Name = "checkBoxMaxUserNumber";
            this.checkBoxMaxUserNumber.Size = new System.Drawing.Size(64, 16);
            this.checkBoxMaxUserNumber.TabIndex = 0;
            this.checkBoxMaxUserNumber.Text = "人数上限";
            this.checkBoxMaxUserNumber.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxUserNumber
            // 
            this.numericUpDownMaxUserNumber.Location = new System.Drawing.Point(134, 2);
            this.numericUpDownMaxUserNumber.Name = "numericUpDownMaxUserNumber";
            this.numericUpDownMaxUserNumber.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDownMaxUserNumber.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownMaxUserNumber.Size = new System.Drawing.Size(70, 19);
            this.numericUpDownMaxUserNumber.TabIndex = 0;
            this.numericUpDownMaxUserNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMaxUserNumber.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // labelLimitUserNumber
            // 
            this.labelLimitUserNumber.AutoSize = true;
            this.labelLimitUserNumber.Location = new System.Drawing.Point(208, 6);
            this.labelLimitUserNumber.Name = "labelLimitUserNumber";
            this.labelLimitUserNumber.Size = new System.Drawing.Size(12, 12);
            this.labelLimitUserNumber.TabIndex = 0;
            this.labelLimitUserNumber.Text = "人";
            // 
            // checkBoxMaxStrageM
            // 
            this.checkBoxMaxStrageM.AutoSize = true;
            this.checkBoxMaxStrageM.Location = new System.Drawing.Point(6, 30);
            this.checkBoxMaxStrageM.Name = "checkBoxMaxStrageM";
            this.checkBoxMaxStrageM.Size = new System.Drawing.Size(64, 16);
            this.checkBoxMaxStrageM.TabIndex = 0;
            this.checkBoxMaxStrageM.Text = "容量上限";
            this.checkBoxMaxStrageM.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxStrageM
            // 
            this.numericUpDownMaxStrageM.Location = new System.Drawing.Point(134, 28);
            this.numericUpDownMaxStrageM.Name = "numericUpDownMaxStrageM";
            this.numericUpDownMaxStrageM.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDownMaxStrageM.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownMaxStrageM.Size = new System.Drawing.Size(70, 19);
            this.numericUpDownMaxStrageM.TabIndex = 0;
            this.numericUpDownMaxStrageM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMaxStrageM.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // labelLimitStrageM
            // 
            this.labelLimitStrageM.AutoSize = true;
            this.labelLimitStrageM.Location = new System.Drawing.Point(208, 32);
            this.labelLimitStrageM.Name = "labelLimitStrageM";
            this.labelLimitStrageM.Size = new System.Drawing.Size(24, 12);
            this.labelLimitStrageM.TabIndex = 0;
            this.labelLimitStrageM.Text = "MB";
            // 
            // checkBoxDeliveryFolderUse
            // 
            this.checkBoxDeliveryFolderUse.AutoSize = true;
            this.checkBoxDeliveryFolderUse.Location = new System.Drawing.Point(6, 56);
            this.checkBoxDeliveryFolderUse.Name = "checkBoxDeliveryFolderUse";
            this.checkBoxDeliveryFolderUse.Size = new System.Drawing.Size(208, 16);
            this.checkBoxDeliveryFolderUse.TabIndex = 0;
            this.checkBoxDeliveryFolderUse.Text = "保存データ削減フォルダを使用する";
            this.checkBoxDeliveryFolderUse.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaxStrageMDeliveryFolder
            // 
            this.checkBoxMaxStrageMDeliveryFolder.AutoSize = true;
            this.checkBoxMaxStrageMDeliveryFolder.Location = new System.Drawing.Point(6, 82);
            this.checkBoxMaxStrageMDeliveryFolder.Name = "checkBoxMaxStrageMDeliveryFolder";
            this.checkBoxMaxStrageMDeliveryFolder.Size = new System.Drawing.Size(112, 16);
            this.checkBoxMaxStrageMDeliveryFolder.TabIndex = 0;
            this.checkBoxMaxStrageMDeliveryFolder.Text = "削減フォルダ容量";
            this.checkBoxMaxStrageMDeliveryFolder.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxStrageMDeliveryFolder
            // 
            this.numericUpDownMaxStrageMDeliveryFolder.Location = new System.Drawing.Point(134, 80);
            this.numericUpDownMaxStrageMDeliveryFolder.Name = "numericUpDownMaxStrageMDeliveryFolder";
            this.numericUpDownMaxStrageMDeliveryFolder.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDownMaxStrageMDeliveryFolder.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownMaxStrageMDeliveryFolder.Size = new System.Drawing.Size(70, 19);
            this.numericUpDownMaxStrageMDeliveryFolder.TabIndex = 0;
            this.numericUpDownMaxStrageMDeliveryFolder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMaxStrageMDeliveryFolder.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // labelDeliveryFolderMaxStrageM
            // 
            this.labelDeliveryFolderMaxStrageM.AutoSize = true;
            this.labelDeliveryFolderMaxStrageM.Location = new System.Drawing.Point(208, 84);
            this.labelDeliveryFolderMaxStrageM.Name = "labelDeliveryFolderMaxStrageM";
            this.labelDeliveryFolderMaxStrageM.Size = new System.Drawing.Size(24, 12);
            this.labelDeliveryFolderMaxStrageM.TabIndex = 0;
            this.labelDeliveryFolderMaxStrageM.Text = "MB";
            // 
            // numericUpDownMaxStrageMDeliveryFolderPercent
            // 
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Location = new System.Drawing.Point(134, 106);
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Name = "numericUpDownMaxStrageMDeliveryFolderPercent";
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownMaxStrageMDeliveryFolderPercent.TabIndex = 0;
            this.numericUpDownMaxStrageMDeliveryFolderPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelPercent
            // 
            this.labelPercent.AutoSize = true;
            this.labelPercent.Location = new System.Drawing.Point(186, 110);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(12, 12);
            this.labelPercent.TabIndex = 0;
            this.labelPercent.Text = "%";
            // 
            // trackBarDeliveryFolderMaxStrageM
            // 
            this.trackBarDeliveryFolderMaxStrageM.AutoSize = false;
            this.trackBarDeliveryFolderMaxStrageM.LargeChange = 10;
            this.trackBarDeliveryFolderMaxStrageM.Location = new System.Drawing.Point(204, 104);
            this.trackBarDeliveryFolderMaxStrageM.Name = "trackBarDeliveryFolderMaxStrageM";
            this.trackBarDeliveryFolderMaxStrageM.Maximum = 100;
            this.trackBarDeliveryFolderMaxStrageM.Minimum = 1;
            this.trackBarDeliveryFolderMaxStrageM.Size = new System.Drawing.Size(110, 24);
            this.trackBarDeliveryFolderMaxStrageM.TabIndex = 0;
            this.trackBarDeliveryFolderMaxStrageM.TickFrequency = 10;
            this.trackBarDeliveryFolderMaxStrageM.Value = 10;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(6, 136);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(12, 12);
            this.labelWarning.TabIndex = 0;
            this.labelWarning.Text = "";
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Visible = false;
            // 
            // buttonPrjEdit
            // 
            this.buttonPrjEdit.Location = new System.Drawing.Point(238, 146);
            this.buttonPrjEdit.Name = "buttonPrjEdit";
            this.buttonPrjEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonPrjEdit.TabIndex = 0;
            this.buttonPrjEdit.Text = "変更";
            this.buttonPrjEdit.UseVisualStyleBackColor = true;
            // 
            // groupBoxAddFolder
            // 
            this.groupBoxAddFolder.Location = new System.Drawing.Point(230, 30);
            this.groupBoxAddFolder.Name = "groupBoxAddFolder";
            this.groupBoxAddFolder.Size = new System.Drawing.Size(330, 170);
            this.groupBoxAddFolder.TabIndex = 0;
            this.groupBoxAddFolder.TabStop = false;
            this.groupBoxAddFolder.Text = "フォルダの追加";
            this.groupBoxAddFolder.Visible = false;
            this.groupBoxAddFolder.Controls.Add(this.buttonAddFolder);
            this.groupBoxAddFolder.Controls.Add(this.textBoxFolderDesc);
            this.groupBoxAddFolder.Controls.Add(this.labelFolderDescTitle);
            this.groupBoxAddFolder.Controls.Add(this.textBoxFolderKana);
            this.groupBoxAddFolder.Controls.Add(this.labelFolderKanaTitle);
            this.groupBoxAddFolder.Controls.Add(this.textBoxFolderName);
            this.groupBoxAddFolder.Controls.Add(this.labelFolderNameTitle);
            // 
            // labelFolderNameTitle
            // 
            this.labelFolderNameTitle.AutoSize = true;
            this.labelFolderNameTitle.Location = new System.Drawing.Point(12, 24);
            this.labelFolderNameTitle.Name = "labelFolderNameTitle";
            this.labelFolderNameTitle.Size = new System.Drawing.Size(60, 12);
            this.labelFolderNameTitle.TabIndex = 0;
            this.labelFolderNameTitle.Text = "フォルダ名";
            // 
            // textBoxFolderName
            // 
            this.textBoxFolderName.Location = new System.Drawing.Point(100, 21);
            this.textBoxFolderName.Name = "textBoxFolderName";
            this.textBoxFolderName.Size = new System.Drawing.Size(220, 19);
            this.textBoxFolderName.TabIndex = 0;
            // 
            // labelFolderKanaTitle
            // 
            this.labelFolderKanaTitle.AutoSize = true;
            this.labelFolderKanaTitle.Location = new System.Drawing.Point(12, 50);
            this.labelFolderKanaTitle.Name = "labelFolderKanaTitle";
            this.labelFolderKanaTitle.Size = new System.Drawing.Size(48, 12);
            this.labelFolderKanaTitle.TabIndex = 0;
            this.labelFolderKanaTitle.Text = "よみがな";
            // 
            // textBoxFolderKana
            // 
            this.textBoxFolderKana.Location = new System.Drawing.Point(100, 47);
            this.textBoxFolderKana.Name = "textBoxFolderKana";
            this.textBoxFolderKana.Size = new System.Drawing.Size(220, 19);
            this.textBoxFolderKana.TabIndex = 0;
            // 
            // labelFolderDescTitle
            // 
            this.labelFolderDescTitle.AutoSize = true;
            this.labelFolderDescTitle.Location = new System.Drawing.Point(12, 76);
            this.labelFolderDescTitle.Name = "labelFolderDescTitle";
            this.labelFolderDescTitle.Size = new System.Drawing.Size(24, 12);
            this.labelFolderDescTitle.TabIndex = 0;
            this.labelFolderDescTitle.Text = "概要";
            // 
            // textBoxFolderDesc
            // 
            this.textBoxFolderDesc.Location = new System.Drawing.Point(100, 73);
            this.textBoxFolderDesc.Name = "textBoxFolderDesc";
            this.textBoxFolderDesc.Size = new System.Drawing.Size(220, 56);
            this.textBoxFolderDesc.TabIndex = 0;
            this.textBoxFolderDesc.Multiline = true;
            // 
            // buttonAddFolder
            // 
            this.buttonAddFolder.Location = new System.Drawing.Point(245, 138);
            this.buttonAddFolder.Name = "buttonAddFolder";
            this.buttonAddFolder.Size = new System.Drawing.Size(75, 23);
            this.buttonAddFolder.TabIndex = 0;
            this.buttonAddFolder.Text = "追加";
            this.buttonAddFolder.UseVisualStyleBackColor = true;
            // 
            // groupBoxAddDeliveryFolder
            // 
            this.groupBoxAddDeliveryFolder.Location = new System.Drawing.Point(230, 30);
            this.groupBoxAddDeliveryFolder.Name = "groupBoxAddDeliveryFolder";
            this.groupBoxAddDeliveryFolder.Size = new System.Drawing.Size(330, 100);
            this.groupBoxAddDeliveryFolder.TabIndex = 0;
            this.groupBoxAddDeliveryFolder.TabStop = false;
            this.groupBoxAddDeliveryFolder.Text = "保存データ削減フォルダの追加";
            this.groupBoxAddDeliveryFolder.Visible = false;
            this.groupBoxAddDeliveryFolder.Controls.Add(this.buttonAddDeliveryFolder);
            this.groupBoxAddDeliveryFolder.Controls.Add(this.textBoxDeliveryFolderName);
            this.groupBoxAddDeliveryFolder.Controls.Add(this.labelDeliveryFolderNameTitle);
            // 
            // labelDeliveryFolderNameTitle
            // 
            this.labelDeliveryFolderNameTitle.AutoSize = true;
            this.labelDeliveryFolderNameTitle.Location = new System.Drawing.Point(12, 24);
            this.labelDeliveryFolderNameTitle.Name = "labelDeliveryFolderNameTitle";
            this.labelDeliveryFolderNameTitle.Size = new System.Drawing.Size(60, 12);
            this.labelDeliveryFolderNameTitle.TabIndex = 0;
            this.labelDeliveryFolderNameTitle.Text = "フォルダ名";
            // 
            // textBoxDeliveryFolderName
            // 
            this.textBoxDeliveryFolderName.Location = new System.Drawing.Point(100, 21);
            this.textBoxDeliveryFolderName.Name = "textBoxDeliveryFolderName";
            this.textBoxDeliveryFolderName.Size = new System.Drawing.Size(220, 19);
            this.textBoxDeliveryFolderName.TabIndex = 0;
            // 
            // buttonAddDeliveryFolder
            // 
            this.buttonAddDeliveryFolder.Location = new System.Drawing.Point(245, 66);
            this.buttonAddDeliveryFolder.Name = "buttonAddDeliveryFolder";
            this.buttonAddDeliveryFolder.Size = new System.Drawing.Size(75, 23);
            this.buttonAddDeliveryFolder.TabIndex = 0;
            this.buttonAddDeliveryFolder.Text = "追加";
            this.buttonAddDeliveryFolder.UseVisualStyleBackColor = true;
            // 
            // ucEditProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "ucEditProject";
            this.Size = new System.Drawing.Size(570, 440);
            this.Controls.Add(this.groupBoxAddDeliveryFolder);
            this.Controls.Add(this.groupBoxAddFolder);
            this.Controls.Add(this.groupBoxProject);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.linkLabelTakingRelease);
            this.Controls.Add(this.labelUnLockingTitle);
            this.Controls.Add(this.linkLabelTakeoutContinue);
            this.Controls.Add(this.linkLabelTakeout);
            this.Controls.Add(this.labelTakeOutTitle);
            this.Controls.Add(this.linkLabelEditProject);
            this.Controls.Add(this.linkLabelDeliveryFolder);
            this.Controls.Add(this.linkLabelFolder);
            this.Controls.Add(this.linkLabelProject1);
            this.Controls.Add(this.label2);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxUserNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolderPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDeliveryFolderMaxStrageM)).EndInit();
            this.groupBoxProject.ResumeLayout(false);
            this.groupBoxProject.PerformLayout();
            this.panelEdit.ResumeLayout(false);
            this.panelEdit.PerformLayout();
            this.groupBoxAddFolder.ResumeLayout(false);
            this.groupBoxAddFolder.PerformLayout();
            this.groupBoxAddDeliveryFolder.ResumeLayout(false);
            this.groupBoxAddDeliveryFolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.LinkLabel linkLabelProject1;
        public System.Windows.Forms.LinkLabel linkLabelFolder;
        public System.Windows.Forms.LinkLabel linkLabelDeliveryFolder;
        public System.Windows.Forms.LinkLabel linkLabelEditProject;
        public System.Windows.Forms.Label labelTakeOutTitle;
        public System.Windows.Forms.LinkLabel linkLabelTakeout;
        public System.Windows.Forms.LinkLabel linkLabelTakeoutContinue;
        public System.Windows.Forms.Label labelUnLockingTitle;
        public System.Windows.Forms.LinkLabel linkLabelTakingRelease;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.GroupBox groupBoxProject;
        private System.Windows.Forms.Label labelPrjIdTitle;
        public System.Windows.Forms.Label labelPrjIdValue;
        private System.Windows.Forms.Label labelPrjNameTitle;
        public System.Windows.Forms.Label labelPrjNameValue;
        public System.Windows.Forms.TextBox textBoxPrjNameEdit;
        private System.Windows.Forms.Label labelPrjKanaTitle;
        public System.Windows.Forms.Label labelPrjKanaValue;
        public System.Windows.Forms.TextBox textBoxPrjKanaEdit;
        private System.Windows.Forms.Label labelMemberCntTitle;
        public System.Windows.Forms.Label labelMemberCntValue;
        private System.Windows.Forms.Label labelMaxUserNumberTitle;
        public System.Windows.Forms.Label labelMaxUserNumberValue;
        private System.Windows.Forms.Label labelNowStrageTitle;
        public System.Windows.Forms.Label labelNowStrageValue;
        private System.Windows.Forms.Label labelMaxStorageMTitle;
        public System.Windows.Forms.Label labelMaxStorageMValue;
        public System.Windows.Forms.Label labelDeliveryFolderUse;
        public System.Windows.Forms.Label labelDeliveryFolderUseValue;
        private System.Windows.Forms.Label labelDeliveryFolderMaxTitle;
        public System.Windows.Forms.Label labelNowStrageValueDeliveryFolder;
        private System.Windows.Forms.Panel panelEdit;
        public System.Windows.Forms.CheckBox checkBoxMaxUserNumber;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxUserNumber;
        public System.Windows.Forms.Label labelLimitUserNumber;
        public System.Windows.Forms.CheckBox checkBoxMaxStrageM;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxStrageM;
        public System.Windows.Forms.Label labelLimitStrageM;
        public System.Windows.Forms.CheckBox checkBoxDeliveryFolderUse;
        public System.Windows.Forms.CheckBox checkBoxMaxStrageMDeliveryFolder;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxStrageMDeliveryFolder;
        public System.Windows.Forms.Label labelDeliveryFolderMaxStrageM;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxStrageMDeliveryFolderPercent;
        private System.Windows.Forms.Label labelPercent;
        public System.Windows.Forms.TrackBar trackBarDeliveryFolderMaxStrageM;
        public System.Windows.Forms.Label labelWarning;
        public System.Windows.Forms.Button buttonPrjEdit;
        public System.Windows.Forms.GroupBox groupBoxAddFolder;
        private System.Windows.Forms.Label labelFolderNameTitle;
        public System.Windows.Forms.TextBox textBoxFolderName;
        private System.Windows.Forms.Label labelFolderKanaTitle;
        public System.Windows.Forms.TextBox textBoxFolderKana;
        private System.Windows.Forms.Label labelFolderDescTitle;
        public System.Windows.Forms.TextBox textBoxFolderDesc;
        public System.Windows.Forms.Button buttonAddFolder;
        public System.Windows.Forms.GroupBox groupBoxAddDeliveryFolder;
        private System.Windows.Forms.Label labelDeliveryFolderNameTitle;
        public System.Windows.Forms.TextBox textBoxDeliveryFolderName;
        public System.Windows.Forms.Button buttonAddDeliveryFolder;
    }
}
