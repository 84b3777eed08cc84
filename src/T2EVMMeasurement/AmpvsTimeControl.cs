#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Scpi;
using Agilent.SA.Application.Scpi.AppBase.ViewUndoers;
using Agilent.SA.Application.Scpi.MeasCommands;
using Agilent.SA.Application.Scpi.MeasCommands.Common;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;
using Agilent.SA.Measurements.T2EVMMeasurement;
using Agilent.SA.Resource;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.View;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.T2EVMMeasurement {
    /// <summary>
    /// A result view built on ResultControl whose graph is m_AmpVsTimeGraph, which also becomes the
    /// DefaultGraph. It holds no samples of its own between results: every draw reloads them from
    /// the data dictionary of the parent measurement.
    /// </summary>
    [DesignerCategory("")]
    public class AmpvsTimeControl : ResultControl {

        #region Constructor & Destructor

        /// <summary>
        /// Disposed in Dispose when it is non-null.
        /// </summary>
        private IContainer components;
        #endregion

        #region private members

        public delegate void AdjustScale();

        /// <summary>
        /// Fixed number of peak-table rows. GenPeakList, SortPeakList and PrunePeakList index the
        /// X, Y and T parameter arrays from 0 to 9, so those arrays need at least this many
        /// entries.
        /// </summary>
        private const int TotalPeakNum = 10;

        /// <summary>
        /// Measurement that owns the data dictionary; it is used only in the constructor to fetch
        /// m_data.
        /// </summary>
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Shared parameter store for every value this control reads or writes, looked up by string
        /// key through SafeGet.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Supplies the EventConnectionManager used for the graticule subscription and the
        /// PeakTableView whose IsFreqDomain flag follows the x scale type.
        /// </summary>
        private T2EVMViewContainer m_ParentDisplay;

        /// <summary>
        /// Copy of the samples currently drawn: length m_traceLength for one trace, twice that when
        /// both Alamouti traces are shown, or null when no usable source exists. ScaleY,
        /// UpdatePeakTableView and the peak builders depend on it, and SortPeakList overwrites
        /// parts of it with NaN while building the table.
        /// </summary>
        private SpannedArray<float> m_traceVec;
        /// <summary>
        /// FFT size read at the start of DrawResults; OnTraceUpdated and the peak builders use it
        /// as the per-trace sample count and as the split point between Tx1 and Tx2 halves.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// Each handler is created once and kept in a field so that the same delegate instance can
        /// be added in ControlActivate and removed in ControlInactivate or around internal writes.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_ScaleTypeValueChanged;
        /// <summary>
        /// Guard for the scale and display-line subscriptions: ControlActivate adds them only when
        /// this is 0 and ControlInactivate removes them only when it is not, so it stays at 0 or 1.
        /// </summary>
        private int m_eventCount;
        private PeakTableDisplay m_AmpVsTimeGraph;
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Dictionary flag mirrored into the graph's GraticuleOn by OnGraticuleUpdated.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// Peak sort choice; when it equals PkSortType.AbsoluteMagnitudeYAxis, UpdatePeakTableView
        /// reorders the table by the absolute X value.
        /// </summary>
        private PeakSortEnumParam m_peakSort;
        /// <summary>
        /// Peak-table columns held in the dictionary: X (time in seconds or distance in metres), Y
        /// (amplitude) and T (transmitter label "Tx1" or "Tx2"). A NaN X marks the end of the valid
        /// rows.
        /// </summary>
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;
        private IStringParameterArray m_peakListT;
        /// <summary>
        /// Display-line level and on/off state. Both feed the graph's DisplayLine, the y autoscale
        /// lower bound and the pruning of the peak table.
        /// </summary>
        private IDoubleParameter m_PeakLimit;
        private IBooleanParameter m_PeakLimitState;
        /// <summary>
        /// Peak finder used only when peak excursion is on; BuildPeakList fills its Peaks and
        /// PeakLength, which GenPeakList then reads as candidate sample indices.
        /// </summary>
        private Agilent.SA.Measurements.ModAccuracyMeasurement.ParamPeakSearch m_paramPeakSearch;

        /// <summary>
        /// One draw type per trace, passed to CDraw.SetGraphType in every DrawResults so both
        /// traces are drawn as lines.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType =
            new GraphDrawType[2] {
                GraphDrawType.LineDraw,
                GraphDrawType.LineDraw
            };
        #endregion

        /// <summary>
        /// Builds the graph, fetches the peak-table and display-line parameters, hooks the
        /// graticule and preset events, and makes the graph the default. The scale and marker
        /// handlers are only created here; ControlActivate attaches them.
        /// </summary>
        public AmpvsTimeControl(IMeasurement parent, T2EVMViewContainer display) {
            // This call is required by the Win Form Designer.
            this.InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            // These settings come after InitializeComponent and replace some designer values, for
            // example NumOfTraces drops from 18 to 2 and the title becomes "Amptd".
            this.m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            this.m_AmpVsTimeGraph.XAxisTitle.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_AmpVsTimeGraph.XAxisTitle.Width = 120;
            this.m_AmpVsTimeGraph.YMin = -100;
            this.m_AmpVsTimeGraph.YRange = 100;
            this.m_AmpVsTimeGraph.NumOfTraces = 2;
            this.m_AmpVsTimeGraph.YRef = new Agilent.SA.Graph.YDisplay("Y Ref", 0, 20, 0, 30);
            m_AmpVsTimeGraph.Title = "Amptd";
            // Every y-side annotation shows two decimals, one label per graticule division.
            for (int i = 0; i < m_AmpVsTimeGraph.Graticule.YDivision; i++) {
                m_AmpVsTimeGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Starts as an empty buffer; OnTraceUpdated replaces or nulls it on the first draw.
            m_traceVec = new SpannedArray<float>(0);
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_ScaleTypeValueChanged = new EventHandler(this.XScaleType_Changed);
            m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);
            // SafeGet results are cached here; the rest of the class fetches its parameters by key
            // each time it needs them.
            this.m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            this.m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            this.m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            this.m_peakListT = m_data.SafeGet<IStringParameterArray>("PeakListT");
            this.m_PeakLimit = m_data.SafeGet<IDoubleParameter>("DisplayLineValue");
            this.m_PeakLimitState = m_data.SafeGet<IBooleanParameter>("DisplayLineState");
            // A private instance, so candidate peaks from one BuildPeakList call stay in this
            // object until the next call.
            this.m_paramPeakSearch = new Agilent.SA.Measurements.ModAccuracyMeasurement.ParamPeakSearch();

            // Needs m_ParentDisplay set above, since the graticule subscription goes through its
            // EventConnectionManager.
            InitializeParameters();
            ((ISaveRecallable)m_data).Presetted += new EventHandler(m_data_Presetted);
            // Dispose removes this Presetted subscription when m_data is non-null.
            DefaultGraph = m_AmpVsTimeGraph;
        }

        /// <summary>
        /// Connects the graticule flag through the parent display's connection manager instead of a
        /// direct event subscription.
        /// </summary>
        void InitializeParameters() {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        #region Public Properties

        /// <summary>
        /// Exposes the graph for callers that need direct access to it, for example its trace
        /// resources or annotations.
        /// </summary>
        public PeakTableDisplay AmpVsTimeGraph {
            get {
                return m_AmpVsTimeGraph;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        
        private void InitializeComponent() {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsTimeGraph = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsTimeGraph
            // 
            this.m_AmpVsTimeGraph.AllowDrop = true;
            this.m_AmpVsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsTimeGraph.AnnotationOn = true;
            this.m_AmpVsTimeGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AmpVsTimeGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Double;
            this.m_AmpVsTimeGraph.AnnXTitle = "";
            this.m_AmpVsTimeGraph.AnnXVisible = false;
            this.m_AmpVsTimeGraph.AnnXYIsForeColor = true;
            this.m_AmpVsTimeGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AmpVsTimeGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Double;
            this.m_AmpVsTimeGraph.AnnYTitle = "";
            this.m_AmpVsTimeGraph.AnnYVisible = false;
            this.m_AmpVsTimeGraph.BackColor = System.Drawing.Color.Black;
            this.m_AmpVsTimeGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Cell;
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
            this.m_AmpVsTimeGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NoBar;
            this.m_AmpVsTimeGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsTimeGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LineDraw;
            this.m_AmpVsTimeGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.BoundaryDraw;
            this.m_AmpVsTimeGraph.DrawLineWidth = 0F;
            this.m_AmpVsTimeGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.OneOutOf;
            this.m_AmpVsTimeGraph.DrawShapeSize = 180;
            this.m_AmpVsTimeGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.HorzEar;
            this.m_AmpVsTimeGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AmpVsTimeGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Point;
            this.m_AmpVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Point;
            this.m_AmpVsTimeGraph.DrawSymStateSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.PointOnly;
            this.m_AmpVsTimeGraph.GraticuleOn = true;
            this.m_AmpVsTimeGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AmpVsTimeGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AmpVsTimeGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsTimeGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Cell;
            this.m_AmpVsTimeGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AmpVsTimeGraph.GridLineWidth = 1F;
            this.m_AmpVsTimeGraph.GridText = new string[] {
        ""};
            this.m_AmpVsTimeGraph.GridVisible = true;
            this.m_AmpVsTimeGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SolidLine;
            this.m_AmpVsTimeGraph.GridXMaxDecades = 10D;
            this.m_AmpVsTimeGraph.GridXTicks = 10;
            this.m_AmpVsTimeGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SolidLine;
            this.m_AmpVsTimeGraph.GridYTicks = 10;
            this.m_AmpVsTimeGraph.IsChanged = false;
            this.m_AmpVsTimeGraph.IsCustomerMarker = false;
            this.m_AmpVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsTimeGraph.IsRefreshOnChanged = true;
            this.m_AmpVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsTimeGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AmpVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsTimeGraph.MkrsCount = 0;
            this.m_AmpVsTimeGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_AmpVsTimeGraph.MkrsIsCustom = true;
            this.m_AmpVsTimeGraph.MkrVisible = false;
            this.m_AmpVsTimeGraph.Name = "m_AmpVsTimeGraph";
            this.m_AmpVsTimeGraph.NumHDisplayLines = 2;
            this.m_AmpVsTimeGraph.NumOfTraces = 18;
            this.m_AmpVsTimeGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LogX;
            this.m_AmpVsTimeGraph.SclXDataMax = 10000000D;
            this.m_AmpVsTimeGraph.SclXDataMin = 1000000D;
            this.m_AmpVsTimeGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Log;
            this.m_AmpVsTimeGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LogY;
            this.m_AmpVsTimeGraph.SclYMax = 0d;
            this.m_AmpVsTimeGraph.SclYMin = -120d;
            this.m_AmpVsTimeGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Log;
            this.m_AmpVsTimeGraph.SelectedMarker = 1;
            this.m_AmpVsTimeGraph.SelectedTrace = 1;
            this.m_AmpVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsTimeGraph.TabIndex = 2;
            this.m_AmpVsTimeGraph.Title = "";
            this.m_AmpVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.db;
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

        #region Private methods

        /// <summary>
        /// Removes the preset subscription before disposing designer components. A new delegate
        /// over the same target and method compares equal, so the -= removes the handler added in
        /// the constructor.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if(m_data != null) {
                    ((ISaveRecallable)m_data).Presetted -= new EventHandler(m_data_Presetted);
                }
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// After a preset, sets the peak table's IsFreqDomain flag from the x scale type: false for
        /// Time and true for any other scale.
        /// </summary>
        void m_data_Presetted(object sender, EventArgs e) {
            if (XScaleTypeForCIR.Time.Equals(m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {
                m_ParentDisplay.PeakTableView.IsFreqDomain = false;
            } else {
                m_ParentDisplay.PeakTableView.IsFreqDomain = true;
            }
        }

        /// <summary>
        /// Drops the sample copy and asks the graph to release its trace storage. A later
        /// DrawResults rebuilds m_traceVec through OnTraceUpdated.
        /// </summary>
        public void ReleaseResources() {
            m_traceVec = null;
            m_AmpVsTimeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Hooks dictionary change events and syncs the dirty marker at once.
        /// </summary>
        public void ControlActivate() {
            // The dirty-marker subscription sits outside the m_eventCount guard and is added on
            // each call.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Calls the handler directly so the marker's visibility matches the current value
            // without waiting for a change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Subscribes the scale and display-line handlers only on the first activation, which
            // keeps a second ControlActivate without a ControlInactivate from adding them twice.
            if (m_eventCount == 0) {
                m_eventCount++;
                IDoubleParameter xRefValueTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                IDoubleParameter xScaleDivTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
                // Any change to the time reference value, division or reference position triggers
                // a manual x rescale through XScale_Changed.
                xRefValueTime.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivTime.AfterValueChanged += m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged += m_XScale_ChangedHandler;
                xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // The distance scale parameters share the same handler, since AdjustXScale picks
                // the time or distance set by the current scale type.
                IDoubleParameter xRefValueDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                IDoubleParameter xScaleDivDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                xRefValueDistance.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivDistance.AfterValueChanged += m_XScale_ChangedHandler;

                // Switching between time and distance redraws everything through
                // XScaleType_Changed.
                IEnumParameter  scaleType = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                scaleType.AfterValueChanged += m_ScaleTypeValueChanged;


                // Y scale parameters follow the same pattern as the x ones: value, division and
                // position share a handler, and auto scaling has its own.
                IDoubleParameter yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                IBooleanParameter yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
                yRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged += m_YScale_ChangedHandler;
                yAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;

                // These subscriptions use new delegate instances; ControlInactivate removes equal
                // ones, which delegate equality allows.
                this.m_PeakLimit.AfterValueChanged += new EventHandler(this.DisplayLineValueChanged);
                this.m_PeakLimitState.AfterValueChanged += new EventHandler(this.DisplayLineStateChanged);
            }
        }

        /// <summary>
        /// Unhooks everything ControlActivate hooked and drops the sample copy.
        /// </summary>
        public void ControlInactivate() {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            // After this, ScaleY returns early and DrawResults clears the peak table until
            // OnTraceUpdated fills the buffer again.
            m_traceVec = null;

            // Mirrors the guard in ControlActivate, so unhooking happens only when the hooks were
            // added.
            if (m_eventCount != 0) {
                m_eventCount--;
                IDoubleParameter xRefValueTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                IDoubleParameter xScaleDivTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
                xRefValueTime.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivTime.AfterValueChanged -= m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
                xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter xRefValueDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                IDoubleParameter xScaleDivDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                xRefValueDistance.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivDistance.AfterValueChanged -= m_XScale_ChangedHandler;


                IEnumParameter scaleType = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                scaleType.AfterValueChanged -= m_ScaleTypeValueChanged;


                IDoubleParameter yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                IBooleanParameter yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
                yRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
                yAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                this.m_PeakLimit.AfterValueChanged -= new EventHandler(this.DisplayLineValueChanged);
                this.m_PeakLimitState.AfterValueChanged -= new EventHandler(this.DisplayLineStateChanged);
            }
        }
        /// <summary>
        /// Redraws the whole view from the data dictionary. Order matters: m_traceLength is set
        /// first, OnTraceUpdated fills m_traceVec from it, and only then do the trace point counts,
        /// ScaleY and the peak table run, since all three read that buffer.
        /// </summary>
        public void DrawResults() {

            // The FFT size is the per-trace sample count, e.g. 8192.
            int TraceLength = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
            m_traceLength = TraceLength;

            // The axis title follows the scale type; anything other than Time is labelled
            // Distance.
            if (XScaleTypeForCIR.Time.Equals(
                    m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {
                this.m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            } else {
                this.m_AmpVsTimeGraph.XAxisTitle.Text = "Distance";
            }

            // Must run after m_traceLength is set because it copies exactly that many samples per
            // trace.
            OnTraceUpdated();

            // Segment count and drawing options are reapplied on every draw so the graph matches
            // the current trace length.
            m_AmpVsTimeGraph.CData[0].SegCount = m_traceLength;
            m_AmpVsTimeGraph.CDraw.SetGraphType(this.m_GraphDrawType);
            m_AmpVsTimeGraph.CDraw.ShapeSize = 30;
            m_AmpVsTimeGraph.CScale.IsAvgCalc = true;
            m_AmpVsTimeGraph.CDraw.AvgColor = m_AmpVsTimeGraph.Themes.NormalAnnotColor;
            m_AmpVsTimeGraph.CDraw.AvgLineWidth = 1.5f;
            m_AmpVsTimeGraph.CData.PointsPerSymbol = 1;
            m_AmpVsTimeGraph.CData.XPointsPerSymbol = 1;
            // Point counts are set only when OnTraceUpdated found a usable source; otherwise the
            // traces keep their previous counts.
            if (m_traceVec != null) {
                m_AmpVsTimeGraph.Traces[0].NumValidPoints = m_traceLength;
                m_AmpVsTimeGraph.Traces[1].NumValidPoints = m_traceLength;
            }

            // Auto tune enabled and L1 decoding failed
            if(
                ( m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag")).Value &&
                ( m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag")).Value
                ) {
                m_AmpVsTimeGraph.Traces[0].On = false;
                m_AmpVsTimeGraph.Traces[1].On = false;

            } else if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO) &&
                m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.ALAMOUTI)) {
                // In Alamouti MISO the display type picks Tx1 only, Tx2 only, or both traces; this
                // matches the sources OnTraceUpdated loaded.
                if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX1)) {
                    m_AmpVsTimeGraph.Traces[0].On = true;
                    m_AmpVsTimeGraph.Traces[1].On = false;
                } else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX2)) {
                    m_AmpVsTimeGraph.Traces[0].On = false;
                    m_AmpVsTimeGraph.Traces[1].On = true;
                } else {
                    m_AmpVsTimeGraph.Traces[0].On = true;
                    m_AmpVsTimeGraph.Traces[1].On = true;
                }
            } else {
                // SISO, and MISO in any mode other than Alamouti, show only the first trace.
                m_AmpVsTimeGraph.Traces[0].On = true;
                m_AmpVsTimeGraph.Traces[1].On = false;
            }
            // Scaling runs after the trace is loaded because the y autoscale returns early when
            // m_traceVec is null.
            ScaleX();
            ScaleY();
            // The peak table is rebuilt only for a non-empty buffer with the table switched on;
            // otherwise every row is set to NaN and an empty string.
            if (m_traceVec != null && m_traceVec.Length != 0 && m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value) {
                UpdatePeakTableView();
            } else {
                ClearPeakTableView();
            }

            // Bar graph visibility and the bar itself follow the same "Bar Graph On" flag; arrows
            // are always hidden.
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowMarginPercent = 1;
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.BarVisible =
                m_data.SafeGet<IBooleanParameter>("Bar Graph On").Value;
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.Visible =
                m_data.SafeGet<IBooleanParameter>("Bar Graph On").Value;
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowVisible = false;

            // Sample period from the radio bandwidth: a fixed value for 1700000 and 7/8 divided by
            // the bandwidth otherwise. For example, 8000000 gives 0.875 / 8e6 = 1.09375e-7 s.
            double Ts;

            int RadioBW = (int)this.m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            if(RadioBW == 1700000) {
                Ts = 5.419847328244275e-07;
            } else {
                Ts = 7.0 / 8.0 / RadioBW;
            }

            // Bar width in seconds is the trace duration times the guard fraction. For example,
            // 8192 samples at 1.09375e-7 s span 8.96e-4 s, and GI 1/8 gives a width of 1.12e-4 s.
            double BW;
            int gi = (int)this.m_data.SafeGet<IEnumParameter>("GI").Value;
            switch (gi) {
                case (int)enumT2GI.GI_1_DIV_4: BW = TraceLength * Ts / 4; break;
                case (int)enumT2GI.GI_1_DIV_8: BW = TraceLength * Ts / 8; break;
                case (int)enumT2GI.GI_1_DIV_16: BW = TraceLength * Ts / 16; break;
                case (int)enumT2GI.GI_1_DIV_32: BW = TraceLength * Ts / 32; break;
                case (int)enumT2GI.GI_1_DIV_128: BW = TraceLength * Ts / 128; break;
                case (int)enumT2GI.GI_19_DIV_128: BW = TraceLength * Ts * 19 / 128; break;
                case (int)enumT2GI.GI_19_DIV_256: BW = TraceLength * Ts * 19 / 256; break;
                // An unlisted guard value falls back to the 1/4 width.
                default: BW = TraceLength * Ts / 4; break;
            }

            // The bar starts centred on half its width, and the FFT start position then shifts it
            // left by eighths of that width.
            double x = BW / 2;

            String barLeftText = String.Empty;
            String barRightText = String.Empty;
            switch ((FFTStartPosEnum)m_data.SafeGet<IEnumParameter>("FFTStartPos").Value) {
                case FFTStartPosEnum.BW_0_DIV_8:
                    // Each case moves x left by k eighths of BW and labels the bar edges to match.
                    // With BW = 1.12e-4, BW_4_DIV_8 gives x = 5.6e-5 - 4 * 1.4e-5 = 0, so the bar
                    // is split evenly about zero.
                    x = x - 0 * BW / 8;
                    barLeftText = "0";
                    barRightText = "GI";
                    break;
                case FFTStartPosEnum.BW_1_DIV_8:
                    x = x - 1 * BW / 8;
                    barLeftText = "-1/8 GI";
                    barRightText = "+7/8 GI";
                    break;
                case FFTStartPosEnum.BW_2_DIV_8:
                    x = x - 2 * BW / 8;
                    barLeftText = "-2/8 GI";
                    barRightText = "+6/8 GI";
                    break;
                case FFTStartPosEnum.BW_3_DIV_8:
                    x = x - 3 * BW / 8;
                    barLeftText = "-3/8 GI";
                    barRightText = "+5/8 GI";
                    break;
                case FFTStartPosEnum.BW_4_DIV_8:
                    x = x - 4 * BW / 8;
                    barLeftText = "-4/8 GI";
                    barRightText = "+4/8 GI";
                    break;
                case FFTStartPosEnum.BW_5_DIV_8:
                    x = x - 5 * BW / 8;
                    barLeftText = "-5/8 GI";
                    barRightText = "+3/8 GI";
                    break;
                case FFTStartPosEnum.BW_6_DIV_8:
                    x = x - 6 * BW / 8;
                    barLeftText = "-6/8 GI";
                    barRightText = "+2/8 GI";
                    break;
                case FFTStartPosEnum.BW_7_DIV_8:
                    x = x - 7 * BW / 8;
                    barLeftText = "-7/8 GI";
                    barRightText = "+1/8 GI";
                    break;
                case FFTStartPosEnum.BW_8_DIV_8:
                    x = x - 8 * BW / 8;
                    barLeftText = "-GI";
                    barRightText = "0";
                    break;
                // For an unlisted start position x stays at BW / 2 and both edge labels stay
                // empty.
                default:
                    break;
            }

            // These four values place and label the bar on the graph.
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.DispBW = BW;
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.X = x;
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.BarLeftText = barLeftText;
            this.m_AmpVsTimeGraph.DrawBarGraphEVM.BarRightText = barRightText;

            // The display line shows the current limit value and its formatted text whatever its
            // visibility, so turning it on later needs no value update.
            this.m_AmpVsTimeGraph.DisplayLine.Visible =
               m_PeakLimitState.Value;
            this.m_AmpVsTimeGraph.DisplayLine.Value =
               m_PeakLimit.Value;
            this.m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = ((IParameter)m_PeakLimit).FormattedValue;

            // The excursion band is shown only when the threshold line is shown; otherwise the
            // band is hidden as well.
            this.m_AmpVsTimeGraph.PkThreshLine.Visible =
                m_data.SafeGet<IBooleanParameter>("PeakThreshLineState").Value;
            if (!this.m_AmpVsTimeGraph.PkThreshLine.Visible) {
                this.m_AmpVsTimeGraph.PeakExcDisplay.Visible = false;
            } else {
                this.m_AmpVsTimeGraph.PeakExcDisplay.Visible =
                    m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
                // Called directly with a null EventArgs to push the current threshold and
                // excursion values onto the lines.
                PkThresholdChanged(this, null);
            }

            // Forces the graph to redraw its annotations after the changes above.
            this.m_AmpVsTimeGraph.RefreshAnnotation = true;

            // The cell ID widgets are hidden when L1 decoding failed and shown otherwise.
            if (m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value) {
                m_AmpVsTimeGraph.CellIdentifierLabel.Visible = false;
                m_AmpVsTimeGraph.CellIDHex.Visible = false;
                m_AmpVsTimeGraph.CellIDDec.Visible = false;
                m_AmpVsTimeGraph.CellIDSlash.Visible = false;
            } else {
                m_AmpVsTimeGraph.CellIdentifierLabel.Visible = true;
                m_AmpVsTimeGraph.CellIDHex.Visible = true;
                m_AmpVsTimeGraph.CellIDDec.Visible = true;
                m_AmpVsTimeGraph.CellIDSlash.Visible = true;
            }

            // Only show CellID data when decoding succeeded
            if (!m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value &&
                m_data.SafeGet<IIntParameter>("CellID") != null) {
                    // The value is shown twice, as hex text and as the dictionary's formatted
                    // decimal; "---" is shown when decoding failed or the parameter is missing.
                    int cellID = m_data.SafeGet<IIntParameter>("CellID").Value;
                    m_AmpVsTimeGraph.CellIDHex.Text = HexDecimalUtility.DecimalToHex(cellID, true);
                    m_AmpVsTimeGraph.CellIDDec.Text = Utilities.GetFormattedValue(m_data, "CellID");
            }    else {
                m_AmpVsTimeGraph.CellIDHex.Text = "---";
                m_AmpVsTimeGraph.CellIDDec.Text = "---";
            }

            // Modulation Error Ratio (MER) text
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value) {
                // MER widgets need both the screen annotation and the system annotation flags on.
                m_AmpVsTimeGraph.MerLabel.Visible = false;
                m_AmpVsTimeGraph.MerValue.Visible = false;
                m_AmpVsTimeGraph.MerUnit.Visible = false;
            } else {
                m_AmpVsTimeGraph.MerLabel.Visible = true;
                m_AmpVsTimeGraph.MerValue.Visible = true;
                m_AmpVsTimeGraph.MerUnit.Visible = true;
            }

            // MER text falls back to "---" when the dictionary has no "DataMER" parameter.
            IDoubleParameter dataMer = m_data.SafeGet<IDoubleParameter>("DataMER");
            if (dataMer != null) {
                m_AmpVsTimeGraph.MerValue.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "DataMER"));
            } else {
                m_AmpVsTimeGraph.MerValue.Text = "---";
            }
        }

        /// <summary>
        /// Pushes the selected source lists into graph traces and copies the same samples into
        /// m_traceVec. The time axis starts at minus half the trace duration, so the trace is
        /// centred on zero.
        /// </summary>
        private void OnTraceUpdated() {
            // Both sources are optional; a missing key leaves the source null, which leads to a
            // null m_traceVec in every branch that needs it.
            SAListParameter<float> srcVectorOFDM1 = null;
            if (m_data.Contains("AmpvsTime")) {
                srcVectorOFDM1 = ((SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("AmpvsTime"));
            }

            SAListParameter<float> srcVectorOFDM2 = null;
            if (m_data.Contains("AmpvsTime2")) {
                srcVectorOFDM2 = ((SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("AmpvsTime2"));
            }
            // Same sample period rule as DrawResults; it becomes the x step between points.
            double Ts;
            int RadioBW = (int)this.m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            if(RadioBW == 1700000) {
                Ts = 5.419847328244275e-07;
            } else {
                Ts = 7.0 / 8.0 / RadioBW;
            }
            double HorzScale = Ts;
            // With 8192 samples and 1.09375e-7 s this is -4.48e-4 s, so the first point sits at
            // -448 us.
            double start_TV = -1 * (HorzScale * m_traceLength / 2);

            // A source shorter than m_traceLength is not drawn and leaves m_traceVec null, which
            // turns off the y autoscale and the peak table for this draw.
            if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.SISO)) {
                if (srcVectorOFDM1 != null && ((ListValue)srcVectorOFDM1.Value).Length >= m_traceLength) {
                    m_AmpVsTimeGraph.Traces[0].Update(start_TV, HorzScale, srcVectorOFDM1.Value, m_traceLength, m_traceLength);
                    // The buffer is reused when its length already matches and reallocated only
                    // when the size changes.
                    if (m_traceVec == null || m_traceVec.Length != m_traceLength) {
                        m_traceVec = new SpannedArray<float>(m_traceLength);
                    }
                    for (int i = 0; i < m_traceLength; i++) {
                        m_traceVec[i] = srcVectorOFDM1.Value[i];
                    }
                } else {
                    // Null here means no usable samples; later code tests for it.
                    m_traceVec = null;
                }
            } else {
                // In Alamouti mode the display type picks Tx1, Tx2 or both; other MISO modes fall
                // through to the single-trace path below.
                if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.ALAMOUTI)) {
                    if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX1)) {
                        if (srcVectorOFDM1 != null && ((ListValue)srcVectorOFDM1.Value).Length >= m_traceLength) {
                            m_AmpVsTimeGraph.Traces[0].Update(start_TV, HorzScale, srcVectorOFDM1.Value, m_traceLength, m_traceLength);
                            if (m_traceVec == null || m_traceVec.Length != m_traceLength) {
                                m_traceVec = new SpannedArray<float>(m_traceLength);
                            }
                            for (int i = 0; i < m_traceLength; i++) {
                                m_traceVec[i] = srcVectorOFDM1.Value[i];
                            }
                        } else {
                            m_traceVec = null;
                        }
                    } else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX2)) {
                        // The Tx2 branch draws into the second graph trace but still stores its
                        // samples at the start of m_traceVec.
                        if (srcVectorOFDM2 != null && ((ListValue)srcVectorOFDM2.Value).Length >= m_traceLength) {
                            m_AmpVsTimeGraph.Traces[1].Update(start_TV, HorzScale, srcVectorOFDM2.Value, m_traceLength, m_traceLength);
                            if (m_traceVec == null || m_traceVec.Length != m_traceLength) {
                                m_traceVec = new SpannedArray<float>(m_traceLength);
                            }
                            for (int i = 0; i < m_traceLength; i++) {
                                m_traceVec[i] = srcVectorOFDM2.Value[i];
                            }
                        } else {
                            m_traceVec = null;
                        }
                    } else {
                        // In the both-traces case Tx1 is required; if Tx2 is missing or short,
                        // only Tx1 is drawn and the buffer holds one trace.
                        if (srcVectorOFDM1 != null && ((ListValue)srcVectorOFDM1.Value).Length >= m_traceLength) {
                            m_AmpVsTimeGraph.Traces[0].Update(start_TV, HorzScale, srcVectorOFDM1.Value, m_traceLength, m_traceLength);
                            if (srcVectorOFDM2 != null && ((ListValue)srcVectorOFDM2.Value).Length >= m_traceLength) {
                                m_AmpVsTimeGraph.Traces[1].Update(start_TV, HorzScale, srcVectorOFDM2.Value, m_traceLength, m_traceLength);
                                // With both traces the buffer is 2 * m_traceLength long, Tx1 in
                                // the first half and Tx2 in the second; the peak builders
                                // recognise this length and use the half index to label each peak.
                                if (m_traceVec == null || m_traceVec.Length != m_traceLength * 2) {
                                    m_traceVec = new SpannedArray<float>(m_traceLength * 2);
                                }
                                for (int i = 0; i < m_traceLength; i++) {
                                    m_traceVec[i] = srcVectorOFDM1.Value[i];
                                }
                                for (int i = 0; i < m_traceLength; i++) {
                                    m_traceVec[m_traceLength + i] = srcVectorOFDM2.Value[i];
                                }
                            } else {
                                // Tx2 was unusable, so the buffer is sized for Tx1 alone.
                                if (m_traceVec == null || m_traceVec.Length != m_traceLength) {
                                    m_traceVec = new SpannedArray<float>(m_traceLength);
                                }
                                for (int i = 0; i < m_traceLength; i++) {
                                    m_traceVec[i] = srcVectorOFDM1.Value[i];
                                }
                            }
                        } else {
                            m_traceVec = null;
                        }
                    }
                } else {
                    // Non-Alamouti MISO shows and stores only the first source.
                    if (srcVectorOFDM1 != null && ((ListValue)srcVectorOFDM1.Value).Length >= m_traceLength) {
                        m_AmpVsTimeGraph.Traces[0].Update(start_TV, HorzScale, srcVectorOFDM1.Value, m_traceLength, m_traceLength);
                        if (m_traceVec == null || m_traceVec.Length != m_traceLength) {
                            m_traceVec = new SpannedArray<float>(m_traceLength);
                        }
                        for (int i = 0; i < m_traceLength; i++) {
                            m_traceVec[i] = srcVectorOFDM1.Value[i];
                        }
                    } else {
                        m_traceVec = null;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles only the display line's visibility; its value was already set by DrawResults or
        /// DisplayLineValueChanged.
        /// </summary>
        void DisplayLineStateChanged(Object sender, EventArgs e) {
            this.m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            this.m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// Updates the line's value and label, and asks for an annotation refresh only when the
        /// line is visible.
        /// </summary>
        void DisplayLineValueChanged(Object sender, EventArgs e) {
            this.m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            this.m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = ((IParameter)m_PeakLimit).FormattedValue;            
            if(this.m_AmpVsTimeGraph.DisplayLine.Visible) {
                this.m_AmpVsTimeGraph.RefreshAnnotation = true;
            }
        }

        /// <summary>
        /// Pushes the dictionary threshold onto the threshold line and then updates the excursion
        /// band that sits on top of it. When the line is hidden it does nothing, so the band is not
        /// updated either.
        /// </summary>
        void PkThresholdChanged(Object sender, EventArgs e) {
            if (!this.m_AmpVsTimeGraph.PkThreshLine.Visible) {
                return;
            }
            this.m_AmpVsTimeGraph.PkThreshLine.Value = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            this.m_AmpVsTimeGraph.PkThreshLine.Label.FormatedString = ((IParameter)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold")).FormattedValue;
            // The band's lower edge is the threshold, so it has to follow every threshold change.
            PkExcursionChanged(sender, e);
            if(this.m_AmpVsTimeGraph.PkThreshLine.Visible) {
                this.m_AmpVsTimeGraph.RefreshAnnotation = true;
            }
        }

        /// <summary>
        /// The band spans from the threshold up to threshold plus excursion. For example, -40 and 6
        /// give a band from -40 to -34, labelled with the excursion's formatted text.
        /// </summary>
        void PkExcursionChanged(Object sender, EventArgs e) {
            if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null) {
                return;
            }
            this.m_AmpVsTimeGraph.PeakExcDisplay.TopY =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value +
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
            this.m_AmpVsTimeGraph.PeakExcDisplay.BottomwY =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            this.m_AmpVsTimeGraph.PeakExcDisplay.Label.FormatedString = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").FormattedValue;
            if(this.m_AmpVsTimeGraph.PeakExcDisplay.Visible) {
                this.m_AmpVsTimeGraph.RefreshAnnotation = true;
            }
        }

        /// <summary>
        /// Handler of X scale type change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void XScaleType_Changed(object sender, EventArgs e) {
                // The peak table's domain flag is set before the redraw so the table and the axis
                // agree on the scale type.
                ControlsHelper.SafeBeginInvoke(this, () => {
                    if (XScaleTypeForCIR.Time.Equals(
                       m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {
                        m_ParentDisplay.PeakTableView.IsFreqDomain = false;
                    } else {
                        m_ParentDisplay.PeakTableView.IsFreqDomain = true;
                    }
                    DrawResults();
                });                
        }

        /// <summary>
        /// Runs when an x scale parameter changes. If the sender's string form contains "s" or "m",
        /// x auto scaling is switched off with its own handler detached, so XAutoScale_Changed does
        /// not fire and overwrite the manual values. AdjustXScale then applies the current
        /// parameters.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e) {
            IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
            if (sender.ToString().Contains("s") || sender.ToString().Contains("m")) {
                if (xAutoScaling.Value) {
                    xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    xAutoScaling.Value = false;
                    xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }
            ControlsHelper.SafeBeginInvoke(this, () => {
                AdjustXScale();
            });
        }

        /// <summary>
        /// Auto scaling switched on or off; ScaleX either computes a full-trace range or falls back
        /// to the manual parameters.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e) {            
            ControlsHelper.SafeBeginInvoke(this, () => {
                ScaleX();
            });            
        }

        public void YScale_Changed(object sender, EventArgs e) {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            // Same pattern for y: a sender whose string form contains "dB" turns y auto scaling
            // off without firing YAutoScale_Changed, and the rescale is queued.
            if (sender.ToString().Contains("dB") && param.Value) {
                param.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                param.Value = false;
                param.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, () => {
                AdjustYScale();
            });
        }

        /// <summary>
        /// ScaleY either computes the auto range or applies the manual y parameters.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e) {            
            ControlsHelper.SafeBeginInvoke(this, () => {
                ScaleY();
            });            
        }

        /// <summary>
        /// When x auto scaling is on, fits the axis to the whole trace and writes the matching
        /// division and reference value back into the dictionary. When it is off, it uses the
        /// stored parameters through AdjustXScale.
        /// </summary>
        void ScaleX() {
            IBooleanParameter XAutoScalingAmpVsTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

            if (XAutoScalingAmpVsTime.Value) {
                int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
                int RadioBW = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                // The FFT size is read again here rather than taken from m_traceLength, so a
                // direct call after a size change still uses the current value.
                var traceLen = FFTSize;
                double Ts;
                if(RadioBW == 1700000) {
                    Ts = 5.419847328244275e-07;
               } else {
                    Ts = 7.0 / 8.0 / RadioBW;
                }

                IDoubleParameter xRefValue;
                IDoubleParameter xScaleDiv;
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                double start, end;

                if (XScaleTypeForCIR.Time.Equals(
                    m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {

                    xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                    xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                    IDoubleParameter time = xScaleDiv;


                    // Integer halving gives an axis from -N/2 to N/2 - 1 samples. For N = 8192 and
                    // Ts = 1.09375e-7 this is -4.48e-4 to about 4.4789e-4 s.
                    start = -1 * (traceLen / 2) * Ts;
                    end = ((traceLen / 2) - 1) * Ts;

                    // The graph's x axis is always in seconds; only the labels and the dictionary
                    // values change units.
                    this.m_AmpVsTimeGraph.SetUpXRange(start, end);

                    double l = start;
                    double r = end;
                    string lu = "s";
                    string ru = "s";

                    // Edge labels are rescaled to a readable unit, e.g. -4.48e-4 s becomes -448
                    // us.
                    GetValue_Unit(ref l, ref lu);
                    GetValue_Unit(ref r, ref ru);
                    this.m_AmpVsTimeGraph.XLeftText.Value = l;
                    this.m_AmpVsTimeGraph.XRightText.Value = r;
                    this.m_AmpVsTimeGraph.XLeftText.Unit = lu;
                    this.m_AmpVsTimeGraph.XRightText.Unit = ru;

                    // Cast through the enum to compare it with XRefPosition.Centre and to use it
                    // as a multiplier.
                    int XPos = (int)(XRefPosition)xRefPosition.Value;

                    // Handlers are detached so these writes do not reach XScale_Changed, which
                    // would switch auto scaling off again.
                    xRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                    xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                    // Ten divisions span the axis, e.g. 8191 * 1.09375e-7 / 10 is about 8.959e-5 s
                    // per division.
                    xScaleDiv.Value = (end - start) / 10;
                    // For Centre the reference is start plus half the trace, which is 0 here. For
                    // other positions it is start plus the just-written division times the
                    // position's integer value.
                    if (XPos == (int)XRefPosition.Centre)
                        xRefValue.Value = start + traceLen / 2 * Ts;
                    else
                        xRefValue.Value = start + time.Value * XPos;

                    // Handlers are reattached only after both values are written, so later user
                    // edits trigger manual scaling again.
                    xRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                    xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;

                } else {
                    // The distance branch uses the same time range for the graph and converts
                    // labels and stored values to metres by multiplying by 3e8.
                    xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                    xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                    IDoubleParameter Distance = xScaleDiv;

                    start = -1 * (traceLen / 2) * Ts;
                    end = ((traceLen / 2) - 1) * Ts;

                    this.m_AmpVsTimeGraph.SetUpXRange(start, end );

                    // For example, -4.48e-4 s becomes -134400 m, which GetDistanceValue_Unit turns
                    // into -134.4 km.
                    double l = start * 3e8;
                    double r = end * 3e8;
                    string lu = "m";
                    string ru = "m";

                    GetDistanceValue_Unit(ref l, ref lu);
                    GetDistanceValue_Unit(ref r, ref ru);
                    this.m_AmpVsTimeGraph.XLeftText.Value = l;
                    this.m_AmpVsTimeGraph.XRightText.Value = r;
                    this.m_AmpVsTimeGraph.XLeftText.Unit = lu;
                    this.m_AmpVsTimeGraph.XRightText.Unit = ru;

                    int XPos = (int)(XRefPosition)xRefPosition.Value;

                    xRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                    xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                    // The division and reference are stored in metres, so AdjustXScale divides by
                    // 3e8 again when it rebuilds the range.
                    xScaleDiv.Value = ((end - start) * 3e8) / 10;
                    if (XPos == (int)XRefPosition.Centre)
                        xRefValue.Value = start * 3e8 + traceLen / 2 * Ts * 3e8;
                    else
                        xRefValue.Value = start * 3e8 + Distance.Value * XPos;

                    xRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                    xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                }
                // Both refresh kinds are requested so the axis layout and the trace drawing pick
                // up the new range.
                this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.General);
                this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.Measurement);
            } else {
                // With auto scaling off, the stored reference and division decide the axis.
                AdjustXScale();
            }
        }

        /// <summary>
        /// Sets the y axis to log coordinates, then either autoscales from the display-line value
        /// or applies the stored manual y parameters.
        /// </summary>
        void ScaleY() {
            IBooleanParameter yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.LogY;

            if (yAutoScaling.Value) {
                IDoubleParameter yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");

                double end, start;

                // Without samples the autoscale stops here and changes neither the parameters nor
                // the graph, apart from the coordinate type set above.
                if (m_traceVec == null) {
                    return;
                }
                int YPos = (int)(YRefPosition)yRefPosition.Value;

                // The autoscale range is fixed at the top and placed 10 below the display-line
                // value. For example, a limit of -60 gives -70 to 5.
                end = 5.0;
                start = ((IParameter<double>)this.m_PeakLimit).Value - 10;

                yRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // Ten divisions, e.g. (5 - -70) / 10 = 7.5; the reference is then the top minus
                // the division times the position's integer value.
                yScaleDiv.Value = (end - start) / 10;
                yRefValue.Value = end - yScaleDiv.Value * YPos;

                yRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                // The graph range is set after the parameters and with the handlers back in place;
                // the writes themselves ran with the handlers detached.
                this.m_AmpVsTimeGraph.SetUpYRange(start, end);

                UpdateYrefAnnot();

                this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.General);
                this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.Measurement);
            } else {
                // Manual y scaling keeps the log style and uses the stored reference, division and
                // position.
                this.m_AmpVsTimeGraph.CScale.YStyle = YAxisType.Log;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Builds the x range from the stored reference value, division and reference position for
        /// the active time or distance scale, then updates the graph and the edge labels.
        /// </summary>
        void AdjustXScale() {
            IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
            IDoubleParameter xRefValue;
            IDoubleParameter xScaleDiv;
            double end, start;

            if (XScaleTypeForCIR.Time.Equals(
                        m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {
                xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");

                // RefLevel puts the reference at the left edge, Centre in the middle, and
                // BottomLevel at the right edge, each spanning ten divisions. For example, Centre
                // with reference 0 and division 1e-5 gives -5e-5 to 5e-5, shown as -50 us and 50
                // us.
                switch ((XRefPosition)xRefPosition.Value) {
                    case XRefPosition.RefLevel:
                        start = xRefValue.Value;
                        end = start + 10 * (xScaleDiv.Value);
                        break;
                    case XRefPosition.Centre:
                        start = xRefValue.Value - 5 * (xScaleDiv.Value);
                        end = start + 10 * (xScaleDiv.Value);
                        break;
                    case XRefPosition.BottomLevel:
                        start = xRefValue.Value - 10 * (xScaleDiv.Value);
                        end = xRefValue.Value;
                        break;
                    // An unlisted position falls back to a fixed range of -420 to 420.
                    default:
                        start = -420;
                        end = 420;
                        break;
                }

                // In the time branch the range is already in seconds.
                this.m_AmpVsTimeGraph.SetUpXRange(start, end);
                double l = start;
                double r = end;
                string lu = "s";
                string ru = "s";

                // The labels are rescaled in copies, so start and end stay in seconds for the
                // graph.
                GetValue_Unit(ref l, ref lu);
                GetValue_Unit(ref r, ref ru);
                this.m_AmpVsTimeGraph.XLeftText.Value = l;
                this.m_AmpVsTimeGraph.XRightText.Value = r;
                this.m_AmpVsTimeGraph.XLeftText.Unit = lu;
                this.m_AmpVsTimeGraph.XRightText.Unit = ru;
            } else {
                xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");

                // Same position rules, but start and end are in metres here.
                switch ((XRefPosition)xRefPosition.Value) {
                    case XRefPosition.RefLevel:
                        start = xRefValue.Value;
                        end = start + 10 * (xScaleDiv.Value);
                        break;
                    case XRefPosition.Centre:
                        start = xRefValue.Value - 5 * (xScaleDiv.Value);
                        end = start + 10 * (xScaleDiv.Value);
                        break;
                    case XRefPosition.BottomLevel:
                        start = xRefValue.Value - 10 * (xScaleDiv.Value);
                        end = xRefValue.Value;
                        break;
                    default:
                        start = -420;
                        end = 420;
                        break;
                }

                // Metres are divided by 3e8 because the graph's x axis is always in seconds, while
                // the labels stay in metres or kilometres.
                this.m_AmpVsTimeGraph.SetUpXRange(start / 3e8, end / 3e8);
                double l = start;
                double r = end;
                string lu = "m";
                string ru = "m";

                GetDistanceValue_Unit(ref l, ref lu);
                GetDistanceValue_Unit(ref r, ref ru);
                this.m_AmpVsTimeGraph.XLeftText.Value = l;
                this.m_AmpVsTimeGraph.XRightText.Value = r;
                this.m_AmpVsTimeGraph.XLeftText.Unit = lu;
                this.m_AmpVsTimeGraph.XRightText.Unit = ru;
            }
            this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.General);
            this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.Measurement);
        }

        /// <summary>
        /// Applies the stored manual y parameters through GraphScale.AdjustYScale, refreshes the
        /// reference annotation, and redraws.
        /// </summary>
        void AdjustYScale() {
            IDoubleParameter yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
            IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");

            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.LogY;
            GraphScale.AdjustYScale(m_AmpVsTimeGraph, yRefValue.Value, yScaleDiv.Value, (YRefPosition)yRefPosition.Value);
            UpdateYrefAnnot();
            this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.General);
            this.m_AmpVsTimeGraph.Refresh((RefreshType)RefreshType.Measurement);
        }

        /// <summary>
        /// Shows the y reference value in the YRef annotation with a dBm unit.
        /// </summary>
        private void UpdateYrefAnnot() {
            IDoubleParameter yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            m_AmpVsTimeGraph.YRef.UnitType = YUnitType.dbm;
            m_AmpVsTimeGraph.YRef.Value = yRefValue.Value;
        }

        /// <summary>
        /// Follows the "DirtyMarker" flag; ControlActivate also calls it once directly so the
        /// marker starts in the right state.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e) {    
            ControlsHelper.SafeBeginInvoke(this, () => {
                IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_AmpVsTimeGraph.DirtyMarker.Visible = param.Value;
                m_AmpVsTimeGraph.Invalidate(false); // avoid trace flickering
            });            
        }

        /// <summary>
        /// Handler of graticule state change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnGraticuleUpdated(object sender, EventArgs e) {
            // Mirrors the graticule parameter into the graph on the control's invoke path.
            ControlsHelper.SafeBeginInvoke(this, () => {
                this.m_AmpVsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rescales a time in seconds to the largest unit that keeps it at or above 1, and leaves
        /// values of 1 s or more in seconds. For example, 4.48e-4 becomes 448 us, 2e-7 becomes 200
        /// ns, and 0 becomes 0 ns.
        /// </summary>
        void GetValue_Unit(ref double val, ref string u) {
            if (Math.Abs(val) < 1E-03 * 1E-03) {
                val = val * 1E9;
                u = "ns";
            } else if (Math.Abs(val) < 1E-03) {
                val = val * 1E6;
                u = "us";
            } else if (Math.Abs(val) < 1E-0) {
                val = val * 1E3;
                u = "ms";
            }
        }

        /// <summary>
        /// Rescales a distance in metres: 1000 m or more in magnitude becomes km, and anything
        /// smaller stays in m. A NaN fails both tests and is returned with its unit unchanged.
        /// </summary>
        void GetDistanceValue_Unit(ref double val, ref string u) {
            if (Math.Abs(val) >= 1E3) {
                val = val / 1E3;
                u = "km";
            } else if (Math.Abs(val) < 1E3) {
                val = val * 1E0;
                u = "m";
            }
        }
       #endregion

        #region PeakTable View
        /// <summary>
        /// Fills the peak-table columns from m_traceVec and copies the valid rows into the graph's
        /// peak annotations. With excursion on, the peak finder supplies candidate indices and
        /// GenPeakList ranks them. With excursion off, SortPeakList ranks raw samples and the
        /// threshold prunes the result. The display line then prunes further, and the table may be
        /// reordered by |X|.
        /// </summary>
        void UpdatePeakTableView() {
            if (m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value) {
                var peakExcur = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
                double peakThresh;
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value) {
                    peakThresh = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
                } else {
                    // Double.MinValue as the threshold lets BuildPeakList keep peaks at any level
                    // when the threshold is off.
                    peakThresh = Double.MinValue;
                }
                this.m_paramPeakSearch.BuildPeakList(m_traceVec, peakExcur, peakThresh);
                GenPeakList(m_traceVec, ref m_peakListX, ref m_peakListY, ref m_peakListT);

            } else {
                // SortPeakList writes NaN into m_traceVec around each found peak, so the buffer no
                // longer holds the full trace after this call; the next DrawResults reloads it.
                SortPeakList(m_traceVec, ref m_peakListX, ref m_peakListY, ref m_peakListT);
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value) {
                    PrunePeakList(ref m_peakListX, ref m_peakListY, ref m_peakListT,
                        m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value);
                }
            }
            // Display-line pruning runs after either path; rows below the line are set to NaN and
            // an empty string.
            if (m_data.SafeGet<IBooleanParameter>("DisplayLineState").Value) {
                PrunePeakList(ref m_peakListX, ref m_peakListY, ref m_peakListT,
                    m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue").Value);
            }

            // The reorder happens after pruning, so NaN rows take part in the |X| comparisons.
            if (this.m_peakSort.Value.Equals(PkSortType.AbsoluteMagnitudeYAxis)) {
                SortListByAbsX(ref m_peakListX, ref m_peakListY, ref m_peakListT);
            }
            int peaks = 0;
            // Rows are copied until the first NaN X; that row's index becomes the count and the
            // loop stops, so rows after it are not shown.
            for (int i = 0; i < m_peakListX.Size; ++i) {
                if (!Double.IsNaN(m_peakListX[i].Value)) {
                    if (XScaleTypeForCIR.Time.Equals(
                       m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {
                        this.m_AmpVsTimeGraph.PeakAnnot.Peaks[i].X = m_peakListX[i].Value;
                    } else {
                        // Distance values are in metres, and dividing by 3e8 places the annotation
                        // on the graph's time axis.
                        this.m_AmpVsTimeGraph.PeakAnnot.Peaks[i].X = m_peakListX[i].Value / 3e8;
                    }
                    this.m_AmpVsTimeGraph.PeakAnnot.Peaks[i].Y = m_peakListY[i].Value;
                    ++peaks;
                } else {
                    peaks = i;
                    break;
                }
            }
            // The count and the on/off state decide how many annotations the graph draws.
            this.m_AmpVsTimeGraph.PeakAnnot.NumPeaks = peaks;
            this.m_AmpVsTimeGraph.PeakAnnot.State =
                  m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value;
        }

        /// <summary>
        /// Ranks the finder's candidate indices by amplitude into at most TotalPeakNum rows,
        /// descending. Each round scans all candidates for the largest value below the previous
        /// round's pick, records its amplitude, its position within a single trace, and its
        /// transmitter label. Rows past the number of candidates are filled with NaN and empty
        /// labels.
        /// </summary>
        public void GenPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, ref IStringParameterArray TList) {
            {
                int RadioBW = (int)this.m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                double Ts;
                if(RadioBW == 1700000) {
                    Ts = 5.419847328244275e-07;
                } else {
                    Ts = 7.0 / 8.0 / RadioBW;
                }

                double HorzScale = Ts;

                double start_TV;
                // For a two-trace buffer the length is halved, so both layouts give -Ts *
                // m_traceLength / 2, the same origin OnTraceUpdated uses for the graph traces.
                if (srcTrace.Length == ((m_traceLength) * 2)) {
                    start_TV = -1 * (HorzScale * srcTrace.Length / 2) / 2;
                } else {
                    start_TV = -1 * (HorzScale * srcTrace.Length / 2);
                }

                // index holds each row's sample position within one trace, so Tx2 positions from
                // the second half are reduced by m_traceLength before becoming X values.
                int[] index = new int[TotalPeakNum];
                double prePeak = Double.MinValue;
                double preTime = Double.MaxValue;
                // Caps the number of rounds at the table size; fewer candidates give fewer rounds.
                int measurements = m_paramPeakSearch.PeakLength > TotalPeakNum ? TotalPeakNum : m_paramPeakSearch.PeakLength;

                // prePeak rises to the best value found in this round, and preTime caps each round
                // below the previous round's pick, so round i ends with the i-th largest distinct
                // amplitude. A candidate equal to an earlier pick is not selected again.
                for (int i = 0; i < measurements; i++) {
                    for (int j = 0; j < m_paramPeakSearch.PeakLength; j++) {
                        int inx = m_paramPeakSearch.Peaks[j];
                        // NaN samples are skipped explicitly; they would also fail the
                        // comparisons.
                        if (!Single.IsNaN(srcTrace[inx]) && srcTrace[inx] > prePeak && srcTrace[inx] < preTime) {
                            YList[i].Value = (double)srcTrace[inx];
                            // The position within its own trace is kept; the original inx still
                            // decides the Tx label below.
                            if (inx < m_traceLength) {
                                index[i] = inx;
                            } else {
                                index[i] = inx - m_traceLength;
                            }
                            prePeak = YList[i].Value;

                            // Labels follow the mode: SISO is always Tx1, MISO modes naming a
                            // transmitter use that one, and Alamouti with both traces shown uses
                            // the buffer half, first half Tx1 and second half Tx2.
                            if (this.m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.SISO)) {
                                TList[i].Value = "Tx1";
                            } else {
                                if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.MODE_TX1)) {
                                    TList[i].Value = "Tx1";
                                } else if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.MODE_TX2)) {
                                    TList[i].Value = "Tx2";
                                } else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX1)) {
                                    TList[i].Value = "Tx1";
                                } else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX2)) {
                                    TList[i].Value = "Tx2";
                                } else {
                                    if (inx < m_traceLength) {
                                        TList[i].Value = "Tx1";
                                    } else {
                                        TList[i].Value = "Tx2";
                                    }
                                }
                            }
                        }
                    }
                    // X is the sample's time from the trace origin, multiplied by 3e8 to give
                    // metres on the distance scale.
                    if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time)) {
                        XList[i].Value = start_TV + (index[i] * HorzScale);
                    } else {
                        XList[i].Value = (start_TV + (index[i] * HorzScale)) * 3e8;
                    }
                    // The row's amplitude becomes the upper bound for the next round, and prePeak
                    // resets so the next scan starts from the lowest double.
                    preTime = YList[i].Value;
                    prePeak = Double.MinValue;
                }

                // Unused rows are cleared so the table and UpdatePeakTableView see NaN where the
                // list ends.
                for (int i = measurements; i < TotalPeakNum; i++) {
                    YList[i].Value = Double.NaN;
                    XList[i].Value = Double.NaN;
                    TList[i].Value = "";
                }
            }
        }
        /// <summary>
        /// Ranks raw samples into exactly TotalPeakNum rows by descending amplitude, without a
        /// candidate list. After each pick it writes NaN into the samples within searchSymolchange
        /// positions on either side of the row's index, so the next rounds do not report
        /// neighbouring samples of the same peak. It changes srcTrace, which is m_traceVec.
        /// </summary>
        public void SortPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, ref IStringParameterArray TList) {
            int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
            int RadioBW = (int)this.m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            double SymbolT;
            if(RadioBW == 1700000) {
                SymbolT = 5.419847328244275e-07;
            } else {
                SymbolT = 7.0 / 8.0 / RadioBW;
            }
            // currSampleRate comes from the table below, keyed by radio bandwidth, carrier mode
            // and FFT size; 7.61e+6 is kept when the bandwidth matches no case.
            double currSampleRate = 7.61e+6;


            switch (RadioBW) {
                case 1700000:
                    if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.MODE_EXTENDED)) {
                        if (FFTSize == 8192) {
                            currSampleRate = 1.56e+6;
                        } else {
                            currSampleRate = 1.57e+6;
                        }
                    } else {
                        currSampleRate = 1.54e+6;
                    }
                    break;
	            case 5000000:
                    if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.MODE_EXTENDED)) {
                        if (FFTSize == 8192) {
                            currSampleRate = 4.82e+6;
                        } else {
                            currSampleRate = 4.85e+6;
                        }
                    } else {
                        currSampleRate = 	4.75e+6;
                    }
                    break;
	            case 6000000:
                    if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.MODE_EXTENDED)) {
                        if (FFTSize == 8192) {
                            currSampleRate = 5.79e+6;
                        } else {
                            currSampleRate = 5.83e+6;
                        }
                    } else {
                        currSampleRate = 5.71e+6;
                    }
                    break;
	            case 7000000:
                    if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.MODE_EXTENDED)) {
                        if (FFTSize == 8192) {
                            currSampleRate = 6.75e+6;
                        } else {
                            currSampleRate = 6.80e+6;
                        }
                    } else {
                        currSampleRate = 6.66e+6;
                    }
                    break;
	            case 8000000:
                    if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.MODE_EXTENDED)) {
                        if (FFTSize == 8192) {
                            currSampleRate = 7.71e+6;
                        } else {
                            currSampleRate = 7.77e+6;
                        }
                    } else {
                        currSampleRate = 7.61e+6;
                    }
                    break;
	            case 10000000:
                    if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.MODE_EXTENDED)) {
                        if (FFTSize == 8192) {
                            currSampleRate = 9.64e+6;
                        } else {
                            currSampleRate = 9.71e+6;
                        }
                    } else {
                        currSampleRate = 9.51e+6;
                    }
                    break;
            }

            // The period at that rate sets the blanking margin below.
            double symbolTime = 1.0 / currSampleRate;

            double start_TV;
            // The same origin rule as GenPeakList, so both builders give the same X for the same
            // index.
            if (srcTrace.Length == ((m_traceLength) * 2)) {
                start_TV = -1 * (SymbolT * srcTrace.Length / 2) / 2;
            } else {
                start_TV = -1 * (SymbolT * srcTrace.Length / 2);
            }

            // The period at currSampleRate must be at least the sample period, so the margin below
            // is at least 1.
            Debug.Assert(symbolTime >= SymbolT);
            // Number of neighbours blanked per side, truncated. For example, 8000000 in normal
            // carrier mode gives (1 / 7.61e6) / 1.09375e-7, about 1.20, so one sample on each
            // side.
            int searchSymolchange = (int)((symbolTime / SymbolT));

            int[] index = new int[TotalPeakNum];
            double preTime = Double.MaxValue;

            // Each row starts from the first sample's value and index 0. If no later sample
            // qualifies, the row keeps srcTrace[0] at index 0.
            for (int i = 0; i < TotalPeakNum; i++) {
                // The search below starts at j = 1, so this start value is the floor each row's
                // pick must beat.
                YList[i].Value = srcTrace[0];

                // Default label before the search: Tx2 when MISO shows Tx2, either as Alamouti
                // with the Tx2 display or as the Tx2 mode, otherwise Tx1. A found peak relabels
                // the row below.
                if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO)) {
                    if ((m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.ALAMOUTI) &&
                         m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX2)) ||
                        m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.MODE_TX2)) {
                        TList[i].Value = "Tx2";
                    } else {
                        TList[i].Value = "Tx1";
                    }
                } else {
                    TList[i].Value = "Tx1";
                }
                // Row 0 has no upper bound; later rows must stay strictly below the previous row's
                // amplitude, which also excludes the peak sample itself since it is not blanked.
                double prePeak;
                if (i == 0)
                    prePeak = Double.MaxValue;
                else
                    prePeak = YList[i - 1].Value;
                // Keeps the largest sample that beats the current pick and stays below both
                // bounds; preTime stays at Double.MaxValue here, so it never limits the search.
                for (int j = 1; j < srcTrace.Length; j++) {
                    if (!Single.IsNaN(srcTrace[j]) &&
                      YList[i].Value < srcTrace[j] && srcTrace[j] < prePeak && srcTrace[j] < preTime) {
                        YList[i].Value = srcTrace[j];
                        // The index is stored within its own trace; j still decides the Tx label.
                        if (j < m_traceLength) {
                            index[i] = j;
                        } else {
                            index[i] = j - m_traceLength;
                        }

                        if (this.m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.SISO)) {
                            TList[i].Value = "Tx1";
                        } else {
                            if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.MODE_TX1)) {
                                TList[i].Value = "Tx1";
                            } else if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.MODE_TX2)) {
                                TList[i].Value = "Tx2";
                            } else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX1)) {
                                TList[i].Value = "Tx1";
                            } else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MODE_TX2)) {
                                TList[i].Value = "Tx2";
                            } else {
                                // Only in Alamouti with both traces shown does the buffer half
                                // decide the label.
                                if (j < m_traceLength) {
                                    TList[i].Value = "Tx1";
                                } else {
                                    TList[i].Value = "Tx2";
                                }
                            }
                        }
                    }
                }
                // The X value here is in time, or in metres on the distance scale, as in
                // GenPeakList.
                XList[i].Value = start_TV + (index[i] * SymbolT);
                // Metres on the distance scale, matching GenPeakList.
                if (!XScaleTypeForCIR.Time.Equals(m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value)) {
                    XList[i].Value = XList[i].Value * 3e8;
                }
                // Remove the same symbol with a margin in the search list
                for (int j = 1; j <= searchSymolchange; j++) {
                    // Blanking uses the row's stored index, checked against both ends of the
                    // buffer.
                    int ind = index[i];
                    if (ind + j < srcTrace.Length) {
                        srcTrace[ind + j] = Single.NaN;
                    }
                    if (ind - j >= 0) {
                        srcTrace[ind - j] = Single.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Orders rows by ascending absolute X, swapping X, Y and T together so each row stays
        /// intact. For each i it compares against every later row and swaps whenever the later row
        /// is nearer zero, so slot i ends with the smallest |X| of the rest. Comparisons with NaN
        /// are false, so NaN rows are never swapped.
        /// </summary>
        public void SortListByAbsX(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, ref IStringParameterArray TList) {
            {
                double dTemp;
                string strTemp;

                // The outer loop stops one short of the end because the last slot is already
                // settled.
                for (int i = 0; i < XList.Size - 1; ++i) {
                    for (int j = i; j < XList.Size; ++j) {
                        if (Math.Abs(XList[i].Value) > Math.Abs(XList[j].Value)) {
                            dTemp = XList[i].Value;
                            XList[i].Value = XList[j].Value;
                            XList[j].Value = dTemp;

                            dTemp = YList[i].Value;
                            YList[i].Value = YList[j].Value;
                            YList[j].Value = dTemp;

                            strTemp = TList[i].Value;
                            TList[i].Value = TList[j].Value;
                            TList[j].Value = strTemp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears any of the TotalPeakNum rows whose amplitude is below the given level. NaN rows
        /// compare false and stay as they are.
        /// </summary>
        public void PrunePeakList(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, ref IStringParameterArray TList, double displayLine) {
            for (int i = 0; i < TotalPeakNum; ++i) {
                // For example, with a level of -50, a row at -55 is cleared and a row at -45 is
                // kept.
                if (YList[i].Value < displayLine) {
                    YList[i].Value = Double.NaN;
                    XList[i].Value = Double.NaN;
                    TList[i].Value = "";
                }
            }
        }

        /// <summary>
        /// Sets every row to NaN and an empty label; the row count comes from the X array and is
        /// applied to all three columns.
        /// </summary>
        private void ClearPeakTableView() {
            for (int i = 0; i < this.m_peakListX.Size; i++) {
                this.m_peakListX[i].Value = Double.NaN;
                this.m_peakListY[i].Value = Double.NaN;
                this.m_peakListT[i].Value = "";
            }
        }
        #endregion
    }
}
