/*
 * Pairs a label shown in a period picker with the number of days back from today that it covers.
 */
namespace DealingRest.Trades
{
    public class DateRange
    {
        private string _text;
        private int _days;
        public DateRange(string text, int days)
        {
            _text = text;
            _days = days;
        }
        public string Text { get { return _text; } set { _text = value; } }
        public int Days { get { return _days; } set { _days = value; } }
    }
}
