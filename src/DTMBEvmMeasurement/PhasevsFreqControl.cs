/*
 * Plots per-subcarrier phase values from the measurement's data dictionary as one point trace, and
 * keeps the graph's X and Y scaling in step with shared reference, division, position and
 * auto-scale parameters. The constructor builds and styles the graph, creates the handler
 * delegates once and hooks the graticule parameter. ControlActivate subscribes the scale and
 * dirty-marker handlers, and ControlInactivate removes them. DrawResults loads the
 * "PhasevsCarrier" list into trace 0, shows it only in 3780 mode, then rescales X and Y. Parameter
 * handlers queue their graph work through ControlsHelper.SafeBeginInvoke, and auto-scaling
 * detaches its own handlers while it writes back the ref and division parameters.
 */
#pragma warning disable 0436
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Analysis;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DTMBModeFramework;
using Agilent.SA.Types;
using Agilent.SA.UI;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.DTMBEvmOption;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    [DesignerCategory("")]
    public class PhasevsFreqControl : ResultControl
    {
        private IContainer components;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private DTMBEvmViewContainer m_ParentDisplay;
             
        /// <summary>
        /// Latest phase list from the data dictionary. It stays null until DrawResults finds
        /// "PhasevsCarrier", and ReleaseResources and ControlInactivate clear it again. While it is
        /// null, OnTraceUpdated draws nothing and the auto branch of ScaleY returns early.
        /// </summary>
        private SAListParameter<float> m_PhaseTrace;
        /// <summary>
        /// Number of points drawn. DrawResults sets it to 3780 before every draw.
        /// </summary>
        private int m_traceLength;

        /// <summary>
        /// Each handler is stored once so the same delegate instance is added in ControlActivate,
        /// removed in ControlInactivate and briefly detached during auto-scale write-backs.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;

        private IqErrorVsSymbolGraph m_PhaseVsCarrierGraph;
        /// <summary>
        /// Either 0 or 1. It makes ControlActivate subscribe the scale handlers only once and
        /// ControlInactivate unsubscribe them only if they were added, so repeated activation
        /// cannot stack scale subscriptions.
        /// </summary>
        private int m_eventCount;
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Per-trace draw settings, handed to the graph's CDraw on every DrawResults call.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Points, GraphDrawType.Points };
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.CrossSquare, SymbolDrawType.Square };
        private float[] m_LineWidth = new float[] { 1.0f, 1.5f };

        /// <summary>
        /// Subscribed through the view container's EventConnectionManager rather than in
        /// ControlActivate, so ControlInactivate leaves it connected.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// Constructor used to create a graph for Phase Vs Freq
        /// </summary>
        public PhasevsFreqControl(IMeasurement parent, DTMBEvmViewContainer display)
        {
            // Must run first, because it creates m_PhaseVsCarrierGraph, which every following line
            // configures.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // InitializeParameters and all scale methods read parameters from this dictionary, so
            // it has to be set before them.
            m_data = m_ParentMeas.DataDictionary;

            m_PhaseVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_PhaseVsCarrierGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_PhaseVsCarrierGraph.XAxisTitle.Width = 120;
            m_PhaseVsCarrierGraph.YMin = 0;
            m_PhaseVsCarrierGraph.YRange = 5;
            // Overrides the designer's 18 traces: only trace 0 carries data.
            m_PhaseVsCarrierGraph.NumOfTraces = 1;

            m_PhaseVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_PhaseVsCarrierGraph.Title = "Phase";
            // Gives every Y-side annotation label three decimal places.
            for (int i = 0; i < m_PhaseVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_PhaseVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F3";
            }

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // Relies on m_data and m_ParentDisplay, which are assigned just above.
            this.InitializeParameters();

            this.DefaultGraph = m_PhaseVsCarrierGraph;
        }

        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        public IqErrorVsSymbolGraph PhaseVsCarrierGraph
        {
            get
            {
                return m_PhaseVsCarrierGraph;
            }
        }



        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            m_PhaseVsCarrierGraph = new IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_PhaseVsCarrierGraph
            // 
            this.m_PhaseVsCarrierGraph.AllowDrop = true;
            this.m_PhaseVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsCarrierGraph.AnnotationOn = true;
            this.m_PhaseVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PhaseVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_PhaseVsCarrierGraph.AnnXTitle = "";
            this.m_PhaseVsCarrierGraph.AnnXVisible = false;
            this.m_PhaseVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PhaseVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_PhaseVsCarrierGraph.AnnYTitle = "";
            this.m_PhaseVsCarrierGraph.AnnYVisible = false;
            this.m_PhaseVsCarrierGraph.BackColor = System.Drawing.Color.Black;
            this.m_PhaseVsCarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NormalBorder;
            this.m_PhaseVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_PhaseVsCarrierGraph.DataCount = 18;
            this.m_PhaseVsCarrierGraph.DataXUnit = "";
            this.m_PhaseVsCarrierGraph.DataYUnit = "";
            this.m_PhaseVsCarrierGraph.DebugMask = 0;
            this.m_PhaseVsCarrierGraph.DebugName = "";
            this.m_PhaseVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PhaseVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_PhaseVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PhaseVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.FixedWiden;
            this.m_PhaseVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PhaseVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Points;
            this.m_PhaseVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Standard;
            this.m_PhaseVsCarrierGraph.DrawLineWidth = 0F;
            this.m_PhaseVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Point;
            this.m_PhaseVsCarrierGraph.DrawShapeSize = 180;
            this.m_PhaseVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_PhaseVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PhaseVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_PhaseVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_PhaseVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Cross;
            this.m_PhaseVsCarrierGraph.GraticuleOn = true;
            this.m_PhaseVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PhaseVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PhaseVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_PhaseVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NormalBorder;
            this.m_PhaseVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PhaseVsCarrierGraph.GridLineWidth = 1F;
            this.m_PhaseVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_PhaseVsCarrierGraph.GridVisible = true;
            this.m_PhaseVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LineDash;
            this.m_PhaseVsCarrierGraph.GridXMaxDecades = 10;
            this.m_PhaseVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_PhaseVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LineDash;
            this.m_PhaseVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_PhaseVsCarrierGraph.IsChanged = false;
            this.m_PhaseVsCarrierGraph.IsCustomerMarker = false;
            this.m_PhaseVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PhaseVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PhaseVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsCarrierGraph.MkrsCount = 0;
            this.m_PhaseVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_PhaseVsCarrierGraph.MkrsIsCustom = true;
            this.m_PhaseVsCarrierGraph.MkrVisible = false;
            this.m_PhaseVsCarrierGraph.Name = "m_PhaseVsCarrierGraph";
            this.m_PhaseVsCarrierGraph.NumHDisplayLines = 2;
            this.m_PhaseVsCarrierGraph.NumOfTraces = 18;
            this.m_PhaseVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LinearX;
            this.m_PhaseVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_PhaseVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_PhaseVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.XAxisCenter;
            this.m_PhaseVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearY;
            this.m_PhaseVsCarrierGraph.SclYMax = 0D;
            this.m_PhaseVsCarrierGraph.SclYMin = -120D;
            this.m_PhaseVsCarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YAxisTop;
            this.m_PhaseVsCarrierGraph.SelectedMarker = 1;
            this.m_PhaseVsCarrierGraph.SelectedTrace = 1;
            this.m_PhaseVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PhaseVsCarrierGraph.TabIndex = 2;
            this.m_PhaseVsCarrierGraph.Title = "";
            this.m_PhaseVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_PhaseVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_PhaseVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.PhaseDeg;
            this.m_PhaseVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // PhasevsFreqControl
            // 
            this.Controls.Add(m_PhaseVsCarrierGraph);
            this.Name = "PhasevsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PhaseVsCarrierGraph, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Overrides the dispose function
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
        /// Releases the trace data held by the Phase Vs Frequency graph
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the reference means the next DrawResults must fetch the list again. Until
            // then, auto Y scaling does nothing.
            m_PhaseTrace = null;

            // Clears the graph's own trace storage as well as the local reference.
            m_PhaseVsCarrierGraph.Traces.ReleaseResources();

        }

        /// <summary>
        /// Adds listeners to various parameters to which this graph is subscribed
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Calling the handler directly makes the graph show the current dirty-marker state at
            // once instead of waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Scale subscriptions are added only on the first activation; see m_eventCount.
            if (m_eventCount == 0)
            {
                m_eventCount++;

                // A change to the reference value, division or position triggers XScale_Changed
                // (manual scaling). Toggling auto triggers XAutoScale_Changed.
                IDoubleParameter x1Ref = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                IDoubleParameter x1Divs = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                IEnumParameter x1Pos = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                IBooleanParameter x1Auto = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                x1Ref.AfterValueChanged += m_XScale_ChangedHandler;
                x1Divs.AfterValueChanged += m_XScale_ChangedHandler;
                x1Pos.AfterValueChanged += m_XScale_ChangedHandler;
                x1Auto.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // The same four-parameter pattern for the Y axis, using the linear-phase parameter
                // names.
                IDoubleParameter y1Ref = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                IDoubleParameter y1Divs = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                IEnumParameter y1Pos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                IBooleanParameter y1Auto = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
                y1Ref.AfterValueChanged += m_YScale_ChangedHandler;
                y1Divs.AfterValueChanged += m_YScale_ChangedHandler;
                y1Pos.AfterValueChanged += m_YScale_ChangedHandler;
                y1Auto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Unlike the scale handlers, the dirty-marker handler is removed on every call, with
            // no counter check.
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            m_PhaseTrace = null;

            if (m_eventCount != 0)
            {
                m_eventCount--;

                IDoubleParameter x1Ref = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                IDoubleParameter x1Divs = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                IEnumParameter x1Pos = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                IBooleanParameter x1Auto = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                x1Ref.AfterValueChanged -= m_XScale_ChangedHandler;
                x1Divs.AfterValueChanged -= m_XScale_ChangedHandler;
                x1Pos.AfterValueChanged -= m_XScale_ChangedHandler;
                x1Auto.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter y1Ref = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                IDoubleParameter y1Divs = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                IEnumParameter y1Pos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                IBooleanParameter y1Auto = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
                y1Ref.AfterValueChanged -= m_YScale_ChangedHandler;
                y1Divs.AfterValueChanged -= m_YScale_ChangedHandler;
                y1Pos.AfterValueChanged -= m_YScale_ChangedHandler;
                y1Auto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Called to draw results in the Phase Vs Frequency graph
        /// </summary>
        public void DrawResults()
        {
            
            // If the key is absent, m_PhaseTrace keeps whatever it held before, which may be null.
            if (m_data.Contains("PhasevsCarrier"))
            {
                m_PhaseTrace = m_data.SafeGet<SAListParameter<float>>("PhasevsCarrier");
               
            }

            // Fixed at 3780 points. OnTraceUpdated copies data only when the list holds at least
            // this many values; otherwise trace 0 keeps its previous contents.
            m_traceLength = 3780;
            OnTraceUpdated();
            

            m_PhaseVsCarrierGraph.CData[0].SegCount = m_traceLength;

            #region Graph drawing
            m_PhaseVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);

            m_PhaseVsCarrierGraph.CDraw.ShapeSize = 30;
            m_PhaseVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_PhaseVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            // Turns on the graph's average calculation, drawn in the theme's normal annotation
            // colour at width 1.5.
            m_PhaseVsCarrierGraph.CScale.IsAvgCalc = true;
            m_PhaseVsCarrierGraph.CDraw.AvgColor = m_PhaseVsCarrierGraph.Themes.NormalAnnotColor;
            m_PhaseVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_PhaseVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_PhaseVsCarrierGraph.CData.XPointsPerSymbol = 1;
            #endregion
            // The valid point count is set only when a list was obtained, so a missing list leaves
            // the old count in place.
            if (m_PhaseTrace != null)
            {
                // phase Vs freq
                m_PhaseVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            // The data is loaded regardless of mode, but trace 0 is visible only while the Mode
            // parameter equals MODE_3780.
            if (m_data.SafeGet<IEnumParameter>("Mode").Value.Equals(DTMBModeParamStateFactory.enumMode.MODE_3780))
            {
                m_PhaseVsCarrierGraph.Traces[0].On = true;
            }
            else
            {
                m_PhaseVsCarrierGraph.Traces[0].On = false;
            }
            // ScaleY runs after the trace is loaded, because its auto branch computes limits from
            // m_PhaseTrace.
            ScaleX();
            ScaleY();
        }

        private void OnTraceUpdated()
        {
            // phase Vs freq
            if ((m_PhaseTrace != null) && (m_PhaseTrace.Value.Length >= m_traceLength))
            {

                   int traceX = 0;
                   // Copies exactly the first m_traceLength values, starting at X position 0, even
                   // if the list is longer.
                   m_PhaseVsCarrierGraph.Traces[0].Update(traceX, 1, m_PhaseTrace.Value, m_traceLength, m_traceLength);

            }
        }

        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter x1Auto = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
            // A manual edit, meaning a sender whose string form contains "subcarr" while auto is
            // on, switches auto-scaling off. The auto handler is detached around that write so it
            // does not also queue ScaleX.
            if (sender.ToString().Contains("subcarr") && x1Auto.Value)
            {
                x1Auto.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                x1Auto.Value = false;
                x1Auto.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            // The rescale is queued through SafeBeginInvoke rather than run inline on the
            // parameter's event.
            ControlsHelper.SafeBeginInvoke(this, delegate { AdjustXScale(); });
        }

        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { ScaleX(); });
        }

        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter y1Auto = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            // Same pattern as XScale_Changed, but the sender test here only looks for a space in
            // its string form.
            if (sender.ToString().Contains(" ") && y1Auto.Value)
            {
                y1Auto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                y1Auto.Value = false;
                y1Auto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, delegate { AdjustYScale(); });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { ScaleY(); });
        }

        /// <summary>
        /// In auto mode, X spans subcarriers 0 to 3779 and the division is 3779 / 10 = 377.9. The
        /// reference becomes 0 + 377.9 × position index, so index 5 gives 1889.5. In manual mode it
        /// simply applies the stored parameters.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter x1Auto = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

            if (x1Auto.Value)
            {
                const int SymbolCount = 3780;

                const int startX =  0;
                int stopX = SymbolCount+ startX-1;
                m_PhaseVsCarrierGraph.SetUpXRange(startX, stopX);
                m_PhaseVsCarrierGraph.XLeftText.Value = startX;
                m_PhaseVsCarrierGraph.XRightText.Value = stopX;

                #region scale calc
                IDoubleParameter x1Ref = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                IDoubleParameter x1Divs = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                IEnumParameter x1Pos = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                int mode = (int)x1Pos.Value;
                // Handlers are detached while the division and reference are written; otherwise
                // those writes would fire XScale_Changed and turn auto-scaling off.
                x1Ref.AfterValueChanged -= m_XScale_ChangedHandler;
                x1Divs.AfterValueChanged -= m_XScale_ChangedHandler;
                // The division must be written before the reference, because the reference is
                // computed from the new division value.
                x1Divs.Value = ((double)stopX - (double)startX) / 10.0;
                x1Ref.Value = startX + x1Divs.Value * mode;
                x1Ref.AfterValueChanged += m_XScale_ChangedHandler;
                x1Divs.AfterValueChanged += m_XScale_ChangedHandler;

                #endregion
                m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);

                m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);

            }
            else
            {
                // Manual mode: the graph follows the user's reference, division and position
                // parameters.
                AdjustXScale();
            }
        }

        private void ScaleY()
        {
            IBooleanParameter y1Auto = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            m_PhaseVsCarrierGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearY;
            if (y1Auto.Value)
            {
                IDoubleParameter y1Ref = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                IDoubleParameter y1Divs = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                IEnumParameter y1Pos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                // With no trace there is nothing to fit, so the method returns without touching
                // the scale or refreshing.
                if (m_PhaseTrace == null)
                {
                    return;
                }

                double max;
                double min;

                // Converts the current ref, division and position into a window. For ref 0, div 1
                // and position 5: max = 0 + 1×5 = 5 and min = 0 − 1×5 = −5. GraphScale.CalcYMaxMin
                // then adjusts max and min using the trace.
                int mode = (int)y1Pos.Value;
                max = y1Ref.Value + y1Divs.Value * mode;
                min = y1Ref.Value - y1Divs.Value * (10 - mode);
                #region Max/Min
                GraphScale.CalcYMaxMin(m_PhaseTrace, ref max, ref min, 3);
                #endregion
                #region setup y axis
                y1Ref.AfterValueChanged -= m_YScale_ChangedHandler;
                y1Divs.AfterValueChanged -= m_YScale_ChangedHandler;
                // Writes the fitted window back as parameters, the inverse of the step above. For
                // max 5, min −5 and position 5: div = 10/10 = 1 and ref = 5 − 1×5 = 0. Handlers
                // are detached so this does not count as a manual edit.
                y1Divs.Value = (max - min) / 10;
                y1Ref.Value = max - y1Divs.Value * mode;
                y1Ref.AfterValueChanged += m_YScale_ChangedHandler;
                y1Divs.AfterValueChanged += m_YScale_ChangedHandler;
                #endregion
                m_PhaseVsCarrierGraph.SetUpYRange(min, max);
                // The Y reference annotation is updated after the write-back so it shows the new
                // reference value.
                UpdateYrefAnnot();
                m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
                m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);
            }
            else
            {
                // Manual mode forces the top-referenced Y axis style before applying the stored
                // parameters.
                m_PhaseVsCarrierGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YAxisTop;
                this.AdjustYScale();
            }
        }

        private void AdjustXScale()
        {
            IDoubleParameter x1Ref = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
            IDoubleParameter x1Divs = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
            IEnumParameter x1Pos = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
            // The position enum's value is cast straight to XRefPosition, so the two enums must
            // share numbering.
            GraphScale.AdjustXScale(m_PhaseVsCarrierGraph, x1Ref.Value, x1Divs.Value, (XRefPosition)(x1Pos.Value));
            m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
            m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);
        }

       
        public delegate void AdjustScale();
        private void AdjustYScale()
        {
            
            IDoubleParameter y1Ref = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            IDoubleParameter y1Divs = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
            IEnumParameter y1Pos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                
            // Linear Y coordinates are set again here because this method is also reached directly
            // from YScale_Changed, not only through ScaleY.
            m_PhaseVsCarrierGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearY;
            // As with X, the position enum is cast directly to YRefPosition.
            GraphScale.AdjustYScale(m_PhaseVsCarrierGraph, y1Ref.Value, y1Divs.Value, (YRefPosition)(y1Pos.Value));

            UpdateYrefAnnot();
            m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
            m_PhaseVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);
            
        }

        /// <summary>
        /// Copies the Y reference parameter into the on-graph reference annotation, always labelled
        /// in phase degrees.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter y1Ref = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");

            m_PhaseVsCarrierGraph.YRef.UnitType = YUnitType.PhaseDeg;
            m_PhaseVsCarrierGraph.YRef.Value = y1Ref.Value;

        }

        /// <summary>
        /// Reads the current DirtyMarker value inside the queued delegate, so the display reflects
        /// the value at the time the delegate runs, not when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PhaseVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints only this graph, not its child controls.
                m_PhaseVsCarrierGraph.Invalidate(false);
            });
        }

      
        /// <summary>
        /// Queued the same way as the scale handlers, so the graticule follows the "Evm Graticule
        /// On" parameter.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_PhaseVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }
    }
}
