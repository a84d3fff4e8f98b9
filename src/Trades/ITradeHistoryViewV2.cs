using System.Collections.Generic;
using System.Data;

namespace DealingRest.Trades
{
    /// <summary>
    /// What TradeHistoryPresenter tells its view. Calls may arrive on the presenter's callback
    /// thread, so implementations marshal to their UI thread.
    /// </summary>
    public interface ITradeHistoryViewV2
    {
        /// <summary>Shows one page of trades and its paging details.</summary>
        void UpdateTradeHistoryView(DataTable table, Pagination pagination, IList<TradeHistoryV2> history);

        /// <summary>Adds one value of a filterable column (GridHelper.UpdateFilterDlg).</summary>
        void UpdateFilter(string item, string column);

        /// <summary>Clears the gathered filter values before a new result is built.</summary>
        void CreateFilter();

        /// <summary>Writes every transaction of an export search.</summary>
        void OnExcelExport(IList<TradeHistoryV2> history);

        void ShowErrors(string message);

        void ShowTransactionDetails(TradeHistoryDetailsV2 details);
    }
}
