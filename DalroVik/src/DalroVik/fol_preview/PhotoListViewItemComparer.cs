/*
 * Sorts photo list items by reading the PhotoImage held in each item's DataRow tag and comparing
 * its author, parsed time or flag number, as the current mode selects. Callers set the mode and
 * order through the setters before sorting, and both start as author ascending.
 */
using System.Collections;
using System.Windows.Forms;
using BelvoZo;

namespace DalroVik.fol_preview
{
    public class PhotoListViewItemComparer : IComparer
    {
        public enum ComparerMode
        {
            Author = 0,
            DateTime,
            Pin
        }
        private SortOrder order;

        private ComparerMode mode;

        public PhotoListViewItemComparer()
        {
            mode = ComparerMode.Author;
            order = SortOrder.Ascending;
        }

        public PhotoListViewItemComparer(int column)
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
            int returnValue = 0;
            ListViewItem listViewX = (ListViewItem)x;
            ListViewItem listViewY = (ListViewItem)y;

            // Each item's Tag must be a DataRow with a "PhotoImage" column holding a PhotoImage.
            System.Data.DataRow rowX = listViewX.Tag as System.Data.DataRow;
            System.Data.DataRow rowY = listViewY.Tag as System.Data.DataRow;

            PhotoImage photoX = (PhotoImage)(rowX["PhotoImage"]);
            PhotoImage photoY = (PhotoImage)(rowY["PhotoImage"]);
            switch (mode)
            {
                // sort by author
                case ComparerMode.Author:
                    // string.Compare is culture-sensitive, and a null author sorts before any
                    // string.
                    returnValue = string.Compare(photoX.Author, photoY.Author);
                    break;

                // sort by date time
                case ComparerMode.DateTime:
                    // Time strings are parsed with the current culture, so a value that cannot be
                    // parsed throws FormatException during the sort.
                    returnValue = System.DateTime.Compare(System.DateTime.Parse(photoX.Time),
                                                          System.DateTime.Parse(photoY.Time));
                    break;

                //sort by pin name
                case ComparerMode.Pin:
                    returnValue = string.Compare(photoX.GetFlagNo(),
                                                 photoY.GetFlagNo());
                    break;
            }

            // negate the result if the sort order is descending
            if (order == SortOrder.Descending)
            {
                // For example, authors "B" against "A" give 1, which becomes -1, so "B" sorts
                // first.
                returnValue = -returnValue;
            }
            return returnValue;

        }
    }
}
