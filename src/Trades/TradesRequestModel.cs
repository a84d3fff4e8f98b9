/*
 * Mutable settings for a trade-history search: account, page, record count and date strings.
 * Setting AccountDetails on any instance also overwrites one static cache shared by all instances,
 * which is read back through AccountCache.
 */
using L2.Business.Rest.Utils;

namespace DealingRest.Trades
{
    public class TradesRequestModel
    {
        private AccountDetails _accountDetails;
        private int _records;
        private int _page;
        private string _startDate;
        private string _endDate;
        private static AccountDetails _accountCache;

        public AccountDetails AccountDetails
        {
            get { return _accountDetails; }
            // Both fields take the value, so the cache always holds the last account assigned to
            // any model.
            set { _accountCache = _accountDetails = value; }
        }

        public int Page
        {
            get { return _page; }
            set { _page = value; }
        }

        public int Records
        {
            get { return _records; }
            set { _records = value; }
        }

        public string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// A copy holding this model's current values, unchanged by later changes to this one.
        /// </summary>
        public TradesRequestModel Copy()
        {
            // MemberwiseClone copies the numbers and strings, while the AccountDetails object
            // itself is shared with the original.
            return (TradesRequestModel)MemberwiseClone();
        }

        public static AccountDetails AccountCache
        {
            get { return _accountCache; }
        }

    }
}
