/*
 * A list dialog: the caller supplies a caption, a message, a list of strings and either an OK
 * button or a Yes/No pair, and these stay in fields until the Load event copies them into the
 * controls. The buttons carry DialogResult values, so when the form is shown with ShowDialog a
 * click closes it and returns OK, Yes or No. Ctrl+C copies the selected rows and Ctrl+A selects
 * them all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace Utility {
    /// <summary>
    /// ListBoxを使用したメッセージボックス
    /// </summary>
    public class MessageListBoxCustom : Form {

        public enum Buttons { OK, YesNo }
        /// <summary>
        /// Defaults to OK when the parameterless constructor is used, since that is the enum's zero
        /// value.
        /// </summary>
        private Buttons ButtonType { get; set; }

        private string Caption { get; set; }
        private string Message { get; set; }
        public void SetCaption(string caption) { Caption = caption; }
        public void SetMessage(string message) { Message = message; }

        private List<string> listData = new List<string>();
        /// <summary>
        /// Copies the list, so later changes to the caller's list are not shown.
        /// </summary>
        public void SetListData(List<string> data) { listData = new List<string>(data); }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageListBoxCustom() { InitializeComponent(); }


        public MessageListBoxCustom(string caption, string message, List<string> listData, Buttons button) {
            ButtonType = button;
            SetCaption(caption);
            SetMessage(message);
            SetListData(listData);
            InitializeComponent();
            // Must follow InitializeComponent, which assigns fixed texts to both buttons and would
            // otherwise overwrite these resource strings.
            this.buttonNo.Text = DalroVik.Properties.Resources.no;
            this.buttonYes.Text = DalroVik.Properties.Resources.yes;
        }

        /// <summary>
        /// buttonOK and buttonNo share the same location, so only one of them may be visible at a
        /// time.
        /// </summary>
        private void SetButton() {

            this.buttonOK.Visible = false;
            this.buttonYes.Visible = false;
            this.buttonNo.Visible = false;
            switch (ButtonType) {
                case Buttons.OK:
                    this.buttonOK.Visible = true;
                    break;
                case Buttons.YesNo:
                    this.buttonYes.Visible = true;
                    this.buttonNo.Visible = true;
                    break;
                default:
                    this.buttonOK.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Setter calls made after this handler has run do not reach the controls.
        /// </summary>
        private void MessageBoxListYesNo_Load(object sender, EventArgs e) {

            this.TopMost = true;
            this.Text = Caption;
            this.SetButton();

            this.labelMessage.Text = Message;
            listBoxData.Items.Clear();
            listBoxData.BeginUpdate();
            listBoxData.Items.AddRange(listData.ToArray());
            listBoxData.EndUpdate();
        }

        /// <summary>
        /// 選択したデータをクリップボードに格納する
        /// </summary>
        private void listBoxData_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.C && e.Control) {
				ClipBordCopy();
			}
			if (e.KeyCode == Keys.A && e.Control) {
				// Hiding the list while every row is selected avoids a repaint per item; Focus
				// restores keyboard input afterwards.
				listBoxData.Visible = false;
				for (int ii = 0; ii < listBoxData.Items.Count; ii++) {
					listBoxData.SetSelected(ii, true);
				}
				listBoxData.Visible = true;
				listBoxData.Focus();
			}

        }

        private void ClipBordCopy() {
            // Each selected row is followed by CRLF, the last one too; with nothing selected, the
            // clipboard is left untouched.
            string text = "";
            foreach (string data in listBoxData.SelectedItems) {
                text += data + "\r\n";
            }
            if (text.Length > 0) {
                Clipboard.SetText(text);
            }
        }

        #region コンポーネント デザイナーで生成されたコード
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ListBox listBoxData;
        protected System.Windows.Forms.Label labelMessage;
        protected System.Windows.Forms.Button buttonNo;
        protected System.Windows.Forms.Button buttonYes;
        protected System.Windows.Forms.Button buttonOK;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
			this.listBoxData = new System.Windows.Forms.ListBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonNo = new System.Windows.Forms.Button();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxData
			// 
			this.listBoxData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
									| System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxData.FormattingEnabled = true;
			this.listBoxData.HorizontalScrollbar = true;
			this.listBoxData.ItemHeight = 12;
			this.listBoxData.Location = new System.Drawing.Point(12, 49);
			this.listBoxData.Name = "listBoxData";
			this.listBoxData.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxData.Size = new System.Drawing.Size(291, 100);
			this.listBoxData.TabIndex = 1;
			this.listBoxData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxData_KeyDown);
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.Location = new System.Drawing.Point(12, 9);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(35, 12);
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = "label1";
			// 
			// buttonNo
			// 
			this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(228, 163);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.TabIndex = 3;
			this.buttonNo.Text = "いいえ";
			this.buttonNo.UseVisualStyleBackColor = true;
			// 
			// buttonYes
			// 
			this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(147, 163);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.TabIndex = 2;
			this.buttonYes.Text = "はい";
			this.buttonYes.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(228, 163);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// MessageListBoxCustom
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(315, 198);
			this.ControlBox = false;
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.listBoxData);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonNo);
			this.Name = "MessageListBoxCustom";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MessageListBoxCustom";
			this.Load += new System.EventHandler(this.MessageBoxListYesNo_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }


}
