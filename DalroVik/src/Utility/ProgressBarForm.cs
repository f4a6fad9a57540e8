/*
 * A small fixed-size window holding a message label and a marquee progress bar. Its texts come
 * from resources at construction, it has no control, minimize or maximize boxes, and its WndProc
 * drops one window message before the base class sees it. The label and bar are internal so other
 * classes in the assembly, such as ProgressDialog, can update them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Utility
{
    public class ProgressBarForm : Form
    {
        public ProgressBarForm()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, which would otherwise overwrite them with the
            // designer texts.
            masageLabel.Text = DalroVik.Properties.Resources.msg_Processing;
            Text = DalroVik.Properties.Resources.processing;
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0112)
            {
                // Masking with 0xFFF0 clears the low four bits, so every parameter from 0xF060 to
                // 0xF06F matches. Returning with Result set to zero, without calling base.WndProc,
                // discards the message.
                if ((m.WParam.ToInt64() & 0xFFF0) == 0xF060)
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        internal System.Windows.Forms.Label masageLabel;
        internal ProgressBar.VistaProgressBar progressBar;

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

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.masageLabel = new System.Windows.Forms.Label();
            this.progressBar = new ProgressBar.VistaProgressBar();
            this.SuspendLayout();
            // 
            // masageLabel
            // 
            this.masageLabel.Location = new System.Drawing.Point(12, 18);
            this.masageLabel.Name = "masageLabel";
            this.masageLabel.Size = new System.Drawing.Size(268, 13);
            this.masageLabel.TabIndex = 0;
            this.masageLabel.Text = "しばらくお待ちください";
            this.masageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 51);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(276, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // ProgressBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 88);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.masageLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarForm";
            this.Text = "処理中";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
