/*
 * Abstract filter condition: subclasses supply a column, a value and a SQL fragment; optimized SQL
 * support defaults to off.
 */
namespace DealingRest.Filtering
{
    public abstract class ConditionBase
    {
        public abstract string ColumnName { get;}

        public abstract string Value { get; }

        public abstract string ToSQL();

        public virtual bool IsOptimizationSupported { get { return false; } }

        protected ConditionBase()
        {
        }
    }
}
