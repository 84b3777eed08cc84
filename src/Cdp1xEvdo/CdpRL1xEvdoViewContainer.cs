/*
 * Shows the reverse-link code domain results of a CdpRL1xEvdoMeasurement by hosting one of nine
 * result views and routing the instrument's front-panel keys to soft panels. The view comes from
 * two parameters in the measurement's data dictionary: the ViewSwitch enum picks the layout, and
 * the IQCombined boolean picks the CombinedOn or CombinedOff variant (the IQ error layout has a
 * single variant). SwitchView creates each view the first time it is needed and registers it with
 * the marker handler, then keeps it until disposal. Visibility changes, drawing and key handling
 * all act on whichever variant matches the two parameters. The constructor's order matters: the
 * parameters are fetched and the marker handler is built before the first SwitchView, because
 * SwitchView reads both. GetAmplitudeParameters and GetAmplitudeYScalePanelHelpID are public so
 * amplitude panels can ask which scale parameters and numbers belong to the focused window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Cdp1xEvdo;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    // ReSharper disable once InconsistentNaming
    public class CdpRL1xEvdoViewContainer : MeasurementViewContainer
    {
        #region private variables
        /// <summary>
        /// Cast from the IMeasurement given to the constructor. Supplies the data dictionary, is
        /// passed to the marker handler and soft panels, and its SyncRoot is locked while results
        /// are drawn.
        /// </summary>
        private CdpRL1xEvdoMeasurement m_ParentMeas;
        /// <summary>
        /// The measurement's data dictionary. Every parameter this container uses is looked up in
        /// it by string key, and each view is built from it.
        /// </summary>
        private IDataDictionary _data;
        /// <summary>
        /// The measurement bar added to Controls in InitializeMBandAF and also assigned to the base
        /// MeasurementBar property.
        /// </summary>
        private CommonMeasBar m_measBar;
        /// <summary>
        /// Built in the constructor over the data dictionary, given twenty scale keys through
        /// AddToNormalizeCases, and then assigned to the base TerminationProvider.
        /// </summary>
        protected OnexEvdoTerminationProvider m_soAppsTerminationProvider;

        /// <summary>
        /// Layout selector. Its Value is cast to RLViewSelect everywhere it is read, and any change
        /// to it queues SwitchView through ViewSwitch_ValueChanged.
        /// </summary>
        private IEnumParameter m_ViewSwitch;
        /// <summary>
        /// Chooses the CombinedOn or CombinedOff variant of each layout except IQError. Any change
        /// to it queues SwitchView through Combined_ValueChanged.
        /// </summary>
        private IBooleanParameter m_Combined;

        /// <summary>
        /// Read only in PageAction_ValueChanged, where its Value is cast to PagingType.
        /// </summary>
        private IEnumParameter m_PageAction;

        /// <summary>
        /// Filled from the "Center Frequency" key in InitializeDataObjects.
        /// </summary>
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// Created in the constructor after the measurement bar and before the first SwitchView.
        /// Every new view is handed to it once, and the marker keys are forwarded to it.
        /// </summary>
        private RLMarkerHandler m_markerHandler;

        /// <summary>
        /// Y scale-per-division for the code domain power graphs. GetAmplitudeParameters uses
        /// suffix 1 for the CDP and metrics layout, 2 for CDP and CDE, 3 for Quad and 4 for channel
        /// bits. The Error entry serves the code domain error graph of the CDP and CDE layout.
        /// </summary>
        private IDoubleParameter m_yScaleDivCodeDomainPower1;
        private IDoubleParameter m_yScaleDivCodeDomainPower2;
        private IDoubleParameter m_yScaleDivCodeDomainPower3;
        private IDoubleParameter m_yScaleDivCodeDomainPower4;
        private IDoubleParameter m_yScaleDivCodeDomainError;

        /// <summary>
        /// Reference-value counterparts of the per-division fields above. They are paired with them
        /// one for one in GetAmplitudeParameters.
        /// </summary>
        private IDoubleParameter m_yScaleRefCodeDomainPower1;
        private IDoubleParameter m_yScaleRefCodeDomainPower2;
        private IDoubleParameter m_yScaleRefCodeDomainPower3;
        private IDoubleParameter m_yScaleRefCodeDomainPower4;
        private IDoubleParameter m_yScaleRefCodeDomainError;

        /// <summary>
        /// Symbol power scale settings. Set 1 is returned for the symbol power graph of the Quad
        /// layout and set 2 for that of the channel-bits layout. Unlike the code domain graphs,
        /// these also have reference-position and auto-scale parameters.
        /// </summary>
        private IDoubleParameter m_yScaleDivSymbolPower1;
        private IDoubleParameter m_yScaleDivSymbolPower2;
        private IDoubleParameter m_yScaleRefSymbolPower1;
        private IDoubleParameter m_yScaleRefSymbolPower2;
        private IEnumParameter m_yScaleRefPosSymbolPower1;
        private IEnumParameter m_yScaleRefPosSymbolPower2;
        private IBooleanParameter m_yScaleAutoSymbolPower1;
        private IBooleanParameter m_yScaleAutoSymbolPower2;

        /// <summary>
        /// Y scale settings for the magnitude error, phase error and EVM graphs of the IQ error
        /// layout. GetAmplitudeParameters returns all four kinds for each of these graphs.
        /// </summary>
        private IDoubleParameter m_yScaleDivMagError;
        private IDoubleParameter m_yScaleDivPhaseError;
        private IDoubleParameter m_yScaleDivSymbolEvm;
        private IDoubleParameter m_yScaleRefMagError;
        private IDoubleParameter m_yScaleRefPhaseError;
        private IDoubleParameter m_yScaleRefSymbolEvm;
        private IEnumParameter m_yScaleRefPosMagError;
        private IEnumParameter m_yScaleRefPosPhaseError;
        private IEnumParameter m_yScaleRefPosSymbolEvm;
        private IBooleanParameter m_yScaleAutoMagError;
        private IBooleanParameter m_yScaleAutoPhaseError;
        private IBooleanParameter m_yScaleAutoSymbolEvm;

        /// <summary>
        /// X-axis counterparts of the symbol power and IQ error scale settings.
        /// InitializeDataObjects fills them from the XScale-prefixed keys.
        /// </summary>
        private IDoubleParameter m_xScaleDivSymbolPower1;
        private IDoubleParameter m_xScaleDivSymbolPower2;
        private IDoubleParameter m_xScaleRefSymbolPower1;
        private IDoubleParameter m_xScaleRefSymbolPower2;
        private IEnumParameter m_xScaleRefPosSymbolPower1;
        private IEnumParameter m_xScaleRefPosSymbolPower2;
        private IBooleanParameter m_xScaleAutoSymbolPower1;
        private IBooleanParameter m_xScaleAutoSymbolPower2;

        private IDoubleParameter m_xScaleDivMagError;
        private IDoubleParameter m_xScaleDivPhaseError;
        private IDoubleParameter m_xScaleDivSymbolEvm;
        private IDoubleParameter m_xScaleRefMagError;
        private IDoubleParameter m_xScaleRefPhaseError;
        private IDoubleParameter m_xScaleRefSymbolEvm;
        private IEnumParameter m_xScaleRefPosMagError;
        private IEnumParameter m_xScaleRefPosPhaseError;
        private IEnumParameter m_xScaleRefPosSymbolEvm;
        private IBooleanParameter m_xScaleAutoMagError;
        private IBooleanParameter m_xScaleAutoPhaseError;
        private IBooleanParameter m_xScaleAutoSymbolEvm;

        /// <summary>
        /// One field per layout variant. Each stays null until SwitchView first selects that
        /// variant, is reused afterwards, and is disposed and set back to null by DisposeViews.
        /// </summary>
        private RLCdpAndMetricsViewCombinedOff m_RLCdpAndMetricsViewCombinedOff;
        private RLCdpAndMetricsViewCombinedOn m_RLCdpAndMetricsViewCombinedOn;
        private RLCdpAndCdeIQCombinedOff m_RLCdpAndCdeIQCombinedOff;
        private RLCdpAndCdeIQCombinedOn m_RLCdpAndCdeIQCombinedOn;
        private IqErrorView m_IqErrorView;
        private RLQuadViewIQCombineOn m_RLQuadViewIQCombineOn;
        private RLQuadViewIQCombineOff m_RLQuadViewIQCombineOff;
        private RLChanBitsCombinedOn m_RLChanBitsCombinedOn;
        private RLChanBitsCombinedOff m_RLChanBitsCombinedOff;

        /// <summary>
        /// Disposed in Dispose when it is non-null. It is not assigned anywhere else.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region properties
        /// <summary>
        /// Exposes the view fields. Each view getter returns null until SwitchView has created that
        /// variant, and again after disposal.
        /// </summary>
        public CdpRL1xEvdoMeasurement ParentMeas => m_ParentMeas;

        public RLCdpAndMetricsViewCombinedOff RLCdpAndMetricsViewCombinedOff => m_RLCdpAndMetricsViewCombinedOff;

        public RLCdpAndMetricsViewCombinedOn RLCdpAndMetricsViewCombinedOn => m_RLCdpAndMetricsViewCombinedOn;

        public RLCdpAndCdeIQCombinedOff RLCdpAndCdeIQCombinedOff => m_RLCdpAndCdeIQCombinedOff;

        public RLCdpAndCdeIQCombinedOn RLCdpAndCdeIQCombinedOn => m_RLCdpAndCdeIQCombinedOn;

        public RLQuadViewIQCombineOn RLQuadViewIQCombineOn => m_RLQuadViewIQCombineOn;

        public RLQuadViewIQCombineOff RLQuadViewIQCombineOff => m_RLQuadViewIQCombineOff;

        public RLChanBitsCombinedOn RLChanBitsCombinedOn => m_RLChanBitsCombinedOn;

        public RLChanBitsCombinedOff RLChanBitsCombinedOff => m_RLChanBitsCombinedOff;

        public IqErrorView IqErrorView => m_IqErrorView;
        #endregion


        /// <summary>
        /// Runs only InitializeComponent. It leaves the measurement, the data dictionary, every
        /// parameter field and the marker handler null.
        /// </summary>
        public CdpRL1xEvdoViewContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The working constructor. Its steps run in order: data and termination setup, component
        /// and parameter setup, measurement bar, default panel, marker handler, help setup, and
        /// finally the first SwitchView.
        /// </summary>
        public CdpRL1xEvdoViewContainer(Agilent.SA.Application.IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // A direct cast, so a measurement of any other type throws InvalidCastException here,
            // before anything else is set up.
            m_ParentMeas = (CdpRL1xEvdoMeasurement)theMeas;
            _data = m_ParentMeas.DataDictionary;
            // Called before InitializeDataObjects registers handlers through
            // EventConnectionManager. The comment in InitializeMBandAF states that this call is
            // what initializes that manager.
            UpdateAssociations();

            // The provider is built over the same data dictionary the parameters are read from.
            // The cases that follow are registered before it is assigned to TerminationProvider.
            m_soAppsTerminationProvider = new OnexEvdoTerminationProvider(_data);

            // Each key is a prefix plus a trace name, which is the same concatenation
            // InitializeDataObjects uses to fetch these parameters. Twenty keys are added in
            // total: five reference and five per-division keys for code domain, four Y and four X
            // symbol power keys, and two X chip power keys. The magnitude, phase and EVM error
            // keys are not registered.
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower3);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower4);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainError);

            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower3);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower4);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainError);

            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower2);

            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower2);

            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.ChipPower);
            m_soAppsTerminationProvider.AddToNormalizeCases(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.ChipPower);



            // Assigned only after all twenty cases have been added, so the base class receives a
            // provider that is fully populated.
            TerminationProvider = m_soAppsTerminationProvider;

            InitializeComponent();
            // Must run before SwitchView and before the marker handler exists, because SwitchView
            // reads m_ViewSwitch and m_Combined.
            InitializeDataObjects();
            // Builds the measurement bar and makes center frequency the active function. Per its
            // own comments, it depends on the event manager that UpdateAssociations sets up.
            InitializeMBandAF();
            CreateSoftPanels();

            // Must exist before SwitchView below, which calls InitializeGraph on the view it
            // creates.
            m_markerHandler = new RLMarkerHandler(_data, this, m_ParentMeas);

            SetupHelpContext();

            // Creates and activates the view that matches the current ViewSwitch and IQCombined
            // values, so the container shows a view as soon as it is built.
            SwitchView();

        }           
        /// <summary>
        /// When disposing is true, it releases the components, the marker handler, the two
        /// parameter subscriptions and every created view, then calls the base. When disposing is
        /// false, only the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
                if (m_markerHandler != null)
                {
                    // Set to null after disposal, so a second Dispose call skips it.
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }

                // Removes the handlers added in InitializeDataObjects, so later parameter changes
                // no longer queue SwitchView on a disposed container.
                EventConnectionManager.Remove(m_ViewSwitch);
                EventConnectionManager.Remove(m_Combined);
                DisposeViews();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Disposes every variant that was ever created, not just the active one, and sets each
        /// field to null. Variants never selected are still null and are skipped.
        /// </summary>
        private void DisposeViews()
        {
            if (m_RLCdpAndMetricsViewCombinedOff != null)
            {
                m_RLCdpAndMetricsViewCombinedOff.Dispose();
                m_RLCdpAndMetricsViewCombinedOff = null;
            }
            if (m_RLCdpAndMetricsViewCombinedOn != null)
            {
                m_RLCdpAndMetricsViewCombinedOn.Dispose();
                m_RLCdpAndMetricsViewCombinedOn = null;
            }
            if (m_RLCdpAndCdeIQCombinedOff != null)
            {
                m_RLCdpAndCdeIQCombinedOff.Dispose();
                m_RLCdpAndCdeIQCombinedOff = null;
            }
            if (m_RLCdpAndCdeIQCombinedOn != null)
            {
                m_RLCdpAndCdeIQCombinedOn.Dispose();
                m_RLCdpAndCdeIQCombinedOn = null;
            }
            if (m_IqErrorView != null)
            {
                m_IqErrorView.Dispose();
                m_IqErrorView = null;
            }
            if (m_RLQuadViewIQCombineOn != null)
            {
                m_RLQuadViewIQCombineOn.Dispose();
                m_RLQuadViewIQCombineOn = null;
            }
            if (m_RLQuadViewIQCombineOff != null)
            {
                m_RLQuadViewIQCombineOff.Dispose();
                m_RLQuadViewIQCombineOff = null;
            }
            if (m_RLChanBitsCombinedOn != null)
            {
                m_RLChanBitsCombinedOn.Dispose();
                m_RLChanBitsCombinedOn = null;
            }
            if (m_RLChanBitsCombinedOff != null)
            {
                m_RLChanBitsCombinedOff.Dispose();
                m_RLChanBitsCombinedOff = null;
            }
         }
        
        /// <summary>
        /// Sets only the control's Name. Both constructors call it.
        /// </summary>
        private void InitializeComponent()
        {
            Name = "QpskEvmViewContainer";
        }
        
        /// <summary>
        /// Looks up every parameter by key. Most keys are formed as a prefix from
        /// RLNameStringDisplay (for example YScaleRef) plus a trace name (for example
        /// SymbolPower1). At the end it subscribes to the view and combine switches.
        /// </summary>
        private void InitializeDataObjects()
        {
            // These three keys are literal strings rather than RLNameStringDisplay concatenations.
            m_ViewSwitch = _data.SafeGet<IEnumParameter>("ViewSwitch");
            m_Combined = _data.SafeGet<IBooleanParameter>("IQCombined");
            m_PageAction = _data.SafeGet<IEnumParameter>("PageAction");

            m_yScaleDivCodeDomainPower1 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower1);
            m_yScaleDivCodeDomainPower2 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower2);
            m_yScaleDivCodeDomainPower3 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower3);
            m_yScaleDivCodeDomainPower4 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower4);
            m_yScaleDivCodeDomainError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainError);

            m_yScaleRefCodeDomainPower1 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower1);
            m_yScaleRefCodeDomainPower2 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower2);
            m_yScaleRefCodeDomainPower3 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower3);
            m_yScaleRefCodeDomainPower4 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower4);
            m_yScaleRefCodeDomainError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainError);

            m_yScaleDivSymbolPower1 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower1);
            m_yScaleDivSymbolPower2 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower2);
            m_yScaleDivMagError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.MagErrorInSymbol);
            m_yScaleDivPhaseError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol);
            m_yScaleDivSymbolEvm = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.EvmInSymbol);

            m_yScaleRefSymbolPower1 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower1);
            m_yScaleRefSymbolPower2 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower2);
            m_yScaleRefMagError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.MagErrorInSymbol);
            m_yScaleRefPhaseError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.PhaseErrorInSymbol);
            m_yScaleRefSymbolEvm = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + RLNameStringDisplay.EvmInSymbol);

            m_yScaleRefPosSymbolPower1 = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.SymbolPower1);
            m_yScaleRefPosSymbolPower2 = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.SymbolPower2);
            m_yScaleRefPosMagError = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.MagErrorInSymbol);
            m_yScaleRefPosPhaseError = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol);
            m_yScaleRefPosSymbolEvm = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.YScaleRefPos + RLNameStringDisplay.EvmInSymbol);

            m_yScaleAutoSymbolPower1 = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower1);
            m_yScaleAutoSymbolPower2 = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower2);
            m_yScaleAutoMagError = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.MagErrorInSymbol);
            m_yScaleAutoPhaseError = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol);
            m_yScaleAutoSymbolEvm = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.EvmInSymbol);

            m_xScaleDivSymbolPower1 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower1);
            m_xScaleDivSymbolPower2 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower2);
            m_xScaleDivMagError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleDivPhaseError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleDivSymbolEvm = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.EvmInSymbol);

            m_xScaleRefSymbolPower1 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower1);
            m_xScaleRefSymbolPower2 = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.SymbolPower2);
            m_xScaleRefPosSymbolPower1 = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower1);
            m_xScaleRefPosSymbolPower2 = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.SymbolPower2);
            m_xScaleRefPosMagError = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleRefPosPhaseError = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleRefPosSymbolEvm = _data.SafeGet<IEnumParameter>(RLNameStringDisplay.XScaleRefPos + RLNameStringDisplay.EvmInSymbol);
            m_xScaleRefMagError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleRefPhaseError = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleRefSymbolEvm = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.XScaleRef + RLNameStringDisplay.EvmInSymbol);

            m_xScaleAutoSymbolPower1 = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower1);
            m_xScaleAutoSymbolPower2 = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.SymbolPower2);
            m_xScaleAutoMagError = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.MagErrorInSymbol);
            m_xScaleAutoPhaseError = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol);
            m_xScaleAutoSymbolEvm = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.EvmInSymbol);

            _data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_centerFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");


            // Subscribing here, after both fields are set, means each handler always finds its
            // parameter assigned. Dispose removes the same two subscriptions.
            EventConnectionManager.Add(m_ViewSwitch, ViewSwitch_ValueChanged);
            EventConnectionManager.Add(m_Combined, Combined_ValueChanged);        
        }

        /// <summary>
        /// Sets the frequency panel as the default. ProcessFrequencyKey opens it with the same
        /// arguments.
        /// </summary>
        private void CreateSoftPanels()
        {
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, true, false);
        }

        private void SetupHelpContext()
        {
            SetupHelpId();
        }

        private void SetupHelpId()
        {
        }

        #region ProcessKeys

        /// <summary>
        /// The four marker-related keys are passed straight to the marker handler, which is created
        /// in the constructor before any key can arrive.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            m_markerHandler.MarkerToHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMarkerFunctionKey()
        {
            m_markerHandler.MarkerFunctionHKeyPressed();
        }

        /// <summary>
        /// Opens the frequency panel with the same activation arguments as DefaultPanel.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, true, false));
        }

        /// <summary>
        /// Opens the measurement setup panel and passes it both the parent measurement and this
        /// container.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLMeasSetupPanelInfo), m_ParentMeas, this));     
        }

        /// <summary>
        /// Zooms the active window of the current variant. This method reads ViewSwitch from the
        /// dictionary again instead of using m_ViewSwitch, and picks the variant with IsCombined.
        /// It relies on SwitchView having already created that variant; an RLViewSelect value
        /// outside the five cases does nothing.
        /// </summary>
        protected override void ProcessZoomKey()
        {
            IEnumParameter viewSwitch = _data.SafeGet<IEnumParameter>("ViewSwitch");
            switch ((RLViewSelect) viewSwitch.Value)
            {
                case RLViewSelect.CdpAndMetricsView:
                    if (!IsCombined())
                    {
                       m_RLCdpAndMetricsViewCombinedOff.ZoomWindow();
                    }
                    else
                    {
                        m_RLCdpAndMetricsViewCombinedOn.ZoomWindow();
                    }
                    break;
                case RLViewSelect.CdpAndCdeIQView:
                    if (!IsCombined())
                    {
                        m_RLCdpAndCdeIQCombinedOff.ZoomWindow();
                    }
                    else
                    {
                        m_RLCdpAndCdeIQCombinedOn.ZoomWindow();
                    }
                    break;
                case RLViewSelect.IQError:
                    m_IqErrorView.ZoomWindow();

                    break;
                case RLViewSelect.Quad:
                    if (!IsCombined())
                    {
                        m_RLQuadViewIQCombineOff.ZoomWindow();
                    }
                    else
                    {
                        m_RLQuadViewIQCombineOn.ZoomWindow();
                    }
                    break;
                case RLViewSelect.ChanBits:
                    if (!IsCombined())
                    {
                        m_RLChanBitsCombinedOff.ZoomWindow();
                    }
                    else
                    {
                        m_RLChanBitsCombinedOn.ZoomWindow();
                    }
                    break;
            }

        }

        /// <summary>
        /// The base handling runs first, so CurrentWindow is read after the base call when the X/Y
        /// scale menus and the window panel are refreshed.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            ResetXYScaleMenu();

            // If the view setup panel is open, it is replaced by the blank panel and then opened
            // again. This way the second SetContext is a change from another panel rather than a
            // repeat of the current one.
            if (PanelBase.GetCurrentInformation() is ViewSetupPanelInfo)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupPanelInfo), this));
            }

            // When the open panel is one that SwapWindowSettingPanel can produce, it is re-chosen
            // for the new window. If the branch above has just run, the current panel is
            // ViewSetupPanelInfo, which is not in this list, so no swap follows it.
            if (PanelBase.GetCurrentInformation() is RLPowerAndMetricsPanelInfo
                || PanelBase.GetCurrentInformation() is RLDemodBitsPanelInfo
                || PanelBase.GetCurrentInformation() is ViewSetupBlankPanelInfo
                || PanelBase.GetCurrentInformation() is RLSymbolChipPower)
            {
                SwapWindowSettingPanel();
            }
         }

        /// <summary>
        /// The span key opens the X scale choice, which depends on the layout and the focused
        /// window.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            SetContextXScaling();
        }

        /// <summary>
        /// Passes this container to the amplitude panel, which gives the panel access to the public
        /// GetAmplitudeParameters and GetAmplitudeYScalePanelHelpID.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Cdp1xEvdoAmplitudeYScalePanelInfo), this));
        }

        /// <summary>
        /// The bandwidth, source and trace keys each open a BlankPanelInfo with a title and a
        /// number, not a working panel.
        /// </summary>
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),ResourceCatalog.SoftpanelResources.BandWidth, 28520));
        }

        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),"Source", 28521));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.TraceDetector, 28575));
        }

        protected override void ProcessViewDisplayKey()
        {
            // Passes this container to the view setup panel, the same way the amplitude and IO
            // keys do.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLViewSetupPanelInfo), this));
        }

        protected override void ProcessTriggerKey()
        {
            // Gives the trigger panel the data dictionary along with three true flags.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _data, true, true, true));
        }

        protected override void ProcessSweepKey()
        {
            // Uses the base-class _dataDictionary field, not _data, together with the
            // "m_isPausing" key and two numbers.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing", 28771, 28772));
        }

        protected override void ProcessInputOutputKey()
        {
            // Opens the IO panel in the Normal key state, with the later key state set to
            // DimmedGreyed.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Normal, null, KeyState.DimmedGreyed));
        }

        protected override void ProcessNumericKeys(Keys keyData)
        {
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
            {
                if (ActiveFunction.SelectedObject.Equals(_data[RLNameStringResults.IHexString]))
                {
                    // The panel is opened only when it is not already current, so the hex entry in
                    // progress keeps its panel across successive digits.
                    if (!(PanelBase.GetCurrentInformation() is HexInputPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), this, _data["ILongCodeMask"], _data[RLNameStringResults.IHexString]));
                    }
                    // The cast assumes SetContext makes the new panel current at once. If another
                    // panel were still current, this would throw InvalidCastException.
                    HexInputPanelInfo inputPanel = (HexInputPanelInfo)PanelBase.GetCurrentInformation();

                    inputPanel.NumericKeyHandling(keyData);
                    return;
                }

                if (ActiveFunction.SelectedObject.Equals(_data[RLNameStringResults.QHexString]))
                {
                    if (!(PanelBase.GetCurrentInformation() is HexInputPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), this, _data["QLongCodeMask"], _data[RLNameStringResults.QHexString]));
                    }
                    HexInputPanelInfo inputPanel = (HexInputPanelInfo)PanelBase.GetCurrentInformation();
                    inputPanel.NumericKeyHandling(keyData);
                    return;
                }

                base.ProcessNumericKeys(keyData);
            }
            else
            {
                base.ProcessNumericKeys(keyData);
            }
        }

        /// <summary>
        /// Mirrors ProcessNumericKeys, but finishes the hex entry with EnterKeyHandling. Enter on
        /// any other selection goes to the base, so it still terminates normal numeric entry.
        /// </summary>
        protected override void ProcessEnterKey()
        {
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
            {
                if (ActiveFunction.SelectedObject.Equals(_data[RLNameStringResults.IHexString]))
                {
                    if (!(PanelBase.GetCurrentInformation() is HexInputPanelInfo))
                    {
                        // The panel is opened with the same arguments ProcessNumericKeys uses, so
                        // Enter can complete an entry even when no digit was typed in this panel
                        // first.
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), this, _data["ILongCodeMask"], _data[RLNameStringResults.IHexString]));
                    }
                    HexInputPanelInfo inputPanel = (HexInputPanelInfo)PanelBase.GetCurrentInformation();
                    inputPanel.EnterKeyHandling();
                    return;
                }

                if (ActiveFunction.SelectedObject.Equals(_data[RLNameStringResults.QHexString]))
                {
                    if (!(PanelBase.GetCurrentInformation() is HexInputPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), this, _data["QLongCodeMask"], _data[RLNameStringResults.QHexString]));
                    }
                    HexInputPanelInfo inputPanel = (HexInputPanelInfo)PanelBase.GetCurrentInformation();
                    inputPanel.EnterKeyHandling();
                    return;
                }

                base.ProcessEnterKey();
            }
            else
            {
                base.ProcessEnterKey();
            }
        }

        /// <summary>
        /// Up and Down are ignored while either long code mask parameter is selected, so the arrow
        /// keys cannot step the masks. Every other key, and the arrows with any other selection,
        /// reach the base. This check uses the mask parameters, while the numeric and Enter
        /// handlers check the hex string parameters.
        /// </summary>
        public override void ProcessKeys(Keys e)
        {
            if ((e == Keys.Down || e == Keys.Up) && ActiveFunction != null && ActiveFunction.SelectedObject != null)
            {
                if (ActiveFunction.SelectedObject.Equals(_data["ILongCodeMask"]))
                {
                    return;
                }

                if (ActiveFunction.SelectedObject.Equals(_data["QLongCodeMask"]))
                {
                    return;
                }
            }

            base.ProcessKeys(e);
        }
        #endregion
        
        #region private methods
        /// <summary>
        /// Creates the measurement bar with cell A/B display turned off, attaches it as a child
        /// control and as the base MeasurementBar, and wires its value-changed events. It then
        /// makes center frequency the active function.
        /// </summary>
        private void InitializeMBandAF()
        {
                m_measBar = new Cdma1xEVDOMeasBar(m_ParentMeas, false, true, true);
                m_measBar.UseCellAB = false;
                Controls.Add(m_measBar);
                MeasurementBar = m_measBar;
                UpdateAssociations(); // We need to do this because the MeasBar.InitializeValueChanges MUST have the EventConnectionManager already Initialized
                m_measBar.InitializeValueChangedEvents(EventConnectionManager);   // do not change this order, need this after EventConnectionManager is Initialized and before ActiveFunctionSelectedObject gets intialized, we needed the src.directoy and src.portnm defined before setting activfunction.
  
                // Center frequency is the initial selection, so hex or long-code handling in the
                // key methods only applies once the user selects one of those parameters.
                ActiveFunction.SelectedObject = _data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// Rebuilds whichever scale menu is open after the focused window changes. An open X scale
        /// panel is re-chosen through SetContextXScaling. An open amplitude panel is re-bound to
        /// its current page and keeps the same active function.
        /// </summary>
        private void ResetXYScaleMenu()
        {
            // Two tests detect an open X scale menu: an XScalePanelInfo, or a CommonSoftPanel
            // titled XScale. That second case covers the BlankPanelInfo placeholders that
            // SetContextXScaling opens with the XScale title.
            if (PanelBase.CurrentContextInfo is XScalePanelInfo
                || (PanelBase.CurrentContext is CommonSoftPanel
                    && PanelBase.CurrentContext.Title == ResourceCatalog.SoftpanelResources.XScale))
                {
                    SetContextXScaling();
                }

            if (PanelBase.CurrentContext is CommonSoftPanel
                && PanelBase.CurrentContextInfo is Cdp1xEvdoAmplitudeYScalePanelInfo)
            {
                var commonSoftPanel = PanelBase.CurrentContext as CommonSoftPanel;
                var amplitudePanel = commonSoftPanel.CurrentSoftPanelInfo as Cdp1xEvdoAmplitudeYScalePanelInfo;

                // Re-binding on the current page lets the panel pick up the parameters
                // GetAmplitudeParameters returns for the newly focused window.
                amplitudePanel.BindPanel(commonSoftPanel, amplitudePanel.CurrentPage);
 
                // The match is by Name. If the user was editing the reference value before the
                // window changed and the re-bound RefValue has the same name, editing carries on
                // with the new RefValue. The same applies to ScalePerDiv below.
                if (amplitudePanel.RefValue.Name == commonSoftPanel.CurrentActiveFunction.Name)
                {
                    amplitudePanel.ActiveFunction = amplitudePanel.RefValue;
                }

                if (amplitudePanel.ScalePerDiv.Name == commonSoftPanel.CurrentActiveFunction.Name)
                {
                    amplitudePanel.ActiveFunction = amplitudePanel.ScalePerDiv;
                }
            }
        }

        /// <summary>
        /// Opens the X scale panel that fits the focused window. Only symbol power graphs in Quad
        /// and channel bits, and the three IQ error graphs, get a real panel. Every other window,
        /// including both CDP layouts, gets a blank panel titled XScale.
        /// </summary>
        private void SetContextXScaling()
        {
            switch ((RLViewSelect)m_ViewSwitch.Value)
            {
                case RLViewSelect.CdpAndMetricsView:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                        ResourceCatalog.SoftpanelResources.XScale, 28522));
                    break;
                case RLViewSelect.CdpAndCdeIQView:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                        ResourceCatalog.SoftpanelResources.XScale, 28522));
                    break;
                case RLViewSelect.Quad:
                    // Quad uses the type of CurrentView to decide which variant's CurrentWindow to
                    // check. The channel-bits case below does the same.
                    if (CurrentView is RLQuadViewIQCombineOff)
                    {
                        // Only the symbol power graph has an adjustable X axis here. For example,
                        // a code domain bar graph in the Quad layout falls through to the blank
                        // XScale panel.
                        if (m_RLQuadViewIQCombineOff.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleQuadViewPanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                ResourceCatalog.SoftpanelResources.XScale, 28522));
                        }
                    }
                    else
                    {
                        if (m_RLQuadViewIQCombineOn.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleQuadViewPanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                ResourceCatalog.SoftpanelResources.XScale, 28522));
                        }
                    }
                    break;
                case RLViewSelect.ChanBits:
                    if (CurrentView is RLChanBitsCombinedOff)
                    {
                        if (m_RLChanBitsCombinedOff.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleChanBitsPanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                ResourceCatalog.SoftpanelResources.XScale, 28522));
                        }
                    }
                    else
                    {
                        if (m_RLChanBitsCombinedOn.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleChanBitsPanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                ResourceCatalog.SoftpanelResources.XScale, 28522));
                        }
                    }
                    break;
                case RLViewSelect.IQError:
                    // Each IQ error graph type gets its own panel: magnitude, phase or EVM. Any
                    // other window in this view gets the blank XScale panel.
                    if (m_IqErrorView.CurrentWindow is MagErrorVsSymbolGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleMagErrorPanelInfo)));
                    }
                    else if (m_IqErrorView.CurrentWindow is PhaseErrorVsSymbolGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScalePhaseErrorPanelInfo)));
                    }
                    else if (m_IqErrorView.CurrentWindow is EvmVsSymbolGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleEvmPanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                            ResourceCatalog.SoftpanelResources.XScale, 28522));
                    }
                    break;
            }
        }

        /// <summary>
        /// Chooses the per-window settings panel for the focused window. Code domain bar graphs get
        /// RLPowerAndMetricsPanelInfo, symbol power graphs get RLSymbolChipPower, the channel data
        /// bits graph gets RLDemodBitsPanelInfo, and anything else gets the blank view-setup panel.
        /// The IQ error view changes nothing.
        /// </summary>
        private void SwapWindowSettingPanel()
        {
            switch ((RLViewSelect)m_ViewSwitch.Value)
            {
                case RLViewSelect.CdpAndMetricsView:
                    // This method uses IsCombined to pick the variant, while SetContextXScaling
                    // tests the type of CurrentView. Each variant is null-checked, so an uncreated
                    // variant leads to the blank panel.
                    if (!IsCombined())
                    {
                        if(m_RLCdpAndMetricsViewCombinedOff != null 
                            && m_RLCdpAndMetricsViewCombinedOff.CurrentWindow is RLCDPBarGraphIQPh)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                        }
                    }
                    else
                    {
                        if (m_RLCdpAndMetricsViewCombinedOn != null 
                            && m_RLCdpAndMetricsViewCombinedOn.CurrentWindow is RLCDPBarGraphIQCombined)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                        }
                    }
                    break;
                case RLViewSelect.CdpAndCdeIQView:
                        // In the CDP and CDE layout the power-and-metrics panel opens whichever
                        // window has focus.
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                    break;
                case RLViewSelect.Quad:
                    if (!IsCombined())
                    {
                        if (m_RLQuadViewIQCombineOff != null 
                            && m_RLQuadViewIQCombineOff.CurrentWindow is RLCDPBarGraphIQPh)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                        }
                        else if (m_RLQuadViewIQCombineOff != null 
                            && m_RLQuadViewIQCombineOff.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLSymbolChipPower)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                        }
                    }
                    else
                    {
                        if (m_RLQuadViewIQCombineOn != null 
                            && m_RLQuadViewIQCombineOn.CurrentWindow is RLCDPBarGraphIQCombined)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                        }
                        else if (m_RLQuadViewIQCombineOn != null 
                            && m_RLQuadViewIQCombineOn.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLSymbolChipPower)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                        }
                    }
                    break;
                case RLViewSelect.ChanBits:
                    if (!IsCombined())
                    {
                        // The channel-bits layout is the only one with three window-specific
                        // panels: bar graph, data bits and symbol power. The first matching type
                        // wins.
                        if (m_RLChanBitsCombinedOff != null 
                            && m_RLChanBitsCombinedOff.CurrentWindow is RLCDPBarGraphIQPh)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                        }
                        else  if (m_RLChanBitsCombinedOff != null 
                            && m_RLChanBitsCombinedOff.CurrentWindow is RLCdpChanDataBits)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLDemodBitsPanelInfo), this));
                        }
                        else if (m_RLChanBitsCombinedOff != null 
                            && m_RLChanBitsCombinedOff.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLSymbolChipPower)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                        }
                    }
                    else
                    {
                        if (m_RLChanBitsCombinedOn != null 
                            && m_RLChanBitsCombinedOn.CurrentWindow is RLCDPBarGraphIQCombined)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLPowerAndMetricsPanelInfo)));
                        }
                        else if (m_RLChanBitsCombinedOn != null 
                            && m_RLChanBitsCombinedOn.CurrentWindow is RLCdpChanDataBits)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLDemodBitsPanelInfo), this));
                        }
                        else if (m_RLChanBitsCombinedOn != null 
                            && m_RLChanBitsCombinedOn.CurrentWindow is RLSymbolPowerInChipGraph)
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLSymbolChipPower)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                        }
                    }
                    break;
                case RLViewSelect.IQError:
                    // The IQ error view leaves the current panel as it is.
                    break;
            }
        }
        
        /// <summary>
        /// Returns the Y scale parameters of the focused window. All four outputs start as null and
        /// are set only for a recognized window. Code domain graphs set only refVal and scaleDiv,
        /// so refPos and autoScale stay null for them. Callers must accept nulls, including all
        /// four for an unrecognized window.
        /// </summary>
        public void GetAmplitudeParameters(out IDoubleParameter refVal, out IDoubleParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;

            switch ((RLViewSelect)m_ViewSwitch.Value)
            {
                case RLViewSelect.CdpAndMetricsView:
                    // Windows are matched by reference to a named graph of the variant, after
                    // checking the type of CurrentView. For example, with the CombinedOn metrics
                    // view shown and its CdpGraph focused, the second branch returns the set-1
                    // code domain power reference and per-division values.
                    if (CurrentView is RLCdpAndMetricsViewCombinedOff
                        && m_RLCdpAndMetricsViewCombinedOff.CurrentWindow ==
                        (IResultControl)m_RLCdpAndMetricsViewCombinedOff.CdpGraphIqPhase)
                    {
                        refVal = m_yScaleRefCodeDomainPower1;
                        scaleDiv = m_yScaleDivCodeDomainPower1;
                    }
                    else if (CurrentView is RLCdpAndMetricsViewCombinedOn
                             && m_RLCdpAndMetricsViewCombinedOn.CurrentWindow ==
                             (IResultControl) m_RLCdpAndMetricsViewCombinedOn.CdpGraph)
                    {
                        refVal = m_yScaleRefCodeDomainPower1;
                        scaleDiv = m_yScaleDivCodeDomainPower1;
                    }
                    break;
                case RLViewSelect.CdpAndCdeIQView:
                    // A CDP and CDE view that is not CombinedOff is treated as CombinedOn. The
                    // power graph maps to set 2, and the error graph maps to the CodeDomainError
                    // parameters.
                    if (CurrentView is RLCdpAndCdeIQCombinedOff)
                    {
                        if (m_RLCdpAndCdeIQCombinedOff.CurrentWindow ==
                            (IResultControl) m_RLCdpAndCdeIQCombinedOff.CdpGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainPower2;
                            scaleDiv = m_yScaleDivCodeDomainPower2;
                        }
                        else if (m_RLCdpAndCdeIQCombinedOff.CurrentWindow ==
                            (IResultControl) m_RLCdpAndCdeIQCombinedOff.CdeGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainError;
                            scaleDiv = m_yScaleDivCodeDomainError;
                        }
                    }
                    else
                    {
                        if (m_RLCdpAndCdeIQCombinedOn.CurrentWindow ==
                            (IResultControl) m_RLCdpAndCdeIQCombinedOn.CdpGraph)
                         {
                            refVal = m_yScaleRefCodeDomainPower2;
                            scaleDiv = m_yScaleDivCodeDomainPower2;
                        }
                        else if (m_RLCdpAndCdeIQCombinedOn.CurrentWindow ==
                            (IResultControl) m_RLCdpAndCdeIQCombinedOn.CdeGraph)
                        {
                            refVal = m_yScaleRefCodeDomainError;
                            scaleDiv = m_yScaleDivCodeDomainError;
                        }
                    }
                    break;
                case RLViewSelect.Quad:
                    // Quad with CombinedOff and the symbol power graph focused returns all four
                    // SymbolPower1 parameters. Its code domain bar graph returns only the set-3
                    // reference and per-division values.
                    if (CurrentView is RLQuadViewIQCombineOff)
                    {
                        if (m_RLQuadViewIQCombineOff.CurrentWindow == (IResultControl)m_RLQuadViewIQCombineOff.CdpGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainPower3;
                            scaleDiv = m_yScaleDivCodeDomainPower3;
                        }
                        else if (m_RLQuadViewIQCombineOff.CurrentWindow == (IResultControl)m_RLQuadViewIQCombineOff.RLSymbolPowerInChipGraph)
                        {
                            refVal = m_yScaleRefSymbolPower1;
                            scaleDiv = m_yScaleDivSymbolPower1;
                            autoScale = m_yScaleAutoSymbolPower1;
                            refPos = m_yScaleRefPosSymbolPower1;
                        }
                    }
                    else
                    {
                        if (m_RLQuadViewIQCombineOn.CurrentWindow == (IResultControl) m_RLQuadViewIQCombineOn.RLCDPBarGraphIQCombined)
                        {
                            refVal = m_yScaleRefCodeDomainPower3;
                            scaleDiv = m_yScaleDivCodeDomainPower3;
                        }
                        else if (m_RLQuadViewIQCombineOn.CurrentWindow == (IResultControl) m_RLQuadViewIQCombineOn.RLSymbolPowerInChipGraph)
                        {
                            refVal = m_yScaleRefSymbolPower1;
                            scaleDiv = m_yScaleDivSymbolPower1;
                            autoScale = m_yScaleAutoSymbolPower1;
                            refPos = m_yScaleRefPosSymbolPower1;
                        }
                    }

                    break;
                case RLViewSelect.ChanBits:
                    // Channel bits uses set 4 for the code domain graph and SymbolPower2 for the
                    // symbol power graph. The data bits window matches neither branch, so all
                    // outputs stay null.
                    if (CurrentView is RLChanBitsCombinedOff)
                    {
                        if (m_RLChanBitsCombinedOff.CurrentWindow == (IResultControl)m_RLChanBitsCombinedOff.CdpGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainPower4;
                            scaleDiv = m_yScaleDivCodeDomainPower4;
                        }
                        else if (m_RLChanBitsCombinedOff.CurrentWindow == (IResultControl)m_RLChanBitsCombinedOff.RLSymbolPowerInChipGraph)
                        {
                            refVal = m_yScaleRefSymbolPower2;
                            scaleDiv = m_yScaleDivSymbolPower2;
                            autoScale = m_yScaleAutoSymbolPower2;
                            refPos = m_yScaleRefPosSymbolPower2;
                        }
                    }
                    else
                    {
                        if (m_RLChanBitsCombinedOn.CurrentWindow == (IResultControl)m_RLChanBitsCombinedOn.RLCDPBarGraphIQCombined)
                        {
                            refVal = m_yScaleRefCodeDomainPower4;
                            scaleDiv = m_yScaleDivCodeDomainPower4;
                        }
                        else if (m_RLChanBitsCombinedOn.CurrentWindow == (IResultControl) m_RLChanBitsCombinedOn.RLSymbolPowerInChipGraph)
                        {
                            refVal = m_yScaleRefSymbolPower2;
                            scaleDiv = m_yScaleDivSymbolPower2;
                            autoScale = m_yScaleAutoSymbolPower2;
                            refPos = m_yScaleRefPosSymbolPower2;
                        }
                    }
                    break;
                case RLViewSelect.IQError:

                    // The IQ error view is identified by the graph type rather than by reference.
                    // Each error graph returns its own full set of four parameters.
                    if (m_IqErrorView.CurrentWindow is MagErrorVsSymbolGraph)
                    {
                        refVal = m_yScaleRefMagError;
                        scaleDiv = m_yScaleDivMagError;
                        autoScale = m_yScaleAutoMagError;
                        refPos = m_yScaleRefPosMagError;
                    }
                    else if (m_IqErrorView.CurrentWindow is PhaseErrorVsSymbolGraph)
                    {
                        autoScale = m_yScaleAutoPhaseError;
                        refPos = m_yScaleRefPosPhaseError;
                        refVal = m_yScaleRefPhaseError;
                        scaleDiv = m_yScaleDivPhaseError;

                    }
                    else if (m_IqErrorView.CurrentWindow is EvmVsSymbolGraph)
                    {
                        autoScale = m_yScaleAutoSymbolEvm;
                        refPos = m_yScaleRefPosSymbolEvm;
                        refVal = m_yScaleRefSymbolEvm;
                        scaleDiv = m_yScaleDivSymbolEvm;
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills four integers for the amplitude panel according to the layout and the focused
        /// window. Any output that does not apply stays 0. For example, Quad with a symbol power
        /// graph focused gives autoScaling 28517, refPos 28511, refValue 28491 and scalePerDiv
        /// 28503.
        /// </summary>
        public void GetAmplitudeYScalePanelHelpID(out int refValue, out int autoScaling,
            out int refPos, out int scalePerDiv)
        {
            refValue = 0;
            refPos = 0;
            autoScaling = 0;
            scalePerDiv = 0;
            // The focused window is read from CurrentView before the switch, so every case below
            // compares against the same window.
            IResultControl currentWindow = CurrentView.CurrentWindow;
            switch ((RLViewSelect)m_ViewSwitch.Value)
            {
                // The CDP and metrics layout sets the same two numbers whichever window has focus.
                case RLViewSelect.CdpAndMetricsView: 
                    refValue = 28484;
                    scalePerDiv = 28496;
                    break;
                case RLViewSelect.CdpAndCdeIQView:
                    // Each variant is null-checked before its graph is compared, because only the
                    // variants that have been selected exist. A match in either variant gives the
                    // same numbers.
                    if ((m_RLCdpAndCdeIQCombinedOff != null && currentWindow == (IResultControl)m_RLCdpAndCdeIQCombinedOff.CdpGraphIqPhase)
                        || (m_RLCdpAndCdeIQCombinedOn != null && currentWindow == (IResultControl)m_RLCdpAndCdeIQCombinedOn.CdpGraph))
                    {
                        autoScaling = 28485;
                        refValue = 28497;
                    }
                    else if ((m_RLCdpAndCdeIQCombinedOff != null && currentWindow == (IResultControl)m_RLCdpAndCdeIQCombinedOff.CdeGraphIqPhase)
                        || (m_RLCdpAndCdeIQCombinedOn != null && currentWindow == (IResultControl)m_RLCdpAndCdeIQCombinedOn.CdeGraph))
                    {
                        autoScaling = 28486;
                        refValue = 28498;
                    }
                    break;
                case RLViewSelect.Quad:
                    if (currentWindow is RLSymbolPowerInChipGraph)
                    {
                        autoScaling = 28517;
                        refPos = 28511;
                        refValue = 28491;
                        scalePerDiv = 28503;
                    }
                    else if (currentWindow is RLCDPBarGraphIQPh
                        || currentWindow is RLCDPBarGraphIQCombined)
                    {
                        refValue = 28490;
                        scalePerDiv = 28502;
                    }
                    break;
                // Any window that is not a bar graph, including the data bits window, takes the
                // symbol power numbers.
                case RLViewSelect.ChanBits:
                    if (currentWindow is RLCDPBarGraphIQPh
                        || currentWindow is RLCDPBarGraphIQCombined)
                    {
                        refValue = 28492;
                        scalePerDiv = 28504;
                    }
                    else
                    {
                        autoScaling = 28518;
                        refPos = 28512;
                        refValue = 28493;
                        scalePerDiv = 28505;
                    }
                    break;
                case RLViewSelect.IQError:
                    if (currentWindow is MagErrorVsSymbolGraph)
                    {
                        autoScaling = 28514;
                        refPos = 28508;
                        refValue = 28487;
                        scalePerDiv = 28499;
                    }
                    else if (currentWindow is PhaseErrorVsSymbolGraph)
                    {
                        autoScaling = 28515;
                        refPos = 28509;
                        refValue = 28488;
                        scalePerDiv = 28500;
                    }
                    else if (currentWindow is EvmVsSymbolGraph)
                    {
                        autoScaling = 28516;
                        refPos = 28510;
                        refValue = 28489;
                        scalePerDiv = 28501;
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs SwitchView through SafeBeginInvoke with a MethodInvoker instead of calling it
        /// inside the parameter event. Combined_ValueChanged does the same.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() => SwitchView()));
        }

        /// <summary>
        /// Shows the variant that matches ViewSwitch and IQCombined. A missing variant is created
        /// with the data dictionary, docked to fill, and handed to the marker handler once.
        /// ActiveView then runs on every call. Variants that are switched away from stay alive, so
        /// returning to one reuses the same instance.
        /// </summary>
        private void SwitchView()
        {
            switch ((RLViewSelect)m_ViewSwitch.Value)
            {
                case RLViewSelect.CdpAndMetricsView:
                    if (!m_Combined.Value)
                    {
                        if (m_RLCdpAndMetricsViewCombinedOff == null)
                        {
                            m_RLCdpAndMetricsViewCombinedOff = new RLCdpAndMetricsViewCombinedOff(_data)
                            {
                                ViewName = @"Cdp Metric View Combined Off",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            // InitializeGraph runs only when a view is created. Later activations
                            // of the same instance skip it, so each view is registered with the
                            // marker handler once.
                            m_markerHandler.InitializeGraph(m_RLCdpAndMetricsViewCombinedOff);
                        }

                        ActiveView(m_RLCdpAndMetricsViewCombinedOff);
                    }
                    else
                    {
                        if (m_RLCdpAndMetricsViewCombinedOn == null)
                        {
                            m_RLCdpAndMetricsViewCombinedOn = new RLCdpAndMetricsViewCombinedOn(_data)
                            {
                                ViewName = @"Cdp Metric View Combined On",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLCdpAndMetricsViewCombinedOn);
                        }

                        ActiveView(m_RLCdpAndMetricsViewCombinedOn);
                    }
                    break;
                case RLViewSelect.CdpAndCdeIQView:
                    if (!m_Combined.Value)
                    {
                        if (m_RLCdpAndCdeIQCombinedOff == null)
                        {
                            m_RLCdpAndCdeIQCombinedOff = new RLCdpAndCdeIQCombinedOff(_data)
                            {
                                ViewName = @"Cdp cde View Combined Off",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLCdpAndCdeIQCombinedOff);
                        }

                        ActiveView(m_RLCdpAndCdeIQCombinedOff);
                    }
                    else
                    {
                        if (m_RLCdpAndCdeIQCombinedOn == null)
                        {        
                            m_RLCdpAndCdeIQCombinedOn = new RLCdpAndCdeIQCombinedOn(_data)
                            {
                                ViewName = @"Cdp cde View Combined On",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLCdpAndCdeIQCombinedOn);
                        }

                        ActiveView(m_RLCdpAndCdeIQCombinedOn);
                    }
                    break;
                // The IQ error layout ignores the IQCombined value and always uses its single
                // view.
                case RLViewSelect.IQError:
                    if (m_IqErrorView == null)
                    {
                        m_IqErrorView = new IqErrorView(_data)
                        {
                            ViewName =  "IQ Error",
                            Dock = System.Windows.Forms.DockStyle.Fill
                        };
                        m_markerHandler.InitializeGraph(m_IqErrorView);
                    }

                    ActiveView(m_IqErrorView);
                    break;
                case RLViewSelect.Quad:
                    if (!m_Combined.Value)
                    {
                        if (m_RLQuadViewIQCombineOff == null)
                        {
                            m_RLQuadViewIQCombineOff = new RLQuadViewIQCombineOff(_data)
                            {
                                ViewName =  "Cdp Quad View Combined On",

                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLQuadViewIQCombineOff);
                        }

                        ActiveView(m_RLQuadViewIQCombineOff);
                    }
                    else
                    {
                        if (m_RLQuadViewIQCombineOn == null)
                        {
                            m_RLQuadViewIQCombineOn = new RLQuadViewIQCombineOn(_data)
                            {
                                ViewName =  "Cdp Quad View Combined Off",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLQuadViewIQCombineOn);
                        }

                        ActiveView(m_RLQuadViewIQCombineOn);
                    }
                    break;
                case RLViewSelect.ChanBits:
                    if (!m_Combined.Value)
                    {
                        if (m_RLChanBitsCombinedOff == null)
                        {
                            m_RLChanBitsCombinedOff = new RLChanBitsCombinedOff(_data)                            
                            {
                                ViewName =  "Cdp Quad View Combined On",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLChanBitsCombinedOff);
                        }

                        ActiveView(m_RLChanBitsCombinedOff);
                    }
                    else
                    {
                        if (m_RLChanBitsCombinedOn == null)
                        {
                            m_RLChanBitsCombinedOn = new RLChanBitsCombinedOn(_data)
                            {
                                ViewName = @"Cdp Quad View Combined On",
                                Dock = System.Windows.Forms.DockStyle.Fill
                            };
                            m_markerHandler.InitializeGraph(m_RLChanBitsCombinedOn);
                        }

                        ActiveView(m_RLChanBitsCombinedOn);
                    }
                    break;
            }
        }

        /// <summary>
        /// A change to IQCombined re-runs the same selection, swapping the current layout between
        /// its CombinedOn and CombinedOff variants.
        /// </summary>
        private void Combined_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() => SwitchView()));
        }

        /// <summary>
        /// Sends the current paging type to the data bits graph of the channel-bits variant chosen
        /// by IsCombined. It does not check ViewSwitch, so it relies on that variant having been
        /// created.
        /// </summary>
        public void PageAction_ValueChanged()
        {
           PagingType pageType = (PagingType)m_PageAction.Value;
           var args = new PagingEventArgs(pageType);
                   

           if (!IsCombined())
           {
               m_RLChanBitsCombinedOff.RLCdpChanDataBits.OnPagingUpdate(this, args);
           }
           else
           {
               // The CombinedOn variant takes the event through its CdpMultiDataBits graph, while
               // the CombinedOff variant uses RLCdpChanDataBits.
               m_RLChanBitsCombinedOn.CdpMultiDataBits.OnPagingUpdate(this, args);
           }
        }
        
        /// <summary>
        /// Refreshes only the variant that matches the current parameters. It holds the
        /// measurement's SyncRoot throughout, so it is serialized with any other code that locks
        /// the same object. Both CDP layouts are refreshed through UpdateResults; the other layouts
        /// use their DrawResults.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_ParentMeas.SyncRoot)
            {
                switch ((RLViewSelect) m_ViewSwitch.Value)
                {
                    case RLViewSelect.CdpAndMetricsView:

                        if (!m_Combined.Value)
                        {
                            m_RLCdpAndMetricsViewCombinedOff.UpdateResults();
                        }
                        else
                        {
                            m_RLCdpAndMetricsViewCombinedOn.UpdateResults();
                        }

                        break;
                    case RLViewSelect.CdpAndCdeIQView:
                        if (!m_Combined.Value)
                        {
                            m_RLCdpAndCdeIQCombinedOff.UpdateResults();
                        }
                        else
                        {
                            m_RLCdpAndCdeIQCombinedOn.UpdateResults();
                        }
           
                        break;
                    case RLViewSelect.IQError:
                          m_IqErrorView.DrawResults();
                         break;
                    case RLViewSelect.Quad:
                        if (!m_Combined.Value)
                        {
                            m_RLQuadViewIQCombineOff.DrawResults();
                        }
                        else
                        {
                            m_RLQuadViewIQCombineOn.DrawResults();
                        }

                        break;
                    case RLViewSelect.ChanBits:
                        if (!m_Combined.Value)
                        {
                            m_RLChanBitsCombinedOff.DrawResults();
                        }
                        else
                        {
                            m_RLChanBitsCombinedOn.DrawResults();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// When the container becomes visible, resources are prepared; when it is hidden, they are
        /// released. This happens before the base handler runs.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                PrepareResources();
            }
            else
            {
                ReleaseResources();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Releases resources on every variant created so far, not only the active one. Variants
        /// that do not exist yet are skipped.
        /// </summary>
        private void ReleaseResources()
        {
            if(m_RLCdpAndMetricsViewCombinedOff != null)
                m_RLCdpAndMetricsViewCombinedOff.ReleaseResources();
            if (m_RLCdpAndMetricsViewCombinedOn != null)
                m_RLCdpAndMetricsViewCombinedOn.ReleaseResources();
            if (m_RLCdpAndCdeIQCombinedOff != null)
                m_RLCdpAndCdeIQCombinedOff.ReleaseResources();
            if (m_RLCdpAndCdeIQCombinedOn != null)
                m_RLCdpAndCdeIQCombinedOn.ReleaseResources();
            if (m_IqErrorView != null)
                m_IqErrorView.ReleaseResources();
            if (m_RLQuadViewIQCombineOn != null)
                m_RLQuadViewIQCombineOn.ReleaseResources();
            if (m_RLQuadViewIQCombineOff != null)
                m_RLQuadViewIQCombineOff.ReleaseResources();
            if (m_RLChanBitsCombinedOn != null)
                m_RLChanBitsCombinedOn.ReleaseResources();
            if (m_RLChanBitsCombinedOff != null)
                m_RLChanBitsCombinedOff.ReleaseResources();
        }

        /// <summary>
        /// Mirrors ReleaseResources over the same nine fields, in the same order.
        /// </summary>
        private void PrepareResources()
        {
            if(m_RLCdpAndMetricsViewCombinedOff != null)
                m_RLCdpAndMetricsViewCombinedOff.PrepareResources();
            if (m_RLCdpAndMetricsViewCombinedOn != null)
                m_RLCdpAndMetricsViewCombinedOn.PrepareResources();
            if (m_RLCdpAndCdeIQCombinedOff != null)
                m_RLCdpAndCdeIQCombinedOff.PrepareResources();
            if (m_RLCdpAndCdeIQCombinedOn != null)
                m_RLCdpAndCdeIQCombinedOn.PrepareResources();
            if (m_IqErrorView != null)
                m_IqErrorView.PrepareResources();
            if (m_RLQuadViewIQCombineOn != null)
                m_RLQuadViewIQCombineOn.PrepareResources();
            if (m_RLQuadViewIQCombineOff != null)
                m_RLQuadViewIQCombineOff.PrepareResources();
            if (m_RLChanBitsCombinedOn != null)
                m_RLChanBitsCombinedOn.PrepareResources();
            if (m_RLChanBitsCombinedOff != null)
                m_RLChanBitsCombinedOff.PrepareResources();
        }

        /// <summary>
        /// Returns the current Value of the IQCombined parameter.
        /// </summary>
        private bool IsCombined()
        {
            bool combined;
            if (!m_Combined.Value)
            {
                combined = false;
            }
            else
            {
                combined = true;
            }
            return combined;
        }

        delegate void VoidArgMethodDel();  
   
        #endregion
    }
}
