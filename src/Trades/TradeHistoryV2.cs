using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DealingRest.Utils;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;

namespace DealingRest.Trades
{
  /// <summary>
  /// One row of the trade history grid. GridHelper turns the properties named in its display list
  /// into columns (captioned by their DisplayName), so those are all strings; the totals are read
  /// from the amounts by amount type.
  /// </summary>
  public class TradeHistoryV2
  {
    private readonly string _orderId;
    private readonly string _tradeDate;
    private readonly string _tradeTime;
    private readonly string _price;
    private readonly string _displayPrice;
    private readonly string _currency;
    private readonly string _scaledSize;
    private readonly string _direction;
    private readonly string _instrumentDesc;
    private readonly string _epic;
    private readonly string _settlementStatus;
    private readonly string _settlementDate;
    private readonly string _narrative;
    private readonly string _summaryCode;
    private readonly string _entryType;
    private readonly string _accountId;
    private readonly string _assetLedgerId;
    private readonly string _summaryCodeDescription;
    private readonly string _orderType;
    private readonly string _venue;
    private readonly IList<LedgerHistoryAmount> _amounts;
    private readonly string _tradeType;
    private readonly string _convertOnCloseRate;
    private readonly string _settledQuantity;
    private string _instrumentDetails;

    public TradeHistoryV2(string orderId, string tradeDate, string tradeTime, string price, string displayPrice, string currency,
                          string scaledSize, string direction, string instrumentDesc, string epic, string settlementStatus,
                          string settlementDate, string narrative, string summaryCode, string entryType, string accountId,
                          string assetLedgerId, string summaryCodeDescription, string orderType, string venue,
                          IList<LedgerHistoryAmount> amounts, string tradeType, string convertOnCloseRate, string settledQuantity)
    {
      _orderId = orderId;
      _tradeDate = tradeDate;
      _tradeTime = tradeTime;
      _price = price;
      _displayPrice = displayPrice;
      _currency = currency;
      _scaledSize = scaledSize;
      _direction = direction;
      _instrumentDesc = instrumentDesc;
      _epic = epic;
      _settlementStatus = settlementStatus;
      _settlementDate = settlementDate;
      _narrative = narrative;
      _summaryCode = summaryCode;
      _entryType = entryType;
      _accountId = accountId;
      _assetLedgerId = assetLedgerId;
      _summaryCodeDescription = summaryCodeDescription;
      _orderType = orderType;
      _venue = venue;
      _amounts = amounts;
      _tradeType = tradeType;
      _convertOnCloseRate = convertOnCloseRate;
      _settledQuantity = settledQuantity;
    }

    #region Grid columns

    [DisplayName("Order ID")]
    public string OrderID { get { return _orderId; } }

    [DisplayName("Trade Date")]
    public string TradeDate { get { return _tradeDate; } }

    [DisplayName("Price")]
    public string Price { get { return _price; } }

    [DisplayName("Quantity")]
    public string ScaledSize { get { return _scaledSize; } }

    [DisplayName("Direction")]
    public string Direction { get { return _direction; } }

    [DisplayName("Instrument")]
    public string InstrumentDesc { get { return _instrumentDesc; } }

    [DisplayName("Settlement Date")]
    public string SettlementDate { get { return _settlementDate; } }

    [DisplayName("Account")]
    public string AccountId { get { return _accountId; } }

    [DisplayName("Total Consideration")]
    public string TotalConsideration { get { return GetAmount("CONSIDERATION"); } }

    [DisplayName("Total Commission")]
    public string TotalCommission { get { return GetAmount("COMMISSION"); } }

    [DisplayName("Total Charges")]
    public string TotalCharges { get { return GetAmount("CHARGES"); } }

    [DisplayName("Total Amount")]
    public string TotalAmount { get { return GetAmount("TOTAL_AMOUNT"); } }

    [DisplayName("Convert On Close Rate")]
    public string convertOnCloseRate { get { return _convertOnCloseRate; } }

    /// <summary>
    /// The text of the cell that opens the trade's details.
    /// </summary>
    [DisplayName("Details")]
    public string Details { get { return "Details"; } }

    /// <summary>
    /// The display text of the status ("Settled", "Unsettled"; empty for none).
    /// </summary>
    [DisplayName("Settlement Status")]
    public string SettlementStatus { get { return TradesHelper.SetSettlementStatusText(_settlementStatus); } }

    /// <summary>
    /// The ledger entry type.
    /// </summary>
    [DisplayName("Type")]
    public string Type { get { return _entryType; } }

    [DisplayName("Settled Quantity")]
    public string SettledQuantity { get { return _settledQuantity; } }

    #endregion

    public string TradeTime { get { return _tradeTime; } }
    public string DisplayPrice { get { return _displayPrice; } }
    public string Currency { get { return _currency; } }
    public string EPIC { get { return _epic; } }
    public string Narrative { get { return _narrative; } }
    public string SummaryCode { get { return _summaryCode; } }
    public string EntryType { get { return _entryType; } }
    public string AssetLedgerId { get { return _assetLedgerId; } }
    public string SummaryCodeDescription { get { return _summaryCodeDescription; } }
    public string OrderType { get { return _orderType; } }
    public string Venue { get { return _venue; } }
    public IList<LedgerHistoryAmount> Amounts { get { return _amounts; } }
    public string TradeType { get { return _tradeType; } }

    /// <summary>
    /// The instrument cell text ("ISIN : description" or the description), set by GridHelper.
    /// </summary>
    public string InstrumentDetails
    {
      get { return _instrumentDetails; }
      set { _instrumentDetails = value; }
    }

    /// <summary>
    /// The value of the first amount of the given type; empty when there is none.
    /// </summary>
    private string GetAmount(string amountType)
    {
      var amount = _amounts == null ? null : _amounts.FirstOrDefault(a => a != null && a.AmountType == amountType);
      return amount == null ? string.Empty : amount.Value;
    }
  }
}
