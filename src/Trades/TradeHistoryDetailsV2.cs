/*
 * Mutable holder for one trade's V2 account id, order id, trade date, asset details and cash
 * entries. All fields start null; TradeHistoryDetailModelV2 fills them, and Cash remains null
 * until a payload carrying cash is received.
 */
using System.Collections.Generic;

namespace DealingRest.Trades
{
  public class TradeHistoryDetailsV2
  {
    private string _accountId;
    private string _orderId;
    private string _tradeDate;
    private AssetDetailsV2 _asset;
    private List<CashDetailsV2> _cash;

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

    public AssetDetailsV2 Asset
    {
      get { return _asset; }
      set { _asset = value; }
    }

    public List<CashDetailsV2> Cash
    {
      get { return _cash; }
      set { _cash = value; }
    }
  }
}
