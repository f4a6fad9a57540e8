/*
 * Orders list view items for sorting by reading the BalloonInfo stored in each item's Tag DataRow.
 * The mode picks the key: the author string, the Time string parsed as a date, or the flag-number
 * string. A Descending order negates the result. Both constructors start in Author mode,
 * ascending.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// レポートリストビュー並び替え比較クラス
    /// </summary>
    public class ReportListViewItemComparer : IComparer
    {
        private SortOrder order;
        private ComparerMode mode;

        public ReportListViewItemComparer() 
        {
            mode = ComparerMode.Author;
            order = SortOrder.Ascending;
        }

        public ReportListViewItemComparer(int column) 
        {
            mode = ComparerMode.Author;
            order = SortOrder.Ascending;
        }

        public void SetMode(ComparerMode mode)
        {
            this.mode = mode;
        }

        public void SetOrder(SortOrder order) 
        {
            this.order = order;
        }

        public int Compare(object x, object y) 
        {
            int compareResult = 0;

            //比較対象 Xの値、Yの値を取得
            ListViewItem item_x = (ListViewItem)x;
            ListViewItem item_y = (ListViewItem)y;

            // Each item's Tag must be a DataRow with a BalloonInfo column; anything else fails on
            // the indexer below.
            System.Data.DataRow dataRow_x = item_x.Tag as System.Data.DataRow;
            System.Data.DataRow dataRow_y = item_y.Tag as System.Data.DataRow;

            BalloonInfo info_x = (BalloonInfo)dataRow_x["BalloonInfo"];
            BalloonInfo info_y = (BalloonInfo)dataRow_y["BalloonInfo"];

            //Column値による比較方法切替
            switch (mode)
            {
                case ComparerMode.Author:
                    // String.Compare is culture-sensitive, and a null author sorts before any
                    // string.
                    compareResult = String.Compare(info_x.photoImage.Author, info_y.photoImage.Author);
                    break;
                case ComparerMode.DateTime:
                    // DateTime.Parse uses the current culture; a Time string it cannot read throws
                    // FormatException.
                    compareResult = System.DateTime.Compare(System.DateTime.Parse(info_x.photoImage.Time), System.DateTime.Parse(info_y.photoImage.Time));
                    break;
                case ComparerMode.Num:
                    // Flag numbers compare as text, so "10" sorts before "9".
                    compareResult = String.Compare(info_x.photoImage.GetFlagNo(), info_y.photoImage.GetFlagNo());
                    break;
            }

            //Order値による昇順・降順判定
            if (order == SortOrder.Descending)
                compareResult = -compareResult;

            return compareResult;
        }

        public enum ComparerMode 
        {
            Author = 0, 
            DateTime = 1, 
            Num = 2 
        }
    }
}
