// Stand-in for the host's CMMB logical channel configuration display: the rows handed in, one a channel, in a scrolling table.
using System.Linq;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CMMBLCHConfig : MetricsDisplayBase {
        private readonly ScrollingListView _table = new ScrollingListView { BackColor = System.Drawing.Color.Black, ForeColor = System.Drawing.Color.White };

        public CMMBLCHConfig() {
            foreach (string column in new[] { "LCH", "Time Slots", "Mod Type", "RS Code Rate", "LDPC Code Rate", "Interleaving", "Scramble" })
                _table.Columns.Add(column, 110);
            Controls.Add(_table);
        }

        public ScrollingListView LCHTable { get { return _table; } }

        public void SetLCHTableValue(CMMBLCHConfigTableMember[] rows) {
            _table.BeginUpdate();
            _table.Items.Clear();
            foreach (CMMBLCHConfigTableMember r in rows ?? new CMMBLCHConfigTableMember[0])
                _table.Items.Add(new System.Windows.Forms.ListViewItem(new[] { r.LCHName, r.Range, r.ModType, r.RSCodeRate, r.LDPCCodeRate, r.Interleaving, r.Scramble }));
            _table.EndUpdate();
        }
    }
}
