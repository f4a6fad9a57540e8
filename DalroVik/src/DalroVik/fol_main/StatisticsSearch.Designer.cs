namespace DalroVik.fol_main
{
    partial class StatisticsSearch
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.labelKind = new System.Windows.Forms.Label();
            this.comboBoxKind = new System.Windows.Forms.ComboBox();
            this.labelObject = new System.Windows.Forms.Label();
            this.comboBoxObject = new System.Windows.Forms.ComboBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.labelPeriodKind = new System.Windows.Forms.Label();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.comboBoxPeriodKind = new System.Windows.Forms.ComboBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.SuspendLayout();
            // 
            // labelKind
            // 
            this.labelKind.AutoSize = true;
            this.labelKind.Location = new System.Drawing.Point(12, 15);
            this.labelKind.Name = "labelKind";
            this.labelKind.Size = new System.Drawing.Size(60, 12);
            this.labelKind.TabIndex = 0;
            this.labelKind.Text = "集計の種類";
            // 
            // comboBoxKind
            // 
            this.comboBoxKind.Location = new System.Drawing.Point(120, 12);
            this.comboBoxKind.Name = "comboBoxKind";
            this.comboBoxKind.Size = new System.Drawing.Size(220, 20);
            this.comboBoxKind.TabIndex = 0;
            this.comboBoxKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKind.FormattingEnabled = true;
            // 
            // labelObject
            // 
            this.labelObject.AutoSize = true;
            this.labelObject.Location = new System.Drawing.Point(12, 43);
            this.labelObject.Name = "labelObject";
            this.labelObject.Size = new System.Drawing.Size(60, 12);
            this.labelObject.TabIndex = 0;
            this.labelObject.Text = "集計の対象";
            // 
            // comboBoxObject
            // 
            this.comboBoxObject.Location = new System.Drawing.Point(120, 40);
            this.comboBoxObject.Name = "comboBoxObject";
            this.comboBoxObject.Size = new System.Drawing.Size(220, 20);
            this.comboBoxObject.TabIndex = 0;
            this.comboBoxObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxObject.FormattingEnabled = true;
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(12, 71);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(60, 12);
            this.labelPeriod.TabIndex = 0;
            this.labelPeriod.Text = "集計の期間";
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Location = new System.Drawing.Point(120, 68);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(130, 19);
            this.dateTimePickerFrom.TabIndex = 0;
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // labelPeriodKind
            // 
            this.labelPeriodKind.AutoSize = true;
            this.labelPeriodKind.Location = new System.Drawing.Point(12, 99);
            this.labelPeriodKind.Name = "labelPeriodKind";
            this.labelPeriodKind.Size = new System.Drawing.Size(60, 12);
            this.labelPeriodKind.TabIndex = 0;
            this.labelPeriodKind.Text = "期間の単位";
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.Location = new System.Drawing.Point(120, 96);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownValue.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownValue.Size = new System.Drawing.Size(60, 19);
            this.numericUpDownValue.TabIndex = 0;
            this.numericUpDownValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // comboBoxPeriodKind
            // 
            this.comboBoxPeriodKind.Location = new System.Drawing.Point(186, 96);
            this.comboBoxPeriodKind.Name = "comboBoxPeriodKind";
            this.comboBoxPeriodKind.Size = new System.Drawing.Size(154, 20);
            this.comboBoxPeriodKind.TabIndex = 0;
            this.comboBoxPeriodKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPeriodKind.FormattingEnabled = true;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(174, 134);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(80, 23);
            this.buttonSearch.TabIndex = 0;
            this.buttonSearch.Text = "検索";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(260, 134);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // StatisticsSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 169);
            this.AcceptButton = this.buttonSearch;
            this.CancelButton = this.buttonClose;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatisticsSearch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "統計情報";
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.comboBoxPeriodKind);
            this.Controls.Add(this.numericUpDownValue);
            this.Controls.Add(this.labelPeriodKind);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.labelPeriod);
            this.Controls.Add(this.comboBoxObject);
            this.Controls.Add(this.labelObject);
            this.Controls.Add(this.comboBoxKind);
            this.Controls.Add(this.labelKind);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelKind;
        private System.Windows.Forms.ComboBox comboBoxKind;
        private System.Windows.Forms.Label labelObject;
        private System.Windows.Forms.ComboBox comboBoxObject;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.Label labelPeriodKind;
        private System.Windows.Forms.NumericUpDown numericUpDownValue;
        private System.Windows.Forms.ComboBox comboBoxPeriodKind;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Button buttonClose;
    }
}
