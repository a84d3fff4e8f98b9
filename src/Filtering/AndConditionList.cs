namespace DealingRest.Filtering
{
    /// <summary>
    /// All of its conditions, usually one per column, joined by AND; an empty list gives an empty
    /// string, i.e. no filter.
    /// </summary>
    public class AndConditionList : ConditionListBase
    {
        /// <summary>
        /// The conditions may be on different columns, so the list has no single column.
        /// </summary>
        public override string ColumnName { get { return null; } }

        public override string ToSQL()
        {
            return ToSQL("AND");
        }
    }
}
