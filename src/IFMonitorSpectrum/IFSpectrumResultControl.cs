/*
 * Shows up to three spectrum traces on a graph, with a detector meter bar laid over its right
 * side, a measure-at-frequency panel, peak threshold and excursion markers, and limit lines. The
 * constructor looks up every parameter it needs from the shared data dictionary once, then builds
 * and sizes the graph and the meter. DrawResults is the per-update entry point: it copies trace
 * data into reusable buffers, pushes it to the graph, aligns the meter with the graticule, and
 * refreshes annotations and limit lines. ControlActivate subscribes to parameter change events
 * once and re-pushes meter state on every call; most handlers queue their work onto the UI thread
 * through ControlsHelper.SafeBeginInvoke. ControlInActivate and ReleaseResources drop the trace
 * buffers, and the next trace update reallocates them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GPSA;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Common;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Agilent.SA.Measurements.EMCApp;
using Agilent.SA.GUI.EMCApp;
using Agilent.SA.Measurements.EMI;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    using LISNType = Agilent.SA.Measurements.FrequencyScan.LISNType;
    /// <summary>
    /// An empty DesignerCategory keeps Visual Studio from opening this class in the forms designer,
    /// so the layout lives only in InitializeComponent.
    /// </summary>
    [DesignerCategory("")]
    public class IFSpectrumResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// The shared parameter dictionary. Every parameter field below is looked up from it in
        /// InitializeDataObject, and the graph is built from it in InitializeComponent.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// The cast in the constructor throws InvalidCastException if the measurement is not a
        /// MonitorSpectrumMeasurement. The measurement supplies the trace lengths, the limit
        /// handler and the ResultsUpdated flag.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;
        /// <summary>
        /// The spectrum graph, docked to fill the control. The SpectrumGraph property returns this
        /// same object.
        /// </summary>
        public SpectrumGraphMetMAM m_graph;
        public Agilent.SA.Graph.Meter m_meterBar;
        /// <summary>
        /// Guards ControlActivate so handlers are subscribed only on the first call. It goes from 0
        /// to 1 and is never reset here, so later activations only re-push the meter values.
        /// </summary>
        private int m_eventCount;

        /// <summary>
        /// The trace list parameters last read by OnTraceUpdated. Both are nulled by
        /// ControlInActivate and ReleaseResources.
        /// </summary>
        private SAListParameter<double> m_freqVector;
        private SAListParameter<float> m_spectrumVector;
        /// <summary>
        /// Reused copy buffers, reallocated only when the trace length changes. They start empty,
        /// not null, so the first real trace triggers an allocation.
        /// </summary>
        private SpannedArray<double> m_freq;
        private SpannedArray<double> m_spectrum;
        /// <summary>
        /// Length of the last trace that passed the length check in OnTraceUpdated. It is shared by
        /// all three traces: DrawResults uses it for every trace's NumValidPoints, and ScaleX uses
        /// it for the X range.
        /// </summary>
        private int m_traceLen;

        private IIntParameter              m_selectedTrace;
        private IBooleanParameterArray     m_barGraphStateArray;
        private IAmplitudeParameterArray   m_currDetPowerArray;
        private IAmplitudeParameterArray   m_maxDetBarPowerArray;
        private IFrequencyParameterArray   m_maxDetBarPowerFreqArray;
        private IDoubleParameterArray      m_currDetBarPowerArray;
        private IEnumParameterArray        m_bargraphDetArray;
        private IBooleanParameter          m_expandMeterState;
        private IBooleanParameter          m_measBarVisible;
        private IBooleanParameter          m_screenAnnotationVisible;
        private IEnumParameter             m_themes;
        private IBooleanParameterArray     m_traceUpdate;
        private IBooleanParameterArray     m_traceDisplay;
        private IBooleanParameter          m_detectorBarVisible;
        private IBooleanParameterArray     m_bargraphLimitDisplay;
        private IAmplitudeParameterArray   m_bargraphLimitAmplitude;
        private IFrequencyParameter        m_CF;
        private IFrequencyParameter        m_span;
        private IFrequencyParameter        m_spectrumRBW;
        private ITimeParameter             m_captureTime;
        private IAmplitudeParameter        m_refLevel;
        private IRelativeAmplitudeParameter m_scalePerDiv;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IAmplitudeUnitParameter     m_yAxisUnit;
        private IAmplitudeParameter         m_yAnnot;

        /// <summary>
        /// Read only as an event source. Its change handler rewrites the reference-level text.
        /// </summary>
        private IBooleanParameter _perMHzState;
        private IRelativeAmplitudeParameter m_pkExcursion;
        private IBooleanParameter m_pkExcursionState;
        private IAmplitudeParameter m_pkThreshold;
        private IBooleanParameter m_pkThresholdState;
        private IBooleanParameter m_pkThresholdLineState;
        private IBooleanParameter       m_metersRBWLine;
        private IFrequencyParameter     m_metersRBW;

        private IEnumParameter             m_mamPosition;
        private IBooleanParameter          m_mamWindow;
        private IFrequencyParameter        m_mamFrequency;
        private IEnumParameter             m_lisnType;
        private IEnumParameter             m_mamPhase;
        private IEnumParameter             m_mamPE;
        private IAmplitudeParameterArray   m_mamDetValue;
        private IRelativeAmplitudeParameterArray m_mamDetDelta;
        private IEnumParameterArray        m_mamDetType;
        private IIntParameterArray         m_mamDetLLine;

        /// <summary>
        /// Remembers whether the detector bars were on when TurnOffDetBars ran. Because it starts
        /// as true, calling TurnOnDetBars with no earlier TurnOffDetBars turns the bars on.
        /// </summary>
        private bool                       m_wasMetersActualVisible = true;

        /// <summary>
        /// Taken only in AdjustYScale, so that the four coordinate writes and the unit and format
        /// updates are applied together.
        /// </summary>
        private Object thisLock = new Object();
        /// <summary>
        /// Holds the reference-level text captured on the event thread before AdjustYScale is
        /// queued. AdjustYScale and OnPerMHzStateChanged write it to the graph's Y reference label.
        /// </summary>
        private string m_refLevelFormattedValue = "";

        public IFSpectrumResultControl(IDataDictionary data, IMeasurement theMeas)
        {
            m_data = data;

            m_meas = (MonitorSpectrumMeasurement)theMeas;

            // The order matters: InitializeComponent builds the graph from m_data, so m_data must
            // be assigned first. InitializeDataObject must run before InitializeGraph and
            // UpdateExpandMeter, because both read m_expandMeterState.
            InitializeComponent();
            InitializeDataObject();
            InitializeGraph();

            // Runs directly on the constructing thread, not through SafeBeginInvoke, so the meter
            // has its size and expand state before the first draw.
            UpdateExpandMeter();
         
            DefaultGraph = m_graph;
            // Lets the graticule convert Y annotations when the unit changes. AdjustYScale sets
            // that unit from the Y Axis Unit parameter.
            m_graph.Graticule.AutoYAxisUnitConversion = true;
        }

        /// <summary>
        /// Designer-style setup. The meter has 18 traces on an X range of 0 to 16 and a log Y axis
        /// from -120 to 0. The graph starts at 1 MHz to 10 MHz with the same Y range, and ScaleX
        /// and AdjustYScale later replace these values. The meter is added to Controls before the
        /// docked graph, so it sits on top of the graph in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion meterBarYUnitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_meterBar = new Agilent.SA.Graph.Meter();
            this.m_graph = new SpectrumGraphMetMAM(m_data);

            this.SuspendLayout();
            // 
            // m_meterBar
            // 
            this.m_meterBar.AllowDrop = true;
            this.m_meterBar.AnnIsLinesTopAuto = true;
            this.m_meterBar.AnnotationOn = true;
            this.m_meterBar.AnnXColor = System.Drawing.Color.White;
            this.m_meterBar.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_meterBar.AnnXTitle = "";
            this.m_meterBar.AnnXVisible = false;
            this.m_meterBar.AnnXYIsForeColor = true;
            this.m_meterBar.AnnYColor = System.Drawing.Color.White;
            this.m_meterBar.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_meterBar.AnnYTitle = "";
            this.m_meterBar.AnnYVisible = false;
            this.m_meterBar.BackColor = System.Drawing.Color.Black;
            this.m_meterBar.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Normal;
            this.m_meterBar.DataAsStrings = new System.String[] {
            ""};
            this.m_meterBar.DataCount = 18;
            this.m_meterBar.DataXUnit = "";
            this.m_meterBar.DataYUnit = "";
            this.m_meterBar.DebugMask = 0;
            this.m_meterBar.DebugName = "";
            this.m_meterBar.DirtyFlag = true;
            this.m_meterBar.DirtyMarkerFont = new System.Drawing.Font("Arial", (float)(30F));
            this.m_meterBar.DrawAltColor = System.Drawing.Color.Red;
            this.m_meterBar.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Median;
            this.m_meterBar.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_meterBar.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bars;
            this.m_meterBar.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.All;
            this.m_meterBar.DrawLineWidth = 0F;
            this.m_meterBar.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.AlwaysAll;
            this.m_meterBar.DrawShapeSize = 180;
            this.m_meterBar.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
            this.m_meterBar.DrawSymColor = System.Drawing.Color.Lime;
            this.m_meterBar.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Simple;
            this.m_meterBar.DrawSymPilotSize = 15F;
            this.m_meterBar.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Simple;
            this.m_meterBar.DrawSymStateSize = 15F;
            this.m_meterBar.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_meterBar.GraticuleOn = false;
            this.m_meterBar.GridBackColor = System.Drawing.Color.Black;
            this.m_meterBar.GridBorderColor = System.Drawing.Color.Gray;
            this.m_meterBar.GridBorderLineWidth = 2F;
            this.m_meterBar.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Normal;
            this.m_meterBar.GridColor = System.Drawing.Color.Gray;
            this.m_meterBar.GridLineWidth = 1F;
            this.m_meterBar.GridText = new System.String[] {
            ""};
            this.m_meterBar.GridVisible = true;
            this.m_meterBar.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_meterBar.GridXMaxDecades = ((double)(10));
            this.m_meterBar.GridXTicks = ((short)(0));
            this.m_meterBar.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_meterBar.GridYTicks = ((short)(0));
            this.m_meterBar.IsChanged = true;
            this.m_meterBar.IsCustomerMarker = false;
            this.m_meterBar.IsKeyTranslateEnable = false;
            this.m_meterBar.IsRefreshOnChanged = true;
            this.m_meterBar.Margin = new System.Windows.Forms.Padding(0);
            this.m_meterBar.MkrColor = System.Drawing.Color.Red;
            this.m_meterBar.MkrIsOnDataPoint = true;
            this.m_meterBar.MkrsCount = 0;
            this.m_meterBar.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_meterBar.MkrsIsCustom = true;
            this.m_meterBar.MkrVisible = false;
            this.m_meterBar.Name = "m_meterBar";
            this.m_meterBar.NumHDisplayLines = 2;
            this.m_meterBar.NumOfTraces = 18;
            this.m_meterBar.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_meterBar.SclXDataMax = ((double)(16));
            this.m_meterBar.SclXDataMin = ((double)(0));
            this.m_meterBar.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LeftToRight;
            this.m_meterBar.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Logarithmic;
            this.m_meterBar.SclYMax = 0;
            this.m_meterBar.SclYMin = -120;
            this.m_meterBar.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.TopToBottom;
            this.m_meterBar.SelectedMarker = 1;
            this.m_meterBar.SelectedTrace = 1;
            this.m_meterBar.TabIndex = 2;
            this.m_meterBar.Text = "m_meterBar";
            this.m_meterBar.Title = "";
            this.m_meterBar.TitleFont = new System.Drawing.Font("Arial", (float)(10F), System.Drawing.FontStyle.Bold);
            this.m_meterBar.ValueFont = new System.Drawing.Font("Arial", (float)(10F));
            this.m_meterBar.YCenter = null;
            meterBarYUnitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            this.m_meterBar.YUnitConversion = meterBarYUnitConversion1;
            this.m_meterBar.Size = new Size(200, 370);
            this.m_meterBar.Location = new Point(654, 56);
            this.m_meterBar.Coordinate.ReferenceLvl = 0;
            this.m_meterBar.Coordinate.YScalePerDiv = 10;

            // 
            // m_graph
            // 
            this.m_graph.AllowDrop = true;
            this.m_graph.AnnIsLinesTopAuto = true;
            this.m_graph.AnnotationOn = true;
            this.m_graph.AnnXColor = System.Drawing.Color.White;
            this.m_graph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_graph.AnnXTitle = "";
            this.m_graph.AnnXVisible = false;
            this.m_graph.AnnXYIsForeColor = true;
            this.m_graph.AnnYColor = System.Drawing.Color.White;
            this.m_graph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_graph.AnnYTitle = "";
            this.m_graph.AnnYVisible = false;
            this.m_graph.BackColor = System.Drawing.Color.Black;
            this.m_graph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Normal;
            this.m_graph.DataAsStrings = new System.String[] {
            ""};
            this.m_graph.DataCount = 6;
            this.m_graph.DataXUnit = "";
            this.m_graph.DataYUnit = "";
            this.m_graph.DebugMask = 0;
            this.m_graph.DebugName = "";
            this.m_graph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_graph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_graph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Median;
            this.m_graph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_graph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Points;
            this.m_graph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.All;
            this.m_graph.DrawLineWidth = 0F;
            this.m_graph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.AlwaysAll;
            this.m_graph.DrawShapeSize = 180;
            this.m_graph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
            this.m_graph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_graph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Simple;
            this.m_graph.DrawSymPilotSize = 15F;
            this.m_graph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Simple;
            this.m_graph.DrawSymStateSize = 15F;
            this.m_graph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_graph.GraticuleOn = true;
            this.m_graph.Graticule.ScalePDivYPos = 20;
            this.m_graph.Graticule.LogLinYPos = 34;
            this.m_graph.GridBackColor = System.Drawing.Color.Black;
            this.m_graph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_graph.GridBorderLineWidth = 2F;
            this.m_graph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Normal;
            this.m_graph.GridColor = System.Drawing.Color.Gray;
            this.m_graph.GridLineWidth = 1F;
            this.m_graph.GridText = new System.String[] {
            ""};
            this.m_graph.GridVisible = true;
            this.m_graph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_graph.GridXMaxDecades = ((double)(10));
            this.m_graph.GridXTicks = ((short)(10));
            this.m_graph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_graph.GridYTicks = ((short)(10));
            this.m_graph.IsChanged = false;
            this.m_graph.IsCustomerMarker = true;
            this.m_graph.IsRefreshOnChanged = true;
            this.m_graph.Location = new System.Drawing.Point(0, 0);
            this.m_graph.MkrColor = System.Drawing.Color.Red;
            this.m_graph.MkrIsOnDataPoint = true;
            this.m_graph.MkrsCount = 0;
            this.m_graph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_graph.MkrsIsAnnotVisible = true;
            this.m_graph.MkrsIsCustom = true;
            this.m_graph.MkrsIsKeyEnable = true;
            this.m_graph.MkrsIsMouseEnable = true;
            this.m_graph.MkrsLineWidth = 0F;
            this.m_graph.MkrVisible = false;
            this.m_graph.Name = "m_graph";
            this.m_graph.NumHDisplayLines = 2;
            this.m_graph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_graph.SclXDataMax = 10000000;
            this.m_graph.SclXDataMin = 1000000;
            this.m_graph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LeftToRight;
            this.m_graph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Logarithmic;
            this.m_graph.SclYMax = 0;
            this.m_graph.SclYMin = -120;
            this.m_graph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.TopToBottom;
            this.m_graph.SelectedMarker = 1;
            this.m_graph.SelectedTrace = 1;
            this.m_graph.Size = new System.Drawing.Size(497, 443);
            this.m_graph.TabIndex = 0;
            this.m_graph.Text = "";
            this.m_graph.Title = "";
            this.m_graph.TitleFont = new System.Drawing.Font("Arial", (float)(14F), System.Drawing.FontStyle.Bold);
            this.m_graph.ValueFont = new System.Drawing.Font("Arial", (float)(14F), System.Drawing.FontStyle.Bold);

            this.Controls.Add(this.m_meterBar);
            this.Controls.Add(this.m_graph);

            this.Name = "IFSpectrumGraphControl";
            this.Size = new System.Drawing.Size(497, 443);
            this.ResumeLayout(false);

            
        }

        

        #region Initialize Data Object
        /// <summary>
        /// Looks up each parameter by key with SafeGet. The array parameters are later indexed 0 to
        /// 2, so each must hold at least three elements.
        /// </summary>
        private void InitializeDataObject()
        {
            m_barGraphStateArray           = m_data.SafeGet<IBooleanParameterArray>(Agilent.SA.Names.BargraphState);
            m_currDetPowerArray             = m_data.SafeGet<IAmplitudeParameterArray>(Agilent.SA.Names.CurrDetectorPower);
            m_maxDetBarPowerArray           = m_data.SafeGet<IAmplitudeParameterArray>(Agilent.SA.Names.MaxDetectorBarPower);
            m_maxDetBarPowerFreqArray       = m_data.SafeGet<IFrequencyParameterArray>(Agilent.SA.Names.MaxDetectorPowerFreq);
            m_currDetBarPowerArray          = m_data.SafeGet<IDoubleParameterArray>(Agilent.SA.Names.CurrDetectorBarPower);
            m_bargraphDetArray              = m_data.SafeGet<IEnumParameterArray>(Agilent.SA.Names.BargraphDetector);
            m_expandMeterState              = m_data.SafeGet<IBooleanParameter>(NameStrings.ExpandMetersFlag);
            m_measBarVisible                = m_data.SafeGet<IBooleanParameter>("MeasBarVisible");
            m_screenAnnotationVisible       = m_data.SafeGet<IBooleanParameter>("ScreenAnnotState");

            m_themes = m_data.SafeGet<IEnumParameter>("Themes");
            m_traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_traceDisplay = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
            m_detectorBarVisible                = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            m_bargraphLimitDisplay              = m_data.SafeGet<IBooleanParameterArray>(Agilent.SA.Names.BargraphLimitDisplay);
            m_bargraphLimitAmplitude            = m_data.SafeGet<IAmplitudeParameterArray>(Agilent.SA.Names.BargraphLimitAmplitude);

            m_selectedTrace = m_data.SafeGet<IIntParameter>("SelectedTrace");
            m_CF                          = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_span                        = m_data.SafeGet<IFrequencyParameter>("Span");
            m_spectrumRBW                 = m_data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW);
            m_captureTime                 = m_data.SafeGet<ITimeParameter>(NameStrings.CaptureTime);

            m_refLevel                    = m_data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel);
            m_scalePerDiv                 = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivison);
            m_refLevelOffset              = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_yAxisUnit                   = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            // m_yAnnot is a new parameter, not one from the dictionary. It takes its unit and
            // impedance from the dictionary's Y Axis Unit and Impedance parameters.
            m_yAnnot                      = new AmplitudeParameter();
            m_yAnnot.AmplitudeUnit        = m_yAxisUnit;
            m_yAnnot.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_yAnnot.Key                  = "YAnnotation"; 

            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState");
            m_pkExcursion                 = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
            m_pkExcursionState            = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_pkThreshold                 = m_data.SafeGet<IAmplitudeParameter>("PeakThreshold");
            m_pkThresholdState            = m_data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_pkThresholdLineState        = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_metersRBWLine               = m_data.SafeGet<IBooleanParameter>(NameStrings.MetersRBWLine);
            m_metersRBW                   = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");

          
            // The measure-at-frequency parameters below feed UpdateMeasureAtMeters. The three
            // detector arrays are also subscribed per slot in ControlActivate.
            m_mamWindow                   = m_data.SafeGet<IBooleanParameter>("MAMWindow");
            m_mamPosition                 = m_data.SafeGet<IEnumParameter>("MAMPosition");
            m_mamDetValue                 = m_data.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            m_mamDetDelta                 = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta");
            m_mamDetType                  = m_data.SafeGet<IEnumParameterArray>("MAMDetector");
            m_mamDetLLine                 = m_data.SafeGet<IIntParameterArray>("MAM Limit For Delta");
            m_mamFrequency                = m_data.SafeGet<IFrequencyParameter>("MAMFrequency");
            m_lisnType                    = m_data.SafeGet<IEnumParameter>("LISNType");
            m_mamPhase                    = m_data.SafeGet<IEnumParameter>("MAM Phase");
            m_mamPE                       = m_data.SafeGet<IEnumParameter>("MAM PE");
        }
        #endregion

        #region Initialize Graph
        /// <summary>
        /// Empty buffers pass the null checks in DrawResults and ScaleX, while the length check in
        /// OnTraceUpdated still forces a real allocation. The size 523x524 or 293x524 matches
        /// UpdateBarGraphSize's case with annotation on and the measurement bar shown.
        /// </summary>
        private void InitializeGraph()
        {
            m_freq = new SpannedArray<double>(0);
            m_spectrum = new SpannedArray<double>(0);

            m_meterBar.Size = m_expandMeterState.Value ? new Size(523, 524) : new Size(293, 524);

            m_meterBar.DirtyMarker.TextColor = Color.Yellow;
            m_meterBar.DirtyMarker.Visible = true;
            m_graph.DirtyMarker.TextColor = Color.Yellow;
            m_graph.DirtyMarker.Visible = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Turns on or off the screen annotation
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            // Set-only. Turning annotation on also queues OnBarGraphStateValueChanged, which
            // copies the three bar-graph states back to the meter. Turning it off only hides the
            // graph annotation.
            set
            {
                if( m_graph != null)
                {
                    if(value)
                    {
                        m_graph.TurnOnScreenAnnotation();
                        OnBarGraphStateValueChanged(this, null);
                    }
                    else
                        m_graph.TurnOffScreenAnnotation();
                }
            }
        }

        #endregion
        #region Activate and InActivate

        /// <summary>
        /// Re-applies the theme and the Y scale each time the control becomes active. Both are
        /// queued to the UI thread, so they run after this returns.
        /// </summary>
        protected override void Activate()
        {
            ThemeChanged(this, null);
            OnYScaleValueChanged(this, null);            
        }
        #endregion

        #region Draw Back End Measurement Results

        /// <summary>
        /// Per-update redraw. OnTraceUpdated must run first, because it sets m_traceLen and the
        /// buffers that the trace loop and ScaleX read.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();
            UpdateMeasureAtMeters();
            
            m_graph.CDraw.ShapeSize = 30;

            // NumValidPoints is set on all three traces from the single shared m_traceLen,
            // including a trace whose copy was skipped in OnTraceUpdated.
            for (int index = 0; index < 3; index++)
            {
                if (m_freq != null && m_spectrum != null)
                    m_graph.Traces[index].NumValidPoints = m_traceLen;//This is added before calling update because update scale the Trace
                m_graph.Traces[index].On = m_traceDisplay[index].Value;
                // A trace whose Trace Update flag is off is put in view mode, which keeps its last
                // data on screen.
                m_graph.Traces[index].ViewMode = !m_traceUpdate[index].Value;
            }

            // Places the meter just right of the graticule draw area at the graticule's top edge,
            // 3 pixels taller. This overrides the location set by UpdateBarGraphSize.
            m_meterBar.Height = m_graph.Graticule.Height + 3;
            m_meterBar.Location = new Point(m_graph.Graticule.Xorig + m_graph.Graticule.DrawArea.Width + 1, m_graph.Graticule.Yorig);

            // Looks up the DirtyMarker parameter by key on each draw, rather than from a cached
            // field.
            m_meterBar.DirtyMarker.Visible = m_data.SafeGet<IBooleanParameter>("DirtyMarker").Value;

            m_graph.CallOnDrawAfterBackground();
            m_graph.ResBWText.Value = m_spectrumRBW.Value;
            m_graph.MeasTimeText.Value = m_captureTime.Value;

            ScaleX();
            m_meterBar.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Internal);

            // The excursion band can show only while the threshold line is visible. When the line
            // is shown, OnPeakThresholdValueChanged queues the label and band update.
            m_graph.PkThreshLine.Visible = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState").Value;
            if (!m_graph.PkThreshLine.Visible)
                m_graph.PeakExcDisplay.Visible = false;
            else
            {
                m_graph.PeakExcDisplay.Visible = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
                OnPeakThresholdValueChanged(this, null);
            }
            m_graph.RefreshAnnotation = true;

            // Runs last so limit lines are drawn against the X range ScaleX has just set.
            UpdateLimitLines();
        }

        /// <summary>
        /// Copies trace data from the dictionary into the shared buffers and hands each trace to
        /// the graph. If a key is missing, the vector from the previous call or the previous trace
        /// is reused.
        /// </summary>
        private void OnTraceUpdated()
        {
            if (m_data.Contains(NameStrings.TraceX))
            {
                m_freqVector = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }           

            for (int tindex = 0; tindex < 3; tindex++)   //Every trace has to repeat this portion 
            {
                if (m_data.Contains(NameStrings.DataTrace))
                {
                    m_spectrumVector = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[tindex];
                }

                // A trace is copied only when the synchronized X length equals that trace's Y
                // length. For example, with X at 1001 points, a trace with 1001 Y points is
                // updated, while a trace with 0 points is skipped and keeps its earlier data on
                // the graph.
                if (m_freqVector != null && m_spectrumVector != null && m_meas.SyncAndGetTraceXLength() == m_meas.GetTraceYLength(tindex))
                {
                    m_traceLen = m_meas.GetTraceYLength(tindex);
                    // Buffers are reallocated only when the length changes. For example, going
                    // from 1001 to 2001 points allocates new arrays, while another 1001-point
                    // update reuses the existing ones.
                    if (m_freq == null || m_freq.Length != m_traceLen || m_spectrum == null || m_spectrum.Length != m_traceLen)
                    {
                        m_freq = new SpannedArray<double>(m_traceLen);
                        m_spectrum = new SpannedArray<double>(m_traceLen);
                    }
                    for (int loop = 0; loop < m_traceLen; loop++)
                    {
                        m_freq[loop]     = (double) m_freqVector.Value[loop];
                        // Spectrum values arrive as float and are widened to double for the graph.
                        m_spectrum[loop] = (double) m_spectrumVector.Value[loop];
                    }
                    m_graph.Traces[tindex].Update(m_freq, m_spectrum, m_traceLen, m_traceLen);
                }
            }
        }

        /// <summary>
        /// Sets the X axis from the first to the last frequency point, for example 1e6 to 1e7 Hz
        /// for a 1 MHz to 10 MHz trace. It does nothing until a trace with a nonzero length
        /// matching the buffer has been copied.
        /// </summary>
        private void ScaleX()
        {
            if (m_freq != null && m_traceLen != 0 && m_freq.Length == m_traceLen)
            {
                m_graph.SetUpXRange(m_freq[0], m_freq[m_traceLen - 1]);

                // The "G9" format shows the center frequency with up to nine significant digits.
                m_graph.CenterFreqText.FormatType = "G9";
                m_graph.CenterFreqText.Value = m_CF.Value;
                m_graph.SpanText.Value = m_span.Value;
            }
        }

        /// <summary>
        /// Redraws only limits that changed, or every limit when the measurement has new results.
        /// It then pushes pass/fail for all limits. Example: with 6 limits and only limit 2
        /// changed, the assignments are cleared once using limit 2's point count, only limit 2 is
        /// redrawn, and then pass/fail is sent for all 6.
        /// </summary>
        private void UpdateLimitLines()
        {
            MonitorSpectrumLimitHandler limitHandler = m_meas.LimitHandler;
            bool clearedAssignments = false;
            for (int i = 0; i < limitHandler.NumLimits; i++)
            {
                if(limitHandler[i].Changed || m_meas.ResultsUpdated)
                {
                    // Clearing the flag means the next call skips this limit unless it changes
                    // again or new results arrive.
                    limitHandler[i].Changed = false;
                    if(!clearedAssignments)
                    {
                        // Clears only once per call, using the point count of the first limit
                        // being redrawn.
                        m_graph.ClearLimitAssignments(limitHandler[i].Spectrum.NumPoints);
                        clearedAssignments = true;
                    }
                    int[] displayIndex = EmiUtilities.CalculateDisplayRegion(m_meas, i);
                    m_graph.SetLimitAssignments(i, limitHandler[i].On, limitHandler[i].TraceNum, limitHandler[i].Margin, limitHandler[i].Spectrum.X, limitHandler[i].Spectrum.Y, limitHandler[i].MarginY);
                    m_graph.UpdateLimitLine(i, limitHandler[i].On, limitHandler[i].Spectrum.NumPoints, limitHandler[i].Spectrum.NumValidPoints, limitHandler[i].TraceNum, limitHandler[i].Spectrum.X, limitHandler[i].Spectrum.Y, limitHandler[i].MarginY, displayIndex);
                }
            }
            
            // Pass/fail is rebuilt only when at least one limit was redrawn or results were
            // updated. The three arrays are indexed by limit number.
            if(clearedAssignments || m_meas.ResultsUpdated)
            {
                bool[] enable            = new bool[limitHandler.NumLimits];
                int[]  tracesAssigned    = new int[limitHandler.NumLimits];
                int[]  limitTestResults = new int[limitHandler.NumLimits];
                for (int i = 0; i < limitHandler.NumLimits; i++ )
                {
                    enable[i]            = limitHandler[i].On;
                    tracesAssigned[i]    = limitHandler[i].TraceNum;
                    limitTestResults[i] = (int)limitHandler[i].PassFail;
                }

                m_graph.UpdateLimitPassFail(limitHandler.TestLimits, enable, tracesAssigned, limitTestResults);
                // Marks the graph for redraw so the new limit lines and pass/fail appear.
                m_graph.DirtyFlag = true;
            }
        }

        /// <summary>
        /// Pushes the measure-at panel contents: the window position, then each of the three
        /// detector slots as both formatted text and raw values, then the frequency, phase and PE,
        /// and finally the window state through UpdateMAM.
        /// </summary>
        private void UpdateMeasureAtMeters()
        {
            m_graph.SetMamPosition((Agilent.SA.Types.MAMWindowPosition)m_mamPosition.Value);

            for (int i = 0; i < 3; i++ )
            {
                m_graph.SetDetectorTypes((DetectorMAM)m_mamDetType[i].Value, m_mamDetLLine[i].Value, i);
                m_graph.SetDetectorValues(m_mamDetValue[i].FormattedValue, i);
                m_graph.SetDetectorValues2(m_mamDetValue[i].Value, i);
                // The delta text is built by EmiUtilities for the current Y unit, and the raw
                // delta is passed separately on the next line.
                m_graph.SetDetectorDelta(EmiUtilities.GetLDeltaOrAmcorString(m_mamDetDelta[i].Value, m_yAxisUnit.Value, false), i);
                m_graph.SetDetectorDelta2(m_mamDetDelta[i].Value , i);
            }

            m_graph.SetFrequency(m_mamFrequency.ToString());
            // With no LISN selected, phase and PE are shown as empty strings.
            if((LISNType)m_lisnType.Value == LISNType.None)
            {
                m_graph.SetPhase(""); 
                m_graph.SetPE("");
            }
            else
            {
                m_graph.SetPhase(m_mamPhase.Value.ToString());
                m_graph.SetPE(m_mamPE.Value.ToString());
            }
            
            m_graph.UpdateMAM(m_mamWindow.Value);
        }
        #endregion

        #region Resources

        /// <summary>
        /// Does the same as ControlInActivate, and also releases the graph traces' own resources.
        /// Because m_freq becomes null, the next OnTraceUpdated allocates new buffers.
        /// </summary>
        public void ReleaseResources()
        {
            m_graph.Traces.ReleaseResources();
            m_freqVector = null;
            m_spectrumVector = null;
            m_freq = null;
            m_spectrum = null;
        }

        /// <summary>
        /// Nothing is prepared here. The buffers are recreated on demand by OnTraceUpdated.
        /// </summary>
        public void PrepareResources()
        {

        }
        #endregion

        #region Control Activate and InActivate

        /// <summary>
        /// Subscribes the change handlers only on the first call, because m_eventCount stays at 1
        /// afterwards. The three measure-at detector handlers are registered with the control's own
        /// EventConnectionManager rather than with eventsManager.
        /// </summary>
        public void ControlActivate(EventConnectionManager eventsManager)
        {
            if (m_eventCount == 0)
            {
                m_eventCount++;
                // Indexes 0 to 2 of each meter array are subscribed, so each array must have at
                // least three elements.
                for (int i = 0; i < 3; i++)
                {
                    eventsManager.Add(m_barGraphStateArray[i],    new System.EventHandler(OnBarGraphStateValueChanged));
                    eventsManager.Add(m_currDetPowerArray[i],     new System.EventHandler(OnCurrDetPowerValueChanged));
                    eventsManager.Add(m_maxDetBarPowerArray[i],   new System.EventHandler(OnMaxDetBarPowerValueChanged));
                    eventsManager.Add(m_maxDetBarPowerFreqArray[i], new System.EventHandler(OnMaxDetBarPowerFreqValueChanged));
                    eventsManager.Add(m_currDetBarPowerArray[i],  new System.EventHandler(OnCurrDetBarPowerValueChanged));
                    eventsManager.Add(m_bargraphDetArray[i],      new System.EventHandler(OnBargraphDetValueChanged));
                    eventsManager.Add(m_bargraphLimitDisplay[i],  new System.EventHandler(OnLimitChanged));
                    eventsManager.Add(m_bargraphLimitAmplitude[i], new System.EventHandler(OnLimitChanged));
                }

                eventsManager.Add(m_expandMeterState,       new System.EventHandler(OnExpandMeterStateChanged));
                eventsManager.Add(m_measBarVisible,         new System.EventHandler(OnMeasBarVisibleValueChanged));
                eventsManager.Add(m_detectorBarVisible,     new System.EventHandler(OnDetBarOnValueChanged));
                eventsManager.Add(m_selectedTrace,          new System.EventHandler(OnSelectedTraceChanged));

                eventsManager.Add(m_refLevel,               new System.EventHandler(OnYScaleValueChanged));
                eventsManager.Add(m_scalePerDiv,            new System.EventHandler(OnYScaleValueChanged));
                eventsManager.Add(m_refLevelOffset,         new System.EventHandler(OnRefLevelOffsetValueChanged));
                eventsManager.Add(m_yAxisUnit,              new System.EventHandler(OnYAxisUnitValueChanged));
                eventsManager.Add(_perMHzState,      new System.EventHandler(OnPerMHzStateChanged));
                eventsManager.Add(m_pkExcursion,            new System.EventHandler(OnPeakExcursionValueChanged));
                eventsManager.Add(m_pkExcursionState,       new System.EventHandler(OnPeakExcursionStateValueChanged));
                eventsManager.Add(m_pkThreshold,            new System.EventHandler(OnPeakThresholdValueChanged));
                eventsManager.Add(m_pkThresholdLineState,   new System.EventHandler(OnPeakThresholdLineStateValueChanged));
                eventsManager.Add(m_themes,                 new System.EventHandler(ThemeChanged));
                eventsManager.Add(m_metersRBW,              new System.EventHandler(OnMetersRBWLineChanged));
                eventsManager.Add(m_metersRBWLine,           new System.EventHandler(OnMetersRBWLineChanged));
                // Center frequency and span share the RBW-line handler because the line's
                // visibility depends on span.
                eventsManager.Add(m_CF,                     new System.EventHandler(OnMetersRBWLineChanged));
                eventsManager.Add(m_span,                   new System.EventHandler(OnMetersRBWLineChanged));

                for (int i = 0; i < 3; i++)
                {
                    this.EventConnectionManager.Add(m_mamDetType[i], new System.EventHandler(OnMAMDetTypeChanged));
                    this.EventConnectionManager.Add(m_mamDetLLine[i], new System.EventHandler(OnMAMDetLLineChanged));
                    this.EventConnectionManager.Add(m_mamDetValue[i], new System.EventHandler(OnMAMDetValueChanged));
                }
            }

            // Runs on every activation, including the first, so the meter shows current limit,
            // power, frequency, detector and expand values without waiting for a change event.
            OnLimitChanged(this, null);
            OnCurrDetBarPowerValueChanged(this, null);
            OnMaxDetBarPowerValueChanged(this, null);
            OnMaxDetBarPowerFreqValueChanged(this, null);
            OnBargraphDetValueChanged(this, null);
            OnExpandMeterStateChanged(this, null);
        }

        /// <summary>
        /// Drops the buffer and vector references only. The graph keeps the traces it already
        /// holds.
        /// </summary>
        public void ControlInActivate()
        {
            m_freqVector = null;
            m_spectrumVector = null;
            m_freq = null;
            m_spectrum = null;
           
        }

        #region meter control        
        /// <summary>
        /// Copies each of the three bar-graph states to both the meter's bar visibility and its
        /// bar-graph state.
        /// </summary>
        private void OnBarGraphStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_meterBar.BarGraph.BarVisible[i] = m_barGraphStateArray[i].Value;
                        m_meterBar.BarGraphState[i] = m_barGraphStateArray[i].Value;
                    }
                });
        }

        /// <summary>
        /// UpdateCurrAndMaxPwr builds its text on the calling thread and queues only the
        /// assignment.
        /// </summary>
        private void OnCurrDetPowerValueChanged(object sender, EventArgs e)
        {
            UpdateCurrAndMaxPwr();
        }

        private void OnMaxDetBarPowerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    // The max-power text is formatted for the current Y unit from the bar states
                    // and the current and max powers. The raw max values are copied alongside it.
                    m_meterBar.MaxPowerTxt = Agilent.SA.Graph.EmiGraphUtils.GetMaxPowerText(m_yAxisUnit.Value, m_barGraphStateArray, m_currDetPowerArray, m_maxDetBarPowerArray);
                    for (int i = 0; i < 3; i++ )
                        m_meterBar.MaxBarPower[i] = m_maxDetBarPowerArray[i].Value;
                });
        }

        private void OnMaxDetBarPowerFreqValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // The formatted frequency must contain a space. For example, "100.5 MHz"
                        // gives "100.5" as the value text and "MHz" as the unit text.
                        m_meterBar.MaxPowerFreqTxt[i] = m_maxDetBarPowerFreqArray[i].FormattedValue.Split(' ')[0];
                        m_meterBar.FreqUnitTxt[i] = m_maxDetBarPowerFreqArray[i].FormattedValue.Split(' ')[1];
                    }
                });
        }

        private void OnCurrDetBarPowerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    for (int i = 0; i < 3; i++)
                        m_meterBar.CurrBarPower[i] = m_currDetBarPowerArray[i].Value;
                });
        }

        private void OnBargraphDetValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    // The enum value is cast straight to the meter's Detector type.
                    for (int i = 0; i < 3; i++)
                        m_meterBar.DetectorType[i] = (Agilent.SA.Types.Detector)m_bargraphDetArray[i].Value;
                });
        }

        /// <summary>
        /// Queued onto the UI thread. UpdateMeterBarLimit walks every element of the limit-display
        /// array.
        /// </summary>
        private void OnLimitChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateMeterBarLimit);
        }

        /// <summary>
        /// Queued. UpdateExpandMeter also re-runs the meter sizing.
        /// </summary>
        private void OnExpandMeterStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateExpandMeter);
        }

        /// <summary>
        /// One handler serves RBW, the RBW-line flag, center frequency and span, because the line
        /// depends on both RBW and span.
        /// </summary>
        private void OnMetersRBWLineChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateMetersRBWLine);
        }
        #endregion
        /// <summary>
        /// Queued. The meter's height depends on whether the measurement bar is visible.
        /// </summary>
        private void OnMeasBarVisibleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateBarGraphSize);
        }


        /// <summary>
        /// Queued. Both the graph flag and the meter's visibility follow the detector-bar
        /// parameter.
        /// </summary>
        private void OnDetBarOnValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateBarVisible);
           
        }

        /// <summary>
        /// Runs on the calling thread without SafeBeginInvoke. It only rewrites the reference-level
        /// text and leaves the scale alone.
        /// </summary>
        private void OnPerMHzStateChanged(object sender, EventArgs e)
        {
            m_refLevelFormattedValue = m_refLevel.FormattedValue;
            m_graph.YRef.FormatedString = m_refLevelFormattedValue;
        }
        /// <summary>
        /// The formatted reference level is captured before queuing, and AdjustYScale later writes
        /// that captured text to the graph.
        /// </summary>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            m_refLevelFormattedValue = m_refLevel.FormattedValue;
            ControlsHelper.SafeBeginInvoke(this, this.AdjustYScale);
        }

        /// <summary>
        /// Applies the reference level and dB per division to both the meter and the graph, sets
        /// the graph's Y unit, and shows the captured reference text through an external format.
        /// </summary>
        private void AdjustYScale()
        {
            lock (thisLock)
            {
                m_meterBar.Coordinate.ReferenceLvl = m_refLevel.Value;
                m_meterBar.Coordinate.YScalePerDiv = m_scalePerDiv.Value;
                m_graph.Coordinate.ReferenceLvl    = m_refLevel.Value;
                m_graph.Coordinate.YScalePerDiv    = m_scalePerDiv.Value;
                
                m_graph.YUnitConversion.CurrentUnit = EmiUtilities.GetYUnitType(m_yAxisUnit);
                // The reference level takes the Y unit parameter after its text has already been
                // captured in OnYScaleValueChanged.
                m_refLevel.AmplitudeUnit = m_yAxisUnit;
                m_graph.YRef.UseExternalFormat = true;
                m_graph.YRef.FormatedString = m_refLevelFormattedValue;
                m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllAreasPostProcess);
            }
           
        }

        /// <summary>
        /// Shows the offset label only when the offset is nonzero. For example, 0.0 hides it and
        /// 10.0 shows 10.0.
        /// </summary>
        private void OnRefLevelOffsetValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    double refLevelOffset = m_refLevelOffset.Value;
                    m_graph.RefOffset.Value = refLevelOffset;
                    if (refLevelOffset != 0.0)
                        m_graph.RefOffset.Visible = true;
                    else
                        m_graph.RefOffset.Visible = false;
                    m_graph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.AllAreasPostProcess);
                });
        }

        /// <summary>
        /// A unit change reflows the Y scale and, when the threshold parameter exists, the
        /// threshold label format.
        /// </summary>
        private void OnYAxisUnitValueChanged(object sender, EventArgs e)
        {
            OnYScaleValueChanged(this, null);
            if (m_pkThreshold != null)
                OnPeakThresholdValueChanged(this, null);
        }

        /// <summary>
        /// Draws the excursion band from the threshold up by the excursion. For example, a
        /// threshold of -60 dBm with a 6 dB excursion gives a band from -60 to -54.
        /// </summary>
        private void OnPeakExcursionValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null)
                        return;
                    m_graph.PeakExcDisplay.TopY = m_pkThreshold.Value + m_pkExcursion.Value;
                    m_graph.PeakExcDisplay.BottomwY = m_pkThreshold.Value;
                    // The peak excursion is a relative amplitude, so we don't need to worry about converting units.
                    m_graph.PeakExcDisplay.Label.FormatedString = m_pkExcursion.FormattedValue;

                    if (m_graph.PeakExcDisplay.Visible)
                        m_graph.RefreshAnnotation = true;
                });
        }

        /// <summary>
        /// Does nothing while the threshold line is hidden. Otherwise it sets the label format from
        /// the current graph unit, moves the line, and then updates the excursion band.
        /// </summary>
        private void OnPeakThresholdValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    if (!m_graph.PkThreshLine.Visible)
                        return;

                    m_graph.YRef.UnitType = m_graph.YUnitConversion.CurrentUnit;
                    // Linear units use the A4 format with the unit appended directly. Log units
                    // use two decimals and a space, so -60 in dBm becomes "-60.00 dBm".
                    if (m_graph.YUnitConversion.IsLinUnit(m_graph.YUnitConversion.CurrentUnit))
                        m_pkThreshold.FormatString = "{0:A4}" + m_graph.YRef.Unit;
                    else
                        m_pkThreshold.FormatString = "{0:F2} " + m_graph.YRef.Unit;

                    m_graph.PkThreshLine.Value              = m_pkThreshold.Value;
                    m_graph.PkThreshLine.Label.FormatedString = m_pkThreshold.FormattedValue;

                    // Queues another UI update, so the excursion band follows the new threshold
                    // value.
                    OnPeakExcursionValueChanged(sender, e);
                    if (m_graph.PkThreshLine.Visible)
                        m_graph.RefreshAnnotation = true;
                });
        }

        /// <summary>
        /// Turning the excursion off always hides the band. Turning it on shows the band only if
        /// PeakThresholdOn is set; otherwise the visibility is left as it was.
        /// </summary>
        private void OnPeakExcursionStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    if (!m_pkExcursionState.Value)
                        m_graph.PeakExcDisplay.Visible = false;
                    else if (m_pkThresholdState.Value)
                        m_graph.PeakExcDisplay.Visible = true;

                    m_graph.RefreshAnnotation = true;
                });
        }

        /// <summary>
        /// Hiding the threshold line also hides the excursion band. Showing it restores the band if
        /// the excursion is on, and refreshes the line's value and label.
        /// </summary>
        private void OnPeakThresholdLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    m_graph.PkThreshLine.Visible = m_pkThresholdLineState.Value;
                    if (!m_graph.PkThreshLine.Visible)
                        m_graph.PeakExcDisplay.Visible = false;
                    else
                    {
                        if (m_pkExcursionState.Value)
                            m_graph.PeakExcDisplay.Visible = true;
                        OnPeakThresholdValueChanged(this, null);
                    }
                });
        }

        /// <summary>
        /// Public so it can be called from outside. The graph theme is set first, then the
        /// measure-at window is re-applied with UpdateMAM, then the meter theme.
        /// </summary>
        public void ThemeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    m_graph.SetGraphThemes((Themes)m_themes.Value);
                    m_graph.UpdateMAM(m_mamWindow.Value);
                    m_meterBar.SetBarsThemes((Themes)m_themes.Value);
                });
        }

        /// <summary>
        /// Copies the selected trace number to the graph, which uses it for marker and key
        /// handling.
        /// </summary>
        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    m_graph.SelectedTrace = m_selectedTrace.Value;
                });
        }  


        /// <summary>
        /// FindIndex maps the sender to its slot, so only that slot's delta is set to -999.0 before
        /// the panel is redrawn.
        /// </summary>
        private void OnMAMDetLLineChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    int index = m_mamDetLLine.FindIndex(sender);
                    m_mamDetDelta[index].Value = -999.0;
                    UpdateMeasureAtMeters();
                });
        }

        /// <summary>
        /// A detector type change sets both the value and the delta of that slot to -999.0 before
        /// the panel is redrawn.
        /// </summary>
        private void OnMAMDetTypeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    int index = m_mamDetType.FindIndex(sender);
                    m_mamDetValue[index].Value = -999.0;
                    m_mamDetDelta[index].Value = -999.0;
                    UpdateMeasureAtMeters();
                });
        }

        /// <summary>
        /// Redraws the panel, then does an internal graph refresh so the new detector value shows.
        /// </summary>
        private void OnMAMDetValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    UpdateMeasureAtMeters();
                    m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Internal);
                });
        }
        #region Utilities

        /// <summary>
        /// Builds the current and max power text on the calling thread. The queued delegate only
        /// assigns the captured arrays to the meter.
        /// </summary>
        private void UpdateCurrAndMaxPwr()
        {
            string[] maxPowerText;
            string[] currPowerText;
            string fixedUnitStr;


            EmiGraphUtils.GetCurrAndMaxPwrWithUnit(m_yAxisUnit.Value, m_barGraphStateArray,
                    m_currDetPowerArray, m_maxDetBarPowerArray, out currPowerText, out maxPowerText, out fixedUnitStr);

            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    m_meterBar.MaxPowerTxt = maxPowerText;
                    m_meterBar.CurrPowerTxt = currPowerText;                    
                });
        
        }
        /// <summary>
        /// Walks the full size of the limit-display array, not a fixed three. A disabled limit
        /// keeps its old amplitude on the meter but has LimitOn set to false.
        /// </summary>
        private void UpdateMeterBarLimit()
        {
            for (int i = 0; i < m_bargraphLimitDisplay.Size; i++)
            {
                if (m_bargraphLimitDisplay[i].Value)
                {
                    m_meterBar.Limit[i] = m_bargraphLimitAmplitude[i].Value;
                    m_meterBar.LimitOn[i] = true;
                }
                else
                {
                    m_meterBar.LimitOn[i] = false;
                }
            }

        }

        /// <summary>
        /// Called directly from the constructor and through SafeBeginInvoke afterwards. The graph
        /// and the meter get the same expand flag before the sizing runs.
        /// </summary>
        private void UpdateExpandMeter()
        {
            m_graph.ExpandMeter = m_expandMeterState.Value;
            m_meterBar.ExpandMeter = m_expandMeterState.Value;
            UpdateBarGraphSize();
        }

        /// <summary>
        /// The RBW line shows only when RBW is at most the span and the line is enabled. For
        /// example, a 120 kHz RBW with a 100 kHz span hides it.
        /// </summary>
        private void UpdateMetersRBWLine()
        {
            m_graph.MetersRBW     = m_metersRBW.Value;
            m_graph.MetersRBWLine = m_metersRBW.Value <= m_span.Value && m_metersRBWLine.Value;
        }

        /// <summary>
        /// X is the graph width minus the meter's current width plus 2, taken before any resize;
        /// for example, a 497-pixel graph and a 293-pixel meter give x = 206. Width is 523 when
        /// expanded and 293 otherwise. Height is 524 or 582 at y = 55 with annotation on, and 629
        /// or 687 at y = 0 with annotation off, depending on whether the measurement bar is shown.
        /// </summary>
        public void UpdateBarGraphSize()
        {
            int newX = m_graph.Width - (m_meterBar.Width - 2);
            if (m_screenAnnotationVisible.Value)
            {
                m_meterBar.Location = new Point(newX, 55);
          
                if (m_measBarVisible.Value)
                    {
                        m_meterBar.Size = m_expandMeterState.Value ? new Size(523, 524) : new Size(293, 524);
               
                    }
                     else
                        m_meterBar.Size = m_expandMeterState.Value ? new Size(523, 582) : new Size(293, 582);

               
            }
            else
            {
              
                m_meterBar.Location = new Point(newX, 0);
                if (m_measBarVisible.Value)
                {
                        m_meterBar.Size = m_expandMeterState.Value ? new Size(523, 629) : new Size(293, 629);
                
                }
                else
                    m_meterBar.Size = m_expandMeterState.Value ? new Size(523, 687) : new Size(293, 687);
            }

        }
        /// <summary>
        /// Saves the current detector-bar state before forcing it off, so TurnOnDetBars can restore
        /// it.
        /// </summary>
        public void TurnOffDetBars()
        {
            m_wasMetersActualVisible = m_detectorBarVisible.Value;
            m_detectorBarVisible.Value = false;
            UpdateBarVisible();
        }

        /// <summary>
        /// Turns the bars back on only if they were on when TurnOffDetBars last ran, or if
        /// TurnOffDetBars has not run yet.
        /// </summary>
        public void TurnOnDetBars()
        {
            if (m_wasMetersActualVisible)
            {
                m_detectorBarVisible.Value = true;
                UpdateBarVisible();
            }            
        }

        /// <summary>
        /// Keeps the graph's bar-graph flag and the meter's visibility in step with the parameter.
        /// </summary>
        private void UpdateBarVisible()
        {
            m_graph.BarGraphVisible = m_detectorBarVisible.Value;
            m_meterBar.Visible = m_detectorBarVisible.Value;
        }

        #endregion

        #region Accessor

        /// <summary>
        /// Returns the same object as the public m_graph field.
        /// </summary>
        public SpectrumGraphMetMAM SpectrumGraph
        {
            get { return m_graph; }
        }
        #endregion

        #endregion
    }
}
