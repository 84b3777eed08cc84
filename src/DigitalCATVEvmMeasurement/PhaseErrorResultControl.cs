/*
 * Shows a measured phase error trace on one time-domain graph and keeps the graph's X and Y ranges
 * in step with scale parameters held in the parent measurement's data dictionary. The parent
 * constructor builds the graph, computes the first ranges from those parameters and looks up the
 * trace list. ControlActivate and ControlInactivate attach and detach the parameter listeners.
 * When results arrive, OnResultsUpdated copies the trace into a buffer, draws it, then runs ScaleY
 * and ScaleX, which either autoscale and write the derived division and reference back into the
 * parameters or rebuild the range from them. Listener work is queued on the control through
 * ControlsHelper.SafeBeginInvoke, and listeners are detached around the control's own parameter
 * writes so those writes do not loop back.
 */
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Agilent.Common.Graphics;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using System.Drawing;

using BaseColor = Xsa.Presentation.BaseColor.Color;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    ///     Presentation control for the phase error trace.
    /// </summary>
    [DesignerCategory(""), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class PhaseErrorResultControl : ResultControl
    {
        #region Private Variables

        private IContainer components;

        DigitalCATVEvmMeasurement m_ParentMeas;
        /// <summary>
        /// Source of every scale, auto-scale, marker and trace parameter used here; parameters are
        /// looked up by name on each use rather than cached.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Fetched once in the constructor; OnResultsUpdated reads its current value on every
        /// update.
        /// </summary>
        private SAListParameter<float> m_trace;
        private EvmTimeDomainGraph m_PhaseErrorGraph;

        /// <summary>
        /// Handlers are kept in fields so the same instances are attached in ControlActivate,
        /// detached in ControlInactivate, and briefly detached around the control's own parameter
        /// writes.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;
        /// <summary>
        /// Counts scale-listener attachments; the guards in ControlActivate and ControlInactivate
        /// keep it at 0 or 1, so the eight scale subscriptions are added at most once.
        /// </summary>
        private int m_eventCount;

        /// <summary>
        /// Latest copy of the trace, passed by ref to ListValueUtil.Copy and read by ScaleY; null
        /// before the first update and after ReleaseResources.
        /// </summary>
        SpannedArray<float> m_traceArray;

        #endregion

        #region Public Properties
        /// <summary>
        ///     The phase error graph.
        /// </summary>
        public EvmTimeDomainGraph PhaseErrorGraph
        {
            get { return m_PhaseErrorGraph; }
            set { m_PhaseErrorGraph = value; }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Empty constructor, needed by Framework.
        /// </summary>
        public PhaseErrorResultControl()
        {
        }

        /// <summary>
        /// Order matters: InitializeComponent creates the graph and m_data must be set before
        /// InitializeTimeDomainGraph, which reads both; the title passed there replaces the
        /// designer name and text of the graph.
        /// </summary>
        public PhaseErrorResultControl(DigitalCATVEvmMeasurement parent)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;
            // On preset, both auto-scale flags return to their default values.
            m_data.Presetted += new EventHandler(m_data_Presetted);
            this.Name = "Phase Error Result Control";

            m_XScale_ChangedHandler = new EventHandler(XScale_ValueChanged);
            m_YScale_ChangedHandler = new EventHandler(YScale_ValueChanged);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_ValueChanged);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_ValueChanged);
            m_dirtyMarkerHandler = new EventHandler(OnDirtyMarkerFlag_ValueChanged);

            this.InitializeTimeDomainGraph("Phase Error", YUnitType.deg);

            // Only the parameter is looked up here; its list value is read later on each
            // OnResultsUpdated.
            m_trace = m_data.SafeGet<SAListParameter<float>>("ResPhaseErrV");

            this.DefaultGraph = this.m_PhaseErrorGraph;
        }
        #endregion

        #region Component Designer generated code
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PhaseErrorGraph = new Agilent.SA.Graph.EvmTimeDomainGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_PhaseErrorGraph
            // 
            this.m_PhaseErrorGraph.AllowDrop = true;
            this.m_PhaseErrorGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseErrorGraph.AnnotationOn = true;
            this.m_PhaseErrorGraph.AnnXColor = ((BaseColor)(System.Drawing.Color.White));
            this.m_PhaseErrorGraph.AnnXNumberType = ((NumberType)((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.General)));
            this.m_PhaseErrorGraph.AnnXTitle = "";
            this.m_PhaseErrorGraph.AnnXVisible = false;
            this.m_PhaseErrorGraph.AnnXYIsForeColor = true;
            this.m_PhaseErrorGraph.AnnYColor = ((BaseColor)(System.Drawing.Color.White));
            this.m_PhaseErrorGraph.AnnYNumberType = ((NumberType)((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.General)));
            this.m_PhaseErrorGraph.AnnYTitle = "";
            this.m_PhaseErrorGraph.AnnYVisible = false;
            this.m_PhaseErrorGraph.BackColor = ((BaseColor)(System.Drawing.Color.Black));
            this.m_PhaseErrorGraph.BorderStyle = ((BorderType)((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None)));
            this.m_PhaseErrorGraph.DataAsStrings = new string[] {
        ""};
            this.m_PhaseErrorGraph.DataCount = ((uint)(6u));
            this.m_PhaseErrorGraph.DataXUnit = "";
            this.m_PhaseErrorGraph.DataYUnit = "";
            this.m_PhaseErrorGraph.DebugMask = 0;
            this.m_PhaseErrorGraph.DebugName = "";
            this.m_PhaseErrorGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PhaseErrorGraph.DrawAltColor = ((BaseColor)(System.Drawing.Color.Yellow));
            this.m_PhaseErrorGraph.DrawBarType = ((BarDrawType)((Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.None)));
            this.m_PhaseErrorGraph.DrawColor = ((BaseColor)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_PhaseErrorGraph.DrawGraphType = ((GraphDrawType)((Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.MinMax)));
            this.m_PhaseErrorGraph.DrawLimit = ((DrawLimitType)((Agilent.SA.Graph.DrawEngine.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None)));
            this.m_PhaseErrorGraph.DrawLineWidth = 0F;
            this.m_PhaseErrorGraph.DrawPointType = ((PointDrawType)((Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.None)));
            this.m_PhaseErrorGraph.DrawShapeSize = ((short)(180));
            this.m_PhaseErrorGraph.DrawShapeType = ((ShapeDrawType)((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.None)));
            this.m_PhaseErrorGraph.DrawSymColor = ((BaseColor)(System.Drawing.Color.Lime));
            this.m_PhaseErrorGraph.DrawSymPilotShape = ((StateType)((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.None)));
            this.m_PhaseErrorGraph.DrawSymPilotSize = 15F;
            this.m_PhaseErrorGraph.DrawSymStateShape = ((StateType)((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.None)));
            this.m_PhaseErrorGraph.DrawSymStateSize = 15F;
            this.m_PhaseErrorGraph.DrawSymType = ((SymbolDrawType)((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None)));
            this.m_PhaseErrorGraph.GraticuleOn = true;
            this.m_PhaseErrorGraph.GridBackColor = ((BaseColor)(System.Drawing.Color.Black));
            this.m_PhaseErrorGraph.GridBorderColor = ((BaseColor)(System.Drawing.Color.Gray));
            this.m_PhaseErrorGraph.GridBorderLineWidth = 2F;
            this.m_PhaseErrorGraph.GridBorderStyle = ((BorderType)((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None)));
            this.m_PhaseErrorGraph.GridColor = ((BaseColor)(System.Drawing.Color.Gray));
            this.m_PhaseErrorGraph.GridLineWidth = 1F;
            this.m_PhaseErrorGraph.GridText = new string[] {
        ""};
            this.m_PhaseErrorGraph.GridVisible = true;
            this.m_PhaseErrorGraph.GridXLineType = ((GridDrawType)((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid)));
            this.m_PhaseErrorGraph.GridXMaxDecades = 10D;
            this.m_PhaseErrorGraph.GridXTicks = ((short)(10));
            this.m_PhaseErrorGraph.GridYLineType = ((GridDrawType)((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid)));
            this.m_PhaseErrorGraph.GridYTicks = ((short)(10));
            this.m_PhaseErrorGraph.IsChanged = true;
            this.m_PhaseErrorGraph.IsCustomerMarker = false;
            this.m_PhaseErrorGraph.IsRefreshOnChanged = true;
            this.m_PhaseErrorGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PhaseErrorGraph.MkrColor = ((BaseColor)(System.Drawing.Color.Red));
            this.m_PhaseErrorGraph.MkrIsOnDataPoint = true;
            this.m_PhaseErrorGraph.MkrsCount = ((uint)(0u));
            this.m_PhaseErrorGraph.MkrShape = ((MkrShapeType)((Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Down_triangle)));
            this.m_PhaseErrorGraph.MkrsIsAnnotVisible = true;
            this.m_PhaseErrorGraph.MkrsIsCustom = true;
            this.m_PhaseErrorGraph.MkrVisible = false;
            this.m_PhaseErrorGraph.Name = "m_PhaseErrorGraph";
            this.m_PhaseErrorGraph.NumHDisplayLines = 2;
            this.m_PhaseErrorGraph.SclXCoordinate = ((XCoordType)((Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear)));
            this.m_PhaseErrorGraph.SclXDataMax = 10000000D;
            this.m_PhaseErrorGraph.SclXDataMin = 1000000D;
            this.m_PhaseErrorGraph.SclXStyle = ((XAxisType)((Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Linear)));
            this.m_PhaseErrorGraph.SclYCoordinate = ((YCoordType)((Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear)));
            this.m_PhaseErrorGraph.SclYMax = 0D;
            this.m_PhaseErrorGraph.SclYMin = -120D;
            this.m_PhaseErrorGraph.SclYStyle = ((YAxisType)((Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Linear)));
            this.m_PhaseErrorGraph.SelectedMarker = 1;
            this.m_PhaseErrorGraph.SelectedTrace = 1;
            this.m_PhaseErrorGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PhaseErrorGraph.StartStopTimeUnit = "symbol";
            this.m_PhaseErrorGraph.TabIndex = 3;
            this.m_PhaseErrorGraph.Text = "m_PhaseErrorGraph";
            this.m_PhaseErrorGraph.Title = "";
            this.m_PhaseErrorGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PhaseErrorGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // PhaseErrorResultControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PhaseErrorGraph);
            this.Name = "PhaseErrorResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PhaseErrorGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Can be called more than once: the dirty-marker listener is attached on every call, while
        /// the scale listeners are attached only when m_eventCount is 0.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Applies the current DirtyMarker value at once instead of waiting for its next
            // change.
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);

            if (m_eventCount == 0)
            {
                m_eventCount++;

                //X-Axis (horizontal grid division) scale parameter changed.
                IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivPhase");
                IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefPhase");
                IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
                IBooleanParameter xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

                // Reference, division and reference position all feed XScale_ValueChanged; only
                // the auto flag goes to XAutoScale_ValueChanged.
                xScaleRef.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleRefPos.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;

                //Y-Axis (vertical grid division) scale parameter changed.
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
                IDoubleParameter yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

                // Same split for Y: three parameters feed YScale_ValueChanged and the auto flag
                // feeds YAutoScale_ValueChanged.
                yScaleRef.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleRefPos.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

        }

        /// <summary>
        /// Mirrors ControlActivate; the scale listeners are removed only when an earlier activation
        /// added them.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            if (m_eventCount != 0)
            {
                m_eventCount--;

                //X-Axis (horizontal grid division) scale parameter changed.
                IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivPhase");
                IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefPhase");
                IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
                IBooleanParameter xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

                xScaleRef.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleRefPos.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                //Y-Axis (vertical grid division) scale parameter changed.
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
                IDoubleParameter yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

                yScaleRef.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleRefPos.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Name and scales the time domain graphs.
        /// </summary>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // Top-level name
            this.m_PhaseErrorGraph.Text = graphTitle;
            this.m_PhaseErrorGraph.Title = graphTitle;
            this.m_PhaseErrorGraph.Name = graphTitle;

            // Each axis range comes from a reference value, a per-division width and where the
            // reference sits on a ten-division grid; a position matching none of the cases leaves
            // that axis at 0..0.
            double valid_xMin = 0;
            double valid_xMax = 0;
            double valid_yMin = 0;
            double valid_yMax = 0;

            //XScale parameter
            IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivPhase");
            IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefPhase");
            IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            XRefPosition xScaleRefPosition = (XRefPosition)xScaleRefPos.Value;

            // X reference and division are integer parameters; here min holds the reference and
            // max the per-division width, not the range ends.
            double min = (int)xScaleRef.Value;
            double max = (int)xScaleDiv.Value;

            switch (xScaleRefPosition)
            {
                case XRefPosition.Left:
                    valid_xMin = min;
                    // Ten divisions: reference 0 with 100 per division gives 0..1000 at Left,
                    // -500..500 at Center and -1000..0 at Right.
                    valid_xMax = min + (max * 10);
                    break;

                case XRefPosition.Center:
                    valid_xMin = min - (max * 5);
                    valid_xMax = min + (max * 5);
                    break;

                case XRefPosition.Right:
                    valid_xMin = min - (max * 10);
                    valid_xMax = min;
                    break;
            }

            //YScale parameter
            IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            IDoubleParameter yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            YRefPosition yScaleRefPosition = (YRefPosition)yScaleRefPos.Value;

            // The same locals are reused for the Y reference and per-division value.
            min = (double)yScaleRef.Value;
            max = (double)yScaleDiv.Value;

            switch (yScaleRefPosition)
            {
                case YRefPosition.Center:
                    valid_yMin = min - (max * 5);
                    valid_yMax = min + (max * 5);
                    break;

                case YRefPosition.Top:
                    // Top puts the reference at the upper edge: reference 0 with 10 per division
                    // gives -100..0, while Bottom gives 0..100.
                    valid_yMin = min - (max * 10);
                    valid_yMax = min;
                    break;

                case YRefPosition.Bottom:
                    valid_yMin = min;
                    valid_yMax = min + (max * 10);
                    break;
            }

            // StartTime and StopTime are given the same bounds as the X range.
            this.m_PhaseErrorGraph.SetUpXRange(valid_xMin, valid_xMax);
            this.m_PhaseErrorGraph.SetUpYRange(valid_yMin, valid_yMax);
            this.m_PhaseErrorGraph.StartTime = valid_xMin;
            this.m_PhaseErrorGraph.StopTime = valid_xMax;

            // Trace
            this.m_PhaseErrorGraph.YRef.UnitType = yUnit;
            // The Y reference annotation takes the given unit and the current Y reference value.
            this.m_PhaseErrorGraph.YRef.Value = (double)yScaleRef.Value;
        }
        #endregion

        #region Private Methods

        private void m_data_Presetted(object sender, EventArgs e)
        {
            IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            // If the value changes while the control is active, the resulting AfterValueChanged
            // reaches the matching auto-scale handler, which queues a rescale.
            yScaleAuto.Value = yScaleAuto.DefaultValue;

            IBooleanParameter xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            xScaleAuto.Value = xScaleAuto.DefaultValue;
        }

        /// <summary>
        /// Draws first, then scales: ScaleY needs m_traceArray filled, and ScaleX resizes the X
        /// axis to the current symbol count; both end with a repaint.
        /// </summary>
        public virtual void OnResultsUpdated()
        {
            // The buffer goes in by ref, so m_traceArray holds whatever Copy leaves there.
            ListValueUtil.Copy(m_trace.Value, ref m_traceArray);
            DoUpdateTrace(m_traceArray);
            this.ScaleY();
            this.ScaleX();
        }

        /// <summary>
        /// A null trace is ignored, leaving the previous plot on screen.
        /// </summary>
        private void DoUpdateTrace(SpannedArray<float> trace)
        {
            if (trace!=null)
            {
                m_PhaseErrorGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);
                m_PhaseErrorGraph.Traces[0].On = true;
            }
        }

        /// <summary>
        /// Refresh the display of all Graphs.
        /// </summary>
        private void RefreshGraphs()
        {
            // Repaint and General refresh are both requested, in that order.
            m_PhaseErrorGraph.Refresh(RefreshType.Repaint);
            m_PhaseErrorGraph.Refresh(RefreshType.General);
        }


        /// <summary>
        /// AutoScale Y Axis.
        /// </summary>
        private void ScaleY()
        {
            // With auto on, fits the Y range to the trace and writes the derived division and
            // reference back into the parameters; with auto off it only sets a linear Y style, and
            // the manual range comes from YScale_ValueChanged.
            IBooleanParameter ysAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            if (ysAuto.Value == true)
            {
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
                IDoubleParameter yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");

                // No data yet: returns before touching the range, which also skips the repaint at
                // the end.
                if (this.m_traceArray==null)
                {
                    return;
                }

                // The position enum value is used as a count of divisions: the reference sits that
                // many divisions below the top of the ten-division grid.
                int refPercent = (int)yScaleRefPos.Value;
                // The current manual range is the starting point; reference 0, 10 per division and
                // a value of 5 give -50..50.
                double yMax = yScaleRef.Value + yScaleDiv.Value * refPercent;
                double yMin = yScaleRef.Value - yScaleDiv.Value * (10 - refPercent);

                // yMax and yMin are passed by ref, so the range GraphScale derives from the trace
                // replaces them.
                GraphScale.CalcYMaxMin(this.m_traceArray, ref yMax, ref yMin, 2);

                this.m_PhaseErrorGraph.SetUpYRange(yMin, yMax);

                // Detached so these two writes do not queue YScale_ValueChanged, which could
                // switch auto off and redraw the range from the parameters.
                yScaleRef.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                // Writes back so the manual values describe the fitted range: -30..50 with a
                // position value of 5 gives 8 per division and reference 50 - 40 = 10.
                yScaleDiv.Value = (yMax - yMin) / 10;
                yScaleRef.Value = yMax - yScaleDiv.Value * refPercent;
                yScaleRef.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                // Moves the reference annotation to the reference value just written.
                UpdateYrefAnnot();
            }
            else
            {
                this.m_PhaseErrorGraph.CScale.YStyle = YAxisType.Linear;
            }
            RefreshGraphs();
        }

        /// <summary>
        /// Manual Y range from the parameters. Because refPercent is 10 minus the position value,
        /// max is reference plus value times division and min is reference minus (10 - value) times
        /// division, the same layout ScaleY uses.
        /// </summary>
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            int refPercent = 10 - (int)yScaleRefPos.Value;
            double yMin = yScaleRef.Value - (refPercent * yScaleDiv.Value);
            double yMax = yScaleRef.Value + ((10 - refPercent) * yScaleDiv.Value);

            evmGraph.SetUpYRange(yMin, yMax);
            evmGraph.YRef.Value = (double)yScaleRef.Value;
        }

        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

            // When the sender's text contains a degree sign and auto is on, auto is switched off
            // with its listener detached, so YAutoScale_ValueChanged is not queued as well.
            if (sender.ToString().Contains("°") && yScaleAuto.Value)
            {
                yScaleAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yScaleAuto.Value = false;
                yScaleAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            IDoubleParameter yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");

            // The lambda captures the parameter objects, so their values are read when the queued
            // call runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustYRange(yScaleRefPos, yScaleRef, yScaleDiv, PhaseErrorGraph);

                RefreshGraphs();
            });
        }



        /// <summary>
        /// Queues ScaleY so turning auto on refits the Y axis and turning it off restores the
        /// linear style.
        /// </summary>
        private void YAutoScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleY();
            });
        }

        private void UpdateYrefAnnot()
        {
            IDoubleParameter yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_PhaseErrorGraph.YRef.Value = yScaleRef.Value;
        }

        public delegate void AdjustScale();

        /// <summary>
        /// AutoScale X Axis.
        /// </summary>
        private void ScaleX()
        {

            // With auto on, the X axis spans 0 to NumSymbols and the derived division and
            // reference are written back; otherwise the range is rebuilt from the X parameters.
            // Both paths repaint.
            IIntParameter numSymbols = m_data.SafeGet<IIntParameter>("NumSymbols");
            IBooleanParameter XSAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivPhase");
            IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefPhase");
            IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");

            if (XSAuto.Value == true)
            {
                int xMin = 0;
                int xMax = numSymbols.Value;
                int refPercent = (int)xScaleRefPos.Value;

                // Detached so writing division and reference does not queue XScale_ValueChanged,
                // which could switch auto off and rebuild the range.
                xScaleRef.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                // Truncates: 1234 symbols gives 123 per division, while the range set below stays
                // 0..1234.
                xScaleDiv.Value = (int)((xMax - xMin) / 10.0);
                // The reference lands the position value's count of divisions right of 0; with 123
                // per division and a value of 5 it is 615.
                xScaleRef.Value = xMin + (xScaleDiv.Value * refPercent);

                xScaleRef.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;

                this.m_PhaseErrorGraph.SetUpXRange(xMin, xMax);

                this.m_PhaseErrorGraph.StartTime = xMin;
                this.m_PhaseErrorGraph.StopTime = xMax;
            }
            else
            {
                AdjustXRange(xScaleRefPos, xScaleRef, xScaleDiv, this.PhaseErrorGraph);
            }

            RefreshGraphs();
        }

        /// <summary>
        /// The reference sits the position value's count of divisions from the left edge: reference
        /// 500, 100 per division and a value of 5 give 0..1000.
        /// </summary>
        private static void AdjustXRange(IEnumParameter xScaleRefPos, IIntParameter xScaleRef, IIntParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            int refPercent = (int)xScaleRefPos.Value;
            double xMin = xScaleRef.Value - (refPercent * xScaleDiv.Value);
            double xMax = xScaleRef.Value + ((10 - refPercent) * xScaleDiv.Value);

            evmGraph.SetUpXRange(xMin, xMax);

            evmGraph.StartTime = xMin;
            evmGraph.StopTime = xMax;
        }

        /// <summary>
        /// Works like YScale_ValueChanged: a sender whose text contains "symbols" switches X auto
        /// off with its listener detached, then the range rebuild and repaint are queued.
        /// </summary>
        private void XScale_ValueChanged(object sender, EventArgs e)
        {

            IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivPhase");
            IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefPhase");
            IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            IBooleanParameter XSAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

            if (sender.ToString().Contains("symbols") && XSAuto.Value)
            {
                XSAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XSAuto.Value = false;
                XSAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustXRange(xScaleRefPos, xScaleRef, xScaleDiv, PhaseErrorGraph);

                RefreshGraphs();
            });
        }

        /// <summary>
        /// Queues ScaleX so turning auto on resizes the X axis to the symbol count.
        /// </summary>
        private void XAutoScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleX();
            });
        }

        /// <summary>
        /// The flag is read inside the queued call, so when several changes queue up each applies
        /// the latest value; Invalidate(false) repaints the graph without invalidating its child
        /// controls.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PhaseErrorGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_PhaseErrorGraph.Invalidate(false);
            });
        }

        public virtual void PrepareResources()
        {
        }

        /// <summary>
        /// Dropping the buffer makes ScaleY skip autoscaling until the next OnResultsUpdated copies
        /// a trace again; the graph's traces are also asked to release their resources.
        /// </summary>
        public virtual void ReleaseResources()
        {
            m_traceArray = null;
            m_PhaseErrorGraph.Traces.ReleaseResources();
        }
        #endregion
    }
}
