/*
 * Holds one shared set of statistics search conditions, fetched usage lists and a deemed-time
 * setting, reached only through GetInstance. The private constructor and Clear both load
 * DeemedTime and fall back to 1 when the lookup throws. GetMonthsLater is a static helper that
 * returns the end date of a period of whole months.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using static TCWebAPI.WebApi;

namespace DalroVik.fol_main
{
    class StatisticsData
    {
        // 集計条件
        public string SearchKind = "";
        public string SearchObject = "";
        public string SearchPeriod = "";
        /// <summary>
        /// These defaults are repeated in ClearSearch, and the two places must stay equal.
        /// </summary>
        public int SearchPeriod_Year = 2000;
        public int SearchPeriod_Month = 1;
        public int SearchPeriod_Day = 1;
        public int SearchPeriod_Value = 1;
        public DateTime SearchFromDate;
        public DateTime SearchToDate;

        // レジストリ情報
        public int DeemedTime = 1;
        
        // 取得データリスト
        public List<ApiGetStatisticsUseTime> UseTimeList = new List<ApiGetStatisticsUseTime>();
        public List<StatisticsUseTimeSortView> UseTimeListViewList = new List<StatisticsUseTimeSortView>();
        public List<StatisticsUseTimeSort> UseTimeSortList = new List<StatisticsUseTimeSort>();
        public List<StatisticsUseTimeSort> UseTimeSortDayList = new List<StatisticsUseTimeSort>();
        
        /// <summary>
        /// This instance is created when the type is first used, so the registry read in the
        /// constructor runs then. Every caller shares this object and its lists.
        /// </summary>
        private static StatisticsData me = new StatisticsData();   // インスタンス生成
        public static StatisticsData GetInstance()
        {
            return me;
        }

        // ---- 以下、初期化処理 ----

        // 初期化.
        private StatisticsData()
        {
            GetRegistryData();
        }

        public void Clear()
        {
            // Only UseTimeList is emptied here. The view and sort lists, and SearchFromDate and
            // SearchToDate, keep their contents.
            UseTimeList.Clear();
        
            ClearSearch();
            GetRegistryData();
        }

        public void ClearSearch()
        {
            SearchKind = "";
            SearchObject = "";
            SearchPeriod = "";
            SearchPeriod_Year = 2000;
            SearchPeriod_Month = 1;
            SearchPeriod_Day = 1;
            SearchPeriod_Value = 1;
        }

        // レジストリからの情報取得.
        private void GetRegistryData()
        {
            try
            {
                // Any exception from this lookup is caught below and replaced by 1.
                DeemedTime = Class_fuc.GetStatisticsDeemdTime();

            }
            catch (Exception)
            {
                // 取得に失敗したら、1として扱う
                DeemedTime = 1;
            }
        }

        // ---- 以下、共通処理 ----

        // fromMonthからmonthsLater月経過した期間の最終日を返す
        public static DateTime GetMonthsLater(DateTime fromMonth, int monthsLater)
        {
            // AddMonths clamps the day to the target month's length, and the branches below depend
            // on that.
            DateTime setting_month = fromMonth.AddMonths(monthsLater);
            // Worked cases in a non-leap year: Jan 1 plus 1 gives Jan 31, Jan 15 plus 1 gives Feb
            // 14, Apr 30 plus 1 gives May 29, and Jun 30 plus 3 gives Sep 29. When the day was
            // clamped smaller, the clamped date is kept: Jan 31 or Jan 30 plus 1 both give Feb 28.
            if (DateTime.DaysInMonth(fromMonth.Year, fromMonth.Month) == fromMonth.Day)
            {
                // もとの月が月末である
                if (DateTime.DaysInMonth(setting_month.Year, setting_month.Month) == setting_month.Day)
                {
                    // 目的の月も月末である
                    if (fromMonth.Day == setting_month.Day || fromMonth.Day < setting_month.Day)
                    {
                        // 月末合わせ
                        setting_month = setting_month.AddDays(-1);
                    }
                }
                else
                {
                    // 目的の月は月末でない
                    setting_month = setting_month.AddDays(-1);      // 翌月にしない
                }
            }
            else
            {
                // もとの月が月末でない
                if (fromMonth.Day == 1)
                {
                    // 月初日
                    setting_month = setting_month.AddDays(-1);      // 翌月にしない
                }
                else if (fromMonth.Day <= setting_month.Day)
                {
                    // 平月はOK
                    // うるう年の2/29はOKじゃないといけない
                    setting_month = setting_month.AddDays(-1);
                }
                // もとの月の日付が目的の月の日付（月末)よりも大きい場合はそのまま
            }
            return setting_month;
        }
    }
}
