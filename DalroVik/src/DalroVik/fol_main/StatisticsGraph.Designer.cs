namespace DalroVik.fol_main
{
    partial class StatisticsGraph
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.StatisticsChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.StatisticsGraph_ButtonClose = new System.Windows.Forms.Button();
            this.StatisticsGraph_SearchKindLabel = new System.Windows.Forms.Label();
            this.StatisticsGraph_SearchKindValueLabel = new System.Windows.Forms.Label();
            this.StatisticsGraph_SearchObjectLabel = new System.Windows.Forms.Label();
            this.StatisticsGraph_SearchObjectValueLabel = new System.Windows.Forms.Label();
            this.StatisticsGraph_SearchPeriodLabel = new System.Windows.Forms.Label();
            this.StatisticsGraph_SearchPeriodValueLabel = new System.Windows.Forms.Label();
            this.StatisticsGraph_ButtonSave = new System.Windows.Forms.Button();
            this.StatisticsGraph_ButtonCopy = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.StatisticsChart)).BeginInit();
            this.SuspendLayout();
            // 
            // StatisticsChart
            // 
            this.StatisticsChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea2.Name = "ChartArea1";
            this.StatisticsChart.ChartAreas.Add(chartArea2);
            legend2.Name = "StatisticsLegend";
            this.StatisticsChart.Legends.Add(legend2);
            this.StatisticsChart.Location = new System.Drawing.Point(12, 182);
            this.StatisticsChart.MinimumSize = new System.Drawing.Size(754, 300);
            this.StatisticsChart.Name = "StatisticsChart";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "StatisticsLegend";
            series2.Name = "Series1";
            this.StatisticsChart.Series.Add(series2);
            this.StatisticsChart.Size = new System.Drawing.Size(754, 300);
            this.StatisticsChart.TabIndex = 0;
            this.StatisticsChart.Text = "StatisticsChart";
            // 
            // StatisticsGraph_ButtonClose
            // 
            this.StatisticsGraph_ButtonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.StatisticsGraph_ButtonClose.AutoSize = true;
            this.StatisticsGraph_ButtonClose.Location = new System.Drawing.Point(357, 501);
            this.StatisticsGraph_ButtonClose.Name = "StatisticsGraph_ButtonClose";
            this.StatisticsGraph_ButtonClose.Size = new System.Drawing.Size(75, 23);
            this.StatisticsGraph_ButtonClose.TabIndex = 2;
            this.StatisticsGraph_ButtonClose.Text = "Back";
            this.StatisticsGraph_ButtonClose.UseVisualStyleBackColor = true;
            this.StatisticsGraph_ButtonClose.Click += new System.EventHandler(this.StatisticsGraph_ButtonClose_Click);
            // 
            // StatisticsGraph_SearchKindLabel
            // 
            this.StatisticsGraph_SearchKindLabel.AutoSize = true;
            this.StatisticsGraph_SearchKindLabel.Location = new System.Drawing.Point(38, 13);
            this.StatisticsGraph_SearchKindLabel.Name = "StatisticsGraph_SearchKindLabel";
            this.StatisticsGraph_SearchKindLabel.Size = new System.Drawing.Size(35, 12);
            this.StatisticsGraph_SearchKindLabel.TabIndex = 3;
            this.StatisticsGraph_SearchKindLabel.Text = "label1";
            // 
            // StatisticsGraph_SearchKindValueLabel
            // 
            this.StatisticsGraph_SearchKindValueLabel.AutoSize = true;
            this.StatisticsGraph_SearchKindValueLabel.Location = new System.Drawing.Point(60, 34);
            this.StatisticsGraph_SearchKindValueLabel.Name = "StatisticsGraph_SearchKindValueLabel";
            this.StatisticsGraph_SearchKindValueLabel.Size = new System.Drawing.Size(35, 12);
            this.StatisticsGraph_SearchKindValueLabel.TabIndex = 4;
            this.StatisticsGraph_SearchKindValueLabel.Text = "label2";
            // 
            // StatisticsGraph_SearchObjectLabel
            // 
            this.StatisticsGraph_SearchObjectLabel.AutoSize = true;
            this.StatisticsGraph_SearchObjectLabel.Location = new System.Drawing.Point(38, 61);
            this.StatisticsGraph_SearchObjectLabel.Name = "StatisticsGraph_SearchObjectLabel";
            this.StatisticsGraph_SearchObjectLabel.Size = new System.Drawing.Size(35, 12);
            this.StatisticsGraph_SearchObjectLabel.TabIndex = 5;
            this.StatisticsGraph_SearchObjectLabel.Text = "label3";
            // 
            // StatisticsGraph_SearchObjectValueLabel
            // 
            this.StatisticsGraph_SearchObjectValueLabel.AutoSize = true;
            this.StatisticsGraph_SearchObjectValueLabel.Location = new System.Drawing.Point(60, 84);
            this.StatisticsGraph_SearchObjectValueLabel.Name = "StatisticsGraph_SearchObjectValueLabel";
            this.StatisticsGraph_SearchObjectValueLabel.Size = new System.Drawing.Size(35, 12);
            this.StatisticsGraph_SearchObjectValueLabel.TabIndex = 6;
            this.StatisticsGraph_SearchObjectValueLabel.Text = "label4";
            // 
            // StatisticsGraph_SearchPeriodLabel
            // 
            this.StatisticsGraph_SearchPeriodLabel.AutoSize = true;
            this.StatisticsGraph_SearchPeriodLabel.Location = new System.Drawing.Point(40, 114);
            this.StatisticsGraph_SearchPeriodLabel.Name = "StatisticsGraph_SearchPeriodLabel";
            this.StatisticsGraph_SearchPeriodLabel.Size = new System.Drawing.Size(35, 12);
            this.StatisticsGraph_SearchPeriodLabel.TabIndex = 7;
            this.StatisticsGraph_SearchPeriodLabel.Text = "label5";
            // 
            // StatisticsGraph_SearchPeriodValueLabel
            // 
            this.StatisticsGraph_SearchPeriodValueLabel.AutoSize = true;
            this.StatisticsGraph_SearchPeriodValueLabel.Location = new System.Drawing.Point(62, 143);
            this.StatisticsGraph_SearchPeriodValueLabel.Name = "StatisticsGraph_SearchPeriodValueLabel";
            this.StatisticsGraph_SearchPeriodValueLabel.Size = new System.Drawing.Size(35, 12);
            this.StatisticsGraph_SearchPeriodValueLabel.TabIndex = 8;
            this.StatisticsGraph_SearchPeriodValueLabel.Text = "label6";
            // 
            // StatisticsGraph_ButtonSave
            // 
            this.StatisticsGraph_ButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatisticsGraph_ButtonSave.AutoSize = true;
            this.StatisticsGraph_ButtonSave.Location = new System.Drawing.Point(677, 29);
            this.StatisticsGraph_ButtonSave.MinimumSize = new System.Drawing.Size(75, 23);
            this.StatisticsGraph_ButtonSave.Name = "StatisticsGraph_ButtonSave";
            this.StatisticsGraph_ButtonSave.Size = new System.Drawing.Size(75, 23);
            this.StatisticsGraph_ButtonSave.TabIndex = 10;
            this.StatisticsGraph_ButtonSave.Text = "Save as";
            this.StatisticsGraph_ButtonSave.UseVisualStyleBackColor = true;
            this.StatisticsGraph_ButtonSave.Click += new System.EventHandler(this.StatisticsGraph_ButtonSave_Click);
            // 
            // StatisticsGraph_ButtonCopy
            // 
            this.StatisticsGraph_ButtonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StatisticsGraph_ButtonCopy.AutoSize = true;
            this.StatisticsGraph_ButtonCopy.Location = new System.Drawing.Point(677, 73);
            this.StatisticsGraph_ButtonCopy.MinimumSize = new System.Drawing.Size(75, 23);
            this.StatisticsGraph_ButtonCopy.Name = "StatisticsGraph_ButtonCopy";
            this.StatisticsGraph_ButtonCopy.Size = new System.Drawing.Size(75, 23);
            this.StatisticsGraph_ButtonCopy.TabIndex = 11;
            this.StatisticsGraph_ButtonCopy.Text = "Copy";
            this.StatisticsGraph_ButtonCopy.UseVisualStyleBackColor = true;
            this.StatisticsGraph_ButtonCopy.Click += new System.EventHandler(this.StatisticsGraph_ButtonCopy_Click);
            // 
            // StatisticsGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 536);
            this.Controls.Add(this.StatisticsGraph_ButtonCopy);
            this.Controls.Add(this.StatisticsGraph_ButtonSave);
            this.Controls.Add(this.StatisticsGraph_SearchPeriodValueLabel);
            this.Controls.Add(this.StatisticsGraph_SearchPeriodLabel);
            this.Controls.Add(this.StatisticsGraph_SearchObjectValueLabel);
            this.Controls.Add(this.StatisticsGraph_SearchObjectLabel);
            this.Controls.Add(this.StatisticsGraph_SearchKindValueLabel);
            this.Controls.Add(this.StatisticsGraph_SearchKindLabel);
            this.Controls.Add(this.StatisticsGraph_ButtonClose);
            this.Controls.Add(this.StatisticsChart);
            this.MinimumSize = new System.Drawing.Size(794, 575);
            this.Name = "StatisticsGraph";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.StatisticsGraph_Load);
            ((System.ComponentModel.ISupportInitialize)(this.StatisticsChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart StatisticsChart;
        private System.Windows.Forms.Button StatisticsGraph_ButtonClose;
        private System.Windows.Forms.Label StatisticsGraph_SearchKindLabel;
        private System.Windows.Forms.Label StatisticsGraph_SearchKindValueLabel;
        private System.Windows.Forms.Label StatisticsGraph_SearchObjectLabel;
        private System.Windows.Forms.Label StatisticsGraph_SearchObjectValueLabel;
        private System.Windows.Forms.Label StatisticsGraph_SearchPeriodLabel;
        private System.Windows.Forms.Label StatisticsGraph_SearchPeriodValueLabel;
        private System.Windows.Forms.Button StatisticsGraph_ButtonSave;
        private System.Windows.Forms.Button StatisticsGraph_ButtonCopy;
    }
}
