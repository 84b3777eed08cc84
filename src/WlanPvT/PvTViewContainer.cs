/*
 * Hosts the WLAN power-versus-time display: a measurement bar, an RF envelope view, a
 * rise-and-fall view and a marker handler, all reading the parent measurement's data dictionary.
 * Hardkey overrides open the matching soft panels or hand off to the marker handler. DrawResults
 * holds the measurement's SyncRoot lock while it redraws the view chosen by "ViewSwitch". It does
 * so only when the measurement's ResultsUpdated flag is set, and it clears the flag afterwards. A
 * change to "ViewSwitch" swaps the active view and raises that flag. The "Calculate Climits Fail"
 * parameter drives the PASS/FAIL cell of the measurement bar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.DataSnapshot;
using Agilent.SA.Measurements;
using Agilent.SA.MSGEngine;
using Agilent.SA.Storage;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class PvTViewContainer : MeasurementViewContainer
    {
        private System.ComponentModel.Container components;
        private InstInterfaces.IDataDictionary m_data = null;
        /// <summary>
        /// Cast from the constructor's measurement argument; the members below dereference it
        /// directly, so the container expects a WlanPvTMeasurement.
        /// </summary>
        private WlanPvTMeasurement m_parentMeas;
        private MeasMode m_measMode;

        private const int TOTAL_MARKER_NUM = 12;

        private CommonMeasBar m_measBar;

        protected SOAppsTerminationProvider m_YUnitTermProvider;

        private PvTRfEnvelopeView m_PvTRfEnvelopeView;
        private PvTRiseAndFallView m_PvTRiseAndFallView;

        private MarkerUIHandler m_markerHandler;

        private Keysight.SA.Data.IEnumParameter m_AverageType;
        private Keysight.SA.Data.IBooleanParameter m_PassFail;

        /// <summary>
        /// Raised at the end of each DrawResults pass, after markers are redrawn, while the
        /// measurement lock is still held.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>The two views, numbered as the view switch's values.</summary>
        public enum Views { RFEnvelope, RiseandFall }

        #region Construction & Destruction
        public PvTViewContainer(Agilent.SA.Application.IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView, MeasMode measMode)
            :base(theMeas, parentView)
        {
            m_parentMeas = theMeas as WlanPvTMeasurement;
            m_measMode = measMode;
            // Order matters here. InitializeDataObject fills m_data, which the bar setup,
            // SubscribeEvents and the termination provider read. AddDisplays must create the views
            // before DefaultView and the active view are set.
            InitializeDataObject();
            InitializeComponent();
            InitializeMeasBarAndAF();
            CreateSoftPanels();
            SubscribeEvents();
            m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
            base.TerminationProvider = m_YUnitTermProvider;

            AddDisplays();
            base.DefaultView = m_PvTRfEnvelopeView;
            InitializeActiveView();

            // Created last, after the views, since it is handed this container; ConnectEvents and
            // DisconnectEvents forward to it.
            m_markerHandler = new MarkerUIHandler(m_parentMeas.DataDictionary, this, m_parentMeas.MarkerDataHandler, m_measMode);
            SetHelpID();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.Name = "PVT_ViewContainer";
        }

        public PvTRfEnvelopeView RfEnvelopeView
        {
            get { return m_PvTRfEnvelopeView; }
        }

        public PvTRiseAndFallView RiseAndFallView
        {
            get { return m_PvTRiseAndFallView; }
        }

        private void InitializeDataObject()
        {
            // Reads DataDictionary through the measurement's IDataContainer interface; later
            // lookups in this class use m_data or base.DataDictionary.
            Agilent.SA.InstInterfaces.IDataContainer temp = m_parentMeas;
            m_data = temp.DataDictionary;

            m_AverageType = m_data.SafeGet<IEnumParameter>("Average Type PvT");
        }

        private void InitializeMeasBarAndAF()
        {
            m_measBar = new WlanMeasBar(m_parentMeas);
            this.MeasurementBar = m_measBar;
            this.Controls.Add(m_measBar);

            // Associations are refreshed before the bar hooks its value-changed events into this
            // container's EventConnectionManager.
            UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            // Center frequency starts as the active function, matching the frequency panel that
            // CreateSoftPanels makes the default.
            this.ActiveFunction.SelectedObject = (IParameter)m_data.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_markerHandler.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_markerHandler.DisconnectEvents();
        }

        private void CreateSoftPanels()
        {
            InitializeSoftkeyButtonEvents();
            // The frequency panel is the default panel; ProcessFrequencyKey opens the same panel
            // with the same arguments.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false, new int[] { 3057, 3059, 3062 });
        }

        private void SetHelpID()
        {
        }

        private void InitializeSoftkeyButtonEvents()
        {
            // Hooked only when the dictionary has a "ViewSwitch" parameter; OnViewSelectChanged is
            // the only place here that changes the view after construction.
            IEnumParameter p = base.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (p != null)
            {
                EventConnectionManager.Add(p, OnViewSelectChanged);
            }
        }

        private void AddDisplays()
        {
            m_PvTRfEnvelopeView = new PvTRfEnvelopeView(m_parentMeas, EventConnectionManager);
            m_PvTRfEnvelopeView.ViewName = "PVT_RfEnvelopeView";
            AddView(m_PvTRfEnvelopeView);

            m_PvTRiseAndFallView = new PvTRiseAndFallView(m_parentMeas);
            m_PvTRiseAndFallView.ViewName = "PVT_RiseAndFallView";
            m_PvTRiseAndFallView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_PvTRiseAndFallView);
        }

        private void InitializeActiveView()
        {
            ActiveView(m_PvTRfEnvelopeView);
        }

        #region Implement the softkeys use softpanel
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false, new int[] { 3057, 3059, 3062 }));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), this));
        }

        protected override void ProcessAmplitudeKey()
        {
            // Clears the active function so no earlier parameter stays selected while the
            // amplitude panel is shown; ProcessViewDisplayKey does the same.
            this.ActiveFunction.SelectedObject = null;
            object[] args = new object[] { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvTWlanAmplitudeYScalePanelInfo), args));

        }

        protected override void ProcessSourceKey()
        {
            base.ProcessSourceKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Source", -1));
        }

        protected override void ProcessTriggerKey()
        {
            base.ProcessTriggerKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), this.DataDictionary, true, false, true));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing", 3273, 3290));
        }

        protected override void ProcessViewDisplayKey()
        {
            this.ActiveFunction.SelectedObject = null;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvTViewDisplayPanelInfo), this, null));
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
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MakerToPanelInfo)));
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 40660));
        }

        protected override void ProcessMeasureKey()
        {
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_parentMeas, this));
        }

        protected override void ProcessInputOutputKey()
        {
            // Ampcor support sets the state of the I/O panel's keys: Normal when it is supported,
            // ShowAllGrey otherwise.
            if (m_parentMeas.MeasConfig.SupportAmpcor)
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Normal));
			else
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.ShowAllGrey));
        }
        #endregion

        protected override void DrawResults()
        {
            // Results, markers and the ResultsUpdated flag are read and changed under the
            // measurement's SyncRoot as one step.
            lock (m_parentMeas.SyncRoot)
            {
                IEnumParameter activeView = base.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

                // Results are redrawn once per update. Only the view named by "ViewSwitch" gets
                // UpdateResults, then pass/fail is refreshed. Clearing the flag makes later passes
                // skip this block until the measurement sets it again.
                if (m_parentMeas.ResultsUpdated)
                {
                    if (activeView != null)
                    {
                        switch ((ViewSelect)activeView.Value)
                        {
                            case ViewSelect.RfEnvelope:
                                m_PvTRfEnvelopeView.UpdateResults();
                                break;

                            case ViewSelect.RfRiseAndFall:
                                m_PvTRiseAndFallView.UpdateResults();
                                break;
                        }
                    }

                    UpdatePassFailOnMeasbar();

                    m_parentMeas.ResultsUpdated = false;
                }

                ActiveFunctionControl afc = base.ActiveFunction;
                if (afc != null)
                {
                    IDoubleParameterArray xvalues = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue"); ;
                    IIntParameter selectMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

                    // If the active function points at any marker's X value, it is moved to the
                    // selected marker's X value. SelectedMarker is one-based, so marker 3 maps to
                    // xvalues[2]. Input is ended only when none is in progress, so a value being
                    // typed is not cut short.
                    foreach (IParameter element in xvalues)
                    {
                        if ((afc.SelectedObject != null) && afc.SelectedObject.Equals(element))
                        {
                            afc.SelectedObject = xvalues[Convert.ToInt32(selectMarker.Value) - 1];
                            if (afc.InputInProgress())
                                break;

                            afc.EndInput();
                            break;
                        }
                    }
                }

                // Markers are redrawn on every pass, unlike results, and only on the active view.
                if (activeView != null)
                {
                    switch ((ViewSelect)activeView.Value)
                    {
                        case ViewSelect.RfEnvelope:
                            m_PvTRfEnvelopeView.UpdateMarkers();
                            break;

                        case ViewSelect.RfRiseAndFall:
                            m_PvTRiseAndFallView.UpdateMarkers();
                            break;
                    }
                }

                this.Update();
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        private void SubscribeEvents()
        {
            m_PassFail = m_data.SafeGet("Calculate Climits Fail") as IBooleanParameter;

            EventConnectionManager.Add(m_PassFail, PassFail_ValueChanged);
        }

        public void OnViewSelectChanged(object sender, EventArgs e)
        {
            // The body runs through ControlsHelper.SafeBeginInvoke, so view switching happens on
            // this control's thread.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IEnumParameter viewStatus = base.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

                switch ((ViewSelect)viewStatus.Value)
                {
                    case ViewSelect.RfEnvelope:
                        this.ActiveView(m_PvTRfEnvelopeView);
                        break;

                    case ViewSelect.RfRiseAndFall:
                        this.ActiveView(m_PvTRiseAndFallView);
                        break;
                    default:
                        break;
                }

                // Raising the flag makes the next DrawResults push results into the newly active
                // view without waiting for new data. A value matching neither case leaves the view
                // unchanged but still raises the flag.
                m_parentMeas.ResultsUpdated = true;
            });
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // On becoming visible the PASS/FAIL cell is resynced; on hiding, only the envelope
            // view releases its resources.
            if (this.Visible)
            {
                UpdatePassFailOnMeasbar();
            }
            else
            {
                m_PvTRfEnvelopeView.ReleaseResources();
            }
        }

        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdatePassFailOnMeasbar();
            });
        }
 
        private void UpdatePassFailOnMeasbar()
        {
            // A true "Calculate Climits Fail" shows FAIL and a false one shows PASS;
            // PassFail_ValueChanged, OnVisibleChanged and DrawResults all route through here.
            if (m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value)
            {
                m_measBar.CellAB = "FAIL";
            }
            else
            {
                m_measBar.CellAB = "PASS";
            }
        }
    }
}
