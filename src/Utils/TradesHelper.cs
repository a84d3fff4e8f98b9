/*
 * Turns a settlement status into display text: case-insensitive matches of the Settled and
 * Unsettled trade statuses give those words. Any other status passes through unchanged, and null
 * gives an empty string.
 */
using L2.Business.Rest.Session;

namespace DealingRest.Utils
{
    internal class TradesHelper
    {
        internal static string SetSettlementStatusText(string status)
        {
            string statusText = string.Empty;

            if (status != null)
            {
                if (status.ToUpper() == Config.TradeStatus.Settled.ToString().ToUpper())
                {
                    statusText = "Settled";
                }
                else if (status.ToUpper() == Config.TradeStatus.Unsettled.ToString().ToUpper())
                {
                    statusText = "Unsettled";
                }
                else
                {
                    statusText = status;
                }
            }

            return statusText;
        }
    }
}
