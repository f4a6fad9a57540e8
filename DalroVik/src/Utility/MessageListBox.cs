/*
 * Shows a caption, a message line and a multi-select list of strings. Ctrl+C copies the selected
 * lines and Ctrl+A selects every line. The caption, message and list go into fields through the
 * setters or the three-argument constructor. The Load handler is the only place that puts them
 * into the controls, so calling a setter after the form has loaded changes nothing on screen.
 * SetListData copies the list, so later changes to the caller's list don't reach the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalroVik.Properties;

namespace Utility
{
    public class MessageListBox : Form
    {
        private string Caption { get; set; }

        private string Message { get; set; }

        /// <summary>
        /// ListBoxに表示する対象データ
        /// </summary>
        private List<string> listData = new List<string>();

        public void SetCaption(string caption)
        {
            Caption = caption;
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetListData(List<string> data)
        {
            this.listData = new List<string>(data);
        }

        public MessageListBox()
        {
            InitializeComponent();
        }

        public MessageListBox(string caption, string message, List<string> listData)
        {
            SetCaption(caption);
            SetMessage(message);
            SetListData(listData);
            // The setters above only fill fields, so they may run before InitializeComponent. The
            // button text has to be set after InitializeComponent, which would otherwise overwrite
            // it with the designer text.
            InitializeComponent();
            this.buttonClose.Text = Resources.windowClose;
        }

        private void MessageListBox_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            this.Text = Caption;
            this.labelMessage.Text = Message;

            // Clearing first keeps a repeated Load from doubling the items. BeginUpdate and
            // EndUpdate hold off redrawing while the whole array is added.
            this.listBoxData.Items.Clear();
            this.listBoxData.BeginUpdate();
            this.listBoxData.Items.AddRange(this.listData.ToArray());
            this.listBoxData.EndUpdate();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void listBoxData_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Control)
            {
                ClipBordCopy();
            }
            if (e.KeyCode == Keys.A && e.Control)
            {
                // Hiding the list while items are selected one by one avoids showing a repaint for
                // each SetSelected call.
                this.listBoxData.Visible = false;
                for (int i = 0; i < this.listBoxData.Items.Count; i++)
                {
                    this.listBoxData.SetSelected(i, true);
                }
                this.listBoxData.Visible = true;
                this.listBoxData.Focus();
            }
        }

        private void ClipBordCopy()
        {
            string str = "";
            foreach (string item in this.listBoxData.SelectedItems)
            {
                // Each selected line ends with CRLF, so selecting "a" and "b" copies "a\r\nb\r\n".
                // With nothing selected the string stays empty and the clipboard is left as it
                // was.
                str += item + "\r\n";
            }
            if (str.Length > 0)
            {
                Clipboard.SetText(str);
            }
        }

        /// <summary>
        /// デザイナー生成のソースコードを引用。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// デザイナー生成のソースコードを引用。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー生成のソースコードを引用。
        /// 一部、編集あり。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.listBoxData = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(502, 264);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(12, 9);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(35, 12);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "label1";
            // 
            // listBoxData
            // 
            this.listBoxData.Anchor = System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxData.FormattingEnabled = true;
            this.listBoxData.HorizontalScrollbar = true;
            this.listBoxData.ItemHeight = 12;
            this.listBoxData.Location = new System.Drawing.Point(14, 83);
            this.listBoxData.Name = "listBoxData";
            this.listBoxData.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxData.Size = new System.Drawing.Size(563, 172);
            this.listBoxData.TabIndex = 2;
            this.listBoxData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxData_KeyDown);
            // 
            // MessageListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 299);
            this.ControlBox = false;
            this.Controls.Add(this.listBoxData);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonClose);
            this.Name = "MessageListBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MessageListBox";
            this.Load += new System.EventHandler(this.MessageListBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        protected Button buttonClose;
        protected Label labelMessage;
        protected ListBox listBoxData;
    }
}
