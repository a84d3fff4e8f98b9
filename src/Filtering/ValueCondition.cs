namespace DealingRest.Filtering
{
    /// <summary>
    /// One column equals one value: [column] = 'value', single quotes doubled as in
    /// ConditionListBase.
    /// </summary>
    public class ValueCondition : ConditionBase
    {
        private readonly string _columnName;
        private readonly string _value;

        public ValueCondition(string columnName, string value)
        {
            _columnName = columnName;
            _value = value;
        }

        public override string ColumnName { get { return _columnName; } }

        public override string Value { get { return _value; } }

        /// <summary>
        /// Equality conditions can be merged into one IN clause by an OR list.
        /// </summary>
        public override bool IsOptimizationSupported { get { return true; } }

        public override string ToSQL()
        {
            return _value == null
                ? string.Format("[{0}] IS NULL", _columnName)
                : string.Format("[{0}] = '{1}'", _columnName, _value.Replace("'", "''"));
        }
    }
}
