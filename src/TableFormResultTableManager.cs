/*
 * Keeps a grid of measurement results in step with a tree of categories and items that another
 * thread updates. That thread sets a volatile flag through SignalTableUpdate or
 * SignalResultUpdate. The UI thread then calls DrawResultTable, which locks SyncRoot and either
 * rebuilds every row or rewrites only the value column. Both passes walk the tree depth-first,
 * child categories before a category's own items, and skip disabled entries, so the n-th enabled
 * item always maps to row n. The scroll and select helpers only clamp indices and drive the grid
 * directly.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Agilent.SA.Common;

    /// <summary>
    /// Base class for managing the result table.
    /// </summary>
    public class TableFormResultTableManager
    {
        /// <summary>
        /// Collects the new rows during a rebuild only; it is null at all other times.
        /// </summary>
        private List<DataGridViewRow> _rowList;
        /// <summary>
        /// Position of the next row to receive a value during a value-only pass; it is reset to
        /// zero at the start of each pass.
        /// </summary>
        private int _itemIndex;

        /// <summary>
        /// Raised each time the result table is updated.
        /// </summary>
        public event EventHandler ResultTableUpdated;

        /// <summary>
        /// Gets or sets the collection of categories that defines the result table.
        /// </summary>
        public IEnumerable<ICategory> RowDefinitions { get; private set; }

        /// <summary>
        /// Gets or sets the object used as the sync point for updating rows and results.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is used to synchronize the UI thread with the measurement thread.  This object must
        /// be locked before updating the rows or the results.
        /// </para>
        /// </remarks>
        public object SyncRoot { get; private set; }

        /// <summary>
        /// Get or sets the data grid view used to display the result table.
        /// </summary>
        public DataGridView ResultTableControl { get; set; }

        /// <summary>
        /// Both flags start true so the first draw builds the rows. They are volatile because they
        /// are set from the measurement thread without the lock and read on the UI thread.
        /// </summary>
        private volatile bool _tableUpdateRequired = true;
        private volatile bool _resultUpdateRequired = true;

        /// <summary>
        /// Constructs a new instance of the manager using the specified categories as the result table definition.
        /// </summary>
        /// <param name="rowDefinitions">A collection of result table categories.</param>
        /// <param name="syncRoot">An object which can be used to synchronize updates.</param>
        public TableFormResultTableManager(IEnumerable<ICategory> rowDefinitions, object syncRoot)
        {
            // Neither argument is checked. The definitions are enumerated again on every pass, and
            // a null SyncRoot would make the lock in DrawResultTable throw.
            this.RowDefinitions = rowDefinitions;
            this.SyncRoot = syncRoot;
           }

        /// <summary>
        /// Signals the result table must be updated.
        /// </summary>
        public void SignalTableUpdate()
        {
            _tableUpdateRequired = true;
        }

        /// <summary>
        /// Signals the result values must be updated.
        /// </summary>
        public void SignalResultUpdate()
        {
            _resultUpdateRequired = true;
        }

        /// <summary>
        /// Updates the result table if required.
        /// </summary>
        public void DrawResultTable()
        {
            // With no grid attached nothing is drawn and the flags stay set, so the pending work
            // runs on the first draw after a grid is assigned.
            if(this.ResultTableControl == null) return;

            lock(this.SyncRoot)
            {
                if(_tableUpdateRequired)
                {
                    // A rebuild writes each item's current value into its new row, so the pending
                    // value refresh is cleared with it and the value pass is skipped. Flags are
                    // cleared before the work, so a signal that arrives during the work is kept
                    // for the next draw.
                    _tableUpdateRequired = false;
                    _resultUpdateRequired = false;
                    this.UpdateRows();
                    // Raised only after a rebuild, never after a value-only refresh, and while the
                    // lock on SyncRoot is still held.
                    if(ResultTableUpdated != null) ResultTableUpdated(this, EventArgs.Empty);
                }

                if(_resultUpdateRequired)
                {
                    _resultUpdateRequired = false;
                    this.UpdateResults();
                }
            }
        }

        private void UpdateRows()
        {
            this.ResultTableControl.SuspendLayout();
            this.ResultTableControl.Rows.Clear();

            // Rows are gathered first and added in one AddRange call inside SuspendLayout, so the
            // grid lays out once rather than once per row.
            _rowList = new List<DataGridViewRow>();
            UpdateRows(this.RowDefinitions, null);
            this.ResultTableControl.Rows.AddRange(_rowList.ToArray());
            _rowList = null;

            this.ResultTableControl.ResumeLayout();
        }

        private void UpdateRows(IEnumerable<ICategory> categories, ICategory parent)
        {
            foreach (var category in categories)
            {
                // Parent links are set on every category and item, disabled or not, before the
                // enabled check.
                category.Parent = parent;

                // A disabled category also hides all its child categories, since the recursion
                // below is never reached.
                if (!category.Enabled) continue;

                if (category.ChildCateogries != null) UpdateRows(category.ChildCateogries, category);

                if (category.Items != null)
                {
                    bool firstRowCategory = false;
                    foreach (var item in category.Items)
                    {
                        item.Parent = category;
                        if (!item.Enabled) continue;

                        string categoryName;
                        // Only the first enabled item of a category shows the category name; later
                        // rows get an empty first cell. For items A, B, C with A disabled, B's row
                        // shows B's CategoryName and C's row shows an empty string.
                        if (firstRowCategory)
                        {
                            categoryName = string.Empty;
                        }
                        else
                        {
                            categoryName = item.CategoryName;
                            firstRowCategory = true;
                        }

                        _rowList.Add(CreateRow(new object[] { categoryName, item.Name, item.Value }));
                    }
                }
            }
        }

        private DataGridViewRow CreateRow(object[] values)
        {
            // The row and each cell are cloned from the grid's templates so every cell has the
            // type of its column. SetValues then fills the cells in column order with category
            // name, item name and value.
            var row = (DataGridViewRow)this.ResultTableControl.RowTemplate.Clone();

            int columnCount = this.ResultTableControl.Columns.Count;
            var cells = new DataGridViewCell[columnCount];

            for (int i = 0; i < columnCount; i++)
            {
                cells[i] = (DataGridViewCell)this.ResultTableControl.Columns[i].CellTemplate.Clone();
            }

            row.Cells.AddRange(cells);
            row.SetValues(values);

            return row;
        }

        private void UpdateResults()
        {
            // Rows are matched to items purely by position, so this walk must keep the same order
            // and skip rules as the rebuild.
            _itemIndex = 0;
            this.ResultTableControl.SuspendLayout();

            UpdateResults(this.RowDefinitions, null);

            this.ResultTableControl.ResumeLayout();
        }

        private void UpdateResults(IEnumerable<ICategory> categories, ICategory parent)
        {
            foreach (var category in categories)
            {
                category.Parent = parent;

                if (!category.Enabled) continue;

                if (category.ChildCateogries != null) UpdateResults(category.ChildCateogries, category);

                if (category.Items != null)
                {
                    foreach (var item in category.Items)
                    {
                        item.Parent = category;

                        if (!item.Enabled) continue;

                        // When there are more enabled items than rows, for example after ClearRows
                        // or a tree change not yet signalled, writing stops here. Every later item
                        // hits the same check, so no further cell is touched.
                        if(_itemIndex >= this.ResultTableControl.Rows.Count) return; //safety net in case of a mishap.
                        // The value goes to the third column, the same slot the rebuild fills with
                        // item.Value.
                        this.ResultTableControl.Rows[_itemIndex].Cells[2].Value = item.Value;
                        ++_itemIndex;
                    }
                }
            }
        }
                
        /// <summary>
        /// Removes all rows, not just the visible rows.
        /// </summary>
        public void ClearRows()
        {
            if(this.ResultTableControl == null) return;
            // The update flags are left as they are, so the rows stay empty until
            // SignalTableUpdate and a later draw rebuild them.
            this.ResultTableControl.Rows.Clear();
        }

        /// <summary>
        /// Scrolls the result table by the specified amount,
        /// without exceeding the available rows.
        /// </summary>
        /// <param name="delta">The number of rows to scroll. Negative amounts implies scroll up the table.</param>
        public void ScrollTableBy(int delta)
        {
            if(this.ResultTableControl == null) return;

            int rowCount = this.ResultTableControl.Rows.Count;
            if(rowCount == 0) return;

            int firstIndex = this.ResultTableControl.FirstDisplayedScrollingRowIndex;
            // The target is clamped to the existing rows. With 10 rows, first displayed row 7 and
            // delta 5, the target 12 becomes 9; from row 3 with delta -10 it becomes 0.
            int tableIndex = firstIndex + delta;

            if(tableIndex < 0) tableIndex = 0;
            if(tableIndex >= rowCount) tableIndex = rowCount - 1;
           
            // The property is set only when the row actually changes.
            if(firstIndex != tableIndex)  this.ResultTableControl.FirstDisplayedScrollingRowIndex = tableIndex;
        }

        /// <summary>
        /// Scrolls the result table to the specified indicies.
        /// </summary>
        /// <param name="rowIndex">The desired row of the table to be shown, if possible.</param>
        public void ScrollTableTo(int rowIndex)
        {
            if(this.ResultTableControl == null) return;

            int rowCount = this.ResultTableControl.Rows.Count;
            if(rowCount == 0) return;

            // Indices are clamped as in ScrollTableBy, so -4 scrolls to row 0 and any index past
            // the end scrolls to the last row.
            if(rowIndex < 0) rowIndex = 0;
            if(rowIndex >= rowCount) rowIndex = rowCount - 1;

            this.ResultTableControl.FirstDisplayedScrollingRowIndex = rowIndex;
            // Moves the current cell to the first cell now displayed, so the current position
            // follows the scroll.
            this.ResultTableControl.CurrentCell = this.ResultTableControl.FirstDisplayedCell;
        }

        /// <summary>
        /// Selects all results in the table.
        /// </summary>
        public void SelectAllRows()
        {
            if(this.ResultTableControl == null) return;
            this.ResultTableControl.SelectAll();
        }
    }
}
