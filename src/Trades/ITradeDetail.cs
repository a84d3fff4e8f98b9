namespace DealingRest.Trades
{
    /// <summary>
    /// A view that STPAdminPresenter reports a trade reversal's outcome to.
    /// </summary>
    public interface ITradeDetail
    {
        /// <summary>
        /// May be called from any thread.
        /// </summary>
        void OnSTPAdminResponse(string message, bool success);
    }
}
