using DealingRest.Trades;

namespace DealingRest.Controls
{
    /// <summary>
    /// A paging control: the pagination it shows and moves through, and whether it takes clicks.
    /// </summary>
    public interface IPager
    {
        bool Enabled { get; set; }

        Pagination Pagination { get; set; }
    }
}
