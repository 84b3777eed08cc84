// Stand-in for the host's PvTRiseGraph: the rising edge graph of power vs time; draws as the draw engine graph does, each point at its time.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRiseGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PvTRiseGraph() : base(5) {
            XUnit = "s";
            PointsAtX = true;
        }
    }
}
