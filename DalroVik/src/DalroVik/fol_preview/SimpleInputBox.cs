/*
 * Small tool-window form for entering one line of text: Enter or OK closes it with OK, and Escape
 * closes it with Cancel. SetFontProperties caps the displayed font at 60 pt but keeps the
 * requested size in RealFont. SetNoControlMode reads the resulting OverSize flag, so call it after
 * the font is set. GetTextBoxSize measures the current text so callers can size around it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public class SimpleInputBox : Form
    {
        /// <summary>
        /// True when the last size requested through SetFontProperties was above 60.
        /// </summary>
        private bool OverSize = false;
        /// <summary>
        /// Font at the requested, uncapped size; null until SetFontProperties runs.
        /// </summary>
        private System.Drawing.Font RealFont;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox SimpleInputTextBox;
        private System.Windows.Forms.Button SimpleInputButton;

        public SimpleInputBox()
        {
            InitializeComponent();
        }

        public void SetTitle(String title = "Input Text")
        {
            this.Text = title;
        }

        public String GetText()
        {
            return SimpleInputTextBox.Text;
        }

        public void SetText(String text)
        {
            SimpleInputTextBox.Text = text;
        }

        public void SetFontProperties(String textSize, Color argb)
        {
            String fSize = "";
            // float.Parse uses the current culture and throws on non-numeric text. Example: "72"
            // shows at 60 with RealFont at 72 and OverSize true; "12" gives 12 for both.
            if (60f < float.Parse(textSize))
            {
                fSize = "60";
                OverSize = true;
            }
            else
            {
                fSize = textSize;
                OverSize = false;
            }

            SimpleInputTextBox.Font = new System.Drawing.Font(SimpleInputTextBox.Font.FontFamily, float.Parse(fSize));

            SimpleInputTextBox.ForeColor = argb;
            this.RealFont = new System.Drawing.Font(SimpleInputTextBox.Font.FontFamily, float.Parse(textSize));
        }

        public void SetNoControlMode()
        {
            // Hides the OK button and makes the window resizable, leaving only the text box for
            // display.
            this.SimpleInputButton.Hide();
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;

            // 吹き出し表示中にウィンドウ移動できるよう修正
            this.StartPosition = FormStartPosition.Manual;

            // TextBoxのサイズ最大でもテキストサイズの24倍に
            if (OverSize)
            {
                System.Drawing.Font againFont = new System.Drawing.Font(SimpleInputTextBox.Font.FontFamily, 60f);
                SimpleInputTextBox.Width = (int)againFont.Size * 24;
            }
            else if (SimpleInputTextBox.Font.Size > 10f)
            {
                this.SimpleInputTextBox.Width = (int)this.SimpleInputTextBox.Font.Size * 24;
            }
            // The box ends up 40 pixels narrower than the form.
            this.SimpleInputTextBox.Width = this.Width - 40;
        }

        public void SetLocation(Point pos)
        {
            this.Location = pos;
        }

        public Point GetTextBoxSize()
        {
            // Width is the rendered text width within a 1000 × 1000 bound with no padding; height
            // is the text box's current height. X carries the width and Y the height.
            Size MaxSize = new Size(1000, 1000);
            TextFormatFlags flag = TextFormatFlags.NoPadding;
            Point size = new Point();
            size.Y = this.SimpleInputTextBox.Height;
            size.X = TextRenderer.MeasureText(this.SimpleInputTextBox.Text, this.SimpleInputTextBox.Font, MaxSize, flag).Width;
            return size;
        }

        public System.Drawing.Font GetRealFont()
        {
            return this.RealFont;
        }

        private void SimpleInputButton_Click(object sender, EventArgs e)
        {
            this.ReturnDialog();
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

        private void SimpleInputTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 is Enter and 27 is Escape.
            if (e.KeyChar == (char)13)
            {
                this.ReturnDialog();
            }
            else if (e.KeyChar == (char)27)
            {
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
        /// Layout: the text box sits left of the OK button, which stays anchored top-right.
        /// AutoSize lets the form grow with its controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.SimpleInputTextBox = new System.Windows.Forms.TextBox();
            this.SimpleInputButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SimpleInputTextBox
            // 
            this.SimpleInputTextBox.AllowDrop = true;
            this.SimpleInputTextBox.Location = new System.Drawing.Point(10, 12);
            this.SimpleInputTextBox.Name = "SimpleInputTextBox";
            this.SimpleInputTextBox.Size = new System.Drawing.Size(178, 19);
            this.SimpleInputTextBox.TabIndex = 0;
            this.SimpleInputTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SimpleInputTextBox_KeyPress);
            // 
            // SimpleInputButton
            // 
            this.SimpleInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SimpleInputButton.Location = new System.Drawing.Point(196, 12);
            this.SimpleInputButton.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.SimpleInputButton.Name = "SimpleInputButton";
            this.SimpleInputButton.Size = new System.Drawing.Size(53, 19);
            this.SimpleInputButton.TabIndex = 1;
            this.SimpleInputButton.Text = "OK";
            this.SimpleInputButton.UseVisualStyleBackColor = true;
            this.SimpleInputButton.Click += new System.EventHandler(this.SimpleInputButton_Click);
            // 
            // SimpleInputBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(261, 41);
            this.Controls.Add(this.SimpleInputButton);
            this.Controls.Add(this.SimpleInputTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SimpleInputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
