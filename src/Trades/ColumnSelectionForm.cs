/*
 * Shows a dialog that lists columns in a grid, with a checkbox bound to each entry's Visible
 * property beside a read-only caption, so the user can tick which columns to display. The
 * constructor first builds the controls in InitializeComponent, then applies its own styling on
 * top, binds the grid to a BindingList over the caller's list, and hooks QueryColWidth so the
 * caption column fills the remaining width. OK and Cancel set DialogResult, and the caller reads
 * the entries back through GetColumns. Users cannot resize the grid's columns.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using L2.CommonControls;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

#endregion

namespace DealingRest.Trades
{
    //============================================================
    // ColumnSelectionForm (class)
    //------------------------------------------------------------
    /// <summary>
    /// Allows the user to select which columns are displayed in the
    /// grid control.
    /// </summary>
    //============================================================
    public class ColumnSelectionForm : Form
    {
        /// <summary>
        /// Index of the last column in the grid.
        /// </summary>
        private const int _lastColumnIndex = 2;

        #region Private Data Members

        /// <summary>
        /// List of columns that can be selected/deselected for display.
        /// </summary>
        public readonly BindingList<ColumnDescriptor> _columns;

        /// <summary>
        /// Width of a vertical scroll bar.
        /// </summary>
        private readonly int _scrollBarWidth;

        #endregion

        #region Designer Members (want to keep them separate)

        private GraphicsButton cancelButton;
        private GraphicsButton okButton;
        /// <summary>
        /// Grid holding one row per column entry; its column layout is set up in
        /// InitializeComponent.
        /// </summary>
        private L2GridGroupingControl columnsGridGroupingControl;
        private IContainer components = null;

        #endregion

        #region Constructors

        //============================================================
        // ColumnSelectionForm (constructor)
        //------------------------------------------------------------
        /// <param name="columns">The columns that can be shown or hidden.</param>
        //============================================================
        public ColumnSelectionForm(IList<ColumnDescriptor> columns)
        {
            // Must run first, because every line below uses controls that InitializeComponent
            // creates.
            InitializeComponent();

            // The BindingList(IList) constructor wraps the caller's list rather than copying it,
            // so _columns and the caller share the same entries.
            _columns = new BindingList<ColumnDescriptor>(columns);

            // Enter and Escape then click these buttons. Both buttons have DialogResult None, so
            // their Click handlers are what set the form's result.
            AcceptButton = okButton;
            CancelButton = cancelButton;

			// These settings run after InitializeComponent, so they override its values; for
			// example, ForeColor becomes Black instead of White and ForceEmptyRelations becomes
			// false instead of true.
			this.columnsGridGroupingControl.Appearance.RecordFieldCell.BackColor = Color.White;
			this.columnsGridGroupingControl.Appearance.AlternateRecordFieldCell.BackColor = Color.LemonChiffon;
			this.columnsGridGroupingControl.GridVisualStyles = Syncfusion.Windows.Forms.GridVisualStyles.SystemTheme;
			this.columnsGridGroupingControl.ThemesEnabled = false;
			this.columnsGridGroupingControl.Appearance.AnyCell.Font.Facename = "Arial";
			this.columnsGridGroupingControl.Appearance.AnyCell.Font.Size = 8.25f;
			this.columnsGridGroupingControl.Appearance.AnyHeaderCell.BackColor = Color.Black;
			this.columnsGridGroupingControl.Appearance.AnyHeaderCell.TextColor = Color.White;
			this.columnsGridGroupingControl.Appearance.AnyHeaderCell.Font.Bold = true;
			this.columnsGridGroupingControl.TableOptions.GridLineBorder = new Syncfusion.Windows.Forms.Grid.GridBorder((Syncfusion.Windows.Forms.Grid.GridBorderStyle) 6, Color.DarkGray, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thin);
			this.columnsGridGroupingControl.ForeColor = Color.Black;
			this.columnsGridGroupingControl.TableOptions.RecordRowHeight = 16;
			this.columnsGridGroupingControl.TableOptions.CaptionRowHeight = 16;
			this.columnsGridGroupingControl.TableOptions.ColumnHeaderRowHeight = 18;

			this.columnsGridGroupingControl.TableDescriptor.ForceEmptyColumns = false;
			this.columnsGridGroupingControl.TableDescriptor.ForceEmptyVisibleColumns = false;
			this.columnsGridGroupingControl.TableDescriptor.ForceEmptyRelations = false;

			// Grid columns bind to the entries by MappingName, "Visible" for the checkbox and
			// "ColumnCaption" for the text.
			columnsGridGroupingControl.DataSource = _columns;
			// From now on the grid asks this handler for every column width it needs, including
			// after resizes.
			columnsGridGroupingControl.TableControl.Model.QueryColWidth += ColumnsGridGroupingControlQueryColWidth;

            // Determine the width of a vertical scrollbar (depends on version
            // of Windows, not user-defined width).
            _scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
        }

        #endregion

        #region Private Methods

        //============================================================
        // ColumnsGridGroupingControlQueryColWidth
        //------------------------------------------------------------
        /// <summary>
        /// Size the Column Name column to fill the width of the form.
        /// </summary>
        //------------------------------------------------------------
        /// <param name="sender">N/A.</param>
        /// <param name="e">EventArgs</param>
        //============================================================
        void ColumnsGridGroupingControlQueryColWidth(object sender, GridRowColSizeEventArgs e)
        {
            // Only the column at _lastColumnIndex is sized here; every other column keeps the
            // width the grid already has.
            if (e.Index == _lastColumnIndex)
            {
                // Determine whether the vertical scrollbar (if present) is visible;
                // if not, it will not be accounted for in the size calculation below.
                var total = columnsGridGroupingControl.TableControl.Model.RowHeights.GetTotal(0,
                    columnsGridGroupingControl.TableControl.Model.RowCount)
                    + (columnsGridGroupingControl.TopLevelGroupOptions.ShowCaption
                        ? columnsGridGroupingControl.TableOptions.CaptionRowHeight
                        : 0);

                // The rows need a scrollbar when their total height exceeds the grid's client
                // height. The caption height counts only when ShowCaption is true, and
                // InitializeComponent sets it to false. Despite its name, the variable holds a
                // width in pixels or 0, not a flag.
                var scrollbarVisible = total > columnsGridGroupingControl.ClientSize.Height
                    ? _scrollBarWidth
                    : 0;

                // The last column gets whatever width the earlier columns and the scrollbar leave.
                // For example, a client width of 248, earlier columns totalling 20 and a visible
                // 17-pixel scrollbar give 248 - 20 - 17 = 211.
                e.Size = columnsGridGroupingControl.ClientSize.Width
                         - columnsGridGroupingControl.TableControl.Model.ColWidths.GetTotal(0, e.Index - 1)
                         - scrollbarVisible;

                // Without this, the grid would ignore e.Size and keep its stored width.
                e.Handled = true;
            }
        }

        //============================================================
        // OkButtonClick
        //============================================================
        private void OkButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog, and the caller gets OK
            // back.
            DialogResult = DialogResult.OK;
        }

        //============================================================
        // CancelButtonClick
        //============================================================
        private void CancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Public Methods

        //============================================================
        // GetColumns
        //------------------------------------------------------------
        /// <summary>
        /// Returns a list of the columns in this form.
        /// </summary>
        //------------------------------------------------------------
        /// <returns>The list of columns contained within this form.</returns>
        //============================================================
        public List<ColumnDescriptor> GetColumns()
        {
            // Returns a new list holding the same entries, so adding to or removing from the
            // result leaves _columns unchanged.
            return new List<ColumnDescriptor>(this._columns);
        }

        #endregion

        //============================================================
        // ColumnsGridGroupingControlTableControlResizingColumns
        //------------------------------------------------------------
        /// <summary>
        /// Prevents the user from being able to resize grid columns.
        /// </summary>
        //============================================================
        private void ColumnsGridGroupingControlTableControlResizingColumns(object sender, GridTableControlResizingColumnsEventArgs e)
        {
            // Blocks every user resize. Column widths then come only from the designer values and
            // QueryColWidth.
            e.Inner.Cancel = true;
        }

        #region Windows Form Designer generated code

        //============================================================
        // Dispose
        //------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        //------------------------------------------------------------
        /// <param name="disposing">True when called from Dispose.</param>
        //============================================================
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose, not from the finalizer,
            // and only if the container exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Builds two grid columns: a centred checkbox bound to Visible (20 wide) and a static,
        /// read-only caption column (226 wide). It also hides the row header and caption, disallows
        /// adding or removing rows and dragging columns, allows one selected row at a time, and
        /// wires the resize and button handlers.
        /// </summary>
        private void InitializeComponent()
        {
			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor gridColumnDescriptor1 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor gridColumnDescriptor7 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnSelectionForm));
			this.columnsGridGroupingControl = new L2.CommonControls.L2GridGroupingControl();
			this.okButton = new L2.CommonControls.GraphicsButton();
			this.cancelButton = new L2.CommonControls.GraphicsButton();
			((System.ComponentModel.ISupportInitialize)(this.columnsGridGroupingControl)).BeginInit();
			this.SuspendLayout();
			// 
			// columnsGridGroupingControl
			// 
			this.columnsGridGroupingControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.columnsGridGroupingControl.BackColor = System.Drawing.Color.DimGray;
			this.columnsGridGroupingControl.ForeColor = System.Drawing.Color.White;
			this.columnsGridGroupingControl.Location = new System.Drawing.Point(12, 12);
			this.columnsGridGroupingControl.Name = "columnsGridGroupingControl";
			this.columnsGridGroupingControl.Size = new System.Drawing.Size(248, 230);
			this.columnsGridGroupingControl.TabIndex = 2;
			this.columnsGridGroupingControl.TableDescriptor.AllowNew = false;
			this.columnsGridGroupingControl.TableDescriptor.AllowRemove = false;
			this.columnsGridGroupingControl.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LemonChiffon);
			this.columnsGridGroupingControl.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Black);
			this.columnsGridGroupingControl.TableDescriptor.Appearance.RecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.White);
			gridColumnDescriptor1.Appearance.AnyRecordFieldCell.CellType = "CheckBox";
			gridColumnDescriptor1.Appearance.AnyRecordFieldCell.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
			gridColumnDescriptor1.HeaderText = " ";
			gridColumnDescriptor1.MappingName = "Visible";
			gridColumnDescriptor1.Name = "Visible";
			gridColumnDescriptor1.Width = 20;
			gridColumnDescriptor7.Appearance.AnyRecordFieldCell.CellType = "Static";
			gridColumnDescriptor7.HeaderText = "Column Name";
			gridColumnDescriptor7.MappingName = "ColumnCaption";
			gridColumnDescriptor7.Name = "ColumnCaption";
			gridColumnDescriptor7.ReadOnly = true;
			gridColumnDescriptor7.Width = 226;
			this.columnsGridGroupingControl.TableDescriptor.Columns.AddRange(new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor[] {
            gridColumnDescriptor1,
            gridColumnDescriptor7});
			this.columnsGridGroupingControl.TableDescriptor.ForceEmptyRelations = true;
			this.columnsGridGroupingControl.TableOptions.AllowDragColumns = false;
			this.columnsGridGroupingControl.TableOptions.AllowDropDownCell = false;
			this.columnsGridGroupingControl.TableOptions.AllowMultiColumnSort = false;
			this.columnsGridGroupingControl.TableOptions.ColumnsMaxLengthStrategy = Syncfusion.Windows.Forms.Grid.Grouping.GridColumnsMaxLengthStrategy.None;
			this.columnsGridGroupingControl.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.SyncWithTableModel;
			this.columnsGridGroupingControl.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.AlwaysEnsureCurrentCellVisible;
			this.columnsGridGroupingControl.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.columnsGridGroupingControl.TableOptions.ShowRowHeader = false;
			this.columnsGridGroupingControl.Text = "gridGroupingControl1";
			this.columnsGridGroupingControl.ThemesEnabled = false;
			this.columnsGridGroupingControl.TopLevelGroupOptions.ShowCaption = false;
			this.columnsGridGroupingControl.VersionInfo = "6.102.0.34";
			this.columnsGridGroupingControl.TableControlResizingColumns += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlResizingColumnsEventHandler(this.ColumnsGridGroupingControlTableControlResizingColumns);
			// 
			// okButton
			// 
			this.okButton.AllowKeyboard = true;
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Depressed = ((System.Drawing.Image)(resources.GetObject("okButton.Depressed")));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.okButton.DrawDropDownArrow = false;
			this.okButton.DrawFocusRectangle = false;
			this.okButton.Highlit = ((System.Drawing.Image)(resources.GetObject("okButton.Highlit")));
			this.okButton.Icon = null;
			this.okButton.LabelColor = System.Drawing.Color.White;
			this.okButton.LabelFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.okButton.LabelText = "OK";
			this.okButton.Location = new System.Drawing.Point(104, 250);
			this.okButton.MinimumSize = new System.Drawing.Size(63, 20);
			this.okButton.Name = "okButton";
			this.okButton.Normal = ((System.Drawing.Image)(resources.GetObject("okButton.Normal")));
			this.okButton.Size = new System.Drawing.Size(75, 20);
			this.okButton.TabIndex = 1;
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.AllowKeyboard = true;
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Depressed = ((System.Drawing.Image)(resources.GetObject("cancelButton.Depressed")));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cancelButton.DrawDropDownArrow = false;
			this.cancelButton.DrawFocusRectangle = false;
			this.cancelButton.Highlit = ((System.Drawing.Image)(resources.GetObject("cancelButton.Highlit")));
			this.cancelButton.Icon = null;
			this.cancelButton.LabelColor = System.Drawing.Color.White;
			this.cancelButton.LabelFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cancelButton.LabelText = "Cancel";
			this.cancelButton.Location = new System.Drawing.Point(185, 250);
			this.cancelButton.MinimumSize = new System.Drawing.Size(63, 20);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Normal = ((System.Drawing.Image)(resources.GetObject("cancelButton.Normal")));
			this.cancelButton.Size = new System.Drawing.Size(75, 20);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// ColumnSelectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(272, 290);
			this.Controls.Add(this.columnsGridGroupingControl);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.MinimumSize = new System.Drawing.Size(280, 230);
			this.Name = "ColumnSelectionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Visible Columns";
			((System.ComponentModel.ISupportInitialize)(this.columnsGridGroupingControl)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
