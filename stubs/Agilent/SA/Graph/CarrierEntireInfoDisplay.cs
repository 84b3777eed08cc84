// Stand-in for the host's multi-carrier information display: the carrier table above two small
// name/value grids (RF bandwidth and sub-blocks).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    public class CarrierEntireInfoDisplay : UserControl {
        public CarrierEntireInfoDisplay() {
            RfbwDataGridView = NameValueGrid();
            SubBlockDataGridView = NameValueGrid();
            CarrierInfoTable = new CarrierInfoTable { Dock = DockStyle.Fill };
            Controls.Add(CarrierInfoTable);
            Controls.Add(SubBlockDataGridView);
            Controls.Add(RfbwDataGridView);
        }

        public CarrierInfoTable CarrierInfoTable { get; private set; }
        public DataGridView RfbwDataGridView { get; private set; }
        public DataGridView SubBlockDataGridView { get; private set; }

        private static DataGridView NameValueGrid() {
            var grid = new DataGridView { Dock = DockStyle.Top, Height = 70, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false };
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Value", "Value");
            return grid;
        }
    }
}
