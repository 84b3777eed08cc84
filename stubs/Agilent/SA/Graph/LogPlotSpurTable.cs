// Stand-in for the host's log plot spur table: a grid of rows (spur number, offset, power, jitter)
// that shows its DataTable, coloured by the chosen theme.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotSpurTable : LogPlotDecadeTable {
        public LogPlotSpurTable() : base("Spur", "Offset", "Power", "Jitter") {
        }
    }
}
