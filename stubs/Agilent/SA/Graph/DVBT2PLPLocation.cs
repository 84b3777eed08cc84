// Stand-in for the host's DVB-T2 PLP configuration display: the frame's fields the callers write, laid out by
// FieldMetricsDisplay in named lines, and the PLPs' rows handed in, in a scrolling table that fits the display.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2PLPLocation : FieldMetricsDisplay {
        public Label CarrierMode, FFTSize, GI, Mod_Post, PAPR, PilotPattern;
        public ScrollingListView PLPTable = new ScrollingListView { Width = 450, Height = 200, BackColor = System.Drawing.Color.Black, ForeColor = System.Drawing.Color.White, Dock = DockStyle.None };

        public DVBT2PLPLocation() {
            foreach (string column in new[] { "PLP ID", "Name", "Group ID", "FEC Type", "Mod", "Rotation", "Code Rate", "FEC Blocks" })
                PLPTable.Columns.Add(column, 96);
            Row("FFT Size:", FFTSize);
            Row("Guard Interval:", GI);
            Row("Pilot Pattern:", PilotPattern);
            Row("Carrier Mode:", CarrierMode);
            Row("PAPR:", PAPR);
            Row("L1-Post Mod:", Mod_Post);
        }

        /// <summary>The table fits the room under the fields that the display's result control shows, its columns
        /// scrolling inside it rather than past the display's edge.</summary>
        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
            System.Drawing.Size shown = Parent == null ? ClientSize : new System.Drawing.Size(System.Math.Min(ClientSize.Width, Parent.ClientSize.Width - Left),
                System.Math.Min(ClientSize.Height, Parent.ClientSize.Height - Top));
            PLPTable.Size = new System.Drawing.Size(System.Math.Max(100, shown.Width - PLPTable.Margin.Horizontal - 2),
                System.Math.Max(60, shown.Height - PLPTable.Top - PLPTable.Margin.Vertical - 2));
        }

        protected override void OnParentChanged(System.EventArgs e) {
            base.OnParentChanged(e);
            if (Parent != null) Parent.Resize += (s, a) => PerformLayout();
        }

        public void SetPLPTableValue(DVBT2PLPConfigTableMember[] rows) {
            PLPTable.BeginUpdate();
            PLPTable.Items.Clear();
            foreach (DVBT2PLPConfigTableMember r in rows ?? new DVBT2PLPConfigTableMember[0])
                PLPTable.Items.Add(new ListViewItem(new[] { r.PLPID, r.PLPName, r.PLPGroupID, r.FECType, r.ModType, r.Rotation, r.CodeRate, r.FECBlock }));
            PLPTable.EndUpdate();
        }
    }
}
