/*
 * Non-generic comparer for places that take an IComparer, such as list sorting, that orders values
 * by the dates their text parses to. Nulls come first, then empty text, then text that won't
 * parse, then real dates in time order.
 */
using System;
using System.Collections;

namespace DealingRest.Utils
{
    public sealed class DateComparer : IComparer
    {

        #region IComparer Members
        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            if ((string.IsNullOrEmpty(x.ToString())) && (string.IsNullOrEmpty(y.ToString())))
            {
                return 0;
            }

            if ((string.IsNullOrEmpty(x.ToString())))
            {
                return -1;
            }

            if ((string.IsNullOrEmpty(y.ToString())))
            {
                return 1;
            }

            DateTime valueX;
            // Parsing uses the current culture's date formats; if x parses but y doesn't, x sorts
            // after y.
            if (DateTime.TryParse(x.ToString(), out valueX))
            {
                DateTime valueY;
                if (DateTime.TryParse(y.ToString(), out valueY))
                {
                    return valueX.CompareTo(valueY);
                }

                return 1;
            }

            // Unparseable text sorts before a real date; two unparseable texts are equal.
            return DateTime.TryParse(y.ToString(), out valueX) ? -1 : 0;
        }

        #endregion

    }
}
