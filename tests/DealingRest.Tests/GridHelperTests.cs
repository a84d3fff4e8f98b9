/*
 * Checks the DataTable that ToDataTable builds from V2 grid rows made by ModelTests.Rows. The
 * tests cover which columns appear and how they are captioned, which values go to the filter
 * callback, and how the instrument cell is composed. Each test builds rows from
 * TransactionHistoryV2 lines and converts them with or without all columns. It then reads column
 * names, captions or cells, and for the instrument cell it also compares the row's own
 * InstrumentDetails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DealingRest.Utils;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>GridHelper.ToDataTable: columns, captions, filter values and the instrument cell.</summary>
    public class GridHelperTests
    {
        /// <summary>
        /// Expected display column names, space-separated and sorted as Columns sorts them, so
        /// "convertOnCloseRate" falls between "AccountId" and "Details" because the ordering
        /// ignores case.
        /// </summary>
        private const string Display = "AccountId convertOnCloseRate Details Direction InstrumentDesc OrderID Price ScaledSize SettledQuantity SettlementDate SettlementStatus TotalAmount TotalCharges TotalCommission TotalConsideration TradeDate Type";

        /// <summary>
        /// Sorting the names or captions ordinal-ignore-case makes the assertions independent of
        /// the order in which ToDataTable adds its columns.
        /// </summary>
        private static string Columns(DataTable table, bool captions = false) =>
            string.Join(" ", table.Columns.Cast<DataColumn>().Select(c => captions ? c.Caption : c.ColumnName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase));

        [Fact]
        public void DisplayColumnsOnlyUnlessAllColumnsAreAsked()
        {
            var rows = ModelTests.Rows(new TransactionHistoryV2 { OrderID = "1", EntryType = "TRADE" });
            // False asks for display columns only, and null passes no filter callback.
            var table = rows.ToDataTable(false, null);
            Assert.Equal(Display, Columns(table));
            // Captions differ from column names: OrderID is shown as "Order ID". Contains only
            // checks that each text occurs somewhere in the joined captions.
            Assert.Contains("Order ID", Columns(table, true));
            Assert.Contains("Quantity", Columns(table, true));
            // The Type cell carries the line's EntryType, and the Details cell holds the literal
            // text "Details".
            Assert.Equal("1 TRADE Details", string.Join(" ", table.Rows[0]["OrderID"], table.Rows[0]["Type"], table.Rows[0]["Details"]));

            var all = rows.ToDataTable(true, null);
            // Asking for all columns gives one column per public property of TradeHistoryV2, so
            // adding a property there changes this count.
            Assert.Equal(typeof(Trades.TradeHistoryV2).GetProperties().Length, all.Columns.Count);
        }

        [Fact]
        public void FilterIsFedInstrumentAccountAndStatusOfEachRow()
        {
            // Collects "column=value" for every call the table makes to the filter callback.
            var fed = new List<string>();
            var table = ModelTests.Rows(
                new TransactionHistoryV2 { InstrumentDesc = "Gilt", AccountId = "ABC01", SettlementStatus = "SETTLED" },
                new TransactionHistoryV2 { InstrumentDesc = "Apple", AccountId = "ABC03", SettlementStatus = "unsettled" },
                new TransactionHistoryV2 { InstrumentDesc = "Cash" }) // no account: still a row
                .ToDataTable(false, (item, column) => fed.Add(column + "=" + item));
            // The line with no account or status is still one of the three rows.
            Assert.Equal(3, table.Rows.Count);
            // Each row feeds its instrument, account and status, with an empty value where the
            // line has none. Statuses arrive title-cased, so "SETTLED" becomes "Settled" and
            // "unsettled" becomes "Unsettled". Ordinal sorting puts the empty values first within
            // each column.
            Assert.Equal("AccountId= AccountId=ABC01 AccountId=ABC03 InstrumentDesc=Apple InstrumentDesc=Cash InstrumentDesc=Gilt SettlementStatus= SettlementStatus=Settled SettlementStatus=Unsettled",
                string.Join(" ", fed.OrderBy(f => f, StringComparer.Ordinal)));
            // Rows keep the input order, so row 1 is the second line, and its status cell is
            // title-cased like the filter value.
            Assert.Equal("Apple ABC03 Unsettled", string.Join(" ", table.Rows[1]["InstrumentDesc"], table.Rows[1]["AccountId"], table.Rows[1]["SettlementStatus"]));
        }

        // The instruments are the stand-in server's markets/{epic} (data.json).
        [Theory]
        [InlineData("OT.D.UKT30.IP", "GBP", "GB00BL68HJ26 : Gilt")] // OTC, in its own currency
        [InlineData("OT.D.UKT30.IP", "USD", "Gilt")] // OTC, traded in another currency
        [InlineData("KA.D.VOD.CASH.IP", "GBP", "Gilt")] // not OTC
        [InlineData("NO.SUCH.EPIC", "GBP", "Gilt")] // unknown to the server
        public void IsinPrefixesOnlyAnOtcInstrumentInItsCurrency(string epic, string currency, string cell)
        {
            var rows = ModelTests.Rows(new TransactionHistoryV2 { InstrumentDesc = "Gilt", Epic = epic, Currency = currency, AccountId = "A", SettlementStatus = "S" });
            var table = rows.ToDataTable(false, null);
            // Only the first case yields "ISIN : description". The other currency, the other epic
            // and the unknown epic all leave the bare description.
            Assert.Equal(cell, table.Rows[0]["InstrumentDesc"]);
            // The row object holds the same composed text as the grid cell.
            Assert.Equal(cell, rows[0].InstrumentDetails);
        }
    }
}
