/*
 * Runs the WLAN EVM measurement's screen. It builds a measurement bar and a fixed set of result
 * views, then shows and redraws the one picked by the view-select parameter, with the radio
 * standard choosing among the burst-information views. The constructor's steps run in a fixed
 * order, because view switching needs both the views and the cached parameters in place. Change
 * handlers for view select, radio standard and pass/fail queue their work through
 * ControlsHelper.SafeBeginInvoke. SwitchView and RadioStandardChanged set the measurement's
 * IsResultsUpdated flag, which DrawResults reads and clears under the measurement's SyncRoot lock.
 * Most hardkey handlers install a softpanel through PanelBase.SetContext, while the marker and
 * peak-search keys go to the marker UI handler.
 */
namespace Agilent.SA.Measurements.WlanEvm
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.AppSupport;
	using Agilent.SA.Graph;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Utils;
	using Agilent.SA.Measurements;
	using Agilent.SA.InstConfiguration;
	using Agilent.SA.VSA.DataLib;
	using Agilent.SA.Types;
	using Keysight.SA.Data;
	using Math = System.Math;
	using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
	using ScrollType = Agilent.SA.Measurements.ScrollType;

	/// <summary>
	/// Summary description for WlanEvmViewContainer.
	/// </summary>
	[DesignerCategory("")]
	public class WlanEvmViewContainer : MeasurementViewContainer
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This event has no arguments because so far it's not clear what kinds of arguments are needed
		/// </summary>
		public event System.EventHandler TraceRefreshed;

		/// <summary>
		/// Set in the constructor by casting the IMeasurement argument, so a measurement of any
		/// other type makes construction throw InvalidCastException.
		/// </summary>
		public WlanEvmMeasurement m_parentMeas;
		
		/// <summary>
		/// The measurement's data dictionary, from which every parameter below is looked up once
		/// and cached.
		/// </summary>
		protected IDataDictionary m_data;
		protected WlanEvmMeasBar m_measBar;
		/// <summary>
		/// The view-select parameter; its value is cast to ViewSelect and decides which view
		/// SwitchView activates, which view DoDrawResults redraws and which X-scale panel
		/// ProcessSpanKey opens.
		/// </summary>
		protected IEnumParameter m_viewSwitch;
		/// <summary>
		/// When true, the measurement bar's A/B cell shows "FAIL", otherwise "PASS".
		/// </summary>
		protected IBooleanParameter m_passFail;
		/// <summary>
		/// The radio standard; under the HTSIG view it picks which burst-info view is shown and
		/// drawn, and RadioStandardChanged uses it to move off views that do not fit the standard.
		/// </summary>
		protected IEnumParameter m_radioStd;

		//these are the possible views in the EvmViewContainer
		private IqPolarView m_iqPolarView;
		/// <summary>
		/// Every view field is filled by CreateViews before the first SwitchView call, so the view
		/// switches below never meet a null view during construction.
		/// </summary>
		private WlanOFDMQuadView m_ofdmQuadView;
		private WlanDSSSQuadView m_dsssQuadView;
		private WlanNumericResultView m_numericView;
		private WlanDemodBitsView m_demodBitsView;
		protected BurstInfoView m_burstInfoView;
		protected AcBurstInfoView m_acBurstInfoView;
		protected AxBurstInfoView m_axBurstInfoView;
		protected AhBurstInfoView m_ahBurstInfoView;
		private OfdmPreFreqErrView m_ofdmPreFreqErrView;
		private IQImpairmentView m_iqImpairmentView;
		protected AxUserInfoSummaryView m_UserInfoSummaryView;
        protected AxUnusedToneErrorView m_UnusedToneErrorView;


		/// <summary>
		/// Assigned as the constructor's last step, so ProcessMarkerKey, ProcessPeakSearchKey,
		/// ConnectEvents and DisconnectEvents depend on it having been created.
		/// </summary>
		protected WlanEVMMarkerUIHandler m_markerUiHandler;
        protected WLANTerminationProvider m_soAppsTerminationProvider;

		#region Help Topic ID
		private int m_Help_Span = 46399;
		private int m_Help_MarkerFunc = 46338;
		private int m_Help_MarkerTo = 46339;
		private int m_Help_TraceDector = 46413;
		private int m_Help_SweepControl = 46412;
		#endregion

		#region Construction and Linkage


		/// <summary>
		/// The steps run in a required order: the measurement bar is created before
		/// InitializeMeasurementBar wires its IF gain state; InitializeDataObjects caches
		/// m_viewSwitch and m_radioStd before CreateViews and SwitchView read them; and SwitchView
		/// runs only once every view exists. Several of these steps are virtual, so an override
		/// runs before a derived class's constructor body and must not rely on fields that body
		/// sets.
		/// </summary>
		public WlanEvmViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas,parentView)
		{
			this.m_parentMeas = (WlanEvmMeasurement)theMeas;
			this.m_data = m_parentMeas.DataDictionary;

			this.Name = "WlanEvmViewContainer";
            this.m_soAppsTerminationProvider = new WLANTerminationProvider(this.m_data);
            this.TerminationProvider = m_soAppsTerminationProvider;

            // Create the measurement bar and add add it to this container
            this.m_measBar = new WlanEvmMeasBar(Measurement);
            // The cell starts as a blank string until the first pass/fail update writes "PASS" or
            // "FAIL" into it.
            this.m_measBar.UseCellAB = true;
            this.m_measBar.CellAB = " ";
            this.Controls.Add(this.m_measBar);
            this.MeasurementBar = this.m_measBar;

			this.UpdateAssociations();  //to give us a panel

            //setup stuff for the measurement bar
            InitializeMeasurementBar();
            // Create the supported view and hook up associated parameters
            this.InitializeDataObjects();

            // Create Soft panels
            this.CreateSoftPanels();

            // Create result views
            this.CreateViews();

            //for member controls of derived user control classes
            this.AddDisplays();
          

            // Switch to the correct view (result type selection)
            this.SwitchView();
            // Derived containers can override CreateMarkerUIHandlerInstance to supply their own
            // handler type; it is called here after the views and softpanels are set up.
            this.m_markerUiHandler = this.CreateMarkerUIHandlerInstance();
		}

		protected virtual WlanEVMMarkerUIHandler CreateMarkerUIHandlerInstance()
		{
			return new WlanEVMMarkerUIHandler(m_data, this, this.m_parentMeas.MarkerDataHandler);
		}

			/// <summary>
			/// Reads the IF gain level and auto parameters and passes them, together with the
			/// container's EventConnectionManager, to the measurement bar. It then has the bar hook
			/// its own value-changed events. m_measBar must already exist.
			/// </summary>
			private void InitializeMeasurementBar()
			{
				
				// Create measurement bar and add it to this container
				IEnumParameter ifGainLevel = DataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            
				IBooleanParameter ifGainAuto = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

				m_measBar.AddIFGainState(ifGainLevel,ifGainAuto,EventConnectionManager);

				m_measBar.InitializeValueChangedEvents(EventConnectionManager);
				
			}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components container is disposed here; the views and the
			// measurement bar are child controls and are left to the base Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Cache Data object access here. 
		/// </summary>
		protected virtual void InitializeDataObjects ()
		{
			// Each cached parameter gets a handler registered through EventConnectionManager, so
			// its hookup follows the container's ConnectEvents and DisconnectEvents.
			m_viewSwitch	= m_data.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
			m_passFail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
			m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");

			EventConnectionManager.Add(m_viewSwitch,new EventHandler(this.ViewSwitchValueChanged));
			EventConnectionManager.Add(m_passFail, new EventHandler(this.PassFailValueChanged));
		    EventConnectionManager.Add(m_radioStd, new EventHandler(RadioStandardValueChanged));
			// Called once directly so the pass/fail cell reflects the current value without
			// waiting for a change; it queues UpdatePassFailOnMeasbar, which needs m_measBar to
			// exist.
			PassFailValueChanged(this, null);

		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// The marker handler's events are connected and disconnected together with the
			// container's own events.
			this.m_markerUiHandler.ConnectEvents();
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			this.m_markerUiHandler.DisconnectEvents();
		}


		/// <summary>
		/// Create softpanel, and place it in the DefaultPanel property. Overrides should
		/// create all the softpanels here, and only place the default panel in the DefaultPanel
		/// property, since other panels will be referred to later through PanelBase.SetContext().
		/// </summary>
		protected void CreateSoftPanels()
		{
			//all the other softpanels are loaded when they are needed 
			DefaultPanel = new SoftPanelActivationInfo(typeof(WlanTwo80MFreqPanelInfo), new object [] {this, true, false});
		}

		/// <summary>
		/// for member controls of derived user control classes
		/// </summary>
		protected virtual void AddDisplays ()
		{
		}

		/// <summary>
		/// Creates every result view up front, including the four burst-info variants, so switching
		/// view or radio standard only reactivates an existing control. Each view gets a ViewName
		/// and fills the container.
		/// </summary>
		protected virtual void CreateViews()
		{
			// Create the various result views and assign them the correct Result Types
			m_iqPolarView = new IqPolarView(m_parentMeas);
			m_iqPolarView.ViewName = "IQPolarView";
			m_iqPolarView.Dock = DockStyle.Fill;
			AddView(m_iqPolarView);

			m_ofdmQuadView = new WlanOFDMQuadView(m_parentMeas);
			m_ofdmQuadView.ViewName = "OFDMQuadView";
			m_ofdmQuadView.Dock = DockStyle.Fill;
			AddView(m_ofdmQuadView);

			m_dsssQuadView = new WlanDSSSQuadView(m_parentMeas);
			m_dsssQuadView.ViewName = "DSSSQuadView";
			m_dsssQuadView.Dock = DockStyle.Fill;
			AddView(m_dsssQuadView);
 
			m_numericView	= new WlanNumericResultView(m_parentMeas);
			m_numericView.ViewName = "NumericView";
			m_numericView.Dock = DockStyle.Fill;
			AddView(m_numericView);

			m_demodBitsView = new WlanDemodBitsView(m_parentMeas);
			m_demodBitsView.ViewName = "DemodBitsView";
			m_demodBitsView.Dock = DockStyle.Fill;
			AddView(m_demodBitsView);

			m_burstInfoView = new BurstInfoView(m_parentMeas);
			m_burstInfoView.ViewName = "BurstInfoView";
			m_burstInfoView.Dock = DockStyle.Fill;
			AddView(m_burstInfoView);

			m_acBurstInfoView = new AcBurstInfoView(m_parentMeas);
			m_acBurstInfoView.ViewName = "AcBurstInfoView";
			m_acBurstInfoView.Dock = DockStyle.Fill;
			AddView(m_acBurstInfoView);



            m_axBurstInfoView = new AxBurstInfoView(m_parentMeas);
            m_axBurstInfoView.ViewName = "AxBurstInfoView";
            m_axBurstInfoView.Dock = DockStyle.Fill;
            AddView(m_axBurstInfoView);

            m_ahBurstInfoView = new AhBurstInfoView(m_parentMeas);
			m_ahBurstInfoView.ViewName = "AhBurstInfoView";
			m_ahBurstInfoView.Dock = DockStyle.Fill;
			AddView(m_ahBurstInfoView);

			m_ofdmPreFreqErrView = new OfdmPreFreqErrView(m_parentMeas);
			m_ofdmPreFreqErrView.ViewName = "OFDMPreFreqErrView";
			m_ofdmPreFreqErrView.Dock = DockStyle.Fill;
			AddView(m_ofdmPreFreqErrView);

			m_iqImpairmentView = new IQImpairmentView(m_parentMeas);
			m_iqImpairmentView.ViewName = "OFDMIQImpairView";
			m_iqImpairmentView.Dock = DockStyle.Fill;
			AddView(m_iqImpairmentView);

            m_UserInfoSummaryView = new AxUserInfoSummaryView(m_parentMeas);
            m_UserInfoSummaryView.ViewName = "UserInfoSummaryView";
            m_UserInfoSummaryView.Dock = DockStyle.Fill;
            AddView(m_UserInfoSummaryView);

		    m_UnusedToneErrorView = new AxUnusedToneErrorView(m_parentMeas);
		    m_UnusedToneErrorView.ViewName = "UnusedToneErrorView";
		    m_UnusedToneErrorView.Dock = DockStyle.Fill;
		    AddView(m_UnusedToneErrorView);
		}

		protected override void ProcessNextMarkerKey()
		{
			// Marker To has no panel of its own here; a blank panel shows the title and help
			// topic.
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), 
				new object[] { SoftpanelResources.MarkerTo,this.m_Help_MarkerTo}));
		}

		protected override void ProcessMarkerFunctionKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), 
				new object[]{SoftpanelResources.MarkerFunction,this.m_Help_MarkerFunc}));

		}
		protected override void ProcessMarkerKey()
		{
			m_markerUiHandler.MarkerHKeyPressed();

		}

		protected override void ProcessPeakSearchKey()
		{
			m_markerUiHandler.PeakSearchHKeyPressed();
		}

		protected override void ProcessFrequencyKey()
		{
			// Opens the same frequency panel type as the default panel, but with the measurement
			// as its first argument instead of this container.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WlanTwo80MFreqPanelInfo), new Object[] {m_parentMeas, true, false}));
		}

		protected override void ProcessMeasSetupKey()
		{
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[]{this}));
		}

		protected override void ProcessSpanKey()
		{
			// The final && applies only to the DSSSIQErrorSingle or Demodulation_Bits group. For
			// example, Numeric always gets the blank panel, while DSSSIQErrorSingle gets it only
			// when the OFDM quad view's current window is its right-bottom result. All other cases
			// fall through to the EVM X-scale panel.
			if (((ViewSelect)m_viewSwitch.Value == ViewSelect.Demodulation_ByRecommendedPracticeTable)
                || ((ViewSelect)m_viewSwitch.Value == ViewSelect.Numeric) 
                || ((ViewSelect)m_viewSwitch.Value == ViewSelect.HTSIG)
                || ((((ViewSelect)m_viewSwitch.Value == ViewSelect.DSSSIQErrorSingle)
                    || ((ViewSelect)m_viewSwitch.Value == ViewSelect.Demodulation_Bits))
                    && object.ReferenceEquals(m_ofdmQuadView.CurrentWindow, m_ofdmQuadView.RightBottomResult)))
			{
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ SoftpanelResources.XScale,this.m_Help_Span}));
				return;
			}
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmXScalePanelInfo), new object[]{this}));
		}

		protected override void ProcessAmplitudeKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmpYScalePanelInfo), new object[]{this}));

		}

		protected override void ProcessBWKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
		}

		protected override void ProcessTraceKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), 
				new object[]{SoftpanelResources.TraceDetector,this.m_Help_TraceDector}));

		}

		protected override void ProcessViewDisplayKey()
		{
			// Clearing the active function first leaves no parameter selected while the
			// View/Display panel is shown. ViewSettings_DemodBits_Click is passed in as the
			// handler for that panel's paging buttons.
			this.ActiveFunction.SelectedObject = null;
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), 
                new object[]{this, null, null, new EventHandler(ViewSettings_DemodBits_Click)}));
		}

		protected override void ProcessTriggerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[]{DataDictionary,true,false,true}));
		}

		protected override void ProcessSweepKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo), 
				new object[]{SoftpanelResources.SweepControl,this.m_Help_SweepControl}));
		}

		protected override void ProcessInputOutputKey()
		{
			// The I/O panel type is the same either way; only the KeyState argument changes,
			// showing the amplitude-correction keys when the configuration supports them and
			// hiding them otherwise.
			if (m_parentMeas.MeasConfig.SupportAmpcor)
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object [] {this, KeyState.Show}));
			}
			else
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object [] {this, KeyState.Hide}));
			}
		}
		// delegate handle View Switching
		protected void ViewSwitchValueChanged(object sender, EventArgs e)
		{
			// The switch is queued onto this control's thread through
			// ControlsHelper.SafeBeginInvoke rather than run inside the parameter's change
			// notification.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SwitchView));
		}

		private delegate void VoidProcessDelegate();
		
		/// <summary>
		/// The mapping from ViewSelect to view is fixed here and must match DoDrawResults case for
		/// case. Otherwise the view being shown and the view being drawn would differ.
		/// </summary>
		protected virtual void SwitchView()
		{
			switch ((ViewSelect)m_viewSwitch.Value)
			{
				case ViewSelect.OFDMIQErrorSingle:
					this.ActiveView(m_iqPolarView);
					break;
				case ViewSelect.DSSSIQErrorSingle:
					this.ActiveView(m_ofdmQuadView);
					break;
				case ViewSelect.Demodulation_Bits:
					this.ActiveView(m_dsssQuadView);
					break;
				case ViewSelect.Numeric:
					this.ActiveView(m_numericView);
					break;
				case ViewSelect.Demodulation_ByRecommendedPracticeTable:
					this.ActiveView(m_demodBitsView);
					// The demod bits graph is forced to update when it becomes active, in addition
					// to the redraw that IsResultsUpdated triggers.
					m_demodBitsView.DemodBitsGraphResult.EnforceUpdate();
					break;
				case ViewSelect.HTSIG:
                    // The order of these checks matters: 11ac or 11af come first, then 11ah, then
                    // 11ax, with the legacy burst-info view as the fallback. The same chain
                    // appears in RadioStandardChanged and DoDrawResults and must stay in step with
                    // them.
                    if (Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                    {
                        this.ActiveView(m_acBurstInfoView);
                    }
                    else if (Utilities.Is11ah(m_radioStd))
                    {
                        this.ActiveView(m_ahBurstInfoView);
                    }
                    else if (Utilities.Is11ax(m_radioStd))
                    {
                        this.ActiveView(m_axBurstInfoView);
                    }
                    else
                    {
                        this.ActiveView(m_burstInfoView);
                    }
					break;
				case ViewSelect.OfdmPreamble:
					this.ActiveView(m_ofdmPreFreqErrView);
					break;
                case ViewSelect.IQImpairment:
                    this.ActiveView(m_iqImpairmentView);
                    break;
                case ViewSelect.UserInfo:
                    this.ActiveView(m_UserInfoSummaryView);
                    break;
		        case ViewSelect.UnusedTone:
		            this.ActiveView(m_UnusedToneErrorView);
		            break;
			}
			// Set even when the value matches no case, so the next DrawResults call always redraws
			// whatever view is current.
			m_parentMeas.IsResultsUpdated = true;
		}

		// delegate handle view switching
		protected void RadioStandardValueChanged(object sender, EventArgs e)
		{
			// Queued the same way as view switching, so the radio-standard handling runs on this
			// control's thread.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(RadioStandardChanged));
		}
		protected virtual void RadioStandardChanged()
		{
			IFrequencyParameter centerFrequency = DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
            IFrequencyParameter segment1Freq = DataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
		    IFrequencyParameter segment2Freq = DataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            IEnumParameter radioStandard = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");

            // If either carrier segment parameter is missing, the method returns here: it changes
            // no selection, switches no view and leaves IsResultsUpdated untouched.
            if (segment1Freq == null || segment2Freq == null) return;
            if (this.ActiveFunction != null)
            {


            // Moves the active-function selection between the single center frequency and the two
            // segment frequencies. Selecting Center Frequency under a two-80 standard moves the
            // selection to segment 1, and selecting either segment under any other standard moves
            // it back to Center Frequency.
            if ((ReferenceEquals(ActiveFunction.SelectedObject, centerFrequency)) && (Utilities.IsTwo80(m_radioStd)))
		    {
                ActiveFunction.SelectedObject = segment1Freq;
		    }
            if ((ReferenceEquals(ActiveFunction.SelectedObject, segment1Freq)) ||
                (ReferenceEquals(ActiveFunction.SelectedObject, segment2Freq)))
            {
                if (!(Utilities.IsTwo80(m_radioStd)))
                    ActiveFunction.SelectedObject = centerFrequency;
            }
            }
            

			switch ((ViewSelect)m_viewSwitch.Value)
			{
				case ViewSelect.DSSSIQErrorSingle:
				case ViewSelect.OfdmPreamble:
                case ViewSelect.IQImpairment:

					// Only 802.11b makes these views switch, to Demodulation_Bits and the DSSS
					// quad view. The parameter value and the active view are set together so they
					// stay in agreement.
					if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard.B11)
					{
                        m_viewSwitch.Value = ViewSelect.Demodulation_Bits;
                        ActiveView(m_dsssQuadView);
					}
					break;
				case ViewSelect.Demodulation_Bits:
                    // For 11a/g OFDM, 11n, 11ac and 11ah, the Demodulation_Bits view is replaced
                    // by DSSSIQErrorSingle and the OFDM quad view. Any other standard, such as
                    // 11ax or 11af, keeps the current view.
                    if ((Utilities.Is11ag_OFDM(m_radioStd)) ||(Utilities.Is11n(m_radioStd))||(Utilities.Is11ac(m_radioStd)) || (Utilities.Is11ah(m_radioStd)))
					{
						m_viewSwitch.Value = ViewSelect.DSSSIQErrorSingle;
						ActiveView(m_ofdmQuadView);
					}
					break;
                case ViewSelect.HTSIG:
                    // The burst-info view is reselected for the new standard with the same
                    // precedence used in SwitchView.
                    if (Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                    {
                        this.ActiveView(m_acBurstInfoView);
                    }
                    else if (Utilities.Is11ah(m_radioStd))
                    {
                        this.ActiveView(m_ahBurstInfoView);
                    }
                    else if (Utilities.Is11ax(m_radioStd))
                    {
                        this.ActiveView(m_axBurstInfoView);
                    }
                    else
                    {
                        this.ActiveView(m_burstInfoView);
                    }
                    break;
                case ViewSelect.OFDMIQErrorSingle:

			        break;
			}

			// Marks the results as changed so the next DrawResults redraws under the possibly new
			// view.
			m_parentMeas.IsResultsUpdated = true;
		}

        
	
		/// <summary>
		/// The update flag is tested and cleared under SyncRoot, so a flag set while a redraw is
		/// running is not lost. TraceRefreshed is raised on every call, whether or not anything was
		/// redrawn.
		/// </summary>
		protected override void DrawResults()
		{
			lock (m_parentMeas.SyncRoot)
			{
			    if (m_parentMeas.IsResultsUpdated)
			    {
				    DoDrawResults();
				    m_parentMeas.IsResultsUpdated = false;
			    } // if results have been updated, convert to screen coordinates, and pass to the view

			    if (TraceRefreshed != null) TraceRefreshed(this, System.EventArgs.Empty);
			} // lock updates
		}

		/// <summary>
		/// Redraws only the view that matches the current view-select value, using the same mapping
		/// as SwitchView. It then refreshes the pass/fail cell directly, since this already runs on
		/// the drawing path.
		/// </summary>
		protected virtual void DoDrawResults()
		{
			// Refresh the results
			switch ((ViewSelect)m_viewSwitch.Value)
			{
				case ViewSelect.OFDMIQErrorSingle:
					m_iqPolarView.DrawResults();
					break;
				case ViewSelect.DSSSIQErrorSingle:
					m_ofdmQuadView.DrawResults();
					break;
				case ViewSelect.Demodulation_Bits:
					m_dsssQuadView.DrawResults();
					break;
				case ViewSelect.Numeric:
					m_numericView.DrawResults();
					break;
				case ViewSelect.Demodulation_ByRecommendedPracticeTable:
					m_demodBitsView.DrawResults();
					break;
				case ViewSelect.HTSIG:
                    if (Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                    {
                        m_acBurstInfoView.DrawResults();
                    }
                    else if (Utilities.Is11ah(m_radioStd))
                    {
                        m_ahBurstInfoView.DrawResults();
                    }
                    else if (Utilities.Is11ax(m_radioStd))
                    {
                        m_axBurstInfoView.DrawResults();
                    }
		            else
                    {
                        m_burstInfoView.DrawResults();
                    }
                    break;
				case ViewSelect.OfdmPreamble:
					m_ofdmPreFreqErrView.DrawResults();
					break;
				case ViewSelect.IQImpairment:
					m_iqImpairmentView.DrawResults();
					break;
                case ViewSelect.UserInfo:
			        m_UserInfoSummaryView.DrawResults();
			        break;
                case ViewSelect.UnusedTone:
			        m_UnusedToneErrorView.DrawResults();
			        break;
			}
			UpdatePassFailOnMeasbar();
		}
		protected void PassFailValueChanged(object sender, EventArgs e)
		{
			// Queued through SafeBeginInvoke like the other change handlers, because it writes to
			// the measurement bar control.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdatePassFailOnMeasbar));
		}

		private void UpdatePassFailOnMeasbar()
		{
			if (m_passFail.Value) m_measBar.CellAB = "FAIL";
			else  m_measBar.CellAB = "PASS";
		}

		/// <summary>
		/// the event handler for the paging buttons in View|Display panel.
		///  Passes the paging type of the pressed button on to the demod bits result.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ViewSettings_DemodBits_Click(object sender, EventArgs e)
		{
		    // The sender must be a SoftKeyBase whose ButtonData holds a PagingType, or these casts
		    // throw InvalidCastException.
		    SoftKeyBase key = (SoftKeyBase)sender;
            PagingEventArgs.PagingType pagingType = (PagingEventArgs.PagingType)key.ButtonData;
            PagingEventArgs pevent = new PagingEventArgs(pagingType);
		    // The paging request always goes to the demod bits result, whichever view is currently
		    // active.
		    this.m_demodBitsView.DemodBitsGraphResult.OnPagingUpdate(this, pevent);
		}

		private bool CalcItemsToShowAfterScroll(SoftKey btnPressed, int numOfItemsInTable, 
			int numOfLinesVisible, int oldTopItemIndex,
			out int newTopItemIndex, out int newBottomItemIndex)
		{
			//several checking to return the value of items to display in the table
			//assuming: oldtopIndex <= oldBottomIndex
			newTopItemIndex = 0;
			newBottomItemIndex = 0;

            if (numOfLinesVisible < 1)
            {
                return false;
            }

			if (numOfItemsInTable < 1)
            {
                return false;
            }
			//use index to calculate instead
			int maxIndexInTable = numOfItemsInTable-1;

			//need to judge the scroll type depending on which button is pressed
			//otherwise, the table may not able to scroll up or down
			if ( btnPressed.ButtonData.Equals(ScrollType.PageLeft) ) //page up
			{
				newTopItemIndex = oldTopItemIndex - numOfLinesVisible;
			}
			else if ( btnPressed.ButtonData.Equals(ScrollType.PageRight) ) //page down
			{
				newTopItemIndex = oldTopItemIndex + numOfLinesVisible;
			}
			else if ( btnPressed.ButtonData.Equals(ScrollType.LineLeft) ) //previous line
			{
				newTopItemIndex = oldTopItemIndex - 1;
			}
			else if ( btnPressed.ButtonData.Equals(ScrollType.LineRight) ) //next line
			{
				newTopItemIndex = oldTopItemIndex + 1;
			}
			else if ( btnPressed.ButtonData.Equals(ScrollType.Top) ) //ctrl home
			{
				newTopItemIndex = 0;
			}
			else if ( btnPressed.ButtonData.Equals(ScrollType.Bottom) ) //ctrl end
			{
				newTopItemIndex = maxIndexInTable - numOfLinesVisible + 1;
			}
			else
			{
				newTopItemIndex = oldTopItemIndex;
			}

			//boundary check
			newTopItemIndex = Math.Min(Math.Max(0, newTopItemIndex), maxIndexInTable);//max is the last line of the table
			newBottomItemIndex = newTopItemIndex + numOfLinesVisible - 1;
			newBottomItemIndex = Math.Min(newBottomItemIndex, maxIndexInTable);//max is the last line of the table

			return true;
		}


		#endregion

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
			{
				this.PrepareResources();
			}
			else
			{
				this.ReleaseResources();
			}
		}

		private void ReleaseResources()
		{
		}

		private void PrepareResources()
		{
		}

		#region public properties

		/// <summary>
		/// Each setter only replaces the field; SwitchView and DoDrawResults then work with
		/// whatever instance the field holds.
		/// </summary>
		public IqPolarView WlanPolarView
		{
			get { return m_iqPolarView; }
			set { m_iqPolarView = value; }
		}

		public WlanDSSSQuadView WlanIQErrorView
		{
			get { return m_dsssQuadView; }
			set { m_dsssQuadView = value; }
		}

		public WlanOFDMQuadView WlanOFDMErrorView
		{
			get { return m_ofdmQuadView; }
			set { m_ofdmQuadView = value; }
		}

		public WlanNumericResultView WlanNumericMetricView
		{
			get { return m_numericView; }
			set { m_numericView = value; }
		}

		public WlanDemodBitsView WlanDemodView
		{
			get { return m_demodBitsView; }
			set { m_demodBitsView = value; }
		}

		public BurstInfoView BurstInfoHTLSigView
		{
			get { return m_burstInfoView; }
			set { m_burstInfoView = value; }
		}

		public AcBurstInfoView AcBurstInfoVHTLSigView
		{
			get { return m_acBurstInfoView; }
			set { m_acBurstInfoView = value; }
		}

        public AxBurstInfoView AxBurstInfoView
        {
            get { return m_axBurstInfoView; }
            set { m_axBurstInfoView = value; }
        }

        public AhBurstInfoView AhBurstInfoView
		{
			get { return m_ahBurstInfoView; }
			set { m_ahBurstInfoView = value; }
		}

		public OfdmPreFreqErrView OFDMPreFreqErrView
		{
			get { return m_ofdmPreFreqErrView; }
			set { m_ofdmPreFreqErrView = value;}
		}

		public IQImpairmentView IQImpairmentView
		{
			get {return m_iqImpairmentView;}
			set {m_iqImpairmentView = value;}
		}

	    public AxUserInfoSummaryView UserInfoSummaryView
	    {
                get { return m_UserInfoSummaryView; }
                set { m_UserInfoSummaryView = value; }
        }

	    public AxUnusedToneErrorView UnusedToneErrorView
	    {
	        get { return m_UnusedToneErrorView; }
	        set { m_UnusedToneErrorView = value; }
	    }
	    #endregion
	}

	/// <summary>
	/// Event args for QuadView refresh, so can pass info on whether main quad menu swith changes
	/// </summary>
	[DesignerCategory("")]
	public class RefreshEventArgs : EventArgs
	{
		#region Private variables
		/// <summary>
		/// Set once by the constructor and exposed read-only through RefreshType.
		/// </summary>
		string _refreshType;
		#endregion

		#region Public Properties
		public string RefreshType
		{
			get{return this._refreshType;}
		}
		#endregion 

		#region Constructor
		public RefreshEventArgs (string type)
		{
			this._refreshType = type;
		}
		#endregion
	}
}
