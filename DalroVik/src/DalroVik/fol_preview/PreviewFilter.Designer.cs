namespace DalroVik.fol_preview
{
    partial class PreviewFilter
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
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelUser = new System.Windows.Forms.Panel();
            this.listViewUser = new System.Windows.Forms.ListView();
            this.columnHeaderAuthorName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEditTime = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderGroup = new System.Windows.Forms.ColumnHeader();
            this.panelSheet = new System.Windows.Forms.Panel();
            this.label_sheetkind = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton_personalsheets = new System.Windows.Forms.RadioButton();
            this.radioButton_sharedsheets = new System.Windows.Forms.RadioButton();
            this.labelLayer = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxLayerMaker = new System.Windows.Forms.ComboBox();
            this.groupBoxFilter = new System.Windows.Forms.GroupBox();
            this.radioButtonSheet = new System.Windows.Forms.RadioButton();
            this.radioButtonHide = new System.Windows.Forms.RadioButton();
            this.radioButtonShowAll = new System.Windows.Forms.RadioButton();
            this.radioButtonUserSelect = new System.Windows.Forms.RadioButton();
            this.radioButtonOneself = new System.Windows.Forms.RadioButton();
            this.groupBoxShowAdd = new System.Windows.Forms.GroupBox();
            this.radioButtonShowAddBalloonWithMemo = new System.Windows.Forms.RadioButton();
            this.radioButtonShowAddPhotoWithMemo = new System.Windows.Forms.RadioButton();
            this.radioButtonShowAddBalloon = new System.Windows.Forms.RadioButton();
            this.radioButtonShowAddPhoto = new System.Windows.Forms.RadioButton();
            this.radioButtonShowAddAll = new System.Windows.Forms.RadioButton();
            this.EditFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.EditFilterRadioButtonOther = new System.Windows.Forms.RadioButton();
            this.EditFilterRadioButtonMyself = new System.Windows.Forms.RadioButton();
            this.panelUser.SuspendLayout();
            this.panelSheet.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxFilter.SuspendLayout();
            this.groupBoxShowAdd.SuspendLayout();
            this.EditFilterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(664, 363);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // panelUser
            // 
            this.panelUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUser.Controls.Add(this.listViewUser);
            this.panelUser.Location = new System.Drawing.Point(255, 12);
            this.panelUser.Name = "panelUser";
            this.panelUser.Size = new System.Drawing.Size(490, 344);
            this.panelUser.TabIndex = 12;
            // 
            // listViewUser
            // 
            this.listViewUser.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listViewUser.CheckBoxes = true;
            this.listViewUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderAuthorName,
            this.columnHeaderEditTime,
            this.columnHeaderGroup});
            this.listViewUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewUser.FullRowSelect = true;
            this.listViewUser.Location = new System.Drawing.Point(0, 0);
            this.listViewUser.Name = "listViewUser";
            this.listViewUser.Size = new System.Drawing.Size(490, 344);
            this.listViewUser.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewUser.TabIndex = 0;
            this.listViewUser.UseCompatibleStateImageBehavior = false;
            this.listViewUser.View = System.Windows.Forms.View.Details;
            this.listViewUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUser_ColumnClick);
            this.listViewUser.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewUser_ItemChecked);
            // 
            // columnHeaderAuthorName
            // 
            this.columnHeaderAuthorName.Text = "名前";
            this.columnHeaderAuthorName.Width = 80;
            // 
            // columnHeaderEditTime
            // 
            this.columnHeaderEditTime.Text = "最終加筆日時";
            this.columnHeaderEditTime.Width = 100;
            // 
            // columnHeaderGroup
            // 
            this.columnHeaderGroup.Text = "ユーザー管理グループ";
            this.columnHeaderGroup.Width = 120;
            // 
            // panelSheet
            // 
            this.panelSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSheet.AutoScroll = true;
            this.panelSheet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSheet.Controls.Add(this.label_sheetkind);
            this.panelSheet.Controls.Add(this.panel1);
            this.panelSheet.Controls.Add(this.labelLayer);
            this.panelSheet.Controls.Add(this.label2);
            this.panelSheet.Controls.Add(this.comboBoxLayerMaker);
            this.panelSheet.Location = new System.Drawing.Point(284, 61);
            this.panelSheet.Name = "panelSheet";
            this.panelSheet.Size = new System.Drawing.Size(423, 198);
            this.panelSheet.TabIndex = 2;
            this.panelSheet.Visible = false;
            // 
            // label_sheetkind
            // 
            this.label_sheetkind.AutoSize = true;
            this.label_sheetkind.Location = new System.Drawing.Point(10, 17);
            this.label_sheetkind.Name = "label_sheetkind";
            this.label_sheetkind.Size = new System.Drawing.Size(59, 12);
            this.label_sheetkind.TabIndex = 5;
            this.label_sheetkind.Text = "Sheet kind";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButton_personalsheets);
            this.panel1.Controls.Add(this.radioButton_sharedsheets);
            this.panel1.Location = new System.Drawing.Point(77, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 24);
            this.panel1.TabIndex = 4;
            // 
            // radioButton_personalsheets
            // 
            this.radioButton_personalsheets.AutoSize = true;
            this.radioButton_personalsheets.Location = new System.Drawing.Point(11, 3);
            this.radioButton_personalsheets.Name = "radioButton_personalsheets";
            this.radioButton_personalsheets.Size = new System.Drawing.Size(105, 16);
            this.radioButton_personalsheets.TabIndex = 1;
            this.radioButton_personalsheets.TabStop = true;
            this.radioButton_personalsheets.Text = "Personal sheets";
            this.radioButton_personalsheets.UseVisualStyleBackColor = true;
            this.radioButton_personalsheets.CheckedChanged += new System.EventHandler(this.radioButton_personalsheets_CheckedChanged);
            // 
            // radioButton_sharedsheets
            // 
            this.radioButton_sharedsheets.AutoSize = true;
            this.radioButton_sharedsheets.Location = new System.Drawing.Point(129, 3);
            this.radioButton_sharedsheets.Name = "radioButton_sharedsheets";
            this.radioButton_sharedsheets.Size = new System.Drawing.Size(96, 16);
            this.radioButton_sharedsheets.TabIndex = 0;
            this.radioButton_sharedsheets.TabStop = true;
            this.radioButton_sharedsheets.Text = "Shared sheets";
            this.radioButton_sharedsheets.UseVisualStyleBackColor = true;
            this.radioButton_sharedsheets.CheckedChanged += new System.EventHandler(this.radioButton_sharedsheets_CheckedChanged);
            // 
            // labelLayer
            // 
            this.labelLayer.AutoSize = true;
            this.labelLayer.Location = new System.Drawing.Point(10, 71);
            this.labelLayer.Name = "labelLayer";
            this.labelLayer.Size = new System.Drawing.Size(39, 12);
            this.labelLayer.TabIndex = 2;
            this.labelLayer.Text = "シート：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "作成者：";
            // 
            // comboBoxLayerMaker
            // 
            this.comboBoxLayerMaker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLayerMaker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayerMaker.FormattingEnabled = true;
            this.comboBoxLayerMaker.Location = new System.Drawing.Point(63, 43);
            this.comboBoxLayerMaker.Name = "comboBoxLayerMaker";
            this.comboBoxLayerMaker.Size = new System.Drawing.Size(343, 20);
            this.comboBoxLayerMaker.TabIndex = 1;
            this.comboBoxLayerMaker.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayerMaker_SelectedIndexChanged);
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Controls.Add(this.radioButtonSheet);
            this.groupBoxFilter.Controls.Add(this.radioButtonHide);
            this.groupBoxFilter.Controls.Add(this.radioButtonShowAll);
            this.groupBoxFilter.Controls.Add(this.radioButtonUserSelect);
            this.groupBoxFilter.Controls.Add(this.radioButtonOneself);
            this.groupBoxFilter.Location = new System.Drawing.Point(9, 150);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Size = new System.Drawing.Size(240, 132);
            this.groupBoxFilter.TabIndex = 1;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = "フィルタ";
            // 
            // radioButtonSheet
            // 
            this.radioButtonSheet.AutoSize = true;
            this.radioButtonSheet.Location = new System.Drawing.Point(6, 106);
            this.radioButtonSheet.Name = "radioButtonSheet";
            this.radioButtonSheet.Size = new System.Drawing.Size(75, 16);
            this.radioButtonSheet.TabIndex = 4;
            this.radioButtonSheet.Text = "シート選択";
            this.radioButtonSheet.UseVisualStyleBackColor = true;
            this.radioButtonSheet.CheckedChanged += new System.EventHandler(this.radioButtonSheet_CheckedChanged);
            // 
            // radioButtonHide
            // 
            this.radioButtonHide.AutoSize = true;
            this.radioButtonHide.Location = new System.Drawing.Point(6, 62);
            this.radioButtonHide.Name = "radioButtonHide";
            this.radioButtonHide.Size = new System.Drawing.Size(59, 16);
            this.radioButtonHide.TabIndex = 2;
            this.radioButtonHide.Text = "非表示";
            this.radioButtonHide.UseVisualStyleBackColor = true;
            this.radioButtonHide.CheckedChanged += new System.EventHandler(this.radioButtonHide_CheckedChanged);
            // 
            // radioButtonShowAll
            // 
            this.radioButtonShowAll.AutoSize = true;
            this.radioButtonShowAll.Checked = true;
            this.radioButtonShowAll.Location = new System.Drawing.Point(6, 40);
            this.radioButtonShowAll.Name = "radioButtonShowAll";
            this.radioButtonShowAll.Size = new System.Drawing.Size(68, 16);
            this.radioButtonShowAll.TabIndex = 1;
            this.radioButtonShowAll.TabStop = true;
            this.radioButtonShowAll.Text = "全て表示";
            this.radioButtonShowAll.UseVisualStyleBackColor = true;
            this.radioButtonShowAll.CheckedChanged += new System.EventHandler(this.radioButtonShowAll_CheckedChanged);
            // 
            // radioButtonUserSelect
            // 
            this.radioButtonUserSelect.AutoSize = true;
            this.radioButtonUserSelect.Location = new System.Drawing.Point(6, 84);
            this.radioButtonUserSelect.Name = "radioButtonUserSelect";
            this.radioButtonUserSelect.Size = new System.Drawing.Size(83, 16);
            this.radioButtonUserSelect.TabIndex = 3;
            this.radioButtonUserSelect.Text = "記入者選択";
            this.radioButtonUserSelect.UseVisualStyleBackColor = true;
            this.radioButtonUserSelect.CheckedChanged += new System.EventHandler(this.radioButtonUserSelect_CheckedChanged);
            // 
            // radioButtonOneself
            // 
            this.radioButtonOneself.AutoSize = true;
            this.radioButtonOneself.Location = new System.Drawing.Point(6, 18);
            this.radioButtonOneself.Name = "radioButtonOneself";
            this.radioButtonOneself.Size = new System.Drawing.Size(47, 16);
            this.radioButtonOneself.TabIndex = 0;
            this.radioButtonOneself.Text = "自分";
            this.radioButtonOneself.UseVisualStyleBackColor = true;
            this.radioButtonOneself.CheckedChanged += new System.EventHandler(this.radioButtonOneself_CheckedChanged);
            // 
            // groupBoxShowAdd
            // 
            this.groupBoxShowAdd.Controls.Add(this.radioButtonShowAddBalloonWithMemo);
            this.groupBoxShowAdd.Controls.Add(this.radioButtonShowAddPhotoWithMemo);
            this.groupBoxShowAdd.Controls.Add(this.radioButtonShowAddBalloon);
            this.groupBoxShowAdd.Controls.Add(this.radioButtonShowAddPhoto);
            this.groupBoxShowAdd.Controls.Add(this.radioButtonShowAddAll);
            this.groupBoxShowAdd.Location = new System.Drawing.Point(9, 12);
            this.groupBoxShowAdd.Name = "groupBoxShowAdd";
            this.groupBoxShowAdd.Size = new System.Drawing.Size(240, 130);
            this.groupBoxShowAdd.TabIndex = 0;
            this.groupBoxShowAdd.TabStop = false;
            this.groupBoxShowAdd.Text = "表示する加筆";
            // 
            // radioButtonShowAddBalloonWithMemo
            // 
            this.radioButtonShowAddBalloonWithMemo.AutoSize = true;
            this.radioButtonShowAddBalloonWithMemo.Location = new System.Drawing.Point(6, 106);
            this.radioButtonShowAddBalloonWithMemo.Name = "radioButtonShowAddBalloonWithMemo";
            this.radioButtonShowAddBalloonWithMemo.Size = new System.Drawing.Size(155, 16);
            this.radioButtonShowAddBalloonWithMemo.TabIndex = 4;
            this.radioButtonShowAddBalloonWithMemo.Text = "吹き出しと写真以外の加筆";
            this.radioButtonShowAddBalloonWithMemo.UseVisualStyleBackColor = true;
            this.radioButtonShowAddBalloonWithMemo.CheckedChanged += new System.EventHandler(this.radioButtonShowAddBalloonWithMemo_CheckedChanged);
            // 
            // radioButtonShowAddPhotoWithMemo
            // 
            this.radioButtonShowAddPhotoWithMemo.AutoSize = true;
            this.radioButtonShowAddPhotoWithMemo.Location = new System.Drawing.Point(6, 62);
            this.radioButtonShowAddPhotoWithMemo.Name = "radioButtonShowAddPhotoWithMemo";
            this.radioButtonShowAddPhotoWithMemo.Size = new System.Drawing.Size(155, 16);
            this.radioButtonShowAddPhotoWithMemo.TabIndex = 3;
            this.radioButtonShowAddPhotoWithMemo.Text = "写真と吹き出し以外の加筆";
            this.radioButtonShowAddPhotoWithMemo.UseVisualStyleBackColor = true;
            this.radioButtonShowAddPhotoWithMemo.CheckedChanged += new System.EventHandler(this.radioButtonShowAddPhotoWithMemo_CheckedChanged);
            // 
            // radioButtonShowAddBalloon
            // 
            this.radioButtonShowAddBalloon.AutoSize = true;
            this.radioButtonShowAddBalloon.Location = new System.Drawing.Point(6, 84);
            this.radioButtonShowAddBalloon.Name = "radioButtonShowAddBalloon";
            this.radioButtonShowAddBalloon.Size = new System.Drawing.Size(86, 16);
            this.radioButtonShowAddBalloon.TabIndex = 2;
            this.radioButtonShowAddBalloon.Text = "吹き出しのみ";
            this.radioButtonShowAddBalloon.UseVisualStyleBackColor = true;
            this.radioButtonShowAddBalloon.CheckedChanged += new System.EventHandler(this.radioButtonShowAddBalloon_CheckedChanged);
            // 
            // radioButtonShowAddPhoto
            // 
            this.radioButtonShowAddPhoto.AutoSize = true;
            this.radioButtonShowAddPhoto.Location = new System.Drawing.Point(6, 40);
            this.radioButtonShowAddPhoto.Name = "radioButtonShowAddPhoto";
            this.radioButtonShowAddPhoto.Size = new System.Drawing.Size(68, 16);
            this.radioButtonShowAddPhoto.TabIndex = 1;
            this.radioButtonShowAddPhoto.Text = "写真のみ";
            this.radioButtonShowAddPhoto.UseVisualStyleBackColor = true;
            this.radioButtonShowAddPhoto.CheckedChanged += new System.EventHandler(this.radioButtonShowAddPhoto_CheckedChanged);
            // 
            // radioButtonShowAddAll
            // 
            this.radioButtonShowAddAll.AutoSize = true;
            this.radioButtonShowAddAll.Checked = true;
            this.radioButtonShowAddAll.Location = new System.Drawing.Point(6, 18);
            this.radioButtonShowAddAll.Name = "radioButtonShowAddAll";
            this.radioButtonShowAddAll.Size = new System.Drawing.Size(44, 16);
            this.radioButtonShowAddAll.TabIndex = 0;
            this.radioButtonShowAddAll.TabStop = true;
            this.radioButtonShowAddAll.Text = "全て";
            this.radioButtonShowAddAll.UseVisualStyleBackColor = true;
            this.radioButtonShowAddAll.CheckedChanged += new System.EventHandler(this.radioButtonShowAddAll_CheckedChanged);
            // 
            // EditFilterGroupBox
            // 
            this.EditFilterGroupBox.Controls.Add(this.EditFilterRadioButtonOther);
            this.EditFilterGroupBox.Controls.Add(this.EditFilterRadioButtonMyself);
            this.EditFilterGroupBox.Location = new System.Drawing.Point(9, 289);
            this.EditFilterGroupBox.Name = "EditFilterGroupBox";
            this.EditFilterGroupBox.Size = new System.Drawing.Size(240, 70);
            this.EditFilterGroupBox.TabIndex = 13;
            this.EditFilterGroupBox.TabStop = false;
            this.EditFilterGroupBox.Text = "EditFilterGroupBox";
            // 
            // EditFilterRadioButtonOther
            // 
            this.EditFilterRadioButtonOther.AutoSize = true;
            this.EditFilterRadioButtonOther.Location = new System.Drawing.Point(6, 42);
            this.EditFilterRadioButtonOther.Name = "EditFilterRadioButtonOther";
            this.EditFilterRadioButtonOther.Size = new System.Drawing.Size(51, 16);
            this.EditFilterRadioButtonOther.TabIndex = 1;
            this.EditFilterRadioButtonOther.Text = "Other";
            this.EditFilterRadioButtonOther.UseVisualStyleBackColor = true;
            this.EditFilterRadioButtonOther.CheckedChanged += new System.EventHandler(this.EditFilterRadioButtonOther_CheckedChanged);
            // 
            // EditFilterRadioButtonMyself
            // 
            this.EditFilterRadioButtonMyself.AutoSize = true;
            this.EditFilterRadioButtonMyself.Checked = true;
            this.EditFilterRadioButtonMyself.Location = new System.Drawing.Point(7, 19);
            this.EditFilterRadioButtonMyself.Name = "EditFilterRadioButtonMyself";
            this.EditFilterRadioButtonMyself.Size = new System.Drawing.Size(45, 16);
            this.EditFilterRadioButtonMyself.TabIndex = 0;
            this.EditFilterRadioButtonMyself.TabStop = true;
            this.EditFilterRadioButtonMyself.Text = "Own";
            this.EditFilterRadioButtonMyself.UseVisualStyleBackColor = true;
            this.EditFilterRadioButtonMyself.CheckedChanged += new System.EventHandler(this.EditFilterRadioButtonMyself_CheckedChanged);
            // 
            // PreviewFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(748, 396);
            this.Controls.Add(this.EditFilterGroupBox);
            this.Controls.Add(this.groupBoxShowAdd);
            this.Controls.Add(this.panelSheet);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxFilter);
            this.Controls.Add(this.panelUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewFilter";
            this.Text = "加筆表示の切替";
            this.panelUser.ResumeLayout(false);
            this.panelSheet.ResumeLayout(false);
            this.panelSheet.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            this.groupBoxShowAdd.ResumeLayout(false);
            this.groupBoxShowAdd.PerformLayout();
            this.EditFilterGroupBox.ResumeLayout(false);
            this.EditFilterGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panelUser;
        private System.Windows.Forms.ListView listViewUser;
        private System.Windows.Forms.ColumnHeader columnHeaderAuthorName;
        private System.Windows.Forms.ColumnHeader columnHeaderEditTime;
        private System.Windows.Forms.ColumnHeader columnHeaderGroup;
        private System.Windows.Forms.Panel panelSheet;
        private System.Windows.Forms.Label labelLayer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxLayerMaker;
        private System.Windows.Forms.GroupBox groupBoxFilter;
        private System.Windows.Forms.RadioButton radioButtonSheet;
        private System.Windows.Forms.RadioButton radioButtonHide;
        private System.Windows.Forms.RadioButton radioButtonShowAll;
        private System.Windows.Forms.RadioButton radioButtonUserSelect;
        private System.Windows.Forms.RadioButton radioButtonOneself;
        private System.Windows.Forms.GroupBox groupBoxShowAdd;
        private System.Windows.Forms.RadioButton radioButtonShowAddBalloon;
        private System.Windows.Forms.RadioButton radioButtonShowAddPhoto;
        private System.Windows.Forms.RadioButton radioButtonShowAddAll;
        private System.Windows.Forms.RadioButton radioButtonShowAddBalloonWithMemo;
        private System.Windows.Forms.RadioButton radioButtonShowAddPhotoWithMemo;
        private System.Windows.Forms.GroupBox EditFilterGroupBox;
        private System.Windows.Forms.RadioButton EditFilterRadioButtonOther;
        private System.Windows.Forms.RadioButton EditFilterRadioButtonMyself;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButton_personalsheets;
        private System.Windows.Forms.RadioButton radioButton_sharedsheets;
        private System.Windows.Forms.Label label_sheetkind;
    }
}
