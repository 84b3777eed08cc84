/*
 * Hosts the result display for a code domain measurement. The ViewSwitch enum and the IQCombined
 * boolean, both read from the measurement's data dictionary, select one of nine layouts.
 * SwitchView builds each layout the first time it is needed, hands its graphs to a MarkerHandler
 * and makes it the active view. Later changes to those parameters queue SwitchView again. Front
 * panel key overrides open soft panels or forward to the marker handler. The X-scale panel, the
 * window setting panel and the Y-scale parameters and help ids are picked from the active layout's
 * current window. The constructor has a fixed order: termination provider, parameter lookups,
 * measurement bar, default panel, marker handler, and SwitchView last.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Database;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Controls;
using Agilent.SA.Measurements.Gpsa;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [DesignerCategory("")]
    public class Cdp1xEvdoViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Set by casting the IMeasurement given to the full constructor, so passing any other
        /// measurement type throws InvalidCastException there. Its DataDictionary supplies every
        /// parameter below, and DrawResults locks its SyncRoot.
        /// </summary>
        private Cdp1xEvdoMeasurement m_ParentMeas;
        /// <summary>
        /// Shared with the termination provider, the marker handler and every layout this container
        /// constructs, so all of them read and write the same parameter objects.
        /// </summary>
        private IDataDictionary _data;

        /// <summary>
        /// Built in InitializeMBandAf and added to Controls. UpdateChannelTypeMeasBar rewrites its
        /// CellF1 text when the channel type changes.
        /// </summary>
        private CommonMeasBar m_measBar;
        /// <summary>
        /// Created in the constructor before any view exists, filled with normalize cases, then
        /// handed to the base class as its TerminationProvider.
        /// </summary>
        protected OnexEvdoTerminationProvider m_soAppsTerminationProvider = null;

        /// <summary>
        /// Looked up under the literal key "m_isPausing" and used here only in Dispose. The sweep
        /// panel is given the same key string, not this object.
        /// </summary>
        private IBooleanParameter m_isPausing = null;

        /// <summary>
        /// Read in every dispatch method and cast to ViewSelect. No null check follows the lookup,
        /// so a missing or differently typed "ViewSwitch" entry surfaces as a
        /// NullReferenceException on first use in SwitchView.
        /// </summary>
        private IEnumParameter m_ViewSwitch = null;
        /// <summary>
        /// Chooses between the Off and On variant of each layout, except DemodMUX, which has one
        /// layout. IsCombined and several methods unbox its Value directly as bool.
        /// </summary>
        private IBooleanParameter m_Combined = null;
        /// <summary>
        /// Only read in PageActionValueChanged, where its Value is cast to PagingType.
        /// </summary>
        private IEnumParameter m_PageAction = null;
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// A change to this parameter leads to UpdateChannelTypeMeasBar through UpdateChannelType.
        /// </summary>
        private IEnumParameter m_ChanType;
        /// <summary>
        /// Created in the constructor after the measurement bar and before the first SwitchView.
        /// SwitchView calls InitializeGraph on it for every newly built layout except the
        /// demodulated bits view. Marker front panel keys are forwarded to it.
        /// </summary>
        private MarkerHandler m_markerHandler;

        /// <summary>
        /// The numeric suffixes map to layouts, as GetAmplitudeParameters shows: CodeDomainPower1
        /// serves the CdpAndMetric layouts, 2 the CdpAndCde layouts, 3 the CodeDomain quad layouts
        /// and 4 the ChanBits layouts. CodeDomainError serves the error graph of the CdpAndCde
        /// layouts.
        /// </summary>
        private IDoubleParameter m_yScaleDivCodeDomainPower1 = null;
        private IDoubleParameter m_yScaleDivCodeDomainPower2 = null;
        private IDoubleParameter m_yScaleDivCodeDomainPower3 = null;
        private IDoubleParameter m_yScaleDivCodeDomainPower4 = null;
        private IDoubleParameter m_yScaleDivCodeDomainError = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower1 = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower2 = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower3 = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower4 = null;
        private IDoubleParameter m_yScaleRefCodeDomainError = null;
        private IBooleanParameter m_yScaleAutoCodeDomainPower1 = null;
        private IBooleanParameter m_yScaleAutoCodeDomainPower2 = null;
        private IBooleanParameter m_yScaleAutoCodeDomainPower3 = null;
        private IBooleanParameter m_yScaleAutoCodeDomainPower4 = null;
        private IBooleanParameter m_yScaleAutoCodeDomainError = null;
        /// <summary>
        /// SlotPower1 belongs to the slot power graph of the CodeDomain quad layouts, and
        /// SlotPower2 to the one in the ChanBits layouts. ChipPower belongs to the chip power graph
        /// of the quad layouts.
        /// </summary>
        private IDoubleParameter m_yScaleDivChipPower = null;
        private IDoubleParameter m_yScaleDivSlotPower1 = null;
        private IDoubleParameter m_yScaleDivSlotPower2 = null;
        private IDoubleParameter m_yScaleRefChipPower = null;
        private IDoubleParameter m_yScaleRefSlotPower1 = null;
        private IDoubleParameter m_yScaleRefSlotPower2 = null;
        /// <summary>
        /// Only the chip and slot power graphs have a reference position. For code domain graphs,
        /// GetAmplitudeParameters leaves refPos null.
        /// </summary>
        private IEnumParameter m_yScaleRefPosChipPower = null;
        private IEnumParameter m_yScaleRefPosSlotPower1 = null;
        private IEnumParameter m_yScaleRefPosSlotPower2 = null;
        private IBooleanParameter m_yScaleAutoChipPower = null;
        private IBooleanParameter m_yScaleAutoSlotPower1 = null;
        private IBooleanParameter m_yScaleAutoSlotPower2 = null;
        /// <summary>
        /// X-axis scale parameters for the chip and slot power graphs. Their Div and Ref names are
        /// among the names registered with the termination provider in the constructor.
        /// </summary>
        private IDoubleParameter m_xScaleDivChipPower = null;
        private IDoubleParameter m_xScaleDivSlotPower1 = null;
        private IDoubleParameter m_xScaleDivSlotPower2 = null;
        private IDoubleParameter m_xScaleRefChipPower = null;
        private IDoubleParameter m_xScaleRefSlotPower1 = null;
        private IDoubleParameter m_xScaleRefSlotPower2 = null;
        private IEnumParameter m_xScaleRefPosChipPower = null;
        private IEnumParameter m_xScaleRefPosSlotPower1 = null;
        private IEnumParameter m_xScaleRefPosSlotPower2 = null;
        private IBooleanParameter m_xScaleAutoChipPower = null;
        private IBooleanParameter m_xScaleAutoSlotPower1 = null;
        private IBooleanParameter m_xScaleAutoSlotPower2 = null;

        private IContainer components;

        /// <summary>
        /// Same object as the constructor's measurement argument, already cast. Null when the
        /// parameterless constructor was used.
        /// </summary>
        public Cdp1xEvdoMeasurement ParentMeas
        {
            get
            {
                return m_ParentMeas;
            }
        }
        #region View
        /// <summary>
        /// Each layout property below returns its backing field as is: null before SwitchView first
        /// picks that variant and null again after DisposeViews.
        /// </summary>
        private CdpAndMetricsViewCombinedOff m_CdpAndMetricsViewCombinedOff;
        public CdpAndMetricsViewCombinedOff CdpAndMetricsViewCombinedOff
        {
            get
            {
                return m_CdpAndMetricsViewCombinedOff;
            }
        }

        private CdpAndMetricsViewCombinedOn m_CdpAndMetricsViewCombinedOn;
        public CdpAndMetricsViewCombinedOn CdpAndMetricsViewCombinedOn
        {
            get
            {
                return m_CdpAndMetricsViewCombinedOn;
            }
        }

        private DemodBitsView m_DemodBitsView;
        public DemodBitsView DemodBitsView
        {
            get
            {
                return m_DemodBitsView;
            }
        }

        private CdpAndCdeIQCombinedOff m_CdpAndCdeIQCombinedOff;
        public CdpAndCdeIQCombinedOff CdpAndCdeIQCombinedOff
        {
            get
            {
                return m_CdpAndCdeIQCombinedOff;
            }
        }

        private CdpAndCdeIQCombinedOn m_CdpAndCdeIQCombinedOn;
        public CdpAndCdeIQCombinedOn CdpAndCdeIQCombinedOn
        {
            get
            {
                return m_CdpAndCdeIQCombinedOn;
            }
        }

        private QuadViewIQCombineOn m_QuadViewIQCombineOn;
        public QuadViewIQCombineOn QuadViewIQCombineOn
        {
            get
            {
                return m_QuadViewIQCombineOn;
            }
        }

        private QuadViewIQCombineOff m_QuadViewIQCombineOff;
        public QuadViewIQCombineOff QuadViewIQCombineOff
        {
            get
            {
                return m_QuadViewIQCombineOff;
            }
        }

        private ChanBitsCombinedOn m_ChanBitsCombinedOn;
        public ChanBitsCombinedOn ChanBitsCombinedOn
        {
            get
            {
                return m_ChanBitsCombinedOn;
            }
        }

        private ChanBitsCombinedOff m_ChanBitsCombinedOff;
        public ChanBitsCombinedOff ChanBitsCombinedOff
        {
            get
            {
                return m_ChanBitsCombinedOff;
            }
        }
        #endregion


        /// <summary>
        /// Sets only the control name. No data dictionary, parameters, measurement bar or layouts
        /// exist on this path, so the dispatch methods cannot run on an instance built this way.
        /// </summary>
        public Cdp1xEvdoViewContainer() : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }


        /// <summary>
        /// Order matters here. InitializeDataObjects must fetch ViewSwitch and IQCombined before
        /// SwitchView reads them. The marker handler must exist before SwitchView, because
        /// SwitchView calls InitializeGraph on it for each new layout.
        /// </summary>
        public Cdp1xEvdoViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_ParentMeas = (Cdp1xEvdoMeasurement)theMeas;
            _data = m_ParentMeas.DataDictionary;

            // Built over the same dictionary the views use. The names added next are strings
            // formed by joining a scale prefix and a graph suffix, the same way
            // InitializeDataObjects forms its lookup keys.
            m_soAppsTerminationProvider = new OnexEvdoTerminationProvider(_data);

            // Seventeen names are registered: Y Ref and Div for the four code domain power graphs
            // and the error graph (ten), X Div and Ref for both slot power graphs and the chip
            // power graph (six), and ActiveSetThreshold. The Y-scale names of the chip and slot
            // power graphs are not among them.
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower3);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower4);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainError);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower3);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower4);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainError);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower1);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower2);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.XScaleDiv + NameStringDisplay.ChipPower);
            m_soAppsTerminationProvider.AddToNormalizeCases(NameStringDisplay.XScaleRef + NameStringDisplay.ChipPower);
            // Unlike the others, this name is a plain literal and is not built from
            // NameStringDisplay parts.
            m_soAppsTerminationProvider.AddToNormalizeCases("ActiveSetThreshold");
            // Assigned only after every case is added, so the base class receives the provider
            // with its list complete.
            base.TerminationProvider = m_soAppsTerminationProvider;

            InitializeComponent();
            // Fetches the parameters and attaches change handlers. This must precede
            // InitializeMBandAf and SwitchView, which both read fields set here.
            InitializeDataObjects();
            // Creates the measurement bar and makes Center Frequency the active function.
            InitializeMBandAf();
            // Registers the frequency panel as the default soft panel.
            CreateSoftPanels();

            m_markerHandler = new MarkerHandler(_data, this, m_ParentMeas);

            SetupHelpContext();
            // Builds and activates the layout matching the current ViewSwitch and IQCombined
            // values. After this, only the parameter change events call it again.
            SwitchView();
        }

        /// <summary>
        /// Releases resources in a set order: designer components, the marker handler, the
        /// parameter event connections, and then every layout that was built. The base class is
        /// disposed last, whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The field is set to null after Dispose, so a second call of this method skips
                // the marker handler.
                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }
                // Detaches the handlers added at the end of InitializeDataObjects, so a later
                // ViewSwitch, IQCombined or ChannelType change no longer queues work on this
                // container.
                EventConnectionManager.Remove(m_ViewSwitch);
                EventConnectionManager.Remove(m_Combined);
                EventConnectionManager.Remove(m_ChanType);
                if (m_isPausing != null)
                    EventConnectionManager.Remove(m_isPausing);

                // Layouts are disposed after the marker handler and the event connections have
                // been released.
                DisposeViews();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Disposes each layout that exists and sets its field to null. Layouts are built lazily,
        /// so only the variants that were ever shown are non-null here, and a repeated call finds
        /// nothing left to dispose.
        /// </summary>
        private void DisposeViews()
        {
          // Dispose all my views
          if (m_DemodBitsView != null)
          {
            m_DemodBitsView.Dispose();
            m_DemodBitsView = null;
          }

          if (m_ChanBitsCombinedOn != null)
          {
            m_ChanBitsCombinedOn.Dispose();
            m_ChanBitsCombinedOn = null;
          }
          if (m_ChanBitsCombinedOff != null)
          {
            m_ChanBitsCombinedOff.Dispose();
            m_ChanBitsCombinedOff = null;
          }

          if (m_CdpAndMetricsViewCombinedOff != null)
          {
            m_CdpAndMetricsViewCombinedOff.Dispose();
            m_CdpAndMetricsViewCombinedOff = null;
          }
          if (m_CdpAndMetricsViewCombinedOn != null)
          {
            m_CdpAndMetricsViewCombinedOn.Dispose();
            m_CdpAndMetricsViewCombinedOn = null;
          }

          if (m_CdpAndCdeIQCombinedOff != null)
          {
            m_CdpAndCdeIQCombinedOff.Dispose();
            m_CdpAndCdeIQCombinedOff = null;
          }
          if (m_CdpAndCdeIQCombinedOn != null)
          {
            m_CdpAndCdeIQCombinedOn.Dispose();
            m_CdpAndCdeIQCombinedOn = null;
          }

          if (m_QuadViewIQCombineOn != null)
          {
            m_QuadViewIQCombineOn.Dispose();
            m_QuadViewIQCombineOn = null;
          }
          if (m_QuadViewIQCombineOff != null)
          {
            m_QuadViewIQCombineOff.Dispose();
            m_QuadViewIQCombineOff = null;
          }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "Cdp1xEvdoViewContainer";
        }
        #endregion

        /// <summary>
        /// Each lookup uses "as", so an entry of a different type leaves the field null rather than
        /// throwing. Scale keys are the prefix joined with the graph suffix, matching the strings
        /// registered with the termination provider.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Selects the layout family. Its change event is connected at the end of this method.
            this.m_ViewSwitch = _data.SafeGet("ViewSwitch") as IEnumParameter;
            //Now checking for combined
            this.m_Combined = _data.SafeGet("IQCombined") as IBooleanParameter;
            // The paging action value read by PageActionValueChanged.
            this.m_PageAction = _data.SafeGet("PageAction") as IEnumParameter;
            //Control Limits Begin

            this.m_yScaleDivCodeDomainPower1 = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower1) as IDoubleParameter;
            this.m_yScaleDivCodeDomainPower2 = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower2) as IDoubleParameter;
            this.m_yScaleDivCodeDomainPower3 = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower3) as IDoubleParameter;
            this.m_yScaleDivCodeDomainPower4 = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower4) as IDoubleParameter;
            this.m_yScaleDivCodeDomainError = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainError) as IDoubleParameter;

            // Reference level parameters, paired by suffix with the per-division parameters above
            // and the auto-scale flags below. GetAmplitudeParameters hands them out together as
            // one set.
            this.m_yScaleRefCodeDomainPower1 = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower1) as IDoubleParameter;
            this.m_yScaleRefCodeDomainPower2 = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower2) as IDoubleParameter;
            this.m_yScaleRefCodeDomainPower3 = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower3) as IDoubleParameter;
            this.m_yScaleRefCodeDomainPower4 = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower4) as IDoubleParameter;
            this.m_yScaleRefCodeDomainError = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainError) as IDoubleParameter;

            this.m_yScaleAutoCodeDomainPower1 = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower1) as IBooleanParameter;
            this.m_yScaleAutoCodeDomainPower2 = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower2) as IBooleanParameter;
            this.m_yScaleAutoCodeDomainPower3 = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower3) as IBooleanParameter;
            this.m_yScaleAutoCodeDomainPower4 = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower4) as IBooleanParameter;
            this.m_yScaleAutoCodeDomainError = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainError) as IBooleanParameter;

            this.m_yScaleDivChipPower = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.ChipPower) as IDoubleParameter;
            this.m_yScaleDivSlotPower1 = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower1) as IDoubleParameter;
            this.m_yScaleDivSlotPower2 = _data.SafeGet(NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower2) as IDoubleParameter;

            this.m_yScaleRefChipPower = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.ChipPower) as IDoubleParameter;
            this.m_yScaleRefSlotPower1 = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower1) as IDoubleParameter;
            this.m_yScaleRefSlotPower2 = _data.SafeGet(NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower2) as IDoubleParameter;

            // Reference position enums exist only for the chip and slot power graphs. No code
            // domain graph has one.
            this.m_yScaleRefPosChipPower = _data.SafeGet(NameStringDisplay.YScaleRefPos + NameStringDisplay.ChipPower) as IEnumParameter;
            this.m_yScaleRefPosSlotPower1 = _data.SafeGet(NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower1) as IEnumParameter;
            this.m_yScaleRefPosSlotPower2 = _data.SafeGet(NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower2) as IEnumParameter;

            this.m_yScaleAutoChipPower = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.ChipPower) as IBooleanParameter;
            this.m_yScaleAutoSlotPower1 = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower1) as IBooleanParameter;
            this.m_yScaleAutoSlotPower2 = _data.SafeGet(NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower2) as IBooleanParameter;

            // The X-axis family repeats the Y-axis pattern for the same three graphs.
            this.m_xScaleDivChipPower = _data.SafeGet(NameStringDisplay.XScaleDiv + NameStringDisplay.ChipPower) as IDoubleParameter;
            this.m_xScaleDivSlotPower1 = _data.SafeGet(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower1) as IDoubleParameter;
            this.m_xScaleDivSlotPower2 = _data.SafeGet(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower2) as IDoubleParameter;

            this.m_xScaleRefChipPower = _data.SafeGet(NameStringDisplay.XScaleRef + NameStringDisplay.ChipPower) as IDoubleParameter;
            this.m_xScaleRefSlotPower1 = _data.SafeGet(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower1) as IDoubleParameter;
            this.m_xScaleRefSlotPower2 = _data.SafeGet(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower2) as IDoubleParameter;

            this.m_xScaleRefPosChipPower = _data.SafeGet(NameStringDisplay.XScaleRefPos + NameStringDisplay.ChipPower) as IEnumParameter;
            this.m_xScaleRefPosSlotPower1 = _data.SafeGet(NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower1) as IEnumParameter;
            this.m_xScaleRefPosSlotPower2 = _data.SafeGet(NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower2) as IEnumParameter;

            this.m_xScaleAutoChipPower = _data.SafeGet(NameStringDisplay.XScaleAuto + NameStringDisplay.ChipPower) as IBooleanParameter;
            this.m_xScaleAutoSlotPower1 = _data.SafeGet(NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower1) as IBooleanParameter;
            this.m_xScaleAutoSlotPower2 = _data.SafeGet(NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower2) as IBooleanParameter;
            //Control Limits End

            this.m_isPausing = _data.SafeGet("m_isPausing") as IBooleanParameter;

            _data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            // The same "Center Frequency" entry becomes the active function in InitializeMBandAf,
            // which fetches it again by key.
            this.m_centerFrequency = _data.SafeGet("Center Frequency") as IFrequencyParameter;

            this.m_ChanType = _data.SafeGet("ChannelType") as IEnumParameter;

            // Handlers are registered through the base class's EventConnectionManager, and Dispose
            // removes the same three. A change to ViewSwitch or IQCombined reaches SwitchView, and
            // a change to ChannelType reaches the measurement bar text.
            EventConnectionManager.Add(this.m_ViewSwitch, new EventHandler(ViewSwitchValueChanged));
            EventConnectionManager.Add(this.m_Combined, new EventHandler(CombinedValueChanged));
            EventConnectionManager.Add(this.m_ChanType, new EventHandler(UpdateChannelType));
        }


        /// <summary>
        /// The default panel uses the same activation information that ProcessFrequencyKey sets
        /// when the frequency key is pressed.
        /// </summary>
        private void CreateSoftPanels()
        {
            base.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), new Object[] { Measurement, true, false });
        }

        #region SetupHelpContext
        private void SetupHelpContext()
        {
            SetupHelpId();
        }
        private void SetupHelpId()
        {
        }
        #endregion

        #region ProcessFrontPanelKey
        /// <summary>
        /// The four marker related keys go straight to the marker handler, which was given the
        /// graphs of each layout when SwitchView built it.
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
        /// Opens the same frequency panel as the default panel registered in CreateSoftPanels.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), new Object[] { Measurement, true, false }));
        }
        /// <summary>
        /// The setup panel receives the typed measurement, not the base Measurement property.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new Object[] { m_ParentMeas }));
        }
        /// <summary>
        /// Fetches ViewSwitch from the dictionary again instead of using m_ViewSwitch. The Off or
        /// On variant is then chosen by IsCombined. This relies on SwitchView having already built
        /// the variant that matches the current IQCombined value.
        /// </summary>
        protected override void ProcessZoomKey()
        {
            IEnumParameter viewSwitch = _data.SafeGet("ViewSwitch") as IEnumParameter;

            switch ((ViewSelect)viewSwitch.Value)
            {
                // DemodMUX and any value without a case fall here, so no window is zoomed.
                default:
                    break;
                case ViewSelect.CdpAndMetric:
                    if (!IsCombined())
                        m_CdpAndMetricsViewCombinedOff.ZoomWindow();
                    else
                        m_CdpAndMetricsViewCombinedOn.ZoomWindow();
                    break;
                case ViewSelect.CdpAndCde:
                    if (!IsCombined())
                        m_CdpAndCdeIQCombinedOff.ZoomWindow();
                    else
                        m_CdpAndCdeIQCombinedOn.ZoomWindow();
                    break;
                case ViewSelect.CodeDomain:
                    if (!IsCombined())
                        m_QuadViewIQCombineOff.ZoomWindow();
                    else
                        m_QuadViewIQCombineOn.ZoomWindow();
                    break;
                case ViewSelect.ChanBits:
                    if (!IsCombined())
                        m_ChanBitsCombinedOff.ZoomWindow();
                    else
                        m_ChanBitsCombinedOn.ZoomWindow();
                    break;
            }

        }
        /// <summary>
        /// After the base class steps the window, the open soft panel is brought in line with the
        /// new window. First the X or Y scale panel is refreshed, then a window-specific setting
        /// panel is swapped, then the view setup panel is re-shown.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            ResetXyScaleMenu();
            // These three panel types are the ones SwapWindowSettingPanel itself sets. A window
            // setting panel therefore follows the window change only when one of them is already
            // showing.
            if (PanelBase.GetCurrentInformation() is PowerAndMetricsPanelInfo || PanelBase.GetCurrentInformation() is DemodBitsPanelInfo || PanelBase.GetCurrentInformation() is ViewSetupBlankPanelInfo)
                SwapWindowSettingPanel();
            if (PanelBase.GetCurrentInformation() is ViewSetupPanelInfo)
            {
                //refresh view setup panel calling this blank panel once. Else first key press is not covering new setting
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                // Setting the blank panel first and then this one forces the view setup panel to
                // be rebuilt for the newly selected window.
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupPanelInfo), new Object[] { this }));
            }
        }

        /// <summary>
        /// The span key opens the X-scale panel chosen for the current view and window, as the
        /// next-window key does.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            SetContextXScaling();
        }

        /// <summary>
        /// Passes this container to the amplitude panel, which is the panel type ResetXyScaleMenu
        /// rebinds when the window changes.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Cdp1xEvdoAmplitudeYScalePanelInfo), new Object[] { this }));
        }
        /// <summary>
        /// The bandwidth, source and trace keys each open a blank panel built from a title and a
        /// numeric id.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.BandWidth, 28212 }));
        }
        protected override void ProcessSourceKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { "Source", 28215 }));
        }
        protected override void ProcessTraceKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.TraceDetector, 28233 }));
        }
        protected override void ProcessViewDisplayKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupPanelInfo), new Object[] { this }));
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives the data dictionary plus three flags.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new Object[] { _data, true, true, true }));
        }
        protected override void ProcessSweepKey()
        {
            // Passes the base class's _dataDictionary and the key name "m_isPausing" together with
            // two numeric ids, so the panel looks up the pause parameter by name.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new Object[] { _dataDictionary, "m_isPausing", 28771, 28772 }));
        }
        protected override void ProcessInputOutputKey()
        {
            // The IO panel receives this container and key state values.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new Object[] { this, KeyState.Down, null, KeyState.Up }));
        }
        #endregion

        /// <summary>
        /// Removes the generic averaging entries by setting them to null, then builds the
        /// measurement bar, adds it to the control tree and registers it as the MeasurementBar. Its
        /// value change events are hooked through the same EventConnectionManager this container
        /// uses.
        /// </summary>
        private void InitializeMBandAf()
        {
            // turn off generic averaging
            _data["Average Counter"] = null;
            _data["Average Number"] = null;
            _data["Average State"] = null;

            // Built with the typed measurement and three flags. Cell AB is then turned off on the
            // bar.
            m_measBar = new Cdma1xEVDOMeasBar(m_ParentMeas, false, true, true);
            m_measBar.UseCellAB = false;

            this.Controls.Add(m_measBar);
            this.MeasurementBar = m_measBar;

            this.UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            // Fetched again by key and cast directly to IParameter. A non-IParameter entry would
            // throw InvalidCastException here, unlike the "as" lookups in InitializeDataObjects.
            ActiveFunction.SelectedObject = (IParameter)_data.SafeGet("Center Frequency");
            // Set to the Pilot text without reading ChannelType. The cell follows the parameter
            // only after its first change event reaches UpdateChannelTypeMeasBar.
            m_measBar.CellF1 = "Ch Type:Pilot";

        }



        /// <summary>
        /// Runs after a window change. An X-scale panel is recognised by its info type or by a
        /// common soft panel titled XScale, and is rebuilt for the new window. An amplitude Y-scale
        /// panel is rebound on its current page, and its active function key highlight is restored.
        /// </summary>
        private void ResetXyScaleMenu()
        {
            if (PanelBase.CurrentContextInfo is XScalePanelInfo || (PanelBase.CurrentContext is Agilent.SA.AppCommon.CommonSoftPanel && PanelBase.CurrentContext.Title == ResourceCatalog.SoftpanelResources.XScale))
            {
                SetContextXScaling();
            }
            if (PanelBase.CurrentContext is Agilent.SA.AppCommon.CommonSoftPanel && PanelBase.CurrentContextInfo is Cdp1xEvdoAmplitudeYScalePanelInfo)
            {
                CommonSoftPanel panel = PanelBase.CurrentContext as CommonSoftPanel;
                Cdp1xEvdoAmplitudeYScalePanelInfo info = panel.CurrentSoftPanelInfo as Cdp1xEvdoAmplitudeYScalePanelInfo;
                info.BindPanel(panel, info.CurrentPage);
                // Both name checks run in turn, so if RefValue and ScalePerDiv both matched the
                // panel's active function, ScalePerDiv would end up highlighted.
                if (info.RefValue.Name == panel.CurrentActiveFunction.Name) // highlights Ref Value key if active function
                    info.ActiveFunction = info.RefValue;
                // highlights Scale per division key if active function
                if (info.ScalePerDiv.Name == panel.CurrentActiveFunction.Name)
                    info.ActiveFunction = info.ScalePerDiv;
            }
        }

        /// <summary>
        /// Chooses the X-scale panel for the current window. In the shown cases, only slot and chip
        /// power graphs get a real X-scale panel: SlotPower1 for the CodeDomain quad layouts and
        /// SlotPower2 for the ChanBits layouts. Every other window gets a blank XScale panel with a
        /// fixed id.
        /// </summary>
        private void SetContextXScaling()
        {
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                default:
                    break;
                case ViewSelect.CdpAndMetric:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    break;
                case ViewSelect.CdpAndCde:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    break;
                case ViewSelect.CodeDomain:
                    // The variant is picked by the type of CurrentView, not by IsCombined. Any
                    // quad layout other than the Off variant is treated as the On variant.
                    if (this.CurrentView is QuadViewIQCombineOff)
                    {
                        // Window identity is checked against the graph objects of the active
                        // layout. Example: CodeDomain with the Off quad layout and its chip power
                        // graph selected fails the slot test and opens XScaleChipPowerPanelInfo.
                        if (m_QuadViewIQCombineOff.CurrentWindow == m_QuadViewIQCombineOff.SlotPowerGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleSlotPower1PanelInfo)));
                        else if (m_QuadViewIQCombineOff.CurrentWindow == m_QuadViewIQCombineOff.ChipPowerGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleChipPowerPanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    }
                    else
                    {
                        if (m_QuadViewIQCombineOn.CurrentWindow == m_QuadViewIQCombineOn.SlotPowerGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleSlotPower1PanelInfo)));
                        else if (m_QuadViewIQCombineOn.CurrentWindow == m_QuadViewIQCombineOn.ChipPowerGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleChipPowerPanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    }
                    break;
                case ViewSelect.ChanBits:
                    // ChanBits layouts have no chip power graph, so only the slot power window
                    // gets a dedicated panel. The SlotPower2 panel is used, matching the ChanBits
                    // scale parameters.
                    if (CurrentView is ChanBitsCombinedOff)
                    {
                        if (m_ChanBitsCombinedOff.CurrentWindow == m_ChanBitsCombinedOff.SlotPowerGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleSlotPower2PanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    }
                    else
                    {
                        if (m_ChanBitsCombinedOn.CurrentWindow == m_ChanBitsCombinedOn.SlotPowerGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleSlotPower2PanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    }
                    break;
                case ViewSelect.DemodMUX:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new Object[] { ResourceCatalog.SoftpanelResources.XScale, 28216 }));
                    break;
            }
        }

        /// <summary>
        /// Chooses the window setting panel by the type of the current window. Off layouts are
        /// tested for CodeDomainBarGraphIqPhase and On layouts for CodeDomainBarGraph. Either match
        /// gives PowerAndMetricsPanelInfo, and other windows get ViewSetupBlankPanelInfo. DemodMUX
        /// falls to default and leaves the panel unchanged.
        /// </summary>
        private void SwapWindowSettingPanel()
        {
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                default:
                    break;
                case ViewSelect.CdpAndMetric:
                    if (!IsCombined())
                    {
                        if (m_CdpAndMetricsViewCombinedOff.CurrentWindow is CodeDomainBarGraphIqPhase)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                    }
                    else
                    {
                        if (m_CdpAndMetricsViewCombinedOn.CurrentWindow is CodeDomainBarGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                    }
                    break;
                case ViewSelect.CdpAndCde:
                    // In the CdpAndCde layouts, every window gets the power and metrics panel,
                    // with no window test.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                    break;
                case ViewSelect.CodeDomain:
                    if (!IsCombined())
                    {
                        if (m_QuadViewIQCombineOff.CurrentWindow is CodeDomainBarGraphIqPhase)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                    }
                    else
                    {
                        if (m_QuadViewIQCombineOn.CurrentWindow is CodeDomainBarGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                    }
                    break;
                case ViewSelect.ChanBits:
                    if (!IsCombined())
                    {
                        // ChanBits adds a third outcome. A data bits window opens the demod bits
                        // panel, which receives this container.
                        if (m_ChanBitsCombinedOff.CurrentWindow is CodeDomainBarGraphIqPhase)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                        else if (m_ChanBitsCombinedOff.CurrentWindow is CdpChanDataBits)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DemodBitsPanelInfo), new Object[] { this }));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                    }
                    else
                    {
                        if (m_ChanBitsCombinedOn.CurrentWindow is CodeDomainBarGraph)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerAndMetricsPanelInfo)));
                        else if (m_ChanBitsCombinedOn.CurrentWindow is CdpChanDataBits)
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DemodBitsPanelInfo), new Object[] { this }));
                        else
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSetupBlankPanelInfo)));
                    }
                    break;
            }
        }

        /// <summary>
        /// All four outputs start as null and are set only when the active layout and current
        /// window match a case. refPos is set only for slot and chip power graphs. Example:
        /// CodeDomain with the Off quad layout and the slot power graph current returns the
        /// SlotPower1 Ref, Div, Auto and RefPos parameters. DemodMUX, or a window with no scale,
        /// returns all nulls, so callers must handle null.
        /// </summary>
        public void GetAmplitudeParameters(out IDoubleParameter refVal, out IDoubleParameter scaleDiv,
            out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                default:
                    break;
                case ViewSelect.CdpAndMetric:
                    // Both CdpAndMetric variants map to the CodeDomainPower1 set. Any other window
                    // in these layouts leaves every output null.
                    if (this.CurrentView is CdpAndMetricsViewCombinedOff && m_CdpAndMetricsViewCombinedOff.CurrentWindow == m_CdpAndMetricsViewCombinedOff.CdpGraphIqPhase)
                    {
                        refVal = m_yScaleRefCodeDomainPower1;
                        scaleDiv = m_yScaleDivCodeDomainPower1;
                        autoScale = m_yScaleAutoCodeDomainPower1;
                    }
                    else if (this.CurrentView is CdpAndMetricsViewCombinedOn && m_CdpAndMetricsViewCombinedOn.CurrentWindow == m_CdpAndMetricsViewCombinedOn.CdpGraph)
                    {
                        refVal = m_yScaleRefCodeDomainPower1;
                        scaleDiv = m_yScaleDivCodeDomainPower1;
                        autoScale = m_yScaleAutoCodeDomainPower1;
                    }
                    break;
                case ViewSelect.CdpAndCde:
                    // The variant is decided by CurrentView's type. Then the Off layout's IQ phase
                    // graphs, or the On layout's plain graphs, are compared with the current
                    // window.
                    if (this.CurrentView is CdpAndCdeIQCombinedOff)
                    {
                        if (m_CdpAndCdeIQCombinedOff.CurrentWindow == m_CdpAndCdeIQCombinedOff.CdpGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainPower2;
                            scaleDiv = m_yScaleDivCodeDomainPower2;
                            autoScale = m_yScaleAutoCodeDomainPower2;
                        }
                        else if (m_CdpAndCdeIQCombinedOff.CurrentWindow == m_CdpAndCdeIQCombinedOff.CdeGraphIqPhase)
                        {
                            // The error graph has its own Ref, Div and Auto parameters but no
                            // reference position, so refPos stays null.
                            refVal = m_yScaleRefCodeDomainError;
                            scaleDiv = m_yScaleDivCodeDomainError;
                            autoScale = m_yScaleAutoCodeDomainError;
                        }
                    }
                    else
                    {
                        if (m_CdpAndCdeIQCombinedOn.CurrentWindow == m_CdpAndCdeIQCombinedOn.CdpGraph)
                        {
                            refVal = m_yScaleRefCodeDomainPower2;
                            scaleDiv = m_yScaleDivCodeDomainPower2;
                            autoScale = m_yScaleAutoCodeDomainPower2;
                        }
                        else if (m_CdpAndCdeIQCombinedOn.CurrentWindow == m_CdpAndCdeIQCombinedOn.CdeGraph)
                        {
                            refVal = m_yScaleRefCodeDomainError;
                            scaleDiv = m_yScaleDivCodeDomainError;
                            autoScale = m_yScaleAutoCodeDomainError;
                        }
                    }

                    break;
                case ViewSelect.CodeDomain:
                    if (this.CurrentView is QuadViewIQCombineOff)
                    {
                        if (m_QuadViewIQCombineOff.CurrentWindow == m_QuadViewIQCombineOff.CdpGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainPower3;
                            scaleDiv = m_yScaleDivCodeDomainPower3;
                            autoScale = m_yScaleAutoCodeDomainPower3;
                        }
                        else if (m_QuadViewIQCombineOff.CurrentWindow == m_QuadViewIQCombineOff.SlotPowerGraph)
                        {
                            refVal = m_yScaleRefSlotPower1;
                            scaleDiv = m_yScaleDivSlotPower1;
                            autoScale = m_yScaleAutoSlotPower1;
                            refPos = m_yScaleRefPosSlotPower1;
                        }
                        else if (m_QuadViewIQCombineOff.CurrentWindow == m_QuadViewIQCombineOff.ChipPowerGraph)
                        {
                            refVal = m_yScaleRefChipPower;
                            scaleDiv = m_yScaleDivChipPower;
                            autoScale = m_yScaleAutoChipPower;
                            refPos = m_yScaleRefPosChipPower;
                        }
                    }
                    else
                    {
                        // The On quad layout exposes its code domain graph as CodeDomainBarGraph.
                        // The Off layout uses CdpGraphIqPhase, and both map to CodeDomainPower3.
                        if (m_QuadViewIQCombineOn.CurrentWindow == m_QuadViewIQCombineOn.CodeDomainBarGraph)
                        {
                            refVal = m_yScaleRefCodeDomainPower3;
                            scaleDiv = m_yScaleDivCodeDomainPower3;
                            autoScale = m_yScaleAutoCodeDomainPower3;
                        }
                        else if (m_QuadViewIQCombineOn.CurrentWindow == m_QuadViewIQCombineOn.SlotPowerGraph)
                        {
                            refVal = m_yScaleRefSlotPower1;
                            scaleDiv = m_yScaleDivSlotPower1;
                            autoScale = m_yScaleAutoSlotPower1;
                            refPos = m_yScaleRefPosSlotPower1;
                        }
                        else if (m_QuadViewIQCombineOn.CurrentWindow == m_QuadViewIQCombineOn.ChipPowerGraph)
                        {
                            refVal = m_yScaleRefChipPower;
                            scaleDiv = m_yScaleDivChipPower;
                            autoScale = m_yScaleAutoChipPower;
                            refPos = m_yScaleRefPosChipPower;
                        }
                    }

                    break;
                case ViewSelect.ChanBits:
                    // ChanBits uses the CodeDomainPower4 set for its code domain graph and
                    // SlotPower2 for its slot graph. Its data bits window matches neither, so all
                    // outputs stay null.
                    if (this.CurrentView is ChanBitsCombinedOff)
                    {
                        if (m_ChanBitsCombinedOff.CurrentWindow == m_ChanBitsCombinedOff.CdpGraphIqPhase)
                        {
                            refVal = m_yScaleRefCodeDomainPower4;
                            scaleDiv = m_yScaleDivCodeDomainPower4;
                            autoScale = m_yScaleAutoCodeDomainPower4;
                        }
                        else if (m_ChanBitsCombinedOff.CurrentWindow == m_ChanBitsCombinedOff.SlotPowerGraph)
                        {
                            refVal = m_yScaleRefSlotPower2;
                            scaleDiv = m_yScaleDivSlotPower2;
                            autoScale = m_yScaleAutoSlotPower2;
                            refPos = m_yScaleRefPosSlotPower2;
                        }
                    }
                    else
                    {
                        if (m_ChanBitsCombinedOn.CurrentWindow == m_ChanBitsCombinedOn.CodeDomainBarGraph)
                        {
                            refVal = m_yScaleRefCodeDomainPower4;
                            scaleDiv = m_yScaleDivCodeDomainPower4;
                            autoScale = m_yScaleAutoCodeDomainPower4;
                        }
                        else if (m_ChanBitsCombinedOn.CurrentWindow == m_ChanBitsCombinedOn.SlotPowerGraph)
                        {
                            refVal = m_yScaleRefSlotPower2;
                            scaleDiv = m_yScaleDivSlotPower2;
                            autoScale = m_yScaleAutoSlotPower2;
                            refPos = m_yScaleRefPosSlotPower2;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Help ids follow the same graph selection as GetAmplitudeParameters. Zero means no help
        /// id, and it is left in place for any key that the current graph does not offer. The
        /// CdpAndCde branch compares the current window with graphs from whichever of the off and
        /// on layouts have been created.
        /// </summary>
        public void GetAmplitudeYScalePanelHelpID(out int refValue, out int autoScaling, out int refPos, out int scalePerDiv)
        {
            // Defaults are set before the switch, so every path, DemodMUX included, returns
            // defined values.
            refValue = 0;
            refPos = 0;
            autoScaling = 0;
            scalePerDiv = 0;

            // Read before the switch, so CurrentView must already be set. The constructor's
            // SwitchView call provides that.
            IResultControl resultControl = this.CurrentView.CurrentWindow;
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                default:
                    break;
                // CdpAndMetric returns its ids whatever window is current, and refPos stays zero.
                case ViewSelect.CdpAndMetric:
                    refValue = 28179;
                    autoScaling = 28203;
                    scalePerDiv = 28189;
                    break;
                case ViewSelect.CdpAndCde:
                    if ((m_CdpAndCdeIQCombinedOff != null && resultControl == m_CdpAndCdeIQCombinedOff.CdpGraphIqPhase) || (m_CdpAndCdeIQCombinedOn != null && resultControl == m_CdpAndCdeIQCombinedOn.CdpGraph))
                    {
                        autoScaling = 28204;
                        refValue = 28180;
                        scalePerDiv = 28190;
                    }
                    else if ((m_CdpAndCdeIQCombinedOff != null && resultControl == m_CdpAndCdeIQCombinedOff.CdeGraphIqPhase) || (m_CdpAndCdeIQCombinedOn != null && resultControl == m_CdpAndCdeIQCombinedOn.CdeGraph))
                    {
                        autoScaling = 28205;
                        refValue = 28181;
                        scalePerDiv = 28191;
                    }

                    break;
                case ViewSelect.CodeDomain:
                    // Uses type tests instead of comparing with a particular layout's graph
                    // objects, so the same ids apply to the Off and On quad layouts.
                    if (resultControl is SlotPowerGraph)
                    {
                        autoScaling = 28207;
                        refPos = 28199;
                        refValue = 28183;
                        scalePerDiv = 28193;
                    }
                    else if (resultControl is ChipPowerGraph)
                    {
                        autoScaling = 28208;
                        refPos = 28200;
                        refValue = 28184;
                        scalePerDiv = 28194;
                    }
                    else if (resultControl is CodeDomainBarGraphIqPhase || resultControl is CodeDomainBarGraph)
                    {
                        autoScaling = 28206;
                        refValue = 28182;
                        scalePerDiv = 28192;
                    }


                    break;
                case ViewSelect.ChanBits:
                    // Code domain graphs return their set and leave the switch early. Any other
                    // ChanBits window, the data bits window included, falls through to the slot
                    // power set with a reference position id.
                    if (resultControl is CodeDomainBarGraphIqPhase || resultControl is CodeDomainBarGraph)
                    {
                        autoScaling = 28209;
                        refValue = 28185;
                        scalePerDiv = 28195;
                        break;
                    }
                    autoScaling = 28210;
                    refPos = 28201;
                    refValue = 28186;
                    scalePerDiv = 28196;
                    break;
            }
        }
        /// <summary>
        /// Runs when ViewSwitch changes. SwitchView is passed to ControlsHelper.SafeBeginInvoke
        /// with this control, not called inline in the parameter's event.
        /// </summary>
        private void ViewSwitchValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate() { SwitchView(); }));
        }
        /// <summary>
        /// Each call rebuilds nothing that already exists. A layout is built the first time its
        /// ViewSwitch and IQCombined combination is selected, then named, docked to fill, given to
        /// the marker handler, and kept in its field. Later calls reactivate the same instance.
        /// Example: CodeDomain with IQCombined true builds QuadViewIQCombineOn once, and a later
        /// return to that combination calls ActiveView on the stored object.
        /// </summary>
        private void SwitchView()
        {
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                default:
                    break;
                case ViewSelect.CdpAndMetric:
                    if (!(bool)m_Combined.Value)
                    {
                        if (m_CdpAndMetricsViewCombinedOff == null)
                        {
                            m_CdpAndMetricsViewCombinedOff = new CdpAndMetricsViewCombinedOff(_data);
                            m_CdpAndMetricsViewCombinedOff.ViewName = "Cdp Metric View Combined Off";
                            m_CdpAndMetricsViewCombinedOff.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_CdpAndMetricsViewCombinedOff);
                        }
                        this.ActiveView(m_CdpAndMetricsViewCombinedOff);
                    }
                    else
                    {
                        if (m_CdpAndMetricsViewCombinedOn == null)
                        {
                            m_CdpAndMetricsViewCombinedOn = new CdpAndMetricsViewCombinedOn(_data);
                            m_CdpAndMetricsViewCombinedOn.ViewName = "Cdp Metric View Combined On";
                            m_CdpAndMetricsViewCombinedOn.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_CdpAndMetricsViewCombinedOn);
                        }
                        this.ActiveView(m_CdpAndMetricsViewCombinedOn);
                    }
                    break;
                // DemodMUX ignores IQCombined and has a single layout.
                case ViewSelect.DemodMUX:
                    if (m_DemodBitsView == null)
                    {
                        m_DemodBitsView = new DemodBitsView(_data);
                        m_DemodBitsView.ViewName = "Mux Data Bits";
                        // Unlike the other layouts, this one is not passed to the marker handler's
                        // InitializeGraph.
                        m_DemodBitsView.Dock = DockStyle.Fill;
                    }
                    this.ActiveView(m_DemodBitsView);
                    break;
                case ViewSelect.CdpAndCde:
                    if (!(bool)m_Combined.Value)
                    {
                        if (m_CdpAndCdeIQCombinedOff == null)
                        {
                            m_CdpAndCdeIQCombinedOff = new CdpAndCdeIQCombinedOff(_data);
                            m_CdpAndCdeIQCombinedOff.ViewName = "Cdp Cde View Combined Off";
                            m_CdpAndCdeIQCombinedOff.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_CdpAndCdeIQCombinedOff);
                        }
                        this.ActiveView(m_CdpAndCdeIQCombinedOff);
                    }
                    else
                    {
                        if (m_CdpAndCdeIQCombinedOn == null)
                        {
                            m_CdpAndCdeIQCombinedOn = new CdpAndCdeIQCombinedOn(_data);
                            m_CdpAndCdeIQCombinedOn.ViewName = "Cdp Cde View Combined On";
                            m_CdpAndCdeIQCombinedOn.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_CdpAndCdeIQCombinedOn);
                        }
                        this.ActiveView(m_CdpAndCdeIQCombinedOn);
                    }
                    break;
                case ViewSelect.CodeDomain:
                    if (!(bool)m_Combined.Value)
                    {
                        if (m_QuadViewIQCombineOff == null)
                        {
                            m_QuadViewIQCombineOff = new QuadViewIQCombineOff(_data);
                            m_QuadViewIQCombineOff.ViewName = "Code Domain Quad View Off";
                            m_QuadViewIQCombineOff.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_QuadViewIQCombineOff);
                        }
                        this.ActiveView(m_QuadViewIQCombineOff);
                    }
                    else
                    {
                        if (m_QuadViewIQCombineOn == null)
                        {
                            m_QuadViewIQCombineOn = new QuadViewIQCombineOn(_data);
                            m_QuadViewIQCombineOn.ViewName = "Code Domain Quad View On";
                            m_QuadViewIQCombineOn.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_QuadViewIQCombineOn);
                        }
                        this.ActiveView(m_QuadViewIQCombineOn);
                    }
                    break;
                case ViewSelect.ChanBits:
                    if (!(bool)m_Combined.Value)
                    {
                        if (m_ChanBitsCombinedOff == null)
                        {
                            m_ChanBitsCombinedOff = new ChanBitsCombinedOff(_data);
                            m_ChanBitsCombinedOff.ViewName = "Code Domain Demod Bit View Off";
                            m_ChanBitsCombinedOff.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_ChanBitsCombinedOff);
                        }
                        this.ActiveView(m_ChanBitsCombinedOff);
                    }
                    else
                    {
                        if (m_ChanBitsCombinedOn == null)
                        {
                            m_ChanBitsCombinedOn = new ChanBitsCombinedOn(_data);
                            m_ChanBitsCombinedOn.ViewName = "Code Domain Demod Bit View On";
                            m_ChanBitsCombinedOn.Dock = DockStyle.Fill;
                            m_markerHandler.InitializeGraph(m_ChanBitsCombinedOn);
                        }
                        this.ActiveView(m_ChanBitsCombinedOn);
                    }
                    break;
            }
        }

        /// <summary>
        /// IQCombined changes take the same queued SwitchView path as ViewSwitch changes, so either
        /// parameter can change which variant is shown.
        /// </summary>
        void CombinedValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate() { SwitchView(); }));
        }

        /// <summary>
        /// Public entry point that wraps the PageAction value in PagingEventArgs. In DemodMUX it
        /// pages the bits view's metrics. In every other view it pages the ChanBits data bits
        /// control of the variant IsCombined selects. That requires the targeted layout to have
        /// been built by SwitchView.
        /// </summary>
        public void PageActionValueChanged()
        {
            PagingEventArgs args = new PagingEventArgs((PagingType)(m_PageAction.Value));
            //Current View is Mux Bits Page
            if ((ViewSelect)m_ViewSwitch.Value == ViewSelect.DemodMUX)
            {
                m_DemodBitsView.ResultMetrics.OnPagingUpdate(this, args);
                return;
            }

            //Current View is Channel Bits Page
            if (!IsCombined())
                m_ChanBitsCombinedOff.CdpMultiDataBits.OnPagingUpdate(this, args);
            else
                m_ChanBitsCombinedOn.CdpMultiDataBits.OnPagingUpdate(this, args);
        }
        /// <summary>
        /// Like the view handlers, this queues its work through ControlsHelper.SafeBeginInvoke
        /// instead of updating the measurement bar inside the parameter event.
        /// </summary>
        private void UpdateChannelType(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                UpdateChannelTypeMeasBar();
            }));
        }
        /// <summary>
        /// Maps each BurstType to fixed text in cell F1. A value with no case falls to default and
        /// leaves the previous text in place.
        /// </summary>
        private void UpdateChannelTypeMeasBar()
        {
            switch ((BurstType)this.m_ChanType.Value)
            {
                default:
                    break;
                case BurstType.Data:
                    m_measBar.CellF1 = "Ch Type:Data";
                    break;
                case BurstType.Mac:
                    m_measBar.CellF1 = "Ch Type:MAC";
                    break;
                case BurstType.Pilot:
                    m_measBar.CellF1 = "Ch Type:Pilot";
                    break;
                case BurstType.Preamble:
                    m_measBar.CellF1 = "Ch Type:Preamble";
                    break;
            }
        }

        #region UpdateGraphicalView
        /// <summary>
        /// Holds the measurement's SyncRoot while drawing, so this draw does not overlap other code
        /// that locks the same object. The draw goes to the variant picked by ViewSwitch and
        /// IQCombined, which SwitchView has built and activated. DemodMUX has a single layout.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_ParentMeas.SyncRoot)
            {
                switch ((ViewSelect)m_ViewSwitch.Value)
                {
                    default:
                        break;
                    case ViewSelect.CdpAndMetric:
                        if (!(bool)m_Combined.Value)
                            m_CdpAndMetricsViewCombinedOff.DrawResults();
                        else
                            m_CdpAndMetricsViewCombinedOn.DrawResults();
                        break;
                    case ViewSelect.DemodMUX:
                        m_DemodBitsView.DrawResults();
                        break;
                    case ViewSelect.CdpAndCde:
                        if (!(bool)m_Combined.Value)
                            m_CdpAndCdeIQCombinedOff.DrawResults();
                        else
                            m_CdpAndCdeIQCombinedOn.DrawResults();
                        break;
                    case ViewSelect.CodeDomain:
                        if (!(bool)m_Combined.Value)
                            m_QuadViewIQCombineOff.DrawResults();
                        else
                            m_QuadViewIQCombineOn.DrawResults();
                        break;
                    case ViewSelect.ChanBits:
                        if (!(bool)m_Combined.Value)
                            m_ChanBitsCombinedOff.DrawResults();
                        else
                            m_ChanBitsCombinedOn.DrawResults();
                        break;
                }
            }

        }
        #endregion

        #region General Helper messages
        /// <summary>
        /// Returns the unboxed IQCombined value. A null or non-bool Value throws during the unbox.
        /// </summary>
        private bool IsCombined()
        {
            if (!(bool)m_Combined.Value)
                return false;
            else
                return true;
        }

        private delegate void VoidArgMethodDel();
        #endregion
    }
}
