using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;
using L2.Business.Rest.Utils;

namespace DealingRest.Trades
{
    /// <summary>
    /// What the live and mock trade history handlers share: the two requests and the events their
    /// replies and errors arrive on.
    /// </summary>
    public interface ITradeHistoryHandler
    {
        event HandlerBase.ARestResponseDetailsDlg<GenericResponse<TradeHistoryPayload>> RestResponseEvent;
        event HandlerBase.ARestResponseDetailsDlg<GenericResponse<TradeDetailsPayload>> RestResponseDetailsEvent;
        event HandlerBase.RestErrorResponseDlg ErrorResponseEvent;

        void GetTransactionHistoryForAccount(AccountDetails accountDetails, string startDate, string endDate, int pageNumber, int recordsPerPage);

        void GetTransactionHistoryDetails(string account, string clientOrderId, string tradeDate);

        bool IsloggedIn { get; }
    }
}
