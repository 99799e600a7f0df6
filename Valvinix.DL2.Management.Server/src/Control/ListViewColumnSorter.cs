/*
 * Compares two ListView rows by the text in one column, picking a numeric, date or plain-text
 * comparison from that column's header text. The header checks run in a fixed order: Size, then
 * Count or ID, then Date, then DMX, then text, so the first match decides. Any parse failure on
 * either cell sends the pair to a case-insensitive text comparison. Callers set SortColumn and
 * SortOrder before each sort, and the raw result is negated for descending order.
 */
namespace Valvinix.DL2.Management.Server.Control
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    internal class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Used for every text fallback, so "abc" and "ABC" compare equal.
        /// </summary>
        private CaseInsensitiveComparer objectComparer = new CaseInsensitiveComparer();
        private ListView listView;
        /// <summary>
        /// Index into both the row's SubItems and the ListView's Columns; it starts at 0, the first
        /// column.
        /// </summary>
        private int sortColumn;
        /// <summary>
        /// Starts as SortOrder.None, under which every pair compares equal until a caller sets an
        /// order.
        /// </summary>
        private SortOrder sortOrder;

        public ListViewColumnSorter(ListView listViewArg)
        {
            this.listView = listViewArg;
        }

        public int Compare(object x, object y)
        {
            int result;
            // Returning 0 here skips all parsing when no order is chosen.
            if (this.sortOrder == SortOrder.None)
            {
                return 0;
            }
            ListViewItem xItem = x as ListViewItem;
            ListViewItem yItem = y as ListViewItem;
            string xText = xItem.SubItems[this.sortColumn].Text;
            string yText = yItem.SubItems[this.sortColumn].Text;
            string header = this.listView.Columns[this.sortColumn].Text;
            string upperHeader = header.ToUpper();
            // This test is case-sensitive, while the Count/ID test below upper-cases the header,
            // so "size" falls through but "id" or "Width" still matches ID.
            if (header.IndexOf("Size") >= 0)
            {
                try
                {
                    int ix = ConvertSizeStringToInt(xText);
                    int iy = ConvertSizeStringToInt(yText);
                    // For example "1,024 KB" and "900 KB" become 1024 and 900, so the result is 1
                    // before the sort-order flip.
                    return this.ChoseCompareResultFromSortOrder(CalculateCompareResult(ix, iy));
                }
                catch (Exception)
                {
                    // If only one cell parses, both are still compared as text.
                    return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(xText, yText));
                }
            }
            if ((upperHeader.IndexOf("COUNT") >= 0) || (upperHeader.IndexOf("ID") >= 0))
            {
                try
                {
                    int xNumber = Convert.ToInt32(xText);
                    int yNumber = Convert.ToInt32(yText);
                    return this.ChoseCompareResultFromSortOrder(CalculateCompareResult(xNumber, yNumber));
                }
                catch (Exception)
                {
                    return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(xText, yText));
                }
            }
            if (header.IndexOf("Date") >= 0)
            {
                try
                {
                    // Parsing follows the current culture's date formats.
                    DateTime xDate = DateTime.Parse(xText);
                    DateTime yDate = DateTime.Parse(yText);
                    return this.ChoseCompareResultFromSortOrder(DateTime.Compare(xDate, yDate));
                }
                catch (Exception)
                {
                    return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(xText, yText));
                }
            }
            if (header.IndexOf("DMX") >= 0)
            {
                try
                {
                    int xDmx = Convert.ToInt32(xText);
                    int yDmx = Convert.ToInt32(yText);
                    result = this.ChoseCompareResultFromSortOrder(CalculateCompareResult(xDmx, yDmx));
                }
                catch (Exception)
                {
                    result = this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(xText, yText));
                }
            }
            else
            {
                return this.ChoseCompareResultFromSortOrder(this.objectComparer.Compare(xText, yText));
            }
            // Only the DMX branch reaches this line; every other branch returns earlier.
            return result;
        }

        /// <summary>
        /// Reduces to -1, 0 or 1, so negating it for descending order cannot overflow.
        /// </summary>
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

        /// <summary>
        /// Any order other than Ascending or Descending gives 0.
        /// </summary>
        private int ChoseCompareResultFromSortOrder(int compareResult)
        {
            if (this.sortOrder == SortOrder.Ascending)
            {
                return compareResult;
            }
            if (this.sortOrder == SortOrder.Descending)
            {
                return -compareResult;
            }
            return 0;
        }

        /// <summary>
        /// Null or empty cells count as size 0; "KB" and thousands commas are stripped, and
        /// remaining spaces are tolerated by the integer conversion.
        /// </summary>
        private static int ConvertSizeStringToInt(string sizeString)
        {
            if (sizeString == null)
            {
                return 0;
            }
            if (sizeString.Length == 0)
            {
                return 0;
            }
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
