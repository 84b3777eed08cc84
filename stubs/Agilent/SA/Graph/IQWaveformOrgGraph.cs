// Stand-in for the host's time-domain waveform graph (RF envelope): the plain display with the draw engine's
// designer settings kept, x from StartX to StopX, y from SclYMin to SclYMax, the capture's settings as annotation,
// a trigger level line and the selected marker's readout.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IQWaveformOrgGraph : TimeDomainGraph {
        // Eight traces: the waveform and the limit lines a screen may draw on it.
        public IQWaveformOrgGraph() : base(8, false) {
            XUnit = "s";
            PointsAtX = false;
            // The centre value starts at the centre of the first range.
            YCenter.Value = (YTop + YBottom) / 2;
            MarkerReadOut = new MarkerReadOut();
            SelectMarkerText = new TextDisplay("", "dBm");
            TrigLevelLine = new TextDisplay("Trig", "dBm") { Visible = false };
            YUnitConversion = new YUnitConversion();
            Markers = new IQWaveformMarkerList(base.Markers);
            // The graph's twelve markers, each off until a screen turns it on (the derived graphs add their own).
            if (GetType() == typeof(IQWaveformOrgGraph))
                for (int i = 0; i < 12; i++) base.Markers.Add(new BasicMarker { Label = (i + 1).ToString(), Mode = Agilent.SA.Graph.MarkerMode.Off });
        }

        /// <summary>The number of traces, as the waveform designers give it (a short or an int).</summary>
        /// <summary>The display's coordinate scale (not the draw engine's bar scale).</summary>
        public new CoordScale CScale { get { return ((DisplayBase)this).CScale; } }

        public new int NumOfTraces { get { return (int)((DisplayBase)this).NumOfTraces; } set { ((DisplayBase)this).NumOfTraces = (uint)value; } }

        // Designer settings of the draw engine, kept as given.
        public bool AutoDecimationOn { get; set; }
        public Color AnnXColor { get; set; }
        public Color AnnYColor { get; set; }
        /// <summary>Kept as given, never decoded.</summary>
        public short DataCount { get; set; }
        public Color DrawAltColor { get; set; }
        public Color DrawColor { get; set; }
        public Color DrawSymColor { get; set; }
        public Color GridBackColor { get; set; }
        public Color GridBorderColor { get; set; }
        public Color GridColor { get; set; }
        public Color MkrColor { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        /// <summary>Set when the shown results are stale (kept).</summary>
        public bool DirtyFlag { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }
        public int NumHDisplayLines { get; set; }
        public int SelectedMarker { get; set; }
        public int SelectedTrace { get; set; }
        /// <summary>The selected trace (the first when none is selected yet).</summary>
        public GraphTrace SelectedTraceData { get { return Traces[SelectedTrace < Traces.Count ? SelectedTrace : 0]; } }
        public Font TitleFont { get; set; }
        public Font ValueFont { get; set; }

        /// <summary>The markers, each made on first use.</summary>
        public new IQWaveformMarkerList Markers { get; private set; }

        /// <summary>The number of markers the designer gives the graph (markers are made as they are used).</summary>
        public int MkrsCount { get; set; }

        /// <summary>A marker is drawn while its mode is not off and it stands at a point (a marker the screen has not placed stands nowhere).</summary>
        protected override bool IsMarkerShown(GraphMarker marker) {
            return marker.Mode != MarkerMode.Off && !double.IsNaN(marker.X) && !double.IsNaN(marker.Y);
        }

        public short GridXTicks {
            get { return (short)XDivisions; }
            set { XDivisions = value; }
        }

        public short GridYTicks {
            get { return (short)YDivisions; }
            set { YDivisions = value; }
        }

        public double SclYMin {
            get { return YBottom; }
            set { YBottom = value; }
        }

        public double SclYMax {
            get { return YTop; }
            set { YTop = value; }
        }

        public double StartX {
            get { return XStart; }
            set { XStart = value; RequestRedraw(); }
        }

        public double StopX {
            get { return XStop; }
            set { XStop = value; RequestRedraw(); }
        }

        // The capture's settings shown under the graph.
        public double IFBWText { get; set; }
        /// <summary>The name the IF bandwidth annotation shows before its value.</summary>
        public string IFBWName { get; set; }
        public string IFFilterTypeText { get; set; }
        public string NumOfSamplesText { get; set; }
        public double SampleIntervalText { get; set; }

        public MarkerReadOut MarkerReadOut { get; private set; }
        public TextDisplay SelectMarkerText { get; private set; }
        /// <summary>The trigger level, drawn as a line across the graph while visible.</summary>
        public TextDisplay TrigLevelLine { get; private set; }
        public YUnitConversion YUnitConversion { get; set; }

        public void SafeBeginInvoke(MethodInvoker method) {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, method);
        }

        protected virtual string Annotation() {
            // Until the screen gives the sample interval and count, the spacing and number of the drawn samples.
            double interval = SampleIntervalText != 0 ? SampleIntervalText : Traces[0].StepX;
            string samples = string.IsNullOrEmpty(NumOfSamplesText) ? (Traces[0].Data ?? new double[0]).Length.ToString(CultureInfo.InvariantCulture) : NumOfSamplesText;
            return string.Format(CultureInfo.InvariantCulture, "IF BW {0} Hz  {1}  Samples {2}  {3}/pt",
                IFBWText, IFFilterTypeText, samples, Keysight.SA.Data.UnitFormat.Format(interval, "s"));
        }

        /// <summary>The selected marker's readout line: its number, x, then y.</summary>
        public string MarkerReadoutText {
            get {
                TextDisplay first = MarkerReadOut.FirstLineText, second = MarkerReadOut.SecondLineText;
                // A delta marker (drawn as its reference's Ref marker) reads its difference from the reference in dB.
                int k = SelectedMarker - 1;
                bool delta = k >= 0 && k < Markers.Count && Markers[k].Mode == MarkerMode.Ref;
                string y = Written(second) ? second.FormatedString
                    : delta && !second.UseExternalFormat && second.Unit == "dBm" ? (second.Name ?? "") + second.FormatValue() + " dB" : second.Text;
                return (Written(first) ? "" : (delta ? "\u0394Mkr" : "Mkr") + SelectedMarker + " ") + ReadoutText(first) + "  " + y;
            }
        }

        // A line the screen writes itself is shown as written, its marker number and unit in it.
        private static bool Written(TextDisplay line) {
            return line.UseExternalFormat && !string.IsNullOrEmpty(line.FormatedString);
        }

        // A time in the readout is written with its prefix (us, ms), as the axis writes it.
        private static string ReadoutText(TextDisplay line) {
            if (Written(line))
                return line.FormatedString;
            if (line.UseExternalFormat || line.Unit != "s" || double.IsNaN(line.Value))
                return line.Text;
            return line.Name + Keysight.SA.Data.UnitFormat.Format(line.Value, "s");
        }

        /// <summary>Redraws once the calls queued before it (the markers' values) have run.</summary>
        public new void Refresh(Xsa.Presentation.DrawEngineBase.RefreshType type) {
            RequestRedraw();
        }

        // The readout stands 260 pixels left of the grid's right edge; on a small graph it starts after the title instead,
        // and where it would then run past the graph's right edge it is written smaller, so that it fits.
        private void DrawReadout(Graphics g, Brush b, Rectangle r) {
            string text = MarkerReadoutText;
            float x = r.Right - 260;
            if (TitleVisible && !string.IsNullOrEmpty(Title) && AnnotationOn)
                x = Math.Max(x, r.Left + g.MeasureString(Title, Font).Width + Font.Height);
            float room = ClientSize.Width - x, wide = g.MeasureString(text, Font).Width;
            if (wide <= room || room <= 0) {
                g.DrawString(text, Font, b, x, 2);
                return;
            }
            using (Font small = new Font(Font.FontFamily, Math.Max(5f, Font.Size * room / wide)))
                g.DrawString(text, small, b, x, 2 + (Font.Height - small.Height) / 2);
        }

        protected override void OnPaint(PaintEventArgs e) {
            // The annotation follows the start label on the X labels' line; where the line would run into the stop label,
            // it is written smaller, so that it fits between the two.
            string start = FormatX(XStart), annotation = Annotation(), stop = LowerRightText ?? FormatX(XStop);
            Rectangle area = Graticule.DrawArea;
            float lead = e.Graphics.MeasureString(start, Font).Width + Font.Height;
            float room = area.Width - lead - e.Graphics.MeasureString(stop, Font).Width - Font.Height;
            float wide = e.Graphics.MeasureString(annotation, Font).Width;
            bool fits = wide <= room;
            LowerLeftText = fits ? start + "   " + annotation : start;
            base.OnPaint(e);
            Rectangle r = Graticule.DrawArea;
            if (!fits && room > 0 && AnnotationOn && XLeftText != null && XLeftText.Visible)
                using (Font small = new Font(Font.FontFamily, System.Math.Max(5f, Font.Size * room / wide)))
                using (Brush ab = new SolidBrush(Color.White))
                    e.Graphics.DrawString(annotation, small, ab, r.Left + lead, r.Bottom + 4 + (Font.Height - small.Height) / 2);
            using (Brush b = new SolidBrush(Color.White)) {
                // A screen that hides the Y reference writes each division's value into the graticule's side annotation:
                // right of the left edge, on the division's line, smaller where the margin is narrower than the text.
                for (int i = 0; YRef != null && !YRef.Visible && AnnotationOn && i < Graticule.YDivision && i < Graticule.YSideAnnotation.Length; i++) {
                    TextDisplay side = Graticule.YSideAnnotation[i];
                    if (side == null || !side.UseExternalFormat || string.IsNullOrEmpty(side.FormatedString)) continue;
                    float w = e.Graphics.MeasureString(side.FormatedString, Font).Width;
                    using (Font f = new Font(Font.FontFamily, Math.Max(5f, Font.Size * Math.Min(1, (r.Left - 4) / Math.Max(1, w)))))
                        e.Graphics.DrawString(side.FormatedString, f, b, 2, r.Top + r.Height * i / Graticule.YDivision - f.Height / 2);
                }
                if (TrigLevelLine.Visible && YTop != YBottom) {
                    float y = (float)(r.Top + (YTop - TrigLevelLine.Value) / (YTop - YBottom) * r.Height);
                    using (Pen p = new Pen(Color.LightGreen))
                        e.Graphics.DrawLine(p, r.Left, y, r.Right, y);
                }
                // The selected marker as the screen set it: through this graph's markers or through the display's.
                int k = SelectedMarker - 1;
                if (k >= 0 && ((k < Markers.Count && IsMarkerShown(Markers[k])) || (k < base.Markers.Count && IsMarkerShown(base.Markers[k]))))
                    DrawReadout(e.Graphics, b, r);
                if (DirtyMarker != null && DirtyMarker.Visible)
                    e.Graphics.DrawString(DirtyMarker.Name, Font, b, r.Right - 10, 2);
            }
        }
    }
}
