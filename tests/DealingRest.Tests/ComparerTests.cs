using System;
using DealingRest.Utils;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>The sort comparers of the grid and the settlement status text.</summary>
    public class ComparerTests
    {
        [Theory]
        [InlineData(null, null, 0)]
        [InlineData(null, "", -1)]
        [InlineData("", null, 1)]
        [InlineData("", "", 0)]
        [InlineData("", "n/a", -1)]
        [InlineData("n/a", "", 1)]
        [InlineData("n/a", "none", 0)]
        [InlineData("n/a", "2026-01-02", -1)]
        [InlineData("2026-01-02", "n/a", 1)]
        [InlineData("2026-01-10", "2026-01-02", 1)]
        [InlineData("2026-01-02", "2026-01-02", 0)]
        public void DatesSortAfterNullEmptyAndOtherText(string x, string y, int sign)
        {
            Assert.Equal(sign, Math.Sign(new DateComparer().Compare(x, y)));
        }

        [Theory]
        [InlineData(null, null, 0)]
        [InlineData(null, "0", -1)]
        [InlineData("0", null, 1)]
        [InlineData("10", "9", 1)] // by number, not by text
        [InlineData("1234.5", "999", 1)] // thousands need no commas
        [InlineData("-12,345.67 GBP", "-2", -1)] // sign, thousands, decimals, trailing text
        [InlineData("x\\5", "1", -1)] // only the part before a backslash counts
        [InlineData("n/a", "0", 0)] // no number reads as zero
        public void NumericTextSortsByItsFirstNumber(string x, string y, int sign)
        {
            Assert.Equal(sign, Math.Sign(new TextNumberComparer().Compare(x, y)));
        }

        [Theory]
        [InlineData("SETTLED", "Settled")]
        [InlineData("unsettled", "Unsettled")]
        [InlineData("PENDING", "PENDING")]
        [InlineData(null, "")]
        public void SettlementStatusText(string status, string text)
        {
            Assert.Equal(text, TradesHelper.SetSettlementStatusText(status));
        }
    }
}
