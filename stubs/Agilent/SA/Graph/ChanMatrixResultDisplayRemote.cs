// Stand-in for the host's MIMO channel matrix display: a cell for each stream and channel (and second segment), with stream, channel and segment labels.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ChanMatrixResultDisplayRemote : CellGridDisplay {
        public const float FONT_SIZE = 10F;

        public Label[] StreamXLabel { get; }
        public Label[] ChannelXLabel { get; }
        public Label[] SegmentXLabel { get; }

        public ChanMatrixResultDisplayRemote(int streams, int channels, bool isWin2)
            : base(Names("Stream ", streams), channels, true) {
            StreamXLabel = ChanColLabel;
            // Each channel's heading stands over its column of cells.
            ChannelXLabel = ColumnHeadings;
            for (int i = 0; i < channels; i++)
                ChannelXLabel[i].Text = "Channel " + (i + 1);
            SegmentXLabel = new[] { NewLabel("Segment 1"), NewLabel("Segment 2") };
            FlowLayoutPanel header = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 20, BackColor = BackColor };
            header.Controls.AddRange(SegmentXLabel);
            Controls.Add(header);
        }

        private static string[] Names(string prefix, int count) {
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
                names[i] = prefix + (i + 1);
            return names;
        }

        public Label this[int stream, int channel] { get { return Cell(stream, channel); } }
    }
}
