/*
 * An IComparer for ListView.ListViewItemSorter that compares the text of one column. Setting
 * Column picks the column and the direction: the same column again flips the order, and a new
 * column starts ascending. ColumnModes chooses, for each column, whether the text is compared as a
 * string, as a number with an optional KB or MB suffix, or as a date.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CALVITRA.CLib
{
    /// <summary>
    /// ListView の列ソート用 Comparer
    /// 同じ列を続けて指定すると昇順・降順が入れ替わる
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        /// <summary>
        /// 列の比較方法
        /// </summary>
        public enum ComparerMode
        {
            String,
            /// <summary>"12 KB" / "1.2 MB" の形式も数値で比較</summary>
            Integer,
            DateTime
        }

        private int m_column = 0;
        /// <summary>
        /// Without this flag the first Column = 0 would flip to descending, because m_column
        /// already starts at 0.
        /// </summary>
        private bool m_columnSet = false;
        private SortOrder m_order = SortOrder.Ascending;
        private ComparerMode[] m_columnModes = null;

        public ListViewItemComparer()
        {
        }

        /// <summary>
        /// 並び替える列（同じ列なら順序を反転）
        /// </summary>
        public int Column
        {
            get { return m_column; }
            set
            {
                // Setting 2, then 2, then 2 gives ascending, descending, ascending. Setting 1
                // after that gives ascending again.
                if (m_columnSet && m_column == value)
                    m_order = (m_order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
                else
                    m_order = SortOrder.Ascending;
                m_column = value;
                m_columnSet = true;
            }
        }

        /// <summary>
        /// 列ごとの比較方法
        /// </summary>
        public ComparerMode[] ColumnModes
        {
            get { return m_columnModes; }
            set { m_columnModes = value; }
        }

        public int Compare(object x, object y)
        {
            // An item with fewer subitems than the column index throws here.
            string sx = ((ListViewItem)x).SubItems[m_column].Text;
            string sy = ((ListViewItem)y).SubItems[m_column].Text;
            ComparerMode mode = ComparerMode.String;
            // With no modes, or a column past the end of the array, the column is compared as a
            // string.
            if (m_columnModes != null && m_column < m_columnModes.Length)
                mode = m_columnModes[m_column];

            int result;
            if (mode == ComparerMode.Integer)
                result = ToNumber(sx).CompareTo(ToNumber(sy));
            else if (mode == ComparerMode.DateTime)
                result = ToDateTime(sx).CompareTo(ToDateTime(sy));
            else
                result = string.Compare(sx, sy);

            // Descending order only negates the result.
            return (m_order == SortOrder.Descending) ? -result : result;
        }

        private static double ToNumber(string s)
        {
            double factor = 1;
            string t = s.Trim().ToUpper();
            // Numbers are in KB units and MB counts as 1000: "1.2 MB" gives 1200 and "12 KB" gives
            // 12. Other suffixes such as "GB" fail to parse and give 0.
            if (t.EndsWith("MB")) { factor = 1000; t = t.Substring(0, t.Length - 2); }
            else if (t.EndsWith("KB")) { t = t.Substring(0, t.Length - 2); }
            double d;
            // Parsed with the current culture, which accepts thousands separators: "1,234 KB"
            // gives 1234. Unparsable text gives 0.
            return double.TryParse(t.Trim(), out d) ? d * factor : 0;
        }

        private static DateTime ToDateTime(string s)
        {
            DateTime d;
            // Unparsable text gives MinValue, so it sorts first in ascending order.
            return DateTime.TryParse(s, out d) ? d : DateTime.MinValue;
        }
    }
}
