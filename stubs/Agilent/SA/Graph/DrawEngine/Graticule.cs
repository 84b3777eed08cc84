// Stand-in for the host draw engine's graticule of a graph: its graticule display.
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine {
    public class Graticule : GraticuleDisplay {
        public Graticule(Control owner) : base(owner) {
        }

        /// <summary>How the vertical grid lines are drawn; kept as set.</summary>
        public GridDrawType XLineType { get; set; }
        public YSideAnnotGenerator YSideAnnotGenerator { get; } = new YSideAnnotGenerator();
    }
}
