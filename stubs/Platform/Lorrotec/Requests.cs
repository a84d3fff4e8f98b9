// Stand-in for LORROTEC.L2.FrontEnd.DealingRest.Requests (the client library's request bodies).
using System.Collections.Generic;

namespace LORROTEC.L2.FrontEnd.DealingRest.Requests
{
    /// <summary>A request body, kept under the field names the service reads.</summary>
    public abstract class RestfulRequest
    {
        internal readonly Dictionary<string, object> Body = new Dictionary<string, object>();
    }

    /// <summary>One page of an account's ledger between two dates (dd-MM-yyyy, inclusive).</summary>
    public class LedgerHistoryRequest : RestfulRequest
    {
        /// <param name="recordsPerPage">-1 asks for every record on one page.</param>
        public LedgerHistoryRequest(string accountId, string startDate, string endDate, int pageNumber, int recordsPerPage)
        {
            Body["accountID"] = accountId;
            Body["startDate"] = startDate;
            Body["endDate"] = endDate;
            Body["pageNumber"] = pageNumber;
            Body["recordsPerPage"] = recordsPerPage;
        }
    }

    /// <summary>The details of one trade.</summary>
    public class LedgerHistoryDetailsRequest : RestfulRequest
    {
        public LedgerHistoryDetailsRequest(string accountId, string tradeDate, string orderId)
        {
            Body["accountID"] = accountId;
            Body["orderId"] = orderId;
            Body["tradeDate"] = tradeDate;
        }
    }

    /// <summary>Reverses one trade.</summary>
    public class ReverseTradeRequest : RestfulRequest
    {
        public ReverseTradeRequest(string userId, string accountId, string orderId, string tradeDate)
        {
            Body["accountID"] = accountId;
            Body["orderId"] = orderId;
            Body["tradeDate"] = tradeDate;
            Body["userId"] = userId;
        }
    }
}
