/*
 * Holds one page of an account's V2 trade history and raises TradeHistoryUpdated after each
 * refresh. UpdateModel sets the account id, copies the four paging values into a fresh Pagination,
 * and rebuilds the trade list from TxnHistory, in that order. Each entry is mapped one to one into
 * a TradeHistoryV2. Compared with the first model, it also carries DisplayPrice and
 * SettledQuantity. All getters return null until the first update.
 */
using System.Collections.Generic;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;

namespace DealingRest.Trades
{
  public class TradeHistoryModelV2
  {
    public delegate void TradeHistoryUpdatedDlg();
    public event TradeHistoryUpdatedDlg TradeHistoryUpdated;

    private IList<TradeHistoryV2> _tradeHistory;
    private string _accountId;
    private Pagination _paging;

    public void UpdateModel(LedgerHistoryPayloadV2 payload)
    {
      // The account id, paging and history list are overwritten on every reply.
      _accountId = payload.AccountId;

      // Reader code holding the previous Pagination is not affected, since a new object is
      // assigned.
      var pagination = new Pagination();
      pagination.Page = payload.Pagination.Page;
      pagination.PageCount = payload.Pagination.PageCount;
      pagination.RecordsPerPage = payload.Pagination.RecordsPerPage;
      pagination.TotalRecordCount = payload.Pagination.TotalRecordCount;
      _paging = pagination;

      BuildTradeHistoryList(payload.TxnHistory);

      FireTradeHistoryChanged();
    }

    private void BuildTradeHistoryList(IList<TransactionHistoryV2> transactionHistoryResponse)
    {
      // A null history list gives an empty page, so the trades always match the paging.
      if (transactionHistoryResponse != null)
      {
        // Capacity is set from the payload count; for example, a page of 25 transactions gives a
        // list sized 25 up front.
        IList<TradeHistoryV2> tradeHistories = new List<TradeHistoryV2>(transactionHistoryResponse.Count);
        foreach (var tradeHistory in transactionHistoryResponse)
        {
          // Mapping keeps payload order, with DisplayPrice after Price and SettledQuantity as the
          // last argument.
          tradeHistories.Add(new TradeHistoryV2(
                               tradeHistory.OrderID, tradeHistory.TradeDate, tradeHistory.TradeTime, tradeHistory.Price, tradeHistory.DisplayPrice, tradeHistory.Currency,
                               tradeHistory.ScaledSize, tradeHistory.Direction, tradeHistory.InstrumentDesc, tradeHistory.Epic, tradeHistory.SettlementStatus,
                               tradeHistory.SettlementDate, tradeHistory.Narrative, tradeHistory.SummaryCode, tradeHistory.EntryType, tradeHistory.AccountId,
                               tradeHistory.AssetLedgerId, tradeHistory.SummaryCodeDescription, tradeHistory.OrderType, tradeHistory.Venue,
                               tradeHistory.Amounts, tradeHistory.TradeType, tradeHistory.ConvertOnCloseRate, tradeHistory.SettledQuantity));
        }
        _tradeHistory = tradeHistories;
      }
      else
      {
        _tradeHistory = new List<TradeHistoryV2>();
      }
    }

    public string AccountId
    {
      get { return _accountId; }
    }

    public IList<TradeHistoryV2> TradeHistory
    {
      get { return _tradeHistory; }
    }

    public Pagination Paging
    {
      get { return _paging; }
    }

    private void FireTradeHistoryChanged()
    {
      // The local copy keeps the null check and the call working on the same delegate.
      var eventCall = TradeHistoryUpdated;
      if (eventCall != null)
      {
        eventCall();
      }
    }
  }
}
