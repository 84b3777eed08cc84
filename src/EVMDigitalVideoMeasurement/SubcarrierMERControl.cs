/*
 * Draws one trace of per-subcarrier MER (when the Y scale type is Log) or EVM (any other Y scale
 * type) against subcarrier number or frequency. Every setting and result is read from the parent
 * measurement's data dictionary by string key. DrawResults is the main entry: it picks titles and
 * the data list, sizes the trace from FFT Size, loads it through OnTraceUpdated, then calls ScaleX
 * and ScaleY. Scale parameters raise AfterValueChanged events; their handlers are attached in
 * ControlActivate and detached in ControlInactivate, and they queue rescales or redraws through
 * ControlsHelper.SafeBeginInvoke. The auto-scale paths write the derived reference and
 * per-division values back into the dictionary with the matching handler detached, so these writes
 * are not treated as manual edits that would switch auto-scaling off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.DSP;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.NMF.Common;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Displays MER or EVM versus subcarrier.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SubcarrierMERControl : ResultControl
    {
        private System.ComponentModel.IContainer components;

        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Data dictionary of the parent measurement; every parameter read and event subscription
        /// in this control goes through it by string key.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// Supplies the EventConnectionManager that holds the graticule subscription made in
        /// InitializeParameters.
        /// </summary>
        private EVMDigitalVideoViewContainer m_ParentDisplay;

        /// <summary>
        /// Cached result list for the current Y scale type, MERvsCarrier or EVMvsCarrier. It is set
        /// in DrawResults and cleared on inactivation and release. OnTraceUpdated and the
        /// auto-scale branch of ScaleY both skip their work while it is null.
        /// </summary>
        private SAListParameter<float> m_MERvsCarrier;

        /// <summary>
        /// Number of subcarrier points, FFTSize * 213 / 256 + 1, recomputed on every DrawResults
        /// call.
        /// </summary>
        private int m_traceLength;
        //XScale
        EventHandler m_XScale_ChangedHandler;
        //YScale
        EventHandler m_YScale_ChangedHandler;
        //XAutoScale
        EventHandler m_XAutoScale_ChangedHandler;
        //YAutoScale
        EventHandler m_YAutoScale_ChangedHandler;
        //ScaleType Changed
        EventHandler m_ScaleTypeValueChanged;

        /// <summary>
        /// Two-entry style arrays handed to CDraw.SetGraphType, CDraw.SetSymTypes and
        /// CDraw.LineWidth in DrawResults.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Line, GraphDrawType.Line };
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.OpenCircle, SymbolDrawType.OpenSquare };
        private float[] m_LineWidth = new float[] { 1.0f, 1.5f };


        private IqErrorVsSymbolGraph m_MERVsCarrierGraph;
        

        /// <summary>
        /// Activation guard, only ever 0 or 1. ControlActivate subscribes the scale handlers only
        /// at 0 and raises it to 1. ControlInactivate unsubscribes only when it is non-zero and
        /// lowers it. This keeps the scale handlers from being attached twice.
        /// </summary>
        private int m_eventCount = 0;

        private delegate void AdjustScale();
        //Dirty Marker event handler
        private EventHandler m_dirtyMarkerHandler;

        IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// InitializeComponent runs first because it creates the graph that the lines below
        /// configure. The settings that follow then override some designer values: NumOfTraces goes
        /// from 18 to 1, and the empty Title becomes MER.
        /// </summary>
        public SubcarrierMERControl(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            //Title on X axis
            m_MERVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_MERVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_MERVsCarrierGraph.XAxisTitle.Width = 120;
            m_MERVsCarrierGraph.XAxisTitle.Height = 30;

            m_MERVsCarrierGraph.YMin = 0;
            m_MERVsCarrierGraph.YRange = 5;
            m_MERVsCarrierGraph.NumOfTraces = 1;
            // Y reference annotation; UpdateYrefAnnot later sets its unit and value from whichever
            // scale parameters are active.
            m_MERVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_MERVsCarrierGraph.Title = "MER";
            // Gives every Y-side graticule label two decimals; for example, 12.5 is shown as
            // 12.50.
            for (int i = 0; i < m_MERVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_MERVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Each handler is built once and kept in a field. The same instance is then added and
            // removed in ControlActivate and ControlInactivate and around the auto-scale
            // write-backs.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
            m_ScaleTypeValueChanged = new EventHandler(this.ScaleType_ValueChanged);

            // Uses m_data and m_ParentDisplay, so it must come after both are assigned.
            InitializeParameters();

            DefaultGraph = m_MERVsCarrierGraph;
        }

        private void InitializeParameters()
        {
            // Registered once here through the display's EventConnectionManager, not in
            // ControlActivate or ControlInactivate, so activation state does not attach or detach
            // this subscription.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        public IqErrorVsSymbolGraph MERVsCarrierGraph
        {
            get { return m_MERVsCarrierGraph; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            m_MERVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            SuspendLayout();
            // 
            // _border
            // 
            ((System.Windows.Forms.Control)_border).Size = new Size(376, 256);
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AllowDrop = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnIsLinesTopAuto = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnotationOn = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Line));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnXTitle = "";
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnXVisible = false;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnXYIsForeColor = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Line));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnYTitle = "";
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).AnnYVisible = false;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Solid));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DataAsStrings = new string[] { "" };
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DataCount = 18;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DataXUnit = "";
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DataYUnit = "";
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DebugMask = 0;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DebugName = "";
            m_MERVsCarrierGraph.DirtyMarkerFont = new Font("Arial", 30f);
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).Dock = System.Windows.Forms.DockStyle.Fill;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Absolute));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Line));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawLineWidth = 0F;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Line));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawShapeSize = 180;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.User));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawSymPilotSize = 15F;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.User));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawSymStateSize = 15F;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.State));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GraticuleOn = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridBorderLineWidth = 2F;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Solid));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridLineWidth = 1F;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridText = new string[] { "" };
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridVisible = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.User));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridXMaxDecades = 10D;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridXTicks = ((short)(10));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.User));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).GridYTicks = ((short)(10));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).IsChanged = true;
            m_MERVsCarrierGraph.IsCustomerMarker = false;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).IsKeyTranslateEnable = false;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).IsRefreshOnChanged = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).Location = new System.Drawing.Point(0, 0);
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).MkrIsOnDataPoint = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).MkrsCount = 0;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Rev));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).MkrsIsCustom = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).MkrVisible = false;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).Name = "m_MERVsCarrierGraph";
            m_MERVsCarrierGraph.NumHDisplayLines = 2;
            m_MERVsCarrierGraph.NumOfTraces = 18;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclXDataMax = 10000000D;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclXDataMin = 1000000D;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Linear));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Log));
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclYMax = 0D;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclYMin = -120D;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Linear));
            m_MERVsCarrierGraph.SelectedMarker = 1;
            m_MERVsCarrierGraph.SelectedTrace = 1;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).Size = new System.Drawing.Size(376, 256);
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter)m_MERVsCarrierGraph).TabIndex = 2;
            m_MERVsCarrierGraph.Title = "";
            m_MERVsCarrierGraph.TitleFont = new Font("Arial", 11f, FontStyle.Bold);
            m_MERVsCarrierGraph.ValueFont = new Font("Arial", 11f);
            m_MERVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Dbm;
            m_MERVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // m_MERVsCarrierGraph
            // 
            this.Controls.Add(m_MERVsCarrierGraph);
            // 
            // SubcarrierMERControl
            // 
            this.Name = "SubcarrierMERControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(_border, 0);
            this.Controls.SetChildIndex(m_MERVsCarrierGraph, 0);
            ResumeLayout(false);
            
        }

        #region Resource Management and Control Activation/Inactivation
        /// <summary>
        /// Drops the cached result list and releases every trace held by the graph. DrawResults
        /// fetches the list again on its next call.
        /// </summary>
        public void ReleaseResources()
        {
            m_MERvsCarrier = null; // should not be an issue, but make sure that cached reference doesn't hang around 

            //release all trace
            m_MERVsCarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Attaches the event handlers that keep the graph in step with the dictionary parameters.
        /// </summary>
        public void ControlActivate()
        {
            // The dirty-marker handler is attached on every activation, outside the m_eventCount
            // guard. It is also called directly once, so the marker shows the current value
            // without waiting for a change.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            if (m_eventCount == 0)
            {
                m_eventCount++;

                //XScale
                IDoubleParameter XRefValue_SYM = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDoubleParameter XScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter XRefPosition_SYM = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IBooleanParameter XAutoScale_SYM = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                // Reference value, per-division and reference position all share XScale_Changed,
                // which may switch auto-scaling off. The auto-scale flag has its own handler,
                // which reruns ScaleX.
                XRefValue_SYM.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDiv_SYM.AfterValueChanged += m_XScale_ChangedHandler;
                XRefPosition_SYM.AfterValueChanged += m_XScale_ChangedHandler;
                XAutoScale_SYM.AfterValueChanged += m_XAutoScale_ChangedHandler;

                //YScale
                IDoubleParameter YRefValue_log = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDoubleParameter YScaleDiv_log = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IEnumParameter YRefPosition_log = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IBooleanParameter YAutoScale_log = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                // The linear EVM keys have no position or auto-scale parameter of their own. The
                // log position and auto-scale parameters serve both Y scale types.
                IDoubleParameter YRefValue_linear = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDoubleParameter YScaleDiv_linear = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                YRefValue_log.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv_log.AfterValueChanged += m_YScale_ChangedHandler;
                YRefPosition_log.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoScale_log.AfterValueChanged += m_YAutoScale_ChangedHandler;

                YRefValue_linear.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv_linear.AfterValueChanged += m_YScale_ChangedHandler;

                //Scale Type Changed
                IEnumParameter XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
                IEnumParameter YScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
                // A change to either scale type reruns the whole of DrawResults, because the
                // titles, data list, label formats and ranges all depend on these types.
                XScaleType.AfterValueChanged += m_ScaleTypeValueChanged;
                YScaleType.AfterValueChanged += m_ScaleTypeValueChanged;
            }
        }
        /// <summary>
        /// Mirror of ControlActivate: it detaches the same handler instances from the same keys. It
        /// also drops the cached list, so the next DrawResults fetches it again.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            m_MERvsCarrier = null;
            if (m_eventCount != 0)
            {
                m_eventCount--;
                //Xscale
                IDoubleParameter XRefValue_SYM = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDoubleParameter XScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter XRefPosition_SYM = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IBooleanParameter XAutoScale_SYM = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                XRefValue_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDiv_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                XRefPosition_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                XAutoScale_SYM.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                //YScale
                IDoubleParameter YRefValue_log = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDoubleParameter YScaleDiv_log = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IEnumParameter YRefPosition_log = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IBooleanParameter YAutoScale_log = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                IDoubleParameter YRefValue_linear = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDoubleParameter YScaleDiv_linear = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                YRefValue_log.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv_log.AfterValueChanged -= m_YScale_ChangedHandler;
                YRefPosition_log.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoScale_log.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                YRefValue_linear.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv_linear.AfterValueChanged -= m_YScale_ChangedHandler;

                //Scale Type Changed
                IEnumParameter XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
                IEnumParameter YScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
                XScaleType.AfterValueChanged -= m_ScaleTypeValueChanged;
                YScaleType.AfterValueChanged -= m_ScaleTypeValueChanged;
            }

        }
        #endregion

        /// <summary>
        /// Builds the whole display from the dictionary. A Log Y scale type means MER; any other
        /// value means EVM. The X scale type chooses between subcarrier numbers with whole-number
        /// labels and frequencies with two-decimal labels.
        /// </summary>
        public void DrawResults()
        {
            if (((ScaleType)m_data.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.Log))
            {
                m_MERVsCarrierGraph.Title = "MER";
            }
            else
            {
                m_MERVsCarrierGraph.Title = "EVM";
            }

            if (((XScaleType)m_data.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Number))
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

            // Neither list is fetched unless the MERvsCarrier key exists. Without that key, the
            // previously cached list, or null, is kept.
            if (m_data.Contains("MERvsCarrier"))
            {
                if (((ScaleType)m_data.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.Log))
                {
                    m_MERvsCarrier = m_data.SafeGet<SAListParameter<float>>("MERvsCarrier");
                }
                else
                {
                    m_MERvsCarrier = m_data.SafeGet<SAListParameter<float>>("EVMvsCarrier");
                }
            }

            int FFTSize = (int)(m_data.SafeGet<IEnumParameter>("FFT Size").Value);
            // Example: an FFT Size value of 8192 gives 8192 * 213 = 1744896, divided by 256 gives
            // 6816, plus 1 gives 6817 points. The multiply happens before the integer divide, so
            // nothing is truncated early.
            m_traceLength = FFTSize * 213 / 256 + 1;


            // Depends on m_traceLength and m_MERvsCarrier, which are both set just above.
            OnTraceUpdated();

            m_MERVsCarrierGraph.CData[0].SegCount = m_traceLength;


            m_MERVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_MERVsCarrierGraph.CDraw.ShapeSize = 30;
            m_MERVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_MERVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            // Turns on the average line and draws it in the theme's normal annotation colour at
            // 1.5 width.
            m_MERVsCarrierGraph.CScale.IsAvgCalc = true;
            m_MERVsCarrierGraph.CDraw.AvgColor = (Xsa.Presentation.BaseColor.Color)m_MERVsCarrierGraph.Themes.NormalAnnotColor;
            m_MERVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;

            //Points Per Symbol
            m_MERVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_MERVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // NumValidPoints is set only when a list is cached. Without one, the trace keeps
            // whatever count it already had.
            if (m_MERvsCarrier != null)
            {
                m_MERVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }
            m_MERVsCarrierGraph.Traces[0].On = true;

            // Scaling comes last because the auto-scale branch of ScaleY reads the list cached
            // above, and both methods depend on the scale types read here.
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Loads the cached list into trace 0 only when it holds at least m_traceLength values; a
        /// shorter or missing list leaves the trace unchanged. The trace gets a start and step for
        /// the X axis, and m_traceLength as the point count.
        /// </summary>
        private void OnTraceUpdated()
        {
            //initializing MERvsCarrier Trace property
            if (m_MERvsCarrier != null && m_MERvsCarrier.Value.Length >= m_traceLength)
            {
                double start, step;
                // On the number axis, points are labelled by index: start 0, step 1.
                if (((XScaleType)m_data.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Number))
                {
                    start = 0;
                    step = 1;
                }
                else
                {
                    int FFTSize = (int)(m_data.SafeGet<IEnumParameter>("FFT Size").Value);
                    int radioBW = (int)(m_data.SafeGet<IEnumParameter>("Radio BW").Value);
                    double centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;

                    // 224 * FFTSize is an int product, but 2.048e9 * radioBW is a double, so the
                    // division is carried out in double.
                    double sampleRate = 2.048e9 * radioBW / (224 * FFTSize);
                    double subcarrierFreqSpacing = sampleRate / 8e6;

                    // The first point sits m_traceLength / 2 spacings below the centre frequency.
                    // With 6817 points that is 3408 spacings.
                    start = centerFreq - ((int)(m_traceLength / 2)) * subcarrierFreqSpacing;
                    step = subcarrierFreqSpacing;
                }
                m_MERVsCarrierGraph.Traces[0].Update(start, step, m_MERvsCarrier.Value, m_traceLength, m_traceLength);

            }
        }

        #region XScale&YScale

        /// <summary>
        /// Any scale type change redraws everything, queued through ControlsHelper.SafeBeginInvoke
        /// on this control.
        /// </summary>
        public void ScaleType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                DrawResults();
            }
            );
        }

        /// <summary>
        /// The sender's ToString text decides whether auto-scale is switched off. It matches
        /// "subcarr" for number-axis keys, or "Hz" but only while WindowFocus_IQ is the symbol
        /// window. The manual value is then applied by AdjustXScale instead of being recomputed by
        /// ScaleX.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter XAutoScale_SYM = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
            if (sender.ToString().Contains("subcarr") ||
                (sender.ToString().Contains("Hz") && ((IqErrorQuadWindowTypeEnum) m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value).Equals(IqErrorQuadWindowTypeEnum.IqErrorSymbolWindow)))
            {
                if (XAutoScale_SYM.Value)
                {
                    // The auto-scale handler is detached around the write, so switching auto-scale
                    // off does not also queue ScaleX through XAutoScale_Changed.
                    XAutoScale_SYM.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    XAutoScale_SYM.Value = false;
                    XAutoScale_SYM.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }

            // Always queues AdjustXScale, whether or not auto-scale was switched off above.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                AdjustXScale();
            }
            );
        }

        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                ScaleX();
            }
            );
        }

        /// <summary>
        /// Same pattern as XScale_Changed. A sender whose text contains "dB" (log) or "%" (linear)
        /// switches Y auto-scale off, and AdjustYScale then applies the stored values.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter YAutoScale_log = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
            if (sender.ToString().Contains("dB") || //log,pilot
                sender.ToString().Contains("%")) //linear,rawEVM
            {
                if (YAutoScale_log.Value)
                {
                    // Detached during the write, so turning auto-scale off does not also queue
                    // ScaleY through YAutoScale_Changed.
                    YAutoScale_log.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    YAutoScale_log.Value = false;
                    YAutoScale_log.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                AdjustYScale();
            }
            );
        }

        /// <summary>
        /// Toggling Y auto-scale reruns ScaleY, which either fits the data or applies the stored
        /// values.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                ScaleY();
            }
            );
        }

        /// <summary>
        /// With auto-scale on, recomputes the full X range from FFT Size and writes the
        /// per-division and reference values back. With it off, AdjustXScale applies the stored
        /// values.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter XAutoScale_SYM = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

            if (XAutoScale_SYM.Value)
            {
                //number of symbols of subcarriers
                int FFTSize = (int)(m_data.SafeGet<IEnumParameter>("FFT Size").Value);
                // Same point count as m_traceLength in DrawResults, recomputed here because this
                // method also runs from events without DrawResults.
                int m_MER_valid_points = FFTSize * 213 / 256 + 1;
                double CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;

                //XScale
                double XLeft, XRight;
                IDoubleParameter XRefValue_SYM;
                IDoubleParameter XScaleDiv_SYM;
                IEnumParameter XRefPosition_SYM = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                // The position value is used as a count of divisions from the left edge.
                int iXRef = (int)(XRefPosition_SYM.Value);

                if (((XScaleType)m_data.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Number))
                {

                    // Example: 6817 points give XLeft 0 and XRight 6816, a division of 681.6, and
                    // at position 5 a reference of 3408.
                    XLeft = 0;
                    XRight = m_MER_valid_points - 1;

                    //adjust xRFef and xscaleDiv
                    XRefValue_SYM = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                    XScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                    // Detached while writing, so the write-back does not reach XScale_Changed,
                    // which could switch auto-scale off and apply the same values a second time.
                    XRefValue_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv_SYM.Value = (XRight - XLeft) / 10;
                    XRefValue_SYM.Value = XLeft + XScaleDiv_SYM.Value * iXRef;
                    XRefValue_SYM.AfterValueChanged += m_XScale_ChangedHandler;
                    XScaleDiv_SYM.AfterValueChanged += m_XScale_ChangedHandler;

                    m_MERVsCarrierGraph.SetUpXRange(XLeft, XRight);

                    m_MERVsCarrierGraph.XLeftText.Value = XLeft;
                    m_MERVsCarrierGraph.XRightText.Value = XRight;
                    m_MERVsCarrierGraph.XLeftText.Unit = "";
                    m_MERVsCarrierGraph.XRightText.Unit = "";
                    
                }
                //frequency scale
                else
                {
                    int radioBW = (int)(m_data.SafeGet<IEnumParameter>("Radio BW").Value);
                    double sampleRate = 2.048e9 * radioBW / (224 * FFTSize);
                    double subcarrierFreqSpacing = sampleRate / 8e6;

                    // The range is not symmetric. With 6817 points the left edge is 3408 spacings
                    // below the centre and the right edge 3407 spacings above it.
                    XLeft = CenterFrequency - ((int)(m_MER_valid_points / 2)) * subcarrierFreqSpacing;
                    XRight = CenterFrequency + ((int)(m_MER_valid_points / 2) - 1) * subcarrierFreqSpacing;
                    

                    m_MERVsCarrierGraph.SetUpXRange(XLeft, XRight);
                    
                    //size of scale Div and unit
                    double leftVal = XLeft;
                    double rightVal = XRight;
                    string unitLeft = "Hz";
                    string unitRight = "Hz";
                    GetValue_Unit(ref leftVal, ref unitLeft);
                    GetValue_Unit(ref rightVal, ref unitRight);
                    m_MERVsCarrierGraph.XLeftText.Value = leftVal;
                    m_MERVsCarrierGraph.XRightText.Value = rightVal;
                    m_MERVsCarrierGraph.XLeftText.Unit = unitLeft;
                    m_MERVsCarrierGraph.XRightText.Unit = unitRight;
                    
                    //adjust xRFef and xscaleDiv
                    XRefValue_SYM = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                    XScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                    XRefValue_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv_SYM.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDiv_SYM.Value = (XRight - XLeft) / 10;
                    // Position 5 puts the reference exactly on the centre frequency. XLeft + 5
                    // divisions would land half a spacing below it, because the range is 3408 +
                    // 3407 spacings wide.
                    if (iXRef == 5)
                    {
                        //reference at center frequency
                        XRefValue_SYM.Value = XLeft + (m_MER_valid_points / 2) * subcarrierFreqSpacing;
                    }
                    else
                    {
                        XRefValue_SYM.Value = XLeft + XScaleDiv_SYM.Value * iXRef;
                    }
                    XRefValue_SYM.AfterValueChanged += m_XScale_ChangedHandler;
                    XScaleDiv_SYM.AfterValueChanged += m_XScale_ChangedHandler;
                                    
                    
                }
                
                //adjust Scale
                m_MERVsCarrierGraph.Refresh(RefreshType.ScaleDisplayRanges);
                m_MERVsCarrierGraph.Refresh(RefreshType.ScaleYMaxMin);  
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// With auto-scale on, fits the Y range to the cached data and writes the new reference and
        /// per-division values back. With it off, AdjustYScale applies the stored values.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter YAutoScale_log = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.Log;
            if (YAutoScale_log.Value)
            {
                //YScale
                IDoubleParameter YRefValue_SYM;
                IDoubleParameter YScaleDiv_SYM;
                if (((ScaleType)m_data.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.Log))
                {
                    YRefValue_SYM = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                    YScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                }
                else
                {
                    YRefValue_SYM = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                    YScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                }
                // The position always comes from the log key, for the linear EVM scale as well.
                IEnumParameter YRefPosition_SYM = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");

                double YMax, YMin;

                // Without data there is nothing to fit. The method returns having only set the Y
                // coordinate: no range, annotation or refresh changes.
                if (m_MERvsCarrier == null)
                    return;

                int iYRef = (int)(YRefPosition_SYM.Value);

                // Turns the stored values into a range with the reference iYRef divisions below
                // the top. For example, ref 20, div 2 and position 2 give YMax 24 and YMin 4.
                YMax = YRefValue_SYM.Value + YScaleDiv_SYM.Value * iYRef;
                YMin = YRefValue_SYM.Value - YScaleDiv_SYM.Value * (10 - iYRef);

                // GraphScale.CalcYMaxMin receives the data and this range by reference and may
                // replace both limits.
                GraphScale.CalcYMaxMin(m_MERvsCarrier, ref YMax, ref YMin, 2);

                {
                    //adjust YRfef and Yscale
                    YRefValue_SYM.AfterValueChanged -= m_YScale_ChangedHandler;
                    YScaleDiv_SYM.AfterValueChanged -= m_YScale_ChangedHandler;
                    // Inverse of the step above, done with the Y handlers detached so
                    // YScale_Changed does not switch auto-scale off. For example, YMax 40, YMin 0
                    // and position 2 give div 4 and ref 32, and these written values reproduce the
                    // same range.
                    YScaleDiv_SYM.Value = (YMax - YMin) / 10;
                    YRefValue_SYM.Value = YMax - YScaleDiv_SYM.Value * iYRef;
                    YRefValue_SYM.AfterValueChanged += m_YScale_ChangedHandler;
                    YScaleDiv_SYM.AfterValueChanged += m_YScale_ChangedHandler;

                    m_MERVsCarrierGraph.SetUpYRange(YMin, YMax);
                }

                UpdateYrefAnnot();

                m_MERVsCarrierGraph.Refresh(RefreshType.ScaleDisplayRanges);
                m_MERVsCarrierGraph.Refresh(RefreshType.ScaleYMaxMin);
            }
            else
            {
                //Linear Scale
                m_MERVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                // Applies the stored reference, per-division and position without changing them.
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored manual X values. The number axis goes through
        /// GraphScale.AdjustXScale; the frequency axis is computed here so its end labels can carry
        /// Hz, KHz, MHz or GHz units.
        /// </summary>
        private void AdjustXScale()
        {
            //XScale
            IDoubleParameter XRefValue_SYM;
            IDoubleParameter XScaleDiv_SYM;
            IEnumParameter XRefPosition_SYM = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");


            if (((XScaleType)m_data.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Number))
            {
                XRefValue_SYM = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                XScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");

                // Number-axis labels are unitless, so the unit text is cleared after the range is
                // set.
                GraphScale.AdjustXScale(m_MERVsCarrierGraph, XRefValue_SYM.Value, XScaleDiv_SYM.Value, (XRefPosition)XRefPosition_SYM.Value);

                m_MERVsCarrierGraph.XLeftText.Unit = "";
                m_MERVsCarrierGraph.XRightText.Unit = "";
            }
            else
            {
                //frequency axis
                XRefValue_SYM = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                XScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                double XLeft, XRight;
                // Example: with Mesh5, a reference of 600e6 and a division of 1e6, XLeft is 595e6
                // and XRight is 605e6. After GetValue_Unit, these are labelled 595 MHz and 605
                // MHz.
                switch ((XRefPosition)XRefPosition_SYM.Value)
                {
                    case XRefPosition.Mesh0:
                        XLeft = XRefValue_SYM.Value;
                        XRight = XLeft + 10 * XScaleDiv_SYM.Value;
                        break;
                    case XRefPosition.Mesh5:
                        XLeft = XRefValue_SYM.Value - 5 * XScaleDiv_SYM.Value;
                        XRight = XLeft + 10 * XScaleDiv_SYM.Value;
                        break;
                    case XRefPosition.Mesh10:
                        XLeft = XRefValue_SYM.Value - 10 * XScaleDiv_SYM.Value;
                        XRight = XRefValue_SYM.Value;
                        break;
                    default:
                        // Any other position falls back to a fixed span from -420 to 420.
                        // GetValue_Unit leaves both ends in Hz, since each magnitude is below
                        // 1000.
                        XLeft = -420;
                        XRight = 420;
                        break;
                }

                m_MERVsCarrierGraph.SetUpXRange(XLeft, XRight);

                //size of scale Div and unit
                double leftVal = XLeft;
                double rightVal = XRight;
                string unitLeft = "Hz";
                string unitRight = "Hz";
                GetValue_Unit(ref leftVal, ref unitLeft);
                GetValue_Unit(ref rightVal, ref unitRight);
                m_MERVsCarrierGraph.XLeftText.Value = leftVal;
                m_MERVsCarrierGraph.XRightText.Value = rightVal;
                m_MERVsCarrierGraph.XLeftText.Unit = unitLeft;
                m_MERVsCarrierGraph.XRightText.Unit = unitRight;
            }
            //adjust Scale
            m_MERVsCarrierGraph.Refresh(RefreshType.ScaleDisplayRanges);
            m_MERVsCarrierGraph.Refresh(RefreshType.ScaleYMaxMin);
        }

        /// <summary>
        /// Reads the stored Y values for the current scale type and hands them to
        /// GraphScale.AdjustYScale, then refreshes the reference annotation and the graph.
        /// </summary>
        private void AdjustYScale()
        {
            //YScale
            IDoubleParameter YRefValue_SYM;
            IDoubleParameter YScaleDiv_SYM;
            if (((ScaleType)m_data.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.Log))
            {
                YRefValue_SYM = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                YScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
            }
            else
            {
                YRefValue_SYM = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                YScaleDiv_SYM = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
            }
            IEnumParameter YRefPosition_SYM = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");

            // The coordinate is set before GraphScale.AdjustYScale, matching ScaleY.
            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.Log;
            GraphScale.AdjustYScale(m_MERVsCarrierGraph, YRefValue_SYM.Value, YScaleDiv_SYM.Value, (YRefPosition)YRefPosition_SYM.Value);

            UpdateYrefAnnot();

            m_MERVsCarrierGraph.Refresh(RefreshType.ScaleDisplayRanges);
            m_MERVsCarrierGraph.Refresh(RefreshType.ScaleYMaxMin);
        }

        /// <summary>
        /// Makes the Y reference annotation match the active scale: dB with the log value, or a
        /// linear percentage with the EVM value.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValue_SYM;
            if (((ScaleType)m_data.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.Log))
            {
                YRefValue_SYM = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.Db;
            }
            else
            {
                YRefValue_SYM = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.LinPercentage;
            }
            m_MERVsCarrierGraph.YRef.Value = YRefValue_SYM.Value;
        }

        #endregion

        /// <summary>
        /// Show/Hide dirty Marker annotation
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the queued delegate, so the value shown is the one
            // current when it runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_MERVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_MERVsCarrierGraph.Invalidate(false);
            }
            );
        }

        //graticule
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Copies the graticule flag to the graph on the control's queued call; m_GraticuleOn
            // is read when the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                m_MERVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }

        #region Utility functions

        /// <summary>
        /// Scales a frequency in Hz to the largest unit whose threshold its absolute value reaches,
        /// so negative values scale too. For example, 2.5e9 becomes 2.5 GHz and 1500 becomes 1.5
        /// KHz. Below 1000, both the value and the caller's unit are left unchanged.
        /// </summary>
        private void GetValue_Unit(ref double val, ref string u)
        {
            if (Math.Abs(val) >= 1000000000)
            {
                val = val * 0.000000001;
                u = "GHz";
            }
            else
                if (Math.Abs(val) >= 1000000)
                {
                    val = val * 0.000001;
                    u = "MHz";
                }
                else
                    if (Math.Abs(val) >= 1000)
                    {
                        val = val * 0.001;
                        u = "KHz";
                    }
        }
        #endregion

    }
}
