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

        /// <summary>The unit the start and stop of the time axis are counted in (a symbol, a second).</summary>
        public string StartStopTimeUnit { get; set; } = "symbol";

        public void Refresh(Agilent.SA.WcdmaPresCommon.RefreshType type) { Invalidate(); }

        /// <summary>The format of the time axis labels.</summary>
        public string TimeFormat { get; set; } = "F2";

        /// <summary>The graph's horizontal draw line, hidden unless a view shows it.</summary>
        public HorizDisplayLine DrawLine { get; } = new HorizDisplayLine("DrawLine");
    }
}
