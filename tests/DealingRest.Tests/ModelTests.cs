/*
 * Feeds payloads to the V1 and V2 history and detail models and checks how each copies or merges
 * what it gets. Named fills every string property with its own name, so AssertCopied can see which
 * reply property reached which copy property. The tests cover paging that is copied by value, a
 * null history that empties the list, successive detail replies merged into one detail, and V2
 * totals picked from Amounts by type. Rows is also used by GridHelperTests to build grid rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DealingRest.Trades;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>Merge rules of the history and detail models (V1 and V2); totals of a grid row.</summary>
    public class ModelTests
    {
        /// <summary>A reply whose string properties hold their own names.</summary>
        private static T Named<T>() where T : new()
        {
            var reply = new T();
            // Only string properties are filled; all other properties keep their defaults.
            foreach (var p in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string))) p.SetValue(reply, p.Name);
            return reply;
        }

        /// <summary>Each string of the reply reached the copy's property of its name (any case), if any.</summary>
        private static void AssertCopied(object reply, object copy, string notCopied = null)
        {
            // notCopied skips one property that the model is known to leave empty.
            foreach (var p in reply.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.Name != notCopied))
            {
                // IgnoreCase lets a reply property such as AccountID match a copy property such as
                // AccountId. A property with no counterpart in the copy is not checked.
                var target = copy.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (target != null) Assert.Equal(p.Name, target.GetValue(copy));
            }
        }

        /// <summary>Grid rows as the V2 model builds them.</summary>
        internal static IList<TradeHistoryV2> Rows(params TransactionHistoryV2[] lines)
        {
            var model = new TradeHistoryModelV2();
            // An empty pagination object goes along with the lines, so only the rows matter to
            // callers.
            model.UpdateModel(new LedgerHistoryPayloadV2 { Pagination = new LedgerHistoryPagination(), TxnHistory = lines.ToList() });
            return model.TradeHistory;
        }

        /// <summary>
        /// Page given, of 3 pages, 2 per page, 5 records; Paged(Paging(1)) gives "1,3,2,5".
        /// </summary>
        private static LedgerHistoryPagination Paging(int page) => new LedgerHistoryPagination { Page = page, PageCount = 3, RecordsPerPage = 2, TotalRecordCount = 5 };

        private static string Paged(Pagination p) => string.Join(",", p.Page, p.PageCount, p.RecordsPerPage, p.TotalRecordCount);

        /// <summary>
        /// A list of legs, each filled by Named; Cash(0) gives an empty list.
        /// </summary>
        private static List<TransactionHistoryCashDetails> Cash(int legs) => Enumerable.Range(0, legs).Select(i => Named<TransactionHistoryCashDetails>()).ToList();

        [Fact]
        public void HistoryModelsCopyPagingAndEmptyTheListWhenHistoryIsNull()
        {
            var v2 = new TradeHistoryModelV2();
            var v1 = new TradeHistoryModel();
            var paging = Paging(1);
            var line2 = Named<TransactionHistoryV2>();
            var line1 = Named<TransactionHistory>();
            v2.UpdateModel(new LedgerHistoryPayloadV2 { Pagination = paging, TxnHistory = new List<TransactionHistoryV2> { line2 } });
            v1.UpdateModel(new LedgerHistoryPayload { Pagination = paging, TxnHistory = new List<TransactionHistory> { line1 } });
            // Changing the payload's paging after the update must not reach the models, which
            // shows they copied the values.
            paging.Page = 9;
            var list2 = v2.TradeHistory;
            var list1 = v1.TradeHistory;
            // Both models still report page 1 of the original paging.
            Assert.Equal("1,3,2,5 1,3,2,5", Paged(v2.Paging) + " " + Paged(v1.Paging));
            AssertCopied(line2, list2.Single());
            AssertCopied(line1, list1.Single());

            // A payload with no TxnHistory empties the list, yet its paging, page 2, is still
            // taken.
            v2.UpdateModel(new LedgerHistoryPayloadV2 { Pagination = Paging(2) });
            v1.UpdateModel(new LedgerHistoryPayload { Pagination = Paging(2) });
            Assert.Empty(v2.TradeHistory);
            Assert.Empty(v1.TradeHistory);
            Assert.Equal("2 2", v2.Paging.Page + " " + v1.Paging.Page);
        }

        [Fact]
        public void DetailModelsMergeRepliesIntoOneDetail()
        {
            var v2 = new TradeHistoryDetailModelV2();
            var v1 = new TradeHistoryDetailModel();
            var asset2 = Named<TransactionHistoryAssetDetailsV2>();
            var asset1 = Named<TransactionHistoryAssetDetails>();
            // The first reply fills the header, the asset and two cash legs.
            v2.UpdateModel(new LedgerHistoryDetailsPayloadV2 { AccountID = "A", OrderId = "1", TradeDate = "D", TxnDetails = new TransactionHistoryTxnDetailsV2 { Asset = asset2, Cash = Cash(2) } });
            v1.UpdateModel(new LedgerHistoryDetailsPayload { AccountID = "A", OrderId = "1", TradeDate = "D", TxnDetails = new TransactionHistoryTxnDetails { Asset = asset1, Cash = Cash(2) } });
            // Null header fields, asset and cash keep the earlier reply's.
            v2.UpdateModel(new LedgerHistoryDetailsPayloadV2 { OrderId = "2", TxnDetails = new TransactionHistoryTxnDetailsV2() });
            v1.UpdateModel(new LedgerHistoryDetailsPayload { OrderId = "2", TxnDetails = new TransactionHistoryTxnDetails() });
            var d2 = v2.TradeHistoryDetails;
            var d1 = v1.TradeHistoryDetails;
            // After the second reply, OrderId "2" replaces "1", while AccountID, TradeDate and the
            // two legs of the first reply remain.
            Assert.Equal("A 2 D 2 A 2 D 2", string.Join(" ", d2.AccountId, d2.OrderId, d2.TradeDate, d2.Cash.Count, d1.AccountId, d1.OrderId, d1.TradeDate, d1.Cash.Count));
            AssertCopied(asset2, d2.Asset);
            AssertCopied(asset1, d1.Asset, "AssetLedgerId"); // the V1 model passes null for it
            // A fresh Named leg gives the expected values of every leg, here the second one.
            AssertCopied(Cash(1)[0], d2.Cash[1]);
            AssertCopied(Cash(1)[0], d1.Cash[1]);

            // An empty cash list clears the legs.
            v2.UpdateModel(new LedgerHistoryDetailsPayloadV2 { TxnDetails = new TransactionHistoryTxnDetailsV2 { Cash = Cash(0) } });
            v1.UpdateModel(new LedgerHistoryDetailsPayload { TxnDetails = new TransactionHistoryTxnDetails { Cash = Cash(0) } });
            // d2 and d1 were read before this update, so the models must change the detail objects
            // they already handed out rather than replace them.
            Assert.Empty(d2.Cash);
            Assert.Empty(d1.Cash);
        }

        [Fact]
        public void TotalsAreTheAmountsOfTheirType()
        {
            // Builds one typed amount entry.
            LedgerHistoryAmount Amount(string type, string value) => new LedgerHistoryAmount { AmountType = type, Value = value };
            var rows = Rows(
                new TransactionHistoryV2 { Amounts = new List<LedgerHistoryAmount> { Amount("TOTAL_AMOUNT", "4"), Amount("CHARGES", "3"), Amount("COMMISSION", "2"), Amount("CONSIDERATION", "1") } },
                new TransactionHistoryV2 { Amounts = new List<LedgerHistoryAmount> { null, Amount("COMMISSION", "2") } },
                new TransactionHistoryV2());
            // The first row takes each total from its own type. In the second row the null entry
            // is skipped and only the commission is set. The third row has no Amounts, so all four
            // totals are empty and the joined text is three spaces.
            Assert.Equal(new[] { "1 2 3 4", " 2  ", "   " }, rows.Select(t => string.Join(" ", t.TotalConsideration, t.TotalCommission, t.TotalCharges, t.TotalAmount)));
        }
    }
}
