// Stand-in for the host's PvTNumericResultDisplay: the region table of power vs time (each region's average, peak and limit margins) with the burst width, first error point and power reference, drawn as text lines.
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultDisplay : TextLinesDisplay {
        public Agilent.SA.Application.Controls.FlickerFreeListView RegionPowerTable { get; } = new Agilent.SA.Application.Controls.FlickerFreeListView();

        public double BurstWidthTimeAnnotValue { set { SetLine("Burst Width", value); } }
        public double FirstErrorPointAnnotValue { set { SetLine("First Error Point", value); } }
        public string PowerRefAnnotValue { set { SetLine("Power Ref", value); } }

        /// <summary>One table row a region: name, then its powers and limit margins.</summary>
        public void SetRegionPowerTableValue(PvTNumericResultTableMember[] rows) {
            RegionPowerTable.Items.Clear();
            if (rows == null) return;
            foreach (PvTNumericResultTableMember r in rows) {
                if (!r.EnableState) continue;
                ListViewItem item = new ListViewItem(r.RegionName ?? "");
                foreach (double v in new[] { r.AvgPwrAbs, r.AvgPwrRel, r.MaxPkPwrAbs, r.MaxPkPwrRel, r.MinPkPwrAbs, r.MinPkPwrRel, r.RelToUpperLimit, r.RelToLowerLimit })
                    item.SubItems.Add(v.ToString("0.00", CultureInfo.InvariantCulture));
                RegionPowerTable.Items.Add(item);
                SetLine(r.RegionName ?? "", r.AvgPwrAbs);
            }
        }
    }
}
