/*
 * Drives the ISDBT channel-power view, which has two layouts chosen by the "View Selection"
 * parameter. View1 reuses the base spectrum graph and result table. View2 shows a lower and an
 * upper shoulder graph above a shoulder metrics table. InitializeDataObject binds parameters and
 * result values by name and subscribes change handlers; AddDisplays creates the View2 controls;
 * InitializeGraph configures their axes and annotations and creates the marker handler. Every
 * change handler posts its work through SafeBeginInvoke and updates both shoulder graphs together.
 * DrawResults runs under the measurement's SyncRoot once data is ready and hands off to the
 * view-specific update, which copies the shoulder traces, places the shoulder bars and formats the
 * metrics table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.ChannelPower
{    
    /// <summary>
    /// Extends ChpViewContainer and reads parameter properties it does not declare, such as
    /// CenterFrequency, Span, Rbw and YRefValue, from that base. On top of them it adds the
    /// shoulder layout and its handlers.
    /// </summary>
    public class ISDBTChpViewContainer : ChpViewContainer
    {
        /// <summary>
        /// Frequency in Hz subtracted from half the useful-signal bandwidth to set the inner edge
        /// of each shoulder graph, so each graph reaches 500 kHz into the channel instead of
        /// stopping at the band edge.
        /// </summary>
        const double REDUNDANCY_SHOULDER_VIEW_ISDBT = 500000;

        //view select
        Keysight.SA.Data.IEnumParameter m_ISDBTCurrentView;

		//Marker UI Handler
		ISDBTChpMarkerUIHandler m_markerUIHandler;

        /// <summary>
        /// Backing field for UsefulSignalBw, read from "ISDBTUsefulSignalBW". Half of it, less
        /// REDUNDANCY_SHOULDER_VIEW_ISDBT, places the inner edges of both shoulder graphs and the
        /// start of the upper trace.
        /// </summary>
        Keysight.SA.Data.IFrequencyParameter m_usefulSignalBW;
        /// <summary>
        /// The amplitude unit and impedance parameters are both optional; when present, each
        /// triggers the same OnAmplitudeUnitChanged handler.
        /// </summary>
        Keysight.SA.Data.IAmplitudeUnitParameter m_amplitudeUnit;
        Keysight.SA.Data.IImpedanceParameter m_impedance;

        //shoulder graph control
        ChpShoulderGraphControl m_leftGraphResult, m_rightGraphResult;
        /// <summary>
        /// Metrics table shown below the two shoulder graphs in View2. Its values are filled during
        /// a View2 draw, and its RBW, VBW and sweep-time labels are set by the auto/manual update
        /// methods.
        /// </summary>
        ISDBTChpShoulderResultControl m_chpShoulderResultControl;

        //shoulder atten view
        Keysight.SA.Data.SAListParameterArray<float> m_LeftTraceArray;
        /// <summary>
        /// Element 0 of each array holds the latest shoulder trace.
        /// UpdateResults_ISDBTShoulderAttenView returns early when either element's Value is null.
        /// </summary>
        Keysight.SA.Data.SAListParameterArray<float> m_RightTraceArray;
        /// <summary>
        /// Plot buffers that the trace arrays are copied into. They are kept across frames and
        /// reallocated only when the incoming trace length changes.
        /// </summary>
        SpannedArray<float> m_lowerSpectrumTrace, m_upperSpectrumTrace;

        //result
        Keysight.SA.Data.IDoubleParameter m_channelPowerResult;
        /// <summary>
        /// Result values fetched by name in InitializeDataObject. The overall value goes only to
        /// the metrics table; the lower and upper values also label each graph's shoulder bar.
        /// </summary>
        Keysight.SA.Data.IDoubleParameter m_overallShouAttenResult;
        Keysight.SA.Data.IDoubleParameter m_lowerShouAttenResult;
        Keysight.SA.Data.IDoubleParameter m_upperShouAttenResult;
        Keysight.SA.Data.IDoubleParameter m_lowerMaxShouPowerResult;
        Keysight.SA.Data.IDoubleParameter m_lowerMaxShouFreqResult;
        Keysight.SA.Data.IDoubleParameter m_upperMaxShouPowerResult;
        Keysight.SA.Data.IDoubleParameter m_upperMaxShouFreqResult;
        /// <summary>
        /// Edge power and frequency pairs anchor each shoulder bar's horizontal line, and the edge
        /// power is also where the bar's arrow ends.
        /// </summary>
        Keysight.SA.Data.IDoubleParameter m_lowerEdgePowerResult;
        Keysight.SA.Data.IDoubleParameter m_lowerEdgeFreqResult;
        Keysight.SA.Data.IDoubleParameter m_upperEdgePowerResult;
        Keysight.SA.Data.IDoubleParameter m_upperEdgeFreqResult;
        /// <summary>
        /// The Begin and End pairs give each side's L line. The Mid pair is the arrow's start, and
        /// the arrow runs at that same frequency to the edge power.
        /// </summary>
        Keysight.SA.Data.IDoubleParameter m_lowerParallelLineBeginFreqResult;
        Keysight.SA.Data.IDoubleParameter m_lowerParallelLineBeginPowerResult;
        Keysight.SA.Data.IDoubleParameter m_lowerParallelLineEndFreqResult;
        Keysight.SA.Data.IDoubleParameter m_lowerParallelLineEndPowerResult;
        Keysight.SA.Data.IDoubleParameter m_lowerParallelLineMidFreqResult;
        Keysight.SA.Data.IDoubleParameter m_lowerParallelLineMidPowerResult;
        Keysight.SA.Data.IDoubleParameter m_upperParallelLineBeginFreqResult;
        Keysight.SA.Data.IDoubleParameter m_upperParallelLineBeginPowerResult;
        Keysight.SA.Data.IDoubleParameter m_upperParallelLineEndFreqResult;
        Keysight.SA.Data.IDoubleParameter m_upperParallelLineEndPowerResult;
        Keysight.SA.Data.IDoubleParameter m_upperParallelLineMidFreqResult;
        Keysight.SA.Data.IDoubleParameter m_upperParallelLineMidPowerResult;

        #region Nested Types

        /// <summary>
        /// Value returned by WindowFocus: SelectedWindow 1 maps to LeftGraphWindow and 2 maps to
        /// RightGraphWindow.
        /// </summary>
        public enum WindowTypeEnum
        {
            LeftGraphWindow,
            RightGraphWindow
        }

        #endregion Nested Types

        #region Constructors

        public ISDBTChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Makes DVBFreqPanelInfo the default soft panel. It is the same panel the Frequency
            // key opens in ProcessFrequencyKey.
            this.DefaultPanel = typeof(DVBFreqPanelInfo);
        }

		/// <summary>
		/// Detaches the marker handler before the base disposes, so a later TraceRefreshed raise
		/// cannot reach a handler that has been disconnected.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The handler is null when InitializeGraph never ran, and it is also null on a
				// second Dispose, because the field is cleared below.
				if (m_markerUIHandler != null)
				{
					this.TraceRefreshed -= m_markerUIHandler.GraphView_TraceRefreshed;
					m_markerUIHandler.DisconnectEvents();
					// Clearing the field makes any repeated Dispose call skip this block.
					m_markerUIHandler = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion Constructors

        protected override void CreateMeasurementBar()
        {
            // Builds the measurement bar labelled "ISDB-T". DrawResults later sets its UseCellAB
            // flag from the pass/fail setting.
            m_measBar = new DigitalVideoCommonMeasBar(m_theMeasurement, "ISDB-T", true, false, true, false);
        }

		protected override void InitializeDataObject()
		{
			// Runs the base setup first, then adds the subscriptions and lookups that only the
			// shoulder view and its results need.
			base.InitializeDataObject();

            // Add local connections
			m_ISDBTCurrentView = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
			// A change of view selection rebuilds the layout through ISDBTViewSwitch_ValueChanged.
			this.EventConnectionManager.Add(m_ISDBTCurrentView, ISDBTViewSwitch_ValueChanged);

            // Each of these handlers keeps both shoulder graphs' ranges, annotations or labels in
            // step with the named setting, deferring its work through SafeBeginInvoke.
            this.EventConnectionManager.Add(CenterFrequency, OnCenterFrequencyValueChanged_ISDBTShoulderAttenView);
            this.EventConnectionManager.Add(Span, OnSpanValueChanged);
            this.EventConnectionManager.Add(Rbw, OnResBWValueChanged);
            this.EventConnectionManager.Add(ResBwAuto, OnResBWAutoManValueChanged);
            this.EventConnectionManager.Add(VideoBw, OnVideoBWValueChanged);
            this.EventConnectionManager.Add(VideoBwAutoMan, OnVideoBWAutoManValueChanged);
            this.EventConnectionManager.Add(YRefValue, OnYRefValueValueChanged);
            this.EventConnectionManager.Add(YScalePerDiv, OnYScalePerDivValueChanged);
            this.EventConnectionManager.Add(YRefPosition, OnYRefPositionValueChanged);
            // The reference level offset is optional. When it is absent no handler is registered,
            // and OnYRefOffsetChanged, called from Activate, does nothing.
            if (this.RefLevelOffset != null)
            {
                this.EventConnectionManager.Add(RefLevelOffset, OnYRefOffsetChanged);
            }
            this.EventConnectionManager.Add(SweepTime, OnSweepTimeValueChanged);
            this.EventConnectionManager.Add(SweepTimeAutoMan, OnSweepTimeAutoManValueChanged);
            this.EventConnectionManager.Add(SweepTypeUi, OnSweepTypeValueChanged);
            this.EventConnectionManager.Add(IntegBW, OnIntegBWValueChanged);
            // The same dirty-marker flag also decides whether a View2 draw refreshes the metrics
            // table.
            this.EventConnectionManager.Add(DirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged_ISDBTShoulderAttenView);

            // InitializeGraph, the X-range calculation and every View2 draw read this parameter's
            // Value directly.
            this.UsefulSignalBw = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ISDBTUsefulSignalBW");
            this.EventConnectionManager.Add(UsefulSignalBw, OnUseSignalBWValueChanged);

            // Both the Y-axis unit and the impedance route to OnAmplitudeUnitChanged. That handler
            // re-reads the unit and resets the reference label.
            this.AmplitudeUnit = m_data.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
            if (this.AmplitudeUnit != null)
            {
                this.EventConnectionManager.Add(AmplitudeUnit, OnAmplitudeUnitChanged);
            }

            this.Impedance = m_data.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance");
            if (this.Impedance != null)
            {
                this.EventConnectionManager.Add(Impedance, OnAmplitudeUnitChanged);
            }

            this.ChannelPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ChannelPowerResult");

            // Per-side shoulder trace arrays. Each View2 draw copies them into LowerSpectrumTrace
            // and UpperSpectrumTrace.
            LeftTraceArray = m_data.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>("ISDBTLeftViewShoulderTrace");
            RightTraceArray = m_data.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>("ISDBTRightViewShoulderTrace");

            // Result values are looked up by their exact names. The power and frequency pairs feed
            // the shoulder bar geometry and the metrics table.
            OverallShouAttenResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("OverallShouAttenResult");
            LowerShouAttenResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerShouAttenResult");
            UpperShouAttenResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperShouAttenResult");
            LowerMaxShouPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerMaxShouPowerResult");
            LowerMaxShouFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerMaxShouFreqResult");
            UpperMaxShouPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperMaxShouPowerResult");
            UpperMaxShouFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperMaxShouFreqResult");
            LowerEdgePowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerEdgePowerResult");
            LowerEdgeFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerEdgeFreqResult");
            UpperEdgePowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperEdgePowerResult");
            UpperEdgeFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperEdgeFreqResult");
            // Begin, End and Mid points for each side's L line and arrow. The parameter names here
            // have no "Result" suffix, unlike the properties they fill.
            LowerParallelLineBeginPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerParallelLineBeginPower");
            LowerParallelLineBeginFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerParallelLineBeginFreq");
            LowerParallelLineEndPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerParallelLineEndPower");
            LowerParallelLineEndFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerParallelLineEndFreq");
            LowerParallelLineMidPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerParallelLineMidPower");
            LowerParallelLineMidFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("LowerParallelLineMidFreq");
            UpperParallelLineBeginPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperParallelLineBeginPower");
            UpperParallelLineBeginFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperParallelLineBeginFreq");
            UpperParallelLineEndPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperParallelLineEndPower");
            UpperParallelLineEndFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperParallelLineEndFreq");
            UpperParallelLineMidPowerResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperParallelLineMidPower");
            UpperParallelLineMidFreqResult = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UpperParallelLineMidFreq");
		}

		protected override void AddDisplays()
		{
            // The base adds the View1 displays. The three controls below serve only View2; they go
            // into a layout the first time UpdateLayout selects View2.
            base.AddDisplays();

            m_leftGraphResult = new ChpShoulderGraphControl();
            m_leftGraphResult.Name = m_leftGraphResult.ResultName = "ISDBTChpShoulderLeftGraphControl";
            m_rightGraphResult = new ChpShoulderGraphControl();
            m_rightGraphResult.Name = m_rightGraphResult.ResultName = "ISDBTChpShoulderRightGraphControl";
            m_chpShoulderResultControl = new ISDBTChpShoulderResultControl();
            // Name and ResultName are given the same string for each of the three controls.
            m_chpShoulderResultControl.Name = m_chpShoulderResultControl.ResultName = "ISDBTChpShoulderResultControl";
		}

        protected override void Activate()
        {
            base.Activate();
            // Pushes the current reference level offset into both shoulder graphs on every
            // activation, not only when the offset parameter changes.
            OnYRefOffsetChanged(this, null);
        }

		protected override void InitializeGraph()
		{
            // Dereferences the shoulder controls created in AddDisplays and the UsefulSignalBw
            // parameter fetched in InitializeDataObject.
            base.InitializeGraph();

            // The shoulder graphs show start and stop rather than center frequency, and their RBW,
            // VBW and sweep-time axis annotations are hidden.
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
			LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
			RightGraphResult.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
			LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
			RightGraphResult.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
			LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;
			RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;

            //initialize graph parameters
            LeftGraphResult.ChpShoulderGraph.StartFreq = CenterFrequency.Value - Span.Value / 2.0;
            // Same edges as CalculateSpectrumXRange_ISDBTShoulderAttenView: the left graph runs
            // from the low end of the span to just inside the lower band edge, and the right graph
            // mirrors it. InitializeOthers sets them once more below.
            LeftGraphResult.ChpShoulderGraph.StopFreq = CenterFrequency.Value - (UsefulSignalBw.Value / 2.0 - REDUNDANCY_SHOULDER_VIEW_ISDBT);
            RightGraphResult.ChpShoulderGraph.StartFreq = CenterFrequency.Value + (UsefulSignalBw.Value / 2.0 - REDUNDANCY_SHOULDER_VIEW_ISDBT);
            RightGraphResult.ChpShoulderGraph.StopFreq = CenterFrequency.Value + Span.Value / 2.0;

            // The graphs are given YRefValue's own formatted string for the reference label. The
            // Y-ref, scale and amplitude-unit handlers keep that string current.
            LeftGraphResult.ChpShoulderGraph.YRef.UseExternalFormat = true;
            LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            RightGraphResult.ChpShoulderGraph.YRef.UseExternalFormat = true;
            RightGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;

            LeftGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
            RightGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
			// The auto/manual helpers write label strings into the metrics table and refresh it,
			// so ChpShoulderResultControl must already exist here.
			UpdateResBWAutoMan();
            LeftGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
            RightGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
			UpdateVideoBWAutoMan();
            LeftGraphResult.ChpShoulderGraph.SweepTime = SweepTime.Value;
            RightGraphResult.ChpShoulderGraph.SweepTime = SweepTime.Value;
            UpdateSweepTimeAutoMan();
			// Called directly to set the sweep annotation. As a handler it posts its work through
			// SafeBeginInvoke, so the annotation is applied on a later pass, not within this call.
			OnSweepTypeValueChanged(this, null);

            // Shows the shoulder bar overlay whose coordinates
            // UpdateResults_ISDBTShoulderAttenView fills in on each View2 draw.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;

            InitializeOthers();
            // The marker handler is created last, after both graphs are configured. It is told of
            // each redraw through TraceRefreshed, and Dispose removes this subscription.
            m_markerUIHandler = new ISDBTChpMarkerUIHandler((MeasMode)m_measMode.Value, m_data, this, new ISDBTChpMarkerDataHandler((DigitalVideoChpMeasurement)m_theMeasurement));
            TraceRefreshed += m_markerUIHandler.GraphView_TraceRefreshed;
		}

        /// <summary>
        /// Applies both X ranges and then the Y range from the current parameter values. The two
        /// calculations do not depend on each other.
        /// </summary>
        private void InitializeOthers()
        {
            CalculateSpectrumXRange_ISDBTShoulderAttenView();
            CalculateSpectrumYRange_ISDBTShoulderAttenView();
        }

        protected override void ProcessFrequencyKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo))); 
        }

        protected override void ProcessMeasSetupKey()
        {
            // Passes the measurement object to the setup panel as its activation argument.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ISDBTMeasSetupPanelInfo), new object[] { m_theMeasurement }));
        }

		protected override void ProcessPeakSearchKey()
		{
			// Forwarded to the marker handler, which exists only after InitializeGraph has run.
			m_markerUIHandler.PeakSearchHKeyPressed();
		}

		protected override void ProcessMarkerKey()
		{
			m_markerUIHandler.MarkerHKeyPressed();
		}

        protected override void ProcessViewDisplayKey()
        {
            // Passes this container to the View/Display panel as its activation argument.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ISDBTViewDisplayPanelInfo), new object[] { this }));
        }

		protected override void DrawResults()
		{
			// Reads all results under the measurement's SyncRoot, so any code holding the same
			// lock cannot interleave with the draw.
			lock (m_theMeasurement.SyncRoot)
			{
				// Nothing is drawn and no event is raised until the data-ready flag is true.
				if (m_isDataReady.Value == false)
					return;

                // Any view value other than View1 or View2 draws nothing.
                switch ((enumViewSelectISDBT)m_ISDBTCurrentView.Value)
                {
                    case enumViewSelectISDBT.View1:
                        // Pass/fail on switches the bar to its A/B cell layout. Both views apply
                        // the same rule before drawing.
                        if (ActivatePassFail.Value)
                            m_measBar.UseCellAB = true;
                        else
                            m_measBar.UseCellAB = false;

                        // View1 raises TraceRefreshed here, after the base results update. The
                        // View2 update raises it itself at its end.
                        UpdateResults();

                        if (TraceRefreshed != null)
                            TraceRefreshed(this, EventArgs.Empty);
                        break;

                    case enumViewSelectISDBT.View2:
                        {
                            if (ActivatePassFail.Value)
                                m_measBar.UseCellAB = true;
                            else
                                m_measBar.UseCellAB = false;

                            UpdateResults_ISDBTShoulderAttenView();
                        }
                        break;
                }
			}
		}

        private void ISDBTViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // Deferred through SafeBeginInvoke because switching layouts adds, activates and
            // resizes controls.
            this.SafeBeginInvoke(() =>
                {
                    UpdateLayout();
                });
        }

        protected override void UpdateLayout()
        {
            List<Control> layout = new List<Control>();

            // Fetched again so that SetSize, which reads this field, uses the same parameter as
            // the switch below.
            m_ISDBTCurrentView = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            enumViewSelectISDBT viewSelect = (enumViewSelectISDBT)m_ISDBTCurrentView.Value;
            switch (viewSelect)
            {
                case enumViewSelectISDBT.View1:
                    // View1 reuses the base spectrum layouts. AddChpControls receives a gated and
                    // a non-gated layout name plus the base result control.
                    AddChpControls("ISDBTChpRFSpectrumGateLayout", "ISDBTChpRFSpectrumNoGateLayout", this.ChpResultControl);
                    SetSize();
                    // The second spectrum trace is switched off every time View1 is selected.
                    GraphControl.ChpSpectrumGraph.Traces[1].On = false;
                    break;

                case enumViewSelectISDBT.View2:
                    // The View2 layout is built once and kept under this name; later selections
                    // only activate it.
                    string name = "ISDBTChpShoulderAttenNoGateLayout";
                    if (!FindLayout(name))
                    {
                        layout.Add(m_leftGraphResult);
                        layout.Add(m_rightGraphResult);
                        layout.Add(m_chpShoulderResultControl);
                        // Vertical split holding the left graph, the right graph and the metrics
                        // table, in that order. SetSize then assigns their proportions.
                        AddLayout(name, LayoutType.VerticalSplit, layout);
                    }
                    ActiveLayout(name);
                    SetSize();
                    break;
            }
        }

        protected override void SetSize()
        {
            // Sizes are taken from the current client area on every call.
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;

            if (m_ISDBTCurrentView != null)
            {
                switch ((enumViewSelectDTMB)m_ISDBTCurrentView.Value)
                {
                    // View1 delegates to the base sizing and returns. View2 continues to the
                    // shoulder sizing below. Any other value returns without resizing.
                    case enumViewSelectDTMB.View1:
                        base.SetSize();
                        return;

                    case enumViewSelectDTMB.View2:
                        break;

                    default:
                        return;
                }

                // Each graph gets half the width and 62% of the height; the table gets the full
                // width and the rest of the height. Example: a 1000×600 area gives graphs of
                // 500×372 and a table of 1000×228.
                int w = (int)(width * 0.5);
                int h = (int)(height * 0.62);
                // These null checks let SetSize run before AddDisplays has created the controls.
                if (m_leftGraphResult != null)
                {
                    m_leftGraphResult.DesiredSize = new System.Drawing.Size(w, h);
                }
                if (m_rightGraphResult != null)
                {
                    m_rightGraphResult.DesiredSize = new System.Drawing.Size(w, h);
                }
                if (m_chpShoulderResultControl != null)
                {
                    m_chpShoulderResultControl.DesiredSize = new System.Drawing.Size(width, height - h);
                }
                // Lays out the controls using the DesiredSize values just set.
                base.SizeLayout();
            }
        }

        /// <summary>
        /// Draws one View2 frame. It copies both shoulder traces, sets each shoulder bar, fills the
        /// metrics table unless the dirty-marker flag is set, refreshes both graphs and raises
        /// TraceRefreshed.
        /// </summary>
        public void UpdateResults_ISDBTShoulderAttenView()
        {
            ChpMeasurement measurement = m_theMeasurement;
            // Trace start points match the graph edges from
            // CalculateSpectrumXRange_ISDBTShoulderAttenView. The lower trace begins at the low
            // end of the span, and the upper trace begins at the right graph's start.
            double startFreq_lower = (CenterFrequency.Value - Span.Value / 2.0);
            double startFreq_upper = (CenterFrequency.Value + (UsefulSignalBw.Value / 2.0 - REDUNDANCY_SHOULDER_VIEW_ISDBT));
            // Point spacing comes from the full result trace, so both shoulder traces share the
            // main trace's resolution. Example: a 20 MHz span over 1001 points gives 20 MHz / 1000
            // = 20 kHz per point.
            double deltaF = (measurement.ResultTraceHolder.Span / (measurement.ResultTraceHolder.NumberOfPoints - 1));

            // If either side has no data, the whole frame is skipped, including the shoulder bars,
            // the metrics table and TraceRefreshed.
            if (LeftTraceArray[0].Value == null ||
                RightTraceArray[0].Value == null)
                return;

            int lengthLower = LeftTraceArray[0].Value.Length;
            // The existing buffer is reused when the length matches; every point is then
            // overwritten by the loop below.
            if (LowerSpectrumTrace == null || LowerSpectrumTrace.Length != lengthLower)
            {
                LowerSpectrumTrace = new SpannedArray<float>(lengthLower);
            }

            for (int i = 0; i < lengthLower; i++)
            {
                LowerSpectrumTrace[i] = LeftTraceArray[0].Value[i];
            }

            int lengthUpper = RightTraceArray[0].Value.Length;
            if (UpperSpectrumTrace == null || UpperSpectrumTrace.Length != lengthUpper)
            {
                UpperSpectrumTrace = new SpannedArray<float>(lengthUpper);
            }

            for (int i = 0; i < lengthUpper; i++)
            {
                UpperSpectrumTrace[i] = RightTraceArray[0].Value[i];
            }

            // Each trace is placed from its own start frequency with the shared spacing, and its
            // full copied length is passed for both count arguments.
            LeftGraphResult.ChpShoulderGraph.Traces[0].Update(startFreq_lower, deltaF, LowerSpectrumTrace, lengthLower, lengthLower);
            RightGraphResult.ChpShoulderGraph.Traces[0].Update(startFreq_upper, deltaF, UpperSpectrumTrace, lengthUpper, lengthUpper);

            // Left bar: a horizontal line at the lower edge power from the graph's start frequency
            // to the lower edge frequency, the L line between the begin and end points, and a
            // vertical arrow at the mid frequency from the mid power to the edge power.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX1Value = LeftGraphResult.ChpShoulderGraph.StartFreq;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY1Value = LowerEdgePowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX2Value = LowerEdgeFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY2Value = LowerEdgePowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX1Value = LowerParallelLineBeginFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY1Value = LowerParallelLineBeginPowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX2Value = LowerParallelLineEndFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY2Value = LowerParallelLineEndPowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = LowerParallelLineMidFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = LowerParallelLineMidPowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = LowerParallelLineMidFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = LowerEdgePowerResult.Value;

            // The right bar mirrors the left: its horizontal line runs from the upper edge
            // frequency to the right graph's stop frequency.
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX1Value = UpperEdgeFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY1Value = UpperEdgePowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX2Value = RightGraphResult.ChpShoulderGraph.StopFreq;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY2Value = UpperEdgePowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX1Value = UpperParallelLineBeginFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY1Value = UpperParallelLineBeginPowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX2Value = UpperParallelLineEndFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY2Value = UpperParallelLineEndPowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = UpperParallelLineMidFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = UpperParallelLineMidPowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = UpperParallelLineMidFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = UpperEdgePowerResult.Value;

            // Each graph's bar shows the attenuation value for its own side.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ShoulderValue = LowerShouAttenResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ShoulderValue = UpperShouAttenResult.Value;

            // While the dirty-marker flag is set, the metrics table keeps its last values, but the
            // traces and bars above are still updated.
            if (DirtyMarkerFlag.Value == false)
            {
                // Each frequency is scaled to kHz, MHz or GHz by its range. Anything below 1 kHz,
                // at or above 1 THz, or negative falls to the Hz branch unscaled. Example: 598.5e6
                // Hz shows as 598.5 MHz.
                if (CenterFrequency.Value >= 1e3 && CenterFrequency.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value / 1e3;
                }
                else if (CenterFrequency.Value >= 1e6 && CenterFrequency.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value / 1e6;
                }
                else if (CenterFrequency.Value >= 1e9 && CenterFrequency.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value;
                }

                // Span, RBW and VBW below use the same thresholds and units as the center
                // frequency.
                if (Span.Value >= 1e3 && Span.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value / 1e3;
                }
                else if (Span.Value >= 1e6 && Span.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value / 1e6;
                }
                else if (Span.Value >= 1e9 && Span.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value;
                }

                if (Rbw.Value >= 1e3 && Rbw.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value / 1e3;
                }
                else if (Rbw.Value >= 1e6 && Rbw.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value / 1e6;
                }
                else if (Rbw.Value >= 1e9 && Rbw.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value;
                }

                if (VideoBw.Value >= 1e3 && VideoBw.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value / 1e3;
                }
                else if (VideoBw.Value >= 1e6 && VideoBw.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value / 1e6;
                }
                else if (VideoBw.Value >= 1e9 && VideoBw.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value;
                }

                // Sweep time scales upward instead. Example: 0.005 s shows as 5 ms and 2.5e-5 s as
                // 25 us. Values of 1 s or more, below 1 ps, or zero stay in seconds.
                if (SweepTime.Value >= 1e-12 && SweepTime.Value < 1e-9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ps";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e12;
                }
                else if (SweepTime.Value >= 1e-9 && SweepTime.Value < 1e-6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ns";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e9;
                }
                else if (SweepTime.Value >= 1e-6 && SweepTime.Value < 1e-3)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "us";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e6;
                }
                else if (SweepTime.Value >= 1e-3 && SweepTime.Value < 1)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ms";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e3;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "s";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value;
                }

                // This frequency picks its unit from the signed value, while the offset below
                // picks its unit from the absolute value.
                if (LowerMaxShouFreqResult.Value >= 1e3 && LowerMaxShouFreqResult.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value / 1e3;
                }
                else if (LowerMaxShouFreqResult.Value >= 1e6 && LowerMaxShouFreqResult.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value / 1e6;
                }
                else if (LowerMaxShouFreqResult.Value >= 1e9 && LowerMaxShouFreqResult.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value;
                }

                // The offset from center keeps its sign, but its unit is chosen from its
                // magnitude. Example: 595.2 MHz against a 600 MHz center gives -4.8e6 Hz, shown as
                // -4.8 MHz.
                double leftOffsetFreq = LowerMaxShouFreqResult.Value - CenterFrequency.Value;
                double leftAbsoluteOffset = Math.Abs(leftOffsetFreq);
                if (leftAbsoluteOffset >= 1e3 && leftAbsoluteOffset < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq / 1e3;
                }
                else if (leftAbsoluteOffset >= 1e6 && leftAbsoluteOffset < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq / 1e6;
                }
                else if (leftAbsoluteOffset >= 1e9 && leftAbsoluteOffset < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq;
                }

                if (UpperMaxShouFreqResult.Value >= 1e3 && UpperMaxShouFreqResult.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value / 1e3;
                }
                else if (UpperMaxShouFreqResult.Value >= 1e6 && UpperMaxShouFreqResult.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value / 1e6;
                }
                else if (UpperMaxShouFreqResult.Value >= 1e9 && UpperMaxShouFreqResult.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value;
                }

                // Same magnitude-based unit rule as the left offset, measured from the same center
                // frequency.
                double rightOffsetFreq = UpperMaxShouFreqResult.Value - CenterFrequency.Value;
                double rightAbsoluteOffset = Math.Abs(rightOffsetFreq);
                if (rightAbsoluteOffset >= 1e3 && rightAbsoluteOffset < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq / 1e3;
                }
                else if (rightAbsoluteOffset >= 1e6 && rightAbsoluteOffset < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq / 1e6;
                }
                else if (rightAbsoluteOffset >= 1e9 && rightAbsoluteOffset < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq / 1e9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq;
                }

                // Attenuation values are passed as plain numbers with a fixed dB unit, while the
                // max shoulder powers use their parameters' own formatted strings.
                this.ChpShoulderResultControl.ResultMetrics.OverallShoulderAtten = OverallShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderAtten = LowerShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderAtten = UpperShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouPower.FormatedString = LowerMaxShouPowerResult.FormattedValue;
                this.ChpShoulderResultControl.ResultMetrics.RightMaxShouPower.FormatedString = UpperMaxShouPowerResult.FormattedValue;

                this.ChpShoulderResultControl.ResultMetrics.ShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderUnit = "dB";

                // A single table refresh after all fields have been set.
                this.ChpShoulderResultControl.ResultMetrics.Refresh();
            }

            // Trace and overlay refreshes run whether or not the dirty-marker flag is set.
            LeftGraphResult.ChpShoulderGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Trace);
            LeftGraphResult.ChpShoulderGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);

            RightGraphResult.ChpShoulderGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Trace);
            RightGraphResult.ChpShoulderGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);

            // Raised after both graphs are refreshed, so subscribers such as the marker handler
            // run against the finished frame.
            if (TraceRefreshed != null)
                TraceRefreshed(this, EventArgs.Empty);
        }

        private void CalculateSpectrumXRange_ISDBTShoulderAttenView()
        {
            // The lower view ends REDUNDANCY_SHOULDER_VIEW_ISDBT Hz inside the lower
            // half-bandwidth point, and the upper view starts the same distance inside the upper
            // one. Example: center 600 MHz, span 20 MHz and useful BW 5.6 MHz give 590 to 597.7
            // MHz and 602.3 to 610 MHz.
            double[] lowerView = new double[]
                {
                    (CenterFrequency.Value - Span.Value / 2.0),
                    (CenterFrequency.Value - (UsefulSignalBw.Value / 2.0 - REDUNDANCY_SHOULDER_VIEW_ISDBT)),                
                };
            
            LeftGraphResult.ChpShoulderGraph.StartFreq = lowerView[0];
            LeftGraphResult.ChpShoulderGraph.StopFreq = lowerView[1];

            double[] upperView = new double[]
                {
                    (CenterFrequency.Value + (UsefulSignalBw.Value / 2.0 - REDUNDANCY_SHOULDER_VIEW_ISDBT)),
                    (CenterFrequency.Value + Span.Value / 2.0),
                };
            
            RightGraphResult.ChpShoulderGraph.StartFreq = upperView[0];
            RightGraphResult.ChpShoulderGraph.StopFreq = upperView[1];
        }

        /// <summary>
        /// The Y range is always ten divisions. The reference level sits yPos divisions below the
        /// top: 5 for Center and 10 for Bottom, and any other position leaves it at 0, at the top. For
        /// example, a 0 dBm reference at 10 dB/div with Bottom gives a range of 0 to 100.
        /// </summary>
        private void CalculateSpectrumYRange_ISDBTShoulderAttenView()
        {
            int yPos = 0;
            switch ((Agilent.SA.Types.YRefPosition)YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.Center:
                    yPos = 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    yPos = 10;
                    break;
            }

            double yMaximum = YRefValue.Value + YScalePerDiv.Value * yPos;
            double yMinimum = yMaximum - YScalePerDiv.Value * 10;

            // Both graphs get the same Y range, so the two sides are plotted on one scale.
            LeftGraphResult.ChpShoulderGraph.SetUpYRange(yMinimum, yMaximum);
            RightGraphResult.ChpShoulderGraph.SetUpYRange(yMinimum, yMaximum);
        }

        private void OnCenterFrequencyValueChanged_ISDBTShoulderAttenView(object sender, EventArgs e)
        {
            // Routed through the virtual UpdateCenterFrequency, whereas the span and
            // useful-bandwidth handlers call the range calculation directly.
            this.SafeBeginInvoke(() =>
            {
                UpdateCenterFrequency();
            });
        }
        /// <summary>
        /// Overridable hook for center-frequency changes; this version only recomputes both X
        /// ranges.
        /// </summary>
        protected virtual void UpdateCenterFrequency()
        {
            CalculateSpectrumXRange_ISDBTShoulderAttenView();
        }
        private void OnSpanValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                CalculateSpectrumXRange_ISDBTShoulderAttenView();
            });
        }
        /// <summary>
        /// The useful-signal bandwidth moves only the inner edges of the two graphs.
        /// </summary>
        private void OnUseSignalBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                CalculateSpectrumXRange_ISDBTShoulderAttenView();
            });
        }

        private void OnResBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateResBW();
            });
        }

        /// <summary>
        /// RBW is pushed to both graphs here; the metrics table's RBW value is set only during a
        /// View2 draw.
        /// </summary>
        private void UpdateResBW()
        {
            LeftGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
            RightGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
        }

        private void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateResBWAutoMan();
            });
        }

        /// <summary>
        /// Prefixes the RBW label with # when ResBwAuto is off, then refreshes the table
        /// immediately.
        /// </summary>
        public void UpdateResBWAutoMan()
        {
            if (ResBwAuto.Value)
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = SoftpanelResources.ResBw;
            else
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = "#" + SoftpanelResources.ResBw;
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        private void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateVideoBW();
            });
        }

        private void UpdateVideoBW()
        {
            LeftGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
            RightGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
        }

        private void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateVideoBWAutoMan();
            });
        }

        /// <summary>
        /// VBW and sweep time follow the same # rule, but use fixed text instead of the resource
        /// string used for RBW.
        /// </summary>
        private void UpdateVideoBWAutoMan()
        {
            if (VideoBwAutoMan.Value == true)
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "VBW";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "#VBW";
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        private void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateYRefValue();
            });
        }

        /// <summary>
        /// Both the graphs' reference label and their Y range depend on the reference value.
        /// </summary>
        private void UpdateYRefValue()
        {
            LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            RightGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange_ISDBTShoulderAttenView();
        }

        private void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateYScalePerDiv();
            });
        }

        /// <summary>
        /// A scale change alters the Y range; the reference label is set again as well.
        /// </summary>
        private void UpdateYScalePerDiv()
        {
            LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            RightGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange_ISDBTShoulderAttenView();
        }

        private void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateYRefPosition();
            });
        }

        private void UpdateYRefPosition()
        {
            CalculateSpectrumYRange_ISDBTShoulderAttenView();
        }

        private void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateSweepTime(SweepTime.Value);
            });
        }

        /// <summary>
        /// In FFT acquisition the graphs' sweep time is left as it was. OnSweepTypeValueChanged
        /// shows "Sweep FFT" instead.
        /// </summary>
        private void UpdateSweepTime(double swpTime)
        {
            if ((AcquisitionTech)SweepTypeUi.Value != AcquisitionTech.FFT)
            {
                LeftGraphResult.ChpShoulderGraph.SweepTime = swpTime;
                RightGraphResult.ChpShoulderGraph.SweepTime = swpTime;
            }
        }

        private void OnSweepTimeAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateSweepTimeAutoMan();
            });
        }

        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // FFT mode switches the annotation to external format, passing NaN and an empty
                // string. Otherwise the numeric sweep time is shown, with # when sweep time is
                // manual.
                if ((AcquisitionTech)SweepTypeUi.Value == AcquisitionTech.FFT)
                {
                    UpdateSweepTimeAnnotation(true, "Sweep FFT", Double.NaN, "");
                }
                else
                {
                    if (!SweepTimeAutoMan.Value)
                    {
                        UpdateSweepTimeAnnotation(false, "#Sweep", SweepTime.Value, "");
                    }
                    else
                    {
                        UpdateSweepTimeAnnotation(false, "Sweep", SweepTime.Value, "");
                    }
                }

                // An overlay refresh makes the annotation change visible on both graphs.
                LeftGraphResult.ChpShoulderGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
                RightGraphResult.ChpShoulderGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
            });
        }

        /// <summary>
        /// When useExtFormat is true only sweepTimeString is applied; otherwise only sweepTime is.
        /// The unused argument is ignored.
        /// </summary>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;           
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;

            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;
            
            if (useExtFormat)
            {
                LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;

                RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
                RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }

        /// <summary>
        /// Same # labelling rule as RBW and VBW, applied to the metrics table's sweep time label.
        /// </summary>
        private void UpdateSweepTimeAutoMan()
        {
            if (SweepTimeAutoMan.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "SweepTime";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "#SweepTime";
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        private void OnIntegBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                UpdateIntegBW_ISDBTShoulderAttenView();
            });
        }

        private void UpdateIntegBW_ISDBTShoulderAttenView()
        {
        }

        /// <summary>
        /// Shows or hides the dirty marker on both graphs and the metrics table, then invalidates
        /// each one so it repaints.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged_ISDBTShoulderAttenView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                LeftGraphResult.ChpShoulderGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                LeftGraphResult.ChpShoulderGraph.Invalidate(false);

                RightGraphResult.ChpShoulderGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                RightGraphResult.ChpShoulderGraph.Invalidate(false);

                this.ChpShoulderResultControl.ResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.ChpShoulderResultControl.ResultMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// The offset value is always written to both graphs, but its annotation is visible only
        /// when the offset is non-zero. Does nothing when no offset parameter exists.
        /// </summary>
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker method = () =>
            {
                if (this.RefLevelOffset != null)
                {
                    double offset = (this.RefLevelOffset.Value);
                    LeftGraphResult.ChpShoulderGraph.RefOffset.Value = offset;
                    RightGraphResult.ChpShoulderGraph.RefOffset.Value = offset;
                    if (offset != 0)
                    {
                        LeftGraphResult.ChpShoulderGraph.RefOffset.Visible = true;
                        RightGraphResult.ChpShoulderGraph.RefOffset.Visible = true;
                    }
                    else
                    {
                        LeftGraphResult.ChpShoulderGraph.RefOffset.Visible = false;
                        RightGraphResult.ChpShoulderGraph.RefOffset.Visible = false;
                    }

                    LeftGraphResult.ChpShoulderGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
                    RightGraphResult.ChpShoulderGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
                }
            };
            this.SafeBeginInvoke(method);
        }

        /// <summary>
        /// Re-reads the unit from m_data by name rather than from the AmplitudeUnit field, converts
        /// it to each graph's Y unit type, and sets the reference label again from YRefValue's
        /// formatted value.
        /// </summary>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker method = () =>
            {
                // Skips everything when the data set has no "Y Axis Unit" entry, including calls
                // that come from the Impedance subscription.
                if (m_data.Contains("Y Axis Unit"))
                {
                    Keysight.SA.Data.IAmplitudeUnitParameter units = m_data.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
                    LeftGraphResult.ChpShoulderGraph.YUnitConversion.CurrentUnit = LeftGraphResult.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(units.Value);
                    RightGraphResult.ChpShoulderGraph.YUnitConversion.CurrentUnit = RightGraphResult.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(units.Value);
                    Keysight.SA.Data.IAmplitudeParameter yRef = m_data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
                    LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = yRef.FormattedValue;
                    LeftGraphResult.ChpShoulderGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
                    RightGraphResult.ChpShoulderGraph.YRef.FormatedString = yRef.FormattedValue;
                    RightGraphResult.ChpShoulderGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
                }
            };
            this.SafeBeginInvoke(method);
        }

        public WindowTypeEnum WindowFocus
        {
            get
            {
                // Subtracts 1 from SelectedWindow, so 1 gives LeftGraphWindow and 2 gives
                // RightGraphWindow. Any other number casts to an enum value with no name.
                return (WindowTypeEnum)(SelectedWindow - 1);
            }
        }
        /// <summary>
        /// Set once in InitializeDataObject. Read by InitializeGraph, the X-range calculation and
        /// each View2 draw.
        /// </summary>
        public Keysight.SA.Data.IFrequencyParameter UsefulSignalBw
        {
            get
            {
                return m_usefulSignalBW;
            }
            set
            {
                m_usefulSignalBW = value;
            }
        }

        public Keysight.SA.Data.IAmplitudeUnitParameter AmplitudeUnit
        {
            get
            {
                return m_amplitudeUnit;
            }
            set
            {
                m_amplitudeUnit = value;
            }
        }

        /// <summary>
        /// Held only so its changes can be subscribed to; its value is not read here.
        /// </summary>
        public Keysight.SA.Data.IImpedanceParameter Impedance
        {
            get
            {
                return m_impedance;
            }
            set
            {
                m_impedance = value;
            }
        }

        /// <summary>
        /// Left and right shoulder graphs. They are created in AddDisplays and dereferenced by
        /// every graph handler in this view.
        /// </summary>
        public ChpShoulderGraphControl LeftGraphResult
        {
            get
            {
                return m_leftGraphResult;
            }
            set
            {
                m_leftGraphResult = value;
            }
        }
        public ChpShoulderGraphControl RightGraphResult
        {
            get
            {
                return m_rightGraphResult;
            }
            set
            {
                m_rightGraphResult = value;
            }
        }
        /// <summary>
        /// Metrics table for View2, sized to the full width under the two graphs by SetSize.
        /// </summary>
        public ISDBTChpShoulderResultControl ChpShoulderResultControl
        {
            get
            {
                return m_chpShoulderResultControl;
            }
            set
            {
                m_chpShoulderResultControl = value;
            }
        }
        /// <summary>
        /// Element 0's Value is the float trace copied into the lower or upper plot buffer on each
        /// View2 draw.
        /// </summary>
        public Keysight.SA.Data.SAListParameterArray<float> LeftTraceArray
        {
            get
            {
                return m_LeftTraceArray;
            }
            set
            {
                m_LeftTraceArray = value;
            }
        }
        public Keysight.SA.Data.SAListParameterArray<float> RightTraceArray
        {
            get
            {
                return m_RightTraceArray;
            }
            set
            {
                m_RightTraceArray = value;
            }
        }

        /// <summary>
        /// Plot buffers owned by this view and passed to Traces[0].Update on each draw.
        /// </summary>
        public SpannedArray<float> LowerSpectrumTrace
        {
            get
            {
                return m_lowerSpectrumTrace;
            }
            set
            {
                m_lowerSpectrumTrace = value;
            }
        }

        public SpannedArray<float> UpperSpectrumTrace
        {
            get
            {
                return m_upperSpectrumTrace;
            }
            set
            {
                m_upperSpectrumTrace = value;
            }
        }

        public Keysight.SA.Data.IDoubleParameter ChannelPowerResult
        {
            get
            {
                return m_channelPowerResult;
            }
            set
            {
                m_channelPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter OverallShouAttenResult
        {
            get
            {
                return m_overallShouAttenResult;
            }
            set
            {
                m_overallShouAttenResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerShouAttenResult
        {
            get
            {
                return m_lowerShouAttenResult;
            }
            set
            {
                m_lowerShouAttenResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperShouAttenResult
        {
            get
            {
                return m_upperShouAttenResult;
            }
            set
            {
                m_upperShouAttenResult = value;
            }
        }
        /// <summary>
        /// Max shoulder power is shown through its formatted string. Max shoulder frequency is
        /// scaled to a unit and also turned into an offset from center.
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter LowerMaxShouPowerResult
        {
            get
            {
                return m_lowerMaxShouPowerResult;
            }
            set
            {
                m_lowerMaxShouPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerMaxShouFreqResult
        {
            get
            {
                return m_lowerMaxShouFreqResult;
            }
            set
            {
                m_lowerMaxShouFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperMaxShouPowerResult
        {
            get
            {
                return m_upperMaxShouPowerResult;
            }
            set
            {
                m_upperMaxShouPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperMaxShouFreqResult
        {
            get
            {
                return m_upperMaxShouFreqResult;
            }
            set
            {
                m_upperMaxShouFreqResult = value;
            }
        }
        /// <summary>
        /// Edge power sets the horizontal line and the arrow end of each bar. The lower edge
        /// frequency ends the left horizontal line, and the upper edge frequency starts the right
        /// one.
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter LowerEdgePowerResult
        {
            get
            {
                return m_lowerEdgePowerResult;
            }
            set
            {
                m_lowerEdgePowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerEdgeFreqResult
        {
            get
            {
                return m_lowerEdgeFreqResult;
            }
            set
            {
                m_lowerEdgeFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperEdgePowerResult
        {
            get
            {
                return m_upperEdgePowerResult;
            }
            set
            {
                m_upperEdgePowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperEdgeFreqResult
        {
            get
            {
                return m_upperEdgeFreqResult;
            }
            set
            {
                m_upperEdgeFreqResult = value;
            }
        }
        /// <summary>
        /// The parallel-line Begin and End points set each bar's L line, and the Mid point is where
        /// its arrow starts.
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter LowerParallelLineBeginFreqResult
        {
            get
            {
                return m_lowerParallelLineBeginFreqResult;
            }
            set
            {
                m_lowerParallelLineBeginFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerParallelLineBeginPowerResult
        {
            get
            {
                return m_lowerParallelLineBeginPowerResult;
            }
            set
            {
                m_lowerParallelLineBeginPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerParallelLineEndFreqResult
        {
            get
            {
                return m_lowerParallelLineEndFreqResult;
            }
            set
            {
                m_lowerParallelLineEndFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerParallelLineEndPowerResult
        {
            get
            {
                return m_lowerParallelLineEndPowerResult;
            }
            set
            {
                m_lowerParallelLineEndPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerParallelLineMidFreqResult
        {
            get
            {
                return m_lowerParallelLineMidFreqResult;
            }
            set
            {
                m_lowerParallelLineMidFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter LowerParallelLineMidPowerResult
        {
            get
            {
                return m_lowerParallelLineMidPowerResult;
            }
            set
            {
                m_lowerParallelLineMidPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperParallelLineBeginFreqResult
        {
            get
            {
                return m_upperParallelLineBeginFreqResult;
            }
            set
            {
                m_upperParallelLineBeginFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperParallelLineBeginPowerResult
        {
            get
            {
                return m_upperParallelLineBeginPowerResult;
            }
            set
            {
                m_upperParallelLineBeginPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperParallelLineEndFreqResult
        {
            get
            {
                return m_upperParallelLineEndFreqResult;
            }
            set
            {
                m_upperParallelLineEndFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperParallelLineEndPowerResult
        {
            get
            {
                return m_upperParallelLineEndPowerResult;
            }
            set
            {
                m_upperParallelLineEndPowerResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperParallelLineMidFreqResult
        {
            get
            {
                return m_upperParallelLineMidFreqResult;
            }
            set
            {
                m_upperParallelLineMidFreqResult = value;
            }
        }
        public Keysight.SA.Data.IDoubleParameter UpperParallelLineMidPowerResult
        {
            get
            {
                return m_upperParallelLineMidPowerResult;
            }
            set
            {
                m_upperParallelLineMidPowerResult = value;
            }
        }

        protected override void OnSweepControlPanelActive(object sender, EventArgs e)
        {
            // Assigns help context ids to the sweep control panel and its items when the sender is
            // that panel type; any other sender is ignored.
            ChpSweepControlPanelInfo panel = sender as ChpSweepControlPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 6052;
                panel.SweepTime.HelpContext = 6023;
                panel.SweepSetup.HelpContext = 6056;
                panel.Pause.HelpContext = 6057;
                panel.Points.HelpContext = 6033;
            }
        }

        protected override void OnSweepSetupPanelActive(object sender, EventArgs e)
        {
            // Same pattern for the sweep setup panel and its sweep-time rules item.
            ChpSweepSetupPanelInfo panel = sender as ChpSweepSetupPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 6056;
                panel.SweepTimeRules.HelpContext = 6024;
            }
        }

        /// <summary>
        /// Empty override: the base version is not called, so no help map ids are assigned here.
        /// </summary>
        protected override void AssignHelpMapIds()
        {
        }
    }
}
