/*
 * Non-generic comparer that orders values by the first number found in their text, ignoring any
 * text around it; nulls sort first.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace DealingRest.Utils
{
    public sealed class TextNumberComparer : IComparer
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

            decimal valueX = GetDecimalValue(x.ToString());
            decimal valueY = GetDecimalValue(y.ToString());

            return valueX.CompareTo(valueY);
        }

        private decimal GetDecimalValue(string value)
        {
            decimal returnValue;

            // Only the text before the first backslash is searched, e.g. "1,200\5" gives 1200.
            int i = value.IndexOf('\\');

            if (i == -1)
            {
                // The pattern takes an optional minus, digits with or without comma-grouped
                // thousands and a decimal part, e.g. "-12,345.67 GBP" gives -12345.67.
                decimal.TryParse(Regex.Match(value, @"-?\d+(,\d{3})*(\.\d+)?").Value, out returnValue);
            }
            else
            {
                string[] values = value.Split('\\');
                // If nothing matches, Match gives an empty string, TryParse fails and the value is
                // 0, so "abc" sorts equal to "0".
                decimal.TryParse(Regex.Match(values[0], @"-?\d+(,\d{3})*(\.\d+)?").Value, out returnValue);
            }

            return returnValue;
        }
        #endregion
    }
}
