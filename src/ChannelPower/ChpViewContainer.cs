/*
 * A Windows Forms view for a channel power measurement. It reads its settings and results as named
 * parameters from the measurement's data dictionary and picks a measurement bar for the active
 * MeasMode. It also builds a spectrum graph with a bar-graph overlay, a gate graph and a result
 * panel, then places them in a splitter layout. Change handlers registered with
 * EventConnectionManager queue their work through ControlsHelper.SafeBeginInvoke to refresh the
 * graph's annotations and axes. DrawResults runs under the measurement's SyncRoot: it uses up the
 * data-ready flag, sets the PASS/FAIL cell, pushes traces and metrics, then raises TraceRefreshed.
 * Hard-key overrides open the matching soft panels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Keysight.Ccl.Api.UI;
using Xsa.Presentation.DrawEngineBase;
using Microsoft.Win32;
using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using InstrumentServiceProvider = Agilent.SA.InstInterfaces.InstrumentServiceProvider;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ChannelPower
{
    [DesignerCategory("")]//to dispaly winform control in UI designer of VS
	public class ChpViewContainer : Agilent.SA.Application.Controls.MeasurementViewContainer
	{
		#region UI controls
		/// <summary>
		/// Built per mode by CreateMeasurementBar. DrawResults writes the PASS/FAIL text into its
		/// CellAB cell, and Dispose detaches and disposes it.
		/// </summary>
		protected CommonMeasBar m_measBar;
        #endregion UI controls

		#region Instance Variables

		/// <summary>
		/// Looked up with SafeGetIfExists, so it stays null when the dictionary has no radio
		/// standard; the handler is attached only when it is non-null.
		/// </summary>
		private IEnumParameter m_radioStandard = null;
        /// <summary>
        /// Channel power value, fed to the bar graph in UpdateBarValue and, as formatted text, to
        /// the result metrics in UpdateMetircs.
        /// </summary>
        private IDoubleParameter m_chpResult = null;
        /// <summary>
        /// Power spectral density value; only its formatted string reaches the result metrics.
        /// </summary>
        private IDoubleParameter m_psdResult = null;
        /// <summary>
        /// Copied into the result metrics' PSD fail flag on each metrics update.
        /// </summary>
        protected IBooleanParameter m_PSDLimitFail = null;
        /// <summary>
        /// Copied into the result metrics' power fail flag on each metrics update.
        /// </summary>
        protected IBooleanParameter m_PowerLimitFail = null;
		/// <summary>
		/// "Limit State". When true, DrawResults shows PASS or FAIL from m_passFailStatus in every
		/// mode, ahead of the per-mode rules.
		/// </summary>
		private IBooleanParameter m_activatePassFail = null;
        /// <summary>
        /// "Black PassFail". When true and limits are off, modes outside the hidden-cell list show
        /// a blank cell instead of PASS/FAIL.
        /// </summary>
        protected IBooleanParameter m_blackPassFail = null;
        protected IBooleanParameter m_passFailStatus = null;
        /// <summary>
        /// "ResultDataReady". DrawResults clears it before drawing, so each new result set is
        /// pushed to the controls once.
        /// </summary>
        protected IBooleanParameter m_isDataReady = null;
        /// <summary>
        /// Raised at the end of every DrawResults call, whether or not new data arrived. The
        /// constructor subscribes the marker UI handler to it.
        /// </summary>
        public EventHandler TraceRefreshed;

		/// <summary>
		/// The same object as the constructor argument, cast once so the mode, SyncRoot and trace
		/// holders can be reached without repeated casts.
		/// </summary>
		protected ChpMeasurement m_theMeasurement = null;
		/// <summary>
		/// The measurement's data dictionary. Every parameter in this view is fetched from it by
		/// its string key.
		/// </summary>
		protected IDataDictionary m_data = null;
        protected SOAppsTerminationProvider m_yUnitTermProvider;

        /// <summary>
        /// Assigned in AddDisplays and again in InitializeDataObject. Mode checks in the
        /// constructor, DrawResults and the key handlers read it.
        /// </summary>
        protected IEnumParameter m_measMode;
        protected IEnumParameter m_filterType;
        protected IBooleanParameter m_ifGainAutoState;
        protected IBooleanParameter m_ifGainOnOff;

        /// <summary>
        /// Gate graph container. Created in AddDisplays, placed only in the gate layout, and
        /// updated in UpdateResults while GateView is on.
        /// </summary>
        protected CommonGateResultControl m_gateControl = null;
        /// <summary>
        /// Mirrors the GateView parameter. AddChpControls and SetSize use it to choose between the
        /// two layouts and their height splits.
        /// </summary>
        protected bool _showGateLayout = false;
        protected IBooleanParameter m_sweepGateView;

        /// <summary>
        /// Stays null for the four modes that take the BindingMarkerForVideoApps path, so every use
        /// checks for null.
        /// </summary>
        protected ChpMarkerUIHandler m_ChpMarkerUIHandler;

        private System.ComponentModel.Container components;

		#endregion Instance Variables

        #region Specifically used by CLeqBlocks app
        /// <summary>
        /// Integration bandwidth. It sets the bar graph's reference bandwidth and picks the unit
        /// for the bandwidth shown in the result metrics.
        /// </summary>
        public IFrequencyParameter IntegBW { get; set; }
        public IEnumParameter PsdUnit { get; private set; }
        public IBooleanParameter DirtyMarkerFlag { get; set; }
        /// <summary>
        /// Result trace array. Entry 0 feeds the spectrum trace and entry 1 feeds the limit line
        /// (graph trace 1).
        /// </summary>
        public SAListParameterArray<float> TraceArray { get; private set; }
        /// <summary>
        /// Help context for the blank Marker-To panel. It is protected and not readonly, so derived
        /// classes may assign another value.
        /// </summary>
        protected int MarkerToHelpContext = 6060;
        /// <summary>
        /// Help context for the blank Marker Function panel opened by ProcessMarkerFunctionKey.
        /// </summary>
        protected int MarkerFunctionHelpContext = 6032;
        #endregion

		#region Construction

		/// <summary>
		/// Only reachable from inside the class. The public constructor is the one that wires up
		/// data, controls and handlers.
		/// </summary>
		private ChpViewContainer() : base()
		{}

        /// <summary>
        /// Create the ChpViewContainer and pass its reference to its
        /// panel as Parent so we get events from the panel.
        /// </summary>
        /// <param name="theMeas">Measurement that is passed in via ViewAssociation</param>
        /// <param name="parentView">Panel that this view container is reparented to</param>
        public ChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_theMeasurement = (ChpMeasurement)theMeas;//Store this value for later use

            // Read from the measurement directly because m_data is not assigned until after the
            // bar and associations are set up.
            IEnumParameter measMode = m_theMeasurement.DataDictionary["MeasMode"] as IEnumParameter;
            CreateMeasurementBar();
            Controls.Add(m_measBar);
            // The measurement bar is assigned here first because CreateSoftPanels and the later
            // MeasurementBar assignment rely on it being set.
            _measurementBar = m_measBar;//set View.MeasurementBar to save the old ChpMode.
            Name = "ViewContainer";
            Size = new Size(872, 544);

            UpdateAssociations();
            // From here on m_data is the dictionary that every Initialize and update method reads.
            m_data = ((IDataContainer)m_theMeasurement).DataDictionary;

            //Used for the Splitter control implementation
            UseSplitterLayout();
            // Order matters. AddDisplays creates GraphControl, which the handlers registered in
            // InitializeDataObject use. InitializeDataObject fills CenterFrequency, Span, Rbw and
            // the other properties that InitializeGraph reads, so swapping these calls
            // dereferences nulls.
            AddDisplays();
            InitializeDataObject();
            InitializeGraph();

          
            CreateSoftPanels();
            MeasurementBar = m_measBar;//Needed the View.MeasurementBar to be set first
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.AddGateState(EventConnectionManager);
            // The PASS/FAIL cell stays hidden until the first DrawResults call with ready data
            // decides what to show.
            m_measBar.UseCellAB = false;

            // These four modes bind markers through the BindingMarkerForVideoApps override, so
            // m_ChpMarkerUIHandler stays null for them; ProcessMarkerKey skips it in that case.
            if ((MeasMode)measMode.Value == MeasMode.CLeqBlocks
                || (MeasMode)measMode.Value == MeasMode.UmtsPowerControl
                || (MeasMode)measMode.Value == MeasMode.GsmPowerRamping
                || (MeasMode)measMode.Value == MeasMode.GsmPowerLevels)
            {
                BindingMarkerForVideoApps();
            }
            else
            {
                // Other modes get a marker UI handler tied to the panel and graph. Hooking it to
                // TraceRefreshed refreshes marker info after each draw.
                m_ChpMarkerUIHandler = new ChpMarkerUIHandler(this, parentView.PanelBase, (ChpMeasurementBase)theMeas, GraphControl);
                TraceRefreshed += m_ChpMarkerUIHandler.SpectrumGraphView_TraceRefreshed;
            }
      
            // The y-unit termination provider reads the same dictionary and becomes this view's
            // TerminationProvider.
            m_yUnitTermProvider = new SOAppsTerminationProvider(m_data);
            TerminationProvider = m_yUnitTermProvider;

            // Overridable hook (empty here) for derived views to set help map ids before the
            // default panel is built.
            AssignHelpMapIds();
            // The default panel is the frequency panel. Its second flag is true in every mode
            // except Wimax, and its third is true only in Spectrum; ProcessFrequencyKey builds the
            // same context.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                                                      Measurement, (MeasMode)m_measMode.Value != MeasMode.Wimax, (MeasMode)m_measMode.Value == MeasMode.Spectrum);

            // Builds or selects the layout for the current gate-view state and sizes its controls.
            // It needs GraphControl and m_gateControl from AddDisplays.
            UpdateLayout();

            IsDynamic = true;
        }

        /// <summary>
        /// Chooses the bar class and its constructor flags from MeasMode. ModBand and ModBandWithIQ
        /// share the LteAdvMeasBar; modes without a case get the five-argument CommonMeasBar.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            IEnumParameter measMode = m_theMeasurement.DataDictionary["MeasMode"] as IEnumParameter;
            switch ((MeasMode)measMode.Value)
            {
                case MeasMode.ACLR:
                    m_measBar = new CommonMeasBar(m_theMeasurement, false, true, true);
                    break;
                case MeasMode.Msr:
                    m_measBar = new MsrMeasBar(Measurement);
                    break;
                case MeasMode.Wimax:
                    m_measBar = new WimaxMeasBar(m_theMeasurement, false, true, true);
                    break;
                case MeasMode.Cdma2k:
                    m_measBar = new Cdma2kMeasBar(m_theMeasurement, true, true, true);
                    break;

                case MeasMode.Cdma1xEVDO:
                    m_measBar = new Cdma1xEVDOMeasBar(m_theMeasurement, true, true, true);
                    break;
                case MeasMode.Wlan:
                    m_measBar = new WlanMeasBar(m_theMeasurement);
                    break;
                case MeasMode.ModBandWithIQ:
                case MeasMode.ModBand:
                    m_measBar = new LteAdvMeasBar(m_theMeasurement,true,false);
                    break;
                default:
                    m_measBar = new CommonMeasBar(m_theMeasurement, true, false, false, true, true);
                    break;
            }
        }

        #endregion Construction

        #region Cleanup

        /// <summary>
        /// Unhooks the marker handler before the other controls are torn down. Fields are set to
        /// null so later null checks, such as in UpdateMetircs and OnDirtyMarkerFlag_ValueChanged,
        /// treat the controls as gone.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if(m_ChpMarkerUIHandler != null)
				{
					// Removed from TraceRefreshed before DisconnectEvents, so a DrawResults call
					// still pending cannot reach a handler that is being disconnected.
					TraceRefreshed -= m_ChpMarkerUIHandler.SpectrumGraphView_TraceRefreshed;
					m_ChpMarkerUIHandler.DisconnectEvents();
					m_ChpMarkerUIHandler = null;
				}
				if(components != null)
				{
					components.Dispose();
				}
				if (m_measBar != null)
				{
					m_measBar.ActiveFunction.SelectedObject = null; //eliminate connection!
					m_measBar.Dispose();
				}

                if (m_gateControl != null)
                {
                    m_gateControl.Dispose();
                    m_gateControl = null;
                }
                // The graph is disposed and its property cleared. Code that dereferences
                // GraphControl without a check would throw after this point.
                if (GraphControl != null)
                {
                    GraphControl.Dispose();
                    GraphControl = null;
                }
                if (ChpResultControl != null)
                {
                    ChpResultControl.Dispose();
                    ChpResultControl = null;
                }
			}
			
			base.Dispose( disposing );
		}

        /// <summary>
        /// Called from OnVisibleChanged when the view is hidden. It releases the spectrum graph's
        /// trace resources.
        /// </summary>
        protected virtual void ReleaseResources()
        {
            GraphControl.ChpSpectrumGraph.Traces.ReleaseResources();
        }

		#endregion Cleanup

        #region Intialize Data

        /// <summary>
        /// Each optional parameter is assigned only when SafeGet finds it, so a missing entry
        /// leaves the earlier value (for MeasMode, the one from AddDisplays). Handlers are attached
        /// as the parameters are fetched.
        /// </summary>
        protected virtual void InitializeDataObject()
        {
            if (m_data.SafeGet<IEnumParameter>("MeasMode") != null)
            {
                m_measMode = m_data.SafeGet<IEnumParameter>("MeasMode");
            }

            if (m_data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape") != null)
            {
                m_filterType = m_data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            }

            if (m_data.SafeGet<IBooleanParameter>("IFGainAuto") != null){
                m_ifGainAutoState = m_data.SafeGet<IBooleanParameter>("IFGainAuto");
            }

            if (m_data.SafeGet<IBooleanParameter>("IFGain") != null){
                m_ifGainOnOff = m_data.SafeGet<IBooleanParameter>("IFGain");
            }

            CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");      

            //Attach event handlers 
            IEnumParameter mode = m_data.SafeGet<IEnumParameter>("MeasMode");
            // In Spectrum mode the view follows "Center Frequency UI" and "Frequency Offset", each
            // null-checked. Other modes subscribe to "Center Frequency" itself.
            if (mode != null && (MeasMode)mode.Value == MeasMode.Spectrum)
            {
                // Use a different Center frequency for UI in Spectrum mode to fix FA S1D defect. 
                IFrequencyParameter centerFreqUI = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                if (centerFreqUI != null)
                {
                    EventConnectionManager.Add(centerFreqUI, this.OnCenterFrequencyValueChanged);
                }
                IFrequencyParameter freqOffset = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
                if (freqOffset != null)
                {
                    EventConnectionManager.Add(freqOffset, this.OnFrequencyOffsetValueChanged);
                }
            }
            else
            {
                EventConnectionManager.Add(CenterFrequency, this.OnCenterFrequencyValueChanged);
            }

            // Span and the bandwidth, reference and scale parameters each get a handler that
            // updates the matching graph setting or axis range.
            Span = m_data.SafeGet<IFrequencyParameter>("Span");
            EventConnectionManager.Add(Span, this.OnSpanValueChanged);

            Rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            EventConnectionManager.Add(Rbw, OnResBWValueChanged);

            ResBwAuto = m_data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            EventConnectionManager.Add(ResBwAuto, OnResBWAutoManValueChanged);

            VideoBw = m_data.SafeGet<IFrequencyParameter>("Video Bandwidth");
            EventConnectionManager.Add(VideoBw, OnVideoBWValueChanged);

            VideoBwAutoMan = m_data.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
            EventConnectionManager.Add(VideoBwAutoMan, OnVideoBWAutoManValueChanged);

            YRefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            EventConnectionManager.Add(YRefValue, OnYRefValueValueChanged);

            YScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            EventConnectionManager.Add(YScalePerDiv, OnYScalePerDivValueChanged);

            YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            EventConnectionManager.Add(YRefPosition, OnYRefPositionValueChanged);

            var refOffsetTest = m_data["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            // The reference level offset is optional. When it is absent, RefLevelOffset stays null
            // and OnYRefOffsetChanged does nothing.
            if (m_data.Contains("ReferenceLevelOffset"))
            {
                RefLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
                EventConnectionManager.Add(RefLevelOffset, OnYRefOffsetChanged);
            }

            SweepTime = m_data.SafeGet<ITimeParameter>("Sweep Time");
            EventConnectionManager.Add(SweepTime, OnSweepTimeValueChanged);

            SweepTimeAutoMan = m_data.SafeGet<IBooleanParameter>("Sweep Time Auto");
            EventConnectionManager.Add(SweepTimeAutoMan, OnSweepTimeAutoManValueChanged);

            SweepTypeUi = m_data.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            EventConnectionManager.Add(SweepTypeUi, OnSweepTypeValueChanged);

            // _showGateLayout is seeded here, before the constructor's UpdateLayout call, so the
            // first layout matches the current GateView value.
            m_sweepGateView = m_data.SafeGet<IBooleanParameter>("GateView");
            _showGateLayout = m_sweepGateView.Value;
            EventConnectionManager.Add(m_sweepGateView, this.OnSweepGateViewChanged);

            m_activatePassFail = m_data.SafeGet<IBooleanParameter>("Limit State");
            m_passFailStatus = m_data.SafeGet<IBooleanParameter>("PassFailStatus");
            m_isDataReady = m_data.SafeGet<IBooleanParameter>("ResultDataReady");
            m_blackPassFail = m_data.SafeGet<IBooleanParameter>("Black PassFail");
            // Optional parameter, read with SafeGetIfExists; the handler is attached only when it
            // is found.
            m_radioStandard = m_data.SafeGetIfExists<IEnumParameter>(Agilent.SA.Names.RadioStandard);
            if (m_radioStandard != null){
                EventConnectionManager.Add(m_radioStandard, RadioStandard_ValueChanged);
            }
            //Specifically used by CLeqBlocks app
            IntegBW = m_data.SafeGet<IFrequencyParameter>("Integ BW");
            EventConnectionManager.Add(IntegBW, OnIntegBWValueChanged);

            // No handler is attached; UpdateMetircs reads the PSD unit on each metrics update.
            PsdUnit = m_data.SafeGet<IEnumParameter>("PSD Unit");

            // The handler toggles the dirty-marker indicator on both the graph and the result
            // metrics.
            DirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            EventConnectionManager.Add(DirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            // Trace data the graph reads in UpdateSpectrumTraceData and UpdateLimitLine.
            TraceArray = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            // Result values and limit flags are read only. Updates reach the view through
            // DrawResults rather than through handlers.
            m_chpResult = m_data.SafeGet<IDoubleParameter>("ChannelPowerResult");
            m_psdResult = m_data.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            m_PSDLimitFail = m_data.SafeGet<IBooleanParameter>("PSD Limit Fail");
            m_PowerLimitFail = m_data.SafeGet<IBooleanParameter>("Power Limit Fail");
        }
        #endregion

        #region Intialize Graph

        /// <summary>
        /// Sets the graph's start and stop frequency to center minus and plus half the span. For
        /// example, a 1 GHz center with a 10 MHz span gives 995 MHz to 1.005 GHz.
        /// </summary>
        protected virtual void InitializeGraph()
        {
            //Set Frequency
            GraphControl.ChpSpectrumGraph.StartFreq = CenterFrequency.Value - Span.Value / 2;
            GraphControl.ChpSpectrumGraph.StopFreq = CenterFrequency.Value + Span.Value / 2;
            // Set FreqOffset.
            IFrequencyParameter freqOffset = m_data.SafeGetIfExists<IFrequencyParameter>("Frequency Offset");
            // The frequency offset annotation is set only if that parameter exists in the
            // dictionary.
            if (freqOffset != null)
                SetFrequencyOffsetAnnotation(freqOffset);

            //Set Y-Range
            GraphControl.ChpSpectrumGraph.YRef.UseExternalFormat = true;
            GraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;

            //Set RBW for ChpSpectrumGraph (used by bar graph)
            GraphControl.ChpSpectrumGraph.Rbw = Rbw.Value;
            // RBW, VBW and sweep time values go to the graph first, then the annotation names are
            // set to their auto or manual forms.
            UpdateResBWAutoMan();

            //Set VBW for ChpSpectrumGraph        
            GraphControl.ChpSpectrumGraph.Vbw = VideoBw.Value;
            UpdateVideoBWAutoMan();

            //Set SweepTime for ChpSpectrumGraph
            GraphControl.ChpSpectrumGraph.SweepTime = SweepTime.Value;
            UpdateSweepTimeAutoMan();

            // The bar graph is reset to exactly one carrier entry. UpdateBarValue, UpdateIntegBW
            // and the center-frequency handler all write to index 0.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new Agilent.SA.Graph.ChannelPower.ResultsPerCarrier());

            // Called with null arguments just to set the initial sweep-time annotation. Its work
            // is queued, so it runs after this method returns.
            OnSweepTypeValueChanged(this, null);
            // Recomputes the X range (using the UI center frequency in Spectrum mode) and the Y
            // range from the reference level, scale and reference position.
            CalculateSpectrumXRange();
            CalculateSpectrumYRange();
            // The carrier's X comes from "Center Frequency" in every mode, even when the X range
            // uses "Center Frequency UI".
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterFrequency.Value;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = IntegBW.Value;

            // The bar body is hidden while the bar graph and its arrow stay visible.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.BarVisible = false;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = true;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = true;
        }

        #endregion

        #region Update Display

        #region Create Soft Panels and their Associated Contexts

        /// <summary>
        /// Overridable hook; here it only turns on automatic soft panel control.
        /// </summary>
        protected virtual void CreateSoftPanels()
        {
            SetSoftPanelAutoControl(true);
        }

        #endregion Create Soft Panels and their Associated Contexts

        #endregion

        #region TraceDataManager.IFeedTraceDataProcessing

        /// <summary>
        /// Creates the gate, graph and result controls that the layout later arranges. The result
        /// control is not created for ModBand, ModBandWithIQ, Wlan and Msr, so ChpResultControl is
        /// null in those modes and its users check for null.
        /// </summary>
        protected virtual void AddDisplays()
        {
            m_gateControl = new CommonGateResultControl(m_data);
            m_gateControl.Name = m_gateControl.ResultName = "GateCotrol";

            //Container control for all Display controls
            GraphControl = new ChpGraphControl(m_data);
            GraphControl.Name = GraphControl.ResultName = "GraphControl";

            // Assigned here because AddDisplays runs before InitializeDataObject, and the mode
            // check below needs it.
            m_measMode = m_data.SafeGet<IEnumParameter>("MeasMode");
            if ((MeasMode)m_measMode.Value != MeasMode.ModBand
                && (MeasMode)m_measMode.Value != MeasMode.ModBandWithIQ
                && (MeasMode)m_measMode.Value != MeasMode.Wlan
                && (MeasMode)m_measMode.Value != MeasMode.Msr )
            { 
                ChpResultControl = new ChpResultControl();
                ChpResultControl.Name = ChpResultControl.ResultName = "ChpResultControl";
            }
        }

        /// <summary>
        /// Only the hide transition is handled here.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Calls ReleaseResources when the view becomes hidden.
            base.OnVisibleChanged(e);
            if(!Visible)
                ReleaseResources();
        }

        /// <summary>
        /// Opens the same frequency panel context the constructor sets as DefaultPanel, with the
        /// same mode-dependent flags.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                                                              Measurement, (MeasMode)m_measMode.Value != MeasMode.Wimax, (MeasMode)m_measMode.Value == MeasMode.Spectrum));

        }

        /// <summary>
        /// The span panel gets this view as its argument.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo(typeof(ChpSpanPanelInfo),
                new object[] { this}) );
        }

        /// <summary>
        /// The measurement setup panel gets the measurement itself.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), 
                new object[] { m_theMeasurement }));
        }

        protected override void ProcessMarkerKey()
        {
            // The marker panel gets the help-context arrays labelled in the line comments: six
            // entries for the main menu (one of them -1), one for type, and thirteen each for
            // trace and spacing. The normal-display array is null and the final flag is false.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                            new object[] { new int[] {6080, 6034, 6034, 6034, -1, 6039 }, //main
                                            new int[] { 6059 },  //type
                                            new int[] { 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062 },//trace
                                            new int[] { 6038,6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038 },//space
                                            null, // Array of HelpContexts for Normal Marker Display
                                            false
                            }
            ));
            // The constructor leaves the marker UI handler null for the video
            // application modes.
            if (m_ChpMarkerUIHandler != null)
                m_ChpMarkerUIHandler.MarkerHKeyPressed();
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo),
                    new object[] { this }
            ));
        }

        /// <summary>
        /// Shows a blank Peak Search panel, then at once runs a peak search through the
        /// measurement's marker handler.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.PeakSearch, 6042 }));
            (m_theMeasurement as ChpMeasurementBase).MarkerHandler.PeakSearch();
        }

        /// <summary>
        /// Passed as an activation callback by ProcessSweepKey. It sets help contexts only when the
        /// sender is a ChpSweepControlPanelInfo and does nothing otherwise.
        /// </summary>
        protected virtual void OnSweepControlPanelActive(object sender, EventArgs e)
        {
            ChpSweepControlPanelInfo panel = sender as ChpSweepControlPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 6052;
                panel.SweepTime.HelpContext = 6023;
                panel.SweepSetup.HelpContext = 6056;
                panel.Pause.HelpContext = 6057;
                panel.Gate.HelpContext = 6029;
                panel.Points.HelpContext = 6033;
            }

        }

        /// <summary>
        /// Second activation callback from ProcessSweepKey, for the sweep setup sub-panel.
        /// </summary>
        protected virtual void OnSweepSetupPanelActive(object sender, EventArgs e)
        {
            ChpSweepSetupPanelInfo panel = sender as ChpSweepSetupPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 6056;
                panel.SweepTimeRules.HelpContext = 6024;
            }
        }

        /// <summary>
        /// Activation callback from ProcessTraceKey. The four trace modes share one help context,
        /// and six ids are bound through BindHelpContext.
        /// </summary>
        protected void OnTraceDetectorPanelActive(object sender, EventArgs ea)
        {
            TraceDetectorPanelInfo panel = sender as TraceDetectorPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 6048;
                panel.ClearWriteInfo.HelpContext = 6028;
                panel.AverageInfo.HelpContext = 6028;
                panel.MaxHoldInfo.HelpContext = 6028;
                panel.MinHoldInfo.HelpContext = 6028;
                panel.BindHelpContext(new int[] { 
                                6058,
                                6007,
                                6008,
                                -1,
                                -1,
                                -1
                    });
            }
        }

        /// <summary>
        /// The base handler runs first. This view's bandwidth panel context is set after it.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ChpBandwidthPanelInfo)));
        }

        /// <summary>
        /// Activation callback passed by ProcessAmplitudeKey. It sets help contexts for the
        /// amplitude panel and its keys.
        /// </summary>
        protected void OnAmpYScalePanel_Activated(Object sender, EventArgs ea)
        {
            ChpAmpYScalePanelInfo panel = sender as ChpAmpYScalePanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 6045;
                panel.RefValue.HelpContext = 6002;
                panel.ScalePerDiv.HelpContext = 6003;
                panel.RefPosition.HelpContext = 6004;
                panel.AutoScaling.HelpContext = 6005;
                panel.Attenuation.HelpContext = 6053;
                panel.InternalPreamp.HelpContext = 6054;
            }
        }


        #endregion

        #region Draw and Update

        /// <summary>
        /// Holds the measurement's SyncRoot for the whole read, so the ready flag, pass/fail flags
        /// and results are taken as one consistent set. Without new data it only raises
        /// TraceRefreshed.
        /// </summary>
        protected override void DrawResults()
		{
            lock (m_theMeasurement.SyncRoot)
            {
                if (m_isDataReady.Value)
                {
                    // Cleared before the controls are updated. A later call without new data skips
                    // straight to TraceRefreshed.
                    m_isDataReady.Value = false;
                    // With limits on, the cell always shows PASS or FAIL from PassFailStatus,
                    // whatever the mode.
                    if (m_activatePassFail.Value)
                    {
                        m_measBar.UseCellAB = true;
                        if (m_passFailStatus.Value)
                        {
                            m_measBar.CellAB = "PASS";
                        }
                        else
                        {
                            m_measBar.CellAB = "FAIL";

                        }
                    }

                    //Pester Specially used by VideoApps. Display nothing for VideoApps.
                    else if ((MeasMode)m_measMode.Value == MeasMode.CLeqBlocks
                        || (MeasMode)m_measMode.Value == MeasMode.UmtsPowerControl
                        || (MeasMode)m_measMode.Value == MeasMode.GsmPowerRamping
                        || (MeasMode)m_measMode.Value == MeasMode.GsmPowerLevels
                        || (MeasMode)m_measMode.Value == MeasMode.ModBand
                        || (MeasMode)m_measMode.Value == MeasMode.ModBandWithIQ)
                    {
                        // The cell is emptied and hidden for these six modes when limits are off.
                        m_measBar.CellAB = " ";
                        m_measBar.UseCellAB = false;
                    }
                    else
                    {
                        // In other modes with limits off, the cell is shown. Black PassFail blanks
                        // it; otherwise PassFailStatus picks the text. Example: ACLR with Black
                        // PassFail false and status true shows "PASS".
                        m_measBar.UseCellAB = true;
                        if (m_blackPassFail.Value)
                        {
                            m_measBar.CellAB = " ";
                        }
                        else if (m_passFailStatus.Value)
                        {
                            m_measBar.CellAB = "PASS";
                        }
                        else
                        {
                            m_measBar.CellAB = "FAIL";
                        }
                    }

                    // Virtual hook; the base version calls UpdateResults.
                    UpdateView();
                }

                //pester Refresh the mkr info display.
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
		}

        /// <summary>
        /// Overridable step between consuming the ready flag and redrawing.
        /// </summary>
        protected virtual void UpdateView()
        {
            UpdateResults();
        }

        /// <summary>
        /// Updates the gate graph only while GateView is on and the gate trace holds data. It then
        /// updates the spectrum and metrics, and refreshes the gate graph last.
        /// </summary>
        public void UpdateResults()
        {
            //update gate control
            if (m_sweepGateView.Value)
            {
                var gateViewTrace = m_data.SafeGet<SAListParameter<float>>("GateViewTrace");
                if (gateViewTrace.Value.Length != 0)
                {
                    // X step per point is sweep time divided by DataAmount minus 1. For example, a
                    // 1 ms sweep over 1001 points gives 1 µs per point, starting at
                    // GateViewStartTime.
                    m_gateControl.m_gateGraph.SweepTime = m_theMeasurement.ZeroSpanTraceHolder.SweepTime;
                    m_gateControl.m_gateGraph.SelectedTraceData.Update(((ITimeParameter)m_data.SafeGet("GateViewStartTime")).Value,
                                                                       m_theMeasurement.ZeroSpanTraceHolder.SweepTime /
                                                                       (m_theMeasurement.ZeroSpanTraceHolder.DataAmount - 1),
                                                                       gateViewTrace.Value,
                                                                       m_theMeasurement.ZeroSpanTraceHolder.DataAmount,
                                                                       m_theMeasurement.ZeroSpanTraceHolder.NumberOfValidPoints);
                    // When EnableUnseenTrace is set, the gate sync trace is drawn as gate-graph
                    // trace 1 on the same time axis; otherwise that trace is switched off.
                    if (m_theMeasurement.ZeroSpanTraceHolder.EnableUnseenTrace)
                    {
                        m_gateControl.m_gateGraph.Traces[1].On = true;
                        var gateSyncTrace = m_data.SafeGet<SAListParameter<float>>("GateSyncTrace");
                        m_gateControl.m_gateGraph.Traces[1].Update(((ITimeParameter)m_data.SafeGet("GateViewStartTime")).Value,
                                                                    m_theMeasurement.ZeroSpanTraceHolder.SweepTime /
                                                                    (m_theMeasurement.ZeroSpanTraceHolder.DataAmount - 1),
                                                                    gateSyncTrace.Value,
                                                                    m_theMeasurement.ZeroSpanTraceHolder.DataAmount,
                                                                    m_theMeasurement.ZeroSpanTraceHolder.DataAmount);
                    }
                    else
                    {
                        m_gateControl.m_gateGraph.Traces[1].On = false;
                    }
                }
            }

            UpdateTrace();
            UpdateMetircs();
            // The gate graph is refreshed only while GateView is on, after its trace data was
            // updated above.
            if (m_sweepGateView.Value)
            {
                
                m_gateControl.m_gateGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.TraceCurrent);
                m_gateControl.m_gateGraph.Invalidate(false);
            }

        }


        /// <summary>
        /// Passes the spectrum and limit-line updaters to ChpTraceUpdateUtil with the dictionary,
        /// which decides how to apply them. It then sets the bar value and refreshes the whole
        /// graph and its current trace.
        /// </summary>
        protected virtual void UpdateTrace()
        {
            ChpTraceUpdateUtil.UpdateTraceUtil(UpdateSpectrumTraceData, UpdateLimitLine, m_data);

            UpdateBarValue();

            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.TraceCurrent);

        }

        /// <summary>
        /// Writes the channel power result into the single carrier entry created by
        /// InitializeGraph.
        /// </summary>
        private void UpdateBarValue()
        {
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].Value = m_chpResult.Value;
        }



        /// <summary>
        /// Draws TraceArray entry 1 as graph trace 1. The frequency step comes from the result
        /// trace holder: span divided by points minus 1, so a 10 MHz span over 1001 points gives 10
        /// kHz. The point counts come from the array length.
        /// </summary>
        private void UpdateLimitLine()
        {
       
            GraphControl.ChpSpectrumGraph.Traces[1].Update(m_theMeasurement.ResultTraceHolder.StartFrequency,
                                          m_theMeasurement.ResultTraceHolder.Span / (m_theMeasurement.ResultTraceHolder.NumberOfPoints - 1),
                                          TraceArray[1].Value, TraceArray[1].Value.Length, TraceArray[1].Value.Length);
            
                                          
        }


        /// <summary>
        /// Draws TraceArray entry 0 as graph trace 0. The total and valid point counts come from
        /// the result trace holder.
        /// </summary>
        private void UpdateSpectrumTraceData()
        {
            GraphControl.ChpSpectrumGraph.Traces[0].Update(m_theMeasurement.ResultTraceHolder.StartFrequency,
                                           m_theMeasurement.ResultTraceHolder.Span / (m_theMeasurement.ResultTraceHolder.NumberOfPoints - 1),
                                           TraceArray[0].Value, m_theMeasurement.ResultTraceHolder.NumberOfPoints, m_theMeasurement.ResultTraceHolder.ValidNumberOfPoints);
        }


        /// <summary>
        /// Supplies the bandwidth value shown in the metrics. Its unit is still chosen from
        /// IntegBW, so an override returning another parameter is scaled by IntegBW's range.
        /// </summary>
        protected virtual IFrequencyParameter BandwidthParameter
        {
            get
            {
                return IntegBW;
            }
        }

        /// <summary>
        /// Runs only when the dirty-marker flag is off and a result control exists. It sets power
        /// text, the integration bandwidth with a unit, the PSD text and unit, and both limit
        /// flags, then refreshes the metrics.
        /// </summary>
        protected virtual void UpdateMetircs()
        {


            if (!DirtyMarkerFlag.Value && ChpResultControl != null)
            {


                ChpResultControl.ResultMetrics.ChannelPower.FormatedString = m_chpResult.FormattedValue;
                // The unit is picked by decade range. For example, 3.84e6 Hz is in [1e6, 1e9), so
                // it shows as 3.84 MHz. Values below 1000 or at least 1e12 show in plain Hz.
                if ((IntegBW.Value >= 1000) && (IntegBW.Value < 1000000))
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 0.001;
                }
                else if (IntegBW.Value >= 1e6 && IntegBW.Value < 1e9)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 0.000001;
                }
                else if (IntegBW.Value >= 1e9 && IntegBW.Value < 1e12)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 0.000000001;
                }
                else
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value;
                }

                // "/MHz" is shown only when the PSD unit parameter is MHz; any other value shows
                // "/Hz".
                if ((Agilent.SA.Types.PowerSpectralDensityUnit)PsdUnit.Value == Agilent.SA.Types.PowerSpectralDensityUnit.MHz)
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/Hz";
                }


                if ((IntegBW.Value >= 1000) && (IntegBW.Value < 1000000))
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "kHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 0.001;
                }
                else if (IntegBW.Value >= 1e6 && IntegBW.Value < 1e9)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "MHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 0.000001;
                }
                else if (IntegBW.Value >= 1e9 && IntegBW.Value < 1e12)
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "GHz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value * 0.000000001;
                }
                else
                {
                    ChpResultControl.ResultMetrics.IntegBwUnit = "Hz";
                    ChpResultControl.ResultMetrics.IntegBw = BandwidthParameter.Value;
                }

                ChpResultControl.ResultMetrics.PowerSpectralDensity.FormatedString = m_psdResult.FormattedValue;
                if ((Agilent.SA.Types.PowerSpectralDensityUnit)PsdUnit.Value == Agilent.SA.Types.PowerSpectralDensityUnit.MHz)
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    ChpResultControl.ResultMetrics.PsdUnit = "/Hz";
                }

                // Limit-fail flags are copied as they are, so the metrics mark a failed PSD or
                // power value on their own.
                ChpResultControl.ResultMetrics.SetPSDFail = m_PSDLimitFail.Value;
                ChpResultControl.ResultMetrics.SetPowerFail = m_PowerLimitFail.Value;


                ChpResultControl.ResultMetrics.Refresh();


            }


        }

        /// <summary>
        /// Queues UpdateRadioStandard through ControlsHelper.SafeBeginInvoke, since it changes
        /// graph trace state.
        /// </summary>
        private void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateRadioStandard);
        }

        /// <summary>
        /// Shows graph trace 1 (the limit line) only for the TwoDotThreeG_DL, TwoDotThreeG_UL and
        /// LTE_ReceivingCA radio standards, and hides it for all others.
        /// </summary>
        private void UpdateRadioStandard()
        {
            if ((Agilent.SA.Types.RadioStandard)(m_radioStandard.Value) == Agilent.SA.Types.RadioStandard.TwoDotThreeG_DL || (Agilent.SA.Types.RadioStandard)(m_radioStandard.Value) == Agilent.SA.Types.RadioStandard.TwoDotThreeG_UL || (Agilent.SA.Types.RadioStandard)(m_radioStandard.Value) == Agilent.SA.Types.RadioStandard.LTE_ReceivingCA)
            {
                GraphControl.ChpSpectrumGraph.Traces[1].On = true;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Traces[1].On = false;
            }
        }

        /// <summary>
        /// Empty hook. The constructor calls it instead of creating a marker UI handler for
        /// CLeqBlocks, UmtsPowerControl, GsmPowerRamping and GsmPowerLevels.
        /// </summary>
        protected virtual void BindingMarkerForVideoApps()
        {
        }
		#endregion Draw and Update

		#region public properties
        /// <summary>
        /// Read-only access to the channel power result parameter.
        /// </summary>
        public IDoubleParameter ChpResult
        {
            get { return m_chpResult; }
        }
        public IDoubleParameter PsdResult
        {
            get { return m_psdResult; }
        }
        /// <summary>
        /// Read-only access to the "Limit State" parameter.
        /// </summary>
        public IBooleanParameter ActivatePassFail
        {
            get { return m_activatePassFail; }
        }
       /// <summary>
       /// This property and the parameter properties below are filled by InitializeDataObject.
       /// Their public setters let other code replace them, and the handlers read whatever is
       /// stored.
       /// </summary>
       public IFrequencyParameter CenterFrequency{get;set;}

       public IFrequencyParameter Span{get;set;}


       public IFrequencyParameter Rbw{get;set;}

       public IBooleanParameter ResBwAuto{get;set;}

       public IFrequencyParameter VideoBw{get;set;}

       public IBooleanParameter VideoBwAutoMan{get;set;}

       public IAmplitudeParameter YRefValue{get;set;}

       public IRelativeAmplitudeParameter YScalePerDiv{get;set;}

       public IEnumParameter YRefPosition{get;set;}

       public IRelativeAmplitudeParameter RefLevelOffset{get;set;}

       public IDoubleParameter SweepTime{get;set;}

       public IBooleanParameter SweepTimeAutoMan{get;set;}

       public IEnumParameter SweepTypeUi{get;set;}

       /// <summary>
       /// Created in AddDisplays and set to null in Dispose.
       /// </summary>
       public ChpGraphControl GraphControl { get; set; }

       /// <summary>
       /// Null in ModBand, ModBandWithIQ, Wlan and Msr modes, where AddDisplays skips creating it.
       /// </summary>
       public ChpResultControl ChpResultControl { get; set; }

       // The result control the active layout shows (the one given to AddChpControls), which SetSize sizes.
       private ResultControl m_shownResultControl;
       /// <summary>
       /// Until AddChpControls has stored a ResultControl, SetSize falls back to ChpResultControl.
       /// </summary>
       private ResultControl ShownResultControl { get { return m_shownResultControl ?? ChpResultControl; } }
        #endregion public properties

        #region View Layout
        /// <summary>
        /// Called by the constructor and, through a queued call, whenever GateView changes. It
        /// picks or builds the layout, then sizes it.
        /// </summary>
        protected virtual void UpdateLayout()
        {
            AddChpControls("ChpGateLayout", "ChpNoGateLayout", ChpResultControl);
            SetSize();
        }

        /// <summary>
        /// Each named layout is built only the first time it is missing; later calls just activate
        /// it. The control passed in becomes the result control that SetSize sizes.
        /// </summary>
        public void AddChpControls(string gateLayout, string noGateLayout, Control chpResultControl)
        {
            m_shownResultControl = chpResultControl as ResultControl;
            List<Control> controlList = new List<Control>();
            // The gate layout stacks the gate graph on top and the spectrum graph and result
            // control below. The non-gate layout puts the graph on the left and the result on the
            // right.
            if (_showGateLayout)
            {
                if (!FindLayout(gateLayout))
                {
                    controlList.Add(m_gateControl);
                    controlList.Add(GraphControl);
                    controlList.Add(chpResultControl);
                    AddLayout(gateLayout, LayoutType.OneTopTwoBottom, controlList);
                }
                ActiveLayout(gateLayout, 2);//k, view 2 !!! (index starts from 0)
            }
            else
            {
                if (!FindLayout(noGateLayout))
                {
                    controlList.Add(GraphControl);
                    controlList.Add(chpResultControl);
                    AddLayout(noGateLayout, LayoutType.OneLeftFullRight, controlList);
                }
                ActiveLayout(noGateLayout);
            }
        }

        /// <summary>
        /// Gate layout: 30% of the height goes to the gate control, 62% of the rest to the graph,
        /// and the remainder to the result control. With height 544 that gives 163, 236 and 145.
        /// Without the gate, the graph gets 337 and the result 207.
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;

            if (_showGateLayout)
            {
                int controlResultHeight = (int)(height * 0.3);
                int graphHeight = (int)((height - controlResultHeight) * 0.62);
                if (m_gateControl != null)
                    m_gateControl.DesiredSize = new Size(width, controlResultHeight);
                if (GraphControl != null)
                    GraphControl.DesiredSize = new Size(width, graphHeight);
                if (ShownResultControl != null)
                    ShownResultControl.DesiredSize = new Size(width, height - controlResultHeight - graphHeight);
            }
            else
            {
                int graphHeight = (int)(height * 0.62);
                if (GraphControl != null)
                    GraphControl.DesiredSize = new Size(width, graphHeight);
                if (ShownResultControl != null)
                    ShownResultControl.DesiredSize = new Size(width, height - graphHeight);
            }

            // Applies the desired sizes to the active layout once all of them are set.
            SizeLayout();
        }

        #endregion
        #region Specifically used by CLeqBlocks app
        /// <summary>
        /// Queues UpdateIntegBW through ControlsHelper.SafeBeginInvoke.
        /// </summary>
        private void OnIntegBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateIntegBW);
        }

        /// <summary>
        /// Only the bar graph's reference bandwidth changes here. The metrics pick up the new
        /// bandwidth on the next UpdateMetircs.
        /// </summary>
        protected virtual void UpdateIntegBW()
        {
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = IntegBW.Value;
        }
        
        /// <summary>
        /// Shows or hides the dirty-marker indicator on both the graph and, when present, the
        /// result metrics, then invalidates each one to repaint.
        /// </summary>
        protected virtual void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                GraphControl.ChpSpectrumGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                GraphControl.ChpSpectrumGraph.Invalidate(false);
                if (ChpResultControl != null)
                {
                    ChpResultControl.ResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                    ChpResultControl.ResultMetrics.Invalidate(false);
                }
            });
        }

        /// <summary>
        /// Empty hook called by the constructor before DefaultPanel is set.
        /// </summary>
        protected virtual void AssignHelpMapIds()
        {
        }
        #endregion

        #region Soft Panel
        /// <summary>
        /// The amplitude panel gets OnAmpYScalePanel_Activated as its activation callback, which
        /// sets its help contexts.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] panelInfo = new object[] { new EventHandler(OnAmpYScalePanel_Activated) };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ChpAmpYScalePanelInfo), panelInfo));
        }

        /// <summary>
        /// Opens the extended trigger panel with a true argument.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                        new object[] { true }));
        }

        /// <summary>
        /// The sweep panel gets the current mode value and the two activation callbacks that set
        /// its help contexts.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ChpSweepControlPanelInfo),
                    new object[] { m_measMode.Value, new EventHandler(OnSweepControlPanelActive), new EventHandler(OnSweepSetupPanelActive) }));
        }

        /// <summary>
        /// The trace panel gets OnTraceDetectorPanelActive as its activation callback.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo),
                new object[] { new EventHandler(OnTraceDetectorPanelActive) }));
        }

        /// <summary>
        /// Blank Marker-To panel using the overridable MarkerToHelpContext.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.MarkerTo, MarkerToHelpContext }));//MTO
        }

        /// <summary>
        /// Blank Marker Function panel using the overridable MarkerFunctionHelpContext.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.MarkerFunction, MarkerFunctionHelpContext }));//MF
        }

        /// <summary>
        /// The two modes build the IO panel with different key states. In Spectrum the fifth
        /// argument is Enabled and the sixth Hidden; in other modes they are null and Enabled.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            if ((MeasMode)m_measMode.Value == MeasMode.Spectrum)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this,
                        AmplitudeCorrectionKeyState, null, Agilent.SA.Types.KeyState.Enabled, Agilent.SA.Types.KeyState.Hidden, Agilent.SA.Types.KeyState.Enabled, Agilent.SA.Types.KeyState.Disabled));
            }
            else //Pester Trigger key is turned off for Modband app
            {

                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this,
                        AmplitudeCorrectionKeyState, null, null, Agilent.SA.Types.KeyState.Enabled, Agilent.SA.Types.KeyState.Enabled, Agilent.SA.Types.KeyState.Disabled));

            }
        }

        /// <summary>
        /// In Spectrum mode the source panel opens only with a swept or stepped TG or ESC license;
        /// without one, an advisory message is posted. Other modes use the base handler.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            if ((MeasMode)m_measMode.Value == MeasMode.Spectrum)
            {
                if (EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed || EscUtils.EscLicensed)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo),
                        this, Agilent.SA.Types.KeyState.Disabled));
                }
                else
                {
                    IMessageService msgSrvc = InstrumentServiceProvider.GetService<IMessageService>(); //for pop the message
                    msgSrvc.PostAdvisoryMsg(CommonResources.RequiresSourceLic);
                }

            }
            else
                base.ProcessSourceKey();
        }
        #endregion

        #region Spectrum region
        /// <summary>
        /// Chooses which center frequency drives the X range by mode, then sets start and stop
        /// through SetGraphAnnotation. Does nothing if MeasMode is missing.
        /// </summary>
        protected virtual void CalculateSpectrumXRange()
        {
            IEnumParameter measMode = m_data.SafeGet("MeasMode") as IEnumParameter;
            if (measMode != null)
            {
                IFrequencyParameter centerFrequency;
                if ((MeasMode)measMode.Value == MeasMode.Spectrum)
                {
                    // Use a different Center frequency for UI in Spectrum mode to fix FA S1D defect.
                    centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                }
                else
                {
                    centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
                }
                SetGraphAnnotation(centerFrequency);
            }
        }

        protected virtual void SetGraphAnnotation(IFrequencyParameter centerFrequency)
        {
            // Work around for these controls being null in intitialize data due to Y-ref hardkeyinit usage.
            if (centerFrequency != null)
            {
                double[] value = new double[2];
                // Start and stop are center minus and plus half the span, passed as a two-element
                // array.
                value[0] = centerFrequency.Value - Span.Value / 2;
                value[1] = centerFrequency.Value + Span.Value / 2;
                GraphControl.ChpSpectrumGraph.SetStartStopFreq(value);
            }
        }

        /// <summary>
        /// Works out the top grid line from the reference level and its position: Top adds 0
        /// divisions, Center 5 and Bottom 10. The bottom is ten divisions below. Example: -10 dBm
        /// reference, 10 dB per division, Center gives a top of 40 and a bottom of -60.
        /// </summary>
        protected virtual void CalculateSpectrumYRange()
        {
            
                double maxSpectrumValue = 0;
                double minSpectrumValue = 0;
                int divisionOffSet = 0;
                switch ((Agilent.SA.Types.YRefPosition)YRefPosition.Value)
                {
                    case Agilent.SA.Types.YRefPosition.Center:
                        divisionOffSet = 5;
                        break;
                    case Agilent.SA.Types.YRefPosition.Bottom:
                        divisionOffSet = 10;
                        break;
                    default:
                        break;
                }
                // Move the reference level to the top line of the display, adjust for the reference position.
                maxSpectrumValue = YRefValue.Value +
                    YScalePerDiv.Value * (double)divisionOffSet;
                minSpectrumValue = maxSpectrumValue -
                    YScalePerDiv.Value * 10; 
                GraphControl.ChpSpectrumGraph.SetUpYRange(minSpectrumValue, maxSpectrumValue);   
        }

        /// <summary>
        /// Redraws the X range and moves the bar carrier. The carrier always follows "Center
        /// Frequency", even when the X range uses the UI center.
        /// </summary>
        protected virtual void OnCenterFrequencyValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate()
            {
                CalculateSpectrumXRange();

                // Updating bar axion as well.
                IFrequencyParameter centerFrequency = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
                if (centerFrequency != null)
                {
                    GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = centerFrequency.Value;
                }
            };
            ControlsHelper.SafeBeginInvoke(this, invoker);
        }

        /// <summary>
        /// Queued on the control's thread. It updates the offset annotation and redraws the current
        /// trace.
        /// </summary>
        protected void OnFrequencyOffsetValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate()
            {
                IFrequencyParameter freqOffset = m_data.SafeGet("Frequency Offset") as IFrequencyParameter;
                if (freqOffset == null)    // Might be set to null after the application unmapped.
                {
                    return;
                }
                SetFrequencyOffsetAnnotation(freqOffset);
                GraphControl.ChpSpectrumGraph.RefreshDisplay(RefreshType.TraceCurrent);
            };
            ControlsHelper.SafeBeginInvoke(this, invoker);
        }

        /// <summary>
        /// Stores the offset on the X axis annotation and calls UpdateConfig. The annotation shows
        /// only when the stored value is non-zero.
        /// </summary>
        private void SetFrequencyOffsetAnnotation(IFrequencyParameter frequencyOffset)
        {
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Value = frequencyOffset.Value;
            GraphControl.ChpSpectrumGraph.UpdateConfig();
            if (GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Value == 0)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = true;
            }
        }

        /// <summary>
        /// A span change recomputes start and stop through CalculateSpectrumXRange.
        /// </summary>
        private void OnSpanValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, CalculateSpectrumXRange);
        }

        private void OnResBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateResBW);
        }

        /// <summary>
        /// Copies the RBW into the graph.
        /// </summary>
        private void UpdateResBW()
        {
            GraphControl.ChpSpectrumGraph.Rbw = this.Rbw.Value;
        }

        private void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateResBWAutoMan);
        }

        /// <summary>
        /// A leading "#" on the RBW label marks a manually set value; the auto state shows the
        /// plain name.
        /// </summary>
        private void UpdateResBWAutoMan()
        {
            if (ResBwAuto.Value)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = SoftpanelResources.ResBw;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = "#" + (SoftpanelResources.ResBw);
            }
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.TraceCurrent);
        }

        private void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateVideoBW);
        }

        /// <summary>
        /// Copies the VBW into the graph.
        /// </summary>
        private void UpdateVideoBW()
        {
            GraphControl.ChpSpectrumGraph.Vbw = VideoBw.Value;
        }

        private void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateVideoBWAutoMan);
        }

        /// <summary>
        /// Same auto/manual marking for the VBW label, followed by a trace redraw.
        /// </summary>
        private void UpdateVideoBWAutoMan()
        {
            if (VideoBwAutoMan.Value)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "VBW";
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "#VBW";
            }
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.TraceCurrent);
        }

        private void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateYRefValue);
        }

        /// <summary>
        /// Updates the reference label text, then recomputes the Y range, since the top line
        /// depends on the reference level.
        /// </summary>
        private void UpdateYRefValue()
        {
            GraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange();
        }

        private void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateYScalePerDiv);
        }

        /// <summary>
        /// A scale change also resets the reference label and recomputes the range, because the
        /// range spans ten divisions of the new scale.
        /// </summary>
        private void UpdateYScalePerDiv()
        {
            GraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange();
        }

        private void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateYRefPosition);
        }

        /// <summary>
        /// The reference position changes the division offset used in CalculateSpectrumYRange.
        /// </summary>
        private void UpdateYRefPosition()
        {
            CalculateSpectrumYRange();
        }

        private void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            // SweepTime.Value is read when the queued call runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke(this, () => UpdateSweepTime(SweepTime.Value));
        }

        /// <summary>
        /// In FFT acquisition the graph's sweep time is left as it is.
        /// </summary>
        private void UpdateSweepTime(double swpTime)
        {
            if ((Agilent.SA.Types.AcquisitionTech)SweepTypeUi.Value != Agilent.SA.Types.AcquisitionTech.FFT)
            {
                GraphControl.ChpSpectrumGraph.SweepTime = swpTime;
            }
        }

        private void OnSweepTimeAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateSweepTimeAutoMan);
        }

        /// <summary>
        /// In FFT mode the annotation uses external formatting with an empty string, so no time is
        /// shown and the NaN value is never applied. Otherwise it shows the sweep time, with "#"
        /// when set manually.
        /// </summary>
        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if ((Agilent.SA.Types.AcquisitionTech)SweepTypeUi.Value == Agilent.SA.Types.AcquisitionTech.FFT)
                {
                    UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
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
                GraphControl.ChpSpectrumGraph.Refresh(RefreshType.TraceCurrent);
            });
        }

        /// <summary>
        /// Exactly one of the two values is applied: the string when useExtFormat is true, the
        /// numeric time otherwise.
        /// </summary>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = name;
            if (useExtFormat)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }

        /// <summary>
        /// Reads the sweep type through DataDictionary and sets the label name only. In FFT mode a
        /// manual setting gives "#Sweep FFT", while OnSweepTypeValueChanged writes "Sweep FFT"
        /// whatever the auto state.
        /// </summary>
        private void UpdateSweepTimeAutoMan()
        {
            IEnumParameter SweepTypeUIEnum = DataDictionary.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if ((Agilent.SA.Types.AcquisitionTech)SweepTypeUIEnum.Value == Agilent.SA.Types.AcquisitionTech.FFT)
            {
                if (SweepTimeAutoMan.Value)
                {
                    // AutoMan won't be taken into account when Sweep FFT is active.
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "Sweep FFT";
                }
                else
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "#Sweep FFT";
                }
            }
            else
            {
                if (SweepTimeAutoMan.Value)
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "Sweep";
                }
                else
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "#Sweep";
                }
            }
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.TraceCurrent);
        }

        /// <summary>
        /// The flag is updated on the thread that raised the event; the layout rebuild and resize
        /// are queued.
        /// </summary>
        private void OnSweepGateViewChanged(object sender, EventArgs e)
        {
            _showGateLayout = m_sweepGateView.Value;
            ControlsHelper.SafeBeginInvoke(this, UpdateLayout);
        }

        /// <summary>
        /// Copies the offset to the graph and shows the offset indicator only when it is non-zero.
        /// Does nothing when the dictionary had no offset parameter.
        /// </summary>
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate
            {
                if (RefLevelOffset != null)
                {
                    double offsetValue = RefLevelOffset.Value;
                    GraphControl.ChpSpectrumGraph.RefOffset.Value = offsetValue;
                    if (offsetValue != 0)
                    {
                        GraphControl.ChpSpectrumGraph.RefOffset.Visible = true;
                    }
                    else
                    {
                        GraphControl.ChpSpectrumGraph.RefOffset.Visible = false;
                    }

                    GraphControl.ChpSpectrumGraph.RefreshDisplay(RefreshType.TraceCurrent);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, invoker);
        }
        #endregion Spectrum region
    }
}
