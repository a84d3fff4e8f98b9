using System;
using System.Reflection;
using System.Windows.Forms;
using DealingRest.Controls;
using DealingRest.Trades;
using Xunit;

namespace DealingRest.Tests
{
    public class TradeHistoryFrmTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void SearchWithoutAccountAsksForOne()
        {
            Support.LogIn();
            using (var form = new TradeHistoryFrm())
            {
                form.Show();
                var search = Field<TradeHistorySearchCtl>(form, "tradeHistorySearchCtl1");
                var message = Support.AnswerPanel<ExceptionFrm>(() => search.RefreshTradeHistory(false));
                Assert.Equal("Please select an account", message);
            }
        }
    }
}
