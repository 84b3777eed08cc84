#region Using Declarations

#region IDE-Generated References

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SAPhysics;
using Agilent.SA.Message;

#endregion

#region IDE-Resolved References
using Agilent.SA.Measurements.CombinedGsm;
#endregion

#endregion

namespace Agilent.SA.Measurements.CombinedGsm
{
	[DesignerCategory("")] // prevents forms from showing up in Add New Item and crashing when view
	// designer can't find Presentation.Controls.VSAUC.VSAFrame.VSAFrameView
	public class CGsmViewContainer : SAMViewContainer
	{
		private System.ComponentModel.Container components = null;

		private GsmMeasBar m_measBar; 

		private IEnumParameter m_viewSwitch;
        private IBooleanParameter m_isPausing;
        private IEnumParameter m_diagTraceShow;

        #region Views.

        CGsmRfEnvelopeView m_RfEnvelopeView;
        CGsmPvTView m_CGsmPvTView;
        CGSMZeroSpanView m_ZeroSpanView;
		#endregion

		public CGsmViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo defPanel)
			: base (theMeas, parentView)
		{
			this.Name = "CgsmViewContainer";
			InitializeDataObjects();

			m_measBar = new GsmMeasBar(m_parentMeas);
			m_measBar.CellA0 = "";
			m_measBar.CellB0 = ""; 
			m_measBar.UseCellAB = false;
			this.Controls.Add(m_measBar);

			// Assigning the measurement bar must follow adding it to Controls, or it is not
			// displayed.
			MeasurementBar = m_measBar;  // This needs to happen after the measurement
			// bar is added to the controls collections, 
			// otherwise it doesn't show up.
			UpdateAssociations();	
			// Value-changed events are wired only after UpdateAssociations, so the bar hooks the
			// parameters that are current at that point.
			m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);  // must come after UpdateAssociations
			TerminationProvider = new SOAppsTerminationProvider(m_parentMeas.DataDictionary);
			SetupHelpContext(); 

            m_diagTraceShow = this.m_parentMeas.DataDictionary.SafeGet<IEnumParameter>("DiagTrace");
            // The handler is attached directly and also registered with the connection manager,
            // which ties the subscription to this container's event lifetime.
            m_diagTraceShow.DataTouched += new EventHandler(DiagTraceShow_DataTouched);
            this.EventConnectionManager.Add(m_diagTraceShow, new EventHandler(DiagTraceShow_DataTouched));

