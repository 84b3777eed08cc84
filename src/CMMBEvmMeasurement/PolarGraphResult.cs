/*
 * Shows measured I/Q data from the measurement's data dictionary as a constellation graph, with a
 * timeslot label underneath. Each point gets a segment code that marks pilot positions and
 * carriers outside the selected range. DrawResults drives each refresh: it sets label and title
 * visibility from the annotation switches, reloads the measured and reference traces through
 * OnIqTraceUpdated and OnIqRefTraceUpdated, then hands the codes, color table and point count to
 * the graph. The measured trace arrives as interleaved I,Q floats and is split into m_iTrace and
 * m_qTrace, which are reused while their length is unchanged; m_traceLength and m_SymbolColorData
 * carry the result from loading to drawing. ControlActivate and ControlInactivate attach and
 * detach the DirtyMarker listener, and ControlInactivate, like ReleaseResources, drops the trace
 * buffers so the next load reallocates them.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.AMPMUtlities;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement 
{
    [System.ComponentModel.DesignerCategory("")]
    public class PolarGraphResult : ResultControl
    {
        public const int IQ_SHORTARRAY_MAX = 84986;
        /// <summary>
        /// Cap on the number of I/Q pairs drawn or used as reference states; 9228 is three blocks
        /// of the 3076 carriers that OnIqTraceUpdated codes per block, so a capped trace yields
        /// exactly three whole blocks.
        /// </summary>
        public const int IQ_POLARRESULT_MAX = 9228;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Number of I/Q pairs held in m_iTrace and m_qTrace; set by OnIqTraceUpdated and read by
        /// DrawResults as the segment count.
        /// </summary>
        int m_traceLength = 0;
        IDoubleParameter m_RmsEvm;
        SpannedArray<float> m_iTrace = null;
        SpannedArray<float> m_qTrace = null;
        /// <summary>
        /// Interleaved I,Q reference points handed to the graph as symbol states; replaced by a new
        /// array on each accepted reference update.
        /// </summary>
        private float[] m_iqRefTrace;
        /// <summary>
        /// True only after the last OnIqTraceUpdated pushed data into the graph; DrawResults uses
        /// it to switch the trace on or off.
        /// </summary>
        private bool m_IqTraceDisplay = false;
        /// <summary>
        /// Carrier range that OnIqTraceUpdated maps to in-block indices; carriers outside it get
        /// segment code 0.
        /// </summary>
        IIntParameter m_StartCarrier;
        IIntParameter m_StopCarrier;
        /// <summary>
        /// Timeslot whose data is drawn when the measurement type is not MRCD; also shown in the
        /// timeslot label.
        /// </summary>
        IIntParameter m_TSIndex;

        #region Private variables

        IMeasurement m_ParentMeas = null;
        IDataDictionary m_data = null;
        CMMBEvmViewContainer m_ParentDisplay = null;
        IResultsView m_ParentView = null;

        // Constellation graph symbol data
        short[] m_SymbolColorData = null;

        // Graph to display Polar view
        ConstellationGraph m_PolarGraph = null;

        /// <summary>
        /// Bottom-docked label whose text, visibility and colors are rewritten on each DrawResults.
        /// </summary>
        private Label m_currTS;

        #endregion

        #region Constructor

        /// <summary>
        /// General constructor for IQ polar display
        /// </summary>
        public PolarGraphResult(IMeasurement parent, CMMBEvmViewContainer display, IResultsView view)
            :base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // To support skins, set the graph title by name
            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            // Measurement object
            m_ParentMeas = parent;
            // Cached so every later parameter lookup in this class goes through the parent
            // measurement's dictionary.
            m_data = m_ParentMeas.DataDictionary;
            m_ParentDisplay = display;
            m_ParentView = view;

            // Initialize to no trace
            m_traceLength = 0;
            m_IqTraceDisplay = false;

            // Retrieve params
            m_RmsEvm        = m_data.SafeGet<IDoubleParameter>("EVM");
            // The parameter objects are fetched once and kept, so later reads of Value see current
            // settings without another lookup.
            m_StartCarrier  = m_data.SafeGet<IIntParameter>("Start Carrier Number");
            m_StopCarrier   = m_data.SafeGet<IIntParameter>("Stop Carrier Number");
            m_TSIndex       = m_data.SafeGet<IIntParameter>("Timeslot Index");


            // Start with empty buffers rather than null; OnIqTraceUpdated replaces them when the
            // incoming length differs.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);

            // Polar graph configuration
            InitializePolarGraph(); 

            // There is no "CurrentDisplay" in the base class, so the default graph is set here
            this.DefaultGraph = m_PolarGraph;

            // Created once and kept in a field so that ControlInactivate removes the same delegate
            // instance that ControlActivate added.
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and only on an explicit Dispose rather
            // than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release references to large arrays and framework resources.
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the buffers is enough here: OnIqTraceUpdated reallocates any null buffer
            // before writing to it.
            m_iTrace = null;
            m_qTrace = null;

            // The field becomes an empty array rather than null; OnIqRefTraceUpdated allocates a
            // fresh one on the next accepted update.
            m_iqRefTrace = new float[0];

            // Allow the graph to use its own memory management process.
            m_PolarGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.m_currTS = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_PolarGraph
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(0)));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.NormalAutoLimits;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Both;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NormalDraw;
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Pilot;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Divisions;
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = 2;
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Divisions;
            this.m_PolarGraph.GridYTicks = 2;
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_PolarGraph.SclXDataMax = 255.75;
            this.m_PolarGraph.SclXDataMin = 0;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.NormalXAxis;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.I;
            this.m_PolarGraph.SclYMax = 1.5;
            this.m_PolarGraph.SclYMin = -1.5;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.NormalYAxis;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PolarGraph.YCenter = null;
            // 
            // m_currTS
            // 
            this.m_currTS.BackColor = System.Drawing.Color.Transparent;
            this.m_currTS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_currTS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_currTS.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_currTS.Location = new System.Drawing.Point(260, 600);
            this.m_currTS.Name = "m_currTS";
            this.m_currTS.Size = new System.Drawing.Size(500, 25);
            this.m_currTS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_currTS.TabIndex = 9;
            this.m_currTS.Text = "Current Timeslot# ";
            // 
            // IqMeasuredPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Controls.Add(this.m_currTS);
            this.Name = "IqMeasuredPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_currTS, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region Polar Graph configuration

        /// <summary>
        /// Initialize the Polar graph
        /// </summary>
        private void InitializePolarGraph()
        {
            // Trace setup
            m_PolarGraph.Traces[0].Label.Name = "I/Q Polar";

            // Graph setup
            m_PolarGraph.SetUpXRange(0, 65535);  // max index of timeslot
            // Y range repeats the designer's -1.5 to 1.5, while the X range replaces the
            // designer's 255.75 maximum.
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            // Configure connector type
            m_PolarGraph.CData.PointsPerSymbol = 1;
            // One point per symbol on both axes, so each I/Q pair is its own symbol and lines up
            // one-to-one with an entry of m_SymbolColorData.
            m_PolarGraph.CData.XPointsPerSymbol = 1;

            // Symbols
            m_PolarGraph.CDraw.SymType = SymbolDrawType.SegmentColors;
            // SegmentColors makes the draw engine color points from the segment codes that
            // DrawResults assigns to CData.Segs.
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            // No state shape until reference data arrives; OnIqRefTraceUpdated switches this to
            // Pilot.
            m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;

            // Show graticule lines
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.CScale.YCoordinate = YCoordType.Phase;
        }


        #endregion

        /// <summary>
        /// Called from DrawResults to load the measured trace: it picks the I/Q pairs for the
        /// current measurement type, builds a segment code for every pair, and pushes the pairs to
        /// the graph only when the data dictionary marks them as valid.
        /// </summary>
        public void OnIqTraceUpdated()
        {
            // Cleared first so an early return leaves the trace marked as not shown.
            m_IqTraceDisplay = false;

            SAListParameter<float> iqTrace = m_data.SafeGet<SAListParameter<float>>("IqMeas");

            // An empty result leaves the buffers, m_traceLength and segment codes from the
            // previous call unchanged.
            if (iqTrace.Value.Length == 0)
                return;

            int startIdx;
            int stopIdx;
            // Maps carrier numbers to indices within one 3076-carrier block. Positive starts and
            // non-negative stops are offset by 1537, others by 1538: start -1538 gives 0, stop
            // 1538 gives 3075, and carrier 1 gives 1538 while carrier -1 gives 1537, so carrier 0
            // has no slot.
            startIdx = (m_StartCarrier.Value > 0) ? m_StartCarrier.Value + 1538 - 1 : m_StartCarrier.Value + 1538;
            stopIdx = (m_StopCarrier.Value >= 0) ? m_StopCarrier.Value + 1538 - 1 : m_StopCarrier.Value + 1538;	

            if (iqTrace != null)
            {
                {
                    // MRCD uses the whole buffer as one run of interleaved I,Q floats and hides
                    // the timeslot label.
                    if (m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.enumMRCD))
                    {
                        m_currTS.Visible = false;
                        int numPts = iqTrace.Value.Length / 2;
                        // Example: 20000 floats give 10000 pairs, capped to 9228.
                        m_traceLength = (numPts > IQ_POLARRESULT_MAX) ? IQ_POLARRESULT_MAX : numPts;
                        // Buffers are reallocated only when the length changes, so updates of the
                        // same size reuse them.
                        if (m_iTrace == null || (m_iTrace.Length != m_traceLength))
                        {
                            m_iTrace = new SpannedArray<float>(m_traceLength);
                        }
                        if (m_qTrace == null || (m_qTrace.Length != m_traceLength))
                        {
                            m_qTrace = new SpannedArray<float>(m_traceLength);
                        }
                        for (int index = 0; index < m_traceLength; index++)
                        {
                            m_iTrace[index] = iqTrace.Value[index * 2];
                            m_qTrace[index] = iqTrace.Value[index * 2 + 1];
                        }
                    }
                    else
                    {
                        // The label shows only when both annotation switches are on.
                        if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value
                       || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
                        {
                            m_currTS.Visible = false;
                        }
                        else
                        {
                            m_currTS.Visible = true;
                        }
                        // Index of the first timeslot held in the buffer; the wanted slot is
                        // located relative to it.
                        int currTSStart = m_data.SafeGet<IIntParameter>("Current TS Start").Value;

                        // Floats per timeslot, which is 6152 I/Q pairs.
                        int TSLEN = 12304;
                        // Requires the whole slot to be present. Example: TSIndex 3 with start 1
                        // gives offset 2 * 12304 = 24608 and needs at least 36912 floats. If the
                        // buffer is shorter, the buffers and m_traceLength keep their previous
                        // values.
                        if (iqTrace.Value.Length >= (m_TSIndex.Value - currTSStart + 1) * TSLEN)
                        {
                            {
                                // Temporary copy of the chosen slot; it always ends up TSLEN long.
                                SpannedArray<float> ts = new SpannedArray<float>(0);
                                if (ts == null || (ts.Length != TSLEN))
                                {
                                    ts = new SpannedArray<float>(TSLEN);
                                }
                                for (int index = 0; index < TSLEN; index++)
                                {
                                    ts[index] = iqTrace.Value[(m_TSIndex.Value - currTSStart) * TSLEN + index];
                                }
                                int numPts = TSLEN / 2;
                                // 6152 pairs is under the cap, so all are kept, which is exactly
                                // two 3076-carrier blocks.
                                m_traceLength = (numPts > IQ_POLARRESULT_MAX) ? IQ_POLARRESULT_MAX : numPts;
                                if (m_iTrace == null || (m_iTrace.Length != m_traceLength))
                                {
                                    m_iTrace = new SpannedArray<float>(m_traceLength);
                                }
                                if (m_qTrace == null || (m_qTrace.Length != m_traceLength))
                                {
                                    m_qTrace = new SpannedArray<float>(m_traceLength);
                                }
                                for (int index = 0; index < m_traceLength; index++)
                                {
                                    m_iTrace[index] = ts[index * 2];
                                    m_qTrace[index] = ts[index * 2 + 1];
                                }
                            }
                        }
                    }


                    // This constellation graph contains a horizontal line for the symbol connecting the I and Q dots...
                    // generate an array of symbol color data only once, unless the trace is changing in length
                    if (m_SymbolColorData == null || (m_SymbolColorData.Length != m_traceLength))
                    {
                        // Reallocated only on a length change; every entry is rewritten below, so
                        // reuse leaves no stale codes.
                        m_SymbolColorData = new short[m_traceLength];
                    }

                    // Data points initialization with RangeCheck color
                    for (int nRcIndex = 0; nRcIndex < m_traceLength; nRcIndex++)
                    {
                        // Default code for every point; pilot and out-of-range positions overwrite
                        // it below.
                        m_SymbolColorData[nRcIndex] = 60;
                    }

                    // The trace is treated as consecutive blocks of numSubcarrier points, and
                    // codes are placed per block at positions taken from the Utilities location
                    // tables.
                    const int numPilots = 82;
                    const int scatPilots = 384;
                    const int numTimeDataSymbol = 53;
                    const int numSubcarrier = 3076;

                    // Integer division drops any partial trailing block, whose points keep the
                    // default code. With the 9228 cap this is at most 3 blocks; the timeslot path
                    // gives 2.
                    int numChan = m_traceLength / numSubcarrier;
                    int pilotColor, scatPilotColor;
                    int chan;
                    for (chan = 0; chan < numChan; chan++)
                    {
                        // Block index numTimeDataSymbol - 1 (52) takes the notch-aware branch;
                        // every other block takes the regular layout.
                        if (chan != numTimeDataSymbol - 1)
                        {
                            for (int i = 0; i < numPilots; i++)
                            {
                                // Table positions at or above 1538 (half of 3076) move down by
                                // one, matching the carrier-0 gap in the index mapping. Example:
                                // in block 1, position 100 becomes 3176 and position 1600 becomes
                                // 4675.
                                if (Utilities.ContPilotLoc8M[i] < numSubcarrier / 2)
                                    pilotColor = chan * numSubcarrier + Utilities.ContPilotLoc8M[i];
                                else
                                    pilotColor = chan * numSubcarrier + Utilities.ContPilotLoc8M[i] - 1;
                                // Pilot codes can later be overwritten with 0 when the carrier
                                // falls outside the selected range.
                                m_SymbolColorData[pilotColor] = 40;
                            }

                            for (int k = 0; k < scatPilots; k++)
                            {
                                {

                                    // Even blocks take positions from ScatPilotLocEven8M and odd
                                    // blocks from ScatPilotLocOdd8M, with the same minus-one shift
                                    // above the midpoint.
                                    if (chan % 2 == 0)
                                    {
                                        if (Utilities.ScatPilotLocEven8M[k] < numSubcarrier / 2)
                                            scatPilotColor = chan * numSubcarrier + Utilities.ScatPilotLocEven8M[k];
                                        else
                                            scatPilotColor = chan * numSubcarrier + Utilities.ScatPilotLocEven8M[k] - 1;
                                    }
                                    else
                                    {
                                        if (Utilities.ScatPilotLocEven8M[k] < numSubcarrier / 2)
                                            scatPilotColor = chan * numSubcarrier + Utilities.ScatPilotLocOdd8M[k];
                                        else
                                            scatPilotColor = chan * numSubcarrier + Utilities.ScatPilotLocOdd8M[k] - 1;
                                    }
                                }

                                // Scattered pilots are written after continuous pilots, so a
                                // position present in both tables ends with code 81.
                                m_SymbolColorData[scatPilotColor] = 81;
                            }

                            //adjacent guard band channles
                            for (int i = 0; i < numSubcarrier; i++)
                            {
                                // Runs after the pilot loops so carriers outside startIdx..stopIdx
                                // get 0 even when they are pilots. Example: start 1 and stop 1538
                                // give 1538..3075, so the lower 1538 points of each block become
                                // 0.
                                if (i < startIdx || i > stopIdx)
                                {
                                    pilotColor = chan * numSubcarrier + i;
                                    m_SymbolColorData[pilotColor] = 0;
                                }
                            }
                        }
                        else//This channel has no data, only pilots and notches
                        {

                            // Positions in this block are shifted by how many notch positions
                            // (PadLoc) lie before them, instead of the single midpoint shift used
                            // in the regular layout.
                            int currPadLoc = 0;
                            int firstChannelSym = 13;//The number of valid Scattered Pilots
                            int scatPilotUnused = 4;//The number of un-used Continuous Pilots

                            int numPads = 90;// num of Notches


                            // The first 37 continuous and first 179 scattered pilots sit before
                            // any notch and are used unshifted.
                            for (int i = 0; i < numPilots / 2 - scatPilotUnused; i++)
                            {
                                pilotColor = chan * numSubcarrier + Utilities.ContPilotLoc8M[i];
                                m_SymbolColorData[pilotColor] = 40;
                            }

                            for (int j = 0; j < scatPilots / 2 - firstChannelSym; j++)
                            {
                                pilotColor = chan * numSubcarrier + Utilities.ScatPilotLocEven8M[j];
                                m_SymbolColorData[pilotColor] = 81;
                            }

                            currPadLoc = 0;

                            // currPadLoc counts PadLoc entries below the current pilot position
                            // and is not reset between pilots, so the scan relies on both tables
                            // being ascending. Example: if two notches lie below position L, the
                            // pilot lands at L - 2.
                            for (int i = numPilots / 2 - scatPilotUnused; i < numPilots / 2; i++)
                            {
                                for (int j = currPadLoc; j < numPads; j++)
                                {
                                    if (Utilities.ContPilotLoc8M[i] <= Utilities.PadLoc[j])
                                        break;
                                    currPadLoc++;
                                }

                                pilotColor = chan * numSubcarrier + Utilities.ContPilotLoc8M[i] - currPadLoc;
                                m_SymbolColorData[pilotColor] = 40;
                            }

                            // Restarted for the scattered-pilot table, which is scanned against
                            // the notches from the beginning.
                            currPadLoc = 0;

                            for (int k = scatPilots / 2 - firstChannelSym; k < scatPilots / 2; k++)
                            {
                                for (int j = currPadLoc; j < numPads; j++)
                                {
                                    if (Utilities.ScatPilotLocEven8M[k] <= Utilities.PadLoc[j])
                                        break;
                                    currPadLoc++;
                                }

                                pilotColor = chan * numSubcarrier + Utilities.ScatPilotLocEven8M[k] - currPadLoc;
                                m_SymbolColorData[pilotColor] = 81;
                            }

                            // Upper-half pilots shift by all 90 notches plus one, i.e. 91 places.
                            for (int i = numPilots / 2; i < numPilots; i++)
                            {
                                pilotColor = chan * numSubcarrier + Utilities.ContPilotLoc8M[i] - numPads - 1;
                                m_SymbolColorData[pilotColor] = 40;
                            }

                            for (int k = scatPilots / 2; k < scatPilots; k++)
                            {
                                pilotColor = chan * numSubcarrier + Utilities.ScatPilotLocEven8M[k] - numPads - 1;
                                m_SymbolColorData[pilotColor] = 81;
                            }
                        }
                    }//end of "for each channel"
                }

               
                // Don't let trace length exceed graph pointsPerTs
                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;

                // NumValidPoints was just set from m_traceLength, so this tests for a nonempty
                // trace; the graph is updated only with both buffers present and InvalidLCH false,
                // otherwise the flag stays false and DrawResults hides the trace.
                if (m_PolarGraph.Traces[0].NumValidPoints > 0
                 && m_iTrace != null
                 && m_qTrace != null
                 && !m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value)
                {
					// For SCH without frame sync the data is not pushed, leaving the graph's
					// previous points in place but the trace flagged off.
					if(m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.enumSCH)
						&&!m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value)
						m_IqTraceDisplay = false;
					else
					{
						m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
						// IqTrace data no longer "old"
						m_IqTraceDisplay = true;
					}
                }
                else
                {
					m_IqTraceDisplay = false;
                }

            }
        }

        /// <summary>
        /// Maps the line/dot display choice to the graph's line and symbol switches; any other enum
        /// value leaves both switches as they are.
        /// </summary>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.VecConstlnEnumLineAndDot:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;

                case VecConstlnEnum.VecConstlnEnumLineOnly:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;

                case VecConstlnEnum.VecConstlnEnumDotOnly:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
            }
        }

        /// <summary>
        /// Called from the measurement when we have new I/Q symbol (Reference) data
        /// to be updated.
        /// </summary>
        public void OnIqRefTraceUpdated()
        {
            // Reference points are read as interleaved I,Q floats like the measured trace.
            SAListParameter<float> iqRefTrace = m_data.SafeGet<SAListParameter<float>>("IqRef");

            if (iqRefTrace.Value.Length == 0)
                return;

            // More than 2 floats are needed; shorter data keeps the previous reference states. An
            // odd trailing float is dropped by the pair count below.
            if (iqRefTrace != null && iqRefTrace.Value.Length > 2)
            {
                int numPts = iqRefTrace.Value.Length / 2;
                int newLength = (numPts > IQ_POLARRESULT_MAX) ? IQ_POLARRESULT_MAX : numPts;

                // A new array each time, sized to whole pairs after the cap: 20000 floats give
                // 10000 pairs, capped to 9228, so 18456 floats are copied.
                m_iqRefTrace = new float[2 * newLength];

                for (int index = 0; index < (2 * newLength); index++)
                {
                    m_iqRefTrace[index] = Convert.ToSingle(iqRefTrace.Value[index]);
                }

                // draw the specified symbol
                m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Pilot;
                // The graph draws these points as Pilot-shaped states of size 5 over the measured
                // trace.
                m_PolarGraph.CData.SymStates = m_iqRefTrace;
                m_PolarGraph.CDraw.SymStateSize = 5f;
            }
        }

        /// <summary>
        /// Called by the CMMBEvmViewContainer to refresh data to new measurement results
        /// </summary>
        public void DrawResults()
        {
            // Timeslot color hashing
            UpdateTSColors();

            // Update TimeSlot Display
            if (m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.External1))
            {
                // An External1 trigger takes precedence over the measurement type and shows the
                // synced slot number; if no branch matches, the text stays as it was.
                m_currTS.Text = "Current Timeslot# " + m_data.SafeGet<IIntParameter>("SyncCurrentSlot").Value.ToString();
            }
            else if (m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.enumLCH))
            {
                m_currTS.Text = "Current Timeslot# " + m_TSIndex.Value.ToString();
            }
            else if (m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.enumSCH) == true)
            {
                if (m_data.SafeGet<IEnumParameter>("PLCHType").Value.Equals(enumPLCHType.CLCH) == true)
                {
                    m_currTS.Text = "Current Timeslot# " + m_TSIndex.Value.ToString() + " in CLCH";
                }
                else
                {
                    // The SLCH number is appended with no separator, so slot 5 of SLCH 2 reads
                    // "Current Timeslot# 5 in SLCH2".
                    m_currTS.Text = "Current Timeslot# " + m_TSIndex.Value.ToString() + " in SLCH"
                                    + m_data.SafeGet<IIntParameter>("SLCH Number").Value.ToString();
                }
            }


            // Update Graph Title
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value
                || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_PolarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }
            // Show / Hide IQ Trace
            if (m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value
                || (m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.enumSCH)
                    && !m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
            {
                // Hidden when InvalidLCH is set or SCH lacks frame sync; otherwise follows
                // m_IqTraceDisplay as left by the previous OnIqTraceUpdated, since the new load
                // runs below.
                m_PolarGraph.Traces[0].On = false;
            }
            else
            {
                m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            }

            // Load new data
            OnIqTraceUpdated();
            // Reference data is loaded after the measured trace; both only change graph data,
            // which the Refresh at the end draws.
            OnIqRefTraceUpdated();

            // Update symbol options
            m_PolarGraph.IsSymbolOn = true;
            // The color table is chosen from the graph's current theme, so a theme change takes
            // effect on the next DrawResults.
            m_PolarGraph.CDraw.SetSegColors(GetColorTable(m_PolarGraph));
            // An empty code array is not assigned, so the graph keeps its previous codes.
            if (m_SymbolColorData != null && m_SymbolColorData.Length != 0)
            {
                m_PolarGraph.CData.Segs = m_SymbolColorData;
            }
            // Connect all points in the trace
            m_PolarGraph.CData[0].SegCount = m_traceLength;

            // Refresh graph
            m_PolarGraph.Refresh();
        }

        /// <summary>
        /// Sets the timeslot label's visibility from the annotation switches and gives it the
        /// graph's background with a contrasting text color.
        /// </summary>
        private void UpdateTSColors()
        {
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value
             || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
				m_currTS.Visible = false;
            }
			else
			{
				m_currTS.Visible = true;
			}

            // Only a pure black background gets white text; every other background, including dark
            // non-black ones, gets black text.
            m_currTS.BackColor = this.DefaultGraph.BackColor;
            // based on user back color, pick text color
            if (m_currTS.BackColor == System.Drawing.Color.Black)
            {
                m_currTS.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                m_currTS.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Get color table (always for symbols).  Refactored into a static method because it's 
        /// generally useful.  Should be static and used by any result
        /// that wants to draw its graph only that color scheme.
        /// 
        /// The table tells the DrawEngine what colors to use when drawing scatter plots and
        /// idividual symbols (colors of preamble, data types modulated by differing constellations,
        /// etc.)
        /// </summary>
        /// <param name="graph">Used to figure out background theme/color</param>
        /// <returns></returns>
        public static System.Drawing.Color[] GetColorTable(DisplayBase graph)
        {
            // Instead of using GetTrace(3).LogColors which is set for dots & lines, 
            // we want the 5 symbol colors (either bright flat or bright 3D sets)
            switch (graph.Themes.CurrentValue)
            {
                // Both flat themes use the flat palette; every other theme falls back to the 3D
                // palette.
                case Agilent.SA.Graph.ColorThemes.Type.BlackFlatResults:
                case Agilent.SA.Graph.ColorThemes.Type.BlueFlatResults:
                    return OfdmaColorUtilities.BrightColorsFlat;

                default:
                    return OfdmaColorUtilities.BrightColors3D;
            }
        }


        /// <summary>
        /// Represent polar graph (a little misnomer - it's actually constellation graph)
        /// </summary>
        public ConstellationGraph PolarGraph
        {
            get { return m_PolarGraph; }
        }

        /// <summary>
        /// Called when this control is first added to the forms controls list
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad( e );
        }
        private EventHandler m_dirtyMarkerHandler;
        /// <summary>
        /// Called when MeasUIResultsView wants this control to reattach to its
        /// data at its new location (or at 0th location if the measurement was changed).
        /// </summary>
        public new void ControlActivate()
        {
            // DataAccess parameter this plot depends on
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Subscribed on activation, then synced once so the marker reflects any change made
            // while inactive.
            param.AfterValueChanged += m_dirtyMarkerHandler;

            // sync
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public new void ControlInactivate()
        {
            // DataAccess parameter this plot depends on
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // After the handler is removed the buffers are dropped; the next OnIqTraceUpdated
            // allocates new ones, and if the timeslot path skips its copy they stay null and the
            // graph is not updated.
            param.AfterValueChanged -= m_dirtyMarkerHandler;

            m_iTrace = null;
            m_qTrace = null;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // Work is queued through ControlsHelper.SafeBeginInvoke onto this control; the
            // parameter is read when the delegate runs, not when the event fired, so the latest
            // value is shown.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_PolarGraph.DirtyMarker.Visible = param.Value;
                // Invalidate(false) repaints the graph without invalidating its child controls.
                m_PolarGraph.Invalidate(false);
            });
        }
    }
}
