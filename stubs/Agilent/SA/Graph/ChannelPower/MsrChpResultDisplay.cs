// Stand-in for the host's channel power result text of the multi-carrier screens: the channel power
// text and, when the power of each carrier is shown, a table with a row a carrier.
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class MsrChpResultDisplay : ChpResultDisplay {
        public MsrChpResultDisplay() {
            ChpFormat = new DataGridView { Dock = DockStyle.Bottom, Height = 80, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, Visible = false };
            foreach (string c in new[] { "", "", "Carrier", "Power / Integ BW" })
                ChpFormat.Columns.Add(c, c);
            Controls.Add(ChpFormat);
        }

        /// <summary>The table of the carriers' powers (its columns: two blank, the carrier, the power over its integration bandwidth).</summary>
        public DataGridView ChpFormat { get; private set; }

        /// <summary>Whether the table of each carrier's power is shown.</summary>
        public bool DisplayPowerPerCarrier { get { return ChpFormat.Visible; } set { ChpFormat.Visible = value; } }
    }
}
