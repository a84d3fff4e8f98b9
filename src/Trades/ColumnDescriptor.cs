/*
 * Holds a column's id and caption, which the constructor sets once, and a visibility flag that any
 * caller may change later through Visible.
 */
namespace DealingRest.Trades
{
    public class ColumnDescriptor
    {
        private readonly string _columnId;
        private readonly string _columnCaption;
        /// <summary>
        /// This is the only mutable field, and nothing here reacts when it changes.
        /// </summary>
        private bool _visible;

        public ColumnDescriptor(string columnId, string columnCaption, bool visible)
        {
            _columnId = columnId;
            _columnCaption = columnCaption;
            _visible = visible;
        }

        public string ColumnId
        {
            get { return _columnId; }
        }

        public string ColumnCaption
        {
            get { return _columnCaption; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
    }
}
