/*
 * Hosts the views of the PvT measurement and switches between them: the "ViewSwitch" enum
 * parameter picks the RF-envelope view (shared by six view selections) or the rise-and-fall view,
 * and each view is created the first time it is selected. The constructor runs in a fixed order:
 * it reads the data dictionary, builds the measurement bar and active function, hooks the soft
 * panels, then selects the first view. The measurement's ResultsUpdated flag links the parts.
 * Selecting a view or changing the Y-axis unit sets it, and DrawResults redraws the active view's
 * results only while it is set, clears it, then refreshes markers and raises TraceRefreshed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Util;
using Agilent.SA.Display;
using MarkerMenu = Agilent.SA.Components;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.VectorSignalAnalysis;
using Agilent.SA.Infrastructure;
using Agilent.SA.InstInterfaces; // DataDictionary is in this
using Agilent.SA.Model.MeasBar;
using Agilent.SA.Model.Primitives;
using Agilent.SA.UI.Vectors;
using Agilent.SA.GpsaTypes;

using Agilent.SA.Util.XmlSerialization;
using Agilent.SA.UI.Common;
using Agilent.SA.GpsaEngine;

using Keysight.SA.Data;
using Agilent.SA.Utils;
using SweepControlPanelInfo = Agilent.SA.Measurements.Waveform.SweepControlPanelInfo;
using Keysight.SA.AppCommon.Measurements.PVT;
using Keysight.SA.AppCommon.Controls;
using Keysight.SA.AppCommon.Measurements.PVT.RfEnvelope;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// This UserControl is the container whose contents are swapped in and out to switch between
    /// the different views supported by this measurement.
    /// </summary>
    [DesignerCategory("")]
    public class PvTViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Designer component container; it is disposed and set to null in Dispose only when it has
        /// been assigned.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of Dispose; it stops a second Dispose call and stops OnVisibleChanged
        /// from touching fields that have been set to null.
        /// </summary>
        private bool m_isDisposed = false;
        private IDataDictionary m_data;
        private PvTMeasurement m_parentMeas;
        private CommonMeasBar m_measBar;
        /// <summary>
        /// Built from the data dictionary in the constructor and handed to the base class as its
        /// TerminationProvider.
        /// </summary>
        protected SOAppsTerminationProvider m_YUnitTermProvider = null;
        /// <summary>
        /// Each view field stays null until SwitchView first selects a view that uses it, so every
        /// user of these fields checks for null.
        /// </summary>
        private PvTRfEnvelopeView m_PvTRfEnvelopeView;
        private PvTRiseAndFallView m_PvTRiseAndFallView;
        private MarkerUIHandler m_markerHandler;

        /// <summary>
        /// Raised at the end of every DrawResults call while the measurement's SyncRoot is still
        /// held, whether or not results were redrawn.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Initializes a new instance of PvTViewContainer.
        /// </summary>
        public PvTViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // This must be assigned first, because InitializeDataObject and the measurement bar
            // setup both read the parent measurement.
            m_parentMeas = theMeas as PvTMeasurement;
            this.InitializeDataObject();
            this.InitializeComponent();
            this.InitializeMeasBarAndAF();
            this.CreateSoftPanels();

            // The termination provider needs m_data, so it can only be built after
            // InitializeDataObject has run.
            m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
            TerminationProvider = m_YUnitTermProvider;
            m_markerHandler = new MarkerUIHandler(this.m_parentMeas.DataDictionary, this,
                                                            this.m_parentMeas.MarkerDataHandler);

            // Set HelpID after the measbar is initialized
            SetHelpID();
            // SwitchView is the only place the view fields get created, so it must run before
            // DefaultView reads m_PvTRfEnvelopeView.
            SwitchView();    // to initialize proper view
            DefaultView = m_PvTRfEnvelopeView;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose can be reached more than once; the flag makes every call after the first do
            // nothing.
            if (m_isDisposed) return; // Avoid multiple triggering of dispose();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Free managed objects
                if (m_measBar != null)
                {
                    m_measBar.Dispose();
                }
                if (m_PvTRfEnvelopeView != null)
                {
                    m_PvTRfEnvelopeView.Dispose();
                }
                if (m_PvTRiseAndFallView != null)
                {
                    m_PvTRiseAndFallView.Dispose();
                }

                // Soft-panel events are detached through UnInitializeSoftkeyButtonEvents before
                // the marker handler is disposed.
                DisposePanels();

                m_markerHandler.Dispose();
            }

            // Null these references out
            components = null;
            // References are cleared even when disposing is false, so nothing else in this class
            // may use them after Dispose.
            m_data = null;
            m_parentMeas = null;
            m_measBar = null;
            m_YUnitTermProvider = null;
            m_PvTRfEnvelopeView = null;
            m_PvTRiseAndFallView = null;
            m_markerHandler = null;

            base.Dispose(disposing);

            // The flag is set only after base.Dispose, so visibility changes raised while the base
            // disposes return early only once the flag is set.
            m_isDisposed = true;
        }

        void DisposePanels()
        {
            UnInitializeSoftkeyButtonEvents();
        }

        /// <summary>
        /// This method sets up the basic characteristics of the container
        /// </summary>
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.Name = "PVT_ViewContainer";
        }

        #endregion
        /// <summary>
        /// Caches the measurement's data dictionary and, if a "Y Axis Unit" parameter exists,
        /// redraws whenever it changes.
        /// </summary>
        private void InitializeDataObject()
        {
            m_data = m_parentMeas.DataDictionary;

            // listen to the Y Axis unit changes because trace format and 
            // measupdated flags are managed in their callbacks already
            if (m_data.Contains("Y Axis Unit"))
            {
                IEnumParameter yaxisUnit = m_data.SafeGet<IEnumParameter>("Y Axis Unit");
                // The handler is registered through EventConnectionManager, and the redraw is
                // queued with ControlsHelper.SafeBeginInvoke instead of running in the parameter's
                // change callback.
                EventConnectionManager.Add(yaxisUnit, (sender, args) =>
                        {
                            // update results to refresh Y axis
                            ControlsHelper.SafeBeginInvoke(this, () =>
                            {
                                // The flag must be set before DrawResults, or DrawResults would
                                // skip the results branch and only refresh markers.
                                m_parentMeas.ResultsUpdated = true;
                                this.DrawResults();
                            });
                        });
            }
        }

        //Setup the measure bar and active function
        private void InitializeMeasBarAndAF()
        {
            // The three true arguments are passed to the Cdma1xEVDOMeasBar constructor as they
            // stand; the bar is kept as a CommonMeasBar, so the cast below is needed to reach
            // InitializeValueChangedEvents.
            m_measBar = new Cdma1xEVDOMeasBar(m_parentMeas, true, true, true);
            this.Controls.Add(this.m_measBar);

            MeasurementBar = m_measBar;
            UpdateAssociations();

            ((Cdma1xEVDOMeasBar)m_measBar).InitializeValueChangedEvents(this.EventConnectionManager);

            Controls.Add(m_measBar);
            UpdateAssociations();
            // The active function starts on the "Center Frequency" parameter, which matches the
            // frequency panel that CreateSoftPanels sets as the default.
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// Subscribes to view changes, then sets the frequency panel as the default panel.
        /// </summary>
        private void CreateSoftPanels()
        {
            InitializeSoftkeyButtonEvents();

            // Make the frequency panel the default panel
            DefaultPanel = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, true, false, new int[] { 28120, 28121, 28122 });
        }

        private void SetHelpID()
        {
        }

        private void InitializeSoftkeyButtonEvents()
        {
            // A change of "ViewSwitch" goes to OnViewSelectChanged, which queues SwitchView.
            IEnumParameter viewDataObj = this.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            EventConnectionManager.Add(viewDataObj, OnViewSelectChanged);
        }

        #region Base Class Keys

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, true, false));
        }

        protected override void ProcessSpanKey()
        {
            // The active function is cleared before the X-scale panel opens, so it no longer edits
            // whatever parameter it held before.
            ActiveFunction.SelectedObject = null;
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(XScalePanelInfo), this));
        }

        protected override void ProcessAmplitudeKey()
        {
            object[] parameters = new object[] { this };
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(PvTAmplitudeYScalePanelInfo), parameters));
        }

        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Source", 28850));
        }

		protected override void ProcessTriggerKey()
		{
			PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true, true));
		}

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo), _dataDictionary, "m_isPausing", 28771, 28772));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(PvTViewDisplayPanelInfo), this, null));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo)));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
        }

        protected override void ProcessMarkerKey()
        {
            // Marker and peak-search hardkeys are passed to the shared MarkerUIHandler instead of
            // opening a panel here.
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerTo, 28845));   // Marker To
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerFunction, 28844));
        }

        /// <summary>
        /// The Measure key deliberately opens no panel for this measurement.
        /// </summary>
        protected override void ProcessMeasureKey()
        {
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_PanelInfo), m_parentMeas));
        }

        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Hide, null, KeyState.Normal));
        }
        #endregion

        protected override void DrawResults()
        {
            // The measurement's SyncRoot is held for the whole refresh, so the results, the
            // ResultsUpdated flag and the marker values are read together.
            lock (m_parentMeas.SyncRoot)
            {
                IEnumParameter viewDataObj = this.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

                if (m_parentMeas.ResultsUpdated)
                {
                    if (viewDataObj != null)
                    {
                        // RfEnvelope, PowerVsTime, EvmPk, EvmRms, MagPk and MagError all draw in
                        // the envelope view, and RiseAndFall draws in its own view. Any other
                        // value updates no view, but the pass/fail cell is still set and the flag
                        // is still cleared.
                        switch ((ViewSelect)(viewDataObj.Value))
                        {
                            case ViewSelect.RfEnvelope:
                            case ViewSelect.PowerVsTime:
                            case ViewSelect.EvmPk:
                            case ViewSelect.EvmRms:
                            case ViewSelect.MagPk:
                            case ViewSelect.MagError:
                                m_PvTRfEnvelopeView.UpdateResults();
                                break;
                            case ViewSelect.RiseAndFall:
                                m_PvTRiseAndFallView.UpdateResults();
                                break;
                        }
                    }
                    UpdatePassFailOnMeasbar();
                    // Clearing the flag means later calls skip the results update until SwitchView
                    // or a Y-axis unit change sets it again.
                    m_parentMeas.ResultsUpdated = false;
                }

                // update active function
                ActiveFunctionControl af = ActiveFunction;
                if (af != null)
                {
                    IDoubleParameterArray markerXvalues = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
                    IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

                    // If the active function is showing any marker's X value, it is moved to the
                    // selected marker's X value. Marker numbers are one-based, so SelectedMarker 2
                    // maps to markerXvalues[1].
                    foreach (IParameter item in markerXvalues)
                    {
                        // Markers on and this active function is the selected marker x value
                        if (((af.SelectedObject != null)) && (af.SelectedObject.Equals(item)))
                        {
                            // Update the selected object to the number in the selected marker
                            af.SelectedObject = markerXvalues[selectedMarker.Value - 1];
                            // EndInput is called only when the user is not typing a value, so an
                            // entry in progress is not cut off.
                            if (!af.InputInProgress())
                                af.EndInput();
                            break;
                        }
                    }
                }


                // Markers are refreshed on every call, even when no new results arrived.
                if (viewDataObj != null)
                {
                    switch ((ViewSelect)(viewDataObj.Value))
                    {
                        case ViewSelect.RfEnvelope:
                        case ViewSelect.PowerVsTime:
                        case ViewSelect.EvmPk:
                        case ViewSelect.EvmRms:
                        case ViewSelect.MagPk:
                        case ViewSelect.MagError:
                            m_PvTRfEnvelopeView.UpdateMarkers();
                            break;
                        case ViewSelect.RiseAndFall:
                            m_PvTRiseAndFallView.UpdateMarkers();
                            break;
                    }
                }
                this.Update();

                if (this.TraceRefreshed != null)
                    this.TraceRefreshed(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Runs when "ViewSwitch" changes and defers the switch through
        /// ControlsHelper.SafeBeginInvoke on this control.
        /// </summary>
        public void OnViewSelectChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => SwitchView());
        }

        /// <summary>
        /// Creates the view for the current "ViewSwitch" value the first time it is needed, then
        /// activates it. Both of the creating branches end by setting ResultsUpdated, so the next
        /// DrawResults fills the newly shown view.
        /// </summary>
        private void SwitchView()
        {
            IEnumParameter viewDataObj = this.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            switch ((ViewSelect)(viewDataObj.Value))
            {
                case ViewSelect.RfEnvelope:
                case ViewSelect.PowerVsTime:
                case ViewSelect.EvmPk:
                case ViewSelect.EvmRms:
                case ViewSelect.MagPk:
                case ViewSelect.MagError:
                    if (m_PvTRfEnvelopeView == null)
                    {
                        // Only the envelope view receives the container's EventConnectionManager;
                        // the rise-and-fall view is built from the measurement alone.
                        m_PvTRfEnvelopeView = new PvTRfEnvelopeView(m_parentMeas, this.EventConnectionManager);
                        m_PvTRfEnvelopeView.ViewName = "PVT_RfEnvelopeView";
                        m_PvTRfEnvelopeView.Dock = DockStyle.Fill;
                    }
                    ActiveView(m_PvTRfEnvelopeView);
                    break;
                case ViewSelect.RiseAndFall:
                    if (m_PvTRiseAndFallView == null)
                    {
                        m_PvTRiseAndFallView = new PvTRiseAndFallView(m_parentMeas);
                        m_PvTRiseAndFallView.ViewName = "PVT_RiseAndFallView";
                        m_PvTRiseAndFallView.Dock = DockStyle.Fill;
                    }


                    ActiveView(m_PvTRiseAndFallView);
                    break;
            }

            //Update the results after changing the view
            m_parentMeas.ResultsUpdated = true;
        }

        /// <summary>
        /// Handler for when the visibility of the view changes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Visibility can change while the control is being torn down; after Dispose the fields
            // are null, so the method returns.
            if (m_isDisposed)
                return;

            if (this.Visible == true)
            {
                // Make sure Pass/Fail gets set properly
                UpdatePassFailOnMeasbar();
            }
            else
            {
                // Hiding the container frees both views' resources. Each check is needed because a
                // view that was never selected is still null.
                if (m_PvTRfEnvelopeView != null)
                    m_PvTRfEnvelopeView.ReleaseResources();
                if (m_PvTRiseAndFallView != null)
                    m_PvTRiseAndFallView.ReleaseResources();
            }
        }

        /// <summary>
        /// Shows PASS or FAIL in the bar's AB cell. A fail string is shown whenever ResultsGen
        /// reports no last burst found, whatever the limit result. When a burst was found, the
        /// "Calculate Climits Fail" parameter decides, so true shows FAIL.
        /// </summary>
        private void UpdatePassFailOnMeasbar()
        {
            if (m_parentMeas.ResultsGen.LastBurstFound)
            {
                IBooleanParameter calcClimits =  m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
                if (calcClimits.Value)
                    m_measBar.CellAB = "FAIL";
                else
                    m_measBar.CellAB = "PASS";
            }
            else
            {
                m_measBar.CellAB = "FAIL ";
            }

        }


        private void UnInitializeSoftkeyButtonEvents()
        {
        }

        /// <summary>
        /// Returns null until the envelope view has been selected at least once.
        /// </summary>
        public PvTRfEnvelopeView RfEnvelopeView
        {
            get
            {
                return m_PvTRfEnvelopeView;
            }
        }

        /// <summary>
        /// Returns null until RiseAndFall has been selected at least once.
        /// </summary>
        public PvTRiseAndFallView RiseAndFallView
        {
            get
            {
                return m_PvTRiseAndFallView;
            }
        }
    }
}
