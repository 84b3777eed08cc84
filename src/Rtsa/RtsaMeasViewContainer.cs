/*
 * Hosts the real-time spectrum analysis measurement view: it builds the histogram (density),
 * power-versus-time and frequency-mask (FMT) editor controls, picks which result controls fill the
 * screen for the current view type, sizes them and routes front-panel keys to soft panels. The
 * constructor caches state parameters and registers parameter handlers. AddResultControls creates
 * the controls, and ChangeView, SetSize and DrawResults then work on them under the
 * DataObject.SyncRoot lock. ChangeView passes a layout name to CreateViewLayout, and SetSize
 * switches on that same name to give each control its DesiredSize. The FMT handlers rebind the
 * mask table to the frequency and amplitude lists picked by mask type and the relative-to-CF/RL
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Application.ResourceCatalog.files.Limits;
using Agilent.SA.Application.ResourceCatalog.files.Extmix;
using Agilent.SA.Graph;
using Agilent.SA.GPSA;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Measurements.Measuresweptsa;
using Agilent.SA.FrameworkPresentation.PanelFramework.ComInterfaces;
using Agilent.SA.FrameworkPresentation.PanelFramework;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils;
using Agilent.SAPhysics;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// An empty designer category keeps the Windows Forms designer from treating the class as a
    /// designable component.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RtsaMeasViewContainer : GpsaMeasViewContainer
    {
        /// <summary>
        /// FMT view on/off flag. AddResultControls assigns it and binds it to the mask table
        /// editor, and OnFmtViewState_AfterValueChanged is wired to it.
        /// </summary>
        IBooleanParameter m_fmtViewState;
        /// <summary>
        /// Frequency lists for the mask table, one entry per mask type, indexed by the integer
        /// value of m_fmtMaskType. The Rel array is used when m_fmtRelativeToCF is true and the Abs
        /// array when it is false.
        /// </summary>
        IListParameterArray m_fmtAbsFreqValues;
        IListParameterArray m_fmtRelFreqValues;
        /// <summary>
        /// Amplitude lists indexed like the frequency arrays, chosen between Rel and Abs by
        /// m_fmtRelativeToRL. The Abs element type also receives the current Y axis unit and
        /// impedance in OnFmtParams_AfterValueChanged.
        /// </summary>
        IListParameterArray m_fmtAbsAmplValues;
        IListParameterArray m_fmtRelAmplValues;
        /// <summary>
        /// Its value cast to int is the index into all four FMT list arrays, so each mask type has
        /// its own frequency and amplitude lists.
        /// </summary>
        IEnumParameter m_fmtMaskType;
        /// <summary>
        /// Assigned in AddResultControls, not in Initialize, because it is also passed to the table
        /// editor for mid-point insertion.
        /// </summary>
        IBooleanParameter m_fmtRelativeToCF;
        IBooleanParameter m_fmtRelativeToRL;
        /// <summary>
        /// When its value is Pvt, the view/display key and the external-mixer handling choose the
        /// PVT variants. Any change to it resets the soft panel to DefaultPanel.
        /// </summary>
        IEnumParameter m_rtsaVirtualMeas;
        /// <summary>
        /// Written by ChangeView only on a switch from the FMT view to the swept spectrum view:
        /// swept view on, spectrogram off.
        /// </summary>
        IBooleanParameter m_sweptMeasViewOn;
        IBooleanParameter m_spectrogramOn;
        /// <summary>
        /// Stop frequency and span. Only the mask table editor reads them, when it inserts a mid
        /// point between rows.
        /// </summary>
        IFrequencyParameter m_stopFreq;
        IFrequencyParameter m_span;
        /// <summary>
        /// Histogram (density) control. It appears in the density, histogram-spectrogram, FMT
        /// density, limit table, marker table and peak table layouts.
        /// </summary>
        private HistogramResultControl m_rtsaResultControl;
        private PvtResultControl m_PvtResultControl;
        private FmtTableEditorControl m_fmtTableEditorControl;
        private FmtEditorControl m_fmtEditorControl;
        /// <summary>
        /// Holds the parameter/handler pairs so they can be connected and disconnected together in
        /// ConnectEvents and DisconnectEvents.
        /// </summary>
        EventConnectionManager m_eventConnectManager;

        /// <summary>
        /// The base receives an RtsaMeasBar built from the same measurement, so the measurement bar
        /// shows this measurement's settings.
        /// </summary>
        public RtsaMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) :
            base(theMeas,parentView, new RtsaMeasBar(theMeas))
        {
            // Runs before InitializeEventConnections because the handlers registered there read
            // the parameters cached here.
            Initialize();
            // Also reads m_fmtViewState and m_fmtRelativeToCF, which only AddResultControls
            // assigns, so those fields must already hold their parameters by this point.
            InitializeEventConnections();

            // set current panel as frequency to match SA
            DefaultPanel = new SoftPanelActivationInfo(typeof(SaFreqPanelInfo),
                new object[] { m_theParamGroup["FreqGroup"] as FrequencyGroup, false, null, false });

            // Starts a timer to collect screen data.
            Interval = 10;
            
        }

        /// <summary>
        /// Looks up each parameter by its state key through SafeGet and caches it in a field. The
        /// handlers then read values directly instead of repeating the lookup.
        /// </summary>
        private void Initialize()
        {
            m_fmtAbsFreqValues = m_state.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            m_fmtRelFreqValues = m_state.SafeGet<IListParameterArray>("FmtRelFreqValues");
            m_fmtAbsAmplValues = m_state.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            m_fmtRelAmplValues = m_state.SafeGet<IListParameterArray>("FmtRelAmplValues");
            m_fmtMaskType = m_state.SafeGet<IEnumParameter>("FmtMaskType");
            m_fmtRelativeToRL = m_state.SafeGet<IBooleanParameter>("FmtRelToRL");
            m_rtsaVirtualMeas = m_state.SafeGet<IEnumParameter>("RtsaVirtualMeas");
            m_sweptMeasViewOn = m_state.SafeGet<IBooleanParameter>("SweptMeasViewOn");
            m_spectrogramOn = m_state.SafeGet<IBooleanParameter>("SpectrogramViewOn");
        }

        /// <summary>
        /// Creates the four RTSA-specific controls before calling base.AddResultControls, then
        /// configures the base spectrum, zone span and trace zoom controls that only exist once the
        /// base has run.
        /// </summary>
        protected override void AddResultControls()
        {
            m_rtsaResultControl = new HistogramResultControl(m_gpsaMeas);

            // Name and ResultName are set to the same string. ChangeView compares ResultName
            // against control names such as "SweptMeasResultControl", so these strings identify
            // the window.
            m_rtsaResultControl.Name = "RtsaResultControl";
            m_rtsaResultControl.ResultName = "RtsaResultControl";

            m_PvtResultControl = new PvtResultControl(m_gpsaMeas);

            m_PvtResultControl.Name = "PvtResultControl";
            m_PvtResultControl.ResultName = "PvtResultControl";


            // The FMT graphical editor receives the state and this container, not the measurement
            // as the other controls do.
            m_fmtEditorControl = new FmtEditorControl(m_state, this);

            m_fmtEditorControl.Name = "FmtEditorControl";
            m_fmtEditorControl.ResultName = "FmtEditorControl";


            m_fmtTableEditorControl = new FmtTableEditorControl(m_gpsaMeas);
            // Fetched here instead of in Initialize because the table editor needs the parameter
            // bound as its state source right away.
            m_fmtViewState = m_state.SafeGet<IBooleanParameter>("FmtViewState");
            m_fmtTableEditorControl.BindStateSource(m_fmtViewState);

            m_stopFreq = m_state.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_span = m_state.SafeGet<IFrequencyParameter>("Span");
            m_fmtRelativeToCF = m_state.SafeGet<IBooleanParameter>("FmtRelToCF");
            // Gives the table editor the stop frequency, span and relative-to-CF flag, so an
            // inserted mid-point row can be computed in either absolute or CF-relative frequency.
            m_fmtTableEditorControl.BindFreqsForInsertMidPoint(m_stopFreq, m_span, m_fmtRelativeToCF);

            // Publishes the table editor in the shared data dictionary under its own name, so code
            // that only holds the dictionary can reach it.
            DataDictionary["FmtTableEditorControl"] = m_fmtTableEditorControl;
            m_fmtTableEditorControl.Name = "FmtTableEditorControl";
            m_fmtTableEditorControl.ResultName = "FmtTableEditorControl";

            // The base creates m_sweptMeasResultControl, m_zoneSpanResultControl,
            // m_traceZoomResultControl and the other shared controls used below. Touching them
            // before this call would hit unassigned fields.
            base.AddResultControls();

            // Unboxes the trace count from the dictionary. A missing entry or a non-int value
            // throws here.
            int numTraces = (int)_dataDictionary["NUM_SPECTRUM_TRACES"];
            List<int> traceListInit = new List<int>(numTraces);

            // Builds the index list 0 through numTraces-1. For example, a count of 6 gives [0, 1,
            // 2, 3, 4, 5]; a count of 0 gives an empty list.
            for (int i = 0; i < numTraces; i++)
            {
                traceListInit.Add(i);
            }

            //The active Trace List gets swapped between trce zoom and sa depending on what view is
            //active.
            m_sweptMeasResultControl.TraceList = traceListInit;
            m_sweptMeasResultControl.Title = "Spectrum";
            m_zoneSpanResultControl.TraceList = traceListInit;
            m_traceZoomResultControl.TraceList = traceListInit;
            // The video bandwidth annotation on the X axis is hidden on all three spectrum-style
            // displays.
            m_sweptMeasResultControl.GpsaDisplayRef.Annotation.XAxis.Vbw.Visible = false; ;
            m_zoneSpanResultControl.GpsaDisplayRef.Annotation.XAxis.Vbw.Visible = false;
            m_traceZoomResultControl.GpsaDisplayRef.Annotation.XAxis.Vbw.Visible = false;


            // Switches between the histogram setup and spectrogram panels when the user changes
            // the active window in the histogram-spectrogram view.
            _resultsView.ActiveResultWindowChanging += OnDensitySpectrogramView_ActiveResultWindowChanging;
        }

        /// <summary>
        /// Synchronize event connections, it leads to DoDisconnect/DoConnectEvents are mapped to something meaningful 
        /// </summary>
        /// <param name="newControls"></param>
        private void SynchronizeEvents(List<Control> newControls)
        {
            // Old controls are disconnected before the list is cleared. Once they leave
            // m_controls, nothing would disconnect their events any more.
            foreach (Control control in m_controls)
            {
                ResultControl resultControl = control as ResultControl;
                if (resultControl != null)
                {
                    resultControl.DoDisconnectEvents();
                }
            }
            m_controls.Clear();
            // Every new control goes into m_controls. Only ResultControls are themed and
            // connected; other controls are kept in the list without event wiring.
            foreach (Control control in newControls)
            {
                m_controls.Add(control);
                ResultControl resultControl = control as ResultControl;
                if (resultControl != null)
                {
                    if (resultControl.DefaultGraph != null)
                    {
                        // Applies the container's current theme before connecting, so the graph
                        // draws with the active theme from its first event.
                        resultControl.DefaultGraph.Themes.CurrentValue = ThemeColorUtility.Instance.ConvertToType(_themes.Value);
                    }
                    resultControl.DoConnectEvents();
                }
            }
        }

        /// <summary>
        /// Initializes all the event connections for the RtsaMeasViewContainer.
        /// </summary>
        private void InitializeEventConnections()
        {
            // Maps the FMT parameters to their handlers. Relative-to-RL, relative-to-CF and mask
            // type all share OnFmtParams_AfterValueChanged, because each one changes which lists
            // the table shows.
            m_eventConnectManager = new EventConnectionManager();

            m_eventConnectManager.Add(m_fmtViewState, OnFmtViewState_AfterValueChanged);
            m_eventConnectManager.Add(m_fmtRelativeToRL, OnFmtParams_AfterValueChanged);
            m_eventConnectManager.Add(m_fmtRelativeToCF, OnFmtParams_AfterValueChanged);
            m_eventConnectManager.Add(m_fmtMaskType, OnFmtParams_AfterValueChanged);
            m_eventConnectManager.Add(m_rtsaVirtualMeas, OnVirMeasChanged);
        }


        #region protected override methods
        /// <summary>
        /// The handlers connect only after the base events are connected.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_eventConnectManager.ConnectEvents();
            // Runs the view-state handler once by hand with null arguments, so the mask table
            // matches the current FMT state even if no change event fires. The handler uses
            // neither sender nor e.
            OnFmtViewState_AfterValueChanged(this, null);
        }


        /// <summary>
        /// Tears down in the reverse order of ConnectEvents: this container's handlers first, then
        /// the base.
        /// </summary>
        protected override void DisconnectEvents()
        {
            m_eventConnectManager.DisconnectEvents();
            base.DisconnectEvents();
        }

        /// <summary>
        ///     Menu: AMPTD, 0
        /// Panel: Amplitude control
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // Replaces the base amplitude panel with the RTSA amplitude panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaAmplitudePanelInfo)));
        }

        /// <summary>
        /// Menu: BW, 0
        /// Panel: BW Control
        /// </summary>
        protected override void ProcessBWKey()
        {
            // The BW panel receives the data dictionary as its only activation argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaBWPanelInfo), new object[] { _dataDictionary }));
        }

        /// <summary>
        /// Menu: FREQ, 0
        /// Panel: Freq Control
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Uses the same frequency panel and arguments as DefaultPanel in the constructor.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SaFreqPanelInfo), 
                new object[] {m_theParamGroup["FreqGroup"] as FrequencyGroup, false, null, false}));
        }

        /// <summary>
        /// Menu: I/Q, I/O or Input/Output, 0
        /// Panel: I/O control
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] {this, KeyState.Hidden, null, KeyState.Disabled, KeyState.Disabled, KeyState.Disabled, KeyState.Hidden}));
        }

        /// <summary>
        /// Before the marker function menu opens, the selected marker is switched to a normal
        /// marker through the marker group's SelectedMarkerToNormal parameter.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            MarkerGroup markerGroup = (MarkerGroup)m_theParamGroup["MarkerGroup"];
            markerGroup.SelectedMarkerToNormal.Value = true;

            //Display Marker Function Menu
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( MarkerFuncPanelInfo ), 
                new object[] { this._dataDictionary, this.m_theParamGroup, false } ) );
        }

        /// <summary>
        /// The base uses the returned type to open the RTSA-specific marker panel.
        /// </summary>
        protected override System.Type GetMarkerPanelInfo()
        {
            return typeof(RtsaMarkerPanelInfo);
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaMeasSetupPanelInfo), new object[] { _dataDictionary, m_gpsaMeas, this }));
        }

        /// <summary>
        /// As with the marker panel, returns the RTSA-specific peak search panel type for the base
        /// to activate.
        /// </summary>
        protected override System.Type GetPeakSearchPanelInfo()
        {
            return typeof(RtsaPeakSearchPanelInfo);
        }

        /// <summary>
        /// Returns the RTSA-specific Marker To panel type for the base to activate.
        /// </summary>
        protected override System.Type GetMarkerToPanelInfo()
        {
            return typeof(RtsaMarkerToPanelInfo);
        }

        /// <summary>
        /// The sweep control panel receives the dictionary, the parameter groups and this
        /// container.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaSweepControlPanelInfo), new object[] { _dataDictionary, m_theParamGroup, this }));
        }

        /// <summary>
        /// The trace/detector panel receives the dictionary, the parameter groups and the
        /// measurement.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaTraceDetPanelInfo), new object[] { _dataDictionary, m_theParamGroup, m_gpsaMeas }));
        }

        /// <summary>
        /// Reads the RF burst relative trigger capability from the platform database and passes it
        /// to the trigger panel.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            Hashtable platformDatabase = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxed straight from the hashtable. A missing key gives null, and unboxing null
            // throws.
            bool relcap = (bool)platformDatabase["RFBurst Trigger Rel Available"];

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaTriggerPanelInfo), new object[] { _dataDictionary ,relcap, this }));
        }

        /// <summary>
        /// Clears the active function's selected object, then opens the PVT display panel when the
        /// virtual measurement is Pvt and the general RTSA display panel otherwise.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            this.ActiveFunction.SelectedObject = null;
            
            if (m_rtsaVirtualMeas.Value.Equals(RtsaVirtualMeas.Pvt))
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvtViewDisplayPanelInfo), new object[] { this }));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaViewDisplayPanelInfo), new object[] { this}));
            }
        }
        /// <summary>
        /// Toggles the view menu between a split layout and a single view. previousValue is read
        /// once at the start, before any assignment here can change PreviousValue.
        /// </summary>
        protected override void ProcessSplitScreenKey()
        {
            IEnumParameter rtsaViewMenu = _dataDictionary.SafeGet<IEnumParameter>("RtsaViewMenu");
            RtsaViewMenu value = (RtsaViewMenu)rtsaViewMenu.Value;
            RtsaViewMenu previousValue = (RtsaViewMenu)rtsaViewMenu.PreviousValue;
            // In PVT views the toggle is between Pvt_RtSpectrum and the other PVT views. From
            // Pvt_RtSpectrum it goes back to the previous PVT view; if the previous value was
            // Pvt_RtSpectrum itself or not a PVT view, it goes to Pvt_Spectrum. From any other PVT
            // view it goes to Pvt_RtSpectrum.
            if (RtsaCommon.IsPvtView(_dataDictionary))
            {
                if (value == RtsaViewMenu.Pvt_RtSpectrum)
                {
                    if (previousValue == RtsaViewMenu.Pvt_RtSpectrum || !RtsaCommon.IsPvtView(previousValue))
                    {
                        rtsaViewMenu.Value = RtsaViewMenu.Pvt_Spectrum;
                    }
                    else
                    {
                        rtsaViewMenu.Value = rtsaViewMenu.PreviousValue;
                    }
                }
                else
                {
                    rtsaViewMenu.Value = RtsaViewMenu.Pvt_RtSpectrum;
                }
                return;
            }
            // From an FMT spectrum or density view, the previous value is restored only when that
            // value was neither FMT view nor a PVT view; otherwise the menu goes to Fmt_Pvt. For
            // example, Fmt_Spectrum with a previous value of Fmt_Density gives Fmt_Pvt.
            if (value == RtsaViewMenu.Fmt_Spectrum || value == RtsaViewMenu.Fmt_Density)
            {
                if (previousValue != RtsaViewMenu.Fmt_Spectrum && previousValue != RtsaViewMenu.Fmt_Density && !RtsaCommon.IsPvtView(previousValue))
                {
                    rtsaViewMenu.Value = rtsaViewMenu.PreviousValue;
                }
                else
                {
                    rtsaViewMenu.Value = RtsaViewMenu.Fmt_Pvt;
                }
            }
            else if ((previousValue != RtsaViewMenu.Fmt_Spectrum && previousValue != RtsaViewMenu.Fmt_Density) || RtsaCommon.IsPvtView(previousValue))
            {
                rtsaViewMenu.Value = RtsaViewMenu.Fmt_Spectrum;
            }
            else
            {
                rtsaViewMenu.Value = rtsaViewMenu.PreviousValue;
            }
        }

        /// <summary>
        ///     Menu: Source, 3
        ///     Panel: Source Control
        ///     Displays Source Menu
        ///     Loads the source panel.
        ///     Notify the user that the Source panel is not available
        /// </summary>
        protected override void ProcessSourceKey()
        {
            // Shows a blank panel titled "Source" and posts an advisory message, because the
            // source function is not offered in this measurement.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { "Source", -1 }));

            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostAdvisoryMsg(CommonResources.ERR_SOURCE_NOT_AVAIL);
        }

        /// <summary>
        /// After base activation, the limit table, external mixer table, zone span, trace zoom and
        /// FMT views are reset to Density, so the measurement always becomes active in one of the
        /// other view types.
        /// </summary>
        protected override void ProcessApplicationViewActive()
        {
            base.ProcessApplicationViewActive();

            GpsaViewType viewEnum = (GpsaViewType) m_viewType.Value;
            if (viewEnum == GpsaViewType.LimitControl ||
                viewEnum == GpsaViewType.ExtMixTable ||
                viewEnum == GpsaViewType.ZoneSpan ||
                viewEnum == GpsaViewType.TraceZoom ||
                viewEnum == GpsaViewType.Fmt)
            {
                m_viewType.Value = GpsaViewType.Density;
            }
        }

        /// <summary>
        /// Picks the controls and layout for m_viewType. Everything runs under DataObject.SyncRoot,
        /// the lock that DrawResults and the FMT handlers also take, so drawing never sees a
        /// half-built layout.
        /// </summary>
        protected override void ChangeView()
        {
            lock (DataObject.SyncRoot)
            {
                List<Control> viewControls = new List<Control>();
                List<Control> newControls = new List<Control>();
                // These reset defaults are applied on every call. Only the branches that need
                // something else override them, e.g. the histogram-spectrogram branch turns off
                // the white trace and playback.
                m_sweptMeasResultControl.TitleVisible = false;
                m_rtsaResultControl.IsWhiteTrace = true;
                m_spectrogramResultControl.SetXMarginDefault();
                m_spectrogramResultControl.DoPlayback = true;
                // The spectrogram is kept in step with the swept display's synch reference
                // whenever it already has a reference that differs.
                if (m_spectrogramResultControl.SynchSADisplayRef != null &&
                    !m_spectrogramResultControl.SynchSADisplayRef.Equals(m_sweptMeasResultControl.SynchSADisplayRef))
                {
                    m_spectrogramResultControl.SynchSADisplayRef = m_sweptMeasResultControl.SynchSADisplayRef;
                }
                // PreviousValue decides several branches below: FMT picks its graph from it, and
                // the limit, marker and peak tables fall back to the base view unless it was a
                // histogram or PVT view.
                GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
                GpsaViewType prevViewType = (GpsaViewType)m_viewType.PreviousValue;

                // Swept Spectrum
                if (viewType == GpsaViewType.SweptSpec)
                {
                    // Only a switch from FMT to swept spectrum forces the swept view on and the
                    // spectrogram off. Other switches into swept spectrum leave both flags as they
                    // are.
                    if (prevViewType == GpsaViewType.Fmt)
                    {
                        m_sweptMeasViewOn.Value = true;
                        m_spectrogramOn.Value = false;
                    }
                    // viewControls and newControls receive the same controls in the same order for
                    // every layout built in this method.
                    viewControls.Add(m_sweptMeasResultControl);
                    newControls.Add(m_sweptMeasResultControl);
                    CreateViewLayout("SweptMeasViewLayout", LayoutType.SingleResult, viewControls,
                        newControls);
                    return;
                }

                // Rtsa views
                if (viewType == GpsaViewType.Pvt) 
                {
                    viewControls.Add(m_PvtResultControl);
                    newControls.Add(m_PvtResultControl);

                    CreateViewLayout("RtsaPvtViewLayout", LayoutType.SingleResult, viewControls, newControls);
                    return;
                }

                if (viewType == GpsaViewType.Pvt_RtSpectrum)
                {
                    // The spectrum title is shown only in multi-pane layouts, so the user can tell
                    // the panes apart. The single-pane branches keep the hidden default from the
                    // start of this method.
                    m_sweptMeasResultControl.TitleVisible = true;

                    viewControls.Add(m_PvtResultControl);
                    viewControls.Add(m_sweptMeasResultControl);
                    newControls.Add(m_PvtResultControl);
                    newControls.Add(m_sweptMeasResultControl);

                    CreateViewLayout("RtsaPvtRtSpectrumViewLayout", LayoutType.Dual, viewControls, newControls);
                    // Hidden after CreateViewLayout, so the hidden bar graph holds for the layout
                    // that was just built.
                    m_sweptMeasResultControl.GpsaDisplayRef.BarGraph.Visible = false;
                    return;
                }

                if (viewType == GpsaViewType.Pvt_Spec_RtSpec)
                {
                    m_sweptMeasResultControl.TitleVisible = true;

                    viewControls.Add(m_spectrogramResultControl);
                    viewControls.Add(m_PvtResultControl);
                    viewControls.Add(m_sweptMeasResultControl);
                    newControls.Add(m_spectrogramResultControl);
                    newControls.Add(m_PvtResultControl);
                    newControls.Add(m_sweptMeasResultControl);
                    CreateViewLayout("RtsaPvtSpectrogramRtSpectrumViewLayout", LayoutType.Quad, viewControls, newControls, 2);
                    m_sweptMeasResultControl.GpsaDisplayRef.BarGraph.Visible = false;
                    return;
                }

                if (viewType == GpsaViewType.HistogramSpectrogram)
                {
                    m_sweptMeasResultControl.TitleVisible = true;

                    // Six traces in the histogram-spectrogram view, against one in the
                    // density-only view.
                    m_rtsaResultControl.SetNumTraceList(6);

                    m_rtsaResultControl.IsWhiteTrace = false;
                    m_spectrogramResultControl.DoPlayback = false;
                    viewControls.Add(m_rtsaResultControl);
                    viewControls.Add(m_spectrogramResultControl);
                    newControls.Add(m_rtsaResultControl);
                    newControls.Add(m_spectrogramResultControl);
                    // The spectrogram is re-synchronised to the histogram control instead of the
                    // swept display, but only if it already has a synch reference.
                    if (m_spectrogramResultControl.SynchSADisplayRef != null)
                    {
                        m_spectrogramResultControl.SynchSADisplayRef = m_rtsaResultControl.SynchSADisplayRef;
                    }
                    CreateViewLayout("RtsaHistogramSpectrogramViewLayout", LayoutType.Dual, viewControls, newControls);
                    return;
                }

                // FMT view
                if (viewType == GpsaViewType.Fmt)
                {
                    // The FMT view shows the spectrum graph by default, or the density graph when
                    // the view before FMT was a histogram view. The layout name changes with it so
                    // SetSize sizes the right control.
                    ResultControl viewControl = m_sweptMeasResultControl;
                    String layoutName = "RtsaFmtSpectrumViewLayout";
                    if (RtsaCommon.IsHistogramView(prevViewType))
                    {
                        viewControl = m_rtsaResultControl;
                        layoutName = "RtsaFmtDensityViewLayout";

                    }

                    // Order is table editor, graph, graphical editor, the order the FmtView layout
                    // places them in.
                    viewControls.Add(m_fmtTableEditorControl);
                    viewControls.Add(viewControl);
                    viewControls.Add(m_fmtEditorControl);

                    newControls.Add(m_fmtTableEditorControl);
                    newControls.Add(viewControl);
                    newControls.Add(m_fmtEditorControl);

                    CreateViewLayout(layoutName, LayoutType.FmtView, viewControls, newControls);
                    return;
                }

                // Density View
                if (viewType == GpsaViewType.Density)
                {
                    // Density view uses a single trace. The histogram-spectrogram branch sets six,
                    // so the count has to be reset each time.
                    m_rtsaResultControl.SetNumTraceList(1);

                    viewControls.Add(m_rtsaResultControl);
                    newControls.Add(m_rtsaResultControl);
                    CreateViewLayout("RtsaDensityViewLayout", LayoutType.SingleResult, viewControls, newControls);
                    return;
                }

                // Limit Table
                if (viewType == GpsaViewType.LimitControl)
                {
                    // Only display limit table when primary view is histogram view
                    if (!RtsaCommon.IsHistogramView(prevViewType))
                    {
                        // Without a histogram view underneath, the base builds its own limit table
                        // layout.
                        base.ChangeView();
                        return;
                    }

                    viewControls.Add(m_limitsTableEditorControl);
                    viewControls.Add(m_rtsaResultControl);
                    newControls.Add(m_limitsTableEditorControl);
                    newControls.Add(m_rtsaResultControl);
                    
                    CreateViewLayout("RtsaLimitTableEditorViewLayout", LayoutType.HorizontalTable, viewControls, newControls);
                    return;
                }

                // Marker Table
                if (viewType == GpsaViewType.MarkerTable)
                {
                    // Only display marker table when primary view is histogram view
                    bool histogramView = RtsaCommon.IsHistogramView(prevViewType);
                    // Marker and peak tables have a density variant and a PVT variant. Any other
                    // previous view falls back to the base.
                    bool pvtView = RtsaCommon.IsPvtView(prevViewType);
                    if (!histogramView && !pvtView)
                    {
                        base.ChangeView();
                        return;
                    }

                    if (histogramView)
                    {
                        viewControls.Add(m_rtsaResultControl);
                        viewControls.Add(m_markerTableResultControl);
                        newControls.Add(m_rtsaResultControl);
                        newControls.Add(m_markerTableResultControl);
                        CreateViewLayout("MarkerTableDensitiveViewLayout", LayoutType.Dual, viewControls, newControls);
                    }
                    else
                    {
                        // With a PVT previous view but a swept spectrum window active, the base
                        // marker table layout is used instead of the PVT one.
                        if (((ResultControl)this.CurrentView.CurrentWindow).ResultName == "SweptMeasResultControl") // if current view is swept SA, use the base view
                        {
                            base.ChangeView();
                            return;
                        }

                        viewControls.Add(m_PvtResultControl);
                        viewControls.Add(m_markerTableResultControl);
                        newControls.Add(m_PvtResultControl);
                        newControls.Add(m_markerTableResultControl);
                        CreateViewLayout("MarkerTablePvtViewLayout", LayoutType.Dual, viewControls, newControls);
                    }
                    return;
                }

                // Peak Table
                if (viewType == GpsaViewType.PeakTable)
                {
                    // Only display peak table when primary view is histogram view

                    bool histogramView = RtsaCommon.IsHistogramView(prevViewType);
                    // Same selection as the marker table: density variant after a histogram view,
                    // PVT variant after a PVT view unless the swept spectrum window is active,
                    // base layout otherwise.
                    bool pvtView = RtsaCommon.IsPvtView(prevViewType);
                    if (!histogramView && !pvtView)
                    {
                        base.ChangeView();
                        return;
                    }
                    
                    if (histogramView)
                    {

                        viewControls.Add(m_peakTableResultControl);
                        viewControls.Add(m_rtsaResultControl);
                        newControls.Add(m_peakTableResultControl);
                        newControls.Add(m_rtsaResultControl);
                        // The peak table goes on the left with the graph to its right, in a
                        // horizontal table layout sized by the PeakTableDensitiveViewLayout case
                        // in SetSize.
                        CreateViewLayout("PeakTableDensitiveViewLayout", LayoutType.HorizontalTable, viewControls, newControls);
                    }
                    else
                    {
                        if (((ResultControl)this.CurrentView.CurrentWindow).ResultName == "SweptMeasResultControl") // if current view is swept SA, use the base view
                        {
                            base.ChangeView();
                            return;
                        }

                        viewControls.Add(m_peakTableResultControl);
                        viewControls.Add(m_PvtResultControl);
                        newControls.Add(m_peakTableResultControl);
                        newControls.Add(m_PvtResultControl);
                        CreateViewLayout("PeakTablePvtViewLayout", LayoutType.HorizontalTable, viewControls, newControls);
                    }
                    return;
                }
                
                // Any view type not handled above, such as zone span or trace zoom, is laid out by
                // the base.
                base.ChangeView();
            }
        }

        // called in swap the mainPanel and the sub panel.
        protected override void SetSize()
        {
            // tableHeight and tableWidth start at the full client size. Cases that set only one of
            // them keep the other at full size.
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            int tableHeight = clientHeight;
            int tableWidth = clientWidth;
            // Layouts the base registered in m_layoutNames are sized entirely by the base, and
            // SizeLayout is not called a second time here.
            if (m_layoutNames.Contains(ActiveLayoutName))
            {
                base.SetSize();
                return;
            }

            // Each case sets DesiredSize on the controls of ActiveLayoutName, the name given to
            // CreateViewLayout in ChangeView. The null checks allow SetSize to run before
            // AddResultControls has created the controls.
            switch (ActiveLayoutName)
            {
                case "RtsaFmtDensityViewLayout":
                case "RtsaFmtPvtViewLayout":
                    // If there is any change here, the same change need to be made in LowerPaneSO in FMT SO
                    int bottomPaneHeight = (int)(clientHeight * 0.76);
                    int rightPaneWidth = (int)(clientWidth * 0.28);

                    if (m_fmtTableEditorControl != null)
                    {
                        m_fmtTableEditorControl.DesiredSize = new Size(rightPaneWidth, bottomPaneHeight);
                    }

                    if (m_rtsaResultControl != null)
                    {
                        m_rtsaResultControl.DesiredSize = new Size(clientWidth - rightPaneWidth, bottomPaneHeight);
                    }

                    if (m_fmtEditorControl != null)
                    {
                        m_fmtEditorControl.DesiredSize = new Size(clientWidth, clientHeight - bottomPaneHeight);
                    }
                    break;
                // Same 76%/28% split as the density FMT layout, but the graph slot is the swept
                // spectrum control instead of the histogram.
                case "RtsaFmtSpectrumViewLayout":
                    // If there is any change here, the same change need to be made in LowerPaneSO in FMT SO
                    bottomPaneHeight = (int)(clientHeight * 0.76);
                    rightPaneWidth = (int)(clientWidth * 0.28);

                    if (m_fmtTableEditorControl != null)
                    {
                        m_fmtTableEditorControl.DesiredSize = new Size(rightPaneWidth, bottomPaneHeight);
                    }

                    if (m_sweptMeasResultControl != null)
                    {
                        m_sweptMeasResultControl.DesiredSize = new Size(clientWidth - rightPaneWidth, bottomPaneHeight);
                    }

                    if (m_fmtEditorControl != null)
                    {
                        m_fmtEditorControl.DesiredSize = new Size(clientWidth, clientHeight - bottomPaneHeight);
                    }
                    break;
                case "RtsaPvtViewLayout":
                    if (m_PvtResultControl != null)
                    {
                        m_PvtResultControl.DesiredSize = new Size(clientWidth, clientHeight);
                    }
                    break;
                // The PVT and spectrum controls each get half the width and half the height, e.g.
                // 500x300 each for a 1000x600 client.
                case "RtsaPvtRtSpectrumViewLayout":
                    tableHeight = (int)(clientHeight * 0.5);
                    tableWidth = (int)(clientWidth * 0.5);
                    if (m_PvtResultControl != null)
                    {
                        m_PvtResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }
                    if (m_sweptMeasResultControl != null)
                    {
                        m_sweptMeasResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }
                    break;
                // The spectrogram takes a full-height column 30% wide, and the other two share the
                // rest of the width at half height. With 1000x600: spectrogram 300x600, PVT and
                // spectrum 700x300 each.
                case "RtsaPvtSpectrogramRtSpectrumViewLayout":
                    tableHeight = (int)(clientHeight * 0.5);
                    tableWidth = (int)(clientWidth * 0.3);
                    if (m_spectrogramResultControl != null)
                    {
                        m_spectrogramResultControl.DesiredSize = new Size(tableWidth, clientHeight);
                    }
                    if (m_PvtResultControl != null)
                    {
                        m_PvtResultControl.DesiredSize = new Size(clientWidth - tableWidth, tableHeight);
                    }
                    if (m_sweptMeasResultControl != null)
                    {
                        m_sweptMeasResultControl.DesiredSize = new Size(clientWidth - tableWidth, tableHeight);
                    }
                    break;
                // Both controls get half width and half height, e.g. 500x300 each for a 1000x600
                // client.
                case "RtsaHistogramSpectrogramViewLayout":
                    tableHeight = (int)(clientHeight * 0.5);
                    tableWidth = (int)(clientWidth * 0.5);
                    if (m_rtsaResultControl != null)
                    {
                        m_rtsaResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }
                    if (m_spectrogramResultControl != null)
                    {
                        m_spectrogramResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }
                    break;
                case "MarkerTableDensitiveViewLayout":
                    // Integer arithmetic gives the table 36.9% of the height: 600 * 369 / 1000 =
                    // 221, leaving 379 for the histogram, both at full width.
                    tableHeight = clientHeight * 369 / 1000;
                    if (m_markerTableResultControl != null)
                    {
                        m_markerTableResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }

                    if (m_rtsaResultControl != null)
                    {
                        m_rtsaResultControl.DesiredSize = new Size(tableWidth, clientHeight - tableHeight);
                    }
                    break;
                case "MarkerTablePvtViewLayout":
                    // Same 36.9% table height as the density marker layout, with the PVT control
                    // taking the remaining height.
                    tableHeight = clientHeight * 369 / 1000;
                    if (m_markerTableResultControl != null)
                    {
                        m_markerTableResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }
                    if (m_PvtResultControl != null)
                    {
                        m_PvtResultControl.DesiredSize = new Size(tableWidth, clientHeight - tableHeight);
                    }
                    break;
                case "PeakTablePvtViewLayout":
                    // The peak table gets 33% of the width at full height and the PVT control the
                    // rest, e.g. 330 and 670 for a 1000 wide client.
                    tableWidth = (int)(clientWidth * 0.33);
                    if (m_peakTableResultControl != null)
                    {
                        m_peakTableResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }

                    if (m_PvtResultControl != null)
                    {
                        m_PvtResultControl.DesiredSize = new Size(clientWidth - tableWidth, tableHeight);
                    }
                    break;
            
                case "RtsaLimitTableEditorViewLayout":
                    // The limit table takes 33% of the width at full height and the histogram the
                    // remainder.
                    tableWidth = (int)(clientWidth * 0.33);
                    if (m_limitsTableEditorControl != null)
                    {
                        m_limitsTableEditorControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }

                    if (m_rtsaResultControl != null)
                    {
                        m_rtsaResultControl.DesiredSize = new Size(clientWidth - tableWidth, tableHeight);
                    }
                    break;
                case "PeakTableDensitiveViewLayout":
                    tableWidth = (int)(clientWidth * 0.33);
                    if (m_peakTableResultControl != null)
                    {
                        m_peakTableResultControl.DesiredSize = new Size(tableWidth, tableHeight);
                    }

                    if (m_rtsaResultControl != null)
                    {
                        m_rtsaResultControl.DesiredSize = new Size(clientWidth - tableWidth, tableHeight);
                    }
                    break;
                // Density and any layout name not listed above size only the histogram control, to
                // the full client area.
                case "RtsaDensityViewLayout":
                default:
                    if (m_rtsaResultControl != null)
                    {
                        m_rtsaResultControl.DesiredSize = new Size(clientWidth, clientHeight);
                    }
                    break;
            }
            // After the desired sizes are set, SizeLayout applies them to the layout.
            base.SizeLayout();
        }

        /// <summary>
        /// Under the data lock, updates the limit cell on the measurement bar, then asks every
        /// current control that implements ICommonResultsControl to draw.
        /// </summary>
        protected override void DrawResults()
        {
            bool resultsHandled = false;
            lock (DataObject.SyncRoot)
            {
                DrawMeasBarLimitCell();

                foreach (Control control in m_controls)
                {
                    ICommonResultsControl resultsControl = control as ICommonResultsControl;
                    if(resultsControl != null)
                    {
                        resultsControl.DrawResults();
                        resultsHandled = true;
                    }
                }
            }

            // The base draw runs only when no current control could draw itself, and it runs after
            // the lock has been released.
            if (!resultsHandled)
            {
                base.DrawResults();
            }
        }

        /// <summary>
        /// This is called when the FMT view state changed, update the table and grid
        /// </summary>
        private void OnFmtViewState_AfterValueChanged(object sender, EventArgs e)
        {
            lock (DataObject.SyncRoot)
            {
                // The flag is read fresh from state here, not through the cached m_fmtViewState
                // field.
                IBooleanParameter stateAfterValueChanged = m_state.SafeGet<IBooleanParameter>("FmtViewState");
                // Direct access to state, volatile
                IListParameter freq = m_fmtRelativeToCF.Value ? m_fmtRelFreqValues[(int)m_fmtMaskType.Value] : m_fmtAbsFreqValues[(int)m_fmtMaskType.Value];
                // Both lists come from the same mask-type index. For example, mask type value 1
                // with relative-to-CF on and relative-to-RL off gives m_fmtRelFreqValues[1] and
                // m_fmtAbsAmplValues[1].
                IListParameter amp = m_fmtRelativeToRL.Value ? m_fmtRelAmplValues[(int)m_fmtMaskType.Value] : m_fmtAbsAmplValues[(int)m_fmtMaskType.Value];
                if (stateAfterValueChanged.Value)
                {
                    // The table shows exactly two columns, frequency then amplitude, in the order
                    // of the bound array, and duplicate entries are accepted.
                    m_fmtTableEditorControl.NumberOfColumns = 2;
                    m_fmtTableEditorControl.AllowDuplicateEntries = true;

                    m_fmtTableEditorControl.BindDataSource(new IListParameter[] { freq, amp });
                    m_fmtTableEditorControl.RefreshDataGrid();
                }
                else
                {
                    // Unbinding uses the pair picked by the current flags and mask type, the same
                    // way the pair was picked when it was bound.
                    m_fmtTableEditorControl.UnbindDataSource(new IListParameter[] { freq, amp });
                }
            }
        }


        /// <summary>
        /// Runs when mask type or either relative flag changes. It acts only while the FMT view is
        /// on, rebinding the table to the newly chosen pair of lists.
        /// </summary>
        private void OnFmtParams_AfterValueChanged(object sender, EventArgs e)
        {
            lock (DataObject.SyncRoot)
            {
                // The unit and impedance are written to the absolute amplitude list's element type
                // even when the relative list is the one bound. The "as" casts leave null if the
                // state entries are of other types.
                IBooleanParameter stateAfterValueChanged = m_state.SafeGet<IBooleanParameter>("FmtViewState");
                if (stateAfterValueChanged.Value)
                {
                    ((IAmplitudeParameter)m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].ElementType).AmplitudeUnit = m_state["Y Axis Unit"] as IAmplitudeUnitParameter;
                    ((IAmplitudeParameter)m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].ElementType).Impedance = m_state["Impedance"] as IImpedanceParameter;
                    // Direct access to state, volatile
                    IListParameter amp = m_fmtRelativeToRL.Value ? m_fmtRelAmplValues[(int)m_fmtMaskType.Value] : m_fmtAbsAmplValues[(int)m_fmtMaskType.Value];
                    IListParameter freq = m_fmtRelativeToCF.Value ? m_fmtRelFreqValues[(int)m_fmtMaskType.Value] : m_fmtAbsFreqValues[(int)m_fmtMaskType.Value];
                    // The pair is always bound frequency first then amplitude, matching
                    // OnFmtViewState_AfterValueChanged, even though the lookups above run in the
                    // opposite order.
                    m_fmtTableEditorControl.BindDataSource(new IListParameter[] { freq, amp });
                    m_fmtTableEditorControl.RefreshDataGrid();
                    // Clears the editor's Inserting flag after the rebind.
                    m_fmtTableEditorControl.Inserting = false;
                }
            }
        }

        /// <summary>
        /// The empty override means the base reaction to the external mixer view state never runs
        /// for this measurement.
        /// </summary>
        protected override void OnExtMixViewState_AfterValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With the external mixer selected, the view menu is set to Pvt_RtSpectrum for the Pvt
        /// virtual measurement or Fmt_Spectrum otherwise.
        /// </summary>
        protected override void OnExtMixFreqLimits_MinMaxValueChanged(object sender, EventArgs e)
        {
            IEnumParameter inputPortParam = m_state.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rtsaViewMenuParam = m_state.SafeGet<IEnumParameter>("RtsaViewMenu");
            if ((SignalInput)inputPortParam.Value == SignalInput.ExternalMixer)
            {
                rtsaViewMenuParam.Value = (RtsaVirtualMeas)m_rtsaVirtualMeas.Value == RtsaVirtualMeas.Pvt ? RtsaViewMenu.Pvt_RtSpectrum : RtsaViewMenu.Fmt_Spectrum;
            }
            else
            {
                // With another input, the same reset happens only when the change came from the
                // "Input Port" parameter itself. Other senders, or a sender that is not an enum
                // parameter, change nothing.
                IEnumParameter param = (sender as IEnumParameter);
                if (param != null && param.Key == "Input Port")
                {
                    rtsaViewMenuParam.Value = (RtsaVirtualMeas)m_rtsaVirtualMeas.Value == RtsaVirtualMeas.Pvt ? RtsaViewMenu.Pvt_RtSpectrum : RtsaViewMenu.Fmt_Spectrum;
                }
            }
        }

        /// <summary>
        /// Keeps the soft panel in step with the active window, but only in the
        /// histogram-spectrogram view: window 1 goes with the histogram setup panel and window 2
        /// with the spectrogram panel.
        /// </summary>
        private void OnDensitySpectrogramView_ActiveResultWindowChanging(object sender, WindowEventArgs e)
        {
            if (!RtsaCommon.IsHistogramSpectrogramView(DataDictionary))
            {
                return;
            }
            if (_resultsView == null) return;
            // The window index is copied to a local, so the deferred lambda uses the value from
            // this event.
            int index = e.ActiveWindow;
            _resultsView.SafeBeginInvoke(() =>
            {
                SoftPanelInfo info = PanelBase.GetCurrentInformation();
                // Switches panels only when the panel on display belongs to the other window.
                // Otherwise it leaves the panel alone, so repeated events cause no churn.
                if (index == 1 && info is RtsaSpectrogramPanelInfo)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HistogramSetupPanelInfo), new object[] { _dataDictionary }));
                    PanelBase.PopCurrentPanel();
                }
                else if (index == 2 && info is HistogramSetupPanelInfo)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaSpectrogramPanelInfo), new object[] { _dataDictionary }));
                    PanelBase.PopCurrentPanel();
                }
            });
        }

        /// <summary>
        /// Any change of virtual measurement resets the soft panel to DefaultPanel, the frequency
        /// panel set in the constructor. The reset is deferred through SafeBeginInvoke.
        /// </summary>
        private void OnVirMeasChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() => 
            {
                PanelBase.SetContext(DefaultPanel);
            });
        }
        #endregion
    }
}
