// Stand-in for the host's zoomed WiMAX OFDMA spectral flatness metrics display: the absolute and differential
// flatness tables (a row pair for each of the six ranges: the maximum against the upper limit and the minimum against
// the lower), each shown in a grid whose columns carry the tables' column names, with the mean power and IQ offset fields on named lines above them.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatnessResultMetricsZoomed : FieldMetricsDisplay {
        private static readonly string[] Columns = { "ItemKeys", "StartIndex", "StopIndex", "UpperOffsetPowerIndBm", "UpperOffsetPowerIndBc", "UpperOffsetPowerIndex", "UpperOffsetPowerToLimit", "UpperOffsetPowerPassFail", "LowerOffsetPowerIndBm", "LowerOffsetPowerIndBc", "LowerOffsetPowerIndex", "LowerOffsetPowerToLimit", "LowerOffsetPowerPassFail" };

        public Label MeanPowerBand;
        public Label IqOffset;
        public Label IqOffsetTest;
        public DataTable AbsSpecFlatnessDataTable = TableOf("AbsSpecFlatness");
        public DataTable DiffSpecFlatnessDataTable = TableOf("DiffSpecFlatness");
        public DataGridView AbsSpecFlatnessDataGridView = GridOf(Columns);
        public DataGridView DiffSpecFlatnessDataGridView = GridOf(Columns);

        public SpectralFlatnessResultMetricsZoomed() {
            Bind(AbsSpecFlatnessDataGridView, AbsSpecFlatnessDataTable);
            Bind(DiffSpecFlatnessDataGridView, DiffSpecFlatnessDataTable);
            Row("Mean Power / BW", MeanPowerBand);
            Row("IQ Offset", IqOffset, IqOffsetTest);
        }

        public bool AnnotationOn { get; set; }
        public Color MetricsWhiteColor { get; set; } = Color.White;
        public Agilent.SA.Types.Themes Theme { get; set; }

        private static DataTable TableOf(string name) {
            DataTable table = new DataTable(name);
            foreach (string column in Columns)
                table.Columns.Add(column, typeof(object));
            return table;
        }

        // The grid shows its table: each column reads the table column of its name.
        private static void Bind(DataGridView grid, DataTable table) {
            grid.AutoGenerateColumns = false;
            foreach (DataGridViewColumn column in grid.Columns)
                column.DataPropertyName = column.Name;
            grid.DataSource = table;
        }
    }
}
