using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PhotoAlbum;
using DalroVik.Properties;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 「写真帳」書式削除画面（ユーザー追加の書式・表紙を削除する）
    /// </summary>
    public class PhotoAlbumDeleteFormat : Form
    {
        /// <summary>
        /// 画面のモデル
        /// </summary>
        public PhotoAlbumDeleteFormatData photoAlbumDeleteFormatData;

        /// <summary>
        /// 書式を1件以上削除したか
        /// </summary>
        public bool DeleteFormat { get; protected set; }

        /// <summary>
        /// 初期選択の書式（シート名または書式名）
        /// </summary>
        protected string selectLayoutType;

        private List<DataRow> formatRows = new List<DataRow>();
        private List<DataRow> coverRows = new List<DataRow>();

        private System.ComponentModel.IContainer components = null;
        protected Label labelFormat;
        protected ComboBox comboBoxFormat;
        protected PictureBox pictureBoxFormat;
        protected Button buttonDelete;
        protected Label labelCover;
        protected ComboBox comboBoxCover;
        protected PictureBox pictureBoxCover;
        protected Button buttonDeleteCover;
        protected Button buttonClose;

        public PhotoAlbumDeleteFormat(string layoutType)
        {
            selectLayoutType = layoutType;
            InitializeComponent();
            this.Text = Resources.photoBookDelete;
        }

        #region 派生画面で切り替える項目
        protected virtual string MessageConfDeleteFormat { get { return Resources.msg_ConfDeleteFormat; } }
        protected virtual string MessageConfDeleteCover { get { return Resources.msg_ConfDeleteCover; } }
        protected virtual bool HasCover { get { return true; } }
        protected virtual DataTable FormatTable { get { return photoAlbumDeleteFormatData.photoAlbumFormatTable; } }
        protected virtual DataTable CoverTable { get { return photoAlbumDeleteFormatData.photoAlbumCoverTable; } }

        protected virtual void CreateData()
        {
            photoAlbumDeleteFormatData.CreateFormatData();
            photoAlbumDeleteFormatData.CreateCoverData();
        }

        protected virtual bool DeleteFormatData(string layoutType)
        {
            return photoAlbumDeleteFormatData.DeleteFormat(layoutType);
        }

        protected virtual bool DeleteCoverData(string coverName)
        {
            return photoAlbumDeleteFormatData.DeleteCover(coverName);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            labelCover.Visible = comboBoxCover.Visible = pictureBoxCover.Visible = buttonDeleteCover.Visible = HasCover;
            if (!HasCover)
            {
                buttonClose.Top = pictureBoxFormat.Bottom + 12;
                this.ClientSize = new Size(this.ClientSize.Width, buttonClose.Bottom + 12);
            }
            CreateData();
            SetList();
        }

        /// <summary>
        /// 削除できる（ユーザー追加の）書式と表紙の一覧を設定する
        /// </summary>
        private void SetList()
        {
            formatRows.Clear();
            comboBoxFormat.Items.Clear();
            foreach (DataRow row in FormatTable.Rows)
            {
                if ((PhotoAlbumFormatMountingType)row["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
                {
                    formatRows.Add(row);
                    comboBoxFormat.Items.Add((string)row["LayoutType"]);
                    if (selectLayoutType == (string)row["LayoutType"]
                        || (FormatTable.Columns.Contains("SheetName") && selectLayoutType == (string)row["SheetName"]))
                    {
                        comboBoxFormat.SelectedIndex = comboBoxFormat.Items.Count - 1;
                    }
                }
            }
            if (comboBoxFormat.SelectedIndex < 0 && comboBoxFormat.Items.Count > 0)
            {
                comboBoxFormat.SelectedIndex = 0;
            }
            buttonDelete.Enabled = comboBoxFormat.Items.Count > 0;
            pictureBoxFormat.Image = comboBoxFormat.SelectedIndex >= 0 ? formatRows[comboBoxFormat.SelectedIndex]["ThumbnailCustom"] as Image : null;

            if (HasCover)
            {
                coverRows.Clear();
                comboBoxCover.Items.Clear();
                foreach (DataRow row in CoverTable.Rows)
                {
                    coverRows.Add(row);
                    comboBoxCover.Items.Add((string)row["LayoutType"]);
                }
                if (comboBoxCover.Items.Count > 0)
                {
                    comboBoxCover.SelectedIndex = 0;
                }
                buttonDeleteCover.Enabled = comboBoxCover.Items.Count > 0;
                pictureBoxCover.Image = comboBoxCover.SelectedIndex >= 0 ? coverRows[comboBoxCover.SelectedIndex]["ThumbnailCustom"] as Image : null;
            }
        }

        private void comboBoxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxFormat.SelectedIndex >= 0)
            {
                pictureBoxFormat.Image = formatRows[comboBoxFormat.SelectedIndex]["ThumbnailCustom"] as Image;
            }
        }

        private void comboBoxCover_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxCover.SelectedIndex >= 0)
            {
                pictureBoxCover.Image = coverRows[comboBoxCover.SelectedIndex]["ThumbnailCustom"] as Image;
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (comboBoxFormat.SelectedIndex < 0)
            {
                return;
            }
            string layoutType = (string)formatRows[comboBoxFormat.SelectedIndex]["LayoutType"];
            if (MessageBox.Show(this, string.Format(MessageConfDeleteFormat, layoutType), Resources.ApplicationTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            bool ret = DeleteFormatData(layoutType);
            this.Cursor = Cursors.Default;
            if (ret)
            {
                DeleteFormat = true;
                SetList();
                MessageBox.Show(this, Resources.msg_DeleteLayoutType, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, Resources.err_DeleteLayoutType, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void buttonDeleteCover_Click(object sender, EventArgs e)
        {
            if (comboBoxCover.SelectedIndex < 0)
            {
                return;
            }
            DataRow row = coverRows[comboBoxCover.SelectedIndex];
            if (MessageBox.Show(this, string.Format(MessageConfDeleteCover, (string)row["LayoutType"]), Resources.ApplicationTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            bool ret = DeleteCoverData((string)row["SheetName"]);
            this.Cursor = Cursors.Default;
            if (ret)
            {
                DeleteFormat = true;
                SetList();
                MessageBox.Show(this, Resources.msg_DeleteCover, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, Resources.err_DeleteCover, Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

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
            this.labelFormat = new System.Windows.Forms.Label();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.pictureBoxFormat = new System.Windows.Forms.PictureBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelCover = new System.Windows.Forms.Label();
            this.comboBoxCover = new System.Windows.Forms.ComboBox();
            this.pictureBoxCover = new System.Windows.Forms.PictureBox();
            this.buttonDeleteCover = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCover)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.Location = new System.Drawing.Point(12, 15);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.TabIndex = 0;
            this.labelFormat.Text = DalroVik.Properties.Resources.name;
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Location = new System.Drawing.Point(80, 12);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(200, 20);
            this.comboBoxFormat.TabIndex = 1;
            this.comboBoxFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormat_SelectedIndexChanged);
            // 
            // pictureBoxFormat
            // 
            this.pictureBoxFormat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxFormat.Location = new System.Drawing.Point(80, 40);
            this.pictureBoxFormat.Name = "pictureBoxFormat";
            this.pictureBoxFormat.Size = new System.Drawing.Size(160, 160);
            this.pictureBoxFormat.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxFormat.TabIndex = 2;
            this.pictureBoxFormat.TabStop = false;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(290, 10);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = DalroVik.Properties.Resources.delete;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelCover
            // 
            this.labelCover.AutoSize = true;
            this.labelCover.Location = new System.Drawing.Point(12, 215);
            this.labelCover.Name = "labelCover";
            this.labelCover.TabIndex = 4;
            this.labelCover.Text = DalroVik.Properties.Resources.cover;
            // 
            // comboBoxCover
            // 
            this.comboBoxCover.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCover.Location = new System.Drawing.Point(80, 212);
            this.comboBoxCover.Name = "comboBoxCover";
            this.comboBoxCover.Size = new System.Drawing.Size(200, 20);
            this.comboBoxCover.TabIndex = 5;
            this.comboBoxCover.SelectedIndexChanged += new System.EventHandler(this.comboBoxCover_SelectedIndexChanged);
            // 
            // pictureBoxCover
            // 
            this.pictureBoxCover.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxCover.Location = new System.Drawing.Point(80, 240);
            this.pictureBoxCover.Name = "pictureBoxCover";
            this.pictureBoxCover.Size = new System.Drawing.Size(160, 160);
            this.pictureBoxCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCover.TabIndex = 6;
            this.pictureBoxCover.TabStop = false;
            // 
            // buttonDeleteCover
            // 
            this.buttonDeleteCover.Location = new System.Drawing.Point(290, 210);
            this.buttonDeleteCover.Name = "buttonDeleteCover";
            this.buttonDeleteCover.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteCover.TabIndex = 7;
            this.buttonDeleteCover.Text = DalroVik.Properties.Resources.delete;
            this.buttonDeleteCover.UseVisualStyleBackColor = true;
            this.buttonDeleteCover.Click += new System.EventHandler(this.buttonDeleteCover_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(290, 412);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = DalroVik.Properties.Resources.close;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // PhotoAlbumDeleteFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(377, 447);
            this.Controls.Add(this.labelFormat);
            this.Controls.Add(this.comboBoxFormat);
            this.Controls.Add(this.pictureBoxFormat);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.labelCover);
            this.Controls.Add(this.comboBoxCover);
            this.Controls.Add(this.pictureBoxCover);
            this.Controls.Add(this.buttonDeleteCover);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhotoAlbumDeleteFormat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCover)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
