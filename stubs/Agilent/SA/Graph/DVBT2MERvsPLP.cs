// Stand-in for the host's DVB-T2 MER by PLP display: the captured frames field on its named line and the PLPs' rows
// handed in, in a scrolling table (its first row, the headings the presentation writes, heads it).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2MERvsPLP : FieldMetricsDisplay {
        public Label TotalCapturedFrames;
        public ScrollingListView MERvsPLPTable = new ScrollingListView { HeaderStyle = ColumnHeaderStyle.None, Width = 640, Height = 200, BackColor = System.Drawing.Color.Black, ForeColor = System.Drawing.Color.White, Dock = DockStyle.None };

        public DVBT2MERvsPLP() {
            foreach (string column in new[] { "PLP ID", "Avg MER", "Peak MER", "Frames" })
                MERvsPLPTable.Columns.Add(column, 120);
            Row("Captured Frames:", TotalCapturedFrames);
        }

        public void SetPLPTableValue(DVBT2MERvsPLPTableMember[] rows) {
            MERvsPLPTable.BeginUpdate();
            MERvsPLPTable.Items.Clear();
            foreach (DVBT2MERvsPLPTableMember r in rows ?? new DVBT2MERvsPLPTableMember[0])
                MERvsPLPTable.Items.Add(new ListViewItem(new[] { r.ID, r.AvgMER, r.PeakMER, r.AvgNum }));
            MERvsPLPTable.EndUpdate();
        }
    }
}
