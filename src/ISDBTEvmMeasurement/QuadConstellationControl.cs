/*
 * Displays a measured I/Q constellation on one ConstellationGraph and overlays reference
 * constellation points on it. DrawResults is the entry point: it sets the title visibility, then
 * calls OnIqTraceUpdated, which copies a slice of the interleaved I/Q floats in "ResIqMeasData"
 * into m_iTrace/m_qTrace. It next calls OnIqRefTraceUpdated, which finds which of QPSK, 16QAM and
 * 64QAM occur in the selected part and copies those reference points from "IqRef" into
 * m_iqRefTrace. Both methods choose the slice from LayerSegSelect and branch on whether "Radio
 * Std" equals Tmm: other standards build the layout lists locally from per-layer counts, while Tmm
 * reads them from the data dictionary. ControlActivate subscribes LayerSeg_Changed and the
 * dirty-marker handler to dictionary parameters, and ControlInactivate removes them and drops the
 * trace buffers.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.OfdmaUtilities;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Summary description for QuadConstellationControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] //This prevents editing the component in the Form Editor.
    public class QuadConstellationControl : ResultControl
    {
        //===========================================================================
        #region Data Members

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Number of complex points now held in m_iTrace/m_qTrace and handed to the graph.
        /// OnIqTraceUpdated resets it to 0 before choosing a slice, so a selection that matches no
        /// branch leaves it at 0. DrawResults also uses it as the constellation segment count.
        /// </summary>
        private int m_traceLength;
        private Agilent.Common.MemoryManager.SpannedArray<float> m_iTrace;
        /// <summary>
        /// Q components, kept the same length as m_iTrace and index-aligned with it, so entry k of
        /// both arrays is one constellation point.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float> m_qTrace;
        /// <summary>
        /// Reference constellation as interleaved I,Q floats, holding only the QPSK, 16QAM and
        /// 64QAM groups found in the current selection, in that order. It stays unassigned until
        /// OnIqRefTraceUpdated fills it. ReleaseResources sets it to an empty array rather than
        /// null.
        /// </summary>
        private float[] m_iqRefTrace;
        /// <summary>
        /// The control's only graph. It is created in InitializeComponent, tuned in
        /// InitializePolarGraph and exposed as DefaultGraph and PolarGraph.
        /// </summary>
        private ConstellationGraph m_PolarGraph;
        /// <summary>
        /// True only when the last OnIqTraceUpdated produced at least one point. DrawResults copies
        /// it into Traces[0].On.
        /// </summary>
        private bool m_IqTraceDisplay;

        private IMeasurement m_ParentMeas = null;
        /// <summary>
        /// Every method here reads its parameters by name from this dictionary through SafeGet, so
        /// it must be set before any update or draw call.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_Data = null;
        private ISDBTEvmViewContainer m_ParentDisplay = null;
        private IResultsView m_ParentView = null;

        /// <summary>
        /// One delegate instance is kept so that ControlActivate and ControlInactivate add and
        /// remove the very same handler on the "DirtyMarker" parameter.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        #endregion //Data
        //===========================================================================
        #region Construction
        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="display"></param>
        /// <param name="view"></param>
        public QuadConstellationControl(IMeasurement parent, ISDBTEvmViewContainer display, IResultsView view)
        {
            // Must come first: it creates m_PolarGraph, which the title assignment below and
            // InitializePolarGraph both dereference.
            InitializeComponent();

            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            m_ParentMeas = parent;
            // The dictionary is taken from the parent once. A null parent makes this line throw a
            // NullReferenceException.
            m_Data = m_ParentMeas.DataDictionary;
            m_ParentDisplay = display;
            m_ParentView = view;

            // Starts with no trace data, so DrawResults switches the trace off until the first
            // update finds points.
            m_traceLength = 0;
            m_IqTraceDisplay = false;

            // Zero-length buffers rather than null. The first update with data sees a length
            // mismatch and allocates buffers of the right size.
            m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

            // Runs after InitializeComponent because it overrides some designer values, such as
            // the X range that is set there to 0..255.75.
            InitializePolarGraph();

            // The base ResultControl is given the polar graph as its default display.
            DefaultGraph = m_PolarGraph as DisplayBase;

            // The handler is built here but attached only in ControlActivate, so dirty-marker
            // changes before activation are not shown.
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the container is disposed only on an explicit Dispose
            // call, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// release resources
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the buffers is recoverable, because OnIqTraceUpdated re-creates null
            // buffers the next time it copies data.
            m_iTrace = null;
            m_qTrace = null;
            // An empty array rather than null, so the Length test at the end of
            // OnIqRefTraceUpdated sees zero and clears the graph's reference states.
            m_iqRefTrace = new float[0];
            // Also frees the graph's own trace storage. The control remains usable, because later
            // updates push data into Traces[0] again.
            m_PolarGraph.Traces.ReleaseResources();
        }

        #region Constructor Helper Methods
        /// <summary>
        /// Designer-style setup: creates the graph, applies its fixed appearance, docks it to fill
        /// the 840 by 616 control and puts it in the child order with _border. Layout is suspended
        /// while the properties are set and resumed without forcing a layout pass.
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

            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Decimal));
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Decimal));
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Single);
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
            this.m_PolarGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Inside));
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_PolarGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Points));
            this.m_PolarGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.UpperLimit));
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.FilledCircle));
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.RectangleQuarters));
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Rectangle));
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.FilledCircle));
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot));
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Single));
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Line));
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Line));
            this.m_PolarGraph.GridYTicks = ((short)(2));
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
            this.m_PolarGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.FilledDiamond));
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.LT;
            this.m_PolarGraph.SclXDataMax = 255.75;
            this.m_PolarGraph.SclXDataMin = 0;
            this.m_PolarGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.Linear;
            this.m_PolarGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.LOGPoynting;
            this.m_PolarGraph.SclYMax = 1.5;
            this.m_PolarGraph.SclYMin = -1.5;
            this.m_PolarGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.Linear;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PolarGraph.YCenter = null;
            //
            // QuadConstellationControl
            //

            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "Polar Graph";
            this.Size = new System.Drawing.Size(840, 616);
            //
            // Border
            //
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initialize Polar graph
        /// </summary>
        private void InitializePolarGraph()
        {
            // Widens the X range far beyond the designer's 255.75. Y is kept at ±1.5, the same as
            // SclYMin and SclYMax.
            m_PolarGraph.SetUpXRange(0, 65535);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            // Set up Constellation Data
            m_PolarGraph.CData.PointsPerSymbol = 1;
            // With one point per symbol on both axes, each I/Q pair pushed by OnIqTraceUpdated is
            // drawn as its own symbol.
            m_PolarGraph.CData.XPointsPerSymbol = 1;

            // Constellation Draw
            m_PolarGraph.CDraw.SymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.Data_as_Colors;
            // The colors then come from the data. DrawResults supplies the matching color table
            // through SetSegColors on every draw.
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            // This rectangle shape holds only until OnIqRefTraceUpdated finds reference points; it
            // then switches to filled circles of size 5.
            m_PolarGraph.CDraw.SymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Rectangle;

            // Constellation Graticule
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            // Turns on the graticule with its scale-per-division label.
            m_PolarGraph.GraticuleOn = true;

            // Constellation Scale
            m_PolarGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)Agilent.SA.Graph.DrawEngine.YCoordType.Power_1_4;
        }

        #endregion

        #endregion

        //===========================================================================

        #region Methods
        /// <summary>
        /// I/Q Trace updated
        /// </summary>
        public void OnIqTraceUpdated()
        {
            // Resetting before any early return means a missing or empty "ResIqMeasData" leaves
            // the display flag false. DrawResults then hides trace 0, although the graph keeps its
            // old points.
            m_IqTraceDisplay = false;
            m_traceLength = 0;

            // The selection parameters are read before the null checks below. SuperSegIndex is
            // copied by value once, so a change during this call is not seen.
            IEnumParameter LayerSegSelect = m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
            int SuperSegIndex = m_Data.SafeGet<IIntParameter>("SuperSegIndex").Value;
            IEnumParameter LayerIndex = m_Data.SafeGet<IEnumParameter>("LayerIndex");
            // SegInde holds the zero-based segment number used by the Segment selection and by the
            // range check in the Layer branch.
            IIntParameter SegInde = m_Data.SafeGet<IIntParameter>("SegIndex");
            IIntParameter SegNum = m_Data.SafeGet<IIntParameter>("Segment Num");

            SAListParameter<float> iqMeasData = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasData");

            //the carriers per segment, depending on the FFT size
            int InitialLen;
            // InitialLen is the carrier count of one segment for the current FFT size. Any value
            // other than the three listed sizes falls back to the 2048 count.
            switch ((int)m_Data.SafeGet<IEnumParameter>("FFT Size").Value)
            {
                case (int)FFTEnum.Size2048:
                    InitialLen = (int)ISDBTCarrierNumEnum.CarrierNumsOnFFT2048;
                    break;
                case (int)FFTEnum.Size4096:
                    InitialLen = (int)ISDBTCarrierNumEnum.CarrierNumsOnFFT4096;
                    break;
                case (int)FFTEnum.Size8192:
                    InitialLen = (int)ISDBTCarrierNumEnum.CarrierNumsOnFFT8192;
                    break;
                default:
                    InitialLen = (int)ISDBTCarrierNumEnum.CarrierNumsOnFFT2048;
                    break;
            }
            //the length per symbol: the carriers per segment * segment number
            int SegLenOnInitial = InitialLen * SegNum.Value;

            //the number of demodulated symbols
            int InitialLenOnSym = m_Data.SafeGet<IIntParameter>("NumDemodSymbols").Value;

            // Nothing is drawn from missing or empty data. The caller still sees m_traceLength 0
            // and m_IqTraceDisplay false.
            if (iqMeasData == null) return;
            if (iqMeasData.Value.Length == 0) return;

            //Main Type
            if (iqMeasData != null && iqMeasData.Value.Length > 2)
            {
                //ISDB-T
                if (!m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.Tmm))
                {
                    // This path covers every standard except Tmm. The super-segment layout is
                    // built here from the per-layer counts instead of being read from the
                    // dictionary.
                    IEnumParameter RadioStd = m_Data.SafeGet<IEnumParameter>("Radio Std");

                    //Data Range?
                    if (iqMeasData.Value.Length >= SegLenOnInitial * InitialLenOnSym * 2)
                    {
                        //ALL
                        if (LayerSegSelect.Value.Equals(LayerSegEnum.All))
                        {
                            // All: takes the smaller of four blocks' worth of points and the
                            // number of complex points present (floats/2). Example:
                            // SegLenOnInitial 1300 with 20000 floats gives min(5200, 10000) = 5200
                            // points copied from the start.
                            m_traceLength = (SegLenOnInitial * 4) < iqMeasData.Value.Length / 2 ?
                                (SegLenOnInitial * 4) : iqMeasData.Value.Length / 2;
                            // The buffers are reallocated only on a size change or after a
                            // release, so repeated draws of the same size reuse them.
                            if (m_iTrace == null || m_iTrace.Length != m_traceLength) m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                            if (m_qTrace == null || m_qTrace.Length != m_traceLength) m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                            for (int i = 0; i < m_traceLength; i++)
                            {
                                m_iTrace[i] = iqMeasData.Value[i * 2];
                                m_qTrace[i] = iqMeasData.Value[i * 2 + 1];

                            }
                        }
                        //Layer
                        else if (LayerSegSelect.Value.Equals(LayerSegEnum.Layer))
                        {
                            //The type of each superseg
                            SAListParameter<int> SuperSegTypeArray = new SAListParameter<int>();
                            // One-entry super-segment type list: FullSeg with SegNum 3 gives 2,
                            // FullSeg with SegNum 1 gives 1, and every other case, FullSeg with
                            // another count included, keeps 0.
                            int[] _ary2_ = new[] { 0 };

                            if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                            {
                                if (SegNum.Value == 3)
                                {
                                    _ary2_[0] = 2;
                                }
                                else if (SegNum.Value == 1)
                                {
                                    _ary2_[0] = 1;
                                }
                            }
                            else
                            {
                                _ary2_[0] = 0;
                            }
                            // The type and carrier lists each hold one entry, so the guard below
                            // admits SuperSegIndex 0 only. The summing loop then runs zero times,
                            // leaving SumSeg and TSBSeg at 0.
                            SuperSegTypeArray.Value = new SAListValue<int>(_ary2_);

                            //The number of segments per superSeg
                            SAListParameter<int> SuperSegCarriers = new SAListParameter<int>();
                            // Segment count of the single super-segment: 3 or 1 for FullSeg,
                            // depending on SegNum, and 13 for the other standards.
                            if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                            {
                                if (SegNum.Value == 3)
                                {
                                    int[] _ary1_ = new[] { 3 };
                                    SuperSegCarriers.Value = new SAListValue<int>(_ary1_);
                                }
                                else if (SegNum.Value == 1)
                                {
                                    int[] _ary1_ = new[] { 1 };
                                    SuperSegCarriers.Value = new SAListValue<int>(_ary1_);
                                }
                            }
                            else
                            {
                                int[] _ary1_ = new[] { 13 };
                                SuperSegCarriers.Value = new SAListValue<int>(_ary1_);
                            }

                            //Segment of each layer
                            SAListParameter<int> SuperSegSegments = new SAListParameter<int>();
                            // The general per-layer segment counts are read first. For FullSeg, A
                            // and B are replaced by the Tsb counts and C is not used.
                            int A = m_Data.SafeGet<IIntParameter>("Layer A Segment Count").Value;
                            int B = m_Data.SafeGet<IIntParameter>("Layer B Segment Count").Value;
                            int C = m_Data.SafeGet<IIntParameter>("Layer C Segment Count").Value;

                            if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                            {
                                A = m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                                B = m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value;

                                if (SegNum.Value == 3)
                                {
                                    // The list length follows the layout: two layers for FullSeg
                                    // with SegNum 3, one for SegNum 1, and three for other
                                    // standards. LayerEnum.C reads entry TSBSeg+1 and LayerEnum.D
                                    // reads entry TSBSeg+2.
                                    int[] _ary3_ = new[] { A, B };
                                    SuperSegSegments.Value = new SAListValue<int>(_ary3_);
                                }
                                else if (SegNum.Value == 1)
                                {
                                    int[] _ary3_ = new[] { A };
                                    SuperSegSegments.Value = new SAListValue<int>(_ary3_);
                                }
                            }
                            else
                            {
                                int[] _ary3_ = new[] { A, B, C };
                                SuperSegSegments.Value = new SAListValue<int>(_ary3_);
                            }

                            //SegCount?
                            if (SuperSegCarriers.Value.Length > SuperSegIndex &&
                                iqMeasData.Value.Length >= InitialLen * SegInde.Value * InitialLenOnSym)
                            {
                                //the sum seg of each superseg to the certain superseg
                                int SumSeg = 0;
                                //the sum seg of TSBs to the certain superseg
                                int TSBSeg = 0;

                                //find the certain superseg
                                for (int i = 0; i < SuperSegIndex; i++)
                                {
                                    // For each super-segment before the selected one, SumSeg adds
                                    // its segment count. TSBSeg advances by 3 for each type-0
                                    // entry, because such a super-segment uses three consecutive
                                    // entries of SuperSegSegments.
                                    SumSeg += SuperSegCarriers.Value[i];

                                    if (SuperSegTypeArray.Value[i] == 0)
                                    {
                                        TSBSeg += 3;
                                    }
                                }

                                // InitialLenStart is the first point of the slice inside each
                                // block, and m_traceLength is four times the slice width. Both
                                // values are chosen below.
                                int InitialLenStart;
                                if (SuperSegTypeArray.Value[SuperSegIndex] == 0 ||
                                    SuperSegTypeArray.Value[SuperSegIndex] == 1 ||
                                    SuperSegTypeArray.Value[SuperSegIndex] == 2)
                                {
                                    // LayerEnum.A takes the whole super-segment. LayerEnum.C
                                    // starts after the first layer's segments and spans the
                                    // second, and LayerEnum.D starts after the first two and spans
                                    // the third. Any other layer, B included, spans the first
                                    // layer's count from SumSeg. Example: counts A=1, B=7 with
                                    // LayerEnum.C give start 1×InitialLen and length
                                    // InitialLen×7×4.
                                    switch ((int)LayerIndex.Value)
                                    {
                                        case (int)LayerEnum.A:
                                            InitialLenStart = SumSeg * InitialLen;
                                            m_traceLength = InitialLen * SuperSegCarriers.Value[SuperSegIndex] * 4;
                                            break;
                                        case (int)LayerEnum.C:
                                            InitialLenStart = (SumSeg + SuperSegSegments.Value[TSBSeg]) * InitialLen;
                                            m_traceLength = InitialLen * SuperSegSegments.Value[TSBSeg + 1] * 4;
                                            break;
                                        case (int)LayerEnum.D:
                                            InitialLenStart = (SumSeg + SuperSegSegments.Value[TSBSeg] + SuperSegSegments.Value[TSBSeg + 1]) * InitialLen;
                                            m_traceLength = InitialLen * SuperSegSegments.Value[TSBSeg + 2] * 4;
                                            break;
                                        default:
                                            InitialLenStart = SumSeg * InitialLen;
                                            m_traceLength = InitialLen * SuperSegSegments.Value[TSBSeg] * 4;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Super-segments of any other type are taken whole from their
                                    // first segment.
                                    InitialLenStart = SumSeg * InitialLen;
                                    m_traceLength = InitialLen * SuperSegCarriers.Value[SuperSegIndex] * 4;
                                }

                                // The allocation follows the same rule as in All: a new buffer
                                // only when the needed length changes or the old one was released.
                                if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                                    m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                                if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                                    m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);

                                // For each of four blocks j, copies m_traceLength/4 consecutive
                                // points starting at point j×SegLenOnInitial+InitialLenStart and
                                // packs the blocks back to back. Example: SegLenOnInitial 1300,
                                // start 100, width 700: block 1 reads points 1400..2099 (floats
                                // 2800..4199) into slots 700..1399.
                                for (int j = 0; j < 4; j++)
                                {
                                    for (int i = 0; i < m_traceLength / 4; i++)
                                    {
                                        m_iTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2];
                                        m_qTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2 + 1];
                                    }
                                }
                            }
                        }
                        //Seg
                        else if (LayerSegSelect.Value.Equals(LayerSegEnum.Segment))
                        {
                            // Segment: one segment's carriers from each block, starting at
                            // SegInde×InitialLen. Example: InitialLen 100, SegLenOnInitial 1300,
                            // SegIndex 2 reads points 200..299, 1500..1599, 2800..2899 and
                            // 4100..4199.
                            int InitialLenStart = SegInde.Value * InitialLen;

                            m_traceLength = InitialLen * 4;
                            if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                                m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                            if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                                m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);

                            for (int j = 0; j < 4; j++)
                            {
                                for (int i = 0; i < m_traceLength / 4; i++)
                                {
                                    m_iTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2];
                                    m_qTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2 + 1];
                                }
                            }
                        }

                    }

                }
                //TISDB-T
                else
                {
                    //Data Range
                    if (iqMeasData.Value.Length >= SegLenOnInitial * InitialLenOnSym * 2)
                    {
                        //ALL
                        if (LayerSegSelect.Value.Equals(LayerSegEnum.All))
                        {
                            // The Tmm All case slices exactly like the other standards: the first
                            // min(4×SegLenOnInitial, floats/2) points.
                            m_traceLength = (SegLenOnInitial * 4) < iqMeasData.Value.Length / 2 ?
                                (SegLenOnInitial * 4) : iqMeasData.Value.Length / 2;
                            if (m_iTrace == null || m_iTrace.Length != m_traceLength) m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                            if (m_qTrace == null || m_qTrace.Length != m_traceLength) m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);

                            for (int i = 0; i < m_traceLength; i++)
                            {
                                m_iTrace[i] = iqMeasData.Value[i * 2];
                                m_qTrace[i] = iqMeasData.Value[i * 2 + 1];

                            }
                        }
                        //Super Seg
                        else if (LayerSegSelect.Value.Equals(LayerSegEnum.SuperSegment))
                        {
                            // For Tmm the layout comes from the dictionary: the type of each
                            // super-segment, segments per super-segment, and segments per layer.
                            // Each type-0 super-segment again uses three layer entries.
                            SAListParameter<int> LayerSegTypeArray = m_Data.SafeGet<SAListParameter<int>>("SuperSeg Type");
                            SAListParameter<int> SuperSegmentArray = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");
                            SAListParameter<int> SegmentArray = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");
                            //SegCount?
                            if (SuperSegmentArray.Value.Length > SuperSegIndex &&
                                iqMeasData.Value.Length >= InitialLen * SegInde.Value * InitialLenOnSym)
                            {
                                //the sum seg of each superseg to the certain superseg
                                int SumSeg = 0;
                                //the sum seg of TSBs to the certain superseg
                                int TSBSeg = 0;

                                //find the certain superseg
                                for (int i = 0; i < SuperSegIndex; i++)
                                {
                                    // SumSeg counts every preceding segment in full, so
                                    // SumSeg×InitialLen is the absolute carrier offset of the
                                    // selected super-segment inside each block.
                                    SumSeg += SuperSegmentArray.Value[i];

                                    if (LayerSegTypeArray.Value[i] == 0)//ISDB-TSB
                                    {
                                        TSBSeg += 3;
                                    }

                                }

                                int InitialLenStart;
                                // Only type-0 super-segments are split by layer. Every other type
                                // is taken whole below.
                                if (LayerSegTypeArray.Value[SuperSegIndex] == 0)        //Layer is TSB
                                {
                                    // The layer mapping matches the non-Tmm path, but the widths
                                    // and offsets come from "Vector-Seg Num Per Layer".
                                    switch ((int)LayerIndex.Value)
                                    {
                                        case (int)LayerEnum.A:
                                            InitialLenStart = SumSeg * InitialLen;
                                            m_traceLength = InitialLen * SuperSegmentArray.Value[SuperSegIndex] * 4;
                                            break;
                                        case (int)LayerEnum.C:
                                            InitialLenStart = (SumSeg + SegmentArray.Value[TSBSeg]) * InitialLen;
                                            m_traceLength = InitialLen * SegmentArray.Value[TSBSeg + 1] * 4;
                                            break;
                                        case (int)LayerEnum.D:
                                            InitialLenStart = (SumSeg + SegmentArray.Value[TSBSeg] + SegmentArray.Value[TSBSeg + 1]) * InitialLen;
                                            m_traceLength = InitialLen * SegmentArray.Value[TSBSeg + 2] * 4;
                                            break;
                                        default:
                                            InitialLenStart = SumSeg * InitialLen;
                                            m_traceLength = InitialLen * SegmentArray.Value[TSBSeg] * 4;
                                            break;
                                    }
                                }
                                else
                                {
                                    InitialLenStart = SumSeg * InitialLen;
                                    m_traceLength = InitialLen * SuperSegmentArray.Value[SuperSegIndex] * 4;
                                }

                                // Reallocated only on a size change or after a release, as in the
                                // other branches.
                                if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                                    m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                                if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                                    m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);

                                // The same four-block gather as in the non-Tmm Layer branch, using
                                // the offsets chosen above.
                                for (int j = 0; j < 4; j++)
                                {
                                    for (int i = 0; i < m_traceLength / 4; i++)
                                    {
                                        m_iTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2];
                                        m_qTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2 + 1];
                                    }
                                }
                            }
                        }
                        //Seg
                        else if (LayerSegSelect.Value.Equals(LayerSegEnum.Segment))
                        {
                            // The Tmm Segment case is the same as the non-Tmm one: one segment per
                            // block, starting at SegIndex×InitialLen.
                            int InitialLenStart = SegInde.Value * InitialLen;

                            m_traceLength = InitialLen * 4;
                            if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                                m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                            if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                                m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);

                            for (int j = 0; j < 4; j++)
                            {
                                for (int i = 0; i < m_traceLength / 4; i++)
                                {
                                    m_iTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2];
                                    m_qTrace[j * m_traceLength / 4 + i] = iqMeasData.Value[(j * SegLenOnInitial + i + InitialLenStart) * 2 + 1];
                                }
                            }
                        }
                    }
                }

                // Always set, even when no branch above matched, so such a view draws no points.
                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;

                //trace1 ON
                if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                {
                    // A zero-length selection marks the trace hidden. DrawResults then turns
                    // Traces[0] off.
                    m_IqTraceDisplay = false;
                }
            }
        }

        /// <summary>
        /// I/Q Ref Trace updated
        /// </summary>
        public void OnIqRefTraceUpdated()
        {
            // Reference constellation points, read together with the same selection parameters as
            // OnIqTraceUpdated so that the overlay matches the drawn slice.
            SAListParameter<float> iqRefData = m_Data.SafeGet<SAListParameter<float>>("IqRef");
            SAListParameter<float> SegRefLen = m_Data.SafeGet<SAListParameter<float>>("SegRefLen");
            IEnumParameter LayerSegSelect = m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
            int SuperSegIndex = m_Data.SafeGet<IIntParameter>("SuperSegIndex").Value;
            IEnumParameter LayerIndex = m_Data.SafeGet<IEnumParameter>("LayerIndex");
            IIntParameter SegIndex = m_Data.SafeGet<IIntParameter>("SegIndex");
            IIntParameter SegNum = m_Data.SafeGet<IIntParameter>("Segment Num");

            // With no reference data, m_iqRefTrace and the graph's symbol states are left exactly
            // as the previous call set them.
            if (iqRefData == null) return;
            if (iqRefData.Value.Length == 0) return;

            if (iqRefData != null && iqRefData.Value.Length > 2)
            {

                //ISDB-T
                if (!m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.Tmm))
                {
                    // This path covers every standard except Tmm. All layout and modulation tables
                    // are rebuilt locally on each call.
                    IEnumParameter RadioStd = m_Data.SafeGet<IEnumParameter>("Radio Std");

                    // The locally built lists describe a single super-segment, so the index is
                    // forced to 0 whatever value the dictionary holds.
                    SuperSegIndex = 0;
                    SAListParameter<int> SuperSegTypeArray = new SAListParameter<int>();
                    // Same type mapping as in OnIqTraceUpdated: 2 or 1 for FullSeg with SegNum 3
                    // or 1, and 0 otherwise.
                    int[] _ary2_ = new[] { 0 };
                    if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                    {
                        if (SegNum.Value == 3)
                        {
                            _ary2_[0] = 2;
                        }
                        else if (SegNum.Value == 1)
                        {
                            _ary2_[0] = 1;
                        }
                    }
                    else
                    {
                        _ary2_[0] = 0;
                    }
                    SuperSegTypeArray.Value = new SAListValue<int>(_ary2_);

                    SAListParameter<int> SuperSegCarriers = new SAListParameter<int>();
                    if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                    {
                        if (SegNum.Value == 3)
                        {
                            int[] _ary3_ = new[] { 3 };
                            SuperSegCarriers.Value = new SAListValue<int>(_ary3_);
                        }
                        else if (SegNum.Value == 1)
                        {
                            int[] _ary3_ = new[] { 1 };
                            SuperSegCarriers.Value = new SAListValue<int>(_ary3_);
                        }
                    }
                    else
                    {
                        int[] _ary3_ = new[] { 13 };
                        SuperSegCarriers.Value = new SAListValue<int>(_ary3_);
                    }

                    // Segments per layer, laid out exactly like SuperSegSegments in
                    // OnIqTraceUpdated. Entry k pairs with entry k of SuperSegModOrder_Each.
                    SAListParameter<int> LayerSegments = new SAListParameter<int>();
                    int A = m_Data.SafeGet<IIntParameter>("Layer A Segment Count").Value;
                    int B = m_Data.SafeGet<IIntParameter>("Layer B Segment Count").Value;
                    int C = m_Data.SafeGet<IIntParameter>("Layer C Segment Count").Value;

                    if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                    {
                        A = m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                        B = m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value;
                        if (SegNum.Value == 3)
                        {
                            int[] _ary4_ = new[] { A, B };
                            LayerSegments.Value = new SAListValue<int>(_ary4_);
                        }
                        else if (SegNum.Value == 1)
                        {
                            int[] _ary4_ = new[] { A };
                            LayerSegments.Value = new SAListValue<int>(_ary4_);
                        }
                    }
                    else
                    {
                        int[] _ary4_ = new[] { A, B, C };
                        LayerSegments.Value = new SAListValue<int>(_ary4_);
                    }

                    SAListParameter<int> SuperSegModOrder_Each = new SAListParameter<int>();
                    // Per-layer modulation, parallel to LayerSegments. For FullSeg, any SegNum
                    // other than 3 yields one entry, unlike the segment lists, which are set only
                    // for 3 or 1.
                    int A_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer A Mod Type").Value;
                    int B_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer B Mod Type").Value;
                    int C_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer C Mod Type").Value;
                    if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                    {
                        A_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                        B_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;
                        if (SegNum.Value == 3)
                        {
                            int[] _ary5_ = new[] { A_MOD, B_MOD };
                            SuperSegModOrder_Each.Value = new SAListValue<int>(_ary5_);
                        }
                        else
                        {
                            int[] _ary5_ = new[] { A_MOD };
                            SuperSegModOrder_Each.Value = new SAListValue<int>(_ary5_);
                        }
                    }
                    else
                    {
                        int[] _ary5_ = new[] { A_MOD, B_MOD, C_MOD };
                        SuperSegModOrder_Each.Value = new SAListValue<int>(_ary5_);
                    }

                    // Per-segment modulation: each layer's modulation is repeated once for each of
                    // its segments. Example: counts A=1, B=12 give entry 0 = A_MOD and entries
                    // 1..12 = B_MOD. Entries not written by the loops stay 0.
                    SAListParameter<int> LayerModOrder_Each = new SAListParameter<int>();
                    if (RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
                    {
                        A = m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb").Value;
                        B = m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value;
                        A_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb").Value;
                        B_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb").Value;
                        if (SegNum.Value == 3)
                        {
                            int[] _ary6_ = new int[3];
                            for (int i = 0; i < A; i++) _ary6_[i] = A_MOD;
                            for (int j = A; j < A + B; j++) _ary6_[j] = B_MOD;

                            LayerModOrder_Each.Value = new SAListValue<int>(_ary6_);
                        }
                        else if (SegNum.Value == 1)
                        {
                            int[] _ary6_ = new[] { A_MOD };

                            LayerModOrder_Each.Value = new SAListValue<int>(_ary6_);
                        }
                    }
                    else
                    {
                        A = m_Data.SafeGet<IIntParameter>("Layer A Segment Count").Value;
                        B = m_Data.SafeGet<IIntParameter>("Layer B Segment Count").Value;
                        C = m_Data.SafeGet<IIntParameter>("Layer C Segment Count").Value;
                        A_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer A Mod Type").Value;
                        B_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer B Mod Type").Value;
                        C_MOD = (int)m_Data.SafeGet<IEnumParameter>("Layer C Mod Type").Value;
                        int[] _ary6_ = new int[13];
                        for (int i = 0; i < A; i++) _ary6_[i] = A_MOD;
                        for (int j = A; j < A + B; j++) _ary6_[j] = B_MOD;
                        for (int k = A + B; k < A + B + C; k++) _ary6_[k] = B_MOD;

                        LayerModOrder_Each.Value = new SAListValue<int>(_ary6_);
                    }

                    // These three flags decide which reference groups are copied. Each group is
                    // included at most once, however many layers use it.
                    bool bQPSKExist = false;
                    bool bQAM16Exist = false;
                    bool bQAM64Exist = false;

                    //Seg1_Mod_Judge
                    if (LayerSegSelect.Value.Equals(LayerSegEnum.All))
                    {
                        // All: scans layer modulations but stops at the first layer with zero
                        // segments, so layers after an empty one are not checked here. The scan
                        // also ends as soon as all three types have been found.
                        for (int i = 0; (i < SuperSegModOrder_Each.Value.Length) && (LayerSegments.Value[i] != 0); i++)
                        {
                            switch (SuperSegModOrder_Each.Value[i])
                            {
                                case (int)MODEnum.QPSK:
                                    bQPSKExist = true;
                                    break;
                                case (int)MODEnum.QAM16:
                                    bQAM16Exist = true;
                                    break;
                                case (int)MODEnum.QAM64:
                                    bQAM64Exist = true;
                                    break;
                                default:
                                    break;
                            }
                            if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                        }
                        // Also scans every entry of the per-segment table, so a modulation that
                        // appears only there is still found.
                        for (int i = 0; i < LayerModOrder_Each.Value.Length; i++)
                        {
                            switch (LayerModOrder_Each.Value[i])
                            {
                                case (int)MODEnum.QPSK:
                                    bQPSKExist = true;
                                    break;
                                case (int)MODEnum.QAM16:
                                    bQAM16Exist = true;
                                    break;
                                case (int)MODEnum.QAM64:
                                    bQAM64Exist = true;
                                    break;
                                default:
                                    break;
                            }
                            if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                        }
                    }
                    //Layer_Mod_Judge
                    else if (LayerSegSelect.Value.Equals(LayerSegEnum.Layer) && (SuperSegTypeArray.Value.Length > SuperSegIndex))
                    {
                        // SumSeg and TSBSeg would locate the selected super-segment. With
                        // SuperSegIndex forced to 0, the loop below adds nothing and both stay 0.
                        int SumSeg = 0;
                        int TSBSeg = 0;

                        if (SuperSegCarriers.Value.Length > SuperSegIndex)
                        {
                            for (int i = 0; i < SuperSegIndex; i++)
                            {
                                SumSeg += SuperSegCarriers.Value[i];

                                if (SuperSegTypeArray.Value[i] == 0)
                                {
                                    TSBSeg += 3;
                                    SumSeg -= 13;
                                }
                            }
                        }

                        // The locally built type is always 0, 1 or 2, so this per-layer branch is
                        // the one that runs on this path.
                        if (SuperSegTypeArray.Value[SuperSegIndex] == 0 || //TSB
                            SuperSegTypeArray.Value[SuperSegIndex] == 1 ||
                            SuperSegTypeArray.Value[SuperSegIndex] == 2)
                        {
                            // ArrayStart is the first layer entry to check and ArrayEnd is how
                            // many entries to check. LayerEnum.A checks up to three entries from
                            // the first, LayerEnum.C the second, LayerEnum.D the third, and B or
                            // any other value the first.
                            int ArrayStart = 0;
                            int ArrayEnd = 0;
                            switch ((int)LayerIndex.Value)
                            {
                                case (int)LayerEnum.A:
                                    ArrayStart = 0;
                                    ArrayEnd = 3;
                                    break;
                                case (int)LayerEnum.B:
                                    ArrayStart = 0;
                                    ArrayEnd = 1;
                                    break;
                                case (int)LayerEnum.C:
                                    ArrayStart = 1;
                                    ArrayEnd = 1;
                                    break;
                                case (int)LayerEnum.D:
                                    ArrayStart = 2;
                                    ArrayEnd = 1;
                                    break;
                                default:
                                    ArrayStart = 0;
                                    ArrayEnd = 1;
                                    break;
                            }

                            // The scan is also bounded by the list length. Example: FullSeg with
                            // SegNum 1 has one entry, so LayerEnum.A checks entry 0 only.
                            for (int i = TSBSeg + ArrayStart; i < TSBSeg + ArrayStart + ArrayEnd
                                && i < SuperSegModOrder_Each.Value.Length; i++)
                            {
                                // A layer with zero segments adds no modulation, even when its
                                // modulation parameter is set.
                                if (LayerSegments.Value[i] != 0)
                                {
                                    switch (SuperSegModOrder_Each.Value[i])
                                    {
                                        case (int)MODEnum.QPSK:
                                            bQPSKExist = true;
                                            break;
                                        case (int)MODEnum.QAM16:
                                            bQAM16Exist = true;
                                            break;
                                        case (int)MODEnum.QAM64:
                                            bQAM64Exist = true;
                                            break;
                                        default:
                                            break;
                                    }
                                    if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                                }
                            }
                        }
                        else if (SumSeg >= 0 && LayerModOrder_Each.Value.Length > SumSeg + SuperSegCarriers.Value[SuperSegIndex] - 1)
                        {
                            for (int i = SumSeg; i < SumSeg + SuperSegCarriers.Value[SuperSegIndex]; i++)
                            {
                                switch (LayerModOrder_Each.Value[i])
                                {
                                    case (int)MODEnum.QPSK:
                                        bQPSKExist = true;
                                        break;
                                    case (int)MODEnum.QAM16:
                                        bQAM16Exist = true;
                                        break;
                                    case (int)MODEnum.QAM64:
                                        bQAM64Exist = true;
                                        break;
                                    default:
                                        break;
                                }
                                if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                            }
                        }
                    }
                    //Seg_Mod_Judge
                    else if (LayerSegSelect.Value.Equals(LayerSegEnum.Segment))
                    {
                        // The loop walks super-segments until the running count reaches
                        // SegIndex+1. TSBSegJudge is where it stops, and SegIndexEachLayer is how
                        // many of that super-segment's segments lie after the selected one. If the
                        // loop never stops there, SegIndexEachLayer keeps its initial value of
                        // -(SegIndex+1).
                        int SumSeg = 0;
                        int TSBSeg = 0;
                        int TSBSegJudge = 0;
                        int SegCountSuperSeg = 0;
                        int SegIndexEachLayer = SegCountSuperSeg - (SegIndex.Value + 1);
                        if (SuperSegCarriers.Value.Length > SuperSegIndex)
                        {
                            for (int i = 0; i < SuperSegTypeArray.Value.Length; i++)
                            {
                                SegCountSuperSeg += SuperSegCarriers.Value[i];
                                SumSeg += SuperSegCarriers.Value[i];
                                if (SuperSegTypeArray.Value[i] == 0)
                                {
                                    TSBSeg += 3;
                                    SumSeg -= 13;
                                }
                                // Example: one super-segment of 13 with SegIndex 4: the count 13 ≥
                                // 5 stops the loop with SegIndexEachLayer 8. Being type 0, SumSeg
                                // is 13 − 13 = 0 and TSBSeg is 3.
                                if (SegCountSuperSeg >= (SegIndex.Value + 1))
                                {
                                    TSBSegJudge = i;
                                    SegIndexEachLayer = SegCountSuperSeg - (SegIndex.Value + 1);
                                    break;
                                }
                            }
                        }
                        if (SuperSegTypeArray.Value.Length > TSBSegJudge)
                        {
                            if (SuperSegTypeArray.Value[TSBSegJudge] == 0) //TSB
                            {
                                // Type 0: the count restarts at the super-segment's first segment,
                                // and the three layer entries are walked to find the layer holding
                                // the segment. Example: counts A=1, B=7, SegIndex 4: 1 < 5, then 8
                                // ≥ 5, so layer B's modulation is used.
                                SegCountSuperSeg -= 13;

                                for (int i = TSBSeg - 3; i < TSBSeg && i < SuperSegModOrder_Each.Value.Length; i++)
                                {
                                    SegCountSuperSeg += LayerSegments.Value[i];

                                    if ((SegCountSuperSeg >= ((SegIndex.Value + 1)) && (LayerSegments.Value[i] != 0)))
                                    {
                                        switch (SuperSegModOrder_Each.Value[i])
                                        {
                                            case (int)MODEnum.QPSK:
                                                bQPSKExist = true;
                                                break;
                                            case (int)MODEnum.QAM16:
                                                bQAM16Exist = true;
                                                break;
                                            case (int)MODEnum.QAM64:
                                                bQAM64Exist = true;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Other types look up the segment directly in the per-segment
                                // table. Example: a 3-segment type-2 super-segment with SegIndex 1
                                // gives SegIndexEachLayer 1, so the index is (3−1)−1 = 1.
                                switch (LayerModOrder_Each.Value[(SumSeg - 1) - SegIndexEachLayer])
                                {
                                    case (int)MODEnum.QPSK:
                                        bQPSKExist = true;
                                        break;
                                    case (int)MODEnum.QAM16:
                                        bQAM16Exist = true;
                                        break;
                                    case (int)MODEnum.QAM64:
                                        bQAM64Exist = true;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // Total reference points: 4 for QPSK, 16 for 16QAM and 64 for 64QAM, for each
                    // type present. Example: QPSK and 64QAM give 68 points, stored as 136 floats.
                    int ModTypeArrayLength = ((bQPSKExist) ? 4 : 0) +
                                             ((bQAM16Exist) ? 16 : 0) +
                                             ((bQAM64Exist) ? 64 : 0);

                    // If "IqRef" is shorter than the compacted size, m_iqRefTrace keeps its
                    // previous contents.
                    if (iqRefData.Value.Length >= ModTypeArrayLength * 2)
                    {
                        m_iqRefTrace = new float[ModTypeArrayLength * 2];

                        int Start = 0;
                        int End = 0;
                        // The source holds the groups in fixed order after four leading floats:
                        // QPSK takes 8 floats, 16QAM 32 and 64QAM 128. Each absent group adds its
                        // size to DataStart, so destination float i always comes from source float
                        // i+DataStart.
                        int DataStart = 4;
                        int i = 0;

                        if (bQPSKExist)
                        {
                            End = End + 8;
                            for (i = Start; i < End; i++)
                                m_iqRefTrace[i] = iqRefData.Value[i + DataStart];
                        }
                        else DataStart += 8;

                        Start = End;
                        // Example: with QPSK absent, DataStart becomes 12 and the 16QAM group
                        // fills slots 0..31 from source 12..43. If 64QAM is also present, it fills
                        // slots 32..159 from source 44..171.
                        if (bQAM16Exist)
                        {
                            End = End + 32;
                            for (i = Start; i < End; i++)
                                m_iqRefTrace[i] = iqRefData.Value[i + DataStart];
                        }
                        else DataStart += 32;

                        Start = End;
                        if (bQAM64Exist)
                        {
                            End = End + 128;
                            for (i = Start; i < End; i++)
                                m_iqRefTrace[i] = iqRefData.Value[i + DataStart];
                        }
                    }

                }
                //TISDB-T Ref Trace
                else
                {
                    // For Tmm the layout and both modulation tables, per layer and per segment,
                    // are read from the dictionary instead of being built here.
                    SAListParameter<int> LayerSegTypeArray = m_Data.SafeGet<SAListParameter<int>>("SuperSeg Type");

                    SAListParameter<int> LayerSegNumArray = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");
                    SAListParameter<int> SuperSegNumArray = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");
                    SAListParameter<int> LayerModOrder = m_Data.SafeGet<SAListParameter<int>>("Modulation Per Layer");
                    SAListParameter<int> SegModOrder = m_Data.SafeGet<SAListParameter<int>>("Modulation Per Seg");

                    bool bQPSKExist = false;
                    bool bQAM16Exist = false;
                    bool bQAM64Exist = false;

                    if (LayerSegSelect.Value.Equals(LayerSegEnum.All))
                    {
                        // Same rule as the non-Tmm All case: the layer scan stops at the first
                        // empty layer, and then the whole per-segment table is scanned.
                        for (int i = 0; (i < LayerModOrder.Value.Length) && (LayerSegNumArray.Value[i] != 0); i++)
                        {
                            switch (LayerModOrder.Value[i])
                            {
                                case (int)MODEnum.QPSK:
                                    bQPSKExist = true;
                                    break;
                                case (int)MODEnum.QAM16:
                                    bQAM16Exist = true;
                                    break;
                                case (int)MODEnum.QAM64:
                                    bQAM64Exist = true;
                                    break;
                                default:
                                    break;
                            }
                            if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                        }
                        for (int i = 0; i < SegModOrder.Value.Length; i++)
                        {
                            switch (SegModOrder.Value[i])
                            {
                                case (int)MODEnum.QPSK:
                                    bQPSKExist = true;
                                    break;
                                case (int)MODEnum.QAM16:
                                    bQAM16Exist = true;
                                    break;
                                case (int)MODEnum.QAM64:
                                    bQAM64Exist = true;
                                    break;
                                default:
                                    break;
                            }
                            if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                        }

                    }
                    else if (LayerSegSelect.Value.Equals(LayerSegEnum.SuperSegment) && LayerSegTypeArray.Value.Length > SuperSegIndex)
                    {
                        // Each preceding super-segment adds its segment count to SumSeg. A type-0
                        // one adds its count minus 13 and moves TSBSeg forward by 3 layer entries.
                        // Example: types {0,1}, counts {13,1}, SuperSegIndex 1 give SumSeg 0 and
                        // TSBSeg 3.
                        int SumSeg = 0;
                        int TSBSeg = 0;
                        if (SuperSegNumArray.Value.Length > SuperSegIndex)
                        {
                            for (int i = 0; i < SuperSegIndex; i++)
                            {
                                SumSeg += SuperSegNumArray.Value[i];

                                if (LayerSegTypeArray.Value[i] == 0)//ISDB-TSB
                                {
                                    TSBSeg += 3;
                                    SumSeg -= 13;
                                }
                            }
                        }

                        // Type-0 super-segments are judged per layer, starting at TSBSeg. Other
                        // types scan their range of the per-segment table below.
                        if (LayerSegTypeArray.Value[SuperSegIndex] == 0)//Layer is TSB?
                        {
                            //the array index of the certain layer
                            int ArrayStart = 0;
                            int ArrayEnd = 0;
                            switch ((int)LayerIndex.Value)
                            {
                                case (int)LayerEnum.A:
                                    ArrayStart = 0;
                                    ArrayEnd = 3;
                                    break;
                                case (int)LayerEnum.B:
                                    ArrayStart = 0;
                                    ArrayEnd = 1;
                                    break;
                                case (int)LayerEnum.C:
                                    ArrayStart = 1;
                                    ArrayEnd = 1;
                                    break;
                                case (int)LayerEnum.D:
                                    ArrayStart = 2;
                                    ArrayEnd = 1;
                                    break;
                                default:
                                    ArrayStart = 0;
                                    ArrayEnd = 1;
                                    break;
                            }

                            // The same ArrayStart/ArrayEnd window as on the non-Tmm path, also
                            // bounded by the length of "Modulation Per Layer".
                            for (int i = TSBSeg + ArrayStart; i < TSBSeg + ArrayStart + ArrayEnd
                                && i < LayerModOrder.Value.Length; i++)
                            {
                                if (LayerSegNumArray.Value[i] != 0)
                                {
                                    switch (LayerModOrder.Value[i])
                                    {
                                        case (int)MODEnum.QPSK:
                                            bQPSKExist = true;
                                            break;
                                        case (int)MODEnum.QAM16:
                                            bQAM16Exist = true;
                                            break;
                                        case (int)MODEnum.QAM64:
                                            bQAM64Exist = true;
                                            break;
                                        default:
                                            break;
                                    }
                                    if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                                }
                            }
                        }
                        else if (SumSeg >= 0 && SegModOrder.Value.Length > SumSeg + SuperSegNumArray.Value[SuperSegIndex] - 1)
                        {
                            // Example, continued from the case above: SumSeg 0 with a count of 1
                            // checks SegModOrder[0] only.
                            for (int i = SumSeg; i < SumSeg + SuperSegNumArray.Value[SuperSegIndex]; i++)
                            {
                                switch (SegModOrder.Value[i])
                                {
                                    case (int)MODEnum.QPSK:
                                        bQPSKExist = true;
                                        break;
                                    case (int)MODEnum.QAM16:
                                        bQAM16Exist = true;
                                        break;
                                    case (int)MODEnum.QAM64:
                                        bQAM64Exist = true;
                                        break;
                                    default:
                                        break;
                                }
                                if (bQPSKExist && bQAM16Exist && bQAM64Exist) break;
                            }
                        }
                    }
                    else if (LayerSegSelect.Value.Equals(LayerSegEnum.Segment))
                    {
                        // The segment search is the same as on the non-Tmm path, but it uses the
                        // dictionary lists.
                        int SumSeg = 0;
                        int TSBSeg = 0;
                        int TSBSegJudge = 0;
                        int SegCountSuperSeg = 0;
                        int SegIndexEachLayer = SegCountSuperSeg - (SegIndex.Value + 1);
                        if (SuperSegNumArray.Value.Length > SuperSegIndex)
                        {
                            for (int i = 0; i < LayerSegTypeArray.Value.Length; i++)
                            {
                                SegCountSuperSeg += SuperSegNumArray.Value[i];
                                SumSeg += SuperSegNumArray.Value[i];
                                if (LayerSegTypeArray.Value[i] == 0)
                                {
                                    TSBSeg += 3;
                                    SumSeg -= 13;
                                }
                                if (SegCountSuperSeg >= (SegIndex.Value + 1))
                                {
                                    TSBSegJudge = i;
                                    SegIndexEachLayer = SegCountSuperSeg - (SegIndex.Value + 1);
                                    break;
                                }
                            }
                        }
                        if (LayerSegTypeArray.Value.Length > TSBSegJudge)
                        {
                            if (LayerSegTypeArray.Value[TSBSegJudge] == 0)
                            {
                                SegCountSuperSeg -= 13;
                                // For a type-0 super-segment, the three layer entries are walked
                                // from TSBSeg−3 until the running count covers SegIndex+1. Only
                                // the first non-empty layer that reaches it sets a flag, and then
                                // the loop stops.
                                for (int i = TSBSeg - 3; i < TSBSeg && i < LayerModOrder.Value.Length; i++)
                                {
                                    SegCountSuperSeg += LayerSegNumArray.Value[i];
                                    if (SegCountSuperSeg >= ((SegIndex.Value + 1))
                                        && (LayerSegNumArray.Value[i] != 0))
                                    {
                                        switch (LayerModOrder.Value[i])
                                        {
                                            case (int)MODEnum.QPSK:
                                                bQPSKExist = true;
                                                break;
                                            case (int)MODEnum.QAM16:
                                                bQAM16Exist = true;
                                                break;
                                            case (int)MODEnum.QAM64:
                                                bQAM64Exist = true;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // The same (SumSeg−1)−SegIndexEachLayer lookup as on the non-Tmm
                                // path, which counts back from the end of the super-segment.
                                switch (SegModOrder.Value[(SumSeg - 1) - SegIndexEachLayer])
                                {
                                    case (int)MODEnum.QPSK:
                                        bQPSKExist = true;
                                        break;
                                    case (int)MODEnum.QAM16:
                                        bQAM16Exist = true;
                                        break;
                                    case (int)MODEnum.QAM64:
                                        bQAM64Exist = true;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // The point count and float layout are the same as on the non-Tmm path: 4, 16
                    // and 64 points, stored as 8, 32 and 128 floats.
                    int ModTypeArrayLength = ((bQPSKExist) ? 4 : 0) +
                                             ((bQAM16Exist) ? 16 : 0) +
                                             ((bQAM64Exist) ? 64 : 0);

                    if (iqRefData.Value.Length >= ModTypeArrayLength * 2)
                    {
                        m_iqRefTrace = new float[ModTypeArrayLength * 2];

                        int Start = 0;
                        int End = 0;
                        // The source is skipped and compacted as above: absent groups move
                        // DataStart forward so the present groups pack from slot 0.
                        int DataStart = 4;
                        int i = 0;

                        if (bQPSKExist)
                        {
                            End = End + 8;
                            for (i = Start; i < End; i++)
                                m_iqRefTrace[i] = iqRefData.Value[i + DataStart];
                        }
                        else DataStart += 8;

                        Start = End;
                        if (bQAM16Exist)
                        {
                            End = End + 32;
                            for (i = Start; i < End; i++)
                                m_iqRefTrace[i] = iqRefData.Value[i + DataStart];
                        }
                        else DataStart += 32;

                        Start = End;
                        if (bQAM64Exist)
                        {
                            End = End + 128;
                            for (i = Start; i < End; i++)
                                m_iqRefTrace[i] = iqRefData.Value[i + DataStart];
                        }
                    }
                }

                //TRef ON
                if (m_iqRefTrace.Length != 0)
                {
                    // Once reference points exist, states are drawn as filled circles of size 5,
                    // replacing the rectangle set in InitializePolarGraph.
                    m_PolarGraph.CDraw.SymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.FilledCircle;
                    m_PolarGraph.CData.SymStates = m_iqRefTrace;
                    m_PolarGraph.CDraw.SymStateSize = 5f;
                }
                else
                {
                    // Clearing the states removes the overlay. The state shape and size keep their
                    // last values.
                    m_PolarGraph.CData.SymStates = null;
                }
            }
        }

        /// <summary>
        /// Determine line and dot type
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="vecConstln"></param>
        public static void DetermineLineAndDot(Agilent.SA.Graph.ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            // Maps the line/dot choice onto the graph's two flags. Any other enum value leaves
            // both flags unchanged.
            switch (vecConstln)
            {
                case VecConstlnEnum.LineDot:
                    graph.IsLineOn = true; graph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.LineOnly:
                    graph.IsLineOn = true; graph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.DotOnly:
                    graph.IsLineOn = false; graph.IsSymbolOn = true;
                    break;
            }
        }


        /// <summary>
        /// Draw result
        /// </summary>
        public void DrawResults()
        {
            // The title is shown only when both the screen and the system annotation flags are
            // true.
            if ((m_Data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value == false)
                || (m_Data.SafeGet<IBooleanParameter>("SystemAnnotations").Value == false))
            {
                m_PolarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }
            // The measured trace is updated before the reference points. Each method reads the
            // dictionary directly, so both use the same current selection.
            this.OnIqTraceUpdated();
            this.OnIqRefTraceUpdated();

            // Symbols are switched on at every draw, overriding the designer's false setting and
            // any earlier DetermineLineAndDot call.
            m_PolarGraph.IsSymbolOn = true;

            // The color table is taken from the current theme on each draw, so a theme change
            // shows up at the next redraw.
            m_PolarGraph.CDraw.SetSegColors(GetColorTable(m_PolarGraph));

            // The segment count equals the number of points just pushed, so each point falls in
            // its own color segment.
            m_PolarGraph.CData[0].SegCount = m_traceLength;

            // The old state is captured before it is overwritten, so an off-to-on change can be
            // detected.
            bool wasOn = m_PolarGraph.Traces[0].On;
            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            if (!wasOn && m_PolarGraph.Traces[0].On)
            {
                //after the trace display is on, we must update the trace
                OnIqTraceUpdated();
            }

            // Repaints the graph with the new trace, overlay and title state.
            m_PolarGraph.Refresh();
        }

        /// <summary>
        /// Default and Dark themes use the 3D palette, and Flat and User3 use the flat one. Any
        /// other theme falls through to the 3D palette.
        /// </summary>
        public static System.Drawing.Color[] GetColorTable(DisplayBase graph)
        {
            switch (graph.Themes.CurrentValue)
            {
                case ColorThemes.Type.Default:
                case ColorThemes.Type.Dark:
                    return OfdmaColorUtilities.BrightColors3D;
                case ColorThemes.Type.Flat:
                case ColorThemes.Type.User3:
                    return OfdmaColorUtilities.BrightColorsFlat;
            }
            return OfdmaColorUtilities.BrightColors3D;
        }

        #endregion

        //===========================================================================

        #region Simple Accessors

        /// <summary>
        /// Polar graph
        /// </summary>
        public ConstellationGraph PolarGraph { get { return m_PolarGraph; } }

        #endregion //Simple Accessors

        //===========================================================================

        #region Event Handlers
        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // No extra load work; the base class handles it.
            base.OnLoad(e);
        }

        /// <summary>
        /// Activate
        /// </summary>
        public void ControlActivate()
        {
            // Subscribes redraws to the selection parameters and to the layer A and B segment
            // counts. The Tsb counts are chosen when Radio Std is FullSeg at activation time, and
            // ControlInactivate makes the same choice from the current value.
            IEnumParameter LayerSegSelect = m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
            IIntParameter SuperSegIndex = m_Data.SafeGet<IIntParameter>("SuperSegIndex");
            IEnumParameter LayerIndex = m_Data.SafeGet<IEnumParameter>("LayerIndex");
            IIntParameter SegIndex = m_Data.SafeGet<IIntParameter>("SegIndex");
            IIntParameter LayerSegCount = m_Data.SafeGet<IIntParameter>("Layer A Segment Count");
            IIntParameter LayerSegCountB = m_Data.SafeGet<IIntParameter>("Layer B Segment Count");
            if (m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
            {
                LayerSegCount = m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerSegCountB = m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            }

            // Each call adds one more subscription, and each ControlInactivate removes one. Two
            // activations without an inactivation make every change redraw twice.
            LayerSegSelect.AfterValueChanged += new EventHandler(LayerSeg_Changed);
            SuperSegIndex.AfterValueChanged += new EventHandler(LayerSeg_Changed);
            LayerIndex.AfterValueChanged += new EventHandler(LayerSeg_Changed);
            SegIndex.AfterValueChanged += new EventHandler(LayerSeg_Changed);
            LayerSegCount.AfterValueChanged += new EventHandler(LayerSeg_Changed);
            LayerSegCountB.AfterValueChanged += new EventHandler(LayerSeg_Changed);

            IBooleanParameter IsDirtied = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The stored delegate is attached, so the removal in ControlInactivate targets this
            // exact instance.
            IsDirtied.AfterValueChanged += m_dirtyMarkerHandler;

            // Applies the current dirty flag at once instead of waiting for its next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Inactivate
        /// </summary>
        public void ControlInactivate()
        {
            // Looks up the same parameters as ControlActivate so that the handlers can be detached
            // from them.
            IEnumParameter LayerSegSelect = m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
            IIntParameter SuperSegIndex = m_Data.SafeGet<IIntParameter>("SuperSegIndex");
            IEnumParameter LayerIndex = m_Data.SafeGet<IEnumParameter>("LayerIndex");
            IIntParameter SegIndex = m_Data.SafeGet<IIntParameter>("SegIndex");
            IIntParameter LayerSegCount = m_Data.SafeGet<IIntParameter>("Layer A Segment Count");
            IIntParameter LayerSegCountB = m_Data.SafeGet<IIntParameter>("Layer B Segment Count");
            if (m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.FullSeg))
            {
                LayerSegCount = m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerSegCountB = m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            }

            // A new delegate still removes the earlier one, because C# delegates compare equal
            // when their target and method match.
            LayerSegSelect.AfterValueChanged -= new EventHandler(LayerSeg_Changed);
            SuperSegIndex.AfterValueChanged -= new EventHandler(LayerSeg_Changed);
            LayerIndex.AfterValueChanged -= new EventHandler(LayerSeg_Changed);
            SegIndex.AfterValueChanged -= new EventHandler(LayerSeg_Changed);
            LayerSegCount.AfterValueChanged -= new EventHandler(LayerSeg_Changed);
            LayerSegCountB.AfterValueChanged -= new EventHandler(LayerSeg_Changed);

            IBooleanParameter IsDirtied = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            IsDirtied.AfterValueChanged -= m_dirtyMarkerHandler;

            //Release resource
            m_iTrace = null;
            // With both buffers null, the next OnIqTraceUpdated that copies data allocates them
            // again.
            m_qTrace = null;
        }

        /// <summary>
        /// dirty marker value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The flag is re-read from the dictionary inside the delegate, because the event
            // arguments carry no value (ControlActivate passes EventArgs.Empty).
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter IsDirtied = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_PolarGraph.DirtyMarker.Visible = IsDirtied.Value;
                // Invalidate(false) marks only the graph itself for repainting, not its child
                // controls.
                this.m_PolarGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// The value of the modelayer changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LayerSeg_Changed(object sender, EventArgs e)
        {
            // Any watched selection or count change triggers a full DrawResults, which rebuilds
            // both the measured trace and the reference overlay.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DrawResults();
            });
        }
        #endregion
    }
}
