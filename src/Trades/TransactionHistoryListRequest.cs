/*
 * Plain holder for a transaction-history list query: start and end date strings, account ID, page
 * number and records per page, each exposed through a lower-camel-case property with no checks or
 * conversion.
 */
namespace DealingRest.Trades
{
    public class TransactionHistoryListRequest
    {
        private string _startDate;
        private string _endDate;
        private string _accountId;
        private int _pageNumber;
        private int _recordsPerPage;

        public int recordsPerPage
        {
            get { return _recordsPerPage; }
            set { _recordsPerPage = value; }
        }

        /// <summary>
        /// With no default set, an unset page number reads 0.
        /// </summary>
        public int pageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        public string endDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public string startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public string accountID
        {
            get { return _accountId; }
            set { _accountId = value; }
        }
    }
}
