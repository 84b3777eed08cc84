using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Apd
{
    /// <summary>
    /// Create and host the SOAPPS measurement's results views.
    /// </summary>
    [DesignerCategory("")] // Do not allow the VS2003 designer to try to serialize MeasView
    public class ApdViewContainer : MeasurementViewContainer
    {
        #region Data members
        private ApdMeasurement m_apdMeas;                 // The base measurement
        private IDataDictionary m_data;
        private ApdMeasBar m_measBar;             // The measurement bar
        private ApdResultView m_apdResultView;          // Result view
        private ApdLimitsEditorView m_limitsEditorView;
        private SOAppsTerminationProvider m_termProvider;
        protected MarkerUIHandler m_markerHandler;
        private ApplicationBase m_app;
        #endregion

        #region Creation
        /// <summary>
        /// Create and initialize all of the views that 
        /// this measurement view supports
        /// </summary>
        private void CreateViews()
        {
            // APD Results view
            m_apdResultView = new ApdResultView(m_apdMeas, m_app);
            // This name identifies the results view to the base container; keep it unchanged if
            // other code looks views up by name.
            m_apdResultView.ViewName = "ApdResultView";
            base.AddView(m_apdResultView);

            // Limits table editor view
            m_limitsEditorView = new ApdLimitsEditorView(m_apdMeas, m_apdResultView.ApdResultControl, this.EventConnectionManager);
            m_limitsEditorView.ViewName = "LimitsTableEditorView";
            base.AddView(m_limitsEditorView);
            // Publishing the editor in the data dictionary lets other parts of the application
            // reach it by name.
            _dataDictionary[NameStrings.LimitsTableEditorView] = m_limitsEditorView;

            // The ViewType handler is connected only after both views exist, because ChangeView
            // touches both of them.
            InitializeDataObjects();
            // Make the APD results view the special "View Default" 
            // that pops up whenever the view key is pressed.
            ActiveView(m_apdResultView);
            // Set after ActiveView so the default view and the view that is showing start out as
            // the same one.
            base.DefaultView = m_apdResultView;
        }
        private void InitializeDataObjects()
        {
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("ViewType"), OnViewTypeValueChanged);
        }
        /// <summary>
        /// Update the pass/fail text on the measurement bar.
        /// </summary>
        private void UpdateLimitPassFail()
        {
            // Update signal pass/fail
            if (m_apdMeas.LimitHandler.LimitOn[0] && m_apdMeas.LimitHandler.LimitPass[0] != 0)
            {
                // LimitPass holds 0 when no verdict is available, 1 for a pass, and any other
                // non-zero value for a fail.
                if (m_apdMeas.LimitHandler.LimitPass[0] == 1)
                {
                    m_measBar.CellAB = "PASS";
                }
                else
                {
                    m_measBar.CellAB = "FAIL";
                }
            }
            else
            {
                // The cell is cleared when the limit is off or there is no verdict yet, so an old
                // PASS or FAIL is never left showing.
                m_measBar.CellAB = "";
            }
        }
        #endregion

        #region Construction/destruction
        /// <summary>
        /// Construct the views, the measurement bar and the marker handler
        /// for the given base measurement.
        /// </summary>
        public ApdViewContainer(IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Get our base meas/data object
            this.m_apdMeas = (theMeas as ApdMeasurement);
            m_data = this.m_apdMeas.DataDictionary;
            m_app = parentView.Application as ApplicationBase;

            // Create the views
            this.CreateViews();

            // Tell base class what methods to call to do a SCPI abort
            this.m_termProvider = new SOAppsTerminationProvider(this.m_data);
            // The termination provider has to be in place before any abort can arrive.
            this.TerminationProvider = m_termProvider;

            // The measurement bar is built after the views, and the marker handler after the bar.
            this.m_measBar = new ApdMeasBar(m_apdMeas);
            this.Controls.Add(this.m_measBar);
            this.MeasurementBar = this.m_measBar;
            this.m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            // MarkerUIHandler reads ApdResultView.ApdResultControl.ApdGraph in its constructor, so
            // it must be created after CreateViews.
            this.m_markerHandler = new MarkerUIHandler(m_apdMeas, this);

            this.DefaultPanel = new SoftPanelActivationInfo(typeof(ApdFreqPanelInfo), m_apdMeas);
        }

        public ApdResultView ApdResultView
        {
            get { return this.m_apdResultView; }
        }

        /// <summary>
        /// Update our displays with the latest results.
        /// </summary>
        protected override void DrawResults()
        {
            // Holding the measurement lock keeps results, markers and the limit verdict from one
            // consistent set of data while the measurement thread is writing.
            lock (m_apdMeas.SyncRoot)
            {
                this.m_apdResultView.ApdResultControl.UpdateResults();
                this.m_apdResultView.SignalListResultContol.UpdateResults();
                m_markerHandler.UpdateMarkers();
                UpdateLimitPassFail();
            }
        }


        /// <summary>
        /// Let the limit table edit panel handle keys from the keyboard (e)
        /// first; otherwise pass them to the framework.
        /// </summary>
        /// <param name="e"></param>
        public override void ProcessKeys(Keys e)
        {
            // The limit table editor gets the key first and reports whether it used it; only an
            // unused key goes on to the base handler.
            if (PanelBase.CurrentContextInfo is ApdLimitTableEditPanelInfo
                && (PanelBase.CurrentContextInfo as ApdLimitTableEditPanelInfo).ProcessKeys(e))
            {
                // The key was used by the limit table editor.
                return;
            }
            base.ProcessKeys(e);
        }

        /// <summary>
        /// When the frequency key button is hit
        /// put the left panel into a frequency panel mode.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ApdFreqPanelInfo), m_apdMeas));
        }

        /// <summary>
        /// When the amplitude key button is hit
        /// put the left panel into an amplitude panel mode.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The three false flags are passed to the common amplitude panel unchanged.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanelInfo), false, false, false));
        }

        /// <summary>
        /// When the Span key button is hit
        /// put the left panel into an span panel mode.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanelInfo)));
        }

        /// <summary>
        /// When the Meas Setup key button is hit
        /// put the left panel into the measurement setup panel.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), this, m_app, m_apdResultView.SignalListResultContol));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo), SoftpanelResources.ResBw, false));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TracePanelInfo)));
        }

        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }
        protected override void ProcessNextMarkerKey()
        {
            m_markerHandler.TurnOnMarker();
            // The marker is switched on and made the active function before the Marker To panel
            // opens, so that panel acts on a visible marker.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerToPanelInfo)));
        }

        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo)));
            // The panel context is set first, then the peak search moves the selected marker, so
            // the panel shows the new position.
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Marker Function", 48032));
        }

        /// <summary>
        /// Show the common Sweep Control panel. 
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo)));
        }

        /// <summary>
        /// Show the common input/output panel. 
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EmiIOPanelInfo), this, KeyState.Default, null, KeyState.Down));
        }

        protected override void ProcessEnterKey()
        {
            // An entry in progress takes precedence; Enter completes it rather than moving a table
            // cell or toggling a signal.
            if (ActiveFunction != null && ActiveFunction.InputInProgress())
            {
                ActiveFunction.InputText(Keys.Return);
            }
            else if (PanelBase.CurrentContextInfo is ApdLimitTableEditPanelInfo)
            {
                (PanelBase.CurrentContextInfo as ApdLimitTableEditPanelInfo).NextCell();
            }
            else if (ActiveFunction != null && ActiveFunction.SelectedObject != null
                && ActiveFunction.SelectedObject.Key == "Selected Signal")
            {
                // Selected Signal is 1-based and 0 means none, hence the check for 0 and the
                // subtraction of 1. For example, a value of 3 toggles list index 2.
                IIntParameter signalIndex = m_data.SafeGet<IIntParameter>("Selected Signal");
                if (signalIndex.Value != 0)
                {
                    m_apdMeas.SignalListDataHandler.ToggleSignalMarkingAtIndex(signalIndex.Value - 1);
                }
            }
        }

        protected override void ProcessSpaceKeys()
        {
            if (ActiveFunction.SelectedObject != null
                && ActiveFunction.SelectedObject.Key == "Selected Signal")
            {
                IIntParameter signalIndex = m_data.SafeGet<IIntParameter>("Selected Signal");
                if (signalIndex.Value != 0)
                {
                    m_apdMeas.SignalListDataHandler.ToggleSignalMarkingAtIndex(signalIndex.Value - 1);
                }
            }
        }

        protected override void ProcessUpKey()
        {
            if (ActiveFunction.SelectedObject != null 
                && ActiveFunction.SelectedObject != null 
                && ActiveFunction.ParameterVisible)
            {
                if (ActiveFunction.SelectedObject.Key == "Selected Signal")
                {
                    // For the signal list the arrows are reversed, so Up calls the base Down
                    // handler to match the list's visual order. Down does the mirror of this.
                    base.ProcessDownKey();
                    return;
                }
                base.ProcessUpKey();
            }
        }

        protected override void ProcessDownKey()
        {
            if (ActiveFunction.SelectedObject != null 
                && ActiveFunction.SelectedObject != null
                && ActiveFunction.ParameterVisible)
            {
                if (ActiveFunction.SelectedObject.Key == "Selected Signal")
                {
                    base.ProcessUpKey();
                    return;
                }
                base.ProcessDownKey();
            }
        }

        /// <summary>
        /// User overide of MeasurementViewContainer's Dispose method. Dispose the
        /// views and the marker handler, then release the references to the
        /// measurement, its data and the application.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Child views and the marker handler are disposed only on an explicit Dispose; the
            // references below are cleared on both paths.
            if (disposing)
            {
                if (m_apdResultView != null)
                {
                    m_apdResultView.Dispose();
                    m_apdResultView = null;
                }

                if (m_limitsEditorView != null)
                {
                    m_limitsEditorView.Dispose();
                    m_limitsEditorView = null;
                }

                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }
            }

            m_apdMeas = null;
            m_data = null;
            m_app = null;
            // The base class is disposed last, after this class's own resources have been
            // released.
            base.Dispose(disposing);
        }

        delegate void ChangeViewDelegate();
        /// <summary>
        /// Change the view type.  Call from measurement thread
        /// </summary>
        void OnViewTypeValueChanged(object sender, EventArgs e)
        {
            // ViewType may change on the measurement thread, so the switch is marshalled onto the
            // UI thread.
            ControlsHelper.SafeBeginInvoke(this, delegate { ChangeView(); });
        }
        private void ChangeView()
        {
            IEnumParameter viewType = m_data.SafeGet<IEnumParameter>("ViewType");
            switch ((ViewType)viewType.Value)
            {
                case ViewType.Meas:
                    // The results view is set up before it is activated, but the table editor is
                    // activated before its setup; keep this order for each view.
                    m_apdResultView.SetupView();
                    ActiveView(m_apdResultView);
                    break;
                case ViewType.Table:
                    ActiveView(m_limitsEditorView);
                    m_limitsEditorView.SetupView();
                    break;
                // Any unrecognised view type falls back to the results view.
                default:
                    m_apdResultView.SetupView();
                    ActiveView(m_apdResultView);
                    break;
            }
        }

        #endregion
    }
}
