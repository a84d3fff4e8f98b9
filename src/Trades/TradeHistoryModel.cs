/*
 * Holds one page of an account's trade history, rebuilt from each ledger history payload.
 * UpdateModel overwrites the account id, copies the paging values into a new Pagination, and
 * replaces the trade list. It then raises TradeHistoryUpdated. Unlike the detail models, nothing
 * from an earlier payload is kept. Before the first update, all three getters return null.
 */
using System.Collections.Generic;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;

namespace DealingRest.Trades
{
  public class TradeHistoryModel
  {
    public delegate void TradeHistoryUpdatedDlg();
    public event TradeHistoryUpdatedDlg TradeHistoryUpdated;

    private IList<TradeHistory> _tradeHistory;
    private string _accountId;
    private Pagination _paging;

    public void UpdateModel(LedgerHistoryPayload payload)
    {
      _accountId = payload.accountID;

      // A new Pagination is made on each update, so a reference a reader already holds keeps the
      // old page values.
      var pagination = new Pagination();
      pagination.Page = payload.Pagination.Page;
      pagination.PageCount = payload.Pagination.PageCount;
      pagination.RecordsPerPage = payload.Pagination.RecordsPerPage;
      pagination.TotalRecordCount = payload.Pagination.TotalRecordCount;
      _paging = pagination;

      BuildTradeHistoryList(payload.TxnHistory);

      FireTradeHistoryChanged();
    }

    private void BuildTradeHistoryList(IList<TransactionHistory> transactionHistoryResponse)
    {
      // A null list becomes an empty one, so after any update TradeHistory is never null.
      if (transactionHistoryResponse != null)
      {
        // The list is built in full before being assigned, so readers see either the old page or
        // the whole new one.
        IList<TradeHistory> tradeHistories = new List<TradeHistory>(transactionHistoryResponse.Count);
        foreach (var tradeHistory in transactionHistoryResponse)
        {
          tradeHistories.Add(new TradeHistory(
                               tradeHistory.OrderID, tradeHistory.TradeDate, tradeHistory.TradeTime, tradeHistory.Price, tradeHistory.Currency,
                               tradeHistory.ScaledSize, tradeHistory.Direction, tradeHistory.InstrumentDesc, tradeHistory.Epic, tradeHistory.SettlementStatus,
                               tradeHistory.SettlementDate, tradeHistory.Narrative, tradeHistory.SummaryCode, tradeHistory.EntryType, tradeHistory.AccountId,
                               tradeHistory.AssetLedgerId, tradeHistory.SummaryCodeDescription, tradeHistory.OrderType, tradeHistory.Venue,
                               tradeHistory.Amounts, tradeHistory.TradeType, tradeHistory.ConvertOnCloseRate));
        }
        _tradeHistory = tradeHistories;
      }
      else
      {
        _tradeHistory = new List<TradeHistory>();
      }
    }

    public string AccountId
    {
      get { return _accountId; }
    }

    public IList<TradeHistory> TradeHistory
    {
      get { return _tradeHistory; }
    }

    public Pagination Paging
    {
      get { return _paging; }
    }

    /// <summary>
    /// Copying the delegate to a local before the null check avoids calling a list emptied in
    /// between.
    /// </summary>
    private void FireTradeHistoryChanged()
    {
      var eventCall = TradeHistoryUpdated;
      if (eventCall != null)
      {
        eventCall();
      }
    }
  }
}
