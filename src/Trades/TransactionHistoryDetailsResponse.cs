/*
 * One transaction-history entry built on ResponseBase: trade date, account and client order ID as
 * strings, plus a txnDetails object. The DisplayName attributes supply headers to anything that
 * reads component-model names, such as data binding; txnDetails has none, so its property name is
 * used.
 */
using System.ComponentModel;
using L2.Business.Rest.Trades;
using L2.Business.Rest.Utils;

namespace DealingRest.Trades
{   
    public class TransactionHistoryDetailsResponse : ResponseBase
    {
        private string _accountId;
        private string _tradeDate;
        private string _clordId;
        private txnDetails _txnDetails;

        [DisplayName("Trade Date")]
        public string TradeDate
        {
            get { return _tradeDate; }
            set { _tradeDate = value; }
        }

        [DisplayName("Account")]
        public string AccountID
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        [DisplayName("Client Order ID")]
        public string OrderId
        {
            get { return _clordId; }
            set { _clordId = value; }
        }

        public txnDetails txnDetails
        {
            get { return _txnDetails; }
            set { _txnDetails = value; }
        }

    }
}
