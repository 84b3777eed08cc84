/*
 * Shows one amplitude trace against time or distance, taken from the ChanelAmpResponse list in the
 * measurement's data dictionary, and derives a peak list of ten slots from it. DrawResults is the
 * main path: it works out the time per sample, copies the response into m_traceVec and passes it
 * to the graph, applies the X and Y scales, and fills the peak table, guard-interval bar, display
 * line, threshold band and MER annotation. ControlActivate attaches the scale and display-line
 * handlers once and ControlInactivate detaches them; most handlers queue their redraw work through
 * SafeBeginInvoke. The peak routines write into the shared PeakListX and PeakListY parameter
 * arrays, and one of them overwrites trace samples with NaN.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using Agilent.SA.Graph;
using Agilent.SA.GpsaEngine;
using Agilent.SAPhysics;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [DesignerCategory("")]
	public class AmpvsTimeControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Number of peak slots written into the PeakListX and PeakListY arrays. The peak routines
        /// index entries 0 to 9, so both arrays need at least this many entries.
        /// </summary>
        private const int TotalPeakNum = 10;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private ISDBTEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Local float copy of the channel amplitude response, used by the graph and by the peak
        /// search. ReleaseResources and ControlInactivate set it to null and OnTraceUpdated
        /// rebuilds it. While it is null, auto Y scaling and the peak table are skipped.
        /// SortPeakList writes NaN into it.
        /// </summary>
        private Common.MemoryManager.SpannedArray<float> m_traceVec;
        /// <summary>
        /// Sample count of the last copied response. ScaleX uses it for the X extent, and
        /// DrawResults uses it for the graph's segment count and valid point count.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// X value of sample 0. It sits half the trace span before zero, so the trace is centred on
        /// zero.
        /// </summary>
        private double m_traceStart;


        /// <summary>
        /// The handlers are created once and kept in fields so that the same delegate instances can
        /// be attached and detached. This includes the short detach around the parameter writes in
        /// ScaleX, ScaleY, XScale_Changed and YScale_Changed.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_ScaleTypeValueChanged;
        private PeakTableDisplay m_AmpVsTimeGraph;
        /// <summary>
        /// Tracks whether the scale and display-line handlers are attached. ControlActivate
        /// attaches them only while it is 0, and ControlInactivate detaches them only while it is
        /// not 0, so repeated activation does not attach them twice.
        /// </summary>
        private int m_eventCount = 0;
        /// <summary>
        /// Seconds per trace sample. DrawResults computes it before OnTraceUpdated runs, and the
        /// trace start, X ranges and peak positions all scale from it.
        /// </summary>
        private double xDeltaStep;
        private EventHandler dirtyMarkerHandler;
        public delegate void AdjustScale();
        /// <summary>
        /// Graticule switch parameter; OnGraticuleUpdated copies its value to the graph.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// Per-trace drawing settings passed to the graph's draw engine in DrawResults, with one
        /// entry per trace slot.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = { GraphDrawType.Vector, GraphDrawType.Vector };
        private SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.LineSym, SymbolDrawType.NoSym };
        private float[] m_LineWidth = { 1, 1 };

        #region ParameterObject

        /// <summary>
        /// PeakSort signal
        /// </summary>
        private PeakSortEnumParam m_peakSort;
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;
        private IDoubleParameter m_PeakLimit;
        private IBooleanParameter m_PeakLimitState;
        private ParamPeakSearch m_paramPeakSearch;

        #endregion

        // Constructor part
        public AmpvsTimeControl(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Must run first because it creates m_AmpVsTimeGraph, which every following line uses.
            InitializeComponent();
                     
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            m_AmpVsTimeGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            m_AmpVsTimeGraph.XAxisTitle.Width = 120;

            // Replaces several defaults set in InitializeComponent. For example, NumOfTraces goes
            // from 18 to 1.
            m_AmpVsTimeGraph.YMin = -100;
            m_AmpVsTimeGraph.YRange = 100;
            m_AmpVsTimeGraph.NumOfTraces = 1;
            m_AmpVsTimeGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_AmpVsTimeGraph.Title = "Amptd";

            // Every Y side annotation is shown with two decimals.
            for (int i = 0; i < m_AmpVsTimeGraph.Graticule.YDivision; i++)
            {
                m_AmpVsTimeGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Starts with an empty buffer. OnTraceUpdated allocates a new one when the response
            // length differs.
            m_traceVec = new Common.MemoryManager.SpannedArray<float>(0);


            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_ScaleTypeValueChanged = new EventHandler(XScaleType_Changed);
            dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // Uses m_data and m_ParentDisplay, so it runs after both are assigned.
            InitializeParameters();

            // This is the only subscription that Dispose removes. The scale handlers are attached
            // and detached by ControlActivate and ControlInactivate instead.
            m_data.Presetted += m_data_Presetted;

            DefaultGraph = m_AmpVsTimeGraph;

            // These peak list arrays are the same objects that the peak routines fill by reference
            // and that UpdatePeakTableView reads back.
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            m_PeakLimit = m_data.SafeGet<IDoubleParameter>("DisplayLineValue");
            m_PeakLimitState = m_data.SafeGet<IBooleanParameter>("DisplayLineState");

            m_paramPeakSearch = new ParamPeakSearch();
        }

        /// <summary>
        /// Connects the graticule switch to OnGraticuleUpdated through the parent view's event
        /// connection manager rather than through ControlActivate.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, new EventHandler(OnGraticuleUpdated));
        }

        
        #region Auto-Generated Code
        /// <summary>
        /// The amplitude versus time graph.
        /// </summary>
        public PeakTableDisplay AmpVsTimeGraph
        {
            get { return m_AmpVsTimeGraph; }
        }

        /// <summary>
        /// Creates the graph control, gives it its designer defaults and docks it to fill this
        /// control. The constructor overrides several of these values afterwards.
        /// </summary>
        private void InitializeComponent()
        {

            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsTimeGraph = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay();
            this.SuspendLayout();

            // 
            // BorderPanel
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsTimeGraph
            // 
            this.m_AmpVsTimeGraph.AllowDrop = true;
            this.m_AmpVsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsTimeGraph.AnnotationOn = true;
            this.m_AmpVsTimeGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsTimeGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(NumberType.Numeric));
            this.m_AmpVsTimeGraph.AnnXTitle = "";
            this.m_AmpVsTimeGraph.AnnXVisible = false;
            this.m_AmpVsTimeGraph.AnnXYIsForeColor = true;
            this.m_AmpVsTimeGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsTimeGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(NumberType.Numeric));
            this.m_AmpVsTimeGraph.AnnYTitle = "";
            this.m_AmpVsTimeGraph.AnnYVisible = false;
            this.m_AmpVsTimeGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsTimeGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(BorderType.BorderBlack));
            this.m_AmpVsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsTimeGraph.DataCount = 18;
            this.m_AmpVsTimeGraph.DataXUnit = "";
            this.m_AmpVsTimeGraph.DataYUnit = "";
            this.m_AmpVsTimeGraph.DebugMask = 0;
            this.m_AmpVsTimeGraph.DebugName = "";
            this.m_AmpVsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsTimeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsTimeGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsTimeGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(BarDrawType.BarAllBlack));
            this.m_AmpVsTimeGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_AmpVsTimeGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(GraphDrawType.Vector));
            this.m_AmpVsTimeGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(DrawLimitType.ClipData));
            this.m_AmpVsTimeGraph.DrawLineWidth = 0.0F;
            this.m_AmpVsTimeGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(PointDrawType.Line));
            this.m_AmpVsTimeGraph.DrawShapeSize = 180;
            this.m_AmpVsTimeGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(ShapeDrawType.Cross));
            this.m_AmpVsTimeGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_AmpVsTimeGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(StateType.Circle));
            this.m_AmpVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(StateType.Circle));
            this.m_AmpVsTimeGraph.DrawSymStateSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(SymbolDrawType.DotSym));
            this.m_AmpVsTimeGraph.GraticuleOn = true;
            this.m_AmpVsTimeGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsTimeGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsTimeGraph.GridBorderLineWidth = 2.0F;
            this.m_AmpVsTimeGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(BorderType.BorderBlack));
            this.m_AmpVsTimeGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsTimeGraph.GridLineWidth = 1F;
            this.m_AmpVsTimeGraph.GridText = new string[] {
        ""};
            this.m_AmpVsTimeGraph.GridVisible = true;
            this.m_AmpVsTimeGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(GridDrawType.Axis));
            this.m_AmpVsTimeGraph.GridXMaxDecades = ((double)(10));
            this.m_AmpVsTimeGraph.GridXTicks = ((short)(10));
            this.m_AmpVsTimeGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(GridDrawType.Axis));
            this.m_AmpVsTimeGraph.GridYTicks = ((short)(10));
            this.m_AmpVsTimeGraph.IsChanged = false;
            this.m_AmpVsTimeGraph.IsCustomerMarker = false;
            this.m_AmpVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsTimeGraph.IsRefreshOnChanged = true;
            this.m_AmpVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsTimeGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsTimeGraph.MkrsCount = 0;
            this.m_AmpVsTimeGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(MkrShapeType.Inverted));
            this.m_AmpVsTimeGraph.MkrsIsCustom = true;
            this.m_AmpVsTimeGraph.MkrVisible = false;
            this.m_AmpVsTimeGraph.Name = "m_AmpVsTimeGraph";
            this.m_AmpVsTimeGraph.NumHDisplayLines = 2;
            this.m_AmpVsTimeGraph.NumOfTraces = 18;
            this.m_AmpVsTimeGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(XCoordType.Linear));
            this.m_AmpVsTimeGraph.SclXDataMax = ((double)(10000000));
            this.m_AmpVsTimeGraph.SclXDataMin = ((double)(1000000));
            this.m_AmpVsTimeGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(XAxisType.Bottom));
            this.m_AmpVsTimeGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(YCoordType.Linear));
            this.m_AmpVsTimeGraph.SclYMax = ((double)(0));
            this.m_AmpVsTimeGraph.SclYMin = ((double)(-120));
            this.m_AmpVsTimeGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(YAxisType.Left));
            this.m_AmpVsTimeGraph.SelectedMarker = 1;
            this.m_AmpVsTimeGraph.SelectedTrace = 1;
            this.m_AmpVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsTimeGraph.TabIndex = 2;
            this.m_AmpVsTimeGraph.Title = "";
            this.m_AmpVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 11F, FontStyle.Bold);
            this.m_AmpVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            this.m_AmpVsTimeGraph.YUnitConversion = unitConversion1;
            m_AmpVsTimeGraph.MerLabel.Text = "MER (Data):";            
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
    	#endregion Auto-Generated Code

        /// <summary>
        /// Removes the Presetted subscription so the data dictionary no longer holds this control's
        /// handler. It then disposes the designer components before the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_data != null)
                {
                    m_data.Presetted -= m_data_Presetted;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Parameter event handling function.
        void m_data_Presetted(object sender, System.EventArgs e)
        {
            // Amp Vs Time
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
            {
                // After a preset, the peak table is put in time mode when the X scale type is Time
                // and in its frequency-domain mode otherwise. XScaleType_Changed makes the same
                // choice.
                m_ParentDisplay.PeakTableView.IsFreqDomain = false;
            }
            else
            {
                m_ParentDisplay.PeakTableView.IsFreqDomain = true;
            }
        }

        /// <summary>
        /// Releases all resources used by this display.
        /// </summary>
        public void ReleaseResources()
        {
            // After this call, OnTraceUpdated must allocate a new buffer. Until it does, auto Y
            // scaling returns early and DrawResults skips the peak table.
            m_traceVec = null;
            m_AmpVsTimeGraph.Traces.ReleaseResources();
        }

        public void ControlActivate()
        {
            // The dirty marker handler is attached on every activation and removed on every
            // inactivation. It is also called once immediately so that the marker matches the
            // parameter's current value.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The remaining handlers are attached only on the first activation, while the counter
            // is 0.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                #region XScaleConnections

                IDoubleParameter XRefValueTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                IDoubleParameter XScaleDivTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                IEnumParameter XRefPositionTime = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                IBooleanParameter XAutoScalingTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

                XRefValueTime.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivTime.AfterValueChanged += m_XScale_ChangedHandler;
                XRefPositionTime.AfterValueChanged += m_XScale_ChangedHandler;
                XAutoScalingTime.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // The distance-scale parameters share the X scale handler. The reference position
                // and auto-scale switch named for time are also used in distance mode.
                IDoubleParameter XRefValueDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                IDoubleParameter XScaleDivDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                XRefValueDistance.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivDistance.AfterValueChanged += m_XScale_ChangedHandler;
                
                IEnumParameter XScaleType = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                XScaleType.AfterValueChanged += m_ScaleTypeValueChanged;
                #endregion

                #region YScaleConnections

                IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                IBooleanParameter YAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                YRefPosition.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;

                #endregion
                
                // These are new delegate instances. Removing them in ControlInactivate still works
                // because delegates with the same target and method compare equal.
                m_PeakLimit.AfterValueChanged += new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged += new EventHandler(DisplayLineStateChanged);
            }
            
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= dirtyMarkerHandler;
            // Dropping the buffer here means the next DrawResults copies the response again.
            m_traceVec = null;
            // Detaches the same set of handlers that ControlActivate attached, but only while an
            // activation is outstanding.
            if (m_eventCount != 0)
            {
                m_eventCount--;
                #region XScaleConnections

                IDoubleParameter XRefValueTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                IDoubleParameter XScaleDivTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                IEnumParameter XRefPositionTime = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                IBooleanParameter XAutoScalingTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

                XRefValueTime.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivTime.AfterValueChanged -= m_XScale_ChangedHandler;
                XRefPositionTime.AfterValueChanged -= m_XScale_ChangedHandler;
                XAutoScalingTime.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter XRefValueDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                IDoubleParameter XScaleDivDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                XRefValueDistance.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivDistance.AfterValueChanged -= m_XScale_ChangedHandler;

                IEnumParameter XScaleType = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                XScaleType.AfterValueChanged -= m_ScaleTypeValueChanged;
                #endregion

                #region YScaleConnections

                IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                IBooleanParameter YAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                YRefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                #endregion
                
                m_PeakLimit.AfterValueChanged -= new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged -= new EventHandler(DisplayLineStateChanged);
            }
            
        }


        /// <summary>
        /// Rebuilds the whole display from the data dictionary: time step, trace, scales, peak
        /// table, guard-interval bar, display and threshold lines, and the MER annotation.
        /// XScaleType_Changed calls it inside SafeBeginInvoke.
        /// </summary>
        public void DrawResults()
        {
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
            {
                m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            }
            else
            {
                m_AmpVsTimeGraph.XAxisTitle.Text = "Distance";
            }
            
            // Gives the segment duration in seconds by Mode, then scales it by 6000000 divided by
            // the Radio BW value. Mode 1 gives 252e-6. If Radio BW casts to 6000000 the value
            // stays 252e-6, and if it casts to 8000000 it becomes 189e-6. Mode values other than 1
            // and 2 use 1008e-6.
            double SegmentDuration;
            switch ((int)m_data.SafeGet<IEnumParameter>("Mode").Value)
            {
                case 1:
                    SegmentDuration = 252.0 / 1000000;
                    break;

                case 2:
                    SegmentDuration = 504.0 / 1000000;
                    break;

                case 3:
                default:
                    SegmentDuration = 1008.0 / 1000000;
                    break;
            }

            SegmentDuration = SegmentDuration * 6 * 1000000 / (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            int segmentLength;
            // The sample count is the response length when the list exists and has more than one
            // value, and the FFT Size value otherwise. xDeltaStep is the duration divided by that
            // count; for example, 252e-6 over 2048 samples is about 1.23e-7 s.
            if (m_data.SafeGet<SAListParameter<float>>("ChanelAmpResponse") != null && m_data.SafeGet<SAListParameter<float>>("ChanelAmpResponse").Value.Length > 1)
            {
                segmentLength = m_data.SafeGet<SAListParameter<float>>("ChanelAmpResponse").Value.Length;
            }
            else
            {
                segmentLength = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
            }

            xDeltaStep = SegmentDuration / segmentLength;
            // Needs xDeltaStep from the step above. It also sets m_traceLength, which the graph
            // settings below read.
            OnTraceUpdated();

            m_AmpVsTimeGraph.CData[0].SegCount = m_traceLength;
            m_AmpVsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_AmpVsTimeGraph.CDraw.ShapeSize = 30;
            m_AmpVsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_AmpVsTimeGraph.CDraw.LineWidth = m_LineWidth;

            m_AmpVsTimeGraph.CScale.IsAvgCalc = true;
            m_AmpVsTimeGraph.CDraw.AvgColor = m_AmpVsTimeGraph.Themes.NormalAnnotColor;
            m_AmpVsTimeGraph.CDraw.AvgLineWidth = 1.5F;
            m_AmpVsTimeGraph.CData.PointsPerSymbol = 1;
            m_AmpVsTimeGraph.CData.XPointsPerSymbol = 1;

            // When the buffer is null, the trace's valid point count is left unchanged.
            if (m_traceVec != null)
                m_AmpVsTimeGraph.Traces[0].NumValidPoints = m_traceLength;
            m_AmpVsTimeGraph.Traces[0].On = true;

            // X is scaled first, then Y. ScaleY's auto branch returns early while the buffer is
            // null.
            ScaleX();
            ScaleY();

            // The peak search runs only with a non-empty buffer, which SortPeakList needs because
            // it reads element 0.
            if (m_traceVec != null && m_traceVec.Length != 0 && m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value)
            {
                UpdatePeakTableView();
            }

            m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowMarginPercent = 1;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarVisible = m_data.SafeGet<IBooleanParameter>("Bar Graph On").Value;
            m_AmpVsTimeGraph.DrawBarGraphEVM.Visible = m_data.SafeGet<IBooleanParameter>("Bar Graph On").Value;
            m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowVisible = false;

            // For the guard-interval bar, a second duration is chosen by Mode and scaled by Radio
            // BW as above. It is then divided by the GI value over 4 in integer arithmetic to give
            // the bar width.
            double SegmentDuration1;
            switch ((int)m_data.SafeGet<IEnumParameter>("Mode").Value)
            {
                case 1:
                    SegmentDuration1 = 252.0 / 4000000;
                    break;

                case 2:
                    SegmentDuration1 = 252.0 / 2000000;
                    break;

                case 3:
                default:
                    SegmentDuration1 = 252.0 / 1000000;
                    break;
            }

            SegmentDuration1 = SegmentDuration1 * 6 * 1000000 / (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            // If GI casts to 8, the divisor is 2. With SegmentDuration1 = 252e-6 the width is
            // 126e-6 and the bar starts centred at 63e-6. GI3 then moves the left edge to 63e-6 -
            // 3*126e-6/8 = 15.75e-6.
            double SegmentDuration2 = SegmentDuration1 / ((int)m_data.SafeGet<IEnumParameter>("GI").Value / 4);
            double BarLeftPosition = SegmentDuration2 / 2;
            string BarLeftName = string.Empty;
            string BarRightName = string.Empty;
            // Each start option GIk, for k from 0 to 8, subtracts k eighths of the width and
            // labels the edges -k/8 GI and +(8-k)/8 GI. GI0 is written as 0 and GI, and GI8 as -GI
            // and 0. Any other value leaves the bar centred with empty labels.
            switch ((FFTStartPosEnum)m_data.SafeGet<IEnumParameter>("FFTStartPos").Value)
            {
                case FFTStartPosEnum.GI0:
                    BarLeftPosition -= 0;
                    BarLeftName = "0";
                    BarRightName = "GI";
                    break;
                case FFTStartPosEnum.GI1:
                    BarLeftPosition -= 1 * SegmentDuration2 / 8;
                    BarLeftName = "-1/8 GI";
                    BarRightName = "+7/8 GI";
                    break;
                case FFTStartPosEnum.GI2:
                    BarLeftPosition -= 2 * SegmentDuration2 / 8;
                    BarLeftName = "-2/8 GI";
                    BarRightName = "+6/8 GI";
                    break;
                case FFTStartPosEnum.GI3:
                    BarLeftPosition -= 3 * SegmentDuration2 / 8;
                    BarLeftName = "-3/8 GI";
                    BarRightName = "+5/8 GI";
                    break;
                case FFTStartPosEnum.GI4:
                    BarLeftPosition -= 4 * SegmentDuration2 / 8;
                    BarLeftName = "-4/8 GI";
                    BarRightName = "+4/8 GI";
                    break;
                case FFTStartPosEnum.GI5:
                    BarLeftPosition -= 5 * SegmentDuration2 / 8;
                    BarLeftName = "-5/8 GI";
                    BarRightName = "+3/8 GI";
                    break;
                case FFTStartPosEnum.GI6:
                    BarLeftPosition -= 6 * SegmentDuration2 / 8;
                    BarLeftName = "-6/8 GI";
                    BarRightName = "+2/8 GI";
                    break;
                case FFTStartPosEnum.GI7:
                    BarLeftPosition -= 7 * SegmentDuration2 / 8;
                    BarLeftName = "-7/8 GI";
                    BarRightName = "+1/8 GI";
                    break;
                case FFTStartPosEnum.GI8:
                    BarLeftPosition -= 8 * SegmentDuration2 / 8;
                    BarLeftName = "-GI";
                    BarRightName = "0";
                    break;
            }

            m_AmpVsTimeGraph.DrawBarGraphEVM.X = BarLeftPosition;
            m_AmpVsTimeGraph.DrawBarGraphEVM.DispBW = SegmentDuration2;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarLeftText = BarLeftName;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarRightText = BarRightName;

            // The display line state, value and label are copied here as well as in their change
            // handlers, so a full redraw restores them.
            m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = ((Keysight.SA.Data.IParameter)m_PeakLimit).FormattedValue;

            // The excursion band is shown only while the threshold line is shown. When it is,
            // PkThresholdChanged refreshes the threshold value, its label and the band limits.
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
            m_AmpVsTimeGraph.RefreshAnnotation = true;

            // The MER annotation is shown only when both the screen and the system annotation
            // switches are on.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_AmpVsTimeGraph.MerLabel.Visible = true;
                m_AmpVsTimeGraph.MerValue.Visible = true;
                m_AmpVsTimeGraph.MerUnit.Visible = true;
            }
            else
            {
                m_AmpVsTimeGraph.MerLabel.Visible = false;
                m_AmpVsTimeGraph.MerValue.Visible = false;
                m_AmpVsTimeGraph.MerUnit.Visible = false;
            }

            // Shows --- when the MERvsData parameter is not found.
            if (m_data.SafeGet<IDoubleParameter>("MERvsData") != null)
                m_AmpVsTimeGraph.MerValue.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MERvsData"));
            else
                m_AmpVsTimeGraph.MerValue.Text = "---";
        }
		
        /// <summary>
        /// Event when trace updated.
        /// </summary>
        private void OnTraceUpdated()
        {
            // If the response is missing or null, the buffer, the length and the graph trace stay
            // as they were.
            SAListParameter<float> ChanelAmpResponse = null;
            if (m_data.Contains("ChanelAmpResponse"))
            {
                ChanelAmpResponse = m_data.SafeGet<SAListParameter<float>>("ChanelAmpResponse");
            }

            if (ChanelAmpResponse == null)
            {
                return;
            }

            // Centres the trace on zero. With 8 samples of 1e-6 s, the start is -4e-6 s and the
            // last sample lands at 3e-6 s.
            m_traceLength = ChanelAmpResponse.Value.Length;
            m_traceStart = ((-xDeltaStep) * m_traceLength) / 2;

            if ((ChanelAmpResponse != null) && (ChanelAmpResponse.Value.Length >= m_traceLength))
            {
                // Reuses the buffer when the length is unchanged. A null buffer or a new length
                // gets a fresh allocation.
                if (m_traceVec == null || m_traceVec.Length != m_traceLength)
                {
                    m_traceVec = new SpannedArray<float>(m_traceLength);
                }

                for (int i = 0; i < m_traceLength; i++)
                {
                    m_traceVec[i] = ChanelAmpResponse.Value[i];
                }
                // Passes the start, step, data and the sample count (twice) to the graph's first
                // trace.
                m_AmpVsTimeGraph.Traces[0].Update(m_traceStart, xDeltaStep, m_traceVec, m_traceLength, m_traceLength);
            }
        }
        /// <summary>
        /// Shows or hides the display line and forces an annotation refresh.
        /// </summary>
        private void DisplayLineStateChanged(object sender, EventArgs e)
        {
            m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// Copies the new value and formatted text to the line, and refreshes annotations only
        /// while the line is visible.
        /// </summary>
        private void DisplayLineValueChanged(object sender, EventArgs e)
        {
            m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = ((Keysight.SA.Data.IParameter)m_PeakLimit).FormattedValue;
            if (m_AmpVsTimeGraph.DisplayLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }
        /// <summary>
        /// Returns at once while the threshold line is hidden. Otherwise it copies the
        /// PeakThreshold value and formatted text to the line, then updates the excursion band,
        /// which is drawn from the same threshold.
        /// </summary>
        private void PkThresholdChanged(object sender, System.EventArgs e)
        {
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
            {
                return;
            }

            m_AmpVsTimeGraph.PkThreshLine.Value = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PkThreshLine.Label.FormatedString = ((Keysight.SA.Data.IParameter)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold")).FormattedValue;
            
            PkExcursionChanged(sender, e);
            
            if (m_AmpVsTimeGraph.PkThreshLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// The band runs from the threshold up to the threshold plus the excursion; threshold -60
        /// and excursion 6 give a band from -60 to -54. Nothing changes when PeakExcursion is not
        /// found.
        /// </summary>
        private void PkExcursionChanged(object sender, System.EventArgs e)
        {
            if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null)
            {
                return;
            }

            m_AmpVsTimeGraph.PeakExcDisplay.TopY =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value +
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;

            m_AmpVsTimeGraph.PeakExcDisplay.BottomwY =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;

            m_AmpVsTimeGraph.PeakExcDisplay.Label.FormatedString =
                ((Keysight.SA.Data.IParameter)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion")).FormattedValue;
            
            if (m_AmpVsTimeGraph.PeakExcDisplay.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }     
        /// <summary>
        /// Switches the peak table domain as m_data_Presetted does, then runs a full DrawResults so
        /// that the axis title, scales and peak positions follow the new unit. All of it is queued
        /// through SafeBeginInvoke.
        /// </summary>
        public void XScaleType_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {
                    m_ParentDisplay.PeakTableView.IsFreqDomain = false;
                }
                else
                {
                    m_ParentDisplay.PeakTableView.IsFreqDomain = true;
                }
                DrawResults();
            });
        }
        /// <summary>
        /// When the sender's string form contains s or m and X auto scaling is on, auto scaling is
        /// switched off. The auto handler is detached around that write so XAutoScale_Changed does
        /// not run ScaleX. AdjustXScale then applies the stored values.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter XAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
            if (sender.ToString().Contains("s") || sender.ToString().Contains("m"))
			{
				if (XAutoScaling.Value)
				{
					XAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
					XAutoScaling.Value = false;
					XAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
				}
			}
            this.SafeBeginInvoke(delegate()
            {
                AdjustXScale();
            });
        }

        /// <summary>
        /// ScaleX chooses the auto or manual path from the switch itself.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                ScaleX();
            });
        }

        /// <summary>
        /// Same pattern as XScale_Changed for Y. A sender string containing dB switches Y auto
        /// scaling off without triggering YAutoScale_Changed, and AdjustYScale then applies the
        /// stored values.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter YAutoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            if (sender.ToString().Contains("dB"))
            {
                if (YAutoScale.Value)
                {
                    YAutoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    YAutoScale.Value = false;
                    YAutoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }

            this.SafeBeginInvoke(delegate()
            {
                AdjustYScale();
            });         
        }

        /// <summary>
        /// ScaleY chooses the auto or manual path from the switch.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {            
            this.SafeBeginInvoke(delegate()
            {
                ScaleY();   
            });
        }

        /// <summary>
        /// In auto mode, the X range is derived from the trace, and the matching reference and
        /// per-division values are written back into the parameters. In manual mode, AdjustXScale
        /// reads those parameters instead.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter XAutoScaleState = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
            if (XAutoScaleState.Value)
            {
                IDoubleParameter XRefValue;
                IDoubleParameter XScaleDiv;
                IEnumParameter XRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {
                    XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                    XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
                    // Halves the sample count in integer arithmetic. 8 samples at 1e-6 s give
                    // -4e-6 to 3e-6, so the per-division value becomes 7e-7. An odd count of 7
                    // gives -3e-6 to 2e-6.
                    double xMin = (((-m_traceLength) / 2) * xDeltaStep);
                    double xMax = (((m_traceLength / 2) - 1) * xDeltaStep);
                    m_AmpVsTimeGraph.SetUpXRange(xMin, xMax);

                    double xLeftValue = xMin;
                    double xRightValue = xMax;
                    string xLeftUnit = "s";
                    string xRightUnit = "s";
                    GetValue_Unit(ref xLeftValue, ref xLeftUnit);
                    GetValue_Unit(ref xRightValue, ref xRightUnit);
                    m_AmpVsTimeGraph.XLeftText.Value = xLeftValue;
                    m_AmpVsTimeGraph.XRightText.Value = xRightValue;
                    m_AmpVsTimeGraph.XLeftText.Unit = xLeftUnit;
                    m_AmpVsTimeGraph.XRightText.Unit = xRightUnit;

                    int xpositionNum = (int)XRefPosition.Value;
                    // The handlers are detached during these writes so they do not reach
                    // XScale_Changed, which would switch auto scaling off.
                    XRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv.Value = (xMax - xMin) / 10;
                    // Position value 5 puts the reference half the trace past xMin, which is 0 in
                    // the 8-sample example. Other values put it that many divisions to the right
                    // of xMin.
                    if (xpositionNum == 5)
                    {
                        XRefValue.Value = xMin + m_traceLength / 2 * xDeltaStep;
                    }
                    else
                    {
                        XRefValue.Value = xMin + XScaleDiv.Value * xpositionNum;

                    }

                    XRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                    XScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                }
                else
                {
                    XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                    XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                    double xMin = (((-m_traceLength) / 2) * xDeltaStep);
                    double xMax = (((m_traceLength / 2) - 1) * xDeltaStep);
                    // The graph range stays in seconds. Only the labels and parameters use metres,
                    // through the factor 300000000, which AdjustXScale divides back out.
                    m_AmpVsTimeGraph.SetUpXRange(xMin, xMax);

                    xMin = xMin * 300000000;
                    xMax = xMax * 300000000;
                    double xLeftValue = xMin;
                    double xRightValue = xMax;
                    string xLeftUnit = "m";
                    string xRightUnit = "m"; 
                    GetDistanceValue_Unit(ref xLeftValue, ref xLeftUnit);
                    GetDistanceValue_Unit(ref xRightValue, ref xRightUnit);
                    m_AmpVsTimeGraph.XLeftText.Value = xLeftValue;
                    m_AmpVsTimeGraph.XRightText.Value = xRightValue;
                    m_AmpVsTimeGraph.XLeftText.Unit = xLeftUnit;
                    m_AmpVsTimeGraph.XRightText.Unit = xRightUnit;

                    int xpositionNum = (int)XRefPosition.Value;
                    XRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv.Value = ((xMax - xMin) / 10);
                    if (xpositionNum == 5)
                    {
                        XRefValue.Value = xMin + m_traceLength / 2 * xDeltaStep * 300000000;
                    }
                    else
                    {
                        XRefValue.Value = xMin + XScaleDiv.Value * xpositionNum;
                    }

                    XRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                    XScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                }
                m_AmpVsTimeGraph.Refresh(RefreshType.All);
                m_AmpVsTimeGraph.Refresh(RefreshType.Areas);
            }
            else
            {
                AdjustXScale();
            }
        }
        /// <summary>
        /// Auto mode fixes the top at 5 and the bottom 10 below the display line value. With the
        /// line at -40, the range is -50 to 5, the division is 5.5 and the reference is 5 minus 5.5
        /// times the position value. Manual mode applies the stored parameters.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter YAutoScaleState = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.Linear;
            if (YAutoScaleState.Value)
            {
                IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                // Without a buffer, the auto Y scale is left as it is.
                if (m_traceVec == null)
                {
                    return;
                }

                double yMax, yMin;
                int yPositionNum = (int)YRefPosition.Value;

                yMax = 5;
                yMin = m_PeakLimit.Value - 10;
                m_AmpVsTimeGraph.SetUpYRange(yMin, yMax);
               
                // Detached during the writes so that YScale_Changed does not switch auto scaling
                // off.
                YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.Value = (yMax - yMin) / 10;
                YRefValue.Value = yMax - YScaleDiv.Value * yPositionNum;
                YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();

                m_AmpVsTimeGraph.Refresh(RefreshType.All);
                m_AmpVsTimeGraph.Refresh(RefreshType.Areas);
            }
            else
            {
                m_AmpVsTimeGraph.CScale.YStyle = YAxisType.Left;
                AdjustYScale();
            }
        }
        /// <summary>
        /// Builds the range from the reference value and per-division value around the reference
        /// position. Left starts at the reference, Center spans 5 divisions on either side, and
        /// Right ends at the reference; other positions fall back to -420 to 420. For example,
        /// Center with reference 0 and division 1e-6 gives -5e-6 to 5e-6, labelled -5 us and 5 us.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter XRefValue;
            IDoubleParameter XScaleDiv;
            IEnumParameter XRefPositionParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
            {
                XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
                XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");

                double xMin, xMax;
                switch ((XRefPosition)XRefPositionParam.Value)
                {
                    case XRefPosition.Left:
                        xMin = XRefValue.Value;
                        xMax = xMin + 10 * XScaleDiv.Value;
                        break;

                    case XRefPosition.Center:
                        xMin = XRefValue.Value - 5 * XScaleDiv.Value;
                        xMax = xMin + 10 * XScaleDiv.Value;
                        break;

                    case XRefPosition.Right:
                        xMin = XRefValue.Value - 10 * XScaleDiv.Value;
                        xMax = XRefValue.Value;
                        break;

                    default:
                        xMin = -420;
                        xMax = 420;
                        break;
                }
                m_AmpVsTimeGraph.SetUpXRange(xMin, xMax);
                
                double xLeftValue = xMin;
                double xRightValue = xMax;
                string xLeftUnit = "s";
                string xRightUnit = "s"; 
                GetValue_Unit(ref xLeftValue, ref xLeftUnit);
                GetValue_Unit(ref xRightValue, ref xRightUnit);
                m_AmpVsTimeGraph.XLeftText.Value = xLeftValue;
                m_AmpVsTimeGraph.XRightText.Value = xRightValue;
                m_AmpVsTimeGraph.XLeftText.Unit = xLeftUnit;
                m_AmpVsTimeGraph.XRightText.Unit = xRightUnit;     
            }
            else
            {
                XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");

                double xMin, xMax;
                switch ((XRefPosition)XRefPositionParam.Value)
                {
                    case XRefPosition.Left:
                        xMin = XRefValue.Value;
                        xMax = xMin + 10 * XScaleDiv.Value;
                        break;

                    case XRefPosition.Center:
                        xMin = XRefValue.Value - 5 * XScaleDiv.Value;
                        xMax = xMin + 10 * XScaleDiv.Value;
                        break;

                    case XRefPosition.Right:
                        xMin = XRefValue.Value - 10 * XScaleDiv.Value;
                        xMax = XRefValue.Value;
                        break;

                    default:
                        xMin = -420;
                        xMax = 420;
                        break;
                }
                // Distance parameters are in metres, so the range is divided by 300000000 to
                // return to the graph's seconds. The labels keep the metre values.
                m_AmpVsTimeGraph.SetUpXRange(xMin/300000000, xMax/300000000);
                
                double xLeftValue = xMin;
                double xRightValue = xMax;
                string xLeftUnit = "m";
                string xRightUnit = "m"; 
                GetDistanceValue_Unit(ref xLeftValue, ref xLeftUnit);
                GetDistanceValue_Unit(ref xRightValue, ref xRightUnit);
                m_AmpVsTimeGraph.XLeftText.Value = xLeftValue;
                m_AmpVsTimeGraph.XRightText.Value = xRightValue;
                m_AmpVsTimeGraph.XLeftText.Unit = xLeftUnit;
                m_AmpVsTimeGraph.XRightText.Unit = xRightUnit;
            }

            m_AmpVsTimeGraph.Refresh(RefreshType.All);
            m_AmpVsTimeGraph.Refresh(RefreshType.Areas);
        }
        /// <summary>
        /// Applies the stored Y reference, per-division value and reference position through
        /// GraphScale on a linear axis, then updates the reference annotation.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            IDoubleParameter YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
            IEnumParameter YRefPositionParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.Linear;
            GraphScale.AdjustYScale(m_AmpVsTimeGraph, YRefValue.Value, YScaleDiv.Value, (YRefPosition)YRefPositionParam.Value);

            UpdateYrefAnnot();

            m_AmpVsTimeGraph.Refresh(RefreshType.All);
            m_AmpVsTimeGraph.Refresh(RefreshType.Areas);
        }

        /// <summary>
        /// The Y reference annotation always uses dB and shows the stored reference value.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");

            m_AmpVsTimeGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.dB;
            m_AmpVsTimeGraph.YRef.Value = YRefValue.Value;			
        }

        /// <summary>
        /// Handler for the DirtyMarker changed event.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // The parameter is read inside the queued call, so the marker reflects the value
            // current when the call runs.
            this.SafeBeginInvoke(delegate()
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_AmpVsTimeGraph.DirtyMarker.Visible = dirtyMarker.Value;

                // Update the view
                m_AmpVsTimeGraph.Invalidate();
            });
        }

        /// <summary>
        /// EvmGraticuleState updated.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                m_AmpVsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }

        /// <summary>
        /// Switches to an appropriate magnitude based on the provided value.
        /// </summary>
        /// <param name="val">Value to Magnitude update, updated in the argument.</param>
        /// <param name="u">Magnitude that the value is converted to, updated in the argument.</param>
        private void GetValue_Unit(ref double val, ref string u)
        {
            // Picks the largest unit that keeps the magnitude at 1 or more. 5e-7 becomes 500 ns,
            // 3e-6 becomes 3 us and 0.5 becomes 500 ms. Values of 1 or more keep the caller's
            // unit, and zero ends up as 0 ns.
            if (Math.Abs(val) < 0.001 * 0.001)
            {
                val *= 1000000000;
                u = "ns";
            }
            else if (Math.Abs(val) < 0.001)
            {
                val *= 1000000;
                u = "us";
            }
            else if (Math.Abs(val) < 1)
            {
                val *= 1000;
                u = "ms";
            }
        }

        /// <summary>
        /// Switches to an appropriate magnitude based on the provided value.
        /// </summary>
        /// <param name="val">Value to Magnitude update, updated in the argument.</param>
        /// <param name="u">Magnitude that the value is converted to, updated in the argument.</param>
        private void GetDistanceValue_Unit(ref double val, ref string u)
        {
            // Magnitudes of 1000 or more become km; 1500 gives 1.5 km and -1200 gives -1.2 km.
            // Smaller values stay in m. A NaN value matches neither test and keeps the caller's
            // unit.
            if (Math.Abs(val) >= 1000)
            {
                val /= 1000;
                u = "km";
            }
            else if (Math.Abs(val) < 1000)
            {
                val *= 1;
                u = "m";
            }
        }
        
        /// <summary>
        /// Has two search paths. With peak excursion on, GenPeakList ranks the candidates from
        /// ParamPeakSearch. Otherwise SortPeakList picks the ten highest samples itself, and the
        /// threshold, when on, prunes the result. The display line then prunes further, and the
        /// abscissa sort reorders the list by distance from zero.
        /// </summary>
        private void UpdatePeakTableView()
        {
            if (m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value)
            {
                double PeakExcursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
                double peakThreshold;
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value)
                {
                    peakThreshold = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
                }
                else
                {
                    // With the threshold off, double.MinValue lets every candidate through.
                    peakThreshold = double.MinValue;
                }

                m_paramPeakSearch.BuildPeakList(m_traceVec, PeakExcursion, peakThreshold);
                GenPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);
            }
            else
            {
                SortPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);

                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value)
                {
                    PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value);
                }
            }

            if (m_data.SafeGet<IBooleanParameter>("DisplayLineState").Value)
            {
                PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue").Value);
            }

            if (m_peakSort.Value.Equals(PkSortType.ABScissa))
            {
                SortListByAbsX(ref m_peakListX, ref m_peakListY);
            }

            int ErrVec = 0;
            // Copying into the annotation stops at the first NaN slot, and NumPeaks is the number
            // of entries copied before it.
            for (int numpkpt = 0; numpkpt < m_peakListX.Size; numpkpt++)
            {
                if (!double.IsNaN(m_peakListX[numpkpt].Value))
                {
                    if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                    {
                        m_AmpVsTimeGraph.PeakAnnot.Peaks[numpkpt].X =
                            m_peakListX[numpkpt].Value;
                    }
                    else
                    {
                        // In distance mode the list holds metres, so the annotation gets the value
                        // divided by 300000000 to match the graph's seconds axis.
                        m_AmpVsTimeGraph.PeakAnnot.Peaks[numpkpt].X =
                            m_peakListX[numpkpt].Value / 300000000;
                    }
                    m_AmpVsTimeGraph.PeakAnnot.Peaks[numpkpt].Y = m_peakListY[numpkpt].Value;
                    ErrVec = ErrVec + 1;
                }
                else
                {
                    ErrVec = numpkpt;
                    break;
                }
            }
            m_AmpVsTimeGraph.PeakAnnot.NumPeaks = ErrVec;
            m_AmpVsTimeGraph.PeakAnnot.State = m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value;
        }

        /// <summary>
        /// Ranks ParamPeakSearch's candidate indices by trace value, highest first, up to ten. Each
        /// round scans every candidate for the largest value strictly below the previous pick, so
        /// values -20, -35 and -12 come out as -12, -20, -35. Tied values are listed once because
        /// the comparison is strict. Unused slots are set to NaN.
        /// </summary>
        public void GenPeakList(Common.MemoryManager.SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            // Uses the same zero-centred origin as OnTraceUpdated, so index i maps to xMin + i *
            // xDeltaStep.
            double xMin = (((-xDeltaStep) * srcTrace.Length) / 2);
            int[] yPtr = new int[TotalPeakNum];
            double min_val = double.MinValue;
            double max_val = double.MaxValue;
            int peaks = (m_paramPeakSearch.PeakLength > TotalPeakNum) ? TotalPeakNum : m_paramPeakSearch.PeakLength;

            for (int j = 0; j < peaks; j++)
            {
                for (int i = 0; i < m_paramPeakSearch.PeakLength; i++)  
                {
                    int tmp = m_paramPeakSearch.Peaks[i];
                    if (!float.IsNaN(srcTrace[tmp]) && srcTrace[tmp] > min_val && srcTrace[tmp] < max_val)
                    {
                        YList[j].Value = (double)srcTrace[tmp];
                        yPtr[j] = tmp;
                        min_val = YList[j].Value;
                    }
                }
                if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {
                    XList[j].Value = xMin + (yPtr[j] * xDeltaStep); 
                }
                else
                {
                    // Distance mode writes the same position multiplied by 300000000.
                    XList[j].Value = (xMin * 300000000) + (yPtr[j] * xDeltaStep * 300000000);
                }
                max_val = YList[j].Value;
                min_val = double.MinValue;

            }
            for (int i = peaks; i < TotalPeakNum; i++)
            {
                YList[i].Value = double.NaN;
                XList[i].Value = double.NaN;
            }
        }

        /// <summary>
        /// Runs a greedy search over the whole trace. Each of ten rounds takes the highest sample
        /// below the previous pick, then writes NaN over peakDelta samples on either side of it, so
        /// later rounds cannot pick a neighbour. The trace buffer is changed in place, and index 0
        /// serves only as the starting comparison value. The trace must not be empty.
        /// </summary>
        public void SortPeakList(Common.MemoryManager.SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            double SegmentDuration;
            // The spacing comes from Segment Num. With 13 it is 1/5572000 s, about 1.79e-7.
            // Divided by a step of 1.23e-7 and truncated, this gives a peakDelta of 1, so one
            // sample is blanked on each side.
            switch ((int)m_data.SafeGet<IIntParameter>("Segment Num").Value)
            {
                case 1:
                    SegmentDuration = (1 / 429500.0);
                    break;
                case 3:
                    SegmentDuration = (1 / 1286000.0);
                    break;
                case 13:
                default:
                    SegmentDuration = (1 / 5572000.0);
                    break;
            }
            double xMin = (((-xDeltaStep) * srcTrace.Length) / 2);
            int peakDelta = (int)(SegmentDuration / xDeltaStep);

            int[] yPtr = new int[TotalPeakNum];
            double max_val = double.MaxValue;
            int pos = 0;
            int tmp;
            for (int j = 0; j < TotalPeakNum; j++)
            {
                YList[j].Value = (double)srcTrace[0];

                double min_val;
                if (j == 0)
                {
                    min_val = double.MaxValue;
                }
                else
                {
                    min_val = YList[j - 1].Value;
                }

                for (int i = 1; i < srcTrace.Length; i++)
                {
                    // The peak itself is not blanked; the strict test against the previous pick
                    // keeps it out of later rounds. NaN samples are skipped.
                    if (!float.IsNaN(srcTrace[i]) && YList[j].Value < srcTrace[i] && srcTrace[i] < min_val && srcTrace[i] < max_val)
                    {
                        YList[j].Value = (double)srcTrace[i];
                        yPtr[j] = i;
                    }
                }

                // Written in seconds, or in metres when the distance scale is selected.
                XList[j].Value = xMin + (yPtr[j] * xDeltaStep);
                if (!m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {
                    XList[j].Value = XList[j].Value * 300000000;
                }

                for (int sLen = 1; sLen <= peakDelta; sLen++)
                {
                    tmp = yPtr[j];
                    pos = tmp + sLen;
                    if (pos < srcTrace.Length)
                    {
                        srcTrace[pos] = float.NaN;
                    }

                    pos = tmp - sLen;
                    if (pos >= 0)
                    {
                        srcTrace[pos] = float.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Exchange sort by absolute X that swaps X and Y together so the pairs stay matched; X
        /// values 3e-6, -1e-6, 2e-6 become -1e-6, 2e-6, 3e-6. Comparisons with NaN are false, so
        /// NaN entries never move.
        /// </summary>
        public void SortListByAbsX(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            double XMid;
            double YMid;
            for (int i = 0; i < XList.Size - 1; i++)
            {
                for (int j = i; j < XList.Size; j++)
                {
                    if (Math.Abs(XList[i].Value) > Math.Abs(XList[j].Value))
                    {
                        XMid = XList[i].Value;
                        XList[i].Value = XList[j].Value;
                        XList[j].Value = XMid;

                        YMid = YList[i].Value;
                        YList[i].Value = YList[j].Value;
                        YList[j].Value = YMid;
                    }
                }
            }
        }

        /// <summary>
        /// Sets both lists to NaN for every entry whose Y is below the limit. A value equal to the
        /// limit is kept, and entries that are already NaN stay NaN. Ten entries are read, so both
        /// lists need at least that many.
        /// </summary>
        public void PrunePeakList(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, double displayLine)
        {
            for (int i = 0; i < TotalPeakNum; i++)
            {
                if (YList[i].Value < displayLine)
                {
                    YList[i].Value = double.NaN;
                    XList[i].Value = double.NaN;
                }
            }
        }
    }
}
