// Stand-in for the cell a table editor's column key edits: the entry of one bound list at the editor's current row, kept within the list's element limits.
using System;
using System.Collections;
using System.Globalization;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class TableEditorCell : IParameter {
        private readonly TableEditorControl _table;
        private readonly int _column;
        private readonly IIntParameter _row;

        /// <summary>The cell of the table's column (from 0) at the row the row parameter holds (from 1).</summary>
        public TableEditorCell(TableEditorControl table, int column, IIntParameter row) {
            _table = table;
            _column = column;
            _row = row;
        }

        public string Name { get { return List == null ? "Cell" : List.Name; } }
        public string DisplayName { get { return List == null ? Name : List.DisplayName; } set { } }
        public string Key { get; set; }
        public string DisabledErrorMessage { get; set; }
        public string FormatString { get; set; }
        public Agilent.SA.Serialize.SaveRecallTypeValue SaveRecallType { get; set; }
        public Agilent.SA.InstInterfaces.IParameterArray ParameterArray { get; set; }
        public bool Enabled { get { return List != null; } set { } }

        public event EventHandler DataTouched;
        public event EventHandler BeforeValueChanged;
        public event EventHandler AfterValueChanged;
        public event EventHandler FormattedValueChanged { add { } remove { } }
        public event EventHandler EnabledChanged;

        private IListParameter List {
            get { return _table != null && _column < _table.Columns.Count ? _table.Columns[_column] : null; }
        }

        private int Row { get { return _row.Value - 1; } }

        /// <summary>The entry at the current row; null on the new row after the last.</summary>
        public object Value {
            get {
                IListParameter list = List;
                return list != null && Row < list.Value.Count ? list.Value[Row] : null;
            }
            set {
                IListParameter list = List;
                if (list == null) throw new InvalidOperationException("The table has no column " + (_column + 1) + ".");
                object entry = Coerce(list, value);
                DataTouched?.Invoke(this, EventArgs.Empty);
                BeforeValueChanged?.Invoke(this, EventArgs.Empty);
                // A value on the new row adds a row to every column, the others repeating their last entry.
                foreach (IListParameter column in _table.Columns) {
                    ArrayList rows = new ArrayList(column.Value);
                    while (rows.Count <= Row) rows.Add(rows.Count > 0 ? rows[rows.Count - 1] : Coerce(column, 0.0));
                    if (column == list) rows[Row] = entry;
                    ((IDataObject)column).Value = rows;
                }
                _table.RefreshDataGrid();
                AfterValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The entry as the column's element shows it, with its unit.</summary>
        public string FormattedValue {
            get {
                object v = Value;
                IParameter element = List == null ? null : List.ElementType;
                if (v == null) return "";
                if (element == null) return Convert.ToString(v, CultureInfo.InvariantCulture);
                element.Value = v;
                return element.FormattedValue;
            }
        }

        // The value within the element's limits, as the list's item type.
        private static object Coerce(IListParameter list, object value) {
            IParameter element = list.ElementType;
            if (element != null) {
                element.Value = value;
                value = element.Value;
            }
            Type type = list.Value.ItemType;
            return type == typeof(object) || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override string ToString() { return FormattedValue; }
    }
}
