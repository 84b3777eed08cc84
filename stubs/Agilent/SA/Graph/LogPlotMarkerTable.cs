// Stand-in for the host's log plot marker table: one row a marker (number, type, trace, X, Y, function,
// width, result). The number, type and trace come from its DataTable; the other columns show the text
// their column objects hold (with the delta prefix where asked), the selected marker's number in the
// select colour and each trace number in its trace's colour.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotMarkerTable : DataGridView {
        public const int MarkerRows = 12;

        public class TextColumn {
            private readonly string[] _text = new string[MarkerRows];
            public bool[] ShowPrefix { get; } = new bool[MarkerRows];
            public void SetText(string text, int row) { _text[row] = text; }
            public string GetText(int row) { return (ShowPrefix[row] ? "\u0394" : "") + _text[row]; }
        }

        public class TraceColumn {
            public int[] TraceNum { get; } = new int[MarkerRows];
            public Color[] TextColors { get; } = new Color[MarkerRows];
        }

        public class NumColumn {
            public int SelectNum { get; set; }
            public Color SelectColor { get; set; }
        }

        public class TableData {
            public DataTable MarkerTable { get; } = new DataTable();
        }

        public class ThemeHandler {
            private readonly LogPlotMarkerTable _table;
            internal ThemeHandler(LogPlotMarkerTable table) { _table = table; }
            public void ChangeTheme(ColorThemes.Type theme) {
                bool light = theme == ColorThemes.Type.Professional || theme == ColorThemes.Type.LsoPro;
                _table.BackgroundColor = _table.DefaultCellStyle.BackColor = light ? Color.White : Color.Black;
                _table.DefaultCellStyle.ForeColor = light ? Color.Black : Color.White;
            }
        }

        private readonly TextColumn[] _textColumns;

        public LogPlotMarkerTable() {
            foreach (string c in new[] { "Mkr", "Type", "Trace", "X", "Y", "Function", "Width", "Result" })
                Data.MarkerTable.Columns.Add(c, typeof(object));
            for (int i = 0; i < MarkerRows; i++)
                Data.MarkerTable.Rows.Add(i + 1);
            _textColumns = new[] { null, null, null, MrkXCol, MrkYCol, MrkFuncCol, MrkWidthCol, MrkResCol };
            ColorHandler = new ThemeHandler(this);
            ReadOnly = true;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataSource = Data.MarkerTable;
            ColorHandler.ChangeTheme(ColorThemes.Type.Classic);
        }

        public TableData Data { get; } = new TableData();
        public NumColumn MrkNumCol { get; } = new NumColumn();
        public TraceColumn MrkTraceCol { get; } = new TraceColumn();
        public TextColumn MrkXCol { get; } = new TextColumn();
        public TextColumn MrkYCol { get; } = new TextColumn();
        public TextColumn MrkFuncCol { get; } = new TextColumn();
        public TextColumn MrkWidthCol { get; } = new TextColumn();
        public TextColumn MrkResCol { get; } = new TextColumn();
        public ThemeHandler ColorHandler { get; private set; }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e) {
            int row = e.RowIndex, col = e.ColumnIndex;
            if (row >= 0 && row < MarkerRows && col >= 0 && col < _textColumns.Length) {
                if (_textColumns[col] != null) {
                    e.Value = _textColumns[col].GetText(row);
                    e.FormattingApplied = true;
                } else if (col == 0 && row + 1 == MrkNumCol.SelectNum) {
                    e.CellStyle.ForeColor = MrkNumCol.SelectColor;
                } else if (col == 2 && MrkTraceCol.TraceNum[row] > 0) {
                    e.CellStyle.ForeColor = MrkTraceCol.TextColors[row];
                }
            }
            base.OnCellFormatting(e);
        }
    }
}
