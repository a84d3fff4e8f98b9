using System.Linq;

namespace DealingRest.Filtering
{
    /// <summary>
    /// Any of its conditions on one column. Rendered as one IN clause when every condition
    /// supports it, else as the conditions joined by OR; an empty list matches nothing.
    /// </summary>
    public class OrConditionList : ConditionListBase
    {
        private readonly string _columnName;

        public OrConditionList(string columnName)
        {
            _columnName = columnName;
        }

        public override string ColumnName { get { return _columnName; } }

        public override bool IsOptimizationSupported
        {
            get { return Conditions.All(c => c.IsOptimizationSupported && c.ColumnName == _columnName); }
        }

        public override string ToSQL()
        {
            return IsOptimizationSupported ? ToOptimizedSQL(_columnName) : ToSQL("OR");
        }
    }
}
