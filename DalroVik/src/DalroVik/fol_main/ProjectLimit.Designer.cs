namespace DalroVik.fol_main
{
    partial class ProjectLimit
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupBoxUserID = new System.Windows.Forms.GroupBox();
            this.userValue = new System.Windows.Forms.Label();
            this.userImage = new System.Windows.Forms.PictureBox();
            this.userPB = new System.Windows.Forms.ProgressBar();
            this.groupBoxStorage = new System.Windows.Forms.GroupBox();
            this.labelDeliveryFolder = new System.Windows.Forms.Label();
            this.labelDocument = new System.Windows.Forms.Label();
            this.pictureBoxLegendDeleiveryFolder = new System.Windows.Forms.PictureBox();
            this.pictureBoxLegendDocument = new System.Windows.Forms.PictureBox();
            this.storageValue = new System.Windows.Forms.Label();
            this.storageImage = new System.Windows.Forms.PictureBox();
            this.multipleValueProgressBarStorage = new global::Utility.MultipleValueProgressBar();
            this.storagePB = new global::ProgressBar.VistaProgressBar();
            this.groupBoxUserID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userImage)).BeginInit();
            this.groupBoxStorage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLegendDeleiveryFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLegendDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.storageImage)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxUserID
            // 
            this.groupBoxUserID.Controls.Add(this.userValue);
            this.groupBoxUserID.Controls.Add(this.userImage);
            this.groupBoxUserID.Controls.Add(this.userPB);
            this.groupBoxUserID.Location = new System.Drawing.Point(12, 98);
            this.groupBoxUserID.Name = "groupBoxUserID";
            this.groupBoxUserID.Size = new System.Drawing.Size(542, 68);
            this.groupBoxUserID.TabIndex = 1;
            this.groupBoxUserID.TabStop = false;
            this.groupBoxUserID.Text = "ユーザー数／ユーザー数上限";
            // 
            // userValue
            // 
            this.userValue.Location = new System.Drawing.Point(50, 37);
            this.userValue.Name = "userValue";
            this.userValue.Size = new System.Drawing.Size(362, 12);
            this.userValue.TabIndex = 7;
            this.userValue.Text = "2 / 10";
            this.userValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // userImage
            // 
            this.userImage.Image = global::DalroVik.Properties.Resources.Users2008;
            this.userImage.Location = new System.Drawing.Point(6, 18);
            this.userImage.Name = "userImage";
            this.userImage.Size = new System.Drawing.Size(35, 36);
            this.userImage.TabIndex = 1;
            this.userImage.TabStop = false;
            // 
            // userPB
            // 
            this.userPB.BackColor = System.Drawing.SystemColors.Control;
            this.userPB.Location = new System.Drawing.Point(47, 18);
            this.userPB.Name = "userPB";
            this.userPB.Size = new System.Drawing.Size(365, 16);
            this.userPB.TabIndex = 0;
            this.userPB.Value = 50;
            // 
            // groupBoxStorage
            // 
            this.groupBoxStorage.Controls.Add(this.labelDeliveryFolder);
            this.groupBoxStorage.Controls.Add(this.labelDocument);
            this.groupBoxStorage.Controls.Add(this.pictureBoxLegendDeleiveryFolder);
            this.groupBoxStorage.Controls.Add(this.pictureBoxLegendDocument);
            this.groupBoxStorage.Controls.Add(this.multipleValueProgressBarStorage);
            this.groupBoxStorage.Controls.Add(this.storageValue);
            this.groupBoxStorage.Controls.Add(this.storageImage);
            this.groupBoxStorage.Location = new System.Drawing.Point(12, 12);
            this.groupBoxStorage.Name = "groupBoxStorage";
            this.groupBoxStorage.Size = new System.Drawing.Size(542, 68);
            this.groupBoxStorage.TabIndex = 2;
            this.groupBoxStorage.TabStop = false;
            this.groupBoxStorage.Text = "利用容量／利用可能容量上限値";
            // 
            // labelDeliveryFolder
            // 
            this.labelDeliveryFolder.AutoSize = true;
            this.labelDeliveryFolder.Location = new System.Drawing.Point(434, 37);
            this.labelDeliveryFolder.Name = "labelDeliveryFolder";
            this.labelDeliveryFolder.Size = new System.Drawing.Size(102, 12);
            this.labelDeliveryFolder.TabIndex = 11;
            this.labelDeliveryFolder.Text = "データ保管フォルダー";
            // 
            // labelDocument
            // 
            this.labelDocument.AutoSize = true;
            this.labelDocument.Location = new System.Drawing.Point(434, 18);
            this.labelDocument.Name = "labelDocument";
            this.labelDocument.Size = new System.Drawing.Size(29, 12);
            this.labelDocument.TabIndex = 10;
            this.labelDocument.Text = "図書";
            // 
            // pictureBoxLegendDeleiveryFolder
            // 
            this.pictureBoxLegendDeleiveryFolder.BackColor = System.Drawing.Color.RoyalBlue;
            this.pictureBoxLegendDeleiveryFolder.Location = new System.Drawing.Point(418, 37);
            this.pictureBoxLegendDeleiveryFolder.Name = "pictureBoxLegendDeleiveryFolder";
            this.pictureBoxLegendDeleiveryFolder.Size = new System.Drawing.Size(10, 10);
            this.pictureBoxLegendDeleiveryFolder.TabIndex = 9;
            this.pictureBoxLegendDeleiveryFolder.TabStop = false;
            // 
            // pictureBoxLegendDocument
            // 
            this.pictureBoxLegendDocument.BackColor = System.Drawing.Color.ForestGreen;
            this.pictureBoxLegendDocument.Location = new System.Drawing.Point(418, 18);
            this.pictureBoxLegendDocument.Name = "pictureBoxLegendDocument";
            this.pictureBoxLegendDocument.Size = new System.Drawing.Size(10, 10);
            this.pictureBoxLegendDocument.TabIndex = 8;
            this.pictureBoxLegendDocument.TabStop = false;
            // 
            // storageValue
            // 
            this.storageValue.Location = new System.Drawing.Point(48, 37);
            this.storageValue.Name = "storageValue";
            this.storageValue.Size = new System.Drawing.Size(364, 12);
            this.storageValue.TabIndex = 5;
            this.storageValue.Text = "（ 図書：50 GB + データ保管フォルダー：50 GB ） / 150 GB";
            this.storageValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // storageImage
            // 
            this.storageImage.Image = global::DalroVik.Properties.Resources.Network_Drive;
            this.storageImage.Location = new System.Drawing.Point(6, 18);
            this.storageImage.Name = "storageImage";
            this.storageImage.Size = new System.Drawing.Size(35, 36);
            this.storageImage.TabIndex = 3;
            this.storageImage.TabStop = false;
            // 
            // multipleValueProgressBarStorage
            // 
            this.multipleValueProgressBarStorage.BackColor = System.Drawing.SystemColors.Control;
            this.multipleValueProgressBarStorage.Location = new System.Drawing.Point(48, 18);
            this.multipleValueProgressBarStorage.Name = "multipleValueProgressBarStorage";
            this.multipleValueProgressBarStorage.Size = new System.Drawing.Size(364, 16);
            this.multipleValueProgressBarStorage.TabIndex = 7;
            this.multipleValueProgressBarStorage.Value = 10;
            // 
            // storagePB
            // 
            this.storagePB.BackColor = System.Drawing.SystemColors.Control;
            this.storagePB.Location = new System.Drawing.Point(227, 86);
            this.storagePB.Name = "storagePB";
            this.storagePB.Size = new System.Drawing.Size(168, 16);
            this.storagePB.TabIndex = 6;
            this.storagePB.Value = 50;
            this.storagePB.Visible = false;
            // 
            // ProjectLimit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 177);
            this.Controls.Add(this.groupBoxStorage);
            this.Controls.Add(this.storagePB);
            this.Controls.Add(this.groupBoxUserID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectLimit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "プロジェクト情報";
            this.groupBoxUserID.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.userImage)).EndInit();
            this.groupBoxStorage.ResumeLayout(false);
            this.groupBoxStorage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLegendDeleiveryFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLegendDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.storageImage)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxUserID;
        public System.Windows.Forms.Label userValue;
        private System.Windows.Forms.PictureBox userImage;
        public System.Windows.Forms.ProgressBar userPB;
        private System.Windows.Forms.GroupBox groupBoxStorage;
        public global::ProgressBar.VistaProgressBar storagePB;
        public System.Windows.Forms.Label storageValue;
        private System.Windows.Forms.PictureBox storageImage;
        public global::Utility.MultipleValueProgressBar multipleValueProgressBarStorage;
        private System.Windows.Forms.Label labelDeliveryFolder;
        private System.Windows.Forms.Label labelDocument;
        private System.Windows.Forms.PictureBox pictureBoxLegendDeleiveryFolder;
        private System.Windows.Forms.PictureBox pictureBoxLegendDocument;
    }
}
