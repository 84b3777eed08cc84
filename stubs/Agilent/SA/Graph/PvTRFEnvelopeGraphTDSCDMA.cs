// Stand-in for the host's TD-SCDMA power vs time graph: the RF envelope, hold and limit mask traces
// against time, twelve markers with their readout, the trigger, burst and ramp lines, and the
// acquisition texts. Designer settings are kept as given.
using System;
using System.Drawing;
using System.Globalization;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraphTDSCDMA : GPSADisplay {
        public const int MarkerCount = 12;
        private int _selectedMarker = 1;

        public PvTRFEnvelopeGraphTDSCDMA() : base(1) {
            Name = "PvTRFEnvelopeGraphTDSCDMA";
            XUnit = "s";
            YUnit = "dBm";
            for (int i = 0; i < MarkerCount; i++)
                Markers.Add(new GraphMarker { Label = (i + 1).ToString(CultureInfo.InvariantCulture), Mode = MarkerMode.Normal });
        }

        public event EventHandler SelectMarkerNumChanged;
        public event EventHandler SelectMarkerXChanged;

        public int NumOfTraces {
            get { return NumTraces; }
            set { NumTraces = value; }
        }

        public double StartX {
            get { return XStart; }
            set { XStart = value; }
        }

        public double StopX {
            get { return XStop; }
            set { XStop = value; }
        }

        /// <summary>The 1-based selected marker; the graph raises SelectMarkerNumChanged when it changes.</summary>
        public int SelectedMarker {
            get { return _selectedMarker; }
            set {
                if (_selectedMarker == value) return;
                _selectedMarker = value;
                SelectMarkerNumChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Moves the selected marker to x, as a drag on the graph does.</summary>
        public void MoveSelectedMarker(double x) {
            GraphMarker marker = Markers[_selectedMarker - 1];
            marker.X = x;
            GraphTrace trace = marker.TraceData;
            if (trace != null && trace.StepX != 0 && trace.Data != null && trace.Data.Length > 0)
                marker.XIndex = System.Math.Max(0, System.Math.Min(trace.Data.Length - 1, (int)System.Math.Round((x - trace.StartX) / trace.StepX)));
            SelectMarkerXChanged?.Invoke(this, EventArgs.Empty);
        }

        public readonly VertDisplayLine TriggerLine = new VertDisplayLine();
        public readonly VertDisplayLine BurstStartLine = new VertDisplayLine();
        public readonly VertDisplayLine BurstStopLine = new VertDisplayLine();
        public readonly VertDisplayLine RampUpStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampUpStopLine = new VertDisplayLine();
        public readonly VertDisplayLine RampDownStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampDownStopLine = new VertDisplayLine();

        public MarkerReadOut MarkerReadOut { get; } = new MarkerReadOut();
        public CDraw CDraw { get; } = new CDraw();
        public YUnitConversion YUnitConversion { get; } = new YUnitConversion();

        public double IFBWText { get; set; }
        public string IFFilterTypeText { get; set; }
        public double NumOfSamplesText { get; set; }
        public double TimePerSampleText { get; set; }

        protected override bool IsMarkerShown(GraphMarker marker) {
            return marker.Mode != MarkerMode.Off;
        }

        public void RefreshDisplay(RefreshType type) {
            Refresh(type);
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            Rectangle r = Graticule.DrawArea;
            if (XStop == XStart || r.Width < 1) return;
            foreach (VertDisplayLine line in new[] { TriggerLine, BurstStartLine, BurstStopLine, RampUpStartLine, RampUpStopLine, RampDownStartLine, RampDownStopLine }) {
                if (!line.Visible) continue;
                float x = r.Left + (float)((line.Value - XStart) / (XStop - XStart) * r.Width);
                using (Pen p = new Pen(line.LineColor))
                    e.Graphics.DrawLine(p, x, r.Top, x, r.Bottom);
            }
            if (Markers.Exists(m => m.Mode != MarkerMode.Off)) {
                string text = MarkerReadOut.FirstLineText.Value.ToString("G4", CultureInfo.InvariantCulture) + " s  "
                    + (MarkerReadOut.SecondLineText.FormatedString ?? string.Empty);
                using (Brush b = new SolidBrush(Color.White))
                    e.Graphics.DrawString(text, Font, b, r.Right - 200, r.Top + 2);
            }
        }

        // Designer settings of the draw engine, kept as given.
        public Color AnnXColor { get; set; }
        public Color AnnYColor { get; set; }
        public bool DirtyFlag { get; set; }
        public Color DrawAltColor { get; set; }
        public Color DrawColor { get; set; }
        public Color DrawSymColor { get; set; }
        public Color GridBackColor { get; set; }
        public Color GridBorderColor { get; set; }
        public Color GridColor { get; set; }
        public Color MkrColor { get; set; }
        public int MkrsCount { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }
        public int NumHDisplayLines { get; set; }
        public int SelectedTrace { get; set; }
        public Font TitleFont { get; set; }
        public Font ValueFont { get; set; }
        public double YRefLevelBottom { get; set; }
        public double YRefLevelTop { get; set; }
    }
}
