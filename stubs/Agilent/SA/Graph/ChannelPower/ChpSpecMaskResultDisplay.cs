// Stand-in for the host's channel power result text of the spectrum with mask view: the channel power
// lines and the table of the points that fail the mask.
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpSpecMaskResultDisplay : ChpResultDisplay {
        public ChpSpecMaskResultDisplay() {
            FailedPointTable.View = System.Windows.Forms.View.Details;
            foreach (string heading in new[] { "Frequency (MHz)", "Power Level", "Relative to Mask (dB)" })
                FailedPointTable.Columns.Add(heading, HeadingWidth(heading));
            FailedPointTable.Dock = DockStyle.Bottom;
            Controls.Add(FailedPointTable);
        }

        public FlickerFreeListView FailedPointTable { get; } = new FlickerFreeListView();

        /// <summary>The heading of the power column.</summary>
        public string FailedPointAbsPwr_LabelText {
            get { return FailedPointTable.Columns[1].Text; }
            set { FailedPointTable.Columns[1].Text = value; FailedPointTable.Columns[1].Width = HeadingWidth(value); }
        }

        /// <summary>A column wide enough for its whole heading.</summary>
        private int HeadingWidth(string heading) {
            return TextRenderer.MeasureText(heading ?? string.Empty, FailedPointTable.Font).Width + 16;
        }

        /// <summary>Shows the failed points, one row each.</summary>
        public void SetFailedPointTableValue(FailedPointResultTableMember[] rows) {
            // All rows in one change: the list lays itself out again on each change, which a row at a time makes slow.
            FailedPointTable.Items.Clear();
            FailedPointTable.Items.AddRange(System.Array.ConvertAll(rows, row => new ListViewItem(new[] { row.FailedPointFreq, row.FailedPointPwr, row.FailedPointRelToMask })));
        }
    }
}