            this.DefaultPanel = defPanel;

		}
        void DiagTraceShow_DataTouched(object sender, EventArgs e)
        {
            // DataTouched can be raised off the UI thread, so the trace display is marshalled to
            // the control's thread.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
				switch ((Agilent.SA.Measurements.CombinedGsm.DiagTrace)m_diagTraceShow.Value)
				{
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.Spectrum:
						// Only the spectrum choice shows a trace, taken from the first element of
						// the zero-span trace array; every other choice leaves the display
						// unchanged.
						Visualizer.Trace.Show(m_parentMeas.DataDictionary.SafeGet<Keysight.SA.Data.IListParameterArray>("ZeroSpanTrace")[0].Value);
						break;
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.Fine:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.Coarse:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.FreqError:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.AvgPower:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.PeakPower:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.Roughness:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.Iq:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.SRF0:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.SRF1:
					case Agilent.SA.Measurements.CombinedGsm.DiagTrace.HardDecision:
						break;
					default:
						break;
				}
				
            }));

        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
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
		/// The summary views of the base, then the RF envelope, power vs time and zero span views
		/// that SwitchView and DrawResults use.
		/// </summary>
		protected override void CreateViews()
		{
			base.CreateViews();
			m_RfEnvelopeView = new CGsmRfEnvelopeView(m_parentMeas.DataDictionary);
			m_CGsmPvTView = new CGsmPvTView(m_parentMeas.DataDictionary);
			m_ZeroSpanView = new CGSMZeroSpanView(m_parentMeas.DataDictionary, new CGSMMarkerDataHandler(m_parentMeas.DataDictionary));
			foreach (ResultsView view in new ResultsView[] { m_RfEnvelopeView, m_CGsmPvTView, m_ZeroSpanView })
			{
				view.Dock = DockStyle.Fill;
				AddView(view);
			}
		}

		#region Data Dictionary
		private void InitializeDataObjects()
		{
			// The view-select parameter decides which result view SwitchView activates.
			this.m_viewSwitch = (IEnumParameter)m_parentMeas.DataDictionary.SafeGet(SAMParameterNameString.ViewSelect);  //setup the view selection format
            // Parameter used by the sweep panel to control pausing of single measurements.
            this.m_isPausing = (IBooleanParameter)m_parentMeas.DataDictionary.SafeGet("m_isPausing");  // setup single measurement data variable
		}
		#endregion

		#region Implementation specific
		private void SetupHelpContext()
		{
            m_helpContext = 30402;
		}
        /// <summary>
        /// Empty override, so the frequency key opens no panel in this measurement.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
        }
        /// <summary>
        /// After the base class moves focus to the next window, the open scale panel is adjusted so
        /// its hidden controls stay hidden for the newly selected view.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();

            UpdateXorYScalePanel();
        }
        /// <summary>
        /// Only the Y-scale and X-scale panels are touched; any other open panel is left as is.
        /// </summary>
        private void UpdateXorYScalePanel()
        {
            SoftPanelInfo panel = this.PanelBase.GetCurrentInformation();
            if (panel is CGsmAmplitudeYScalePanelInfo)
            {
                CGsmAmplitudeYScalePanelInfo ScalePanel = panel as CGsmAmplitudeYScalePanelInfo;
                DoHKEYAmplitude(ScalePanel);
            }
            else if (panel is CGsmXScalePanelInfo)
            {
                CGsmXScalePanelInfo freqPanel = panel as CGsmXScalePanelInfo;
                DoHKEYSpan(freqPanel);
            }
        }
        protected override void ProcessSpanKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CGsmXScalePanelInfo), new object[] { this }));
        }
        protected override void ProcessAmplitudeKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CGsmAmplitudeYScalePanelInfo), new object[] { this }));
        }
        protected override void ProcessViewDisplayKey()
        {
            // The trailing argument selects which entry of the view/display panel is shown first.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CgsmViewDisplayPanelInfo), new object[] { this },1));
        }

        protected override void ProcessTriggerKey()
        {
            // The three flags are passed unchanged to the trigger panel, which reads the shared
            // data dictionary.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { _dataDictionary, true, true, true }));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel controls pausing through the "m_isPausing" parameter, the same name
            // read in InitializeDataObjects.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] { _dataDictionary, "m_isPausing", 3273, 3290 }));
        }

        /// <summary>
        /// A null panel is ignored. The reference value, scale per division, reference position and
        /// auto scaling controls are hidden on every call, because the panel can be rebuilt when
        /// windows or views change.
        /// </summary>
        internal void DoHKEYAmplitude(CGsmAmplitudeYScalePanelInfo yScalePanelInfo)
        {
            if (yScalePanelInfo != null)
            {
                yScalePanelInfo.RefValue.Visible = false;            // yscale ref value is disabled for CGSM_APP user interface
                yScalePanelInfo.ScalePerDiv.Visible = false;         // yscale per div is disabled for CGSM_APP user interface
                yScalePanelInfo.RefPosition.Visible = false;         // yscale ref position is disabled for CGSM_APP user interface
                yScalePanelInfo.AutoScaling.Visible = false;         // yscale auto scaling is disabled for CGSM_APP user interface
            }

        }
        internal void DoHKEYSpan(CGsmXScalePanelInfo xScalePanelInfo)
        {
            if (xScalePanelInfo != null)
            {
                xScalePanelInfo.RefValue.Visible = false;            // xscale ref value is disabled for CGSM_APP user interface
                xScalePanelInfo.ScalePerDiv.Visible = false;         // xscale per div is disabled for CGSM_APP user interface
                xScalePanelInfo.RefPosition.Visible = false;         // xscale ref position is disabled for CGSM_APP user interface
                xScalePanelInfo.AutoScaling.Visible = false;         // xscale auto scaling is disabled for CGSM_APP user interface
            }
        }

		/// <summary>
		/// The base switch runs first, then the view matching the view-select value is activated. A
		/// value outside the three cases keeps whatever view is current.
		/// </summary>
		protected override void SwitchView()
		{
			base.SwitchView();

			switch ((ViewSelect)m_viewSwitch.Value)
			{
                case ViewSelect.RfEnvelope:
                    this.ActiveView(m_RfEnvelopeView);
                    break;
                case ViewSelect.PowerVsotime:
                    this.ActiveView(m_CGsmPvTView);
                    break;
                case ViewSelect.ZeroSpan:
                    this.ActiveView(m_ZeroSpanView);
                    break;
			}
            // update x/y scale panel controls
            UpdateXorYScalePanel();

		}
		
		protected override void DrawResults()
		{
			// Holds the UI update lock for the whole redraw so the results flag and the view
			// contents are read and cleared together; without it a new result arriving mid-draw
			// could have its flag cleared before it is shown.
			lock (m_manager.UIUpdateSyncRoot)
			{
				base.DrawResults();
				// The flag is cleared only when one of the three known views handled the update,
				// so results stay pending if another view is current and are drawn once a matching
				// view becomes active.
				if (m_manager.ResultsUpdated)
				{
                    if (this.CurrentView == this.m_RfEnvelopeView)
					{
                        m_RfEnvelopeView.UpdateResults();
						m_manager.ResultsUpdated = false;
					}
                    else if (this.CurrentView == this.m_CGsmPvTView)
                    {
                        m_CGsmPvTView.UpdateResults();
                        m_manager.ResultsUpdated = false;
                    }
                    else if (this.CurrentView == this.m_ZeroSpanView)
                    {
                        m_ZeroSpanView.ResultControl.UpdateTrace();
                        m_manager.ResultsUpdated = false;
                    }
				}

                // Markers are refreshed on every draw in zero span, even when no new results
                // arrived, so marker moves show up without waiting for fresh data.
                if (this.CurrentView == this.m_ZeroSpanView)
                {
                    m_ZeroSpanView.ResultControl.UpdateMarkers();
                }
			}
		}

		#endregion
		#region Event Handlers
		private void RadioFormat_ValueChanged(object sender, EventArgs e)
		{
			// Runs the view switch on the UI thread, as value changes can come from another
			// thread.
			this.SafeBeginInvoke(new MethodInvoker(() => { this.SwitchView(); }));
		}
		// Add/remove event handlers
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				// Hook up results.
				PrepareResources();
			}
			else
			{
				ReleaseResources();
			}
			base.OnVisibleChanged(e);
		}

		// Clean up event handlers.
		private void ReleaseResources()
		{
            m_RfEnvelopeView.ReleaseResources();
            m_CGsmPvTView.ReleaseResources();
		}

		// Update event handlers.
		// It is easier to understand if you split this
		// out from the OnVisibleChanged logic so there
		// isn't a super-large branch in the code that makes
		// it hard to figure out what's connected to what.
		private void PrepareResources()
		{
            m_RfEnvelopeView.PrepareResources();
            m_CGsmPvTView.PrepareResources();
		}

		private delegate void VoidProcessDelegate();

		#endregion	
	}

	// The view switching events should be fairly self explanatory.
	// A little more complicated is the "RefreshEventArgs".  This event
	// gets fired when one of the "sub-views" that is showing some
	// information on top of the current screen decides that it's state
	// has changed (i.e. new data is being displayed) and the view that it's
	// on top of needs to redraw.  When the event is sent it will contain
	// some metadata informing the "SuperView" of the type of redraw that
	// is required.  In this implementation, there is just a CompleteRetrace
	// and there is no code written to respond to it.  It was added with the
	// thought that as we move forward, if we needed the ability to update
	// only certain parts of the View, this is where that would occur.
	[DesignerCategory("")] // prevents forms from showing up in Add New Item and crashing when view  
	// designer can't find Presentation.Controls.VSAUC.VSAFrame.VSAFrameView
	public class RefreshEventArgs : EventArgs
	{
		private string _refreshType;

		public string RefreshType
		{
			get { return _refreshType; }
		}

		/// <summary>
		/// The type string is stored as given; the container does not check its value.
		/// </summary>
		public RefreshEventArgs(string type)
		{
			_refreshType = type;
		}
	}

}
