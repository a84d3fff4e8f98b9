/*
 * Settable account id, order id and trade date strings forming an IRequest body;
 * TradeReverseRequest extends it.
 */
using L2.Business.Rest.Utils;

namespace DealingRest.Trades
{
  public class TransactionHistoryDetailsRequest : IRequest
  {
    private string _accountId;
    private string _clientOrderId;
    private string _tradeDate;

    public string accountID
    {
      get { return _accountId; }
      set { _accountId = value; }
    }

    /// <summary>
    /// The orderId property is backed by the field named _clientOrderId.
    /// </summary>
    public string orderId
    {
      get { return _clientOrderId; }
      set { _clientOrderId = value; }
    }

    public string tradeDate
    {
      get { return _tradeDate; }

      set { _tradeDate = value; }
    }
  }
}
