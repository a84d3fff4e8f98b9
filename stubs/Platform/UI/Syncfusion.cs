// Stand-in for the Syncfusion grouping grid, reduced to what ColumnSelectionForm uses and built
// on DataGridView: the table descriptor's columns become DataGridView columns bound to DataSource.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Drawing
{
    /// <summary>Fill of a cell (solid colour).</summary>
    public class BrushInfo
    {
        public BrushInfo(Color backColor)
        {
            BackColor = backColor;
        }

        public Color BackColor { get; }
    }
}

namespace Syncfusion.Windows.Forms
{
    public enum GridVisualStyles
    {
        SystemTheme
    }
}

namespace Syncfusion.Grouping
{
    /// <summary>Options of a group level (the top level here).</summary>
    public class GroupOptions
    {
        public bool ShowCaption { get; set; } = true;
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridHorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public enum GridBorderStyle
    {
        None,
        Solid
    }

    public enum GridBorderWeight
    {
        Thin = 1,
        Medium,
        Thick
    }

    /// <summary>Grid line style; its colour becomes the grid colour.</summary>
    public class GridBorder
    {
        public GridBorder(GridBorderStyle style, Color color, GridBorderWeight weight)
        {
            Style = style;
            Color = color;
            Weight = weight;
        }

        public GridBorderStyle Style { get; }

        public Color Color { get; }

        public GridBorderWeight Weight { get; }
    }

    public class GridFontInfo
    {
        public string Facename { get; set; }

        public float Size { get; set; }

        public bool Bold { get; set; }

        internal Font ToFont(Font fallback) =>
            new Font(Facename ?? fallback.FontFamily.Name, Size > 0 ? Size : fallback.Size, Bold ? FontStyle.Bold : FontStyle.Regular);
    }

    /// <summary>Look of a kind of cell; unset colours are Color.Empty.</summary>
    public class GridStyleInfo
    {
        public Color BackColor { get; set; }

        public Color TextColor { get; set; }

        public BrushInfo Interior { get; set; }

        public GridFontInfo Font { get; } = new GridFontInfo();

        /// <summary>"CheckBox" gives a check box column; anything else a text column.</summary>
        public string CellType { get; set; }

        public GridHorizontalAlignment HorizontalAlignment { get; set; }

        internal Color Back => BackColor.IsEmpty && Interior != null ? Interior.BackColor : BackColor;
    }

    public class GridRowColSizeEventArgs : EventArgs
    {
        public GridRowColSizeEventArgs(int index, int size)
        {
            Index = index;
            Size = size;
        }

        /// <summary>Column index; 0 is the row header column, the descriptor columns follow from 1.</summary>
        public int Index { get; }

        public int Size { get; set; }

        /// <summary>True makes the grid use <see cref="Size"/>.</summary>
        public bool Handled { get; set; }
    }

    public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);

    public class GridResizingColumnsEventArgs : CancelEventArgs
    {
    }

    /// <summary>Sizes of the rows or columns of a grid by index.</summary>
    public class GridRowColSizes
    {
        private readonly Func<int, int> _size;

        internal GridRowColSizes(Func<int, int> size)
        {
            _size = size;
        }

        /// <summary>Sum of the sizes from <paramref name="from"/> to <paramref name="to"/>, both included.</summary>
        public int GetTotal(int from, int to)
        {
            int total = 0;
            for (int i = Math.Max(0, from); i <= to; i++)
                total += _size(i);
            return total;
        }
    }

    /// <summary>
    /// Layout of a grid: row 0 is the column header row and column 0 the row header column;
    /// records and descriptor columns follow from 1.
    /// </summary>
    public class GridModel
    {
        private readonly DataGridView _grid;

        internal GridModel(DataGridView grid)
        {
            _grid = grid;
            RowHeights = new GridRowColSizes(i => i == 0 ? (_grid.ColumnHeadersVisible ? _grid.ColumnHeadersHeight : 0)
                : i <= _grid.Rows.Count && _grid.Rows[i - 1].Visible ? _grid.Rows[i - 1].Height : 0);
            ColWidths = new GridRowColSizes(i => i == 0 ? (_grid.RowHeadersVisible ? _grid.RowHeadersWidth : 0)
                : i <= _grid.Columns.Count && _grid.Columns[i - 1].Visible ? _grid.Columns[i - 1].Width : 0);
        }

        /// <summary>Raised for each column when the columns are sized.</summary>
        public event GridRowColSizeEventHandler QueryColWidth;

        public GridRowColSizes RowHeights { get; }

        public GridRowColSizes ColWidths { get; }

        /// <summary>Index of the last record row.</summary>
        public int RowCount => _grid.Rows.Count;

