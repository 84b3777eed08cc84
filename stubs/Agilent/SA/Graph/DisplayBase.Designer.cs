// Stand-in for the host graph control's designer-set properties (axes, annotation, drawing styles,
// grid, markers, scale): kept as they are set, the drawing settings as either draw engine's enum value;
// the plain drawing of DisplayBase uses its own fields.
namespace Agilent.SA.Graph {
    public partial class DisplayBase {
        public bool AnnIsLinesTopAuto { get; set; }
        public Xsa.Presentation.BaseColor.Color AnnXColor { get; set; }
        public object AnnXNumberType { get; set; }
        public string AnnXTitle { get; set; }
        public bool AnnXVisible { get; set; }
        public bool AnnXYIsForeColor { get; set; }
        public Xsa.Presentation.BaseColor.Color AnnYColor { get; set; }
        public object AnnYNumberType { get; set; }
        public string AnnYTitle { get; set; }
        public bool AnnYVisible { get; set; }
        public object BorderStyle { get; set; }
        /// <summary>Kept as given, never decoded.</summary>
        public string[] DataAsStrings { get; set; }
        public int DataCount { get; set; }
        public string DataXUnit { get; set; }
        public string DataYUnit { get; set; }
        public long DebugMask { get; set; }
        public string DebugName { get; set; }
        public Xsa.Presentation.BaseColor.Color DrawAltColor { get; set; }
        public object DrawBarType { get; set; }
        public Xsa.Presentation.BaseColor.Color DrawColor { get; set; }
        public object DrawGraphType { get; set; }
        public object DrawLimit { get; set; }
        public float DrawLineWidth { get; set; }
        public object DrawPointType { get; set; }
        public int DrawShapeSize { get; set; }
        public object DrawShapeType { get; set; }
        public Xsa.Presentation.BaseColor.Color DrawSymColor { get; set; }
        public object DrawSymPilotShape { get; set; }
        public float DrawSymPilotSize { get; set; }
        public object DrawSymStateShape { get; set; }
        public float DrawSymStateSize { get; set; }
        public object DrawSymType { get; set; }
        public bool GraticuleOn { get; set; }
        public Xsa.Presentation.BaseColor.Color GridBackColor { get; set; }
        public Xsa.Presentation.BaseColor.Color GridBorderColor { get; set; }
        public float GridBorderLineWidth { get; set; }
        public object GridBorderStyle { get; set; }
        public Xsa.Presentation.BaseColor.Color GridColor { get; set; }
        public float GridLineWidth { get; set; }
        public string[] GridText { get; set; }
        public bool GridVisible { get; set; }
        public object GridXLineType { get; set; }
        public double GridXMaxDecades { get; set; }
        public short GridXTicks { get; set; }
        public object GridYLineType { get; set; }
        public short GridYTicks { get; set; }
        public bool IsCustomerMarker { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public Xsa.Presentation.BaseColor.Color MkrColor { get; set; }
        public bool MkrIsOnDataPoint { get; set; }
        public object MkrShape { get; set; }
        public bool MkrVisible { get; set; }
        public uint MkrsCount { get; set; }
        public bool MkrsIsCustom { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }
        /// <summary>Number of horizontal display lines (trigger and display levels) the graph holds.</summary>
        public int NumHDisplayLines {
            get { return HDisplayLines.Count; }
            set {
                while (HDisplayLines.Count < value) HDisplayLines.Add(new HorizDisplayLine("Line " + (HDisplayLines.Count + 1)));
                if (HDisplayLines.Count > value) HDisplayLines.RemoveRange(value, HDisplayLines.Count - value);
            }
        }
        public uint NumOfTraces { get { return (uint)NumTraces; } set { NumTraces = (int)value; } }
        public object SclXCoordinate { get; set; }
        public double SclXDataMax { get; set; }
        public double SclXDataMin { get; set; }
        public object SclXStyle { get; set; }
        public object SclYCoordinate { get; set; }
        public double SclYMax { get; set; }
        public double SclYMin { get; set; }
        public object SclYStyle { get; set; }
        // Marker 1 is selected until the code selects another (marker numbers count from 1).
        public MarkerNumber SelectedMarker { get; set; } = 1;
        public uint SelectedTrace { get; set; }
        public System.Drawing.Font TitleFont { get; set; }
        public System.Drawing.Font ValueFont { get; set; }
    }
}
