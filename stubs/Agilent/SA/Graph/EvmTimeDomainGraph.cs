// Stand-in for the host's EVM time domain graph: an error trace against symbol, drawn as lines and points
// across StartTime..StopTime.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmTimeDomainGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public EvmTimeDomainGraph() : base(2) {
            Name = "EvmTimeDomainGraph";
        }

        public double StartTime { get { return StartX; } set { StartX = value; } }
        public double StopTime { get { return StopX; } set { StopX = value; } }

        public void Refresh(Agilent.SA.WcdmaPresCommon.RefreshType type) { Invalidate(); }
    }
}
