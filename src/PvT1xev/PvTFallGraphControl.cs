/*
 * Shows the falling-edge power-versus-time graph for a measurement, reading every value from the
 * measurement's data dictionary by string key. The constructor builds the graph, binds its 12
 * markers to traces and subscribes handlers to parameter changes. Each handler passes its work to
 * ControlsHelper.SafeBeginInvoke and sets axis ranges, trace visibility, IFBW or the dirty-marker
 * flag. UpdateResults copies trace arrays into six fixed trace slots (0 envelope, 1 max hold, 2
 * min hold, 3 and 4 upper and lower limit mask, 5 threshold) and then refreshes once.
 * UpdateMarkers copies marker state from the measurement's marker handler, and Activate replays
 * every handler so the graph matches the current parameters.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// Result view whose drawing all goes through the single m_PvTFallGraph child created in
    /// InitializeComponent.
    /// </summary>
    [DesignerCategory("")]
    public class PvTFallGraphControl : ResultControl
    {
        /// <summary>
        /// Set at the very end of Dispose. Dispose and ReleaseResource check it to return early,
        /// and UpdateResults checks it to throw.
        /// </summary>
        private bool m_isDisposed;
        /// <summary>
        /// The measurement's data dictionary. Values are looked up again by key on every use rather
        /// than cached, so each read sees the latest value. Dispose sets it to null.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Marker handler taken from the measurement. UpdateMarkers reads each marker's state,
        /// type, reference, position and trace from it.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// theMeas must be a PvTMeasurement: otherwise the as cast gives null and reading
        /// MarkerDataHandler throws.
        /// </summary>
        public PvTFallGraphControl(IMeasurement theMeas)
        {
            // Must run first, because it creates m_PvTFallGraph, which every later initialisation
            // step uses.
            InitializeComponent();

            // Get the environment
            IDataContainer dataContainer = theMeas;
            m_data = dataContainer.DataDictionary;
            PvTMeasurement meas = theMeas as PvTMeasurement;
            m_markerDataHandler = meas.MarkerDataHandler;

            // Graph and markers are set up before the events are bound, so a handler that fires at
            // once finds a configured graph.
            InitializeGraph();
            InitializeMarkers();
            BindEvents();
        }

        private void InitializeGraph()
        {
            // Trace 5 carries the burst-search threshold line (see DrawThresholdLine), drawn here
            // in pure blue.
            m_PvTFallGraph.Traces[5].NormalColor = System.Drawing.Color.FromArgb(0, 0, 255);
            m_PvTFallGraph.YCenter.Visible = false;
            // Registers the graph with the ResultControl base as its default graph.
            DefaultGraph = m_PvTFallGraph;
        }

        private void InitializeMarkers()
        {
            // The marker type values are cast directly to trace indices below, so each value must
            // be a valid index into Traces.
            IEnumParameterArray markerTypeEnumParamArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            IIntParameterArray referenceToParamArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");

            // Both parameter arrays need at least 12 entries; UpdateMarkers walks the same 12
            // markers.
            for (int i = 0; i < 12; i++)
            {
                m_PvTFallGraph.Markers[i].TraceData = m_PvTFallGraph.Traces[(int)markerTypeEnumParamArray[i].Value];
                m_PvTFallGraph.Markers[i].RefNumber = referenceToParamArray[i].Value;
            }

            // The second readout line takes a string built outside the graph; UpdateMarkers writes
            // the formatted Y value plus unit into it.
            m_PvTFallGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
        }

        private void BindEvents()
        {
            // Every subscription goes through EventConnectionManager, which the ResultControl base
            // provides.
            IBooleanParameter dirtyMarkerFlagParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            EventConnectionManager.Add(dirtyMarkerFlagParam, OnDirtyMarkerFlag_ValueChanged);

            // One handler is shared by reference level, scale and position, because any of them
            // changes the whole Y range, which is rebuilt from all three.
            EventHandler yAxisValueChangedEvent = new EventHandler(OnYAxisValueChanged);
            IAmplitudeParameter yRefLevelParam = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
            EventConnectionManager.Add(yRefLevelParam, yAxisValueChangedEvent);
            IRelativeAmplitudeParameter yScalePerDivParam = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
            EventConnectionManager.Add(yScalePerDivParam, yAxisValueChangedEvent);
            IEnumParameter yRefPositionParam = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Fall");
            EventConnectionManager.Add(yRefPositionParam, yAxisValueChangedEvent);

            // Same pattern for the X axis: any one of the three parameters rebuilds the full X
            // range.
            EventHandler xAxisValueChangedEvent = new EventHandler(OnXAxisValueChanged);
            ITimeParameter xRefLevelParam = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
            EventConnectionManager.Add(xRefLevelParam, xAxisValueChangedEvent);
            ITimeParameter xScalePerDivParam = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
            EventConnectionManager.Add(xScalePerDivParam, xAxisValueChangedEvent);
            IEnumParameter xRefPositionParam = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
            EventConnectionManager.Add(xRefPositionParam, xAxisValueChangedEvent);

            IFrequencyParameter ifbwParam = m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
            EventConnectionManager.Add(ifbwParam, OnIfBwChanged);

            IBooleanParameter maxHoldStateParam = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            EventConnectionManager.Add(maxHoldStateParam, OnMaxHoldStateChanged);

            IBooleanParameter minHoldStateParam = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            EventConnectionManager.Add(minHoldStateParam, OnMinHoldStateChanged);

            // The state and the allow flag share one handler, because the limit traces are shown
            // only when both are true.
            IBooleanParameter limitMaskStateParam = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
            EventConnectionManager.Add(limitMaskStateParam, OnLimitMaskStateChanged);
            IBooleanParameter allowToShowLimitMaskParam = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");
            EventConnectionManager.Add(allowToShowLimitMaskParam, OnLimitMaskStateChanged);

            // Like the limit mask, the threshold line needs both its state and its allow flag, so
            // both feed one handler.
            EventHandler thresholdStateChanged = new EventHandler(OnThresholdState_ValueChanged);
            IBooleanParameter thresholdLineStateParam = m_data.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");
            EventConnectionManager.Add(thresholdLineStateParam, thresholdStateChanged);
            IBooleanParameter allowToShowThresholdLineParam = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowBurstSearchThresholdLine");
            EventConnectionManager.Add(allowToShowThresholdLineParam, thresholdStateChanged);
        }

        /// <summary>
        /// Can be called more than once: after the first call it returns at once. Managed children
        /// are disposed only when disposing is true, but the references are cleared in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                m_PvTFallGraph.Dispose();
            }

            // After this, any handler still queued would find null fields, so the guard flag above
            // is what later public calls depend on.
            m_PvTFallGraph = null;
            m_data = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }

        #region Methods

        /// <summary>
        /// Does nothing after Dispose, when m_PvTFallGraph has already been set to null.
        /// </summary>
        public void ReleaseResource()
        {
            if (m_isDisposed)
                return;

            m_PvTFallGraph.Traces.ReleaseResources();
        }

        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Stays null unless the designer adds components, which is why Dispose checks it for null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private PvTFallGraph m_PvTFallGraph = null;

        /// <summary>
        /// Designer layout: the graph fills the control, starts with a Y scale of -120 to 0, and
        /// has its own X and Y axis styles off. The axis handlers later replace these ranges from
        /// parameters.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PvTFallGraph = new PvTFallGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(536, 336);
            // 
            // m_PvTFallGraph
            // 
            this.m_PvTFallGraph.AllowDrop = true;
            this.m_PvTFallGraph.AnnIsLinesTopAuto = true;
            this.m_PvTFallGraph.AnnotationOn = true;
            this.m_PvTFallGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PvTFallGraph.AnnXNumberType = global::Agilent.SA.Graph.DrawEngine.NumberType.Sci;
            this.m_PvTFallGraph.AnnXTitle = "";
            this.m_PvTFallGraph.AnnXVisible = false;
            this.m_PvTFallGraph.AnnXYIsForeColor = true;
            this.m_PvTFallGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PvTFallGraph.AnnYNumberType = global::Agilent.SA.Graph.DrawEngine.NumberType.Sci;
            this.m_PvTFallGraph.AnnYTitle = "";
            this.m_PvTFallGraph.AnnYVisible = false;
            this.m_PvTFallGraph.BackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraph.BorderStyle = global::Agilent.SA.Graph.DrawEngine.BorderType.none;
            this.m_PvTFallGraph.DataAsStrings = new string[] {
        ""};
            this.m_PvTFallGraph.DataCount = 6;
            this.m_PvTFallGraph.DataXUnit = "";
            this.m_PvTFallGraph.DataYUnit = "";
            this.m_PvTFallGraph.DebugMask = 0;
            this.m_PvTFallGraph.DebugName = "";
            this.m_PvTFallGraph.DirtyMarkerFont = null;
            this.m_PvTFallGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTFallGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PvTFallGraph.DrawBarType = global::Agilent.SA.Graph.DrawEngine.BarDrawType.Blob;
            this.m_PvTFallGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PvTFallGraph.DrawGraphType = global::Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            this.m_PvTFallGraph.DrawLimit = global::Agilent.SA.Graph.DrawEngine.DrawLimitType.off;
            this.m_PvTFallGraph.DrawLineWidth = 0F;
            this.m_PvTFallGraph.DrawPointType = global::Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_PvTFallGraph.DrawShapeSize = 180;
            this.m_PvTFallGraph.DrawShapeType = global::Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShpFilledCircle;
            this.m_PvTFallGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PvTFallGraph.DrawSymPilotShape = global::Agilent.SA.Graph.DrawEngine.StateType.ShpFilledCircle;
            this.m_PvTFallGraph.DrawSymPilotSize = 15F;
            this.m_PvTFallGraph.DrawSymStateShape = global::Agilent.SA.Graph.DrawEngine.StateType.ShpFilledCircle;
            this.m_PvTFallGraph.DrawSymStateSize = 15F;
            this.m_PvTFallGraph.DrawSymType = global::Agilent.SA.Graph.DrawEngine.SymbolDrawType.Center;
            this.m_PvTFallGraph.GraticuleOn = true;
            this.m_PvTFallGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraph.GridBorderLineWidth = 2F;
            this.m_PvTFallGraph.GridBorderStyle = global::Agilent.SA.Graph.DrawEngine.BorderType.none;
            this.m_PvTFallGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraph.GridLineWidth = 1F;
            this.m_PvTFallGraph.GridText = new string[] {
        ""};
            this.m_PvTFallGraph.GridVisible = true;
            this.m_PvTFallGraph.GridXLineType = global::Agilent.SA.Graph.DrawEngine.GridDrawType.solid;
            this.m_PvTFallGraph.GridXMaxDecades = 10D;
            this.m_PvTFallGraph.GridXTicks = ((short)(10));
            this.m_PvTFallGraph.GridYLineType = global::Agilent.SA.Graph.DrawEngine.GridDrawType.solid;
            this.m_PvTFallGraph.GridYTicks = ((short)(10));
            this.m_PvTFallGraph.IFBW = 0;
            this.m_PvTFallGraph.IsChanged = false;
            this.m_PvTFallGraph.IsCustomerMarker = false;
            this.m_PvTFallGraph.IsKeyTranslateEnable = false;
            this.m_PvTFallGraph.IsRefreshOnChanged = true;
            this.m_PvTFallGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PvTFallGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PvTFallGraph.MkrIsOnDataPoint = true;
            this.m_PvTFallGraph.MkrsCount = 0;
            this.m_PvTFallGraph.MkrShape = global::Agilent.SA.Graph.DrawEngine.MkrShapeType.Dot;
            this.m_PvTFallGraph.MkrsIsAnnotVisible = true;
            this.m_PvTFallGraph.MkrsIsCustom = true;
            this.m_PvTFallGraph.MkrsIsKeyEnable = true;
            this.m_PvTFallGraph.MkrsIsMouseEnable = true;
            this.m_PvTFallGraph.MkrsLineWidth = 0F;
            this.m_PvTFallGraph.MkrVisible = false;
            this.m_PvTFallGraph.Name = "m_PvTFallGraph";
            this.m_PvTFallGraph.NumHDisplayLines = 2;
            this.m_PvTFallGraph.SclXCoordinate = global::Agilent.SA.Graph.DrawEngine.XCoordType.BLeft;
            this.m_PvTFallGraph.SclXDataMax = 10000000D;
            this.m_PvTFallGraph.SclXDataMin = 1000000D;
            this.m_PvTFallGraph.SclXStyle = global::Agilent.SA.Graph.DrawEngine.XAxisType.off;
            this.m_PvTFallGraph.SclYCoordinate = global::Agilent.SA.Graph.DrawEngine.YCoordType.BLeft;
            this.m_PvTFallGraph.SclYMax = 0D;
            this.m_PvTFallGraph.SclYMin = -120D;
            this.m_PvTFallGraph.SclYStyle = global::Agilent.SA.Graph.DrawEngine.YAxisType.off;
            this.m_PvTFallGraph.SelectedMarker = 1;
            this.m_PvTFallGraph.SelectedTrace = 1;
            this.m_PvTFallGraph.Size = new System.Drawing.Size(536, 336);
            this.m_PvTFallGraph.TabIndex = 1;
            this.m_PvTFallGraph.Title = "";
            this.m_PvTFallGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTFallGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            // 
            // PvTFallGraphControl
            // 
            this.Controls.Add(this.m_PvTFallGraph);
            this.Name = "PvTFallGraphControl";
            this.Size = new System.Drawing.Size(536, 336);
            this.Controls.SetChildIndex(this.m_PvTFallGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region Methods

        /// <summary>
        /// Public entry for new data; it throws ObjectDisposedException after Dispose.
        /// </summary>
        public void UpdateResults()
        {
            if (m_isDisposed)
                throw new System.ObjectDisposedException("PvTFallGraphControl");

            // Each Draw method only loads trace data; the single full refresh below then redraws
            // everything once.
            DrawResultTrace();
            DrawMaxHoldTrace();
            DrawMinHoldTrace();
            DrawLimitLine();
            DrawThresholdLine();

            m_PvTFallGraph.Refresh(global::Agilent.SA.Graph.DrawEngine.RefreshType.AllCachesandPlots);
        }

        /// <summary>
        /// Loads the RF envelope into trace 0. The x offset is minus the time reference, so with
        /// PvT_TimeRefTime = 100e-6 s the offset passed is -100e-6 s, and the sample interval is
        /// passed next to it.
        /// </summary>
        private void DrawResultTrace()
        {
            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            IIntParameter firstBurstStartPointParam = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
            double xOffset = 0.0;
            xOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;

            SAListParameter<float> rfEnvelopeParam = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // Arrays with 0 or 1 points are skipped, so the trace keeps whatever data it held
            // before.
            if (rfEnvelopeParam.Value.Length > 1)
            {
                m_PvTFallGraph.Traces[0].Update(xOffset, sampleIntervalParam.Value, rfEnvelopeParam.Value, rfEnvelopeParam.Value.Length, rfEnvelopeParam.Value.Length);
            }
        }

        /// <summary>
        /// Fills trace 1, using the same x offset and interval as the envelope. When max hold is
        /// off it returns early, and the trace's visibility is handled by OnMaxHoldStateChanged.
        /// </summary>
        private void DrawMaxHoldTrace()
        {
            IBooleanParameter maxHoldStateParam = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            if (!maxHoldStateParam.Value)
                return;

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            IIntParameter firstBurstStartPointParam = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
            double xOffset = 0.0;
            xOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;

            // Update MaxHold trace
            SAListParameter<float> maxHoldTraceParam = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            if (maxHoldTraceParam.Value.Length > 1)
            {
                m_PvTFallGraph.Traces[1].Update(xOffset, sampleIntervalParam.Value, maxHoldTraceParam.Value, maxHoldTraceParam.Value.Length, maxHoldTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Same as DrawMaxHoldTrace but for min hold, using trace 2.
        /// </summary>
        private void DrawMinHoldTrace()
        {
            IBooleanParameter minHoldStateParam = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            if (!minHoldStateParam.Value)
                return;

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            IIntParameter firstBurstStartPointParam = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
            double xOffset = 0.0;
            xOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;

            // Update MinHold trace
            SAListParameter<float> minHoldTraceParam = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            if (minHoldTraceParam.Value.Length > 1)
            {
                m_PvTFallGraph.Traces[2].Update(xOffset, sampleIntervalParam.Value, minHoldTraceParam.Value, minHoldTraceParam.Value.Length, minHoldTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Checks only PVT_LimitMaskState. Whether traces 3 and 4 are visible also depends on the
        /// allow flag, which OnLimitMaskStateChanged applies.
        /// </summary>
        private void DrawLimitLine()
        {
            IBooleanParameter limitMaskStateParam = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
            if (!limitMaskStateParam.Value)
                return;

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            IIntParameter firstBurstStartPointParam = m_data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
            double xOffset = 0.0;
            xOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;

            // Update UpperLimitMaskTrace
            SAListParameter<float> upperLimitMaskTraceParam = m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            // The upper and lower masks are checked separately, so one can update while the other
            // keeps older data.
            if (upperLimitMaskTraceParam.Value.Length > 1)
            {
                m_PvTFallGraph.Traces[3].Update(xOffset, sampleIntervalParam.Value, upperLimitMaskTraceParam.Value, upperLimitMaskTraceParam.Value.Length, upperLimitMaskTraceParam.Value.Length);
            }

            // Update LowerLimitMaskTrace
            SAListParameter<float> lowerLimitMaskTraceParam = m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            if (lowerLimitMaskTraceParam.Value.Length > 1)
            {
                m_PvTFallGraph.Traces[4].Update(xOffset, sampleIntervalParam.Value, lowerLimitMaskTraceParam.Value, lowerLimitMaskTraceParam.Value.Length, lowerLimitMaskTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Fills trace 5 from the threshold array with the same time origin as the other traces.
        /// </summary>
        private void DrawThresholdLine()
        {
            IBooleanParameter thresholdLineStateParam = m_data.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");
            if (!thresholdLineStateParam.Value)
                return;

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            double xOffset = 0.0;
            xOffset = -1 * m_data.SafeGet<ITimeParameter>("PvT_TimeRefTime").Value;

            // Update ThresholdTrace
            SAListParameter<float> thresholdTraceParam = m_data.SafeGet<SAListParameter<float>>("PVT_ThresholdTrace");
            if (thresholdTraceParam.Value.Length > 1)
            {
                m_PvTFallGraph.Traces[5].Update(xOffset, sampleIntervalParam.Value, thresholdTraceParam.Value, thresholdTraceParam.Value.Length, thresholdTraceParam.Value.Length);
            }
        }

        /// <summary>
        /// Syncs all 12 graph markers. Handler indices here are zero-based, while the selected
        /// marker number is one-based.
        /// </summary>
        public void UpdateMarkers()
        {
            for (int i = 0; i < 12; i++)
            {
                // A marker that is off keeps its old position and trace; only its mode changes.
                if (!m_markerDataHandler.GetMarkerState(i))
                {
                    m_PvTFallGraph.Markers[i].Mode = MarkerMode.off;
                    continue;
                }

                // The reference number is set before Delta mode. A Normal marker is drawn as off
                // but still gets its position and trace below.
                switch (m_markerDataHandler.GetMarkerType(i))
                {
                    case MarkerDepInfos.MarkerType.Absolute:
                        m_PvTFallGraph.Markers[i].Mode = MarkerMode.NonDelta;
                        break;
                    case MarkerDepInfos.MarkerType.Relative:
                        m_PvTFallGraph.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
                        m_PvTFallGraph.Markers[i].Mode = MarkerMode.Delta;
                        break;
                    case MarkerDepInfos.MarkerType.Normal:
                        m_PvTFallGraph.Markers[i].Mode = MarkerMode.off;
                        break;
                }

                // Positions come from the handler as absolute values even for delta markers.
                m_PvTFallGraph.Markers[i].X = m_markerDataHandler.GetMarkerAbsXPosition(i);
                m_PvTFallGraph.Markers[i].Y = m_markerDataHandler.GetMarkerAbsYPosition(i);
                // The handler's trace number is used directly as the index into Traces.
                m_PvTFallGraph.Markers[i].TraceData = m_PvTFallGraph.Traces[m_markerDataHandler.GetMarkerTrace(i)];
            }

            // Set selected marker
            m_PvTFallGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            // Update Marker Readout
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                // Converts the one-based selection to an array index: selected marker 3 reads
                // entry 2 of MarkerXValue and MarkerYValue.
                int markerIndex = m_markerDataHandler.GetSelectedMarker() - 1;
                string yUnit = "";
                // Unit suffix by marker type: Absolute gives dBm, Relative gives dB, Normal gives
                // none. It is appended to the formatted value with no space.
                switch (m_markerDataHandler.GetMarkerType(markerIndex))
                {
                    case MarkerDepInfos.MarkerType.Absolute:
                        yUnit = "dBm";
                        break;
                    case MarkerDepInfos.MarkerType.Relative:
                        yUnit = "dB";
                        break;
                    case MarkerDepInfos.MarkerType.Normal:
                        yUnit = "";
                        break;
                }

                IDoubleParameterArray markerXValueParamArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
                m_PvTFallGraph.MarkerReadOut.FirstLineText.Value = markerXValueParamArray[markerIndex].Value;

                IDoubleParameterArray markerYValueParamArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
                // Works with UseExternalFormat, set in InitializeMarkers; the graph shows this
                // string as it is.
                m_PvTFallGraph.MarkerReadOut.SecondLineText.FormatedString = markerYValueParamArray[markerIndex].FormattedValue + yUnit;
            }

            // Passing false repaints this control without invalidating its child controls.
            m_PvTFallGraph.Invalidate(false);
        }

        /// <summary>
        /// Runs every handler with null arguments, so the axes, visibility flags, IFBW and dirty
        /// marker all take their current parameter values when the view becomes active.
        /// </summary>
        protected override void Activate()
        {
            OnDirtyMarkerFlag_ValueChanged(this, null);
            OnYAxisValueChanged(this, null);
            OnXAxisValueChanged(this, null);
            OnIfBwChanged(this, null);
            OnMaxHoldStateChanged(this, null);
            OnMinHoldStateChanged(this, null);
            OnLimitMaskStateChanged(this, null);
            OnThresholdState_ValueChanged(this, null);
        }

        /// <summary>
        /// Like the other handlers, it reads the parameter inside the delegate passed to
        /// SafeBeginInvoke, so the value read is the one current when the delegate runs.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter dirtyMarkerFlagParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                if (dirtyMarkerFlagParam != null)
                {
                    m_PvTFallGraph.DirtyMarker.Visible = dirtyMarkerFlagParam.Value;
                    m_PvTFallGraph.Invalidate(false);
                }
            });
        }

        private void OnYAxisValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IAmplitudeParameter yRefLevelParam = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
                // Any missing parameter leaves the current Y range unchanged.
                if (yRefLevelParam == null)
                    return;

                IRelativeAmplitudeParameter yScalePerDivParam = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
                if (yScalePerDivParam == null)
                    return;

                IEnumParameter yRefPositionParam = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Fall");
                if (yRefPositionParam == null)
                    return;

                double yMax;
                double yMin;
                // The grid is 10 divisions tall, so the reference level is placed at the bottom,
                // middle or top of that span. Example: ref -10 dBm, 10 dB/div, CENTER gives -60 to
                // +40 dBm; BOTTOM gives -10 to +90 dBm. An unknown position returns without touching
                // the graph.
                switch ((YRefPosition)yRefPositionParam.Value)
                {
                    case YRefPosition.TOP:
                        yMax = yRefLevelParam.Value;
                        yMin = yRefLevelParam.Value - yScalePerDivParam.Value * 10.0;
                        break;
                    case YRefPosition.CENTER:
                        yMax = yRefLevelParam.Value + yScalePerDivParam.Value * 5.0;
                        yMin = yRefLevelParam.Value - yScalePerDivParam.Value * 5.0;
                        break;
                    case YRefPosition.BOTTOM:
                        yMax = yRefLevelParam.Value + yScalePerDivParam.Value * 10.0;
                        yMin = yRefLevelParam.Value;
                        break;
                    default:
                        return;
                }

                // The range is set first, then the reference line value, and then only the plots
                // are refreshed.
                m_PvTFallGraph.SetUpYRange(yMin, yMax);
                m_PvTFallGraph.YRef.Value = yRefLevelParam.Value;
                m_PvTFallGraph.Refresh(global::Agilent.SA.Graph.DrawEngine.RefreshType.PlotsOnly);
            });
        }

        /// <summary>
        /// The grid is 10 divisions wide. Example: reference 0 s at 10e-6 s/div gives 0 to 100e-6 s
        /// for LEFT, -50e-6 to 50e-6 s for CENTER, and -100e-6 to 0 s for RIGHT. An unknown
        /// position returns without changing the graph.
        /// </summary>
        private void OnXAxisValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                ITimeParameter xRefLevelParam = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
                if (xRefLevelParam == null)
                    return;

                ITimeParameter xScalePerDivParam = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
                if (xScalePerDivParam == null)
                    return;

                IEnumParameter xRefPositionParam = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
                if (xRefPositionParam == null)
                    return;

                double xMin;
                double xMax;
                switch ((XRefPosition)xRefPositionParam.Value)
                {
                    case XRefPosition.LEFT:
                        xMin = xRefLevelParam.Value;
                        xMax = xRefLevelParam.Value + (xScalePerDivParam.Value * 10.0);
                        break;
                    case XRefPosition.CENTER:
                        xMin = xRefLevelParam.Value - (xScalePerDivParam.Value * 5.0);
                        xMax = xRefLevelParam.Value + (xScalePerDivParam.Value * 5.0);
                        break;
                    case XRefPosition.RIGHT:
                        xMin = xRefLevelParam.Value - (xScalePerDivParam.Value * 10.0);
                        xMax = xRefLevelParam.Value;
                        break;
                    default:
                        return;
                }

                m_PvTFallGraph.SetUpXRange(xMin, xMax);
                // Each edge label is scaled on its own, so the two edges can show different units;
                // xMin = -50e-6 s shows as -50 us.
                m_PvTFallGraph.XLeftText.Unit = ConvertTimeUnit(xMin);
                m_PvTFallGraph.XLeftText.Value = ConvertTimeValue(xMin);
                m_PvTFallGraph.XLeftText.DisplayValue = ConvertTimeValue(xMin);
                m_PvTFallGraph.XRightText.Unit = ConvertTimeUnit(xMax);
                m_PvTFallGraph.XRightText.Value = ConvertTimeValue(xMax);
                m_PvTFallGraph.XRightText.DisplayValue = ConvertTimeValue(xMax);

                m_PvTFallGraph.Refresh(global::Agilent.SA.Graph.DrawEngine.RefreshType.PlotsOnly);
            });
        }

        /// <summary>
        /// Copies the IF bandwidth into the graph; a missing parameter is ignored.
        /// </summary>
        private void OnIfBwChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IFrequencyParameter ifbwParam = m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
                if (ifbwParam != null)
                {
                    m_PvTFallGraph.IFBW = ifbwParam.Value;
                }
            });
        }

        /// <summary>
        /// Visibility of trace 1 simply follows the max hold flag; its data is loaded by
        /// DrawMaxHoldTrace.
        /// </summary>
        private void OnMaxHoldStateChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter maxHoldStateParam = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (maxHoldStateParam != null)
                {
                    if (maxHoldStateParam.Value)
                        m_PvTFallGraph.Traces[1].On = true;
                    else
                        m_PvTFallGraph.Traces[1].On = false;
                }
            });
        }

        /// <summary>
        /// Visibility of trace 2 follows the min hold flag.
        /// </summary>
        private void OnMinHoldStateChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter minHoldStateParam = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (minHoldStateParam != null)
                {
                    if (minHoldStateParam.Value)
                        m_PvTFallGraph.Traces[2].On = true;
                    else
                        m_PvTFallGraph.Traces[2].On = false;
                }
            });
        }

        /// <summary>
        /// Traces 3 and 4 are shown together, and only when both the mask state and its allow flag
        /// are true.
        /// </summary>
        private void OnLimitMaskStateChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter limitMaskStateParam= m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                IBooleanParameter allowToShowLimitMaskParam = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");
                if (limitMaskStateParam.Value && allowToShowLimitMaskParam.Value)
                {
                    m_PvTFallGraph.Traces[3].On = true;
                    m_PvTFallGraph.Traces[4].On = true;
                }
                else
                {
                    m_PvTFallGraph.Traces[3].On = false;
                    m_PvTFallGraph.Traces[4].On = false;
                }
            });
        }

        /// <summary>
        /// Trace 5 is shown only when both the threshold line state and its allow flag are true.
        /// </summary>
        private void OnThresholdState_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter thresholdStateParam = m_data.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");
                IBooleanParameter allowToShowThresholdLineParam = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowBurstSearchThresholdLine");
                if (thresholdStateParam.Value && allowToShowThresholdLineParam.Value)
                {
                    m_PvTFallGraph.Traces[5].On = true;
                }
                else
                {
                    m_PvTFallGraph.Traces[5].On = false;
                }
            });
        }

        #endregion Events

        /// <summary>
        /// Chooses a unit from the magnitude. Zero and values of 1 or more give s, then the
        /// thresholds are 1e-3 and 1e-6; for example 0.0025 gives ms and 2.5e-7 gives ns. Keep
        /// these thresholds in step with ConvertTimeValue.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            val = System.Math.Abs(val);
            if (val == 0 || val >= 1)
                return "s";

            if (val >= 1e-3)
                return "ms";

            if (val >= 1e-6)
                return "us";

            return "ns";
        }

        /// <summary>
        /// Keeps the sign and scales to the unit chosen by ConvertTimeUnit: 0.0025 gives 2.5, -5e-5
        /// gives -50, and 2.5e-7 gives 250.
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double absVal = System.Math.Abs(val);
            if (absVal == 0 || absVal >= 1)
                return val;

            if (absVal >= 1e-3)
                return val / 1e-3;

            if (absVal >= 1e-6)
                return val / 1e-6;

            return val / 1e-9;
        }
    }
}
