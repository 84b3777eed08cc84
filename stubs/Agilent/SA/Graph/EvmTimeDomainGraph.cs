// Stand-in for the host's EVM time domain graph: an error trace against symbol, drawn as lines and points
// across StartTime..StopTime; the X axis counts the trace's points (symbols or chips, no unit) and the Y axis reads
// in the unit of its reference (YRef.UnitType: %, deg, dB, ...) unless the graph is given a Y unit of its own.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmTimeDomainGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public EvmTimeDomainGraph() : base(2) {
            Name = "EvmTimeDomainGraph";
            XUnit = "";
            YUnit = null;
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

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            if (YUnit != null) {
                base.OnPaint(e);
                return;
            }
            YUnit = UnitOf(YRef == null ? Agilent.SA.Types.YUnitType.Abs : YRef.UnitType);
            try { base.OnPaint(e); } finally { YUnit = null; }
        }

        /// <summary>The text of a Y unit: percent, degrees, dB, dBm, Hz, or none for a linear or unitless scale.</summary>
        private static string UnitOf(Agilent.SA.Types.YUnitType unit) {
            string name = unit.ToString().ToLowerInvariant();
            if (name.Contains("percent") || name.Contains("pct") || name.Contains("evm")) return "%";
            if (name.Contains("deg") || name.Contains("phase")) return "deg";
            if (name.Contains("dbm")) return "dBm";
            if (name.Contains("db") || name.Contains("decibel")) return "dB";
            if (name.Contains("hz") || name.Contains("hertz")) return "Hz";
            return "";
        }
    }
}
