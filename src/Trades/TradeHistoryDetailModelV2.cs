/*
 * Keeps the detail view of one trade from the V2 ledger history details payload and raises
 * TradeHistoryDetailUpdated after each refresh. Fields are copied into a single
 * TradeHistoryDetailsV2 object that is reused for the model's lifetime. Null top-level fields, and
 * a missing asset or cash section, leave earlier values untouched. The asset mapping differs from
 * the first model: it also passes DisplayPrice and DisplayUnits, and it leaves two arguments null.
 */
using System.Collections.Generic;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;

namespace DealingRest.Trades
{
  public class TradeHistoryDetailModelV2
  {
    public delegate void TradeHistoryDetailUpdatedDlg();
    public event TradeHistoryDetailUpdatedDlg TradeHistoryDetailUpdated;

    /// <summary>
    /// This one instance is updated in place, so a reference taken from TradeHistoryDetails sees
    /// later payloads.
    /// </summary>
    private readonly TradeHistoryDetailsV2 _tradeHistoryDetails = new TradeHistoryDetailsV2();

    public void UpdateModel(LedgerHistoryDetailsPayloadV2 payload)
    {
      BuildTradeDetails(payload);

      FireTradeHistoryChanged();
    }

    private void BuildTradeDetails(LedgerHistoryDetailsPayloadV2 payload)
    {
      // Skipping nulls means an update can fill some fields while keeping the rest from an earlier
      // payload.
      if (payload.AccountID != null) _tradeHistoryDetails.AccountId = payload.AccountID;
      if (payload.OrderId != null) _tradeHistoryDetails.OrderId = payload.OrderId;
      if (payload.TradeDate != null) _tradeHistoryDetails.TradeDate = payload.TradeDate;

      // No TxnDetails leaves Asset and Cash exactly as they were.
      if (payload.TxnDetails != null)
      {
        var payloadAsset = payload.TxnDetails.Asset;
        if (payloadAsset != null)
        {
          // DisplayUnits goes where the first model passes ScaledSize, and the two arguments after
          // AccountId are null.
          var assetDetails = new AssetDetailsV2(payloadAsset.Isin, payloadAsset.OrderId, payloadAsset.TradeDate, payloadAsset.TradeTime, payloadAsset.Price, payloadAsset.DisplayPrice,
                                                payloadAsset.Currency, payloadAsset.DisplayUnits, payloadAsset.Direction, payloadAsset.InstrumentDesc, payloadAsset.Epic,
                                                payloadAsset.SettlementStatus, payloadAsset.SettlementDate, payloadAsset.Narrative, payloadAsset.SummaryCode,
                                                payloadAsset.AssetLedgerEntryType, payloadAsset.AccountId, null, null, payloadAsset.OrderType, payloadAsset.Venue,
                                                payloadAsset.Amounts, payloadAsset.TradeType);

          _tradeHistoryDetails.Asset = assetDetails;
        }

        var payloadCash = payload.TxnDetails.Cash;
        if (payloadCash != null)
        {
          // The cash list is replaced, not appended to; its capacity matches the payload count.
          _tradeHistoryDetails.Cash = new List<CashDetailsV2>(payloadCash.Count);
          foreach (var transactionHistoryCashDetailsV2 in payloadCash)
          {
            _tradeHistoryDetails.Cash.Add(new CashDetailsV2(
                                            transactionHistoryCashDetailsV2.SummaryCode, transactionHistoryCashDetailsV2.TransactionValue,
                                            transactionHistoryCashDetailsV2.TransactionCurrency, transactionHistoryCashDetailsV2.TradeValue,
                                            transactionHistoryCashDetailsV2.TradeCurrency, transactionHistoryCashDetailsV2.ConversionToRateUsed,
                                            transactionHistoryCashDetailsV2.SummaryCodeDescription));
          }
        }
      }
    }

    public TradeHistoryDetailsV2 TradeHistoryDetails
    {
      get { return _tradeHistoryDetails; }
    }

    private void FireTradeHistoryChanged()
    {
      // Copying the delegate before the check keeps the call from hitting a handler list emptied
      // in between.
      var eventCall = TradeHistoryDetailUpdated;
      if (eventCall != null)
      {
        eventCall();
      }
    }
  }
}
