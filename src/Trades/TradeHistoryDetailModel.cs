/*
 * Keeps the detail view of a single trade and refreshes it from a ledger history details payload.
 * UpdateModel copies the payload into one TradeHistoryDetails object kept for the model's
 * lifetime, then raises TradeHistoryDetailUpdated so listeners can re-read TradeHistoryDetails.
 * Top-level fields are copied only when the payload supplies them, and the asset and cash sections
 * are replaced only when present. A partial payload therefore leaves earlier values in place.
 * Readers always get the same object, changed in place by later updates.
 */
using System.Collections.Generic;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;

namespace DealingRest.Trades
{
  public class TradeHistoryDetailModel
  {
    public delegate void TradeHistoryDetailUpdatedDlg();
    public event TradeHistoryDetailUpdatedDlg TradeHistoryDetailUpdated;

    /// <summary>
    /// Created once and mutated by every update; the getter hands out this same reference.
    /// </summary>
    private readonly TradeHistoryDetails _tradeHistoryDetails = new TradeHistoryDetails();

    public void UpdateModel(LedgerHistoryDetailsPayload payload)
    {
      BuildTradeDetails(payload);

      FireTradeHistoryChanged();
    }

    private void BuildTradeDetails(LedgerHistoryDetailsPayload payload)
    {
      // Null fields are skipped rather than cleared, so an AccountId from an earlier payload
      // survives a payload that omits it.
      if (payload.AccountID != null) _tradeHistoryDetails.AccountId = payload.AccountID;
      if (payload.OrderId != null) _tradeHistoryDetails.OrderId = payload.OrderId;
      if (payload.TradeDate != null) _tradeHistoryDetails.TradeDate = payload.TradeDate;

      // Without TxnDetails, both Asset and Cash keep the values from the previous payload.
      if (payload.TxnDetails != null)
      {
        var payloadAsset = payload.TxnDetails.Asset;
        if (payloadAsset != null)
        {
          // A new AssetDetails replaces the old one whole; the argument after AccountId is passed
          // as null instead of being read from the payload.
          var assetDetails = new AssetDetails(payloadAsset.Isin, payloadAsset.OrderID, payloadAsset.TradeDate, payloadAsset.TradeTime, payloadAsset.Price,
                                              payloadAsset.Currency, payloadAsset.ScaledSize, payloadAsset.Direction, payloadAsset.InstrumentDesc,
                                              payloadAsset.Epic, payloadAsset.SettlementStatus, payloadAsset.SettlementDate, payloadAsset.Narrative,
                                              payloadAsset.SummaryCode, payloadAsset.EntryType, payloadAsset.AccountId, null, payloadAsset.SummaryCodeDescription,
                                              payloadAsset.OrderType, payloadAsset.Venue, payloadAsset.Amounts, payloadAsset.TradeType,
                                              payloadAsset.ConvertOnCloseRate);

          _tradeHistoryDetails.Asset = assetDetails;
        }

        var payloadCash = payload.TxnDetails.Cash;
        if (payloadCash != null)
        {
          // A fresh list sized to the payload replaces the old one, so cash entries never pile up
          // across updates; an empty payload list gives an empty Cash.
          _tradeHistoryDetails.Cash = new List<CashDetails>(payloadCash.Count);
          foreach (var transactionHistoryCashDetails in payloadCash)
          {
            _tradeHistoryDetails.Cash.Add(new CashDetails(
                                            transactionHistoryCashDetails.SummaryCode, transactionHistoryCashDetails.TransactionValue,
                                            transactionHistoryCashDetails.TransactionCurrency, transactionHistoryCashDetails.TradeValue,
                                            transactionHistoryCashDetails.TradeCurrency, transactionHistoryCashDetails.ConversionToRateUsed,
                                            transactionHistoryCashDetails.SummaryCodeDescription));
          }
        }
      }
    }

    public TradeHistoryDetails TradeHistoryDetails
    {
      get { return _tradeHistoryDetails; }
    }

    private void FireTradeHistoryChanged()
    {
      // The delegate is copied to a local first, so a handler removed between the null check and
      // the call cannot cause a null invocation.
      var eventCall = TradeHistoryDetailUpdated;
      if (eventCall != null)
      {
        eventCall();
      }
    }
  }
}
