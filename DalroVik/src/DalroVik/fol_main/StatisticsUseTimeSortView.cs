/*
 * Defines the record types for per-unit usage rows, plus a comparer that treats two records as
 * equal when their unit strings match.
 */
using System;
using static TCWebAPI.WebApi;

namespace DalroVik.fol_main
{
    public class ParameterComparer : System.Collections.Generic.IEqualityComparer<StatisticsUseTimeSort>
    {
        /// <summary>
        /// Only unit is compared; times, useTime and deemedNum are ignored, so removing duplicates
        /// with this comparer keeps one record per unit.
        /// </summary>
        public bool Equals(StatisticsUseTimeSort comp1, StatisticsUseTimeSort comp2)
        {
            if (comp1.unit == comp2.unit)
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(StatisticsUseTimeSort obj)
        {
            // This hashes unit alone to match Equals, so a null unit throws here.
            return obj.unit.GetHashCode();
        }
    }

    public class StatisticsUseTimeSortView
    {
        public string unit;
        public TimeSpan useTime = new TimeSpan(0, 0, 0);    // 使用時間
        public int deemedNum;
    }

    public class StatisticsUseTimeSort
    {
        public string unit;
        /// <summary>
        /// Nullable. WriteUseTime casts signInTime directly, so it must be set before export, while
        /// a null signOutTime becomes an empty column.
        /// </summary>
        public DateTime? signInTime;
        public DateTime? signOutTime;
        public TimeSpan useTime = new TimeSpan(0, 0, 0);    // 使用時間
        public int deemedNum;

        public StatisticsUseTimeSort() { }

        public StatisticsUseTimeSort(string unit, DateTime? signInTime, DateTime? signOutTime, TimeSpan useTime, int deemedNum)
        {
            this.unit = unit;
            this.signInTime = signInTime;
            this.signOutTime = signOutTime;
            this.useTime = useTime;
            this.deemedNum = deemedNum;
        }
    }
}
