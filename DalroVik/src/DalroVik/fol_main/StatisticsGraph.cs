/*
 * Builds a stacked-column chart of usage minutes from the shared StatisticsData instance and shows
 * the search kind, object and period beside it. The Load handler does nothing, so a caller has to
 * call SetViewData after construction to fill the labels and build the chart. UseTimeGraph first
 * lays out X-axis categories for the chosen period unit, then adds one series per unit (or a
 * single ALL series when there are too many units), with one point per category. The Save and Copy
 * buttons render the chart as a BMP to a file or to the clipboard, and Back closes the form with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace DalroVik.fol_main
{
    /// <summary>
    /// 統計情報モジュール
    /// </summary>
    public partial class StatisticsGraph : Form
    {
        /// <summary>
        /// Y軸の要素の表示数
        /// </summary>
        public const long MAX_Y_ITEM = 50;

        /// <summary>
        /// Y軸の要素の圧縮表示
        /// </summary>
        public const string Y_ITEM_NAME_ALL = "ALL";

        /// <summary>
        /// 統計情報データ
        /// </summary>
        StatisticsData statisticsData = StatisticsData.GetInstance();

#region メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StatisticsGraph()
        {
            // Only the controls are built here, with placeholder texts; labels and chart stay
            // empty until SetViewData runs.
            InitializeComponent();
        }

        /// <summary>
        /// 画面情報読み込みイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatisticsGraph_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 画面表示情報設定処理
        /// </summary>
        public void SetViewData()
        {
            // Captions come from resources and values from the shared statisticsData at call time,
            // so the search settings must already be stored there.
            this.Text = Properties.Resources.title_Statistics;
            this.StatisticsGraph_SearchKindLabel.Text = Properties.Resources.msg_Statistics_SearchKind;
            this.StatisticsGraph_SearchKindValueLabel.Text = statisticsData.SearchKind;
            this.StatisticsGraph_SearchObjectLabel.Text = Properties.Resources.msg_Statistics_SearchObject;
            this.StatisticsGraph_SearchObjectValueLabel.Text = statisticsData.SearchObject;
            this.StatisticsGraph_SearchPeriodLabel.Text = Properties.Resources.msg_Statistics_SearchPeriod;
            // The period text shows the from and to dates, then in parentheses the from date
            // followed by the period count and the period unit text.
            string str = statisticsData.SearchFromDate.ToShortDateString() + " - " + statisticsData.SearchToDate.ToShortDateString() +
                "   " + "(" + statisticsData.SearchFromDate.ToShortDateString() + " - " +
                statisticsData.SearchPeriod_Value.ToString() + statisticsData.SearchPeriod + ")";
            this.StatisticsGraph_SearchPeriodValueLabel.Text = str;
            this.StatisticsGraph_ButtonClose.Text = Properties.Resources.button_Back;
            this.StatisticsGraph_ButtonCopy.Text = Properties.Resources.button_GraphCopy;
            this.StatisticsGraph_ButtonSave.Text = Properties.Resources.button_GraphSave;

            // The progress dialog is shown before the chart is built and closed in finally, so it
            // closes whether the chart builds or an exception is logged (level 1) and reported.
            try
            {
                Utility.ProgressDialog dlg;
                dlg = Utility.ProgressDialog.Instance;
                dlg.Show(this);
                dlg.Title = Properties.Resources.title_Statistics;
                dlg.Message = Properties.Resources.DuringGetData;

                // Clearing removes the designer's Series1 and any series from an earlier call, so
                // series named after units start empty.
                StatisticsChart.Series.Clear();

                // Only the search kind matching the time resource builds a chart; any other kind
                // leaves the chart without series.
                if (this.statisticsData.SearchKind == Properties.Resources.msg_Statistics_SearchKind_time)
                {
                    this.UseTimeGraph();
                }
            }
            catch (Exception ex)
            {
                string str_message = "StatisticsGraph::SetViewData() Exception : " + ex.Message;
                Class_fuc.WriteLog(1, str_message);
                MessageBox.Show(Properties.Resources.errorInternal, Properties.Resources.msg_Statistics_Search, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Utility.ProgressDialog.Instance.Close();
            }
        }

        /// <summary>
        /// 保存クリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatisticsGraph_ButtonSave_Click(object sender, EventArgs e)
        {
            // The default name is the current date and time from year to seconds (hh is the
            // 12-hour hour) with a .bmp extension, offered in the Desktop folder.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = DateTime.Now.ToString("yyyyMMddhhmmss") + ".bmp";
            sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            sfd.Title = Properties.Resources.title_Statistics;
            sfd.Filter = Properties.Resources.msg_Statistics_File_Filter_BMP;
            // Cancelling writes nothing; a failing save is logged and shown as an internal error
            // instead of propagating.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    StatisticsChart.SaveImage(sfd.FileName, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Bmp);
                }
                catch (Exception ex)
                {
                    string str_message = "StatisticsGraph::StatisticsGraph_ButtonSave_Click() Exception : " + ex.Message;
                    Class_fuc.WriteLog(1, str_message);
                    MessageBox.Show(Properties.Resources.errorInternal, Properties.Resources.msg_Statistics_Search, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// コピークリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatisticsGraph_ButtonCopy_Click(object sender, EventArgs e)
        {
            // The chart is rendered as a BMP into memory and a Bitmap built from that stream is
            // placed on the clipboard.
            using (MemoryStream stream = new MemoryStream())
            {
                StatisticsChart.SaveImage(stream, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Bmp);
                Clipboard.SetImage(new Bitmap(stream));
            }
        }

        /// <summary>
        /// 利用時間グラフ処理
        /// </summary>
        private void UseTimeGraph()
        {
            // work walks the X axis from the start date; Xdate holds, per category, the date
            // prefix matched against sign-in dates, and Xcontents holds the display label at the
            // same index.
            DateTime work, sworkTime;
            int XitemCount = 0;
            List<string> Xdate = new List<string>();
            List<string> Xcontents = new List<string>();
            // time_compare is UseTimeSortDayList passed through Distinct with ParameterComparer;
            // the unit of each remaining entry becomes a Y series name.
            ParameterComparer pc = new ParameterComparer();
            IEnumerable<StatisticsUseTimeSort> time_compare;

            #region グラフのＸ軸を生成
            // Day mode gives one category per day for SearchPeriod_Value days, e.g. a start on the
            // 30th of a 31-day month with value 3 gives the 30th, the 31st and the 1st of the next
            // month.
            if (statisticsData.SearchPeriod == Properties.Resources.msg_Statistics_SearchPeriodKind_day)
            {
                work = new DateTime(this.statisticsData.SearchPeriod_Year, this.statisticsData.SearchPeriod_Month, this.statisticsData.SearchPeriod_Day);
                sworkTime = work.AddDays(this.statisticsData.SearchPeriod_Value);
                XitemCount = this.statisticsData.SearchPeriod_Value;
                for (int i = 0; i < XitemCount; i++)
                {
                    Xdate.Add(work.ToString("yyyy/MM/dd"));
                    Xcontents.Add(work.ToString(Properties.Resources.title_StatisticsGraph_X_day));
                    work = work.AddDays(1);
                }
                time_compare = this.statisticsData.UseTimeSortDayList.Distinct(pc);
            }
            else if (statisticsData.SearchPeriod == Properties.Resources.msg_Statistics_SearchPeriodKind_week)
            {
                work = new DateTime(this.statisticsData.SearchPeriod_Year, this.statisticsData.SearchPeriod_Month, this.statisticsData.SearchPeriod_Day);
                sworkTime = work.AddDays(this.statisticsData.SearchPeriod_Value * 7);

                // DayOfWeek counts Sunday as 0, so this moves work back to the Monday of its week:
                // a Sunday goes back 6 days, a Wednesday (3) goes back 2.
                int wday = (int)work.DayOfWeek;

                if (wday == 0)
                {
                    work = work.AddDays(-6);
                }
                else
                {
                    work = work.AddDays(-(wday - 1));
                }

                // The end is the start plus 7 × value days; if it is not a Monday the range spills
                // into a partial week and one more column is added, e.g. a Wednesday start with
                // value 2 gives 3 weekly columns from the Monday before the start.
                wday = (int)sworkTime.DayOfWeek;
                int sw = 0;

                if (wday != 1)
                {
                    sw = 1;
                }

                if (wday == 0)
                {
                    sworkTime = sworkTime.AddDays(-6);
                }
                else
                {
                    sworkTime = sworkTime.AddDays(-(wday - 1));
                }
                XitemCount = this.statisticsData.SearchPeriod_Value + sw;
                for (int i = 0; i < XitemCount; i++)
                {
                    Xdate.Add(work.ToString("yyyy/MM/dd"));

                    Xcontents.Add(work.ToString(Properties.Resources.title_StatisticsGraph_X_week));

                    work = work.AddDays(7);
                }
                time_compare = this.statisticsData.UseTimeSortDayList.Distinct(pc);
            }
            else if (statisticsData.SearchPeriod == Properties.Resources.msg_Statistics_SearchPeriodKind_month)
            {
                // Month mode compares only year and month, so the day of month is ignored and the
                // end month is included, e.g. an end three months after the start gives 4 columns.
                work = new DateTime(this.statisticsData.SearchPeriod_Year, this.statisticsData.SearchPeriod_Month, this.statisticsData.SearchPeriod_Day);
                sworkTime = StatisticsData.GetMonthsLater(work, this.statisticsData.SearchPeriod_Value);

                XitemCount = 0;
                while (work.Year < sworkTime.Year || (work.Year == sworkTime.Year && work.Month <= sworkTime.Month))
                {
                    // The yyyy/MM prefix matches any sign-in date in that month through the
                    // StartsWith test below.
                    Xdate.Add(work.ToString("yyyy/MM"));
                    Xcontents.Add(work.ToString(Properties.Resources.title_StatisticsGraph_X_month));

                    work = work.AddMonths(1);
                    XitemCount++;
                }
                time_compare = this.statisticsData.UseTimeSortDayList.Distinct(pc);
            }
            else
            {
                // Any other period string is treated as years: the end is value years later minus
                // one day, and only years are compared, so a January 1 start with value 2 gives 2
                // columns while a July 1 start gives 3.
                work = new DateTime(this.statisticsData.SearchPeriod_Year, this.statisticsData.SearchPeriod_Month, this.statisticsData.SearchPeriod_Day);
                sworkTime = work.AddYears(this.statisticsData.SearchPeriod_Value).AddDays(-1);

                XitemCount = 0;
                while (work.Year <= sworkTime.Year)
                {
                    // The yyyy prefix matches every sign-in in that year.
                    Xdate.Add(work.ToString("yyyy"));
                    Xcontents.Add(work.ToString(Properties.Resources.title_StatisticsGraph_X_year));

                    work = work.AddYears(1);
                    XitemCount++;
                }
 
                time_compare = this.statisticsData.UseTimeSortDayList.Distinct(pc);
            }
            #endregion

            #region Y軸データ生成
            // ytitle keeps the units in list order; its count decides between per-unit series and
            // the single ALL series.
            List<string> ygen = new List<string>();
            foreach(var elem in time_compare)
            {
                ygen.Add(elem.unit);
            }
            string[] ytitle = ygen.ToArray();
            #endregion

            List<string> ytmp = new List<string>();
            bool bData = false;

            #region X軸に対する各Y軸の交点データ生成
            for (int Xidx = 0; Xidx < XitemCount; Xidx++)
            {
                List<StatisticsUseTimeSort> dataFound = new List<StatisticsUseTimeSort>();

                //Ｘ軸からデータ抽出
                try
                {
                    // Each record's sign-in time is formatted as yyyy/MM/dd and prefix-matched
                    // against this category; any exception while reading skips the whole category
                    // without adding points.
                    foreach (var elem in this.statisticsData.UseTimeSortDayList)
                    {
                        if (elem.signInTime.Value.ToString("yyyy/MM/dd").StartsWith(Xdate[Xidx]))
                        {
                            dataFound.Add(elem);
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }

                double sum = 0;//要素数が多い時、各Yポイントに入る値の合計値
                int time1 = 0;

                ytmp.Clear();

                // Up to MAX_Y_ITEM (50) units each get their own stacked series; above that all
                // minutes in a category go into the ALL series.
                if (MAX_Y_ITEM >= (ytitle.Count()))
                {
                    #region Y数が最大数以内ならば
                    foreach (StatisticsUseTimeSort elem in dataFound)
                    {
                        // A unit first seen at category Xidx gets a new series plus zero points
                        // for categories 0 to Xidx-1, so its points line up with the X labels,
                        // e.g. first found at Xidx 2 gives zeros for labels 0 and 1.
                        if (null == StatisticsChart.Series.FindByName(elem.unit))
                        {
                            StatisticsChart.Series.Add(elem.unit);
                            StatisticsChart.Series[elem.unit].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn;
                            StatisticsChart.Series[elem.unit].LegendText = elem.unit;

                            //まだ追加して居なかったＩＤは前にさかのぼって、グラフに０を入れる。
                            for (int i = 0; i < Xidx; i++)
                            {
                                    System.Windows.Forms.DataVisualization.Charting.DataPoint pnt = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                                    time1 = 0;
                                    pnt.SetValueXY(Xcontents[i], time1);
                                    pnt.IsValueShownAsLabel = false;
 
                                StatisticsChart.Series[elem.unit].Points.Add(pnt);
                            }
                        }

                        System.Windows.Forms.DataVisualization.Charting.DataPoint point = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                        // Minutes are rounded up per record, so 90 seconds (1.5 minutes) plots as
                        // 2.
                        time1 = (int)Math.Ceiling(elem.useTime.TotalMinutes);
                        point.SetValueXY(Xcontents[Xidx], time1);
                        point.IsValueShownAsLabel = true;

                        StatisticsChart.Series[elem.unit].Points.Add(point);

                        ytmp.Add(elem.unit);
                        bData = true;
                    }
                    // ytmp is sorted so BinarySearch works; a negative result means the unit had
                    // no record in this category and gets a zero point here.
                    ytmp.Sort();

                    foreach (string elem in ytitle)
                    {
                        int bpos = ytmp.BinarySearch(elem);
                        if (0 > bpos)
                        {
                            // A unit with no record so far has no series yet, so it is created
                            // before its zero point is added.
                            if (null == StatisticsChart.Series.FindByName(elem))
                            {
                                StatisticsChart.Series.Add(elem);
                                StatisticsChart.Series[elem].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn;
                                StatisticsChart.Series[elem].LegendText = elem;
                            }
                            System.Windows.Forms.DataVisualization.Charting.DataPoint pnt = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                            time1 = 0;
                            pnt.SetValueXY(Xcontents[Xidx], time1);
                            pnt.IsValueShownAsLabel = false;

                            StatisticsChart.Series[elem].Points.Add(pnt);
                            // bData turns true once any point is added, zero fillers included.
                            bData = true;
  
                        }
                    }
                    #endregion
                }
                else
                {
                    #region Y数が最大数以上ならば
                    // The ALL series is created on the first category and reused for the rest.
                    if (null == StatisticsChart.Series.FindByName(Y_ITEM_NAME_ALL))
                    {
                        StatisticsChart.Series.Add(Y_ITEM_NAME_ALL);
                        StatisticsChart.Series[Y_ITEM_NAME_ALL].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn;
                        StatisticsChart.Series[Y_ITEM_NAME_ALL].LegendText = Y_ITEM_NAME_ALL;
                    }

                    foreach (StatisticsUseTimeSort elem in dataFound)
                    {
                        // Minutes are summed before rounding up once, so two 30-second records
                        // give 1, not 2.
                        sum = elem.useTime.TotalMinutes + sum;
                    }

                    System.Windows.Forms.DataVisualization.Charting.DataPoint point = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                    time1 = (int)Math.Ceiling(sum);
                    point.SetValueXY(Xcontents[Xidx], time1);
                    point.IsValueShownAsLabel = true;

                    StatisticsChart.Series[Y_ITEM_NAME_ALL].Points.Add(point);

                    bData = true;
                    #endregion
                }
            }
            #endregion

            // 検索データがなかった場合ダミーデータ挿入
            if (!bData)
            {
                // When no point was added at all (no records or every category skipped), an ALL
                // series of zeros keeps every X label on the chart.
                for (int Xidx = 0; Xidx < XitemCount; Xidx++)
                {
                    if (null == StatisticsChart.Series.FindByName(Y_ITEM_NAME_ALL))
                    {
                        StatisticsChart.Series.Add(Y_ITEM_NAME_ALL);
                        StatisticsChart.Series[Y_ITEM_NAME_ALL].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn;
                        StatisticsChart.Series[Y_ITEM_NAME_ALL].LegendText = Y_ITEM_NAME_ALL;
                    }
                    System.Windows.Forms.DataVisualization.Charting.DataPoint pnt = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                    pnt.SetValueXY(Xcontents[Xidx],0);
                    pnt.IsValueShownAsLabel = false;

                    StatisticsChart.Series[Y_ITEM_NAME_ALL].Points.Add(pnt);
                }
            }

            // An interval of 1 puts a label on every category instead of letting the chart skip
            // some.
            StatisticsChart.ChartAreas[0].AxisX.Interval = 1;
            StatisticsChart.ChartAreas[0].AxisY.Title = Properties.Resources.title_StatisticsGraph_Y_Title;
        }

        /// <summary>
        /// 閉じるクリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatisticsGraph_ButtonClose_Click(object sender, EventArgs e)
        {
            ReturnDialog();
        }

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        private void ReturnDialog()
        {
            // Back always reports OK to the caller before closing.
            DialogResult = DialogResult.OK;

            this.Close();
        }
#endregion
    }
}
