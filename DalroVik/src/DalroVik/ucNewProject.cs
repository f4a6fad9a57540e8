using System;
using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// プロジェクト管理画面：ドメインを選んだときのプロジェクト作成パネル
    /// </summary>
    public partial class ucNewProject : UserControl
    {
        /// <summary>
        /// Guards re-entry. SyncPercent and SyncSize each set the other's NumericUpDown, whose
        /// ValueChanged would call back into them.
        /// </summary>
        private bool _inLink = false;

        public ucNewProject()
        {
            InitializeComponent();

            checkBoxMaxUserNumber.CheckedChanged += (s, e) => UpdateEnabled();
            checkBoxUseMaxStrageM.CheckedChanged += (s, e) => UpdateEnabled();
            checkBoxMaxStrageMDeliveryFolder.CheckedChanged += (s, e) => UpdateEnabled();
            checkBoxDeliveryFolderUse.CheckedChanged += checkBoxDeliveryFolderUse_CheckedChanged;
            // A change to the total limit or the percent recomputes the delivery size, and a
            // change to the size recomputes the percent.
            numericUpDownMaxStrageM.ValueChanged += (s, e) => SyncSize();
            numericUpDownMaxStrageMDeliveryFolder.ValueChanged += (s, e) => SyncPercent();
            numericUpDownMaxStrageMDeliveryFolderPercent.ValueChanged += (s, e) => SyncSize();
        }

        // ドメインで保存データ削減フォルダが使えるか
        public bool IsDeliveryFolderUseDomain { get; set; }

        /// <summary>
        /// 入力欄を空にし、上限の指定を外す
        /// </summary>
        public void InitControl()
        {
            textBoxNewPrjName.Text = "";
            textBoxNewPrjKana.Text = "";
            labelWarning.Visible = false;

            numericUpDownMaxUserNumber.Minimum = 0;
            numericUpDownMaxUserNumber.Value = 0;
            numericUpDownMaxStrageM.Minimum = 0;
            numericUpDownMaxStrageM.Value = 0;
            numericUpDownMaxStrageMDeliveryFolder.Minimum = 0;
            numericUpDownMaxStrageMDeliveryFolder.Value = 0;
            // The range is set before Value so the default of 10 falls within 1 to 100.
            numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 100;
            numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 1;
            numericUpDownMaxStrageMDeliveryFolderPercent.Value = 10;

            checkBoxMaxUserNumber.Enabled = true;
            checkBoxUseMaxStrageM.Enabled = true;
            checkBoxMaxUserNumber.Checked = false;
            checkBoxUseMaxStrageM.Checked = false;
            checkBoxDeliveryFolderUse.Checked = false;
            checkBoxMaxStrageMDeliveryFolder.Checked = false;
            // This box starts disabled and is enabled only through
            // checkBoxDeliveryFolderUse_CheckedChanged.
            checkBoxMaxStrageMDeliveryFolder.Enabled = false;

            checkBoxDeliveryFolderUse.Visible = IsDeliveryFolderUseDomain;
            checkBoxMaxStrageMDeliveryFolder.Visible = IsDeliveryFolderUseDomain;
            numericUpDownMaxStrageMDeliveryFolder.Visible = IsDeliveryFolderUseDomain;
            numericUpDownMaxStrageMDeliveryFolderPercent.Visible = IsDeliveryFolderUseDomain;
            labelPercent.Visible = IsDeliveryFolderUseDomain;
            labelDeliveryFolderMaxStrageM.Visible = IsDeliveryFolderUseDomain;
            UpdateEnabled();
        }

        // 保存データ削減フォルダを使うときだけ、その容量上限を指定できる(容量に空きがある場合)
        private void checkBoxDeliveryFolderUse_CheckedChanged(object sender, EventArgs e)
        {
            // A Maximum of 0 leaves no room for a delivery limit, so the box stays disabled. It is
            // also unchecked so that it is off when enabled again later.
            checkBoxMaxStrageMDeliveryFolder.Enabled = checkBoxDeliveryFolderUse.Checked && numericUpDownMaxStrageMDeliveryFolder.Maximum > 0;
            if (!checkBoxMaxStrageMDeliveryFolder.Enabled)
            {
                checkBoxMaxStrageMDeliveryFolder.Checked = false;
            }
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            numericUpDownMaxUserNumber.Enabled = checkBoxMaxUserNumber.Checked;
            numericUpDownMaxStrageM.Enabled = checkBoxUseMaxStrageM.Checked;
            bool delivery = checkBoxDeliveryFolderUse.Checked && checkBoxMaxStrageMDeliveryFolder.Checked;
            numericUpDownMaxStrageMDeliveryFolder.Enabled = delivery;
            numericUpDownMaxStrageMDeliveryFolderPercent.Enabled = delivery;
            // Runs after the size box is enabled, so a newly enabled size box takes its value from
            // the current percent.
            SyncSize();
        }

        // 割合の基準：容量上限を指定していればその値、無ければ入力できる最大値
        private decimal BaseSize()
        {
            // For example, a checked limit of 500 gives a base of 500. With no limit checked, the
            // base is the Maximum of the size box.
            return checkBoxUseMaxStrageM.Checked ? numericUpDownMaxStrageM.Value : numericUpDownMaxStrageMDeliveryFolder.Maximum;
        }

        private void SyncPercent()
        {
            decimal baseSize = BaseSize();
            // A base of 0 would divide by zero, so the percent is left as it is.
            if (_inLink || baseSize <= 0)
            {
                return;
            }
            _inLink = true;
            NumericUpDown percent = numericUpDownMaxStrageMDeliveryFolderPercent;
            // For example, 50 of a base of 500 gives 10%. The result is rounded and clamped to
            // 1..100, so a size of 0 shows 1%.
            percent.Value = Math.Max(percent.Minimum, Math.Min(percent.Maximum, Math.Round(numericUpDownMaxStrageMDeliveryFolder.Value * 100 / baseSize)));
            _inLink = false;
        }

        private void SyncSize()
        {
            // The size is not touched while its box is disabled.
            if (_inLink || !numericUpDownMaxStrageMDeliveryFolder.Enabled)
            {
                return;
            }
            _inLink = true;
            NumericUpDown size = numericUpDownMaxStrageMDeliveryFolder;
            // For example, 10% of 500 gives 50. Floor keeps the size from rounding up, and the
            // result is clamped to the box's range.
            size.Value = Math.Max(size.Minimum, Math.Min(size.Maximum, Math.Floor(BaseSize() * numericUpDownMaxStrageMDeliveryFolderPercent.Value / 100)));
            _inLink = false;
        }
    }
}
