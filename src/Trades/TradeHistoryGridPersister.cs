/*
 * Defines the XML-serialisable layout of a trade history grid. The layout covers each column's
 * name, width and order, which columns are sorted and in which direction, and the screen size. The
 * outer class holds only nested types and an enum. The XmlElement and XmlAttribute attributes
 * decide how XmlSerializer writes each property.
 */
using System;
using System.Xml.Serialization;

namespace DealingRest.Trades
{
  public class TradeHistoryGridPersister
  {
    [Serializable]
    public sealed class GridConfiguration
    {
      /// <summary>
      /// Both arrays start empty and their setters turn null into an empty array, so readers never
      /// see a null Columns or SortedColumns.
      /// </summary>
      private GridColumnConfiguration[] _columns = new GridColumnConfiguration[0];
      private SortedColumnConfiguration[] _sortedColumns = new SortedColumnConfiguration[0];
      private int _screenWidth;
      private int _screenHeight;

      /// <summary>
      /// XmlElement on an array writes each item as a repeated Column element directly under the
      /// configuration, with no wrapping element.
      /// </summary>
      [XmlElement("Column")]
      public GridColumnConfiguration[] Columns
      {
        get { return _columns; }
        set { _columns = value ?? new GridColumnConfiguration[0]; }
      }

      [XmlElement("SortedColumn")]
      public SortedColumnConfiguration[] SortedColumns
      {
        get { return _sortedColumns; }
        set { _sortedColumns = value ?? new SortedColumnConfiguration[0]; }
      }

      [XmlElement("ScreenWidth")]
      public int ScreenWidth
      {
        get { return _screenWidth; }
        set { _screenWidth = value; }
      }

      [XmlElement("ScreenHeight")]
      public int ScreenHeight
      {
        get { return _screenHeight; }
        set { _screenHeight = value; }
      }
    }

    [Serializable]
    public sealed class GridColumnConfiguration
    {
      private string _name;
      private int _width;
      private int _order;
      private bool _isOrdered;

      /// <summary>
      /// These properties are written as attributes on each Column element rather than as child
      /// elements.
      /// </summary>
      [XmlAttribute("Name")]
      public string Name
      {
        get { return _name; }
        set { _name = value; }
      }

      [XmlAttribute("Width")]
      public int Width
      {
        get { return _width; }
        set { _width = value; }
      }

      [XmlAttribute("Order")]
      public int Order
      {
        get { return _order; }
        set { _order = value; }
      }

      [XmlAttribute("IsOrdered")]
      public bool IsOrdered
      {
        get { return _isOrdered; }
        set { _isOrdered = value; }
      }
    }

    [Serializable]
    public sealed class SortedColumnConfiguration
    {
      private string _name;
      private TradeHistoryGridPersister.SortDirection _direction;

      [XmlAttribute("Name")]
      public string Name
      {
        get { return _name; }
        set { _name = value; }
      }

      /// <summary>
      /// XmlSerializer writes the enum by member name, so the attribute holds Ascending or
      /// Descending.
      /// </summary>
      [XmlAttribute("Direction")]
      public TradeHistoryGridPersister.SortDirection SortDirection
      {
        get { return _direction; }
        set { _direction = value; }
      }
    }

    public enum SortDirection
    {
      Ascending,
      Descending
    }
  }
}
