/*
 * Shows a disturbance analyzer result as a time-axis trace graph (DanGraph) plus a
 * click-statistics side panel (DanClickResult), both driven by parameters read from the data
 * dictionary. The constructor reads the simulate registry flag, builds both controls themed from
 * the "Themes" parameter, fetches parameters, then subscribes change handlers. Most handlers post
 * their work through ControlsHelper.SafeBeginInvoke and recompute X range, Y scale, limits, layout
 * or theme. UpdateResults, called from outside, copies trace data into the graph, redraws limits
 * and click statistics, and can pause the measurement once a click limit is reached. Activate
 * replays the X, Y and full-screen handlers so the graph matches current settings each time the
 * control is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Xsa.Presentation.DrawEngineBase;
using Xsa.InstConfiguration;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared.Utils;
using ColorThemes = Agilent.SA.Graph.ColorThemes;
using AccessibleTextArray = Agilent.SA.Instrument.Shared.Utils.AccessibleTextArray;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Command;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using ResourceType = Agilent.SA.Instrument.Shared.Strings.ResourceType;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using RefreshType = Xsa.Presentation.DrawEngineBase.RefreshType;
    /// <summary>
    /// Result control of the Disturbance Analyzer.
    /// </summary>
    [DesignerCategory("")]
    public class DanResultControl : ResultControl
    {
        #region Constructor

        /// <summary>
        /// The class constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="meas">Emi Measurement</param>
        public DanResultControl(IDataDictionary data, IMeasurement meas)
        {
            // Kept as the concrete DanMeasurement because stop, abort-and-restart, trace clearing,
            // click analysis and the disturbance list handler are all reached through it.
            m_meas = meas as DanMeasurement;
            m_data = data;

            // Order matters: InitializeComponent must run before CreateAdapter, which subscribes
            // m_theme and the graph's scroll bar created there, and InitializeDataObject must also
            // come first because CreateAdapter subscribes m_dirtyMarkerFlag and each
            // m_currentSegment entry fetched there.
            ReadSimulateRegistryKey();
            InitializeComponent();
            InitializeDataObject();
            CreateAdapter();
                        
            // The base ResultControl is given the trace graph as its default graph; unit
            // conversion on the graticule's Y axis is then switched to automatic.
            DefaultGraph = m_danGraph;
            m_danGraph.Graticule.AutoYAxisUnitConversion = true;
        }

        #endregion

        #region Resources cleaner

        /// <summary>
        /// Clean used resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Members

        /// <summary>
        /// Emi Graph member
        /// </summary>
        public DanGraph m_graph;
        /// <summary>
        /// Measurement this control drives; used for stop, restart, clearing traces and reading
        /// click statistics.
        /// </summary>
        private DanMeasurement m_meas;
        /// <summary>
        /// Source of every parameter below; several are fetched again by key later (DrawLimits,
        /// CalculateXRange, layout methods), so the dictionary entry is the value that counts.
        /// </summary>
        private IDataDictionary m_data;

        private IContainer components;
        /// <summary>
        /// Side panel that shows click count, click rate, Lq, continuous disturbance totals and the
        /// selected disturbance.
        /// </summary>
        private DanClickResult m_danClickResult;

        // Adapted members to data dictionary
        /// <summary>
        /// Emi graph member
        /// </summary>
        public DanGraph m_danGraph;
        private ITimeParameter m_maxHoldTime;
        private IEnumParameter m_maxHoldTimeType;

        /// <summary>
        /// Time at the left edge of the visible window; CalculateXRange may overwrite it to keep
        /// the window inside the maximum duration.
        /// </summary>
        private ITimeParameter m_xRefLevel;
        /// <summary>
        /// Time per division; the visible window is always ten divisions wide, so its end is
        /// m_xRefLevel + 10 * this.
        /// </summary>
        private ITimeParameter m_xScalePerDiv;
        /// <summary>
        /// Upper bound on the X axis; windows that would end at or past it are clamped back so they
        /// end exactly on it.
        /// </summary>
        private IDoubleParameter m_danMaxDuration;

        // Y Axis Data
        private IAmplitudeParameter m_yRefValue;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IRelativeAmplitudeParameter m_mechAtten;
        private IImpedanceParameter m_imp;
        private IAmplitudeParameter m_yAnnot;

        /// <summary>
        /// Shown on the graph as center frequency text.
        /// </summary>
        private IFrequencyParameter m_freq;

        /// <summary>
        /// Shown on the graph as resolution bandwidth text on each UpdateResults and at activation.
        /// </summary>
        private IFrequencyParameter m_resBW;
        /// <summary>
        /// When false the RBW label is shown with a "#" prefix.
        /// </summary>
        private IBooleanParameter m_resBWMode;
        /// <summary>
        /// Time between trace points; divisor when converting a time span into a number of points.
        /// </summary>
        private ITimeParameter m_measTime;
        private IIntParameter m_totalSegment;
        /// <summary>
        /// Per-trace segment count; multiplied by m_AcqPoints to get how many points a trace holds.
        /// </summary>
        private IIntParameterArray m_currentSegment;
        /// <summary>
        /// Points per segment; a change resets the data of every trace that is on.
        /// </summary>
        private IIntParameter m_AcqPoints;
        /// <summary>
        /// Amplitude unit for the Y axis; the whole parameter object, not its value, is passed to
        /// UpdateYScale.
        /// </summary>
        private IAmplitudeUnitParameter m_yUnit;

        private IEnumParameter m_analogDemodType;

        /// <summary>
        /// One float list per trace; UpdateResults copies each list into m_dataTraceSpanned before
        /// handing it to the graph.
        /// </summary>
        private SAListParameterArray<float> m_dataTrace;
        /// <summary>
        /// Reused copy buffer filled by reference, so one buffer serves every trace in turn.
        /// </summary>
        private SpannedArray<float> m_dataTraceSpanned;
        /// <summary>
        /// Per-trace on/off flags; off traces are hidden and their text is made invisible.
        /// </summary>
        private IBooleanParameterArray m_traceStateArray;
        /// <summary>
        /// Full-screen state; only when true does UpdateFullScreen resize the scroll bar.
        /// </summary>
        private IBooleanParameter m_fullScreen;
   
        /// <summary>
        /// When true, UpdateResults stops the measurement and DrawHScroll may hide the scroll bar;
        /// UpdateClickResult sets it when the click limit is hit.
        /// </summary>
        private IBooleanParameter m_isPausing;
        /// <summary>
        /// True while a measurement is running; shows placeholders in the click panel and blocks
        /// indicator-line adjustment.
        /// </summary>
        private IBooleanParameter m_isStart;

        /// <summary>
        /// Per-trace limit display flags; only used to trigger OnLimitChanged.
        /// </summary>
        private IBooleanParameterArray m_limitDisplay;
        /// <summary>
        /// Limit amplitude; changes redraw the horizontal limit lines.
        /// </summary>
        private IAmplitudeParameter m_limitAmplitude;
   
        /// <summary>
        /// Only read and written through the GraphWidth property.
        /// </summary>
        private int m_graphWidth = 855;        //The History Line Graph width

        private IBooleanParameter m_dirtyMarkerFlag;  // 'Dirty' - an Event that changes in order to refresh the dirty marker

        /// <summary>
        /// Whether the measurement bar is visible; picks between two layout heights in
        /// UpdateLiveResultGraphSize.
        /// </summary>
        private IBooleanParameter m_measBarVisible;
        /// <summary>
        /// Whether screen annotation is visible; changes the click panel height and scroll bar size
        /// and position.
        /// </summary>
        private IBooleanParameter m_screenAnnotationVisible;
        
        // color theme
        private IEnumParameter m_theme;
        /// <summary>
        /// Graph theme mapped from the "Themes" enum in InitializeComponent; both dark variants map
        /// to Dark and both light-or-red-light variants to Light.
        /// </summary>
        private ColorThemes.Type m_colorTheme;

        // Simulation setting read from the registry.
        private int m_simulateKey = 0;
        /// <summary>
        /// When true, reaching m_clickLimit clicks pauses the measurement.
        /// </summary>
        private IBooleanParameter m_clickLimitState;
        /// <summary>
        /// Click count that triggers the pause; compared with &lt;=, so a limit of 40 pauses at the
        /// 40th click.
        /// </summary>
        private IDoubleParameter m_clickLimit;

        // Distribution
        private IBooleanParameter m_distIndicatorLine;
        /// <summary>
        /// Index of the selected disturbance; values above 0 are shown in the click panel and move
        /// the indicator line.
        /// </summary>
        private IIntParameter m_selectedDist;

        // Continue
        private IBooleanParameter m_DisturbanceAnalyzerCont;

        #endregion

        #region Update Results

        /// <summary>
        /// Update graph values.
        /// </summary>
        public void UpdateResults()
        {
            // A paused measurement is stopped again on every update, so results refreshed while
            // paused never restart it.
            if (m_isPausing.Value)
                m_meas.DoStop();

            // update measurements on the Y axis
            double refLevel = m_xScalePerDiv.Value * 10 + m_xRefLevel.Value;
            // Entries for traces that are off stay 0 and are passed as such to DrawHScroll.
            int[] screenTraceLength = new int[DanMeasurement.TRACE_NUM];
            // Points that fit across the screen, plus one; e.g. 0.1 s/div over ten divisions at
            // 0.001 s per point gives 1000, so 1001 is passed. Convert.ToInt32 rounds to the
            // nearest integer.
            int demodScreenTraceSize = Convert.ToInt32(GetScreenTraceSize()) + 1; // For UpdateFromBeginning() method, the 1st point does not count.

            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                // Each trace is handled independently; an off trace is simply hidden.
                if (m_traceStateArray[i].Value)  // On
                {
                    // Point count for the whole maximum duration; e.g. 10 s at 0.001 s per point
                    // gives 10001. Below 2 the method returns at once, skipping the remaining
                    // traces, limits, click statistics and refresh.
                    int screenTraceSize = (int)(m_danMaxDuration.Value / m_measTime.Value + 1);

                    // Points held so far, minus one; e.g. 3 segments of 500 points give 1499.
                    screenTraceLength[i] = (m_currentSegment[i]).Value * m_AcqPoints.Value - 1;

                    if (screenTraceSize < 2)
                        return;

                    // The copy happens before the empty check, so the buffer always holds the
                    // latest trace read.
                    ListValueUtil.Copy(m_dataTrace[i].Value, ref m_dataTraceSpanned);

                    if (screenTraceLength[i] == 0) // if there is no trace, turn off the trace.
                    {
                        m_danGraph.Traces[i].On = false;
                        continue;
                    }
                    else
                    {
                        // The trace is drawn from the window start to its end (start + ten
                        // divisions) with one point per m_measTime, using the screen size and
                        // trace length computed above.
                        m_danGraph.Traces[i].UpdateFromBeginning(m_xRefLevel.Value, refLevel, m_measTime.Value,
                m_dataTraceSpanned, demodScreenTraceSize, screenTraceLength[i], m_isStart.Value);

                        m_danGraph.Traces[i].On = true;
                    }                    
                }
                else // Off
                {
                    m_danGraph.Traces[i].On = false;
                }
            }
            //Call the graph to redraw according the new control settings.         
            m_danGraph.ResBWText = m_resBW.Value;

            // Limits, scroll bar and click statistics are refreshed after all traces, so a pause
            // set by UpdateClickResult only stops the measurement on the next call.
            DrawHScroll(screenTraceLength);
            // DrawLimits re-reads the X window and limit, so the limit lines follow any clamping
            // done earlier.
            DrawLimits();

            // May set m_isPausing and m_isStart when the click limit is reached.
            UpdateClickResult();
          
            // Both controls redraw over their backgrounds; the click panel then gets a dirty
            // refresh so its new text is painted.
            m_danGraph.CallOnDrawAfterBackground();
            m_danClickResult.CallOnDrawAfterBackground();
            // Refresh control
            m_danClickResult.Refresh(RefreshType.Dirty);
                 
        }

        #endregion

        #region ReleaseResources

        /// <summary>
        /// Delete all the subscribe of the graph results
        /// </summary>
        public void ReleaseResources()
        {
            // Drops the trace collection's subscriptions; the graph's traces are not usable
            // afterwards.
            m_danGraph.Traces.ReleaseResources();
        }

        #endregion

        #region Update Graph Domestic !!!
        /// <summary>
        /// Update Graph Domestic
        /// </summary>
        public void UpdateGraphDomestic()
        {
            // Re-read by key on each call so the height follows the current annotation state.
            m_screenAnnotationVisible = m_data["ScreenAnnotState"] as IBooleanParameter;
            // The click panel is placed just right of the graticule's drawing area, at x = area
            // width + X origin.
            this.m_danClickResult.Location = new System.Drawing.Point(m_danGraph.Graticule.DrawArea.Width + m_danGraph.Graticule.Xorig, 0);
            if (m_screenAnnotationVisible.Value)
            {
                // With annotation the panel is 5 pixels shorter than without; e.g. area height 500
                // and Y origin 20 give 537 here and 542 below.
                this.m_danClickResult.Height = m_danGraph.Graticule.DrawArea.Height + m_danGraph.Graticule.Yorig * 2 - 3;
            }
            else
            {
                this.m_danClickResult.Height = m_danGraph.Graticule.DrawArea.Height + m_danGraph.Graticule.Yorig * 2 + 2;
            }
        }
        #endregion

        #region Read simulate value !!!
        private void ReadSimulateRegistryKey()
        {
            // A value of 1 selects the alternate sizes and positions used in InitializeGraph and
            // UpdateLiveResultGraphSize.
            RegHelper.TryGetKeyValue(RegistryKeys.DevUi, "Simulate", out m_simulateKey);
        }
        #endregion

        #region Draw Limits

        /// <summary>
        /// Draw a line to represent the limit data.
        /// </summary>
        private void DrawLimits()
        {
            // Parameters are fetched again by key so the lines use the dictionary's current
            // entries.
            m_xRefLevel = m_data.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            IAmplitudeParameter limit = m_data.SafeGet<IAmplitudeParameter>(NameStrings.Limit);

            double[] xAxis = new double[2];
            double[] yAxis = new double[2];

            // Right end of the window; e.g. start 2 s at 0.5 s/div gives 7 s, so the line spans
            // exactly the visible window.
            xAxis[1] = m_xScalePerDiv.Value * 10 + m_xRefLevel.Value; ;
            xAxis[0] = m_xRefLevel.Value;

            // Equal Y values make a horizontal line at the limit amplitude.
            yAxis[0] = limit.Value;
            yAxis[1] = limit.Value;
                       
            //Update limit trace
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                // Limit line for trace i sits in trace slot 3 + i and is forced on, red and in
                // normal draw mode every time limits are redrawn.
                m_danGraph.Traces[3 + i].NormalColor = m_danGraph.Traces[3 + i].ViewColor = Color.Red;
                m_danGraph.Traces[3 + i].ViewMode = false;
                m_danGraph.Traces[3 + i].On = true;
                m_danGraph.Traces[3 + i].DrawMode = TraceDrawMode.Normal;
                m_danGraph.Traces[3 + i].OnePointLine = false;                
                // A two-point update draws a single segment across the window.
                m_danGraph.Traces[3 + i].Update(xAxis, yAxis);

                //Limit Alt Color
                m_danGraph.CData[i].AltLimitTraceUpper = 3 + i;
            }
        }
        #endregion

        #region Initialize Graph !!!

        /// <summary>
        /// Initialize Graph.
        /// </summary>
        private void InitializeGraph()
        {
            // Center frequency and RBW text are pushed directly; the handlers below are posted
            // with a null sender and run later on the UI thread.
            m_danGraph.CentFreqText = m_freq.Value;
            m_danGraph.ResBWText = m_resBW.Value;
            OnXScaleValueChanged(null, new EventArgs());
            OnYScaleValueChanged(null, new EventArgs());
            OnFullScreenValueChanged(null, new EventArgs());

            //Adjust the size of the click result and the DHScroll in full screen cases
            this.m_danClickResult.Size = new Size(280, 432);
            // These sizes are set synchronously, so they are in place before the posted handlers
            // run.
            this.m_danGraph.RTDHScrollBar.Location = new Point(43, 568);

            // The simulate layout makes the panel taller and moves the scroll bar 24 pixels lower.
            if (m_simulateKey == 1)
            {
                this.m_danClickResult.Size = new Size(280, 537);
                this.m_danGraph.RTDHScrollBar.Location = new Point(43, 592);
            }
        }
        #endregion

        #region IntializeDataObject

        /// <summary>
        /// Initialize Foucus Parameters for the adapter.
        /// </summary>
        private void InitializeDataObject()
        {
            // Direct cast, unlike the as casts below, throws if the entry has another type.
            m_dataTrace = (SAListParameterArray<float>)m_data[NameStrings.DataTrace];
            m_measTime = m_data[NameStrings.MeasTime] as ITimeParameter;
            m_currentSegment = m_data[NameStrings.CurrentSegment] as IIntParameterArray;
            m_totalSegment = m_data[NameStrings.TotalSegment] as IIntParameter;
            m_imp = m_data["Impedance"] as IImpedanceParameter;
            // Subscribed in CreateAdapter; OnDirtyMarkerChanged checks it for null before use.
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_isStart = m_data.SafeGet<IBooleanParameter>(NameStrings.m_isStart);

            m_clickLimit = m_data[NameStrings.ClickLimit] as IDoubleParameter;
            m_clickLimitState = m_data[NameStrings.ClickLimitState] as IBooleanParameter;

            // Fetched again in CreateAdapter; the later fetch is the one that is subscribed.
            m_selectedDist = m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist);
            m_DisturbanceAnalyzerCont = m_data[NameStrings.DisturbanceAnalyzerCont] as IBooleanParameter;
            
        }
        #endregion

        #region CreateAdapter

        /// <summary>
        /// Create an adapter from EMI data dictionary to EMI graph and subscribe to events.
        /// </summary>
        private void CreateAdapter()
        {
            // X window parameters; DrawLimits and CalculateXRange fetch these again by key.
            m_xRefLevel = m_data[NameStrings.XRefLevel] as ITimeParameter;
            m_xScalePerDiv = m_data[NameStrings.XScalePerDiv] as ITimeParameter;

            m_danMaxDuration = m_data[NameStrings.DanMaxDuration] as IDoubleParameter;

            m_yRefValue = m_data["ReferenceLevel"] as IAmplitudeParameter;
            m_refLevelOffset = m_data["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            m_mechAtten = m_data["Mechanical Atten"] as IRelativeAmplitudeParameter;
            m_yScalePerDiv = m_data["YScalePerDiv"] as IRelativeAmplitudeParameter;
            m_yUnit = m_data[NameStrings.YAxisUnit] as IAmplitudeUnitParameter;
            // Standalone amplitude parameter built here rather than taken from the dictionary,
            // sharing the Y unit and impedance objects.
            m_yAnnot = new AmplitudeParameter();
            m_yAnnot.AmplitudeUnit = m_yUnit;
            m_yAnnot.Impedance = m_imp;
            m_yAnnot.Key = "YAnnotation";
            m_yAnnot.FormatString = "{0:F1} dBm";

            m_freq = m_data[NameStrings.Frequency] as IFrequencyParameter;

            m_resBW = m_data["Resolution Band Width"] as IFrequencyParameter;
            m_resBWMode = m_data["RbwMode"] as IBooleanParameter;
            m_totalSegment = m_data[NameStrings.TotalSegment] as IIntParameter;

            m_traceStateArray = m_data[NameStrings.TraceState] as IBooleanParameterArray;
            m_AcqPoints = m_data[NameStrings.AcqPoints] as IIntParameter;
            m_fullScreen = m_data["FullScreen"] as IBooleanParameter;

            m_maxHoldTime = m_data[Agilent.SA.Names.MaxHoldTime] as ITimeParameter;
            m_maxHoldTimeType = m_data[Agilent.SA.Names.MaxHoldTimeType] as IEnumParameter;

            m_analogDemodType = m_data["DemodType"] as IEnumParameter;

            // Pause flag looked up by the key "m_isPausing".
            m_isPausing = m_data["m_isPausing"] as IBooleanParameter;
               
            //Limit
            m_limitDisplay = m_data[Agilent.SA.Names.BargraphLimitDisplay] as IBooleanParameterArray;
            m_limitAmplitude = m_data[NameStrings.Limit] as IAmplitudeParameter;

            m_measBarVisible = m_data["MeasBarVisible"] as IBooleanParameter;
            m_screenAnnotationVisible = m_data["ScreenAnnotState"] as IBooleanParameter;

            // Distribution
            m_distIndicatorLine = m_data[NameStrings.DistIndicatorLine] as IBooleanParameter;
            m_selectedDist = m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist);

            //Subscribe to events
            EventConnectionManager.Add(m_xRefLevel, OnXRefValueChanged);
            // A change to the total segment count also recomputes the X range, like a scale
            // change.
            EventConnectionManager.Add(m_xScalePerDiv, OnXScaleValueChanged);
            EventConnectionManager.Add(m_totalSegment, OnXScaleValueChanged);

            // Reference level, Y scale per division and Y unit all go through the same Y scale
            // update.
            EventConnectionManager.Add(m_yRefValue, OnYScaleValueChanged);
            // Offset changes update the graph's offset badge; attenuation changes clear traces and
            // reset max hold.
            EventConnectionManager.Add(m_refLevelOffset, OnRefLevelOffset_ValueChanged);
            EventConnectionManager.Add(m_mechAtten, OnMechAtten_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScaleValueChanged);
            EventConnectionManager.Add(m_yUnit, OnYScaleValueChanged);

            EventConnectionManager.Add(m_freq, OnFrequencyValueChanged);

            // An acquisition points change resets the data of traces that are on.
            EventConnectionManager.Add(m_resBWMode, OnResBWModeValueChanged);
            EventConnectionManager.Add(m_AcqPoints, OnAcqPointsValueChanged);
            EventConnectionManager.Add(m_fullScreen, OnFullScreenValueChanged);

            // Any demodulation type change aborts and restarts the measurement.
            EventConnectionManager.Add(m_analogDemodType, OnAnalogDemodTypeValueChanged);
            // Handled without UI-thread marshaling; see OnDirtyMarkerChanged.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerChanged);

            // For each trace, an on/off change updates text visibility, while limit display and
            // segment count changes redraw the limit lines.
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                EventConnectionManager.Add(m_traceStateArray[i], OnBargraphStateChanged);
                EventConnectionManager.Add(m_limitDisplay[i], OnLimitChanged);
                EventConnectionManager.Add(m_currentSegment[i], OnLimitChanged);
            }
            // Changing the limit amplitude also redraws the limit lines.
            EventConnectionManager.Add(m_limitAmplitude, OnLimitChanged);

            // m_theme was fetched in InitializeComponent, which runs before this method.
            EventConnectionManager.Add(m_theme, OnThemeValueChanged);

            // Indicate Line
            EventConnectionManager.Add(m_distIndicatorLine, OnDistIndicatorLineValueChanged);
            
            // Selecting a disturbance may adjust the X reference through the disturbance list
            // handler.
            EventConnectionManager.Add(m_selectedDist, OnSelectedDisturbance_ValueChanged);

            // The Add calls only register pairs; connecting them happens here, after every pair is
            // listed.
            EventConnectionManager.ConnectEvents();

            //To monitor the DHScollbar event in runtime display zoom
            DanGraph.RTDHScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnRTDHScrollBar_ScrollChanged);
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Initializa custom components.
        /// </summary>
        private void InitializeComponent()
        {
            m_theme = m_data["Themes"] as IEnumParameter;

            UnitConversion yUnitConversion = new UnitConversion();
            switch ((Agilent.SA.Types.Themes)m_theme.Value)
            {
                case Agilent.SA.Types.Themes.Dark:
                case Agilent.SA.Types.Themes.RedDark:
                    m_colorTheme = ColorThemes.Type.Dark;
                    break;

                case Agilent.SA.Types.Themes.Light:
                case Agilent.SA.Types.Themes.RedLight:
                    m_colorTheme = ColorThemes.Type.Light;
                    break;

                case Agilent.SA.Types.Themes.GreenLight:
                    m_colorTheme = ColorThemes.Type.GreenLight;
                    break;
                case Agilent.SA.Types.Themes.BlueLight:
                    m_colorTheme = ColorThemes.Type.BlueLight;
                    break;
            }
            m_danClickResult = new DanClickResult(m_data, m_colorTheme);
            m_danClickResult.Themes.CurrentValue = m_colorTheme;
            m_danGraph = new DanGraph(m_data);
            SuspendLayout();
            // 
            // m_danClickResult
            // 
            this.m_danClickResult.AllowDrop = true;
            this.m_danClickResult.AnnIsLinesTopAuto = true;
            this.m_danClickResult.AnnotationOn = true;
            this.m_danClickResult.AnnXColor = System.Drawing.Color.White;
            this.m_danClickResult.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.DatObjFormat;
            this.m_danClickResult.AnnXTitle = "";
            this.m_danClickResult.AnnXVisible = false;
            this.m_danClickResult.AnnXYIsForeColor = true;
            this.m_danClickResult.AnnYColor = System.Drawing.Color.White;
            this.m_danClickResult.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.DatObjFormat;
            this.m_danClickResult.AnnYTitle = "";
            this.m_danClickResult.AnnYVisible = false;
            this.m_danClickResult.BackColor = System.Drawing.Color.Black;
            this.m_danClickResult.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.Flat;
            this.m_danClickResult.DataAsStrings = new string[] {
        ""};
            this.m_danClickResult.DataCount = 18;
            this.m_danClickResult.DataXUnit = "";
            this.m_danClickResult.DataYUnit = "";
            this.m_danClickResult.DebugMask = 0;
            this.m_danClickResult.DebugName = "";
            this.m_danClickResult.DirtyFlag = true;
            this.m_danClickResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30f);
            this.m_danClickResult.DrawAltColor = System.Drawing.Color.Red;
            this.m_danClickResult.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.TubeStyleBar;
            this.m_danClickResult.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_danClickResult.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.LineGraph;
            this.m_danClickResult.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.DrawLimits;
            this.m_danClickResult.DrawLineWidth = 0F;
            this.m_danClickResult.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.DrawXPoints;
            this.m_danClickResult.DrawShapeSize = 180;
            this.m_danClickResult.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.DrawSquareShape;
            this.m_danClickResult.DrawSymColor = System.Drawing.Color.Lime;
            this.m_danClickResult.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.Empty;
            this.m_danClickResult.DrawSymPilotSize = 15F;
            this.m_danClickResult.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.Empty;
            this.m_danClickResult.DrawSymStateSize = 15F;
            this.m_danClickResult.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.UpDownTick;
            this.m_danClickResult.GraticuleOn = false;
            this.m_danClickResult.GridBackColor = System.Drawing.Color.Black;
            this.m_danClickResult.GridBorderColor = System.Drawing.Color.Gray;
            this.m_danClickResult.GridBorderLineWidth = 2F;
            this.m_danClickResult.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.Flat;
            this.m_danClickResult.GridColor = System.Drawing.Color.Gray;
            this.m_danClickResult.GridLineWidth = 1F;
            this.m_danClickResult.GridText = new string[] {
        ""};
            this.m_danClickResult.GridVisible = true;
            this.m_danClickResult.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.DashLine;
            this.m_danClickResult.GridXMaxDecades = 10;
            this.m_danClickResult.GridXTicks = ((short)(0));
            this.m_danClickResult.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.DashLine;
            this.m_danClickResult.GridYTicks = ((short)(0));
            this.m_danClickResult.IsChanged = true;
            this.m_danClickResult.IsCustomerMarker = false;
            this.m_danClickResult.IsKeyTranslateEnable = false;
            this.m_danClickResult.IsRefreshOnChanged = true;
            this.m_danClickResult.Location = new System.Drawing.Point(566, 0);
            this.m_danClickResult.Margin = new System.Windows.Forms.Padding(0);
            this.m_danClickResult.MkrColor = System.Drawing.Color.Red;
            this.m_danClickResult.MkrIsOnDataPoint = true;
            this.m_danClickResult.MkrsCount = 0;
            this.m_danClickResult.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.LargeCross;
            this.m_danClickResult.MkrsIsCustom = true;
            this.m_danClickResult.MkrVisible = false;
            this.m_danClickResult.Name = "m_danClickResult";
            this.m_danClickResult.NumHDisplayLines = 2;
            this.m_danClickResult.NumOfTraces = 18;
            this.m_danClickResult.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.Linear;
            this.m_danClickResult.SclXDataMax = 16D;
            this.m_danClickResult.SclXDataMin = 0D;
            this.m_danClickResult.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.BottomScale;
            this.m_danClickResult.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Log;
            this.m_danClickResult.SclYMax = 0D;
            this.m_danClickResult.SclYMin = -120D;
            this.m_danClickResult.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.LeftScale;
            this.m_danClickResult.SelectedMarker = 1;
            this.m_danClickResult.SelectedTrace = 1;
            this.m_danClickResult.Size = new System.Drawing.Size(200, 300);
            this.m_danClickResult.TabIndex = 2;
            this.m_danClickResult.Text = "m_danClickResult";
            this.m_danClickResult.Title = "";
            this.m_danClickResult.TitleFont = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold);
            this.m_danClickResult.ValueFont = new System.Drawing.Font("Arial", 10f);
            this.m_danClickResult.YCenter = null;
            yUnitConversion.CurrentUnit = YUnitType.dbm;
            this.m_danClickResult.YUnitConversion = yUnitConversion;
            this.m_danClickResult.Themes.CurrentValue = m_colorTheme;


            // 
            // m_danGraph
            // 
            this.m_danGraph.AllowDrop = true;
            this.m_danGraph.AnnIsLinesTopAuto = true;
            this.m_danGraph.AnnotationOn = true;
            this.m_danGraph.AnnXColor = System.Drawing.Color.White;
            this.m_danGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.DatObjFormat;
            this.m_danGraph.AnnXTitle = "";
            this.m_danGraph.AnnXVisible = false;
            this.m_danGraph.AnnXYIsForeColor = true;
            this.m_danGraph.AnnYColor = System.Drawing.Color.White;
            this.m_danGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.DatObjFormat;
            this.m_danGraph.AnnYTitle = "";
            this.m_danGraph.AnnYVisible = false;
            this.m_danGraph.AutoDecimationOn = true;
            this.m_danGraph.BackColor = Color.Black;
            this.m_danGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.Flat;
            this.m_danGraph.CentFreqText = 0D;
            this.m_danGraph.DataAsStrings = new string[] {
        ""};
            this.m_danGraph.DataCount = 18;
            this.m_danGraph.DataXUnit = "";
            this.m_danGraph.DataYUnit = "";
            this.m_danGraph.DebugMask = 0;
            this.m_danGraph.DebugName = "";
            this.m_danGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_danGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_danGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_danGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.TubeStyleBar;
            this.m_danGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_danGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.LineGraph;
            this.m_danGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.DrawLimits;
            this.m_danGraph.DrawLineWidth = 0F;
            this.m_danGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.DrawXPoints;
            this.m_danGraph.DrawShapeSize = 180;
            this.m_danGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.DrawSquareShape;
            this.m_danGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_danGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.Empty;
            this.m_danGraph.DrawSymPilotSize = 15F;
            this.m_danGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.Empty;
            this.m_danGraph.DrawSymStateSize = 15F;
            this.m_danGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.UpDownTick;
            this.m_danGraph.GraticuleOn = true;
            this.m_danGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_danGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_danGraph.GridBorderLineWidth = 2F;
            this.m_danGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.Flat;
            this.m_danGraph.GridColor = System.Drawing.Color.Gray;
            this.m_danGraph.GridLineWidth = 1F;
            this.m_danGraph.GridText = new string[] {
        ""};
            this.m_danGraph.GridVisible = true;
            this.m_danGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.DashLine;
            this.m_danGraph.GridXMaxDecades = 10;
            this.m_danGraph.GridXTicks = ((short)(10));
            this.m_danGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.DashLine;
            this.m_danGraph.GridYTicks = ((short)(10));
            this.m_danGraph.IsChanged = false;
            this.m_danGraph.IsCustomerMarker = true;
            this.m_danGraph.IsKeyTranslateEnable = false;
            this.m_danGraph.IsRefreshOnChanged = true;
            this.m_danGraph.Location = new System.Drawing.Point(0, 0);
            this.m_danGraph.MkrColor = System.Drawing.Color.Red;
            this.m_danGraph.MkrIsOnDataPoint = true;
            this.m_danGraph.MkrsCount = 0;
            this.m_danGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.LargeCross;
            this.m_danGraph.MkrsIsCustom = true;
            this.m_danGraph.MkrVisible = false;
            this.m_danGraph.Name = "m_danGraph";
            this.m_danGraph.NumHDisplayLines = 2;
            this.m_danGraph.NumOfTraces = 18;
            this.m_danGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.Linear;
            this.m_danGraph.SclXDataMax = 10000000D;
            this.m_danGraph.SclXDataMin = 1000000D;
            this.m_danGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.BottomScale;
            this.m_danGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Log;
            this.m_danGraph.SclYMax = 0D;
            this.m_danGraph.SclYMin = -120D;
            this.m_danGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.LeftScale;
            this.m_danGraph.SelectedMarker = 1;
            this.m_danGraph.SelectedTrace = 1;
            this.m_danGraph.Size = new System.Drawing.Size(580, 623);
            this.m_danGraph.TabIndex = 1;
            this.m_danGraph.Title = "";
            this.m_danGraph.TitleFont = new System.Drawing.Font("Arial", 14f, System.Drawing.FontStyle.Bold);            
            this.m_danGraph.ValueFont = new System.Drawing.Font("Arial", 14f, System.Drawing.FontStyle.Bold);
            this.m_danGraph.YCenter = null;


            // 
            // DanResultControl
            // 
            Controls.Add(m_danClickResult);
            Controls.Add(m_danGraph);
            Name = "DanResultControl";
            Size = new Size(570, 490);
            ResumeLayout(false);
        }
        #endregion

        #region Update Bargraph State

        /// <summary>
        /// Update Bargraph state
        /// </summary>
        /// <param name="val">Bargraph Array.</param>
        private void UpdateBargraphState(ArrayList val)
        {
            // The passed list is not read; visibility comes straight from m_traceStateArray.
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                // A trace's text is visible exactly when the trace is on.
                m_danGraph.TextVisible[i] = m_traceStateArray[i].Value;
            }
        }
        #endregion

        #region Update Freq

        /// <summary>
        /// Update Freq
        /// </summary>
        /// <param name="val">Freq Value.</param>
        private void UpdateFreq(double val)
        {
            m_danGraph.CentFreqText = val;
        }
        #endregion

        #region Update Full Screen

        /// <summary>
        /// Update Screen Mode
        /// </summary>
        /// <param name="val">Screen Mode</param>
        private void UpdateFullScreen(bool val)
        {         
            // Outside full screen the scroll bar size is left as it is.
            if (val == true)
            {
                if (m_screenAnnotationVisible.Value)
                {
                    // With annotation the bar is 685 pixels wide; without it 725, 40 pixels wider.
                    this.m_danGraph.RTDHScrollBar.Size = new System.Drawing.Size(685, 10);

                }
                else
                {
                    this.m_danGraph.RTDHScrollBar.Size = new System.Drawing.Size(725, 10);

                }
            }
            // The click panel is moved to (552, 55) whether or not full screen is on.
            this.m_danClickResult.Location = new Point(552, 55);
        }
        #endregion

        #region Restart All Traces

        /// <summary>
        /// Reset all ON traces.
        /// </summary>
        private void RestartAllTraces()
        {
            // Only traces that are on are reset; off traces keep their data.
            for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
            {
                //Update if the bargraph is on.
                if (m_traceStateArray[i].Value)
                {
                    // Resetting to the default value discards data gathered with the previous
                    // acquisition point count.
                    m_dataTrace[i].Value = m_dataTrace[i].DefaultValue;
                }
            }
        }
        #endregion

        #region Update ResBW Mode

        /// <summary>
        /// Converts UI control <c>Res BW Mode</c> to EMI graphics component by changing res BW mode.
        /// </summary>
        private void UpdateResBWMode()
        {
            // When the mode is false the label gets a "#" prefix.
            if (m_resBWMode.Value)
            {
                m_danGraph.ResBWNameText = SoftpanelResources.ResBw;
            }
            else
            {
                m_danGraph.ResBWNameText = "#" + SoftpanelResources.ResBw;
            }
        }
        #endregion

        #region Update X Scale
        /// <summary>
        /// Update X Scale
        /// </summary>
        /// <param name="refLevel">Start time of the x axis.</param>
        /// <param name="scalePerDiv">Time per division on the x axis.</param>
        private void UpdateXScale(double refLevel, double scalePerDiv)
        {
            // Fetched again by key before the range is computed.
            m_danMaxDuration = m_data.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);
            // May move m_xRefLevel when the window would reach past the maximum duration.
            CalculateXRange(refLevel, scalePerDiv);
            // Limit lines are redrawn to span the new window.
            DrawLimits();
            // Recalc refresh makes the graph rebuild its scaling for the new range.
            m_danGraph.Refresh(RefreshType.Recalc);
        }
        #endregion

        #region Update Y Scale

        /// <summary>
        /// Resizes graph's limit line when control <c>YScale</c> is changed.
        /// </summary>
        /// <param name="scalePerDiv">Value of amplitude per division on the vertical axis.</param>
        /// <param name="unit">Measurement unit of the amplitude on the vertical axis.</param>
        private void UpdateYScale(double scalePerDiv, IAmplitudeUnitParameter unit)
        {
            // The amplitude unit is mapped to the graph's unit type before the format is chosen,
            // because the format depends on it.
            m_danGraph.YUnitConversion.CurrentUnit = EmiUtilities.GetYUnitType(unit);

            // Linear units show four significant figures; log units show two decimals followed by
            // a space and the unit.
            if (m_danGraph.YUnitConversion.IsLinUnit(m_danGraph.YUnitConversion.CurrentUnit))
                m_yRefValue.FormatString = "{0:A4}" + m_danGraph.YRef.Unit;            // 4 sig. figures is default for linear unit
            else
                m_yRefValue.FormatString = "{0:F2} " + m_danGraph.YRef.Unit;            // F2 displays digits after decimal for log unit

            // The unit is set before FormattedValue is read so the label text uses the new unit.
            m_yRefValue.AmplitudeUnit = unit;
            m_danGraph.YRef.UseExternalFormat = true;
            m_danGraph.YRef.FormatedString = m_yRefValue.FormattedValue;
            // Reference level and per-division scale set the graph's vertical coordinates.
            m_danGraph.Coordinate.ReferenceLvl = m_yRefValue.Value;
            m_danGraph.Coordinate.YScalePerDiv = scalePerDiv;

            // Recalc refresh applies the new vertical scaling.
            m_danGraph.Refresh(RefreshType.Recalc);
        }

        #endregion

        #region Calculate X Range!!!

        /// <summary>
        /// Computes boundaries of the visible portion of the graph.
        /// </summary>
        /// <param name="refLevel">Memory length of the Disturbance Analyzer.</param>
        /// <param name="scalePerDiv">The measured time for the disturbance.</param>
        private void CalculateXRange(double refLevel, double scalePerDiv)
        {
            // Fetched again so the write below reaches the dictionary's current entry.
            m_xRefLevel = m_data[NameStrings.XRefLevel] as ITimeParameter;
            m_danMaxDuration = m_data.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);

            double durationStart;
            double durationEnd;

            // Strict comparison: a window ending exactly at the maximum duration takes the clamp
            // branch, which gives the same window.
            if (refLevel + scalePerDiv * 10 < m_danMaxDuration.Value)
            {
                // Fits: e.g. start 2 s at 0.5 s/div with a 10 s maximum gives 2 to 7 s.
                durationEnd = refLevel + scalePerDiv * 10;
                durationStart = refLevel;
            }
            else
            {
                // Clamped: start 8 s at 0.5 s/div would end at 13 s, so the window becomes 5 to 10
                // s and the reference level is written back as 5 s.
                durationEnd = m_danMaxDuration.Value;
                durationStart = m_danMaxDuration.Value - scalePerDiv * 10;
                // Writing the parameter raises its change event, which runs UpdateXScale again
                // with the clamped start.
                m_xRefLevel.Value = durationStart;
            }

            // The graph's visible X range becomes the computed window.
            m_danGraph.SetUpXRange(durationStart, durationEnd);

            // StopX is set to the window start.
            m_danGraph.StopX = durationStart;
        }
        #endregion

        #region Update Analog Demod Type
        /// <summary>
        /// Updates graph demodulator when the value of control <c>Analog Demod Type</c> is changed.
        /// </summary>
        private void UpdateAnalogDemodType()
        {
            // Any change of demodulation type aborts the measurement and starts it again.
            m_meas.DanAbortAndRestart();
        }

        #endregion

        #region X Ref Value Change

        /// <summary>
        /// Update the X scale.
        /// </summary>
        private void XRefValueChange()
        {
            // Uses both current X values, so a reference change is clamped just like a scale
            // change.
            UpdateXScale(m_xRefLevel.Value, m_xScalePerDiv.Value);
        }
        #endregion

        #region Get Screen Trace Size

        /// <summary>
        /// Compute the screen trace size.
        /// </summary>
        /// <returns>Number of trace points across the screen.</returns>
        private double GetScreenTraceSize()
        {
            // Points across ten divisions; e.g. 0.1 s/div at 0.001 s per point gives 1000. Needs a
            // nonzero measurement time; 0 gives infinity, which the Convert.ToInt32 in
            // UpdateResults rejects with an OverflowException.
            return m_xScalePerDiv.Value * 10 / m_measTime.Value;
        }
        #endregion

        #region Draw HScroll

        /// <summary>
        /// Draw DHScroll if it should be drawn
        /// </summary>
        /// <param name="screenTraceLength">Screen Trace Length</param>
        private void DrawHScroll(int[] screenTraceLength)
        {
            // Largest trace length over all traces.
            int max = screenTraceLength[0];

            for (int i = 1; i < screenTraceLength.Length; i++)
            {
                if (screenTraceLength[i] > max)
                {
                    max = screenTraceLength[i];
                }
            }

            // Nothing here makes the scroll bar visible: while running it is always hidden, and
            // while paused it is hidden only when its value is 100, otherwise left as it was.
            if (m_isPausing.Value)  // When it is paused.
            {
                //Hide the DHscroll if the DHscroll reaches 100.
                if (DanGraph.RTDHScrollBar.Value == 100)
                {
                    DanGraph.RTDHScrollBar.Visible = false;
                }                
            }
            else
            {
                DanGraph.RTDHScrollBar.Visible = false;
            }
        }
        #endregion

        #region UpdateLimit
        /// <summary>
        /// Parameterless wrapper so the limit redraw can be posted with
        /// ControlsHelper.SafeBeginInvoke.
        /// </summary>
        private void UpdateLimit()
        {
            DrawLimits();
        }
        #endregion

        #region ThemeValueChange

        /// <summary>
        /// Update theme.
        /// </summary>
        private void UpdateThemeValue()
        {           
            // The graph maps the theme enum itself; the click panel then copies the graph's
            // resulting theme so both controls match.
            m_danGraph.ThemeChanged((Agilent.SA.Types.Themes)m_theme.Value);
            m_danClickResult.Themes.CurrentValue = m_danGraph.Themes.CurrentValue;
        }
        #endregion

        #region  IndicatorLine

        /// <summary>
        /// Update Indicator Line on/off.
        /// </summary>
        private void UpdateIndicatorLineVisibleValue()
        {
            // Indicator line visibility follows the parameter directly.
            m_danGraph.DistIndicatorLineVisible = m_distIndicatorLine.Value;
        }

        /// <summary>
        /// Update the Indicator Line.
        /// </summary>
        private void UpdateIndicatorLineValue()
        {
            // Skipped while a measurement is running; only then is the X reference left untouched
            // when the selection changes.
            if (!m_isStart.Value)
            {
                m_meas.DistListDataHandler.AdjustXRef();
            }
        }
        #endregion

        #region Update Live Result Graph Size
        /// <summary>
        /// Lays out the graph, click panel and scroll bar from the current annotation and
        /// measurement bar states and the simulate flag.
        /// </summary>
        public void UpdateLiveResultGraphSize()
        {
            // Both states are read again by key so the layout uses the current entries.
            this.m_measBarVisible = m_data["MeasBarVisible"] as IBooleanParameter;
            this.m_screenAnnotationVisible = m_data["ScreenAnnotState"] as IBooleanParameter;

            // Place the click result at the right edge of the graph.
            int ClickResultPosition = this.m_danGraph.Width - (this.m_danClickResult.Width + 2);
            // The graph is resized after the panel position is computed, so the position uses the
            // width before this resize; e.g. width 580 and panel width 280 give x = 298.
            this.m_danGraph.Size = new System.Drawing.Size(600, 623);

            // With annotation the panel sits 4 pixels lower and the scroll bar is 522 pixels wide
            // at x = 43; without it, 562 wide at x = 3.
            if (this.m_screenAnnotationVisible.Value)
            {
                this.m_danClickResult.Location = new Point(ClickResultPosition, 4);
                // move the graph's x-axis
                this.m_danGraph.RTDHScrollBar.Size = new System.Drawing.Size(522, 10);

                // With the measurement bar shown the panel is 7 pixels shorter than the graph;
                // hidden, it gets a fixed taller size and the scroll bar moves lower.
                if (this.m_measBarVisible.Value)
                {
                    // Height follows the graph; e.g. a 623-pixel graph gives 616.
                    this.m_danClickResult.Size = new System.Drawing.Size(278, this.m_danGraph.Height - 7);
                    this.m_danGraph.RTDHScrollBar.Location = new Point(43, 568);

                    // The simulate layout moves the scroll bar 24 pixels lower in every case and
                    // uses a fixed panel height.
                    if (m_simulateKey == 1)
                    {
                        this.m_danClickResult.Size = new System.Drawing.Size(293, 548);
                        this.m_danGraph.RTDHScrollBar.Location = new Point(43, 592);
                    }
                }
                else
                {
                    // Without the measurement bar the scroll bar moves down to y = 626; simulate
                    // adds 24 pixels to both the panel height and the bar position.
                    this.m_danClickResult.Size = new System.Drawing.Size(293, 582);
                    this.m_danGraph.RTDHScrollBar.Location = new Point(43, 626);

                    if (m_simulateKey == 1)
                    {
                        this.m_danClickResult.Size = new System.Drawing.Size(293, 606);
                        this.m_danGraph.RTDHScrollBar.Location = new Point(43, 650);
                    }
                }
            }
            else
            {
                // Without annotation the panel is aligned to the top edge.
                this.m_danClickResult.Location = new Point(ClickResultPosition, 0);
                // move the graph's x-axis
                this.m_danGraph.RTDHScrollBar.Size = new System.Drawing.Size(562, 10);
                // Same measurement bar rule as above, with the scroll bar at x = 3.
                if (this.m_measBarVisible.Value)
                {
                    this.m_danClickResult.Size = new System.Drawing.Size(278, this.m_danGraph.Height - 7);
                    // Scroll bar at y = 618, or 642 in the simulate layout.
                    this.m_danGraph.RTDHScrollBar.Location = new Point(3, 618);

                    if (m_simulateKey == 1)
                    {
                        this.m_danClickResult.Size = new System.Drawing.Size(293, 653);
                        this.m_danGraph.RTDHScrollBar.Location = new Point(3, 642);
                    }
                }
                else
                {
                    // Measurement bar hidden and no annotation gives the tallest panel, 687, or
                    // 711 in the simulate layout.
                    this.m_danClickResult.Size = new System.Drawing.Size(293, 687);
                    this.m_danGraph.RTDHScrollBar.Location = new Point(3, 676);

                    if (m_simulateKey == 1)
                    {
                        this.m_danClickResult.Size = new System.Drawing.Size(293, 711);
                        this.m_danGraph.RTDHScrollBar.Location = new Point(3, 700);
                    }
                }
            }
        }
        #endregion

        #region Update Click Result

        /// <summary>
        /// Update the click analysis values shown in the click result panel.
        /// </summary>
        private void UpdateClickResult()
        {
            // All statistics come from the measurement's click analysis object each time the
            // results update.
            var clickAnalysis = m_meas.DanClickAnalysis;

            // Text fields are updated through their Name properties; the click rate gets two
            // decimals and Lq one.
            m_danClickResult.TimeRemainig.Name = clickAnalysis.GetRemainingTime();
            m_danClickResult.ClickCountedValue.Name = clickAnalysis.ClickCounted.ToString();
            m_danClickResult.ClickRateValue.Name = clickAnalysis.GetClickRate().ToString("F2");
            m_danClickResult.LqValue.Name = clickAnalysis.GetLq().ToString("F1");
            // Count of clicks over Lq followed by its percentage in parentheses.
            m_danClickResult.ClicksMoreThanLqValue.Name = string.Format("{0} ({1}%)", clickAnalysis.GetClickOverLq(), clickAnalysis.GetClickOverLqPercentage());
            m_danClickResult.ContDistCountedValue.Name = clickAnalysis.ContDistCounted.ToString();
            // Total continuous disturbance time gets four decimals and a seconds suffix.
            m_danClickResult.ContDistTotalTimeValue.Name = clickAnalysis.ContDistTotalTime.ToString("F4") + " s";

            // Pause the measurement once the click limit is reached
            if (m_clickLimitState.Value && m_clickLimit.Value <= clickAnalysis.ClickCounted)
            {
                // Setting the pause flag makes the next UpdateResults call stop the measurement;
                // clearing the start flag shows the selected disturbance instead of placeholders.
                m_isPausing.Value = true;
                m_isStart.Value = false;
            }

            // While running, the current-click fields show "---".
            if (m_isStart.Value)
            {
                m_danClickResult.CurrentClickValue.Name = "---";
                m_danClickResult.CurrentClickTimeValue.Name = "---";
            }
            else if (m_selectedDist.Value > 0 && !m_DisturbanceAnalyzerCont.Value)
            {
                // A disturbance is shown only when one is selected (index above 0) and continuous
                // mode is off; otherwise the fields keep their previous text.
                int selected = m_selectedDist.Value;
                var distTime = m_meas.DistListDataHandler.GetDistTime(selected);

                m_danClickResult.CurrentClickValue.Name = selected.ToString();
                m_danClickResult.CurrentClickTimeValue.Name = distTime.ToString("F3") + " s";
                // The indicator line is moved to the selected disturbance's time, matching the
                // time shown in the panel.
                m_danGraph.DistIndicatorLineValue = distTime;
            }
        }
        #endregion

        #region OnMechAtten_ValueChanged
        /// <summary>
        /// The action taken when the event of MechAtten value is changed.
        /// </summary>
        private void OnMechAtten_ValueChanged(object sender, EventArgs e)
        {
            // Clear traces
            m_meas.ClearTraces();

            // Reset Max Hold Time
            m_meas.DoResetMaxHoldTime();
        }
        #endregion

        #region OnRefLevelOffset_ValueChanged
        /// <summary>
        /// The action taken when the event of RefLevelOffset value is changed.
        /// </summary>
        private void OnRefLevelOffset_ValueChanged(object sender, EventArgs e)
        {
            // Posted to the UI thread so the graph is touched only there.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Reference level offset
                double lEvelOffset = m_refLevelOffset.Value;
                this.m_danGraph.RefOffset.Value = lEvelOffset;
                // The offset badge is hidden when the offset is exactly 0.
                this.m_danGraph.RefOffset.Visible = (lEvelOffset == 0) ? false : true;
                // Recalc refresh makes the graph apply the new offset.
                m_danGraph.RefreshDisplay(RefreshType.Recalc);
            });
        }
        #endregion

        #region OnBargraphStateChanged

        /// <summary>
        /// The action taken when the value of Bargraph State is changed.
        /// </summary>
        private void OnBargraphStateChanged(object sender, EventArgs e)
        {
            
            // Posted to the UI thread; the list passed is not read by UpdateBargraphState.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateBargraphState(m_traceStateArray.Value);              
            });
        }

        #endregion

        #region OnXScaleValueChanged

        /// <summary>
        /// The action taken when the value of XScale is changed.
        /// </summary>
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            // Values are read when the posted delegate runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateXScale(m_xRefLevel.Value, m_xScalePerDiv.Value);
            });
             
        }
        #endregion

        #region OnXRefValueChanged

        /// <summary>
        /// The action taken when the value of XRef is changed.
        /// </summary>
        private void OnXRefValueChanged(object sender, EventArgs e)
        {
            // Routed through XRefValueChange, which applies the same clamping as a scale change.
            ControlsHelper.SafeBeginInvoke(this, XRefValueChange);
        }
        #endregion

        #region OnYScaleValueChanged

        /// <summary>
        /// The action taken when the value of YScale is changed.
        /// </summary>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            // The unit parameter object itself is passed so its formatting follows the current
            // unit.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateYScale(m_yScalePerDiv.Value, m_yUnit);
            });
        }
        #endregion

        #region OnFrequencyValueChanged

        /// <summary>
        /// The action taken when the value of Frequency to be changed.
        /// </summary>
        private void OnFrequencyValueChanged(object sender, EventArgs e)
        {
            // Only the frequency text on the graph changes.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateFreq(m_freq.Value);
            });
        }
        #endregion

        #region OnResBWModeValueChanged

        /// <summary>
        /// The action taken when the value of ResBWMode to be changed.
        /// </summary>
        private void OnResBWModeValueChanged(object sender, EventArgs e)
        {
            // Only the RBW label text changes.
            ControlsHelper.SafeBeginInvoke(this, UpdateResBWMode);
        }
        #endregion

        #region OnAcqPointsValueChanged

        /// <summary>
        /// The action taken when the value of AcqPoints is changed.
        /// </summary>
        private void OnAcqPointsValueChanged(object sender, EventArgs e)
        {
            // Resets the data of traces that are on, on the UI thread.
            ControlsHelper.SafeBeginInvoke(this, RestartAllTraces);
        }
        #endregion

        #region OnFullScreenValueChanged

        /// <summary>
        /// The action taken when the value of OnFullScreen is changed.
        /// </summary>
        private void OnFullScreenValueChanged(object sender, EventArgs e)
        {
            // Uses the full-screen value current when the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateFullScreen(m_fullScreen.Value);
            });
        }
        #endregion

        #region OnDirtyMarkerChanged
        /// <summary>
        /// The action taken when the value of DirtyMarker is changed.
        /// </summary>
        private void OnDirtyMarkerChanged(object sender, EventArgs e)
        {
            // Runs directly on the thread that raised the event, without marshaling.
            if (m_dirtyMarkerFlag != null)
            {
                // Marker visibility follows the flag; Invalidate(false) repaints the graph without
                // invalidating its child controls.
                m_danGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_danGraph.Invalidate(false);
            }
        }
        #endregion

        #region OnAnalogDemodTypeValueChanged

        /// <summary>
        /// The action taken when the value of anlogDemodType is changed.
        /// </summary>
        private void OnAnalogDemodTypeValueChanged(object sender, EventArgs e)
        {
            // Aborts and restarts the measurement from the UI thread.
            ControlsHelper.SafeBeginInvoke(this, UpdateAnalogDemodType);
        }
        #endregion

        #region OnRTDHScrollbar_ScrollChanged
        /// <summary>
        /// The action taken when the value of the DHScrollBar is changed
        /// </summary>
        private void OnRTDHScrollBar_ScrollChanged(object sender, ScrollEventArgs e)
        {
            // Fetched again so the scaling uses the current maximum duration.
            m_danMaxDuration = m_data.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);
            // The scroll value is mirrored onto a hundredth of the maximum duration; e.g. Maximum
            // 100, new value 70 and a 10 s maximum give a 3 s reference. The write raises the X
            // reference event, which recomputes and clamps the window.
            m_xRefLevel.Value = (DanGraph.RTDHScrollBar.Maximum - e.NewValue) * (m_danMaxDuration.Value / 100);
        }
        #endregion

        #region On Limit Changed
        /// <summary>
        /// The action taken when the value of the limit was changed.
        /// </summary>
        private void OnLimitChanged(object sender, EventArgs e)
        {
            // Limit lines are redrawn on the UI thread.
            ControlsHelper.SafeBeginInvoke(this, UpdateLimit);
        }
        #endregion

        #region OnThemeValueChanged
        /// <summary>
        /// The action taken when the value of the color theme is changed.
        /// </summary>
        private void OnThemeValueChanged(object sender, EventArgs e)
        {
            // Both controls are re-themed on the UI thread.
            ControlsHelper.SafeBeginInvoke(this, UpdateThemeValue);
        }
        #endregion

        #region OnSelectedDisturbance_ValueChanged
        /// <summary>
        /// The action taken when the selected disturbance changes
        /// </summary>
        private void OnSelectedDisturbance_ValueChanged(object sender, EventArgs e)
        {
           // Adjusts the X reference only when no measurement is running.
           ControlsHelper.SafeBeginInvoke(this, UpdateIndicatorLineValue);       
        }
        #endregion

        #region OnDistIndicatorLineValueChanged
        /// <summary>
        /// The action taken when the indicator line is turned on or off
        /// </summary>
        private void OnDistIndicatorLineValueChanged(object sender, EventArgs e)
        {
           // Toggles the indicator line on the UI thread.
           ControlsHelper.SafeBeginInvoke(this, UpdateIndicatorLineVisibleValue);
        }
        #endregion

        #region CurrentGrpah
        /// <summary>
        /// Get current graph
        /// </summary>
        public DanGraph DanGraph
        {
            get
            {
                // Returns the graph built in InitializeComponent, the one the constructor makes
                // the default graph.
                return m_danGraph;
            }
        }
        #endregion

        #region Graph Width
        /// <summary>
        /// Graph Width
        /// </summary>
        public int GraphWidth
        {
            // Stored value only; layout methods here do not read it.
            get { return (m_graphWidth); }
            set { m_graphWidth = value; }
        }
        #endregion

        #region DanClickResult
        public DanClickResult DanClickResult
        {
            // The panel built in InitializeComponent, laid out by UpdateGraphDomestic and
            // UpdateLiveResultGraphSize.
            get { return m_danClickResult; }
        }
        #endregion
 


        #region OnActivate
        /// <summary>
        /// The reaction when result control is activated
        /// </summary>
        protected override void Activate()
        {
            // Base activation runs first; the graph is then brought in line with the current
            // parameters on every activation.
            base.Activate();
            
            // Initialize Graph
            InitializeGraph();
        }
        #endregion

        #region ScreenAnnotationVisible

        public override bool ScreenAnnotationVisible
        {
            set
            {
                // The setter does nothing until the graph exists.
                if (m_danGraph != null)
                {
                    if (value)
                    {
                        this.m_danGraph.TurnOnScreenAnnotation();
                        // After annotation is turned on, trace text visibility is refreshed from
                        // the trace states; null event args are fine because the handler does not
                        // read them.
                        OnBargraphStateChanged(this, null);
                    }
                    else
                    {
                        // Turning annotation off only hides it; trace text visibility is left as
                        // it is.
                        this.m_danGraph.TurnOffScreenAnnotation();
                    }
                }
            }
        }
        #endregion
    }
}
