using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// プロジェクト管理画面：選択したプロジェクトの情報・編集パネル
    /// </summary>
    public partial class ucEditProject : UserControl
    {
        /// <summary>
        /// Set while one linked control updates the others, so that their ValueChanged events do
        /// not bounce back and loop.
        /// </summary>
        private bool _inLink = false;

        public ucEditProject()
        {
            InitializeComponent();

            // 「プロジェクト情報を変更する」で編集モードを切り替える。
            // FormPrjUser の処理(EditProject)より先に動く
            linkLabelEditProject.LinkClicked += (s, e) => SetEditMode(!textBoxPrjNameEdit.Visible);
            checkBoxMaxUserNumber.CheckedChanged += (s, e) => UpdateEnabled();
            checkBoxMaxStrageM.CheckedChanged += (s, e) => UpdateEnabled();
            checkBoxMaxStrageMDeliveryFolder.CheckedChanged += (s, e) => UpdateEnabled();
            checkBoxDeliveryFolderUse.CheckedChanged += (s, e) => UpdateEnabled();
            numericUpDownMaxStrageM.ValueChanged += numericUpDownMaxStrageM_ValueChanged;
            numericUpDownMaxStrageMDeliveryFolder.ValueChanged += (s, e) => SyncPercent();
            numericUpDownMaxStrageMDeliveryFolderPercent.ValueChanged += (s, e) => SyncSize(numericUpDownMaxStrageMDeliveryFolderPercent.Value);
            trackBarDeliveryFolderMaxStrageM.Scroll += (s, e) => SyncSize(trackBarDeliveryFolderMaxStrageM.Value);
        }

        // ドメインで保存データ削減フォルダが使えるか
        public bool IsDeliveryFolderUseDomain { get; set; }

        // プロジェクトで保存データ削減フォルダを使っているか
        public bool IsDeliveryFolderUseProject { get; set; }

        // true の間、容量上限の変更に合わせて保存データ削減フォルダの上限を計算し直す
        public bool IsUpdateMaxStrageMDeliveryFolder { get; set; } = true;

        private double _currentProjectUsage;

        // プロジェクトの現在の使用容量(MB)。これを下回る容量上限は赤字で示す
        public double currentProjectUsage
        {
            get { return _currentProjectUsage; }
            set
            {
                _currentProjectUsage = value;
                // Recolor immediately so the warning matches the new usage.
                ShowUsageColor();
            }
        }

        /// <summary>
        /// 表示モードに戻し、入力欄を初期状態にする
        /// </summary>
        public void InitControl()
        {
            SetEditMode(false);
            labelWarning.Visible = false;

            ResetNumeric(numericUpDownMaxUserNumber);
            ResetNumeric(numericUpDownMaxStrageM);
            ResetNumeric(numericUpDownMaxStrageMDeliveryFolder);
            numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 100;
            numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 1;
            numericUpDownMaxStrageMDeliveryFolderPercent.Value = 10;
            trackBarDeliveryFolderMaxStrageM.Value = 10;
            trackBarDeliveryFolderMaxStrageM.Enabled = true;

            checkBoxMaxUserNumber.Enabled = true;
            checkBoxMaxStrageM.Enabled = true;
            checkBoxMaxStrageMDeliveryFolder.Enabled = true;
            checkBoxMaxUserNumber.Checked = false;
            checkBoxMaxStrageM.Checked = false;
            checkBoxMaxStrageMDeliveryFolder.Checked = false;
            // Depends on IsDeliveryFolderUseProject and IsDeliveryFolderUseDomain, so set both
            // before calling this.
            checkBoxDeliveryFolderUse.Checked = IsDeliveryFolderUseProject;
            IsUpdateMaxStrageMDeliveryFolder = true;

            checkBoxDeliveryFolderUse.Visible = IsDeliveryFolderUseDomain;
            labelDeliveryFolderUse.Visible = IsDeliveryFolderUseDomain;
            labelDeliveryFolderUseValue.Visible = IsDeliveryFolderUseDomain;
            checkBoxMaxStrageMDeliveryFolder.Visible = IsDeliveryFolderUseDomain;
            numericUpDownMaxStrageMDeliveryFolder.Visible = IsDeliveryFolderUseDomain;
            numericUpDownMaxStrageMDeliveryFolderPercent.Visible = IsDeliveryFolderUseDomain;
            labelPercent.Visible = IsDeliveryFolderUseDomain;
            trackBarDeliveryFolderMaxStrageM.Visible = IsDeliveryFolderUseDomain;
            labelDeliveryFolderMaxStrageM.Visible = IsDeliveryFolderUseDomain;
            // Called explicitly because CheckedChanged does not fire when a checkbox already had
            // the assigned value.
            UpdateEnabled();
        }

        private static void ResetNumeric(NumericUpDown num)
        {
            // Lower Minimum first so that assigning 0 cannot fall below a previous minimum and
            // throw.
            num.Minimum = 0;
            num.Value = 0;
        }

        private void SetEditMode(bool edit)
        {
            textBoxPrjNameEdit.Visible = edit;
            textBoxPrjKanaEdit.Visible = edit;
            labelPrjNameValue.Visible = !edit;
            labelPrjKanaValue.Visible = !edit;
            panelEdit.Visible = edit;
            buttonPrjEdit.Visible = edit;
        }

        // 上限のチェックボックスが付いている入力欄だけを使えるようにする
        private void UpdateEnabled()
        {
            numericUpDownMaxUserNumber.Enabled = checkBoxMaxUserNumber.Checked;
            numericUpDownMaxStrageM.Enabled = checkBoxMaxStrageM.Checked;
            bool delivery = checkBoxDeliveryFolderUse.Checked && checkBoxMaxStrageMDeliveryFolder.Checked;
            numericUpDownMaxStrageMDeliveryFolder.Enabled = delivery;
            numericUpDownMaxStrageMDeliveryFolderPercent.Enabled = delivery;
            // The trackbar also stays off while the delivery-folder limit checkbox itself is
            // disabled.
            trackBarDeliveryFolderMaxStrageM.Enabled = delivery && checkBoxMaxStrageMDeliveryFolder.Enabled;
            ShowUsageColor();
        }

        private void ShowUsageColor()
        {
            // Red only while a limit is set and is below the current usage.
            labelLimitStrageM.ForeColor = (checkBoxMaxStrageM.Checked && (double)numericUpDownMaxStrageM.Value < _currentProjectUsage) ? Color.Red : SystemColors.ControlText;
        }

        // 容量上限が変わったら、保存データ削減フォルダの上限をその割合で計算し直す
        private void numericUpDownMaxStrageM_ValueChanged(object sender, EventArgs e)
        {
            ShowUsageColor();
            // When off, the delivery-folder limit keeps its own maximum and value.
            if (!IsUpdateMaxStrageMDeliveryFolder)
            {
                return;
            }
            decimal percent = numericUpDownMaxStrageMDeliveryFolderPercent.Value;
            // Changing Maximum can clamp Value and fire ValueChanged. The guard stops SyncPercent
            // from recomputing the percent from that clamped value, which is why the percent is
            // read first.
            _inLink = true;
            numericUpDownMaxStrageMDeliveryFolder.Maximum = numericUpDownMaxStrageM.Value;
            _inLink = false;
            SyncSize(percent);
        }

        // 上限(MB)から割合を求める。基準はプロジェクトの容量上限(無ければ入力できる最大値)
        private void SyncPercent()
        {
            if (_inLink)
            {
                return;
            }
            decimal baseSize = numericUpDownMaxStrageMDeliveryFolder.Maximum;
            // With no maximum there is no base, and dividing by it would fail.
            if (baseSize <= 0)
            {
                return;
            }
            _inLink = true;
            // Gives a whole percent of the maximum. For example, 250 of 1000 gives 25.
            decimal percent = Math.Round(numericUpDownMaxStrageMDeliveryFolder.Value * 100 / baseSize);
            // A size of 0 gives 0%, which is raised to the 1% minimum because NumericUpDown throws
            // outside its range.
            percent = Math.Max(numericUpDownMaxStrageMDeliveryFolderPercent.Minimum, Math.Min(numericUpDownMaxStrageMDeliveryFolderPercent.Maximum, percent));
            numericUpDownMaxStrageMDeliveryFolderPercent.Value = percent;
            // Clamp because TrackBar.Value throws outside Minimum..Maximum.
            trackBarDeliveryFolderMaxStrageM.Value = Math.Max(trackBarDeliveryFolderMaxStrageM.Minimum, Math.Min(trackBarDeliveryFolderMaxStrageM.Maximum, (int)percent));
            _inLink = false;
        }

        // 割合から上限(MB)を求める
        private void SyncSize(decimal percent)
        {
            if (_inLink)
            {
                return;
            }
            _inLink = true;
            // The trackbar can pass values outside the percent box's range. Those values skip the
            // box but still set the size.
            if (numericUpDownMaxStrageMDeliveryFolderPercent.Minimum <= percent && percent <= numericUpDownMaxStrageMDeliveryFolderPercent.Maximum)
            {
                numericUpDownMaxStrageMDeliveryFolderPercent.Value = percent;
            }
            trackBarDeliveryFolderMaxStrageM.Value = Math.Max(trackBarDeliveryFolderMaxStrageM.Minimum, Math.Min(trackBarDeliveryFolderMaxStrageM.Maximum, (int)percent));
            NumericUpDown size = numericUpDownMaxStrageMDeliveryFolder;
            // Floor keeps the size at or below the share. For example, 10% of a 999 MB maximum
            // gives 99.9, stored as 99.
            size.Value = Math.Max(size.Minimum, Math.Min(size.Maximum, Math.Floor(size.Maximum * percent / 100)));
            _inLink = false;
        }
    }
}
