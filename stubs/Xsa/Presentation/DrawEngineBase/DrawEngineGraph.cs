// Stand-in for the host's draw engine graph control: keeps the drawing settings its designer code gives it
// (colours, styles (either engine's enum), axes, marker looks, DataAsStrings as given) and draws its traces and markers as
// DisplayBase does, across StartX..StopX and SclYMin..SclYMax.
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase {
    [System.ComponentModel.DesignerCategory("")]
    public class DrawEngineGraph : Agilent.SA.Graph.DisplayBase {
        public const int MarkerCount = 12;

        public DrawEngineGraph(int numTraces) : this(numTraces, true) {
        }

        /// <summary>A graph of the given traces, with or without its twelve markers (a derived graph may make its own).</summary>
        protected DrawEngineGraph(int numTraces, bool markers) : base(numTraces) {
            for (int i = 0; markers && i < MarkerCount; i++)
                Markers.Add(new Agilent.SA.Graph.BasicMarker { Mode = Agilent.SA.Graph.MarkerMode.Off, Label = (i + 1).ToString() });
        }

        public double StartX { get { return XStart; } set { XStart = value; } }
        public double StopX { get { return XStop; } set { XStop = value; } }
        /// <summary>The left edge of the x axis (the span is kept) and the x span.</summary>
        public double XMin { get { return XStart; } set { double range = XStop - XStart; XStart = value; XStop = value + range; } }
        public double XRange { get { return XStop - XStart; } set { XStop = XStart + value; } }
        public int NumOfTraces { get { return NumTraces; } set { NumTraces = value; } }
        public double SclYMax { get { return YTop; } set { YTop = value; } }
        public double SclYMin { get { return YBottom; } set { YBottom = value; } }

        public void Refresh(Agilent.SA.GpsaEngine.Classes.RefreshType type) { Invalidate(); }
        public void Refresh(Agilent.SA.DrawEngine.RefreshType type) { Invalidate(); }

        // A marker set Off is not drawn.
        protected override bool IsMarkerShown(Agilent.SA.Graph.GraphMarker marker) {
            return marker.Mode != Agilent.SA.Graph.MarkerMode.Off;
        }

        public string[] DataAsStrings { get; set; }
        public Agilent.SA.Graph.MarkerReadOut MarkerReadOut { get; } = new Agilent.SA.Graph.MarkerReadOut();
        public Agilent.SA.Graph.DrawOrder CDraw { get; } = new Agilent.SA.Graph.DrawOrder();
        public Agilent.SA.Graph.RefPosSymbols RefPosSymbols { get; } = new Agilent.SA.Graph.RefPosSymbols();
        public double IFBW { get; set; }
        public System.Drawing.Font TitleFont { get; set; }
        public System.Drawing.Font ValueFont { get; set; }
        public string[] GridText { get; set; }
        public bool AnnIsLinesTopAuto { get; set; }
        public BaseColor.Color AnnXColor { get; set; }
        public object AnnXNumberType { get; set; }
        public string AnnXTitle { get; set; }
        public bool AnnXVisible { get; set; }
        public bool AnnXYIsForeColor { get; set; }
        public BaseColor.Color AnnYColor { get; set; }
        public object AnnYNumberType { get; set; }
        public string AnnYTitle { get; set; }
        public bool AnnYVisible { get; set; }
        public new BaseColor.Color BackColor { get; set; }
        public new object BorderStyle { get; set; }
        public long DataCount { get; set; }
        public string DataXUnit { get; set; }
        public string DataYUnit { get; set; }
        public long DebugMask { get; set; }
        public string DebugName { get; set; }
        public bool DirtyFlag { get; set; }
        public int DirtyMarkerXAdjust { get; set; }
        public int DirtyMarkerYAdjust { get; set; }
        public BaseColor.Color DrawAltColor { get; set; }
        public object DrawBarType { get; set; }
        public BaseColor.Color DrawColor { get; set; }
        public object DrawGraphType { get; set; }
        public object DrawLimit { get; set; }
        public float DrawLineWidth { get; set; }
        public object DrawPointType { get; set; }
        public long DrawShapeSize { get; set; }
        public object DrawShapeType { get; set; }
        public BaseColor.Color DrawSymColor { get; set; }
        public object DrawSymPilotShape { get; set; }
        public float DrawSymPilotSize { get; set; }
        public object DrawSymStateShape { get; set; }
        public float DrawSymStateSize { get; set; }
        public object DrawSymType { get; set; }
        public bool GraticuleOn { get; set; }
        public BaseColor.Color GridBackColor { get; set; }
        public BaseColor.Color GridBorderColor { get; set; }
        public float GridBorderLineWidth { get; set; }
        public object GridBorderStyle { get; set; }
        public BaseColor.Color GridColor { get; set; }
        public float GridLineWidth { get; set; }
        public bool GridVisible { get; set; }
        public object GridXLineType { get; set; }
        public double GridXMaxDecades { get; set; }
        public int GridXTicks { get; set; }
        public object GridYLineType { get; set; }
        public int GridYTicks { get; set; }
        public double IFBWText { get; set; }
        public string IFFilterTypeText { get; set; }
        public bool IsCustomerMarker { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public BaseColor.Color MkrColor { get; set; }
        public bool MkrIsOnDataPoint { get; set; }
        public object MkrShape { get; set; }
        public bool MkrVisible { get; set; }
        public long MkrsCount { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsCustom { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }
        public int NumHDisplayLines { get; set; }
        public double NumOfSamplesText { get; set; }
        public object SclXCoordinate { get; set; }
        public double SclXDataMax { get; set; }
        public double SclXDataMin { get; set; }
        public object SclXStyle { get; set; }
        public object SclYCoordinate { get; set; }
        public object SclYStyle { get; set; }
        public int SelectedMarker { get; set; }
        public int SelectedTrace { get; set; }
        public double TimePerSampleText { get; set; }
        public double YRefLevelBottom { get; set; }
        public double YRefLevelTop { get; set; }
    }
}
