// Stand-in for the host's EVM time domain graph: an error trace against symbol, drawn as lines and points
// across StartTime..StopTime; the X axis reads symbols (or chips) as numbers, in the unit StartStopTimeUnit names
// where one is set, and the Y reference reads the unit of its type (%, dB, degrees, Hz); auto Y scaling
// (YBitmapAutoScale) fits CScale to the trace on a refresh.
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

        /// <summary>A customer marker's readout (its handler writes the lines, formatted outside) is drawn as written, right-aligned
        /// at the top of the grid, while a marker is on; any other readout as the base graph draws it.</summary>
        protected override void UpdateMarkerText(System.Drawing.Graphics g) {
            MarkerReadOut readout = ((DisplayBase)this).MarkerReadOut;
            bool on = false;
            foreach (GraphMarker m in Markers)
                on |= m.Mode != MarkerMode.Off;
            if (!((DisplayBase)this).IsCustomerMarker || !readout.FirstLineText.UseExternalFormat) {
                base.UpdateMarkerText(g);
                return;
            }
            if (!on || !readout.Visible || !AnnotationOn)
                return;
            System.Drawing.Rectangle r = Graticule.DrawArea;
            float y = r.Top + 2;
            foreach (TextDisplay line in new[] { readout.FirstLineText, readout.SecondLineText, readout.ThirdLineText }) {
                if (!line.UseExternalFormat || string.IsNullOrEmpty(line.FormatedString))
                    continue;
                g.DrawString(line.FormatedString, Font, System.Drawing.Brushes.White, r.Right - 4 - g.MeasureString(line.FormatedString, Font).Width, y);
                y += Font.Height;
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            YUnit = UnitText(YRef.UnitType);
            LowerLeftText = XEndText(false);
            LowerRightText = XEndText(true);
            base.OnPaint(e);
        }

        /// <summary>The text under the X axis' start or stop.</summary>
        protected virtual string XEndText(bool stop) {
            string unit = string.IsNullOrEmpty(StartStopTimeUnit) ? "" : " " + StartStopTimeUnit;
            return (stop ? XStop : XStart).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + unit;
        }
    }
}
