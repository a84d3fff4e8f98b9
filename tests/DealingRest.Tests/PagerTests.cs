/*
 * Exercises PagerButtons by invoking the protected LinkLabel.OnLinkClicked on its private links,
 * as a user click would. Each move writes the new page into both the request model and the
 * Pagination, and raises OnPageChanged once. The second test checks which links are enabled and
 * the page label for first, middle and last pages.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DealingRest.Controls;
using DealingRest.Trades;
using Xunit;

namespace DealingRest.Tests
{
    /// <summary>PagerBase moves as driven by the links of PagerButtons.</summary>
    public class PagerTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static LinkLabel Link(PagerButtons pager, string name) => (LinkLabel)typeof(PagerButtons).GetField(name, Private).GetValue(pager);

        [Theory]
        [InlineData("lnkFirst", 1)]
        [InlineData("lnkPrev", 2)]
        [InlineData("lnkNext", 4)]
        [InlineData("lnkLast", 5)]
        public void EachMoveWritesThePageAndRaisesPageChanged(string name, int page)
        {
            using (var pager = new PagerButtons())
            {
                // Starting from page 3 of 5, First leads to 1, Prev to 2, Next to 4 and Last to 5.
                var pagination = new Pagination { Page = 3, PageCount = 5 };
                var request = new TradesRequestModel { Page = 3 };
                var seen = new List<int>();
                pager.UpdateRequestModel(request);
                pager.Pagination = pagination;
                // The handler reads request.Page, so the page is already in the request model when
                // the event fires.
                pager.OnPageChanged += () => seen.Add(request.Page);
                var link = Link(pager, name);
                // OnLinkClicked raises LinkClicked for the link's first link area, with no mouse
                // input needed.
                typeof(LinkLabel).GetMethod("OnLinkClicked", Private).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                // Exactly one event is raised, with the new page.
                Assert.Equal(new[] { page }, seen);
                Assert.Equal(page, pagination.Page);
                Assert.False(pager.Enabled); // until the page has come
            }
        }

        [Theory]
        [InlineData(1, 1, false, false)]
        [InlineData(1, 3, false, true)]
        [InlineData(2, 3, true, true)]
        [InlineData(3, 3, true, false)]
        public void LinksAreEnabledOnlyWhereTheyLeadToAPage(int page, int count, bool back, bool forward)
        {
            using (var pager = new PagerButtons())
            {
                // Page 2 of 3 enables every link first, so each case shows links being disabled
                // rather than never enabled.
                pager.Pagination = new Pagination { Page = 2, PageCount = 3 };
                pager.Pagination = new Pagination { Page = page, PageCount = count };
                // First and Prev are enabled only past page 1, and Next and Last only before the
                // last page, so a single page disables all four.
                Assert.Equal(new[] { back, back, forward, forward }, new[] { "lnkFirst", "lnkPrev", "lnkNext", "lnkLast" }.Select(n => Link(pager, n).Enabled));
                Assert.Equal($"Page {page} of {count}", ((Label)typeof(PagerButtons).GetField("lblPage", Private).GetValue(pager)).Text);
            }
        }
    }
}
