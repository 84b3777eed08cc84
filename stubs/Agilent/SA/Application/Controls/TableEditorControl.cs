// Stand-in for the host's table editor result: a grid showing the bound list parameters as columns, shown while its state parameter is on.
using System;
using System.Collections;
using System.Collections.Generic;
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

        /// <summary>Raised when the row being edited changes; EditParameter holds its values, one a column (null when no row is).</summary>
        public event EventHandler EditValueChanged;
        public List<INumericParameter> EditParameter { get; private set; }

        private void OnCurrentCellChanged(object sender, EventArgs e) {
            DataGridViewRow row = _grid.CurrentRow;
            if (row == null) {
                EditParameter = null;
            } else {
                EditParameter = new List<INumericParameter>();
                foreach (DataGridViewCell cell in row.Cells) {
                    double v;
                    double.TryParse(Convert.ToString(cell.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
                    EditParameter.Add(new DoubleParameter { Value = v });
                }
            }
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
                Keysight.SA.Data.IDataObject d = l as Keysight.SA.Data.IDataObject;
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
