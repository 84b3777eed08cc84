// Stand-in for the host's power step result tables: the rows are handed in as a whole and shown in a list
// (one row a slot or preamble, a column a field); a row whose first field is empty is not shown.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconResultTableDisplay : TextLinesDisplay {
        private readonly ListView _table = new ListView { View = System.Windows.Forms.View.Details, Dock = DockStyle.Fill, FullRowSelect = true,
            BackColor = Color.Black, ForeColor = Color.White, Name = "Table" };

        protected PconResultTableDisplay(params string[] columns) {
            foreach (string column in columns) _table.Columns.Add(column, 110);
            Controls.Add(_table);
        }

        /// <summary>The list the rows are shown in.</summary>
        protected ListView Table { get { return _table; } }

        /// <summary>The number of slots the table is sized for (kept).</summary>
        public int NumberOfSlots { get; set; }

        protected void SetRows(IEnumerable<string[]> rows) {
            _table.BeginUpdate();
            _table.Items.Clear();
            foreach (string[] row in rows)
                if (!string.IsNullOrEmpty(row[0])) _table.Items.Add(new ListViewItem(row));
            _table.EndUpdate();
        }
    }
}
