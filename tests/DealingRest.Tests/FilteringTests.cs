/*
 * Checks that the filter conditions turn into SQL text, and that the same text works as a DataView
 * row filter over a four-row table. Each test compares the ToSQL output with an exact string and
 * then passes the condition to Filter, which applies it and joins the matching rows'
 * InstrumentDesc with "|". AnyOf builds an OrConditionList of ValueConditions on a single column.
 */
using System.Data;
using System.Linq;
using DealingRest.Filtering;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>The filter conditions as SQL text and as a DataView row filter.</summary>
    public class FilteringTests
    {
        /// <summary>
        /// The rows include an apostrophe and a null SettlementStatus, so the tests cover both
        /// quoting and IS NULL. The view keeps table order, so the expected strings list names in
        /// the order the rows were added.
        /// </summary>
        private static string Filter(ConditionBase condition)
        {
            var table = new DataTable();
            table.Columns.Add("AccountId");
            table.Columns.Add("InstrumentDesc");
            table.Columns.Add("SettlementStatus");
            table.Rows.Add("ABC01", "Barclays", "Settled");
            table.Rows.Add("ABC03", "Marks & Spencer's", "Unsettled");
            table.Rows.Add("ABC01", "Apple", "Unsettled");
            table.Rows.Add("ABC02", "HSBC", null);
            // DataView parses RowFilter when it is assigned, so malformed SQL throws here and
            // fails the test.
            var view = new DataView(table) { RowFilter = condition.ToSQL() };
            return string.Join("|", view.Cast<DataRowView>().Select(r => r["InstrumentDesc"]));
        }

        private static OrConditionList AnyOf(string column, params string[] values)
        {
            var list = new OrConditionList(column);
            list.Conditions.AddRange(values.Select(v => new ValueCondition(column, v)));
            return list;
        }

        [Fact]
        public void ValuesOfOneColumnAreOneQuotedInClauseWithoutNulls()
        {
            // The null value is left out of the IN list, and the apostrophe is doubled, which is
            // how a quote is escaped inside a DataView string literal.
            var anyOf = AnyOf("InstrumentDesc", "Barclays", null, "Marks & Spencer's");
            Assert.Equal("[InstrumentDesc] IN ('Barclays','Marks & Spencer''s')", anyOf.ToSQL());
            Assert.Equal("Barclays|Marks & Spencer's", Filter(anyOf));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnyOfNoValueIsFalseAndShowsNothing(bool nullValue)
        {
            var anyOf = AnyOf("AccountId", nullValue ? new string[] { null } : new string[0]);
            Assert.Equal("false", anyOf.ToSQL());
            Assert.Equal("", Filter(anyOf));
        }

        [Fact]
        public void ConditionsOnOtherColumnsAreJoinedWithOr()
        {
            var anyOf = new OrConditionList("InstrumentDesc");
            anyOf.Conditions.Add(new ValueCondition("InstrumentDesc", "Marks & Spencer's"));
            anyOf.Conditions.Add(new ValueCondition("SettlementStatus", null));
            Assert.Equal("([InstrumentDesc] = 'Marks & Spencer''s') OR ([SettlementStatus] IS NULL)", anyOf.ToSQL());
            Assert.Equal("Marks & Spencer's|HSBC", Filter(anyOf));
        }

        [Fact]
        public void AndListNarrowsByEveryColumnAndEmptyKeepsAll()
        {
            var all = new AndConditionList();
            // With no conditions, every row passes. The account filter keeps Barclays, Marks &
            // Spencer's and Apple, and Unsettled then drops Barclays.
            Assert.Equal("Barclays|Marks & Spencer's|Apple|HSBC", Filter(all));
            all.Conditions.Add(AnyOf("AccountId", "ABC01", "ABC03"));
            all.Conditions.Add(AnyOf("SettlementStatus", "Unsettled"));
            Assert.Equal("([AccountId] IN ('ABC01','ABC03')) AND ([SettlementStatus] IN ('Unsettled'))", all.ToSQL());
            Assert.Equal("Marks & Spencer's|Apple", Filter(all));
        }
    }
}
