// Stand-in for the host's TableEditorPanelInfo: the base of a table editor panel, with its navigate (the row, from 1; the row after the last adds one),
// column-entry (the cell of that row) and insert/delete point keys, over the table editor control its args name.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class TableEditorPanelInfo : SoftPanelInfo {
        protected IActiveFunctionSoftKeyInfo m_Navigate;
        protected IActiveFunctionSoftKeyInfo m_SoftkeyOne;
        protected IActiveFunctionSoftKeyInfo m_SoftkeyTwo;
        protected IImmediateActionSoftKeyInfo m_InsertPoint;
        protected IImmediateActionSoftKeyInfo m_DeletePoint;
        private readonly TableEditorControl _table;
        private readonly IBooleanParameter _state;
        private readonly IntParameter _row = new IntParameter("Row", 1, 1, 1);

        /// <summary>args: the editor state, the TableEditorControl, the two column captions, the title (then what the derived panel reads).</summary>
        public TableEditorPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "TableEditor";
            _state = Arg(args, 0) as IBooleanParameter;
            _table = Arg(args, 1) as TableEditorControl;
            string title = Arg(args, 4) as string;
            if (title != null) Title = title;
            m_Navigate = NewActiveKey("Navigate");
            m_SoftkeyOne = NewActiveKey(Arg(args, 2) as string ?? "Frequency");
            m_SoftkeyTwo = NewActiveKey(Arg(args, 3) as string ?? "Amplitude");
            m_Navigate.SelectedDataParameter = _row;
            TableEditorCell one = new TableEditorCell(_table, 0, _row), two = new TableEditorCell(_table, 1, _row);
            one.AfterValueChanged += (s, e) => SelectRow();
            two.AfterValueChanged += (s, e) => SelectRow();
            m_SoftkeyOne.SelectedDataParameter = one;
            m_SoftkeyTwo.SelectedDataParameter = two;
            _row.AfterValueChanged += (s, e) => SelectRow();
            m_InsertPoint = new ImmediateActionSoftKeyInfo();
            m_InsertPoint.SetMultilineLabels("Insert Point Below");
            m_InsertPoint.Click = InsertMidPoint_Clicked;
            Add(m_InsertPoint);
            m_DeletePoint = new ImmediateActionSoftKeyInfo();
            m_DeletePoint.SetMultilineLabels("Delete Point");
            m_DeletePoint.Click = DeletePoint_Clicked;
            Add(m_DeletePoint);
            ActiveFunction = m_Navigate;
        }

        /// <summary>While the panel is shown its editor state is on, so the measurement shows the table.</summary>
        protected override void ConnectEvents() {
            base.ConnectEvents();
            if (_state != null) _state.Value = true;
            SelectRow();
        }

        protected override void DisconnectEvents() {
            if (_state != null) _state.Value = false;
            base.DisconnectEvents();
        }

        /// <summary>Moves the table's selection to the next cell: the next column, or the first column of the next row.</summary>
        public void NextCell() {
            DataGridView grid = _table == null ? null : _table.Grid;
            if (grid == null || grid.RowCount == 0 || grid.ColumnCount == 0) return;
            DataGridViewCell cell = grid.CurrentCell;
            int column = cell == null ? 0 : cell.ColumnIndex + 1;
            int row = cell == null ? 0 : cell.RowIndex;
            if (column >= grid.ColumnCount) {
                column = 0;
                row++;
            }
            if (row < grid.RowCount) grid.CurrentCell = grid[column, row];
            _row.Value = grid.CurrentCell.RowIndex + 1;
        }

        /// <summary>Inserts a point below the selected row in every column: halfway to the next row, or a copy of the last row.</summary>
        protected void InsertMidPoint_Clicked(object sender, EventArgs e) {
            int row = SelectedRow();
            EditColumns(rows => {
                if (rows.Count == 0) return;
                int at = System.Math.Min(System.Math.Max(row, 0), rows.Count - 1);
                object point = rows[at];
                if (at + 1 < rows.Count && IsNumber(point) && IsNumber(rows[at + 1])) {
                    double mid = (Convert.ToDouble(point, CultureInfo.InvariantCulture) + Convert.ToDouble(rows[at + 1], CultureInfo.InvariantCulture)) / 2;
                    point = Convert.ChangeType(mid, point.GetType(), CultureInfo.InvariantCulture);
                }
                rows.Insert(at + 1, point);
            });
        }

        /// <summary>Deletes the selected row from every column.</summary>
        protected void DeletePoint_Clicked(object sender, EventArgs e) {
            int row = SelectedRow();
            EditColumns(rows => {
                if (row >= 0 && row < rows.Count) rows.RemoveAt(row);
            });
        }

        private int SelectedRow() {
            return _row.Value - 1;
        }

        /// <summary>Navigate reaches the row after the last; the table's selection follows the row.</summary>
        private void SelectRow() {
            int rows = 0;
            if (_table != null)
                foreach (IListParameter list in _table.Columns) rows = System.Math.Max(rows, list.Value.Count);
            _row.MaxValue = rows + 1;
            DataGridView grid = _table == null ? null : _table.Grid;
            if (grid != null && _row.Value <= grid.RowCount && grid.ColumnCount > 0) grid.CurrentCell = grid[0, _row.Value - 1];
        }

        /// <summary>Edits the rows of each bound column and writes them back through the parameter, so it raises its change events.</summary>
        private void EditColumns(Action<ArrayList> edit) {
            if (_table == null) return;
            foreach (IListParameter list in _table.Columns) {
                ArrayList rows = new ArrayList(list.Value);
                edit(rows);
                ((Keysight.SA.Data.IDataObject)list).Value = rows;
            }
            _table.RefreshDataGrid();
            SelectRow();
        }

        private static bool IsNumber(object value) {
            return value is double || value is float || value is int || value is long || value is decimal;
        }

        /// <summary>The table editor's own disconnect, for a derived panel that bypasses its own override.</summary>
        protected void BaseDisconnectEvents() {
            base.DisconnectEvents();
        }

        private static object Arg(object[] args, int index) {
            return args != null && index < args.Length ? args[index] : null;
        }

        private IActiveFunctionSoftKeyInfo NewActiveKey(string label) {
            IActiveFunctionSoftKeyInfo key = new ActiveFunctionSoftKeyInfo();
            key.SetMultilineLabels(label);
            Add(key);
            return key;
        }
    }
}
