using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PhotoAlbum;
using Utility;
using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「写真帳」書式登録画面（エクセルファイルのシートを書式・表紙としてテンプレートへ追加する）
    /// </summary>
    public class PhotoAlbumAddFormat : Form
    {
        /// <summary>
        /// 画面のモデル
        /// </summary>
        public PhotoAlbumAddFormatData photoAlbumAddFormatData;

        /// <summary>
        /// 書式を1件以上登録したか
        /// </summary>
        public bool AddFormat { get; protected set; }

        /// <summary>
        /// 読み込んだエクセルファイル
        /// </summary>
        protected string fileName = "";

        private System.ComponentModel.IContainer components = null;
        protected Label labelDrop;
        protected TextBox textBoxFile;
        protected Button buttonFile;
        protected Label labelSheet;
        protected ListBox listBoxSheet;
        protected PictureBox pictureBoxSheet;
        protected CheckBox checkBoxCover;
        protected Label labelName;
        protected TextBox textBoxName;
        protected Button buttonRegist;
        protected Button buttonClose;

        public PhotoAlbumAddFormat()
        {
            InitializeComponent();
            this.Text = Resources.photoBookAdd;
        }

        #region 派生画面で切り替える項目
        /// <summary>
        /// Derived forms override these members. The base ones read photoAlbumAddFormatData without
        /// a null check, so it must be set before the form loads or OpenFile is called.
        /// </summary>
        protected virtual PhotoAlbumAddFormatData Data { get { return photoAlbumAddFormatData; } }
        protected virtual string CheckErrorMessage { get { return photoAlbumAddFormatData.ErrorMessage; } }
        protected virtual string MessageDrag { get { return Resources.msg_DragExcel2Photobook; } }
        protected virtual string MessageMacro { get { return Resources.msg_MacroVBANotSupported; } }
        protected virtual string MessageConfAddFormat { get { return Resources.msg_ConfPhotoAlbumAddFormat; } }
        protected virtual string MessageConfAddCover { get { return Resources.msg_ConfPhotoAlbumAddCover; } }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            labelDrop.Text = MessageDrag;
        }

        #region ファイル読み込み
        private void buttonFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Resources.FilterPhotoAlbumFormat;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    OpenFile(dlg.FileName);
                }
            }
        }

        private void Form_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; with None, DragDrop is not raised.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Form_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                // Only the first of several dropped files is used.
                OpenFile(files[0]);
            }
        }

        /// <summary>
        /// エクセルファイルを解析し、登録できるシートを一覧にする
        /// </summary>
        public void OpenFile(string file)
        {
            string ext = Path.GetExtension(file).ToLower();
            // The .xlsm check runs before anything changes, so the previous file and its sheet
            // list stay as they were.
            if (ext == ".xlsm")
            {
                MessageBox.Show(this, MessageMacro, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Registration pairs fileName with a row of the table built from this file, so
                // both are set from the same analysis.
                fileName = file;
                textBoxFile.Text = file;
                Data.CheckFormat(file);
                Data.CreateFormatTable();
                if (Data.photoAlbumFormatTable.Rows.Count > 0)
                {
                    // Thumbnails are made only when at least one sheet can be registered.
                    Data.CreateFormatImage(file);
                }
            }
            finally
            {
                // The cursor is restored even when the analysis throws; an exception then skips
                // the list rebuild below.
                this.Cursor = Cursors.Default;
            }

            SetSheetList();
            if (Data.photoAlbumFormatTable.Rows.Count == 0)
            {
                MessageBox.Show(this, Resources.err_FormatAnalysis + "\n" + CheckErrorMessage, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// シート一覧の設定
        /// </summary>
        protected virtual void SetSheetList()
        {
            listBoxSheet.Items.Clear();
            foreach (DataRow row in Data.photoAlbumFormatTable.Rows)
            {
                // The sheet name is also the key for Rows.Find in SelectedRow. The table needs a
                // primary key on it, or Find throws MissingPrimaryKeyException.
                listBoxSheet.Items.Add((string)row["SheetName"]);
            }
            if (listBoxSheet.Items.Count > 0)
            {
                // Raises SelectedIndexChanged, which shows the first sheet's thumbnail.
                listBoxSheet.SelectedIndex = 0;
            }
            else
            {
                // Cleared here so an earlier file's thumbnail does not stay after a file with no
                // usable sheets.
                pictureBoxSheet.Image = null;
            }
        }

        private void listBoxSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow row = SelectedRow();
            // A missing or non-image thumbnail value shows as an empty picture.
            pictureBoxSheet.Image = row != null ? row["ThumbnailCustom"] as Image : null;
        }

        protected DataRow SelectedRow()
        {
            if (listBoxSheet.SelectedItem == null)
            {
                return null;
            }
            return Data.photoAlbumFormatTable.Rows.Find((string)listBoxSheet.SelectedItem);
        }
        #endregion

        #region 登録
        private void buttonRegist_Click(object sender, EventArgs e)
        {
            DataRow row = SelectedRow();
            if (row == null)
            {
                MessageBox.Show(this, Resources.SheetSelect, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Surrounding spaces are removed, so a name of only spaces counts as empty.
            string name = textBoxName.Text.Trim();
            if (!CheckName(name, checkBoxCover.Checked))
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                Regist(row, name);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 書式名のチェック（エラー時はメッセージを表示して false）
        /// </summary>
        protected bool CheckName(string name, bool cover)
        {
            // Checks run in this order and only the first failure is shown.
            string message = null;
            if (string.IsNullOrEmpty(name))
            {
                message = cover ? Resources.msg_InputCoverName : Resources.msg_InputLayoutType;
            }
            else if (Data.CheckProhibitionCharacter(name))
            {
                message = Resources.msg_ProhibitedCharacters;
            }
            else if (IsReservedName(name, cover))
            {
                message = Resources.err_ReservedNameReportCover;
            }
            else if (Data.IsOverlapLayoutType(name))
            {
                message = cover ? Resources.err_OverlapCoverName : Resources.err_OverlapLayoutType;
            }

            if (message != null)
            {
                MessageBox.Show(this, message, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表紙の接頭辞で始まる書式名は使えない
        /// </summary>
        protected virtual bool IsReservedName(string name, bool cover)
        {
            // Cover names are stored with the COVER prefix added, so a format name may not start
            // with it (case-insensitive, current culture). Cover names themselves are not checked.
            return !cover && name.StartsWith(PhotoAlbumData.COVER, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// 選択シートを書式または表紙として登録する
        /// </summary>
        protected virtual void Regist(DataRow row, string name)
        {
            bool cover = checkBoxCover.Checked;
            string sheet = (string)row["SheetName"];
            // The confirmation text takes the name as its {0} argument; declining registers
            // nothing.
            if (MessageBox.Show(this, string.Format(cover ? MessageConfAddCover : MessageConfAddFormat, name), Resources.ApplicationTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            bool ret;
            if (cover)
            {
                // HPageBreaks and VPageBreaks must hold int values; any other type throws on the
                // cast.
                ret = Data.AddCover(fileName, sheet, PhotoAlbumData.COVER + name, (int)row["HPageBreaks"], (int)row["VPageBreaks"]);
            }
            else
            {
                ret = Data.AddFormat(fileName, sheet, name, (int)row["HPageBreaks"], (int)row["VPageBreaks"]);
            }
            ShowRegistResult(ret, cover);
        }

        protected void ShowRegistResult(bool ret, bool cover)
        {
            if (ret)
            {
                // Once set, AddFormat never goes back to false. The form stays open so more sheets
                // can be registered.
                AddFormat = true;
                textBoxName.Text = "";
                MessageBox.Show(this, cover ? Resources.msg_AddCover : Resources.msg_AddLayoutType, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, cover ? Resources.err_AddCover : Resources.err_AddFormat, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            this.labelDrop = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonFile = new System.Windows.Forms.Button();
            this.labelSheet = new System.Windows.Forms.Label();
            this.listBoxSheet = new System.Windows.Forms.ListBox();
            this.pictureBoxSheet = new System.Windows.Forms.PictureBox();
            this.checkBoxCover = new System.Windows.Forms.CheckBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonRegist = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSheet)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDrop
            // 
            this.labelDrop.Location = new System.Drawing.Point(12, 9);
            this.labelDrop.Name = "labelDrop";
            this.labelDrop.Size = new System.Drawing.Size(440, 30);
            this.labelDrop.TabIndex = 0;
            // 
            // textBoxFile
            // 
            this.textBoxFile.Location = new System.Drawing.Point(12, 42);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.ReadOnly = true;
            this.textBoxFile.Size = new System.Drawing.Size(360, 19);
            this.textBoxFile.TabIndex = 1;
            // 
            // buttonFile
            // 
            this.buttonFile.Location = new System.Drawing.Point(378, 40);
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.Size = new System.Drawing.Size(75, 23);
            this.buttonFile.TabIndex = 2;
            this.buttonFile.Text = DalroVik.Properties.Resources.reference;
            this.buttonFile.UseVisualStyleBackColor = true;
            this.buttonFile.Click += new System.EventHandler(this.buttonFile_Click);
            // 
            // labelSheet
            // 
            this.labelSheet.AutoSize = true;
            this.labelSheet.Location = new System.Drawing.Point(12, 72);
            this.labelSheet.Name = "labelSheet";
            this.labelSheet.TabIndex = 3;
            this.labelSheet.Text = DalroVik.Properties.Resources.SheetName;
            // 
            // listBoxSheet
            // 
            this.listBoxSheet.Location = new System.Drawing.Point(12, 90);
            this.listBoxSheet.Name = "listBoxSheet";
            this.listBoxSheet.Size = new System.Drawing.Size(200, 208);
            this.listBoxSheet.TabIndex = 4;
            this.listBoxSheet.SelectedIndexChanged += new System.EventHandler(this.listBoxSheet_SelectedIndexChanged);
            // 
            // pictureBoxSheet
            // 
            this.pictureBoxSheet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxSheet.Location = new System.Drawing.Point(222, 90);
            this.pictureBoxSheet.Name = "pictureBoxSheet";
            this.pictureBoxSheet.Size = new System.Drawing.Size(230, 208);
            this.pictureBoxSheet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxSheet.TabIndex = 5;
            this.pictureBoxSheet.TabStop = false;
            // 
            // checkBoxCover
            // 
            this.checkBoxCover.AutoSize = true;
            this.checkBoxCover.Location = new System.Drawing.Point(12, 308);
            this.checkBoxCover.Name = "checkBoxCover";
            this.checkBoxCover.TabIndex = 6;
            this.checkBoxCover.Text = DalroVik.Properties.Resources.registerCover;
            this.checkBoxCover.UseVisualStyleBackColor = true;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 338);
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 7;
            this.labelName.Text = DalroVik.Properties.Resources.name;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(90, 335);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(282, 19);
            this.textBoxName.TabIndex = 8;
            // 
            // buttonRegist
            // 
            this.buttonRegist.Location = new System.Drawing.Point(378, 333);
            this.buttonRegist.Name = "buttonRegist";
            this.buttonRegist.Size = new System.Drawing.Size(75, 23);
            this.buttonRegist.TabIndex = 9;
            this.buttonRegist.Text = DalroVik.Properties.Resources.photoBookRegist;
            this.buttonRegist.UseVisualStyleBackColor = true;
            this.buttonRegist.Click += new System.EventHandler(this.buttonRegist_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(378, 368);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = DalroVik.Properties.Resources.close;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // PhotoAlbumAddFormat
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(464, 402);
            this.Controls.Add(this.labelDrop);
            this.Controls.Add(this.textBoxFile);
            this.Controls.Add(this.buttonFile);
            this.Controls.Add(this.labelSheet);
            this.Controls.Add(this.listBoxSheet);
            this.Controls.Add(this.pictureBoxSheet);
            this.Controls.Add(this.checkBoxCover);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonRegist);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhotoAlbumAddFormat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSheet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
