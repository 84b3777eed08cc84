/*
 * Shows a strip-chart measurement as a Windows Forms view: it reads named parameters from the data
 * dictionary and draws up to three time-scrolling traces, each with an optional horizontal limit
 * line, on a strip-chart graph. A side meter bar shows each detector's current and maximum power.
 * The constructor must fetch the parameters before it builds the child controls, and it sets the
 * graph's initial text only after both. ControlActivate wires the parameter-change handlers once
 * and then pushes the current values, and UpdateResults redraws traces, scroll bar, limits and
 * meter for each data update. Most handlers queue their control updates onto the UI thread through
 * SafeBeginInvoke.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using BaseColor = Xsa.Presentation.BaseColor.Color;

using Agilent.SA;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.Common.MemoryManager;
using Xsa.InstConfiguration;

namespace Agilent.SA.Measurements.StripChart {
    using DrawEngine = Agilent.SA.Graph.DrawEngine;
    /// <summary>
    /// An empty designer category stops Visual Studio from opening this class in the forms
    /// designer, so InitializeComponent is only ever run as plain code.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StripChartResultControl : ResultControl {

        /// <summary>
        /// The result of an 'as' cast, so it is null when the measurement passed in is not a
        /// StripChartMeasurement.
        /// </summary>
        StripChartMeasurement m_meas;
        IDataDictionary m_data;
        /// <summary>
        /// Side meter that mirrors the three bargraph detectors; it shares reference level and
        /// scale per division with the graph through UpdateYScale.
        /// </summary>
        Meter m_meterBar;
        public StripChartGraph m_schGraph;

        /// <summary>
        /// Guards ControlActivate so that handlers and the scroll event are subscribed only on the
        /// first call; later calls only push the current values again.
        /// </summary>
        private int m_eventCount = 0;

        #region - DataObject Instances (For Code Quality)

        /// <summary>
        /// Each of these arrays is indexed 0 to 2, one slot per bargraph detector, by the loops
        /// below.
        /// </summary>
        IBooleanParameterArray m_barGraphStateArray = null;
        IAmplitudeParameterArray m_currDetPowerArray = null;
        IAmplitudeParameterArray m_maxDetPowerArray = null;
        IFrequencyParameterArray m_maxDetPowerFreqArray = null;
        IEnumParameterArray m_bargraphDetArray = null;
        IBooleanParameter m_expandMeterState = null;

        ITimeParameter m_xRefLevel;
        ITimeParameter m_xScalePerDiv;
        ITimeParameter m_schMaxDuration;

        IAmplitudeParameter m_yRefValue;
        IRelativeAmplitudeParameter m_yScalePerDiv;
        IRelativeAmplitudeParameter m_refLevelOffset;
        IRelativeAmplitudeParameter m_mechAtten;
        IImpedanceParameter m_imp;
        IAmplitudeParameter m_yAnnot;
        IFrequencyParameter m_centFreq;
        IFrequencyParameter m_resBW;
        IBooleanParameter m_resBWMode;
        ITimeParameter m_measTime;
        IIntParameter m_totalSegment;
        IIntParameterArray m_currentSegment;
        IIntParameter m_AcqPoints;
        IAmplitudeUnitParameter m_yUnit;
        IEnumParameter m_analogDemodType;
        /// <summary>
        /// Holds one list of samples per trace; resetting an entry to its DefaultValue clears that
        /// trace's history.
        /// </summary>
        SAListParameterArray<float> m_dataTrace;
        /// <summary>
        /// A scratch buffer that each enabled trace copies its samples into just before drawing, so
        /// every copy overwrites the previous trace's data.
        /// </summary>
        SpannedArray<float> m_dataTraceSpanned;
        IBooleanParameterArray m_traceStateArray;

        IBooleanParameter m_fullScreen;
        IBooleanParameter m_isPausing;
        IBooleanParameter m_dirtyMarkerFlag;
        IBooleanParameter m_screenAnnotationVisible;
        IEnumParameter m_theme;
        IBooleanParameterArray m_bargraphLimitDisplay;
        IAmplitudeParameterArray m_bargraphLimitAmplitude;
        /// <summary>
        /// Filled from the registry by ReadSimulateRegistryKey during construction.
        /// </summary>
        int m_simulateKey = 0;
        IDoubleParameterArray m_markerXArray;
        IBooleanParameter _perMHzState;

        #endregion

        /// <summary>
        /// Cached text of the reference level, rebuilt by UpdateYScale and OnPerMHzStateChanged and
        /// handed to the graph's YRef label.
        /// </summary>
        private string _yRefValueFormattedString;

        public StripChartGraph StripChartGraph
        {
            get { return m_schGraph; }
        }

        /// <summary>
        /// Reads and writes m_graphWidth, which starts at 855.
        /// </summary>
        public int GraphWidth
        {
            get { return m_graphWidth; }
            set { m_graphWidth = value; }
        }

        /// <summary>
        /// Order matters here: the parameters must exist before the final lines read center
        /// frequency, RBW and expand state, and InitializeComponent must create m_schGraph and
        /// m_meterBar before they are sized.
        /// </summary>
        public StripChartResultControl(IDataDictionary data, IMeasurement meas) {

            m_meas = meas as StripChartMeasurement;
            m_data = data;
            ReadSimulateRegistryKey();
            InitializeDataObject();
            InitializeComponent();

            m_schGraph.CentFreqText = m_centFreq.Value;
            m_schGraph.CentFreqExtendedText = m_centFreq.FormattedValue;
            m_schGraph.ResBWText = m_resBW.Value;

            // The meter is 105 px shorter than the graph, leaving room for annotation; for example
            // a 623 px graph gives a 518 px meter, 523 wide when expanded or 293 otherwise.
            m_meterBar.Size = m_expandMeterState.Value == true ? new Size(523, m_schGraph.Height - 105) : new Size(293, m_schGraph.Height - 105);

            // Puts the scroll bar 43 px from the left and 81 px above the graph's bottom;
            // UpdateBarGraphSize later moves it to its final spot.
            m_schGraph.RTDHScrollBar.Location = new Point(43, m_schGraph.Height - 81);
            DefaultGraph = m_schGraph;
            m_schGraph.Graticule.AutoYAxisUnitConversion = true;
        }

        /// <summary>
        /// After base activation, replays the x-scale, y-scale, full-screen and expand-meter
        /// handlers so the graph matches the current parameters.
        /// </summary>
        protected override void Activate() {
            base.Activate();
            InitializeGraph();
        }

        public void UpdateResults() {

            // Left edge of the visible window: the reference time minus ten divisions, e.g. 1
            // s/div with reference 0 gives -10.
            double xRefLevel = -((m_xScalePerDiv.Value) * 10 - m_xRefLevel.Value);
            int[] sweepPoint = new int[3];
            // Points that fit across ten divisions plus one; e.g. 1 s/div with 0.1 s measurement
            // time gives 100 + 1 = 101.
            int screenTracePoint = Convert.ToInt32(GetScreenTraceSize()) + 1;
            for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++) {
                if (m_traceStateArray[i].Value == true) {
                    // History length in points, e.g. 60 s maximum duration at 0.1 s gives 601.
                    int traceLength = (int)(m_schMaxDuration.Value / m_measTime.Value + 1);
                    // Points gathered so far, segments times points per segment; sweepPoint has
                    // three slots, so TRACE_NUM must not exceed 3.
                    sweepPoint[i] = m_currentSegment[i].Value * m_AcqPoints.Value;
                    // Returning here skips not just this trace but every later trace, the scroll
                    // bar, the limits and the meter refresh.
                    if (traceLength < 2)
                        return;
                    ListValueUtil.Copy<float, float>(m_dataTrace[i].Value, ref m_dataTraceSpanned);

                    // A trace with no acquired points is hidden instead of drawn.
                    if (sweepPoint[i] == 0)
                        m_schGraph.Traces[i].On = false;
                    else {
                        //always draw 0-100 percent of first half screen trace
                        m_schGraph.Traces[i].UpdateFromEnd(xRefLevel,
                                                           m_xRefLevel.Value,
                                                           m_measTime.Value,
                                                           m_dataTraceSpanned,
                                                           screenTracePoint,
                                                           sweepPoint[i]);
                        m_schGraph.Traces[i].On = true;
                    }

                    // Labels the trace with the detector chosen for the same slot in the bargraph.
                    m_schGraph.DetectorTypeText[i] = Meter.GetDetectorType((Detector)m_bargraphDetArray[i].Value);
                }
                else
                    m_schGraph.Traces[i].On = false;
            }
            // Disabled traces leave their slot at 0, so only enabled traces affect the scroll bar.
            DrawHScroll(sweepPoint);
            DrawLimits();
            m_schGraph.CallOnDrawAfterBackground();
            // The meter is refreshed last, after limits have set its Limit and LimitOn values.
            m_meterBar.Refresh(DrawEngine.RefreshType.All);
        }

        /// <summary>
        /// Clears every trace's sample list to its default, then frees the graph's trace resources.
        /// </summary>
        public void ReleaseResources() {
            for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++) {
                m_dataTrace[i].Value = m_dataTrace[i].DefaultValue;
            }
            m_schGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Clears each trace's samples, as ReleaseResources does, but keeps the graph's trace
        /// resources.
        /// </summary>
        public void PrepareResources() {
            for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++) {
                m_dataTrace[i].Value = m_dataTrace[i].DefaultValue;
            }
        }

        /// <summary>
        /// Subscribes on the first call only, guarded by m_eventCount; every call then runs six
        /// handlers directly so the meter and limits show current values right away.
        /// </summary>
        public void ControlActivate(EventConnectionManager eventsManager) {
            if (m_eventCount == 0) {
                m_eventCount++;
                
                EventConnectionManager.Add(m_xRefLevel, OnXScaleValueChanged);
                EventConnectionManager.Add(m_xScalePerDiv, OnXScaleValueChanged);
                EventConnectionManager.Add(m_totalSegment, OnXScaleValueChanged);

                EventConnectionManager.Add(m_yRefValue, OnYScaleValueChanged);
                EventConnectionManager.Add(m_refLevelOffset, OnRefLevelOffset_ValueChanged);
                EventConnectionManager.Add(m_mechAtten, OnMechAtten_ValueChanged);
                EventConnectionManager.Add(m_yScalePerDiv, OnYScaleValueChanged);
                EventConnectionManager.Add(m_yUnit, OnYScaleValueChanged);

                EventConnectionManager.Add(m_centFreq, OnCenterFrequencyValueChanged);

                EventConnectionManager.Add(m_resBW, OnResBWValueChanged);
                EventConnectionManager.Add(m_resBWMode, OnResBWModeValueChanged);

                EventConnectionManager.Add(m_AcqPoints, OnAcqPointsValueChanged);
                EventConnectionManager.Add(m_fullScreen, OnFullScreenValueChanged);
                EventConnectionManager.Add(m_analogDemodType, OnAnalogDemodTypeValueChanged);
                EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerChanged);
                EventConnectionManager.Add(m_expandMeterState, OnExpandMeterChanged);
                
                // One subscription per bargraph slot for state, powers, frequency, detector and
                // both limit settings.
                for (int i = 0; i < 3; i++) {
                    EventConnectionManager.Add(m_barGraphStateArray[i], OnBargraphStateChanged);
                    EventConnectionManager.Add(m_currDetPowerArray[i], OnCurrDetPowerValueChanged);
                    EventConnectionManager.Add(m_maxDetPowerArray[i], OnMaxDetPowerValueChanged);
                    EventConnectionManager.Add(m_maxDetPowerFreqArray[i], OnMaxDetPowerFreqValueChanged);
                    EventConnectionManager.Add(m_bargraphDetArray[i], OnBargraphDetValueChanged);
                    EventConnectionManager.Add(m_bargraphLimitDisplay[i], OnLimitChanged);
                    EventConnectionManager.Add(m_bargraphLimitAmplitude[i], OnLimitChanged);
                }

                EventConnectionManager.Add(m_theme, OnThemeValueChanged);
                EventConnectionManager.Add(_perMHzState, OnPerMHzStateChanged);

                // Called after every Add so the whole set is connected together.
                EventConnectionManager.ConnectEvents();

                // Kept inside the guard so that repeated activation does not attach the scroll
                // handler more than once.
                StripChartGraph.RTDHScrollBar.Scroll += OnRTDHScrollBar_ScrollChanged;
            }
            // Handlers here ignore sender and arguments, so passing null EventArgs is harmless.
            OnLimitChanged(this, null);
            OnBargraphDetValueChanged(this, null);
            OnCurrDetPowerValueChanged(this, null);
            OnMaxDetPowerValueChanged(this, null);
            OnMaxDetPowerFreqValueChanged(this, null);
            OnExpandMeterChanged(this, null);
        }

        public void ControlInactivate() {
            ReleaseResources();
        }

        void ReadSimulateRegistryKey() {
            RegHelper.TryGetKeyValue(RegistryKeys.Simulation, "Simulate", out m_simulateKey);
        }

        /// <summary>
        /// For each limit slot i, trace i+3 draws a flat line at the limit amplitude across the
        /// visible time window, e.g. 1 s/div and reference 0 give a line from -10 to 0. The meter's
        /// limit for slot i is switched to match.
        /// </summary>
        void DrawLimits() {
            for (int i = 0; i < m_bargraphLimitDisplay.Size; i++) {
                double[] excursionSteps = new double[2];
                double[] measuredExcursion = new double[2];
                excursionSteps[0] = -1 * ((m_xScalePerDiv.Value) * 10 - m_xRefLevel.Value);
                excursionSteps[1] = m_xRefLevel.Value;
                measuredExcursion[0] = measuredExcursion[1] = m_bargraphLimitAmplitude[i].Value;
                if (m_bargraphLimitDisplay[i].Value) {
                    // Limit line colour is trace i's colour with its saturation changed to 0.35,
                    // so each limit is tied to its trace by hue.
                    m_schGraph.Traces[i + 3].NormalColor = m_schGraph.Traces[i + 3].ViewColor = RGBHSL.ModifySaturation(m_schGraph.Traces[i].NormalColor, 0.35); 
                    m_schGraph.Traces[i + 3].ViewMode = false;
                    m_schGraph.Traces[i + 3].On = true;
                    m_schGraph.Traces[i + 3].DrawMode = TraceDrawMode.Normal;
                    m_schGraph.Traces[i + 3].OnePointLine = false;
                    m_schGraph.Traces[i + 3].Update(excursionSteps, measuredExcursion);
                    // Links data slot i to limit trace 3+i, the same offset used above.
                    m_schGraph.CData[i].AltLimitTraceUpper = 3 + i;
                    m_meterBar.Limit[i] = m_bargraphLimitAmplitude[i].Value;
                    m_meterBar.LimitOn[i] = true;
                }
                else {
                    m_schGraph.Traces[i + 3].On = false;
                    m_meterBar.LimitOn[i] = false;
                }
            }
        }

        /// <summary>
        /// Passes null senders and empty EventArgs; the handlers only queue work that reads current
        /// parameter values.
        /// </summary>
        void InitializeGraph() {
            OnXScaleValueChanged(null, new EventArgs());
            OnYScaleValueChanged(null, new EventArgs());
            OnFullScreenValueChanged(null, new EventArgs());
            OnExpandMeterChanged(null, new EventArgs());
        }

        /// <summary>
        /// Looks up every parameter by name; it must run before the constructor's last lines and
        /// before ControlActivate, which read these fields.
        /// </summary>
        void InitializeDataObject() {
            m_barGraphStateArray = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            m_currDetPowerArray = m_data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
            m_maxDetPowerArray = m_data.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorPower);
            m_maxDetPowerFreqArray = m_data.SafeGet<IFrequencyParameterArray>(Names.MaxDetectorPowerFreq);
            m_bargraphDetArray = m_data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            m_expandMeterState = m_data.SafeGet<IBooleanParameter>(NameStrings.ExpandMeter);
            m_screenAnnotationVisible = m_data.SafeGet<IBooleanParameter>("ScreenAnnotState");
            m_theme = m_data.SafeGet<IEnumParameter>("Themes");
            m_bargraphLimitDisplay = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphLimitDisplay);
            m_bargraphLimitAmplitude = m_data.SafeGet<IAmplitudeParameterArray>(Names.BargraphLimitAmplitude);
            m_centFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_xRefLevel = m_data.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_schMaxDuration = m_data.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);

            m_yRefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            m_refLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_mechAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_yUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_imp = m_data.SafeGet<IImpedanceParameter>("Impedance");
            // A local amplitude parameter, not taken from the dictionary, that follows the
            // dictionary's unit and impedance.
            m_yAnnot = new AmplitudeParameter();
            m_yAnnot.AmplitudeUnit = m_yUnit;
            m_yAnnot.Impedance = m_imp;
            m_yAnnot.Key = "YAnnotation";
            m_yAnnot.FormatString = "{0:A3} dBm";

            m_resBW = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_resBWMode = m_data.SafeGet<IBooleanParameter>("RbwMode");

            m_totalSegment = m_data.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            // Uses the same bargraph state name as m_barGraphStateArray, so a trace is drawn only
            // when its bargraph is on.
            m_traceStateArray = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            m_AcqPoints = m_data.SafeGet<IIntParameter>(NameStrings.AcqPoints);
            m_fullScreen = m_data.SafeGet<IBooleanParameter>("FullScreen");

            m_analogDemodType = m_data.SafeGet<IEnumParameter>("DemodType");
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            // Fetched with the plain indexer and a cast instead of SafeGet.
            m_dataTrace = (SAListParameterArray<float>)m_data[NameStrings.DataTrace];

            m_measTime = m_data.SafeGet<ITimeParameter>(Names.MeasTime);
            m_currentSegment = m_data.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");

            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState");
        }

        /// <summary>
        /// Builds the meter and strip-chart graph with fixed styling, both on a -120 to 0 dBm y
        /// scale with 18 traces, and adds them as children. Each SetChildIndex(…, 0) moves a
        /// control to the front of the z-order, so the border ends up topmost, then the meter, with
        /// the graph behind both.
        /// </summary>
        private void InitializeComponent()
        {
            var yUnitConversion = new UnitConversion();
            m_meterBar = new Meter();
            m_meterBar.PowerArrowVisible = true;
            m_schGraph = new StripChartGraph(m_data);
            SuspendLayout();
            // 
            // m_border
            // 
            _border.Size = new Size(497, 443);
            // 
            // m_meterBar
            // 
            m_meterBar.AllowDrop = true;
            m_meterBar.AnnIsLinesTopAuto = true;
            m_meterBar.AnnotationOn = true;
            m_meterBar.AnnXColor = System.Drawing.Color.White;
            m_meterBar.AnnXNumberType = NumberType.ShowAsNormal;
            m_meterBar.AnnXTitle = "";
            m_meterBar.AnnXVisible = false;
            m_meterBar.AnnXYIsForeColor = true;
            m_meterBar.AnnYColor = System.Drawing.Color.White;
            m_meterBar.AnnYNumberType = NumberType.ShowAsNormal;
            m_meterBar.AnnYTitle = "";
            m_meterBar.AnnYVisible = false;
            m_meterBar.BackColor = System.Drawing.Color.Black;
            m_meterBar.BorderStyle = DrawEngine.BorderType.Full;
            m_meterBar.DataAsStrings = new string[] { "" };
            m_meterBar.DataCount = 18;
            m_meterBar.DataXUnit = "";
            m_meterBar.DataYUnit = "";
            m_meterBar.DebugMask = 0;
            m_meterBar.DebugName = "";
            m_meterBar.DirtyFlag = true;
            m_meterBar.DirtyMarkerFont = new Font("Arial", 30F);
            m_meterBar.DrawAltColor = System.Drawing.Color.Red;
            m_meterBar.DrawBarType = DrawEngine.BarDrawType.Both;
            m_meterBar.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            m_meterBar.DrawGraphType = DrawEngine.GraphDrawType.Line;
            m_meterBar.DrawLimit = DrawEngine.DrawLimitType.Lower;
            m_meterBar.DrawLineWidth = 0F;
            m_meterBar.DrawPointType = DrawEngine.PointDrawType.Normal;
            m_meterBar.DrawShapeSize = 180;
            m_meterBar.DrawShapeType = DrawEngine.ShapeDrawType.Normal;
            m_meterBar.DrawSymColor = System.Drawing.Color.Lime;
            m_meterBar.DrawSymPilotShape = DrawEngine.StateType.Default;
            m_meterBar.DrawSymPilotSize = 15F;
            m_meterBar.DrawSymStateShape = DrawEngine.StateType.Default;
            m_meterBar.DrawSymStateSize = 15F;
            m_meterBar.DrawSymType = DrawEngine.SymbolDrawType.Normal;
            m_meterBar.GraticuleOn = false;
            m_meterBar.GridBackColor = System.Drawing.Color.Black;
            m_meterBar.GridBorderColor = System.Drawing.Color.Gray;
            m_meterBar.GridBorderLineWidth = 2F;
            m_meterBar.GridBorderStyle = DrawEngine.BorderType.Full;
            m_meterBar.GridColor = System.Drawing.Color.Gray;
            m_meterBar.GridLineWidth = 1F;
            m_meterBar.GridText = new string[] { "" };
            m_meterBar.GridVisible = true;
            m_meterBar.GridXLineType = DrawEngine.GridDrawType.Line;
            m_meterBar.GridXMaxDecades = 10;
            m_meterBar.GridXTicks = ((short)(0));
            m_meterBar.GridYLineType = DrawEngine.GridDrawType.Line;
            m_meterBar.GridYTicks = ((short)(0));
            m_meterBar.IsChanged = true;
            m_meterBar.IsCustomerMarker = false;
            m_meterBar.IsKeyTranslateEnable = false;
            m_meterBar.IsRefreshOnChanged = true;
            m_meterBar.Margin = new System.Windows.Forms.Padding(0);
            m_meterBar.MkrColor = System.Drawing.Color.Red;
            m_meterBar.MkrIsOnDataPoint = true;
            m_meterBar.MkrsCount = 0;
            m_meterBar.MkrShape = DrawEngine.MkrShapeType.Normal;
            m_meterBar.MkrsIsCustom = true;
            m_meterBar.MkrVisible = false;
            m_meterBar.Name = "m_meterBar";
            m_meterBar.NumHDisplayLines = 2;
            m_meterBar.NumOfTraces = 18;
            m_meterBar.SclXCoordinate = DrawEngine.XCoordType.AcrossTop;
            m_meterBar.SclXDataMax = 16;
            m_meterBar.SclXDataMin = 0;
            m_meterBar.SclXStyle = DrawEngine.XAxisType.Linear;
            m_meterBar.SclYCoordinate = DrawEngine.YCoordType.AcrossRight;
            m_meterBar.SclYMax = 0;
            m_meterBar.SclYMin = -120;
            m_meterBar.SclYStyle = DrawEngine.YAxisType.LDBm;
            m_meterBar.SelectedMarker = 1;
            m_meterBar.SelectedTrace = 1;
            m_meterBar.TabIndex = 2;
            m_meterBar.Text = "m_meterBar";
            m_meterBar.Title = "";
            m_meterBar.TitleFont = new Font("Arial", 10F, FontStyle.Bold);
            m_meterBar.ValueFont = new Font("Arial", 10F);
            m_meterBar.YCenter = null;

            yUnitConversion.CurrentUnit = YUnitType.dBm;
            m_meterBar.YUnitConversion = yUnitConversion;

            m_meterBar.Location = new Point(566, 55);
            // 
            // m_schGraph
            // 
            m_schGraph.AllowDrop = true;
            m_schGraph.AnnIsLinesTopAuto = true;
            m_schGraph.AnnotationOn = true;
            m_schGraph.AnnXColor = System.Drawing.Color.White;
            m_schGraph.AnnXNumberType = NumberType.ShowAsNormal;
            m_schGraph.AnnXTitle = "";
            m_schGraph.AnnXVisible = false;
            m_schGraph.AnnXYIsForeColor = true;
            m_schGraph.AnnYColor = System.Drawing.Color.White;
            m_schGraph.AnnYNumberType = NumberType.ShowAsNormal;
            m_schGraph.AnnYTitle = "";
            m_schGraph.AnnYVisible = false;
            m_schGraph.BackColor = System.Drawing.Color.Black;
            m_schGraph.BorderStyle = DrawEngine.BorderType.Full;
            m_schGraph.CentFreqText = 0;
            m_schGraph.DataAsStrings = new string[] { "" };
            m_schGraph.DataCount = 18;
            m_schGraph.DataXUnit = "";
            m_schGraph.DataYUnit = "";
            m_schGraph.DebugMask = 0;
            m_schGraph.DebugName = "";
            m_schGraph.DirtyMarkerFont = new Font("Arial", 30F);
            m_schGraph.Dock = DockStyle.Fill;
            m_schGraph.DrawAltColor = System.Drawing.Color.Red;
            m_schGraph.DrawBarType = DrawEngine.BarDrawType.Both;
            m_schGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            m_schGraph.DrawGraphType = DrawEngine.GraphDrawType.Line;
            m_schGraph.DrawLimit = DrawEngine.DrawLimitType.Lower;
            m_schGraph.DrawLineWidth = 0F;
            m_schGraph.DrawPointType = DrawEngine.PointDrawType.Normal;
            m_schGraph.DrawShapeSize = 180;
            m_schGraph.DrawShapeType = DrawEngine.ShapeDrawType.Normal;
            m_schGraph.DrawSymColor = System.Drawing.Color.Lime;
            m_schGraph.DrawSymPilotShape = DrawEngine.StateType.Default;
            m_schGraph.DrawSymPilotSize = 15F;
            m_schGraph.DrawSymStateShape = DrawEngine.StateType.Default;
            m_schGraph.DrawSymStateSize = 15F;
            m_schGraph.DrawSymType = DrawEngine.SymbolDrawType.Normal;
            m_schGraph.GraticuleOn = true;
            m_schGraph.GridBackColor = System.Drawing.Color.Black;
            m_schGraph.GridBorderColor = System.Drawing.Color.Gray;
            m_schGraph.GridBorderLineWidth = 2F;
            m_schGraph.GridBorderStyle = DrawEngine.BorderType.Full;
            m_schGraph.GridColor = System.Drawing.Color.Gray;
            m_schGraph.GridLineWidth = 1F;
            m_schGraph.GridText = new string[] { "" };
            m_schGraph.GridVisible = true;
            m_schGraph.GridXLineType = DrawEngine.GridDrawType.Line;
            m_schGraph.GridXMaxDecades = 10;
            m_schGraph.GridXTicks = ((short)(10));
            m_schGraph.GridYLineType = DrawEngine.GridDrawType.Line;
            m_schGraph.GridYTicks = ((short)(10));
            m_schGraph.IsChanged = false;
            m_schGraph.IsCustomerMarker = true;
            m_schGraph.IsKeyTranslateEnable = false;
            m_schGraph.IsRefreshOnChanged = true;
            m_schGraph.Location = new Point(0, 0);
            m_schGraph.MkrColor = System.Drawing.Color.Red;
            m_schGraph.MkrIsOnDataPoint = true;
            m_schGraph.MkrsCount = 0;
            m_schGraph.MkrShape = DrawEngine.MkrShapeType.Normal;
            m_schGraph.MkrsIsCustom = true;
            m_schGraph.MkrVisible = false;
            m_schGraph.Name = "m_schGraph";
            m_schGraph.NumHDisplayLines = 2;
            m_schGraph.NumOfTraces = 18;
            m_schGraph.SclXCoordinate = DrawEngine.XCoordType.AcrossTop;
            m_schGraph.SclXDataMax = 10000000.0;
            m_schGraph.SclXDataMin = 1000000.0;
            m_schGraph.SclXStyle = DrawEngine.XAxisType.Linear;
            m_schGraph.SclYCoordinate = DrawEngine.YCoordType.AcrossRight;
            m_schGraph.SclYMax = 0;
            m_schGraph.SclYMin = -120;
            m_schGraph.SclYStyle = DrawEngine.YAxisType.LDBm;
            m_schGraph.SelectedMarker = 1;
            m_schGraph.SelectedTrace = 1;
            m_schGraph.Size = new Size(552, 623);
            m_schGraph.TabIndex = 1;
            m_schGraph.Title = "";
            m_schGraph.TitleFont = new Font("Arial", 14F, FontStyle.Bold);
            m_schGraph.ValueFont = new Font("Arial", 14F, FontStyle.Bold);
            m_schGraph.YCenter = null;
            // 
            // StripChartResultControl
            // 
            Controls.Add(m_meterBar);
            Controls.Add(m_schGraph);

            Name = "StripChartResultControl";
            Size = new Size(497, 443);
            Controls.SetChildIndex(m_schGraph, 0);
            Controls.SetChildIndex(m_meterBar, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

        }

        /// <summary>
        /// Copies each slot's on/off state to the meter's bar visibility, the graph's text
        /// visibility and the meter's bar state.
        /// </summary>
        private void UpdateBargraphState(ArrayList val) {
            for (int i = 0; i < 3; i++) {
                m_meterBar.BarGraph.BarVisible[i] = m_schGraph.TextVisible[i] = m_barGraphStateArray[i].Value;
                m_meterBar.BarGraphState[i] = m_barGraphStateArray[i].Value;
            }
        }

        /// <summary>
        /// Sets both the numeric center frequency and its formatted text on the graph.
        /// </summary>
        private void UpdateCentFreq(double val) {
            m_schGraph.CentFreqText = val;
            m_schGraph.CentFreqExtendedText = m_centFreq.FormattedValue;
        }

        /// <summary>
        /// Acts only when full screen turns on, narrowing the scroll bar by an extra 40 px while
        /// annotation is visible; turning it off leaves the size unchanged.
        /// </summary>
        private void UpdateFullScreen(bool val) {
            if (val)
                m_schGraph.RTDHScrollBar.Size = m_screenAnnotationVisible.Value == true ? new Size(m_schGraph.Width - m_meterBar.Width - 40, m_schGraph.RTDHScrollBar.Height) : new Size(m_schGraph.Width - m_meterBar.Width, m_schGraph.RTDHScrollBar.Height);
        }

        /// <summary>
        /// Clears the sample history of enabled traces only, so they restart after the acquisition
        /// point count changes.
        /// </summary>
        private void RestartAllTraces() {

            for (int i = 0; i < 3; i++) {
                if (m_traceStateArray[i].Value == true)
                    m_dataTrace[i].Value = m_dataTrace[i].DefaultValue;

            }
        }

        private void UpdateResBW(double val) {
            m_schGraph.ResBWText = val;
        }

        /// <summary>
        /// When the mode flag is false, the RBW label gets a leading "#".
        /// </summary>
        private void UpdateResBWMode() {
            if (m_resBWMode.Value)
                m_schGraph.ResBWNameText = SoftpanelResources.ResBw;
            else
                m_schGraph.ResBWNameText = "#" + SoftpanelResources.ResBw;
        }

        /// <summary>
        /// The scroll position maps the reference time onto 0 to 100, e.g. a 60 s maximum with
        /// reference -30 gives 100 - 50 = 50, and reference 0 gives 100. The refLevel argument is
        /// used even if CalculateXRange pins the parameter to another value.
        /// </summary>
        private void UpdateXScale(double refLevel, double scalePerDiv) {

            CalculateXRange(refLevel, scalePerDiv);

            m_schGraph.RTDHScrollBar.Value = 100 - (int)(refLevel / -m_schMaxDuration.Value * 100);

            DrawLimits();
            m_schGraph.Refresh(DrawEngine.RefreshType.Graticule);
        }

        /// <summary>
        /// Linear units use the A4 format with no space before the unit, and log units use two
        /// decimals with a space. The reference level and scale are then given to both graph and
        /// meter so their coordinates agree.
        /// </summary>
        private void UpdateYScale(double scalePerDiv, IAmplitudeUnitParameter unit) {
            m_schGraph.YUnitConversion.CurrentUnit = EmiUtilities.GetYUnitType(unit);
            if (m_schGraph.YUnitConversion.IsLinUnit(m_schGraph.YUnitConversion.CurrentUnit))
                m_yRefValue.FormatString = "{0:A4}" + m_schGraph.YRef.Unit;
            else
                m_yRefValue.FormatString = "{0:F2} " + m_schGraph.YRef.Unit;

            _yRefValueFormattedString = m_yRefValue.FormattedValue;

            m_schGraph.YRef.UseExternalFormat = true;
            m_schGraph.YRef.FormatedString = _yRefValueFormattedString;

            m_schGraph.Coordinate.ReferenceLvl = m_meterBar.Coordinate.ReferenceLvl = m_yRefValue.Value;
            m_schGraph.Coordinate.YScalePerDiv = m_meterBar.Coordinate.YScalePerDiv = scalePerDiv;
            m_schGraph.Refresh(DrawEngine.RefreshType.Graticule);
        }

        /// <summary>
        /// Shows ten divisions ending at refLevel unless that would start at or before the oldest
        /// stored time. Then the window is pinned to start at -maxDuration and the reference
        /// parameter is rewritten. E.g. a 60 s maximum at 1 s/div with reference -5 gives -15 to
        /// -5, but 10 s/div with reference -20 gives -60 to 40.
        /// </summary>
        private void CalculateXRange(double refLevel, double timeSpan) {

            double startX, stopX;
            if (refLevel - timeSpan * 10 > -m_schMaxDuration.Value) {
                startX = refLevel - timeSpan * 10;
                stopX = refLevel;
            }
            else {
                startX = -m_schMaxDuration.Value;
                stopX = -m_schMaxDuration.Value + timeSpan * 10;
                m_xRefLevel.Value = stopX;
            }
            m_schGraph.SetUpXRange(startX, stopX);
            m_schGraph.StopX = stopX;
        }

        private void UpdateAnalogDemodType() {
            // A demodulation type change aborts and restarts the measurement rather than only
            // redrawing.
            m_meas.AbortAndRestart();
        }

        /// <summary>
        /// Both controls get the flag before the resize, because UpdateBarGraphSize reads the
        /// expand state to choose 523 or 293 px.
        /// </summary>
        private void ExpandMeter() {
            m_schGraph.ExpandMeter = m_expandMeterState.Value;
            m_meterBar.ExpandMeter = m_expandMeterState.Value;
            UpdateBarGraphSize();
        }

        #region Get calculation results

        /// <summary>
        /// Points across ten divisions, e.g. 1 s/div at 0.1 s gives 100.
        /// </summary>
        private double GetScreenTraceSize() {
            return m_xScalePerDiv.Value * 10 / m_measTime.Value;
        }

        /// <summary>
        /// Point offset of the reference time, e.g. reference -5 at 0.1 s gives 50.
        /// </summary>
        private double GetScreenStartPos() {
            return -m_xRefLevel.Value / m_measTime.Value;
        }

        private double GetScreenEndPos() {
            return GetScreenTraceSize() + GetScreenStartPos();
        }

        #endregion



        /// <summary>
        /// Uses the largest acquired point count among the traces. The scroll bar is shown only
        /// while paused and the data reach past the visible end. It is hidden when not paused, or
        /// when paused with the bar at 100; otherwise its visibility stays as it was.
        /// </summary>
        void DrawHScroll(int[] screenTraceLength) {
            int screenPoint = screenTraceLength[0];

            for (int i = 1; i < screenTraceLength.Length; i++) {
                if (screenTraceLength[i] > screenPoint)
                    screenPoint = screenTraceLength[i];
            }
            if (m_isPausing.Value) {
                if (screenPoint > GetScreenEndPos()) {
                    m_schGraph.RTDHScrollBar.Visible = true;
                    // Same 0 to 100 mapping as UpdateXScale but rounded, e.g. reference -30 with a
                    // 60 s maximum gives 50.
                    m_schGraph.RTDHScrollBar.Value = 100 - (int)Math.Round(m_xRefLevel.Value /
                        -m_schMaxDuration.Value * 100);
                }
                else if (m_schGraph.RTDHScrollBar.Value == 100)
                    m_schGraph.RTDHScrollBar.Visible = false;
            }
            else
                m_schGraph.RTDHScrollBar.Visible = false;
        }

        private void UpdateLimit() {
            DrawLimits();
        }

        /// <summary>
        /// The graph changes theme first, so the meter can copy the graph's resulting theme value.
        /// </summary>
        private void UpdateThemeValue() {
            m_schGraph.ThemeChanged((Agilent.SA.Types.Themes)m_theme.Value);
            m_meterBar.Themes.CurrentValue = m_schGraph.Themes.CurrentValue;
            m_meterBar.SetBarsThemes((Agilent.SA.Types.Themes)m_theme.Value);
        }

        /// <summary>
        /// With annotation shown, the meter sits 55 px down and 105 px shorter, and the scroll bar
        /// is 40 px narrower at x 43. Without it, the meter is full height at the top and the
        /// scroll bar sits at x 3. The meter overlaps the graph's right edge by 2 px, e.g. width
        /// 855 and meter 293 give x 564.
        /// </summary>
        public void UpdateBarGraphSize() {
            if (m_screenAnnotationVisible.Value == true) {
                m_meterBar.Size =
                    m_expandMeterState.Value == true ? new Size(523, m_schGraph.Height - 105) : new Size(293, m_schGraph.Height - 105);

                m_schGraph.RTDHScrollBar.Size = new Size(m_schGraph.Width - m_meterBar.Width - 40, m_schGraph.RTDHScrollBar.Height);
                
                int meterLocationX = m_schGraph.Width - (m_meterBar.Width - 2);
                m_meterBar.Location = new Point(meterLocationX, 55);
                m_schGraph.RTDHScrollBar.Location = new Point(43, m_schGraph.Height - 63);
            }
            else {
                m_meterBar.Size =
                    m_expandMeterState.Value == true ? new Size(523, m_schGraph.Height) : new Size(293, m_schGraph.Height);

                m_schGraph.RTDHScrollBar.Size = new Size(m_schGraph.Width - m_meterBar.Width, m_schGraph.RTDHScrollBar.Height);
                
                int meterLocationX = m_schGraph.Width - (m_meterBar.Width - 2);
                m_meterBar.Location = new Point(meterLocationX, 0);
                m_schGraph.RTDHScrollBar.Location = new Point(3, m_schGraph.Height - 12);
            }
        }

        /// <summary>
        /// Does the same layout as UpdateBarGraphSize and also switches the graph's annotation and
        /// replays bargraph state. meterLocationX is taken from the meter's width before this
        /// setter resizes it. The null check covers calls made before InitializeComponent has
        /// created the graph.
        /// </summary>
        public override bool ScreenAnnotationVisible {
            set {
                if (m_schGraph != null) {
                    int meterLocationX = m_schGraph.Width - (m_meterBar.Width - 2);
                    if (value) {
                        m_schGraph.TurnOnScreenAnnotation();
                        OnBargraphStateChanged(this, null);
                        m_meterBar.Location = new Point(meterLocationX, 55);
                        m_meterBar.Size =
                        m_expandMeterState.Value == true ? new Size(523, m_schGraph.Height - 105) : new Size(293, m_schGraph.Height - 105);
                        m_schGraph.RTDHScrollBar.Size = new Size(m_schGraph.Width - m_meterBar.Width - 40, m_schGraph.RTDHScrollBar.Height);
                        m_schGraph.RTDHScrollBar.Location = new Point(43, m_schGraph.Height - 63);
                    }
                    else {
                        m_schGraph.TurnOffScreenAnnotation();
                        m_meterBar.Location = new Point(meterLocationX, 0);
                        m_meterBar.Size =
                        m_expandMeterState.Value == true ? new Size(523, m_schGraph.Height) : new Size(293, m_schGraph.Height);
                        m_schGraph.RTDHScrollBar.Size = new Size(m_schGraph.Width - m_meterBar.Width, m_schGraph.RTDHScrollBar.Height);
                        m_schGraph.RTDHScrollBar.Location = new Point(3, m_schGraph.Height - 12);
                    }
                }
            }
        }

        private int m_graphWidth = 855;

        #region event handler
        /// <summary>
        /// After the full layout, sets the scroll bar width again with the same
        /// annotation-dependent formula.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            UpdateBarGraphSize();
            m_schGraph.RTDHScrollBar.Size = m_screenAnnotationVisible.Value == true ? new Size(m_schGraph.Width - m_meterBar.Width - 40, m_schGraph.RTDHScrollBar.Height) : new Size(m_schGraph.Width - m_meterBar.Width, m_schGraph.RTDHScrollBar.Height);
        }

        /// <summary>
        /// Runs directly on the calling thread, resetting the measurement's max-hold timing when
        /// mechanical attenuation changes.
        /// </summary>
        private void OnMechAtten_ValueChanged(object sender, EventArgs e) {
            m_meas.DoResetMaxHoldTime();
        }

        private void OnRefLevelOffset_ValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                double offset = m_refLevelOffset.Value;
                m_schGraph.RefOffset.Value = offset;
                // The offset label is shown only when the offset is non-zero.
                m_schGraph.RefOffset.Visible = (0 != offset);
                m_schGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
            }));
        }

        private void OnBargraphStateChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateBargraphState(m_barGraphStateArray.Value);
            }));
        }

        /// <summary>
        /// The meter's bar powers are queued for the UI thread, while the power text is built at
        /// once on the calling thread by UpdateCurrAndMaxPwr.
        /// </summary>
        private void OnCurrDetPowerValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                for (int i = 0; i < 3; i++) {
                    m_meterBar.CurrBarPower[i] = m_currDetPowerArray[i].Value;
                }
            }));
            UpdateCurrAndMaxPwr();
        }

        private void OnMaxDetPowerValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                for (int i = 0; i < 3; i++) {
                    m_meterBar.MaxBarPower[i] = m_maxDetPowerArray[i].Value;
                }
                m_meterBar.MaxPowerTxt = EmiGraphUtils.GetMaxPowerText(m_yUnit.Value, m_barGraphStateArray, m_currDetPowerArray, m_maxDetPowerArray);
            }));
        }

        private void OnMaxDetPowerFreqValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                for (int i = 0; i < 3; i++) {
                    // Splits the formatted frequency at its spaces into number and unit, e.g. "1.5
                    // MHz" gives "1.5" and "MHz"; the value must contain a space or index 1
                    // throws.
                    m_meterBar.MaxPowerFreqTxt[i] = m_maxDetPowerFreqArray[i].FormattedValue.Split(' ')[0];
                    m_meterBar.FreqUnitTxt[i] = m_maxDetPowerFreqArray[i].FormattedValue.Split(' ')[1];
                }
            }));
        }

        private void OnBargraphDetValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                for (int i = 0; i < 3; i++) {
                    m_meterBar.DetectorType[i] = (Detector)m_bargraphDetArray[i].Value;
                }
            }));
        }

        private void OnXScaleValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateXScale(m_xRefLevel.Value, m_xScalePerDiv.Value);
            }));
        }

        /// <summary>
        /// Power text is rebuilt for the new unit before the scale update is queued.
        /// </summary>
        private void OnYScaleValueChanged(object sender, EventArgs e) {
            UpdateCurrAndMaxPwr();
            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateYScale(m_yScalePerDiv.Value, m_yUnit);
            }));
        }

        private void OnCenterFrequencyValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateCentFreq(m_centFreq.Value);
            }));
        }
        private void OnResBWModeValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateResBWMode();
            }));
        }

        private void OnResBWValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateResBW(m_resBW.Value);
            }));
        }

        private void OnAcqPointsValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                RestartAllTraces();
            }));
        }

        private void OnFullScreenValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateFullScreen(m_fullScreen.Value);
            }));
        }

        /// <summary>
        /// Not marshalled: it sets the dirty marker and invalidates the graph on the calling
        /// thread, and does nothing if the flag was not found.
        /// </summary>
        private void OnDirtyMarkerChanged(object sender, EventArgs e) {
            if (m_dirtyMarkerFlag != null) {
                m_schGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_schGraph.Invalidate(false);
            }
        }

        private void OnExpandMeterChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                ExpandMeter();
            }));
        }

        private void OnAnalogDemodTypeValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateAnalogDemodType();
            }));
        }

        /// <summary>
        /// Reverses the scroll mapping, e.g. Maximum 100, position 50 and a 60 s maximum give (100
        /// - 50) × -0.6 = -30.
        /// </summary>
        private void OnRTDHScrollBar_ScrollChanged(object sender, ScrollEventArgs e) {

            m_xRefLevel.Value = (StripChartGraph.RTDHScrollBar.Maximum - e.NewValue) * (-m_schMaxDuration.Value / 100);
        }

        private void OnLimitChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateLimit();
            }));
        }

        private void OnThemeValueChanged(object sender, EventArgs e) {

            this.SafeBeginInvoke((MethodInvoker)(() => {
                UpdateThemeValue();
            }));
        }

        /// <summary>
        /// Rebuilds only the reference level text, so the per-MHz state change shows up without
        /// recomputing the y scale.
        /// </summary>
        private void OnPerMHzStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)(() => {
                _yRefValueFormattedString = m_yRefValue.FormattedValue;
                m_schGraph.YRef.FormatedString = _yRefValueFormattedString;
                m_schGraph.Refresh(DrawEngine.RefreshType.Graticule);
            }));
        }

        /// <summary>
        /// Builds the current and maximum power strings on the calling thread, then queues only the
        /// assignment to the meter on the UI thread.
        /// </summary>
        void UpdateCurrAndMaxPwr() {
            string[] maxPowerText;
            string[] currPowerText;
            string unitText;
            EmiGraphUtils.GetCurrAndMaxPwrWithUnit(m_yUnit.Value, m_barGraphStateArray, m_currDetPowerArray, m_maxDetPowerArray, out currPowerText, out maxPowerText, out unitText);
            this.SafeBeginInvoke(new MethodInvoker(() =>
                       {
                           m_meterBar.MaxPowerTxt = maxPowerText;
                           m_meterBar.CurrPowerTxt = currPowerText;
                       }));
        }
        #endregion
    }
}
