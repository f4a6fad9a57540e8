using DalroVik.Properties;
namespace DalroVik.fol_main
{
    partial class CopyOtherPrj
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyOtherPrj));
            this.treeView_cpFolder = new System.Windows.Forms.TreeView();
            this.imageList_icon = new System.Windows.Forms.ImageList(this.components);
            this.explain = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeView_cpFolder
            // 
            this.treeView_cpFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView_cpFolder.ImageIndex = 0;
            this.treeView_cpFolder.ImageList = this.imageList_icon;
            this.treeView_cpFolder.Location = new System.Drawing.Point(12, 37);
            this.treeView_cpFolder.Name = "treeView_cpFolder";
            this.treeView_cpFolder.SelectedImageIndex = 0;
            this.treeView_cpFolder.Size = new System.Drawing.Size(310, 177);
            this.treeView_cpFolder.TabIndex = 0;
            this.treeView_cpFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.nodeAfterSelect);
            // 
            // imageList_icon
            // 
            this.imageList_icon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_icon.ImageStream")));
            this.imageList_icon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_icon.Images.SetKeyName(0, "Folder16.ico");
            this.imageList_icon.Images.SetKeyName(1, "project16.ico");
            this.imageList_icon.Images.SetKeyName(2, "private16.ico");
            this.imageList_icon.Images.SetKeyName(3, "public16.ico");
            this.imageList_icon.Images.SetKeyName(4, "Folder16_Plus.ico");
            this.imageList_icon.Images.SetKeyName(5, "Network_Folder16.ico");
            // 
            // explain
            // 
            this.explain.AutoSize = true;
            this.explain.Location = new System.Drawing.Point(10, 10);
            this.explain.Name = "explain";
            this.explain.Size = new System.Drawing.Size(170, 24);
            this.explain.TabIndex = 1;
            this.explain.Text = "コピー先を選択してください。\r\n※プロジェクトにはコピーできません。";
            // 
            // button_ok
            // 
            this.button_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_ok.Enabled = false;
            this.button_ok.Location = new System.Drawing.Point(142, 220);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(87, 29);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "コピー開始";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_cancel.Location = new System.Drawing.Point(235, 220);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(87, 29);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "キャンセル";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // CopyOtherPrj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 261);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.explain);
            this.Controls.Add(this.treeView_cpFolder);
            this.Name = "CopyOtherPrj";
            this.Text = "コピー先を選択";
            this.Shown += new System.EventHandler(this.onShown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeView_cpFolder;
        private System.Windows.Forms.Label explain;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.ImageList imageList_icon;
    }
}
