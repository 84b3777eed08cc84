/*
 * Hosts a PvTRiseGraph and keeps it in step with a measurement's data dictionary and marker
 * handler. The constructor builds the graph, binds the markers to traces and subscribes handlers
 * to parameter change events. Each handler posts its work through SafeBeginInvoke, then rereads
 * the parameters by name and sets axis ranges, labels or trace visibility. UpdateResults copies
 * the trace arrays into the graph's screen traces, and UpdateMarkers copies marker state from the
 * marker handler. Activate runs every bound handler once, and m_isDisposed makes Dispose,
 * ReleaseResource and UpdateResults respect teardown.
 */
namespace Agilent.SA.Measurements.PvT1xev {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Utils;
    using System.Drawing;

    /// <summary>
    /// Result view for the rise section of a power-versus-time measurement, with its axes driven by
    /// the "_Rise" parameters.
    /// </summary>
    [DesignerCategory("")]
    public class PvTRiseGraphControl : ResultControl {
        private Container components = null;
        /// <summary>
        /// Set at the end of Dispose. After that, Dispose and ReleaseResource return at once and
        /// UpdateResults throws.
        /// </summary>
        bool m_isDisposed = false;

        /// <summary>
        /// Every lookup in this class goes through this dictionary by parameter name. Dispose sets
        /// it to null.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// Taken from the PvTMeasurement. It is the only source UpdateMarkers reads marker state
        /// from.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Created in InitializeComponent, which runs first in the constructor because every later
        /// setup step reads this field.
        /// </summary>
        private PvTRiseGraph m_PvTRiseGraph;

        /// <summary>
        /// theMeas must be usable both as an IDataContainer and as a PvTMeasurement, since the
        /// first cast and the MarkerDataHandler read depend on it. The order is fixed: the graph
        /// must exist before it is styled, before markers are bound to its traces, and before
        /// handlers are subscribed.
        /// </summary>
        public PvTRiseGraphControl(IMeasurement theMeas) {
            InitializeComponent();
            IDataContainer dataContainer = (IDataContainer)theMeas;
            m_data = dataContainer.DataDictionary;
            PvTMeasurement measurement = theMeas as PvTMeasurement;
            m_markerDataHandler = measurement.MarkerDataHandler;

            InitializeGraph();
            InitializeMarkers();
            BindEvents();
        }

        /// <summary>
        /// Colours the threshold trace blue, hides the Y centre annotation and makes this graph the
        /// base control's DefaultGraph.
        /// </summary>
        private void InitializeGraph(){
            // Set up display stuff
            m_PvTRiseGraph.Traces[(int)ScreenTraceType.Threshold].NormalColor = Color.FromArgb(0, 0, 255);
            m_PvTRiseGraph.YCenter.Visible = false;

            this.DefaultGraph = m_PvTRiseGraph;
        }

        /// <summary>
        /// Binds all 12 markers to traces and reference markers from two parallel parameter arrays,
        /// so both arrays need at least 12 entries. It also hides both marker readout lines.
        /// </summary>
        private void InitializeMarkers(){
            IEnumParameterArray param = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            IIntParameterArray refTo = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            for (int i = 0; i < 12; i++) {
                // The marker-type enum value is cast straight to a trace index, so each value must
                // match a position in Traces.
                m_PvTRiseGraph.Markers[i].TraceData = m_PvTRiseGraph.Traces[(int)param[i].Value];
                m_PvTRiseGraph.Markers[i].RefNumber = refTo[i].Value;
            }
            m_PvTRiseGraph.MarkerReadOut.FirstLineText.Visible = false;
            m_PvTRiseGraph.MarkerReadOut.SecondLineText.Visible = false;
        }

