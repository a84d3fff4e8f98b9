/*
 * Carries paging state as four integers, each exposed both as a public field and as a property
 * that reads or writes that field directly, with no checks.
 */
namespace DealingRest.Trades
{
    public class Pagination
    {
        public int _page;
        public int _recordsPerPage;
        public int _pageCount;
        /// <summary>
        /// Nothing keeps PageCount consistent with TotalRecordCount and RecordsPerPage.
        /// </summary>
        public int _totalRecordCount;

        public int Page
        {
            get { return _page; }
            set { _page = value; }
        }

        public int RecordsPerPage
        {
            get { return _recordsPerPage; }
            set { _recordsPerPage = value; }
        }

        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        public int TotalRecordCount
        {
            get { return _totalRecordCount; }
            set { _totalRecordCount = value; }
        }
    }
}