        internal void OnQueryColWidth(GridRowColSizeEventArgs e) => QueryColWidth?.Invoke(_grid, e);
    }
}

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    public enum GridColumnsMaxLengthStrategy
    {
        None
    }

    public enum GridListBoxSelectionColorOptions
    {
        None,
        SyncWithTableModel
    }

    public enum GridListBoxSelectionCurrentCellOptions
    {
        None,
        AlwaysEnsureCurrentCellVisible
    }

    public class GridTableControlResizingColumnsEventArgs : EventArgs
    {
        public GridTableControlResizingColumnsEventArgs(GridResizingColumnsEventArgs inner)
        {
            Inner = inner;
        }

        /// <summary>Setting Inner.Cancel stops the resize.</summary>
        public GridResizingColumnsEventArgs Inner { get; }
    }

    public delegate void GridTableControlResizingColumnsEventHandler(object sender, GridTableControlResizingColumnsEventArgs e);

    /// <summary>Looks of the kinds of cells.</summary>
    public class GridAppearance
    {
        public GridStyleInfo AnyCell { get; } = new GridStyleInfo();

        public GridStyleInfo AnyHeaderCell { get; } = new GridStyleInfo();

        public GridStyleInfo AnyRecordFieldCell { get; } = new GridStyleInfo();

        public GridStyleInfo RecordFieldCell { get; } = new GridStyleInfo();

        public GridStyleInfo AlternateRecordFieldCell { get; } = new GridStyleInfo();
    }

    /// <summary>One grid column, bound to the DataSource property named <see cref="MappingName"/>.</summary>
    public class GridColumnDescriptor
    {
        public string Name { get; set; }

        public string MappingName { get; set; }

        public string HeaderText { get; set; }

        public int Width { get; set; }

        public bool ReadOnly { get; set; }

        public GridAppearance Appearance { get; } = new GridAppearance();
    }

    public class GridTableDescriptor
    {
        public List<GridColumnDescriptor> Columns { get; } = new List<GridColumnDescriptor>();

        public GridAppearance Appearance { get; } = new GridAppearance();

        public bool AllowNew { get; set; } = true;

        public bool AllowRemove { get; set; } = true;

        public bool ForceEmptyColumns { get; set; }

        public bool ForceEmptyVisibleColumns { get; set; }

        public bool ForceEmptyRelations { get; set; }
    }

    public class GridTableOptions
    {
        public bool AllowDragColumns { get; set; } = true;

        public bool AllowDropDownCell { get; set; } = true;

        public bool AllowMultiColumnSort { get; set; }

        public GridColumnsMaxLengthStrategy ColumnsMaxLengthStrategy { get; set; }

        public GridListBoxSelectionColorOptions ListBoxSelectionColorOptions { get; set; }

        public GridListBoxSelectionCurrentCellOptions ListBoxSelectionCurrentCellOptions { get; set; }

        public SelectionMode ListBoxSelectionMode { get; set; } = SelectionMode.One;

        public bool ShowRowHeader { get; set; } = true;

        public GridBorder GridLineBorder { get; set; }

        public int RecordRowHeight { get; set; } = 20;

        public int CaptionRowHeight { get; set; } = 20;

        public int ColumnHeaderRowHeight { get; set; } = 22;
    }

    public class GridTableControl
    {
        internal GridTableControl(DataGridView grid)
        {
            Model = new GridModel(grid);
        }

        public GridModel Model { get; }
    }

    /// <summary>
    /// Grid showing the records of <see cref="DataSource"/> in the columns of
    /// <see cref="TableDescriptor"/>; the appearance and options are applied when DataSource is set.
    /// </summary>
    public class GridGroupingControl : DataGridView
    {
        public GridGroupingControl()
        {
            AutoGenerateColumns = false;
            BorderStyle = BorderStyle.None;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            AllowUserToResizeRows = false;
            TableControl = new GridTableControl(this);
        }

        public GridAppearance Appearance { get; } = new GridAppearance();

        public GridTableDescriptor TableDescriptor { get; } = new GridTableDescriptor();

        public GridTableOptions TableOptions { get; } = new GridTableOptions();

        public GroupOptions TopLevelGroupOptions { get; } = new GroupOptions();

        public GridTableControl TableControl { get; }

        public GridVisualStyles GridVisualStyles { get; set; }

        public bool ThemesEnabled { get; set; }

        public string VersionInfo { get; set; }

        /// <summary>Raised when the user starts dragging a column edge; Inner.Cancel stops it.</summary>
        public event GridTableControlResizingColumnsEventHandler TableControlResizingColumns;

        /// <summary>Binds the records, building the columns and look from the descriptors first.</summary>
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                ApplyDescriptors();
                base.DataSource = value;
                SizeColumns();
            }
        }

        private void ApplyDescriptors()
        {
            Columns.Clear();
            foreach (var descriptor in TableDescriptor.Columns)
            {
                var cell = descriptor.Appearance.AnyRecordFieldCell;
                DataGridViewColumn column = cell.CellType == "CheckBox" ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                column.Name = descriptor.Name ?? descriptor.MappingName;
                column.DataPropertyName = descriptor.MappingName;
                column.HeaderText = descriptor.HeaderText;
                column.ReadOnly = descriptor.ReadOnly;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (descriptor.Width > 0)
                    column.Width = descriptor.Width;
                column.DefaultCellStyle.Alignment = cell.HorizontalAlignment == GridHorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                    : cell.HorizontalAlignment == GridHorizontalAlignment.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                Columns.Add(column);
            }

            var font = Appearance.AnyCell.Font.ToFont(Font);
            BackgroundColor = BackColor;
            DefaultCellStyle.Font = font;
            DefaultCellStyle.ForeColor = ForeColor;
            DefaultCellStyle.BackColor = Pick(Appearance.RecordFieldCell.Back, TableDescriptor.Appearance.RecordFieldCell.Back, Color.White);
            AlternatingRowsDefaultCellStyle.BackColor = Pick(Appearance.AlternateRecordFieldCell.Back, TableDescriptor.Appearance.AlternateRecordFieldCell.Back, DefaultCellStyle.BackColor);
            EnableHeadersVisualStyles = false;
            ColumnHeadersDefaultCellStyle.BackColor = Pick(Appearance.AnyHeaderCell.Back, TableDescriptor.Appearance.AnyHeaderCell.Back, SystemColors.Control);
            ColumnHeadersDefaultCellStyle.ForeColor = Pick(Appearance.AnyHeaderCell.TextColor, TableDescriptor.Appearance.AnyHeaderCell.TextColor, ForeColor);
            ColumnHeadersDefaultCellStyle.Font = Appearance.AnyHeaderCell.Font.Bold ? new Font(font, FontStyle.Bold) : font;
            var border = TableOptions.GridLineBorder;
            if (border != null)
            {
                GridColor = border.Color;
                CellBorderStyle = border.Style == GridBorderStyle.None ? DataGridViewCellBorderStyle.None : DataGridViewCellBorderStyle.Single;
            }
            RowHeadersVisible = TableOptions.ShowRowHeader;
            RowTemplate.Height = Math.Max(4, TableOptions.RecordRowHeight);
            ColumnHeadersHeight = Math.Max(4, TableOptions.ColumnHeaderRowHeight);
            AllowUserToAddRows = TableDescriptor.AllowNew;
            AllowUserToDeleteRows = TableDescriptor.AllowRemove;
            AllowUserToOrderColumns = TableOptions.AllowDragColumns;
            MultiSelect = TableOptions.ListBoxSelectionMode == System.Windows.Forms.SelectionMode.MultiSimple || TableOptions.ListBoxSelectionMode == System.Windows.Forms.SelectionMode.MultiExtended;
        }

        private static Color Pick(Color first, Color second, Color fallback) => !first.IsEmpty ? first : !second.IsEmpty ? second : fallback;

        /// <summary>Raises QueryColWidth for every column and applies the handled sizes.</summary>
        private void SizeColumns()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                var column = Columns[i];
                var args = new GridRowColSizeEventArgs(i + 1, column.Width);
                TableControl.Model.OnQueryColWidth(args);
                if (args.Handled && args.Size != column.Width)
                    column.Width = Math.Max(column.MinimumWidth, args.Size);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SizeColumns();
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            SizeColumns();
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            SizeColumns();
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            SizeColumns();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsOnColumnEdge(e.Location))
            {
                var args = new GridTableControlResizingColumnsEventArgs(new GridResizingColumnsEventArgs());
                TableControlResizingColumns?.Invoke(this, args);
                if (args.Inner.Cancel)
                    return;
            }
            base.OnMouseDown(e);
        }

        private bool IsOnColumnEdge(Point location)
        {
            if (!AllowUserToResizeColumns || !ColumnHeadersVisible || location.Y >= ColumnHeadersHeight)
                return false;
            int x = (RowHeadersVisible ? RowHeadersWidth : 0) - HorizontalScrollingOffset;
            foreach (DataGridViewColumn column in Columns)
            {
                if (!column.Visible)
                    continue;
                x += column.Width;
                if (Math.Abs(location.X - x) <= 5)
                    return true;
            }
            return false;
        }

        /// <summary>Check box clicks and Space presses are written to the bound record at once.</summary>
        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseUp(e);
            CommitCheckBox();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            CommitCheckBox();
        }

        private void CommitCheckBox()
        {
            if (CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode)
                EndEdit();
        }
    }
}

namespace L2.CommonControls
{
    using Syncfusion.Windows.Forms.Grid.Grouping;

    /// <summary>Stand-in for the common controls library's grouping grid (the Syncfusion grid above).</summary>
    public class L2GridGroupingControl : GridGroupingControl
    {
    }
}
