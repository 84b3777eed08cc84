/*
 * Hosts the waveform measurement's display. It holds a measurement bar, the result controls for
 * the RF envelope view (trace plus text) or the IQ trace view, and a marker adaptor that draws
 * markers on those graphs. It also maps front-panel keys to soft panels. The constructor runs its
 * setup in a set order because later steps read fields that earlier steps fill. Changes to the
 * view type rebuild the layout on the control's thread. A results-updated event only raises the
 * WAV_PendingUpdateUI flag, and DrawResults reads and clears that flag under the measurement's
 * DisplaySyncRoot lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Xsa.Measurement.Core;
using IDataObject = Keysight.SA.Data.IDataObject;
namespace Agilent.SA.Measurements.Waveform
{
	[DesignerCategory("")]
	public class WaveformViewContainer : MeasurementViewContainer
	{
		private Container components = null;
		private IDataDictionary m_data;
		protected WaveformMeas m_parentMeas;
		protected CommonMeasBar m_measBar;
		protected SOAppsTerminationProvider m_YUnitTermProvider;
		/// <summary>
		/// Set only by an InitializeHelpID override. In this class it stays null and is passed
		/// as-is to every FreqPanelInfo activation.
		/// </summary>
		protected int[] m_freqPanelHelpID;
		private RfEnvelopeTraceResult m_RfEnvelopeTraceResult;
		private RfEnvelopeTextResult m_RfEnvelopeTextResult;
		private IQTraceResult m_IQTraceResult;
		private MarkerUIAdaptor m_markerUIAdaptor;
		private IEnumParameter m_ViewType;
		/// <summary>
		/// Set true when new results arrive and cleared by DrawResults after a redraw. This is how
		/// results notifications and drawing meet.
		/// </summary>
		private IBooleanParameter m_PendingUpdateUI;
		/// <summary>
		/// This constructor is used by the Designer to create the container.  
		/// Do not create an use this constructor directly.
		/// </summary>
		public WaveformViewContainer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WaveformViewContainer"/> class.
		/// </summary>
		/// <param name="theMeas">The MeasurementBase object for the container</param>
		/// <param name="parentView">The IApplicationView container for this Container</param>
		public WaveformViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
			m_parentMeas = (WaveformMeas)theMeas;
			m_data = ((MeasurementBase)m_parentMeas).DataDictionary;
			// InitializeComponent creates m_measBar, so it must run before the next line assigns
			// MeasurementBar.
			InitializeComponent();
			// Must precede CreateSoftPanels, which passes m_freqPanelHelpID to the default
			// frequency panel.
			InitializeHelpID();
			this.MeasurementBar = m_measBar;
			this.UpdateAssociations();
			m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
			// Relative amplitude entries for this named case get a dB-only termination.
			m_YUnitTermProvider.SpecialRelativeAmplitudeCases[
				"Peak To Mean Ratio For Standard"]
				= SOAppsTerminationProvider.TermPosDbOnly;
			TerminationProvider = m_YUnitTermProvider;
			// Fills m_ViewType, which both the event registration and SetActiveView read, so it
			// must run before them.
			InitializeDataObject();
			InitializeEventConnectionMgr();
			CreateSoftPanels();
			UseSplitterLayout();
			// Builds the first layout from the current view type. Later changes arrive through
			// ViewType_ValueChanged.
			SetActiveView();
			IsDynamic = false;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_markerUIAdaptor != null)
				{
					// Unhooks the adaptor from the measurement's events before dropping it, so no
					// marker drawing is triggered on a disposed view.
					m_markerUIAdaptor.DisconnectEvents(m_parentMeas);
					m_markerUIAdaptor = null;
				}

				if (m_measBar != null)
				{
					// Clears the active function's target before the bar is disposed.
					m_measBar.ActiveFunction.SelectedObject = null;
					m_measBar.Dispose();
				}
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
			CreateMeasurementBar();
			Controls.Add(m_measBar);
			this.SuspendLayout();
			// 
			// WaveformViewContainer
			//
			this.Name = "WAV_ViewContainer";
			this.Size = new System.Drawing.Size(784, 536);
			this.ResumeLayout(false);
			InitializeMeasurementBar();
		}
		#endregion
		#region control creation
		protected virtual void CreateMeasurementBar()
		{
			m_measBar = new CommonMeasBar(Measurement, false, false, false, false, false);
		}

		protected virtual void InitializeMeasurementBar()
		{
			IEnumParameter ifGain = DataDictionary.SafeGet<IEnumParameter>(ParameterNames.WAV_IFGain);
			IBooleanParameter ifGainState
					= DataDictionary.SafeGet<IBooleanParameter>(ParameterNames.IFGainAuto);
			// Adds the IF gain value and its auto state to the bar. Both registrations go through
			// EventConnectionManager so the bar follows parameter changes.
			m_measBar.AddIFGainState(ifGain, ifGainState, this.EventConnectionManager);
			m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
		}

		private void InitializeDataObject()
		{
			m_ViewType = m_data.SafeGet<IEnumParameter>(ParameterNames.WAV_ViewType);
			m_PendingUpdateUI= m_data.SafeGet<IBooleanParameter>(ParameterNames.WAV_PendingUpdateUI);
		}

		private void InitializeEventConnectionMgr()
		{
			EventConnectionManager.Add(m_ViewType, ViewType_ValueChanged);
			// One handler serves both the selected marker index and every marker's mode, so a
			// change to either one retargets the active function.
			EventHandler onSelectedMarker = OnSelectedMarker_AfterValueChanged;
			IIntParameter selectedMarker
					= m_data.SafeGet<IIntParameter>(ParameterNames.WAV_SelectedMarker);
			EventConnectionManager.Add(selectedMarker, onSelectedMarker);
			IEnumParameterArray markerModes
					= m_data.SafeGet<IEnumParameterArray>(ParameterNames.WAV_MarkerMode);
			// Registers each element of the marker mode array separately.
			foreach (IEnumParameter item in markerModes)
			{
				EventConnectionManager.Add(item, onSelectedMarker);
			}
			IBooleanParameter resUpdated
					= m_data.SafeGet<IBooleanParameter>(ParameterNames.WAV_ResultsUpdated);
			EventConnectionManager.Add(resUpdated, OnResultsUpdated_ValueChanged);
		}

		protected virtual void CreateSoftPanels()
		{
			IMeasConfig measConfig = m_data.SafeGet<IMeasConfig>(DataNames.MeasConfig);
			// The default panel is the frequency panel, built with the same arguments as
			// ProcessFrequencyKey uses, UseCFStep included.
			this.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), m_data,
																									   measConfig.UseCFStep, false,
																									   m_freqPanelHelpID);
			InitializeSoftkeyButtonEvents();
			this.SetSoftPanelAutoControl(true);
		}
		protected virtual void InitializeSoftkeyButtonEvents()
		{
		}
		protected virtual void InitializeHelpID()
		{
		}
		#endregion
		#region softkey processing
		protected override void ProcessFrequencyKey()
		{
			IMeasConfig measConfig = m_data.SafeGet<IMeasConfig>(DataNames.MeasConfig);
			bool captureAll = measConfig.UseCFStep;
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), m_data,
																									   captureAll, false, m_freqPanelHelpID));
		}
		protected override void ProcessSpanKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WavXScalePanelInfo), m_parentMeas));
		}
		protected override void ProcessAmplitudeKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmpYScalePanelInfo), m_parentMeas));
		}
		protected override void ProcessSourceKey()
		{
		}
		protected override void ProcessTriggerKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true));
		}
		protected override void ProcessSweepKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo), m_parentMeas));
		}
		protected override void ProcessViewDisplayKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WaveformViewDisplayPanelInfo), this));
		}
		protected override void ProcessTraceKey()
		{
			// The trace key shows an empty panel titled "Trace/Detector" with help context 9560.
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
																				 "Trace/Detector", 9560));
		}
		protected override void ProcessBWKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo), m_parentMeas));
		}
		protected override void ProcessMarkerKey()
		{
			//once this key is activated, marker mode will be on
			int selectedMarker = m_data.SafeGet<IIntParameter>(ParameterNames.WAV_SelectedMarker).Value - 1;
			var markerMode = (eMarkerMode)m_data.SafeGet<IEnumParameterArray>(ParameterNames.WAV_MarkerMode)[selectedMarker].Value;
			// A marker whose mode is Off has its state switched on here, so opening the marker
			// panel always shows an active marker.
			if (markerMode == eMarkerMode.Off)
			{
				IDataObject markerState = m_data.SafeGet<IBooleanParameterArray>(ParameterNames.WAV_MarkerState)[selectedMarker];
				((IParameter<bool>)markerState).Value = true;
			}
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WAVMarkerPanelInfo)));
			ITimeParameterArray timeParamArray = m_data.SafeGet<ITimeParameterArray>(ParameterNames.WAV_MarkerXValue);
			// Points the active function at the selected marker's time value, so value entry edits
			// that marker's X position.
			ActiveFunction.SelectedObject = timeParamArray[selectedMarker];
		}
		protected override void ProcessNextMarkerKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
																				 SoftpanelResources.MarkerTo, 9564));
		}
		protected override void ProcessPeakSearchKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo)));
			IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>(ParameterNames.WAV_SelectedMarker);
			// Moves the selected marker to the maximum. It passes the 1-based marker number, not
			// an array index.
			MarkerImmediate.DoMarkerMax(m_data, selectedMarker.Value);
		}
		protected override void ProcessMarkerFunctionKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WAVMarkerFunctionPanelInfo)));
		}
		protected override void ProcessMeasureKey()
		{
		}
		protected override void ProcessMeasSetupKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_parentMeas));
		}
		protected override void ProcessInputOutputKey()
		{
			IMeasConfig meas = m_data.SafeGet<IMeasConfig>(DataNames.MeasConfig);
			// With amplitude correction supported, opens the IO panel with explicit key states.
			// Otherwise the base behaviour applies.
			if (meas.SupportAmpcor)
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this,
					Agilent.SA.Types.KeyState.Off, null, Agilent.SA.Types.KeyState.Normal, Agilent.SA.Types.KeyState.Normal, Agilent.SA.Types.KeyState.Normal, null));
			}
			else
			{
				base.ProcessInputOutputKey();
			}
		}
		/// <summary>
		/// Returns to the previously activated panel.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetPreviousPanel(object sender, EventArgs e)
		{
			this.PanelBase.Previous();
		}
		#endregion

		private void ViewType_ValueChanged(object sender, EventArgs e)
		{
			// Posts SetActiveView to the control's thread with SafeBeginInvoke, so the layout is
			// rebuilt there and not on the thread that raised the parameter change.
			MethodInvoker layoutResults = () => { SetActiveView(); };
			this.SafeBeginInvoke(layoutResults);
		}
		
		protected virtual void SetActiveView()
		{
			List<Control> ctrls = new List<Control>();
			ViewType viewType = (ViewType)((IDataObject)m_ViewType).Value;
			switch (viewType)
			{
				case ViewType.IQTrace:
					// Result controls are created once and reused. Each layout is registered once
					// under its name, so ctrls is filled only the first time that view is shown.
					CreateIQTraceResults();
					if (!FindLayout(LayoutName.IQTraceLayout))
					{
						ctrls.Add(m_IQTraceResult);
						AddLayout(LayoutName.IQTraceLayout, LayoutType.MaxTwoControl, ctrls);
					}
					ActiveLayout(LayoutName.IQTraceLayout);
					break;
				case ViewType.RFEnvelope:
				// Any view type other than IQTrace falls through to the RF envelope layout.
				default:
					CreateRfEnvelopeResults();
					if (!FindLayout(LayoutName.RFEnvelopeLayout))
					{
						ctrls.Add(m_RfEnvelopeTraceResult);
						ctrls.Add(m_RfEnvelopeTextResult);
						AddLayout(LayoutName.RFEnvelopeLayout, LayoutType.Default, ctrls);
					}
					ActiveLayout(LayoutName.RFEnvelopeLayout);
					break;
			}
			// After a switch, the marker adaptor is linked to whichever graphs now exist, then the
			// controls are sized.
			CreateMarkerUIAdaptor();
			SetSize();
		}

		protected override void SetSize()
		{
			Int32 w = ViewClientSize.Width;
			Int32 h = ViewClientSize.Height;
			//full screen
			if (m_IQTraceResult != null)
			{
				m_IQTraceResult.DesiredSize = new Size(w, h);
			}
			// The envelope trace takes three quarters of the height and the text takes the rest.
			// For example, h = 535 gives traceH = 401 after truncation and a text height of 134.
			Int32 traceH = (Int32)(h * .75);
			if (m_RfEnvelopeTraceResult != null)
			{
				m_RfEnvelopeTraceResult.DesiredSize = new Size(w, traceH);
			}
			if (m_RfEnvelopeTextResult != null)
			{
				m_RfEnvelopeTextResult.DesiredSize = new Size(w, h - traceH);
			}
			SizeLayout();
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// When the view is hidden, only the two graph results release their resources. The
			// text result keeps its own.
			if (!this.Visible)
			{
				if (m_RfEnvelopeTraceResult != null) m_RfEnvelopeTraceResult.ReleaseResources();
				if (m_IQTraceResult != null) m_IQTraceResult.ReleaseResources();
			}
		}

		private void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
		{
			IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>(ParameterNames.WAV_SelectedMarker);
			ITimeParameterArray markerXArray = m_data.SafeGet<ITimeParameterArray>(ParameterNames.WAV_MarkerXValue);

			IEnumParameterArray marker2Mode = m_data.SafeGet<IEnumParameterArray>(ParameterNames.WAV_MarkerMode);
			// The mode is read when the event fires and captured in the closure. The selected
			// index and marker array element are read again when the posted delegate runs.
			eMarkerMode curMarkerMode = (eMarkerMode)((IDataObject)marker2Mode[selectedMarker.Value - 1]).Value;
			MethodInvoker markerInvoker = () =>
				{
					if (curMarkerMode == eMarkerMode.Off)
					{
						ActiveFunction.SelectedObject = null;
					}
					else
					{
						if (ActiveFunction != null)
						{
							ActiveFunction.SelectedObject = markerXArray[selectedMarker.Value - 1];
						}
					}
				};
			this.SafeBeginInvoke(markerInvoker);
		}

		private void OnResultsUpdated_ValueChanged(object sender, EventArgs e)
		{
			// Only raises the flag. Drawing happens later in DrawResults.
			m_PendingUpdateUI.Value = true;
		}

		protected override void DrawResults()
		{
			// The flag is checked and cleared inside the DisplaySyncRoot lock, so each results
			// update is drawn once and drawing does not overlap other holders of that lock.
			lock (((MeasurementBase)m_parentMeas).DisplaySyncRoot)
			{
				if (m_PendingUpdateUI.Value)
				{
					// Only the controls of the current view type are redrawn. The other type's
					// controls may exist but are left alone.
					if ((ViewType)((IDataObject)m_ViewType).Value == ViewType.IQTrace)
					{
						if (m_IQTraceResult != null)
						{
							m_IQTraceResult.DrawResults();
						}
					}
					else
					{
						if (m_RfEnvelopeTraceResult != null)
						{
							m_RfEnvelopeTraceResult.DrawResults();
						}
						if (m_RfEnvelopeTextResult != null)
						{
							m_RfEnvelopeTextResult.DrawResults();
						}
					}
					if (m_markerUIAdaptor != null)
					{
						m_markerUIAdaptor.DrawMarkers();
					}
					// Cleared after drawing, so only the next results notification triggers
					// another redraw.
					m_PendingUpdateUI.Value = false;
				}
			}//end of lock
		}

		private void CreateIQTraceResults()
		{
			// Created on the first switch to the IQ view and kept for later switches.
			if (m_IQTraceResult == null)
			{
				m_IQTraceResult = new IQTraceResult();
				m_IQTraceResult.ResultName = ParameterNames.WAV_IQTraceView;
				m_IQTraceResult.Name = "IQTraceResult";
				m_IQTraceResult.Initialize(m_parentMeas);
			}
		}
		private void CreateRfEnvelopeResults()
		{
			if (m_RfEnvelopeTraceResult == null)
			{
				m_RfEnvelopeTraceResult = new RfEnvelopeTraceResult();
				m_RfEnvelopeTraceResult.ResultName = ParameterNames.WAV_RfEnvelopeControl;
				m_RfEnvelopeTraceResult.Name = ParameterNames.WAV_RfEnvelopeControl;
				m_RfEnvelopeTraceResult.Initialize(m_parentMeas);
			}
			// The trace and text results are checked separately, so a missing one is created
			// without replacing the other.
			if (m_RfEnvelopeTextResult == null)
			{
				m_RfEnvelopeTextResult = new RfEnvelopeTextResult();
				m_RfEnvelopeTextResult.ResultName = ParameterNames.WAV_RfEnvelopeTextControl;
				m_RfEnvelopeTextResult.Name = ParameterNames.WAV_RfEnvelopeTextControl;
				m_RfEnvelopeTextResult.Initialize(m_parentMeas);
			}
		}
		private void CreateMarkerUIAdaptor()
		{
			if (m_markerUIAdaptor == null)
			{
				m_markerUIAdaptor = new MarkerUIAdaptor(m_data);
				m_markerUIAdaptor.ConnectEvents(m_parentMeas);
			}
			// Each graph link is set once, when its result first exists. A later switch to the
			// other view type links that graph too.
			if (m_markerUIAdaptor.RfEnvGraph == null && m_RfEnvelopeTraceResult != null)
			{
				m_markerUIAdaptor.RfEnvGraph = m_RfEnvelopeTraceResult.RfEnvelopeTraceGraph;
			}
			if (m_markerUIAdaptor.IQGraph == null && m_IQTraceResult != null)
			{
				m_markerUIAdaptor.IQGraph = m_IQTraceResult.IQWaveformGraph;
			}

		}



	}
}
