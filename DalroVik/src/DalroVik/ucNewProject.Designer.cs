namespace DalroVik
{
    partial class ucNewProject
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
            this.labelCloud = new System.Windows.Forms.Label();
            this.linkLabelCloud1 = new System.Windows.Forms.LinkLabel();
            this.gropuNewPrj = new System.Windows.Forms.GroupBox();
            this.labelNewPrjNameTitle = new System.Windows.Forms.Label();
            this.textBoxNewPrjName = new System.Windows.Forms.TextBox();
            this.labelNewPrjKanaTitle = new System.Windows.Forms.Label();
            this.textBoxNewPrjKana = new System.Windows.Forms.TextBox();
            this.checkBoxMaxUserNumber = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxUserNumber = new System.Windows.Forms.NumericUpDown();
            this.labelMaxId = new System.Windows.Forms.Label();
            this.checkBoxUseMaxStrageM = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxStrageM = new System.Windows.Forms.NumericUpDown();
            this.labelMaxStrage = new System.Windows.Forms.Label();
            this.checkBoxDeliveryFolderUse = new System.Windows.Forms.CheckBox();
            this.checkBoxMaxStrageMDeliveryFolder = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxStrageMDeliveryFolder = new System.Windows.Forms.NumericUpDown();
            this.labelDeliveryFolderMaxStrageM = new System.Windows.Forms.Label();
            this.numericUpDownMaxStrageMDeliveryFolderPercent = new System.Windows.Forms.NumericUpDown();
            this.labelPercent = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.buttonAddProjectFinish = new System.Windows.Forms.Button();
            this.gropuNewPrj.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxUserNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolderPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCloud
            // 
            this.labelCloud.AutoSize = true;
            this.labelCloud.Location = new System.Drawing.Point(12, 12);
            this.labelCloud.Name = "labelCloud";
            this.labelCloud.Size = new System.Drawing.Size(192, 12);
            this.labelCloud.TabIndex = 0;
            this.labelCloud.Text = "新しいプロジェクトを作成します。";
            // 
            // linkLabelCloud1
            // 
            this.linkLabelCloud1.AutoSize = true;
            this.linkLabelCloud1.Location = new System.Drawing.Point(24, 36);
            this.linkLabelCloud1.Name = "linkLabelCloud1";
            this.linkLabelCloud1.Size = new System.Drawing.Size(132, 12);
            this.linkLabelCloud1.TabIndex = 0;
            this.linkLabelCloud1.TabStop = true;
            this.linkLabelCloud1.Text = "プロジェクトを作成する";
            // 
            // gropuNewPrj
            // 
            this.gropuNewPrj.Location = new System.Drawing.Point(12, 64);
            this.gropuNewPrj.Name = "gropuNewPrj";
            this.gropuNewPrj.Size = new System.Drawing.Size(540, 290);
            this.gropuNewPrj.TabIndex = 0;
            this.gropuNewPrj.TabStop = false;
            this.gropuNewPrj.Text = "新しいプロジェクト";
            this.gropuNewPrj.Visible = false;
            this.gropuNewPrj.Controls.Add(this.buttonAddProjectFinish);
            this.gropuNewPrj.Controls.Add(this.labelWarning);
            this.gropuNewPrj.Controls.Add(this.labelPercent);
            this.gropuNewPrj.Controls.Add(this.numericUpDownMaxStrageMDeliveryFolderPercent);
            this.gropuNewPrj.Controls.Add(this.labelDeliveryFolderMaxStrageM);
            this.gropuNewPrj.Controls.Add(this.numericUpDownMaxStrageMDeliveryFolder);
            this.gropuNewPrj.Controls.Add(this.checkBoxMaxStrageMDeliveryFolder);
            this.gropuNewPrj.Controls.Add(this.checkBoxDeliveryFolderUse);
            this.gropuNewPrj.Controls.Add(this.labelMaxStrage);
            this.gropuNewPrj.Controls.Add(this.numericUpDownMaxStrageM);
            this.gropuNewPrj.Controls.Add(this.checkBoxUseMaxStrageM);
            this.gropuNewPrj.Controls.Add(this.labelMaxId);
            this.gropuNewPrj.Controls.Add(this.numericUpDownMaxUserNumber);
            this.gropuNewPrj.Controls.Add(this.checkBoxMaxUserNumber);
            this.gropuNewPrj.Controls.Add(this.textBoxNewPrjKana);
            this.gropuNewPrj.Controls.Add(this.labelNewPrjKanaTitle);
            this.gropuNewPrj.Controls.Add(this.textBoxNewPrjName);
            this.gropuNewPrj.Controls.Add(this.labelNewPrjNameTitle);
            // 
            // labelNewPrjNameTitle
            // 
            this.labelNewPrjNameTitle.AutoSize = true;
            this.labelNewPrjNameTitle.Location = new System.Drawing.Point(12, 24);
            this.labelNewPrjNameTitle.Name = "labelNewPrjNameTitle";
            this.labelNewPrjNameTitle.Size = new System.Drawing.Size(84, 12);
            this.labelNewPrjNameTitle.TabIndex = 0;
            this.labelNewPrjNameTitle.Text = "プロジェクト名";
            // 
            // textBoxNewPrjName
            // 
            this.textBoxNewPrjName.Location = new System.Drawing.Point(170, 21);
            this.textBoxNewPrjName.Name = "textBoxNewPrjName";
            this.textBoxNewPrjName.Size = new System.Drawing.Size(250, 19);
            this.textBoxNewPrjName.TabIndex = 0;
            // 
            // labelNewPrjKanaTitle
            // 
            this.labelNewPrjKanaTitle.AutoSize = true;
            this.labelNewPrjKanaTitle.Location = new System.Drawing.Point(12, 50);
            this.labelNewPrjKanaTitle.Name = "labelNewPrjKanaTitle";
            this.labelNewPrjKanaTitle.Size = new System.Drawing.Size(48, 12);
            this.labelNewPrjKanaTitle.TabIndex = 0;
            this.labelNewPrjKanaTitle.Text = "よみがな";
            // 
            // textBoxNewPrjKana
            // 
            this.textBoxNewPrjKana.Location = new System.Drawing.Point(170, 47);
            this.textBoxNewPrjKana.Name = "textBoxNewPrjKana";
            this.textBoxNewPrjKana.Size = new System.Drawing.Size(250, 19);
            this.textBoxNewPrjKana.TabIndex = 0;
            // 
            // checkBoxMaxUserNumber
            // 
            this.checkBoxMaxUserNumber.AutoSize = true;
            this.checkBoxMaxUserNumber.Location = new System.Drawing.Point(12, 78);
            this.checkBoxMaxUserNumber.Name = "checkBoxMaxUserNumber";
            this.checkBoxMaxUserNumber.Size = new System.Drawing.Size(124, 16);
            this.checkBoxMaxUserNumber.TabIndex = 0;
            this.checkBoxMaxUserNumber.Text = "人数上限を設定する";
            this.checkBoxMaxUserNumber.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxUserNumber
            // 
            this.numericUpDownMaxUserNumber.Location = new System.Drawing.Point(170, 76);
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
            this.numericUpDownMaxUserNumber.Size = new System.Drawing.Size(80, 19);
            this.numericUpDownMaxUserNumber.TabIndex = 0;
            this.numericUpDownMaxUserNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMaxUserNumber.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // labelMaxId
            // 
            this.labelMaxId.AutoSize = true;
            this.labelMaxId.Location = new System.Drawing.Point(256, 80);
            this.labelMaxId.Name = "labelMaxId";
            this.labelMaxId.Size = new System.Drawing.Size(12, 12);
            this.labelMaxId.TabIndex = 0;
            this.labelMaxId.Text = "人";
            // 
            // checkBoxUseMaxStrageM
            // 
            this.checkBoxUseMaxStrageM.AutoSize = true;
            this.checkBoxUseMaxStrageM.Location = new System.Drawing.Point(12, 106);
            this.checkBoxUseMaxStrageM.Name = "checkBoxUseMaxStrageM";
            this.checkBoxUseMaxStrageM.Size = new System.Drawing.Size(124, 16);
            this.checkBoxUseMaxStrageM.TabIndex = 0;
            this.checkBoxUseMaxStrageM.Text = "容量上限を設定する";
            this.checkBoxUseMaxStrageM.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxStrageM
            // 
            this.numericUpDownMaxStrageM.Location = new System.Drawing.Point(170, 104);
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
            this.numericUpDownMaxStrageM.Size = new System.Drawing.Size(80, 19);
            this.numericUpDownMaxStrageM.TabIndex = 0;
            this.numericUpDownMaxStrageM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMaxStrageM.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // labelMaxStrage
            // 
            this.labelMaxStrage.AutoSize = true;
            this.labelMaxStrage.Location = new System.Drawing.Point(256, 108);
            this.labelMaxStrage.Name = "labelMaxStrage";
            this.labelMaxStrage.Size = new System.Drawing.Size(24, 12);
            this.labelMaxStrage.TabIndex = 0;
            this.labelMaxStrage.Text = "MB";
            // 
            // checkBoxDeliveryFolderUse
            // 
            this.checkBoxDeliveryFolderUse.AutoSize = true;
            this.checkBoxDeliveryFolderUse.Location = new System.Drawing.Point(12, 134);
            this.checkBoxDeliveryFolderUse.Name = "checkBoxDeliveryFolderUse";
            this.checkBoxDeliveryFolderUse.Size = new System.Drawing.Size(208, 16);
            this.checkBoxDeliveryFolderUse.TabIndex = 0;
            this.checkBoxDeliveryFolderUse.Text = "保存データ削減フォルダを使用する";
            this.checkBoxDeliveryFolderUse.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaxStrageMDeliveryFolder
            // 
            this.checkBoxMaxStrageMDeliveryFolder.AutoSize = true;
            this.checkBoxMaxStrageMDeliveryFolder.Location = new System.Drawing.Point(12, 162);
            this.checkBoxMaxStrageMDeliveryFolder.Name = "checkBoxMaxStrageMDeliveryFolder";
            this.checkBoxMaxStrageMDeliveryFolder.Size = new System.Drawing.Size(148, 16);
            this.checkBoxMaxStrageMDeliveryFolder.TabIndex = 0;
            this.checkBoxMaxStrageMDeliveryFolder.Text = "削減フォルダの容量上限";
            this.checkBoxMaxStrageMDeliveryFolder.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxStrageMDeliveryFolder
            // 
            this.numericUpDownMaxStrageMDeliveryFolder.Location = new System.Drawing.Point(170, 160);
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
            this.numericUpDownMaxStrageMDeliveryFolder.Size = new System.Drawing.Size(80, 19);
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
            this.labelDeliveryFolderMaxStrageM.Location = new System.Drawing.Point(256, 164);
            this.labelDeliveryFolderMaxStrageM.Name = "labelDeliveryFolderMaxStrageM";
            this.labelDeliveryFolderMaxStrageM.Size = new System.Drawing.Size(24, 12);
            this.labelDeliveryFolderMaxStrageM.TabIndex = 0;
            this.labelDeliveryFolderMaxStrageM.Text = "MB";
            // 
            // numericUpDownMaxStrageMDeliveryFolderPercent
            // 
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Location = new System.Drawing.Point(170, 186);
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
            this.numericUpDownMaxStrageMDeliveryFolderPercent.Size = new System.Drawing.Size(60, 19);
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
            this.labelPercent.Location = new System.Drawing.Point(236, 190);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(12, 12);
            this.labelPercent.TabIndex = 0;
            this.labelPercent.Text = "%";
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(12, 220);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(12, 12);
            this.labelWarning.TabIndex = 0;
            this.labelWarning.Text = "";
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Visible = false;
            // 
            // buttonAddProjectFinish
            // 
            this.buttonAddProjectFinish.Location = new System.Drawing.Point(450, 255);
            this.buttonAddProjectFinish.Name = "buttonAddProjectFinish";
            this.buttonAddProjectFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonAddProjectFinish.TabIndex = 0;
            this.buttonAddProjectFinish.Text = "作成";
            this.buttonAddProjectFinish.UseVisualStyleBackColor = true;
            // 
            // ucNewProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "ucNewProject";
            this.Size = new System.Drawing.Size(570, 370);
            this.Controls.Add(this.gropuNewPrj);
            this.Controls.Add(this.linkLabelCloud1);
            this.Controls.Add(this.labelCloud);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxUserNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxStrageMDeliveryFolderPercent)).EndInit();
            this.gropuNewPrj.ResumeLayout(false);
            this.gropuNewPrj.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label labelCloud;
        public System.Windows.Forms.LinkLabel linkLabelCloud1;
        public System.Windows.Forms.GroupBox gropuNewPrj;
        private System.Windows.Forms.Label labelNewPrjNameTitle;
        public System.Windows.Forms.TextBox textBoxNewPrjName;
        private System.Windows.Forms.Label labelNewPrjKanaTitle;
        public System.Windows.Forms.TextBox textBoxNewPrjKana;
        public System.Windows.Forms.CheckBox checkBoxMaxUserNumber;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxUserNumber;
        public System.Windows.Forms.Label labelMaxId;
        public System.Windows.Forms.CheckBox checkBoxUseMaxStrageM;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxStrageM;
        public System.Windows.Forms.Label labelMaxStrage;
        public System.Windows.Forms.CheckBox checkBoxDeliveryFolderUse;
        public System.Windows.Forms.CheckBox checkBoxMaxStrageMDeliveryFolder;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxStrageMDeliveryFolder;
        public System.Windows.Forms.Label labelDeliveryFolderMaxStrageM;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxStrageMDeliveryFolderPercent;
        private System.Windows.Forms.Label labelPercent;
        public System.Windows.Forms.Label labelWarning;
        public System.Windows.Forms.Button buttonAddProjectFinish;
    }
}
