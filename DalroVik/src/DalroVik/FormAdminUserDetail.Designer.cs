namespace DalroVik
{
    partial class FormAdminUserDetail
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdminUserDetail));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxDocRegistMailPersonal = new System.Windows.Forms.GroupBox();
            this.radioButtonDocRegistMailPersonalFileName = new System.Windows.Forms.RadioButton();
            this.radioButtonDocRegistMailPersonalFileNum = new System.Windows.Forms.RadioButton();
            this.groupBoxDocRegistMailType = new System.Windows.Forms.GroupBox();
            this.radioButtonDocRegistMailTypePersonal = new System.Windows.Forms.RadioButton();
            this.radioButtonDocRegistMailTypeStanderd = new System.Windows.Forms.RadioButton();
            this.labelDocRegistMail = new System.Windows.Forms.Label();
            this.labelDomainOwnerEditing = new System.Windows.Forms.Label();
            this.checkBoxChangePassword = new System.Windows.Forms.CheckBox();
            this.labelPass2 = new System.Windows.Forms.Label();
            this.labelPass = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.labelPasswordCaption = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxCheckPass = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.checkNewDocRegistMail = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.checkBoxUseLimit = new System.Windows.Forms.CheckBox();
            this.dateTimePickerLimit = new System.Windows.Forms.DateTimePicker();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBoxPersonal = new System.Windows.Forms.GroupBox();
            this.numericUpDownMobile = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPC = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBoxPdfRegistrationMode = new System.Windows.Forms.GroupBox();
            this.radioButtonPersonal = new System.Windows.Forms.RadioButton();
            this.radioButtonStanderd = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.listBoxProject = new System.Windows.Forms.ListBox();
            this.checkedListBoxAuth = new System.Windows.Forms.CheckedListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelPrj = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxKana = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxPost = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.labelId2 = new System.Windows.Forms.Label();
            this.labelId = new System.Windows.Forms.Label();
            this.textBoxID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSection = new System.Windows.Forms.Label();
            this.buttonClearSecureId = new System.Windows.Forms.Button();
            this.labelPassInfo = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBoxDocRegistMailPersonal.SuspendLayout();
            this.groupBoxDocRegistMailType.SuspendLayout();
            this.groupBoxPersonal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPC)).BeginInit();
            this.groupBoxPdfRegistrationMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labelPassInfo);
            this.groupBox1.Controls.Add(this.groupBoxDocRegistMailPersonal);
            this.groupBox1.Controls.Add(this.groupBoxDocRegistMailType);
            this.groupBox1.Controls.Add(this.labelDocRegistMail);
            this.groupBox1.Controls.Add(this.labelDomainOwnerEditing);
            this.groupBox1.Controls.Add(this.checkBoxChangePassword);
            this.groupBox1.Controls.Add(this.labelPass2);
            this.groupBox1.Controls.Add(this.labelPass);
            this.groupBox1.Controls.Add(this.textBoxPass);
            this.groupBox1.Controls.Add(this.labelPasswordCaption);
            this.groupBox1.Controls.Add(this.labelPassword);
            this.groupBox1.Controls.Add(this.textBoxCheckPass);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.checkNewDocRegistMail);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.checkBoxUseLimit);
            this.groupBox1.Controls.Add(this.dateTimePickerLimit);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.groupBoxPersonal);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.groupBoxPdfRegistrationMode);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.listBoxProject);
            this.groupBox1.Controls.Add(this.checkedListBoxAuth);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelPrj);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.textBoxKana);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.textBoxPost);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.textBoxEmail);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.labelId2);
            this.groupBox1.Controls.Add(this.labelId);
            this.groupBox1.Controls.Add(this.textBoxID);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(5, 46);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(695, 594);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // groupBoxDocRegistMailPersonal
            // 
            this.groupBoxDocRegistMailPersonal.Controls.Add(this.radioButtonDocRegistMailPersonalFileName);
            this.groupBoxDocRegistMailPersonal.Controls.Add(this.radioButtonDocRegistMailPersonalFileNum);
            this.groupBoxDocRegistMailPersonal.Enabled = false;
            this.groupBoxDocRegistMailPersonal.Location = new System.Drawing.Point(430, 429);
            this.groupBoxDocRegistMailPersonal.Name = "groupBoxDocRegistMailPersonal";
            this.groupBoxDocRegistMailPersonal.Size = new System.Drawing.Size(247, 76);
            this.groupBoxDocRegistMailPersonal.TabIndex = 77;
            this.groupBoxDocRegistMailPersonal.TabStop = false;
            this.groupBoxDocRegistMailPersonal.Text = "個人設定詳細";
            // 
            // radioButtonDocRegistMailPersonalFileName
            // 
            this.radioButtonDocRegistMailPersonalFileName.AutoSize = true;
            this.radioButtonDocRegistMailPersonalFileName.Location = new System.Drawing.Point(8, 50);
            this.radioButtonDocRegistMailPersonalFileName.Name = "radioButtonDocRegistMailPersonalFileName";
            this.radioButtonDocRegistMailPersonalFileName.Size = new System.Drawing.Size(117, 16);
            this.radioButtonDocRegistMailPersonalFileName.TabIndex = 2;
            this.radioButtonDocRegistMailPersonalFileName.Text = "登録ファイル名通知";
            this.radioButtonDocRegistMailPersonalFileName.UseVisualStyleBackColor = true;
            this.radioButtonDocRegistMailPersonalFileName.CheckedChanged += new System.EventHandler(this.radioButtonDocRegistMailPersonalFileName_CheckedChanged);
            // 
            // radioButtonDocRegistMailPersonalFileNum
            // 
            this.radioButtonDocRegistMailPersonalFileNum.AutoSize = true;
            this.radioButtonDocRegistMailPersonalFileNum.Checked = true;
            this.radioButtonDocRegistMailPersonalFileNum.Location = new System.Drawing.Point(8, 18);
            this.radioButtonDocRegistMailPersonalFileNum.Name = "radioButtonDocRegistMailPersonalFileNum";
            this.radioButtonDocRegistMailPersonalFileNum.Size = new System.Drawing.Size(117, 16);
            this.radioButtonDocRegistMailPersonalFileNum.TabIndex = 1;
            this.radioButtonDocRegistMailPersonalFileNum.TabStop = true;
            this.radioButtonDocRegistMailPersonalFileNum.Text = "登録ファイル数通知";
            this.radioButtonDocRegistMailPersonalFileNum.UseVisualStyleBackColor = true;
            this.radioButtonDocRegistMailPersonalFileNum.CheckedChanged += new System.EventHandler(this.radioButtonDocRegistMailPersonalFileNum_CheckedChanged);
            // 
            // groupBoxDocRegistMailType
            // 
            this.groupBoxDocRegistMailType.Controls.Add(this.radioButtonDocRegistMailTypePersonal);
            this.groupBoxDocRegistMailType.Controls.Add(this.radioButtonDocRegistMailTypeStanderd);
            this.groupBoxDocRegistMailType.Location = new System.Drawing.Point(195, 429);
            this.groupBoxDocRegistMailType.Name = "groupBoxDocRegistMailType";
            this.groupBoxDocRegistMailType.Size = new System.Drawing.Size(226, 76);
            this.groupBoxDocRegistMailType.TabIndex = 75;
            this.groupBoxDocRegistMailType.TabStop = false;
            this.groupBoxDocRegistMailType.Text = "設定タイプ";
            // 
            // radioButtonDocRegistMailTypePersonal
            // 
            this.radioButtonDocRegistMailTypePersonal.AutoSize = true;
            this.radioButtonDocRegistMailTypePersonal.Location = new System.Drawing.Point(12, 50);
            this.radioButtonDocRegistMailTypePersonal.Name = "radioButtonDocRegistMailTypePersonal";
            this.radioButtonDocRegistMailTypePersonal.Size = new System.Drawing.Size(71, 16);
            this.radioButtonDocRegistMailTypePersonal.TabIndex = 1;
            this.radioButtonDocRegistMailTypePersonal.Text = "個人設定";
            this.radioButtonDocRegistMailTypePersonal.UseVisualStyleBackColor = true;
            this.radioButtonDocRegistMailTypePersonal.CheckedChanged += new System.EventHandler(this.radioButtonDocRegistMailTypePersonal_CheckedChanged);
            // 
            // radioButtonDocRegistMailTypeStanderd
            // 
            this.radioButtonDocRegistMailTypeStanderd.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioButtonDocRegistMailTypeStanderd.Checked = true;
            this.radioButtonDocRegistMailTypeStanderd.Location = new System.Drawing.Point(12, 18);
            this.radioButtonDocRegistMailTypeStanderd.Name = "radioButtonDocRegistMailTypeStanderd";
            this.radioButtonDocRegistMailTypeStanderd.Size = new System.Drawing.Size(188, 43);
            this.radioButtonDocRegistMailTypeStanderd.TabIndex = 0;
            this.radioButtonDocRegistMailTypeStanderd.TabStop = true;
            this.radioButtonDocRegistMailTypeStanderd.Text = "ドメイン設定（登録ファイル数通知）";
            this.radioButtonDocRegistMailTypeStanderd.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioButtonDocRegistMailTypeStanderd.UseVisualStyleBackColor = true;
            this.radioButtonDocRegistMailTypeStanderd.CheckedChanged += new System.EventHandler(this.radioButtonDocRegistMailTypeStanderd_CheckedChanged);
            // 
            // labelDocRegistMail
            // 
            this.labelDocRegistMail.Location = new System.Drawing.Point(9, 429);
            this.labelDocRegistMail.Name = "labelDocRegistMail";
            this.labelDocRegistMail.Size = new System.Drawing.Size(192, 18);
            this.labelDocRegistMail.TabIndex = 76;
            this.labelDocRegistMail.Text = "図書登録メール内容：";
            this.labelDocRegistMail.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDomainOwnerEditing
            // 
            this.labelDomainOwnerEditing.AutoSize = true;
            this.labelDomainOwnerEditing.ForeColor = System.Drawing.Color.Red;
            this.labelDomainOwnerEditing.Location = new System.Drawing.Point(15, 566);
            this.labelDomainOwnerEditing.Name = "labelDomainOwnerEditing";
            this.labelDomainOwnerEditing.Size = new System.Drawing.Size(139, 12);
            this.labelDomainOwnerEditing.TabIndex = 73;
            this.labelDomainOwnerEditing.Text = "ドメインオーナー変更時警告";
            // 
            // checkBoxChangePassword
            // 
            this.checkBoxChangePassword.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxChangePassword.Location = new System.Drawing.Point(37, 44);
            this.checkBoxChangePassword.Name = "checkBoxChangePassword";
            this.checkBoxChangePassword.Size = new System.Drawing.Size(117, 19);
            this.checkBoxChangePassword.TabIndex = 1;
            this.checkBoxChangePassword.Text = "パスワード変更：";
            this.checkBoxChangePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxChangePassword.UseVisualStyleBackColor = true;
            this.checkBoxChangePassword.Click += new System.EventHandler(this.checkBoxChangePassword_Click);
            // 
            // labelPass2
            // 
            this.labelPass2.AutoSize = true;
            this.labelPass2.ForeColor = System.Drawing.Color.Red;
            this.labelPass2.Location = new System.Drawing.Point(383, 46);
            this.labelPass2.Name = "labelPass2";
            this.labelPass2.Size = new System.Drawing.Size(23, 12);
            this.labelPass2.TabIndex = 70;
            this.labelPass2.Text = "※1";
            // 
            // labelPass
            // 
            this.labelPass.AutoSize = true;
            this.labelPass.ForeColor = System.Drawing.Color.Red;
            this.labelPass.Location = new System.Drawing.Point(318, 46);
            this.labelPass.Name = "labelPass";
            this.labelPass.Size = new System.Drawing.Size(41, 12);
            this.labelPass.TabIndex = 69;
            this.labelPass.Text = "※必須";
            // 
            // textBoxPass
            // 
            this.textBoxPass.Location = new System.Drawing.Point(158, 43);
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.PasswordChar = '*';
            this.textBoxPass.Size = new System.Drawing.Size(157, 19);
            this.textBoxPass.TabIndex = 2;
            this.textBoxPass.TextChanged += new System.EventHandler(this.textBoxPass_TextChanged);
            // 
            // labelPasswordCaption
            // 
            this.labelPasswordCaption.Location = new System.Drawing.Point(2, 46);
            this.labelPasswordCaption.Name = "labelPasswordCaption";
            this.labelPasswordCaption.Size = new System.Drawing.Size(152, 14);
            this.labelPasswordCaption.TabIndex = 1;
            this.labelPasswordCaption.Text = "パスワード：";
            this.labelPasswordCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.ForeColor = System.Drawing.Color.Red;
            this.labelPassword.Location = new System.Drawing.Point(318, 71);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(41, 12);
            this.labelPassword.TabIndex = 72;
            this.labelPassword.Text = "※必須";
            // 
            // textBoxCheckPass
            // 
            this.textBoxCheckPass.Location = new System.Drawing.Point(158, 68);
            this.textBoxCheckPass.Name = "textBoxCheckPass";
            this.textBoxCheckPass.PasswordChar = '*';
            this.textBoxCheckPass.Size = new System.Drawing.Size(157, 19);
            this.textBoxCheckPass.TabIndex = 3;
            this.textBoxCheckPass.TextChanged += new System.EventHandler(this.textBoxCheckPass_TextChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(2, 71);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150, 12);
            this.label16.TabIndex = 71;
            this.label16.Text = "パスワード(確認用)：";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkNewDocRegistMail
            // 
            this.checkNewDocRegistMail.AutoSize = true;
            this.checkNewDocRegistMail.Location = new System.Drawing.Point(202, 402);
            this.checkNewDocRegistMail.Name = "checkNewDocRegistMail";
            this.checkNewDocRegistMail.Size = new System.Drawing.Size(75, 16);
            this.checkNewDocRegistMail.TabIndex = 14;
            this.checkNewDocRegistMail.Text = "受信する。";
            this.checkNewDocRegistMail.UseVisualStyleBackColor = true;
            this.checkNewDocRegistMail.Click += new System.EventHandler(this.checkNewDocRegistMail_Click);
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(22, 402);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(177, 16);
            this.label22.TabIndex = 65;
            this.label22.Text = "新規図書登録メール：";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(443, 375);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(72, 12);
            this.label20.TabIndex = 58;
            this.label20.Text = "まで利用可能";
            // 
            // checkBoxUseLimit
            // 
            this.checkBoxUseLimit.AutoSize = true;
            this.checkBoxUseLimit.Location = new System.Drawing.Point(202, 375);
            this.checkBoxUseLimit.Name = "checkBoxUseLimit";
            this.checkBoxUseLimit.Size = new System.Drawing.Size(108, 16);
            this.checkBoxUseLimit.TabIndex = 12;
            this.checkBoxUseLimit.Text = "期限を設定する。";
            this.checkBoxUseLimit.UseVisualStyleBackColor = true;
            this.checkBoxUseLimit.Click += new System.EventHandler(this.checkBoxUseLimit_Click);
            // 
            // dateTimePickerLimit
            // 
            this.dateTimePickerLimit.CustomFormat = "";
            this.dateTimePickerLimit.Enabled = false;
            this.dateTimePickerLimit.Location = new System.Drawing.Point(318, 372);
            this.dateTimePickerLimit.MinDate = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dateTimePickerLimit.Name = "dateTimePickerLimit";
            this.dateTimePickerLimit.Size = new System.Drawing.Size(119, 19);
            this.dateTimePickerLimit.TabIndex = 13;
            this.dateTimePickerLimit.ValueChanged += new System.EventHandler(this.dateTimePickerLimit_ValueChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(61, 375);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(137, 16);
            this.label19.TabIndex = 43;
            this.label19.Text = "利用可能期限：";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxPersonal
            // 
            this.groupBoxPersonal.Controls.Add(this.numericUpDownMobile);
            this.groupBoxPersonal.Controls.Add(this.numericUpDownPC);
            this.groupBoxPersonal.Controls.Add(this.label18);
            this.groupBoxPersonal.Controls.Add(this.label17);
            this.groupBoxPersonal.Enabled = false;
            this.groupBoxPersonal.Location = new System.Drawing.Point(304, 290);
            this.groupBoxPersonal.Name = "groupBoxPersonal";
            this.groupBoxPersonal.Size = new System.Drawing.Size(167, 76);
            this.groupBoxPersonal.TabIndex = 11;
            this.groupBoxPersonal.TabStop = false;
            this.groupBoxPersonal.Text = "個人設定詳細";
            // 
            // numericUpDownMobile
            // 
            this.numericUpDownMobile.Location = new System.Drawing.Point(55, 40);
            this.numericUpDownMobile.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownMobile.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMobile.Name = "numericUpDownMobile";
            this.numericUpDownMobile.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownMobile.TabIndex = 1;
            this.numericUpDownMobile.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMobile.ValueChanged += new System.EventHandler(this.numericUpDownMobile_ValueChanged);
            // 
            // numericUpDownPC
            // 
            this.numericUpDownPC.Location = new System.Drawing.Point(55, 13);
            this.numericUpDownPC.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownPC.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPC.Name = "numericUpDownPC";
            this.numericUpDownPC.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownPC.TabIndex = 0;
            this.numericUpDownPC.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPC.ValueChanged += new System.EventHandler(this.numericUpDownPC_ValueChanged);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(6, 43);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(49, 12);
            this.label18.TabIndex = 1;
            this.label18.Text = "モバイル：";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(29, 18);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(26, 12);
            this.label17.TabIndex = 0;
            this.label17.Text = "PC：";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(4, 290);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(148, 34);
            this.label9.TabIndex = 64;
            this.label9.Text = "接続端末数設定：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxPdfRegistrationMode
            // 
            this.groupBoxPdfRegistrationMode.Controls.Add(this.radioButtonPersonal);
            this.groupBoxPdfRegistrationMode.Controls.Add(this.radioButtonStanderd);
            this.groupBoxPdfRegistrationMode.Location = new System.Drawing.Point(159, 290);
            this.groupBoxPdfRegistrationMode.Name = "groupBoxPdfRegistrationMode";
            this.groupBoxPdfRegistrationMode.Size = new System.Drawing.Size(131, 76);
            this.groupBoxPdfRegistrationMode.TabIndex = 10;
            this.groupBoxPdfRegistrationMode.TabStop = false;
            this.groupBoxPdfRegistrationMode.Text = "設定タイプ";
            // 
            // radioButtonPersonal
            // 
            this.radioButtonPersonal.AutoSize = true;
            this.radioButtonPersonal.Location = new System.Drawing.Point(12, 45);
            this.radioButtonPersonal.Name = "radioButtonPersonal";
            this.radioButtonPersonal.Size = new System.Drawing.Size(71, 16);
            this.radioButtonPersonal.TabIndex = 1;
            this.radioButtonPersonal.Text = "個人設定";
            this.radioButtonPersonal.UseVisualStyleBackColor = true;
            this.radioButtonPersonal.CheckedChanged += new System.EventHandler(this.radioButtonPersonal_CheckedChanged);
            // 
            // radioButtonStanderd
            // 
            this.radioButtonStanderd.AutoSize = true;
            this.radioButtonStanderd.Checked = true;
            this.radioButtonStanderd.Location = new System.Drawing.Point(12, 18);
            this.radioButtonStanderd.Name = "radioButtonStanderd";
            this.radioButtonStanderd.Size = new System.Drawing.Size(71, 16);
            this.radioButtonStanderd.TabIndex = 0;
            this.radioButtonStanderd.TabStop = true;
            this.radioButtonStanderd.Text = "標準設定";
            this.radioButtonStanderd.UseVisualStyleBackColor = true;
            this.radioButtonStanderd.CheckedChanged += new System.EventHandler(this.radioButtonStanderd_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(75, 512);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(226, 12);
            this.label4.TabIndex = 63;
            this.label4.Text = "※入力時に '  ,  ;  の3文字は使用できません。";
            // 
            // listBoxProject
            // 
            this.listBoxProject.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.listBoxProject.FormattingEnabled = true;
            this.listBoxProject.ItemHeight = 12;
            this.listBoxProject.Location = new System.Drawing.Point(399, 204);
            this.listBoxProject.Name = "listBoxProject";
            this.listBoxProject.Size = new System.Drawing.Size(233, 76);
            this.listBoxProject.TabIndex = 9;
            // 
            // checkedListBoxAuth
            // 
            this.checkedListBoxAuth.CheckOnClick = true;
            this.checkedListBoxAuth.FormattingEnabled = true;
            this.checkedListBoxAuth.Items.AddRange(new object[] {
            "TS0",
            "TS0P",
            "TS1",
            "TS2",
            "TS2P",
            "TS3",
            "TS4",
            "TS5"});
            this.checkedListBoxAuth.Location = new System.Drawing.Point(158, 193);
            this.checkedListBoxAuth.Name = "checkedListBoxAuth";
            this.checkedListBoxAuth.Size = new System.Drawing.Size(232, 88);
            this.checkedListBoxAuth.TabIndex = 8;
            this.checkedListBoxAuth.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxAuth_ItemCheck);
            this.checkedListBoxAuth.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxAuth_SelectedIndexChanged);
            this.checkedListBoxAuth.SelectedValueChanged += new System.EventHandler(this.checkedListBoxAuth_SelectedValueChanged_1);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 121);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(148, 12);
            this.label7.TabIndex = 51;
            this.label7.Text = "氏名カナ：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(2, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 12);
            this.label2.TabIndex = 41;
            this.label2.Text = "ユーザー名：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPrj
            // 
            this.labelPrj.AutoSize = true;
            this.labelPrj.Location = new System.Drawing.Point(399, 190);
            this.labelPrj.Name = "labelPrj";
            this.labelPrj.Size = new System.Drawing.Size(86, 12);
            this.labelPrj.TabIndex = 48;
            this.labelPrj.Text = "登録プロジェクト：";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 193);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(146, 19);
            this.label5.TabIndex = 46;
            this.label5.Text = "利用者権限：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(4, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(148, 19);
            this.label6.TabIndex = 50;
            this.label6.Text = "電子メールアドレス：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(383, 121);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 62;
            this.label15.Text = "全角カタカナ";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(4, 171);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(148, 16);
            this.label8.TabIndex = 53;
            this.label8.Text = "役職：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(158, 93);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(157, 19);
            this.textBoxName.TabIndex = 4;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // textBoxKana
            // 
            this.textBoxKana.Location = new System.Drawing.Point(158, 118);
            this.textBoxKana.Name = "textBoxKana";
            this.textBoxKana.Size = new System.Drawing.Size(157, 19);
            this.textBoxKana.TabIndex = 5;
            this.textBoxKana.TextChanged += new System.EventHandler(this.textBoxKana_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(396, 146);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 61;
            this.label12.Text = "※必須";
            // 
            // textBoxPost
            // 
            this.textBoxPost.Location = new System.Drawing.Point(158, 168);
            this.textBoxPost.Name = "textBoxPost";
            this.textBoxPost.Size = new System.Drawing.Size(232, 19);
            this.textBoxPost.TabIndex = 7;
            this.textBoxPost.TextChanged += new System.EventHandler(this.textBoxPost_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Location = new System.Drawing.Point(318, 121);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 60;
            this.label11.Text = "※必須";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(158, 143);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(232, 19);
            this.textBoxEmail.TabIndex = 6;
            this.textBoxEmail.TextChanged += new System.EventHandler(this.textBoxEmail_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(318, 96);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 59;
            this.label10.Text = "※必須";
            // 
            // labelId2
            // 
            this.labelId2.AutoSize = true;
            this.labelId2.Location = new System.Drawing.Point(383, 21);
            this.labelId2.Name = "labelId2";
            this.labelId2.Size = new System.Drawing.Size(192, 12);
            this.labelId2.TabIndex = 26;
            this.labelId2.Text = "6文字以上の英数字、xxxx@ドメイン名";
            // 
            // labelId
            // 
            this.labelId.AutoSize = true;
            this.labelId.ForeColor = System.Drawing.Color.Red;
            this.labelId.Location = new System.Drawing.Point(318, 21);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(41, 12);
            this.labelId.TabIndex = 15;
            this.labelId.Text = "※必須";
            // 
            // textBoxID
            // 
            this.textBoxID.Location = new System.Drawing.Point(158, 18);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.Size = new System.Drawing.Size(157, 19);
            this.textBoxID.TabIndex = 0;
            this.textBoxID.TextChanged += new System.EventHandler(this.textBoxID_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ユーザーID：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(547, 646);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(78, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "編集の保存";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(631, 646);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(69, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.labelSection);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(703, 42);
            this.panel1.TabIndex = 0;
            // 
            // labelSection
            // 
            this.labelSection.AutoSize = true;
            this.labelSection.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelSection.Location = new System.Drawing.Point(12, 9);
            this.labelSection.Name = "labelSection";
            this.labelSection.Size = new System.Drawing.Size(47, 20);
            this.labelSection.TabIndex = 0;
            this.labelSection.Text = "label";
            // 
            // buttonClearSecureId
            // 
            this.buttonClearSecureId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClearSecureId.Location = new System.Drawing.Point(5, 646);
            this.buttonClearSecureId.Name = "buttonClearSecureId";
            this.buttonClearSecureId.Size = new System.Drawing.Size(233, 23);
            this.buttonClearSecureId.TabIndex = 2;
            this.buttonClearSecureId.Text = "個体認証番号クリア";
            this.buttonClearSecureId.UseVisualStyleBackColor = true;
            this.buttonClearSecureId.Click += new System.EventHandler(this.buttonClearSecureId_Click);
            // 
            // labelPassInfo
            // 
            this.labelPassInfo.AutoSize = true;
            this.labelPassInfo.ForeColor = System.Drawing.Color.Red;
            this.labelPassInfo.Location = new System.Drawing.Point(75, 535);
            this.labelPassInfo.Name = "labelPassInfo";
            this.labelPassInfo.Size = new System.Drawing.Size(19, 12);
            this.labelPassInfo.TabIndex = 78;
            this.labelPassInfo.Text = "*1:";
            // 
            // FormAdminUserDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 673);
            this.Controls.Add(this.buttonClearSecureId);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdminUserDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ユーザーの登録";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAdminUserDetail_FormClosing);
            this.Shown += new System.EventHandler(this.FormAdminUserDetail_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxDocRegistMailPersonal.ResumeLayout(false);
            this.groupBoxDocRegistMailPersonal.PerformLayout();
            this.groupBoxDocRegistMailType.ResumeLayout(false);
            this.groupBoxDocRegistMailType.PerformLayout();
            this.groupBoxPersonal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPC)).EndInit();
            this.groupBoxPdfRegistrationMode.ResumeLayout(false);
            this.groupBoxPdfRegistrationMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.TextBox textBoxID;
        public System.Windows.Forms.Label labelSection;
        public System.Windows.Forms.Label labelId;
        private System.Windows.Forms.Button buttonClearSecureId;
        private System.Windows.Forms.Label labelPass2;
        private System.Windows.Forms.Label labelPass;
        public System.Windows.Forms.TextBox textBoxPass;
        private System.Windows.Forms.Label labelPasswordCaption;
        private System.Windows.Forms.Label labelPassword;
        public System.Windows.Forms.TextBox textBoxCheckPass;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox checkNewDocRegistMail;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox checkBoxUseLimit;
        private System.Windows.Forms.DateTimePicker dateTimePickerLimit;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.GroupBox groupBoxPersonal;
        private System.Windows.Forms.NumericUpDown numericUpDownMobile;
        private System.Windows.Forms.NumericUpDown numericUpDownPC;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBoxPdfRegistrationMode;
        private System.Windows.Forms.RadioButton radioButtonPersonal;
        private System.Windows.Forms.RadioButton radioButtonStanderd;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox listBoxProject;
        public System.Windows.Forms.CheckedListBox checkedListBoxAuth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelPrj;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox textBoxName;
        public System.Windows.Forms.TextBox textBoxKana;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.TextBox textBoxPost;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBoxChangePassword;
        private System.Windows.Forms.Label labelDomainOwnerEditing;
        private System.Windows.Forms.GroupBox groupBoxDocRegistMailPersonal;
        private System.Windows.Forms.RadioButton radioButtonDocRegistMailPersonalFileName;
        private System.Windows.Forms.RadioButton radioButtonDocRegistMailPersonalFileNum;
        private System.Windows.Forms.GroupBox groupBoxDocRegistMailType;
        private System.Windows.Forms.RadioButton radioButtonDocRegistMailTypePersonal;
        private System.Windows.Forms.RadioButton radioButtonDocRegistMailTypeStanderd;
        private System.Windows.Forms.Label labelDocRegistMail;
        public System.Windows.Forms.Label labelId2;
        private System.Windows.Forms.Label labelPassInfo;
    }
}