        /// <summary>
        /// Several parameters share one handler so that a change to any of them rebuilds the whole
        /// affected axis or visibility state. For example, changing only the Y scale still
        /// recomputes the range from the reference level and the position.
        /// </summary>
        private void BindEvents(){
            Keysight.SA.Data.IParameter param;

            param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            EventConnectionManager.Add(param, OnDirtyMarkerFlag_ValueChanged);

            // One delegate instance is reused for all three Y-axis parameters.
            EventHandler handlerYAxis = new EventHandler(this.OnYAxisValueChanged);
            param = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
            EventConnectionManager.Add(param, handlerYAxis);
            param = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            EventConnectionManager.Add(param, handlerYAxis);
            param = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
            EventConnectionManager.Add(param, handlerYAxis);

            EventHandler handlerXAxis = new EventHandler(this.OnXAxisValueChanged);
            param = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
            EventConnectionManager.Add(param, handlerXAxis);
            param = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
            EventConnectionManager.Add(param, handlerXAxis);
            param = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
            EventConnectionManager.Add(param, handlerXAxis);

            param = m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
            EventConnectionManager.Add(param, OnIfBwChanged);
            param = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            EventConnectionManager.Add(param, OnMaxHoldStateChanged);
            param = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            EventConnectionManager.Add(param, OnMinHoldStateChanged);
            // Both limit-mask flags feed one handler, because the mask traces show only when both
            // flags are true.
            param = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
            EventConnectionManager.Add(param, OnLimitMaskStateChanged);
            param = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");
            EventConnectionManager.Add(param, OnLimitMaskStateChanged);

            // Both threshold flags share one handler for the same reason as the limit mask.
            EventHandler handlerThreshold = new EventHandler(this.OnThresholdState_ValueChanged);
            param = m_data.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");
            EventConnectionManager.Add(param, handlerThreshold);
            param = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowBurstSearchThresholdLine");
            EventConnectionManager.Add(param, handlerThreshold);
        }

        /// <summary>
        /// Safe to call more than once because of the flag. The graph is disposed only on the
        /// disposing path, but its field and m_data are cleared on both paths. The flag is set only
        /// after base.Dispose returns.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (m_isDisposed) {
                return;
            }

            if (disposing) {
                if (components != null) {
                    this.components.Dispose();
                }
                this.m_PvTRiseGraph.Dispose();
            }

