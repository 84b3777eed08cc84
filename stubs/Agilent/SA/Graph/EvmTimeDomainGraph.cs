// Stand-in for the host's EVM time domain graph: an error trace against symbol, drawn as lines and points
// across StartTime..StopTime; the X axis reads symbols (or chips) as numbers, in the unit StartStopTimeUnit names
// where one is set, and the Y reference reads the unit of its type (%, dB, degrees, Hz).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmTimeDomainGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public EvmTimeDomainGraph() : base(2) {
            Name = "EvmTimeDomainGraph";
            XUnit = "";
        }

        public double StartTime { get { return StartX; } set { StartX = value; } }
        public double StopTime { get { return StopX; } set { StopX = value; } }

        /// <summary>The unit the start and stop of the time axis are counted in (a symbol, a second), none unless set.</summary>
        public string StartStopTimeUnit { get; set; } = "";

        public void Refresh(Agilent.SA.WcdmaPresCommon.RefreshType type) { Invalidate(); }

        /// <summary>The format of the time axis labels.</summary>
        public string TimeFormat { get; set; } = "F2";

        /// <summary>The graph's horizontal draw line, hidden unless a view shows it.</summary>
        public HorizDisplayLine DrawLine { get; } = new HorizDisplayLine("DrawLine");

        /// <summary>The text of a Y unit type: percent, decibels, degrees, hertz, dBm; empty for a linear or unknown one.</summary>
        public static string UnitText(Agilent.SA.Types.YUnitType type) {
            string name = type.ToString().ToLowerInvariant();
            if (name.Contains("percent") || name.Contains("pct") || name.Contains("polar") || name.Contains("vectorratio"))
                return "%";
            if (name.Contains("deg") || name.Contains("phase") || name.Contains("angle"))
                return "deg";
            if (name.Contains("hz") || name.Contains("hertz") || name.Contains("freq"))
                return "Hz";
            if (name.StartsWith("dbm"))
                return "dBm";
            if (name.Contains("db") || name.Contains("log") || name.Contains("decibel"))
                return "dB";
            return "";
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            YUnit = UnitText(YRef.UnitType);
            string unit = string.IsNullOrEmpty(StartStopTimeUnit) ? "" : " " + StartStopTimeUnit;
            LowerLeftText = XStart.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + unit;
            LowerRightText = XStop.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + unit;
            base.OnPaint(e);
        }
    }
}
