// Stand-in for the host draw engine's graticule of a graph: its graticule display.
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine {
    public class Graticule : GraticuleDisplay {
        public Graticule(Control owner) : base(owner) {
        }

        /// <summary>How the vertical grid lines are drawn; kept as set.</summary>
        public GridDrawType XLineType { get; set; }
        /// <summary>Whether the scale per division is written while the Y axis is linear; kept as set.</summary>
        public bool ShowScalePDivWhenLin { get; set; }
        public YSideAnnotGenerator YSideAnnotGenerator { get; } = new YSideAnnotGenerator();
    }
}
