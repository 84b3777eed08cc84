/*
 * Plots one trace of per-subcarrier MER (when YScaleType is Log) or EVM (otherwise) against either
 * a subcarrier index or an absolute frequency, taking all data and scale settings from the parent
 * measurement's data dictionary. The constructor sets up the graph and builds the event handlers,
 * and ControlActivate attaches them to the dictionary's scale parameters; ControlInactivate
 * detaches them. DrawResults is the main entry: it sets titles and the trace length from "Mode",
 * copies data through OnTraceUpdated, hides the trace when results are invalid, and then runs
 * ScaleX and ScaleY. Parameter-change handlers defer graph work through SafeBeginInvoke. When
 * autoscaling writes reference and per-division values back to the dictionary, it first detaches
 * its own handlers so those writes do not fire them again.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Displays;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurement.FrameworkCom;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Presentation;
using Agilent.SA.Utils;
using Agilent.Sa.Data;
using Agilent.Sa.Measurement;
using Agilent.Sa.Presentation;
using Agilent.Sa.System;
using Keysight.SA.Data;
using IFrequencyParameter = Keysight.SA.Data.IFrequencyParameter;
using IPercentParameter = Keysight.SA.Data.IPercentParameter;
using SAListParameter = Keysight.SA.Data.SAListParameter;
using Agilent.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class QuadSubcarrierMERControl : ResultControl
    {
        #region member fields
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Kept only to reach the data dictionary in the constructor; the cast to IDataContainer
        /// there requires the measurement to implement it.
        /// </summary>
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// Supplies the EventConnectionManager that keeps the graticule subscription attached for
        /// the life of this control, whatever the activate/inactivate calls do.
        /// </summary>
        private CMMBEvmViewContainer m_ParentDisplay;

        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_MERVsCarrierGraph;
        /// <summary>
        /// Working copy of the plotted values. It is set to null on deactivate and release, and
        /// rebuilt by OnTraceUpdated when null or the wrong length; ScaleY's autoscale path and
        /// DrawResults' valid-point count both skip work while it is null.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float> m_traceVec;
        /// <summary>
        /// Number of points plotted: 3077 when Mode is 4096, 629 otherwise, set by DrawResults
        /// before OnTraceUpdated reads it.
        /// </summary>
        private int m_traceLength;

        /// <summary>
        /// Handlers are kept in fields so the same delegate instances are added in ControlActivate
        /// and removed in ControlInactivate and around the dictionary writes in ScaleX, ScaleY and
        /// the scale handlers.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_ScaleTypeValueChanged;

        /// <summary>
        /// Subscription guard for the scale parameters: ControlActivate raises it only from 0 and
        /// ControlInactivate lowers it only when nonzero, so it stays 0 or 1 and those handlers are
        /// never attached twice.
        /// </summary>
        private int m_eventCount;

        public delegate void AdjustScale();

        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// These two-element arrays are handed to the graph's draw settings in DrawResults: graph
        /// type, symbol type and line width.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[]{GraphDrawType.Mark, GraphDrawType.Mark};
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[]{SymbolDrawType.Square, SymbolDrawType.None};
        private float[] m_LineWidth = new float[]{1f, 1.5f};

        /// <summary>
        /// Fetched from "Evm Graticule On" in InitializeParameters; OnGraticuleUpdated copies its
        /// value to the graph.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameter m_GraticuleOn;

        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent must run first because it creates m_MERVsCarrierGraph. m_ParentMeas
        /// and m_ParentDisplay must be set before InitializeParameters, which reads both the
        /// dictionary and the display's connection manager.
        /// </summary>
        public QuadSubcarrierMERControl(Agilent.SA.Application.IMeasurement parent, CMMBEvmViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((Agilent.SA.InstInterfaces.IDataContainer)m_ParentMeas).DataDictionary;

            m_MERVsCarrierGraph.XAxisTitle.Text = "Sub Carrier";
            m_MERVsCarrierGraph.XAxisTitle.Width = 90;
            m_MERVsCarrierGraph.XAxisTitle.Height = 30;

            m_MERVsCarrierGraph.YMin = 0;
            m_MERVsCarrierGraph.YRange = 5;
            // Overrides the 18 traces set in InitializeComponent; only Traces[0] is used
            // elsewhere.
            m_MERVsCarrierGraph.NumOfTraces = 1;
            m_MERVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_MERVsCarrierGraph.Title = "MER";
            // Gives each Y-side division label two decimals, for example 12.50.
            for (int i = 0; i < m_MERVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_MERVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Starts empty; OnTraceUpdated replaces it with an array of m_traceLength once data
            // arrives.
            m_traceVec = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

            m_XScale_ChangedHandler = new EventHandler(this.XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(this.YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(this.XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(this.YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);
            m_ScaleTypeValueChanged = new EventHandler(this.ScaleType_ValueChanged);
            // Handlers must exist before InitializeParameters, and before any later activation,
            // because the subscriptions use these field instances.
            InitializeParameters();

            // Set last, after the graph has been configured.
            this.DefaultGraph = m_MERVsCarrierGraph;
        }
        #endregion

        #region public properties
        public Agilent.SA.Graph.IqErrorVsSymbolGraph MERVsCarrierGraph
        {
            get { return m_MERVsCarrierGraph; }
        }
        #endregion

        #region private methods

        #region component code
        /// <summary>
        /// Designer-style layout of the graph. Several values here (Title, NumOfTraces, the Y
        /// scale) are overridden by the constructor and by DrawResults, so change those there
        /// rather than here.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            m_MERVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_MERVsCarrierGraph
            // 
            this.m_MERVsCarrierGraph.AllowDrop = true;
            this.m_MERVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_MERVsCarrierGraph.AnnotationOn = true;
            this.m_MERVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_MERVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Decimal;
            this.m_MERVsCarrierGraph.AnnXTitle = "";
            this.m_MERVsCarrierGraph.AnnXVisible = false;
            this.m_MERVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_MERVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_MERVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Decimal;
            this.m_MERVsCarrierGraph.AnnYTitle = "";
            this.m_MERVsCarrierGraph.AnnYVisible = false;
            this.m_MERVsCarrierGraph.BackColor = System.Drawing.Color.Black;
            this.m_MERVsCarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.FlatLine;
            this.m_MERVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_MERVsCarrierGraph.DataCount = 18;
            this.m_MERVsCarrierGraph.DataXUnit = "";
            this.m_MERVsCarrierGraph.DataYUnit = "";
            this.m_MERVsCarrierGraph.DebugMask = 0;
            this.m_MERVsCarrierGraph.DebugName = "";
            this.m_MERVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MERVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MERVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_MERVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Outline;
            this.m_MERVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))); // Yellow
            this.m_MERVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Mark;
            this.m_MERVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Points;
            this.m_MERVsCarrierGraph.DrawLineWidth = 0F;
            this.m_MERVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.ROUND;
            this.m_MERVsCarrierGraph.DrawShapeSize = 180;
            this.m_MERVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.RECTANGLE;
            this.m_MERVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_MERVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.CIRCLE;
            this.m_MERVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.CIRCLE;
            this.m_MERVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_MERVsCarrierGraph.GraticuleOn = true;
            this.m_MERVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_MERVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_MERVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_MERVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.FlatLine;
            this.m_MERVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_MERVsCarrierGraph.GridLineWidth = 1F;
            this.m_MERVsCarrierGraph.GridText = new string[] {""};
            this.m_MERVsCarrierGraph.GridVisible = true;
            this.m_MERVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.TicksDash;
            this.m_MERVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_MERVsCarrierGraph.GridXTicks = 10;
            this.m_MERVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.TicksDash;
            this.m_MERVsCarrierGraph.GridYTicks = 10;
            this.m_MERVsCarrierGraph.IsChanged = true;
            this.m_MERVsCarrierGraph.IsCustomerMarker = false;
            this.m_MERVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_MERVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_MERVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_MERVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_MERVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_MERVsCarrierGraph.MkrsCount = 0;
            this.m_MERVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NORMAL;
            this.m_MERVsCarrierGraph.MkrsIsCustom = true;
            this.m_MERVsCarrierGraph.MkrVisible = false;
            this.m_MERVsCarrierGraph.Name = "m_MERVsCarrierGraph";
            this.m_MERVsCarrierGraph.NumHDisplayLines = 2;
            this.m_MERVsCarrierGraph.NumOfTraces = 18;
            this.m_MERVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_MERVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_MERVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_MERVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.AS_YES;
            this.m_MERVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_MERVsCarrierGraph.SclYMax = 0D;
            this.m_MERVsCarrierGraph.SclYMin = -120D;
            this.m_MERVsCarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AS_YES;
            this.m_MERVsCarrierGraph.SelectedMarker = 1;
            this.m_MERVsCarrierGraph.SelectedTrace = 1;
            this.m_MERVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_MERVsCarrierGraph.TabIndex = 2;
            this.m_MERVsCarrierGraph.Title = "";
            this.m_MERVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_MERVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_MERVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.UNITLESS;
            this.m_MERVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // QuadSubcarrierMERControl
            // 
            this.Controls.Add(this.m_MERVsCarrierGraph);
            this.Name = "SubcarrierMERControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_MERVsCarrierGraph, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base control dispose the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Attaches through the display's EventConnectionManager rather than in ControlActivate, so
        /// graticule changes still reach the graph while the control is inactive.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        /// <summary>
        /// Drops the working trace and asks the graph's traces to release theirs; DrawResults after
        /// this skips the valid-point count until OnTraceUpdated reallocates.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = null;
            m_MERVsCarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Handles activating a control.
        /// </summary>
        public void ControlActivate()
        {
            // The dirty-marker subscription is made on every call, outside the m_eventCount guard,
            // and is followed by a direct call so the marker state is correct at once.
            IBooleanParameter dirtyMarkerParameter = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Handle all the UI changes
            dirtyMarkerParameter.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
            // Only the first activation since the last deactivation attaches the scale handlers.
            if (m_eventCount == 0)
            {
                m_eventCount++;

                // X reference value, per-division value and reference position for the subcarrier
                // axis all share one handler; autoscale has its own handler.
                IDoubleParameter scaleXub = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDoubleParameter divXub = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter refXub = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IBooleanParameter autoXub = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                scaleXub.AfterValueChanged += m_XScale_ChangedHandler;
                divXub.AfterValueChanged += m_XScale_ChangedHandler;
                refXub.AfterValueChanged += m_XScale_ChangedHandler;
                autoXub.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // Both log (MER) and linear (EVM) Y settings are watched, so edits to either scale
                // set trigger YScale_Changed whichever is displayed.
                IDoubleParameter scaleyubLog = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDoubleParameter divyubLog = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IEnumParameter refyubLog = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IBooleanParameter autoyubLog = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                IDoubleParameter scaleyubLin = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDoubleParameter divyubLin = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                scaleyubLog.AfterValueChanged += m_YScale_ChangedHandler;
                divyubLog.AfterValueChanged += m_YScale_ChangedHandler;
                refyubLog.AfterValueChanged += m_YScale_ChangedHandler;
                autoyubLog.AfterValueChanged += m_YAutoScale_ChangedHandler;

                scaleyubLin.AfterValueChanged += m_YScale_ChangedHandler;
                divyubLin.AfterValueChanged += m_YScale_ChangedHandler;

                // A change to either scale type redraws everything, because titles, data source
                // and X mapping all depend on them.
                IEnumParameter scalexType = m_data.SafeGet<IEnumParameter>("XScaleType");
                IEnumParameter scalevType = m_data.SafeGet<IEnumParameter>("YScaleType");
                scalexType.AfterValueChanged += m_ScaleTypeValueChanged;
                scalevType.AfterValueChanged += m_ScaleTypeValueChanged;
            }
        }

        /// <summary>
        /// Handles deactivating a control.
        /// </summary>
        public void ControlInactivate()
        {
            // Detaches exactly what ControlActivate attached, using the same handler fields.
            IBooleanParameter dirtyMarkerParameter = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Handle all the UI changes
            dirtyMarkerParameter.AfterValueChanged -= m_dirtyMarkerHandler;

            // Clearing the trace forces OnTraceUpdated to allocate a new array on the next draw.
            m_traceVec = null;
            // Runs only when ControlActivate had attached the handlers, so an unmatched deactivate
            // does nothing here.
            if (m_eventCount != 0)
            {
                m_eventCount--;

                IDoubleParameter scaleXub = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDoubleParameter divXub = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter refXub = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IBooleanParameter autoXub = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                scaleXub.AfterValueChanged -= m_XScale_ChangedHandler;
                divXub.AfterValueChanged -= m_XScale_ChangedHandler;
                refXub.AfterValueChanged -= m_XScale_ChangedHandler;
                autoXub.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter scaleyubLog = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDoubleParameter divyubLog = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IEnumParameter refyubLog = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IBooleanParameter autoyubLog = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                IDoubleParameter scaleyubLin = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDoubleParameter divyubLin = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                scaleyubLog.AfterValueChanged -= m_YScale_ChangedHandler;
                divyubLog.AfterValueChanged -= m_YScale_ChangedHandler;
                refyubLog.AfterValueChanged -= m_YScale_ChangedHandler;
                autoyubLog.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                scaleyubLin.AfterValueChanged -= m_YScale_ChangedHandler;
                divyubLin.AfterValueChanged -= m_YScale_ChangedHandler;

                IEnumParameter scalexType = m_data.SafeGet<IEnumParameter>("XScaleType");
                IEnumParameter scalevType = m_data.SafeGet<IEnumParameter>("YScaleType");
                scalexType.AfterValueChanged -= m_ScaleTypeValueChanged;
                scalevType.AfterValueChanged -= m_ScaleTypeValueChanged;
            }
        }

        /// <summary>
        /// Begins the process of drawing a trace on the controls.
        /// </summary>
        public void DrawResults()
        {
            //Title
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                m_MERVsCarrierGraph.Title = "MER";
            }
            else
            {
                m_MERVsCarrierGraph.Title = "EVM";
            }

            //value x
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.MERvsCarrier))
            {
                // Subcarrier indexes are whole numbers, so no decimals; frequency edges show two,
                // for example "601.23" once GetValue_Unit has scaled them.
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

            //trace
            if ((4096 == (int)m_data.SafeGet<IEnumParameter>("Mode").Value))
            {
                m_traceLength = 3077;
            }
            else
            {
                m_traceLength = 629;
            }

            // Must follow the m_traceLength assignment, since it copies exactly that many values
            // and sizes m_traceVec from it.
            OnTraceUpdated();

            //Nwe Graph Api
            m_MERVsCarrierGraph.CData[0].SegCount = m_traceLength;
            m_MERVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_MERVsCarrierGraph.CDraw.ShapeSize = 30;
            m_MERVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_MERVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            m_MERVsCarrierGraph.CScale.IsAvgCalc = true;
            m_MERVsCarrierGraph.CDraw.AvgColor = m_MERVsCarrierGraph.Themes.NormalAnnotColor;
            m_MERVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_MERVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_MERVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // Setting the valid points now that we know what they are
            if (m_traceVec != null)
            {
                m_MERVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            // hide while the results are not valid
            if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("InvalidLCH").Value ||
                    (m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.ReferenceChannel) &&
                    !m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
            {
                m_MERVsCarrierGraph.Traces[0].On = false;
            }
            else
            {
                m_MERVsCarrierGraph.Traces[0].On = true;
            }

            // Scaling comes last so ScaleY's autoscale sees the freshly copied values in
            // m_traceVec.
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Copies the chosen result list into m_traceVec, smooths the centre point and pushes the
        /// trace with its X origin and step. If the list is missing or shorter than m_traceLength,
        /// nothing is updated and the graph keeps its previous trace.
        /// </summary>
        private void OnTraceUpdated()
        {
            // Get data from the data dictionary
            Keysight.SA.Data.SAListParameter<float> yvals = null;
            // Only the presence of "MERvsCarrier" is checked; when the linear scale is chosen,
            // "EVMvsCarrier" is read under that same test.
            if (m_data.Contains("MERvsCarrier"))
            {
                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                {
                    yvals = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("MERvsCarrier");
                }
                else
                {
                    yvals = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("EVMvsCarrier");
                }
            }

            double stepXVal;
            // Frequency step per point: 7.512e6 / 3076 ≈ 2442.1 for 3077 points, or 1.536e6 / 628
            // ≈ 2445.9 for 629 points, so the outer points span exactly the numerator.
            if (4096 == (int)m_data.SafeGet<IEnumParameter>("Mode").Value)
            {
                stepXVal = 7.512e6 / 3076;
            }
            else
            {
                stepXVal = 1.536e6 / 628;
            }

            if (yvals != null && yvals.Value.Length >= m_traceLength)
            {
                // The array is reused across draws when the length is unchanged and rebuilt when
                // Mode switches between 3077 and 629 points.
                if (m_traceVec == null || m_traceVec.Length != m_traceLength)
                {
                    m_traceVec = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                }

                for (int i = 0; i < m_traceLength; i++)
                {
                    m_traceVec[i] = (float)yvals.Value[i];
                }
                // The centre point is replaced by the mean of its two neighbours. For 3077 points
                // the index is (3077-1)/2 = 1538, averaging 1537 and 1539; for 629 it is 314,
                // averaging 313 and 315. This needs at least three points.
                m_traceVec[(m_traceLength - 1) / 2] = ((m_traceVec[(m_traceLength - 1) / 2 - 1] + m_traceVec[(m_traceLength - 1) / 2 + 1]) / 2);

                double xStart;
                double xInc;
                if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.MERvsCarrier))
                {
                    // Index axis centred on zero: for 3077 points xStart = -1538 with step 1, so x
                    // runs -1538..1538.
                    xStart = (0 - (m_traceLength - 1) / 2);
                    xInc = 1;
                }
                else
                {
                    double centerfreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    // (m_traceLength - 1) / 2 is integer division before multiplying, so for 629
                    // points xStart = centre - 314 × ≈2445.9 ≈ centre - 768000, and the last point
                    // lands the same distance above centre.
                    xStart = (centerfreq - (m_traceLength - 1) / 2 * stepXVal);
                    xInc = stepXVal;
                }
                m_MERVsCarrierGraph.Traces[0].Update(xStart, xInc, m_traceVec, m_traceLength, m_traceLength);
            }
        }

        /// <summary>
        /// A full redraw is needed because the scale type changes the title, data list, X labels
        /// and both axis ranges.
        /// </summary>
        public void ScaleType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
                {
                    DrawResults();
                });
        }

        /// <summary>
        /// Any manual X scale edit switches X autoscale off before the range is applied, so the
        /// user's values are not overwritten.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter autoXub = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
            // Whether this edit counts as a manual X change is decided from the sender's ToString
            // text. A text containing "Hz" counts only while "WindowFocus_IQ" is the top quad
            // window.
            bool windowSubCheak = (sender.ToString().Contains("subcarr") ||
                                  (sender.ToString().Contains("Hz") && ((QuadWindowTypeEnum)m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value).Equals(QuadWindowTypeEnum.QuadWindowTop)));
            if (windowSubCheak)
            {
                if (autoXub.Value == true)
                {
                    // The autoscale handler is detached around the write; otherwise setting the
                    // value to false would queue a ScaleX on top of the AdjustXScale below.
                    autoXub.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    autoXub.Value = false;
                    autoXub.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }
            this.SafeBeginInvoke(() =>
                {
                    AdjustXScale();
                });
        }

        /// <summary>
        /// Autoscale on recomputes the range from Mode and the scale type; off applies the stored
        /// reference and per-division values.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
               {
                   ScaleX();
               });
        }

        /// <summary>
        /// The same pattern as XScale_Changed, keyed on "dB" or "%" in the sender's text. Only the
        /// log autoscale flag is cleared, and ScaleY reads that same flag for both scale types.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter autoyub = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
            if ((sender.ToString().Contains("dB") || sender.ToString().Contains("%")))
            {
                if (autoyub.Value == true)
                {
                    autoyub.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    autoyub.Value = false;
                    autoyub.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }
            this.SafeBeginInvoke(() =>
               {
                   AdjustYScale();
               });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
               {
                   ScaleY();
               });
        }

        /// <summary>
        /// With autoscale on, derives the full X span from Mode and writes the matching
        /// per-division and reference values back to the dictionary; otherwise defers to
        /// AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter scalexsel = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
            if (scalexsel.Value == true)
            {
                int sampleMode = (int)m_data.SafeGet<IEnumParameter>("Mode").Value;
                int numChars;
                double stepXVal;
                if (4096 == sampleMode)
                {
                    numChars = 3077;
                    stepXVal = 7.512e6 / 3076;
                }
                else
                {
                    numChars = 629;
                    stepXVal = 1.536e6 / 628;
                }

                double minfreq;
                double maxfreq;
                IEnumParameter xsel = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                // The reference position's enum value is used as a count of divisions from the
                // left edge.
                int xselVal = (int)xsel.Value;

                if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.MERvsCarrier))
                {
                    // For 3077 points minfreq = -1538 and maxfreq = 1538, so the per-division
                    // value is 3076 / 10 = 307.6; the reference is then -1538 + 307.6 × position.
                    minfreq = 0 - (numChars - 1) / 2;
                    maxfreq = minfreq + numChars - 1;

                    IDoubleParameter scaleXub = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                    IDoubleParameter divXub = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                    // Handlers are detached so these dictionary writes do not trigger
                    // XScale_Changed, which would turn autoscale off.
                    scaleXub.AfterValueChanged -= m_XScale_ChangedHandler;
                    divXub.AfterValueChanged -= m_XScale_ChangedHandler;
                    divXub.Value = (maxfreq - minfreq) / 10;
                    scaleXub.Value = minfreq + divXub.Value * xselVal;
                    scaleXub.AfterValueChanged += m_XScale_ChangedHandler;
                    divXub.AfterValueChanged += m_XScale_ChangedHandler;

                    m_MERVsCarrierGraph.SetUpXRange(minfreq, maxfreq);
                    m_MERVsCarrierGraph.XLeftText.Value = minfreq;
                    m_MERVsCarrierGraph.XRightText.Value = maxfreq;
                    m_MERVsCarrierGraph.XLeftText.Unit = "";
                    m_MERVsCarrierGraph.XRightText.Unit = "";
                }
                else
                {
                    double freq = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    // numChars / 2 is integer division: for 3077 points minfreq = centre - 1538 ×
                    // step and maxfreq = centre + 1537 × step.
                    minfreq = freq - (numChars / 2) * stepXVal;
                    maxfreq = freq + (numChars / 2 - 1) * stepXVal;
                    m_MERVsCarrierGraph.SetUpXRange(minfreq, maxfreq);
                    //get and set left and right value/unit
                    double xleft = minfreq, xright = maxfreq;
                    string xleftunit = "Hz", xrightunit = "Hz";
                    // Each edge gets its own unit, so the left and right labels may differ if the
                    // span crosses a 1e3, 1e6 or 1e9 boundary.
                    GetValue_Unit(ref xleft, ref xleftunit);
                    GetValue_Unit(ref xright, ref xrightunit);
                    m_MERVsCarrierGraph.XLeftText.Value = xleft;
                    m_MERVsCarrierGraph.XRightText.Value = xright;
                    m_MERVsCarrierGraph.XLeftText.Unit = xleftunit;
                    m_MERVsCarrierGraph.XRightText.Unit = xrightunit;

                    IDoubleParameter scaleXub = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                    IDoubleParameter divXub = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                    scaleXub.AfterValueChanged -= m_XScale_ChangedHandler;
                    divXub.AfterValueChanged -= m_XScale_ChangedHandler;
                    divXub.Value = (maxfreq - minfreq) / 10;
                    // For Center, the reference is set to minfreq + numChars / 2 × step, which
                    // equals the centre frequency; other positions count divisions from the left
                    // edge.
                    if (xselVal == (int)XRefPosition.Center)
                    {
                        scaleXub.Value = minfreq + numChars / 2 * stepXVal;
                    }
                    else
                    {
                        scaleXub.Value = minfreq + divXub.Value * xselVal;
                    }
                    scaleXub.AfterValueChanged += m_XScale_ChangedHandler;
                    divXub.AfterValueChanged += m_XScale_ChangedHandler;
                }

                // Both refresh kinds are requested so the graph redraws data and axes against the
                // new range.
                m_MERVsCarrierGraph.Refresh(RefreshType.DataChanged);
                m_MERVsCarrierGraph.Refresh(RefreshType.ScaleChanged);
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// The Y axis is always linear in value. With autoscale on, starts from the stored range,
        /// lets GraphScale.CalcYMaxMin revise it from the trace, and writes the resulting
        /// per-division and reference values back; otherwise defers to AdjustYScale.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter scaleysel = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.LINEAR;

            if (scaleysel.Value == true)
            {
                IDoubleParameter scaleyub;
                IDoubleParameter divyub;

                // The log reference position is used for both the MER and EVM scales.
                IEnumParameter yrefsel = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");

                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                {
                    scaleyub = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                    divyub = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                }
                else
                {
                    scaleyub = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                    divyub = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                }
                // Without data the autoscale has nothing to fit, so the current range and
                // dictionary values are left as they are.
                if (m_traceVec == null)
                {
                    return;
                }

                double maxampl;
                double minampl;
                int yrefselVal = (int)yrefsel.Value;
                // Starting range from the stored settings: for ref 40, div 5, position 0, max = 40
                // and min = 40 - 50 = -10.
                maxampl = scaleyub.Value + divyub.Value * yrefselVal;
                minampl = scaleyub.Value - divyub.Value * (10 - yrefselVal);

                GraphScale.CalcYMaxMin(m_traceVec, ref maxampl, ref minampl, 2);

                m_MERVsCarrierGraph.SetUpYRange(minampl, maxampl);

                scaleyub.AfterValueChanged -= m_YScale_ChangedHandler;
                divyub.AfterValueChanged -= m_YScale_ChangedHandler;
                // Example: if CalcYMaxMin returns max 50, min 0 and position is 2, div becomes 5
                // and ref becomes 50 - 10 = 40.
                divyub.Value = (maxampl - minampl) / 10;
                scaleyub.Value = maxampl - divyub.Value * yrefselVal;
                scaleyub.AfterValueChanged += m_YScale_ChangedHandler;
                divyub.AfterValueChanged += m_YScale_ChangedHandler;

                // The reference annotation is updated after the write so it shows the new
                // reference value.
                UpdateYrefAnnot();

                m_MERVsCarrierGraph.Refresh(RefreshType.DataChanged);
                m_MERVsCarrierGraph.Refresh(RefreshType.ScaleChanged);
            }
            else
            {
                // The manual path sets YStyle explicitly here; the autoscale path leaves it
                // unchanged.
                m_MERVsCarrierGraph.CScale.YStyle = YAxisType.AS_YES;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored reference and per-division values to the X axis, using the index or
        /// frequency parameter set depending on XScaleType.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter scaleXub;
            IDoubleParameter divXub;
            IEnumParameter refXub = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.MERvsCarrier))
            {
                scaleXub = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                divXub = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                // The index axis delegates the Left/Center/Right arithmetic to GraphScale and
                // clears the edge units.
                GraphScale.AdjustXScale(m_MERVsCarrierGraph, scaleXub.Value, divXub.Value, (XRefPosition)refXub.Value);
                m_MERVsCarrierGraph.XLeftText.Unit = "";
                m_MERVsCarrierGraph.XRightText.Unit = "";
            }
            else
            {
                scaleXub = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                divXub = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                double minfreq;
                double maxfreq;
                // The frequency axis is always ten divisions wide. For a reference of 100e6 and a
                // per-division value of 1e6: Left gives 100..110 MHz, Center gives 95..105 MHz,
                // Right gives 90..100 MHz.
                switch ((XRefPosition)refXub.Value)
                {
                    case XRefPosition.Left:
                        minfreq = scaleXub.Value;
                        maxfreq = minfreq + 10 * divXub.Value;
                        break;
                    case XRefPosition.Center:
                        minfreq = scaleXub.Value - 5 * divXub.Value;
                        maxfreq = minfreq + 10 * divXub.Value;
                        break;
                    case XRefPosition.Right:
                        minfreq = scaleXub.Value - 10 * divXub.Value;
                        maxfreq = scaleXub.Value;
                        break;
                    default:
                        // Used for any reference position other than the three handled cases.
                        minfreq = -420;
                        maxfreq = 420;
                        break;
                }
                m_MERVsCarrierGraph.SetUpXRange(minfreq, maxfreq);
                //get and set left and right value/unit
                double xleft = minfreq, xright = maxfreq;
                string xleftunit = "Hz", xrightunit = "Hz";
                GetValue_Unit(ref xleft, ref xleftunit);
                GetValue_Unit(ref xright, ref xrightunit);
                m_MERVsCarrierGraph.XLeftText.Value = xleft;
                m_MERVsCarrierGraph.XRightText.Value = xright;
                m_MERVsCarrierGraph.XLeftText.Unit = xleftunit;
                m_MERVsCarrierGraph.XRightText.Unit = xrightunit;
            }
            m_MERVsCarrierGraph.Refresh(RefreshType.DataChanged);
            m_MERVsCarrierGraph.Refresh(RefreshType.ScaleChanged);
        }

        /// <summary>
        /// Shows the active Y reference value under the matching unit: dB for the log scale,
        /// percent for the linear one.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter scaleyub;
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                scaleyub = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.DB;
            }
            else
            {
                scaleyub = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.PERCENT;
            }
            m_MERVsCarrierGraph.YRef.Value = scaleyub.Value;
        }

        /// <summary>
        /// Applies the stored Y reference and per-division values for the active scale type through
        /// GraphScale, then updates the reference annotation and redraws.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter scaleyub;
            IDoubleParameter divyub;
            IEnumParameter refyub = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                scaleyub = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                divyub = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
            }
            else
            {
                scaleyub = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                divyub = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
            }

            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.LINEAR;
            GraphScale.AdjustYScale(m_MERVsCarrierGraph, scaleyub.Value, divyub.Value, (YRefPosition)refyub.Value);
            UpdateYrefAnnot();

            m_MERVsCarrierGraph.Refresh(RefreshType.DataChanged);
            m_MERVsCarrierGraph.Refresh(RefreshType.ScaleChanged);
        }

        /// <summary>
        /// Deferred through SafeBeginInvoke. Invalidate(false) requests a repaint of the graph
        /// itself without its child controls.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter dirtyMarkerParameter = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_MERVsCarrierGraph.DirtyMarker.Visible = dirtyMarkerParameter.Value;
                m_MERVsCarrierGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Attached for the control's lifetime in InitializeParameters.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                m_MERVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }

        /// <summary>
        /// Rescales a value in Hz to GHz, MHz or KHz using its magnitude, so negative values scale
        /// too: 2.5e9 becomes 2.5 "GHz", and 1500 becomes 1.5 "KHz". Values below 1e3 in magnitude
        /// are left with the unit the caller passed in.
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
