// Stand-in for the host's marker result display: the result of the marker being shown and whether its
// trace is in the frequency domain; its first line holds the marker's x, and Update writes both
// lines' units (s, and the y unit of the conversion it is given). Its first line (the strip chart's and the
// disturbance analyzer's) shows the selected marker's time, written by the time-domain graph at each paint
// (ShowMarkerX).
namespace Agilent.SA.Spectrum {
    public class ResultDisplay {
        private readonly MarkerXLine _firstLine;

        public ResultDisplay() {
            _firstLine = new MarkerXLine(this);
        }

        public bool IsFreqDomain { get; set; } = true;
        public MarkerResult Result { get; private set; } = new MarkerResult();
        public Agilent.SA.Graph.TextDisplay FirstLine { get { return _firstLine; } }
        public Agilent.SA.Graph.YUnitConversion YUnitConvert { get; set; }
        public Agilent.SA.Graph.XUnitType XUnit { get; set; }
        public bool IsDelta { get; set; }

        public void Update(bool annotationOn) {
            FirstLine.Visible = Result.Visible = annotationOn;
            FirstLine.Unit = "s";
            if (YUnitConvert != null)
                Result.Unit = IsDelta || _firstLine.Delta ? "dB" : YUnitConvert.CurrentUnit.ToString();
        }

        /// <summary>When line is the first line of a result display, not formatted outside, writes the
        /// marker's time into it ("---" while the marker is off); a delta marker's time from its reference marker
        /// (reference, null for none), and the result then reads in dB.</summary>
        internal static void ShowMarkerX(Agilent.SA.Graph.TextDisplay line, Agilent.SA.Graph.GraphMarker marker, Agilent.SA.Graph.GraphMarker reference) {
            if (line is MarkerXLine x && !x.UseExternalFormat) {
                x.Delta = reference != null && (marker.Mode == Agilent.SA.Graph.MarkerMode.Delta || marker.Mode == Agilent.SA.Graph.MarkerMode.DeltaMarker);
                x.Value = marker.Mode == Agilent.SA.Graph.MarkerMode.Off ? double.NaN : x.Delta ? marker.X - reference.X : marker.X;
            }
        }

        /// <summary>Whether line is the first line of a result display.</summary>
        internal static bool IsResultLine(Agilent.SA.Graph.TextDisplay line) {
            return line is MarkerXLine;
        }

        private sealed class MarkerXLine : Agilent.SA.Graph.TextDisplay {
            internal readonly ResultDisplay Owner;
            internal bool Delta;

            internal MarkerXLine(ResultDisplay owner) : base(string.Empty, string.Empty) {
                Owner = owner;
            }
        }
    }
}
