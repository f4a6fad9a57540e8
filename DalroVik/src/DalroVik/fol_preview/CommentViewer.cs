/*
 * Shows a resizable tool window with eight comment rows, each a title and a content text, taken
 * from an assigned CommentViewModel. The caller must set commentViewModel before the form is
 * shown, since OnShown reads it to build the caption and fill the list. Window position and client
 * size are read from application settings on load and written back whenever the form closes. In
 * the list, Ctrl+A selects every row and Ctrl+C copies the selected rows to the clipboard as
 * tab-separated lines.
 */
namespace DalroVik.fol_preview
{
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    public class CommentViewer : Form
    {
        /// <summary>
        /// Fixed row count: model lists shorter than this leave empty contents, and entries past
        /// index 7 are never shown.
        /// </summary>
        private const int COMMENT_MAX = 8;

        private IContainer components;
        private Button buttonClose;
        private ListView listViewComment;
        private ColumnHeader columnHeaderComment;
        private ColumnHeader columnHeaderContent;

        public CommentViewModel commentViewModel { get; set; }

        public CommentViewer()
        {
            this.InitializeComponent();

            // Resource strings replace the designer texts; the caption is set again in OnShown.
            this.buttonClose.Text = Resources.windowClose;
            this.columnHeaderComment.Text = Resources.item;
            this.columnHeaderContent.Text = Resources.contentJ;
            this.Text = Resources.commentList; 
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplySettings();
        }

        protected override void OnShown(EventArgs e)
        {
            // commentViewModel must be assigned by now, or this line throws.
            this.Text = commentViewModel.Title + " (" + commentViewModel.PinName + ")";
            SetListViewComment();
            base.OnShown(e);
        }

        protected virtual void ApplySettings()
        {
            // The default location is kept so it can be restored if the saved one lies off screen.
            System.Drawing.Point point = Location;
            Location = Properties.Settings.Default.CommentViewerLocation;
            ClientSize = Properties.Settings.Default.CommentViewerSize;
            // If the restored bounds do not overlap the working area of the form's screen at all,
            // the earlier location comes back while the saved size stays.
            if (!System.Windows.Forms.Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
            {
                Location = point;
            }
        }

        protected virtual void SaveSettings()
        {
            Properties.Settings.Default.CommentViewerLocation = Location;
            Properties.Settings.Default.CommentViewerSize = ClientSize;
            Properties.Settings.Default.Save();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Runs on every close, including through the Close button, so the last position is
            // always stored.
            SaveSettings();
            base.OnFormClosing(e);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Maps indexes 0 to 7 to the resource titles Comment1 to Comment8; any other index gives
        /// an empty string.
        /// </summary>
        private String GetCommentTitleDelault(int index)
        {
            string title = "";
            switch (index)
            {
                case 0:
                    title = Resources.Comment1;
                    break;
                case 1:
                    title = Resources.Comment2;
                    break;
                case 2:
                    title = Resources.Comment3;
                    break;
                case 3:
                    title = Resources.Comment4;
                    break;
                case 4:
                    title = Resources.Comment5;
                    break;
                case 5:
                    title = Resources.Comment6;
                    break;
                case 6:
                    title = Resources.Comment7;
                    break;
                case 7:
                    title = Resources.Comment8;
                    break;
                default:
                    break;
            }
            return title;
        }

        private void SetListViewComment()
        {
            string title = ""; ;
            string comment = ""; ;

            // Removes the designer's preset rows and any rows from an earlier showing.
            listViewComment.Items.Clear();

            listViewComment.BeginUpdate();
            // Always adds COMMENT_MAX rows. For example, with i = 2 and only two stored titles,
            // the title falls back to Resources.Comment3, and the content stays empty if
            // lineComment has fewer than three entries.
            for (int i = 0; i < COMMENT_MAX; i++)
            {
                title = "";
                if (i < commentViewModel.commentTitle.Count)
                {
                    title = commentViewModel.commentTitle[i];
                }
                // A null or empty stored title also falls back to the default title.
                if (String.IsNullOrEmpty(title))
                {
                    title = GetCommentTitleDelault(i);
                }

                comment = "";
                if(i < commentViewModel.lineComment.Count)
                {
                    comment = commentViewModel.lineComment[i];
                }

                // The second argument is an image index equal to the current item count, from 0 to
                // 7.
                ListViewItem item = new ListViewItem(new string[] { title, comment }, listViewComment.Items.Count);
                listViewComment.Items.Add(item);
            }
            listViewComment.EndUpdate();
        }

        private void listViewComment_KeyDown(object sender, KeyEventArgs e)
        {
            // Both shortcuts require Control; other keys are ignored.
            if ((e.KeyCode == Keys.C) && (e.Control == true))
            {
                ClipBordCopy();
            }
            if ((e.KeyCode == Keys.A) && (e.Control == true))
            {
                listViewComment.BeginUpdate();
                for (int i = 0; i < listViewComment.Items.Count; i++)
                {
                    listViewComment.Items[i].Selected = true;
                }
                listViewComment.EndUpdate();
            }
        }

        private void ClipBordCopy()
        {
             string SelectedText = "";

            foreach (ListViewItem item in listViewComment.SelectedItems)
            {
                // Each row becomes title, tab, content and CRLF; SubItems[1] exists because every
                // row built above has two columns.
                SelectedText += item.Text + "\t" + item.SubItems[1].Text + "\r\n";
            }

            // With no selection nothing is copied, and the clipboard keeps its old contents.
            if (!String.IsNullOrEmpty(SelectedText))
            {
                Clipboard.SetText(SelectedText);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the Close button with DialogResult Cancel, a two-column details list with
        /// full-row selection and grid lines, and eight preset rows that SetListViewComment later
        /// clears.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "コメント１",
            "壁１：汚れ"}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "コメント２",
            "壁１：清掃"}, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "コメント３",
            "見本商会"}, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "コメント４",
            "2016/12/08"}, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "コメント５",
            "2016/12/12"}, -1);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
            "コメント６",
            "担当者Ａ"}, -1);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("コメント７");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("コメント８");
            this.buttonClose = new System.Windows.Forms.Button();
            this.listViewComment = new System.Windows.Forms.ListView();
            this.columnHeaderComment = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderContent = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // buttonClose
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Location = new System.Drawing.Point(365, 184);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(59, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // listViewComment
            this.listViewComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewComment.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderComment,
            this.columnHeaderContent});
            this.listViewComment.FullRowSelect = true;
            this.listViewComment.GridLines = true;
            this.listViewComment.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8});
            this.listViewComment.Location = new System.Drawing.Point(12, 12);
            this.listViewComment.Name = "listViewComment";
            this.listViewComment.Size = new System.Drawing.Size(412, 164);
            this.listViewComment.TabIndex = 0;
            this.listViewComment.UseCompatibleStateImageBehavior = false;
            this.listViewComment.View = System.Windows.Forms.View.Details;
            this.listViewComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewComment_KeyDown);
            // columnHeaderComment
            this.columnHeaderComment.Text = "項目";
            this.columnHeaderComment.Width = 100;
            // columnHeaderContent
            this.columnHeaderContent.Text = "内容";
            this.columnHeaderContent.Width = 300;
            // CommentViewer
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 219);
            this.Controls.Add(this.listViewComment);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CommentViewer";
            this.Text = "コメント一覧";
            this.ResumeLayout(false);
        }
    }
}
