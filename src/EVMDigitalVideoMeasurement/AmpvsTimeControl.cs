/*
 * Plots one amplitude trace from the measurement's data dictionary. The X axis is time, or
 * distance when the X scale type is not TIME. The plot also carries a peak table, a display line,
 * a peak threshold and excursion band, a bar marking the FFT start window, and cell ID and MER
 * annotations. The constructor caches parameters and configures the graph; ControlActivate
 * attaches parameter change handlers that ControlInactivate detaches, and most handlers queue
 * their work through ControlsHelper.SafeBeginInvoke. DrawResults is the main path: it reads the
 * FFT size into m_traceLength, copies the trace into the shared buffer m_traceVec through
 * OnTraceUpdated, rescales both axes and, when the peak table is on, runs UpdatePeakTableView,
 * which fills the PeakListX and PeakListY arrays and copies them onto the graph. Graph X values
 * stay in the trace's time units, while distance parameters, labels and peak X values are those
 * times multiplied by Constants.speedOfLight.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Log;
using Agilent.SA.Types;
using Agilent.SA.Serialize;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Vsa.Measurement;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.GpsaEngine.ObjectModel;
using Agilent.SA.Physics;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.VSA;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this class in the forms
    /// designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class AmpvsTimeControl : ResultControl
    {
        /// <summary>
        /// Fixed length of the peak lists: GenPeakList, SortPeakList and PrunePeakList index XList
        /// and YList from 0 to 9, so both parameter arrays must hold at least ten entries.
        /// </summary>
        private const int TotalPeakNum = 10;
        /// <summary>
        /// InitializeComponent creates m_AmpVsTimeGraph, so it must run before any line that
        /// touches the graph; the designer values it sets are then partly overridden here. The
        /// display must be non-null, because InitializeParameters registers through its
        /// EventConnectionManager.
        /// </summary>
        public AmpvsTimeControl(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Every parameter this control reads or writes is fetched from this dictionary by
            // string key through SafeGet, usually fresh on each use rather than cached.
            m_data = m_ParentMeas.DataDictionary;

            // Initialize the graph
            m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            m_AmpVsTimeGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_AmpVsTimeGraph.XAxisTitle.Width = 120;
            m_AmpVsTimeGraph.YMin = -100;
            m_AmpVsTimeGraph.YRange = 100;
            // The designer sets 18 traces, but only trace 0 is ever filled and switched on, so the
            // count is cut to one.
            m_AmpVsTimeGraph.NumOfTraces = 1;
            m_AmpVsTimeGraph.YRef = new YDisplay("Y Ref",0,20,0,30);
            m_AmpVsTimeGraph.Title = "Amptd";
            // Gives each Y-division side annotation the standard two-decimal fixed-point format;
            // it assumes YSideAnnotation holds at least YDivision entries.
            for(int i = 0; i < m_AmpVsTimeGraph.Graticule.YDivision;i++)
            {
                m_AmpVsTimeGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }
            // Starts as a zero-length buffer; OnTraceUpdated replaces it once a trace of the
            // expected length arrives, and until then DrawResults skips the peak table because of
            // its length check.
            m_traceVec = new SpannedArray<float>(0);

            // The handlers are built once and kept in fields so that ControlActivate,
            // ControlInactivate, ScaleX, ScaleY and the scale handlers can add and remove the same
            // delegates.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_ScaleTypeValueChanged = new EventHandler(XScaleType_Changed);

            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);


            // PeakListX and PeakListY are the shared result arrays: the peak helpers write into
            // them and UpdatePeakTableView copies them onto the graph.
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            // DisplayLineValue serves three roles: it places the display line, it sets the floor
            // of the Y autoscale range in ScaleY, and it is a pruning level for the peak table.
            m_PeakLimit = m_data.SafeGet<IDoubleParameter>("DisplayLineValue");
            m_PeakLimitState = m_data.SafeGet<IBooleanParameter>("DisplayLineState");

            // Holds the candidate peak indices produced by BuildPeakList; GenPeakList reads its
            // Peaks and PeakLength afterwards.
            m_paramPeakSearch = new ParamPeakSearch();


            InitializeParameters();

            // Removed again in Dispose; the handler keeps the peak table's domain flag in line
            // with the X scale type after a preset.
            m_data.Presetted += new EventHandler(m_data_Presetted);

            // Makes the amplitude graph the default graph of this result control.
            this.DefaultGraph = m_AmpVsTimeGraph;
        }

        /// <summary>
        /// The graticule handler is registered through the parent's EventConnectionManager, not in
        /// ControlActivate, so it stays attached across activation and deactivation.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        public PeakTableDisplay AmpVsTimeGraph
        {
            get
            {
                return m_AmpVsTimeGraph;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private EVMDigitalVideoViewContainer m_ParentDisplay;
        /// <summary>
        /// Working copy of the latest trace. ReleaseResources and ControlInactivate null it.
        /// SortPeakList overwrites samples near each peak with NaN, and only OnTraceUpdated refills
        /// it, when it finds a list of the matching length.
        /// </summary>
        private SpannedArray<float> m_traceVec;
        /// <summary>
        /// Point count taken from the integer value of the FFT Size enum in DrawResults;
        /// OnTraceUpdated accepts only trace lists of exactly this length.
        /// </summary>
        private int m_traceLength;
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_ScaleTypeValueChanged;
        private PeakTableDisplay m_AmpVsTimeGraph;
        /// <summary>
        /// Guards the scale and display-line subscriptions: ControlActivate subscribes only while
        /// it is 0 and sets it to 1, and ControlInactivate unsubscribes only while it is non-zero
        /// and lowers it back. The DirtyMarker subscription is outside this guard.
        /// </summary>
        private int m_eventCount = 0;

        private EventHandler m_dirtyMarkerHandler;
        
        private IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// Per-trace draw settings, two entries each, handed to CDraw on every DrawResults call.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[]{GraphDrawType.LINE, GraphDrawType.LINE};
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[]{SymbolDrawType.CIRCLE, SymbolDrawType.DIAMOND};
        private float[] m_LineWidth = new float[]{1f,1f};

        private PeakSortEnumParam m_peakSort;
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;
        private IDoubleParameter m_PeakLimit;
        private IBooleanParameter m_PeakLimitState;
        
        private ParamPeakSearch m_paramPeakSearch;
        /// <summary>
        /// Designer layout for the graph and the control. The constructor later overrides several
        /// values, such as NumOfTraces and Title. The last two SetChildIndex calls leave the graph
        /// in front of the border.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsTimeGraph = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay();
            this.SuspendLayout();
            // 
            // Border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsTimeGraph
            // 
            this.m_AmpVsTimeGraph.AllowDrop = true;
            this.m_AmpVsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsTimeGraph.AnnotationOn = true;
            this.m_AmpVsTimeGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AmpVsTimeGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ENG;
            this.m_AmpVsTimeGraph.AnnXTitle = "";
            this.m_AmpVsTimeGraph.AnnXVisible = false;
            this.m_AmpVsTimeGraph.AnnXYIsForeColor = true;
            this.m_AmpVsTimeGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AmpVsTimeGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ENG;
            this.m_AmpVsTimeGraph.AnnYTitle = "";
            this.m_AmpVsTimeGraph.AnnYVisible = false;
            this.m_AmpVsTimeGraph.BackColor = System.Drawing.Color.Black;
            this.m_AmpVsTimeGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.RAISED;
            this.m_AmpVsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsTimeGraph.DataCount = 18;
            this.m_AmpVsTimeGraph.DataXUnit = "";
            this.m_AmpVsTimeGraph.DataYUnit = "";
            this.m_AmpVsTimeGraph.DebugMask = 0;
            this.m_AmpVsTimeGraph.DebugName = "";
            this.m_AmpVsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsTimeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsTimeGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_AmpVsTimeGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NORMAL;
            this.m_AmpVsTimeGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsTimeGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE;
            this.m_AmpVsTimeGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.HIDETRACE;
            this.m_AmpVsTimeGraph.DrawLineWidth = ((float)(0));
            this.m_AmpVsTimeGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NONE;
            this.m_AmpVsTimeGraph.DrawShapeSize = 180;
            this.m_AmpVsTimeGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NONE;
            this.m_AmpVsTimeGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AmpVsTimeGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_AmpVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_AmpVsTimeGraph.DrawSymStateSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE;
            this.m_AmpVsTimeGraph.GraticuleOn = true;
            this.m_AmpVsTimeGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AmpVsTimeGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AmpVsTimeGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsTimeGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.RAISED;
            this.m_AmpVsTimeGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AmpVsTimeGraph.GridLineWidth = 1F;
            this.m_AmpVsTimeGraph.GridText = new string[] {
        ""};
            this.m_AmpVsTimeGraph.GridVisible = true;
            this.m_AmpVsTimeGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_AmpVsTimeGraph.GridXMaxDecades = 10;
            this.m_AmpVsTimeGraph.GridXTicks = 10;
            this.m_AmpVsTimeGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_AmpVsTimeGraph.GridYTicks = 10;
            this.m_AmpVsTimeGraph.IsChanged = false;
            this.m_AmpVsTimeGraph.IsCustomerMarker = false;
            this.m_AmpVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsTimeGraph.IsRefreshOnChanged = true;
            this.m_AmpVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsTimeGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AmpVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsTimeGraph.MkrsCount = 0;
            this.m_AmpVsTimeGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.SOLIDROUND;
            this.m_AmpVsTimeGraph.MkrsIsCustom = true;
            this.m_AmpVsTimeGraph.MkrVisible = false;
            this.m_AmpVsTimeGraph.Name = "m_AmpVsTimeGraph";
            this.m_AmpVsTimeGraph.NumHDisplayLines = 2;
            this.m_AmpVsTimeGraph.NumOfTraces = 18;
            this.m_AmpVsTimeGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_AmpVsTimeGraph.SclXDataMax = 10000000;
            this.m_AmpVsTimeGraph.SclXDataMin = 1000000;
            this.m_AmpVsTimeGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.DATA;
            this.m_AmpVsTimeGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_AmpVsTimeGraph.SclYMax = 0;
            this.m_AmpVsTimeGraph.SclYMin = -120;
            this.m_AmpVsTimeGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AUTOSCALE;
            this.m_AmpVsTimeGraph.SelectedMarker = 1;
            this.m_AmpVsTimeGraph.SelectedTrace = 1;
            this.m_AmpVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsTimeGraph.TabIndex = 2;
            this.m_AmpVsTimeGraph.Title = "";
            this.m_AmpVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.DB;
            this.m_AmpVsTimeGraph.YUnitConversion = unitConversion1;
            // 
            // AmpvsTimeControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsTimeGraph);
            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_AmpVsTimeGraph, 0);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Detaches only the preset handler; the parameter subscriptions made in ControlActivate
        /// are removed by ControlInactivate, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_data != null)
                {
                    // A new delegate still removes the one added in the constructor, because C#
                    // delegates compare equal when they wrap the same method on the same target.
                    m_data.Presetted -= new System.EventHandler(this.m_data_Presetted);
                }
                // Code to dispose the managed resources of the class
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// After a preset, a TIME X scale type sets IsFreqDomain to false and any other value sets
        /// it to true. XScaleType_Changed applies the same rule. Unlike that handler, this one runs
        /// directly, without SafeBeginInvoke.
        /// </summary>
        private void m_data_Presetted(object sender, EventArgs e)
        {
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
            {
                m_ParentDisplay.PeakTableView.IsFreqDomain = false;
            }
            else
            {
                m_ParentDisplay.PeakTableView.IsFreqDomain = true;
            }
        }

        /// <summary>
        /// Dropping the buffer makes the next OnTraceUpdated allocate a new one; until then
        /// DrawResults skips NumValidPoints and the peak table.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = null;
            m_AmpVsTimeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// This method is called when the measurement is selected for display and 
        /// it will activate the event handlers for all controls of this display.
        /// </summary>
        public void ControlActivate()
        {
            // Attached on every activation and invoked once at once, so the dirty marker shows the
            // current parameter value without waiting for a change.
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Subscribes the scale and display-line handlers only on the first activation since
            // the last deactivation, so repeated activations do not stack duplicate handlers.
            if (m_eventCount == 0)
            {
                m_eventCount++;

                // The time-view X reference value and scale per division go to XScale_Changed. The
                // X reference position and X autoscale flag are shared by the time and distance
                // views, because ScaleX and AdjustXScale read these same two parameters in both
                // branches.
                IDoubleParameter xRefParameter = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                IDoubleParameter xScaleParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                IBooleanParameter xAutoScaleParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

                xRefParameter.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleParameter.AfterValueChanged += m_XScale_ChangedHandler;
                xRefPos.AfterValueChanged += m_XScale_ChangedHandler;
                xAutoScaleParameter.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // The distance-view reference and scale feed the same handler, which re-reads the
                // current scale type when its queued work runs.
                IDoubleParameter xRefValueErrVsDistanceParameter = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsDistance");
                IDoubleParameter xScaleDivErrVsDistanceParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance");

                xRefValueErrVsDistanceParameter.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivErrVsDistanceParameter.AfterValueChanged += m_XScale_ChangedHandler;

                // A change of scale type triggers a full DrawResults through XScaleType_Changed,
                // so the axis title, range, peak X units and peak table domain all switch
                // together.
                IEnumParameter xScaleType = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                xScaleType.AfterValueChanged += m_ScaleTypeValueChanged;


                // Y axis parameters for the log-amplitude view: reference and scale changes go to
                // YScale_Changed, and the autoscale flag goes to YAutoScale_Changed.
                IDoubleParameter yRefParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                IBooleanParameter yAutoScaleParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                yRefParameter.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleParameter.AfterValueChanged += m_YScale_ChangedHandler;
                yRefPos.AfterValueChanged += m_YScale_ChangedHandler;
                yAutoScaleParameter.AfterValueChanged += m_YAutoScale_ChangedHandler;

                // These new delegates are removed in ControlInactivate with fresh instances of the
                // same method, which works because delegate equality compares method and target.
                m_PeakLimit.AfterValueChanged += new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged += new EventHandler(DisplayLineStateChanged);
            }
        }

        /// <summary>
        /// This method is called when the measurement is de-selected and 
        /// it will inactivate the event handlers for all controls of this display.
        /// </summary>
        public void ControlInactivate()
        {
            // Releases the buffer as well as the handler, so the next activation starts from a
            // freshly allocated trace copy.
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged -= m_dirtyMarkerHandler;
            m_traceVec = null;
  
            // Mirrors ControlActivate key for key, so each handler added there is removed here
            // exactly once.
            if (m_eventCount != 0)
            {
                m_eventCount--;

                IDoubleParameter xRefParameter = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                IDoubleParameter xScaleParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                IBooleanParameter xAutoScaleParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

                xRefParameter.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleParameter.AfterValueChanged -= m_XScale_ChangedHandler;
                xRefPos.AfterValueChanged -= m_XScale_ChangedHandler;
                xAutoScaleParameter.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter xRefValueErrVsDistanceParameter = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsDistance");
                IDoubleParameter xScaleDivErrVsDistanceParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance");

                xRefValueErrVsDistanceParameter.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivErrVsDistanceParameter.AfterValueChanged -= m_XScale_ChangedHandler;

                IEnumParameter xScaleType = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                xScaleType.AfterValueChanged -= m_ScaleTypeValueChanged;

                IDoubleParameter yRefParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                IBooleanParameter yAutoScaleParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                yRefParameter.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleParameter.AfterValueChanged -= m_YScale_ChangedHandler;
                yRefPos.AfterValueChanged -= m_YScale_ChangedHandler;
                yAutoScaleParameter.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                m_PeakLimit.AfterValueChanged -= new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged -= new EventHandler(DisplayLineStateChanged);
            }
        }


        /// <summary>
        /// Refreshes the whole view from the data dictionary. The order matters: the trace length
        /// must be read before OnTraceUpdated, which accepts only a list of that length; and the
        /// buffer must be filled before ScaleY, which returns early without a buffer, and before
        /// the peak table.
        /// </summary>
        public void DrawResults()			
        {

            // The FFT Size enum's underlying value is used directly as the number of trace points.
            this.m_traceLength = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;

            // Update X-Axis Title
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
            {
                m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            }
            else
            {
                m_AmpVsTimeGraph.XAxisTitle.Text = "Distance";
            }
            // Update traces
            OnTraceUpdated();

            // Segment count follows the trace length on every draw, so a change of FFT size
            // resizes the drawn segment.
            this.m_AmpVsTimeGraph.CData[0].SegCount = m_traceLength;
    
            this.m_AmpVsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);
            this.m_AmpVsTimeGraph.CDraw.ShapeSize = 30;
            this.m_AmpVsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            this.m_AmpVsTimeGraph.CDraw.LineWidth = m_LineWidth;
            this.m_AmpVsTimeGraph.CScale.IsAvgCalc = true;
            this.m_AmpVsTimeGraph.CDraw.AvgColor = m_AmpVsTimeGraph.Themes.NormalAnnotColor;
            this.m_AmpVsTimeGraph.CDraw.AvgLineWidth = 1.5f;
            this.m_AmpVsTimeGraph.CData.PointsPerSymbol = 1;
            this.m_AmpVsTimeGraph.CData.XPointsPerSymbol = 1;
            
            // NumValidPoints is set only when a buffer exists, whether it was just refilled or
            // kept from an earlier draw.
            if (m_traceVec != null)
                m_AmpVsTimeGraph.Traces[0].NumValidPoints = m_traceLength;
            
            this.m_AmpVsTimeGraph.Traces[0].On = true;

            // Both axes are rescaled on every draw; in autoscale ScaleX derives its range from FFT
            // size and bandwidth alone, while ScaleY needs a non-null buffer.
            ScaleX();
            ScaleY();

            // Builds the peak table only from a non-empty buffer with the table switched on. With
            // excursion off, SortPeakList writes NaN into the buffer, which then stays altered
            // until OnTraceUpdated refills it.
            if (this.m_traceVec != null && m_traceVec.Length!= 0 && m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value)
            {
                UpdatePeakTableView();
            }

            // Both the bar and the bar graph's overall visibility follow the "Bar Graph On"
            // parameter.
            m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowMarginPercent = 1;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarVisible =
            m_data.SafeGet<IBooleanParameter>("Bar Graph On").Value;
            m_AmpVsTimeGraph.DrawBarGraphEVM.Visible = m_data.SafeGet<IBooleanParameter>("Bar Graph On").Value;
            m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowVisible = false; // we need to disable ArrowVisible here as we want to keep the barVisibility from above as is
            RadioBW bandWidth = (RadioBW)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            // Bar width grows with trace length over 2048 and shrinks with the integer values of
            // the Radio BW and Guard Interval enums. For example, 4096 points with values of
            // 8000000 and 4 give 0.000224*2*1/4 = 0.000112. Because the arithmetic is in double, a
            // zero enum value yields infinity rather than an exception.
            double dispBW = (0.000224 * this.m_traceLength / 2048) * (8000000.0 / (int)bandWidth) / (int)m_data.SafeGet<IEnumParameter>("Guard Interval").Value;
            // The bar starts half a width right of zero, and each FFT start step moves it left by
            // one eighth of its width. For example, FourEighth gives x = dispBW/2 - 4*dispBW/8 =
            // 0, Zero leaves dispBW/2, and EightEighth gives -dispBW/2. The labels split GI into a
            // -k/8 left and a +(8-k)/8 right part. A value not listed in the switch keeps dispBW/2
            // with empty labels.
            double x = dispBW / 2;
            string leftText = string.Empty;
            string rightText = string.Empty;
            switch ((FFTStartPosEnum)m_data.SafeGet<IEnumParameter>("FFTStartPos").Value)
            {
                case FFTStartPosEnum.Zero: { x -= 0 * dispBW; leftText = "0"; rightText = "GI"; break; }
                case FFTStartPosEnum.OneEighth: { x -= 1 * dispBW / 8; leftText = "-1/8 GI"; rightText = "+7/8 GI"; break; }
                case FFTStartPosEnum.TwoEighth: { x -= 2 * dispBW / 8; leftText = "-2/8 GI"; rightText = "+6/8 GI"; break; }
                case FFTStartPosEnum.ThreeEighth: { x -= 3 * dispBW / 8; leftText = "-3/8 GI"; rightText = "+5/8 GI"; break; }
                case FFTStartPosEnum.FourEighth: { x -= 4 * dispBW / 8; leftText = "-4/8 GI"; rightText = "+4/8 GI"; break; }
                case FFTStartPosEnum.FiveEighth: { x -= 5 * dispBW / 8; leftText = "-5/8 GI"; rightText = "+3/8 GI"; break; }
                case FFTStartPosEnum.SixEighth: { x -= 6 * dispBW / 8; leftText = "-6/8 GI"; rightText = "+2/8 GI"; break; }
                case FFTStartPosEnum.SevenEighth: { x -= 7 * dispBW / 8; leftText = "-7/8 GI"; rightText = "+1/8 GI"; break; }
                case FFTStartPosEnum.EightEighth: { x -= 8 * dispBW / 8; leftText = "-GI"; rightText = "0";break; }
            }
            m_AmpVsTimeGraph.DrawBarGraphEVM.X = x;
            m_AmpVsTimeGraph.DrawBarGraphEVM.DispBW = dispBW;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarLeftText = leftText;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarRightText = rightText;
        
            // Display line state and value are pushed here on each draw; DisplayLineStateChanged
            // and DisplayLineValueChanged keep them current between draws.
            m_AmpVsTimeGraph.DisplayLine.Visible = (bool)m_PeakLimitState.Value;
            m_AmpVsTimeGraph.DisplayLine.Value = (double)m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = m_PeakLimit.FormattedValue;



            // The excursion band is shown only while the threshold line is visible.
            // PkThresholdChanged is called directly with null arguments to push the current
            // threshold and excursion values onto the graph.
            m_AmpVsTimeGraph.PkThreshLine.Visible = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState").Value;
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
            {
                m_AmpVsTimeGraph.PeakExcDisplay.Visible = false;
            }
            else
            {
                m_AmpVsTimeGraph.PeakExcDisplay.Visible = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
                PkThresholdChanged(this, null);
            }

            // Set after the annotation objects change, so they are redrawn together.
            m_AmpVsTimeGraph.RefreshAnnotation = true;

            //Update MER and CellID
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value ||
                !m_data.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value)
            {
                m_AmpVsTimeGraph.CellIdentifierLabel.Visible = false;
                m_AmpVsTimeGraph.CellIDHex.Visible = false;
                m_AmpVsTimeGraph.CellIDDec.Visible = false;
                m_AmpVsTimeGraph.CellIDSlash.Visible = false;
            }
            else
            {
                m_AmpVsTimeGraph.CellIdentifierLabel.Visible = true;
                m_AmpVsTimeGraph.CellIDHex.Visible = true;
                m_AmpVsTimeGraph.CellIDDec.Visible = true;
                m_AmpVsTimeGraph.CellIDSlash.Visible = true;
            }

            // Cell ID text is filled when either the TPS auto detector or the auto-tune flag is
            // on. The labels themselves may still be hidden by the check above. A TPSCellID of -1
            // shows "---".
            if (m_data.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value ||
                m_data.SafeGet<IBooleanParameter>("AutoTuneFlag").Value)
            {
                if (m_data.SafeGet<IIntParameter>("TPSCellID").Value != -1)
                {
                    int cellID = m_data.SafeGet<IIntParameter>("TPSCellID").Value;
                    // The same ID is shown twice, as hexadecimal from HexDecimalUtility and as the
                    // parameter's own formatted decimal text.
                    m_AmpVsTimeGraph.CellIDHex.Text = (HexDecimalUtility.DecimalToHex(cellID, true));
                    m_AmpVsTimeGraph.CellIDDec.Text = (Utilities.GetFormattedValue(m_data, "TPSCellID"));
                }
                else
                {
                    m_AmpVsTimeGraph.CellIDHex.Text = "---";
                    m_AmpVsTimeGraph.CellIDDec.Text = "---";
                }
            }
            else
            {
                m_AmpVsTimeGraph.CellIDHex.Text = "---";
                m_AmpVsTimeGraph.CellIDDec.Text = "---";
            }


            // MER labels, unlike the cell ID labels, depend only on screen annotation and system
            // annotations.
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_AmpVsTimeGraph.MerLabel.Visible = false;
                m_AmpVsTimeGraph.MerValue.Visible = false;
                m_AmpVsTimeGraph.MerUnit.Visible = false;
            }
            else
            {
                m_AmpVsTimeGraph.MerLabel.Visible = true;
                m_AmpVsTimeGraph.MerValue.Visible = true;
                m_AmpVsTimeGraph.MerUnit.Visible = true;
            }



            // When SafeGet yields null for MERvsData, the value shows "---" instead of formatted
            // text.
            IDoubleParameter merVsData = m_data.SafeGet<IDoubleParameter>("MERvsData");
            if (merVsData != null)
            {
                m_AmpVsTimeGraph.MerValue.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MERvsData"));
            }
            else
            {
                m_AmpVsTimeGraph.MerValue.Text = "---";

            }


        }

        /// <summary>
        /// Copies the "AmpvsTime" list into the buffer and hands it to trace 0. A missing list, or
        /// one whose length differs from m_traceLength, leaves both the buffer and the graph trace
        /// unchanged. The buffer is reused when its length already matches and reallocated
        /// otherwise.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> ampvstimeListParm = null;

            if(m_data.Contains("AmpvsTime"))
                 ampvstimeListParm = m_data.SafeGet<SAListParameter<float>>("AmpvsTime");

            if (ampvstimeListParm != null && ampvstimeListParm.Value.Length == this.m_traceLength)
            {
                RadioBW bandWidth = (RadioBW)m_data.SafeGet<IEnumParameter>("Radio BW").Value;

                if (this.m_traceVec == null || this.m_traceVec.Length != this.m_traceLength)
                {
                    this.m_traceVec = new SpannedArray<float>(this.m_traceLength);
                }

                for (int i = 0; i < this.m_traceLength; i++)
                {
                    this.m_traceVec[i] = (float)ampvstimeListParm.Value[i];
                }

                // Points are spaced by 0.875 over the Radio BW enum's integer value and centred on
                // zero. For 2048 points, the first sits at -1024*deltaX and the last at
                // 1023*deltaX, the same span ScaleX sets when X autoscale is on.
                double deltaX = 0.875 / (int)bandWidth;
                double xStart = -(deltaX * this.m_traceLength) / 2;
                m_AmpVsTimeGraph.Traces[0].Update(xStart, deltaX, m_traceVec, m_traceLength, m_traceLength);
            }
        }

        /// <summary>
        /// Runs directly in the raising context, without SafeBeginInvoke, and forces an annotation
        /// refresh even when the line becomes hidden, so it disappears.
        /// </summary>
        private void DisplayLineStateChanged(object sender, EventArgs e)
        {
            m_AmpVsTimeGraph.DisplayLine.Visible = (bool)m_PeakLimitState.Value;
            m_AmpVsTimeGraph.RefreshAnnotation = true;
        }
        /// <summary>
        /// Value and label are always updated, but a redraw is requested only when the line is
        /// visible, since a hidden line needs none.
        /// </summary>
        private void DisplayLineValueChanged(object sender, EventArgs e)
        {
            m_AmpVsTimeGraph.DisplayLine.Value = (double)m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = m_PeakLimit.FormattedValue;
            
            if (m_AmpVsTimeGraph.DisplayLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }
        
        /// <summary>
        /// Not subscribed to any parameter in this class; DrawResults calls it. A hidden threshold
        /// line makes it return before anything is written. It then updates the excursion band,
        /// which depends on the threshold value.
        /// </summary>
        private void PkThresholdChanged(object sender, EventArgs e)
        {
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
                return;

            m_AmpVsTimeGraph.PkThreshLine.Value = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PkThreshLine.Label.FormatedString = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").FormattedValue;
            PkExcursionChanged(sender, e);

            if (m_AmpVsTimeGraph.PkThreshLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }
        /// <summary>
        /// The band runs from the threshold up to threshold plus excursion; for example, a
        /// threshold of -60 and an excursion of 6 give a bottom of -60 and a top of -54. If the
        /// PeakExcursion parameter is null, the band is left as it was.
        /// </summary>
        private void PkExcursionChanged(object sender, EventArgs e)
        {
            if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null)
                return;

            m_AmpVsTimeGraph.PeakExcDisplay.TopY = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value + m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
            m_AmpVsTimeGraph.PeakExcDisplay.BottomwY = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PeakExcDisplay.Label.FormatedString = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").FormattedValue;

            if (m_AmpVsTimeGraph.PeakExcDisplay.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// The work is queued through SafeBeginInvoke. When it runs, it reads the scale type
        /// current at that moment, sets the peak table domain by the same rule as m_data_Presetted,
        /// then redraws everything.
        /// </summary>
        public void XScaleType_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(XScaleTypeAdjust));

            void XScaleTypeAdjust()
            {
                if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
                {
                    m_ParentDisplay.PeakTableView.IsFreqDomain = false;
                }
                else
                {
                    m_ParentDisplay.PeakTableView.IsFreqDomain = true;
                }

                DrawResults();
            }
        }

        /// <summary>
        /// A manual X change whose sender's string form contains "s" or "m" turns X autoscale off.
        /// Its handler is detached around the write so the write does not queue ScaleX. The new
        /// manual range is then applied by AdjustXScale on the queued call. ScaleX detaches this
        /// handler while it writes reference and scale, so autoscale updates do not land here.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter xAutoScaleParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

            if (sender.ToString().Contains("s") || sender.ToString().Contains("m"))
            {
                if (xAutoScaleParam.Value)
                {
                    xAutoScaleParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    xAutoScaleParam.Value = false;
                    xAutoScaleParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustXScale));
        }

        /// <summary>
        /// ScaleX either computes the autoscaled range or, with autoscale now off, falls back to
        /// AdjustXScale.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleX));
        }

        /// <summary>
        /// Same pattern as XScale_Changed for Y. Only a sender whose string form contains "dB"
        /// clears Y autoscale, again without firing YAutoScale_Changed.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter yAutoScaleParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            if (sender.ToString().Contains("dB"))
            {
                if (yAutoScaleParam.Value)
                {
                    yAutoScaleParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    yAutoScaleParam.Value = false;
                    yAutoScaleParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustYScale));
        }

        /// <summary>
        /// ScaleY decides between autoscale and the manual range from the current flag value.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleY));
        }

        /// <summary>
        /// With autoscale on, the range depends only on FFT size and bandwidth, not on trace
        /// values. For 2048 points with spacing d: xStart = -1024d, xEnd = 1023d, and the scale per
        /// division is 204.7d. A reference position value of 5 puts the reference at xStart + 1024d
        /// = 0; any other value p gives xStart + 204.7d*p, so p = 0 gives -1024d. With autoscale
        /// off, AdjustXScale is used instead.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xAutoScaleParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
            if (xAutoScaleParam.Value)
            {
                int fft_length = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
                RadioBW bandWidth = (RadioBW)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                IDoubleParameter scaleParameter, refParamter;
                IEnumParameter refPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");

                if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
                {
                    #region Linear Units (sec)

                    // fft_length / 2 is integer division, so an odd FFT size would drop the half
                    // point before the product with deltaX.
                    double deltaX = 0.875 / (int)bandWidth;

                    double xStart = -(fft_length / 2) * deltaX;
                    double xEnd = ((fft_length / 2) - 1) * deltaX;
                    m_AmpVsTimeGraph.SetUpXRange(xStart, xEnd);
                    double lVal = xStart, rVal = xEnd;
                    string lUnit = "s", rUnit = "s";
                    GetValue_Unit(ref lVal, ref lUnit);
                    GetValue_Unit(ref rVal, ref rUnit);
                    m_AmpVsTimeGraph.XLeftText.Value = lVal;
                    m_AmpVsTimeGraph.XRightText.Value = rVal;
                    m_AmpVsTimeGraph.XLeftText.Unit = lUnit;
                    m_AmpVsTimeGraph.XRightText.Unit = rUnit;
                    
                    
                    refParamter = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                    scaleParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                    int xRefPosInt = (int)refPos.Value;

                    // The handlers are detached while the parameters are written; otherwise
                    // XScale_Changed would fire, could clear autoscale and would queue a redundant
                    // AdjustXScale.
                    refParamter.AfterValueChanged -= m_XScale_ChangedHandler;
                    scaleParameter.AfterValueChanged -= m_XScale_ChangedHandler;

                    scaleParameter.Value = ((xEnd - xStart) / 10);
                    if (xRefPosInt == 5)
                    {
                        refParamter.Value = xStart + (fft_length / 2) * deltaX;
                    }
                    else
                    {
                        refParamter.Value = xStart + scaleParameter.Value * xRefPosInt;
                    }
                    refParamter.AfterValueChanged += m_XScale_ChangedHandler;
                    scaleParameter.AfterValueChanged += m_XScale_ChangedHandler;

                    #endregion
                }
                else
                {

                    #region Linear Units (metre)
                    // The graph range stays in time units as in the time branch. Only the edge
                    // labels and the distance parameters are converted to metres with
                    // Constants.speedOfLight.
                    double deltaX = 0.875 / (int)bandWidth;

                    double xStart = -(fft_length / 2) * deltaX;
                    double xEnd = ((fft_length / 2) - 1) * deltaX;
                    m_AmpVsTimeGraph.SetUpXRange(xStart, xEnd);
                    double lVal = xStart * Constants.speedOfLight, rVal = xEnd * Constants.speedOfLight;
                    string lUnit = "m", rUnit = "m";
                    GetDistanceValue_Unit(ref lVal, ref lUnit);
                    GetDistanceValue_Unit(ref rVal, ref rUnit);
                    m_AmpVsTimeGraph.XLeftText.Value = lVal;
                    m_AmpVsTimeGraph.XRightText.Value = rVal;
                    m_AmpVsTimeGraph.XLeftText.Unit = lUnit;
                    m_AmpVsTimeGraph.XRightText.Unit = rUnit;


                    refParamter = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsDistance");
                    scaleParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance");
                    int xRefPosInt = (int)refPos.Value;

                    refParamter.AfterValueChanged -= m_XScale_ChangedHandler;
                    scaleParameter.AfterValueChanged -= m_XScale_ChangedHandler;

                    scaleParameter.Value = ((xEnd - xStart) * Constants.speedOfLight / 10);
                    if (xRefPosInt == 5)
                    {
                        refParamter.Value = xStart * Constants.speedOfLight + (fft_length / 2) * deltaX * Constants.speedOfLight;
                    }
                    else
                    {
                        refParamter.Value = xStart * Constants.speedOfLight + scaleParameter.Value * xRefPosInt;
                    }
                    refParamter.AfterValueChanged += m_XScale_ChangedHandler;
                    scaleParameter.AfterValueChanged += m_XScale_ChangedHandler;
                    #endregion
                }



                // Both annotation and bitmap layers are refreshed, so the new edge labels and
                // range appear together.
                m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.ANNOT);
                m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.BITMAP);
            }
            else
            {
                AdjustXScale();
            }
        }       
        /// <summary>
        /// With autoscale on, the Y range is fixed from the display-line value rather than measured
        /// from the trace. For example, a DisplayLineValue of -40 gives min -50 and max 5. The
        /// scale per division is then 5.5 and the reference is 5 - 5.5*position, so position 0 puts
        /// it at 5. A null buffer returns after only the coordinate type is set.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yAutoScaleParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.LINEAR;
            if (yAutoScaleParam.Value)
            {
                IDoubleParameter yRefParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter refPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                if (m_traceVec == null) return;

                int refPosInt = (int)refPos.Value;

                double maxVal = 5, minVal=(double)m_PeakLimit.Value-10;
                // Detached for the same reason as in ScaleX: writing these parameters would
                // otherwise trigger YScale_Changed and its autoscale reset.
                yRefParameter.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleParameter.AfterValueChanged -= m_YScale_ChangedHandler;

                yScaleParameter.Value = ((maxVal - minVal) / 10);
                yRefParameter.Value = maxVal - yScaleParameter.Value * refPosInt;

                yRefParameter.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleParameter.AfterValueChanged += m_YScale_ChangedHandler;

                m_AmpVsTimeGraph.SetUpYRange(minVal, maxVal);
                UpdateYrefAnnot();
                m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.ANNOT);
                m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.BITMAP);
            }
            else
            {
                m_AmpVsTimeGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AUTOSCALE;
                AdjustYScale();
            }
        }
        /// <summary>
        /// Builds the manual X range from reference value, scale per division and reference
        /// position: LEFT gives [ref, ref+10div], CENTER gives [ref-5div, ref+5div] and RIGHT gives
        /// [ref-10div, ref]. Any other position value falls back to a fixed -420 to 420. The time
        /// branch uses the range as is, and the distance branch converts it to graph time units.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter XRefValueparam;
            IDoubleParameter XScaleDivparam;
            double minVal, maxVal;
            IEnumParameter refPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
            {
                XRefValueparam = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                XScaleDivparam = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                
                switch ((XRefPosition)refPos.Value)
                {
                    case XRefPosition.LEFT:
                        {
                            minVal = XRefValueparam.Value;
                            maxVal = minVal + 10 * XScaleDivparam.Value;
                            break;
                        }
                    case XRefPosition.CENTER:
                        {
                            minVal = XRefValueparam.Value - 5 * XScaleDivparam.Value;
                            maxVal = minVal + 10 * XScaleDivparam.Value;
                            break;
                        }
                    case XRefPosition.RIGHT:
                        {
                            minVal = XRefValueparam.Value - 10 * XScaleDivparam.Value;
                            maxVal = XRefValueparam.Value;
                            break;
                        }
                    default:
                        {
                            minVal = -420;
                            maxVal = 420;
                            break;
                        }
                }
                m_AmpVsTimeGraph.SetUpXRange(minVal, maxVal);
                double lVal = minVal, rVal = maxVal;
                string lUnit = "s", rUnit = "s";
                GetValue_Unit(ref lVal, ref lUnit);
                GetValue_Unit(ref rVal, ref rUnit);
                m_AmpVsTimeGraph.XLeftText.Value = lVal;
                m_AmpVsTimeGraph.XRightText.Value = rVal;
                m_AmpVsTimeGraph.XLeftText.Unit = lUnit;
                m_AmpVsTimeGraph.XRightText.Unit = rUnit;
            }
            else
            {
                XRefValueparam = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsDistance");
                XScaleDivparam = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance");
                switch ((XRefPosition)refPos.Value)
                {
                    case XRefPosition.LEFT:
                        {
                            minVal = XRefValueparam.Value;
                            maxVal = minVal + 10 * XScaleDivparam.Value;
                            break;
                        }
                    case XRefPosition.CENTER:
                        {
                            minVal = XRefValueparam.Value - 5 * XScaleDivparam.Value;
                            maxVal = minVal + 10 * XScaleDivparam.Value;
                            break;
                        }
                    case XRefPosition.RIGHT:
                        {
                            minVal = XRefValueparam.Value - 10 * XScaleDivparam.Value;
                            maxVal = XRefValueparam.Value;
                            break;
                        }
                    default:
                        {
                            minVal = -420;
                            maxVal = 420;
                            break;
                        }
                }


                // Distance parameters are in metres, but the trace X axis is in time units, so the
                // range is divided by Constants.speedOfLight. For example, CENTER with a reference
                // of 0 and 100 m per division gives ±500 m labels over a graph range of ±500/c.
                m_AmpVsTimeGraph.SetUpXRange(minVal/Constants.speedOfLight, maxVal/Constants.speedOfLight);
                double lVal = minVal, rVal = maxVal;
                string lUnit = "m", rUnit = "m";
                GetDistanceValue_Unit(ref lVal, ref lUnit);
                GetDistanceValue_Unit(ref rVal, ref rUnit);
                m_AmpVsTimeGraph.XLeftText.Value = lVal;
                m_AmpVsTimeGraph.XRightText.Value = rVal;
                m_AmpVsTimeGraph.XLeftText.Unit = lUnit;
                m_AmpVsTimeGraph.XRightText.Unit = rUnit;
            }

            m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.ANNOT);
            m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.BITMAP);

        }
        /// <summary>
        /// Leaves the range arithmetic to GraphScale.AdjustYScale, then updates the reference
        /// annotation and refreshes both layers, as ScaleY does on its autoscale path.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yRefParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            IDoubleParameter yScaleParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
            IEnumParameter refPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");

            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.LINEAR;
            GraphScale.AdjustYScale(m_AmpVsTimeGraph, yRefParameter.Value, yScaleParameter.Value, (YRefPosition)refPos.Value);
            UpdateYrefAnnot();
            m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.ANNOT);
            m_AmpVsTimeGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.BITMAP);
        }
        /// <summary>
        /// The reference annotation always shows the log-amplitude reference parameter with a
        /// LOGMAG unit, whichever path set the scale.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRefParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            m_AmpVsTimeGraph.YRef.UnitType = YUnitType.LOGMAG;
            m_AmpVsTimeGraph.YRef.Value = yRefParameter.Value;
        }
        /// <summary>
        /// The queued local function reads the parameter when it runs, not when the event fired, so
        /// it always applies the latest value. Invalidate(false) repaints only this graph, not its
        /// children.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateDirtyMarker));

            void UpdateDirtyMarker()
            {
                IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsTimeGraph.DirtyMarker.Visible = dirtyMarkerParam.Value;
                m_AmpVsTimeGraph.Invalidate(false);
            }
        }
        
        /// <summary>
        /// The graticule follows the "Evm Graticule On" parameter, read at the time the queued call
        /// runs.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(DrawGraticule));

            void DrawGraticule()
            {
                m_AmpVsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
            }
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name.
        /// </summary>
        private new delegate void AdjustScale();

        /// <summary>
        /// Rescales a value in seconds to ns, us or ms by its magnitude. The sign is kept, since
        /// only the test uses Math.Abs. For example, 3.5e-7 becomes 350 ns, 2e-4 becomes 200 us and
        /// 0.02 becomes 20 ms. Because the first bound is slightly above 1e-6, exactly 1e-6 shows
        /// as 1000 ns. Values of magnitude 1 or more, NaN and infinities leave both arguments
        /// unchanged.
        /// </summary>
        private void GetValue_Unit(ref double val, ref string u)
        {
            //Check whether a value is in sec. 
            //if a value is less than 1e-6, then unit to be ns.
            //if a value in between 1e-6 and 1e-3, then unit to be us.
            //if a value in between 1e-3 and 1, then unit to be ms.
            if (Math.Abs(val) < 1.0000000000000002e-6)
            {
                val = val * 1e9;
                u = "ns";
                return;
            }
            if (Math.Abs(val) < 1e-3)
            {
                val = val * 1e6;
                u = "us";
                return;
            }
            if (Math.Abs(val) < 1.0)
            {
                val = val * 1e3;
                u = "ms";
                return;
            }
        }
        /// <summary>
        /// For example, 1500 becomes 1.5 km and -250 stays -250 m. The second test catches every
        /// remaining finite value, while NaN fails both comparisons and leaves value and unit
        /// unchanged.
        /// </summary>
        private void GetDistanceValue_Unit(ref double val, ref string u)
        {
            //Check whether a value is in metre. 
            //if a value is more than or equal 1000, then unit to be km.
            //if a value is less than 1000, then unit to be  m.
            if (Math.Abs(val) >= 1000)
            {
                val = val / 1000;
                u = "km";
                return;
            }
            if (Math.Abs(val) < 1000)
            {
                val = val * 1;
                u = "m";
                return;
            }
        }
        /// <summary>
        /// Two search paths fill the shared peak lists. With excursion on, BuildPeakList finds
        /// candidates and GenPeakList ranks them. With excursion off, SortPeakList ranks the trace
        /// directly and the threshold prunes the result. Either way, display-line pruning and the
        /// optional |X| sort follow, and the lists are then copied to the graph.
        /// </summary>
        private void UpdatePeakTableView()
        {
            bool PeakExcurOn = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
            bool PeakThreshOn = m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value;
            bool PeakLimitlineOn = m_data.SafeGet<IBooleanParameter>("DisplayLineState").Value;

            double peakExcurVal, peakThreshVal;


            if (PeakExcurOn == true)
            {
                //Peak excursion on
                peakExcurVal = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;

                if (PeakThreshOn == true)
                {
                    //Peak Threshold on
                    peakThreshVal = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
                }
                else
                {
                    // With threshold off, the lowest double is passed, so no trace value lies
                    // below it.
                    peakThreshVal = System.Double.MinValue;
                }

                m_paramPeakSearch.BuildPeakList(m_traceVec, peakExcurVal, peakThreshVal);
                this.GenPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);
            }
            else
            {
                //Peak excursion off

                this.SortPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);

                if (PeakThreshOn == true)
                {
                    //Peak Threshold on
                    this.PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value);
                }
            }

            // Applied after either path, so a peak must clear both the threshold and the display
            // line to stay in the table.
            if (PeakLimitlineOn == true)
            {
                //If on, prune peaks below limit line
                this.PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue").Value);
            }


            // Sorting happens after pruning. NaN entries never compare greater, so they keep the
            // positions pruning left them in.
            if (m_peakSort.Value.Equals(PkSortType.ABS_X))
            {
                SortListByAbsX(ref m_peakListX, ref m_peakListY);
            }

            int numPeaks = 0;
            // Copying stops at the first NaN X, so any valid entries after it are not shown;
            // numPeaks equals the count copied so far. PeakAnnot.Peaks must hold at least as many
            // entries as the list size.
            for (int i = 0; i < m_peakListX.Size; i++)
            {
                if (!double.IsNaN(m_peakListX[i].Value))
                {
                    if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
                    {
                        m_AmpVsTimeGraph.PeakAnnot.Peaks[i].X = m_peakListX[i].Value;
                    }
                    else
                    {
                        // Distance-view lists hold metres, but the graph X axis is in time units,
                        // so peak X is divided back by Constants.speedOfLight.
                        m_AmpVsTimeGraph.PeakAnnot.Peaks[i].X = m_peakListX[i].Value / Constants.speedOfLight;
                    }
                    m_AmpVsTimeGraph.PeakAnnot.Peaks[i].Y = m_peakListY[i].Value;
                    numPeaks++;
                }
                else
                {
                    numPeaks = i;
                    break;
                }
            }

            m_AmpVsTimeGraph.PeakAnnot.NumPeaks = numPeaks;
            m_AmpVsTimeGraph.PeakAnnot.State = m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value;
        }


        /// <summary>
        /// Upon entry,  this list is filled with the pruned peaks to fill it.
        /// </summary>
        public void GenPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {


            // Ranks candidates from BuildPeakList by descending amplitude. Each pass j takes the
            // largest non-NaN candidate strictly below the value picked in the pass before. For
            // example, candidates -20, -35, -20 and -50 give -20 (the first index, since an equal
            // value is not greater), then -35, then -50. A pass that finds nothing keeps
            // YList[j]'s previous content and index 0.
            RadioBW bandWidth = (RadioBW)m_data.SafeGet<IEnumParameter>("Radio BW").Value;

            double deltaX = 0.875 / (int)bandWidth;
            // Same axis as OnTraceUpdated, so index i maps to the X position where the graph drew
            // that sample.
            double xStart = -deltaX * srcTrace.Length / 2;

            int[] peaksIndx = new int[TotalPeakNum];

            double peakYValue = double.MinValue;
            double YLimit = double.MaxValue;

            // At most ten passes; entries from numLoops up to TotalPeakNum are set to NaN
            // afterwards, which marks the end of the list for UpdatePeakTableView.
            int numLoops = m_paramPeakSearch.PeakLength > TotalPeakNum ? TotalPeakNum : m_paramPeakSearch.PeakLength;

            for (int j = 0; j < numLoops; j++)
            {
                for (int i = 0; i < m_paramPeakSearch.PeakLength; i++)
                {
                    int tmpPeak = m_paramPeakSearch.Peaks[i];
                    if (!float.IsNaN(srcTrace[tmpPeak]) && srcTrace[tmpPeak] > peakYValue && srcTrace[tmpPeak] < YLimit)
                    {
                        YList[j].Value = srcTrace[tmpPeak];
                        peaksIndx[j] = tmpPeak;
                        peakYValue = YList[j].Value;
                    }
                }

                if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
                {
                    XList[j].Value = xStart + ((double)peaksIndx[j]) * deltaX;
                }
                else
                {
                    XList[j].Value = (xStart + ((double)peaksIndx[j]) * deltaX) * Constants.speedOfLight;
                }
                // The next pass looks only below this amplitude, which produces the descending
                // order and skips repeats of the same value.
                YLimit = YList[j].Value;
                peakYValue = double.MinValue;
            }

            for (int i = numLoops; i < TotalPeakNum; i++)
            {
                YList[i].Value = double.NaN;
                XList[i].Value = double.NaN;
            }

        }

        /// <summary>
        /// Upon entry,  srcTrace is the un-pruned trace.
        /// upon return, srcTrace will be pruned.  This is to mark that a max value has been stored.
        /// </summary>
        public void SortPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            // Picks up to ten peaks straight from the trace in descending amplitude. After each
            // pick it writes NaN into the neighbouring samples on both sides, so the next pick is
            // a separate peak. This changes the caller's buffer, here m_traceVec.
            RadioBW bandWidth = (RadioBW)m_data.SafeGet<IEnumParameter>("Radio BW").Value;

            // The suppression width comes from a symbol duration constant chosen by bandwidth; any
            // value other than 5, 6 or 7 MHz uses the 8 MHz constant.
            double indecesToIgnoreDuration;
            switch (bandWidth)
            {
                case RadioBW.BW_5MHz:
                    {
                        indecesToIgnoreDuration = Constants.symbolDurationNonRU5MHz;
                    } break;
                case RadioBW.BW_6MHz:
                    {
                        indecesToIgnoreDuration = Constants.symbolDurationNonRU6MHz;
                    } break;
                case RadioBW.BW_7MHz:
                    {
                        indecesToIgnoreDuration = Constants.symbolDurationNonRU7MHz;
                    } break;
                default:
                    {
                        indecesToIgnoreDuration = Constants.symbolDurationNonRU8MHz;
                    } break;
            }


            double deltaX = 0.875 / (int)bandWidth;
            double xStart = -deltaX * srcTrace.Length / 2;

            // Converted to whole points by truncation: a duration of 3.7 points' spacing
            // suppresses 3 points on each side.
            int numIndicesToIgnoreInEachDirection = (int)(indecesToIgnoreDuration / deltaX);

            int[] peaksIndx = new int[TotalPeakNum];

            double maxTmpValue, minTmpValue = double.MaxValue;
            for (int i = 0; i < TotalPeakNum; i++)
            {
                // Each pass starts from sample 0 and scans from index 1, so sample 0 is picked
                // only when nothing beats it. If sample 0 is NaN, no comparison succeeds and index
                // 0 is kept.
                YList[i].Value = srcTrace[0];

                if (i == 0)
                    maxTmpValue = double.MaxValue;
                else
                    maxTmpValue = YList[i - 1].Value;

                // A value must be strictly below the previous pick, so the peak just chosen, which
                // is not turned into NaN itself, is never chosen again.
                for (int j = 1; j < srcTrace.Length; j++)
                {
                    if (!float.IsNaN(srcTrace[j]) && YList[i].Value < srcTrace[j] && srcTrace[j] < maxTmpValue && srcTrace[j] < minTmpValue)
                    {
                        YList[i].Value = srcTrace[j];
                        peaksIndx[i] = j;
                    }
                }
                // X is written in seconds for the time view and in metres for the distance view,
                // as in GenPeakList.
                XList[i].Value = xStart + (double)peaksIndx[i] * deltaX;
                if (!m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.TIME))
                    XList[i].Value = XList[i].Value * Constants.speedOfLight;

                //Now prune out IndecesToIgnore indeces to each side (also from the srcTrace
                for (int k = 1; k <= numIndicesToIgnoreInEachDirection; k++)
                {
                    // The bounds checks keep suppression inside the buffer for peaks near either
                    // end.
                    int peakIndex = peaksIndx[i];
                    if (peakIndex + k < srcTrace.Length)
                        srcTrace[peakIndex + k] = float.NaN;

                    if (peakIndex - k >= 0)
                        srcTrace[peakIndex - k] = float.NaN;
                }
            }
        }


        /// <summary>
        /// Exchange sort by ascending |X| that swaps Y alongside, so pairs stay matched. For
        /// example, X = 3, -1, 2 becomes -1, 2, 3. Comparisons with NaN are false, so NaN entries
        /// never move.
        /// </summary>
        public void SortListByAbsX(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            
            double tmpX, tmpY;
            for (int j = 0; j < XList.Size - 1; j++)
            {
                for (int i = j; i < XList.Size; i++)
                {
                    if (Math.Abs(XList[j].Value) > Math.Abs(XList[i].Value))
                    {
                        tmpX = XList[j].Value;
                        XList[j].Value = XList[i].Value;
                        XList[i].Value = tmpX;

                        tmpY = YList[j].Value;
                        YList[j].Value = YList[i].Value;
                        YList[i].Value = tmpY;
                    }
                }
            }
        }

        /// <summary>
        /// Entries strictly below the line become NaN in both lists, while equal values stay. An
        /// entry that is already NaN stays NaN, since the comparison fails. It always walks
        /// TotalPeakNum entries.
        /// </summary>
        public void PrunePeakList(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, double displayLine)
        {
            for (int j = 0; j < TotalPeakNum; j++)
            {
                if (YList[j].Value < displayLine)
                {
                    YList[j].Value = double.NaN;
                    XList[j].Value = double.NaN;
                }
            }
        }


    }
}