            this.m_PvTRiseGraph = null;
            m_data = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }

        /// <summary>
        /// Frees the traces' resources but keeps the control usable. After Dispose it does nothing,
        /// because the graph field is null by then.
        /// </summary>
        public void ReleaseResource() {
            if (m_isDisposed) {
                return;
            }

            this.m_PvTRiseGraph.Traces.ReleaseResources();
        }


        /// <summary>
        /// Creates the graph first, then applies the fixed size, fonts, colours, grid and marker
        /// settings and adds the graph as a child. The two SetChildIndex calls run graph first,
        /// then _border, so _border ends at index 0 (the front of the WinForms z-order) with the
        /// graph just behind it.
        /// </summary>
        private void InitializeComponent() {
            // Must create this first as other components have dependencies on it.
			this.m_PvTRiseGraph = new PvTRiseGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(672, 336);
            // 
            // PvTRiseGraphControl
            // 
            this.m_PvTRiseGraph.AllowDrop = true;
            this.m_PvTRiseGraph.AnnIsLinesTopAuto = true;
            this.m_PvTRiseGraph.AnnotationOn = true;
            this.m_PvTRiseGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PvTRiseGraph.AnnXNumberType = default(Agilent.SA.Graph.DrawEngine.NumberType);
            this.m_PvTRiseGraph.AnnXTitle = "";
            this.m_PvTRiseGraph.AnnXVisible = false;
            this.m_PvTRiseGraph.AnnXYIsForeColor = true;
            this.m_PvTRiseGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PvTRiseGraph.AnnYNumberType = default(Agilent.SA.Graph.DrawEngine.NumberType);
            this.m_PvTRiseGraph.AnnYTitle = "";
            this.m_PvTRiseGraph.AnnYVisible = false;
            this.m_PvTRiseGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PvTRiseGraph.BorderStyle = default(BorderType);
            this.m_PvTRiseGraph.DataAsStrings = new string[] { "" };
            this.m_PvTRiseGraph.DataCount = 6;
            this.m_PvTRiseGraph.DataXUnit = "";
            this.m_PvTRiseGraph.DataYUnit = "";
            this.m_PvTRiseGraph.DebugMask = 0;
            this.m_PvTRiseGraph.DebugName = "";
            this.m_PvTRiseGraph.DirtyMarkerFont = null;
            this.m_PvTRiseGraph.Dock = DockStyle.Fill;
            this.m_PvTRiseGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PvTRiseGraph.DrawBarType = default(BarDrawType);
            this.m_PvTRiseGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(255, 255, 0)));
            this.m_PvTRiseGraph.DrawGraphType = GraphDrawType.LINE;
            this.m_PvTRiseGraph.DrawLimit = default(DrawLimitType);
            this.m_PvTRiseGraph.DrawLineWidth = 0F;
            this.m_PvTRiseGraph.DrawPointType = default(PointDrawType);
            this.m_PvTRiseGraph.DrawShapeSize = 180;
            this.m_PvTRiseGraph.DrawShapeType = default(ShapeDrawType);
            this.m_PvTRiseGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_PvTRiseGraph.DrawSymPilotShape = default(StateType);
            this.m_PvTRiseGraph.DrawSymPilotSize = 15F;
            this.m_PvTRiseGraph.DrawSymStateShape = default(StateType);
            this.m_PvTRiseGraph.DrawSymStateSize = 15F;
            this.m_PvTRiseGraph.DrawSymType = default(SymbolDrawType);
            this.m_PvTRiseGraph.GraticuleOn = true;
            this.m_PvTRiseGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PvTRiseGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PvTRiseGraph.GridBorderLineWidth = 2F;
            this.m_PvTRiseGraph.GridBorderStyle = default(BorderType);
            this.m_PvTRiseGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PvTRiseGraph.GridLineWidth = 1F;
            this.m_PvTRiseGraph.GridText = new string[] { "" };
            this.m_PvTRiseGraph.GridVisible = true;
            this.m_PvTRiseGraph.GridXLineType = GridDrawType.SOLID;
            this.m_PvTRiseGraph.GridXMaxDecades = 10F;
            this.m_PvTRiseGraph.GridXTicks = 10;
            this.m_PvTRiseGraph.GridYLineType = GridDrawType.SOLID;
            this.m_PvTRiseGraph.GridYTicks = 10;
            this.m_PvTRiseGraph.IFBW = 0F;
            this.m_PvTRiseGraph.IsChanged = false;
            this.m_PvTRiseGraph.IsCustomerMarker = false;
            this.m_PvTRiseGraph.IsKeyTranslateEnable = false;
            this.m_PvTRiseGraph.IsRefreshOnChanged = true;
            this.m_PvTRiseGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PvTRiseGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PvTRiseGraph.MkrIsOnDataPoint = true;
            this.m_PvTRiseGraph.MkrsCount = 0;
            this.m_PvTRiseGraph.MkrShape = default(MkrShapeType);
            this.m_PvTRiseGraph.MkrsIsAnnotVisible = true;
            this.m_PvTRiseGraph.MkrsIsCustom = true;
            this.m_PvTRiseGraph.MkrsIsKeyEnable = true;
            this.m_PvTRiseGraph.MkrsIsMouseEnable = true;
            this.m_PvTRiseGraph.MkrsLineWidth = 0F;
            this.m_PvTRiseGraph.MkrVisible = false;
            this.m_PvTRiseGraph.Name = "m_PvTRiseGraph";
            this.m_PvTRiseGraph.NumHDisplayLines = 2;
            this.m_PvTRiseGraph.SclXCoordinate = default(XCoordType);
            this.m_PvTRiseGraph.SclXDataMax = 1E+07;
            this.m_PvTRiseGraph.SclXDataMin = 1000000;
            this.m_PvTRiseGraph.SclXStyle = default(XAxisType);
            this.m_PvTRiseGraph.SclYCoordinate = default(YCoordType);
            this.m_PvTRiseGraph.SclYMax = 0F;
            this.m_PvTRiseGraph.SclYMin = -120F;
            this.m_PvTRiseGraph.SclYStyle = default(YAxisType);
            this.m_PvTRiseGraph.SelectedMarker = 1;
            this.m_PvTRiseGraph.SelectedTrace = 1;
            this.m_PvTRiseGraph.Size = new System.Drawing.Size(672, 336);
            this.m_PvTRiseGraph.TabIndex = 1;
            this.m_PvTRiseGraph.Title = "";
            this.m_PvTRiseGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTRiseGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.Controls.Add(this.m_PvTRiseGraph);
			this.Name = "PvTRiseGraphControl";
            this.Size = new System.Drawing.Size(672, 336);
            this.Controls.SetChildIndex(this.m_PvTRiseGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Draws the data, max-hold, min-hold, limit and threshold traces, then refreshes once with
        /// UPDATE_DATA so the layout is not rebuilt. Each draw step can return early without
        /// affecting the others. A skipped trace keeps whatever data it last held.
        /// </summary>
        public void UpdateResults(){
            if (m_isDisposed) {
                throw new ObjectDisposedException("PvTRiseGraphControl");
            }

            DrawResultTrace();
            DrawMaxHoldTrace();
            DrawMinHoldTrace();
            DrawLimitLine();
            DrawThresholdLine();
            m_PvTRiseGraph.Refresh(RefreshType.UPDATE_DATA);
        }

        /// <summary>
        /// Needs both the sample interval and the first-burst-start parameter to be present. Only
        /// the presence of the start point is checked here.
        /// </summary>
        private void DrawResultTrace(){
            ITimeParameter param_trace_i;
            param_trace_i = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");

            if (param_trace_i == null) {
                return;
            }

            double timeOffset = 0f;
            IIntParameter firstBurstStart;
            firstBurstStart = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");

            if (firstBurstStart == null) {
                return;
            }

            // The time reference is negated to give the start offset. For example, a
            // PvT_TimeRefTime of 5 µs gives a timeOffset of -5 µs.
            timeOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;           //data start from first
            SAListParameter<float> rfEnvTraceParam = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // An empty or single-point envelope is ignored, so the previous data trace stays on
            // screen. The array length is passed as both count arguments.
            if(rfEnvTraceParam != null && rfEnvTraceParam.Value.Length > 1)
            {
                m_PvTRiseGraph.Traces[(int)ScreenTraceType.Data].Update(timeOffset, param_trace_i.Value, rfEnvTraceParam.Value, rfEnvTraceParam.Value.Length, rfEnvTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Same flow as DrawResultTrace, but it only runs while PVT_MaxHoldState exists and is
        /// true.
        /// </summary>
        private void DrawMaxHoldTrace() {
            IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");

            if (state == null) {
                return;
            }

            if (!state.Value) {
                return;
            }
            ITimeParameter param_trace_i;
            param_trace_i = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");

            if (param_trace_i == null) {
                return;
            }

            double timeOffset = 0f;
            IIntParameter firstBurstStart;
            firstBurstStart = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");

            if (firstBurstStart == null) {
                return;
            }

            timeOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;           //data start from first

            SAListParameter<float> maxHoldTraceParam = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            if (maxHoldTraceParam != null && maxHoldTraceParam.Value.Length > 1)
            {
                m_PvTRiseGraph.Traces[(int)ScreenTraceType.MaxHold].Update(timeOffset, param_trace_i.Value, maxHoldTraceParam.Value, maxHoldTraceParam.Value.Length, maxHoldTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Same flow as DrawResultTrace, but it only runs while PVT_MinHoldState exists and is
        /// true.
        /// </summary>
        private void DrawMinHoldTrace() {
            IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");

            if (state == null) {
                return;
            }

            if (!state.Value) {
                return;
            }

            ITimeParameter param_trace_i;
            param_trace_i = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");

            if (param_trace_i == null) {
                return;
            }

            double timeOffset = 0f;
            IIntParameter firstBurstStart;
            firstBurstStart = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");

            if (firstBurstStart == null) {
                return;
            }

            timeOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;           //data start from first

            SAListParameter<float> minHoldTraceParam = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            if (minHoldTraceParam != null && minHoldTraceParam.Value.Length > 1)
            {
                m_PvTRiseGraph.Traces[(int)ScreenTraceType.MinHold].Update(timeOffset, param_trace_i.Value, minHoldTraceParam.Value, minHoldTraceParam.Value.Length, minHoldTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Gated only on PVT_LimitMaskState; whether the mask is shown is decided by the trace On
        /// flags in OnLimitMaskStateChanged. The upper and lower masks are checked separately, so
        /// one can update while the other keeps its old data.
        /// </summary>
        private void DrawLimitLine() {
            IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");

            if (state == null) {
                return;
            }

            if (!state.Value) {
                return;
            }

            ITimeParameter param_trace_i;
            param_trace_i = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");

            if (param_trace_i == null) {
                return;
            }

            double timeOffset = 0f;
            IIntParameter firstBurstStart;
            firstBurstStart = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");

            if (firstBurstStart == null) {
                return;
            }

            timeOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;           //data start from first
            SAListParameter<float> traceUpper = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            if (traceUpper != null && traceUpper.Value.Length > 1)
            {
                m_PvTRiseGraph.Traces[(int)ScreenTraceType.MaxLimit].Update(timeOffset, param_trace_i.Value, traceUpper.Value, traceUpper.Value.Length, traceUpper.Value.Length);
            }
            SAListParameter<float> traceLower = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            if (traceLower != null && traceLower.Value.Length > 1)
            {
                m_PvTRiseGraph.Traces[(int)ScreenTraceType.MinLimit].Update(timeOffset, param_trace_i.Value, traceLower.Value, traceLower.Value.Length, traceLower.Value.Length);
            }
        }

        /// <summary>
        /// Unlike the other draw methods, this one does not need the first-burst-start parameter.
        /// It needs only the state flag, the sample interval and the threshold array.
        /// </summary>
        private void DrawThresholdLine() {
            IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");

            if (state == null) {
                return;
            }

            if (!state.Value) {
                return;
            }
            ITimeParameter param_trace_i;
            param_trace_i = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");

            if (param_trace_i == null) {
                return;
            }

            double timeOffset = 0f;
            timeOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;           //data start from first       
            
            SAListParameter<float> trace = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("PVT_ThresholdTrace");
            if (trace != null && trace.Value.Length > 1)
            {
                m_PvTRiseGraph.Traces[(int)ScreenTraceType.Threshold].Update(timeOffset, param_trace_i.Value, trace.Value, trace.Value.Length, trace.Value.Length);
            }
        }

        /// <summary>
        /// Mirrors the state of all 12 markers from the marker handler. A marker that is off gets
        /// mode NONE and keeps its old position. For an enabled marker, the type chooses the mode:
        /// FIX also maps to NONE, and REF sets RefNumber before switching to DELTA. A type with no
        /// matching case keeps its previous mode. Position and trace are set for every enabled
        /// marker whatever its type.
        /// </summary>
        public void UpdateMarkers(){
            for (int i = 0; i < 12; i++) {
                if (!this.m_markerDataHandler.GetMarkerState(i)) {
                    m_PvTRiseGraph.Markers[i].Mode = MarkerMode.NONE;
                } else {
                    switch (m_markerDataHandler.GetMarkerType(i)) {
                        case MarkerDepInfos.MarkerType.NORMAL:
                            m_PvTRiseGraph.Markers[i].Mode = MarkerMode.NORMAL;
                            break;
                        case MarkerDepInfos.MarkerType.REF:
                            m_PvTRiseGraph.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
                            m_PvTRiseGraph.Markers[i].Mode = MarkerMode.DELTA;
                            break;
                        case MarkerDepInfos.MarkerType.FIX:
                            m_PvTRiseGraph.Markers[i].Mode = MarkerMode.NONE;
                            break;
                    }
                    m_PvTRiseGraph.Markers[i].X = m_markerDataHandler.GetMarkerAbsXPosition(i);
                    m_PvTRiseGraph.Markers[i].Y = m_markerDataHandler.GetMarkerAbsYPosition(i);
                    // GetMarkerTrace returns an index into the graph's Traces.
                    m_PvTRiseGraph.Markers[i].TraceData = this.m_PvTRiseGraph.Traces[this.m_markerDataHandler.GetMarkerTrace(i)];
                }
            }
            // Invalidate only schedules a repaint; no layout or data refresh is requested here.
            m_PvTRiseGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            m_PvTRiseGraph.Invalidate();
        }

        /// <summary>
        /// Runs every handler bound in BindEvents with null arguments, so the graph takes on the
        /// current parameter values without waiting for a change event.
        /// </summary>
        protected override void Activate() {
            OnDirtyMarkerFlag_ValueChanged(this, null);
            OnYAxisValueChanged(this, null);
            OnXAxisValueChanged(this, null);
            OnIfBwChanged(this, null);
            OnMaxHoldStateChanged(this, null);
            OnMinHoldStateChanged(this, null);
            OnThresholdState_ValueChanged(this, null);
            OnLimitMaskStateChanged(this, null);
        }

        /// <summary>
        /// The parameter is read inside the posted delegate, so the value used is the one current
        /// when the delegate runs, not when the event fired.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                if (param != null) {
                    m_PvTRiseGraph.DirtyMarker.Visible = param.Value;
                    m_PvTRiseGraph.Invalidate(false);
                }
            }));
        }

        /// <summary>
        /// Builds a Y range of ten divisions around the reference level. For example, with a
        /// reference of -10 and 10 per division: TOP gives -110 to -10, CENTER gives -60 to 40, and
        /// BOTTOM gives -10 to 90. A missing parameter or an unknown position leaves the range as
        /// it was.
        /// </summary>
        private void OnYAxisValueChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IAmplitudeParameter paraRef = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
                if (paraRef == null) {
                    return;
                }

                IRelativeAmplitudeParameter paraScale = m_data.SafeGet<IRelativeAmplitudeParameter>(
                    "PVT_YScalePerDiv_Rise");
                if (paraScale == null) {
                    return;
                }

                IEnumParameter paraPos = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
                if (paraPos == null) {
                    return;
                }

                double min, max;
                switch ((YRefPosition)paraPos.Value) {
                    case YRefPosition.TOP:
                        max = paraRef.Value;
                        min = paraRef.Value - paraScale.Value * 10f;
                        break;
                    case YRefPosition.CENTER:
                        max = paraRef.Value + paraScale.Value * 5f;
                        min = paraRef.Value - paraScale.Value * 5f;
                        break;
                    case YRefPosition.BOTTOM:
                        max = paraRef.Value + paraScale.Value * 10f;
                        min = paraRef.Value;
                        break;
                    default:
                        return;
                }
                m_PvTRiseGraph.SetUpYRange(min, max);
                // The reference value is set after the range, then the layout is rebuilt together
                // with the data.
                m_PvTRiseGraph.YRef.Value = paraRef.Value;
                m_PvTRiseGraph.Refresh(RefreshType.UPDATE_LAYOUT_AND_DATA);
            }));
        }

        /// <summary>
        /// Builds an X range of ten divisions around the reference time. For example, with a
        /// reference of 2 µs and 1 µs per division: LEFT gives 2 µs to 12 µs, CENTER gives -3 µs to
        /// 7 µs, and RIGHT gives -8 µs to 2 µs. The edge labels are then rescaled into readable
        /// units.
        /// </summary>
        private void OnXAxisValueChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                ITimeParameter paraRef = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                if (paraRef == null) {
                    return;
                }

                ITimeParameter paraScale = m_data.SafeGet<ITimeParameter>(
                    "PVT_XScalePerDiv_Rise");
                if (paraScale == null) {
                    return;
                }

                IEnumParameter paraPos = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
                if (paraPos == null) {
                    return;
                }

                double min, max;
                switch ((XRefPosition)paraPos.Value) {
                    case XRefPosition.LEFT:
                        min = paraRef.Value;
                        max = paraRef.Value + paraScale.Value * 10f;
                        break;
                    case XRefPosition.CENTER:
                        min = paraRef.Value - paraScale.Value * 5f;
                        max = paraRef.Value + paraScale.Value * 5f;
                        break;
                    case XRefPosition.RIGHT:
                        min = paraRef.Value - paraScale.Value * 10f;
                        max = paraRef.Value;
                        break;
                    default:
                        return;
                }

                m_PvTRiseGraph.SetUpXRange(min, max);
                //renew the XLeftText Unit and Display Value
                m_PvTRiseGraph.XLeftText.Unit = ConvertTimeUnit(min);
                m_PvTRiseGraph.XLeftText.Value = ConvertTimeValue(min);
                m_PvTRiseGraph.XLeftText.DisplayValue = ConvertTimeValue(min);
                //renew the XRightText Unit and Display Value
                m_PvTRiseGraph.XRightText.Unit = ConvertTimeUnit(max);
                m_PvTRiseGraph.XRightText.Value = ConvertTimeValue(max);
                m_PvTRiseGraph.XRightText.DisplayValue = ConvertTimeValue(max);
                m_PvTRiseGraph.Refresh(RefreshType.UPDATE_LAYOUT_AND_DATA);
            }));
        }

        /// <summary>
        /// Copies the IF bandwidth into the graph. A missing parameter leaves the previous value in
        /// place.
        /// </summary>
        private void OnIfBwChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IFrequencyParameter para = m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
                if (para != null) {
                    m_PvTRiseGraph.IFBW = para.Value;
                }
            }));
        }

        /// <summary>
        /// The max-hold trace's On flag simply follows the boolean. The data itself is drawn by
        /// DrawMaxHoldTrace.
        /// </summary>
        private void OnMaxHoldStateChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IBooleanParameter para = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (para != null) {
                    if (para.Value) {
                        m_PvTRiseGraph.Traces[(int)ScreenTraceType.MaxHold].On = true;
                    } else {
                        m_PvTRiseGraph.Traces[(int)ScreenTraceType.MaxHold].On = false;
                    }
                }
            }));
        }

        /// <summary>
        /// The min-hold trace's On flag follows the boolean in the same way as max hold.
        /// </summary>
        private void OnMinHoldStateChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IBooleanParameter para = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (para != null) {
                    if (para.Value) {
                        m_PvTRiseGraph.Traces[(int)ScreenTraceType.MinHold].On = true;
                    } else {
                        m_PvTRiseGraph.Traces[(int)ScreenTraceType.MinHold].On = false;
                    }
                }
            }));
        }

        /// <summary>
        /// The upper and lower mask traces are always switched together, and they show only when
        /// both flags are true. Both parameters must be present, because their values are read
        /// without a null check.
        /// </summary>
        private void OnLimitMaskStateChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                IBooleanParameter allowToShow = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");

                if (state.Value && allowToShow.Value) {
                    m_PvTRiseGraph.Traces[(int)ScreenTraceType.MaxLimit].On = true;
                    m_PvTRiseGraph.Traces[(int)ScreenTraceType.MinLimit].On = true;
                } else {
                    m_PvTRiseGraph.Traces[(int)ScreenTraceType.MaxLimit].On = false;
                    m_PvTRiseGraph.Traces[(int)ScreenTraceType.MinLimit].On = false;
                }
            }));
        }

        /// <summary>
        /// The threshold trace shows only when both the state flag and the permission flag are
        /// true. Both parameters must be present, because they are read without a null check.
        /// </summary>
        private void OnThresholdState_ValueChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(new MethodInvoker(delegate() {
                IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");
                IBooleanParameter allowToShow = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowBurstSearchThresholdLine");

                if (state.Value && allowToShow.Value) {
                    m_PvTRiseGraph.Traces[(int)ScreenTraceType.Threshold].On = true;
                } else {
                    m_PvTRiseGraph.Traces[(int)ScreenTraceType.Threshold].On = false;
                }
            }));
        }

        /// <summary>
        /// Chooses a unit by magnitude, ignoring the sign. Zero and values of 1 or more give "s".
        /// For example, 0.5 gives "ms", 2.5e-6 gives "us" and 3e-9 gives "ns".
        /// </summary>
        private string ConvertTimeUnit(double val) {
            val = Math.Abs(val);
            if (val == 0.0 || val >= 1.0) {
                return "s";
            } else if (val >= 1e-3) {
                return "ms";
            } else if (val >= 1e-6) {
                return "us";
            } else {
                return "ns";
            }
        }

        /// <summary>
        /// Uses the same thresholds as ConvertTimeUnit but keeps the sign. For example, -2.5e-6
        /// becomes -2.5 and 0.004 becomes 4. The two methods must change together, or labels will
        /// pair a value with the wrong unit.
        /// </summary>
        private double ConvertTimeValue(double val) {
            double avg = Math.Abs(val);
            if (avg == 0.0 || avg >= 1.0) {
                // Zero and whole-second magnitudes are returned unchanged.
                return val/1.0;
            } else if (avg >= 1e-3) {
                return val / 1e-3;
            } else if (avg >= 1e-6) {
                return val / 1e-6;
            } else {
                return val / 1e-9;
            }
        }
	}
}
