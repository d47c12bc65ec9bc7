/*
 * Orders ListView rows by the number in one column chosen at construction, parsing the cell text
 * on each comparison.
 */
using System.Collections;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 按指定列的数值排序列表行（栏杆列表各列都是数字）。
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int col;

        public ListViewItemComparer(int column)
        {
            col = column;
        }

        public int Compare(object x, object y)
        {
            // Numeric order puts "10" after "9", where text order would not.
            return double.Parse(((ListViewItem)x).SubItems[col].Text).CompareTo(double.Parse(((ListViewItem)y).SubItems[col].Text));
        }
    }
}
