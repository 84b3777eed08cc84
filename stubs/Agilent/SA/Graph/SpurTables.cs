// Part of the spurious emission tables' stand-ins: the plain grid each shows, and its filling.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    internal static class SpurTables {
        /// <summary>A read-only grid with the given column headers, docked in the display.</summary>
        public static DataGridView Create(Control owner, params string[] headers) {
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            foreach (string h in headers) grid.Columns.Add(h, h);
            owner.Controls.Add(grid);
            return grid;
        }

        /// <summary>The rows given, the one at selected (from 0) selected.</summary>
        public static void Fill(DataGridView grid, object[][] rows, int selected) {
            grid.Rows.Clear();
            foreach (object[] row in rows) grid.Rows.Add(row);
            grid.ClearSelection();
            if (selected >= 0 && selected < grid.Rows.Count) grid.Rows[selected].Selected = true;
        }
    }
}
