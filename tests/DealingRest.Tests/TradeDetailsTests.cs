using System;
using System.Linq;
using System.Windows.Forms;
using DealingRest.Trades;
using L2.CommonControls;
using Xunit;
using static DealingRest.Tests.TradeHistoryFrmTests;

namespace DealingRest.Tests
{
    /// <summary>
    /// The trade details window, opened from a row of the trade history grid.
    /// </summary>
    public class TradeDetailsTests
    {
        [Fact]
        public void DetailsShowHeaderCashLegsAndTotal()
        {
            using (var form = Open())
            {
                Search(form, "ABC01");
                using (var details = OpenDetails(form, "58210002"))
                {
                    var main = Field<TradeDetailsMainCtl>(details, "tradeDetailsMainCtl1");
                    Func<string, string> text = name => Field<Label>(main, name).Text;
                    // Apple, 40 @ 189.75 USD, 15 USD commission; the account's currency is GBP at 0.7865.
                    Assert.Equal("58210002 ABC01 Apple Inc Bought 40 189.75 US0378331005",
                        string.Join(" ", text("lblOrderIDValue"), text("lblAccountValue"), text("lblInstrument"), text("lblSide"),
                            text("lblQuantityValue"), text("lblPriceValue"), text("lblISIN")));
                    Assert.Equal(DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy"), text("lblTradeDateValue"));
                    Assert.Equal(" £ 5,969.54", text("lblAmountValue"));
                    Assert.Equal("( $ 7,590.00 @ 0.786500)", text("lblTradeAmountValue"));
                    Assert.Equal(" $ 7,605.00", text("lblTotalValue"));
                    var cash = Field<FlowLayoutPanel>(main, "flowPnlCash").Controls.Cast<Control>()
                        .SelectMany(c => c.Controls.Cast<Control>()).SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                        .OfType<Label>().Select(l => l.Text).ToList();
                    Assert.Equal(new[] { "Commission", " £ 11.80", "( $ 15.00 @ 0.786500)" }, cash);
                    // The window grew with the cash legs once; a later size change with no growth keeps it.
                    var height = details.Height;
                    Call(details, "tradeDetailsMainCtl1_OnViewSizeChanged");
                    Assert.Equal(height, details.Height);
                }
            }
        }

        [Fact]
        public void ReverseIsOfferedToCorrectorsConfirmedAndDoneOnce()
        {
            using (var form = Open("viewer1", "password2"))
            {
                Search(form, "XYZ01");
                using (var details = OpenDetails(form, "58210010"))
                {
                    Assert.False(Field<GraphicsButton>(details, "btnReverseTrade").Visible);
                }
            }
            using (var form = Open())
            {
                // 70000001, the newest generated trade of ABC02, is reversed by this test alone.
                Search(form, "ABC02");
                using (var details = OpenDetails(form, "70000001"))
                {
                    var button = Field<GraphicsButton>(details, "btnReverseTrade");
                    Assert.True(button.Visible);
                    Assert.Null(Reverse(details, DialogResult.Cancel));
                    Assert.False(Field<Label>(details, "lblResponseText").Visible);
                    Assert.True(button.Enabled);
                    Assert.Equal("Trade reversed", Reverse(details, DialogResult.OK));
                    Assert.False(button.Enabled);
                }
                // Once the search the reversal started is back, the trade is opened again.
                Assert.True(Support.PumpUntil(() => !Field<PictureBox>(form, "ImgLoading").Visible && Grid(form).Rows.Count > 0));
                using (var details = OpenDetails(form, "70000001"))
                {
                    Assert.Equal("Trade could not be reversed", Reverse(details, DialogResult.OK));
                    Assert.True(Field<GraphicsButton>(details, "btnReverseTrade").Enabled);
                    // An answer that comes after the window has closed is dropped.
                    details.Close();
                    details.OnSTPAdminResponse("Trade reversed", true);
                }
            }
        }
    }
}
