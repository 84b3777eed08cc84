/*
 * Hosts the WLAN in-band spurious measurement view: a measurement bar on top and spectrum, metrics
 * and gate-trace result controls arranged in splitter layouts. The constructor stores the
 * measurement and its data dictionary, then builds the UI, the displays and the event
 * subscriptions in that order. The ViewSelect and GateView parameters pick and rebuild the layout,
 * and SetSize divides the height to match the chosen layout. DrawResults and SwitchView both
 * redraw the results under a shared lock. Parameter callbacks route through
 * ControlsHelper.SafeBeginInvoke before touching controls, and the measurement bar cells show the
 * gate state and the pass/fail result.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using GlobalCollections = System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;

#endregion

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{

	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Would be too costly to refactor now")]
	[DesignerCategory("")]
	public class IbspMeasViewContainer : MeasurementViewContainer
	{
		#region Constructor
		public IbspMeasViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
			// These two fields must be set before InitializeComponent, which reads m_data and
			// builds the measurement bar from m_meas.
			m_meas = (IbspMeasurement)theMeas;
			m_data = theMeas.DataDictionary;

			InitializeComponent();

			Initialize();

			SubscribeEvents();

			// The frequency key opens this same panel type, and IsDynamic is set only after every
			// display exists.
			DefaultPanel = typeof(AclrFrequencyPanelInfo);
			IsDynamic = true;
		}
		#endregion Constructor

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (m_measBar != null)
                {
                    // The bar's active function is detached before the bar is disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }

                if (m_MarkerUIHandler != null)
                {
                    m_MarkerUIHandler.DisconnectEvents();
                    m_MarkerUIHandler = null;
                }

                if (m_RfSpectrumControl != null)
                {
                    m_RfSpectrumControl.Dispose();
                    m_RfSpectrumControl = null;
                }
                if (m_MetricsControl != null)
                {
                    m_MetricsControl.Dispose();
                    m_MetricsControl = null;
                }
                if (m_gateResult != null)
                {
                    m_gateResult.Dispose();
                    m_gateResult = null;
                }
                if (m_intPreampPanel != null)
                {
                    m_intPreampPanel.Dispose();
                    m_intPreampPanel = null;
                }
            }
			base.Dispose(disposing);
		}
		#endregion Dispose

		protected virtual void InitializeComponent()
		{
			#region Windows.Forms Designer

			this.Name = "WlanIbspViewContainer";
			this.Size = new System.Drawing.Size(840, 608);

			IBooleanParameter gateState = m_data["GateState"] as IBooleanParameter;
			if (gateState != null)
			{
				EventConnectionManager.Add(gateState, OnGateStateValueChanged);
				OnGateStateValueChanged(this, null);
			}

			#endregion

			CreateMeasurementBar();

			UpdateAssociations();

			m_measBar.InitializeValueChangedEvents(EventConnectionManager);
		}

		protected virtual void CreateMeasurementBar()
		{
			// The three strings name the data parameters the bar displays.
			m_measBar = new WlanIBSpuriousSweptMeasBar(m_meas, "MeasMethod", "ChannelNum", "TxFrequency");
			m_measBar.Dock = DockStyle.Top;
			// A single space gives the AB cell content before UpdatePassFailOnMeasbar first writes
			// PASS or FAIL.
			m_measBar.CellAB = " ";
			m_measBar.UseCellAB = true;
			Controls.Add(m_measBar);
			MeasurementBar = m_measBar;
		}

		#region Initialize Measurement View 
		protected virtual void Initialize()
		{
			// The parameters fetched here are used by UpdateLayout, and SetupDisplays must create
			// the controls the layouts add, so this order is required.
			InitializeDataObjects();

			CreateSoftPanels();

			SetupDisplays();                                        //Create displays

			UpdateLayout();

			m_soAppsTerminationProvider = new BtTerminationProvider(m_data);
			TerminationProvider = m_soAppsTerminationProvider;

			// The marker handler is created last and is given the measurement's MarkerDataHandler.
			m_MarkerUIHandler = new IbspMarkerUIHandler(m_data, this, m_meas.MarkerDataHandler);

		}
		#endregion Initialize

		private void InitializeDataObjects()
		{
			m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
			m_CalcClimitsFail = (IBooleanParameter)m_data.SafeGet("Calculate Climits Fail");
			m_MeasMethod = (IEnumParameter)m_data.SafeGet("MeasMethod");


			// EventConnectionManager owns these subscriptions. The MeasMethod change reuses the
			// trace-panel callback, which does nothing unless the sender is a
			// TraceDetectorPanelInfo.
			EventConnectionManager.Add(m_CalcClimitsFail, PassFail_ValueChanged);
			EventConnectionManager.Add(m_MeasMethod, OnTraceDetectorPanelActive);
			m_gateView = m_data["GateView"] as IBooleanParameter;
		}

		private void CreateSoftPanels()
		{
			m_intPreampPanel = new InternalPreampPanel(m_data);
			SetSoftPanelAutoControl(true);
		}

		#region Setup RuntimeDisplays

		protected virtual void SetupDisplays()
		{
			SetupCommonDisplays();
			CreateIbspGraphResult();
		}


		protected void SetupCommonDisplays()
		{
			UseSplitterLayout();
			m_gateResult = new CommonGateResultControl(m_data);
			m_gateResult.Name = "m_gateResultControl";
			// The gate graph starts with an X range of 0 to 1000 and a Y range of -100 to 0.
			m_gateResult.m_gateGraph.SetUpXRange(0, 1000);
			m_gateResult.m_gateGraph.SetUpYRange(-100, 0);
		}

		protected virtual void CreateIbspGraphResult()
		{
			m_RfSpectrumControl = new RfSpectrumControl(m_data);
			m_MetricsControl = new MetricsControl(m_data);
		}

		#endregion Create Displays

        #region Setup Layouts

        /// <summary>
        /// Chooses a layout name from GateView and ViewSelect and builds it only the first time,
        /// because FindLayout finds it on later calls and the control list is then ignored.
        /// EnvelopePower uses EnvelopeGateLayout whether the gate view is on or off. A ViewSelect
        /// value without a case leaves _currentLayoutName as it was. The gate graph is part of the
        /// layout only for Spectrum with the gate view on.
        /// </summary>
        protected virtual void UpdateLayout()
		{
			List<Control> list = new List<Control>();
			IBooleanParameter gateView = m_data.SafeGet<IBooleanParameter>("GateView");
			if (m_gateView.Value)
			{
				switch ((ViewSelect)m_ViewSelect.Value)
				{
					case ViewSelect.EnvelopePower:
						_currentLayoutName = EnvelopeGateLayout;
						if (!FindLayout(_currentLayoutName))
						{
							list.Add(m_MetricsControl);
							AddLayout(_currentLayoutName, LayoutType.Double, list);
						}
						ActiveLayout(_currentLayoutName, 1);
						break;

					case ViewSelect.Spectrum:
						_currentLayoutName = SpectrumGateLayout;
						if (!FindLayout(_currentLayoutName))
						{
							list.Add(m_gateResult);
							list.Add(m_RfSpectrumControl);
							list.Add(m_MetricsControl);
							AddLayout(_currentLayoutName, LayoutType.XYScalar, list);
						}
						ActiveLayout(_currentLayoutName, 2);
						break;
				}
			}
			else
			{
				switch ((ViewSelect)m_ViewSelect.Value)
				{
					case ViewSelect.EnvelopePower:
						_currentLayoutName = EnvelopeGateLayout;
						if (!FindLayout(_currentLayoutName))
						{
							list.Add(m_MetricsControl);
							AddLayout(_currentLayoutName, LayoutType.Double, list);
						}
						ActiveLayout(_currentLayoutName, 1);
						break;

					case ViewSelect.Spectrum:
						_currentLayoutName = SpectrumNoGateLayout;
						if (!FindLayout(_currentLayoutName))
						{
							list.Add(m_RfSpectrumControl);
							list.Add(m_MetricsControl);
							AddLayout(_currentLayoutName, LayoutType.Double, list);
						}
						ActiveLayout(_currentLayoutName, 1);
						break;
				}
			}

			// Resizing runs on every call, including when an existing layout is reused.
			SetSize();
		}
		#endregion Setup Layouts

		#region SetSize
		/// <summary>
		/// Divides the client height according to _currentLayoutName. For example, with a height of
		/// 600 the gated spectrum layout gives the gate graph 180, the spectrum (420 × 0.62 =
		/// 260.4, truncated) 260 and the metrics the remaining 160. Without the gate it gives 372
		/// to the spectrum and 228 to the metrics. For the envelope layout the control sizes are
		/// left unchanged before SizeLayout.
		/// </summary>
		protected override void SetSize()
		{
			int width = ViewClientSize.Width;
			int height = ViewClientSize.Height;

			switch (_currentLayoutName)
			{
				case SpectrumGateLayout:
					int gateHeight = (int)(height * 0.30);
					int spectrumHeight = (int)((height - gateHeight) * 0.62);
					if (m_gateResult != null)
						m_gateResult.DesiredSize = new Size(width, gateHeight);
					if (m_RfSpectrumControl != null)
						m_RfSpectrumControl.DesiredSize = new Size(width, spectrumHeight);
					if (m_MetricsControl != null)
						m_MetricsControl.DesiredSize = new Size(width, height - gateHeight - spectrumHeight);
					break;
				case SpectrumNoGateLayout:
					int spectrumHeight1 = (int)(height * 0.62);
					if (m_RfSpectrumControl != null)
						m_RfSpectrumControl.DesiredSize = new Size(width, spectrumHeight1);
					if (m_MetricsControl != null)
						m_MetricsControl.DesiredSize = new Size(width, height - spectrumHeight1);
					break;
			}

			SizeLayout();
		}
		#endregion SetSize

		#region Process Hkeys

		#region PROCESS AMPLITUDE MENU KEY
		protected override void ProcessAmplitudeKey()
		{
			base.ProcessAmplitudeKey();
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanel), this));
		}
		#endregion

		#region PROCESS SPAN MENU KEY
		protected override void ProcessSpanKey()
		{
			base.ProcessSpanKey();
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanel), this));
		}
		#endregion

		/// <summary>
		/// Unlike the amplitude and span keys, this handler does not call the base key handling.
		/// </summary>
		protected override void ProcessFrequencyKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AclrFrequencyPanelInfo)));
		}

		#region PROCESS BW MENU KEY
		protected override void ProcessBWKey()
		{
			base.ProcessBWKey();
			PanelBase.SetContext(typeof(BwPanel));
		}
		#endregion

		#region PROCESS SWEEP MENU KEY
		protected override void ProcessSweepKey()
		{
			base.ProcessSweepKey();
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IbspSweepControlPanelInfo)));
		}
		#endregion

		#region PROCESS TRIGGER MENU KEY
		protected override void ProcessTriggerKey()
		{
			// Passes the data dictionary and three true flags to the trigger panel; base handling
			// is not invoked.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true, true));
		}
		#endregion

		protected override void ProcessViewDisplayKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }, 1));
		}

		#region PROCESS MARKER MENU KEY
		protected override void ProcessMarkerKey()
		{
			base.ProcessMarkerKey();
			m_MarkerUIHandler.MarkerHKeyPressed();
		}
		#endregion

		#region PROCESS NEXTPEAK KEY
		protected override void ProcessNextMarkerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, MarkerToHelpId));
		}
		#endregion

		#region PROCESS MARKER FUNCTION KEY
		protected override void ProcessMarkerFunctionKey()
		{
			m_MarkerUIHandler.MarkerFunctionHKeyPressed();
		}
		#endregion

		#region PROCESS PEAK SEARCH KEY
		protected override void ProcessPeakSearchKey()
		{
			base.ProcessPeakSearchKey();
			m_MarkerUIHandler.PeakSearchHKeyPressed();
		}
		#endregion

		protected override void ProcessMeasSetupKey()
		{
			base.ProcessMeasSetupKey();
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
		}

		#region PROCESS INPUT OUTPUT KEY
		/// <summary>
		/// KeyState.Unknown is used when the measurement config supports Ampcor, otherwise AppOnly.
		/// </summary>
		protected override void ProcessInputOutputKey()
		{
			if (m_meas.MeasConfig.SupportAmpcor)
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Unknown));
			else
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.AppOnly));
		}
		#endregion

		#region PROCESS TRACE KEY
		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), new EventHandler(OnTraceDetectorPanelActive)));
		}

		/// <summary>
		/// Points the trace panel and its clear-write, average, max-hold and min-hold entries at
		/// one help id. It binds six identical update-all ids and forces the detector-type control
		/// to be user-enabled and enabled.
		/// </summary>
		private void OnTraceDetectorPanelActive(object sender, EventArgs ea)
		{
			TraceDetectorPanelInfo spInfo = sender as TraceDetectorPanelInfo;
			if (spInfo != null)
			{
				spInfo.HelpContext = TraceDetectorHelpId;
				spInfo.ClearWriteInfo.HelpContext = TraceDetectorHelpId;
				spInfo.AverageInfo.HelpContext = TraceDetectorHelpId;
				spInfo.MaxHoldInfo.HelpContext = TraceDetectorHelpId;
				spInfo.MinHoldInfo.HelpContext = TraceDetectorHelpId;

				spInfo.BindHelpContext(new int[] { TraceDetectorUpdateAllHelpId, TraceDetectorUpdateAllHelpId, TraceDetectorUpdateAllHelpId, TraceDetectorUpdateAllHelpId, TraceDetectorUpdateAllHelpId, TraceDetectorUpdateAllHelpId });
				spInfo.DetectorType.UserEnabled = true;
				spInfo.DetectorType.Enabled = true;
			}
		}
		#endregion

		#endregion Process Hkeys

		/// <summary>
		/// The lock is shared with SwitchView so the two never run UpdateView at the same time.
		/// ResultsUpdated is cleared only after a redraw, so later draws skip UpdateView until the
		/// measurement sets the flag again. TraceRefreshed fires on every draw whether or not
		/// results changed.
		/// </summary>
		protected override void DrawResults()
		{
			base.DrawResults();
			lock (m_DisplaySync)
			{
				if (m_meas.ResultsUpdated)
				{
					UpdateView();
					m_meas.ResultsUpdated = false;
				}
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
			}
        }
       
        public event EventHandler TraceRefreshed;
        public event EventHandler ResultWindowChanged;

		/// <summary>
		/// Starts as SpectrumWindow, so ResultWindowChanged fires only when the active window
		/// leaves that value.
		/// </summary>
		int m_currentWindow = SpectrumWindow;
        public int CurrentWindow
        {
            get { return m_currentWindow; }
        }

        public RfSpectrumControl RfSpectrumControl
        {
            get { return m_RfSpectrumControl; }
        }
        /// <summary>
        /// Fills the gate graph from the measurement's gate-view trace holder only when the gate
        /// view is on and a trace exists. Trace 1 is shown with the unseen trace when the holder
        /// enables it, and is hidden otherwise. The spectrum and metrics controls update every
        /// time. The gate graph is redrawn and invalidated only when the gate view is on.
        /// </summary>
        public void UpdateView()
		{
			if (m_gateView.Value && m_meas.GateViewTraceHolder.Trace != null)
			{
				m_gateResult.m_gateGraph.SweepTime = m_meas.GateViewTraceHolder.SweepTime;
				m_gateResult.m_gateGraph.SelectedTraceData.Update(m_meas.GateViewTraceHolder.TraceIndex, m_meas.GateViewTraceHolder.Trace, m_meas.GateViewTraceHolder.DataAmount, m_meas.GateViewTraceHolder.NumberOfValidPoints);
                if (m_meas.GateViewTraceHolder.EnableUnseenTrace)
                {
                    m_gateResult.m_gateGraph.Traces[1].On = true;
                    // For the unseen trace, DataAmount is passed as both the data amount and the
                    // valid-point count.
                    m_gateResult.m_gateGraph.Traces[1].Update(m_meas.GateViewTraceHolder.TraceIndex, m_meas.GateViewTraceHolder.UnseenTrace, m_meas.GateViewTraceHolder.DataAmount, m_meas.GateViewTraceHolder.DataAmount);
                }
                else
                {
                    m_gateResult.m_gateGraph.Traces[1].On = false;
                }
            }

            m_RfSpectrumControl.UpdateResults();
            m_MetricsControl.UpdateResults();
            if (m_gateView.Value)
            {
                this.m_gateResult.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.Draw);
                this.m_gateResult.m_gateGraph.Invalidate(false);
            }
        }

		#region IMeasurementViewControl Members

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_RfSpectrumControl.ConnectEvents();
			m_MetricsControl.ConnectEvents();
			m_MarkerUIHandler.ConnectEvents();
			// A change to either ViewSelect or GateView rebuilds the layout through ViewChanged.
			m_ViewSelect.AfterValueChanged += ViewChanged;
			m_gateView.AfterValueChanged += ViewChanged;
		}

		protected override void DisconnectEvents()
		{
			// The null checks cover the case where Dispose has already set these fields to null.
			if (m_RfSpectrumControl != null)
				m_RfSpectrumControl.DisconnectEvents();
			if (m_MetricsControl != null)
				m_MetricsControl.DisconnectEvents();
			if (m_MarkerUIHandler != null)
				m_MarkerUIHandler.DisconnectEvents();
			m_ViewSelect.AfterValueChanged -= ViewChanged;
			m_gateView.AfterValueChanged -= ViewChanged;
			base.DisconnectEvents();
		}
		#endregion

		#region Result Window Control

		/// <summary>
		/// The layout is rebuilt before SwitchView, so UpdateView draws into the controls of the
		/// newly active layout.
		/// </summary>
		private void ViewChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
			{
				UpdateLayout();
				SwitchView((ViewSelect)m_ViewSelect.Value);
			}));
		}

		/// <summary>
		/// The view argument is not read. The window is always reset to SpectrumWindow, then
		/// WindowChanged reports any change.
		/// </summary>
		private void SwitchView(ViewSelect view)
		{
			lock (m_DisplaySync)
			{
				UpdateView();
				_activeView.SelectedWindow = SpectrumWindow;
				WindowChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// m_currentWindow changes only when the active window is the spectrum control.
		/// ResultWindowChanged is raised only when the value actually differs.
		/// </summary>
		private void WindowChanged(object sender, EventArgs e)
		{
			int oldWindow = m_currentWindow;
			IResultControl windowControl = _activeView.CurrentWindow;
			if (windowControl == m_RfSpectrumControl)
			{
				m_currentWindow = SpectrumWindow;
			}

			if (oldWindow != m_currentWindow)
			{
				if (ResultWindowChanged != null)
					ResultWindowChanged(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDisplayValueChanged(object sender, EventArgs e)
		{

		}
		#endregion
		#region PassFail_ValueChanged
		void PassFail_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
			{
				UpdatePassFailOnMeasbar();
			}));
		}
		#endregion PassFail_ValueChanged

		/// <summary>
		/// Writes FAIL to the measurement bar's AB cell when "Calculate Climits Fail" is true, and
		/// PASS otherwise.
		/// </summary>
		private void UpdatePassFailOnMeasbar()
		{
			if (m_CalcClimitsFail.Value)
				m_measBar.CellAB = "FAIL";
			else
				m_measBar.CellAB = "PASS";
		}

		private void AcpMeasViewContainer_Load(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Calls the handler once with null arguments so the bar shows the current gate state
		/// before any change occurs.
		/// </summary>
		protected virtual void SubscribeEvents()
		{
			IBooleanParameter gateState = m_data["GateState"] as IBooleanParameter;
			if (gateState != null)
			{
				EventConnectionManager.Add(gateState, OnGateStateValueChanged);
				OnGateStateValueChanged(this, null);
			}
		}

		/// <summary>
		/// The parameter is read again inside the queued delegate, so the cell reflects the value
		/// at the time the delegate runs. CellA1 shows "Gate: LO" when the gate state is on and is
		/// empty when it is off.
		/// </summary>
		private void OnGateStateValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
			{
				IBooleanParameter gateState = m_data["GateState"] as IBooleanParameter;
				if (gateState != null)
				{
					if (gateState.Value)
					{
						m_measBar.CellA1 = "Gate: LO"; 
					}
					else
					{
						m_measBar.CellA1 = "";
					}
				}
			}));
		}
		#region DataMembers

		protected const string SpectrumGateLayout = "SpectrumGateLayout";
		protected const string EnvelopeGateLayout = "EnvelopeGateLayout";
		protected const string SpectrumNoGateLayout = "SpectrumNoGateLayout";
		protected const string EnvelopeNoGateLayout = "EnvelopeNoGateLayout";
		/// <summary>
		/// Window index assigned to _activeView.SelectedWindow in SwitchView and compared in
		/// WindowChanged.
		/// </summary>
		const int SpectrumWindow = 3;
		const int MarkerToHelpId = 59020;
		const int TraceDetectorHelpId = 59042;
		const int TraceDetectorUpdateAllHelpId = 59043;
		protected BtTerminationProvider m_soAppsTerminationProvider;
		IbspMeasurement m_meas = null;
		IDataDictionary m_data = null;
		/// <summary>
		/// Lock object shared by DrawResults and SwitchView.
		/// </summary>
		object m_DisplaySync = new object();
		WlanIBSpuriousSweptMeasBar m_measBar;
		IbspMarkerUIHandler m_MarkerUIHandler;

		RfSpectrumControl m_RfSpectrumControl;
        MetricsControl m_MetricsControl;
        IBooleanParameter m_gateView;
        CommonGateResultControl m_gateResult;
        IEnumParameter m_ViewSelect;
        InternalPreampPanel m_intPreampPanel;
        IBooleanParameter m_CalcClimitsFail;
		IEnumParameter m_MeasMethod;
        /// <summary>
        /// Name of the active layout, set by UpdateLayout and read by SetSize to choose the size
        /// split.
        /// </summary>
        string _currentLayoutName;

        #endregion DataMembers
    }
}
