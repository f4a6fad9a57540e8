/*
 * Two-field dialog for a pin number, split into a first part of up to 6 characters and a second of
 * up to 3. Enter in the first field moves focus to the second by a simulated Tab, unless the
 * second field already has text; in that case, as with Enter in the second field, the dialog
 * closes with OK. Escape closes it with Cancel. GetText and SetText exchange both parts as a
 * two-element array.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public class SimpleInputBoxForPinNo : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox SimpleInputTextBoxPinNo1;
        private System.Windows.Forms.TextBox SimpleInputTextBoxPinNo2;

        public SimpleInputBoxForPinNo()
        {
            InitializeComponent();
        }

        public void SetTitle(String title = "Input Text")
        {
            this.Text = title;
        }

        public String[] GetText()
        {
            // Element 0 is the first field and element 1 the second.
            String[] values = { SimpleInputTextBoxPinNo1.Text, SimpleInputTextBoxPinNo2.Text };
            return values;
        }

        public void SetText(String[] text)
        {
            // Arrays of any other length are ignored and leave both fields unchanged; a null array
            // throws.
            if (text.Length == 2) { 
                SimpleInputTextBoxPinNo1.Text = text[0];
                SimpleInputTextBoxPinNo2.Text = text[1];
            }
        }

        private void ReturnDialog()
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void CancelDialog()
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void SimpleInputTextBoxPinNo1_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.SimpleInputTextBoxPinNo_KeyPress(sender, e, 1);
        }

        private void SimpleInputTextBoxPinNo2_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.SimpleInputTextBoxPinNo_KeyPress(sender, e, 2);
        }

        /// <summary>
        /// textNo is 1 or 2, depending on which box raised the event.
        /// </summary>
        private void SimpleInputTextBoxPinNo_KeyPress(object sender, KeyPressEventArgs e, int textNo)
        {
            if (e.KeyChar == (char)13)
            {
                // OK needs a non-empty second field from either box; Enter in an empty second
                // field does nothing.
                if (SimpleInputTextBoxPinNo2.Text != null && "" != SimpleInputTextBoxPinNo2.Text)
                {
                    this.ReturnDialog();
                }
                else if (1 == textNo)
                {
                    // フォーカスを次の入力欄へ移動させる
                    SendKeys.Send("{TAB}");
                }
            }
            else if (e.KeyChar == (char)27)
            {
                // Escape cancels from either field.
                this.CancelDialog();
            }
        }

        /// <summary>
        /// Disposes the designer container, if present, before the base form.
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
        /// Both boxes are right-aligned, and tab order 0 then 1 makes the simulated Tab land on the
        /// second field.
        /// </summary>
        private void InitializeComponent()
        {
            this.SimpleInputTextBoxPinNo1 = new System.Windows.Forms.TextBox();
            this.SimpleInputTextBoxPinNo2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // SimpleInputTextBoxPinNo1
            // 
            this.SimpleInputTextBoxPinNo1.Location = new System.Drawing.Point(13, 13);
            this.SimpleInputTextBoxPinNo1.MaxLength = 6;
            this.SimpleInputTextBoxPinNo1.Name = "SimpleInputTextBoxPinNo1";
            this.SimpleInputTextBoxPinNo1.Size = new System.Drawing.Size(100, 19);
            this.SimpleInputTextBoxPinNo1.TabIndex = 0;
            this.SimpleInputTextBoxPinNo1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SimpleInputTextBoxPinNo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SimpleInputTextBoxPinNo1_KeyPress);
            // 
            // SimpleInputTextBoxPinNo2
            // 
            this.SimpleInputTextBoxPinNo2.Location = new System.Drawing.Point(119, 13);
            this.SimpleInputTextBoxPinNo2.MaxLength = 3;
            this.SimpleInputTextBoxPinNo2.Name = "SimpleInputTextBoxPinNo2";
            this.SimpleInputTextBoxPinNo2.Size = new System.Drawing.Size(100, 19);
            this.SimpleInputTextBoxPinNo2.TabIndex = 1;
            this.SimpleInputTextBoxPinNo2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SimpleInputTextBoxPinNo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SimpleInputTextBoxPinNo2_KeyPress);
            // 
            // SimpleInputBoxForPinNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(235, 41);
            this.Controls.Add(this.SimpleInputTextBoxPinNo2);
            this.Controls.Add(this.SimpleInputTextBoxPinNo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SimpleInputBoxForPinNo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
