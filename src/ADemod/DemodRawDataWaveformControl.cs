/*
 * Hosts an IQ waveform graph that plots a demodulated raw-data trace against time in Hz, along
 * with limit lines, for an analog demod measurement. Construction builds and styles the graph.
 * Initialize must then be called: it fetches the measurement's parameters by name, connects their
 * change events to handlers, and finishes graph setup. X and Y scale changes recompute the axis
 * ranges, and X changes also rebuild limit-line display points. Trigger changes rewrite the start
 * time and X reference on the UI thread. DrawResults pushes the trace and the enabled limits to
 * the graph and refreshes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;


namespace Agilent.SA.Measurements.ADemod
{
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    using ScaleType = Agilent.SA.Graph.ScaleType;
    /// <summary>
    /// Graph trace 0 holds the waveform, and traces 1 and up hold limit lines. Limit i is drawn on
    /// trace 1 + i.
    /// </summary>
    public class DemodRawDataWaveformControl : ResultControl
    {
        private System.ComponentModel.Container components = null;
        // Analog Demod
        Agilent.SA.Graph.IQWaveformOrgGraph m_IQWaveformGraph;

        /// <summary>
        /// Float samples plotted on trace 0 by DrawResults, spaced m_sampleInterval apart from
        /// m_startTime.
        /// </summary>
        SAListParameter<float> m_waveformTrace;
        IFrequencyParameter m_IFBw;
        IIntParameter m_numOfSamples;
        ITimeParameter m_sampleInterval;
        ITimeParameter m_startTime;
        /// <summary>
        /// Its value controls whether the graph's dirty marker is shown, through
        /// DirtyMarker_ValueChanged.
        /// </summary>
        IBooleanParameter m_isDirty;
        ITimeParameter m_sweepTime;
        IFrequencyParameter m_centerFreq;
        IEnumParameter m_trigSource;
        ITimeParameter m_trigDelay;
        IBooleanParameter m_trigDelayState;
        /// <summary>
        /// These X and Y scale parameters feed CalculateXRange and CalculateYRange. Each of them is
        /// wired to a scale handler.
        /// </summary>
        ITimeParameter m_xRefLevelIQ;
        ITimeParameter m_xScalePerDivIQ;
        IEnumParameter m_xRefPositionIQ;
        IFrequencyParameter m_yRefLevelIQ;
        IFrequencyParameter m_yScalePerDivIQ;
        IEnumParameter m_yRefPositionIQ;
        /// <summary>
        /// Indexed by limit number. A limit is plotted only when its entry here is true and the
        /// limit itself is on.
        /// </summary>
        IBooleanParameterArray m_limitDisplayArray;

        private ADemodMeasurement m_ParentMeas;
        /// <summary>
        /// Set to true by the center frequency and sweep time handlers and by Activate. Nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool SpanChanged;

        /// <summary>
        /// Trace for limit points variables
        /// </summary>
        SpannedArray<double> m_limitXTrace;
        /// <summary>
        /// Reusable buffers filled by ListValueUtil.Copy for each limit in turn during
        /// UpdateLimitLines. ReleaseResources sets both to null.
        /// </summary>
        SpannedArray<double> m_limitYTrace;

        #region Public Properties


        /// <summary>
        /// Accessor for the underlying IQ Waveform graph
        /// </summary>
        public Agilent.SA.Graph.IQWaveformOrgGraph IQWaveformGraph
        {
            get { return m_IQWaveformGraph; }
        }

        #endregion

        #region Constructor/Initialize/Dispose

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DemodRawDataWaveformControl()
        {
            // Init
            InitializeComponent();

            // Must follow InitializeComponent, which is where m_IQWaveformGraph is created.
            DefaultGraph = m_IQWaveformGraph;
        }

        /// <summary>
        /// Initializes the measurement specific connections.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            // The cast uses 'as', so a measurement of any other type leaves m_ParentMeas null, and
            // the next line then throws a NullReferenceException.
            m_ParentMeas = theMeas as ADemodMeasurement;
            IDataDictionary data = m_ParentMeas.DataDictionary;

            //! Initialize all the data objects
            InitializeDataObject(data);

            // !  Create the event connections
            InitializeEventConnectionMgr();

            // Must run after InitializeDataObject because it reads m_IFBw.Value.
            InitializeGraph();
        }

        /// <summary>
        /// Disposes of the underlying graph control
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The graph was added to Controls, so base disposal handles the child controls.
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The component initialization function.
        /// </summary>
        private void InitializeComponent()
        {
            m_IQWaveformGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            SuspendLayout();
            // 
            // iqWaveformGraph1
            // 
            m_IQWaveformGraph.AllowDrop = true;
            m_IQWaveformGraph.AnnIsLinesTopAuto = true;
            m_IQWaveformGraph.AnnotationOn = true;
            m_IQWaveformGraph.AnnXColor = System.Drawing.Color.White;
            m_IQWaveformGraph.AnnXNumberType = NumberType.Decimal;
            m_IQWaveformGraph.AnnXTitle = "";
            m_IQWaveformGraph.AnnXVisible = false;
            m_IQWaveformGraph.AnnXYIsForeColor = true;
            m_IQWaveformGraph.AnnYColor = System.Drawing.Color.White;
            m_IQWaveformGraph.AnnYNumberType = NumberType.Decimal;
            m_IQWaveformGraph.AnnYTitle = "";
            m_IQWaveformGraph.AnnYVisible = false;
            m_IQWaveformGraph.BackColor = System.Drawing.Color.Black;
            m_IQWaveformGraph.BorderStyle = BorderType.None;
            m_IQWaveformGraph.DataAsStrings = new string[] {
                ""};
            m_IQWaveformGraph.DataCount = 6;
            m_IQWaveformGraph.DataXUnit = "";
            m_IQWaveformGraph.DataYUnit = "";
            m_IQWaveformGraph.DebugMask = 0;
            m_IQWaveformGraph.DebugName = "";
            m_IQWaveformGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_IQWaveformGraph.DrawAltColor = System.Drawing.Color.Yellow;
            m_IQWaveformGraph.DrawBarType = BarDrawType.Normal;
            m_IQWaveformGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            m_IQWaveformGraph.DrawGraphType = GraphDrawType.Line;
            m_IQWaveformGraph.DrawLimit = DrawLimitType.Helper;
            m_IQWaveformGraph.DrawLineWidth = 0f;
            m_IQWaveformGraph.DrawPointType = PointDrawType.None;
            m_IQWaveformGraph.DrawShapeSize = 180;
            m_IQWaveformGraph.DrawShapeType = ShapeDrawType.Circle;
            m_IQWaveformGraph.DrawSymColor = System.Drawing.Color.Lime;
            m_IQWaveformGraph.DrawSymPilotShape = StateType.Filled;
            m_IQWaveformGraph.DrawSymPilotSize = 15f;
            m_IQWaveformGraph.DrawSymStateShape = StateType.Filled;
            m_IQWaveformGraph.DrawSymStateSize = 15f;
            m_IQWaveformGraph.DrawSymType = SymbolDrawType.Pilot;
            m_IQWaveformGraph.GraticuleOn = true;
            m_IQWaveformGraph.GridBackColor = System.Drawing.Color.Black;
            m_IQWaveformGraph.GridBorderColor = System.Drawing.Color.Gray;
            m_IQWaveformGraph.GridBorderLineWidth = 2f;
            m_IQWaveformGraph.GridBorderStyle = BorderType.None;
            m_IQWaveformGraph.GridColor = System.Drawing.Color.Gray;
            m_IQWaveformGraph.GridLineWidth = 1f;
            m_IQWaveformGraph.GridText = new string[] {
                ""};
            m_IQWaveformGraph.GridVisible = true;
            m_IQWaveformGraph.GridXLineType = GridDrawType.Solid;
            m_IQWaveformGraph.GridXMaxDecades = 10;
            m_IQWaveformGraph.GridXTicks = ((short)(10));
            m_IQWaveformGraph.GridYLineType = GridDrawType.Solid;
            m_IQWaveformGraph.GridYTicks = ((short)(10));
            m_IQWaveformGraph.IsChanged = false;
            m_IQWaveformGraph.IsCustomerMarker = true;
            m_IQWaveformGraph.IsRefreshOnChanged = true;
            m_IQWaveformGraph.Location = new System.Drawing.Point(0, 0);
            m_IQWaveformGraph.MkrColor = System.Drawing.Color.Red;
            m_IQWaveformGraph.MkrIsOnDataPoint = true;
            m_IQWaveformGraph.MkrsCount = 0;
            m_IQWaveformGraph.MkrShape = MkrShapeType.Inverted;
            m_IQWaveformGraph.MkrsIsAnnotVisible = true;
            m_IQWaveformGraph.MkrsIsCustom = true;
            m_IQWaveformGraph.MkrsIsKeyEnable = true;
            m_IQWaveformGraph.MkrsIsMouseEnable = false;
            m_IQWaveformGraph.MkrsLineWidth = 0;
            m_IQWaveformGraph.MkrVisible = false;
            m_IQWaveformGraph.Name = "FMDemodWaveform";
            m_IQWaveformGraph.NumHDisplayLines = 2;
            m_IQWaveformGraph.SclXCoordinate = XCoordType.Linear;
            m_IQWaveformGraph.SclXDataMax = 10000000;
            m_IQWaveformGraph.SclXDataMin = 1000000;
            m_IQWaveformGraph.SclXStyle = XAxisType.Linear;
            m_IQWaveformGraph.SclYCoordinate = YCoordType.Linear;
            m_IQWaveformGraph.SclYMax = 0;
            m_IQWaveformGraph.SclYMin = -120;
            m_IQWaveformGraph.SclYStyle = YAxisType.Linear;
            m_IQWaveformGraph.SelectedMarker = 1;
            m_IQWaveformGraph.SelectedTrace = 1;
            m_IQWaveformGraph.Size = new System.Drawing.Size(496, 440);
            m_IQWaveformGraph.TabIndex = 0;
            m_IQWaveformGraph.Text = "iqWaveformGraph1";
            m_IQWaveformGraph.Title = "FM Demod Waveform";
            m_IQWaveformGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            m_IQWaveformGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            // 
            // FMDemodWaveform
            // 
            Controls.Add(m_IQWaveformGraph);
            Name = "FMDemodWaveform";
            Size = new System.Drawing.Size(496, 440);
            ResumeLayout(false);
        }

        /// <summary>
        /// Overrides Activate that gets called when a ResultControl gets activated.
        /// </summary>
        protected override void Activate()
        {
            // The handlers below are called directly with a null sender. This makes SpanChanged,
            // the limit display points and both axis ranges match the current parameter values
            // whenever the control is activated.
            base.Activate();

            // Update cached values
            CenterFreqValueChanged(null, EventArgs.Empty);
            SweepTimeValueChanged(null, EventArgs.Empty);
            OnXScaleValueChanged(null, EventArgs.Empty);
            OnYScaleIQValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Initialize all the data objects.
        /// </summary>
        /// <param name="data">List containing all the measurement data objects.</param>
        private void InitializeDataObject(IDataDictionary data)
        {
            // Every parameter is looked up by its string key, so these keys must match the names
            // in the measurement's data dictionary exactly.
            m_waveformTrace = data.SafeGet<SAListParameter<float>>("DemodRawDataTrace");
            m_xRefLevelIQ = data.SafeGet<ITimeParameter>("XReferenceLevel5");
            m_xScalePerDivIQ = data.SafeGet<ITimeParameter>("XScalePerDiv5");
            m_xRefPositionIQ = data.SafeGet<IEnumParameter>("XReferencePosition5");
            m_yRefLevelIQ = data.SafeGet<IFrequencyParameter>("ReferenceLevel5");
            m_yScalePerDivIQ = data.SafeGet<IFrequencyParameter>("YScalePerDiv5");
            m_yRefPositionIQ = data.SafeGet<IEnumParameter>("YReferencePosition5");
            m_IFBw = data.SafeGet<IFrequencyParameter>("ActualInfoBandwidth");
            m_numOfSamples = data.SafeGet<IIntParameter>("PostDemodActualNumberOfSamples");
            m_sampleInterval = data.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");
            m_startTime = data.SafeGet<ITimeParameter>("ActualStartTime");
            m_isDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_limitDisplayArray = data.SafeGet<IBooleanParameterArray>("LimitDisplay");

            m_centerFreq = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_sweepTime = data.SafeGet<ITimeParameter>("Sweep Time");
            m_trigSource = data.SafeGet<IEnumParameter>("TriggerSource");
            m_trigDelay = data.SafeGet<ITimeParameter>("Trigger Delay");
            m_trigDelayState = data.SafeGet<IBooleanParameter>("Trigger Delay State");

        }

        /// <summary>
        /// Must run after InitializeDataObject, since it subscribes to the parameters that method
        /// fetched.
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // !  Add the event connections to the manager.
            EventConnectionManager.Add(m_isDirty, DirtyMarker_ValueChanged);

            // A single handler instance is shared by reference level, scale per division and
            // reference position, so a change to any one of them recomputes the whole X range.
            EventHandler xScaleHandler = OnXScaleValueChanged;
            EventConnectionManager.Add(m_xRefLevelIQ, xScaleHandler);
            EventConnectionManager.Add(m_xScalePerDivIQ, xScaleHandler);
            EventConnectionManager.Add(m_xRefPositionIQ, xScaleHandler);

            EventHandler yScaleIQHandler = OnYScaleIQValueChanged;
            EventConnectionManager.Add(m_yRefLevelIQ, yScaleIQHandler);
            EventConnectionManager.Add(m_yScalePerDivIQ, yScaleIQHandler);
            EventConnectionManager.Add(m_yRefPositionIQ, yScaleIQHandler);

            EventConnectionManager.Add(m_centerFreq, CenterFreqValueChanged);
            EventConnectionManager.Add(m_sweepTime, SweepTimeValueChanged);

            // Trigger source, delay and delay state all lead to the same recomputation of start
            // time and X reference.
            EventConnectionManager.Add(m_trigSource, TriggerValueChanged);
            EventConnectionManager.Add(m_trigDelay, TriggerValueChanged);
            EventConnectionManager.Add(m_trigDelayState, TriggerValueChanged);
        }

        private void InitializeGraph()
        {
            // The Y axis stays linear because the waveform is shown in Hz rather than in a log
            // power unit.
            m_IQWaveformGraph.Coordinate.YScale = ScaleType.Linear;
            
            // ! Show PDiv
            m_IQWaveformGraph.Graticule.ShowScalePDiv = true;

            // ! Set formatter to N4392B because of sa2204. 
            for (int i = 0; i < m_IQWaveformGraph.Graticule.YDivision; i++)
            {
                // With external formatting on, the graph shows the FormatedString values that
                // OnYScaleIQValueChanged writes for each division.
                m_IQWaveformGraph.Graticule.YSideAnnotation[i].UseExternalFormat = true;
            }
            m_IQWaveformGraph.YCenter.UseExternalFormat = true;

            // ! ShowScalePDivWhenLin property denote this ScalePerDiv properity displayed when Y 
            // ! scale is linear. 
            m_IQWaveformGraph.Graticule.ShowScalePDivWhenLin = true;
            // The leading space separates the per-division number from its unit.
            m_IQWaveformGraph.Graticule.CustomPDivUnit = " Hz";

            m_IQWaveformGraph.Title = "FM Demod Waveform";
            m_IQWaveformGraph.IFBWName = "Info BW";
            m_IQWaveformGraph.IFBWText = m_IFBw.Value;
            // Cleared here. TriggerValueChanged reuses this text slot to show the trigger delay.
            m_IQWaveformGraph.IFFilterTypeText = string.Empty;   // FM Demod only
            // DrawResults fills this in later from m_numOfSamples.
            m_IQWaveformGraph.NumOfSamplesText = string.Empty;   // FM Demod only

            m_IQWaveformGraph.YUnitConversion.CurrentUnit = YUnitType.Hz;

            // All 12 markers start on the waveform trace. For i from 0 to 10, RefNumber is i + 2,
            // giving 2 through 12. Marker 11 wraps around to 1, so marker 0 refers to 2 and marker
            // 11 refers to 1.
            for (int i = 0; i < 12; i++)
            {
                m_IQWaveformGraph.Markers[i].TraceData = m_IQWaveformGraph.Traces[0];
                if (i != 11)
                    m_IQWaveformGraph.Markers[i].RefNumber = i + 2;
                else
                    m_IQWaveformGraph.Markers[i].RefNumber = 1;
            }

            // The first readout line is formatted externally. The second line shows the Y value in
            // Hz with three decimals (F3).
            m_IQWaveformGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_IQWaveformGraph.MarkerReadOut.SecondLineText.Unit = "Hz";
            m_IQWaveformGraph.MarkerReadOut.SecondLineText.FormatType = "F3";
            m_IQWaveformGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Update the various Y Parameters with the current units
            m_IQWaveformGraph.YRef.UnitType = m_IQWaveformGraph.YUnitConversion.CurrentUnit;

            // Connection to brush theme changes
            m_IQWaveformGraph.Themes.ThemeChanged += OnThemeChanged;

            // Limit colors are set at startup and set again by OnThemeChanged for some themes.
            ConfigureLimitTraceColor();
        }

        /// <summary>
        /// Draws the results, by changing the context of the display properties, 
        /// and triggering a refresh.
        /// </summary>
        public void DrawResults()
        {            
            // Update the units for the IQ display
            m_IQWaveformGraph.IFBWText = m_IFBw.Value;
            // The sample count uses FormattedValue, while the IF bandwidth and sample interval are
            // passed as raw values.
            m_IQWaveformGraph.NumOfSamplesText = m_numOfSamples.FormattedValue;
            m_IQWaveformGraph.SampleIntervalText = m_sampleInterval.Value;

            // Draw the result on graph
            int pointCount = m_waveformTrace.Value.Length;
            // With fewer than two points the method returns before touching the trace, the limits
            // or the refresh, so the graph keeps showing whatever it had before.
            if (pointCount < 2) return;

            // The start time gives the X value of the first sample and the sample interval gives
            // the X step. The point count is passed both as the length and as the count to draw.
            m_IQWaveformGraph.Traces[0].Update(
                    m_startTime.Value,
                    m_sampleInterval.Value,
                    m_waveformTrace.Value,
                    pointCount,
                    pointCount);


            // Limits are updated before the refresh, so the new limit traces appear in the same
            // redraw as the waveform.
            UpdateLimitLines();

            // Traces, markers and graticule are refreshed separately, in that order.
            m_IQWaveformGraph.Refresh(RefreshType.Traces);
            m_IQWaveformGraph.Refresh(RefreshType.Markers);
            m_IQWaveformGraph.Refresh(RefreshType.Graticule);
        }

        void UpdateLimitLines()
        {
            // Limit i is drawn on Traces[1 + i]. This relies on the graph having at least
            // NumLimits + 1 traces.
            var limitHandler = m_ParentMeas.LimitHandler;
            // Update Limits
            for (int i = 0; i < limitHandler.NumLimits; i++)
            {
                // Get the Limit lines
                ADemodLimit limit = limitHandler[i];
                // If limit is off continue to next LimitLine
                if (!limit.On)
                {
                    // Turning the trace off here keeps a disabled limit from leaving a stale line
                    // on screen.
                    m_IQWaveformGraph.Traces[1 + i].On = false;
                    continue;
                }

                // Check to make sure the lengths match
                int lenX = limit.LimitLineXDisplay.Count;
                // The display X and Y lists are produced by BuildLimitLineForDisplay in
                // OnXScaleValueChanged. If their counts differ, the limit is hidden instead of
                // drawn from mismatched pairs.
                int lenY = limit.LimitLineYDisplay.Count;
                // If limit is on draw it.
                if (m_limitDisplayArray[i].Value && lenX == lenY)
                {
                    // The label number is one-based. For example, limit index 0 is labeled "Limit
                    // 1".
                    m_IQWaveformGraph.Traces[1 + i].On = true;
                    m_IQWaveformGraph.Traces[1 + i].Label.Name = "Limit " + (1 + i).ToString();
                    m_IQWaveformGraph.Traces[1 + i].Label.Visible = true;
                    // The display lists are copied into the reusable buffers, and those buffers
                    // are what the trace update receives.
                    SAListValue<double> xList = limit.LimitLineXDisplay.GetSAListValue();
                    SAListValue<double> yList = limit.LimitLineYDisplay.GetSAListValue();
                    ListValueUtil.Copy(xList, ref m_limitXTrace);
                    ListValueUtil.Copy(yList, ref m_limitYTrace);

                    // The X and Y buffers give point pairs. The X length is used as the count,
                    // which the check above keeps equal to the Y length.
                    m_IQWaveformGraph.Traces[1 + i].Update(
                            m_limitXTrace,
                            m_limitYTrace,
                            m_limitXTrace.Length,
                            m_limitXTrace.Length);
                }
                else
                {
                    // Limits that are turned on but disabled in m_limitDisplayArray, or whose list
                    // lengths differ, have both the trace and the label hidden.
                    m_IQWaveformGraph.Traces[1 + i].On = false;
                    m_IQWaveformGraph.Traces[1 + i].Label.Visible = false;
                }
            }
        }

        /// <summary>
        /// Releases all resources ie. unlocking the trace data when the measurement is being changed.
        /// </summary>
        public void ReleaseResources()
        {
            // Trace data is released first. The two buffers are then set to null, so the next
            // UpdateLimitLines copy has to fill them again.
            m_IQWaveformGraph.Traces.ReleaseResources();
            //Release SpannedArrays 
            m_limitXTrace = null;
            m_limitYTrace = null;
        }

        /// <summary>
        /// i is a zero-based index into Markers and trace indexes Traces directly. The graph's
        /// SelectedMarker is one-based, so selected is shifted by one. Any mode other than Off,
        /// Noise or Normal is treated as Delta, and only in that case is reference applied.
        /// </summary>
        public void MarkerDisplay(int i, Agilent.SA.Types.MarkerMode mode, int trace, int reference, int selected)
        {
            m_IQWaveformGraph.SelectedMarker = selected + 1;
            if (mode == Agilent.SA.Types.MarkerMode.Off)
            {
                m_IQWaveformGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Off;
                m_IQWaveformGraph.Markers[i].Visible = false;
            }
            else
            {
                m_IQWaveformGraph.Markers[i].TraceData = m_IQWaveformGraph.Traces[trace];
                m_IQWaveformGraph.Markers[i].Visible = true;
                if (mode == Agilent.SA.Types.MarkerMode.Noise)
                {
                    m_IQWaveformGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Noise;
                }
                else if (mode == Agilent.SA.Types.MarkerMode.Normal)
                {
                    m_IQWaveformGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Normal;
                }
                else
                {
                    m_IQWaveformGraph.Markers[i].RefNumber = reference;
                    m_IQWaveformGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Delta;
                }
            }

        }

        /// <summary>
        /// The parameters are read when the delegate runs on the UI thread, not when the event
        /// fires. The trigger delay applies only when its state is on and the source is not
        /// Immediate.
        /// </summary>
        private void TriggerValueChanged(object sender, EventArgs e)
        {
            MethodInvoker targetRefSettingDelegate = delegate ()
            {
                if (m_trigDelayState.Value && (TriggerSource)m_trigSource.Value != TriggerSource.Immediate)
                {
                    // The X reference is reset and then increased by the delay. For example, a 1
                    // ms delay gives a start time of 1 ms and an X reference of 1 ms.
                    // m_xRefLevelIQ is one of the parameters wired to OnXScaleValueChanged.
                    m_xRefLevelIQ.Value = 0;
                    m_startTime.Value = m_trigDelay.Value;
                    m_xRefLevelIQ.Value += m_trigDelay.Value; // set the ref level for the first data point after the delay
                    m_IQWaveformGraph.IFFilterTypeText = "Trig Delay: " + m_trigDelay.FormattedValue;
                }
                else
                {
                    // Otherwise the time axis starts at zero and the delay text is cleared.
                    m_startTime.Value = 0;
                    m_xRefLevelIQ.Value = 0;
                    m_IQWaveformGraph.IFFilterTypeText = "";
                }
            };
            this.SafeBeginInvoke(targetRefSettingDelegate);
        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The value is captured before marshalling, so the delegate uses the state from when
            // the event fired.
            var isDirty = m_isDirty.Value;
            MethodInvoker targetRefSettingDelegate = delegate ()
            {
                m_IQWaveformGraph.DirtyMarker.Visible = isDirty ? true : false;
                // An invalidate is enough here. No trace or graticule refresh is needed just for
                // the marker's visibility.
                m_IQWaveformGraph.Invalidate();
            };
            this.SafeBeginInvoke(targetRefSettingDelegate);
        }

        // Sets the XRange of the Graph
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            // The parameter values are read once so that the limit rebuild and the range
            // calculation below use the same values.
            double xRefLevel = m_xRefLevelIQ.Value;
            double xScalePerDiv = m_xScalePerDivIQ.Value;
            int xRefPos = (int)m_xRefPositionIQ.Value;

            // Update Limits
            var limitHandler = m_ParentMeas.LimitHandler;
            for (int i = 0; i < limitHandler.NumLimits; i++)
            {
                ADemodLimit limit = limitHandler[i];
                // If limit is off continue to next LimitLine
                if (!limit.On) continue;

                // The display points of every enabled limit are rebuilt against the new X scale.
                // Limits that are off keep their old display lists, and UpdateLimitLines hides
                // those anyway.
                limit.BuildLimitLineForDisplay(
                                        xRefLevel,
                                        xScalePerDiv,
                                        (XRefPosition)m_xRefPositionIQ.Value,
                                        limit.LimitLineX,
                                        limit.LimitLineY,
                                        limit.LimitLineXDisplay,
                                        limit.LimitLineYDisplay);
            }

            // An X reference position outside Left, Center and Right makes CalculateXRange throw.
            CalculateXRange(xRefLevel, xScalePerDiv, xRefPos);


            // Only the graticule repaint is marshalled to the graph's thread. The range itself is
            // set on the calling thread.
            ControlsHelper.SafeBeginInvoke(m_IQWaveformGraph,
                (MethodInvoker)(() =>
                {
                    m_IQWaveformGraph.Refresh(RefreshType.Graticule);
                }));
        }

        // Sets the YRange of the Graph
        private void OnYScaleIQValueChanged(object sender, EventArgs e)
        {
            // Values in Hz are formatted with DisplayString at three significant digits for the
            // center label, the per-division string and each side annotation.
            double yRefLevel = m_yRefLevelIQ.Value;
            double yScalePerDiv = m_yScalePerDivIQ.Value;
            int yRefPos = (int)m_yRefPositionIQ.Value;

            //! Set the Y Reference
            m_IQWaveformGraph.YCenter.FormatedString = ChpGraph.DisplayString(DemodType.Am, yRefLevel, 3); // '3' means 3 significant digit only, because N4392 require it.

            // This runs before the annotation loop below, which reads each division's value back
            // from the graph's coordinate.
            CalculateYRange(yRefLevel, yScalePerDiv, yRefPos);

            //! Set the ScalePerDiv !
            m_IQWaveformGraph.Graticule.CustomScalePDivString = ChpGraph.DisplayString(DemodType.Am, yScalePerDiv, 3) + "/div"; // '3' means 3 significant digit only, because N4392 require it

            //! Set left Y Annotation !
            for (int i = 0; i < m_IQWaveformGraph.Graticule.YDivision; i++)
            {
                // GetYAnnotVal(i) gives the value at division i once the new range is in place.
                double value = m_IQWaveformGraph.Coordinate.GetYAnnotVal(i);
                m_IQWaveformGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(DemodType.Am, value, 3); // '3' means 3 significant digit only, because N4392 require it
            }
            
            ControlsHelper.SafeBeginInvoke(m_IQWaveformGraph,
                (MethodInvoker)(() =>
                {
                    m_IQWaveformGraph.Refresh(RefreshType.Graticule);
                }));
        }

        private void CenterFreqValueChanged(object sender, EventArgs e)
        {
            // This only sets the flag. It neither redraws nor recomputes anything.
            SpanChanged = true;
        }

        private void SweepTimeValueChanged(object sender, EventArgs e)
        {
            SpanChanged = true;
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            // Only AgilentBlack and Dayspring set the limit colors again. ClassicWhite,
            // HighContrast and any other theme leave them as they were. The graticule is refreshed
            // in every case.
            switch (m_IQWaveformGraph.Themes.CurrentValue)
            {
                case ColorThemes.Type.AgilentBlack:
                    ConfigureLimitTraceColor();
                    break;
                case ColorThemes.Type.Dayspring:
                    ConfigureLimitTraceColor();
                    break;
                case ColorThemes.Type.ClassicWhite:
                    break;
                case ColorThemes.Type.HighContrast:
                    break;
                default:
                    break;
            }
            m_IQWaveformGraph.Refresh(RefreshType.Graticule);
        }

        private void ConfigureLimitTraceColor()
        {
            // This teal view color is shared by every limit trace, and Aqua is used as the normal
            // color.
            System.Drawing.Color viewColor = System.Drawing.Color.FromArgb(255, 0, 165, 165);
            // Traces 1 through 7 are colored, covering limit indices 0 through 6.
            m_IQWaveformGraph.Traces[1].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[1].ViewColor = viewColor;

            m_IQWaveformGraph.Traces[2].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[2].ViewColor = viewColor;

            m_IQWaveformGraph.Traces[3].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[3].ViewColor = viewColor;

            m_IQWaveformGraph.Traces[4].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[4].ViewColor = viewColor;

            m_IQWaveformGraph.Traces[5].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[5].ViewColor = viewColor;

            m_IQWaveformGraph.Traces[6].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[6].ViewColor = viewColor;

            m_IQWaveformGraph.Traces[7].NormalColor = System.Drawing.Color.Aqua;
            m_IQWaveformGraph.Traces[7].ViewColor = viewColor;

        }

        /// <summary>
        /// The span is always ten divisions, and the reference position decides where refLevel
        /// sits. For example, with refLevel 0 and 1 ms per division, Left gives 0 to 10 ms, Center
        /// gives -5 to 5 ms and Right gives -10 to 0 ms. Any other position throws.
        /// </summary>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double startValue, stopValue;

            switch (xRefPos)
            {
                case (int)XRefPosition.Left:
                    startValue = refLevel;
                    stopValue = refLevel + (scalePerDiv * 10);
                    break;
                case (int)XRefPosition.Center:
                    startValue = refLevel - (scalePerDiv * 5);
                    stopValue = refLevel + (scalePerDiv * 5);
                    break;
                case (int)XRefPosition.Right:
                    startValue = refLevel - (scalePerDiv * 10);
                    stopValue = refLevel;
                    break;
                default:
                    throw (new System.Exception("No valid XRefPositionRfEnv exists in Analog Demod DemodRawWaveformControl.cs"));
            }

            // The range is set on the graph and also stored in StartX and StopX.
            m_IQWaveformGraph.SetUpXRange(startValue, stopValue);
            m_IQWaveformGraph.StartX = startValue;
            m_IQWaveformGraph.StopX = stopValue;
        }

        /// <summary>
        /// startValue is the top edge and stopValue the bottom edge. For example, with refLevel 0
        /// Hz and 10 kHz per division, Top gives a top of 0 and a bottom of -100 kHz, Center gives
        /// 50 kHz down to -50 kHz, and Bottom gives 100 kHz down to 0. Any other position throws.
        /// </summary>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double startValue, stopValue;

            switch (yRefPos)
            {
                case (int)YRefPosition.Top:
                    startValue = refLevel;
                    stopValue = refLevel - (scalePerDiv * 10);
                    break;
                case (int)YRefPosition.Center:
                    startValue = refLevel + (scalePerDiv * 5);
                    stopValue = refLevel - (scalePerDiv * 5);
                    break;
                case (int)YRefPosition.Bottom:
                    startValue = refLevel + (scalePerDiv * 10);
                    stopValue = refLevel;
                    break;
                default:
                    throw (new System.Exception("No valid YRefPositionRfEnv exists in Analog Demod DemodRawWaveformControl.cs"));
            }

            // The arguments are passed as (bottom, top), which is (min, max) when scalePerDiv is
            // positive.
            m_IQWaveformGraph.SetUpYRange(stopValue, startValue);
        }
    }
}
