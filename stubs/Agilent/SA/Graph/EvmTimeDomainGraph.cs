// Stand-in for the host's EVM time domain graph: an error trace against symbol, drawn as lines and points
// across StartTime..StopTime, its X labels counted in StartStopTimeUnit and its Y reference in the unit of YRef's
// UnitType (%, dB, deg) where a view sets one; auto Y scaling (YBitmapAutoScale) fits CScale to the trace on a refresh.
using System.Globalization;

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

        /// <summary>Redraws; under auto Y scaling, CScale first takes the trace's range (a tenth of it spare above and below).</summary>
        public new void Refresh(Agilent.SA.Graph.DrawEngine.RefreshType type) {
            double[] data = Traces[0].Data;
            if (Agilent.SA.Graph.DrawEngine.YAxisType.YBitmapAutoScale.Equals(CScale.YStyle) && data != null && data.Length > 0) {
                double low = double.MaxValue, high = double.MinValue;
                foreach (double v in data) {
                    if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                    low = System.Math.Min(low, v);
                    high = System.Math.Max(high, v);
                }
                if (low <= high) {
                    double spare = System.Math.Max((high - low) / 10, 1e-3);
                    CScale.YMax = high + spare;
                    CScale.YMin = low - spare;
                }
            }
            base.Refresh(type);
        }

        /// <summary>The format of the time axis labels.</summary>
        public string TimeFormat { get; set; } = "F2";

        /// <summary>The graph's horizontal draw line, hidden unless a view shows it.</summary>
        public HorizDisplayLine DrawLine { get; } = new HorizDisplayLine("DrawLine");

        private string _left, _right;

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            Agilent.SA.Types.YUnitType unit = YRef == null ? Agilent.SA.Types.YUnitType.Abs : YRef.UnitType;
            if (unit != Agilent.SA.Types.YUnitType.Abs)
                YUnit = unit == Agilent.SA.Types.YUnitType.Percent ? "%" : unit == Agilent.SA.Types.YUnitType.deg ? "deg"
                    : unit == Agilent.SA.Types.YUnitType.dB ? "dB" : unit.ToString();
            // The X ends in the time unit, unless a view writes its own.
            if (!string.IsNullOrEmpty(StartStopTimeUnit)) {
                if (LowerLeftText == null || LowerLeftText == _left)
                    LowerLeftText = _left = StartTime.ToString("0.##", CultureInfo.InvariantCulture) + " " + StartStopTimeUnit;
                if (LowerRightText == null || LowerRightText == _right)
                    LowerRightText = _right = StopTime.ToString("0.##", CultureInfo.InvariantCulture) + " " + StartStopTimeUnit;
            }
            base.OnPaint(e);
        }
    }
}
