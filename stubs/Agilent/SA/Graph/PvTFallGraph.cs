// Stand-in for the host's PvTFallGraph: the falling edge graph of power vs time; draws as the draw engine graph does, each point at its time.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTFallGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PvTFallGraph() : base(5) {
            XUnit = "s";
            PointsAtX = true;
        }
    }
}
