/*
 * Plots one per-subcarrier quality value for 3780 subcarriers on a single graph. It shows MER on a
 * logarithmic Y scale or EVM on a linear one, against either subcarrier index or absolute
 * frequency. DrawResults is the main entry: it reads the scale-type parameters from the
 * measurement's data dictionary, picks the matching list, copies it into trace 0 through
 * OnTraceUpdated, and then calls ScaleX and ScaleY. Each axis has an auto-scale path, which
 * computes the range and writes reference and per-division values back into the dictionary, and a
 * manual path, which reads those values to set the range. ControlActivate and ControlInactivate
 * attach and detach the parameter-change handlers in pairs, and every handler does its graph work
 * through ControlsHelper.SafeBeginInvoke. When auto-scaling writes parameters, it first detaches
 * its own handlers so the writes are not taken as user edits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application.DataInterface;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GpsaEngine.Dsp;

using Agilent.SA.Applications.VSA.Utils;
using Agilent.Vsa.DataLib.Interop;
using Keysight.SA.Controls.Core.Shared.Presenters;
using Keysight.SaPhysics;
using Agilent.SA.LTE.ParameterInterfaces;
using Agilent.SA.Measurements.DTMBEVMMeasurement;
using ControlsHelper = Agilent.SA.Utils.ControlsHelper;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Keeps no scale settings of its own: every reference, step, position and auto-scale flag is a
    /// named parameter in the measurement's data dictionary and is read again on each rescale
    /// rather than cached.
    /// </summary>
    [DesignerCategory("")]
    public class SubcarrierMERControl : ResultControl
    {
        #region Private Data

        private IContainer components;
        /// <summary>
        /// Spacing between adjacent subcarriers in hertz; it turns the index range into a frequency
        /// range, e.g. 3780 carriers × 2000 Hz spans 7.56 MHz.
        /// </summary>
        private const double CarrierSpacing_Hz = 2000;
        /// <summary>
        /// Fixed trace length: DrawResults always plots this many points, and ScaleX derives the
        /// auto-scale X range from it rather than from the data.
        /// </summary>
        private const int numSubcarr = 3780;
        private readonly Agilent.SA.Application.IMeasurement m_ParentMeas;
        private readonly Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private readonly DTMBEvmViewContainer m_ParentDisplay;
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_MERVsCarrierGraph;
        /// <summary>
        /// Current MER or EVM list from the dictionary; null until DrawResults finds data and again
        /// after ControlInactivate or ReleaseResources, which makes OnTraceUpdated and auto
        /// Y-scaling skip their work.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> m_MERvsCarrier;
        /// <summary>
        /// Number of points handed to the trace; DrawResults sets it to numSubcarr before
        /// OnTraceUpdated reads it.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// The handlers are created once in the constructor so the same delegate instances are
        /// subscribed and later unsubscribed.
        /// </summary>
        private readonly EventHandler m_XScale_ChangedHandler;
        private readonly EventHandler m_YScale_ChangedHandler;
        private readonly EventHandler m_XAutoScale_ChangedHandler;
        private readonly EventHandler m_YAutoScale_ChangedHandler;
        private readonly EventHandler m_ScaleTypeValueChanged;
        /// <summary>
        /// Activation counter that only moves between 0 and 1: ControlActivate subscribes the scale
        /// handlers only when it is 0 and ControlInactivate unsubscribes them only when it is
        /// non-zero, so repeated calls of either do not stack or over-remove subscriptions.
        /// </summary>
        private int m_eventCount;
        private EventHandler m_dirtyMarkerHandler;
        protected Keysight.SA.Data.IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// Per-entry drawing settings, two entries each, passed to the graph's CDraw on every
        /// DrawResults call.
        /// </summary>
        private readonly GraphDrawType[] m_GraphDrawType = new GraphDrawType[2]
            {
                GraphDrawType.GRAPH_SYMBOL_VECTOR,
                GraphDrawType.GRAPH_SYMBOL_VECTOR
            };
        private readonly SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2]
            {
                (SymbolDrawType)4,
                (SymbolDrawType)5
            };
        /// <summary>
        /// Line widths for the two drawing entries, assigned directly to CDraw.LineWidth.
        /// </summary>
        private readonly float[] m_LineWidth = new float[2]
            {
                1f, 1.5f
            };
        #endregion

        #region Constructors and Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public SubcarrierMERControl(Agilent.SA.Application.IMeasurement parent, DTMBEvmViewContainer display)
        {
            // Must run first: it creates m_MERVsCarrierGraph, which every following line
            // configures.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Every parameter lookup in this control goes through this dictionary.
            m_data = m_ParentMeas.DataDictionary;

            m_MERVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_MERVsCarrierGraph.XAxisTitle.Font = new Font("Arial", (float)12.0, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
            m_MERVsCarrierGraph.XAxisTitle.Width = 120;
            m_MERVsCarrierGraph.XAxisTitle.Height = 30;
            m_MERVsCarrierGraph.YMin = 0;
            m_MERVsCarrierGraph.YRange = 5;
            // Overrides the 18 traces set in InitializeComponent; only trace 0 carries data.
            m_MERVsCarrierGraph.NumOfTraces = 1;
            m_MERVsCarrierGraph.YRef = new Agilent.SA.Graph.YDisplay("Y Ref", 0, 20, 0, 30);
            m_MERVsCarrierGraph.Title = "MER";

            for (int i = 0; i < m_MERVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_MERVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";   // Changing format on all Y Right annotaions
            }


            m_XScale_ChangedHandler = XScale_Changed;
            m_YScale_ChangedHandler = YScale_Changed;
            m_XAutoScale_ChangedHandler = XAutoScale_Changed;
            m_YAutoScale_ChangedHandler = YAutoScale_Changed;
            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;
            m_ScaleTypeValueChanged = ScaleType_ValueChanged;

            // Needs m_ParentDisplay, so it must stay after the field assignments above.
            InitializeParameters();

            // Hands the configured graph to the ResultControl base as its default graph.
            DefaultGraph = m_MERVsCarrierGraph;
        }

        /// <summary>
        /// The graticule parameter is subscribed through the parent display's event connection
        /// manager rather than a direct +=, so it is outside the ControlActivate/ControlInactivate
        /// pairing.
        /// </summary>
        void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);

        }

        // Provide access to graph object for presenter code
        public Agilent.SA.Graph.IqErrorVsSymbolGraph MERVsCarrierGraph
        {
            get
            {
                return m_MERVsCarrierGraph;
            }
        }

        #endregion Constructors and Initialization

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion= new Agilent.SA.Graph.UnitConversion();
            this.m_MERVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // m_border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_MERVsCarrierGraph
            // 
            this.m_MERVsCarrierGraph.AllowDrop = true;
            this.m_MERVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_MERVsCarrierGraph.AnnotationOn = true;
            this.m_MERVsCarrierGraph.AnnXColor = Color.White;
            this.m_MERVsCarrierGraph.AnnXNumberType = NumberType.NumberTypeF;
            this.m_MERVsCarrierGraph.AnnXTitle = "";
            this.m_MERVsCarrierGraph.AnnXVisible = false;
            this.m_MERVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_MERVsCarrierGraph.AnnYColor = Color.White;
            this.m_MERVsCarrierGraph.AnnYNumberType = NumberType.NumberTypeF;
            this.m_MERVsCarrierGraph.AnnYTitle = "";
            this.m_MERVsCarrierGraph.AnnYVisible = false;
            this.m_MERVsCarrierGraph.BackColor = Color.Black;
            this.m_MERVsCarrierGraph.BorderStyle = BorderType.BorderNone;
            this.m_MERVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_MERVsCarrierGraph.DataCount = 18;
            this.m_MERVsCarrierGraph.DataXUnit = "";
            this.m_MERVsCarrierGraph.DataYUnit = "";
            this.m_MERVsCarrierGraph.DebugMask = 0;
            this.m_MERVsCarrierGraph.DebugName = "";
            m_MERVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30.0F);
            this.m_MERVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_MERVsCarrierGraph.DrawAltColor = Color.Red;
            this.m_MERVsCarrierGraph.DrawBarType = BarDrawType.BAR_DRAW_THIN;
            this.m_MERVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_MERVsCarrierGraph.DrawGraphType = GraphDrawType.GRAPH_SYMBOL_VECTOR;
            this.m_MERVsCarrierGraph.DrawLimit = DrawLimitType.DRAW_LIMIT_CURVE;
            this.m_MERVsCarrierGraph.DrawLineWidth = 0F;
            this.m_MERVsCarrierGraph.DrawPointType = PointDrawType.POINT_DRAW_LACE;
            this.m_MERVsCarrierGraph.DrawShapeSize = 180;
            this.m_MERVsCarrierGraph.DrawShapeType = ShapeDrawType.SHAPE_POINT;
            this.m_MERVsCarrierGraph.DrawSymColor = Color.Lime;
            this.m_MERVsCarrierGraph.DrawSymPilotShape = StateType.STATE_NONE;
            this.m_MERVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymStateShape = StateType.STATE_NONE;
            this.m_MERVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymType = SymbolDrawType.SYM_DRAW_BUILT_IN;
            this.m_MERVsCarrierGraph.GraticuleOn = true;
            this.m_MERVsCarrierGraph.GridBackColor = Color.Black;
            this.m_MERVsCarrierGraph.GridBorderColor = Color.Gray;
            this.m_MERVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_MERVsCarrierGraph.GridBorderStyle = BorderType.BorderNone;
            this.m_MERVsCarrierGraph.GridColor = Color.Gray;
            this.m_MERVsCarrierGraph.GridLineWidth = 1F;
            this.m_MERVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_MERVsCarrierGraph.GridVisible = true;
            this.m_MERVsCarrierGraph.GridXLineType = GridDrawType.GRID_DRAW_FINE;
            this.m_MERVsCarrierGraph.GridXMaxDecades = 10;
            this.m_MERVsCarrierGraph.GridXTicks = ((System.Int16)(10));
            this.m_MERVsCarrierGraph.GridYLineType = GridDrawType.GRID_DRAW_FINE;
            this.m_MERVsCarrierGraph.GridYTicks = ((System.Int16)(10));
            this.m_MERVsCarrierGraph.IsChanged = true;
            this.m_MERVsCarrierGraph.IsCustomerMarker = false;
            this.m_MERVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_MERVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_MERVsCarrierGraph.Location = new Point(0, 0);
            this.m_MERVsCarrierGraph.MkrColor = Color.Red;
            this.m_MERVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_MERVsCarrierGraph.MkrsCount = 0;
            this.m_MERVsCarrierGraph.MkrShape = MkrShapeType.MKR_SHAPE_NONE;
            this.m_MERVsCarrierGraph.MkrsIsCustom = true;
            this.m_MERVsCarrierGraph.MkrVisible = false;
            this.m_MERVsCarrierGraph.Name = "m_MERVsCarrierGraph";
            this.m_MERVsCarrierGraph.NumHDisplayLines = 2;
            this.m_MERVsCarrierGraph.NumOfTraces = 18;
            this.m_MERVsCarrierGraph.SclXCoordinate = XCoordType.XCOORD_SCALAR;
            this.m_MERVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_MERVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_MERVsCarrierGraph.SclXStyle = XAxisType.XLINEAR;
            this.m_MERVsCarrierGraph.SclYCoordinate = YCoordType.YCOORD_SCALAR;
            this.m_MERVsCarrierGraph.SclYMax = 0D;
            this.m_MERVsCarrierGraph.SclYMin = -120D;
            this.m_MERVsCarrierGraph.SclYStyle = YAxisType.YLINEAR;
            this.m_MERVsCarrierGraph.SelectedMarker = 1;
            this.m_MERVsCarrierGraph.SelectedTrace = 1;
            this.m_MERVsCarrierGraph.Size = new Size(376, 256);
            this.m_MERVsCarrierGraph.TabIndex = 2;
            this.m_MERVsCarrierGraph.Title = "";
            this.m_MERVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11.0F, System.Drawing.FontStyle.Bold);
            this.m_MERVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11.0F);
            this.m_MERVsCarrierGraph.YCenter = null;
            unitConversion.CurrentUnit = (Agilent.SA.Types.YUnitType)20;
            this.m_MERVsCarrierGraph.YUnitConversion = unitConversion;

            // 
            // SubcarrierMERControl
            // 
            Controls.Add(this.m_MERVsCarrierGraph);
            Name = "SubcarrierMERControl";
            Size = new Size(376, 256);
            Controls.SetChildIndex(this._border, 0);
            Controls.SetChildIndex(this.m_MERVsCarrierGraph, 0);
            ResumeLayout(false);

        }
        #endregion

        #region Disposal
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drops the data reference and releases the trace buffers; a later DrawResults fetches the
        /// list from the dictionary again.
        /// </summary>
        public void ReleaseResources()
        {
            m_MERvsCarrier = null;
            m_MERVsCarrierGraph.Traces.ReleaseResources();
        }

        #endregion Disposal

        #region Activate and Inactivate
        /// <summary>
        /// The dirty-marker handler is attached here and fired once at once so the marker matches
        /// the current value. The scale handlers are attached only on the first call after an
        /// inactivation, guarded by m_eventCount.
        /// </summary>
        public void ControlActivate()
         {

            var dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
            if (m_eventCount == 0)
            {
                m_eventCount++;
                // For the subcarrier axis, changes to the reference value, per-division step or
                // reference position trigger a manual rescale, while the auto-scale flag triggers
                // ScaleX.
                var XRefValueParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsSubcarr");
                var XScaleDivParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsSubcarr");
                var XPositionParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionMERVsSubcarr");
                var XAutoScaleParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingMERVsSubcarr");

                XRefValueParam_IQVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivParam_IQVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XPositionParam_IQVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XAutoScaleParam_IQVsSubcarr.AfterValueChanged += m_XAutoScale_ChangedHandler;

                var xRefValueFreqParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsFreq");
                var xScaleDivFreqParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsFreq");
                // Removing before adding leaves exactly one subscription to the frequency-axis
                // parameters, even if ScaleX's detach and reattach has already attached the
                // handler.
                xRefValueFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xRefValueFreqParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivFreqParam.AfterValueChanged += m_XScale_ChangedHandler;

                // Both the log (MER) and linear (EVM) reference and step are watched, but the
                // position and auto-scale flag come only from the log set and are shared by both
                // scale types.
                var YRefValueLogParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogMERVsSubcarr");
                var YScaleDivLogParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                var YPositionParamLog_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogMERVsSubcarr");
                var YAutoScaleLogParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
                var YRefValueLinParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                var YScaleDivLinParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                YRefValueLogParam_MERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivLogParam_MERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YPositionParamLog_MERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoScaleLogParam_MERVsSubcarr.AfterValueChanged += m_YAutoScale_ChangedHandler;
                YRefValueLinParam_MERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivLinParam_MERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;

                // Changing either axis type triggers a full DrawResults, since titles, the data
                // list and both ranges depend on it.
                var scaleTypeParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleType");
                var yScaleTypeParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType");
                scaleTypeParam.AfterValueChanged += m_ScaleTypeValueChanged;
                yScaleTypeParam.AfterValueChanged += m_ScaleTypeValueChanged;

            }
        }

        /// <summary>
        /// Mirror of ControlActivate; it also clears the data reference, so auto Y-scaling and
        /// trace updates do nothing until DrawResults fetches data again.
        /// </summary>
        public void ControlInactivate()
        {
            var dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            m_MERvsCarrier = null;
            if (m_eventCount != 0)
            {
                m_eventCount--;
                var XRefValueParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsSubcarr");
                var XScaleDivParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsSubcarr");
                var XPositionParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionMERVsSubcarr");
                var XAutoScaleParam_IQVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingMERVsSubcarr");

                XRefValueParam_IQVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivParam_IQVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XPositionParam_IQVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XAutoScaleParam_IQVsSubcarr.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                var xRefValueFreqParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsFreq");
                var xScaleDivFreqParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsFreq");
                xRefValueFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;

                var YRefValueLogParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogMERVsSubcarr");
                var YScaleDivLogParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                var YPositionParamLog_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogMERVsSubcarr");
                var YAutoScaleLogParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
                var YRefValueLinParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                var YScaleDivLinParam_MERVsSubcarr = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                YRefValueLogParam_MERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivLogParam_MERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YPositionParamLog_MERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoScaleLogParam_MERVsSubcarr.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YRefValueLinParam_MERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivLinParam_MERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;

                var xScaleTypeParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleType");
                var yScaleTypeParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType");

                xScaleTypeParam.AfterValueChanged -= m_ScaleTypeValueChanged;
                yScaleTypeParam.AfterValueChanged -= m_ScaleTypeValueChanged;
            }
        }
        #endregion Activate and Inactivate

        #region Draw Routines

        /// <summary>
        /// Rebuilds the view from the dictionary in this order: titles and X label formats, the
        /// data list, trace contents, drawing styles, trace visibility, and finally both axes.
        /// ScaleX and ScaleY run last because auto Y-scaling reads the m_MERvsCarrier chosen here.
        /// </summary>
        public void DrawResults()
        {
            // A logarithmic Y scale means the trace shows MER; any other scale type shows EVM.
            if (((ScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType").Value).Equals(ScaleType.Logarithmic))
            {
                m_MERVsCarrierGraph.Title = "MER";
            }
            else
            {
                m_MERVsCarrierGraph.Title = "EVM";
            }
            // Subcarrier indices are whole numbers and get no decimals; frequency labels are
            // rescaled by GetValue_Unit and get two.
            if (((XScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleType").Value).Equals(XScaleType.XSubcarr))
            {
                m_MERVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
                m_MERVsCarrierGraph.XLeftText.FormatType = "F0";
                m_MERVsCarrierGraph.XRightText.FormatType = "F0";
            }
            else
            {
                m_MERVsCarrierGraph.XAxisTitle.Text = "Frequency";
                m_MERVsCarrierGraph.XLeftText.FormatType = "F2";
                m_MERVsCarrierGraph.XRightText.FormatType = "F2";
            }

            // Either list is read only when the MER list key exists; otherwise m_MERvsCarrier
            // keeps its previous value, which may be null.
            if (m_data.Contains("MERvsCarrier"))
            {
                if (((ScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType").Value).Equals(ScaleType.Logarithmic))
                    m_MERvsCarrier = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("MERvsCarrier");
                else
                    m_MERvsCarrier = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("EVMvsCarrier");
            }

            // The trace length is fixed at 3780 points whatever the list length; OnTraceUpdated
            // skips the update when the list is shorter.
            m_traceLength = numSubcarr;
            OnTraceUpdated();

            m_MERVsCarrierGraph.CData[0].SegCount = m_traceLength;

            // Apply drawing types  
            m_MERVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_MERVsCarrierGraph.CDraw.ShapeSize = 30;
            m_MERVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_MERVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            // Turns on the graph's average calculation and draws the average line in the theme's
            // normal annotation color.
            m_MERVsCarrierGraph.CScale.IsAvgCalc = true;
            m_MERVsCarrierGraph.CDraw.AvgColor = m_MERVsCarrierGraph.Themes.NormalAnnotColor;
            m_MERVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_MERVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_MERVsCarrierGraph.CData.XPointsPerSymbol = 1;
            // Without data, the trace's valid-point count is left as it was.
            if (m_MERvsCarrier != null)
            {
                m_MERVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            // The trace is drawn only in DTMBRC_3780 mode; in other modes it is hidden, but both
            // axes are still scaled.
            if (((DTMBModeParamStateFactory.enumMode)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Mode").Value).Equals(Agilent.SA.Measurements.DTMBModeParamStateFactory.enumMode.DTMBRC_3780))
            {
                m_MERVsCarrierGraph.Traces[0].On = true;
            }
            else
            {
                m_MERVsCarrierGraph.Traces[0].On = false;
            }

            ScaleX();
            ScaleY();
                    
        }
        public delegate void AdjustScale();
        /// <summary>
        /// Copies the current list into trace 0, with an X start and step that depend on the axis
        /// type. Integer division gives 3780 / 2 = 1890, so subcarrier mode runs from -1890 in
        /// steps of 1. Frequency mode starts at centre − 1890 × 2000 Hz = centre − 3.78 MHz in 2
        /// kHz steps. Both match the auto-scale xMin in ScaleX. A null list, or one shorter than
        /// m_traceLength, leaves the trace untouched.
        /// </summary>
        void OnTraceUpdated()
        {
            if (m_MERvsCarrier != null && m_MERvsCarrier.Value.Length >= m_traceLength)
            {
                double subcarrier_start;
                double subcarrier_spacing;
                if (((XScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleType").Value).Equals(XScaleType.XSubcarr))
                {
                    subcarrier_start = -(m_traceLength / 2);
                    subcarrier_spacing = 1;
                }
                else
                {
                    var centerFreq = (m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value);
                    subcarrier_start = centerFreq - (m_traceLength / 2) * CarrierSpacing_Hz;
                    subcarrier_spacing = CarrierSpacing_Hz;
                } 
                m_MERVsCarrierGraph.Traces[0].Update(subcarrier_start, subcarrier_spacing, m_MERvsCarrier.Value, m_traceLength, m_traceLength);
            }
        }

        /// <summary>
        /// Fires on X or Y scale-type changes and reruns DrawResults through
        /// ControlsHelper.SafeBeginInvoke.
        /// </summary>
        public void ScaleType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DrawResults();
            });
        }

        /// <summary>
        /// Handles a change to an X reference, step or position. The sender's text decides whether
        /// it counts as a user edit. Because &amp;&amp; binds tighter than ||, it counts if it
        /// names the subcarrier axis, or if it is a Hz parameter while the IqErrorVsSymbol window
        /// has focus. Such edits switch X auto-scaling off so the manual values stick.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            var autoScaleParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingMERVsSubcarr");

            if ((sender.ToString().Contains("subcarr") || 
                sender.ToString().Contains("Hz") && ((IqErrorQuadWindowTypeEnum)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("WindowFocus_IQ").Value).Equals(IqErrorQuadWindowTypeEnum.IqErrorVsSymbol))
                )
            {
                if (autoScaleParam.Value)
                {
                    // Detaching first keeps the write to false from firing XAutoScale_Changed,
                    // which would queue a ScaleX on top of the AdjustXScale below.
                    autoScaleParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    autoScaleParam.Value = false;
                    autoScaleParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }
            // The manual range is rebuilt from the stored parameters whether or not auto-scaling
            // was switched off.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustXScale();
            });
        }
        /// <summary>
        /// Toggling auto-scale reruns ScaleX, which either auto-scales or falls back to the stored
        /// manual values.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleX();
            });
        }
        /// <summary>
        /// Same pattern as XScale_Changed for the Y axis. A sender whose text contains dB or %
        /// turns Y auto-scaling off without re-entering YAutoScale_Changed, and then the manual Y
        /// range is applied.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            var YAutoScale = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

            if (sender.ToString().Contains("dB") || sender.ToString().Contains("%"))
            {
                if (YAutoScale.Value)
                {
                    YAutoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    YAutoScale.Value = false;
                    YAutoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustYScale();
            });
        }
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleY();
            });
        }
        /// <summary>
        /// With auto-scaling on, sets the X range to cover all 3780 subcarriers and writes the
        /// matching reference and per-division values back to the dictionary; otherwise it applies
        /// the stored manual values through AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            Keysight.SA.Data.IBooleanParameter autoScale = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingMERVsSubcarr");
            if (autoScale.Value)
            {
                var xRefPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionMERVsSubcarr");
                var xRefPosition = (int)xRefPositionParam.Value;

                if (((XScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleType").Value).Equals(XScaleType.XSubcarr))
                {

                    double xMin;
                    double xMax;
                    // Subcarrier axis: xMin = -1890 and xMax = 3780 − 1890 − 1 = 1889, one unit
                    // per carrier index.
                    double subcarrier_start = -(numSubcarr / 2);
                    xMin = subcarrier_start;
                    xMax = numSubcarr + xMin - 1;

                    m_MERVsCarrierGraph.SetUpXRange(xMin, xMax);
                    m_MERVsCarrierGraph.XLeftText.Value = xMin;
                    m_MERVsCarrierGraph.XRightText.Value = xMax;
                    m_MERVsCarrierGraph.XLeftText.Unit = "";
                    m_MERVsCarrierGraph.XRightText.Unit = "";

                    var xRefValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsSubcarr");
                    var xScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsSubcarr");

                    // The handlers are detached around the writes so the writes are not treated as
                    // user edits, which would switch auto-scaling off and queue a manual rescale.
                    xRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                    xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                    // Ten divisions across the span: (1889 − (−1890)) / 10 = 377.9 per division.
                    // The reference sits xRefPosition divisions from the left, e.g. a position
                    // value of 5 gives −1890 + 5 × 377.9 = −0.5.
                    xScaleDiv.Value = (xMax - xMin) / 10;
                    xRefValue.Value = xMin + xScaleDiv.Value * xRefPosition;
                    xRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                    xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                }
                else
                {
                    var centerFreq = (m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value);


                    // Frequency axis: half the 7.56 MHz span on each side of centre, less one
                    // carrier on the right. So xMin = fc − 3,780,000 Hz and xMax = fc + 3,778,000
                    // Hz, the first and last of the 3780 points OnTraceUpdated places.
                    double xMin = centerFreq - (numSubcarr * CarrierSpacing_Hz / 2);
                    double xMax = centerFreq + (numSubcarr * CarrierSpacing_Hz / 2) - CarrierSpacing_Hz;

                    m_MERVsCarrierGraph.SetUpXRange(xMin, xMax);

                    double leftValue = xMin;
                    double rightValue = xMax;
                    string leftUnit = "Hz";
                    string rightUnit = "Hz";
                    // Edge labels are shown in the largest fitting unit, e.g. 603,778,000 Hz
                    // becomes 603.778 with MHz.
                    GetValue_Unit(ref leftValue, ref leftUnit);
                    GetValue_Unit(ref rightValue, ref rightUnit);

                    m_MERVsCarrierGraph.XLeftText.Value = leftValue;
                    m_MERVsCarrierGraph.XRightText.Value = rightValue;
                    m_MERVsCarrierGraph.XLeftText.Unit = leftUnit;
                    m_MERVsCarrierGraph.XRightText.Unit = rightUnit;

                    var xRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsFreq");
                    var xScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsFreq");

                    xRefValueParam.AfterValueChanged -= m_XScale_ChangedHandler;
                    xScaleDivParam.AfterValueChanged -= m_XScale_ChangedHandler;


                    // The 7,558,000 Hz span gives 755,800 Hz per division. For a position value of
                    // 5, the reference is set to exactly the centre frequency (xMin + 3,780,000)
                    // rather than xMin + 5 × 755,800, which would land 1 kHz below it.
                    xScaleDivParam.Value = (xMax - xMin) / 10;
                    if (xRefPosition == 5)
                    {
                        xRefValueParam.Value = xMin + numSubcarr * CarrierSpacing_Hz / 2;
                    }
                    else
                    {
                        xRefValueParam.Value = xMin + xScaleDivParam.Value * xRefPosition;
                    }

                    xRefValueParam.AfterValueChanged += m_XScale_ChangedHandler;
                    xScaleDivParam.AfterValueChanged += m_XScale_ChangedHandler;
                }

                // A full refresh followed by a marker refresh; the same pair ends every rescale
                // path.
                m_MERVsCarrierGraph.Refresh(RefreshType.RefreshAll);
                m_MERVsCarrierGraph.Refresh(RefreshType.RefreshMarkers);
            }
            else
                AdjustXScale();
        }
        /// <summary>
        /// Y-axis counterpart of ScaleX. With auto-scaling on, it seeds a range from the stored
        /// reference, step and position, lets GraphScale.CalcYMaxMin fit it to the data, and writes
        /// it back. With no data, it returns without setting a range. With auto-scaling off, it
        /// forces a linear Y style and applies the manual values.
        /// </summary>
        private void ScaleY()
        {
            Keysight.SA.Data.IBooleanParameter autoScale = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.YCOORD_SCALAR;
            if (autoScale.Value)
            {
                Keysight.SA.Data.IDoubleParameter refValue, scaleDiv;
                // The reference position comes from the log parameter for both scale types.
                Keysight.SA.Data.IEnumParameter refPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogMERVsSubcarr");
                if (((ScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType").Value).Equals(ScaleType.Logarithmic))
                {
                    refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogMERVsSubcarr");
                    scaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                }
                else
                {
                    refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                    scaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                }

                if (m_MERvsCarrier == null) return;

                int refPostion = (int)refPositionParam.Value;

                // Seeds a ten-division window with the reference pos divisions below the top, e.g.
                // ref 20, step 2 and position 5 give max 30 and min 10.
                double maxAmpl = (refValue.Value + scaleDiv.Value * refPostion);
                double minAmpl = (refValue.Value - scaleDiv.Value * (10 - refPostion));

                GraphScale.CalcYMaxMin(m_MERvsCarrier, ref maxAmpl, ref minAmpl, 2);

                m_MERVsCarrierGraph.SetUpYRange(minAmpl, maxAmpl);

                refValue.AfterValueChanged -= m_YScale_ChangedHandler;
                scaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                // Reverses the seeding: step = (max − min) / 10 and ref = max − step × pos, so
                // unchanged limits of 30 and 10 round-trip to step 2 and ref 20.
                scaleDiv.Value = (maxAmpl - minAmpl) / 10;
                refValue.Value = maxAmpl - scaleDiv.Value * refPostion;
                refValue.AfterValueChanged += m_YScale_ChangedHandler;
                scaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                // Updates the Y reference annotation from the value just written.
                UpdateYrefAnnot();
                m_MERVsCarrierGraph.Refresh(RefreshType.RefreshAll);
                m_MERVsCarrierGraph.Refresh(RefreshType.RefreshMarkers);
            }
            else
            {
                m_MERVsCarrierGraph.CScale.YStyle = YAxisType.YLINEAR;
                AdjustYScale();
            }
        }
        /// <summary>
        /// Subcarrier mode delegates to GraphScale.AdjustXScale with unitless edge labels;
        /// frequency mode computes the range here so the edge labels can be given frequency units.
        /// </summary>
        private void AdjustXScale() // If Autoscale is off read ref, scale, and position and update graph, 
        {
            Keysight.SA.Data.IDoubleParameter refValue, scaleDiv;
            Keysight.SA.Data.IEnumParameter scalePosition = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionMERVsSubcarr");
            if (((XScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleType").Value).Equals(XScaleType.XSubcarr))
            {
                refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsSubcarr");
                scaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsSubcarr");

                GraphScale.AdjustXScale(m_MERVsCarrierGraph, refValue.Value, scaleDiv.Value, (XRefPosition)scalePosition.Value);

                m_MERVsCarrierGraph.XLeftText.Unit = "";
                m_MERVsCarrierGraph.XRightText.Unit = "";
            }
            else
            {
                refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueMERVsFreq");
                scaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivMERVsFreq");

                double xMax, xMin;
                switch ((XRefPosition)scalePosition.Value)
                {
                    // Every case spans ten divisions; only where the reference sits differs.
                    case XRefPosition.Left:
                        xMin = refValue.Value;
                        xMax = xMin + 10 * scaleDiv.Value;
                        break;

                    // E.g. ref 600,000,000 Hz and step 755,800 Hz give xMin 596,221,000 and xMax
                    // 603,779,000, labelled 596.221 and 603.779 MHz.
                    case XRefPosition.Center:
                        xMin = (refValue.Value - 5 * scaleDiv.Value);
                        xMax = xMin + 10 * scaleDiv.Value;
                        break;

                    case XRefPosition.Right:
                        xMin = refValue.Value - 10 * scaleDiv.Value;
                        xMax = refValue.Value;
                        break;

                    // Any other position value trips a debug assertion and falls back to a fixed
                    // range.
                    default:
                        System.Diagnostics.Debug.Assert(false);
                        xMin = -420;
                        xMax = +420;
                        break;
                }
                m_MERVsCarrierGraph.SetUpXRange(xMin, xMax);

                double leftValue = xMin;
                double rightValue = xMax;
                string leftUnit = "Hz";
                string rightUnit = "Hz";
                GetValue_Unit(ref leftValue, ref leftUnit);
                GetValue_Unit(ref rightValue, ref rightUnit);

                m_MERVsCarrierGraph.XLeftText.Value = leftValue;
                m_MERVsCarrierGraph.XRightText.Value = rightValue;
                m_MERVsCarrierGraph.XLeftText.Unit = leftUnit;
                m_MERVsCarrierGraph.XRightText.Unit = rightUnit;
            }

            m_MERVsCarrierGraph.Refresh(RefreshType.RefreshAll);
            m_MERVsCarrierGraph.Refresh(RefreshType.RefreshMarkers);
        }
        /// <summary>
        /// Shows the Y reference with the unit that matches the scale type: dB on the logarithmic
        /// scale, percent otherwise.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            Keysight.SA.Data.IDoubleParameter refValue;
            if (((ScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType").Value).Equals(ScaleType.Logarithmic))
            {
                refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogMERVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.YUNIT_DB;
            }
            else
            {
                refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.YUNIT_PCT;
            }
            m_MERVsCarrierGraph.YRef.Value = refValue.Value;
        }
        /// <summary>
        /// Chooses the log or linear reference and step by scale type, applies them with the shared
        /// position through GraphScale.AdjustYScale, then updates the annotation and refreshes.
        /// </summary>
        private void AdjustYScale() // If Autoscale is off read ref, scale, and position and update graph
        {
            Keysight.SA.Data.IDoubleParameter refValue, scaleDiv;
            Keysight.SA.Data.IEnumParameter scalePosition = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogMERVsSubcarr");
            if (((ScaleType)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleType").Value).Equals(ScaleType.Logarithmic))
            {
                refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogMERVsSubcarr");
                scaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogMERVsSubcarr");
            }
            else
            {
                refValue = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                scaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
            }
            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.YCOORD_SCALAR;
            GraphScale.AdjustYScale(m_MERVsCarrierGraph, refValue.Value, scaleDiv.Value, (YRefPosition)scalePosition.Value);
            UpdateYrefAnnot();
            m_MERVsCarrierGraph.Refresh(RefreshType.RefreshAll);
            m_MERVsCarrierGraph.Refresh(RefreshType.RefreshMarkers);
        }
        /// <summary>
        /// Reads the parameter inside the queued action, so the marker shows the value current when
        /// the action runs rather than when the event fired; ControlActivate also calls this
        /// directly to set the initial state.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    var dirtyMarkerParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                    m_MERVsCarrierGraph.DirtyMarker.Visible = dirtyMarkerParam.Value;
                    m_MERVsCarrierGraph.Invalidate();
                });
        }

        /// <summary>
        /// Copies the graticule parameter onto the graph through ControlsHelper.SafeBeginInvoke.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_MERVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
            
        }

        /// <summary>
        /// Rescales a hertz value for display by comparing its magnitude, so negative values scale
        /// too: 2.5e9 becomes 2.5 with GHz, 603,779,000 becomes 603.779 with MHz, and anything
        /// under 1000 keeps its value and the unit passed in.
        /// </summary>
        private void GetValue_Unit(ref double val, ref string u)
        {
            if (Math.Abs(val) >= 1e9)
            {
                val = val * 1e-9;
                u = "GHz";
            }
            else if (Math.Abs(val) >= 1e6)
            {
                val = val * 1e-6;
                u = "MHz";
            }
            else if (Math.Abs(val) >= 1e3)
            {
                val = val * 1e-3;
                u = "KHz";
            }
        }
        #endregion
    }
}
