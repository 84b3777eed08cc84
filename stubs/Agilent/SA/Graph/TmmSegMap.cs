// Stand-in for the host's ISDB-T segment map: the title and the two rows of segments (Frame, Frame_Bottom), each painted in its picture box.
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph.ISDBTUtilities;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class TmmSegMap : MetricsDisplayBase {
        public Label SymbolTitle = new Label { Dock = DockStyle.Top, Text = "Segment Map", ForeColor = Color.White };
        public PictureBox PictureInvis = new PictureBox { Dock = DockStyle.Top, Height = 40 };
        public PictureBox PictureInvis_Bottom = new PictureBox { Dock = DockStyle.Top, Height = 40 };

        public TmmSegMap() {
            PictureInvis.Paint += (s, e) => Frame?.Draw(e.Graphics, PictureInvis.ClientRectangle);
            PictureInvis_Bottom.Paint += (s, e) => Frame_Bottom?.Draw(e.Graphics, PictureInvis_Bottom.ClientRectangle);
            Controls.Add(PictureInvis_Bottom);
            Controls.Add(PictureInvis);
            Controls.Add(SymbolTitle);
        }

        public Frame Frame { get; set; }
        public Frame Frame_Bottom { get; set; }
        public int WidthDiv { get; set; }
        public float CellWidth { get; set; }

        public override void Refresh() {
            base.Refresh();
            PictureInvis.Invalidate();
            PictureInvis_Bottom.Invalidate();
        }
    }
}
