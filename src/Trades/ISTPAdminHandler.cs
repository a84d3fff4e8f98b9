using L2.Business.Rest.Comms;
using L2.Business.Rest.Trades;

namespace DealingRest.Trades
{
    /// <summary>
    /// What the live and mock trade reversal handlers share.
    /// </summary>
    public interface ISTPAdminHandler
    {
        event HandlerBase.ARestResponseDetailsDlg<GenericResponse<TradeReversePayload>> RestResponseReverseEvent;
        event HandlerBase.RestErrorResponseDlg ErrorResponseEvent;

        void ReverseTrade(string account, string orderId, string tradeDate);
    }
}
