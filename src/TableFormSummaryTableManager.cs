/*
 * Builds a two-column summary grid of category and item names from a tree whose enabled states may
 * change on another thread. SignalTableUpdate sets a volatile flag. DrawResultTable, on the UI
 * thread, locks SyncRoot and rebuilds all rows when that flag is set. The boolean parameter given
 * to the constructor decides whether disabled categories and items are hidden or shown in grey.
 * There is no value column and no value-only pass, so every change needs a full rebuild.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Common;

    /// <summary>
    /// Base class for managing the summary result table.
    /// </summary>
    public class TableFormSummaryTableManager
    {
        /// <summary>
        /// Collects rows during a rebuild and is null otherwise.
        /// </summary>
        private List<DataGridViewRow> _rowList;
        /// <summary>
        /// Read at the start of each UpdateRows walk, so a change to its value shows only after the
        /// next signalled rebuild.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter _showAllItemsParameter;

        /// <summary>
        /// Raised each time the result table is updated.
        /// </summary>
        public event EventHandler SummaryTableUpdated;

        /// <summary>
        /// Gets or sets the collection of categories that defines the summary table.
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
        /// Get or sets the data grid view used to display the summary table.
        /// </summary>
        public DataGridView ResultTableControl { get; set; }

        /// <summary>
        /// Starts true so the first draw builds the table. It is volatile because it is set from
        /// another thread without the lock.
        /// </summary>
        private volatile bool _tableUpdateRequired = true;

        /// <summary>
        /// Constructs a new instance of the manager using the specified categories as the summary table definition.
        /// </summary>
        /// <param name="rowDefinitions">A collection of summary table categories.</param>
        /// <param name="syncRoot">An object which can be used to synchronize updates.</param>
        /// <param name="showAllItemsParameter">The parameter telling whether disabled items are shown too.</param>
        public TableFormSummaryTableManager(IEnumerable<ICategory> rowDefinitions, object syncRoot, Keysight.SA.Data.IBooleanParameter showAllItemsParameter)
        {
            this.RowDefinitions = rowDefinitions;
            this.SyncRoot = syncRoot;
            _showAllItemsParameter = showAllItemsParameter;
            // Styles are built once and shared, so every greyed cell refers to the same
            // _inactiveCellStyle instance and changing that object recolours them all. Inactive
            // text also stays grey when its row is selected.
            _activeCellStyle = new DataGridViewCellStyle();
            _activeCellStyle.ForeColor = Color.Black;
            _activeCellStyle.BackColor = Color.White;
            _inactiveCellStyle = new DataGridViewCellStyle();
            _inactiveCellStyle.ForeColor = Color.Gray;
            _inactiveCellStyle.BackColor = Color.White;
            _inactiveCellStyle.SelectionForeColor = Color.Gray;
           }

        /// <summary>
        /// Signals the result table must be updated.
        /// </summary>
        public void SignalTableUpdate()
        {
            _tableUpdateRequired = true;
        }

        /// <summary>
        /// Updates the result table if required.
        /// </summary>
        public void DrawResultTable()
        {
            // With no grid attached the flag stays set, and the rebuild happens on the first draw
            // after a grid is assigned.
            if(this.ResultTableControl == null) return;

            lock(this.SyncRoot)
            {
                if(_tableUpdateRequired)
                {
                    // The flag is cleared before the rebuild, so a signal that arrives during it
                    // causes another rebuild on the next draw.
                    _tableUpdateRequired = false;
                    this.UpdateRows();
                    // Raised while the lock on SyncRoot is still held.
                    if (SummaryTableUpdated != null) SummaryTableUpdated(this, EventArgs.Empty);
                }
            }
        }

        private void UpdateRows()
        {
            this.ResultTableControl.SuspendLayout();
            this.ResultTableControl.Rows.Clear();

            // Rows are gathered first and added in one call inside SuspendLayout, so the grid lays
            // out once.
            _rowList = new List<DataGridViewRow>();
            UpdateRows(this.RowDefinitions, null);
            this.ResultTableControl.Rows.AddRange(_rowList.ToArray());
            _rowList = null;

            this.ResultTableControl.ResumeLayout();
        }

        DataGridViewCellStyle _activeCellStyle;
        DataGridViewCellStyle _inactiveCellStyle;

        private void UpdateRows(IEnumerable<ICategory> categories, ICategory parent)
        {
            // Read afresh in each recursive call, so a nested walk uses the parameter's value at
            // the time that walk starts.
            bool showAll = _showAllItemsParameter.Value;

            foreach (var category in categories)
            {
                category.Parent = parent;

                // In hide mode a disabled category drops its whole subtree; in show-all mode it is
                // still walked and its rows are greyed.
                if (!category.Enabled && showAll == false) continue;

                if (category.ChildCateogries != null) UpdateRows(category.ChildCateogries, category);

                // categoryStyle equals category.Enabled and is the active flag for both cells in
                // show-all mode.
                bool categoryStyle = false;
                if (category.Enabled) categoryStyle = true;
                else categoryStyle = false;

    
                if (category.Items != null)
                {
                    bool firstRowCategory = false;
                    foreach (var item in category.Items)
                    {
                        item.Parent = category;
                        if (!item.Enabled && showAll == false) continue;

                        string categoryName;
                        // Only the first row shown for a category carries its name, and later rows
                        // get an empty first cell. In show-all mode that first row may belong to a
                        // disabled item.
                        if (firstRowCategory)
                        {
                            categoryName = string.Empty;
                        }
                        else
                        {
                            categoryName = item.CategoryName;
                            firstRowCategory = true;
                        }
                        // In hide mode disabled items were already skipped, so every row built
                        // there uses the active style. In show-all mode, an enabled item in a
                        // disabled category greys both cells, and a disabled item in an enabled
                        // category greys only the item cell.
                        switch(showAll)
                        {
                            case false:
                                if(item.Enabled)
                                    _rowList.Add(CreateRow(new object[] { categoryName, item.Name}, true, true));
                                break;
                            case true:
                                _rowList.Add(CreateRow(new object[] { categoryName, item.Name }, 
                                                categoryStyle, 
                                                categoryStyle && item.Enabled));
                                break;
                        }
                    }
                }
            }
        }

        private DataGridViewRow CreateRow(object[] values, bool isCategoryActive, bool isItemActive)
        {
            // The row and its cells are cloned from the grid's templates so each cell matches its
            // column. SetValues then fills them with the category name and then the item name.
            var row = (DataGridViewRow)this.ResultTableControl.RowTemplate.Clone();

            int columnCount = this.ResultTableControl.Columns.Count;
            var cells = new DataGridViewCell[columnCount];

            for (int i = 0; i < columnCount; i++)
            {
                cells[i] = (DataGridViewCell)this.ResultTableControl.Columns[i].CellTemplate.Clone();
            }

            row.Cells.AddRange(cells);
            row.SetValues(values);
         
            // Only inactive cells get an explicit style; active cells keep the grid's and column's
            // default styling.
            if(!isCategoryActive)
            {
                row.Cells[0].Style = _inactiveCellStyle;
            }

            if(!isItemActive)
            {
                row.Cells[1].Style = _inactiveCellStyle;
            }

            return row;
        }

        /// <summary>
        /// Removes all rows, not just the visible rows.
        /// </summary>
        public void ClearRows()
        {
            if(this.ResultTableControl == null) return;
            // The update flag is not set, so the table stays empty until SignalTableUpdate and a
            // later draw.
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
            // The target is clamped to the existing rows. With 5 rows, first displayed row 2 and
            // delta 4, the target 6 becomes 4; any negative result becomes 0.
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

            if(rowIndex < 0) rowIndex = 0;
            // Clamped as in ScrollTableBy; afterwards the current cell moves to the first cell now
            // displayed.
            if(rowIndex >= rowCount) rowIndex = rowCount - 1;

            this.ResultTableControl.FirstDisplayedScrollingRowIndex = rowIndex;
            this.ResultTableControl.CurrentCell = this.ResultTableControl.FirstDisplayedCell;
        }

        /// <summary>
        /// Selects all results in the table.
        /// </summary>
        public void SelectAllRows()
        {
            if(this.ResultTableControl == null) return;
            // Selects every row, including rows scrolled out of view.
            this.ResultTableControl.SelectAll();
        }
    }
}
