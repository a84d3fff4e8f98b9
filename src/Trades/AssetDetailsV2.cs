using System.Collections.Generic;
using LORROTEC.L2.FrontEnd.DealingRest.Responses;

namespace DealingRest.Trades
{
  /// <summary>
  /// The asset leg of a trade's details, as TradeDetailsMainCtl shows it. Every value may be null.
  /// </summary>
  public class AssetDetailsV2
  {
    private readonly string _isin;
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

    public AssetDetailsV2(string isin, string orderId, string tradeDate, string tradeTime, string price, string displayPrice,
                          string currency, string scaledSize, string direction, string instrumentDesc, string epic,
                          string settlementStatus, string settlementDate, string narrative, string summaryCode,
                          string entryType, string accountId, string assetLedgerId, string summaryCodeDescription, string orderType,
                          string venue, IList<LedgerHistoryAmount> amounts, string tradeType)
    {
      _isin = isin;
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
    }

    public string Isin { get { return _isin; } }
    public string OrderID { get { return _orderId; } }
    public string TradeDate { get { return _tradeDate; } }
    public string TradeTime { get { return _tradeTime; } }
    public string Price { get { return _price; } }
    public string AssetDisplayPrice { get { return _displayPrice; } }
    public string Currency { get { return _currency; } }
    public string ScaledSize { get { return _scaledSize; } }
    public string Direction { get { return _direction; } }
    public string InstrumentDesc { get { return _instrumentDesc; } }
    public string EPIC { get { return _epic; } }

    /// <summary>
    /// The raw status code (e.g. SETTLED); TradesHelper gives its display text.
    /// </summary>
    public string SettlementStatus { get { return _settlementStatus; } }

    public string SettlementDate { get { return _settlementDate; } }
    public string Narrative { get { return _narrative; } }
    public string SummaryCode { get { return _summaryCode; } }
    public string EntryType { get { return _entryType; } }

    /// <summary>
    /// The ledger entry type, shown as the trade's type.
    /// </summary>
    public string Type { get { return _entryType; } }

    public string AccountId { get { return _accountId; } }
    public string AssetLedgerId { get { return _assetLedgerId; } }
    public string SummaryCodeDescription { get { return _summaryCodeDescription; } }
    public string OrderType { get { return _orderType; } }
    public string Venue { get { return _venue; } }
    public IList<LedgerHistoryAmount> Amounts { get { return _amounts; } }
    public string TradeType { get { return _tradeType; } }
  }
}
