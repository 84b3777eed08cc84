// Stand-in for the host draw engine's graticule of a graph: its graticule display.
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine {
    public class Graticule : GraticuleDisplay {
        public Graticule(Control owner) : base(owner) {
        }
    }
}
