namespace Valvinix.DL2.Management.Server.Control
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// Compares ListViewItems by the text of the column at SortColumn; SortColumn must be a valid
    /// index for both the items and the header.
    /// </summary>
    internal class ListViewColumnSorter : IComparer
    {
        private CaseInsensitiveComparer objectComparer = new CaseInsensitiveComparer();
        private ListView listView;
        private int sortColumn;
        private SortOrder sortOrder;

        public ListViewColumnSorter(ListView listViewArg)
        {
            this.listView = listViewArg;
        }

        public int Compare(object x, object y)
        {
            int num;
            // With no order set, every pair is equal and the list keeps its current order.
            if (this.sortOrder == SortOrder.None)
            {
                return 0;
            }
            ListViewItem item = x as ListViewItem;
            ListViewItem item2 = y as ListViewItem;
            string str = item.SubItems[this.sortColumn].Text;
            string str2 = item2.SubItems[this.sortColumn].Text;
            string text = this.listView.Columns[this.sortColumn].Text;
            string str4 = text.ToUpper();
            // The order of these checks decides the rule: "Size" is matched case-sensitively and
            // tried first, then "COUNT"/"ID" on the upper-cased header, so a header such as "Size
            // Count" sorts as a size and "Valid" sorts as a number.
            if (text.IndexOf("Size") >= 0)
            {
                try
                {
                    int ix = ConvertSizeStringToInt(str);
                    int iy = ConvertSizeStringToInt(str2);
                    return this.ChoseCompareResultFromSortOrder(CalculateCompareResult(ix, iy));
                }
                catch (Exception)
                {
                    // Any parse failure in either cell, including overflow past Int32, drops the
                    // pair back to case-insensitive text so the sort still completes.
                    return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(str, str2));
                }
            }
            // Upper-casing makes "ID" match inside any header containing those letters, e.g.
            // "Video" or "Width", which then sort numerically when both cells parse.
            if ((str4.IndexOf("COUNT") >= 0) || (str4.IndexOf("ID") >= 0))
            {
                try
                {
                    int num2 = Convert.ToInt32(str);
                    int num3 = Convert.ToInt32(str2);
                    return this.ChoseCompareResultFromSortOrder(CalculateCompareResult(num2, num3));
                }
                catch (Exception)
                {
                    return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(str, str2));
                }
            }
            if (text.IndexOf("Date") >= 0)
            {
                try
                {
                    DateTime time = DateTime.Parse(str);
                    DateTime time2 = DateTime.Parse(str2);
                    return this.ChoseCompareResultFromSortOrder(DateTime.Compare(time, time2));
                }
                catch (Exception)
                {
                    return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(str, str2));
                }
            }
            if (text.IndexOf("DMX") >= 0)
            {
                try
                {
                    int num4 = Convert.ToInt32(str);
                    int num5 = Convert.ToInt32(str2);
                    num = this.ChoseCompareResultFromSortOrder(CalculateCompareResult(num4, num5));
                }
                catch (Exception)
                {
                    num = this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(str, str2));
                }
            }
            else
            {
                return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(str, str2));
            }
            return num;
        }

        private static int CalculateCompareResult(int ix, int iy)
        {
            if (ix < iy)
            {
                return -1;
            }
            if (ix > iy)
            {
                return 1;
            }
            return 0;
        }

        private int ChoseCompareResultFromSortOrder(int compareResult)
        {
            if (this.sortOrder == SortOrder.Ascending)
            {
                return compareResult;
            }
            if (this.sortOrder == SortOrder.Descending)
            {
                // Negating reverses the order; inputs are only -1, 0, 1 or comparer results, so
                // this stays in range.
                return -compareResult;
            }
            return 0;
        }

        private static int ConvertSizeStringToInt(string sizeString)
        {
            // Null and empty cells count as size 0, so blank rows sort with the smallest sizes.
            if (sizeString == null)
            {
                return 0;
            }
            if (sizeString.Length == 0)
            {
                return 0;
            }
            // Strips the unit and thousands separators: "1,024 KB" becomes " 1024 ", which
            // Convert.ToInt32 accepts since it allows surrounding spaces.
            return Convert.ToInt32(sizeString.Replace("KB", "").Replace(",", ""));
        }

        public int SortColumn
        {
            get
            {
                return this.sortColumn;
            }
            set
            {
                this.sortColumn = value;
            }
        }

        public SortOrder SortOrder
        {
            get
            {
                return this.sortOrder;
            }
            set
            {
                this.sortOrder = value;
            }
        }
    }
}
