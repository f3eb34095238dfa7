// Stand-in for the Telerik UI library (grid), written from the project's callers alone: RadGridView is
// a DataGridView whose Telerik-named events (CellFormatting, CellDoubleClick, CustomSorting) are raised
// from the DataGridView ones, and whose columns' conditional formats colour the cells they match.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum RadSortOrder { None, Ascending, Descending }

    public enum ConditionTypes { Equal }

    /// <summary>
    /// A conditional format in its column's list: when the grid formats a cell of that column whose
    /// value equals tvalue1 (as text), the cell takes CellForeColor and CellBackColor. Only the cell is
    /// formatted (the callers pass applyToRow false).
    /// </summary>
    public class ConditionalFormattingObject
    {
        private readonly string value;
        public ConditionalFormattingObject(string name, ConditionTypes type, string tvalue1, string tvalue2, bool applyToRow) { value = tvalue1; }
        public Color CellForeColor { get; set; }
        public Color CellBackColor { get; set; }
        internal bool Matches(object cellValue) { return Convert.ToString(cellValue) == value; }
    }

    public class GridViewDataColumn : DataGridViewTextBoxColumn
    {
        public List<ConditionalFormattingObject> ConditionalFormattingObjectList { get; } = new List<ConditionalFormattingObject>();
        /// <summary>The direction of the custom sort last applied to this column.</summary>
        public RadSortOrder SortOrder { get; internal set; }
    }

    public class GridViewColumnCollection : DataGridViewColumnCollection
    {
        public GridViewColumnCollection(DataGridView grid) : base(grid) { }
        public new GridViewDataColumn this[string columnName] { get { return base[columnName] as GridViewDataColumn; } }
    }

    public class MasterGridViewTemplate
    {
        private readonly DataGridView grid;
        internal MasterGridViewTemplate(DataGridView grid) { this.grid = grid; }
        public bool AllowAddNewRow { get { return grid.AllowUserToAddRows; } set { grid.AllowUserToAddRows = value; } }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowCellContextMenu { get; set; }
        public bool ShowRowHeaderColumn { get { return grid.RowHeadersVisible; } set { grid.RowHeadersVisible = value; } }
    }

    public class GridTableElement
    {
        private readonly DataGridView grid;
        internal GridTableElement(DataGridView grid) { this.grid = grid; }
        /// <summary>Height of the rows added from now on.</summary>
        public int RowHeight { get { return grid.RowTemplate.Height; } set { grid.RowTemplate.Height = value; } }
        /// <summary>Updates are never suspended, so there is nothing to resume.</summary>
        public void EndUpdate(bool performUpdate) { }
    }

    /// <summary>A data cell being formatted: its column, its display text and the looks a handler sets.</summary>
    public class GridCellElement : VisualElement
    {
        internal GridCellElement(int columnIndex, string text) { ColumnIndex = columnIndex; Text = text; }
        public int ColumnIndex { get; private set; }
        public string Text { get; private set; }
        public bool DrawFill { get; set; }
        public GradientStyles GradientStyle { get; set; }
        public float GradientPercentage { get; set; }
        public float GradientPercentage2 { get; set; }
        public int NumberOfColors { get; set; }
        public Color BackColor2 { get; set; }
        public Color BackColor3 { get; set; }
        public Color BackColor4 { get; set; }
        public GradientStyles BorderGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public int ZIndex { get; set; }
    }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class CellFormattingEventArgs : EventArgs
    {
        public CellFormattingEventArgs(GridCellElement cellElement) { CellElement = cellElement; }
        public GridCellElement CellElement { get; private set; }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public class GridViewCellEventArgs : EventArgs
    {
        public GridViewCellEventArgs(int rowIndex, object value) { RowIndex = rowIndex; Value = value; }
        public int RowIndex { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void GridViewCustomSortingEventHandler(object sender, GridViewCustomSortingEventArgs e);

    /// <summary>One comparison of a sort; SortResult (prefilled with the default order) is the final placement.</summary>
    public class GridViewCustomSortingEventArgs : EventArgs
    {
        public GridViewCustomSortingEventArgs(GridViewDataColumn column, object cellValue1, object cellValue2, int sortResult)
        {
            Column = column; CellValue1 = cellValue1; CellValue2 = cellValue2; SortResult = sortResult;
        }
        public GridViewDataColumn Column { get; private set; }
        public object CellValue1 { get; private set; }
        public object CellValue2 { get; private set; }
        public int SortResult { get; set; }
    }

    public class RadGridView : DataGridView
    {
        private MasterGridViewTemplate template;
        private GridTableElement element;
        private GridViewDataColumn sortedColumn;

        public MasterGridViewTemplate MasterGridViewTemplate { get { return template ?? (template = new MasterGridViewTemplate(this)); } }
        public GridTableElement GridElement { get { return element ?? (element = new GridTableElement(this)); } }
        public bool EnableHotTracking { get; set; }
        public new GridViewColumnCollection Columns { get { return (GridViewColumnCollection)base.Columns; } }

        /// <summary>Raised for each data cell when the grid formats it for display.</summary>
        public new event CellFormattingEventHandler CellFormatting;
        public new event GridViewCellEventHandler CellDoubleClick;
        /// <summary>Raised for each pair compared when a column of the bound grid is sorted.</summary>
        public event GridViewCustomSortingEventHandler CustomSorting;

        protected override DataGridViewColumnCollection CreateColumnsInstance()
        {
            return new GridViewColumnCollection(this);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // The column's conditional formats first: a CellFormatting handler may still change the looks.
            GridViewDataColumn column = base.Columns[e.ColumnIndex] as GridViewDataColumn;
            if (column != null)
                foreach (ConditionalFormattingObject format in column.ConditionalFormattingObjectList)
                    if (format.Matches(e.Value))
                    {
                        if (!format.CellForeColor.IsEmpty) e.CellStyle.ForeColor = format.CellForeColor;
                        if (!format.CellBackColor.IsEmpty) e.CellStyle.BackColor = format.CellBackColor;
                    }
            if (CellFormatting == null)
                return;
            GridCellElement cell = new GridCellElement(e.ColumnIndex, Convert.ToString(e.Value));
            CellFormatting(this, new CellFormattingEventArgs(cell));
            if (cell.Font != null) e.CellStyle.Font = cell.Font;
            if (!cell.ForeColor.IsEmpty) e.CellStyle.ForeColor = cell.ForeColor;
            if (!cell.BackColor.IsEmpty) e.CellStyle.BackColor = cell.BackColor;
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (CellDoubleClick != null && e.ColumnIndex >= 0)
                CellDoubleClick(this, new GridViewCellEventArgs(e.RowIndex, e.RowIndex < 0 ? null : this[e.ColumnIndex, e.RowIndex].Value));
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            GridViewDataColumn column = base.Columns[e.ColumnIndex] as GridViewDataColumn;
            if (CustomSorting == null || column == null || column.SortMode != DataGridViewColumnSortMode.Automatic || BoundView() == null)
                base.OnColumnHeaderMouseClick(e);
            else
                Sort(column, column.SortOrder == RadSortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        /// <summary>
        /// With a CustomSorting handler on a bound grid, orders the rows by the handler's SortResult
        /// (stable) and writes the data rows and the unbound cells back in that order.
        /// </summary>
        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            GridViewDataColumn column = dataGridViewColumn as GridViewDataColumn;
            DataView view = BoundView();
            if (CustomSorting == null || column == null || view == null)
            {
                base.Sort(dataGridViewColumn, direction);
                return;
            }
            EndEdit();
            ClearSortMark();
            sortedColumn = column;
            bool ascending = direction == ListSortDirection.Ascending;
            column.SortOrder = ascending ? RadSortOrder.Ascending : RadSortOrder.Descending;
            column.HeaderCell.SortGlyphDirection = ascending ? SortOrder.Ascending : SortOrder.Descending;

            int count = view.Count;
            object[] values = new object[count];
            for (int i = 0; i < count; i++)
                values[i] = Rows[i].Cells[column.Index].Value;
            int[] order = Enumerable.Range(0, count).OrderBy(i => i, Comparer<int>.Create((a, b) =>
            {
                GridViewCustomSortingEventArgs args = new GridViewCustomSortingEventArgs(column, values[a], values[b], (ascending ? 1 : -1) * CompareValues(values[a], values[b]));
                CustomSorting(this, args);
                return args.SortResult;
            })).ToArray();

            List<DataGridViewColumn> unbound = base.Columns.Cast<DataGridViewColumn>().Where(c => !c.IsDataBound).ToList();
            DataRow[] rows = new DataRow[count];
            object[][] items = new object[count][];
            object[,] cells = new object[count, unbound.Count];
            for (int i = 0; i < count; i++)
            {
                rows[i] = view[i].Row;
                items[i] = view[order[i]].Row.ItemArray;
                for (int j = 0; j < unbound.Count; j++)
                    cells[i, j] = Rows[order[i]].Cells[unbound[j].Index].Value;
            }
            view.Table.BeginLoadData();
            for (int i = 0; i < count; i++)
                rows[i].ItemArray = items[i];
            view.Table.EndLoadData();
            for (int i = 0; i < count; i++)
                for (int j = 0; j < unbound.Count; j++)
                    Rows[i].Cells[unbound[j].Index].Value = cells[i, j];
            Invalidate();
            OnSorted(EventArgs.Empty);
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            ClearSortMark();
            base.OnDataSourceChanged(e);
        }

        private void ClearSortMark()
        {
            if (sortedColumn == null)
                return;
            sortedColumn.SortOrder = RadSortOrder.None;
            sortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            sortedColumn = null;
        }

        private DataView BoundView()
        {
            CurrencyManager manager = DataSource == null || BindingContext == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager;
            return manager == null ? null : manager.List as DataView;
        }

        private static int CompareValues(object x, object y)
        {
            bool noX = x == null || x == DBNull.Value, noY = y == null || y == DBNull.Value;
            if (noX || noY)
                return noX == noY ? 0 : noX ? -1 : 1;
            return x.GetType() == y.GetType() ? Comparer.Default.Compare(x, y) : string.Compare(x.ToString(), y.ToString());
        }
    }
}
