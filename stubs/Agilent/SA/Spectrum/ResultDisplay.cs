// Stand-in for the host's marker result display: the result of the marker being shown and whether its
// trace is in the frequency domain; its first line holds the marker's x, and Update writes both
// lines' units (x unit, and the y unit of the conversion it is given).
namespace Agilent.SA.Spectrum {
    public class ResultDisplay {
        public bool IsFreqDomain { get; set; } = true;
        public MarkerResult Result { get; private set; } = new MarkerResult();
        public Agilent.SA.Graph.TextDisplay FirstLine { get; } = new Agilent.SA.Graph.TextDisplay(string.Empty, string.Empty);
        public Agilent.SA.Graph.YUnitConversion YUnitConvert { get; set; }
        public Agilent.SA.Graph.XUnitType XUnit { get; set; }
        public bool IsDelta { get; set; }

        public void Update(bool annotationOn) {
            FirstLine.Visible = Result.Visible = annotationOn;
            FirstLine.Unit = XUnit == Agilent.SA.Graph.XUnitType.Unit ? "s" : string.Empty;
            if (YUnitConvert != null)
                Result.Unit = IsDelta ? "dB" : YUnitConvert.CurrentUnit.ToString();
        }
    }
}
