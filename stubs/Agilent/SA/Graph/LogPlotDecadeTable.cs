// Stand-in for the host's log plot decade table: a grid of rows (offset, then trace 1 to 3 levels)
// that shows its DataTable, coloured by the chosen theme.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotDecadeTable : DataGridView {
        public LogPlotDecadeTable() : this("Offset", "Trace 1", "Trace 2", "Trace 3") {
        }

        protected LogPlotDecadeTable(params string[] columns) {
            DataTable = new DataTable();
            foreach (string c in columns)
                DataTable.Columns.Add(c, typeof(object));
            ReadOnly = true;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataSource = DataTable;
            ChangeTheme(ColorThemes.Type.Welcome);
        }

        public DataTable DataTable { get; private set; }

        /// <summary>Dark themes draw light text on black; the others dark text on white.</summary>
        public void ChangeTheme(ColorThemes.Type theme) {
            bool light = theme == ColorThemes.Type.ColorfulOnWhite || theme == ColorThemes.Type.IEEE || theme == ColorThemes.Type.Professional;
            BackgroundColor = DefaultCellStyle.BackColor = light ? Color.White : Color.Black;
            DefaultCellStyle.ForeColor = light ? Color.Black : Color.White;
        }
    }
}
