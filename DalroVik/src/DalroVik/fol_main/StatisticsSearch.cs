using System;
using System.Windows.Forms;
using DalroVik.Properties;

namespace DalroVik.fol_main
{
    /// <summary>
    /// 統計情報の検索条件(集計の種類・対象・期間)を入力し、統計画面(Statistics)を開く
    /// </summary>
    public partial class StatisticsSearch : Form
    {
        // 期間の単位ごとに指定できる最大の数
        public const int MaxDay = 31;
        public const int MaxWeek = 26;
        public const int MaxMonth = 12;
        public const int MaxYear = 5;

        StatisticsData statisticsData = StatisticsData.GetInstance();

        public StatisticsSearch()
        {
            InitializeComponent();

            this.Text = Resources.msg_Statistics_Search;
            labelKind.Text = Resources.msg_Statistics_SearchKind;
            labelObject.Text = Resources.msg_Statistics_SearchObject;
            labelPeriod.Text = Resources.msg_Statistics_SearchPeriod;
            labelPeriodKind.Text = Resources.msg_Statistics_SearchPeriodKind;
            buttonSearch.Text = Resources.button_Statistics_Search;
            buttonClose.Text = Resources.windowClose;

            comboBoxKind.Items.Add(Resources.msg_Statistics_SearchKind_time);
            comboBoxObject.Items.AddRange(new object[] {
                Resources.msg_Statistics_SearchObject_app,
                Resources.msg_Statistics_SearchObject_id,
                Resources.msg_Statistics_SearchObject_usergroup });
            comboBoxPeriodKind.Items.AddRange(new object[] {
                Resources.msg_Statistics_SearchPeriodKind_day,
                Resources.msg_Statistics_SearchPeriodKind_week,
                Resources.msg_Statistics_SearchPeriodKind_month,
                Resources.msg_Statistics_SearchPeriodKind_year });
            comboBoxKind.SelectedIndex = 0;
            comboBoxObject.SelectedIndex = 0;
            comboBoxPeriodKind.SelectedIndex = 2;
            dateTimePickerFrom.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        }

        /// <summary>
        /// 単位ごとの最大の数
        /// </summary>
        public static int MaxValue(int periodKindIndex)
        {
            switch (periodKindIndex)
            {
                case 0: return MaxDay;
                case 1: return MaxWeek;
                case 2: return MaxMonth;
                default: return MaxYear;
            }
        }

        /// <summary>
        /// 開始日から数と単位で決まる期間の最終日(開始日を含む)
        /// </summary>
        public static DateTime GetToDate(DateTime from, int periodKindIndex, int value)
        {
            switch (periodKindIndex)
            {
                case 0: return from.AddDays(value - 1);
                case 1: return from.AddDays(value * 7 - 1);
                case 2: return StatisticsData.GetMonthsLater(from, value);
                default: return from.AddYears(value).AddDays(-1);
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            int kind = comboBoxPeriodKind.SelectedIndex;
            int value = (int)numericUpDownValue.Value;
            DateTime from = dateTimePickerFrom.Value.Date;

            if (value < 1)
            {
                MessageBox.Show(this, Resources.err_Statistics_SearchPeriod_value, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (value > MaxValue(kind))
            {
                string[] maxMessages = {
                    Resources.err_Statistice_SearchPeriod_period_MaxDay,
                    Resources.err_Statistice_SearchPeriod_period_MaxWeek,
                    Resources.err_Statistice_SearchPeriod_period_MaxMonth,
                    Resources.err_Statistice_SearchPeriod_period_MaxYear };
                MessageBox.Show(this, string.Format(maxMessages[kind], MaxValue(kind)), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // 未来の日からは集計できない
            if (from > DateTime.Today)
            {
                MessageBox.Show(this, Resources.err_Statistice_SearchPeriod_period, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            statisticsData.Clear();
            statisticsData.SearchKind = (string)comboBoxKind.SelectedItem;
            statisticsData.SearchObject = (string)comboBoxObject.SelectedItem;
            statisticsData.SearchPeriod = (string)comboBoxPeriodKind.SelectedItem;
            statisticsData.SearchPeriod_Year = from.Year;
            statisticsData.SearchPeriod_Month = from.Month;
            statisticsData.SearchPeriod_Day = from.Day;
            statisticsData.SearchPeriod_Value = value;
            statisticsData.SearchFromDate = from;
            statisticsData.SearchToDate = GetToDate(from, kind, value);

            using (Statistics form = new Statistics())
            {
                form.ShowDialog(this);
            }
        }
    }
}
