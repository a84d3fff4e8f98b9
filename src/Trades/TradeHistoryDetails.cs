/*
 * Mutable holder for one trade's account id, order id, trade date, asset details and cash entries.
 * Every field starts null; TradeHistoryDetailModel fills them, and Cash stays null until a payload
 * with cash arrives.
 */
using System.Collections.Generic;

namespace DealingRest.Trades
{
  public class TradeHistoryDetails
  {
    private string _accountId;
    private string _orderId;
    private string _tradeDate;
    private AssetDetails _asset;
    private List<CashDetails> _cash;

    public string AccountId
    {
      get { return _accountId; }
      set { _accountId = value; }
    }

    public string OrderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }

    public string TradeDate
    {
      get { return _tradeDate; }
      set { _tradeDate = value; }
    }

    public AssetDetails Asset
    {
      get { return _asset; }
      set { _asset = value; }
    }

    public List<CashDetails> Cash
    {
      get { return _cash; }
      set { _cash = value; }
    }
  }
}
