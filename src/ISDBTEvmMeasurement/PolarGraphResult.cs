/*
 * Shows the measured I/Q points of an ISDB-T EVM measurement on a constellation graph, with the
 * reference constellation points drawn over them. The constructor wires the control to the parent
 * measurement's data dictionary. DrawResults is the main entry point: it rebuilds the measured
 * trace and the per-point colour data (OnIqTraceUpdated), then the reference diamond points
 * (OnIqRefTraceUpdated), then pushes colours, segment count and trace visibility into the graph
 * and repaints. The I/Q arrays, colour data and trace length are fields shared across these steps,
 * so DrawResults depends on the trace update running before the graph is configured.
 * ControlActivate and ControlInactivate attach and detach the dirty-marker listener.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Display = Agilent.SA.Graph.DrawEngine.Display;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Result control that shows the measured I/Q points on a polar graph.
    /// </summary>
    [DesignerCategory("")]
    public class PolarGraphResult : ResultControl
    {
        /// <summary>
        /// Upper bound on the number of points copied into the measured I/Q trace; both branches of
        /// OnIqTraceUpdated clamp the computed trace length to it.
        /// </summary>
        private const int IQ_SHORTARRAY_MAX = 84986;

        #region Object Variables ***********************************************

        /// <summary>
        /// for designer
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Length of the Traces for Results Points
        /// </summary>
        int m_traceLength;

        /// <summary>
        /// Data dictionary reference
        /// </summary>
        private IDoubleParameter m_RmsEvm;

        /// <summary>
        /// Array of Results I points
        /// </summary>
        private SpannedArray<float> m_iTrace;

        /// <summary>
        /// Array of Results Q points
        /// </summary>
        private SpannedArray<float> m_qTrace;

        /// <summary>
        /// Array of Reference Trace points
        /// </summary>
        float[] m_iqRefTrace;

        /// <summary>
        /// IQ Trace to be Displayed or not
        /// </summary>
        bool m_IqTraceDisplay;

        /// <summary>
        /// Parent Measurement
        /// </summary>
        IMeasurement m_ParentMeas;

        /// <summary>
        /// Data dictionary reference
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// Parent Display where the result is presented
        /// </summary>
        ISDBTEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// Parent view where the display is presented
        /// </summary>
        IResultsView m_ParentView;

        /// <summary>
        /// Array to hold symbol color data for demodulation symbol colors
        /// </summary>
        short[] m_SymbolColorData;

        /// <summary>
        /// The hardware polar graph to display the results
        /// </summary>
        private ConstellationGraph m_PolarGraph;

        /// <summary>
        /// Member to handle the event.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        #endregion

        #region Constructors/Destructor ************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Measurement Parent</param>
        /// <param name="display">Presentation Parent with views</param>
        /// <param name="view">Controlling view this display is in</param>
        public PolarGraphResult(IMeasurement parent, ISDBTEvmViewContainer display, IResultsView view)
        {
            // Must run first because it creates m_PolarGraph, which the next line and
            // InitializePolarGraph both dereference.
            InitializeComponent();
            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            // Save pointers
            m_ParentMeas = parent;
            // The parent measurement must also implement IDataContainer; every parameter this
            // control reads later comes from this dictionary.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            m_ParentDisplay = display;
            m_ParentView = view;

            // The trace starts empty and hidden until OnIqTraceUpdated finds data to show.
            m_traceLength = 0;
            m_IqTraceDisplay = false;

            // Data dictionary
            m_RmsEvm = m_data.SafeGet<IDoubleParameter>("EVM");

            // initialize segment data
            m_iTrace = new SpannedArray<float>(0);
            // Zero-length buffers; OnIqTraceUpdated replaces them whenever the required length
            // differs or they are null.
            m_qTrace = new SpannedArray<float>(0);

            // Runs after InitializeComponent, so its axis ranges and symbol settings override the
            // designer values for the same graph.
            this.InitializePolarGraph();
            this.DefaultGraph = m_PolarGraph;

            // create event delegate handled.
            m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the graph is released as a child
            // control by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release our traces so that we don't keep data around and hold onto memory.
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the buffers is harmless for later draws because OnIqTraceUpdated
            // reallocates them when it finds them null.
            m_iTrace = null;
            m_qTrace = null;
            // An empty array rather than null, so a later DrawResults that cannot rebuild the
            // reference points hands the graph an empty reference list.
            m_iqRefTrace = new float[0];
            m_PolarGraph.Traces.ReleaseResources();
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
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
            this.m_PolarGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PolarGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.ScaleFree));
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PolarGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.ScaleFree));
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PolarGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Full));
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
            this.m_PolarGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PolarGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.None));
            this.m_PolarGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))))); //GPSA Yellow
            this.m_PolarGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Connect));
            this.m_PolarGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None));
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.None));
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.None));
            this.m_PolarGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_PolarGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.None));
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Diamond));
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None));
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PolarGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Full));
            this.m_PolarGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Divisions));
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Divisions));
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.MrkDiamond));
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Divisions));
            this.m_PolarGraph.SclXDataMax = 255.75D;
            this.m_PolarGraph.SclXDataMin = 0D;
            this.m_PolarGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Linear));
            this.m_PolarGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.HorzLines));
            this.m_PolarGraph.SclYMax = 1.5D;
            this.m_PolarGraph.SclYMin = -1.5D;
            this.m_PolarGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Linear));
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PolarGraph.YCenter = null;
            // 
            // IqMeasuredPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "IqMeasuredPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the parameters for the polar graph.
        /// </summary>
        private void InitializePolarGraph()
        {
            // Both axes are set symmetric-free here: X spans 0..65535 and Y spans -1.5..1.5,
            // replacing the designer's X maximum of 255.75.
            this.m_PolarGraph.Traces[0].Label.Name = "I/Q Polar";

            // Initialize the polar graph's X and Y axis based on the default modulation.
            this.m_PolarGraph.SetUpXRange(0.0, 65535);
            this.m_PolarGraph.SetUpYRange(-1.5, 1.5);                    // Symbol points plus room for EVM

            // Symbol colors are individual per symbol via seg data.
            // IQ trace
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;
            // Measured points are drawn as single-pixel markers (ShapeSize 1); reference-state
            // diamonds stay off until OnIqRefTraceUpdated switches them to Diamond with size 5.
            m_PolarGraph.CDraw.SymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)SymbolDrawType.Markers;
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)StateType.None;
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.DivisionUnits;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// After computation has completed new values are stored in the data dictionary. Handler
        /// method for "after value changed" event.
        /// </summary>
        public void OnIqTraceUpdated()
        {
            // Cleared up front so that every early exit below leaves the trace hidden; only a
            // successful copy of at least one point sets it back to true.
            m_IqTraceDisplay = false;
            SAListParameter<float> tempIqMeasOut = m_data.SafeGet<SAListParameter<float>>("IqMeas");
            SAListParameter<float> tempIqAllRef = m_data.SafeGet<SAListParameter<float>>("IqAllRef");

            // With no measured data the method returns before touching m_traceLength or the colour
            // array, so those keep their values from the previous update.
            if (tempIqMeasOut.Value.Length == 0)
                return;

            // Copy SAListParameter to array for graph
            if (tempIqMeasOut != null)
            {
                // Segment index selects which block of symbols the carrier filter below is applied
                // to.
                int segmentNum = m_data.SafeGet<IIntParameter>("Segment Num").Value;

                int symbolPerSeg;
                // The mode enum is unboxed to its integer value; 1 gives 108 symbols per segment,
                // 2 gives 216, and any other value 432. Example: mode 2 with segment 1 gives
                // symbolStart = 1*216 + 1 = 217.
                switch ((int)(object)m_data.SafeGet<IEnumParameter>("Mode").Value)
                {
                    case 1:
                        symbolPerSeg = 108;
                        break;
                    case 2:
                        symbolPerSeg = 216;
                        break;
                    default:
                        symbolPerSeg = 432;
                        break;
                }
                int symbolStart = segmentNum * symbolPerSeg + 1;

                int startCarrierNum = m_data.SafeGet<IIntParameter>("StartCarrNum").Value;
                int stopCarrierNum = m_data.SafeGet<IIntParameter>("StopCarrNum").Value;
                // Inclusive count, so carriers 0..107 give 108.
                int carrierCount = stopCarrierNum - startCarrierNum + 1;

                // Every standard other than ISDBTSB sizes the trace by carriers times demodulated
                // symbols; ISDBTSB sizes it by carriers times a fixed 4.
                if (!(m_data.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTSB))
                {
                    int offset = 0;
                    // Example: 108 carriers and 100 demodulated symbols give 10800 points, below
                    // the cap, so m_traceLength becomes 10800; any product at or above the cap is
                    // clamped to it.
                    int numDemodSymbols = m_data.SafeGet<IIntParameter>("NumDemodSymbols").Value;

                    // Check the length of trace is in limitation of 
                    if (carrierCount * numDemodSymbols < IQ_SHORTARRAY_MAX)
                        m_traceLength = carrierCount * numDemodSymbols;
                    else
                        m_traceLength = IQ_SHORTARRAY_MAX;

                    // Buffers are reused when the length already matches, which avoids
                    // reallocation on every update.
                    if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                        m_iTrace = new SpannedArray<float>(m_traceLength);

                    if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                        m_qTrace = new SpannedArray<float>(m_traceLength);

                    if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                        m_SymbolColorData = new short[m_traceLength];

                    // symbolCount can end below m_traceLength when fewer points fall inside the
                    // carrier range. The tail then keeps values from an earlier update, or zeros,
                    // so only the first symbolCount points are handed to the graph.
                    int symbolCount = 0;
                    // Only put Symbol which is in the traceLength.
                    for (int i = 0; i < tempIqMeasOut.Value.Length / 2; i++)
                    {
                        // The measured list is interleaved I,Q pairs, so i indexes complex points.
                        // A point is kept when i modulo symbolStart lies in the inclusive carrier
                        // range and space remains. Example: symbolStart 217, i = 300 gives 300 %
                        // 217 = 83, kept when 83 lies between start and stop carrier.
                        if ((i % symbolStart) >= (startCarrierNum - offset) &&
                            (i % symbolStart) <= (stopCarrierNum - offset) &&
                            symbolCount < this.m_iTrace.Length)
                        {
                            m_iTrace[symbolCount] = tempIqMeasOut.Value[i * 2];
                            m_qTrace[symbolCount] = tempIqMeasOut.Value[i * 2 + 1];
                            // IqAllRef is read at the same pair index as IqMeas, so it must hold
                            // at least as many values as the measured list for every kept point; a
                            // zero Q component there marks the point yellow, anything else blue.
                            if(tempIqAllRef.Value[i*2+1] == 0) // Reference Symbol: Yellow
                            {
                                m_SymbolColorData[symbolCount] = (short)ConstellationGraph.SegColors.Yellow;
                            }
                            else // Data Symbol: Blue
                            {
                                m_SymbolColorData[symbolCount] = (short)ConstellationGraph.SegColors.Blue;
                            }
                            symbolCount++;
                        }
                    }
                    // The trace length becomes the number of points actually kept, which
                    // DrawResults then uses as the segment count for the colour data.
                    m_traceLength = symbolCount;
                }
                else                // ISDBTSB case : certain carrier are measured but discard guard carrier unrelated to the TMCC calculation.
                {
                    // Keep all start and stop carrier in Reference Trace.
                    // Should remove Guard carrier in Pilot trace and data Trace 
                    // should always remove guard.
                    int symbolPerCarrier = 4;
                    
                    // Check the length of trace is in limitation of 
                    if (carrierCount * symbolPerCarrier < IQ_SHORTARRAY_MAX)
                        m_traceLength = carrierCount * symbolPerCarrier;
                    else
                        m_traceLength = IQ_SHORTARRAY_MAX;

                    // Same reuse rule as the other branch: reallocate only when the length changed
                    // or the buffer was released.
                    if (m_iTrace == null || this.m_iTrace.Length != m_traceLength)
                        m_iTrace = new SpannedArray<float>(m_traceLength);

                    if (m_qTrace == null || this.m_qTrace.Length != m_traceLength)
                        m_qTrace = new SpannedArray<float>(m_traceLength);

                    if (m_SymbolColorData == null || this.m_SymbolColorData.Length != m_traceLength)
                        this.m_SymbolColorData = new short[this.m_traceLength];

                    int symbolCount = 0;
                    for (int i = 0; i < tempIqMeasOut.Value.Length / 2; i++)
                    {
                        // Unlike the other branch, the carrier bounds are compared without an
                        // offset; the selection, cap check and colouring are otherwise the same.
                        if ((i % symbolStart) >= startCarrierNum &&
                            (i % symbolStart) <= stopCarrierNum &&
                            symbolCount < this.m_iTrace.Length)
                        {
                            m_iTrace[symbolCount] = tempIqMeasOut.Value[i * 2];
                            m_qTrace[symbolCount] = tempIqMeasOut.Value[i * 2 + 1];

                            if (tempIqAllRef.Value[i * 2 + 1] == 0)
                            {
                                m_SymbolColorData[symbolCount] = (short)ConstellationGraph.SegColors.Yellow;
                            }
                            else
                            {
                                m_SymbolColorData[symbolCount] = (short)ConstellationGraph.SegColors.Blue;
                            }
                            symbolCount++;
                        }
                    }
                    m_traceLength = symbolCount;
                }
                // The graph reads only the first NumValidPoints entries, so stale tail values in
                // the reused buffers are never drawn.
                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
                // An update that kept no points leaves the trace switched off rather than pushing
                // an empty complex trace.
                if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                    m_IqTraceDisplay = false;
            }
        }

        /// <summary>
        /// After reference points have been calculated get them and display them on the graph.
        /// </summary>
        public void OnIqRefTraceUpdated()
        {
            // IqRef holds interleaved I,Q reference points grouped by modulation: BPSK first, then
            // DQPSK, 16QAM and 64QAM blocks.
            SAListParameter<float> tempIqRefOut = m_data.SafeGet<SAListParameter<float>>("IqRef");
            if (tempIqRefOut.Value.Length == 0)
                return;

            // send off the symbols to the polar graph's reference symbols
            if (tempIqRefOut != null && tempIqRefOut.Value.Length > 2)
            {
                // About the TMCC(Vector-Seg Num Per Layer) and modulation type definition(ISDBT_T and SB : refer to ARIB ST-B31, ISDBTSB: refer to ARIB STD-B46).
                // For ISDBT_T, Vector-Seg Num can be from 0 and 1 to 3, so the length of vector is: 0,4,12 or 16 
                // For ISDBT_SB, Vector-Seg Num has only 0 and 1, sometimes 2, the length of vector is : 0,4,8
                // For ISDBT_TSB, Vector-Seg Num has only 0 and 1, the length of vector is : 0,4
                // Layer modulation is always 3.

                if (!(m_data.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTSB))
                {
                    // Segment Num doubles as the vector segment count for the TSB sub-case below,
                    // where only the values 3 and 1 build the per-layer arrays.
                    IIntParameter vectorSegNum = m_data.SafeGet<IIntParameter>("Segment Num");
                    IEnumParameter radioStd = m_data.SafeGet<IEnumParameter>("Radio Std");

                    // Per-layer segment counts; used below to stop the layer scan at the first
                    // layer with zero segments.
                    SAListParameter<int> tmccArray = new SAListParameter<int>();
                    int layerAVectorSegNum = m_data.SafeGet<IIntParameter>("Layer A Segment Count").Value;
                    int layerBVectorSegNum = m_data.SafeGet<IIntParameter>("Layer B Segment Count").Value;
                    int layerCVectorSegNum = m_data.SafeGet<IIntParameter>("Layer C Segment Count").Value;
                    
                    // For ISDBTTSB the Tsb-specific counts replace the general ones just read, and
                    // only two layers (value 3) or one layer (value 1) are listed.
                    if (radioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTTSB))
                    {
                        layerAVectorSegNum = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                        layerBVectorSegNum = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value;
                        if (vectorSegNum.Value == 3)
                        {
                            int[] tmccArrayValue = new int[] { layerAVectorSegNum, layerBVectorSegNum };
                            tmccArray.Value = new SAListValue<int>(tmccArrayValue);
                        }
                        else if (vectorSegNum.Value == 1)
                        {
                            int[] tmccArrayValue = new int[] { layerAVectorSegNum };
                            tmccArray.Value = new SAListValue<int>(tmccArrayValue);
                        }
                    }
                    else
                    {
                        int[] tmccArrayValue = new int[] { layerAVectorSegNum, layerBVectorSegNum, layerCVectorSegNum };
                        tmccArray.Value = new SAListValue<int>(tmccArrayValue);
                    }

                    // Per-layer modulation codes built with the same layer count as tmccArray, so
                    // both arrays are indexed together in the scan below.
                    SAListParameter<int> tmccModOrderArray = new SAListParameter<int>();

                    int layerAModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer A Mod Type").Value;
                    int layerBModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer B Mod Type").Value;
                    int layerCModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer C Mod Type").Value;

                    if (radioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTTSB))
                    {
                        layerAModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                        layerBModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;
                        if (vectorSegNum.Value == 3)
                        {
                            int[] tmccModOrderArrayValue = new int[] { layerAModOrder, layerBModOrder };
                            tmccModOrderArray.Value = new SAListValue<int>(tmccModOrderArrayValue);
                        }
                        else
                        {
                            int[] tmccModOrderArrayValue = new int[] { layerAModOrder };
                            tmccModOrderArray.Value = new SAListValue<int>(tmccModOrderArrayValue);
                        }
                    }
                    else
                    {
                        int[] tmccModOrderArrayValue = new int[] { layerAModOrder, layerBModOrder, layerCModOrder };
                        tmccModOrderArray.Value = new SAListValue<int>(tmccModOrderArrayValue);
                    }
                    // Per-segment modulation codes, a second source for the set of modulations
                    // present; unused entries remain zero and match no modulation case.
                    SAListParameter<int> tmccModOrderPerSeg = new SAListParameter<int>();
                    if (radioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTTSB))
                    {
                        layerAVectorSegNum = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                        layerBVectorSegNum = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value;
                        layerAModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                        layerBModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;

                        if (vectorSegNum.Value == 3)
                        {
                            // Three slots; layer A fills the first layerAVectorSegNum entries and
                            // layer B the next ones. Example: A=1, B=2 gives [A, B, B].
                            int[] tmccModOrderArrayValPerSeg = new int[3];

                            for (int i = 0; i < layerAVectorSegNum; i++)
                                tmccModOrderArrayValPerSeg[i] = layerAModOrder;

                            for (int i = layerAVectorSegNum; i < (layerAVectorSegNum + layerBVectorSegNum); i++)
                                tmccModOrderArrayValPerSeg[i] = layerBModOrder;

                            tmccModOrderPerSeg.Value = new SAListValue<int>(tmccModOrderArrayValPerSeg);
                        }
                        else if (vectorSegNum.Value == 1)
                        {
                            int[] tmccModOrderArrayValPerSeg = new int[] { layerAModOrder };
                            tmccModOrderPerSeg.Value = new SAListValue<int>(tmccModOrderArrayValPerSeg);
                        }
                    }
                    else
                    {
                        layerAVectorSegNum = m_data.SafeGet<IIntParameter>("Layer A Segment Count").Value;
                        layerBVectorSegNum = m_data.SafeGet<IIntParameter>("Layer B Segment Count").Value;
                        layerCVectorSegNum = m_data.SafeGet<IIntParameter>("Layer C Segment Count").Value;

                        layerAModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer A Mod Type").Value;
                        layerBModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer B Mod Type").Value;
                        layerCModOrder = (int)(object)m_data.SafeGet<IEnumParameter>("Layer C Mod Type").Value;

                        // Create Layer Modulation Order per segment.
                        int[] tmccModOrderArrayValPerSeg = new int[13];

                        // Example: A=1, B=12, C=0 gives entry 0 set to layer A's code and entries
                        // 1..12 to layer B's; with fewer segments the tail stays zero.
                        for (int i = 0; i < layerAVectorSegNum; i++)
                            tmccModOrderArrayValPerSeg[i] = layerAModOrder;

                        for (int i = layerAVectorSegNum; i < (layerAVectorSegNum + layerBVectorSegNum); i++)
                            tmccModOrderArrayValPerSeg[i] = layerBModOrder;

                        for (int i = (layerAVectorSegNum + layerBVectorSegNum); i < (layerAVectorSegNum + layerBVectorSegNum + layerCVectorSegNum); i++)
                            tmccModOrderArrayValPerSeg[i] = layerBModOrder;

                        tmccModOrderPerSeg.Value = new SAListValue<int>(tmccModOrderArrayValPerSeg);
                    }

                    // Flags record which modulations appear in any layer or segment; they decide
                    // which reference blocks are copied below.
                    bool DQPSK = false;
                    bool QAM16 = false;
                    bool QAM64 = false;

                    // Does at least one exist of various modulation?
                    for (int i = 0; i < tmccModOrderArray.Value.Length && tmccArray.Value[i] != 0; i++)
                    {
                        // Codes 1, 2 and 3 map to DQPSK, 16QAM and 64QAM; any other code adds
                        // nothing. The scan ends at the first layer with zero segments and exits
                        // early once all three flags are set.
                        switch (tmccModOrderArray.Value[i])
                        {
                            case 1:
                                DQPSK = true;
                                break;
                            case 2:
                                QAM16 = true;
                                break;
                            case 3:
                                QAM64 = true;
                                break;
                        }
                        if (DQPSK && QAM16 && QAM64)
                            break;
                    }
                    // The per-segment scan can add modulations the layer scan missed, because it
                    // does not stop at zero-count layers.
                    for (int i = 0; i < tmccModOrderPerSeg.Value.Length; i++)
                    {
                        switch (tmccModOrderPerSeg.Value[i])
                        {
                            case 1:
                                DQPSK = true;
                                break;
                            case 2:
                                QAM16 = true;
                                break;
                            case 3:
                                QAM64 = true;
                                break;
                        }
                        if (DQPSK && QAM16 && QAM64)
                            break;
                    }

                    // 2 for BPSK pilot 
                    int reflectedSymbolSize = 2;
                    // Point count in complex values, not floats. Example: DQPSK and 64QAM present
                    // give 2 + 4 + 64 = 70 points, so 140 floats are needed.
                    if (DQPSK)
                        reflectedSymbolSize += 4;
                    if (QAM16)
                        reflectedSymbolSize += 16;
                    if (QAM64)
                        reflectedSymbolSize += 64;
                    // reflectedSymbolSize is numbers of component(I and Q).

                    // Always check length to make sure of the validity of index.
                    if (tempIqRefOut.Value.Length >= reflectedSymbolSize * 2)
                    {
                        // Packs only the blocks present, in order, into a fresh array; if the
                        // length check above fails, m_iqRefTrace keeps its previous contents and
                        // those are still handed to the graph.
                        m_iqRefTrace = new float[reflectedSymbolSize * 2];
                        int start = 0;
                        int end = 4;
                        int allStart = 0;
                        // 4 for the minimum BPSK, which always exist in ISDBT, include Pilot, Auxiliary, AC1, AC2, Pilot carriers.
                        for (int idx = start; idx < end; idx++)
                        {
                            m_iqRefTrace[idx] = tempIqRefOut.Value[idx];
                        }
                        start = end; // Start from the 5th Vector element. index : 4
                        // The first four floats (two BPSK points) are always copied; source and
                        // destination indices match until a block is skipped.
                        if (DQPSK)
                        {
                            end += 8;
                            for (int idx = start; idx < end; idx++)
                            {
                                m_iqRefTrace[idx] = tempIqRefOut.Value[idx];
                            }
                        }
                        else
                            allStart += 8;

                        start = end;
                        // Example with DQPSK and 64QAM present: no 16QAM, so allStart becomes 32
                        // and the 64QAM block fills destination 12..139 from source 44..171.
                        if (QAM16)
                        {
                            end += 32;
                            for (int idx = start; idx < end; idx++)
                            {
                                m_iqRefTrace[idx] = tempIqRefOut.Value[idx + allStart];
                            }
                        }
                        else
                            allStart += 32;

                        start = end;
                        // 64QAM is the last block, so no offset is accumulated after it.
                        if (QAM64)
                        {
                            end += 128;
                            for (int idx = start; idx < end; idx++)
                            {
                                m_iqRefTrace[idx] = tempIqRefOut.Value[idx + allStart];
                            }
                        }
                    }
                }
                else // TSB case. Some subscarrier has specific layer attribution. 
                {
                    // The ISDBTSB branch reads ready-made per-layer and per-segment lists from the
                    // dictionary instead of assembling them from individual parameters.
                    SAListParameter<int> vectorSegNumPerLayer = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");
                    SAListParameter<int> layerModOrder = m_data.SafeGet<SAListParameter<int>>("Modulation Per Layer");
                    SAListParameter<int> modOrderPerSeg = m_data.SafeGet<SAListParameter<int>>("Modulation Per Seg");

                    bool DQPSK = false;
                    bool QAM16 = false;
                    bool QAM64 = false;

                    // Does one exist of various modulation?
                    for (int i = 0; i < layerModOrder.Value.Length && vectorSegNumPerLayer.Value[i] != 0; i++)
                    {
                        // Same code-to-modulation mapping and stopping rules as the other branch:
                        // stop at the first zero-count layer and exit once all three are found.
                        switch (layerModOrder.Value[i])
                        {
                            case 1:
                                DQPSK = true;
                                break;
                            case 2:
                                QAM16 = true;
                                break;
                            case 3:
                                QAM64 = true;
                                break;
                        }
                        if (DQPSK && QAM16 && QAM64)
                            break;
                    }
                    // Per-segment codes are scanned in full; zero or unknown codes set no flag.
                    for (int i = 0; i < modOrderPerSeg.Value.Length; i++)
                    {
                        switch (modOrderPerSeg.Value[i])
                        {
                            case 1:
                                DQPSK = true;
                                break;
                            case 2:
                                QAM16 = true;
                                break;
                            case 3:
                                QAM64 = true;
                                break;
                        }
                        if (DQPSK && QAM16 && QAM64)
                            break;
                    }

                    // 2 for BPSK pilot 
                    int reflectedSymbolSize = 2;
                    // Same sizing rule: 2 BPSK points plus 4, 16 or 64 for each modulation found.
                    if (DQPSK)
                        reflectedSymbolSize += 4;
                    if (QAM16)
                        reflectedSymbolSize += 16;
                    if (QAM64)
                        reflectedSymbolSize += 64;
                    // reflectedSymbolSize is numbers of component(I and Q).

                    // Always check length to make sure of the validity of index.
                    if (tempIqRefOut.Value.Length >= reflectedSymbolSize * 2)
                    {
                        // Identical block-packing to the other branch, including the running
                        // source offset for skipped blocks.
                        m_iqRefTrace = new float[reflectedSymbolSize * 2];
                        int start = 0;
                        int end = 4;
                        int allStart = 0;
                        // 4 for the minimum BPSK, which always exist in ISDBT, include Pilot, Auxiliary, AC1, AC2, Pilot carriers.
                        for (int idx = start; idx < end; idx++)
                        {
                            m_iqRefTrace[idx] = tempIqRefOut.Value[idx];
                        }
                        start = end; // Start from the 5th Vector element. index : 4
                        if (DQPSK)
                        {
                            end += 8;
                            for (int idx = start; idx < end; idx++)
                            {
                                m_iqRefTrace[idx] = tempIqRefOut.Value[idx];
                            }
                        }
                        else
                            allStart += 8;

                        start = end;
                        if (QAM16)
                        {
                            end += 32;
                            for (int idx = start; idx < end; idx++)
                            {
                                m_iqRefTrace[idx] = tempIqRefOut.Value[idx + allStart];
                            }
                        }
                        else
                            allStart += 32;

                        start = end;
                        if (QAM64)
                        {
                            end += 128;
                            for (int idx = start; idx < end; idx++)
                            {
                                m_iqRefTrace[idx] = tempIqRefOut.Value[idx + allStart];
                            }
                        }
                    }
                }
                // Reference points are drawn as 5-unit diamonds once this method gets past its
                // length checks; the constructor leaves them hidden.
                m_PolarGraph.CDraw.SymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)StateType.Diamond;
                m_PolarGraph.CData.SymStates = m_iqRefTrace;
                m_PolarGraph.CDraw.SymStateSize = 5.0F;
            }
        }

        /// <summary>
        /// Draws the Results as requested.
        /// </summary>
        public void DrawResults()
        {
            // Show or hide the title depending on the setting for the individual control and the overall system setting.
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                // The title is hidden when either the per-screen or the system-wide annotation
                // flag is off; it shows only when both are on.
                m_PolarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }

            // Must run before the graph settings below, because it sets m_traceLength,
            // m_SymbolColorData and m_IqTraceDisplay, which those settings read.
            OnIqTraceUpdated();
            OnIqRefTraceUpdated();

            m_PolarGraph.IsSymbolOn = true;

            // Colour table depends on the current theme; the short codes in m_SymbolColorData
            // index into it.
            m_PolarGraph.CDraw.SetSegColors(GetColorTable(m_PolarGraph));
             //Update the demodulation colors
            if (m_SymbolColorData != null && m_SymbolColorData.Length != 0) //Check to make sure the data is valid before using it
                m_PolarGraph.CData.Segs = m_SymbolColorData;
            
            // Colour segments are limited to the points actually kept by the last trace update.
            m_PolarGraph.CData[0].SegCount = m_traceLength;
            // Hides the trace whenever the last update produced no points or found no data.
            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            m_PolarGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.AllPaint);
        }

        /// <summary>
        /// Get the universal color table for Polar Graphs
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public static System.Drawing.Color[] GetColorTable(DisplayBase graph)
        {
            // Flat themes, black or white background, get the flat palette; every other theme
            // falls back to the 3D palette.
            switch (graph.Themes.CurrentValue)
            {
                case Agilent.SA.Graph.ColorThemes.Type.BlackgroundFlat:
                case Agilent.SA.Graph.ColorThemes.Type.WhitegroundFlat:
                    // flat themes use the flat colors.
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColorsFlat;
            } // switch

            // default to present theme
            return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColors3D;
        }
        #endregion

        #region Public Interface

        /// <summary>
        /// The Polar Graph drawing engine object.
        /// </summary>
        public ConstellationGraph PolarGraph
        {
            get
            {
                return m_PolarGraph;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Process the ControlActivate notification.
        /// </summary>
        public void ControlActivate()
        {
            // Subscribes to changes of the dirty flag, then applies its current value once so the
            // marker is correct immediately on activation.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Process the ControlInactivate notification.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removes the same delegate instance added in ControlActivate.
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            // Releases the trace buffers while inactive; OnIqTraceUpdated reallocates them on the
            // next update.
            m_iTrace = null;
            m_qTrace = null;
            return;
        }

        /// <summary>
        /// Process the dirtyMarker value changed event.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments </param>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The marker update is queued through SafeBeginInvoke instead of running inline in the
            // event handler.
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
            // The flag is read again inside the queued delegate, so the marker reflects the value
            // at the moment the delegate runs, not when the event fired.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_PolarGraph.DirtyMarker.Visible = dirtyMarker.Value;

            m_PolarGraph.Invalidate(false);
            }));
        }
        #endregion
    }
}
