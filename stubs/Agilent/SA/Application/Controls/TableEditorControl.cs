// Stand-in for the host's table editor result: a grid showing the bound list parameters as columns, shown while its state parameter is on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class TableEditorControl : ResultControl {
        protected bool m_useHzAccuracy = true;
        private readonly IMeasurement _measurement;
        private readonly DataGridView _grid = new DataGridView();
        private readonly List<IListParameter> _columns = new List<IListParameter>();
        private IBooleanParameter _state;

        public TableEditorControl(IMeasurement meas) {
            _measurement = meas;
            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.RowHeadersVisible = false;
            _grid.Name = "TableEditorGrid";
            Controls.Add(_grid);
            _grid.BringToFront();
            NumberOfColumns = 2;
            _grid.CurrentCellChanged += OnCurrentCellChanged;
        }

        /// <summary>Raised when the row being edited changes or one of its values is edited.</summary>
        public event EventHandler EditValueChanged;

        private readonly List<INumericParameter> _edit = new List<INumericParameter>();
        private bool _loading;

        /// <summary>The values of the selected row, one a column: each reads its cell, and a value set writes the cell.</summary>
        public List<INumericParameter> EditParameter {
            get {
                while (_edit.Count < System.Math.Max(2, NumberOfColumns)) {
                    int column = _edit.Count;
                    DoubleParameter p = new DoubleParameter { Value = 0.0 };
                    p.AfterValueChanged += (s, e) => {
                        if (_loading || column >= _columns.Count) return;
                        new Agilent.SA.Application.TableEditorCell(this, column, _row).Value = p.Value;
                        EditParameter_ValueChanged(this, EventArgs.Empty);
                    };
                    _edit.Add(p);
                }
                return _edit;
            }
        }

        // Loads the selected row's values into the edit parameters.
        private void LoadEditParameter() {
            _loading = true;
            List<INumericParameter> edit = EditParameter;
            for (int c = 0; c < edit.Count; c++) {
                object v = c < _columns.Count && _row.Value - 1 < _columns[c].Value.Count ? _columns[c].Value[_row.Value - 1] : null;
                double d;
                if (v != null && double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    ((DoubleParameter)edit[c]).Value = d;
            }
            _loading = false;
        }

        private void OnCurrentCellChanged(object sender, EventArgs e) {
            LoadEditParameter();
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private readonly IntParameter _row = new IntParameter("Row", 1, 1, 1);
        private int _column = -1;

        /// <summary>Raised when the selected cell moves.</summary>
        public event EventHandler SelectedCellChanged;
        /// <summary>The soft panel container whose active function edits the selected cell.</summary>
        public Agilent.SA.AppCommon.SoftPanelContainer SoftPanelContainer { get; set; }
        /// <summary>The row last edited under each editor title.</summary>
        public Dictionary<string, int> LastRow { get; } = new Dictionary<string, int>();

        private int RowCount {
            get {
                int rows = 0;
                foreach (IListParameter l in _columns) rows = System.Math.Max(rows, l.Value.Count);
                return rows;
            }
        }

        /// <summary>X the column (-1: the rows are navigated), Y the row from 0 (the row after the last adds one);
        /// the column's cell becomes the active function.</summary>
        public Point SelectedCell {
            get { return new Point(_column, _row.Value - 1); }
            set {
                _row.MaxValue = RowCount + 1;
                _row.Value = System.Math.Max(1, System.Math.Min(RowCount + 1, value.Y + 1));
                _column = System.Math.Max(-1, System.Math.Min(NumberOfColumns - 1, value.X));
                if (_row.Value <= _grid.RowCount && _grid.ColumnCount > 0)
                    _grid.CurrentCell = _grid[System.Math.Max(0, System.Math.Min(_grid.ColumnCount - 1, _column)), _row.Value - 1];
                if (SoftPanelContainer != null)
                    SoftPanelContainer.ActiveFunction.SelectedObject = _column < 0 ? null : new Agilent.SA.Application.TableEditorCell(this, _column, _row);
                LoadEditParameter();
                SelectedCellChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedColumn {
            get { return _column; }
            set { SelectedCell = new Point(value, SelectedCell.Y); }
        }

        /// <summary>Inserts a point below the selected row in every column (halfway to the next row, or a copy of the last) and selects it.</summary>
        public void InsertPoint() {
            int at = _row.Value - 1;
            foreach (IListParameter list in _columns) {
                ArrayList rows = new ArrayList(list.Value);
                if (rows.Count == 0) continue;
                int i = System.Math.Min(System.Math.Max(at, 0), rows.Count - 1);
                object point = rows[i];
                if (i + 1 < rows.Count && point is double && rows[i + 1] is double)
                    point = ((double)point + (double)rows[i + 1]) / 2;
                rows.Insert(i + 1, point);
                ((Keysight.SA.Data.IDataObject)list).Value = rows;
            }
            RefreshDataGrid();
            SelectedCell = new Point(_column, at + 1);
        }

        /// <summary>Deletes the selected row from every column.</summary>
        public void DeletePoint() {
            int at = _row.Value - 1;
            foreach (IListParameter list in _columns) {
                ArrayList rows = new ArrayList(list.Value);
                if (at >= 0 && at < rows.Count) rows.RemoveAt(at);
                ((Keysight.SA.Data.IDataObject)list).Value = rows;
            }
            RefreshDataGrid();
            SelectedCell = SelectedCell;
        }

        /// <summary>Ends the edit of the selected cell (its value is written as it is entered): the grid shows it and EditValueChanged tells the listeners.</summary>
        public void EditParameter_ValueChanged(object sender, EventArgs e) {
            RefreshDataGrid();
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public int NumberOfColumns { get; set; }
        public bool AllowDuplicateEntries { get; set; }

        public DataGridView Grid {
            get { return _grid; }
        }

        /// <summary>The bound list parameters, one a column.</summary>
        public IList<IListParameter> Columns {
            get { return _columns.AsReadOnly(); }
        }

        /// <summary>True while a row is being inserted.</summary>
        public bool Inserting { get; set; }

        /// <summary>The stop frequency, span and relative-to-centre flag a midpoint insert works from.</summary>
        public void BindFreqsForInsertMidPoint(IFrequencyParameter stop, IFrequencyParameter span, IBooleanParameter relativeToCenter) {
            _stop = stop;
            _span = span;
            _relativeToCenter = relativeToCenter;
        }

        private IFrequencyParameter _stop, _span;
        private IBooleanParameter _relativeToCenter;

        /// <summary>The parameter that tells whether the editor is open.</summary>
        public void BindStateSource(IBooleanParameter state) {
            _state = state;
        }

        public void BindDataSource(params IListParameter[] lists) {
            _columns.Clear();
            foreach (IListParameter l in lists)
                if (l != null)
                    _columns.Add(l);
            RefreshDataGrid();
        }

        public void UnbindDataSource(params IListParameter[] lists) {
            foreach (IListParameter l in lists)
                _columns.Remove(l);
            RefreshDataGrid();
        }

        /// <summary>Binds the x/y lists while the state is on, unbinds them when it is off.</summary>
        public void TableEditorStateChanged(IListParameter x, IListParameter y, IBooleanParameter state) {
            if (state != null)
                _state = state;
            if (_state != null && _state.Value)
                BindDataSource(x, y);
            else
                UnbindDataSource(x, y);
        }

        /// <summary>Reloads the grid: one column a bound list, one row an entry.</summary>
        public void RefreshDataGrid() {
            if (InvokeRequired) {
                BeginInvoke((MethodInvoker)RefreshDataGrid);
                return;
            }
            _grid.Columns.Clear();
            List<List<string>> cols = new List<List<string>>();
            foreach (IListParameter l in _columns) {
                Keysight.SA.Data.IDataObject d = l;
                _grid.Columns.Add("c" + cols.Count, d != null ? d.Name : "Column " + (cols.Count + 1));
                List<string> cells = new List<string>();
                IEnumerable values = (d != null ? d.Value : l) as IEnumerable;
                if (values != null && !(values is string))
                    foreach (object v in values)
                        cells.Add(Convert.ToString(v, CultureInfo.InvariantCulture));
                cols.Add(cells);
            }
            int rows = 0;
            foreach (List<string> c in cols)
                rows = System.Math.Max(rows, c.Count);
            for (int r = 0; r < rows; r++) {
                object[] row = new object[cols.Count];
                for (int c = 0; c < cols.Count; c++)
                    row[c] = r < cols[c].Count ? cols[c][r] : string.Empty;
                _grid.Rows.Add(row);
            }
        }
    }
}
