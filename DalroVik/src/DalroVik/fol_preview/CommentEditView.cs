/*
 * Shows a pin's title and comments as nine label/content rows in a two-column grid for editing.
 * SetViewData copies and pads the caller's lists to nine entries and rebuilds the rows, and
 * GetListViewData reads every cell back into two lists with the title at index 0. The OK and
 * Cancel buttons only set DialogResult and close, so the grid keeps its edits either way. Users
 * cannot add or delete rows, so the nine rows stay fixed.
 */
namespace DalroVik.fol_preview
{
    using Properties;
    using System.Collections.Generic;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    /// <summary>
    /// Edits a pin's title and comments as a fixed grid of label/content rows.
    /// </summary>
    public class CommentEditView : Form
    {
        /// <summary>
        /// One title row plus eight comment rows.
        /// </summary>
        private const int MAX_ROW = 9;

        private IContainer components;
        private DataGridView CommentEdit_DataGridView;
        private Button CommentEdit_ButtonOK;
        private Button CommentEdit_ButtonCancel;
        private DataGridViewTextBoxColumn CommentEdit_ColumnItem;
        private DataGridViewTextBoxColumn CommentEdit_ColumnContents;

        public CommentEditView()
        {
            this.InitializeComponent();
            // Cells use the form's font family and size, with the style forced to Regular.
            CommentEdit_DataGridView.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Copies the inputs first, so the caller's lists are never modified. Null lists throw in
        /// AddRange. Entries past the ninth row are ignored.
        /// </summary>
        public void SetViewData(string title, string no, List<String> item, List<String> contents)
        {
            List<String> listItem = new List<String>();
            List<String> listContent = new List<String>();
            listItem.AddRange(item);
            listContent.AddRange(contents);

            // Without this, a second call would append nine more rows, and GetListViewData would
            // return eighteen entries per list.
            CommentEdit_DataGridView.Rows.Clear();
            // For example, title "Pin" and no "12" give the caption "Pin (12)".
            this.Text = title + " (" + no + ")";
            CommentEdit_DataGridView.Columns[0].HeaderText = Resources.item;
            CommentEdit_DataGridView.Columns[1].HeaderText = Resources.contentJ;
            // Row 0 always holds the title. Its label comes from resources and its content from
            // the title argument.
            listItem.Insert(0, Resources.Title);
            // The title is also the content of row 0, so editing that cell changes the title that
            // GetListViewData returns at index 0.
            listContent.Insert(0, title);
            if (listItem.Count != MAX_ROW)
            {
                // Missing labels are numbered by row. For example, 3 items give 4 labels after the
                // title, so Comment4 to Comment8 are added.
                for (int i = listItem.Count; i < MAX_ROW; i++)
                {
                    if (0 <= (i - 1) && (i-1) <= (MAX_ROW-2))
                    {
                        listItem.Add(Resources.Comment + i);
                    }
                }
            }
            // Missing contents become empty strings, so both lists reach nine entries before rows
            // are added.
            if (listContent.Count != MAX_ROW)
            {
                for (int i = listContent.Count; i < MAX_ROW; i++)
                {
                    listContent.Add("");
                }
            }
            // Both lists have at least nine entries here, so indexing 0 to 8 cannot fail, and
            // longer lists are cut off.
            for (int i = 0; i < MAX_ROW; i++)
            {
                CommentEdit_DataGridView.Rows.Add(new object[] { listItem[i], listContent[i] });
            }
            // Only the title row's label cell is locked. Its content and every other label stay
            // editable.
            CommentEdit_DataGridView[0, 0].ReadOnly = true;
        }

        /// <summary>
        /// Fills the given lists in place, or new ones when null. Index 0 is the title row. Column
        /// 0 goes to item and every other column goes to contents.
        /// </summary>
        public void GetListViewData(ref List<String> item, ref List<String> contents)
        {
            if (item == null)
            {
                item = new List<string>();
            }
            if (contents == null)
            {
                contents = new List<string>();
            }
            // Existing entries are dropped, so the lists hold only the grid's values.
            item.Clear();
            contents.Clear();
            foreach (DataGridViewRow row in CommentEdit_DataGridView.Rows)
            {
                // With two columns, each row adds one entry to each list, so nine rows give nine
                // items and nine contents.
                for (int i = 0; i < CommentEdit_DataGridView.ColumnCount; i++)
                {
                    if (i == 0)
                    {
                        // Convert.ToString turns a null cell value into an empty string, so empty
                        // cells come back as "".
                        item.Add(Convert.ToString(row.Cells[i].Value));
                    }
                    else
                    {
                        contents.Add(Convert.ToString(row.Cells[i].Value));
                    }
                }
            }
        }

        private void CommentEdit_ButtonOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void CommentEdit_ButtonCancel_Click(object sender, EventArgs e)
        {
            // Edits stay in the grid, and only the Cancel result tells this apart from OK.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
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
        /// Columns are not sortable, so the row order always matches the order SetViewData adds and
        /// GetListViewData reads.
        /// </summary>
        private void InitializeComponent()
        {
            CommentEdit_DataGridView = new DataGridView();
            CommentEdit_ButtonOK = new Button();
            CommentEdit_ButtonCancel = new Button();
            CommentEdit_ColumnItem = new DataGridViewTextBoxColumn();
            CommentEdit_ColumnContents = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(CommentEdit_DataGridView)).BeginInit();
            SuspendLayout();
            CommentEdit_DataGridView.AllowUserToAddRows = false;
            CommentEdit_DataGridView.AllowUserToDeleteRows = false;
            CommentEdit_DataGridView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            CommentEdit_DataGridView.BorderStyle = BorderStyle.Fixed3D;
            CommentEdit_DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CommentEdit_DataGridView.Columns.AddRange(new DataGridViewColumn[] {
            CommentEdit_ColumnItem,
            CommentEdit_ColumnContents});
            CommentEdit_DataGridView.Location = new System.Drawing.Point(12, 12);
            CommentEdit_DataGridView.Name = "CommentEdit_DataGridView";
            CommentEdit_DataGridView.RowHeadersVisible = false;
            CommentEdit_DataGridView.RowTemplate.Height = 21;
            CommentEdit_DataGridView.Size = new System.Drawing.Size(415, 178);
            CommentEdit_DataGridView.TabIndex = 0;
            CommentEdit_ButtonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            CommentEdit_ButtonOK.Location = new System.Drawing.Point(271, 194);
            CommentEdit_ButtonOK.Name = "CommentEdit_ButtonOK";
            CommentEdit_ButtonOK.Size = new System.Drawing.Size(75, 23);
            CommentEdit_ButtonOK.TabIndex = 1;
            CommentEdit_ButtonOK.Text = "OK";
            CommentEdit_ButtonOK.UseVisualStyleBackColor = true;
            CommentEdit_ButtonOK.Click += new EventHandler(this.CommentEdit_ButtonOK_Click);
            CommentEdit_ButtonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            CommentEdit_ButtonCancel.Location = new System.Drawing.Point(352, 194);
            CommentEdit_ButtonCancel.Name = "CommentEdit_ButtonCancel";
            CommentEdit_ButtonCancel.Size = new System.Drawing.Size(75, 23);
            CommentEdit_ButtonCancel.TabIndex = 2;
            CommentEdit_ButtonCancel.Text = "Cancel";
            CommentEdit_ButtonCancel.UseVisualStyleBackColor = true;
            CommentEdit_ButtonCancel.Click += new EventHandler(this.CommentEdit_ButtonCancel_Click);
            CommentEdit_ColumnItem.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            CommentEdit_ColumnItem.HeaderText = "Item";
            CommentEdit_ColumnItem.Name = "CommentEdit_ColumnItem";
            CommentEdit_ColumnItem.SortMode = DataGridViewColumnSortMode.NotSortable;
            CommentEdit_ColumnContents.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            CommentEdit_ColumnContents.HeaderText = "Contents";
            CommentEdit_ColumnContents.Name = "CommentEdit_ColumnContents";
            CommentEdit_ColumnContents.SortMode = DataGridViewColumnSortMode.NotSortable;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(439, 219);
            Controls.Add(CommentEdit_ButtonCancel);
            Controls.Add(CommentEdit_ButtonOK);
            Controls.Add(CommentEdit_DataGridView);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "CommentEditView";
            Text = "CommentEditView";
            ((System.ComponentModel.ISupportInitialize)(CommentEdit_DataGridView)).EndInit();
            ResumeLayout(false);
        }
    }
}
