/*
 * Serializes a grid layout with XmlSerializer and reads it back. The test checks the element and
 * attribute names used for columns and the sorted column, and that the layout read back describes
 * the same as the one written.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using DealingRest.Trades;
using Xunit;
using Column = DealingRest.Trades.TradeHistoryGridPersister.GridColumnConfiguration;
using Layout = DealingRest.Trades.TradeHistoryGridPersister.GridConfiguration;

namespace DealingRest.Tests
{
    /// <summary>The saved grid layout through XML.</summary>
    public class PersisterTests
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Layout));

        /// <summary>
        /// Flattens the screen size, every column and every sort entry into one string, so the
        /// round trip is compared by value.
        /// </summary>
        private static string Describe(Layout layout) => string.Join(";", layout.ScreenWidth, layout.ScreenHeight,
            string.Join(",", layout.Columns.Select(c => $"{c.Name} {c.Width} {c.Order} {c.IsOrdered}")),
            string.Join(",", layout.SortedColumns.Select(c => $"{c.Name} {c.SortDirection}")));

        [Fact]
        public void LayoutRoundTripsThroughXml()
        {
            var layout = new Layout
            {
                ScreenWidth = 1280,
                ScreenHeight = 720,
                Columns = new[]
                {
                    new Column { Name = "OrderID", Width = 80, Order = 2, IsOrdered = true },
                    new Column { Name = "TradeDate", Width = 95, Order = 0 }
                },
                SortedColumns = new[] { new TradeHistoryGridPersister.SortedColumnConfiguration { Name = "TradeDate", SortDirection = TradeHistoryGridPersister.SortDirection.Descending } }
            };
            var writer = new StringWriter();
            Serializer.Serialize(writer, layout);
            var xml = XDocument.Parse(writer.ToString()).Root;
            // Each column is written as a Column element under the root, with its name as an
            // attribute, in array order.
            Assert.Equal(new[] { "OrderID", "TradeDate" }, xml.Elements("Column").Select(c => (string)c.Attribute("Name")));
            // The sort direction is written by its enum name in an attribute named Direction.
            Assert.Equal("Descending", (string)xml.Element("SortedColumn").Attribute("Direction"));

            // Reads back the same text that was written.
            var read = (Layout)Serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(Describe(layout), Describe(read));
        }
    }
}
