using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utility
{
    /// <summary>
    /// Progress window of ProgressDialogWithCancel: a message, a progress text, a bar that can show
    /// its percentage, and a cancel button. The texts come from resources and the dialog replaces them.
    /// </summary>
    public class ProgressBarFormWithCancel : Form
    {
        public ProgressBarFormWithCancel()
        {
            // This must run before the two assignments below: the designer sets fixed Japanese
            // texts, and the resource texts then replace the message and the window title.
            this.InitializeComponent();
            masageLabel.Text = DalroVik.Properties.Resources.msg_Processing;
            Text = DalroVik.Properties.Resources.progress;
        }

        /// <summary>
        /// These controls are internal so code elsewhere in the assembly, such as the owning
        /// dialog, can set them directly.
        /// </summary>
        internal System.Windows.Forms.Label masageLabel;
        internal System.Windows.Forms.Label progressLabel;
        internal PercentageProgressBar progressBar;
        internal System.Windows.Forms.Button buttonCancel;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.masageLabel = new System.Windows.Forms.Label();
            this.progressLabel = new System.Windows.Forms.Label();
            this.progressBar = new PercentageProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // masageLabel
            // 
            this.masageLabel.Location = new System.Drawing.Point(12, 12);
            this.masageLabel.Name = "masageLabel";
            this.masageLabel.Size = new System.Drawing.Size(296, 13);
            this.masageLabel.TabIndex = 0;
            this.masageLabel.Text = "しばらくお待ちください";
            this.masageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressLabel
            // 
            this.progressLabel.Location = new System.Drawing.Point(12, 32);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(296, 13);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 52);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(296, 23);
            this.progressBar.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonCancel.Location = new System.Drawing.Point(122, 84);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ProgressBarFormWithCancel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 116);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.masageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarFormWithCancel";
            this.ShowInTaskbar = false;
            this.Text = "処理中";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
