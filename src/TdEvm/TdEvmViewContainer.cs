/*
 * Hosts the EVM measurement's result views (polar, quad, numeric, CDP, captured-time summary) and
 * shows one at a time, chosen by the "ViewSwitch" parameter. It routes front-panel keys to the
 * soft panel that fits the active view and its current window. The constructor reads
 * data-dictionary parameters and subscribes to their changes, then builds the measurement bar and
 * marker UI handler. It creates the polar view at once; SwitchView creates each other view the
 * first time it is selected. Most change handlers run on the control's thread through
 * ControlsHelper.SafeBeginInvoke, and Dispose removes the same subscriptions the constructor
 * added.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Event;
using Agilent.SA.Measurements.Interfaces;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Measurements.SoftPanelInfos;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.UI;
using Agilent.SA.Utils;
using Agilent.SA.Dsp;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TdEvm
{
    using XDeltaChangedEventArgs = Agilent.SA.Measurements.QpskEvm.XDeltaChangedEventArgs;
	[DesignerCategory("")]
	public class TdEvmViewContainer : MeasurementViewContainer, ISummaryViewToggle, IEvmViewContainer
	{
		/// <summary>
		/// Raised by InterpolationValueChanged on the control's thread, carrying the new "X Delta"
		/// value (0.25 or 1.0).
		/// </summary>
		public event EventHandler XDeltaChanged;
        private IEvmMeasurement m_parentMeas;

		private System.ComponentModel.Container components = null;

		private TdscdmaEvmMarkerUIHandler m_evmMarkerUiHandler;
        private IDataDictionary m_data;
        private CommonMeasBar m_measBar;
        /// <summary>
        /// Created in the constructor over the measurement's data dictionary, then installed as the
        /// base TerminationProvider.
        /// </summary>
        protected TdscdmaTerminationProvider m_soAppsTerminationProvider;

		private Keysight.SA.Data.IEnumParameter m_viewSwitch;
		private Keysight.SA.Data.IBooleanParameter m_interpolation;
        private Keysight.SA.Data.IBooleanParameter m_screenAnnoOn;
        private Keysight.SA.Data.IBooleanParameter m_traceAnnoOn;
        private Keysight.SA.Data.IBooleanParameter m_graticuleOn;
		private Keysight.SA.Data.IBooleanParameter m_systemGraticuleOn;

		/// <summary>
		/// Holds a 1-based marker number, so every lookup into the marker arrays uses Value - 1;
		/// for example, marker 1 reads element 0.
		/// </summary>
		private Keysight.SA.Data.IIntParameter m_selectedMarker; 
		private Keysight.SA.Data.IEnumParameterArray m_markerTraceArray;
		private Keysight.SA.Data.IBooleanParameterArray m_markerStateArray;

		/// <summary>
		/// The polar view is always created by CreateViews in the constructor; the four fields
		/// below stay null until SwitchView first selects their view.
		/// </summary>
		private TdEvmPolarView m_polarView;  
		private TdEvmQuadView m_quadView;
		private TdEvmNumericResultView m_numericResultView;
		private CDPView m_cdpView;
		private CapTimeSumView m_capTimeSumView;

        /// <summary>
        /// Order matters here. The parameters must be read before the measurement bar and views use
        /// them, and the marker handler must exist before CreateViews calls its Initialize.
        /// InitializeDisplayContext writes to the measurement bar, so it must run after
        /// InitializeMeasBar.
        /// </summary>
        public TdEvmViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_parentMeas = (IEvmMeasurement)theMeas;
            m_data = m_parentMeas.DataDictionary;
            m_soAppsTerminationProvider = new TdscdmaTerminationProvider(m_data);
            m_soAppsTerminationProvider.AddToNormalizeCases("YScaleRefCdp");
            TerminationProvider = m_soAppsTerminationProvider;
			InitializeDataObjects();
			InitializeMeasBar();
			CreateSoftPanels();
			m_evmMarkerUiHandler = new TdscdmaEvmMarkerUIHandler((TdEvmMeasurement)m_parentMeas, this);
			CreateViews();
            //This needs to come before InitializeDisplayContext or MeasViewSettings does not work
            SwitchView();
			InitializeDisplayContext();
			IsDynamic = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes each subscription made in InitializeDataObjects, naming the
                // "ValueChanged" event explicitly.
                EventConnectionManager.Remove(m_viewSwitch, ViewSwitchValueChanged, "ValueChanged");
                EventConnectionManager.Remove(m_interpolation, InterpolationValueChanged, "ValueChanged");
                EventConnectionManager.Remove(m_selectedMarker, UpdateActiveFunction, "ValueChanged");
                // The pass/fail parameter is not kept in a field, so it is looked up again by the
                // same name used when it was subscribed.
                Keysight.SA.Data.IBooleanParameter passFail = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Pass/Fail Result");
                EventConnectionManager.Remove(passFail, UpdatePassFail, "ValueChanged");
				if (m_systemGraticuleOn != null)
					EventConnectionManager.Remove(m_systemGraticuleOn, UpdateGraticuleState, "ValueChanged");

                // Walks the same index range as the subscribing loop in InitializeDataObjects, so
                // each trace and state element is unsubscribed once.
                for (int i = 0; i < m_markerTraceArray.Size; i++)
                {
                    EventConnectionManager.Remove(m_markerTraceArray[i], UpdateActiveFunction, "ValueChanged");
                    EventConnectionManager.Remove(m_markerStateArray[i], UpdateActiveFunction, "ValueChanged");
                }
                if (m_evmMarkerUiHandler != null)
                    m_evmMarkerUiHandler.DisconnectEvents();

                if (components != null)
                {
                    components.Dispose();
                }
                if (m_measBar != null)
                {
                    // Clears the bar's active-function selection before the bar itself is
                    // disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
                // Only views that were actually created are disposed; views never selected are
                // still null.
                if (m_polarView != null)
                    m_polarView.Dispose();
                if (m_quadView != null)
                    m_quadView.Dispose();
                if (m_numericResultView != null)
                    m_numericResultView.Dispose();
                if (m_cdpView != null)
                    m_cdpView.Dispose();
                if (m_capTimeSumView != null)
                    m_capTimeSumView.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // _tdEvmViewContainer
            // 
            this.Name = "_tdEvmViewContainer";
            this.Size = new System.Drawing.Size(784, 536);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Caches every parameter this container reads or writes and connects the change handlers.
        /// The system graticule parameter is optional, so its handler is attached only when it
        /// exists.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_viewSwitch = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("ViewSwitch");
            m_interpolation = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Interpolation");
            m_screenAnnoOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Cdp Screen Annotation On");
            m_traceAnnoOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Cdp Trace Annotation On");
            m_graticuleOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Cdp Graticule On");
			m_systemGraticuleOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("GraticuleState");
            m_selectedMarker = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedMarker");
            m_markerTraceArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = m_data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MarkerState");

            EventConnectionManager.Add(m_viewSwitch, ViewSwitchValueChanged);
            EventConnectionManager.Add(m_interpolation, InterpolationValueChanged);
            EventConnectionManager.Add(m_selectedMarker, UpdateActiveFunction);
            Keysight.SA.Data.IBooleanParameter passFail = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Pass/Fail Result");
            EventConnectionManager.Add(passFail, UpdatePassFail);
			if (m_systemGraticuleOn != null)
				EventConnectionManager.Add(m_systemGraticuleOn, UpdateGraticuleState);

            // Each marker has a trace element and a state element at the same index, and both feed
            // UpdateActiveFunction. The loop assumes the state array is at least as long as the
            // trace array.
            for (int mkrIndex = 0; mkrIndex < m_markerTraceArray.Size; mkrIndex++)
            {
                EventConnectionManager.Add(m_markerTraceArray[mkrIndex], UpdateActiveFunction);
                EventConnectionManager.Add(m_markerStateArray[mkrIndex], UpdateActiveFunction);
            }
        }

        private void InitializeDisplayContext()
        {
            UpdatePassFailOnMeasBar();
        }

		private void CreateSoftPanels()
		{
            // Opens the frequency panel by default; auto control of soft panels is turned on right
            // after.
            DefaultPanel = new SoftPanelActivationInfo(typeof(TdscdmaFrequencyPanelInfo));
			SetSoftPanelAutoControl(true);
		}

		/// <summary>
		/// Only the polar view is built here; it is registered with the marker handler together
		/// with a table of its graphs.
		/// </summary>
		private void CreateViews()
		{
			m_polarView = new TdEvmPolarView(m_parentMeas, this);
            m_polarView.ViewName = "Polar View";
			m_polarView.Dock = DockStyle.Fill;
			m_evmMarkerUiHandler.Initialize(m_polarView, CreateGraphTable(new IGraphContainer[] { m_polarView }));
		}

		/// <summary>
		/// Builds a table from MarkerTrace values to lists of graphs by parsing each graph's Name
		/// as a MarkerTrace member. Enum.Parse throws if a name is not a member. Two graphs both
		/// named "EvmGraph" end up in one ArrayList under MarkerTrace.EvmGraph.
		/// </summary>
		private Hashtable CreateGraphTable(IGraphContainer[] views)
		{
			Hashtable graphTable = new Hashtable();
			foreach (IGraphContainer view in views)
			{
				foreach (DisplayBase graph in view.Graphs)
				{
					object graphType = Enum.Parse(typeof(MarkerTrace), graph.Name);
					// if a object with the same graph name as this gtc already exists as a dictionary key ...
					if (graphTable.Contains(graphType))
					{
						// ... then append the gtc to the list of values under that key

						ArrayList innnerGraphTableList = graphTable[graphType] as ArrayList;
						if (innnerGraphTableList != null)
							innnerGraphTableList.Add(graph);
					}
					else
					{
						// otherwise create a key based on this gtc

						ArrayList innnerGraphTableList = new ArrayList() { graph };
						graphTable[graphType] = innnerGraphTableList;
					}
				}
			}
			return graphTable;
		}

		/// <summary>
		/// Forwards a paging request from a summary-view settings button to the CDP view's result
		/// metrics. The paging type is taken from the button's ButtonData. Senders that are not
		/// ImmediateActionButton are ignored. Relies on m_cdpView having been created by SwitchView
		/// for the Analysis view.
		/// </summary>
		public void OnSummaryViewSettingsButtonClicked(object sender, EventArgs e)
		{
			ImmediateActionButton button = sender as ImmediateActionButton;
			if(null == button)
				return;

			TdscdmaPagingEventArgs.PagingType buttonType = (TdscdmaPagingEventArgs.PagingType)button.ButtonData;
			TdscdmaPagingEventArgs pagingArgs = new TdscdmaPagingEventArgs(buttonType);
			m_cdpView.ResultMetrics.OnPagingUpdate(this, pagingArgs);
		}

        /// <summary>
        /// Opens the marker panel. If no marker is on, it turns on the selected marker and places
        /// it on a trace that fits the current view: Analysis uses CdpGraph, Summary uses
        /// SumCapData, Polar uses IqPolar, and any other view uses EvmGraph.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmMarkerPanelInfo)));

            Keysight.SA.Data.IBooleanParameterArray m_markerOn = (Keysight.SA.Data.IBooleanParameterArray)m_parentMeas.DataDictionary.SafeGet("MarkerState");
            TdscdmaEvmMarkerDataHandler dataHandler = ((TdEvmMeasurement)m_parentMeas).MarkerDataHandler;
            if (!dataHandler.IsAnyMarkerOn)
            {
                m_markerOn[m_selectedMarker.Value - 1].Value = true;
                if (m_viewSwitch.Value.Equals(ViewSelect.Analysis))
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.CdpGraph;
                else if (m_viewSwitch.Value.Equals(ViewSelect.Summary))
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.SumCapData;
                else if (m_viewSwitch.Value.Equals(ViewSelect.Polar))
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.IqPolar;
                else
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.EvmGraph;
            }

            // Changing the marker state and trace above also fires UpdateActiveFunction through
            // its subscriptions. This direct call refreshes the active function even when no value
            // changed.
            UpdateActiveFunction(null, null);
       }
        
		protected override void ProcessInputOutputKey()
		{
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
																	this,
																	KeyState.Command,
																	KeyState.None,
																	KeyState.None));
		}

		protected override void ProcessPeakSearchKey()
		{
			m_evmMarkerUiHandler.ProcessPeakSearchKey();
		}

		protected override void ProcessFrequencyKey()
		{
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaFrequencyPanelInfo),
																	base.Measurement,
																	true,
																	false));
		}

		protected override void ProcessMeasSetupKey()
		{
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), this));
		}

		/// <summary>
		/// Zooms the current window of whichever view "ViewSwitch" selects; other values do
		/// nothing.
		/// </summary>
		protected override void ProcessZoomKey()
		{
			Keysight.SA.Data.IEnumParameter type = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("ViewSwitch");
			switch ((ViewSelect)type.Value)
			{
				case ViewSelect.Quad:
					m_quadView.ZoomWindow();
					break;
				case ViewSelect.Polar:
					m_polarView.ZoomWindow();
					break;
				case ViewSelect.Capdata:
					m_numericResultView.ZoomWindow();
					break;
				case ViewSelect.Analysis:
					m_cdpView.ZoomWindow();
					break;
				case ViewSelect.Summary:
					m_capTimeSumView.ZoomWindow();
					break;
			}
		}

		/// <summary>
		/// Moves focus to the next window of the active view. It then rebinds any open X- or
		/// Y-scale panel, because which scale parameters apply depends on the current window.
		/// </summary>
		protected override void ProcessNextWindowKey()
		{
			switch ((ViewSelect)m_viewSwitch.Value)
			{
				case ViewSelect.Quad:
					m_quadView.NextWindow();
					RebindParametersForAmpAndSpanPanelInfo();
					break;
				case ViewSelect.Polar:
					m_polarView.NextWindow();
					RebindParametersForAmpAndSpanPanelInfo();
					break;
				case ViewSelect.Capdata:
					m_numericResultView.NextWindow();
                    RebindParametersForAmpAndSpanPanelInfo();
					break;
				case ViewSelect.Analysis:
					m_cdpView.NextWindow();
					RebindParametersForAmpAndSpanPanelInfo();
					break;
				case ViewSelect.Summary:
					m_capTimeSumView.NextWindow();
					RebindParametersForAmpAndSpanPanelInfo();
					break;
			}
		}

		/// <summary>
		/// Picks the X-scale panel for the current window type. Windows and views with no X scale,
		/// such as Polar or Capdata, get DummyXScalePanelInfo, so the key always opens some panel.
		/// </summary>
		protected override void ProcessSpanKey()
		{
			// Activate corresponding context softpanel
			ViewSelect type = (ViewSelect)m_viewSwitch.Value;

			switch (type)
			{
				case ViewSelect.Quad:
					if (m_quadView.CurrentWindow is MagErrorResultControl)
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvtMerXScalePanelInfo)));
					else if (m_quadView.CurrentWindow is PhaseErrorResultControl)
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvtPerXScalePanelInfo)));
					else if (m_quadView.CurrentWindow is EvmResultControl)
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvtEvmrcXScalePanelInfo)));
					else
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));
					break;

				case ViewSelect.Analysis:
					if (m_cdpView.CurrentWindow is CDPGraphResultControl)
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpCdpgrXScalePanelInfo)));
					else
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));
					break;

				case ViewSelect.Summary:
					if (m_capTimeSumView.CurrentWindow is CapDataTraceResultControl)
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SumCdtrXScalePanelInfo)));
					else
						base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));
					break;

				default:
					base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));
					break;
			}
		}

		protected override void ProcessAmplitudeKey()
		{
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmAmplitudeYScalePanelInfo), this));
		}

		protected override void ProcessViewDisplayKey()
		{
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmViewDisplayPanelInfo), this));
		}

		protected override void ProcessTriggerKey()
		{
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
		}

        protected override void ProcessNextMarkerKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 26914));
        }
        
        protected override void ProcessMarkerFunctionKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 26913));
        }

        protected override void ProcessSweepKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaSweepControlPanelInfo), 3290, 3273));
        }

        protected override void ProcessBWKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), SoftpanelResources.BandWidth, 26924));
        }

        protected override void ProcessSourceKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), "Source", 26925));
        }

        protected override void ProcessTraceKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), SoftpanelResources.TraceDetector, 26926));
        }

        /// <summary>
        /// Adds the measurement bar to Controls and makes it the base MeasurementBar. It connects
        /// the bar's value-changed events through the shared EventConnectionManager, then starts
        /// with "Center Frequency" as the active function.
        /// </summary>
        private void InitializeMeasBar()
        {
            m_measBar = new TdscdmaMeasBar(m_parentMeas, true, true, true, true, false, true);
            Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            ActiveFunction.SelectedObject = m_data.SafeGet<Keysight.SA.Data.IParameter>("Center Frequency");
        }

		/// <summary>
		/// Acts only while one of the three view-settings panels is showing, replacing it with the
		/// one for the new view. Polar gets the IQ polar settings panel unless that panel is
		/// already open. Analysis gets the summary view settings panel; other views get the general
		/// view/display panel.
		/// </summary>
		private void SwitchViewSettingsContext()
		{
			if ((PanelBase.CurrentContextInfo is TdscdmaVecConstlnPanelInfo) ||
				(PanelBase.CurrentContextInfo is TdscdmaSummaryViewSettingsPanelInfo) ||
				(PanelBase.CurrentContextInfo is TdscdmaIqPolarViewSettingsPanelInfo))
			{
				if ((m_viewSwitch.Value).Equals(ViewSelect.Polar) &&
					!(PanelBase.CurrentContextInfo is TdscdmaIqPolarViewSettingsPanelInfo))
				{
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaIqPolarViewSettingsPanelInfo)));
				}
				else if ((m_viewSwitch.Value).Equals(ViewSelect.Analysis))
				{
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), this));
				}
				else
				{
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmViewDisplayPanelInfo), this));
				}
			}
		}

		/// <summary>
		/// Keeps an open scale panel in step with the current view and window. Any X-scale panel,
		/// including a blank panel titled XScale, is replaced by calling ProcessSpanKey again.
		/// </summary>
		private void RebindParametersForAmpAndSpanPanelInfo()
		{
            SoftPanelInfo panelInfo = PanelBase.CurrentContextInfo;
			if (panelInfo != null)
			{
				if (panelInfo is DummyXScalePanelInfo ||
					panelInfo is EvtMerXScalePanelInfo ||
					panelInfo is EvtPerXScalePanelInfo ||
					panelInfo is EvtEvmrcXScalePanelInfo ||
					panelInfo is CdpCdpgrXScalePanelInfo ||
					panelInfo is SumCdtrXScalePanelInfo ||
					(panelInfo is BlankPanelInfo && panelInfo.Title == SoftpanelResources.XScale))
				{
					ProcessSpanKey();
				}
			}

			// For the amplitude Y-scale panel, the info is rebound to its current page. The active
			// function is then restored by matching parameter names, so it follows to whichever
			// RefValue or ScalePerDiv parameter the panel holds after binding.
			if (PanelBase.CurrentContext is CommonSoftPanel &&
				PanelBase.CurrentContextInfo is EvmAmplitudeYScalePanelInfo)
			{
				CommonSoftPanel activePanel = PanelBase.CurrentContext as CommonSoftPanel;
				EvmAmplitudeYScalePanelInfo ampInfo = activePanel.CurrentSoftPanelInfo as EvmAmplitudeYScalePanelInfo;
                ampInfo.BindPanel(activePanel, ampInfo.CurrentPage);

				if (ampInfo.RefValue.Name == activePanel.CurrentActiveFunction.Name)
				{
					ampInfo.ActiveFunction = ampInfo.RefValue;
				}
				if (ampInfo.ScalePerDiv.Name == activePanel.CurrentActiveFunction.Name)
				{
					ampInfo.ActiveFunction = ampInfo.ScalePerDiv;
				}
			}		
		}		

		/// <summary>
		/// Runs on the control's thread. The view is switched first, so the settings-panel switch
		/// and ProcessSpanKey inside the rebind see the new view's CurrentWindow.
		/// </summary>
		private void ViewSwitchValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, 
				delegate 
				{
					SwitchView();
					SwitchViewSettingsContext();
					RebindParametersForAmpAndSpanPanelInfo();
				});
		}	
		
		/// <summary>
		/// Points the active function at the X parameter of the selected marker, or at null when
		/// that marker is off. IqPolar, EvmGraph, LocalScale and FreqScale markers use
		/// "MarkerChip", SumCapData uses "MarkerXTimeDisplayValue", and any other trace uses
		/// "MarkerXDisplayValue". For example, marker 2 on SumCapData selects element 1 of the time
		/// array.
		/// </summary>
		private void UpdateActiveFunction(object sender, EventArgs e)
		{
			if (m_markerStateArray[(m_selectedMarker.Value) - 1].Value)
			{
				if ((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.IqPolar
					|| (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.EvmGraph
					|| (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.LocalScale
					|| (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.FreqScale)
				{
					Keysight.SA.Data.IDoubleParameterArray m_markerChip = _dataDictionary.SafeGet("MarkerChip") as Keysight.SA.Data.IDoubleParameterArray;
					ActiveFunction.SelectedObject = m_markerChip[m_selectedMarker.Value - 1];
				}
				else if ((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.SumCapData)
				{
					Keysight.SA.Data.ITimeParameterArray m_markerTime = _dataDictionary.SafeGet("MarkerXTimeDisplayValue") as Keysight.SA.Data.ITimeParameterArray;
					ActiveFunction.SelectedObject = m_markerTime[m_selectedMarker.Value - 1];
				}
				else
				{
					Keysight.SA.Data.IDoubleParameterArray m_markerX = _dataDictionary.SafeGet("MarkerXDisplayValue") as Keysight.SA.Data.IDoubleParameterArray;
					ActiveFunction.SelectedObject = m_markerX[m_selectedMarker.Value - 1];
				}

			}
			else
			{
				ActiveFunction.SelectedObject = null;	
			}
		}

		/// <summary>
		/// Returns the Y-scale reference, per-division, reference-position and auto-scale
		/// parameters for the window that has focus. Each window type has its own set, picked by a
		/// name suffix such as Mag, Phase, Evm, Cdp or CapTimeDataTrace. All four outputs stay null
		/// for Polar, Capdata, or a window with no Y scale, so callers must handle null.
		/// </summary>
		internal virtual void GetAmplitudeParameters(out Keysight.SA.Data.INumericParameter refVal, out Keysight.SA.Data.INumericParameter scaleDiv,
																				out Keysight.SA.Data.IEnumParameter refPos, out Keysight.SA.Data.IBooleanParameter autoScale)
		{
			refVal = null;
			scaleDiv = null;
			refPos = null;
			autoScale = null;

			switch ((ViewSelect)m_viewSwitch.Value)
			{
				case ViewSelect.Quad:
					if (m_quadView.CurrentWindow is MagErrorResultControl)
					{
						refVal = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleRefMag");
						scaleDiv = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivMag");
						refPos = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPosMag");
						autoScale = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoMag");
					}
					else if (m_quadView.CurrentWindow is PhaseErrorResultControl)
					{
						refVal = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleRefPhase");
						scaleDiv = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivPhase");
						refPos = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPosPhase");
						autoScale = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoPhase");
					}
					else if (m_quadView.CurrentWindow is EvmResultControl)
					{
						refVal = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleRefEvm");
						scaleDiv = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivEvm");
						refPos = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPosEvm");
						autoScale = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoEvm");
					}
					break;
				case ViewSelect.Analysis:
					if (m_cdpView.CurrentWindow is CDPGraphResultControl)
					{
						refVal = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleRefCdp");
						scaleDiv = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivCdp");
						refPos = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPosCdp");
						autoScale = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoCdp");
					}
					break;
				case ViewSelect.Summary:
					if (m_capTimeSumView.CurrentWindow is CapDataTraceResultControl)
					{
						refVal = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleRefCapTimeDataTrace");
						scaleDiv = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivCapTimeDataTrace");
						refPos = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPosCapTimeDataTrace");
						autoScale = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoCapTimeDataTrace");
					}
					break;
			}
		}

		/// <summary>
		/// Shows the view named by "ViewSwitch", creating it on first use. The quad, CDP and
		/// summary views are registered with the marker handler when created. The numeric results
		/// view is not registered. An unlisted value leaves the current view unchanged.
		/// </summary>
		private void SwitchView()
		{
			switch ((ViewSelect)(m_viewSwitch.Value))
			{
				case ViewSelect.Polar:
					ActiveView(m_polarView);
					break;
				case ViewSelect.Quad:
					if (m_quadView == null)
					{
						m_quadView = new TdEvmQuadView(m_parentMeas, this);
						m_quadView.ViewName = "Quad View";
						m_quadView.Dock = DockStyle.Fill;
						m_evmMarkerUiHandler.Initialize(m_quadView, CreateGraphTable(new IGraphContainer[] { m_quadView }));
					}

					ActiveView(m_quadView);
					break;
				case ViewSelect.Capdata:
					if (m_numericResultView == null)
					{
						m_numericResultView = new TdEvmNumericResultView(m_parentMeas, (IEvmViewContainer)this);
						m_numericResultView.ViewName = "Numeric Results View";
						m_numericResultView.Dock = DockStyle.Fill;
					}

					ActiveView(m_numericResultView);
					break;
				case ViewSelect.Analysis:
					if (m_cdpView == null)
					{
						m_cdpView = new CDPView(m_parentMeas, (IEvmViewContainer)this);
						m_cdpView.ViewName = "CDP View";
						m_cdpView.Dock = DockStyle.Fill;
						m_evmMarkerUiHandler.Initialize(m_cdpView, CreateGraphTable(new IGraphContainer[] { m_cdpView }));
					}

					ActiveView(m_cdpView);
					break;
				case ViewSelect.Summary:
					if (m_capTimeSumView == null)
					{
						m_capTimeSumView = new CapTimeSumView(m_parentMeas, (IEvmViewContainer)this);
						m_capTimeSumView.ViewName = "Captured Time Summary View";
						m_capTimeSumView.Dock = DockStyle.Fill;
						m_evmMarkerUiHandler.Initialize(m_capTimeSumView, CreateGraphTable(new IGraphContainer[] { m_capTimeSumView }));
					}

					ActiveView(m_capTimeSumView);
					break;
			}
		}

		/// <summary>
		/// Runs on the control's thread. Interpolation on sets "X Delta" to 0.25, and off sets it
		/// to 1.0. Listeners of XDeltaChanged then receive the value just written.
		/// </summary>
		private void InterpolationValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, 
				delegate 
				{
					Keysight.SA.Data.IDoubleParameter xDelta = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("X Delta");
					if (m_interpolation.Value==true)
						xDelta.Value = 0.25;
					else
						xDelta.Value = 1.0;

					if (XDeltaChanged != null)
					{
						XDeltaChanged(this, new XDeltaChangedEventArgs(xDelta.Value));
					}
				});
		}

		private void UpdatePassFail(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, 
				delegate 
				{
					UpdatePassFailOnMeasBar();
				});
		}		
		
		/// <summary>
		/// Writes "PASS" to cell AB when the pass/fail parameter is true, and "FAIL" otherwise.
		/// </summary>
		private void UpdatePassFailOnMeasBar()
		{
			Keysight.SA.Data.IBooleanParameter passFail = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Pass/Fail Result");
			if (passFail.Value == true)
				m_measBar.CellAB = "PASS";
			else
				m_measBar.CellAB = "FAIL";
		}

		/// <summary>
		/// Copies the system graticule state into the CDP graticule parameter on the control's
		/// thread. It is only subscribed when the system parameter was found.
		/// </summary>
		private void UpdateGraticuleState(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, 
				delegate 
				{
					m_graticuleOn.Value = m_systemGraticuleOn.Value;
				});
		}

		/// <summary>
		/// Passes the value to the base and also stores it in the CDP screen annotation parameter.
		/// </summary>
		public override bool ScreenAnnotationVisible
		{
			set
			{
				base.ScreenAnnotationVisible = value;
				m_screenAnnoOn.Value = value;
			}
		}
		/// <summary>
		/// Passes the value to the base and also stores it in the CDP trace annotation parameter.
		/// </summary>
		public override bool TraceAnnotationVisible
		{
			set
			{
				base.TraceAnnotationVisible = value;
				m_traceAnnoOn.Value = value;
			}
		}

        /// <summary>
        /// Null until the Analysis view has been selected at least once.
        /// </summary>
        public CDPView CdpView
        {
            get { return m_cdpView; }
        }

		/// <summary>
		/// Draws only the active view and then updates markers, both while holding the
		/// measurement's SyncRoot. This serializes drawing with any other code that locks the same
		/// object. The polar view needs no null check because the constructor always creates it.
		/// </summary>
		protected override void DrawResults()
		{
			lock (m_parentMeas.SyncRoot)
			{
				switch ((ViewSelect)m_viewSwitch.Value)
				{
					case ViewSelect.Polar:
						m_polarView.DrawResults();
						break;
					case ViewSelect.Quad:
						if (m_quadView != null)
							m_quadView.DrawResults();
						break;
					case ViewSelect.Capdata:
						if (m_numericResultView != null)
							m_numericResultView.DrawResults();
						break;
					case ViewSelect.Analysis:
						if (m_cdpView != null)
							m_cdpView.DrawResults();
						break;
					case ViewSelect.Summary:
						if (m_capTimeSumView != null)
							m_capTimeSumView.DrawResults();
						break;
				}
				m_evmMarkerUiHandler.UpdateMarkers();
			}
		}

		/// <summary>
		/// Hiding the container calls ReleaseResources on each view created so far. The views
		/// themselves are kept, not disposed.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!Visible)
				ReleaseResources();
		}

		private void ReleaseResources()
		{
			if (m_polarView != null)
				m_polarView.ReleaseResources();
			if (m_quadView != null)
				m_quadView.ReleaseResources();
			if (m_numericResultView != null)
				m_numericResultView.ReleaseResources();
			if (m_cdpView != null)
				m_cdpView.ReleaseResources();
			if (m_capTimeSumView != null)
				m_capTimeSumView.ReleaseResources();
		}
	}
}
