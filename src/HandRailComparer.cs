/*
 * Orders HandRail items by OrderIndex ascending, so sorts put the smallest index first.
 */
using System.Collections.Generic;

namespace RALTAVEL
{
    /// <summary>
    /// 栏杆按角度序号 OrderIndex 从小到大排序。
    /// </summary>
    public class HandRailComparer : IComparer<HandRail>
    {
        public int Compare(HandRail x, HandRail y)
        {
            return x.OrderIndex.CompareTo(y.OrderIndex);
        }
    }
}
