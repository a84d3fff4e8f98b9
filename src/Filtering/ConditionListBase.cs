/*
 * Combines child conditions into one SQL filter, either by joining each child's SQL with a
 * separator or by collecting the children's values into a single IN list on one column. Derived
 * classes pick the separator or column and call these helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DealingRest.Filtering
{
    public abstract class ConditionListBase : ConditionBase
    {
        private readonly List<ConditionBase> _conditions = new List<ConditionBase>();

        public List<ConditionBase> Conditions { get { return _conditions; } }

        protected ConditionListBase()
        {
        }

        /// <summary>
        /// Each child is wrapped in parentheses and joined with the space-padded separator, so AND
        /// over a=1 and b=2 gives (a=1) AND (b=2); no children gives an empty string.
        /// </summary>
        protected string ToSQL(string separator)
        {
            StringBuilder builder = new StringBuilder();

            foreach (var condition in _conditions)
            {
                if (builder.Length > 0)
                {
                    builder.Append(" ");
                    builder.Append(separator);
                    builder.Append(" ");
                }

                builder.Append("(");
                builder.Append(condition.ToSQL());
                builder.Append(")");
            }

            return builder.ToString();
        }

        public override string Value { get { throw new NotSupportedException(); } }

        protected string ToOptimizedSQL(string columnName)
        {
            StringBuilder builder = new StringBuilder(String.Format("[{0}] IN (", columnName));
            bool anyValue = false;
            bool isFirst = true;
            string value;

            foreach (var condition in _conditions)
            {
                value = condition.Value;
                // Children with a null Value are skipped; quotes are doubled, so it's becomes
                // 'it''s'.
                if (value != null)
                {
                    if (!isFirst)
                        builder.Append(",");

                    isFirst = false;

                    builder.AppendFormat("'{0}'", value.Replace("'", "''"));
                    anyValue = true;
                }
            }

            if (anyValue)
            {
                builder.Append(")");
                return builder.ToString();
            }

            // With no usable values, the literal text false is returned instead of an empty IN
            // list.
            return "false";
        }
    }
}
