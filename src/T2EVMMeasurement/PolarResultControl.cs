/*
 * Shows one DVB-T2 constellation result as a polar graph: measured I/Q points, coloured by symbol
 * type, are drawn over reference symbol states, with a label naming the current PLP ID.
 * DrawResults is the entry point: it refreshes the label, calls OnIqTraceUpdated to gather and
 * filter the measured points, and calls OnIqRefTraceUpdated to build the reference states. It then
 * hands the buffers, colour codes and point count that those two methods leave in the fields to
 * the graph and refreshes it. All inputs come from named parameters in the measurement's data
 * dictionary, read fresh on every call. ControlActivate and ControlInactivate attach and detach
 * the dirty-marker handler and drop the trace buffers, which the next update reallocates.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Results control that owns the polar graph and the PLP label, and converts the parameters in
    /// the data dictionary into graph trace data, colour segments and symbol states.
    /// </summary>
    [DesignerCategory("")]
    public class PolarResultControl : ResultControl
    {
        #region data members
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Upper limit on the number of I/Q pairs gathered per update. For example, an IqMeas list
        /// of 10000 floats holds 5000 pairs and is capped to 3500.
        /// </summary>
        public const int DISPLAY_POINT = 3500;
        /// <summary>
        /// Per-section limits on points gathered in the Overview view: P2 points, FCP points,
        /// points from the data-pilot rows, and L1-post points.
        /// </summary>
        public const int P2_COUNT = 900;
        public const int FCP_COUNT = 100;
        public const int DataPilot_COUNT = 200;
        public const int L1Post_COUNT = 300;

        //ivad common buffer
        SpannedArray<float> m_iTrace;
        /// <summary>
        /// m_iTrace and m_qTrace hold every gathered point in gathering order. The Disp pair below
        /// holds only the points that survive the per-type display flags and is the data passed to
        /// the graph.
        /// </summary>
        SpannedArray<float> m_qTrace;
        SpannedArray<float> m_iTraceDisp;
        SpannedArray<float> m_qTraceDisp;
        //ivad special ref common buffer
        float[] m_iqRefTrace;
        /// <summary>
        /// True only after an update has actually written points to the graph trace. DrawResults
        /// copies it to the trace's On state.
        /// </summary>
        bool m_IqTraceDisplay;
        /// <summary>
        /// Point count of the last update. It shrinks in stages: first the capped pair count, then
        /// the number gathered, then, in Overview, the number that pass the flags.
        /// </summary>
        int m_traceLength;

        IMeasurement m_ParentMeas;
        IDataDictionary m_data;
        T2EVMViewContainer m_ParentDisplay;
        IResultsView m_ParentView;

        ConstellationGraph m_PolarGraph;
        System.Windows.Forms.Label m_currPLP;
        /// <summary>
        /// Final colour codes handed to the graph as segment data. They are aligned index by index
        /// with the displayed points.
        /// </summary>
        short[] m_SymbolColorData;
        /// <summary>
        /// Colour code for each gathered point, aligned with m_iTrace and m_qTrace, and filled by
        /// ApplyColor or by a direct 60 for data points.
        /// </summary>
        short[] m_SymbolColorData_tmp;
        /// <summary>
        /// Colour codes of the points kept by the Overview filter, compacted in the same order as
        /// the Disp buffers.
        /// </summary>
        short[] m_SymbolColorData_all;
        /// <summary>
        /// Created once in the constructor so that ControlActivate and ControlInactivate add and
        /// remove the same delegate instance.
        /// </summary>
        EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Scale factors that multiply the odd-integer levels of the ideal constellations. For
        /// example, 16QAM level 3 becomes 3 × 0.31622776 ≈ 0.949.
        /// </summary>
        public const float scaleQPSK = 0.70710677f;
        public const float scale16QAM = 0.31622776f;
        public const float scale64QAM = 0.15430336f;
        public const float scale256QAM = 0.0766965f;

        /// <summary>
        /// Cosine/sine pairs used to rotate ideal points when a PLP is rotated. Each pair squares
        /// and sums to about 1, so rotation keeps the distance from the origin.
        /// </summary>
        public const float cos29 = 0.8746197f;
        public const float sin29 = 0.4848096f;
        public const float cos16_8 = 0.9573195f;
        public const float sin16_8 = 0.2890318f;
        public const float cos8_6 = 0.98875636f;
        public const float sin8_6 = 0.14953534f;
        public const float cos_atan1_16 = 0.9980526f;
        public const float sin_atan1_16 = 0.062378287f;

        /// <summary>
        /// Ideal constellation for the current PLP as interleaved value pairs. It is rebuilt by
        /// GenCurrPLPIdealConstellation and appended after the special reference points.
        /// </summary>
        private float[] m_idealDataConstln;
        #endregion data members

        #region constructor
        
        /// <summary>
        /// The parent measurement supplies the data dictionary that every update reads. The display
        /// and view are stored for the container.
        /// </summary>
        public PolarResultControl(IMeasurement parent, T2EVMViewContainer display, IResultsView view)
        {
            // Must run first because it creates m_PolarGraph and the label that the following
            // lines configure.
            InitializeComponent();
            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;

            m_ParentDisplay = display;
            m_ParentView = view;

            m_IqTraceDisplay = false;
            m_traceLength = 0;

            // Zero-length buffers, so the first update sees a length mismatch and allocates
            // buffers of the right size.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);
            m_iTraceDisp = new SpannedArray<float>(0);
            m_qTraceDisp = new SpannedArray<float>(0);

            InitializePolarGraph();

            // UpdatePLPLabelColors reads the background colour through DefaultGraph, so it must
            // point at the polar graph.
            DefaultGraph = m_PolarGraph;

            // Not subscribed here. ControlActivate attaches it.
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

        }
        #endregion constructor

        #region Member Functions

        /// <summary>
        /// Disposes the components container, if one exists, before the base control's cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drops the trace buffers and releases the graph's trace data. OnIqTraceUpdated treats
        /// null buffers like wrong-sized ones and allocates new ones, so the control can still
        /// update afterwards.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_iTrace = null;
            this.m_qTrace = null;
            this.m_iTraceDisp = null;
            this.m_qTraceDisp = null;
            // Uses an empty array rather than null for the reference buffer; OnIqRefTraceUpdated
            // replaces it with a new array on each rebuild.
            this.m_iqRefTrace = new float[0];
            this.m_PolarGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Initialize the polor graph
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PolarGraph = new ConstellationGraph();
            this.m_currPLP = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this._border.Name = "_border";
            this._border.Size = new Size(840, 616);

            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Engineering;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Engineering;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Full;
            this.m_PolarGraph.DrawColor = Color.FromArgb((System.Byte)(255), (System.Byte)(255), (System.Byte)(0));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Scatter;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.MinMax;
            this.m_PolarGraph.DrawLineWidth = 0.0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Cross;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_PolarGraph.DrawSymColor = Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Hexagon;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.TrcSegs;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = Color.Black;
            this.m_PolarGraph.GridBorderColor = Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2.0F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PolarGraph.GridColor = Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1.0F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_PolarGraph.GridXMaxDecades = 10D;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new Point(0, 0);
            this.m_PolarGraph.MkrColor = Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Rectangle;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0.0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_PolarGraph.SclXDataMax = 255.75D;
            this.m_PolarGraph.SclXDataMin = 0D;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Center;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Polar;
            this.m_PolarGraph.SclYMax = 1.5D;
            this.m_PolarGraph.SclYMin = -1.5D;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Center;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new Font("Arial", 12F, FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new Font("Arial", 12F);
            this.m_PolarGraph.YCenter = null;
            // 
            // m_currPLP
            // 
            this.m_currPLP.BackColor = System.Drawing.Color.Transparent;
            this.m_currPLP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_currPLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_currPLP.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_currPLP.Location = new System.Drawing.Point(260, 600);
            this.m_currPLP.Name = "m_currPLP";
            this.m_currPLP.Size = new System.Drawing.Size(500, 25);
            this.m_currPLP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_currPLP.TabIndex = 9;
            this.m_currPLP.Text = "Current PLP# ";
            // 
            // IqMeasuredPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Controls.Add(this.m_currPLP);
            this.Name = "IqMeasuredPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this.m_currPLP, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Initialize the polor graph
        /// </summary>
        private void InitializePolarGraph()
        {
            // The constructor calls this after InitializeComponent, so wherever both touch the
            // same graph setting, the values set here are the ones in force.
            m_PolarGraph.Traces[0].Label.Name = "I/Q Polar";
            // Uses a wide X range; point placement comes from the I/Q values passed to
            // UpdateComplexTrace.
            m_PolarGraph.SetUpXRange(0, 65535); 
            m_PolarGraph.SetUpYRange(-1.5, 1.5);
            // One point per symbol, so each I/Q pair is its own symbol and gets its own colour
            // segment.
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;
            m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Segment;
            m_PolarGraph.CDraw.SymColor = Color.Blue;

            // Small shape size keeps the measured points compact next to the reference states
            // drawn as squares, and later as hexagons once OnIqRefTraceUpdated runs.
            m_PolarGraph.CDraw.ShapeSize = 1;
            //Show squares around each symbol..
            m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            //Draw the graticule
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;

            // Sets the scale's Y coordinate mode after the graticule is switched on.
            m_PolarGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Grid100;

        }


        /// <summary>
        /// Re populate the iqTrace array
        /// Update the graph when iqTrace Changed
        /// </summary>
        public void OnIqTraceUpdated()
        {
            //init
            m_IqTraceDisplay = false;

            //common data for both mode
            int iStartCarrNum = ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("StartCarrNum")).Value;
            // StartCarrNum and StopCarrNum bound the carrier positions accepted by the single-PLP
            // SISO path, checked against each point's position within its row.
            int iStopCarrNum = ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("StopCarrNum")).Value;
            int iCarrNum_p2 = ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("NP2")).Value;
            // The enum value is cast to int and compared directly with 8192, 16384 and 32768
            // below.
            int iFFTSize = (int)((IDataObject)this.m_data.SafeGet<IEnumParameter>("FFTSize")).Value;

            int iGapCount;
            // iGapCount is the row length used to index IqMeas and DataType. Extended mode uses a
            // fixed table, with unknown sizes falling back to 6913. Otherwise the length is
            // FFTSize × 213 / 256 + 1 in integer arithmetic: for example, 8192 gives 6816 + 1 =
            // 6817 and 16384 gives 13633.
            if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("Carrier Mode")).Value.Equals(enumCarrierMode.Extended))
            {
                switch (iFFTSize)
                {
                    case 8192: iGapCount = 6913; break;
                    case 16384: iGapCount = 13921; break;
                    case 32768: iGapCount = 27841; break;
                    default: iGapCount = 6913; break;
                }
            }
            else
                iGapCount = (int)(iFFTSize * 213 / 256 + 1);

            // Per-type visibility flags that the Overview filter below uses to decide which
            // gathered points reach the display buffers.
            bool dataLableIsOn = ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("DataConstlnFlag")).Value;
            bool pilotLableIsOn = ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("PilotConstlnFlag")).Value;
            bool l1PreLableIsOn = ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("L1PreConstlnFlag")).Value;
            bool l1postLableIsOn = ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("L1PostConstlnFlag")).Value;

            // Count of points that pass the Overview filter. It becomes the final m_traceLength in
            // that view.
            int validCnt = 0;

            //data point
            if ((((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLP Num")).Value == 1) && (((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("PLP Rotation")).Value == false) && (((IDataObject)this.m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO)))
            {
                // Single-PLP, unrotated SISO path. All points come from IqMeas, which holds
                // interleaved I,Q floats, and DataType, which holds one type per pair.
                SAListParameter<float> iqMeasPara = this.m_data.SafeGet<SAListParameter<float>>("IqMeas");
                SAListParameter<float> dataTypePara = this.m_data.SafeGet<SAListParameter<float>>("DataType");
                // With fewer than one full pair there is nothing to draw. m_IqTraceDisplay keeps
                // the false value set at the top, so DrawResults hides the trace.
                if (iqMeasPara.Value.Length < 2)
                    return;
                // m_traceLength is the number of pairs, capped at DISPLAY_POINT. It is used here
                // only to size the gathering buffers and is replaced later.
                m_traceLength = (iqMeasPara.Value.Length / 2) > DISPLAY_POINT ? DISPLAY_POINT : (iqMeasPara.Value.Length / 2);

                // When NP2 is zero or negative nothing is gathered. m_IqTraceDisplay stays false,
                // and m_traceLength keeps the capped size from the previous line.
                if (iqMeasPara != null && iCarrNum_p2 > 0)
                {
                    // Buffers are reused when their length already matches, and reallocated after
                    // a size change or after ReleaseResources or ControlInactivate nulled them.
                    if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                        m_iTrace = new SpannedArray<float>(m_traceLength);

                    if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                        m_qTrace = new SpannedArray<float>(m_traceLength);

                    if (m_SymbolColorData_tmp == null || m_SymbolColorData_tmp.Length != m_traceLength)
                        m_SymbolColorData_tmp = new short[m_traceLength];

                    // dataPt is the write position shared by all sections below, so sections
                    // append in order. validPt counts the points taken by the current section only
                    // and is reset before each capped section.
                    int dataPt = 0;
                    int validPt = 0;

                    //for P2
                    if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.Overview))
                    {
                        // Scans the first row for P2 points. It stops at the row end, at the end
                        // of the IqMeas pairs or at the end of DataType, whichever comes first.
                        for (int i = 0; (i < iGapCount) && ((i * 2 + 1) < iqMeasPara.Value.Length) && (i < dataTypePara.Value.Length); i++)
                        {
                            // dataPt starts at 0 in this section, so this caps the P2 points at
                            // 900.
                            if ((dataPt >= P2_COUNT) || (validPt >= m_iTrace.Length))
                                break;

                            // i % iGapCount is the point's position within its row. Only positions
                            // from StartCarrNum to StopCarrNum inclusive are kept.
                            if (((i % iGapCount) >= iStartCarrNum) && ((i % iGapCount) <= iStopCarrNum))
                            {
                                // Types 0–5 are pilot, P2 and L1 points. Type 6 is left for the
                                // data loop further down.
                                if (Convert.ToSingle(dataTypePara.Value[i]) < 6)
                                {
                                    m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                    m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                    ApplyColor((int)Convert.ToSingle(dataTypePara.Value[i]), dataPt);
                                    dataPt++;
                                    validPt++;
                                }
                            }
                        }

                        //for FCP
                        if (((IParameter<double>)this.m_data.SafeGet<IDoubleParameter>("FCPEVM")).Value != -999)
                        {
                            validPt = 0;
                            // Walks backwards from the last pair through the final row, at most
                            // 100 points. For example, with 10000 pairs and iGapCount 6817, i runs
                            // from 9999 down to 3184. The whole section is skipped when FCPEVM
                            // equals -999.
                            for (int i = iqMeasPara.Value.Length / 2 - 1; (i > (iqMeasPara.Value.Length / 2 - iGapCount)) && (i < dataTypePara.Value.Length); i--)
                            {
                                if (validPt >= FCP_COUNT || dataPt >= m_iTrace.Length)
                                    break;

                                if (((i % iGapCount) >= iStartCarrNum) && ((i % iGapCount) <= iStopCarrNum))
                                {
                                    if (Convert.ToSingle(dataTypePara.Value[i]) < 6)
                                    {
                                        m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                        m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                        ApplyColor((int)Convert.ToSingle(dataTypePara.Value[i]), dataPt);
                                        dataPt++;
                                        validPt++;
                                    }
                                }
                            }
                        }

                        validPt = 0;
                        // Takes up to 200 non-data points from rows 2 and 3, that is, from 2 ×
                        // iGapCount up to, but not including, 4 × iGapCount.
                        for (int i = iGapCount * 2; (i < (iGapCount * 4)) && (i < (iqMeasPara.Value.Length / 2)) && (i < dataTypePara.Value.Length); i++)
                        {
                            if (validPt >= DataPilot_COUNT || dataPt >= m_iTrace.Length)
                                break;

                            if (((i % iGapCount) >= iStartCarrNum) && ((i % iGapCount) <= iStopCarrNum))
                            {
                                if (Convert.ToSingle(dataTypePara.Value[i]) < 6)
                                {
                                    m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                    m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                    ApplyColor((int)Convert.ToSingle(dataTypePara.Value[i]), dataPt);
                                    dataPt++;
                                    validPt++;
                                }
                            }
                        }
                    }

                    //for Data
                    for (int i = 0; (i < iGapCount * 4) && (i * 2 + 1 < iqMeasPara.Value.Length) && (i < dataTypePara.Value.Length); i++)
                    {
                        // The data loop scans the first four rows in both views. This check stops
                        // it once the buffer, sized from the capped pair count, is full.
                        if (dataPt >= m_iTrace.Length)
                            break;

                        if (((i % iGapCount) >= iStartCarrNum) && ((i % iGapCount) <= iStopCarrNum))
                        {
                            // Only type 6 points are taken. They get colour code 60 directly, the
                            // same code ApplyColor gives type 6.
                            if (Convert.ToSingle(dataTypePara.Value[i]) == 6)
                            {
                                m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                m_SymbolColorData_tmp[dataPt] = 60;
                                dataPt++;
                            }
                        }
                    }

                    // From here on, m_traceLength is the number of points actually gathered.
                    m_traceLength = dataPt;

                    //copy ref data
                    if (m_iTraceDisp == null || m_iTraceDisp.Length != m_traceLength)
                        m_iTraceDisp = new SpannedArray<float>(m_traceLength);

                    // Display buffers are sized to the gathered count. In Overview the flag filter
                    // may fill fewer of them.
                    if (m_qTraceDisp == null || m_qTraceDisp.Length != m_traceLength)
                        m_qTraceDisp = new SpannedArray<float>(m_traceLength);

                    // In Overview each point is kept only if the flag for its colour group is on.
                    // In any other view every gathered point is shown, and that view gathers only
                    // data points.
                    if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.Overview))
                    {
                        if (m_SymbolColorData_all == null || m_SymbolColorData_all.Length != m_traceLength)
                            m_SymbolColorData_all = new short[m_traceLength];

                        validCnt = 0;
                        // Compacts the kept points to the front of the Disp buffers and
                        // m_SymbolColorData_all, so index validCnt stays aligned across all three.
                        for (int i = 0; i < m_traceLength; i++)
                        {
                            switch (m_SymbolColorData_tmp[i])
                            {
                                case 3:
                                case 15:
                                case 70:
                                case 81:
                                    // The continue applies to the enclosing for loop, so the point
                                    // is skipped and validCnt does not advance. Codes 3, 15, 70
                                    // and 81 come from ApplyColor for types 0–3.
                                    if (pilotLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                                case 40:
                                    if (l1PreLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                                case 45:
                                    if (l1postLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                                //DataConstln
                                case 60:
                                    if (dataLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                            }
                        }

                        // The displayed count is now the number of points that passed the flags.
                        m_traceLength = validCnt;
                        m_iTraceDisp.Resize(m_traceLength);
                        m_iTraceDisp.Resize(m_traceLength);

                        // Colour codes are copied into an array of exactly the displayed length,
                        // because DrawResults hands this array to the graph.
                        if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                            m_SymbolColorData = new short[m_traceLength];

                        for (int i = 0; i < m_traceLength; i++)
                            m_SymbolColorData[i] = m_SymbolColorData_all[i];
                    }
                    else
                    {
                        // Non-Overview: every gathered point is shown unfiltered, with its colour
                        // code.
                        for (int i = 0; i < m_traceLength; i++)
                        {
                            m_iTraceDisp[i] = m_iTrace[i];
                            m_qTraceDisp[i] = m_qTrace[i];
                        }

                        if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                            m_SymbolColorData = new short[m_traceLength];

                        for (int i = 0; i < m_traceLength; i++)
                            m_SymbolColorData[i] = m_SymbolColorData_tmp[i];
                    }
                    // The point count is set before the decision below, so a skipped trace update
                    // still records how many points were gathered.
                    m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;


                    // With zero points the trace is left as it was and m_IqTraceDisplay is false.
                    if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                    {
                        // when T2 Auto Tune and L1Pre Decode Error, disable TraceData.
                        if (((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag")).Value == true
                            &&  ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag")).Value == true)
                        {
                            //do nothing -- same as initial is set to false.
                            m_IqTraceDisplay = false;
                        }
                        else
                        {
                            // Writes the display buffers into trace 0. Only this case sets
                            // m_IqTraceDisplay, so an auto-tune run with an L1 decode error keeps
                            // the trace hidden.
                            m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTraceDisp, m_qTraceDisp, m_traceLength);
                            m_IqTraceDisplay = true;
                        }
                    }
                    else
                        m_IqTraceDisplay = false;
                }
            }
            else
            {
                // Multi-PLP, rotated or non-SISO path. Data points come from MeasFECData, one
                // block per PLP. L1 points come from MeasL1Data, and pilot and P2 points from
                // IqMeas.
                SAListParameter<float> iqMeasPara = this.m_data.SafeGet<SAListParameter<float>>("IqMeas");
                SAListParameter<float> dataTypePara = this.m_data.SafeGet<SAListParameter<float>>("DataType");
                // FECDataLen holds the pair count of each PLP's block within MeasFECData. It must
                // have at least PLP Num entries.
                SAListParameter<float> measFecDatPara = this.m_data.SafeGet<SAListParameter<float>>("MeasFECData");
                SAListParameter<float> fecDataLenPara = this.m_data.SafeGet<SAListParameter<float>>("FECDataLen");
                SAListParameter<float> measL1DataPara = this.m_data.SafeGet<SAListParameter<float>>("MeasL1Data");
                //current only one PLP
                int iPlpIndex = ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLPIndex")).Value;

                // T2_Lite with SISO_Special does not need IqMeas pairs: the buffer size follows
                // MeasFECData, and the IqMeas sections are skipped further down.
                if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.T2_Lite) &&
                ((IDataObject)this.m_data.SafeGet<IEnumParameter>("MISOMode")).Value.Equals(MISOModeEnum.SISO_Special))
                {
                    // Returns with the trace hidden when there is no FEC pair or when FECDataLen
                    // has fewer entries than PLP Num.
                    if (measFecDatPara.Value.Length < 2 || fecDataLenPara.Value.Length < ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLP Num")).Value)
                        return;
                    m_traceLength = (measFecDatPara.Value.Length / 2) > DISPLAY_POINT ? DISPLAY_POINT : (measFecDatPara.Value.Length / 2);
                }
                else
                {
                    // In the other modes IqMeas must also hold at least one pair, and the buffer
                    // size follows IqMeas.
                    if (iqMeasPara.Value.Length < 2 || measFecDatPara.Value.Length < 2 || fecDataLenPara.Value.Length < ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLP Num")).Value)
                        return;
                    m_traceLength = (iqMeasPara.Value.Length / 2) > DISPLAY_POINT ? DISPLAY_POINT : (iqMeasPara.Value.Length / 2);
                }
                // measFecDatPara is also required here because the data section below always reads
                // it.
                if (iqMeasPara != null && iCarrNum_p2 > 0 && measFecDatPara != null)
                {
                    if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                        m_iTrace = new SpannedArray<float>(m_traceLength);

                    if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                        m_qTrace = new SpannedArray<float>(m_traceLength);

                    if (m_SymbolColorData_tmp == null || m_SymbolColorData_tmp.Length != m_traceLength)
                        m_SymbolColorData_tmp = new short[m_traceLength];



                    // As in the SISO path, dataPt is shared by all sections and validPt counts per
                    // section.
                    int dataPt = 0;
                    int validPt = 0;

                    //for P2
                    if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.Overview))
                    {
                        // frame pilot, P2, FCP and P2 pilot data are taken from IqMeas unless in T2_Lite with SISO_Special.
                        if (!((IDataObject)this.m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.T2_Lite) ||
                            !((IDataObject)this.m_data.SafeGet<IEnumParameter>("MISOMode")).Value.Equals(MISOModeEnum.SISO_Special))
                        {
                            // Unlike the SISO path there is no carrier-window check, and only
                            // types 0–3 are taken, at most 900.
                            for (int i = 0; (i < iGapCount) && (i < (iqMeasPara.Value.Length / 2)) && (i < dataTypePara.Value.Length); i++)
                            {
                                if ((dataPt >= P2_COUNT) || (validPt >= m_iTrace.Length))
                                    break;

                                if (Convert.ToSingle(dataTypePara.Value[i]) < 4)
                                {
                                    m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                    m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                    ApplyColor((int)Convert.ToSingle(dataTypePara.Value[i]), dataPt);
                                    dataPt++;
                                    validPt++;
                                }
                            }

                            //for FCP
                            if (((IParameter<double>)this.m_data.SafeGet<IDoubleParameter>("FCPEVM")).Value != -999)
                            {
                                validPt = 0;
                                // Same backward scan over the final row as the SISO path, limited
                                // to 100 points of type 0–3, and skipped when FCPEVM is -999.
                                for (int i = iqMeasPara.Value.Length / 2 - 1; (i > (iqMeasPara.Value.Length / 2 - iGapCount)) && (i < dataTypePara.Value.Length); i--)
                                {
                                    if (validPt >= FCP_COUNT || dataPt >= m_iTrace.Length)
                                        break;

                                    if (Convert.ToSingle(dataTypePara.Value[i]) < 4)
                                    {
                                        m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                        m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                        ApplyColor((int)Convert.ToSingle(dataTypePara.Value[i]), dataPt);
                                        dataPt++;
                                        validPt++;
                                    }
                                }
                            }

                            validPt = 0;
                            // Up to 200 points of type 0–3 from rows 2 and 3.
                            for (int i = iGapCount * 2; (i < (iGapCount * 4)) && (i < (iqMeasPara.Value.Length / 2)) && (i < dataTypePara.Value.Length); i++)
                            {
                                if (validPt >= DataPilot_COUNT || dataPt >= m_iTrace.Length)
                                    break;

                                if (Convert.ToSingle(dataTypePara.Value[i]) < 4)
                                {
                                    m_iTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2]);
                                    m_qTrace[dataPt] = Convert.ToSingle(iqMeasPara.Value[i * 2 + 1]);
                                    ApplyColor((int)Convert.ToSingle(dataTypePara.Value[i]), dataPt);
                                    dataPt++;
                                    validPt++;
                                }
                            }
                        }

                        //for L1Pre
                        for (int i = 0; (i < 20) && (i * 2 + 1 < measL1DataPara.Value.Length); i++)
                        {
                            if (dataPt >= m_iTrace.Length)
                                break;

                            // Takes the first 20 pairs of MeasL1Data, fewer if the list is
                            // shorter, as L1-pre points with colour code 40. This runs in every
                            // Overview mode, including T2_Lite SISO_Special.
                            m_iTrace[dataPt] = Convert.ToSingle(measL1DataPara.Value[i * 2]);
                            m_qTrace[dataPt] = Convert.ToSingle(measL1DataPara.Value[i * 2 + 1]);
                            ApplyColor(4, dataPt);
                            dataPt++;
                        }

                        //for L1Post
                        validPt = 0;
                        // Pairs from index 20 onward are L1-post points with colour code 45, at
                        // most 300.
                        for (int i = 20; i < measL1DataPara.Value.Length / 2; i++)
                        {
                            if (validPt >= L1Post_COUNT || dataPt >= m_iTrace.Length)
                                break;

                            m_iTrace[dataPt] = Convert.ToSingle(measL1DataPara.Value[i * 2]);
                            m_qTrace[dataPt] = Convert.ToSingle(measL1DataPara.Value[i * 2 + 1]);
                            ApplyColor(5, dataPt);
                            dataPt++;
                            validPt++;
                        }
                    }

                    //for Data
                    int data_offset = 0;
                    // Skips the blocks of all earlier PLPs. Each length counts pairs, so it is
                    // doubled to a float offset. For example, PLPIndex 2 with lengths 100 and 50
                    // gives offset (100 + 50) × 2 = 300.
                    for (int i = 0; i < iPlpIndex; i++)
                    {
                        data_offset += ((int)fecDataLenPara.Value[i] * 2);
                    }

                    // Reads the current PLP's block. It stops at that PLP's pair count, at 4 ×
                    // iGapCount pairs, at the end of MeasFECData, or when the buffer is full.
                    for (int i = 0; (i < iGapCount * 4) && (data_offset + (i * 2 + 1) < measFecDatPara.Value.Length) && (i < (int)fecDataLenPara.Value[iPlpIndex]); i++)
                    {
                        if (dataPt >= m_iTrace.Length)
                            break;

                        // MeasFECData values are assigned as floats directly, without the
                        // Convert.ToSingle used for the other lists.
                        m_iTrace[dataPt] = measFecDatPara.Value[data_offset + i * 2];
                        m_qTrace[dataPt] = measFecDatPara.Value[data_offset + i * 2 + 1];
                        m_SymbolColorData_tmp[dataPt] = 60;
                        dataPt++;
                    }


                    // From here on, m_traceLength is the gathered count, as in the SISO path.
                    m_traceLength = dataPt;

                    //copy ref data
                    if (m_iTraceDisp == null || m_iTraceDisp.Length != m_traceLength)
                        m_iTraceDisp = new SpannedArray<float>(m_traceLength);

                    if (m_qTraceDisp == null || m_qTraceDisp.Length != m_traceLength)
                        m_qTraceDisp = new SpannedArray<float>(m_traceLength);

                    // Same flag-based compaction as the SISO path. L1 points carry codes 40 and 45
                    // and follow the L1 flags.
                    if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.Overview))
                    {
                        if (m_SymbolColorData_all == null || m_SymbolColorData_all.Length != m_traceLength)
                            m_SymbolColorData_all = new short[m_traceLength];

                        validCnt = 0;
                        for (int i = 0; i < m_traceLength; i++)
                        {
                            switch (m_SymbolColorData_tmp[i])
                            {
                                case 3:
                                case 15:
                                case 70:
                                case 81:
                                    if (pilotLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                                case 40:
                                    if (l1PreLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                                case 45:
                                    if (l1postLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                                //DataConstln
                                case 60:
                                    if (dataLableIsOn == false)
                                        continue;
                                    m_iTraceDisp[validCnt] = m_iTrace[i];
                                    m_qTraceDisp[validCnt] = m_qTrace[i];
                                    m_SymbolColorData_all[validCnt] = m_SymbolColorData_tmp[i];
                                    validCnt++;
                                    break;

                            }
                        }

                        // The displayed count becomes the number of points that passed the flags.
                        m_traceLength = validCnt;
                        m_iTraceDisp.Resize(m_traceLength);
                        m_iTraceDisp.Resize(m_traceLength);

                        if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                            m_SymbolColorData = new short[m_traceLength];

                        for (int i = 0; i < m_traceLength; i++)
                            m_SymbolColorData[i] = m_SymbolColorData_all[i];
                    }
                    else
                    {
                        for (int i = 0; i < m_traceLength; i++)
                        {
                            m_iTraceDisp[i] = m_iTrace[i];
                            m_qTraceDisp[i] = m_qTrace[i];
                        }

                        if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                            m_SymbolColorData = new short[m_traceLength];

                        for (int i = 0; i < m_traceLength; i++)
                            m_SymbolColorData[i] = m_SymbolColorData_tmp[i];
                    }
                    // Recorded before the auto-tune check, as in the SISO path.
                    m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;


                    if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                    {
                        // when T2 Auto Tune and L1Pre Decode Error, disable TraceData.
                        if (((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag")).Value == true
                            && ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag")).Value == true)
                        {
                            //do nothing -- same as initial is set to false.
                            m_IqTraceDisplay = false;
                        }
                        else
                        {
                            // Only this case writes the trace and marks it visible for
                            // DrawResults.
                            m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTraceDisp, m_qTraceDisp, m_traceLength);
                            m_IqTraceDisplay = true;
                        }
                    }
                    else
                        m_IqTraceDisplay = false;

                }
            }
        }

        /// <summary>
        /// Re populate the iqRefTrace array
        /// Update the graph when iqRefTrace Changed
        /// </summary>
        public void OnIqRefTraceUpdated()
        {
            // Does nothing until the per-PLP modulation list has one entry per PLP, because
            // GenCurrPLPIdealConstellation indexes it by PLPIndex.
            int plpN = this.m_data.SafeGet<SAListParameter<int>>("PLP Modulation Vec").Value.Length;
            if (plpN != ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLP Num")).Value)
                return;

            // Single-PLP unrotated case. It differs from the other branch only in the T2_Lite
            // SISO_Special offset below.
            if ((((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLP Num")).Value == 1) && (((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("PLP Rotation")).Value == false))
            {
                SAListParameter<float> iqSpecialRefPara = this.m_data.SafeGet<SAListParameter<float>>("IqSpecialRef");
                
                // Without special reference points, the reference states from the previous call
                // stay on the graph and the ideal constellation is not rebuilt.
                if (iqSpecialRefPara.Value.Length == 0)
                    return;

                // Rebuilds m_idealDataConstln, which is needed to size the reference buffer on the
                // next lines.
                GenCurrPLPIdealConstellation();

                if (iqSpecialRefPara != null && iqSpecialRefPara.Value.Length > 2)
                {
                    // Sized for the worst case: all special reference values followed by the whole
                    // ideal constellation.
                    int iRefCount = iqSpecialRefPara.Value.Length + m_idealDataConstln.Length;
                    m_iqRefTrace = new float[iRefCount];
                    int iPt = 0;

                    if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.Overview))
                    {
                        // In T2_Lite with SISO_Special the first 16 values of IqSpecialRef are
                        // skipped, so the buffer ends up 16 values short of its allocation.
                        int P1offset=0;
                        if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.T2_Lite) &&
                            ((IDataObject)this.m_data.SafeGet<IEnumParameter>("MISOMode")).Value.Equals(MISOModeEnum.SISO_Special))
                        {    P1offset=16;  //skip over P1 symbol
                        }
                        // Special reference points are included only in the Overview view. Other
                        // views show only the ideal constellation.
                        for (int i = P1offset; i < iqSpecialRefPara.Value.Length && iPt < m_iqRefTrace.Length; i++)
                            m_iqRefTrace[iPt++] = Convert.ToSingle(iqSpecialRefPara.Value[i]);
                    }

                    // The ideal constellation is appended after any special points.
                    for (int i = 0; (i < m_idealDataConstln.Length) && (iPt < m_iqRefTrace.Length); i++)
                        m_iqRefTrace[iPt++] = m_idealDataConstln[i];

                    // When the buffer was not completely filled, because of the skip or because a
                    // non-Overview view omitted the special points, it is trimmed to iPt values so
                    // the graph receives no trailing zeros.
                    if (iPt == m_iqRefTrace.Length)
                        m_PolarGraph.CData.SymStates = m_iqRefTrace;
                    else
                    {
                        float[] m_iqRefTrace1 = new float[iPt];

                        for (int i = 0; i < iPt; i++)
                            m_iqRefTrace1[i] = m_iqRefTrace[i];

                        m_PolarGraph.CData.SymStates = m_iqRefTrace1;
                    }

                    // Switches the reference states to small hexagons, replacing the square shape
                    // set in InitializePolarGraph.
                    m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Hexagon;
                    m_PolarGraph.CDraw.SymStateSize = 5;
                }
            }
            else
            {
                // Multi-PLP or rotated case. It builds the same layout without the offset, and in
                // Overview it copies all special reference values.
                SAListParameter<float> iqSpecialRefPara = this.m_data.SafeGet<SAListParameter<float>>("IqSpecialRef");


                if (iqSpecialRefPara.Value.Length == 0)
                    return;

                GenCurrPLPIdealConstellation();

                if (iqSpecialRefPara != null && iqSpecialRefPara.Value.Length > 2)
                {
                    int iRefCount = iqSpecialRefPara.Value.Length + m_idealDataConstln.Length;
                    m_iqRefTrace = new float[iRefCount];
                    int iPt = 0;

                    if (((IDataObject)this.m_data.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.Overview))
                    {
                        for (int i = 0; i < iqSpecialRefPara.Value.Length && iPt < m_iqRefTrace.Length; i++)
                            m_iqRefTrace[iPt++] = Convert.ToSingle(iqSpecialRefPara.Value[i]);
                    }

                    for (int i = 0; (i < m_idealDataConstln.Length) && (iPt < m_iqRefTrace.Length); i++)
                        m_iqRefTrace[iPt++] = m_idealDataConstln[i];

                    // The same trimming applies: in a non-Overview view only the ideal points are
                    // written, so iPt is less than the allocation.
                    if (iPt == m_iqRefTrace.Length)
                        m_PolarGraph.CData.SymStates = m_iqRefTrace;
                    else
                    {
                        float[] m_iqRefTrace1 = new float[iPt];

                        for (int i = 0; i < iPt; i++)
                            m_iqRefTrace1[i] = m_iqRefTrace[i];

                        m_PolarGraph.CData.SymStates = m_iqRefTrace1;
                    }

                    m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Hexagon;
                    m_PolarGraph.CDraw.SymStateSize = 5;
                }
            }
        }

        /// <summary>
        /// To Update all the graph on IqResultPolarControl
        /// </summary>
        public void DrawResults()
        {
            //Update PLP Lable Color
            UpdatePLPLabelColors();
            // The label shows the PLPID parameter. UpdatePLPLabelColors has already set its
            // visibility and colours.
            m_currPLP.Text = "PLP ID - " + ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLPID")).Value.ToString();

            // Order matters: the trace update sets m_SymbolColorData, m_traceLength and
            // m_IqTraceDisplay, which the lines below hand to the graph.
            OnIqTraceUpdated();
            OnIqRefTraceUpdated();

            m_PolarGraph.IsSymbolOn = true;
            // The colour table follows the graph's theme (see GetColorTable) and is set before the
            // codes that refer to it are assigned.
            m_PolarGraph.CDraw.SetSegColors(GetColorTable(this.m_PolarGraph));

            //copy trace color
            if (m_SymbolColorData != null && m_SymbolColorData.Length != 0)
                m_PolarGraph.CData.Segs = m_SymbolColorData;

            // Uses the final displayed count. After an early return in OnIqTraceUpdated this is
            // the count left over from that call.
            m_PolarGraph.CData[0].SegCount = m_traceLength;

            // Hides the measured trace whenever the last update did not write it, such as on
            // missing data or an L1 decode error during auto tune.
            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;

            // One full refresh after the trace, symbol states and segment colours are all in
            // place.
            m_PolarGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);

        }


        #endregion Member Functions

        #region TMFramework overridable methods
        /// <summary>
        /// Subscribes to DirtyMarker changes and calls the handler once, so the marker matches the
        /// current value without waiting for a change.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            ((IDataObject)dirtyMarker).AfterValueChanged += m_dirtyMarkerHandler;

            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Must be paired with ControlActivate, because it removes the same stored delegate.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            ((IDataObject)dirtyMarker).AfterValueChanged -= m_dirtyMarkerHandler;

            // Drops the trace buffers while inactive. The next OnIqTraceUpdated reallocates them
            // because of its null checks.
            m_iTrace = null;
            m_qTrace = null;
            m_iTraceDisp = null;
            m_qTraceDisp = null;
        }
        #endregion

        #region event handlers

        /// <summary>
        /// invoked when "dirty" marker boolean changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The graph work is queued through ControlsHelper.SafeBeginInvoke on this control
            // rather than run inline, and the parameter value is read again when the queued work
            // runs.
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(
                delegate()
                {
                    IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                    // The marker's visibility follows the boolean parameter. Invalidate(false)
                    // redraws the graph without invalidating child controls.
                    m_PolarGraph.DirtyMarker.Visible = ((IParameter<bool>)dirtyMarker).Value;
                    m_PolarGraph.Invalidate(false);
                }
            ));
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Update PLP label colors depends on the graph background color
        /// </summary>
       private void UpdatePLPLabelColors()
        {
            // The label is shown only when both ScreenAnnotState and SystemAnnotations are true.
            if (((((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("ScreenAnnotState")).Value == false)
                    || ((IParameter<bool>)this.m_data.SafeGet<IBooleanParameter>("SystemAnnotations")).Value == false))
            {
                m_currPLP.Visible = false;
            }
            else
            {
                m_currPLP.Visible = true;
            }

            // Copies the graph background, so the label blends with it.
            this.m_currPLP.BackColor = (Color)this.DefaultGraph.BackColor;

            // White text on a black background, black text on anything else.
            if (this.m_currPLP.BackColor == Color.Black)
            {
                this.m_currPLP.ForeColor = Color.White;
            }
            else
            {
                this.m_currPLP.ForeColor = Color.Black;
            }
        }
        #endregion

        #region Misc
        /// <summary>
        /// Returns the color table for this graph, depending on the current theme
        /// </summary>
        /// <returns>Color</returns>
        static public Color[] GetColorTable(DisplayBase graph)
        {
            // The two flat themes get the flat palette. Every other theme gets the 3D palette.
            switch (graph.Themes.CurrentValue)
            {
                case Agilent.SA.Graph.ColorThemes.Type.BrightFlat:
                case Agilent.SA.Graph.ColorThemes.Type.BrokenWhiteFlat:
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColorsFlat;
                default:
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColors3D;
            }
        }

        /// <summary>
        /// Apply Color on the data, separate by the symbol type
        /// </summary>
        private void ApplyColor(int dataType, int index)
        {
            // Maps DataType values to the colour codes that the Overview filter groups by: 0→81,
            // 1→3, 2→15 and 3→70 (pilot flag), 4→40 (L1-pre), 5→45 (L1-post), and 6 or anything
            // else →60 (data).
            switch (dataType)
            {
                case 0:
                    m_SymbolColorData_tmp[index] = 81;
                    break;
                case 1:
                    m_SymbolColorData_tmp[index] = 3;
                    break;
                case 2:
                    m_SymbolColorData_tmp[index] = 15;
                    break;
                case 3:
                    m_SymbolColorData_tmp[index] = 70;
                    break;
                case 4:
                    m_SymbolColorData_tmp[index] = 40;
                    break;
                case 5:
                    m_SymbolColorData_tmp[index] = 45;
                    break;
                // Unknown types fall into the data colour group, so they follow DataConstlnFlag in
                // the Overview filter.
                case 6:
                default:
                    m_SymbolColorData_tmp[index] = 60;
                    break;

            }
        }

        /// <summary>
        /// Generate Ideal constellation data for current PLP
        /// </summary>
        private void GenCurrPLPIdealConstellation()
        {
            // The current PLP's index selects both its modulation and its rotation flag.
            int iPlpIndex = ((IParameter<int>)this.m_data.SafeGet<IIntParameter>("PLPIndex")).Value;

            int LtotWord;
            float fScale;
            float cosOffset29, sinOffset29;

            // Holds the odd levels of one axis in descending order. Only the first LtotWord
            // entries are used.
            float[] fBitMap = new float[8];

            // The modulation selects the number of levels per quadrant axis, the scale and the
            // rotation pair.
            int modType = this.m_data.SafeGet<SAListParameter<int>>("PLP Modulation Vec").Value[iPlpIndex];

            switch (modType)
            {
                case (int)enumT2FEC_Type.MOD_QPSK:
                // Values that are not one of the four listed modulations build the QPSK grid.
                default:
                    LtotWord = 1;
                    fScale = scaleQPSK;
                    cosOffset29 = cos29;
                    sinOffset29 = sin29;

                    fBitMap[0] = 1.0f;

                    break;

                case (int)enumT2FEC_Type.MOD_16QAM:
                    // 16QAM has two levels per quadrant axis, 3 and 1, so 4 × 2 × 2 = 16 points
                    // result.
                    LtotWord = 2;
                    fScale = scale16QAM;
                    cosOffset29 = cos16_8;
                    sinOffset29 = sin16_8;

                    fBitMap[0] = 3.0f;
                    fBitMap[1] = 1.0f;

                    break;

                case (int)enumT2FEC_Type.MOD_64QAM:
                    // 64QAM uses levels 7, 5, 3 and 1 per quadrant axis.
                    LtotWord = 4;
                    fScale = scale64QAM;
                    cosOffset29 = cos8_6;
                    sinOffset29 = sin8_6;

                    fBitMap[0] = 7.0f;
                    fBitMap[1] = 5.0f;
                    fBitMap[2] = 3.0f;
                    fBitMap[3] = 1.0f;

                    break;

                case (int)enumT2FEC_Type.MOD_256QAM:
                    // 256QAM uses the eight odd levels from 15 down to 1 per quadrant axis.
                    LtotWord = 8;
                    fScale = scale256QAM;
                    cosOffset29 = cos_atan1_16;
                    sinOffset29 = sin_atan1_16;

                    fBitMap[0] = 15.0f;
                    fBitMap[1] = 13.0f;
                    fBitMap[2] = 11.0f;
                    fBitMap[3] = 9.0f;
                    fBitMap[4] = 7.0f;
                    fBitMap[5] = 5.0f;
                    fBitMap[6] = 3.0f;
                    fBitMap[7] = 1.0f;

                    break;

            }

            int x = 0;

            // Four quadrants × LtotWord² points × 2 values. For example, 16QAM gives 32 floats, or
            // 16 points.
            m_idealDataConstln = new float[4 * LtotWord * LtotWord * 2];

            // Rotation is taken from the per-PLP flag for this PLP, not from the PLP Rotation
            // parameter read elsewhere.
            if (this.m_data.SafeGet<SAListParameter<bool>>("Vector-PLP Rotation").Value[iPlpIndex] == false)
            {
                for (int qIndex = 0; qIndex < LtotWord; qIndex++)
                {
                    for (int iIndex = 0; iIndex < LtotWord; iIndex++)
                    {
                        // Each (qIndex, iIndex) step emits one point per quadrant. Negative
                        // coordinates use the level at the loop index; positive ones use the
                        // mirrored index LtotWord - index - 1. For 16QAM with both indexes 0 this
                        // gives (-0.949, -0.949), (-0.949, 0.316), (0.316, -0.949) and (0.316,
                        // 0.316).
                        m_idealDataConstln[x++] = (-1.0f * fBitMap[qIndex] * fScale);
                        m_idealDataConstln[x++] = (-1.0f * fBitMap[iIndex] * fScale);

                        m_idealDataConstln[x++] = (-1.0f * fBitMap[qIndex] * fScale);
                        m_idealDataConstln[x++] = (1.0f * fBitMap[LtotWord - iIndex - 1]) * fScale;

                        m_idealDataConstln[x++] = (1.0f * fBitMap[LtotWord - qIndex - 1] * fScale);
                        m_idealDataConstln[x++] = (-1.0f * fBitMap[iIndex] * fScale);

                        m_idealDataConstln[x++] = (1.0f * (fBitMap[LtotWord - qIndex - 1]) * fScale);
                        m_idealDataConstln[x++] = (1.0f * (fBitMap[LtotWord - iIndex - 1]) * fScale);
                    }
                }
            }
            else
            {
                for (int qIndex = 0; qIndex < LtotWord; qIndex++)
                {
                    for (int iIndex = 0; iIndex < LtotWord; iIndex++)
                    {
                        // Rotates each unrotated pair (a, b) to (a·cos − b·sin, a·sin + b·cos).
                        // For QPSK, a = b = -0.7071 gives about (-0.2756, -0.9613).
                        m_idealDataConstln[x++] = ((-1.0f * fBitMap[qIndex] * fScale) * cosOffset29) - ((-1.0f * fBitMap[iIndex] * fScale) * sinOffset29);
                        m_idealDataConstln[x++] = ((-1.0f * fBitMap[qIndex] * fScale) * sinOffset29) + ((-1.0f * fBitMap[iIndex] * fScale) * cosOffset29);

                        m_idealDataConstln[x++] = ((-1.0f * fBitMap[qIndex] * fScale) * cosOffset29) - ((1.0f * fBitMap[LtotWord - iIndex - 1]) * fScale * sinOffset29);
                        m_idealDataConstln[x++] = ((-1.0f * fBitMap[qIndex] * fScale) * sinOffset29) + ((1.0f * fBitMap[LtotWord - iIndex - 1] * fScale) * cosOffset29);

                        m_idealDataConstln[x++] = (1.0f * fBitMap[LtotWord - qIndex - 1] * fScale * cosOffset29) - ((-1.0f * fBitMap[iIndex] * fScale) * sinOffset29);
                        m_idealDataConstln[x++] = (1.0f * fBitMap[LtotWord - qIndex - 1] * fScale * sinOffset29) + ((-1.0f * fBitMap[iIndex] * fScale) * cosOffset29);

                        m_idealDataConstln[x++] = (1.0f * fBitMap[LtotWord - qIndex - 1] * fScale * cosOffset29) - ((1.0f * fBitMap[LtotWord - iIndex - 1] * fScale) * sinOffset29);
                        m_idealDataConstln[x++] = (1.0f * fBitMap[LtotWord - qIndex - 1] * fScale * sinOffset29) + ((1.0f * fBitMap[LtotWord - iIndex - 1] * fScale) * cosOffset29);
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the graph that DrawResults fills, which is also the control's DefaultGraph.
        /// </summary>
        public ConstellationGraph PolarGraph
        {
            get
            {
                return m_PolarGraph;
            }
        }
        #endregion Misc
    }
}
